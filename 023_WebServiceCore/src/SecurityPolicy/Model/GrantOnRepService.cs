using WebServiceCore.API;
using IOLicence;
using EmbeddedHttpServer.Core;

namespace WebServiceCore.SecurityPolicy.Model
{
    /// <summary>
    /// Restreint l'exécution d'un service / fonction au mode de fonctionnement du serveur
    /// </summary>
    public class GrantOnRepService : PolicySecurity
    {
        public GrantOnRepService()
            : base()
        {
        }

        public override bool Check(PHCAPISecurityEnvironment envSec)
        {
            // True only if the manager marked the request as coming through the service while
            // draining.
            return envSec.IsService;
        }

        public override void BuildDocumentation(HttpResponse response)
        {
            response.Write("être connecté au serveur en mode réplication");
        }
    }
}
