namespace SqlPhotosCollection
{
    partial class PhotoZoomForm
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
            this.vPictureBox1 = new VegaControl.VPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // vPictureBox1
            // 
            this.vPictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vPictureBox1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.vPictureBox1.ImageFromIconPack = null;
            this.vPictureBox1.Location = new System.Drawing.Point(1, 1);
            this.vPictureBox1.Name = "vPictureBox1";
            this.vPictureBox1.Size = new System.Drawing.Size(238, 238);
            this.vPictureBox1.TabIndex = 0;
            this.vPictureBox1.TabStop = false;
            this.vPictureBox1.Click += new System.EventHandler(this.vPictureBox1_Click);
            // 
            // PhotoZoomForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 240);
            this.Controls.Add(this.vPictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PhotoZoomForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PhotoZoomForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.PhotoZoomForm_Load);
            this.Click += new System.EventHandler(this.PhotoZoomForm_Click);
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private VegaControl.VPictureBox vPictureBox1;
    }
}
