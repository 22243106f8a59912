/*
 * Popup form listing GrilleNiveau items in a BrowseRechercheRapide. A click or Return on a valid
 * selection raises EvGrilleNiveau with the item stored in the row, and Escape closes the form
 * without raising it; closing after a selection is left to the event's handler.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Listes;
using VegaControl;
using LoadResources;
using System.ComponentModel;

namespace LanveTo.GrilleNiveau
{
	/// <summary>
	/// Summary description for PopGrilleNiveau.
	/// </summary>
	partial class PopGrilleNiveau : AvForm.VForm
	{
		/// <summary>
		/// Evenement de saisissement
		/// </summary>
		[Category("PopGrilleNiveau"),
		Browsable(true),
		Description("Evénement de sélection")]
		public event EventHandler<EventArgsGrilleNiveau> EvGrilleNiveau;

		#region Propriété

		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<GrilleNiveau> Liste
		{
			get
			{
				return browseRechercheRapide1.Liste;
			}
			set
			{
				browseRechercheRapide1.Liste = value;
				// Setting the list rebuilds the rows synchronously, so the popup is filled before
				// it is shown.
				browseRechercheRapide1.GeneListeNonThread();
			}
		}

		#endregion

		/// <summary>
		///Constructeur 
		/// </summary>
		public PopGrilleNiveau()
		{
			InitializeComponent();
		}

		private void browseRechercheRapide1_Click(object sender, EventArgs e)
		{
			_Valide();
		}

		private void _Valide()
		{
			// Nothing is raised when the browse reports no valid selection.
			if(browseRechercheRapide1.SelectValide())
				if(EvGrilleNiveau != null)
					EvGrilleNiveau(this, new EventArgsGrilleNiveau((GrilleNiveau)browseRechercheRapide1.Items[browseRechercheRapide1.Selected].data[1].donnee));
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Return validates but is still passed on to the base handler, while Escape is
			// consumed by returning true.
			if(keyData == Keys.Return)
				_Valide();

			if(keyData == Keys.Escape)
			{
				this.Close();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
