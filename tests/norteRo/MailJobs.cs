using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using global::NetworkLayer.Utilitaires;
using global::NetworkLayer.Utilitaires.MailClients;
using global::norteRo.Metier.Client;
using global::norteRo.Utilitaire;
using global::piu_Systeme.Utilitaire;
using global::RepCommon;
using global::RepGestionBase;
using global::RepGestionBase.Utilitaire.IMessage;
using global::TemplateObjet;
using global::TemplateObjet.ParamsControl;
using global::torbeZo;
using Newtonsoft.Json.Linq;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.norteRo
{
    /// <summary>
    /// The loyalty service and SMS gateway replacement (bin/FidelisaSms.exe) on a free port; the mail server of .ci/setup-mail.sh
    /// (SMTP 127.0.0.1:2525, read back over POP3 127.0.0.1:1111).
    /// </summary>
    public class ServicesFixture : IDisposable
    {
        public static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../bin/"));
        public readonly string Hote;
        private readonly Process _Services;

        public ServicesFixture()
        {
            Hote = "127.0.0.1:" + Tests.RensarenRepConsole.RensarenRepConsoleJobs.FreePort();
            _Services = Process.Start(new ProcessStartInfo("mono", "\"" + Bin + "FidelisaSms.exe\" port=" + Hote.Split(':')[1]) { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.StartsWith("FidelisaSms", _Services.StandardOutput.ReadLine());
            new Thread(() => _Services.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        }

        /// <summary>Réponse JSON du service à une requête (sans corps : GET).</summary>
        public JToken Appel(string Chemin, object Corps = null)
        {
            using (WebClient C = new WebClient { Encoding = Encoding.UTF8 })
            {
                C.Headers[HttpRequestHeader.ContentType] = "application/json";
                string Url = "http://" + Hote + "/" + Chemin;
                return JToken.Parse(Corps == null ? C.DownloadString(Url) : C.UploadString(Url, Newtonsoft.Json.JsonConvert.SerializeObject(Corps)));
            }
        }

        /// <summary>Le courrier dont le sujet contient Marque, relu (et effacé) sur le serveur POP3 ; null s'il n'arrive pas en 20 s.</summary>
        public static Mail Courrier(string Marque)
        {
            ProgressTraitment Tt = new ProgressTraitment();
            for (int i = 0; i < 40; i++)
            {
                Pop3MailClient Pop = new Pop3MailClient();
                Pop.Connect(Tt, VNWURL.FromString("pop3://rensarenmail:rensarenmail-pass@127.0.0.1:1111/"));
                try
                {
                    foreach (Mail M in Pop.ListMails(Tt))
                    {
                        try { Pop.RetrieveMail(Tt, M); }
                        catch (NotSupportedException) { continue; }
                        if (M.GetHeaderValue("Subject", "").Contains(Marque)) { Pop.Delete(Tt, M); return M; }
                    }
                }
                finally { Pop.Disconnect(Tt); }
                Thread.Sleep(500);
            }
            return null;
        }

        public void Dispose() { if (!_Services.HasExited) _Services.Kill(); }
    }

    /// <summary>Jobs of messages, SMS and the loyalty service: a customer's message, the automatic SMS task, a cron task's report, the Fidelisa cards and task.</summary>
    public class MailJobs : IClassFixture<ServicesFixture>
    {
        private readonly ServicesFixture F;
        private readonly ProgressTraitment Tt = new ProgressTraitment(logger.ULog.AppLog);
        private static readonly ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);

        public MailJobs(ServicesFixture F)
        {
            this.F = F;
            Daemon.Config.RemoteConfiguration.SmtpHost = "127.0.0.1";
            Daemon.Config.RemoteConfiguration.SmtpPort = 2525;
        }

        /// <summary>Contexte du service pour l'administrateur, les services SMS et Fidelisa sur le remplaçant (Fidelisa : FidelisaHost vide, aucun).</summary>
        private DisposableContexteReplicateur Contexte(bool Fidelisa)
        {
            Db.RelireNumeros("typecarte", "familleclient", "adresses", "membre", "carte", "code", "mailing");
            DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon, "16385");
            Dictionary<string, object> V = ((ParamsValues)Ctx.UserParams).Valeurs;
            V["IdentDefaut"] = "M.";
            V["SexeDefaut"] = Sexe.Homme;
            V["ParamsMailing"] = true;
            V["TypeCompteDefaut"] = TypeCompte.Vip_gold;
            V["SMSHost"] = F.Hote;
            V["FidelisaHost"] = Fidelisa ? F.Hote : "";
            V["FidelisaPeremption"] = false;
            return Ctx;
        }

        /// <summary>Client enregistré avec sa carte à points (10 points), son e-mail et son portable ; rend son numéro de membre.</summary>
        private static long Client(ContexteMetier Ctx, string Nom, string Mail, string Portable)
        {
            long TypeCarte = Tests.torbeZo.TorbeZoTests.TypeCarte(Ctx);
            MetierClient C = MetierClient.CreateClient(Ctx);
            C.SetMembreNom(Nom);
            C.SetMembrePrenom("Léa");
            C.SetMembreMail(Mail);
            C.SetMembreTel1(Portable);
            C.SetAdressesCodePostal("69001");
            C.SetAdressesVille("lyon");
            C.SetAdressesNoPays(16385);
            C.SetFamilleClientNoMagasin(99019);
            C.SetNoTypeCarte(TypeCarte);
            Assert.Empty(C.ListCheckData(Ctx));
            C.Sauvegarde(Ctx);
            return C.GetMembreNoMembre().Value;
        }

        private static string Portable() { return "06" + new Random().Next(10000000, 99999999); }

        [Fact]
        public void CustomersMessageArrivesByMailWithItsAttachmentAndBySms()
        {
            string Code = Db.Code(), Tel = Portable(), Piece = Path.GetTempFileName();
            File.WriteAllText(Piece, "bon de " + Code);
            using (DisposableContexteReplicateur Ctx = Contexte(false))
            {
                MetierClient C = MetierClient.LoadFromClient(Ctx, Client(Ctx, "Message " + Code, Code + "@exemple.fr", Tel));
                Assert.True(C.SendMessage(Ctx, true, true, "Intervention " + Code, "<p>Votre article " + Code + " est prêt</p>", new[] { UMessageAttachment.CreateFromFile(Piece, "bon.txt") }));
            }
            Mail M = ServicesFixture.Courrier(Code);
            Assert.NotNull(M);
            Assert.Contains(Code + "@exemple.fr", M.GetHeaderValue("To", ""));
            Assert.Contains("bon.txt", M.MessageBody);
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("bon de " + Code)), M.MessageBody.Replace("\r\n", ""));
            JToken Sms = Assert.Single(F.Appel("sms?tel=" + Uri.EscapeDataString("+33" + Tel.Substring(1))));
            Assert.Equal("Votre article " + Code + " est prêt", (string)Sms["texte"]);
        }

        /// <summary>Profil neuf comme 020 MetierProfil l'enregistre (droits d'administrateur, magasin 16385, son e-mail, son utilisateur d'historique) et ses paramètres (params_profil).</summary>
        internal static long Profil(string Code, params string[] Parametres)
        {
            long Profil = Convert.ToInt64(Db.Scalar("SELECT COALESCE(max(no_profil), 0) + 1 FROM profil"));
            Db.Scalar("INSERT INTO profil (no_profil, utilisateur, rights, no_magasin, email) VALUES (@p0, @p1, 'Right_Admin_System', 16385, @p2)", Profil, "cron" + Code, Code + "@exemple.fr");
            Db.Scalar("INSERT INTO rev_user (no_rev_user, no_profil) VALUES (@p0, @p0)", Profil);
            for (int i = 0; i < Parametres.Length; i += 2)
                Db.Scalar("INSERT INTO params_profil (no_params_profil, no_profil, params_key, params_value) SELECT COALESCE(max(no_params_profil), 0) + 1, @p0, @p1, @p2 FROM params_profil", Profil, Parametres[i], Parametres[i + 1]);
            return Profil;
        }

        /// <summary>Le service (console 004, ports libres, tâches vérifiées chaque seconde) avec une ligne de crontab qui lance Operation sous Profil, le temps d'Attendre.</summary>
        private static void Crontab(long Profil, string Libelle, string Operation, Action Attendre)
        {
            long Ligne = Convert.ToInt64(Db.Scalar("INSERT INTO crontab (libelle, no_profil, operation) VALUES (@p0, @p1, @p2) RETURNING no_crontab", Libelle, Profil, Operation));
            Process Service = Tests.RensarenRepConsole.RensarenRepConsoleCron.Service(new StringBuilder());
            try { Attendre(); }
            finally
            {
                Tests.RensarenRepConsole.RensarenRepConsoleCron.Arreter(Service);
                Db.Scalar("DELETE FROM crontab WHERE no_crontab = @p0", Ligne);
            }
        }

        [Fact]
        public void SmsTaskSendsTheSmsOfItsSelectionAndReportsIt()
        {
            string Code = Db.Code(), Tel = Portable(), Autre = Portable(), Carte;
            using (DisposableContexteReplicateur Ctx = Contexte(false))
            {
                long Membre = Client(Ctx, "Sms " + Code, "", Tel);
                Carte = (string)Db.Scalar("SELECT max(cod.code) FROM carte AS c JOIN codecarte USING(no_carte) JOIN code AS cod USING(no_code) WHERE c.no_membre = @p0", Membre);
                Client(Ctx, "Hors filtre " + Code, "", Autre);
                SMSAutoOptions Options = new SMSAutoOptions { GenererMailing = true };
                global::Filters.UserFilterComponent Filtre = Ctx.CreateFilter();
                Filtre.Include("Membre", Membre.ToString());
                Options.AddFilters(true, Filtre, Ctx.UserParams);
                // Sans service, le code du service reste vide.
                Options.MailingParams.SmsMessage = "Bonjour #Prenom#, carte #CodeBarres#, #Code#" + Code;
                Options.MailingParams.Methods = new[] { MetierMailing.TypeEnvoi.SMS };
                CronTache.CronTacheRunOutArgs R = new TacheCronSMSAuto().Lancer(Ctx, Options.ToXml());
                Assert.False(R.IsError, R.Message);
                Assert.Contains("Envoi SMS", R.Message);
            }
            JToken Sms = Assert.Single(F.Appel("sms?tel=" + Uri.EscapeDataString("+33" + Tel.Substring(1))));
            Assert.Equal("Bonjour Léa, carte " + Carte + ", " + Code, (string)Sms["texte"]);
            Assert.Empty(F.Appel("sms?tel=" + Uri.EscapeDataString("+33" + Autre.Substring(1))));
        }

        [Fact]
        public void ServiceMessageFillsItsTokensWhateverTheirCaseBesideTheCardCodeAndTheServiceCode()
        {
            using (DisposableContexteReplicateur Ctx = Contexte(false))
            {
                long Membre = Client(Ctx, "Service " + Db.Code(), "", Portable());
                string Carte = (string)Db.Scalar("SELECT max(cod.code) FROM carte AS c JOIN codecarte USING(no_carte) JOIN code AS cod USING(no_code) WHERE c.no_membre = @p0", Membre);
                Assert.Equal("Bonjour Léa, carte " + Carte + ", service S12",
                    MetierMailing.GetPublicPostageClient(Ctx, "Bonjour # prenom #, carte #CodeBarres#, service #Code#", no_membre: Membre, code: "S12"));
            }
        }

        [Fact]
        public void CustomerAndPointChangesArePostedAndTheCardShowsTheServicesPointsAndGains()
        {
            string Code = Db.Code();
            using (DisposableContexteReplicateur Ctx = Contexte(true))
            {
                long Membre = Client(Ctx, "Fidelisa " + Code, Code + "@exemple.fr", Portable());
                string Cle = (string)Db.Scalar("SELECT cle FROM cachemembre WHERE no_membre = @p0", Membre);
                JToken Fiche = F.Appel("customers/" + Cle);
                Assert.Equal(Membre.ToString(), (string)Fiche["third_id"]);
                Assert.Equal(Code + "@exemple.fr", (string)Fiche["email"]);
                string Numero = (string)Assert.Single(Fiche["cards"])["card_number"];

                MetierCarteClient Carte = Assert.Single(MetierCarteClient.LoadFromCarteClient(Ctx, No_Membre: Membre));
                Carte.SetCarteClientNPoint(25);
                Carte.Sauvegarde(Ctx);
                Assert.Equal(25, (int)F.Appel("cards/" + Numero)["card"]["points"]);

                F.Appel("cards/" + Numero + "/points", new { points = 5, reason = "Achat en ligne " + Code });
                Carte = Assert.Single(MetierCarteClient.LoadFromCarteClient(Ctx, No_Membre: Membre));
                Assert.Equal(30, Carte.GetCarteClientNPoint());
                Assert.Equal(30, Carte.Gains.points);
                Assert.Contains(Carte.Gains.gains, G => G.reason == "Achat en ligne " + Code && G.points == 5);
            }
        }

        [Fact]
        public void WithoutFidelisaHostNothingIsSentAndTheCardKeepsItsPoints()
        {
            string Code = Db.Code();
            using (DisposableContexteReplicateur Ctx = Contexte(false))
            {
                long Membre = Client(Ctx, "Local " + Code, Code + "@exemple.fr", Portable());
                Assert.Null(Db.Scalar("SELECT cle FROM cachemembre WHERE no_membre = @p0", Membre));
                Assert.DoesNotContain(F.Appel("customers?updated_since=2000-01-01T00:00:00&page=1")["customers"], C => (string)C["third_id"] == Membre.ToString());
                MetierCarteClient Carte = Assert.Single(MetierCarteClient.LoadFromCarteClient(Ctx, No_Membre: Membre));
                Assert.Equal(10, Carte.GetCarteClientNPoint());
                Assert.Null(Carte.Gains);
            }
        }

        [Fact]
        public void LoyaltyTaskFromTheServicesCrontabImportsTheServicesCustomersAndExportsTheLocalOnes()
        {
            string Code = Db.Code(), Numero = "29" + new Random().Next(100000000, 999999999), Titre;
            long Local;
            using (DisposableContexteReplicateur Ctx = Contexte(false))
            {
                Local = Client(Ctx, "Export " + Code, Code + "@exemple.fr", Portable());
                Titre = (string)Db.Scalar("SELECT tc.libelle FROM carte AS c JOIN typecarte AS tc ON (tc.no_typecarte = c.no_typecarte) WHERE c.no_membre = @p0", Local);
            }
            string Cle = (string)F.Appel("customers", new { last_name = "Import " + Code, first_name = "Paul", email = "i" + Code + "@exemple.fr", gender = "boy", country_id = "fr-FR" })["uuid"];
            F.Appel("customers/" + Cle + "/cards", new { cards = new[] { new { card_number = Numero, title = Titre, points = 7 } } });

            object Importe = null;
            // Another row of the task, not due, whose last run is later than the service's change: the row that runs (never run) keeps its own.
            object Autre = Db.Scalar("INSERT INTO crontab (libelle, no_profil, operation, lastexecution, nextexecution) VALUES (@p0, 16385, 'torbeZo.TacheFidelisa, piu-GestionStock', now() + interval '2 days', now() + interval '1 year') RETURNING no_crontab", "Autre " + Code);
            try
            {
                Crontab(Profil(Code, "FidelisaHost", F.Hote), "Fidelisa " + Code, "torbeZo.TacheFidelisa, piu-GestionStock", () =>
                {
                    for (int i = 0; i < 120 && Db.Scalar("SELECT cle FROM cachemembre WHERE no_membre = @p0", Local) == null; i++) Thread.Sleep(500);
                    Importe = Db.Scalar("SELECT no_membre FROM cachemembre WHERE cle = @p0", Cle);
                });
            }
            finally { Db.Scalar("DELETE FROM crontab WHERE no_crontab = @p0", Autre); }
            Db.RelireNumeros("membre", "familleclient", "adresses", "carte", "codecarte", "code", "cachemembre", "his_carte");
            Assert.NotNull(Importe);
            Assert.Equal("IMPORT " + Code.ToUpper(), ((string)Db.Scalar("SELECT nom FROM membre WHERE no_membre = @p0", Importe)).ToUpper());
            Assert.Equal(Convert.ToInt64(Importe), Convert.ToInt64(Db.Scalar("SELECT c.no_membre FROM carte AS c JOIN codecarte AS cc ON (cc.no_carte = c.no_carte) JOIN code AS co ON (co.no_code = cc.no_code) WHERE co.code = @p0", Numero)));
            JToken Exporte = F.Appel("customers/" + (string)Db.Scalar("SELECT cle FROM cachemembre WHERE no_membre = @p0", Local));
            Assert.Equal(Code + "@exemple.fr", (string)Exporte["email"]);
            Assert.Single(Exporte["cards"]);
        }

        [Fact]
        public void FidelisaTaskIsRefusedByAServiceThatIsNotTheHeadReplicator()
        {
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, new ReplicationDaemon(Db.Pool) { IsTLR = false }, "16385"))
                Assert.Equal("Ce réplicateur n'est pas un TLR", Assert.Throws<System.Exception>(() => new global::torbeZo.TacheFidelisa().Lancer(Ctx, "")).Message);
        }

        [Fact]
        public void SmsOptionsCheckFailsOnVoucherAndSelectionErrorsUnlessEachIsForced()
        {
            SMSAutoOptions Options = new SMSAutoOptions();
            Options.MailingParams.Bons = new MetierMailing.InfoBon { GenerationBon = true, NoMonnaies = null };
            List<int> Erreurs = new List<int>();
            Assert.False(Options.CheckData(null, (s, e) => Erreurs.Add(e.Erreur)));
            Assert.Equal(new List<int> { 3, 4, 5 }, Erreurs);
            Assert.False(Options.CheckData(null, (s, e) => e.ForceValidation = e.Erreur != 5));
            Assert.True(Options.CheckData(null, (s, e) => e.ForceValidation = true));
            Options.MailingParams.AllClient = true;
            Options.MailingParams.Bons.NoMonnaies = 16384;
            Options.MailingParams.Bons.Montant = 10;
            Assert.True(Options.CheckData(null, (s, e) => Erreurs.Add(-1)));
            Assert.DoesNotContain(-1, Erreurs);
        }

        [Fact]
        public void WithoutFiltersTheMailingSelectsEveryoneOnlyWhenAllCustomersAreAsked()
        {
            MetierMailing.MailingParams P = new MetierMailing.MailingParams();
            Assert.Equal("false", P.GetWhere(null));
            P.AllClient = true;
            Assert.Equal("m.quarantaine = 0 AND (m.flag & 1) = 0", P.GetWhere(null));
            P.ExludeClient = false;
            Assert.Equal("m.quarantaine = 0", P.GetWhere(null));
        }
    }
}
