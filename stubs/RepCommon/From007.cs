// Additions for 007_iCatalog (and the order-number formatters of 003, 012, 021) to the replacement of the product's RepCommon library (not in this repository).
using System.ComponentModel;

namespace RepCommon
{
    /// <summary>Sorte d'une commande client (si_entcdecli.typecommande) : commande internet, réservation en magasin, commande, devis, vente.</summary>
    public enum TypeCdeClient
    {
        [Description("Commande internet")] TP_Client = 0, [Description("Commande internet")] Internet = TP_Client, [Description("Commande internet")] CdeInternet = TP_Client,
        [Description("Réservation")] Reservation = 1,
        [Description("Commande client")] CommandeClient = 2,
        [Description("Devis")] Devis = 3,
        [Description("Vente")] Vente = 4
    }

    /// <summary>Statut de prix d'une ligne vendue ou commandée (detvte.statutvte, si_detcdecli.statutvte).</summary>
    public enum StatutVte
    {
        [Description("Normal")] Normal = 0, aucun = Normal,
        [Description("Soldé")] Solde = 1,
        [Description("Promotion")] Promo = 2,
        [Description("Régularisation")] Regularisation = 3
    }
}

namespace RepCommon
{
    /// <summary>Attribut des commandes d'une fenêtre (007 l'importe sous ce nom ; aucune de ses fenêtres ne le pose).</summary>
    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Class, AllowMultiple = true)]
    public partial class AvCommandAttribute : System.Attribute { }
}
