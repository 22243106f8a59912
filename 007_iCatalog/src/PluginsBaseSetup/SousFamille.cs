/*
 * Edits the website-specific information of a sub-family (label, description, summary, order and
 * photo sequence) through a PMSiSousFamille business plugin. Choosing a site in avRechFileSite, or
 * the user's default site on Load or after the plugin's EvApresLoad, calls AddSiSousFamille to
 * obtain a MagicNumber handle. RefreshUI then copies that record's fields into the controls. Each
 * control's change handler writes its value back to the plugin, but only while a handle is held.
 * PluginMetiers hands the plugin to the host.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm;
using CommonTools;
using LienSGBDM;
using LienSGBDM.UIs;
using Listes;
using Listes.Common;
using ManagedReports;
using Parametre;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using static RepMetier.CMetier;
using SqlPhotosCollection;
using TemplateRecord;
using VegaControl;
using VegaModel;


namespace iCatalog.PluginsBaseSetup
{
    public partial class SousFamille : AvForm.FormFlottante.TabForm, IPluginMetier
    {
        public SousFamille()
        {
            InitializeComponent();
            // Created after InitializeComponent and before the EvApresLoad subscription on the
            // next line, which needs the instance.
            _PMSiSousFamille = new piu_iCatalog.PluginMetier.PluginTable.PMSiSousFamille();

            // BeginInvoke queues SiteDefault on the form's UI thread and needs a window handle, so
            // nothing runs before the handle exists; the Load subscription covers first display.
            _PMSiSousFamille.EvApresLoad += new EventHandler<ContexteMetierForLoadEventArgs>((object sender, ContexteMetierForLoadEventArgs e)=>{if (IsHandleCreated) { BeginInvoke(new System.Threading.ThreadStart(SiteDefault)); }});  
            Load += new System.EventHandler((object sender, EventArgs e) => { SiteDefault(); });  
        }

        /// <summary>
        /// Stays null until a site is chosen; every setter handler checks it, so edits made without
        /// a site are not sent to the plugin.
        /// </summary>
        private MagicNumber _MagicSiSousFamille;
        private piu_iCatalog.PluginMetier.PluginTable.PMSiSousFamille _PMSiSousFamille;
        #region SiSousFamille
        private void SiteDefault()
        {
            // With an empty default site the handle is left as it was, and RefreshUI shows the
            // current record or the cleared, disabled state.
            if (Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut != "")
            {
                avRechFileSite.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;
                _MagicSiSousFamille = _PMSiSousFamille.AddSiSousFamille(avRechFileSite.ChoixNo);
            }
            RefreshUI();
        }

        /// <summary>
        /// Assigning the text boxes raises their TextChanged handlers, which push the loaded values
        /// back through the setters when a handle is held.
        /// </summary>
        private void RefreshUI()
        {
            if (_MagicSiSousFamille == null)
            {
                // In the null case the group box is disabled and every field is reset, so no stale
                // record stays on screen.
                diaporama.NoDiaporama = 0;
                schemaTextBoxLibelle.Text = "";
                vTextBoxDescription.Text = "";
                vTextBox1.Text = "";
                vGroupBoxSI.Enabled = false;
                vNumOrdre.ValueInt = 0;
                return;
            }
            vGroupBoxSI.Enabled = true;
            diaporama.NoDiaporama = _PMSiSousFamille.GetSiSousFamilleNoSequencePhoto(_MagicSiSousFamille);
            schemaTextBoxLibelle.Text = _PMSiSousFamille.GetSiSousFamilleLibelle(_MagicSiSousFamille);
            // The description is read as an array of lines but written back as the control's
            // single Text string.
            vTextBoxDescription.Lines = _PMSiSousFamille.GetSiSousFamilleDescription(_MagicSiSousFamille);
            vTextBox1.Text = _PMSiSousFamille.GetSiSousFamilleSummary(_MagicSiSousFamille);
            vNumOrdre.ValueInt = _PMSiSousFamille.GetSiSousFamilleOrdre(_MagicSiSousFamille);                 
        }

        private void avRechFileSite_AvValidated(object sender, EventArgs e)
        {
            // Every site selection replaces the handle with the one returned by AddSiSousFamille
            // before the UI is refreshed.
            _MagicSiSousFamille = _PMSiSousFamille.AddSiSousFamille(avRechFileSite.ChoixNo);
            RefreshUI();
        }

        private void avRechFileSite_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
        {
            _MagicSiSousFamille = _PMSiSousFamille.AddSiSousFamille(avRechFileSite.ChoixNo);
            RefreshUI();
        }

        private void schemaTextBoxLibelle_TextChanged(object sender, EventArgs e)
        {
            if (_MagicSiSousFamille != null)
                _PMSiSousFamille.SetSiSousFamilleLibelle(_MagicSiSousFamille, schemaTextBoxLibelle.Text);
        }
        private void vTextBoxDescription_TextChanged(object sender, EventArgs e)
        {
            if (_MagicSiSousFamille != null)
                _PMSiSousFamille.SetSiSousFamilleDescription(_MagicSiSousFamille, vTextBoxDescription.Text);
        }
        private void diaporama_DiaporamaBinded(Diaporama Source)
        {
            if (_MagicSiSousFamille != null)
                _PMSiSousFamille.SetSiSousFamilleNoSequencePhoto(_MagicSiSousFamille, (object)diaporama.NoDiaporama);
        }


        /// <summary>
        /// Builds a new list on each read, holding only the one plugin.
        /// </summary>
        public List<PluginMetier> PluginMetiers => new List<PluginMetier>() { _PMSiSousFamille };

        #endregion

        private void vTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (_MagicSiSousFamille != null)
            {
                _PMSiSousFamille.SetSiSousFamilleSummary(_MagicSiSousFamille, vTextBox1.Text);
            }
        }

        private void vNumOrdre_ValueChanged(object sender, EventArgs e)
        {
            if (_MagicSiSousFamille != null)
            {
                _PMSiSousFamille.SetSiSousFamilleOrdre(_MagicSiSousFamille, vNumOrdre.ValueInt);
            }
        }
    }
}
