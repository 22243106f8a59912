/*
 * Registers the StockIdeal plugin with priority 210: a separator in the Stock menu, four form
 * entries under the alert-stock submenu and a model-selection entry opening SaisieManuelle, all
 * requiring the BS_StockIdeal right.
 */
using AvForm;
using LoadResources;
using PlugIns;
using IOLicence;
using StockIdeal.StockAlerte;

namespace StockIdeal
{
    public class PluginInfos : Plugin
    {
        protected override string GetName()
        {
            return "StockIdeal";
        }
        protected override int GetPriority()
        {
            return 210;
        }
        protected override PluginEntry[] GetEntries()
        {
            // Menu paths join translated segments with '|', each level translated on its own, so
            // pPath ends with a separator ready for the entry name.
            string pPath = LoadPack.Translate("&Stock") + "|" + LoadPack.Translate("Stock d'&alerte") + "|";
            return new PluginEntry[]
            {
                new PluginMenuSeparator(LoadPack.Translate("&Stock") + "|", new CSTRights[] {CSTRights.BS_StockIdeal}),
                new VFormPluginEntry("", pPath + LoadPack.Translate("Saisie &manuelle"), "", typeof(SaisieManuelle), new CSTRights[] {CSTRights.BS_StockIdeal}),
                new VFormPluginEntry("", pPath + LoadPack.Translate("&Réapprovisionnement"), "", typeof(SaisieReappro), new CSTRights[] {CSTRights.BS_StockIdeal}),
                new VFormPluginEntry("", pPath + LoadPack.Translate("&Saisie dynamique"), "", typeof(Alertes), new CSTRights[] {CSTRights.BS_StockIdeal}),
				new VFormPluginEntry("", pPath + LoadPack.Translate("&Journal des alertes"), "", typeof(JournalAlertes), new CSTRights[] {CSTRights.BS_StockIdeal}),
                
                new PluginSelectModele(LoadPack.Translate("Saisie manuelle des stocks idéaux"), typeof(SaisieManuelle), new CSTRights[] {CSTRights.BS_StockIdeal})
            };
        }
    }
}
