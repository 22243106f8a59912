namespace Historique
{
    partial class HistoGeneraux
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
            this.components = new System.ComponentModel.Container();
            this.vButtonTemplateEdit = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.vGroupBox2 = new VegaControl.VGroupBox();
            this.filtersControl1 = new ExtractionWindow.FiltersControl();
            this.frontEndFilterComponent1 = new ExtractionWindow.FrontEndFilterComponent(this.components);
            this.avComboBoxEnumRef = new VegaControl.AvComboBoxEnum();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vDateTimePicker1 = new VegaControl.VDateTimePicker();
            this.vNumericUpDownNbMonth = new VegaControl.VNumericUpDown();
            this.vLabel4 = new VegaControl.VLabel();
            this.vLabel3 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vLabel1 = new VegaControl.VLabel();
            this.vGroupBox2.SuspendLayout();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vButtonTemplateEdit
            // 
            this.vButtonTemplateEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateEdit.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Editer;
            this.vButtonTemplateEdit.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vButtonTemplateEdit.IconSize = 32;
            this.vButtonTemplateEdit.Image = null;
            this.vButtonTemplateEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateEdit.ImageFromIconPack = "imprimer";
            this.vButtonTemplateEdit.Location = new System.Drawing.Point(528, 378);
            this.vButtonTemplateEdit.MultiLineLabel = true;
            this.vButtonTemplateEdit.Name = "vButtonTemplateEdit";
            this.vButtonTemplateEdit.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateEdit.TabIndex = 0;
            this.vButtonTemplateEdit.Text = "&Editer";
            this.vToolTip.SetToolTip(this.vButtonTemplateEdit, "Valide les modifications et prépare l'impression des informations");
            this.vButtonTemplateEdit.UseVisualStyleBackColor = true;
            this.vButtonTemplateEdit.Click += new System.EventHandler(this.vButtonTemplateEdit_Click);
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Fermer;
            this.vButtonTemplateCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonTemplateCancel.IconSize = 32;
            this.vButtonTemplateCancel.Image = null;
            this.vButtonTemplateCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateCancel.ImageFromIconPack = "Fermer";
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(609, 378);
            this.vButtonTemplateCancel.MultiLineLabel = true;
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateCancel.TabIndex = 1;
            this.vButtonTemplateCancel.Text = "&Fermer";
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Ferme la fenêtre");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vGroupBox2
            // 
            this.vGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox2.Controls.Add(this.filtersControl1);
            this.vGroupBox2.Location = new System.Drawing.Point(12, 97);
            this.vGroupBox2.Name = "vGroupBox2";
            this.vGroupBox2.Size = new System.Drawing.Size(672, 275);
            this.vGroupBox2.TabIndex = 1;
            this.vGroupBox2.TabStop = false;
            this.vGroupBox2.Text = "Filtrage des données à éditer";
            this.vToolTip.SetToolTip(this.vGroupBox2, "");
            // 
            // filtersControl1
            // 
            this.filtersControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filtersControl1.BackColor = System.Drawing.SystemColors.Control;
            this.filtersControl1.ExtractComponent = this.frontEndFilterComponent1;
            this.filtersControl1.Location = new System.Drawing.Point(6, 19);
            this.filtersControl1.MinimumSize = new System.Drawing.Size(507, 205);
            this.filtersControl1.Name = "filtersControl1";
            this.filtersControl1.Size = new System.Drawing.Size(660, 250);
            this.filtersControl1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.filtersControl1, "");
            // 
            // frontEndFilterComponent1
            // 
            this.frontEndFilterComponent1.IncludeQuarantineDatas = global::Filters.Extractor.Filters.QuarantineState.None;
            this.frontEndFilterComponent1.Name_OwnedFilter = "";
            this.frontEndFilterComponent1.No_OwnedFilter = "";
            this.frontEndFilterComponent1.XMLFilter = "";
            // 
            // avComboBoxEnumRef
            // 
            this.avComboBoxEnumRef.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxEnumRef.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxEnumRef.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxEnumRef.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxEnumRef.DropDownWidth = 144;
            this.avComboBoxEnumRef.Enumeration = "EditionsSpec.Historiques.HistoriqueParChoix";
            this.avComboBoxEnumRef.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumRef.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumRef.FormattingEnabled = true;
            this.avComboBoxEnumRef.Location = new System.Drawing.Point(19, 45);
            this.avComboBoxEnumRef.Name = "avComboBoxEnumRef";
            this.avComboBoxEnumRef.Size = new System.Drawing.Size(194, 21);
            this.avComboBoxEnumRef.TabIndex = 1;
            this.vToolTip.SetToolTip(this.avComboBoxEnumRef, "");
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vDateTimePicker1);
            this.vGroupBox1.Controls.Add(this.vNumericUpDownNbMonth);
            this.vGroupBox1.Controls.Add(this.vLabel4);
            this.vGroupBox1.Controls.Add(this.vLabel3);
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Controls.Add(this.vLabel1);
            this.vGroupBox1.Controls.Add(this.avComboBoxEnumRef);
            this.vGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(672, 79);
            this.vGroupBox1.TabIndex = 0;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Options de l'historique à générer";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vDateTimePicker1
            // 
            this.vDateTimePicker1.Location = new System.Drawing.Point(380, 44);
            this.vDateTimePicker1.Name = "vDateTimePicker1";
            this.vDateTimePicker1.Size = new System.Drawing.Size(200, 20);
            this.vDateTimePicker1.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vDateTimePicker1, "");
            // 
            // vNumericUpDownNbMonth
            // 
            this.vNumericUpDownNbMonth.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownNbMonth.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownNbMonth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.vNumericUpDownNbMonth.Location = new System.Drawing.Point(244, 45);
            this.vNumericUpDownNbMonth.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.vNumericUpDownNbMonth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.vNumericUpDownNbMonth.Name = "vNumericUpDownNbMonth";
            this.vNumericUpDownNbMonth.SelectionLength = 0;
            this.vNumericUpDownNbMonth.SelectionStart = 0;
            this.vNumericUpDownNbMonth.Size = new System.Drawing.Size(67, 21);
            this.vNumericUpDownNbMonth.TabIndex = 3;
            this.vNumericUpDownNbMonth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.vToolTip.SetToolTip(this.vNumericUpDownNbMonth, "");
            this.vNumericUpDownNbMonth.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.vNumericUpDownNbMonth.ValueDouble = 12D;
            this.vNumericUpDownNbMonth.ValueInt = 12;
            // 
            // vLabel4
            // 
            this.vLabel4.AutoSize = true;
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(377, 27);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(189, 13);
            this.vLabel4.TabIndex = 5;
            this.vLabel4.Text = "Pour une date de référence située au :";
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // vLabel3
            // 
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(317, 48);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(31, 13);
            this.vLabel3.TabIndex = 4;
            this.vLabel3.Text = "mois.";
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(241, 27);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(97, 13);
            this.vLabel2.TabIndex = 2;
            this.vLabel2.Text = "Sortir le détail pour ";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(16, 27);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(98, 13);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Type de l'historique";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // HistoGeneraux
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(696, 413);
            this.Controls.Add(this.vGroupBox1);
            this.Controls.Add(this.vGroupBox2);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vButtonTemplateEdit);
            this.MinimumSize = new System.Drawing.Size(704, 447);
            this.Name = "HistoGeneraux";
            this.Text = "Historiques généraux";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBox2.ResumeLayout(false);
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private VegaControl.Templates.VButtonTemplate vButtonTemplateEdit;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
        private VegaControl.VGroupBox vGroupBox2;
        private ExtractionWindow.FiltersControl filtersControl1;
        private ExtractionWindow.FrontEndFilterComponent frontEndFilterComponent1;
        private VegaControl.AvComboBoxEnum avComboBoxEnumRef;
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VDateTimePicker vDateTimePicker1;
        private VegaControl.VNumericUpDown vNumericUpDownNbMonth;
    }
}
