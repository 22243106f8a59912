/*
 * Holds the constructor and supporting members of MetierEntrer, a business object whose header
 * collection is built from order tables (entcde/ligcde/detcde) or movement tables
 * (entmvt/ligmvt/detmvt), one header per store with lines and detail rows below. The constructor
 * caches every store and tax group, then registers handlers: after load, header values are copied
 * into fields; before save, headers are sorted by store code, a collection is filled in, empty
 * details and lines are pruned and costs may be zeroed; in the save block, the model is saved.
 * addenteteMAJBar builds an entry from a row of an ent…bar table. The nested Detail class wraps
 * one detail row, routing quantities to order or delivery columns and copying prices onto articles
 * that are not primary-key rows. Two static lists of movement types feed SQL IN lists and the
 * clonability checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RepCommon;
using RepMetier;
using TemplateObjet.ParamsControl;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using LoadResources;
using norteRo.Metier.BaseSetup;
using Constantes = RepCommon.Constantes;
using TypeParametre = TemplateObjet.ParamsControl.TypeParametre;


namespace norteRo.Metier.Mouvement
{
    public partial class MetierEntrer : CMetier, IOptionOArondi
    {
        #region Variable
        private string _Libelle = "";
        private string _Tag = "";
        /// <summary>
        /// Defaults to the current time and is replaced by a header date when the after-load
        /// handler runs.
        /// </summary>
        public DateTime _DateEnt = DateTime.Now;
        /// <summary>
        /// Starts at 1 and is overwritten from the header "parite" column after load.
        /// </summary>
        private decimal _Parite = 1;
        private decimal _Coef_Pa = 1;
        private Dictionary<long, MetierDisponibilite> _DicMetierDisponibilite = new Dictionary<long, MetierDisponibilite>();
        private Dictionary<long, MetierMonnaiesParites> _MagMonnaies = new Dictionary<long, MetierMonnaiesParites>();
        /// <summary>
        /// Header rows keyed by store number, filled after load and cleared in NewClass; Add throws
        /// if two headers share a store.
        /// </summary>
        private Dictionary<long, TClassTable> _DicEntMagasin = new Dictionary<long, TClassTable>();
        private Dictionary<long, Dictionary<MagicNumber, TClassTable>> _DicLigneMagCrit = new Dictionary<long, Dictionary<MagicNumber, TClassTable>>();
        private Dictionary<long, MetierDisponibilite> _DicDispo = new Dictionary<long, MetierDisponibilite>();
        /// <summary>
        /// Every store row keyed by store number, loaded once in the constructor; CalPVTTC and
        /// CalPVHT read enpvht and no_pays from it.
        /// </summary>
        private Dictionary<long, CMagasin> _DicMag = new Dictionary<long, CMagasin>();
        /// <summary>
        /// One tax group object per groupe_taxe row, loaded up front so price conversions can look
        /// them up by id without a query.
        /// </summary>
        private Dictionary<long, MetierGroupeTaxe> _DicMetierGroupeTaxe = new Dictionary<long, MetierGroupeTaxe>();
        #endregion // Variable


        /// <summary>
        /// Private; the type and the user parameters are stored before NewMetier runs and before
        /// any handler is registered.
        /// </summary>
        private MetierEntrer(ContexteMetier ContexteMetier, TypeEntrer TypeEntrer, IParamsValues UserParams)
            : base(false)
        {
            this._TypeEntrer = TypeEntrer;
            this._UserParams = UserParams;
            this.NewMetier();
            this.TransactionClient = true;
            this.RepPriorities = Constantes.RepPriorities.Haute;

            // GetInt64 and GetBoolean throw on a NULL column, and Add throws on a repeated store
            // number, so a bad magasin row aborts construction.
            ContexteMetier.SQLReader("SELECT no_magasin, enpvht,no_pays  FROM magasin", delegate (SQLReaderResult data)
            {
                CMagasin monmag = new CMagasin();
                monmag.no_magasin = data.DataReader.GetInt64(0);
                monmag.enpvht = data.DataReader.GetBoolean(1);
                monmag.no_pays = data.DataReader.GetInt64(2);
                _DicMag.Add(monmag.no_magasin, monmag);
            });

            // Each tax group is loaded through LoadFromGroupeTaxe with its id passed as a string.
            foreach (long idgroupetaxe in ContexteMetier.SqlQueryListInt64("SELECT no_groupe_taxe FROM groupe_taxe"))
            {
                this._DicMetierGroupeTaxe.Add(idgroupetaxe, MetierGroupeTaxe.LoadFromGroupeTaxe(ContexteMetier, idgroupetaxe.ToString()));
            }

            // Runs after load: indexes headers by store, then fills the entry-level fields from
            // the headers.
            this.EvApresLoad += delegate (object sender, CMetier.ContexteMetierForLoadEventArgs e)
            {
                foreach (TClassTable ent in this._Entete)
                {
                    this._DicEntMagasin.Add((long)ent["no_magasin"], ent);
                }

                // Fields are copied header by header and the loop stops at the first header whose
                // annulation is null or false, so that header's values win. Example: headers A
                // (cancelled) and B (active) give A's values, then B's, with a break at B. If
                // every header is cancelled, the fields come from the last header.
                bool chargedate = false;
                foreach (TClassTable ent in this._Entete)
                {
                    this._No_Entech = (long?)ent["no_entech"];
                    this._No_Collection = (long)ent["no_collection"];
                    this._Libelle = (string)ent["libelle"];
                    this._Tag = (string)ent["tag"];
                    if (ent["annulation"] == null || (((bool)ent["annulation"]) == false))
                    {
                        chargedate = true;
                        this._DateEnt = (DateTime)ent["date_ent"];
                    }
                    this._No_Collection = (long)ent["no_collection"];
                    this._No_Double_Monnaie = (long?)ent["no_double_monnaie"];
                    this._No_Fournisseur = (long?)ent["no_fournisseur"];
                    this._Multi = (bool)ent["multi"];
                    this._Parite = (decimal)ent["parite"];
                    this._Frais = (decimal)ent["frais"];
                    this._Coef_Pa = (decimal)ent["coef_pa"];
                    this._Flag_Type = Convert.ToInt32(ent["flag_type"]);
                    this._flag = Convert.ToInt32(ent["flag"]);
                    if (chargedate)
                    {
                        break;
                    }
                }
                // When every header is cancelled the entry date is taken from the first header
                // instead.
                if (!chargedate)
                {
                    foreach (TClassTable ent in this._Entete)
                    {
                        this._DateEnt = (DateTime)ent["date_ent"];
                        break;
                    }
                }
            };

            // Runs before save: orders headers, fills missing collection, then prunes empty
            // details and lines.
            EvAvantSauvegarde += delegate (object sender, CMetier.ContexteMetierEventArgs e)
            {
                // Maps store number to store code for this entry's stores; the sort below throws
                // KeyNotFoundException if a header's store is missing from the map.
                Dictionary<long, int> dicmag = e.ContexteMetier.SqlQueryMap<long, int>(string.Format("SELECT no_magasin, code_magasin FROM magasin WHERE no_magasin IN({0})", StringSQL.GenerationIN(this.Magasins())), 0, 1);
                // Headers end up in ascending store-code order, not store-number order.
                this._Entete.Sort(delegate (TClassTable x, TClassTable y)
                {
                    return (dicmag[(long)x["no_magasin"]]).CompareTo(dicmag[(long)y["no_magasin"]]);
                });

                // An entry without a collection gets the one returned by AutoCollection.
                if (GetAllNoCollection() == null)
                    SetAllNoCollection(MetierCollection.AutoCollection(e.ContexteMetier));

                bool affiliation = false;
                // The supplier's affiliation flag decides, further down, whether all purchase
                // prices of the details are set to zero.
                if (GetAllNoFournisseur() != null)
                    affiliation = (bool)e.ContexteMetier.SQLReader(string.Format("SELECT affiliation FROM fournisseur WHERE no_fournisseur = {0}", GetAllNoFournisseur()));

                bool haveRetro = false;
                bool isreport = false;
                bool retroreport = false;
                // The retro mode applies only to receptions whose flag type is PrixMarchandise or
                // higher; isreport and retroreport narrow it to FAct_Report and PrixMarchandise.
                if (this._TypeEntrer == TypeEntrer.Reception && GetAllMvtFlagType() >= TypeMvt.PrixMarchandise)
                {
                    haveRetro = true;
                    isreport = GetAllMvtFlagType() == TypeMvt.FAct_Report;
                    retroreport = GetAllMvtFlagType() == TypeMvt.PrixMarchandise;
                }

                #region Nettoyage
                // Rows are gathered here and deleted after the loops so the collections are not
                // changed while they are enumerated.
                List<TClassTable> DelList = new List<TClassTable>();
                foreach (TClassTable ent in this._Entete)
                {
                    foreach (TClassTable lg in ent.GetTables(LigTable))
                    {
                        // A line without a delivery date inherits the header date.
                        if (lg["date_liv"] == null)
                            lg["date_liv"] = ent["date_ent"];
                        // cm is the line's model criteria, used to remove articles that are not
                        // primary-key rows along with their detail.
                        MetierModele.CritMod cm = (MetierModele.CritMod)lg["metiermodele.critmod"];
                        bool haveDet = false;
                        // haveRetroPm counts quantities plus priced details; any positive total
                        // re-enables the line at the end. finale counts the zero-quantity details
                        // kept in retro mode when cm.Pm is false.
                        int haveRetroPm = 0;
                        int finale = 0;
                        foreach (TClassTable det in lg.GetTables(DetTable))
                        {
                            // addpv is true when either the TTC or the HT selling price is
                            // positive.
                            bool addpv = (det["pv"] != null && (decimal)det["pv"] > 0) || (det["pvht"] != null && (decimal)det["pvht"] > 0);
                            // A detail is a removal candidate only if its quantity is null or
                            // zero, it is not a primary-key row, and it is not linked to an order
                            // detail.
                            if ((det[QteTable] == null || Convert.ToInt32(det[QteTable]) == 0)
                                && !(det.IsPrimaryKey) && det["no_detcde"] == null)
                            {
                                if (haveRetro)
                                {
                                    TClassTable art = det.GetTable("article");
                                    // prixmodifie is true only for a primary-key article where at
                                    // least one detail price differs from the article price; a TTC
                                    // difference counts only when pvht is 0, and an HT difference
                                    // only when pv is 0.
                                    bool prixmodifie =
                                        ((det["pv"] != null && !(det["pv"]).Equals(art["pva"]) && (decimal)det["pvht"] == 0) ||
                                        (det["pvht"] != null && !(det["pvht"]).Equals(art["pvaht"]) && (decimal)det["pv"] == 0) ||
                                        (det["pa"] != null && !(det["pa"]).Equals(art["pa"])) ||
                                        (det["pa_hc"] != null && !(det["pa_hc"]).Equals(art["pa_hc"])))
                                        && art.IsPrimaryKey;

                                    // A non-primary-key article is dropped with its detail, except
                                    // in report mode for the first priced detail of the line while
                                    // finale is still 0.
                                    if (!art.IsPrimaryKey && !(isreport && finale == 0 && addpv))
                                    {
                                        cm.DeleteArticle(art);
                                        DelList.Add(det);
                                    }
                                    else if (retroreport && !prixmodifie)
                                    {
                                        DelList.Add(det);
                                        if (!art.IsPrimaryKey)
                                            cm.DeleteArticle(art);
                                    }
                                    else
                                    {
                                        // Otherwise the zero-quantity detail is kept, its null
                                        // quantity becomes 0, and a priced detail counts towards
                                        // re-enabling the line.
                                        if (!cm.Pm)
                                            finale++;
                                        if (det[QteTable] == null)
                                            det[QteTable] = 0;
                                        haveDet = true;
                                        if (addpv)
                                            haveRetroPm++;
                                    }
                                }
                                else
                                {
                                    // Outside retro mode every zero-quantity candidate is removed
                                    // together with its article when that article is not a
                                    // primary-key row.
                                    DelList.Add(det);
                                    TClassTable art1 = det.GetTable("article");
                                    if (!art1.IsPrimaryKey)
                                        cm.DeleteArticle(art1);
                                }
                            }
                            else
                            {
                                // A detail with quantity adds it to the count; in either retro
                                // mode a priced detail adds one more, so quantity 3 with a price
                                // gives 4.
                                haveRetroPm += Convert.ToInt32(det[QteTable]);

                                if ((isreport || retroreport) && addpv)
                                {
                                    haveRetroPm++;
                                }
                                haveDet = true;
                            }

                            // For an affiliated supplier both cost pairs are forced to zero on
                            // every detail, kept or not.
                            if (affiliation)
                            {
                                det["pa_hc"] = 0m;
                                det["pa"] = 0m;
                                det["pa_hc2"] = 0m;
                                det["pa2"] = 0m;
                            }

                        }
                        // A line left with no kept detail is deleted unless it is a primary-key
                        // row.
                        if (!haveDet && !(lg.IsPrimaryKey))
                        {
                            DelList.Add(lg);
                        }
                        // Any positive count clears the line's annulation flag.
                        if (haveRetroPm > 0)
                        {
                            lg["annulation"] = false;
                        }
                    }
                }
                foreach (TClassTable td in DelList)
                {
                    td.Delete();
                }
                #endregion
            };



            // In the save block a modified model is saved; otherwise its MetierGencod is saved
            // only when ListCheckData returns no entries.
            EvAvantSauvegardeBlock += (sender, e) =>
            {
                if (this.MetierModele != null)
                {
                    if (this.MetierModele.IsModification())
                    {
                        this.MetierModele.Sauvegarde(e.ContexteMetier, true);
                    }
                    else
                    {
                        if (this.MetierModele.MetierGencod != null
                            && this.MetierModele.MetierGencod.ListCheckData(e.ContexteMetier).Count == 0)
                        {
                            this.MetierModele.MetierGencod.Sauvegarde(e.ContexteMetier, true);
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Builds a reception-style entry from one header of the table ent{Type}bar. "reccde" reads
        /// the "rec" table but is handled as an order reception; "mvt" and "prix" select a constant
        /// coefficient of 1, and "prix" also lists the stores whose quarantaine is 0. Example: Type
        /// "mvt" with NoEntBar 12 queries entmvtbar WHERE e.no_entmvtbar = 12.
        /// </summary>
        static private MetierEntrer addenteteMAJBar(string Type, ContexteMetier ContexteMetier, long NoEntBar, long? No_Fournisseur)
        {
            string Sauvtype = Type;
            List<long> allmag = null;
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT e.date AS e_date, e.no_magasin AS e_no_magasin, e.no_collection AS e_no_collection, ");
            sb.Append("e.libelle AS e_libelle, e.flag AS e_flag, ");
            switch (Type)
            {
            case "reccde":
                sb.Append("e.coef_pa AS e_coef_pa  ");
                Sauvtype = "rec";
                break;
            case "rec":
                sb.Append("e.coef_pa AS e_coef_pa  ");
                break;
            case "mvt":
                sb.Append("1 AS e_coef_pa  ");
                break;
            case "prix":
                allmag = ContexteMetier.SqlQueryListInt64("SELECT no_magasin FROM magasin WHERE quarantaine = 0");
                sb.Append("1 AS e_coef_pa ");
                break;
            }
            // Sauvtype, not Type, names the table, which is why "reccde" was rewritten to "rec"
            // above.
            sb.AppendFormat("FROM ent{0}bar AS e LEFT JOIN magasin AS m ON (e.no_magasin = m.no_magasin) ", Sauvtype);
            sb.AppendFormat("WHERE e.no_ent{0}bar = {1}", Sauvtype, NoEntBar);
            MetierEntrer r = CreateReception(ContexteMetier);
            // Each header row read sets the label and adds headers before the type-specific flag
            // type, coefficient and supplier are applied.
            ContexteMetier.SQLReader(sb.ToString(), delegate (SQLReaderResult data)
            {
                string libelle = data.DataReader.GetString(data.DataReader.GetOrdinal(
                    "e_libelle"));
                r.SetAllLibelle(libelle);
                int flag = data.DataReader.GetInt32(data.DataReader.GetOrdinal("e_flag"));
                switch (Type)
                {
                case "reccde":
                    r.AddEntete(data.DataReader.GetInt64(data.DataReader.GetOrdinal("e_no_magasin")));
                    r.SetAllFlagType(TypeMvt.ReceptionCde);
                    r.SetAllCoefPa(data.DataReader.GetDecimal(data.DataReader.GetOrdinal("e_coef_pa")));
                    if (No_Fournisseur != null)
                        ContexteMetier.Logs.Info(LoadPack.StringFormat("Mise à jour du fichier «{0}»...", libelle));
                    break;
                case "rec":
                    r.AddEntete(data.DataReader.GetInt64(data.DataReader.GetOrdinal("e_no_magasin")));
                    // A rec header with OpRec.MvtInter becomes an internal movement reception with
                    // coefficient 1 and no supplier; every other flag becomes an order reception
                    // using the row coefficient and the given supplier.
                    switch ((OpRec)flag)
                    {
                    default:
                        r.SetAllFlagType(TypeMvt.ReceptionCde);
                        r.SetAllCoefPa(data.DataReader.GetDecimal(data.DataReader.GetOrdinal("e_coef_pa")));
                        r.SetAllNoFournisseur(No_Fournisseur);
                        if (No_Fournisseur != null)
                            ContexteMetier.Logs.Info(LoadPack.StringFormat("Mise à jour du fichier «{0}»...", libelle));
                        break;
                    case OpRec.MvtInter:
                        r.SetAllFlagType(TypeMvt.ReceptionRecMvt);
                        r.SetAllCoefPa(1);
                        r.SetAllNoFournisseur(null);
                        ContexteMetier.Logs.Info(LoadPack.StringFormat("Mise à jour du fichier «{0}»...", libelle));
                        break;
                    }
                    break;
                case "mvt":
                    r.AddEntete(data.DataReader.GetInt64(data.DataReader.GetOrdinal("e_no_magasin")));
                    // A non-zero mvt flag gives EntrerMvt with no supplier; zero gives a transfer
                    // movement that keeps the selected coefficient and the given supplier.
                    if (flag != 0)
                    {
                        r.SetAllFlagType(TypeMvt.EntrerMvt);
                        r.SetAllCoefPa(1);
                        r.SetAllNoFournisseur(null);
                        ContexteMetier.Logs.Info(LoadPack.StringFormat("Mise à jour du fichier «{0}»...", libelle));
                    }
                    else
                    {
                        r.SetAllFlagType(TypeMvt.EntrerBonTransfertMvt);
                        r.SetAllCoefPa(data.DataReader.GetDecimal(data.DataReader.GetOrdinal("e_coef_pa")));
                        r.SetAllNoFournisseur(No_Fournisseur);
                        if (No_Fournisseur != null)
                            ContexteMetier.Logs.Info(LoadPack.StringFormat("Mise à jour du fichier «{0}»...", libelle));
                    }
                    break;
                case "prix":
                    {
                        // A prix header with no store gets one header for each non-quarantined
                        // store listed earlier.
                        long? no_magasin = null;
                        if (!data.DataReader.IsDBNull(data.DataReader.GetOrdinal("e_no_magasin")))
                            no_magasin = data.DataReader.GetInt64(data.DataReader.GetOrdinal("e_no_magasin"));
                        if (no_magasin != null)
                        {
                            r.AddEntete(no_magasin.Value);
                        }
                        else
                        {
                            foreach (long idmag in allmag)
                            {
                                r.AddEntete(idmag);
                            }
                        }
                        r.SetAllFlagType(TypeMvt.PrixMarchandise);
                        r.SetAllCoefPa(1);
                        r.SetAllNoFournisseur(null);
                        ContexteMetier.Logs.Info(LoadPack.StringFormat("Mise à jour du fichier «{0}»...", libelle));
                        break;
                    }
                }
                r.SetAllDateEnt(data.DataReader.GetDateTime(data.DataReader.GetOrdinal("e_date")));
                // A NULL collection falls back to the user's CollectionDefaut, or to 16384 when
                // that setting is empty; Convert.ToInt64 throws if the setting is not numeric.
                if (data.DataReader.IsDBNull(data.DataReader.GetOrdinal("e_no_collection")))
                {
                    if (ContexteMetier.UserParams.LocalComportement.CollectionDefaut == "")
                    {
                        r.SetAllNoCollection(16384);
                    }
                    else
                    {
                        r.SetAllNoCollection(Convert.ToInt64(ContexteMetier.UserParams.LocalComportement.CollectionDefaut));
                    }
                }
                else
                {
                    r.SetAllNoCollection(data.DataReader.GetInt64(data.DataReader.GetOrdinal("e_no_collection")));
                }
                r.SetAllNoDoubleMonnaie(null);
                r.SetAllFlagMaj(OpMaj.Creation);
            });
            return r;
        }


        /// <summary>
        /// These properties pick order tables and the qt_cde column for Cde, and movement tables
        /// and qt_liv for every other type.
        /// </summary>
        private string EntTable { get { return (this._TypeEntrer == TypeEntrer.Cde) ? "entcde" : "entmvt"; } }
        private string LigTable { get { return (this._TypeEntrer == TypeEntrer.Cde) ? "ligcde" : "ligmvt"; } }
        private string DetTable { get { return (this._TypeEntrer == TypeEntrer.Cde) ? "detcde" : "detmvt"; } }
        private string QteTable { get { return (this._TypeEntrer == TypeEntrer.Cde) ? "qt_cde" : "qt_liv"; } }
        private string TypeText { get { return (this._TypeEntrer == TypeEntrer.Cde) ? "cde" : "mvt"; } }
        private TypeEntrer TEntrer { get { return this._TypeEntrer; } }

        /// <summary>
        /// Clears the store index and creates the single header collection; here Cde is tested as a
        /// bit flag, while the properties above test equality.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            this._DicEntMagasin.Clear();
            if ((this._TypeEntrer & TypeEntrer.Cde) == TypeEntrer.Cde)
            {
                this._Entete = new TClassTables(Parent, new Ref_EntCde(), ContexteCMetier);
            }
            else
            {
                this._Entete = new TClassTables(Parent, new Ref_EntMvt(), ContexteCMetier);
            }
            return new TClassTable[]{this._Entete};
        }

        #region Control
        /// <summary>
        /// ListCheckData returns an empty list, so no check error is reported for this entry.
        /// </summary>
        [ErreurAttribut("1 : ")]

        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            return new List<int>();
        }
        #endregion // Control

        #region Arondi en caisse

        /// <summary>
        /// Reads the rounding rule straight from the user's behaviour settings on each call.
        /// </summary>
        public TypeParametre.Arrondi GetArrondi()
        {
            return this._UserParams.Comportement.Arrondi;
        }

        /// <summary>
        /// Caches the "ParamsArrondi" value after the first non-null read; a null result is looked
        /// up again on the next call.
        /// </summary>
        public TypeParametre.Arrondi GetArrondiSolde()
        {
            if (this._Arrondi == null)
                this._Arrondi = (TypeParametre.Arrondi)this._UserParams.GetValue("ParamsArrondi");
            return this._Arrondi;
        }

        #endregion // Arondi en caisse

        #region Ajustement
        #endregion // Ajustement


        #region Classe Detail
        public partial class Detail : MetierData
        {
            /// <summary>
            /// Detail reads and writes one detail row through _Det, and uses _MetierEntrer for the
            /// entry type, stores and tax groups.
            /// </summary>
            private TClassTable _Det;
            private MetierEntrer _MetierEntrer;
            /// <summary>
            /// A missing size label id is copied from the article into the row as a side effect; 0
            /// is returned if both are null.
            /// </summary>
            public long No_LibTaille
            {
                get
                {
                    if (_Det["no_libtaille"] == null)
                    {
                        _Det["no_libtaille"] = _Det.GetTable("article")["no_libtaille"];
                    }
                    if (_Det["no_libtaille"] == null)
                        return 0;
                    return (long)_Det["no_libtaille"];
                }
            }

            /// <summary>
            /// Qte is set to 0 through its setter, qt_liv is flagged as modified, and the
            /// order-linked and remainder quantities are cleared.
            /// </summary>
            public void QteAnnule()
            {
                Qte = 0;
                this._Det.SetModifDonnee("qt_liv");
                _Det["qt_lcde"] = 0;
                _Det["qt_reliquat"] = 0;
            }
            /// <summary>
            /// Sums qt_lcde and qt_reliquat, treating null as 0.
            /// </summary>
            public int MoveQte
            {
                get
                {
                    int bla = 0;
                    if (_Det["qt_lcde"] != null) bla += (int)_Det["qt_lcde"];
                    if (_Det["qt_reliquat"] != null) bla += (int)_Det["qt_reliquat"];
                    return bla;
                }
            }

            /// <summary>
            /// Routes to Qt_Cde for orders and Qt_Liv for movements.
            /// </summary>
            public int Qte
            {
                get
                {
                    if (this._MetierEntrer._TypeEntrer == TypeEntrer.Cde)
                    {
                        return Qt_Cde;
                    }
                    return Qt_Liv;
                }
                set
                {
                    if (this._MetierEntrer._TypeEntrer == TypeEntrer.Cde)
                    {
                        Qt_Cde = value;
                    }
                    else
                    {
                        Qt_Liv = value;
                    }
                }
            }

            /// <summary>
            /// Raw ordered quantity for orders, unlike Qt_Cde, which in Modif mode returns what is
            /// still open; 0 for movements.
            /// </summary>
            internal int Qt_CdeReal
            {
                get
                {
                    if (this._MetierEntrer._TypeEntrer == TypeEntrer.Cde)
                    {
                        return (int)this._Det["qt_cde"];
                    }
                    return 0;
                }
            }

            /// <summary>
            /// In Modif mode the getter returns ordered minus delivered minus cancelled, e.g. 10 -
            /// 4 - 1 = 5.
            /// </summary>
            public int Qt_Cde
            {
                get
                {
                    if (this._MetierEntrer._TypeEntrer == TypeEntrer.Cde)
                    {
                        if (this.MetierEntrer.GetAllFlagMaj() == OpMaj.Modif)
                        {
                            return (int)this._Det["qt_cde"] - (int)this._Det["qt_liv"] - (int)this._Det["qt_ann"];
                        }
                        else
                        {
                            return (int)this._Det["qt_cde"];
                        }
                    }
                    return 0;
                }
                // In Modif mode on a non-cancelled entry the value is capped at ordered minus
                // delivered and the rest becomes qt_ann: with 10 ordered and 4 delivered, setting
                // 5 gives qt_ann 1 and setting 8 is capped to 6 with qt_ann 0. Outside Modif, the
                // ordered quantity is replaced and qt_ann and qt_liv are reset to 0.
                set
                {
                    if (this._MetierEntrer._TypeEntrer == TypeEntrer.Cde)
                    {
                        if (this.MetierEntrer.GetAllFlagMaj() == OpMaj.Modif)
                        {
                            if (this.MetierEntrer.GetAllAnnulation() == false)
                            {
                                int val = value;
                                if ((int)this._Det["qt_cde"] - (int)this._Det["qt_liv"] < val)
                                {
                                    val = (int)this._Det["qt_cde"] - (int)this._Det["qt_liv"];
                                }
                                this._Det["qt_ann"] = (int)this._Det["qt_cde"] - (int)this._Det["qt_liv"] - val;
                            }
                        }
                        else
                        {
                            this._Det["qt_cde"] = value;
                            this._Det["qt_ann"] = 0;
                            this._Det["qt_liv"] = 0;
                        }
                    }
                }
            }

            /// <summary>
            /// Only order entries read or write qt_ann; movements read 0 and ignore writes.
            /// </summary>
            public int Qt_Ann
            {
                get
                {
                    if (this._MetierEntrer._TypeEntrer == TypeEntrer.Cde)
                    {
                        return (int)this._Det["qt_ann"];
                    }
                    return 0;
                }
                set
                {
                    if (this._MetierEntrer._TypeEntrer == TypeEntrer.Cde)
                    {
                        this._Det["qt_ann"] = value;
                    }
                }
            }

            /// <summary>
            /// Open quantity clamped at zero for any entry type: 10 ordered, 12 delivered and 0
            /// cancelled gives 0.
            /// </summary>
            public int Qt_Rest
            {
                get
                {

                    return Math.Max((int)this._Det["qt_cde"] - (int)this._Det["qt_liv"] - (int)this._Det["qt_ann"], 0);


                }
            }
            public int QteGratuite
            {
                get { return (int)this._Det["qtegratuite"]; }
                internal set { this._Det["qtegratuite"] = value; }
            }
            /// <summary>
            /// Writes are ignored in Modif mode, so delivered quantities of an existing entry stay
            /// as loaded.
            /// </summary>
            public int Qt_Liv
            {
                get { return (int)this._Det["qt_liv"]; }
                set
                {
                    if (this.MetierEntrer.GetAllFlagMaj() != OpMaj.Modif)
                    {
                        this._Det["qt_liv"] = value;
                    }
                }
            }

            /// <summary>
            /// Prices are copied to the article only when it is not a primary-key row.
            /// </summary>
            private void SetArticle(string Champ, decimal? value)
            {
                TClassTable art = this._Det.GetTable("article");
                if (art.IsPrimaryKey == false)
                {
                    art[Champ] = value;
                }
            }

            public decimal PCF
            {
                get { return (decimal)this._Det["pa_hc"]; }
                set
                {
                    this._Det["pa_hc"] = value;
                    SetArticle("pa_hc", value);
                }
            }
            public decimal PA
            {
                get { return (decimal)this._Det["pa"]; }
                set
                {
                    this._Det["pa"] = value;
                    SetArticle("pa", value);
                }
            }
            /// <summary>
            /// A null TTC price is stored as null on the detail but as 0 in the article's pva; the
            /// HT setter below passes null through.
            /// </summary>
            public decimal? PVTTC
            {
                get { return (decimal?)this._Det["pv"]; }
                set
                {
                    this._Det["pv"] = value;
                    SetArticle("pva", value.HasValue ? value : 0);
                }
            }
            public decimal? PVHT
            {
                get { return (decimal?)this._Det["pvht"]; }
                set
                {
                    this._Det["pvht"] = value;
                    SetArticle("pvaht", value);
                }
            }

            /// <summary>
            /// Uses the store of the detail's header (parent of the line). A store not entering
            /// prices HT returns the stored TTC price; otherwise TTC is computed from PVHT with the
            /// model's tax group, the store's country and the entry date, or 0 when the model has
            /// no tax group. PVHT.Value throws if PVHT is null.
            /// </summary>
            public decimal? CalPVTTC(int Round)
            {
                if (_MetierEntrer._DicMag[((long)(this._Det.Parent).Parent["no_magasin"])].enpvht == false)
                    return PVTTC;

                long? idgrptaxe = _MetierEntrer.MetierModele.GetModeleGroupeTaxe();
                if (!idgrptaxe.HasValue)
                    return 0;
                return _MetierEntrer._DicMetierGroupeTaxe[idgrptaxe.Value].CalculTTC(_MetierEntrer._DicMag[(long)(this._Det.Parent).Parent["no_magasin"]].no_pays, _MetierEntrer.GetAllDateEnt(), PVHT.Value, 2);
            }

            /// <summary>
            /// Mirror of CalPVTTC: stores entering prices HT return the stored HT price, others
            /// derive it from PVTTC through the tax group, or 0 without a tax group.
            /// </summary>
            public decimal? CalPVHT(int Round)
            {
                if (_MetierEntrer._DicMag[((long)(this._Det.Parent).Parent["no_magasin"])].enpvht == true)
                    return PVHT;

                long? idgrptaxe = _MetierEntrer.MetierModele.GetModeleGroupeTaxe();
                if (!idgrptaxe.HasValue)
                    return 0;
                return _MetierEntrer._DicMetierGroupeTaxe[idgrptaxe.Value].CalculHT(_MetierEntrer._DicMag[(long)(this._Det.Parent).Parent["no_magasin"]].no_pays, _MetierEntrer.GetAllDateEnt(), PVTTC.Value, 2);

            }

        }

        /// <summary>
        /// Ten movement types; the five in _ListeCLone below are all part of it.
        /// </summary>
        static private List<TypeMvt> _ListeCLoneBouillon = GetClonableBouillons();

        static private List<TypeMvt> GetClonableBouillons()
        {
            return new List<TypeMvt>
            {
                TypeMvt.CFAct_Tombole,
                TypeMvt.CFAct_Cadeau,
                TypeMvt.ReceptionCommande,
                TypeMvt.ReceptionCb,
                TypeMvt.EntrerCommande,
                TypeMvt.FAct_Acompte,
                TypeMvt.FAct_Remise,
                TypeMvt.FAct_Garde,
                TypeMvt.FAvo_ArticleDivers,
                TypeMvt.FAct_OpenRec
            };
        }

        /// <summary>
        /// Returns the type names, quoted by GenerationINCote, for use in a SQL IN clause.
        /// </summary>
        static public string ClonableBouillonsListe()
        {
            List<string> Liste = new List<string>();
            foreach (TypeMvt t in _ListeCLoneBouillon)
            {
                Liste.Add(t.ToString());
            }
            return StringSQL.GenerationINCote(Liste);
        }

        /// <summary>
        /// Orders always return true; a movement returns false when its flag type is in the
        /// ten-type list, true otherwise.
        /// </summary>
        public bool IsClonableBouillons()
        {
            if (_TypeEntrer == MetierEntrer.TypeEntrer.Cde)
                return true;

            TypeMvt type = GetAllMvtFlagType();
            if (_ListeCLoneBouillon.Contains(type) == true)
                return false;
            return true;
        }



        static private List<TypeMvt> _ListeCLone = GetClonable();

        static private List<TypeMvt> GetClonable()
        {
            return new List<TypeMvt>
            {
                TypeMvt.ReceptionCommande,
                TypeMvt.ReceptionCb,
                TypeMvt.EntrerCommande,
                TypeMvt.FAvo_ArticleDivers,
                TypeMvt.FAct_OpenRec
            };
        }

        /// <summary>
        /// Same quoted IN list as above, built from the five-type list.
        /// </summary>
        static public string ClonableListe()
        {
            List<string> Liste = new List<string>();
            foreach (TypeMvt t in _ListeCLone)
            {
                Liste.Add(t.ToString());
            }
            return StringSQL.GenerationINCote(Liste);
        }

        /// <summary>
        /// Orders always return true; a movement returns false when its flag type is in the
        /// five-type list.
        /// </summary>
        public bool IsClonable()
        {
            if (_TypeEntrer == MetierEntrer.TypeEntrer.Cde)
                return true;

            TypeMvt type = GetAllMvtFlagType();
            if (_ListeCLone.Contains(type) == true)
                return false;
            return true;
        }

        /// <summary>
        /// Returns the "no_entmvt" field of the first header, or null when there is no header.
        /// </summary>
        public MagicField GetEnteteMagic()
        {
            foreach (TClassTable ent in this._Entete)
            {
                return ent.GetMagicField("no_entmvt");
            }

            return null;
        }
        #endregion // Classe Detail


        /// <summary>
        /// Returns the first header's link field, named no_entcde or no_entmvt from TypeText, or
        /// null when there is no header.
        /// </summary>
        internal MagicField RetourneLienEnter()
        {
            foreach (TClassTable ent in this._Entete)
            {
                return ent.GetMagicField("no_ent" + TypeText);
            }
            return null;
        }
    }
}
