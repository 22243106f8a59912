// Replaces the import error codes of the logger library, which this repository does not hold (members 021 calls).
namespace logger
{
    public enum UEG_Erreur { DonneeAbsente }
}

namespace logger
{
    /// <summary>Error notifier (021 names it through an alias only).</summary>
    public static partial class Error { }
}
