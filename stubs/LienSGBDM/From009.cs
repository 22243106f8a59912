// Additions for 009 to the replacement of the product's LienSGBDM library (not in this repository): the table that a form's fields are bound to, instructions sent with a callback.
using System.ComponentModel;

namespace LienSGBDM.UIs
{
    public partial class FileSchema : Component
    {
        /// <summary>La table des champs liés.</summary>
        public string Table { get; set; } = "";
        public FileSchema(IContainer Container) { Container?.Add(this); }
    }
}

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>Rappel d'un envoi au service, avec sa réponse.</summary>
        public delegate void SendToReplicateurEndOperationHandler(RepClient.RepMessage Message);

        /// <summary>Envoie les instructions au service, en priorité moyenne.</summary>
        public static RepClient.RepMessage SendToReplicateur(TemplateObjet.ProgressTraitment Traitment, RepGestionBase.Replication.Instructions Instructions)
        {
            return SendToReplicateur(Traitment, RepCommon.Constantes.RepPriorities.mid, Instructions);
        }

        /// <summary>Envoie les instructions au service dans un traitement de la fenêtre Owner (titre Message) ; Fin reçoit la réponse.</summary>
        public static void SendToReplicateur(System.Windows.Forms.Control Owner, string Message, SendToReplicateurEndOperationHandler Fin, RepCommon.Constantes.JobTypes JobTypes, params RepGestionBase.Replication.Instruction[] Instructions)
        {
            RepGestionBase.Replication.Instructions liste = new RepGestionBase.Replication.Instructions();
            foreach (RepGestionBase.Replication.Instruction i in Instructions) liste.Add(i);
            RepClient.RepMessage reponse = null;
            DesignProgress.Traitment t = new DesignProgress.Traitment(Message);
            t.TraitmentProc += delegate (DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats) { reponse = SendToReplicateur(Source, liste); };
            t.TraitmentComplete += delegate (DesignProgress.Traitment Source, System.Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null && Fin != null) Fin(reponse);
            };
            t.BeginExecute(Owner == null ? null : Owner.FindForm());
        }
    }
}
