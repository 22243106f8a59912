using System;
using System.ComponentModel;

namespace RepGestionBase.Utilitaire.TacheCron
{
	/// <summary>Methods used to send work.</summary>
	[Flags]
	public enum SendWorkMethods
	{
        /// <summary>Send work to some folder in server.</summary>
		[Description("Chemin sur le serveur")]File	= 1,
        /// <summary>Send work to a FTP server.</summary>
		[Description("Sur un serveur externe via FTP")]FTP		= 2,
        /// <summary>Send work to destination in mail</summary>
		[Description("Envoi par courrier électronique")]Email		= 4,
        /// <summary>Send work by internal message</summary>
		[Description("Envoi par messagerie interne")]IMsg		= 8
	}
}
