/*
 * Shows an in-memory list of PromoUnite entries, hiding those whose Quarantaine is not Undefined
 * and labelling each shown line with a running number that _Action resets.
 */
namespace GestionVte.Lot.GestionPromo
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using  Listes;
	using RepCommon;
	using GestionBase;
	using LanveTo;
	using RepGestionBase;
	using IOLicence;
	using LoadResources;
	using System.Collections.Generic;
	using static norteRo.Metier.Mouvement.MetierLotPlan;

	class BrowsePromoUnite : BrowseMem<PromoUnite>
	{
		private System.ComponentModel.IContainer components;

		public BrowsePromoUnite()
		{
			InitializeComponent();
			AppelLigneParLigne += new TAppelLigneParLigne(BrowsePromoUnite_AppelLigneParLigne);
			ControleLigneParLigne += new TControleLigneParLigne(BrowsePromoUnite_ControleLigneParLigne);
			Action = _Action;
		}

		/// <summary>
		/// Same setup as the parameterless constructor, except the component is first added to the
		/// given container, which then disposes it with the others.
		/// </summary>
		public BrowsePromoUnite(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			AppelLigneParLigne += new TAppelLigneParLigne(BrowsePromoUnite_AppelLigneParLigne);
			ControleLigneParLigne += new TControleLigneParLigne(BrowsePromoUnite_ControleLigneParLigne);
			Action = _Action;
		}

		/// <summary>
		/// Running number for line labels; set back to zero by _Action and increased once per
		/// labelled line.
		/// </summary>
		int _Cpt;
		void _Action(List<PromoUnite> Liste)
		{
			_Cpt = 0;
		}

		void BrowsePromoUnite_ControleLigneParLigne(List<PromoUnite> Liste, PromoUnite DonneeDansListe, ref bool AfficherLigne)
		{
			// Only entries whose Quarantaine equals Undefined are displayed; a quarantined entry
			// is hidden but not removed from Liste.
			AfficherLigne = DonneeDansListe.Quarantaine == TypeQuarantaine.Undefined;
		}

		void BrowsePromoUnite_AppelLigneParLigne(List<PromoUnite> Liste, PromoUnite DonneeDansListe, BListViewItem Ligne)
		{
			// Labels follow call order: three calls after a reset give Elément 0, Elément 1 and
			// Elément 2.
			Ligne.data[0].donnee = LoadPack.StringFormat("Elément {0}", _Cpt);
			_Cpt++;
			// The entry itself goes in the slot at index Columns.Count, just past the visible
			// columns, so each line carries its source object.
			Ligne.data[Columns.Count].donnee = DonneeDansListe;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
