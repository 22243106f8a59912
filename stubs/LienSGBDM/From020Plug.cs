// Additions for 020_norteRo (keywords) to the replacement of the product's LienSGBDM library (not in this repository): an instruction list sent to the service with its answer.
using RepClient;
using RepGestionBase.Replication;

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>Envoie les instructions au service ("sendops") ; la réponse porte son code (AnswerCodes.ccCopyComplete sans erreur) et l'erreur.</summary>
        public static RepMessage SendToReplicateur(TemplateObjet.ProgressTraitment Traitment, RepCommon.Constantes.RepPriorities Priorite, Instructions Instructions)
        {
            try
            {
                Replicateur.Query(Traitment, "sendops", new RepJob(Instructions).ToXml());
                return new RepMessage { AnswerCode = (int)AnswerCodes.ccCopyComplete };
            }
            catch (RepQueryException e)
            {
                return new RepMessage { AnswerCode = e.Code, StrErr = e.Message };
            }
        }
    }
}
