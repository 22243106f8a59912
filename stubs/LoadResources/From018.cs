// Additions for 018 to the replacement of the product's LoadResources library (not in this repository): a duration written roughly.
using System;

namespace LoadResources
{
    public static partial class LoadPack
    {
        /// <summary>Nom de l'éditeur montré à l'utilisateur : celui du produit.</summary>
        public static string PublisherName { get { return ProductName; } }

        /// <summary>Durée approchée : "2 j 3 h", "1 h 30", "12 min", "40 s".</summary>
        public static string FormatApproxDuration(TimeSpan Duree)
        {
            if (Duree.TotalDays >= 1) return StringFormat("{0} j {1} h", (int)Duree.TotalDays, Duree.Hours);
            if (Duree.TotalHours >= 1) return StringFormat("{0} h {1:00}", (int)Duree.TotalHours, Duree.Minutes);
            if (Duree.TotalMinutes >= 1) return StringFormat("{0} min", (int)Duree.TotalMinutes);
            return StringFormat("{0} s", (int)Duree.TotalSeconds);
        }
    }
}
