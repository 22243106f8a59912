using System;
using System.Collections.Generic;
using System.Drawing;

namespace Listes
{
    /// <summary>
    /// Colours of the analysis rows (orders, receptions, sales, stock...): InitList adds one
    /// style per kind of row to a list, AffectCouleur gives a row the style of its kind on the
    /// cells from the first to the last column given to InitList.
    /// </summary>
    public partial class CouleurAnalyse
    {
        public enum InfoCouleur
        {
            Commandes, Receptions, ResaxStock, Stocks, Ventes,
            ecCommandeClientenAtt, ecCommandesFournisseurs, ecCommandesInternes_Exp, ecCommandesInternes_Rec,
            ecPerformance, ecPerformance2, ecReceptions, ecStockDebut, ecStocks, ecStocksAlerte, ecTransfertExpedition,
            ecTransfertReception, ecTransitExpedition, ecTransitReption, ecVenteRemise, ecVentes
        }

        private BListView _Liste;
        private int _PremiereColonne;
        private int _FinColonne;
        private int _PremierStyle;
        private readonly Dictionary<BListViewItem, InfoCouleur> _Lignes = new Dictionary<BListViewItem, InfoCouleur>();

        /// <summary>Background of each kind of row, in the order of InfoCouleur.</summary>
        private static readonly Color[] _Couleurs =
        {
            Color.FromArgb(255, 243, 214), Color.FromArgb(222, 245, 222), Color.FromArgb(236, 228, 250), Color.FromArgb(225, 238, 252), Color.FromArgb(252, 226, 226),
            Color.FromArgb(255, 236, 200), Color.FromArgb(255, 243, 214), Color.FromArgb(250, 236, 214), Color.FromArgb(240, 236, 214),
            Color.FromArgb(232, 232, 232), Color.FromArgb(240, 240, 240), Color.FromArgb(222, 245, 222), Color.FromArgb(214, 230, 246), Color.FromArgb(225, 238, 252), Color.FromArgb(255, 214, 214), Color.FromArgb(236, 228, 250),
            Color.FromArgb(228, 222, 250), Color.FromArgb(245, 236, 250), Color.FromArgb(240, 230, 250), Color.FromArgb(252, 236, 236), Color.FromArgb(252, 226, 226)
        };

        /// <summary>Adds the styles to the list; the coloured cells are those of columns PremiereColonne to FinColonne - 1.</summary>
        public void InitList(BListView Liste, int PremiereColonne, int FinColonne)
        {
            _Liste = Liste;
            _PremiereColonne = PremiereColonne;
            _FinColonne = FinColonne;
            _PremierStyle = Liste.StyleCase.Count;
            _Lignes.Clear();
            foreach (Color c in _Couleurs)
            {
                BStyle s = new BStyle();
                s.BackColor = c;
                s.ColorStyleDefaut = false;
                Liste.StyleCase.Add(s);
            }
        }

        public void AffectCouleur(BListViewItem Ligne, InfoCouleur Info)
        {
            _Lignes[Ligne] = Info;
            _Applique(Ligne, Info);
        }

        /// <summary>Gives the rows their colours again, for example after a column moved.</summary>
        public void AffectCouleur()
        {
            foreach (KeyValuePair<BListViewItem, InfoCouleur> l in _Lignes)
                _Applique(l.Key, l.Value);
        }

        private void _Applique(BListViewItem Ligne, InfoCouleur Info)
        {
            if (_Liste == null)
                return;
            for (int i = _PremiereColonne; i < _FinColonne && i < Ligne.data.Length; i++)
                Ligne.data[i].Apparence = _PremierStyle + (int)Info;
            _Liste.Invalidate(true);
        }
    }
}
