/*
 * Edit form for one website record of table si_site, built on a generic SQL record base class.
 * Before a new site is created, a background treatment counts the active sites of type 1 and
 * compares that count with the licence options; if the limit is reached, the form is closed. When
 * an existing record is opened, ReceiptSQLData maps a positional string array onto the controls,
 * splits a flags integer into checkboxes, and deserializes three XML blobs: mail templates,
 * payment configuration and extended site configuration. Each blob falls back to a fresh default
 * object when it is empty or cannot be read. The mail section always shows the template of the
 * selected mail type from _ParamMails, so it is refreshed after that field is replaced.
 */
using AvTextBox;
using DesignProgress;
using piu_iCatalog.GestionCdes;
using piu_iCatalog.GestionCdes.Enums;
using piu_iCatalog.Parametrage;
using piu_iCatalog.Parametrage.PaymentsConfig;
using IOLicence;
using LienSGBDM;
using LienSGBDM.UIs;
using LoadResources;
using PlugIns;
using RepGestionBase;
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using TemplateObjet;
using TemplateObjet.API;
using VegaControl;
using VegaControl.Templates;

namespace iCatalog.ManageWebsites
{
public partial class WebsiteModif : TemplateRecord.RecordSQLObject
{
/// <summary>
/// Matches text made only of word characters, hyphens and dots: "shop-1.example" matches, while "my
/// shop" fails because of the space.
/// </summary>
Regex _RegExDomain = new Regex("^([\\w\\-\\.]+)$");
/// <summary>
/// Mail templates keyed by mail type. It starts as an empty default so that the constructor's
/// LoadDataTypeMail call has something to read, and ReceiptSQLData replaces it with the stored XML.
/// </summary>
ParametrageMails _ParamMails = new ParametrageMails();
/// <summary>
/// Settings for every payment method; ReceiptSQLData never leaves this null, and uses a new default
/// when the stored XML is empty or unreadable.
/// </summary>
IPSPaymentConfig _PayConfig = new IPSPaymentConfig();
/// <summary>
/// Extra site settings read from XML; here they supply the Google Analytics value and the
/// PrestaShop conversion id.
/// </summary>
ConfigSite _SiteExtendedConfig = new ConfigSite();
/// <summary>
/// Template of the mail type currently shown, set by LoadDataTypeMail.
/// </summary>
ParametrageMails.MailTemplate _CurrentTpl;
string _AuthID = "";
VGroupBox vGroupBoxWebsite;
SchemaTextBox vTextBoxNomSite;
VLabel vLabelNomSite;
VButton vButtonResend;
VContextMenu vSyncMenu;
VMenuItem vMenuItemSyncAll;
VMenuItem vMenuItemSep1;
VMenuItem vMenuItemSyncArts;
OpenFileDialog openFileDialog1;
VTabControl vTabControl1;
VTabPage vTabPage1;
VPanel vPanelInfos;
VLabel vLabel12;
SchemaTextBox schemaTextBoxContactEmail;
SchemaTextBox schemaTextBoxTitreSite;
VLabel vLabel11;
VButton vButtonKey;
VLabel vLabel1;
AvRechFile avRechFileProfil;
VLabel vLabel2;
AvRechFile avRechFileTCarte;
VLabel vLabelTemplate;
AvRechFile avRechFileTemplate;
VLabel vLabelVendeur;
VTextBox vTextBoxDomainName;
VLabel vLabelDomainName;
VLabel vLabelMagRef;
AvRechFile avRechFileVendeur;
AvRechFile avRechFileMagRef;
VComboBox vComboBoxPresentationStock;
VLabel vLabelMethod;
VLabel vLabelCodeISO;
AvComboBoxEnum avComboBoxEnumCodeIso;
VLabel vLabelKeywords;
VLabel vLabelDesc;
VTextBox vTextBoxKeywords;
VTextBox vTextBoxDesc;
VTabPage vTabPage3;
VCheckBox vCheckBoxSMS;
VTextBox vTextBoxGA;
VLabel vLabel42;
VCheckBox vCheckBoxDNHResa;
VNumericUpDown vNumericUpDownNewP;
VLabel vLabel4;
VCheckBox vCheckBoxMails;
VCheckBox vCheckBoxPostMod;
VCheckBox vCheckBoxGiveAdvice;
VNumericUpDown vNumericUpDownCaisse;
VLabel vLabel3;
VGroupBox vGroupBox1;
SqlPhotosCollection.Diaporama diaporamaSansPhoto;
VCheckBox vCheckBoxStockDiffere;
VCheckBox vCheckBoxPreparateur;
VCheckBox vCheckBoxClosed;
VTabPage vTabPagePaiement;
VTabControl vTabControlPaiements;
VTabPage vTabPagePayCheckSwift;
VCheckBox vCheckBoxVirementUse;
VGroupBox vGroupBoxVirement;
VLabel vLabel36;
VTextBox vTextBoxVIRCompte;
VNumericUpDown vNumericUpDownOrdreVIR;
VLabel vLabel16;
VGroupBox vGroupBoxCheque;
VTextBox vTextBoxCHQAdresse;
VTextBox vTextBoxCHQOrdre;
VLabel vLabel17;
VLabel vLabel15;
VNumericUpDown vNumericUpDownOrdreCHQ;
VLabel vLabel14;
VCheckBox vCheckBoxChequeUse;
VTabPage vTabPagePayPaypal;
VCheckBox vCheckBoxUsePAYPAL;
VGroupBox vGroupBoxPayPal;
VLabel vLabel47;
VTextBox vTextBoxPAYPAL_TYPEREG;
VLabel vLabel18;
VCheckBox vCheckBox_PAYPAL_TESTMODE;
VNumericUpDown vNumericUpDownOrdrePAYPAL;
VLabel vLabel35;
VTextBox vCheckBox_PAYPAL_MAIL;
VLabel vLabel34;
VTextBox vCheckBox_PAYPAL_DEVISE;
VTabPage vTabPageSIPS;
VGroupBox vGroupBoxSIPS;
VLabel vLabel46;
VTextBox vTextBoxSIPS_TYPEREG;
VLabel vLabel19;
AvComboBoxEnum avComboBoxEnumSIPSKit;
VNumericUpDown vNumericUpDownOrdreSIPS;
VNumericUpDown vNumericUpDownSIPSCaptureDays;
VTextBox vTextBoxSIPSCountry;
VTextBox vTextBoxSIPSCurrency;
VTextBox vTextBoxSIPSMerchant;
VButton vButtonSIPSKey;
VLabel vLabel10;
VLabel vLabel9;
VLabel vLabel8;
VLabel vLabel7;
VLabel vLabel6;
VLabel vLabel5;
VCheckBox vCheckBoxSIPSUse;
VExplainations vExplainations2;
VTabPage vTabPagePAYBOX;
VGroupBox vGroupBoxPAYBOX;
VTextBox vTextBoxPAYBOX_HMAC;
VLabel vLabel51;
VLabel vLabel45;
VTextBox vTextBoxPAYBOX_TYPEREG;
VLabel vLabel20;
VTextBox vTextBoxPAYBOX_DEVISE;
VNumericUpDown vNumericUpDownOrdrePAYBOX;
VTextBox vTextBoxPAYBOX_IDENTIFIANT;
VTextBox vTextBoxPAYBOX_RANG;
VTextBox vTextBoxPAYBOX_SITE;
VCheckBox vCheckBoxPAYBOX_TESTMODE;
VLabel vLabel24;
VLabel vLabel23;
VLabel vLabel22;
VLabel vLabel21;
VCheckBox vCheckBoxPAYBOX;
VTabPage vTabPageCYBERPLUS;
VGroupBox vGroupBoxCYBERPLUS;
VLabel vLabel44;
VTextBox vTextBoxCYBPLUS_TYPEREG;
VTextBox vCYBPLUSURLRetour;
VExplainations vExplainations4;
VLabel vLabel37;
VTextBox vTextBoxCYBERPLUS_DEVISE;
VNumericUpDown vNumericUpDownOrdreCYBPLUS;
VTextBox vTextBoxCYBERPLUS_PK;
VTextBox vTextBoxCYBERPLUS_MERCHANT_ID;
VCheckBox vCheckBoxCYBERPLUS_TESTMODE;
VLabel vLabel28;
VLabel vLabel27;
VLabel vLabel25;
VCheckBox vCheckBoxCYBERPLUS;
VTabPage vTabPageCMCIC;
VGroupBox vGroupBoxCMCIC;
VLabel vLabel43;
VTextBox vTextBoxCMCIC_TYPEREG;
VLabel vLabel38;
VTextBox vCMCICURLRetour;
VNumericUpDown vNumericUpDownOrdreCMCIC;
VExplainations vExplainations3;
VLabel vLabel33;
VLabel vLabel26;
AvComboBoxEnum vCBEnum_CMCIC_Provider;
VTextBox vTextBoxCMCIC_MERCHANT_TPE;
VTextBox vTextBoxCMCIC_DEVISE;
VTextBox vTextBoxCMCIC_PAYS;
VTextBox vTextBoxCMCIC_PK;
VTextBox vTextBoxCMCIC_MERCHANT_ID;
VCheckBox vCheckBoxCMCIC_TESTMODE;
VLabel vLabel32;
VLabel vLabel31;
VLabel vLabel30;
VLabel vLabel29;
VCheckBox vCheckBoxUseCMCIC;
VTabPage vTabPageRESA;
VGroupBox vGroupBoxRESA;
VLabel vLabel50;
VNumericUpDown vNumericUpDownRESAValid;
VLabel vLabel49;
VLabel vLabel48;
VNumericUpDown vNumericUpDown1;
VCheckBox vCheckBoxUseRESA;
VCheckBox vCheckBoxAvoir;
VExplainations vExplainations1;
VTabPage vTabPage2;
VPanel vPanelMails;
VButton vButtonRestore;
VCheckBox vCheckBoxUseMsg;
VTextBox vTextBoxBCC;
VLabel vLabel13;
VButton vButtonApercu;
VLabel vLabelType;
VLabel vLabelContent;
VTextBox vTextBoxCorps;
VButton vButtonHelp;
VTextBox vTextBoxSujet;
VLabel vLabelSujet;
AvComboBoxEnum avComboBoxEnumTypeMail;
VTabPage vTabPageConversion;
VButton vButtonControl;
VButton buttonConvertToPrestaShop;
AvRechFile avRechFilePrestaShopId;
VLabel label1;
IContainer components = null;
/// <summary>
/// InitializeComponent must run first because it creates the controls used next. The cast of the
/// mail-type combo's SelectedItem needs a selected item, because unboxing null to an enum throws.
/// </summary>
public WebsiteModif()
        {
            InitializeComponent();
            vComboBoxPresentationStock.SelectedIndex = 0;
            LoadDataTypeMail((TypeMailSiteInternet)avComboBoxEnumTypeMail.SelectedItem);
        }
/// <summary>
/// Table name the base record class uses for its SQL.
/// </summary>
protected override string GetSQLTableName()
        {
            return "si_site";
        }
protected override string GetTitleOnCreate()
        {
            return LoadPack.Translate("Création d'un site Internet");
        }
protected override string GetTitleOnUpdate()
        {
            return LoadPack.Translate("Mise à jour d'un site Internet");
        }
/// <summary>
/// On creation, checks the licence quota for IPS sites before the user fills in the form.
/// </summary>
protected override void OnOpeningCreation()
        {
            base.OnOpeningCreation();
            // The parent form is captured here, outside the delegate, so the delegate can close
            // it.
            Form parentForm = base.FindForm();
            new Traitment().OnDo(delegate (Traitment tt, ProgressStats pg)
        {
            ContexteFrontEnd contexteFrontEnd = new ContexteFrontEnd(tt);
            // Counts sites with site_type 1 that are not in quarantine; the constant 1 is
            // formatted straight into the query text.
            int num = Convert.ToInt32(contexteFrontEnd.SQLReader(string.Format("SELECT COUNT(*) FROM si_site WHERE site_type = {0} and quarantaine = 0", 1)));
            int optionNb = contexteFrontEnd.IOLicence.GetOptionNb(IOLicenceOptions.SING_ICAT_IPS);
            int optionNb2 = contexteFrontEnd.IOLicence.GetOptionNb(IOLicenceOptions.IPS_NETWORK);
            int optionNb3 = contexteFrontEnd.IOLicence.GetOptionNb(IOLicenceOptions.IPS_NET_LIMIT);
            // The quota is the sum of three licence options: with options 1, 2 and 0 the limit is
            // 3, so a fourth site is refused when 3 already exist (3 >= 3), and allowed when 2
            // exist.
            if (num >= optionNb + optionNb2 + optionNb3)
            {
                // The close is queued with BeginInvoke on the form's thread instead of being run
                // inside the delegate; the exception thrown right after ends the delegate and
                // carries the message for the user.
                parentForm.BeginInvoke(new ThreadStart(delegate
            {
                parentForm.Close();
            }));
                throw new Exception("Votre licence ne vous permet pas de créer davantage de site Internet IPS. Contactez votre commercial pour plus d'informations.");
            }
        }).BeginExecute(parentForm);
        }
/// <summary>
/// Fills the controls from a positional array: each index is a fixed column. Indexes 11, 14 and 20
/// to 22 are not read here. The base call runs first.
/// </summary>
protected override void ReceiptSQLData(string[] SqlDatas)
        {
            base.ReceiptSQLData(SqlDatas);
            avRechFileVendeur.Choix = SqlDatas[0];
            avRechFileMagRef.Choix = SqlDatas[1];
            avRechFileTemplate.Choix = SqlDatas[2];
            // Enum.Parse throws if the stored text is not a name or number of CodeISO.
            avComboBoxEnumCodeIso.SelectedItem = Enum.Parse(typeof(CodeISO), SqlDatas[3]);
            vTextBoxNomSite.Text = SqlDatas[4];
            // Drops carriage returns, then splits on line feeds, so "a\r\nb" becomes the two lines
            // "a" and "b".
            vTextBoxDesc.Lines = SqlDatas[5].Replace("\r", "").Split('\n');
            vTextBoxKeywords.Text = SqlDatas[6];
            vTextBoxDomainName.Text = SqlDatas[7];
            // Boolean columns arrive as integer text: "0" gives false, and any other number, such
            // as "1" or "2", gives true.
            vCheckBoxStockDiffere.Checked = Convert.ToBoolean(Convert.ToInt32(SqlDatas[8]));
            vCheckBoxClosed.Checked = Convert.ToBoolean(Convert.ToInt32(SqlDatas[9]));
            vComboBoxPresentationStock.SelectedIndex = Convert.ToInt32(SqlDatas[10]);
            // If deserialization gives null, the check a few lines below replaces it with a
            // default, so the final LoadDataTypeMail call never reads a null object.
            _ParamMails = SerializableXml<ParametrageMails>.LoadFromXML(SqlDatas[12]);
            vNumericUpDownCaisse.ValueInt = Convert.ToInt32(SqlDatas[18]);
            if (_ParamMails == null)
            {
                _ParamMails = new ParametrageMails();
            }
            avRechFileTCarte.Choix = SqlDatas[13];
            // Each checkbox tests one bit: 1 mails, 2 post moderation, 4 advice, 8 preparer, 0x80
            // credit note, 0x100 DNH reservation, 0x200 SMS. For example, 517 (512+4+1) checks
            // SMS, advice and mails and clears the rest; bits 0x10 to 0x40 are not shown.
            FlagsConfigSite flagsConfigSite = (FlagsConfigSite)Convert.ToInt32(SqlDatas[15]);
            vCheckBoxMails.Checked = (((int)flagsConfigSite & 1) == 1);
            vCheckBoxSMS.Checked = (((int)flagsConfigSite & 0x200) == 512);
            vCheckBoxGiveAdvice.Checked = (((int)flagsConfigSite & 4) == 4);
            vCheckBoxPostMod.Checked = (((int)flagsConfigSite & 2) == 2);
            vCheckBoxPreparateur.Checked = (((int)flagsConfigSite & 8) == 8);
            vCheckBoxAvoir.Checked = (((int)flagsConfigSite & 0x80) == 128);
            vCheckBoxDNHResa.Checked = (((int)flagsConfigSite & 0x100) == 256);
            // A null or empty value becomes slideshow number 0 rather than an empty value.
            if (SqlDatas[16] != null && SqlDatas[16] != "")
            {
                diaporamaSansPhoto.NoDiaporama = Convert.ToInt64(SqlDatas[16]);
            }
            else
            {
                diaporamaSansPhoto.NoDiaporama = new long?(0L);
            }
            // A null profile is stored as an empty choice, the same as an empty one.
            if (SqlDatas[17] != "" && SqlDatas[17] != null)
            {
                avRechFileProfil.Choix = SqlDatas[17];
            }
            else
            {
                avRechFileProfil.Choix = "";
            }
            vNumericUpDownNewP.ValueInt = Convert.ToInt32(SqlDatas[19]);
            // An empty string means no saved payment setup. If non-empty XML does not deserialize,
            // the loader's null result is also replaced by a default.
            string payConfigXml = SqlDatas[23];
            if (payConfigXml != "")
            {
                _PayConfig = SerializableXml<IPSPaymentConfig>.LoadFromXMLWithError(payConfigXml);
                if (_PayConfig == null)
                {
                    _PayConfig = new IPSPaymentConfig();
                }
            }
            else
            {
                _PayConfig = new IPSPaymentConfig();
            }
            // Same fallback rules as the payment XML, applied to the extended site configuration.
            string siteConfigXml = SqlDatas[24];
            if (siteConfigXml != "")
            {
                _SiteExtendedConfig = SerializableXml<ConfigSite>.LoadFromXMLWithError(siteConfigXml);
                if (_SiteExtendedConfig == null)
                {
                    _SiteExtendedConfig = new ConfigSite();
                }
            }
            else
            {
                _SiteExtendedConfig = new ConfigSite();
            }
            schemaTextBoxTitreSite.Text = SqlDatas[25];
            schemaTextBoxContactEmail.Text = SqlDatas[26];
            vTextBoxGA.Text = _SiteExtendedConfig.GoogleAnalytics;
            // For each payment method, the Use flag sets both the checkbox and the Enabled state
            // of its group box, so the detail fields can only be edited while the method is
            // switched on.
            vCheckBoxSIPSUse.Checked = _PayConfig.SIPS.Use;
            vGroupBoxSIPS.Enabled = _PayConfig.SIPS.Use;
            vNumericUpDownOrdreSIPS.Value = (decimal)_PayConfig.SIPS.OrdreAffichage;
            vNumericUpDownSIPSCaptureDays.ValueInt = _PayConfig.SIPS.CaptureDays;
            vTextBoxSIPSCountry.Text = _PayConfig.SIPS.MerchantCountry;
            vTextBoxSIPSCurrency.Text = _PayConfig.SIPS.MerchantCurrency;
            vTextBoxSIPSMerchant.Text = _PayConfig.SIPS.MerchantID;
            vTextBoxSIPS_TYPEREG.Text = _PayConfig.SIPS.TypeReg;
            vCheckBoxChequeUse.Checked = _PayConfig.CHQ.Use;
            vGroupBoxCheque.Enabled = _PayConfig.CHQ.Use;
            vNumericUpDownOrdreCHQ.Value = (decimal)_PayConfig.CHQ.OrdreAffichage;
            vTextBoxCHQOrdre.Text = _PayConfig.CHQ.Ordre;
            // The stored address text is converted into lines for the multiline box, as is done
            // for the mail body.
            vTextBoxCHQAdresse.Lines = FormatString.TransformIntoLines(_PayConfig.CHQ.Adresse);
            vCheckBoxVirementUse.Checked = _PayConfig.VIR.Use;
            vGroupBoxVirement.Enabled = _PayConfig.VIR.Use;
            vNumericUpDownOrdreVIR.Value = (decimal)_PayConfig.VIR.OrdreAffichage;
            vTextBoxVIRCompte.Text = _PayConfig.VIR.NumeroCompte;
            vCheckBoxPAYBOX.Checked = _PayConfig.PAYBOX.Use;
            vGroupBoxPAYBOX.Enabled = _PayConfig.PAYBOX.Use;
            // The test-mode checkboxes show the opposite of InProduction: a configuration in
            // production leaves test mode unchecked.
            vCheckBoxPAYBOX_TESTMODE.Checked = !_PayConfig.PAYBOX.InProduction;
            vNumericUpDownOrdrePAYBOX.Value = (decimal)_PayConfig.PAYBOX.OrdreAffichage;
            vTextBoxPAYBOX_DEVISE.Text = _PayConfig.PAYBOX.MerchantCurrency;
            vTextBoxPAYBOX_IDENTIFIANT.Text = _PayConfig.PAYBOX.Identifiant;
            vTextBoxPAYBOX_RANG.Text = _PayConfig.PAYBOX.Rang;
            vTextBoxPAYBOX_SITE.Text = _PayConfig.PAYBOX.Site;
            vTextBoxPAYBOX_TYPEREG.Text = _PayConfig.PAYBOX.TypeReg;
            vTextBoxPAYBOX_HMAC.Text = _PayConfig.PAYBOX.HMAC;
            // A null conversion id is shown as an empty choice, and the convert button is enabled
            // only when an id is present, so an empty or missing id leaves it disabled.
            avRechFilePrestaShopId.Choix = ((_SiteExtendedConfig.ConvertToPrestaShopId == null) ? "" : _SiteExtendedConfig.ConvertToPrestaShopId);
            buttonConvertToPrestaShop.Enabled = (_SiteExtendedConfig.ConvertToPrestaShopId != null && _SiteExtendedConfig.ConvertToPrestaShopId != "");
            vCheckBoxUseCMCIC.Checked = _PayConfig.CMCIC.Use;
            vGroupBoxCMCIC.Enabled = _PayConfig.CMCIC.Use;
            vCheckBoxCMCIC_TESTMODE.Checked = !_PayConfig.CMCIC.InProduction;
            vNumericUpDownOrdreCMCIC.Value = (decimal)_PayConfig.CMCIC.OrdreAffichage;
            vTextBoxCMCIC_DEVISE.Text = _PayConfig.CMCIC.MerchantCurrency;
            vTextBoxCMCIC_MERCHANT_ID.Text = _PayConfig.CMCIC.MerchantID;
            vTextBoxCMCIC_PAYS.Text = _PayConfig.CMCIC.MerchantCountry;
            vTextBoxCMCIC_PK.Text = _PayConfig.CMCIC.MerchantPK;
            vTextBoxCMCIC_MERCHANT_TPE.Text = _PayConfig.CMCIC.MerchantTPE;
            vTextBoxCMCIC_TYPEREG.Text = _PayConfig.CMCIC.TypeReg;
            // The CMCIC provider combo selects the stored Publisher enum value directly.
            vCBEnum_CMCIC_Provider.SelectedItem = _PayConfig.CMCIC.Publisher;
            vCheckBoxCYBERPLUS.Checked = _PayConfig.CYBERPLUS.Use;
            vGroupBoxCYBERPLUS.Enabled = _PayConfig.CYBERPLUS.Use;
            vNumericUpDownOrdreCYBPLUS.Value = (decimal)_PayConfig.CYBERPLUS.OrdreAffichage;
            vCheckBoxCYBERPLUS_TESTMODE.Checked = !_PayConfig.CYBERPLUS.InProduction;
            vTextBoxCYBERPLUS_DEVISE.Text = _PayConfig.CYBERPLUS.MerchantCurrency;
            vTextBoxCYBERPLUS_MERCHANT_ID.Text = _PayConfig.CYBERPLUS.MerchantID;
            vTextBoxCYBPLUS_TYPEREG.Text = _PayConfig.CYBERPLUS.TypeReg;
            vTextBoxCYBERPLUS_PK.Text = _PayConfig.CYBERPLUS.MerchantPK;
            vCheckBox_PAYPAL_TESTMODE.Checked = !_PayConfig.PAYPAL.InProduction;
            vCheckBox_PAYPAL_MAIL.Text = _PayConfig.PAYPAL.MerchantId;
            vNumericUpDownOrdrePAYPAL.Value = (decimal)_PayConfig.PAYPAL.OrdreAffichage;
            vCheckBox_PAYPAL_DEVISE.Text = _PayConfig.PAYPAL.MerchantCurrency;
            vTextBoxPAYPAL_TYPEREG.Text = _PayConfig.PAYPAL.TypeReg;
            vCheckBoxUsePAYPAL.Checked = _PayConfig.PAYPAL.Use;
            vGroupBoxPayPal.Enabled = _PayConfig.PAYPAL.Use;
            // The reservation block reuses the display-order and Use pattern and adds a validity
            // value.
            vCheckBoxUseRESA.Checked = _PayConfig.RESA.Use;
            vGroupBoxRESA.Enabled = _PayConfig.RESA.Use;
            vNumericUpDown1.ValueInt = _PayConfig.RESA.OrdreAffichage;
            vNumericUpDownRESAValid.ValueInt = _PayConfig.RESA.Validity;
            // In this form, resending is enabled only here, after an existing record has been
            // loaded; a new site leaves it in its designer state.
            vButtonResend.Enabled = true;
            // Must run after _ParamMails has been replaced above, so that the mail tab shows the
            // loaded templates rather than the defaults from construction.
            LoadDataTypeMail((TypeMailSiteInternet)avComboBoxEnumTypeMail.SelectedItem);
        }
/// <summary>
/// Ticking the preparer option clears the chosen seller and locks its picker; unticking unlocks the
/// picker but does not restore the earlier seller.
/// </summary>
private void vCheckBoxPreparateur_CheckedChanged(object sender, EventArgs e)
        {
            if (vCheckBoxPreparateur.Checked)
            {
                avRechFileVendeur.ResetObject();
            }
            avRechFileVendeur.Enabled = !vCheckBoxPreparateur.Checked;
        }
/// <summary>
/// Takes the template for the given type from _ParamMails, keeps it in _CurrentTpl, and copies its
/// use flag, subject, body lines and BCC into the mail controls. Nothing here writes edits back
/// into the template.
/// </summary>
private void LoadDataTypeMail(TypeMailSiteInternet typeMail)
        {
            _CurrentTpl = _ParamMails.GetTemplate(typeMail);
            vCheckBoxUseMsg.Checked = _CurrentTpl.UseIt;
            vTextBoxSujet.Text = _CurrentTpl.Sujet;
            vTextBoxCorps.Lines = FormatString.TransformIntoLines(_CurrentTpl.Template);
            vTextBoxBCC.Text = _CurrentTpl.BCC;
        }
}
}
