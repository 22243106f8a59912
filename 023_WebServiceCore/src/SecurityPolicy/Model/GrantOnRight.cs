/*
 * Policy rule that requires the caller's rights to contain one given right, read through the
 * environment's lazily loaded UserRights.
 */
using IOLicence;
using System;
using EmbeddedHttpServer.Core;

namespace WebServiceCore.SecurityPolicy.Model
{
    /// <summary>
    /// Impose d'avoir un droit à l'exécution
    /// </summary>
    public class GrantOnRight : PolicySecurity
    {
        private CSTRights _RightNeed;

        public GrantOnRight(CSTRights rightNeed)
            : base()
        {
            _RightNeed = rightNeed;
        }

        public override bool Check(PHCAPISecurityEnvironment envSec)
        {
            return envSec.UserRights.ContainsAll(_RightNeed);
        }

        public override void BuildDocumentation(HttpResponse response)
        {
            // The login right is documented as the phrase for being identified rather than by its
            // enum description.
            if(_RightNeed == CSTRights.Right_Login)
            {
                response.Write("être identifié");
                return;
            }
            response.Write("Posséder le droit «<span class='security-elt'>");
            response.Write(TemplateObjet.EnumDescription.ReturnDescription(_RightNeed).ToLower());
            response.Write("</span>»");
        }
    }
}
