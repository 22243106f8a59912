namespace FicheStock
{
    partial class Corbeille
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

        #region Code généré par le Concepteur Windows Form

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.VFermer = new VegaControl.Templates.VButtonTemplate();
            this.vRestaure = new VegaControl.Templates.VButtonTemplate();
            this.corbeilleControl1 = new FicheStock.CorbeilleControl();
            this.SuspendLayout();
            // 
            // VFermer
            // 
            this.VFermer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Fermer;
            this.VFermer.Location = new System.Drawing.Point(566, 392);
            this.VFermer.Name = "VFermer";
            this.VFermer.TabIndex = 1;
            this.vToolTip.SetToolTip(this.VFermer, "Ferme la fenêtre");
            this.VFermer.UseVisualStyleBackColor = true;
            this.VFermer.Click += new System.EventHandler(this.VFermer_Click);
            // 
            // vRestaure
            // 
            this.vRestaure.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Restaurer;
            this.vRestaure.Location = new System.Drawing.Point(12, 392);
            this.vRestaure.Name = "vRestaure";
            this.vRestaure.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vRestaure, "");
            this.vRestaure.UseVisualStyleBackColor = true;
            this.vRestaure.Click += new System.EventHandler(this.vRestaure_Click);
            // 
            // corbeilleControl1
            // 
            this.corbeilleControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.corbeilleControl1.BackColor = System.Drawing.SystemColors.Control;
            this.corbeilleControl1.ImgDefaultDossier = "EditionDossier48";
            this.corbeilleControl1.Location = new System.Drawing.Point(12, 12);
            this.corbeilleControl1.MultiSelect = true;
            this.corbeilleControl1.Name = "corbeilleControl1";
            this.corbeilleControl1.SelectedItem = null;
            this.corbeilleControl1.Size = new System.Drawing.Size(629, 374);
            this.corbeilleControl1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.corbeilleControl1, "");
            // 
            // Corbeille
            // 
            this.AcceptButton = this.vRestaure;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.VFermer;
            this.ClientSize = new System.Drawing.Size(653, 427);
            this.Controls.Add(this.vRestaure);
            this.Controls.Add(this.VFermer);
            this.Controls.Add(this.corbeilleControl1);
            this.Name = "Corbeille";
            this.Text = "Corbeille";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        #endregion

        private CorbeilleControl corbeilleControl1;
        private VegaControl.Templates.VButtonTemplate VFermer;
        private VegaControl.Templates.VButtonTemplate vRestaure;
    }
}
