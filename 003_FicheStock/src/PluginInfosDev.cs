/*
 * Declares the plugin named AnalysesDev, with priority 300. It depends on the specific need "dev"
 * and contributes no entries.
 */
using System;
using System.Windows.Forms;
using PlugIns;
using LoadResources;

namespace FicheStock
{
    public class PluginInfosDev : Plugin
    {
        protected override string GetName()
        {
            return "AnalysesDev";
        }

        protected override string GetSpecificsNeed()
        {
            return "dev";
        }

        protected override PluginEntry[] GetEntries()
        {
            // Permet d espacer les entrees du menu
            string menuNameStep1 = LoadResources.LoadPack.Translate("&Analyses") + "|";
            string menuNameStep2 = LoadResources.LoadPack.Translate("&Base de travail") + "|";
            string menuNameStep3 = LoadResources.LoadPack.Translate("&Robots de modification de masse") + "|";

            // The array is empty, so this plugin adds no menu entries or tabs, even when its "dev"
            // need is met.
            return new PluginEntry[]
            {
            };
        }

        protected override Int32 GetPriority()
        {
            return 300;
        }
    }
}
