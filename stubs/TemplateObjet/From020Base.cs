// Additions for 020_norteRo (vouchers, invoices) to the replacement of the product's TemplateObjet library (not in this repository).
using System;
using System.Collections.Generic;
using TemplateObjet.ParamsControl.TypeParametre;

namespace TemplateObjet.ParamsControl
{
    public partial class ParamsComportement
    {
        /// <summary>Numéro du format des factures (suffixe du nom de leur modèle).</summary>
        public string NumFormatFacture = "1";
        /// <summary>Réglages de la vente (bons).</summary>
        public OptionsVente OptionVente = new OptionsVente();
    }
}

namespace TemplateObjet.ParamsControl.TypeParametre
{
    public partial class OptionsBon
    {
        /// <summary>Nombre de jours de validité du bon (0 : pas de date de validité).</summary>
        public int NombreJours;
    }

    /// <summary>Réglages de la vente : les réglages de chaque sorte de bon.</summary>
    public partial class OptionsVente
    {
        public Dictionary<TType_Bon, OptionsBon> Bons = new Dictionary<TType_Bon, OptionsBon>();

        /// <summary>Réglages de la sorte de bon (réglages par défaut si elle n'en a pas).</summary>
        public OptionsBon SelectParamBon(TType_Bon Type)
        {
            OptionsBon Options;
            return Bons.TryGetValue(Type, out Options) ? Options : new OptionsBon();
        }
    }

    public partial class Arrondi
    {
        /// <summary>Montant arrondi à TailleDecimal décimales.</summary>
        public decimal Round(decimal Montant, int TailleDecimal) { return Math.Round(Montant, TailleDecimal, MidpointRounding.AwayFromZero); }
    }
}

namespace TemplateObjet.API
{
    public static partial class DateExtension
    {
        /// <summary>Premier jour du mois de la date (à 0 h).</summary>
        public static DateTime FirstDayOfMonth(this DateTime Date) { return new DateTime(Date.Year, Date.Month, 1); }

        /// <summary>Dernière date avant Date (à la même heure) qui tombe un jour Jour.</summary>
        public static DateTime GetPrevDateForDay(this DateTime Date, DayOfWeek Jour)
        {
            DateTime D = Date.AddDays(-1);
            while (D.DayOfWeek != Jour) D = D.AddDays(-1);
            return D;
        }
    }
}
