/*
 * Ref_Action bound to the "entcde" table, with nothing else added.
 */
using norteRo.Metier.Mouvement;

namespace norteRo.Metier
{
    public class Ref_ACde : Ref_Action
    {
        public Ref_ACde()
            : base("entcde")
        {

        }

    }
}
