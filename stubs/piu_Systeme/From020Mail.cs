// Additions for 020_norteRo (mailing, SMS, Fidelisa, stock alerts) to the replacement of the product's piu_Systeme library (not in this repository). SendSMS and FidelisaApi are plain stand-ins for other companies' web services: nothing is sent unless a setting (SMSHost, FidelisaHost) names a host.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using RepGestionBase;
using ralrifen_Systeme.Utilitaire;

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

        /// <summary>Profil et précédente exécution (ligne crontab de cette tâche) lus dans le contexte du service.</summary>
        private void _LireExecution(ContexteReplicateur ctx)
        {
            NoProfil = ctx.UserParams.No_Profil;
            using (IDbCommand Cmd = ctx.SqlConnection.CreateCommand())
            {
                Cmd.CommandText = "SELECT max(lastexecution) FROM crontab WHERE quarantaine = 0 AND split_part(operation, ',', 1) = @t";
                IDbDataParameter P = Cmd.CreateParameter();
                P.ParameterName = "t";
                P.Value = GetType().FullName;
                Cmd.Parameters.Add(P);
                object L = Cmd.ExecuteScalar();
                if (L is DateTime) LastExecution = (DateTime)L;
            }
        }
    }

    /// <summary>Fidelisa pour les tâches de GestionStock : le même client que celui de ralrifen_Systeme.</summary>
    public partial class FidelisaApi : ralrifen_Systeme.Utilitaire.FidelisaApi
    {
        /// <summary>reset : le client repart de zéro (aucun état gardé ici).</summary>
        public FidelisaApi(ContexteMetier Contexte, bool reset) : base(Contexte, reset) { }
    }

    /// <summary>Envoi de SMS par un service web : travaux d'envoi (destinataires en CSV), planification, historique, retours.</summary>
    public partial class SendSMS
    {
        public enum StatutTravail { EnAttente, Planifie, EnCours, Termine, Annule, Erreur }
        public enum CodeDeRetour { Aucun, TelInvalide, CreationNegative }

        /// <summary>Travail d'envoi chez le service.</summary>
        public partial class Travail
        {
            public int id_travail;
            public StatutTravail statut;
            public string libelle = "";
            public int Nb_Membre;
        }

        /// <summary>Numéro refusé par le service, avec la raison.</summary>
        public partial class AdresseInvalide
        {
            public string Tel = "";
            public CodeDeRetour CodeDeRetour;
        }

        private readonly string _Host;

        public SendSMS(ContexteMetier Contexte) { _Host = Contexte.UserParams.GetString("SMSHost"); }

        private T _Call<T>(string Methode, string Chemin, object Corps = null) { return ServiceJson.Call<T>(_Host, Methode, Chemin, Corps); }

        /// <summary>Crédit de SMS restant (0 sans service).</summary>
        public int GetSoldeSMS(ContexteMetier Contexte) { return string.IsNullOrEmpty(_Host) ? 0 : _Call<int>("GET", "solde"); }

        /// <summary>Crée le travail d'envoi : Destinataires est le CSV (ligne d'en-tête "Portable;...", puis un numéro et ses champs par ligne).</summary>
        public Travail SetEnvoiPublicPostage(ContexteMetier Contexte, string Libelle, string Corps, StringBuilder Destinataires, bool EnvoiAuto)
        {
            return _Call<Travail>("POST", "travaux", new { libelle = Libelle, corps = Corps, destinataires = Destinataires.ToString(), envoi_auto = EnvoiAuto });
        }

        public Travail SetPlanifierEnvoi(ContexteMetier Contexte, int id_travail) { return _Call<Travail>("POST", "travaux/" + id_travail + "/planifier"); }

        public Travail SetAnnulerEnvoi(ContexteMetier Contexte, int id_travail) { return _Call<Travail>("POST", "travaux/" + id_travail + "/annuler"); }

        /// <summary>Travaux créés entre ces dates (aucun sans service).</summary>
        public List<Travail> GetObtenirHistorique(ContexteMetier Contexte, DateTime Debut, DateTime Fin)
        {
            return string.IsNullOrEmpty(_Host) ? new List<Travail>() : _Call<List<Travail>>("GET", "travaux?debut=" + Uri.EscapeDataString(Debut.ToString("s")) + "&fin=" + Uri.EscapeDataString(Fin.ToString("s")));
        }

        /// <summary>Ajoute à Adresses les numéros refusés du travail.</summary>
        public void GetAdressesInvalidesSMS(ContexteMetier Contexte, int id_travail, List<AdresseInvalide> Adresses)
        {
            if (!string.IsNullOrEmpty(_Host)) Adresses.AddRange(_Call<List<AdresseInvalide>>("GET", "travaux/" + id_travail + "/invalides"));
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
