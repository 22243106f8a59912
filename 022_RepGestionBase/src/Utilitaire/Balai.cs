/*
 * Deletes rows flagged in a quarantaine column from the real tables of a schema, then purges code
 * rows that are no longer linked to anything. Balayage copies the matching tables into _Schema,
 * moves critmod and modele to the end, and calls Passe until a pass deletes nothing. Passe reads
 * _Schema, so it depends on Balayage filling it first. A count and then a delete on code share one
 * predicate built from ConditionCode.
 */
using logger;
using RepCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TemplateObjet;

namespace RepGestionBase.Utilitaire
{
	public class Balai
	{
		private const string Quarantaine = "quarantaine";
		private InfoTables _Schema;

		public Balai()
		{
		}

		/// <summary>
		/// Returns the rows deleted over all passes; code rows removed by the final purge are not
		/// counted. CancelCheck is called before each pass.
		/// </summary>
		public int Balayage(ProgressTraitment BalayageTraitment, IDbConnection SqlConnection, RepEnvironment repEnv, InfoTables Schema)
		{
			_Schema = new InfoTables();
			foreach (InfoTable infoTable in Schema) {
				if (infoTable.Champs.ReturnPos(Quarantaine) != -1 && infoTable.TypeTable == TypeTable.REAL_TABLE) {
					_Schema.Add(infoTable);
				}
			}
			// Removing and then re-adding critmod and modele puts them last, so in each pass their
			// flagged rows are deleted after those of the other tables.
			InfoTable infoCritmod = _Schema.ReturnObject("critmod");
			InfoTable infoModele = _Schema.ReturnObject("modele");
			_Schema.Remove(infoCritmod);
			_Schema.Remove(infoModele);
			_Schema.Add(infoCritmod);
			_Schema.Add(infoModele);
			int nbTraite = 0, nbPasseBalai = 0, nbSupp;
			// Each pass re-selects the rows still flagged, so a row whose delete failed earlier is
			// tried again. Example: passes deleting 5, 2 and 0 rows stop after the third and
			// return 7.
			do {
				++nbPasseBalai;
				BalayageTraitment.CancelCheck();
				using (LogProcess Log = BalayageTraitment.Logs.DoAndLog("Suppression des données en quarantaine, passe n°{0}...", nbPasseBalai)) {
					nbSupp = Passe(SqlConnection);
					nbTraite += nbSupp;
					BalayageTraitment.Logs.Info("{0} données supprimées!", nbSupp);
				}
			} while (nbSupp != 0);

			long nbLost = 0;
			// Counts code rows whose code is null, or that fall in a ConditionCode category with
			// no matching row in critcode, codecarte, bon or vendeur respectively. The count only
			// feeds the log message.
			string slqPurgeCode = "SELECT count(*) FROM code WHERE code is null ";
			slqPurgeCode += string.Format("OR no_code IN(SELECT c.no_code FROM code AS c LEFT JOIN critcode AS cc ON(c.no_code = cc.no_code) WHERE ({0}) AND cc.no_code IS NULL) ", ConditionCode.RetourWhereArticle("c"));
			slqPurgeCode += string.Format("OR no_code IN(SELECT c.no_code FROM code AS c LEFT JOIN codecarte AS cc ON(c.no_code = cc.no_code) WHERE ({0}) AND cc.no_code IS NULL)", ConditionCode.RetourWhereClient("c"));
			slqPurgeCode += string.Format("OR no_code IN(SELECT c.no_code FROM code AS c LEFT JOIN bon AS cc ON(c.no_code = cc.no_code) WHERE ({0}) AND cc.no_code IS NULL)", ConditionCode.RetourWhereBon("c"));
			slqPurgeCode += string.Format("OR no_code IN(SELECT c.no_code FROM code AS c LEFT JOIN vendeur AS cc ON(c.no_code = cc.no_code) WHERE ({0}) AND cc.no_code IS NULL)", ConditionCode.RetourWhereVendeur("c"));
			try {
				IDbCommand cmd = SqlConnection.CreateCommand();
				// CommandTimeout is in seconds, so each purge statement may run for up to three
				// hours.
				cmd.CommandTimeout = 10800;
				cmd.CommandText = slqPurgeCode;
				nbLost = Convert.ToInt64(cmd.ExecuteScalar());
			} catch(Exception e) {
				throw new UEG_Exception(e, 16777236U, new object[] {slqPurgeCode});
			}

			using (LogProcess Log = BalayageTraitment.Logs.DoAndLog("Suppression des codes barres inutile : {0}", nbLost)) {
				slqPurgeCode = "DELETE FROM code WHERE code is null ";
				slqPurgeCode += string.Format("OR no_code IN(SELECT c.no_code FROM code AS c LEFT JOIN critcode AS cc ON(c.no_code = cc.no_code) WHERE ({0}) AND cc.no_code IS NULL) ", ConditionCode.RetourWhereArticle("c"));
				slqPurgeCode += string.Format("OR no_code IN(SELECT c.no_code FROM code AS c LEFT JOIN codecarte AS cc ON(c.no_code = cc.no_code) WHERE ({0}) AND cc.no_code IS NULL)", ConditionCode.RetourWhereClient("c"));
				slqPurgeCode += string.Format("OR no_code IN(SELECT c.no_code FROM code AS c LEFT JOIN bon AS cc ON(c.no_code = cc.no_code) WHERE ({0}) AND cc.no_code IS NULL)", ConditionCode.RetourWhereBon("c"));
				slqPurgeCode += string.Format("OR no_code IN(SELECT c.no_code FROM code AS c LEFT JOIN vendeur AS cc ON(c.no_code = cc.no_code) WHERE ({0}) AND cc.no_code IS NULL)", ConditionCode.RetourWhereVendeur("c"));
				try {
					IDbCommand cmd = SqlConnection.CreateCommand();
					cmd.CommandTimeout = 10800;
					cmd.CommandText = slqPurgeCode;
					cmd.ExecuteNonQuery();
				} catch(Exception e) {
					throw new UEG_Exception(e, 16777236U, new object[] {slqPurgeCode});
				}
			}

			return nbTraite;
		}

		/// <summary>
		/// Returns the affected-row total of one pass over _Schema. A table whose select fails
		/// contributes nothing, and a failing delete is skipped without stopping the pass.
		/// </summary>
		private int Passe(IDbConnection sqlConnection)
		{
			int nbSupp = 0;
			try {
				IDbCommand selectCmd = sqlConnection.CreateCommand();
				foreach (InfoTable infoTable in _Schema) {
					if (infoTable.Champs.ReturnPos(Quarantaine) != -1 && infoTable.TypeTable == TypeTable.REAL_TABLE) {
						string where = string.Format("{0}.{1} = {2}", infoTable.Table.ToLower(), Quarantaine, 1);
						selectCmd.CommandText = string.Format("SELECT no_{0} FROM {0} WHERE {1}", infoTable.Table.ToLower(), where);
						IList<string> lignesSupp = new List<string>();
						try {
							IDataReader results = new DataVega(selectCmd.ExecuteReader());
							try {
								while (results.Read())
									lignesSupp.Add(results.GetString(0));
							} finally {
								// The reader is closed before the same command object is reused
								// for the deletes.
								results.Close();
							}
						} catch {
						}

						const string deleteCmdPattern = "DELETE FROM {0} WHERE no_{0} = '{1}'";
						// The placeholder is passed back in as the text {0}. For magasin this
						// yields DELETE FROM magasin WHERE no_magasin = '{0}', which the loop
						// fills with each selected id.
						string deleteCmd = string.Format(deleteCmdPattern, infoTable.Table.ToLower(), "{0}");

						foreach (string id in lignesSupp) {
							try {
								selectCmd.CommandText = string.Format(deleteCmd, id);
								nbSupp += selectCmd.ExecuteNonQuery();
							} catch {
							}
						}
					}
				}
			} catch (Exception e) {
				// A UEG_Exception that already carries the purge error code is rethrown unchanged;
				// anything else is wrapped with the pass error code.
				if (e is UEG_Exception) {
					if ((e as UEG_Exception).UError.IdErr == 16777236U)
						throw;
					throw new UEG_Exception(e, 16777237U, new object[0]);
				}
				throw new UEG_Exception(e, 16777237U, new object[0]);
			}

			return nbSupp;
		}
	}
}
