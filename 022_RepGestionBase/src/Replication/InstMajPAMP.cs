/*
 * Recomputes the pamp column of the article rows that share a model and a store, optionally
 * narrowed to one size, after Qte units arrive at price PA. _WriteSql reads the current price and
 * the summed stock, blends the new purchase into the price, and writes the result back with pampok
 * cleared. A zero quantity skips all SQL but still reports the instruction. Finding no article
 * returns early without reporting it.
 */
using logger;
using System;
using System.Data;
using System.Xml.Serialization;
using RepCommon;

namespace RepGestionBase.Replication
{
    [Obsolete()]
    public class InstMajPAMP : RepGestionBase.Replication.InstructionIU
    {
        public InstMajPAMP() { }

        public InstMajPAMP(string No_CritMod, string No_Magasin, decimal PA, int Qte)
            : base("article", new RepGestionBase.Replication.Field[] {
					   new RepGestionBase.Replication.Field("no_critmod", No_CritMod), 
					   new RepGestionBase.Replication.Field("no_magasin", No_Magasin), 
					   new RepGestionBase.Replication.Field("pa", PA),
					   new RepGestionBase.Replication.Field("qte", Qte) })
        {
        }

        public InstMajPAMP(string No_CritMod, string No_Magasin, string No_LibTaille, decimal PA, int Qte)
            : base("article", new RepGestionBase.Replication.Field[] {
					   new RepGestionBase.Replication.Field("no_critmod", No_CritMod), 
					   new RepGestionBase.Replication.Field("no_magasin", No_Magasin), 
					   new RepGestionBase.Replication.Field("no_libtaille", No_LibTaille), 
					   new RepGestionBase.Replication.Field("pa", PA),
					   new RepGestionBase.Replication.Field("qte", Qte) })
        {
        }

        protected internal override string _SqlQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            string _SavCommand = "";
            try
            {
                this._InitEnvironement(Operation);
                NoReturn noReturn = new NoReturn(this, this.Table);

                this._ChangeNumeroKey();

                string _No_CritMod = _Echappe(_Fields.ValeurChamp("no_critmod"));
                string _No_Magasin = _Echappe(_Fields.ValeurChamp("no_magasin"));
                // Not escaped yet because it is first compared with the sentinel values; it is
                // escaped when the filter is built.
                string _No_LibTaille = _Fields.ValeurChamp("no_libtaille");
                decimal _PA = StringSQL.SQLToDecimal(_Fields.ValeurChamp("pa"));
                // Any non-zero quantity, including a negative one, goes through the same
                // calculation.
                int _Qte = Convert.ToInt32(_Fields.ValeurChamp("qte"));
                if (_Qte != 0)
                {
                    string PampChamp = "";
                    string filtreLibTaille = "";
                    // Null, empty and "%nil%" all mean no size. In that case every size row is
                    // covered, and rows with pampok set contribute 0 to the maximum.
                    if (_No_LibTaille != null && _No_LibTaille != "" && _No_LibTaille != "%nil%")
                    {
                        filtreLibTaille = string.Format(@" AND no_libtaille = '{0}'", _Echappe(_No_LibTaille));
                        PampChamp = "pamp";
                    }
                    else
                    {
                        PampChamp = @"case when pampok THEN 0 ELSE pamp END";
                    }

                    var _Command = _Operation._SqlConnection.CreateCommand();
                    _SavCommand = string.Format(
        @"SELECT MAX({3}), SUM(stock) FROM article WHERE no_critmod = '{0}' AND no_magasin = '{1}'{2}",
                        _No_CritMod, _No_Magasin, filtreLibTaille, PampChamp);
                    _Command.CommandText = _SavCommand;

                    IDataReader _SQLResult = null;
                    decimal _PampMax = 0.0m;
                    int _Stock = 0;
                    try
                    {
                        // An empty result, or two NULL aggregates, means there is no matching
                        // article, so the method returns before any update and before
                        // NoReturns.Add.
                        _SQLResult = new DataZalvaren(_Command.ExecuteReader()); //au cas où le nombre de lignes serait trop grand
                        if (!_SQLResult.Read() || (_SQLResult.IsDBNull(0) && _SQLResult.IsDBNull(1)))
                        {
                            return; //si on a aucun article, on fait rien;
                        }
                        _PampMax = _SQLResult.GetDecimal(0);
                        _Stock = _SQLResult.GetInt32(1);
                    }
                    finally
                    {
                        if (_SQLResult != null)
                        {
                            _SQLResult.Close();
                        }
                        _SQLResult = null;
                    }

                    // With zero total stock the blend below would divide by zero, so PA is written
                    // directly instead.
                    if (_Stock != 0) //si le stock des articles est à 0, il y a eu des problèmes de réservation ou une gestion des articles en machine à sous
                    {
                        // A zero maximum can result from every row having pampok set, so the plain
                        // MAX(pamp) is read again without that masking.
                        if (_PampMax == decimal.Zero)
                        {
                            _Command = _Operation._SqlConnection.CreateCommand();
                            _SavCommand = string.Format(
                @"SELECT MAX(pamp) FROM article WHERE no_critmod = '{0}' AND no_magasin = '{1}'{2}",
                           _No_CritMod, _No_Magasin, filtreLibTaille);
                            _Command.CommandText = _SavCommand;
                            _SQLResult = null;
                            try
                            {
                                _SQLResult = new DataZalvaren(_Command.ExecuteReader()); //au cas où le nombre de lignes serait trop grand
                                if (!_SQLResult.Read())
                                {
                                    return; //si on a aucun article, on fait rien;
                                }
                                _PampMax = _SQLResult.GetDecimal(0);
                            }
                            finally
                            {
                                if (_SQLResult != null)
                                {
                                    _SQLResult.Close();
                                }
                                _SQLResult = null;
                            }
                        }

                        // The summed stock is treated as already including Qte. Example: pamp 10,
                        // stock 20, Qte 5 and PA 14 give (10×15 + 14×5) / 20 = 11.
                        _PampMax = ((_PampMax * (decimal)(_Stock - _Qte)) +
                            (_PA * (decimal)(_Qte)))
                            / (decimal)_Stock;
                        // The blend can turn negative, for instance when Qte exceeds the stock;
                        // the price then falls back to PA.
                        if (_PampMax < decimal.Zero)
                        {
                            _PampMax = _PA;
                        }
                        // Every matched row gets the same pamp, and pampok is set to false,
                        // whichever size filter applied.
                        _SavCommand = string.Format(
                @"UPDATE article SET pamp = {3}, pampok = 'false' WHERE no_critmod = '{0}' AND no_magasin = '{1}'{2}",
                            _No_CritMod, _No_Magasin, filtreLibTaille, StringSQL.FormatSQLDecimal(_PampMax));
                    }
                    else
                    {
                        _SavCommand = string.Format(
    @"UPDATE article SET pamp = {3}, pampok = 'false' WHERE no_critmod = '{0}' AND no_magasin = '{1}'{2}",
                        _No_CritMod, _No_Magasin, filtreLibTaille, StringSQL.FormatSQLDecimal(_PA));
                    }
                    // _Command is the last command created: the first one, or the second one if
                    // the MAX(pamp) re-read happened.
                    _Command.CommandText = _SavCommand;
                    _Command.ExecuteNonQuery();
                }

                base.TypeInstruction = TypeInstruction.Modification;
                NoReturns.Add(noReturn);
            }
            catch (Exception e)
            {
                // The wrapped text is the last statement assigned, so a failed UPDATE reports the
                // UPDATE and a failed read reports its SELECT.
                throw new UEG_Exception(e, 16777291, _SavCommand);
            }
        }

        private static string _Echappe(string valeur)
        {
            return valeur == null ? null : valeur.Replace("'", "''");
        }
    }
}
