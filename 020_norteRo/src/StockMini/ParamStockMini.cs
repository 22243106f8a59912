/*
 * Enumerations for minimum-stock settings: the replenishment priority calculation mode, the
 * sales-versus-stock alert type, and how a priority is obtained. Each enum has alias members that
 * share values with its primary members.
 */
using System.ComponentModel;
using RepGestionBase;
using TemplateObjet.ParamsControl;

namespace norteRo.StockMini
{
    public enum ModeCalculPrioReappro
    {
        //! ModeCalculPrioReappro contient des EnumDescription
        [Description("Proportion des ventes de l'article par magasin puis par marque")]
        VentesSurLivr,
        VenteMouvement = VentesSurLivr
    }

    public enum TypeAlerte
    {
        //! TypeAlerte contient des EnumDescription
        [Description("Atteindre un % de ventes par rapport au stock")]
        PourcentVentesStock,
        //! TypeAlerte contient des EnumDescription
        [Description("Ne pas atteindre un % de ventes par rapport au stock")]
        PourcentNonVentesStock,
        ReleveVente = PourcentVentesStock,
        ReleveStock = PourcentNonVentesStock
    }

    public enum TypePrio
    {
        SavedPrio, AutoPrio, ForcedPrio,
        /// <summary>
        /// Aliases: Definie equals SavedPrio, Calculer equals AutoPrio, Manuel equals ForcedPrio.
        /// </summary>
        Definie = SavedPrio, Calculer = AutoPrio, Manuel = ForcedPrio
    }
}
