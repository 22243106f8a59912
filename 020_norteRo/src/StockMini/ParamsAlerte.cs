/*
 * Alert settings serialized as XML: an alert kind code and a decimal coefficient.
 */
using TemplateObjet;
using logger;

namespace norteRo.StockMini
{
    public class ParamsAlerte : SerializableXml<ParamsAlerte>
    {
        public int TypeAlerte;
        public decimal Coefficient;
    }
}
