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
