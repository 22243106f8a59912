// Replaces the product's CronDesigner library (not in this repository): the settings controls of scheduled tasks that 007 uses,
// and the printing of prepared PDF files, a plain stand-in (printers are devices): the file and the printer are written to the journal.
using System;
using System.IO;
using System.Windows.Forms;
using logger;

namespace CronDesigner { internal static partial class Marqueur { } }

namespace CronDesigner.LocalControls
{
    /// <summary>Adresse du serveur SOAP d'où une tâche importe les commandes d'un site.</summary>
    public partial class SOAPImportConfigurator : VegaControl.VUserControl
    {
        private readonly TextBox _Url = new TextBox { Dock = DockStyle.Top };
        private readonly Label _Libelle = new Label { Dock = DockStyle.Top, Text = LoadResources.LoadPack.Translate("Adresse du service SOAP du site :") };

        public SOAPImportConfigurator()
        {
            Controls.Add(_Url);
            Controls.Add(_Libelle);
        }

        public string Configuration { get { return _Url.Text.Trim(); } set { _Url.Text = value ?? ""; } }
    }
}

namespace CronDesigner.PreparationImpression
{
    public static partial class PrepasImpression
    {
        /// <summary>Plain stand-in for printing: the PDF and the printer asked for (null: the default printer) are written to the journal.</summary>
        public static void ImprimePDF(Form Owner, string Imprimante, string FichierPDF)
        {
            if (!File.Exists(FichierPDF)) throw new FileNotFoundException(LoadResources.LoadPack.Translate("Fichier à imprimer introuvable"), FichierPDF);
            ULog.AppLog.Info("{0}", "Impression de " + FichierPDF + " sur " + (string.IsNullOrEmpty(Imprimante) ? "l'imprimante par défaut" : Imprimante));
        }
    }
}
