using System;
using global::PlugIns;
using global::piu_Systeme.Parametre;
using global::piu_Systeme.Utilitaire;
using global::RepGestionBase;
using global::TemplateObjet;
using global::TemplateObjet.ParamsControl;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.norteRo
{
    public class PlugJobs
    {
        /// <summary>Les plug-ins du dossier, chargés, leurs paramètres déclarés et appliqués comme au démarrage du client.</summary>
        private static PluginManager Charger(out ParamsValues Valeurs)
        {
            PluginManager Manager = new PluginManager();
            Manager.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            ParamsSet Set = new ParamsSet();
            Manager.SetParamsList(Set);
            Valeurs = MetierParametre.CreateFromMagasinProfil(true, null, Set, new MetierParametre.ParamLocationParam(ParamLocation.FromBase), "", "");
            return Manager;
        }

        [Fact]
        public void ClientPluginSettingsLoadAndApplyWithoutError()
        {
            ParamsValues Valeurs;
            PluginManager Manager = Charger(out Valeurs);
            Manager.ApplyOptions(Valeurs);

            Assert.Equal(TypeMembre.NomPrenom, Valeurs.GetValue("ParamsTypeMembre"));
            Assert.Equal((int)TypeMembre.NomPrenom, Valeurs.Comportement.TypeMembre);
            Assert.Equal("ABCDEFGHIJ", Valeurs.Comportement.MotAchatCode);
            Assert.Equal(1, Valeurs.Comportement.UTarificationA);
            Assert.Equal("Couleur", Valeurs.Comportement.Niveau2);
        }

        [Fact]
        public void CodedPurchaseWordLongerThanTenLettersIsMasked()
        {
            ParamsValues Valeurs;
            PluginManager Manager = Charger(out Valeurs);
            Valeurs.SetValue("MotPACode", "ABCDEFGHIJK");
            Manager.ApplyOptions(Valeurs);
            Assert.Equal("??????????", Valeurs.Comportement.MotAchatCode);

            Valeurs.SetValue("MotPACode", "XYZ");
            Manager.ApplyOptions(Valeurs);
            Assert.Equal("XYZ", Valeurs.Comportement.MotAchatCode);
        }

        /// <summary>Lance, dans un contexte du service sans paramètres de plug-in, la tâche planifiée Tache qu'un plug-in enregistre.</summary>
        private static CronTache.CronTacheRunOutArgs LancerTache(string Tache)
        {
            ParamsValues Valeurs;
            PluginEntry Entree = Charger(out Valeurs).GetAllEntries().Find(e => e is PluginCronTache && e.PlugType.FullName == Tache);
            Assert.NotNull(Entree);
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(new ProgressTraitment(logger.ULog.AppLog), new ReplicationDaemon(Db.Pool).CreateEnvironment()))
                return ((CronTache)Activator.CreateInstance(Entree.PlugType)).Lancer(Ctx, "");
        }

        [Fact]
        public void CityLocationTaskLeavesCitiesUnlocatedWhenGeolocationIsOff()
        {
            long No = 16384L * 900 + new Random().Next(1, 16000);
            Db.Scalar("INSERT INTO code_postal (no_code_postal, code_poste, ville, no_pays) VALUES (@p0, '69001', 'lyon', 16385) ON CONFLICT (no_code_postal) DO UPDATE SET lat = NULL", No);
            Assert.False(LancerTache("norteRo.GeoLocalisation.TacheCronCoordonnees").IsError);
            Assert.Null(Db.Scalar("SELECT lat FROM code_postal WHERE no_code_postal = @p0", No));
        }

        [Fact]
        public void DefectiveGoodsTaskReportsThatNothingIsToBeDone()
        {
            CronTache.CronTacheRunOutArgs Sortie = LancerTache("norteRo.Utilitaire.TacheCronGDefectueux");
            Assert.False(Sortie.IsError);
            Assert.Contains("Aucun défectueux à traiter", Sortie.Message);
        }
    }
}
