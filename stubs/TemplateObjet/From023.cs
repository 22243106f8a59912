// Additions for 023 to the stand-in of the product's TemplateObjet library: the sub-traitments a traitment keeps running under it.
using System.Collections.Generic;

namespace TemplateObjet
{
    public partial class ProgressTraitment
    {
        private readonly HashSet<ProgressTraitment> _SubTraitments = new HashSet<ProgressTraitment>();

        /// <summary>Inscrit un sous-traitement en cours ; faux s'il l'est déjà</summary>
        public bool Register(ProgressTraitment Traitment) { lock (_SubTraitments) return _SubTraitments.Add(Traitment); }

        public void Unregister(ProgressTraitment Traitment) { lock (_SubTraitments) _SubTraitments.Remove(Traitment); }
    }
}
