// Additions for 003 to the plain stand-in for the product's licence library: the precise rights that 003 names under a right (CSTRights.Article.COMC).
// Dans l'espace de noms global : le code qui nomme IOLicence.CSTRights sans importer IOLicence les voit aussi.
public static partial class CSTRightsPrecis
{
    extension(IOLicence.CSTRights Droit)
    {
        /// <summary>Commandes client des articles (sous Article).</summary>
        public IOLicence.CSTRights COMC => IOLicence.CSTRights.Article_COMC;
        /// <summary>Ventes en gros des mouvements (sous Mouvement).</summary>
        public IOLicence.CSTRights Gms => IOLicence.CSTRights.Mouvement_Gms;
        /// <summary>Les ventes en gros ne montrent que les magasins du profil (sous Mouvement.Gms).</summary>
        public IOLicence.CSTRights GereDroitMagasin => IOLicence.CSTRights.Mouvement_Gms_GereDroitMagasin;
    }
}

namespace IOLicence
{
    /// <summary>Constantes des droits d'une liste : les opérations qu'elle permet (valeurs de CSTRights).</summary>
    public static partial class CST
    {
        public static partial class Security
        {
            public const long ACCESS_NO_ACTION = (long)CSTRights.Null, ACCESS_READ = (long)CSTRights.Read, ACCESS_ADD = (long)CSTRights.Add,
                ACCESS_MODIFY = (long)CSTRights.Modify, ACCESS_DELETE = (long)CSTRights.Delete;
        }
    }
}
