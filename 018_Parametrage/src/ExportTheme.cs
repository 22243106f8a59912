using System;
using System.Windows.Forms;
using AvForm;
using System.IO;
using System.Xml;
using logger;

namespace Parametrage
{
    /// <summary>
    /// Ecran du module d'exportation des thèmes
    /// </summary>
    public partial class ExportTheme : VForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportTheme"/> class.
        /// </summary>
        public ExportTheme()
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
            // Cancelling the save dialog writes nothing and keeps this form open.
            if (saveFileDialog1.ShowDialog()== DialogResult.OK)
            {
            try
            {
                    ThemeFileContent theme = ThemeFileContent.CreateWithCurrent();
                    // The theme is serialized into a temp file first, so a failure while writing
                    // leaves any existing target file intact.
                    string tmpFile = Path.GetTempFileName();
                    using (StreamWriter writer = new StreamWriter(tmpFile))
                    {
                        XmlWriterSettings settings = new XmlWriterSettings();
                        // Newlines inside values are written as character entities, so they
                        // survive reading the file back.
                        settings.NewLineHandling = NewLineHandling.Entitize;
                        settings.Indent = true;
                        using (XmlWriter xml = XmlWriter.Create(writer, settings))
                        {
                            theme.WriteXml(xml);
                        }
                    }
                    // File.Move throws if the destination exists, so an earlier file is removed
                    // first.
                    if (File.Exists(saveFileDialog1.FileName))
                        File.Delete(saveFileDialog1.FileName);
                    File.Move(tmpFile, saveFileDialog1.FileName);
                Close();
            }
            catch (Exception ex)
            {
                    // Errors are only logged; the form stays open.
                    ULog.AppLog.Error(ex);
                }
            }
        }
    }
}
