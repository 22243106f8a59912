using System.Windows.Forms;
using VegaControl.Templates;

namespace iCatalog.ManageWebsites
{
    partial class RapportConversion
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.vListView1 = new Listes.BListView();
            this.vColumnHeader1 = new VegaControl.VColumnHeader();
            this.vColumnHeader2 = new VegaControl.VColumnHeader();
            this.vButtonTemplate1 = new VegaControl.Templates.VButtonTemplate();
            this.vLabel1 = new VegaControl.VLabel();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.bColumnHeader2 = new Listes.BColumnHeader();
            this.vButtonTemplate2 = new VegaControl.Templates.VButtonTemplate();
            this.vProgressBar1 = new VegaControl.VProgressBar();
            this.SuspendLayout();
            // 
            // vListView1
            // 
            this.vListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vListView1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.vListView1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.vListView1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.vListView1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.vListView1.ColorGrille = System.Drawing.Color.LightGray;
            this.vListView1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.vListView1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.vListView1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.vListView1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.vListView1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1,
            this.bColumnHeader2});
            this.vListView1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vListView1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vListView1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vListView1.GrillHorizontal = true;
            this.vListView1.Location = new System.Drawing.Point(12, 31);
            this.vListView1.Metro = false;
            this.vListView1.Name = "vListView1";
            this.vListView1.Size = new System.Drawing.Size(602, 232);
            this.vListView1.TabIndex = 0;
            this.vListView1.TailleHeader = 20;
            this.vListView1.Tailleligne = 18;
            this.vListView1.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.vListView1, "");
            this.vListView1.TreeColumn = null;
            // 
            // vColumnHeader1
            // 
            this.vColumnHeader1.Text = "URL";
            this.vColumnHeader1.Width = 300;
            // 
            // vColumnHeader2
            // 
            this.vColumnHeader2.Text = "Code";
            // 
            // vButtonTemplate1
            // 
            this.vButtonTemplate1.ButtonTemplate = VButtonTemplateType.OK;
            this.vButtonTemplate1.Location = new System.Drawing.Point(539, 274);
            this.vButtonTemplate1.Name = "vButtonTemplate1";
            this.vButtonTemplate1.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vButtonTemplate1, "Ferme la fenêtre");
            this.vButtonTemplate1.UseVisualStyleBackColor = true;
            this.vButtonTemplate1.Click += new System.EventHandler(this.vButtonTemplate1_Click);
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel1.Location = new System.Drawing.Point(12, 9);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(602, 19);
            this.vLabel1.TabIndex = 2;
            this.vLabel1.Text = "-";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.vListView1;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "URL";
            this.bColumnHeader1.Width = 500;
            // 
            // bColumnHeader2
            // 
            this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this.vListView1;
            this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.Text = "Statut";
            this.bColumnHeader2.Width = 60;
            // 
            // vButtonTemplate2
            // 
            this.vButtonTemplate2.ButtonTemplate = VButtonTemplateType.Cancel;
            this.vButtonTemplate2.Location = new System.Drawing.Point(458, 274);
            this.vButtonTemplate2.Name = "vButtonTemplate2";
            this.vButtonTemplate2.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vButtonTemplate2, "");
            this.vButtonTemplate2.UseVisualStyleBackColor = true;
            this.vButtonTemplate2.Click += new System.EventHandler(this.vButtonTemplate2_Click);
            // 
            // vProgressBar1
            // 
            this.vProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vProgressBar1.Location = new System.Drawing.Point(12, 281);
            this.vProgressBar1.Maximum = 100;
            this.vProgressBar1.Minimum = 0;
            this.vProgressBar1.Name = "vProgressBar1";
            this.vProgressBar1.Size = new System.Drawing.Size(440, 10);
            this.vProgressBar1.Step = 10;
            this.vProgressBar1.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vProgressBar1, "");
            this.vProgressBar1.Value = 0;
            // 
            // RapportConversion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 309);
            this.Controls.Add(this.vProgressBar1);
            this.Controls.Add(this.vButtonTemplate2);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.vButtonTemplate1);
            this.Controls.Add(this.vListView1);
            this.Name = "RapportConversion";
            this.Text = "Contrôle des redirections IPS > Prestashop";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }
        #endregion

        private Listes.BListView vListView1;
        private VegaControl.Templates.VButtonTemplate vButtonTemplate1;
        private VegaControl.VColumnHeader vColumnHeader1;
        private VegaControl.VColumnHeader vColumnHeader2;
        private VegaControl.VLabel vLabel1;
        private Listes.BColumnHeader bColumnHeader1;
        private Listes.BColumnHeader bColumnHeader2;
        private VegaControl.Templates.VButtonTemplate vButtonTemplate2;
        private VegaControl.VProgressBar vProgressBar1;
    }
}
