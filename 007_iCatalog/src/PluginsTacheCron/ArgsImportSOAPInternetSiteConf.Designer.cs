namespace iCatalog.PluginsTacheCron
{
    partial class ArgsImportSOAPInternetSiteConf
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CronDesigner.LocalControls.SOAPImportConfigurator importConfig;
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
            this.importConfig = new CronDesigner.LocalControls.SOAPImportConfigurator();
            this.SuspendLayout();
            // 
            // importConfig
            // 
            this.importConfig.BackColor = System.Drawing.SystemColors.Control;
            this.importConfig.Location = new System.Drawing.Point(0, 0);
            this.importConfig.Name = "importConfig";
            this.importConfig.Size = new System.Drawing.Size(396, 330);
            this.importConfig.TabIndex = 0;
            // 
            // ArgsImportSOAPInternetSiteConf
            // 
            this.Controls.Add(this.importConfig);
            this.Name = "ArgsImportSOAPInternetSiteConf";
            this.Size = new System.Drawing.Size(589, 362);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
