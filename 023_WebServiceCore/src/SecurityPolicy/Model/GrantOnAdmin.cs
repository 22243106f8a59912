/*
 * Policy rule that passes only when the caller's rights contain the system administrator right,
 * and documents that requirement as a short French phrase.
 */
using WebServiceCore.API;
using IOLicence;
using EmbeddedHttpServer.Core;

namespace WebServiceCore.SecurityPolicy.Model
{
    /// <summary>
    /// impose d'être administrateur d'IOSophie
    /// </summary>
    public class GrantOnAdmin : PolicySecurity
    {
        public GrantOnAdmin()
            : base()
        {
        }

        public override bool Check(PHCAPISecurityEnvironment envSec)
        {
            return envSec.UserRights.ContainsAll(CSTRights.Right_Admin_System);
        }

        public override void BuildDocumentation(HttpResponse response)
        {
            response.Write("être un administrateur du système");
        }
    }
}
