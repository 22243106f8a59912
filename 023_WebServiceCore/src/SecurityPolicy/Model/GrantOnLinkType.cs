using System;
using EmbeddedHttpServer.Core;
using EmbeddedHttpServer;

namespace WebServiceCore.SecurityPolicy.Model
{
    /// <summary>
    /// Reriction à l'exécution d'une fonction/service en fonction du LinkType de la requete
    /// par exemeple : on peut obliger une autorisation de provenir du PC local ou d'un lien anonyme
    /// </summary>
    public class GrantOnLinkType : PolicySecurity
    {
        private LinkType _LinkOk;

        public GrantOnLinkType(LinkType link)
            : base()
        {
            _LinkOk = link;
        }

        public override bool Check(PHCAPISecurityEnvironment envSec)
        {
            // Compares the link type of the request behind this environment's response.
            return envSec.HttpResponse.Request.LinkType == _LinkOk;
        }

        public override void BuildDocumentation(HttpResponse response)
        {
            response.Write("passer par un lien de type ");
            response.Write("<span class='security-elt'>");
            response.Write(TemplateObjet.EnumDescription.ReturnDescription(_LinkOk).ToLower());
            response.Write("</span>");
        }
    }
}
