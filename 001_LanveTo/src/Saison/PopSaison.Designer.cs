namespace LanveTo.Saison
{
    partial class PopSaison
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private BrowseRechercheRapide browseRechercheRapide1;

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
            this.browseRechercheRapide1 = new LanveTo.Saison.BrowseRechercheRapide();
            this.SuspendLayout();
            // 
            // browseRechercheRapide1
            // 
            this.browseRechercheRapide1.ActiveLecture = false;
            this.browseRechercheRapide1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseRechercheRapide1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseRechercheRapide1.BClone = null;
            this.browseRechercheRapide1.BCreer = null;
            this.browseRechercheRapide1.BModifier = null;
            this.browseRechercheRapide1.BSelect = null;
            this.browseRechercheRapide1.BSupprimer = null;
            this.browseRechercheRapide1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseRechercheRapide1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseRechercheRapide1.ColorGrille = System.Drawing.Color.LightGray;
            this.browseRechercheRapide1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.browseRechercheRapide1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseRechercheRapide1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.browseRechercheRapide1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseRechercheRapide1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseRechercheRapide1.FenetrePop = false;
            this.browseRechercheRapide1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseRechercheRapide1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseRechercheRapide1.Location = new System.Drawing.Point(0, 0);
            this.browseRechercheRapide1.Metro = false;
            this.browseRechercheRapide1.Name = "browseRechercheRapide1";
            this.browseRechercheRapide1.SelectNiveauTree = 0;
            this.browseRechercheRapide1.Size = new System.Drawing.Size(232, 162);
            this.browseRechercheRapide1.TabIndex = 0;
            this.browseRechercheRapide1.TailleHeader = 20;
            this.browseRechercheRapide1.Tailleligne = 18;
            this.browseRechercheRapide1.TailleSupHeader = 20;
            this.browseRechercheRapide1.Text = "browseRechercheRapide1";
            this.vToolTip.SetToolTip(this.browseRechercheRapide1, "");
            this.browseRechercheRapide1.TreeColumn = null;
            this.browseRechercheRapide1.TypeFormSaisie = "";
            this.browseRechercheRapide1.Click += new System.EventHandler(this.browseRechercheRapide1_Click);
            // 
            // PopSaison
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(232, 162);
            this.ControlBox = false;
            this.Controls.Add(this.browseRechercheRapide1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PopSaison";
            this.Opacity = 0.9;
            this.SauvePos = false;
            this.Text = "";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        #endregion
    }
}
