using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AvForm;
using Listes;
using PlugIns;
using Tests.LanveTo;
using Xunit;

namespace Tests.FicheStock
{
    // 003's plug-in loaded by the PluginManager from the program's folder, its entries launched as the client's menu does
    // (behind the licence check), its windows in real windows (xvfb-run) reading and saving through the service of
    // Tests.LanveTo.ServiceFixture.
    public class FicheStockJobs : IClassFixture<ServiceFixture>
    {
        internal static T Champ<T>(object o, string nom)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(nom, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, nom);
        }

        // The plug-ins of the program's folder in the default manager (the one the stock card's tabs come from), their
        // entries enabled as the client's main window does (PluginManager.Attrib) for the service's licence and a
        // profile that holds every right: the tries begin behind the client's licence and rights check.
        internal static PluginManager Plugins()
        {
            // As the client's start does (formRensaren): the photo blocks paint with the visual styles.
            Application.EnableVisualStyles();
            PluginManager m = PluginManager.DefaultManager;
            m.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            m.Attrib(LienSGBDM.SGBDM.Replicateur.CurrentLicence, new IOLicence.Rights(true));
            return m;
        }

        internal static PluginEntry Entree(string Titre)
        {
            return Plugins().GetAllEntries().Single(e => e.Title == Titre && e.Enabled);
        }

        // Errors the windows log while the test runs.
        sealed class Erreurs : IDisposable
        {
            public readonly List<string> Liste = new List<string>();
            readonly logger.ULogSystem.ULogCallbackHandler _Ecoute;
            readonly System.Threading.ThreadExceptionEventHandler _Fenetres;
            public Erreurs()
            {
                _Ecoute = l => { if (l.Level >= logger.LogLevel.Error) lock (Liste) Liste.Add(l.Message + " " + l.Exception); };
                logger.ULog.AppLog.LogSystem.LogsCallback += _Ecoute;
                // An exception in a window's message (painting, events) is one too.
                _Fenetres = (s, e) => { lock (Liste) Liste.Add(e.Exception.ToString()); };
                Application.ThreadException += _Fenetres;
            }
            public void Dispose()
            {
                logger.ULog.AppLog.LogSystem.LogsCallback -= _Ecoute;
                Application.ThreadException -= _Fenetres;
            }
        }

        // A model of two sizes (S, M), one colour, its articles in the seed shop: 5 received of each size, 2 of S sold.
        internal static long Modele()
        {
            long n = Jobs.Sql("SELECT COALESCE(MAX(no_article), 0) + 1000 FROM article") + new Random().Next(1, 500);
            Jobs.Sql("INSERT INTO grille_taille (no_grille_taille, libelle) VALUES (@p0, 'Grille 003')", n);
            Jobs.Sql("INSERT INTO libtaille (no_libtaille, no_grille_taille, ordre, libelle) VALUES (@p0, @p0, 1, 'S'), (@p1, @p0, 2, 'M')", n, n + 1);
            Jobs.Sql("INSERT INTO modele (no_modele, code_modele, libelle, no_grille_taille) VALUES (@p0, @p1, 'Modèle 003', @p0)", n, "M" + n);
            Jobs.Sql("INSERT INTO critmod (no_critmod, no_modele, libelle) VALUES (@p0, @p0, 'Bleu')", n);
            Jobs.Sql("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, qlv, stock, qvt, pamp) VALUES (@p0, @p0, @p0, 16385, 5, 3, 2, 10), (@p1, @p0, @p1, 16385, 5, 5, 0, 10)", n, n + 1);
            return n;
        }

        // The model's life in the seed shop: the sale of the 2 S (ticket n), a transfer received (1 M), a web order.
        internal static void Vie(long n)
        {
            Jobs.Sql("INSERT INTO entvte (no_entvte, no_magasin, date_vte, caisse) VALUES (@p0, 16385, now(), 1)", n);
            Jobs.Sql("INSERT INTO ligvte (no_ligvte, no_entvte, pvtttc) VALUES (@p0, @p0, 40)", n);
            Jobs.Sql("INSERT INTO detvte (no_detvte, no_ligvte, no_article, no_critmod, qt_vte, pv, pvt, pvtttc, date_vte) VALUES (@p0, @p0, @p0, @p0, 2, 20, 40, 40, now())", n);
            Jobs.Sql("INSERT INTO mvtent (no_mvtent, no_magasin, libelle) VALUES (@p0, 16385, 'Transfert 003')", n);
            Jobs.Sql("INSERT INTO mvtmagasin (no_mvtmagasin, no_mvtent, no_magasin, no_magasinlien, code_ent, typeent, datevaleur) VALUES (@p0, @p0, 16385, 16385, @p0, 128, now())", n);
            Jobs.Sql("INSERT INTO mvtlig (no_mvtlig, no_mvtmagasin, no_critmod, t_qt_mvt) VALUES (@p0, @p0, @p0, 1)", n);
            Jobs.Sql("INSERT INTO mvtdet (no_mvtdet, no_mvtlig, no_article, no_libtaille, qt_cde, qt_mvt, t_typeent, datevaleur) VALUES (@p0, @p0, @p1, @p1, 1, 1, 128, now())", n, n + 1);
            Jobs.Sql("INSERT INTO si_entcdecli (no_si_entcdecli, code_ent, date_cde, etat, no_magasin, totalttc) VALUES (@p0, @p0, now(), 5, 16385, 40)", n);
            Jobs.Sql("INSERT INTO si_ligcdecli (no_si_ligcdecli, no_si_entcdecli, no_critmod) VALUES (@p0, @p0, @p0)", n);
            // The supplier's delivery of 5 of each size, then an order of 4 S still to come.
            Jobs.Sql("INSERT INTO entmvt (no_entmvt, no_magasin, code_ent, date_ent) VALUES (@p0, 16385, @p0, now())", n);
            Jobs.Sql("INSERT INTO ligmvt (no_ligmvt, no_entmvt, no_critmod) VALUES (@p0, @p0, @p0)", n);
            Jobs.Sql("INSERT INTO detmvt (no_detmvt, no_ligmvt, no_article, no_libtaille, qt_liv, pa) VALUES (@p0, @p0, @p0, @p0, 5, 10), (@p1, @p0, @p1, @p1, 5, 10)", n, n + 1);
            Jobs.Sql("INSERT INTO entcde (no_entcde, no_magasin, code_ent, date_ent) VALUES (@p0, 16385, @p0, now())", n);
            Jobs.Sql("INSERT INTO ligcde (no_ligcde, no_entcde, no_critmod) VALUES (@p0, @p0, @p0)", n);
            Jobs.Sql("INSERT INTO detcde (no_detcde, no_ligcde, no_article, no_libtaille, qt_cde, pa) VALUES (@p0, @p0, @p0, @p0, 4, 10)", n);
            // The model is in a lot.
            Jobs.Sql("INSERT INTO lot (no_lot, no_critmod, qte) VALUES (@p0, @p0, 1)", n);
            Jobs.Sql("INSERT INTO lotcomposant (no_lotcomposant, no_lot, no_critmod, qte) VALUES (@p0, @p0, @p0, 2)", n);
            // The barcode of the S, and a markdown plan that sells it at 15 in its first period.
            Jobs.Sql("INSERT INTO code (no_code, code, type) VALUES (@p0, @p1, 0)", n, "2" + n.ToString().PadLeft(11, '0'));
            Jobs.Sql("INSERT INTO critcode (no_critmod, no_libtaille, no_code) VALUES (@p0, @p0, @p0)", n);
            Jobs.Sql("INSERT INTO soldeentete (no_soldeentete, code, libelle) VALUES (@p0, @p0, @p1)", n, "Soldes " + n);
            Jobs.Sql("INSERT INTO soldemagasin (no_soldemagasin, no_soldeentete, no_magasin, date1) VALUES (@p0, @p0, 16385, now())", n);
            Jobs.Sql("INSERT INTO soldeprix (no_soldeprix, no_soldemagasin, no_article, p1, pvs1) VALUES (@p0, @p0, @p0, 25, 15)", n);
        }

        // The rows of the lists of a tab of the stock card, each cell's text by its column's title (the first of that title).
        static List<Dictionary<string, string>> Lignes(global::FicheStock.TabFicheStock Fiche, string Onglet)
        {
            TabPage page = Fiche.conteneurTabForm1.TabPages.Cast<TabPage>().Single(p => p.Text == Onglet);
            Fiche.conteneurTabForm1.SelectedTab = page;
            List<Dictionary<string, string>> l = new List<Dictionary<string, string>>();
            Jobs.Pump(() =>
            {
                l.Clear();
                foreach (BListView b in Tous<BListView>(page))
                    for (int i = 0; i < b.Items.Count; i++)
                    {
                        var d = new Dictionary<string, string>();
                        for (int c = 0; c < b.Columns.Count && c < b.Items[i].data.Length; c++)
                            if (!d.ContainsKey(b.Columns[c].Text)) d[b.Columns[c].Text] = b.Items[i].data[c].formatText(b.Columns[c]);
                        l.Add(d);
                    }
                return l.Count > 0;
            });
            return l;
        }

        // "Analyses|Fiche Stock": the card lists the model; its tabs, added by the plug-in's PluginWindowsAddonTab
        // entries, show its stock by shop and size, orders, receptions, transfers, sales, flow by month, life, lots,
        // analysis by shop, web orders and its record.
        [Fact]
        public void FicheStock_ShowsTheModelsStockByShopAndSize_AndItsLifeInTheTabs()
        {
            long n = Modele();
            Vie(n);
            using (Erreurs erreurs = new Erreurs())
            {
                var f = (global::FicheStock.FSMere)Entree("&Analyses|&Fiche Stock").Launch();
                try
                {
                    var fiche = Champ<global::FicheStock.TabFicheStock>(f, "tabFicheStock1");
                    f.SelectModele(n.ToString());
                    Browse.Browse liste = Champ<Browse.Browse>(f, "browse1");
                    Jobs.Pump(() => liste.Items.Count == 1 && Convert.ToString(liste.GetChampDeReference(liste.Items[0])) == n.ToString());

                    Assert.Contains(Lignes(fiche, "Général"), l => l["Magasin"] == "0 Magasin" && l["Stock"] == "8" && l["Ventes"] == "2" && l["Réceptions"] == "10" && l["Performances"] == "20.0 %");
                    Assert.Contains(Lignes(fiche, "Détail"), l => l["Taille"] == "Stocks" && l["Total"] == "8" && l["S"] == "3" && l["M"] == "5");
                    Assert.Contains(Lignes(fiche, "Commandes"), l => l["S"] == "4");
                    Assert.Contains(Lignes(fiche, "Réceptions"), l => l["S"] == "5" && l["M"] == "5");
                    Assert.Contains(Lignes(fiche, "Code article"), l => l.Values.Contains("2" + n.ToString().PadLeft(11, '0')));
                    Assert.Contains(Lignes(fiche, "Prix de solde"), l => l.Values.Contains("Soldes " + n));
                    Assert.Contains(Lignes(fiche, "Transferts"), l => l["Transférée"] == "1" && l["M"] == "1");
                    // Its movement list, receptions chosen (ListeTransfertReception): the model's transfer, then that movement alone.
                    var transferts = fiche.conteneurTabForm1.TabForms.Single(t => t.GetType().FullName == "FicheStock.Transfert");
                    Champ<RadioButton>(transferts, "vRecep").PerformClick();
                    Champ<Button>(transferts, "vMouvement").PerformClick();
                    var mvts = (global::Mouvements.ListeMouvements)Application.OpenForms.Cast<Form>().Last(x => x is global::Mouvements.ListeTransfertReception);
                    Func<bool> mvt = () => mvts.browse.Items.Count == 1 && Convert.ToString(mvts.browse.GetChampDeReference(mvts.browse.Items[0])) == n.ToString();
                    Jobs.Pump(mvt);
                    mvts.SetCritmod(n.ToString(), "0");
                    Jobs.Pump(() => mvts.browse.Items.Count == 0);
                    mvts.SetCritmod(n.ToString(), n.ToString());
                    Jobs.Pump(mvt);
                    Assert.Contains(Lignes(fiche, "Ventes"), l => l["PV Total"] == "40.00" && l["Total Qté"] == "2" && l["S"] == "2");
                    Assert.Contains(Lignes(fiche, "Magasins et/ou critères"), l => l["Type infos"] == "Ventes" && l["S"] == "2");
                    Assert.Contains(Lignes(fiche, "Ecoulements"), l => l[""] == "Ecoulement.Ventes" && l.Values.Contains("2"));
                    Assert.Contains(Lignes(fiche, "Lots"), l => l.Values.Contains("M" + n));
                    var vie = Lignes(fiche, "Vie du produit");
                    Assert.Contains(vie, l => l["Mouvement"] == "Vente" && l["Qté"] == "2");
                    Assert.Contains(Lignes(fiche, "Analyses"), l => l["Magasin"] == "Magasin" && l["Stock"] == "8" && l["Vendus"] == "2" && l["Écoulement %"] == "20.0");
                    Assert.Contains(Lignes(fiche, "Commandes clients"), l => l["Etat"] == "En attente de paiement" && l["Total TTC"] == "40.0000");
                    // The model's record (ParamModeleModif) in the "Fiche Modèle" tab.
                    TabPage modele = fiche.conteneurTabForm1.TabPages.Cast<TabPage>().Single(p => p.Text == "Fiche Modèle");
                    fiche.conteneurTabForm1.SelectedTab = modele;
                    var record = Champ<global::FicheStock.ParamModeleModif>(modele.Controls[0], "paramModeleModif1");
                    Jobs.Pump(() => Champ<Control>(record, "vTextBoxCodeModele").Text == "M" + n);
                    // Its "Photos" tab (the plug-in's TabFormPhoto, FicheListePhoto): a photo block for the model's colour.
                    var onglets = Champ<AvForm.FormFlottante.ConteneurTabForm>(record, "vTabControlMain");
                    onglets.SelectedTab = onglets.TabPages.Cast<TabPage>().Single(p => p.Text == "Photos");
                    Jobs.Pump(() => Tous<global::FicheStock.Modele.BlockPhoto>(onglets.SelectedTab).Count() == 1);
                    Assert.Contains("Bleu", Tous<global::FicheStock.Modele.BlockPhoto>(onglets.SelectedTab).Single().Libelle);
                    Assert.Empty(erreurs.Liste);
                }
                finally { f.Close(); }
            }
        }

        // The card's "Transferts" tab, receptions: a transfer validated by its shop (maj 7) and not yet invoiced can be
        // invoiced, one already invoiced cannot.
        [Fact]
        public void FicheStock_AReceivedTransferIsInvoicedOnce()
        {
            long n = Modele();
            Jobs.Sql("INSERT INTO mvtent (no_mvtent, no_magasin, libelle) VALUES (@p0, 16385, 'Transfert 003')", n);
            Jobs.Sql("INSERT INTO mvtmagasin (no_mvtmagasin, no_mvtent, no_magasin, no_magasinlien, code_ent, typeent, maj, datevaleur) VALUES (@p0, @p0, 16385, 16385, @p0, 128, 7, now()), (@p1, @p0, 16385, 16385, @p1, 128, 7, now())", n, n + 1);
            Jobs.Sql("INSERT INTO mvtlig (no_mvtlig, no_mvtmagasin, no_critmod, t_qt_mvt) VALUES (@p0, @p0, @p0, 1), (@p1, @p1, @p0, 1)", n, n + 1);
            Jobs.Sql("INSERT INTO mvtdet (no_mvtdet, no_mvtlig, no_article, no_libtaille, qt_cde, qt_mvt, t_typeent, datevaleur) VALUES (@p0, @p0, @p0, @p0, 1, 1, 128, now()), (@p1, @p1, @p0, @p0, 1, 1, 128, now())", n, n + 1);
            Jobs.Sql("INSERT INTO facture (no_facture, codefacture) VALUES (@p0, @p0)", n);
            Jobs.Sql("INSERT INTO mvtmagasinfacture (no_mvtmagasinfacture, no_facture, no_mvtmagasin) VALUES (@p0, @p0, @p1)", n, n + 1);
            // A profile that manages the shops' rights may invoice transfers.
            IOLicence.Rights droits = LienSGBDM.SGBDM.Replicateur.CurrentRights;
            droits[IOLicence.CSTRights.Mouvement.Gms.GereDroitMagasin] = true;
            using (Erreurs erreurs = new Erreurs())
            {
                var f = (global::FicheStock.FSMere)Entree("&Analyses|&Fiche Stock").Launch();
                try
                {
                    var fiche = Champ<global::FicheStock.TabFicheStock>(f, "tabFicheStock1");
                    f.SelectModele(n.ToString());
                    var transferts = fiche.conteneurTabForm1.TabForms.Single(t => t.GetType().FullName == "FicheStock.Transfert");
                    Champ<RadioButton>(transferts, "vRecep").PerformClick();
                    Lignes(fiche, "Transferts");
                    Browse.Browse liste = Champ<Browse.Browse>(transferts, "browse2");
                    Func<long, int> ligne = no => Enumerable.Range(0, liste.Items.Count).First(i => Convert.ToString(liste.GetChampDeReference(i)) == no.ToString());
                    Jobs.Pump(() => liste.Items.Count == 2);
                    Button facturer = Champ<Button>(transferts, "vButtonFacturer");
                    liste.Selected = ligne(n + 1);
                    Jobs.Pump(() => !facturer.Enabled || erreurs.Liste.Count > 0);
                    liste.Selected = ligne(n);
                    Jobs.Pump(() => facturer.Enabled || erreurs.Liste.Count > 0);
                    Assert.Empty(erreurs.Liste);
                }
                finally { f.Close(); droits[IOLicence.CSTRights.Mouvement.Gms.GereDroitMagasin] = false; }
            }
        }

        // The record's "Photos" tab (ListePhoto): two colours share one photo sequence, a third has no photo; its
        // button that gives each colour a sequence of its own runs to the end, past the colour without a photo.
        [Fact]
        public void Photos_GivesEachColourItsOwnSequence_BesideAColourWithoutPhoto()
        {
            long n = Modele();
            long sequence = Jobs.Sql("INSERT INTO sequencephoto (nom) VALUES ('Photos 003') RETURNING no_sequencephoto");
            Jobs.Sql("UPDATE critmod SET no_sequencephoto = @p1 WHERE no_critmod = @p0", n, sequence);
            Jobs.Sql("INSERT INTO critmod (no_critmod, no_modele, libelle, no_sequencephoto) VALUES (@p0 + 1, @p0, 'Vert', NULL), (@p0 + 2, @p0, 'Rouge', @p1)", n, sequence);
            using (Erreurs erreurs = new Erreurs())
            {
                var f = (global::FicheStock.FSMere)Entree("&Analyses|&Fiche Stock").Launch();
                try
                {
                    var fiche = Champ<global::FicheStock.TabFicheStock>(f, "tabFicheStock1");
                    f.SelectModele(n.ToString());
                    TabPage modele = fiche.conteneurTabForm1.TabPages.Cast<TabPage>().Single(p => p.Text == "Fiche Modèle");
                    fiche.conteneurTabForm1.SelectedTab = modele;
                    var record = Champ<global::FicheStock.ParamModeleModif>(modele.Controls[0], "paramModeleModif1");
                    Jobs.Pump(() => Champ<Control>(record, "vTextBoxCodeModele").Text == "M" + n);
                    var onglets = Champ<AvForm.FormFlottante.ConteneurTabForm>(record, "vTabControlMain");
                    onglets.SelectedTab = onglets.TabPages.Cast<TabPage>().Single(p => p.Text == "Photos");
                    Jobs.Pump(() => Tous<global::FicheStock.Modele.BlockPhoto>(onglets.SelectedTab).Count() == 3);
                    var separer = Champ<ToolStripButton>(Tous<global::FicheStock.Modele.ListePhoto>(onglets.SelectedTab).Single(), "vToolRep");
                    Assert.True(separer.Visible);
                    separer.PerformClick();
                    Jobs.Pump(() => !separer.Visible || erreurs.Liste.Count > 0);
                    Assert.Empty(erreurs.Liste);
                }
                finally { f.Close(); }
            }
        }

        // The model choice entry "Fiche Stock" (PluginSelectModele): the card opens on the chosen models (the filter
        // of the list they were chosen in).
        [Fact]
        public void ChoixDeModeles_FicheStock_OpensTheCardOnTheChosenModels()
        {
            long n = Modele();
            var choix = new Filters.FilterComponent(LienSGBDM.SGBDM.ListeConnexions);
            choix.RegisterAllFilters();
            choix.ExcludeAll("Modele");
            choix.Include("Modele", n.ToString());
            PluginEntry entree = Plugins().GetAllEntries().OfType<PluginSelectModele>().Single(e => e.Title == "Fiche Stock" && e.Enabled);
            var f = (global::FicheStock.FSMere)entree.Launch(new object[] { PluginSelectList.TypeParam.ModeEncours, choix });
            try
            {
                Browse.Browse liste = Champ<Browse.Browse>(f, "browse1");
                Jobs.Pump(() => liste.Items.Count == 1 && Convert.ToString(liste.GetChampDeReference(liste.Items[0])) == n.ToString());
            }
            finally { f.Close(); }
        }

        // 002's context menu of a list of models (GenericLieurFiche): a new stock card (FSMere) opens on the chosen model,
        // another model goes to that open card, and a new photo card (FichePhoto) opens on it.
        [Fact]
        public void ListContextMenu_OpensTheStockCard_SendsAnotherModelToIt_AndOpensThePhotoCard()
        {
            long n = Modele(), autre = Modele();
            Plugins();
            foreach (Browse.IFormLier o in Browse.Fiches.FicheEncours.ToArray()) Browse.Fiches.Remove(o);
            Func<string, Form> ouverte = type =>
            {
                Form o = null;
                Jobs.Pump(() => (o = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.GetType().FullName == type)) != null);
                return o;
            };
            Func<Form, string, long, bool> montre = (fiche, liste, no) =>
            {
                var b = Champ<Browse.Browse>(fiche, liste);
                return b.Items.Count == 1 && Convert.ToString(b.GetChampDeReference(b.Items[0])) == no.ToString();
            };
            var fenetres = new List<Form>();
            using (var f = new Form { Size = new System.Drawing.Size(300, 200) })
            {
                var l = new Browse.Browse { SqlAddTable = "critmod AS t", SqlChampDeReference = "t.no_critmod", SqlAddOrder = "t.no_critmod", Dock = DockStyle.Fill };
                l.SqlAddWhere = "t.no_critmod IN (" + l.SqlAddValeurs(new[] { n, autre }) + ")";
                l.Columns.Add(new Browse.BrowseColumnHeader { ChampSQL = "t.libelle", Text = "Libellé", Width = 100 });
                f.Controls.Add(l);
                f.Show();
                Jobs.Pump(() => l.Items.Count == 2);
                new global::TelleLio.Lieur.GenericLieurFiche(l);
                var m = l.MBrowse.MenuItems;
                MethodInfo popup = l.MBrowse.GetType().GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance);
                try
                {
                    l.Selected = 0;
                    popup.Invoke(l.MBrowse, new object[] { EventArgs.Empty });
                    m[3].PerformClick();
                    Form fiche = ouverte("FicheStock.FSMere");
                    fenetres.Add(fiche);
                    Jobs.Pump(() => montre(fiche, "browse1", n));

                    l.Selected = 1;
                    popup.Invoke(l.MBrowse, new object[] { EventArgs.Empty });
                    m[1].PerformClick();
                    Jobs.Pump(() => montre(fiche, "browse1", autre));

                    m[4].PerformClick();
                    Form photo = ouverte("FicheStock.FichePhoto");
                    fenetres.Add(photo);
                    Jobs.Pump(() => montre(photo, "uFichePhoto1", autre));
                }
                finally { foreach (Form o in fenetres) o.Close(); }
            }
        }

        // "Analyses|Anomalies de stock" (FicheNegatif): the models with a size in negative stock, and only them.
        [Fact]
        public void AnomaliesDeStock_ListsTheModelsInNegativeStock()
        {
            long n = Modele(), juste = Modele();
            Jobs.Sql("UPDATE article SET stock = -2, qvt = 7 WHERE no_article = @p0", n);
            var f = (Form)Entree("&Analyses|Anomalies de &stock").Launch();
            try
            {
                Browse.Browse liste = Champ<Browse.Browse>(f, "browse1");
                Func<long, bool> liste_le = no => liste.Items.Cast<BListViewItem>().Any(i => Convert.ToString(liste.GetChampDeReference(i)) == no.ToString());
                // The list shows ten models at most: it is narrowed to each model as a linked list selects one (SelectModele, 002's Lieur).
                ((global::FicheStock.FicheNegatif)f).SelectModele(n.ToString());
                Jobs.Pump(() => liste_le(n));
                ((global::FicheStock.FicheNegatif)f).SelectModele(juste.ToString());
                Jobs.Pump(() => !liste_le(n));
                Assert.False(liste_le(juste));
            }
            finally { f.Close(); }
        }

        // "Utilitaires|Corbeille": the records put in quarantine are listed by table; one restored leaves the quarantine.
        [Fact]
        public void Corbeille_ListsTheDeletedRecords_AndRestoresOne()
        {
            long n = Modele();
            Jobs.Sql("INSERT INTO marque (no_marque, code, libelle, quarantaine) VALUES (@p0, @p1, 'Marque supprimée', 1)", n, "C" + n);
            Jobs.Sql("UPDATE modele SET libelle = 'Modèle supprimé', quarantaine = 1 WHERE no_modele = @p0", n);
            using (Erreurs erreurs = new Erreurs())
            {
                var f = (Form)Entree("&Utilitaires|&Corbeille").Launch();
                try
                {
                    var corbeille = Champ<global::FicheStock.CorbeilleControl>(f, "corbeilleControl1");
                    Jobs.Pump(() => corbeille.Root.SearchRecursiveEntryById("marque:" + n) != null);
                    Assert.NotNull(corbeille.Root.SearchRecursiveEntryById("modele:" + n));
                    Assert.True(corbeille.SelectedEntry("marque:" + n));
                    Jobs.Pump(() => corbeille.SelectedItems.Count == 1);
                    Champ<Button>(f, "vRestaure").PerformClick();
                    Jobs.Pump(() => Jobs.Sql("SELECT quarantaine FROM marque WHERE no_marque = @p0", n) == 0);
                    Jobs.Pump(() => corbeille.Root.SearchRecursiveEntryById("marque:" + n) == null);
                    Assert.Equal(1, Jobs.Sql("SELECT quarantaine FROM modele WHERE no_modele = @p0", n));
                    Assert.Empty(erreurs.Liste);
                }
                finally { f.Close(); }
            }
        }

        // Answers the dialogs the windows open modally (their own message loop): a message box is read and
        // closed with OK, another dialog goes to Reponse.
        sealed class Modales : IDisposable
        {
            readonly Timer _Minuterie = new Timer { Interval = 100 };
            public readonly List<string> Messages = new List<string>();
            public Modales(Action<Form> Reponse = null)
            {
                var vues = new HashSet<Form>();
                _Minuterie.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!f.Modal || !f.Visible || !vues.Add(f)) continue;
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            FieldInfo texte = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            Messages.Add(texte == null ? f.Text : Convert.ToString(texte.GetValue(f)));
                            f.DialogResult = DialogResult.OK;
                        }
                        else if (Reponse != null) Reponse(f);
                    }
                };
                _Minuterie.Start();
            }
            public void Dispose() { _Minuterie.Dispose(); }
        }

        // "Base de travail|Robots de modification de masse|Modification modèles" (ModificationMassif): the brand of the
        // models chosen with the filter button changes, read back from the database; another model keeps its brand.
        [Fact]
        public void ModificationModeles_ChangesTheBrandOfTheChosenModels()
        {
            long n = Modele(), autre = Modele(), hors = Modele();
            Jobs.Sql("INSERT INTO marque (no_marque, code, libelle) VALUES (@p0, @p1, 'Marque 003')", n, "B" + n);
            using (Erreurs erreurs = new Erreurs())
            using (Modales modales = new Modales(d =>
            {
                // The filter button's choice: the models' numbers.
                Tous<TextBox>(d).Single().Text = "Modele=" + n + "," + autre;
                d.AcceptButton.PerformClick();
            }))
            {
                var f = (Form)Entree("&Base de travail|&Robots de modification de masse|Modification modèles").Launch();
                try
                {
                    Champ<Button>(f, "filtreBouton1").PerformClick();
                    Champ<CheckBox>(f, "vCheckMarques").Checked = true;
                    Champ<AvTextBox.AvRechFile>(f, "avRechMarque").Choix = n.ToString();
                    Champ<Button>(f, "vOk").PerformClick();
                    Jobs.Pump(() => f.IsDisposed);
                    Assert.Contains("Traitement terminé", modales.Messages);
                    Assert.Equal(2, Jobs.Sql("SELECT COUNT(*) FROM modele WHERE no_modele IN (@p0, @p1) AND no_marque = @p0", n, autre));
                    Assert.Equal(0, Jobs.Sql("SELECT COUNT(*) FROM modele WHERE no_modele = @p0 AND no_marque IS NOT NULL", hors));
                    Assert.Empty(erreurs.Liste);
                }
                finally { if (!f.IsDisposed) f.Close(); }
            }
        }

        // "Analyses|Editions photos" (EditionsPhotoMenu): the contact sheet of the models the filter keeps is built
        // (VReport stand-in: built, not rendered), with their purchase and sale prices and a markdown plan's price when asked.
        [Fact]
        public void EditionsPhotos_BuildsTheContactSheetOfTheFilteredModels()
        {
            long n = Modele(), autre = Modele();
            Jobs.Sql("UPDATE article SET pa = 12.5, pva = 29.9 WHERE no_critmod = @p0", n);
            Jobs.Sql("INSERT INTO soldeentete (no_soldeentete, libelle) VALUES (@p0, 'Soldes 003')", n);
            Jobs.Sql("INSERT INTO soldemagasin (no_soldemagasin, no_soldeentete, no_magasin) VALUES (@p0, @p0, 16385)", n);
            Jobs.Sql("INSERT INTO soldeprix (no_soldeprix, no_soldemagasin, no_article, pvs1) SELECT no_article, @p0, no_article, 19.9 FROM article WHERE no_critmod = @p0", n);
            using (Erreurs erreurs = new Erreurs())
            {
                var f = (Form)Entree("&Analyses|Editions &photos").Launch();
                try
                {
                    var filtres = Champ<object>(f, "filtersControl1");
                    var composant = (Filters.FilterComponent)filtres.GetType().GetProperty("ExtractComponent").GetValue(filtres);
                    composant.RegisterAllFilters();
                    composant.ExcludeAll("Modele");
                    composant.Include("Modele", n.ToString());
                    Champ<CheckBox>(f, "vCheckBoxPA").Checked = true;
                    Champ<CheckBox>(f, "vCheckBoxPV").Checked = true;
                    Champ<CheckBox>(f, "vCheckBoxPS").Checked = true;
                    Champ<AvTextBox.AvRechFile>(f, "avRechFileSolde").Choix = n.ToString();
                    object avant = LienSGBDM.Impressions.VReporter.LastReport;
                    Champ<Button>(f, "vButtonTemplateEdit").PerformClick();
                    Jobs.Pump(() => LienSGBDM.Impressions.VReporter.LastReport != avant);
                    var planche = Assert.IsType<EditionsSpec.EditionsPhotos.PlancheContact>(LienSGBDM.Impressions.VReporter.LastReport);
                    var ligne = Assert.Single(planche.Lignes);
                    Assert.Equal("M" + n, ligne[0]);
                    Assert.Equal(12.5m, Convert.ToDecimal(ligne[4]));
                    Assert.Equal(29.9m, Convert.ToDecimal(ligne[5]));
                    Assert.Equal(19.9m, Convert.ToDecimal(ligne[6]));
                    Assert.Empty(erreurs.Liste);
                }
                finally { f.Close(); }
            }
        }

        // "Analyses|Editions photos" is open to a profile that holds the photo editions right, not to one that holds
        // the cash register's movement right alone.
        [Fact]
        public void EditionsPhotos_IsOpenToTheProfilesWithThePhotoEditionsRight()
        {
            PluginManager m = Plugins();
            Func<string, bool> ouvert = droits =>
            {
                m.Attrib(LienSGBDM.SGBDM.Replicateur.CurrentLicence, IOLicence.Rights.FromString(droits));
                return m.GetAllEntries().Single(e => e.Title == "&Analyses|Editions &photos").Enabled;
            };
            try
            {
                Assert.True(ouvert("STOCK_EditionsPhotos"));
                Assert.False(ouvert("CAISSE_REGMVTCaisse2"));
            }
            finally { Plugins(); }
        }

        // The stock card's "Code article" tab: its labels button (after a supervisor's right, the admin lacks it) opens
        // the label editor (EditEtiquette) on the chosen size's article, with its model's format; printing builds the
        // label sheet (EditionsSpec's PlancheEtiquettes, built, not rendered) of that article, as many as asked.
        [Fact]
        public void Etiquettes_FromTheCodesTab_BuildsTheLabelSheetOfTheArticle()
        {
            long n = Modele();
            Vie(n);
            string md5 = "_" + BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes("secret"))).Replace("-", "");
            Jobs.Sql("INSERT INTO profil (no_profil, utilisateur, password, rights) VALUES (@p0, @p1, @p2, 'mistochemetiq')", n, "etiq" + n, md5);
            Jobs.Sql("INSERT INTO etiquette (no_etiquette, libelle) VALUES (@p0, 'Format 003')", n);
            Jobs.Sql("UPDATE modele SET no_etiquette = @p0 WHERE no_modele = @p0", n);
            using (Erreurs erreurs = new Erreurs())
            {
                var f = (global::FicheStock.FSMere)Entree("&Analyses|&Fiche Stock").Launch();
                try
                {
                    var fiche = Champ<global::FicheStock.TabFicheStock>(f, "tabFicheStock1");
                    f.SelectModele(n.ToString());
                    Assert.Contains(Lignes(fiche, "Code article"), l => l.Values.Contains("2" + n.ToString().PadLeft(11, '0')));
                    var codes = fiche.conteneurTabForm1.TabForms.Single(t => t.GetType().FullName == "FicheStock.CodeArticle");
                    Browse.Browse liste = Champ<Browse.Browse>(codes, "browse2");
                    liste.Selected = liste.Items.Cast<BListViewItem>().ToList().FindIndex(i => Convert.ToString(liste.GetCustomData(i, 2)) == n.ToString());
                    Champ<Button>(codes, "vButtonEtq").PerformClick();
                    Jobs.Superviseur("etiq" + n, "secret");
                    Control edition = null;
                    Jobs.Pump(() => (edition = Tous<Control>(f).FirstOrDefault(c => c.GetType().FullName == "FicheStock.Etiquette.EditEtiquette")) != null
                        && Champ<AvTextBox.AvRechFile>(edition, "avRechFileEtq").Choix == n.ToString());
                    Champ<NumericUpDown>(edition, "vNumericUpDown1").Value = 4;
                    object avant = LienSGBDM.Impressions.VReporter.LastReport;
                    Champ<Button>(edition, "vButtonPrint").PerformClick();
                    Jobs.Pump(() => LienSGBDM.Impressions.VReporter.LastReport != avant);
                    var planche = Assert.IsType<EditionsSpec.Etiquettes.PlancheEtiquettes>(LienSGBDM.Impressions.VReporter.LastReport);
                    var etiquette = Assert.Single(planche.Lignes);
                    Assert.Equal(n.ToString(), etiquette.No_Article);
                    Assert.Equal(4, etiquette.Qte);
                    Assert.Empty(erreurs.Liste);
                }
                finally { f.Close(); }
            }
        }

        static IEnumerable<T> Tous<T>(Control c) where T : Control
        {
            if (c is T) yield return (T)c;
            foreach (Control e in c.Controls)
                foreach (T t in Tous<T>(e)) yield return t;
        }
    }
}
