using System;
using System.Linq;
using global::norteRo.Metier.Mouvement;
using global::RepGestionBase;
using global::RepGestionBase.Replication;
using global::TemplateObjet;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.norteRo
{
    public class EntJobs
    {
        private readonly ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);
        private readonly ProgressTraitment Tt = new ProgressTraitment(logger.ULog.AppLog);

        /// <summary>Grille de deux tailles ; rend ses numéros de taille.</summary>
        private static long[] Grille(out long NoGrille)
        {
            long G = Convert.ToInt64(Db.Scalar("INSERT INTO grille_taille (no_grille_taille, libelle) SELECT COALESCE(MAX(no_grille_taille), 0) + 1, @p0 FROM grille_taille RETURNING no_grille_taille", Db.Code()));
            NoGrille = G;
            return new[] { "S", "M" }.Select((L, i) => Convert.ToInt64(Db.Scalar(
                "INSERT INTO libtaille (no_libtaille, no_grille_taille, ordre, libelle) SELECT COALESCE(MAX(no_libtaille), 0) + 1, @p0, @p1, @p2 FROM libtaille RETURNING no_libtaille", G, i + 1, L))).ToArray();
        }

        private static MetierModele Modele(DisposableContexteReplicateur Ctx, long NoGrille, out MetierModele.CritMod Crit)
        {
            MetierModele M = new MetierModele();
            M.SetModeleCode_Modele("M" + Db.Code());
            M.SetModeleLibelle("Chemise");
            M.SetModeleGrilleTaille(NoGrille);
            Crit = M.GetCritMod(M.AddCritMod());
            M.GetTailles(Ctx, true);
            return M;
        }

        /// <summary>Modèle enregistré sur la grille, et réception fournisseur au magasin 16385, à remplir et enregistrer.</summary>
        private static MetierEntrer Reception(DisposableContexteReplicateur Ctx, long NoGrille, out long NoCrit)
        {
            MetierModele.CritMod Crit;
            MetierModele M = Modele(Ctx, NoGrille, out Crit);
            M.Sauvegarde(Ctx, true);
            NoCrit = Convert.ToInt64(Db.Scalar("SELECT no_critmod FROM critmod WHERE no_modele = @p0", M.GetModeleNoModele().Value));
            MetierEntrer R = MetierEntrer.CreateReception(Ctx);
            R.AddEntete(16385);
            R.SetAllFlagType(global::RepCommon.TypeMvt.ReceptionFournisseur);
            R.SetAllLibelle("Réception " + Db.Code());
            R.SetAllDateEnt(DateTime.Today);
            return R;
        }

        private static bool Ean13Valide(string Code)
        {
            int S = 0;
            for (int i = 0; i < 12; i++) S += (Code[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return Code.Length == 13 && (10 - S % 10) % 10 == Code[12] - '0';
        }

        private static string CodeDeTaille(long NoCritMod, long NoLibTaille)
        {
            return (string)Db.Scalar("SELECT c.code FROM critcode AS cc JOIN code AS c USING(no_code) WHERE cc.no_critmod = @p0 AND cc.no_libtaille = @p1", NoCritMod, NoLibTaille);
        }

        [Fact]
        public void ModelSavedWithItsBarcodeLinksItToItsSizeAndKeepsItFromOtherModels()
        {
            long NoGrille;
            long[] Tailles = Grille(out NoGrille);
            string Ean = "30" + DateTime.Now.Ticks.ToString().Substring(8, 10);
            Ean += (char)('0' + Enumerable.Range(0, 10).First(K => Ean13Valide(Ean + K)));
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                MetierModele.CritMod Crit;
                MetierModele M = Modele(Ctx, NoGrille, out Crit);
                MetierGencod G = M.AddGencod(Ctx);
                G.AddGencod(Crit, M.GetTaille(Tailles[0]), Ean);
                Assert.Empty(M.ListCheckData(Ctx));
                M.Sauvegarde(Ctx, true);

                long NoCrit = Convert.ToInt64(Db.Scalar("SELECT no_critmod FROM critmod WHERE no_modele = @p0", M.GetModeleNoModele().Value));
                Assert.Equal(Ean, CodeDeTaille(NoCrit, Tailles[0]));
                Assert.Null(CodeDeTaille(NoCrit, Tailles[1]));
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM critcode WHERE no_critmod = @p0", NoCrit)));

                // Le même code pour un autre modèle est refusé (code déjà pris : 10 + 3).
                MetierModele.CritMod Crit2;
                MetierModele M2 = Modele(Ctx, NoGrille, out Crit2);
                M2.AddGencod(Ctx).AddGencod(Crit2, M2.GetTaille(Tailles[0]), Ean);
                Assert.Contains(13, M2.ListCheckData(Ctx));
            }
        }

        [Fact]
        public void BarcodeWithoutCodeGetsTheNextEanOfTheDefaultMask()
        {
            long NoGrille;
            long NoTaille = Grille(out NoGrille)[0];
            long NoCrit = Convert.ToInt64(Db.Scalar("INSERT INTO critmod (no_critmod) SELECT COALESCE(MAX(no_critmod), 0) + 1 FROM critmod RETURNING no_critmod"));
            string[] Codes = new string[2];
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
                for (int i = 0; i < 2; i++)
                {
                    MagicNumber Magic = MagicNumber.CreateMagic();
                    Instructions L = new Instructions();
                    L.Add(new InstGencodMagic(new Fields { new Field("type", (int)global::RepCommon.TTypeDeCode.edStock), new Field("code", ""), new MagicField("no_code", "", Magic) },
                        new MagicField("no_critmod", NoCrit), NoTaille));
                    Codes[i] = (string)Db.Scalar("SELECT code FROM code WHERE no_code = @p0", Convert.ToInt64(Ctx.SendToReplicateur(L).ReturnMagic(Magic)));
                }
            Assert.All(Codes, C => { Assert.StartsWith("200001", C); Assert.True(Ean13Valide(C), C); });
            Assert.Equal(long.Parse(Codes[0].Substring(0, 12)) + 1, long.Parse(Codes[1].Substring(0, 12)));
        }

        [Fact]
        public void ReceptionOfASavedModelCreatesItsArticleAndItsDetail()
        {
            long NoGrille;
            long[] Tailles = Grille(out NoGrille);
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                long NoCrit;
                MetierEntrer R = Reception(Ctx, NoGrille, out NoCrit);
                MetierEntrer.Detail D = R.AddLigne(Ctx, null, NoCrit, null)[0].AddDetail(Ctx, null, Tailles[1]);
                D.Qte = 3;
                D.PA = 10m;
                R.Sauvegarde(Ctx, true);

                object NoArticle = Db.Scalar("SELECT no_article FROM article WHERE no_critmod = @p0 AND no_libtaille = @p1 AND no_magasin = 16385", NoCrit, Tailles[1]);
                Assert.NotNull(NoArticle);
                Assert.Equal(3, Convert.ToInt32(Db.Scalar("SELECT d.qt_liv FROM detmvt AS d JOIN ligmvt AS l USING(no_ligmvt) WHERE l.no_critmod = @p0 AND d.no_article = @p1", NoCrit, NoArticle)));

                // Bon validé (maj 0) : son annulation le marque annulé et enregistre sa copie négative
                long No = Convert.ToInt64(Db.Scalar("SELECT no_entmvt FROM ligmvt WHERE no_critmod = @p0", NoCrit));
                Db.Scalar("UPDATE entmvt SET maj = 0 WHERE no_entmvt = @p0", No);
                MetierEntrer.Annulation(Ctx, "mvt", No);
                Assert.True((bool)Db.Scalar("SELECT annulation FROM entmvt WHERE no_entmvt = @p0", No));
                Assert.Equal(-3, Convert.ToInt32(Db.Scalar("SELECT d.qt_liv FROM detmvt AS d JOIN ligmvt AS l USING(no_ligmvt) WHERE l.no_critmod = @p0 AND d.qt_liv < 0", NoCrit)));
            }
        }

        [Fact]
        public void ClosingCancelledByTheUserIsNotReportedAsDone()
        {
            long NoGrille;
            long[] Tailles = Grille(out NoGrille);
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                long NoCrit;
                MetierEntrer R = Reception(Ctx, NoGrille, out NoCrit);
                R.AddLigne(Ctx, null, NoCrit, null)[0].AddDetail(Ctx, null, Tailles[0]).Qte = 1;
                R.Sauvegarde(Ctx);
                object Maj = Db.Scalar("SELECT maj FROM entmvt WHERE no_entmvt = @p0", R.GetNoEntetes()[0]);

                // L'utilisateur annule pendant la clôture : rien n'est envoyé, la clôture n'est pas dite faite.
                Tt.UserCancel();
                Assert.False(R.Cloture(Ctx));
                Assert.Equal(Maj, Db.Scalar("SELECT maj FROM entmvt WHERE no_entmvt = @p0", R.GetNoEntetes()[0]));
            }
        }

        [Fact]
        public void ReceptionFileOfATerminalIsReadAndClosed()
        {
            long NoGrille;
            long[] Tailles = Grille(out NoGrille);
            string Ean = "31" + DateTime.Now.Ticks.ToString().Substring(8, 10);
            Ean += (char)('0' + Enumerable.Range(0, 10).First(K => Ean13Valide(Ean + K)));
            long NoMarque = Convert.ToInt64(Db.Scalar("INSERT INTO marque (no_marque, code, libelle) SELECT COALESCE(MAX(no_marque), 0) + 1, @p0, 'Marque' FROM marque RETURNING no_marque", Db.Code()));
            long NoFourn = Convert.ToInt64(Db.Scalar("INSERT INTO fournisseur (no_fournisseur, nom) SELECT COALESCE(MAX(no_fournisseur), 0) + 1, 'F' FROM fournisseur RETURNING no_fournisseur"));
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                MetierModele.CritMod Crit;
                MetierModele M = Modele(Ctx, NoGrille, out Crit);
                M.SetModeleMarque(NoMarque);
                Crit.AddArticle(Ctx, 16385, Tailles[0]);
                M.AddGencod(Ctx).AddGencod(Crit, M.GetTaille(Tailles[0]), Ean);
                M.Sauvegarde(Ctx, true);
                long NoCrit = Convert.ToInt64(Db.Scalar("SELECT no_critmod FROM critmod WHERE no_modele = @p0", M.GetModeleNoModele().Value));

                long NoBar = Convert.ToInt64(Db.Scalar("INSERT INTO entrecbar (no_entrecbar, no_magasin, libelle, date) SELECT COALESCE(MAX(no_entrecbar), 0) + 1, 16385, 'Terminal', now() FROM entrecbar RETURNING no_entrecbar"));
                long NoCode = Convert.ToInt64(Db.Scalar("INSERT INTO reccode (no_reccode, no_entrecbar, code, qte_d, pa, pv) SELECT COALESCE(MAX(no_reccode), 0) + 1, @p0, @p1, 2, 5, 20 FROM reccode RETURNING no_reccode", NoBar, Ean));
                MetierEntrer.MAJBar("rec", Ctx, NoBar, false, new System.Collections.Generic.Dictionary<string, string> { { NoMarque.ToString(), NoFourn.ToString() } });

                // MAJBar never calls TraitementLigne.TraiterLigne, which books the lines: the file is read and closed.
                Assert.Equal("2 1", Db.Scalar("SELECT maj || ' ' || quarantaine FROM entrecbar WHERE no_entrecbar = @p0", NoBar));
            }
        }
    }
}
