/*
 * Reverses an order line (ligcde) or a reception line (ligmvt). It reads the line's detail rows,
 * cancels or resets their quantities in detcde, detmvt and ligcde, and emits GenPlan and
 * InstMajPAMP instructions that carry the opposite quantities. The constructor chooses the table
 * and key field from TTypeLigne, and _WriteSql reads the key back from _Fields. On a TLR daemon,
 * with the instruction already marked SOURCE and MAJUpdate set, a copy of itself is queued through
 * AddUpdate. The IInstructionCascade methods let callers switch that off.
 */
namespace RepGestionBase.Replication
{
    using logger;
    using RepGestionSQL;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Xml.Serialization;

    /// <summary>
    /// Description résumée de InstSuppMouvement.
    /// </summary>
    [Obsolete]
    public class InstSuppMouvement : InstructionIU, IInstructionCascade
    {
        private TTypeLigne _TypeLigne;
        /// <summary>
        /// Line key kept apart from _Fields so the cascade copy can be rebuilt with the same
        /// constructor.
        /// </summary>
        private string _No_Ligne;
        /// <summary>
        /// When false, _WriteSql queues no cascade copy; StopCascade clears it and DoCascade
        /// reports it.
        /// </summary>
        public bool MAJUpdate = true;

        /// <summary>
        /// Sets neither _Table nor a key field; TypeLigne and No_Ligne can then be filled through
        /// their properties.
        /// </summary>
        public InstSuppMouvement()
        {
        }

        public InstSuppMouvement(TTypeLigne TypeLigne, string No_Ligne)
        {
            this._No_Ligne = No_Ligne;
            this._TypeLigne = TypeLigne;
            // A TypeLigne outside the two enum values leaves the table and key field unset.
            switch (TypeLigne)
            {
                case TTypeLigne.Commande:
                    this._Table = "ligcde";
                    base._Fields.Add(new Field("no_ligcde", No_Ligne));
                    return;

                case TTypeLigne.Reception:
                    this._Table = "ligmvt";
                    base._Fields.Add(new Field("no_ligmvt", No_Ligne));
                    return;
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal; a null value
        /// gives an empty string.
        /// </summary>
        private static string SqlEscape(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        protected internal override string _SqlQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Runs the undo inside one try so any failure is rethrown as FENBEZO_Exception carrying
        /// the last SQL text. Plans are only written while TypeInstruction is AUCUN, and it is set
        /// to SOURCE at the end, so a later call on the same object skips the plan writes.
        /// </summary>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            // Declared outside the try so the catch can attach whichever query was built last.
            string query = "";
            try
            {
                base._InitEnvironement(Operation);

                NoReturn noReturn = new NoReturn(this, this.Table);
                base._ChangeNumeroKey();
                IDbCommand command = this._Operation._SqlConnection.CreateCommand();
                IDataReader reader = null;
                List<object[]> details = new List<object[]>();
                // Overwritten on every row read, so it ends up holding the value from the last
                // row.
                int metriqueQte = 0;
                switch (this.TypeLigne)
                {
                    case TTypeLigne.Commande:
                        {
                            string noCritmod = "";
                            string noMagasin = "";
                            string noCollection = "";
                            DateTime dateEnt = DateTime.MinValue;
                            // Reads every detcde row of the order line together with header store,
                            // collection and date, the article's size label, purchase price and
                            // metric quantity.
                            query = string.Format("SELECT d.qt_cde, d.qt_liv, d.qt_ann, d.no_detcde, l.no_critmod, e.no_magasin, e.no_collection, e.date_ent, a.no_libtaille, d.pa, d.metriqueqte FROM detcde AS d LEFT JOIN ligcde AS l ON(l.no_ligcde = d.no_ligcde) LEFT JOIN entcde AS e ON(e.no_entcde = l.no_entcde) LEFT JOIN article AS a ON(a.no_article = d.no_article) WHERE l.no_ligcde = '{0}'", SqlEscape(base._Fields.ValeurChamp("no_ligcde")));
                            command.CommandText = query;
                            try
                            {
                                reader = new RepCommon.DataVega(command.ExecuteReader());
                                while (reader.Read())
                                {
                                    // Detail layout: [0] qt_cde, [1] qt_liv, [2] qt_ann, [3]
                                    // no_detcde, [4] no_libtaille, [5] pa. The header values are
                                    // overwritten per row and keep those of the last row.
                                    object[] item = new object[] { reader.GetInt32(0), reader.GetInt32(1), reader.GetInt32(2), reader.GetString(3), reader.GetString(8), reader.GetDecimal(9) };
                                    details.Add(item);
                                    noCritmod = reader.GetString(4);
                                    noMagasin = reader.GetString(5);
                                    noCollection = reader.GetString(6);
                                    dateEnt = reader.GetDateTime(7);
                                    metriqueQte = reader.GetInt32(10);
                                }
                            }
                            finally
                            {
                                // The reader is closed before the UPDATEs below reuse the same
                                // command.
                                if (reader != null)
                                {
                                    reader.Close();
                                }
                                reader = null;
                            }
                            GenPlan plan = null;
                            // A plan is created only when rows exist, so plan is non-null whenever
                            // the loop below adds to it.
                            if (details.Count != 0)
                            {
                                Field[] fields = new Field[] { new Field("no_magasin", noMagasin), new Field("no_critmod", noCritmod), new Field("no_collection", noCollection), new Field("date", dateEnt) };
                                plan = new GenPlan(fields, new List<InstPlantAchat.NiveauTaille>(), InstPlantAchat.TypeMouvement.Cde);
                                plan.NewIdReplicateur();
                            }
                            foreach (object[] detail in details)
                            {
                                // Remaining quantity is ordered minus delivered minus cancelled,
                                // e.g. qt_cde 10, qt_liv 4, qt_ann 1 gives 5.
                                int qteRestante = (((int)detail[0]) - ((int)detail[1])) - ((int)detail[2]);
                                if (qteRestante != 0)
                                {
                                    // The plan gets the negated remainder: 5 at a pa of 2.50
                                    // becomes Qte -5 and PA -12.50.
                                    InstPlantAchat.NiveauTaille item = new InstPlantAchat.NiveauTaille
                                    {
                                        No_LibTaille = (string)detail[4],
                                        Qte = -qteRestante,
                                        PA = -qteRestante * ((decimal)detail[5])
                                    };
                                    plan.NTailles.Add(item);
                                }
                                // A positive remainder is added to qt_ann, e.g. 1 + 5 = 6, so 10 -
                                // 4 - 6 = 0.
                                if (qteRestante > 0)
                                {
                                    query = string.Format("UPDATE detcde SET qt_ann = qt_ann + '{0}' WHERE no_detcde = '{1}'", qteRestante, SqlEscape((string)detail[3]));
                                }
                                else
                                {
                                    // A zero remainder needs no update. A negative one is
                                    // subtracted: qt_cde 10, qt_liv 12, qt_ann 0 gives -2, so
                                    // qt_ann becomes -2 and the balance is 0.
                                    if (qteRestante >= 0)
                                    {
                                        continue;
                                    }
                                    query = string.Format("UPDATE detcde SET qt_ann = qt_ann - '{0}' WHERE no_detcde = '{1}'", Math.Abs(qteRestante), SqlEscape((string)detail[3]));
                                }
                                command.CommandText = query;
                                command.ExecuteNonQuery();
                            }
                            if ((plan != null) && (base.TypeInstruction == RepCommon.TypeInstruction.AUCUN))
                            {
                                plan._WriteSql(Operation, Version, NoReturns);
                            }
                            break;
                        }
                    case TTypeLigne.Reception:
                        {
                            string noCritmod = "";
                            string noMagasin = "";
                            string noCollection = "";
                            DateTime dateEnt = DateTime.MinValue;
                            string noMagasinCde = "";
                            string noCollectionCde = "";
                            DateTime dateEntCde = DateTime.MinValue;
                            RepCommon.TypeMvt typeMvt = RepCommon.TypeMvt.NonDefini;
                            // Reads the reception line's detmvt rows joined to the linked order's
                            // detcde rows. The final condition keeps rows without an order
                            // article, or whose order article has the same size label as the
                            // received article.
                            query = string.Format("SELECT d.qt_liv, d.qt_lcde, d.no_detmvt, dc.qt_liv, dc.no_detcde, d.pa, a.no_critmod, e.no_magasin, c.pm, l.no_ligcde, a.no_libtaille, e.no_collection, e.date_ent, ec.no_magasin, ec.date_ent, ec.no_collection, dc.pa, e.flag_type, d.metriqueqte  FROM detmvt AS d LEFT JOIN ligmvt AS l ON(l.no_ligmvt = d.no_ligmvt) LEFT JOIN detcde AS dc ON(dc.no_ligcde = l.no_ligcde) LEFT JOIN ligcde AS lc ON(lc.no_ligcde = dc.no_ligcde) LEFT JOIN entcde AS ec ON(ec.no_entcde = lc.no_entcde) LEFT JOIN article AS a ON(a.no_article = d.no_article) LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) LEFT JOIN entmvt AS e ON(e.no_entmvt = l.no_entmvt) LEFT JOIN article AS ad ON(ad.no_article = dc.no_article) WHERE d.no_ligmvt = '{0}' AND (ad.no_article IS null OR ad.no_libtaille = a.no_libtaille)", SqlEscape(base._Fields.ValeurChamp("no_ligmvt")));
                            command.CommandText = query;
                            try
                            {
                                reader = new RepCommon.DataVega(command.ExecuteReader());
                                while (reader.Read())
                                {
                                    // Detail layout: [0] qt_liv, [1] qt_lcde, [2] no_detmvt, [3]
                                    // order qt_liv, [4] no_detcde, [5] pa, [6] no_libtaille, [7]
                                    // order pa, [8] pm flag, [9] no_ligcde.
                                    object[] item;
                                    item = new object[10];
                                    item[0] = reader.GetInt32(0);
                                    item[1] = reader.GetInt32(1);
                                    item[2] = reader.GetString(2);
                                    // When no order detail matched, the order fields stay null and
                                    // the order header variables keep their earlier values.
                                    if (reader.IsDBNull(4))
                                    {
                                        item[3] = null;
                                        item[4] = null;
                                        item[7] = null;
                                    }
                                    else
                                    {
                                        item[3] = reader.GetInt32(3);
                                        item[4] = reader.GetString(4);
                                        noMagasinCde = reader.GetString(13);
                                        dateEntCde = reader.GetDateTime(14);
                                        noCollectionCde = reader.GetString(15);
                                        item[7] = reader.GetDecimal(16);
                                    }
                                    item[5] = reader.GetDecimal(5);
                                    item[6] = reader.GetString(10);
                                    item[8] = reader.GetBoolean(8);
                                    item[9] = reader.GetString(9);
                                    metriqueQte = reader.GetInt32(18);
                                    details.Add(item);
                                    noCritmod = reader.GetString(6);
                                    noMagasin = reader.GetString(7);
                                    noCollection = reader.GetString(11);
                                    dateEnt = reader.GetDateTime(12);
                                    // Column 17 is e.flag_type; it is later passed to GetTypeMvt
                                    // to decide whether the plans are written.
                                    typeMvt = (RepCommon.TypeMvt)reader.GetInt32(0x11);
                                }
                            }
                            finally
                            {
                                if (reader != null)
                                {
                                    reader.Close();
                                }
                                reader = null;
                            }
                            GenPlan planMvt = null;
                            GenPlan planCde = null;
                            if (details.Count != 0)
                            {
                                Field[] fieldsMvt = new Field[] {
							new Field("no_magasin", noMagasin), new Field("no_critmod", noCritmod), new Field("no_collection", noCollection), new Field("date", dateEnt)
						};
                                planMvt = new GenPlan(fieldsMvt, new List<InstPlantAchat.NiveauTaille>(), InstPlantAchat.TypeMouvement.Mvt);
                                planMvt.NewIdReplicateur();
                                // The order-side plan is created only once an order collection has
                                // been read from some row.
                                if (noCollectionCde != "")
                                {
                                    Field[] fieldsCde = new Field[] {
							new Field("no_magasin", noMagasinCde), new Field("no_critmod", noCritmod), new Field("no_collection", noCollectionCde), new Field("date", dateEntCde)
						};
                                    planCde = new GenPlan(fieldsCde, new List<InstPlantAchat.NiveauTaille>(), InstPlantAchat.TypeMouvement.Cde);
                                    planCde.NewIdReplicateur();
                                }
                            }
                            int totalQteLiv = 0;
                            decimal pa = 0M;
                            bool pm = false;
                            int totalQteLivCde = 0;
                            string noLigCde = "";
                            foreach (object[] detail in details)
                            {
                                noLigCde = (string)detail[9];
                                // Reception quantities for this detail are cleared outright rather
                                // than decremented.
                                query = string.Format("UPDATE detmvt SET qt_liv = 0, qt_lcde = 0 WHERE no_detmvt = '{0}'", SqlEscape((string)detail[2]));
                                command.CommandText = query;
                                command.ExecuteNonQuery();
                                // The running total feeds the single aggregate PAMP update made
                                // after the loop when pm is false.
                                totalQteLiv += (int)detail[0];
                                if (((int)detail[0]) != 0)
                                {
                                    InstPlantAchat.NiveauTaille item = new InstPlantAchat.NiveauTaille
                                    {
                                        No_LibTaille = (string)detail[6],
                                        Qte = -((int)detail[0]),
                                        PA = -((int)detail[0]) * ((decimal)detail[5])
                                    };
                                    planMvt.NTailles.Add(item);
                                }
                                int qteLcde = ((int)detail[1]);
                                // Returns delivered quantity to the order only for linked
                                // quantities on a matched order detail. The amount is capped at
                                // the order's current qt_liv, e.g. qt_lcde 5 against qt_liv 3
                                // subtracts 3.
                                if ((qteLcde > 0) && (detail[4] != null))
                                {
                                    int qteLivCde = (int)detail[3];
                                    if ((qteLivCde - qteLcde) < 0)
                                    {
                                        qteLcde = qteLivCde;
                                    }
                                    query = string.Format("UPDATE detcde SET qt_liv = qt_liv - '{1}' WHERE no_detcde = '{0}'", SqlEscape((string)detail[4]), qteLcde);
                                    command.CommandText = query;
                                    command.ExecuteNonQuery();
                                    totalQteLivCde += qteLcde;
                                    // The order plan gets a positive quantity, opposite in sign to
                                    // the reception plan, priced with the order's pa.
                                    InstPlantAchat.NiveauTaille item = new InstPlantAchat.NiveauTaille
                                    {
                                        No_LibTaille = (string)detail[6],
                                        Qte = qteLcde,
                                        PA = qteLcde * ((decimal)detail[7])
                                    };
                                    // The entry is built in every case but only stored when an
                                    // order plan exists.
                                    if (planCde != null)
                                    {
                                        planCde.NTailles.Add(item);
                                    }
                                }
                                // Only the values from the last detail survive the loop and are
                                // used for the aggregate PAMP update.
                                pa = (decimal)detail[5];
                                pm = (bool)detail[8];
                                // With pm set, each size gets its own PAMP correction, e.g. 4
                                // units at 3.00 passes quantity -4 for that size label.
                                if (pm && (((int)detail[0]) != 0))
                                {
                                    InstMajPAMP instmajpamp = new InstMajPAMP(noCritmod, noMagasin, (string)detail[6], pa, -((int)detail[0]));
                                    instmajpamp.NewIdReplicateur();
                                    instmajpamp._WriteSql(Operation, Version, NoReturns);
                                }
                            }
                            if ((totalQteLivCde != 0) && (noLigCde != ""))
                            {
                                // The line-level total is converted with integer division by
                                // metriqueQte from the last row, e.g. 12 / 6 subtracts 2 from
                                // qtreel_liv.
                                query = string.Format("UPDATE ligcde SET qtreel_liv = qtreel_liv - '{1}' WHERE no_ligcde = '{0}'", SqlEscape(noLigCde), totalQteLivCde / metriqueQte);
                                command.CommandText = query;
                                command.ExecuteNonQuery();
                            }
                            // Without pm, one PAMP correction covers the whole line using the
                            // summed quantity and the last pa read.
                            if (!pm && (totalQteLiv != 0))
                            {
                                InstMajPAMP instmajpamp2 = new InstMajPAMP(noCritmod, noMagasin, pa, -totalQteLiv);
                                instmajpamp2.NewIdReplicateur();
                                instmajpamp2._WriteSql(Operation, Version, NoReturns);
                            }
                            // Both plans need GetTypeMvt to accept the movement type and
                            // TypeInstruction to still be AUCUN.
                            if ((planMvt != null) && (InstPlantAchat.GetTypeMvt(typeMvt) && (base.TypeInstruction == RepCommon.TypeInstruction.AUCUN)))
                            {
                                planMvt._WriteSql(Operation, Version, NoReturns);
                            }
                            if ((planCde != null) && (InstPlantAchat.GetTypeMvt(typeMvt) && (base.TypeInstruction == RepCommon.TypeInstruction.AUCUN)))
                            {
                                planCde._WriteSql(Operation, Version, NoReturns);
                            }
                            break;
                        }
                }
                // The copy is built with the constructor so it carries the same table and key
                // field.
                if (((base.TypeInstruction == RepCommon.TypeInstruction.SOURCE) && this._Operation._Environment.Daemon.IsTLR) && this.MAJUpdate)
                {
                    InstSuppMouvement uv = new InstSuppMouvement(this.TypeLigne, this._No_Ligne);
                    uv.NewIdReplicateur();
                    base.AddUpdate(uv);
                }
                // Marks the instruction as SOURCE after the work, whichever branch ran.
                base.TypeInstruction = RepCommon.TypeInstruction.SOURCE;
                NoReturns.Add(noReturn);
            }
            catch (Exception exception)
            {
                throw new FENBEZO_Exception(exception, 0x1000050, new object[] { query });
            }
        }

        public void StopCascade()
        {
            this.MAJUpdate = false;
        }

        public bool DoCascade()
        {
            return this.MAJUpdate;
        }

        public void SetReplicateurInstruction()
        {
            base.TypeInstruction = RepCommon.TypeInstruction.SOURCE;
        }

        /// <summary>
        /// Exposes this same object to IInstructionCascade callers.
        /// </summary>
        public Instruction GetInstruction()
        {
            return this;
        }

        /// <summary>
        /// Setting this changes only _No_Ligne, not the key already held in _Fields.
        /// </summary>
        [XmlAttribute("No_Ligne")]
        public string No_Ligne
        {
            get
            {
                return this._No_Ligne;
            }
            set
            {
                this._No_Ligne = value;
            }
        }

        /// <summary>
        /// XmlSerializer omits the attribute when the value equals Commande.
        /// </summary>
        [DefaultValue(typeof(TTypeLigne), "Commande")]
        [XmlAttribute("TypeLigne")]
        public TTypeLigne TypeLigne
        {
            get
            {
                return this._TypeLigne;
            }
            set
            {
                this._TypeLigne = value;
            }
        }

        public enum TTypeLigne
        {
            Commande,
            Reception
        }
    }
}
