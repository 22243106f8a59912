namespace StockIdeal
{
    partial class Reappro
    {
        private System.ComponentModel.IContainer components;
        private BrowseMag listeAvecBoutonPrioMagsE;
        private BrowseMag listeAvecBoutonPrioMagsR;
        private Listes.BColumnHeader bColMagPrioE2;
        private ExtractionWindow.FiltreBouton vButtonFiltre;
        private VegaControl.VLabel vLabelFiltres;
        private ExtractionWindow.FrontEndFilterComponent frontEndFilterComponent1;
        private VegaControl.VRadioButton vRadioButtonFixe;
        private VegaControl.VRadioButton vRadioButtonPourcent;
        private VegaControl.VNumericUpDown vNumericUpDownFixe;
        private VegaControl.VNumericUpDown vNumericUpDownPercent;
        private VegaControl.VGroupBox vGroupBoxStockSecu;
        private VegaControl.VRadioButton vRadioButtonAucun;
        private VegaControl.VLabel vLabelDatePrev;
        private AvForm.AvDate avDatePrev;
        private VegaControl.VTabControl vTabControlPriorites;
        private VegaControl.VTabPage tabPagePrioFourn;
        private BrowseFourn listeAvecBoutonPrioFourn;
        private VegaControl.VSplitContainer vSplitContainerMagasin;
        private VegaControl.BoutonSansFocus vButtonPrioMagE_Down;
        private VegaControl.BoutonSansFocus vButtonPrioMagE_Up;
        private VegaControl.BoutonSansFocus vButtonPrioMagR_Down;
        private VegaControl.BoutonSansFocus vButtonPrioMagR_Up;
        private VegaControl.BoutonSansFocus vButtonPrioFourn_Down;
        private VegaControl.BoutonSansFocus vButtonPrioFourn_Up;
        private VegaControl.Templates.VExplainations vExplainationStockSecu;
        private VegaControl.AvComboBoxEnum avComboBoxEnumTypeTra;
        private VegaControl.VLabel vLabelTypeTra;
        private VegaControl.VNumericUpDown vNumericUpDownForceStockAlerte;
        private VegaControl.VGroupBox vGroupBoxStockAlerte;
        private VegaControl.VCheckBox vCheckBoxRedifIfNull;
        private VegaControl.VPanel vPanelPrio;
        private VegaControl.VNumericUpDown vNumericUpDownForceCondition;
        private VegaControl.VCheckBox vFranco;
        private VegaControl.VTabPage tabPageUseMags;
        private BrowseMag browseMagE;
        private BrowseMag browseMagR;
        private VegaControl.VCheckBox vCheckBoxDepotSpecial;
        private Listes.BColumnHeader bColMagPrioE;
        private Listes.BColumnHeader bColMagPrioR;
        private Listes.BColumnHeader bColMagPrioR2;
        private Listes.BColumnHeader bColFournisseurs;
        private VegaControl.VPanel vPanel1;
        private VegaControl.Block.VChoixBouton vChoixModele;
        private VegaControl.Block.VChoixBouton vChoixBouton1;
        private VegaControl.VPanel vPanelTypeReappro;
        private VegaControl.AvComboBoxEnum avTypeReappro;
        private VegaControl.VPanel vPanelTypeReapproCommande;
        private VegaControl.VPanel vPanelTypeReapproTransfert;
        private VegaControl.Block.VChoixBouton vChoixBouton2;
        private VegaControl.Block.VChoixBouton vChoixBouton3;
        private VegaControl.VPanel vPanel2;
        private VegaControl.AvComboBoxEnum avGestionMini;
        private VegaControl.VPanel vPanelDateVente;
        private VegaControl.VLabel vLabel2;
        private AvForm.AvDate avDateVente;
        private VegaControl.VGroupBox vGroupLissage;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VNumericUpDown vMinilissage;
        private VegaControl.VLabel vLabel5;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VLabel vLabel6;
        private VegaControl.VCheckBox vCheckAutoCloture;
        private VegaControl.VTabPage vParametre;
        private VegaControl.VPanel vPanel3;
        private VegaControl.VNumericUpDown vNumericUpDownVte;
        private VegaControl.VCheckBox vCheckMvtVte;
        private VegaControl.VCheckBox vCheckSM;
        private VegaControl.VPanel vPanelDate;
        private AvForm.AvDate avDateMvt;
        private VegaControl.VLabel vLabelDateRef;
        private VegaControl.VLabel vLabel1;
        private AvForm.AvDate avDateVte;
        private VegaControl.VPanel vPanelCalcule;
        private VegaControl.VLabel vLabelMethCalc;
        private VegaControl.AvComboBoxEnum avComboBoxEnumTypeCalcPrioReappro;
        private VegaControl.VPanel vPanelTypePriorite;
        private VegaControl.AvComboBoxEnum avTypePriorite;
        private VegaControl.VPanel vSelectMAg;
        private VegaControl.VCheckBox vChecklissageSM;
        private VegaControl.VCheckBox vCheckApp;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bColMagPrioE = new Listes.BColumnHeader();
            this.listeAvecBoutonPrioMagsE = new BrowseMag();
            this.vButtonFiltre = new ExtractionWindow.FiltreBouton();
            this.frontEndFilterComponent1 = new ExtractionWindow.FrontEndFilterComponent(this.components);
            this.vLabelFiltres = new VegaControl.VLabel();
            this.vRadioButtonFixe = new VegaControl.VRadioButton();
            this.vRadioButtonPourcent = new VegaControl.VRadioButton();
            this.vNumericUpDownFixe = new VegaControl.VNumericUpDown();
            this.vNumericUpDownPercent = new VegaControl.VNumericUpDown();
            this.vGroupBoxStockSecu = new VegaControl.VGroupBox();
            this.vExplainationStockSecu = new VegaControl.Templates.VExplainations();
            this.vRadioButtonAucun = new VegaControl.VRadioButton();
            this.vFranco = new VegaControl.VCheckBox();
            this.vCheckBoxDepotSpecial = new VegaControl.VCheckBox();
            this.vLabelTypeTra = new VegaControl.VLabel();
            this.avComboBoxEnumTypeTra = new VegaControl.AvComboBoxEnum();
            this.vLabelDatePrev = new VegaControl.VLabel();
            this.avDatePrev = new AvForm.AvDate();
            this.vTabControlPriorites = new VegaControl.VTabControl();
            this.vParametre = new VegaControl.VTabPage();
            this.vPanel3 = new VegaControl.VPanel();
            this.vNumericUpDownVte = new VegaControl.VNumericUpDown();
            this.vCheckMvtVte = new VegaControl.VCheckBox();
            this.vCheckSM = new VegaControl.VCheckBox();
            this.vPanelDate = new VegaControl.VPanel();
            this.avDateMvt = new AvForm.AvDate();
            this.vLabelDateRef = new VegaControl.VLabel();
            this.vLabel1 = new VegaControl.VLabel();
            this.avDateVte = new AvForm.AvDate();
            this.vPanelCalcule = new VegaControl.VPanel();
            this.vLabelMethCalc = new VegaControl.VLabel();
            this.avComboBoxEnumTypeCalcPrioReappro = new VegaControl.AvComboBoxEnum();
            this.vPanelTypePriorite = new VegaControl.VPanel();
            this.avTypePriorite = new VegaControl.AvComboBoxEnum();
            this.tabPageUseMags = new VegaControl.VTabPage();
            this.vSplitContainerMagasin = new VegaControl.VSplitContainer();
            this.vButtonPrioMagE_Down = new VegaControl.BoutonSansFocus();
            this.vButtonPrioMagE_Up = new VegaControl.BoutonSansFocus();
            this.vButtonPrioMagR_Down = new VegaControl.BoutonSansFocus();
            this.vButtonPrioMagR_Up = new VegaControl.BoutonSansFocus();
            this.listeAvecBoutonPrioMagsR = new BrowseMag();
            this.bColMagPrioR = new Listes.BColumnHeader();
            this.vSelectMAg = new VegaControl.VPanel();
            this.browseMagE = new BrowseMag();
            this.bColMagPrioE2 = new Listes.BColumnHeader();
            this.browseMagR = new BrowseMag();
            this.bColMagPrioR2 = new Listes.BColumnHeader();
            this.tabPagePrioFourn = new VegaControl.VTabPage();
            this.vButtonPrioFourn_Down = new VegaControl.BoutonSansFocus();
            this.vButtonPrioFourn_Up = new VegaControl.BoutonSansFocus();
            this.listeAvecBoutonPrioFourn = new BrowseFourn();
            this.bColFournisseurs = new Listes.BColumnHeader();
            this.vNumericUpDownForceStockAlerte = new VegaControl.VNumericUpDown();
            this.vGroupBoxStockAlerte = new VegaControl.VGroupBox();
            this.vLabel5 = new VegaControl.VLabel();
            this.vLabel4 = new VegaControl.VLabel();
            this.vNumericUpDownForceCondition = new VegaControl.VNumericUpDown();
            this.vCheckBoxRedifIfNull = new VegaControl.VCheckBox();
            this.vPanelPrio = new VegaControl.VPanel();
            this.vPanel1 = new VegaControl.VPanel();
            this.vChoixModele = new VegaControl.Block.VChoixBouton();
            this.vChoixBouton1 = new VegaControl.Block.VChoixBouton();
            this.vPanelTypeReappro = new VegaControl.VPanel();
            this.vCheckAutoCloture = new VegaControl.VCheckBox();
            this.avTypeReappro = new VegaControl.AvComboBoxEnum();
            this.vPanelTypeReapproCommande = new VegaControl.VPanel();
            this.vPanelTypeReapproTransfert = new VegaControl.VPanel();
            this.vCheckApp = new VegaControl.VCheckBox();
            this.vChoixBouton2 = new VegaControl.Block.VChoixBouton();
            this.vChoixBouton3 = new VegaControl.Block.VChoixBouton();
            this.vPanel2 = new VegaControl.VPanel();
            this.avGestionMini = new VegaControl.AvComboBoxEnum();
            this.vPanelDateVente = new VegaControl.VPanel();
            this.vLabel6 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.avDateVente = new AvForm.AvDate();
            this.vGroupLissage = new VegaControl.VGroupBox();
            this.vChecklissageSM = new VegaControl.VCheckBox();
            this.vLabel3 = new VegaControl.VLabel();
            this.vMinilissage = new VegaControl.VNumericUpDown();
            this.vGroupBoxStockSecu.SuspendLayout();
            this.vTabControlPriorites.SuspendLayout();
            this.vParametre.SuspendLayout();
            this.vPanel3.SuspendLayout();
            this.vPanelDate.SuspendLayout();
            this.vPanelCalcule.SuspendLayout();
            this.vPanelTypePriorite.SuspendLayout();
            this.tabPageUseMags.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerMagasin)).BeginInit();
            this.vSplitContainerMagasin.Panel1.SuspendLayout();
            this.vSplitContainerMagasin.Panel2.SuspendLayout();
            this.vSplitContainerMagasin.SuspendLayout();
            this.vSelectMAg.SuspendLayout();
            this.tabPagePrioFourn.SuspendLayout();
            this.vGroupBoxStockAlerte.SuspendLayout();
            this.vPanelPrio.SuspendLayout();
            this.vPanel1.SuspendLayout();
            this.vPanelTypeReappro.SuspendLayout();
            this.vPanelTypeReapproCommande.SuspendLayout();
            this.vPanelTypeReapproTransfert.SuspendLayout();
            this.vPanel2.SuspendLayout();
            this.vPanelDateVente.SuspendLayout();
            this.vGroupLissage.SuspendLayout();
            this.SuspendLayout();
            // 
            // bColMagPrioE
            // 
            this.bColMagPrioE.AutoTrie = false;
            this.bColMagPrioE.CheckBox = true;
            this.bColMagPrioE.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioE.ColForeColor = System.Drawing.Color.Black;
            this.bColMagPrioE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColMagPrioE.IconPackImg = null;
            this.bColMagPrioE.ListView = this.listeAvecBoutonPrioMagsE;
            this.bColMagPrioE.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColMagPrioE.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioE.Text = "Magasins émetteurs";
            this.bColMagPrioE.Width = 189;
            // 
            // listeAvecBoutonPrioMagsE
            // 
            this.listeAvecBoutonPrioMagsE.ActiveLecture = false;
            this.listeAvecBoutonPrioMagsE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.listeAvecBoutonPrioMagsE.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.listeAvecBoutonPrioMagsE.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.listeAvecBoutonPrioMagsE.BClone = null;
            this.listeAvecBoutonPrioMagsE.BCreer = null;
            this.listeAvecBoutonPrioMagsE.BModifier = null;
            this.listeAvecBoutonPrioMagsE.BSelect = null;
            this.listeAvecBoutonPrioMagsE.BSupprimer = null;
            this.listeAvecBoutonPrioMagsE.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.listeAvecBoutonPrioMagsE.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.listeAvecBoutonPrioMagsE.ColorGrille = System.Drawing.Color.LightGray;
            this.listeAvecBoutonPrioMagsE.ColorPreSelectFond = System.Drawing.Color.FromArgb(224, 238, 249);
            this.listeAvecBoutonPrioMagsE.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.listeAvecBoutonPrioMagsE.ColorSelectFond = System.Drawing.Color.FromArgb(160, 208, 246);
            this.listeAvecBoutonPrioMagsE.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.listeAvecBoutonPrioMagsE.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColMagPrioE});
            this.listeAvecBoutonPrioMagsE.Enabled = false;
            this.listeAvecBoutonPrioMagsE.FenetrePop = false;
            this.listeAvecBoutonPrioMagsE.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.listeAvecBoutonPrioMagsE.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.listeAvecBoutonPrioMagsE.Location = new System.Drawing.Point(3, 3);
            this.listeAvecBoutonPrioMagsE.MagR = false;
            this.listeAvecBoutonPrioMagsE.Metro = false;
            this.listeAvecBoutonPrioMagsE.Name = "listeAvecBoutonPrioMagsE";
            this.listeAvecBoutonPrioMagsE.SelectNiveauTree = 0;
            this.listeAvecBoutonPrioMagsE.Size = new System.Drawing.Size(221, 468);
            this.listeAvecBoutonPrioMagsE.TabIndex = 0;
            this.listeAvecBoutonPrioMagsE.TailleHeader = 20;
            this.listeAvecBoutonPrioMagsE.Tailleligne = 18;
            this.listeAvecBoutonPrioMagsE.TailleSupHeader = 20;
            this.listeAvecBoutonPrioMagsE.Text = "listeAvecBouton1";
            this.listeAvecBoutonPrioMagsE.TreeColumn = null;
            this.listeAvecBoutonPrioMagsE.TypeFormSaisie = "";
            this.listeAvecBoutonPrioMagsE.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.listeAvecBoutonPrioMagsE_EventCheckBoxChange);
            // 
            // vButtonFiltre
            // 
            this.vButtonFiltre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonFiltre.BackColor = System.Drawing.SystemColors.Control;
            this.vButtonFiltre.ButtonType = default(ExtractionWindow.FiltreBouton.FilterButtonType);
            this.vButtonFiltre.FilterComponent = this.frontEndFilterComponent1;
            this.vButtonFiltre.Location = new System.Drawing.Point(570, 0);
            this.vButtonFiltre.Name = "vButtonFiltre";
            this.vButtonFiltre.Size = new System.Drawing.Size(131, 38);
            this.vButtonFiltre.TabIndex = 1;
            // 
            // frontEndFilterComponent1
            // 
            this.frontEndFilterComponent1.IncludeQuarantineDatas = default(Filters.Extractor.Filters.QuarantineState);
            this.frontEndFilterComponent1.Name_OwnedFilter = "";
            this.frontEndFilterComponent1.No_OwnedFilter = "";
            this.frontEndFilterComponent1.XMLFilter = "";
            // 
            // vLabelFiltres
            // 
            this.vLabelFiltres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabelFiltres.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelFiltres.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelFiltres.Location = new System.Drawing.Point(6, 8);
            this.vLabelFiltres.Name = "vLabelFiltres";
            this.vLabelFiltres.Size = new System.Drawing.Size(558, 27);
            this.vLabelFiltres.TabIndex = 0;
            this.vLabelFiltres.Text = "Pour ne réapprovisionner que certaines sous-familles ou modèles, utilisez les filtres avec le bouton suivant. Si aucun filtre n'est positionné, le réapprovisionnement se fera sur tous les modèles";
            // 
            // vRadioButtonFixe
            // 
            this.vRadioButtonFixe.AutoSize = true;
            this.vRadioButtonFixe.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioButtonFixe.Location = new System.Drawing.Point(125, 59);
            this.vRadioButtonFixe.Name = "vRadioButtonFixe";
            this.vRadioButtonFixe.Size = new System.Drawing.Size(44, 17);
            this.vRadioButtonFixe.TabIndex = 2;
            this.vRadioButtonFixe.TabStop = true;
            this.vRadioButtonFixe.Text = "Fi&xe";
            this.vRadioButtonFixe.UseVisualStyleBackColor = true;
            this.vRadioButtonFixe.CheckedChanged += new System.EventHandler(this.vRadioButton_CheckedChanged);
            // 
            // vRadioButtonPourcent
            // 
            this.vRadioButtonPourcent.AutoSize = true;
            this.vRadioButtonPourcent.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioButtonPourcent.Location = new System.Drawing.Point(341, 59);
            this.vRadioButtonPourcent.Name = "vRadioButtonPourcent";
            this.vRadioButtonPourcent.Size = new System.Drawing.Size(130, 17);
            this.vRadioButtonPourcent.TabIndex = 4;
            this.vRadioButtonPourcent.TabStop = true;
            this.vRadioButtonPourcent.Text = "En % du stock d'&alerte";
            this.vRadioButtonPourcent.UseVisualStyleBackColor = true;
            this.vRadioButtonPourcent.CheckedChanged += new System.EventHandler(this.vRadioButton_CheckedChanged);
            // 
            // vNumericUpDownFixe
            // 
            this.vNumericUpDownFixe.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownFixe.Enabled = false;
            this.vNumericUpDownFixe.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownFixe.Location = new System.Drawing.Point(175, 59);
            this.vNumericUpDownFixe.Name = "vNumericUpDownFixe";
            this.vNumericUpDownFixe.Size = new System.Drawing.Size(64, 21);
            this.vNumericUpDownFixe.TabIndex = 3;
            // 
            // vNumericUpDownPercent
            // 
            this.vNumericUpDownPercent.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownPercent.Enabled = false;
            this.vNumericUpDownPercent.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownPercent.Location = new System.Drawing.Point(477, 59);
            this.vNumericUpDownPercent.Name = "vNumericUpDownPercent";
            this.vNumericUpDownPercent.Size = new System.Drawing.Size(64, 21);
            this.vNumericUpDownPercent.TabIndex = 5;
            // 
            // vGroupBoxStockSecu
            // 
            this.vGroupBoxStockSecu.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxStockSecu.Controls.Add(this.vExplainationStockSecu);
            this.vGroupBoxStockSecu.Controls.Add(this.vRadioButtonAucun);
            this.vGroupBoxStockSecu.Controls.Add(this.vNumericUpDownFixe);
            this.vGroupBoxStockSecu.Controls.Add(this.vNumericUpDownPercent);
            this.vGroupBoxStockSecu.Controls.Add(this.vRadioButtonFixe);
            this.vGroupBoxStockSecu.Controls.Add(this.vRadioButtonPourcent);
            this.vGroupBoxStockSecu.Dock = System.Windows.Forms.DockStyle.Top;
            this.vGroupBoxStockSecu.Location = new System.Drawing.Point(5, 311);
            this.vGroupBoxStockSecu.Name = "vGroupBoxStockSecu";
            this.vGroupBoxStockSecu.Size = new System.Drawing.Size(701, 90);
            this.vGroupBoxStockSecu.TabIndex = 3;
            this.vGroupBoxStockSecu.TabStop = false;
            this.vGroupBoxStockSecu.Text = "Marge de sécurité";
            // 
            // vExplainationStockSecu
            // 
            this.vExplainationStockSecu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vExplainationStockSecu.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainationStockSecu.ColorFix = true;
            this.vExplainationStockSecu.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainationStockSecu.Image = null;
            this.vExplainationStockSecu.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainationStockSecu.Location = new System.Drawing.Point(16, 16);
            this.vExplainationStockSecu.Name = "vExplainationStockSecu";
            this.vExplainationStockSecu.Size = new System.Drawing.Size(676, 40);
            this.vExplainationStockSecu.TabIndex = 0;
            this.vExplainationStockSecu.Text = "La marge de sécurité est une quantité ajoutée à la quantité de stock d'alerte déjà définie. Par exemple : stock d'alerte de 10 et marge de sécurité de 5, on réapprovisionne si le stock atteint 15.";
            this.vExplainationStockSecu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vRadioButtonAucun
            // 
            this.vRadioButtonAucun.AutoSize = true;
            this.vRadioButtonAucun.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioButtonAucun.Checked = true;
            this.vRadioButtonAucun.Location = new System.Drawing.Point(10, 59);
            this.vRadioButtonAucun.Name = "vRadioButtonAucun";
            this.vRadioButtonAucun.Size = new System.Drawing.Size(75, 17);
            this.vRadioButtonAucun.TabIndex = 1;
            this.vRadioButtonAucun.TabStop = true;
            this.vRadioButtonAucun.Text = "Non &gérée";
            this.vRadioButtonAucun.UseVisualStyleBackColor = true;
            this.vRadioButtonAucun.CheckedChanged += new System.EventHandler(this.vRadioButton_CheckedChanged);
            // 
            // vFranco
            // 
            this.vFranco.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vFranco.AutoSize = true;
            this.vFranco.BackColor = System.Drawing.SystemColors.Control;
            this.vFranco.Checked = true;
            this.vFranco.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vFranco.ImageFromIconPack = null;
            this.vFranco.Location = new System.Drawing.Point(490, 9);
            this.vFranco.Name = "vFranco";
            this.vFranco.Size = new System.Drawing.Size(137, 17);
            this.vFranco.TabIndex = 6;
            this.vFranco.Text = "Utiliser le franco de port";
            this.vFranco.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxDepotSpecial
            // 
            this.vCheckBoxDepotSpecial.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxDepotSpecial.ImageFromIconPack = null;
            this.vCheckBoxDepotSpecial.Location = new System.Drawing.Point(8, 36);
            this.vCheckBoxDepotSpecial.Name = "vCheckBoxDepotSpecial";
            this.vCheckBoxDepotSpecial.Size = new System.Drawing.Size(329, 19);
            this.vCheckBoxDepotSpecial.TabIndex = 6;
            this.vCheckBoxDepotSpecial.Text = "Répartir les pièces du dépot sans tenir compte des stocks mini";
            this.vCheckBoxDepotSpecial.UseVisualStyleBackColor = true;
            this.vCheckBoxDepotSpecial.CheckedChanged += new System.EventHandler(this.vCheckBoxDepotSpecial_CheckedChanged);
            // 
            // vLabelTypeTra
            // 
            this.vLabelTypeTra.AutoSize = true;
            this.vLabelTypeTra.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTypeTra.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelTypeTra.Location = new System.Drawing.Point(5, 12);
            this.vLabelTypeTra.Name = "vLabelTypeTra";
            this.vLabelTypeTra.Size = new System.Drawing.Size(104, 13);
            this.vLabelTypeTra.TabIndex = 1;
            this.vLabelTypeTra.Text = "Type de mouvement";
            // 
            // avComboBoxEnumTypeTra
            // 
            this.avComboBoxEnumTypeTra.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.avComboBoxEnumTypeTra.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.avComboBoxEnumTypeTra.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxEnumTypeTra.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxEnumTypeTra.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxEnumTypeTra.DropDownWidth = 263;
            this.avComboBoxEnumTypeTra.Enumeration = "";
            this.avComboBoxEnumTypeTra.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumTypeTra.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumTypeTra.FormattingEnabled = true;
            this.avComboBoxEnumTypeTra.Location = new System.Drawing.Point(125, 9);
            this.avComboBoxEnumTypeTra.Name = "avComboBoxEnumTypeTra";
            this.avComboBoxEnumTypeTra.Size = new System.Drawing.Size(347, 21);
            this.avComboBoxEnumTypeTra.SortMode = VegaControl.TypeTriEnum.Libelle;
            this.avComboBoxEnumTypeTra.TabIndex = 2;
            // 
            // vLabelDatePrev
            // 
            this.vLabelDatePrev.AutoSize = true;
            this.vLabelDatePrev.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelDatePrev.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelDatePrev.Location = new System.Drawing.Point(5, 10);
            this.vLabelDatePrev.Name = "vLabelDatePrev";
            this.vLabelDatePrev.Size = new System.Drawing.Size(159, 13);
            this.vLabelDatePrev.TabIndex = 4;
            this.vLabelDatePrev.Text = "&Date prévisionnelle de livraison :";
            // 
            // avDatePrev
            // 
            this.avDatePrev.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.avDatePrev.BackColor = System.Drawing.SystemColors.Control;
            this.avDatePrev.DateMin = null;
            this.avDatePrev.Location = new System.Drawing.Point(222, 6);
            this.avDatePrev.Name = "avDatePrev";
            this.avDatePrev.Size = new System.Drawing.Size(250, 21);
            this.avDatePrev.TabIndex = 5;
            // 
            // vTabControlPriorites
            // 
            this.vTabControlPriorites.Controls.Add(this.vParametre);
            this.vTabControlPriorites.Controls.Add(this.tabPageUseMags);
            this.vTabControlPriorites.Controls.Add(this.tabPagePrioFourn);
            this.vTabControlPriorites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControlPriorites.Location = new System.Drawing.Point(0, 0);
            this.vTabControlPriorites.Name = "vTabControlPriorites";
            this.vTabControlPriorites.SelectedIndex = 0;
            this.vTabControlPriorites.Size = new System.Drawing.Size(701, 500);
            this.vTabControlPriorites.TabIndex = 5;
            // 
            // vParametre
            // 
            this.vParametre.Controls.Add(this.vPanel3);
            this.vParametre.Controls.Add(this.vPanelDate);
            this.vParametre.Controls.Add(this.vPanelCalcule);
            this.vParametre.Controls.Add(this.vPanelTypePriorite);
            this.vParametre.Location = new System.Drawing.Point(4, 22);
            this.vParametre.Name = "vParametre";
            this.vParametre.Size = new System.Drawing.Size(693, 474);
            this.vParametre.TabIndex = 3;
            this.vParametre.Text = "Paramètres de priorité";
            // 
            // vPanel3
            // 
            this.vPanel3.Controls.Add(this.vNumericUpDownVte);
            this.vPanel3.Controls.Add(this.vCheckMvtVte);
            this.vPanel3.Controls.Add(this.vCheckSM);
            this.vPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel3.Location = new System.Drawing.Point(0, 136);
            this.vPanel3.Name = "vPanel3";
            this.vPanel3.Size = new System.Drawing.Size(693, 55);
            this.vPanel3.TabIndex = 21;
            // 
            // vNumericUpDownVte
            // 
            this.vNumericUpDownVte.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownVte.Enabled = false;
            this.vNumericUpDownVte.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownVte.Location = new System.Drawing.Point(349, 28);
            this.vNumericUpDownVte.Name = "vNumericUpDownVte";
            this.vNumericUpDownVte.Size = new System.Drawing.Size(64, 21);
            this.vNumericUpDownVte.TabIndex = 13;
            // 
            // vCheckMvtVte
            // 
            this.vCheckMvtVte.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckMvtVte.Enabled = false;
            this.vCheckMvtVte.ImageFromIconPack = null;
            this.vCheckMvtVte.Location = new System.Drawing.Point(9, 28);
            this.vCheckMvtVte.Name = "vCheckMvtVte";
            this.vCheckMvtVte.Size = new System.Drawing.Size(334, 21);
            this.vCheckMvtVte.TabIndex = 12;
            this.vCheckMvtVte.Text = "Tenir compte que des ventes comme mouvement à partir de ";
            this.vCheckMvtVte.UseVisualStyleBackColor = true;
            // 
            // vCheckSM
            // 
            this.vCheckSM.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckSM.ImageFromIconPack = null;
            this.vCheckSM.Location = new System.Drawing.Point(9, 6);
            this.vCheckSM.Name = "vCheckSM";
            this.vCheckSM.Size = new System.Drawing.Size(372, 21);
            this.vCheckSM.TabIndex = 11;
            this.vCheckSM.Text = "Transférer uniquement dans les magasins où les modèles sont en vente";
            this.vCheckSM.UseVisualStyleBackColor = true;
            this.vCheckSM.DataChanged += new System.EventHandler(this.vCheckSM_DataChanged);
            // 
            // vPanelDate
            // 
            this.vPanelDate.Controls.Add(this.avDateMvt);
            this.vPanelDate.Controls.Add(this.vLabelDateRef);
            this.vPanelDate.Controls.Add(this.vLabel1);
            this.vPanelDate.Controls.Add(this.avDateVte);
            this.vPanelDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelDate.Location = new System.Drawing.Point(0, 76);
            this.vPanelDate.Name = "vPanelDate";
            this.vPanelDate.Size = new System.Drawing.Size(693, 60);
            this.vPanelDate.TabIndex = 16;
            // 
            // avDateMvt
            // 
            this.avDateMvt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.avDateMvt.BackColor = System.Drawing.SystemColors.Control;
            this.avDateMvt.DateMin = null;
            this.avDateMvt.Location = new System.Drawing.Point(222, 33);
            this.avDateMvt.Name = "avDateMvt";
            this.avDateMvt.Size = new System.Drawing.Size(242, 21);
            this.avDateMvt.TabIndex = 10;
            // 
            // vLabelDateRef
            // 
            this.vLabelDateRef.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelDateRef.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelDateRef.Location = new System.Drawing.Point(5, 6);
            this.vLabelDateRef.Name = "vLabelDateRef";
            this.vLabelDateRef.Size = new System.Drawing.Size(211, 21);
            this.vLabelDateRef.TabIndex = 7;
            this.vLabelDateRef.Text = "Dates de référence pour les ventes";
            this.vLabelDateRef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(5, 33);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(211, 21);
            this.vLabel1.TabIndex = 9;
            this.vLabel1.Text = "Dates de référence pour les mouvements";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // avDateVte
            // 
            this.avDateVte.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.avDateVte.BackColor = System.Drawing.SystemColors.Control;
            this.avDateVte.DateMin = null;
            this.avDateVte.Location = new System.Drawing.Point(222, 6);
            this.avDateVte.Name = "avDateVte";
            this.avDateVte.Size = new System.Drawing.Size(242, 21);
            this.avDateVte.TabIndex = 6;
            // 
            // vPanelCalcule
            // 
            this.vPanelCalcule.Controls.Add(this.vLabelMethCalc);
            this.vPanelCalcule.Controls.Add(this.avComboBoxEnumTypeCalcPrioReappro);
            this.vPanelCalcule.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelCalcule.Location = new System.Drawing.Point(0, 38);
            this.vPanelCalcule.Name = "vPanelCalcule";
            this.vPanelCalcule.Size = new System.Drawing.Size(693, 38);
            this.vPanelCalcule.TabIndex = 15;
            // 
            // vLabelMethCalc
            // 
            this.vLabelMethCalc.AutoSize = true;
            this.vLabelMethCalc.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelMethCalc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelMethCalc.Location = new System.Drawing.Point(5, 12);
            this.vLabelMethCalc.Name = "vLabelMethCalc";
            this.vLabelMethCalc.Size = new System.Drawing.Size(95, 13);
            this.vLabelMethCalc.TabIndex = 5;
            this.vLabelMethCalc.Text = "Méthode de calcul";
            // 
            // avComboBoxEnumTypeCalcPrioReappro
            // 
            this.avComboBoxEnumTypeCalcPrioReappro.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.avComboBoxEnumTypeCalcPrioReappro.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.avComboBoxEnumTypeCalcPrioReappro.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxEnumTypeCalcPrioReappro.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxEnumTypeCalcPrioReappro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxEnumTypeCalcPrioReappro.DropDownWidth = 352;
            this.avComboBoxEnumTypeCalcPrioReappro.Enumeration = "norteRo.StockMini.ModeCalculPrioReappro";
            this.avComboBoxEnumTypeCalcPrioReappro.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumTypeCalcPrioReappro.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumTypeCalcPrioReappro.FormattingEnabled = true;
            this.avComboBoxEnumTypeCalcPrioReappro.Location = new System.Drawing.Point(222, 9);
            this.avComboBoxEnumTypeCalcPrioReappro.Name = "avComboBoxEnumTypeCalcPrioReappro";
            this.avComboBoxEnumTypeCalcPrioReappro.Size = new System.Drawing.Size(463, 21);
            this.avComboBoxEnumTypeCalcPrioReappro.TabIndex = 4;
            // 
            // vPanelTypePriorite
            // 
            this.vPanelTypePriorite.Controls.Add(this.avTypePriorite);
            this.vPanelTypePriorite.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelTypePriorite.Location = new System.Drawing.Point(0, 0);
            this.vPanelTypePriorite.Name = "vPanelTypePriorite";
            this.vPanelTypePriorite.Size = new System.Drawing.Size(693, 38);
            this.vPanelTypePriorite.TabIndex = 13;
            // 
            // avTypePriorite
            // 
            this.avTypePriorite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.avTypePriorite.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.avTypePriorite.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTypePriorite.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTypePriorite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTypePriorite.DropDownWidth = 380;
            this.avTypePriorite.Enumeration = "StockIdeal.Reapprovisionnement.TypePriorite";
            this.avTypePriorite.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTypePriorite.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTypePriorite.FormattingEnabled = true;
            this.avTypePriorite.Location = new System.Drawing.Point(8, 9);
            this.avTypePriorite.Name = "avTypePriorite";
            this.avTypePriorite.Size = new System.Drawing.Size(677, 21);
            this.avTypePriorite.TabIndex = 5;
            this.avTypePriorite.SelectedIndexChanged += new System.EventHandler(this.avTypeReappro_SelectedIndexChanged);
            // 
            // tabPageUseMags
            // 
            this.tabPageUseMags.Controls.Add(this.vSplitContainerMagasin);
            this.tabPageUseMags.Controls.Add(this.vSelectMAg);
            this.tabPageUseMags.Location = new System.Drawing.Point(4, 22);
            this.tabPageUseMags.Name = "tabPageUseMags";
            this.tabPageUseMags.Size = new System.Drawing.Size(693, 474);
            this.tabPageUseMags.TabIndex = 2;
            this.tabPageUseMags.Text = "Filtrer des magasins";
            // 
            // vSplitContainerMagasin
            // 
            this.vSplitContainerMagasin.Action = false;
            this.vSplitContainerMagasin.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerMagasin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSplitContainerMagasin.IsSplitterFixed = true;
            this.vSplitContainerMagasin.Location = new System.Drawing.Point(0, 0);
            this.vSplitContainerMagasin.Name = "vSplitContainerMagasin";
            // 
            // vSplitContainerMagasin.Panel1
            // 
            this.vSplitContainerMagasin.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerMagasin.Panel1.Controls.Add(this.vButtonPrioMagE_Down);
            this.vSplitContainerMagasin.Panel1.Controls.Add(this.vButtonPrioMagE_Up);
            this.vSplitContainerMagasin.Panel1.Controls.Add(this.listeAvecBoutonPrioMagsE);
            // 
            // vSplitContainerMagasin.Panel2
            // 
            this.vSplitContainerMagasin.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerMagasin.Panel2.Controls.Add(this.vButtonPrioMagR_Down);
            this.vSplitContainerMagasin.Panel2.Controls.Add(this.vButtonPrioMagR_Up);
            this.vSplitContainerMagasin.Panel2.Controls.Add(this.listeAvecBoutonPrioMagsR);
            this.vSplitContainerMagasin.SavOrientation = false;
            this.vSplitContainerMagasin.Size = new System.Drawing.Size(693, 474);
            this.vSplitContainerMagasin.SplitterDistance = 334;
            this.vSplitContainerMagasin.TabIndex = 10;
            this.vSplitContainerMagasin.TabStop = false;
            // 
            // vButtonPrioMagE_Down
            // 
            this.vButtonPrioMagE_Down.IconSize = 32;
            this.vButtonPrioMagE_Down.ImageFromIconPack = "FlecheDown";
            this.vButtonPrioMagE_Down.Location = new System.Drawing.Point(230, 77);
            this.vButtonPrioMagE_Down.MultiLineLabel = true;
            this.vButtonPrioMagE_Down.Name = "vButtonPrioMagE_Down";
            this.vButtonPrioMagE_Down.Size = new System.Drawing.Size(20, 48);
            this.vButtonPrioMagE_Down.TabIndex = 2;
            this.vButtonPrioMagE_Down.UseVisualStyleBackColor = true;
            this.vButtonPrioMagE_Down.Click += new System.EventHandler(this.vButtonPrioMagE_Down_Click);
            // 
            // vButtonPrioMagE_Up
            // 
            this.vButtonPrioMagE_Up.IconSize = 32;
            this.vButtonPrioMagE_Up.ImageFromIconPack = "FlecheUp";
            this.vButtonPrioMagE_Up.Location = new System.Drawing.Point(230, 23);
            this.vButtonPrioMagE_Up.MultiLineLabel = true;
            this.vButtonPrioMagE_Up.Name = "vButtonPrioMagE_Up";
            this.vButtonPrioMagE_Up.Size = new System.Drawing.Size(20, 48);
            this.vButtonPrioMagE_Up.TabIndex = 1;
            this.vButtonPrioMagE_Up.UseVisualStyleBackColor = true;
            this.vButtonPrioMagE_Up.Click += new System.EventHandler(this.vButtonPrioMagE_Up_Click);
            // 
            // vButtonPrioMagR_Down
            // 
            this.vButtonPrioMagR_Down.IconSize = 32;
            this.vButtonPrioMagR_Down.ImageFromIconPack = "FlecheDown";
            this.vButtonPrioMagR_Down.Location = new System.Drawing.Point(240, 77);
            this.vButtonPrioMagR_Down.MultiLineLabel = true;
            this.vButtonPrioMagR_Down.Name = "vButtonPrioMagR_Down";
            this.vButtonPrioMagR_Down.Size = new System.Drawing.Size(20, 48);
            this.vButtonPrioMagR_Down.TabIndex = 2;
            this.vButtonPrioMagR_Down.UseVisualStyleBackColor = true;
            this.vButtonPrioMagR_Down.Click += new System.EventHandler(this.vButtonPrioMagR_Down_Click);
            // 
            // vButtonPrioMagR_Up
            // 
            this.vButtonPrioMagR_Up.IconSize = 32;
            this.vButtonPrioMagR_Up.ImageFromIconPack = "FlecheUp";
            this.vButtonPrioMagR_Up.Location = new System.Drawing.Point(240, 23);
            this.vButtonPrioMagR_Up.MultiLineLabel = true;
            this.vButtonPrioMagR_Up.Name = "vButtonPrioMagR_Up";
            this.vButtonPrioMagR_Up.Size = new System.Drawing.Size(20, 48);
            this.vButtonPrioMagR_Up.TabIndex = 1;
            this.vButtonPrioMagR_Up.UseVisualStyleBackColor = true;
            this.vButtonPrioMagR_Up.Click += new System.EventHandler(this.vButtonPrioMagR_Up_Click);
            // 
            // listeAvecBoutonPrioMagsR
            // 
            this.listeAvecBoutonPrioMagsR.ActiveLecture = false;
            this.listeAvecBoutonPrioMagsR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.listeAvecBoutonPrioMagsR.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.listeAvecBoutonPrioMagsR.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.listeAvecBoutonPrioMagsR.BClone = null;
            this.listeAvecBoutonPrioMagsR.BCreer = null;
            this.listeAvecBoutonPrioMagsR.BModifier = null;
            this.listeAvecBoutonPrioMagsR.BSelect = null;
            this.listeAvecBoutonPrioMagsR.BSupprimer = null;
            this.listeAvecBoutonPrioMagsR.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.listeAvecBoutonPrioMagsR.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.listeAvecBoutonPrioMagsR.ColorGrille = System.Drawing.Color.LightGray;
            this.listeAvecBoutonPrioMagsR.ColorPreSelectFond = System.Drawing.Color.FromArgb(224, 238, 249);
            this.listeAvecBoutonPrioMagsR.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.listeAvecBoutonPrioMagsR.ColorSelectFond = System.Drawing.Color.FromArgb(160, 208, 246);
            this.listeAvecBoutonPrioMagsR.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.listeAvecBoutonPrioMagsR.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColMagPrioR});
            this.listeAvecBoutonPrioMagsR.Enabled = false;
            this.listeAvecBoutonPrioMagsR.FenetrePop = false;
            this.listeAvecBoutonPrioMagsR.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.listeAvecBoutonPrioMagsR.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.listeAvecBoutonPrioMagsR.Location = new System.Drawing.Point(1, 3);
            this.listeAvecBoutonPrioMagsR.MagR = true;
            this.listeAvecBoutonPrioMagsR.Metro = false;
            this.listeAvecBoutonPrioMagsR.Name = "listeAvecBoutonPrioMagsR";
            this.listeAvecBoutonPrioMagsR.SelectNiveauTree = 0;
            this.listeAvecBoutonPrioMagsR.Size = new System.Drawing.Size(233, 468);
            this.listeAvecBoutonPrioMagsR.TabIndex = 0;
            this.listeAvecBoutonPrioMagsR.TailleHeader = 20;
            this.listeAvecBoutonPrioMagsR.Tailleligne = 18;
            this.listeAvecBoutonPrioMagsR.TailleSupHeader = 20;
            this.listeAvecBoutonPrioMagsR.Text = "listeAvecBouton2";
            this.listeAvecBoutonPrioMagsR.TreeColumn = null;
            this.listeAvecBoutonPrioMagsR.TypeFormSaisie = "";
            this.listeAvecBoutonPrioMagsR.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.listeAvecBoutonPrioMagsE_EventCheckBoxChange);
            // 
            // bColMagPrioR
            // 
            this.bColMagPrioR.AutoTrie = false;
            this.bColMagPrioR.CheckBox = true;
            this.bColMagPrioR.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioR.ColForeColor = System.Drawing.Color.Black;
            this.bColMagPrioR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioR.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColMagPrioR.IconPackImg = null;
            this.bColMagPrioR.ListView = this.listeAvecBoutonPrioMagsR;
            this.bColMagPrioR.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColMagPrioR.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioR.Text = "Magasins récepteurs";
            this.bColMagPrioR.Width = 188;
            // 
            // vSelectMAg
            // 
            this.vSelectMAg.Controls.Add(this.browseMagE);
            this.vSelectMAg.Controls.Add(this.browseMagR);
            this.vSelectMAg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSelectMAg.Location = new System.Drawing.Point(0, 0);
            this.vSelectMAg.Name = "vSelectMAg";
            this.vSelectMAg.Size = new System.Drawing.Size(693, 474);
            this.vSelectMAg.TabIndex = 3;
            // 
            // browseMagE
            // 
            this.browseMagE.ActiveLecture = false;
            this.browseMagE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.browseMagE.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.browseMagE.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseMagE.BClone = null;
            this.browseMagE.BCreer = null;
            this.browseMagE.BModifier = null;
            this.browseMagE.BSelect = null;
            this.browseMagE.BSupprimer = null;
            this.browseMagE.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseMagE.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseMagE.ColorGrille = System.Drawing.Color.LightGray;
            this.browseMagE.ColorPreSelectFond = System.Drawing.Color.FromArgb(224, 238, 249);
            this.browseMagE.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseMagE.ColorSelectFond = System.Drawing.Color.FromArgb(160, 208, 246);
            this.browseMagE.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseMagE.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColMagPrioE2});
            this.browseMagE.FenetrePop = false;
            this.browseMagE.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseMagE.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseMagE.Location = new System.Drawing.Point(3, 0);
            this.browseMagE.MagR = false;
            this.browseMagE.Metro = false;
            this.browseMagE.Name = "browseMagE";
            this.browseMagE.SelectNiveauTree = 0;
            this.browseMagE.Size = new System.Drawing.Size(213, 474);
            this.browseMagE.TabIndex = 1;
            this.browseMagE.TailleHeader = 20;
            this.browseMagE.Tailleligne = 18;
            this.browseMagE.TailleSupHeader = 20;
            this.browseMagE.Text = "listeAvecBouton1";
            this.browseMagE.TreeColumn = null;
            this.browseMagE.TypeFormSaisie = "";
            this.browseMagE.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.listeAvecBoutonPrioMagsE_EventCheckBoxChange);
            // 
            // bColMagPrioE2
            // 
            this.bColMagPrioE2.CheckBox = true;
            this.bColMagPrioE2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioE2.ColForeColor = System.Drawing.Color.Black;
            this.bColMagPrioE2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioE2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColMagPrioE2.IconPackImg = null;
            this.bColMagPrioE2.ImageIndex = 0;
            this.bColMagPrioE2.ListView = this.browseMagE;
            this.bColMagPrioE2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColMagPrioE2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioE2.Text = "Magasins émetteurs";
            this.bColMagPrioE2.Width = 208;
            // 
            // browseMagR
            // 
            this.browseMagR.ActiveLecture = false;
            this.browseMagR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.browseMagR.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.browseMagR.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseMagR.BClone = null;
            this.browseMagR.BCreer = null;
            this.browseMagR.BModifier = null;
            this.browseMagR.BSelect = null;
            this.browseMagR.BSupprimer = null;
            this.browseMagR.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseMagR.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseMagR.ColorGrille = System.Drawing.Color.LightGray;
            this.browseMagR.ColorPreSelectFond = System.Drawing.Color.FromArgb(224, 238, 249);
            this.browseMagR.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseMagR.ColorSelectFond = System.Drawing.Color.FromArgb(160, 208, 246);
            this.browseMagR.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseMagR.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColMagPrioR2});
            this.browseMagR.FenetrePop = false;
            this.browseMagR.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseMagR.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseMagR.Location = new System.Drawing.Point(222, 0);
            this.browseMagR.MagR = true;
            this.browseMagR.Metro = false;
            this.browseMagR.Name = "browseMagR";
            this.browseMagR.SelectNiveauTree = 0;
            this.browseMagR.Size = new System.Drawing.Size(235, 474);
            this.browseMagR.TabIndex = 2;
            this.browseMagR.TailleHeader = 20;
            this.browseMagR.Tailleligne = 18;
            this.browseMagR.TailleSupHeader = 20;
            this.browseMagR.Text = "listeAvecBouton2";
            this.browseMagR.TreeColumn = null;
            this.browseMagR.TypeFormSaisie = "";
            this.browseMagR.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.listeAvecBoutonPrioMagsE_EventCheckBoxChange);
            // 
            // bColMagPrioR2
            // 
            this.bColMagPrioR2.CheckBox = true;
            this.bColMagPrioR2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioR2.ColForeColor = System.Drawing.Color.Black;
            this.bColMagPrioR2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioR2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColMagPrioR2.IconPackImg = null;
            this.bColMagPrioR2.ImageIndex = 0;
            this.bColMagPrioR2.ListView = this.browseMagR;
            this.bColMagPrioR2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColMagPrioR2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagPrioR2.Text = "Magasins récepteurs";
            this.bColMagPrioR2.Width = 230;
            // 
            // tabPagePrioFourn
            // 
            this.tabPagePrioFourn.Controls.Add(this.vButtonPrioFourn_Down);
            this.tabPagePrioFourn.Controls.Add(this.vButtonPrioFourn_Up);
            this.tabPagePrioFourn.Controls.Add(this.listeAvecBoutonPrioFourn);
            this.tabPagePrioFourn.Location = new System.Drawing.Point(4, 22);
            this.tabPagePrioFourn.Name = "tabPagePrioFourn";
            this.tabPagePrioFourn.Size = new System.Drawing.Size(693, 474);
            this.tabPagePrioFourn.TabIndex = 1;
            this.tabPagePrioFourn.Text = "Priorités des fournisseurs multi-marques";
            this.tabPagePrioFourn.UseVisualStyleBackColor = true;
            // 
            // vButtonPrioFourn_Down
            // 
            this.vButtonPrioFourn_Down.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonPrioFourn_Down.IconSize = 32;
            this.vButtonPrioFourn_Down.ImageFromIconPack = "FlecheDown";
            this.vButtonPrioFourn_Down.Location = new System.Drawing.Point(579, 74);
            this.vButtonPrioFourn_Down.MultiLineLabel = true;
            this.vButtonPrioFourn_Down.Name = "vButtonPrioFourn_Down";
            this.vButtonPrioFourn_Down.Size = new System.Drawing.Size(20, 48);
            this.vButtonPrioFourn_Down.TabIndex = 8;
            this.vButtonPrioFourn_Down.UseVisualStyleBackColor = true;
            this.vButtonPrioFourn_Down.Click += new System.EventHandler(this.vButtonPrioFourn_Down_Click);
            // 
            // vButtonPrioFourn_Up
            // 
            this.vButtonPrioFourn_Up.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonPrioFourn_Up.IconSize = 32;
            this.vButtonPrioFourn_Up.ImageFromIconPack = "FlecheUp";
            this.vButtonPrioFourn_Up.Location = new System.Drawing.Point(579, 20);
            this.vButtonPrioFourn_Up.MultiLineLabel = true;
            this.vButtonPrioFourn_Up.Name = "vButtonPrioFourn_Up";
            this.vButtonPrioFourn_Up.Size = new System.Drawing.Size(20, 48);
            this.vButtonPrioFourn_Up.TabIndex = 7;
            this.vButtonPrioFourn_Up.UseVisualStyleBackColor = true;
            this.vButtonPrioFourn_Up.Click += new System.EventHandler(this.vButtonPrioFourn_Up_Click);
            // 
            // listeAvecBoutonPrioFourn
            // 
            this.listeAvecBoutonPrioFourn.ActiveLecture = false;
            this.listeAvecBoutonPrioFourn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listeAvecBoutonPrioFourn.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.listeAvecBoutonPrioFourn.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.listeAvecBoutonPrioFourn.BClone = null;
            this.listeAvecBoutonPrioFourn.BCreer = null;
            this.listeAvecBoutonPrioFourn.BModifier = null;
            this.listeAvecBoutonPrioFourn.BSelect = null;
            this.listeAvecBoutonPrioFourn.BSupprimer = null;
            this.listeAvecBoutonPrioFourn.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.listeAvecBoutonPrioFourn.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.listeAvecBoutonPrioFourn.ColorGrille = System.Drawing.Color.LightGray;
            this.listeAvecBoutonPrioFourn.ColorPreSelectFond = System.Drawing.Color.FromArgb(224, 238, 249);
            this.listeAvecBoutonPrioFourn.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.listeAvecBoutonPrioFourn.ColorSelectFond = System.Drawing.Color.FromArgb(160, 208, 246);
            this.listeAvecBoutonPrioFourn.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.listeAvecBoutonPrioFourn.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColFournisseurs});
            this.listeAvecBoutonPrioFourn.FenetrePop = false;
            this.listeAvecBoutonPrioFourn.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.listeAvecBoutonPrioFourn.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.listeAvecBoutonPrioFourn.Location = new System.Drawing.Point(0, 0);
            this.listeAvecBoutonPrioFourn.Metro = false;
            this.listeAvecBoutonPrioFourn.Name = "listeAvecBoutonPrioFourn";
            this.listeAvecBoutonPrioFourn.SelectNiveauTree = 0;
            this.listeAvecBoutonPrioFourn.Size = new System.Drawing.Size(542, 454);
            this.listeAvecBoutonPrioFourn.TabIndex = 6;
            this.listeAvecBoutonPrioFourn.TailleHeader = 20;
            this.listeAvecBoutonPrioFourn.Tailleligne = 18;
            this.listeAvecBoutonPrioFourn.TailleSupHeader = 20;
            this.listeAvecBoutonPrioFourn.Text = "listeAvecBoutonPrioFourn";
            this.listeAvecBoutonPrioFourn.TreeColumn = null;
            this.listeAvecBoutonPrioFourn.TypeFormSaisie = "";
            this.listeAvecBoutonPrioFourn.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.listeAvecBoutonPrioFourn_EventCheckBoxChange);
            // 
            // bColFournisseurs
            // 
            this.bColFournisseurs.AutoTrie = false;
            this.bColFournisseurs.CheckBox = true;
            this.bColFournisseurs.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColFournisseurs.ColForeColor = System.Drawing.Color.Black;
            this.bColFournisseurs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColFournisseurs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColFournisseurs.IconPackImg = null;
            this.bColFournisseurs.ListView = this.listeAvecBoutonPrioFourn;
            this.bColFournisseurs.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColFournisseurs.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColFournisseurs.Text = "Fournisseur";
            this.bColFournisseurs.Width = 420;
            // 
            // vNumericUpDownForceStockAlerte
            // 
            this.vNumericUpDownForceStockAlerte.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vNumericUpDownForceStockAlerte.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownForceStockAlerte.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownForceStockAlerte.Location = new System.Drawing.Point(222, 16);
            this.vNumericUpDownForceStockAlerte.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.vNumericUpDownForceStockAlerte.Name = "vNumericUpDownForceStockAlerte";
            this.vNumericUpDownForceStockAlerte.Size = new System.Drawing.Size(250, 21);
            this.vNumericUpDownForceStockAlerte.TabIndex = 1;
            // 
            // vGroupBoxStockAlerte
            // 
            this.vGroupBoxStockAlerte.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxStockAlerte.Controls.Add(this.vLabel5);
            this.vGroupBoxStockAlerte.Controls.Add(this.vLabel4);
            this.vGroupBoxStockAlerte.Controls.Add(this.vNumericUpDownForceCondition);
            this.vGroupBoxStockAlerte.Controls.Add(this.vCheckBoxRedifIfNull);
            this.vGroupBoxStockAlerte.Controls.Add(this.vNumericUpDownForceStockAlerte);
            this.vGroupBoxStockAlerte.Dock = System.Windows.Forms.DockStyle.Top;
            this.vGroupBoxStockAlerte.Location = new System.Drawing.Point(5, 206);
            this.vGroupBoxStockAlerte.Name = "vGroupBoxStockAlerte";
            this.vGroupBoxStockAlerte.Size = new System.Drawing.Size(701, 73);
            this.vGroupBoxStockAlerte.TabIndex = 2;
            this.vGroupBoxStockAlerte.TabStop = false;
            this.vGroupBoxStockAlerte.Text = "Stock d'alerte";
            // 
            // vLabel5
            // 
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point(6, 43);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(211, 21);
            this.vLabel5.TabIndex = 11;
            this.vLabel5.Text = "Si le stock d'alerte est inférieur ou égal";
            this.vLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel4
            // 
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(5, 16);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(211, 21);
            this.vLabel4.TabIndex = 10;
            this.vLabel4.Text = "Forcer le stock d'alerte à";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vNumericUpDownForceCondition
            // 
            this.vNumericUpDownForceCondition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vNumericUpDownForceCondition.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownForceCondition.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownForceCondition.Location = new System.Drawing.Point(222, 43);
            this.vNumericUpDownForceCondition.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.vNumericUpDownForceCondition.Name = "vNumericUpDownForceCondition";
            this.vNumericUpDownForceCondition.Size = new System.Drawing.Size(250, 21);
            this.vNumericUpDownForceCondition.TabIndex = 4;
            // 
            // vCheckBoxRedifIfNull
            // 
            this.vCheckBoxRedifIfNull.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vCheckBoxRedifIfNull.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxRedifIfNull.ImageFromIconPack = null;
            this.vCheckBoxRedifIfNull.Location = new System.Drawing.Point(479, 19);
            this.vCheckBoxRedifIfNull.Name = "vCheckBoxRedifIfNull";
            this.vCheckBoxRedifIfNull.Size = new System.Drawing.Size(214, 48);
            this.vCheckBoxRedifIfNull.TabIndex = 2;
            this.vCheckBoxRedifIfNull.Text = "Même si le stock d'alerte n'est pas défini";
            this.vCheckBoxRedifIfNull.UseVisualStyleBackColor = true;
            // 
            // vPanelPrio
            // 
            this.vPanelPrio.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelPrio.Controls.Add(this.vTabControlPriorites);
            this.vPanelPrio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanelPrio.Location = new System.Drawing.Point(5, 608);
            this.vPanelPrio.MinimumSize = new System.Drawing.Size(0, 300);
            this.vPanelPrio.Name = "vPanelPrio";
            this.vPanelPrio.Size = new System.Drawing.Size(701, 500);
            this.vPanelPrio.TabIndex = 5;
            this.vPanelPrio.Text = "Priorités";
            // 
            // vPanel1
            // 
            this.vPanel1.Controls.Add(this.vLabelFiltres);
            this.vPanel1.Controls.Add(this.vButtonFiltre);
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(5, 43);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(701, 38);
            this.vPanel1.TabIndex = 6;
            // 
            // vChoixModele
            // 
            this.vChoixModele.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixModele.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixModele.IconSize = 32;
            this.vChoixModele.ImageFromIconPack = null;
            this.vChoixModele.Location = new System.Drawing.Point(5, 5);
            this.vChoixModele.MultiLineLabel = true;
            this.vChoixModele.Name = "vChoixModele";
            this.vChoixModele.Size = new System.Drawing.Size(701, 38);
            this.vChoixModele.TabIndex = 7;
            this.vChoixModele.TabStop = false;
            this.vChoixModele.Text = "Étape 1 : Sélectionner les modèles à traiter";
            this.vChoixModele.TitreInfo = "Étape 1 : Sélectionner les modèles à traiter";
            this.vChoixModele.UseVisualStyleBackColor = true;
            // 
            // vChoixBouton1
            // 
            this.vChoixBouton1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixBouton1.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixBouton1.IconSize = 32;
            this.vChoixBouton1.ImageFromIconPack = null;
            this.vChoixBouton1.Location = new System.Drawing.Point(5, 401);
            this.vChoixBouton1.MultiLineLabel = true;
            this.vChoixBouton1.Name = "vChoixBouton1";
            this.vChoixBouton1.Size = new System.Drawing.Size(701, 38);
            this.vChoixBouton1.TabIndex = 8;
            this.vChoixBouton1.TabStop = false;
            this.vChoixBouton1.Text = "Étape 3 :  Choisir la méthode de réapprovisionnement";
            this.vChoixBouton1.TitreInfo = "Étape 3 :  Choisir la méthode de réapprovisionnement";
            this.vChoixBouton1.UseVisualStyleBackColor = true;
            // 
            // vPanelTypeReappro
            // 
            this.vPanelTypeReappro.Controls.Add(this.vCheckAutoCloture);
            this.vPanelTypeReappro.Controls.Add(this.avTypeReappro);
            this.vPanelTypeReappro.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelTypeReappro.Location = new System.Drawing.Point(5, 439);
            this.vPanelTypeReappro.Name = "vPanelTypeReappro";
            this.vPanelTypeReappro.Size = new System.Drawing.Size(701, 38);
            this.vPanelTypeReappro.TabIndex = 9;
            // 
            // vCheckAutoCloture
            // 
            this.vCheckAutoCloture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vCheckAutoCloture.AutoSize = true;
            this.vCheckAutoCloture.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckAutoCloture.Checked = true;
            this.vCheckAutoCloture.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckAutoCloture.ImageFromIconPack = null;
            this.vCheckAutoCloture.Location = new System.Drawing.Point(526, 11);
            this.vCheckAutoCloture.Name = "vCheckAutoCloture";
            this.vCheckAutoCloture.Size = new System.Drawing.Size(166, 17);
            this.vCheckAutoCloture.TabIndex = 7;
            this.vCheckAutoCloture.Text = "Clôture automatique des bons";
            this.vCheckAutoCloture.UseVisualStyleBackColor = true;
            // 
            // avTypeReappro
            // 
            this.avTypeReappro.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.avTypeReappro.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.avTypeReappro.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTypeReappro.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTypeReappro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTypeReappro.DropDownWidth = 398;
            this.avTypeReappro.Enumeration = "StockIdeal.Reapprovisionnement.TypeReappro";
            this.avTypeReappro.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTypeReappro.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTypeReappro.FormattingEnabled = true;
            this.avTypeReappro.Location = new System.Drawing.Point(8, 9);
            this.avTypeReappro.Name = "avTypeReappro";
            this.avTypeReappro.Size = new System.Drawing.Size(464, 21);
            this.avTypeReappro.TabIndex = 5;
            this.avTypeReappro.SelectedIndexChanged += new System.EventHandler(this.avTypeReappro_SelectedIndexChanged);
            // 
            // vPanelTypeReapproCommande
            // 
            this.vPanelTypeReapproCommande.Controls.Add(this.vFranco);
            this.vPanelTypeReapproCommande.Controls.Add(this.vLabelDatePrev);
            this.vPanelTypeReapproCommande.Controls.Add(this.avDatePrev);
            this.vPanelTypeReapproCommande.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelTypeReapproCommande.Location = new System.Drawing.Point(5, 538);
            this.vPanelTypeReapproCommande.Name = "vPanelTypeReapproCommande";
            this.vPanelTypeReapproCommande.Size = new System.Drawing.Size(701, 32);
            this.vPanelTypeReapproCommande.TabIndex = 10;
            // 
            // vPanelTypeReapproTransfert
            // 
            this.vPanelTypeReapproTransfert.Controls.Add(this.vCheckApp);
            this.vPanelTypeReapproTransfert.Controls.Add(this.vCheckBoxDepotSpecial);
            this.vPanelTypeReapproTransfert.Controls.Add(this.vLabelTypeTra);
            this.vPanelTypeReapproTransfert.Controls.Add(this.avComboBoxEnumTypeTra);
            this.vPanelTypeReapproTransfert.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelTypeReapproTransfert.Location = new System.Drawing.Point(5, 477);
            this.vPanelTypeReapproTransfert.Name = "vPanelTypeReapproTransfert";
            this.vPanelTypeReapproTransfert.Size = new System.Drawing.Size(701, 61);
            this.vPanelTypeReapproTransfert.TabIndex = 11;
            // 
            // vCheckApp
            // 
            this.vCheckApp.BackColor = System.Drawing.Color.Transparent;
            this.vCheckApp.Enabled = false;
            this.vCheckApp.ImageFromIconPack = null;
            this.vCheckApp.Location = new System.Drawing.Point(328, 36);
            this.vCheckApp.Name = "vCheckApp";
            this.vCheckApp.Size = new System.Drawing.Size(361, 19);
            this.vCheckApp.TabIndex = 7;
            this.vCheckApp.Text = "Appliquer à tous les magasins émetteurs";
            this.vCheckApp.UseVisualStyleBackColor = true;
            // 
            // vChoixBouton2
            // 
            this.vChoixBouton2.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixBouton2.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixBouton2.IconSize = 32;
            this.vChoixBouton2.ImageFromIconPack = null;
            this.vChoixBouton2.Location = new System.Drawing.Point(5, 570);
            this.vChoixBouton2.MultiLineLabel = true;
            this.vChoixBouton2.Name = "vChoixBouton2";
            this.vChoixBouton2.Size = new System.Drawing.Size(701, 38);
            this.vChoixBouton2.TabIndex = 13;
            this.vChoixBouton2.TabStop = false;
            this.vChoixBouton2.Text = "Étape 4 :  Choisir la priorité des magasins";
            this.vChoixBouton2.TitreInfo = "Étape 4 :  Choisir la priorité des magasins";
            this.vChoixBouton2.UseVisualStyleBackColor = true;
            // 
            // vChoixBouton3
            // 
            this.vChoixBouton3.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixBouton3.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixBouton3.IconSize = 32;
            this.vChoixBouton3.ImageFromIconPack = null;
            this.vChoixBouton3.Location = new System.Drawing.Point(5, 81);
            this.vChoixBouton3.MultiLineLabel = true;
            this.vChoixBouton3.Name = "vChoixBouton3";
            this.vChoixBouton3.Size = new System.Drawing.Size(701, 38);
            this.vChoixBouton3.TabIndex = 16;
            this.vChoixBouton3.TabStop = false;
            this.vChoixBouton3.Text = "Étape 2 :  Choisir le type de réapprovisionnement";
            this.vChoixBouton3.TitreInfo = "Étape 2 :  Choisir le type de réapprovisionnement";
            this.vChoixBouton3.UseVisualStyleBackColor = true;
            // 
            // vPanel2
            // 
            this.vPanel2.Controls.Add(this.avGestionMini);
            this.vPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel2.Location = new System.Drawing.Point(5, 119);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new System.Drawing.Size(701, 38);
            this.vPanel2.TabIndex = 17;
            // 
            // avGestionMini
            // 
            this.avGestionMini.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.avGestionMini.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.avGestionMini.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avGestionMini.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avGestionMini.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avGestionMini.DropDownWidth = 181;
            this.avGestionMini.Enumeration = "StockIdeal.Reapprovisionnement.TypeGestion";
            this.avGestionMini.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avGestionMini.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avGestionMini.FormattingEnabled = true;
            this.avGestionMini.Location = new System.Drawing.Point(8, 9);
            this.avGestionMini.Name = "avGestionMini";
            this.avGestionMini.Size = new System.Drawing.Size(685, 21);
            this.avGestionMini.TabIndex = 5;
            this.avGestionMini.SelectedIndexChanged += new System.EventHandler(this.avTypeReappro_SelectedIndexChanged);
            // 
            // vPanelDateVente
            // 
            this.vPanelDateVente.Controls.Add(this.vLabel6);
            this.vPanelDateVente.Controls.Add(this.vLabel2);
            this.vPanelDateVente.Controls.Add(this.avDateVente);
            this.vPanelDateVente.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelDateVente.Location = new System.Drawing.Point(5, 279);
            this.vPanelDateVente.Name = "vPanelDateVente";
            this.vPanelDateVente.Size = new System.Drawing.Size(701, 32);
            this.vPanelDateVente.TabIndex = 18;
            // 
            // vLabel6
            // 
            this.vLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel6.Location = new System.Drawing.Point(488, 3);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(208, 21);
            this.vLabel6.TabIndex = 10;
            this.vLabel6.Text = "à hier";
            this.vLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(10, 3);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(211, 21);
            this.vLabel2.TabIndex = 9;
            this.vLabel2.Text = "Dates de référence pour les ventes de";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // avDateVente
            // 
            this.avDateVente.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.avDateVente.BackColor = System.Drawing.SystemColors.Control;
            this.avDateVente.DateMin = null;
            this.avDateVente.Location = new System.Drawing.Point(222, 3);
            this.avDateVente.Name = "avDateVente";
            this.avDateVente.Size = new System.Drawing.Size(250, 21);
            this.avDateVente.TabIndex = 8;
            // 
            // vGroupLissage
            // 
            this.vGroupLissage.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupLissage.Controls.Add(this.vChecklissageSM);
            this.vGroupLissage.Controls.Add(this.vLabel3);
            this.vGroupLissage.Controls.Add(this.vMinilissage);
            this.vGroupLissage.Dock = System.Windows.Forms.DockStyle.Top;
            this.vGroupLissage.Location = new System.Drawing.Point(5, 157);
            this.vGroupLissage.Name = "vGroupLissage";
            this.vGroupLissage.Size = new System.Drawing.Size(701, 49);
            this.vGroupLissage.TabIndex = 19;
            this.vGroupLissage.TabStop = false;
            this.vGroupLissage.Text = "Limite de lissage";
            // 
            // vChecklissageSM
            // 
            this.vChecklissageSM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vChecklissageSM.BackColor = System.Drawing.SystemColors.Control;
            this.vChecklissageSM.ImageFromIconPack = null;
            this.vChecklissageSM.Location = new System.Drawing.Point(478, 13);
            this.vChecklissageSM.Name = "vChecklissageSM";
            this.vChecklissageSM.Size = new System.Drawing.Size(214, 30);
            this.vChecklissageSM.TabIndex = 11;
            this.vChecklissageSM.Text = "Utiliser le stock mini quand il est défini comme limite de stock";
            this.vChecklissageSM.UseVisualStyleBackColor = true;
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(6, 19);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(211, 21);
            this.vLabel3.TabIndex = 10;
            this.vLabel3.Text = "Ne rien faire quand le stock est supérieur à";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vMinilissage
            // 
            this.vMinilissage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vMinilissage.BackColor = System.Drawing.SystemColors.Window;
            this.vMinilissage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vMinilissage.Location = new System.Drawing.Point(222, 19);
            this.vMinilissage.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.vMinilissage.Name = "vMinilissage";
            this.vMinilissage.Size = new System.Drawing.Size(250, 21);
            this.vMinilissage.TabIndex = 1;
            // 
            // Reappro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(0, 500);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vPanelPrio);
            this.Controls.Add(this.vChoixBouton2);
            this.Controls.Add(this.vPanelTypeReapproCommande);
            this.Controls.Add(this.vPanelTypeReapproTransfert);
            this.Controls.Add(this.vPanelTypeReappro);
            this.Controls.Add(this.vChoixBouton1);
            this.Controls.Add(this.vGroupBoxStockSecu);
            this.Controls.Add(this.vPanelDateVente);
            this.Controls.Add(this.vGroupBoxStockAlerte);
            this.Controls.Add(this.vGroupLissage);
            this.Controls.Add(this.vPanel2);
            this.Controls.Add(this.vChoixBouton3);
            this.Controls.Add(this.vPanel1);
            this.Controls.Add(this.vChoixModele);
            this.MinimumSize = new System.Drawing.Size(560, 0);
            this.Name = "Reappro";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(711, 1113);
            this.Load += new System.EventHandler(this.Reappro_Load);
            this.ParentChanged += new System.EventHandler(this.Reappro_ParentChanged);
            this.vGroupBoxStockSecu.ResumeLayout(false);
            this.vGroupBoxStockSecu.PerformLayout();
            this.vTabControlPriorites.ResumeLayout(false);
            this.vParametre.ResumeLayout(false);
            this.vPanel3.ResumeLayout(false);
            this.vPanelDate.ResumeLayout(false);
            this.vPanelCalcule.ResumeLayout(false);
            this.vPanelCalcule.PerformLayout();
            this.vPanelTypePriorite.ResumeLayout(false);
            this.tabPageUseMags.ResumeLayout(false);
            this.vSplitContainerMagasin.Panel1.ResumeLayout(false);
            this.vSplitContainerMagasin.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerMagasin)).EndInit();
            this.vSplitContainerMagasin.ResumeLayout(false);
            this.vSelectMAg.ResumeLayout(false);
            this.tabPagePrioFourn.ResumeLayout(false);
            this.vGroupBoxStockAlerte.ResumeLayout(false);
            this.vPanelPrio.ResumeLayout(false);
            this.vPanel1.ResumeLayout(false);
            this.vPanelTypeReappro.ResumeLayout(false);
            this.vPanelTypeReappro.PerformLayout();
            this.vPanelTypeReapproCommande.ResumeLayout(false);
            this.vPanelTypeReapproCommande.PerformLayout();
            this.vPanelTypeReapproTransfert.ResumeLayout(false);
            this.vPanelTypeReapproTransfert.PerformLayout();
            this.vPanel2.ResumeLayout(false);
            this.vPanelDateVente.ResumeLayout(false);
            this.vGroupLissage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
