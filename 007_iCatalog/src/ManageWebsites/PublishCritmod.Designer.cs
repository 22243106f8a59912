namespace iCatalog.ManageWebsites
{
    partial class PublishCritmod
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
            this.browseColumnHeader1 = new Browse.BrowseColumnHeader();
            this.browse1 = new Browse.Browse();
            this.browseColumnHeader2 = new Browse.BrowseColumnHeader();
            this.browseColumnHeader3 = new Browse.BrowseColumnHeader();
            this.browseColumnHeader4 = new Browse.BrowseColumnHeader();
            this.browseColumnHeader5 = new Browse.BrowseColumnHeader();
            this.browseColumnHeader6 = new Browse.BrowseColumnHeader();
            this.diaporamaModele1 = new SqlPhotosCollection.MiniPhoto.DiaporamaModele();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.vSeparator1 = new VegaControl.VSeparator();
            this.vSeparator2 = new VegaControl.VSeparator();
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.avRechFileSite = new AvTextBox.AvRechFile();
            this.vLabel1 = new VegaControl.VLabel();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateOk = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateApply = new VegaControl.Templates.VButtonTemplate();
            this.vButtonModifNewUntil = new VegaControl.VButton();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
            this.vSplitContainer1.Panel1.SuspendLayout();
            this.vSplitContainer1.Panel2.SuspendLayout();
            this.vSplitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseColumnHeader1
            // 
            this.browseColumnHeader1.AutoGt = true;
            this.browseColumnHeader1.ChampSQL = "critmod.code_modele";
            this.browseColumnHeader1.CheckBox = true;
            this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader1.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.browseColumnHeader1.IconPackImg = null;
            this.browseColumnHeader1.ImageIndex = 0;
            this.browseColumnHeader1.ListView = this.browse1;
            this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.Text = "Code modèle";
            this.browseColumnHeader1.Width = 180;
            // 
            // browse1
            // 
            this.browse1.ActiveLecture = false;
            this.browse1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browse1.BClone = null;
            this.browse1.BCreer = null;
            this.browse1.BLien = null;
            this.browse1.BModifier = null;
            this.browse1.BSelect = null;
            this.browse1.BSupprimer = null;
            this.browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browse1.ColorGrille = System.Drawing.Color.LightGray;
            this.browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browse1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browse1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.browseColumnHeader1,
            this.browseColumnHeader2,
            this.browseColumnHeader3,
            this.browseColumnHeader4,
            this.browseColumnHeader5,
            this.browseColumnHeader6});
            this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse1.GuidBrowse = "{76BA297B-CE1E-4CCD-B526-EA94895BB1F0}";
            this.browse1.LinkedTabForms = null;
            this.browse1.Location = new System.Drawing.Point(-1, 27);
            this.browse1.Metro = false;
            this.browse1.MultiSelect = true;
            this.browse1.Name = "browse1";
            this.browse1.SaisieBox = true;
            this.browse1.SelectNiveauTree = 0;
            this.browse1.Size = new System.Drawing.Size(678, 262);
            this.browse1.SqlAddColSelect = "COALESCE(sicrit.published, 0), COALESCE(critmod.no_sequencephoto, 0), COALESCE(si" +
    "crit.new_until, \'2001-01-01\')";
            this.browse1.SqlAddTable = "_view_critere AS critmod LEFT JOIN si_critmod AS sicrit ON (sicrit.no_critmod = c" +
    "ritmod.no_critmod)";
            this.browse1.SqlAddWhere = "false";
            this.browse1.SqlChampDeReference = "critmod.no_critmod";
            this.browse1.SQLLien = "";
            this.browse1.SupportLocalization = false;
            this.browse1.TabIndex = 0;
            this.browse1.TailleHeader = 20;
            this.browse1.Tailleligne = 18;
            this.browse1.TailleSupHeader = 20;
            this.browse1.Text = "browse1";
            this.vToolTip.SetToolTip(this.browse1, null);
            this.browse1.TreeColumn = null;
            this.browse1.TypeFormSaisie = "";
            this.browse1.ApresConstructionListe += new Listes.EventBrowse(this.browse1_ApresConstructionListe);
            this.browse1.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.browse1_EvCheckBoxChange);
            this.browse1.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browse1_SelectedIndexChanged);
            this.browse1.ValideChampSaisie += new Listes.BListView.PEdit(this.browse1_ValideChampSaisie);
            // 
            // browseColumnHeader2
            // 
            this.browseColumnHeader2.AutoGt = true;
            this.browseColumnHeader2.ChampSQL = "n1.libelle";
            this.browseColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader2.IconPackImg = null;
            this.browseColumnHeader2.ListView = this.browse1;
            this.browseColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader2.Width = 90;
            // 
            // browseColumnHeader3
            // 
            this.browseColumnHeader3.AutoGt = true;
            this.browseColumnHeader3.ChampSQL = "n2.libelle";
            this.browseColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader3.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader3.IconPackImg = null;
            this.browseColumnHeader3.ListView = this.browse1;
            this.browseColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader3.Width = 90;
            // 
            // browseColumnHeader4
            // 
            this.browseColumnHeader4.AutoGt = true;
            this.browseColumnHeader4.ChampSQL = "n3.libelle";
            this.browseColumnHeader4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader4.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader4.IconPackImg = null;
            this.browseColumnHeader4.ListView = this.browse1;
            this.browseColumnHeader4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader4.Width = 90;
            // 
            // browseColumnHeader5
            // 
            this.browseColumnHeader5.AutoGt = true;
            this.browseColumnHeader5.ChampSQL = "n4.libelle";
            this.browseColumnHeader5.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader5.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader5.IconPackImg = null;
            this.browseColumnHeader5.ListView = this.browse1;
            this.browseColumnHeader5.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader5.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader5.Width = 90;
            // 
            // browseColumnHeader6
            // 
            this.browseColumnHeader6.AutoGt = true;
            this.browseColumnHeader6.ChampSQL = "COALESCE(sicrit.new_until, \'2001-01-01\')";
            this.browseColumnHeader6.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader6.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader6.ColonneEdit = true;
            this.browseColumnHeader6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader6.FormatChamp =  RepCommon.ColumnCasing.Datetime;
            this.browseColumnHeader6.IconPackImg = null;
            this.browseColumnHeader6.ListView = this.browse1;
            this.browseColumnHeader6.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader6.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader6.Text = "Nouveau jusqu\'au";
            this.browseColumnHeader6.Width = 90;
            // 
            // diaporamaModele1
            // 
            this.diaporamaModele1.AllowDrop = true;
            this.diaporamaModele1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.diaporamaModele1.BackColor = System.Drawing.SystemColors.Window;
            this.diaporamaModele1.Location = new System.Drawing.Point(3, 3);
            this.diaporamaModele1.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.ModifiableNONE;
            this.diaporamaModele1.Name = "diaporamaModele1";
            this.diaporamaModele1.PhotosSizeMax = 0;
            this.diaporamaModele1.RepPriorities = RepCommon.Constantes.RepPriorities.Normal;
            this.diaporamaModele1.Size = new System.Drawing.Size(317, 246);
            this.diaporamaModele1.SlideTime = 2000;
            this.diaporamaModele1.TabIndex = 0;
            this.diaporamaModele1.TitleDiaporamaByDefault = "Diaporama";
            this.vToolTip.SetToolTip(this.diaporamaModele1, null);
            // 
            // vExplainations1
            // 
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(12, 9);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(567, 35);
            this.vExplainations1.TabIndex = 1;
            this.vExplainations1.Text = "Utilisez l\'utilitaire suivant pour contrôler rapidement si un produit est publié s" +
    "ur votre site internet, ou si ce n\'est pas le cas, pour le publier.";
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations1, null);
            // 
            // vSeparator1
            // 
            this.vSeparator1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.InverseColor = true;
            this.vSeparator1.Location = new System.Drawing.Point(12, 47);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(1040, 10);
            this.vSeparator1.TabIndex = 2;
            this.vSeparator1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator1, null);
            // 
            // vSeparator2
            // 
            this.vSeparator2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator2.Location = new System.Drawing.Point(12, 375);
            this.vSeparator2.Name = "vSeparator2";
            this.vSeparator2.Size = new System.Drawing.Size(1040, 10);
            this.vSeparator2.TabIndex = 3;
            this.vSeparator2.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator2, null);
            // 
            // vSplitContainer1
            // 
            this.vSplitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitContainer1.Location = new System.Drawing.Point(12, 59);
            this.vSplitContainer1.Name = "vSplitContainer1";
            // 
            // vSplitContainer1.Panel1
            // 
            this.vSplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel1.Controls.Add(this.diaporamaModele1);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, null);
            // 
            // vSplitContainer1.Panel2
            // 
            this.vSplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel2.Controls.Add(this.avRechFileSite);
            this.vSplitContainer1.Panel2.Controls.Add(this.vLabel1);
            this.vSplitContainer1.Panel2.Controls.Add(this.browse1);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, null);
            this.vSplitContainer1.Size = new System.Drawing.Size(1040, 314);
            this.vSplitContainer1.SplitterDistance = 335;
            this.vSplitContainer1.TabIndex = 4;
            this.vSplitContainer1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer1, null);
            // 
            // avRechFileSite
            // 
            this.avRechFileSite.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileSite.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileSite.IgnoreRef = "";
            this.avRechFileSite.Location = new System.Drawing.Point(96, 0);
            this.avRechFileSite.Name = "avRechFileSite";
            this.avRechFileSite.Size = new System.Drawing.Size(278, 21);
            this.avRechFileSite.TabIndex = 2;
            this.avRechFileSite.TableToUse = AvTextBox.AvRechFile.table.si_site;
            this.vToolTip.SetToolTip(this.avRechFileSite, null);
            this.avRechFileSite.DataValidated += new System.EventHandler(this.avRechFileSite_AvValidated);
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(3, 3);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(73, 13);
            this.vLabel1.TabIndex = 1;
            this.vLabel1.Text = "Site Internet : ";
            this.vToolTip.SetToolTip(this.vLabel1, null);
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(977, 391);
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.TabIndex = 5;
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vButtonTemplateOk
            // 
            this.vButtonTemplateOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vButtonTemplateOk.Location = new System.Drawing.Point(896, 391);
            this.vButtonTemplateOk.Name = "vButtonTemplateOk";
            this.vButtonTemplateOk.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vButtonTemplateOk, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplateOk.UseVisualStyleBackColor = true;
            this.vButtonTemplateOk.Click += new System.EventHandler(this.vButtonTemplateOk_Click);
            // 
            // vButtonTemplateApply
            // 
            this.vButtonTemplateApply.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Apply;
            this.vButtonTemplateApply.Enabled = false;
            this.vButtonTemplateApply.Location = new System.Drawing.Point(815, 391);
            this.vButtonTemplateApply.Name = "vButtonTemplateApply";
            this.vButtonTemplateApply.TabIndex = 7;
            this.vToolTip.SetToolTip(this.vButtonTemplateApply, "Applique toutes les modifications sans fermer la fenêtre");
            this.vButtonTemplateApply.UseVisualStyleBackColor = true;
            this.vButtonTemplateApply.Click += new System.EventHandler(this.vButtonTemplateApply_Click);
            // 
            // vButtonModifNewUntil
            // 
            this.vButtonModifNewUntil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonModifNewUntil.IconSize = 32;
            this.vButtonModifNewUntil.ImageFromIconPack = null;

            this.vButtonModifNewUntil.Location = new System.Drawing.Point(12, 391);
            this.vButtonModifNewUntil.MultiLineLabel = true;
            this.vButtonModifNewUntil.Name = "vButtonModifNewUntil";
            this.vButtonModifNewUntil.Size = new System.Drawing.Size(181, 23);
            this.vButtonModifNewUntil.TabIndex = 8;
            this.vButtonModifNewUntil.Text = "Modif. massive date nouveauté";
            this.vToolTip.SetToolTip(this.vButtonModifNewUntil, null);
            this.vButtonModifNewUntil.UseVisualStyleBackColor = true;
            this.vButtonModifNewUntil.Click += new System.EventHandler(this.vButtonModifNewUntil_Click);
            // 
            // PublishCritmod
            // 
            this.AcceptButton = this.vButtonTemplateOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vButtonTemplateCancel;
            this.ClientSize = new System.Drawing.Size(1064, 426);
            this.Controls.Add(this.vButtonModifNewUntil);
            this.Controls.Add(this.vButtonTemplateApply);
            this.Controls.Add(this.vButtonTemplateOk);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vSplitContainer1);
            this.Controls.Add(this.vSeparator2);
            this.Controls.Add(this.vSeparator1);
            this.Controls.Add(this.vExplainations1);
            this.MinimumSize = new System.Drawing.Size(599, 382);
            this.Name = "PublishCritmod";
            this.Text = "Utilitaire de publication Internet de masse...";
            this.vToolTip.SetToolTip(this, null);
            this.vSplitContainer1.Panel1.ResumeLayout(false);
            this.vSplitContainer1.Panel2.ResumeLayout(false);
            this.vSplitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
            this.vSplitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
