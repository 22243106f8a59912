namespace Historique
{
    partial class ArgsHistorique
    {
        private System.ComponentModel.IContainer components = null;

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
            this.vCheckBox1 = new VegaControl.VCheckBox();
            this.avComboBoxEnum1 = new VegaControl.AvComboBoxEnum();
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vLabel3 = new VegaControl.VLabel();
            this.SuspendLayout();
            // 
            // vCheckBox1
            // 
            this.vCheckBox1.AutoSize = true;
            this.vCheckBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBox1.ImageFromIconPack = null;
            this.vCheckBox1.Location = new System.Drawing.Point(19, 50);
            this.vCheckBox1.Name = "vCheckBox1";
            this.vCheckBox1.Size = new System.Drawing.Size(301, 17);
            this.vCheckBox1.TabIndex = 0;
            this.vCheckBox1.Text = "Enregistrer les données au niveau des modèles permanent";
            this.vCheckBox1.UseVisualStyleBackColor = true;
            // 
            // avComboBoxEnum1
            // 
            this.avComboBoxEnum1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxEnum1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxEnum1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxEnum1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxEnum1.DropDownWidth = 104;
            this.avComboBoxEnum1.Enumeration = "piu_Historique.TypeDeRecolte";
            this.avComboBoxEnum1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnum1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnum1.FormattingEnabled = true;
            this.avComboBoxEnum1.Location = new System.Drawing.Point(247, 23);
            this.avComboBoxEnum1.Name = "avComboBoxEnum1";
            this.avComboBoxEnum1.Size = new System.Drawing.Size(164, 21);
            this.avComboBoxEnum1.TabIndex = 1;
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(16, 26);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(200, 13);
            this.vLabel1.TabIndex = 2;
            this.vLabel1.Text = "Niveau de détail minimum des historiques";
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ColorFix = true;
            this.vLabel2.ForeColor = System.Drawing.Color.Red;
            this.vLabel2.Location = new System.Drawing.Point(16, 79);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(440, 13);
            this.vLabel2.TabIndex = 3;
            this.vLabel2.Text = "Attention le changement d'un des paramètres peut entrainer une perte définitive de données";
            // 
            // vLabel3
            // 
            this.vLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(16, 103);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(601, 110);
            this.vLabel3.TabIndex = 4;
            this.vLabel3.Text = "Niveau de détail minimum des historiques";
            // 
            // ArgsHistorique
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vLabel3);
            this.Controls.Add(this.vLabel2);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.avComboBoxEnum1);
            this.Controls.Add(this.vCheckBox1);
            this.Name = "ArgsHistorique";
            this.Size = new System.Drawing.Size(617, 213);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private VegaControl.VCheckBox vCheckBox1;
        private VegaControl.AvComboBoxEnum avComboBoxEnum1;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VLabel vLabel3;
    }
}
