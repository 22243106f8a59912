using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using global::galreTo;
using global::mellaNia.Common;
using Newtonsoft.Json.Linq;
using Tests.mellaNia;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.galreTo
{
    /// <summary>
    /// Job of 011: the "MarketPlace Jalrelix" task against the marketplace's stand-in. The task is a licensed feature
    /// (with no licence the service does not run it): the test starts behind that check, as the service runs a row.
    /// </summary>
    public class GalreToJobs
    {
        [Fact]
        public void MarketplaceTaskSyncsTheMemberAndBringsItsOrdersAndSalesIn()
        {
            string C = Db.Code();
            // Barcodes are EAN-13 numbers: S (size S) and M (size M).
            string S = "20" + new Random().Next(100000000, 999999999) + "10", M = S.Substring(0, 12) + "2";
            long No = 16384L * 900 + new Random().Next(1, 100000) * 8;
            int CodeMagasin = new Random().Next(1000000, 9000000);
            Db.Scalar("INSERT INTO societe (no_societe, nom, siret, no_pays) VALUES (@p0, @p1, @p2, 16385)", No, "Soc " + C, "S" + C);
            Db.Scalar("INSERT INTO magasin (no_magasin, code_magasin, nom, no_societe, mail1, tel1, adresse1, adresse2, adresse3, code_postal, ville, no_pays) VALUES (@p0, @p1, @p2, @p0, '', '', '1 rue', '', '', '75001', 'Paris', 16385)", No, CodeMagasin, "Mag " + C);
            // A model already received in the shop (colour "vert", sizes S and M and their barcodes), the shipping article and a payment.
            Db.Scalar("INSERT INTO grille_taille (no_grille_taille, libelle) VALUES (@p0, @p1)", No, C);
            Db.Scalar("INSERT INTO modele (no_modele, code_modele, libelle, no_grille_taille) VALUES (@p0, @p1, @p1, @p0)", No, "J" + C);
            Db.Scalar("INSERT INTO niveau1 (no_niveau1, libelle) VALUES (@p0, @p1)", No, "vert" + C);
            Db.Scalar("INSERT INTO critmod (no_critmod, no_modele, no_niveau1, premiere_date_liv, derniere_date_liv) VALUES (@p0, @p0, @p0, now(), now())", No);
            for (int i = 1; i <= 2; i++)
            {
                string Taille = i == 1 ? "S" : "M";
                Db.Scalar("INSERT INTO libtaille (no_libtaille, no_grille_taille, ordre, libelle) VALUES (@p0, @p1, @p2, @p3)", No + i, No, i, Taille);
                Db.Scalar("INSERT INTO code (no_code, code, type) VALUES (@p0, @p1, 1)", No + i, i == 1 ? S : M);
                Db.Scalar("INSERT INTO critcode (no_critmod, no_libtaille, no_code) VALUES (@p0, @p1, @p1)", No, No + i);
                Db.Scalar("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, stock, pva) VALUES (@p1, @p0, @p1, @p0, 5, 25)", No, No + i);
            }
            Db.Scalar("INSERT INTO article (no_article, no_magasin) VALUES (@p0, @p1)", No + 3, No);
            Db.Scalar("INSERT INTO reglement (no_reglement, type_reg) VALUES (@p0, 'cb')", No);

            // The supplier orders file of the marketplace: one line a size, read by the model importer, then the order importer.
            OptionImp O = new OptionImp();
            MellaNiaJobs.Colonnes(O, TImp.Modele, ChampDImportation.Gencod, ChampDImportation.Code_modele, ChampDImportation.Niveau1, ChampDImportation.Taille);
            MellaNiaJobs.Colonnes(O, TImp.Commande, ChampDImportation.Gencod, ChampDImportation.Aucun, ChampDImportation.Aucun, ChampDImportation.Aucun, ChampDImportation.Qte, ChampDImportation.EnteteCde);
            long Ref = MellaNiaJobs.Referencier(C, O);

            string Donnees = Path.Combine(Path.GetTempPath(), "marche-" + C);
            Directory.CreateDirectory(Donnees);
            File.WriteAllLines(Path.Combine(Donnees, "commandesfourn.csv"), new[] { "gencod;modele;couleur;taille;qte;commande", $"{S};J{C};vert{C};S;4;F{C}", $"{M};J{C};vert{C};M;6;F{C}" });
            JObject Vente = new JObject { ["id"] = "V" + C, ["code_magasin"] = CodeMagasin.ToString(), ["date"] = DateTime.Today.ToString("yyyy-MM-dd"), ["total"] = "60.00", ["statut"] = "ENVOYEE",
                ["details"] = new JArray(new JObject { ["code_ean"] = S, ["qte"] = 1, ["pvuttc"] = "25.00", ["pvttc"] = "25.00" }, new JObject { ["code_ean"] = M, ["qte"] = 1, ["pvuttc"] = "25.00", ["pvttc"] = "25.00" }) };
            File.WriteAllText(Path.Combine(Donnees, "etat.json"), new JObject { ["compte"] = new JObject { ["login"] = C, ["password"] = "mp" },
                ["societes"] = new JArray(new JObject { ["id"] = "7", ["code_adherent"] = C, ["nom"] = "?" }), ["commandes"] = new JArray(Vente) }.ToString());

            TcpListener Libre = new TcpListener(IPAddress.Loopback, 0);
            Libre.Start();
            int Port = ((IPEndPoint)Libre.LocalEndpoint).Port;
            Libre.Stop();
            MarketPlaceJalrelix.Serveur Marche = new MarketPlaceJalrelix.Serveur("http://127.0.0.1:" + Port + "/", Donnees);
            Marche.Start();
            try
            {
                CronArgsJalrelix A = new CronArgsJalrelix();
                A.AdherentSync = new AdherentSync { URL = "http://127.0.0.1:" + Port, UserName = C, Password = "mp", Code_Adherent = C, Magasins = new List<string> { No.ToString() },
                    No_Reglement = No, No_Param_Referencier = Ref.ToString(), No_Port = No + 3, ImportationCde = true, ExportationCde = false, No_Magasin = No };
                MellaNiaJobs.Lancer(typeof(TacheJalrelix), A.ToXml());

                JObject Etat = Marche.Etat;
                Assert.Equal("Mag " + C, (string)Etat["magasins"][0]["nom"]);
                Assert.Equal("S" + C, (string)Etat["societes"][0]["siret"]);
                Assert.Equal("1", (string)Etat["commandes"][0]["exportee"]);
                Assert.Contains(Etat["stock"], L => ((string)L).StartsWith(CodeMagasin + ";" + S + ";4;"));

                // A second push names only its own articles (here those of another shop of the member): the first run's stay.
                Db.Scalar("INSERT INTO magasin (no_magasin, code_magasin, nom, no_societe) VALUES (@p0, @p1, @p2, @p3)", No + 4, CodeMagasin + 1, "Mag2 " + C, No);
                Db.Scalar("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, stock, pva) VALUES (@p0, @p1, @p2, @p0, 3, 25)", No + 4, No, No + 1);
                A.AdherentSync.Magasins = new List<string> { (No + 4).ToString() };
                A.AdherentSync.ImportationCde = false;
                // Other settings, their own daily pass on the same day: the supplier orders exported (copied to A.URL's folder).
                A.AdherentSync.ImportationRef = false;
                A.AdherentSync.ExportationCde = true;
                A.URL = new global::NetworkLayer.Utilitaires.VNWURL { Path = Donnees };
                MellaNiaJobs.Lancer(typeof(TacheJalrelix), A.ToXml());
                Assert.Contains(Marche.Etat["stock"], L => ((string)L).StartsWith((CodeMagasin + 1) + ";" + S + ";3;"));
                Assert.Contains(Marche.Etat["stock"], L => ((string)L).StartsWith(CodeMagasin + ";" + S + ";4;"));
                // The model has no level 2 to 4 nor category: empty fields, and each line's last field closed.
                Assert.Contains(File.ReadAllLines(Directory.GetFiles(Donnees, "CDEFourn-*.csv")[0]), L => L.StartsWith("\"" + S + "\";\"J" + C + "\";\"vert" + C + "\";\"\";\"\";\"\";") && L.EndsWith(";\"\""));
            }
            finally { Marche.Stop(); }

            Assert.Equal(10L, Db.Scalar("SELECT sum(d.qt_cde) FROM detcde d JOIN ligcde USING(no_ligcde) JOIN entcde e USING(no_entcde) WHERE e.tag = @p0", "f" + C.ToLower()));
            Assert.Equal(60m, Db.Scalar("SELECT sum(d.pvt) FROM detvte d JOIN ligvte l USING(no_ligvte) WHERE l.tag = @p0", "MarketPlace : V" + C));
            Assert.Equal(60m, Db.Scalar("SELECT sum(r.rg) FROM modreg r JOIN ligvte l USING(no_ligvte) WHERE l.tag = @p0 AND r.no_reglement = @p1", "MarketPlace : V" + C, No));
        }
    }
}
