// Addition for 009 to the replacement of the product's ExtractionWindow library (not in this repository): the designer's constructor.
using System.ComponentModel;

namespace ExtractionWindow
{
    public partial class FrontEndFilterComponent
    {
        public FrontEndFilterComponent(IContainer Container) : this() { }
    }
}

namespace ExtractionWindow
{
    public partial class FrontEndFilterComponent
    {
        /// <summary>Filtre enregistré auquel le composant appartient (nom, numéro), "" si aucun.</summary>
        public string Name_OwnedFilter { get; set; } = "";
        public string No_OwnedFilter { get; set; } = "";

        /// <summary>Les filtres imposés à la session.</summary>
        public static FrontEndFilterComponent CurrentSessionFF
        {
            get { FrontEndFilterComponent f = new FrontEndFilterComponent(); if (SessionForcedDataFilters != "") f.XMLFilter = SessionForcedDataFilters; return f; }
        }

        public string ToXML() { return XMLFilter; }
    }
}
