// Plain stand-in for the product's report engine (not in this repository), as 020_norteRo's invoices call it.
using RepGestionBase;

namespace ManagedReports.Elements
{
    public partial class EMElementLibrary
    {
        /// <summary>Bibliothèque des briques d'une session (aucune brique n'est exécutée ici).</summary>
        public static EMElementLibrary CreateFromBdd(ContexteMetier Contexte) { return new EMElementLibrary(); }
    }
}
