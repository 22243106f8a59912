using System;
using System.Collections.Generic;
using global::norteRo;
using global::norteRo.Metier.BaseSetup;
using global::RepGestionBase;
using global::TemplateObjet;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.norteRo
{
    public class NorteRoJobs
    {
        private readonly ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);
        private readonly ProgressTraitment Tt = new ProgressTraitment(logger.ULog.AppLog);

        [Fact]
        public void BankIsCreatedLoadedAndModifiedThroughTheService()
        {
            string Nom = "Banque " + Db.Code();
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                MetierBanque Banque = new MetierBanque();
                Banque.SetBanqueNoPays(0);
                Assert.Equal(new List<int> { 1, 2 }, Banque.ListCheckData(Ctx));
                Banque.SetBanqueNom(" " + Nom + " ");
                Banque.SetBanqueVille("Lyon");
                Banque.SetBanqueNoPays();
                Assert.Empty(Banque.ListCheckData(Ctx));
                Banque.Sauvegarde(Ctx, true);

                long No = Convert.ToInt64(Db.Scalar("SELECT no_banque FROM banque WHERE nom = @p0", Nom.ToLower()));
                Assert.False(Banque.IsCreation());

                MetierBanque Lue = MetierBanque.LoadFromBanque(Ctx, No.ToString());
                Assert.Equal("lyon", Lue.GetBanqueVille());
                Assert.Equal(1949696L, Lue.GetBanqueNoPays());
                Lue.SetBanqueAdresse1("1 rue du Port");
                Lue.Sauvegarde(Ctx);
                Assert.Equal("1 rue du Port", Db.Scalar("SELECT adresse1 FROM banque WHERE no_banque = @p0", No));
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM banque WHERE nom = @p0", Nom.ToLower())));
            }
        }

        [Fact]
        public void SubFamilyCreatedUnderItsFamilyIsFoundByItsCode()
        {
            string CodeRayon = Db.Code().Substring(0, 6);
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                MetierRayon Rayon = new MetierRayon();
                Rayon.SetRayonCodeRayon(CodeRayon);
                Rayon.SetRayonLibelle("Homme");
                Rayon.Sauvegarde(Ctx, true);

                MetierFamille Famille = MetierFamille.CreateFromRayon(Ctx, Rayon.GetRayonNoRayon());
                Famille.SetFamilleCodeFamille("b");
                Famille.SetFamilleLibelle("Hauts");
                Famille.Sauvegarde(Ctx, true);
                Assert.Equal(Rayon.GetRayonNoRayon(), Famille.GetFamilleNoRayon());

                MetierSousFamille SousFamille = MetierSousFamille.CreateFromFamille(Ctx, Famille.GetFamilleNoFamille());
                SousFamille.SetSousFamilleCodeSousFamille("c");
                SousFamille.SetSousFamilleLibelle("Chemises");
                SousFamille.Sauvegarde(Ctx, true);

                QueVeuxTu Recherche = new QueVeuxTu();
                Recherche.Rechercher(Ctx, "T*" + CodeRayon + "bc");
                QueVeuxTu.RetourSousFamille Trouve = Assert.IsType<QueVeuxTu.RetourSousFamille>(Assert.Single(Recherche.Informations));
                Assert.Equal(QueVeuxTu.TAction.Sous_famille, Recherche.Action);
                Assert.Equal(SousFamille.GetSousFamilleNoSousFamille(), Trouve.No_Sous_Famille);
                Assert.Equal("chemises", Trouve.Libelle);
            }
        }
    }
}
