/*
 * Registers the plugin named "Historique" with priority 10000. It exposes a single menu entry that
 * opens the HistoGeneraux form and requires the Macro_HistoriqueGeneraux right. The parameter
 * methods add nothing and defer to the base Plugin class.
 */
using AvForm;
using EditionsSpec.Historiques;
using IOLicence;
using LoadResources;
using PlugIns;
using TemplateObjet.ParamsControl;
using VegaControl.Templates;

namespace Historique
{
    public class PluginParametrage : Plugin
    {
        public override void SetParamsList(ParamsSet Params)
        {
            base.SetParamsList(Params);
        }

        public override void ApplyParams(IParamsValues Options)
        {
            base.ApplyParams(Options);
        }

        protected override int GetPriority()
        {
            return 10000;
        }

        protected override string GetName()
        {
            return "Historique";
        }

        protected override PluginEntry[] GetEntries()
        {
            // Both menu strings passed to PluginMenuEntry begin with this translated "&Analyses"
            // segment followed by "|".
            string analyses = LoadPack.Translate("&Analyses")+"|";
            return new PluginEntry[] {      new PluginMenuEntry(analyses + LoadPack.Translate("&Gestionnaire d'analyses"), 
                                            analyses + LoadPack.Translate("Historiques généraux"), typeof(HistoGeneraux), true, new CSTRights[] { CSTRights.Macro_HistoriqueGeneraux })
                                     };
        }
    }
}
