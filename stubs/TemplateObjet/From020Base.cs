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
        /// <summary>
        /// Montant arrondi selon la dernière borne dont BorneInferieur ne dépasse pas sa valeur absolue : au pas du premier niveau
        /// (PositionVirgule), vers le bas, le haut ou le plus proche (TArrondi), en finissant par FinirPar si Terminer ; le second niveau
        /// s'applique ensuite quand les deux finissent (Terminer). Enfin à TailleDecimal décimales.
        /// </summary>
        public decimal Round(decimal Montant, int TailleDecimal)
        {
            BorneArrondi B = null;
            foreach (BorneArrondi b in BorneArrondis)
                if (b.BorneInferieur <= Math.Abs(Montant) && (B == null || b.BorneInferieur >= B.BorneInferieur)) B = b;
            decimal R = Montant;
            for (int i = 0; B != null && i < B.ArrondireAs.Count && (i == 0 || (B.ArrondireAs[i - 1].Terminer && B.ArrondireAs[i].Terminer)); i++)
            {
                ArrondireA A = B.ArrondireAs[i];
                if (A.PositionVirgule <= 0) continue;
                decimal Fin = A.Terminer ? A.FinirPar : 0M, Pas = (R - Fin) / A.PositionVirgule;
                Pas = B.TArrondi == BorneArrondi.TypeArrondi.Inferieur ? Math.Floor(Pas) : B.TArrondi == BorneArrondi.TypeArrondi.Superieur ? Math.Ceiling(Pas) : Math.Round(Pas, MidpointRounding.AwayFromZero);
                R = Fin + Pas * A.PositionVirgule;
            }
            return Math.Round(R, TailleDecimal, MidpointRounding.AwayFromZero);
        }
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
