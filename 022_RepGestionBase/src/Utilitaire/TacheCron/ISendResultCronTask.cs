using RepGestionBase.Utilitaire.IMessage;
using RepGestionBase.Utilitaire.TacheCron;

namespace RepGestionBase.Utilitaire.TacheCron
{
	/// <summary>Controls that can output the message in cron editor.</summary>
	public interface ISendResultCronTask
	{
		/// <summary>Message to send in output if subtask should be put in out.</summary>
		UMessageModele MsgOut { get; set; }

		/// <summary>
		/// Read-only here; implementers supply the sanitizer, while MsgOut can be replaced by the
		/// cron editor.
		/// </summary>
		UMessageSanitizer MsgSanitizer { get; }
	}
}
