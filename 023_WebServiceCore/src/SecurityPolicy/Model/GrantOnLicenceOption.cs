/*
 * Policy rule that passes only when the service licence holds one given option; its documentation
 * writes the option's enum description, lowercased, inside a security-elt span.
 */
using IOLicence;
using EmbeddedHttpServer.Core;

namespace WebServiceCore.SecurityPolicy.Model
{
    /// <summary>
    /// Restreint l'exécution d'un service / fonction à une option de licence donnée
    /// </summary>
    public class GrantOnLicenceOption : PolicySecurity
    {
        private IOLicenceOptions _OptionNeeded;

        public GrantOnLicenceOption(IOLicenceOptions option)
        {
            _OptionNeeded = option;
        }

        public override bool Check(PHCAPISecurityEnvironment envSec)
        {
            IOLicence.IOLicence lic = envSec.APIManager.Service.Licence;
            // A service with no licence fails every option check instead of throwing.
            if (lic == null) return false;
            return lic.HaveOption(_OptionNeeded);
        }

        public override void BuildDocumentation(HttpResponse response)
        {
            response.Write("posséder l'option de licence ");
            response.Write("<span class='security-elt'>");
            response.Write(TemplateObjet.EnumDescription.ReturnDescription(_OptionNeeded).ToLower());
            response.Write("</span>");
        }
    }
}
