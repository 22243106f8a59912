// Replaces the product's piu_iCatalog library (not in this repository): a carrier's label-service settings (si_transporteur.webservicecfg),
// and the client of the carrier's label service. The carrier's service itself (Colissimo, another company's) is a plain stand-in:
// IPSColissimoService checks the parcel's data and draws the label PDF here, with no call to the carrier.
using System;
using System.ComponentModel;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using ralrifen_iCatalog.TransportIntegration;
using RepGestionBase;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace piu_iCatalog.TransportIntegration
{
    /// <summary>Service d'étiquettes lié à un transporteur.</summary>
    public enum TransportServiceType { [Description("Aucune intégration")] None = 0, [Description("Colissimo")] Colissimo = 1 }

    /// <summary>Réglages du service d'étiquettes d'un transporteur (gardés en XML dans si_transporteur.webservicecfg).</summary>
    public partial class TransportIntegrationParams : SerializableXml<TransportIntegrationParams>
    {
        public TransportServiceType Type = TransportServiceType.None;
        public WebserviceColissimo.ParametresColissimoTransporteur ParamsColissimo;
    }
}

namespace piu_iCatalog.TransportIntegration.WebserviceColissimo
{
    /// <summary>Produit Colissimo de l'envoi.</summary>
    public enum Produits { [Description("Colissimo domicile sans signature")] Domicile = 0, [Description("Colissimo domicile avec signature")] DomicileSignature = 1, [Description("Colissimo e-commerce")] Ecommerce = 2 }

    /// <summary>Réglages Colissimo d'un transporteur : produit, assurance, poids calculé des articles plus l'emballage (grammes).</summary>
    public partial class ParametresColissimoTransporteur
    {
        public Produits TypeProduit = Produits.Domicile;
        public bool Assurance;
        public bool PoidsAutomatique;
        public int PoidsEmballage;
    }

    /// <summary>Ce que l'étiquette d'un colis porte.</summary>
    public partial class EnvoiColissimo
    {
        public string NoColis = "", Destinataire = "", Adresse = "", CodePostal = "", Ville = "", Pays = "", CodeIsoPays = "";
        public int PoidsGrammes;
        public bool Douane;
    }

    /// <summary>
    /// Plain stand-in for the carrier's label service: Test checks the settings; Etiquette writes the label (and the customs form
    /// CN23 outside the customs union) as PDF files, with a tracking number made from the parcel's number.
    /// </summary>
    public partial class IPSColissimoService
    {
        private readonly IParamsValues _Params;
        public IPSColissimoService(IParamsValues Params) { _Params = Params; }

        /// <summary>Vrai si les réglages permettent une étiquette (un poids d'emballage positif ou nul).</summary>
        public bool Test(ContexteMetier Contexte, ParametresColissimoTransporteur Parametres)
        {
            if (Parametres == null || Parametres.PoidsEmballage < 0)
                throw new ArgumentException(LoadResources.LoadPack.Translate("Les réglages Colissimo du transporteur sont incomplets."));
            return true;
        }

        /// <summary>Numéro de suivi du colis.</summary>
        public static string NumeroSuivi(string NoColis) { return "6A" + NoColis.PadLeft(11, '0'); }

        public FichierEtiquette Etiquette(ContexteMetier Contexte, ParametresColissimoTransporteur Parametres, EnvoiColissimo Envoi)
        {
            Test(Contexte, Parametres);
            string Suivi = NumeroSuivi(Envoi.NoColis);
            string Nom = Path.Combine(Path.GetTempPath(), "etiquette-" + Suivi + ".pdf");
            _Pdf(Nom, "Colissimo " + EnumDescription.ReturnDescription(Parametres.TypeProduit), Suivi, Envoi);
            string CN23 = null;
            if (Envoi.Douane)
            {
                CN23 = Path.Combine(Path.GetTempPath(), "cn23-" + Suivi + ".pdf");
                _Pdf(CN23, "CN23", Suivi, Envoi);
            }
            return new FichierEtiquette(Nom, CN23);
        }

        /// <summary>Polices des étiquettes : celles du système (sous Linux, /usr/share/fonts), une police quelconque à défaut de la demandée.</summary>
        private partial class Polices : PdfSharp.Fonts.IFontResolver
        {
            public PdfSharp.Fonts.FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return PdfSharp.Fonts.PlatformFontResolver.ResolveTypeface(familyName, isBold, isItalic) ?? new PdfSharp.Fonts.FontResolverInfo("defaut");
            }

            public byte[] GetFont(string faceName)
            {
                string[] Fichiers = Directory.Exists("/usr/share/fonts") ? Directory.GetFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories) : new string[0];
                string F = Array.Find(Fichiers, f => Path.GetFileNameWithoutExtension(f).Equals(faceName, StringComparison.OrdinalIgnoreCase))
                    ?? Array.Find(Fichiers, f => Path.GetFileName(f) == "DejaVuSans.ttf") ?? (Fichiers.Length > 0 ? Fichiers[0] : null);
                return F == null ? null : File.ReadAllBytes(F);
            }
        }

        private static void _Pdf(string Fichier, string Titre, string Suivi, EnvoiColissimo Envoi)
        {
            if (PdfSharp.Fonts.GlobalFontSettings.FontResolver == null && Environment.OSVersion.Platform == PlatformID.Unix)
                PdfSharp.Fonts.GlobalFontSettings.FontResolver = new Polices();
            using (PdfDocument Doc = new PdfDocument())
            {
                PdfPage Page = Doc.AddPage();
                Page.Width = XUnit.FromMillimeter(100);
                Page.Height = XUnit.FromMillimeter(150);
                using (XGraphics G = XGraphics.FromPdfPage(Page))
                {
                    XFont F = new XFont("Arial", 10);
                    string[] Lignes = { Titre, Suivi, Envoi.Destinataire, Envoi.Adresse, Envoi.CodePostal + " " + Envoi.Ville, Envoi.Pays, Envoi.PoidsGrammes + " g" };
                    for (int i = 0; i < Lignes.Length; i++)
                        G.DrawString(Lignes[i] ?? "", F, XBrushes.Black, new XPoint(10, 20 + 16 * i));
                    // Le numéro de suivi en QR code, sous l'adresse.
                    using (System.Drawing.Image Qr = Zen.Barcode.BarcodeDrawFactory.CodeQr.Draw(Suivi, 120))
                    using (MemoryStream M = new MemoryStream())
                    {
                        Qr.Save(M, System.Drawing.Imaging.ImageFormat.Png);
                        M.Position = 0;
                        using (XImage I = XImage.FromStream(M))
                            G.DrawImage(I, 10, 20 + 16 * Lignes.Length, 120, 120);
                    }
                }
                Doc.Save(Fichier);
            }
        }
    }
}
