using System;
using System.Drawing;
using System.Windows.Forms;
using TemplateRecord;
using TelleLio;
using VegaControl;
using LienSGBDM;
using piu_iCatalog.PrestaShop.PrestaShopMapping;
using PortBase;
using piu_iCatalog.PrestaShop;
using VDossier;
using VReport;
using Listes;
using System.Data;
using PortMetier.Commun;
using iCatalog.ManageBordereau;
using GestionBase;
using piu_iCatalog.PrestaShopCommun;
using IOLicence;
using AvTextBox;
using Templates;

namespace iCatalog.ManageWebsites
{
    public partial class WebsitePrestaShop : RecordSQLObject
    {
        /// <summary>
        /// Builds every tab and binds the form to table si_site keyed by no_si_site; layout stays
        /// suspended until all children are added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebsitePrestaShop));
            this.vGroupBoxWebsite = new VegaControl.VGroupBox();
            this.RensarenLinkActivator = new VegaControl.VCheckBox();
            this.RensarenLinkInfo = new VegaControl.VLabel();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.vPanelInfos = new VegaControl.VPanel();
            this.vButtonResync = new VegaControl.VButton();
            this.vButtonReset = new VegaControl.VButton();
            this.vLabelProgress = new VegaControl.Templates.VExplainations();
            this.vNumericUpDownCaisse = new VegaControl.VNumericUpDown();
            this.vLabel9 = new VegaControl.VLabel();
            this.vLabel3 = new VegaControl.VLabel();
            this.vLabel8 = new VegaControl.VLabel();
            this.avRechFileRFSEquilibrage = new AvTextBox.AvRechFile();
            this.avRechFileRFSEmballage = new AvTextBox.AvRechFile();
            this.vLabel7 = new VegaControl.VLabel();
            this.avRechFileRFSPort = new AvTextBox.AvRechFile();
            this.vLabelAPIKey = new VegaControl.VLabel();
            this.vTextBoxAPIKey = new VegaControl.VTextBox();
            this.vLabel2 = new VegaControl.VLabel();
            this.avRechFileTCarte = new AvTextBox.AvRechFile();
            this.vLabelVendeur = new VegaControl.VLabel();
            this.vTextBoxDomainName = new VegaControl.VTextBox();
            this.vLabelDomainName = new VegaControl.VLabel();
            this.vLabelMagRef = new VegaControl.VLabel();
            this.avRechFileVendeur = new AvTextBox.AvRechFile();
            this.avRechFileMagRef = new AvTextBox.AvRechFile();
            this.vComboBoxPresentationStock = new VegaControl.VComboBox();
            this.vLabelMethod = new VegaControl.VLabel();
            this.vTabPage2 = new VegaControl.VTabPage();
            this.vLabel18 = new VegaControl.VLabel();
            this.avComboBoxCategories = new VegaControl.AvComboBoxMap();
            this.vTextBoxRefCodage = new VegaControl.VTextBox();
            this.vLabel16 = new VegaControl.VLabel();
            this.vLabel13 = new VegaControl.VLabel();
            this.vGroupBox3 = new VegaControl.VGroupBox();
            this.vExplainationsMethod = new VegaControl.Templates.VExplainations();
            this.avComboBoxEnumMethodStock = new VegaControl.AvComboBoxEnum();
            this.vGroupBoxClassif = new VegaControl.VGroupBox();
            this.vCheckBoxBindFamille = new VegaControl.VCheckBox();
            this.vCheckBoxBindRayon = new VegaControl.VCheckBox();
            this.vNumericUpDownCat = new VegaControl.VNumericUpDown();
            this.vLabel12 = new VegaControl.VLabel();
            this.vRadioButton2 = new VegaControl.VRadioButton();
            this.vRadioButton1 = new VegaControl.VRadioButton();
            this.vCheckBoxHandleClassif = new VegaControl.VCheckBox();
            this.vTabPage3 = new VegaControl.VTabPage();
            this.vTextBoxGroupClient = new VegaControl.VTextBox();
            this.vLabel19 = new VegaControl.VLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.vCheckBoxPhotoProduit = new VegaControl.VCheckBox();
            this.vLabel11 = new VegaControl.Templates.VExplainations();
            this.vCheckBoxHandleDim = new VegaControl.VCheckBox();
            this.vCheckBoxHandleLib = new VegaControl.VCheckBox();
            this.vCheckBoxHandleURL = new VegaControl.VCheckBox();
            this.vCheckBoxHandleTags = new VegaControl.VCheckBox();
            this.vCheckBoxHandleDesc = new VegaControl.VCheckBox();
            this.vLabel17 = new VegaControl.VLabel();
            this.avComboBoxMapToImportState = new VegaControl.AvComboBoxMap();
            this.vTextBoxShopID = new VegaControl.VTextBox();
            this.vLabel10 = new VegaControl.VLabel();
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabel6 = new VegaControl.VLabel();
            this.avComboBoxMapLang = new VegaControl.AvComboBoxMap();
            this.vLabel5 = new VegaControl.VLabel();
            this.avComboBoxMapCurrency = new VegaControl.AvComboBoxMap();
            this.vLabel4 = new VegaControl.VLabel();
            this.avComboBoxMapSMR = new VegaControl.AvComboBoxMap();
            this.avComboBoxMapImportState = new VegaControl.AvComboBoxMap();
            this.vTabPage4 = new VegaControl.VTabPage();
            this.blistViewRegls = new Listes.BListView();
            this.bColumnHeader3 = new Listes.BColumnHeader();
            this.bColumnHeader4 = new Listes.BColumnHeader();
            this.vLabel15 = new VegaControl.VLabel();
            this.blistViewTVA = new Listes.BListView();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.bColumnHeader2 = new Listes.BColumnHeader();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.vLabel14 = new VegaControl.VLabel();
            this.vTabPage5 = new VegaControl.VTabPage();
            this.vGroupBoxDenominateur = new VegaControl.VGroupBox();
            this.vLabel20 = new VegaControl.VLabel();
            this.vCheckBoxDMNiveau4 = new VegaControl.VCheckBox();
            this.vCheckBoxDMNiveau3 = new VegaControl.VCheckBox();
            this.vCheckBoxDMNiveau2 = new VegaControl.VCheckBox();
            this.vCheckBoxDMNiveau1 = new VegaControl.VCheckBox();
            this.groupBox2 = new VegaControl.VGroupBox();
            this.comboBoxNiveau3 = new VegaControl.AvComboBoxEnum();
            this.comboBoxNiveau4 = new VegaControl.AvComboBoxEnum();
            this.comboBoxNiveau2 = new VegaControl.AvComboBoxEnum();
            this.comboBoxNiveau1 = new VegaControl.AvComboBoxEnum();
            this.labelNiveau4 = new VegaControl.VLabel();
            this.labelNiveau2 = new VegaControl.VLabel();
            this.labelNiveau3 = new VegaControl.VLabel();
            this.labelNiveau1 = new VegaControl.VLabel();
            this.vCheckBoxNivVirtuel = new VegaControl.VCheckBox();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vCheckBoxDoNotSyncStock = new VegaControl.VCheckBox();
            this.vCheckBoxExportInfo = new VegaControl.VCheckBox();
            this.vCheckBoxDoNotSyncPrice = new VegaControl.VCheckBox();
            this.vCheckBoxUseGENCODE = new VegaControl.VCheckBox();
            this.vCheckBoxSoldesEtPromos = new VegaControl.VCheckBox();
            this.vExplainations2 = new VegaControl.Templates.VExplainations();
            this.vCheckBoxAutoStock = new VegaControl.VCheckBox();
            this.vCheckBoxAutoActive = new VegaControl.VCheckBox();
            this.vCheckBoxNoSales = new VegaControl.VCheckBox();
            this.vCheckBoxSyncPA = new VegaControl.VCheckBox();
            this.vTextBoxNomSite = new LienSGBDM.UIs.SchemaTextBox();
            this.vLabelNomSite = new VegaControl.VLabel();
            this.vCheckBoxConcatenateLevelsInName = new VegaControl.VCheckBox();
            this.vGroupBoxWebsite.SuspendLayout();
            this.vTabControl1.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.vPanelInfos.SuspendLayout();
            this.vTabPage2.SuspendLayout();
            this.vGroupBox3.SuspendLayout();
            this.vGroupBoxClassif.SuspendLayout();
            this.vTabPage3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.vTabPage4.SuspendLayout();
            this.vTabPage5.SuspendLayout();
            this.vGroupBoxDenominateur.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TableSchema
            // 
            this.TableSchema.Table = "si_site";
            // 
            // vGroupBoxWebsite
            // 
            this.vGroupBoxWebsite.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxWebsite.Controls.Add(this.RensarenLinkActivator);
            this.vGroupBoxWebsite.Controls.Add(this.RensarenLinkInfo);
            this.vGroupBoxWebsite.Controls.Add(this.vTabControl1);
            this.vGroupBoxWebsite.Controls.Add(this.vTextBoxNomSite);
            this.vGroupBoxWebsite.Controls.Add(this.vLabelNomSite);
            this.vGroupBoxWebsite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vGroupBoxWebsite.Location = new System.Drawing.Point(0, 0);
            this.vGroupBoxWebsite.Name = "vGroupBoxWebsite";
            this.vGroupBoxWebsite.Size = new System.Drawing.Size(432, 550);
            this.vGroupBoxWebsite.TabIndex = 0;
            this.vGroupBoxWebsite.TabStop = false;
            this.vGroupBoxWebsite.Text = "Informations du site Internet PRESTASHOP";
            // 
            // RensarenLinkActivator
            // 
            this.RensarenLinkActivator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RensarenLinkActivator.AutoSize = true;
            this.RensarenLinkActivator.ImageFromIconPack = null;
            this.RensarenLinkActivator.Location = new System.Drawing.Point(281, 16);
            this.RensarenLinkActivator.Name = "RensarenLinkActivator";
            this.RensarenLinkActivator.Size = new System.Drawing.Size(145, 17);
            this.RensarenLinkActivator.TabIndex = 30;
            this.RensarenLinkActivator.Text = "Convertir vers RensarenLink";
            this.RensarenLinkActivator.UseVisualStyleBackColor = false;
            this.RensarenLinkActivator.Visible = false;
            // 
            // RensarenLinkInfo
            // 
            this.RensarenLinkInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RensarenLinkInfo.AutoSize = true;
            this.RensarenLinkInfo.ColorFix = true;
            this.RensarenLinkInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RensarenLinkInfo.ForeColor = System.Drawing.Color.Green;
            this.RensarenLinkInfo.Location = new System.Drawing.Point(230, 20);
            this.RensarenLinkInfo.Name = "RensarenLinkInfo";
            this.RensarenLinkInfo.Size = new System.Drawing.Size(195, 13);
            this.RensarenLinkInfo.TabIndex = 3;
            this.RensarenLinkInfo.Text = "Synchronisation avec RensarenLink";
            this.RensarenLinkInfo.Visible = false;
            // 
            // vTabControl1
            // 
            this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControl1.Controls.Add(this.vTabPage1);
            this.vTabControl1.Controls.Add(this.vTabPage2);
            this.vTabControl1.Controls.Add(this.vTabPage3);
            this.vTabControl1.Controls.Add(this.vTabPage4);
            this.vTabControl1.Controls.Add(this.vTabPage5);
            this.vTabControl1.Location = new System.Drawing.Point(6, 70);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(423, 474);
            this.vTabControl1.TabIndex = 2;
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.vPanelInfos);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.vTabPage1.Size = new System.Drawing.Size(415, 448);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Paramétrage du site";
            this.vTabPage1.UseVisualStyleBackColor = true;
            // 
            // vPanelInfos
            // 
            this.vPanelInfos.AutoScroll = true;
            this.vPanelInfos.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelInfos.Controls.Add(this.vButtonResync);
            this.vPanelInfos.Controls.Add(this.vButtonReset);
            this.vPanelInfos.Controls.Add(this.vLabelProgress);
            this.vPanelInfos.Controls.Add(this.vNumericUpDownCaisse);
            this.vPanelInfos.Controls.Add(this.vLabel9);
            this.vPanelInfos.Controls.Add(this.vLabel3);
            this.vPanelInfos.Controls.Add(this.vLabel8);
            this.vPanelInfos.Controls.Add(this.avRechFileRFSEquilibrage);
            this.vPanelInfos.Controls.Add(this.avRechFileRFSEmballage);
            this.vPanelInfos.Controls.Add(this.vLabel7);
            this.vPanelInfos.Controls.Add(this.avRechFileRFSPort);
            this.vPanelInfos.Controls.Add(this.vLabelAPIKey);
            this.vPanelInfos.Controls.Add(this.vTextBoxAPIKey);
            this.vPanelInfos.Controls.Add(this.vLabel2);
            this.vPanelInfos.Controls.Add(this.avRechFileTCarte);
            this.vPanelInfos.Controls.Add(this.vLabelVendeur);
            this.vPanelInfos.Controls.Add(this.vTextBoxDomainName);
            this.vPanelInfos.Controls.Add(this.vLabelDomainName);
            this.vPanelInfos.Controls.Add(this.vLabelMagRef);
            this.vPanelInfos.Controls.Add(this.avRechFileVendeur);
            this.vPanelInfos.Controls.Add(this.avRechFileMagRef);
            this.vPanelInfos.Controls.Add(this.vComboBoxPresentationStock);
            this.vPanelInfos.Controls.Add(this.vLabelMethod);
            this.vPanelInfos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanelInfos.Location = new System.Drawing.Point(3, 3);
            this.vPanelInfos.Name = "vPanelInfos";
            this.vPanelInfos.Size = new System.Drawing.Size(409, 442);
            this.vPanelInfos.TabIndex = 0;
            // 
            // vButtonResync
            // 
            this.vButtonResync.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonResync.Enabled = false;
            this.vButtonResync.IconSize = 32;
            this.vButtonResync.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonResync.ImageFromIconPack = "paramCommunication16";
            this.vButtonResync.Location = new System.Drawing.Point(215, 416);
            this.vButtonResync.MultiLineLabel = true;
            this.vButtonResync.Name = "vButtonResync";
            this.vButtonResync.Size = new System.Drawing.Size(186, 23);
            this.vButtonResync.TabIndex = 29;
            this.vButtonResync.Tag = "";
            this.vButtonResync.Text = "Prochaine resync complète.";
            this.vToolTip.SetToolTip(this.vButtonResync, "Provoque une resynchro. générale");
            this.vButtonResync.UseVisualStyleBackColor = true;
            this.vButtonResync.Click += new System.EventHandler(this.vButtonResync_Click);
            // 
            // vButtonReset
            // 
            this.vButtonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonReset.Enabled = false;
            this.vButtonReset.IconSize = 32;
            this.vButtonReset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonReset.ImageFromIconPack = "Warning";
            this.vButtonReset.Location = new System.Drawing.Point(4, 416);
            this.vButtonReset.MultiLineLabel = true;
            this.vButtonReset.Name = "vButtonReset";
            this.vButtonReset.Size = new System.Drawing.Size(156, 23);
            this.vButtonReset.TabIndex = 28;
            this.vButtonReset.Tag = "";
            this.vButtonReset.Text = "Réinitialisation totale";
            this.vToolTip.SetToolTip(this.vButtonReset, "Réinitialise le cache de références locales");
            this.vButtonReset.UseVisualStyleBackColor = true;
            this.vButtonReset.Click += new System.EventHandler(this.vButtonReset_Click);
            // 
            // vLabelProgress
            // 
            this.vLabelProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabelProgress.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelProgress.ColorFix = true;
            this.vLabelProgress.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vLabelProgress.Image = null;
            this.vLabelProgress.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vLabelProgress.Location = new System.Drawing.Point(339, 28);
            this.vLabelProgress.Name = "vLabelProgress";
            this.vLabelProgress.Size = new System.Drawing.Size(65, 64);
            this.vLabelProgress.TabIndex = 27;
            this.vLabelProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vNumericUpDownCaisse
            // 
            this.vNumericUpDownCaisse.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownCaisse.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownCaisse.Location = new System.Drawing.Point(4, 213);
            this.vNumericUpDownCaisse.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.vNumericUpDownCaisse.Name = "vNumericUpDownCaisse";
            this.vNumericUpDownCaisse.Size = new System.Drawing.Size(98, 21);
            this.vNumericUpDownCaisse.TabIndex = 9;
            this.vNumericUpDownCaisse.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // vLabel9
            // 
            this.vLabel9.AutoSize = true;
            this.vLabel9.Location = new System.Drawing.Point(212, 197);
            this.vLabel9.Name = "vLabel9";
            this.vLabel9.Size = new System.Drawing.Size(142, 13);
            this.vLabel9.TabIndex = 16;
            this.vLabel9.Text = "Equilibrage des débits dans :";
            // 
            // vLabel3
            // 
            this.vLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(4, 197);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(90, 13);
            this.vLabel3.TabIndex = 8;
            this.vLabel3.Text = "Caisse Internet :";
            // 
            // vLabel8
            // 
            this.vLabel8.AutoSize = true;
            this.vLabel8.Location = new System.Drawing.Point(212, 239);
            this.vLabel8.Name = "vLabel8";
            this.vLabel8.Size = new System.Drawing.Size(135, 13);
            this.vLabel8.TabIndex = 18;
            this.vLabel8.Text = "RFS des frais d\'emballage :";
            // 
            // avRechFileRFSEquilibrage
            // 
            this.avRechFileRFSEquilibrage.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileRFSEquilibrage.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileRFSEquilibrage.IgnoreRef = "";
            this.avRechFileRFSEquilibrage.Location = new System.Drawing.Point(215, 213);
            this.avRechFileRFSEquilibrage.Name = "avRechFileRFSEquilibrage";
            this.avRechFileRFSEquilibrage.Size = new System.Drawing.Size(186, 21);
            this.avRechFileRFSEquilibrage.TabIndex = 17;
            this.avRechFileRFSEquilibrage.TableToUse = AvTextBox.AvRechFile.table.FamilleAlphaSite;
            this.avRechFileRFSEquilibrage.ApresSelectionParBouton += new Templates.ManagingParent.SelectEventHandler(this.avRechFileRFSEquilibrage_ApresSelectionParBouton);
            this.avRechFileRFSEquilibrage.DataValidated += new System.EventHandler(this.avRechFileRFSEquilibrage_DataValidated);
            this.avRechFileRFSEquilibrage.AvValidated += new System.EventHandler(this.avRechFileRFSEquilibrage_AvValidated);
            // 
            // avRechFileRFSEmballage
            // 
            this.avRechFileRFSEmballage.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileRFSEmballage.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileRFSEmballage.IgnoreRef = "";
            this.avRechFileRFSEmballage.Location = new System.Drawing.Point(215, 255);
            this.avRechFileRFSEmballage.Name = "avRechFileRFSEmballage";
            this.avRechFileRFSEmballage.Size = new System.Drawing.Size(186, 21);
            this.avRechFileRFSEmballage.TabIndex = 19;
            this.avRechFileRFSEmballage.TableToUse = AvTextBox.AvRechFile.table.FamilleAlphaSite;
            this.avRechFileRFSEmballage.ApresSelectionParBouton += new Templates.ManagingParent.SelectEventHandler(this.avRechFileRFSEmballage_ApresSelectionParBouton);
            this.avRechFileRFSEmballage.DataValidated += new System.EventHandler(this.avRechFileRFSEmballage_DataValidated);
            this.avRechFileRFSEmballage.AvValidated += new System.EventHandler(this.avRechFileRFSEmballage_AvValidated);
            // 
            // vLabel7
            // 
            this.vLabel7.AutoSize = true;
            this.vLabel7.Location = new System.Drawing.Point(4, 239);
            this.vLabel7.Name = "vLabel7";
            this.vLabel7.Size = new System.Drawing.Size(180, 13);
            this.vLabel7.TabIndex = 10;
            this.vLabel7.Text = "RFS de facturation des frais de port :";
            // 
            // avRechFileRFSPort
            // 
            this.avRechFileRFSPort.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileRFSPort.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileRFSPort.IgnoreRef = "";
            this.avRechFileRFSPort.Location = new System.Drawing.Point(7, 255);
            this.avRechFileRFSPort.Name = "avRechFileRFSPort";
            this.avRechFileRFSPort.Size = new System.Drawing.Size(191, 21);
            this.avRechFileRFSPort.TabIndex = 11;
            this.avRechFileRFSPort.TableToUse = AvTextBox.AvRechFile.table.FamilleAlphaSite;
            this.avRechFileRFSPort.ApresSelectionParBouton += new Templates.ManagingParent.SelectEventHandler(this.avRechFileRFSPort_ApresSelectionParBouton);
            this.avRechFileRFSPort.DataValidated += new System.EventHandler(this.avRechFileRFSPort_DataValidated);
            this.avRechFileRFSPort.AvValidated += new System.EventHandler(this.avRechFileRFSPort_AvValidated);
            // 
            // vLabelAPIKey
            // 
            this.vLabelAPIKey.AutoSize = true;
            this.vLabelAPIKey.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelAPIKey.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelAPIKey.Location = new System.Drawing.Point(3, 55);
            this.vLabelAPIKey.Name = "vLabelAPIKey";
            this.vLabelAPIKey.Size = new System.Drawing.Size(42, 13);
            this.vLabelAPIKey.TabIndex = 2;
            this.vLabelAPIKey.Text = "Clé API";
            // 
            // vTextBoxAPIKey
            // 
            this.vTextBoxAPIKey.ForceColor = false;
            this.vTextBoxAPIKey.Location = new System.Drawing.Point(3, 72);
            this.vTextBoxAPIKey.Name = "vTextBoxAPIKey";
            this.vTextBoxAPIKey.Size = new System.Drawing.Size(330, 20);
            this.vTextBoxAPIKey.SupportTransparency = false;
            this.vTextBoxAPIKey.TabIndex = 3;
            this.vTextBoxAPIKey.TextInterieur = "";
            this.vTextBoxAPIKey.UseSystemPasswordChar = true;
            this.vTextBoxAPIKey.TextChanged += new System.EventHandler(this.vTextBoxAPIKey_TextChanged);
            this.vTextBoxAPIKey.Validated += new System.EventHandler(this.vTextBoxAPIKey_Validated);
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(212, 149);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(121, 13);
            this.vLabel2.TabIndex = 14;
            this.vLabel2.Text = "&Carte de fidélité à utiliser";
            // 
            // avRechFileTCarte
            // 
            this.avRechFileTCarte.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileTCarte.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileTCarte.IgnoreRef = "";
            this.avRechFileTCarte.Location = new System.Drawing.Point(215, 167);
            this.avRechFileTCarte.Name = "avRechFileTCarte";
            this.avRechFileTCarte.Size = new System.Drawing.Size(186, 21);
            this.avRechFileTCarte.TabIndex = 15;
            this.avRechFileTCarte.TableToUse = AvTextBox.AvRechFile.table.TypeCarte;
            // 
            // vLabelVendeur
            // 
            this.vLabelVendeur.AutoSize = true;
            this.vLabelVendeur.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelVendeur.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelVendeur.Location = new System.Drawing.Point(4, 149);
            this.vLabelVendeur.Name = "vLabelVendeur";
            this.vLabelVendeur.Size = new System.Drawing.Size(47, 13);
            this.vLabelVendeur.TabIndex = 6;
            this.vLabelVendeur.Text = "&Vendeur";
            // 
            // vTextBoxDomainName
            // 
            this.vTextBoxDomainName.ForceColor = false;
            this.vTextBoxDomainName.Location = new System.Drawing.Point(3, 28);
            this.vTextBoxDomainName.Name = "vTextBoxDomainName";
            this.vTextBoxDomainName.Size = new System.Drawing.Size(330, 20);
            this.vTextBoxDomainName.SupportTransparency = false;
            this.vTextBoxDomainName.TabIndex = 1;
            this.vTextBoxDomainName.TextInterieur = "";
            this.vTextBoxDomainName.TextChanged += new System.EventHandler(this.vTextBoxDomainName_TextChanged);
            this.vTextBoxDomainName.Validated += new System.EventHandler(this.vTextBoxDomainName_Validated);
            // 
            // vLabelDomainName
            // 
            this.vLabelDomainName.AutoSize = true;
            this.vLabelDomainName.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelDomainName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelDomainName.Location = new System.Drawing.Point(0, 9);
            this.vLabelDomainName.Name = "vLabelDomainName";
            this.vLabelDomainName.Size = new System.Drawing.Size(29, 13);
            this.vLabelDomainName.TabIndex = 0;
            this.vLabelDomainName.Text = "URL";
            // 
            // vLabelMagRef
            // 
            this.vLabelMagRef.AutoSize = true;
            this.vLabelMagRef.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelMagRef.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelMagRef.Location = new System.Drawing.Point(1, 104);
            this.vLabelMagRef.Name = "vLabelMagRef";
            this.vLabelMagRef.Size = new System.Drawing.Size(159, 13);
            this.vLabelMagRef.TabIndex = 4;
            this.vLabelMagRef.Text = "&Magasin de référence de stocks";
            // 
            // avRechFileVendeur
            // 
            this.avRechFileVendeur.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileVendeur.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileVendeur.IgnoreRef = "";
            this.avRechFileVendeur.Location = new System.Drawing.Point(4, 167);
            this.avRechFileVendeur.Name = "avRechFileVendeur";
            this.avRechFileVendeur.Size = new System.Drawing.Size(194, 21);
            this.avRechFileVendeur.TabIndex = 7;
            this.avRechFileVendeur.TableToUse = AvTextBox.AvRechFile.table.VendeurMagasin;
            // 
            // avRechFileMagRef
            // 
            this.avRechFileMagRef.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileMagRef.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileMagRef.IgnoreRef = "";
            this.avRechFileMagRef.Location = new System.Drawing.Point(4, 122);
            this.avRechFileMagRef.Name = "avRechFileMagRef";
            this.avRechFileMagRef.Size = new System.Drawing.Size(194, 21);
            this.avRechFileMagRef.TabIndex = 5;
            this.avRechFileMagRef.TableToUse = AvTextBox.AvRechFile.table.Magasin;
            // 
            // vComboBoxPresentationStock
            // 
            this.vComboBoxPresentationStock.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.vComboBoxPresentationStock.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.vComboBoxPresentationStock.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.vComboBoxPresentationStock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vComboBoxPresentationStock.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vComboBoxPresentationStock.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vComboBoxPresentationStock.FormattingEnabled = true;
            this.vComboBoxPresentationStock.Items.AddRange(new object[] {
            "Tout le stock disponible",
            "Celui des magasins publiés",
            "Celui du magasin Internet seulement ",
            "Celui des magasins non publiés",
            "Ne pas gérer le stock sur Internet"});
            this.vComboBoxPresentationStock.Location = new System.Drawing.Point(215, 122);
            this.vComboBoxPresentationStock.Name = "vComboBoxPresentationStock";
            this.vComboBoxPresentationStock.Size = new System.Drawing.Size(186, 21);
            this.vComboBoxPresentationStock.TabIndex = 13;
            // 
            // vLabelMethod
            // 
            this.vLabelMethod.AutoSize = true;
            this.vLabelMethod.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelMethod.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelMethod.Location = new System.Drawing.Point(212, 104);
            this.vLabelMethod.Name = "vLabelMethod";
            this.vLabelMethod.Size = new System.Drawing.Size(169, 13);
            this.vLabelMethod.TabIndex = 12;
            this.vLabelMethod.Text = "Mét&hode de présentation du stock";
            // 
            // vTabPage2
            // 
            this.vTabPage2.Controls.Add(this.vLabel18);
            this.vTabPage2.Controls.Add(this.avComboBoxCategories);
            this.vTabPage2.Controls.Add(this.vTextBoxRefCodage);
            this.vTabPage2.Controls.Add(this.vLabel16);
            this.vTabPage2.Controls.Add(this.vLabel13);
            this.vTabPage2.Controls.Add(this.vGroupBox3);
            this.vTabPage2.Controls.Add(this.avComboBoxEnumMethodStock);
            this.vTabPage2.Controls.Add(this.vGroupBoxClassif);
            this.vTabPage2.Controls.Add(this.vCheckBoxHandleClassif);
            this.vTabPage2.Location = new System.Drawing.Point(4, 22);
            this.vTabPage2.Name = "vTabPage2";
            this.vTabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.vTabPage2.Size = new System.Drawing.Size(415, 448);
            this.vTabPage2.TabIndex = 3;
            this.vTabPage2.Text = "Classification produit";
            this.vTabPage2.UseVisualStyleBackColor = true;
            // 
            // vLabel18
            // 
            this.vLabel18.AutoSize = true;
            this.vLabel18.Location = new System.Drawing.Point(213, 15);
            this.vLabel18.Name = "vLabel18";
            this.vLabel18.Size = new System.Drawing.Size(147, 13);
            this.vLabel18.TabIndex = 2;
            this.vLabel18.Text = "Catégorie parente/principale :";
            // 
            // avComboBoxCategories
            // 
            this.avComboBoxCategories.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxCategories.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxCategories.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxCategories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxCategories.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxCategories.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxCategories.FormattingEnabled = true;
            this.avComboBoxCategories.Location = new System.Drawing.Point(216, 31);
            this.avComboBoxCategories.Name = "avComboBoxCategories";
            this.avComboBoxCategories.Size = new System.Drawing.Size(189, 21);
            this.avComboBoxCategories.TabIndex = 3;
            this.avComboBoxCategories.Values = null;
            // 
            // vTextBoxRefCodage
            // 
            this.vTextBoxRefCodage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBoxRefCodage.ForceColor = false;
            this.vTextBoxRefCodage.Location = new System.Drawing.Point(24, 260);
            this.vTextBoxRefCodage.Name = "vTextBoxRefCodage";
            this.vTextBoxRefCodage.Size = new System.Drawing.Size(385, 20);
            this.vTextBoxRefCodage.SupportTransparency = false;
            this.vTextBoxRefCodage.TabIndex = 8;
            this.vTextBoxRefCodage.TextInterieur = "";
            // 
            // vLabel16
            // 
            this.vLabel16.AutoSize = true;
            this.vLabel16.Location = new System.Drawing.Point(3, 243);
            this.vLabel16.Name = "vLabel16";
            this.vLabel16.Size = new System.Drawing.Size(263, 13);
            this.vLabel16.TabIndex = 7;
            this.vLabel16.Text = "Méthode de construction de la référence PrestaShop :";
            // 
            // vLabel13
            // 
            this.vLabel13.AutoSize = true;
            this.vLabel13.Location = new System.Drawing.Point(6, 15);
            this.vLabel13.Name = "vLabel13";
            this.vLabel13.Size = new System.Drawing.Size(118, 13);
            this.vLabel13.TabIndex = 0;
            this.vLabel13.Text = "Méthode de publication";
            // 
            // vGroupBox3
            // 
            this.vGroupBox3.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox3.Controls.Add(this.vExplainationsMethod);
            this.vGroupBox3.Location = new System.Drawing.Point(9, 58);
            this.vGroupBox3.Name = "vGroupBox3";
            this.vGroupBox3.Size = new System.Drawing.Size(400, 75);
            this.vGroupBox3.TabIndex = 4;
            this.vGroupBox3.TabStop = false;
            this.vGroupBox3.Text = "Explication du mode de fonctionnement";
            // 
            // vExplainationsMethod
            // 
            this.vExplainationsMethod.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vExplainationsMethod.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainationsMethod.ColorFix = true;
            this.vExplainationsMethod.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainationsMethod.Image = null;
            this.vExplainationsMethod.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainationsMethod.Location = new System.Drawing.Point(6, 16);
            this.vExplainationsMethod.Name = "vExplainationsMethod";
            this.vExplainationsMethod.Size = new System.Drawing.Size(388, 56);
            this.vExplainationsMethod.TabIndex = 0;
            this.vExplainationsMethod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // avComboBoxEnumMethodStock
            // 
            this.avComboBoxEnumMethodStock.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxEnumMethodStock.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxEnumMethodStock.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxEnumMethodStock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxEnumMethodStock.DropDownWidth = 129;
            this.avComboBoxEnumMethodStock.Enumeration = "piu_iCatalog.PrestaShop.PrestaShopCatalogMethod";
            this.avComboBoxEnumMethodStock.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumMethodStock.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumMethodStock.FormattingEnabled = true;
            this.avComboBoxEnumMethodStock.Location = new System.Drawing.Point(9, 31);
            this.avComboBoxEnumMethodStock.Name = "avComboBoxEnumMethodStock";
            this.avComboBoxEnumMethodStock.Size = new System.Drawing.Size(185, 21);
            this.avComboBoxEnumMethodStock.TabIndex = 1;
            this.avComboBoxEnumMethodStock.SelectedIndexChanged += new System.EventHandler(this.avComboBoxEnumMethodStock_SelectedIndexChanged);
            // 
            // vGroupBoxClassif
            // 
            this.vGroupBoxClassif.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxClassif.Controls.Add(this.vCheckBoxBindFamille);
            this.vGroupBoxClassif.Controls.Add(this.vCheckBoxBindRayon);
            this.vGroupBoxClassif.Controls.Add(this.vNumericUpDownCat);
            this.vGroupBoxClassif.Controls.Add(this.vLabel12);
            this.vGroupBoxClassif.Controls.Add(this.vRadioButton2);
            this.vGroupBoxClassif.Controls.Add(this.vRadioButton1);
            this.vGroupBoxClassif.Location = new System.Drawing.Point(30, 162);
            this.vGroupBoxClassif.Name = "vGroupBoxClassif";
            this.vGroupBoxClassif.Size = new System.Drawing.Size(379, 73);
            this.vGroupBoxClassif.TabIndex = 6;
            this.vGroupBoxClassif.TabStop = false;
            this.vGroupBoxClassif.Text = "Méthode";
            // 
            // vCheckBoxBindFamille
            // 
            this.vCheckBoxBindFamille.AutoSize = true;
            this.vCheckBoxBindFamille.ImageFromIconPack = null;
            this.vCheckBoxBindFamille.Location = new System.Drawing.Point(118, 50);
            this.vCheckBoxBindFamille.Name = "vCheckBoxBindFamille";
            this.vCheckBoxBindFamille.Size = new System.Drawing.Size(109, 17);
            this.vCheckBoxBindFamille.TabIndex = 5;
            this.vCheckBoxBindFamille.Text = "Associer la famille";
            this.vCheckBoxBindFamille.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxBindRayon
            // 
            this.vCheckBoxBindRayon.AutoSize = true;
            this.vCheckBoxBindRayon.ImageFromIconPack = null;
            this.vCheckBoxBindRayon.Location = new System.Drawing.Point(6, 50);
            this.vCheckBoxBindRayon.Name = "vCheckBoxBindRayon";
            this.vCheckBoxBindRayon.Size = new System.Drawing.Size(106, 17);
            this.vCheckBoxBindRayon.TabIndex = 4;
            this.vCheckBoxBindRayon.Text = "Associer le rayon";
            this.vCheckBoxBindRayon.UseVisualStyleBackColor = true;
            // 
            // vNumericUpDownCat
            // 
            this.vNumericUpDownCat.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownCat.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownCat.Location = new System.Drawing.Point(327, 19);
            this.vNumericUpDownCat.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.vNumericUpDownCat.Name = "vNumericUpDownCat";
            this.vNumericUpDownCat.Size = new System.Drawing.Size(46, 21);
            this.vNumericUpDownCat.TabIndex = 3;
            // 
            // vLabel12
            // 
            this.vLabel12.AutoSize = true;
            this.vLabel12.Location = new System.Drawing.Point(263, 23);
            this.vLabel12.Name = "vLabel12";
            this.vLabel12.Size = new System.Drawing.Size(58, 13);
            this.vLabel12.TabIndex = 2;
            this.vLabel12.Text = "Catégorie :";
            // 
            // vRadioButton2
            // 
            this.vRadioButton2.AutoSize = true;
            this.vRadioButton2.Location = new System.Drawing.Point(142, 19);
            this.vRadioButton2.Name = "vRadioButton2";
            this.vRadioButton2.Size = new System.Drawing.Size(93, 17);
            this.vRadioButton2.TabIndex = 1;
            this.vRadioButton2.Text = "Par catégories";
            this.vRadioButton2.UseVisualStyleBackColor = true;
            this.vRadioButton2.CheckedChanged += new System.EventHandler(this.vRadioButton2_CheckedChanged);
            // 
            // vRadioButton1
            // 
            this.vRadioButton1.AutoSize = true;
            this.vRadioButton1.Checked = true;
            this.vRadioButton1.Location = new System.Drawing.Point(6, 19);
            this.vRadioButton1.Name = "vRadioButton1";
            this.vRadioButton1.Size = new System.Drawing.Size(124, 17);
            this.vRadioButton1.TabIndex = 0;
            this.vRadioButton1.TabStop = true;
            this.vRadioButton1.Text = "Par rayonnage (RFS)";
            this.vRadioButton1.UseVisualStyleBackColor = true;
            this.vRadioButton1.CheckedChanged += new System.EventHandler(this.vRadioButton1_CheckedChanged);
            // 
            // vCheckBoxHandleClassif
            // 
            this.vCheckBoxHandleClassif.AutoSize = true;
            this.vCheckBoxHandleClassif.ImageFromIconPack = null;
            this.vCheckBoxHandleClassif.Location = new System.Drawing.Point(9, 139);
            this.vCheckBoxHandleClassif.Name = "vCheckBoxHandleClassif";
            this.vCheckBoxHandleClassif.Size = new System.Drawing.Size(254, 17);
            this.vCheckBoxHandleClassif.TabIndex = 5;
            this.vCheckBoxHandleClassif.Text = "Gérer la classification des produits depuis Rensaren";
            this.vCheckBoxHandleClassif.UseVisualStyleBackColor = false;
            this.vCheckBoxHandleClassif.CheckedChanged += new System.EventHandler(this.vCheckBoxHandleClassif_CheckedChanged);
            // 
            // vTabPage3
            // 
            this.vTabPage3.Controls.Add(this.vTextBoxGroupClient);
            this.vTabPage3.Controls.Add(this.vLabel19);
            this.vTabPage3.Controls.Add(this.groupBox1);
            this.vTabPage3.Controls.Add(this.vLabel17);
            this.vTabPage3.Controls.Add(this.avComboBoxMapToImportState);
            this.vTabPage3.Controls.Add(this.vTextBoxShopID);
            this.vTabPage3.Controls.Add(this.vLabel10);
            this.vTabPage3.Controls.Add(this.vLabel1);
            this.vTabPage3.Controls.Add(this.vLabel6);
            this.vTabPage3.Controls.Add(this.avComboBoxMapLang);
            this.vTabPage3.Controls.Add(this.vLabel5);
            this.vTabPage3.Controls.Add(this.avComboBoxMapCurrency);
            this.vTabPage3.Controls.Add(this.vLabel4);
            this.vTabPage3.Controls.Add(this.avComboBoxMapSMR);
            this.vTabPage3.Controls.Add(this.avComboBoxMapImportState);
            this.vTabPage3.Location = new System.Drawing.Point(4, 22);
            this.vTabPage3.Name = "vTabPage3";
            this.vTabPage3.Size = new System.Drawing.Size(415, 448);
            this.vTabPage3.TabIndex = 2;
            this.vTabPage3.Text = "Comportements";
            // 
            // vTextBoxGroupClient
            // 
            this.vTextBoxGroupClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vTextBoxGroupClient.ForceColor = false;
            this.vTextBoxGroupClient.Location = new System.Drawing.Point(298, 23);
            this.vTextBoxGroupClient.Name = "vTextBoxGroupClient";
            this.vTextBoxGroupClient.Size = new System.Drawing.Size(107, 20);
            this.vTextBoxGroupClient.SupportTransparency = false;
            this.vTextBoxGroupClient.TabIndex = 15;
            this.vTextBoxGroupClient.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBoxGroupClient, "ID du groupe de client");
            // 
            // vLabel19
            // 
            this.vLabel19.AutoSize = true;
            this.vLabel19.Location = new System.Drawing.Point(295, 7);
            this.vLabel19.Name = "vLabel19";
            this.vLabel19.Size = new System.Drawing.Size(89, 13);
            this.vLabel19.TabIndex = 14;
            this.vLabel19.Text = "ID Groupe clients";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.vCheckBoxPhotoProduit);
            this.groupBox1.Controls.Add(this.vLabel11);
            this.groupBox1.Controls.Add(this.vCheckBoxHandleDim);
            this.groupBox1.Controls.Add(this.vCheckBoxHandleLib);
            this.groupBox1.Controls.Add(this.vCheckBoxHandleURL);
            this.groupBox1.Controls.Add(this.vCheckBoxHandleTags);
            this.groupBox1.Controls.Add(this.vCheckBoxHandleDesc);
            this.groupBox1.Location = new System.Drawing.Point(8, 170);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(399, 112);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Champs gérés";
            // 
            // vCheckBoxPhotoProduit
            // 
            this.vCheckBoxPhotoProduit.AutoSize = true;
            this.vCheckBoxPhotoProduit.ImageFromIconPack = null;
            this.vCheckBoxPhotoProduit.Location = new System.Drawing.Point(225, 67);
            this.vCheckBoxPhotoProduit.Name = "vCheckBoxPhotoProduit";
            this.vCheckBoxPhotoProduit.Size = new System.Drawing.Size(59, 17);
            this.vCheckBoxPhotoProduit.TabIndex = 11;
            this.vCheckBoxPhotoProduit.Text = "Photos";
            this.vCheckBoxPhotoProduit.UseVisualStyleBackColor = false;
            // 
            // vLabel11
            // 
            this.vLabel11.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel11.ColorFix = true;
            this.vLabel11.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vLabel11.Image = null;
            this.vLabel11.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel11.Location = new System.Drawing.Point(6, 16);
            this.vLabel11.Name = "vLabel11";
            this.vLabel11.Size = new System.Drawing.Size(387, 48);
            this.vLabel11.TabIndex = 7;
            this.vLabel11.Text = resources.GetString("vLabel11.Text");
            this.vLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vCheckBoxHandleDim
            // 
            this.vCheckBoxHandleDim.AutoSize = true;
            this.vCheckBoxHandleDim.ImageFromIconPack = null;
            this.vCheckBoxHandleDim.Location = new System.Drawing.Point(118, 90);
            this.vCheckBoxHandleDim.Name = "vCheckBoxHandleDim";
            this.vCheckBoxHandleDim.Size = new System.Drawing.Size(80, 17);
            this.vCheckBoxHandleDim.TabIndex = 1;
            this.vCheckBoxHandleDim.Text = "Dimensions";
            this.vCheckBoxHandleDim.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxHandleLib
            // 
            this.vCheckBoxHandleLib.AutoSize = true;
            this.vCheckBoxHandleLib.ImageFromIconPack = null;
            this.vCheckBoxHandleLib.Location = new System.Drawing.Point(6, 67);
            this.vCheckBoxHandleLib.Name = "vCheckBoxHandleLib";
            this.vCheckBoxHandleLib.Size = new System.Drawing.Size(61, 17);
            this.vCheckBoxHandleLib.TabIndex = 4;
            this.vCheckBoxHandleLib.Text = "Libellés";
            this.vCheckBoxHandleLib.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxHandleURL
            // 
            this.vCheckBoxHandleURL.AutoSize = true;
            this.vCheckBoxHandleURL.ImageFromIconPack = null;
            this.vCheckBoxHandleURL.Location = new System.Drawing.Point(6, 90);
            this.vCheckBoxHandleURL.Name = "vCheckBoxHandleURL";
            this.vCheckBoxHandleURL.Size = new System.Drawing.Size(106, 17);
            this.vCheckBoxHandleURL.TabIndex = 5;
            this.vCheckBoxHandleURL.Text = "URL intelligentes";
            this.vCheckBoxHandleURL.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxHandleTags
            // 
            this.vCheckBoxHandleTags.AutoSize = true;
            this.vCheckBoxHandleTags.ImageFromIconPack = null;
            this.vCheckBoxHandleTags.Location = new System.Drawing.Point(306, 67);
            this.vCheckBoxHandleTags.Name = "vCheckBoxHandleTags";
            this.vCheckBoxHandleTags.Size = new System.Drawing.Size(71, 17);
            this.vCheckBoxHandleTags.TabIndex = 2;
            this.vCheckBoxHandleTags.Text = "Mots-clés";
            this.vCheckBoxHandleTags.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxHandleDesc
            // 
            this.vCheckBoxHandleDesc.AutoSize = true;
            this.vCheckBoxHandleDesc.ImageFromIconPack = null;
            this.vCheckBoxHandleDesc.Location = new System.Drawing.Point(118, 67);
            this.vCheckBoxHandleDesc.Name = "vCheckBoxHandleDesc";
            this.vCheckBoxHandleDesc.Size = new System.Drawing.Size(79, 17);
            this.vCheckBoxHandleDesc.TabIndex = 3;
            this.vCheckBoxHandleDesc.Text = "Description";
            this.vCheckBoxHandleDesc.UseVisualStyleBackColor = false;
            // 
            // vLabel17
            // 
            this.vLabel17.AutoSize = true;
            this.vLabel17.Location = new System.Drawing.Point(5, 87);
            this.vLabel17.Name = "vLabel17";
            this.vLabel17.Size = new System.Drawing.Size(297, 13);
            this.vLabel17.TabIndex = 8;
            this.vLabel17.Text = "Importer les ventes qui ont le statut suivant sous PrestaShop :";
            // 
            // avComboBoxMapToImportState
            // 
            this.avComboBoxMapToImportState.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxMapToImportState.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxMapToImportState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxMapToImportState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxMapToImportState.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxMapToImportState.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxMapToImportState.FormattingEnabled = true;
            this.avComboBoxMapToImportState.Location = new System.Drawing.Point(8, 103);
            this.avComboBoxMapToImportState.Name = "avComboBoxMapToImportState";
            this.avComboBoxMapToImportState.Size = new System.Drawing.Size(399, 21);
            this.avComboBoxMapToImportState.TabIndex = 9;
            this.avComboBoxMapToImportState.Values = null;
            // 
            // vTextBoxShopID
            // 
            this.vTextBoxShopID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vTextBoxShopID.ForceColor = false;
            this.vTextBoxShopID.Location = new System.Drawing.Point(8, 24);
            this.vTextBoxShopID.Name = "vTextBoxShopID";
            this.vTextBoxShopID.Size = new System.Drawing.Size(68, 20);
            this.vTextBoxShopID.SupportTransparency = false;
            this.vTextBoxShopID.TabIndex = 1;
            this.vTextBoxShopID.TextInterieur = "";
            // 
            // vLabel10
            // 
            this.vLabel10.AutoSize = true;
            this.vLabel10.Location = new System.Drawing.Point(5, 7);
            this.vLabel10.Name = "vLabel10";
            this.vLabel10.Size = new System.Drawing.Size(52, 13);
            this.vLabel10.TabIndex = 0;
            this.vLabel10.Text = "Shop ID :";
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.Location = new System.Drawing.Point(79, 7);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(49, 13);
            this.vLabel1.TabIndex = 2;
            this.vLabel1.Text = "Langue :";
            // 
            // vLabel6
            // 
            this.vLabel6.AutoSize = true;
            this.vLabel6.Location = new System.Drawing.Point(5, 127);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(301, 13);
            this.vLabel6.TabIndex = 10;
            this.vLabel6.Text = "Après importation des ventes, placer la commande dans l\'état :";
            // 
            // avComboBoxMapLang
            // 
            this.avComboBoxMapLang.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxMapLang.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxMapLang.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxMapLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxMapLang.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxMapLang.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxMapLang.FormattingEnabled = true;
            this.avComboBoxMapLang.Location = new System.Drawing.Point(82, 23);
            this.avComboBoxMapLang.Name = "avComboBoxMapLang";
            this.avComboBoxMapLang.Size = new System.Drawing.Size(94, 21);
            this.avComboBoxMapLang.TabIndex = 3;
            this.avComboBoxMapLang.Values = null;
            // 
            // vLabel5
            // 
            this.vLabel5.AutoSize = true;
            this.vLabel5.Location = new System.Drawing.Point(5, 47);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(227, 13);
            this.vLabel5.TabIndex = 6;
            this.vLabel5.Text = "Raison des ajustements de stock PrestaShop :";
            // 
            // avComboBoxMapCurrency
            // 
            this.avComboBoxMapCurrency.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxMapCurrency.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxMapCurrency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxMapCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxMapCurrency.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxMapCurrency.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxMapCurrency.FormattingEnabled = true;
            this.avComboBoxMapCurrency.Location = new System.Drawing.Point(182, 23);
            this.avComboBoxMapCurrency.Name = "avComboBoxMapCurrency";
            this.avComboBoxMapCurrency.Size = new System.Drawing.Size(110, 21);
            this.avComboBoxMapCurrency.TabIndex = 5;
            this.avComboBoxMapCurrency.Values = null;
            // 
            // vLabel4
            // 
            this.vLabel4.AutoSize = true;
            this.vLabel4.Location = new System.Drawing.Point(179, 7);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(82, 13);
            this.vLabel4.TabIndex = 4;
            this.vLabel4.Text = "Monnaie du site";
            // 
            // avComboBoxMapSMR
            // 
            this.avComboBoxMapSMR.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxMapSMR.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxMapSMR.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxMapSMR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxMapSMR.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxMapSMR.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxMapSMR.FormattingEnabled = true;
            this.avComboBoxMapSMR.Location = new System.Drawing.Point(8, 63);
            this.avComboBoxMapSMR.Name = "avComboBoxMapSMR";
            this.avComboBoxMapSMR.Size = new System.Drawing.Size(397, 21);
            this.avComboBoxMapSMR.TabIndex = 7;
            this.avComboBoxMapSMR.Values = null;
            // 
            // avComboBoxMapImportState
            // 
            this.avComboBoxMapImportState.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxMapImportState.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxMapImportState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxMapImportState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxMapImportState.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxMapImportState.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxMapImportState.FormattingEnabled = true;
            this.avComboBoxMapImportState.Location = new System.Drawing.Point(8, 143);
            this.avComboBoxMapImportState.Name = "avComboBoxMapImportState";
            this.avComboBoxMapImportState.Size = new System.Drawing.Size(397, 21);
            this.avComboBoxMapImportState.TabIndex = 11;
            this.avComboBoxMapImportState.Values = null;
            // 
            // vTabPage4
            // 
            this.vTabPage4.Controls.Add(this.blistViewRegls);
            this.vTabPage4.Controls.Add(this.vLabel15);
            this.vTabPage4.Controls.Add(this.blistViewTVA);
            this.vTabPage4.Controls.Add(this.vExplainations1);
            this.vTabPage4.Controls.Add(this.vLabel14);
            this.vTabPage4.Location = new System.Drawing.Point(4, 22);
            this.vTabPage4.Name = "vTabPage4";
            this.vTabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.vTabPage4.Size = new System.Drawing.Size(415, 448);
            this.vTabPage4.TabIndex = 4;
            this.vTabPage4.Text = "Règlements & Taxes";
            this.vTabPage4.UseVisualStyleBackColor = true;
            // 
            // blistViewRegls
            // 
            this.blistViewRegls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.blistViewRegls.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.blistViewRegls.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.blistViewRegls.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.blistViewRegls.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.blistViewRegls.ColorGrille = System.Drawing.Color.LightGray;
            this.blistViewRegls.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.blistViewRegls.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.blistViewRegls.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.blistViewRegls.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.blistViewRegls.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader3,
            this.bColumnHeader4});
            this.blistViewRegls.FenetrePop = false;
            this.blistViewRegls.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.blistViewRegls.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.blistViewRegls.HeaderCliquable = false;
            this.blistViewRegls.Location = new System.Drawing.Point(21, 64);
            this.blistViewRegls.MenuSauve = false;
            this.blistViewRegls.Metro = false;
            this.blistViewRegls.Name = "blistViewRegls";
            this.blistViewRegls.SaisieBox = true;
            this.blistViewRegls.SauveBrowseList = false;
            this.blistViewRegls.SauveColList = false;
            this.blistViewRegls.Size = new System.Drawing.Size(385, 268);
            this.blistViewRegls.TabIndex = 2;
            this.blistViewRegls.TailleHeader = 20;
            this.blistViewRegls.Tailleligne = 18;
            this.blistViewRegls.TailleSupHeader = 20;
            this.blistViewRegls.Text = "blistViewRegls";
            this.blistViewRegls.TreeColumn = null;
            this.blistViewRegls.ValideEdit += new Listes.BListView.PEdit(this.blistViewRegls_ValideEdit);
            // 
            // bColumnHeader3
            // 
            this.bColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader3.ColonneEdit = true;
            this.bColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader3.FormatChamp = RepCommon.ColumnCasing.Aucun;
            this.bColumnHeader3.IconPackImg = null;
            this.bColumnHeader3.ListView = this.blistViewRegls;
            this.bColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.Text = "Règlement PrestaShop";
            this.bColumnHeader3.Width = 160;
            // 
            // bColumnHeader4
            // 
            this.bColumnHeader4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader4.ColonneEdit = true;
            this.bColumnHeader4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader4.FormatChamp = RepCommon.ColumnCasing.TransformeEnMAJ;
            this.bColumnHeader4.IconPackImg = null;
            this.bColumnHeader4.ListView = this.blistViewRegls;
            this.bColumnHeader4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.Text = "Code Rensaren";
            this.bColumnHeader4.Width = 90;
            // 
            // vLabel15
            // 
            this.vLabel15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel15.AutoSize = true;
            this.vLabel15.Location = new System.Drawing.Point(3, 345);
            this.vLabel15.Name = "vLabel15";
            this.vLabel15.Size = new System.Drawing.Size(120, 13);
            this.vLabel15.TabIndex = 3;
            this.vLabel15.Text = "Equivalence des taxes :";
            // 
            // blistViewTVA
            // 
            this.blistViewTVA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.blistViewTVA.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.blistViewTVA.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.blistViewTVA.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.blistViewTVA.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.blistViewTVA.ColorGrille = System.Drawing.Color.LightGray;
            this.blistViewTVA.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.blistViewTVA.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.blistViewTVA.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.blistViewTVA.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.blistViewTVA.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1,
            this.bColumnHeader2});
            this.blistViewTVA.FenetrePop = false;
            this.blistViewTVA.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.blistViewTVA.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.blistViewTVA.HeaderCliquable = false;
            this.blistViewTVA.Location = new System.Drawing.Point(21, 361);
            this.blistViewTVA.MenuSauve = false;
            this.blistViewTVA.Metro = false;
            this.blistViewTVA.Name = "blistViewTVA";
            this.blistViewTVA.SaisieBox = true;
            this.blistViewTVA.SauveBrowseList = false;
            this.blistViewTVA.SauveColList = false;
            this.blistViewTVA.Size = new System.Drawing.Size(385, 81);
            this.blistViewTVA.TabIndex = 4;
            this.blistViewTVA.TailleHeader = 20;
            this.blistViewTVA.Tailleligne = 18;
            this.blistViewTVA.TailleSupHeader = 20;
            this.blistViewTVA.Text = "blistViewTVA";
            this.blistViewTVA.TreeColumn = null;
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.FormatChamp = RepCommon.ColumnCasing.Decimales;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.blistViewTVA;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "TVA sous Rensaren";
            this.bColumnHeader1.Width = 120;
            // 
            // bColumnHeader2
            // 
            this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader2.ColonneEdit = true;
            this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader2.FormatChamp = RepCommon.ColumnCasing.Decimales;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this.blistViewTVA;
            this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.Text = "Equivalence TVA sous PrestaShop";
            this.bColumnHeader2.Width = 190;
            // 
            // vExplainations1
            // 
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(18, 27);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(391, 34);
            this.vExplainations1.TabIndex = 1;
            this.vExplainations1.Text = "Les règlements PrestaShop des ventes importées ne correspondant à aucun règlement" +
    " Rensaren sont importés sous le règlement RG (règlements généraux)";
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel14
            // 
            this.vLabel14.AutoSize = true;
            this.vLabel14.Location = new System.Drawing.Point(6, 14);
            this.vLabel14.Name = "vLabel14";
            this.vLabel14.Size = new System.Drawing.Size(146, 13);
            this.vLabel14.TabIndex = 0;
            this.vLabel14.Text = "Equivalence des règlements :";
            // 
            // vTabPage5
            // 
            this.vTabPage5.Controls.Add(this.vGroupBoxDenominateur);
            this.vTabPage5.Controls.Add(this.groupBox2);
            this.vTabPage5.Controls.Add(this.vGroupBox1);
            this.vTabPage5.Location = new System.Drawing.Point(4, 22);
            this.vTabPage5.Name = "vTabPage5";
            this.vTabPage5.Size = new System.Drawing.Size(415, 448);
            this.vTabPage5.TabIndex = 5;
            this.vTabPage5.Text = "Options";
            // 
            // vGroupBoxDenominateur
            // 
            this.vGroupBoxDenominateur.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxDenominateur.Controls.Add(this.vCheckBoxConcatenateLevelsInName);
            this.vGroupBoxDenominateur.Controls.Add(this.vLabel20);
            this.vGroupBoxDenominateur.Controls.Add(this.vCheckBoxDMNiveau4);
            this.vGroupBoxDenominateur.Controls.Add(this.vCheckBoxDMNiveau3);
            this.vGroupBoxDenominateur.Controls.Add(this.vCheckBoxDMNiveau2);
            this.vGroupBoxDenominateur.Controls.Add(this.vCheckBoxDMNiveau1);
            this.vGroupBoxDenominateur.Location = new System.Drawing.Point(4, 333);
            this.vGroupBoxDenominateur.Name = "vGroupBoxDenominateur";
            this.vGroupBoxDenominateur.Size = new System.Drawing.Size(399, 112);
            this.vGroupBoxDenominateur.TabIndex = 13;
            this.vGroupBoxDenominateur.TabStop = false;
            this.vGroupBoxDenominateur.Text = "Identification des produits Prestashop";
            this.vGroupBoxDenominateur.Visible = false;
            // 
            // vLabel20
            // 
            this.vLabel20.AutoSize = true;
            this.vLabel20.Location = new System.Drawing.Point(8, 22);
            this.vLabel20.Name = "vLabel20";
            this.vLabel20.Size = new System.Drawing.Size(292, 13);
            this.vLabel20.TabIndex = 4;
            this.vLabel20.Text = "Le produit Prestashop est constitué du modèle Rensaren avec :";
            // 
            // vCheckBoxDMNiveau4
            // 
            this.vCheckBoxDMNiveau4.AutoSize = true;
            this.vCheckBoxDMNiveau4.ImageFromIconPack = null;
            this.vCheckBoxDMNiveau4.Location = new System.Drawing.Point(204, 67);
            this.vCheckBoxDMNiveau4.Name = "vCheckBoxDMNiveau4";
            this.vCheckBoxDMNiveau4.Size = new System.Drawing.Size(69, 17);
            this.vCheckBoxDMNiveau4.TabIndex = 3;
            this.vCheckBoxDMNiveau4.Text = "Niveau 4";
            this.vCheckBoxDMNiveau4.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxDMNiveau3
            // 
            this.vCheckBoxDMNiveau3.AutoSize = true;
            this.vCheckBoxDMNiveau3.ImageFromIconPack = null;
            this.vCheckBoxDMNiveau3.Location = new System.Drawing.Point(204, 44);
            this.vCheckBoxDMNiveau3.Name = "vCheckBoxDMNiveau3";
            this.vCheckBoxDMNiveau3.Size = new System.Drawing.Size(69, 17);
            this.vCheckBoxDMNiveau3.TabIndex = 2;
            this.vCheckBoxDMNiveau3.Text = "Niveau 3";
            this.vCheckBoxDMNiveau3.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxDMNiveau2
            // 
            this.vCheckBoxDMNiveau2.AutoSize = true;
            this.vCheckBoxDMNiveau2.ImageFromIconPack = null;
            this.vCheckBoxDMNiveau2.Location = new System.Drawing.Point(32, 67);
            this.vCheckBoxDMNiveau2.Name = "vCheckBoxDMNiveau2";
            this.vCheckBoxDMNiveau2.Size = new System.Drawing.Size(69, 17);
            this.vCheckBoxDMNiveau2.TabIndex = 1;
            this.vCheckBoxDMNiveau2.Text = "Niveau 2";
            this.vCheckBoxDMNiveau2.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxDMNiveau1
            // 
            this.vCheckBoxDMNiveau1.AutoSize = true;
            this.vCheckBoxDMNiveau1.ImageFromIconPack = null;
            this.vCheckBoxDMNiveau1.Location = new System.Drawing.Point(32, 44);
            this.vCheckBoxDMNiveau1.Name = "vCheckBoxDMNiveau1";
            this.vCheckBoxDMNiveau1.Size = new System.Drawing.Size(69, 17);
            this.vCheckBoxDMNiveau1.TabIndex = 0;
            this.vCheckBoxDMNiveau1.Text = "Niveau 1";
            this.vCheckBoxDMNiveau1.UseVisualStyleBackColor = false;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.comboBoxNiveau3);
            this.groupBox2.Controls.Add(this.comboBoxNiveau4);
            this.groupBox2.Controls.Add(this.comboBoxNiveau2);
            this.groupBox2.Controls.Add(this.comboBoxNiveau1);
            this.groupBox2.Controls.Add(this.labelNiveau4);
            this.groupBox2.Controls.Add(this.labelNiveau2);
            this.groupBox2.Controls.Add(this.labelNiveau3);
            this.groupBox2.Controls.Add(this.labelNiveau1);
            this.groupBox2.Controls.Add(this.vCheckBoxNivVirtuel);
            this.groupBox2.Location = new System.Drawing.Point(4, 14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(397, 150);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Déclinaisons";
            // 
            // comboBoxNiveau3
            // 
            this.comboBoxNiveau3.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.comboBoxNiveau3.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.comboBoxNiveau3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxNiveau3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNiveau3.DropDownWidth = 118;
            this.comboBoxNiveau3.Enumeration = "piu_iCatalog.PrestaShop.PrestaShopNiveauDetail";
            this.comboBoxNiveau3.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.comboBoxNiveau3.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.comboBoxNiveau3.FormattingEnabled = true;
            this.comboBoxNiveau3.Location = new System.Drawing.Point(18, 88);
            this.comboBoxNiveau3.Name = "comboBoxNiveau3";
            this.comboBoxNiveau3.Size = new System.Drawing.Size(164, 21);
            this.comboBoxNiveau3.TabIndex = 3;
            // 
            // comboBoxNiveau4
            // 
            this.comboBoxNiveau4.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.comboBoxNiveau4.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.comboBoxNiveau4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxNiveau4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNiveau4.DropDownWidth = 118;
            this.comboBoxNiveau4.Enumeration = "piu_iCatalog.PrestaShop.PrestaShopNiveauDetail";
            this.comboBoxNiveau4.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.comboBoxNiveau4.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.comboBoxNiveau4.FormattingEnabled = true;
            this.comboBoxNiveau4.Location = new System.Drawing.Point(204, 88);
            this.comboBoxNiveau4.Name = "comboBoxNiveau4";
            this.comboBoxNiveau4.Size = new System.Drawing.Size(164, 21);
            this.comboBoxNiveau4.TabIndex = 4;
            // 
            // comboBoxNiveau2
            // 
            this.comboBoxNiveau2.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.comboBoxNiveau2.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.comboBoxNiveau2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxNiveau2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNiveau2.DropDownWidth = 118;
            this.comboBoxNiveau2.Enumeration = "piu_iCatalog.PrestaShop.PrestaShopNiveauDetail";
            this.comboBoxNiveau2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.comboBoxNiveau2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.comboBoxNiveau2.FormattingEnabled = true;
            this.comboBoxNiveau2.Location = new System.Drawing.Point(204, 35);
            this.comboBoxNiveau2.Name = "comboBoxNiveau2";
            this.comboBoxNiveau2.Size = new System.Drawing.Size(164, 21);
            this.comboBoxNiveau2.TabIndex = 2;
            // 
            // comboBoxNiveau1
            // 
            this.comboBoxNiveau1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.comboBoxNiveau1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.comboBoxNiveau1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxNiveau1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNiveau1.DropDownWidth = 118;
            this.comboBoxNiveau1.Enumeration = "piu_iCatalog.PrestaShop.PrestaShopNiveauDetail";
            this.comboBoxNiveau1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.comboBoxNiveau1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.comboBoxNiveau1.FormattingEnabled = true;
            this.comboBoxNiveau1.Location = new System.Drawing.Point(18, 35);
            this.comboBoxNiveau1.Name = "comboBoxNiveau1";
            this.comboBoxNiveau1.Size = new System.Drawing.Size(164, 21);
            this.comboBoxNiveau1.TabIndex = 1;
            // 
            // labelNiveau4
            // 
            this.labelNiveau4.AutoSize = true;
            this.labelNiveau4.Location = new System.Drawing.Point(205, 72);
            this.labelNiveau4.Name = "labelNiveau4";
            this.labelNiveau4.Size = new System.Drawing.Size(50, 13);
            this.labelNiveau4.TabIndex = 8;
            this.labelNiveau4.Text = "Niveau 4";
            // 
            // labelNiveau2
            // 
            this.labelNiveau2.AutoSize = true;
            this.labelNiveau2.Location = new System.Drawing.Point(201, 19);
            this.labelNiveau2.Name = "labelNiveau2";
            this.labelNiveau2.Size = new System.Drawing.Size(50, 13);
            this.labelNiveau2.TabIndex = 4;
            this.labelNiveau2.Text = "Niveau 2";
            // 
            // labelNiveau3
            // 
            this.labelNiveau3.AutoSize = true;
            this.labelNiveau3.Location = new System.Drawing.Point(15, 72);
            this.labelNiveau3.Name = "labelNiveau3";
            this.labelNiveau3.Size = new System.Drawing.Size(50, 13);
            this.labelNiveau3.TabIndex = 6;
            this.labelNiveau3.Text = "Niveau 3";
            // 
            // labelNiveau1
            // 
            this.labelNiveau1.AutoSize = true;
            this.labelNiveau1.Location = new System.Drawing.Point(15, 19);
            this.labelNiveau1.Name = "labelNiveau1";
            this.labelNiveau1.Size = new System.Drawing.Size(50, 13);
            this.labelNiveau1.TabIndex = 2;
            this.labelNiveau1.Text = "Niveau 1";
            // 
            // vCheckBoxNivVirtuel
            // 
            this.vCheckBoxNivVirtuel.AutoSize = true;
            this.vCheckBoxNivVirtuel.ImageFromIconPack = null;
            this.vCheckBoxNivVirtuel.Location = new System.Drawing.Point(18, 120);
            this.vCheckBoxNivVirtuel.Name = "vCheckBoxNivVirtuel";
            this.vCheckBoxNivVirtuel.Size = new System.Drawing.Size(241, 17);
            this.vCheckBoxNivVirtuel.TabIndex = 0;
            this.vCheckBoxNivVirtuel.Text = "Jumeler les niveaux en un attribut PrestaShop";
            this.vCheckBoxNivVirtuel.UseVisualStyleBackColor = true;
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vCheckBoxDoNotSyncStock);
            this.vGroupBox1.Controls.Add(this.vCheckBoxExportInfo);
            this.vGroupBox1.Controls.Add(this.vCheckBoxDoNotSyncPrice);
            this.vGroupBox1.Controls.Add(this.vCheckBoxUseGENCODE);
            this.vGroupBox1.Controls.Add(this.vCheckBoxSoldesEtPromos);
            this.vGroupBox1.Controls.Add(this.vExplainations2);
            this.vGroupBox1.Controls.Add(this.vCheckBoxAutoStock);
            this.vGroupBox1.Controls.Add(this.vCheckBoxAutoActive);
            this.vGroupBox1.Controls.Add(this.vCheckBoxNoSales);
            this.vGroupBox1.Controls.Add(this.vCheckBoxSyncPA);
            this.vGroupBox1.Location = new System.Drawing.Point(4, 170);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(399, 157);
            this.vGroupBox1.TabIndex = 12;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Options";
            // 
            // vCheckBoxDoNotSyncStock
            // 
            this.vCheckBoxDoNotSyncStock.AutoSize = true;
            this.vCheckBoxDoNotSyncStock.ImageFromIconPack = null;
            this.vCheckBoxDoNotSyncStock.Location = new System.Drawing.Point(6, 134);
            this.vCheckBoxDoNotSyncStock.Name = "vCheckBoxDoNotSyncStock";
            this.vCheckBoxDoNotSyncStock.Size = new System.Drawing.Size(162, 17);
            this.vCheckBoxDoNotSyncStock.TabIndex = 30;
            this.vCheckBoxDoNotSyncStock.Text = "Ne pas synchroniser le stock";
            this.vToolTip.SetToolTip(this.vCheckBoxDoNotSyncStock, "Lors des exportations, laissez PrestaShop gérer le stock des produits");
            this.vCheckBoxDoNotSyncStock.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxExportInfo
            // 
            this.vCheckBoxExportInfo.AutoSize = true;
            this.vCheckBoxExportInfo.ImageFromIconPack = null;
            this.vCheckBoxExportInfo.Location = new System.Drawing.Point(247, 111);
            this.vCheckBoxExportInfo.Name = "vCheckBoxExportInfo";
            this.vCheckBoxExportInfo.Size = new System.Drawing.Size(130, 17);
            this.vCheckBoxExportInfo.TabIndex = 29;
            this.vCheckBoxExportInfo.Text = "Informations étendues";
            this.vToolTip.SetToolTip(this.vCheckBoxExportInfo, "Cocher cette case demande au pont d\'exporter des informations supplémentaires (sa" +
        "ison, collection, rfs) dans des catégories cachées par défaut aux internautes.");
            this.vCheckBoxExportInfo.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxDoNotSyncPrice
            // 
            this.vCheckBoxDoNotSyncPrice.AutoSize = true;
            this.vCheckBoxDoNotSyncPrice.ImageFromIconPack = null;
            this.vCheckBoxDoNotSyncPrice.Location = new System.Drawing.Point(6, 111);
            this.vCheckBoxDoNotSyncPrice.Name = "vCheckBoxDoNotSyncPrice";
            this.vCheckBoxDoNotSyncPrice.Size = new System.Drawing.Size(202, 17);
            this.vCheckBoxDoNotSyncPrice.TabIndex = 13;
            this.vCheckBoxDoNotSyncPrice.Text = "Ne pas synchroniser les prix de vente";
            this.vToolTip.SetToolTip(this.vCheckBoxDoNotSyncPrice, "Lors des exportations, laissez PrestaShop gérer le prix.");
            this.vCheckBoxDoNotSyncPrice.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxUseGENCODE
            // 
            this.vCheckBoxUseGENCODE.AutoSize = true;
            this.vCheckBoxUseGENCODE.ImageFromIconPack = null;
            this.vCheckBoxUseGENCODE.Location = new System.Drawing.Point(6, 88);
            this.vCheckBoxUseGENCODE.Name = "vCheckBoxUseGENCODE";
            this.vCheckBoxUseGENCODE.Size = new System.Drawing.Size(228, 17);
            this.vCheckBoxUseGENCODE.TabIndex = 12;
            this.vCheckBoxUseGENCODE.Text = "Utiliser le GENCOD pour la synchronisation";
            this.vToolTip.SetToolTip(this.vCheckBoxUseGENCODE, "Lors de l\'exportation des prix, si le produit n\'est pas trouvé sur le site PrestaS" +
        "hop en utilisant le code barre Rensaren, essayer de tenter la recherche avec le G" +
        "ENCOD");
            this.vCheckBoxUseGENCODE.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxSoldesEtPromos
            // 
            this.vCheckBoxSoldesEtPromos.AutoSize = true;
            this.vCheckBoxSoldesEtPromos.ImageFromIconPack = null;
            this.vCheckBoxSoldesEtPromos.Location = new System.Drawing.Point(186, 65);
            this.vCheckBoxSoldesEtPromos.Name = "vCheckBoxSoldesEtPromos";
            this.vCheckBoxSoldesEtPromos.Size = new System.Drawing.Size(180, 17);
            this.vCheckBoxSoldesEtPromos.TabIndex = 11;
            this.vCheckBoxSoldesEtPromos.Text = "Exporter les soldes et promotions";
            this.vCheckBoxSoldesEtPromos.UseVisualStyleBackColor = false;
            // 
            // vExplainations2
            // 
            this.vExplainations2.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations2.ColorFix = true;
            this.vExplainations2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations2.Image = null;
            this.vExplainations2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations2.Location = new System.Drawing.Point(203, 240);
            this.vExplainations2.Name = "vExplainations2";
            this.vExplainations2.Size = new System.Drawing.Size(127, 17);
            this.vExplainations2.TabIndex = 10;
            this.vExplainations2.Text = "!! Déconseillé !!";
            this.vExplainations2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vCheckBoxAutoStock
            // 
            this.vCheckBoxAutoStock.AutoSize = true;
            this.vCheckBoxAutoStock.ImageFromIconPack = null;
            this.vCheckBoxAutoStock.Location = new System.Drawing.Point(186, 42);
            this.vCheckBoxAutoStock.Name = "vCheckBoxAutoStock";
            this.vCheckBoxAutoStock.Size = new System.Drawing.Size(191, 17);
            this.vCheckBoxAutoStock.TabIndex = 9;
            this.vCheckBoxAutoStock.Text = "Activation automatique selon stock";
            this.vToolTip.SetToolTip(this.vCheckBoxAutoStock, "Active ou désactive automatique les produits en fonction de leur stock");
            this.vCheckBoxAutoStock.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxAutoActive
            // 
            this.vCheckBoxAutoActive.AutoSize = true;
            this.vCheckBoxAutoActive.ImageFromIconPack = null;
            this.vCheckBoxAutoActive.Location = new System.Drawing.Point(6, 42);
            this.vCheckBoxAutoActive.Name = "vCheckBoxAutoActive";
            this.vCheckBoxAutoActive.Size = new System.Drawing.Size(151, 17);
            this.vCheckBoxAutoActive.TabIndex = 8;
            this.vCheckBoxAutoActive.Text = "Activer les produits publiés";
            this.vCheckBoxAutoActive.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxNoSales
            // 
            this.vCheckBoxNoSales.AutoSize = true;
            this.vCheckBoxNoSales.ImageFromIconPack = null;
            this.vCheckBoxNoSales.Location = new System.Drawing.Point(6, 19);
            this.vCheckBoxNoSales.Name = "vCheckBoxNoSales";
            this.vCheckBoxNoSales.Size = new System.Drawing.Size(259, 17);
            this.vCheckBoxNoSales.TabIndex = 0;
            this.vCheckBoxNoSales.Text = "Ne pas vendre sur PrestaShop (catalogue simple)";
            this.vCheckBoxNoSales.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxSyncPA
            // 
            this.vCheckBoxSyncPA.AutoSize = true;
            this.vCheckBoxSyncPA.ImageFromIconPack = null;
            this.vCheckBoxSyncPA.Location = new System.Drawing.Point(6, 65);
            this.vCheckBoxSyncPA.Name = "vCheckBoxSyncPA";
            this.vCheckBoxSyncPA.Size = new System.Drawing.Size(113, 17);
            this.vCheckBoxSyncPA.TabIndex = 6;
            this.vCheckBoxSyncPA.Text = "Exporter les PAHT";
            this.vCheckBoxSyncPA.UseVisualStyleBackColor = false;
            // 
            // vTextBoxNomSite
            // 
            this.vTextBoxNomSite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBoxNomSite.Champs = "libelle";
            this.vTextBoxNomSite.FileSchema = this.TableSchema;
            this.vTextBoxNomSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vTextBoxNomSite.ForceColor = false;
            this.vTextBoxNomSite.Location = new System.Drawing.Point(6, 36);
            this.vTextBoxNomSite.Name = "vTextBoxNomSite";
            this.vTextBoxNomSite.Size = new System.Drawing.Size(419, 20);
            this.vTextBoxNomSite.SupportTransparency = false;
            this.vTextBoxNomSite.TabIndex = 1;
            this.vTextBoxNomSite.TextInterieur = "";
            // 
            // vLabelNomSite
            // 
            this.vLabelNomSite.AutoSize = true;
            this.vLabelNomSite.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelNomSite.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelNomSite.Location = new System.Drawing.Point(3, 20);
            this.vLabelNomSite.Name = "vLabelNomSite";
            this.vLabelNomSite.Size = new System.Drawing.Size(98, 13);
            this.vLabelNomSite.TabIndex = 0;
            this.vLabelNomSite.Text = "Nom interne du &site";
            // 
            // vCheckBoxConcatenateLevelsInName
            // 
            this.vCheckBoxConcatenateLevelsInName.AutoSize = true;
            this.vCheckBoxConcatenateLevelsInName.ImageFromIconPack = null;
            this.vCheckBoxConcatenateLevelsInName.Location = new System.Drawing.Point(11, 89);
            this.vCheckBoxConcatenateLevelsInName.Name = "vCheckBoxConcatenateLevelsInName";
            this.vCheckBoxConcatenateLevelsInName.Size = new System.Drawing.Size(379, 17);
            this.vCheckBoxConcatenateLevelsInName.TabIndex = 5;
            this.vCheckBoxConcatenateLevelsInName.Text = "Concaténer le nom des niveaux constituants au nom du produit Prestashop";
            this.vCheckBoxConcatenateLevelsInName.UseVisualStyleBackColor = false;
            // 
            // WebsitePrestaShop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vGroupBoxWebsite);
            this.IdTable = "no_si_site";
            this.Name = "WebsitePrestaShop";
            this.Size = new System.Drawing.Size(432, 550);
            this.SqlSelect = resources.GetString("$this.SqlSelect");
            this.vGroupBoxWebsite.ResumeLayout(false);
            this.vGroupBoxWebsite.PerformLayout();
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.vPanelInfos.ResumeLayout(false);
            this.vPanelInfos.PerformLayout();
            this.vTabPage2.ResumeLayout(false);
            this.vTabPage2.PerformLayout();
            this.vGroupBox3.ResumeLayout(false);
            this.vGroupBoxClassif.ResumeLayout(false);
            this.vGroupBoxClassif.PerformLayout();
            this.vTabPage3.ResumeLayout(false);
            this.vTabPage3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.vTabPage4.ResumeLayout(false);
            this.vTabPage4.PerformLayout();
            this.vTabPage5.ResumeLayout(false);
            this.vGroupBoxDenominateur.ResumeLayout(false);
            this.vGroupBoxDenominateur.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
