/*
 * Applies one sale's effect to a loyalty card row. On a reset it overwrites the period counters
 * (articles, visits, sales, gift amount, points); otherwise it adds to them. The running totals
 * are always added, the last-visit date is refreshed, and the validity date can optionally be
 * moved. When floating points are enabled and points are being debited, the debit is taken first
 * from the card balance and then from dated point batches, oldest first, and only the remainder
 * reaches the card update. All SQL runs on the operation's connection, and _SavCommand holds the
 * statement in progress so a failure can be wrapped with it.
 */
using logger;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using RepGestionSQL;
using RepCommon;
using TemplateObjet;

namespace RepGestionBase.Replication
{
    public class InstMajCarte : RepGestionBase.Replication.InstructionIU
    {
        private int _N_Passage = 0;
        private DateTime _Date_Vte = DateTime.MinValue;

        [XmlAttribute("DateVte")]
        public DateTime Date_Vte
        {
            get { return _Date_Vte; }
            set { _Date_Vte = value; }
        }

        [XmlAttribute("N_Passage")]
        public int N_Passage
        {
            get { return _N_Passage; }
            set { _N_Passage = value; }
        }

        private int _N_Point = 0;

        [XmlAttribute("N_Point")]
        public int N_Point
        {
            get { return _N_Point; }
            set { _N_Point = value; }
        }

        private int _N_Article = 0;

        [XmlAttribute("N_Article")]
        public int N_Article
        {
            get { return _N_Article; }
            set { _N_Article = value; }
        }

        private decimal _Vente = new decimal(0);

        [XmlAttribute("Vente")]
        public decimal Vente
        {
            get { return _Vente; }
            set { _Vente = value; }
        }

        private int _TotalPassage = 0;

        [XmlAttribute("TPassage")]
        public int TotalPassage
        {
            get { return _TotalPassage; }
            set { _TotalPassage = value; }
        }

        private int _TotalArticle = 0;

        [XmlAttribute("TArticle")]
        public int TotalArticle
        {
            get { return _TotalArticle; }
            set { _TotalArticle = value; }
        }

        private decimal _TotalVente = new decimal(0);

        [XmlAttribute("TVente")]
        public decimal TotalVente
        {
            get { return _TotalVente; }
            set { _TotalVente = value; }
        }

        private decimal _MontantCadeaux = new decimal(0);

        [XmlAttribute("MCadeaux")]
        public decimal MontantCadeaux
        {
            get { return _MontantCadeaux; }
            set { _MontantCadeaux = value; }
        }

        /// <summary>
        /// These flags and the day count drive the date_validite clause in _WriteSql: either a
        /// fixed date, or the last sale plus NBJour days.
        /// </summary>
        private bool _ModifDateValidite = false;
        private int _NBJour = 0;
        private bool _IsDateFix = false;
        /// <summary>
        /// Holds the requested reset; _WriteSql overwrites it with whether the reset was actually
        /// applied.
        /// </summary>
        private bool _Reset = false;

        [XmlAttribute("Reset")]
        public bool Reset
        {
            get { return _Reset; }
            set { _Reset = value; }
        }
        /// <summary>
        /// Sale line number excluded from both MAX(date_vte) lookups; it defaults to "0".
        /// </summary>
        private string _No_LigVteExcud = "0";

        [XmlAttribute("IsDateFix")]
        public bool IsDateFix
        {
            get { return _IsDateFix; }
            set { _IsDateFix = value; }
        }

        private DateTime _DateFix = DateTime.MinValue;

        [XmlAttribute("DateFix")]
        public DateTime DateFix
        {
            get { return _DateFix; }
            set { _DateFix = value; }
        }


        [XmlAttribute("No_LigExcud")]
        public string No_LigVteExcud
        {
            get { return _No_LigVteExcud; }
            set { _No_LigVteExcud = value; }
        }

        [XmlAttribute("NbJour")]
        public int NBJour
        {
            get { return _NBJour; }
            set { _NBJour = value; }
        }

        [XmlAttribute("MofifDate")]
        public bool ModifDateValidite
        {
            get { return _ModifDateValidite; }
            set { _ModifDateValidite = value; }
        }

        private bool _PointFlottant = false;

        [XmlAttribute("PF")]
        public bool PointFlottant
        {
            get { return _PointFlottant; }
            set { _PointFlottant = value; }
        }

        /// <summary>
        /// Number of months, counted back from the first day of the sale's month, during which
        /// floating point batches can still be consumed.
        /// </summary>
        private int _NMoisPointFlottant = 0;

        [XmlAttribute("MoisPF")]
        public int NMoisPointFlottant
        {
            get { return _NMoisPointFlottant; }
            set { _NMoisPointFlottant = value; }
        }

        public InstMajCarte()
            : base()
        {
            _Table = "carte";
        }

        public InstMajCarte(string No_Carte)
            : base("carte", new RepGestionBase.Replication.Field[] { new RepGestionBase.Replication.Field("no_carte", No_Carte) })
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

                string _No_Carte = _Echappe(_Fields.ValeurChamp("no_carte"));

                // Local copy of the point delta. The floating debit below turns it into the part
                // still owed, and that value is what the card update adds.
                int _N_Point = this._N_Point;

                //gestion des points flottants
                if (_PointFlottant)
                {
                    List<string> _Sql = new List<string>();

                    //si on débite des points pour une carte avec points flottants
                    if (this._N_Point < 0)
                    {
                        // Example: a Date_Vte of 15 March with NMoisPointFlottant 6 gives a limit
                        // of 1 September of the previous year, so batches created before that date
                        // are ignored.
                        DateTime _DateLimite = new DateTime(this.Date_Vte.Year, Date_Vte.Month, 1).AddMonths(-_NMoisPointFlottant);
                        // The passes work with a positive amount to consume, and the sign is
                        // restored once both passes are done.
                        _N_Point = -_N_Point;
                        //on commence par enlever les points de la carte
                        SQLDirectReader _SDR_CartePF = new SQLDirectReader(_Operation._SqlConnection, string.Format(
                            @"SELECT no_carte, n_point FROM carte WHERE no_carte = '{0}'",
                            _No_Carte));
                        _SDR_CartePF.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                        {
                            while (SqlDataResult.DataReader.Read())
                            {
                                Reader.CancelCheck();
                                int np = SqlDataResult.DataReader.GetInt32(1);
                                // Only a positive balance is drawn on. Example: a debit of 50
                                // against a card holding 30 queues n_point - 30 and leaves 20
                                // owed; with 80 on the card it queues n_point - 50 and stops.
                                if (np > 0)
                                {
                                    if (np >= _N_Point)
                                    {
                                        _Sql.Add(string.Format(
@"UPDATE carte SET n_point = n_point - {0} WHERE no_carte = {1}",
_N_Point, SqlDataResult.DataReader.GetInt64(0)));
                                        _N_Point = 0;
                                        break;
                                    }
                                    else
                                    {
                                        _Sql.Add(string.Format(
@"UPDATE carte SET n_point = n_point - {0} WHERE no_carte = {1}",
np, SqlDataResult.DataReader.GetInt64(0)));

                                        _N_Point -= np;
                                    }
                                }
                            }
                        };
                        // Updates are only queued at this stage; nothing is written until both
                        // reads have finished.
                        _SDR_CartePF.Execute();

                        //on continue sur les achats antérieurs
                        SQLDirectReader _SDR_CartePF_Conso = new SQLDirectReader(_Operation._SqlConnection, string.Format(
                            @"SELECT no_cartepointflottant, point, pointconso FROM cartepointflottant WHERE quarantaine = 0 AND no_carte = '{0}' AND datecreation >= '{1}' AND (point - pointconso) > 0 ORDER BY datecreation",
                            _No_Carte, StringSQL.FormatSQLDate(_DateLimite)));
                        // Reads the open batches within the window, oldest first, so the earliest
                        // points are consumed first.
                        _SDR_CartePF_Conso.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                        {
                            while (SqlDataResult.DataReader.Read())
                            {
                                Reader.CancelCheck();
                                int np = SqlDataResult.DataReader.GetInt32(1);
                                int npc = SqlDataResult.DataReader.GetInt32(2);
                                int _npt = np - npc;

                                // Continuing the example, 20 owed against batches with 15 and 10
                                // unconsumed points queues +15 and then +5 on pointconso and ends
                                // at 0. If the card balance already covered the whole debit, the
                                // first batch still gets a +0 update before the loop stops.
                                if (_npt >= _N_Point)
                                {
                                    _Sql.Add(string.Format(
@"UPDATE cartepointflottant SET pointconso = pointconso + {0} WHERE no_cartepointflottant = {1}",
_N_Point, SqlDataResult.DataReader.GetInt64(0)));
                                    _N_Point = 0;
                                    break;
                                }
                                else
                                {
                                    _Sql.Add(string.Format(
@"UPDATE cartepointflottant SET pointconso = pointconso + {0} WHERE no_cartepointflottant = {1}",
_npt, SqlDataResult.DataReader.GetInt64(0)));

                                    _N_Point -= _npt;
                                }
                            }
                        };
                        _SDR_CartePF_Conso.Execute();
                        // Whatever the batches could not cover goes back as a negative delta on
                        // n_point. For example, 5 uncovered points leave the card at -5 after the
                        // first pass has emptied it.
                        _N_Point = -_N_Point;
                    }

                    // Runs the queued updates in order on the same connection, recording each one
                    // in _SavCommand first so that a failure reports it.
                    foreach (string _Commande in _Sql)
                    {
                        var _Command = _Operation._SqlConnection.CreateCommand();
                        _SavCommand = _Commande;
                        _Command.CommandText = _SavCommand;

                        _Command.ExecuteNonQuery();
                    }
                }

                //
                //MAJ LA CARTE
                //
                string _SQLModifDateValidite = "";
                // By default the deltas are added to the period counters. Decimals go through
                // FormatSQLDecimal, and the point delta is the remainder computed above.
                string _NotUpdate = string.Format("n_article = n_article + '{0}', n_passage = n_passage + '{1}', vente = vente + '{2}', montant_cadeaux = montant_cadeaux + '{3}', n_point = n_point + '{4}'", _N_Article, _N_Passage, StringSQL.FormatSQLDecimal(_Vente), StringSQL.FormatSQLDecimal(_MontantCadeaux), _N_Point);
                // Reset is only considered inside this branch, so without ModifDateValidite the
                // counters are always incremented.
                if (this._ModifDateValidite)
                {
                    if (this.IsDateFix)
                    {
                        _SQLModifDateValidite = string.Format(" ,date_validite = '{0}'",
                            StringSQL.FormatSQLDate(this._DateFix));
                    }
                    else
                    {
                        // The validity date becomes the latest sale date for this card, excluding
                        // No_LigVteExcud, or date_emit when there is no such sale, plus NBJour
                        // days.
                        _SQLModifDateValidite = string.Format(" ,date_validite = COALESCE((SELECT MAX(e.date_vte) FROM entvte AS e LEFT JOIN ligvte AS l ON(l.no_entvte = e.no_entvte) WHERE l.no_carte = '{0}' AND l.no_ligvte <> '{1}'), date_emit) + {2}",
                            _No_Carte, _Echappe(this._No_LigVteExcud), this.NBJour);
                    }

                    if (this.Reset)
                    {
                        var _Command = _Operation._SqlConnection.CreateCommand();

                        // Returns true while the stored validity date still covers the sale date,
                        // and also when it is null. The reset is therefore kept only when the card
                        // had expired before Date_Vte.
                        _SavCommand = string.Format(
@"SELECT COALESCE(date_validite >= '{1}', true) FROM carte WHERE no_carte = '{0}'",
                        _No_Carte, StringSQL.FormatSQLDate(this.Date_Vte));

                        _Command.CommandText = _SavCommand;
                        this.Reset = !Convert.ToBoolean(_Command.ExecuteScalar());
                    }

                    if (this.Reset)
                    {
                        // Overwrites the period counters with this sale's values; the points come
                        // from the field _N_Point rather than the local remainder.
                        _NotUpdate = string.Format("n_article = '{0}', n_passage = '{1}', vente = '{2}', montant_cadeaux = '{3}', n_point = '{4}'",
                            _N_Article, _N_Passage, StringSQL.FormatSQLDecimal(_Vente), StringSQL.FormatSQLDecimal(_MontantCadeaux), this._N_Point);
                    }
                }

                var _Command2 = _Operation._SqlConnection.CreateCommand();
                // Totals are always added, even on a reset. date_passage becomes the latest sale
                // date for the card excluding No_LigVteExcud, and the optional validity clause is
                // appended just before WHERE.
                _SavCommand = string.Format(
@"UPDATE carte SET {1}, total_vente = total_vente + '{2}', total_article = total_article + '{3}', total_passage = total_passage + '{4}', date_passage = (SELECT MAX(e.date_vte) FROM entvte AS e LEFT JOIN ligvte AS l ON(l.no_entvte = e.no_entvte) WHERE l.no_carte = '{0}'  AND l.no_ligvte <> '{6}'){5} WHERE no_carte = '{0}'",
                _No_Carte, _NotUpdate, StringSQL.FormatSQLDecimal(_TotalVente), _TotalArticle, _TotalPassage, _SQLModifDateValidite, _Echappe(this._No_LigVteExcud));

                _Command2.CommandText = _SavCommand;
                _Command2.ExecuteNonQuery();

                base.TypeInstruction = TypeInstruction.Modification;
                NoReturns.Add(noReturn);
            }
            catch (Exception e)
            {
                // Any failure, including one in the queued floating point updates, is reported
                // with the last statement stored in _SavCommand. Queued updates that ran before
                // the failure are not undone here.
                throw new UEG_Exception(e, 16777288, _SavCommand);
            }
        }

        private static string _Echappe(string valeur)
        {
            return valeur == null ? null : valeur.Replace("'", "''");
        }
    }
}
