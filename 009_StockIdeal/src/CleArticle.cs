using System;
using norteRo.StockMini;

namespace StockIdeal
{
    /// <summary>
    /// Représente d'une manière très simple un article dans la gestion du stock.
    /// </summary>
    public struct CleArticle
    {
        public String NoCritmod;
        public String NoMagasin;
        public String NoLibTaille;

        public CleArticle(String NoCrit, String NoMag, String NoTaille)
        {
            NoCritmod = NoCrit;
            NoMagasin = NoMag;
            NoLibTaille = NoTaille;
        }

        public override string ToString()
        {
            // The store is left out of the text, so two keys that differ only by store print the
            // same.
            return String.Format("Crit {0} | Taille {1}", NoCritmod, NoLibTaille);
        }
    }
}
