/*
 * A dialog that collects the options for a history report (type, number of months, reference date
 * and data filters) and starts printing a HistoriquePar report built from them. The constructor
 * sets up the filter component before the user can touch it. The Edit button passes the chosen
 * values to VReporter, which calls back to build the report.
 */
using LienSGBDM.Impressions;
using VegaControl.Templates;
using System;
using System.Windows.Forms;
using AvForm;
using EditionsSpec.Historiques;
using VegaControl;
using LoadResources;
using RepGestionBase;
using VReport;
using VReport.Formaters;

namespace Historique
{
    /// <summary>
    /// Formulaire pour lancer l'impression des états liés à l'analyse des historiques
    /// </summary>
    public partial class HistoGeneraux : VForm
    {
        /// <summary>
        /// le constructeur par defaut
        /// </summary>
        public HistoGeneraux()
            : base()
        {
            InitializeComponent();
            this.avComboBoxEnumRef.SelectedItem = HistoriqueParChoix.TousLesHistoriques;
            // Marks Date.Historique as a field the filter component cannot extract, then limits
            // its query to the one HistoriquePar supplies.
            this.filtersControl1.ExtractComponent.AddImpossibleExtraction(new string[] { "Date.Historique" });
            this.filtersControl1.ExtractComponent.FilterQuery(HistoriquePar.GetQueryForFilter());
        }

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vButtonTemplateEdit_Click(object sender, EventArgs e)
        {
            // The control values are copied into locals, so the report lambda captures these
            // values instead of reading the controls itself.
            DateTime dteBuilt = this.vDateTimePicker1.Value;
            HistoriqueParChoix choix = (HistoriqueParChoix)this.avComboBoxEnumRef.SelectedItem;
            // The designer limits this value to 1–12, with 12 as the default.
            int sortirle = this.vNumericUpDownNbMonth.ValueInt;
            // For the print environment x, the lambda builds the report with x's pool, progress
            // tracker and the current culture, and returns it cast with "as", which gives null if
            // it is not an IPrintableFormater.
            VReporter.LoadPrintEnvAndLaunch(this, x => ((VReport.VReport)new HistoriquePar(x, dteBuilt, choix, sortirle) { Filter = this.filtersControl1.ExtractComponent }).Build(x.Pool, x.ProgressTraitment, LoadPack.CurrentCulture) as IPrintableFormater, null, null);
        }
    }
}
