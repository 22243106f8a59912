using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Browse;
using Listes;
using TelleLio;
using TelleLio.Gencod;
using TelleLio.Lieur;
using Tests.LanveTo;
using Xunit;

namespace Tests.TelleLio
{
    // 002's controls in a real window (xvfb-run): the barcode editor of the size grid.
    public class TelleLioJobs
    {
        // A size grid as the barcode dialog builds it: size, then the barcode edited by SaisieGencod.
        class Grille : Form
        {
            public readonly BrowseMem<string[]> Liste = new BrowseMem<string[]>();
            public readonly SaisieGencod Saisie = new SaisieGencod();

            public Grille()
            {
                Liste.Dock = DockStyle.Fill;
                Liste.SaisieBox = true;
                Liste.ControlSaisies.Add(Saisie);
                Liste.Columns.AddRange(new[] { new BColumnHeader("Taille", 60), new BColumnHeader("Gencod", 120) { ColonneEdit = true, TypeSaisie = 1 } });
                Liste.AppelLigneParLigne += (l, d, ligne) => { ligne.data[0].donnee = d[0]; ligne.data[1].donnee = d[1]; };
                Controls.Add(Liste);
                Size = new Size(240, 160);
                Show();
                Liste.Liste = new List<string[]> { new[] { "M", "" } };
                Application.DoEvents();
            }

            // Types Code in the size's barcode cell and validates it with Enter.
            public bool Saisir(string Code)
            {
                Assert.True(Liste.EditeCase(0, 1));
                Saisie.Text = Code;
                return Liste.ValideSaisie();
            }

            public object Cellule { get { return Liste.Items[0].data[1].donnee; } }
        }

        [Fact]
        public void Ean13_EntryForASize_StoresTheCode_RefusesAWrongCheckDigit()
        {
            using (var f = new Grille())
            {
                Assert.True(f.Saisir("4006381333931"));
                Assert.Equal("4006381333931", f.Cellule);

                Assert.False(f.Saisir("4006381333932"));
                Assert.Equal("4006381333931", f.Cellule);
            }
        }

        [Fact]
        public void Ean13_LeadingZerosDropped_TextCleared()
        {
            using (var f = new Grille())
            {
                Assert.True(f.Saisir(" 0096385074 "));
                Assert.Equal("96385074", f.Cellule);

                Assert.False(f.Saisir("40063A1333931"));
                Assert.Equal("", f.Saisie.Text);
                Assert.Equal("96385074", f.Cellule);
            }
        }
    }

    // 002's list tools on lists read through the service (the fixture of Tests.LanveTo: service console, link logged in as admin).
    public class TelleLioServiceJobs : IClassFixture<ServiceFixture>
    {
        class FicheOuverte : IFormLier
        {
            public string Modele;
            public bool IsDisposed { get { return false; } }
            public void SelectModele(string No_CritMod) { Modele = No_CritMod; }
        }

        static Browse.Browse Liste(Form f, string Table, string Reference, string Where = "", string ColSelect = "")
        {
            var l = new Browse.Browse { SqlAddTable = Table, SqlChampDeReference = Reference, SqlAddWhere = Where, SqlAddColSelect = ColSelect, Dock = DockStyle.Fill };
            l.Columns.Add(new BrowseColumnHeader { ChampSQL = "t.libelle", Text = "Libellé", Width = 100 });
            f.Controls.Add(l);
            f.Size = new Size(300, 200);
            f.Show();
            // ActiveLecture: the list reads itself when shown.
            Jobs.Pump(() => l.Items.Count == 1);
            return l;
        }

        static void Popup(Menu Menu)
        {
            Menu.GetType().GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Menu, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void ListContextMenu_OffersTheModelsEntries_AndSendsTheModelToTheOpenStockCard()
        {
            using (var f = new Form())
            {
                Browse.Browse l = Liste(f, "(VALUES (42, 'Robe')) AS t (no_critmod, libelle)", "t.no_critmod");
                new GenericLieurFiche(l);
                var m = l.MBrowse.MenuItems;
                Assert.Equal(new[] { "-", "Voir le modèle dans la fiche stock/photo... en &cours", "-", "Voir le modèle dans une &nouvelle fiche stock",
                    "Voir le modèle dans une &nouvelle fiche photo", "-", "Saisie des gencods du modèle", "Saisie des stocks d'alerte du modèle" },
                    m.Cast<MenuItem>().Take(8).Select(i => i.Text));

                // No stock card open: only the current-card entry is off; no row: the card, barcode and alert entries are off.
                Popup(l.MBrowse);
                Assert.Equal(new[] { false, true, true, true, true }, new[] { 1, 3, 4, 6, 7 }.Select(i => m[i].Enabled));
                Assert.True(m[6].Visible && m[7].Visible);
                l.Selected = -1;
                Popup(l.MBrowse);
                Assert.All(new[] { 1, 3, 6, 7 }, i => Assert.False(m[i].Enabled));

                var fiche = new FicheOuverte();
                Fiches.Add(fiche);
                try
                {
                    l.Selected = 0;
                    Popup(l.MBrowse);
                    Assert.True(m[1].Enabled);
                    m[1].PerformClick();
                    Assert.Equal("42", fiche.Modele);
                }
                finally { Fiches.Remove(fiche); }
            }
        }

        [Fact]
        public void Reactivation_AfterTheSupervisorsRight_WritesTheFlagAndOpensTheRecord()
        {
            long n = Jobs.Numero();
            string md5 = "_" + BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("secret"))).Replace("-", "");
            Jobs.Sql("INSERT INTO lotplan (no_lotplan, libelle, maj) VALUES (@p0, 'Lot désactivé', -1)", n);
            Jobs.Sql("INSERT INTO profil (no_profil, utilisateur, password, rights) VALUES (@p0, @p1, @p2, 'ARTICLE_CREER')", n, "chef" + n, md5);
            using (var f = new Form())
            {
                // As 012's lot list: the flag l.maj is custom data 0, the update writes lotplan.maj.
                Browse.Browse l = Liste(f, "lotplan AS t", "t.no_lotplan", "t.no_lotplan = " + n, "t.maj");
                var modifier = new Button { Dock = DockStyle.Bottom };
                f.Controls.Add(modifier);
                l.BModifier = modifier;
                new ReActivation { Liste = l, Table = "lotplan", Champ = "maj" };
                int ouvertures = 0;
                l.EventModification += (s, e) => { ouvertures++; e.Cancel = true; };

                // The admin lacks ARTICLE_CREER: a supervisor is asked.
                l.Modifier();
                Jobs.Superviseur("chef" + n, "secret");
                Jobs.Pump(() => ouvertures == 1);
                Assert.Equal(0, Jobs.Sql("SELECT maj FROM lotplan WHERE no_lotplan = @p0", n));
                Assert.Equal(0, Convert.ToInt32(l.GetCustomData(0, 0)));
            }
        }
    }
}
