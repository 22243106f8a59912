/*
 * Integration tests for the movement business object, run against a live database. Each test seeds
 * reference rows (size grid, size, model, criteria, article, collection, and sometimes whole
 * movements) with direct SQL, drives MetierMvt through a replication context or a client context,
 * then reads mvtent, mvtmagasin, mvtlig and mvtdet back to check quantities. CritMod is shared by
 * both test classes and builds the minimal catalogue one model needs. Every seeded key is computed
 * inside its INSERT as MAX + 1 of the table. Tests that create or import movements first store a
 * new collection number in the "CollectionDefaut" user parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using global::norteRo.Metier.Mouvement;
using global::RepGestionBase;
using global::TemplateObjet;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.norteRo
{
    public class MvtJobs
    {
        /// <summary>
        /// Each test calls CreateEnvironment on this daemon to build its disposable replication
        /// context; xUnit creates a new class instance per test, so each test gets its own daemon.
        /// </summary>
        private readonly ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);
        /// <summary>
        /// Progress treatment writing to the application log, passed to every
        /// DisposableContexteReplicateur.Init call.
        /// </summary>
        private readonly ProgressTraitment Tt = new ProgressTraitment(logger.ULog.AppLog);

        /// <summary>Modèle d'une couleur et d'une taille, son article dans le magasin ; rend le numéro de la couleur.</summary>
        internal static long CritMod(long NoMagasin)
        {
            // COALESCE(MAX(...), 0) + 1 gives key 1 on an empty table, otherwise one above the
            // current highest. RETURNING hands the new key back through Db.Scalar.
            long Grille = Convert.ToInt64(Db.Scalar("INSERT INTO grille_taille (no_grille_taille, libelle) SELECT COALESCE(MAX(no_grille_taille), 0) + 1, @p0 FROM grille_taille RETURNING no_grille_taille", Db.Code()));
            // A single size with order 1 in the new grid; callers address it as size 1.
            long Taille = Convert.ToInt64(Db.Scalar("INSERT INTO libtaille (no_libtaille, no_grille_taille, ordre, libelle) SELECT COALESCE(MAX(no_libtaille), 0) + 1, @p0, 1, 'U' FROM libtaille RETURNING no_libtaille", Grille));
            long Modele = Convert.ToInt64(Db.Scalar("INSERT INTO modele (no_modele, code_modele, libelle, no_grille_taille) SELECT COALESCE(MAX(no_modele), 0) + 1, @p0, 'Pull', @p1 FROM modele RETURNING no_modele", "M" + Db.Code(), Grille));
            long Crit = Convert.ToInt64(Db.Scalar("INSERT INTO critmod (no_critmod, no_modele, no_niveau1, no_niveau2, no_niveau3, no_niveau4) SELECT COALESCE(MAX(no_critmod), 0) + 1, @p0, 16384, 16384, 16384, 16384 FROM critmod RETURNING no_critmod", Modele));
            // No RETURNING here, so the Scalar result is ignored. The article number is not
            // returned; callers that need it look it up by no_critmod, as
            // RemaindersOfSeveralMovementsOfOneModelAllCount does.
            Db.Scalar("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, pa, pamp, pva) SELECT COALESCE(MAX(no_article), 0) + 1, @p0, @p1, @p2, 10, 10, 25 FROM article", Crit, Taille, NoMagasin);
            return Crit;
        }

        [Fact]
        public void StockAdjustmentSavedThroughTheEngineWritesItsStoreMovementAndSizeDetail()
        {
            // Store 16385 is used both as the article's store and as both ends of the movement.
            long Crit = CritMod(16385);
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                Ctx.UserParams.SetValue("CollectionDefaut", Db.Scalar("INSERT INTO collection (no_collection, libelle) SELECT COALESCE(MAX(no_collection), 0) + 1, 'Hiver' FROM collection RETURNING no_collection").ToString());
                // The default collection must already be set when the movement is created.
                MetierMvt Mvt = MetierMvt.CreateMvt(Ctx, MetierMvt.TypeUniversalMvt.AE);
                Mvt.SetMvtEntLibelle("Ajustement " + Crit);
                Mvt.SetMagasins(16385, true);
                Mvt.LoadCritMod(Ctx, Crit);
                // Sets quantity 3 on size 1 of the model loaded just before; the final assertion
                // reads that 3 back from mvtdet.qt_cde.
                Mvt.GetTransfert(16385, 16385, Crit).SetQuantite(Ctx, 1, 3);
                // ListCheckData returns the failed check codes, so an empty list means the
                // movement may be saved.
                Assert.Empty(Mvt.ListCheckData(Ctx));
                Mvt.Sauvegarde(Ctx, true);

                // soustype is compared with the enum cast to int, which is how the movement type
                // is found in mvtmagasin.
                Assert.Equal(3L, Convert.ToInt64(Db.Scalar("SELECT sum(d.qt_cde) FROM mvtdet AS d JOIN mvtlig AS l USING(no_mvtlig) JOIN mvtmagasin AS m USING(no_mvtmagasin) WHERE l.no_critmod = @p0 AND m.no_magasin = 16385 AND m.soustype = @p1",
                    Crit, (int)MetierMvt.TypeUniversalMvt.AE)));
            }
        }

        [Fact]
        public void AnImportedMovementIsSavedInABlockPerModelAndReadBackWhole()
        {
            // Two models in the same store, so both import lines share their stores and movement
            // type.
            long Crit1 = CritMod(16385), Crit2 = CritMod(16385);
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                string Collection = Db.Scalar("INSERT INTO collection (no_collection, libelle) SELECT COALESCE(MAX(no_collection), 0) + 1, 'Hiver' FROM collection RETURNING no_collection").ToString();
                Ctx.UserParams.SetValue("CollectionDefaut", Collection);
                var Lignes = new Dictionary<string, MetierMvt.LigneTra>();
                foreach (long Crit in new[] { Crit1, Crit2 })
                {
                    var L = new MetierMvt.LigneTra { DateTra = DateTime.Today, No_CritMod = Crit.ToString(), No_MagasinE = "16385", No_MagasinR = "16385", No_Collection = Collection, TypeUniversalMvt = MetierMvt.TypeUniversalMvt.AE };
                    // The quantity depends on the criteria number and falls in 1..7; for example,
                    // Crit 10 gives 10 % 7 + 1 = 4. The same expression is asserted per model at
                    // the end.
                    L.Tailles.Add("1", new MetierMvt.LigneTra.CTailles(1) { Qte = (int)(Crit % 7) + 1 });
                    Lignes.Add(Crit.ToString(), L);
                }
                var Mvts = new Dictionary<string, MetierMvt>();
                // Fills Mvts with the movements it builds and labels the document "Import " +
                // Crit1, which the queries below search on.
                MetierMvt.ImportationTransfert(Ctx, Lignes, Mvts, "Import " + Crit1, 1, ClotureAuto: false);

                // Both lines end up in one movement object.
                Assert.Single(Mvts);
                string Det = "FROM mvtdet AS d JOIN mvtlig AS l USING(no_mvtlig) JOIN mvtmagasin AS m USING(no_mvtmagasin) JOIN mvtent AS e USING(no_mvtent) WHERE e.libelle = @p0";
                // Counting distinct documents reached from the details, and then all documents
                // with the label, shows that both models' blocks went into a single mvtent.
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(DISTINCT e.no_mvtent) " + Det, "Import " + Crit1)));
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM mvtent WHERE libelle = @p0", "Import " + Crit1)));
                // Each model keeps its own quantity, so neither block overwrote the other.
                foreach (long Crit in new[] { Crit1, Crit2 })
                    Assert.Equal((int)(Crit % 7) + 1, Convert.ToInt32(Db.Scalar("SELECT sum(d.qt_cde) " + Det + " AND l.no_critmod = @p1", "Import " + Crit1, Crit)));
            }
        }

        [Fact]
        public void TransferUpdateWithoutBackorderClosesTheSizeMissingFromTheFile()
        {
            // Bon de réception de transfert (typeent 0x80) de deux tailles de 3 ; le fichier n'en livre que la première.
            long Grille = Convert.ToInt64(Db.Scalar("INSERT INTO grille_taille (no_grille_taille, libelle) SELECT COALESCE(MAX(no_grille_taille), 0) + 1, @p0 FROM grille_taille RETURNING no_grille_taille", Db.Code()));
            long Modele = Convert.ToInt64(Db.Scalar("INSERT INTO modele (no_modele, code_modele, libelle, no_grille_taille) SELECT COALESCE(MAX(no_modele), 0) + 1, @p0, 'Pull', @p1 FROM modele RETURNING no_modele", "M" + Db.Code(), Grille));
            long Crit = Convert.ToInt64(Db.Scalar("INSERT INTO critmod (no_critmod, no_modele) SELECT COALESCE(MAX(no_critmod), 0) + 1, @p0 FROM critmod RETURNING no_critmod", Modele));
            long Collection = Convert.ToInt64(Db.Scalar("INSERT INTO collection (no_collection, libelle) SELECT COALESCE(MAX(no_collection), 0) + 1, 'Hiver' FROM collection RETURNING no_collection"));
            long Ent = Convert.ToInt64(Db.Scalar("INSERT INTO mvtent (no_mvtent, libelle, no_collection) SELECT COALESCE(MAX(no_mvtent), 0) + 1, 'Transfert', @p0 FROM mvtent RETURNING no_mvtent", Collection));
            // typeent 128 is the transfer receipt named in the comment above. t_qt_cde 6 is the
            // total of the two sizes with 3 each.
            long Bon = Convert.ToInt64(Db.Scalar("INSERT INTO mvtmagasin (no_mvtmagasin, no_mvtent, no_magasin, no_magasinlien, no_collection, typeent, datevaleur, t_qt_cde) SELECT COALESCE(MAX(no_mvtmagasin), 0) + 1, @p0, 16385, 16385, @p1, 128, now(), 6 FROM mvtmagasin RETURNING no_mvtmagasin", Ent, Collection));
            long Lig = Convert.ToInt64(Db.Scalar("INSERT INTO mvtlig (no_mvtlig, no_mvtmagasin, no_critmod, code_ligne) SELECT COALESCE(MAX(no_mvtlig), 0) + 1, @p0, @p1, 1 FROM mvtlig RETURNING no_mvtlig", Bon, Crit));
            long[] Dets = new long[2];
            // Creates sizes of order 1 and 2, each with an article and a detail of 3 ordered.
            // Dets[Ordre - 1] keeps the detail keys for the assertions.
            for (int Ordre = 1; Ordre <= 2; Ordre++)
            {
                long Taille = Convert.ToInt64(Db.Scalar("INSERT INTO libtaille (no_libtaille, no_grille_taille, ordre, libelle) SELECT COALESCE(MAX(no_libtaille), 0) + 1, @p0, @p1, 'T' FROM libtaille RETURNING no_libtaille", Grille, Ordre));
                long Article = Convert.ToInt64(Db.Scalar("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin) SELECT COALESCE(MAX(no_article), 0) + 1, @p0, @p1, 16385 FROM article RETURNING no_article", Crit, Taille));
                Dets[Ordre - 1] = Convert.ToInt64(Db.Scalar("INSERT INTO mvtdet (no_mvtdet, no_mvtlig, no_article, no_libtaille, qt_cde) SELECT COALESCE(MAX(no_mvtdet), 0) + 1, @p0, @p1, @p2, 3 FROM mvtdet RETURNING no_mvtdet", Lig, Article, Taille));
            }
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                Ctx.UserParams.SetValue("CollectionDefaut", Collection.ToString());
                // The line carries only the model and stores; the date, collection and type are
                // not set as in the import test.
                var L = new MetierMvt.LigneTra { No_CritMod = Crit.ToString(), No_MagasinE = "16385", No_MagasinR = "16385" };
                L.Tailles.Add("1", new MetierMvt.LigneTra.CTailles(1) { Qte = 3 });
                // The line key combines criteria, sending store and receiving store. The receipt
                // is passed by number, and false selects the no-backorder path that the test name
                // describes.
                MetierMvt.ImportationTransfertAJourTransfert(Ctx, new Dictionary<string, MetierMvt.LigneTra> { { Crit + "-16385-16385", L } }, new Dictionary<string, MetierMvt>(),
                    "Mise à jour", new List<long> { Bon }, false, null, new Dictionary<string, MetierMvt.RefErreur>());
            }
            // Hors reliquat, la taille absente du fichier est soldée : ce qui restait à recevoir passe en qt_a.
            Assert.Equal(3, Convert.ToInt32(Db.Scalar("SELECT qt_mvt FROM mvtdet WHERE no_mvtdet = @p0", Dets[0])));
            // The size the file omits has its remaining 3 moved to qt_a.
            Assert.Equal(3, Convert.ToInt32(Db.Scalar("SELECT qt_a FROM mvtdet WHERE no_mvtdet = @p0", Dets[1])));
        }

        [Fact]
        public void RemaindersOfSeveralMovementsOfOneModelAllCount()
        {
            // Deux bons de réception de transfert (typeent 0x80), même modèle, mêmes magasins, même taille : 3 demandés, 1 reçu chacun.
            long Crit = CritMod(16385);
            // Fetches the single article that CritMod created for this model.
            long Article = Convert.ToInt64(Db.Scalar("SELECT no_article FROM article WHERE no_critmod = @p0", Crit));
            var Bons = new List<long>();
            for (int i = 0; i < 2; i++)
            {
                // These receipts get no mvtent row. Both use the same stores and typeent 128.
                Bons.Add(Convert.ToInt64(Db.Scalar("INSERT INTO mvtmagasin (no_mvtmagasin, no_magasin, no_magasinlien, typeent, maj, datevaleur) SELECT COALESCE(MAX(no_mvtmagasin), 0) + 1, 16385, 16385, 128, 5, now() FROM mvtmagasin RETURNING no_mvtmagasin")));
                long Lig = Convert.ToInt64(Db.Scalar("INSERT INTO mvtlig (no_mvtlig, no_mvtmagasin, no_critmod, code_ligne) SELECT COALESCE(MAX(no_mvtlig), 0) + 1, @p0, @p1, 1 FROM mvtlig RETURNING no_mvtlig", Bons[i], Crit));
                // 3 ordered and 1 already received leaves a remainder of 2 on each receipt.
                Db.Scalar("INSERT INTO mvtdet (no_mvtdet, no_mvtlig, no_article, qt_cde, qt_mvtcde) SELECT COALESCE(MAX(no_mvtdet), 0) + 1, @p0, @p1, 3, 1 FROM mvtdet", Lig, Article);
            }
            // L'avoir sur reliquat lit les restants avec leur quantité (son retour, un mouvement entre deux magasins, demande des vues de magasins que le schéma n'a pas).
            MethodInfo Calcul = typeof(MetierMvt).GetMethod("CalculReliquats", BindingFlags.NonPublic | BindingFlags.Static);
            // The dictionary is built from the declared type of the third parameter, so the test
            // never names that nested type and handles it only as IDictionary.
            var DicTra = (IDictionary)Activator.CreateInstance(Calcul.GetParameters()[2].ParameterType);
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
                Calcul.Invoke(null, new object[] { Ctx, Bons, DicTra, true });
            int Total = 0;
            // DicTra holds a dictionary of lists per entry. Qte is a method on each transfer item
            // and is invoked by reflection. Expected total: 2 receipts × (3 − 1) = 4.
            foreach (IDictionary Tailles in DicTra.Values)
                foreach (IList Lignes in Tailles.Values)
                    foreach (object Tra in Lignes)
                        Total += (int)Tra.GetType().GetMethod("Qte").Invoke(Tra, null);
            // Les 2 restants de chacun des deux bons.
            Assert.Equal(4, Total);
        }

        [Fact]
        public void WholesaleSaleValidatedBooksItsOrderedQuantityAsMoved()
        {
            long Crit = CritMod(16385);
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                Ctx.UserParams.SetValue("CollectionDefaut", Db.Scalar("INSERT INTO collection (no_collection, libelle) SELECT COALESCE(MAX(no_collection), 0) + 1, 'Hiver' FROM collection RETURNING no_collection").ToString());
                MetierMvt Mvt = MetierMvt.CreateMvt(Ctx, MetierMvt.TypeUniversalMvt.VteEnGros);
                Mvt.SetMagasins(16385, true);
                Mvt.LoadCritMod(Ctx, Crit);
                Mvt.GetTransfert(16385, 16385, Crit).SetQuantite(Ctx, 1, 2);
                // Une vente demande son client (4) ; 0 n'en est pas un. Sans l'option de licence des tarifs de vente,
                // la vente en gros n'a aucune politique de prix permise (10).
                Mvt.SetMvtEntNoMembre(0);
                Mvt.SetMvtEntPolitiquePrixCession(MetierMvt.PolitiquePrixCession.Tarification, Ctx);
                // The codes come back in ascending order, and the list comparison depends on that
                // order.
                Assert.Equal(new List<int> { 4, 10 }, Mvt.ListCheckData(Ctx));
                Mvt.SetMvtEntNoMembre(16385);
                // With a real member, only the licence-dependent code 10 remains. The sale is
                // still saved and validated below.
                Assert.Equal(new List<int> { 10 }, Mvt.ListCheckData(Ctx));
                Mvt.Sauvegarde(Ctx);
                // Validation runs after saving; the assertions read the validated state.
                Mvt.SetValideMvt(Ctx);

                string Det = "FROM mvtdet AS d JOIN mvtlig AS l USING(no_mvtlig) JOIN mvtmagasin AS m USING(no_mvtmagasin) WHERE l.no_critmod = @p0";
                // Only one detail exists for this model, so Scalar reads that single row;
                // validation turned the 2 ordered into 2 moved.
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT d.qt_mvt " + Det, Crit)));
                // After validation, the store movement's maj reads 1.
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT m.maj " + Det, Crit)));
            }
        }
    }

    // A movement copied from the client, with the service console running and the link logged in.
    public class MvtCopieJobs : IClassFixture<global::Tests.LanveTo.ServiceFixture>
    {
        /// <summary>
        /// Relies on ServiceFixture for the running service console and logged-in link, since the
        /// client context below goes through it.
        /// </summary>
        [Fact]
        public void AMovementIsCopiedAsADraftWithItsLinesAndItsLink()
        {
            // The catalogue is seeded with MvtJobs.CritMod so both test classes share one seeding
            // path.
            long Crit1 = MvtJobs.CritMod(16385), Crit2 = MvtJobs.CritMod(16385);
            // A context of the client: the copy's blocks are kept until the transaction's COMMIT sends them in one operation.
            var Ctx = new LienSGBDM.ContexteFrontEnd(new DesignProgress.Traitment());
            Ctx.UserParams.SetValue("CollectionDefaut", Db.Scalar("INSERT INTO collection (no_collection, libelle) SELECT COALESCE(MAX(no_collection), 0) + 1, 'Hiver' FROM collection RETURNING no_collection").ToString());
            // A wholesale sale of two models, saved model by model.
            MetierMvt Mvt = MetierMvt.CreateMvt(Ctx, MetierMvt.TypeUniversalMvt.VteEnGros);
            Mvt.SetMvtEntLibelle("Copie " + Crit1);
            Mvt.SetMagasins(16385, true);
            Mvt.SetMvtEntNoMembre(16385);
            foreach (long Crit in new[] { Crit1, Crit2 })
            {
                Mvt.LoadCritMod(Ctx, Crit);
                // Model 1 gets 3 and model 2 gets 5, so the copy's per-model sums can be told
                // apart.
                Mvt.GetTransfert(16385, 16385, Crit).SetQuantite(Ctx, 1, Crit == Crit1 ? 3 : 5);
                // Saving inside the loop writes one block per model into the same document.
                Mvt.Sauvegarde(Ctx);
            }
            // The number of the saved document, used to reload it and to tell the copy apart from
            // it.
            long Source = Mvt.GetMvtEntNoMvtEnt();

            // The document is reloaded by its number as a string and then cloned as a draft.
            MetierMvt.LoadFromMetierMvtEnt(Ctx, Source.ToString()).SetCloneMvt(Ctx, MetierMvt.CloneType.Brouillon);

            // The copy: one more document, its store movement linked to the source's, each model ordered as in the source, nothing moved yet.
            Assert.Equal(2L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM mvtent WHERE libelle = @p0", "Copie " + Crit1)));
            // Assumes the copy has exactly one store movement; Scalar reads its key.
            long Copie = Convert.ToInt64(Db.Scalar("SELECT m.no_mvtmagasin FROM mvtmagasin AS m JOIN mvtent AS e USING(no_mvtent) WHERE e.libelle = @p0 AND e.no_mvtent <> @p1", "Copie " + Crit1, Source));
            // The link row points from the copy's store movement (vers) to the source's (ref).
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM mvtmagasinlien AS k JOIN mvtmagasin AS m ON (m.no_mvtmagasin = k.no_mvtmagasinref) WHERE k.no_mvtmagasinvers = @p0 AND m.no_mvtent = @p1", Copie, Source)));
            string Det = "FROM mvtdet AS d JOIN mvtlig AS l USING(no_mvtlig) WHERE l.no_mvtmagasin = @p0 AND l.no_critmod = @p1";
            foreach (long Crit in new[] { Crit1, Crit2 })
            {
                // Each model's ordered quantity is copied unchanged.
                Assert.Equal(Crit == Crit1 ? 3 : 5, Convert.ToInt32(Db.Scalar("SELECT sum(d.qt_cde) " + Det, Copie, Crit)));
                // A draft carries nothing as moved, even though its source was saved with
                // quantities.
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT sum(d.qt_mvt) " + Det, Copie, Crit)));
            }
        }
    }
}
