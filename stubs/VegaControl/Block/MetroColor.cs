// Replaces the product's VegaControl library (not in this repository): colours of the "Metro" look.
using System.Drawing;

namespace VegaControl.Block
{
    public partial class MetroColor
    {
        /// <summary>Une teinte plus claire du fond : un quart du chemin vers le blanc.</summary>
        public static Color FondClair(Color fond)
        {
            return Color.FromArgb(fond.A, fond.R + (255 - fond.R) / 4, fond.G + (255 - fond.G) / 4, fond.B + (255 - fond.B) / 4);
        }
    }
}
