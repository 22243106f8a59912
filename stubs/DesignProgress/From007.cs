// Additions for 007 to the replacement of the product's DesignProgress library: a treatment run on the caller's thread with no window,
// and the error its end reported.
using System;

namespace DesignProgress
{
    public partial class Traitment
    {
        /// <summary>Erreur de la dernière exécution (null : aucune), connue à sa fin.</summary>
        public Exception Exception { get; private set; }

        /// <summary>Procédure du traitement sur le fil de l'appelant, sans fenêtre.</summary>
        public void Execute() { Execute((System.Windows.Forms.Form)null); }
    }
}
