/*
 * Cron task that builds an HTML mail body: a greeting, an explanation, the adjustment list written
 * into the same builder by MetierEntrer.AjustementDefectueux, and a signature. The finished body
 * becomes the run's output message. Any exception marks the run as an error and is thrown again.
 */
using System;
using System.Text;

using TemplateObjet;
using logger;

using LoadResources;
using RepGestionBase;
using norteRo.Metier.Mouvement;
using piu_Systeme.Utilitaire;

namespace norteRo.Utilitaire
{
    public class TacheCronGDefectueux : CronTacheWithArgs<ParametreDefectueux>
    {
        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            OutArgs.IsError = false;

            try
            {
                StringBuilder Corps = new StringBuilder();
                Corps.AppendLine("<p class=\"hello\">");
                Corps.AppendLine(LoadPack.Translate("Bonjour,"));             
                Corps.AppendLine("</p>");

                Corps.AppendLine("<p>");
                Corps.AppendLine(LoadPack.StringFormat("Vous recevez ce message car vous êtes marqué comme étant le destinataire d'une tâche automatisée {0} consistant à produire un export de données.", LoadPack.ProductName));
                Corps.AppendLine("</p>");

                Corps.AppendLine(LoadPack.Translate("Voici la liste des bons d'ajustements générés"));
                

                // Writes into Corps in place, so it must run between the header appends and the
                // signature appends.
                MetierEntrer.AjustementDefectueux(ctx, Corps);

                Corps.AppendLine("<p>");
                Corps.AppendLine("</p>");

                Corps.AppendLine("<p class=\"sign\">");
                Corps.AppendLine(LoadPack.Translate("Le robot de tâches automatisées."));
                Corps.AppendLine("</p>");

                OutArgs.Message = Corps.ToString();
            }
            catch (Exception ex)
            {
                // IsError is set before rethrowing, so the output args record the failure even
                // though the exception propagates.
                OutArgs.IsError = true;
                throw ex;
            }

        }
    }
}
