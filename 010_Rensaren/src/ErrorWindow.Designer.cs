namespace Rensaren
{
    partial class ErrorWindow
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
            this.vButtonTemplate1 = new VegaControl.Templates.VButtonTemplate();
            this.vPictureBoxErr = new VegaControl.VPictureBox();
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vPanel1 = new VegaControl.VPanel();
            this.vSeparator1 = new VegaControl.VSeparator();
            this.vSeparator2 = new VegaControl.VSeparator();
            this.vButton1 = new VegaControl.VButton();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.vLabel3 = new VegaControl.VLabel();
            this.vTabPage2 = new VegaControl.VTabPage();
            this.vLabel4 = new VegaControl.VLabel();
            this.vTabPage3 = new VegaControl.VTabPage();
            this.bListView1 = new Listes.BListView();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.bColumnHeader2 = new Listes.BColumnHeader();
            this.bColumnHeader3 = new Listes.BColumnHeader();
            this.bColumnHeader4 = new Listes.BColumnHeader();
            this.vTabPage4 = new VegaControl.VTabPage();
            this.vTextBox1 = new VegaControl.VTextBox();
            this.vButtonCopy = new VegaControl.VButton();
            this.vPanelWaiter1 = new DesignProgress.VPanelWaiter();
            this.vContextMenu1 = new VegaControl.VContextMenu();
            this.vMenuItemErrCopy = new VegaControl.VMenuItem();
            this.vMenuItemErrSend = new VegaControl.VMenuItem();
            this.vMenuItemScreenCopy = new VegaControl.VMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBoxErr)).BeginInit();
            this.vPanel1.SuspendLayout();
            this.vTabControl1.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.vTabPage2.SuspendLayout();
            this.vTabPage3.SuspendLayout();
            this.vTabPage4.SuspendLayout();
            this.SuspendLayout();
            // vButtonTemplate1
            this.vButtonTemplate1.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.OK;
            this.vButtonTemplate1.Location = new System.Drawing.Point(440, 282);
            this.vButtonTemplate1.Name = "vButtonTemplate1";
            this.vButtonTemplate1.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vButtonTemplate1, "Ferme la fenêtre");
            this.vButtonTemplate1.UseVisualStyleBackColor = true;
            this.vButtonTemplate1.Click += new System.EventHandler(this.vButtonTemplate1_Click);
            // vPictureBoxErr
            this.vPictureBoxErr.BackColor = System.Drawing.SystemColors.Control;
            this.vPictureBoxErr.ImageFromIconPack = "IconError48";
            this.vPictureBoxErr.Location = new System.Drawing.Point(4, 4);
            this.vPictureBoxErr.Name = "vPictureBoxErr";
            this.vPictureBoxErr.Size = new System.Drawing.Size(68, 67);
            this.vPictureBoxErr.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.vPictureBoxErr.TabIndex = 2;
            this.vPictureBoxErr.TabStop = false;
            this.vToolTip.SetToolTip(this.vPictureBoxErr, "");
            // vLabel1
            this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ColorFix = true;
            this.vLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.vLabel1.Location = new System.Drawing.Point(16, 287);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(219, 17);
            this.vLabel1.TabIndex = 4;
            this.vLabel1.Text = "vLabel1";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // vLabel2
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(3, 3);
            this.vLabel2.MaximumSize = new System.Drawing.Size(336, 0);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(45, 13);
            this.vLabel2.TabIndex = 0;
            this.vLabel2.Text = "vLabel2";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // vPanel1
            this.vPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vPanel1.AutoScroll = true;
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Controls.Add(this.vLabel2);
            this.vPanel1.Location = new System.Drawing.Point(71, 6);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(440, 81);
            this.vPanel1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            this.vPanel1.Resize += new System.EventHandler(this.vPanel1_Resize);
            // vSeparator1
            this.vSeparator1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.Location = new System.Drawing.Point(12, 272);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(503, 8);
            this.vSeparator1.TabIndex = 3;
            this.vSeparator1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // vSeparator2
            this.vSeparator2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator2.Location = new System.Drawing.Point(12, 91);
            this.vSeparator2.Name = "vSeparator2";
            this.vSeparator2.Size = new System.Drawing.Size(503, 8);
            this.vSeparator2.TabIndex = 1;
            this.vSeparator2.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator2, "");
            // vButton1
            this.vButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButton1.IconSize = 32;
            this.vButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButton1.ImageFromIconPack = "downmenu";
            this.vButton1.Location = new System.Drawing.Point(359, 282);
            this.vButton1.MultiLineLabel = true;
            this.vButton1.Name = "vButton1";
            this.vButton1.Size = new System.Drawing.Size(75, 23);
            this.vButton1.TabIndex = 5;
            this.vButton1.Text = "&Détails";
            this.vToolTip.SetToolTip(this.vButton1, "");
            this.vButton1.UseVisualStyleBackColor = true;
            this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
            // vTabControl1
            this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControl1.Controls.Add(this.vTabPage1);
            this.vTabControl1.Controls.Add(this.vTabPage2);
            this.vTabControl1.Controls.Add(this.vTabPage3);
            this.vTabControl1.Controls.Add(this.vTabPage4);
            this.vTabControl1.Location = new System.Drawing.Point(12, 100);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(503, 171);
            this.vTabControl1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            // vTabPage1
            this.vTabPage1.AutoScroll = true;
            this.vTabPage1.Controls.Add(this.vLabel3);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(495, 145);
            this.vTabPage1.TabIndex = 2;
            this.vTabPage1.Text = "Causes connues";
            this.vToolTip.SetToolTip(this.vTabPage1, "");
            // vLabel3
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(8, 8);
            this.vLabel3.MaximumSize = new System.Drawing.Size(360, 0);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(35, 13);
            this.vLabel3.TabIndex = 0;
            this.vLabel3.Text = "label1";
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // vTabPage2
            this.vTabPage2.AutoScroll = true;
            this.vTabPage2.Controls.Add(this.vLabel4);
            this.vTabPage2.Location = new System.Drawing.Point(4, 22);
            this.vTabPage2.Name = "vTabPage2";
            this.vTabPage2.Size = new System.Drawing.Size(495, 145);
            this.vTabPage2.TabIndex = 3;
            this.vTabPage2.Text = "Réparer";
            this.vToolTip.SetToolTip(this.vTabPage2, "");
            // vLabel4
            this.vLabel4.AutoSize = true;
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(8, 8);
            this.vLabel4.MaximumSize = new System.Drawing.Size(360, 0);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(35, 13);
            this.vLabel4.TabIndex = 0;
            this.vLabel4.Text = "label2";
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // vTabPage3
            this.vTabPage3.Controls.Add(this.bListView1);
            this.vTabPage3.Location = new System.Drawing.Point(4, 22);
            this.vTabPage3.Name = "vTabPage3";
            this.vTabPage3.Size = new System.Drawing.Size(495, 145);
            this.vTabPage3.TabIndex = 4;
            this.vTabPage3.Text = "Tracé de l\'erreur";
            this.vToolTip.SetToolTip(this.vTabPage3, "");
            // bListView1
            this.bListView1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.bListView1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.bListView1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.bListView1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.bListView1.ColorGrille = System.Drawing.Color.LightGray;
            this.bListView1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.bListView1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.bListView1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.bListView1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.bListView1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1,
            this.bColumnHeader2,
            this.bColumnHeader3,
            this.bColumnHeader4});
            this.bListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bListView1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.bListView1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.bListView1.Location = new System.Drawing.Point(0, 0);
            this.bListView1.Metro = false;
            this.bListView1.Name = "bListView1";
            this.bListView1.Size = new System.Drawing.Size(495, 145);
            this.bListView1.TabIndex = 0;
            this.bListView1.TailleHeader = 20;
            this.bListView1.Tailleligne = 18;
            this.bListView1.TailleSupHeader = 20;
            this.bListView1.Text = "bListView1";
            this.vToolTip.SetToolTip(this.bListView1, "");
            this.bListView1.TreeColumn = null;
            // bColumnHeader1
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.bListView1;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "Erreur";
            this.bColumnHeader1.Width = 200;
            // bColumnHeader2
            this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this.bListView1;
            this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.Text = "Source";
            this.bColumnHeader2.Width = 100;
            // bColumnHeader3
            this.bColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader3.IconPackImg = null;
            this.bColumnHeader3.ListView = this.bListView1;
            this.bColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.Text = "Méthode";
            this.bColumnHeader3.Width = 0;
            // bColumnHeader4
            this.bColumnHeader4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader4.IconPackImg = null;
            this.bColumnHeader4.ListView = this.bListView1;
            this.bColumnHeader4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.Text = "Etat des appels";
            this.bColumnHeader4.Width = 100;
            // vTabPage4
            this.vTabPage4.AutoScroll = true;
            this.vTabPage4.Controls.Add(this.vTextBox1);
            this.vTabPage4.Location = new System.Drawing.Point(4, 22);
            this.vTabPage4.Name = "vTabPage4";
            this.vTabPage4.Size = new System.Drawing.Size(495, 145);
            this.vTabPage4.TabIndex = 5;
            this.vTabPage4.Text = "Détail de l\'erreur";
            this.vToolTip.SetToolTip(this.vTabPage4, "");
            // vTextBox1
            this.vTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTextBox1.ForceColor = false;
            this.vTextBox1.Location = new System.Drawing.Point(0, 0);
            this.vTextBox1.Multiline = true;
            this.vTextBox1.Name = "vTextBox1";
            this.vTextBox1.ReadOnly = true;
            this.vTextBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.vTextBox1.Size = new System.Drawing.Size(495, 145);
            this.vTextBox1.SupportTransparency = false;
            this.vTextBox1.TabIndex = 0;
            this.vTextBox1.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBox1, "");
            // vButtonCopy
            this.vButtonCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonCopy.IconSize = 32;
            this.vButtonCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonCopy.ImageFromIconPack = "sendto";
            this.vButtonCopy.Location = new System.Drawing.Point(272, 282);
            this.vButtonCopy.MultiLineLabel = true;
            this.vButtonCopy.Name = "vButtonCopy";
            this.vButtonCopy.Size = new System.Drawing.Size(81, 23);
            this.vButtonCopy.TabIndex = 7;
            this.vButtonCopy.Text = "&Action";
            this.vToolTip.SetToolTip(this.vButtonCopy, "Déclenche une action en relation avec l\'erreur");
            this.vButtonCopy.UseVisualStyleBackColor = true;
            this.vButtonCopy.Click += new System.EventHandler(this.vButtonCopy_Click);
            // vPanelWaiter1
            this.vPanelWaiter1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vPanelWaiter1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelWaiter1.Location = new System.Drawing.Point(241, 282);
            this.vPanelWaiter1.Name = "vPanelWaiter1";
            this.vPanelWaiter1.ShowProgress = false;
            this.vPanelWaiter1.Size = new System.Drawing.Size(25, 23);
            this.vPanelWaiter1.TabIndex = 8;
            this.vPanelWaiter1.Title = "";
            this.vToolTip.SetToolTip(this.vPanelWaiter1, "");
            // vContextMenu1
            this.vContextMenu1.ColorBar = System.Drawing.SystemColors.Highlight;
            this.vContextMenu1.IconMenu = null;
            this.vContextMenu1.MenuItems.AddRange(new VegaControl.VMenuItem[] {
            this.vMenuItemErrCopy,
            this.vMenuItemErrSend,
            this.vMenuItemScreenCopy});
            // vMenuItemErrCopy
            this.vMenuItemErrCopy.Image = null;
            this.vMenuItemErrCopy.ImageFromIconPack = null;
            this.vMenuItemErrCopy.Index = 0;
            this.vMenuItemErrCopy.OwnerDraw = true;
            this.vMenuItemErrCopy.Text = "Copier l\'erreur dans le presse-papier...";
            this.vMenuItemErrCopy.Click += new System.EventHandler(this.vMenuItemErrCopy_Click);
            // vMenuItemErrSend
            this.vMenuItemErrSend.Image = null;
            this.vMenuItemErrSend.ImageFromIconPack = null;
            this.vMenuItemErrSend.Index = 1;
            this.vMenuItemErrSend.OwnerDraw = true;
            this.vMenuItemErrSend.Text = "Envoyer l\'erreur à votre distributeur...";
            this.vMenuItemErrSend.Click += new System.EventHandler(this.vMenuItemErrSend_Click);
            // vMenuItemScreenCopy
            this.vMenuItemScreenCopy.Image = null;
            this.vMenuItemScreenCopy.ImageFromIconPack = null;
            this.vMenuItemScreenCopy.Index = 2;
            this.vMenuItemScreenCopy.OwnerDraw = true;
            this.vMenuItemScreenCopy.Text = "Prendre une copie d\'écran...";
            this.vMenuItemScreenCopy.Click += new System.EventHandler(this.vMenuItemScreenCopy_Click);
            // ErrorWindow
            this.AcceptButton = this.vButtonTemplate1;
            this.AuthorizePlugin = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplate1;
            this.ClientSize = new System.Drawing.Size(522, 313);
            this.Controls.Add(this.vPanelWaiter1);
            this.Controls.Add(this.vButtonCopy);
            this.Controls.Add(this.vTabControl1);
            this.Controls.Add(this.vButton1);
            this.Controls.Add(this.vSeparator2);
            this.Controls.Add(this.vSeparator1);
            this.Controls.Add(this.vPanel1);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.vPictureBoxErr);
            this.Controls.Add(this.vButtonTemplate1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 39);
            this.Name = "ErrorWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fenêtre d\'Erreur";
            this.vToolTip.SetToolTip(this, "");
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBoxErr)).EndInit();
            this.vPanel1.ResumeLayout(false);
            this.vPanel1.PerformLayout();
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.vTabPage1.PerformLayout();
            this.vTabPage2.ResumeLayout(false);
            this.vTabPage2.PerformLayout();
            this.vTabPage3.ResumeLayout(false);
            this.vTabPage4.ResumeLayout(false);
            this.vTabPage4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private VegaControl.Templates.VButtonTemplate vButtonTemplate1;
        private VegaControl.VPictureBox vPictureBoxErr;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VPanel vPanel1;
        private VegaControl.VSeparator vSeparator1;
        private VegaControl.VSeparator vSeparator2;
        private VegaControl.VButton vButton1;
        private VegaControl.VTabControl vTabControl1;
        private VegaControl.VTabPage vTabPage1;
        private VegaControl.VTabPage vTabPage2;
        private VegaControl.VTabPage vTabPage3;
        private VegaControl.VTabPage vTabPage4;
        private Listes.BListView bListView1;
        private Listes.BColumnHeader bColumnHeader1;
        private Listes.BColumnHeader bColumnHeader2;
        private Listes.BColumnHeader bColumnHeader3;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VLabel vLabel4;
        private Listes.BColumnHeader bColumnHeader4;
        private VegaControl.VTextBox vTextBox1;
        private VegaControl.VButton vButtonCopy;
        private DesignProgress.VPanelWaiter vPanelWaiter1;
        private VegaControl.VContextMenu vContextMenu1;
        private VegaControl.VMenuItem vMenuItemErrCopy;
        private VegaControl.VMenuItem vMenuItemErrSend;
        private VegaControl.VMenuItem vMenuItemScreenCopy;
    }
}
