// Replaces the product's piu_iCatalog library (not in this repository): the settings of the web shop tasks (kept as XML in crontab.args).
using TemplateObjet;

namespace piu_iCatalog.PrestaShop.Cron
{
    /// <summary>Synchronisation d'un site PrestaShop : ce que la tâche envoie et reçoit ; ResyncAll : tout, pas seulement ce qui a changé.</summary>
    public partial class PrestaShopCronArgs : SerializableXml<PrestaShopCronArgs>
    {
        public long No_Site;
        public bool ExportCatalogue = true, ExportStockEtPrix = true, ImportVentes = true, SyncClients = true, ResyncAll;
    }
}

namespace piu_iCatalog.Importation
{
    /// <summary>Import des commandes d'un site par son service SOAP.</summary>
    public partial class ImportSOAPInternetSiteCronArgs : SerializableXml<ImportSOAPInternetSiteCronArgs>
    {
        public string ServerURL = "";
    }
}
