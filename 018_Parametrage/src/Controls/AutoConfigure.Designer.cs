using VegaControl;

namespace Parametrage.Controls
{
    partial class AutoConfigure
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
            this.vNom = new VegaControl.VLabel();
            this.avEnum = new VegaControl.AvComboBoxEnum();
            this.vDefaut = new VegaControl.VButton();
            this.tooltip = new VegaControl.VTooltip();
            this.SuspendLayout();
            // 
            // vNom
            // 
            this.vNom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vNom.BackColor = System.Drawing.SystemColors.Control;
            this.vNom.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNom.Location = new System.Drawing.Point(0, 0);
            this.vNom.Name = "vNom";
            this.vNom.Size = new System.Drawing.Size(174, 21);
            this.vNom.TabIndex = 0;
            this.vNom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tooltip.SetToolTip(this.vNom, "");
            // 
            // avEnum
            // 
            this.avEnum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.avEnum.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avEnum.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avEnum.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avEnum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avEnum.Enumeration = "";
            this.avEnum.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avEnum.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avEnum.FormattingEnabled = true;
            this.avEnum.Location = new System.Drawing.Point(183, 0);
            this.avEnum.Name = "avEnum";
            this.avEnum.Size = new System.Drawing.Size(191, 21);
            this.avEnum.TabIndex = 1;
            this.tooltip.SetToolTip(this.avEnum, "");
            this.avEnum.SelectedIndexChanged += new System.EventHandler(this.avEnum_SelectedIndexChanged);
            this.avEnum.DropDown += new System.EventHandler(this.avEnum_DropDown);
            this.avEnum.DataChanged += new System.EventHandler(this.avEnum_DataChanged);
            // 
            // vDefaut
            // 
            this.vDefaut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vDefaut.IconSize = 32;
            this.vDefaut.ImageFromIconPack = "defaulticon";
            this.vDefaut.Location = new System.Drawing.Point(380, 0);
            this.vDefaut.MultiLineLabel = true;
            this.vDefaut.Name = "vDefaut";
            this.vDefaut.Size = new System.Drawing.Size(21, 21);
            this.vDefaut.TabIndex = 2;
            this.vDefaut.TabStop = false;
            this.tooltip.SetToolTip(this.vDefaut, "Force la reconfiguration par défaut");
            this.vDefaut.UseVisualStyleBackColor = true;
            this.vDefaut.Click += new System.EventHandler(this.vDefaut_Click);
            // 
            // AutoConfigure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vDefaut);
            this.Controls.Add(this.avEnum);
            this.Controls.Add(this.vNom);
            this.Name = "AutoConfigure";
            this.Size = new System.Drawing.Size(401, 21);
            this.tooltip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        #endregion

        private VLabel vNom;
        private AvComboBoxEnum avEnum;
        private VButton vDefaut;
        private VTooltip tooltip;

    }
}
