namespace LanveTo
{
    partial class DemandePW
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
            this.avRechFile1 = new AvTextBox.AvRechFile();
            this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.vOK = new VegaControl.Templates.VButtonTemplate();
            this.vLabel1 = new VegaControl.VLabel();
            this.vMaskedTextBox1 = new VegaControl.VMaskedTextBox();
            this.vLabel2 = new VegaControl.VLabel();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vSeparator1 = new VegaControl.VSeparator();
            this.vLabel4 = new VegaControl.VLabel();
            this.vPictureBox1 = new VegaControl.VPictureBox();
            this.vLabel3 = new VegaControl.VLabel();
            this.vGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // avRechFile1
            // 
            this.avRechFile1.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFile1.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFile1.IgnoreRef = "";
            this.avRechFile1.Location = new System.Drawing.Point(128, 188);
            this.avRechFile1.Name = "avRechFile1";
            this.avRechFile1.Size = new System.Drawing.Size(176, 21);
            this.avRechFile1.TableToUse = AvTextBox.AvRechFile.table.User;
            this.avRechFile1.TabIndex = 4;
            this.vToolTip.SetToolTip(this.avRechFile1, "");
            // 
            // vAnnuler
            // 
            this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
            this.vAnnuler.Location = new System.Drawing.Point(247, 261);
            this.vAnnuler.Name = "vAnnuler";
            this.vAnnuler.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnuler.UseVisualStyleBackColor = true;
            this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
            // 
            // vOK
            // 
            this.vOK.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.OK;
            this.vOK.Location = new System.Drawing.Point(166, 261);
            this.vOK.Name = "vOK";
            this.vOK.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vOK, "Valide les modifications et ferme la fenêtre");
            this.vOK.UseVisualStyleBackColor = true;
            this.vOK.Click += new System.EventHandler(this.vOK_Click);
            // 
            // vLabel1
            // 
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(6, 188);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(116, 21);
            this.vLabel1.TabIndex = 3;
            this.vLabel1.Text = "&Nom de l\'utilisateur";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vMaskedTextBox1
            // 
            this.vMaskedTextBox1.Location = new System.Drawing.Point(128, 215);
            this.vMaskedTextBox1.Name = "vMaskedTextBox1";
            this.vMaskedTextBox1.PasswordChar = '*';
            this.vMaskedTextBox1.Size = new System.Drawing.Size(176, 20);
            this.vMaskedTextBox1.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vMaskedTextBox1, "");
            // 
            // vLabel2
            // 
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(6, 214);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(116, 20);
            this.vLabel2.TabIndex = 5;
            this.vLabel2.Text = "&Mot de passe";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vSeparator1);
            this.vGroupBox1.Controls.Add(this.vLabel4);
            this.vGroupBox1.Controls.Add(this.vPictureBox1);
            this.vGroupBox1.Controls.Add(this.vLabel3);
            this.vGroupBox1.Controls.Add(this.vLabel1);
            this.vGroupBox1.Controls.Add(this.vMaskedTextBox1);
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Controls.Add(this.avRechFile1);
            this.vGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(310, 243);
            this.vGroupBox1.TabIndex = 0;
            this.vGroupBox1.TabStop = false;
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vSeparator1
            // 
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.InverseColor = true;
            this.vSeparator1.Location = new System.Drawing.Point(6, 172);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(294, 10);
            this.vSeparator1.TabIndex = 2;
            this.vSeparator1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // 
            // vLabel4
            // 
            this.vLabel4.AutoSize = true;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(86, 44);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(177, 13);
            this.vLabel4.TabIndex = 0;
            this.vLabel4.Text = "Demande d\'autorisation demandée :";
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // vPictureBox1
            // 
            this.vPictureBox1.ImageFromIconPack = "licence";
            this.vPictureBox1.Location = new System.Drawing.Point(9, 11);
            this.vPictureBox1.Name = "vPictureBox1";
            this.vPictureBox1.Size = new System.Drawing.Size(71, 46);
            this.vPictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.vPictureBox1.TabIndex = 5;
            this.vPictureBox1.TabStop = false;
            this.vToolTip.SetToolTip(this.vPictureBox1, "");
            // 
            // vLabel3
            // 
            this.vLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(9, 69);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(295, 100);
            this.vLabel3.TabIndex = 1;
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // DemandePW
            // 
            this.AcceptButton = this.vOK;
            this.CancelButton = this.vAnnuler;
            this.ClientSize = new System.Drawing.Size(334, 296);
            this.Controls.Add(this.vGroupBox1);
            this.Controls.Add(this.vOK);
            this.Controls.Add(this.vAnnuler);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DemandePW";
            this.SauvePos = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Vérification des autorisations";
            this.vToolTip.SetToolTip(this, "");
            this.Shown += new System.EventHandler(this.DemandePW_Shown);
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AvTextBox.AvRechFile avRechFile1;
        private VegaControl.Templates.VButtonTemplate vAnnuler;
        private VegaControl.Templates.VButtonTemplate vOK;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VMaskedTextBox vMaskedTextBox1;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VPictureBox vPictureBox1;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VSeparator vSeparator1;
    }
}
