/*
 * Drives the sales plug-in's windows end to end. Each test finds a menu entry among the plug-ins
 * loaded from the test's base directory and launches its window. It fills private controls through
 * reflection, invokes private handlers, checks the rows written with SQL, then reads the record
 * back in a window reopened from its list. Champ, Appelle, Fenetre and Bloc reach fields, methods,
 * open forms and nested controls by name. Many conditions handed to Jobs.Pump also capture the
 * window or control they find as a side effect. Each record gets a label with a fresh GUID
 * fragment, so lookups by label find only the current run's rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AvForm;
using norteRo.Metier.Vente;
using PlugIns;
using TemplateObjet;
using Tests.LanveTo;
using Xunit;

namespace Tests.GestionVte
{
    // 012's plug-in loaded by the PluginManager from bin/, its windows opened by their menu entries (xvfb-run),
    // reading and saving through the service of Tests.LanveTo.ServiceFixture.
    public class GestionVteJobs : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// Reads an instance field by name, public or not. It walks from the runtime type up
        /// through each base type because GetField on a derived type does not return private fields
        /// declared in its bases. The first match wins, so a field hidden by a same-named field
        /// lower down is the one read. If no type in the chain has the field, MissingFieldException
        /// names the runtime type. A field whose value is not a T fails at the cast.
        /// </summary>
        internal static T Champ<T>(object o, string nom)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(nom, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, nom);
        }

        /// <summary>
        /// Calls an instance method by name on the runtime type, passing args as the parameter
        /// list. Handlers are given (null, EventArgs.Empty) as sender and event arguments. If no
        /// method of that name is found, GetMethod returns null and the call fails with a
        /// NullReferenceException. If several overloads match, GetMethod throws
        /// AmbiguousMatchException.
        /// </summary>
        internal static void Appelle(object o, string methode, params object[] args)
        {
            o.GetType().GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Builds a new PluginManager on each call and scans every dll under the test's base
        /// directory. It returns the one menu entry whose title ends with the given suffix. The
        /// suffixes keep the titles' ampersand accelerators, for instance "&amp;Ventes|&amp;Bons".
        /// Single throws when no entry or more than one entry matches, so a suffix must be unique
        /// across all loaded plug-ins.
        /// </summary>
        internal static PluginMenuEntry Entree(string Fin)
        {
            PluginManager m = new PluginManager();
            m.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            return m.GetAllEntries().OfType<PluginMenuEntry>().Single(e => e.Title.EndsWith(Fin));
        }

        /// <summary>
        /// The condition assigns f each time it is evaluated, so once the pump stops on a true
        /// condition f holds the most recently opened form of type T.
        /// </summary>
        internal static T Fenetre<T>() where T : Form
        {
            T f = null;
            Jobs.Pump(() => (f = Application.OpenForms.OfType<T>().LastOrDefault()) != null);
            return f;
        }

        /// <summary>
        /// Matches either the form's own full type name or the full type name of its first child
        /// control. This covers record controls hosted inside a generic window. LastOrDefault picks
        /// the latest such window when several are open.
        /// </summary>
        internal static Form Fenetre(string Type)
        {
            Form f = null;
            Jobs.Pump(() => (f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.GetType().FullName == Type || (x.Controls.Count > 0 && x.Controls[0].GetType().FullName == Type))) != null);
            return f;
        }

        /// <summary>
        /// Depth-first, pre-order search: a control is checked before its children, and its whole
        /// subtree before its later siblings. It returns the first control whose full type name
        /// matches, or null if none does.
        /// </summary>
        internal static Control Bloc(Control Racine, string Type)
        {
            foreach (Control c in Racine.Controls)
            {
                if (c.GetType().FullName == Type) return c;
                Control t = Bloc(c, Type);
                if (t != null) return t;
            }
            return null;
        }

        // Answers the message boxes a window shows while a job runs (OK, or Yes), keeping their texts.
        internal sealed class Reponses : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer, so Tick runs on the UI thread only while messages are being
            /// pumped, which happens during the Jobs.Pump waits inside the using block.
            /// </summary>
            readonly Timer _T = new Timer { Interval = 100 };
            /// <summary>
            /// Collects the text of every box answered, in answer order. Tests wait on its count to
            /// know that at least one box appeared.
            /// </summary>
            public readonly System.Collections.Generic.List<string> Textes = new System.Collections.Generic.List<string>();

            public Reponses()
            {
                _T.Tick += delegate
                {
                    // ToList takes a snapshot first, because answering a box closes it and changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                    {
                        FieldInfo texte = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        FieldInfo boutons = f.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance);
                        // The text and button fields are looked up on the box's form type. When
                        // either is absent, the form's caption and an OK answer are used instead.
                        Textes.Add(texte == null ? f.Text : Convert.ToString(texte.GetValue(f)));
                        MessageBoxButtons b = boutons == null ? MessageBoxButtons.OK : (MessageBoxButtons)boutons.GetValue(f);
                        // Setting DialogResult closes a modal form with that result. YesNo and
                        // YesNoCancel boxes get Yes, and every other button set gets OK.
                        f.DialogResult = b == MessageBoxButtons.YesNo || b == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
                    }
                };
                _T.Start();
            }

            /// <summary>
            /// Stops the timer before disposing it, so no more boxes are answered once the using
            /// block ends.
            /// </summary>
            public void Dispose() { _T.Stop(); _T.Dispose(); }
        }

        [Fact]
        public void Bons_CreatedFromTheList_Modified_PrintedOnTheTicketPort()
        {
            // ports[0] is read back as a file after printing, so the ticket output is expected to
            // land in that file.
            string[] ports = Tests.ImpressionDirect.ImpressionDirectJobs.Ports();
            // Six hex characters of a GUID make the label unique. The later lookups by label then
            // return only this run's voucher.
            string libelle = "Bon 012 " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Form liste = (Form)Entree("&Ventes|&Bons").Launch();
            Browse.Browse browse = Champ<Browse.Browse>(liste, "browse1");

            // Created from the list's button, in the window the list opens (CreationBons).
            Champ<Button>(liste, "vCreer").PerformClick();
            Form creation = Fenetre("GestionVte.Bons.CreationBons");
            Champ<NumericUpDown>(creation, "vMontant").Value = 25m;
            Champ<ComboBox>(creation, "vtypeBon").SelectedItem = TType_Bon.BON_CADEAU;
            Champ<TextBox>(creation, "vlibelle").Text = libelle;
            Champ<AvTextBox.AvRechFile>(creation, "vMonnaies").NextGenChoix = 16384;
            // Invokes the OK handler directly with a null sender. The test then waits for the
            // creation window to hide before querying, because the row is only looked up after
            // that.
            Appelle(creation, "vOk_Click", null, EventArgs.Empty);
            Jobs.Pump(() => !creation.Visible);
            long no = Jobs.Sql("SELECT no_bon FROM bon WHERE libelle = @p0", libelle);
            // Jobs.Sql returns a long here, so the literal 25 is compared as a long. montant is
            // cast to int in SQL, so a stored 25.00 reads as 25.
            Assert.Equal(25, Jobs.Sql("SELECT montant::int FROM bon WHERE no_bon = @p0", no));
            // The issue date is kept as text before the modification, so the later equality check
            // compares exact strings.
            object emis = global::Tests.RepGestionBase.Db.Scalar("SELECT date_emis::text FROM bon WHERE no_bon = @p0", no);
            // Waits until the list shows a row whose reference matches the new voucher number. The
            // row index is then looked up again at the moment of selection.
            Jobs.Pump(() => Enumerable.Range(0, browse.Items.Count).Any(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString()));

            // Modified in the list's record window (ModifBons).
            browse.Selected = Enumerable.Range(0, browse.Items.Count).First(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString());
            Champ<Button>(liste, "vModif").PerformClick();
            Form modif = Fenetre("GestionVte.Bons.ModifBons");
            object record = modif.Controls.Cast<Control>().First(c => c.GetType().Name == "ModifBons");
            TextBox vlibelle = Champ<TextBox>(record, "vlibelle");
            // The record window loads its data after opening. Editing before the label shows the
            // saved value would risk the loaded value overwriting the edit.
            Jobs.Pump(() => vlibelle.Text == libelle);
            vlibelle.Text = libelle + " modifié";
            Appelle(record, "Valider");
            // Polls the database until the renamed row exists. The save may finish after Valider
            // returns.
            Jobs.Pump(() => Jobs.Sql("SELECT count(*) FROM bon WHERE no_bon = @p0 AND libelle = @p1", no, libelle + " modifié") == 1);
            // The modification keeps the voucher's issue date.
            Assert.Equal(emis, global::Tests.RepGestionBase.Db.Scalar("SELECT date_emis::text FROM bon WHERE no_bon = @p0", no));

            // Printed on the ticket printer: the voucher's code under its barcode, then marked printed.
            string code = Convert.ToString(global::Tests.RepGestionBase.Db.Scalar("SELECT c.code FROM bon AS b JOIN code AS c USING (no_code) WHERE b.no_bon = @p0", no)).Trim();
            // The row is selected again before printing, because the list may have been re-read
            // after the modification.
            browse.Selected = Enumerable.Range(0, browse.Items.Count).First(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString());
            Appelle(liste, "vEdition_Click", null, EventArgs.Empty);
            // Bit 1 of flag is set once the voucher is printed. The ticket file is read only after
            // that, so it holds the complete output.
            Jobs.Pump(() => (Jobs.Sql("SELECT flag FROM bon WHERE no_bon = @p0", no) & 1) == 1);
            // The ticket bytes are decoded with code page 850 so that accented characters such as
            // "é" in the label compare correctly.
            string ticket = Encoding.GetEncoding(850).GetString(File.ReadAllBytes(ports[0]));
            Assert.Contains("BON_CADEAU\n", ticket);
            Assert.Contains(libelle + " modifié\n", ticket);
            // The code is left-padded with zeros to 13 characters, so a code "1234" is expected as
            // "0000000001234". It sits between the printer command bytes and a terminating zero
            // byte.
            Assert.Contains("\x1D" + "k\x02" + code.PadLeft(13, '0') + "\0", ticket);
            // EndsWith also checks that nothing is printed after the closing command.
            Assert.EndsWith("\x1D" + "VB\0", ticket);
            liste.Close();
            // Called last, after the list window has been closed.
            global::Tests.RepGestionBase.Db.RelireNumeros("code", "bon");
        }

        [Fact]
        public void ClaviersTactiles_AKeySequenceBecomesTheKeysTyped()
        {
            // A digit whose code shares bits with Caps Lock, and a function key with Control.
            Assert.Equal("4", global::GestionVte.Tactile.ControleTactile.ConvertKeys(Keys.D4));
            // Control becomes a "^" prefix and a named key goes in braces, so Control+F5 yields
            // "^{F5}".
            Assert.Equal("^{F5}", global::GestionVte.Tactile.ControleTactile.ConvertKeys(Keys.Control | Keys.F5));
        }

        [Fact]
        public void ClaviersTactiles_AKeyboardsKeysSaved_ThenReadBackInItsWindow()
        {
            string nom = "Clavier 012 " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Form liste = (Form)Entree("Claviers &tactiles").Launch();
            Champ<Button>(liste, "vButtonCreate").PerformClick();
            Form f = Fenetre("GestionVte.Tactile.ParamsTactile");
            object record = f.Controls.Cast<Control>().First(c => c.GetType().Name == "ParamsTactile");
            Champ<TextBox>(record, "vNomclaviers").Text = nom;
            // Creates the keyboard from the typed name before any key is filled in. "modification"
            // then applies the key's name and command to the current key, and Valider saves.
            Appelle(record, "vCreer_Click", null, EventArgs.Empty);
            Champ<TextBox>(record, "vNom").Text = "Espèces";
            Champ<TextBox>(record, "vCommandKey").Text = "ES{Tab}";
            Appelle(record, "modification");
            Appelle(record, "Valider");
            Jobs.Pump(() => Jobs.Sql("SELECT count(*) FROM clavierstactile WHERE libelle = @p0", nom) == 1);
            // The keys are stored together in the donnees column. Plain substring checks confirm
            // that both the name and the command were written.
            string xml = Convert.ToString(global::Tests.RepGestionBase.Db.Scalar("SELECT donnees FROM clavierstactile WHERE libelle = @p0", nom));
            Assert.Contains("Espèces", xml);
            Assert.Contains("ES{Tab}", xml);

            // Read back: the keyboard opened from the list shows its key.
            Browse.Browse browse = Champ<Browse.Browse>(liste, "browse");
            long no = Jobs.Sql("SELECT no_clavierstactile FROM clavierstactile WHERE libelle = @p0", nom);
            Jobs.Pump(() => Enumerable.Range(0, browse.Items.Count).Any(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString()));
            browse.Selected = Enumerable.Range(0, browse.Items.Count).First(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString());
            Champ<Button>(liste, "vButtonModify").PerformClick();
            Form g = null;
            // Excludes f, the creation window, which is not closed and also hosts a ParamsTactile
            // control. Otherwise LastOrDefault could return it.
            Jobs.Pump(() => (g = Application.OpenForms.Cast<Form>().LastOrDefault(x => x != f && x.Controls.Count > 0 && x.Controls[0].GetType().Name == "ParamsTactile")) != null);
            object relu = g.Controls.Cast<Control>().First(c => c.GetType().Name == "ParamsTactile");
            global::Listes.ListeAvecBouton touches = Champ<global::Listes.ListeAvecBouton>(relu, "ListeBouton");
            // Waits for both the name and exactly one key, because the keys list fills after the
            // window opens.
            Jobs.Pump(() => Champ<TextBox>(relu, "vNomclaviers").Text == nom && touches.Items.Count == 1);
            // data[0].donnee is the first column of the first key row, which holds the key's name.
            Assert.Equal("Espèces", Convert.ToString(touches.Items[0].data[0].donnee));
            g.Close();
            liste.Close();
        }
    

        [Fact]
        public void Lots_APromotionPlanSavedForAStore_ThenReadBackFromTheList()
        {
            string libelle = "plan 012 " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Uses the lowest store number. It is checked later against the single row in
            // lotplanmagasin.
            long magasin = Jobs.Sql("SELECT min(no_magasin) FROM magasin");
            Form liste = (Form)Entree("|&Lots, ventes quantitatives et promotions par ensembles").Launch();

            // Created from the list's button: header, one store, then a promotion by sets of 3 at 15 %.
            Champ<Button>(liste, "vButtonCreate").PerformClick();
            Form f = Fenetre("GestionVte.Lot.SaisieLotPlan");
            // The plan may be the window itself or the first control hosted in it. Both cases are
            // handled so the same field names can be read either way.
            object record = f.GetType().FullName == "GestionVte.Lot.SaisieLotPlan" ? f : (object)f.Controls[0];
            // The business object behind the window must exist before the fields are filled, or
            // the typed values may not reach it.
            Jobs.Pump(() => Champ<object>(record, "_MetierLotPlan") != null);
            Champ<TextBox>(record, "vLibelle").Text = libelle;
            Champ<global::LanveTo.AvMultiMag>(record, "avMultiMag1").IncludeListMags(new System.Collections.Generic.List<long> { magasin });
            TabControl saisie = Champ<TabControl>(record, "vTabSaisie");
            // The promotion editor is on the sets tab, so that tab is selected before its fields
            // are filled.
            saisie.SelectedTab = Champ<TabPage>(record, "vTabEnsemble");
            object promo = Champ<object>(record, "saisiePormo1");
            Champ<TextBox>(promo, "vNom").Text = "Trois pour le prix de deux";
            Champ<NumericUpDown>(promo, "vPourcentage").Value = 15m;
            global::Listes.ListeAvecBouton unites = Champ<global::Listes.ListeAvecBouton>(promo, "browsePromoUnite1");
            // The units list is filled asynchronously. The test waits for its one entry before
            // selecting it and setting its quantity.
            Jobs.Pump(() => unites.Items.Count == 1);
            unites.Selected = 0;
            Champ<NumericUpDown>(promo, "vQte").Value = 3m;
            Appelle(record, "vOk_Click", null, EventArgs.Empty);
            // GetIfRecordValidated is polled until it returns true. The database is then queried
            // until the plan and its promotion group appear.
            Jobs.Pump(() => (bool)record.GetType().GetMethod("GetIfRecordValidated").Invoke(record, null));
            Jobs.Pump(() => Jobs.Sql("SELECT count(*) FROM lotplan WHERE libelle = @p0", libelle) == 1);
            long no = Jobs.Sql("SELECT no_lotplan FROM lotplan WHERE libelle = @p0", libelle);
            Jobs.Pump(() => Jobs.Sql("SELECT count(*) FROM promogroup WHERE no_lotplan = @p0", no) == 1);
            // The percentage is stored as a fraction: 15 % is saved as 0.15, and multiplying by
            // 100 and casting gives back 15.
            Assert.Equal(15, Jobs.Sql("SELECT (pourcentage * 100)::int FROM promogroup WHERE no_lotplan = @p0 AND libelle = 'Trois pour le prix de deux'", no));
            Assert.Equal(3, Jobs.Sql("SELECT u.qte FROM promounite AS u JOIN promogroup AS g USING (no_promogroup) WHERE g.no_lotplan = @p0", no));
            Assert.Equal(magasin, Jobs.Sql("SELECT no_magasin FROM lotplanmagasin WHERE no_lotplan = @p0", no));
            f.Close();

            // Read back: the plan opened from the list shows its header and, in its promotions list, the promotion.
            Browse.Browse browse = Champ<Browse.Browse>(liste, "browse");
            // GeneListe re-reads the list, so the plan saved after the list opened can appear in
            // it.
            browse.GeneListe();
            Jobs.Pump(() => Enumerable.Range(0, browse.Items.Count).Any(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString()));
            browse.Selected = Enumerable.Range(0, browse.Items.Count).First(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString());
            Champ<Button>(liste, "vButtonModify").PerformClick();
            Form g = null;
            // Skips the closed creation window and the list. It also requires visibility, so a
            // window that is being closed is not picked.
            Jobs.Pump(() => (g = Application.OpenForms.Cast<Form>().LastOrDefault(x => x != f && x != liste && x.Visible && (x.GetType().Name == "SaisieLotPlan" || (x.Controls.Count > 0 && x.Controls[0].GetType().Name == "SaisieLotPlan")))) != null);
            object relu = g.GetType().Name == "SaisieLotPlan" ? g : (object)g.Controls[0];
            Jobs.Pump(() => Champ<TextBox>(relu, "vLibelle").Text == libelle);
            Champ<TabControl>(relu, "vTabListe").SelectedTab = Champ<TabPage>(relu, "vTabPromo");
            Browse.Browse elements = Champ<Browse.Browse>(relu, "bElement");
            Jobs.Pump(() => elements.Items.Count == 1);
            elements.Selected = 0;
            // Opens the selected promotion in the plan's promotion editor. The test then waits for
            // the editor to show its saved name.
            elements.Modifier();
            object promoRelue = Champ<object>(relu, "saisiePormo1");
            Jobs.Pump(() => Champ<TextBox>(promoRelue, "vNom").Text == "Trois pour le prix de deux");
            Assert.Equal(15m, Champ<NumericUpDown>(promoRelue, "vPourcentage").Value);
            Assert.Equal(1, Champ<global::Listes.ListeAvecBouton>(promoRelue, "browsePromoUnite1").Items.Count);
            // Back on the header tab the window has nothing left to save (an opened promotion asks before closing).
            Champ<TabControl>(relu, "vTabSaisie").SelectedTab = Champ<TabPage>(relu, "vTabPage1");
            g.Close();
            liste.Close();
        }
        [Fact]
        public void Soldes_APlanOfTwoMarkdownsAppliedToTwoModels_ThenItsLabels()
        {
            string libelle = "soldes 012 " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Two articles are priced 40 and 60. Their codes start with "2" and "3" plus twelve
            // digits taken from the clock ticks, so they differ from each other and from earlier
            // runs.
            long n = Tests.ImpressionDirect.ImpressionDirectJobs.Article("2" + DateTime.Now.Ticks.ToString().Substring(6, 12), 40m);
            long n2 = Tests.ImpressionDirect.ImpressionDirectJobs.Article("3" + DateTime.Now.Ticks.ToString().Substring(6, 12), 60m);
            // Only the first article gets stock and a label sheet, so only it can produce a label
            // line later.
            Jobs.Sql("UPDATE article SET stock = 2 WHERE no_article = @p0", n);
            // The label sheet is given the article's own number, and the model with that same
            // number is pointed at it. The article number also serves as the model number in the
            // filter below.
            Jobs.Sql("INSERT INTO etiquette (no_etiquette, libelle) VALUES (@p0, 'Etiquettes 012')", n);
            Jobs.Sql("UPDATE modele SET no_etiquette = @p0 WHERE no_modele = @p0", n);
            Form liste = (Form)Entree("&Ventes|S&oldes").Launch();

            // Created from the list's button: the header (label, two markdowns a week apart, one shop) and,
            // in the bulk entry, 30 % then 50 % on the two models picked by the filter (one block each).
            Champ<Button>(liste, "vButtonCreate").PerformClick();
            Form plan = Fenetre("GestionVte.Solde.PlanSolde");
            Control entete = null;
            // Waits for the header block to be both present and visible before filling it. The
            // plan's business object is then read through its public Metier property.
            Jobs.Pump(() => (entete = Bloc(plan, "GestionVte.Solde.BEnteteSolde")) != null && entete.Visible);
            global::norteRo.Metier.Mouvement.MetierSolde metier = (global::norteRo.Metier.Mouvement.MetierSolde)plan.GetType().GetProperty("Metier").GetValue(plan);
            Champ<TextBox>(entete, "vLibelle").Text = libelle;
            Champ<VegaControl.VNumericUpDown>(entete, "vNDemarque").Value = 2;
            // Sets the first period's value to 7, which the header comment describes as the week
            // between the two markdowns.
            metier.GetPeriodes()[0].Valeur = 7;
            Champ<AvForm.AvDate>(entete, "avDate1").Date = DateTime.Today;
            Champ<AvForm.AvDate>(entete, "avDate2").Date = DateTime.Today.AddDays(30);
            // Ticks only store 16385 and unticks every other store the business object lists.
            foreach (long m in metier.GetMagasinNoMagasins()) metier.SetMagasinCheck(m, m == 16385);
            Control masse = Bloc(plan, "GestionVte.Solde.BSoldeEnMasse");
            ExtractionWindow.FrontEndFilterComponent filtre = Champ<ExtractionWindow.FrontEndFilterComponent>(masse, "frontEndFilterComponent1");
            // Clears the model filter first, so that only the two new models are included.
            filtre.ExcludeAll("Modele");
            filtre.Include("Modele", n.ToString());
            filtre.Include("Modele", n2.ToString());
            // Each markdown's percentage is set in its own price block: 30 for the first and 50
            // for the second.
            Champ<NumericUpDown>(Champ<Control>(masse, "userPrixS1"), "vNumericP100").Value = 30;
            Champ<NumericUpDown>(Champ<Control>(masse, "userPrixS2"), "vNumericP100").Value = 50;
            // Validation shows message boxes. Reponses answers them, and the block ends only after
            // the plan is validated and at least one box has been answered.
            using (Reponses r = new Reponses())
            {
                plan.GetType().GetMethod("Valider").Invoke(plan, null);
                Jobs.Pump(() => (bool)plan.GetType().GetMethod("GetIfRecordValidated").Invoke(plan, null));
                Jobs.Pump(() => r.Textes.Count > 0);
            }
            long no = Jobs.Sql("SELECT no_soldeentete FROM soldeentete WHERE libelle = @p0", libelle);
            Assert.Equal(2, Jobs.Sql("SELECT ndemarque FROM soldeentete WHERE no_soldeentete = @p0", no));
            // Only the ticked store has a row with quarantaine 0.
            Assert.Equal(16385, Jobs.Sql("SELECT no_magasin FROM soldemagasin WHERE no_soldeentete = @p0 AND quarantaine = 0", no));
            // 40 less 30 % gives 28 for the first markdown price, and 40 less 50 % gives 20 for
            // the second.
            Assert.Equal(28, Jobs.Sql("SELECT sp.pvs1::int FROM soldeprix AS sp JOIN soldemagasin AS sm USING (no_soldemagasin) WHERE sm.no_soldeentete = @p0 AND sp.no_article = @p1", no, n));
            Assert.Equal(20, Jobs.Sql("SELECT sp.pvs2::int FROM soldeprix AS sp JOIN soldemagasin AS sm USING (no_soldemagasin) WHERE sm.no_soldeentete = @p0 AND sp.no_article = @p1", no, n));
            // For the second article, 60 less 30 % is 42 and 60 less 50 % is 30, with a single
            // store row. The expected aggregate is therefore "42/30/1".
            Assert.Equal("42/30/1", Tests.RepGestionBase.Db.Scalar("SELECT string_agg(sp.pvs1::int || '/' || sp.pvs2::int || '/' || (SELECT count(*) FROM soldemagasin WHERE no_soldeentete = @p0), ',') FROM soldeprix AS sp JOIN soldemagasin AS sm USING (no_soldemagasin) WHERE sm.no_soldeentete = @p0 AND sp.no_article = @p1", no, n2));
            plan.Close();

            // Its labels from the list (for a user with the label right), for the second markdown: one per piece in stock,
            // at the marked-down price.
            LienSGBDM.SGBDM.Replicateur.CurrentRights.Add(IOLicence.CSTRights.MagasinEtiquettesSolde);
            Browse.Browse browse = Champ<Browse.Browse>(liste, "browse");
            browse.GeneListe();
            Jobs.Pump(() => Enumerable.Range(0, browse.Items.Count).Any(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString()));
            browse.Selected = Enumerable.Range(0, browse.Items.Count).First(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString());
            Button etiquettes = Champ<Button>(liste, "vButtonEtq");
            Jobs.Pump(() => etiquettes.Enabled);
            etiquettes.PerformClick();
            Form edition = Fenetre("GestionVte.Solde.EtiquettesSolde");
            ComboBox demarques = Champ<ComboBox>(edition, "vComboBoxDemarque");
            // Two entries, one per markdown. Index 1 selects the second, 50 % markdown.
            Jobs.Pump(() => demarques.Items.Count == 2);
            demarques.SelectedIndex = 1;
            // The previous report list is kept so the pump can wait until printing replaces it
            // with a new one.
            var avant = LienSGBDM.Impressions.VReporter.LastReports;
            Champ<Button>(edition, "vButtonTemplateOK").PerformClick();
            Jobs.Pump(() => LienSGBDM.Impressions.VReporter.LastReports != avant);
            EditionsSpec.Etiquettes.PlancheEtiquettes planche = (EditionsSpec.Etiquettes.PlancheEtiquettes)LienSGBDM.Impressions.VReporter.LastReports.Single();
            EditionsSpec.Etiquettes.LigneEtiquette ligne = planche.Lignes.Single();
            Assert.Equal(n.ToString(), ligne.No_Article);
            // One label per piece in stock, so the stock of 2 set above yields a quantity of 2.
            // The price is the original 40 and the marked-down price is 20.
            Assert.Equal(2, ligne.Qte);
            Assert.Equal(40m, ligne.Prix);
            Assert.Equal(20m, ligne.PrixSolde);
            edition.Close();
            liste.Close();
        }

        [Fact]
        public void RemisesEnBanques_AChequeDeposited_ThenListedAndRenamed()
        {
            string libelle = "Remise 012 " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // One number serves as the key in all five tables. It is taken above the largest
            // existing key of each, plus 1000 and a random 1 to 499, so the inserts do not hit
            // existing rows.
            long n = Jobs.Sql("SELECT GREATEST((SELECT COALESCE(MAX(no_modreg), 0) FROM modreg), (SELECT COALESCE(MAX(no_entvte), 0) FROM entvte), (SELECT COALESCE(MAX(no_ligvte), 0) FROM ligvte), (SELECT COALESCE(MAX(no_reglement), 0) FROM reglement), (SELECT COALESCE(MAX(no_comptebanque), 0) FROM comptebanque)) + 1000") + new Random().Next(1, 500);
            Jobs.Sql("INSERT INTO entvte (no_entvte, no_magasin, date_vte) VALUES (@p0, 16385, current_date)", n);
            Jobs.Sql("INSERT INTO ligvte (no_ligvte, no_entvte, libelle) VALUES (@p0, @p0, 'Chèque 012')", n);
            // The payment row's flag is set to the cheque value, so the movement is a cheque.
            Jobs.Sql("INSERT INTO reglement (no_reglement, flag) VALUES (@p0, @p1)", n, (int)global::RepCommon.ModReg.RegleUniversel.Cheque);
            // The cheque amount is 42.5. It is checked after the deposit as 425 once multiplied by
            // 10.
            Jobs.Sql("INSERT INTO modreg (no_modreg, no_ligvte, no_reglement, rg) VALUES (@p0, @p0, @p0, 42.5)", n);
            Jobs.Sql("INSERT INTO comptebanque (no_comptebanque, nom) VALUES (@p0, 'Compte 012')", n);
            // Replaces a null town with an empty string for that store.
            Jobs.Sql("UPDATE magasin SET ville = COALESCE(ville, '') WHERE no_magasin = 16385");

            // The shops the client reads at its login (formRensaren).
            LienSGBDM.SGBDM.Magasins = InfosReaders.InfosMagasin.CreateFromBase(new ProgressTraitment(), LienSGBDM.SGBDM.ListeConnexions, new ExtractionWindow.FrontEndFilterComponent());
            // The day's cheques of the shop listed, this one ticked for the deposit, then the deposit's slip (ParamRemiseBanqueModif) created.
            // "Recherche automatique" off: each filter change would read the list again, and a list read back after the tick clears it.
            Form saisie = (Form)Entree("|&Remises en banques").Launch();
            Champ<CheckBox>(saisie, "vCheckAuto").Checked = false;
            Champ<AvForm.AvDate>(saisie, "avDatedebut").Date = DateTime.Today;
            Champ<AvForm.AvDate>(saisie, "avDateFin").Date = DateTime.Today;
            Champ<global::LanveTo.AvMultiMag>(saisie, "avMultiMag1").IncludeListMags(new System.Collections.Generic.List<long> { 16385 });
            // Applies the date range (today only) and the single store. Because automatic search
            // is off, this click is what reads the list.
            Champ<Button>(saisie, "vAppliquer").PerformClick();
            global::Listes.BListView cheques = Champ<global::Listes.BListView>(saisie, "browse1");
            // Each row's reference object exposes No_ModReg as a string. Rows are matched on it
            // because the list holds every cheque of the day for the store.
            Jobs.Pump(() => Enumerable.Range(0, cheques.Items.Count).Any(i => Champ<string>(cheques.GetChampDeReference(i), "No_ModReg") == n.ToString()));
            int l = Enumerable.Range(0, cheques.Items.Count).First(i => Champ<string>(cheques.GetChampDeReference(i), "No_ModReg") == n.ToString());
            // The private panel inside the list does the ticking. Coche is given the row and the
            // first column, as a click in the tick column would be.
            object panel = typeof(global::Listes.BListView).GetField("bPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cheques);
            Appelle(panel, "Coche", cheques.Items[l], cheques.Columns[0]);
            Appelle(saisie, "vOk_Click", null, EventArgs.Empty);
            Form bordereau = Fenetre("GestionVte.RemiseBanque.ParamRemiseBanqueModif");
            object record = bordereau.Controls.Cast<Control>().First(c => c.GetType().Name == "ParamRemiseBanqueModif");
            Champ<TextBox>(record, "vLibelle").Text = libelle;
            // The bank account is chosen by its number, the same number used as the account's key
            // when it was inserted.
            Champ<AvTextBox.AvRechFile>(record, "avCompteBanque").Choix = n.ToString();
            Appelle(record, "Valider");
            Jobs.Pump(() => Jobs.Sql("SELECT count(*) FROM entremisebanque WHERE libelle = @p0", libelle) == 1);
            long no = Jobs.Sql("SELECT no_entremisebanque FROM entremisebanque WHERE libelle = @p0", libelle);
            Assert.Equal(n, Jobs.Sql("SELECT no_comptebanque FROM entremisebanque WHERE no_entremisebanque = @p0", no));
            // Waits until the cheque is linked to this deposit. 42.5 times 10 then reads as 425.
            Jobs.Pump(() => Jobs.Sql("SELECT count(*) FROM remisebanque WHERE no_modreg = @p0 AND no_entremisebanque = @p1", n, no) == 1);
            Assert.Equal(425, Jobs.Sql("SELECT (montant * 10)::int FROM remisebanque WHERE no_modreg = @p0", n));
            saisie.Close();

            // Listed, then renamed in its slip opened from the list.
            Form liste = (Form)Entree("Liste des remises en ban&ques").Launch();
            Browse.Browse browse = Champ<Browse.Browse>(liste, "browse");
            Jobs.Pump(() => Enumerable.Range(0, browse.Items.Count).Any(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString()));
            browse.Selected = Enumerable.Range(0, browse.Items.Count).First(i => Convert.ToString(browse.GetChampDeReference(i)) == no.ToString());
            Champ<Button>(liste, "vButtonModify").PerformClick();
            Form g = null;
            // Excludes the first slip window and requires visibility, so the slip found is the one
            // opened from the list.
            Jobs.Pump(() => (g = Application.OpenForms.Cast<Form>().LastOrDefault(x => x != bordereau && x.Visible && x.Controls.Count > 0 && x.Controls[0].GetType().Name == "ParamRemiseBanqueModif")) != null);
            object relu = g.Controls[0];
            TextBox vLibelle = Champ<TextBox>(relu, "vLibelle");
            // Waits for the saved label to load before renaming, then saves with Valider and polls
            // until the new label is stored.
            Jobs.Pump(() => vLibelle.Text == libelle);
            vLibelle.Text = libelle + " bis";
            Appelle(relu, "Valider");
            Jobs.Pump(() => Jobs.Sql("SELECT count(*) FROM entremisebanque WHERE no_entremisebanque = @p0 AND libelle = @p1", no, libelle + " bis") == 1);
            liste.Close();
        }
    }
}
