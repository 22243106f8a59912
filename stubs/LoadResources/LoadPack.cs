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

namespace LoadResources
{
    public static partial class LoadPack
    {
        /// <summary>Adresse du support, où vont les rapports d'erreur.</summary>
        public static string SupportEmail = "support@helpdesk.example";

        /// <summary>Image du pack à la taille Taille (carrée) ; images absentes : une image vide de cette taille.</summary>
        public static System.Drawing.Image Images(string Nom, int Taille)
        {
            return new System.Drawing.Bitmap(Images(Nom), Taille, Taille);
        }
    }
}

namespace LoadResources
{
    public static partial class LoadPack
    {
        /// <summary>Taille en octets écrite avec son unité (o, Ko, Mo, Go) ; Court : une décimale au plus.</summary>
        public static string FormatSize(bool Court, long Octets)
        {
            string[] unites = { "o", "Ko", "Mo", "Go", "To" };
            double v = Octets;
            int u = 0;
            while (v >= 1024 && u < unites.Length - 1) { v /= 1024; u++; }
            return v.ToString(Court ? "0.#" : "0.##", CurrentCulture) + " " + unites[u];
        }
    }
}
