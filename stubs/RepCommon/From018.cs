// Additions for 018 to the replacement of the product's RepCommon library (not in this repository): the actions asked of a replication service, the companion app's settings.
using System;
using System.ComponentModel;

namespace RepCommon.Constantes
{
    /// <summary>Actions et états d'un service de réplication (colonne rep_replicateur.action, bits).</summary>
    [Flags]
    public enum RepActions
    {
        None = 0,
        [Description("Réinitialisation")] Reset = 1,
        [Description("Redémarrage")] Restart = 2,
        [Description("Bloqué")] Stop = 4,
        [Description("Resynchronisation demandée")] Resynchro = 8,
        [Description("Réparation de la réplication")] ResyncAll = 16,
        [Description("Etat envoyé")] StateReady = 32,
        [Description("Etat partiel envoyé")] StateReadyPartiel = 64,
        [Description("En attente de synchronisation")] WaitForSynchro = 128,
        [Description("Bloqué par le superviseur")] StateBlocked = 256,
    }
}

namespace RepCommon.ConfigApp
{
    /// <summary>Options de l'application Compagnon : le filtre XML des magasins qu'elle montre.</summary>
    [Serializable]
    public partial class CompanionConfig : TemplateObjet.SerializableXml<CompanionConfig>
    {
        public string MagasinXMLFilter = "";
    }
}
