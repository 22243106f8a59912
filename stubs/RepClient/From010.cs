// Additions for 010 to the replacement of the product's RepClient library: the client's link to the service over VNW (connection, login on profil, close, queries).
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using LoadResources;
using NetworkLayer.Comm;
using RepClient.Constantes;
using RepClient.RepMessaging;
using TemplateObjet;

namespace RepClient
{
    public delegate void RepClientEventHandler(RepStream Replicateur);
    public delegate void RepClientLoginEventHandler(ProgressTraitment Traitment, RepStream Replicateur, RepConnectedUser Infos);

    public partial class RepStream
    {
        private bool _Linked, _Closing, _HandlersSet;
        private readonly System.Threading.ManualResetEvent _ReaderDone = new System.Threading.ManualResetEvent(true);

        public event RepClientEventHandler LinkStatusChange;
        public event RepClientEventHandler BeforeDisconnect;
        public event RepClientLoginEventHandler AfterLogin;

        public string Host { get; private set; } = "";
        public int Port { get; private set; }
        public IPEndPoint RemoteEndPoint { get; private set; }
        public RepLinkStatus LinkState { get; private set; }
        /// <summary>Raison de la dernière fermeture (NoBroke tant que la liaison n'a pas été rompue).</summary>
        public RepBrokeReason BrokeReason { get; private set; }
        public RepConnectedUser CurrentUser { get; private set; }
        public RepConnectedUser LastAuthentificatedUser { get; private set; }
        public string LastPassword { get; private set; } = "";

        /// <summary>Se connecte au service Host:Port et s'y identifie ; lève l'erreur du service (mot de passe refusé...) après avoir fermé la liaison.</summary>
        public void Connect(ProgressTraitment Traitment, string Host, int Port, string User, string Password)
        {
            Close();
            if (!_HandlersSet)
            {
                _HandlersSet = true;
                Client.Disconnected += (s, e) => { _ReaderDone.Set(); if (!_Closing) Close(RepBrokeReason.LinkLost); };
            }
            _ReaderDone.Reset();
            try { Client.Connect(Traitment, Host, Port); }
            catch { _ReaderDone.Set(); throw; }
            _Linked = true;
            this.Host = Host;
            this.Port = Port;
            RemoteEndPoint = new IPEndPoint(Dns.GetHostAddresses(Host)[0], Port);
            BrokeReason = RepBrokeReason.NoBroke;
            _ChangeState(RepLinkStatus.LinkConnect);
            string noProfil;
            try
            {
                // clé de session (AES) négociée avec le service avant l'identification : les paquets chiffrés (userok...) peuvent partir
                Client.SetCrypting(Traitment, VNWCryptingMethod.AES);
                _ChangeState(RepLinkStatus.LinkConnect | RepLinkStatus.LinkCipherStrengh);
                noProfil = Query(Traitment, "login", User + "\n" + Password);
            }
            catch
            {
                Close(RepBrokeReason.NoBroke);
                throw;
            }
            CurrentUser = LastAuthentificatedUser = new RepConnectedUser { Name = User, No_Profil = noProfil };
            // un seul site : le magasin du service est celui du profil identifié
            System.Data.DataTable t = Select(Traitment, "SELECT no_magasin FROM profil WHERE no_profil = @p0", long.Parse(noProfil));
            // numéro de réplicateur (NUR) et port de l'API HTTP du service
            string[] infos = Query(Traitment, "infos", "").Split(' ');
            CurrentService = new RepServerInfos { HostName = Host, NoMagasin = t.Rows.Count > 0 ? Convert.ToString(t.Rows[0][0]) : "", NUR = int.Parse(infos[0]), HttpPort = int.Parse(infos[1]), IsMasterRep = true };
            LastPassword = Password;
            _ChangeState(LinkState | RepLinkStatus.LinkAuthentificated);
            if (AfterLogin != null) AfterLogin(Traitment, this, CurrentUser);
            _ChangeState(LinkState | RepLinkStatus.FondationLoaded);
        }

        /// <summary>Requête au service (commande, données) ; rend les données de la réponse, lève son message si elle est en erreur.</summary>
        public string Query(ProgressTraitment Traitment, string Cmd, string Data)
        {
            if (!_Linked) throw new IOException(LoadPack.Translate("Non connecté au service de réplication !"));
            VNWPacket rep = Client.Query(Traitment, VNWPacket.BuildQuery(Cmd, Data));
            if (rep.iResponse != 0)
                throw new RepQueryException(rep.iResponse, rep.Data);
            return rep.Data;
        }

        public void InterceptNotice(string Notice, NetworkNoticeHandler Handler)
        {
            Client.InterceptNotice(Notice, Handler);
        }

        public void StopInterceptNotice(string Notice, NetworkNoticeHandler Handler)
        {
            Client.StopInterceptNotice(Notice, Handler);
        }

        public void Close() { Close(RepBrokeReason.NoBroke); }

        /// <summary>Ferme la liaison (BeforeDisconnect puis LinkStatusChange) en retenant sa raison.</summary>
        public void Close(RepBrokeReason Reason)
        {
            if (!_Linked || _Closing) return;
            _Closing = true;
            try
            {
                if (BeforeDisconnect != null) BeforeDisconnect(this);
                _Linked = false;
                Client.Close();
                // le fil de lecture de l'ancienne liaison doit finir avant qu'une autre ne s'ouvre
                _ReaderDone.WaitOne(5000);
            }
            finally { _Closing = false; }
            BrokeReason = Reason;
            CurrentUser = null;
            CurrentService = null;
            _ChangeState(RepLinkStatus.None);
        }

        private void _ChangeState(RepLinkStatus State)
        {
            LinkState = State;
            if (LinkStatusChange != null) LinkStatusChange(this);
        }
    }

    /// <summary>Réponse en erreur du service (Code = code de la réponse VNW).</summary>
    public partial class RepQueryException : Exception
    {
        public readonly int Code;
        public RepQueryException(int Code, string Message) : base(Message) { this.Code = Code; }
    }
}

namespace RepClient.RepMessaging
{
    /// <summary>Utilisateur identifié sur le service.</summary>
    public partial class RepConnectedUser
    {
        public string Name = "";
        public string No_Profil = "";
        public string Email = "";
    }
}

namespace RepClient.Constantes
{
    /// <summary>Etat de la liaison avec le service.</summary>
    [Flags]
    public enum RepLinkStatus { None = 0, LinkConnect = 1, LinkCipherStrengh = 2, LinkNetworkSecure = 4, LinkAuthentificated = 8, FondationLoaded = 16, WorkOffLine = 32 }

    /// <summary>Raison d'une fermeture de la liaison.</summary>
    public enum RepBrokeReason
    {
        [Description("")] NoBroke,
        [Description("Déconnecté(e) après une trop longue inactivité")] IdleTimeout,
        [Description("La liaison avec le service de réplication a été perdue")] LinkLost
    }
}

namespace RepClient.Action
{
    /// <summary>Etats de la liaison que les actions du client consultent (mêmes valeurs que RepLinkStatus).</summary>
    public static partial class ReplicateurLinkerState
    {
        /// <summary>Les données de base (licence...) sont chargées après l'identification.</summary>
        public const RepLinkStatus FondationLoaded = RepLinkStatus.FondationLoaded;
    }
}

namespace RepClient.RepMessaging
{
    public partial class RepServerInfos
    {
        /// <summary>Numéro du réplicateur (NUR) du service.</summary>
        public int NUR;
    }
}

namespace RepClient
{
    /// <summary>Réglages d'ouverture d'une liaison : certificat du service accepté sans contrôle, ou enregistré.</summary>
    public partial class OpenConfig
    {
        public bool ignore_certificate;
        public bool register_certificate;
        public bool LogInEmergencyMode;
    }

    /// <summary>Les lignes d'audit NF525 vont au service de la liaison (aucune sans liaison).</summary>
    public partial class AuditNF525Forwarder : logger.IAuditNF525Output
    {
        public readonly RepStream Replicateur;
        public AuditNF525Forwarder(RepStream Replicateur) { this.Replicateur = Replicateur; }
        public void Audit(logger.LogLine Line) { if (Replicateur != null) Replicateur.QueueLogs(Line.LogLineEncoded); }
    }

    public partial class RepStream
    {
        public delegate void UpdateNeededEventHandler(RepStream Replicateur, UpdateNeededEventArgs Args);
        public delegate void CertificateApproveEventHandler(RepStream Source, X509Certificate2 Certificate, OpenConfig Config, ref bool Approved);
        public delegate void ProgressMessageNotificationEventHandler(RepStream Source, ProgressMessageNotificationEventArgs Args);
        public delegate void MessageNotificationEventHandler(RepStream Source, MessageNotificationEventArgs Args);
        public delegate void UserParamsChangedEventHandler(RepStream Source, UserParamsChangedEventArgs Args);
        public delegate void DefinitionsChangedEventHandler(RepStream Source, DefinitionsChangedEventArgs Args);

        public enum UpdateReason { BackEndCheck, FrontEndCheck }

        public partial class UpdateNeededEventArgs : EventArgs
        {
            public UpdateReason Reason;
            public ProgressTraitment Traitment;
            public string User = "", Password = "";
        }
        public partial class ProgressMessageNotificationEventArgs : EventArgs { public string Message = ""; public int Progression; }
        public partial class MessageNotificationEventArgs : EventArgs { public string Message = ""; }
        public partial class UserParamsChangedEventArgs : EventArgs { }
        public partial class DefinitionsChangedEventArgs : EventArgs { }

        /// <summary>Avis du service : mise à jour du poste demandée, certificat à approuver, état, modes, messages, paramètres, base et définitions changés.</summary>
        public event UpdateNeededEventHandler UpdateNeeded;
        public event CertificateApproveEventHandler CertificateApprove;
        public event RepClientEventHandler ServiceStateChange;
        public event RepClientEventHandler IsolationModeChanged;
        public event RepClientEventHandler ModeEcoleCaisseChanged;
        public event ProgressMessageNotificationEventHandler ProgressMessageNotification;
        public event MessageNotificationEventHandler MessageNotification;
        public event UserParamsChangedEventHandler UserParamsChanged;
        public event RepClientEventHandler BaseChanged;
        public event DefinitionsChangedEventHandler DefinitionsChanged;

        private readonly System.Collections.Generic.Queue<string> _Logs = new System.Collections.Generic.Queue<string>();
        private System.Threading.Timer _LogsPipeline;

        /// <summary>Jeton de licence du poste : aucun (la licence n'en donne pas).</summary>
        public RepCommon.Licences.Token CurrentToken { get { return null; } }
        /// <summary>Certificat du service : aucun, la liaison VNW n'en présente pas.</summary>
        public X509Certificate2 ServiceCertificate { get { return null; } }
        /// <summary>Etat de la réplication du service (null tant qu'il ne l'a pas dit).</summary>
        public RepState ServiceState { get; private set; }
        public string ServiceName { get { return CurrentService == null ? Host : (CurrentService.AliasName != "" ? CurrentService.AliasName : CurrentService.HostName); } }
        /// <summary>Plus de zéro : un traitement long suspend la déconnexion pour inactivité.</summary>
        public int ShouldSuspendIdleCheckCounter;

        /// <summary>Contrôle des certificats des liaisons HTTPS (null : le contrôle du système).</summary>
        public static void InstallCertificatesValidation(RemoteCertificateValidationCallback Validation)
        {
            ServicePointManager.ServerCertificateValidationCallback = Validation;
        }

        /// <summary>Vrai si la chaîne du certificat est valide sur ce poste.</summary>
        public static bool LookValidatedCertificate(X509Certificate2 Certificate)
        {
            return Certificate != null && Certificate.Verify();
        }

        public static bool CheckNET4Framework() { return Environment.Version.Major >= 4; }

        /// <summary>Prérequis du programme (niveau Level) : le framework 4.</summary>
        public static void CheckPreRequisite(int Level)
        {
            if (!CheckNET4Framework())
                throw new logger.UEG_Exception(0, LoadPack.StringFormat("Le framework .NET 4 est requis (version {0})", Environment.Version));
        }

        /// <summary>Requête au service sans donnée ("PING", "INTERCEPT ON x"...).</summary>
        public RepMessage Send(ProgressTraitment Traitment, string Command)
        {
            return Send(Traitment, VNWPacket.BuildQuery(Command, ""));
        }

        /// <summary>Télécharge un fichier de l'API HTTP du service ("http://me/..." : le service de la liaison).</summary>
        public NetworkLayer.Utilitaires.HttpClient.DownloadedFile DownloadFile(ProgressTraitment Traitment, string Url, string OutPath, bool Resume, int MaxRetries)
        {
            return new NetworkLayer.Utilitaires.HttpClient().Download(Traitment, Url.Replace("http://me/", "http://" + Host + ":" + Port + "/"), OutPath, Resume, MaxRetries);
        }

        /// <summary>Garde une ligne de journal à envoyer au service.</summary>
        public void QueueLogs(string Line)
        {
            lock (_Logs) _Logs.Enqueue(Line);
        }

        /// <summary>Envoie au service ("logs"), toutes les 5 secondes, les lignes gardées ; celles qu'il n'a pas prises restent.</summary>
        public void StartLogsPipeline()
        {
            if (_LogsPipeline != null) return;
            _LogsPipeline = new System.Threading.Timer(delegate
            {
                string lignes;
                lock (_Logs)
                {
                    if (_Logs.Count == 0 || (LinkState & RepLinkStatus.LinkAuthentificated) == 0) return;
                    lignes = string.Join("\n", _Logs.ToArray());
                }
                try { Query(new ProgressTraitment(), "logs", lignes); }
                catch (Exception) { return; }
                lock (_Logs) _Logs.Clear();
            }, null, 5000, 5000);
        }
    }
}

namespace RepClient.RepMessaging
{
    public partial class RepServerInfos
    {
        public string HostName = "";
        public string AliasName = "";
        public string NoMagasin = "";
        public bool IsolatedMode;
        public bool ModeEcoleCaisse;
        /// <summary>Version du client que le service propose ("" : aucune) ; révision du produit du service.</summary>
        public string ReleaseToInstall = "";
        public string ProductRevision = "";
    }

    /// <summary>Etat de la réplication du service : sens de propagation actifs.</summary>
    public partial class RepState
    {
        [Flags]
        public enum PropagateWay { None = 0, Rec = 1, Snd = 2 }
        public PropagateWay IsPropagating;
    }

    public partial class RepConnectedUser
    {
        /// <summary>Jeton du profil, plug-in lancé à la connexion, icône (base64) du profil.</summary>
        public IOLicence.TokenKind ProfilToken;
        public string StartPlugin = "";
        public string ProfilIcon = "";
    }
}

namespace RepClient.RepMessaging
{
    public partial class RepServerInfos
    {
        /// <summary>Port de l'API HTTP du service (0 : inconnu).</summary>
        public int HttpPort;
    }
}

namespace RepClient.Utilitaires
{
    /// <summary>Paramètres passés au programme de mise à jour (fichier d'arguments) : dossier et programme à mettre à jour, service à rejoindre, archives à appliquer.</summary>
    [Serializable]
    public partial class UpdateParams
    {
        public string WorkingDir = "";
        public string ExeFullFile = "";
        public ExecutingMethod ExeMode;
        public string Host = "";
        public ushort Port;
        public string User = "";
        public string Password = "";
        public System.Collections.Generic.List<string> Patches = new System.Collections.Generic.List<string>();

        /// <summary>Ecrit les paramètres (XML) dans un fichier temporaire et en rend le chemin.</summary>
        public string SaveIntoArgsFile()
        {
            string f = Path.GetTempFileName();
            using (FileStream fs = File.Create(f))
                new System.Xml.Serialization.XmlSerializer(typeof(UpdateParams)).Serialize(fs, this);
            return f;
        }
    }
}
