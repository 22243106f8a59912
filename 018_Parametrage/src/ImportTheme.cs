using System;
using System.Windows.Forms;
using AvForm;
using System.IO;
using System.Xml;
using logger;

namespace Parametrage
{
    /// <summary>
    /// Ecran du module d'importation des thèmes
    /// </summary>
    public partial class ImportTheme : VForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportTheme"/> class.
        /// </summary>
        public ImportTheme()
        {
            InitializeComponent();           
        }

        /// <summary>
        /// Traitement de l'action cancel
        /// </summary>
        /// <param name="sender">l'objet qui soumet l'évènement</param>
        /// <param name="e">arguments de l'événement</param>
        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Traitement de l'action OK
        /// </summary>
        /// <param name="sender">l'objet qui soumet l'évènement</param>
        /// <param name="e">arguments de l'événement</param>
        private void vButtonTemplateOK_Click(object sender, EventArgs e)
        {
            if (avFichier1.Fichier != "")
            {
                try
                {
                    ThemeFileContent theme = new ThemeFileContent();
                    // The whole file is parsed before anything is applied, so an unreadable file
                    // leaves the current theme as it was.
                    using (StreamReader reader = new StreamReader(avFichier1.Fichier))
                    {
                        using (XmlReader xml = XmlReader.Create(reader))
                        {
                            theme.ReadXml(xml);
                        }
                    }
                    ThemeAccept acceptDlg = new ThemeAccept();
                    // The current theme is captured before ApplyToCurrent so the confirmation
                    // dialog holds the previous one; swapping these lines would capture the
                    // imported theme instead.
                    acceptDlg.OldTheme = ThemeFileContent.CreateWithCurrent();
                    theme.ApplyToCurrent();
                    AvForm.WindowsManager.Manager.Open(null, acceptDlg);
                    Close();
                }
                catch (Exception ex)
                {
                    // Failures are only logged; the dialog stays open.
                    ULog.AppLog.Error(ex);
                }
            }
            else
            {
                // With no file chosen, the file field is flagged and nothing is read.
                new VCtrlHotSpot(avFichier1, 150994945);
            }
        }
    }
}
