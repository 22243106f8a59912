/*
 * Wraps the table rows of an entry document (header, lines and per-size details, plus the linked
 * article and per-currency price rows) in typed business objects. `Detail` reads and writes prices
 * and quantities on its row. The store's `enpvht` flag, looked up in `_DicMag` by the header's
 * `no_magasin`, decides whether the sale price is held excl. tax (HT) or incl. tax (TTC). The
 * private `TRefTable` classes run on row construction to attach child tables and seed defaults for
 * the `entcde`/`ligcde`/`detcde` and `entmvt`/`ligmvt`/`detmvt` hierarchies. `Ligne` finds or
 * creates details by order detail, article or size, resolving or creating the article for its
 * criterion. It then fills quantities from grids, colis or other lines.
 */
using logger;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierEntrer : CMetier, IOptionOArondi
    {
        #region class
        public partial class Detail : MetierData
        {
            #region propriétés P.Entrée en aarevoir

            //Prix Catalogue fournisseur
            public decimal PCF2
            {
                // Non-nullable cast. The `detcde` and `detmvt` references seed `pa_hc2` with 0M,
                // so a freshly built detail reads 0 here.
                get { return (decimal)_Det["pa_hc2"]; }
                set { _Det["pa_hc2"] = value; }
            }

            //Prix Achat Net
            public decimal PA2
            {
                // Same pattern as `PCF2`: `pa2` is seeded with 0M when a detail row is
                // constructed.
                get { return (decimal)_Det["pa2"]; }
                set { _Det["pa2"] = value; }
            }

            //prix de vente
            public decimal? PVTTC2
            {
                // The getter casts to a nullable decimal, so a null in pv2 is returned as null
                // rather than throwing.
                get { return (decimal?)_Det["pv2"]; }
                // Accepts null and stores it as is; the getter then returns null.
                set { _Det["pv2"] = value; }
            }

            //prix de vente
            public decimal? PVHT2
            {
                // Nullable like `PVTTC2`. `PV2` reads this field instead of `pv2` when the store
                // works excl. tax.
                get { return (decimal?)_Det["pvht2"]; }
                set { _Det["pvht2"] = value; }
            }

            #endregion propriétés P.Entrée en aarevoir

            public bool IsLigne(Ligne ligne)
            {
                // Identity test on the table objects: the detail's parent row (its line) must
                // carry the same `MagicNumber` as the given line's row. Field values are not
                // compared.
                return _Det.Parent.MagicNumber.Equals(ligne._Lig.MagicNumber);
            }

            #region Caculer PV

            public decimal PV
            {
                get
                {
                    // `_Det.Parent` is the line and `Parent.Parent` the header that holds
                    // `no_magasin`. The store's `enpvht` flag picks the HT field, otherwise the
                    // TTC one. A null in the chosen field is returned as 0.
                    decimal? valeur = _MetierEntrer._DicMag[(Int64)_Det.Parent.Parent["no_magasin"]].enpvht ? this.PVHT : this.PVTTC;
                    return valeur != null ? (decimal)valeur : 0;
                }

                set
                {
                    // Writes the value to the field matching the store mode and zeroes the other.
                    // Example: `enpvht` true and value 12.5 give `PVHT` 12.5 and `PVTTC` 0.
                    if (_MetierEntrer._DicMag[(Int64)_Det.Parent.Parent["no_magasin"]].enpvht)
                    {
                        this.PVHT = value;
                        this.PVTTC = 0;
                    }
                    else
                    {
                        this.PVHT = 0;
                        this.PVTTC = value;
                    }
                }
            }


            /// <summary>
            /// Receives both candidate prices but keeps only the one matching the store mode; the
            /// other argument is ignored and its field set to 0. With `enpvht` false, `SetPV(24,
            /// 20)` leaves `PVTTC` 24 and `PVHT` 0.
            /// </summary>
            public void SetPV(decimal? PVTTC, decimal? PVTHT)
            {
                if (_MetierEntrer._DicMag[(Int64)_Det.Parent.Parent["no_magasin"]].enpvht)
                {
                    this.PVHT = PVTHT;
                    this.PVTTC = 0;
                }
                else
                {
                    this.PVHT = 0;
                    this.PVTTC = PVTTC;
                }
            }

            /// <summary>
            /// Same logic as `PV`, applied to the second price set (`pv2`/`pvht2`) that the
            /// multiplier methods use when `Type` is not 1.
            /// </summary>
            public decimal PV2
            {
                get
                {
                    decimal? valeur = _MetierEntrer._DicMag[(Int64)_Det.Parent.Parent["no_magasin"]].enpvht ? this.PVHT2 : this.PVTTC2;
                    return valeur != null ? (decimal)valeur : 0;
                }

                set
                {
                    if (_MetierEntrer._DicMag[(Int64)_Det.Parent.Parent["no_magasin"]].enpvht)
                    {
                        this.PVHT2 = value;
                        this.PVTTC2 = 0;
                    }
                    else
                    {
                        this.PVHT2 = 0;
                        this.PVTTC2 = value;
                    }
                }
            }

            /// <summary>
            /// Second-set counterpart of `SetPV`: only the argument matching the store's HT/TTC
            /// mode is kept.
            /// </summary>
            public void SetPV2(decimal? PVTTC2, decimal? PVTHT2)
            {
                if (_MetierEntrer._DicMag[(Int64)_Det.Parent.Parent["no_magasin"]].enpvht)
                {
                    this.PVHT2 = PVTHT2;
                    this.PVTTC2 = 0;
                }
                else
                {
                    this.PVHT2 = 0;
                    this.PVTTC2 = PVTTC2;
                }
            }
            #endregion Caculer PV

            #region Detail

            //lien vers la ligne
            public Ligne Ligne { get { return new Ligne(_Det.Parent, _MetierEntrer); } }

            //lien vers la commande
            public MetierEntrer MetierEntrer { get { return _MetierEntrer; } }

            /// <summary>
            /// Keeps the row and the owning `MetierEntrer`; every store lookup and model access on
            /// this detail goes through that owner.
            /// </summary>
            internal Detail(TClassTable detail, MetierEntrer MetierEntrer) : base(detail)
            {
                _Det = detail;
                _MetierEntrer = MetierEntrer;
            }

            /// <summary>
            /// Resolves this detail's size through the owner's model using `No_LibTaille`.
            /// </summary>
            public MetierModele.Taille GetTaille()
            {
                return _MetierEntrer.MetierModele.GetTaille(No_LibTaille);
            }

            #region Article

            /// <summary>
            /// Reads the article sub-table attached by `Ref_DetCde`/`Ref_DetMvt`; the cast is
            /// non-nullable.
            /// </summary>
            public decimal APamp
            {
                get { return (decimal)(_Det.GetTable("article"))["pamp"]; }
                set { (_Det.GetTable("article"))["pamp"] = value; }
            }

            public decimal Pamp_M
            {
                get { return 0; }
                set { }
            }

            public decimal Pre_Pa_M
            {
                get { return 0; }
                set { }
            }

            public decimal? APvTTC
            {
                // Nullable article sale price incl. tax; `AddDetailArt` feeds it with `pvaht` into
                // `SetPV`.
                get { return (decimal?)(_Det.GetTable("article"))["pva"]; }
            }

            public decimal? APvHT
            {
                get { return (decimal?)(_Det.GetTable("article"))["pvaht"]; }
            }

            public int AQde
            {
                // Returns 0 both when the article sub-table is missing and when `cde` is null.
                // `AQlv`, `ARev`, `AStock` and `AVte` follow the same rule on their own columns.
                get
                {
                    TClassTable Article = _Det.GetTable("article");
                    return Article != null && Article["cde"] != null ? (int)Article["cde"] : 0;
                }
            }

            public long? No_DetCde
            {
                // Link to the originating order detail. `Ligne.AddDetail` sets it after building a
                // detail from an order detail.
                get { return (Int64?)_Det["no_detcde"]; }
                set { _Det["no_detcde"] = value; }
            }

            public int AQlv
            {
                get
                {
                    TClassTable Article = _Det.GetTable("article");
                    return Article != null && Article["qlv"] != null ? (int)Article["qlv"] : 0;
                }
            }

            public int ARev
            {
                get
                {
                    TClassTable Article = _Det.GetTable("article");
                    return Article != null && Article["qrev"] != null ? (int)Article["qrev"] : 0;
                }
            }

            public int AStock
            {
                get
                {
                    TClassTable Article = _Det.GetTable("article");
                    return Article != null && Article["stock"] != null ? (int)Article["stock"] : 0;
                }
            }

            public int AVte
            {
                get
                {
                    TClassTable Article = _Det.GetTable("article");
                    return Article != null && Article["vte"] != null ? (int)Article["vte"] : 0;
                }
            }

            public bool IsArticleExist
            {
                // True when the article sub-table holds a primary key, i.e. it corresponds to a
                // stored article record.
                get { return _Det.GetTable("article").IsPrimaryKey; }
            }

            #endregion Article

            public void AddPaMonnaies(Int64 no_monnaies, decimal? PCF = null, decimal? PA = null)
            {
                // `Ref_PaMonnaies` builds this table with `TypeRW.Aucun`, so it is switched to
                // read-write before being filled. Its `no_article` is pointed at the detail's row
                // through `SetPointeurMemoire` before the prices are set.
                TClassTable PaMonnaies = _Det.GetTable("pamonnaies");
                PaMonnaies.TypeRW = TypeRW.LectureEcriture;
                PaMonnaies["no_monnaies"] = no_monnaies;
                PaMonnaies.SetPointeurMemoire(_Det, "no_article");
                PaMonnaies["pa_hc"] = PCF;
                PaMonnaies["pa"] = PA;
            }

            public bool IsPrimaryKey { get { return _Det.IsPrimaryKey; } }
            #endregion Detail

            public decimal MultNet(decimal CoefPA, int Type = 1)
            {
                //Type : 1 => Entrée / 2 => En aarevoir
                try
                {
                    // `Type` 1 uses the entry prices; any other value uses the second set.
                    // Example: PV 60, PCF 20, `CoefPA` 1.5 give 60 / 20 / 1.5 = 2.00.
                    if (Type == 1)
                    {
                        // A zero coefficient or catalogue price returns 0 instead of dividing. Any
                        // exception in the block, for instance a failing store lookup inside `PV`,
                        // is swallowed and also yields 0.
                        if (CoefPA != 0 && this.PCF != 0)
                            return Math.Round(this.PV / this.PCF / CoefPA, 2);
                    }
                    else
                    {
                        if (CoefPA != 0 && this.PCF2 != 0)
                            return Math.Round(this.PV2 / this.PCF2 / CoefPA, 2);
                    }
                }
                catch
                {
                }
                return 0;
            }
            /// <summary>
            /// Net multiplier: sale price over net purchase price, rounded to 2 decimals. Example:
            /// PV 45, PA 18 give 2.50. A zero PA gives 0. Unlike the overload with a coefficient,
            /// exceptions are not caught here.
            /// </summary>
            public decimal MultNet(int Type = 1)
            {
                //Type : 1 => Entrée / 2 => En aarevoir
                if (Type == 1)
                {
                    if (this.PA != 0)
                        return Math.Round(this.PV / this.PA, 2);
                }
                else
                {
                    if (this.PA2 != 0)
                        return Math.Round(this.PV2 / this.PA2, 2);
                }
                return 0;
            }
            /// <summary>
            /// Gross multiplier: sale price over catalogue price, rounded to 2 decimals. A zero
            /// catalogue price gives 0. Example: PV 50, PCF 20 give 2.50.
            /// </summary>
            public decimal MultBrut(int Type = 1)
            {
                //Type : 1 => Entrée / 2 => En aarevoir
                if (Type == 1)
                {
                    if (this.PCF != 0)
                        return Math.Round(this.PV / this.PCF, 2);
                }
                else
                {
                    if (this.PCF2 != 0)
                        return Math.Round(this.PV2 / this.PCF2, 2);
                }
                return 0;
            }

            /// <summary>
            /// Copies both purchase sets and both catalogue sets, but only the first sale price. It
            /// goes through `PV`, so the source's active price, read in the source's store mode,
            /// lands in this detail's active field for this detail's store. `PV2` is not copied.
            /// </summary>
            public void AppliquePrix(Detail Detail)
            {
                PA = Detail.PA;
                PA2 = Detail.PA2;
                PCF = Detail.PCF;
                PCF2 = Detail.PCF2;
                PV = Detail.PV;
            }
        }
        #region references

        /// <summary>
        /// Reference for the order header table. On construction it attaches the writable line
        /// collection and auto-numbers `code_ent` within `no_collection`. It then makes the total
        /// columns read-only and seeds them with zeros, an empty label, a purchase coefficient of 1
        /// and zero costs.
        /// </summary>
        private class Ref_EntCde : TRefTable
        {
            public Ref_EntCde() : base("entcde")
            {
                EvConstruction += (sender, e) =>
               {
                   new TClassTables(e.Parent, new Ref_LigCde(TypeRW.Ecriture));
                   e.Parent.AddAutoCalcul(new AutoCode("code_ent", "no_collection", "", ""));
                   // The totals are forced read-only before being given their initial zero values.
                   e.Parent.Comportement.Force(TypeRW.Lecture, new string[] { "qt_cde", "qt_liv", "qt_ann", "qtreel_liv", "pa", "pv", "patheo_liv", "patheo_ann", "pvht" });
                   e.Parent["qt_cde"] = 0;
                   e.Parent["qt_liv"] = 0;
                   e.Parent["qt_ann"] = 0;
                   e.Parent["qtreel_liv"] = 0;
                   e.Parent["pa"] = 0M;
                   e.Parent["pv"] = 0M;
                   e.Parent["patheo_liv"] = 0M;
                   e.Parent["patheo_ann"] = 0M;
                   e.Parent["pvht"] = 0M;
                   e.Parent["libelle"] = "";
                   e.Parent["coef_pa"] = 1M;
                   e.Parent["frais"] = 0M;
               };
            }
        }

        private class Ref_LigCde : TRefTable
        {
            /// <summary>
            /// The read/write mode comes from the caller (`Ref_EntCde` passes `Ecriture`). Each
            /// line gets its detail collection and a `code_ligne` auto-numbered within its
            /// `no_entcde`, with the same total columns forced read-only.
            /// </summary>
            public Ref_LigCde(TypeRW TypeRW) : base("ligcde")
            {
                this.TypeRW = TypeRW;
                EvConstruction += (sender, e) =>
               {
                   new TClassTables(e.Parent, new Ref_DetCde());
                   e.Parent.Comportement.Force(TypeRW.Lecture, new string[] { "qt_cde", "qt_liv", "qt_ann", "qtreel_liv", "pa", "pv", "patheo_liv", "patheo_ann", "pvht" });
                   e.Parent.AddAutoCalcul(new AutoCode("code_ligne", "no_entcde", "", ""));
               };
            }
        }

        private class Ref_DetCde : TRefTable
        {
            /// <summary>
            /// Each order detail gets a single currency-price table and a single article table. It
            /// is seeded with zero quantities and zero for both price sets, which is what the
            /// non-nullable `PCF2`/`PA2` casts read on a new row.
            /// </summary>
            public Ref_DetCde() : base("detcde")
            {
                EvConstruction += (sender, e) =>
               {
                   new TClassTable(e.Parent,new Ref_PaMonnaies());
                   new TClassTable(e.Parent,new MetierModele.Ref_Article());

                   e.Parent["qt_cde"] = 0;
                   e.Parent["qt_ann"] = 0;
                   e.Parent["qt_liv"] = 0;
                   e.Parent["qtegratuite"] = 0;
                   e.Parent["pa"] = 0M;
                   e.Parent["pa_hc"] = 0M;
                   e.Parent["pv"] = 0M;
                   e.Parent["pvht"] = 0M;

                   e.Parent["pa2"] = 0M;
                   e.Parent["pa_hc2"] = 0M;
                   e.Parent["pv2"] = 0M;
                   e.Parent["pvht2"] = 0M;

                   // The metric fields and `taxe2` are set through `SetLecture`, not the indexer
                   // used for the other defaults.
                   e.Parent.SetLecture("metriqueqte", 1);
                   e.Parent.SetLecture("metriquepv", 1);
                   e.Parent.SetLecture("taxe2", 1M);
               };
            }
        }

        private class Ref_PaMonnaies : TRefTable
        {
            /// <summary>
            /// `TypeRW.Aucun` leaves the currency-price table inactive until `Detail.AddPaMonnaies`
            /// switches it to read-write. The construction handler adds nothing.
            /// </summary>
            public Ref_PaMonnaies() : base("pamonnaies")
            {
                TypeRW = TypeRW.Aucun;
                TypeInsWrite = TypeInsWrite.Reelle;
                EvConstruction += (sender, e) =>
                {
                    
                };
            }
        }

        private class Ref_EntMvt : TRefTable
        {
            /// <summary>
            /// Movement counterpart of `Ref_EntCde`. Only `qt_liv` and the three price totals are
            /// forced read-only and zeroed, and `code_ent` is numbered the same way.
            /// </summary>
            public Ref_EntMvt() : base("entmvt")
            {
                EvConstruction += (sender, e) =>
               {
                   new TClassTables(e.Parent, new Ref_LigMvt(TypeRW.Ecriture));
                   e.Parent.AddAutoCalcul(new AutoCode("code_ent", "no_collection", "", ""));
                   e.Parent.Comportement.Force(TypeRW.Lecture, new string[] { "qt_liv", "pa", "pv", "pvht" });
                   e.Parent["qt_liv"] = 0;
                   e.Parent["pa"] = 0M;
                   e.Parent["pv"] = 0M;
                   e.Parent["pvht"] = 0M;
                   e.Parent["libelle"] = "";
                   e.Parent["coef_pa"] = 1M;
                   e.Parent["frais"] = 0M;
               };
            }
        }
        private class Ref_LigMvt : TRefTable
        {
            /// <summary>
            /// Movement line: attaches `detmvt` details, numbers `code_ligne` within `no_entmvt`,
            /// and sets `reliquat` to true through `SetLecture`.
            /// </summary>
            public Ref_LigMvt(TypeRW TypeRW) : base("ligmvt")
            {
                this.TypeRW = TypeRW;
                EvConstruction += (sender, e) =>
               {
                   new TClassTables(e.Parent, new Ref_DetMvt());
                   e.Parent.Comportement.Force(TypeRW.Lecture, new string[] { "qt_liv", "pa", "pv", "pvht" });
                   e.Parent.AddAutoCalcul(new AutoCode("code_ligne", "no_entmvt", "", ""));
                   e.Parent.SetLecture("reliquat", true);
               };
            }
        }

        private class Ref_DetMvt : TRefTable
        {
            /// <summary>
            /// Same setup as `Ref_DetCde`, with `qt_lcde` and `qt_reliquat` added and no
            /// `qt_cde`/`qt_ann`.
            /// </summary>
            public Ref_DetMvt() : base("detmvt")
            {
                EvConstruction += (sender, e) =>
               {
                   new TClassTable(e.Parent, new Ref_PaMonnaies());
                   new TClassTable(e.Parent, new MetierModele.Ref_Article());

                   e.Parent["qt_liv"] = 0;
                   e.Parent["qtegratuite"] = 0;
                   e.Parent["qt_lcde"] = 0;
                   e.Parent["qt_reliquat"] = 0;
                   e.Parent["pa"] = 0M;
                   e.Parent["pa_hc"] = 0M;
                   e.Parent["pv"] = 0M;
                   e.Parent["pvht"] = 0M;

                   e.Parent["pa2"] = 0M;
                   e.Parent["pa_hc2"] = 0M;
                   e.Parent["pv2"] = 0M;
                   e.Parent["pvht2"] = 0M;

                   e.Parent.SetLecture("metriqueqte", 1);
                   e.Parent.SetLecture("metriquepv", 1);
                   e.Parent.SetLecture("taxe2", 1M);
               };
            }
        }

        #endregion references

        public partial class Ligne : MetierData
        {
            /// <summary>
            /// Internal so that `Detail.IsLigne` can compare this row's `MagicNumber`.
            /// </summary>
            internal TClassTable _Lig;

            MetierEntrer _MetierEntrer;

            #region Propriétés

            //lien vers la bout
            public MetierEntrer MetierEntrer { get { return _MetierEntrer; } }

            public bool Annulation
            {
                // Non-nullable cast on `annulation`, unlike the header flag read by
                // `EnteteAnnulation`.
                get { return (bool)_Lig["annulation"]; }
                set { _Lig["annulation"] = value; }
            }

            /// <summary>
            /// The header's cancel flag, with null read as false.
            /// </summary>
            public bool EnteteAnnulation { get { return _Lig.Parent["annulation"] == null ? false : (bool)_Lig.Parent["annulation"]; } }

            public Int64? No_LigCde
            {
                get { return (Int64?)_Lig["no_ligcde"]; }
                set { _Lig["no_ligcde"] = value; }
            }

            /// <summary>
            /// The store number lives on the header, which is this line's parent row.
            /// </summary>
            public Int64 No_Magasin { get { return (Int64)_Lig.Parent["no_magasin"]; } }

            public Int64 LigMulti { get { return (Int64)_Lig["ligmulti"]; } }

            public Int64? No_CritMod { get { return (Int64?)_Lig["no_critmod"]; } }

            public bool IsPrimaryKey { get { return _Lig.IsPrimaryKey; } }
            #endregion Propriétés

            #region Détail

            #region Gestion de la ligne

            public DateTime? DatePrev
            {
                get { return (DateTime?)_Lig["date_liv"]; }
                set { _Lig["date_liv"] = value; }
            }

            public bool? reliquat
            {
                get { return (Nullable<bool>)_Lig["reliquat"]; }
                set { _Lig["reliquat"] = value; }
            }

            /// <summary>
            /// Model criterion object cached on the line under `metiermodele.critmod`.
            /// `AddDetailTail` loads and stores it when it is absent.
            /// </summary>
            public MetierModele.CritMod CritMod { get { return (MetierModele.CritMod)_Lig["metiermodele.critmod"]; } }

            internal Ligne(TClassTable Ligne, MetierEntrer MetierEntrer) : base(Ligne)
            {
                _Lig = Ligne;
                _MetierEntrer = MetierEntrer;
            }

            internal void Delete()
            {
                // Removes this line's criterion from the owner's per-store index before deleting
                // the row, so `_DicLigneMagCrit` no longer points at it. The index step is skipped
                // when the store is null or either key is missing.
                Int64? no_mag = (Int64?)_Lig.Parent["no_magasin"];
                if (no_mag != null && _MetierEntrer._DicLigneMagCrit.ContainsKey((long)no_mag) && _MetierEntrer._DicLigneMagCrit[(long)no_mag].ContainsKey(CritMod.MagicCritMod))
                {
                    _MetierEntrer._DicLigneMagCrit[(Int64)no_mag].Remove(this.CritMod.MagicCritMod);
                }
                _Lig.Delete();
            }
            #endregion Commentaire

            #region gestion des détails

            public List<Detail> GetDetails()
            {
                List<Detail> Detail = new List<Detail>();
                // The collection name is `det` plus `TypeText`, matching a detail table such as
                // `detcde` or `detmvt`. Each call builds new wrappers, so the list is a snapshot.
                foreach (TClassTable DetBL in ((TClassTable)_Lig.GetTables("det" + _MetierEntrer.TypeText)))
                {
                    Detail.Add(new Detail(DetBL, _MetierEntrer));
                }
                return Detail;
            }

            internal void ClearDetail()
            {
                // Drops every detail row of the line through the collection's `RemoveAll`.
                _Lig.GetTables("det" + _MetierEntrer.TypeText).RemoveAll();
            }

            /// <summary>
            /// Lecture d' un détail
            /// </summary>
            /// <param name="no_libtaille"></param>
            /// <returns></returns>
            public Detail GetDetail(Int64 no_libtaille)
            {
                foreach (TClassTable DetBL in ((TClassTable)_Lig.GetTables("det" + _MetierEntrer.TypeText)))
                {
                    // Returns the first detail whose size matches, or null when none does. A null
                    // `no_libtaille` never matches.
                    if ((Int64?)DetBL["no_libtaille"] == no_libtaille)
                    {
                        return new Detail(DetBL, _MetierEntrer);
                    }
                }
                return null;
            }
            /// <summary>
            /// Permet de gérer un détail par article
            /// </summary>
            /// <param name="ContexteMetier"></param>
            /// <param name="No_Article"></param>
            /// <param name="No_LibTaille"></param>
            /// <param name="No_DetCde"></param>
            /// <param name="PCF"></param>
            /// <param name="PA"></param>
            /// <param name="PV"></param>
            /// <returns></returns>
            public Detail AddDetail(ContexteMetier ContexteMetier, Int64? No_Article = null, Int64? No_LibTaille = null, Int64? No_DetCde = null, decimal? PCF = null, decimal? PA = null, decimal? PV = null)
            {
                // Precedence: an order detail wins over an article, and an article over a size.
                // With none of the three given, null is returned.
                if (No_DetCde != null)
                {
                    Int64 no_libtaille = 0;
                    Int64 no_critmod = 0;
                    // The query reads the order detail's criterion (via the article), size and
                    // order line. An unlinked line adopts that order line. A line already tied to
                    // another order line is rejected with an exception.
                    ContexteMetier.SQLReader(string.Format("SELECT no_critmod, no_libtaille, no_ligcde FROM detcde LEFT JOIN article USING(no_article) WHERE no_detcde = {0}", No_DetCde), (data) =>
                    {
                        no_critmod = data.DataReader.GetInt64(0);
                        no_libtaille = data.DataReader.GetInt64(1);
                        if (_Lig["no_ligcde"] == null)
                        {
                            _Lig["no_ligcde"] = data.DataReader.GetInt64(2);
                        }
                        else if ((Int64)_Lig["no_ligcde"] != data.DataReader.GetInt64(2))
                        {
                            throw new UEG_Exception(16777219, "Erreur les lignes de commande ne sont pas identique");
                        }
                    });
                    // If the query returned no row, `no_critmod` stays 0, so this throws unless
                    // the line's criterion is 0. A null line criterion always mismatches.
                    if (no_critmod != No_CritMod)
                    {
                        throw new UEG_Exception(16777219, "Le détail n'est pas sur le bon critére");
                    }
                    // An existing detail of the same size is reused, and its `No_DetCde` is
                    // overwritten with the new order detail.
                    Detail detail = AddDetailTail(ContexteMetier, no_libtaille, PCF, PA, PV);
                    detail.No_DetCde = No_DetCde;
                    return detail;
                }
                else if (No_Article != null)
                {
                    return AddDetailArt(ContexteMetier, (Int64)No_Article, PCF, PA, PV);
                }
                else if (No_LibTaille != null)
                {
                    return AddDetailTail(ContexteMetier, (Int64)No_LibTaille, PCF, PA, PV);
                }
                return null;
            }

            private Detail AddDetailArt(ContexteMetier ContexteMetier, Int64 No_Article, decimal? PCF = null, decimal? PA = null, decimal? PV = null)
            {
                TClassTables DetBLs = (TClassTables)_Lig.GetTables("det" + _MetierEntrer.TypeText);
                // An existing detail for the same article is returned as is, and the price
                // arguments are ignored for it.
                foreach (TClassTable DetBL in (TClassTable)DetBLs)
                {
                    if ((Int64?)DetBL["no_article"] == No_Article)
                    {
                        return new Detail(DetBL, _MetierEntrer);
                    }
                }

                TClassTable Detail = DetBLs.AddNewClassTable();
                Detail _DetBL = new Detail(Detail, _MetierEntrer);

                TClassTable Article = Detail.GetTable("article");
                // A new detail takes its size from the article read from the database.
                Article.Read(ContexteMetier, new ChampWhere("article", string.Format("article.no_article = {0}", No_Article)));
                Detail["no_libtaille"] = Article["no_libtaille"];

                // Defaults come from the article: `PA` = `PCF` × the owner's overall coefficient.
                // Example: PCF 20, coefficient 1.5 give PA 30. The sale price is set from
                // `pva`/`pvaht` according to the store mode.
                _DetBL.PCF = (decimal)Article["pa_hc"];
                _DetBL.PA = _DetBL.PCF * _MetierEntrer.GetAllCoefPa();
                _DetBL.SetPV((decimal?)Article["pva"], (decimal?)Article["pvaht"]);

                // Explicit arguments then override the defaults. `PV` is passed as both TTC and HT
                // so it lands in whichever field the store uses; an override PA of 28 replaces the
                // computed 30.
                if (PCF != null)
                    _DetBL.PCF = (decimal)PCF;
                if (PA != null)
                    _DetBL.PA = (decimal)PA;
                if (PV != null)
                    _DetBL.SetPV(PV, PV);

                Detail["no_article"] = No_Article;

                return _DetBL;
            }

            private Detail AddDetailTail(ContexteMetier ContexteMetier, Int64? No_LibTaille, decimal? PCF = null, decimal? PA = null, decimal? PV = null)
            {
                TClassTables DetBLs = (TClassTables)_Lig.GetTables("det" + _MetierEntrer.TypeText);
                // Reuses the first detail with the requested size before any database access.
                foreach (TClassTable DetBL in (TClassTable)DetBLs)
                {
                    Detail Detail = new Detail(DetBL, _MetierEntrer);
                    if (Detail.No_LibTaille == No_LibTaille)
                    {
                        return Detail;
                    }
                }
                Int64? no_article = null;
                if (_Lig["no_critmod"] != null)
                {
                    // Looks up the store's article for this size and the line's criterion. A
                    // non-null result is handled entirely by `AddDetailArt`.
                    no_article = (Int64?)ContexteMetier.SQLReader(string.Format("SELECT no_article FROM article WHERE no_libtaille = {0} and no_critmod = {1} and no_magasin = {2}", No_LibTaille, _Lig["no_critmod"], _Lig.Parent["no_magasin"]));
                }
                if (no_article != null)
                {
                    return AddDetailArt(ContexteMetier, (Int64)no_article, PCF, PA, PV);
                }
                // Without a loaded model no article can be created, so null is returned and
                // nothing is added.
                if (_MetierEntrer._MetierModele == null)
                {
                    return null;
                }
                TClassTable Detail2 = DetBLs.AddNewClassTable();
                Detail2["no_libtaille"] = No_LibTaille;
                // `Detail2.Parent` is the line. Its cached criterion is reused or loaded from the
                // model, then stored on the line so later calls skip the lookup.
                MetierModele.CritMod CritMod = (MetierModele.CritMod)Detail2.Parent["metiermodele.critmod"];
                if (CritMod == null)
                {
                    CritMod = _MetierEntrer._MetierModele.GetCritMod((Int64)Detail2.Parent["no_critmod"]);
                    Detail2.Parent["metiermodele.critmod"] = CritMod;
                }
                // Creates the article for the header's store and the requested size through the
                // criterion. Prices are then filled exactly as in `AddDetailArt`.
                TClassTable Article = CritMod.AddArticle(ContexteMetier, (Int64)Detail2.Parent.Parent["no_magasin"], (Int64)No_LibTaille);
                Detail _DetBL = new Detail(Detail2, _MetierEntrer);
                _DetBL.PCF = (decimal)Article["pa_hc"];
                _DetBL.PA = _DetBL.PCF * _MetierEntrer.GetAllCoefPa();
                _DetBL.SetPV((decimal?)Article["pva"], (decimal?)Article["pvaht"]);

                if (PCF != null)
                    _DetBL.PCF = (decimal)PCF;
                if (PA != null)
                    _DetBL.PA = (decimal)PA;
                if (PV != null)
                    _DetBL.SetPV(PV, PV);

                // Links the created article into the detail's article sub-table. A fresh wrapper
                // over the same row is returned.
                Detail2.GetTable("article").LienTClassTable(Article);
                return new Detail(Detail2, _MetierEntrer);
            }
            #endregion Détail

            #region GrilleLigne

            public int QteColis
            {
                // A null `qtecolis` reads as 0.
                get { return _Lig["qtecolis"] == null ? 0 : (int)_Lig["qtecolis"]; }
                set { _Lig["qtecolis"] = value; }
            }

            public void AppliqueLigneQte(ContexteMetier ContexteMetier, Int64 No_Grille_Qte)
            {
                // Quantities are reset first. Each grid row, in `ordre` order, maps its rank to a
                // model size through `GetTailleOrder`, and unknown ranks are skipped. Details come
                // through `AddDetail`, so existing ones are reused. Negative quantities are
                // clamped: -3 becomes 0.
                ResetQtes();
                ContexteMetier.SQLReader(string.Format("SELECT qt_liv, ordre FROM liste_grille_qte WHERE no_grille_qte = '{0}' ORDER BY ordre", No_Grille_Qte), (data) =>
               {
                   MetierModele.Taille Taille = _MetierEntrer.MetierModele.GetTailleOrder(data.DataReader.GetInt32(1));
                   if (Taille != null)
                   {
                       Detail DetBL = AddDetail(ContexteMetier, No_LibTaille: Taille.No_LibTaille);
                       DetBL.Qte = Math.Max(data.DataReader.GetInt32(0), 0);
                   }
               });
            }

            public void AppliqueColis(ContexteMetier ContexteMetier, int Qte)
            {
                // Without a colis grid on the criterion the method returns before `ResetQtes`,
                // leaving the current quantities untouched.
                if (this.CritMod.No_ColisGrille == null)
                {
                    return;
                }
                // The colis setup is loaded once and cached on the line under `metiercolis`.
                if (_Lig["metiercolis"] == null)
                {
                    _Lig["metiercolis"] = norteRo.Metier.BaseSetup.MetierColis.LoadFromColisGrille(ContexteMetier, (Int64)this.CritMod.No_ColisGrille);
                }
                norteRo.Metier.BaseSetup.MetierColis MetierColis = (norteRo.Metier.BaseSetup.MetierColis)_Lig["metiercolis"];
                ResetQtes();
                foreach (norteRo.Metier.BaseSetup.MetierColis.ColisTaille ColisTaille in MetierColis.GetColisTaille())
                {
                    MetierModele.Taille Taille = _MetierEntrer.MetierModele.GetTailleOrder((Int32)ColisTaille.Ordre);
                    if (Taille != null)
                    {
                        Detail DetBL = AddDetail(ContexteMetier, No_LibTaille: Taille.No_LibTaille);
                        // Each size gets pieces per colis × number of colis, floored at 0.
                        // Example: 2 pieces and `Qte` 3 give 6; `Qte` -1 gives 0.
                        DetBL.Qte = Math.Max((Int32)ColisTaille.Piece * Qte, 0);
                    }
                }
            }

            public void AppliqueLigneQteAllMag(ContexteMetier ContexteMetier)
            {
                // Copies this line's per-size quantities to every other line with the same
                // criterion, i.e. the same model in other stores. Each target is reset first, so
                // sizes absent here keep only their reset value.
                foreach (Ligne Ligne in _MetierEntrer.GetLignes())
                {
                    if (!Ligne.Equals(this) && Ligne.CritMod.MagicCritMod.Equals(this.CritMod.MagicCritMod))
                    {
                        Ligne.ResetQtes();
                        foreach (Detail Detail in GetDetails())
                        {
                            Ligne.AddDetail(ContexteMetier, No_LibTaille: Detail.No_LibTaille).Qte = Detail.Qte;
                        }
                    }
                }
            }

            public void AppliqueLigneQteAllCrit(ContexteMetier ContexteMetier)
            {
                // Copies this line's per-size quantities to every other line of the same store.
                // `AddDetail` on each target resolves the article for that target's own criterion,
                // matching by `No_LibTaille`.
                foreach (Ligne Ligne in _MetierEntrer.GetLignes())
                {
                    if (!Ligne.Equals(this) && Ligne.No_Magasin == this.No_Magasin)
                    {
                        Ligne.ResetQtes();
                        foreach (Detail Detail in GetDetails())
                        {
                            Ligne.AddDetail(ContexteMetier, No_LibTaille: Detail.No_LibTaille).Qte = Detail.Qte;
                        }
                    }
                }
            }
            #endregion GrilleLigne
            #endregion Détail
        }
        #endregion class
    }
}
