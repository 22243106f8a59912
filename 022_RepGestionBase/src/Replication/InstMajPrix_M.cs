/*
 * Sets the purchase price pa, and pa_hc when it is non-zero, on every pamonnaies row in one
 * currency for the articles of one critmod in one store. Field values are escaped or parsed from
 * the instruction's fields, and a single UPDATE runs directly in _WriteSql; _SqlQuery throws if
 * called. After it succeeds, the instruction is marked as Replication and its NoReturn is
 * registered.
 */
namespace RepGestionBase.Replication
{
	using System;
	using System.Xml.Serialization;
	using IDbCommand = System.Data.IDbCommand;
	using IDataReader = System.Data.IDataReader;
	using RepCommon;
    using logger;

	/// <summary>
	/// Description résumée de InstAchat.
	/// </summary>
	[Obsolete]
	public class InstMajPrix_M : InstructionIU
	{
		/// <summary>
		/// Le constructeur par défaut de la classe.
		/// </summary>
		public InstMajPrix_M()
		{
		}

		public InstMajPrix_M(string No_CritMod, string No_Magasin, decimal Pa_HC, decimal PA, string No_Monnaies)
			: base("pamonnaies", new Field[]{new Field("no_critmod", No_CritMod),
											 new Field("no_magasin", No_Magasin),
											 new Field("pa", PA),
							  				 new Field("no_monnaies", No_Monnaies),
								 			 new Field("pa_hc", Pa_HC),
								 			 })
		{ }

		protected internal override string _SqlQuery()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			string query = "";
			try
			{
				_InitEnvironement(Operation);
				NoReturn nore = new NoReturn(this, this.Table);

				_ChangeNumeroKey();

				string no_critmod = _EchappeSQL(_Fields.ValeurChamp("no_critmod"));
				string no_magasin = _EchappeSQL(_Fields.ValeurChamp("no_magasin"));
				string no_monnaies = _EchappeSQL(_Fields.ValeurChamp("no_monnaies"));
				decimal pa_hc = StringSQL.SQLToDecimal(_Fields.ValeurChamp("pa_hc"));
				decimal pa = StringSQL.SQLToDecimal(_Fields.ValeurChamp("pa"));

				IDbCommand command = this._Operation._SqlConnection.CreateCommand();
				string hc = "";
				// A zero pa_hc means "leave that column alone": the fragment stays empty, and only
				// pa is set.
				if (pa_hc != 0m)
				{
					hc = string.Format(" , pa_hc = {0}", StringSQL.FormatSQLDecimal(pa_hc));
				}

				// {3} is either empty or ", pa_hc = …", which is appended right after the pa
				// assignment.
				query = string.Format("UPDATE pamonnaies SET pa = {2}{3} WHERE no_article IN(SELECT no_article FROM article WHERE no_critmod = '{0}' AND no_magasin = '{1}') AND no_monnaies = '{4}'",
									  no_critmod,
									  no_magasin,
									  StringSQL.FormatSQLDecimal(pa),
									  hc,
									  no_monnaies);
				command.CommandText = query;
				command.ExecuteNonQuery();


				TypeInstruction = RepCommon.TypeInstruction.Replication;
				NoReturns.Add(nore);
			}
			catch (Exception e)
			{
				// Failures are rethrown wrapped together with the query text.
				throw new UEG_Exception(e, 16777292, query);
			}
		}

		private static string _EchappeSQL(string valeur)
		{
			return valeur == null ? null : valeur.Replace("'", "''");
		}
	}
}
