/*
 * Groups the quantities (needed, available, ordered, reserved, ideal stock and its original value)
 * that StockArticle reads and writes, so several StockArticle objects can share one set.
 */
namespace norteRo.StockMini
{
    public class DonneeArt
    {
        public int QteNeeded;
        public int QteDispo;
        public int QteAlreadyOrdered;
        public int QteReserve;
        public int StockIdealOrigin;
        public int StockIdeal;
        private string _NoArticle = "";

        internal DonneeArt()
        {
        }

        public DonneeArt(string No_Article)
        {
            _NoArticle = No_Article;
        }
    }

}
