// Stand-in for the product's logger library (not in this repository): journals, log levels and coded exceptions.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace logger
{
    public enum LogLevel { Debug, Info, Notice, Warning, Error, Critical, AUDIT, DEBUG = Debug, INFO = Info, WARNING = Warning, ERROR = Error }

    public enum ConsoleColorMode { NoColor, Color }

    /// <summary>Une ligne de journal.</summary>
    public partial class LogLine
    {
        public DateTime Date = DateTime.Now;
        public LogLevel Level;
        public ULog Log;
        public string Message;
        public Exception Exception;
        public override string ToString() { return string.Format("{0:HH:mm:ss} {1,-8} {2}: {3}", Date, Level, Log.Name, Message); }
    }

    /// <summary>Réceptacle des journaux : garde les lignes, les écrit sur la console ou dans un fichier.</summary>
    public partial class ULogSystem
    {
        public delegate void ULogCallbackHandler(LogLine logLine);
        /// <summary>Appelé pour chaque ligne retenue</summary>
        public ULogCallbackHandler LogsCallback;
        public LogLevel MinLevel = LogLevel.Info;
        public string FileName;
        private ConsoleColorMode? _Console;

        public void Init(string fileName, LogLevel minLevel) { FileName = fileName; MinLevel = minLevel; }
        public void RecordOnConsole(ConsoleColorMode mode = ConsoleColorMode.NoColor) { _Console = mode; }

        internal void Write(LogLine line)
        {
            if (line.Level < MinLevel) return;
            lock (this)
            {
                if (_Console != null)
                {
                    if (_Console == ConsoleColorMode.Color) Console.ForegroundColor = line.Level >= LogLevel.Error ? ConsoleColor.Red : line.Level == LogLevel.Warning ? ConsoleColor.Yellow : ConsoleColor.Gray;
                    Console.WriteLine(line);
                    if (_Console == ConsoleColorMode.Color) Console.ResetColor();
                }
                if (FileName != null) System.IO.File.AppendAllText(FileName, line + Environment.NewLine);
            }
            if (line.Level == LogLevel.AUDIT) AuditNF525?.Audit(line);
            LogsCallback?.Invoke(line);
        }
    }

    /// <summary>Une étape en cours d'un journal (Do) : se termine au Dispose.</summary>
    public partial class LogProcess : IDisposable
    {
        public readonly ULog Log;
        public readonly string Label;
        internal readonly string PreviousStep;
        internal LogProcess(ULog log, string label) { Log = log; Label = label; PreviousStep = log.CurrentStep; log.CurrentStep = label; }
        public void Dispose() { Log.CurrentStep = PreviousStep; }
    }

    /// <summary>Journal : application, thread ou opération (CreateLogOperation).</summary>
    public partial class ULog
    {
        public static readonly ULog AppLog = new ULog(new ULogSystem(), "app", null);
        [ThreadStatic] private static ULog _ThreadLog;
        /// <summary>Journal du thread courant (celui de l'application tant qu'aucun n'y est attaché).</summary>
        public static ULog ThreadLog { get { return _ThreadLog ?? AppLog; } set { _ThreadLog = value; } }

        public readonly ULogSystem LogSystem;
        public readonly string Name;
        public readonly ULog Parent;
        public bool Propagate;
        public string CurrentStep;
        public IPEndPoint RemoteEndPoint;
        public string User;

        public ULog(ULogSystem system, string name, ULog parent) { LogSystem = system; Name = name; Parent = parent; }

        public ULog CreateLogOperation(string name) { return new ULog(LogSystem, Name + "/" + name, this); }

        public void SetInformation(string user, int noMagasin, object tag, object context, IPEndPoint remote) { User = user; RemoteEndPoint = remote; }

        private static string Format(string fmt, object[] args) { return args == null || args.Length == 0 ? fmt : string.Format(fmt, args); }

        public void Log(LogLevel level, string fmt, params object[] args) { LogSystem.Write(new LogLine { Level = level, Log = this, Message = Format(fmt, args) }); }
        public void Log(LogLevel level, Exception e) { LogSystem.Write(new LogLine { Level = level, Log = this, Message = e.Message, Exception = e }); }
        public void Log(LogLevel level, Exception e, string fmt, params object[] args) { LogSystem.Write(new LogLine { Level = level, Log = this, Message = Format(fmt, args) + " : " + e.Message, Exception = e }); }

        public void Debug(string fmt, params object[] args) { Log(LogLevel.Debug, fmt, args); }
        public void Info(string fmt, params object[] args) { Log(LogLevel.Info, fmt, args); }
        public void Warning(string fmt, params object[] args) { Log(LogLevel.Warning, fmt, args); }
        public void Error(string fmt, params object[] args) { Log(LogLevel.Error, fmt, args); }
        public void Critical(string fmt, params object[] args) { Log(LogLevel.Critical, fmt, args); }
        public void Debug(Exception e) { Log(LogLevel.Debug, e); }
        public void Info(Exception e) { Log(LogLevel.Info, e); }
        public void Warning(Exception e) { Log(LogLevel.Warning, e); }
        public void Error(Exception e) { Log(LogLevel.Error, e); }
        public void Critical(Exception e) { Log(LogLevel.Critical, e); }
        public void Warning(Exception e, string fmt, params object[] args) { Log(LogLevel.Warning, e, fmt, args); }
        public void Error(Exception e, string fmt, params object[] args) { Log(LogLevel.Error, e, fmt, args); }

        /// <summary>Ouvre une étape (à fermer par using).</summary>
        public LogProcess Do(string fmt, params object[] args) { Log(LogLevel.Debug, fmt, args); return new LogProcess(this, Format(fmt, args)); }
        /// <summary>Ouvre une étape et l'inscrit au journal.</summary>
        public LogProcess DoAndLog(string fmt, params object[] args) { Log(LogLevel.Info, fmt, args); return new LogProcess(this, Format(fmt, args)); }
        /// <summary>Sous-étape de l'étape en cours.</summary>
        public void DoStep(string fmt, params object[] args) { CurrentStep = Format(fmt, args); }
        /// <summary>Change le libellé de l'étape en cours.</summary>
        public void DoChange(string fmt, params object[] args) { CurrentStep = Format(fmt, args); }

        public override string ToString() { return Name + (CurrentStep != null ? " (" + CurrentStep + ")" : ""); }
    }

    /// <summary>Exception portant un code d'erreur (enum décrit par [Description]) et ses arguments.</summary>
    public partial class UEG_Exception : Exception
    {
        public readonly Enum Code;
        public readonly object[] Args;

        public UEG_Exception(Enum code, params object[] args) : this(null, code, args) { }
        public UEG_Exception(Exception inner, Enum code, params object[] args) : base(Describe(code, args), inner) { Code = code; Args = args; }

        private static string Describe(Enum code, object[] args)
        {
            var field = code.GetType().GetField(code.ToString());
            var attr = field == null ? null : (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
            string fmt = attr != null ? attr.Description : code.ToString();
            try { return args == null || args.Length == 0 ? fmt : string.Format(fmt, args); }
            catch (FormatException) { return fmt + " " + string.Join(", ", args); }
        }

        /// <summary>Retourne la première exception du type donné dans la chaîne des InnerException (null sinon).</summary>
        public static Exception ContainsExceptionType(Exception e, Type type)
        {
            for (; e != null; e = e.InnerException)
                if (type.IsInstanceOfType(e)) return e;
            return null;
        }
    }
}
