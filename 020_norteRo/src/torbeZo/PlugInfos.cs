/*
 * Plugin descriptor named "ralrifen-Fidelisa" with no specific needs. It exposes a single entry: a
 * cron task running `TacheFidelisa`, configured through the named `CronDesigner` control, listed
 * under a translated menu path and requiring `CSTRights.Tormelia`.
 */
using IOLicence;
using LoadResources;
using piu_Systeme.Utilitaire;
using PlugIns;

namespace torbeZo
{
  public class PlugInfos : Plugin
  {
    protected override string GetName()
    {
      return "ralrifen-Fidelisa";
    }

    protected override string GetSpecificsNeed()
    {
      return "";
    }

    protected override PluginEntry[] GetEntries()
    {
      // The third argument is the assembly-qualified type name of the configuration control, given
      // as a string.
      return new PluginEntry[]
      {
        new PluginCronTache(LoadPack.Translate("Gestion des cartes sur mobiles"), typeof(TacheFidelisa), "CronDesigner.CronTabConfControls.ArgsFidelisa,CronDesigner", LoadPack.Translate("Import - Export/Cartes sur mobiles"), CSTRights.Tormelia),
      };
    }
  }
}
