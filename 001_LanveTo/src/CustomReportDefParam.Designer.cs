namespace LanveTo
{
    partial class CustomReportDefParam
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.vButtonImport = new VegaControl.VButton();
            this.vButtonReset = new VegaControl.VButton();
            this.SuspendLayout();
            // 
            // vButtonImport
            // 
            this.vButtonImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vButtonImport.IconSize = 32;
            this.vButtonImport.ImageFromIconPack = null;
            this.vButtonImport.Location = new System.Drawing.Point(0, 0);
            this.vButtonImport.MultiLineLabel = false;
            this.vButtonImport.Name = "vButtonImport";
            this.vButtonImport.Size = new System.Drawing.Size(175, 24);
            this.vButtonImport.TabIndex = 0;
            this.vButtonImport.Text = "-";
            this.vButtonImport.UseVisualStyleBackColor = true;
            this.vButtonImport.Click += new System.EventHandler(this.vButtonImport_Click);
            // 
            // vButtonReset
            // 
            this.vButtonReset.Dock = System.Windows.Forms.DockStyle.Right;
            this.vButtonReset.IconSize = 32;
            this.vButtonReset.ImageFromIconPack = "empty_trash16";
            this.vButtonReset.Location = new System.Drawing.Point(175, 0);
            this.vButtonReset.MultiLineLabel = true;
            this.vButtonReset.Name = "vButtonReset";
            this.vButtonReset.Size = new System.Drawing.Size(40, 24);
            this.vButtonReset.TabIndex = 1;
            this.vButtonReset.Text = "-";
            this.vButtonReset.UseVisualStyleBackColor = true;
            this.vButtonReset.Click += new System.EventHandler(this.vButtonReset_Click);
            // 
            // CustomReportDefParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vButtonImport);
            this.Controls.Add(this.vButtonReset);
            this.Name = "CustomReportDefParam";
            this.Size = new System.Drawing.Size(215, 24);
            this.ResumeLayout(false);

        }

        #endregion

        private VegaControl.VButton vButtonImport;
        private VegaControl.VButton vButtonReset;
    }
}
