/*
 * Lists lot plans from the lotplan table, plus two browse forms that differ only in how a deleted
 * record becomes a replication instruction. The browse also selects each row's maj flag. IconMaj
 * turns that flag into a row appearance, and reActivation1_EvCanModif uses it to block edits. A
 * filter component received from a plug-in is handed to every browse event.
 */
using Browse;
using IOLicence;
namespace GestionVte.Lot
{
	#region Using Directives
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data.Common;
	using RepCommon;
	using Templates;
	using Listes;
	using Filters;
	using LanveTo;
	using RepGestionBase;
	using GestionBase;
	using LoadResources;

	using PlugIns;
	#endregion

	#region Fenêtre TemplateRecords
	/// <summary>
	/// The delete instruction is built by Delete.Critmod from the reference and quarantine value
	/// passed in.
	/// </summary>
	sealed class TemplateLot : TemplateRecord.BrowseForm
	{
		protected override RepGestionBase.Replication.Instruction InstructionDelete(string reference, string Quarantaine)
		{
			return Delete.Critmod(reference, Quarantaine);
		}
	}
	#endregion
	#region Fenêtre TemplateRecords
	/// <summary>
	/// Same as TemplateLot, but the delete instruction comes from MetierLotPlan's
	/// PromoGroup.Delete.
	/// </summary>
	sealed class TemplateLot2 : TemplateRecord.BrowseForm
	{
		protected override RepGestionBase.Replication.Instruction InstructionDelete(string reference, string Quarantaine)
		{
			return norteRo.Metier.Mouvement.MetierLotPlan.PromoGroup.Delete(reference, Quarantaine);
		}
	}

	
	#endregion
	#region TemplateLotPlan
	/// <summary>
	/// Description résumée de GestionLot.
	/// </summary>
	sealed class GestionLot : ManagingWindow
	{
		#region Window Contruction
		Filters.FilterComponent _FilterComponent;

		private System.ComponentModel.IContainer components;
		private Browse.BrowseColumnHeader bLibelle;
		private Browse.BrowseColumnHeader bDateDebut;
		private Browse.BrowseColumnHeader bDateFin;
		private System.Windows.Forms.ImageList imageList1;
		private Listes.BStyle bStyleAucun;
		private Listes.BStyle bStylePartiel;
		private Listes.BStyle bStyleTotal;
		private Listes.BStyle bStyleAnn;
		private TelleLio.ReActivation reActivation1;

		public GestionLot()
		{
			InitializeComponent();
			// Images are added in this order so that indexes 0, 1 and 2 match the ImageIndex
			// values set on bStyleAucun, bStylePartiel and bStyleTotal.
			imageList1.Images.Add(LoadPack.Images("EnAttente"));
			imageList1.Images.Add(LoadPack.Images("MiseJourErr"));
			imageList1.Images.Add(LoadPack.Images("MiseJourOK"));

			bLibelle.InfoToolTip = LoadPack.Translate("?IMG<MiseJourOK> lots terminés\n?IMG<MiseJourErr> Lots indisponibles pour le moment");

			// IconMaj runs for each row read, so the maj flag selected through SqlAddColSelect can
			// drive that row's appearance.
			browse.procGT = IconMaj;

			base.EvPlugIn += new EventHandler(ModificationMassif_EvPlugIn);
		}

		private void ModificationMassif_EvPlugIn(object sender, EventArgs e)
		{
			// Without plug-in parameters the field keeps its value, so it stays null unless a
			// plug-in supplied a filter component; other parameter types are ignored.
			if (ParamPlug != null)
			{
				object[] plugParam = (object[])ParamPlug;
				if ((PluginSelectList.TypeParam)plugParam[0] != PluginSelectList.TypeParam.FilterComponent)
					return;

				_FilterComponent = (Filters.FilterComponent)plugParam[1];
			}
		}
		/// <summary>
		/// Ordinal of the maj column, looked up on the first row and reused afterwards; -1 means
		/// not yet resolved.
		/// </summary>
		int _Pos = -1;
		private void IconMaj(IDataReader Reader, int l, Browse.BrowseColumnHeader[] TmpTableColAdd, Listes.BListViewItemCollection items, Listes.BListViewItem Item)
		{
			// The current record's row has just been appended, so the last item in the collection
			// is the one to style.
			Listes.BListViewItem b = items[items.Count - 1];

			if (_Pos == -1)
				_Pos = Reader.GetOrdinal("maj");

			int flag = Reader.GetInt32(_Pos);
			// Selected rows keep their selection look; others get Third for NonMaj, Fourth for
			// SelectMaj and Secondary for any other flag value.
			if (b.data[0].Apparence != BListViewItem.Apparences.Selected)
			{
				if (flag == (int)OpMaj.NonMaj)
					b.data[0].Apparence = BListViewItem.Apparences.Third;
				else if (flag == (int)OpMaj.SelectMaj)
					b.data[0].Apparence = BListViewItem.Apparences.Fourth;
				else
					b.data[0].Apparence = BListViewItem.Apparences.Secondary;
			}
		}

		private void reActivation1_EvCanModif(Listes.ListeAvecBouton Source, Listes.ListeAvecBouton.EventCanModifEventArgs Args)
		{
			// Column 0 custom data holds the maj value; a NonMaj row is refused for modification,
			// and any other state leaves CanModify untouched.
			OpMaj _Maj = (OpMaj)Convert.ToInt32(((Browse.Browse)Source).GetCustomData(Args.Ligne, 0));
			if (_Maj != OpMaj.NonMaj)
				return;

			Args.CanModify = false;
		}

		/// <summary>
		/// A chaque créationdu browse on met à jour le parameter en mode filter component
		/// </summary>
		private void browse_EventCreation(object sender, BrowseEventDataArgs e)
		{
			// Wired to the creation, modification, deletion and selection events, so each one
			// passes the current filter component, possibly null, as the browse context.
			e.BrowseContext = new object[] {_FilterComponent};
		}



		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		
		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.bLibelle = new Browse.BrowseColumnHeader();
            this.bDateDebut = new Browse.BrowseColumnHeader();
            this.bDateFin = new Browse.BrowseColumnHeader();
            this.bStyleAucun = new Listes.BStyle();
            this.bStylePartiel = new Listes.BStyle();
            this.bStyleTotal = new Listes.BStyle();
            this.bStyleAnn = new Listes.BStyle();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.reActivation1 = new TelleLio.ReActivation();
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox)).BeginInit();
            this.vTabControl.SuspendLayout();
            this.vTabPageMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // vSeparator1
            // 
            this.vSeparator1.Size = new System.Drawing.Size(472, 16);
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // 
            // vSeparator2
            // 
            this.vSeparator2.Location = new System.Drawing.Point(8, 253);
            this.vSeparator2.Size = new System.Drawing.Size(528, 16);
            this.vToolTip.SetToolTip(this.vSeparator2, "");
            // 
            // vLabelTxt
            // 
            this.vLabelTxt.Size = new System.Drawing.Size(472, 40);
            this.vLabelTxt.Text = "Gestion des lots, ventes quantitatives et promotions. Attention ce module utilis" +
    "e la quatrième catégorie afin de permettre des analyses sur les «\u00A0plans de lot" +
    "s\u00A0»";
            this.vToolTip.SetToolTip(this.vLabelTxt, "");
            // 
            // vButtonClose
            // 
            this.vButtonClose.Location = new System.Drawing.Point(461, 275);
            this.vToolTip.SetToolTip(this.vButtonClose, "Ferme la fenêtre");
            // 
            // vButtonSelect
            // 
            this.vButtonSelect.Location = new System.Drawing.Point(364, 275);
            this.vToolTip.SetToolTip(this.vButtonSelect, "Sélectionne l\'élément");
            // 
            // vButtonCreate
            // 
            this.vButtonCreate.Location = new System.Drawing.Point(8, 275);
            this.vToolTip.SetToolTip(this.vButtonCreate, "Crée un nouvel enregistrement");
            // 
            // vButtonModify
            // 
            this.vButtonModify.Location = new System.Drawing.Point(89, 275);
            this.vToolTip.SetToolTip(this.vButtonModify, "Modifie l\'enregistrement actuellement sélectionné");
            // 
            // vButtonDelete
            // 
            this.vButtonDelete.Location = new System.Drawing.Point(170, 275);
            this.vToolTip.SetToolTip(this.vButtonDelete, "Supprime l\'enregistrement actuellement sélectionné");
            // 
            // vPictureBox
            // 
            this.vPictureBox.ImageFromIconPack = "paramGroupeTaxe";
            this.vToolTip.SetToolTip(this.vPictureBox, "");
            // 
            // vTabControl
            // 
            this.vTabControl.Size = new System.Drawing.Size(528, 191);
            this.vToolTip.SetToolTip(this.vTabControl, "");
            // 
            // vTabPageMain
            // 
            this.vTabPageMain.Size = new System.Drawing.Size(520, 165);
            this.vToolTip.SetToolTip(this.vTabPageMain, "");
            // 
            // browse
            // 
            this.browse.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bLibelle,
            this.bDateDebut,
            this.bDateFin});
            this.browse.Rights = ((IOLicence.CSTRights)(((((((IOLicence.CSTRights.CCreation | IOLicence.CSTRights.CSuppression) 
            | IOLicence.CSTRights.CModification) 
            | IOLicence.CSTRights.CConsultation) 
            | IOLicence.CSTRights.CListe) 
            | IOLicence.CSTRights.CEditionDispatcher) 
            | IOLicence.CSTRights.CBaseSQL)));
            this.browse.Size = new System.Drawing.Size(520, 165);
            this.browse.SmallImageList = this.imageList1;
            this.browse.SqlAddColSelect = "l.maj";
            this.browse.SqlAddTable = "lotplan AS l";
            this.browse.SqlChampDeReference = "l.no_lotplan";
            this.browse.GuidBrowse = "{0FE879C8-6EB6-4F56-88F9-F1DECF1CD551}";
            this.browse.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyleAucun,
            this.bStylePartiel,
            this.bStyleTotal,
            this.bStyleAnn});
            this.browse.TailleHeader = 20;
            this.browse.Tailleligne = 18;
            this.browse.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.browse, "");
            this.browse.TypeFormSaisie = "GestionVte.Lot.SaisieLotPlan, GestionVte";
            this.browse.EventModification += new Listes.EventData(this.browse_EventCreation);
            this.browse.EventCreation += new Listes.EventData(this.browse_EventCreation);
            this.browse.EventSuppression += new Listes.EventData(this.browse_EventCreation);
            this.browse.EventSelection += new Listes.EventData(this.browse_EventCreation);
            // 
            // bLibelle
            // 
            this.bLibelle.ChampSQL = "l.libelle";
            this.bLibelle.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelle.ColForeColor = System.Drawing.Color.Black;
            this.bLibelle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bLibelle.IconPackImg = null;
            this.bLibelle.ImageIndex = 0;
            this.bLibelle.ListView = this.browse;
            this.bLibelle.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bLibelle.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelle.Text = "Libellé";
            this.bLibelle.Width = 220;
            // 
            // bDateDebut
            // 
            this.bDateDebut.ChampSQL = "l.datedebut";
            this.bDateDebut.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateDebut.ColForeColor = System.Drawing.Color.Black;
            this.bDateDebut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateDebut.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateDebut.FormatChamp = RepCommon.ColumnCasing.DateHeure;
            this.bDateDebut.IconPackImg = null;
            this.bDateDebut.ListView = this.browse;
            this.bDateDebut.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateDebut.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateDebut.Text = "Date de début";
            this.bDateDebut.Width = 90;
            // 
            // bDateFin
            // 
            this.bDateFin.ChampSQL = "l.datefin";
            this.bDateFin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateFin.ColForeColor = System.Drawing.Color.Black;
            this.bDateFin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateFin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateFin.FormatChamp = RepCommon.ColumnCasing.DateHeure;
            this.bDateFin.IconPackImg = null;
            this.bDateFin.ListView = this.browse;
            this.bDateFin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateFin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateFin.Text = "Date de fin";
            this.bDateFin.Width = 90;
            // 
            // bStyleAucun
            // 
            this.bStyleAucun.BackColor = System.Drawing.Color.White;
            this.bStyleAucun.CadreColor = System.Drawing.Color.Black;
            this.bStyleAucun.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleAucun.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleAucun.IconPackImg = null;
            this.bStyleAucun.IconSize = 32;
            this.bStyleAucun.ImageIndex = 0;
            this.bStyleAucun.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleAucun.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleAucun.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStylePartiel
            // 
            this.bStylePartiel.BackColor = System.Drawing.Color.White;
            this.bStylePartiel.CadreColor = System.Drawing.Color.Black;
            this.bStylePartiel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStylePartiel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStylePartiel.IconPackImg = null;
            this.bStylePartiel.IconSize = 32;
            this.bStylePartiel.ImageIndex = 1;
            this.bStylePartiel.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStylePartiel.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStylePartiel.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleTotal
            // 
            this.bStyleTotal.BackColor = System.Drawing.Color.White;
            this.bStyleTotal.CadreColor = System.Drawing.Color.Black;
            this.bStyleTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleTotal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleTotal.IconPackImg = null;
            this.bStyleTotal.IconSize = 32;
            this.bStyleTotal.ImageIndex = 2;
            this.bStyleTotal.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleTotal.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleTotal.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleAnn
            // 
            this.bStyleAnn.BackColor = System.Drawing.Color.White;
            this.bStyleAnn.CadreColor = System.Drawing.Color.Black;
            this.bStyleAnn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleAnn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleAnn.IconPackImg = null;
            this.bStyleAnn.IconSize = 32;
            this.bStyleAnn.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleAnn.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleAnn.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // reActivation1
            // 
            this.reActivation1.Champ = "maj";
            this.reActivation1.Liste = this.browse;
            this.reActivation1.Table = "lotplan";
            this.reActivation1.EvCanModif += new Listes.ListeAvecBouton.EventCanModifEventHandler(this.reActivation1_EvCanModif);
            // 
            // GestionLot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 310);
            this.Intro = "Gestion des lots, ventes quantitatives et promotions. Attention ce module utilis" +
    "e la quatrième catégorie afin de permettre des analyses sur les «\u00A0plans de lot" +
    "s\u00A0»";
            this.Name = "GestionLot";
            this.Picture = "paramGroupeTaxe";
            this.Text = "Gestion des lots, ventes quantitatives et promotions";
            this.vToolTip.SetToolTip(this, "");
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox)).EndInit();
            this.vTabControl.ResumeLayout(false);
            this.vTabPageMain.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
		#endregion
	}
	#endregion
}
