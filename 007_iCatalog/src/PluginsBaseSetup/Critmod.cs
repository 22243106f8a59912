/*
 * Edits the website catalogue settings of a criterion for one chosen website: a publish flag, an
 * always-in-stock flag, a label, a description, a summary and a "new until" date. All reads and
 * writes go through the single PMSiCritMod object, which the tab also exposes as its business
 * plugin. Choosing a site, a data load or a data set all end in RefreshUI. RefreshUI either
 * disables and clears the group box or fills it from the record that AddSiCritMod returns for the
 * site's number. Each control handler writes its value back to that same record, but only while
 * the group box is enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm;
using System.Threading;
using Listes;
using AvForm.FormFlottante;
using RepMetier;
using piu_iCatalog;
using RepGestionBase.Replication;
namespace iCatalog.PluginsBaseSetup
{
    public class Critmod : TabForm, RepMetier.IPluginMetier
    {
        private System.ComponentModel.IContainer components;
        private VegaControl.VGroupBox vGroupBoxSI;
        private AvTextBox.AvRechFile avRechFileSite;
        private VegaControl.Templates.VExplainations vExplainations1;
        private LienSGBDM.UIs.FileSchema fileSchema1;
        private LienSGBDM.UIs.SchemaTextBox schemaTextBoxLibelle;
        private VegaControl.Templates.VExplainations vExplainations2;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VTextBox vTextBoxDescription;
        private VegaControl.VCheckBox vCheckBox1;
        private VegaControl.VCheckBox vCheckBoxAlwaysStock;
        private VegaControl.VTextBox vTextBox1;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VLabel vLabel4;
        private AvDate avDateNewUntil;

        // IPluginMetier implementation.
        public List<PluginMetier> PluginMetiers => new List<PluginMetier> { _PMSiCritmod };

        /// <summary>
        /// The one business object shared by every handler; PluginMetiers builds a new list on each
        /// call, but that list always wraps this same instance.
        /// </summary>
        private PMSiCritMod _PMSiCritmod = new PMSiCritMod();
        public Critmod()
        {
            InitializeComponent();
            _PMSiCritmod.EvApresLoad += (object sender, CMetier.ContexteMetierForLoadEventArgs e) =>
            {
                // Queued with BeginInvoke on the owner of the containing form, so SiteDefault runs
                // after the load event has returned; with no form or no owner, the
                // null-conditionals skip it.
                this.FindForm()?.Owner?.BeginInvoke(new ThreadStart(SiteDefault));
            };
            _PMSiCritmod.EvSetData += ((object sender, EventArgs e) =>
            {
                RefreshUI();
            });
            Load += (object sender, EventArgs e) =>
            {
                SiteDefault();
            };
        }

        /// <summary>
        /// Lit le paramètre d'utilisateur concernant le site par défaut qui automatiquement remplira l'interface.
        /// </summary>
        private void SiteDefault()
        {
            // A non-empty user default replaces the current site choice; otherwise the existing
            // choice is kept, and the UI is refreshed in both cases.
            if (Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut != "")
            {
                this.avRechFileSite.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;
            }
            RefreshUI();
        }

        /// <summary>
        /// Adapte le visual en fonction du site internet sélectionné.
        /// </summary>
        private void RefreshUI()
        {
            // The panel is cleared when no site is chosen or when the business object holds no
            // MagicCritMod.
            if (this.avRechFileSite.Choix == "" || this.avRechFileSite.Choix == null || _PMSiCritmod.MagicCritMod == null)
            {
                // Disabling comes before clearing, so the change handlers hit their Enabled guard
                // and the blanked values are not written into any record.
                this.vGroupBoxSI.Enabled = false;
                this.vCheckBox1.Checked = false;
                this.vCheckBoxAlwaysStock.Checked = false;
                this.schemaTextBoxLibelle.Text = "";
                this.vTextBoxDescription.Text = "";
                this.vTextBox1.Text = "";
                this.avDateNewUntil.Date = PMSiCritMod.DefaultNewUntil();
                return;
            }

            // Uses the same lookup as every handler, so the values read here and the later writes
            // target the record for the same site number.
            MagicNumber magicCritMod = _PMSiCritmod.AddSiCritMod(this.avRechFileSite.ChoixNo);

            // Enabling comes before filling, so any change event raised by the setters below
            // writes the value just read back to the same record.
            this.vGroupBoxSI.Enabled = true;
            this.vCheckBox1.Checked = _PMSiCritmod.GetSiCritModPublished(magicCritMod);
            this.vCheckBoxAlwaysStock.Checked = _PMSiCritmod.GetSiCritModIsAlswaysStock(magicCritMod);
            this.schemaTextBoxLibelle.Text = _PMSiCritmod.GetSiCritModLibelle(magicCritMod);
            // Read as an array of lines but written back as a single Text string in
            // vTextBoxDescription_TextChanged.
            this.vTextBoxDescription.Lines = _PMSiCritmod.GetSiCritModDescription(magicCritMod);
            this.vTextBox1.Text = _PMSiCritmod.GetSiCritModSummary(magicCritMod);
            this.avDateNewUntil.Date = _PMSiCritmod.GetSiCritModNewUntil(magicCritMod);
        }

        private void vCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The same guard opens every handler below; it keeps RefreshUI's clearing of a
            // disabled panel from reaching the business object.
            if (!this.vGroupBoxSI.Enabled) return;
            MagicNumber magicCritMod = _PMSiCritmod.AddSiCritMod(this.avRechFileSite.ChoixNo);
            _PMSiCritmod.SetSiCritModPublished(magicCritMod, this.vCheckBox1.Checked);
        }

        private void schemaTextBoxLibelle_TextChanged(object sender, EventArgs e)
        {
            if (!this.vGroupBoxSI.Enabled) return;
            MagicNumber magicCritMod = _PMSiCritmod.AddSiCritMod(this.avRechFileSite.ChoixNo);
            _PMSiCritmod.SetSiCritModLibelle(magicCritMod, this.schemaTextBoxLibelle.Text);
        }

        private void vTextBoxDescription_TextChanged(object sender, EventArgs e)
        {
            if (!this.vGroupBoxSI.Enabled) return;
            MagicNumber magicCritMod = _PMSiCritmod.AddSiCritMod(this.avRechFileSite.ChoixNo);
            _PMSiCritmod.SetSiCritModDescription(magicCritMod, this.vTextBoxDescription.Text);
        }

        private void vCheckBoxAlwaysStock_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.vGroupBoxSI.Enabled) return;
            MagicNumber magicCritMod = _PMSiCritmod.AddSiCritMod(this.avRechFileSite.ChoixNo);
            _PMSiCritmod.SetSiCritModIsAlswaysStock(magicCritMod, this.vCheckBoxAlwaysStock.Checked);
        }

        private void vTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (!this.vGroupBoxSI.Enabled) return;
            MagicNumber magicCritMod = _PMSiCritmod.AddSiCritMod(this.avRechFileSite.ChoixNo);
            _PMSiCritmod.SetSiCritModSummary(magicCritMod, this.vTextBox1.Text);
        }

        private void avDateNewUntil_DataChanged(object sender, EventArgs e)
        {
            if (!this.vGroupBoxSI.Enabled) return;
            MagicNumber magicCritMod = _PMSiCritmod.AddSiCritMod(this.avRechFileSite.ChoixNo);
            // Every edit re-fetches the record from the current site number rather than caching
            // it, so edits follow a site change once RefreshUI has run.
            _PMSiCritmod.SetSiCritModNewUntil(magicCritMod, this.avDateNewUntil.Date);
        }

        private void avRechFileSite_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
        {
            // Picking a site with the button and validating typed input both lead to a full
            // RefreshUI.
            RefreshUI();
        }

        private void avRechFileSite_AvValidated(object sender, EventArgs e)
        {
            RefreshUI();
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The label box is bound to field "libelle" through fileSchema1, whose
        /// table is "si_critmod", and every change handler above is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vGroupBoxSI = new VegaControl.VGroupBox();
            this.avDateNewUntil = new AvForm.AvDate();
            this.vLabel4 = new VegaControl.VLabel();
            this.vTextBox1 = new VegaControl.VTextBox();
            this.vLabel2 = new VegaControl.VLabel();
            this.vCheckBoxAlwaysStock = new VegaControl.VCheckBox();
            this.vCheckBox1 = new VegaControl.VCheckBox();
            this.vLabel1 = new VegaControl.VLabel();
            this.vTextBoxDescription = new VegaControl.VTextBox();
            this.vExplainations2 = new VegaControl.Templates.VExplainations();
            this.vLabel3 = new VegaControl.VLabel();
            this.schemaTextBoxLibelle = new LienSGBDM.UIs.SchemaTextBox();
            this.fileSchema1 = new LienSGBDM.UIs.FileSchema(this.components);
            this.avRechFileSite = new AvTextBox.AvRechFile();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.vGroupBoxSI.SuspendLayout();
            this.SuspendLayout();
            // 
            // vGroupBoxSI
            // 
            this.vGroupBoxSI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBoxSI.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxSI.Controls.Add(this.avDateNewUntil);
            this.vGroupBoxSI.Controls.Add(this.vLabel4);
            this.vGroupBoxSI.Controls.Add(this.vTextBox1);
            this.vGroupBoxSI.Controls.Add(this.vLabel2);
            this.vGroupBoxSI.Controls.Add(this.vCheckBoxAlwaysStock);
            this.vGroupBoxSI.Controls.Add(this.vCheckBox1);
            this.vGroupBoxSI.Controls.Add(this.vLabel1);
            this.vGroupBoxSI.Controls.Add(this.vTextBoxDescription);
            this.vGroupBoxSI.Controls.Add(this.vExplainations2);
            this.vGroupBoxSI.Controls.Add(this.vLabel3);
            this.vGroupBoxSI.Controls.Add(this.schemaTextBoxLibelle);
            this.vGroupBoxSI.Location = new System.Drawing.Point(9, 53);
            this.vGroupBoxSI.Name = "vGroupBoxSI";
            this.vGroupBoxSI.Size = new System.Drawing.Size(417, 286);
            this.vGroupBoxSI.TabIndex = 2;
            this.vGroupBoxSI.TabStop = false;
            this.vGroupBoxSI.Text = "Informations catalogue";
            this.vToolTip.SetToolTip(this.vGroupBoxSI, "");
            // 
            // avDateNewUntil
            // 
            this.avDateNewUntil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.avDateNewUntil.BackColor = System.Drawing.SystemColors.Control;
            this.avDateNewUntil.DateMin = null;
            this.avDateNewUntil.Location = new System.Drawing.Point(310, 38);
            this.avDateNewUntil.Name = "avDateNewUntil";
            this.avDateNewUntil.Size = new System.Drawing.Size(101, 21);
            this.avDateNewUntil.TabIndex = 3;
            this.vToolTip.SetToolTip(this.avDateNewUntil, "Date jusqu\'à laquelle ce produit est considéré comme nouveau par le site internet");
            this.avDateNewUntil.DataChanged += new System.EventHandler(this.avDateNewUntil_DataChanged);
            // 
            // vLabel4
            // 
            this.vLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.Location = new System.Drawing.Point(265, 10);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(146, 28);
            this.vLabel4.TabIndex = 2;
            this.vLabel4.Text = "Présenter comme nouveau jusqu\'au :";
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // vTextBox1
            // 
            this.vTextBox1.AcceptsReturn = true;
            this.vTextBox1.AcceptsTab = true;
            this.vTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBox1.ForceColor = false;
            this.vTextBox1.Location = new System.Drawing.Point(6, 129);
            this.vTextBox1.Name = "vTextBox1";
            this.vTextBox1.Size = new System.Drawing.Size(405, 20);
            this.vTextBox1.SupportTransparency = false;
            this.vTextBox1.TabIndex = 8;
            this.vTextBox1.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBox1, "");
            this.vTextBox1.TextChanged += new System.EventHandler(this.vTextBox1_TextChanged);
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(5, 113);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(136, 13);
            this.vLabel2.TabIndex = 7;
            this.vLabel2.Text = "&Résumé (indexation/SEO) :";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vCheckBoxAlwaysStock
            // 
            this.vCheckBoxAlwaysStock.AutoSize = true;
            this.vCheckBoxAlwaysStock.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxAlwaysStock.ImageFromIconPack = null;
            this.vCheckBoxAlwaysStock.Location = new System.Drawing.Point(6, 42);
            this.vCheckBoxAlwaysStock.Name = "vCheckBoxAlwaysStock";
            this.vCheckBoxAlwaysStock.Size = new System.Drawing.Size(185, 17);
            this.vCheckBoxAlwaysStock.TabIndex = 1;
            this.vCheckBoxAlwaysStock.Text = "Toujours présenter avec du stock";
            this.vToolTip.SetToolTip(this.vCheckBoxAlwaysStock, "");
            this.vCheckBoxAlwaysStock.UseVisualStyleBackColor = true;
            this.vCheckBoxAlwaysStock.CheckedChanged += new System.EventHandler(this.vCheckBoxAlwaysStock_CheckedChanged);
            // 
            // vCheckBox1
            // 
            this.vCheckBox1.AutoSize = true;
            this.vCheckBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBox1.ImageFromIconPack = null;
            this.vCheckBox1.Location = new System.Drawing.Point(6, 19);
            this.vCheckBox1.Name = "vCheckBox1";
            this.vCheckBox1.Size = new System.Drawing.Size(190, 17);
            this.vCheckBox1.TabIndex = 0;
            this.vCheckBox1.Text = "&Publier ce critère sur le site internet";
            this.vToolTip.SetToolTip(this.vCheckBox1, "");
            this.vCheckBox1.UseVisualStyleBackColor = true;
            this.vCheckBox1.CheckedChanged += new System.EventHandler(this.vCheckBox1_CheckedChanged);
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(6, 73);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(43, 13);
            this.vLabel1.TabIndex = 4;
            this.vLabel1.Text = "&Libellé :";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vTextBoxDescription
            // 
            this.vTextBoxDescription.AcceptsReturn = true;
            this.vTextBoxDescription.AcceptsTab = true;
            this.vTextBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBoxDescription.ForceColor = false;
            this.vTextBoxDescription.Location = new System.Drawing.Point(6, 168);
            this.vTextBoxDescription.Multiline = true;
            this.vTextBoxDescription.Name = "vTextBoxDescription";
            this.vTextBoxDescription.Size = new System.Drawing.Size(405, 112);
            this.vTextBoxDescription.SupportTransparency = false;
            this.vTextBoxDescription.TabIndex = 10;
            this.vTextBoxDescription.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBoxDescription, "");
            this.vTextBoxDescription.TextChanged += new System.EventHandler(this.vTextBoxDescription_TextChanged);
            // 
            // vExplainations2
            // 
            this.vExplainations2.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations2.ColorFix = true;
            this.vExplainations2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations2.Image = null;
            this.vExplainations2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations2.Location = new System.Drawing.Point(109, 74);
            this.vExplainations2.Name = "vExplainations2";
            this.vExplainations2.Size = new System.Drawing.Size(257, 13);
            this.vExplainations2.TabIndex = 5;
            this.vExplainations2.Text = "Ne pas renseigner pour réutiliser celui du critère";
            this.vExplainations2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations2, "");
            // 
            // vLabel3
            // 
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(6, 152);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(69, 13);
            this.vLabel3.TabIndex = 9;
            this.vLabel3.Text = "&Description : ";
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // schemaTextBoxLibelle
            // 
            this.schemaTextBoxLibelle.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.Non;
            this.schemaTextBoxLibelle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.schemaTextBoxLibelle.Champs = "libelle";
            this.schemaTextBoxLibelle.FileSchema = this.fileSchema1;
            this.schemaTextBoxLibelle.ForceColor = false;
            this.schemaTextBoxLibelle.Location = new System.Drawing.Point(6, 90);
            this.schemaTextBoxLibelle.Name = "schemaTextBoxLibelle";
            this.schemaTextBoxLibelle.Size = new System.Drawing.Size(405, 20);
            this.schemaTextBoxLibelle.SupportTransparency = false;
            this.schemaTextBoxLibelle.TabIndex = 6;
            this.schemaTextBoxLibelle.TextInterieur = "";
            this.vToolTip.SetToolTip(this.schemaTextBoxLibelle, "");
            this.schemaTextBoxLibelle.TextChanged += new System.EventHandler(this.schemaTextBoxLibelle_TextChanged);
            // 
            // fileSchema1
            // 
            this.fileSchema1.Table = "si_critmod";
            // 
            // avRechFileSite
            // 
            this.avRechFileSite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileSite.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileSite.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileSite.IgnoreRef = "";
            this.avRechFileSite.Location = new System.Drawing.Point(6, 26);
            this.avRechFileSite.Name = "avRechFileSite";
            this.avRechFileSite.Size = new System.Drawing.Size(335, 21);
            this.avRechFileSite.TableToUse = AvTextBox.AvRechFile.table.SI_Website;
            this.avRechFileSite.TabIndex = 1;
            this.vToolTip.SetToolTip(this.avRechFileSite, "");
            this.avRechFileSite.ApresSelectionParBouton += new Templates.ManagingParent.SelectEventHandler(this.avRechFileSite_ApresSelectionParBouton);
            this.avRechFileSite.AvValidated += new System.EventHandler(this.avRechFileSite_AvValidated);
            // 
            // vExplainations1
            // 
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(3, 5);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(356, 18);
            this.vExplainations1.TabIndex = 0;
            this.vExplainations1.Text = "Vous souhaitez modifier les informations du site internet suivant :";
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations1, "");
            // 
            // Critmod
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vExplainations1);
            this.Controls.Add(this.avRechFileSite);
            this.Controls.Add(this.vGroupBoxSI);
            this.MinimumSize = new System.Drawing.Size(434, 350);
            this.Name = "Critmod";
            this.Size = new System.Drawing.Size(434, 350);
            this.Titre = "Informations Internet";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBoxSI.ResumeLayout(false);
            this.vGroupBoxSI.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
