/*
 * Runs the 021 cron tasks end to end and checks their effect in the database. Lancer starts a
 * RepDaemon with ports 0 and looks the task's plug-in entry up by type in the default manager. It
 * runs the task under a context for shop 16385 and closes the service in a finally block.
 * Colonnes, Referencier and Modele insert a supplier's column settings, a supplier and a model
 * with its barcode and article. Each test writes its files or photos to a temporary folder named
 * after its Db.Code value. It then queries the tables the task should have filled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using global::mellaNia.Common;
using global::mellaNia.TacheCron;
using global::NetworkLayer.Utilitaires;
using global::piu_Systeme.Utilitaire;
using global::PlugIns;
using global::RepGestionBase;
using global::TemplateObjet;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.mellaNia
{
    /// <summary>Jobs of 021: its cron tasks (file import through the importers, photos by folder, EDI export), run as the service runs a crontab row.</summary>
    public class MellaNiaJobs
    {
        /// <summary>
        /// Runs a task that a plug-in beside the service registers as the service runs its crontab row: the plug-ins
        /// loaded, a context of the administrator's profile with the plug-ins' settings, the row's arguments.
        /// </summary>
        public static CronTache.CronTacheRunOutArgs Lancer(Type Tache, string Args)
        {
            // Other tests' services (other processes) write to the base too: this process's engine reads its numbers again.
            global::RepGestionBase.Replication.InstructionInsert.ClearBuffer();
            // Ports 0 keep this service from claiming fixed listen and HTTP ports.
            global::RepDaemon.RepDaemon Service = new global::RepDaemon.RepDaemon("", new global::RepDaemon.RepConfig { ListenPort = 0, HttpPort = 0, SGBDPassword = "rensaren" });
            Service.Start();
            try
            {
                // The entry is looked up after Start; the NotNull assertion fails the test if no
                // plug-in registers this exact task type.
                PluginEntry Entree = PluginManager.DefaultManager.GetAllEntries().Find(e => e is PluginCronTache && e.PlugType == Tache);
                Assert.NotNull(Entree);
                // The context is disposed before the finally block closes the service it was built
                // from.
                using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Service.MainTraitment, Service, "16385"))
                    return ((CronTache)Activator.CreateInstance(Entree.PlugType)).Lancer(Ctx, Args);
            }
            finally { Service.Close(); }
        }

        /// <summary>Columns of the fields of a kind of file (Aucun : a column it does not read ; first line skipped).</summary>
        public static void Colonnes(OptionImp Options, TImp Sorte, params ChampDImportation[] Champs)
        {
            // A field's column is its position in Champs. Aucun keeps its position but adds no
            // field, so (Gencod, Aucun, Qte) maps Gencod to 0 and Qte to 2.
            for (int i = 0; i < Champs.Length; i++)
                if (Champs[i] != ChampDImportation.Aucun)
                    Options[Sorte].Champs.Add(new InfoChamp { Nom = Champs[i].ToString(), Colonne = i });
            // Every call also sets SautLigne to 1, matching the header line each test file starts
            // with.
            Options[Sorte].Options.Add(new InfoChamp { Nom = "SautLigne", Valeur = "1" });
        }

        /// <summary>A supplier's import settings (param_referencier) ; returns its number.</summary>
        public static long Referencier(string C, OptionImp Options)
        {
            // Gives a number from 11,468,801 to 12,468,799, used as both the supplier key and its
            // param_referencier key.
            long No = 16384L * 700 + new Random().Next(1, 1000000);
            Db.Scalar("INSERT INTO fournisseur (no_fournisseur, nom) VALUES (@p0, @p1)", No, C);
            // The settings built by Colonnes are stored as XML in donneexml, keyed by the same
            // number as the supplier.
            Db.Scalar("INSERT INTO param_referencier (no_param_referencier, libelle, no_fournisseur, donneexml) VALUES (@p0, @p1, @p0, @p2)", No, C, Options.ToXml());
            return No;
        }

        [Fact]
        public void ImportTaskWritesEachKindOfFileThroughItsImporter()
        {
            string C = Db.Code();
            OptionImp O = new OptionImp();
            Colonnes(O, TImp.Modele, ChampDImportation.Code_modele, ChampDImportation.LibModele, ChampDImportation.Niveau1, ChampDImportation.Taille, ChampDImportation.Gencod, ChampDImportation.PA, ChampDImportation.PV);
            Colonnes(O, TImp.Commande, ChampDImportation.Gencod, ChampDImportation.Qte, ChampDImportation.EnteteCde);
            Colonnes(O, TImp.Reception, ChampDImportation.Gencod, ChampDImportation.Qte);
            Colonnes(O, TImp.RecCde, ChampDImportation.EnteteCde, ChampDImportation.Gencod, ChampDImportation.Qte);
            Colonnes(O, TImp.ChangementPrix, ChampDImportation.Gencod, ChampDImportation.PV);
            Colonnes(O, TImp.Client, ChampDImportation.NomClient, ChampDImportation.PrenomClient, ChampDImportation.email, ChampDImportation.Pays);
            Colonnes(O, TImp.Colis, ChampDImportation.NomGrille, ChampDImportation.Taille, ChampDImportation.PieceColis);
            Colonnes(O, TImp.Marque, ChampDImportation.Code_Fournisseur, ChampDImportation.Code_Rensaren);
            Colonnes(O, TImp.Reservation, ChampDImportation.NoReservation, ChampDImportation.Magasin, ChampDImportation.Gencod, ChampDImportation.Qte, ChampDImportation.PVU, ChampDImportation.PVT);
            // With this option the reservation file's shop column holds code_magasin values, here
            // the CodeMagasin of the shop inserted below.
            O[TImp.Reservation].Options.Add(new InfoChamp { Nom = "MagasinRensaren", Valeur = "1" });
            long Ref = Referencier(C, O);
            int CodeMagasin = new Random().Next(100000, 1000000);
            // The shop reuses Ref as its number, with a random six-digit code_magasin.
            Db.Scalar("INSERT INTO magasin (no_magasin, code_magasin, nom) VALUES (@p0, @p1, @p2)", Ref, CodeMagasin, C);

            // Codes EAN des deux tailles : des chiffres, comme les codes barres que le moteur (AutoCodeBarres) lit en nombres
            string S = "21" + DateTime.Now.Ticks.ToString().Substring(7, 11), M = "22" + S.Substring(2);
            string Dossier = Path.Combine(Path.GetTempPath(), "imp-" + C);
            Directory.CreateDirectory(Dossier);
            // Each file's first line is a header, which SautLigne skips.
            File.WriteAllLines(Path.Combine(Dossier, "modeles.csv"), new[] { "code;libelle;couleur;taille;ean;pa;pv", $"M{C};Robe {C};rouge;S;{S};10;25", $"M{C};Robe {C};rouge;M;{M};10;25" });
            File.WriteAllLines(Path.Combine(Dossier, "commandes.csv"), new[] { "ean;qte;tag", $"{S};3;T{C}", $"{M};2;T{C}" });
            File.WriteAllLines(Path.Combine(Dossier, "receptions.csv"), new[] { "ean;qte", $"{S};4", $"{M};1" });
            File.WriteAllLines(Path.Combine(Dossier, "reccde.csv"), new[] { "tag;ean;qte", $"T{C};{S};2", $"T{C};{M};2" });
            File.WriteAllLines(Path.Combine(Dossier, "prix.csv"), new[] { "ean;pv", $"{S};29", $"{M};29" });
            // The third client has only a mail and no name; the assertions expect it not to be
            // written.
            File.WriteAllLines(Path.Combine(Dossier, "clients.csv"), new[] { "nom;prenom;mail;pays", $"Durand{C};Ana;a{C}@x.fr;france", $"Petit{C};Luc;l{C}@x.fr;france", $";;n{C}@x.fr;france" });
            File.WriteAllLines(Path.Combine(Dossier, "colis.csv"), new[] { "grille;taille;pieces", $"G{C};S;2", $"G{C};M;3" });
            File.WriteAllLines(Path.Combine(Dossier, "reservations.csv"), new[] { "resa;magasin;ean;qte;pvu;pvt", $"R{C};{CodeMagasin};{S};1;29;29", $"R{C};{CodeMagasin};{M};2;29;58" });
            File.WriteAllLines(Path.Combine(Dossier, "marques.csv"), new[] { "code;nom", $"A{C};Marque A {C}", $"B{C};Marque B {C}" });

            CronArgsImportation A = new CronArgsImportation
            {
                TypeImportations = TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Reservation | TImp.Client | TImp.Colis | TImp.Marque,
                URL = new VNWURL { Path = Dossier },
                No_Param_Referencier = Ref.ToString(),
                No_Magasin = "16385",
                ListMagasin = new List<string> { "16385" },
                TypeCde = RepCommon.TypeCde.CdeAchat,
            };
            // Each kind reads the files of the folder matching its mask, for example commandes*
            // for commandes.csv.
            foreach (var F in new Dictionary<TImp, string> { { TImp.Modele, "modeles*" }, { TImp.Commande, "commandes*" }, { TImp.Reception, "receptions*" }, { TImp.RecCde, "reccde*" },
                { TImp.ChangementPrix, "prix*" }, { TImp.Reservation, "reservations*" }, { TImp.Client, "clients*" }, { TImp.Colis, "colis*" }, { TImp.Marque, "marques*" } })
                A.TypeFileImport.Add(new CronArgsImportation.ImportFile { TImp = F.Key, TypeFile = F.Value });

            CronTache.CronTacheRunOutArgs Sortie = Lancer(typeof(TacheCronImportation), A.ToXml());
            Assert.False(Sortie.IsError, Sortie.Message);

            // The two sizes give two articles of the model in shop 16385.
            Assert.Equal(2L, Db.Scalar("SELECT count(*) FROM article a JOIN critmod USING(no_critmod) JOIN modele m USING(no_modele) WHERE m.code_modele = @p0 AND a.no_magasin = 16385", "M" + C));
            // Ordered quantities are 3 + 2 = 5. The assertion looks for the tag in lower case.
            Assert.Equal(5L, Db.Scalar("SELECT sum(d.qt_cde) FROM detcde d JOIN ligcde USING(no_ligcde) JOIN entcde e USING(no_entcde) WHERE e.tag = @p0", "t" + C.ToLower()));
            const string Mvt = "SELECT {0} FROM detmvt d JOIN ligmvt l USING(no_ligmvt) JOIN entmvt e USING(no_entmvt) JOIN critmod c ON (c.no_critmod = l.no_critmod) JOIN modele m USING(no_modele) WHERE m.code_modele = @p0 AND e.flag_type = @p1";
            // Receptions (flag_type 1) total 4 + 1 = 5 from receptions.csv.
            Assert.Equal(5L, Db.Scalar(string.Format(Mvt, "sum(d.qt_liv)"), "M" + C, 1));
            // Reception on orders: one detail row per order line (MetierRecCde saves each reception twice).
            Assert.Equal("2/2", Db.Scalar(string.Format(Mvt, "count(*) || '/' || count(DISTINCT d.no_detcde)"), "M" + C, 0));
            // The price change (flag_type 512) sets 29 for both barcodes.
            Assert.Equal(29m, Db.Scalar(string.Format(Mvt, "min(d.pv)"), "M" + C, 512));
            // Only the two named clients, looked up by lower-cased name.
            Assert.Equal(2L, Db.Scalar("SELECT count(*) FROM membre WHERE nom IN (@p0, @p1)", "durand" + C.ToLower(), "petit" + C.ToLower()));
            Assert.Equal(0L, Db.Scalar("SELECT count(*) FROM membre WHERE mail = @p0", "n" + C + "@x.fr"));
            // Parcel pieces are 2 + 3 = 5 for the grid, named in lower case.
            Assert.Equal(5L, Db.Scalar("SELECT sum(piece) FROM colistaille JOIN colisgrille USING(no_colisgrille) WHERE colisgrille.libelle = @p0", "g" + C.ToLower()));
            Assert.Equal(2L, Db.Scalar("SELECT count(*) FROM ref_marque WHERE no_param_referencier = @p0", Ref));
            // Reservation quantities are 1 + 2 = 3. Unlike the order tag, the reservation tag
            // keeps its case.
            Assert.Equal(3L, Db.Scalar("SELECT sum(d.qte_cde) FROM si_detcdecli d JOIN si_ligcdecli USING(no_si_ligcdecli) JOIN si_entcdecli e USING(no_si_entcdecli) WHERE e.tag = @p0", "R" + C));
            // Nine files were imported, and the assertion expects one controle_fichier row for
            // each.
            Assert.Equal(9L, Db.Scalar("SELECT count(*) FROM controle_fichier WHERE no_param_referencier = @p0", Ref));
        }

        [Fact]
        public void FileWithAShopCodeTheSupplierDidNotMapIsNotWrittenAtAll()
        {
            string C = Db.Code();
            Modele(C, "c" + C, 0);
            OptionImp O = new OptionImp();
            Colonnes(O, TImp.Commande, ChampDImportation.Magasin, ChampDImportation.Gencod, ChampDImportation.Qte, ChampDImportation.EnteteCde);
            long Ref = Referencier(C, O);
            // Maps only the code M1 plus C to shop 16385 for this supplier.
            Db.Scalar("INSERT INTO ref_magasin (no_ref_magasin, no_magasin, code_magasin, no_param_referencier) VALUES (@p0, 16385, @p1, @p0)", Ref, "M1" + C);
            string Dossier = Path.Combine(Path.GetTempPath(), "refus-" + C);
            Directory.CreateDirectory(Dossier);
            // The second line names M2 plus C, which is not mapped, and the assertions below
            // expect nothing from the whole file, not even its first line.
            File.WriteAllLines(Path.Combine(Dossier, "cde.csv"), new[] { "magasin;ean;qte;tag", $"M1{C};{Ean(C)};1;T{C}", $"M2{C};{Ean(C)};1;T{C}" });

            CronArgsImportation A = new CronArgsImportation { TypeImportations = TImp.Commande, URL = new VNWURL { Path = Dossier }, No_Param_Referencier = Ref.ToString(), TypeCde = RepCommon.TypeCde.CdeAchat };
            Lancer(typeof(TacheCronImportation), A.ToXml());

            Assert.Equal(0L, Db.Scalar("SELECT count(*) FROM entcde WHERE tag = @p0", "t" + C.ToLower()));
            // No controle_fichier row either, so the refused file is not recorded as imported.
            Assert.Equal(0L, Db.Scalar("SELECT count(*) FROM controle_fichier WHERE no_param_referencier = @p0", Ref));
        }

        /// <summary>Code EAN (des chiffres, comme le moteur lit les codes barres) tiré du code C du test.</summary>
        static string Ean(string C) { return "2" + (Convert.ToUInt64(C.Substring(0, 12), 16) % 1000000000000UL).ToString("D12"); }

        /// <summary>A model with one colour (niveau1), one size, its barcode and its article in the shop 16385 ; returns the critmod.</summary>
        static long Modele(string C, string Code, int Stock)
        {
            // Starts at 13,107,200 with a random step that is a multiple of 4. The same number
            // keys the rows in modele, niveau1, critmod, libtaille, code and article.
            long No = 16384L * 800 + new Random().Next(1, 1000000) * 4;
            Db.Scalar("INSERT INTO modele (no_modele, code_modele, libelle) VALUES (@p0, @p1, @p1)", No, Code);
            Db.Scalar("INSERT INTO niveau1 (no_niveau1, libelle) VALUES (@p0, @p1)", No, "bleu" + C);
            Db.Scalar("INSERT INTO critmod (no_critmod, no_modele, no_niveau1) VALUES (@p0, @p0, @p0)", No);
            Db.Scalar("INSERT INTO libtaille (no_libtaille, libelle) VALUES (@p0, 'S')", No);
            // The barcode is Ean(C), so two calls with the same C would insert the same code.
            Db.Scalar("INSERT INTO code (no_code, code, type) VALUES (@p0, @p1, 1)", No, Ean(C));
            Db.Scalar("INSERT INTO critcode (no_critmod, no_libtaille, no_code) VALUES (@p0, @p0, @p0)", No);
            // The article gets the requested stock in shop 16385, at a pva of 12.5.
            Db.Scalar("INSERT INTO article (no_article, no_critmod, no_libtaille, no_magasin, stock, pva) VALUES (@p0, @p0, @p0, 16385, @p1, 12.5)", No, Stock);
            return No;
        }

        [Fact]
        public void PhotoTaskAttachesTheFolderPhotosToTheModelOfTheirName()
        {
            string C = Db.Code();
            long Crit = Modele(C, "p" + C, 0);
            string Dossier = Path.Combine(Path.GetTempPath(), "photos-" + C);
            Directory.CreateDirectory(Dossier);
            // The first two names fit FormeNom for model p plus C and colour bleu plus C. The
            // third names a model x plus C that does not exist.
            foreach (string Nom in new[] { $"p{C}-bleu{C}.jpg", $"p{C}-bleu{C}-2.jpg", $"x{C}-bleu{C}.jpg" })
                using (var Image = new System.Drawing.Bitmap(20, 10))
                    Image.Save(Path.Combine(Dossier, Nom), System.Drawing.Imaging.ImageFormat.Jpeg);

            CronArgsPhotoParDossier A = new CronArgsPhotoParDossier { URL = new VNWURL { Path = Dossier }, NameFiles = "*.jpg", FormeNom = "<modele>-<niveau1>*.jpg" };
            CronTache.CronTacheRunOutArgs Sortie = Lancer(typeof(TacheCronPhotoParDossier), A.ToXml());

            // Both photos of the known model end up in the photo sequence of its critmod.
            Assert.Equal(2L, Db.Scalar("SELECT count(*) FROM listesequencephoto l JOIN critmod c USING(no_sequencephoto) WHERE c.no_critmod = @p0", Crit));
            // The photo naming an unknown model makes the run report an error.
            Assert.True(Sortie.IsError, "the photo of an unknown model is reported");
        }

        [Fact]
        public void EdiExportWritesTheStockReportOfTheActiveShop()
        {
            string C = Db.Code();
            // A stock of 7 is the quantity the report must carry in QTY+145:7.
            Modele(C, "e" + C, 7);
            string Dossier = Path.Combine(Path.GetTempPath(), "edi-" + C);
            // Date is set to the test code, so the file name below is unique to this run.
            CronArgsExportEDI A = new CronArgsExportEDI { TypeExportEdit = global::mellaNia.ExportationEDI.TypeExportEdit.INVRPT, URL = new VNWURL { Path = Dossier },
                IdentificationDeLEmetteur = "3000000000001", IdentificationDuDestinataire = "3000000000002", Date = C };
            // One active shop, whose identification must appear in the LOC segment.
            A.Magasins.Add(new CronArgsExportEDI.DonneParMagasin { Actif = true, No_Magasin = "16385", IdentificationDuMagasin = "3000000000003" });

            Assert.False(Lancer(typeof(TacheCronExportEDI), A.ToXml()).IsError);

            // The export writes INVRPT-<Date>.edi into the folder.
            string Edi = File.ReadAllText(Path.Combine(Dossier, "INVRPT-" + C + ".edi"));
            // The sender and recipient are each followed by the :14 qualifier.
            Assert.Contains("UNB+UNOC:3+3000000000001:14+3000000000002:14+", Edi);
            Assert.Contains("LOC+162+3000000000003::9'", Edi);
            // A LIN segment with the model's EAN, then a CRLF, then its stock of 7 in QTY+145.
            Assert.Matches("LIN\\+\\d+\\+\\+" + Ean(C) + ":EN'\\r\\nQTY\\+145:7'", Edi);
        }
    }
}
