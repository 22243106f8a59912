using VegaControl;
namespace LanveTo
{
	partial class Categoriseur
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
            vButtonRoot = new VegaControl.VButton();
            vPanelArbo = new VegaControl.VPanel();
            vAutoCompleteSearch1 = new VAutoCompleteSearch();
            vListViewIcones1 = new VListViewIcones();
            SuspendLayout();
            // 
            // vButtonRoot
            // 
            vButtonRoot.IconSize = 32;
            vButtonRoot.ImageFromIconPack = "defaulticon";
            vButtonRoot.Location = new System.Drawing.Point(0, 3);
            vButtonRoot.MultiLineLabel = true;
            vButtonRoot.Name = "vButtonRoot";
            vButtonRoot.Size = new System.Drawing.Size(23, 23);
            vButtonRoot.TabIndex = 1;
            vButtonRoot.UseVisualStyleBackColor = true;
            vButtonRoot.Click += vButtonRoot_Click;
            // 
            // vPanelArbo
            // 
            vPanelArbo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            vPanelArbo.BackColor = System.Drawing.SystemColors.Control;
            vPanelArbo.Location = new System.Drawing.Point(27, 3);
            vPanelArbo.Name = "vPanelArbo";
            vPanelArbo.Size = new System.Drawing.Size(296, 23);
            vPanelArbo.TabIndex = 2;
            // 
            // vAutoCompleteSearch1
            // 
            vAutoCompleteSearch1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            vAutoCompleteSearch1.Location = new System.Drawing.Point(330, 6);
            vAutoCompleteSearch1.Name = "vAutoCompleteSearch1";
            vAutoCompleteSearch1.Size = new System.Drawing.Size(150, 20);
            vAutoCompleteSearch1.TabIndex = 3;
            vAutoCompleteSearch1.FoundSelected += vAutoCompleteSearch1_FoundSelected;
            vAutoCompleteSearch1.Search += vAutoCompleteSearch1_Search;
            // 
            // vListViewIcones1
            // 
            vListViewIcones1.AllowDrop = true;
            vListViewIcones1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            vListViewIcones1.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            vListViewIcones1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            vListViewIcones1.ColorDisable = System.Drawing.SystemColors.GrayText;
            vListViewIcones1.ColorGrille = System.Drawing.Color.LightGray;
            vListViewIcones1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            vListViewIcones1.ColorSelectFond = System.Drawing.Color.FromArgb(185, 203, 231);
            vListViewIcones1.DefaultItemImage = "Traitement16";
            vListViewIcones1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            vListViewIcones1.ForeColor = System.Drawing.SystemColors.WindowText;
            vListViewIcones1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            vListViewIcones1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            vListViewIcones1.FullRowSelect = true;
            vListViewIcones1.HeaderImageList = null;
            vListViewIcones1.HideSelection = false;
            vListViewIcones1.LabelEdit = true;
            vListViewIcones1.Location = new System.Drawing.Point(0, 32);
            vListViewIcones1.MultiSelect = false;
            vListViewIcones1.Name = "vListViewIcones1";
            vListViewIcones1.SelectedItem = null;
            vListViewIcones1.Size = new System.Drawing.Size(483, 275);
            vListViewIcones1.TabIndex = 0;
            vListViewIcones1.UseCompatibleStateImageBehavior = false;


            // 
            // Categoriseur
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(vAutoCompleteSearch1);
            Controls.Add(vPanelArbo);
            Controls.Add(vButtonRoot);
            Controls.Add(vListViewIcones1);
            Name = "Categoriseur";
            Size = new System.Drawing.Size(483, 310);
            ResumeLayout(false);
        }

        #endregion

        private VegaControl.VButton vButtonRoot;
        private VegaControl.VPanel vPanelArbo;
        private VAutoCompleteSearch vAutoCompleteSearch1;
    }
}
