/*
 * Handles events of the website editing form. The text box edits the PAYBOX HMAC stored in the
 * payment config. The PrestaShop site picked in the search field is saved in the extended site
 * config and turns on the convert button. The convert click parses that saved id, asks the user to
 * confirm, runs the IPS-to-PrestaShop converter as a progress task and then shows a report built
 * from the file path the converter returns. A second button opens a chosen file in the same report
 * window.
 */
using AvForms;
using AvTextBox;
using DesignProgress;
using logger;
using piu_iCatalog.GestionCdes;
using piu_iCatalog.Parametrage.PaymentsConfig;
using System;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using TemplateRecord;
using VegaControl;

namespace iCatalog.ManageWebsites
{
    public partial class WebsiteModif : RecordSQLObject
    {
        private void vTextBoxPAYBOX_HMAC_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke writes the current text straight into the payment config, so the
            // config always holds what the box shows.
            _PayConfig.PAYBOX.HMAC = this.vTextBoxPAYBOX_HMAC.Text;
        }

        private void buttonConvertToPrestaShop_Click(object sender, EventArgs e)
        {
            try
            {
                long noPrestaShop = 0;
                // TryParse fails on a null, empty or non-numeric id. The exception that follows is
                // caught below and only written to the application log.
                if (!long.TryParse(_SiteExtendedConfig.ConvertToPrestaShopId, out noPrestaShop))
                {
                    throw new Exception("Aucun site PrestaShop valide sélectionné");
                }
                if (MessageBox.Show(
                    "La conversion d'un site IPS en site Prestashop va dupliquer les informations de publication vers le site Prestashop quand elles n'existent pas. Souhaitez-vous continuer ?",
                    "Attention",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // Shared by both delegates. The processing delegate sets it and the completion
                    // handler reads it only on success.
                    string fichierResultat = null;
                    Traitment tr = new Traitment("Conversion en cours");
                    tr.TraitmentProc += delegate (Traitment t, TemplateObjet.ProgressStats Stats)
                    {
                        ConvertWebsite converter = new ConvertWebsite(this.International_Information, this.International_Information.Culture);
                        fichierResultat = converter.ConvertIPSToPrestaShop(this, Request.GetAt(0), noPrestaShop);
                    };
                    // A null exception means the conversion succeeded, so the report is opened
                    // with the path saved by the processing delegate.
                    tr.TraitmentComplete += delegate (Traitment t, Exception e_2, ref bool ExceptionHandled)
                    {
                        if (e_2 == null)
                        {
                            MessageBox.Show("L'enregistrement a bien été converti");
                            RapportConversion rapport = new RapportConversion();
                            rapport.ShowOwned(this.FindForm());
                            rapport.Afficher(fichierResultat);
                        }
                        else
                        {
                            MessageBox.Show("Une erreur est survenue pendant la conversion : " + e_2.Message);
                        }
                    };
                    // Both handlers are attached before this call so they are in place when the
                    // task starts.
                    tr.BeginExecute(this.FindForm());
                }
            }
            catch (Exception ex)
            {
                logger.ULog.AppLog.Error(ex);
            }

        }

        private void avRechFilePrestaShopId_AvValidated(object sender, EventArgs e)
        {
            _SiteExtendedConfig.ConvertToPrestaShopId = this.avRechFilePrestaShopId.Choix;
            // The button is enabled for any non-empty choice. The numeric check is left to the
            // click handler.
            this.buttonConvertToPrestaShop.Enabled =
            _SiteExtendedConfig.ConvertToPrestaShopId != null && _SiteExtendedConfig.ConvertToPrestaShopId != "";
        }

        private void vButtonControl_Click(object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string fileToRead = openFileDialog1.FileName;
                RapportConversion rapport = new RapportConversion();
                rapport.ShowOwned(this.FindForm());
                // As with the conversion report, the window is shown first and then loaded with
                // the selected path.
                rapport.Test(fileToRead);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components is null when the designer created none, so it is checked before being
            // disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
