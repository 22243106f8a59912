// Additions for 001 to the stand-in of the product's LoadResources library: the images of the icon pack (blank placeholders: the pack is not in this repository).
using System.Collections.Generic;
using System.Drawing;

namespace LoadResources
{
    public static partial class LoadPack
    {
        private static readonly Dictionary<string, Image> _Images = new Dictionary<string, Image>();

        public static Image GetImage(string Nom) { return Images(Nom); }

        /// <summary>Image du pack nommée Nom : une image vierge de 32×32, la même pour un même nom.</summary>
        public static Image Images(string Nom)
        {
            lock (_Images)
            {
                Image I;
                if (!_Images.TryGetValue(Nom ?? "", out I))
                    _Images[Nom ?? ""] = I = new Bitmap(32, 32);
                return I;
            }
        }
    }
}
