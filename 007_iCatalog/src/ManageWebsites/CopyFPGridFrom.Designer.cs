namespace iCatalog.ManageWebsites
{
    partial class CopyFPGridFrom
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private VegaControl.Templates.VExplainations vExplainations1;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateOK;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateAnnuler;
        private VegaControl.VGroupBox vGroupBox1;
        private AvTextBox.AvRechFile avRechFilePays;
        private VegaControl.VLabel vLabel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iCatalog.ManageWebsites.CopyFPGridFrom));
      this.vExplainations1 = new VegaControl.Templates.VExplainations();
      this.vButtonTemplateOK = new VegaControl.Templates.VButtonTemplate();
      this.vButtonTemplateAnnuler = new VegaControl.Templates.VButtonTemplate();
      this.vGroupBox1 = new VegaControl.VGroupBox();
      this.avRechFilePays = new AvTextBox.AvRechFile();
      this.vLabel1 = new VegaControl.VLabel();
      this.vGroupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // vExplainations1
      // 
      this.vExplainations1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
      this.vExplainations1.ColorFix = true;
      this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
      this.vExplainations1.Image = null;
      this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
      this.vExplainations1.Location = new System.Drawing.Point(12, 9);
      this.vExplainations1.Name = "vExplainations1";
      this.vExplainations1.Size = new System.Drawing.Size(333, 40);
      this.vExplainations1.TabIndex = 0;
      this.vExplainations1.Text = resources.GetString("vExplainations1.Text");
      this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // vButtonTemplateOK
      // 
      this.vButtonTemplateOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.vButtonTemplateOK.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.BtnActionStd;
      this.vButtonTemplateOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.vButtonTemplateOK.IconSize = 32;
      this.vButtonTemplateOK.Image = null;
      this.vButtonTemplateOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.vButtonTemplateOK.ImageFromIconPack = "Ok";
      this.vButtonTemplateOK.Location = new System.Drawing.Point(189, 129);
      this.vButtonTemplateOK.MultiLineLabel = true;
      this.vButtonTemplateOK.Name = "vButtonTemplateOK";
      this.vButtonTemplateOK.Size = new System.Drawing.Size(75, 23);
      this.vButtonTemplateOK.TabIndex = 2;
      this.vButtonTemplateOK.Text = "&Valider";
      this.vButtonTemplateOK.UseVisualStyleBackColor = true;
      this.vButtonTemplateOK.Click += new System.EventHandler(this.vButtonTemplateOK_Click);
      // 
      // vButtonTemplateAnnuler
      // 
      this.vButtonTemplateAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.vButtonTemplateAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.BtnRemoveRedSmall;
      this.vButtonTemplateAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.vButtonTemplateAnnuler.IconSize = 32;
      this.vButtonTemplateAnnuler.Image = null;
      this.vButtonTemplateAnnuler.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.vButtonTemplateAnnuler.ImageFromIconPack = "Annuler";
      this.vButtonTemplateAnnuler.Location = new System.Drawing.Point(270, 129);
      this.vButtonTemplateAnnuler.MultiLineLabel = true;
      this.vButtonTemplateAnnuler.Name = "vButtonTemplateAnnuler";
      this.vButtonTemplateAnnuler.Size = new System.Drawing.Size(75, 23);
      this.vButtonTemplateAnnuler.TabIndex = 3;
      this.vButtonTemplateAnnuler.Text = "&Annuler";
      this.vButtonTemplateAnnuler.UseVisualStyleBackColor = true;
      this.vButtonTemplateAnnuler.Click += new System.EventHandler(this.vButtonTemplateAnnuler_Click);
      // 
      // vGroupBox1
      // 
      this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
      this.vGroupBox1.Controls.Add(this.vLabel1);
      this.vGroupBox1.Controls.Add(this.avRechFilePays);
      this.vGroupBox1.Location = new System.Drawing.Point(15, 64);
      this.vGroupBox1.Name = "vGroupBox1";
      this.vGroupBox1.Size = new System.Drawing.Size(330, 59);
      this.vGroupBox1.TabIndex = 1;
      this.vGroupBox1.TabStop = false;
      this.vGroupBox1.Text = "Identification de la grille à recopier";
      // 
      // avRechFilePays
      // 
      this.avRechFilePays.BackColor = System.Drawing.SystemColors.Control;
      this.avRechFilePays.FormSize = new System.Drawing.Size(0, 0);
      this.avRechFilePays.IgnoreRef = "";
      this.avRechFilePays.Location = new System.Drawing.Point(100, 23);
      this.avRechFilePays.Name = "avRechFilePays";
      this.avRechFilePays.Size = new System.Drawing.Size(212, 21);
      this.avRechFilePays.TabIndex = 0;
      this.avRechFilePays.TableToUse = AvTextBox.AvRechFile.table.Pays;
      // 
      // vLabel1
      // 
      this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
      this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
      this.vLabel1.Location = new System.Drawing.Point(24, 27);
      this.vLabel1.Name = "vLabel1";
      this.vLabel1.Size = new System.Drawing.Size(70, 17);
      this.vLabel1.TabIndex = 0;
      this.vLabel1.Text = "Pays : ";
      // 
      // CopyFPGridFrom
      // 
      this.AcceptButton = this.vButtonTemplateOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.vButtonTemplateAnnuler;
      this.ClientSize = new System.Drawing.Size(357, 164);
      this.Controls.Add(this.vGroupBox1);
      this.Controls.Add(this.vButtonTemplateAnnuler);
      this.Controls.Add(this.vButtonTemplateOK);
      this.Controls.Add(this.vExplainations1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "CopyFPGridFrom";
      this.Text = "Copier la grille de frais de port depuis ...";
      this.vGroupBox1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

        #endregion
    }
}
