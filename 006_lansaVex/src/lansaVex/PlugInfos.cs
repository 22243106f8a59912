/*
 * Describes the module to the plugin host: a fixed name, a required-feature string, and one
 * scheduled-task entry. That entry binds TacheSplio to a type-name string, translated labels and
 * read, write, delete and auto-exec rights OR-ed into one flags value.
 */
using IOLicence;
using LoadResources;
using PlugIns;
using TemplateObjet.ParamsControl;

namespace lansaVex
{
    public class PlugInfos : Plugin
    {
        public override void SetParamsList(ParamsSet Params)
        {

            base.SetParamsList(Params);
        }

        protected override string GetName() { return "piu-Splio"; }
        protected override string GetSpecificsNeed() { return "Splio"; }

        protected override PluginEntry[] GetEntries()
        {

            return new PluginEntry[]
            {         
                new PluginCronTache(LoadPack.Translate("Splio"), typeof(TacheSplio), "Splio.ArgsSplio, Splio", LoadPack.Translate("Import - Export/Splio"), new CSTRights[]{ CSTRights.Write | CSTRights.Read | CSTRights.Delete | CSTRights.AutoExec })
            };
        }
    }
}
