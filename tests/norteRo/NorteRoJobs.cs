/*
 * Integration tests for the business objects for banks, merchandise departments, vouchers, browse
 * definitions and user profiles, run against the test database. Each test opens a
 * DisposableContexteReplicateur from the shared progress object and a new environment from the
 * class's ReplicationDaemon. It saves and loads through the business classes, then checks the
 * stored rows directly with Db.Scalar. Names and codes are built from Db.Code, so lookups by name
 * or code match only the rows the test itself created.
 */
using System;
using System.Collections.Generic;
using global::norteRo;
using global::norteRo.Metier.BaseSetup;
using global::RepGestionBase;
using global::IOLicence;
using global::TemplateObjet;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.norteRo
{
    public class NorteRoJobs
    {
        /// <summary>
        /// Built on the shared Db.Pool; every test asks it for a fresh environment instead of
        /// sharing one context.
        /// </summary>
        private readonly ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);
        private readonly ProgressTraitment Tt = new ProgressTraitment(logger.ULog.AppLog);

        [Fact]
        public void BankIsCreatedLoadedAndModifiedThroughTheService()
        {
            string Nom = "Banque " + Db.Code();
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                MetierBanque Banque = new MetierBanque();
                // With country 0 and no name or city, the check must return exactly codes 1 and 2,
                // in that order, because Assert.Equal compares the lists element by element.
                Banque.SetBanqueNoPays(0);
                Assert.Equal(new List<int> { 1, 2 }, Banque.ListCheckData(Ctx));
                // The surrounding spaces are deliberate: the lookup by Nom.ToLower() below only
                // matches if saving trims and lowercases the name.
                Banque.SetBanqueNom(" " + Nom + " ");
                Banque.SetBanqueVille("Lyon");
                // The parameterless overload replaces the 0 set earlier. After this call the check
                // list must be empty, which is the precondition for the save that follows.
                Banque.SetBanqueNoPays();
                Assert.Empty(Banque.ListCheckData(Ctx));
                Banque.Sauvegarde(Ctx, true);

                // The number is read from the table by the normalised name rather than from the
                // object, so the test also proves where the row landed.
                long No = Convert.ToInt64(Db.Scalar("SELECT no_banque FROM banque WHERE nom = @p0", Nom.ToLower()));
                Assert.False(Banque.IsCreation());

                MetierBanque Lue = MetierBanque.LoadFromBanque(Ctx, No.ToString());
                Assert.Equal("lyon", Lue.GetBanqueVille());
                // The country filled in by the parameterless setter must load back as this exact
                // value.
                Assert.Equal(1949696L, Lue.GetBanqueNoPays());
                Lue.SetBanqueAdresse1("1 rue du Port");
                // Saved without the second argument, so this is an update. The count of 1 on the
                // next lines proves no second bank row was inserted.
                Lue.Sauvegarde(Ctx);
                Assert.Equal("1 rue du Port", Db.Scalar("SELECT adresse1 FROM banque WHERE no_banque = @p0", No));
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM banque WHERE nom = @p0", Nom.ToLower())));
            }
        }

        [Fact]
        public void SubFamilyCreatedUnderItsFamilyIsFoundByItsCode()
        {
            // Six characters of a unique code become the department code. The search further down
            // concatenates the department, family and sub-family codes.
            string CodeRayon = Db.Code().Substring(0, 6);
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                MetierRayon Rayon = new MetierRayon();
                Rayon.SetRayonCodeRayon(CodeRayon);
                Rayon.SetRayonLibelle("Homme");
                Rayon.Sauvegarde(Ctx, true);

                // The department must already be saved so that it has a number. The family is
                // created from that number and must report it back.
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
                // The query is "T*" followed by the three codes joined, here CodeRayon + "b" +
                // "c". It must yield exactly one RetourSousFamille, with the sub-family action and
                // the lowercased label.
                Recherche.Rechercher(Ctx, "T*" + CodeRayon + "bc");
                QueVeuxTu.RetourSousFamille Trouve = Assert.IsType<QueVeuxTu.RetourSousFamille>(Assert.Single(Recherche.Informations));
                Assert.Equal(QueVeuxTu.TAction.Sous_famille, Recherche.Action);
                Assert.Equal(SousFamille.GetSousFamilleNoSousFamille(), Trouve.No_Sous_Famille);
                Assert.Equal("chemises", Trouve.Libelle);
            }
        }

        [Fact]
        public void OnlyADiscountVoucherMayBeAPercentage()
        {
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                // The same voucher is built twice and only the type changes, so any difference in
                // the check comes from the type. With a 10 percent rate, the discount voucher
                // passes and the debit voucher fails with the single code 6.
                foreach (TType_Bon Type in new[] { TType_Bon.BON_REMISE, TType_Bon.BON_DEBIT })
                {
                    var Bon = new global::norteRo.Metier.Vente.MetierBon();
                    Bon.SetBonTypeBon(Ctx, Type);
                    Bon.SetBonDateEmis(Ctx, DateTime.Today);
                    Bon.SetBonNoMonnaies(1);
                    Bon.SetBonLibelle("Remise");
                    Bon.SetBonP100(10);
                    Assert.Equal(Type == TType_Bon.BON_REMISE ? new List<int>() : new List<int> { 6 }, Bon.ListCheckData(Ctx));
                }
            }
        }

        [Fact]
        public void BrowseDefinitionImportedIsLoadedIntoTheBrowseCache()
        {
            string Guid = "browse-" + Db.Code();
            var Seq = new global::ManagedReports.Params.ParameBrowseSequenceXml();
            // The UID is stored uppercase inside braces. The load on the next lines uses the
            // unchanged lowercase guid, so the test depends on that lookup still finding the
            // definition.
            Seq.ParameBrowseSequence.UID = "{" + Guid.ToUpper() + "}";
            Seq.ParameBrowseSequence.GuildBrowse = Guid;
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                MetierDefinitions.Import(Ctx, Seq.ToXml());
                Assert.Equal(MetierDefinitions.Category.Browse, MetierDefinitions.LoadFromDefinitions(Ctx, "{" + Guid + "}").GetDefinitionsCategory());
                // Called after Import, so the cache read on the next line can contain the sequence
                // just imported.
                MetierDefinitions.LoadBrowseDefinition(Ctx);
                Assert.Equal(Guid, MetierDefinitions.GetParameBrowseSequence(Guid).GuidBrowse);
            }
        }

        [Fact]
        public void ProfileSavedWithItsPasswordIsLoadedWithItsOwnSettings()
        {
            string Nom = "vendeur" + Db.Code();
            var Set = new global::TemplateObjet.ParamsControl.ParamsSet();
            // Declares one integer parameter located on the profile, with default 10.
            // LoadFromProfil receives this set so it knows the key "ParamsP100Remise".
            Set.AddParam(new global::TemplateObjet.ParamsControl.Param("Remises", "ParamsP100Remise", "Remise maximale", global::TemplateObjet.ParamsControl.ParamType.Int, 10, global::TemplateObjet.ParamsControl.ParamLocation.Profil, ""));
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                MetierProfil Profil = new MetierProfil(null, null);
                Profil.SetProfilUtilisateur(" " + Nom.ToUpper());
                Profil.SetProfilNoMagasin(16385);
                Profil.SetProfilTypeProg(global::IOLicence.TokenKind.Standard);
                // Until a password is set, the check returns only code 5.
                Assert.Equal(new List<int> { 5 }, Profil.ListCheckData(Ctx));
                Profil.SetProfilPassword(" secret ");
                Profil.Sauvegarde(Ctx, true);
                long No = Profil.GetNoProfil().Value;
                // The stored password must be an underscore followed by the MD5 hex of the trimmed
                // "secret", not of " secret ".
                Assert.Equal("_" + Md5Hash.HexaHash(System.Text.Encoding.UTF8.GetBytes("secret")), Db.Scalar("SELECT password FROM profil WHERE no_profil = @p0", No));

                // Inserts a per-profile override directly. Its id is the table's current maximum
                // plus 1, which is 1 on an empty table. The value 25 must win over the default 10.
                Db.Scalar("INSERT INTO params_profil (no_params_profil, no_profil, params_key, params_value) SELECT COALESCE(MAX(no_params_profil), 0) + 1, @p0, 'ParamsP100Remise', '25' FROM params_profil", No);
                MetierProfil Lu = MetierProfil.LoadFromProfil(Ctx, No.ToString(), new List<global::RepMetier.PluginMetier>(), global::IOLicence.IOLicence.Aucune, Set);
                // The name was saved uppercased with a leading space, yet it must load back equal
                // to Nom.
                Assert.Equal(Nom, Lu.GetProfilUtilisateur());
                Assert.Equal(25, Lu.MetierParametre.GetInt32("ParamsP100Remise"));
            }
        }
    }
}
