/*
 * Maintains a lot plan record and three child collections: store links, lots and promotion groups.
 * A lot bundles one or more component models and is broken down by size, and for every lot size
 * and plan store a price row is built that carries the component articles, the lot's own article,
 * the available stock and the computed prices. A caller typically loads or creates a lot, sets its
 * size grid and components, reads GetLotPrix and sets NewQte or NewPv. Saving then writes one
 * reception movement that adds the received lots and subtracts the matching component quantities
 * in each store. Loading or adding a lot clears the promotion groups, and adding a promotion group
 * clears the lots, so the two are worked on separately.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;

using norteRo.Metier.Mouvement;

using LoadResources;
using static norteRo.Metier.BaseSetup.MetierMagasin;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Business object rooted on the lotplan row created in NewClass. Init must run before lots are
    /// handled, because it sets MetierEntrer and _Magasins: LoadLotPlan reaches it through the
    /// EvApresLoad handler, and CreateLotPlan calls it directly.
    /// </summary>
    public class MetierLotPlan : RepMetier.CMetier
    {
        #region classes fille

        /// <summary>
        /// Thin wrapper over one promounite row of a promotion group; every property reads or
        /// writes that row directly.
        /// </summary>
        public class PromoUnite : MetierData
        {


            internal PromoUnite(TClassTable PromoUnite) : base(PromoUnite)
            {
                _PromoUnite = PromoUnite;
            }
            internal TClassTable _PromoUnite;

            public int Qte
            {
                get
                { return (int)_PromoUnite["qte"]; }
                set
                { _PromoUnite["qte"] = value; }
            }
            /// <summary>
            /// The row stores quarantaine as an int, so the getter casts it to the enum and the
            /// setter casts it back.
            /// </summary>
            public RepCommon.TypeQuarantaine Quarantaine
            {
                get
                { return (RepCommon.TypeQuarantaine)_PromoUnite["quarantaine"]; }
                set
                { _PromoUnite["quarantaine"] = (int)value; }
            }
            public string FiltreXML
            {
                get
                { return (string)_PromoUnite["filtrexml"]; }
                set
                { _PromoUnite["filtrexml"] = value; }
            }

            public void Delete()
            {
                _PromoUnite.Delete();
            }

        }
        /// <summary>
        /// Wraps one lot row and keeps a reference to the owning plan, so that price rows can reach
        /// the plan's store list (_Magasins) and its lotplanmagasin links.
        /// </summary>
        public class Lot : MetierData
        {
            public Lot(TClassTable lot, MetierLotPlan MetierLotPlan) : base(lot)
            {
                _Lot = lot;
                _MetierLotPlan = MetierLotPlan;
            }

            internal TClassTable _Lot;
            internal MetierLotPlan _MetierLotPlan;

            /// <summary>
            /// The model object lives in the row under "metiermodele" and is filled only by LoadLot
            /// or AddOneLot; a Lot built from a row those methods did not touch has no model.
            /// </summary>
            public MetierModele ModeleLot
            {
                get { return (MetierModele)_Lot["metiermodele"]; }
                internal set { _Lot["metiermodele"] = value; }
            }
            public int Qte
            {
                get { return (int)_Lot["qte"]; }
                set { _Lot["qte"] = value; }
            }

            public long No_CritMod
            {
                get { return (long)_Lot["no_critmod"]; }
                set { _Lot["no_critmod"] = value; }
            }
            /// <summary>
            /// Builds fresh wrappers on every call over the displayed component rows. Per-component
            /// state such as the size dictionary is kept in the row, not in the wrapper, so it
            /// survives between calls.
            /// </summary>
            public List<LotComposant> GetLotComposants()
            {
                List<LotComposant> Resultats = new List<LotComposant>();
                foreach (TClassTable Table in _Lot.GetTables("lotcomposant").A_Afficher)
                {
                    Resultats.Add(new LotComposant(Table, this));
                }
                return Resultats;
            }

            /// <summary>
            /// Refreshes the derived values of every existing price row, under every displayed lot
            /// size. LoadLot calls it only after the lot model sizes and each component's size
            /// dictionary are loaded, because _SetLotPrix reads both.
            /// </summary>
            internal void _IntLotPrix(ContexteMetier ContexteMetier)
            {
                foreach (TClassTable LotTaille in _Lot.GetTables("lottaille").A_Afficher)
                {
                    foreach (TClassTable LopPrix in LotTaille.GetTables("lotprix").A_Afficher)
                    {
                        _SetLotPrix(ContexteMetier, LopPrix, LotTaille);
                    }
                }
            }

            /// <summary>
            /// Puts three in-memory values on a price row: the store object, the lot model size,
            /// and the list of (component, article) pairs that the stock and price calculations
            /// use. The list holds all components or none. If any component has no row at this lot
            /// size order, the list is cleared and the loop stops. For example, at size order 3, if
            /// component A has order 3 and B does not, the list ends empty and CalculQteStock
            /// returns 0.
            /// </summary>
            private void _SetLotPrix(ContexteMetier ContexteMetier, TClassTable LopPrix, TClassTable LotTaille)
            {

                // Reads no_magasin from the row, so a new price row must have it set before this
                // call.
                LopPrix["magasin"] = _MetierLotPlan._Magasins.GetMagasin((long)LopPrix["no_magasin"]);
                MetierModele.Taille taille = ModeleLot.GetTaille((long)LotTaille["no_libtaille"]);
                LopPrix["taille"] = taille;
                List<KeyValuePair<LotComposant, TClassTable>> LotArticles = new List<KeyValuePair<LotComposant, TClassTable>>();
                foreach (LotComposant lotcompo in GetLotComposants())
                {
                    if (lotcompo._DicLotComposantTaille.ContainsKey(taille.OrdreTaille))
                    {
                        TClassTable LotCompoTaille = lotcompo._DicLotComposantTaille[taille.OrdreTaille];
                        // The article row comes from the component's own critmod, for this store
                        // and for the component's size mapped to this lot size, which may differ
                        // from the lot's size label.
                        TClassTable art = lotcompo.ModeleComposant.GetCritMod().AddArticle(ContexteMetier, (long)LopPrix["no_magasin"], (long)LotCompoTaille["no_libtaille"]);
                        LotArticles.Add(new KeyValuePair<LotComposant,TClassTable>(lotcompo, art));
                        continue;
                    }
                    LotArticles.Clear();
                    break;
                }
                LopPrix["lotarticle"] = LotArticles;
            }

            /// <summary>
            /// Returns one LotPrix for each pair of displayed lot size and displayed plan store,
            /// creating missing price rows and deleting rows whose store is no longer in the plan.
            /// With 3 sizes and 2 stores, for example, the result holds 6 entries.
            /// </summary>
            public List<LotPrix> GetLotPrix(ContexteMetier ContexteMetier)
            {
                Dictionary<string, TClassTable> lesPrix = new Dictionary<string, TClassTable>();
                List<LotPrix> Resultats = new List<LotPrix>();
                List<TClassTable> Obso = new List<TClassTable>();
                TClassTables lesTailles = _Lot.GetTables("lottaille");
                foreach (TClassTable lotTaille in lesTailles.A_Afficher)
                {
                    foreach (TClassTable lotPrix in lotTaille.GetTables("lotprix").A_Afficher)
                    {
                        // The key is the size label number and store number, such as "12-4".
                        // Dictionary.Add throws if two price rows under the same size share a
                        // store.
                        string Clef = string.Format("{0}-{1}", lotTaille["no_libtaille"], lotPrix["no_magasin"]);
                        lesPrix.Add(Clef, lotPrix);
                        // Every existing price row starts out as obsolete; the second pass takes
                        // back each one that matches a current plan store.
                        Obso.Add(lotPrix);
                    }
                }

                foreach (TClassTable lotTaille in lesTailles.A_Afficher)
                {
                    foreach (TClassTable lotplanmagasin in _MetierLotPlan._LotPlan.GetTables("lotplanmagasin").A_Afficher)
                    {
                        string Clef = string.Format("{0}-{1}", lotTaille["no_libtaille"], lotplanmagasin["no_magasin"]);
                        if (lesPrix.ContainsKey(Clef) == false)
                        {
                            // A missing pair gets a new price row. no_magasin is set before
                            // _SetLotPrix because that method reads it. The row is then linked in
                            // memory to its lotplanmagasin row, and the lot's own article for this
                            // store and size is attached, which is where Stock and NewPv read
                            // from.
                            TClassTable lotprix = lotTaille.GetTables("lotprix").AddNewClassTable();
                            lotprix["no_magasin"] = lotplanmagasin["no_magasin"];
                            _SetLotPrix(ContexteMetier, lotprix, lotTaille);
                            lotprix.SetPointeurMemoire(lotplanmagasin, "no_lotplanmagasin");
                            TClassTable art = ModeleLot.GetCritMod().AddArticle(ContexteMetier, (long)lotplanmagasin["no_magasin"], (long)lotTaille["no_libtaille"]);
                            lotprix.GetTable("article").LienTClassTable(art);
                            lesPrix.Add(Clef, lotprix);
                        }
                        else
                        {
                            // An existing row matched to a plan store is no longer obsolete and
                            // only has its derived values refreshed.
                            Obso.Remove(lesPrix[Clef]);
                            TClassTable lotPrix = lesPrix[Clef];
                            _SetLotPrix(ContexteMetier, lotPrix, lotTaille);
                        }
                        Resultats.Add(new LotPrix(lesPrix[Clef], this));
                    }
                }
                // What is left matches a displayed size but no displayed plan store, so those rows
                // are deleted.
                foreach (TClassTable ts in Obso)
                {
                    ts.Delete();
                }
                return Resultats;
            }


            /// <summary>
            /// Scans the whole component collection rather than the displayed rows only, and
            /// compares on no_critmod.
            /// </summary>
            public bool IsLotComposantExist(long No_CritMod)
            {
                foreach (TClassTable ts in _Lot.GetTables("lotcomposant"))
                {
                    if ((long)ts["no_critmod"] == No_CritMod)
                    {
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Returns null and adds nothing while the lot row reports IsPrimaryKey. If a component
            /// with the same no_critmod already exists, a wrapper over it is returned and no second
            /// row is made. Otherwise the component model and its sizes are loaded, a row with qte
            /// 1 is added, and _SetGrilleUse links the component sizes to the lot sizes.
            /// </summary>
            public LotComposant AddLotComposant(ContexteMetier ContexteMetier, long No_CritMod, long? No_Grille_Taille)
            {
                if (_Lot.IsPrimaryKey)
                {
                    return null;
                }
                foreach (TClassTable ts in _Lot.GetTables("lotcomposant"))
                {
                    if ((long)ts["no_critmod"] == No_CritMod)
                    {
                        return new LotComposant(ts, this);
                    }
                }
                if (_Lot.IsPrimaryKey)
                {
                    return null;
                }
                // Sizes must be loaded before _SetGrilleUse, because that method walks
                // GetTaillesEncours on the component model.
                MetierModele MetierModele = MetierModele.LoadFromCritMod(ContexteMetier, No_CritMod, null);
                MetierModele.GetTailles(ContexteMetier, true, false, false);
                LotComposant Resultat = _AddLotComposant(No_CritMod, MetierModele);
                Resultat._SetGrilleUse();
                return Resultat;
            }


            /// <summary>
            /// A new component gets a default quantity of 1. Its model is put on the row through
            /// the wrapper, so later wrappers over the same row see it.
            /// </summary>
            private LotComposant _AddLotComposant(long no_critmod, MetierModele MetierModele)
            {
                TClassTable LotComposant = _Lot.GetTables("lotcomposant").AddNewClassTable();
                LotComposant["no_critmod"] = no_critmod;
                LotComposant["qte"] = 1;
                return new LotComposant(LotComposant, this) { ModeleComposant = MetierModele };
            }


            /// <summary>
            /// Created on first access and stored in the lot row under "diclottaille". It maps a
            /// size order (OrdreTaille) to its lottaille row, so every Lot wrapper over the same
            /// row shares one dictionary.
            /// </summary>
            internal Dictionary<int, TClassTable> _DicLotTaille
            {
                get
                {
                    if (_Lot["diclottaille"] == null)
                    {
                        _Lot["diclottaille"] = new Dictionary<int, RepMetier.TClassTable>();
                    }
                    return (Dictionary<int, RepMetier.TClassTable>)_Lot["diclottaille"];
                }
            }

            /// <summary>
            /// Does nothing while the lot row reports IsPrimaryKey. The existing lot size rows are
            /// kept only when the requested grid equals the model's current grid; otherwise they
            /// are all removed first. The dictionary is then rebuilt, creating rows for the grid
            /// sizes, and each component relinks its sizes. That relinking must come last because
            /// _SetGrilleUse reads _DicLotTaille.
            /// </summary>
            public void SetGrilleTaille(ContexteMetier ContexteMetier, long? No_GrilleTaille)
            {
                if (_Lot.IsPrimaryKey)
                {
                    return;
                }

                TClassTables lesLotTaille = _Lot.GetTables("lottaille");

                if (No_GrilleTaille != ModeleLot.GetModeleGrilleTaille())
                {
                    lesLotTaille.RemoveAll();
                    _DicLotTaille.Clear();
                }

                ModeleLot.SetModeleGrilleTaille(No_GrilleTaille);


                // The model sizes are reloaded after the grid change so that _CalCulDicLotTaille
                // and GetTaillesEncours see the new grid.
                ModeleLot.GetTailles(ContexteMetier, true, false, false);
                _CalCulDicLotTaille();
                foreach (LotComposant LotCompos in GetLotComposants())
                {
                    LotCompos._SetGrilleUse();
                }
            }

            /// <summary>
            /// Rebuilds the order-to-row dictionary from the existing lot size rows, then adds a
            /// row for each current model size whose order is still missing. For example, if the
            /// model has orders 1, 2 and 3 and rows exist for 1 and 3, only a row for order 2 is
            /// created. Two existing rows with the same order make Dictionary.Add throw.
            /// </summary>
            internal void _CalCulDicLotTaille()
            {
                _DicLotTaille.Clear();

                TClassTables lesLotTaille = _Lot.GetTables("lottaille");
                foreach (TClassTable aTaille in lesLotTaille)
                {
                    // GetTaille looks up the loaded model sizes, so the model's GetTailles must
                    // have been called before this method.
                    int Ordre = ModeleLot.GetTaille((long)aTaille["no_libtaille"]).OrdreTaille;
                    _DicLotTaille.Add(Ordre, aTaille);
                }
                foreach (MetierModele.Taille aModeleTaille in ModeleLot.GetTaillesEncours())
                {
                    if (_DicLotTaille.ContainsKey(aModeleTaille.OrdreTaille) == false)
                    {
                        TClassTable newTaille = lesLotTaille.AddNewClassTable();
                        newTaille["no_libtaille"] = aModeleTaille.No_LibTaille;
                        _DicLotTaille.Add(aModeleTaille.OrdreTaille, newTaille);
                    }
                }

                return;
            }
        }

        /// <summary>
        /// One component model of a lot. Its quantity multiplies stock and price, and its size rows
        /// map each lot size order to the component size used for it.
        /// </summary>
        public class LotComposant : MetierData
        {
            public LotComposant(TClassTable lotcomposant, Lot Lot) : base(lotcomposant)
            {
                _LotComposant = lotcomposant;
                _Lot = Lot;
            }

            internal TClassTable _LotComposant;
            internal Lot _Lot;

            public MetierModele ModeleComposant
            {
                get { return (MetierModele)_LotComposant["metiermodele"]; }
                internal set { _LotComposant["metiermodele"] = value; }
            }
            public int Qte
            {
                get { return (int)_LotComposant["qte"]; }
                set { _LotComposant["qte"] = value; }
            }
            public long No_Libtaille
            {
                get { return (long)_LotComposant["no_libtaille"]; }
                set { _LotComposant["no_libtaille"] = value; }
            }
            public long No_CritMod
            {
                get { return (long)_LotComposant["no_critmod"]; }
                set { _LotComposant["no_critmod"] = value; }
            }


            public List<LotComposantTaille> GetLotComposantsTailles()
            {
                List<LotComposantTaille> Resultats = new List<LotComposantTaille>();
                foreach (TClassTable Table in _LotComposant.GetTables("lotcomposanttaille"))
                {
                    Resultats.Add(new LotComposantTaille(Table, this));
                }
                return Resultats;
            }

            /// <summary>
            /// Returns the component size label and number at that order as a two-item array, or an
            /// empty label and null when the component model has no size there.
            /// </summary>
            public object[] GetTaille(int order)
            {
                MetierModele.Taille Taille = ModeleComposant.GetTailleOrder(order);
                if (Taille == null)
                {
                    return new object[] { "", null };
                }
                return new object[] { Taille.LibTaille, Taille.No_LibTaille };
            }

            /// <summary>
            /// Created on first access and stored in the component row. It is keyed by the lot's
            /// size order, not the component's, and maps to the lotcomposanttaille row, whose
            /// no_libtaille is the component size actually used.
            /// </summary>
            internal Dictionary<int, TClassTable> _DicLotComposantTaille
            {
                get
                {
                    if (_LotComposant["diclottaille"] == null)
                    {
                        _LotComposant["diclottaille"] = new Dictionary<int, TClassTable>();
                    }
                    return (Dictionary<int, TClassTable>)_LotComposant["diclottaille"];
                }
            }
            /// <summary>
            /// Skips everything when the lot model has no size grid. Otherwise all component size
            /// rows are discarded and rebuilt. Each current component size whose order also exists
            /// in the lot dictionary gets a row that points to that lot size row. For example, with
            /// lot orders 1–4 and component orders 2, 3 and 5, rows are made for 2 and 3 only.
            /// </summary>
            internal void _SetGrilleUse()
            {
                if (_Lot.ModeleLot.GetModeleGrilleTaille().HasValue == false)
                {
                    return;
                }

                TClassTables lesLotComposantTaille = _LotComposant.GetTables("lotcomposanttaille");
                lesLotComposantTaille.RemoveAll();
                _DicLotComposantTaille.Clear();

                // les tailles du composant
                foreach (MetierModele.Taille aTaille in ModeleComposant.GetTaillesEncours())
                {
                    if (_Lot._DicLotTaille.ContainsKey(aTaille.OrdreTaille))
                    {
                        TClassTable newTaille = lesLotComposantTaille.AddNewClassTable();
                        newTaille["no_libtaille"] = aTaille.No_LibTaille;
                        // The in-memory pointer links this row to the lot size row through
                        // no_lottaille, and _LoadModele later follows that link to rebuild the
                        // dictionary.
                        newTaille.SetPointeurMemoire(_Lot._DicLotTaille[aTaille.OrdreTaille], "no_lottaille");
                        _DicLotComposantTaille.Add(aTaille.OrdreTaille, newTaille);
                    }
                }
                return;
            }
            /// <summary>
            /// Sets or clears the component size used at a lot size order. For an order already
            /// mapped, null deletes the row and its entry, and any other value replaces
            /// no_libtaille. For an unmapped order, a row is created only if the lot has that order
            /// and a value is given; any other call changes nothing.
            /// </summary>
            public void SetTaille(int Order, long? No_LibTaille)
            {

                if (_DicLotComposantTaille.ContainsKey(Order))
                {
                    if (No_LibTaille == null)
                    {
                        _DicLotComposantTaille[Order].Delete();
                        _DicLotComposantTaille.Remove(Order);
                        return;
                    }
                    _DicLotComposantTaille[Order]["no_libtaille"] = No_LibTaille;
                    return;
                }
                else if (_Lot._DicLotTaille.ContainsKey(Order) && No_LibTaille != null)
                {

                    TClassTable newTaille = _LotComposant.GetTables("lotcomposanttaille").AddNewClassTable();
                    newTaille["no_libtaille"] = No_LibTaille;
                    newTaille.SetPointeurMemoire(_Lot._DicLotTaille[Order], "no_lottaille");
                    _DicLotComposantTaille.Add(Order, newTaille);
                    return;
                }
            }

            /// <summary>
            /// Used after reading from the database. It loads the component model and its sizes,
            /// then rebuilds the dictionary by following each component size row's no_lottaille to
            /// the lot's size row and keying it by that lot size's order. Rows whose lot size row
            /// is not found are skipped. The lot model sizes must already be loaded, as LoadLot
            /// does before calling this.
            /// </summary>
            internal MetierModele _LoadModele(ContexteMetier ContexteMetier)
            {
                ModeleComposant = MetierModele.LoadFromCritMod(ContexteMetier, No_CritMod, null);
                ModeleComposant.GetTailles(ContexteMetier, true, false, false);
                _DicLotComposantTaille.Clear();
                TClassTables lesCompoTaille = _LotComposant.GetTables("lotcomposanttaille");
                TClassTables lesLotTaille = _Lot._Lot.GetTables("lottaille");
                foreach (TClassTable Taille in lesCompoTaille)
                {
                    MetierModele.Taille taille = ModeleComposant.GetTaille((long)Taille["no_libtaille"]);
                    long No_LotTaille = (long)Taille["no_lottaille"];
                    TClassTable lotTaille = lesLotTaille.GetNo(No_LotTaille);
                    if (lotTaille == null)
                        continue;
                    MetierModele.Taille LotModeleTaille = _Lot.ModeleLot.GetTaille((long)lotTaille["no_libtaille"]);
                    _DicLotComposantTaille.Add(LotModeleTaille.OrdreTaille, Taille);
                }
                return ModeleComposant;
            }
        }
        /// <summary>
        /// Wraps a component size row together with its owning component; it exposes no data of its
        /// own.
        /// </summary>
        public class LotComposantTaille : MetierData
        {
            public LotComposantTaille(TClassTable LotComposantTaille, LotComposant LotComposant) : base(LotComposantTaille)
            {
                _LotComposantTaille = LotComposantTaille;
                _LotComposant = LotComposant;
            }

            internal TClassTable _LotComposantTaille;
            internal LotComposant _LotComposant;

        }
        /// <summary>
        /// Price and quantity view for one lot size in one store. NewQte, NewPv and P100 are stored
        /// on the row itself, and the Calcul methods read the (component, article) list set by
        /// _SetLotPrix.
        /// </summary>
        public class LotPrix : MetierData
        {
            internal LotPrix(TClassTable lotprix, Lot Lot) : base(lotprix)
            {
                _LotPrix = lotprix;
                _Lot = Lot;
            }
            internal TClassTable _LotPrix;
            private Lot _Lot;

            public bool Autoriser
            {
                get { return (bool)_LotPrix["autoriser"]; }
                set { _LotPrix["autoriser"] = value; }
            }
            public decimal PV
            {
                get { return (decimal)_LotPrix["pv"]; }
                set { _LotPrix["pv"] = value; }
            }
            public long No_Article
            {
                get { return (long)_LotPrix["no_article"]; }
                set { _LotPrix["no_article"] = value; }
            }
            /// <summary>
            /// Comes from the lot's own article row for this store and size; it is 0 when that row
            /// or its stock value is absent.
            /// </summary>
            public int Stock
            {
                get
                {
                    TClassTable article = _LotPrix.GetTable("article");
                    if (article != null && article["stock"] != null)
                    {
                        return (int)_LotPrix.GetTable("article")["stock"];
                    }
                    return 0;
                }
            }
            public MetierLotPlan.Lot Lot
            {
                get { return _Lot; }
            }
            public Magasins.Magasin Magasin
            {
                get { return (Magasins.Magasin)_LotPrix["magasin"]; }
            }
            public MetierModele.Taille Taille
            {
                get { return (MetierModele.Taille)_LotPrix["taille"]; }
            }

            /// <summary>
            /// Comprends les qtes envoyées en stock et les qtes reçues en stock, se référer à QteReception au fonctionnement que la sauvegarde
            /// </summary>
            public int NewQte
            {
                // With no value stored, NewQte equals Stock, so QteReception is 0 and the save
                // step creates no movement for this row.
                get { return _LotPrix["newqte"] == null ? Stock : (int)_LotPrix["newqte"]; }
                // The stored value is clamped after assignment. Anything above CalculQteStock
                // becomes that maximum, and a negative value beyond the current stock becomes
                // minus the stock. For example, with Stock 5 and a maximum of 3, setting 10 stores
                // 3 and setting -8 stores -5.
                set
                {
                    _LotPrix["newqte"] = value;
                    int max = CalculQteStock();
                    if (NewQte > max)
                    {
                        _LotPrix["newqte"] = max;
                        return;
                    }
                    if (NewQte < 0 && -NewQte > Stock)
                    {
                        _LotPrix["newqte"] = -Stock;
                    }
                }
            }

            /// <summary>
            /// The number of lots to receive (positive) or send back (negative). With Stock 2 and
            /// NewQte 5 it is 3, and saving uses it as the detail quantity.
            /// </summary>
            internal int QteReception
            {
                get { return NewQte - Stock; }
            }

            /// <summary>
            /// Computed on first read and then kept on the row. When the lot article has a stock
            /// value, the start value is that article's pva, or pvaht for a store with enpvht. P100
            /// is then set to 1 − newpv / component price total; for example 18 against 20 gives
            /// 0.10, and a zero total gives 0. Without such an article both are 0. The setter does
            /// not recompute P100.
            /// </summary>
            public decimal NewPv
            {
                get
                {
                    if (_LotPrix["newpv"] == null)
                    {
                        TClassTable article = _LotPrix.GetTable("article");
                        if (article != null && article["stock"] != null)
                        {
                            string Fieldpv = "pva";
                            Magasins.Magasin mag = _Lot._MetierLotPlan._Magasins.GetMagasin((long)_LotPrix["no_magasin"]);
                            if (mag.enpvht) Fieldpv = "pvaht";
                            _LotPrix["newpv"] = article[Fieldpv];
                            decimal pvproduit = CalculQtePV();
                            if (pvproduit != 0 && _LotPrix["newpv"] != null)
                            { 
                               _LotPrix["p100"] = 1 - (decimal)_LotPrix["newpv"] / pvproduit;
                            }
                            else
                            {
                                _LotPrix["p100"] = 0m;
                            }
                        }
                        else
                        {
                            _LotPrix["newpv"] = 0m;
                            _LotPrix["p100"] = 0m;
                        }
                    }
                    return (decimal)_LotPrix["newpv"];
                }
                set { _LotPrix["newpv"] = value; }
            }
            /// <summary>
            /// Reads 0 when no value has been stored yet, and is written independently of NewPv.
            /// </summary>
            public decimal P100
            {
                get
                {
                    if (_LotPrix["p100"] == null)
                    {
                        return 0;
                    }
                    return (decimal)_LotPrix["p100"];
                }
                set
                {
                    _LotPrix["p100"] = value;
                }
            }
            /// <summary>
            /// Returns how many lots the component stock can build. For Lot.Qte above 1, the first
            /// article that reports IsPrimaryKey with positive stock is divided by Lot.Qte, so
            /// stock 7 with Qte 3 gives 2. Otherwise the result is the smallest stock ÷ component
            /// qte over all components, skipping qte 0; for A with stock 10 and qte 2 and B with
            /// stock 3 and qte 1, it gives 3. Any article without IsPrimaryKey, or an empty list,
            /// gives 0.
            /// </summary>
            public int CalculQteStock()
            {
                List<KeyValuePair<LotComposant, TClassTable>> Art = (List<KeyValuePair<LotComposant, TClassTable>>)_LotPrix["lotarticle"];
                if (Lot.Qte > 1)
                {
                    foreach (KeyValuePair<LotComposant, TClassTable> ART in Art)
                    {
                        if (ART.Value.IsPrimaryKey && (int)ART.Value["stock"] > 0)
                        {
                            return (int)ART.Value["stock"] / Lot.Qte;
                        }
                    }
                    return 0;
                }
                else
                {
                    int max = int.MaxValue;
                    foreach (KeyValuePair<LotComposant, TClassTable> ART in Art)
                    {
                        if (ART.Key.Qte == 0)
                            continue;
                        if (ART.Value.IsPrimaryKey)
                        {
                            int stock = ((int)ART.Value["stock"]) / ART.Key.Qte;
                            if (max >stock)
                            {
                                max = stock;
                            }
                            continue;
                        }
                        max = 0;
                        break;
                    }
                    if (max != int.MaxValue && max > 0)
                    {
                        return max;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Returns the component price total matching one lot, using pvaht for stores with
            /// enpvht and pva otherwise. For Lot.Qte above 1, it is the first article with
            /// IsPrimaryKey times Lot.Qte. Otherwise it is the sum of price × component qte, such
            /// as 4.00×2 + 5.00×1 = 13.00, and it drops to 0 as soon as one article lacks
            /// IsPrimaryKey.
            /// </summary>
            public decimal CalculQtePV()
            {
                List<KeyValuePair<LotComposant, TClassTable>> Art = (List<KeyValuePair<LotComposant, TClassTable>>)_LotPrix["lotarticle"];
                string Fieldpv = "pva";
                Magasins.Magasin mag = _Lot._MetierLotPlan._Magasins.GetMagasin((long)_LotPrix["no_magasin"]);
                if (mag.enpvht) Fieldpv = "pvaht";
                if (Lot.Qte > 1)
                {
                    foreach (KeyValuePair<LotComposant, TClassTable> ART in Art)
                    {
                        if (ART.Value.IsPrimaryKey)
                        {
                            return (decimal)ART.Value[Fieldpv] * Lot.Qte;
                        }
                    }
                    return 0;
                }
                else
                {
                    decimal pv = 0;
                    foreach (KeyValuePair<LotComposant, TClassTable> ART in Art)
                    {
                        if (ART.Value.IsPrimaryKey)
                        {
                            pv += (decimal)ART.Value[Fieldpv] * ART.Key.Qte;
                            continue;
                        }
                        pv = 0;
                        break;
                    }
                    return pv;
                }
            }

            /// <summary>
            /// Same rules as CalculQtePV but on the pamp field, without store dependence; the save
            /// step uses it as the detail purchase price.
            /// </summary>
            public decimal CalculQtePamp()
            {
                List<KeyValuePair<LotComposant, TClassTable>> Art = (List<KeyValuePair<LotComposant, TClassTable>>)_LotPrix["lotarticle"];
                string Fieldpamp = "pamp";
                if (Lot.Qte > 1)
                {
                    foreach (KeyValuePair<LotComposant, TClassTable> ART in Art)
                    {
                        if (ART.Value.IsPrimaryKey)
                        {
                            return (decimal)ART.Value[Fieldpamp] * Lot.Qte;
                        }
                    }
                    return 0;
                }
                else
                {
                    decimal pamp = 0;
                    foreach (KeyValuePair<LotComposant, TClassTable> ART in Art)
                    {
                        if (ART.Value.IsPrimaryKey)
                        {
                            pamp += (decimal)ART.Value[Fieldpamp] * ART.Key.Qte;
                            continue;
                        }
                        pamp = 0;
                        break;
                    }
                    return pamp;
                }
            }
        }
        #endregion

        #region prop MetierLotPlan
        /// <summary>
        /// The reception movement that holds the stock transfer. Init sets it, either by loading
        /// the plan's movement or by creating a new one.
        /// </summary>
        public MetierEntrer MetierEntrer
        {
            get;
            internal set;
        }
        /// <summary>
        /// Gates the save-time movement creation: true when the plan holds at least one lot row.
        /// </summary>
        public bool IsLotExist
        {
            get
            {
                return ((TClassTable)_LotPlan.GetTables("lot")).Count > 0;
            }
        }

        /// <summary>
        /// Wraps every lot row. The returned wrappers carry a model only for rows prepared by
        /// LoadLot or AddOneLot.
        /// </summary>
        public List<Lot> GetLots()
        {
            List<Lot> resultats = new List<Lot>();
            foreach (TClassTable Data in _LotPlan.GetTables("lot"))
            {
                resultats.Add(new Lot(Data, this));
            }
            return resultats;
        }

        #endregion
        #region fonction MetierLotPlan

        /// <summary>
        /// Returns a lot made of Qte units of one model, or null when Qte is 1 or less. An existing
        /// lot in this plan with that quantity and that component is reloaded. Otherwise a model
        /// with code "&lt;source code&gt;x&lt;Qte&gt;" (for example "ABCx6") is loaded, or created
        /// as a copy of the source model. A new critmod is added to it, and a new lot is built with
        /// the source critmod as its only component.
        /// </summary>
        public Lot LoadOrCreatCritmodToLotQte(ContexteMetier ContexteMetier, long No_CritMod, int Qte)
        {
            if (Qte <= 1)
            {
                return null;
            }

            // Falls back to plan number 0 when the plan has no number yet. The component number
            // and quantity are numbers concatenated into the SQL text.
            long? IsData = (long?)ContexteMetier.SQLReader("SELECT lot.no_critmod FROM lot LEFT JOIN lotcomposant USING(no_lot) WHERE lot.no_lotplan = " + (GetLotPlanNoLotPlan() ?? 0) + " and lot.qte = " + Qte + " and  lotcomposant.no_critmod = " + No_CritMod);
            if (IsData != null)
            {
                return LoadLot(ContexteMetier, "lot.no_critmod = " + IsData + " and lot.no_lotplan = " + (GetLotPlanNoLotPlan() ?? 0));
            }

            MetierModele m = norteRo.Metier.Mouvement.MetierModele.LoadFromCritMod(ContexteMetier, No_CritMod, null);
            string CodeModele = m.GetModeleCode_Modele() + "x" + Qte;
            MetierModele MetierModele = null;
            // The model code is quoted as an SQL literal, with single quotes doubled.
            if(ContexteMetier.SQLReader("SELECT no_modele FROM modele WHERE code_modele = '" + CodeModele.Replace("'", "''") + "'") == null)
            {
                MetierModele = new MetierModele();
                MetierModele.SetModeleCode_Modele(CodeModele);
                MetierModele.SetModeleCategorie(1, m.GetModeleNoCategorie(1), "");
                MetierModele.SetModeleCategorie(2, m.GetModeleNoCategorie(2), "");
                MetierModele.SetModeleCategorie(3, m.GetModeleNoCategorie(3), "");
                MetierModele.SetModeleCategorie(4, m.GetModeleNoCategorie(4), "");
                MetierModele.SetModeleSous_Famille(m.GetModeleSous_Famille());
                MetierModele.SetModeleMarque(m.GetModeleMarque());
                MetierModele.SetModeleEtiquette(m.GetModeleEtiquette());
                MetierModele.SetModeleLibelle(m.GetModeleLibelle());
                MetierModele.SetModeleGroupeTaxe(m.GetModeleGroupeTaxe());
                MetierModele.SetModeleGrilleTaille(m.GetModeleGrilleTaille());
                // The eco-tax is per lot, so it is the source value times Qte; for example 0.10
                // with Qte 6 gives 0.60.
                MetierModele.SetModeleEcoTaxe(m.GetModeleEcoTaxe() * Qte);
                MetierModele.SetModeleLibelle(m.GetModeleLibelle());
                MetierModele.SetModelePays(m.GetModelePays());
                MetierModele.SetModeleCodeDouane(m.GetModeleCodeDouane());
                MetierModele.SetModeleUnite(m.GetModeleUnite());
                MetierModele.SetModeleTailleEnAchat(m.GetModeleTailleEnAchat(m.GetModeleUnite(), null), m.GetModeleUnite(), null);
                MetierModele.SetModeleTailleEnVente(m.GetModeleTailleEnVente(m.GetModeleUnite(), null), m.GetModeleUnite(), null);
            }
            else
            {
                MetierModele = MetierModele.LoadFromModeleOnly(ContexteMetier, CodeModele);
            }
            // The new critmod copies the source critmod's levels, season, collection and label,
            // and is set to differential prices.
            MetierModele.AddCritMod();
            MetierModele.CritMod MetierCritMod = m.GetCritMod();
            MetierModele.CritMod NewMetierCritMod = MetierModele.GetCritMod();
            NewMetierCritMod.SetNiveau(1, MetierCritMod.No_Niveau1);
            NewMetierCritMod.SetNiveau(2, MetierCritMod.No_Niveau2);
            NewMetierCritMod.SetNiveau(3, MetierCritMod.No_Niveau3);
            NewMetierCritMod.SetNiveau(4, MetierCritMod.No_Niveau4);
            NewMetierCritMod.SetSaison(MetierCritMod.No_Saison);
            NewMetierCritMod.SetCollection(MetierCritMod.No_Collection);
            NewMetierCritMod.SetLibelle(MetierCritMod.Libelle);
            NewMetierCritMod.SetPrixDif(true);
            // AddOneLot clears every lot and promotion group before adding this one.
            Lot CreateLot = AddOneLot(MetierModele);
            // The component is added before SetGrilleTaille because that call relinks the sizes of
            // every existing component. At this point the lot size dictionary is still empty, so
            // _SetGrilleUse creates no component size rows yet.
            CreateLot.AddLotComposant(ContexteMetier, No_CritMod, null);
            CreateLot.Qte = Qte;
            // The grid equals the one copied onto the model above, so no lot size rows are
            // removed: the dictionary is built, lot size rows are added for the grid sizes, and
            // the component sizes are linked.
            CreateLot.SetGrilleTaille(ContexteMetier, m.GetModeleGrilleTaille());
            return CreateLot;
        }


        /// <summary>
        /// Loads the lot whose own critmod matches, restricted to this plan (number 0 if the plan
        /// is unsaved).
        /// </summary>
        public Lot LoadLotCritmod(ContexteMetier ContexteMetier, long No_CritMod)
        {
            return LoadLot(ContexteMetier, "lot.no_critmod = " + No_CritMod + " and lot.no_lotplan = " + (GetLotPlanNoLotPlan() ?? 0));
        }

        public Lot LoadLot(ContexteMetier ContexteMetier, long No_Lot)
        {
            return LoadLot(ContexteMetier, "lot.no_lot = " + No_Lot + " and lot.no_lotplan = " + (GetLotPlanNoLotPlan() ?? 0));
        }

        /// <summary>
        /// Replaces the lots and promotion groups with the rows matching the condition. Reading is
        /// allowed only for the duration of the read. Only the first row is prepared and returned,
        /// or null when none match. The steps run in this order because each uses the previous one:
        /// lot model and sizes, component models, lot size dictionary, then price rows.
        /// </summary>
        private Lot LoadLot(ContexteMetier ContexteMetier, string chaine)
        {
            _LotPlan.GetTables("promogroup").RemoveAll();
            TClassTables lesLot = _LotPlan.GetTables("lot");
            lesLot.TypeRW = RepCommon.TypeRW.Read | RepCommon.TypeRW.Write;
            lesLot.RemoveAll();
            lesLot.Read(ContexteMetier, new ChampWhere("lot", chaine));
            lesLot.TypeRW = RepCommon.TypeRW.Write;
            foreach (TClassTable Data in lesLot)
            {
                Lot Resultat = new Lot(Data, this);
                Resultat.ModeleLot = MetierModele.LoadFromCritMod(ContexteMetier, Resultat.No_CritMod, null);
                Resultat.ModeleLot.GetTailles(ContexteMetier, true, false, false);
                // A component model is loaded once per distinct critmod, and later components with
                // the same critmod reuse it.
                Dictionary<long, MetierModele> dicM = new Dictionary<long, MetierModele>();
                foreach (LotComposant compo in Resultat.GetLotComposants())
                {
                    if (dicM.ContainsKey(compo.No_CritMod) == false)
                    {
                        dicM.Add(compo.No_CritMod, compo._LoadModele(ContexteMetier));
                    }
                    compo.ModeleComposant = dicM[compo.No_CritMod];
                }
                Resultat._CalCulDicLotTaille();
                Resultat._IntLotPrix(ContexteMetier);
                // For a movement that already exists, each price row whose store has exactly one
                // line for this lot critmod gets NewQte = detail quantity + stock. This restores
                // the quantity entered earlier, still clamped by the NewQte setter.
                if (MetierEntrer.IsCreation() == false)
                {
                    MetierEntrer.LoadLigneCritmod(ContexteMetier, Resultat.No_CritMod);
                    foreach (LotPrix LPxe in Resultat.GetLotPrix(ContexteMetier))
                    {
                        List<MetierEntrer.Ligne> Ligne = MetierEntrer.GetLignes(LPxe.Magasin.No_Magasin, Resultat.No_CritMod);
                        if (Ligne.Count == 1)
                        {
                            MetierEntrer.Detail Det = (MetierEntrer.Detail)Ligne[0].AddDetail(ContexteMetier, null, LPxe.Taille.No_LibTaille, null);
                            LPxe.NewQte = Det.Qte + LPxe.Stock;
                        }
                    }
                }

                return Resultat;
            }
            return null;
        }
        public void RemoveAll()
        {
            _LotPlan.GetTables("lot").RemoveAll();
            _LotPlan.GetTables("promogroup").RemoveAll();
        }

        /// <summary>
        /// Clears all lots and promotion groups, then adds one lot row. With no model given, a new
        /// model with a new critmod is used. The lot's no_critmod is linked in memory to that
        /// critmod row, and the critmod is set to differential prices.
        /// </summary>
        private Lot AddOneLot(MetierModele MetierModele)
        {
            TClassTables LotTables = _LotPlan.GetTables("lot");
            LotTables.RemoveAll();
            _LotPlan.GetTables("promogroup").RemoveAll();
            TClassTable Data = LotTables.AddNewClassTable();
            Lot Resultat = new Lot(Data, this);
            if (MetierModele == null)
            {
                Resultat.ModeleLot = new MetierModele();
                Resultat.ModeleLot.AddCritMod();
            }
            else
            {
                Resultat.ModeleLot = MetierModele;
            }
            Data.SetPointeurMemoire(Resultat.ModeleLot.GetCritMod()._CritMod, "no_critmod");
            Resultat.ModeleLot.GetCritMod().SetPrixDif(true);
            return Resultat;
        }
        public Lot AddOneLot()
        {
            return AddOneLot(null);
        }

        #region Load Create Init MetierLotPlan

        /// <summary>
        /// Load triggers the EvApresLoad handler, which runs Init.
        /// </summary>
        public static MetierLotPlan LoadLotPlan(ContexteMetier ContexteMetier, long No_LotPlan)
        {
            MetierLotPlan Resultat = new MetierLotPlan(ContexteMetier);
            Resultat.Load(ContexteMetier, new ChampWhere("lotplan", "lotplan.no_lotplan = " + No_LotPlan));
            return Resultat;
        }
        /// <summary>
        /// A new plan has no event to run Init, so it is called directly.
        /// </summary>
        public static MetierLotPlan CreateLotPlan(ContexteMetier ContexteMetier)
        {
            MetierLotPlan Resultat = new MetierLotPlan(ContexteMetier);
            Resultat.Init(ContexteMetier);
            return Resultat;
        }

        internal MetierLotPlan(RepGestionBase.ContexteMetier ContexteMetier) : this()
        {
        }

        /// <summary>
        /// An existing movement referenced by no_entmvt is kept only when its flag is below Delete.
        /// Otherwise a new reception is created with the lot plan movement type, a translated
        /// label, today's date and create, modify and delete flags. The store list loaded here is
        /// what price rows use to resolve stores.
        /// </summary>
        internal void Init(RepGestionBase.ContexteMetier ContexteMetier)
        {
            if (_LotPlan["no_entmvt"] != null)
            {
                MetierEntrer Rec = MetierEntrer.LoadReceptionMultiEnt(ContexteMetier, (long)_LotPlan["no_entmvt"]);
                if(Rec.GetAllFlagMaj() < RepCommon.OpMaj.Delete)
                {
                    MetierEntrer = Rec;
                }
            }
            if (MetierEntrer == null)
            {
                MetierEntrer = MetierEntrer.CreateReception(ContexteMetier);
                MetierEntrer.SetAllFlagType(TypeMvt.LotPlanEntrer);
                MetierEntrer.SetAllLibelle(LoadPack.Translate("Transfert du stock des modèles dans les lots"));
                MetierEntrer.SetAllDateEnt(DateTime.Now.Date);
                MetierEntrer.SetAllFlagMaj(RepCommon.OpMaj.Create | RepCommon.OpMaj.Modif | RepCommon.OpMaj.Delete);
            }
            _Magasins = Magasins.LoadMagasins(ContexteMetier);

        }

        /// <summary>
        /// Creates the root lotplan row whose schema, from Ref_LotPlan, builds the child
        /// collections.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _LotPlan = new TClassTable(Parent, new Ref_LotPlan(), ContexteCMetier);
            return new TClassTable[] { _LotPlan };
        }

        #endregion

        #region Variables
        private TClassTable _LotPlan;
        private Magasins _Magasins;
        #endregion

        /// <summary>
        /// Schema of a plan row: on construction it adds the store link, lot and promotion group
        /// collections, the last two write-only until a load widens them.
        /// </summary>
        private class Ref_LotPlan : TRefTable
        {
            public Ref_LotPlan() : base("lotplan")
            {
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {

                    new TClassTables(e.Parent, new Ref_LotPlanMagasin());
                    new TClassTables(e.Parent, new Ref_Lot(RepCommon.TypeRW.Write));
                    new TClassTables(e.Parent, new Ref_PromoGroup(RepCommon.TypeRW.Write));
                };
            }
            /// <summary>
            /// Each store link row gets a magasin child row, which GetMagasins reads for
            /// quarantaine.
            /// </summary>
            private class Ref_LotPlanMagasin : TRefTable
            {
                public Ref_LotPlanMagasin() : base("lotplanmagasin")
                {
                    TypeInsWrite = RepMetier.TypeInsWrite.Lecture;
                    EvConstruction += delegate (System.Object sender, EventArgsConstruction e)
                    {
                        new TClassTable(e.Parent, new Ref_Magasin());
                        e.Parent.SetLecture("quarantaine", 0);
                    };
                }
            }
            /// <summary>
            /// Each new lot row gets size and component collections and a default qte of 1, so
            /// CalculQteStock and CalculQtePV take the per-component branch unless Qte is raised.
            /// </summary>
            private class Ref_Lot : TRefTable
            {

                public Ref_Lot(RepCommon.TypeRW TypeRW) : base("lot", TypeRW)
                {
                    EvConstruction += delegate (object sender, EventArgsConstruction e)
                    {
                        new TClassTables(e.Parent, new Ref_LotTaille());
                        new TClassTables(e.Parent, new Ref_LotComposant());
                        e.Parent["qte"] = 1;
                    };
                }
            }

            /// <summary>
            /// Each price row gets an article child, where Stock and NewPv read the lot article's
            /// stock and prices.
            /// </summary>
            private class Ref_LotPrix : TRefTable
            {
                public Ref_LotPrix() : base("lotprix")
                {
                    EvConstruction += delegate (object sender, EventArgsConstruction e)
                    {
                        new TClassTable(e.Parent, new MetierModele.Ref_Article());
                    };
                }
            }

            private class Ref_LotTaille : TRefTable
            {
                public Ref_LotTaille() : base("lottaille")
                {
                    EvConstruction += delegate (object sender, EventArgsConstruction e)
                    {
                        new TClassTables(e.Parent, new Ref_LotPrix());

                    };
                }
            }

            private class Ref_LotComposant : TRefTable
            {
                public Ref_LotComposant() : base("lotcomposant")
                {
                    EvConstruction += delegate (object sender, EventArgsConstruction e)
                    {

                        new TClassTables(e.Parent, new Ref_LotComposantTaille());
                    };
                }
            }

            private class Ref_LotComposantTaille : TRefTable
            {
                public Ref_LotComposantTaille() : base("lotcomposanttaille")
                {
                    EvConstruction += delegate (object sender, EventArgsConstruction e)
                    {

                    };
                }
            }
            /// <summary>
            /// Store rows are read-only and expose only no_magasin and quarantaine; every other
            /// field is set to no access.
            /// </summary>
            private class Ref_Magasin : TRefTable
            {
                public Ref_Magasin() : base("magasin")
                {
                    TypeRW = TypeRW.Read;
                    EvConstruction += delegate (System.Object sender, EventArgsConstruction e)
                    {
                        e.Parent.Comportement.ForceAll(TypeRW.NoAccess);
                        e.Parent.Comportement.Force(TypeRW.Read, "no_magasin", "quarantaine");
                        e.Parent.SetLecture("quarantaine", 0);
                    };
                }
            }

            /// <summary>
            /// Defaults for a new promotion group; pourcentage is stored as a fraction, which the
            /// Pourcentage property scales by 100.
            /// </summary>
            private class Ref_PromoGroup : TRefTable
            {
                public Ref_PromoGroup(RepCommon.TypeRW TypeRW) : base("promogroup", TypeRW)
                {
                    EvConstruction += delegate (object sender, EventArgsConstruction e)
                    {
                        new TClassTables(e.Parent, new Ref_PromoUnite());
                        e.Parent["vterfs"] = true;
                        e.Parent["solde"] = false;
                        e.Parent["isnonlimite"] = false;
                        e.Parent["libelle"] = "";
                        e.Parent["pourcentage"] = 0.00m;
                        e.Parent["isfixe"] = false;
                        e.Parent["pvfixe"] = 0.00m;
                        e.Parent["isdernier"] = false;
                        e.Parent["isroundeuro"] = false;
                    };
                }
            }
            /// <summary>
            /// A new promotion unit starts with quantity 0.
            /// </summary>
            private class Ref_PromoUnite : TRefTable
            {
                public Ref_PromoUnite() : base("promounite")
                {
                    EvConstruction += delegate (object sender, EventArgsConstruction e)
                    {
                        e.Parent["qte"] = 0;
                        e.Parent.SetLecture("quarantaine", 0);
                    };
                }
            }
        }

        /// <summary>
        /// Clears all lots and promotion groups, then creates one group that already holds one
        /// unit.
        /// </summary>
        public PromoGroup AddPromoGroup()
        {
            _LotPlan.GetTables("lot").RemoveAll();
            _LotPlan.GetTables("promogroup").RemoveAll();
            PromoGroup Resultat = new PromoGroup(_LotPlan.GetTables("promogroup").AddNewClassTable());
            Resultat.AddPromoUnite();
            return Resultat;
        }
        /// <summary>
        /// Clears the lots and reads the group with that number within this plan, with reading
        /// allowed only for the duration of the read. It returns a wrapper over the first row, or
        /// null.
        /// </summary>
        public PromoGroup LoadPromoGroup(ContexteMetier ContexteMetier, long No_PromoGroup)
        {
            _LotPlan.GetTables("lot").RemoveAll();
            TClassTables lesPromo = _LotPlan.GetTables("promogroup");
            lesPromo.TypeRW = RepCommon.TypeRW.Read | RepCommon.TypeRW.Write;
            lesPromo.RemoveAll();

            lesPromo.Read(ContexteMetier, new ChampWhere("promogroup", "promogroup.no_promogroup = " + No_PromoGroup + " and promogroup.no_lotplan = " + GetLotPlanNoLotPlan()));
            lesPromo.TypeRW = RepCommon.TypeRW.Write;
            foreach (TClassTable Data in lesPromo)
            {
                return new PromoGroup(Data);
            }
            return null;
        }
        #region get set Lot

        public long? GetLotPlanNoLotPlan()
        {
            return (long?)_LotPlan["no_lotplan"];
        }

        public string GetLotPlanLibelle()
        {
            return (string)_LotPlan["libelle"];
        }
        /// <summary>
        /// The label is stored in lower case; a null label throws at ToLower.
        /// </summary>
        public void SetLotPlanLibelle(string Libelle)
        {
            _LotPlan["libelle"] = Libelle.ToLower();
        }

        public DateTime? GetLotPlanDateDebut()
        {
            return (DateTime?)_LotPlan["datedebut"];
        }
        public void SetLotPlanDateDebut(DateTime? DateDebut)
        {
            _LotPlan["datedebut"] = DateDebut;
        }

        public DateTime? GetLotPlanDateFin()
        {
            return (DateTime?)_LotPlan["datefin"];
        }
        public void SetLotPlanDateFin(DateTime? DateFint)
        {
            _LotPlan["datefin"] = DateFint;
        }


        /// <summary>
        /// Returns the numbers of displayed stores whose store and link quarantaine both equal
        /// Read. As a side effect, every other displayed link is deleted, so calling it also prunes
        /// the plan's stores.
        /// </summary>
        public List<long> GetMagasins()
        {
            List<long> r = new List<long>();
            foreach (TClassTable t in _LotPlan.GetTables("lotplanmagasin").A_Afficher)
            {
                if ((RepCommon.TypeQuarantaine)t.GetTable("magasin")["quarantaine"] == RepCommon.TypeQuarantaine.Read && (RepCommon.TypeQuarantaine)t["quarantaine"] == RepCommon.TypeQuarantaine.Read)
                    r.Add((long)t["no_magasin"]);
                else t.Delete();
            }
            return r;
        }

        /// <summary>
        /// Searches all links, not only displayed ones. A link already present for that store is
        /// restored with its MagicNumber instead of being duplicated; only when none exists is a
        /// new link added.
        /// </summary>
        public void AddMagasin(long No_Magasin)
        {
            bool Exist = false;
            foreach (TClassTable t in _LotPlan.GetTables("lotplanmagasin"))
            {
                if ((long)t["no_magasin"] == No_Magasin)
                {
                    t.Restore(t.MagicNumber);
                    Exist = true;
                    break;
                }

            }
            if (Exist == false)
            {
                _LotPlan.GetTables("lotplanmagasin").AddNewClassTable()["no_magasin"] = No_Magasin;
            }
        }

        /// <summary>
        /// Deletes the first link found for that store, if any.
        /// </summary>
        public void RemoveMagasin(long No_Magasin)
        {
            foreach (TClassTable t in _LotPlan.GetTables("lotplanmagasin"))
            {
                if ((long)t["no_magasin"] == No_Magasin)
                {
                    t.Delete();
                    break;
                }
            }
        }

        /// <summary>
        /// Makes the plan's stores match the given list. For example, with current stores {1, 2}
        /// and a target of {2, 3}, store 3 is added and store 1 removed. The GetMagasins call first
        /// deletes links that fail its quarantaine check.
        /// </summary>
        public void SetAllMagasin(List<long> no_magasins)
        {
            List<long> ls = GetMagasins();
            foreach (long No_Magasin in no_magasins)
            {
                if (ls.Contains(No_Magasin) == false)
                {
                    AddMagasin(No_Magasin);
                }
            }
            foreach(long No_Magasin in ls)
            {
                if (no_magasins.Contains(No_Magasin) == false)
                {
                    RemoveMagasin(No_Magasin);
                }
            }
        }

        #endregion

        #region delegate MetierLotPlan
        /// <summary>
        /// Wires the load and save events. The local flag sauve is shared by the two save handlers:
        /// the first sets it when a movement is saved, and the second reads it and then resets it
        /// on every save.
        /// </summary>
        private MetierLotPlan() : base()
        {
            EvApresLoad += delegate (object sender, ContexteMetierForLoadEventArgs e)
            {
                Init(e.ContexteMetier);
            };
            bool sauve = false;

            // Runs only when lots exist. Every active plan store gets a movement header. Each lot
            // model is saved as a stock article before its prices are built. A lot gets movement
            // details if any price row has a nonzero QteReception, or if the movement already
            // holds a line for the lot model that reports IsPrimaryKey.
            EvAvantSauvegardeBlock += delegate (object sender, ContexteMetierNoReturnsEnTransactionEventArgs e)
            {
                // si ya un lot lors de la sauvegarde de lot plan on créer un seul mouvement combiné pour tout les magasins existant dans le lotplan
                if (IsLotExist == true)
                {
                    List<long> lsMag = GetMagasins();

                    foreach (long noMag in lsMag)
                    {
                        MetierEntrer.AddEntete(noMag);
                    }

                    foreach (Lot lot in GetLots())
                    {
                        // stockage du modele de lot en tant qu'article
                        lot.ModeleLot.SetModeleTypeModeles(TypeModeles.StockArticle);
                        lot.ModeleLot.Sauvegarde(e.ContexteMetier, false);

                        // GetLotPrix also deletes price rows for stores that left the plan.
                        List<LotPrix> Prix = lot.GetLotPrix(e.ContexteMetier);

                        // verification de la nécessité de créer des mouvements
                        int QteActif = 0;
                        foreach (LotPrix lpx in Prix)
                        {
                            if (lpx.QteReception != 0)
                            {
                                QteActif++;
                                continue;
                            }
                        }
                        // AddLigne makes sure each store has a line for the lot model, which the
                        // GetLignes(...)[0] lookup below relies on.
                        foreach (MetierEntrer.Ligne Ligne in MetierEntrer.AddLigne(e.ContexteMetier, lot.ModeleLot))
                        {
                            if (Ligne.IsPrimaryKey)
                            {
                                QteActif++;
                                break;
                            }
                        }

                        //forcement MetierModele n'est pas partager
                        // forcement pas d'article composé dans le lot puisque pas de tailles partagés donc pas besoin de sauvegarder avant.

                        // créer le bon de reception
                        if (QteActif > 0)
                        {
                            // insertion des donnée dans le mouvement

                            bool data = false;
                            // Every price row writes its detail: the reception quantity, the new
                            // price and the component cost. A detail counts as data if its
                            // quantity is nonzero or it reports IsPrimaryKey.
                            foreach (LotPrix lpx in Prix)
                            {
                                MetierEntrer.Detail det = (MetierEntrer.Detail)MetierEntrer.GetLignes(lpx.Magasin.No_Magasin)[0].AddDetail(e.ContexteMetier, null, lpx.Taille.No_LibTaille, null);
                                det.Qte = lpx.QteReception;
                                det.PV = lpx.NewPv;
                                det.PA = lpx.CalculQtePamp();
                                if (det.Qte != 0 || det.IsPrimaryKey)
                                {
                                    data = true;
                                    continue;
                                }
                            }
                            if (data)
                            {
                                sauve = true;
                                // The movement is saved once for the lot lines. Then, for each
                                // component, its lines are loaded and saved again with negative
                                // quantities.
                                MetierEntrer.Sauvegarde(e.ContexteMetier, true);

                                foreach (LotComposant lotcompo in lot.GetLotComposants())
                                {
                                    MetierEntrer.LoadLigneCritmod(e.ContexteMetier, lotcompo.No_CritMod, null, true);
                                    foreach (LotPrix lpx in Prix)
                                    {
                                        if (lpx.QteReception != 0)
                                        {
                                            // The component size is the one mapped at this lot
                                            // size order; a component without a row at that order
                                            // makes the dictionary lookup throw.
                                            MetierEntrer.Detail det = (MetierEntrer.Detail)MetierEntrer.GetLignes(lpx.Magasin.No_Magasin)[0].AddDetail(e.ContexteMetier, null, (long)lotcompo._DicLotComposantTaille[lpx.Taille.OrdreTaille]["no_libtaille"], null);
                                            // The component stock goes out in proportion. For
                                            // example, receiving 2 lots of Qte 6 with component
                                            // qte 1 gives -12, and 2 lots of Qte 1 with component
                                            // qte 2 gives -4.
                                            det.Qte = -lpx.QteReception * lotcompo.Qte * lot.Qte;
                                        }
                                    }
                                    MetierEntrer.Sauvegarde(e.ContexteMetier, true);
                                }
                            }
                        }
                    }
                }
            };

            // After a movement was saved, a replicated update writes the movement header's magic
            // field onto the plan row, when there is one.
            EvApresSauvegardeAvantCommit += delegate (object sender, ContexteMetierNoReturnsEnTransactionEventArgs e)
            {
                if (sauve)
                {
                    MagicField magic = MetierEntrer.GetEnteteMagic();
                    if (magic != null)
                    {
                        e.ContexteMetier.SendToReplicateur(new InsUpdateMagic("lotplan", new Field[] { magic }, _LotPlan.GetMagicField("no_lotplan")), RepCommon.Constantes.RepPriorities.Normal);
                    }
                }
                sauve = false;
            };
        }
        #endregion
        #endregion

        /// <summary>
        /// Collects the CheckData error codes of every lot model into one list; the attribute lists
        /// the codes it can report.
        /// </summary>
        [ErreurAttribut("10 : Modification de grille de taille impossible\r\n                         11 : Erreur sur le paramétrages de modification de grille de taille\r\n                         12 : Des codes sont des doublons\r\n                         13 : Les codes sont déjà utilisé, seulement si MoveCode = false")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Erreur = new List<int>();

            foreach (Lot Lot in GetLots())
            {
                List<int> Errr = null;
                Lot.ModeleLot.CheckData(ContexteMetier, ref Errr);
                Erreur.AddRange(Errr);
            }

            return Erreur;
        }

        /// <summary>
        /// Sends a replicated update setting maj to 2 on the plan row, and closes the movement only
        /// when it is not being created.
        /// </summary>
        public void Cloture(ContexteMetier ContexteMetier)
        {
            ContexteMetier.SendToReplicateur(new InsUpdateMagic("lotplan", new Field[] { new Field("maj", 2) }, _LotPlan.GetMagicField("no_lotplan")), RepCommon.Constantes.RepPriorities.Normal);
            if (MetierEntrer.IsCreation() == false)
            {
                MetierEntrer.Cloture(ContexteMetier);
            }
        }

        /// <summary>
        /// Wraps one promotion group row. Pourcentage is shown as a percent and stored as a
        /// fraction, so setting 15 stores 0.15.
        /// </summary>
        public class PromoGroup : MetierData
        {
            internal TClassTable _PromoGroup;
            public decimal Pourcentage
            {
                get { return (decimal)_PromoGroup["pourcentage"] * 100; }
                set { _PromoGroup["pourcentage"] = value / 100; }
            }
            public string Libelle
            {
                get { return (string)_PromoGroup["libelle"]; }
                set { _PromoGroup["libelle"] = value; }
            }
            public bool VteRFS
            {
                get { return (bool)_PromoGroup["vterfs"]; }
                set { _PromoGroup["vterfs"] = value; }
            }
            public bool Solde
            {
                get { return (bool)_PromoGroup["solde"]; }
                set { _PromoGroup["solde"] = value; }
            }
            public bool IsNonLimite
            {
                get { return (bool)_PromoGroup["isnonlimite"]; }
                set { _PromoGroup["isnonlimite"] = value; }
            }
            public bool IsFixe
            {
                get { return (bool)_PromoGroup["isfixe"]; }
                set { _PromoGroup["isfixe"] = value; }
            }
            public decimal PvFixe
            {
                get { return (decimal)_PromoGroup["pvfixe"]; }
                set { _PromoGroup["pvfixe"] = value; }
            }
            public bool IsDernier
            {
                get { return (bool)_PromoGroup["isdernier"]; }
                set { _PromoGroup["isdernier"] = value; }
            }
            public bool IsRoundEuro
            {
                get { return (bool)_PromoGroup["isroundeuro"]; }
                set { _PromoGroup["isroundeuro"] = value; }
            }
            public bool IsModif
            {
                get { return _PromoGroup.IsModification; }
            }

            internal PromoGroup(TClassTable PromoGroup) : base(PromoGroup)
            {
                _PromoGroup = PromoGroup;
            }

            public List<PromoUnite> GetPromoUnites()
            {
                List<PromoUnite> Resultats = new List<PromoUnite>();
                foreach (TClassTable Tables in _PromoGroup.GetTables("promounite").A_Afficher)
                {
                    Resultats.Add(new PromoUnite(Tables));
                }
                return Resultats;
            }
            
            /// <summary>
            /// Adds a new unit row to the group and returns its wrapper.
            /// </summary>
            public PromoUnite AddPromoUnite()
            {
                return new PromoUnite(_PromoGroup.GetTables("promounite").AddNewClassTable());
            }
           
            /// <summary>
            /// Builds a quarantine instruction on the promogroup table for the given number: "0"
            /// gives Delete, and any other value gives UnDelete.
            /// </summary>
            public static Instruction Delete(string No_PromoUnite, string Quarantaine)
            {
                TypeQuarantaine Quar = TypeQuarantaine.Delete;
                if (Quarantaine != "0")
                {
                    Quar = TypeQuarantaine.UnDelete;
                }

                return new InstructionQuarantaine("promogroup", No_PromoUnite, Quar);
            }
        }
    }
}
