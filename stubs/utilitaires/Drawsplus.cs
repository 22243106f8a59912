// Replaces the product's utilitaires library (not in this repository): colour helpers.
using System;
using System.Drawing;

namespace utilitaires
{
    public partial class Drawsplus
    {
        /// <summary>Décale la luminosité et la saturation d'une couleur (en points de pourcentage, -100..100).</summary>
        public static Color HLS_Transform(Color couleur, int luminosite, int saturation)
        {
            float h = couleur.GetHue();
            float s = Math.Max(0f, Math.Min(1f, couleur.GetSaturation() + saturation / 100f));
            float l = Math.Max(0f, Math.Min(1f, couleur.GetBrightness() + luminosite / 100f));
            float q = l < 0.5f ? l * (1 + s) : l + s - l * s;
            float p = 2 * l - q;
            Func<float, int> c = t =>
            {
                t = t < 0 ? t + 1 : (t > 1 ? t - 1 : t);
                float v = t < 1f / 6 ? p + (q - p) * 6 * t : t < 0.5f ? q : t < 2f / 3 ? p + (q - p) * (2f / 3 - t) * 6 : p;
                return (int)Math.Round(v * 255);
            };
            return Color.FromArgb(couleur.A, c(h / 360 + 1f / 3), c(h / 360), c(h / 360 - 1f / 3));
        }
    }
}
