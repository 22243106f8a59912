/*
 * Runs the replication service console as a separate mono process and drives the client windows
 * against it. The console is started with a configuration copied from the sample, with its listen
 * and HTTP ports swapped for free ones. The shared replicator link logs in as the supervisor, and
 * the plug-ins and the shop and profile settings are loaded. xUnit builds this fixture once for
 * the test class and disposes it afterwards. Each test makes its own rows with Service, opens a
 * window through its menu entry with Ouvre, clicks through it, and checks the database. Choisit
 * copes with the list's periodic refresh resetting the selection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using global::Parametrage.Jumelage;
using global::Parametrage.Replication;
using global::PlugIns;
using LienSGBDM;
using Listes;
using Rensaren.Configuration;
using RepClient.Utilitaires;
using TemplateObjet;
using Tests.LanveTo;
using Xunit;
using static RepClient.Utilitaires.ExpSchema;
using Tests.RensarenRepConsole;

namespace Tests.Parametrage
{
    // The service console with its HTTP API on free ports, the link logged in as the supervisor profile (16384, the one that
    // may import a schema, with the replication rights); 018's windows opened from their menu entries.
    public class ServiceHttpFixture : IDisposable
    {
        /// <summary>
        /// Two levels above the test output folder; the sample configuration is read from a sibling
        /// folder of this one.
        /// </summary>
        static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../bin/"));
        readonly Process _Service;
        public readonly int Port;

        /// <summary>
        /// Port 0 lets the system pick an unused loopback port; the listener is stopped so the
        /// service can bind that number.
        /// </summary>
        static int Libre()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        public ServiceHttpFixture()
        {
            Port = Libre();
            string conf = Path.GetTempFileName();
            // The Replace calls only match the sample's exact elements and values. The HTTP port
            // comes from a second Libre call and is not kept; only Port is, for the login below.
            File.WriteAllText(conf, File.ReadAllText(Path.Combine(Bin, "../004_RensarenRepConsole/repdconf.xml")).Replace("<ListenPort>3000</ListenPort>", "<ListenPort>" + Port + "</ListenPort>").Replace("<HttpPort>3080</HttpPort>", "<HttpPort>" + Libre() + "</HttpPort>"));
            var output = new StringBuilder();
            _Service = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + Bin + "RensarenRepConsole.exe\" verbose conf=" + conf) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
            // The two handlers can run on different threads, so they append under a lock on the
            // shared builder.
            _Service.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            _Service.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            _Service.Start();
            _Service.BeginOutputReadLine();
            _Service.BeginErrorReadLine();
            // Polls at most 2400 × 50 ms, that is 120 s, for the start message; the assertion
            // after it shows the whole output when it never came.
            for (int i = 0; i < 2400 && !RensarenRepConsoleJobs.Lu(output).Contains("démarré"); i++) Thread.Sleep(50);
            Assert.True(RensarenRepConsoleJobs.Lu(output).Contains("démarré"), RensarenRepConsoleJobs.Lu(output));
            // ON CONFLICT keeps the insert repeatable when the fixture runs again. The following
            // UPDATE sets the password, rights and quarantaine whether or not the row already
            // existed.
            Jobs.Sql("INSERT INTO profil (no_profil, utilisateur, no_magasin) VALUES (16384, 'superviseur', 16385) ON CONFLICT (no_profil) DO NOTHING");
            Jobs.Sql("UPDATE profil SET password = '_' || upper(md5('superviseur')), rights = 'Right_Admin_System Right_Login CONFIGREPLICATION MANAGEREPLICATION', quarantaine = 0 WHERE no_profil = 16384");
            // Must follow the service's start and the profile update; it logs in with the same
            // name and password set just above.
            SGBDM.Replicateur.Connect(new ProgressTraitment(), "127.0.0.1", Port, "superviseur", "superviseur");
            PluginManager.DefaultManager.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            // The settings of the shop and the profile, loaded as the client's main window does after the login.
            global::Parametre.Params.Set = new TemplateObjet.ParamsControl.ParamsSet();
            PluginManager.DefaultManager.SetParamsList(global::Parametre.Params.Set);
            // Reads NoMagasin and No_Profil from the link, so it needs the Connect above.
            global::Parametre.CurrentUser.Params = piu_Systeme.Parametre.MetierParametre.LoadFromAllMagasinProfil(new ContexteFrontEnd(new DesignProgress.Traitment()), null, global::Parametre.Params.Set, SGBDM.Replicateur.CurrentService.NoMagasin, SGBDM.Replicateur.CurrentUser.No_Profil);
        }

        public void Dispose()
        {
            SGBDM.Replicateur.Close();
            // Kill only when the process is still running; the link is closed before.
            if (!_Service.HasExited) _Service.Kill();
        }
    }

    public class ReplicationJobs : IClassFixture<ServiceHttpFixture>
    {
        /// <summary>
        /// Fails when no entry, or several, has T as its type, or when the menu title differs. It
        /// returns once the launched form is visible.
        /// </summary>
        static T Ouvre<T>(string Titre) where T : Form
        {
            PluginEntry Entree = PluginManager.DefaultManager.GetAllEntries().Single(e => e.PlugType == typeof(T));
            Assert.Equal(Titre, Entree.Title);
            var F = (T)Entree.Launch();
            Jobs.Pump(() => F.Visible);
            return F;
        }

        // Selects the list's row of the service after a refresh, until Pret (the window's buttons follow the selection): the list
        // shows its rows again (first row selected) every 15 to 60 s.
        static RepBrowseMemData Choisit(RepBrowseMem Liste, long No, Func<bool> Pret = null)
        {
            // GeneListe starts a refresh. The condition re-selects the row by its id each time a
            // refresh has moved the selection, and holds only when that row is selected and Pret,
            // if given, is true. Ids are compared as strings.
            Liste.GeneListe();
            Jobs.Pump(() =>
            {
                if (!Liste.SelectValide() || ((RepBrowseMemData)Liste.SelectedItem.Tag).Id != No.ToString())
                    Liste.Selected = Liste.Items.Cast<BListViewItem>().ToList().FindIndex(i => ((RepBrowseMemData)i.Tag).Id == No.ToString());
                return Liste.SelectValide() && ((RepBrowseMemData)Liste.SelectedItem.Tag).Id == No.ToString() && (Pret == null || Pret());
            });
            return (RepBrowseMemData)Liste.SelectedItem.Tag;
        }

        // A shop of a fresh company with its replication service (a supervisor, no parent); returns the service's number.
        static long Service(out long Magasin)
        {
            // The shop and its service share one number, ste + 1. The shop code keeps the last
            // five digits, e.g. 1234567 gives 34567. The service's url, name and RepAlias are
            // built from that number, which the tests check later.
            long ste = Jobs.Numero();
            Magasin = ste + 1;
            Jobs.Sql("INSERT INTO societe (no_societe, nom) VALUES (@p0, 'Société réplication')", ste);
            Jobs.Sql("INSERT INTO magasin (no_magasin, code_magasin, nom, no_societe) VALUES (@p0, @p1, 'Magasin réplication', @p2)", Magasin, (int)(Magasin % 100000), ste);
            Jobs.Sql("INSERT INTO rep_replicateur (no_rep_replicateur, no_magasin, url, port, complete_name, repconf) VALUES (@p0, @p1, 'rep' || @p0 || '.local', 3000, 'Service ' || @p0, @p2)", Magasin, Magasin, new RepRemoteConfig { RepAlias = "Service " + Magasin }.ToXml());
            return Magasin;
        }

        [Fact]
        public void ReplicationSchemaListsTheServicesAndBlocksOne_TheTokenPlannerListsNoToken()
        {
            // mag and no get the same value, since Service returns the shop's number.
            long mag, no = Service(out mag);
            using (var F = Ouvre<VisualRepConf>("&Utilitaires|&Schéma de la réplication..."))
            {
                var Liste = Jobs.Champ<RepBrowseMem>(F, "repBrowseMem1");
                // Listed at the window's second refresh: the first reads the services, the next shows them.
                Jobs.Pump(() => Liste.Items.Cast<BListViewItem>().Any(i => ((RepBrowseMemData)i.Tag).Id == no.ToString()));
                Assert.Equal("Service " + no, Choisit(Liste, no).CompleteName);

                // A service without a parent keeps its network commands: blocking it changes nothing; a child service is blocked.
                long fils = Jobs.Numero();
                // Inserted while the window is open, with the first service as its parent; it only
                // shows after a later refresh, which Choisit waits for together with the enabled
                // button.
                Jobs.Sql("INSERT INTO rep_replicateur (no_rep_replicateur, no_magasin, no_replicateur_maitre, url, complete_name, repconf) VALUES (@p0, @p1, @p2, 'fils.local', 'Fils', @p3)", fils, mag, no, new RepRemoteConfig { RepAlias = "Fils" }.ToXml());
                var Bloquer = Jobs.Champ<VegaControl.VButton>(F, "vButtonBlock");
                Choisit(Liste, fils, () => Bloquer.Enabled);
                Bloquer.PerformClick();
                // The action column is compared with Stop cast to long.
                Jobs.Pump(() => Jobs.Sql("SELECT action FROM rep_replicateur WHERE no_rep_replicateur = @p0", fils) == (long)RepCommon.Constantes.RepActions.Stop);

                // The licence's tokens by service: every service listed, and no token (there is no licence).
                Jobs.Champ<VegaControl.VButton>(F, "vButtonTokenPlanner").PerformClick();
                // The planner is opened by the button and not returned, so it is found among the
                // open forms by its type name.
                Jobs.Pump(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "TokenPlanner"));
                var Jetons = Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == "TokenPlanner");
                Jobs.Champ<TabControl>(Jetons, "vTabControl1").SelectedTab = Jobs.Champ<TabPage>(Jetons, "tabPageParService");
                var ParService = Jobs.Champ<ListeAvecBouton>(Jetons, "listeParServices");
                // A row's first cell holds an object[] whose first element is the service's id as
                // a string.
                Jobs.Pump(() => ParService.Items.Cast<BListViewItem>().Any(i => (string)((object[])i.data[0].donnee)[0] == no.ToString()));
                Assert.Empty(Jobs.Champ<ListeAvecBouton>(Jetons, "listeParJetons").Items.Cast<BListViewItem>());
                // The count covers the whole table, not only this service.
                Assert.Equal(0, Jobs.Sql("SELECT COUNT(*) FROM rep_token"));
                Jetons.Close();
            }
        }

        // A service blocked by its supervisor, with a state ready to send: each flag is shown under its own column.
        [Fact]
        public void AServiceFlagsAreShownUnderTheirColumns()
        {
            long mag, no = Service(out mag);
            // Both state flags are OR-ed into one value and stored as an int.
            Jobs.Sql("UPDATE rep_replicateur SET action = @p1 WHERE no_rep_replicateur = @p0", no, (int)(RepCommon.Constantes.RepActions.StateBlocked | RepCommon.Constantes.RepActions.StateReady));
            using (var F = Ouvre<VisualRepConf>("&Utilitaires|&Schéma de la réplication..."))
            {
                var Liste = Jobs.Champ<RepBrowseMem>(F, "repBrowseMem1");
                BListViewItem Ligne = null;
                // Ligne is assigned inside the condition so the row found by the wait is kept.
                Jobs.Pump(() => (Ligne = Liste.Items.Cast<BListViewItem>().FirstOrDefault(i => ((RepBrowseMemData)i.Tag).Id == no.ToString())) != null);
                // Each cell is located by its header's Index rather than a fixed position.
                Assert.Equal("Bloqué par le superviseur", Ligne.data[Jobs.Champ<BColumnHeader>(Liste, "bColumnHeaderIconBlocked").Index].donnee);
                Assert.Equal("Etat envoyé", Ligne.data[Jobs.Champ<BColumnHeader>(Liste, "bColumnHeaderIconRestore").Index].donnee);
            }
        }

        [Fact]
        public void AServiceRecordIsShownFromTheSchemaAndChanged()
        {
            long mag, no = Service(out mag);
            // Its certificate (a record is saved only with one), made by openssl.
            string Pem = Path.GetTempFileName();
            // A self-signed certificate valid for two days. The key is thrown away into /dev/null,
            // and the certificate is written as DER into the temporary file.
            var Ssl = Process.Start(new ProcessStartInfo("openssl", "req -x509 -newkey rsa:2048 -nodes -subj /CN=rep.local -days 2 -keyout /dev/null -outform DER -out " + Pem) { UseShellExecute = false, RedirectStandardError = true });
            Ssl.WaitForExit();
            // Blocked and deactivated.
            Jobs.Sql("UPDATE rep_replicateur SET pem_certificate = @p1, action = 5 WHERE no_rep_replicateur = @p0", no, Convert.ToBase64String(File.ReadAllBytes(Pem)));
            using (var F = Ouvre<VisualRepConf>("&Utilitaires|&Schéma de la réplication..."))
            {
                var Liste = Jobs.Champ<RepBrowseMem>(F, "repBrowseMem1");
                var Modifier = Jobs.Champ<VegaControl.VButton>(F, "vButtonTemplate5");
                Choisit(Liste, no, () => Modifier.Enabled);
                Modifier.PerformClick();
                // Waits for a record window holding a VisualRepRecord whose title is no longer
                // empty.
                Jobs.Pump(() => Application.OpenForms.OfType<TemplateRecord.RecordWindow>().Any(w => w.Record is VisualRepRecord && w.Text != ""));
                var Fiche = Application.OpenForms.OfType<TemplateRecord.RecordWindow>().First(w => w.Record is VisualRepRecord);
                Assert.Equal("rep" + no + ".local", Jobs.Champ<VegaControl.VTextBox>(Fiche.Record, "vTextBox1").Text);
                Assert.Equal("Service " + no, Jobs.Champ<VegaControl.VTextBox>(Fiche.Record, "vTextBox13").Text);
                Jobs.Champ<VegaControl.VTextBox>(Fiche.Record, "vTextBox13").Text = "Service changé";
                Jobs.Champ<VegaControl.VTextBox>(Fiche.Record, "vTextBoxSmtpHost").Text = "smtp.local";
                Assert.True(Jobs.Champ<VegaControl.VCheckBox>(Fiche.Record, "vCheckBoxDeAct").Checked);
                Jobs.Champ<VegaControl.VCheckBox>(Fiche.Record, "vCheckBoxDeAct").Checked = false;
                Fiche.vOk.PerformClick();
                Jobs.Pump(() => !Fiche.Visible);
            }
            // After the save the row is expected with action 4, the same shop, and the name as
            // shown here; the alias inside repconf is checked separately below.
            Assert.Equal(1, Jobs.Sql("SELECT COUNT(*) FROM rep_replicateur WHERE no_rep_replicateur = @p0 AND complete_name = 'service changé' AND action = 4 AND no_magasin = @p0", no));
            // The configuration XML is read through the replicator link, first row and column, and
            // parsed back.
            var Conf = RepRemoteConfig.LoadFromXML((string)SGBDM.Replicateur.Select(new ProgressTraitment(), "SELECT repconf FROM rep_replicateur WHERE no_rep_replicateur = @p0", no).Rows[0][0]);
            Assert.Equal("Service changé", Conf.RepAlias);
            Assert.Equal("smtp.local", Conf.SmtpHost);
            File.Delete(Pem);
        }

        [Fact]
        public void ReplicationSchemaIsExportedToAFileAndImportedBack()
        {
            long mag, no = Service(out mag);
            // A profile with the shop's number, to own the crontab row of the service.
            Jobs.Sql("INSERT INTO profil (no_profil, utilisateur, no_magasin) VALUES (@p0, 'cron' || @p0, @p0)", mag);
            Jobs.Sql("INSERT INTO crontab (no_rep_replicateur, libelle, no_profil, operation) VALUES (@p0, 'tâche exportée', @p0, 'x')", no);
            string Fichier = Path.GetTempFileName();
            using (var F = Ouvre<VisualRepConf>("&Utilitaires|&Schéma de la réplication..."))
                F.CalculExport(new ProgressTraitment()).SaveToXmlFile(Fichier);

            // The company, the shop, the service and its task are lost, then the file is imported by the supervisor.
            Jobs.Sql("DELETE FROM crontab WHERE no_rep_replicateur = @p0", no);
            Jobs.Sql("DELETE FROM rep_replicateur WHERE no_rep_replicateur = @p0", no);
            // The shop row is kept but renamed and quarantined, so the checks below show the
            // import restores its name and lifts the quarantine.
            Jobs.Sql("UPDATE magasin SET nom = 'perdu', quarantaine = 1 WHERE no_magasin = @p0", mag);
            ExportSchema Schema = ExportSchema.LoadFromXmlFile(Fichier);
            // Both flags are set so the import covers both the shops and the services in the file.
            Schema.traiterMagasins = Schema.traiterServices = true;
            // Sent as an importschrep query over the link logged in by the fixture; a failure
            // reports the service's error text.
            var Reponse = SGBDM.Replicateur.Send(new ProgressTraitment(), global::NetworkLayer.Comm.VNWPacket.BuildQuery("importschrep", Schema.ToXml()));
            Assert.True(Reponse.AnswerCode == RepClient.RepAnswerCode.Success, Reponse.StrErr);
            Assert.Equal(1, Jobs.Sql("SELECT COUNT(*) FROM magasin WHERE no_magasin = @p0 AND nom = 'Magasin réplication' AND quarantaine = 0", mag));
            Assert.Equal(1, Jobs.Sql("SELECT COUNT(*) FROM rep_replicateur WHERE no_rep_replicateur = @p0 AND complete_name = 'Service ' || @p0", no));
            Assert.Equal(1, Jobs.Sql("SELECT COUNT(*) FROM crontab WHERE no_rep_replicateur = @p0 AND libelle = 'Tâche exportée'", no));
            File.Delete(Fichier);
        }

        [Fact]
        public void ACompanionAppIsPairedWithTheProfileByItsPinCode()
        {
            // Next's upper bound is exclusive, so the PIN has six digits, from 100000 to 999998.
            int pin = new Random().Next(100000, 999999);
            string guid = Guid.NewGuid().ToString();
            // RETURNING yields the new row's number, used by the checks at the end.
            long app = Jobs.Sql("INSERT INTO app_externe (nom, type_application, status, guid, code_pin) VALUES ('Compagnon test', 0, 1, @p0, @p1) RETURNING no_app_externe", guid, pin);
            using (var F = Ouvre<AppAssociations>("&Utilitaires|&Gestion des jumelages..."))
            {
                Jobs.Champ<VegaControl.Templates.VButtonTemplate>(F, "vButtonTemplateAssocier").PerformClick();
                Jobs.Pump(() => Application.OpenForms.OfType<Association>().Any());
                var Asso = Application.OpenForms.OfType<Association>().First();
                Jobs.Champ<VegaControl.VTextBox>(Asso, "vTextBox1PinCODE").Text = pin.ToString();
                Jobs.Champ<VegaControl.Templates.VButtonTemplate>(Asso, "vButtonTemplate2").PerformClick();
                Jobs.Pump(() => Application.OpenForms.OfType<ParamAssociation>().Any());
                var Param = Application.OpenForms.OfType<ParamAssociation>().First();
                Assert.Equal("Autoriser", Jobs.Champ<VegaControl.Templates.VButtonTemplate>(Param, "vButtonTemplate2").Text);
                Jobs.Champ<VegaControl.Templates.VButtonTemplate>(Param, "vButtonTemplate2").PerformClick();
                // Waits until the authorisation has changed the row's status to 2.
                Jobs.Pump(() => Jobs.Sql("SELECT status FROM app_externe WHERE no_app_externe = @p0", app) == 2);
            }
            // The app is expected under the fixture's supervisor profile, and its options must
            // contain a MagasinXMLFilter entry.
            Assert.Equal(16384, Jobs.Sql("SELECT no_profil FROM app_externe WHERE no_app_externe = @p0", app));
            Assert.Equal(1, Jobs.Sql("SELECT COUNT(*) FROM app_externe WHERE no_app_externe = @p0 AND options LIKE '%MagasinXMLFilter%'", app));
        }
    }
}
