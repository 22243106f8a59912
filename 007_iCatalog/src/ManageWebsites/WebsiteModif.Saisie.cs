/*
 * Handles data entry for the website record form. Control events write each edited value straight
 * into the shared in-memory objects: payment settings go to _PayConfig, mail templates to
 * _ParamMails through a clone of _CurrentTpl, and the analytics code goes to _SiteExtendedConfig.
 * CheckData marks empty required fields. InstructionAdd and InstructionUpdate then call Collect
 * and pack the controls and those serialised objects into a replication instruction, so the
 * objects must hold the final values before either one runs. The two sync menu items send a direct
 * update of the site row's ips_sync column, and they do this only once _Reference holds a key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using AvTextBox;
using AvForm;
using Browse;
using VegaControl;
using GestionBase;
using RepClient;
using RepCommon;
using RepGestionBase;

using TemplateObjet;
using LienSGBDM;
using TemplateRecord;
using LoadResources;

using piu_iCatalog.GestionCdes;
using piu_iCatalog.GestionCdes.Enums;
using piu_iCatalog.Parametrage;


namespace iCatalog.ManageWebsites
{
	public partial class WebsiteModif: RecordSQLObject
	{
        private void avComboBoxEnumTypeMail_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The combo holds TypeMailSiteInternet values, so SelectedItem is cast back to that
            // enum before the subject, body and other mail controls are reloaded for the chosen
            // type.
            LoadDataTypeMail((TypeMailSiteInternet)avComboBoxEnumTypeMail.SelectedItem);
        }

        private void vButtonHelp_Click(object sender, System.EventArgs e)
        {
            // Opens the help window through the shared window manager. Nothing ties it to this
            // form, so the Closing hook on the next line is what shuts it.
            WindowsManager.Manager.Open(null, typeof(Help), false);
            // Each click adds one more subscription to the hosting form's Closing event.
            FindForm().Closing += new CancelEventHandler(WebsiteModif_Closing);
        }

        private void WebsiteModif_Closing(object sender, CancelEventArgs e)
        {
            // Search matches by type, so this closes every open Help window, including ones this
            // form did not open.
            foreach (Form frm in WindowsManager.Manager.Search(typeof(Help)))
                frm.Close();
        }

        private void vTextBoxSujet_Validated(object sender, System.EventArgs e)
        {
            // The edit is made on a clone. SetTemplate then receives both the unchanged
            // _CurrentTpl and the edited copy, keyed by the template type. Validated fires only
            // once focus leaves the box, so keystrokes alone do not reach _ParamMails.
            ParametrageMails.MailTemplate copy = _CurrentTpl.Clone();
            copy.Sujet = vTextBoxSujet.Text;
            _ParamMails.SetTemplate(copy.Type, _CurrentTpl, copy);
        }

        private void vTextBoxCorps_Validated(object sender, System.EventArgs e)
        {
            // Same clone-and-replace pattern as the subject, applied to the body text.
            ParametrageMails.MailTemplate copy = _CurrentTpl.Clone();
            copy.Template = vTextBoxCorps.Text;
            _ParamMails.SetTemplate(copy.Type, _CurrentTpl, copy);
        }

        private void vButtonApercu_Click(object sender, System.EventArgs e)
		{
			Apercu ap = new Apercu ();

			// Only the %RESUME_CDE% marker is filled in, with the summary GetResumeCde builds from
			// a null order. Any other marker in the body appears in the preview exactly as typed.
			string sStrHTML = vTextBoxCorps.Text.Replace("%RESUME_CDE%",CommandeClient.GetResumeCde(null));                                                                                                                                       

			ap.SetContent(sStrHTML);

			// ShowOwned ties the preview to the hosting form rather than showing it as a free
			// window.
			ap.ShowOwned (FindForm());
		}


#region Admin de la ressource
		protected override bool CheckData()
		{
			// Every check runs even after one fails, so all offending fields get a hotspot in a
			// single pass. The method returns false if any check failed.
			bool ret = true;

			// Trim makes a whitespace-only entry count as empty.
			if (vTextBoxNomSite.Text.Trim().Length<1)
			{
				new VCtrlHotSpot(vTextBoxNomSite, 150994945);
				ret = false;
			}

			if (schemaTextBoxTitreSite.Text.Trim().Length < 1)
			{
				new VCtrlHotSpot (schemaTextBoxTitreSite, 150994945);
				ret = false;
			}

			if (schemaTextBoxContactEmail.Text.Trim().Length < 1)
			{
				new VCtrlHotSpot (schemaTextBoxContactEmail, 150994945);
				ret = false;
			}

			if (vTextBoxKeywords.Text.Trim().Length<1)
			{
				new VCtrlHotSpot(vTextBoxKeywords, 150994945);
				ret = false;
			}

			if (vTextBoxDesc.Text.Trim().Length<1)
			{
				new VCtrlHotSpot(vTextBoxDesc, 150994945);
				ret = false;
			}

			// Each file picker checks on its own that its chosen entry exists. As with the text
			// fields, a failure only clears ret and later checks still run.
			if (!avRechFileTemplate.CheckMustExist(true)) ret = false;
            if (!avRechFileMagRef.CheckMustExist(true)) ret = false;
            if (!avRechFileTCarte.CheckMustExist(true)) ret = false;
            if (!avRechFileVendeur.CheckMustExist(true)) ret = false;

			return ret;
		}

        private int GetFlags()
        {
            // Each ticked box ORs in one flag, and the enum is cast to int for storage. For
            // example, ticking only Mails and PostMod yields MAILS | POST_MOD. Note that
            // vCheckBoxPreparateur maps to MEDIATION, not to a flag of its own name.
            FlagsConfigSite flags = 0;
            if (vCheckBoxMails.Checked)
                flags |= FlagsConfigSite.MAILS;
            if (vCheckBoxSMS.Checked)
                flags |= FlagsConfigSite.MAILS_SMS;
            if (vCheckBoxGiveAdvice.Checked)
                flags |= FlagsConfigSite.GIVE_ADVICE;
            if (vCheckBoxPostMod.Checked)
                flags |= FlagsConfigSite.POST_MOD;
            if (vCheckBoxPreparateur.Checked)
                flags |= FlagsConfigSite.MEDIATION;
            if (vCheckBoxAvoir.Checked)
                flags |= FlagsConfigSite.RETURN_MERCH;
            if (vCheckBoxDNHResa.Checked)
                flags |= FlagsConfigSite.DNHRESA_MERCH;
            return (int)flags;
        }

        private string GetPreparateur()
        {
            // An empty choice is sent as the "%nil%" marker instead of an empty string.
            // InstructionAdd and InstructionUpdate use the same marker for a missing slideshow id.
            if (avRechFileProfil.Choix == "") return "%nil%";
            return avRechFileProfil.Choix;
        }

        private void CheckURL()
        {
            string URL = vTextBoxDomainName.Text;
            if (URL.StartsWith("https://"))
            {
                URL = URL.Substring(8);
            }
            else if (URL.StartsWith("http://"))
            {
                URL = URL.Substring(7);
            }
            // Writing Text back raises TextChanged, which rebuilds the bank return addresses from
            // the cleaned domain.
            vTextBoxDomainName.Text = URL.Trim();
        }

        private void Collect()
        {
            // Must run before the ToXml calls. It normalises the domain field and copies the
            // analytics code into _SiteExtendedConfig, which has no live handler of its own in
            // this file.
            CheckURL();
            _SiteExtendedConfig.GoogleAnalytics = vTextBoxGA.Text;
        }

		protected override RepGestionBase.Replication.Instruction InstructionAdd()
		{
            Collect();
            // A slideshow number of 0, or an empty string, is turned into "%nil%" so no real id is
            // sent.
            string newId = diaporamaSansPhoto.NoDiaporama.ToString();
            if ((newId == "0") || (newId == "")) newId = "%nil%";

            // Site name, description, keywords and domain are lowercased, while the contact email
            // and title keep their case. Booleans go as 0 or 1 through Convert.ToInt32. The
            // argument order here (flags, preparer, till) differs from the Update call (flags,
            // till, preparer), so each call must follow its own method's signature.
            return GestionBase.Add.SiteInternet(avRechFileVendeur.Choix,
                GetFlags(), GetPreparateur(), vNumericUpDownCaisse.ValueInt,
                avRechFileMagRef.Choix, avRechFileTCarte.Choix, avRechFileTemplate.Choix,
                Convert.ToString((CodeISO)avComboBoxEnumCodeIso.SelectedItem),
                vTextBoxNomSite.Text.ToLower(),
				schemaTextBoxContactEmail.Text, schemaTextBoxTitreSite.Text,
                vTextBoxDesc.Text.ToLower(), vTextBoxKeywords.Text.ToLower(), vTextBoxDomainName.Text.ToLower(),
                Convert.ToInt32(vCheckBoxStockDiffere.Checked), Convert.ToInt32(vCheckBoxClosed.Checked),
                vComboBoxPresentationStock.SelectedIndex, newId,
                _ParamMails.ToXml(), vNumericUpDownNewP.ValueInt, _PayConfig.ToXml(),
				_SiteExtendedConfig.ToXml(), _AuthID);
		}

		protected override RepGestionBase.Replication.Instruction InstructionUpdate(string reference)
		{
            // Same gathering as InstructionAdd, with reference added last to pick the row to
            // update. Note that the mail XML comes before newId here, the reverse of the Add call.
            Collect();
            string newId = diaporamaSansPhoto.NoDiaporama.ToString();
            if ((newId == "0") || (newId == "")) newId = "%nil%";
			
            return GestionBase.Update.SiteInternet (
                avRechFileVendeur.Choix, GetFlags(), vNumericUpDownCaisse.ValueInt,
                GetPreparateur(), avRechFileMagRef.Choix, avRechFileTCarte.Choix, 
                avRechFileTemplate.Choix,
                Convert.ToString((CodeISO)avComboBoxEnumCodeIso.SelectedItem),
                vTextBoxNomSite.Text.ToLower(),
				schemaTextBoxContactEmail.Text, schemaTextBoxTitreSite.Text,
                vTextBoxDesc.Text.ToLower(), vTextBoxKeywords.Text.ToLower(), vTextBoxDomainName.Text.ToLower(),
                Convert.ToInt32(vCheckBoxStockDiffere.Checked), Convert.ToInt32(vCheckBoxClosed.Checked), 
                vComboBoxPresentationStock.SelectedIndex, 
				_ParamMails.ToXml(), newId, vNumericUpDownNewP.ValueInt,
				_PayConfig.ToXml(),  _SiteExtendedConfig.ToXml(), _AuthID,
				reference);
		}

		protected override RepGestionBase.Replication.Instruction InstructionDelete(string reference, string Quarantaine)
		{
            // No form data is read. The reference and quarantine value pass straight through.
            return GestionBase.Delete.SiteInternet(reference, Quarantaine);
		}
#endregion

        private void vButtonKey_Click(object sender, EventArgs e)
        {
            // The key file's whole text replaces _AuthID, but only when the user confirms a file
            // in the dialog.
            ChooseFileContent(LoadPack.Translate("Clé d'identification"), ".key", ref _AuthID);
        }

        private void ChooseFileContent(string Title, string Ext, ref string Contents)
        {
            // Contents is changed only when the dialog returns OK, so cancelling keeps the
            // previous value.
            OpenFileDialog OpenFileDialog = new OpenFileDialog();
            OpenFileDialog.Title = LoadPack.StringFormat("Choisir le fichier contenant «{0}»", new object[] { Title });
            OpenFileDialog.Multiselect = false;
            OpenFileDialog.RestoreDirectory = true;
            OpenFileDialog.AddExtension = true;
            OpenFileDialog.CheckFileExists = true;
            OpenFileDialog.DefaultExt = Ext;
            // Builds a single-entry filter from the extension. With ".*" the pattern becomes
            // "*.*", which accepts any file.
            OpenFileDialog.Filter = LoadPack.StringFormat("Fichier {0}", new object[] { Title }) + " (*" + Ext + ")|*" + Ext;
            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The file is read as text with StreamReader's default encoding handling. The
                // finally block closes the reader even if ReadToEnd throws.
                StreamReader SR = new StreamReader(OpenFileDialog.FileName);
                try
                {
                    Contents = SR.ReadToEnd();
                }
                finally
                {
                    SR.Close();
                }
            }
        }

        private void vCheckBoxSIPSUse_CheckedChanged(object sender, EventArgs e)
        {
            // The payment handlers below write through to _PayConfig as the user edits. Each Use
            // checkbox also enables or disables the matching group box, so its detail fields can
            // be edited only while that method is on.
            _PayConfig.SIPS.Use = vCheckBoxSIPSUse.Checked;
            vGroupBoxSIPS.Enabled = _PayConfig.SIPS.Use;
        }

        private void avComboBoxEnumSIPSKit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem holds a SIPSSuppliers value and is cast back to it.
            _PayConfig.SIPS.Publisher = (piu_iCatalog.Parametrage.PaymentsConfig.SIPSSuppliers)avComboBoxEnumSIPSKit.SelectedItem;
        }

        private void vTextBoxSIPSMerchant_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.SIPS.MerchantID = vTextBoxSIPSMerchant.Text;
        }

        private void vTextBoxSIPSCurrency_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.SIPS.MerchantCurrency = vTextBoxSIPSCurrency.Text;
        }

        private void vTextBoxSIPSCountry_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.SIPS.MerchantCountry = vTextBoxSIPSCountry.Text;
        }

        private void vNumericUpDownSIPSCaptureDays_ValueChanged(object sender, EventArgs e)
        {
            // ValueInt is taken as the number of capture days.
            _PayConfig.SIPS.CaptureDays = vNumericUpDownSIPSCaptureDays.ValueInt;
        }

        private void vButtonSIPSKey_Click(object sender, EventArgs e)
        {
            // Passing MerchantPK by ref requires it to be a field, since C# cannot pass a property
            // by ref. Any extension is accepted here.
            ChooseFileContent(LoadPack.Translate("Clé marchand SIPS"), ".*", ref _PayConfig.SIPS.MerchantPK);
        }

        private void vButtonResend_Click(object sender, EventArgs e)
        {
            // new Point() is (0,0), so the menu opens at the button's top-left corner.
            vSyncMenu.Show(vButtonResend, new Point());
        }

        private void schemaTextBoxTitreSite_TextChanged(object sender, EventArgs e)
        {

        }

        private void vTextBoxBCC_Validated(object sender, EventArgs e)
        {
            // Same clone-and-replace pattern, here for the blind-copy address list.
            ParametrageMails.MailTemplate copy = _CurrentTpl.Clone();
            copy.BCC = vTextBoxBCC.Text;
            _ParamMails.SetTemplate(copy.Type, _CurrentTpl, copy);
        }

        private void vTextBoxDomainName_Validated(object sender, EventArgs e)
        {
            // Normalises the domain once the user leaves the field, as well as at save time.
            CheckURL();
        }

        private void vCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            // This handler is named vCheckBox1, but it reads vCheckBoxChequeUse and drives the
            // cheque settings and group box.
            _PayConfig.CHQ.Use = vCheckBoxChequeUse.Checked;
            vGroupBoxCheque.Enabled = _PayConfig.CHQ.Use;
        }

        private void vCheckBoxVirementUse_CheckedChanged(object sender, EventArgs e)
        {
            _PayConfig.VIR.Use = vCheckBoxVirementUse.Checked;
            vGroupBoxVirement.Enabled = _PayConfig.VIR.Use;
        }

        private void vTextBoxCHQOrdre_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CHQ.Ordre = vTextBoxCHQOrdre.Text;
        }

        private void vTextBoxCHQAdresse_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CHQ.Adresse = vTextBoxCHQAdresse.Text;
        }

        private void vTextBoxVIRCompte_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.VIR.NumeroCompte = vTextBoxVIRCompte.Text;
        }

        private void vCheckBoxPAYBOX_CheckedChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYBOX.Use = vCheckBoxPAYBOX.Checked;
            vGroupBoxPAYBOX.Enabled = _PayConfig.PAYBOX.Use;
        }

        private void vCheckBoxCYBERPLUS_CheckedChanged(object sender, EventArgs e)
        {
            _PayConfig.CYBERPLUS.Use = vCheckBoxCYBERPLUS.Checked;
            vGroupBoxCYBERPLUS.Enabled = _PayConfig.CYBERPLUS.Use;
        }

        private void vCheckBoxUseCMCIC_CheckedChanged(object sender, EventArgs e)
        {
            _PayConfig.CMCIC.Use = vCheckBoxUseCMCIC.Checked;
            vGroupBoxCMCIC.Enabled = _PayConfig.CMCIC.Use;
        }

        private void vCheckBoxPAYBOX_TESTMODE_CheckedChanged(object sender, EventArgs e)
        {
            // The box means test mode, so InProduction stores the inverse: ticked gives false. The
            // CYBERPLUS, CMCIC and PAYPAL test boxes follow the same rule.
            _PayConfig.PAYBOX.InProduction = !vCheckBoxPAYBOX_TESTMODE.Checked;
        }

        private void vTextBoxPAYBOX_SITE_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYBOX.Site = vTextBoxPAYBOX_SITE.Text;
        }

        private void vTextBoxPAYBOX_RANG_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYBOX.Rang = vTextBoxPAYBOX_RANG.Text;
        }

        private void vTextBoxPAYBOX_IDENTIFIANT_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYBOX.Identifiant = vTextBoxPAYBOX_IDENTIFIANT.Text;
        }

        private void vTextBoxPAYBOX_DEVISE_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYBOX.MerchantCurrency = vTextBoxPAYBOX_DEVISE.Text;
        }

        private void vCheckBoxCYBERPLUS_TESTMODE_CheckedChanged(object sender, EventArgs e)
        {
            _PayConfig.CYBERPLUS.InProduction = !vCheckBoxCYBERPLUS_TESTMODE.Checked;
        }

        private void vTextBoxCYBERPLUS_MERCHANT_ID_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CYBERPLUS.MerchantID = vTextBoxCYBERPLUS_MERCHANT_ID.Text;
        }

        private void vTextBoxCYBERPLUS_PK_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CYBERPLUS.MerchantPK = vTextBoxCYBERPLUS_PK.Text;
        }

        private void vTextBoxCYBERPLUS_DEVISE_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CYBERPLUS.MerchantCurrency = vTextBoxCYBERPLUS_DEVISE.Text;
        }

        private void vCheckBoxCMCIC_TESTMODE_CheckedChanged(object sender, EventArgs e)
        {
            _PayConfig.CMCIC.InProduction = !vCheckBoxCMCIC_TESTMODE.Checked;
        }

        private void vTextBoxCMCIC_MERCHANT_ID_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CMCIC.MerchantID = vTextBoxCMCIC_MERCHANT_ID.Text;
        }

        private void vTextBoxCMCIC_PK_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CMCIC.MerchantPK = vTextBoxCMCIC_PK.Text;
        }

        private void vTextBoxCMCIC_PAYS_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CMCIC.MerchantCountry = vTextBoxCMCIC_PAYS.Text;
        }

        private void vTextBoxCMCIC_DEVISE_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CMCIC.MerchantCurrency = vTextBoxCMCIC_DEVISE.Text;
        }

        private void vTextBoxCMCIC_MERCHANT_TPE_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CMCIC.MerchantTPE = vTextBoxCMCIC_MERCHANT_TPE.Text;
        }

        private void vCBEnum_CMCIC_Provider_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem holds a CMCICSuppliers value and is cast back to it.
            _PayConfig.CMCIC.Publisher = (piu_iCatalog.Parametrage.PaymentsConfig.CMCICSuppliers)vCBEnum_CMCIC_Provider.SelectedItem;
        }

        private void vCheckBox_PAYPAL_TESTMODE_CheckedChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYPAL.InProduction = !vCheckBox_PAYPAL_TESTMODE.Checked;
        }

        private void vCheckBox_PAYPAL_MAIL_TextChanged(object sender, EventArgs e)
        {
            // Despite its CheckBox-style name, this control's Text supplies the PayPal merchant
            // id.
            _PayConfig.PAYPAL.MerchantId = vCheckBox_PAYPAL_MAIL.Text;
        }

        private void vCheckBox_PAYPAL_DEVISE_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYPAL.MerchantCurrency = vCheckBox_PAYPAL_DEVISE.Text;
        }

        private void vCheckBoxUsePAYPAL_CheckedChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYPAL.Use = vCheckBoxUsePAYPAL.Checked;
            vGroupBoxPayPal.Enabled = _PayConfig.PAYPAL.Use;
        }

        private void vTextBoxDomainName_TextChanged(object sender, EventArgs e)
        {
            vCMCICURLRetour.Text = "http://" + vTextBoxDomainName.Text + "/bank/CMCIC";
            vCYBPLUSURLRetour.Text = "http://" + vTextBoxDomainName.Text + "/bank/CYBPLUS";
        }
        private void vMenuItemSyncAll_Click(object sender, EventArgs e)
        {
            // Sync is offered only for a saved record, so nothing is sent while _Reference is null
            // or empty.
            if ((_Reference != null) && (_Reference as string != ""))
            {
                // Sends a direct job that sets ips_sync to SYNCALL on the si_site row keyed by
                // _Reference. The "" + prefix turns the reference into a string. The completion
                // callback ignores the message and closes whatever form hosts this control.
                SGBDM.SendToReplicateur(FindForm(),
                    LoadPack.Translate("Demande de synchronisation"),
                    new SGBDM.SendToReplicateurEndOperationHandler(delegate(RepMessage msg)
                    {
                    Form jobForm = FindForm();
                    if (jobForm != null) jobForm.Close();
                    }
                    ), RepCommon.Constantes.JobTypes.JB_DIRECT,
                    new RepGestionBase.Replication.InstructionUpdate("si_site",
                        new RepGestionBase.Replication.Field[] {
                            new RepGestionBase.Replication.Field("ips_sync", (int)SynchroSite.SYNCALL) }, "" + _Reference));
            }
        }

        private void vMenuItemSyncArts_Click(object sender, EventArgs e)
        {
            if ((_Reference != null) && (_Reference as string != ""))
            {
                // Identical to the full sync except for the value written, SYNCART.
                SGBDM.SendToReplicateur(FindForm(),
                    LoadPack.Translate("Demande de synchronisation"),
                    new SGBDM.SendToReplicateurEndOperationHandler(delegate(RepMessage msg)
                    {
                    Form jobForm = FindForm();
                    if (jobForm != null) jobForm.Close();
                    }
                    ), RepCommon.Constantes.JobTypes.JB_DIRECT,
                    new RepGestionBase.Replication.InstructionUpdate("si_site",
                        new RepGestionBase.Replication.Field[] {
                            new RepGestionBase.Replication.Field("ips_sync", (int)SynchroSite.SYNCART) }, "" + _Reference));
            }
        }

        private void vNumericUpDownOrdreCHQ_DataChanged(object sender, EventArgs e)
        {
            // The OrdreAffichage handlers copy each method's display position from its spinner
            // into _PayConfig.
            _PayConfig.CHQ.OrdreAffichage = (int)vNumericUpDownOrdreCHQ.ValueInt;
        }

        private void vNumericUpDownOrdreVIR_DataChanged(object sender, EventArgs e)
        {
            _PayConfig.VIR.OrdreAffichage = (int)vNumericUpDownOrdreVIR.ValueInt;
        }

        private void vNumericUpDownOrdrePAYPAL_DataChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYPAL.OrdreAffichage = (int)vNumericUpDownOrdrePAYPAL.ValueInt;
        }

        private void vNumericUpDownOrdreSIPS_DataChanged(object sender, EventArgs e)
        {
            _PayConfig.SIPS.OrdreAffichage = (int)vNumericUpDownOrdreSIPS.ValueInt;
        }

        private void vNumericUpDownOrdrePAYBOX_DataChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYBOX.OrdreAffichage = (int)vNumericUpDownOrdrePAYBOX.ValueInt;
        }

        private void vNumericUpDownOrdreCYBPLUS_DataChanged(object sender, EventArgs e)
        {
            _PayConfig.CYBERPLUS.OrdreAffichage = (int)vNumericUpDownOrdreCYBPLUS.ValueInt;
        }

        private void vNumericUpDownOrdreCMCIC_DataChanged(object sender, EventArgs e)
        {
            _PayConfig.CMCIC.OrdreAffichage = (int)vNumericUpDownOrdreCMCIC.ValueInt;
        }

        private void vTextBoxCMCIC_TYPEREG_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CMCIC.TypeReg = vTextBoxCMCIC_TYPEREG.Text;
        }

        private void vTextBoxCYBPLUS_TYPEREG_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.CYBERPLUS.TypeReg = vTextBoxCYBPLUS_TYPEREG.Text;
        }

        private void vTextBoxPAYBOX_TYPEREG_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYBOX.TypeReg = vTextBoxPAYBOX_TYPEREG.Text;
        }

        private void vTextBoxSIPS_TYPEREG_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.SIPS.TypeReg = vTextBoxSIPS_TYPEREG.Text;
        }

        private void vTextBoxPAYPAL_TYPEREG_TextChanged(object sender, EventArgs e)
        {
            _PayConfig.PAYPAL.TypeReg = vTextBoxPAYPAL_TYPEREG.Text;
        }

        private void vCheckBoxUseRESA_CheckedChanged(object sender, EventArgs e)
        {
            // Same Use and group-box pairing as the other payment methods, for the reservation
            // option.
            _PayConfig.RESA.Use = vCheckBoxUseRESA.Checked;
            vGroupBoxRESA.Enabled = _PayConfig.RESA.Use;
        }

        private void vNumericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // This generically named spinner sets the reservation display order.
            _PayConfig.RESA.OrdreAffichage = (int)vNumericUpDown1.ValueInt;
        }

        private void vNumericUpDownRESAValid_ValueChanged(object sender, EventArgs e)
        {
            // ValueInt is stored as the reservation validity.
            _PayConfig.RESA.Validity = (int)vNumericUpDownRESAValid.ValueInt;
        }

        private void vButtonRestore_Click(object sender, EventArgs e)
        {
            // The default template replaces the current one only after an explicit Yes. Any other
            // answer leaves it untouched.
            if (MessageBox.Show(LoadPack.Translate("Vous êtes sur le point de remplacer votre message par le texte par défaut. Etes-vous sûr de vouloir continuer ?"),
                LoadPack.Translate("Attention !"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // A fresh ParametrageMails supplies the default template for the current type. It
                // is set through the usual SetTemplate call, and LoadDataTypeMail then refreshes
                // the controls from it.
                ParametrageMails param = new ParametrageMails();
                _ParamMails.SetTemplate(_CurrentTpl.Type, _CurrentTpl, param.GetTemplate(_CurrentTpl.Type));
                LoadDataTypeMail(_CurrentTpl.Type);
            }
        }

        private void vCheckBoxUseMsg_CheckedChanged(object sender, EventArgs e)
        {
            // Same clone-and-replace pattern, toggling whether this message type is used.
            ParametrageMails.MailTemplate copy = _CurrentTpl.Clone();
            copy.UseIt = vCheckBoxUseMsg.Checked;
            _ParamMails.SetTemplate(copy.Type, _CurrentTpl, copy);
        }
    }
}
