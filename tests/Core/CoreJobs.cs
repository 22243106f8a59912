using System;
using System.Data;
using System.Linq;
using AvTextBox;
using ExtractionWindow;
using Filters;
using InfosReaders;
using LienSGBDM;
using piu_Systeme.Parametre;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using TemplateObjet.ParamsControl.TypeParametre;
using Tests.LanveTo;
using Xunit;

namespace Tests.Core
{
    // The core replacements as the first commit's callers use them, through the client's link to the service console
    // (LanveTo's fixture): quoted values as parameters, settings read back, contexts, filters, pickers, quarantine,
    // rounding, codes, the service's logs/cronlaunch answers and the log reports.
    public class CoreJobs : IClassFixture<ServiceFixture>
    {
        [Fact]
        public void QuotedValuesGoAsParametersThroughTheLinkAndThePickersFindThem()
        {
            long No = Jobs.Numero();
            Jobs.Sql("INSERT INTO saison (no_saison, libelle) VALUES (@p0, @p1)", No, "l'été " + No);
            Jobs.Sql("INSERT INTO profil (no_profil, utilisateur, no_magasin) VALUES (@p0, @p1, 16385)", No, "d'Artagnan" + No);

            // 018's pickers: a season and a profile typed by their name (quotes and case kept apart from the SQL)
            var Saison = new AvRechFile { TableToUse = AvRechFile.table.SAISON };
            Saison.vSaisieText.Text = "L'ÉTÉ " + No;
            Assert.Equal(No.ToString(), Saison.Choix);
            var Profil = new AvRechFile { TableToUse = AvRechFile.table.t_profil };
            Profil.vSaisieText.Text = "d'Artagnan" + No;
            Assert.Equal(No.ToString(), Profil.Choix);
            Profil.Choix = No.ToString();
            Assert.Equal("d'Artagnan" + No, Profil.vSaisieText.Text);

            // a command of the client's pool takes named parameters and tells the rows it changed
            IDbConnection Cnx = SGBDM.ListeConnexions.GetConnection(new ProgressTraitment());
            IDbCommand Cmd = Cnx.CreateCommand();
            Cmd.CommandText = "UPDATE saison SET libelle = @l WHERE no_saison = @n";
            var L = Cmd.CreateParameter(); L.ParameterName = "l"; L.Value = "l'automne"; Cmd.Parameters.Add(L);
            var N = Cmd.CreateParameter(); N.ParameterName = "n"; N.Value = No; Cmd.Parameters.Add(N);
            Assert.Equal(1, Cmd.ExecuteNonQuery());
            SGBDM.ListeConnexions.Delock(Cnx);
            Assert.Equal(1, Jobs.Sql("SELECT count(*) FROM saison WHERE no_saison = @p0 AND libelle = 'l''automne'", No));
        }

        [Fact]
        public void SettingsSavedForTheProfileAreReadBackAtLoginAndInTheServiceContext()
        {
            ParamsSet Set = Tests.Parametrage.ParametrageJobs.ChargePlugins();
            Param P = Set.Params.First(p => p.Defaut is string);
            Jobs.Sql("DELETE FROM params_profil WHERE params_key = @p0 AND no_profil = 16385", P.Name);
            Jobs.Sql("DELETE FROM params_global WHERE params_key = @p0", P.Name);
            var Ctx = new ContexteFrontEnd(new ProgressTraitment());
            var Global = MetierParametre.LoadFromMagasinProfil(Ctx, null, Set, new MetierParametre.ParamLocationParam(ParamLocation.All), "", "");
            Global.SetValue(P.Name, "global");
            Global.Sauvegarde(Ctx, true);
            var DuProfil = MetierParametre.LoadFromMagasinProfil(Ctx, null, Set, new MetierParametre.ParamLocationParam(ParamLocation.All), "", "16385");
            DuProfil.SetValue(P.Name, "d'Artagnan");
            DuProfil.Sauvegarde(Ctx, true);

            // 010 LoadParams: the profile's row wins over the global one; the client's contexts then carry them
            Parametre.CurrentUser.Params = MetierParametre.LoadFromAllMagasinProfil(Ctx, null, Set, SGBDM.Replicateur.CurrentService.NoMagasin, "16385");
            var Apres = new ContexteFrontEnd(new ProgressTraitment());
            Assert.Equal("d'Artagnan", Apres.UserParams.GetValue(P.Name));
            Assert.Equal(1, Apres.NUR);
            Assert.Equal("16385", Apres.NoMagasin);

            // the service's context of the profile: its saved settings and its rights
            var Conf = new RepDaemon.RepConfig { ListenPort = (uint)new Random().Next(40000, 50000), HttpPort = 0, SGBDPassword = "rensaren" };
            var Daemon = new RepDaemon.RepDaemon("", Conf);
            Daemon.Start();
            try
            {
                IDbConnection C = Daemon.SqlPool.GetConnection(Daemon.MainTraitment);
                var E = Daemon.CreateEnvironment(Daemon.MainTraitment, C, "16385");
                Daemon.SqlPool.Delock(C);
                Assert.Equal("d'Artagnan", E.UserParams.GetValue(P.Name));
                Assert.True(E.UserRights.ContainsAll(IOLicence.CSTRights.Right_Admin_System));
                Assert.Equal("global", Daemon.CreateEnvironment().UserParams.GetValue(P.Name));
            }
            finally { Daemon.Close(); }
        }

        [Fact]
        public void ForcedFiltersOfTheProfileLimitTheShopsAndExcludeAllKeepsOnlyTheIncludedOnes()
        {
            long No = Jobs.Numero();
            long Monnaie = Jobs.Sql("SELECT COALESCE(MAX(no_monnaies), 0) + 1 FROM monnaies");
            Jobs.Sql("INSERT INTO monnaies (no_monnaies, nom) VALUES (@p0, 'Euro')", Monnaie);
            Jobs.Sql("INSERT INTO magasin (no_magasin, nom, no_monnaies) VALUES (@p0, 'Autre', @p1)", No, Monnaie);
            try
            {
                // 010's shop list: the session's forced filter (profil.datafilters) applies to it; each shop has its currency
                FrontEndFilterComponent.ApplySessionForcedDataFilters(new FrontEndFilterComponent(), "<filters><filter name=\"Magasin\"><data mode=\"Include\">" + No + "</data></filter></filters>");
                InfosMagasins Magasins = InfosMagasin.CreateFromBase(new ProgressTraitment(), SGBDM.ListeConnexions, new FrontEndFilterComponent());
                Assert.Equal(new[] { No.ToString() }, Magasins.Select(m => m.No));
                Assert.Equal(Monnaie.ToString(), Magasins[0].Monnaie.NoMonnaie);
            }
            finally { FrontEndFilterComponent.ApplySessionForcedDataFilters(new FrontEndFilterComponent(), ""); }

            // 020's inventory per shop: all shops excluded but one, on a query without aliases; kept through its XML
            var F = new FilterComponent(SGBDM.ListeConnexions);
            F.RegisterAllFilters();
            F.ExcludeAll("Magasin");
            F.Include("Magasin", No.ToString());
            var Relu = new FilterComponent(SGBDM.ListeConnexions);
            Relu.RegisterAllFilters();
            Relu.XMLFilter = F.XMLFilter;
            Relu.FilterQuery(" FROM article LEFT JOIN critmod USING(no_critmod) LEFT JOIN modele USING(no_modele) ");
            Assert.Equal("article.no_magasin IN (" + No + ")", Relu.SQLFilter);
            Relu.FilterQuery("FROM critmod AS c LEFT JOIN modele AS m ON (m.no_modele = c.no_modele)");
            Assert.Equal("", Relu.SQLFilter);
        }

        [Fact]
        public void DeletingAThemeQuarantinesItOrErasesIt()
        {
            long No = Jobs.Numero(), No2 = No + 1;
            Jobs.Sql("INSERT INTO theme (no_theme, libelle) VALUES (@p0, 'a'), (@p1, 'b')", No, No2);
            global::norteRo.Metier.BaseSetup.MetierMotCle.DeletingData(new ProgressTraitment(), new object[] { No, No2 }, new object[] { "1", "0" });
            Assert.Equal(1, Jobs.Sql("SELECT quarantaine FROM theme WHERE no_theme = @p0", No));
            Assert.Equal(0, Jobs.Sql("SELECT count(*) FROM theme WHERE no_theme = @p0", No2));
        }

        [Fact]
        public void RoundingFollowsItsBoundsAndAShownCodeIsReadBackAsTheSameNumber()
        {
            var A = new Arrondi();
            A.BorneArrondis.Add(new BorneArrondi { BorneInferieur = 10, TArrondi = BorneArrondi.TypeArrondi.PlusProche, ArrondireAs = { new ArrondireA { PositionVirgule = 10, Terminer = true, FinirPar = 9 }, new ArrondireA() } });
            A.BorneArrondis.Add(new BorneArrondi { BorneInferieur = 0, TArrondi = BorneArrondi.TypeArrondi.Superieur, ArrondireAs = { new ArrondireA { PositionVirgule = 0.5M }, new ArrondireA() } });
            Assert.Equal(19M, A.Round(23.4M, 2));
            Assert.Equal(3.5M, A.Round(3.1M, 2));

            long No = (5L << 14) | 2;
            string Code = RepCommon.ProcedureFormatage.PCode(null, null, No);
            Assert.Equal("2-5", Code);
            var Saisie = new global::LanveTo.ControlCode { Text = Code };
            Assert.True(Saisie.OnValidating());
            Assert.Equal(No, Saisie.Value);
        }

        [Fact]
        public void TheServiceTakesTheClientsLogLinesAndLaunchesARestockingTask()
        {
            var L = new logger.LogLine { Level = logger.LogLevel.AUDIT, Log = new logger.ULog(new logger.ULogSystem(), "caisse", null), Message = "ticket d'essai" };
            Assert.Equal("1", SGBDM.Replicateur.Query(new ProgressTraitment(), "logs", L.LogLineEncoded));
            var R = SGBDM.Replicateur.Send(new ProgressTraitment(), new piu_Systeme.Utilitaire.CronTacheLaunchArgs("Réappro", "piu-GestionStock", typeof(global::norteRo.StockMini.TacheCronReappro).FullName, piu_Systeme.Utilitaire.CronTabOptions.CronTabDefault_RunOnce, "", "admin").GetQuery());
            Assert.Equal(250, R.AnswerCode);
            Assert.NotEqual(250, SGBDM.Replicateur.Send(new ProgressTraitment(), new piu_Systeme.Utilitaire.CronTacheLaunchArgs("X", "", "Aucune.Tache", piu_Systeme.Utilitaire.CronTabOptions.CronTabDefault_RunOnce, "", "admin").GetQuery()).AnswerCode);

            // 020's transfer of a movement with nothing left to move reports what it logged
            var Journal = new logger.ULog(new logger.ULogSystem(), "transfert", null);
            var Rapport = global::norteRo.Metier.Mouvement.MetierMvt.MiseTransfert(new ContexteFrontEnd(new ProgressTraitment()), new System.Collections.Generic.List<long> { 0 }, DateTime.Now, 0, "", 1, false, new System.Collections.Generic.List<long>(), Journal);
            Assert.Equal(new[] { "Aucune quantité a mettre à jour" }, Rapport.Messages);
        }

        [Fact]
        public void ADeferredOperationIsKeptForLater()
        {
            long No = Jobs.Numero();
            var Ctx = new ContexteFrontEnd(new ProgressTraitment());
            var I = new Instructions();
            I.Add(new InstructionInsert("saison", new[] { new Field("no_saison", No), new Field("libelle", "différée") }));
            Ctx.SendToReplicateur(I, RepCommon.Constantes.RepPriorities.mid, RepCommon.Constantes.JobTypes.immediat, null, true);
            Assert.Equal(0, Jobs.Sql("SELECT count(*) FROM saison WHERE no_saison = @p0", No));
            Assert.Equal(1, Jobs.Sql("SELECT count(*) FROM operations WHERE instruction LIKE @p0", "%" + No + "%"));
        }
    }
}
