// Additions for 020_norteRo (cron task reports) to the replacement of the replication service this repository does not hold: the service's SMTP settings, and a task's report mailed to the profile it runs under.
using System;
using System.Data;
using LoadResources;
using piu_Systeme.Utilitaire;
using ralrifen_Systeme.IMail;
using RepGestionBase;

namespace RepDaemon
{
    public partial class RepConfig
    {
        /// <summary>Réglages du réplicateur que ses contextes lisent : magasin, serveur SMTP des messages (SmtpHost, SmtpPort, SmtpUser l'expéditeur).</summary>
        public ReplicationConfig.RemoteConfig RemoteConfiguration = new ReplicationConfig.RemoteConfig();
    }

    public partial class RepDaemon
    {
        /// <summary>Le message de la tâche (son compte rendu) envoyé par courrier à l'adresse du profil sous lequel elle a tourné (profil.email), s'il en a une.</summary>
        private void _EnvoyerCompteRendu(ContexteReplicateur ctx, string libelle, string noProfil, CronTache.CronTacheRunOutArgs r)
        {
            if (string.IsNullOrEmpty(r.Message) || noProfil == null) return;
            string mail;
            using (IDbCommand cmd = RepGestionBase.Replication.Instruction._Command(ctx.SqlConnection, "SELECT email FROM profil WHERE no_profil = @p0", Convert.ToInt64(noProfil)))
                mail = Convert.ToString(cmd.ExecuteScalar()).Trim();
            if (mail == "") return;
            UMessage m = new UMessage { Subject = LoadPack.StringFormat("{0} : {1}{2}", LoadPack.ProductName, libelle, r.IsError ? LoadPack.Translate(" (en erreur)") : ""), BigBody = r.Message };
            m.SmallBody = UMessage.ConvertHtmlMsg(r.Message);
            m.AddRecipient(mail);
            try { m.Send(ctx); }
            catch (Exception e) { Logs.Error(e, "Compte rendu de la tâche planifiée {0} non envoyé à {1}", libelle, mail); }
        }
    }
}
