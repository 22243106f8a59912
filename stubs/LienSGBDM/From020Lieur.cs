// Additions for 002_TelleLio (reactivation) to the replacement of the product's LienSGBDM library (not in this repository): one instruction sent to the service with its answer.
using RepClient;
using RepGestionBase.Replication;

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>Envoie une instruction au service, en priorité moyenne.</summary>
        public static RepMessage SendToReplicateur(TemplateObjet.ProgressTraitment Traitment, Instruction Instruction)
        {
            Instructions Liste = new Instructions();
            Liste.Add(Instruction);
            return SendToReplicateur(Traitment, RepCommon.Constantes.RepPriorities.mid, Liste);
        }
    }
}
