// Additions for 020_norteRo to the replacement of the product's IOLicence library (not in this repository): the rights a set holds.
using System.Collections.Generic;

namespace IOLicence
{
    public partial class Rights
    {
        /// <summary>Droits accordés par l'ensemble.</summary>
        public List<CSTRights> GetActifRights() { return new List<CSTRights>(_Droits); }
    }
}
