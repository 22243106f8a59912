/*
 * Holds one shop's figures for one critmod, filled by CalculPrioReapro.Calcul: prices, stock,
 * sales, deliveries, open orders and the two sales indexes.
 */
namespace norteRo.StockMini
{
    public class InfoPerfMag
    {
        public decimal IndVte;
        public decimal PA;
        public decimal PV;
        public int Stock;
        public int Ventes;
        public int Livres;
        public decimal PourcentMarque;
        public int Commandes;
        public string Magasin = "";

        public InfoPerfMag()
        {
        }
    }
}
