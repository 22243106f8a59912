/*
 * Runs the list controls in shown windows. Fenetre builds a BrowseMem over four articles, with a
 * check-box name column and a right-aligned integer quantity column, and fills each row through
 * AppelLigneParLigne. Noms reads the names back in row order. The tests sort a column both ways,
 * check rows by keyboard and by menu, sort a tree, search a currency column, and save a layout to
 * a temporary file that a second window loads back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Listes;
using TemplateObjet;
using Xunit;

namespace Tests.Listes
{
    // The grid control run in a real window (xvfb-run): each job goes through the list's own API,
    // its keyboard and its search box.
    public class ListesJobs
    {

        public class Article
        {
            public string Nom;
            public int Qte;
            public Article(string nom, int qte) { Nom = nom; Qte = qte; }
        }

        public class ListeArticles : BrowseMem<Article>
        {
            // The context menu as it opens, then a click on one of its entries.
            public void Menu(string Entree)
            {
                // The popup handler runs first, as when the menu opens, before the entries'
                // Visible flags are read. Every visible entry with the given text is clicked.
                MBrowse_Popup();
                foreach (MenuItem m in MBrowse.MenuItems)
                    if (m.Text == Entree && m.Visible)
                        m.PerformClick();
            }
        }

        public class Fenetre : Form
        {
            public readonly ListeArticles Liste = new ListeArticles();
            public readonly BColumnHeader Nom = new BColumnHeader("Nom", 120);
            public readonly BColumnHeader Qte = new BColumnHeader("Qté", 60);

            public Fenetre()
            {
                Liste.Name = "liste";
                Liste.Dock = DockStyle.Fill;
                // The integer format makes the column sort as numbers: 1, 3, 7, 12 rather than the
                // text order 1, 12, 3, 7.
                Qte.FormatChamp = RepCommon.ColumnCasing.Entier;
                Qte.ColAlign = ContentAlignment.MiddleRight;
                // The check box on Nom gives column 0 its check state, read by the tests as
                // data[0].Check.
                Nom.CheckBox = true;
                Liste.Columns.AddRange(new[] { Nom, Qte });
                // Each row's cells are filled from its article through this callback. The cell
                // positions come from each header's Index.
                Liste.AppelLigneParLigne += (l, a, ligne) =>
                {
                    ligne.data[Nom.Index].donnee = a.Nom;
                    ligne.data[Qte.Index].donnee = a.Qte;
                };
                Controls.Add(Liste);
                Size = new Size(320, 260);
                // The window is shown and its messages processed before the articles are assigned.
                Show();
                Application.DoEvents();
                // MARTIN 3, DUPONT 12, BERNARD 7, DURAND 1 is the unsorted order every test starts
                // from.
                Liste.Liste = new List<Article> { new Article("MARTIN", 3), new Article("DUPONT", 12), new Article("BERNARD", 7), new Article("DURAND", 1) };
            }

            public List<string> Noms()
            {
                List<string> l = new List<string>();
                foreach (BListViewItem i in Liste.Items)
                    l.Add((string)i.data[0].donnee);
                return l;
            }
        }

        static void Attendre(Func<bool> Condition)
        {
            for (int i = 0; i < 200 && !Condition(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void SortsAColumnBothWays()
        {
            using (Fenetre f = new Fenetre())
            {
                // Both calls pass false, so the direction comes from repeating the sort on the
                // same column: first ascending 1, 3, 7, 12, then reversed.
                f.Liste.TrieColonne(f.Qte, false);
                Assert.Equal(new[] { "DURAND", "MARTIN", "BERNARD", "DUPONT" }, f.Noms());
                f.Liste.TrieColonne(f.Qte, false);
                Assert.Equal(new[] { "DUPONT", "BERNARD", "MARTIN", "DURAND" }, f.Noms());
            }
        }

        [Fact]
        public void RowsAreCheckedBySpaceAndByTheContextMenu()
        {
            using (Fenetre f = new Fenetre())
            {
                List<BListViewItem> coches = null;
                f.Liste.EvCheckBoxChange += (s, e) => coches = e.Items;
                // Row 1 is DUPONT; Space toggles the selected row's check, and the event reports
                // just that row.
                f.Liste.Selected = 1;
                f.Liste.bPanel.Touche(Keys.Space);
                Assert.Equal(CheckState.Checked, f.Liste.Items[1].data[0].Check);
                Assert.Same(f.Liste.Items[1], coches[0]);
                // Inverting flips all four rows: DUPONT goes back to unchecked and the other three
                // become checked, and the event lists all four.
                f.Liste.Menu("Inverser les coches");
                Assert.Equal(new[] { CheckState.Checked, CheckState.Unchecked, CheckState.Checked, CheckState.Checked },
                    new[] { f.Liste.Items[0].data[0].Check, f.Liste.Items[1].data[0].Check, f.Liste.Items[2].data[0].Check, f.Liste.Items[3].data[0].Check });
                Assert.Equal(4, coches.Count);
                f.Liste.Menu("Tout décocher");
                foreach (BListViewItem i in f.Liste.Items)
                    Assert.Equal(CheckState.Unchecked, i.data[0].Check);
            }
        }

        [Fact]
        public void SortingATreeKeepsSubRowsUnderTheirParent()
        {
            using (Form f = new Form())
            {
                BListView liste = new BListView { Dock = DockStyle.Fill };
                BColumnHeader col = new BColumnHeader("Nom", 200);
                liste.Columns.Add(col);
                liste.TreeColumn = col;
                BListViewItemCollection items = new BListViewItemCollection();
                BListViewItem a = new BListViewItem("A"), b = new BListViewItem("B");
                // A null parent adds a root row; A2 is added before A1, so only sorting can put A1
                // first.
                items.AddTree(a, null);
                items.AddTree(new BListViewItem("A2"), a);
                items.AddTree(new BListViewItem("A1"), a);
                items.AddTree(b, null);
                items.AddTree(new BListViewItem("B1"), b);
                liste.Items = items;
                f.Controls.Add(liste);
                f.Show();
                // Sorted twice, the roots come out descending, B before A. Each parent's children
                // stay directly under it and are ordered descending as well, so A2 comes before
                // A1.
                liste.TrieColonne(col, false);
                liste.TrieColonne(col, false);
                List<string> ordre = new List<string>();
                foreach (BListViewItem i in liste.Items)
                    ordre.Add((string)i.data[0].donnee);
                Assert.Equal(new[] { "B", "B1", "A", "A2", "A1" }, ordre);
            }
        }

        // A plain list sorted on an amount column (currency): typing an amount finds its row.
        [Fact]
        public void SearchOnAnAmountColumnFindsTheTypedAmount()
        {
            using (Form f = new Form())
            {
                BListView liste = new BListView { Dock = DockStyle.Fill };
                BColumnHeader montant = new BColumnHeader("Montant", 100) { FormatChamp = RepCommon.ColumnCasing.Monnaie };
                liste.Columns.Add(montant);
                BListViewItemCollection items = new BListViewItemCollection();
                // The amounts are boxed as long, and the found cell is compared with 12L, so the
                // stored type must stay long.
                foreach (long m in new long[] { 30, 7, 12 })
                    items.Add(new BListViewItem((object)m));
                liste.Items = items;
                f.Controls.Add(liste);
                f.Show();
                liste.TrieColonne(montant, false);
                // RechercheEnAttente is the index of the row the typed text matched; it must hold
                // 12 even though the column displays amounts in currency format.
                liste.Recherche("12");
                Assert.Equal(12L, liste.Items[liste.RechercheEnAttente].data[0].donnee);
            }
        }

        [Fact]
        public void LayoutIsSavedAndLoadedBack()
        {
            string fichier = Path.GetTempFileName();
            try
            {
                using (Fenetre f = new Fenetre())
                {
                    // Binds the layout to the temporary file. The width, column order and sort
                    // changed below are what the second window must get back from it.
                    f.Liste.UpdateIU(new UserConfort(fichier));
                    f.Nom.Width = 90;
                    f.Liste.DeplaceColonne(f.Qte, 0);
                    f.Liste.TrieColonne(f.Qte, false);
                }
                using (Fenetre f = new Fenetre())
                {
                    f.Liste.UpdateIU(new UserConfort(fichier));
                    Assert.Equal(90, f.Nom.Width);
                    // Qte, moved to position 0 in the first window, must lead the column order
                    // after reloading.
                    Assert.Equal(f.Qte, f.Liste.Columns.OriginalOrder[0]);
                    // Together with the ascending names below, an ImageIndex of 0 on Qte shows
                    // that the sort on Qte was restored.
                    Assert.Equal(0, f.Qte.ImageIndex);
                    Assert.Equal(new[] { "DURAND", "MARTIN", "BERNARD", "DUPONT" }, f.Noms());
                }
            }
            finally
            {
                // Deletes the temporary layout file even when an assertion fails.
                File.Delete(fichier);
            }
        }
    }
}
