/*
 * Policy rule that passes only when the service licence contains the named licence specific,
 * checked with ContainsAllSpecifics. Its documentation prints that name uppercased between French
 * quotation marks.
 */
using System;
using EmbeddedHttpServer.Core;

namespace WebServiceCore.SecurityPolicy.Model
{
    /// <summary>
    /// Restriction à l'utilisation d'un spécifique de licence
    /// </summary>
    public class GrantOnLicenceSpecific : PolicySecurity
    {
        private string _SpecificNeeded;

        public GrantOnLicenceSpecific(string specific)
            : base()
        {
            _SpecificNeeded = specific;
        }

        public override bool Check(PHCAPISecurityEnvironment envSec)
        {
            IOLicence.IOLicence lic = envSec.APIManager.Service.Licence;
            // With no licence loaded the rule fails.
            if (lic == null) return false;
            return lic.ContainsAllSpecifics(_SpecificNeeded);
        }

        public override void BuildDocumentation(HttpResponse response)
        {
            response.Write("posséder le spécifique «");
            response.Write("<span class='security-elt'>");
            response.Write(_SpecificNeeded.ToUpper());
            response.Write("</span>»");
        }
    }
}
