/*
 * Base for policy nodes: Check decides from a security environment whether access is granted, and
 * BuildDocumentation writes a French description of the rule to the response.
 */
using EmbeddedHttpServer;
using EmbeddedHttpServer.Core;
using IOLicence;
using LoadResources;
using RepGestionBase;
using System.Collections.Concurrent;
using System.Web;
using TemplateObjet;

namespace WebServiceCore.SecurityPolicy.Model
{
    /// <summary>
    /// Classe de base d'une composante d'une POLICY
    /// </summary>
    public abstract class PolicySecurity
    {
        public abstract bool Check(PHCAPISecurityEnvironment envSec);
        public abstract void BuildDocumentation(HttpResponse response);
    }
}
