/*
 * Drives the stock-ideal plug-in's windows as a user would and checks what they write to the base.
 * Each test finds a menu entry through a fresh PluginManager, launches its form and reaches its
 * private controls by reflection through Champ. Article seeds one model, size, colour and article
 * in shop 16385, all keyed by the same number n, so both the grid and the SQL checks can find them
 * by n. Jobs.Pump waits for the window or the base to reach a state, and Jobs.Sql reads the result
 * back.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AvForm;
using Listes;
using PlugIns;
using Tests.LanveTo;
using Xunit;

namespace Tests.StockIdeal
{
    // 009's plug-in loaded by the PluginManager, its windows opened by their menu entries (xvfb-run),
    // reading and saving through the service of Tests.LanveTo.ServiceFixture.
    public class StockIdealJobs : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// Reads a private instance field by name; if the name is wrong, GetField returns null and
        /// GetValue throws a NullReferenceException.
        /// </summary>
        static T Champ<T>(object o, string nom)
        {
            return (T)o.GetType().GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Each call scans every *.dll in the base directory again and returns the first entry
        /// whose title ends with Fin, accelerator '&amp;' included; when nothing matches it returns
        /// null, so the caller's Launch fails.
        /// </summary>
        static PluginMenuEntry Entree(string Fin)
        {
            PluginManager m = new PluginManager();
            m.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            return m.GetAllEntries().OfType<PluginMenuEntry>().FirstOrDefault(e => e.Title.EndsWith(Fin));
        }

        // A model of one size, its colour, and its article in the seed shop with alert stock Qsm.
        static long Article(int Qsm)
        {
            // Adds 1000 and a random 1..499 to the highest article number: with a maximum of 5000,
            // n falls between 6001 and 6499, and n is then reused as the key of every row below.
            long n = Jobs.Sql("SELECT COALESCE(MAX(no_article), 0) + 1000 FROM article") + new Random().Next(1, 500);
            Jobs.Sql("INSERT INTO grille_taille (no_grille_taille, libelle) VALUES (@p0, 'Grille 009')", n);
            Jobs.Sql("INSERT INTO libtaille (no_libtaille, no_grille_taille, ordre, libelle) VALUES (@p0, @p0, 1, 'T1')", n);
            Jobs.Sql("INSERT INTO modele (no_modele, code_modele, libelle, no_grille_taille) VALUES (@p0, 'M009', 'Modèle 009', @p0)", n);
            Jobs.Sql("INSERT INTO critmod (no_critmod, no_modele, libelle) VALUES (@p0, @p0, 'Rouge')", n);
            Jobs.Sql("UPDATE magasin SET ville = COALESCE(ville, '') WHERE no_magasin = 16385");
            // qsm is the alert stock that the manual-entry test reads back from the grid cell.
            Jobs.Sql("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, qsm) VALUES (@p0, @p0, @p0, 16385, @p1)", n, Qsm);
            return n;
        }

        // "Saisie dynamique": an alert created in AlertesModif (opened by the list's Créer), read back by Modifier, then changed.
        [Fact]
        public void SaisieDynamique_CreatesAnAlertInAlertesModif_ThatReadsBackAndChanges()
        {
            // A label unique to this run lets the SQL checks find the row without knowing its
            // number.
            string libelle = "Alerte " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Form f = (Form)Entree("&Saisie dynamique").Launch();
            Browse.Browse liste = (Browse.Browse)f.GetType().GetField("listeAlertes").GetValue(f);
            // Returns the AlertesModif shown in any open RecordWindow, or null when none is open;
            // SingleOrDefault throws if two are open.
            Func<object> fiche = () => Application.OpenForms.OfType<global::TemplateRecord.RecordWindow>().Select(w => w.Record).OfType<global::StockIdeal.AlertesModif>().SingleOrDefault();
            liste.Creer();
            var alerte = (global::StockIdeal.AlertesModif)fiche();
            Champ<Control>(alerte, "schemaTextBoxLibelle").Text = libelle;
            Champ<ComboBox>(alerte, "avComboBoxEnumTypeAlerte").SelectedItem = global::norteRo.StockMini.TypeAlerte.ReleveVente;
            Champ<NumericUpDown>(alerte, "schemaNumericUpDownNbJours").Value = 12;
            // A coefficient of 0 is refused: nothing is written.
            alerte.Valider();
            // Lets the queued messages run so that a refused save has completed before the count
            // is checked.
            Application.DoEvents();
            Assert.Equal(0, Jobs.Sql("SELECT COUNT(*) FROM alerte WHERE libelle = @p0", libelle));
            Champ<NumericUpDown>(alerte, "VNumericUpDownParam").Value = 0.5m;
            alerte.Valider();
            // The window closes only after the accepted save, so waiting for it orders the SELECT
            // after the write.
            Jobs.Pump(() => fiche() == null);
            long no = Jobs.Sql("SELECT no_alerte FROM alerte WHERE libelle = @p0 AND nb_jours = 12 AND type_alerte = @p1", libelle, (int)global::norteRo.StockMini.TypeAlerte.ReleveVente);
            Assert.NotEqual(0, no);

            // The list refreshes asynchronously, so the test waits until a row whose reference
            // field equals the new number appears before it selects that row by index.
            Jobs.Pump(() => liste.Items.Cast<BListViewItem>().Any(i => Convert.ToString(liste.GetChampDeReference(i)) == no.ToString()));
            liste.Selected = liste.Items.Cast<BListViewItem>().ToList().FindIndex(i => Convert.ToString(liste.GetChampDeReference(i)) == no.ToString());
            liste.Modifier();
            alerte = (global::StockIdeal.AlertesModif)fiche();
            // Waits for the record to load its stored values: 0.5 reappearing shows that the
            // coefficient was read back from the base.
            Jobs.Pump(() => Champ<NumericUpDown>(alerte, "VNumericUpDownParam").Value == 0.5m);
            Assert.Equal(libelle, Champ<Control>(alerte, "schemaTextBoxLibelle").Text);
            Champ<NumericUpDown>(alerte, "VNumericUpDownParam").Value = 0.8m;
            alerte.Valider();
            Jobs.Pump(() => fiche() == null);
            // valeur is text, so LIKE checks that the new coefficient 0.8 replaced the old one in
            // it.
            Assert.Equal(1, Jobs.Sql("SELECT COUNT(*) FROM alerte WHERE no_alerte = @p0 AND valeur LIKE '%0.8%'", no));
            f.Close();
        }

        [Fact]
        public void SaisieManuelle_SetsTheAlertStockOfASize_ThatReadsBack()
        {
            long n = Article(2);
            Form f = (Form)Entree("Saisie &manuelle").Launch();
            object criteres = Champ<object>(f, "avListeRecherCriteres1");
            // The criteria list takes the critmod number as a string; it equals n because Article
            // used n for every key.
            criteres.GetType().GetMethod("SetSelectionByNoCritmod").Invoke(criteres, new object[] { n.ToString() });
            ListeAvecBouton grille = Champ<ListeAvecBouton>(Champ<object>(f, "browseStockI"), "browseQte");
            Jobs.Pump(() => grille.Items.Count > 0);
            // The size column is the one whose header Tag has No_Interne equal to n, the libtaille
            // seeded by Article.
            int col = Enumerable.Range(0, grille.Columns.Count).First(c => grille.Columns[c].Tag != null && Convert.ToString(grille.Columns[c].Tag.GetType().GetProperty("No_Interne").GetValue(grille.Columns[c].Tag)) == n.ToString());
            // The row is the one whose first cell is shop 16385 and whose second is critmod n.
            int ligne = Enumerable.Range(0, grille.Items.Count).First(l => Convert.ToString(grille.Items[l].data[0].Tag) == "16385" && Convert.ToString(grille.Items[l].data[1].Tag) == n.ToString());
            Assert.Equal(2, Convert.ToInt32(grille.Items[ligne].data[col].donnee));

            // The size grid's quantity grid "7 in size 1", chosen from the list's menu "Grilles quantitatives".
            Jobs.Sql("INSERT INTO grille_qte (no_grille_qte, no_grille_taille, libelle) VALUES (@p0, @p0, 'Qté 009')", n);
            // One line, size order 1 with quantity 7, so applying this grid should set the size's
            // cell to 7.
            Jobs.Sql("INSERT INTO liste_grille_qte (no_liste_grille_qte, no_grille_qte, ordre, qt_liv) VALUES (@p0, @p0, 1, 7)", n);
            // The row is selected first because the menu's "Grilles quantitatives" acts on the
            // selected row.
            grille.Selected = ligne;
            grille.MBrowse.MenuItems.Cast<MenuItem>().First(m => m.Text == "Grilles quantitatives").PerformClick();
            Form choix = Application.OpenForms.OfType<global::BaseSetup.ParamGestionQtes>().Single();
            ListView grilles = choix.Controls.OfType<ListView>().Single();
            Jobs.Pump(() => grilles.Items.Count == 1);
            grilles.Items[0].Selected = true;
            // OnDoubleClick is protected, so it is invoked through reflection to raise the same
            // DoubleClick event as a user's double click on the selected grid.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grilles, new object[] { EventArgs.Empty });
            Jobs.Pump(() => Convert.ToInt32(grille.Items[ligne].data[col].donnee) == 7);
            // The private click handler is called directly, with a null sender, to save the grid.
            f.GetType().GetMethod("vButtonValider_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
            // Waits until the saved alert stock changes from 2 to 7.
            Jobs.Pump(() => Jobs.Sql("SELECT qsm FROM article WHERE no_article = @p0", n) == 7);
            f.Close();
        }

        [Fact]
        public void JournalAlertes_ListsTheArticlesInAlert()
        {
            long n = Article(0);
            // The alert row and its link row below both take n as their key, as the article does.
            Jobs.Sql("INSERT INTO alerte (no_alerte, valeur, libelle) VALUES (@p0, '<ParamsAlerte><Coefficient>0.5</Coefficient></ParamsAlerte>', 'Alerte 009')", n);
            Jobs.Sql("INSERT INTO alerte_article (no_alerte_article, no_alerte, no_article, enalerte, date_debut) VALUES (@p0, @p0, @p0, true, now())", n);
            Form f = (Form)Entree("&Journal des alertes").Launch();
            ListeAvecBouton liste = Champ<ListeAvecBouton>(f, "browse1");
            // Passes once a row whose reference field equals n appears; every key seeded for this
            // test is n.
            Jobs.Pump(() => liste.Items.Cast<BListViewItem>().Any(i => Convert.ToString(liste.GetChampDeReference(i)) == n.ToString()));
            f.Close();
        }
    }
}
