// Additions for 002 to the replacement of the product's RepMetier library: the data check that fills the caller's error list.
using System.Collections.Generic;
using RepGestionBase;

namespace RepMetier
{
    public abstract partial class CMetier
    {
        /// <summary>Ajoute à Erreurs les codes des erreurs qui empêchent la sauvegarde (ListCheckData).</summary>
        public void CheckData(ContexteMetier ContexteMetier, ref List<int> Erreurs)
        {
            Erreurs.AddRange(ListCheckData(ContexteMetier));
        }
    }
}
