using System;
using System.Collections.Generic;
using global::norteRo.Metier.Mouvement;
using global::RepGestionBase;
using global::TemplateObjet;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.norteRo
{
    public class MvtJobs
    {
        private readonly ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);
        private readonly ProgressTraitment Tt = new ProgressTraitment(logger.ULog.AppLog);

        /// <summary>Modèle d'une couleur et d'une taille, son article dans le magasin ; rend le numéro de la couleur.</summary>
        private static long CritMod(long NoMagasin)
        {
            long Grille = Convert.ToInt64(Db.Scalar("INSERT INTO grille_taille (no_grille_taille, libelle) SELECT COALESCE(MAX(no_grille_taille), 0) + 1, @p0 FROM grille_taille RETURNING no_grille_taille", Db.Code()));
            long Taille = Convert.ToInt64(Db.Scalar("INSERT INTO libtaille (no_libtaille, no_grille_taille, ordre, libelle) SELECT COALESCE(MAX(no_libtaille), 0) + 1, @p0, 1, 'U' FROM libtaille RETURNING no_libtaille", Grille));
            long Modele = Convert.ToInt64(Db.Scalar("INSERT INTO modele (no_modele, code_modele, libelle, no_grille_taille) SELECT COALESCE(MAX(no_modele), 0) + 1, @p0, 'Pull', @p1 FROM modele RETURNING no_modele", "M" + Db.Code(), Grille));
            long Crit = Convert.ToInt64(Db.Scalar("INSERT INTO critmod (no_critmod, no_modele, no_niveau1, no_niveau2, no_niveau3, no_niveau4) SELECT COALESCE(MAX(no_critmod), 0) + 1, @p0, 16384, 16384, 16384, 16384 FROM critmod RETURNING no_critmod", Modele));
            Db.Scalar("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, pa, pamp, pva) SELECT COALESCE(MAX(no_article), 0) + 1, @p0, @p1, @p2, 10, 10, 25 FROM article", Crit, Taille, NoMagasin);
            return Crit;
        }

        [Fact]
        public void StockAdjustmentSavedThroughTheEngineWritesItsStoreMovementAndSizeDetail()
        {
            long Crit = CritMod(16385);
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                Ctx.UserParams.SetValue("CollectionDefaut", Db.Scalar("INSERT INTO collection (no_collection, libelle) SELECT COALESCE(MAX(no_collection), 0) + 1, 'Hiver' FROM collection RETURNING no_collection").ToString());
                MetierMvt Mvt = MetierMvt.CreateMvt(Ctx, MetierMvt.TypeUniversalMvt.AE);
                Mvt.SetMvtEntLibelle("Ajustement " + Crit);
                Mvt.SetMagasins(16385, true);
                Mvt.LoadCritMod(Ctx, Crit);
                Mvt.GetTransfert(16385, 16385, Crit).SetQuantite(Ctx, 1, 3);
                Assert.Empty(Mvt.ListCheckData(Ctx));
                Mvt.Sauvegarde(Ctx, true);

                Assert.Equal(3L, Convert.ToInt64(Db.Scalar("SELECT sum(d.qt_cde) FROM mvtdet AS d JOIN mvtlig AS l USING(no_mvtlig) JOIN mvtmagasin AS m USING(no_mvtmagasin) WHERE l.no_critmod = @p0 AND m.no_magasin = 16385 AND m.soustype = @p1",
                    Crit, (int)MetierMvt.TypeUniversalMvt.AE)));
            }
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
                Assert.Equal(new List<int> { 4, 10 }, Mvt.ListCheckData(Ctx));
                Mvt.SetMvtEntNoMembre(16385);
                Assert.Equal(new List<int> { 10 }, Mvt.ListCheckData(Ctx));
                Mvt.Sauvegarde(Ctx);
                Mvt.SetValideMvt(Ctx);

                string Det = "FROM mvtdet AS d JOIN mvtlig AS l USING(no_mvtlig) JOIN mvtmagasin AS m USING(no_mvtmagasin) WHERE l.no_critmod = @p0";
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT d.qt_mvt " + Det, Crit)));
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT m.maj " + Det, Crit)));
            }
        }
    }
}
