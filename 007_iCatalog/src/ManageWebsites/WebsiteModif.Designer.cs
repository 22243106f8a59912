using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using TemplateRecord;
using VegaControl;
using VegaControl.Templates;

namespace iCatalog.ManageWebsites
{
	public partial class WebsiteModif : RecordSQLObject
	{
		/// <summary>
		/// Designer layout for the site form; bound to table si_site keyed by no_si_site.
		/// </summary>
		private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebsiteModif));
			this.vGroupBoxWebsite = new VegaControl.VGroupBox();
			this.vButtonResend = new VegaControl.VButton();
			this.vTextBoxNomSite = new LienSGBDM.UIs.SchemaTextBox();
			this.vLabelNomSite = new VegaControl.VLabel();
			this.vSyncMenu = new VegaControl.VContextMenu();
			this.vMenuItemSyncAll = new VegaControl.VMenuItem();
			this.vMenuItemSep1 = new VegaControl.VMenuItem();
			this.vMenuItemSyncArts = new VegaControl.VMenuItem();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.vTabPageConversion = new VegaControl.VTabPage();
			this.vButtonControl = new VegaControl.VButton();
			this.buttonConvertToPrestaShop = new VegaControl.VButton();
			this.avRechFilePrestaShopId = new AvTextBox.AvRechFile();
			this.label1 = new VegaControl.VLabel();
			this.vTabPage2 = new VegaControl.VTabPage();
			this.vPanelMails = new VegaControl.VPanel();
			this.vButtonRestore = new VegaControl.VButton();
			this.vCheckBoxUseMsg = new VegaControl.VCheckBox();
			this.vTextBoxBCC = new VegaControl.VTextBox();
			this.vLabel13 = new VegaControl.VLabel();
			this.vButtonApercu = new VegaControl.VButton();
			this.vLabelType = new VegaControl.VLabel();
			this.vLabelContent = new VegaControl.VLabel();
			this.vTextBoxCorps = new VegaControl.VTextBox();
			this.vButtonHelp = new VegaControl.VButton();
			this.vTextBoxSujet = new VegaControl.VTextBox();
			this.vLabelSujet = new VegaControl.VLabel();
			this.avComboBoxEnumTypeMail = new VegaControl.AvComboBoxEnum();
			this.vTabPagePaiement = new VegaControl.VTabPage();
			this.vExplainations1 = new VegaControl.Templates.VExplainations();
			this.vCheckBoxAvoir = new VegaControl.VCheckBox();
			this.vTabControlPaiements = new VegaControl.VTabControl();
			this.vTabPageRESA = new VegaControl.VTabPage();
			this.vCheckBoxUseRESA = new VegaControl.VCheckBox();
			this.vGroupBoxRESA = new VegaControl.VGroupBox();
			this.vNumericUpDown1 = new VegaControl.VNumericUpDown();
			this.vLabel48 = new VegaControl.VLabel();
			this.vLabel49 = new VegaControl.VLabel();
			this.vNumericUpDownRESAValid = new VegaControl.VNumericUpDown();
			this.vLabel50 = new VegaControl.VLabel();
			this.vTabPageCMCIC = new VegaControl.VTabPage();
			this.vCheckBoxUseCMCIC = new VegaControl.VCheckBox();
			this.vGroupBoxCMCIC = new VegaControl.VGroupBox();
			this.vLabel29 = new VegaControl.VLabel();
			this.vLabel30 = new VegaControl.VLabel();
			this.vLabel31 = new VegaControl.VLabel();
			this.vLabel32 = new VegaControl.VLabel();
			this.vCheckBoxCMCIC_TESTMODE = new VegaControl.VCheckBox();
			this.vTextBoxCMCIC_MERCHANT_ID = new VegaControl.VTextBox();
			this.vTextBoxCMCIC_PK = new VegaControl.VTextBox();
			this.vTextBoxCMCIC_PAYS = new VegaControl.VTextBox();
			this.vTextBoxCMCIC_DEVISE = new VegaControl.VTextBox();
			this.vTextBoxCMCIC_MERCHANT_TPE = new VegaControl.VTextBox();
			this.vCBEnum_CMCIC_Provider = new VegaControl.AvComboBoxEnum();
			this.vLabel26 = new VegaControl.VLabel();
			this.vLabel33 = new VegaControl.VLabel();
			this.vExplainations3 = new VegaControl.Templates.VExplainations();
			this.vNumericUpDownOrdreCMCIC = new VegaControl.VNumericUpDown();
			this.vCMCICURLRetour = new VegaControl.VTextBox();
			this.vLabel38 = new VegaControl.VLabel();
			this.vTextBoxCMCIC_TYPEREG = new VegaControl.VTextBox();
			this.vLabel43 = new VegaControl.VLabel();
			this.vTabPageCYBERPLUS = new VegaControl.VTabPage();
			this.vCheckBoxCYBERPLUS = new VegaControl.VCheckBox();
			this.vGroupBoxCYBERPLUS = new VegaControl.VGroupBox();
			this.vLabel25 = new VegaControl.VLabel();
			this.vLabel27 = new VegaControl.VLabel();
			this.vLabel28 = new VegaControl.VLabel();
			this.vCheckBoxCYBERPLUS_TESTMODE = new VegaControl.VCheckBox();
			this.vTextBoxCYBERPLUS_MERCHANT_ID = new VegaControl.VTextBox();
			this.vTextBoxCYBERPLUS_PK = new VegaControl.VTextBox();
			this.vNumericUpDownOrdreCYBPLUS = new VegaControl.VNumericUpDown();
			this.vTextBoxCYBERPLUS_DEVISE = new VegaControl.VTextBox();
			this.vLabel37 = new VegaControl.VLabel();
			this.vExplainations4 = new VegaControl.Templates.VExplainations();
			this.vCYBPLUSURLRetour = new VegaControl.VTextBox();
			this.vTextBoxCYBPLUS_TYPEREG = new VegaControl.VTextBox();
			this.vLabel44 = new VegaControl.VLabel();
			this.vTabPagePAYBOX = new VegaControl.VTabPage();
			this.vCheckBoxPAYBOX = new VegaControl.VCheckBox();
			this.vGroupBoxPAYBOX = new VegaControl.VGroupBox();
			this.vLabel21 = new VegaControl.VLabel();
			this.vLabel22 = new VegaControl.VLabel();
			this.vLabel23 = new VegaControl.VLabel();
			this.vLabel24 = new VegaControl.VLabel();
			this.vCheckBoxPAYBOX_TESTMODE = new VegaControl.VCheckBox();
			this.vTextBoxPAYBOX_SITE = new VegaControl.VTextBox();
			this.vTextBoxPAYBOX_RANG = new VegaControl.VTextBox();
			this.vTextBoxPAYBOX_IDENTIFIANT = new VegaControl.VTextBox();
			this.vNumericUpDownOrdrePAYBOX = new VegaControl.VNumericUpDown();
			this.vTextBoxPAYBOX_DEVISE = new VegaControl.VTextBox();
			this.vLabel20 = new VegaControl.VLabel();
			this.vTextBoxPAYBOX_TYPEREG = new VegaControl.VTextBox();
			this.vLabel45 = new VegaControl.VLabel();
			this.vLabel51 = new VegaControl.VLabel();
			this.vTextBoxPAYBOX_HMAC = new VegaControl.VTextBox();
			this.vTabPageSIPS = new VegaControl.VTabPage();
			this.vExplainations2 = new VegaControl.Templates.VExplainations();
			this.vCheckBoxSIPSUse = new VegaControl.VCheckBox();
			this.vGroupBoxSIPS = new VegaControl.VGroupBox();
			this.vLabel5 = new VegaControl.VLabel();
			this.vLabel6 = new VegaControl.VLabel();
			this.vLabel7 = new VegaControl.VLabel();
			this.vLabel8 = new VegaControl.VLabel();
			this.vLabel9 = new VegaControl.VLabel();
			this.vLabel10 = new VegaControl.VLabel();
			this.vButtonSIPSKey = new VegaControl.VButton();
			this.vTextBoxSIPSMerchant = new VegaControl.VTextBox();
			this.vTextBoxSIPSCurrency = new VegaControl.VTextBox();
			this.vTextBoxSIPSCountry = new VegaControl.VTextBox();
			this.vNumericUpDownSIPSCaptureDays = new VegaControl.VNumericUpDown();
			this.vNumericUpDownOrdreSIPS = new VegaControl.VNumericUpDown();
			this.avComboBoxEnumSIPSKit = new VegaControl.AvComboBoxEnum();
			this.vLabel19 = new VegaControl.VLabel();
			this.vTextBoxSIPS_TYPEREG = new VegaControl.VTextBox();
			this.vLabel46 = new VegaControl.VLabel();
			this.vTabPagePayPaypal = new VegaControl.VTabPage();
			this.vGroupBoxPayPal = new VegaControl.VGroupBox();
			this.vCheckBox_PAYPAL_DEVISE = new VegaControl.VTextBox();
			this.vLabel34 = new VegaControl.VLabel();
			this.vCheckBox_PAYPAL_MAIL = new VegaControl.VTextBox();
			this.vLabel35 = new VegaControl.VLabel();
			this.vNumericUpDownOrdrePAYPAL = new VegaControl.VNumericUpDown();
			this.vCheckBox_PAYPAL_TESTMODE = new VegaControl.VCheckBox();
			this.vLabel18 = new VegaControl.VLabel();
			this.vTextBoxPAYPAL_TYPEREG = new VegaControl.VTextBox();
			this.vLabel47 = new VegaControl.VLabel();
			this.vCheckBoxUsePAYPAL = new VegaControl.VCheckBox();
			this.vTabPagePayCheckSwift = new VegaControl.VTabPage();
			this.vCheckBoxVirementUse = new VegaControl.VCheckBox();
			this.vGroupBoxVirement = new VegaControl.VGroupBox();
			this.vLabel36 = new VegaControl.VLabel();
			this.vTextBoxVIRCompte = new VegaControl.VTextBox();
			this.vNumericUpDownOrdreVIR = new VegaControl.VNumericUpDown();
			this.vLabel16 = new VegaControl.VLabel();
			this.vGroupBoxCheque = new VegaControl.VGroupBox();
			this.vTextBoxCHQAdresse = new VegaControl.VTextBox();
			this.vTextBoxCHQOrdre = new VegaControl.VTextBox();
			this.vLabel17 = new VegaControl.VLabel();
			this.vLabel15 = new VegaControl.VLabel();
			this.vNumericUpDownOrdreCHQ = new VegaControl.VNumericUpDown();
			this.vLabel14 = new VegaControl.VLabel();
			this.vCheckBoxChequeUse = new VegaControl.VCheckBox();
			this.vTabPage3 = new VegaControl.VTabPage();
			this.vCheckBoxSMS = new VegaControl.VCheckBox();
			this.vTextBoxGA = new VegaControl.VTextBox();
			this.vLabel42 = new VegaControl.VLabel();
			this.vCheckBoxDNHResa = new VegaControl.VCheckBox();
			this.vNumericUpDownNewP = new VegaControl.VNumericUpDown();
			this.vLabel4 = new VegaControl.VLabel();
			this.vCheckBoxMails = new VegaControl.VCheckBox();
			this.vCheckBoxPostMod = new VegaControl.VCheckBox();
			this.vCheckBoxGiveAdvice = new VegaControl.VCheckBox();
			this.vNumericUpDownCaisse = new VegaControl.VNumericUpDown();
			this.vLabel3 = new VegaControl.VLabel();
			this.vGroupBox1 = new VegaControl.VGroupBox();
			this.diaporamaSansPhoto = new SqlPhotosCollection.Diaporama();
			this.vCheckBoxStockDiffere = new VegaControl.VCheckBox();
			this.vCheckBoxPreparateur = new VegaControl.VCheckBox();
			this.vCheckBoxClosed = new VegaControl.VCheckBox();
			this.vTabPage1 = new VegaControl.VTabPage();
			this.vPanelInfos = new VegaControl.VPanel();
			this.vTextBoxDesc = new VegaControl.VTextBox();
			this.vTextBoxKeywords = new VegaControl.VTextBox();
			this.vLabelDesc = new VegaControl.VLabel();
			this.vLabelKeywords = new VegaControl.VLabel();
			this.avComboBoxEnumCodeIso = new VegaControl.AvComboBoxEnum();
			this.vLabelCodeISO = new VegaControl.VLabel();
			this.vLabelMethod = new VegaControl.VLabel();
			this.vComboBoxPresentationStock = new VegaControl.VComboBox();
			this.avRechFileMagRef = new AvTextBox.AvRechFile();
			this.avRechFileVendeur = new AvTextBox.AvRechFile();
			this.vLabelMagRef = new VegaControl.VLabel();
			this.vLabelDomainName = new VegaControl.VLabel();
			this.vTextBoxDomainName = new VegaControl.VTextBox();
			this.vLabelVendeur = new VegaControl.VLabel();
			this.avRechFileTemplate = new AvTextBox.AvRechFile();
			this.vLabelTemplate = new VegaControl.VLabel();
			this.avRechFileTCarte = new AvTextBox.AvRechFile();
			this.vLabel2 = new VegaControl.VLabel();
			this.avRechFileProfil = new AvTextBox.AvRechFile();
			this.vLabel1 = new VegaControl.VLabel();
			this.vButtonKey = new VegaControl.VButton();
			this.vLabel11 = new VegaControl.VLabel();
			this.schemaTextBoxTitreSite = new LienSGBDM.UIs.SchemaTextBox();
			this.schemaTextBoxContactEmail = new LienSGBDM.UIs.SchemaTextBox();
			this.vLabel12 = new VegaControl.VLabel();
			this.vTabControl1 = new VegaControl.VTabControl();
			this.vGroupBoxWebsite.SuspendLayout();
			this.vTabPageConversion.SuspendLayout();
			this.vTabPage2.SuspendLayout();
			this.vPanelMails.SuspendLayout();
			this.vTabPagePaiement.SuspendLayout();
			this.vTabControlPaiements.SuspendLayout();
			this.vTabPageRESA.SuspendLayout();
			this.vGroupBoxRESA.SuspendLayout();
			this.vTabPageCMCIC.SuspendLayout();
			this.vGroupBoxCMCIC.SuspendLayout();
			this.vTabPageCYBERPLUS.SuspendLayout();
			this.vGroupBoxCYBERPLUS.SuspendLayout();
			this.vTabPagePAYBOX.SuspendLayout();
			this.vGroupBoxPAYBOX.SuspendLayout();
			this.vTabPageSIPS.SuspendLayout();
			this.vGroupBoxSIPS.SuspendLayout();
			this.vTabPagePayPaypal.SuspendLayout();
			this.vGroupBoxPayPal.SuspendLayout();
			this.vTabPagePayCheckSwift.SuspendLayout();
			this.vGroupBoxVirement.SuspendLayout();
			this.vGroupBoxCheque.SuspendLayout();
			this.vTabPage3.SuspendLayout();
			this.vGroupBox1.SuspendLayout();
			this.vTabPage1.SuspendLayout();
			this.vPanelInfos.SuspendLayout();
			this.vTabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// $this
			// 
			this.TableSchema.Table = "si_site";
			// 
			// vGroupBoxWebsite
			// 
			this.vGroupBoxWebsite.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxWebsite.Controls.Add(this.vButtonResend);
			this.vGroupBoxWebsite.Controls.Add(this.vTabControl1);
			this.vGroupBoxWebsite.Controls.Add(this.vTextBoxNomSite);
			this.vGroupBoxWebsite.Controls.Add(this.vLabelNomSite);
			this.vGroupBoxWebsite.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vGroupBoxWebsite.Location = new System.Drawing.Point(0, 0);
			this.vGroupBoxWebsite.Name = "vGroupBoxWebsite";
			this.vGroupBoxWebsite.Size = new System.Drawing.Size(432, 483);
			this.vGroupBoxWebsite.TabIndex = 0;
			this.vGroupBoxWebsite.TabStop = false;
			this.vGroupBoxWebsite.Text = "Informations du site Internet";
			// 
			// vButtonResend
			// 
			this.vButtonResend.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.vButtonResend.Enabled = false;
			this.vButtonResend.IconSize = 16;
			this.vButtonResend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonResend.ImageFromIconPack = "propa_in";
			this.vButtonResend.Location = new System.Drawing.Point(283, 34);
			this.vButtonResend.MultiLineLabel = true;
			this.vButtonResend.Name = "vButtonResend";
			this.vButtonResend.Size = new System.Drawing.Size(143, 24);
			this.vButtonResend.TabIndex = 3;
			this.vButtonResend.Text = "Resynchroniser le site";
			this.vToolTip.SetToolTip(this.vButtonResend, "Renvoi toutes les données sur le site internet");
			this.vButtonResend.UseVisualStyleBackColor = true;
			this.vButtonResend.Click += new System.EventHandler(this.vButtonResend_Click);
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
			this.vTextBoxNomSite.Size = new System.Drawing.Size(271, 20);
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
			// vSyncMenu
			// 
			this.vSyncMenu.ColorBar = System.Drawing.SystemColors.Highlight;
			this.vSyncMenu.IconMenu = null;
			this.vSyncMenu.MenuItems.AddRange(new VegaControl.VMenuItem[] {
            this.vMenuItemSyncAll,
            this.vMenuItemSep1,
            this.vMenuItemSyncArts});
			// 
			// vMenuItemSyncAll
			// 
			this.vMenuItemSyncAll.Image = null;
			this.vMenuItemSyncAll.ImageFromIconPack = null;
			this.vMenuItemSyncAll.Index = 0;
			this.vMenuItemSyncAll.OwnerDraw = true;
			this.vMenuItemSyncAll.Text = "Resynchronisation globale";
			this.vMenuItemSyncAll.Click += new System.EventHandler(this.vMenuItemSyncAll_Click);
			// 
			// vMenuItemSep1
			// 
			this.vMenuItemSep1.Image = null;
			this.vMenuItemSep1.ImageFromIconPack = null;
			this.vMenuItemSep1.Index = 1;
			this.vMenuItemSep1.OwnerDraw = true;
			this.vMenuItemSep1.Text = "-";
			// 
			// vMenuItemSyncArts
			// 
			this.vMenuItemSyncArts.Image = null;
			this.vMenuItemSyncArts.ImageFromIconPack = null;
			this.vMenuItemSyncArts.Index = 2;
			this.vMenuItemSyncArts.OwnerDraw = true;
			this.vMenuItemSyncArts.Text = "Les données uniquement";
			this.vMenuItemSyncArts.Click += new System.EventHandler(this.vMenuItemSyncArts_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "*.zip";
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.Filter = "Archive de redirection|*.zip";
			this.openFileDialog1.RestoreDirectory = true;
			this.openFileDialog1.Title = "Choisir une archive de conversion";
			// 
			// vTabPageConversion
			// 
			this.vTabPageConversion.Controls.Add(this.vButtonControl);
			this.vTabPageConversion.Controls.Add(this.buttonConvertToPrestaShop);
			this.vTabPageConversion.Controls.Add(this.avRechFilePrestaShopId);
			this.vTabPageConversion.Controls.Add(this.label1);
			this.vTabPageConversion.Location = new System.Drawing.Point(4, 22);
			this.vTabPageConversion.Name = "vTabPageConversion";
			this.vTabPageConversion.Size = new System.Drawing.Size(415, 381);
			this.vTabPageConversion.TabIndex = 5;
			this.vTabPageConversion.Text = "Conversion > Prestashop";
			// 
			// vButtonControl
			// 
			this.vButtonControl.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.vButtonControl.IconSize = 32;
			this.vButtonControl.ImageFromIconPack = null;
			this.vButtonControl.Location = new System.Drawing.Point(20, 68);
			this.vButtonControl.MultiLineLabel = true;
			this.vButtonControl.Name = "vButtonControl";
			this.vButtonControl.Size = new System.Drawing.Size(106, 41);
			this.vButtonControl.TabIndex = 3;
			this.vButtonControl.Text = "Audit des redirections";
			this.vToolTip.SetToolTip(this.vButtonControl, "Utilisez cet utilitaire pour réaliser un audit de vos redirections");
			this.vButtonControl.UseVisualStyleBackColor = true;
			this.vButtonControl.Click += new System.EventHandler(this.vButtonControl_Click);
			// 
			// buttonConvertToPrestaShop
			// 
			this.buttonConvertToPrestaShop.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.buttonConvertToPrestaShop.IconSize = 32;
			this.buttonConvertToPrestaShop.ImageFromIconPack = null;
			this.buttonConvertToPrestaShop.Location = new System.Drawing.Point(286, 67);
			this.buttonConvertToPrestaShop.MultiLineLabel = true;
			this.buttonConvertToPrestaShop.Name = "buttonConvertToPrestaShop";
			this.buttonConvertToPrestaShop.Size = new System.Drawing.Size(106, 41);
			this.buttonConvertToPrestaShop.TabIndex = 2;
			this.buttonConvertToPrestaShop.Text = "Conversion";
			this.buttonConvertToPrestaShop.UseVisualStyleBackColor = true;
			this.buttonConvertToPrestaShop.Click += new System.EventHandler(this.buttonConvertToPrestaShop_Click);
			// 
			// avRechFilePrestaShopId
			// 
			this.avRechFilePrestaShopId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.avRechFilePrestaShopId.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFilePrestaShopId.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFilePrestaShopId.IgnoreRef = "";
			this.avRechFilePrestaShopId.Location = new System.Drawing.Point(20, 41);
			this.avRechFilePrestaShopId.MaxLength = 0;
			this.avRechFilePrestaShopId.Name = "avRechFilePrestaShopId";
			this.avRechFilePrestaShopId.Size = new System.Drawing.Size(372, 21);
			this.avRechFilePrestaShopId.TabIndex = 1;
			this.avRechFilePrestaShopId.TableToUse = AvTextBox.AvRechFile.table.WSite;
			this.avRechFilePrestaShopId.DataValidated += new System.EventHandler(this.avRechFilePrestaShopId_AvValidated);
			this.avRechFilePrestaShopId.AvValidated += new System.EventHandler(this.avRechFilePrestaShopId_AvValidated);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(17, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(375, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "Le site Prestashop VERS lequel convertir :";
			// 
			// vTabPage2
			// 
			this.vTabPage2.Controls.Add(this.vPanelMails);
			this.vTabPage2.Location = new System.Drawing.Point(4, 22);
			this.vTabPage2.Name = "vTabPage2";
			this.vTabPage2.Size = new System.Drawing.Size(415, 381);
			this.vTabPage2.TabIndex = 1;
			this.vTabPage2.Text = "Messages";
			// 
			// vPanelMails
			// 
			this.vPanelMails.BackColor = System.Drawing.SystemColors.Control;
			this.vPanelMails.Controls.Add(this.vButtonRestore);
			this.vPanelMails.Controls.Add(this.vCheckBoxUseMsg);
			this.vPanelMails.Controls.Add(this.vTextBoxBCC);
			this.vPanelMails.Controls.Add(this.vLabel13);
			this.vPanelMails.Controls.Add(this.vButtonApercu);
			this.vPanelMails.Controls.Add(this.vLabelType);
			this.vPanelMails.Controls.Add(this.vLabelContent);
			this.vPanelMails.Controls.Add(this.vTextBoxCorps);
			this.vPanelMails.Controls.Add(this.vButtonHelp);
			this.vPanelMails.Controls.Add(this.vTextBoxSujet);
			this.vPanelMails.Controls.Add(this.vLabelSujet);
			this.vPanelMails.Controls.Add(this.avComboBoxEnumTypeMail);
			this.vPanelMails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vPanelMails.Location = new System.Drawing.Point(0, 0);
			this.vPanelMails.Name = "vPanelMails";
			this.vPanelMails.Size = new System.Drawing.Size(415, 381);
			this.vPanelMails.TabIndex = 0;
			// 
			// vButtonRestore
			// 
			this.vButtonRestore.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.vButtonRestore.IconSize = 32;
			this.vButtonRestore.ImageFromIconPack = null;
			this.vButtonRestore.Location = new System.Drawing.Point(337, 106);
			this.vButtonRestore.MultiLineLabel = true;
			this.vButtonRestore.Name = "vButtonRestore";
			this.vButtonRestore.Size = new System.Drawing.Size(75, 21);
			this.vButtonRestore.TabIndex = 11;
			this.vButtonRestore.Text = "Restaurer";
			this.vToolTip.SetToolTip(this.vButtonRestore, "Restaure le message par défaut");
			this.vButtonRestore.UseVisualStyleBackColor = true;
			this.vButtonRestore.Click += new System.EventHandler(this.vButtonRestore_Click);
			// 
			// vCheckBoxUseMsg
			// 
			this.vCheckBoxUseMsg.AutoSize = true;
			this.vCheckBoxUseMsg.ImageFromIconPack = null;
			this.vCheckBoxUseMsg.Location = new System.Drawing.Point(273, 28);
			this.vCheckBoxUseMsg.Name = "vCheckBoxUseMsg";
			this.vCheckBoxUseMsg.Size = new System.Drawing.Size(57, 17);
			this.vCheckBoxUseMsg.TabIndex = 10;
			this.vCheckBoxUseMsg.Text = "Utiliser";
			this.vCheckBoxUseMsg.UseVisualStyleBackColor = false;
			this.vCheckBoxUseMsg.CheckedChanged += new System.EventHandler(this.vCheckBoxUseMsg_CheckedChanged);
			// 
			// vTextBoxBCC
			// 
			this.vTextBoxBCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxBCC.ForceColor = false;
			this.vTextBoxBCC.Location = new System.Drawing.Point(3, 106);
			this.vTextBoxBCC.Name = "vTextBoxBCC";
			this.vTextBoxBCC.Size = new System.Drawing.Size(328, 20);
			this.vTextBoxBCC.SupportTransparency = false;
			this.vTextBoxBCC.TabIndex = 5;
			this.vTextBoxBCC.TextInterieur = "";
			this.vTextBoxBCC.Validated += new System.EventHandler(this.vTextBoxBCC_Validated);
			// 
			// vLabel13
			// 
			this.vLabel13.AutoSize = true;
			this.vLabel13.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel13.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel13.Location = new System.Drawing.Point(3, 89);
			this.vLabel13.Name = "vLabel13";
			this.vLabel13.Size = new System.Drawing.Size(339, 13);
			this.vLabel13.TabIndex = 4;
			this.vLabel13.Text = "Destinataires en copie (adresses mail séparées par des point-virgules) :";
			// 
			// vButtonApercu
			// 
			this.vButtonApercu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonApercu.IconSize = 32;
			this.vButtonApercu.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonApercu.ImageFromIconPack = "filtre";
			this.vButtonApercu.Location = new System.Drawing.Point(337, 355);
			this.vButtonApercu.MultiLineLabel = true;
			this.vButtonApercu.Name = "vButtonApercu";
			this.vButtonApercu.Size = new System.Drawing.Size(75, 23);
			this.vButtonApercu.TabIndex = 9;
			this.vButtonApercu.Text = "Aperçu";
			this.vButtonApercu.UseVisualStyleBackColor = true;
			this.vButtonApercu.Click += new System.EventHandler(this.vButtonApercu_Click);
			// 
			// vLabelType
			// 
			this.vLabelType.AutoSize = true;
			this.vLabelType.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelType.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelType.Location = new System.Drawing.Point(0, 8);
			this.vLabelType.Name = "vLabelType";
			this.vLabelType.Size = new System.Drawing.Size(112, 13);
			this.vLabelType.TabIndex = 0;
			this.vLabelType.Text = "Type de message mail";
			// 
			// vLabelContent
			// 
			this.vLabelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabelContent.AutoSize = true;
			this.vLabelContent.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelContent.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelContent.Location = new System.Drawing.Point(3, 132);
			this.vLabelContent.Name = "vLabelContent";
			this.vLabelContent.Size = new System.Drawing.Size(94, 13);
			this.vLabelContent.TabIndex = 6;
			this.vLabelContent.Text = "Corps du message";
			// 
			// vTextBoxCorps
			// 
			this.vTextBoxCorps.AcceptsReturn = true;
			this.vTextBoxCorps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxCorps.ForceColor = false;
			this.vTextBoxCorps.Location = new System.Drawing.Point(3, 148);
			this.vTextBoxCorps.Multiline = true;
			this.vTextBoxCorps.Name = "vTextBoxCorps";
			this.vTextBoxCorps.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.vTextBoxCorps.Size = new System.Drawing.Size(409, 201);
			this.vTextBoxCorps.SupportTransparency = false;
			this.vTextBoxCorps.TabIndex = 7;
			this.vTextBoxCorps.TextInterieur = "";
			this.vTextBoxCorps.Validated += new System.EventHandler(this.vTextBoxCorps_Validated);
			// 
			// vButtonHelp
			// 
			this.vButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vButtonHelp.IconSize = 32;
			this.vButtonHelp.ImageFromIconPack = null;
			this.vButtonHelp.Location = new System.Drawing.Point(3, 355);
			this.vButtonHelp.MultiLineLabel = true;
			this.vButtonHelp.Name = "vButtonHelp";
			this.vButtonHelp.Size = new System.Drawing.Size(186, 21);
			this.vButtonHelp.TabIndex = 8;
			this.vButtonHelp.Text = "Liste des balises de publipostage";
			this.vButtonHelp.UseVisualStyleBackColor = true;
			this.vButtonHelp.Click += new System.EventHandler(this.vButtonHelp_Click);
			// 
			// vTextBoxSujet
			// 
			this.vTextBoxSujet.ForceColor = false;
			this.vTextBoxSujet.Location = new System.Drawing.Point(48, 59);
			this.vTextBoxSujet.Name = "vTextBoxSujet";
			this.vTextBoxSujet.Size = new System.Drawing.Size(364, 20);
			this.vTextBoxSujet.SupportTransparency = false;
			this.vTextBoxSujet.TabIndex = 3;
			this.vTextBoxSujet.TextInterieur = "";
			this.vTextBoxSujet.Validated += new System.EventHandler(this.vTextBoxSujet_Validated);
			// 
			// vLabelSujet
			// 
			this.vLabelSujet.AutoSize = true;
			this.vLabelSujet.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelSujet.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelSujet.Location = new System.Drawing.Point(3, 62);
			this.vLabelSujet.Name = "vLabelSujet";
			this.vLabelSujet.Size = new System.Drawing.Size(40, 13);
			this.vLabelSujet.TabIndex = 2;
			this.vLabelSujet.Text = "Sujet : ";
			// 
			// avComboBoxEnumTypeMail
			// 
			this.avComboBoxEnumTypeMail.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.avComboBoxEnumTypeMail.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.avComboBoxEnumTypeMail.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.avComboBoxEnumTypeMail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.avComboBoxEnumTypeMail.DropDownWidth = 216;
			this.avComboBoxEnumTypeMail.Enumeration = "piu_iCatalog.Parametrage.TypeMailSiteInternet";
			this.avComboBoxEnumTypeMail.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.avComboBoxEnumTypeMail.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.avComboBoxEnumTypeMail.FormattingEnabled = true;
			this.avComboBoxEnumTypeMail.Location = new System.Drawing.Point(3, 26);
			this.avComboBoxEnumTypeMail.Name = "avComboBoxEnumTypeMail";
			this.avComboBoxEnumTypeMail.Size = new System.Drawing.Size(262, 21);
			this.avComboBoxEnumTypeMail.TabIndex = 1;
			this.avComboBoxEnumTypeMail.SelectedIndexChanged += new System.EventHandler(this.avComboBoxEnumTypeMail_SelectedIndexChanged);
			// 
			// vTabPagePaiement
			// 
			this.vTabPagePaiement.Controls.Add(this.vTabControlPaiements);
			this.vTabPagePaiement.Controls.Add(this.vCheckBoxAvoir);
			this.vTabPagePaiement.Controls.Add(this.vExplainations1);
			this.vTabPagePaiement.Location = new System.Drawing.Point(4, 22);
			this.vTabPagePaiement.Name = "vTabPagePaiement";
			this.vTabPagePaiement.Size = new System.Drawing.Size(415, 381);
			this.vTabPagePaiement.TabIndex = 3;
			this.vTabPagePaiement.Text = "Paiements";
			// 
			// vExplainations1
			// 
			this.vExplainations1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations1.ColorFix = true;
			this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations1.Image = null;
			this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations1.Location = new System.Drawing.Point(3, 11);
			this.vExplainations1.Name = "vExplainations1";
			this.vExplainations1.Size = new System.Drawing.Size(406, 37);
			this.vExplainations1.TabIndex = 0;
			this.vExplainations1.Text = "Autoriser les moyens de paiements suivants sur mon site Internet (à condition qu" +
    "\'ils soient gérés par mon canevas) :";
			this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vCheckBoxAvoir
			// 
			this.vCheckBoxAvoir.AutoSize = true;
			this.vCheckBoxAvoir.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxAvoir.ImageFromIconPack = null;
			this.vCheckBoxAvoir.Location = new System.Drawing.Point(6, 51);
			this.vCheckBoxAvoir.Name = "vCheckBoxAvoir";
			this.vCheckBoxAvoir.Size = new System.Drawing.Size(383, 17);
			this.vCheckBoxAvoir.TabIndex = 1;
			this.vCheckBoxAvoir.Text = "Permettre l\'utilisation des avoirs, chèques cadeaux et autres bons nominatifs";
			this.vCheckBoxAvoir.UseVisualStyleBackColor = true;
			// 
			// vTabControlPaiements
			// 
			this.vTabControlPaiements.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTabControlPaiements.Controls.Add(this.vTabPagePayCheckSwift);
			this.vTabControlPaiements.Controls.Add(this.vTabPagePayPaypal);
			this.vTabControlPaiements.Controls.Add(this.vTabPageSIPS);
			this.vTabControlPaiements.Controls.Add(this.vTabPagePAYBOX);
			this.vTabControlPaiements.Controls.Add(this.vTabPageCYBERPLUS);
			this.vTabControlPaiements.Controls.Add(this.vTabPageCMCIC);
			this.vTabControlPaiements.Controls.Add(this.vTabPageRESA);
			this.vTabControlPaiements.Location = new System.Drawing.Point(0, 74);
			this.vTabControlPaiements.Multiline = true;
			this.vTabControlPaiements.Name = "vTabControlPaiements";
			this.vTabControlPaiements.SelectedIndex = 0;
			this.vTabControlPaiements.Size = new System.Drawing.Size(412, 304);
			this.vTabControlPaiements.TabIndex = 1;
			// 
			// vTabPageRESA
			// 
			this.vTabPageRESA.Controls.Add(this.vGroupBoxRESA);
			this.vTabPageRESA.Controls.Add(this.vCheckBoxUseRESA);
			this.vTabPageRESA.Location = new System.Drawing.Point(4, 22);
			this.vTabPageRESA.Name = "vTabPageRESA";
			this.vTabPageRESA.Size = new System.Drawing.Size(404, 278);
			this.vTabPageRESA.TabIndex = 7;
			this.vTabPageRESA.Text = "Réservations";
			// 
			// vCheckBoxUseRESA
			// 
			this.vCheckBoxUseRESA.AutoSize = true;
			this.vCheckBoxUseRESA.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxUseRESA.ImageFromIconPack = null;
			this.vCheckBoxUseRESA.Location = new System.Drawing.Point(3, 3);
			this.vCheckBoxUseRESA.Name = "vCheckBoxUseRESA";
			this.vCheckBoxUseRESA.Size = new System.Drawing.Size(223, 17);
			this.vCheckBoxUseRESA.TabIndex = 2;
			this.vCheckBoxUseRESA.Text = "Utiliser le mode de paiement \"réservation\"";
			this.vCheckBoxUseRESA.UseVisualStyleBackColor = true;
			this.vCheckBoxUseRESA.CheckedChanged += new System.EventHandler(this.vCheckBoxUseRESA_CheckedChanged);
			// 
			// vGroupBoxRESA
			// 
			this.vGroupBoxRESA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBoxRESA.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxRESA.Controls.Add(this.vLabel50);
			this.vGroupBoxRESA.Controls.Add(this.vNumericUpDownRESAValid);
			this.vGroupBoxRESA.Controls.Add(this.vLabel49);
			this.vGroupBoxRESA.Controls.Add(this.vLabel48);
			this.vGroupBoxRESA.Controls.Add(this.vNumericUpDown1);
			this.vGroupBoxRESA.Location = new System.Drawing.Point(3, 26);
			this.vGroupBoxRESA.Name = "vGroupBoxRESA";
			this.vGroupBoxRESA.Size = new System.Drawing.Size(392, 122);
			this.vGroupBoxRESA.TabIndex = 3;
			this.vGroupBoxRESA.TabStop = false;
			this.vGroupBoxRESA.Text = "Réservation";
			// 
			// vNumericUpDown1
			// 
			this.vNumericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vNumericUpDown1.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDown1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDown1.Location = new System.Drawing.Point(336, 15);
			this.vNumericUpDown1.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.vNumericUpDown1.Name = "vNumericUpDown1";
			this.vNumericUpDown1.Size = new System.Drawing.Size(46, 20);
			this.vNumericUpDown1.TabIndex = 4;
			this.vNumericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.vNumericUpDown1.ValueChanged += new System.EventHandler(this.vNumericUpDown1_ValueChanged);
			// 
			// vLabel48
			// 
			this.vLabel48.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel48.AutoSize = true;
			this.vLabel48.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel48.Location = new System.Drawing.Point(236, 18);
			this.vLabel48.Name = "vLabel48";
			this.vLabel48.Size = new System.Drawing.Size(94, 13);
			this.vLabel48.TabIndex = 5;
			this.vLabel48.Text = "Ordre d\'affichage :";
			// 
			// vLabel49
			// 
			this.vLabel49.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel49.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel49.Location = new System.Drawing.Point(6, 38);
			this.vLabel49.Name = "vLabel49";
			this.vLabel49.Size = new System.Drawing.Size(376, 44);
			this.vLabel49.TabIndex = 6;
			this.vLabel49.Text = resources.GetString("vLabel49.Text");
			// 
			// vNumericUpDownRESAValid
			// 
			this.vNumericUpDownRESAValid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vNumericUpDownRESAValid.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownRESAValid.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownRESAValid.Location = new System.Drawing.Point(204, 96);
			this.vNumericUpDownRESAValid.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.vNumericUpDownRESAValid.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.vNumericUpDownRESAValid.Name = "vNumericUpDownRESAValid";
			this.vNumericUpDownRESAValid.Size = new System.Drawing.Size(46, 20);
			this.vNumericUpDownRESAValid.TabIndex = 7;
			this.vNumericUpDownRESAValid.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.vNumericUpDownRESAValid.ValueChanged += new System.EventHandler(this.vNumericUpDownRESAValid_ValueChanged);
			// 
			// vLabel50
			// 
			this.vLabel50.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel50.AutoSize = true;
			this.vLabel50.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel50.Location = new System.Drawing.Point(12, 99);
			this.vLabel50.Name = "vLabel50";
			this.vLabel50.Size = new System.Drawing.Size(186, 13);
			this.vLabel50.TabIndex = 8;
			this.vLabel50.Text = "Expiration, en jours, de la réservation :";
			// 
			// vTabPageCMCIC
			// 
			this.vTabPageCMCIC.Controls.Add(this.vGroupBoxCMCIC);
			this.vTabPageCMCIC.Controls.Add(this.vCheckBoxUseCMCIC);
			this.vTabPageCMCIC.Location = new System.Drawing.Point(4, 22);
			this.vTabPageCMCIC.Name = "vTabPageCMCIC";
			this.vTabPageCMCIC.Size = new System.Drawing.Size(404, 278);
			this.vTabPageCMCIC.TabIndex = 6;
			this.vTabPageCMCIC.Text = "CMCIC";
			// 
			// vCheckBoxUseCMCIC
			// 
			this.vCheckBoxUseCMCIC.AutoSize = true;
			this.vCheckBoxUseCMCIC.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxUseCMCIC.ImageFromIconPack = null;
			this.vCheckBoxUseCMCIC.Location = new System.Drawing.Point(6, 10);
			this.vCheckBoxUseCMCIC.Name = "vCheckBoxUseCMCIC";
			this.vCheckBoxUseCMCIC.Size = new System.Drawing.Size(96, 17);
			this.vCheckBoxUseCMCIC.TabIndex = 0;
			this.vCheckBoxUseCMCIC.Text = "Utiliser CM-CIC";
			this.vCheckBoxUseCMCIC.UseVisualStyleBackColor = true;
			this.vCheckBoxUseCMCIC.CheckedChanged += new System.EventHandler(this.vCheckBoxUseCMCIC_CheckedChanged);
			// 
			// vGroupBoxCMCIC
			// 
			this.vGroupBoxCMCIC.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxCMCIC.Controls.Add(this.vLabel43);
			this.vGroupBoxCMCIC.Controls.Add(this.vTextBoxCMCIC_TYPEREG);
			this.vGroupBoxCMCIC.Controls.Add(this.vLabel38);
			this.vGroupBoxCMCIC.Controls.Add(this.vCMCICURLRetour);
			this.vGroupBoxCMCIC.Controls.Add(this.vNumericUpDownOrdreCMCIC);
			this.vGroupBoxCMCIC.Controls.Add(this.vExplainations3);
			this.vGroupBoxCMCIC.Controls.Add(this.vLabel33);
			this.vGroupBoxCMCIC.Controls.Add(this.vLabel26);
			this.vGroupBoxCMCIC.Controls.Add(this.vCBEnum_CMCIC_Provider);
			this.vGroupBoxCMCIC.Controls.Add(this.vTextBoxCMCIC_MERCHANT_TPE);
			this.vGroupBoxCMCIC.Controls.Add(this.vTextBoxCMCIC_DEVISE);
			this.vGroupBoxCMCIC.Controls.Add(this.vTextBoxCMCIC_PAYS);
			this.vGroupBoxCMCIC.Controls.Add(this.vTextBoxCMCIC_PK);
			this.vGroupBoxCMCIC.Controls.Add(this.vTextBoxCMCIC_MERCHANT_ID);
			this.vGroupBoxCMCIC.Controls.Add(this.vCheckBoxCMCIC_TESTMODE);
			this.vGroupBoxCMCIC.Controls.Add(this.vLabel32);
			this.vGroupBoxCMCIC.Controls.Add(this.vLabel31);
			this.vGroupBoxCMCIC.Controls.Add(this.vLabel30);
			this.vGroupBoxCMCIC.Controls.Add(this.vLabel29);
			this.vGroupBoxCMCIC.Location = new System.Drawing.Point(6, 33);
			this.vGroupBoxCMCIC.Name = "vGroupBoxCMCIC";
			this.vGroupBoxCMCIC.Size = new System.Drawing.Size(395, 242);
			this.vGroupBoxCMCIC.TabIndex = 1;
			this.vGroupBoxCMCIC.TabStop = false;
			this.vGroupBoxCMCIC.Text = "Configuration du kit CM-CIC";
			// 
			// vLabel29
			// 
			this.vLabel29.AutoSize = true;
			this.vLabel29.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel29.Location = new System.Drawing.Point(4, 102);
			this.vLabel29.Name = "vLabel29";
			this.vLabel29.Size = new System.Drawing.Size(75, 13);
			this.vLabel29.TabIndex = 5;
			this.vLabel29.Text = "Code société :";
			// 
			// vLabel30
			// 
			this.vLabel30.AutoSize = true;
			this.vLabel30.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel30.Location = new System.Drawing.Point(4, 128);
			this.vLabel30.Name = "vLabel30";
			this.vLabel30.Size = new System.Drawing.Size(31, 13);
			this.vLabel30.TabIndex = 7;
			this.vLabel30.Text = "Clé : ";
			// 
			// vLabel31
			// 
			this.vLabel31.AutoSize = true;
			this.vLabel31.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel31.Location = new System.Drawing.Point(4, 154);
			this.vLabel31.Name = "vLabel31";
			this.vLabel31.Size = new System.Drawing.Size(63, 13);
			this.vLabel31.TabIndex = 9;
			this.vLabel31.Text = "Code pays :";
			// 
			// vLabel32
			// 
			this.vLabel32.AutoSize = true;
			this.vLabel32.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel32.Location = new System.Drawing.Point(190, 154);
			this.vLabel32.Name = "vLabel32";
			this.vLabel32.Size = new System.Drawing.Size(81, 13);
			this.vLabel32.TabIndex = 11;
			this.vLabel32.Text = "Code monnaie :";
			// 
			// vCheckBoxCMCIC_TESTMODE
			// 
			this.vCheckBoxCMCIC_TESTMODE.AutoSize = true;
			this.vCheckBoxCMCIC_TESTMODE.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxCMCIC_TESTMODE.ImageFromIconPack = null;
			this.vCheckBoxCMCIC_TESTMODE.Location = new System.Drawing.Point(93, 24);
			this.vCheckBoxCMCIC_TESTMODE.Name = "vCheckBoxCMCIC_TESTMODE";
			this.vCheckBoxCMCIC_TESTMODE.Size = new System.Drawing.Size(93, 17);
			this.vCheckBoxCMCIC_TESTMODE.TabIndex = 0;
			this.vCheckBoxCMCIC_TESTMODE.Text = "Mode de tests";
			this.vCheckBoxCMCIC_TESTMODE.UseVisualStyleBackColor = true;
			this.vCheckBoxCMCIC_TESTMODE.CheckedChanged += new System.EventHandler(this.vCheckBoxCMCIC_TESTMODE_CheckedChanged);
			// 
			// vTextBoxCMCIC_MERCHANT_ID
			// 
			this.vTextBoxCMCIC_MERCHANT_ID.ForceColor = false;
			this.vTextBoxCMCIC_MERCHANT_ID.Location = new System.Drawing.Point(91, 99);
			this.vTextBoxCMCIC_MERCHANT_ID.Name = "vTextBoxCMCIC_MERCHANT_ID";
			this.vTextBoxCMCIC_MERCHANT_ID.Size = new System.Drawing.Size(195, 20);
			this.vTextBoxCMCIC_MERCHANT_ID.SupportTransparency = false;
			this.vTextBoxCMCIC_MERCHANT_ID.TabIndex = 6;
			this.vTextBoxCMCIC_MERCHANT_ID.TextInterieur = "";
			this.vTextBoxCMCIC_MERCHANT_ID.TextChanged += new System.EventHandler(this.vTextBoxCMCIC_MERCHANT_ID_TextChanged);
			// 
			// vTextBoxCMCIC_PK
			// 
			this.vTextBoxCMCIC_PK.ForceColor = false;
			this.vTextBoxCMCIC_PK.Location = new System.Drawing.Point(91, 125);
			this.vTextBoxCMCIC_PK.Name = "vTextBoxCMCIC_PK";
			this.vTextBoxCMCIC_PK.Size = new System.Drawing.Size(286, 20);
			this.vTextBoxCMCIC_PK.SupportTransparency = false;
			this.vTextBoxCMCIC_PK.TabIndex = 8;
			this.vTextBoxCMCIC_PK.TextInterieur = "";
			this.vTextBoxCMCIC_PK.TextChanged += new System.EventHandler(this.vTextBoxCMCIC_PK_TextChanged);
			// 
			// vTextBoxCMCIC_PAYS
			// 
			this.vTextBoxCMCIC_PAYS.ForceColor = false;
			this.vTextBoxCMCIC_PAYS.Location = new System.Drawing.Point(91, 151);
			this.vTextBoxCMCIC_PAYS.Name = "vTextBoxCMCIC_PAYS";
			this.vTextBoxCMCIC_PAYS.Size = new System.Drawing.Size(69, 20);
			this.vTextBoxCMCIC_PAYS.SupportTransparency = false;
			this.vTextBoxCMCIC_PAYS.TabIndex = 10;
			this.vTextBoxCMCIC_PAYS.TextInterieur = "";
			this.vTextBoxCMCIC_PAYS.TextChanged += new System.EventHandler(this.vTextBoxCMCIC_PAYS_TextChanged);
			// 
			// vTextBoxCMCIC_DEVISE
			// 
			this.vTextBoxCMCIC_DEVISE.ForceColor = false;
			this.vTextBoxCMCIC_DEVISE.Location = new System.Drawing.Point(277, 151);
			this.vTextBoxCMCIC_DEVISE.Name = "vTextBoxCMCIC_DEVISE";
			this.vTextBoxCMCIC_DEVISE.Size = new System.Drawing.Size(69, 20);
			this.vTextBoxCMCIC_DEVISE.SupportTransparency = false;
			this.vTextBoxCMCIC_DEVISE.TabIndex = 12;
			this.vTextBoxCMCIC_DEVISE.TextInterieur = "";
			this.vTextBoxCMCIC_DEVISE.TextChanged += new System.EventHandler(this.vTextBoxCMCIC_DEVISE_TextChanged);
			// 
			// vTextBoxCMCIC_MERCHANT_TPE
			// 
			this.vTextBoxCMCIC_MERCHANT_TPE.ForceColor = false;
			this.vTextBoxCMCIC_MERCHANT_TPE.Location = new System.Drawing.Point(91, 73);
			this.vTextBoxCMCIC_MERCHANT_TPE.Name = "vTextBoxCMCIC_MERCHANT_TPE";
			this.vTextBoxCMCIC_MERCHANT_TPE.Size = new System.Drawing.Size(100, 20);
			this.vTextBoxCMCIC_MERCHANT_TPE.SupportTransparency = false;
			this.vTextBoxCMCIC_MERCHANT_TPE.TabIndex = 4;
			this.vTextBoxCMCIC_MERCHANT_TPE.TextInterieur = "";
			this.vTextBoxCMCIC_MERCHANT_TPE.TextChanged += new System.EventHandler(this.vTextBoxCMCIC_MERCHANT_TPE_TextChanged);
			// 
			// vCBEnum_CMCIC_Provider
			// 
			this.vCBEnum_CMCIC_Provider.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.vCBEnum_CMCIC_Provider.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.vCBEnum_CMCIC_Provider.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.vCBEnum_CMCIC_Provider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.vCBEnum_CMCIC_Provider.DropDownWidth = 106;
			this.vCBEnum_CMCIC_Provider.Enumeration = "piu_iCatalog.Parametrage.PaymentsConfig.CMCICSuppliers";
			this.vCBEnum_CMCIC_Provider.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.vCBEnum_CMCIC_Provider.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.vCBEnum_CMCIC_Provider.FormattingEnabled = true;
			this.vCBEnum_CMCIC_Provider.Location = new System.Drawing.Point(91, 47);
			this.vCBEnum_CMCIC_Provider.Name = "vCBEnum_CMCIC_Provider";
			this.vCBEnum_CMCIC_Provider.Size = new System.Drawing.Size(143, 21);
			this.vCBEnum_CMCIC_Provider.TabIndex = 2;
			this.vCBEnum_CMCIC_Provider.SelectedIndexChanged += new System.EventHandler(this.vCBEnum_CMCIC_Provider_SelectedIndexChanged);
			// 
			// vLabel26
			// 
			this.vLabel26.AutoSize = true;
			this.vLabel26.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel26.Location = new System.Drawing.Point(6, 50);
			this.vLabel26.Name = "vLabel26";
			this.vLabel26.Size = new System.Drawing.Size(70, 13);
			this.vLabel26.TabIndex = 1;
			this.vLabel26.Text = "Fournisseur : ";
			// 
			// vLabel33
			// 
			this.vLabel33.AutoSize = true;
			this.vLabel33.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel33.Location = new System.Drawing.Point(6, 76);
			this.vLabel33.Name = "vLabel33";
			this.vLabel33.Size = new System.Drawing.Size(34, 13);
			this.vLabel33.TabIndex = 3;
			this.vLabel33.Text = "TPE :";
			// 
			// vExplainations3
			// 
			this.vExplainations3.AutoSize = true;
			this.vExplainations3.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations3.ColorFix = true;
			this.vExplainations3.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations3.Image = null;
			this.vExplainations3.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations3.Location = new System.Drawing.Point(6, 188);
			this.vExplainations3.Name = "vExplainations3";
			this.vExplainations3.Size = new System.Drawing.Size(291, 13);
			this.vExplainations3.TabIndex = 14;
			this.vExplainations3.Text = "URL de retour à renseigner dans votre backoffice bancaire :";
			this.vExplainations3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vNumericUpDownOrdreCMCIC
			// 
			this.vNumericUpDownOrdreCMCIC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vNumericUpDownOrdreCMCIC.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownOrdreCMCIC.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownOrdreCMCIC.Location = new System.Drawing.Point(343, 21);
			this.vNumericUpDownOrdreCMCIC.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.vNumericUpDownOrdreCMCIC.Name = "vNumericUpDownOrdreCMCIC";
			this.vNumericUpDownOrdreCMCIC.Size = new System.Drawing.Size(46, 20);
			this.vNumericUpDownOrdreCMCIC.TabIndex = 6;
			this.vNumericUpDownOrdreCMCIC.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.vNumericUpDownOrdreCMCIC.DataChanged += new System.EventHandler(this.vNumericUpDownOrdreCMCIC_DataChanged);
			// 
			// vCMCICURLRetour
			// 
			this.vCMCICURLRetour.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vCMCICURLRetour.ForceColor = false;
			this.vCMCICURLRetour.Location = new System.Drawing.Point(9, 204);
			this.vCMCICURLRetour.Name = "vCMCICURLRetour";
			this.vCMCICURLRetour.ReadOnly = true;
			this.vCMCICURLRetour.Size = new System.Drawing.Size(370, 20);
			this.vCMCICURLRetour.SupportTransparency = false;
			this.vCMCICURLRetour.TabIndex = 15;
			this.vCMCICURLRetour.TextInterieur = "";
			// 
			// vLabel38
			// 
			this.vLabel38.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel38.AutoSize = true;
			this.vLabel38.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel38.Location = new System.Drawing.Point(243, 25);
			this.vLabel38.Name = "vLabel38";
			this.vLabel38.Size = new System.Drawing.Size(94, 13);
			this.vLabel38.TabIndex = 7;
			this.vLabel38.Text = "Ordre d\'affichage :";
			// 
			// vTextBoxCMCIC_TYPEREG
			// 
			this.vTextBoxCMCIC_TYPEREG.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.vTextBoxCMCIC_TYPEREG.ForceColor = false;
			this.vTextBoxCMCIC_TYPEREG.Location = new System.Drawing.Point(332, 73);
			this.vTextBoxCMCIC_TYPEREG.Name = "vTextBoxCMCIC_TYPEREG";
			this.vTextBoxCMCIC_TYPEREG.Size = new System.Drawing.Size(45, 20);
			this.vTextBoxCMCIC_TYPEREG.SupportTransparency = false;
			this.vTextBoxCMCIC_TYPEREG.TabIndex = 16;
			this.vTextBoxCMCIC_TYPEREG.TextInterieur = "";
			this.vTextBoxCMCIC_TYPEREG.TextChanged += new System.EventHandler(this.vTextBoxCMCIC_TYPEREG_TextChanged);
			// 
			// vLabel43
			// 
			this.vLabel43.AutoSize = true;
			this.vLabel43.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel43.Location = new System.Drawing.Point(236, 76);
			this.vLabel43.Name = "vLabel43";
			this.vLabel43.Size = new System.Drawing.Size(90, 13);
			this.vLabel43.TabIndex = 17;
			this.vLabel43.Text = "Code règlement : ";
			// 
			// vTabPageCYBERPLUS
			// 
			this.vTabPageCYBERPLUS.Controls.Add(this.vGroupBoxCYBERPLUS);
			this.vTabPageCYBERPLUS.Controls.Add(this.vCheckBoxCYBERPLUS);
			this.vTabPageCYBERPLUS.Location = new System.Drawing.Point(4, 22);
			this.vTabPageCYBERPLUS.Name = "vTabPageCYBERPLUS";
			this.vTabPageCYBERPLUS.Size = new System.Drawing.Size(404, 278);
			this.vTabPageCYBERPLUS.TabIndex = 5;
			this.vTabPageCYBERPLUS.Text = "CyberPlus";
			// 
			// vCheckBoxCYBERPLUS
			// 
			this.vCheckBoxCYBERPLUS.AutoSize = true;
			this.vCheckBoxCYBERPLUS.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxCYBERPLUS.ImageFromIconPack = null;
			this.vCheckBoxCYBERPLUS.Location = new System.Drawing.Point(6, 10);
			this.vCheckBoxCYBERPLUS.Name = "vCheckBoxCYBERPLUS";
			this.vCheckBoxCYBERPLUS.Size = new System.Drawing.Size(140, 17);
			this.vCheckBoxCYBERPLUS.TabIndex = 0;
			this.vCheckBoxCYBERPLUS.Text = "Utiliser le kit CyberPLUS";
			this.vCheckBoxCYBERPLUS.UseVisualStyleBackColor = true;
			this.vCheckBoxCYBERPLUS.CheckedChanged += new System.EventHandler(this.vCheckBoxCYBERPLUS_CheckedChanged);
			// 
			// vGroupBoxCYBERPLUS
			// 
			this.vGroupBoxCYBERPLUS.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vLabel44);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vTextBoxCYBPLUS_TYPEREG);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vCYBPLUSURLRetour);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vExplainations4);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vLabel37);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vTextBoxCYBERPLUS_DEVISE);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vNumericUpDownOrdreCYBPLUS);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vTextBoxCYBERPLUS_PK);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vTextBoxCYBERPLUS_MERCHANT_ID);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vCheckBoxCYBERPLUS_TESTMODE);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vLabel28);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vLabel27);
			this.vGroupBoxCYBERPLUS.Controls.Add(this.vLabel25);
			this.vGroupBoxCYBERPLUS.Location = new System.Drawing.Point(6, 33);
			this.vGroupBoxCYBERPLUS.Name = "vGroupBoxCYBERPLUS";
			this.vGroupBoxCYBERPLUS.Size = new System.Drawing.Size(395, 242);
			this.vGroupBoxCYBERPLUS.TabIndex = 1;
			this.vGroupBoxCYBERPLUS.TabStop = false;
			this.vGroupBoxCYBERPLUS.Text = "Configuration du kit CyberPlus";
			// 
			// vLabel25
			// 
			this.vLabel25.AutoSize = true;
			this.vLabel25.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel25.Location = new System.Drawing.Point(6, 51);
			this.vLabel25.Name = "vLabel25";
			this.vLabel25.Size = new System.Drawing.Size(81, 13);
			this.vLabel25.TabIndex = 1;
			this.vLabel25.Text = "No. Marchand :";
			// 
			// vLabel27
			// 
			this.vLabel27.AutoSize = true;
			this.vLabel27.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel27.Location = new System.Drawing.Point(6, 77);
			this.vLabel27.Name = "vLabel27";
			this.vLabel27.Size = new System.Drawing.Size(54, 13);
			this.vLabel27.TabIndex = 3;
			this.vLabel27.Text = "Certificat :";
			// 
			// vLabel28
			// 
			this.vLabel28.AutoSize = true;
			this.vLabel28.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel28.Location = new System.Drawing.Point(6, 106);
			this.vLabel28.Name = "vLabel28";
			this.vLabel28.Size = new System.Drawing.Size(75, 13);
			this.vLabel28.TabIndex = 5;
			this.vLabel28.Text = "Code devise : ";
			// 
			// vCheckBoxCYBERPLUS_TESTMODE
			// 
			this.vCheckBoxCYBERPLUS_TESTMODE.AutoSize = true;
			this.vCheckBoxCYBERPLUS_TESTMODE.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxCYBERPLUS_TESTMODE.ImageFromIconPack = null;
			this.vCheckBoxCYBERPLUS_TESTMODE.Location = new System.Drawing.Point(93, 25);
			this.vCheckBoxCYBERPLUS_TESTMODE.Name = "vCheckBoxCYBERPLUS_TESTMODE";
			this.vCheckBoxCYBERPLUS_TESTMODE.Size = new System.Drawing.Size(93, 17);
			this.vCheckBoxCYBERPLUS_TESTMODE.TabIndex = 0;
			this.vCheckBoxCYBERPLUS_TESTMODE.Text = "Mode de tests";
			this.vCheckBoxCYBERPLUS_TESTMODE.UseVisualStyleBackColor = true;
			this.vCheckBoxCYBERPLUS_TESTMODE.CheckedChanged += new System.EventHandler(this.vCheckBoxCYBERPLUS_TESTMODE_CheckedChanged);
			// 
			// vTextBoxCYBERPLUS_MERCHANT_ID
			// 
			this.vTextBoxCYBERPLUS_MERCHANT_ID.ForceColor = false;
			this.vTextBoxCYBERPLUS_MERCHANT_ID.Location = new System.Drawing.Point(93, 48);
			this.vTextBoxCYBERPLUS_MERCHANT_ID.Name = "vTextBoxCYBERPLUS_MERCHANT_ID";
			this.vTextBoxCYBERPLUS_MERCHANT_ID.Size = new System.Drawing.Size(193, 20);
			this.vTextBoxCYBERPLUS_MERCHANT_ID.SupportTransparency = false;
			this.vTextBoxCYBERPLUS_MERCHANT_ID.TabIndex = 2;
			this.vTextBoxCYBERPLUS_MERCHANT_ID.TextInterieur = "";
			this.vTextBoxCYBERPLUS_MERCHANT_ID.TextChanged += new System.EventHandler(this.vTextBoxCYBERPLUS_MERCHANT_ID_TextChanged);
			// 
			// vTextBoxCYBERPLUS_PK
			// 
			this.vTextBoxCYBERPLUS_PK.ForceColor = false;
			this.vTextBoxCYBERPLUS_PK.Location = new System.Drawing.Point(93, 77);
			this.vTextBoxCYBERPLUS_PK.Name = "vTextBoxCYBERPLUS_PK";
			this.vTextBoxCYBERPLUS_PK.Size = new System.Drawing.Size(286, 20);
			this.vTextBoxCYBERPLUS_PK.SupportTransparency = false;
			this.vTextBoxCYBERPLUS_PK.TabIndex = 4;
			this.vTextBoxCYBERPLUS_PK.TextInterieur = "";
			this.vTextBoxCYBERPLUS_PK.TextChanged += new System.EventHandler(this.vTextBoxCYBERPLUS_PK_TextChanged);
			// 
			// vNumericUpDownOrdreCYBPLUS
			// 
			this.vNumericUpDownOrdreCYBPLUS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vNumericUpDownOrdreCYBPLUS.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownOrdreCYBPLUS.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownOrdreCYBPLUS.Location = new System.Drawing.Point(343, 22);
			this.vNumericUpDownOrdreCYBPLUS.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.vNumericUpDownOrdreCYBPLUS.Name = "vNumericUpDownOrdreCYBPLUS";
			this.vNumericUpDownOrdreCYBPLUS.Size = new System.Drawing.Size(46, 20);
			this.vNumericUpDownOrdreCYBPLUS.TabIndex = 6;
			this.vNumericUpDownOrdreCYBPLUS.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.vNumericUpDownOrdreCYBPLUS.DataChanged += new System.EventHandler(this.vNumericUpDownOrdreCYBPLUS_DataChanged);
			// 
			// vTextBoxCYBERPLUS_DEVISE
			// 
			this.vTextBoxCYBERPLUS_DEVISE.ForceColor = false;
			this.vTextBoxCYBERPLUS_DEVISE.Location = new System.Drawing.Point(93, 103);
			this.vTextBoxCYBERPLUS_DEVISE.Name = "vTextBoxCYBERPLUS_DEVISE";
			this.vTextBoxCYBERPLUS_DEVISE.Size = new System.Drawing.Size(64, 20);
			this.vTextBoxCYBERPLUS_DEVISE.SupportTransparency = false;
			this.vTextBoxCYBERPLUS_DEVISE.TabIndex = 6;
			this.vTextBoxCYBERPLUS_DEVISE.TextInterieur = "";
			this.vTextBoxCYBERPLUS_DEVISE.TextChanged += new System.EventHandler(this.vTextBoxCYBERPLUS_DEVISE_TextChanged);
			// 
			// vLabel37
			// 
			this.vLabel37.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel37.AutoSize = true;
			this.vLabel37.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel37.Location = new System.Drawing.Point(243, 26);
			this.vLabel37.Name = "vLabel37";
			this.vLabel37.Size = new System.Drawing.Size(94, 13);
			this.vLabel37.TabIndex = 7;
			this.vLabel37.Text = "Ordre d\'affichage :";
			// 
			// vExplainations4
			// 
			this.vExplainations4.AutoSize = true;
			this.vExplainations4.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations4.ColorFix = true;
			this.vExplainations4.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations4.Image = null;
			this.vExplainations4.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations4.Location = new System.Drawing.Point(6, 133);
			this.vExplainations4.Name = "vExplainations4";
			this.vExplainations4.Size = new System.Drawing.Size(291, 13);
			this.vExplainations4.TabIndex = 16;
			this.vExplainations4.Text = "URL de retour à renseigner dans votre backoffice bancaire :";
			this.vExplainations4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vCYBPLUSURLRetour
			// 
			this.vCYBPLUSURLRetour.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vCYBPLUSURLRetour.ForceColor = false;
			this.vCYBPLUSURLRetour.Location = new System.Drawing.Point(9, 149);
			this.vCYBPLUSURLRetour.Name = "vCYBPLUSURLRetour";
			this.vCYBPLUSURLRetour.ReadOnly = true;
			this.vCYBPLUSURLRetour.Size = new System.Drawing.Size(370, 20);
			this.vCYBPLUSURLRetour.SupportTransparency = false;
			this.vCYBPLUSURLRetour.TabIndex = 17;
			this.vCYBPLUSURLRetour.TextInterieur = "";
			// 
			// vTextBoxCYBPLUS_TYPEREG
			// 
			this.vTextBoxCYBPLUS_TYPEREG.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.vTextBoxCYBPLUS_TYPEREG.ForceColor = false;
			this.vTextBoxCYBPLUS_TYPEREG.Location = new System.Drawing.Point(330, 103);
			this.vTextBoxCYBPLUS_TYPEREG.Name = "vTextBoxCYBPLUS_TYPEREG";
			this.vTextBoxCYBPLUS_TYPEREG.Size = new System.Drawing.Size(49, 20);
			this.vTextBoxCYBPLUS_TYPEREG.SupportTransparency = false;
			this.vTextBoxCYBPLUS_TYPEREG.TabIndex = 18;
			this.vTextBoxCYBPLUS_TYPEREG.TextInterieur = "";
			this.vTextBoxCYBPLUS_TYPEREG.TextChanged += new System.EventHandler(this.vTextBoxCYBPLUS_TYPEREG_TextChanged);
			// 
			// vLabel44
			// 
			this.vLabel44.AutoSize = true;
			this.vLabel44.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel44.Location = new System.Drawing.Point(234, 106);
			this.vLabel44.Name = "vLabel44";
			this.vLabel44.Size = new System.Drawing.Size(90, 13);
			this.vLabel44.TabIndex = 19;
			this.vLabel44.Text = "Code règlement : ";
			// 
			// vTabPagePAYBOX
			// 
			this.vTabPagePAYBOX.Controls.Add(this.vGroupBoxPAYBOX);
			this.vTabPagePAYBOX.Controls.Add(this.vCheckBoxPAYBOX);
			this.vTabPagePAYBOX.Location = new System.Drawing.Point(4, 22);
			this.vTabPagePAYBOX.Name = "vTabPagePAYBOX";
			this.vTabPagePAYBOX.Size = new System.Drawing.Size(404, 278);
			this.vTabPagePAYBOX.TabIndex = 4;
			this.vTabPagePAYBOX.Text = "PayBOX";
			// 
			// vCheckBoxPAYBOX
			// 
			this.vCheckBoxPAYBOX.AutoSize = true;
			this.vCheckBoxPAYBOX.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxPAYBOX.ImageFromIconPack = null;
			this.vCheckBoxPAYBOX.Location = new System.Drawing.Point(6, 10);
			this.vCheckBoxPAYBOX.Name = "vCheckBoxPAYBOX";
			this.vCheckBoxPAYBOX.Size = new System.Drawing.Size(128, 17);
			this.vCheckBoxPAYBOX.TabIndex = 0;
			this.vCheckBoxPAYBOX.Text = "Utiliser le kit PAYBOX";
			this.vCheckBoxPAYBOX.UseVisualStyleBackColor = true;
			this.vCheckBoxPAYBOX.CheckedChanged += new System.EventHandler(this.vCheckBoxPAYBOX_CheckedChanged);
			// 
			// vGroupBoxPAYBOX
			// 
			this.vGroupBoxPAYBOX.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxPAYBOX.Controls.Add(this.vTextBoxPAYBOX_HMAC);
			this.vGroupBoxPAYBOX.Controls.Add(this.vLabel51);
			this.vGroupBoxPAYBOX.Controls.Add(this.vLabel45);
			this.vGroupBoxPAYBOX.Controls.Add(this.vTextBoxPAYBOX_TYPEREG);
			this.vGroupBoxPAYBOX.Controls.Add(this.vLabel20);
			this.vGroupBoxPAYBOX.Controls.Add(this.vTextBoxPAYBOX_DEVISE);
			this.vGroupBoxPAYBOX.Controls.Add(this.vNumericUpDownOrdrePAYBOX);
			this.vGroupBoxPAYBOX.Controls.Add(this.vTextBoxPAYBOX_IDENTIFIANT);
			this.vGroupBoxPAYBOX.Controls.Add(this.vTextBoxPAYBOX_RANG);
			this.vGroupBoxPAYBOX.Controls.Add(this.vTextBoxPAYBOX_SITE);
			this.vGroupBoxPAYBOX.Controls.Add(this.vCheckBoxPAYBOX_TESTMODE);
			this.vGroupBoxPAYBOX.Controls.Add(this.vLabel24);
			this.vGroupBoxPAYBOX.Controls.Add(this.vLabel23);
			this.vGroupBoxPAYBOX.Controls.Add(this.vLabel22);
			this.vGroupBoxPAYBOX.Controls.Add(this.vLabel21);
			this.vGroupBoxPAYBOX.Location = new System.Drawing.Point(6, 33);
			this.vGroupBoxPAYBOX.Name = "vGroupBoxPAYBOX";
			this.vGroupBoxPAYBOX.Size = new System.Drawing.Size(395, 242);
			this.vGroupBoxPAYBOX.TabIndex = 1;
			this.vGroupBoxPAYBOX.TabStop = false;
			this.vGroupBoxPAYBOX.Text = "Configuration du kit PAYBOX";
			// 
			// vLabel21
			// 
			this.vLabel21.AutoSize = true;
			this.vLabel21.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel21.Location = new System.Drawing.Point(6, 104);
			this.vLabel21.Name = "vLabel21";
			this.vLabel21.Size = new System.Drawing.Size(53, 13);
			this.vLabel21.TabIndex = 5;
			this.vLabel21.Text = "Identifiant";
			// 
			// vLabel22
			// 
			this.vLabel22.AutoSize = true;
			this.vLabel22.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel22.Location = new System.Drawing.Point(6, 52);
			this.vLabel22.Name = "vLabel22";
			this.vLabel22.Size = new System.Drawing.Size(31, 13);
			this.vLabel22.TabIndex = 1;
			this.vLabel22.Text = "Site :";
			// 
			// vLabel23
			// 
			this.vLabel23.AutoSize = true;
			this.vLabel23.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel23.Location = new System.Drawing.Point(6, 78);
			this.vLabel23.Name = "vLabel23";
			this.vLabel23.Size = new System.Drawing.Size(39, 13);
			this.vLabel23.TabIndex = 3;
			this.vLabel23.Text = "Rang :";
			// 
			// vLabel24
			// 
			this.vLabel24.AutoSize = true;
			this.vLabel24.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel24.Location = new System.Drawing.Point(6, 130);
			this.vLabel24.Name = "vLabel24";
			this.vLabel24.Size = new System.Drawing.Size(72, 13);
			this.vLabel24.TabIndex = 7;
			this.vLabel24.Text = "Code devise :";
			// 
			// vCheckBoxPAYBOX_TESTMODE
			// 
			this.vCheckBoxPAYBOX_TESTMODE.AutoSize = true;
			this.vCheckBoxPAYBOX_TESTMODE.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxPAYBOX_TESTMODE.ImageFromIconPack = null;
			this.vCheckBoxPAYBOX_TESTMODE.Location = new System.Drawing.Point(73, 26);
			this.vCheckBoxPAYBOX_TESTMODE.Name = "vCheckBoxPAYBOX_TESTMODE";
			this.vCheckBoxPAYBOX_TESTMODE.Size = new System.Drawing.Size(93, 17);
			this.vCheckBoxPAYBOX_TESTMODE.TabIndex = 0;
			this.vCheckBoxPAYBOX_TESTMODE.Text = "Mode de tests";
			this.vCheckBoxPAYBOX_TESTMODE.UseVisualStyleBackColor = true;
			this.vCheckBoxPAYBOX_TESTMODE.CheckedChanged += new System.EventHandler(this.vCheckBoxPAYBOX_TESTMODE_CheckedChanged);
			// 
			// vTextBoxPAYBOX_SITE
			// 
			this.vTextBoxPAYBOX_SITE.ForceColor = false;
			this.vTextBoxPAYBOX_SITE.Location = new System.Drawing.Point(73, 49);
			this.vTextBoxPAYBOX_SITE.Name = "vTextBoxPAYBOX_SITE";
			this.vTextBoxPAYBOX_SITE.Size = new System.Drawing.Size(184, 20);
			this.vTextBoxPAYBOX_SITE.SupportTransparency = false;
			this.vTextBoxPAYBOX_SITE.TabIndex = 2;
			this.vTextBoxPAYBOX_SITE.TextInterieur = "";
			this.vTextBoxPAYBOX_SITE.TextChanged += new System.EventHandler(this.vTextBoxPAYBOX_SITE_TextChanged);
			// 
			// vTextBoxPAYBOX_RANG
			// 
			this.vTextBoxPAYBOX_RANG.ForceColor = false;
			this.vTextBoxPAYBOX_RANG.Location = new System.Drawing.Point(73, 75);
			this.vTextBoxPAYBOX_RANG.Name = "vTextBoxPAYBOX_RANG";
			this.vTextBoxPAYBOX_RANG.Size = new System.Drawing.Size(184, 20);
			this.vTextBoxPAYBOX_RANG.SupportTransparency = false;
			this.vTextBoxPAYBOX_RANG.TabIndex = 4;
			this.vTextBoxPAYBOX_RANG.TextInterieur = "";
			this.vTextBoxPAYBOX_RANG.TextChanged += new System.EventHandler(this.vTextBoxPAYBOX_RANG_TextChanged);
			// 
			// vTextBoxPAYBOX_IDENTIFIANT
			// 
			this.vTextBoxPAYBOX_IDENTIFIANT.ForceColor = false;
			this.vTextBoxPAYBOX_IDENTIFIANT.Location = new System.Drawing.Point(73, 101);
			this.vTextBoxPAYBOX_IDENTIFIANT.Name = "vTextBoxPAYBOX_IDENTIFIANT";
			this.vTextBoxPAYBOX_IDENTIFIANT.Size = new System.Drawing.Size(184, 20);
			this.vTextBoxPAYBOX_IDENTIFIANT.SupportTransparency = false;
			this.vTextBoxPAYBOX_IDENTIFIANT.TabIndex = 6;
			this.vTextBoxPAYBOX_IDENTIFIANT.TextInterieur = "";
			this.vTextBoxPAYBOX_IDENTIFIANT.TextChanged += new System.EventHandler(this.vTextBoxPAYBOX_IDENTIFIANT_TextChanged);
			// 
			// vNumericUpDownOrdrePAYBOX
			// 
			this.vNumericUpDownOrdrePAYBOX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vNumericUpDownOrdrePAYBOX.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownOrdrePAYBOX.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownOrdrePAYBOX.Location = new System.Drawing.Point(343, 23);
			this.vNumericUpDownOrdrePAYBOX.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.vNumericUpDownOrdrePAYBOX.Name = "vNumericUpDownOrdrePAYBOX";
			this.vNumericUpDownOrdrePAYBOX.Size = new System.Drawing.Size(46, 20);
			this.vNumericUpDownOrdrePAYBOX.TabIndex = 6;
			this.vNumericUpDownOrdrePAYBOX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.vNumericUpDownOrdrePAYBOX.DataChanged += new System.EventHandler(this.vNumericUpDownOrdrePAYBOX_DataChanged);
			// 
			// vTextBoxPAYBOX_DEVISE
			// 
			this.vTextBoxPAYBOX_DEVISE.ForceColor = false;
			this.vTextBoxPAYBOX_DEVISE.Location = new System.Drawing.Point(103, 127);
			this.vTextBoxPAYBOX_DEVISE.Name = "vTextBoxPAYBOX_DEVISE";
			this.vTextBoxPAYBOX_DEVISE.Size = new System.Drawing.Size(70, 20);
			this.vTextBoxPAYBOX_DEVISE.SupportTransparency = false;
			this.vTextBoxPAYBOX_DEVISE.TabIndex = 8;
			this.vTextBoxPAYBOX_DEVISE.TextInterieur = "";
			this.vTextBoxPAYBOX_DEVISE.TextChanged += new System.EventHandler(this.vTextBoxPAYBOX_DEVISE_TextChanged);
			// 
			// vLabel20
			// 
			this.vLabel20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel20.AutoSize = true;
			this.vLabel20.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel20.Location = new System.Drawing.Point(243, 27);
			this.vLabel20.Name = "vLabel20";
			this.vLabel20.Size = new System.Drawing.Size(94, 13);
			this.vLabel20.TabIndex = 7;
			this.vLabel20.Text = "Ordre d\'affichage :";
			// 
			// vTextBoxPAYBOX_TYPEREG
			// 
			this.vTextBoxPAYBOX_TYPEREG.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.vTextBoxPAYBOX_TYPEREG.ForceColor = false;
			this.vTextBoxPAYBOX_TYPEREG.Location = new System.Drawing.Point(103, 153);
			this.vTextBoxPAYBOX_TYPEREG.Name = "vTextBoxPAYBOX_TYPEREG";
			this.vTextBoxPAYBOX_TYPEREG.Size = new System.Drawing.Size(42, 20);
			this.vTextBoxPAYBOX_TYPEREG.SupportTransparency = false;
			this.vTextBoxPAYBOX_TYPEREG.TabIndex = 9;
			this.vTextBoxPAYBOX_TYPEREG.TextInterieur = "";
			this.vTextBoxPAYBOX_TYPEREG.TextChanged += new System.EventHandler(this.vTextBoxPAYBOX_TYPEREG_TextChanged);
			// 
			// vLabel45
			// 
			this.vLabel45.AutoSize = true;
			this.vLabel45.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel45.Location = new System.Drawing.Point(6, 156);
			this.vLabel45.Name = "vLabel45";
			this.vLabel45.Size = new System.Drawing.Size(90, 13);
			this.vLabel45.TabIndex = 18;
			this.vLabel45.Text = "Code règlement : ";
			// 
			// vLabel51
			// 
			this.vLabel51.AutoSize = true;
			this.vLabel51.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel51.Location = new System.Drawing.Point(6, 182);
			this.vLabel51.Name = "vLabel51";
			this.vLabel51.Size = new System.Drawing.Size(56, 13);
			this.vLabel51.TabIndex = 19;
			this.vLabel51.Text = "Clé HMAC";
			// 
			// vTextBoxPAYBOX_HMAC
			// 
			this.vTextBoxPAYBOX_HMAC.ForceColor = false;
			this.vTextBoxPAYBOX_HMAC.Location = new System.Drawing.Point(73, 179);
			this.vTextBoxPAYBOX_HMAC.Name = "vTextBoxPAYBOX_HMAC";
			this.vTextBoxPAYBOX_HMAC.Size = new System.Drawing.Size(306, 20);
			this.vTextBoxPAYBOX_HMAC.SupportTransparency = false;
			this.vTextBoxPAYBOX_HMAC.TabIndex = 20;
			this.vTextBoxPAYBOX_HMAC.TextInterieur = "";
			this.vTextBoxPAYBOX_HMAC.TextChanged += new System.EventHandler(this.vTextBoxPAYBOX_HMAC_TextChanged);
			// 
			// vTabPageSIPS
			// 
			this.vTabPageSIPS.Controls.Add(this.vGroupBoxSIPS);
			this.vTabPageSIPS.Controls.Add(this.vCheckBoxSIPSUse);
			this.vTabPageSIPS.Controls.Add(this.vExplainations2);
			this.vTabPageSIPS.Location = new System.Drawing.Point(4, 22);
			this.vTabPageSIPS.Name = "vTabPageSIPS";
			this.vTabPageSIPS.Size = new System.Drawing.Size(404, 278);
			this.vTabPageSIPS.TabIndex = 2;
			this.vTabPageSIPS.Text = "SIPS";
			// 
			// vExplainations2
			// 
			this.vExplainations2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vExplainations2.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations2.ColorFix = true;
			this.vExplainations2.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations2.Image = null;
			this.vExplainations2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations2.Location = new System.Drawing.Point(3, 10);
			this.vExplainations2.Name = "vExplainations2";
			this.vExplainations2.Size = new System.Drawing.Size(398, 32);
			this.vExplainations2.TabIndex = 0;
			this.vExplainations2.Text = "SIPS est un kit de paiement utilisé par de nombreuses banques pour vous proposer " +
    "leur service de paiement sur internet.";
			this.vExplainations2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vCheckBoxSIPSUse
			// 
			this.vCheckBoxSIPSUse.AutoSize = true;
			this.vCheckBoxSIPSUse.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxSIPSUse.ImageFromIconPack = null;
			this.vCheckBoxSIPSUse.Location = new System.Drawing.Point(6, 45);
			this.vCheckBoxSIPSUse.Name = "vCheckBoxSIPSUse";
			this.vCheckBoxSIPSUse.Size = new System.Drawing.Size(84, 17);
			this.vCheckBoxSIPSUse.TabIndex = 1;
			this.vCheckBoxSIPSUse.Text = "Utiliser SIPS";
			this.vCheckBoxSIPSUse.UseVisualStyleBackColor = true;
			this.vCheckBoxSIPSUse.CheckedChanged += new System.EventHandler(this.vCheckBoxSIPSUse_CheckedChanged);
			// 
			// vGroupBoxSIPS
			// 
			this.vGroupBoxSIPS.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBoxSIPS.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxSIPS.Controls.Add(this.vLabel46);
			this.vGroupBoxSIPS.Controls.Add(this.vTextBoxSIPS_TYPEREG);
			this.vGroupBoxSIPS.Controls.Add(this.vLabel19);
			this.vGroupBoxSIPS.Controls.Add(this.avComboBoxEnumSIPSKit);
			this.vGroupBoxSIPS.Controls.Add(this.vNumericUpDownOrdreSIPS);
			this.vGroupBoxSIPS.Controls.Add(this.vNumericUpDownSIPSCaptureDays);
			this.vGroupBoxSIPS.Controls.Add(this.vTextBoxSIPSCountry);
			this.vGroupBoxSIPS.Controls.Add(this.vTextBoxSIPSCurrency);
			this.vGroupBoxSIPS.Controls.Add(this.vTextBoxSIPSMerchant);
			this.vGroupBoxSIPS.Controls.Add(this.vButtonSIPSKey);
			this.vGroupBoxSIPS.Controls.Add(this.vLabel10);
			this.vGroupBoxSIPS.Controls.Add(this.vLabel9);
			this.vGroupBoxSIPS.Controls.Add(this.vLabel8);
			this.vGroupBoxSIPS.Controls.Add(this.vLabel7);
			this.vGroupBoxSIPS.Controls.Add(this.vLabel6);
			this.vGroupBoxSIPS.Controls.Add(this.vLabel5);
			this.vGroupBoxSIPS.Location = new System.Drawing.Point(6, 68);
			this.vGroupBoxSIPS.Name = "vGroupBoxSIPS";
			this.vGroupBoxSIPS.Size = new System.Drawing.Size(395, 207);
			this.vGroupBoxSIPS.TabIndex = 2;
			this.vGroupBoxSIPS.TabStop = false;
			this.vGroupBoxSIPS.Text = "Configuration de SIPS";
			// 
			// vLabel5
			// 
			this.vLabel5.AutoSize = true;
			this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel5.Location = new System.Drawing.Point(6, 24);
			this.vLabel5.Name = "vLabel5";
			this.vLabel5.Size = new System.Drawing.Size(93, 13);
			this.vLabel5.TabIndex = 0;
			this.vLabel5.Text = "Type de kit SIPS :";
			// 
			// vLabel6
			// 
			this.vLabel6.AutoSize = true;
			this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel6.Location = new System.Drawing.Point(10, 51);
			this.vLabel6.Name = "vLabel6";
			this.vLabel6.Size = new System.Drawing.Size(89, 13);
			this.vLabel6.TabIndex = 2;
			this.vLabel6.Text = "ID MARCHAND :";
			// 
			// vLabel7
			// 
			this.vLabel7.AutoSize = true;
			this.vLabel7.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel7.Location = new System.Drawing.Point(10, 75);
			this.vLabel7.Name = "vLabel7";
			this.vLabel7.Size = new System.Drawing.Size(77, 13);
			this.vLabel7.TabIndex = 4;
			this.vLabel7.Text = "ID MONNAIE :";
			// 
			// vLabel8
			// 
			this.vLabel8.AutoSize = true;
			this.vLabel8.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel8.Location = new System.Drawing.Point(10, 98);
			this.vLabel8.Name = "vLabel8";
			this.vLabel8.Size = new System.Drawing.Size(139, 13);
			this.vLabel8.TabIndex = 6;
			this.vLabel8.Text = "CODE PAYS MARCHAND :";
			// 
			// vLabel9
			// 
			this.vLabel9.AutoSize = true;
			this.vLabel9.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel9.Location = new System.Drawing.Point(10, 161);
			this.vLabel9.Name = "vLabel9";
			this.vLabel9.Size = new System.Drawing.Size(378, 13);
			this.vLabel9.TabIndex = 10;
			this.vLabel9.Text = "Ne pas valider les transactions avant (0 pour validation automatique, en jours) :" +
    "";
			// 
			// vLabel10
			// 
			this.vLabel10.AutoSize = true;
			this.vLabel10.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel10.Location = new System.Drawing.Point(10, 131);
			this.vLabel10.Name = "vLabel10";
			this.vLabel10.Size = new System.Drawing.Size(101, 13);
			this.vLabel10.TabIndex = 8;
			this.vLabel10.Text = "CLE MARCHAND : ";
			// 
			// vButtonSIPSKey
			// 
			this.vButtonSIPSKey.IconSize = 32;
			this.vButtonSIPSKey.ImageFromIconPack = null;
			this.vButtonSIPSKey.Location = new System.Drawing.Point(136, 126);
			this.vButtonSIPSKey.MultiLineLabel = true;
			this.vButtonSIPSKey.Name = "vButtonSIPSKey";
			this.vButtonSIPSKey.Size = new System.Drawing.Size(243, 23);
			this.vButtonSIPSKey.TabIndex = 9;
			this.vButtonSIPSKey.Text = "Choisir le fichier contenant la clé marchand";
			this.vButtonSIPSKey.UseVisualStyleBackColor = true;
			this.vButtonSIPSKey.Click += new System.EventHandler(this.vButtonSIPSKey_Click);
			// 
			// vTextBoxSIPSMerchant
			// 
			this.vTextBoxSIPSMerchant.ForceColor = false;
			this.vTextBoxSIPSMerchant.Location = new System.Drawing.Point(105, 48);
			this.vTextBoxSIPSMerchant.Name = "vTextBoxSIPSMerchant";
			this.vTextBoxSIPSMerchant.Size = new System.Drawing.Size(220, 20);
			this.vTextBoxSIPSMerchant.SupportTransparency = false;
			this.vTextBoxSIPSMerchant.TabIndex = 3;
			this.vTextBoxSIPSMerchant.TextInterieur = "";
			this.vTextBoxSIPSMerchant.TextChanged += new System.EventHandler(this.vTextBoxSIPSMerchant_TextChanged);
			// 
			// vTextBoxSIPSCurrency
			// 
			this.vTextBoxSIPSCurrency.ForceColor = false;
			this.vTextBoxSIPSCurrency.Location = new System.Drawing.Point(105, 74);
			this.vTextBoxSIPSCurrency.Name = "vTextBoxSIPSCurrency";
			this.vTextBoxSIPSCurrency.Size = new System.Drawing.Size(75, 20);
			this.vTextBoxSIPSCurrency.SupportTransparency = false;
			this.vTextBoxSIPSCurrency.TabIndex = 5;
			this.vTextBoxSIPSCurrency.TextInterieur = "";
			this.vTextBoxSIPSCurrency.TextChanged += new System.EventHandler(this.vTextBoxSIPSCurrency_TextChanged);
			// 
			// vTextBoxSIPSCountry
			// 
			this.vTextBoxSIPSCountry.ForceColor = false;
			this.vTextBoxSIPSCountry.Location = new System.Drawing.Point(155, 95);
			this.vTextBoxSIPSCountry.Name = "vTextBoxSIPSCountry";
			this.vTextBoxSIPSCountry.Size = new System.Drawing.Size(43, 20);
			this.vTextBoxSIPSCountry.SupportTransparency = false;
			this.vTextBoxSIPSCountry.TabIndex = 7;
			this.vTextBoxSIPSCountry.TextInterieur = "";
			this.vTextBoxSIPSCountry.TextChanged += new System.EventHandler(this.vTextBoxSIPSCountry_TextChanged);
			// 
			// vNumericUpDownSIPSCaptureDays
			// 
			this.vNumericUpDownSIPSCaptureDays.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownSIPSCaptureDays.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownSIPSCaptureDays.Location = new System.Drawing.Point(13, 180);
			this.vNumericUpDownSIPSCaptureDays.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.vNumericUpDownSIPSCaptureDays.Name = "vNumericUpDownSIPSCaptureDays";
			this.vNumericUpDownSIPSCaptureDays.Size = new System.Drawing.Size(71, 21);
			this.vNumericUpDownSIPSCaptureDays.TabIndex = 11;
			this.vNumericUpDownSIPSCaptureDays.ValueChanged += new System.EventHandler(this.vNumericUpDownSIPSCaptureDays_ValueChanged);
			// 
			// vNumericUpDownOrdreSIPS
			// 
			this.vNumericUpDownOrdreSIPS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vNumericUpDownOrdreSIPS.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownOrdreSIPS.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownOrdreSIPS.Location = new System.Drawing.Point(342, 19);
			this.vNumericUpDownOrdreSIPS.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.vNumericUpDownOrdreSIPS.Name = "vNumericUpDownOrdreSIPS";
			this.vNumericUpDownOrdreSIPS.Size = new System.Drawing.Size(46, 20);
			this.vNumericUpDownOrdreSIPS.TabIndex = 6;
			this.vNumericUpDownOrdreSIPS.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.vNumericUpDownOrdreSIPS.DataChanged += new System.EventHandler(this.vNumericUpDownOrdreSIPS_DataChanged);
			// 
			// avComboBoxEnumSIPSKit
			// 
			this.avComboBoxEnumSIPSKit.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.avComboBoxEnumSIPSKit.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.avComboBoxEnumSIPSKit.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.avComboBoxEnumSIPSKit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.avComboBoxEnumSIPSKit.DropDownWidth = 93;
			this.avComboBoxEnumSIPSKit.Enumeration = "piu_iCatalog.Parametrage.PaymentsConfig.SIPSSuppliers";
			this.avComboBoxEnumSIPSKit.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.avComboBoxEnumSIPSKit.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.avComboBoxEnumSIPSKit.FormattingEnabled = true;
			this.avComboBoxEnumSIPSKit.Location = new System.Drawing.Point(105, 19);
			this.avComboBoxEnumSIPSKit.Name = "avComboBoxEnumSIPSKit";
			this.avComboBoxEnumSIPSKit.Size = new System.Drawing.Size(121, 21);
			this.avComboBoxEnumSIPSKit.TabIndex = 1;
			this.avComboBoxEnumSIPSKit.SelectedIndexChanged += new System.EventHandler(this.avComboBoxEnumSIPSKit_SelectedIndexChanged);
			// 
			// vLabel19
			// 
			this.vLabel19.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel19.AutoSize = true;
			this.vLabel19.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel19.Location = new System.Drawing.Point(242, 23);
			this.vLabel19.Name = "vLabel19";
			this.vLabel19.Size = new System.Drawing.Size(94, 13);
			this.vLabel19.TabIndex = 7;
			this.vLabel19.Text = "Ordre d\'affichage :";
			// 
			// vTextBoxSIPS_TYPEREG
			// 
			this.vTextBoxSIPS_TYPEREG.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.vTextBoxSIPS_TYPEREG.ForceColor = false;
			this.vTextBoxSIPS_TYPEREG.Location = new System.Drawing.Point(340, 95);
			this.vTextBoxSIPS_TYPEREG.Name = "vTextBoxSIPS_TYPEREG";
			this.vTextBoxSIPS_TYPEREG.Size = new System.Drawing.Size(48, 20);
			this.vTextBoxSIPS_TYPEREG.SupportTransparency = false;
			this.vTextBoxSIPS_TYPEREG.TabIndex = 12;
			this.vTextBoxSIPS_TYPEREG.TextInterieur = "";
			this.vTextBoxSIPS_TYPEREG.TextChanged += new System.EventHandler(this.vTextBoxSIPS_TYPEREG_TextChanged);
			// 
			// vLabel46
			// 
			this.vLabel46.AutoSize = true;
			this.vLabel46.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel46.Location = new System.Drawing.Point(246, 98);
			this.vLabel46.Name = "vLabel46";
			this.vLabel46.Size = new System.Drawing.Size(90, 13);
			this.vLabel46.TabIndex = 18;
			this.vLabel46.Text = "Code règlement : ";
			// 
			// vTabPagePayPaypal
			// 
			this.vTabPagePayPaypal.Controls.Add(this.vCheckBoxUsePAYPAL);
			this.vTabPagePayPaypal.Controls.Add(this.vGroupBoxPayPal);
			this.vTabPagePayPaypal.Location = new System.Drawing.Point(4, 22);
			this.vTabPagePayPaypal.Name = "vTabPagePayPaypal";
			this.vTabPagePayPaypal.Padding = new System.Windows.Forms.Padding(3);
			this.vTabPagePayPaypal.Size = new System.Drawing.Size(404, 278);
			this.vTabPagePayPaypal.TabIndex = 1;
			this.vTabPagePayPaypal.Text = "PayPal";
			this.vTabPagePayPaypal.UseVisualStyleBackColor = true;
			// 
			// vGroupBoxPayPal
			// 
			this.vGroupBoxPayPal.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxPayPal.Controls.Add(this.vLabel47);
			this.vGroupBoxPayPal.Controls.Add(this.vTextBoxPAYPAL_TYPEREG);
			this.vGroupBoxPayPal.Controls.Add(this.vLabel18);
			this.vGroupBoxPayPal.Controls.Add(this.vCheckBox_PAYPAL_TESTMODE);
			this.vGroupBoxPayPal.Controls.Add(this.vNumericUpDownOrdrePAYPAL);
			this.vGroupBoxPayPal.Controls.Add(this.vLabel35);
			this.vGroupBoxPayPal.Controls.Add(this.vCheckBox_PAYPAL_MAIL);
			this.vGroupBoxPayPal.Controls.Add(this.vLabel34);
			this.vGroupBoxPayPal.Controls.Add(this.vCheckBox_PAYPAL_DEVISE);
			this.vGroupBoxPayPal.Location = new System.Drawing.Point(6, 33);
			this.vGroupBoxPayPal.Name = "vGroupBoxPayPal";
			this.vGroupBoxPayPal.Size = new System.Drawing.Size(392, 239);
			this.vGroupBoxPayPal.TabIndex = 0;
			this.vGroupBoxPayPal.TabStop = false;
			this.vGroupBoxPayPal.Text = "Configuration Paypal";
			// 
			// vCheckBox_PAYPAL_DEVISE
			// 
			this.vCheckBox_PAYPAL_DEVISE.ForceColor = false;
			this.vCheckBox_PAYPAL_DEVISE.Location = new System.Drawing.Point(102, 74);
			this.vCheckBox_PAYPAL_DEVISE.Name = "vCheckBox_PAYPAL_DEVISE";
			this.vCheckBox_PAYPAL_DEVISE.Size = new System.Drawing.Size(51, 20);
			this.vCheckBox_PAYPAL_DEVISE.SupportTransparency = false;
			this.vCheckBox_PAYPAL_DEVISE.TabIndex = 3;
			this.vCheckBox_PAYPAL_DEVISE.TextInterieur = "";
			this.vCheckBox_PAYPAL_DEVISE.TextChanged += new System.EventHandler(this.vCheckBox_PAYPAL_DEVISE_TextChanged);
			// 
			// vLabel34
			// 
			this.vLabel34.AutoSize = true;
			this.vLabel34.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel34.Location = new System.Drawing.Point(6, 51);
			this.vLabel34.Name = "vLabel34";
			this.vLabel34.Size = new System.Drawing.Size(85, 13);
			this.vLabel34.TabIndex = 1;
			this.vLabel34.Text = "Mail marchand : ";
			// 
			// vCheckBox_PAYPAL_MAIL
			// 
			this.vCheckBox_PAYPAL_MAIL.ForceColor = false;
			this.vCheckBox_PAYPAL_MAIL.Location = new System.Drawing.Point(102, 48);
			this.vCheckBox_PAYPAL_MAIL.Name = "vCheckBox_PAYPAL_MAIL";
			this.vCheckBox_PAYPAL_MAIL.Size = new System.Drawing.Size(160, 20);
			this.vCheckBox_PAYPAL_MAIL.SupportTransparency = false;
			this.vCheckBox_PAYPAL_MAIL.TabIndex = 1;
			this.vCheckBox_PAYPAL_MAIL.TextInterieur = "";
			this.vCheckBox_PAYPAL_MAIL.TextChanged += new System.EventHandler(this.vCheckBox_PAYPAL_MAIL_TextChanged);
			// 
			// vLabel35
			// 
			this.vLabel35.AutoSize = true;
			this.vLabel35.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel35.Location = new System.Drawing.Point(6, 77);
			this.vLabel35.Name = "vLabel35";
			this.vLabel35.Size = new System.Drawing.Size(49, 13);
			this.vLabel35.TabIndex = 2;
			this.vLabel35.Text = "Devise : ";
			// 
			// vNumericUpDownOrdrePAYPAL
			// 
			this.vNumericUpDownOrdrePAYPAL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vNumericUpDownOrdrePAYPAL.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownOrdrePAYPAL.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownOrdrePAYPAL.Location = new System.Drawing.Point(340, 21);
			this.vNumericUpDownOrdrePAYPAL.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.vNumericUpDownOrdrePAYPAL.Name = "vNumericUpDownOrdrePAYPAL";
			this.vNumericUpDownOrdrePAYPAL.Size = new System.Drawing.Size(46, 20);
			this.vNumericUpDownOrdrePAYPAL.TabIndex = 6;
			this.vNumericUpDownOrdrePAYPAL.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.vNumericUpDownOrdrePAYPAL.DataChanged += new System.EventHandler(this.vNumericUpDownOrdrePAYPAL_DataChanged);
			// 
			// vCheckBox_PAYPAL_TESTMODE
			// 
			this.vCheckBox_PAYPAL_TESTMODE.AutoSize = true;
			this.vCheckBox_PAYPAL_TESTMODE.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBox_PAYPAL_TESTMODE.ImageFromIconPack = null;
			this.vCheckBox_PAYPAL_TESTMODE.Location = new System.Drawing.Point(102, 24);
			this.vCheckBox_PAYPAL_TESTMODE.Name = "vCheckBox_PAYPAL_TESTMODE";
			this.vCheckBox_PAYPAL_TESTMODE.Size = new System.Drawing.Size(93, 17);
			this.vCheckBox_PAYPAL_TESTMODE.TabIndex = 0;
			this.vCheckBox_PAYPAL_TESTMODE.Text = "Mode de tests";
			this.vCheckBox_PAYPAL_TESTMODE.UseVisualStyleBackColor = true;
			this.vCheckBox_PAYPAL_TESTMODE.CheckedChanged += new System.EventHandler(this.vCheckBox_PAYPAL_TESTMODE_CheckedChanged);
			// 
			// vLabel18
			// 
			this.vLabel18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel18.AutoSize = true;
			this.vLabel18.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel18.Location = new System.Drawing.Point(240, 25);
			this.vLabel18.Name = "vLabel18";
			this.vLabel18.Size = new System.Drawing.Size(94, 13);
			this.vLabel18.TabIndex = 7;
			this.vLabel18.Text = "Ordre d\'affichage :";
			// 
			// vTextBoxPAYPAL_TYPEREG
			// 
			this.vTextBoxPAYPAL_TYPEREG.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.vTextBoxPAYPAL_TYPEREG.ForceColor = false;
			this.vTextBoxPAYPAL_TYPEREG.Location = new System.Drawing.Point(102, 100);
			this.vTextBoxPAYPAL_TYPEREG.Name = "vTextBoxPAYPAL_TYPEREG";
			this.vTextBoxPAYPAL_TYPEREG.Size = new System.Drawing.Size(51, 20);
			this.vTextBoxPAYPAL_TYPEREG.SupportTransparency = false;
			this.vTextBoxPAYPAL_TYPEREG.TabIndex = 8;
			this.vTextBoxPAYPAL_TYPEREG.TextInterieur = "";
			this.vTextBoxPAYPAL_TYPEREG.TextChanged += new System.EventHandler(this.vTextBoxPAYPAL_TYPEREG_TextChanged);
			// 
			// vLabel47
			// 
			this.vLabel47.AutoSize = true;
			this.vLabel47.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel47.Location = new System.Drawing.Point(6, 103);
			this.vLabel47.Name = "vLabel47";
			this.vLabel47.Size = new System.Drawing.Size(90, 13);
			this.vLabel47.TabIndex = 18;
			this.vLabel47.Text = "Code règlement : ";
			// 
			// vCheckBoxUsePAYPAL
			// 
			this.vCheckBoxUsePAYPAL.AutoSize = true;
			this.vCheckBoxUsePAYPAL.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxUsePAYPAL.ImageFromIconPack = null;
			this.vCheckBoxUsePAYPAL.Location = new System.Drawing.Point(6, 10);
			this.vCheckBoxUsePAYPAL.Name = "vCheckBoxUsePAYPAL";
			this.vCheckBoxUsePAYPAL.Size = new System.Drawing.Size(92, 17);
			this.vCheckBoxUsePAYPAL.TabIndex = 0;
			this.vCheckBoxUsePAYPAL.Text = "Utiliser Paypal";
			this.vCheckBoxUsePAYPAL.UseVisualStyleBackColor = true;
			this.vCheckBoxUsePAYPAL.CheckedChanged += new System.EventHandler(this.vCheckBoxUsePAYPAL_CheckedChanged);
			// 
			// vTabPagePayCheckSwift
			// 
			this.vTabPagePayCheckSwift.Controls.Add(this.vCheckBoxVirementUse);
			this.vTabPagePayCheckSwift.Controls.Add(this.vGroupBoxVirement);
			this.vTabPagePayCheckSwift.Controls.Add(this.vGroupBoxCheque);
			this.vTabPagePayCheckSwift.Controls.Add(this.vCheckBoxChequeUse);
			this.vTabPagePayCheckSwift.Location = new System.Drawing.Point(4, 22);
			this.vTabPagePayCheckSwift.Name = "vTabPagePayCheckSwift";
			this.vTabPagePayCheckSwift.Padding = new System.Windows.Forms.Padding(3);
			this.vTabPagePayCheckSwift.Size = new System.Drawing.Size(404, 278);
			this.vTabPagePayCheckSwift.TabIndex = 0;
			this.vTabPagePayCheckSwift.Text = "Chq.&Vir.";
			this.vTabPagePayCheckSwift.UseVisualStyleBackColor = true;
			// 
			// vCheckBoxVirementUse
			// 
			this.vCheckBoxVirementUse.AutoSize = true;
			this.vCheckBoxVirementUse.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxVirementUse.ImageFromIconPack = null;
			this.vCheckBoxVirementUse.Location = new System.Drawing.Point(6, 167);
			this.vCheckBoxVirementUse.Name = "vCheckBoxVirementUse";
			this.vCheckBoxVirementUse.Size = new System.Drawing.Size(219, 17);
			this.vCheckBoxVirementUse.TabIndex = 2;
			this.vCheckBoxVirementUse.Text = "Utiliser le paiement par virement bancaire";
			this.vCheckBoxVirementUse.UseVisualStyleBackColor = true;
			this.vCheckBoxVirementUse.CheckedChanged += new System.EventHandler(this.vCheckBoxVirementUse_CheckedChanged);
			// 
			// vGroupBoxVirement
			// 
			this.vGroupBoxVirement.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxVirement.Controls.Add(this.vLabel36);
			this.vGroupBoxVirement.Controls.Add(this.vTextBoxVIRCompte);
			this.vGroupBoxVirement.Controls.Add(this.vNumericUpDownOrdreVIR);
			this.vGroupBoxVirement.Controls.Add(this.vLabel16);
			this.vGroupBoxVirement.Location = new System.Drawing.Point(6, 190);
			this.vGroupBoxVirement.Name = "vGroupBoxVirement";
			this.vGroupBoxVirement.Size = new System.Drawing.Size(392, 82);
			this.vGroupBoxVirement.TabIndex = 3;
			this.vGroupBoxVirement.TabStop = false;
			this.vGroupBoxVirement.Text = "Paiement par virement bancaire";
			// 
			// vLabel16
			// 
			this.vLabel16.AutoSize = true;
			this.vLabel16.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel16.Location = new System.Drawing.Point(6, 40);
			this.vLabel16.Name = "vLabel16";
			this.vLabel16.Size = new System.Drawing.Size(275, 13);
			this.vLabel16.TabIndex = 0;
			this.vLabel16.Text = "Numéro de compte complet nécessaire pour le virement :";
			// 
			// vNumericUpDownOrdreVIR
			// 
			this.vNumericUpDownOrdreVIR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vNumericUpDownOrdreVIR.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownOrdreVIR.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownOrdreVIR.Location = new System.Drawing.Point(337, 19);
			this.vNumericUpDownOrdreVIR.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.vNumericUpDownOrdreVIR.Name = "vNumericUpDownOrdreVIR";
			this.vNumericUpDownOrdreVIR.Size = new System.Drawing.Size(46, 20);
			this.vNumericUpDownOrdreVIR.TabIndex = 6;
			this.vNumericUpDownOrdreVIR.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.vNumericUpDownOrdreVIR.DataChanged += new System.EventHandler(this.vNumericUpDownOrdreVIR_DataChanged);
			// 
			// vTextBoxVIRCompte
			// 
			this.vTextBoxVIRCompte.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxVIRCompte.ForceColor = false;
			this.vTextBoxVIRCompte.Location = new System.Drawing.Point(6, 56);
			this.vTextBoxVIRCompte.Name = "vTextBoxVIRCompte";
			this.vTextBoxVIRCompte.Size = new System.Drawing.Size(377, 20);
			this.vTextBoxVIRCompte.SupportTransparency = false;
			this.vTextBoxVIRCompte.TabIndex = 1;
			this.vTextBoxVIRCompte.TextInterieur = "";
			this.vTextBoxVIRCompte.TextChanged += new System.EventHandler(this.vTextBoxVIRCompte_TextChanged);
			// 
			// vLabel36
			// 
			this.vLabel36.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel36.AutoSize = true;
			this.vLabel36.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel36.Location = new System.Drawing.Point(237, 23);
			this.vLabel36.Name = "vLabel36";
			this.vLabel36.Size = new System.Drawing.Size(94, 13);
			this.vLabel36.TabIndex = 7;
			this.vLabel36.Text = "Ordre d\'affichage :";
			// 
			// vGroupBoxCheque
			// 
			this.vGroupBoxCheque.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBoxCheque.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxCheque.Controls.Add(this.vTextBoxCHQAdresse);
			this.vGroupBoxCheque.Controls.Add(this.vTextBoxCHQOrdre);
			this.vGroupBoxCheque.Controls.Add(this.vLabel17);
			this.vGroupBoxCheque.Controls.Add(this.vLabel15);
			this.vGroupBoxCheque.Controls.Add(this.vNumericUpDownOrdreCHQ);
			this.vGroupBoxCheque.Controls.Add(this.vLabel14);
			this.vGroupBoxCheque.Location = new System.Drawing.Point(6, 29);
			this.vGroupBoxCheque.Name = "vGroupBoxCheque";
			this.vGroupBoxCheque.Size = new System.Drawing.Size(392, 122);
			this.vGroupBoxCheque.TabIndex = 1;
			this.vGroupBoxCheque.TabStop = false;
			this.vGroupBoxCheque.Text = "Paiement par chèque bancaire";
			// 
			// vLabel14
			// 
			this.vLabel14.AutoSize = true;
			this.vLabel14.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel14.Location = new System.Drawing.Point(5, 16);
			this.vLabel14.Name = "vLabel14";
			this.vLabel14.Size = new System.Drawing.Size(177, 13);
			this.vLabel14.TabIndex = 0;
			this.vLabel14.Text = "Ordre pour les libellés des chèques :";
			// 
			// vNumericUpDownOrdreCHQ
			// 
			this.vNumericUpDownOrdreCHQ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vNumericUpDownOrdreCHQ.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownOrdreCHQ.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownOrdreCHQ.Location = new System.Drawing.Point(337, 32);
			this.vNumericUpDownOrdreCHQ.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.vNumericUpDownOrdreCHQ.Name = "vNumericUpDownOrdreCHQ";
			this.vNumericUpDownOrdreCHQ.Size = new System.Drawing.Size(46, 20);
			this.vNumericUpDownOrdreCHQ.TabIndex = 4;
			this.vNumericUpDownOrdreCHQ.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.vNumericUpDownOrdreCHQ.DataChanged += new System.EventHandler(this.vNumericUpDownOrdreCHQ_DataChanged);
			// 
			// vLabel15
			// 
			this.vLabel15.AutoSize = true;
			this.vLabel15.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel15.Location = new System.Drawing.Point(7, 55);
			this.vLabel15.Name = "vLabel15";
			this.vLabel15.Size = new System.Drawing.Size(250, 13);
			this.vLabel15.TabIndex = 2;
			this.vLabel15.Text = "Adresse postale complète où envoyer le règlement :";
			// 
			// vLabel17
			// 
			this.vLabel17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel17.AutoSize = true;
			this.vLabel17.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel17.Location = new System.Drawing.Point(237, 35);
			this.vLabel17.Name = "vLabel17";
			this.vLabel17.Size = new System.Drawing.Size(94, 13);
			this.vLabel17.TabIndex = 5;
			this.vLabel17.Text = "Ordre d\'affichage :";
			// 
			// vTextBoxCHQOrdre
			// 
			this.vTextBoxCHQOrdre.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxCHQOrdre.ForceColor = false;
			this.vTextBoxCHQOrdre.Location = new System.Drawing.Point(9, 32);
			this.vTextBoxCHQOrdre.Name = "vTextBoxCHQOrdre";
			this.vTextBoxCHQOrdre.Size = new System.Drawing.Size(206, 20);
			this.vTextBoxCHQOrdre.SupportTransparency = false;
			this.vTextBoxCHQOrdre.TabIndex = 1;
			this.vTextBoxCHQOrdre.TextInterieur = "";
			this.vTextBoxCHQOrdre.TextChanged += new System.EventHandler(this.vTextBoxCHQOrdre_TextChanged);
			// 
			// vTextBoxCHQAdresse
			// 
			this.vTextBoxCHQAdresse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxCHQAdresse.ForceColor = false;
			this.vTextBoxCHQAdresse.Location = new System.Drawing.Point(9, 71);
			this.vTextBoxCHQAdresse.Multiline = true;
			this.vTextBoxCHQAdresse.Name = "vTextBoxCHQAdresse";
			this.vTextBoxCHQAdresse.Size = new System.Drawing.Size(374, 45);
			this.vTextBoxCHQAdresse.SupportTransparency = false;
			this.vTextBoxCHQAdresse.TabIndex = 3;
			this.vTextBoxCHQAdresse.TextInterieur = "";
			this.vTextBoxCHQAdresse.TextChanged += new System.EventHandler(this.vTextBoxCHQAdresse_TextChanged);
			// 
			// vCheckBoxChequeUse
			// 
			this.vCheckBoxChequeUse.AutoSize = true;
			this.vCheckBoxChequeUse.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxChequeUse.ImageFromIconPack = null;
			this.vCheckBoxChequeUse.Location = new System.Drawing.Point(6, 6);
			this.vCheckBoxChequeUse.Name = "vCheckBoxChequeUse";
			this.vCheckBoxChequeUse.Size = new System.Drawing.Size(215, 17);
			this.vCheckBoxChequeUse.TabIndex = 0;
			this.vCheckBoxChequeUse.Text = "Utiliser le paiement par chèque bancaire";
			this.vCheckBoxChequeUse.UseVisualStyleBackColor = true;
			this.vCheckBoxChequeUse.CheckedChanged += new System.EventHandler(this.vCheckBox1_CheckedChanged);
			// 
			// vTabPage3
			// 
			this.vTabPage3.Controls.Add(this.vCheckBoxSMS);
			this.vTabPage3.Controls.Add(this.vTextBoxGA);
			this.vTabPage3.Controls.Add(this.vLabel42);
			this.vTabPage3.Controls.Add(this.vCheckBoxDNHResa);
			this.vTabPage3.Controls.Add(this.vNumericUpDownNewP);
			this.vTabPage3.Controls.Add(this.vLabel4);
			this.vTabPage3.Controls.Add(this.vCheckBoxMails);
			this.vTabPage3.Controls.Add(this.vCheckBoxPostMod);
			this.vTabPage3.Controls.Add(this.vCheckBoxGiveAdvice);
			this.vTabPage3.Controls.Add(this.vNumericUpDownCaisse);
			this.vTabPage3.Controls.Add(this.vLabel3);
			this.vTabPage3.Controls.Add(this.vGroupBox1);
			this.vTabPage3.Controls.Add(this.vCheckBoxStockDiffere);
			this.vTabPage3.Controls.Add(this.vCheckBoxPreparateur);
			this.vTabPage3.Controls.Add(this.vCheckBoxClosed);
			this.vTabPage3.Location = new System.Drawing.Point(4, 22);
			this.vTabPage3.Name = "vTabPage3";
			this.vTabPage3.Size = new System.Drawing.Size(415, 381);
			this.vTabPage3.TabIndex = 2;
			this.vTabPage3.Text = "Options";
			// 
			// vCheckBoxClosed
			// 
			this.vCheckBoxClosed.AutoSize = true;
			this.vCheckBoxClosed.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxClosed.ImageFromIconPack = null;
			this.vCheckBoxClosed.Location = new System.Drawing.Point(302, 17);
			this.vCheckBoxClosed.Name = "vCheckBoxClosed";
			this.vCheckBoxClosed.Size = new System.Drawing.Size(95, 17);
			this.vCheckBoxClosed.TabIndex = 1;
			this.vCheckBoxClosed.Text = "Magasin &fermé";
			this.vCheckBoxClosed.UseVisualStyleBackColor = true;
			// 
			// vCheckBoxPreparateur
			// 
			this.vCheckBoxPreparateur.AutoSize = true;
			this.vCheckBoxPreparateur.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxPreparateur.Enabled = false;
			this.vCheckBoxPreparateur.ImageFromIconPack = null;
			this.vCheckBoxPreparateur.Location = new System.Drawing.Point(13, 181);
			this.vCheckBoxPreparateur.Name = "vCheckBoxPreparateur";
			this.vCheckBoxPreparateur.Size = new System.Drawing.Size(165, 17);
			this.vCheckBoxPreparateur.TabIndex = 7;
			this.vCheckBoxPreparateur.Text = "Le vendeur est le &préparateur";
			this.vCheckBoxPreparateur.UseVisualStyleBackColor = true;
			// 
			// vCheckBoxStockDiffere
			// 
			this.vCheckBoxStockDiffere.AutoSize = true;
			this.vCheckBoxStockDiffere.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxStockDiffere.ImageFromIconPack = null;
			this.vCheckBoxStockDiffere.Location = new System.Drawing.Point(13, 158);
			this.vCheckBoxStockDiffere.Name = "vCheckBoxStockDiffere";
			this.vCheckBoxStockDiffere.Size = new System.Drawing.Size(159, 17);
			this.vCheckBoxStockDiffere.TabIndex = 6;
			this.vCheckBoxStockDiffere.Text = "Utiliser le stock différé à 72h";
			this.vCheckBoxStockDiffere.UseVisualStyleBackColor = true;
			// 
			// vGroupBox1
			// 
			this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBox1.Controls.Add(this.diaporamaSansPhoto);
			this.vGroupBox1.Location = new System.Drawing.Point(3, 3);
			this.vGroupBox1.Name = "vGroupBox1";
			this.vGroupBox1.Size = new System.Drawing.Size(187, 135);
			this.vGroupBox1.TabIndex = 0;
			this.vGroupBox1.TabStop = false;
			this.vGroupBox1.Text = "Photo des produits sans photo";
			// 
			// diaporamaSansPhoto
			// 
			this.diaporamaSansPhoto.AllowDrop = true;
			this.diaporamaSansPhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.diaporamaSansPhoto.BackColor = System.Drawing.SystemColors.Window;
			this.diaporamaSansPhoto.Location = new System.Drawing.Point(7, 19);
			this.diaporamaSansPhoto.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.TotalyAutorised;
			this.diaporamaSansPhoto.Name = "diaporamaSansPhoto";
			this.diaporamaSansPhoto.OnePictureOnly = true;
			this.diaporamaSansPhoto.PhotosSizeMax = 0;
			this.diaporamaSansPhoto.RepPriorities = RepCommon.Constantes.RepPriorities.YProduitsSansPhoto;
			this.diaporamaSansPhoto.Size = new System.Drawing.Size(174, 110);
			this.diaporamaSansPhoto.SlideTime = 2000;
			this.diaporamaSansPhoto.TabIndex = 0;
			this.diaporamaSansPhoto.TitleDiaporamaByDefault = "Diaporama";
			// 
			// vLabel3
			// 
			this.vLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel3.Location = new System.Drawing.Point(219, 44);
			this.vLabel3.Name = "vLabel3";
			this.vLabel3.Size = new System.Drawing.Size(100, 17);
			this.vLabel3.TabIndex = 2;
			this.vLabel3.Text = "Caisse Internet :";
			// 
			// vNumericUpDownCaisse
			// 
			this.vNumericUpDownCaisse.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownCaisse.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownCaisse.Location = new System.Drawing.Point(329, 40);
			this.vNumericUpDownCaisse.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.vNumericUpDownCaisse.Name = "vNumericUpDownCaisse";
			this.vNumericUpDownCaisse.Size = new System.Drawing.Size(68, 21);
			this.vNumericUpDownCaisse.TabIndex = 3;
			this.vNumericUpDownCaisse.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// vCheckBoxGiveAdvice
			// 
			this.vCheckBoxGiveAdvice.AutoSize = true;
			this.vCheckBoxGiveAdvice.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxGiveAdvice.ImageFromIconPack = null;
			this.vCheckBoxGiveAdvice.Location = new System.Drawing.Point(13, 204);
			this.vCheckBoxGiveAdvice.Name = "vCheckBoxGiveAdvice";
			this.vCheckBoxGiveAdvice.Size = new System.Drawing.Size(312, 17);
			this.vCheckBoxGiveAdvice.TabIndex = 8;
			this.vCheckBoxGiveAdvice.Text = "Permettre aux internautes de donner leur avis sur les produits";
			this.vCheckBoxGiveAdvice.UseVisualStyleBackColor = true;
			// 
			// vCheckBoxPostMod
			// 
			this.vCheckBoxPostMod.AutoSize = true;
			this.vCheckBoxPostMod.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxPostMod.ImageFromIconPack = null;
			this.vCheckBoxPostMod.Location = new System.Drawing.Point(13, 227);
			this.vCheckBoxPostMod.Name = "vCheckBoxPostMod";
			this.vCheckBoxPostMod.Size = new System.Drawing.Size(276, 17);
			this.vCheckBoxPostMod.TabIndex = 9;
			this.vCheckBoxPostMod.Text = "Les avis sont publiés de suite, et modérés à postériori";
			this.vCheckBoxPostMod.UseVisualStyleBackColor = true;
			// 
			// vCheckBoxMails
			// 
			this.vCheckBoxMails.AutoSize = true;
			this.vCheckBoxMails.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxMails.ImageFromIconPack = null;
			this.vCheckBoxMails.Location = new System.Drawing.Point(13, 250);
			this.vCheckBoxMails.Name = "vCheckBoxMails";
			this.vCheckBoxMails.Size = new System.Drawing.Size(372, 17);
			this.vCheckBoxMails.TabIndex = 10;
			this.vCheckBoxMails.Text = "Avertir les internautes de l\'avancement du traitement de leurs commandes";
			this.vCheckBoxMails.UseVisualStyleBackColor = true;
			// 
			// vLabel4
			// 
			this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel4.Location = new System.Drawing.Point(10, 338);
			this.vLabel4.Name = "vLabel4";
			this.vLabel4.Size = new System.Drawing.Size(255, 27);
			this.vLabel4.TabIndex = 12;
			this.vLabel4.Text = "Durée en jours pendant laquelle les produits sont considérés comme des nouveautés" +
    " :";
			// 
			// vNumericUpDownNewP
			// 
			this.vNumericUpDownNewP.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownNewP.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownNewP.Location = new System.Drawing.Point(271, 344);
			this.vNumericUpDownNewP.Maximum = new decimal(new int[] {
            768,
            0,
            0,
            0});
			this.vNumericUpDownNewP.Name = "vNumericUpDownNewP";
			this.vNumericUpDownNewP.Size = new System.Drawing.Size(89, 21);
			this.vNumericUpDownNewP.TabIndex = 13;
			this.vNumericUpDownNewP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// vCheckBoxDNHResa
			// 
			this.vCheckBoxDNHResa.AutoSize = true;
			this.vCheckBoxDNHResa.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxDNHResa.ImageFromIconPack = null;
			this.vCheckBoxDNHResa.Location = new System.Drawing.Point(13, 296);
			this.vCheckBoxDNHResa.Name = "vCheckBoxDNHResa";
			this.vCheckBoxDNHResa.Size = new System.Drawing.Size(375, 17);
			this.vCheckBoxDNHResa.TabIndex = 11;
			this.vCheckBoxDNHResa.Text = "Ne défalquer les marchandises du stock du site Internet qu\'une fois livrées";
			this.vCheckBoxDNHResa.UseVisualStyleBackColor = true;
			// 
			// vLabel42
			// 
			this.vLabel42.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel42.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel42.Location = new System.Drawing.Point(260, 74);
			this.vLabel42.Name = "vLabel42";
			this.vLabel42.Size = new System.Drawing.Size(137, 12);
			this.vLabel42.TabIndex = 4;
			this.vLabel42.Text = "Identifiant Google Analytics";
			// 
			// vTextBoxGA
			// 
			this.vTextBoxGA.ForceColor = false;
			this.vTextBoxGA.Location = new System.Drawing.Point(248, 89);
			this.vTextBoxGA.Name = "vTextBoxGA";
			this.vTextBoxGA.Size = new System.Drawing.Size(149, 20);
			this.vTextBoxGA.SupportTransparency = false;
			this.vTextBoxGA.TabIndex = 5;
			this.vTextBoxGA.TextInterieur = "";
			// 
			// vCheckBoxSMS
			// 
			this.vCheckBoxSMS.AutoSize = true;
			this.vCheckBoxSMS.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxSMS.ImageFromIconPack = null;
			this.vCheckBoxSMS.Location = new System.Drawing.Point(13, 273);
			this.vCheckBoxSMS.Name = "vCheckBoxSMS";
			this.vCheckBoxSMS.Size = new System.Drawing.Size(264, 17);
			this.vCheckBoxSMS.TabIndex = 14;
			this.vCheckBoxSMS.Text = "Avertir les internautes par SMS (passerelle requise)";
			this.vCheckBoxSMS.UseVisualStyleBackColor = true;
			// 
			// vTabPage1
			// 
			this.vTabPage1.Controls.Add(this.vPanelInfos);
			this.vTabPage1.Location = new System.Drawing.Point(4, 22);
			this.vTabPage1.Name = "vTabPage1";
			this.vTabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.vTabPage1.Size = new System.Drawing.Size(415, 381);
			this.vTabPage1.TabIndex = 0;
			this.vTabPage1.Text = "Paramétrage du site";
			this.vTabPage1.UseVisualStyleBackColor = true;
			// 
			// vPanelInfos
			// 
			this.vPanelInfos.AutoScroll = true;
			this.vPanelInfos.BackColor = System.Drawing.SystemColors.Control;
			this.vPanelInfos.Controls.Add(this.vLabel12);
			this.vPanelInfos.Controls.Add(this.schemaTextBoxContactEmail);
			this.vPanelInfos.Controls.Add(this.schemaTextBoxTitreSite);
			this.vPanelInfos.Controls.Add(this.vLabel11);
			this.vPanelInfos.Controls.Add(this.vButtonKey);
			this.vPanelInfos.Controls.Add(this.vLabel1);
			this.vPanelInfos.Controls.Add(this.avRechFileProfil);
			this.vPanelInfos.Controls.Add(this.vLabel2);
			this.vPanelInfos.Controls.Add(this.avRechFileTCarte);
			this.vPanelInfos.Controls.Add(this.vLabelTemplate);
			this.vPanelInfos.Controls.Add(this.avRechFileTemplate);
			this.vPanelInfos.Controls.Add(this.vLabelVendeur);
			this.vPanelInfos.Controls.Add(this.vTextBoxDomainName);
			this.vPanelInfos.Controls.Add(this.vLabelDomainName);
			this.vPanelInfos.Controls.Add(this.vLabelMagRef);
			this.vPanelInfos.Controls.Add(this.avRechFileVendeur);
			this.vPanelInfos.Controls.Add(this.avRechFileMagRef);
			this.vPanelInfos.Controls.Add(this.vComboBoxPresentationStock);
			this.vPanelInfos.Controls.Add(this.vLabelMethod);
			this.vPanelInfos.Controls.Add(this.vLabelCodeISO);
			this.vPanelInfos.Controls.Add(this.avComboBoxEnumCodeIso);
			this.vPanelInfos.Controls.Add(this.vLabelKeywords);
			this.vPanelInfos.Controls.Add(this.vLabelDesc);
			this.vPanelInfos.Controls.Add(this.vTextBoxKeywords);
			this.vPanelInfos.Controls.Add(this.vTextBoxDesc);
			this.vPanelInfos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vPanelInfos.Location = new System.Drawing.Point(3, 3);
			this.vPanelInfos.Name = "vPanelInfos";
			this.vPanelInfos.Size = new System.Drawing.Size(409, 375);
			this.vPanelInfos.TabIndex = 0;
			// 
			// vTextBoxDesc
			// 
			this.vTextBoxDesc.AcceptsReturn = true;
			this.vTextBoxDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxDesc.ForceColor = false;
			this.vTextBoxDesc.Location = new System.Drawing.Point(3, 112);
			this.vTextBoxDesc.Multiline = true;
			this.vTextBoxDesc.Name = "vTextBoxDesc";
			this.vTextBoxDesc.Size = new System.Drawing.Size(403, 62);
			this.vTextBoxDesc.SupportTransparency = false;
			this.vTextBoxDesc.TabIndex = 9;
			this.vTextBoxDesc.TextInterieur = "";
			// 
			// vTextBoxKeywords
			// 
			this.vTextBoxKeywords.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxKeywords.ForceColor = false;
			this.vTextBoxKeywords.Location = new System.Drawing.Point(3, 200);
			this.vTextBoxKeywords.Name = "vTextBoxKeywords";
			this.vTextBoxKeywords.Size = new System.Drawing.Size(403, 20);
			this.vTextBoxKeywords.SupportTransparency = false;
			this.vTextBoxKeywords.TabIndex = 11;
			this.vTextBoxKeywords.TextInterieur = "";
			// 
			// vLabelDesc
			// 
			this.vLabelDesc.AutoSize = true;
			this.vLabelDesc.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelDesc.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelDesc.Location = new System.Drawing.Point(0, 95);
			this.vLabelDesc.Name = "vLabelDesc";
			this.vLabelDesc.Size = new System.Drawing.Size(60, 13);
			this.vLabelDesc.TabIndex = 8;
			this.vLabelDesc.Text = "&Description";
			// 
			// vLabelKeywords
			// 
			this.vLabelKeywords.AutoSize = true;
			this.vLabelKeywords.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelKeywords.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelKeywords.Location = new System.Drawing.Point(0, 182);
			this.vLabelKeywords.Name = "vLabelKeywords";
			this.vLabelKeywords.Size = new System.Drawing.Size(170, 13);
			this.vLabelKeywords.TabIndex = 10;
			this.vLabelKeywords.Text = "Mo&ts-clé (séparés par des virgules)";
			// 
			// avComboBoxEnumCodeIso
			// 
			this.avComboBoxEnumCodeIso.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.avComboBoxEnumCodeIso.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.avComboBoxEnumCodeIso.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.avComboBoxEnumCodeIso.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.avComboBoxEnumCodeIso.DropDownWidth = 82;
			this.avComboBoxEnumCodeIso.Enumeration = "iCatalog.ManageWebsites.CodeISO";
			this.avComboBoxEnumCodeIso.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.avComboBoxEnumCodeIso.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.avComboBoxEnumCodeIso.FormattingEnabled = true;
			this.avComboBoxEnumCodeIso.Location = new System.Drawing.Point(218, 341);
			this.avComboBoxEnumCodeIso.Name = "avComboBoxEnumCodeIso";
			this.avComboBoxEnumCodeIso.Size = new System.Drawing.Size(148, 21);
			this.avComboBoxEnumCodeIso.TabIndex = 23;
			// 
			// vLabelCodeISO
			// 
			this.vLabelCodeISO.AutoSize = true;
			this.vLabelCodeISO.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelCodeISO.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelCodeISO.Location = new System.Drawing.Point(215, 323);
			this.vLabelCodeISO.Name = "vLabelCodeISO";
			this.vLabelCodeISO.Size = new System.Drawing.Size(77, 13);
			this.vLabelCodeISO.TabIndex = 22;
			this.vLabelCodeISO.Text = "&Langue du site";
			// 
			// vLabelMethod
			// 
			this.vLabelMethod.AutoSize = true;
			this.vLabelMethod.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelMethod.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelMethod.Location = new System.Drawing.Point(0, 323);
			this.vLabelMethod.Name = "vLabelMethod";
			this.vLabelMethod.Size = new System.Drawing.Size(169, 13);
			this.vLabelMethod.TabIndex = 16;
			this.vLabelMethod.Text = "Mét&hode de présentation du stock";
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
			this.vComboBoxPresentationStock.Location = new System.Drawing.Point(3, 341);
			this.vComboBoxPresentationStock.Name = "vComboBoxPresentationStock";
			this.vComboBoxPresentationStock.Size = new System.Drawing.Size(194, 21);
			this.vComboBoxPresentationStock.TabIndex = 17;
			// 
			// avRechFileMagRef
			// 
			this.avRechFileMagRef.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileMagRef.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileMagRef.IgnoreRef = "";
			this.avRechFileMagRef.Location = new System.Drawing.Point(3, 245);
			this.avRechFileMagRef.MaxLength = 0;
			this.avRechFileMagRef.Name = "avRechFileMagRef";
			this.avRechFileMagRef.Size = new System.Drawing.Size(194, 21);
			this.avRechFileMagRef.TabIndex = 13;
			this.avRechFileMagRef.TableToUse = AvTextBox.AvRechFile.table.Magasin;
			// 
			// avRechFileVendeur
			// 
			this.avRechFileVendeur.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileVendeur.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileVendeur.IgnoreRef = "";
			this.avRechFileVendeur.Location = new System.Drawing.Point(3, 290);
			this.avRechFileVendeur.MaxLength = 0;
			this.avRechFileVendeur.Name = "avRechFileVendeur";
			this.avRechFileVendeur.Size = new System.Drawing.Size(194, 21);
			this.avRechFileVendeur.TabIndex = 15;
			this.avRechFileVendeur.TableToUse = AvTextBox.AvRechFile.table.Vendeur;
			// 
			// vLabelMagRef
			// 
			this.vLabelMagRef.AutoSize = true;
			this.vLabelMagRef.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelMagRef.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelMagRef.Location = new System.Drawing.Point(0, 227);
			this.vLabelMagRef.Name = "vLabelMagRef";
			this.vLabelMagRef.Size = new System.Drawing.Size(159, 13);
			this.vLabelMagRef.TabIndex = 12;
			this.vLabelMagRef.Text = "&Magasin de référence de stocks";
			// 
			// vLabelDomainName
			// 
			this.vLabelDomainName.AutoSize = true;
			this.vLabelDomainName.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelDomainName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelDomainName.Location = new System.Drawing.Point(0, 9);
			this.vLabelDomainName.Name = "vLabelDomainName";
			this.vLabelDomainName.Size = new System.Drawing.Size(95, 13);
			this.vLabelDomainName.TabIndex = 0;
			this.vLabelDomainName.Text = "URL racine du site";
			// 
			// vTextBoxDomainName
			// 
			this.vTextBoxDomainName.ForceColor = false;
			this.vTextBoxDomainName.Location = new System.Drawing.Point(3, 28);
			this.vTextBoxDomainName.Name = "vTextBoxDomainName";
			this.vTextBoxDomainName.Size = new System.Drawing.Size(185, 20);
			this.vTextBoxDomainName.SupportTransparency = false;
			this.vTextBoxDomainName.TabIndex = 1;
			this.vTextBoxDomainName.TextInterieur = "";
			this.vTextBoxDomainName.TextChanged += new System.EventHandler(this.vTextBoxDomainName_TextChanged);
			this.vTextBoxDomainName.Validated += new System.EventHandler(this.vTextBoxDomainName_Validated);
			// 
			// vLabelVendeur
			// 
			this.vLabelVendeur.AutoSize = true;
			this.vLabelVendeur.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelVendeur.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelVendeur.Location = new System.Drawing.Point(3, 272);
			this.vLabelVendeur.Name = "vLabelVendeur";
			this.vLabelVendeur.Size = new System.Drawing.Size(47, 13);
			this.vLabelVendeur.TabIndex = 14;
			this.vLabelVendeur.Text = "&Vendeur";
			// 
			// avRechFileTemplate
			// 
			this.avRechFileTemplate.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileTemplate.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileTemplate.IgnoreRef = "";
			this.avRechFileTemplate.Location = new System.Drawing.Point(250, 28);
			this.avRechFileTemplate.MaxLength = 0;
			this.avRechFileTemplate.Name = "avRechFileTemplate";
			this.avRechFileTemplate.Size = new System.Drawing.Size(154, 21);
			this.avRechFileTemplate.TabIndex = 3;
			this.avRechFileTemplate.TableToUse = AvTextBox.AvRechFile.table.Template;
			// 
			// vLabelTemplate
			// 
			this.vLabelTemplate.AutoSize = true;
			this.vLabelTemplate.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelTemplate.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelTemplate.Location = new System.Drawing.Point(247, 9);
			this.vLabelTemplate.Name = "vLabelTemplate";
			this.vLabelTemplate.Size = new System.Drawing.Size(49, 13);
			this.vLabelTemplate.TabIndex = 2;
			this.vLabelTemplate.Text = "&Canevas";
			// 
			// avRechFileTCarte
			// 
			this.avRechFileTCarte.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileTCarte.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileTCarte.IgnoreRef = "";
			this.avRechFileTCarte.Location = new System.Drawing.Point(218, 290);
			this.avRechFileTCarte.MaxLength = 0;
			this.avRechFileTCarte.Name = "avRechFileTCarte";
			this.avRechFileTCarte.Size = new System.Drawing.Size(186, 21);
			this.avRechFileTCarte.TabIndex = 21;
			this.avRechFileTCarte.TableToUse = AvTextBox.AvRechFile.table.TypeCarte;
			// 
			// vLabel2
			// 
			this.vLabel2.AutoSize = true;
			this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel2.Location = new System.Drawing.Point(215, 272);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new System.Drawing.Size(124, 13);
			this.vLabel2.TabIndex = 20;
			this.vLabel2.Text = "&Carte de fidélité à utiliser ";
			// 
			// avRechFileProfil
			// 
			this.avRechFileProfil.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileProfil.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileProfil.IgnoreRef = "";
			this.avRechFileProfil.Location = new System.Drawing.Point(218, 245);
			this.avRechFileProfil.MaxLength = 0;
			this.avRechFileProfil.Name = "avRechFileProfil";
			this.avRechFileProfil.Size = new System.Drawing.Size(186, 21);
			this.avRechFileProfil.TabIndex = 19;
			this.avRechFileProfil.TableToUse = AvTextBox.AvRechFile.table.Profile;
			// 
			// vLabel1
			// 
			this.vLabel1.AutoSize = true;
			this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel1.Location = new System.Drawing.Point(218, 227);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(174, 13);
			this.vLabel1.TabIndex = 18;
			this.vLabel1.Text = "&Affecter les nvelles. commandes à :";
			// 
			// vButtonKey
			// 
			this.vButtonKey.IconSize = 16;
			this.vButtonKey.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonKey.ImageFromIconPack = "licence";
			this.vButtonKey.Location = new System.Drawing.Point(194, 27);
			this.vButtonKey.MultiLineLabel = true;
			this.vButtonKey.Name = "vButtonKey";
			this.vButtonKey.Size = new System.Drawing.Size(50, 23);
			this.vButtonKey.TabIndex = 2;
			this.vButtonKey.Text = "Clé";
			this.vButtonKey.UseVisualStyleBackColor = true;
			this.vButtonKey.Click += new System.EventHandler(this.vButtonKey_Click);
			// 
			// vLabel11
			// 
			this.vLabel11.AutoSize = true;
			this.vLabel11.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel11.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel11.Location = new System.Drawing.Point(0, 54);
			this.vLabel11.Name = "vLabel11";
			this.vLabel11.Size = new System.Drawing.Size(62, 13);
			this.vLabel11.TabIndex = 4;
			this.vLabel11.Text = "&Titre du site";
			// 
			// schemaTextBoxTitreSite
			// 
			this.schemaTextBoxTitreSite.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.Aucun;
			this.schemaTextBoxTitreSite.Champs = "title";
			this.schemaTextBoxTitreSite.FileSchema = this.TableSchema;
			this.schemaTextBoxTitreSite.ForceColor = false;
			this.schemaTextBoxTitreSite.Location = new System.Drawing.Point(3, 70);
			this.schemaTextBoxTitreSite.Name = "schemaTextBoxTitreSite";
			this.schemaTextBoxTitreSite.Size = new System.Drawing.Size(194, 20);
			this.schemaTextBoxTitreSite.SupportTransparency = false;
			this.schemaTextBoxTitreSite.TabIndex = 5;
			this.schemaTextBoxTitreSite.TextInterieur = "";
			this.schemaTextBoxTitreSite.TextChanged += new System.EventHandler(this.schemaTextBoxTitreSite_TextChanged);
			// 
			// schemaTextBoxContactEmail
			// 
			this.schemaTextBoxContactEmail.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.Aucun;
			this.schemaTextBoxContactEmail.Champs = "contact_mail";
			this.schemaTextBoxContactEmail.FileSchema = this.TableSchema;
			this.schemaTextBoxContactEmail.ForceColor = false;
			this.schemaTextBoxContactEmail.Location = new System.Drawing.Point(210, 70);
			this.schemaTextBoxContactEmail.Name = "schemaTextBoxContactEmail";
			this.schemaTextBoxContactEmail.Size = new System.Drawing.Size(194, 20);
			this.schemaTextBoxContactEmail.SupportTransparency = false;
			this.schemaTextBoxContactEmail.TabIndex = 7;
			this.schemaTextBoxContactEmail.TextInterieur = "";
			// 
			// vLabel12
			// 
			this.vLabel12.AutoSize = true;
			this.vLabel12.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel12.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel12.Location = new System.Drawing.Point(207, 54);
			this.vLabel12.Name = "vLabel12";
			this.vLabel12.Size = new System.Drawing.Size(92, 13);
			this.vLabel12.TabIndex = 6;
			this.vLabel12.Text = "&Email de contact :";
			// 
			// vTabControl1
			// 
			this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTabControl1.Controls.Add(this.vTabPage1);
			this.vTabControl1.Controls.Add(this.vTabPage3);
			this.vTabControl1.Controls.Add(this.vTabPagePaiement);
			this.vTabControl1.Controls.Add(this.vTabPage2);
			this.vTabControl1.Controls.Add(this.vTabPageConversion);
			this.vTabControl1.Location = new System.Drawing.Point(6, 70);
			this.vTabControl1.Name = "vTabControl1";
			this.vTabControl1.SelectedIndex = 0;
			this.vTabControl1.Size = new System.Drawing.Size(423, 407);
			this.vTabControl1.TabIndex = 2;
			// 
			// WebsiteModif
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.vGroupBoxWebsite);
			this.IdTable = "no_si_site";
			this.Name = "WebsiteModif";
			this.Size = new System.Drawing.Size(432, 483);
			this.SqlSelect = resources.GetString("$this.SqlSelect");
			this.vGroupBoxWebsite.ResumeLayout(false);
			this.vGroupBoxWebsite.PerformLayout();
			this.vTabPageConversion.ResumeLayout(false);
			this.vTabPage2.ResumeLayout(false);
			this.vPanelMails.ResumeLayout(false);
			this.vPanelMails.PerformLayout();
			this.vTabPagePaiement.ResumeLayout(false);
			this.vTabPagePaiement.PerformLayout();
			this.vTabControlPaiements.ResumeLayout(false);
			this.vTabPageRESA.ResumeLayout(false);
			this.vTabPageRESA.PerformLayout();
			this.vGroupBoxRESA.ResumeLayout(false);
			this.vGroupBoxRESA.PerformLayout();
			this.vTabPageCMCIC.ResumeLayout(false);
			this.vTabPageCMCIC.PerformLayout();
			this.vGroupBoxCMCIC.ResumeLayout(false);
			this.vGroupBoxCMCIC.PerformLayout();
			this.vTabPageCYBERPLUS.ResumeLayout(false);
			this.vTabPageCYBERPLUS.PerformLayout();
			this.vGroupBoxCYBERPLUS.ResumeLayout(false);
			this.vGroupBoxCYBERPLUS.PerformLayout();
			this.vTabPagePAYBOX.ResumeLayout(false);
			this.vTabPagePAYBOX.PerformLayout();
			this.vGroupBoxPAYBOX.ResumeLayout(false);
			this.vGroupBoxPAYBOX.PerformLayout();
			this.vTabPageSIPS.ResumeLayout(false);
			this.vTabPageSIPS.PerformLayout();
			this.vGroupBoxSIPS.ResumeLayout(false);
			this.vGroupBoxSIPS.PerformLayout();
			this.vTabPagePayPaypal.ResumeLayout(false);
			this.vTabPagePayPaypal.PerformLayout();
			this.vGroupBoxPayPal.ResumeLayout(false);
			this.vGroupBoxPayPal.PerformLayout();
			this.vTabPagePayCheckSwift.ResumeLayout(false);
			this.vTabPagePayCheckSwift.PerformLayout();
			this.vGroupBoxVirement.ResumeLayout(false);
			this.vGroupBoxVirement.PerformLayout();
			this.vGroupBoxCheque.ResumeLayout(false);
			this.vGroupBoxCheque.PerformLayout();
			this.vTabPage3.ResumeLayout(false);
			this.vTabPage3.PerformLayout();
			this.vGroupBox1.ResumeLayout(false);
			this.vTabPage1.ResumeLayout(false);
			this.vPanelInfos.ResumeLayout(false);
			this.vPanelInfos.PerformLayout();
			this.vTabControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
