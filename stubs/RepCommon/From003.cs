// Additions for 003 to the replacement of the product's RepCommon library: an enum column shown by its values' descriptions; the store-department kinds.
using System;
using TemplateObjet.ParamsControl;

namespace RepCommon
{
    public static partial class ProcedureFormatage
    {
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
