// Stand-in for the product's TemplateObjet library (not in this repository): texts of enum values from their [Description].
using System;
using System.ComponentModel;

namespace TemplateObjet
{
    public static partial class EnumDescription
    {
        /// <summary>Attribut du type donné posé sur la valeur d'enum (null sinon).</summary>
        public static Attribute ReturnAttribute(Type attributeType, Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field == null ? null : Attribute.GetCustomAttribute(field, attributeType);
        }

        /// <summary>Description de la valeur ([Description], traduite), sinon son nom.</summary>
        public static string ReturnDescription(Enum value)
        {
            var attr = (DescriptionAttribute)ReturnAttribute(typeof(DescriptionAttribute), value);
            return attr != null ? LoadResources.LoadPack.Translate(attr.Description) : value.ToString();
        }
    }
}
