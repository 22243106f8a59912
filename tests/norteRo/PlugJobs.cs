/*
 * Tests plug-ins loaded from the test output directory. Charger scans the DLLs, gathers every
 * plug-in's declared parameters into one ParamsSet and builds parameter values from it. Tests then
 * either set values and call ApplyOptions to see them in the Comportement object, or look up a
 * plug-in's scheduled task by type name and run it inside a service context. The restocking test
 * seeds a chain of rows from supplier to article under one shared number, runs the task and sums
 * the quantity ordered.
 */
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
            // Must run before CreateFromMagasinProfil, because the values are built from the
            // parameters this call puts into Set.
            Manager.SetParamsList(Set);
            Valeurs = MetierParametre.CreateFromMagasinProfil(true, null, Set, new MetierParametre.ParamLocationParam(ParamLocation.FromBase), "", "");
            return Manager;
        }

        [Fact]
        public void ClientPluginSettingsApplyToTheBehaviour()
        {
            ParamsValues Valeurs;
            PluginManager Manager = Charger(out Valeurs);
            // Setting a value changes nothing in Comportement until ApplyOptions runs; the enum
            // ends up stored there as an int.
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
            // An eleven-letter word is expected to come out as ten question marks. The later
            // three-letter word passes unchanged, so a second ApplyOptions replaces the masked
            // value.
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
            // Only cron-task entries whose full type name equals Tache are accepted. The NotNull
            // check turns a missing plug-in into an assertion failure rather than a null
            // dereference.
            PluginEntry Entree = Charger(out Valeurs).GetAllEntries().Find(e => e is PluginCronTache && e.PlugType.FullName == Tache);
            Assert.NotNull(Entree);
            // The task is created by reflection through its parameterless constructor and run with
            // an empty argument string. The context is disposed once Lancer returns.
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

        [Fact]
        public void RestockingTask_OrdersWhatTheAlertStockLacksFromTheBrandsSupplier()
        {
            // For example, 16384 * 1000 = 16384000 plus a random value from 1 to 2^30 - 1. The
            // same n is the key in every table, so the foreign keys below all line up.
            long n = 16384L * 1000 + new Random().Next(1, 1 << 30);
            Db.Scalar("INSERT INTO fournisseur (no_fournisseur, nom) VALUES (@p0, 'F')", n);
            Db.Scalar("INSERT INTO marque (no_marque, libelle) VALUES (@p0, 'M')", n);
            Db.Scalar("INSERT INTO lienfourmarque (no_lienfourmarque, no_marque, no_fournisseur) VALUES (@p0, @p0, @p0)", n);
            Db.Scalar("INSERT INTO grille_taille (no_grille_taille, libelle) VALUES (@p0, 'G')", n);
            Db.Scalar("INSERT INTO libtaille (no_libtaille, no_grille_taille, ordre, libelle) VALUES (@p0, @p0, 1, 'U')", n);
            // In SQL, 'R' || n concatenates, giving the model code R followed by the number.
            Db.Scalar("INSERT INTO modele (no_modele, code_modele, no_marque, no_grille_taille) VALUES (@p0, 'R' || @p0, @p0, @p0)", n);
            Db.Scalar("INSERT INTO critmod (no_critmod, no_modele) VALUES (@p0, @p0)", n);
            // stock d'alerte 5, 1 en stock : 4 à commander
            Db.Scalar("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, qsm, stock) VALUES (@p0, @p0, @p0, 16385, 5, 1)", n);
            // Les choix que 009 (Réapprovisionnement) envoie : commande, ce modèle, le magasin du service récepteur
            var Choix = new global::norteRo.StockMini.ReapproArgs { MethodeReappro = global::norteRo.StockMini.ManageReappro.MethReappro.Cde,
                XMLFilter = "<filters><filter name=\"Modele\"><data mode=\"Include\">" + n + "</data></filter></filters>" };
            // The receiving store is registered under the key "0".
            Choix.PrioritesMagasin.MagasinsR.Add("0", new global::norteRo.StockMini.Magasin("16385", 0, "0", "", "", "", "", 0, 1, false, true));
            // la tâche lancée comme le service lance celle d'une ligne de crontab ou de cronlaunch
            CronTache.CronTacheRunOutArgs Sortie = Tests.mellaNia.MellaNiaJobs.Lancer(typeof(global::norteRo.StockMini.TacheCronReappro), Choix.ToXml());
            Assert.False(Sortie.IsError, Sortie.Message);
            Assert.Contains("le bon de commande", Sortie.Message);
            // Sums the ordered quantity across order header, line and detail for this supplier and
            // article: alert stock 5 minus stock 1 gives 4.
            Assert.Equal(4L, Convert.ToInt64(Db.Scalar("SELECT sum(d.qt_cde) FROM entcde AS e JOIN ligcde AS l USING (no_entcde) JOIN detcde AS d USING (no_ligcde) WHERE e.no_fournisseur = @p0 AND d.no_article = @p0", n)));
        }
    }
}
