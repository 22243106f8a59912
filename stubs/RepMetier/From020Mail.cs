// Additions for 020_norteRo (mailing, SMS options) to the replacement of the product's RepMetier library (not in this repository): the data check reported error by error.
using System;
using RepGestionBase;

namespace RepMetier
{
    public abstract partial class CMetier
    {
        /// <summary>Une erreur de ListCheckData ; l'abonné peut forcer sa validation.</summary>
        public partial class CheckDataEventArgs : EventArgs
        {
            public readonly int Erreur;
            public bool ForceValidation;
            public CheckDataEventArgs(int Erreur) { this.Erreur = Erreur; }
        }

        /// <summary>La sauvegarde fait avancer l'étape du traitement en cours (ce remplacement n'en tient pas).</summary>
        public bool ActiveAutoStepIndex = true;

        /// <summary>Message destiné à l'utilisateur final.</summary>
        public partial class EndUserMessage { }

        /// <summary>Vrai si aucune erreur (ListCheckData) ou si l'abonné les a toutes forcées ; EvCheckData reçoit chaque erreur.</summary>
        public bool CheckData(ContexteMetier ContexteMetier, EventHandler<CheckDataEventArgs> EvCheckData)
        {
            bool Valide = true;
            foreach (int Erreur in ListCheckData(ContexteMetier))
            {
                CheckDataEventArgs E = new CheckDataEventArgs(Erreur);
                if (EvCheckData != null) EvCheckData(this, E);
                Valide &= E.ForceValidation;
            }
            return Valide;
        }
    }
}

namespace RepGestionBase
{
    public static partial class ContexteMetierUseLog
    {
        /// <summary>Journal nommé du contexte, tracé ou non (Chrono : la durée figure dans le journal de toute façon).</summary>
        public static IDisposable UseLog(this ContexteMetier Contexte, string Nom, bool Tracer, bool Chrono) { return Contexte.UseLog(Nom, Tracer); }
    }
}
