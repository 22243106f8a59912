// Addition for 009 to the replacement of the product's DesignProgress library (not in this repository).
namespace DesignProgress
{
    public partial class Traitment
    {
        /// <summary>Les erreurs du traitement vont à TraitmentComplete (ce que ce remplacement fait toujours).</summary>
        public bool ThrowErrors;
    }
}
