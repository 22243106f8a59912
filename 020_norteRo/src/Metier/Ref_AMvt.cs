
/*
 * Ref_Action bound to the "entmvt" table, with nothing else added.
 */
using norteRo.Metier.Mouvement;

namespace norteRo.Metier
{
    public class Ref_AMvt : Ref_Action
    {
        public Ref_AMvt()
            : base("entmvt")
        {

        }
    }
}
