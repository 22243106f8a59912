using System.Threading;
using TemplateObjet;

namespace ImpressionDirect.Afficheur
{
    /// <summary>
    /// Travail en cours sur l'afficheur client (pole display). Aucun afficheur n'est branché ici : l'afficheur
    /// est une simple doublure, son travail en cours se termine aussitôt.
    /// </summary>
    public partial class GestionAfficheur : ProgressTraitment
    {
        /// <summary>Le travail en cours de l'afficheur du poste.</summary>
        public static readonly GestionAfficheur AfficheurEnCours = new GestionAfficheur();

        private readonly ManualResetEvent _Fini = new ManualResetEvent(true);

        /// <summary>Attend la fin du travail en cours (après SystemCancel : son arrêt).</summary>
        public void EndExecute()
        {
            _Fini.WaitOne();
        }
    }
}
