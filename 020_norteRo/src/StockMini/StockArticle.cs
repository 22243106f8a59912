/*
 * Represents one article in the restocking computation: its key, stock, sales, prices, size order
 * and shop, plus quantities that go through a DonneeArt object. When built with a dictionary,
 * every StockArticle with the same article number receives the same DonneeArt, so setting
 * QteNeeded, QteDispo, StockIdeal or any other of those quantities on one is seen by all of them.
 * Built through the first constructor, or with a null dictionary, an instance gets its own
 * DonneeArt.
 */
using System.Collections.Generic;

namespace norteRo.StockMini
{
    /// <summary>
    /// Classe représentant les données d'un article dans le computing de réassort
    /// </summary>
    public class StockArticle
    {
        public readonly ArticleKey Key;
        public int Stock;
        public int QteVendue;
        public decimal PA;
        public decimal PAHC;
        public decimal PV;
        public decimal PVHT;
        public readonly int OrdreTaille;
        public bool SansMouvement;
        public string NoMarque;

        private string _NoArticle = "";
        public string No_Article_Depot = "";
        public string No_Magasin = "";
        public int OrdrePrio = -1;

        //référence à des attributs communs à tous les articles
        private DonneeArt _DonneeArt;

        /// <summary>
        /// Quantité nécessaire pour atteindre le stock idéal
        /// </summary>
        public int QteNeeded
        {
            get
            {
                return _DonneeArt.QteNeeded;
            }
            set
            {
                _DonneeArt.QteNeeded = value;
            }
        }

        /// <summary>
        /// Quantité disponible dans le stock
        /// </summary>
        public int QteDispo
        {
            get
            {
                return _DonneeArt.QteDispo;
            }
            set
            {
                _DonneeArt.QteDispo = value;
            }
        }

        /// <summary>
        /// Quantité déjà commandé chez les fournisseurs
        /// </summary>
        public int QteAlreadyOrdered
        {
            get
            {
                return _DonneeArt.QteAlreadyOrdered;
            }
            set
            {
                _DonneeArt.QteAlreadyOrdered = value;
            }
        }

        /// <summary>
        /// Quantité reservé sur les commandes clients 
        /// </summary>
        public int QteReserve
        {
            get
            {
                return _DonneeArt.QteReserve;
            }
            set
            {
                _DonneeArt.QteReserve = value;
            }
        }

        public int StockIdealOrigin
        {
            get { return _DonneeArt.StockIdealOrigin; }
            set { _DonneeArt.StockIdealOrigin = value; }
        }

        public int StockIdeal
        {
            get { return _DonneeArt.StockIdeal; }
            set { _DonneeArt.StockIdeal = value; }
        }

        public string NoArticle
        {
            get { return _NoArticle; }
        }

        /// <summary>
        /// Gives this instance a private DonneeArt; NoArticle stays empty because _NoArticle is not
        /// set here.
        /// </summary>
        public StockArticle(ArticleKey ArtKey, int OrdreTaille)
        {
            Key = ArtKey;
            _DonneeArt = new DonneeArt("");
            this.OrdreTaille = OrdreTaille;
        }

        /// <summary>
        /// Looks up the DonneeArt for NoArt in DicDonneeArt and adds one on first use. For example,
        /// two StockArticle built with NoArt "X" and the same dictionary share one entry, so
        /// setting QteDispo to 4 on one makes the other return 4. A null NoArt with a non-null
        /// dictionary throws in the Dictionary lookup.
        /// </summary>
        public StockArticle(ArticleKey ArtKey, string NoArt, Dictionary<string, DonneeArt> DicDonneeArt, int OrdreTaille)
        {
            Key = ArtKey;
            this.OrdreTaille = OrdreTaille;

            _NoArticle = NoArt;
            if (DicDonneeArt != null)
            {
                if (!DicDonneeArt.ContainsKey(NoArt))
                {
                    DicDonneeArt.Add(NoArt, new DonneeArt(NoArt));
                }
                _DonneeArt = DicDonneeArt[NoArt];
            }
            else
            {
                // With no dictionary, the instance gets an unshared DonneeArt.
                _DonneeArt = new DonneeArt();
            }
        }
    }
}
