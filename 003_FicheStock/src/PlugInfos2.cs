/*
 * Registers the plugin named AnalysesTra, with priority 350 and not limited to one shop. It adds a
 * single Transfert tab to the TabFicheStock container named conteneurTabForm1, and that tab is
 * available only to users holding the rTransfert right.
 */
using System;
using System.Windows.Forms;
using PlugIns;
using LoadResources;

namespace FicheStock
{
    public class PlugInfos2 : Plugin
    {
        protected override string GetName()
        {
            return "AnalysesTra";
        }

        protected override bool PluginMonoBoutique()
        {
            return false;
        }

        protected override PluginEntry[] GetEntries()
        {
            // Permet d espacer les entrees du menu
            string menuNameStep1 = LoadResources.LoadPack.Translate("&Analyses") + "|";
            string menuNameStep2 = LoadResources.LoadPack.Translate("&Base de travail") + "|";
            string menuNameStep3 = LoadResources.LoadPack.Translate("&Robots de modification de masse") + "|";

            // Entry fields in order: target window type, container name, the label "+Reception",
            // "-", the tab type and the required rights.
            return new PluginEntry[]
            {
                new PluginWindowsAddonTab(typeof(FicheStock.TabFicheStock).ToString(),
                                          "conteneurTabForm1",
                                          "+Reception",
                                          "-",
                                          typeof(Transfert),
                                          new [] { IOLicence.CSTRights.rTransfert })
            };
        }

        protected override Int32 GetPriority()
        {
            return 350;
        }
    }
}
