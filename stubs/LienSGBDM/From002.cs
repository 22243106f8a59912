// Additions for 002 to the replacement of the product's LienSGBDM library: the business context that a client action hands on.
using RepGestionBase;

namespace LienSGBDM
{
    public partial class ContexteFrontEnd
    {
        /// <summary>Le contexte métier de l'action (ce contexte même).</summary>
        public ContexteMetier ContexteMetier { get { return this; } }
    }
}
