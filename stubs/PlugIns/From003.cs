// Additions for 003 to the replacement of the product's PlugIns library: a plug-in says whether it is for a single store only.
namespace PlugIns
{
    public abstract partial class Plugin
    {
        /// <summary>Vrai si le plug-in ne vaut que pour une installation d'une seule boutique.</summary>
        protected virtual bool PluginMonoBoutique() { return true; }
    }
}
