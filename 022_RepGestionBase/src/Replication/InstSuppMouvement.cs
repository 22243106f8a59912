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
        private string _No_Ligne;
        public bool MAJUpdate = true;

        public InstSuppMouvement()
        {
        }

        public InstSuppMouvement(TTypeLigne TypeLigne, string No_Ligne)
        {
            this._No_Ligne = No_Ligne;
            this._TypeLigne = TypeLigne;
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

        private static string SqlEscape(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        protected internal override string _SqlQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            string str = "";
            try
            {
                base._InitEnvironement(Operation);

                NoReturn return2 = new NoReturn(this, this.Table);
                base._ChangeNumeroKey();
                IDbCommand command = this._Operation._SqlConnection.CreateCommand();
                IDataReader reader = null;
                List<object[]> list = new List<object[]>();
                int num = 0;
                switch (this.TypeLigne)
                {
                    case TTypeLigne.Commande:
                        {
                            string str2 = "";
                            string str3 = "";
                            string str4 = "";
                            DateTime minValue = DateTime.MinValue;
                            str = string.Format("SELECT d.qt_cde, d.qt_liv, d.qt_ann, d.no_detcde, l.no_critmod, e.no_magasin, e.no_collection, e.date_ent, a.no_libtaille, d.pa, d.metriqueqte FROM detcde AS d LEFT JOIN ligcde AS l ON(l.no_ligcde = d.no_ligcde) LEFT JOIN entcde AS e ON(e.no_entcde = l.no_entcde) LEFT JOIN article AS a ON(a.no_article = d.no_article) WHERE l.no_ligcde = '{0}'", SqlEscape(base._Fields.ValeurChamp("no_ligcde")));
                            command.CommandText = str;
                            try
                            {
                                reader = new RepCommon.DataVega(command.ExecuteReader());
                                while (reader.Read())
                                {
                                    object[] item = new object[] { reader.GetInt32(0), reader.GetInt32(1), reader.GetInt32(2), reader.GetString(3), reader.GetString(8), reader.GetDecimal(9) };
                                    list.Add(item);
                                    str2 = reader.GetString(4);
                                    str3 = reader.GetString(5);
                                    str4 = reader.GetString(6);
                                    minValue = reader.GetDateTime(7);
                                    num = reader.GetInt32(10);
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
                            GenPlan plan = null;
                            if (list.Count != 0)
                            {
                                Field[] fields = new Field[] { new Field("no_magasin", str3), new Field("no_critmod", str2), new Field("no_collection", str4), new Field("date", minValue) };
                                plan = new GenPlan(fields, new List<InstPlantAchat.NiveauTaille>(), InstPlantAchat.TypeMouvement.Cde);
                                plan.NewIdReplicateur();
                            }
                            foreach (object[] objArray2 in list)
                            {
                                int num2 = (((int)objArray2[0]) - ((int)objArray2[1])) - ((int)objArray2[2]);
                                if (num2 != 0)
                                {
                                    InstPlantAchat.NiveauTaille item = new InstPlantAchat.NiveauTaille
                                    {
                                        No_LibTaille = (string)objArray2[4],
                                        Qte = -num2,
                                        PA = -num2 * ((decimal)objArray2[5])
                                    };
                                    plan.NTailles.Add(item);
                                }
                                if (num2 > 0)
                                {
                                    str = string.Format("UPDATE detcde SET qt_ann = qt_ann + '{0}' WHERE no_detcde = '{1}'", num2, SqlEscape((string)objArray2[3]));
                                }
                                else
                                {
                                    if (num2 >= 0)
                                    {
                                        continue;
                                    }
                                    str = string.Format("UPDATE detcde SET qt_ann = qt_ann - '{0}' WHERE no_detcde = '{1}'", Math.Abs(num2), SqlEscape((string)objArray2[3]));
                                }
                                command.CommandText = str;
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
                            string str5 = "";
                            string str6 = "";
                            string str7 = "";
                            DateTime time2 = DateTime.MinValue;
                            string str8 = "";
                            string str9 = "";
                            DateTime time3 = DateTime.MinValue;
                            RepCommon.TypeMvt typeMvt = RepCommon.TypeMvt.NonDefini;
                            str = string.Format("SELECT d.qt_liv, d.qt_lcde, d.no_detmvt, dc.qt_liv, dc.no_detcde, d.pa, a.no_critmod, e.no_magasin, c.pm, l.no_ligcde, a.no_libtaille, e.no_collection, e.date_ent, ec.no_magasin, ec.date_ent, ec.no_collection, dc.pa, e.flag_type, d.metriqueqte  FROM detmvt AS d LEFT JOIN ligmvt AS l ON(l.no_ligmvt = d.no_ligmvt) LEFT JOIN detcde AS dc ON(dc.no_ligcde = l.no_ligcde) LEFT JOIN ligcde AS lc ON(lc.no_ligcde = dc.no_ligcde) LEFT JOIN entcde AS ec ON(ec.no_entcde = lc.no_entcde) LEFT JOIN article AS a ON(a.no_article = d.no_article) LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) LEFT JOIN entmvt AS e ON(e.no_entmvt = l.no_entmvt) LEFT JOIN article AS ad ON(ad.no_article = dc.no_article) WHERE d.no_ligmvt = '{0}' AND (ad.no_article IS null OR ad.no_libtaille = a.no_libtaille)", SqlEscape(base._Fields.ValeurChamp("no_ligmvt")));
                            command.CommandText = str;
                            try
                            {
                                reader = new RepCommon.DataVega(command.ExecuteReader());
                                while (reader.Read())
                                {
                                    object[] item;
                                    item = new object[10];
                                    item[0] = reader.GetInt32(0);
                                    item[1] = reader.GetInt32(1);
                                    item[2] = reader.GetString(2);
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
                                        str8 = reader.GetString(13);
                                        time3 = reader.GetDateTime(14);
                                        str9 = reader.GetString(15);
                                        item[7] = reader.GetDecimal(16);
                                    }
                                    item[5] = reader.GetDecimal(5);
                                    item[6] = reader.GetString(10);
                                    item[8] = reader.GetBoolean(8);
                                    item[9] = reader.GetString(9);
                                    num = reader.GetInt32(18);
                                    list.Add(item);
                                    str5 = reader.GetString(6);
                                    str6 = reader.GetString(7);
                                    str7 = reader.GetString(11);
                                    time2 = reader.GetDateTime(12);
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
                            GenPlan plan2 = null;
                            GenPlan plan3 = null;
                            if (list.Count != 0)
                            {
                                Field[] fieldArray2 = new Field[] {
							new Field("no_magasin", str6), new Field("no_critmod", str5), new Field("no_collection", str7), new Field("date", time2)
						};
                                plan2 = new GenPlan(fieldArray2, new List<InstPlantAchat.NiveauTaille>(), InstPlantAchat.TypeMouvement.Mvt);
                                plan2.NewIdReplicateur();
                                if (str9 != "")
                                {
                                    Field[] fieldArray3 = new Field[] {
							new Field("no_magasin", str8), new Field("no_critmod", str5), new Field("no_collection", str9), new Field("date", time3)
						};
                                    plan3 = new GenPlan(fieldArray3, new List<InstPlantAchat.NiveauTaille>(), InstPlantAchat.TypeMouvement.Cde);
                                    plan3.NewIdReplicateur();
                                }
                            }
                            int num3 = 0;
                            decimal pM = 0M;
                            bool flag = false;
                            int num4 = 0;
                            string str10 = "";
                            foreach (object[] objArray3 in list)
                            {
                                str10 = (string)objArray3[9];
                                str = string.Format("UPDATE detmvt SET qt_liv = 0, qt_lcde = 0 WHERE no_detmvt = '{0}'", SqlEscape((string)objArray3[2]));
                                command.CommandText = str;
                                command.ExecuteNonQuery();
                                num3 += (int)objArray3[0];
                                if (((int)objArray3[0]) != 0)
                                {
                                    InstPlantAchat.NiveauTaille item = new InstPlantAchat.NiveauTaille
                                    {
                                        No_LibTaille = (string)objArray3[6],
                                        Qte = -((int)objArray3[0]),
                                        PA = -((int)objArray3[0]) * ((decimal)objArray3[5])
                                    };
                                    plan2.NTailles.Add(item);
                                }
                                int num5 = ((int)objArray3[1]);
                                if ((num5 > 0) && (objArray3[4] != null))
                                {
                                    int num6 = (int)objArray3[3];
                                    if ((num6 - num5) < 0)
                                    {
                                        num5 = num6;
                                    }
                                    str = string.Format("UPDATE detcde SET qt_liv = qt_liv - '{1}' WHERE no_detcde = '{0}'", SqlEscape((string)objArray3[4]), num5);
                                    command.CommandText = str;
                                    command.ExecuteNonQuery();
                                    num4 += num5;
                                    InstPlantAchat.NiveauTaille item = new InstPlantAchat.NiveauTaille
                                    {
                                        No_LibTaille = (string)objArray3[6],
                                        Qte = num5,
                                        PA = num5 * ((decimal)objArray3[7])
                                    };
                                    if (plan3 != null)
                                    {
                                        plan3.NTailles.Add(item);
                                    }
                                }
                                pM = (decimal)objArray3[5];
                                flag = (bool)objArray3[8];
                                if (flag && (((int)objArray3[0]) != 0))
                                {
                                    InstMajPAMP instmajpamp = new InstMajPAMP(str5, str6, (string)objArray3[6], pM, -((int)objArray3[0]));
                                    instmajpamp.NewIdReplicateur();
                                    instmajpamp._WriteSql(Operation, Version, NoReturns);
                                }
                            }
                            if ((num4 != 0) && (str10 != ""))
                            {
                                str = string.Format("UPDATE ligcde SET qtreel_liv = qtreel_liv - '{1}' WHERE no_ligcde = '{0}'", SqlEscape(str10), num4 / num);
                                command.CommandText = str;
                                command.ExecuteNonQuery();
                            }
                            if (!flag && (num3 != 0))
                            {
                                InstMajPAMP instmajpamp2 = new InstMajPAMP(str5, str6, pM, -num3);
                                instmajpamp2.NewIdReplicateur();
                                instmajpamp2._WriteSql(Operation, Version, NoReturns);
                            }
                            if ((plan2 != null) && (InstPlantAchat.GetTypeMvt(typeMvt) && (base.TypeInstruction == RepCommon.TypeInstruction.AUCUN)))
                            {
                                plan2._WriteSql(Operation, Version, NoReturns);
                            }
                            if ((plan3 != null) && (InstPlantAchat.GetTypeMvt(typeMvt) && (base.TypeInstruction == RepCommon.TypeInstruction.AUCUN)))
                            {
                                plan3._WriteSql(Operation, Version, NoReturns);
                            }
                            break;
                        }
                }
                if (((base.TypeInstruction == RepCommon.TypeInstruction.SOURCE) && this._Operation._Environment.Daemon.IsTLR) && this.MAJUpdate)
                {
                    InstSuppMouvement uv = new InstSuppMouvement(this.TypeLigne, this._No_Ligne);
                    uv.NewIdReplicateur();
                    base.AddUpdate(uv);
                }
                base.TypeInstruction = RepCommon.TypeInstruction.SOURCE;
                NoReturns.Add(return2);
            }
            catch (Exception exception2)
            {
                throw new FENBEZO_Exception(exception2, 0x1000050, new object[] { str });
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

        public Instruction GetInstruction()
        {
            return this;
        }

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
