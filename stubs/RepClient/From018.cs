// Additions for 018 to the replacement of the product's RepClient library (not in this repository): the service configuration kept in rep_replicateur.repconf, the live state of a service, the answer codes and the HTTP API of the service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using TemplateObjet;

namespace RepClient
{
    /// <summary>Codes de réponse d'une liste d'instructions envoyée au service.</summary>
    public static partial class RepAnswerCode
    {
        public const int Success = GlobalEnum.Answer.Ok;
        public const int Processed = GlobalEnum.Answer.Ok;
    }

    public partial class RepStream
    {
        /// <summary>Liaison à ouvrir par Open (autre que celle du poste).</summary>
        public RepStream() : this(new NetworkLayer.Comm.VNWClient()) { }

        /// <summary>Ouvre une liaison avec le service Host:Port ; sans utilisateur, elle n'est pas identifiée (le service n'y montre que son certificat).</summary>
        public void Open(ProgressTraitment Traitment, string Host, string User, string Password, OpenConfig Config, int Port)
        {
            if (User != "") { Connect(Traitment, Host, Port, User, Password); return; }
            Close();
            Client.Connect(Traitment, Host, Port);
            _Linked = true;
            this.Host = Host;
            this.Port = Port;
            _ChangeState(RepClient.Constantes.RepLinkStatus.LinkConnect);
        }

        /// <summary>L'API HTTP du service (son port donné à l'identification), identifiée par l'utilisateur du lien.</summary>
        public WebAPI WebAPI { get { return new WebAPI(Host, CurrentService.HttpPort, new NetworkCredential(CurrentUser.Name, LastPassword)); } }
    }

    public partial class WebAPI
    {
        /// <summary>Appelle la méthode "Classe.Méthode" de l'API avec les paramètres (nom, valeur, nom, valeur...) ; rend le corps de la réponse, lève l'erreur HTTP.</summary>
        public string Get(ProgressTraitment Traitment, string Methode, params string[] Parametres)
        {
            StringBuilder Url = new StringBuilder("http://" + Host + ":" + Port + "/core/api/" + Methode);
            for (int i = 0; i + 1 < Parametres.Length; i += 2)
                Url.Append(i == 0 ? '?' : '&').Append(Uri.EscapeDataString(Parametres[i])).Append('=').Append(Uri.EscapeDataString(Parametres[i + 1] ?? ""));
            HttpWebRequest R = (HttpWebRequest)WebRequest.Create(Url.ToString());
            NetworkCredential C = Credentials as NetworkCredential;
            if (C != null)
                R.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(C.UserName + ":" + C.Password));
            try
            {
                using (WebResponse Reponse = R.GetResponse())
                using (StreamReader L = new StreamReader(Reponse.GetResponseStream()))
                    return L.ReadToEnd();
            }
            catch (WebException e) when (e.Response != null)
            {
                using (StreamReader L = new StreamReader(e.Response.GetResponseStream()))
                    throw new WebApiCallException(Methode, L.ReadToEnd(), e);
            }
        }
    }

    /// <summary>Appel de l'API du service refusé ou en erreur.</summary>
    public partial class WebApiCallException : Exception
    {
        public WebApiCallException(string Methode, string Reponse, Exception Inner) : base(Methode + " : " + Reponse, Inner) { }
    }
}

namespace RepClient.RepMessaging
{
    public partial class RepServerInfos
    {
        /// <summary>Numéro du service dans rep_replicateur ("" : le service ne l'a pas donné).</summary>
        public string NoReplicateur = "";
    }

    /// <summary>Etat courant d'un service (notice GREPSTAT) : son adresse, l'action spéciale en cours.</summary>
    public partial class RepState
    {
        public enum SpecialAction { None, DataLoad, BinaryUpDate }
        public NetworkLayer.Utilitaires.VNWURL ServiceID = new NetworkLayer.Utilitaires.VNWURL();
        public SpecialAction ActionInProgress;
    }
}

namespace RepClient.Utilitaires
{
    /// <summary>Configuration d'un service de réplication telle que rep_replicateur.repconf la garde (XML).</summary>
    [Serializable]
    public partial class RepRemoteConfig : SerializableXml<RepRemoteConfig>
    {
        /// <summary>Nom d'usage du service ("" : son adresse).</summary>
        public string RepAlias = "";
        /// <summary>Magasin suivi par le service.</summary>
        public string NoMagasin = "";
        public bool AutoUpdate, EnableZipping, DoSQLSanitize, CryptOutLAN, CryptInLAN;
        /// <summary>Part de la charge de réplication, en % (10 à 100).</summary>
        public int ChargeReplication = 100;
        public int LogKeepInDays, SyncReconnectWait, PacketZipSize, OperationTimeout, LoginTimeOut, BadPasswordDelay, BadPasswordAccepted, IdleTimeOut, RepSyncPool;
        public int MaxConcurrentOperationsDispatch = 1, MaxConcurrentTransfert, MaxSqlConnections;
        /// <summary>Messagerie du service.</summary>
        public string SmtpHost = "", SmtpUser = "", SmtpPassword = "";
        public int SmtpPort = 25;
        public bool SmtpSSL;
        public bool UseFTPProxy, DisableFTPProxyOnLAN;
        /// <summary>Réplication filtrée sur les groupes de magasins du service.</summary>
        public bool RepFiltreMagasin;
        /// <summary>Opérations prises en charge (TJOB_RIEN : toutes).</summary>
        public RepCommon.Constantes.JobTypes JobType = RepCommon.Constantes.JobTypes.TJOB_RIEN;
    }
}
