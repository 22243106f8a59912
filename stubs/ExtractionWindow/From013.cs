// Additions for 013 to the replacement of the product's ExtractionWindow library (not in this repository): the panel of a filter component.
using System.Windows.Forms;

namespace ExtractionWindow
{
    /// <summary>Panneau des filtres d'une extraction : le composant filtré (ExtractComponent) et son filtre XML.</summary>
    public partial class FiltersControl : UserControl
    {
        public FrontEndFilterComponent ExtractComponent { get; set; } = new FrontEndFilterComponent();
    }
}
