/*
 * Rejects a record only when its type field is exactly "10"; a missing field reads as "%nil%" and
 * passes.
 */
using RepGestionBase.Replication;
using RepGestionBase.Metier;

namespace RepGestionBase.ControlCle
{
    public class K_Ean_Type : ControleurCle
    {
        public K_Ean_Type(Fields Fields)
            : base(Fields)
        {
        }

        public override bool Verifie()
        {
            if (RetourneValeur("type") == "10")
            {
                return false;
            }

            return true;
        }
    }
}
