using System.Collections.Generic;
using global::norteRo.Metier.Client;
using global::norteRo.Utilitaire;
using global::piu_Systeme.Utilitaire;
using global::RepGestionBase;
using global::TemplateObjet;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.norteRo
{
    /// <summary>Jobs of 020's mailing: the automatic SMS task and its options, the selection of the mailing's members, the Fidelisa task.</summary>
    public class MailJobs
    {
        [Fact]
        public void SmsTaskRunsWithItsSavedOptionsUnderTheServiceProfile()
        {
            SMSAutoOptions Options = new SMSAutoOptions { GenererMailing = true };
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(new ProgressTraitment(logger.ULog.AppLog), new ReplicationDaemon(Db.Pool), "16385"))
            {
                TacheCronSMSAuto Tache = new TacheCronSMSAuto();
                CronTache.CronTacheRunOutArgs R = Tache.Lancer(Ctx, Options.ToXml());
                Assert.False(R.IsError);
                Assert.Equal("16385", Tache.NoProfil);
                Assert.True((Tache.Flags & CronTabOptions.Progress) != 0);
            }
        }

        [Fact]
        public void FidelisaTaskIsRefusedByAServiceThatIsNotTheHeadReplicator()
        {
            using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(new ProgressTraitment(logger.ULog.AppLog), new ReplicationDaemon(Db.Pool), "16385"))
                Assert.Equal("Ce réplicateur n'est pas un TLR", Assert.Throws<System.Exception>(() => new global::torbeZo.TacheFidelisa().Lancer(Ctx, "")).Message);
        }

        [Fact]
        public void SmsOptionsCheckFailsOnVoucherAndSelectionErrorsUnlessEachIsForced()
        {
            SMSAutoOptions Options = new SMSAutoOptions();
            Options.MailingParams.Bons = new MetierMailing.InfoBon { GenerationBon = true, NoMonnaies = null };
            List<int> Erreurs = new List<int>();
            Assert.False(Options.CheckData(null, (s, e) => Erreurs.Add(e.Erreur)));
            Assert.Equal(new List<int> { 3, 4, 5 }, Erreurs);
            Assert.False(Options.CheckData(null, (s, e) => e.ForceValidation = e.Erreur != 5));
            Assert.True(Options.CheckData(null, (s, e) => e.ForceValidation = true));
            Options.MailingParams.AllClient = true;
            Options.MailingParams.Bons.NoMonnaies = 16384;
            Options.MailingParams.Bons.Montant = 10;
            Assert.True(Options.CheckData(null, (s, e) => Erreurs.Add(-1)));
            Assert.DoesNotContain(-1, Erreurs);
        }

        [Fact]
        public void WithoutFiltersTheMailingSelectsEveryoneOnlyWhenAllCustomersAreAsked()
        {
            MetierMailing.MailingParams P = new MetierMailing.MailingParams();
            Assert.Equal("false", P.GetWhere(null));
            P.AllClient = true;
            Assert.Equal("m.quarantaine = 0 AND (m.flag & 1) = 0", P.GetWhere(null));
            P.ExludeClient = false;
            Assert.Equal("m.quarantaine = 0", P.GetWhere(null));
        }
    }
}
