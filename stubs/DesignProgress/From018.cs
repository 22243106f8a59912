// Addition for 018 to the replacement of the product's DesignProgress library (not in this repository): 018's files import its Forms namespace but call nothing in it.
namespace DesignProgress.Forms
{
    internal static partial class EspaceForms { }
}

namespace DesignProgress
{
    using System;
    using System.Windows.Forms;

    public partial class Traitment
    {
        /// <summary>Procédure du traitement sur le fil de l'appelant ; sa fin (erreur comprise) passe à TraitmentComplete.</summary>
        public void Execute(Form Form)
        {
            Exception error = null;
            try { OnTraitment(); }
            catch (Exception e) { error = e; }
            _Complete(error);
        }

        /// <summary>Fin appelée si le traitement s'est fini sans erreur.</summary>
        public Traitment OnNoError(Action<Traitment> Fin)
        {
            TraitmentComplete += (Traitment Source, Exception Error, ref bool ExceptionHandled) => { if (Error == null) Fin(Source); };
            return this;
        }
    }
}
