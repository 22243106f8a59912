// Additions for 003 to the replacement of the product's RepCommon library: cell formats (enum descriptions, quantities by measure, prices shown only when set); the store-department kinds.
using System;
using TemplateObjet.ParamsControl;

namespace RepCommon
{
    public static partial class ProcedureFormatage
    {
        /// <summary>Quantité à la mesure : le texte déjà calculé de la cellule { quantité, texte }, sinon la quantité.</summary>
        public static string PSaisieMetrique(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            if (Reader == null || Reader.Length == 0 || Reader[0] == null || Reader[0] is DBNull) return "";
            if (Reader.Length > 1 && Reader[1] != null && !(Reader[1] is DBNull)) return Convert.ToString(Reader[1]);
            return Convert.ToString(Reader[0], System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>Prix (montant, puis symbole de la monnaie s'il est donné) ; rien pour un prix absent ou nul.</summary>
        public static string PPrixVide(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            if (Reader == null || Reader.Length == 0 || Reader[0] == null || Reader[0] is DBNull) return "";
            decimal v = Convert.ToDecimal(Reader[0]);
            if (v == 0) return "";
            string symbole = Reader.Length > 1 && Reader[1] != null && !(Reader[1] is DBNull) ? " " + Convert.ToString(Reader[1]) : "";
            return v.ToString("n2", System.Globalization.CultureInfo.CurrentCulture) + symbole;
        }

        /// <summary>Formatage d'une cellule qui porte une valeur de l'enum T : sa description.</summary>
        public partial class CEnum<T> where T : struct
        {
            public static string PEnum(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
            {
                if (Reader == null || Reader.Length == 0 || Reader[0] == null || Reader[0] is DBNull) return "";
                return TemplateObjet.EnumDescription.ReturnDescription((Enum)Enum.ToObject(typeof(T), Convert.ToInt64(Reader[0])));
            }
        }
    }

    /// <summary>Déclarations de la V3 ; TypeRayons n'est nommé par 003 que dans un alias, ses valeurs ne sont pas connues.</summary>
    public static partial class DecladeV3
    {
        public enum TypeRayons { }
    }
}
