// Additions for 020_norteRo (cron tasks, stock alerts) to the replacement of the product's piu_Systeme library (not in this repository).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using RepGestionBase;

namespace piu_Systeme.Utilitaire
{
    /// <summary>Options d'exécution d'une tâche planifiée.</summary>
    [Flags]
    public enum CronTabOptions { None = 0, Progress = 1, DontWriteLastExecution = 2, DoMagicEmptyObject = 4, CronTabDefault_RunOnce = 8 }

    public abstract partial class CronTache
    {
        public CronTabOptions Flags;
        /// <summary>Précédente exécution de la tâche (1950 si elle n'a jamais tourné).</summary>
        public DateTime LastExecution = new DateTime(1950, 1, 1);
        /// <summary>Profil sous lequel la tâche tourne.</summary>
        public string NoProfil = "";

        /// <summary>Ligne de crontab que le service exécute (0 : tâche lancée sans ligne, par cronlaunch).</summary>
        public long NoCronTab;

        /// <summary>Profil et précédente exécution (celle de la ligne exécutée ; sans ligne, la dernière des lignes de cette tâche) lus dans le contexte du service.</summary>
        private void _LireExecution(ContexteReplicateur ctx)
        {
            NoProfil = ctx.UserParams.No_Profil;
            using (IDbCommand Cmd = ctx.SqlConnection.CreateCommand())
            {
                Cmd.CommandText = NoCronTab != 0 ? "SELECT lastexecution FROM crontab WHERE no_crontab = @t"
                    : "SELECT max(lastexecution) FROM crontab WHERE quarantaine = 0 AND split_part(operation, ',', 1) = @t";
                IDbDataParameter P = Cmd.CreateParameter();
                P.ParameterName = "t";
                P.Value = NoCronTab != 0 ? (object)NoCronTab : GetType().FullName;
                Cmd.Parameters.Add(P);
                object L = Cmd.ExecuteScalar();
                if (L is DateTime) LastExecution = (DateTime)L;
            }
        }
    }
}

namespace piu_Systeme.IMail
{
    /// <summary>Listes de diffusion du système auxquelles les utilisateurs s'abonnent.</summary>
    public enum TypeInfoSyst
    {
        [Description("Débits de stock")] debit_Stock = 1,
        [Description("Magasin")] MAGASIN = 2,
    }

    /// <summary>Message d'information du système, envoyé aux abonnés d'une liste (par ralrifen_Systeme.IMail.UMessage).</summary>
    public partial class MetierMsg : ralrifen_Systeme.IMail.UMessage
    {
        public readonly string Expediteur;

        public MetierMsg(string Expediteur, string Sujet)
        {
            this.Expediteur = Expediteur;
            Subject = Sujet;
        }

        public void Append(string Texte) { BigBody += Texte; }

        public void AppendLine(string Texte) { BigBody += Texte + "\r\n"; }

        /// <summary>Envoie le message à la liste (de ce magasin s'il est donné).</summary>
        public void SystemSend(ContexteMetier Contexte, TypeInfoSyst Liste, string No_Magasin = null)
        {
            AddRecipient("imsg://" + Liste + (No_Magasin == null ? "" : "/" + No_Magasin));
            Send(Contexte);
        }
    }
}

namespace NpgsqlTypes
{
    /// <summary>Replaces the date type of older Npgsql versions that Npgsql 8 no longer has: only its epoch, written as a SQL date.</summary>
    public partial struct NpgsqlDate
    {
        public static readonly NpgsqlDate Epoch = new NpgsqlDate();
        public override string ToString() { return "1970-01-01"; }
    }
}
