// Replaces the barcode drawing library Zen.Barcode (not served): a QR code drawn by the QRCoder package.
using System.Drawing;
using System.IO;
using QRCoder;

namespace Zen.Barcode
{
    public static partial class BarcodeDrawFactory
    {
        public static CodeQrBarcodeDraw CodeQr { get { return new CodeQrBarcodeDraw(); } }
    }

    public partial class CodeQrBarcodeDraw
    {
        /// <summary>Image du QR code du texte, Hauteur pixels de haut (au moins un pixel par module).</summary>
        public Image Draw(string Texte, int Hauteur)
        {
            using (QRCodeGenerator G = new QRCodeGenerator())
            using (QRCodeData D = G.CreateQrCode(Texte, QRCodeGenerator.ECCLevel.M))
            {
                int Pixels = System.Math.Max(1, Hauteur / D.ModuleMatrix.Count);
                byte[] Png = new PngByteQRCode(D).GetGraphic(Pixels);
                using (MemoryStream M = new MemoryStream(Png))
                    return new Bitmap(Image.FromStream(M));
            }
        }
    }
}
