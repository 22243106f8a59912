/*
 * Recomputes how many times a voucher has come back and the date it was last used, then writes
 * both values onto its bon row. _WriteSql reads the voucher's payment rows and builds one UPDATE
 * from the result. While reading, it logs a warning with the count and another when the voucher
 * was used after its validity date. It then runs the UPDATE and finally reports the row through
 * NoReturns. Failures in the read and in the write are wrapped in UEG_Exception with different
 * codes and the SQL text.
 */
using logger;
using System;
using System.Data;
using System.Text;
using System.Xml.Serialization;
using TemplateObjet.API;
using RepGestionSQL;
using RepCommon;

namespace RepGestionBase.Replication
{
    public class InstMajBon : RepGestionBase.Replication.InstructionIU
    {
        public bool Annulation = false;

        public InstMajBon() { }

        public InstMajBon(string No_Interne, bool annulation = false)
            : base("bon", new RepGestionBase.Replication.Field[] { new RepGestionBase.Replication.Field("no_bon", No_Interne) })
        {
            Annulation = annulation;
        }


        public InstMajBon(long No_Interne, bool annulation = false)
            : base("bon", new RepGestionBase.Replication.Field[] { new RepGestionBase.Replication.Field("no_bon", No_Interne) })
        {
            Annulation = annulation;
        }

        protected internal override string _SqlQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            this._InitEnvironement(Operation);
            NoReturn noReturn = new NoReturn(this, this.Table);

            this._ChangeNumeroKey();
            ContexteMetier _ContextMetier = this.GetContexteMetier(Operation);
            String Commandbon = "";
            // Quotes are doubled before the number goes into the SQL text. A null value stays null
            // and string.Format renders it as empty.
            string _No_Bon = _Echappe(_Fields.ValeurChamp("no_bon"));
            // Column 0 nets the payment lines: a row with rg above zero counts +1 and any other
            // row counts -1, so three positive rows and one reversal give 2. Only the listed
            // regulation types are counted. Column 3 is the latest sale date among positive,
            // non-cancelled lines for this voucher, computed by a subquery independent of the
            // grouping.
            string value = string.Format(@"SELECT 
                                            SUM(CASE WHEN mr.rg > 0 THEN 1 ELSE -1 END), 
                                            c.code, b.date_validite, 
                                            (SELECT MAX(ee.date_vte) 
                                                FROM modreg AS mr 
                                                LEFT JOIN ligvte AS l USING(no_ligvte) 
                                                LEFT JOIN bon AS b USING(no_bon) 
                                                LEFT JOIN code AS c USING(no_code)                                                 
                                                LEFT JOIN entvte AS ee USING(no_entvte) 
                                                WHERE mr.no_bon = '{0}' AND mr.quarantaine = 0 and l.annulation = false and mr.rg > 0)
                                            FROM modreg AS mr 
                                            LEFT JOIN reglement as r USING(no_reglement)
                                            LEFT JOIN ligvte AS l USING(no_ligvte) 
                                            LEFT JOIN bon AS b USING(no_bon) 
                                            LEFT JOIN code AS c USING(no_code)                                             
                                            LEFT JOIN entvte AS e USING(no_entvte) 
                                            WHERE mr.no_bon = '{0}' AND mr.quarantaine = 0 and r.type_reg IN('ra','rc','rr','rp','rb','rh') 
                                            GROUP BY c.code, b.date_validite", _No_Bon);//1 no interne
            try
            {
                _ContextMetier.SQLReader(value, delegate (SQLReaderResult data)
                {
                    // The command is rebuilt for each row handed to the callback, so when there
                    // are several code and validity groups only the last group's UPDATE is kept.
                    int nb = data.DataReader.GetInt32(0);
                    // A return date is written only when the net count is positive and a last sale
                    // date exists. Otherwise, for example with a count of 0 after a reversal,
                    // date_retour is set to null.
                    if (nb > 0 && !data.DataReader.IsDBNull(3))
                    {
                        Commandbon = string.Format("UPDATE bon SET n_retour = '{0}', date_retour = '{2}' WHERE no_bon = '{1}'", nb, _No_Bon, StringSQL.FormatSQLDate(data.DataReader.GetDateTime(3)));
                    }
                    else
                    {
                        Commandbon = string.Format("UPDATE bon SET n_retour = '{0}', date_retour = null WHERE no_bon = '{1}'", nb, _No_Bon);
                    }

                    using (_ContextMetier.UseLog("bon"))
                    {
                        _ContextMetier.Logs.Warning(LoadResources.LoadPack.StringFormat(@"Le bon [{1}] est revenu {0} fois", nb, FormatString.FormatageCodeBarre(data.DataReader.GetString(1).Trim())));
                    }

                    if (!data.DataReader.IsDBNull(2) && !data.DataReader.IsDBNull(3))
                    {
                        DateTime ValDate = data.DataReader.GetDateTime(2);
                        DateTime VteDate = data.DataReader.GetDateTime(3);

                        // Example: a voucher valid until the 10th and last sold on the 12th gives
                        // ValDate < VteDate, so a warning is logged; equal dates raise no warning.
                        if (ValDate < VteDate)//date d'utilisation du bon supérieure à sa date de validité
                        {
                            using (_ContextMetier.UseLog("bon"))
                            {
                                _ContextMetier.Logs.Warning(LoadResources.LoadPack.StringFormat(@"Le bon [{1}] valable jusqu'au {2:d} n'était plus valide à la date du {0:d}", VteDate, FormatString.FormatageCodeBarre(data.DataReader.GetString(1).Trim()), ValDate));
                            }
                        }
                    }
                });
            }
            catch (Exception e)
            {
                // The wrapped exception keeps the SELECT text alongside the original error.
                throw new UEG_Exception(e, 16777284, value);
            }
            // The command stays empty when the reader yields no row; bon is then left unchanged,
            // but the instruction is still reported.
            if (Commandbon.Length > 0)
            {
                try
                {
                    _Execute(Commandbon);
                }
                catch (Exception e)
                {
                    throw new UEG_Exception(e, 16777285, Commandbon);
                }
            }
            // The instruction is marked and reported only after both steps succeed, because any
            // exception above leaves the method before this point.
            base.TypeInstruction = TypeInstruction.Modification;
            NoReturns.Add(noReturn);
        }

        private static string _Echappe(string valeur)
        {
            return valeur == null ? null : valeur.Replace("'", "''");
        }
    }
}
