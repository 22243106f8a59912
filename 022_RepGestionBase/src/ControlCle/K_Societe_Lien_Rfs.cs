/*
 * Reuses the K_Magasin_Lien_Rfs check unchanged, only forwarding the field set to the base.
 */
using RepGestionBase.Replication;
using RepGestionBase.Metier;

using RepGestionBase.Utilitaire;

namespace RepGestionBase.ControlCle
{
    public class K_Societe_Lien_Rfs : K_Magasin_Lien_Rfs
    {
        public K_Societe_Lien_Rfs(Fields Fields)
            : base(Fields)
        {
        }
    }
}
