// Replaces the product's piu_iCatalog library (not in this repository): the settings of a PrestaShop site (si_site.params, XML) and
// what a site's shop tells of itself (languages, currencies, states, taxes, categories).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using RepGestionBase;
using TemplateObjet;

namespace piu_iCatalog.PrestaShop
{
    /// <summary>Ce que la synchronisation d'un site fait ; chaque option a deux noms (réglage et écran).</summary>
    [Flags]
    public enum PrestaShopSyncOptions
    {
        HandleProductClassification = 1, HandleClassification = HandleProductClassification,
        HandleProductDescription = 2, HandleDescriptions = HandleProductDescription,
        HandleProductDimensions = 4, HandleDimensions = HandleProductDimensions,
        HandleProductLib = 8, HandleLibellés = HandleProductLib,
        HandleProductTags = 0x10, HandleKeyWords = HandleProductTags,
        HandleProductUrl = 0x20, HandleUrl = HandleProductUrl,
        NoSalesOrder = 0x40, ProductsOnly = NoSalesOrder,
        AutoTransferOrder = 0x80, SyncWithPAfromPS = AutoTransferOrder,
        AutoBindProduct = 0x100, UseAutoActive = AutoBindProduct,
        AutoBindStock = 0x200, UseAutoStock = AutoBindStock,
        HandleProductPhoto = 0x400, UsePhotoProduit = HandleProductPhoto,
        HandleProductPromoMags = 0x800, UseSoldesEtPromos = HandleProductPromoMags,
        /// <summary>Les produits sont repérés par leur code (gencod) plutôt que par le catalogue local.</summary>
        HandleProductGencod = 0x1000, UseLocal_ProductCatalog = HandleProductGencod,
        AutoCreateVirtualLevels = 0x2000, PriceCalulusFromPère = AutoCreateVirtualLevels,
        AutoMapRayon = 0x4000, BindAssociationIdRayon = AutoMapRayon,
        AutoMapFamille = 0x8000, BindAssociationIdFamille = AutoMapFamille,
        DoNotSyncPrice = 0x10000, DoNotSyncPrices = DoNotSyncPrice,
        DoNotSyncStock = 0x20000, DoNotSyncStocks = DoNotSyncStock,
        HandleProductInformation = 0x40000, ExportLibDescInShopLang = HandleProductInformation,
        ConcatenationLevelsInProductName = 0x80000, ExportNiveauConcatenated = ConcatenationLevelsInProductName,
    }

    /// <summary>Comment les modèles deviennent des produits du site.</summary>
    public enum PrestaShopCatalogMethod
    {
        [Description("Déclinaisons pour les modèles déclinés")] NoCombinationsForEachMatrix = 0,
        [Description("Déclinaisons pour tous les modèles")] SomeCombinationsForEachMatrix = 1,
        [Description("Un produit par couleur et par taille")] OneSizeAndColor = 2,
        [Description("Regroupement maximal des déclinaisons")] MaxVarianceGroup = 3,
    }

    /// <summary>Ce qu'un niveau (critère) du modèle devient sur le site.</summary>
    public enum PrestaShopNiveauDetail
    {
        [Description("Classification")] Classif = 0,
        [Description("Caractéristique")] Feature = 1,
        [Description("Déclinaison")] Combination = 2,
        [Description("Ignoré")] Ignore = 3,
    }

    /// <summary>Issue de la lecture de ce que le site dit de lui-même.</summary>
    public enum PrestaShopCacheState { Ok = 0, Unreachable = 1, Unauthorized = 2, BadAnswer = 3 }

    /// <summary>Réglages d'un site PrestaShop.</summary>
    public partial class PrestaShopXmlConfig : SerializableXml<PrestaShopXmlConfig>
    {
        /// <summary>Adresse du service web du site ("http://domaine/api").</summary>
        public string URL = "";
        public string APIKey = "";
        public bool UseLinkAPI;
        public int LangID;
        public string ShopCurrencyID = "", StockMvtReason = "", ImportedOrderState = "", ImportOrderState = "", RootCategoryID = "";
        public PrestaShopCatalogMethod CatalogMethod;
        public byte CategoryIndex;
        public PrestaShopSyncOptions Options;
        public PrestaShopNiveauDetail[] ParametrageNiveaux = new PrestaShopNiveauDetail[4];
        public string ShopID = "";
        public int CustomerGroupID;
        public string CodageReference = "";
        /// <summary>Taxes du site pour les groupes de taxes : "groupe=taxe;" répété.</summary>
        public string TaxesEquv = "";
        /// <summary>Règlements : "paiement du site=règlement;" répété.</summary>
        public string PaymentsEquv = "";
        public int[] ProductDefinition = new int[0];
        public string CodeRFSFraisDePort = "", CodeRFSFraisEmballage = "", CodeRFSDivers = "";

        /// <summary>Complète une configuration relue (tableaux manquants ou trop courts).</summary>
        public void Init()
        {
            if (ParametrageNiveaux == null || ParametrageNiveaux.Length < 4)
            {
                PrestaShopNiveauDetail[] n = new PrestaShopNiveauDetail[4];
                if (ParametrageNiveaux != null) Array.Copy(ParametrageNiveaux, n, ParametrageNiveaux.Length);
                ParametrageNiveaux = n;
            }
            if (ProductDefinition == null) ProductDefinition = new int[0];
            if (TaxesEquv == null) TaxesEquv = "";
            if (PaymentsEquv == null) PaymentsEquv = "";
        }

        private static Dictionary<string, string> _Paires(string Texte)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string c in (Texte ?? "").Split(';'))
            {
                string[] p = c.Split('=');
                if (p.Length > 1 && p[0].Trim() != "") d[p[0].Trim()] = p[1].Trim();
            }
            return d;
        }

        /// <summary>Taxe du site pour un groupe de taxes ; AvecDefaut : la première réglée quand le groupe n'en a pas (null : aucune).</summary>
        public string GetGroupeTaxeOnPrestaShop(long NoGroupeTaxe, bool AvecDefaut)
        {
            Dictionary<string, string> d = _Paires(TaxesEquv);
            string t;
            if (d.TryGetValue(NoGroupeTaxe.ToString(CultureInfo.InvariantCulture), out t) && t != "") return t;
            if (AvecDefaut) foreach (string v in d.Values) if (v != "") return v;
            return null;
        }
    }

    /// <summary>Un site PrestaShop lu dans si_site : son nom, son magasin, ses réglages.</summary>
    public partial class PrestaShopWebSiteConfiguration
    {
        public readonly long NoSite;
        public string Libelle = "", NoMagasin = "", NoProfilVendeur = "", NoTypeCarte = "";
        public PrestaShopXmlConfig Config = new PrestaShopXmlConfig();

        public PrestaShopWebSiteConfiguration(ContexteMetier Contexte, long NoSite)
        {
            this.NoSite = NoSite;
            bool lu = false;
            Contexte.SQLReaderParam("SELECT libelle, no_magasin, no_profil_vendeur, no_typecarte, params FROM si_site WHERE no_si_site = @p0 AND site_type = @p1",
                new object[] { NoSite, (int)GestionCdes.ConfigSiteInternet.SiteTypes.PrestaShop }, R =>
                {
                    lu = true;
                    Libelle = RepGestionSQL.SqlParametres.Texte(R.DataReader, 0);
                    NoMagasin = RepGestionSQL.SqlParametres.Texte(R.DataReader, 1);
                    NoProfilVendeur = RepGestionSQL.SqlParametres.Texte(R.DataReader, 2);
                    NoTypeCarte = RepGestionSQL.SqlParametres.Texte(R.DataReader, 3);
                    string xml = RepGestionSQL.SqlParametres.Texte(R.DataReader, 4);
                    Config = (xml == "" ? null : SerializableXml<PrestaShopXmlConfig>.LoadFromXMLWithError(xml)) ?? new PrestaShopXmlConfig();
                    Config.Init();
                });
            if (!lu) throw new ArgumentException(LoadResources.LoadPack.StringFormat("Le site PrestaShop {0} n'existe pas", NoSite));
        }
    }
}
