// Additions for 022 to the stand-in of the product's logger library: numeric error codes and the replication error list.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace logger
{
    /// <summary>Erreurs du moteur de réplication et de l'accès SQL.</summary>
    public enum UEG_Errors
    {
        [Description("Erreur SQL : {0}")] SQL_ExceptionWithDetail = 0x1000003,
        [Description("Insertion ignorée : la table {0} a déjà le numéro interne {1}")] REP_InsertExistInterne = 0x1000010,
        [Description("Mise à jour ignorée : le numéro interne {0} n'existe pas dans la table {1}")] REP_UpdateNotInterne = 0x1000011,
        [Description("Numéro magique inconnu pour {0}.{1}")] REP_MagicError = 0x1000012,
        [Description("Le réplicateur n°{0} ne peut pas écrire les numéros du réplicateur n°{1} ({2})")] UEG_BADNUR = 0x1000013,
    }

    /// <summary>Erreurs applicatives des instructions.</summary>
    public enum ErreurAppli
    {
        [Description("Instruction {0} : le numéro magique du champ {1} n'a pas de valeur")] NEL_I_INSTRUCTION_MAGIC_MANQUANTE = 0x1000130,
    }

    /// <summary>Erreurs des pièces jointes.</summary>
    public enum HErreurGET
    {
        [Description("L'image choisie est trop grosse (plus de {0} Mo)")] ImageChoisieTropGrosse = 0x1000150,
    }

    /// <summary>Identifiant d'une erreur codée.</summary>
    public partial class UErrorInfo
    {
        public readonly uint IdErr;
        public UErrorInfo(uint IdErr) { this.IdErr = IdErr; }
    }

    public partial class UEG_Exception
    {
        /// <summary>Code numérique de l'erreur (0 si l'erreur a un code enum).</summary>
        public readonly int ErrorCode;

        public UEG_Exception(int code, params object[] args) : this(null, code, args) { }

        public UEG_Exception(Exception inner, int code, params object[] args)
            : base(string.Format("Erreur 0x{0:X}{1}", code, args == null || args.Length == 0 ? "" : " : " + string.Join(", ", args)), inner)
        {
            ErrorCode = code;
            Args = args;
        }

        public UEG_Exception(uint code, params object[] args) : this(null, unchecked((int)code), args) { }

        public UEG_Exception(Exception inner, uint code, params object[] args) : this(inner, unchecked((int)code), args) { }

        /// <summary>Identifiant de l'erreur (code numérique ou valeur de l'enum).</summary>
        public UErrorInfo UError { get { return new UErrorInfo(Code != null ? Convert.ToUInt32(Code) : unchecked((uint)ErrorCode)); } }
    }

    /// <summary>Signatures et empreintes des données fiscales (clé RSA du poste, créée au premier usage).</summary>
    public static partial class Crypte
    {
        private static RSACryptoServiceProvider _Cle;

        /// <summary>Fichier de la clé : RENSAREN_NF525_KEY, sinon rensaren/nf525-key.xml des données de l'application.</summary>
        public static string FichierCle
        {
            get
            {
                string F = Environment.GetEnvironmentVariable("RENSAREN_NF525_KEY");
                return !string.IsNullOrEmpty(F) ? F : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "rensaren", "nf525-key.xml");
            }
        }

        private static RSACryptoServiceProvider Cle
        {
            get
            {
                lock (typeof(Crypte))
                {
                    if (_Cle == null)
                    {
                        RSACryptoServiceProvider R = new RSACryptoServiceProvider(2048);
                        if (File.Exists(FichierCle)) R.FromXmlString(File.ReadAllText(FichierCle));
                        else
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(FichierCle));
                            File.WriteAllText(FichierCle, R.ToXmlString(true));
                        }
                        _Cle = R;
                    }
                    return _Cle;
                }
            }
        }

        public static HashAlgorithm CreerAlgorithmeDeHash() { return SHA256.Create(); }

        /// <summary>Signature (base 64) d'une empreinte SHA-256.</summary>
        public static string SignerHash(byte[] Hash) { return Convert.ToBase64String(Cle.SignHash(Hash, CryptoConfig.MapNameToOID("SHA256"))); }

        public static bool VerifierHash(byte[] Hash, string Signature)
        {
            try { return Cle.VerifyHash(Hash, CryptoConfig.MapNameToOID("SHA256"), Convert.FromBase64String(Signature)); }
            catch (FormatException) { return false; }
        }

        private static byte[] _Hash(string Texte)
        {
            using (HashAlgorithm H = CreerAlgorithmeDeHash()) return H.ComputeHash(Encoding.UTF8.GetBytes(Texte ?? ""));
        }

        /// <summary>Signature (base 64) d'un texte.</summary>
        public static string Signer(string Texte) { return SignerHash(_Hash(Texte)); }

        public static bool Verifier(string Texte, string Signature) { return VerifierHash(_Hash(Texte), Signature); }

        /// <summary>Empreinte MD5 (hexadécimal) d'un texte.</summary>
        public static string BaseMd5(string Texte)
        {
            using (MD5 M = MD5.Create()) return BitConverter.ToString(M.ComputeHash(Encoding.UTF8.GetBytes(Texte ?? ""))).Replace("-", "").ToLower();
        }
    }

    /// <summary>Textes des événements d'audit.</summary>
    public static partial class StringAudit
    {
        /// <summary>Texte sur une ligne : retours à la ligne et tabulations remplacés par des espaces.</summary>
        public static string FormatAuditNF(string Texte)
        {
            return Texte == null ? "" : Texte.Replace("\r", " ").Replace("\n", " ").Replace("\t", " ").Trim();
        }
    }

    /// <summary>Journal des événements fiscaux (NF525) d'un journal : lignes de niveau AUDIT avec leur code.</summary>
    public partial class NF525Audit
    {
        private readonly ULog _Log;
        public NF525Audit(ULog Log) { _Log = Log; }

        private void _Audit(int Code, string Texte) { _Log.Log(LogLevel.AUDIT, "NF525 {0} {1}", Code, Texte); }

        public void Audit20_ArchivageFiscalPeriode(string Texte) { _Audit(20, Texte); }
        public void Audit30_ArchivageFiscalExercice(string Texte) { _Audit(30, Texte); }
        public void Audit90_DefautIntegrite(string Texte) { _Audit(90, Texte); }

        public void Audit270_ModificationParametre(string Parametre, string Ancien, string Nouveau, string Complement = null)
        {
            _Audit(270, string.Format("{0} : {1} -> {2}{3}", Parametre, Ancien, Nouveau, Complement == null ? "" : " (" + Complement + ")"));
        }
    }

    public partial class ULog
    {
        public NF525Audit NF525 { get { return new NF525Audit(this); } }

        /// <summary>Identifiant du journal dans le système de journaux.</summary>
        public string CtxLogId { get { return Name; } }
    }

    public partial class LogLine
    {
        public string LineBody { get { return Log.Name + ": " + Message; } }
    }

    /// <summary>Ligne relue d'un système de journaux.</summary>
    public partial class LogFileLine
    {
        public readonly LogLine Entry;
        public LogFileLine(LogLine Entry) { this.Entry = Entry; }
    }

    public partial class ULogSystem
    {
        /// <summary>Numéro du réplicateur dont le système tient les journaux.</summary>
        public int NUR;

        /// <summary>Lignes gardées en mémoire (les 10000 dernières).</summary>
        private readonly LinkedList<LogLine> _Memoire = new LinkedList<LogLine>();

        public ULogSystem()
        {
            LogsCallback += L => { lock (_Memoire) { _Memoire.AddLast(L); if (_Memoire.Count > 10000) _Memoire.RemoveFirst(); } };
        }

        /// <summary>
        /// Passe à Action les lignes gardées entre Debut et Fin (UTC) des réplicateurs NURs,
        /// du journal LogId (et de ses sous-journaux si Enfants) ou du contexte CtxId.
        /// </summary>
        public void OnLogFilesDo(object Traitment, DateTime Debut, DateTime Fin, Action<LogFileLine> Action, int[] NURs, string LogId, string CtxId, bool Enfants)
        {
            LogLine[] Lignes;
            lock (_Memoire) { Lignes = new LogLine[_Memoire.Count]; _Memoire.CopyTo(Lignes, 0); }
            if (NURs != null && Array.IndexOf(NURs, NUR) < 0) return;
            string Id = CtxId ?? LogId;
            foreach (LogLine L in Lignes)
            {
                DateTime D = L.Date.ToUniversalTime();
                if (D < Debut || D > Fin) continue;
                if (Id != null && L.Log.Name != Id && !(Enfants && L.Log.Name.StartsWith(Id + "/"))) continue;
                Action(new LogFileLine(L));
            }
        }
    }

    /// <summary>Erreur codée levée par les outils de mappage et de mouvement.</summary>
    public partial class FENBEZO_Exception : UEG_Exception
    {
        public FENBEZO_Exception(Exception inner, int code, params object[] args) : base(inner, code, args) { }
    }
}
