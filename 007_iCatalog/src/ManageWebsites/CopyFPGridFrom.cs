/*
 * Dialog that asks for a country whose shipping-cost grid is to be copied and exposes the chosen
 * code through NoPays. The OK handler accepts only after the search control's existence check
 * passes, and Cancel just closes.
 */
using System;
using System.Windows.Forms;
using AvTextBox;
using VegaControl;
using VegaControl.Templates;

namespace iCatalog.ManageWebsites
{
    public partial class CopyFPGridFrom : AvForm.VForm
    {
        /// /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Désigne le code Pays choisi.
        /// </summary>
        public string NoPays { get { return avRechFilePays.Choix; } }
				
        /// /////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public CopyFPGridFrom()
        {
            // Creates the designer controls, so avRechFilePays exists before NoPays is read.
            InitializeComponent();
        }

        /// /////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Click sur le bouton annuler.
        /// </summary>
        private void vButtonTemplateAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// /////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Click sur le bouton Ok.
        /// </summary>
        private void vButtonTemplateOK_Click(object sender, EventArgs e)
        {
            bool bContinue = true;
            // When the existence check fails, bContinue stays false and the handler does nothing
            // more.
            if (!avRechFilePays.CheckMustExist(true))
            {
                bContinue = false;
            }

            if (bContinue)
            {
                // OK is set before Close so the caller can read NoPays.
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
