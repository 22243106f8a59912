/*
 * Edits the catalog information of one hierarchy level for a chosen website. The site picker
 * supplies a site number, and PMSiNiveau.AddSiNiveau turns it into the _MagicSiNiveau handle.
 * RefreshUI then copies that record's label, generic name, description and colour into the
 * controls, and each edit handler writes its control back through the same handle. Until a site is
 * chosen the handle is null, the group box is disabled and edits are not stored. Niveau1 to
 * Niveau4 differ only in the level number they give PMSiNiveau.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvTextBox;
using ralrifen_iCatalog.PluginMetier.PluginTable;
using RepGestionBase.Replication;
using RepMetier;
using static RepMetier.CMetier;

namespace iCatalog.PluginsBaseSetup
{
    public partial class Niveau : AvForm.FormFlottante.TabForm, RepMetier.IPluginMetier
    {
        /// <summary>
        /// Handle of the record being edited; while it is null every setter call below is skipped.
        /// </summary>
        private MagicNumber _MagicSiNiveau;
        private PMSiNiveau _PMSiNiveau;
        public Niveau()
        {
            InitializeComponent();
            // NumeroNiveau is virtual, so in a Niveau2 the override runs even from this base
            // constructor and 2 is passed here.
            _PMSiNiveau = new PMSiNiveau(NumeroNiveau);
            // After the business object reloads, the default site is applied again on the UI
            // thread; BeginInvoke needs a window handle, hence the check.
            _PMSiNiveau.EvApresLoad += (sender, e) =>
            {
                // si le handle est créé pour éviter le problème d'objet disposed à BeginInvoke
                if (IsHandleCreated)
                {
                    BeginInvoke(new System.Threading.ThreadStart(SiteDefault));
                }
            };
            Load +=(sender,e ) => { SiteDefault(); };
        }

        /// <summary>
        /// Opens the record of the user's default website when one is set; RefreshUI runs in either
        /// case so the controls match the current handle.
        /// </summary>
        private void SiteDefault()
        {
            // Récupération du site par defaut
            if (Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut != "")
            {
                avRechFileSite.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;
                _MagicSiNiveau = _PMSiNiveau.AddSiNiveau(avRechFileSite.ChoixNo);
            }
            RefreshUI();
        }

        private void RefreshUI()
        {
            // Clearing the boxes raises their TextChanged handlers, but they write nothing because
            // the handle is null.
            if (_MagicSiNiveau == null)
            {
                schemaTextBoxLibelle.Text = "";
                schemaTextBoxGName.Text = "";
                vTextBoxDescription.Text = "";
                vGroupBoxSI.Enabled = false;
                colorDemo.BackColor = Color.Transparent;
            }
            else
            {
                // Setting the texts here also raises TextChanged, so the loaded values are passed
                // back to the same record.
                vGroupBoxSI.Enabled = true;
                schemaTextBoxLibelle.Text = _PMSiNiveau.GetSiNiveauLibelle(_MagicSiNiveau);
                vTextBoxDescription.Lines = _PMSiNiveau.GetSiNiveauDescription(_MagicSiNiveau);
                schemaTextBoxGName.Text = _PMSiNiveau.GetSiNiveauGenericName(_MagicSiNiveau);
                colorDemo.BackColor = _PMSiNiveau.GetSiNiveauCouleur(_MagicSiNiveau);
            }
        }

        /// <summary>
        /// A validated entry and a browse-button selection both reopen the record for the chosen
        /// site number.
        /// </summary>
        private void avRechFileSite_AvValidated(object sender, EventArgs e)
        {
            _MagicSiNiveau = _PMSiNiveau.AddSiNiveau(avRechFileSite.ChoixNo);
            RefreshUI();
        }
        private void avRechFileSite_ApresSelectionParBouton(object source, Listes.BrowseEventDataArgs e)
        {
            _MagicSiNiveau = _PMSiNiveau.AddSiNiveau(avRechFileSite.ChoixNo);
            RefreshUI();
        }

        private void schemaTextBoxLibelle_TextChanged(object sender, EventArgs e)
        {
            if (_MagicSiNiveau != null)
                _PMSiNiveau.SetSiNiveauLibelle(_MagicSiNiveau, schemaTextBoxLibelle.Text);
        }

        private void vTextBoxDescription_TextChanged(object sender, EventArgs e)
        {
            if (_MagicSiNiveau != null)
                _PMSiNiveau.SetSiNiveauDescription(_MagicSiNiveau, vTextBoxDescription.Text);
        }

        public List<PluginMetier> PluginMetiers
        {
            // Hands the host the single business object; a new list is built on each read.
            get { return new List<PluginMetier>() { _PMSiNiveau }; }
        }

        private void vButtonColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = colorDemo.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (_MagicSiNiveau != null)
                    _PMSiNiveau.SetSiNiveauCodeCouleur(_MagicSiNiveau, colorDialog1.Color);
                colorDemo.BackColor = colorDialog1.Color;
            }
        }

        private void schemaTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (_MagicSiNiveau != null)
                _PMSiNiveau.SetSiNiveauGenericName(_MagicSiNiveau, schemaTextBoxGName.Text);
        }
        /// <summary>
        /// Level 0 for the base form; the subclasses below return 1 to 4.
        /// </summary>
        protected virtual byte NumeroNiveau
        {
            get { return 0; }
        }

        private void panel1_Click(object sender, EventArgs e)
        {
            // The dialog starts from the swatch's current colour and nothing changes on Cancel;
            // with no record open the swatch still changes but the colour is not stored.
            colorDialog1.Color = colorDemo.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (_MagicSiNiveau != null)
                    _PMSiNiveau.SetSiNiveauCodeCouleur(_MagicSiNiveau, colorDialog1.Color);
                colorDemo.BackColor = colorDialog1.Color;
            }
        }

        private void colorDemo_Paint(object sender, PaintEventArgs e)
        {

        }


    }
    public class Niveau1:Niveau
    {
        protected override byte NumeroNiveau
        {
            get { return 1; }
        }
    }
    public class Niveau2 : Niveau
    {
        protected override byte NumeroNiveau
        {
            get { return 2; }
        }
    }
    public class Niveau3 : Niveau
    {
        protected override byte NumeroNiveau
        {
            get { return 3; }
        }
    }
    public class Niveau4 : Niveau
    {
        protected override byte NumeroNiveau
        {
            get { return 4; }
        }
    }
}
