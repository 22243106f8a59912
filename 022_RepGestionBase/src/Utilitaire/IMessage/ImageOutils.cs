using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace RepGestionBase.Utilitaire.IMessage
{
    /// <summary>Retouches des images jointes aux messages.</summary>
    public static class ImageOutils
    {
        /// <summary>Image réduite pour que son plus grand côté fasse Taille pixels (proportions gardées).</summary>
        public static Image RetailImg(this Image Img, int Taille)
        {
            double R = (double)Taille / Math.Max(Img.Width, Img.Height);
            Bitmap B = new Bitmap(Math.Max(1, (int)(Img.Width * R)), Math.Max(1, (int)(Img.Height * R)));
            using (Graphics G = Graphics.FromImage(B))
            {
                G.InterpolationMode = InterpolationMode.HighQualityBicubic;
                G.DrawImage(Img, 0, 0, B.Width, B.Height);
            }
            return B;
        }

        /// <summary>Enregistre l'image en JPEG de qualité 90.</summary>
        public static void HiResSaveImg(this Image Img, Stream Flux)
        {
            ImageCodecInfo Jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), C => C.FormatID == ImageFormat.Jpeg.Guid);
            EncoderParameters P = new EncoderParameters(1);
            P.Param[0] = new EncoderParameter(Encoder.Quality, 90L);
            Img.Save(Flux, Jpeg, P);
        }
    }
}
