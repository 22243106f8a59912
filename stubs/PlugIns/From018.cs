// Additions for 018 to the replacement of the product's AvForm menu entries (library not in this repository).
namespace AvForm
{
    public partial class PluginMenuEntry
    {
        /// <summary>Taille des icônes de la barre d'outils, en pixels.</summary>
        public enum IconSize { Petite = 16, Moyenne = 24, Grande = 32, TresGrande = 48 }
    }
}
