namespace Parametrage
{
    partial class ImportTheme
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateOK = new VegaControl.Templates.VButtonTemplate();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.avFichier1 = new AvTextBox.AvFichier();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vExplainations1
            // 
            this.vExplainations1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(15, 9);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(344, 64);
            this.vExplainations1.TabIndex = 0;
            this.vExplainations1.Text = "Ce module vous permet de charger un thème graphique et de l\'appliquer pour votre profil. Il vous sera demandé de confirmer l\'application définitive du thème après l\'importation.";
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations1, "");
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.TerminateRight;
            this.vButtonTemplateCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonTemplateCancel.IconSize = 32;
            this.vButtonTemplateCancel.Image = null;
            this.vButtonTemplateCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateCancel.ImageFromIconPack = "Annuler";
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(290, 131);
            this.vButtonTemplateCancel.MultiLineLabel = true;
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateCancel.TabIndex = 3;
            this.vButtonTemplateCancel.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vButtonTemplateOK
            // 
            this.vButtonTemplateOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateOK.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.ActionRight;
            this.vButtonTemplateOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vButtonTemplateOK.IconSize = 32;
            this.vButtonTemplateOK.Image = null;
            this.vButtonTemplateOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateOK.ImageFromIconPack = "Ok";
            this.vButtonTemplateOK.Location = new System.Drawing.Point(209, 131);
            this.vButtonTemplateOK.MultiLineLabel = true;
            this.vButtonTemplateOK.Name = "vButtonTemplateOK";
            this.vButtonTemplateOK.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateOK.TabIndex = 2;
            this.vButtonTemplateOK.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vButtonTemplateOK, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplateOK.UseVisualStyleBackColor = true;
            this.vButtonTemplateOK.Click += new System.EventHandler(this.vButtonTemplateOK_Click);
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.avFichier1);
            this.vGroupBox1.Location = new System.Drawing.Point(12, 76);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(353, 49);
            this.vGroupBox1.TabIndex = 1;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Choisir le fichier de thème à importer";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // avFichier1
            // 
            this.avFichier1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avFichier1.BackColor = System.Drawing.SystemColors.Control;
            this.avFichier1.Fichier = "";
            this.avFichier1.Location = new System.Drawing.Point(6, 19);
            this.avFichier1.Name = "avFichier1";
            this.avFichier1.Size = new System.Drawing.Size(341, 20);
            this.avFichier1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.avFichier1, "");
            // 
            // ImportTheme
            // 
            this.AcceptButton = this.vButtonTemplateOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateCancel;
            this.ClientSize = new System.Drawing.Size(377, 166);
            this.Controls.Add(this.vGroupBox1);
            this.Controls.Add(this.vButtonTemplateOK);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vExplainations1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ImportTheme";
            this.SauvePos = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Importation du thème graphique";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private VegaControl.Templates.VExplainations vExplainations1;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateOK;
        private VegaControl.VGroupBox vGroupBox1;
        private AvTextBox.AvFichier avFichier1;
    }
}
