// Addition for 009 to the replacement of the product's InfosReaders library (not in this repository): a shop's number as callers name it, its currency.
namespace InfosReaders
{
    public partial class InfosMagasin
    {
        public string NoMagasin { get { return No; } }
        /// <summary>Monnaie du magasin (magasin.no_monnaies).</summary>
        public InfosMonnaie Monnaie = new InfosMonnaie();
        public override string ToString() { return Libelle; }
    }

    public partial class InfosMonnaie
    {
        public string NoMonnaie = "";
    }
}
