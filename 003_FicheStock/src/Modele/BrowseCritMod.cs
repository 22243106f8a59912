/*
 * Fills each row of an in-memory list view from a CritMod: the constructor hooks a per-row
 * callback, and that callback writes the visible cells, then stores the item and its Quarantaine
 * code in cells past the last column.
 */
using System.Collections.Generic;
using Listes;
using norteRo.Metier.Mouvement;

namespace FicheStock.Modele
{
    class BrowseCritMod : BrowseMem<MetierModele.CritMod>
    {
        public BrowseCritMod()
        {
            this.AppelLigneParLigne += new TAppelLigneParLigne(BrowseCritMod_AppelLigneParLigne);
        }

        private void BrowseCritMod_AppelLigneParLigne(List<MetierModele.CritMod> Liste, MetierModele.CritMod DonneeDansListe, BListViewItem Ligne)
        {
            Ligne.data[0].donnee = DonneeDansListe.Libelle;
            Ligne.data[1].donnee = DonneeDansListe.GetNiveau(1);
            Ligne.data[2].donnee = DonneeDansListe.GetNiveau(2);
            Ligne.data[3].donnee = DonneeDansListe.GetNiveau(3);
            Ligne.data[4].donnee = DonneeDansListe.GetNiveau(4);
            Ligne.data[5].donnee = DonneeDansListe.GetCollection();
            Ligne.data[6].donnee = DonneeDansListe.GetSaison();
            Ligne.data[7].donnee = DonneeDansListe.Pm;
            // Pm is written both as the cell value and as its check state, so that column shows a
            // ticked or empty box.
            if (DonneeDansListe.Pm)
                Ligne.data[7].Check = System.Windows.Forms.CheckState.Checked;
            else
                Ligne.data[7].Check = System.Windows.Forms.CheckState.Unchecked;

            // l'objet  pour la gestion de la sélection des lignes
            Ligne.data[this.Columns.Count].donnee = DonneeDansListe;
            // Quarantaine is cast to int and kept as text, one cell after the item itself.
            Ligne.data[this.Columns.Count + 1].donnee = ((int)DonneeDansListe.Quarantaine).ToString();
        }
    }
}
