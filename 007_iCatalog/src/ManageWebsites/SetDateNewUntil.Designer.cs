using System;
using AvForm;

namespace iCatalog.ManageWebsites
{
	public class SetDateNewUntil : VForm
	{
		public bool Ok;

		private System.ComponentModel.IContainer components;
		private VegaControl.Templates.VExplainations vExplainations1;
		private VegaControl.VSeparator vSeparator1;
		private VegaControl.VSeparator vSeparator2;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateOk;
		private VegaControl.VLabel vLabel1;
		private AvDate avDate1;

		public DateTime DateChoosen
		{
			get
			{
				return this.avDate1.Date;
			}
			set
			{
				this.avDate1.Date = value;
			}
		}

		public SetDateNewUntil()
		{
			this.InitializeComponent();
			this.avDate1.Date = DateTime.Now.AddDays(30);
		}

		private void vButtonTemplateCancel_Click(object sender, System.EventArgs e)
		{
			base.Close();
		}

		private void vButtonTemplateOk_Click(object sender, System.EventArgs e)
		{
			this.Ok = true;
			base.Close();
		}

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
			this.vExplainations1 = new VegaControl.Templates.VExplainations();
			this.vSeparator1 = new VegaControl.VSeparator();
			this.vSeparator2 = new VegaControl.VSeparator();
			this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
			this.vButtonTemplateOk = new VegaControl.Templates.VButtonTemplate();
			this.vLabel1 = new VegaControl.VLabel();
			this.avDate1 = new AvDate();
			this.SuspendLayout();
			// 
			// vExplainations1
			// 
			this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations1.ColorFix = true;
			this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations1.Image = null;
			this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations1.Location = new System.Drawing.Point(12, 9);
			this.vExplainations1.Name = "vExplainations1";
			this.vExplainations1.Size = new System.Drawing.Size(276, 35);
			this.vExplainations1.TabIndex = 1;
			this.vExplainations1.Text = "Renseignez la date de fin de nouveauté à appliquer aux modèles surlignés dans la fenêtre précédente...";
			this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vExplainations1, "");
			// 
			// vSeparator1
			// 
			this.vSeparator1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
			this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
			this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
			this.vSeparator1.InverseColor = true;
			this.vSeparator1.Location = new System.Drawing.Point(12, 47);
			this.vSeparator1.Name = "vSeparator1";
			this.vSeparator1.Size = new System.Drawing.Size(278, 10);
			this.vSeparator1.TabIndex = 2;
			this.vSeparator1.TabStop = false;
			this.vToolTip.SetToolTip(this.vSeparator1, "");
			// 
			// vSeparator2
			// 
			this.vSeparator2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
			this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
			this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
			this.vSeparator2.Location = new System.Drawing.Point(12, 119);
			this.vSeparator2.Name = "vSeparator2";
			this.vSeparator2.Size = new System.Drawing.Size(278, 10);
			this.vSeparator2.TabIndex = 3;
			this.vSeparator2.TabStop = false;
			this.vToolTip.SetToolTip(this.vSeparator2, "");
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
			this.vButtonTemplateCancel.Location = new System.Drawing.Point(215, 135);
			this.vButtonTemplateCancel.MultiLineLabel = true;
			this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
			this.vButtonTemplateCancel.Size = new System.Drawing.Size(75, 23);
			this.vButtonTemplateCancel.TabIndex = 5;
			this.vButtonTemplateCancel.Text = "&Annuler";
			this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
			this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
			this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
			// 
			// vButtonTemplateOk
			// 
			this.vButtonTemplateOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonTemplateOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
			this.vButtonTemplateOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.vButtonTemplateOk.IconSize = 32;
			this.vButtonTemplateOk.Image = null;
			this.vButtonTemplateOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonTemplateOk.ImageFromIconPack = "Ok";
			this.vButtonTemplateOk.Location = new System.Drawing.Point(134, 135);
			this.vButtonTemplateOk.MultiLineLabel = true;
			this.vButtonTemplateOk.Name = "vButtonTemplateOk";
			this.vButtonTemplateOk.Size = new System.Drawing.Size(75, 23);
			this.vButtonTemplateOk.TabIndex = 6;
			this.vButtonTemplateOk.Text = "&Valider";
			this.vToolTip.SetToolTip(this.vButtonTemplateOk, "Valide les modifications et ferme la fenêtre");
			this.vButtonTemplateOk.UseVisualStyleBackColor = true;
			this.vButtonTemplateOk.Click += new System.EventHandler(this.vButtonTemplateOk_Click);
			// 
			// vLabel1
			// 
			this.vLabel1.AutoSize = true;
			this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel1.Location = new System.Drawing.Point(29, 77);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(134, 13);
			this.vLabel1.TabIndex = 7;
			this.vLabel1.Text = "Date de fin de nouveauté :";
			this.vToolTip.SetToolTip(this.vLabel1, "");
			// 
			// avDate1
			// 
			this.avDate1.BackColor = System.Drawing.SystemColors.Control;
			this.avDate1.DateMin = null;
			this.avDate1.Location = new System.Drawing.Point(170, 74);
			this.avDate1.Name = "avDate1";
			this.avDate1.Size = new System.Drawing.Size(101, 21);
			this.avDate1.TabIndex = 8;
			this.vToolTip.SetToolTip(this.avDate1, "");
			// 
			// SetDateNewUntil
			// 
			this.AcceptButton = this.vButtonTemplateOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.vButtonTemplateCancel;
			this.ClientSize = new System.Drawing.Size(302, 170);
			this.Controls.Add(this.avDate1);
			this.Controls.Add(this.vLabel1);
			this.Controls.Add(this.vButtonTemplateOk);
			this.Controls.Add(this.vButtonTemplateCancel);
			this.Controls.Add(this.vSeparator2);
			this.Controls.Add(this.vSeparator1);
			this.Controls.Add(this.vExplainations1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(308, 202);
			this.Name = "SetDateNewUntil";
			this.Text = "Utilitaire de publication Internet de masse...";
			this.vToolTip.SetToolTip(this, "");
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
