// Stand-in for the LoadResources library's resources of the VNW server (not in this repository): the texts of the protocol's error answers.
namespace LoadResources.Properties.NetLink
{
    public partial class VNWServer
    {
        public static string UnknowedCmd { get { return LoadPack.Translate("Commande inconnue"); } }
        public static string UnknowedErr { get { return LoadPack.Translate("Erreur inconnue lors du traitement de la commande"); } }
        public static string BadFormattedCmd { get { return LoadPack.Translate("Commande mal formée"); } }
        public static string BadArgs { get { return LoadPack.Translate("Arguments incorrects"); } }
        public static string TooBadMsgNumber { get { return LoadPack.Translate("Trop de messages incorrects, déconnexion"); } }
        public static string PacketLoose { get { return LoadPack.Translate("Perte de paquets détectée, déconnexion"); } }
        public static string ServerFull { get { return LoadPack.Translate("Serveur complet, connexion refusée"); } }
    }
}
