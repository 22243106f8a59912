/*
 * Runs the replication engine in process against the test PostgreSQL database and checks what it
 * writes. Send packs instructions into one list and sends them through a disposable replicator
 * context built from the daemon's environment; each call is one operation. The tests then read the
 * tables back through Db.Scalar on a separate connection. They cover magic numbers resolved within
 * one list, rollback of a whole operation, refused instructions, nested transactions and
 * publishing a criterion to a site.
 */
using System;
using global::RepCommon;
using global::RepGestionBase;
using global::RepGestionBase.Replication;
using global::TemplateObjet;
using Xunit;

namespace Tests.RepGestionBase
{
    public class EngineTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own daemon on the
        /// shared pool.
        /// </summary>
        private readonly ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);
        private readonly ProgressTraitment Tt = new ProgressTraitment(logger.ULog.AppLog);

        private NoReturns Send(params Instruction[] Instrs)
        {
            Instructions L = new Instructions();
            L.Add(Instrs);
            // The context is disposed right after the list is sent.
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
                return Ctx.SendToReplicateur(L);
        }

        /// <summary>Opérations numérotées (op_id, oa) dont les instructions contiennent le texte (et le second, s'il est donné).</summary>
        private static long NbOperations(string Texte, string Texte2 = "") { return Convert.ToInt64(Db.Scalar("SELECT count(*) FROM operations WHERE op_id IS NOT NULL AND oa IS NOT NULL AND strpos(instruction, @p0) > 0 AND strpos(instruction, @p1) > 0", Texte, Texte2)); }

        [Fact]
        public void InstructionListIsStoredAndApplied()
        {
            string CodeA = Db.Code(), CodeB = Db.Code();
            // The magic number stands for a key that does not exist yet; the insert and the update
            // in the same list both refer to it.
            MagicNumber M = MagicNumber.CreateMagic();
            NoReturns R = Send(
                new InsInsertMagic("marque", new Field[] { new MagicField("no_marque", "", M), new Field("code", CodeA), new Field("libelle", "A") }),
                new InstructionUpdate("marque", new Field[] { new Field("libelle", "A modifiée") }, M),
                new InstructionInsert("marque", new Field[] { new Field("code", CodeB), new Field("libelle", "B") }));

            // ReturnMagic gives the number the insert really received, as a string.
            string NoA = R.ReturnMagic(M);
            Assert.Equal("A modifiée", Db.Scalar("SELECT libelle FROM marque WHERE no_marque = @p0", Convert.ToInt64(NoA)));
            // 16383 is 2^14−1, so this keeps the low 14 bits of the number; they must equal 1.
            Assert.Equal(1L, Convert.ToInt64(NoA) & 16383);
            string NoB = Convert.ToString(Db.Scalar("SELECT no_marque FROM marque WHERE code = @p0", CodeB));

            // Quarantine is set by the row's number alone, and the row's quarantaine column
            // becomes 1.
            Send(new InstructionQuarantaine("marque", NoB, TypeQuarantaine.Quarantaine));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT quarantaine FROM marque WHERE no_marque = @p0", Convert.ToInt64(NoB))));
            // Le service d'un site est le réplicateur de tête, sans enfant : l'opération appliquée est gardée, numérotée, sans ses instructions.
            ulong Op = OpIdUtils.Make(Daemon.Environment.NUR, Daemon.LocalReplicationMap[RepCommon.Constantes.RepPriorities.mid, Daemon.Environment.NUR]);
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT opsize FROM operations WHERE op_id = @p0 AND oa IS NOT NULL AND instruction = ''", (long)Op)));
        }

        [Fact]
        public void FailingInstructionRollsBackTheWholeOperation()
        {
            string Code = Db.Code();
            // The insert is valid, but the update targets a number that does not exist, so the
            // whole list throws.
            Assert.Throws<logger.UEG_Exception>(() => Send(
                new InstructionInsert("marque", new Field[] { new Field("code", Code), new Field("libelle", "X") }),
                new InstructionUpdate("marque", new Field[] { new Field("libelle", "Y") }, "999999999")));
            // Neither the inserted row nor any stored operation that mentions its code remains, so
            // the insert was undone as well.
            Assert.Null(Db.Scalar("SELECT no_marque FROM marque WHERE code = @p0", Code));
            Assert.Equal(0, NbOperations(Code));
        }

        [Fact]
        public void UpdateOfAnUnknownMagicNumberIsRefused()
        {
            // A magic number never bound by an insert in the same list is refused with
            // REP_MagicError.
            logger.UEG_Exception E = Assert.Throws<logger.UEG_Exception>(() => Send(new InstructionUpdate("marque", new Field[] { new Field("libelle", "Z") }, MagicNumber.CreateMagic())));
            Assert.Equal(logger.UEG_Errors.REP_MagicError, E.Code);
        }

        [Fact]
        public void StoreCountCheckRefusesAStoreWithoutLicence()
        {
            // Adding a store beyond what the licence allows fails with
            // LicenceNombreValueSupDepasse, and no row is written.
            logger.UEG_Exception E = Assert.Throws<logger.UEG_Exception>(() => Send(new InstInsertMagasin(new Field[] { new Field("code_magasin", 7), new Field("nom", "Sans licence") })));
            Assert.Equal((int)eRepGestionBase.LicenceNombreValueSupDepasse, E.ErrorCode);
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM magasin WHERE nom = @p0", "Sans licence")));
        }

        [Fact]
        public void TransactionAppliesOnlyAtTheOutermostCommit()
        {
            string Code = Db.Code();
            Instructions L = new Instructions();
            L.Add(new InstructionInsert("marque", new Field[] { new Field("code", Code), new Field("libelle", "T") }));
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                // Two nested Transaction calls need two Commit calls.
                Ctx.Transaction();
                Ctx.Transaction();
                Ctx.SendToReplicateur(L);
                Ctx.Commit();
                // After the inner Commit the row is still absent; only the outer Commit applies
                // it.
                Assert.Null(Db.Scalar("SELECT no_marque FROM marque WHERE code = @p0", Code));
                Ctx.Commit();
            }
            Assert.NotNull(Db.Scalar("SELECT no_marque FROM marque WHERE code = @p0", Code));

            string Annule = Db.Code();
            L = new Instructions();
            L.Add(new InstructionInsert("marque", new Field[] { new Field("code", Annule), new Field("libelle", "R") }));
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon.CreateEnvironment()))
            {
                Ctx.Transaction();
                Ctx.SendToReplicateur(L);
                // After RollBack the instructions are dropped, and a Commit with no transaction
                // open throws.
                Ctx.RollBack();
                Assert.Throws<logger.UEG_Exception>(() => Ctx.Commit());
            }
            Assert.Null(Db.Scalar("SELECT no_marque FROM marque WHERE code = @p0", Annule));
        }

        [Fact]
        public void CriterionPublishedToASite_ItsModelWithoutFamilyNorCategories()
        {
            // 16384 × 1000 plus a random part from 1 to 2^30−1, so rows left by earlier runs are
            // unlikely to collide. The same number is used as the key of the site, the model and
            // the criterion.
            long n = 16384L * 1000 + new Random().Next(1, 1 << 30);
            Db.Scalar("INSERT INTO si_site (no_si_site, libelle, site_type, no_magasin) VALUES (@p0, 'Site', 1, 16385)", n);
            Db.Scalar("INSERT INTO modele (no_modele, code_modele, libelle) VALUES (@p0, 'P' || @p0, 'Jupe')", n);
            Db.Scalar("INSERT INTO critmod (no_critmod, no_modele, libelle) VALUES (@p0, @p0, 'Bleu')", n);
            InstPublishCritmod I = new InstPublishCritmod("si_critmod", new Field[] { new Field("published", 1), new Field("no_si_site", n), new Field("no_critmod", n) });
            // The publish instruction is sent with type Dis.
            I.TypeInstruction = TypeInstruction.Dis;
            Send(I);
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM si_critmod WHERE no_si_site = @p0 AND no_critmod = @p0 AND published = 1", n)));
            // Publishing the criterion also adds its model to the site.
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM si_modele WHERE no_si_site = @p0 AND no_modele = @p0", n)));
        }
    }
}
