// Additions for 007_iCatalog to the replacement of the product's LienSGBDM library (not in this repository): a report built in a
// business context of the client on a worker thread, then passed to the printing stand-in.
using System;
using System.Windows.Forms;
using RepGestionBase;
using VReport.Formaters;

namespace LienSGBDM.Impressions
{
    public static partial class VReporter
    {
        /// <summary>Construit l'état dans un contexte du poste (sur un fil à part), puis le passe à l'impression.</summary>
        public static void LoadPrintEnvAndLaunch(Form Owner, Func<ContexteMetier, IPrintableFormater> Build, object Options = null, object Callback = null)
        {
            LoadPrintEnvAndLaunch(Owner, (PrintEnvironment Env) => Build(new ContexteFrontEnd(Env.ProgressTraitment)), Options, Callback);
        }
    }
}

// A namespace that 007's Colissimo settings panel imports without using anything from it.
namespace LienSGBDM.Tables { internal static partial class Marqueur { } }

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>Envoie les instructions au service, à cette priorité, dans un traitement de la fenêtre Owner (titre Message) ; Fin reçoit la réponse.</summary>
        public static void SendToReplicateur(System.Windows.Forms.Control Owner, string Message, RepCommon.Constantes.RepPriorities Priorite, SendToReplicateurEndOperationHandler Fin,
            RepCommon.Constantes.JobTypes JobTypes, RepGestionBase.Replication.Instructions Instructions)
        {
            RepClient.RepMessage reponse = null;
            DesignProgress.Traitment t = new DesignProgress.Traitment(Message);
            t.TraitmentProc += delegate (DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats) { reponse = SendToReplicateur(Source, Priorite, Instructions); };
            t.OnNoError(delegate { if (Fin != null) Fin(reponse); });
            t.BeginExecute(Owner == null ? null : Owner.FindForm());
        }
    }
}

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>Envoie une instruction seule (même envoi que la liste d'instructions).</summary>
        public static void SendToReplicateur(System.Windows.Forms.Control Owner, string Message, RepCommon.Constantes.RepPriorities Priorite, SendToReplicateurEndOperationHandler Fin,
            RepCommon.Constantes.JobTypes JobTypes, RepGestionBase.Replication.Instruction Instruction)
        {
            RepGestionBase.Replication.Instructions l = new RepGestionBase.Replication.Instructions();
            l.Add(Instruction);
            SendToReplicateur(Owner, Message, Priorite, Fin, JobTypes, l);
        }
    }
}

namespace LienSGBDM.UIs
{
    public partial class SchemaNumericUpDown
    {
        /// <summary>La saisie accepte les valeurs négatives (sinon le minimum est 0).</summary>
        public bool Negatif
        {
            get { return Minimum < 0; }
            set { Minimum = value ? -Maximum : 0; }
        }
    }
}

namespace LienSGBDM
{
    /// <summary>Le service a répondu par un message d'erreur (RepMessage.StrErr).</summary>
    public partial class SgbdmMessageException : Exception
    {
        public readonly RepClient.RepMessage Reponse;
        public SgbdmMessageException(RepClient.RepMessage Reponse) : base(Reponse == null ? "" : Reponse.StrErr) { this.Reponse = Reponse; }
    }
}
