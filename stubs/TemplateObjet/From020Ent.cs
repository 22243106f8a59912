// Additions for 020_norteRo (entries, barcode files) to the replacement of the product's TemplateObjet library (not in this repository).
namespace TemplateObjet.API
{
    public partial class ULogInfo
    {
        public ULogInfo() { }
        /// <summary>Compte rendu du journal Log : les lignes que son système garde de ce journal et de ses sous-journaux, dans leur ordre.</summary>
        public ULogInfo(logger.ULog Log)
        {
            Log.LogSystem.OnLogFilesDo(null, System.DateTime.MinValue, System.DateTime.MaxValue, L =>
            {
                for (logger.ULog J = L.Entry.Log; J != null; J = J.Parent)
                    if (J == Log) { Messages.Add(L.Entry.Message); break; }
            }, null, null, null, false);
        }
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
