// Stand-in for the product's LoadResources library (not in this repository): texts, culture and product identity.
using System;
using System.Globalization;
using System.Reflection;

namespace LoadResources
{
    /// <summary>Textes de l'application : écrits en français dans le code, rendus tels quels (aucune table de traduction n'est livrée).</summary>
    public static partial class LoadPack
    {
        public static CultureInfo CurrentCulture = CultureInfo.CurrentCulture;
        public static string ProductName = "Rensaren";
        public static Version ProductVersion { get { return (Assembly.GetEntryAssembly() ?? typeof(LoadPack).Assembly).GetName().Version; } }

        public static string Translate(string text) { return text; }

        public static string StringFormat(string format, params object[] args) { return string.Format(CurrentCulture, Translate(format), args); }
    }
}
