// Additions for 013 to the plain stand-in for the product's report engine VReport (not in this repository).
using System.Globalization;

namespace VReport
{
    public partial class VReport
    {
        /// <summary>Construit l'état et rend sa mise en page imprimable.</summary>
        public virtual object Build(object Pool, object Traitment, CultureInfo Culture) { return new Formaters.PrintableFormater(); }
    }
}

namespace VReport.Formaters
{
    /// <summary>Mise en page d'un état, sans rendu.</summary>
    public partial class PrintableFormater : IPrintableFormater
    {
        public Utilitaires.XMargins Margins { get; set; }
    }
}
