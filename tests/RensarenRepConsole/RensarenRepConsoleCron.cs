using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.RensarenRepConsole
{
    /// <summary>La console du service démarrée comme le dit README (un tick par seconde) : les tâches de crontab et le travail périodique de 020.</summary>
    public class RensarenRepConsoleCron
    {
        static Process Service(StringBuilder output)
        {
            string conf = RensarenRepConsoleJobs.Conf(File.ReadAllText(RensarenRepConsoleJobs.Sample).Replace("<ListenPort>3000</ListenPort>", "<ListenPort>" + RensarenRepConsoleJobs.FreePort() + "</ListenPort>")
                .Replace("<HttpPort>3080</HttpPort>", "<HttpPort>0</HttpPort>").Replace("<CronInterval>60</CronInterval>", "<CronInterval>1</CronInterval>"));
            return RensarenRepConsoleJobs.Console(output, "conf=" + conf, "verbose");
        }

        static bool Attendre(Func<bool> Condition)
        {
            for (int i = 0; i < 300 && !Condition(); i++) Thread.Sleep(100);
            return Condition();
        }

        static void Arreter(Process service)
        {
            Process.Start("kill", "-INT " + service.Id).WaitForExit();
            if (!service.WaitForExit(30000)) service.Kill();
        }

        static long Nouveau() { return 16384L * 1000 + new Random().Next(1, 1 << 30); }

        [Fact]
        public void DefectiveGoodsTaskOfACrontabRow_RunsFromTheConsole()
        {
            long n = Nouveau();
            Db.Scalar("INSERT INTO fournisseur (no_fournisseur, nom, gdefectueux) VALUES (@p0, 'F', 0)", n);
            Db.Scalar("INSERT INTO marque (no_marque, libelle) VALUES (@p0, 'M')", n);
            Db.Scalar("INSERT INTO lienfourmarque (no_lienfourmarque, no_marque, no_fournisseur) VALUES (@p0, @p0, @p0)", n);
            Db.Scalar("INSERT INTO modele (no_modele, code_modele, no_marque) VALUES (@p0, 'D' || @p0, @p0)", n);
            Db.Scalar("INSERT INTO critmod (no_critmod, no_modele) VALUES (@p0, @p0)", n);
            Db.Scalar("INSERT INTO article (no_article, no_critmod, no_magasin) VALUES (@p0, @p0, 16385)", n);
            Db.Scalar("INSERT INTO ligvte (no_ligvte) VALUES (@p0)", n);
            Db.Scalar("INSERT INTO detvte (no_detvte, no_ligvte, no_article, qt_vte, maj, defectueux) VALUES (@p0, @p0, @p0, -1, 2, true)", n);
            long no = Convert.ToInt64(Db.Scalar("INSERT INTO crontab (libelle, no_profil, operation) VALUES ('Défectueux', 16385, 'norteRo.Utilitaire.TacheCronGDefectueux, piu-GestionStock') RETURNING no_crontab"));
            var output = new StringBuilder();
            Process service = Service(output);
            try
            {
                Assert.True(Attendre(() => (bool)Db.Scalar("SELECT gdefectueux FROM detvte WHERE no_detvte = @p0", n)), output.ToString());
                Assert.True(Attendre(() => output.ToString().Contains("Tâche planifiée Défectueux exécutée")), output.ToString());
                Assert.True((bool)Db.Scalar("SELECT nextexecution > lastexecution FROM crontab WHERE no_crontab = @p0", no));
            }
            finally
            {
                Arreter(service);
                Db.Scalar("DELETE FROM crontab WHERE no_crontab = @p0", no);
            }
        }

        [Fact]
        public void StockAlertScan_FlagsTheArticlesOfARuleAndClearsTheOthers()
        {
            long n = Nouveau();
            Db.Scalar("INSERT INTO modele (no_modele, code_modele) VALUES (@p0, 'S' || @p0)", n);
            Db.Scalar("INSERT INTO critmod (no_critmod, no_modele) VALUES (@p0, @p0)", n);
            Db.Scalar("INSERT INTO libtaille (no_libtaille, libelle) VALUES (@p0, 'T1')", n);
            // 6 vendus pour 4 en stock (10 au début) : au-delà de 0,5 ; 1 pour 10 : en deçà ; le troisième, d'un autre magasin, sort du filtre.
            Db.Scalar("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p0, @p0, 16385, 4), (@p0 + 1, @p0, @p0, 16385, 10), (@p0 + 2, @p0, @p0, @p0, 3)", n);
            Db.Scalar("INSERT INTO detvte (no_detvte, no_article, qt_vte, maj, date_vte) VALUES (@p0, @p0, 6, 2, current_date), (@p0 + 1, @p0 + 1, 1, 2, current_date)", n);
            Db.Scalar("INSERT INTO alerte (no_alerte, date, filtre, type_alerte, valeur, libelle) VALUES (@p0, current_date - 1, '<filters><filter name=\"Magasin\"><data mode=\"Include\">16385</data></filter></filters>', 0, "
                + "'<ParamsAlerte><Coefficient>0.5</Coefficient></ParamsAlerte>', 'Ventes fortes')", n);
            Db.Scalar("INSERT INTO alerte_article (no_alerte_article, no_alerte, no_article, enalerte) VALUES (@p0, @p0, @p0 + 2, true)", n);
            // Une règle sans filtre arrête le scan de toutes (sa requête de suppression finit par « WHERE ) ») : celles des autres tests sont mises de côté le temps du test.
            string sansFiltre = Convert.ToString(Db.Scalar("SELECT string_agg(no_alerte::text, ',') FROM alerte WHERE filtre = '' AND quarantaine = 0"));
            if (sansFiltre != "") Db.Scalar("UPDATE alerte SET quarantaine = 1 WHERE no_alerte IN (" + sansFiltre + ")");
            var output = new StringBuilder();
            Process service = Service(output);
            try
            {
                Assert.True(Attendre(() => Convert.ToInt64(Db.Scalar("SELECT count(*) FROM alerte_article WHERE no_alerte = @p0 AND no_article = @p0 AND enalerte", n)) == 1), output.ToString());
                Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM alerte_article WHERE no_alerte = @p0 AND no_article IN (@p0 + 1, @p0 + 2)", n)));
                Assert.True(Attendre(() => output.ToString().Contains("sur le modèle S" + n + " de taille T1")), output.ToString());
            }
            finally
            {
                Arreter(service);
                if (sansFiltre != "") Db.Scalar("UPDATE alerte SET quarantaine = 0 WHERE no_alerte IN (" + sansFiltre + ")");
                Db.Scalar("UPDATE alerte SET quarantaine = 1 WHERE no_alerte = @p0", n);
            }
        }
    }
}
