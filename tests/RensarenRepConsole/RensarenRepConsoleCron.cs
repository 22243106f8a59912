/*
 * Starts the service console as a child process and watches for the effects of its periodic work
 * in the database and in its output. The console's configuration is copied from the sample with a
 * free listen port, an HTTP port of 0 and a cron interval of 1. Each test seeds rows numbered from
 * Nouveau, starts the console, then polls with Attendre. In finally it stops the console with
 * Arreter, then deletes or quarantines the rows the console would otherwise keep acting on.
 */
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
        /// <summary>
        /// Env is passed on unchanged with the conf and verbose arguments. Each Replace only
        /// matches the sample's exact element and value.
        /// </summary>
        internal static Process Service(StringBuilder output, string Env = "")
        {
            string conf = RensarenRepConsoleJobs.Conf(File.ReadAllText(RensarenRepConsoleJobs.Sample).Replace("<ListenPort>3000</ListenPort>", "<ListenPort>" + RensarenRepConsoleJobs.FreePort() + "</ListenPort>")
                .Replace("<HttpPort>3080</HttpPort>", "<HttpPort>0</HttpPort>").Replace("<CronInterval>60</CronInterval>", "<CronInterval>1</CronInterval>"));
            return RensarenRepConsoleJobs.ConsoleEnvironnement(output, Env, "conf=" + conf, "verbose");
        }

        /// <summary>
        /// At most 300 waits of 100 ms, about 30 s. The condition is evaluated once more at the
        /// end, so a success reached during the last sleep still counts.
        /// </summary>
        static bool Attendre(Func<bool> Condition)
        {
            for (int i = 0; i < 300 && !Condition(); i++) Thread.Sleep(100);
            return Condition();
        }

        internal static void Arreter(Process service)
        {
            // SIGINT through kill lets the console stop by itself; it is killed only when it has
            // not exited within 30 s.
            Process.Start("kill", "-INT " + service.Id).WaitForExit();
            if (!service.WaitForExit(30000)) service.Kill();
        }

        /// <summary>
        /// 16384 × 1000 = 16,384,000, plus 1 to 2^30 − 1 since Next's upper bound is exclusive.
        /// That gives 16,384,001 to 1,090,125,823, so the tests' offsets from n − 1 to n + 3 stay
        /// positive.
        /// </summary>
        static long Nouveau() { return 16384L * 1000 + new Random().Next(1, 1 << 30); }

        [Fact]
        public void DefectiveGoodsTaskOfACrontabRow_RunsFromTheConsole()
        {
            long n = Nouveau();
            // The rows chain supplier, brand, their link, model, critmod, article and sale line;
            // the sale detail is a return of one item marked defective.
            Db.Scalar("INSERT INTO fournisseur (no_fournisseur, nom, gdefectueux) VALUES (@p0, 'F', 0)", n);
            Db.Scalar("INSERT INTO marque (no_marque, libelle) VALUES (@p0, 'M')", n);
            Db.Scalar("INSERT INTO lienfourmarque (no_lienfourmarque, no_marque, no_fournisseur) VALUES (@p0, @p0, @p0)", n);
            Db.Scalar("INSERT INTO modele (no_modele, code_modele, no_marque) VALUES (@p0, 'D' || @p0, @p0)", n);
            Db.Scalar("INSERT INTO critmod (no_critmod, no_modele) VALUES (@p0, @p0)", n);
            Db.Scalar("INSERT INTO article (no_article, no_critmod, no_magasin) VALUES (@p0, @p0, 16385)", n);
            Db.Scalar("INSERT INTO ligvte (no_ligvte) VALUES (@p0)", n);
            Db.Scalar("INSERT INTO detvte (no_detvte, no_ligvte, no_article, qt_vte, maj, defectueux) VALUES (@p0, @p0, @p0, -1, 2, true)", n);
            // La ligne sous un profil qui a son e-mail : le compte rendu de la tâche lui est envoyé (serveur de courrier de .ci/setup-mail.sh).
            string Code = Db.Code();
            // operation names the task's type and assembly. RETURNING gives the row's number, used
            // to check its run dates and to delete it.
            long no = Convert.ToInt64(Db.Scalar("INSERT INTO crontab (libelle, no_profil, operation) VALUES (@p0, @p1, 'norteRo.Utilitaire.TacheCronGDefectueux, piu-GestionStock') RETURNING no_crontab", "Défectueux " + Code, Tests.norteRo.MailJobs.Profil(Code)));
            var output = new StringBuilder();
            Process service = Service(output);
            try
            {
                // Waits until the console's run of the task has set gdefectueux on the seeded sale
                // detail.
                Assert.True(Attendre(() => (bool)Db.Scalar("SELECT gdefectueux FROM detvte WHERE no_detvte = @p0", n)), RensarenRepConsoleJobs.Lu(output));
                Assert.True(Attendre(() => RensarenRepConsoleJobs.Lu(output).Contains("Tâche planifiée Défectueux " + Code + " exécutée")), RensarenRepConsoleJobs.Lu(output));
                // Equals is used instead of a cast, so a null from the query gives false rather
                // than an exception.
                Assert.True(Attendre(() => Equals(Db.Scalar("SELECT nextexecution > lastexecution FROM crontab WHERE no_crontab = @p0", no), true)), RensarenRepConsoleJobs.Lu(output));
                global::NetworkLayer.Utilitaires.MailClients.Mail M = Tests.norteRo.ServicesFixture.Courrier(Code);
                Assert.NotNull(M);
                // The recipient is built from Code, which ties the mail to this run's profile.
                Assert.Contains(Code + "@exemple.fr", M.GetHeaderValue("To", ""));
                Assert.Contains("Le robot de t", M.MessageBody);
            }
            finally
            {
                Arreter(service);
                // Only the crontab row is deleted, so the task does not run again; the seeded
                // goods rows stay.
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
            // Une règle sans filtre (les ventes de demain : aucune) lue avant, ne doit pas arrêter le scan des autres.
            Db.Scalar("INSERT INTO alerte (no_alerte, date, filtre, type_alerte, valeur, libelle) VALUES (@p0, current_date + 1, '', 0, '<ParamsAlerte><Coefficient>0.5</Coefficient></ParamsAlerte>', 'Sans filtre')", n - 1);
            Db.Scalar("INSERT INTO alerte (no_alerte, date, filtre, type_alerte, valeur, libelle) VALUES (@p0, current_date - 1, '<filters><filter name=\"Magasin\"><data mode=\"Include\">16385</data></filter></filters>', 0, "
                + "'<ParamsAlerte><Coefficient>0.5</Coefficient></ParamsAlerte>', 'Ventes fortes')", n);
            // A stale alert for the article outside the filter; the scan is expected to clear it.
            Db.Scalar("INSERT INTO alerte_article (no_alerte_article, no_alerte, no_article, enalerte) VALUES (@p0, @p0, @p0 + 2, true)", n);
            // Non-ventes sur le magasin @p0 (sans ligne magasin) : le troisième, jamais vendu, et un quatrième vendu seulement avant la date de la règle.
            Db.Scalar("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0 + 3, @p0, @p0, @p0, 2)", n);
            // Sold three days ago, before the rule's date of yesterday, so it still counts as
            // unsold since that date.
            Db.Scalar("INSERT INTO detvte (no_detvte, no_article, qt_vte, maj, date_vte) VALUES (@p0 + 2, @p0 + 3, 5, 2, current_date - 3)", n);
            Db.Scalar("INSERT INTO alerte (no_alerte, date, filtre, type_alerte, valeur, libelle) VALUES (@p0 + 1, current_date - 1, '<filters><filter name=\"Magasin\"><data mode=\"Include\">' || @p0 || '</data></filter></filters>', 1, "
                + "'<ParamsAlerte><Coefficient>0.5</Coefficient></ParamsAlerte>', 'Non ventes')", n);
            var output = new StringBuilder();
            Process service = Service(output);
            try
            {
                Assert.True(Attendre(() => Convert.ToInt64(Db.Scalar("SELECT count(*) FROM alerte_article WHERE no_alerte = @p0 AND no_article = @p0 AND enalerte", n)) == 1), RensarenRepConsoleJobs.Lu(output));
                // Neither the article under 0.5 nor the one from the other shop may remain under
                // the first rule.
                Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM alerte_article WHERE no_alerte = @p0 AND no_article IN (@p0 + 1, @p0 + 2)", n)));
                Assert.True(Attendre(() => RensarenRepConsoleJobs.Lu(output).Contains("sur le modèle S" + n + " de taille T1")), RensarenRepConsoleJobs.Lu(output));
                // chaque article sans vente depuis la date est en alerte, sous son propre numéro
                Assert.True(Attendre(() => Convert.ToInt64(Db.Scalar("SELECT count(DISTINCT no_article) FROM alerte_article WHERE no_alerte = @p0 + 1 AND no_article IN (@p0 + 2, @p0 + 3) AND enalerte", n)) == 2), RensarenRepConsoleJobs.Lu(output));
                // un message par règle, avec ses seules alertes : aucune ligne d'une règle ne revient dans le message de l'autre
                Func<string, int> Fois = t => RensarenRepConsoleJobs.Lu(output).Split(new[] { t }, StringSplitOptions.None).Length - 1;
                Assert.True(Attendre(() => Fois("'Non ventes' a été déclenchée sur le modèle S" + n + " de") > 0), RensarenRepConsoleJobs.Lu(output));
                // The first rule fires once, and the no-sales rule twice, once for each of its two
                // articles.
                Assert.Equal(1, Fois("'Ventes fortes' a été déclenchée sur le modèle S" + n + " de"));
                Assert.Equal(2, Fois("'Non ventes' a été déclenchée sur le modèle S" + n + " de"));
            }
            finally
            {
                Arreter(service);
                // The rules are quarantined rather than deleted; the articles and sales stay.
                Db.Scalar("UPDATE alerte SET quarantaine = 1 WHERE no_alerte IN (@p0, @p0 - 1, @p0 + 1)", n);
            }
        }

        [Fact]
        public void AutomaticInvoicing_InvoicesAMembersDebitOfThePastPeriodOnlyWhenSwitchedOn()
        {
            long n = Nouveau();
            // Un membre et sa carte ; un débit d'avant-hier dans un magasin de sa société, payé en compte (réglement soumis à taxe et en points).
            Db.Scalar("INSERT INTO rev_entite (no_rev_entite, no_societe, raisonsociale, code_postal, tva_intra) VALUES (@p0, @p0, 'Société F', '75001', 'FR00')", n);
            Db.Scalar("INSERT INTO societe (no_societe, nom, codefsoc, no_rev_entite, no_pays) VALUES (@p0, 'Société F', 'FS', @p0, 16385)", n);
            Db.Scalar("INSERT INTO magasin (no_magasin, code_magasin, nom, no_societe, no_pays) VALUES (@p0, 77, 'Mag F', @p0, 16385)", n);
            Db.Scalar("INSERT INTO adresses (no_adresses, no_membre, no_pays, adresse1, code_postal, ville) VALUES (@p0, @p0, 16385, '1 rue du Débit', '75002', 'Paris')", n);
            Db.Scalar("INSERT INTO familleclient (no_familleclient, no_adresses, no_magasin, flag) VALUES (@p0, @p0, @p0, 0)", n);
            Db.Scalar("INSERT INTO membre (no_membre, no_familleclient, chef, nom, prenom) VALUES (@p0, @p0, true, 'Débiteur', 'Jean')", n);
            Db.Scalar("INSERT INTO carte (no_carte, no_membre) VALUES (@p0, @p0)", n);
            Db.Scalar("INSERT INTO entvte (no_entvte, no_magasin, date_vte) VALUES (@p0, @p0, current_date - 2)", n);
            Db.Scalar("INSERT INTO ligvte (no_ligvte, no_entvte, no_carte, pvtttc) VALUES (@p0, @p0, @p0, 12)", n);
            Db.Scalar("INSERT INTO detvte (no_detvte, no_ligvte, qt_vte, maj, pvtht, pvtttc, taxe1, tva, code_tva) VALUES (@p0, @p0, 1, 2, 10, 12, 20, 2, 1)", n);
            Db.Scalar("INSERT INTO reglement (no_reglement, type_reg, flag) VALUES (@p0, 'Compte', 24)", n);
            Db.Scalar("INSERT INTO modreg (no_modreg, no_ligvte, no_reglement, rg) VALUES (@p0, @p0, @p0, 12)", n);
            // Périodes journalières (les 60 derniers jours), la note ; AutoFactDebit viendra après.
            Db.Scalar("INSERT INTO params_global (no_params_global, params_key, params_value) VALUES (@p0, 'FactDebitInterval', 'Journaliere'), (@p0 + 1, 'FactDebitNote', 'Débits ' || @p0)", n);
            // Invoices are counted by member and by the note that embeds n, so rows from other
            // runs are not counted.
            Func<long> Factures = () => Convert.ToInt64(Db.Scalar("SELECT count(*) FROM facture WHERE no_membre = @p0 AND note = 'Débits ' || @p0", n));
            var output = new StringBuilder();
            Process service = Service(output);
            try
            {
                // AutoFactDebit éteint : une facturation entière passe sans facture
                Assert.True(Attendre(() => RensarenRepConsoleJobs.Lu(output).Split(new[] { "Facturation auto" }, StringSplitOptions.None).Length > 2), RensarenRepConsoleJobs.Lu(output));
                Assert.Equal(0L, Factures());
                Db.Scalar("INSERT INTO params_global (no_params_global, params_key, params_value) VALUES (@p0 + 2, 'AutoFactDebit', 'True')", n);
                Assert.True(Attendre(() => Factures() > 0), RensarenRepConsoleJobs.Lu(output));
                // The invoice for the seeded sale line must carry its total of 12.
                Assert.Equal(12m, Convert.ToDecimal(Db.Scalar("SELECT pvtttc FROM facture f JOIN ligvtefacture l USING (no_facture) WHERE l.no_ligvte = @p0", n)));
            }
            finally
            {
                Arreter(service);
                // par valeur : un enregistrement des paramètres globaux (018) réécrit les lignes sous d'autres numéros
                Db.Scalar("DELETE FROM params_global WHERE (params_key, params_value) IN (('AutoFactDebit', 'True'), ('FactDebitInterval', 'Journaliere'), ('FactDebitNote', 'Débits ' || @p0))", n);
            }
        }

        [Fact]
        public void CityLocationTaskOfACrontabRow_LocatesACityThroughTheMapsAddress()
        {
            long n = Nouveau();
            string ville = "Lyon" + n;
            Db.Scalar("INSERT INTO code_postal (no_code_postal, code_poste, ville, no_pays) VALUES (@p0, '69001', @p1, 16385)", n, ville);
            // Un code postal sans pays (pas de ligne dans pays) ne doit pas arrêter le lot
            Db.Scalar("INSERT INTO code_postal (no_code_postal, code_poste, ville) VALUES (@p0 + 1, '69002', @p1)", n, "Sanspays" + n);
            // Le service de cartes : l'adresse que 019 GeoLocalisation nomme, atteinte par le mandataire HTTP (http_proxy) de cette machine
            var Cartes = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            Cartes.Start();
            var Demandes = new System.Collections.Concurrent.ConcurrentQueue<string>();
            new Thread(() =>
            {
                try
                {
                    // One request per connection: read the request line, skip the headers up to
                    // the empty line, then answer and close.
                    while (true)
                        using (var Client = Cartes.AcceptTcpClient())
                        using (var Flux = Client.GetStream())
                        {
                            var Lecteur = new StreamReader(Flux, Encoding.ASCII);
                            string Demande = Lecteur.ReadLine();
                            while (!string.IsNullOrEmpty(Lecteur.ReadLine())) { }
                            Demandes.Enqueue(Demande);
                            // Only a request line with the seeded city between a comma and a plus
                            // gets coordinates; any other gets ZERO_RESULTS.
                            string Xml = Demande.Contains("," + ville + "+")
                                ? "<GeocodeResponse><status>OK</status><result><geometry><location><lat>45.7640</lat><lng>4.8357</lng></location></geometry></result></GeocodeResponse>"
                                : "<GeocodeResponse><status>ZERO_RESULTS</status></GeocodeResponse>";
                            // Content-Length uses the UTF-8 byte count, and Connection: close
                            // matches closing the socket after the reply.
                            byte[] Reponse = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml\r\nContent-Length: " + Encoding.UTF8.GetByteCount(Xml) + "\r\nConnection: close\r\n\r\n" + Xml);
                            Flux.Write(Reponse, 0, Reponse.Length);
                        }
                }
                catch (System.Net.Sockets.SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            long no = Convert.ToInt64(Db.Scalar("INSERT INTO crontab (libelle, no_profil, operation) VALUES ('Villes', 16385, 'norteRo.GeoLocalisation.TacheCronCoordonnees, piu-GestionStock') RETURNING no_crontab"));
            var output = new StringBuilder();
            // http_proxy sends the console's HTTP requests to the local server, while no_proxy
            // keeps loopback traffic direct.
            Process service = Service(output, "http_proxy=http://127.0.0.1:" + ((System.Net.IPEndPoint)Cartes.LocalEndpoint).Port + " no_proxy=127.0.0.1,localhost");
            try
            {
                Assert.True(Attendre(() => Db.Scalar("SELECT lat FROM code_postal WHERE no_code_postal = @p0", n) != null), RensarenRepConsoleJobs.Lu(output));
                Assert.Equal(4.8357m, Convert.ToDecimal(Db.Scalar("SELECT lng FROM code_postal WHERE no_code_postal = @p0", n)));
                // Through a proxy the request line carries the absolute URL, so the check reads
                // the geocoding address the console asked for.
                Assert.Contains(Demandes, D => D.StartsWith("GET http://maps.google.com/maps/api/geocode/xml?address=69001+," + ville + "+"));
            }
            finally
            {
                Arreter(service);
                // Stopped after the console, so the console cannot reach it while still running.
                Cartes.Stop();
                Db.Scalar("DELETE FROM crontab WHERE no_crontab = @p0", no);
            }
        }
    }
}
