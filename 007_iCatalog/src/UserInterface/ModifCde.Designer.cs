namespace iCatalog.UserInterface
{
    partial class ModifCde
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vButtonAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.vButtonValider = new VegaControl.Templates.VButtonTemplate();
            this.vGroupBoxProduitsCde = new VegaControl.VGroupBox();
            this.vButtonSupprimer = new VegaControl.Templates.VButtonTemplate();
            this.controlCode1 = new LectureCodeBarres.ControlCode();
            this.fileCode = new LienSGBDM.UIs.FileSchema(this.components);
            this.vLabelCB = new VegaControl.VLabel();
            this.browseCde = new Listes.ListeAvecBouton();
            this.bColCdeCritmod = new Browse.BrowseColumnHeader();
            this.bColCdeTaille = new Browse.BrowseColumnHeader();
            this.bColCdePVUTTC = new Listes.BColumnHeader();
            this.bColCdeQteCde = new Browse.BrowseColumnHeader();
            this.bColCdeQteAnnul = new Listes.BColumnHeader();
            this.bColCdeQteExp = new Browse.BrowseColumnHeader();
            this.bColCdeMontant = new Listes.BColumnHeader();
            this.vLabelModele = new VegaControl.VLabel();
            this.vLabelTaille = new VegaControl.VLabel();
            this.vLabelQte = new VegaControl.VLabel();
            this.vNumericUpDownQte = new VegaControl.VNumericUpDown();
            this.avCritmod1 = new AvTextBox.AvCritmod();
            this.avRechFileTaille = new AvTextBox.AvRechFile();
            this.vGroupBoxAddCrit = new VegaControl.VGroupBox();
            this.diaporamaModele1 = new SqlPhotosCollection.MiniPhoto.DiaporamaModele();
            this.vLabel1 = new VegaControl.VLabel();
            this.vNumericUpDownFdP = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.filesi_det_fports = new LienSGBDM.UIs.FileSchema(this.components);
            this.vButtonCalculFP = new VegaControl.VButton();
            this.avRechFileTransporteur = new AvTextBox.AvRechFile();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vLabel2 = new VegaControl.VLabel();
            this.vGroupBoxProduitsCde.SuspendLayout();
            this.vGroupBoxAddCrit.SuspendLayout();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vButtonAnnuler
            // 
            this.vButtonAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
            this.vButtonAnnuler.Location = new System.Drawing.Point(385, 401);
            this.vButtonAnnuler.Name = "vButtonAnnuler";
            this.vButtonAnnuler.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vButtonAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonAnnuler.UseVisualStyleBackColor = true;
            this.vButtonAnnuler.Click += new System.EventHandler(this.vButtonAnnuler_Click);
            // 
            // vButtonValider
            // 
            this.vButtonValider.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Valider;
            this.vButtonValider.Location = new System.Drawing.Point(304, 401);
            this.vButtonValider.Name = "vButtonValider";
            this.vButtonValider.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vButtonValider, "Valide les modifications et ferme la fenêtre");
            this.vButtonValider.UseVisualStyleBackColor = true;
            this.vButtonValider.Click += new System.EventHandler(this.vButtonValider_Click);
            // 
            // vGroupBoxProduitsCde
            // 
            this.vGroupBoxProduitsCde.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.vGroupBoxProduitsCde.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxProduitsCde.Controls.Add(this.vButtonSupprimer);
            this.vGroupBoxProduitsCde.Controls.Add(this.controlCode1);
            this.vGroupBoxProduitsCde.Controls.Add(this.vLabelCB);
            this.vGroupBoxProduitsCde.Controls.Add(this.browseCde);
            this.vGroupBoxProduitsCde.Location = new System.Drawing.Point(12, 123);
            this.vGroupBoxProduitsCde.Name = "vGroupBoxProduitsCde";
            this.vGroupBoxProduitsCde.Size = new System.Drawing.Size(448, 199);
            this.vGroupBoxProduitsCde.TabIndex = 1;
            this.vGroupBoxProduitsCde.TabStop = false;
            this.vGroupBoxProduitsCde.Text = "Produits de la commande client";
            this.vToolTip.SetToolTip(this.vGroupBoxProduitsCde, "");
            // 
            // vButtonSupprimer
            // 
            this.vButtonSupprimer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Supprimer;
            this.vButtonSupprimer.Enabled = false;
            this.vButtonSupprimer.Location = new System.Drawing.Point(6, 170);
            this.vButtonSupprimer.Name = "vButtonSupprimer";
            this.vButtonSupprimer.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vButtonSupprimer, "Supprime l'enregistrement actuellement sélectionné");
            this.vButtonSupprimer.UseVisualStyleBackColor = true;
            this.vButtonSupprimer.Click += new System.EventHandler(this.vButtonSupprimer_Click);
            // 
            // controlCode1
            // 
            this.controlCode1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.controlCode1.Champs = "code";
            this.controlCode1.FileSchema = this.fileCode;
            this.controlCode1.ForceColor = false;
            this.controlCode1.KeepDisplay = false;
            this.controlCode1.Location = new System.Drawing.Point(291, 170);
            this.controlCode1.Name = "controlCode1";
            this.controlCode1.Size = new System.Drawing.Size(151, 20);
            this.controlCode1.SupportTransparency = false;
            this.controlCode1.TabIndex = 1;
            this.controlCode1.TextInterieur = "Rechercher par codes...";
            this.vToolTip.SetToolTip(this.controlCode1, "");
            this.controlCode1.TypeRecherche = LectureCodeBarres.TypeRecherche.Article;
            this.controlCode1.EvRechercheTerminee += new System.EventHandler<norteRo.EventArgsSelect>(this.controlCode1_EvRechercheTerminee);
            // 
            // fileCode
            // 
            this.fileCode.Table = "code";
            // 
            // vLabelCB
            // 
            this.vLabelCB.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.vLabelCB.AutoSize = true;
            this.vLabelCB.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelCB.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelCB.Location = new System.Drawing.Point(221, 173);
            this.vLabelCB.Name = "vLabelCB";
            this.vLabelCB.Size = new System.Drawing.Size(64, 13);
            this.vLabelCB.TabIndex = 0;
            this.vLabelCB.Text = "Code &barres";
            this.vToolTip.SetToolTip(this.vLabelCB, "");
            // 
            // browseCde
            // 
            this.browseCde.ActiveLecture = false;
            this.browseCde.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.browseCde.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.browseCde.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseCde.BClone = null;
            this.browseCde.BCreer = null;
            this.browseCde.BModifier = null;
            this.browseCde.BSelect = null;
            this.browseCde.BSupprimer = null;
            this.browseCde.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseCde.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseCde.ColorGrille = System.Drawing.Color.LightGray;
            this.browseCde.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
            this.browseCde.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseCde.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
            this.browseCde.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseCde.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColCdeCritmod,
            this.bColCdeTaille,
            this.bColCdePVUTTC,
            this.bColCdeQteCde,
            this.bColCdeQteAnnul,
            this.bColCdeQteExp,
            this.bColCdeMontant});
            this.browseCde.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseCde.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseCde.Location = new System.Drawing.Point(6, 19);
            this.browseCde.Metro = false;
            this.browseCde.Name = "browseCde";
            this.browseCde.SelectNiveauTree = 0;
            this.browseCde.Size = new System.Drawing.Size(436, 145);
            this.browseCde.TabIndex = 2;
            this.browseCde.TailleHeader = 20;
            this.browseCde.Tailleligne = 18;
            this.browseCde.TailleSupHeader = 20;
            this.browseCde.Text = "browse1";
            this.vToolTip.SetToolTip(this.browseCde, "");
            this.browseCde.TreeColumn = null;
            this.browseCde.TypeFormSaisie = "";
            this.browseCde.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browseCde_SelectedIndexChanged);
            // 
            // bColCdeCritmod
            // 
            this.bColCdeCritmod.AutoGt = true;
            this.bColCdeCritmod.ChampSQL = "mod.code_modele";
            this.bColCdeCritmod.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeCritmod.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeCritmod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeCritmod.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeCritmod.IconPackImg = null;
            this.bColCdeCritmod.ListView = this.browseCde;
            this.bColCdeCritmod.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeCritmod.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeCritmod.Text = "Produit";
            this.bColCdeCritmod.Width = 120;
            // 
            // bColCdeTaille
            // 
            this.bColCdeTaille.AutoGt = true;
            this.bColCdeTaille.ChampSQL = "taille.libelle";
            this.bColCdeTaille.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeTaille.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeTaille.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeTaille.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeTaille.FormatChamp = RepCommon.ColumnCasing.Majuscules;
            this.bColCdeTaille.IconPackImg = null;
            this.bColCdeTaille.ListView = this.browseCde;
            this.bColCdeTaille.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeTaille.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeTaille.Text = "Taille";
            this.bColCdeTaille.Width = 70;
            // 
            // bColCdePVUTTC
            // 
            this.bColCdePVUTTC.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColCdePVUTTC.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdePVUTTC.ColForeColor = System.Drawing.Color.Black;
            this.bColCdePVUTTC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdePVUTTC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdePVUTTC.FormatChamp = RepCommon.ColumnCasing.Monnaie;
            this.bColCdePVUTTC.IconPackImg = null;
            this.bColCdePVUTTC.ListView = this.browseCde;
            this.bColCdePVUTTC.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdePVUTTC.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdePVUTTC.Text = "PVUTTC";
            this.bColCdePVUTTC.Width = 90;
            // 
            // bColCdeQteCde
            // 
            this.bColCdeQteCde.AutoGt = true;
            this.bColCdeQteCde.ChampSQL = "det.qte_cde";
            this.bColCdeQteCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteCde.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeQteCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeQteCde.FormatChamp = RepCommon.ColumnCasing.Entier;
            this.bColCdeQteCde.IconPackImg = null;
            this.bColCdeQteCde.ListView = this.browseCde;
            this.bColCdeQteCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeQteCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteCde.Text = "Qté. commandée";
            this.bColCdeQteCde.Width = 70;
            // 
            // bColCdeQteAnnul
            // 
            this.bColCdeQteAnnul.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteAnnul.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeQteAnnul.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteAnnul.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeQteAnnul.FormatChamp = RepCommon.ColumnCasing.Entier;
            this.bColCdeQteAnnul.IconPackImg = null;
            this.bColCdeQteAnnul.ListView = this.browseCde;
            this.bColCdeQteAnnul.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeQteAnnul.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteAnnul.Text = "Qté. Annulées";
            this.bColCdeQteAnnul.Width = 70;
            // 
            // bColCdeQteExp
            // 
            this.bColCdeQteExp.AutoGt = true;
            this.bColCdeQteExp.ChampSQL = "det.qte_exp";
            this.bColCdeQteExp.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteExp.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeQteExp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteExp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeQteExp.FormatChamp = RepCommon.ColumnCasing.Entier;
            this.bColCdeQteExp.IconPackImg = null;
            this.bColCdeQteExp.ListView = this.browseCde;
            this.bColCdeQteExp.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeQteExp.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteExp.Text = "Qté. expédiée";
            this.bColCdeQteExp.Width = 70;
            // 
            // bColCdeMontant
            // 
            this.bColCdeMontant.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColCdeMontant.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeMontant.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeMontant.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeMontant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeMontant.FormatChamp = RepCommon.ColumnCasing.Monnaie;
            this.bColCdeMontant.IconPackImg = null;
            this.bColCdeMontant.ListView = this.browseCde;
            this.bColCdeMontant.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeMontant.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeMontant.Text = "Montant TTC";
            this.bColCdeMontant.Width = 90;
            // 
            // vLabelModele
            // 
            this.vLabelModele.AutoSize = true;
            this.vLabelModele.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelModele.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelModele.Location = new System.Drawing.Point(10, 23);
            this.vLabelModele.Name = "vLabelModele";
            this.vLabelModele.Size = new System.Drawing.Size(42, 13);
            this.vLabelModele.TabIndex = 0;
            this.vLabelModele.Text = "&Modèle";
            this.vToolTip.SetToolTip(this.vLabelModele, "");
            // 
            // vLabelTaille
            // 
            this.vLabelTaille.AutoSize = true;
            this.vLabelTaille.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTaille.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelTaille.Location = new System.Drawing.Point(10, 51);
            this.vLabelTaille.Name = "vLabelTaille";
            this.vLabelTaille.Size = new System.Drawing.Size(32, 13);
            this.vLabelTaille.TabIndex = 2;
            this.vLabelTaille.Text = "&Taille";
            this.vToolTip.SetToolTip(this.vLabelTaille, "");
            // 
            // vLabelQte
            // 
            this.vLabelQte.AutoSize = true;
            this.vLabelQte.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelQte.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelQte.Location = new System.Drawing.Point(10, 77);
            this.vLabelQte.Name = "vLabelQte";
            this.vLabelQte.Size = new System.Drawing.Size(47, 13);
            this.vLabelQte.TabIndex = 4;
            this.vLabelQte.Text = "&Quantité";
            this.vToolTip.SetToolTip(this.vLabelQte, "");
            // 
            // vNumericUpDownQte
            // 
            this.vNumericUpDownQte.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownQte.Enabled = false;
            this.vNumericUpDownQte.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownQte.Location = new System.Drawing.Point(67, 73);
            this.vNumericUpDownQte.Name = "vNumericUpDownQte";
            this.vNumericUpDownQte.Size = new System.Drawing.Size(76, 21);
            this.vNumericUpDownQte.TabIndex = 5;
            this.vToolTip.SetToolTip(this.vNumericUpDownQte, "");
            this.vNumericUpDownQte.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.vNumericUpDownQte.Validated += new System.EventHandler(this.vNumericUpDownQte_Validated);
            // 
            // avCritmod1
            // 
            this.avCritmod1.BackColor = System.Drawing.SystemColors.Control;
            this.avCritmod1.FormSize = new System.Drawing.Size(500, 300);
            this.avCritmod1.IgnoreRef = "";
            this.avCritmod1.Location = new System.Drawing.Point(67, 19);
            this.avCritmod1.Name = "avCritmod1";
            this.avCritmod1.PremierMembre = true;
            this.avCritmod1.Size = new System.Drawing.Size(149, 21);
            this.avCritmod1.TabIndex = 1;
            this.vToolTip.SetToolTip(this.avCritmod1, "");
            this.avCritmod1.ApresSelectionParBouton += new global::Templates.ManagingParent.SelectEventHandler(this.avCritmod1_ApresSelectionParBouton);
            this.avCritmod1.AvValidated += new System.EventHandler(this.avCritmod1_AvValidated);
            // 
            // avRechFileTaille
            // 
            this.avRechFileTaille.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileTaille.Enabled = false;
            this.avRechFileTaille.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileTaille.IgnoreRef = "";
            this.avRechFileTaille.Location = new System.Drawing.Point(67, 46);
            this.avRechFileTaille.Name = "avRechFileTaille";
            this.avRechFileTaille.Size = new System.Drawing.Size(149, 21);
            this.avRechFileTaille.TabIndex = 3;
            this.avRechFileTaille.TableToUse = AvTextBox.AvRechFile.table.LibTaille;
            this.vToolTip.SetToolTip(this.avRechFileTaille, "");
            this.avRechFileTaille.ApresSelectionParBouton += new global::Templates.ManagingParent.SelectEventHandler(this.avRechFileTaille_ApresSelectionParBouton);
            this.avRechFileTaille.AvValidated += new System.EventHandler(this.avRechFileTaille_AvValidated);
            // 
            // vGroupBoxAddCrit
            // 
            this.vGroupBoxAddCrit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.vGroupBoxAddCrit.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxAddCrit.Controls.Add(this.diaporamaModele1);
            this.vGroupBoxAddCrit.Controls.Add(this.avCritmod1);
            this.vGroupBoxAddCrit.Controls.Add(this.avRechFileTaille);
            this.vGroupBoxAddCrit.Controls.Add(this.vLabelModele);
            this.vGroupBoxAddCrit.Controls.Add(this.vLabelTaille);
            this.vGroupBoxAddCrit.Controls.Add(this.vLabelQte);
            this.vGroupBoxAddCrit.Controls.Add(this.vNumericUpDownQte);
            this.vGroupBoxAddCrit.Location = new System.Drawing.Point(12, 12);
            this.vGroupBoxAddCrit.Name = "vGroupBoxAddCrit";
            this.vGroupBoxAddCrit.Size = new System.Drawing.Size(448, 105);
            this.vGroupBoxAddCrit.TabIndex = 0;
            this.vGroupBoxAddCrit.TabStop = false;
            this.vGroupBoxAddCrit.Text = "Ajout d'un nouveau produit";
            this.vToolTip.SetToolTip(this.vGroupBoxAddCrit, "");
            // 
            // diaporamaModele1
            // 
            this.diaporamaModele1.AllowDrop = true;
            this.diaporamaModele1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.diaporamaModele1.BackColor = System.Drawing.SystemColors.Window;
            this.diaporamaModele1.Location = new System.Drawing.Point(234, 19);
            this.diaporamaModele1.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.NonModifiable;
            this.diaporamaModele1.Name = "diaporamaModele1";
            this.diaporamaModele1.PhotosSizeMax = 0;
            this.diaporamaModele1.RepPriorities = RepCommon.Constantes.RepPriorities.Normal;
            this.diaporamaModele1.Size = new System.Drawing.Size(196, 71);
            this.diaporamaModele1.SlideTime = 2000;
            this.diaporamaModele1.TabIndex = 6;
            this.diaporamaModele1.TitleDiaporamaByDefault = "Diaporama";
            this.vToolTip.SetToolTip(this.diaporamaModele1, "");
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(6, 19);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(73, 13);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Transporteur :";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vNumericUpDownFdP
            // 
            this.vNumericUpDownFdP.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.vNumericUpDownFdP.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownFdP.Champs = "montantfrais";
            this.vNumericUpDownFdP.FileSchema = this.filesi_det_fports;
            this.vNumericUpDownFdP.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownFdP.Location = new System.Drawing.Point(270, 36);
            this.vNumericUpDownFdP.Name = "vNumericUpDownFdP";
            this.vNumericUpDownFdP.Size = new System.Drawing.Size(87, 20);
            this.vNumericUpDownFdP.TabIndex = 3;
            this.vNumericUpDownFdP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.vToolTip.SetToolTip(this.vNumericUpDownFdP, "");
            // 
            // filesi_det_fports
            // 
            this.filesi_det_fports.Table = "si_det_fports";
            // 
            // vButtonCalculFP
            // 
            this.vButtonCalculFP.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.vButtonCalculFP.Enabled = false;
            this.vButtonCalculFP.IconSize = 32;
            this.vButtonCalculFP.ImageFromIconPack = null;
            this.vButtonCalculFP.Location = new System.Drawing.Point(364, 34);
            this.vButtonCalculFP.MultiLineLabel = true;
            this.vButtonCalculFP.Name = "vButtonCalculFP";
            this.vButtonCalculFP.Size = new System.Drawing.Size(78, 23);
            this.vButtonCalculFP.TabIndex = 4;
            this.vButtonCalculFP.Text = "Re&calculer";
            this.vToolTip.SetToolTip(this.vButtonCalculFP, "");
            this.vButtonCalculFP.UseVisualStyleBackColor = true;
            this.vButtonCalculFP.Click += new System.EventHandler(this.vButtonCalculFP_Click);
            // 
            // avRechFileTransporteur
            // 
            this.avRechFileTransporteur.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.avRechFileTransporteur.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileTransporteur.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileTransporteur.IgnoreRef = "";
            this.avRechFileTransporteur.Location = new System.Drawing.Point(6, 36);
            this.avRechFileTransporteur.Name = "avRechFileTransporteur";
            this.avRechFileTransporteur.Size = new System.Drawing.Size(258, 21);
            this.avRechFileTransporteur.TabIndex = 1;
            this.avRechFileTransporteur.TableToUse = AvTextBox.AvRechFile.table.Transporteur;
            this.vToolTip.SetToolTip(this.avRechFileTransporteur, "");
            this.avRechFileTransporteur.DataValidated += new System.EventHandler(this.avRechFileTransporteur_AvValidated);
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Controls.Add(this.vLabel1);
            this.vGroupBox1.Controls.Add(this.vButtonCalculFP);
            this.vGroupBox1.Controls.Add(this.avRechFileTransporteur);
            this.vGroupBox1.Controls.Add(this.vNumericUpDownFdP);
            this.vGroupBox1.Location = new System.Drawing.Point(12, 328);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(448, 67);
            this.vGroupBox1.TabIndex = 2;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Frais de port";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vLabel2
            // 
            this.vLabel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(267, 19);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(55, 13);
            this.vLabel2.TabIndex = 2;
            this.vLabel2.Text = "Montant : ";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // ModifCde
            // 
            this.AcceptButton = this.vButtonValider;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vButtonAnnuler;
            this.ClientSize = new System.Drawing.Size(472, 438);
            this.Controls.Add(this.vGroupBox1);
            this.Controls.Add(this.vGroupBoxAddCrit);
            this.Controls.Add(this.vGroupBoxProduitsCde);
            this.Controls.Add(this.vButtonValider);
            this.Controls.Add(this.vButtonAnnuler);
            this.MinimumSize = new System.Drawing.Size(480, 380);
            this.Name = "ModifCde";
            this.Text = "Modification de la commande client";
            this.vToolTip.SetToolTip(this, "");
            this.Shown += new System.EventHandler(this.ModifCde_Shown);
            this.vGroupBoxProduitsCde.ResumeLayout(false);
            this.vGroupBoxProduitsCde.PerformLayout();
            this.vGroupBoxAddCrit.ResumeLayout(false);
            this.vGroupBoxAddCrit.PerformLayout();
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private VegaControl.Templates.VButtonTemplate vButtonAnnuler;
        private VegaControl.Templates.VButtonTemplate vButtonValider;
        private VegaControl.VGroupBox vGroupBoxProduitsCde;
        private Listes.ListeAvecBouton browseCde;
        private Browse.BrowseColumnHeader bColCdeCritmod;
        private Browse.BrowseColumnHeader bColCdeQteCde;
        private Browse.BrowseColumnHeader bColCdeQteExp;
        private Browse.BrowseColumnHeader bColCdeTaille;
        private VegaControl.Templates.VButtonTemplate vButtonSupprimer;
        private VegaControl.VLabel vLabelCB;
        private VegaControl.VLabel vLabelModele;
        private VegaControl.VLabel vLabelTaille;
        private VegaControl.VLabel vLabelQte;
        private VegaControl.VNumericUpDown vNumericUpDownQte;
        private AvTextBox.AvCritmod avCritmod1;
        private LectureCodeBarres.ControlCode controlCode1;
        private AvTextBox.AvRechFile avRechFileTaille;
        private VegaControl.VGroupBox vGroupBoxAddCrit;
        private LienSGBDM.UIs.FileSchema fileCode;
        private Listes.BColumnHeader bColCdePVUTTC;
        private Listes.BColumnHeader bColCdeMontant;
        private VegaControl.VLabel vLabel1;
        private LienSGBDM.UIs.SchemaNumericUpDown vNumericUpDownFdP;
        private VegaControl.VButton vButtonCalculFP;
        private SqlPhotosCollection.MiniPhoto.DiaporamaModele diaporamaModele1;
        private AvTextBox.AvRechFile avRechFileTransporteur;
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.VLabel vLabel2;
        private Listes.BColumnHeader bColCdeQteAnnul;
        private LienSGBDM.UIs.FileSchema filesi_det_fports;
    }
}
