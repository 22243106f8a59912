/*
 * Holds the XML-serialized settings of a database save task: the target FTP URL, what to save, and
 * a file-name template expanded on each read of FileName.
 */
using System;
using System.Xml.Serialization;

using TemplateObjet;

using NetworkLayer.Utilitaires;

using LoadResources;

using RepClient.Constantes;

namespace RepGestionBase.Utilitaire.TacheCron
{
    public class CronArgsSaveBDD : SerializableXml<CronArgsSaveBDD>
    {
        public VNWURL FTP_URL = new VNWURL();

        /// <summary>
        /// The default {j} expands to the weekday name, so save files under the default template
        /// reuse seven names in rotation.
        /// </summary>
        public string Name = LoadPack.ProductName + "-{j}";

        public SauvegardeConfig SaveCfg = SauvegardeConfig.All;

        [XmlIgnore]
        public string FileName
        {
            get
            {
                var de = DateTime.Now;
                // Expands the same placeholders as the report arguments, from local time, and
                // appends a fixed save extension.
                return Name
                .Replace("{y}", de.Year.ToString())
                .Replace("{y2}", de.Year.ToString().Substring(2))
                .Replace("{m}", String.Format("{0:00}", de.Month))
                .Replace("{d}", String.Format("{0:00}", de.Day))
                .Replace("{j}", String.Format("{0}", de.DayOfWeek))
                .Replace("{ja}", String.Format("{0:000}", de.DayOfYear))
                .Replace("{h}", String.Format("{0:00}", de.Hour))
                .Replace("{i}", String.Format("{0:00}", de.Minute))
                .Replace("{s}", String.Format("{0:00}", de.Second))
                + ".rensaren.sav";
            }
        }
    }
}
