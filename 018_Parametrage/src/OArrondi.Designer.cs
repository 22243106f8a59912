namespace Parametrage
{
    partial class OArrondi
    {
        /// <summary> 
        /// Required designer variable.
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
            this.components = new System.ComponentModel.Container();
            this.fileSoldeEntete = new LienSGBDM.UIs.FileSchema(this.components);
            this.controlArrondi1 = new Parametrage.Controls.ControlArrondi();
            this.vChoixSolde = new VegaControl.Block.VChoixBouton();
            this.SuspendLayout();
            // 
            // fileSoldeEntete
            // 
            this.fileSoldeEntete.Table = "soldeentete";
            //
            // controlArrondi1
            // 
            this.controlArrondi1.BackColor = System.Drawing.SystemColors.Control;
            this.controlArrondi1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlArrondi1.Location = new System.Drawing.Point(0, 48);
            this.controlArrondi1.Name = "controlArrondi1";
            this.controlArrondi1.Size = new System.Drawing.Size(748, 433);
            this.controlArrondi1.TabIndex = 2;
            //
            // vChoixSolde
            //
            this.vChoixSolde.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixSolde.IconSize = 32;
            this.vChoixSolde.ImageFromIconPack = null;
            this.vChoixSolde.InfoFormation = "Paramétrer les calculs des arrondis pour les prochaines saisies";
            this.vChoixSolde.Location = new System.Drawing.Point(0, 0);
            this.vChoixSolde.MultiLineLabel = true;
            this.vChoixSolde.Name = "vChoixSolde";
            this.vChoixSolde.Size = new System.Drawing.Size(748, 48);
            this.vChoixSolde.TabIndex = 9;
            this.vChoixSolde.Text = "Arrondis ";
            this.vChoixSolde.TitreInfo = "Arrondis ";
            this.vChoixSolde.UseVisualStyleBackColor = true;
            //
            // OArondie
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlArrondi1);
            this.Controls.Add(this.vChoixSolde);
            this.Name = "OArondie";
            this.Size = new System.Drawing.Size(748, 481);
            this.ResumeLayout(false);
        }

        #endregion
        private LienSGBDM.UIs.FileSchema fileSoldeEntete;
        private Parametrage.Controls.ControlArrondi controlArrondi1;
        private VegaControl.Block.VChoixBouton vChoixSolde;
    }
}
