// Additions for 012 to the replacement of the product's TemplateObjet library (not in this repository): a voucher's flags, an object read from XML text.
namespace TemplateObjet
{
    /// <summary>Indicateurs d'un bon (colonne bon.flag).</summary>
    [System.Flags]
    public enum BonFlag { Aucun = 0, Edite = 1 }

    public partial class SerializableXml<T>
    {
        /// <summary>Objet lu dans le texte XML.</summary>
        public static T LoadFromXML(System.IO.TextReader Xml) { return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(Xml); }
    }
}

namespace TemplateObjet.ParamsControl
{
    public partial class ParamsComportement
    {
        /// <summary>Usage de la collection et de la saison dans la saisie d'un modèle (-1 : non utilisé).</summary>
        public int UCollection, USaison;
    }
}
