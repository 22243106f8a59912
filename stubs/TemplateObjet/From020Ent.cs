// Additions for 020_norteRo (entries, barcode files) to the replacement of the product's TemplateObjet library (not in this repository).
namespace TemplateObjet.API
{
    public partial class ULogInfo
    {
        public ULogInfo() { }
        /// <summary>Compte rendu du journal Log (son nom et son étape en cours).</summary>
        public ULogInfo(logger.ULog Log) { Messages.Add(Log.ToString()); }
    }

    /// <summary>Comptes rendus des journaux des traitements.</summary>
    public static partial class SUlogInfo
    {
        public static ULogInfo GetUlogInfo(logger.ULog Log) { return new ULogInfo(Log); }
    }
}

namespace TemplateObjet.ParamsControl
{
    public partial class ParamsComportement
    {
        /// <summary>Les codes référence des modèles et critères sont générés : une entrée ne se clôture pas sans eux.</summary>
        public bool GenerationRefCode;
    }
}

namespace TemplateObjet.ParamsControl.TypeParametre
{
    /// <summary>La règle d'arrondi s'enregistre en XML (colonne typearrondi d'un plan de soldes).</summary>
    public partial class Arrondi : SerializableXml<Arrondi> { }
}
