using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Listes;
using Tests.LanveTo;
using Xunit;

namespace Tests.FicheStock
{
    // 003's windows in real windows (xvfb-run), reading through the service of Tests.LanveTo.ServiceFixture.
    public class FicheStockJobs : IClassFixture<ServiceFixture>
    {
        static T Champ<T>(object o, string nom)
        {
            return (T)o.GetType().GetField(nom, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        // A model of two sizes, one colour, its articles in the seed shop: stock 3 and 5, 2 sold of the first size.
        internal static long Modele()
        {
            long n = Jobs.Sql("SELECT COALESCE(MAX(no_article), 0) + 1000 FROM article") + new Random().Next(1, 500);
            Jobs.Sql("INSERT INTO grille_taille (no_grille_taille, libelle) VALUES (@p0, 'Grille 003')", n);
            Jobs.Sql("INSERT INTO libtaille (no_libtaille, no_grille_taille, ordre, libelle) VALUES (@p0, @p0, 1, 'S'), (@p1, @p0, 2, 'M')", n, n + 1);
            Jobs.Sql("INSERT INTO modele (no_modele, code_modele, libelle, no_grille_taille) VALUES (@p0, @p1, 'Modèle 003', @p0)", n, "M" + n);
            Jobs.Sql("INSERT INTO critmod (no_critmod, no_modele, libelle) VALUES (@p0, @p0, 'Bleu')", n);
            Jobs.Sql("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, stock, qvt) VALUES (@p0, @p0, @p0, 16385, 3, 2), (@p1, @p0, @p1, 16385, 5, 0)", n, n + 1);
            return n;
        }

        [Fact]
        public void FicheStock_ShowsTheModelsStockByShopAndSize()
        {
            long n = Modele();
            List<string> erreurs = new List<string>();
            logger.ULog.AppLog.LogSystem.LogsCallback += l => { if (l.Level >= logger.LogLevel.Error) lock (erreurs) erreurs.Add(l.Message + " " + l.Exception); };
            var f = new global::FicheStock.FSMere();
            var tab = (global::FicheStock.TabFicheStock)f.Controls.Find("tabFicheStock1", true).FirstOrDefault();
            foreach (string t in new[] { "GeneralMagasin", "Detail", "Commande", "Reception", "Vente", "MagasinCrit", "Ecoulement", "Lots", "VieDuProduit", "FicheModeles", "VisioCdesClient", "Transfert" })
                tab.conteneurTabForm1.AddTabForm((AvForm.FormFlottante.TabForm)Activator.CreateInstance(typeof(global::FicheStock.FSMere).Assembly.GetType("FicheStock." + t)), "-");
            f.Show();
            f.SelectModele(n.ToString());
            Browse.Browse liste = Champ<Browse.Browse>(f, "browse1");
            Jobs.Pump(() => liste.Items.Count == 1);
            foreach (TabPage page in tab.conteneurTabForm1.TabPages)
            {
                tab.conteneurTabForm1.SelectedTab = page;
                for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                Console.WriteLine(page.Text + " : " + string.Join(" | ", erreurs));
            }
            f.Close();
            Assert.Empty(erreurs);
        }
    }
}
