namespace GestionVte.Solde
{
    internal sealed partial class EtiquettesSolde
    {
        private System.ComponentModel.IContainer components;
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.VGroupBox vGroupBox2;
        private ExtractionWindow.FrontEndFilterComponent frontEndFilterComponent1;
        private VegaControl.VLabel label1;
        private ExtractionWindow.FiltersControl filtersControl1;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateOK;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VRadioButton vRadioButtonQty;
        private VegaControl.VRadioButton vRadioButtonStock;
        private VegaControl.VNumericUpDown vNumericUpDownQty;
        private VegaControl.VNumericUpDown vNumericUpDownCol;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VNumericUpDown vNumericUpDownLig;
        private VegaControl.VLabel vLabel2;
        private LanveTo.ControlList avComboBoxEnumEtiSort;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VGroupBox vGroupBox3;
        private VegaControl.VComboBox vComboBoxDemarque;
        private VegaControl.VLabel vLabel6;
        private VegaControl.VLabel vLabel5;
        private AvTextBox.AvRechFile avRechFilePlanSolde;
        private VegaControl.VRadioButton vRadiovitrine;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EtiquettesSolde));
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vRadiovitrine = new VegaControl.VRadioButton();
            this.vLabel4 = new VegaControl.VLabel();
            this.vNumericUpDownCol = new VegaControl.VNumericUpDown();
            this.vLabel3 = new VegaControl.VLabel();
            this.vNumericUpDownLig = new VegaControl.VNumericUpDown();
            this.vLabel2 = new VegaControl.VLabel();
            this.vNumericUpDownQty = new VegaControl.VNumericUpDown();
            this.vLabel1 = new VegaControl.VLabel();
            this.vRadioButtonQty = new VegaControl.VRadioButton();
            this.vRadioButtonStock = new VegaControl.VRadioButton();
            this.avComboBoxEnumEtiSort = new LanveTo.ControlList();
            this.vGroupBox2 = new VegaControl.VGroupBox();
            this.label1 = new VegaControl.VLabel();
            this.filtersControl1 = new ExtractionWindow.FiltersControl();
            this.frontEndFilterComponent1 = new ExtractionWindow.FrontEndFilterComponent(this.components);
            this.vButtonTemplateOK = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.vGroupBox3 = new VegaControl.VGroupBox();
            this.vComboBoxDemarque = new VegaControl.VComboBox();
            this.vLabel6 = new VegaControl.VLabel();
            this.vLabel5 = new VegaControl.VLabel();
            this.avRechFilePlanSolde = new AvTextBox.AvRechFile();
            this.vGroupBox1.SuspendLayout();
            this.vGroupBox2.SuspendLayout();
            this.vGroupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vRadiovitrine);
            this.vGroupBox1.Controls.Add(this.vLabel4);
            this.vGroupBox1.Controls.Add(this.vNumericUpDownCol);
            this.vGroupBox1.Controls.Add(this.vLabel3);
            this.vGroupBox1.Controls.Add(this.vNumericUpDownLig);
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Controls.Add(this.vNumericUpDownQty);
            this.vGroupBox1.Controls.Add(this.vLabel1);
            this.vGroupBox1.Controls.Add(this.vRadioButtonQty);
            this.vGroupBox1.Controls.Add(this.vRadioButtonStock);
            this.vGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(266, 192);
            this.vGroupBox1.TabIndex = 0;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Informations && Options";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vRadiovitrine
            // 
            this.vRadiovitrine.AutoSize = true;
            this.vRadiovitrine.BackColor = System.Drawing.SystemColors.Control;
            this.vRadiovitrine.Location = new System.Drawing.Point(10, 162);
            this.vRadiovitrine.Name = "vRadiovitrine";
            this.vRadiovitrine.Size = new System.Drawing.Size(98, 17);
            this.vRadiovitrine.TabIndex = 12;
            this.vRadiovitrine.Text = "Etiquette vitrine";
            this.vToolTip.SetToolTip(this.vRadiovitrine, "");
            this.vRadiovitrine.UseVisualStyleBackColor = true;
            // 
            // vLabel4
            // 
            this.vLabel4.AutoSize = true;
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel4.Location = new System.Drawing.Point(6, 18);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(128, 13);
            this.vLabel4.TabIndex = 11;
            this.vLabel4.Text = "Décalage des étiquettes :";
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // vNumericUpDownCol
            // 
            this.vNumericUpDownCol.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownCol.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownCol.Location = new System.Drawing.Point(123, 63);
            this.vNumericUpDownCol.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.vNumericUpDownCol.Name = "vNumericUpDownCol";
            this.vNumericUpDownCol.Size = new System.Drawing.Size(39, 21);
            this.vNumericUpDownCol.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vNumericUpDownCol, "");
            // 
            // vLabel3
            // 
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(7, 65);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(90, 13);
            this.vLabel3.TabIndex = 3;
            this.vLabel3.Text = "Sauter colonnes :";
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // vNumericUpDownLig
            // 
            this.vNumericUpDownLig.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownLig.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownLig.Location = new System.Drawing.Point(123, 36);
            this.vNumericUpDownLig.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.vNumericUpDownLig.Name = "vNumericUpDownLig";
            this.vNumericUpDownLig.Size = new System.Drawing.Size(39, 21);
            this.vNumericUpDownLig.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vNumericUpDownLig, "");
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(7, 40);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(74, 13);
            this.vLabel2.TabIndex = 1;
            this.vLabel2.Text = "Sauter lignes :";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vNumericUpDownQty
            // 
            this.vNumericUpDownQty.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownQty.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownQty.Location = new System.Drawing.Point(123, 138);
            this.vNumericUpDownQty.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.vNumericUpDownQty.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.vNumericUpDownQty.Name = "vNumericUpDownQty";
            this.vNumericUpDownQty.Size = new System.Drawing.Size(81, 21);
            this.vNumericUpDownQty.TabIndex = 8;
            this.vToolTip.SetToolTip(this.vNumericUpDownQty, "");
            this.vNumericUpDownQty.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(6, 95);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(212, 13);
            this.vLabel1.TabIndex = 5;
            this.vLabel1.Text = "Sélectionnez la quantité d'étiquette à sortir :";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vRadioButtonQty
            // 
            this.vRadioButtonQty.AutoSize = true;
            this.vRadioButtonQty.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioButtonQty.Location = new System.Drawing.Point(9, 139);
            this.vRadioButtonQty.Name = "vRadioButtonQty";
            this.vRadioButtonQty.Size = new System.Drawing.Size(108, 17);
            this.vRadioButtonQty.TabIndex = 7;
            this.vRadioButtonQty.Text = "Quantité précise :";
            this.vToolTip.SetToolTip(this.vRadioButtonQty, "");
            this.vRadioButtonQty.UseVisualStyleBackColor = true;
            this.vRadioButtonQty.CheckedChanged += new System.EventHandler(this.vRadioButtonQty_CheckedChanged);
            // 
            // vRadioButtonStock
            // 
            this.vRadioButtonStock.AutoSize = true;
            this.vRadioButtonStock.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioButtonStock.Checked = true;
            this.vRadioButtonStock.Location = new System.Drawing.Point(9, 116);
            this.vRadioButtonStock.Name = "vRadioButtonStock";
            this.vRadioButtonStock.Size = new System.Drawing.Size(170, 17);
            this.vRadioButtonStock.TabIndex = 6;
            this.vRadioButtonStock.TabStop = true;
            this.vRadioButtonStock.Text = "Autant que de pièces en stock";
            this.vToolTip.SetToolTip(this.vRadioButtonStock, "");
            this.vRadioButtonStock.UseVisualStyleBackColor = true;
            // 
            // avComboBoxEnumEtiSort
            // 
            this.avComboBoxEnumEtiSort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.avComboBoxEnumEtiSort.BackColor = System.Drawing.SystemColors.Control;
            this.avComboBoxEnumEtiSort.Location = new System.Drawing.Point(12, 313);
            this.avComboBoxEnumEtiSort.MinimumSize = new System.Drawing.Size(0, 104);
            this.avComboBoxEnumEtiSort.Name = "avComboBoxEnumEtiSort";
            this.avComboBoxEnumEtiSort.Order = ((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<object, bool>>)(resources.GetObject("avComboBoxEnumEtiSort.Order")));
            this.avComboBoxEnumEtiSort.RawValue = new object[0];
            this.avComboBoxEnumEtiSort.Size = new System.Drawing.Size(266, 207);
            this.avComboBoxEnumEtiSort.TabIndex = 2;
            this.avComboBoxEnumEtiSort.Title = "Tri des étiquettes";
            this.vToolTip.SetToolTip(this.avComboBoxEnumEtiSort, "");
            this.avComboBoxEnumEtiSort.Value = "";
            // 
            // vGroupBox2
            // 
            this.vGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox2.Controls.Add(this.label1);
            this.vGroupBox2.Controls.Add(this.filtersControl1);
            this.vGroupBox2.Location = new System.Drawing.Point(284, 12);
            this.vGroupBox2.Name = "vGroupBox2";
            this.vGroupBox2.Size = new System.Drawing.Size(546, 508);
            this.vGroupBox2.TabIndex = 3;
            this.vGroupBox2.TabStop = false;
            this.vGroupBox2.Text = "Filtres d'édition des étiquettes";
            this.vToolTip.SetToolTip(this.vGroupBox2, "");
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Location = new System.Drawing.Point(6, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(534, 32);
            this.label1.TabIndex = 1;
            this.label1.Text = resources.GetString("label1.Text");
            this.vToolTip.SetToolTip(this.label1, "");
            // 
            // filtersControl1
            // 
            this.filtersControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.filtersControl1.BackColor = System.Drawing.SystemColors.Control;
            this.filtersControl1.ExtractComponent = this.frontEndFilterComponent1;
            this.filtersControl1.Location = new System.Drawing.Point(6, 53);
            this.filtersControl1.MinimumSize = new System.Drawing.Size(507, 205);
            this.filtersControl1.Name = "filtersControl1";
            this.filtersControl1.Size = new System.Drawing.Size(534, 449);
            this.filtersControl1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.filtersControl1, "");
            // 
            // frontEndFilterComponent1
            // 
            this.frontEndFilterComponent1.IncludeQuarantineDatas = default(Filters.Extractor.Filters.QuarantineState);
            this.frontEndFilterComponent1.Name_OwnedFilter = "";
            this.frontEndFilterComponent1.No_OwnedFilter = "";
            this.frontEndFilterComponent1.XMLFilter = "";
            // 
            // vButtonTemplateOK
            // 
            this.vButtonTemplateOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateOK.ButtonTemplate = default(VegaControl.Templates.VButtonTemplateType);
            this.vButtonTemplateOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vButtonTemplateOK.Enabled = false;
            this.vButtonTemplateOK.IconSize = 32;
            this.vButtonTemplateOK.Image = null;
            this.vButtonTemplateOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateOK.ImageFromIconPack = "Ok";
            this.vButtonTemplateOK.Location = new System.Drawing.Point(674, 526);
            this.vButtonTemplateOK.MultiLineLabel = true;
            this.vButtonTemplateOK.Name = "vButtonTemplateOK";
            this.vButtonTemplateOK.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateOK.TabIndex = 4;
            this.vButtonTemplateOK.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vButtonTemplateOK, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplateOK.UseVisualStyleBackColor = true;
            this.vButtonTemplateOK.Click += new System.EventHandler(this.vButtonTemplateOK_Click);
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
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(755, 526);
            this.vButtonTemplateCancel.MultiLineLabel = true;
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateCancel.TabIndex = 5;
            this.vButtonTemplateCancel.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vGroupBox3
            // 
            this.vGroupBox3.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox3.Controls.Add(this.vComboBoxDemarque);
            this.vGroupBox3.Controls.Add(this.vLabel6);
            this.vGroupBox3.Controls.Add(this.vLabel5);
            this.vGroupBox3.Controls.Add(this.avRechFilePlanSolde);
            this.vGroupBox3.Location = new System.Drawing.Point(12, 210);
            this.vGroupBox3.Name = "vGroupBox3";
            this.vGroupBox3.Size = new System.Drawing.Size(266, 106);
            this.vGroupBox3.TabIndex = 1;
            this.vGroupBox3.TabStop = false;
            this.vGroupBox3.Text = "Choix du plan de solde/promotion à éditer";
            this.vToolTip.SetToolTip(this.vGroupBox3, "");
            // 
            // vComboBoxDemarque
            // 
            this.vComboBoxDemarque.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.vComboBoxDemarque.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.vComboBoxDemarque.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.vComboBoxDemarque.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vComboBoxDemarque.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vComboBoxDemarque.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vComboBoxDemarque.FormattingEnabled = true;
            this.vComboBoxDemarque.Location = new System.Drawing.Point(9, 76);
            this.vComboBoxDemarque.Name = "vComboBoxDemarque";
            this.vComboBoxDemarque.Size = new System.Drawing.Size(251, 21);
            this.vComboBoxDemarque.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vComboBoxDemarque, "");
            // 
            // vLabel6
            // 
            this.vLabel6.AutoSize = true;
            this.vLabel6.Location = new System.Drawing.Point(7, 60);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(62, 13);
            this.vLabel6.TabIndex = 7;
            this.vLabel6.Text = "Démarque :";
            this.vToolTip.SetToolTip(this.vLabel6, "");
            // 
            // vLabel5
            // 
            this.vLabel5.AutoSize = true;
            this.vLabel5.Location = new System.Drawing.Point(7, 18);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(34, 13);
            this.vLabel5.TabIndex = 6;
            this.vLabel5.Text = "Plan :";
            this.vToolTip.SetToolTip(this.vLabel5, "");
            // 
            // avRechFilePlanSolde
            // 
            this.avRechFilePlanSolde.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFilePlanSolde.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFilePlanSolde.IgnoreRef = "";
            this.avRechFilePlanSolde.Location = new System.Drawing.Point(9, 34);
            this.avRechFilePlanSolde.Name = "avRechFilePlanSolde";
            this.avRechFilePlanSolde.Size = new System.Drawing.Size(251, 21);
            this.avRechFilePlanSolde.TabIndex = 6;
            this.avRechFilePlanSolde.TableToUse = AvTextBox.AvRechFile.table.soldeentete;
            this.vToolTip.SetToolTip(this.avRechFilePlanSolde, "");
            this.avRechFilePlanSolde.DataValidated += new System.EventHandler(this.avRechFilePlanSolde_AvValidated);
            // 
            // EtiquettesSolde
            // 
            this.AcceptButton = this.vButtonTemplateOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateCancel;
            this.ClientSize = new System.Drawing.Size(842, 561);
            this.Controls.Add(this.vGroupBox3);
            this.Controls.Add(this.avComboBoxEnumEtiSort);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vButtonTemplateOK);
            this.Controls.Add(this.vGroupBox2);
            this.Controls.Add(this.vGroupBox1);
            this.MinimumSize = new System.Drawing.Size(611, 600);
            this.Name = "EtiquettesSolde";
            this.Text = "Edition des étiquettes de soldes";
            this.vToolTip.SetToolTip(this, "");
            this.Shown += new System.EventHandler(this.EtiquettesSolde_Shown);
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.vGroupBox2.ResumeLayout(false);
            this.vGroupBox3.ResumeLayout(false);
            this.vGroupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
