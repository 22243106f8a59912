/*
 * Shows a browse list of records with a detail tab panel beneath it, and lets the user filter that
 * list or pick a record from it. At construction the form hands the browse control to the tab
 * panel and registers itself in the Browse.Fiches registry, and it leaves that registry when
 * closed. A plugin parameter on the form sets the list's filter: an object array carrying a
 * select-request filter applies its XML filter, and a string is taken as a critmod number when the
 * form is shown. A barcode search box filters the list to the article it finds, and the select
 * button records the current selection before closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VegaControl;
using Listes;
using VegaControl.Templates;
using FindFiches = Browse.Fiches;
using RepCommon;
using static RepCommon.ProcedureFormatage;
using RepGestionBase;
using TemplateObjet.ParamsControl;
using IOLicence;
using Browse;
using DesignProgress;
using static norteRo.QueVeuxTu;
using System.Linq;
using LienSGBDM;
using LectureCodeBarres;
using form = AvForm.VForm;
using Filters;
using norteRo;

namespace FicheStock
{
	/// <summary>
	/// Description résumée de FichePhoto.
	/// </summary>

	public class FichePhoto : AvForm.VForm
		, TelleLio.Lieur.IFormLierFiche
		, Browse.IFormLier
	{
		#region WinForm
		private System.ComponentModel.IContainer components;
		private VButtonTemplate vfermer;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateSupp;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateModif;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateCreate;
		private VSplitContainer vSplitContainerHautBas;
		private VegaControl.Templates.VButtonTemplate vButtonSelect;
		private LectureCodeBarres.ControlCode vTextBoxCB;
		private LienSGBDM.UIs.FileSchema fcode;

		private TabFicheStock tabFicheStock1;
		private Browse.UFichePhoto uFichePhoto1;

		public string NoModeleSelected { get { return _NoModeleSelected; } }
		public string NoCritModSelected { get { return _NoCritModSelected; } }
		public string AddConditionWhere { set { } }
		public string AddTable { set { } }

		/// <summary>
		/// Cached column ordinals for IconTypeModele, where -1 means not yet looked up; they are
		/// resolved once and reused for the form's lifetime, so every reader passed in must expose
		/// the same columns.
		/// </summary>
		private int _Pos1 = -1, _Pos2 = -1, _Pos3 = -1, _Pos4 = -1;
		private string _NoModeleSelected = "";
		private string _NoCritModSelected = "";
		#endregion

		#region Constructor
		public FichePhoto()
		{
			// Must run first, since every later step reads uFichePhoto1 or tabFicheStock1, which
			// the designer code creates; the designer also leaves tabFicheStock1.UFichePhoto null,
			// and the link is set here.
			InitializeComponent();

			AddNameForAddPlugin("fichestock.parammodelemodif");

			uFichePhoto1.GUID = "{77CA8F7D-2127-44F3-99E8-F4FA17708C06}";//GUID_FichePhotoForm
			uFichePhoto1.Select();
			tabFicheStock1.UFichePhoto = uFichePhoto1;
			
			// Paired with FindFiches.Remove in FSMere_FormClosed.
			FindFiches.Add(this);

            this.EvPlugIn += new System.EventHandler(FSMere_EvPlugIn);
		}

		private string _TransformTag(IParamsValues UserParams, RepCommon.IDonneeTransform IDonneeTransform, object[] Reader)
		{
			return "";
		}

        private void FSMere_EvPlugIn(object sender, EventArgs e)
        {
            if (ParamPlug != null
                && ParamPlug is object[])
            {
                object[] _elem = (object[])ParamPlug;

                // A wrong element type in the array throws InvalidCastException here or at the
                // FilterComponent cast; any type other than RequeteSelect leaves the filter
                // unchanged.
                if (
                (PlugIns.PluginSelectList.TypeParam)_elem[0] != PlugIns.PluginSelectList.TypeParam.RequeteSelect)
                {
                    return;
                }
                this.uFichePhoto1.SetFilters(((FilterComponent)_elem[1]).XMLFilter);
            }
        }

		#endregion
		 
		#region méthodes

		private void IconTypeModele(System.Data.IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item)
		{
			// Works on the item appended last, not on the Item argument, and sets display states
			// on its first four cells from the current reader row.
			BListViewItem _Item = items[items.Count - 1];
			if (_Pos1 == -1)
			{
				_Pos1 = Reader.GetOrdinal("flag");
				_Pos2 = Reader.GetOrdinal("artstock");
				_Pos3 = Reader.GetOrdinal("artcde");
				_Pos4 = Reader.GetOrdinal("artalert");
			}

			// The flag is masked with TypeModeles.All before matching, so bits outside that mask
			// do not affect the case chosen.
			switch ((TypeModeles)(Reader.GetInt32(_Pos1) & (int)TypeModeles.All))
			{
				case TypeModeles.Article:
					_Item.data[3].Apparence = 2;
					break;
				case TypeModeles.Service:
					_Item.data[3].Apparence = 3;
					break;
				case TypeModeles.Ressource:
					_Item.data[3].Apparence = 4;
					break;
				default:
					break;
			}

			// Sign of artstock picks the state: for example 12 gives 6, -3 gives 5 and 0 gives 9.
			if (Reader.GetInt32(_Pos2) > 0)
				_Item.data[0].Apparence = 6;
			else if (Reader.GetInt32(_Pos2) < 0)
				_Item.data[0].Apparence = 5;
			else
				_Item.data[0].Apparence = 9;
			if (Reader.GetInt32(_Pos3) != 0)
				_Item.data[1].Apparence = 8;
			else
				_Item.data[1].Apparence = 9;
			switch (Reader.GetInt32(_Pos4))
			{
				case 1:
					_Item.data[2].Apparence = 7;
					break;
				case 3:
					_Item.data[2].Apparence = 5;
					break;
				default:
					_Item.data[2].Apparence = 9;
					break;
			}
		}

		public void ActiveSelectModele()
		{
			vButtonSelect.Show();
			// The button is shown disabled; the designer passes it to uFichePhoto1 as BSelect.
			vButtonSelect.Enabled = false;
		}

		private void browse1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void FSMere_Shown(object sender, EventArgs e)
		{
			if (ParamPlug != null
				&& ParamPlug is string)
			{
				SelectModele((string)ParamPlug);
			}
		}
		#endregion

		#region Control

		private void vButtonSelect_Click(object sender, System.EventArgs e)
		{
			if (uFichePhoto1.IsSelect)
			{
				// Only the critmod field is written here, so _NoModeleSelected keeps its earlier
				// value; with no selection both fields are cleared before the form closes.
				_NoCritModSelected = uFichePhoto1.ReturnLastSelect.ToString();
			}
			else
				_NoModeleSelected = _NoCritModSelected = "";
			Close();
		}
		#endregion

		#region SGBD

        private void vTextBoxCB_EvRechercheTerminer(object sender, norteRo.EventArgsSelect e)
        {
            norteRo.QueVeuxTu.RetourArticle retour = (norteRo.QueVeuxTu.RetourArticle)e.Parametre;
            uFichePhoto1.FiltrePrincipal(retour.No_CritMod.Value); 
        }

		public void SelectModele(string No_Critmod)
		{
            List<long> modele = new List<long>();
            // The first delegate runs the query and fills modele, and the second then filters the
            // list with it. Doubling quotes turns O'B into O''B, and a null number becomes an
            // empty string. The query returns every critmod that shares the model of the given
            // critmod.
            SGBDM.Action(FindForm(), delegate(ContexteFrontEnd c)
            {
                modele = c.SqlQueryListInt64(string.Format("SELECT no_critmod FROM critmod WHERE no_modele IN (SELECT c.no_modele FROM critmod AS c WHERE c.no_critmod = '{0}')",
                                               (No_Critmod ?? "").Replace("'", "''")));
            }, delegate(Traitment t)
            {
                uFichePhoto1.FiltrePrincipal(modele.ToArray(), null);
            });
		}
		#endregion

		#region LifeTimes
		private void vfermer_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void FSMere_ApresLectureXml(object sender, System.EventArgs e)
		{

		}
		
		private void FSMere_AvantSauvegardXml(object sender, System.EventArgs e)
		{
		}

		#endregion

		/// <summary>
		/// donne le type de modele de la sélection
		/// </summary>
		public TypeModeles TypeModeleSelect()
		{
			if (uFichePhoto1.IsSelect)
				return TypeModeles.All & TypeModeles.Article;
			else
				return TypeModeles.Article;
		}

		private void browse1_EventModification(object sender, BrowseEventDataArgs e)
		{
			
		}

		private void FSMere_FormClosed(object sender, FormClosedEventArgs e)
		{
			FindFiches.Remove(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vButtonTemplateCreate = new VegaControl.Templates.VButtonTemplate();
			this.vButtonTemplateModif = new VegaControl.Templates.VButtonTemplate();
			this.vButtonTemplateSupp = new VegaControl.Templates.VButtonTemplate();
			this.vSplitContainerHautBas = new VegaControl.VSplitContainer();
			this.uFichePhoto1 = new Browse.UFichePhoto();
			this.vButtonSelect = new VegaControl.Templates.VButtonTemplate();
			this.vTextBoxCB = new LectureCodeBarres.ControlCode();
			this.fcode = new LienSGBDM.UIs.FileSchema(this.components);
			this.tabFicheStock1 = new TabFicheStock();
			this.vfermer = new VegaControl.Templates.VButtonTemplate();
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainerHautBas)).BeginInit();
			this.vSplitContainerHautBas.Panel1.SuspendLayout();
			this.vSplitContainerHautBas.Panel2.SuspendLayout();
			this.vSplitContainerHautBas.SuspendLayout();
			this.SuspendLayout();
			// 
			// vButtonTemplateCreate
			// 
			this.vButtonTemplateCreate.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Creer;
			this.vButtonTemplateCreate.Location = new System.Drawing.Point(0, 335);
			this.vButtonTemplateCreate.Name = "vButtonTemplateCreate";
			this.vButtonTemplateCreate.TabIndex = 2;
			this.vToolTip.SetToolTip(this.vButtonTemplateCreate, "Crée un nouvel enregistrement");
			this.vButtonTemplateCreate.UseVisualStyleBackColor = true;
			// 
			// vButtonTemplateModif
			// 
			this.vButtonTemplateModif.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modifier;
			this.vButtonTemplateModif.Location = new System.Drawing.Point(84, 335);
			this.vButtonTemplateModif.Name = "vButtonTemplateModif";
			this.vButtonTemplateModif.TabIndex = 3;
			this.vToolTip.SetToolTip(this.vButtonTemplateModif, "Modifie l'enregistrement actuellement sélectionné");
			this.vButtonTemplateModif.UseVisualStyleBackColor = true;
			// 
			// vButtonTemplateSupp
			// 
			this.vButtonTemplateSupp.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Supprimer;
			this.vButtonTemplateSupp.Location = new System.Drawing.Point(165, 335);
			this.vButtonTemplateSupp.Name = "vButtonTemplateSupp";
			this.vButtonTemplateSupp.TabIndex = 4;
			this.vToolTip.SetToolTip(this.vButtonTemplateSupp, "Supprime l'enregistrement actuellement sélectionné");
			this.vButtonTemplateSupp.UseVisualStyleBackColor = true;
			// 
			// vSplitContainerHautBas
			// 
			this.vSplitContainerHautBas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vSplitContainerHautBas.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainerHautBas.Location = new System.Drawing.Point(12, 12);
			this.vSplitContainerHautBas.Name = "vSplitContainerHautBas";
			this.vSplitContainerHautBas.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// vSplitContainerHautBas.Panel1
			// 
			this.vSplitContainerHautBas.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainerHautBas.Panel1.Controls.Add(this.uFichePhoto1);
			this.vSplitContainerHautBas.Panel1.Controls.Add(this.vTextBoxCB);
			this.vSplitContainerHautBas.Panel1.Controls.Add(this.vButtonTemplateCreate);
			this.vSplitContainerHautBas.Panel1.Controls.Add(this.vButtonTemplateSupp);
			this.vSplitContainerHautBas.Panel1.Controls.Add(this.vButtonTemplateModif);
			this.vToolTip.SetToolTip(this.vSplitContainerHautBas.Panel1, "");
			// 
			// vSplitContainerHautBas.Panel2
			// 
			this.vSplitContainerHautBas.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainerHautBas.Panel2.Controls.Add(this.tabFicheStock1);
			this.vToolTip.SetToolTip(this.vSplitContainerHautBas.Panel2, "");
			this.vSplitContainerHautBas.Size = new System.Drawing.Size(1227, 663);
			this.vSplitContainerHautBas.SplitterDistance = 359;
			this.vSplitContainerHautBas.TabIndex = 0;
			this.vSplitContainerHautBas.TabStop = false;
			this.vToolTip.SetToolTip(this.vSplitContainerHautBas, "");
			// 
			// uFichePhoto1
			// 
			this.uFichePhoto1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.uFichePhoto1.BackColor = System.Drawing.SystemColors.Control;
			this.uFichePhoto1.BClone = null;
			this.uFichePhoto1.BCreer = this.vButtonTemplateCreate;
			this.uFichePhoto1.BModifier = this.vButtonTemplateModif;
			this.uFichePhoto1.BSelect = this.vButtonSelect;
			this.uFichePhoto1.BSupprimer = this.vButtonTemplateSupp;
			this.uFichePhoto1.ForeColor = System.Drawing.Color.White;
			this.uFichePhoto1.Location = new System.Drawing.Point(0, 0);
			this.uFichePhoto1.Name = "uFichePhoto1";
			this.uFichePhoto1.Rights = ((IOLicence.CSTRights)(211));
			this.uFichePhoto1.Size = new System.Drawing.Size(1227, 329);
			this.uFichePhoto1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.uFichePhoto1, "");
			this.uFichePhoto1.TypeFormSaisie = "FicheStock.ParamModeleModif, FicheStock";
			// 
			// vButtonSelect
			// 
			this.vButtonSelect.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Selectionner;
			this.vButtonSelect.Location = new System.Drawing.Point(1067, 681);
			this.vButtonSelect.Name = "vButtonSelect";
			this.vButtonSelect.TabIndex = 3;
			this.vToolTip.SetToolTip(this.vButtonSelect, "Sélectionne l'élément");
			this.vButtonSelect.UseVisualStyleBackColor = true;
			this.vButtonSelect.Visible = false;
			this.vButtonSelect.Click += new System.EventHandler(this.vButtonSelect_Click);
			// 
			// vTextBoxCB
			// 
			this.vTextBoxCB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vTextBoxCB.Champs = "code";
			this.vTextBoxCB.FileSchema = this.fcode;
			this.vTextBoxCB.ForceColor = false;
			this.vTextBoxCB.KeepDisplay = false;
			this.vTextBoxCB.Location = new System.Drawing.Point(254, 337);
			this.vTextBoxCB.Name = "vTextBoxCB";
			this.vTextBoxCB.Size = new System.Drawing.Size(370, 20);
			this.vTextBoxCB.SupportTransparency = false;
			this.vTextBoxCB.TabIndex = 1;
			this.vTextBoxCB.TextInterieur = "Rechercher par codes...";
			this.vToolTip.SetToolTip(this.vTextBoxCB, "");
			this.vTextBoxCB.TypeRecherche = LectureCodeBarres.TypeRecherche.Article;
			this.vTextBoxCB.EvRechercheTerminee += new System.EventHandler<norteRo.EventArgsSelect>(this.vTextBoxCB_EvRechercheTerminer);
			// 
			// fcode
			// 
			this.fcode.Table = "code";
			// 
			// tabFicheStock1
			// 
			this.tabFicheStock1.BackColor = System.Drawing.SystemColors.Control;
			this.tabFicheStock1.BrowseCritmod = null;
			this.tabFicheStock1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabFicheStock1.Location = new System.Drawing.Point(0, 0);
			this.tabFicheStock1.Name = "tabFicheStock1";
			this.tabFicheStock1.PosCustomNoCritmods = -1;
			this.tabFicheStock1.Size = new System.Drawing.Size(1227, 300);
			this.tabFicheStock1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.tabFicheStock1, "");
			this.tabFicheStock1.UFichePhoto = null;
			// 
			// vfermer
			// 
			this.vfermer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Fermer;
			this.vfermer.Location = new System.Drawing.Point(1164, 681);
			this.vfermer.Name = "vfermer";
			this.vfermer.TabIndex = 4;
			this.vToolTip.SetToolTip(this.vfermer, "Ferme la fenêtre");
			this.vfermer.Click += new System.EventHandler(this.vfermer_Click);
			// 
			// FichePhoto
			// 
			this.AcceptButton = this.vButtonSelect;
			this.CancelButton = this.vfermer;
			this.ClientSize = new System.Drawing.Size(1251, 716);
			this.Controls.Add(this.vButtonSelect);
			this.Controls.Add(this.vfermer);
			this.Controls.Add(this.vSplitContainerHautBas);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.MinimumSize = new System.Drawing.Size(800, 300);
			this.Name = "FichePhoto";
			this.Text = "Fiche Stock (Alpha)";
			this.vToolTip.SetToolTip(this, "");
			this.ApresLectureXml += new System.EventHandler(this.FSMere_ApresLectureXml);
			this.AvantSauvegardXml += new System.EventHandler(this.FSMere_AvantSauvegardXml);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FSMere_FormClosed);
			this.Shown += new System.EventHandler(this.FSMere_Shown);
			this.vSplitContainerHautBas.Panel1.ResumeLayout(false);
			this.vSplitContainerHautBas.Panel1.PerformLayout();
			this.vSplitContainerHautBas.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainerHautBas)).EndInit();
			this.vSplitContainerHautBas.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Interface IFormLier
		/// <summary>
		/// Explicit implementation that forwards to the form's own IsDisposed.
		/// </summary>
		bool Browse.IFormLier.IsDisposed { get { return IsDisposed; } }
		#endregion

		private class PSystemeMetrique : ProcedureFormatage.CEnum<SystemeMetrique> { }

	}
}
