/*
 * Drives the plug-in's windows through the user interface. Each test writes its rows with Jobs.Sql
 * under a fresh key, loads the plug-ins found in the base directory with a PluginManager, launches
 * a menu entry by its title, and works the windows' private fields and handlers through
 * reflection. Jobs.Pump waits, presumably processing window messages meanwhile, until a list, a
 * record window or the database shows the expected state. Most checks read the database back after
 * a save, and several reopen a record to see the saved values come back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AvForm;
using Listes;
using PlugIns;
using Tests.LanveTo;
using Xunit;

namespace Tests.iCatalog
{
    // 007's plug-in loaded by the PluginManager, its windows opened by their menu entries (xvfb-run), reading and saving through the
    // service of Tests.LanveTo.ServiceFixture. The main window hides these menus with no licence: the tests begin behind that check.
    public class ICatalogJobs : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// Keys run from 16384001 to 16384000 + 2^30 - 1; most tests reuse one key n for every row
        /// they insert.
        /// </summary>
        static long Nouveau() { return 16384L * 1000 + new Random().Next(1, 1 << 30); }

        static T Champ<T>(object o, string nom)
        {
            // Walks up the base types because Type.GetField with NonPublic does not return private
            // fields declared on a base class; the most derived match wins.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(nom, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                // The value is cast to T, so asking for the wrong type throws InvalidCastException
                // rather than returning null.
                if (f != null) return (T)f.GetValue(o);
            }
            // No field of that name anywhere in the hierarchy.
            throw new MissingFieldException(nom);
        }

        static void Appelle(object o, string methode, params object[] args)
        {
            // Looks the method up by name only, so an overloaded name makes GetMethod throw and a
            // missing one leaves null; with no arguments null is passed. Event handlers are called
            // with a null sender and EventArgs.Empty.
            o.GetType().GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args.Length == 0 ? null : args);
        }

        static Form Ouvre(string Fin)
        {
            PluginManager m = new PluginManager();
            // Scans the DLLs of the test output directory for plug-ins.
            m.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            // First menu entry whose title ends with Fin; First throws if none matches, and the
            // launched object must be a Form.
            return (Form)m.GetAllEntries().OfType<PluginMenuEntry>().First(e => e.Title.EndsWith(Fin)).Launch();
        }

        static void Choisit(Browse.Browse b, long no)
        {
            // Waits until the list holds a row whose reference field, compared as text, equals no,
            // then selects that row by its index.
            Jobs.Pump(() => b.Items.Cast<BListViewItem>().Any(i => Convert.ToString(b.GetChampDeReference(i)) == no.ToString()));
            b.Selected = b.Items.Cast<BListViewItem>().ToList().FindIndex(i => Convert.ToString(b.GetChampDeReference(i)) == no.ToString());
        }

        static T Fiche<T>() where T : class
        {
            T f = null;
            // The window must also be Enabled before the record is returned; T is only
            // class-constrained, hence the cast through object to reach Control.
            Jobs.Pump(() => (f = Application.OpenForms.OfType<global::TemplateRecord.RecordWindow>().Select(w => w.Record).OfType<T>().FirstOrDefault()) != null
                && ((Control)(object)f).Enabled);
            return f;
        }

        /// <summary>
        /// Waits until no record window whose record is a T is open.
        /// </summary>
        static void Ferme<T>() where T : class { Jobs.Pump(() => !Application.OpenForms.OfType<global::TemplateRecord.RecordWindow>().Any(w => w.Record is T)); }

        /// <summary>Answers Yes to the message boxes that open while Action runs.</summary>
        static void Oui(Action Action)
        {
            // A Windows Forms timer: Tick runs on the UI thread, so it only fires while Action
            // keeps pumping messages, as the callers do with Jobs.Pump.
            Timer t = new Timer { Interval = 200 };
            // OpenForms is copied with ToList because setting DialogResult closes the box and
            // changes the collection; boxes are recognised by a type name containing "MessageBox".
            t.Tick += (s, e) => { foreach (Form d in Application.OpenForms.Cast<Form>().ToList()) if (d.GetType().Name.Contains("MessageBox")) d.DialogResult = DialogResult.Yes; };
            t.Start();
            // Stopped in finally so a throwing Action leaves no timer answering later boxes.
            try { Action(); } finally { t.Stop(); }
        }

        static void Commande(long n)
        {
            // One order under key n: a site, model "C" + n, criterion, size S, article, header,
            // line and a detail of 2 units at 30, every row keyed n.
            Jobs.Sql("INSERT INTO si_site (no_si_site, libelle, site_type, no_magasin) VALUES (@p0, 'Site ' || @p0, 1, 16385)", n);
            Jobs.Sql("INSERT INTO modele (no_modele, code_modele, libelle, poids) VALUES (@p0, 'C' || @p0, 'Robe', 300)", n);
            Jobs.Sql("INSERT INTO critmod (no_critmod, no_modele, libelle) VALUES (@p0, @p0, 'Rouge')", n);
            Jobs.Sql("INSERT INTO libtaille (no_libtaille, libelle, ordre) VALUES (@p0, 'S', 1)", n);
            Jobs.Sql("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin) VALUES (@p0, @p0, @p0, 16385)", n);
            Jobs.Sql("INSERT INTO si_entcdecli (no_si_entcdecli, no_si_site, code_ent, date_cde, typecommande, etat, no_magasin) VALUES (@p0, @p0, 1, now(), 0, 0, 16385)", n);
            Jobs.Sql("INSERT INTO si_ligcdecli (no_si_ligcdecli, no_si_entcdecli, no_critmod) VALUES (@p0, @p0, @p0)", n);
            Jobs.Sql("INSERT INTO si_detcdecli (no_si_detcdecli, no_si_ligcdecli, no_article, no_libtaille, qte_cde, pvuttc) VALUES (@p0, @p0, @p0, @p0, 2, 30)", n);
        }

        // An order's customer with a delivery address, a payment mode and a Colissimo carrier of the order's site.
        static void Client(long n)
        {
            Jobs.Sql("INSERT INTO membre (no_membre, nom, prenom, mail) VALUES (@p0, 'Durand', 'Anne', 'anne' || @p0 || '@boutique.test')", n);
            Jobs.Sql("INSERT INTO pays (no_pays, pays, codeiso) VALUES (@p0, 'France', 'fr-FR')", n);
            Jobs.Sql("INSERT INTO adresses (no_adresses, no_membre, no_pays, adresse1, code_postal, ville) VALUES (@p0, @p0, @p0, '1 rue du Port', '75001', 'Paris')", n);
            Jobs.Sql("INSERT INTO reglement (no_reglement, type_reg) VALUES (@p0, 'CB')", n);
            Jobs.Sql("INSERT INTO si_transporteur (no_si_transporteur, no_si_site, nom, webservicecfg) VALUES (@p0, @p0, 'Colissimo', @p1)", n,
                "<TransportIntegrationParams><Type>Colissimo</Type><ParamsColissimo><PoidsEmballage>100</PoidsEmballage></ParamsColissimo></TransportIntegrationParams>");
            // Links the order to customer n and carrier n.
            Jobs.Sql("UPDATE si_entcdecli SET no_membre = @p0, no_transporteur = @p0 WHERE no_si_entcdecli = @p0", n);
        }

        /// <summary>A new order to ship to its customer's address; the customer has no e-mail address: no dispatch mail (the test service has no SMTP server).</summary>
        static long AEnvoyer()
        {
            long n = Nouveau();
            Commande(n);
            Client(n);
            Jobs.Sql("UPDATE membre SET mail = '' WHERE no_membre = @p0", n);
            // Delivery address n, the customer's address written by Client.
            Jobs.Sql("UPDATE si_entcdecli SET no_adresses = @p0 WHERE no_si_entcdecli = @p0", n);
            return n;
        }

        // "Gestion des commandes internet" opens an order in PrepareCde, and the window a dialog of its own.
        static Form Ouvert<T>() where T : Form
        {
            Form p = null;
            // Waits for the first open form of type T to be visible.
            Jobs.Pump(() => (p = Application.OpenForms.OfType<T>().FirstOrDefault()) != null && p.Visible);
            return p;
        }

        /// <summary>"Gestion des commandes internet" launched (returned in Liste), order n chosen and opened in PrepareCde.</summary>
        static global::iCatalog.UserInterface.PrepareCde Prepare(long n, out Form Liste)
        {
            Liste = Ouvre("Gestion des commandes internet");
            Choisit(Champ<Browse.Browse>(Liste, "browseCdes"), n);
            // Opens the selected order; the wait below matches the PrepareCde window by its order
            // number as text.
            Appelle(Liste, "ModificationCommande");
            global::iCatalog.UserInterface.PrepareCde p = null;
            Jobs.Pump(() => (p = Application.OpenForms.OfType<global::iCatalog.UserInterface.PrepareCde>().FirstOrDefault(x => x.CurrentCde != null && x.CurrentCde.NoCde == n.ToString())) != null);
            return p;
        }

        /// <summary>Runs Action on PrepareCde's order, then waits for the window to have saved it and read it back.</summary>
        static void Enregistre(global::iCatalog.UserInterface.PrepareCde p, Action Action)
        {
            // Kept to compare by reference: the wait below ends only when the window holds a new
            // order object and is enabled again.
            var avant = p.CurrentCde;
            Action();
            Jobs.Pump(() => p.CurrentCde != avant && p.Enabled);
        }

        // "Gestion des commandes internet": a new order listed, opened in PrepareCde; ModifCde changes its shipping cost,
        // ChangeAdresse its delivery address, AddReglement adds a payment.
        [Fact]
        public void Orders_ListedOpenedModifiedAndPaid()
        {
            long n = Nouveau();
            Commande(n);
            Client(n);
            Form f;
            var p = Prepare(n, out f);

            Appelle(p, "vButtonModifCde_Click", null, EventArgs.Empty);
            Form m = Ouvert<global::iCatalog.UserInterface.ModifCde>();
            // 6.5 is stored in frais_de_port; the query multiplies by 10 and casts to bigint so
            // the check compares whole numbers: 6.5 × 10 = 65.
            Champ<NumericUpDown>(m, "vNumericUpDownFdP").Value = 6.5m;
            Enregistre(p, () => Appelle(m, "vButtonValider_Click", null, EventArgs.Empty));
            Assert.Equal(65, Jobs.Sql("SELECT CAST(frais_de_port * 10 AS bigint) FROM si_entcdecli WHERE no_si_entcdecli = @p0", n));

            Appelle(p, "vMenuItemChgLivraison_Click", null, EventArgs.Empty);
            Form a = Ouvert<global::iCatalog.UserInterface.ChangeAdresse>();
            // The address list sits inside the dialog's GestionAdresses control; address n is
            // chosen there.
            Choisit(Champ<global::Clients.TabForms.GestionAdresses>(a, "browseAdresses1").BrowseAdresses, n);
            Enregistre(p, () => Appelle(a, "vButtonSelect_Click", null, EventArgs.Empty));
            // COALESCE turns a missing address into 0, so the check fails on a mismatch instead of
            // on a null.
            Assert.Equal(n, Jobs.Sql("SELECT COALESCE(no_adresses, 0) FROM si_entcdecli WHERE no_si_entcdecli = @p0", n));

            Appelle(p, "vButtonNewRegl_Click", null, EventArgs.Empty);
            Form r = Ouvert<global::iCatalog.UserInterface.AddReglement>();
            // Payment mode n from Client, amount 20.
            Champ<AvTextBox.AvRechFile>(r, "avRechFileRegl").Choix = n.ToString();
            Champ<NumericUpDown>(r, "vNumericUpDownMontant").Value = 20;
            // Valider pressed a second time while the payment is being saved: still one payment.
            Enregistre(p, () => { Appelle(r, "vButtonValider_Click", null, EventArgs.Empty); Champ<Button>(r, "vButtonValider").PerformClick(); });
            // Exactly one payment row for mode n and amount 20, even after the second click.
            Assert.Equal(1, Jobs.Sql("SELECT COUNT(*) FROM si_cdecli_regl WHERE no_si_entcdecli = @p0 AND no_reglement = @p0 AND montant = 20", n));
            p.Close();
            f.Close();
        }
        // "Gestion des commandes internet", then PrepareCde's new parcel (PrepareColis): its two items scanned, its weight, sent (SendColis)
        // with its Colissimo label (stand-in: a PDF with the tracking number as a QR code); the order is then shipped.
        [Fact]
        public void Parcels_PreparedAndSentWithTheirLabel()
        {
            long n = AEnvoyer();
            // Barcode "2" + n, linked below to criterion n and size n, the ordered article, so
            // scanning it finds the order line.
            Jobs.Sql("INSERT INTO code (no_code, code, type) VALUES (@p0, @p1, 0)", n, "2" + n);
            Jobs.Sql("INSERT INTO critcode (no_critmod, no_libtaille, no_code) VALUES (@p0, @p0, @p0)", n);
            Form f;
            var p = Prepare(n, out f);
            Appelle(p, "vButtonCreerColis_Click", null, EventArgs.Empty);
            Form c = Ouvert<global::iCatalog.UserInterface.PrepareColis>();
            // Two scans of the same barcode make two items, matching the 2 units ordered.
            for (int i = 0; i < 2; i++)
            {
                Champ<Control>(c, "vTextBoxCB").Text = "2" + n;
                Appelle(c, "vTextBoxCB_Validated", null, EventArgs.Empty);
            }
            Champ<Control>(c, "vTextBoxPoids").Text = "700";
            // Carrier n, the one Client created for this site.
            Champ<AvTextBox.AvRechFile>(c, "avRechFileTransporteur").Choix = n.ToString();
            Oui(() =>
            {
                Appelle(c, "vButtonEnvoiColis_Click", null, EventArgs.Empty);
                // Waiting inside Oui keeps the timer answering every box until the parcel window
                // has closed itself.
                Jobs.Pump(() => c.IsDisposed);
            });
            // The sent parcel (date_envoi set, weight 700) must ship both units.
            Assert.Equal(2, Jobs.Sql("SELECT SUM(d.qte_liv) FROM si_colis AS c JOIN si_colisdet AS d ON (d.no_si_colis = c.no_si_colis) WHERE c.no_si_entcdecli = @p0 AND c.poids = 700 AND c.date_envoi IS NOT NULL", n));
            // The order detail now counts 2 units shipped.
            Assert.Equal(2, Jobs.Sql("SELECT qte_exp FROM si_detcdecli WHERE no_si_detcdecli = @p0", n));
            long colis = Jobs.Sql("SELECT no_si_colis FROM si_colis WHERE no_si_entcdecli = @p0", n);
            // The label file name is "etiquette-6A" plus the parcel key left-padded to 11 digits:
            // parcel 16384005 gives etiquette-6A00016384005.pdf; the PDF must hold an image
            // object.
            Assert.Contains("/Subtype/Image", File.ReadAllText(Path.Combine(Path.GetTempPath(), "etiquette-6A" + colis.ToString().PadLeft(11, '0') + ".pdf")));
            p.Close();
            f.Close();
        }

        // PluginInfos' settings applied with the ticket port's (the host applies every plug-in's); "Gestion des commandes internet"'s
        // order form printed as a reservation ticket through 014's ticket printer, whose port is a file (printer stand-in).
        [Fact]
        public void Settings_Applied_ReservationTicketPrinted()
        {
            long n = Nouveau();
            Commande(n);
            PluginManager m = new PluginManager();
            m.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            TemplateObjet.ParamsControl.ParamsSet set = new TemplateObjet.ParamsControl.ParamsSet();
            // Gathers the parameter definitions of the loaded plug-ins into set, which the values
            // below are built from.
            m.SetParamsList(set);
            var valeurs = piu_Systeme.Parametre.MetierParametre.CreateFromMagasinProfil(true, null, set,
                new piu_Systeme.Parametre.MetierParametre.ParamLocationParam(TemplateObjet.ParamsControl.ParamLocation.FromBase), "", "");
            // GetTempFileName creates an empty file, so the reads below do not throw before
            // anything is printed.
            string port = Path.GetTempFileName();
            // The ticket printer's port is the serialised serial-port option naming that file, so
            // the printer's output lands in it.
            valeurs.SetValue("PortTicket", new Port.SerialiseurOption { OptionPort = new Port.OptionSerie { NomPort = port } }.ToXml());
            valeurs.SetValue("ParamsWebsiteDefaut", n.ToString());
            // Pushes the values to the plug-ins; the next line checks the default website reached
            // the current user's behaviour settings.
            m.ApplyOptions(valeurs);
            Assert.Equal(n.ToString(), Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut);

            Form f = Ouvre("Gestion des commandes internet");
            Choisit(Champ<Browse.Browse>(f, "browseCdes"), n);
            Appelle(f, "menuBC_Click", null, EventArgs.Empty);
            string ticket = "";
            // The file is read as code page 850 until it holds the closing byte sequence, taken as
            // the end of the ticket.
            Jobs.Pump(() => (ticket = System.Text.Encoding.GetEncoding(850).GetString(File.ReadAllBytes(port))).Contains("\x1D\x56"));
            Assert.Contains("COMMANDE INTERNET", ticket);
            // One ticket line joins the model code, model label, criterion label and size.
            Assert.Contains("C" + n + " Robe Rouge S", ticket);
            // Quantity 2 times unit price 30 from Commande's detail.
            Assert.Contains("2 x 30.00 = 60.00", ticket);
            f.Close();
        }

        // "Gestion des colis internet": a prepared parcel waits in the list, is sent from it (its label printed), then leaves the list.
        [Fact]
        public void Parcels_WaitingListedAndSent()
        {
            long n = AEnvoyer();
            // A parcel not yet sent (no date_envoi) with one detail of 2 units, waiting in the
            // list.
            Jobs.Sql("INSERT INTO si_colis (no_si_colis, no_si_entcdecli, poids, no_si_transporteur, no_adresses) VALUES (@p0, @p0, 700, @p0, @p0)", n);
            Jobs.Sql("INSERT INTO si_colisdet (no_si_colisdet, no_si_colis, no_si_detcdecli, qte_liv) VALUES (@p0, @p0, @p0, 2)", n);
            // The title keeps its "&" mnemonic, because EndsWith compares against the entry's
            // title as written.
            Form f = Ouvre("Gestion des c&olis internet");
            Browse.Browse b = Champ<Browse.Browse>(f, "browseColis");
            Choisit(b, n);
            Oui(() =>
            {
                Appelle(f, "vButtonEnvoyer_Click", null, EventArgs.Empty);
                // Sent means a send date and a non-empty label; the second wait checks the parcel
                // then left the list.
                Jobs.Pump(() => Jobs.Sql("SELECT COUNT(*) FROM si_colis WHERE no_si_colis = @p0 AND date_envoi IS NOT NULL AND etiquette <> ''", n) == 1);
                Jobs.Pump(() => !b.Items.Cast<BListViewItem>().Any(i => Convert.ToString(b.GetChampDeReference(i)) == n.ToString()));
            });
            f.Close();
        }

        // "Gestion des commentaires internet": an unpublished review is to moderate, a published one only in the list of all.
        [Fact]
        public void Reviews_ToModerateAndAll()
        {
            long n = Nouveau();
            Jobs.Sql("INSERT INTO si_site (no_si_site, libelle, site_type, no_magasin) VALUES (@p0, 'Site ' || @p0, 1, 16385)", n);
            // Review n is unpublished and review n + 1 published.
            Jobs.Sql("INSERT INTO si_userrating (no_si_userrating, no_si_site, rate, libelle, avis, date_rating, published) VALUES (@p0, @p0, 80, 'Bien', 'Très bien', '2026-12-01 00:00:00', 0), "
                + "(@p0 + 1, @p0, 60, 'Moyen', 'Assez bien', '2026-12-02 00:00:00', 1)", n);
            Form f = Ouvre("Gestion des commentaires internet");
            Browse.Browse b = Champ<Browse.Browse>(f, "browseAvis");
            Func<long, bool> liste = no => b.Items.Cast<BListViewItem>().Any(i => Convert.ToString(b.GetChampDeReference(i)) == no.ToString());
            Jobs.Pump(() => liste(n));
            // Checked once n is listed: the published review must not be among those to moderate.
            Assert.False(liste(n + 1));
            // Tab 1 lists every review, so both must appear there.
            Champ<TabControl>(f, "vTabControlAvis").SelectedIndex = 1;
            Jobs.Pump(() => liste(n + 1) && liste(n));
            f.Close();
        }

        // "Gestion des canevas": a canvas created, read back and changed.
        [Fact]
        public void Canvases_CreatedReadBackAndChanged()
        {
            string libelle = "Canevas " + Nouveau();
            Form f = Ouvre("Gestion des &canevas");
            Browse.Browse b = Champ<Browse.Browse>(f, "browse");
            // Creer opens an empty record; Fiche waits for it to be ready before its fields are
            // filled.
            b.Creer();
            var c = Fiche<global::iCatalog.WindowsAdded.TemplateModif>();
            Champ<Control>(c, "vTextBoxLibelle").Text = libelle;
            Champ<Control>(c, "vTextBoxDomain").Text = "boutique.test";
            Champ<Control>(c, "vTextBoxAdress").Text = "/canevas";
            c.Valider();
            Ferme<global::iCatalog.WindowsAdded.TemplateModif>();
            // The saved canvas is found by its unique label and its domain; its address is stored
            // in the path column.
            long no = Jobs.Sql("SELECT no_si_template FROM si_template WHERE libelle = @p0 AND domain_name = 'boutique.test'", libelle);
            Assert.NotEqual(0, no);
            Choisit(b, no);
            b.Modifier();
            c = Fiche<global::iCatalog.WindowsAdded.TemplateModif>();
            Assert.Equal("/canevas", Champ<Control>(c, "vTextBoxAdress").Text);
            Champ<Control>(c, "vTextBoxAdress").Text = "/canevas2";
            c.Valider();
            Ferme<global::iCatalog.WindowsAdded.TemplateModif>();
            Assert.Equal(1, Jobs.Sql("SELECT COUNT(*) FROM si_template WHERE no_si_template = @p0 AND path = '/canevas2'", no));
            f.Close();
        }
        // "Gestion des transporteurs": a carrier created, read back from the list and changed.
        [Fact]
        public void Carriers_CreatedReadBackAndChanged()
        {
            long n = Nouveau();
            Jobs.Sql("INSERT INTO si_site (no_si_site, libelle, site_type, no_magasin) VALUES (@p0, 'Site ' || @p0, 1, 16385)", n);
            Jobs.Sql("INSERT INTO sous_famille (no_sous_famille, libelle) VALUES (@p0, 'Port ' || @p0)", n);
            Form f = Ouvre("Gestion des &transporteurs");
            Browse.Browse b = Champ<Browse.Browse>(f, "browse");
            b.Creer();
            var t = Fiche<global::iCatalog.ManageWebsites.TransporteurModif>();
            // Typed with a capital C, but the query and the read-back below expect "coursier " +
            // n: the saved name comes back lower-cased.
            Champ<Control>(t, "schemaTextBoxNom").Text = "Coursier " + n;
            Champ<AvTextBox.AvRechFile>(t, "avRechFileSite").Choix = n.ToString();
            // Site n and sub-family n are chosen by key; the query below checks both.
            Champ<AvTextBox.AvRechFile>(t, "avRechFileRFS").Choix = n.ToString();
            Champ<Control>(t, "vTextBoxDescription").Text = "Livraison en 24 h";
            t.Valider();
            Ferme<global::iCatalog.ManageWebsites.TransporteurModif>();
            long no = Jobs.Sql("SELECT no_si_transporteur FROM si_transporteur WHERE no_si_site = @p0 AND nom = @p1 AND no_sous_famille = @p0", n, "coursier " + n);
            Assert.NotEqual(0, no);
            Choisit(b, no);
            b.Modifier();
            t = Fiche<global::iCatalog.ManageWebsites.TransporteurModif>();
            Assert.Equal("coursier " + n, Champ<Control>(t, "schemaTextBoxNom").Text);
            Assert.Equal("Livraison en 24 h", Champ<Control>(t, "vTextBoxDescription").Text);
            Champ<Control>(t, "vTextBoxDescription").Text = "Livraison en 48 h";
            t.Valider();
            Ferme<global::iCatalog.ManageWebsites.TransporteurModif>();
            Assert.Equal(1, Jobs.Sql("SELECT COUNT(*) FROM si_transporteur WHERE no_si_transporteur = @p0 AND description = 'Livraison en 48 h'", no));
            f.Close();
        }
        // "Publication en masse des produits" from a choice of models (PublishCritmodDirect): the chosen model listed for a site,
        // checked and applied; its criterion is then published on the site (si_critmod, which the shop's sync task sends on).
        [Fact]
        public void Models_PublishedOnASite()
        {
            long n = Nouveau();
            Jobs.Sql("INSERT INTO si_site (no_si_site, libelle, site_type, no_magasin) VALUES (@p0, 'Site ' || @p0, 1, 16385)", n);
            Jobs.Sql("INSERT INTO modele (no_modele, code_modele, libelle) VALUES (@p0, 'P' || @p0, 'Jupe')", n);
            Jobs.Sql("INSERT INTO critmod (no_critmod, no_modele, libelle) VALUES (@p0, @p0, 'Bleu')", n);
            var choix = new Filters.FilterComponent(LienSGBDM.SGBDM.ListeConnexions);
            choix.RegisterAllFilters();
            // Every model excluded, then only model n included, so the launched window lists just
            // that model.
            choix.ExcludeAll("Modele");
            choix.Include("Modele", n.ToString());
            PluginManager m = new PluginManager();
            m.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            // Single throws unless exactly one entry has this title; it is launched with the model
            // selection type and the filter.
            m.GetAllEntries().OfType<PluginSelectModele>().Single(e => e.Title == "Publication en masse des produits").Launch(new object[] { PluginSelectList.TypeParam.Modele, choix });
            Form f = Ouvert<global::iCatalog.ManageWebsites.PublishCritmod>();
            Champ<AvTextBox.AvRechFile>(f, "avRechFileSite").Choix = n.ToString();
            // The site's validation handler is called directly after Choix is set; the list is
            // then expected to hold exactly model n.
            Appelle(f, "avRechFileSite_AvValidated", null, EventArgs.Empty);
            Browse.Browse b = Champ<Browse.Browse>(f, "browse1");
            Jobs.Pump(() => b.Items.Count == 1 && Convert.ToString(b.GetChampDeReference(b.Items[0])) == n.ToString());
            // Checks the model's first cell so applying publishes it.
            b.Items[0].data[0].Check = CheckState.Checked;
            Appelle(f, "vButtonTemplateApply_Click", null, EventArgs.Empty);
            // Published rows must also get a first publication date.
            Jobs.Pump(() => Jobs.Sql("SELECT COUNT(*) FROM si_critmod WHERE no_si_site = @p0 AND no_critmod = @p0 AND published = 1 AND date_first_publish IS NOT NULL", n) == 1);
            f.Close();
        }
            // The model record (003's ParamModeleModif, opened from "Fiche Stock") with PluginsBaseSetup.Critmod, its criterion's tab of a
        // site's texts: a site's label and publication saved with the model and read back when the record opens again.
        [Fact]
        public void ModelCriterionTab_SiteTextSavedAndReadBack()
        {
            // Reuses the model key n for the site, tax group, label, brand, sub-family, season and
            // collection rows below.
            long n = global::Tests.FicheStock.FicheStockJobs.Modele();
            Jobs.Sql("INSERT INTO si_site (no_si_site, libelle, site_type, no_magasin) VALUES (@p0, 'Site ' || @p0, 1, 16385)", n);
            Jobs.Sql("INSERT INTO groupe_taxe (no_groupe_taxe, libelle) VALUES (@p0, 'TVA ' || @p0)", n);
            Jobs.Sql("INSERT INTO etiquette (no_etiquette, libelle) VALUES (@p0, 'Etiquettes ' || @p0)", n);
            Jobs.Sql("INSERT INTO marque (no_marque, libelle) VALUES (@p0, 'Marque ' || @p0)", n);
            Jobs.Sql("INSERT INTO sous_famille (no_sous_famille, libelle) VALUES (@p0, 'Jupes ' || @p0)", n);
            Jobs.Sql("INSERT INTO saison (no_saison, libelle) VALUES (@p0, 'Eté ' || @p0)", n);
            Jobs.Sql("INSERT INTO collection (no_collection, libelle) VALUES (@p0, 'Plage ' || @p0)", n);
            Jobs.Sql("UPDATE critmod SET no_saison = @p0, no_collection = @p0 WHERE no_critmod = @p0", n);
            // Every reference of the model and its criterion now points to one of those rows.
            Jobs.Sql("UPDATE modele SET no_groupe_taxe = @p0, no_etiquette = @p0, no_marque = @p0, no_sous_famille = @p0 WHERE no_modele = @p0", n);
            var f = (global::FicheStock.FSMere)global::Tests.FicheStock.FicheStockJobs.Entree("&Analyses|&Fiche Stock").Launch();
            f.SelectModele(n.ToString());
            Browse.Browse b = Champ<Browse.Browse>(f, "browse1");
            // Opens the model record, finds the Critmod tab in the criterion container, selects
            // the first criterion, waits until the tab has loaded it, then picks site n and runs
            // the site's validation handler; called once to edit and once to read back.
            Func<global::iCatalog.PluginsBaseSetup.Critmod> onglet = () =>
            {
                Choisit(b, n);
                b.Modifier();
                var r = Fiche<global::FicheStock.ParamModeleModif>();
                var criteres = Champ<Control>(r, "tabFormCriteres1");
                var c = Champ<AvForm.FormFlottante.ConteneurTabForm>(criteres, "vContainerInfoComp").TabForms.OfType<global::iCatalog.PluginsBaseSetup.Critmod>().Single();
                Champ<BListView>(Champ<Control>(criteres, "avListeCriteres1"), "browseCriteres").Selected = 0;
                // MagicCritMod stays null until the tab has loaded the selected criterion; filling
                // fields earlier would not reach it.
                Jobs.Pump(() => Champ<piu_iCatalog.PMSiCritMod>(c, "_PMSiCritmod").MagicCritMod != null);
                Champ<AvTextBox.AvRechFile>(c, "avRechFileSite").Choix = n.ToString();
                Appelle(c, "avRechFileSite_AvValidated", null, EventArgs.Empty);
                return c;
            };
            var t = onglet();
            Champ<Control>(t, "schemaTextBoxLibelle").Text = "Jupe bleue en ligne";
            Champ<CheckBox>(t, "vCheckBox1").Checked = true;
            ((TemplateRecord.RecordObjectControl)Fiche<global::FicheStock.ParamModeleModif>()).Valider();
            Ferme<global::FicheStock.ParamModeleModif>();
            // One si_critmod row for site n and criterion n with the typed label, published.
            Assert.Equal(1, Jobs.Sql("SELECT COUNT(*) FROM si_critmod WHERE no_si_site = @p0 AND no_critmod = @p0 AND libelle = 'Jupe bleue en ligne' AND published = 1", n));
            // Reopens the record from the list; the tab must show the saved label and publication.
            t = onglet();
            Assert.Equal("Jupe bleue en ligne", Champ<Control>(t, "schemaTextBoxLibelle").Text);
            Assert.True(Champ<CheckBox>(t, "vCheckBox1").Checked);
            Application.OpenForms.OfType<global::TemplateRecord.RecordWindow>().Single(w => w.Record is global::FicheStock.ParamModeleModif).Close();
            f.Close();
        }
    }
}
