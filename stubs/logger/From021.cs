// Replaces the import error codes of the logger library, which this repository does not hold (members 021 calls).
using System;
namespace logger
{
    public enum UEG_Erreur { DonneeAbsente }
}

namespace logger
{
    /// <summary>Error notifier (021 names it through an alias only).</summary>
    public static partial class Error { }
}

namespace logger
{
    public partial class NF525Audit
    {
        public void Audit140_ImportationDonnees(string Texte) { Audit140_ImportationDonnees(Texte, null); }
    }

    public partial class ULog
    {
        /// <summary>Début de ce qui compte pour HasErrors et HasWarning (la tâche en cours).</summary>
        private DateTime _Depuis = DateTime.MinValue;

        /// <summary>HasErrors et HasWarning ne comptent plus que les lignes écrites à partir de maintenant.</summary>
        public void MarquerDebut() { _Depuis = DateTime.Now; }

        /// <summary>Le journal a écrit une erreur (ou pire) depuis MarquerDebut.</summary>
        public bool HasErrors { get { return LogSystem.Contient(this, _Depuis, LogLevel.Error, LogLevel.Critical); } }
        /// <summary>Le journal a écrit un avertissement depuis MarquerDebut.</summary>
        public bool HasWarning { get { return LogSystem.Contient(this, _Depuis, LogLevel.Warning, LogLevel.Warning); } }
    }

    public partial class ULogSystem
    {
        internal bool Contient(ULog Log, DateTime Depuis, LogLevel Min, LogLevel Max)
        {
            lock (_Memoire)
                foreach (LogLine L in _Memoire)
                    if (L.Log == Log && L.Date >= Depuis && L.Level >= Min && L.Level <= Max)
                        return true;
            return false;
        }
    }
}

namespace logger
{
    public partial class NF525Audit
    {
        /// <summary>Exportation de données vers un autre système (événement 110).</summary>
        public void Audit110_ExportationDonnees(string Texte) { _Audit(110, Texte); }
    }
}
