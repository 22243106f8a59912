// Additions for 012 to the replacement of the product's ExtractionWindow library (not in this repository).
namespace ExtractionWindow
{
    public partial class FrontEndFilterComponent
    {
        /// <summary>Le filtre se recalcule à chaque changement (sinon à la demande).</summary>
        public bool ActifDynamique { get; set; } = true;
    }

    public partial class FiltersControl
    {
        /// <summary>Le choix de la quarantaine n'est pas proposé.</summary>
        public bool QuarantaineDisabled { get; set; }
    }
}
