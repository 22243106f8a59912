using System;

namespace StockIdeal.Reapprovisionnement
{
    /// <summary>Type de réapprovisionnement (ManageReappro.MethReappro) : les deux à la fois cumule transferts et commandes.</summary>
    [Flags]
    public enum TypeReappro
    {
        Commande = 1,
        Transfert = 2,
        TransferCommande = Commande | Transfert
    }

    /// <summary>Priorité des magasins (norteRo.StockMini.TypePrio).</summary>
    public enum TypePriorite
    {
        Calculer,
        Manuel,
        Definie
    }

    /// <summary>Méthode de calcul des stocks d'alerte.</summary>
    public enum TypeGestion
    {
        CalStockmini,
        FixStockmini,
        LissageDeStock,
        Vente
    }
}
