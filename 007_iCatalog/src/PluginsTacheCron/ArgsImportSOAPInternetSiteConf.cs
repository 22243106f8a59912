/*
 * Configuration panel for an import cron task. LoadFromString turns the task's XML arguments into
 * _Args and shows the server URL in the embedded configurator. SaveToString writes the edited
 * value back into that same object and serializes it.
 */
using CronDesigner.LocalControls;
using piu_iCatalog.Importation;
using RepGestionBase.Utilitaire.TacheCron;
using System.Windows.Forms;
using TemplateObjet;
using VegaControl;

namespace iCatalog.PluginsTacheCron
{
    public partial class ArgsImportSOAPInternetSiteConf : VUserControl ,ICronConfControl
    {
        ImportSOAPInternetSiteCronArgs _Args = new ImportSOAPInternetSiteCronArgs();
        public ArgsImportSOAPInternetSiteConf()
        {
            InitializeComponent();
        }

        public void LoadFromString(string XML)
        {
            _Args = SerializableXml<ImportSOAPInternetSiteCronArgs>.LoadFromXML(XML);
            // If deserialization yields null, fresh default arguments are used so the later
            // property accesses still have an object.
            if (_Args == null)
            {
                _Args = new ImportSOAPInternetSiteCronArgs();
            }
            importConfig.Configuration = _Args.ServerURL;
        }

        public void PostData(string NoProfil)
        {
            
        }

        public string SaveToString()
        {
            // Only ServerURL is overwritten, so any other fields read by LoadFromString are kept
            // in the saved XML.
            _Args.ServerURL = importConfig.Configuration;
            return _Args.ToXml();
        }
    }
}
