// Stand-in for the product's logger library (not in this repository): the exceptions of a journal line, and what is known of a coded error.
using System;
using System.Collections.Generic;

namespace logger
{
    public partial class LogLine
    {
        /// <summary>Exceptions de la ligne, de la première levée (Exception) à la plus profonde (InnerException).</summary>
        public List<Exception> GetExceptionsFirstToEnd()
        {
            List<Exception> L = new List<Exception>();
            for (Exception e = Exception; e != null; e = e.InnerException)
                L.Add(e);
            return L;
        }

        /// <summary>Les mêmes, de la plus profonde à la première.</summary>
        public List<Exception> GetExceptionsEndToFirst()
        {
            List<Exception> L = GetExceptionsFirstToEnd();
            L.Reverse();
            return L;
        }

        /// <summary>L'exception qui explique l'erreur : la première erreur codée de la chaîne, sinon l'exception de la ligne.</summary>
        public Exception PertinentException
        {
            get { return GetExceptionsFirstToEnd().Find(e => e is UEG_Exception) ?? Exception; }
        }

        /// <summary>Numéro de l'erreur codée (hexadécimal), vide sans erreur codée.</summary>
        public string ErrorNo
        {
            get
            {
                UEG_Exception U = PertinentException as UEG_Exception;
                return U == null ? "" : string.Format("0x{0:X}", U.UError.IdErr);
            }
        }
    }

    public partial class UErrorInfo
    {
        /// <summary>Causes connues et réparation de l'erreur ; vides ("*") quand rien n'en est connu.</summary>
        public string Cause = "";
        public string Solution = "";
    }
}
