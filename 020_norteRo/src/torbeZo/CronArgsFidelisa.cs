/*
 * Argument set serialized to XML via `SerializableXml`; the defaults are `NbJ` 15, `Full` false,
 * no `DateRef` and an empty `Magasins` list.
 */
using System.Collections.Generic;

namespace torbeZo
{
    public class CronArgsFidelisa : TemplateObjet.SerializableXml<CronArgsFidelisa>
    {
        public int NbJ = 15;
        public bool Full = false;
        public System.DateTime? DateRef = null;
        public List<string> Magasins = new List<string>();
    }
}
