/*
 * Sets the purchase price, pva and, when non-zero, pa_hc on every article row of one no_critmod in
 * one store. After a replicated calculation on a daemon whose IsTLR flag is set, a fresh copy is
 * passed to AddUpdate while MAJUpdate is true. The IInstructionCascade members let a caller read
 * or clear that flag, mark the instruction as replicated, and get it back.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using RepGestionBase.Utilitaire;
using RepClient;
using RepCommon;
using Filters;
using RepGestionSQL;

namespace RepGestionBase.Replication
{
    [Obsolete]
	public class InstMajPrix : InstructionIU, IInstructionCascade
	{
        /// <summary>
        /// True by default, which allows the TLR re-send in _WriteSql. StopCascade clears it, and
        /// DoCascade reports it.
        /// </summary>
        public bool MAJUpdate = true;

		public InstMajPrix() : base()
		{
		}

        /// <summary>
        /// Stores the model criteria, store and three prices as named fields on the article table.
        /// </summary>
        public InstMajPrix(string No_CritMod, string No_Magasin, decimal Pa_HC, decimal PA, decimal PVA, Tarification Tarification = default(Tarification)) : base("article", new Field[] {
			new Field("no_critmod",		No_CritMod   ),
			new Field("no_magasin",		No_Magasin   ),
			new Field("pa",				PA            ),
			new Field("pva",			PVA	),
			new Field("pa_hc",			Pa_HC	)
		}
		)
		{	
		}

		protected override internal string _SqlQuery() 
		{
			throw new Exception("The method or operation is not implemented.");
		}

		protected override internal void _WriteSql(Operation Operation, double Version, NoReturns NoReturns) 
		{
			string query = "";
			try
			{
				_InitEnvironement(Operation);
				NoReturn CurrentNoReturn = new NoReturn(this,Table);
				_ChangeNumeroKey();
				string No_CritMod = _Fields.ValeurChamp("no_critmod");
				string No_Magasin = _Fields.ValeurChamp("no_magasin");
				decimal Pa_HC = StringSQL.SQLToDecimal(_Fields.ValeurChamp("pa_hc"));
				decimal PA = StringSQL.SQLToDecimal(_Fields.ValeurChamp("pa"));
				decimal PVA = StringSQL.SQLToDecimal(_Fields.ValeurChamp("pva"));
				IDbCommand sqlCommand = _Operation._SqlConnection.CreateCommand();
				string PAIncremented = "";
				// For example, Pa_HC 12.5 appends an extra pa_hc assignment after pva through
				// placeholder {3}, while 0 leaves the clause empty.
				if (Pa_HC != 0)      // on ne change pas le pa_hc si c'est pour le passer à 0
				{
					PAIncremented = String.Format(", pa_hc = {0}", StringSQL.FormatSQLDecimal(Pa_HC));
				}
				// Keys are quote-doubled, and decimals go through FormatSQLDecimal before being
				// placed in the statement.
				query = String.Format(@"UPDATE article SET pa = {2}, pva = {4}{3} WHERE no_critmod = '{0}' AND no_magasin = '{1}'"
						, No_CritMod.Replace("'", "''")
						, No_Magasin.Replace("'", "''")
						, StringSQL.FormatSQLDecimal(PA)
						, PAIncremented
                        , StringSQL.FormatSQLDecimal(PVA));
				sqlCommand.CommandText = query;
				sqlCommand.ExecuteNonQuery();	
				// The copy carries the same values and DNRAM, and its own MAJUpdate is true by
				// default. It is queued only when this instance's MAJUpdate is still true.
				if(TypeInstruction == TypeInstruction.RepricationCalcul &&
					_Operation._Environment.Daemon.IsTLR && MAJUpdate)
				{
                    InstMajPrix imp = new InstMajPrix(No_CritMod, No_Magasin, Pa_HC, PA, PVA, default(Tarification));
					imp.DNRAM = DNRAM;
					imp.NewIdReplicateur();
					AddUpdate(imp);
				}
				TypeInstruction = TypeInstruction.RepricationCalcul;
				NoReturns.Add(CurrentNoReturn);
			}
			catch(Exception e)
			{
                // Any failure is rethrown as a UEG_Exception carrying the last query text.
                throw new logger.UEG_Exception(e, 16777292, new object[] { query });
			}
		}

        public void StopCascade()
        {
            MAJUpdate = false;
        }

        public bool DoCascade()
        {
            return MAJUpdate;
        }

        public void SetReplicateurInstruction()
        {
            TypeInstruction = TypeInstruction.RepricationCalcul;
        }

        public Instruction GetInstruction()
        {
            return this;
        }
	}

}
