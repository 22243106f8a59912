/*
 * XML-serializable argument that names which control to apply to exchanges with the supervisor
 * service: pausing or resuming upload, download, or both.
 */
using System.Xml.Serialization;
using LoadResources;
using System.ComponentModel;
using System.Net.Sockets;
using TemplateObjet;
using NetworkLayer.Comm;
using logger;
using RepClient;
using RepCommon;
using NetworkLayer;

namespace RepGestionBase.Utilitaire.TacheCron
{
	public class CronArgsCtrlRep : SerializableXml<CronArgsCtrlRep>
	{
		/// <summary>
		/// Members take the implicit values 0 to 5 in declaration order, as Pause/Resume pairs.
		/// </summary>
		public enum TypeCtrlRep
		{
			[Description("Arrêter l'envoi des données vers le service superviseur")]
			PauseUpload,
			[Description("Reprendre l'envoi des données vers le service superviseur")]
			ResumeUpload,
			[Description("Arrêter la réception des données depuis le service superviseur")]
			PauseDownload,
			[Description("Reprendre la réception des données depuis le service superviseur")]
			ResumeDownload,
			[Description("Arrêter l'envoi vers, et la réception des données depuis, le service superviseur")]
			PauseUploadAndDownload,
			[Description("Reprendre l'envoi vers, et la réception des données depuis, le service superviseur")]
			ResumeUploadAndDownload
		}

		/// <summary>
		/// The default resumes both directions.
		/// </summary>
		public TypeCtrlRep TypeCtrl = TypeCtrlRep.ResumeUploadAndDownload;
	}
}
