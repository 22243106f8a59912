using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


using TemplateObjet;
using TemplateRecord;
using DesignProgress;
using RepGestionSQL;
using RepCommon;
using RepGestionBase;
using VegaControl;



using AvTextBox;
using LienSGBDM;
using Listes;
using LienSGBDM.Access;
using LienSGBDM.UIs;
using AvForm;
using RepMetier;
using AvForm.FormFlottante;
using norteRo.Metier.Mouvement;
using static RepGestionSQL.Sql;
using LoadResources;

namespace FicheStock
{
	partial class ParamModeleModif : RecordMetier
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

        private Listes.BColumnHeader browseColumnHeader10;
		private VegaControl.VTooltip vTooltip1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private LienSGBDM.UIs.FileSchema fileSchemamodele;
		private FicheStock.Modele.BrowseTheme browseThemes;
        private VegaControl.VTabPage tabPageSaisieModele;
        private VegaControl.VSplitContainer vSplitContainerModele;
        private ConteneurTabForm vContainerModele;
        private VegaControl.VTabPage vTabPageModele;
        private VegaControl.VRetractGroup2 vRetractGroup2Themes;
        private VegaControl.VButton vButtonDeleteTheme;
        private AvTextBox.AvRechFile avRechFileTheme;
        private VegaControl.VButton vButtonAddTheme;
        private VegaControl.VRetractGroup2 vRetractComportement;
        private VegaControl.VPanel vPanelTVA;
        private AvTextBox.AvRechFile avRechFileTaxe;
        private VegaControl.VLabel vLabelTVA;
        private VegaControl.VPanel vPanelEtiquette;
        private AvTextBox.AvRechFile avRechFileEtiquette;
        private VegaControl.VLabel vLabelCodeEtiq;
        private VegaControl.VRetractGroup2 vRetractClassifications;
        private VegaControl.VPanel vPanelCat4;
        private AvTextBox.AvCustomLabel avLabelCat4;
        private AvTextBox.AvRechFile avRechercheCat4;
        private VegaControl.VPanel vPanelCat3;
        private AvTextBox.AvCustomLabel avLabelCat3;
        private AvTextBox.AvRechFile avRechercheCat3;
        private VegaControl.VPanel vPanelCat2;
        private AvTextBox.AvCustomLabel avLabelCat2;
        private AvTextBox.AvRechFile avRechercheCat2;
        private VegaControl.VPanel vPanelCat1;
        private AvTextBox.AvRechFile avRechercheCat1;
        private AvTextBox.AvCustomLabel AvLabelCat1;
        private VegaControl.VRetractGroup2 vRetractGroup2Designation;
        private VegaControl.VCheckBox vCheckBoxService;
        private VegaControl.VLabel vLabelCodeModele;
        private LienSGBDM.UIs.SchemaTextBox vTextBoxCodeModele;
        private LienSGBDM.UIs.SchemaTextBox vTextBoxLibModele;
        private VegaControl.VLabel vLabelLibModele;
        private ConteneurTabForm vContainerCriteres;
        private VegaControl.VTabPage vTabPage1;
        private FicheStock.TabFormCriteres tabFormCriteres1;
        private ConteneurTabForm vTabControlMain;
        private VegaControl.VPanel vPanelGT;
        private AvTextBox.AvRechFile avRechFileGrilleTailles;
        private VegaControl.VLabel vLabelNumGT;
        private VegaControl.VPanel vPanelRFS;
        private AvTextBox.AvRechFile avRechercheCodeRFS;
        private VegaControl.VLabel vLabelCodeRFS;
        private VegaControl.VPanel vPanelMarque;
        private VegaControl.VLabel vLabelMarque;
        private AvTextBox.AvRechFile avRechFileMarque;
        private VegaControl.VTabPage vTabEncombrement;
        private VegaControl.VLabel vLabel5;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VLabel vLabel1;
        private LienSGBDM.UIs.SchemaNumericUpDown vHauteur;
        private LienSGBDM.UIs.SchemaNumericUpDown vLargeur;
        private LienSGBDM.UIs.SchemaNumericUpDown vLongueur;
        private LienSGBDM.UIs.SchemaNumericUpDown vPoids;
        private LienSGBDM.UIs.SchemaNumericUpDown vEncombrement;
        private VegaControl.AvComboBoxEnum avMetrique;
        private VegaControl.VNumericUpDown vTailleDeAchat;
        private VegaControl.VNumericUpDown vTailleDeVente;
        private VegaControl.VLabel vLabel8;
        private VegaControl.VLabel vLabel7;
        private VegaControl.VLabel vLabel6;
        private LienSGBDM.UIs.SchemaTextBox vDouane;
        private VegaControl.VLabel vLabel9;
        private Listes.BColumnHeader bColumnHeader1;
        private VegaControl.VButton vBChangeGT;
        private LienSGBDM.UIs.SchemaNumericUpDown vEcoTaxe;
        private VegaControl.VLabel vLabel10;
        private AvTextBox.AvRechFile avRechFilePaysOrigine;
        private VegaControl.VLabel vLabelPaysOrigine;
        public VegaControl.VButton vAppliquer;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.fileSchemamodele = new LienSGBDM.UIs.FileSchema(this.components);
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vAppliquer = new VegaControl.VButton();
            this.vTabControlMain = new AvForm.FormFlottante.ConteneurTabForm();
            this.tabPageSaisieModele = new VegaControl.VTabPage();
            this.vSplitContainerModele = new VegaControl.VSplitContainer();
            this.vContainerModele = new AvForm.FormFlottante.ConteneurTabForm();
            this.vTabPageModele = new VegaControl.VTabPage();
            this.vRetractGroup2Themes = new VegaControl.VRetractGroup2();
            this.browseThemes = new FicheStock.Modele.BrowseTheme();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.vButtonDeleteTheme = new VegaControl.VButton();
            this.avRechFileTheme = new AvTextBox.AvRechFile();
            this.vButtonAddTheme = new VegaControl.VButton();
            this.vRetractComportement = new VegaControl.VRetractGroup2();
            this.vPanelTVA = new VegaControl.VPanel();
            this.avRechFileTaxe = new AvTextBox.AvRechFile();
            this.vLabelTVA = new VegaControl.VLabel();
            this.vPanelEtiquette = new VegaControl.VPanel();
            this.avRechFileEtiquette = new AvTextBox.AvRechFile();
            this.vLabelCodeEtiq = new VegaControl.VLabel();
            this.vRetractClassifications = new VegaControl.VRetractGroup2();
            this.vPanelGT = new VegaControl.VPanel();
            this.vBChangeGT = new VegaControl.VButton();
            this.avRechFileGrilleTailles = new AvTextBox.AvRechFile();
            this.vLabelNumGT = new VegaControl.VLabel();
            this.vPanelRFS = new VegaControl.VPanel();
            this.avRechercheCodeRFS = new AvTextBox.AvRechFile();
            this.vLabelCodeRFS = new VegaControl.VLabel();
            this.vPanelMarque = new VegaControl.VPanel();
            this.vLabelMarque = new VegaControl.VLabel();
            this.avRechFileMarque = new AvTextBox.AvRechFile();
            this.vPanelCat4 = new VegaControl.VPanel();
            this.avLabelCat4 = new AvTextBox.AvCustomLabel();
            this.avRechercheCat4 = new AvTextBox.AvRechFile();
            this.vPanelCat3 = new VegaControl.VPanel();
            this.avLabelCat3 = new AvTextBox.AvCustomLabel();
            this.avRechercheCat3 = new AvTextBox.AvRechFile();
            this.vPanelCat2 = new VegaControl.VPanel();
            this.avLabelCat2 = new AvTextBox.AvCustomLabel();
            this.avRechercheCat2 = new AvTextBox.AvRechFile();
            this.vPanelCat1 = new VegaControl.VPanel();
            this.avRechercheCat1 = new AvTextBox.AvRechFile();
            this.AvLabelCat1 = new AvTextBox.AvCustomLabel();
            this.vRetractGroup2Designation = new VegaControl.VRetractGroup2();
            this.avRechFilePaysOrigine = new AvTextBox.AvRechFile();
            this.vLabelPaysOrigine = new VegaControl.VLabel();
            this.vDouane = new LienSGBDM.UIs.SchemaTextBox();
            this.vLabel9 = new VegaControl.VLabel();
            this.vCheckBoxService = new VegaControl.VCheckBox();
            this.vLabelCodeModele = new VegaControl.VLabel();
            this.vTextBoxCodeModele = new LienSGBDM.UIs.SchemaTextBox();
            this.vTextBoxLibModele = new LienSGBDM.UIs.SchemaTextBox();
            this.vLabelLibModele = new VegaControl.VLabel();
            this.vTabEncombrement = new VegaControl.VTabPage();
            this.vEcoTaxe = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vLabel10 = new VegaControl.VLabel();
            this.avMetrique = new VegaControl.AvComboBoxEnum();
            this.vLabel5 = new VegaControl.VLabel();
            this.vLabel4 = new VegaControl.VLabel();
            this.vTailleDeAchat = new VegaControl.VNumericUpDown();
            this.vLabel3 = new VegaControl.VLabel();
            this.vLabel6 = new VegaControl.VLabel();
            this.vTailleDeVente = new VegaControl.VNumericUpDown();
            this.vLabel2 = new VegaControl.VLabel();
            this.vLabel7 = new VegaControl.VLabel();
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabel8 = new VegaControl.VLabel();
            this.vHauteur = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vLargeur = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vLongueur = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vPoids = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vEncombrement = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vContainerCriteres = new AvForm.FormFlottante.ConteneurTabForm();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.tabFormCriteres1 = new FicheStock.TabFormCriteres();
            this.browseColumnHeader10 = new Listes.BColumnHeader();
            this.vTabControlMain.SuspendLayout();
            this.tabPageSaisieModele.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerModele)).BeginInit();
            this.vSplitContainerModele.Panel1.SuspendLayout();
            this.vSplitContainerModele.Panel2.SuspendLayout();
            this.vSplitContainerModele.SuspendLayout();
            this.vContainerModele.SuspendLayout();
            this.vTabPageModele.SuspendLayout();
            this.vRetractGroup2Themes.vPanelContainer.SuspendLayout();
            this.vRetractGroup2Themes.SuspendLayout();
            this.vRetractComportement.vPanelContainer.SuspendLayout();
            this.vRetractComportement.SuspendLayout();
            this.vPanelTVA.SuspendLayout();
            this.vPanelEtiquette.SuspendLayout();
            this.vRetractClassifications.vPanelContainer.SuspendLayout();
            this.vRetractClassifications.SuspendLayout();
            this.vPanelGT.SuspendLayout();
            this.vPanelRFS.SuspendLayout();
            this.vPanelMarque.SuspendLayout();
            this.vPanelCat4.SuspendLayout();
            this.vPanelCat3.SuspendLayout();
            this.vPanelCat2.SuspendLayout();
            this.vPanelCat1.SuspendLayout();
            this.vRetractGroup2Designation.vPanelContainer.SuspendLayout();
            this.vRetractGroup2Designation.SuspendLayout();
            this.vTabEncombrement.SuspendLayout();
            this.vContainerCriteres.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileSchemamodele
            // 
            this.fileSchemamodele.Table = "modele";
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            this.vTooltip1.UseAnimation = true;
            // 
            // vAppliquer
            // 
            this.vAppliquer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vAppliquer.IconSize = 32;
            this.vAppliquer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vAppliquer.ImageFromIconPack = "Appliquer";
            this.vAppliquer.Location = new System.Drawing.Point(920, 0);
            this.vAppliquer.MultiLineLabel = true;
            this.vAppliquer.Name = "vAppliquer";
            this.vAppliquer.Size = new System.Drawing.Size(83, 23);
            this.vAppliquer.TabIndex = 1;
            this.vAppliquer.Text = "Appliquer";
            this.vTooltip1.SetToolTip(this.vAppliquer, "");
            this.vAppliquer.UseVisualStyleBackColor = true;
            this.vAppliquer.Visible = false;
            // 
            // vTabControlMain
            // 
            this.vTabControlMain.Controls.Add(this.tabPageSaisieModele);
            this.vTabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControlMain.Location = new System.Drawing.Point(0, 0);
            this.vTabControlMain.Name = "vTabControlMain";
            this.vTabControlMain.SelectedIndex = 0;
            this.vTabControlMain.Size = new System.Drawing.Size(1003, 746);
            this.vTabControlMain.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vTabControlMain, "");
            this.vTabControlMain.SelectedIndexChanged += new System.EventHandler(this.vTabControlMain_SelectedIndexChanged);
            // 
            // tabPageSaisieModele
            // 
            this.tabPageSaisieModele.Controls.Add(this.vSplitContainerModele);
            this.tabPageSaisieModele.Location = new System.Drawing.Point(4, 23);
            this.tabPageSaisieModele.Name = "tabPageSaisieModele";
            this.tabPageSaisieModele.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSaisieModele.Size = new System.Drawing.Size(995, 719);
            this.tabPageSaisieModele.TabIndex = 0;
            this.tabPageSaisieModele.Text = "Saisie de modèle";
            this.vTooltip1.SetToolTip(this.tabPageSaisieModele, "");
            this.tabPageSaisieModele.UseVisualStyleBackColor = true;
            // 
            // vSplitContainerModele
            // 
            this.vSplitContainerModele.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSplitContainerModele.Location = new System.Drawing.Point(3, 3);
            this.vSplitContainerModele.Name = "vSplitContainerModele";
            // 
            // vSplitContainerModele.Panel1
            // 
            this.vSplitContainerModele.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerModele.Panel1.Controls.Add(this.vContainerModele);
            this.vTooltip1.SetToolTip(this.vSplitContainerModele.Panel1, "");
            // 
            // vSplitContainerModele.Panel2
            // 
            this.vSplitContainerModele.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerModele.Panel2.Controls.Add(this.vContainerCriteres);
            this.vTooltip1.SetToolTip(this.vSplitContainerModele.Panel2, "");
            this.vSplitContainerModele.Size = new System.Drawing.Size(989, 713);
            this.vSplitContainerModele.SplitterDistance = 479;
            this.vSplitContainerModele.TabIndex = 1;
            this.vSplitContainerModele.TabStop = false;
            this.vTooltip1.SetToolTip(this.vSplitContainerModele, "");
            // 
            // vContainerModele
            // 
            this.vContainerModele.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vContainerModele.Controls.Add(this.vTabPageModele);
            this.vContainerModele.Controls.Add(this.vTabEncombrement);
            this.vContainerModele.Location = new System.Drawing.Point(3, 3);
            this.vContainerModele.Name = "vContainerModele";
            this.vContainerModele.SelectedIndex = 0;
            this.vContainerModele.Size = new System.Drawing.Size(473, 707);
            this.vContainerModele.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.vContainerModele, "");
            // 
            // vTabPageModele
            // 
            this.vTabPageModele.AutoScroll = true;
            this.vTabPageModele.Controls.Add(this.vRetractGroup2Themes);
            this.vTabPageModele.Controls.Add(this.vRetractComportement);
            this.vTabPageModele.Controls.Add(this.vRetractClassifications);
            this.vTabPageModele.Controls.Add(this.vRetractGroup2Designation);
            this.vTabPageModele.Location = new System.Drawing.Point(4, 23);
            this.vTabPageModele.Name = "vTabPageModele";
            this.vTabPageModele.Padding = new System.Windows.Forms.Padding(3);
            this.vTabPageModele.Size = new System.Drawing.Size(465, 680);
            this.vTabPageModele.TabIndex = 0;
            this.vTabPageModele.Text = "Fiche Modèle";
            this.vTooltip1.SetToolTip(this.vTabPageModele, "");
            this.vTabPageModele.UseVisualStyleBackColor = true;
            // 
            // vRetractGroup2Themes
            // 
            this.vRetractGroup2Themes.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.vRetractGroup2Themes.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractGroup2Themes.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRetractGroup2Themes.Location = new System.Drawing.Point(3, 451);
            this.vRetractGroup2Themes.MinimumSize = new System.Drawing.Size(1, 1);
            this.vRetractGroup2Themes.Name = "vRetractGroup2Themes";
            this.vRetractGroup2Themes.ProvideGrip = true;
            this.vRetractGroup2Themes.Size = new System.Drawing.Size(459, 204);
            this.vRetractGroup2Themes.TabIndex = 3;
            this.vRetractGroup2Themes.Title = "Thèmes/Mots clés";
            this.vTooltip1.SetToolTip(this.vRetractGroup2Themes, "");
            // 
            // vRetractGroup2Themes.vPanelContainer
            // 
            this.vRetractGroup2Themes.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractGroup2Themes.vPanelContainer.Controls.Add(this.browseThemes);
            this.vRetractGroup2Themes.vPanelContainer.Controls.Add(this.vButtonDeleteTheme);
            this.vRetractGroup2Themes.vPanelContainer.Controls.Add(this.avRechFileTheme);
            this.vRetractGroup2Themes.vPanelContainer.Controls.Add(this.vButtonAddTheme);
            this.vRetractGroup2Themes.vPanelContainer.Location = new System.Drawing.Point(18, 21);
            this.vRetractGroup2Themes.vPanelContainer.Name = "_vPanelContainer";
            this.vRetractGroup2Themes.vPanelContainer.Size = new System.Drawing.Size(441, 175);
            this.vRetractGroup2Themes.vPanelContainer.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vRetractGroup2Themes.vPanelContainer, "");
            // 
            // browseThemes
            // 
            this.browseThemes.ActiveLecture = false;
            this.browseThemes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.browseThemes.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseThemes.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseThemes.BClone = null;
            this.browseThemes.BCreer = null;
            this.browseThemes.BModifier = null;
            this.browseThemes.BSelect = null;
            this.browseThemes.BSupprimer = null;
            this.browseThemes.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseThemes.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseThemes.ColorGrille = System.Drawing.Color.LightGray;
            this.browseThemes.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseThemes.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseThemes.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseThemes.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseThemes.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1});
            this.browseThemes.FenetrePop = false;
            this.browseThemes.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseThemes.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseThemes.HeaderVisible = false;
            this.browseThemes.Location = new System.Drawing.Point(0, 27);
            this.browseThemes.Metro = false;
            this.browseThemes.Name = "browseThemes";
            this.browseThemes.SelectNiveauTree = 0;
            this.browseThemes.Size = new System.Drawing.Size(430, 145);
            this.browseThemes.TabIndex = 3;
            this.browseThemes.TailleHeader = 20;
            this.browseThemes.Tailleligne = 18;
            this.browseThemes.TailleSupHeader = 20;
            this.browseThemes.Text = "browse2";
            this.vTooltip1.SetToolTip(this.browseThemes, "");
            this.browseThemes.TreeColumn = null;
            this.browseThemes.TypeFormSaisie = "";
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.browseThemes;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // vButtonDeleteTheme
            // 
            this.vButtonDeleteTheme.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonDeleteTheme.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vButtonDeleteTheme.IconSize = 32;
            this.vButtonDeleteTheme.ImageFromIconPack = null;
            this.vButtonDeleteTheme.Location = new System.Drawing.Point(409, 0);
            this.vButtonDeleteTheme.MultiLineLabel = true;
            this.vButtonDeleteTheme.Name = "vButtonDeleteTheme";
            this.vButtonDeleteTheme.Size = new System.Drawing.Size(21, 21);
            this.vButtonDeleteTheme.TabIndex = 2;
            this.vButtonDeleteTheme.Text = "-";
            this.vTooltip1.SetToolTip(this.vButtonDeleteTheme, "");
            this.vButtonDeleteTheme.UseVisualStyleBackColor = true;
            this.vButtonDeleteTheme.Click += new System.EventHandler(this.vButtonDeleteTheme_Click);
            // 
            // avRechFileTheme
            // 
            this.avRechFileTheme.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileTheme.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileTheme.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileTheme.IgnoreRef = "";
            this.avRechFileTheme.Location = new System.Drawing.Point(191, 0);
            this.avRechFileTheme.MaxLength = 0;
            this.avRechFileTheme.Name = "avRechFileTheme";
            this.avRechFileTheme.Size = new System.Drawing.Size(185, 21);
            this.avRechFileTheme.TabIndex = 0;
            this.avRechFileTheme.TableToUse = AvTextBox.AvRechFile.table.Theme;
            this.vTooltip1.SetToolTip(this.avRechFileTheme, "");
            // 
            // vButtonAddTheme
            // 
            this.vButtonAddTheme.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonAddTheme.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vButtonAddTheme.IconSize = 32;
            this.vButtonAddTheme.ImageFromIconPack = null;
            this.vButtonAddTheme.Location = new System.Drawing.Point(382, 0);
            this.vButtonAddTheme.MultiLineLabel = true;
            this.vButtonAddTheme.Name = "vButtonAddTheme";
            this.vButtonAddTheme.Size = new System.Drawing.Size(21, 21);
            this.vButtonAddTheme.TabIndex = 1;
            this.vButtonAddTheme.Text = "+";
            this.vTooltip1.SetToolTip(this.vButtonAddTheme, "");
            this.vButtonAddTheme.UseVisualStyleBackColor = true;
            this.vButtonAddTheme.Click += new System.EventHandler(this.vButtonAddTheme_Click);
            // 
            // vRetractComportement
            // 
            this.vRetractComportement.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.vRetractComportement.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractComportement.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRetractComportement.Location = new System.Drawing.Point(3, 372);
            this.vRetractComportement.MinimumSize = new System.Drawing.Size(1, 1);
            this.vRetractComportement.Name = "vRetractComportement";
            this.vRetractComportement.Size = new System.Drawing.Size(459, 79);
            this.vRetractComportement.TabIndex = 2;
            this.vRetractComportement.Title = "Comportement";
            this.vTooltip1.SetToolTip(this.vRetractComportement, "");
            // 
            // vRetractComportement.vPanelContainer
            // 
            this.vRetractComportement.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractComportement.vPanelContainer.Controls.Add(this.vPanelTVA);
            this.vRetractComportement.vPanelContainer.Controls.Add(this.vPanelEtiquette);
            this.vRetractComportement.vPanelContainer.Location = new System.Drawing.Point(18, 21);
            this.vRetractComportement.vPanelContainer.Name = "_vPanelContainer";
            this.vRetractComportement.vPanelContainer.Size = new System.Drawing.Size(441, 58);
            this.vRetractComportement.vPanelContainer.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vRetractComportement.vPanelContainer, "");
            // 
            // vPanelTVA
            // 
            this.vPanelTVA.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelTVA.Controls.Add(this.avRechFileTaxe);
            this.vPanelTVA.Controls.Add(this.vLabelTVA);
            this.vPanelTVA.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelTVA.Location = new System.Drawing.Point(0, 27);
            this.vPanelTVA.Name = "vPanelTVA";
            this.vPanelTVA.Size = new System.Drawing.Size(441, 27);
            this.vPanelTVA.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vPanelTVA, "");
            // 
            // avRechFileTaxe
            // 
            this.avRechFileTaxe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileTaxe.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileTaxe.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileTaxe.IgnoreRef = "";
            this.avRechFileTaxe.Location = new System.Drawing.Point(124, 0);
            this.avRechFileTaxe.MaxLength = 0;
            this.avRechFileTaxe.Name = "avRechFileTaxe";
            this.avRechFileTaxe.Size = new System.Drawing.Size(304, 21);
            this.avRechFileTaxe.TabIndex = 1;
            this.avRechFileTaxe.TableToUse = AvTextBox.AvRechFile.table.GroupeTaxe;
            this.vTooltip1.SetToolTip(this.avRechFileTaxe, "");
            // 
            // vLabelTVA
            // 
            this.vLabelTVA.AutoSize = true;
            this.vLabelTVA.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTVA.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelTVA.Location = new System.Drawing.Point(-2, 5);
            this.vLabelTVA.Name = "vLabelTVA";
            this.vLabelTVA.Size = new System.Drawing.Size(56, 13);
            this.vLabelTVA.TabIndex = 0;
            this.vLabelTVA.Text = "Code TVA";
            this.vTooltip1.SetToolTip(this.vLabelTVA, "");
            // 
            // vPanelEtiquette
            // 
            this.vPanelEtiquette.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelEtiquette.Controls.Add(this.avRechFileEtiquette);
            this.vPanelEtiquette.Controls.Add(this.vLabelCodeEtiq);
            this.vPanelEtiquette.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelEtiquette.Location = new System.Drawing.Point(0, 0);
            this.vPanelEtiquette.Name = "vPanelEtiquette";
            this.vPanelEtiquette.Size = new System.Drawing.Size(441, 27);
            this.vPanelEtiquette.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.vPanelEtiquette, "");
            // 
            // avRechFileEtiquette
            // 
            this.avRechFileEtiquette.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileEtiquette.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileEtiquette.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileEtiquette.IgnoreRef = "";
            this.avRechFileEtiquette.Location = new System.Drawing.Point(124, 0);
            this.avRechFileEtiquette.MaxLength = 0;
            this.avRechFileEtiquette.Name = "avRechFileEtiquette";
            this.avRechFileEtiquette.Size = new System.Drawing.Size(304, 21);
            this.avRechFileEtiquette.TabIndex = 1;
            this.avRechFileEtiquette.TableToUse = AvTextBox.AvRechFile.table.Etiquette;
            this.vTooltip1.SetToolTip(this.avRechFileEtiquette, "");
            // 
            // vLabelCodeEtiq
            // 
            this.vLabelCodeEtiq.AutoSize = true;
            this.vLabelCodeEtiq.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelCodeEtiq.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelCodeEtiq.Location = new System.Drawing.Point(-2, 5);
            this.vLabelCodeEtiq.Name = "vLabelCodeEtiq";
            this.vLabelCodeEtiq.Size = new System.Drawing.Size(77, 13);
            this.vLabelCodeEtiq.TabIndex = 0;
            this.vLabelCodeEtiq.Text = "Code Etiquette";
            this.vTooltip1.SetToolTip(this.vLabelCodeEtiq, "");
            // 
            // vRetractClassifications
            // 
            this.vRetractClassifications.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.vRetractClassifications.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractClassifications.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRetractClassifications.Location = new System.Drawing.Point(3, 158);
            this.vRetractClassifications.MinimumSize = new System.Drawing.Size(1, 1);
            this.vRetractClassifications.Name = "vRetractClassifications";
            this.vRetractClassifications.Size = new System.Drawing.Size(459, 214);
            this.vRetractClassifications.TabIndex = 1;
            this.vRetractClassifications.Title = "Classifications";
            this.vTooltip1.SetToolTip(this.vRetractClassifications, "");
            // 
            // vRetractClassifications.vPanelContainer
            // 
            this.vRetractClassifications.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractClassifications.vPanelContainer.Controls.Add(this.vPanelGT);
            this.vRetractClassifications.vPanelContainer.Controls.Add(this.vPanelRFS);
            this.vRetractClassifications.vPanelContainer.Controls.Add(this.vPanelMarque);
            this.vRetractClassifications.vPanelContainer.Controls.Add(this.vPanelCat4);
            this.vRetractClassifications.vPanelContainer.Controls.Add(this.vPanelCat3);
            this.vRetractClassifications.vPanelContainer.Controls.Add(this.vPanelCat2);
            this.vRetractClassifications.vPanelContainer.Controls.Add(this.vPanelCat1);
            this.vRetractClassifications.vPanelContainer.Location = new System.Drawing.Point(18, 21);
            this.vRetractClassifications.vPanelContainer.Name = "_vPanelContainer";
            this.vRetractClassifications.vPanelContainer.Size = new System.Drawing.Size(441, 193);
            this.vRetractClassifications.vPanelContainer.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vRetractClassifications.vPanelContainer, "");
            // 
            // vPanelGT
            // 
            this.vPanelGT.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelGT.Controls.Add(this.vBChangeGT);
            this.vPanelGT.Controls.Add(this.avRechFileGrilleTailles);
            this.vPanelGT.Controls.Add(this.vLabelNumGT);
            this.vPanelGT.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelGT.Location = new System.Drawing.Point(0, 162);
            this.vPanelGT.Name = "vPanelGT";
            this.vPanelGT.Size = new System.Drawing.Size(441, 27);
            this.vPanelGT.TabIndex = 6;
            this.vTooltip1.SetToolTip(this.vPanelGT, "");
            // 
            // vBChangeGT
            // 
            this.vBChangeGT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vBChangeGT.Enabled = false;
            this.vBChangeGT.IconSize = 32;
            this.vBChangeGT.ImageFromIconPack = "Reload";
            this.vBChangeGT.Location = new System.Drawing.Point(404, 0);
            this.vBChangeGT.MultiLineLabel = true;
            this.vBChangeGT.Name = "vBChangeGT";
            this.vBChangeGT.Size = new System.Drawing.Size(22, 22);
            this.vBChangeGT.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vBChangeGT, "Changer de grille de tailles");
            this.vTooltip1.SetToolTip(this.vBChangeGT, "");
            this.vBChangeGT.UseVisualStyleBackColor = true;
            this.vBChangeGT.Click += new System.EventHandler(this.vBChangeGT_Click);
            // 
            // avRechFileGrilleTailles
            // 
            this.avRechFileGrilleTailles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileGrilleTailles.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileGrilleTailles.Enabled = false;
            this.avRechFileGrilleTailles.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileGrilleTailles.IgnoreRef = "";
            this.avRechFileGrilleTailles.Location = new System.Drawing.Point(124, 0);
            this.avRechFileGrilleTailles.MaxLength = 0;
            this.avRechFileGrilleTailles.Name = "avRechFileGrilleTailles";
            this.avRechFileGrilleTailles.Size = new System.Drawing.Size(278, 21);
            this.avRechFileGrilleTailles.TabIndex = 1;
            this.avRechFileGrilleTailles.TableToUse = AvTextBox.AvRechFile.table.GrilleTaille;
            this.vTooltip1.SetToolTip(this.avRechFileGrilleTailles, "");
            // 
            // vLabelNumGT
            // 
            this.vLabelNumGT.AutoSize = true;
            this.vLabelNumGT.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelNumGT.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelNumGT.Location = new System.Drawing.Point(-2, 5);
            this.vLabelNumGT.Name = "vLabelNumGT";
            this.vLabelNumGT.Size = new System.Drawing.Size(102, 13);
            this.vLabelNumGT.TabIndex = 0;
            this.vLabelNumGT.Text = "N° de grille de tailles";
            this.vTooltip1.SetToolTip(this.vLabelNumGT, "");
            // 
            // vPanelRFS
            // 
            this.vPanelRFS.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelRFS.Controls.Add(this.avRechercheCodeRFS);
            this.vPanelRFS.Controls.Add(this.vLabelCodeRFS);
            this.vPanelRFS.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelRFS.Location = new System.Drawing.Point(0, 135);
            this.vPanelRFS.Name = "vPanelRFS";
            this.vPanelRFS.Size = new System.Drawing.Size(441, 27);
            this.vPanelRFS.TabIndex = 5;
            this.vTooltip1.SetToolTip(this.vPanelRFS, "");
            // 
            // avRechercheCodeRFS
            // 
            this.avRechercheCodeRFS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechercheCodeRFS.BackColor = System.Drawing.SystemColors.Control;
            this.avRechercheCodeRFS.FormSize = new System.Drawing.Size(0, 0);
            this.avRechercheCodeRFS.IgnoreRef = "";
            this.avRechercheCodeRFS.Location = new System.Drawing.Point(124, 0);
            this.avRechercheCodeRFS.MaxLength = 0;
            this.avRechercheCodeRFS.Name = "avRechercheCodeRFS";
            this.avRechercheCodeRFS.Size = new System.Drawing.Size(304, 21);
            this.avRechercheCodeRFS.TabIndex = 1;
            this.avRechercheCodeRFS.TableToUse = AvTextBox.AvRechFile.table.Sous_Famille;
            this.vTooltip1.SetToolTip(this.avRechercheCodeRFS, "");
            this.avRechercheCodeRFS.DataValidated += new System.EventHandler(this.avRechercheCodeRFS_DataValidated);
            // 
            // vLabelCodeRFS
            // 
            this.vLabelCodeRFS.AutoSize = true;
            this.vLabelCodeRFS.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelCodeRFS.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelCodeRFS.Location = new System.Drawing.Point(-2, 5);
            this.vLabelCodeRFS.Name = "vLabelCodeRFS";
            this.vLabelCodeRFS.Size = new System.Drawing.Size(56, 13);
            this.vLabelCodeRFS.TabIndex = 0;
            this.vLabelCodeRFS.Text = "Code RFS";
            this.vTooltip1.SetToolTip(this.vLabelCodeRFS, "");
            // 
            // vPanelMarque
            // 
            this.vPanelMarque.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelMarque.Controls.Add(this.vLabelMarque);
            this.vPanelMarque.Controls.Add(this.avRechFileMarque);
            this.vPanelMarque.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelMarque.Location = new System.Drawing.Point(0, 108);
            this.vPanelMarque.Name = "vPanelMarque";
            this.vPanelMarque.Size = new System.Drawing.Size(441, 27);
            this.vPanelMarque.TabIndex = 4;
            this.vTooltip1.SetToolTip(this.vPanelMarque, "");
            // 
            // vLabelMarque
            // 
            this.vLabelMarque.AutoSize = true;
            this.vLabelMarque.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelMarque.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelMarque.Location = new System.Drawing.Point(-2, 5);
            this.vLabelMarque.Name = "vLabelMarque";
            this.vLabelMarque.Size = new System.Drawing.Size(43, 13);
            this.vLabelMarque.TabIndex = 0;
            this.vLabelMarque.Text = "Marque";
            this.vTooltip1.SetToolTip(this.vLabelMarque, "");
            // 
            // avRechFileMarque
            // 
            this.avRechFileMarque.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileMarque.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileMarque.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileMarque.IgnoreRef = "";
            this.avRechFileMarque.Location = new System.Drawing.Point(124, 0);
            this.avRechFileMarque.MaxLength = 0;
            this.avRechFileMarque.Name = "avRechFileMarque";
            this.avRechFileMarque.Size = new System.Drawing.Size(304, 21);
            this.avRechFileMarque.TabIndex = 1;
            this.avRechFileMarque.TableToUse = AvTextBox.AvRechFile.table.Marque;
            this.vTooltip1.SetToolTip(this.avRechFileMarque, "");
            // 
            // vPanelCat4
            // 
            this.vPanelCat4.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelCat4.Controls.Add(this.avLabelCat4);
            this.vPanelCat4.Controls.Add(this.avRechercheCat4);
            this.vPanelCat4.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelCat4.Location = new System.Drawing.Point(0, 81);
            this.vPanelCat4.Name = "vPanelCat4";
            this.vPanelCat4.Size = new System.Drawing.Size(441, 27);
            this.vPanelCat4.TabIndex = 3;
            this.vTooltip1.SetToolTip(this.vPanelCat4, "");
            // 
            // avLabelCat4
            // 
            this.avLabelCat4.AutoSize = true;
            this.avLabelCat4.BackColor = System.Drawing.SystemColors.Control;
            this.avLabelCat4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.avLabelCat4.Location = new System.Drawing.Point(-2, 5);
            this.avLabelCat4.Name = "avLabelCat4";
            this.avLabelCat4.Size = new System.Drawing.Size(61, 13);
            this.avLabelCat4.TabIndex = 0;
            this.avLabelCat4.TableNumber = AvTextBox.AvCustomLabel.table.Categ_4;
            this.vTooltip1.SetToolTip(this.avLabelCat4, "");
            // 
            // avRechercheCat4
            // 
            this.avRechercheCat4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechercheCat4.BackColor = System.Drawing.SystemColors.Control;
            this.avRechercheCat4.FormSize = new System.Drawing.Size(0, 0);
            this.avRechercheCat4.IgnoreRef = "";
            this.avRechercheCat4.Location = new System.Drawing.Point(124, 0);
            this.avRechercheCat4.MaxLength = 0;
            this.avRechercheCat4.ModeCreation = true;
            this.avRechercheCat4.Name = "avRechercheCat4";
            this.avRechercheCat4.Size = new System.Drawing.Size(306, 21);
            this.avRechercheCat4.TabIndex = 1;
            this.avRechercheCat4.TableToUse = AvTextBox.AvRechFile.table.Categ_4;
            this.vTooltip1.SetToolTip(this.avRechercheCat4, "");
            // 
            // vPanelCat3
            // 
            this.vPanelCat3.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelCat3.Controls.Add(this.avLabelCat3);
            this.vPanelCat3.Controls.Add(this.avRechercheCat3);
            this.vPanelCat3.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelCat3.Location = new System.Drawing.Point(0, 54);
            this.vPanelCat3.Name = "vPanelCat3";
            this.vPanelCat3.Size = new System.Drawing.Size(441, 27);
            this.vPanelCat3.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vPanelCat3, "");
            // 
            // avLabelCat3
            // 
            this.avLabelCat3.AutoSize = true;
            this.avLabelCat3.BackColor = System.Drawing.SystemColors.Control;
            this.avLabelCat3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.avLabelCat3.Location = new System.Drawing.Point(-2, 5);
            this.avLabelCat3.Name = "avLabelCat3";
            this.avLabelCat3.Size = new System.Drawing.Size(61, 13);
            this.avLabelCat3.TabIndex = 0;
            this.avLabelCat3.TableNumber = AvTextBox.AvCustomLabel.table.Categ_3;
            this.vTooltip1.SetToolTip(this.avLabelCat3, "");
            // 
            // avRechercheCat3
            // 
            this.avRechercheCat3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechercheCat3.BackColor = System.Drawing.SystemColors.Control;
            this.avRechercheCat3.FormSize = new System.Drawing.Size(0, 0);
            this.avRechercheCat3.IgnoreRef = "";
            this.avRechercheCat3.Location = new System.Drawing.Point(124, 0);
            this.avRechercheCat3.MaxLength = 0;
            this.avRechercheCat3.ModeCreation = true;
            this.avRechercheCat3.Name = "avRechercheCat3";
            this.avRechercheCat3.Size = new System.Drawing.Size(306, 21);
            this.avRechercheCat3.TabIndex = 1;
            this.avRechercheCat3.TableToUse = AvTextBox.AvRechFile.table.Categ_3;
            this.vTooltip1.SetToolTip(this.avRechercheCat3, "");
            // 
            // vPanelCat2
            // 
            this.vPanelCat2.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelCat2.Controls.Add(this.avLabelCat2);
            this.vPanelCat2.Controls.Add(this.avRechercheCat2);
            this.vPanelCat2.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelCat2.Location = new System.Drawing.Point(0, 27);
            this.vPanelCat2.Name = "vPanelCat2";
            this.vPanelCat2.Size = new System.Drawing.Size(441, 27);
            this.vPanelCat2.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vPanelCat2, "");
            // 
            // avLabelCat2
            // 
            this.avLabelCat2.AutoSize = true;
            this.avLabelCat2.BackColor = System.Drawing.SystemColors.Control;
            this.avLabelCat2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.avLabelCat2.Location = new System.Drawing.Point(-2, 5);
            this.avLabelCat2.Name = "avLabelCat2";
            this.avLabelCat2.Size = new System.Drawing.Size(61, 13);
            this.avLabelCat2.TabIndex = 0;
            this.avLabelCat2.TableNumber = AvTextBox.AvCustomLabel.table.Categ_2;
            this.vTooltip1.SetToolTip(this.avLabelCat2, "");
            // 
            // avRechercheCat2
            // 
            this.avRechercheCat2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechercheCat2.BackColor = System.Drawing.SystemColors.Control;
            this.avRechercheCat2.FormSize = new System.Drawing.Size(0, 0);
            this.avRechercheCat2.IgnoreRef = "";
            this.avRechercheCat2.Location = new System.Drawing.Point(124, 0);
            this.avRechercheCat2.MaxLength = 0;
            this.avRechercheCat2.ModeCreation = true;
            this.avRechercheCat2.Name = "avRechercheCat2";
            this.avRechercheCat2.Size = new System.Drawing.Size(306, 21);
            this.avRechercheCat2.TabIndex = 1;
            this.avRechercheCat2.TableToUse = AvTextBox.AvRechFile.table.Categ_2;
            this.vTooltip1.SetToolTip(this.avRechercheCat2, "");
            // 
            // vPanelCat1
            // 
            this.vPanelCat1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelCat1.Controls.Add(this.avRechercheCat1);
            this.vPanelCat1.Controls.Add(this.AvLabelCat1);
            this.vPanelCat1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelCat1.Location = new System.Drawing.Point(0, 0);
            this.vPanelCat1.Name = "vPanelCat1";
            this.vPanelCat1.Size = new System.Drawing.Size(441, 27);
            this.vPanelCat1.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.vPanelCat1, "");
            // 
            // avRechercheCat1
            // 
            this.avRechercheCat1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechercheCat1.BackColor = System.Drawing.SystemColors.Control;
            this.avRechercheCat1.FormSize = new System.Drawing.Size(0, 0);
            this.avRechercheCat1.IgnoreRef = "";
            this.avRechercheCat1.Location = new System.Drawing.Point(124, 0);
            this.avRechercheCat1.MaxLength = 0;
            this.avRechercheCat1.ModeCreation = true;
            this.avRechercheCat1.Name = "avRechercheCat1";
            this.avRechercheCat1.Size = new System.Drawing.Size(306, 21);
            this.avRechercheCat1.TabIndex = 1;
            this.avRechercheCat1.TableToUse = AvTextBox.AvRechFile.table.Categ_1;
            this.vTooltip1.SetToolTip(this.avRechercheCat1, "");
            // 
            // AvLabelCat1
            // 
            this.AvLabelCat1.AutoSize = true;
            this.AvLabelCat1.BackColor = System.Drawing.SystemColors.Control;
            this.AvLabelCat1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.AvLabelCat1.Location = new System.Drawing.Point(-2, 5);
            this.AvLabelCat1.Name = "AvLabelCat1";
            this.AvLabelCat1.Size = new System.Drawing.Size(40, 13);
            this.AvLabelCat1.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.AvLabelCat1, "");
            // 
            // vRetractGroup2Designation
            // 
            this.vRetractGroup2Designation.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.vRetractGroup2Designation.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractGroup2Designation.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRetractGroup2Designation.Location = new System.Drawing.Point(3, 3);
            this.vRetractGroup2Designation.MinimumSize = new System.Drawing.Size(1, 1);
            this.vRetractGroup2Designation.Name = "vRetractGroup2Designation";
            this.vRetractGroup2Designation.Size = new System.Drawing.Size(459, 155);
            this.vRetractGroup2Designation.TabIndex = 0;
            this.vRetractGroup2Designation.Title = "Informations de base";
            this.vTooltip1.SetToolTip(this.vRetractGroup2Designation, "");
            // 
            // vRetractGroup2Designation.vPanelContainer
            // 
            this.vRetractGroup2Designation.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractGroup2Designation.vPanelContainer.Controls.Add(this.avRechFilePaysOrigine);
            this.vRetractGroup2Designation.vPanelContainer.Controls.Add(this.vLabelPaysOrigine);
            this.vRetractGroup2Designation.vPanelContainer.Controls.Add(this.vDouane);
            this.vRetractGroup2Designation.vPanelContainer.Controls.Add(this.vLabel9);
            this.vRetractGroup2Designation.vPanelContainer.Controls.Add(this.vCheckBoxService);
            this.vRetractGroup2Designation.vPanelContainer.Controls.Add(this.vLabelCodeModele);
            this.vRetractGroup2Designation.vPanelContainer.Controls.Add(this.vTextBoxCodeModele);
            this.vRetractGroup2Designation.vPanelContainer.Controls.Add(this.vTextBoxLibModele);
            this.vRetractGroup2Designation.vPanelContainer.Controls.Add(this.vLabelLibModele);
            this.vRetractGroup2Designation.vPanelContainer.Location = new System.Drawing.Point(18, 21);
            this.vRetractGroup2Designation.vPanelContainer.Name = "_vPanelContainer";
            this.vRetractGroup2Designation.vPanelContainer.Size = new System.Drawing.Size(441, 134);
            this.vRetractGroup2Designation.vPanelContainer.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vRetractGroup2Designation.vPanelContainer, "");
            // 
            // avRechFilePaysOrigine
            // 
            this.avRechFilePaysOrigine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFilePaysOrigine.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFilePaysOrigine.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFilePaysOrigine.IgnoreRef = "";
            this.avRechFilePaysOrigine.Location = new System.Drawing.Point(124, 106);
            this.avRechFilePaysOrigine.MaxLength = 0;
            this.avRechFilePaysOrigine.Name = "avRechFilePaysOrigine";
            this.avRechFilePaysOrigine.Size = new System.Drawing.Size(306, 21);
            this.avRechFilePaysOrigine.TabIndex = 8;
            this.avRechFilePaysOrigine.TableToUse = AvTextBox.AvRechFile.table.Pays;
            this.vTooltip1.SetToolTip(this.avRechFilePaysOrigine, "");
            // 
            // vLabelPaysOrigine
            // 
            this.vLabelPaysOrigine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vLabelPaysOrigine.AutoSize = true;
            this.vLabelPaysOrigine.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelPaysOrigine.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelPaysOrigine.Location = new System.Drawing.Point(-2, 110);
            this.vLabelPaysOrigine.Name = "vLabelPaysOrigine";
            this.vLabelPaysOrigine.Size = new System.Drawing.Size(72, 13);
            this.vLabelPaysOrigine.TabIndex = 7;
            this.vLabelPaysOrigine.Text = "Pays d\'origine";
            this.vTooltip1.SetToolTip(this.vLabelPaysOrigine, "");
            // 
            // vDouane
            // 
            this.vDouane.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.Alphanumerique_sur_4;
            this.vDouane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vDouane.Champs = "codedouane";
            this.vDouane.FileSchema = this.fileSchemamodele;
            this.vDouane.ForceColor = false;
            this.vDouane.Location = new System.Drawing.Point(124, 80);
            this.vDouane.Name = "vDouane";
            this.vDouane.Size = new System.Drawing.Size(304, 20);
            this.vDouane.SupportTransparency = false;
            this.vDouane.TabIndex = 6;
            this.vDouane.TextInterieur = "";
            this.vTooltip1.SetToolTip(this.vDouane, "");
            // 
            // vLabel9
            // 
            this.vLabel9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vLabel9.AutoSize = true;
            this.vLabel9.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel9.Location = new System.Drawing.Point(-3, 83);
            this.vLabel9.Name = "vLabel9";
            this.vLabel9.Size = new System.Drawing.Size(120, 13);
            this.vLabel9.TabIndex = 5;
            this.vLabel9.Text = "Code douane (HSCode)";
            this.vTooltip1.SetToolTip(this.vLabel9, "");
            // 
            // vCheckBoxService
            // 
            this.vCheckBoxService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vCheckBoxService.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxService.ImageFromIconPack = null;
            this.vCheckBoxService.Location = new System.Drawing.Point(124, 56);
            this.vCheckBoxService.Name = "vCheckBoxService";
            this.vCheckBoxService.Size = new System.Drawing.Size(311, 18);
            this.vCheckBoxService.TabIndex = 4;
            this.vCheckBoxService.Text = "Service";
            this.vTooltip1.SetToolTip(this.vCheckBoxService, "");
            this.vToolTip.SetToolTip(this.vCheckBoxService, "Cocher cette case pour définir que le modèle est un service sans gestion de stock")
            ;
            this.vCheckBoxService.UseVisualStyleBackColor = true;
            // 
            // vLabelCodeModele
            // 
            this.vLabelCodeModele.AutoSize = true;
            this.vLabelCodeModele.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelCodeModele.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelCodeModele.Location = new System.Drawing.Point(-2, 7);
            this.vLabelCodeModele.Name = "vLabelCodeModele";
            this.vLabelCodeModele.Size = new System.Drawing.Size(69, 13);
            this.vLabelCodeModele.TabIndex = 0;
            this.vLabelCodeModele.Text = "Code modèle";
            this.vTooltip1.SetToolTip(this.vLabelCodeModele, "");
            // 
            // vTextBoxCodeModele
            // 
            this.vTextBoxCodeModele.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBoxCodeModele.Champs = "code_modele";
            this.vTextBoxCodeModele.FileSchema = this.fileSchemamodele;
            this.vTextBoxCodeModele.ForceColor = false;
            this.vTextBoxCodeModele.Location = new System.Drawing.Point(124, 4);
            this.vTextBoxCodeModele.Name = "vTextBoxCodeModele";
            this.vTextBoxCodeModele.Size = new System.Drawing.Size(311, 20);
            this.vTextBoxCodeModele.SupportTransparency = false;
            this.vTextBoxCodeModele.TabIndex = 1;
            this.vTextBoxCodeModele.TextInterieur = "";
            this.vTooltip1.SetToolTip(this.vTextBoxCodeModele, "");
            // 
            // vTextBoxLibModele
            // 
            this.vTextBoxLibModele.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBoxLibModele.Champs = "libelle";
            this.vTextBoxLibModele.FileSchema = this.fileSchemamodele;
            this.vTextBoxLibModele.ForceColor = false;
            this.vTextBoxLibModele.Location = new System.Drawing.Point(124, 30);
            this.vTextBoxLibModele.Name = "vTextBoxLibModele";
            this.vTextBoxLibModele.Size = new System.Drawing.Size(311, 20);
            this.vTextBoxLibModele.SupportTransparency = false;
            this.vTextBoxLibModele.TabIndex = 3;
            this.vTextBoxLibModele.TextInterieur = "";
            this.vTooltip1.SetToolTip(this.vTextBoxLibModele, "");
            // 
            // vLabelLibModele
            // 
            this.vLabelLibModele.AutoSize = true;
            this.vLabelLibModele.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelLibModele.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelLibModele.Location = new System.Drawing.Point(-2, 33);
            this.vLabelLibModele.Name = "vLabelLibModele";
            this.vLabelLibModele.Size = new System.Drawing.Size(74, 13);
            this.vLabelLibModele.TabIndex = 2;
            this.vLabelLibModele.Text = "Libellé modèle";
            this.vTooltip1.SetToolTip(this.vLabelLibModele, "");
            // 
            // vTabEncombrement
            // 
            this.vTabEncombrement.AutoScroll = true;
            this.vTabEncombrement.Controls.Add(this.vEcoTaxe);
            this.vTabEncombrement.Controls.Add(this.vLabel10);
            this.vTabEncombrement.Controls.Add(this.avMetrique);
            this.vTabEncombrement.Controls.Add(this.vLabel5);
            this.vTabEncombrement.Controls.Add(this.vLabel4);
            this.vTabEncombrement.Controls.Add(this.vTailleDeAchat);
            this.vTabEncombrement.Controls.Add(this.vLabel3);
            this.vTabEncombrement.Controls.Add(this.vLabel6);
            this.vTabEncombrement.Controls.Add(this.vTailleDeVente);
            this.vTabEncombrement.Controls.Add(this.vLabel2);
            this.vTabEncombrement.Controls.Add(this.vLabel7);
            this.vTabEncombrement.Controls.Add(this.vLabel1);
            this.vTabEncombrement.Controls.Add(this.vLabel8);
            this.vTabEncombrement.Controls.Add(this.vHauteur);
            this.vTabEncombrement.Controls.Add(this.vLargeur);
            this.vTabEncombrement.Controls.Add(this.vLongueur);
            this.vTabEncombrement.Controls.Add(this.vPoids);
            this.vTabEncombrement.Controls.Add(this.vEncombrement);
            this.vTabEncombrement.Location = new System.Drawing.Point(4, 23);
            this.vTabEncombrement.Name = "vTabEncombrement";
            this.vTabEncombrement.Size = new System.Drawing.Size(465, 680);
            this.vTabEncombrement.TabIndex = 1;
            this.vTabEncombrement.Text = "Informations complémentaires";
            this.vTooltip1.SetToolTip(this.vTabEncombrement, "");
            // 
            // vEcoTaxe
            // 
            this.vEcoTaxe.BackColor = System.Drawing.SystemColors.Window;
            this.vEcoTaxe.Champs = "ecotaxeht";
            this.vEcoTaxe.DecimalPlaces = 3;
            this.vEcoTaxe.FileSchema = this.fileSchemamodele;
            this.vEcoTaxe.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vEcoTaxe.Location = new System.Drawing.Point(237, 275);
            this.vEcoTaxe.Name = "vEcoTaxe";
            this.vEcoTaxe.Size = new System.Drawing.Size(106, 21);
            this.vEcoTaxe.TabIndex = 17;
            this.vTooltip1.SetToolTip(this.vEcoTaxe, "");
            this.vEcoTaxe.DataChanged += new System.EventHandler(this.vEcoTaxe_DataChanged);
            // 
            // vLabel10
            // 
            this.vLabel10.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel10.Location = new System.Drawing.Point(3, 275);
            this.vLabel10.Name = "vLabel10";
            this.vLabel10.Size = new System.Drawing.Size(229, 21);
            this.vLabel10.TabIndex = 16;
            this.vLabel10.Text = "Montant de l\'Eco-participation (HT)";
            this.vLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel10, "");
            this.vToolTip.SetToolTip(this.vLabel10, "PVTTC = PVHT + TVA + Eco-participation");
            // 
            // avMetrique
            // 
            this.avMetrique.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avMetrique.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avMetrique.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avMetrique.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avMetrique.DropDownWidth = 206;
            this.avMetrique.Enumeration = "RepCommon.SystemeMetrique, RepCommon";
            this.avMetrique.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avMetrique.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avMetrique.FormattingEnabled = true;
            this.avMetrique.Location = new System.Drawing.Point(197, 173);
            this.avMetrique.Name = "avMetrique";
            this.avMetrique.Size = new System.Drawing.Size(147, 21);
            this.avMetrique.TabIndex = 11;
            this.vTooltip1.SetToolTip(this.avMetrique, "");
            this.avMetrique.SelectedIndexChanged += new System.EventHandler(this.avMetrique_SelectedIndexChanged);
            // 
            // vLabel5
            // 
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point(3, 121);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(130, 21);
            this.vLabel5.TabIndex = 8;
            this.vLabel5.Text = "Hauteur (en mm)";
            this.vLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel5, "");
            // 
            // vLabel4
            // 
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(3, 94);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(130, 21);
            this.vLabel4.TabIndex = 6;
            this.vLabel4.Text = "Largeur (en mm)";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel4, "");
            // 
            // vTailleDeAchat
            // 
            this.vTailleDeAchat.BackColor = System.Drawing.SystemColors.Window;
            this.vTailleDeAchat.DecimalPlaces = 3;
            this.vTailleDeAchat.Enabled = false;
            this.vTailleDeAchat.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vTailleDeAchat.Location = new System.Drawing.Point(238, 231);
            this.vTailleDeAchat.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.vTailleDeAchat.Name = "vTailleDeAchat";
            this.vTailleDeAchat.Size = new System.Drawing.Size(106, 21);
            this.vTailleDeAchat.TabIndex = 15;
            this.vTooltip1.SetToolTip(this.vTailleDeAchat, "");
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(3, 67);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(130, 21);
            this.vLabel3.TabIndex = 4;
            this.vLabel3.Text = "Longueur (en mm)";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel3, "");
            // 
            // vLabel6
            // 
            this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel6.Location = new System.Drawing.Point(3, 173);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(188, 21);
            this.vLabel6.TabIndex = 10;
            this.vLabel6.Text = "Type métrique";
            this.vLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel6, "");
            // 
            // vTailleDeVente
            // 
            this.vTailleDeVente.BackColor = System.Drawing.SystemColors.Window;
            this.vTailleDeVente.DecimalPlaces = 3;
            this.vTailleDeVente.Enabled = false;
            this.vTailleDeVente.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vTailleDeVente.Location = new System.Drawing.Point(238, 204);
            this.vTailleDeVente.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.vTailleDeVente.Name = "vTailleDeVente";
            this.vTailleDeVente.Size = new System.Drawing.Size(106, 21);
            this.vTailleDeVente.TabIndex = 13;
            this.vTooltip1.SetToolTip(this.vTailleDeVente, "");
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(3, 40);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(130, 21);
            this.vLabel2.TabIndex = 2;
            this.vLabel2.Text = "Poids (en g)";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel2, "");
            // 
            // vLabel7
            // 
            this.vLabel7.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel7.Location = new System.Drawing.Point(3, 204);
            this.vLabel7.Name = "vLabel7";
            this.vLabel7.Size = new System.Drawing.Size(229, 21);
            this.vLabel7.TabIndex = 12;
            this.vLabel7.Text = "Taille de la part de vente";
            this.vLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel7, "");
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(3, 13);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(130, 21);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Indice d\'encombrement";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel1, "");
            // 
            // vLabel8
            // 
            this.vLabel8.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel8.Location = new System.Drawing.Point(3, 231);
            this.vLabel8.Name = "vLabel8";
            this.vLabel8.Size = new System.Drawing.Size(229, 21);
            this.vLabel8.TabIndex = 14;
            this.vLabel8.Text = "Taille de la part réception";
            this.vLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel8, "");
            // 
            // vHauteur
            // 
            this.vHauteur.BackColor = System.Drawing.SystemColors.Window;
            this.vHauteur.Champs = "poids";
            this.vHauteur.FileSchema = this.fileSchemamodele;
            this.vHauteur.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vHauteur.Location = new System.Drawing.Point(237, 121);
            this.vHauteur.Name = "vHauteur";
            this.vHauteur.Size = new System.Drawing.Size(107, 21);
            this.vHauteur.TabIndex = 9;
            this.vTooltip1.SetToolTip(this.vHauteur, "");
            // 
            // vLargeur
            // 
            this.vLargeur.BackColor = System.Drawing.SystemColors.Window;
            this.vLargeur.Champs = "poids";
            this.vLargeur.FileSchema = this.fileSchemamodele;
            this.vLargeur.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLargeur.Location = new System.Drawing.Point(237, 94);
            this.vLargeur.Name = "vLargeur";
            this.vLargeur.Size = new System.Drawing.Size(107, 21);
            this.vLargeur.TabIndex = 7;
            this.vTooltip1.SetToolTip(this.vLargeur, "");
            // 
            // vLongueur
            // 
            this.vLongueur.BackColor = System.Drawing.SystemColors.Window;
            this.vLongueur.Champs = "poids";
            this.vLongueur.FileSchema = this.fileSchemamodele;
            this.vLongueur.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLongueur.Location = new System.Drawing.Point(237, 67);
            this.vLongueur.Name = "vLongueur";
            this.vLongueur.Size = new System.Drawing.Size(107, 21);
            this.vLongueur.TabIndex = 5;
            this.vTooltip1.SetToolTip(this.vLongueur, "");
            // 
            // vPoids
            // 
            this.vPoids.BackColor = System.Drawing.SystemColors.Window;
            this.vPoids.Champs = "poids";
            this.vPoids.FileSchema = this.fileSchemamodele;
            this.vPoids.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vPoids.Location = new System.Drawing.Point(237, 40);
            this.vPoids.Name = "vPoids";
            this.vPoids.Size = new System.Drawing.Size(107, 21);
            this.vPoids.TabIndex = 3;
            this.vTooltip1.SetToolTip(this.vPoids, "");
            // 
            // vEncombrement
            // 
            this.vEncombrement.BackColor = System.Drawing.SystemColors.Window;
            this.vEncombrement.Champs = "encombrement";
            this.vEncombrement.FileSchema = this.fileSchemamodele;
            this.vEncombrement.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vEncombrement.Location = new System.Drawing.Point(237, 13);
            this.vEncombrement.Name = "vEncombrement";
            this.vEncombrement.Size = new System.Drawing.Size(107, 21);
            this.vEncombrement.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vEncombrement, "");
            // 
            // vContainerCriteres
            // 
            this.vContainerCriteres.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vContainerCriteres.Controls.Add(this.vTabPage1);
            this.vContainerCriteres.Location = new System.Drawing.Point(3, 2);
            this.vContainerCriteres.Name = "vContainerCriteres";
            this.vContainerCriteres.SelectedIndex = 0;
            this.vContainerCriteres.Size = new System.Drawing.Size(500, 707);
            this.vContainerCriteres.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.vContainerCriteres, "");
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.tabFormCriteres1);
            this.vTabPage1.Location = new System.Drawing.Point(4, 23);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(492, 680);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Critères";
            this.vTooltip1.SetToolTip(this.vTabPage1, "");
            // 
            // tabFormCriteres1
            // 
            this.tabFormCriteres1.AutoScroll = true;
            this.tabFormCriteres1.AutoScrollMinSize = new System.Drawing.Size(300, 600);
            this.tabFormCriteres1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tabFormCriteres1.BackColor = System.Drawing.SystemColors.Control;
            this.tabFormCriteres1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabFormCriteres1.Location = new System.Drawing.Point(0, 0);
            this.tabFormCriteres1.MinimumSize = new System.Drawing.Size(493, 440);
            this.tabFormCriteres1.Name = "tabFormCriteres1";
            this.tabFormCriteres1.Size = new System.Drawing.Size(493, 680);
            this.tabFormCriteres1.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.tabFormCriteres1, "");
            // 
            // browseColumnHeader10
            // 
            this.browseColumnHeader10.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader10.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader10.IconPackImg = null;
            this.browseColumnHeader10.ImageIndex = 0;
            this.browseColumnHeader10.ListView = this.browseThemes;
            this.browseColumnHeader10.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader10.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader10.Width = 425;
            // 
            // ParamModeleModif
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vAppliquer);
            this.Controls.Add(this.vTabControlMain);
            this.Name = "ParamModeleModif";
            this.ParentResizable = true;
            this.Size = new System.Drawing.Size(1003, 746);
            this.vTooltip1.SetToolTip(this, "");
            this.Load += new System.EventHandler(this.ParamModeleModif_Load);
            this.ParentChanged += new System.EventHandler(this.ParamModeleModif_ParentChanged);
            this.vTabControlMain.ResumeLayout(false);
            this.tabPageSaisieModele.ResumeLayout(false);
            this.vSplitContainerModele.Panel1.ResumeLayout(false);
            this.vSplitContainerModele.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerModele)).EndInit();
            this.vSplitContainerModele.ResumeLayout(false);
            this.vContainerModele.ResumeLayout(false);
            this.vTabPageModele.ResumeLayout(false);
            this.vRetractGroup2Themes.vPanelContainer.ResumeLayout(false);
            this.vRetractGroup2Themes.ResumeLayout(false);
            this.vRetractGroup2Themes.PerformLayout();
            this.vRetractComportement.vPanelContainer.ResumeLayout(false);
            this.vRetractComportement.ResumeLayout(false);
            this.vRetractComportement.PerformLayout();
            this.vPanelTVA.ResumeLayout(false);
            this.vPanelTVA.PerformLayout();
            this.vPanelEtiquette.ResumeLayout(false);
            this.vPanelEtiquette.PerformLayout();
            this.vRetractClassifications.vPanelContainer.ResumeLayout(false);
            this.vRetractClassifications.ResumeLayout(false);
            this.vRetractClassifications.PerformLayout();
            this.vPanelGT.ResumeLayout(false);
            this.vPanelGT.PerformLayout();
            this.vPanelRFS.ResumeLayout(false);
            this.vPanelRFS.PerformLayout();
            this.vPanelMarque.ResumeLayout(false);
            this.vPanelMarque.PerformLayout();
            this.vPanelCat4.ResumeLayout(false);
            this.vPanelCat4.PerformLayout();
            this.vPanelCat3.ResumeLayout(false);
            this.vPanelCat3.PerformLayout();
            this.vPanelCat2.ResumeLayout(false);
            this.vPanelCat2.PerformLayout();
            this.vPanelCat1.ResumeLayout(false);
            this.vPanelCat1.PerformLayout();
            this.vRetractGroup2Designation.vPanelContainer.ResumeLayout(false);
            this.vRetractGroup2Designation.vPanelContainer.PerformLayout();
            this.vRetractGroup2Designation.ResumeLayout(false);
            this.vRetractGroup2Designation.PerformLayout();
            this.vTabEncombrement.ResumeLayout(false);
            this.vContainerCriteres.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
