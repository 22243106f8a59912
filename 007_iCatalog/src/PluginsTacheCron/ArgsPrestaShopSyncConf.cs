/*
 * Configuration panel for a PrestaShop sync cron task. LoadFromString deserializes the XML
 * arguments into _Args and fills the site picker and checkboxes. SaveToString reads those controls
 * back into the same object and returns its XML. PostData does nothing.
 */
using System.Windows.Forms;
using TemplateObjet;
using RepGestionBase.Utilitaire.TacheCron;
using AvTextBox;
using piu_iCatalog.PrestaShop.Cron;
namespace iCatalog.PluginsTacheCron
{
    public partial class ArgsPrestaShopSyncConf :  UserControl,ICronConfControl
    {
        PrestaShopCronArgs _Args = new PrestaShopCronArgs();
        public ArgsPrestaShopSyncConf()
        {
            InitializeComponent();
        }
        public void PostData(string NoProfil)
        {
            

        }

        public void LoadFromString(string XML)
        {
            _Args = SerializableXml<PrestaShopCronArgs>.LoadFromXML(XML);
            if (_Args == null)
            {
                _Args = new PrestaShopCronArgs();
            }
            // The numeric site id is shown as text, which is the form the picker's Choix property
            // holds.
            avRechFileSiteInternet.Choix = _Args.No_Site.ToString();
            vCheckBoxExportCatalog.Checked = _Args.ExportCatalogue;
            vCheckBoxExportStockAndPrices.Checked = _Args.ExportStockEtPrix;
            vCheckBoxImportVentes.Checked = _Args.ImportVentes;
            vCheckBoxSyncClients.Checked = _Args.SyncClients;
            // The checkbox reads as incremental mode, so it is checked only when ResyncAll is
            // false.
            vCheckBoxFull.Checked = !_Args.ResyncAll;
        }

        public string SaveToString()
        {
            // With no selection, or text that is not a long (for example "abc"), No_Site is stored
            // as 0; "12" becomes 12.
            if (this.avRechFileSiteInternet.Choix == null)
            {
                this._Args.No_Site = 0;
            }
            else if (!long.TryParse(this.avRechFileSiteInternet.Choix, out this._Args.No_Site))
            {
                this._Args.No_Site = 0;
            }
            _Args.ExportCatalogue = vCheckBoxExportCatalog.Checked;
            _Args.ExportStockEtPrix = vCheckBoxExportStockAndPrices.Checked;
            _Args.ImportVentes = vCheckBoxImportVentes.Checked;
            _Args.SyncClients = vCheckBoxSyncClients.Checked;
            // Inverse of the load mapping: an unchecked incremental box saves ResyncAll as true.
            _Args.ResyncAll = !vCheckBoxFull.Checked;
            return _Args.ToXml();
        }

       

       
    }
}
