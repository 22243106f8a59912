using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Listes;
using TelleLio.Gencod;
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
}
