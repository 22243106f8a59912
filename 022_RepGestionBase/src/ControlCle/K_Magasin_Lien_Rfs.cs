using RepGestionBase.Replication;

namespace RepGestionBase.ControlCle
{
    /// <summary>
    /// Contrainte d'un lien magasin / rayon-famille-sous-famille : le lien doit désigner un magasin.
    /// </summary>
    public class K_Magasin_Lien_Rfs : ControleurCle
    {
        public K_Magasin_Lien_Rfs(Fields Fields)
            : base(Fields)
        {
        }

        public override bool Verifie()
        {
            return RetourneValeur("no_magasin") != "%nil%";
        }
    }
}
