/*
 * Validates the store movements under one movement header and keeps that header's linked purchase
 * orders in step. The nested reference classes describe the table tree: a header (mvtent) holds
 * store movements (mvtmagasin), linked orders (mvtcde) and receptions (mvtrec). Each store
 * movement holds lines (mvtlig), and each line holds detail rows (mvtdet); each level presets its
 * fields when it is built. Validation collects pending store movements, reads their detail
 * quantities with direct SQL into a dictionary of instruction lists keyed by store number,
 * recomputes prices, saves each list in blocks and commits inside a transaction. A cancel only
 * rolls back; any other error rolls back and is rethrown. The order methods edit the set held in
 * _DicCde, recompute the header supplier after each change, and send received quantities back to
 * the orders through MetierRecCde.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LoadResources;
using RepMetier;
using TemplateObjet;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Utilitaire;
using RepGestionSQL;
using System.Threading;
using System.Linq;
using RepGestionBase.Replication;
using NpgsqlTypes;
using LienSGBDM;
using InfosReaders;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : CMetier, IOptionOArondi
    {
        #region Déclaration
        /// <summary>
        /// Classe des entêtes de mouvement
        /// </summary>
        private class Ref_MvtEnt : TRefTable
        {
            /// <summary>
            /// The collection number given here is captured by the construction handler and passed
            /// on to the store-movement reference, so a header and its store movements carry the
            /// same no_collection.
            /// </summary>
            public Ref_MvtEnt(long no_collection)
                : base("mvtent")
            {
                EvConstruction += (sender, e) =>
                {
                    // Three child collections are attached to the header node: store movements
                    // (with their own lines and details), linked orders and receptions. Later code
                    // reaches them through GetTables with these table names, for example
                    // GetTables("mvtcde").
                    new TClassTables(e.Parent, new Ref_MvtMagasin(no_collection));
                    new TClassTables(e.Parent, new Ref_MvtCde());
                    new TClassTables(e.Parent, new Ref_MvtRec());

                    // Texts start empty, cost starts at 0, coef_pa and parite start at 1, and the
                    // multi and autocoef flags start false.
                    e.Parent.SetLecture("libelle", "");
                    e.Parent.SetLecture("textinfo", "");
                    e.Parent.SetLecture("frais", 0.0m);
                    e.Parent.SetLecture("coef_pa", 1.0m);
                    e.Parent.SetLecture("parite", 1.0m);
                    e.Parent.SetLecture("multi", false);
                    e.Parent.SetLecture("tarification", 0);
                    // Unlike the fields around it, no_collection is assigned through the indexer
                    // with the constructor argument instead of being given through SetLecture.
                    e.Parent["no_collection"] = no_collection;
                    e.Parent.SetLecture("autocoef", false);
                };
            }
        }

        /// <summary>
        /// Classe des commandes
        /// </summary>
        private class Ref_MvtCde : TRefTable
        {
            /// <summary>
            /// Order links get no preset fields and no child tables; SetBonCde and AddBonCde fill
            /// no_entcde on each row they create.
            /// </summary>
            public Ref_MvtCde()
                : base("mvtcde")
            {
                EvConstruction += (sender, e) =>
                {
                };
            }
        }

        /// <summary>
        /// Classe des receptions
        /// </summary>
        private class Ref_MvtRec : TRefTable
        {
            /// <summary>
            /// Receptions are mapped on mvtrec with no preset fields and no child tables.
            /// </summary>
            public Ref_MvtRec()
                : base("mvtrec")
            {
                EvConstruction += (sender, e) =>
                {
                };
            }
        }

        /// <summary>
        /// Classe des mouvements magasin
        /// </summary>
        private class Ref_MvtMagasin : TRefTable
        {
            /// <summary>
            /// Each store movement gets a writable line collection, the header's collection number,
            /// zeroed flags and a purchase coefficient of 1.
            /// </summary>
            public Ref_MvtMagasin(long no_collection)
                : base("mvtmagasin")
            {
                EvConstruction += (sender, e) =>
                {
                    // Lines are built in TypeRW.Write mode, and Ref_MvtLig passes that same mode
                    // on to its detail rows.
                    new TClassTables(e.Parent, new Ref_MvtLig(TypeRW.Write));
                    e.Parent["no_collection"] = no_collection;
                    e.Parent.SetLecture("flag", 0);
                    // maj starts at 0. The validation methods compare it with OpMaj.Default to
                    // pick the movements still to process, then set it to OpMaj.Validate.
                    e.Parent.SetLecture("maj", 0);
                    e.Parent.SetLecture("annulation", false);
                    e.Parent.SetLecture("anciencode", "");
                    e.Parent.SetLecture("tag", "");
                    e.Parent.SetLecture("sens", 0);
                    e.Parent.SetLecture("action", false);
                    e.Parent.SetLecture("coef_pa", 1.0m);

                    // Registers an automatic calculation of code_ent from no_collection and
                    // typeent on every store movement.
                    e.Parent.AddAutoCalcul(new AutoCode("code_ent", "no_collection", "typeent", ""));
                };
            }
        }

        /// <summary>
        /// Classe des mouvements magasin
        /// </summary>
        private class Ref_MvtMagasinLien : TRefTable
        {
            public Ref_MvtMagasinLien()
                : base("mvtmagasinlien")
            {
                // The write mode is set on the reference itself, before any node is built; the
                // handler only presets tag.
                TypeInsWrite = TypeInsWrite.Update;
                EvConstruction += (sender, e) =>
                {
                    e.Parent.SetLecture("tag", "");
                };
            }
        }

        /// <summary>
        /// Classe des lignes articles
        /// </summary>
        private class Ref_MvtLig : TRefTable
        {
            public Ref_MvtLig(TypeRW TypeRW)
                : base("mvtlig")
            {
                // The access mode is stored on this reference and also handed to Ref_MvtDet, so a
                // line and its details share one mode.
                this.TypeRW = TypeRW;
                EvConstruction += (sender, e) =>
                {
                    new TClassTables(e.Parent, new Ref_MvtDet(TypeRW));

                    e.Parent.SetLecture("flag", 0);
                    e.Parent.SetLecture("maj", 0);

                    // code_ligne is calculated from no_mvtmagasin, and ligmulti gets its own
                    // AutoMulti calculation.
                    e.Parent.AddAutoCalcul(new AutoCode("code_ligne", "no_mvtmagasin", "", ""));
                    e.Parent.AddAutoCalcul(new AutoMulti("ligmulti"));
                };
            }
        }

        /// <summary>
        /// Classe des détails communs des utilisateurs
        /// </summary>
        private class Ref_MvtDet : TRefTable
        {
            public Ref_MvtDet(TypeRW TypeRW)
                : base("mvtdet")
            {
                this.TypeRW = TypeRW;
                EvConstruction += (sender, e) =>
                {
                    // Details start with no free quantity, zero secondary purchase and sale
                    // prices, and metric factors of 1 for quantity and sale price.
                    e.Parent.SetLecture("qtegratuite", 0);
                    
                    e.Parent.SetLecture("pcf2", 0.0m);
                    e.Parent.SetLecture("paht2", 0.0m);
                    e.Parent.SetLecture("paht2", 0.0m);
                    e.Parent.SetLecture("pvttc2", 0.0m);
                    e.Parent.SetLecture("pvht2", 0.0m);
                    e.Parent.SetLecture("pvht2", 0.0m);
                    e.Parent.SetLecture("metriqueqte", 1);
                    e.Parent.SetLecture("metriquepv", 1);
                };
            }
        }

        /// <summary>
        /// Classe des détails des articles
        /// </summary>
        private class Ref_Article : TRefTable
        {
            public Ref_Article()
                : base("article")
            {
                // This is the read-only article view for the enclosing class. It is separate from
                // the writable Ref_Article nested inside TArticle.
                TypeRW = TypeRW.Read;

                EvConstruction += (sender, e) =>
                {
                    // The size label is attached as a single TClassTable rather than a collection,
                    // so each article node has one libtaille child.
                    new TClassTable(e.Parent, new Ref_LibTaille("libtaille"));

                    // ForceAll runs first so that the Force call after it re-enables only the
                    // listed identifiers, prices and stock counters for reading.
                    e.Parent.Comportement.ForceAll(TypeRW.Off);
                    e.Parent.Comportement.Force(TypeRW.Read, new string[] { "no_article", "no_critmod", "no_libtaille", "no_magasin", "pa", "pa_hc", "stock", "pva", "pvb", "pvc", "pvd", "pve", "pvf", "pamp", "cde", "qlv", "qrc", "qrd", "qtraem", "qtrarep", "qvt", "qcim", "qcip" ,"pvaht"});
                };
            }
        }

        /// <summary>
        /// Classe des détails des articles
        /// </summary>
        private class TArticle : TClassTable
        {
            #region Déclaration
            #endregion
            /// <summary>
            /// Constructeur
            /// </summary>
            public TArticle(TClassTable Parent)
                : base(Parent, new Ref_Article())
            {
            }

            /// <summary>
            /// Builds an article node from a reference and a context supplied by the caller,
            /// without a parent node.
            /// </summary>
            public TArticle(TRefTable TRefTable, CMetier.ContexteCMetier ContexteCMetier)
                : base(TRefTable, ContexteCMetier)
            {
            }

            /// <summary>
            /// Same as the constructor above, but the node is attached under Parent.
            /// </summary>
            public TArticle(TClassTable Parent, TRefTable TRefTable, CMetier.ContexteCMetier ContexteCMetier)
                : base(Parent, TRefTable, ContexteCMetier)
            {
            }

            /// <summary>
            /// Construit l'instruction d'écriture de l'article
            /// </summary>
            protected override void ConstructionWrite(Fields Fields, List<Instruction> EnCours, int Pos)
            {
                // An article whose internal number IsNew reports as new gets an InstArticle
                // insert. Any other article gets an InsUpdateMagic update on the same table, keyed
                // by its internal number converted to a string.
                if (IsNew(_Comportement.NomNo_Interne))
                {
                    _Instruction = new InstArticle(Fields);
                }
                else
                {
                    _Instruction = new InsUpdateMagic(_Comportement.Table, Fields, Convert.ToString(this[_Comportement.NomNo_Interne]));
                }

                // The instruction is kept in _Instruction and also appended to the end of the
                // shared pending list, after any instructions already queued.
                EnCours.Add(_Instruction);
            }

            /// <summary>
            /// Inside TArticle this nested type hides the outer read-only Ref_Article, so the
            /// parent-only constructor builds articles with this writable reference.
            /// </summary>
            internal class Ref_Article : TRefTable
            {
                #region Déclaration
                #endregion
                /// <summary>
                /// Constructeur
                /// </summary>
                public Ref_Article()
                    : base("article")
                {
                    TypeRW = TypeRW.Write;

                    EvConstruction += (sender, e) =>
                    {
                        new TClassTable(e.Parent, new Ref_LibTaille("libtaille"));

                        e.Parent.Comportement.ForceAll(TypeRW.Off);
                        // Identifiers and prices are switched to WriteAll. The stock and order
                        // counters stay read-only, because the second Force call puts them back to
                        // Read after ForceAll turned everything off.
                        e.Parent.Comportement.Force(TypeRW.WriteAll, new string[] { "no_article", "no_critmod", "no_libtaille", "no_magasin", "pa", "pa_hc", "pva", "pvb", "pvc", "pvd", "pve", "pvf", "pamp" });
                        e.Parent.Comportement.Force(TypeRW.Read, new string[] { "stock", "cde", "qlv", "qrc", "qrd", "qtraem", "qtrarep", "qvt", "qcim", "qcip" });

                        // The prices are set to 0 through the indexer, while the counters below
                        // only get values through SetLecture. This matches the split between
                        // written columns and read-only columns.
                        e.Parent["pa"] = 0.0m;
                        e.Parent["pa_hc"] = 0.0m;

                        e.Parent["pva"] = 0.0m;
                        e.Parent["pvb"] = 0.0m;
                        e.Parent["pvc"] = 0.0m;
                        e.Parent["pvd"] = 0.0m;
                        e.Parent["pve"] = 0.0m;
                        e.Parent["pvf"] = 0.0m;

                        e.Parent["pamp"] = 0.0m;

                        e.Parent.SetLecture("stock", 0);

                        e.Parent.SetLecture("cde", 0);
                        e.Parent.SetLecture("qlv", 0);
                        e.Parent.SetLecture("qrc", 0);
                        e.Parent.SetLecture("qrd", 0);
                        e.Parent.SetLecture("qtraem", 0);
                        e.Parent.SetLecture("qtrarep", 0);
                        e.Parent.SetLecture("qvt", 0);
                        e.Parent.SetLecture("qcim", 0);
                        e.Parent.SetLecture("qcip", 0);
                    };
                }
            }
        }
        #endregion

        #region Utilitaire
        /// <summary>
        /// Lit les informations sur un mouvement magasin
        /// </summary>
        /// <param name="ContexteMetier">Contexte de l'application</param>
        /// <param name="No_MvtMagasin">No interne du mouvement magasin</param>
        /// <param name="No_Magasin">No interne du magasin</param>
        /// <param name="No_MagasinLien">No interne du magasin qui est l'écholon inférieur pour le mouvement traversant par le réappro</param>
        /// <param name="TypeRealMvt">Type du mouvement magasin</param>
        /// <param name="DicOperation">Dictionnaire des opérations</param>
        private void _LectureMvtMagasinTraDirect(ContexteMetier ContexteMetier, long No_MvtMagasin, long No_Magasin, long No_MagasinLien, TypeRealMvt TypeRealMvt, Dictionary<long, Instructions> DicOperation)
        {
            // Reads every detail of one store movement and turns each quantity into a stock update
            // for No_Magasin, with a sign that depends on the movement kind.
            SQLDirectReader DirectReader;

            // The query returns the detail id, the ordered quantity, the size label and the model,
            // but only columns 0 and 1 are read below. The WHERE clause tests the joined line, so
            // details whose line is missing are not returned even though the joins are LEFT.
            DirectReader = new SQLDirectReader(ContexteMetier.Pool, string.Format("SELECT d.no_mvtdet, d.qt_cde, a.no_libtaille, a.no_critmod FROM mvtdet AS d LEFT JOIN mvtlig AS l ON(l.no_mvtlig = d.no_mvtlig) LEFT JOIN article AS a On(a.no_article = d.no_article) WHERE l.no_mvtmagasin = {0}", No_MvtMagasin));
            // The handler must be attached before Execute. It drains the reader row by row and
            // checks for cancellation on each row, so a long movement can be stopped midway.
            DirectReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();

                    // Makes sure DicOperation has lists for No_Magasin and for key 0 before an
                    // operation is added to it.
                    CalculDictionnaire(DicOperation, No_Magasin, 0);

                    int Qte = SqlDataResult.DataReader.GetInt32(1);

                    // The AND with TypeRealMvt.NoUseLow keeps only the bits the switch tests. A
                    // sale passes the quantity negated, so 5 becomes -5. The listed receptions,
                    // inventory returns and replenishment pass it unchanged, and other kinds add
                    // nothing.
                    switch (TypeRealMvt & TypeRealMvt.NoUseLow)
                    {
                        case TypeRealMvt.VenteClient:
                            switch (No_MagasinLien)
                            {
                                case 153:
                                    AddOperationMajVente(No_Magasin, -Qte, DicOperation, SqlDataResult.DataReader.GetString(0), 0);
                                    break;
                                default:
                                    AddOperationMajVente(No_Magasin, -Qte, DicOperation, SqlDataResult.DataReader.GetString(0), 0);
                                    break;
                            }
                            break;
                        case TypeRealMvt.ReceptionTraMagOkSortieMag:
                        case TypeRealMvt.ReceptionManuelle:
                        case TypeRealMvt.ReceptionFacture:
                        case TypeRealMvt.RetourInventaire:
                        case TypeRealMvt.ReapproHabilie:
                            AddOperationMajVente(No_Magasin, Qte, DicOperation, SqlDataResult.DataReader.GetString(0), 0);
                            break;
                        case TypeRealMvt.ReceptionTraMagKo:
                            Console.WriteLine("RECEPTIONTRAKO");
                            break;
                    }
                }
            };

            // Runs the query; the progress tracker is passed along with it.
            DirectReader.Execute(ContexteMetier.ProgressTraitment);
        }

        /// <summary>
        /// Both calls create an empty list only when the key is missing, so repeated calls never
        /// replace lists already filled. For example, (12, 0) on an empty dictionary adds keys 12
        /// and 0, and a second call adds nothing. When both numbers are equal, the second test
        /// finds the key already added, so Add is never called twice for it.
        /// </summary>
        private void CalculDictionnaire(Dictionary<long, Instructions> DicOperation, long No_Magasin, long No_MagasinLien)
        {
            if (!DicOperation.ContainsKey(No_Magasin))
            {
                DicOperation.Add(No_Magasin, new Instructions());
            }
            if (!DicOperation.ContainsKey(No_MagasinLien))
            {
                DicOperation.Add(No_MagasinLien, new Instructions());
            }
        }
        #endregion

        #region Mise à jour des validations
        /// <summary>
        /// Mise à jour des validations sur la vente
        /// </summary>
        /// <param name="ContexteMetier">Contexte de l'application</param>
        private void _MiseAJourCommandeInterne(ContexteMetier ContexteMetier, bool conserverprix)
        {
            // Validates the order-type movements while holding MutexRead. It opens the
            // transaction, marks each pending store movement validated with today's date,
            // recomputes prices, saves each store's instructions in blocks of 30 and commits.
            lock (MutexRead)
            {
                // The transaction is opened inside the lock and before any row is touched.
                BeginTransation(ContexteMetier, true, true);
                try
                {
                    Dictionary<long, Instructions> DicOperation = new Dictionary<long, Instructions>();

                    TClassTables _TMvtMagasin;
                    _TMvtMagasin = _MvtEnt.GetTables("mvtmagasin");

                    List<TClassTable> LstTMvtMagasin = new List<TClassTable>();

                    /// Passe tous les mouvements magasin en maj dans la table

                    foreach (TClassTable _TClassTableMouvementMagasin in _TMvtMagasin)
                    {
                        // Only movements whose maj is still OpMaj.Default are collected and
                        // switched to Validate, so movements validated in an earlier run are not
                        // processed again.
                        if ((OpMaj)_TClassTableMouvementMagasin["maj"] == OpMaj.Default)
                        {
                            LstTMvtMagasin.Add(_TClassTableMouvementMagasin);
                            _TClassTableMouvementMagasin["maj"] = OpMaj.Validate;
                            // DateTime.Now.Date drops the time of day, so only the calendar date
                            // is stored.
                            _TClassTableMouvementMagasin["datevalidation"] = DateTime.Now.Date;
                        }
                    }

                    // Progress is reset to two steps: pre-calculation, then database save. Step 0
                    // is sized on the number of store movements.
                    ContexteMetier.ProgressTraitment.Stats.ClearSteps();

                    ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Pré-calcul du bon"), LoadPack.Translate("Préparation de la validation du bon"), true));
                    ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données des bons dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));

                    ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, _TMvtMagasin.Count);

                    BlockSauvegarde();

                    // DicOperation is still empty at this point, so every instruction saved below
                    // comes from this price recomputation. The false argument is the "sale found"
                    // flag that __MiseAJourVente sets.
                    _ReCalCulDesPrix(ContexteMetier, GetMvtEntNoMvtEnt(), DicOperation, LstTMvtMagasin, false, conserverprix);

                    // Each store's instruction list is saved separately, with cancellation checked
                    // between stores. A key of 12 splits into the one-element array {"12"}.
                    foreach (KeyValuePair<long, Instructions> _KeyValuePairTArt in DicOperation)
                    {
                        ContexteMetier.ProgressTraitment.CancelCheck();
                        /// Enregistre les mouvements liés qui sont en reappro automatique.
                        SauvegardeParBlock(30, _KeyValuePairTArt.Value, _KeyValuePairTArt.Key.ToString().Split('-'));
                    }

                    // A cancel during commit ends in a rollback without an exception. Any other
                    // commit error is rolled back and rethrown to the outer handler.
                    try
                    {
                        Commit();
                    }
                    catch (CancelException)
                    {
                        RollBack();
                    }
                    catch
                    {
                        RollBack();
                        throw;
                    }
                }
                catch (CancelException)
                {
                    RollBack();
                }
                catch
                {
                    RollBack();
                    throw;
                }
            }
        }

        /// <summary>
        /// Entry point for sale validation. It takes MutexRead through Monitor, sets up the two
        /// progress steps and opens the transaction. It then delegates to __MiseAJourVente, which
        /// runs inside that transaction and lock.
        /// </summary>
        private void _MiseAJourVente(ContexteMetier ContexteMetier, bool conserverprix)
        {
            Monitor.Enter(MutexRead);
            try
            {
                TClassTables _TMvtMagasin;

                _TMvtMagasin = _MvtEnt.GetTables("mvtmagasin");

                ContexteMetier.ProgressTraitment.Stats.ClearSteps();

                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Pré-calcul du bon"), LoadPack.Translate("Préparation de la validation du bon"), true));
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données des bons dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));

                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, _TMvtMagasin.Count);

                BeginTransation(ContexteMetier, true, true);

                try
                {
                    __MiseAJourVente(ContexteMetier, conserverprix);
                }
                catch (CancelException)
                {
                    // A cancel only rolls back, so the caller returns normally; any other
                    // exception is rolled back and propagated.
                    RollBack();
                }
                catch
                {
                    RollBack();
                    throw;
                }
            }
            finally
            {
                // Errors from Monitor.Exit are ignored so that a failed release cannot replace an
                // exception already leaving the method.
                try
                {
                    Monitor.Exit(MutexRead);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Does the sale validation work, relying on the lock and transaction opened by
        /// _MiseAJourVente.
        /// </summary>
        private void __MiseAJourVente(ContexteMetier ContexteMetier, bool conserverprix)
        {
            bool bolainaprixfait = false;
            Dictionary<long, Instructions> DicOperation = new Dictionary<long, Instructions>();

            TClassTables _TMvtMagasin;
            _TMvtMagasin = _MvtEnt.GetTables("mvtmagasin");

            List<TClassTable> LstTMvtMagasin = new List<TClassTable>();

            /// Passe tous les mouvements magasin en maj dans la table

            foreach (TClassTable _TClassTableMouvementMagasin in _TMvtMagasin)
            {
                ContexteMetier.ProgressTraitment.CancelCheck();

                // Every pending movement is collected and dated, but only sale movements have maj
                // switched to Validate and their details queued as stock operations.
                if ((OpMaj)_TClassTableMouvementMagasin["maj"] == OpMaj.Default)
                {
                    LstTMvtMagasin.Add(_TClassTableMouvementMagasin);
                    _TClassTableMouvementMagasin["datevalidation"] = DateTime.Now.Date;

                    // The code takes the upper 16 bits of the sub-type as the real movement type.
                    // For example, (type << 16) | subtype shifted right by 16 gives back type.
                    if (((TypeRealMvt)((int)GetMvtMagasinsSousType(_TClassTableMouvementMagasin.MagicNumber) >> 16)) == TypeRealMvt.VenteClient)
                    {
                        _TClassTableMouvementMagasin["maj"] = OpMaj.Validate;
                        _LectureMiseAJourVente(ContexteMetier, (long)_TClassTableMouvementMagasin["no_mvtmagasin"], (long)_TClassTableMouvementMagasin["no_magasin"], (TypeRealMvt)_TClassTableMouvementMagasin["typeent"], DicOperation);
                        // Becomes true once any sale movement is found and is passed to
                        // _ReCalCulDesPrix. It stays false when the header holds no pending sale.
                        bolainaprixfait = true;
                    }
                }
            }

            BlockSauvegarde();

            _ReCalCulDesPrix(ContexteMetier, GetMvtEntNoMvtEnt(), DicOperation, LstTMvtMagasin, bolainaprixfait, conserverprix);

            foreach (KeyValuePair<long, Instructions> _KeyValuePairTArt in DicOperation)
            {
                ContexteMetier.ProgressTraitment.CancelCheck();
                /// Enregistre les mouvements liés qui sont en reappro automatique.
                SauvegardeParBlock(30, _KeyValuePairTArt.Value, new string[] { _KeyValuePairTArt.Key.ToString() });
            }

            try
            {
                // Commit and rollback follow the same pattern as in _MiseAJourCommandeInterne.
                Commit();
            }
            catch (CancelException)
            {
                RollBack();
            }
            catch
            {
                RollBack();
                throw;
            }
        }

        /// <summary>
        /// Runs the same detail query as _LectureMvtMagasinTraDirect. Each quantity is passed
        /// exactly as read, with null as the last argument, whatever the movement type.
        /// </summary>
        private void _LectureMiseAJourVente(ContexteMetier ContexteMetier, long No_MvtMagasin, long No_Magasin, TypeRealMvt TypeRealMvt, Dictionary<long, Instructions> DicOperation)
        {
            SQLDirectReader DirectReader;

            DirectReader = new SQLDirectReader(ContexteMetier.Pool, string.Format("SELECT d.no_mvtdet, d.qt_cde, a.no_libtaille, a.no_critmod FROM mvtdet AS d LEFT JOIN mvtlig AS l ON(l.no_mvtlig = d.no_mvtlig) LEFT JOIN article AS a On(a.no_article = d.no_article) WHERE l.no_mvtmagasin = {0}", No_MvtMagasin));
            DirectReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();

                    CalculDictionnaire(DicOperation, No_Magasin, 0);

                    int Qte = SqlDataResult.DataReader.GetInt32(1);

                    AddOperationMajVente(No_Magasin, Qte, DicOperation, SqlDataResult.DataReader.GetString(0), null);
                }
            };

            DirectReader.Execute(ContexteMetier.ProgressTraitment);
        }
        #endregion

        #region BonCde
        /// <summary>
        /// Each string is converted with Convert.ToInt64, so a non-numeric entry throws
        /// FormatException and a null entry becomes 0. The resulting array goes to the long
        /// overload.
        /// </summary>
        protected void SetBonCde(ContexteMetier ContexteMetier, string[] NoBons)
        {
            List<long> lstNoBon = new List<long>();

            foreach (string no in NoBons)
            {
                lstNoBon.Add(Convert.ToInt64(no));
            }

            SetBonCde(ContexteMetier, lstNoBon.ToArray());
        }

        /// <summary>
        /// Permet d'ajouter un certain nombre de commande
        /// </summary>
        /// <param name="NoBons">Tableau des no internes de commande</param>
        protected void SetBonCde(ContexteMetier ContexteMetier, long[] NoBons)
        {
            // Makes the linked orders exactly the given set. Numbers are first reduced to
            // non-cancelled orders found in entcde. Then new ones get an mvtcde row, known ones
            // are restored, known ones outside the set are deleted, and the header supplier is
            // recomputed.
            TClassTables _TCdes;
            _TCdes = _MvtEnt.GetTables("mvtcde");

            // Unknown or cancelled order numbers drop out here without an error. For example, {2,
            // 3, 99} with 99 cancelled leaves {2, 3}.
            NoBons = ContexteMetier.SqlQueryListInt64(string.Format("select no_entcde FROM entcde WHERE annulation = false and no_entcde in ({0}) ", StringSQL.GenerationIN(NoBons))).ToArray();

            HashSet<long> ToKeep = new HashSet<long>();

            foreach (long no in NoBons)
            {
                // _DicCde maps each order number to its row, so a repeated number reuses the
                // existing row instead of adding another mvtcde row.
                if (!_DicCde.ContainsKey(no))
                {
                    TClassTable TCde = _TCdes.AddNewClassTable();
                    TCde["no_entcde"] = no;
                    _DicCde.Add(no, TCde);
                }
                else
                {
                    _DicCde[no].Restore();
                }

                if (!ToKeep.Contains(no))
                {
                    ToKeep.Add(no);
                }
            }

            // Delete does not remove the entry from _DicCde, so the keys can be looped over safely
            // here. A deleted row stays reachable and a later SetBonCde or AddBonCde can restore
            // it. For example, with 1 and 2 known and {2, 3} given, 2 is restored, 3 is added and
            // 1 is deleted.
            foreach (long no in _DicCde.Keys)
            {
                if (!ToKeep.Contains(no))
                {
                    _DicCde[no].Delete();
                }
            }

            // The supplier is recomputed after the order set has changed, because it depends on
            // which orders remain shown.
            RechecheDUnFournisseur(ContexteMetier);
        }

        /// <summary>
        /// Permet d'ajouter un lot de commande
        /// </summary>
        /// <param name="ContexteMetier">Contexte de l'applcaition</param>
        /// <param name="NoBons">Tableau des no internes de commande</param>
        public void AddBonCde(ContexteMetier ContexteMetier, string[] NoBons)
        {
            // Same string-to-long conversion as the string overload of SetBonCde.
            List<long> lstNoBon = new List<long>();

            foreach (string no in NoBons)
            {
                lstNoBon.Add(Convert.ToInt64(no));
            }

            AddBonCde(ContexteMetier, lstNoBon.ToArray());
        }

        /// <summary>
        /// Permet d'ajouter un lot de commande
        /// </summary>
        /// <param name="ContexteMetier">Contexte de l'application</param>
        /// <param name="NoBons">Tableau des no internes de commande</param>
        public void AddBonCde(ContexteMetier ContexteMetier, long[] NoBons)
        {
            // Additive version of SetBonCde: valid numbers are added or restored, and orders not
            // named in the call are left as they are.
            TClassTables _TCdes;
            _TCdes = _MvtEnt.GetTables("mvtcde");

            HashSet<long> ToKeep = new HashSet<long>();

            NoBons = ContexteMetier.SqlQueryListInt64(string.Format("select no_entcde FROM entcde WHERE annulation = false and no_entcde in ({0}) ", StringSQL.GenerationIN(NoBons))).ToArray();

            foreach (long no in NoBons)
            {
                if (!_DicCde.ContainsKey(no))
                {
                    TClassTable TCde = _TCdes.AddNewClassTable();
                    TCde["no_entcde"] = no;
                    _DicCde.Add(no, TCde);
                }
                else
                {
                    _DicCde[no].Restore();
                }

                if (!ToKeep.Contains(no))
                {
                    ToKeep.Add(no);
                }
            }

            RechecheDUnFournisseur(ContexteMetier);
        }

        /// <summary>
        /// Method destinée à record un fournisseur mais également remettre le fournisseur à zéro si les bon n'ont plus tous le même fournisseur
        /// </summary>
        /// <param name="ContexteMetier">Contexte de l'application</param>
        private void RechecheDUnFournisseur(ContexteMetier ContexteMetier)
        {
            // Looks up the distinct suppliers of the orders returned by GetNoCdes. Exactly one
            // supplier is set on the header; none or several clear it with null. For example,
            // orders from suppliers 7 and 7 give 7, while 7 and 9 give null.
            List<long> list_no_fournisseur = new List<long>();
            ContexteMetier.SQLReader(String.Format("SELECT distinct no_fournisseur FROM entcde WHERE no_entcde IN({0})", StringSQL.GenerationIN(GetNoCdes())),
                data =>
                {
                    list_no_fournisseur.Add(data.DataReader.GetInt64(0));
                }
                );
            if (list_no_fournisseur.Count == 1)
            {
                SetMvtEntNoFournisseur(list_no_fournisseur[0]);
            }
            else
            {
                SetMvtEntNoFournisseur(null);
            }
        }

        /// <summary>
        /// Permet de supprimer un certain nombre de commande
        /// </summary>
        /// <param name="NoBons">No internes des commande</param>
        public void RemoveBonCde(ContexteMetier ContexteMetier, string[] NoBons)
        {
            // Deletes the rows of the given numbers that are known in _DicCde and ignores unknown
            // numbers. The rows stay in the dictionary, so AddBonCde or SetBonCde can bring them
            // back.
            _MvtEnt.GetTables("mvtcde");

            HashSet<long> ToKeep = new HashSet<long>();

            foreach (string no_string in NoBons)
            {
                long no = Convert.ToInt64(no_string);
                if (_DicCde.ContainsKey(no))
                {
                    _DicCde[no].Delete();
                }
            }

            RechecheDUnFournisseur(ContexteMetier);
        }

        /// <summary>
        /// Permet de lister les bons de commande sélectionnés pour lire les articles
        /// </summary>
        public List<long> GetNoCdes()
        {
            // Only rows in the A_Afficher view of mvtcde are listed. This is the order set used by
            // RechecheDUnFournisseur and MiseAJourDesCde.
            List<long> lst = new List<long>();

            foreach (TClassTable _TCde in _MvtEnt.GetTables("mvtcde").A_Afficher)
            {
                lst.Add((long)_TCde["no_entcde"]);
            }

            return lst;
        }
        #endregion

        #region BonRec
        /// <summary>
        /// Permet de d'initialiser le magasin de la reception
        /// </summary>
        /// <param name="no_magasin">no_magasin</param>
        public void SetMagasinReception(long no_magasin)
        {
            // 0 is treated as "no store" and stored as null, so GetMagasinReception returns either
            // null or a non-zero number.
            if (no_magasin == 0)
            {
                _no_magasinreception = null;
                return;
            }
            _no_magasinreception = no_magasin;
        }

        /// <summary>
        /// Permet de lire le magasin de la reception
        /// </summary>
        /// <returns> Le magasin</returns>
        public long? GetMagasinReception()
        {
            return _no_magasinreception;
        }
        #endregion

        #region Methode additionnel
        /// <summary>
        /// Set le coef pa du bon de réception
        /// </summary>
        public void SetMvtCdeCoefPa(decimal CoefPa)
        {
            // The coefficient is only stored here; MiseAJourDesCde passes it to MetierRecCde
            // through SetAllCoefPa.
            _no_coefpaception = CoefPa;
        }

        /// <summary>
        /// Get le coef pa du bon de réception
        /// </summary>
        /// <returns>Coefficient sous forme d'un décimal</returns>
        public decimal GetMvtCdeCoefPa()
        {
            return _no_coefpaception;
        }
        #endregion

        #region MiseAjourCde
        /// <summary>
        /// Permet de mettre à jour les cdes !
        /// </summary>
        /// <param name="ContexteMetier"></param>
        public void MiseAJourDesCde(ContexteMetier ContexteMetier)
        {
            // Sends this header's received quantities back to its orders through MetierRecCde. The
            // reception store, collection, shown orders and purchase coefficient are set on MRC,
            // then each detail row in the reception store is added. MRC saves before the context
            // commits.
            MetierRecCde MRC = new MetierRecCde();

            // The closing handler is subscribed on the transaction before any work, so MRC.Cloture
            // is attached whatever happens afterwards.
            ContexteMetier.Transaction(true, false).EvCloture += delegate
            {
                MRC.Cloture(ContexteMetier);
            };

            try
            {
                // The reception store and collection are set on MRC before the orders are added to
                // it.
                MRC.SetMagasinReception(GetMagasinReception());
                MRC.SetAllNoCollection(GetMvtEntNoCollection());
                List<long> resultat_final = new List<long>();
                // Only orders still shown are passed, as listed by GetNoCdes.
                resultat_final.AddRange(GetNoCdes());
                MRC.AddEntCde(ContexteMetier, resultat_final);

                MRC.SetAllCoefPa(_no_coefpaception);

                // Rows are filtered on the header number and the reception store. The columns are
                // read in the order model, size, quantity and linked store, which is the argument
                // order of MRC.Add.
                ContexteMetier.SQLReader(String.Format(@"SELECT a.no_critmod, a.no_libtaille, qt_cde, mm.no_magasinlien
                                                            FROM mvtent AS e
                                                            LEFT JOIN mvtmagasin AS mm USING(no_mvtent) 
                                                            LEFT JOIN mvtlig AS l USING(no_mvtmagasin)
                                                            LEFT JOIN mvtdet AS d USING(no_mvtlig) 
                                                            LEFT JOIN article AS a USING(no_article)   
                                                            WHERE e.no_mvtent = {0} and mm.no_magasin = {1}", GetMvtEntNoMvtEnt(), GetMagasinReception()),
                    data => { MRC.Add(data.DataReader.GetInt64(0), data.DataReader.GetInt64(1), data.DataReader.GetInt32(2), data.DataReader.GetInt64(3)); });

                // MRC saves its changes before the context commit, so its writes fall inside the
                // committed transaction.
                MRC.Sauvegarde(ContexteMetier);

                ContexteMetier.Commit();
            }
            catch (Exception ex)
            {
                // Any failure rolls back the context and is rethrown as an Exception with the
                // message "RollBack", wrapping the original exception as its inner exception.
                ContexteMetier.RollBack();
                throw new Exception("RollBack", ex);
            }
        }
        #endregion

        #region Classe de comparasion
        /// <summary>
        /// Immutable comparison result: every value is set once by the constructor and exposed
        /// through read-only properties.
        /// </summary>
        public class MetierDiff : IMetierData
        {
            #region private
            private object[] _ModCrit;
            private object[] _Taille;
            private string _Erreur;
            private Typeligne _Typeligne;
            private int _Qte;
            private object[] _CodeRef;
            private string _Collection;
            private long _Code_Bon;
            #endregion
            #region Public
            /// <summary>
            /// No interne du modele de creation
            /// </summary>
            public object[] ModCrit
            {
                get { return _ModCrit; }
            }
            /// <summary>
            /// No interne du libelle de la taille
            /// </summary>
            public object[] Taille
            {
                get { return _Taille; }
            }
            /// <summary>
            /// Message d'erreur
            /// </summary>
            public string Erreur
            {
                get { return _Erreur; }
            }
            /// <summary>
            /// Type de ligne qui est dans le bon
            /// </summary>
            public Typeligne Typeligne
            {
                get { return _Typeligne; }
            }
            /// <summary>
            /// Qte dans le bon
            /// </summary>
            public int Qte
            {
                get { return _Qte; }
            }
            /// <summary>
            /// Collection du bon
            /// </summary>
            public string Collection
            {
                get { return _Collection; }
            }
            /// <summary>
            /// No interne du bon
            /// </summary>
            public long Code_Bon
            {
                get { return _Code_Bon; }
            }
            /// <summary>
            /// Codes reference de l'article
            /// </summary>
            public object[] CodeRef
            {
                get { return _CodeRef; }
            }
            #endregion
            #region Constructeur
            /// <summary>Ligne de message sans quantité ni bon.</summary>
            public MetierDiff(object[] ModCrit, object[] Taille, object[] CodeRef, string Erreur, Typeligne Typeligne) : this(ModCrit, Taille, CodeRef, Erreur, Typeligne, 0, "", 0) { }
            /// <summary>
            /// The arrays are stored by reference, so any later change the caller makes to them is
            /// visible through ModCrit, Taille and CodeRef.
            /// </summary>
            public MetierDiff(object[] ModCrit, object[] Taille, object[] CodeRef, string Erreur, Typeligne Typeligne, int Qte, string Collection, long Code_Bon)
            {
                _ModCrit = ModCrit;
                _Taille = Taille;
                _CodeRef = CodeRef;
                _Erreur = Erreur;
                _Typeligne = Typeligne;
                _Qte = Qte;
                _Collection = Collection;
                _Code_Bon = Code_Bon;
            }
            #endregion
        }
        #endregion

        #region Classe Action
        /// <summary>
        /// Classe permettant d'utiliser forcer le réappro sur un mouvement magasin
        /// </summary>
        public class MetierAction : CMetier
        {
            /// <summary>
            /// Création des tables Action
            /// </summary>
            protected override TClassTable[] NewClass(TClassTable Parent, CMetier.ContexteCMetier ContexteCMetier)
            {
                // The object has a single table collection built on Ref_Action, so ClassTables[0]
                // in the methods below refers to it.
                return new TClassTable[] 
                {
                    new TClassTables(Parent, new Ref_Action(), ContexteCMetier), 
                };
            }

            /// <summary>
            /// Methode chargeant le contenu d'une liste d'action
            /// </summary>
            /// <param name="CM">Contexte Metier</param>
            /// <param name="Nos">Liste des no_internes</param>
            public void Load(ContexteMetier CM, List<string> Nos)
            {
                // Loads only the store movements whose internal number is in Nos. The WHERE text
                // is built from the table alias and the name of the internal number column.
                base.Load(CM, new ChampWhere(ClassTables[0].Comportement.Alias, string.Format("{0}.{1} IN({2})", ClassTables[0].Comportement.Alias, ClassTables[0].Comportement.NomNo_Interne, StringSQL.GenerationIN(Nos)), "", ""));
            }

            /// <summary>
            /// Methode Forcant l'action
            /// </summary>
            /// <param name="Action">L'action a enregistrer</param>
            public void SetAction(bool Action)
            {
                // Writes the same action value on every loaded row.
                foreach (TClassTable CT in ClassTables[0])
                {
                    CT["action"] = Action;
                }
            }

            /// <summary>
            /// Methode Forcant l'action globalement
            /// </summary>
            /// <param name="Action">L'action a enregistrer</param>
            /// <param name="no_ent">no_interne du mouvement magasin</param>
            public void SetAction(string no_ent, bool Action)
            {
                foreach (TClassTable CT in ClassTables[0])
                {
                    // Targets the row that GetNo finds for no_ent.
                    ClassTables[0].GetNo(no_ent)["action"] = Action;
                }
            }

            public override List<int> ListCheckData(ContexteMetier ContexteMetier)
            {
                // Returns an empty list, so no check codes are reported for this object.
                return new List<int>();
            }
            /// <summary>
            /// Classe de reference des Rattrapage
            /// </summary>
            public class Ref_Action : TRefTable
            {
                /// <summary>
                /// Restricted view of mvtmagasin: no_mvtmagasin is read, action is written in full,
                /// and every other column is off.
                /// </summary>
                public Ref_Action()
                    : base("mvtmagasin") 
                {
                    EvConstruction += (sender, e) =>
                    {
                        e.Parent.Comportement.ForceAll(TypeRW.Off);
                        e.Parent.Comportement.Force(TypeRW.Read, new string[] { "no_mvtmagasin" });
                        e.Parent.Comportement.Force(TypeRW.WriteAll, new string[] { "action" });
                    };
                    EvAddNewClassTable += (sender, e) =>
                    {
                        // e.Champs is read as an object array in the order no_mvtmagasin,
                        // no_magasin, action. An array with fewer than three elements throws
                        // IndexOutOfRangeException.
                        e.ClassTable["no_mvtmagasin"] = ((object[])e.Champs)[0];
                        e.ClassTable["no_magasin"] = ((object[])e.Champs)[1];
                        e.ClassTable["action"] = ((object[])e.Champs)[2];
                    };
                }
            }
        }
        #endregion

    }
}
