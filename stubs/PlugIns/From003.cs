// Additions for 003 to the replacement of the product's PlugIns library: a plug-in says whether it is for a single store only;
// an entry that opens a window hands it its parameter (ParamPlug, EvPlugIn) before showing it, as 002's context menu and the model choice entries expect.
namespace PlugIns
{
    public abstract partial class Plugin
    {
        /// <summary>Vrai si le plug-in ne vaut que pour une installation d'une seule boutique.</summary>
        protected virtual bool PluginMonoBoutique() { return true; }
    }
}

namespace PlugIns
{
    public abstract partial class PluginSelectList
    {
        /// <summary>Ouvre la fenêtre de l'entrée avec Param ({ TypeParam, valeur }), ou lance sa classe IPluggable.</summary>
        public override object Launch(object Param = null)
        {
            if (PlugType != null && typeof(System.Windows.Forms.Form).IsAssignableFrom(PlugType))
                return OuvreFenetre(PlugType, Param);
            return base.Launch(Param);
        }

        /// <summary>Crée la fenêtre FormType, lui donne Param (ParamPlug, puis EvPlugIn) s'il y en a un et la montre.</summary>
        public static System.Windows.Forms.Form OuvreFenetre(System.Type FormType, object Param)
        {
            System.Windows.Forms.Form F = (System.Windows.Forms.Form)System.Activator.CreateInstance(FormType);
            AvForm.VForm V = F as AvForm.VForm;
            if (V != null && Param != null)
                V.OnEvPlugIn(Param);
            F.Show();
            return F;
        }
    }
}
