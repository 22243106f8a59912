// Replaces the product's piu_iCatalog library (not in this repository): the web shop's cron tasks and the plug-in that registers them
// with the service (their settings controls are 007's, named as the service and the client load them).
using PlugIns;
using piu_iCatalog.Importation;
using piu_iCatalog.PrestaShop;
using piu_iCatalog.PrestaShop.Cron;
using piu_Systeme.Utilitaire;
using RepGestionBase;
using LoadResources;

namespace piu_iCatalog.PrestaShop.Cron
{
    /// <summary>Synchronisation d'un site PrestaShop (arguments : PrestaShopCronArgs).</summary>
    public partial class TacheCronPrestaShop : CronTacheWithArgs<PrestaShopCronArgs>
    {
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            PrestaShopSynchro s = new PrestaShopSynchro(ctx, new PrestaShopWebSiteConfiguration(ctx, _Configuration.No_Site));
            s.Synchronise(_Configuration);
            OutArgs.Message = LoadPack.StringFormat("{0} produit(s), {1} stock(s) envoyés, {2} commande(s) reçue(s)", s.ProduitsEnvoyes, s.StocksEnvoyes, s.CommandesRecues);
        }
    }
}

namespace piu_iCatalog
{
    /// <summary>Plug-in du métier des sites internet : ses tâches planifiées.</summary>
    public partial class PluginICatalogMetier : Plugin
    {
        protected override string GetName() { return "piu_iCatalog"; }

        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[] {
                new PluginCronTache(LoadPack.Translate("Synchronisation PrestaShop"), typeof(TacheCronPrestaShop), "iCatalog.PluginsTacheCron.ArgsPrestaShopSyncConf, iCatalog",
                    LoadPack.Translate("Import - Export/Sites Internet"), IOLicence.CSTRights.DROIT_INTERNET_STOCK_MAJ_FULL),
                new PluginCronTache(LoadPack.Translate("Import des commandes d'un site (SOAP)"), typeof(TacheCronImportSOAP), "iCatalog.PluginsTacheCron.ArgsImportSOAPInternetSiteConf, iCatalog",
                    LoadPack.Translate("Import - Export/Sites Internet"), IOLicence.CSTRights.DROIT_INTERNET_COMMANDE_CNX_FULL),
            };
        }
    }
}

namespace piu_iCatalog.Importation
{
    /// <summary>
    /// Import des commandes d'un site internet par son service SOAP (arguments : ImportSOAPInternetSiteCronArgs) : la demande
    /// « GetCommandes » rend les commandes (&lt;order&gt;, leurs lignes désignant la référence « critère-taille ») ; le site est celui
    /// dont le domaine (main_domain_name) est l'hôte de l'adresse.
    /// </summary>
    public partial class TacheCronImportSOAP : CronTacheWithArgs<ImportSOAPInternetSiteCronArgs>
    {
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            System.Uri adresse = new System.Uri(_Configuration.ServerURL);
            string[] site = null;
            ctx.SQLReaderParam("SELECT CAST(no_si_site AS text), libelle, COALESCE(CAST(no_magasin AS text), ''), COALESCE(CAST(no_profil_vendeur AS text), '') FROM si_site " +
                "WHERE quarantaine = 0 AND site_type = @p0 AND lower(main_domain_name) IN (lower(@p1), lower(@p2)) ORDER BY no_si_site LIMIT 1",
                new object[] { (int)GestionCdes.ConfigSiteInternet.SiteTypes.Web, adresse.Host, adresse.Authority },
                R => site = new[] { R.DataReader.GetString(0), R.DataReader.GetString(1), R.DataReader.GetString(2), R.DataReader.GetString(3) });
            if (site == null) throw new System.ArgumentException(LoadPack.StringFormat("Aucun site internet n'a le domaine de {0}", _Configuration.ServerURL));
            System.Xml.XmlDocument corps = new System.Xml.XmlDocument();
            corps.LoadXml("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><GetCommandes/></soap:Body></soap:Envelope>");
            System.Xml.XmlDocument rep = PrestaShopWebService.Demande(_Configuration.ServerURL, "", "POST", "", corps);
            System.Collections.Generic.List<System.Xml.XmlElement> cdes = new System.Collections.Generic.List<System.Xml.XmlElement>();
            foreach (System.Xml.XmlNode o in rep.GetElementsByTagName("order")) cdes.Add((System.Xml.XmlElement)o);
            int n = PrestaShopSynchro.ImportCommandes(ctx, site[0], site[1], GestionCdes.ConfigSiteInternet.SiteTypes.Web, site[2], site[3], cdes,
                l => PrestaShopWebService.Valeur(l, "product_reference"));
            OutArgs.Message = LoadPack.StringFormat("{0} commande(s) reçue(s)", n);
        }
    }
}
