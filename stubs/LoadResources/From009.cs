// Additions for 009 to the replacement of the product's LoadResources library (not in this repository): a duration as text, the message codes of errors.
using System;

namespace LoadResources
{
    public static partial class LoadPack
    {
        /// <summary>Codes des messages d'erreur.</summary>
        public enum ErrorCodes { GENERAL_BROWSE_RESULT }

        /// <summary>Durée lisible : "3 j 4 h", "4 h 12 min", "12 min".</summary>
        public static string FormatDuration(TimeSpan Duree)
        {
            if (Duree.TotalDays >= 1) return StringFormat("{0} j {1} h", (int)Duree.TotalDays, Duree.Hours);
            if (Duree.TotalHours >= 1) return StringFormat("{0} h {1} min", (int)Duree.TotalHours, Duree.Minutes);
            return StringFormat("{0} min", Math.Max(0, (int)Duree.TotalMinutes));
        }
    }
}
