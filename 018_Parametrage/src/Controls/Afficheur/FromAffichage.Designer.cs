namespace Parametrage.Controls.Afficheur
{
    partial class FromAffichage
    {
        private System.ComponentModel.IContainer components;
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.Templates.VButtonTemplate vOk;
        private VegaControl.Templates.VButtonTemplate vAnnuler;
        private VegaControl.VCheckBox vCRester;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VTextBox vText;
        private VegaControl.VNumericUpDown vTemps;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VCheckBox vCClig1;
        private VegaControl.VNumericUpDown vCliOn1;
        private VegaControl.VNumericUpDown vCliOff1;
        private VegaControl.VLabel vLabel4;
        private VegaControl.AvComboBoxEnum avTypeAffichage1;
        private VegaControl.VLabel vLabel5;
        private VegaControl.VNumericUpDown vVitesse1;
        private VegaControl.VLabel vLabel6;
        private VegaControl.VLabel vLabel11;
        private VegaControl.VLabel vLabel10;
        private VegaControl.VNumericUpDown vVitesse2;
        private VegaControl.VLabel vLabel7;
        private VegaControl.AvComboBoxEnum avTypeAffichage2;
        private VegaControl.VLabel vLabel8;
        private VegaControl.VLabel vLabel9;
        private VegaControl.VCheckBox vCClig2;
        private VegaControl.VNumericUpDown vCliOn2;
        private VegaControl.VNumericUpDown vCliOff2;
        private VegaControl.VSeparator vSeparator2;
        private VegaControl.VSeparator vSeparator1;
        private VegaControl.VCheckBox vCTemps;
        private VegaControl.AvComboBoxEnum avGestion;
        private VegaControl.VLabel vLabel12;
        private VegaControl.VNumericUpDown vVitesseGestion;
        private VegaControl.VLabel vLabel13;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vVitesseGestion = new VegaControl.VNumericUpDown();
            this.vLabel13 = new VegaControl.VLabel();
            this.vLabel12 = new VegaControl.VLabel();
            this.vSeparator2 = new VegaControl.VSeparator();
            this.vSeparator1 = new VegaControl.VSeparator();
            this.vLabel11 = new VegaControl.VLabel();
            this.vLabel10 = new VegaControl.VLabel();
            this.vVitesse2 = new VegaControl.VNumericUpDown();
            this.vLabel7 = new VegaControl.VLabel();
            this.vLabel8 = new VegaControl.VLabel();
            this.vLabel9 = new VegaControl.VLabel();
            this.vCClig2 = new VegaControl.VCheckBox();
            this.vCliOn2 = new VegaControl.VNumericUpDown();
            this.vCliOff2 = new VegaControl.VNumericUpDown();
            this.vVitesse1 = new VegaControl.VNumericUpDown();
            this.vLabel6 = new VegaControl.VLabel();
            this.vLabel5 = new VegaControl.VLabel();
            this.vLabel4 = new VegaControl.VLabel();
            this.vLabel3 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vCClig1 = new VegaControl.VCheckBox();
            this.vCliOn1 = new VegaControl.VNumericUpDown();
            this.vCliOff1 = new VegaControl.VNumericUpDown();
            this.vCTemps = new VegaControl.VCheckBox();
            this.vTemps = new VegaControl.VNumericUpDown();
            this.vLabel1 = new VegaControl.VLabel();
            this.vText = new VegaControl.VTextBox();
            this.vOk = new VegaControl.Templates.VButtonTemplate();
            this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.vCRester = new VegaControl.VCheckBox();
            this.avGestion = new VegaControl.AvComboBoxEnum();
            this.avTypeAffichage2 = new VegaControl.AvComboBoxEnum();
            this.avTypeAffichage1 = new VegaControl.AvComboBoxEnum();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vVitesseGestion);
            this.vGroupBox1.Controls.Add(this.vLabel13);
            this.vGroupBox1.Controls.Add(this.avGestion);
            this.vGroupBox1.Controls.Add(this.vLabel12);
            this.vGroupBox1.Controls.Add(this.vSeparator2);
            this.vGroupBox1.Controls.Add(this.vSeparator1);
            this.vGroupBox1.Controls.Add(this.vLabel11);
            this.vGroupBox1.Controls.Add(this.vLabel10);
            this.vGroupBox1.Controls.Add(this.vVitesse2);
            this.vGroupBox1.Controls.Add(this.vLabel7);
            this.vGroupBox1.Controls.Add(this.avTypeAffichage2);
            this.vGroupBox1.Controls.Add(this.vLabel8);
            this.vGroupBox1.Controls.Add(this.vLabel9);
            this.vGroupBox1.Controls.Add(this.vCClig2);
            this.vGroupBox1.Controls.Add(this.vCliOn2);
            this.vGroupBox1.Controls.Add(this.vCliOff2);
            this.vGroupBox1.Controls.Add(this.vVitesse1);
            this.vGroupBox1.Controls.Add(this.vLabel6);
            this.vGroupBox1.Controls.Add(this.vLabel5);
            this.vGroupBox1.Controls.Add(this.avTypeAffichage1);
            this.vGroupBox1.Controls.Add(this.vLabel4);
            this.vGroupBox1.Controls.Add(this.vLabel3);
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Controls.Add(this.vCClig1);
            this.vGroupBox1.Controls.Add(this.vCliOn1);
            this.vGroupBox1.Controls.Add(this.vCliOff1);
            this.vGroupBox1.Controls.Add(this.vCTemps);
            this.vGroupBox1.Controls.Add(this.vTemps);
            this.vGroupBox1.Controls.Add(this.vLabel1);
            this.vGroupBox1.Controls.Add(this.vText);
            this.vGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(709, 268);
            this.vGroupBox1.TabIndex = 6004;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Commande d'affichage";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vVitesseGestion
            // 
            this.vVitesseGestion.BackColor = System.Drawing.SystemColors.Window;
            this.vVitesseGestion.Enabled = false;
            this.vVitesseGestion.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vVitesseGestion.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.vVitesseGestion.Location = new System.Drawing.Point(600, 46);
            this.vVitesseGestion.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.vVitesseGestion.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.vVitesseGestion.Name = "vVitesseGestion";
            this.vVitesseGestion.SelectionLength = 0;
            this.vVitesseGestion.SelectionStart = 0;
            this.vVitesseGestion.Size = new System.Drawing.Size(100, 21);
            this.vVitesseGestion.TabIndex = 36;
            this.vToolTip.SetToolTip(this.vVitesseGestion, "");
            this.vVitesseGestion.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.vVitesseGestion.ValueDouble = 0D;
            this.vVitesseGestion.ValueInt = 0;
            // 
            // vLabel13
            // 
            this.vLabel13.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel13.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel13.Location = new System.Drawing.Point(364, 46);
            this.vLabel13.Name = "vLabel13";
            this.vLabel13.Size = new System.Drawing.Size(157, 21);
            this.vLabel13.TabIndex = 35;
            this.vLabel13.Text = "Vitesse de décalage (ms)";
            this.vLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel13, "");
            // 
            // vLabel12
            // 
            this.vLabel12.AutoSize = true;
            this.vLabel12.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel12.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel12.Location = new System.Drawing.Point(364, 19);
            this.vLabel12.Name = "vLabel12";
            this.vLabel12.Size = new System.Drawing.Size(93, 13);
            this.vLabel12.TabIndex = 33;
            this.vLabel12.Text = "Gestion des lignes";
            this.vToolTip.SetToolTip(this.vLabel12, "");
            // 
            // vSeparator2
            // 
            this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator2.Location = new System.Drawing.Point(348, 120);
            this.vSeparator2.Name = "vSeparator2";
            this.vSeparator2.Size = new System.Drawing.Size(10, 136);
            this.vSeparator2.TabIndex = 32;
            this.vSeparator2.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator2, "");
            this.vSeparator2.VerticalSeparator = true;
            // 
            // vSeparator1
            // 
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.Location = new System.Drawing.Point(9, 104);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(691, 10);
            this.vSeparator1.TabIndex = 31;
            this.vSeparator1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // 
            // vLabel11
            // 
            this.vLabel11.AutoSize = true;
            this.vLabel11.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel11.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel11.Location = new System.Drawing.Point(364, 123);
            this.vLabel11.Name = "vLabel11";
            this.vLabel11.Size = new System.Drawing.Size(42, 13);
            this.vLabel11.TabIndex = 30;
            this.vLabel11.Text = "Ligne 2";
            this.vToolTip.SetToolTip(this.vLabel11, "");
            // 
            // vLabel10
            // 
            this.vLabel10.AutoSize = true;
            this.vLabel10.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel10.Location = new System.Drawing.Point(364, 157);
            this.vLabel10.Name = "vLabel10";
            this.vLabel10.Size = new System.Drawing.Size(86, 13);
            this.vLabel10.TabIndex = 29;
            this.vLabel10.Text = "Type d'affichage";
            this.vToolTip.SetToolTip(this.vLabel10, "");
            // 
            // vVitesse2
            // 
            this.vVitesse2.BackColor = System.Drawing.SystemColors.Window;
            this.vVitesse2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vVitesse2.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.vVitesse2.Location = new System.Drawing.Point(600, 181);
            this.vVitesse2.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.vVitesse2.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.vVitesse2.Name = "vVitesse2";
            this.vVitesse2.SelectionLength = 0;
            this.vVitesse2.SelectionStart = 0;
            this.vVitesse2.Size = new System.Drawing.Size(100, 21);
            this.vVitesse2.TabIndex = 28;
            this.vToolTip.SetToolTip(this.vVitesse2, "");
            this.vVitesse2.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.vVitesse2.ValueDouble = 0D;
            this.vVitesse2.ValueInt = 0;
            // 
            // vLabel7
            // 
            this.vLabel7.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel7.Location = new System.Drawing.Point(364, 181);
            this.vLabel7.Name = "vLabel7";
            this.vLabel7.Size = new System.Drawing.Size(230, 21);
            this.vLabel7.TabIndex = 27;
            this.vLabel7.Text = "Vitesse de décalage (ms)";
            this.vLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel7, "");
            // 
            // vLabel8
            // 
            this.vLabel8.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel8.Location = new System.Drawing.Point(466, 235);
            this.vLabel8.Name = "vLabel8";
            this.vLabel8.Size = new System.Drawing.Size(128, 21);
            this.vLabel8.TabIndex = 25;
            this.vLabel8.Text = "Temps allumé (ms)";
            this.vLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel8, "");
            // 
            // vLabel9
            // 
            this.vLabel9.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel9.Location = new System.Drawing.Point(463, 208);
            this.vLabel9.Name = "vLabel9";
            this.vLabel9.Size = new System.Drawing.Size(131, 21);
            this.vLabel9.TabIndex = 24;
            this.vLabel9.Text = "Temps intection (ms)";
            this.vLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel9, "");
            // 
            // vCClig2
            // 
            this.vCClig2.BackColor = System.Drawing.SystemColors.Control;
            this.vCClig2.ImageFromIconPack = null;
            this.vCClig2.Location = new System.Drawing.Point(364, 208);
            this.vCClig2.Name = "vCClig2";
            this.vCClig2.Size = new System.Drawing.Size(107, 21);
            this.vCClig2.TabIndex = 23;
            this.vCClig2.Text = "Clignotement";
            this.vToolTip.SetToolTip(this.vCClig2, "");
            this.vCClig2.UseVisualStyleBackColor = true;
            this.vCClig2.CheckedChanged += new System.EventHandler(this.vCClig2_CheckedChanged);
            // 
            // vCliOn2
            // 
            this.vCliOn2.BackColor = System.Drawing.SystemColors.Window;
            this.vCliOn2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCliOn2.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.vCliOn2.Location = new System.Drawing.Point(600, 235);
            this.vCliOn2.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.vCliOn2.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.vCliOn2.Name = "vCliOn2";
            this.vCliOn2.SelectionLength = 0;
            this.vCliOn2.SelectionStart = 0;
            this.vCliOn2.Size = new System.Drawing.Size(100, 21);
            this.vCliOn2.TabIndex = 22;
            this.vToolTip.SetToolTip(this.vCliOn2, "");
            this.vCliOn2.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.vCliOn2.ValueDouble = 0D;
            this.vCliOn2.ValueInt = 0;
            // 
            // vCliOff2
            // 
            this.vCliOff2.BackColor = System.Drawing.SystemColors.Window;
            this.vCliOff2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCliOff2.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.vCliOff2.Location = new System.Drawing.Point(600, 208);
            this.vCliOff2.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.vCliOff2.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.vCliOff2.Name = "vCliOff2";
            this.vCliOff2.SelectionLength = 0;
            this.vCliOff2.SelectionStart = 0;
            this.vCliOff2.Size = new System.Drawing.Size(100, 21);
            this.vCliOff2.TabIndex = 21;
            this.vToolTip.SetToolTip(this.vCliOff2, "");
            this.vCliOff2.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.vCliOff2.ValueDouble = 0D;
            this.vCliOff2.ValueInt = 0;
            // 
            // vVitesse1
            // 
            this.vVitesse1.BackColor = System.Drawing.SystemColors.Window;
            this.vVitesse1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vVitesse1.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.vVitesse1.Location = new System.Drawing.Point(242, 181);
            this.vVitesse1.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.vVitesse1.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.vVitesse1.Name = "vVitesse1";
            this.vVitesse1.SelectionLength = 0;
            this.vVitesse1.SelectionStart = 0;
            this.vVitesse1.Size = new System.Drawing.Size(100, 21);
            this.vVitesse1.TabIndex = 18;
            this.vToolTip.SetToolTip(this.vVitesse1, "");
            this.vVitesse1.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.vVitesse1.ValueDouble = 0D;
            this.vVitesse1.ValueInt = 0;
            // 
            // vLabel6
            // 
            this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel6.Location = new System.Drawing.Point(6, 181);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(233, 21);
            this.vLabel6.TabIndex = 17;
            this.vLabel6.Text = "Vitesse de décalage (ms)";
            this.vLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel6, "");
            // 
            // vLabel5
            // 
            this.vLabel5.AutoSize = true;
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point(6, 123);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(42, 13);
            this.vLabel5.TabIndex = 15;
            this.vLabel5.Text = "Ligne 1";
            this.vToolTip.SetToolTip(this.vLabel5, "");
            // 
            // vLabel4
            // 
            this.vLabel4.AutoSize = true;
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(6, 157);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(86, 13);
            this.vLabel4.TabIndex = 13;
            this.vLabel4.Text = "Type d'affichage";
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(108, 235);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(128, 21);
            this.vLabel3.TabIndex = 10;
            this.vLabel3.Text = "Temps allumé (ms)";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(105, 208);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(131, 21);
            this.vLabel2.TabIndex = 9;
            this.vLabel2.Text = "Temps intection (ms)";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vCClig1
            // 
            this.vCClig1.BackColor = System.Drawing.SystemColors.Control;
            this.vCClig1.ImageFromIconPack = null;
            this.vCClig1.Location = new System.Drawing.Point(6, 208);
            this.vCClig1.Name = "vCClig1";
            this.vCClig1.Size = new System.Drawing.Size(107, 21);
            this.vCClig1.TabIndex = 8;
            this.vCClig1.Text = "Clignotement";
            this.vToolTip.SetToolTip(this.vCClig1, "");
            this.vCClig1.UseVisualStyleBackColor = true;
            this.vCClig1.CheckedChanged += new System.EventHandler(this.vCClig_CheckedChanged);
            // 
            // vCliOn1
            // 
            this.vCliOn1.BackColor = System.Drawing.SystemColors.Window;
            this.vCliOn1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCliOn1.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.vCliOn1.Location = new System.Drawing.Point(242, 235);
            this.vCliOn1.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.vCliOn1.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.vCliOn1.Name = "vCliOn1";
            this.vCliOn1.SelectionLength = 0;
            this.vCliOn1.SelectionStart = 0;
            this.vCliOn1.Size = new System.Drawing.Size(100, 21);
            this.vCliOn1.TabIndex = 7;
            this.vToolTip.SetToolTip(this.vCliOn1, "");
            this.vCliOn1.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.vCliOn1.ValueDouble = 0D;
            this.vCliOn1.ValueInt = 0;
            // 
            // vCliOff1
            // 
            this.vCliOff1.BackColor = System.Drawing.SystemColors.Window;
            this.vCliOff1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCliOff1.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.vCliOff1.Location = new System.Drawing.Point(242, 208);
            this.vCliOff1.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.vCliOff1.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.vCliOff1.Name = "vCliOff1";
            this.vCliOff1.SelectionLength = 0;
            this.vCliOff1.SelectionStart = 0;
            this.vCliOff1.Size = new System.Drawing.Size(100, 21);
            this.vCliOff1.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vCliOff1, "");
            this.vCliOff1.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.vCliOff1.ValueDouble = 0D;
            this.vCliOff1.ValueInt = 0;
            // 
            // vCTemps
            // 
            this.vCTemps.BackColor = System.Drawing.SystemColors.Control;
            this.vCTemps.ImageFromIconPack = null;
            this.vCTemps.Location = new System.Drawing.Point(364, 73);
            this.vCTemps.Name = "vCTemps";
            this.vCTemps.Size = new System.Drawing.Size(230, 21);
            this.vCTemps.TabIndex = 5;
            this.vCTemps.Text = "Temps d'affichage (ms)";
            this.vToolTip.SetToolTip(this.vCTemps, "");
            this.vCTemps.UseVisualStyleBackColor = true;
            this.vCTemps.CheckedChanged += new System.EventHandler(this.vCTemps_CheckedChanged);
            // 
            // vTemps
            // 
            this.vTemps.BackColor = System.Drawing.SystemColors.Window;
            this.vTemps.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vTemps.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.vTemps.Location = new System.Drawing.Point(600, 73);
            this.vTemps.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.vTemps.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.vTemps.Name = "vTemps";
            this.vTemps.SelectionLength = 0;
            this.vTemps.SelectionStart = 0;
            this.vTemps.Size = new System.Drawing.Size(100, 21);
            this.vTemps.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vTemps, "");
            this.vTemps.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.vTemps.ValueDouble = 0D;
            this.vTemps.ValueInt = 0;
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(6, 19);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(34, 13);
            this.vLabel1.TabIndex = 2;
            this.vLabel1.Text = "Texte";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vText
            // 
            this.vText.AcceptsReturn = true;
            this.vText.ForceColor = false;
            this.vText.Location = new System.Drawing.Point(71, 19);
            this.vText.Multiline = true;
            this.vText.Name = "vText";
            this.vText.Size = new System.Drawing.Size(271, 75);
            this.vText.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vText, "");
            // 
            // vOk
            // 
            this.vOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vOk.IconSize = 32;
            this.vOk.Image = null;
            this.vOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vOk.ImageFromIconPack = "Ok";
            this.vOk.Location = new System.Drawing.Point(568, 286);
            this.vOk.MultiLineLabel = true;
            this.vOk.Name = "vOk";
            this.vOk.Size = new System.Drawing.Size(75, 23);
            this.vOk.TabIndex = 6005;
            this.vOk.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
            this.vOk.UseVisualStyleBackColor = true;
            this.vOk.Click += new System.EventHandler(this.vOk_Click);
            // 
            // vAnnuler
            // 
            this.vAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
            this.vAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vAnnuler.IconSize = 32;
            this.vAnnuler.Image = null;
            this.vAnnuler.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vAnnuler.ImageFromIconPack = "Annuler";
            this.vAnnuler.Location = new System.Drawing.Point(649, 286);
            this.vAnnuler.MultiLineLabel = true;
            this.vAnnuler.Name = "vAnnuler";
            this.vAnnuler.Size = new System.Drawing.Size(75, 23);
            this.vAnnuler.TabIndex = 6006;
            this.vAnnuler.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnuler.UseVisualStyleBackColor = true;
            this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
            // 
            // vCRester
            // 
            this.vCRester.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCRester.AutoSize = true;
            this.vCRester.BackColor = System.Drawing.SystemColors.Control;
            this.vCRester.ImageFromIconPack = null;
            this.vCRester.Location = new System.Drawing.Point(12, 290);
            this.vCRester.Name = "vCRester";
            this.vCRester.Size = new System.Drawing.Size(113, 17);
            this.vCRester.TabIndex = 6007;
            this.vCRester.Text = "Rester en création";
            this.vToolTip.SetToolTip(this.vCRester, "");
            this.vCRester.UseVisualStyleBackColor = true;
            // 
            // avGestion
            // 
            this.avGestion.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.avGestion.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avGestion.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avGestion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avGestion.DropDownWidth = 194;
            this.avGestion.Enumeration = "Parametrage.Controls.Afficheur.TypeGestionLigne";
            this.avGestion.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avGestion.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avGestion.FormattingEnabled = true;
            this.avGestion.Location = new System.Drawing.Point(504, 16);
            this.avGestion.Name = "avGestion";
            this.avGestion.Size = new System.Drawing.Size(196, 21);
            this.avGestion.TabIndex = 34;
            this.vToolTip.SetToolTip(this.avGestion, "");
            this.avGestion.SelectedIndexChanged += new System.EventHandler(this.avGestion_SelectedIndexChanged);
            // 
            // avTypeAffichage2
            // 
            this.avTypeAffichage2.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.avTypeAffichage2.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTypeAffichage2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTypeAffichage2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTypeAffichage2.DropDownWidth = 169;
            this.avTypeAffichage2.Enumeration = "Parametrage.Controls.Afficheur.TypeAffichage";
            this.avTypeAffichage2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTypeAffichage2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTypeAffichage2.FormattingEnabled = true;
            this.avTypeAffichage2.Location = new System.Drawing.Point(600, 154);
            this.avTypeAffichage2.Name = "avTypeAffichage2";
            this.avTypeAffichage2.Size = new System.Drawing.Size(100, 21);
            this.avTypeAffichage2.TabIndex = 26;
            this.vToolTip.SetToolTip(this.avTypeAffichage2, "");
            this.avTypeAffichage2.SelectedIndexChanged += new System.EventHandler(this.avTypeAffichage2_SelectedIndexChanged);
            // 
            // avTypeAffichage1
            // 
            this.avTypeAffichage1.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.avTypeAffichage1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTypeAffichage1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTypeAffichage1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTypeAffichage1.DropDownWidth = 169;
            this.avTypeAffichage1.Enumeration = "Parametrage.Controls.Afficheur.TypeAffichage";
            this.avTypeAffichage1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTypeAffichage1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTypeAffichage1.FormattingEnabled = true;
            this.avTypeAffichage1.Location = new System.Drawing.Point(242, 154);
            this.avTypeAffichage1.Name = "avTypeAffichage1";
            this.avTypeAffichage1.Size = new System.Drawing.Size(100, 21);
            this.avTypeAffichage1.TabIndex = 14;
            this.vToolTip.SetToolTip(this.avTypeAffichage1, "");
            this.avTypeAffichage1.SelectedIndexChanged += new System.EventHandler(this.avTypeAffichage_SelectedIndexChanged);
            // 
            // FromAffichage
            // 
            this.AcceptButton = this.vOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vAnnuler;
            this.ClientSize = new System.Drawing.Size(731, 321);
            this.Controls.Add(this.vCRester);
            this.Controls.Add(this.vAnnuler);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FromAffichage";
            this.Text = "Paramétrage d'une commande d'affichage";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
