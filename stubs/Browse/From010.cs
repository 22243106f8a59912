// Additions for 010 to the replacement of the product's Browse library: the address of the client's home page on the service's HTTP API, and the messages that page exchanges with the client.
using LienSGBDM;

namespace Browse
{
    public static partial class AppelApi
    {
        /// <summary>Page d'accueil du client sur l'API HTTP du service (Name : nom de la fenêtre) ; about:blank sans port HTTP connu.</summary>
        public static string UriRensaren(ConnecteurWebFrom.ComAPI Com, out string Name)
        {
            Name = "Rensaren";
            RepClient.RepMessaging.RepServerInfos s = SGBDM.Replicateur.CurrentService;
            if (s == null || s.HttpPort <= 0)
                return "about:blank";
            return string.Format("http://{0}:{1}/core/api/?width={2}&height={3}", SGBDM.Replicateur.Host, s.HttpPort, Com.Width, Com.Height);
        }
    }
}

namespace ConnecteurWebFrom
{
    /// <summary>Taille de la zone où la page s'affiche.</summary>
    public partial class ComAPI
    {
        public int Height, Width;
    }

    /// <summary>Commande envoyée par la page au client (JSON) : l'action et ses références.</summary>
    public partial class DataCommandeUI
    {
        public string Action = "";
        public string[] ActionRef = new string[0];
    }
}
