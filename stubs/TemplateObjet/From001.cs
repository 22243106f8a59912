// Additions for 001 to the stand-in of the product's TemplateObjet library: a job's returned data and the plain callback.
using System;

namespace TemplateObjet
{
    /// <summary>Procédure sans argument (validation, annulation...).</summary>
    public delegate void TemplateDelegate();

    public partial class ProgressTraitment
    {
        /// <summary>Objet libre rendu par le traitement à celui qui l'attend.</summary>
        public object ContextReturnData;
    }
}

namespace TemplateObjet.ParamsControl
{
    public partial interface IParamsValues
    {
        /// <summary>Nom de l'utilisateur du profil.</summary>
        string Username { get; }
    }

    public partial class ParamsValues
    {
        public string Username { get; set; } = "";
    }

    public partial class ParamsSet
    {
        /// <summary>Les paramètres de l'emplacement Location (rubriques comprises) : All les prend tous, Bdd ceux que la base garde (tous sauf LocalUser).</summary>
        public ParamsSet FiltreSet(ParamLocation Location)
        {
            ParamsSet s = new ParamsSet();
            s.Categories.AddRange(Categories);
            s.Params.AddRange(Params.FindAll(p => Location == ParamLocation.All || p.Location == Location
                || (Location == ParamLocation.Bdd && p.Location != ParamLocation.LocalUser)));
            return s;
        }
    }
}

namespace TemplateObjet
{
    public static partial class EnumDescription
    {
        /// <summary>Description d'une valeur d'enum, sinon son texte.</summary>
        public static string ReturnDescription(object value)
        {
            return value is System.Enum ? ReturnDescription((System.Enum)value) : System.Convert.ToString(value);
        }

        /// <summary>Catégorie de la valeur ([Category], chemin "A\B"), sinon "".</summary>
        public static string ReturnCategory(System.Enum value)
        {
            var attr = (System.ComponentModel.CategoryAttribute)ReturnAttribute(typeof(System.ComponentModel.CategoryAttribute), value);
            return attr != null ? attr.Category : "";
        }
    }
}

namespace TemplateObjet.API
{
    public partial class FormatString
    {
        /// <summary>Les lignes du texte (fins de ligne \r\n, \n ou \r).</summary>
        public static string[] TransformIntoLines(string Texte)
        {
            return (Texte ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        }
    }
}
