namespace Parametrage.Controls
{
    partial class ControlParamPort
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
            this.vParam = new VegaControl.VLabel();
            this.vButton1 = new VegaControl.VButton();
            this.avComboBoxEnum1 = new VegaControl.AvComboBoxEnum();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vButtonTest = new VegaControl.VButton();
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vParam
            // 
            this.vParam.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vParam.AutoEllipsis = true;
            this.vParam.BackColor = System.Drawing.SystemColors.Control;
            this.vParam.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vParam.Location = new System.Drawing.Point(249, 18);
            this.vParam.Name = "vParam";
            this.vParam.Size = new System.Drawing.Size(304, 20);
            this.vParam.TabIndex = 2;
            this.vParam.Text = "...";
            this.vParam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vParam, "");
            // 
            // vButton1
            // 
            this.vButton1.IconSize = 32;
            this.vButton1.ImageFromIconPack = null;
            this.vButton1.Location = new System.Drawing.Point(176, 18);
            this.vButton1.MultiLineLabel = true;
            this.vButton1.Name = "vButton1";
            this.vButton1.Size = new System.Drawing.Size(21, 21);
            this.vButton1.TabIndex = 3;
            this.vButton1.Text = "?";
            this.vTooltip1.SetToolTip(this.vButton1, "");
            this.vButton1.UseVisualStyleBackColor = true;
            this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
            // 
            // avComboBoxEnum1
            // 
            this.avComboBoxEnum1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxEnum1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxEnum1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxEnum1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxEnum1.DropDownWidth = 174;
            this.avComboBoxEnum1.Enumeration = "Port.TypeDePort,Port";
            this.avComboBoxEnum1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnum1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnum1.FormattingEnabled = true;
            this.avComboBoxEnum1.Location = new System.Drawing.Point(6, 18);
            this.avComboBoxEnum1.Name = "avComboBoxEnum1";
            this.avComboBoxEnum1.Size = new System.Drawing.Size(164, 21);
            this.avComboBoxEnum1.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.avComboBoxEnum1, "");
            this.avComboBoxEnum1.SelectedIndexChanged += new System.EventHandler(this.avComboBoxEnum1_SelectedIndexChanged);
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vButtonTest);
            this.vGroupBox1.Controls.Add(this.vButton1);
            this.vGroupBox1.Controls.Add(this.avComboBoxEnum1);
            this.vGroupBox1.Controls.Add(this.vParam);
            this.vGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(559, 44);
            this.vGroupBox1.TabIndex = 5;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = ".";
            this.vTooltip1.SetToolTip(this.vGroupBox1, "");
            // 
            // vButtonTest
            // 
            this.vButtonTest.IconSize = 32;
            this.vButtonTest.ImageFromIconPack = null;
            this.vButtonTest.Location = new System.Drawing.Point(198, 18);
            this.vButtonTest.MultiLineLabel = true;
            this.vButtonTest.Name = "vButtonTest";
            this.vButtonTest.Size = new System.Drawing.Size(45, 21);
            this.vButtonTest.TabIndex = 4;
            this.vButtonTest.Text = "Tester";
            this.vTooltip1.SetToolTip(this.vButtonTest, "");
            this.vButtonTest.UseVisualStyleBackColor = true;
            this.vButtonTest.Click += new System.EventHandler(this.vButtonTest_Click);
            // 
            // ControlParamPort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vGroupBox1);
            this.Name = "ControlParamPort";
            this.Size = new System.Drawing.Size(559, 44);
            this.vTooltip1.SetToolTip(this, "");
            this.vGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private VegaControl.AvComboBoxEnum avComboBoxEnum1;
        private VegaControl.VLabel vParam;
        private VegaControl.VButton vButton1;
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.VTooltip vTooltip1;
        private VegaControl.VButton vButtonTest;
    }
}
