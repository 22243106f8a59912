// Replaces the sales library ralrifen_Ventes, which this repository does not hold (the types 021's IEReplicateur names).
using RepGestionBase;
using TemplateObjet.API;

namespace ralrifen_Ventes
{
    /// <summary>Register settings of a sales day (handed to MAJJourneeNF525 by the "MAJVTE" command).</summary>
    public partial class ParameCaisse { }

    /// <summary>
    /// Fiscal (NF525) update of a sales day. The fiscal sales chain is not in this repository: the
    /// update refuses rather than pretend it ran.
    /// </summary>
    public partial class MAJJourneeNF525
    {
        readonly ParameCaisse _ParameCaisse;
        public MAJJourneeNF525(ParameCaisse ParameCaisse) { _ParameCaisse = ParameCaisse; }

        public ULogInfo MettreAJour(ContexteReplicateur Contexte)
        {
            throw new System.NotSupportedException("MAJJourneeNF525");
        }
    }
}
