namespace iCatalog.PluginsTacheCron
{
    partial class ArgsPrestaShopSyncConf
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private VegaControl.VLabel vLabel1;
        private AvTextBox.AvRechFile avRechFileSiteInternet;
        private VegaControl.VCheckBox vCheckBoxExportStockAndPrices;
        private VegaControl.VCheckBox vCheckBoxExportCatalog;
        private VegaControl.VCheckBox vCheckBoxSyncClients;
        private VegaControl.VCheckBox vCheckBoxImportVentes;
        private VegaControl.VCheckBox vCheckBoxFull;
        private VegaControl.Templates.VExplainations vExplainations1;
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.VGroupBox vGroupBox2;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArgsPrestaShopSyncConf));
            this.vLabel1 = new VegaControl.VLabel();
            this.avRechFileSiteInternet = new AvTextBox.AvRechFile();
            this.vCheckBoxExportStockAndPrices = new VegaControl.VCheckBox();
            this.vCheckBoxExportCatalog = new VegaControl.VCheckBox();
            this.vCheckBoxSyncClients = new VegaControl.VCheckBox();
            this.vCheckBoxImportVentes = new VegaControl.VCheckBox();
            this.vCheckBoxFull = new VegaControl.VCheckBox();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vGroupBox2 = new VegaControl.VGroupBox();
            this.vGroupBox1.SuspendLayout();
            this.vGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel1.AutoSize = true;
            this.vLabel1.Location = new System.Drawing.Point(13, 10);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(203, 13);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Choisir le site PrestaShop a synchroniser :";
            // 
            // avRechFileSiteInternet
            // 
            this.avRechFileSiteInternet.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileSiteInternet.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileSiteInternet.IgnoreRef = "";
            this.avRechFileSiteInternet.Location = new System.Drawing.Point(16, 28);
            this.avRechFileSiteInternet.Name = "avRechFileSiteInternet";
            this.avRechFileSiteInternet.Size = new System.Drawing.Size(256, 21);
            this.avRechFileSiteInternet.TableToUse = AvTextBox.AvRechFile.table.ListeSitesInternets;
            this.avRechFileSiteInternet.TabIndex = 1;
            // 
            // vCheckBoxExportStockAndPrices
            // 
            this.vCheckBoxExportStockAndPrices.AutoSize = true;
            this.vCheckBoxExportStockAndPrices.ImageFromIconPack = null;
            this.vCheckBoxExportStockAndPrices.Location = new System.Drawing.Point(19, 26);
            this.vCheckBoxExportStockAndPrices.Name = "vCheckBoxExportStockAndPrices";
            this.vCheckBoxExportStockAndPrices.Size = new System.Drawing.Size(162, 17);
            this.vCheckBoxExportStockAndPrices.TabIndex = 2;
            this.vCheckBoxExportStockAndPrices.Text = "Exporter les stocks et les prix";
            this.vCheckBoxExportStockAndPrices.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxExportCatalog
            // 
            this.vCheckBoxExportCatalog.AutoSize = true;
            this.vCheckBoxExportCatalog.ImageFromIconPack = null;
            this.vCheckBoxExportCatalog.Location = new System.Drawing.Point(19, 49);
            this.vCheckBoxExportCatalog.Name = "vCheckBoxExportCatalog";
            this.vCheckBoxExportCatalog.Size = new System.Drawing.Size(177, 17);
            this.vCheckBoxExportCatalog.TabIndex = 3;
            this.vCheckBoxExportCatalog.Text = "Exporter les produits (catalogue)";
            this.vCheckBoxExportCatalog.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxSyncClients
            // 
            this.vCheckBoxSyncClients.AutoSize = true;
            this.vCheckBoxSyncClients.ImageFromIconPack = null;
            this.vCheckBoxSyncClients.Location = new System.Drawing.Point(20, 72);
            this.vCheckBoxSyncClients.Name = "vCheckBoxSyncClients";
            this.vCheckBoxSyncClients.Size = new System.Drawing.Size(209, 17);
            this.vCheckBoxSyncClients.TabIndex = 4;
            this.vCheckBoxSyncClients.Text = "Synchroniser les informations clientèles";
            this.vCheckBoxSyncClients.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxImportVentes
            // 
            this.vCheckBoxImportVentes.AutoSize = true;
            this.vCheckBoxImportVentes.ImageFromIconPack = null;
            this.vCheckBoxImportVentes.Location = new System.Drawing.Point(20, 95);
            this.vCheckBoxImportVentes.Name = "vCheckBoxImportVentes";
            this.vCheckBoxImportVentes.Size = new System.Drawing.Size(115, 17);
            this.vCheckBoxImportVentes.TabIndex = 5;
            this.vCheckBoxImportVentes.Text = "Importer les ventes";
            this.vCheckBoxImportVentes.UseVisualStyleBackColor = false;
            // 
            // vCheckBoxFull
            // 
            this.vCheckBoxFull.AutoSize = true;
            this.vCheckBoxFull.ImageFromIconPack = null;
            this.vCheckBoxFull.Location = new System.Drawing.Point(12, 26);
            this.vCheckBoxFull.Name = "vCheckBoxFull";
            this.vCheckBoxFull.Size = new System.Drawing.Size(112, 17);
            this.vCheckBoxFull.TabIndex = 7;
            this.vCheckBoxFull.Text = "Mode incrémentiel";
            this.vCheckBoxFull.UseVisualStyleBackColor = false;
            // 
            // vExplainations1
            // 
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(6, 42);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(237, 115);
            this.vExplainations1.TabIndex = 9;
            this.vExplainations1.Text = resources.GetString("vExplainations1.Text");
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vCheckBoxFull);
            this.vGroupBox1.Controls.Add(this.vExplainations1);
            this.vGroupBox1.Location = new System.Drawing.Point(278, 10);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(249, 169);
            this.vGroupBox1.TabIndex = 10;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Comment synchroniser ?";
            // 
            // vGroupBox2
            // 
            this.vGroupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox2.Controls.Add(this.vCheckBoxExportStockAndPrices);
            this.vGroupBox2.Controls.Add(this.vCheckBoxExportCatalog);
            this.vGroupBox2.Controls.Add(this.vCheckBoxSyncClients);
            this.vGroupBox2.Controls.Add(this.vCheckBoxImportVentes);
            this.vGroupBox2.Location = new System.Drawing.Point(16, 55);
            this.vGroupBox2.Name = "vGroupBox2";
            this.vGroupBox2.Size = new System.Drawing.Size(256, 124);
            this.vGroupBox2.TabIndex = 11;
            this.vGroupBox2.TabStop = false;
            this.vGroupBox2.Text = "Que faire lors de cette synchronisation ?";
            // 
            // ArgsPrestaShopSyncConf
            // 
            this.Controls.Add(this.vGroupBox2);
            this.Controls.Add(this.vGroupBox1);
            this.Controls.Add(this.avRechFileSiteInternet);
            this.Controls.Add(this.vLabel1);
            this.Name = "ArgsPrestaShopSyncConf";
            this.Size = new System.Drawing.Size(545, 192);
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.vGroupBox2.ResumeLayout(false);
            this.vGroupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
