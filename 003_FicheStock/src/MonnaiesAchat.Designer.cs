namespace FicheStock
{
    partial class MonnaiesAchat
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
            this.avRechFile1 = new AvTextBox.AvRechFile();
            this.vCheckBox1 = new VegaControl.VCheckBox();
            this.SuspendLayout();
            // 
            // avRechFile1
            // 
            this.avRechFile1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFile1.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFile1.Enabled = false;
            this.avRechFile1.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFile1.IgnoreRef = "";
            this.avRechFile1.Location = new System.Drawing.Point(249, 0);
            this.avRechFile1.Name = "avRechFile1";
            this.avRechFile1.Size = new System.Drawing.Size(176, 21);
            this.avRechFile1.TabIndex = 0;
            this.avRechFile1.TableToUse = AvTextBox.AvRechFile.table.Devise;
            this.avRechFile1.DataValidated += new System.EventHandler(this.avRechFile1_DataValidated);
            // 
            // vCheckBox1
            // 
            this.vCheckBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vCheckBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBox1.ImageFromIconPack = null;
            this.vCheckBox1.Location = new System.Drawing.Point(3, 0);
            this.vCheckBox1.Name = "vCheckBox1";
            this.vCheckBox1.Size = new System.Drawing.Size(240, 21);
            this.vCheckBox1.TabIndex = 1;
            this.vCheckBox1.Text = "Monnaie d\'achat";
            this.vCheckBox1.UseVisualStyleBackColor = true;
            this.vCheckBox1.CheckedChanged += new System.EventHandler(this.vCheckBox1_CheckedChanged);
            // 
            // MonnaiesAchat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vCheckBox1);
            this.Controls.Add(this.avRechFile1);
            this.Name = "MonnaiesAchat";
            this.Size = new System.Drawing.Size(425, 21);
            this.ResumeLayout(false);

        }

        #endregion

        private AvTextBox.AvRechFile avRechFile1;
        private VegaControl.VCheckBox vCheckBox1;
    }
}
