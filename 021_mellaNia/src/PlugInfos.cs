/*
 * Declares the module to the plug-in host: GetName gives its name, and GetEntries gives its three
 * scheduled tasks, each built from a translated title, the task type, an empty string and a
 * translated menu path under Import - Export.
 */
using LoadResources;
using PlugIns;
using mellaNia.TacheCron;

namespace mellaNia
{
    /// <summary>Les tâches planifiées de l'importation : fichiers d'un référencier, photos par dossier, export EDI.</summary>
    public class PlugInfos : Plugin
    {
        protected override string GetName() { return "mellaNia"; }

        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[] {
                new PluginCronTache(LoadPack.Translate("Importation automatique"), typeof(TacheCronImportation), "", LoadPack.Translate("Import - Export/Importation")),
                new PluginCronTache(LoadPack.Translate("Importation des photos par dossier"), typeof(TacheCronPhotoParDossier), "", LoadPack.Translate("Import - Export/Photos")),
                new PluginCronTache(LoadPack.Translate("Export EDI"), typeof(TacheCronExportEDI), "", LoadPack.Translate("Import - Export/EDI")),
            };
        }
    }
}
