namespace FicheStock
{
    partial class TabFormCriteres
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bStyle1 = new Listes.BStyle();
            this.vRetractGroup2Criteres = new VegaControl.VRetractGroup2();
            this.vRetractGroup2InfosCriteres = new VegaControl.VRetractGroup2();
            this.vContainerInfoComp = new AvForm.FormFlottante.ConteneurTabForm();
            this.tabPage1 = new VegaControl.VTabPage();
            this.vForcePhoto = new VegaControl.VButton();
            this.diaporama1 = new SqlPhotosCollection.MiniPhoto.DiaporamaModele();
            this.avListeCriteres1 = new FicheStock.Modele.AvListeCriteres();
            this.vRetractGroup2Criteres.vPanelContainer.SuspendLayout();
            this.vRetractGroup2Criteres.SuspendLayout();
            this.vRetractGroup2InfosCriteres.vPanelContainer.SuspendLayout();
            this.vRetractGroup2InfosCriteres.SuspendLayout();
            this.vContainerInfoComp.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.Red;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.ColorStyleDefaut = false;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.Color.Red;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vRetractGroup2Criteres
            // 
            this.vRetractGroup2Criteres.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.vRetractGroup2Criteres.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractGroup2Criteres.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRetractGroup2Criteres.Location = new System.Drawing.Point(0, 0);
            this.vRetractGroup2Criteres.MinimumSize = new System.Drawing.Size(1, 1);
            this.vRetractGroup2Criteres.Name = "vRetractGroup2Criteres";
            this.vRetractGroup2Criteres.ProvideGrip = true;
            this.vRetractGroup2Criteres.Size = new System.Drawing.Size(300, 182);
            this.vRetractGroup2Criteres.TabIndex = 3;
            this.vRetractGroup2Criteres.Title = "Liste des critères";
            // 
            // vRetractGroup2Criteres.vPanelContainer
            // 
            this.vRetractGroup2Criteres.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractGroup2Criteres.vPanelContainer.Controls.Add(this.avListeCriteres1);
            this.vRetractGroup2Criteres.vPanelContainer.Location = new System.Drawing.Point(18, 21);
            this.vRetractGroup2Criteres.vPanelContainer.Name = "_vPanelContainer";
            this.vRetractGroup2Criteres.vPanelContainer.Size = new System.Drawing.Size(328, 153);
            this.vRetractGroup2Criteres.vPanelContainer.TabIndex = 2;
            // 
            // vRetractGroup2InfosCriteres
            // 
            this.vRetractGroup2InfosCriteres.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.vRetractGroup2InfosCriteres.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractGroup2InfosCriteres.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vRetractGroup2InfosCriteres.Location = new System.Drawing.Point(0, 182);
            this.vRetractGroup2InfosCriteres.MinimumSize = new System.Drawing.Size(1, 1);
            this.vRetractGroup2InfosCriteres.Name = "vRetractGroup2InfosCriteres";
            this.vRetractGroup2InfosCriteres.Size = new System.Drawing.Size(300, 418);
            this.vRetractGroup2InfosCriteres.TabIndex = 4;
            this.vRetractGroup2InfosCriteres.Title = "Informations sur le critère sélectionné";
            // 
            // vRetractGroup2InfosCriteres.vPanelContainer
            // 
            this.vRetractGroup2InfosCriteres.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractGroup2InfosCriteres.vPanelContainer.Controls.Add(this.vContainerInfoComp);
            this.vRetractGroup2InfosCriteres.vPanelContainer.Location = new System.Drawing.Point(18, 21);
            this.vRetractGroup2InfosCriteres.vPanelContainer.Name = "_vPanelContainer";
            this.vRetractGroup2InfosCriteres.vPanelContainer.Size = new System.Drawing.Size(328, 237);
            this.vRetractGroup2InfosCriteres.vPanelContainer.TabIndex = 2;
            // 
            // vContainerInfoComp
            // 
            this.vContainerInfoComp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vContainerInfoComp.Controls.Add(this.tabPage1);
            this.vContainerInfoComp.Location = new System.Drawing.Point(0, 2);
            this.vContainerInfoComp.Name = "vContainerInfoComp";
            this.vContainerInfoComp.SelectedIndex = 0;
            this.vContainerInfoComp.Size = new System.Drawing.Size(328, 232);
            this.vContainerInfoComp.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.vForcePhoto);
            this.tabPage1.Controls.Add(this.diaporama1);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(320, 205);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Photo";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // vForcePhoto
            // 
            this.vForcePhoto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vForcePhoto.IconSize = 32;
            this.vForcePhoto.ImageFromIconPack = null;
            this.vForcePhoto.Location = new System.Drawing.Point(3, 180);
            this.vForcePhoto.MultiLineLabel = true;
            this.vForcePhoto.Name = "vForcePhoto";
            this.vForcePhoto.Size = new System.Drawing.Size(314, 23);
            this.vForcePhoto.TabIndex = 2;
            this.vForcePhoto.Text = "Utiliser la même séquence de photos pour tous les critères";
            this.vForcePhoto.UseVisualStyleBackColor = true;
            this.vForcePhoto.Click += new System.EventHandler(this.vForcePhoto_Click);
            // 
            // diaporama1
            // 
            this.diaporama1.AllowDrop = true;
            this.diaporama1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.diaporama1.BackColor = System.Drawing.SystemColors.Window;
            this.diaporama1.Location = new System.Drawing.Point(3, 3);
            this.diaporama1.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.Modifiable;
            this.diaporama1.Name = "diaporama1";
            this.diaporama1.PhotosSizeMax = 0;
            this.diaporama1.RepPriorities = RepCommon.Constantes.RepPriorities.Serveur;
            this.diaporama1.Size = new System.Drawing.Size(314, 171);
            this.diaporama1.SlideTime = 2000;
            this.diaporama1.TabIndex = 0;
            this.diaporama1.TabStop = false;
            this.diaporama1.TitleDiaporamaByDefault = "Diaporama";
            this.diaporama1.DiaporamaBinded += new SqlPhotosCollection.StdDiaporamaEvent(this.diaporama1_DiaporamaBinded);
            // 
            // avListeCriteres1
            // 
            this.avListeCriteres1.BackColor = System.Drawing.SystemColors.Control;
            this.avListeCriteres1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avListeCriteres1.Location = new System.Drawing.Point(0, 0);
            this.avListeCriteres1.Name = "avListeCriteres1";
            this.avListeCriteres1.Size = new System.Drawing.Size(328, 153);
            this.avListeCriteres1.TabIndex = 0;
            this.avListeCriteres1.SelectedIndexChanged += new System.EventHandler(this.avListeCriteres1_SelectedIndexChanged);
            // 
            // TabFormCriteres
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(300, 600);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vRetractGroup2InfosCriteres);
            this.Controls.Add(this.vRetractGroup2Criteres);
            this.Name = "TabFormCriteres";
            this.Size = new System.Drawing.Size(300, 600);
            this.vRetractGroup2Criteres.vPanelContainer.ResumeLayout(false);
            this.vRetractGroup2Criteres.ResumeLayout(false);
            this.vRetractGroup2Criteres.PerformLayout();
            this.vRetractGroup2InfosCriteres.vPanelContainer.ResumeLayout(false);
            this.vRetractGroup2InfosCriteres.ResumeLayout(false);
            this.vRetractGroup2InfosCriteres.PerformLayout();
            this.vContainerInfoComp.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Listes.BStyle bStyle1;
        private SqlPhotosCollection.MiniPhoto.DiaporamaModele diaporama1;
        private VegaControl.VRetractGroup2 vRetractGroup2Criteres;
        private VegaControl.VRetractGroup2 vRetractGroup2InfosCriteres;
        private AvForm.FormFlottante.ConteneurTabForm vContainerInfoComp;
        private VegaControl.VTabPage tabPage1;
        private FicheStock.Modele.AvListeCriteres avListeCriteres1;
        private VegaControl.VButton vForcePhoto;
    }
}
