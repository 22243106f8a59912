// Plain stand-in for the product's EditionsSpec report library (not in this repository): the general history report, built without rendering.
using System;
using System.ComponentModel;
using LienSGBDM.Impressions;

namespace EditionsSpec.Historiques
{
    /// <summary>Historiques repris dans l'état.</summary>
    public enum HistoriqueParChoix
    {
        [Description("Tous les historiques")]
        TousLesHistoriques = 0,
    }

    /// <summary>État des historiques généraux : NbMois mois jusqu'à DateReference, filtrés par Filter.</summary>
    public partial class HistoriquePar : VReport.VReport
    {
        public readonly PrintEnvironment Environnement;
        public readonly DateTime DateReference;
        public readonly HistoriqueParChoix Choix;
        public readonly int NbMois;
        public Filters.FilterComponent Filter;

        public HistoriquePar(PrintEnvironment Environnement, DateTime DateReference, HistoriqueParChoix Choix, int NbMois)
        {
            this.Environnement = Environnement;
            this.DateReference = DateReference;
            this.Choix = Choix;
            this.NbMois = NbMois;
        }

        /// <summary>Requête des articles sur laquelle portent les filtres de l'état.</summary>
        public static string GetQueryForFilter() { return "SELECT * FROM modele"; }
    }
}
