// Replaces the product's movement-list library (Mouvements; not in this repository): the windows that list the store movements of one kind (transfers, internal orders, receptions, wholesale) for chosen models.
using System.Windows.Forms;
using Browse;
using LoadResources;

namespace Mouvements
{
    /// <summary>
    /// Liste des mouvements magasin d'une sorte (typeent) qui portent sur les modèles-critères choisis : date,
    /// magasin, magasin lié, libellé, quantités ; SetCritmod choisit les modèles (et au besoin un mouvement).
    /// </summary>
    public abstract partial class ListeMouvements : AvForm.VForm
    {
        public readonly Browse.Browse browse = new Browse.Browse { Dock = DockStyle.Fill };
        /// <summary>Valeur de mvtmagasin.typeent des mouvements listés.</summary>
        protected abstract int TypeEnt { get; }

        protected ListeMouvements(string Titre)
        {
            Text = Titre;
            Size = new System.Drawing.Size(760, 420);
            browse.Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Date"), ChampSQL = "mm.t_dateoriginale", Width = 120 });
            browse.Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Magasin"), ChampSQL = "ma.nom", Width = 140 });
            browse.Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Magasin lié"), ChampSQL = "ml.nom", Width = 140 });
            browse.Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Libellé"), ChampSQL = "e.libelle", Width = 180 });
            browse.Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Qté"), ChampSQL = "SUM(d.qt_mvt)", Width = 60 });
            browse.Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Qté cde"), ChampSQL = "SUM(d.qt_cde)", Width = 60 });
            browse.SqlAddTable = "mvtmagasin mm JOIN mvtent e ON e.no_mvtent = mm.no_mvtent JOIN mvtlig l ON l.no_mvtmagasin = mm.no_mvtmagasin"
                + " LEFT JOIN mvtdet d ON d.no_mvtlig = l.no_mvtlig LEFT JOIN magasin ma ON ma.no_magasin = mm.no_magasin LEFT JOIN magasin ml ON ml.no_magasin = mm.no_magasinlien";
            browse.SqlChampDeReference = "mm.no_mvtmagasin";
            browse.SqlAddOrder = "mm.t_dateoriginale DESC";
            browse.ActiveLecture = false;
            Controls.Add(browse);
        }

        /// <summary>Les mouvements des modèles-critères NoCritmods.</summary>
        public void SetCritmod(params string[] NoCritmods)
        {
            browse.SqlValeurs.Clear();
            _Filtre("l.no_critmod IN (" + browse.SqlAddValeurs(NoCritmods) + ")");
        }

        /// <summary>Le mouvement No_MvtMagasin, pour le modèle-critère No_CritMod.</summary>
        public void SetCritmod(string No_MvtMagasin, string No_CritMod)
        {
            browse.SqlValeurs.Clear();
            _Filtre("mm.no_mvtmagasin = " + browse.SqlAddValeur(No_MvtMagasin) + " AND l.no_critmod = " + browse.SqlAddValeur(No_CritMod));
        }

        private void _Filtre(string Where)
        {
            browse.SqlAddWhere = "mm.quarantaine = 0 AND mm.typeent = " + browse.SqlAddValeur(TypeEnt) + " AND " + Where
                + " GROUP BY mm.no_mvtmagasin, mm.t_dateoriginale, ma.nom, ml.nom, e.libelle";
            browse.GeneListe();
        }
    }

    /// <summary>Préparations de transfert et commandes internes.</summary>
    public partial class ListeTransfertCommande : ListeMouvements
    {
        public ListeTransfertCommande() : base(LoadPack.Translate("Préparations de transfert et commandes internes")) { }
        protected override int TypeEnt { get { return 0x20; } }
    }

    /// <summary>Transferts de marchandises (émissions).</summary>
    public partial class ListeTransfert : ListeMouvements
    {
        public ListeTransfert() : base(LoadPack.Translate("Transferts de marchandises")) { }
        protected override int TypeEnt { get { return 0x40; } }
    }

    /// <summary>Réceptions et contrôles de transfert.</summary>
    public partial class ListeTransfertReception : ListeMouvements
    {
        public ListeTransfertReception() : base(LoadPack.Translate("Réceptions et contrôles de transfert")) { }
        protected override int TypeEnt { get { return 0x80; } }
    }

    /// <summary>Rétrocessions et ventes en gros.</summary>
    public partial class ListeVenteGros : ListeMouvements
    {
        public ListeVenteGros() : base(LoadPack.Translate("Rétrocessions et ventes en gros")) { }
        protected override int TypeEnt { get { return 0xC0; } }
    }
}
