/*
 * Fills each row of an in-memory list view from a Theme, writing its label in the first cell and
 * the Theme itself in the cell just past the last column.
 */
using System.Collections.Generic;
using Listes;
using norteRo.Metier.Mouvement;

namespace FicheStock.Modele
{
    class BrowseTheme : BrowseMem<MetierModele.Theme>
    {
        public BrowseTheme()
        {
            this.AppelLigneParLigne += new TAppelLigneParLigne(BrowseTheme_AppelLigneParLigne);
        }

        private void BrowseTheme_AppelLigneParLigne(List<MetierModele.Theme> Liste, MetierModele.Theme DonneeDansListe, BListViewItem Ligne)
        {
            Ligne.data[0].donnee = DonneeDansListe.Libelle;

            // l'objet  pour la gestion de la sélection des lignes
            Ligne.data[this.Columns.Count].donnee = DonneeDansListe;
        }
    }
}
