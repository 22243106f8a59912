namespace GestionVte.Bons
{
    partial class CreationBons
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.vOk = new VegaControl.Templates.VButtonTemplate();
            this.vNBBons = new VegaControl.VNumericUpDown();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vRPourcentage = new VegaControl.VRadioButton();
            this.vRMontant = new VegaControl.VRadioButton();
            this.vMonnaies = new AvTextBox.AvRechFile();
            this.vLabel7 = new VegaControl.VLabel();
            this.vCheckClient = new VegaControl.VCheckBox();
            this.vClient = new AvTextBox.AvRechFile();
            this.vLabel6 = new VegaControl.VLabel();
            this.vLabel5 = new VegaControl.VLabel();
            this.vDate = new AvForm.AvDateNull();
            this.vlibelle = new LienSGBDM.UIs.SchemaTextBox();
            this.filebon = new LienSGBDM.UIs.FileSchema(this.components);
            this.vLabel4 = new VegaControl.VLabel();
            this.vtypeBon = new VegaControl.AvComboBoxEnum();
            this.vLabel3 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vMontant = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vLabel1 = new VegaControl.VLabel();
            this.s100 = new VegaControl.VNumericUpDown();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vAnnuler
            // 
            this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
            this.vAnnuler.Location = new System.Drawing.Point(278, 252);
            this.vAnnuler.Name = "vAnnuler";
            this.vAnnuler.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnuler.UseVisualStyleBackColor = true;
            this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
            // 
            // vOk
            // 
            this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vOk.Location = new System.Drawing.Point(197, 252);
            this.vOk.Name = "vOk";
            this.vOk.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
            this.vOk.UseVisualStyleBackColor = true;
            this.vOk.Click += new System.EventHandler(this.vOk_Click);
            // 
            // vNBBons
            // 
            this.vNBBons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vNBBons.BackColor = System.Drawing.SystemColors.Window;
            this.vNBBons.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNBBons.Location = new System.Drawing.Point(214, 19);
            this.vNBBons.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.vNBBons.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.vNBBons.Name = "vNBBons";
            this.vNBBons.Size = new System.Drawing.Size(121, 21);
            this.vNBBons.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vNBBons, "Nombre de bons à créer");
            this.vNBBons.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.s100);
            this.vGroupBox1.Controls.Add(this.vRPourcentage);
            this.vGroupBox1.Controls.Add(this.vRMontant);
            this.vGroupBox1.Controls.Add(this.vMonnaies);
            this.vGroupBox1.Controls.Add(this.vLabel7);
            this.vGroupBox1.Controls.Add(this.vCheckClient);
            this.vGroupBox1.Controls.Add(this.vClient);
            this.vGroupBox1.Controls.Add(this.vLabel6);
            this.vGroupBox1.Controls.Add(this.vLabel5);
            this.vGroupBox1.Controls.Add(this.vDate);
            this.vGroupBox1.Controls.Add(this.vlibelle);
            this.vGroupBox1.Controls.Add(this.vLabel4);
            this.vGroupBox1.Controls.Add(this.vtypeBon);
            this.vGroupBox1.Controls.Add(this.vLabel3);
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Controls.Add(this.vMontant);
            this.vGroupBox1.Controls.Add(this.vLabel1);
            this.vGroupBox1.Controls.Add(this.vNBBons);
            this.vGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(341, 234);
            this.vGroupBox1.TabIndex = 0;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Paramètres de création";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vRPourcentage
            // 
            this.vRPourcentage.AutoSize = true;
            this.vRPourcentage.Location = new System.Drawing.Point(214, 46);
            this.vRPourcentage.Name = "vRPourcentage";
            this.vRPourcentage.Size = new System.Drawing.Size(101, 17);
            this.vRPourcentage.TabIndex = 3;
            this.vRPourcentage.Text = "En pourcentage";
            this.vToolTip.SetToolTip(this.vRPourcentage, "");
            this.vRPourcentage.UseVisualStyleBackColor = true;
            this.vRPourcentage.CheckedChanged += new System.EventHandler(this.vRPourcentage_CheckedChanged);
            // 
            // vRMontant
            // 
            this.vRMontant.AutoSize = true;
            this.vRMontant.Checked = true;
            this.vRMontant.Location = new System.Drawing.Point(9, 46);
            this.vRMontant.Name = "vRMontant";
            this.vRMontant.Size = new System.Drawing.Size(79, 17);
            this.vRMontant.TabIndex = 2;
            this.vRMontant.TabStop = true;
            this.vRMontant.Text = "En montant";
            this.vToolTip.SetToolTip(this.vRMontant, "");
            this.vRMontant.UseVisualStyleBackColor = true;
            // 
            // vMonnaies
            // 
            this.vMonnaies.BackColor = System.Drawing.SystemColors.Control;
            this.vMonnaies.FormSize = new System.Drawing.Size(0, 0);
            this.vMonnaies.IgnoreRef = "";
            this.vMonnaies.Location = new System.Drawing.Point(185, 202);
            this.vMonnaies.Name = "vMonnaies";
            this.vMonnaies.Size = new System.Drawing.Size(153, 21);
            this.vMonnaies.TabIndex = 17;
            this.vMonnaies.TableToUse = AvTextBox.AvRechFile.table.monnaies;
            this.vToolTip.SetToolTip(this.vMonnaies, "");
            // 
            // vLabel7
            // 
            this.vLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel7.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel7.Location = new System.Drawing.Point(6, 202);
            this.vLabel7.Name = "vLabel7";
            this.vLabel7.Size = new System.Drawing.Size(146, 21);
            this.vLabel7.TabIndex = 15;
            this.vLabel7.Text = "Monn&aie";
            this.vLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel7, "");
            // 
            // vCheckClient
            // 
            this.vCheckClient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vCheckClient.AutoSize = true;
            this.vCheckClient.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckClient.ImageFromIconPack = null;
            this.vCheckClient.Location = new System.Drawing.Point(158, 179);
            this.vCheckClient.Name = "vCheckClient";
            this.vCheckClient.Size = new System.Drawing.Size(15, 14);
            this.vCheckClient.TabIndex = 16;
            this.vToolTip.SetToolTip(this.vCheckClient, "");
            this.vCheckClient.UseVisualStyleBackColor = true;
            this.vCheckClient.CheckedChanged += new System.EventHandler(this.vCheckClient_CheckedChanged);
            // 
            // vClient
            // 
            this.vClient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vClient.BackColor = System.Drawing.SystemColors.Control;
            this.vClient.Enabled = false;
            this.vClient.FormSize = new System.Drawing.Size(0, 0);
            this.vClient.IgnoreRef = "";
            this.vClient.Location = new System.Drawing.Point(185, 175);
            this.vClient.Name = "vClient";
            this.vClient.Size = new System.Drawing.Size(153, 21);
            this.vClient.TabIndex = 14;
            this.vClient.TableToUse = AvTextBox.AvRechFile.table.membre;
            this.vToolTip.SetToolTip(this.vClient, "");
            // 
            // vLabel6
            // 
            this.vLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel6.Location = new System.Drawing.Point(6, 175);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(146, 21);
            this.vLabel6.TabIndex = 13;
            this.vLabel6.Text = "&Client";
            this.vLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel6, "");
            // 
            // vLabel5
            // 
            this.vLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point(6, 149);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(146, 21);
            this.vLabel5.TabIndex = 11;
            this.vLabel5.Text = "&Date de validité";
            this.vLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel5, "");
            // 
            // vDate
            // 
            this.vDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vDate.BackColor = System.Drawing.SystemColors.Control;
            this.vDate.IsUsed = false;
            this.vDate.Location = new System.Drawing.Point(158, 149);
            this.vDate.Name = "vDate";
            this.vDate.Size = new System.Drawing.Size(177, 20);
            this.vDate.TabIndex = 12;
            this.vToolTip.SetToolTip(this.vDate, "Date de validité");
            // 
            // vlibelle
            // 
            this.vlibelle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vlibelle.Champs = "libelle";
            this.vlibelle.FileSchema = this.filebon;
            this.vlibelle.ForceColor = false;
            this.vlibelle.Location = new System.Drawing.Point(158, 123);
            this.vlibelle.Name = "vlibelle";
            this.vlibelle.Size = new System.Drawing.Size(177, 20);
            this.vlibelle.SupportTransparency = false;
            this.vlibelle.TabIndex = 10;
            this.vlibelle.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vlibelle, "Libellé");
            // 
            // filebon
            // 
            this.filebon.Table = "bon";
            // 
            // vLabel4
            // 
            this.vLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(6, 123);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(178, 20);
            this.vLabel4.TabIndex = 9;
            this.vLabel4.Text = "&Libellé";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // vtypeBon
            // 
            this.vtypeBon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vtypeBon.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.vtypeBon.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.vtypeBon.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.vtypeBon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vtypeBon.DropDownWidth = 118;
            this.vtypeBon.Enumeration = "TemplateObjet.TType_Bon, TemplateObjet";
            this.vtypeBon.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vtypeBon.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vtypeBon.FormattingEnabled = true;
            this.vtypeBon.Location = new System.Drawing.Point(214, 96);
            this.vtypeBon.Name = "vtypeBon";
            this.vtypeBon.Size = new System.Drawing.Size(121, 21);
            this.vtypeBon.TabIndex = 8;
            this.vtypeBon.Tag = "Type de bons";
            this.vToolTip.SetToolTip(this.vtypeBon, "");
            // 
            // vLabel3
            // 
            this.vLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(6, 96);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(202, 21);
            this.vLabel3.TabIndex = 7;
            this.vLabel3.Text = "&Type de bons";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // vLabel2
            // 
            this.vLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(6, 69);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(202, 21);
            this.vLabel2.TabIndex = 4;
            this.vLabel2.Text = "&Montant des bons";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vMontant
            // 
            this.vMontant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vMontant.BackColor = System.Drawing.SystemColors.Window;
            this.vMontant.Champs = "montant";
            this.vMontant.FileSchema = this.filebon;
            this.vMontant.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vMontant.Location = new System.Drawing.Point(214, 69);
            this.vMontant.Name = "vMontant";
            this.vMontant.Size = new System.Drawing.Size(121, 21);
            this.vMontant.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vMontant, "Montant des bons");
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(6, 19);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(202, 21);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "&Nombre de bons à créer";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // s100
            // 
            this.s100.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.s100.BackColor = System.Drawing.SystemColors.Window;
            this.s100.ForeColor = System.Drawing.SystemColors.WindowText;
            this.s100.Location = new System.Drawing.Point(214, 69);
            this.s100.Name = "s100";
            this.s100.Size = new System.Drawing.Size(121, 21);
            this.s100.TabIndex = 5;
            this.vToolTip.SetToolTip(this.s100, "Pourcentage des bons");
            this.s100.Visible = false;
            // 
            // CreationBons
            // 
            this.AcceptButton = this.vOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vAnnuler;
            this.ClientSize = new System.Drawing.Size(365, 287);
            this.Controls.Add(this.vGroupBox1);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vAnnuler);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CreationBons";
            this.Text = "Création de bons";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private VegaControl.Templates.VButtonTemplate vAnnuler;
        private VegaControl.Templates.VButtonTemplate vOk;
        private VegaControl.VNumericUpDown vNBBons;
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VLabel vLabel2;
        private LienSGBDM.UIs.SchemaNumericUpDown vMontant;
        private LienSGBDM.UIs.FileSchema filebon;
        private VegaControl.VLabel vLabel3;
        private VegaControl.AvComboBoxEnum vtypeBon;
        private AvForm.AvDateNull vDate;
        private LienSGBDM.UIs.SchemaTextBox vlibelle;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VLabel vLabel5;
        private VegaControl.VLabel vLabel6;
        private AvTextBox.AvRechFile vClient;
        private VegaControl.VCheckBox vCheckClient;
        private AvTextBox.AvRechFile vMonnaies;
        private VegaControl.VLabel vLabel7;
        private VegaControl.VRadioButton vRPourcentage;
        private VegaControl.VRadioButton vRMontant;
        private VegaControl.VNumericUpDown s100;
    }
}
