/*
 * Purges quarantined records last modified at least one month ago from a fixed list of tables. The
 * whole run is skipped unless the context is IsTLR and no operation row has flag 2. Delete walks
 * the tables in order through SupTableSansErreur, which logs and swallows any failure so that
 * later tables are still processed. SupTableUnParUn first collects the matching record numbers. It
 * then deletes each record either as its own replicated delete instruction or through the
 * mass-delete routine given for movements, balances, inventories and mailings.
 */
using System;
using System.Collections.Generic;
using TemplateObjet;
using logger;
using RepGestionBase;
using RepGestionBase.Replication;
using RepCommon;
using System.Security.Cryptography;
using Npgsql;
using Filters;
using RepGestionSQL;
using RepMetier;
using piu_Systeme.Utilitaire;
using norteRo.Metier.Mouvement;
using norteRo.Metier.Client;

namespace norteRo.Utilitaire
{
	public class MetierSuppressionBASE
	{
		#region Métier

		/// <summary>
		/// Gestionnaire de suppression de données inutiles dans la base de l'entrepôt
		/// </summary>
		/// <param name="ContexteMetier">contexte Metier</param>
		public static void Delete(ContexteMetier ContexteMetier)
		{
            if (!ContexteMetier.IsTLR)
                return;

            using (ContexteMetier.UseLog("SUP-BASE", true, true, false, false, null))
            {
                // Any pending row with flag 2 stops the purge before any table is touched.
                if ((bool)ContexteMetier.SQLReader("SELECT Count(*) <> 0 FROM operations WHERE flag = 2"))
                {
                    ContexteMetier.Logs.Info("Toutes les opérations en différées ne sont pas traitées. La suppression des données inutiles en automatique est reporté de 24 h ou au prochain redémarrage");
                    return;
                }

                MetierSuppressionBASE Suppression = new MetierSuppressionBASE();
                Suppression.SupTableSansErreur(ContexteMetier, "entech");
                Suppression.SupTableSansErreur(ContexteMetier, "entmvt");
                Suppression.SupTableSansErreur(ContexteMetier, "entcde");
                Suppression.SupTableSansErreur(ContexteMetier, "facture");
                Suppression.SupTableSansErreur(ContexteMetier, "mvtent", (no) => MetierMvt.MasseDelete(ContexteMetier, no));
                Suppression.SupTableSansErreur(ContexteMetier, "entmvtbar");
                Suppression.SupTableSansErreur(ContexteMetier, "entprixbar");
                Suppression.SupTableSansErreur(ContexteMetier, "entrecbar");
                Suppression.SupTableSansErreur(ContexteMetier, "enttrabar");
                Suppression.SupTableSansErreur(ContexteMetier, "soldeentete", (no) => MetierSolde.MasseDelete(ContexteMetier, no));
                Suppression.SupTableSansErreur(ContexteMetier, "invent", (no) => Inventaires.MetierInventaire.MasseDelete(ContexteMetier, no));
                Suppression.SupTableSansErreur(ContexteMetier, "mailing", (no) => MetierMailing.MasseDelete(ContexteMetier, no));
            }
		}
        /// <summary>
        /// Receives one record number and deletes that record with its dependent rows through the
        /// table's own routine.
        /// </summary>
        private delegate void supmultiligne(long no);

        private void SupTableSansErreur(RepGestionBase.ContexteMetier ContexteMetier, string table, supmultiligne supmultiligne = null)
        {
            try
            {
                // Every table is filtered on its t_lastmodif column.
                SupTableUnParUn(ContexteMetier, table, "t_lastmodif", supmultiligne);
            }
            catch (Exception ex)
            {
                ContexteMetier.Logs.Warning(ex);
            }
        }

        private void SupTableUnParUn(RepGestionBase.ContexteMetier ContexteMetier, string table, string refdatetable, supmultiligne supmultiligne = null)
        {

            List<long> lsno = new List<long>();
            // The key column is derived from the table name (for example "facture" gives
            // no_facture), and the cutoff is one month before the time of the query. All numbers
            // are read before any delete is sent.
            ContexteMetier.SQLReader($"SELECT no_{table} FROM {table} WHERE {refdatetable} <= '{StringSQL.FormatSQLDate(DateTime.Now.AddMonths(-1))}' and quarantaine = 1", (data) =>
            {
                lsno.Add(data.DataReader.GetInt64(0));
            });

            foreach (long no in lsno)
            {
                if (supmultiligne == null)
                {
                    // Each record goes to the replicator as its own instruction set, so records
                    // are removed one at a time.
                    InstructionDelete Instr = new InstructionDelete(table, (no.ToString()));
                    Instr.Erreur = false;
                    Instructions Instrs = new Instructions() { Instr };
                    ContexteMetier.SendToReplicateur(Instrs);
                }
                else
                {
                    // A failure on one record is logged and the loop moves on to the next record.
                    try
                    {
                        supmultiligne(no);
                    }
                    catch (Exception ex)
                    {
                        ContexteMetier.Logs.Warning(ex);
                    }
                }
            }
        }



        #endregion
    }
}
