// Additions for 012 to the replacement of the product's InfosReaders library (not in this repository): a currency's symbol.
namespace InfosReaders
{
    public partial class InfosMonnaie
    {
        /// <summary>Symbole de la monnaie (monnaies.symbole).</summary>
        public string Symbole = "";
    }
}
