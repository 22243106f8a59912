// Stand-in for the product's logger library (not in this repository): where the journal's NF525 audit lines go, and the replicator number of a log system.
namespace logger
{
    /// <summary>Destinataire des lignes d'audit NF525.</summary>
    public partial interface IAuditNF525Output
    {
        void Audit(LogLine Line);
    }

    public partial class ULogSystem
    {
        /// <summary>Destinataire courant des lignes d'audit (null : aucun).</summary>
        public IAuditNF525Output AuditNF525 { get; private set; }
        /// <summary>Journaux de débogage gardés.</summary>
        public bool DebugMode;

        /// <summary>Les lignes d'audit suivantes vont à Output.</summary>
        public void OpenAuditNF525(IAuditNF525Output Output) { AuditNF525 = Output; }

        public void ChangeNUR(int NUR) { this.NUR = NUR; }
    }

    public partial class LogLine
    {
        /// <summary>La ligne codée pour le service : date, niveau, journal, message.</summary>
        public string LogLineEncoded
        {
            get { return string.Join("\t", Date.ToUniversalTime().ToString("o"), Level, Log == null ? "" : Log.Name, (Message ?? "").Replace('\t', ' ').Replace('\n', ' ')); }
        }
    }
}

namespace logger
{
    public partial class ULog
    {
        public void Critical(System.Exception e, string fmt, params object[] args) { Log(LogLevel.Critical, e, fmt, args); }
    }
}
