// Additions for 003 to the replacement of the product's RepMetier library: a tab that adds its business plug-ins to a business object.
using System.Collections.Generic;

namespace RepMetier
{
    /// <summary>Contrôle qui apporte des plug-ins au métier qu'il édite (ajoutés à sa construction).</summary>
    public partial interface IPluginMetier
    {
        List<PluginMetier> PluginMetiers { get; }
    }
}

namespace RepMetier
{
    public abstract partial class PluginMetier
    {
        /// <summary>Ligne du métier que le plug-in montre (le numéro magique d'un critère, par exemple).</summary>
        protected object _Data;

        /// <summary>Le plug-in suit cette ligne du métier.</summary>
        public virtual void SetData(object Data) { _Data = Data; }
    }
}
