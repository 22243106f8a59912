// Replaces the product's piu_iCatalog library (not in this repository): the link module of a PrestaShop site, through which a
// synchronisation runs at once instead of waiting for the site's scheduled task.
using piu_iCatalog.PrestaShop.Cron;
using RepGestionBase;

namespace piu_iCatalog.PrestaShop.LinkApi
{
    public partial class LinkApi
    {
        private readonly PrestaShopSynchro _Synchro;

        public LinkApi(ContexteMetier Contexte, PrestaShopWebSiteConfiguration Site) { _Synchro = new PrestaShopSynchro(Contexte, Site); }

        /// <summary>Synchronise tout le site maintenant : catalogue, stocks et prix, ventes.</summary>
        public void ResyncAll(ContexteMetier Contexte, bool Catalogue, bool StockEtPrix, bool Ventes)
        {
            _Synchro.Synchronise(new PrestaShopCronArgs { No_Site = _Synchro.Site.NoSite, ExportCatalogue = Catalogue, ExportStockEtPrix = StockEtPrix, ImportVentes = Ventes, ResyncAll = true });
        }
    }
}
