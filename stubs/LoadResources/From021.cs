// Additions for 021_mellaNia to the replacement of the product's LoadResources library (not in this repository).
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace LoadResources
{
    public static partial class LoadPack
    {
        /// <summary>L'image encodée en JPEG à la meilleure qualité, telle qu'elle se stocke.</summary>
        public static byte[] HiResSaveImg(Image Img)
        {
            string Fichier = Path.GetTempFileName();
            try
            {
                HiResSaveImg(Img, Fichier, ImageFormat.Jpeg);
                return File.ReadAllBytes(Fichier);
            }
            finally { File.Delete(Fichier); }
        }
    }
}
