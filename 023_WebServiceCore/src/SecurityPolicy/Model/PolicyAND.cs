/*
 * Combines policies with AND: Check walks the parts in insertion order and stops at the first that
 * fails, so later parts are not evaluated. The documentation writes an intro sentence, then each
 * part's own text as an HTML list item, which nests lists for composite parts.
 */
using System.Collections.Generic;
using EmbeddedHttpServer.Core;

namespace WebServiceCore.SecurityPolicy.Model
{
    public class PolicyAND : PolicySecurity
    {
        private List<PolicySecurity> _Composantes = new List<PolicySecurity>();

        public PolicyAND(params PolicySecurity[] composantes)
        {
            if (composantes != null)
                foreach (PolicySecurity c in composantes)
                    Add(c);
        }

        public override bool Check(PHCAPISecurityEnvironment secEnv)
        {
            foreach (PolicySecurity security in _Composantes)
                if (!security.Check(secEnv))
                    return false;

            // With no parts the combination passes.
            return true;
        }

        public override void BuildDocumentation(HttpResponse response)
        {
            response.Write("la totalité des conditions suivantes doivent être vérifiées&nbsp;: ");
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
            // Null parts are skipped, so the constructor accepts arrays holding null entries.
            if (composante != null)
                _Composantes.Add(composante);
        }
    }
}
