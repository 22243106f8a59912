// Additions for 021_mellaNia to the replacement of the product's TemplateObjet library (not in this repository).
namespace TemplateObjet
{
    public partial class ProgressStats
    {
        /// <summary>Asks a redraw of the progress; no window draws these stats in this replacement.</summary>
        public void Invalidate() { }
    }

    public partial class SerializableXml<T> where T : class
    {
        public static T LoadFromXML(System.IO.Stream Xml)
        {
            return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(Xml);
        }
    }
}

namespace TemplateObjet
{
    public partial class SerializableJSON<T>
    {
        /// <summary>Texte JSON de cet objet.</summary>
        public string ToJSON() { return ToJSON(this as T); }
    }

    /// <summary>Fichiers et dossiers.</summary>
    public static partial class IOPlus
    {
        /// <summary>Efface le dossier et tout ce qu'il contient.</summary>
        public static void DeleteDossier(string Dossier)
        {
            if (System.IO.Directory.Exists(Dossier))
                System.IO.Directory.Delete(Dossier, true);
        }
    }
}

namespace TemplateObjet.API
{
    public static partial class SUlogInfo
    {
        /// <summary>Renvoi vers le journal, ajouté au compte rendu d'une tâche.</summary>
        public static string GetLien(logger.ULog Log) { return " [" + Log.Name + "]"; }
    }
}

namespace TemplateObjet.ParamsControl
{
    public partial class ParamsComportement
    {
        /// <summary>Plus grand côté, en pixels, d'une photo importée.</summary>
        public int DiaporamaInsertPhotoMaxSize = 1024;
    }
}
