namespace FicheStock.Modele {
	partial class BlockPhoto {
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		/// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
		protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur de composants

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent() {
            this.vName = new VegaControl.VLabel();
            this.diaporama1 = new SqlPhotosCollection.Diaporama();
            this.SuspendLayout();
            // 
            // vName
            // 
            this.vName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vName.AutoEllipsis = true;
            this.vName.BackColor = System.Drawing.SystemColors.Control;
            this.vName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vName.Location = new System.Drawing.Point(3, 371);
            this.vName.Name = "vName";
            this.vName.Size = new System.Drawing.Size(706, 22);
            this.vName.TabIndex = 1;
            this.vName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vName.MouseLeave += new System.EventHandler(this.BlockPhoto_MouseLeave);
            this.vName.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BlockPhoto_MouseMove);
            this.vName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.diaporama1_MouseDown);
            this.vName.MouseEnter += new System.EventHandler(this.BlockPhoto_MouseEnter);
            // 
            // diaporama1
            // 
            this.diaporama1.AllowDrop = true;
            this.diaporama1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.diaporama1.BackColor = System.Drawing.SystemColors.Window;
            this.diaporama1.Location = new System.Drawing.Point(3, 3);
            this.diaporama1.Modifiable = ((SqlPhotosCollection.DiaporamaModifiableState)((SqlPhotosCollection.DiaporamaModifiableState.OnLigne | SqlPhotosCollection.DiaporamaModifiableState.DB)));
            this.diaporama1.Name = "diaporama1";
            this.diaporama1.OnePictureOnly = false;
            this.diaporama1.PhotosSizeMax = 0;
            this.diaporama1.Size = new System.Drawing.Size(706, 365);
            this.diaporama1.SlideTime = ((int)(0U));
            this.diaporama1.TabIndex = 0;
            this.diaporama1.TabStop = false;
            this.diaporama1.TitleDiaporamaByDefault = "Diaporama";
            this.diaporama1.DiaporamaBinded += new SqlPhotosCollection.StdDiaporamaEvent(this.diaporama1_DiaporamaBinded);
            this.diaporama1.MouseLeave += new System.EventHandler(this.BlockPhoto_MouseLeave);
            this.diaporama1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BlockPhoto_MouseMove);
            this.diaporama1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.diaporama1_MouseDown);
            this.diaporama1.Leave += new System.EventHandler(this.BlockPhoto_Leave);
            this.diaporama1.Enter += new System.EventHandler(this.BlockPhoto_Enter);
            this.diaporama1.MouseEnter += new System.EventHandler(this.BlockPhoto_MouseEnter);
            // 
            // BlockPhoto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vName);
            this.Controls.Add(this.diaporama1);
            this.Name = "BlockPhoto";
            this.Size = new System.Drawing.Size(712, 396);
            this.MouseLeave += new System.EventHandler(this.BlockPhoto_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BlockPhoto_MouseMove);
            this.Leave += new System.EventHandler(this.BlockPhoto_Leave);
            this.Enter += new System.EventHandler(this.BlockPhoto_Enter);
            this.MouseEnter += new System.EventHandler(this.BlockPhoto_MouseEnter);
            this.ResumeLayout(false);

		}

		#endregion

		private SqlPhotosCollection.Diaporama diaporama1;
		private VegaControl.VLabel vName;
	}
}
