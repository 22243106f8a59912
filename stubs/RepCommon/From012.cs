// Additions for 012 to the replacement of the product's RepCommon library (not in this repository): prices and sizes shown in lists, the service's answer codes.
using System;
using System.Globalization;

namespace RepCommon
{
    public static partial class ProcedureFormatage
    {
        /// <summary>Prix affiché avec deux décimales, suivi du symbole de sa monnaie (Reader : prix [, symbole]) ; vide sans prix.</summary>
        public static string PPrix(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader)
        {
            if (Reader == null || Reader.Length == 0 || Reader[0] == null || Reader[0] is DBNull || Convert.ToString(Reader[0]) == "") return "";
            string prix = Convert.ToDecimal(Reader[0], CultureInfo.InvariantCulture).ToString("N2", CultureInfo.CurrentCulture);
            string symbole = Reader.Length > 1 && Reader[1] != null && !(Reader[1] is DBNull) ? Convert.ToString(Reader[1]).Trim() : "";
            return symbole == "" ? prix : prix + " " + symbole;
        }

        /// <summary>Taille affichée en majuscules (Reader : libellé de la taille).</summary>
        public static string PTaille(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader)
        {
            return Reader == null || Reader.Length == 0 ? "" : Convert.ToString(Reader[0], CultureInfo.InvariantCulture).Trim().ToUpper();
        }
    }
}

namespace RepCommon.Port
{
    /// <summary>Codes de réponse du service à un envoi d'instructions.</summary>
    public static partial class RepCode
    {
        /// <summary>Liste d'instructions exécutée (RepClient.stdAnswerCode.OK).</summary>
        public const int ReponseOK = 250;
    }
}

namespace RepCommon
{
    /// <summary>Modes de règlement.</summary>
    public static partial class ModReg
    {
        /// <summary>Type universel d'un règlement : bits 19 à 26 de reglement.flag (masque 133693440) ; la carte est celle de norteRo MetierReglement.CreateCarte.</summary>
        public enum RegleUniversel { Especes = 1 << 19, Cheque = 2 << 19, Carte = 6 << 19 }
    }
}
