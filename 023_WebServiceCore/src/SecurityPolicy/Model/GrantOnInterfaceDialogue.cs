using WebServiceCore.API;
using IOLicence;
using EmbeddedHttpServer.Core;
using EmbeddedHttpServer;

namespace WebServiceCore.SecurityPolicy.Model
{
    /// <summary>
    /// Restreint l'exécution d'un service / fonction à un utilisateur identifié. Cette restriction dépent du contexte d'éxecution
    ///  - Si l'appel se fait en local il faut que l'utilisateur soit déconnecté OU connecté sur le PC d'IOSophie
    ///  - Si l'appel se fait via un lien anonyme il faut que l'utilisateur soit déconnecté OU connecté via un lien anonyme OU connecté via le PC d'IOSophie
    ///  - Si l'appel se fait via un lien non anonyme il faut que l'utilisateur soit déconnecté OU connecté via un lien non anoyme OU connecté via le PC d'IOSophie
    /// </summary>
    public class GrantOnInterfaceDialogue : PolicySecurity
    {
        private PolicySecurity _InternalSecurity;

        public GrantOnInterfaceDialogue()
            : base()
        {
            // Passes for a local link, an anonymous link, or a user holding the login right.
            _InternalSecurity = new PolicyOR(
                new GrantOnLinkType(LinkType.Local),
                new GrantOnLinkType(LinkType.Anonymous),
                new GrantOnRight(CSTRights.Right_Login));
        }

        public override bool Check(PHCAPISecurityEnvironment envSec)
        {
            return _InternalSecurity.Check(envSec);
        }

        public override void BuildDocumentation(HttpResponse response)
        {
            _InternalSecurity.BuildDocumentation(response);
        }
    }
}
