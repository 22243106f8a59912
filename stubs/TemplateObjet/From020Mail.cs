// Additions for 020_norteRo (mailing vouchers) to the replacement of the product's TemplateObjet library (not in this repository): a rounding rule kept as XML.
namespace TemplateObjet.ParamsControl.TypeParametre
{
    [System.Serializable]
    public partial class Arrondi : SerializableXml<Arrondi> { }
}
