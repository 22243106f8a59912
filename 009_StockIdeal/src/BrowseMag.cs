using System.Collections.Generic;
using System.Windows.Forms;
using Listes;
using norteRo.StockMini;

namespace StockIdeal
{
    /// <summary>
    /// Liste des magasins d'un réapprovisionnement, dans l'ordre de priorité : la case cochée dit si
    /// le magasin est actif en réception (MagR) ou en émission.
    /// </summary>
    public class BrowseMag : BrowseMem<Magasin>
    {
        /// <summary>Magasins récepteurs (true) ou émetteurs (false).</summary>
        public bool MagR { get; set; }

        public BrowseMag()
        {
            AppelLigneParLigne += Ligne;
        }

        private void Ligne(List<Magasin> Liste, Magasin Mag, BListViewItem Item)
        {
            Item.data[0].Donnee = Mag.Libelle;
            Item.data[0].Check = (MagR ? Mag.ActifR : Mag.ActifE) ? CheckState.Checked : CheckState.Unchecked;
            Item.data[Columns.Count].donnee = Mag;
        }

        /// <summary>Reconstruit la liste et sélectionne le magasin donné.</summary>
        public void GeneListeNonThread(object Selection)
        {
            GeneListe(Selection);
        }
    }

    /// <summary>Liste des fournisseurs d'un réapprovisionnement, dans l'ordre de priorité ; la case cochée dit s'il est actif.</summary>
    public class BrowseFourn : BrowseMem<Fournisseur>
    {
        public BrowseFourn()
        {
            AppelLigneParLigne += Ligne;
        }

        private void Ligne(List<Fournisseur> Liste, Fournisseur Fourn, BListViewItem Item)
        {
            Item.data[0].Donnee = Fourn.Nom;
            Item.data[0].Check = Fourn.Actif ? CheckState.Checked : CheckState.Unchecked;
            Item.data[Columns.Count].donnee = Fourn;
        }
    }
}
