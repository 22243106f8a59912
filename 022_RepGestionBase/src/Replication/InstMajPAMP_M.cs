/*
 * Recomputes the average purchase price pamp in pamonnaies for every article of one critmod in one
 * store and currency, after qte units arrive at price pa. It reads the current maximum pamp and
 * the summed stock, optionally restricted to one libtaille, and falls back to the raw pamp when
 * the first maximum is zero. It blends the old price and pa weighted by quantity, or stores pa
 * directly when total stock is zero, and writes the result with pampok set to false.
 */
namespace RepGestionBase.Replication
{
	using System;
	using System.Xml.Serialization;
	using System.Data;
	using RepCommon;
    using logger;


	/// <summary>
	/// Description résumée de InstReceptionMasse.
	/// </summary>
	[Obsolete]
	public class InstMajPAMP_M : InstructionIU
	{
		/// <summary>
		/// Le constructeur par défaut de la classe.
		/// </summary>
		public InstMajPAMP_M()
		{
		}

		public InstMajPAMP_M(string No_CritMod, string No_Magasin, string No_Monnaies, decimal PA, int Qte)
			: base("pamonnaies", new Field[]{new Field("no_critmod", No_CritMod),
											 new Field("no_magasin", No_Magasin),
							  				 new Field("no_monnaies", No_Monnaies),
								 			 new Field("pa", PA),
								 			 new Field("qte", Qte)})
		{ }

		public InstMajPAMP_M(string No_CritMod, string No_Magasin, string No_Monnaies, string No_LibTaille, decimal PA, int Qte)
			: base("pamonnaies", new Field[]{new Field("no_critmod", No_CritMod),
											 new Field("no_magasin", No_Magasin),
							  				 new Field("no_monnaies", No_Monnaies),
											 new Field("no_libtaille", No_LibTaille),
							  				 new Field("pa", PA),
							  				 new Field("qte", Qte)})
		{ }

		/// <summary>
		/// The SQL is built inside _WriteSql; _SqlQuery throws if it is called.
		/// </summary>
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
				string no_libtaille = _EchappeSQL(_Fields.ValeurChamp("no_libtaille"));
				decimal pa = StringSQL.SQLToDecimal(_Fields.ValeurChamp("pa"));
				int qte = Convert.ToInt32(_Fields.ValeurChamp("qte"));


				// A zero quantity leaves the average unchanged, so no statement runs, but the
				// instruction is still marked and registered.
				if (qte != 0)
				{
					string tail = "";
					string field = "";
					// With a libtaille, the rows are restricted to that size and raw pamp is used;
					// without one, rows whose pampok is true count as 0 in the maximum.
					if (!(no_libtaille == null || no_libtaille == ""))
					{
						tail = string.Format(" AND a.no_libtaille = '{0}'", no_libtaille);
						field = "pa.pamp";
					}
					else
					{
						field = "case when pa.pampok THEN 0 ELSE pa.pamp END";
					}

					IDbCommand command = this._Operation._SqlConnection.CreateCommand();

					query = string.Format("SELECT MAX({3}), SUM(stock) FROM pamonnaies AS pa LEFT JOIN article AS a ON(pa.no_article = a.no_article) WHERE a.no_critmod = '{0}' AND a.no_magasin = '{1}' AND pa.no_monnaies = '{4}'{2}",
											no_critmod,
											no_magasin,
											tail,
											field,
											no_monnaies);

					command.CommandText = query;
					IDataReader reader = null;
					decimal pampstock;
					int stock;
					try
					{
						reader = new DataVega(command.ExecuteReader());
						// With no result row, the method returns without switching to Replication
						// or adding its NoReturn.
						if (!reader.Read()) return;
						pampstock = reader.GetDecimal(0);
						stock = reader.GetInt32(1);
					}
					finally
					{
						if (reader != null) reader.Close();
						reader = null;
					}

					// Zero total stock skips the weighted formula, which would divide by zero, and
					// the else branch stores pa itself as the new pamp.
					if (stock != 0)
					{
						// A zero maximum, for example when every row has pampok true, is replaced
						// by the maximum raw pamp.
						if (pampstock == 0)
						{
							command = this._Operation._SqlConnection.CreateCommand();

							query = string.Format("SELECT MAX(pa.pamp) FROM pamonnaies AS pa LEFT JOIN article AS a ON(pa.no_article = a.no_article) WHERE a.no_critmod = '{0}' AND a.no_magasin = '{1}' AND pa.no_monnaies = '{3}'{2}",
									no_critmod,
									no_magasin,
									tail,
									no_monnaies);

							command.CommandText = query;
							reader = null;
							try
							{
								reader = new DataVega(command.ExecuteReader());
								if (!reader.Read()) return;
								pampstock = reader.GetDecimal(0);
							}
							finally
							{
								if (reader != null) reader.Close();
								reader = null;
							}
						}

						// Stock already includes the arriving units: with pamp 10, stock 20, qte 5
						// and pa 16, the result is (10×15 + 16×5) / 20 = 11.5.
						pampstock = (pampstock * (stock - qte) + pa * qte) / stock;

						query = string.Format("UPDATE pamonnaies SET pamp = {3}, pampok = 'false' WHERE no_article IN(SELECT no_article FROM article WHERE no_critmod = '{0}' AND no_magasin = '{1}'{2}) AND no_monnaies = '{4}'",
											  no_critmod,
											  no_magasin,
											  tail,
											  StringSQL.FormatSQLDecimal(pampstock),
											  no_monnaies);
					}
					else
					{
						//cas d'un article qui va avoir 0 stock
						query = string.Format("UPDATE pamonnaies SET pamp = {3}, pampok = 'false'WHERE no_article IN(SELECT no_article FROM article WHERE no_critmod = '{0}' AND no_magasin = '{1}'{2}) AND no_monnaies = '{4}'",
											  no_critmod,
											  no_magasin,
											  tail,
											  StringSQL.FormatSQLDecimal(pa),
											  no_monnaies);
					}
					command.CommandText = query;
					command.ExecuteNonQuery();
				}


				TypeInstruction = RepCommon.TypeInstruction.Replication;
				NoReturns.Add(nore);
			}
			catch (Exception e)
			{
				// Any failure is rethrown wrapped together with the last query text built.
				throw new UEG_Exception(e, 16777291, query);
			}
		}

		private static string _EchappeSQL(string valeur)
		{
			return valeur == null ? null : valeur.Replace("'", "''");
		}
	}
}
