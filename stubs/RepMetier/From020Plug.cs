// Additions for 020_norteRo (inventories) to the replacement of the product's RepMetier library (not in this repository): the context's shop and administrator right, the control of a load's conditions.
using RepGestionBase;

namespace RepMetier
{
    /// <summary>Membres du contexte métier lus par les inventaires.</summary>
    public static partial class ContexteMetierFrom020Plug
    {
        extension(ContexteMetier Contexte)
        {
            /// <summary>Magasin du réplicateur du contexte.</summary>
            public string RepNoMagasin { get { return Contexte.NoMagasin; } }

            /// <summary>L'utilisateur du contexte a le droit d'administration du système.</summary>
            public bool IsAdmin { get { return Contexte.UserRights != null && Contexte.UserRights[IOLicence.CSTRights.Right_Admin_System]; } }
        }
    }

    public abstract partial class CMetier
    {
        /// <summary>Les conditions d'un chargement doivent toutes porter sur une table du métier (faux : celles des autres tables sont ignorées).</summary>
        public bool IsControleWhere = true;
    }
}
