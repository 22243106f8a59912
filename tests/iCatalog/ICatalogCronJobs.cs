/*
 * Runs the web shop tasks of crontab rows end to end. Each test writes model, criterion, size and
 * article rows under a fresh key, starts a local web shop server on a free port, inserts a site
 * row pointing at it and a crontab row naming the task class and its XML arguments, then launches
 * the service console as a separate process. It polls the shop or the database until the task's
 * effect shows, with the console's output as the failure message. Attendre keeps making the row
 * due again while waiting, and Arreter, in a finally block, stops the console and deletes the row
 * so no due row outlives the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using Tests.RensarenRepConsole;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.iCatalog
{
    /// <summary>007's shop task, run by the service console from a crontab row against the web shop stand-in on this machine.</summary>
    public class ICatalogCronJobs
    {
        /// <summary>
        /// Keys run from 16384001 up to 16384000 + 2^30 - 1, so rows of different tests and runs
        /// are unlikely to collide; n and n + 1 are both used as keys.
        /// </summary>
        static long Nouveau() { return 16384L * 1000 + new Random().Next(1, 1 << 30); }

        static Process Console(StringBuilder output)
        {
            // Each Replace only takes effect if the sample holds that exact element text: the
            // listen port becomes a free one, HttpPort 0, and the cron interval 1 so the console
            // checks due rows often.
            string conf = RensarenRepConsoleJobs.Conf(File.ReadAllText(RensarenRepConsoleJobs.Sample).Replace("<ListenPort>3000</ListenPort>", "<ListenPort>" + RensarenRepConsoleJobs.FreePort() + "</ListenPort>")
                .Replace("<HttpPort>3080</HttpPort>", "<HttpPort>0</HttpPort>").Replace("<CronInterval>60</CronInterval>", "<CronInterval>1</CronInterval>"));
            return RensarenRepConsoleJobs.Console(output, "conf=" + conf, "verbose");
        }

        // The database is shared: another service without this plug-in may take the row first; the row is made due again until this one runs it.
        static bool Attendre(long Crontab, Func<bool> Condition)
        {
            // At most 120 checks 250 ms apart, about 30 seconds; on every eighth pass (i = 7, 15,
            // 23...), every two seconds, nextexecution is cleared so the row becomes due again.
            for (int i = 0; i < 120 && !Condition(); i++) { Thread.Sleep(250); if (i % 8 == 7) Db.Scalar("UPDATE crontab SET nextexecution = NULL WHERE no_crontab = @p0", Crontab); }
            // Evaluated once more so the result reflects the state after the last sleep, not the
            // last loop test.
            return Condition();
        }

        static void Arreter(Process service, long Crontab)
        {
            // Sends SIGINT so the console can shut down on its own; after 30 seconds without
            // exiting it is killed.
            Process.Start("kill", "-INT " + service.Id).WaitForExit();
            if (!service.WaitForExit(30000)) service.Kill();
            // The row is deleted only after the console has stopped, so no other service finds it
            // due later.
            Db.Scalar("DELETE FROM crontab WHERE no_crontab = @p0", Crontab);
        }

        [Fact]
        public void PrestaShopTaskOfACrontabRow_SendsThePublishedModelAndBringsBackTheShopsOrder()
        {
            long n = Nouveau();
            Db.Scalar("INSERT INTO modele (no_modele, code_modele, libelle, no_grille_taille) VALUES (@p0, 'PS' || @p0, 'Robe', @p0)", n);
            Db.Scalar("INSERT INTO critmod (no_critmod, no_modele, libelle) VALUES (@p0, @p0, 'Rouge')", n);
            // Two sizes on grid n: S under key n, M under key n + 1.
            Db.Scalar("INSERT INTO libtaille (no_libtaille, no_grille_taille, libelle, ordre) VALUES (@p0, @p0, 'S', 1), (@p0 + 1, @p0, 'M', 2)", n);
            // Article n (size S) has stock 3 and article n + 1 (size M) stock 5, both priced 49.9.
            Db.Scalar("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, stock, pva) VALUES (@p0, @p0, @p0, 16385, 3, 49.9), (@p0 + 1, @p0, @p0 + 1, 16385, 5, 49.9)", n);
            // The shop is given the API key "K" + n, the same key written into the site's params
            // below.
            using (global::WebShop.Boutique shop = new global::WebShop.Boutique(RensarenRepConsoleJobs.FreePort(), "K" + n))
            {
                shop.Start();
                Db.Scalar("INSERT INTO si_site (no_si_site, libelle, site_type, no_magasin, params) VALUES (@p0, 'Boutique', 2, 16385, @p1)", n,
                    "<PrestaShopXmlConfig><URL>http://127.0.0.1:" + shop.Port + "/api</URL><APIKey>K" + n + "</APIKey><RootCategoryID>2</RootCategoryID></PrestaShopXmlConfig>");
                Db.Scalar("INSERT INTO si_critmod (no_si_critmod, no_si_site, no_critmod, published) VALUES (@p0, @p0, @p0, 1)", n);
                // RETURNING gives the crontab key that Attendre and Arreter need.
                long no = Convert.ToInt64(Db.Scalar("INSERT INTO crontab (libelle, no_profil, operation, args) VALUES ('PrestaShop ' || @p0, 16385, 'piu_iCatalog.PrestaShop.Cron.TacheCronPrestaShop, piu_iCatalog', " +
                    "'<PrestaShopCronArgs><No_Site>' || @p0 || '</No_Site></PrestaShopCronArgs>') RETURNING no_crontab", n));
                StringBuilder output = new StringBuilder();
                Process service = Console(output);
                // Binds this test's row number once, so each wait below only passes its condition.
                Func<Func<bool>, bool> attendre = c => Attendre(no, c);
                try
                {
                    // Waits until the task has created a product whose reference is the model code
                    // "PS" + n.
                    Assert.True(attendre(() => shop.Liste("products").Any(p => p["reference"].InnerText == "PS" + n)), RensarenRepConsoleJobs.Lu(output));
                    // Two combinations with a quantity: one for each size.
                    Assert.True(attendre(() => shop.Liste("combinations").Count(c => c["quantity"] != null) == 2), RensarenRepConsoleJobs.Lu(output));
                    // The product name joins the model label and the criterion label; index 0
                    // holds because the shop was created empty for this test.
                    Assert.Equal("Robe Rouge", shop.Liste("products")[0]["name"].InnerText);
                    // Combination references are criterion key, dash, size key: with n = 16384005
                    // the size M one is "16384005-16384006", and its quantity 5 is article n + 1's
                    // stock.
                    Assert.Equal("5", shop.Liste("combinations").Single(c => c["reference"].InnerText == n + "-" + (n + 1))["quantity"].InnerText);

                    // The shop's id of the size M combination, which the order row below refers
                    // to.
                    string combinaison = shop.Liste("combinations").Single(c => c["reference"].InnerText == n + "-" + (n + 1))["id"].InnerText;
                    shop.Ajoute("orders", "reference=WEB" + n, "date_add=2026-12-13 10:00:00");
                    // The order gets one row of 2 units at 49.90 on that combination, appended to
                    // the order's XML held by the shop.
                    shop.Liste("orders")[0].InnerXml += "<associations><order_rows><order_row><product_attribute_id>" + combinaison + "</product_attribute_id><product_quantity>2</product_quantity>"
                        + "<unit_price_tax_incl>49.90</unit_price_tax_incl></order_row></order_rows></associations>";
                    // The order is in once its header row for site n has a no_external.
                    Assert.True(attendre(() => Db.Scalar("SELECT no_external FROM si_entcdecli WHERE no_si_site = @p0", n) != null), RensarenRepConsoleJobs.Lu(output));
                    // The imported detail must be on criterion n and size n + 1 (M), with the 2
                    // units ordered.
                    Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT d.qte_cde FROM si_entcdecli e JOIN si_ligcdecli l USING (no_si_entcdecli) JOIN si_detcdecli d USING (no_si_ligcdecli) " +
                        "WHERE e.no_si_site = @p0 AND l.no_critmod = @p0 AND d.no_libtaille = @p0 + 1", n)));
                }
                finally { Arreter(service, no); }
            }
        }

        [Fact]
        public void SoapImportTaskOfACrontabRow_BringsTheSitesOrders()
        {
            long n = Nouveau();
            // This model has no size grid; the size row below has none either.
            Db.Scalar("INSERT INTO modele (no_modele, code_modele, libelle) VALUES (@p0, 'SO' || @p0, 'Jupe')", n);
            Db.Scalar("INSERT INTO critmod (no_critmod, no_modele, libelle) VALUES (@p0, @p0, 'Bleu')", n);
            Db.Scalar("INSERT INTO libtaille (no_libtaille, libelle, ordre) VALUES (@p0, 'S', 1)", n);
            using (global::WebShop.Boutique shop = new global::WebShop.Boutique(RensarenRepConsoleJobs.FreePort(), "K" + n))
            {
                shop.Start();
                // The site gives the shop as host and port through main_domain_name instead of an
                // XML params block.
                Db.Scalar("INSERT INTO si_site (no_si_site, libelle, site_type, no_magasin, main_domain_name) VALUES (@p0, 'IPS', 1, 16385, @p1)", n, "127.0.0.1:" + shop.Port);
                XmlElement o = shop.Ajoute("orders", "reference=IPS" + n, "date_add=2026-12-13 11:00:00");
                // The row names the product by reference "n-n" (criterion n, size n), 3 units at
                // 25.00.
                o.InnerXml += "<associations><order_rows><order_row><product_reference>" + n + "-" + n + "</product_reference><product_quantity>3</product_quantity>"
                    + "<unit_price_tax_incl>25.00</unit_price_tax_incl></order_row></order_rows></associations>";
                // The task's arguments point at the /soap path of the same shop; the port comes in
                // as the second parameter.
                long no = Convert.ToInt64(Db.Scalar("INSERT INTO crontab (libelle, no_profil, operation, args) VALUES ('SOAP ' || @p0, 16385, 'piu_iCatalog.Importation.TacheCronImportSOAP, piu_iCatalog', " +
                    "'<ImportSOAPInternetSiteCronArgs><ServerURL>http://127.0.0.1:' || @p1 || '/soap</ServerURL></ImportSOAPInternetSiteCronArgs>') RETURNING no_crontab", n, shop.Port));
                StringBuilder output = new StringBuilder();
                Process service = Console(output);
                try
                {
                    Assert.True(Attendre(no, () => Db.Scalar("SELECT no_external FROM si_entcdecli WHERE no_si_site = @p0", n) != null), RensarenRepConsoleJobs.Lu(output));
                    // The 3 units must land on criterion n and size n.
                    Assert.Equal(3, Convert.ToInt32(Db.Scalar("SELECT d.qte_cde FROM si_entcdecli e JOIN si_ligcdecli l USING (no_si_entcdecli) JOIN si_detcdecli d USING (no_si_ligcdecli) " +
                        "WHERE e.no_si_site = @p0 AND l.no_critmod = @p0 AND d.no_libtaille = @p0", n)));
                }
                finally { Arreter(service, no); }
            }
        }
    }
}
