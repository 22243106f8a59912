// Additions for 020_norteRo (inventory cron task) to the replacement of the product's logger library (not in this repository): finding a coded error in an exception chain and its texts.
using System;

namespace logger
{
    public partial class UEG_Exception
    {
        /// <summary>Première UEG_Exception de code Code dans la chaîne des InnerException (null sinon).</summary>
        public static UEG_Exception SearchFirstMatchingException(Exception e, uint Code)
        {
            for (; e != null; e = e.InnerException)
            {
                UEG_Exception u = e as UEG_Exception;
                if (u != null && u.UError.IdErr == Code) return u;
            }
            return null;
        }
    }

    public partial class UErrorInfo
    {
        /// <summary>Titre de l'erreur : son code (aucun catalogue des erreurs n'est livré).</summary>
        public string Titre { get { return string.Format("Erreur 0x{0:X}", IdErr); } }
    }
}
