/*
 * Combines policies with OR: Check tries the parts in insertion order and returns true at the
 * first that passes, leaving the rest unevaluated. The documentation lists each part's text as an
 * HTML list item after an intro sentence.
 */
using System.Collections.Generic;
using EmbeddedHttpServer.Core;

namespace WebServiceCore.SecurityPolicy.Model
{
    public class PolicyOR : PolicySecurity
    {
        private List<PolicySecurity> _Composantes = new List<PolicySecurity>();

        public PolicyOR(params PolicySecurity[] composantes)
        {
            if (composantes != null)
                foreach (PolicySecurity c in composantes)
                    Add(c);
        }
		
		public override bool Check(PHCAPISecurityEnvironment secEnv)
		{
			foreach(PolicySecurity security in _Composantes)
				if(security.Check(secEnv))
					return true;
			
			// An empty OR fails, while an empty PolicyAND passes.
			return false;
		}

        public override void BuildDocumentation(HttpResponse response)
        {
            response.Write("au moins une des conditions suivantes doit être vérifiée&nbsp;: ");
            response.Write("<ul>");
            foreach (PolicySecurity p in _Composantes)
            {
                response.Write("<li>");
                p.BuildDocumentation(response);
                response.Write("</li>");
            }
            response.Write("</ul>");
        }

        public void Add(PolicySecurity composante)
        {
            // Null parts are dropped here, so they never reach Check.
            if (composante != null)
                _Composantes.Add(composante);
        }
    }
}
