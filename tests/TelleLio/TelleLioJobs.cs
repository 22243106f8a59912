using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Listes;
using Tests.LanveTo;
using Xunit;
using Champs = Tests.FicheStock.FicheStockJobs;

namespace Tests.TelleLio
{
    // 002's tools in real windows (xvfb-run) reading and saving through the service of Tests.LanveTo.ServiceFixture:
    // the barcode dialog opened from a list's context menu, the reactivation of 012's lot list.
    public class TelleLioServiceJobs : IClassFixture<ServiceFixture>
    {
        // 002's context menu of a list of models (GenericLieurFiche), "Saisie des gencods du modèle": the dialog
        // (Gencods) lists the model's sizes in ListeGencods; SaisieGencod drops leading zeros, refuses a wrong check
        // digit and clears what is not a number; OK saves the codes.
        [Fact]
        public void Ean13_EntryForASize_StoresTheCode_DropsLeadingZeros_RefusesAWrongCheckDigit_ClearsText()
        {
            long n = Champs.Modele();
            Champs.Plugins();
            using (var f = new Form { Size = new System.Drawing.Size(300, 200) })
            {
                var l = new Browse.Browse { SqlAddTable = "critmod AS t", SqlChampDeReference = "t.no_critmod", Dock = DockStyle.Fill };
                l.SqlAddWhere = "t.no_critmod = " + l.SqlAddValeur(n);
                l.Columns.Add(new Browse.BrowseColumnHeader { ChampSQL = "t.libelle", Text = "Libellé", Width = 100 });
                f.Controls.Add(l);
                f.Show();
                Jobs.Pump(() => l.Items.Count == 1);
                new global::TelleLio.Lieur.GenericLieurFiche(l);
                l.Selected = 0;
                l.MBrowse.GetType().GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(l.MBrowse, new object[] { EventArgs.Empty });
                l.MBrowse.MenuItems[6].PerformClick();
                Form d = null;
                Jobs.Pump(() => (d = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.GetType().FullName == "TelleLio.Gencod.Gencods")) != null);
                try
                {
                    var grille = Champs.Champ<global::TelleLio.Gencod.AvGencods>(d, "avGencods1").Liste;
                    // One empty entry per size (S, M); the S row is edited.
                    Jobs.Pump(() => grille.Items.Count == 2);
                    int s = Enumerable.Range(0, 2).Single(i => Convert.ToString(((object[])grille.Items[i].data[0].donnee)[1]) == "S");
                    Func<string, bool> saisir = code =>
                    {
                        Assert.True(grille.EditeCase(s, 1));
                        grille.SaisieGencod.Text = code;
                        return grille.ValideSaisie();
                    };
                    string ean = "4" + (n % 100000000000L).ToString().PadLeft(11, '0');
                    int cle = (10 - ean.Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 3)).Sum() % 10) % 10;
                    string juste = ean + cle, faux = ean + (cle + 1) % 10;

                    Assert.False(saisir(faux));
                    Assert.Equal("", Convert.ToString(grille.Items[s].data[1].donnee));
                    Assert.False(saisir(ean.Substring(0, 5) + "A" + ean.Substring(6) + "0"));
                    Assert.Equal("", grille.SaisieGencod.Text);
                    Assert.True(saisir(" 00" + juste + " "));
                    Assert.Equal(juste, grille.Items[s].data[1].donnee);

                    Champs.Champ<Button>(d, "vOk").PerformClick();
                    Jobs.Pump(() => d.IsDisposed);
                    Assert.Equal(1, Jobs.Sql("SELECT count(*) FROM critcode cc JOIN code c ON c.no_code = cc.no_code WHERE cc.no_critmod = @p0 AND cc.no_libtaille = @p0 AND c.code = @p1", n, juste));
                }
                finally { if (!d.IsDisposed) d.Close(); }
            }
        }

        // 012's lot list ("Ventes|Lots, ventes quantitatives..."): modifying a deactivated plan (maj -1) asks the
        // supervisor's ARTICLE_CREER right (ReActivation), writes lotplan.maj back and opens the plan's record.
        [Fact]
        public void Reactivation_AfterTheSupervisorsRight_WritesTheFlagAndOpensTheRecord()
        {
            long n = Jobs.Numero();
            string md5 = "_" + BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("secret"))).Replace("-", "");
            Jobs.Sql("INSERT INTO lotplan (no_lotplan, libelle, maj) VALUES (@p0, @p1, -1)", n, "Lot désactivé " + n);
            Jobs.Sql("INSERT INTO profil (no_profil, utilisateur, password, rights) VALUES (@p0, @p1, @p2, 'ARTICLE_CREER')", n, "chef" + n, md5);
            Form liste = (Form)Tests.GestionVte.GestionVteJobs.Entree("|&Lots, ventes quantitatives et promotions par ensembles").Launch();
            try
            {
                Browse.Browse l = Champs.Champ<Browse.Browse>(liste, "browse");
                int ligne = -1;
                Jobs.Pump(() => (ligne = Enumerable.Range(0, l.Items.Count).Where(i => Convert.ToString(l.GetChampDeReference(l.Items[i])) == n.ToString()).DefaultIfEmpty(-1).First()) >= 0);
                l.Selected = ligne;
                // The admin lacks ARTICLE_CREER: a supervisor is asked.
                l.Modifier();
                Jobs.Superviseur("chef" + n, "secret");
                Form fiche = Tests.GestionVte.GestionVteJobs.Fenetre("GestionVte.Lot.SaisieLotPlan");
                fiche.Close();
                Assert.Equal(0, Jobs.Sql("SELECT maj FROM lotplan WHERE no_lotplan = @p0", n));
                Assert.Equal(0, Convert.ToInt32(l.GetCustomData(ligne, 0)));
            }
            finally { liste.Close(); }
        }
    }
}
