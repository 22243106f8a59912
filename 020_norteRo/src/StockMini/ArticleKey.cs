/*
 * Pairs a critmod number with a size number to identify an article; ToString renders it as "Crit
 * {critmod} | Taille {size}".
 */
namespace norteRo.StockMini
{
    public struct ArticleKey
    {
        public string NoCritmod;
        public string NoLibTaille;

        public ArticleKey(string NoCrit, string NoTaille)
        {
            NoCritmod = NoCrit;
            NoLibTaille = NoTaille;
        }

        public override string ToString()
        {
            return string.Format("Crit {0} | Taille {1}", NoCritmod, NoLibTaille);
        }
    }
}
