namespace Parametrage
{
    partial class ThemeAccept
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThemeAccept));
            this.vButtonOK = new VegaControl.VButton();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.vButton3 = new VegaControl.VButton();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.SuspendLayout();
            // 
            // vButtonOK
            // 
            this.vButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonOK.IconSize = 32;
            this.vButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonOK.ImageFromIconPack = "Ok";
            this.vButtonOK.Location = new System.Drawing.Point(278, 69);
            this.vButtonOK.MultiLineLabel = true;
            this.vButtonOK.Name = "vButtonOK";
            this.vButtonOK.Size = new System.Drawing.Size(75, 23);
            this.vButtonOK.TabIndex = 1;
            this.vButtonOK.Text = "&Garder";
            this.vToolTip.SetToolTip(this.vButtonOK, "");
            this.vButtonOK.UseVisualStyleBackColor = true;
            this.vButtonOK.Click += new System.EventHandler(this.vButtonOK_Click);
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
            this.vExplainations1.Location = new System.Drawing.Point(12, 9);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(422, 57);
            this.vExplainations1.TabIndex = 0;
            this.vExplainations1.Text = resources.GetString("vExplainations1.Text");
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations1, "");
            // 
            // vButton3
            // 
            this.vButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButton3.IconSize = 32;
            this.vButton3.ImageFromIconPack = null;
            this.vButton3.Location = new System.Drawing.Point(64, 69);
            this.vButton3.MultiLineLabel = true;
            this.vButton3.Name = "vButton3";
            this.vButton3.Size = new System.Drawing.Size(208, 23);
            this.vButton3.TabIndex = 2;
            this.vButton3.Text = "&Garder pour cette session uniquement";
            this.vToolTip.SetToolTip(this.vButton3, "");
            this.vButton3.UseVisualStyleBackColor = true;
            this.vButton3.Click += new System.EventHandler(this.vButton3_Click);
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
            this.vButtonTemplateCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonTemplateCancel.IconSize = 32;
            this.vButtonTemplateCancel.Image = null;
            this.vButtonTemplateCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateCancel.ImageFromIconPack = "Annuler";
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(359, 69);
            this.vButtonTemplateCancel.MultiLineLabel = true;
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateCancel.TabIndex = 3;
            this.vButtonTemplateCancel.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // ThemeAccept
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 104);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vButton3);
            this.Controls.Add(this.vExplainations1);
            this.Controls.Add(this.vButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThemeAccept";
            this.Text = "Souhaitez-vous accepter ce thème ?";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        private VegaControl.VButton vButtonOK;
        private VegaControl.Templates.VExplainations vExplainations1;
        private VegaControl.VButton vButton3;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
    }
}
