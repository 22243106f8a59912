// Written for this repository: the plug-in (PlugInfos) adds a tab of type Analyses to the stock card, which the
// first commit does not hold. This one analyses the chosen models by shop: stock, sold and received quantities,
// sell-through rate and the stock's value at the average purchase price.
using System;
using System.Windows.Forms;
using Browse;
using LoadResources;
using RepCommon;

namespace FicheStock
{
    /// <summary>
    /// Onglet « Analyses » de la fiche stock : pour les modèles-critères choisis, une ligne par magasin (stock, quantités
    /// vendues et reçues, taux d'écoulement = vendu / (vendu + stock), valeur du stock au PAMP) et la ligne des totaux.
    /// </summary>
    public class Analyses : AvForm.FormFlottante.TabForm
    {
        /// <summary>Quantités et valeur par magasin des articles des modèles-critères {0} (paramètres de leurs numéros), puis la ligne des totaux (libellé : le paramètre {1}).</summary>
        const string _Table = "(SELECT mg.no_magasin, mg.code_magasin, mg.nom, SUM(a.stock) AS stock, SUM(a.qvt) AS qvt, SUM(a.qlv) AS qlv,"
            + " SUM(a.stock * COALESCE(a.pamp, 0)) AS valeur FROM article AS a JOIN magasin AS mg ON (mg.no_magasin = a.no_magasin)"
            + " WHERE a.no_critmod IN({0}) GROUP BY mg.no_magasin, mg.code_magasin, mg.nom"
            + " UNION ALL SELECT NULL, NULL, {1}, SUM(a.stock), SUM(a.qvt), SUM(a.qlv), SUM(a.stock * COALESCE(a.pamp, 0)) FROM article AS a WHERE a.no_critmod IN({0})) AS t";

        private readonly Browse.Browse _Liste = new Browse.Browse();
        private readonly IModele _InfoModele = new IModele();
        private TabFicheStock _Fiche;
        private string _Lu;

        public Analyses()
        {
            Name = "Analyses";
            Titre = LoadPack.Translate("Analyses");
            Text = Titre;
            _Liste.Dock = DockStyle.Fill;
            _Liste.ActiveLecture = false;
            _Liste.NomDeSauveGarde = "browse" + GetType();
            _Liste.SqlChampDeReference = "t.no_magasin";
            _Liste.SqlAddOrder = "t.no_magasin IS NULL, t.code_magasin";
            _Liste.Columns.AddRange(new Listes.BColumnHeader[] {
                _Colonne("Magasin", "t.nom", 160, ColumnCasing.Defaut),
                _Colonne("Stock", "t.stock", 70, ColumnCasing.Defaut),
                _Colonne("Vendus", "t.qvt", 70, ColumnCasing.Defaut),
                _Colonne("Reçus", "t.qlv", 70, ColumnCasing.Defaut),
                _Colonne("Écoulement %", "CASE WHEN t.qvt + t.stock > 0 THEN ROUND(100.0 * t.qvt / (t.qvt + t.stock), 1) ELSE 0 END", 90, ColumnCasing.Defaut),
                _Colonne("Valeur du stock", "ROUND(t.valeur, 2)", 110, ColumnCasing.Defaut) });
            _InfoModele.Dock = DockStyle.Top;
            Controls.Add(_Liste);
            Controls.Add(_InfoModele);
        }

        private static BrowseColumnHeader _Colonne(string Titre, string Champ, int Largeur, ColumnCasing Format)
        {
            return new BrowseColumnHeader { Text = LoadPack.Translate(Titre), ChampSQL = Champ, Width = Largeur, FormatChamp = Format };
        }

        /// <summary>La liste, lue pour les modèles-critères choisis dans la fiche.</summary>
        public Browse.Browse Liste { get { return _Liste; } }

        public override void ContextControlChanged(Control ContextControl, bool IsVisible)
        {
            TabFicheStock fiche = ContextControl as TabFicheStock;
            if (fiche != null)
            {
                if (_Fiche != fiche)
                {
                    _Fiche = fiche;
                    fiche.EvEventInfo += delegate (object sender, TabFicheStock.EventInfo e)
                    {
                        _InfoModele.ModifInfo(e.InfoCurrentModele);
                        if (Visible) _Lire();
                    };
                }
                if (IsVisible) _Lire();
            }
            base.ContextControlChanged(ContextControl, IsVisible);
        }

        /// <summary>Relit la liste si les modèles choisis ont changé.</summary>
        private void _Lire()
        {
            string[] nos = _Fiche.GetNoCritmods().ToArray();
            string lu = string.Join(", ", nos);
            if (lu == _Lu) return;
            _Lu = lu;
            _Liste.SqlValeurs.Clear();
            _Liste.SqlAddTable = string.Format(_Table, _Liste.SqlAddValeurs(nos), _Liste.SqlAddValeur(LoadPack.Translate("Total")));
            _Liste.GeneListe();
        }
    }
}
