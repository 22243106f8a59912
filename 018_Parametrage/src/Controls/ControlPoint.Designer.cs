namespace Parametrage.Controls
{
    partial class ControlPoint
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
            this.vNumericUpDown1 = new VegaControl.VNumericUpDown();
            this.vNumericUpDown2 = new VegaControl.VNumericUpDown();
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vLabel3 = new VegaControl.VLabel();
            this.SuspendLayout();
            // 
            // vNumericUpDown1
            // 
            this.vNumericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vNumericUpDown1.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDown1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDown1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.vNumericUpDown1.Location = new System.Drawing.Point(236, 0);
            this.vNumericUpDown1.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.vNumericUpDown1.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.vNumericUpDown1.Name = "vNumericUpDown1";
            this.vNumericUpDown1.SelectionLength = 0;
            this.vNumericUpDown1.SelectionStart = 0;
            this.vNumericUpDown1.Size = new System.Drawing.Size(60, 20);
            this.vNumericUpDown1.TabIndex = 2;
            this.vNumericUpDown1.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.vNumericUpDown1.ValueDouble = 0D;
            this.vNumericUpDown1.ValueInt = 0;
            this.vNumericUpDown1.DataChanged += new System.EventHandler(this.vNumericUpDown1_DataChanged);
            // 
            // vNumericUpDown2
            // 
            this.vNumericUpDown2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vNumericUpDown2.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDown2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDown2.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.vNumericUpDown2.Location = new System.Drawing.Point(329, 0);
            this.vNumericUpDown2.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.vNumericUpDown2.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.vNumericUpDown2.Name = "vNumericUpDown2";
            this.vNumericUpDown2.SelectionLength = 0;
            this.vNumericUpDown2.SelectionStart = 0;
            this.vNumericUpDown2.Size = new System.Drawing.Size(60, 20);
            this.vNumericUpDown2.TabIndex = 4;
            this.vNumericUpDown2.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.vNumericUpDown2.ValueDouble = 0D;
            this.vNumericUpDown2.ValueInt = 0;
            this.vNumericUpDown2.DataChanged += new System.EventHandler(this.vNumericUpDown2_DataChanged);
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(0, 0);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(203, 20);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel2
            // 
            this.vLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(209, 0);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(21, 20);
            this.vLabel2.TabIndex = 1;
            this.vLabel2.Text = "X :";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel3
            // 
            this.vLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(302, 0);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(21, 20);
            this.vLabel3.TabIndex = 3;
            this.vLabel3.Text = "Y :";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ControlPoint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vLabel3);
            this.Controls.Add(this.vLabel2);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.vNumericUpDown2);
            this.Controls.Add(this.vNumericUpDown1);
            this.Name = "ControlPoint";
            this.Size = new System.Drawing.Size(389, 20);
            this.ResumeLayout(false);
        }

        private VegaControl.VNumericUpDown vNumericUpDown1;
        private VegaControl.VNumericUpDown vNumericUpDown2;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VLabel vLabel3;
    }
}
