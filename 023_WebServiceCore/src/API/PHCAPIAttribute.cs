/*
 * Marks an API with a security policy parsed once when the attribute is built, plus buffering and
 * JSON-compatibility flags. BuildDocumentation later renders that policy as an indented HTML
 * paragraph, or an open-access notice when the parsed policy is null.
 */
using EmbeddedHttpServer.Core;
using System;
using WebServiceCore.SecurityPolicy.Model;

namespace WebServiceCore.API
{
    public class PHCAPIAttribute : Attribute
    {
        /// <summary>
        /// A null value is documented by BuildDocumentation as an API open to everyone.
        /// </summary>
        internal PolicySecurity _SecurityPolicy;

        internal bool _Buffered;
        internal bool _UseMSJSONCompat = true;

        public PHCAPIAttribute(string securityPolicy = null,bool buffered = false,bool useMSJSONCompat = true)
        {
            try
            {
                // Any parse failure is rethrown wrapped, with the original kept as inner
                // exception, so a malformed policy string fails when reflection instantiates the
                // attribute rather than during a request.
                _SecurityPolicy = new WebServiceCore.SecurityPolicy.Parser.Parser().Parse(securityPolicy);
                this._Buffered = buffered;
                this._UseMSJSONCompat = useMSJSONCompat;
            }catch(Exception ex)
            {
                
               throw new Exception("Erreur à la lecture la politique de sécurité pour l'API décrite", ex);
          }

        }

        public SecurityPolicy.Model.PolicySecurity ParseSecurityPolicy(string policy)
        {
            return null;
        }

        public void BuildDocumentation(HttpResponse response)
        {

            if (_SecurityPolicy == null)
            {
                response.Write("<p style='padding-left:1em;'>aucune, cette API est disponible pour tous</p>");
                return;
            }
            response.Write("<p style='padding-left:1em;'>");
            // The policy writes its own markup inside the single paragraph opened above and closed
            // below.
            _SecurityPolicy.BuildDocumentation(response);
            response.Write("</p>");
        }
 
    }
}
