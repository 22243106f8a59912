namespace GestionVte.Tactile {
    partial class PreVue {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary> 
        private void InitializeComponent() {
            vClose = new VegaControl.Templates.VButtonTemplate();
            vVertical = new VegaControl.VRadioButton();
            vRadioButton2 = new VegaControl.VRadioButton();
            vButton1 = new VegaControl.VButton();
            vPanel1 = new VegaControl.VPanel();
            vTactile = new GestionVte.Tactile.ControleTactile();
            vGroupBox1 = new VegaControl.VGroupBox();
            vPanel1.SuspendLayout();
            vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vClose
            // 
            this.vClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vClose.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
            this.vClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vClose.IconSize = 32;
            this.vClose.Image = null;
            this.vClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vClose.ImageFromIconPack = "Fermer";
            this.vClose.Location = new System.Drawing.Point(145, 89);
            this.vClose.MultiLineLabel = true;
            this.vClose.Name = "vClose";
            this.vClose.Size = new System.Drawing.Size(75, 23);
            this.vClose.TabIndex = 1;
            this.vClose.Text = "&Fermer";
            this.vToolTip.SetToolTip(this.vClose, "Ferme la fenêtre");
            this.vClose.UseVisualStyleBackColor = true;
            this.vClose.Click += new System.EventHandler(this.vClose_Click);
            // 
            // vVertical
            // 
            this.vVertical.AutoSize = true;
            this.vVertical.BackColor = System.Drawing.SystemColors.Control;
            this.vVertical.Checked = true;
            this.vVertical.Location = new System.Drawing.Point(6, 9);
            this.vVertical.Name = "vVertical";
            this.vVertical.Size = new System.Drawing.Size(75, 17);
            this.vVertical.TabIndex = 2;
            this.vVertical.TabStop = true;
            this.vVertical.Text = "En &vertical";
            this.vToolTip.SetToolTip(this.vVertical, "");
            this.vVertical.UseVisualStyleBackColor = true;
            this.vVertical.CheckedChanged += new System.EventHandler(this.vVertical_CheckedChanged);
            // 
            // vRadioButton2
            // 
            this.vRadioButton2.AutoSize = true;
            this.vRadioButton2.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioButton2.Location = new System.Drawing.Point(108, 9);
            this.vRadioButton2.Name = "vRadioButton2";
            this.vRadioButton2.Size = new System.Drawing.Size(86, 17);
            this.vRadioButton2.TabIndex = 3;
            this.vRadioButton2.Text = "En &horizontal";
            this.vToolTip.SetToolTip(this.vRadioButton2, "");
            this.vRadioButton2.UseVisualStyleBackColor = true;
            this.vRadioButton2.CheckedChanged += new System.EventHandler(this.vVertical_CheckedChanged);
            // 
            // vButton1
            // 
            this.vButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButton1.IconSize = 32;
            this.vButton1.ImageFromIconPack = null;
            this.vButton1.Location = new System.Drawing.Point(12, 89);
            this.vButton1.MultiLineLabel = true;
            this.vButton1.Name = "vButton1";
            this.vButton1.Size = new System.Drawing.Size(75, 23);
            this.vButton1.TabIndex = 4;
            this.vButton1.Text = "&Rafraîchir";
            this.vToolTip.SetToolTip(this.vButton1, "");
            this.vButton1.UseVisualStyleBackColor = true;
            this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
            // 
            // vPanel1
            // 
            this.vPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vPanel1.AutoScroll = true;
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Controls.Add(this.vTactile);
            this.vPanel1.Location = new System.Drawing.Point(12, 52);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(208, 31);
            this.vPanel1.TabIndex = 5;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // vTactile
            // 
            this.vTactile.BackColor = System.Drawing.SystemColors.Control;
            this.vTactile.Location = new System.Drawing.Point(0, 0);
            this.vTactile.Name = "vTactile";
            this.vTactile.Size = new System.Drawing.Size(124, 16);
            this.vTactile.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vTactile, "");
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vVertical);
            this.vGroupBox1.Controls.Add(this.vRadioButton2);
            this.vGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(208, 34);
            this.vGroupBox1.TabIndex = 6;
            this.vGroupBox1.TabStop = false;
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // PreVue
            // 
            this.AcceptButton = this.vButton1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vClose;
            this.ClientSize = new System.Drawing.Size(232, 124);
            this.Controls.Add(this.vGroupBox1);
            this.Controls.Add(this.vPanel1);
            this.Controls.Add(this.vButton1);
            this.Controls.Add(this.vClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(240, 150);
            this.Name = "PreVue";
            this.Text = "Prévisualisation des touches tactiles";
            this.vToolTip.SetToolTip(this, "");
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.PreVue_Shown);
            this.vPanel1.ResumeLayout(false);
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private VegaControl.Templates.VButtonTemplate vClose;
        private ControleTactile vTactile;
        private VegaControl.VRadioButton vVertical;
        private VegaControl.VRadioButton vRadioButton2;
        private VegaControl.VButton vButton1;
        private VegaControl.VPanel vPanel1;
        private VegaControl.VGroupBox vGroupBox1;
    }
}
