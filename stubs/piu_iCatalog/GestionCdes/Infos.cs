// Replaces the product's piu_iCatalog library (not in this repository): what an order reads beside itself — its web site
// (si_site), its carrier (si_transporteur), its payments (si_cdecli_regl), a barcode of its products.
using System;
using InfosReaders;
using piu_iCatalog.TransportIntegration;
using RepGestionSQL;
using TemplateObjet;

namespace piu_iCatalog.GestionCdes
{
    /// <summary>Adresse d'une commande : de livraison ou de facturation.</summary>
    public enum TypeAdresse { Livraison = 0, Facturation = 1 }

    /// <summary>Un site internet (si_site) : son nom, sa sorte et le magasin qui le sert.</summary>
    public partial class ConfigSiteInternet
    {
        /// <summary>Sorte d'un site (si_site.site_type).</summary>
        public enum SiteTypes { Web = 1, SiteInternetIDMagasin = Web, PrestaShop = 2, Prestashop = PrestaShop, WebCatalog = 4 }

        public string NoSite = "", Libelle = "", Url = "";
        public SiteTypes TypeSite = SiteTypes.Web;
        public InfosMagasin Magasin = InfosMagasin.Empty;

        public static ConfigSiteInternet CreateFromNo(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string NoSite)
        {
            ConfigSiteInternet S = new ConfigSiteInternet();
            string NoMagasin = "";
            SqlParametres.Lire(Pool, Traitment, "SELECT no_si_site, libelle, site_type, no_magasin, url FROM si_site WHERE no_si_site = @p0",
                R =>
                {
                    S.NoSite = SqlParametres.Texte(R, 0); S.Libelle = SqlParametres.Texte(R, 1); S.TypeSite = (SiteTypes)Convert.ToInt32(R.GetValue(2));
                    NoMagasin = SqlParametres.Texte(R, 3); S.Url = SqlParametres.Texte(R, 4);
                }, SqlParametres.No(NoSite));
            if (NoMagasin != "") S.Magasin = InfosMagasin.CreateFromNo(Traitment, Pool, NoMagasin);
            return S;
        }

        public override string ToString() { return Libelle; }
    }

    /// <summary>Un transporteur (si_transporteur) et le service d'étiquettes qui lui est lié.</summary>
    public partial class InfosTransporteur
    {
        public static InfosTransporteur Empty { get { return new InfosTransporteur(); } }

        public string NoTransporteur = "", Nom = "", Description = "", NoSite = "";
        public TransportIntegrationParams Integration = new TransportIntegrationParams();

        public static InfosTransporteur CreateFromNo(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string NoTransporteur)
        {
            InfosTransporteur T = new InfosTransporteur();
            SqlParametres.Lire(Pool, Traitment, "SELECT no_si_transporteur, nom, description, no_si_site, webservicecfg FROM si_transporteur WHERE no_si_transporteur = @p0",
                R =>
                {
                    T.NoTransporteur = SqlParametres.Texte(R, 0); T.Nom = SqlParametres.Texte(R, 1); T.Description = SqlParametres.Texte(R, 2); T.NoSite = SqlParametres.Texte(R, 3);
                    string Cfg = SqlParametres.Texte(R, 4);
                    if (Cfg != "") T.Integration = SerializableXml<TransportIntegrationParams>.LoadFromXML(Cfg);
                }, SqlParametres.No(NoTransporteur));
            return T;
        }

        public override string ToString() { return Nom; }
    }

    /// <summary>Un règlement d'une commande (si_cdecli_regl) : son mode (reglement), sa date, son montant, la transaction du paiement.</summary>
    public partial class InfosCdeCliReglement
    {
        public string NoReglementCde = "", NoReglement = "", ShortLibelle = "", TransacID = "";
        public DateTime DateReg;
        public decimal Montant;
        internal RepGestionBase.Replication.MagicField Magic;
    }

    /// <summary>Ce qu'un code-barres désigne dans une commande : un produit et une taille.</summary>
    public partial class InfosCodeBarre
    {
        public InfosProduit Critere;
        public InfosTaille Taille;
    }
}

