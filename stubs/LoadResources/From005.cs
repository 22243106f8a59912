// Additions for 005 to the stand-in of the product's LoadResources library: copies of images, reduced, and their saving.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace LoadResources
{
    public static partial class LoadPack
    {
        /// <summary>Copie de l'image (qui ne dépend plus de son fichier), réduite pour que son plus grand côté tienne dans MaxSize (0 : taille gardée).</summary>
        public static Image RetailImg(Image Img, int MaxSize = 0)
        {
            double Ratio = MaxSize > 0 ? System.Math.Min(1.0, (double)MaxSize / System.Math.Max(Img.Width, Img.Height)) : 1.0;
            Bitmap B = new Bitmap(System.Math.Max(1, (int)(Img.Width * Ratio)), System.Math.Max(1, (int)(Img.Height * Ratio)), PixelFormat.Format24bppRgb);
            using (Graphics G = Graphics.FromImage(B))
            {
                G.InterpolationMode = InterpolationMode.HighQualityBicubic;
                G.DrawImage(Img, 0, 0, B.Width, B.Height);
            }
            return B;
        }

        /// <summary>Enregistre l'image dans le format donné, en JPEG à la meilleure qualité.</summary>
        public static void HiResSaveImg(Image Img, string Filename, ImageFormat Format)
        {
            ImageCodecInfo Codec = System.Array.Find(ImageCodecInfo.GetImageEncoders(), C => C.FormatID == Format.Guid);
            if (Format.Guid != ImageFormat.Jpeg.Guid || Codec == null)
            {
                Img.Save(Filename, Format);
                return;
            }
            using (EncoderParameters P = new EncoderParameters(1))
            {
                P.Param[0] = new EncoderParameter(Encoder.Quality, 100L);
                Img.Save(Filename, Codec, P);
            }
        }
    }
}
