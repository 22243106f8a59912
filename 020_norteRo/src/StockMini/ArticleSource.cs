/*
 * Mutable record of one article's stock, minimum stock, sales, size order and shop or depot
 * details; its strings start empty and Code_Mag starts at -1 until set.
 */
namespace norteRo.StockMini
{
    public class ArticleSource
    {
        public int Stock;
        public int Stock_Mini;
        public int Nb_Vte;
        public int OrdreTaille;
        public bool IsDepot;
        public string No_article = "";
        public string No_Critmod = "";
        public string No_Mag = "";
        public string No_LibTaille = "";
        public string LibTaille = "";
        public int Code_Mag = -1;
        public string Nom_Mag = "";
        public string No_Art_Depot = "";
        public string Ville_Mag = "";
        public string Nom_Soc = "";

        public ArticleSource()
        {
        }
    }
}
