using System.ComponentModel;

namespace NetworkLayer.Comm
{
	/// <summary>Codes d'erreur des slots du démon (UEG_Exception)</summary>
	public enum UEG
	{
		[Description("Slot déconnecté")]						DisconnectedSlot,
		[Description("Erreur critique")]						CriticalError,
		[Description("Requête non reconnue : {0}")]				QueryNotRecognized,
		[Description("Trop de messages mal formés, déconnexion du client")]	TooBadFormattedMessages,
		[Description("Serveur complet, connexion refusée")]		ServerFull,
		[Description("Connexion interrompue")]					ConnectionInterrupted,
		[Description("Echec du thread de gestion du slot")]		SlotThreadFailure,
		[Description("Echec au détachement du slot")]			DetachSlotFailure
	}

	/// <summary>Codes d'erreur du décodage des paquets (UEG_Exception)</summary>
	public enum Errors
	{
		[Description("Paquet chiffré illisible : mauvaise clé de chiffrement")]	BadCryptPckKey,
		[Description("Paquet compressé illisible")]							BadZipData
	}

	/// <summary>Levée quand le démon a atteint son nombre maximal de slots</summary>
	public class VNWServerFullException : System.Exception
	{
		public VNWServerFullException() : base(LoadResources.LoadPack.Translate("Serveur complet, connexion refusée !")) { }
	}
}
