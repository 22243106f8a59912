// Additions for 020_norteRo (invoices) to the replacement of the product's ralrifen_Systeme library (not in this repository): the country's name.
namespace ralrifen_Systeme
{
    public partial class MetierPays
    {
        /// <summary>Nom du pays (colonne pays).</summary>
        public string GetPaysPays() { return (string)_Pays["pays"]; }
    }
}
