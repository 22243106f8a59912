using AvForm;
using LoadResources;
using PlugIns;

namespace Rensaren
{
    /// <summary>Entrées du programme lui-même : la déconnexion du service (DecoClass).</summary>
    public class PluginInfos : Plugin
    {
        protected override string GetName()
        {
            return "Rensaren";
        }

        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[]
            {
                new PluginMenuEntry("", LoadPack.Translate("&Fichier") + "|" + LoadPack.Translate("&Déconnexion"), "", typeof(DecoClass))
            };
        }
    }
}
