/*
 * Dialog that pairs a new device from the PIN code the device shows. The typed PIN is parsed as an
 * integer, then a Traitment looks up the external-application records matching that PIN and loads
 * one of them. When that work ends without error, the loaded record is opened in ParamAssociation,
 * owned by this form. This dialog closes itself when that child raises ApresParentReactive. If
 * nothing matched, an error is logged.
 */
using AvForm;
using LienSGBDM;
using LienSGBDM.SGBDERP;
using static LienSGBDM.SGBDM;
using logger;
using LoadResources;
using piu_Systeme.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RepGestionBase;
using TemplateObjet;
using DesignProgress;
using VegaControl;
using VegaControl.Templates;

namespace Parametrage.Jumelage
{
    public class Association : VForm
    {
        private IContainer components;
        private VButtonTemplate vClose;
        private VButtonTemplate vButtonTemplate1;
        private VExplainations vLabel1;
        private VTextBox vTextBox1PinCODE;
        private VButtonTemplate vButtonTemplate2;
        private VButtonTemplate vButtonTemplate3;

        public Association()
        {
            InitializeComponent();
        }

        private void vButtonTemplate3_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void vButtonTemplate2_Click(object sender, EventArgs e)
        {
            int pinCode = 0;
            // Input is trimmed before parsing, and non-numeric or too-large text stops here.
            // Leading zeros are lost: "0123" becomes 123.
            if (int.TryParse(vTextBox1PinCODE.Text.Trim(), out pinCode) == false)
            {
                ULog.AppLog.Error("Le code saisi est incorrect.");
                return;
            }
            // Both lambdas capture this variable. The processing writes it and the completion
            // handler reads it.
            MetierAppExterne found = null;
            Traitment traitement = new Traitment();

            traitement.TraitmentProc += (Traitment src, ProgressStats stats) =>
            {
                ContexteMetier ctx = new ContexteFrontEnd(src);
                List<string> rows = MetierAppExterne.GetValidNoMetierAppExterneWithPINCode(ctx, pinCode);
                // An empty list leaves found null. With several matches the last is used: for
                // ["A","B"], "B" is loaded.
                if (rows.Count > 0)
                {
                    found = MetierAppExterne.LoadFromNo(ctx, rows[rows.Count - 1]);
                }
            };

            traitement.TraitmentComplete += (Traitment Source, Exception Error, ref bool ExceptionHandled) =>
            {
                // On error nothing is shown here, and the PIN dialog stays open.
                if (Error == null)
                {
                    if (found != null)
                    {
                        ParamAssociation frm = new ParamAssociation(found);
                        frm.ApresParentReactive += (s2, e2) => Close();
                        frm.ShowOwned(this);
                    }
                    else
                    {
                        ULog.AppLog.Error("Aucun périphérique correspondant à ce code n'a été trouvé");
                    }
                }
            };

            traitement.BeginExecute(this);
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
            this.vClose = new VButtonTemplate();
            this.vButtonTemplate1 = new VButtonTemplate();
            this.vLabel1 = new VExplainations();
            this.vTextBox1PinCODE = new VTextBox();
            this.vButtonTemplate2 = new VButtonTemplate();
            this.vButtonTemplate3 = new VButtonTemplate();
            this.SuspendLayout();
            // 
            // vClose
            // 
            this.vClose.ButtonTemplate = VButtonTemplateType.Valider;
            this.vClose.Location = new Point(189, 145);
            this.vClose.Name = "vClose";
            this.vClose.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vClose, "");
            this.vClose.UseVisualStyleBackColor = true;
            // 
            // vButtonTemplate1
            // 
            this.vButtonTemplate1.ButtonTemplate = VButtonTemplateType.Annuler;
            this.vButtonTemplate1.Location = new Point(108, 145);
            this.vButtonTemplate1.Name = "vButtonTemplate1";
            this.vButtonTemplate1.TabIndex = 7;
            this.vToolTip.SetToolTip(this.vButtonTemplate1, "");
            this.vButtonTemplate1.UseVisualStyleBackColor = true;
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vLabel1.BackColor = SystemColors.Control;
            this.vLabel1.ColorFix = true;
            this.vLabel1.ForeColor = SystemColors.Highlight;
            this.vLabel1.Image = null;
            this.vLabel1.ImageAlign = ContentAlignment.TopLeft;
            this.vLabel1.Location = new Point(12, 9);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new Size(252, 37);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Saisissez ci-dessous le Code PIN qui s'affiche sur l'appareil à associer :";
            this.vLabel1.TextAlign = ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vTextBox1PinCODE
            // 
            this.vTextBox1PinCODE.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vTextBox1PinCODE.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.vTextBox1PinCODE.ForceColor = false;
            this.vTextBox1PinCODE.Location = new Point(12, 49);
            this.vTextBox1PinCODE.Name = "vTextBox1PinCODE";
            this.vTextBox1PinCODE.Size = new Size(252, 44);
            this.vTextBox1PinCODE.SupportTransparency = false;
            this.vTextBox1PinCODE.TabIndex = 1;
            this.vTextBox1PinCODE.TextAlign = HorizontalAlignment.Center;
            this.vTextBox1PinCODE.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBox1PinCODE, "");
            // 
            // vButtonTemplate2
            // 
            this.vButtonTemplate2.ButtonTemplate = VButtonTemplateType.Valider;
            this.vButtonTemplate2.Location = new Point(189, 104);
            this.vButtonTemplate2.Name = "vButtonTemplate2";
            this.vButtonTemplate2.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vButtonTemplate2, "");
            this.vButtonTemplate2.UseVisualStyleBackColor = true;
            this.vButtonTemplate2.Click += new EventHandler(this.vButtonTemplate2_Click);
            // 
            // vButtonTemplate3
            // 
            this.vButtonTemplate3.ButtonTemplate = VButtonTemplateType.Annuler;
            this.vButtonTemplate3.Location = new Point(108, 104);
            this.vButtonTemplate3.Name = "vButtonTemplate3";
            this.vButtonTemplate3.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vButtonTemplate3, "");
            this.vButtonTemplate3.UseVisualStyleBackColor = true;
            this.vButtonTemplate3.Click += new EventHandler(this.vButtonTemplate3_Click);
            // 
            // Association
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(276, 139);
            this.Controls.Add(this.vButtonTemplate3);
            this.Controls.Add(this.vButtonTemplate2);
            this.Controls.Add(this.vTextBox1PinCODE);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.vButtonTemplate1);
            this.Controls.Add(this.vClose);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Association";
            this.Text = "Association d'un nouvel appareil";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
