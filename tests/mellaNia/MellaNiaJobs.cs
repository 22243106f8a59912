using System;
using System.IO;
using global::mellaNia.Common;
using global::mellaNia.Importateur;
using global::mellaNia.Utilitaire;
using global::RepGestionBase;
using global::TemplateObjet;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.mellaNia
{
    public class MellaNiaJobs
    {
        private readonly ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);
        private readonly ProgressTraitment Tt = new ProgressTraitment(logger.ULog.AppLog);

        [Fact]
        public void CategoryFileIsImportedThroughTheEngineOncePerSupplierCode()
        {
            string C = Db.Code();
            long NoRef = 1000 + new Random().Next(1000000);
            OptionImp Options = new OptionImp();
            Options[TImp.Cat2].Champs.Add(new InfoChamp { Nom = "Code_Fournisseur", Colonne = 0 });
            Options[TImp.Cat2].Champs.Add(new InfoChamp { Nom = "Code_Rensaren", Colonne = 1 });
            Options[TImp.Cat2].Options.Add(new InfoChamp { Nom = "SautLigne", Valeur = "1" });
            Db.Scalar("INSERT INTO param_referencier (no_param_referencier, libelle, donneexml) VALUES (@p0, @p1, @p2)", NoRef, C, Options.ToXml());
            string Fichier = Path.Combine(Path.GetTempPath(), C + ".csv");
            File.WriteAllLines(Fichier, new[] { "code;libelle", "A" + C + ";Robes " + C, "B" + C + ";\"Jupes " + C + "\"", "A" + C + ";Autre " + C, ";Sans code" });

            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
                for (int Passe = 0; Passe < 2; Passe++)
                {
                    IEReplicateur IE = new IEReplicateur(Tt, Ctx.SqlConnection, Ctx.RepEnvironment, NoRef.ToString());
                    IE.SetLog(logger.ULog.AppLog);
                    new ICategorie2(IE, Ctx.UserParams, IE.OptionImp, NoRef.ToString()).Importer(Fichier, Tt);
                }

            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM categorie2 WHERE libelle = @p0", "Robes " + C)));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM categorie2 WHERE libelle = @p0", "Autre " + C)));
            Assert.Equal("Jupes " + C, Db.Scalar("SELECT c.libelle FROM ref_categorie2 r JOIN categorie2 c USING(no_categorie2) WHERE r.code_categorie2 = @p0 AND r.no_param_referencier = @p1", "B" + C, NoRef));
            Assert.Equal(2L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM controle_fichier WHERE no_param_referencier = @p0", NoRef)));
        }
    }
}
