/*
 * Holds the context a policy check reads: the API manager, the response and, through it, the
 * request, and the running task. Caller rights and the service flag load lazily: the first read of
 * UserRights or IsService calls OnDrain, which resets the rights and asks the manager to fill both
 * through DefineRights and DefineIsService. Later reads reuse the stored values.
 */
using EmbeddedHttpServer;
using EmbeddedHttpServer.Core;
using IOLicence;
using LoadResources;
using RepGestionBase;
using System.Collections.Concurrent;
using System.Web;
using TemplateObjet;
using System.Security.Cryptography;
using Newtonsoft.Json;
using EmbeddedHttpServer.Sessions;
using RepGestionBase.Member;
using WebServiceCore.API;

namespace WebServiceCore.SecurityPolicy
{
    public class PHCAPISecurityEnvironment
    {
        private readonly ProgressTraitment _CheckTraitment;
        private readonly HttpComponentAPIManager _Manager;
        private readonly HttpResponse _Response;
        private bool _Drained;
        private bool _IsService;
        private Rights _UserRights = new Rights(false);

        public HttpComponentAPIManager APIManager
        {
            get
            {
                return _Manager;
            }
        }
        public HttpResponse HttpResponse
        {
            get
            {
                return _Response;
            }
        }

        public ProgressTraitment Traitment
        {
            get
            {
                return _CheckTraitment;
            }
        }

        public bool IsService
        {
            get
            {
                if (!_Drained)
                    OnDrain();

                return _IsService;
            }
        }

        public Rights UserRights
        {
            get
            {
                if (!_Drained)
                    OnDrain();

                return _UserRights;
            }
        }

        public PHCAPISecurityEnvironment(ProgressTraitment checkTraitment, HttpComponentAPIManager manager, HttpResponse response)
        {
            _CheckTraitment = checkTraitment;
            _Manager = manager;
            _Response = response;
        }

        public void OnDrain()
        {
            // Resetting before the manager call means a manager that defines no rights leaves a
            // fresh Rights(false) instead of earlier values.
            _UserRights = new Rights(false);
            _Manager.UserSessionEnvironmentDrain(this);
            // Calling OnDrain directly reloads the values, since only the properties test this
            // flag.
            _Drained = true;
        }

        /// <summary>
        /// A call before the first property read is overwritten by OnDrain's reset, while a
        /// DefineIsService value survives unless the manager sets it again.
        /// </summary>
        public void DefineRights(Rights rights)
        {
            _UserRights = rights;
        }

        public void DefineIsService(bool isService)
        {
            _IsService = isService;
        }
    }
}
