/*
 * Integration tests that start the replication service console as a child process against a local
 * PostgreSQL database, log the client's link in to it, and drive the client's pickers, editors and
 * dialogs in real Windows Forms windows. ServiceFixture is built once for the test class: it picks
 * a free port, writes a patched copy of the service configuration, waits for the service's start
 * message, connects, and opens a main window, and Dispose undoes these. Tests seed rows with Sql
 * under keys from Numero, host a control with Fenetre, reach private members through reflection
 * with Champ, and wait for work done off the call with Pump, which keeps the message loop turning.
 * Counts are checked against live database counts, since rows seeded by other tests stay in the
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IOLicence;
using LanveTo;
using LanveTo.Saison;
using LienSGBDM;
using Listes;
using Npgsql;
using TemplateObjet;
using Xunit;
using Tests.RensarenRepConsole;

namespace Tests.LanveTo
{
    // The service console of 004 on a free port (PostgreSQL of .ci/setup-db.sh with db/001_LanveTo.sql), the client's
    // link logged in as admin, then 001's pickers and editors in real windows (xvfb-run).
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Direct database connection used by Sql to seed rows and count them, next to the
        /// service's own access.
        /// </summary>
        public const string Db = "Host=127.0.0.1;Port=5432;Database=rensaren;Username=rensaren;Password=rensaren";
        /// <summary>
        /// Resolved from the test assembly's directory; the service executable and its 004
        /// configuration folder are found relative to it.
        /// </summary>
        static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../bin/"));
        readonly Process _Service;

        public ServiceFixture()
        {
            // Binding to port 0 lets the system assign a free port; the listener is stopped at
            // once so the service can take that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string conf = Path.GetTempFileName();
            // The copy only changes if the exact default tags are present: listen port 3000
            // becomes the free port and the HTTP port becomes 0.
            File.WriteAllText(conf, File.ReadAllText(Path.Combine(Bin, "../004_RensarenRepConsole/repdconf.xml")).Replace("<ListenPort>3000</ListenPort>", "<ListenPort>" + port + "</ListenPort>").Replace("<HttpPort>3080</HttpPort>", "<HttpPort>0</HttpPort>"));
            var output = new StringBuilder();
            // Output is redirected so the start message can be searched for and shown if start-up
            // fails.
            _Service = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + Bin + "RensarenRepConsole.exe\" verbose conf=" + conf) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
            // These handlers run on other threads while the test thread polls, so appends to the
            // shared builder are locked.
            _Service.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            _Service.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            _Service.Start();
            // Asynchronous reading can only begin once the process has started.
            _Service.BeginOutputReadLine();
            _Service.BeginErrorReadLine();
            // Polls at most 2400 times 50 ms, about two minutes, for the start message; the assert
            // then fails with the whole captured output as its message.
            for (int i = 0; i < 2400 && !RensarenRepConsoleJobs.Lu(output).Contains("démarré"); i++) Thread.Sleep(50);
            Assert.True(RensarenRepConsoleJobs.Lu(output).Contains("démarré"), RensarenRepConsoleJobs.Lu(output));
            // Logs the client's link in as admin on the chosen port, only after the service has
            // announced it is started.
            SGBDM.Replicateur.Connect(new ProgressTraitment(), "127.0.0.1", port, "admin", "admin");
            // As in the client, whose main window is open first and owns the windows of the menu entries.
            _Principale = new Form { Text = "Rensaren", ShowInTaskbar = false };
            _Principale.Show();
        }

        readonly Form _Principale;

        /// <summary>
        /// Closes the main window, then the link, then kills the service if it is still running.
        /// </summary>
        public void Dispose()
        {
            _Principale.Dispose();
            SGBDM.Replicateur.Close();
            if (!_Service.HasExited) _Service.Kill();
        }
    }

    /// <summary>
    /// xUnit creates one ServiceFixture and shares it across every test of this class.
    /// </summary>
    public class Jobs : IClassFixture<ServiceFixture>
    {
        // Up to three minutes: on a slow machine a window waits that long for the service (an instruction list run and read back
        // before 012's deposit slip opens; 018's service list shows a row read at one refresh at the next, every 15 to 60 s).
        public static void Pump(Func<bool> done)
        {
            // The deadline is fixed once; DoEvents lets the windows handle their messages and
            // callbacks between checks.
            for (DateTime fin = DateTime.Now.AddMinutes(3); !done() && DateTime.Now < fin; ) { Application.DoEvents(); Thread.Sleep(50); }
            // The condition is checked again, so a timeout fails the test instead of returning
            // quietly.
            Assert.True(done());
        }

        internal static long Sql(string q, params object[] v)
        {
            using (var c = new NpgsqlConnection(ServiceFixture.Db))
            {
                c.Open();
                var cmd = new NpgsqlCommand(q, c);
                for (int i = 0; i < v.Length; i++) cmd.Parameters.AddWithValue("p" + i, v[i]);
                return Convert.ToInt64(cmd.ExecuteScalar() ?? 0L);
            }
        }

        /// <summary>
        /// Highest key over the five tables plus one, then plus 100000: with a highest key of 42
        /// this gives 100043, and tests take consecutive keys above it.
        /// </summary>
        internal static long Numero() { return Sql("SELECT COALESCE(MAX(n), 0) + 1 FROM (SELECT MAX(no_magasin) AS n FROM magasin UNION SELECT MAX(no_saison) FROM saison UNION SELECT MAX(no_profil) FROM profil UNION SELECT MAX(no_societe) FROM societe UNION SELECT MAX(no_monnaies) FROM monnaies) t") + 100000; }

        internal static T Champ<T>(object o, string nom)
        {
            // Reads a private instance field by name; a wrong name makes GetField return null and
            // the call throw.
            return (T)o.GetType().GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// One DoEvents after Show lets the control create its handle and run its load before the
        /// test uses it.
        /// </summary>
        static Form Fenetre(Control c)
        {
            var f = new Form { Size = new System.Drawing.Size(500, 400) };
            c.Dock = DockStyle.Fill;
            f.Controls.Add(c);
            f.Show();
            Application.DoEvents();
            return f;
        }

        [Fact]
        public void StorePicker_ListsTheStoresOfTheDatabase()
        {
            // One company, two currencies and two stores, each store in its own currency.
            long ste = Numero(), eur = ste + 1, chf = ste + 2, m1 = ste + 3, m2 = ste + 4;
            Sql("INSERT INTO societe (no_societe, nom) VALUES (@p0, 'Société test')", ste);
            Sql("INSERT INTO monnaies (no_monnaies, nom) VALUES (@p0, 'Euro'), (@p1, 'Franc')", eur, chf);
            Sql("INSERT INTO magasin (no_magasin, code_magasin, nom, no_societe, no_monnaies) VALUES (@p0, 91, 'Lyon test', @p2, @p3), (@p1, 92, 'Genève test', @p2, @p4)", m1, m2, ste, eur, chf);
            var picker = new AvMultiMag();
            Form f = Fenetre(picker);
            try
            {
                picker.SelectTousMagasin();
                List<string> tous = picker.GetListMags();
                Assert.Contains(m1.ToString(), tous);
                Assert.Contains(m2.ToString(), tous);
                // Stores seeded by other tests are listed too, so the expected count is read from
                // the table.
                Assert.Equal(Sql("SELECT COUNT(*) FROM magasin"), tous.Count);

                picker.IncludeListMags(new List<long> { m1 });
                Assert.Equal(new[] { m1.ToString() }, picker.GetListMags());
                Assert.Equal(new List<int> { 91 }, picker.GetListCodeMags());
                // ControlSaisie returns false when the choice is accepted: one store, hence one
                // currency.
                Assert.False(picker.ControlSaisie(true, false, ""));

                // Two stores of different currencies are refused when one currency is required; none ticked is refused too.
                picker.IncludeListMags(new List<long> { m1, m2 });
                Assert.True(picker.ControlSaisie(true, false, ""));
                picker.IncludeListMags(new List<long>());
                Assert.True(picker.ControlSaisie(false, false, ""));
            }
            finally { f.Close(); }
        }

        [Fact]
        public void StorePicker_BoundToAFilter_WritesTheTickedStores_AndFollowsTheFilter()
        {
            long m1 = Numero(), m2 = m1 + 1;
            Sql("INSERT INTO magasin (no_magasin, code_magasin, nom) VALUES (@p0, 93, 'Nantes test'), (@p1, 94, 'Brest test')", m1, m2);
            var filtre = new Filters.FilterComponent(SGBDM.ListeConnexions);
            var picker = new AvMultiMag { LiaisonFiltre = filtre };
            Form f = Fenetre(picker);
            try
            {
                picker.GetListMags();
                // The user unticks every store: the filter excludes them all. Then the filter takes one store: only it is ticked.
                var browse = Champ<global::Browse.Browse>(picker, "browseMag");
                browse.CocheTout(browse.Columns[0], 0);
                // Each unticked store appears in the filter's "Magasin" entry, keyed by its number
                // as text, in exclude mode.
                Assert.Equal(Filters.Extractor.Filter.FilterMode.Exclude, filtre.RAWFilter["Magasin"][m1.ToString()]);
                filtre.Include("Magasin", m1.ToString());
                Assert.Equal(new[] { m1.ToString() }, picker.GetListMags());
            }
            finally { f.Close(); }
        }

        [Fact]
        public void SeasonPicker_ListsTheRecentSeasonsOfTheDatabase_AndSelectsOne()
        {
            long s1 = Numero();
            string lib = "saison " + s1;
            Sql("INSERT INTO saison (no_saison, libelle) VALUES (@p0, @p1)", s1, lib);
            // A fresh temporary settings file, so the recent list holds only what is set on the
            // next line.
            Parametre.CurrentUser.ConfortParams = new Parametre.ConfortParams(Path.GetTempFileName() + ".xml");
            // The recent list names the seeded season and a label with no row in the database.
            Parametre.CurrentUser.ConfortParams.SetParam("GrilleSaison", "ListRecante", new ListRecante { Liste = new List<string> { lib, "absente" } }.ToXml());
            var picker = new AvSaison();
            int changes = 0;
            picker.EvChangement += delegate { changes++; };
            Form f = Fenetre(picker);
            try
            {
                // The button takes no focus (not selectable), so PerformClick does nothing: the click itself.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(picker, new object[] { EventArgs.Empty });
                Form pop = null;
                // The pop-up is found by type name among the open forms, since it opens after the
                // click returns.
                Pump(() => (pop = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "PopSaison")) != null);
                var liste = (List<GrilleSaison>)pop.GetType().GetProperty("Liste").GetValue(pop);
                // Order is kept, and the label with no row gives an entry with an empty number.
                Assert.Equal(new[] { s1.ToString(), "" }, liste.Select(g => g.No_Saison));
                Assert.Equal(lib, liste[0].Libelle);

                var browse = Champ<BrowseMem<GrilleSaison>>(pop, "browseRechercheRapide1");
                browse.Selected = 0;
                // Invokes the private validation the window's OK path uses, with the first row
                // selected.
                pop.GetType().GetMethod("_Valide", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pop, null);
                // The picker raises its change event once when the choice comes back.
                Pump(() => changes == 1);
                Assert.Equal(s1.ToString(), picker.GrilleSaison.No_Saison);
                Assert.Equal(lib, picker.GrilleSaison.Libelle);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void RightsEditor_LoadsAProfile_AndWithoutLicenceSavesNoRight_BehindTheLicenceShowsItsRights()
        {
            long p = Numero();
            // The profile holds two rights, GestionProfil and Stock.
            Sql("INSERT INTO profil (no_profil, utilisateur, rights) VALUES (@p0, @p1, 'GestionProfil,Stock')", p, "caisse" + p);
            var editor = new UserRightsControl();
            Form f = Fenetre(editor);
            try
            {
                editor.LoadUserRights(p.ToString(), f);
                var liste = Champ<ListeAvecBouton>(editor, "bListViewRights");
                Pump(() => liste.Items.Count > 0);
                // The Stock row is found by the right stored in its second cell.
                BListViewItem stock = liste.Items.ListTree.First(i => i.data[1].donnee is CSTRights && (CSTRights)i.data[1].donnee == CSTRights.Stock);
                // No licence: every right is outside the token, shown locked and unchecked even though the profile holds it.
                Assert.Equal(2, stock.data[0].Apparence);
                Assert.Equal(CheckState.Unchecked, stock.data[0].Check);
                Assert.Equal("", editor.UserRightsString);

                // Behind the licence check (a token that would hold every right): the profile's own rights are the ticked ones.
                typeof(UserRightsControl).GetField("_TokenRights", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, new Rights(true));
                // The list is rebuilt so the new token rights decide which rows are locked and
                // ticked.
                liste.GeneListeNonThread();
                Pump(() => liste.Items.ListTree.Any(i => i.data[1].donnee is CSTRights && (CSTRights)i.data[1].donnee == CSTRights.Stock && i.data[0].Check == CheckState.Checked));
                Rights lus = editor.UserRights;
                Assert.True(lus[CSTRights.Stock] && lus[CSTRights.GestionProfil]);
                // A right the profile does not list stays false even when the token allows it.
                Assert.False(lus[CSTRights.RemiseEnBanque]);
            }
            finally { f.Close(); }
        }

        // A right the signed-in admin lacks: a supervisor types his name and password in DemandePW (checked by the service, "userok" sent encrypted).
        static string Autorisation(Form f, string nom, string passe)
        {
            string issue = null;
            // The two callbacks record the outcome; the dialog is answered after the call, and the
            // result is awaited.
            VBVerrouNext.Autorisation(new ContexteFrontEnd(new DesignProgress.Traitment()), CSTRights.RemiseEnBanque, f, new RepMetier.MsgLog.UMsgLogCSTRights(logger.ULog.AppLog), () => issue = "ok", () => issue = "refus");
            Superviseur(nom, passe);
            Pump(() => issue != null);
            return issue;
        }

        // Answers the open DemandePW with a supervisor's name and password.
        internal static void Superviseur(string nom, string passe)
        {
            Form d = null;
            // Waits until the password dialog is among the open forms.
            Pump(() => (d = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x is DemandePW)) != null);
            Champ<AvTextBox.AvRechFile>(d, "avRechFile1").vSaisieText.Text = nom;
            Champ<Control>(d, "vMaskedTextBox1").Text = passe;
            Champ<Button>(d, "vOK").PerformClick();
        }

        [Fact]
        public void Autorisation_RightPasswordGrants_WrongOneRefuses()
        {
            long n = Numero();
            // The stored password is "_" followed by the MD5 of "secret" in UTF-8 as hex, its
            // dashes removed.
            string md5 = "_" + BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("secret"))).Replace("-", "");
            Sql("INSERT INTO profil (no_profil, utilisateur, password, rights) VALUES (@p0, @p1, @p2, 'RemiseEnBanque')", n, "chef" + n, md5);
            var f = new Form();
            f.Show();
            try
            {
                Assert.Equal("ok", Autorisation(f, "chef" + n, "secret"));
                // The same supervisor with a wrong password makes the check call the refusal
                // callback.
                Assert.Equal("refus", Autorisation(f, "chef" + n, "faux"));
            }
            finally { f.Close(); }
        }

        // A code shown as "site-number" (2-5) is read back as the number it stands for: number << 14, plus the site.
        [Fact]
        public void CodeEntry_ReadsAShownCodeBackAsItsNumber()
        {
            var saisie = new ControlCode { Text = "2-5" };
            Assert.True(saisie.OnValidating());
            // 5 << 14 is 81920, and or-ing in site 2 gives 81922.
            Assert.Equal((5L << 14) | 2, saisie.Value);
        }

        // Leaving the field (its Validating event): a wrong code (letters, an item number over 999999) keeps the focus, a right one or none lets it go.
        [Fact]
        public void CodeEntry_AWrongCodeKeepsTheFocus()
        {
            // The protected Validating hook is reached by reflection, so the test sees the event's
            // Cancel flag.
            MethodInfo quitte = typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (string texte in new[] { "abc", "1234567", "2-5", "" })
            {
                var e = new System.ComponentModel.CancelEventArgs();
                quitte.Invoke(new ControlCode { Text = texte }, new object[] { e });
                // Cancel is set only for the two wrong texts; "2-5" and an empty field let the
                // focus go.
                Assert.Equal(texte == "abc" || texte == "1234567", e.Cancel);
            }
        }

        [Fact]
        public void MovementTypePicker_ListsTheTypes_WithoutLicenceTheOneStoreTypesOnly()
        {
            var picker = new BrowseBonMvtType();
            Form f = Fenetre(picker);
            try
            {
                var liste = Champ<IBrowseBonMvtType>(picker, "iBrowseBonMvtType1");
                // Three types, in this order, are shown without a licence.
                Assert.Equal(new[] { "Ventes régularisées", "Ventes administratives", "Achats régularisés" }, liste.Items.Cast<BListViewItem>().Select(i => i.data[0].donnee));
                picker.Selected = global::norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.AchatRegularise;
                // Setting the type moves the selection to its row, the third, index 2.
                Assert.Equal(2, liste.Selected);
                Assert.Equal(global::norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.AchatRegularise, picker.Selected);
            }
            finally { f.Close(); }
        }

        // A setting's choices given as enum values: the stored ticks are applied and read back.
        [Fact]
        public void ChoiceList_OfEnumValues_TicksTheStoredValue_AndGivesItBack()
        {
            var liste = new ControlList("Jours", new object[] { DayOfWeek.Monday, DayOfWeek.Friday });
            // The value is the ticked enum names, each followed by a newline; only Friday is
            // ticked.
            liste.Value = "Friday\n";
            Assert.Equal("Friday\n", liste.Value);
            // RawValue gives the ticked choices as the enum values themselves.
            Assert.Equal(new object[] { DayOfWeek.Friday }, liste.RawValue);
        }

        // The advanced-mode button, shown advanced from its designer code, then placed on a window that has no maximum size.
        [Fact]
        public void AdvancedModeButton_OnAWindowWithoutMaximumSize_LeavesItResizable()
        {
            var bouton = new VBAvancer { Checked = true };
            var f = new Form();
            f.Controls.Add(bouton);
            // Size.Empty as the maximum means the window has no size limit.
            Assert.Equal(System.Drawing.Size.Empty, f.MaximumSize);
            f.Dispose();
        }

        // The advanced-mode button on a window that widens in advanced mode: advanced and back to normal gives the window its width again.
        [Fact]
        public void AdvancedModeButton_AdvancedAndBack_KeepsTheWindowWidth()
        {
            var f = new Form { Width = 400 };
            var bouton = new VBAvancer { DeltaWidth = 50 };
            f.Controls.Add(bouton);
            // The reference width is taken after the button is added.
            int normale = f.Width;
            bouton.Checked = true;
            // With the width still 400, advanced mode makes it 450.
            Assert.Equal(normale + 50, f.Width);
            bouton.Checked = false;
            Assert.Equal(normale, f.Width);
            f.Dispose();
        }

        [Fact]
        public void ReportDefinitionPicker_ListsTheSharedReportsOfTheDatabase_AndGivesTheChosenOne()
        {
            long n = Numero();
            // Three reports: a shared label report in category 8, a category 8 one tied to admin's
            // profile, and a shared one in category 2.
            Sql("INSERT INTO definitions (no_definitions, uid, libelle, category, no_profil) VALUES (@p0, @p1, 'Étiquette ' || @p0, 8, NULL), (@p0 + 1, 'b', 'Privé', 8, 'admin'), (@p0 + 2, 'c', 'Analyse', 2, NULL)", n, "uid" + n);
            var w = new CustomReportDefChooseWindow();
            w.Show();
            try
            {
                var liste = Champ<global::Browse.Browse>(w, "browse1");
                Pump(() => liste.Items.Count > 0);
                List<string> libelles = liste.Items.Cast<BListViewItem>().Select(i => i.data[0].donnee.ToString()).ToList();
                Assert.Contains("Étiquette " + n, libelles);
                Assert.DoesNotContain("Privé", libelles);
                Assert.DoesNotContain("Analyse", libelles);
                // Only shared reports of category 8 are listed, including ones seeded by other
                // tests.
                Assert.Equal(Sql("SELECT COUNT(*) FROM definitions WHERE category = 8 AND no_profil IS NULL"), libelles.Count);

                liste.Selected = libelles.IndexOf("Étiquette " + n);
                Champ<Button>(w, "vButtonTemplateSelect").PerformClick();
                // The chosen report is given as its uid, a slash, then its label.
                Assert.Equal("uid" + n + "/Étiquette " + n, w.SelectedUID);
            }
            finally { w.Close(); }
        }
    }
}
