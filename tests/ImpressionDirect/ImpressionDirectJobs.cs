/*
 * Tests direct printing: Ports loads the plug-ins, builds the parameter set from the shop profile,
 * points the ticket and Eltron ports at two temporary files and applies them, so printed output
 * can be read back from disk. Article inserts a brand, size, model, colour, article and code that
 * all share one fresh number. The transfer test prints a preparation movement through
 * ImpressionTransfert and checks the ticket bytes in the ticket file. The label test builds label
 * sheets for a movement and checks the print preparation stored in the base.
 */
using System;
using System.IO;
using System.Text;
using EditionsSpec.Etiquettes;
using ImpressionDirect;
using ImpressionDirect.SaisieBar;
using LienSGBDM;
using PlugIns;
using Port;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using Tests.LanveTo;
using Xunit;

namespace Tests.ImpressionDirect
{
    // 014's printers: the station's ports set through the settings that the plug-ins of bin/ declare (as the client applies them),
    // each port a file (the printer stand-in); the link logged in to the service of Tests.LanveTo.ServiceFixture.
    public class ImpressionDirectJobs : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// Ticket files are decoded with code page 850 so that accented text such as PRÉPARATIONS
        /// compares with the expected strings.
        /// </summary>
        static readonly Encoding Cp850 = Encoding.GetEncoding(850);

        // The ticket and Eltron ports set to two fresh files, as stored in the settings (XML), then applied.
        internal static string[] Ports()
        {
            PluginManager m = new PluginManager();
            m.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            ParamsSet set = new ParamsSet();
            m.SetParamsList(set);
            // The values start from the shop profile read from the base; only the two port
            // settings are overwritten below.
            ParamsValues valeurs = piu_Systeme.Parametre.MetierParametre.CreateFromMagasinProfil(true, null, set, new piu_Systeme.Parametre.MetierParametre.ParamLocationParam(ParamLocation.FromBase), "", "");
            // GetTempFileName creates each file empty, so whatever the tests read back is only
            // what was printed into it.
            string[] fichiers = { Path.GetTempFileName(), Path.GetTempFileName() };
            valeurs.SetValue("PortTicket", new SerialiseurOption { OptionPort = new OptionSerie { NomPort = fichiers[0] } }.ToXml());
            valeurs.SetValue("PortEltron", new SerialiseurOption { OptionPort = new OptionSerie { NomPort = fichiers[1] } }.ToXml());
            // Applying the values is what makes them current; the transfer test then reads the
            // ticket port through ParamIDirect.OptionIDirect, so Ports must run first.
            m.ApplyOptions(valeurs);
            return fichiers;
        }

        // A model (brand, colour, size T1, EAN code) and its article; returns its number.
        internal static long Article(string Code, decimal Prix)
        {
            // The number is the highest article number plus 1000 plus a random 1 to 499: with a
            // highest article of 5000 it falls in 6001 to 6499. The same number keys every row
            // below, so the rows link by equal values.
            long n = Jobs.Sql("SELECT COALESCE(MAX(no_article), 0) + 1000 FROM article") + new Random().Next(1, 500);
            Jobs.Sql("INSERT INTO marque (no_marque, code, libelle, nom) VALUES (@p0, @p1, 'Marque 014', 'Marque 014')", n, "M" + n);
            Jobs.Sql("INSERT INTO libtaille (no_libtaille, ordre, libelle) VALUES (@p0, 1, 'T1')", n);
            Jobs.Sql("INSERT INTO modele (no_modele, code_modele, libelle, no_marque) VALUES (@p0, @p1, 'Veste 014', @p0)", n, "V" + n);
            Jobs.Sql("INSERT INTO critmod (no_critmod, no_modele, libelle) VALUES (@p0, @p0, 'Bleu')", n);
            Jobs.Sql("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, pva) VALUES (@p0, @p0, @p0, 16385, @p1)", n, Prix);
            Jobs.Sql("INSERT INTO code (no_code, code, type) VALUES (@p0, @p1, 0)", n, Code);
            // Links the EAN code to this colour and size; the printed line later expects that EAN
            // beside T1.
            Jobs.Sql("INSERT INTO critcode (no_critmod, no_libtaille, no_code) VALUES (@p0, @p0, @p0)", n);
            return n;
        }

        [Fact]
        public void TransferSlip_PrintedInEscPos_OnTheTicketPortsFile()
        {
            string[] ports = Ports();
            // The shop and movement keys follow the article number: for article 6123 the shop is
            // 6124 and the movement 6125.
            long a = Article("4006381333931", 59.9m), mag = a + 1, prep = a + 2;
            Jobs.Sql("INSERT INTO magasin (no_magasin, code_magasin, nom, ville) VALUES (@p0, 77, 'Annecy 014', 'Annecy')", mag);
            Jobs.Sql("UPDATE magasin SET ville = COALESCE(ville, '') WHERE no_magasin = 16385");
            Jobs.Sql("INSERT INTO mvtent (no_mvtent, no_magasin, libelle) VALUES (@p0, 16385, 'Réassort 014')", prep);
            // The movement is typed as a Preparation from shop 16385 to the new shop, which the
            // ticket shows as "vers 77 Annecy 014".
            Jobs.Sql("INSERT INTO mvtmagasin (no_mvtmagasin, no_mvtent, no_magasin, no_magasinlien, code_ent, typeent, datevaleur) VALUES (@p0, @p0, 16385, @p1, @p0, @p2, now())", prep, mag, (int)global::norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.Preparation);
            Jobs.Sql("INSERT INTO mvtlig (no_mvtlig, no_mvtmagasin, no_critmod) VALUES (@p0, @p0, @p1)", prep, a);
            Jobs.Sql("INSERT INTO mvtdet (no_mvtdet, no_mvtlig, no_article, qt_cde) VALUES (@p0, @p0, @p1, 5)", prep, a);

            var ticket = new ImpressionTransfert { OptionPort = ParamIDirect.OptionIDirect.PortTicket.OptionPort };
            ticket.Print(new ContexteFrontEnd(new ProgressTraitment()), new Port.Params.OptionSaisieBarre { No_Entetes = { prep } });

            string imprime = Cp850.GetString(File.ReadAllBytes(ports[0]));
            // The opening and closing control sequences are compared byte for byte, so any change
            // to what the printer is sent first or last fails here.
            Assert.StartsWith("\x1B@\x1Bt\x02", imprime);
            Assert.Contains("PRÉPARATIONS DE TRANSFERTS\n", imprime);
            Assert.Contains("vers 77 Annecy 014", imprime);
            Assert.Contains("Réassort 014", imprime);
            // The barcode carries the movement number left-padded with zeros to 13 digits and
            // ended by a NUL: 6125 becomes 0000000006125.
            Assert.Contains("\x1D" + "k\x02" + prep.ToString().PadLeft(13, '0') + "\0", imprime);
            // The spacing is exact: EAN, then size T1, then the quantity 5 ordered in mvtdet.
            Assert.Contains("4006381333931         T1         5\n", imprime);
            Assert.Contains("Quantité totale", imprime);
            Assert.EndsWith("\x1D" + "VB\0", imprime);

            // Printed again by the same printer: the second ticket has its header too.
            ticket.Print(new ContexteFrontEnd(new ProgressTraitment()), new Port.Params.OptionSaisieBarre { No_Entetes = { prep } });
            // Substring skips what the first print wrote, so the header is looked for only in the
            // second ticket; this holds only if printing appends to the port's file.
            Assert.Contains("PRÉPARATIONS DE TRANSFERTS\n", Cp850.GetString(File.ReadAllBytes(ports[0])).Substring(imprime.Length));

            // A ticket printer without a port refuses to print.
            Assert.Throws<logger.UEG_Exception>(() => new ImpressionTransfert().Print(new ContexteFrontEnd(new ProgressTraitment()), new Port.Params.OptionSaisieBarre { No_Entetes = { prep } }));
        }

        [Fact]
        public void LabelSheetOfAMovement_SentAsTheShopsPrintPreparation_WithItsEltronLabels()
        {
            long a = Article("4006381333948", 24.5m), bon = a + 1;
            Jobs.Sql("INSERT INTO etiquette (no_etiquette, libelle) VALUES (@p0, 'Format 014')", a);
            // Gives the model the label format numbered like the article, which is why the sheet's
            // NoEtiq is expected to equal the article number.
            Jobs.Sql("UPDATE modele SET no_etiquette = @p0 WHERE no_modele = @p0", a);
            Jobs.Sql("INSERT INTO entmvt (no_entmvt, no_magasin, code_ent) VALUES (@p0, 16385, @p0)", bon);
            Jobs.Sql("INSERT INTO ligmvt (no_ligmvt, no_entmvt, no_critmod) VALUES (@p0, @p0, @p1)", bon, a);
            Jobs.Sql("INSERT INTO detmvt (no_detmvt, no_ligmvt, no_article, qt_liv) VALUES (@p0, @p0, @p1, 3)", bon, a);

            // 014's label sheets of a movement, sent as a print preparation to the movement's shop.
            var planches = global::ImpressionDirect.PlanchesEtiquettes.PlancheGenerator.CreatePlanchesForMvt(new ContexteFrontEnd(new ProgressTraitment()),
                global::norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.Mvt, new[] { bon.ToString() }, null, null, new ParamsEtiqEdit(), true);

            // Assert.Single also requires that exactly one sheet is produced.
            Assert.Equal(a.ToString(), Assert.Single(planches).NoEtiq);
            // The preparation is found by format, shop 16385 and a count of 3, the qt_liv given in
            // detmvt.
            string xml = Convert.ToString(global::Tests.RepGestionBase.Db.Scalar("SELECT paramsxml FROM prepaimpression WHERE no_etiquette = @p0 AND no_magasin = 16385 AND nbetiquettes = 3", a));
            var travail = global::EditionsSpec.TravailPrepare.TravailImpressionPreparee.LoadFromXML(xml);
            Assert.Equal(3, Assert.Single(travail.Lignes).Qte);
            Assert.StartsWith("I8,A,001\nq400\nN\n", travail.EltronData);
            Assert.Contains("A20,40,0,2,1,1,N,\"V" + a + " Veste 014\"\n", travail.EltronData);
            // The barcode line holds the article's EAN 4006381333948 as inserted by Article.
            Assert.Contains("B20,90,0,E30,2,4,60,B,\"4006381333948\"\n", travail.EltronData);
            // The price 24.5 is printed with two decimals and the current culture's separator, so
            // the check holds in any culture: "24,50" where the separator is a comma. It is
            // followed by P3, matching the three labels.
            Assert.Contains("\"24" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "50\"\nP3\n", travail.EltronData);
        }
    }
}
