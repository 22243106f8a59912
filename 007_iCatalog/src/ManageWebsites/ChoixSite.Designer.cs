using VegaControl.Templates;

namespace iCatalog.ManageWebsites
{
    partial class ChoixSite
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

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.vButtonTemplateAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.vLabel1 = new VegaControl.VLabel();
            this.pictureBoxWebCatalog = new System.Windows.Forms.PictureBox();
            this.pictureBoxPresta = new System.Windows.Forms.PictureBox();
            this.pictureBoxIPS = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWebCatalog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPresta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIPS)).BeginInit();
            this.SuspendLayout();
            // 
            // vButtonTemplateAnnuler
            // 
            this.vButtonTemplateAnnuler.ButtonTemplate = VButtonTemplateType.Cancel;
            this.vButtonTemplateAnnuler.Location = new System.Drawing.Point(475, 114);
            this.vButtonTemplateAnnuler.Name = "vButtonTemplateAnnuler";
            this.vButtonTemplateAnnuler.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vButtonTemplateAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateAnnuler.UseVisualStyleBackColor = true;
            this.vButtonTemplateAnnuler.Click += new System.EventHandler(this.vButtonTemplateAnnuler_Click);
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.vLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel1.Location = new System.Drawing.Point(12, 9);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(538, 22);
            this.vLabel1.TabIndex = 4;
            this.vLabel1.Text = "Choisissez le type de site Internet à créer :";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // pictureBoxWebCatalog
            // 
            this.pictureBoxWebCatalog.BackColor = System.Drawing.Color.White;
            this.pictureBoxWebCatalog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxWebCatalog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxWebCatalog.Image = global::iCatalog.Properties.Resources.webcatalog_logo;
            this.pictureBoxWebCatalog.Location = new System.Drawing.Point(384, 34);
            this.pictureBoxWebCatalog.Name = "pictureBoxWebCatalog";
            this.pictureBoxWebCatalog.Size = new System.Drawing.Size(165, 74);
            this.pictureBoxWebCatalog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxWebCatalog.TabIndex = 7;
            this.pictureBoxWebCatalog.TabStop = false;
            this.vToolTip.SetToolTip(this.pictureBoxWebCatalog, "");
            this.pictureBoxWebCatalog.Click += new System.EventHandler(this.pictureBoxWebCatalog_Click);
            // 
            // pictureBoxPresta
            // 
            this.pictureBoxPresta.BackColor = System.Drawing.Color.White;
            this.pictureBoxPresta.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPresta.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxPresta.Image = global::iCatalog.Properties.Resources.prestashop_logo2;
            this.pictureBoxPresta.Location = new System.Drawing.Point(198, 34);
            this.pictureBoxPresta.Name = "pictureBoxPresta";
            this.pictureBoxPresta.Size = new System.Drawing.Size(165, 74);
            this.pictureBoxPresta.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxPresta.TabIndex = 6;
            this.pictureBoxPresta.TabStop = false;
            this.vToolTip.SetToolTip(this.pictureBoxPresta, "");
            this.pictureBoxPresta.Click += new System.EventHandler(this.pictureBoxPresta_Click);
            // 
            // pictureBoxIPS
            // 
            this.pictureBoxIPS.BackColor = System.Drawing.Color.White;
            this.pictureBoxIPS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxIPS.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxIPS.Image = global::iCatalog.Properties.Resources.iRensarenStore;
            this.pictureBoxIPS.Location = new System.Drawing.Point(15, 34);
            this.pictureBoxIPS.Name = "pictureBoxIPS";
            this.pictureBoxIPS.Size = new System.Drawing.Size(165, 74);
            this.pictureBoxIPS.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxIPS.TabIndex = 5;
            this.pictureBoxIPS.TabStop = false;
            this.vToolTip.SetToolTip(this.pictureBoxIPS, "");
            this.pictureBoxIPS.Click += new System.EventHandler(this.pictureBoxIPS_Click);
            // 
            // ChoixSite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateAnnuler;
            this.ClientSize = new System.Drawing.Size(562, 149);
            this.Controls.Add(this.pictureBoxWebCatalog);
            this.Controls.Add(this.pictureBoxPresta);
            this.Controls.Add(this.pictureBoxIPS);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.vButtonTemplateAnnuler);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChoixSite";
            this.ShowIcon = false;
            this.Text = "Type de site à créer";
            this.vToolTip.SetToolTip(this, "");
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWebCatalog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPresta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIPS)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private VegaControl.Templates.VButtonTemplate vButtonTemplateAnnuler;
        private VegaControl.VLabel vLabel1;
        private System.Windows.Forms.PictureBox pictureBoxIPS;
        private System.Windows.Forms.PictureBox pictureBoxPresta;
        private System.Windows.Forms.PictureBox pictureBoxWebCatalog;
    }
}
