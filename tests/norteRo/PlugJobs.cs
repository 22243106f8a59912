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
        public void ClientPluginSettingsApplyToTheBehaviour()
        {
            ParamsValues Valeurs;
            PluginManager Manager = Charger(out Valeurs);
            Valeurs.SetValue("ParamsTypeMembre", TypeMembre.Caissier);
            Valeurs.SetValue("ParamsClassNameNiv2", "Matière");
            Manager.ApplyOptions(Valeurs);

            Assert.Equal((int)TypeMembre.Caissier, Valeurs.Comportement.TypeMembre);
            Assert.Equal("Matière", Valeurs.Comportement.Niveau2);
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
        public void DefectiveGoodsTaskReportsThatNothingIsToBeDone()
        {
            CronTache.CronTacheRunOutArgs Sortie = LancerTache("norteRo.Utilitaire.TacheCronGDefectueux");
            Assert.False(Sortie.IsError);
            Assert.Contains("Aucun défectueux à traiter", Sortie.Message);
        }
    }
}
