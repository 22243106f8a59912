// Plain stand-in for the product's piu_Ventes library (not in this repository): the cash drawers' open sales days, cut from and given back to the service with the link.
using System.Collections.Generic;

namespace piu_Ventes
{
    /// <summary>Débit (caisse) ouvert d'une journée de vente ; Connecte : il travaille avec le service.</summary>
    public partial class MetierDebit
    {
        public bool Connecte = true;
    }

    /// <summary>Journée de vente (celle d'une ligne de vente) ; journées ouvertes sur le poste.</summary>
    public partial class MetierJourneeVente
    {
        /// <summary>Ligne de vente par laquelle la journée a été chargée.</summary>
        public long No_LigVte;

        /// <summary>La journée de vente de la ligne No_LigVte (la vente elle-même est saisie par le module de ventes, hors de ce dépôt).</summary>
        public static MetierJourneeVente LoadLigVte(RepGestionBase.ContexteMetier Contexte, long No_LigVte, bool Verrou, bool Complet)
        {
            return new MetierJourneeVente { No_LigVte = No_LigVte };
        }

        public static readonly List<MetierDebit> DebitsOuverts = new List<MetierDebit>();

        /// <summary>Avant la déconnexion du service : chaque débit ouvert travaille hors liaison.</summary>
        public static void DeconnexteDebitAll()
        {
            lock (DebitsOuverts) foreach (MetierDebit d in DebitsOuverts) d.Connecte = false;
        }

        /// <summary>Après la connexion : les débits ouverts retrouvent le service.</summary>
        public static void ReConnexteDebitAll()
        {
            lock (DebitsOuverts) foreach (MetierDebit d in DebitsOuverts) d.Connecte = true;
        }
    }
}
