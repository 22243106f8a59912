// Additions for 010 to the replacement of the product's RepClient library: the client's link to the service over VNW (connection, login on profil, close, queries).
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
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
                noProfil = Query(Traitment, "login", User + "\n" + Password);
            }
            catch
            {
                Close(RepBrokeReason.NoBroke);
                throw;
            }
            CurrentUser = LastAuthentificatedUser = new RepConnectedUser { Name = User, No_Profil = noProfil };
            LastPassword = Password;
            _ChangeState(RepLinkStatus.LinkConnect | RepLinkStatus.LinkAuthentificated);
            if (AfterLogin != null) AfterLogin(Traitment, this, CurrentUser);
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
    public enum RepLinkStatus { None = 0, LinkConnect = 1, LinkCipherStrengh = 2, LinkNetworkSecure = 4, LinkAuthentificated = 8 }

    /// <summary>Raison d'une fermeture de la liaison.</summary>
    public enum RepBrokeReason
    {
        [Description("")] NoBroke,
        [Description("Déconnecté(e) après une trop longue inactivité")] IdleTimeout,
        [Description("La liaison avec le service de réplication a été perdue")] LinkLost
    }
}
