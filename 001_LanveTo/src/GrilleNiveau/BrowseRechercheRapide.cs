/*
 * A one-column in-memory browse of GrilleNiveau items used inside the selection popup: the column
 * shows each item's label, and the item itself is stored in the row's second data slot so the
 * popup can hand back the chosen object.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Listes;

namespace LanveTo.GrilleNiveau
{
	public class BrowseRechercheRapide : BrowseMem<GrilleNiveau>
	{
		private BColumnHeader bColumnHeader1;

		public BrowseRechercheRapide()
		{
			bColumnHeader1 = new BColumnHeader();

			Columns.AddRange(new BColumnHeader[] { bColumnHeader1 });

			bColumnHeader1.AutoTrie = false;
			bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
			bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
			bColumnHeader1.IconPackImg = null;
			bColumnHeader1.ListView = this;
			bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			bColumnHeader1.PosIndex = 0;
			bColumnHeader1.Text = "Grille de niveau";
			bColumnHeader1.Width = 200;

			AppelLigneParLigne += new TAppelLigneParLigne(_AppelLigneParLigne);
		}

		/// <summary>
		/// Called for each row; data[1] is not shown as a column but is read back by
		/// PopGrilleNiveau._Valide as the selected GrilleNiveau.
		/// </summary>
		private void _AppelLigneParLigne(List<GrilleNiveau> Liste, GrilleNiveau DonneeDansListe, BListViewItem Ligne)
		{
			Ligne.data[0].donnee = DonneeDansListe.Libelle;

			Ligne.data[1].donnee = DonneeDansListe;
		}
	}

	public class GrilleNiveau
	{
		/// <summary>
		/// Empty by default; AvGrilleNiveau uses an empty id for its "select another grid" entry.
		/// </summary>
		public string No_GrilleNiveau = "";
		public string Libelle = "";
	}
}
