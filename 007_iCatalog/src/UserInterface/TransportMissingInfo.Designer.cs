namespace iCatalog.UserInterface
{
    partial class TransportMissingInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabelModele = new VegaControl.VLabel();
            this.vButtonTemplate1 = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplate2 = new VegaControl.Templates.VButtonTemplate();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vLabelCountry = new VegaControl.VLabel();
            this.avRecherchePays = new AvTextBox.AvRechFile();
            this.vLabelPoidsColis = new VegaControl.VLabel();
            this.vTextBoxPoidsColis = new VegaControl.VTextBox();
            this.vTextBoxHSCode = new VegaControl.VTextBox();
            this.vTextBoxPoids = new VegaControl.VTextBox();
            this.vLabelHSCode = new VegaControl.VLabel();
            this.vLabelPoids = new VegaControl.VLabel();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vLabel1
            // 
            this.vLabel1.Location = new System.Drawing.Point(12, 9);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(354, 23);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Il manque des informations nécessaires au transport du produit suivant :";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vLabelModele
            // 
            this.vLabelModele.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabelModele.ColorFix = true;
            this.vLabelModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabelModele.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vLabelModele.Location = new System.Drawing.Point(12, 32);
            this.vLabelModele.Name = "vLabelModele";
            this.vLabelModele.Size = new System.Drawing.Size(483, 31);
            this.vLabelModele.TabIndex = 1;
            this.vLabelModele.Text = "-";
            this.vToolTip.SetToolTip(this.vLabelModele, "");
            // 
            // vButtonTemplate1
            // 
            this.vButtonTemplate1.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Valider;
            this.vButtonTemplate1.Location = new System.Drawing.Point(420, 150);
            this.vButtonTemplate1.Name = "vButtonTemplate1";
            this.vButtonTemplate1.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vButtonTemplate1, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplate1.UseVisualStyleBackColor = true;
            this.vButtonTemplate1.Click += new System.EventHandler(this.vButtonTemplate1_Click);
            // 
            // vButtonTemplate2
            // 
            this.vButtonTemplate2.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
            this.vButtonTemplate2.Location = new System.Drawing.Point(339, 150);
            this.vButtonTemplate2.Name = "vButtonTemplate2";
            this.vButtonTemplate2.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vButtonTemplate2, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplate2.UseVisualStyleBackColor = true;
            this.vButtonTemplate2.Click += new System.EventHandler(this.vButtonTemplate2_Click);
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vLabelCountry);
            this.vGroupBox1.Controls.Add(this.avRecherchePays);
            this.vGroupBox1.Controls.Add(this.vLabelPoidsColis);
            this.vGroupBox1.Controls.Add(this.vTextBoxPoidsColis);
            this.vGroupBox1.Controls.Add(this.vTextBoxHSCode);
            this.vGroupBox1.Controls.Add(this.vTextBoxPoids);
            this.vGroupBox1.Controls.Add(this.vLabelHSCode);
            this.vGroupBox1.Controls.Add(this.vLabelPoids);
            this.vGroupBox1.Location = new System.Drawing.Point(15, 66);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(480, 78);
            this.vGroupBox1.TabIndex = 2;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Informations de transport manquantes";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vLabelCountry
            // 
            this.vLabelCountry.AutoSize = true;
            this.vLabelCountry.Location = new System.Drawing.Point(302, 25);
            this.vLabelCountry.Name = "vLabelCountry";
            this.vLabelCountry.Size = new System.Drawing.Size(90, 13);
            this.vLabelCountry.TabIndex = 7;
            this.vLabelCountry.Text = "Origine du produit";
            this.vToolTip.SetToolTip(this.vLabelCountry, "");
            // 
            // avRecherchePays
            // 
            this.avRecherchePays.BackColor = System.Drawing.SystemColors.Control;
            this.avRecherchePays.FormSize = new System.Drawing.Size(0, 0);
            this.avRecherchePays.IgnoreRef = "";
            this.avRecherchePays.Location = new System.Drawing.Point(305, 41);
            this.avRecherchePays.Name = "avRecherchePays";
            this.avRecherchePays.Size = new System.Drawing.Size(158, 21);
            this.avRecherchePays.TabIndex = 6;
            this.avRecherchePays.TableToUse = AvTextBox.AvRechFile.table.PAYS;
            this.vToolTip.SetToolTip(this.avRecherchePays, "");
            // 
            // vLabelPoidsColis
            // 
            this.vLabelPoidsColis.AutoSize = true;
            this.vLabelPoidsColis.Location = new System.Drawing.Point(6, 25);
            this.vLabelPoidsColis.Name = "vLabelPoidsColis";
            this.vLabelPoidsColis.Size = new System.Drawing.Size(73, 13);
            this.vLabelPoidsColis.TabIndex = 5;
            this.vLabelPoidsColis.Text = "Poids Colis (g)";
            this.vToolTip.SetToolTip(this.vLabelPoidsColis, "");
            // 
            // vTextBoxPoidsColis
            // 
            this.vTextBoxPoidsColis.ForceColor = false;
            this.vTextBoxPoidsColis.Location = new System.Drawing.Point(6, 41);
            this.vTextBoxPoidsColis.Name = "vTextBoxPoidsColis";
            this.vTextBoxPoidsColis.Size = new System.Drawing.Size(100, 20);
            this.vTextBoxPoidsColis.SupportTransparency = false;
            this.vTextBoxPoidsColis.TabIndex = 4;
            this.vTextBoxPoidsColis.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBoxPoidsColis, "");
            // 
            // vTextBoxHSCode
            // 
            this.vTextBoxHSCode.ForceColor = false;
            this.vTextBoxHSCode.Location = new System.Drawing.Point(112, 41);
            this.vTextBoxHSCode.Name = "vTextBoxHSCode";
            this.vTextBoxHSCode.Size = new System.Drawing.Size(187, 20);
            this.vTextBoxHSCode.SupportTransparency = false;
            this.vTextBoxHSCode.TabIndex = 3;
            this.vTextBoxHSCode.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBoxHSCode, "");
            // 
            // vTextBoxPoids
            // 
            this.vTextBoxPoids.ForceColor = false;
            this.vTextBoxPoids.Location = new System.Drawing.Point(6, 41);
            this.vTextBoxPoids.Name = "vTextBoxPoids";
            this.vTextBoxPoids.Size = new System.Drawing.Size(100, 20);
            this.vTextBoxPoids.SupportTransparency = false;
            this.vTextBoxPoids.TabIndex = 1;
            this.vTextBoxPoids.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBoxPoids, "");
            // 
            // vLabelHSCode
            // 
            this.vLabelHSCode.AutoSize = true;
            this.vLabelHSCode.Location = new System.Drawing.Point(109, 25);
            this.vLabelHSCode.Name = "vLabelHSCode";
            this.vLabelHSCode.Size = new System.Drawing.Size(182, 13);
            this.vLabelHSCode.TabIndex = 2;
            this.vLabelHSCode.Text = "HS Code (numéro tarifaire harmonisé)";
            this.vToolTip.SetToolTip(this.vLabelHSCode, "");
            // 
            // vLabelPoids
            // 
            this.vLabelPoids.AutoSize = true;
            this.vLabelPoids.Location = new System.Drawing.Point(6, 25);
            this.vLabelPoids.Name = "vLabelPoids";
            this.vLabelPoids.Size = new System.Drawing.Size(48, 13);
            this.vLabelPoids.TabIndex = 0;
            this.vLabelPoids.Text = "Poids (g)";
            this.vToolTip.SetToolTip(this.vLabelPoids, "");
            // 
            // TransportMissingInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(507, 185);
            this.Controls.Add(this.vGroupBox1);
            this.Controls.Add(this.vButtonTemplate2);
            this.Controls.Add(this.vButtonTemplate1);
            this.Controls.Add(this.vLabelModele);
            this.Controls.Add(this.vLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TransportMissingInfo";
            this.Text = "Il manque des informations pour le transport";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private VegaControl.VLabel vLabel1;
        private VegaControl.VLabel vLabelModele;
        private VegaControl.Templates.VButtonTemplate vButtonTemplate1;
        private VegaControl.Templates.VButtonTemplate vButtonTemplate2;
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.VTextBox vTextBoxHSCode;
        private VegaControl.VTextBox vTextBoxPoids;
        private VegaControl.VLabel vLabelHSCode;
        private VegaControl.VLabel vLabelPoids;
        private VegaControl.VLabel vLabelPoidsColis;
        private VegaControl.VTextBox vTextBoxPoidsColis;
        private AvTextBox.AvRechFile avRecherchePays;
        private VegaControl.VLabel vLabelCountry;
    }
}
