using FicheStock;
using LienSGBDM;
using LienSGBDM.Update;
using Listes;
using piu_iCatalog.PluginMetier;
using piu_iCatalog.PluginMetier.PluginTable;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase.Chargement;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepGestionSQL.SQLString;
using RepMetier;
using SqlPhotosCollection;
using System;
using System.Collections.Generic;
using static Templates.ManagingParent;
using Templates.Record;
using VegaControl;

namespace iCatalog.PluginsBaseSetup
{
    public class Magasin : AvForm.FormFlottante.TabForm, IPluginMetier
    {
        private MagicNumber _MagicSiMagasin;
        private PMSiMagasin _PMSiMagasin;
        
        #region "Plugin fonctionalities"
        public Magasin()
        {
            InitializeComponent();

            _PMSiMagasin = new PMSiMagasin();
            this._PMSiMagasin.EvApresLoad += (sender, e) =>
            {
                if (this.IsHandleCreated)
                    this.BeginInvoke(new System.Threading.ThreadStart(this.SiteDefault)); //Danger : Appel multiple à BeginInvoke
            };

            this.Load += (sender, e) => this.SiteDefault();

        }

        private void SiteDefault()
        {
            if (Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut != "")
            {
                avRechFileSite.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;

                _MagicSiMagasin = _PMSiMagasin.AddSiMagasin(avRechFileSite.ChoixNo);
            }
            this.RefreshUI();
        }

        private void RefreshUI()
        {
            if (_MagicSiMagasin == null)
            {
                this.diaporama.NoDiaporama = 0;
                this.schemaTextBoxLibelle.Text = "";
                this.vTextBoxDescription.Text = "";
                this.vGroupBoxSI.Enabled = false;
                this.vCheckBox1.Checked = false;
                return;
            }

            this.vGroupBoxSI.Enabled = true;
            this.diaporama.NoDiaporama = _PMSiMagasin.GetSiMagasinNoSequencePhoto(_MagicSiMagasin);
            this.schemaTextBoxLibelle.Text = _PMSiMagasin.GetSiMagasinLibelle(_MagicSiMagasin);
            this.vTextBoxDescription.Lines = _PMSiMagasin.GetSiMagasinDescription(_MagicSiMagasin);
            this.vCheckBox1.Checked = _PMSiMagasin.GetSiMagasinPublished(_MagicSiMagasin);
        }

        private void avRechFileSite_AvValidated(object sender, EventArgs e)
        {
            _MagicSiMagasin = _PMSiMagasin.AddSiMagasin(avRechFileSite.ChoixNo);
            this.RefreshUI();
        }

        private void avRechFileSite_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
        {
            _MagicSiMagasin = _PMSiMagasin.AddSiMagasin(avRechFileSite.ChoixNo);
            this.RefreshUI();
        }
        private void schemaTextBoxLibelle_TextChanged(object sender, EventArgs e)
        {
            if (_MagicSiMagasin != null)
                _PMSiMagasin.SetSiMagasinLibelle(_MagicSiMagasin, this.schemaTextBoxLibelle.Text);
        }
        private void vTextBoxDescription_TextChanged(object sender, EventArgs e)
        {
            if (_MagicSiMagasin != null)
                _PMSiMagasin.SetSiMagasinDescription(_MagicSiMagasin, this.vTextBoxDescription.Text);
        }
        private void diaporama_DiaporamaBinded(Diaporama Source)
        {
            if (_MagicSiMagasin != null)
                _PMSiMagasin.SetSiMagasinNoSequencePhoto(_MagicSiMagasin, diaporama.NoDiaporama);
        }

        public List<PluginMetier> PluginMetiers => 
            new List<PluginMetier>() { this._PMSiMagasin };

        private void vCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (_MagicSiMagasin != null)
                _PMSiMagasin.SetSiMagasinPublished(_MagicSiMagasin, this.vCheckBox1.Checked);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vGroupBoxSI = new VegaControl.VGroupBox();
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.diaporama = new SqlPhotosCollection.Diaporama();
            this.vCheckBox1 = new VegaControl.VCheckBox();
            this.vLabel1 = new VegaControl.VLabel();
            this.vTextBoxDescription = new VegaControl.VTextBox();
            this.vLabel3 = new VegaControl.VLabel();
            this.schemaTextBoxLibelle = new LienSGBDM.UIs.SchemaTextBox();
            this.fileSchema1 = new LienSGBDM.UIs.FileSchema(this.components);
            this.vExplainations2 = new VegaControl.Templates.VExplainations();
            this.avRechFileSite = new AvTextBox.AvRechFile();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.vGroupBoxSI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
            this.vSplitContainer1.Panel1.SuspendLayout();
            this.vSplitContainer1.Panel2.SuspendLayout();
            this.vSplitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vGroupBoxSI
            // 
            this.vGroupBoxSI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBoxSI.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxSI.Controls.Add(this.vSplitContainer1);
            this.vGroupBoxSI.Location = new System.Drawing.Point(9, 53);
            this.vGroupBoxSI.Name = "vGroupBoxSI";
            this.vGroupBoxSI.Size = new System.Drawing.Size(417, 252);
            this.vGroupBoxSI.TabIndex = 2;
            this.vGroupBoxSI.TabStop = false;
            this.vGroupBoxSI.Text = "Informations catalogue";
            this.vToolTip.SetToolTip(this.vGroupBoxSI, "");
            // 
            // vSplitContainer1
            // 
            this.vSplitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Location = new System.Drawing.Point(6, 19);
            this.vSplitContainer1.Name = "vSplitContainer1";
            // 
            // vSplitContainer1.Panel1
            // 
            this.vSplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel1.Controls.Add(this.diaporama);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
            // 
            // vSplitContainer1.Panel2
            // 
            this.vSplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel2.Controls.Add(this.vCheckBox1);
            this.vSplitContainer1.Panel2.Controls.Add(this.vLabel1);
            this.vSplitContainer1.Panel2.Controls.Add(this.vTextBoxDescription);
            this.vSplitContainer1.Panel2.Controls.Add(this.vLabel3);
            this.vSplitContainer1.Panel2.Controls.Add(this.schemaTextBoxLibelle);
            this.vSplitContainer1.Panel2.Controls.Add(this.vExplainations2);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
            this.vSplitContainer1.Size = new System.Drawing.Size(405, 227);
            this.vSplitContainer1.SplitterDistance = 135;
            this.vSplitContainer1.TabIndex = 0;
            this.vSplitContainer1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer1, "");
            // 
            // diaporama
            // 
            this.diaporama.AllowDrop = true;
            this.diaporama.BackColor = System.Drawing.SystemColors.Window;
            this.diaporama.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diaporama.Location = new System.Drawing.Point(0, 0);
            this.diaporama.Modifiable = (SqlPhotosCollection.DiaporamaModifiableState)2;
            this.diaporama.Name = "diaporama";
            this.diaporama.PhotosSizeMax = 0;
            this.diaporama.RepPriorities = (RepCommon.Constantes.RepPriorities)2;
            this.diaporama.Size = new System.Drawing.Size(135, 227);
            this.diaporama.SlideTime = 2000;
            this.diaporama.TabIndex = 0;
            this.diaporama.TitleDiaporamaByDefault = "Diaporama";
            this.vToolTip.SetToolTip(this.diaporama, "");
            this.diaporama.DiaporamaBinded += new SqlPhotosCollection.StdDiaporamaEvent(this.diaporama_DiaporamaBinded);
            // 
            // vCheckBox1
            // 
            this.vCheckBox1.AutoSize = true;
            this.vCheckBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBox1.ImageFromIconPack = null;
            this.vCheckBox1.Location = new System.Drawing.Point(2, 0);
            this.vCheckBox1.Name = "vCheckBox1";
            this.vCheckBox1.Size = new System.Drawing.Size(200, 17);
            this.vCheckBox1.TabIndex = 0;
            this.vCheckBox1.Text = "&Publier ce magasin sur le site internet";
            this.vToolTip.SetToolTip(this.vCheckBox1, "");
            this.vCheckBox1.UseVisualStyleBackColor = true;
            this.vCheckBox1.CheckedChanged += new System.EventHandler(this.vCheckBox1_CheckedChanged);
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(-1, 29);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(43, 13);
            this.vLabel1.TabIndex = 1;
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
            this.vTextBoxDescription.Location = new System.Drawing.Point(2, 126);
            this.vTextBoxDescription.Multiline = true;
            this.vTextBoxDescription.Name = "vTextBoxDescription";
            this.vTextBoxDescription.Size = new System.Drawing.Size(264, 101);
            this.vTextBoxDescription.SupportTransparency = false;
            this.vTextBoxDescription.TabIndex = 4;
            this.vTextBoxDescription.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBoxDescription, "");
            this.vTextBoxDescription.TextChanged += new System.EventHandler(this.vTextBoxDescription_TextChanged);
            // 
            // vLabel3
            // 
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(-1, 110);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(69, 13);
            this.vLabel3.TabIndex = 3;
            this.vLabel3.Text = "&Description : ";
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // schemaTextBoxLibelle
            // 
            this.schemaTextBoxLibelle.Affichage = (LienSGBDM.UIs.SchemaTextBox.TAffichage)0;
            this.schemaTextBoxLibelle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.schemaTextBoxLibelle.Champs = "libelle";
            this.schemaTextBoxLibelle.FileSchema = this.fileSchema1;
            this.schemaTextBoxLibelle.ForceColor = false;
            this.schemaTextBoxLibelle.Location = new System.Drawing.Point(2, 78);
            this.schemaTextBoxLibelle.Name = "schemaTextBoxLibelle";
            this.schemaTextBoxLibelle.Size = new System.Drawing.Size(264, 20);
            this.schemaTextBoxLibelle.SupportTransparency = false;
            this.schemaTextBoxLibelle.TabIndex = 2;
            this.schemaTextBoxLibelle.TextInterieur = "";
            this.vToolTip.SetToolTip(this.schemaTextBoxLibelle, "");
            this.schemaTextBoxLibelle.TextChanged += new System.EventHandler(this.schemaTextBoxLibelle_TextChanged);
            // 
            // fileSchema1
            // 
            this.fileSchema1.Table = "si_magasin";
            // 
            // vExplainations2
            // 
            this.vExplainations2.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations2.ColorFix = true;
            this.vExplainations2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations2.Image = null;
            this.vExplainations2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations2.Location = new System.Drawing.Point(-1, 42);
            this.vExplainations2.Name = "vExplainations2";
            this.vExplainations2.Size = new System.Drawing.Size(220, 33);
            this.vExplainations2.TabIndex = 4;
            this.vExplainations2.Text = "Ne pas renseigner pour réutiliser celui du magasin";
            this.vExplainations2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations2, "");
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
            this.avRechFileSite.TabIndex = 1;
            this.avRechFileSite.TableToUse = (AvTextBox.AvRechFile.table)42;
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
            // Magasin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vExplainations1);
            this.Controls.Add(this.avRechFileSite);
            this.Controls.Add(this.vGroupBoxSI);
            this.Name = "Magasin";
            this.Size = new System.Drawing.Size(434, 316);
            this.Titre = "Informations Internet";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBoxSI.ResumeLayout(false);
            this.vSplitContainer1.Panel1.ResumeLayout(false);
            this.vSplitContainer1.Panel2.ResumeLayout(false);
            this.vSplitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
            this.vSplitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private VegaControl.VGroupBox vGroupBoxSI;
        private AvTextBox.AvRechFile avRechFileSite;
        private VegaControl.Templates.VExplainations vExplainations1;
        private LienSGBDM.UIs.FileSchema fileSchema1;
        private LienSGBDM.UIs.SchemaTextBox schemaTextBoxLibelle;
        private VegaControl.Templates.VExplainations vExplainations2;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VLabel vLabel1;
        private SqlPhotosCollection.Diaporama diaporama;
        private VegaControl.VTextBox vTextBoxDescription;
        private VegaControl.VSplitContainer vSplitContainer1;
        private VegaControl.VCheckBox vCheckBox1;
    }
}
