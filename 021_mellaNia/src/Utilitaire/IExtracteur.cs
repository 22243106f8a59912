/*
 * Abstract base for extractors that holds the database connection and the progress tracker passed
 * at construction, plus an optional log set through SetLog. Subclasses supply replication sending,
 * schema and environment data. The base adds a scalar string query helper and logging shortcuts
 * that write to the log. The logging methods dereference the log directly, so SetLog must run
 * before Message, Warning, Erreur or WriteException.
 */
using System;
using System.Text;
using System.Data;
using System.Diagnostics;
using RepCommon;
using RepGestionSQL;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;
using IOLicence;
using logger;
using TemplateObjet.API;

using RepCommon.Constantes;

namespace mellaNia.Utilitaire
{
    public abstract class IExtracteur
    {
        protected IDbConnection _SqlConnection = null;
        protected ProgressTraitment _CronTraitment = null;
        internal ULog _ULog = null;

        public abstract NoReturns SendToReplicateur(ProgressTraitment Source, Instructions Instructions);
        public abstract NoReturns SendToReplicateur(ProgressTraitment Source, Instruction Instruction);

        public abstract ULogInfo SendToReplicateur(ContexteMetier ContexteMetier, String Commande, Object donnee);

        public abstract NoReturns SendToReplicateur(ProgressTraitment Source, Instruction Instruction, RepPriorities RepPriorities);
        public abstract NoReturns SendToReplicateur(ProgressTraitment Source, Instructions Instructions, RepPriorities RepPriorities);

        public abstract bool Graphique { get; }
        public abstract InfoTables InfoTables { get; }
        public abstract int ID { get; }
        public abstract string No_Profil { get; }

        public abstract string TmpPath { get; }

        public abstract ContexteMetier CreateContexteMetier();
        public abstract ContexteMetier CreateContexteMetier(ProgressTraitment CronTraitment);

        public void SetLog(ULog ULog)
        {
            _ULog = ULog;
        }

        public ULog GetLog()
        {
            return _ULog;
        }

        public bool IsLog()
        {
            return _ULog != null;
        }

        public ULogInfo GetULogInfo()
        {
            return SUlogInfo.GetUlogInfo(_ULog);
        }

        /// <summary>
        /// Replacing the connection affects later queries and, in subclasses that read the field at
        /// call time, later operations and contexts.
        /// </summary>
        public IDbConnection SqlConnection
        {
            get
            {
                return _SqlConnection;
            }
            set
            {
                _SqlConnection = value;
            }
        }

        public IExtracteur(ProgressTraitment CronTraitment, IDbConnection SqlConnection)
        {
            _SqlConnection = SqlConnection;
            _CronTraitment = CronTraitment;
        }

        /// <summary>
        /// Runs SQL and returns the first column of the first row as a string. It returns "%nil%"
        /// when that value is DB NULL and "" when no row comes back, so callers can tell the three
        /// cases apart; for example, a query matching no row yields "".
        /// </summary>
        public string DonneeMoiLeNoDe(ProgressTraitment Source, String SQL)
        {
            SQLDirectReader Reader = new SQLDirectReader(_SqlConnection, SQL);
            Reader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(reader_DatasTraitment);
            Reader.Execute(Source);
            return (String)Reader.ContextReturnData;
        }

        /// <summary>
        /// Further rows are ignored; the value is handed back to DonneeMoiLeNoDe through
        /// ContextReturnData.
        /// </summary>
        private void reader_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            if (SqlDataResult.DataReader.Read())
            {
                if (SqlDataResult.DataReader.IsDBNull(0))
                {
                    Reader.ContextReturnData = "%nil%";
                }
                else
                    Reader.ContextReturnData = SqlDataResult.DataReader.GetString(0);
            }
            else
                Reader.ContextReturnData = "";
        }

        public void Message(string Msg)
        {
            _ULog.Info(Msg);
        }

        public void Warning(string Msg)
        {
            _ULog.Warning(Msg);
        }

        public void Erreur(string Msg)
        {
            // l'erreur ne doit pas faire échouer tout le processus
            _ULog.Warning(Msg);
        }

        /// <summary>
        /// Logs the exception and then each inner exception as its own warning, outermost first,
        /// with newlines turned into &lt;br/&gt; and the source plus stack trace in italics; an
        /// exception wrapping one inner exception gives two warnings.
        /// </summary>
        public void WriteException(Exception e)
        {
            while (e != null)
            {
                // Source and StackTrace may be null for an exception that was never thrown.
                _ULog.Warning(e.Message.Replace("\n", "<br/>") + "<br/><br/><i>" +
                    (e.Source ?? "").Replace("\n", "<br/>") + (e.StackTrace ?? "").Replace("\n", "<br/>") + "</i>");

                e = e.InnerException;
            }
        }
    }
}
