// Additions for 003 to the replacement of the product's utilitaires library: the shade of a colour that marks a selected row.
using System.Drawing;

namespace utilitaires
{
    public partial class Drawsplus
    {
        /// <summary>Teinte de sélection d'une couleur de fond : la même couleur, plus sombre et plus saturée.</summary>
        public static Color HLSSelect(Color couleur) { return HLS_Transform(couleur, -12, 20); }
    }
}
