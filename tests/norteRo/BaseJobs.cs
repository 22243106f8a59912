using System;
using System.Collections.Generic;
using global::norteRo.Metier.BaseSetup;
using global::norteRo.Metier.Mouvement;
using global::RepGestionBase;
using global::TemplateObjet;
using Tests.RepGestionBase;
using Xunit;
using Intervale = global::norteRo.Metier.Mouvement.MetierFacture.IntervaleFacturation;

namespace Tests.norteRo
{
    public class BaseJobs
    {
        private readonly ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);
        private readonly ProgressTraitment Tt = new ProgressTraitment(logger.ULog.AppLog);

        private static long NbLiens(long NoCompte, long NoSousFamille)
        {
            return Convert.ToInt64(Db.Scalar("SELECT count(*) FROM cpt_liencomptarfs WHERE no_cpt_compte = @p0 AND no_sous_famille = @p1 AND quarantaine = 0", NoCompte, NoSousFamille));
        }

        [Fact]
        public void AccountLinkedToSubFamiliesKeepsOnlyTheRequestedLinksAfterReload()
        {
            string Compte = "411" + Db.Code();
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                MetierCptCompte Cpt = new MetierCptCompte();
                Cpt.SetCptCompteSens(SensCompta.Credit);
                Cpt.SetCptLienComptaRFS(new List<long> { 5, 7 });
                Assert.Equal(new List<int> { 1, 2, 4 }, Cpt.ListCheckData(Ctx));
                Cpt.SetCptCompteLibelle(" Ventes ");
                Cpt.SetCptCompteCompte(Compte.ToUpper());
                Cpt.SetCptCompteNoMagasin(16385);
                Assert.Empty(Cpt.ListCheckData(Ctx));
                Cpt.Sauvegarde(Ctx, true);
                long No = Convert.ToInt64(Db.Scalar("SELECT no_cpt_compte FROM cpt_compte WHERE compte = @p0", Compte));
                Assert.Equal(1L, NbLiens(No, 5));

                MetierCptCompte Lu = MetierCptCompte.LoadFromCptCompte(Ctx, No.ToString());
                Assert.Equal(LienCompta.LienRFS, Lu.GetCptCompteLien());
                Assert.Equal("ventes", Lu.GetCptCompteLibelle());
                Lu.SetCptLienComptaRFS(new List<string> { "7", "9" });
                Lu.Sauvegarde(Ctx);
                Assert.Equal(new long[] { 0, 1, 1 }, new[] { NbLiens(No, 5), NbLiens(No, 7), NbLiens(No, 9) });
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM cpt_liencomptarfs WHERE no_cpt_compte = @p0 AND no_sous_famille = 9 AND sens = 1 AND no_magasin = 16385", No)));
            }
        }

        [Fact]
        public void AutomaticInvoicingCoversTheLastClosedPeriod()
        {
            // Mois de 30 jours avec un jour de facturation 31 : tout avril ; semaine : jusqu'au dimanche précédent, non compris le jour même.
            Tuple<DateTime, DateTime> Mois = MetierFacture.GetDatesWithIntervaleFacturation(Intervale.Mensuelle, new DateTime(2026, 5, 3, 10, 0, 0), DayOfWeek.Monday, 31);
            Assert.Equal(new DateTime(2026, 4, 1), Mois.Item1);
            Assert.Equal(new DateTime(2026, 4, 30, 23, 59, 59), Mois.Item2);
            Tuple<DateTime, DateTime> Semaine = MetierFacture.GetDatesWithIntervaleFacturation(Intervale.Hebdomadaire, new DateTime(2026, 12, 13), DayOfWeek.Sunday, 1);
            Assert.Equal(new DateTime(2026, 11, 29), Semaine.Item1);
            Assert.Equal(new DateTime(2026, 12, 6, 23, 59, 59), Semaine.Item2);
        }

        [Fact]
        public void SizeGridSavesOnlyTheSizesLeftAfterDeletionsAndTheListing()
        {
            string Grille = "t" + Db.Code();
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                MetierGrilleTaille Metier = new MetierGrilleTaille(Ctx.UserParams);
                Metier.SetGrilleTailleLibelle(Grille);
                // Une taille supprimée par l'utilisateur reste supprimée : la grille n'a plus de taille.
                Metier.DeleteLibTaille(Metier.AddLibTaille("xs", 1));
                Assert.Equal(new List<int> { 6 }, Metier.ListCheckData(Ctx));
                // Ordre 1 doublé : la liste garde le premier ; à l'ordre 2, la taille ajoutée à la place d'une supprimée.
                Metier.AddLibTaille("s", 1);
                Metier.AddLibTaille("s2", 1);
                Metier.DeleteLibTaille(Metier.AddLibTaille("m", 2));
                Metier.AddLibTaille("l", 2);
                Assert.Equal(new[] { "s", "l" }, Metier.GetLibTailles().GetRange(0, 2).ConvertAll(T => T.Libelle));
                Assert.Empty(Metier.ListCheckData(Ctx));
                Metier.Sauvegarde(Ctx, true);
                Assert.Equal("s,l", Db.Scalar("SELECT string_agg(l.libelle, ',' ORDER BY l.ordre) FROM libtaille AS l JOIN grille_taille AS g USING (no_grille_taille) WHERE g.libelle = @p0 AND l.quarantaine = 0", Grille));
            }
        }

        [Fact]
        public void NextOpenDayOfAnUnknownShopCountsEveryDay()
        {
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                Assert.Equal(DateTime.Today.AddDays(2), MetierMagasin.NextOpenDay(Ctx, "987654321", 2).Date);
            }
        }

        [Fact]
        public void TaxesListedForOneCountryKeepTheTaxesOfTheOtherCountries()
        {
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                MetierGroupeTaxe Groupe = new MetierGroupeTaxe();
                Groupe.AddTaxe(Ctx, 16385L);
                Groupe.AddTaxe(Ctx, 16386L);
                Assert.Single(Groupe.GetTaxes(16385L));
                Assert.Single(Groupe.GetTaxes(16386L));
            }
        }

        [Fact]
        public void WithoutASecondCurrencyAPriceConvertsBetweenTheFirstAndTheBase()
        {
            // Taux 2 sans multi-parité : 10 de la monnaie valent 20 de la monnaie de base.
            MetierMonnaiesParites Monnaie = new MetierMonnaiesParites();
            Monnaie.SetPariteParite(2m);
            Monnaie.SetPariteMultiParite(false);
            MetierMonnaiesParites.Parite VersBase = new MetierMonnaiesParites.Parite(Monnaie, null);
            Assert.Equal(20m, VersBase.ToNormal1(10m));
            Assert.Equal(20m, VersBase.Monnaie1ToMonnaie2(10m));
            Assert.Equal(10m, VersBase.Monnaie2ToMonnaie1(20m));
        }
    }
}
