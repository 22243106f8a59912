// Replaces part of the product's RepCommon library (not in this repository): measure conversions that 020_norteRo's movements use.
using System;
using System.Globalization;

namespace RepCommon
{
    public partial class ConvertionMetrique
    {
        /// <summary>Quantité d'articles de la taille de vente ramenée en articles de la taille d'achat (tailles en millièmes de l'unité).</summary>
        public static decimal Convert(int Valeur, int TailleEnVente, int TailleEnAchat)
        {
            return TailleEnAchat == 0 ? Valeur : (decimal)Valeur * TailleEnVente / TailleEnAchat;
        }

        /// <summary>Texte d'une quantité d'articles de la taille Metrique : sa mesure et son symbole (la quantité seule sans unité).</summary>
        public static string AfficheQte(SystemeMetrique Systeme, decimal Qte, int Metrique)
        {
            if (Systeme == SystemeMetrique.None) return Qte.ToString("0.###", CultureInfo.InvariantCulture);
            return ConvertionMetrique.Qte(Systeme, Qte, Metrique) + " " + SymboleMetrique(Systeme);
        }

        /// <summary>Nombre d'articles de vente dans un article d'achat (1 sans unité).</summary>
        public static int FacteurQte(SystemeMetrique Systeme, int TailleEnAchat, int TailleEnVente)
        {
            return Systeme == SystemeMetrique.None || TailleEnVente <= 0 ? 1 : Math.Max(1, TailleEnAchat / TailleEnVente);
        }

        /// <summary>Nombre d'articles de vente dans une unité (le prix est donné à l'unité ; 1 sans unité).</summary>
        public static int FacteurPv(SystemeMetrique Systeme, int TailleEnAchat, int TailleEnVente)
        {
            return Systeme == SystemeMetrique.None || TailleEnVente <= 0 ? 1 : Math.Max(1, 1000 / TailleEnVente);
        }
    }
}
