/*
 * List view that shows display commands. The constructor registers a per-row callback, and that
 * callback shows only the first line of each command's text.
 */
using System;
using System.Collections.Generic;
using Listes;
using System.Windows.Forms;
using VegaControl;

namespace Parametrage.Controls.Afficheur
{
    public class BrowseAfficheur : BrowseMem<CommandeAffichage>
    {
        public BrowseAfficheur()
        {
            AppelLigneParLigne += _AfficheLigne;
        }

        void _AfficheLigne(List<CommandeAffichage> Liste, CommandeAffichage DonneeDansListe, BListViewItem Ligne)
        {
            Ligne.data[0].donnee = DonneeDansListe.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None)[0];
            // The command object itself is stored in the cell just past the visible columns.
            // ControlAfficheur reads it back from that cell when rows are reordered.
            Ligne.data[Columns.Count].donnee = DonneeDansListe;
        }
    }
}
