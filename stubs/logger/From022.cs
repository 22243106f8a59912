// Additions for 022 to the stand-in of the product's logger library: numeric error codes and the replication error list.
using System;
using System.ComponentModel;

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
    }

    /// <summary>Erreur codée levée par les outils de mappage et de mouvement.</summary>
    public partial class FENBEZO_Exception : UEG_Exception
    {
        public FENBEZO_Exception(Exception inner, int code, params object[] args) : base(inner, code, args) { }
    }
}
