/*
 * Dialog asking for the emitting and receiving stores of a transfer, each picked in its own
 * AvRechFile bound to a different table. OK checks both pickers, copies their chosen numbers into
 * SelectedEmetteur and SelectedRecepteur and closes with OK; Cancel closes with Cancel. Callers
 * should read the two numbers only after an OK result, since otherwise they stay at zero.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanveTo
{
    public class VMagTransfertChooser : AvForm.VForm
    {
        private long _noEmet ;
        private long _noRecep ;
        private System.ComponentModel.IContainer components = null;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateOk;
        private AvTextBox.AvRechFile avRechFileMagE;
        private VegaControl.VLabel vLabelMagE;
        private VegaControl.VLabel vLabelMagR;
        private AvTextBox.AvRechFile avRechFileMagR;
        public long SelectedEmetteur { get { return _noEmet; } }
        public long SelectedRecepteur { get { return _noRecep; } }

        public VMagTransfertChooser()
        {
            InitializeComponent();
        }
        private void vButtonTemplateOk_Click(object sender, EventArgs e)
        {
            // Stays None unless both stores pass validation, so an error leaves the dialog open
            // without accepting.
            DialogResult = DialogResult.None;

            bool IsError = false;

            // Both checks run even when the first fails, so each picker is checked on the same
            // click.
            if (!avRechFileMagE.CheckMustExist(true))
                IsError = true;

            if (!avRechFileMagR.CheckMustExist(true))
                IsError = true;

            if (IsError)
                return;

            // Copied only after both checks pass, so a failed attempt leaves the previous values.
            _noEmet = avRechFileMagE.ChoixNo;
            _noRecep = avRechFileMagR.ChoixNo;

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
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
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateOk = new VegaControl.Templates.VButtonTemplate();
            this.avRechFileMagE = new AvTextBox.AvRechFile();
            this.vLabelMagE = new VegaControl.VLabel();
            this.vLabelMagR = new VegaControl.VLabel();
            this.avRechFileMagR = new AvTextBox.AvRechFile();
            this.SuspendLayout();
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(233, 79);
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.TabIndex = 5;
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vButtonTemplateOk
            // 
            this.vButtonTemplateOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vButtonTemplateOk.Location = new System.Drawing.Point(152, 79);
            this.vButtonTemplateOk.Name = "vButtonTemplateOk";
            this.vButtonTemplateOk.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vButtonTemplateOk, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplateOk.UseVisualStyleBackColor = true;
            this.vButtonTemplateOk.Click += new System.EventHandler(this.vButtonTemplateOk_Click);
            // 
            // avRechFileMagE
            // 
            this.avRechFileMagE.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileMagE.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileMagE.IgnoreRef = "";
            this.avRechFileMagE.Location = new System.Drawing.Point(124, 12);
            this.avRechFileMagE.Name = "avRechFileMagE";
            this.avRechFileMagE.Size = new System.Drawing.Size(176, 21);
            this.avRechFileMagE.TabIndex = 6;
            this.avRechFileMagE.TableToUse = AvTextBox.AvRechFile.table.MagasinEmetteur;
            this.vToolTip.SetToolTip(this.avRechFileMagE, "");
            // 
            // vLabelMagE
            // 
            this.vLabelMagE.AutoSize = true;
            this.vLabelMagE.Location = new System.Drawing.Point(14, 16);
            this.vLabelMagE.Name = "vLabelMagE";
            this.vLabelMagE.Size = new System.Drawing.Size(91, 13);
            this.vLabelMagE.TabIndex = 7;
            this.vLabelMagE.Text = "Magasin émetteur";
            this.vToolTip.SetToolTip(this.vLabelMagE, "");
            // 
            // vLabelMagR
            // 
            this.vLabelMagR.AutoSize = true;
            this.vLabelMagR.Location = new System.Drawing.Point(14, 43);
            this.vLabelMagR.Name = "vLabelMagR";
            this.vLabelMagR.Size = new System.Drawing.Size(95, 13);
            this.vLabelMagR.TabIndex = 9;
            this.vLabelMagR.Text = "Magasin récepteur";
            this.vToolTip.SetToolTip(this.vLabelMagR, "");
            // 
            // avRechFileMagR
            // 
            this.avRechFileMagR.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileMagR.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileMagR.IgnoreRef = "";
            this.avRechFileMagR.Location = new System.Drawing.Point(124, 39);
            this.avRechFileMagR.Name = "avRechFileMagR";
            this.avRechFileMagR.Size = new System.Drawing.Size(176, 21);
            this.avRechFileMagR.TabIndex = 8;
            this.avRechFileMagR.TableToUse = AvTextBox.AvRechFile.table.MagasinRecepteur;
            this.vToolTip.SetToolTip(this.avRechFileMagR, "");
            // 
            // VMagTransfertChooser
            // 
            this.AcceptButton = this.vButtonTemplateOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateCancel;
            this.ClientSize = new System.Drawing.Size(320, 114);
            this.Controls.Add(this.vLabelMagR);
            this.Controls.Add(this.avRechFileMagR);
            this.Controls.Add(this.vLabelMagE);
            this.Controls.Add(this.avRechFileMagE);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vButtonTemplateOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VMagTransfertChooser";
            this.Text = "Sélection des magasins du transfert";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
