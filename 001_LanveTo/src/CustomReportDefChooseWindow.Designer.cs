using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanveTo
{
    partial class CustomReportDefChooseWindow
    {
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
            this.vButtonTemplateSelect = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateImport = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.SuspendLayout();
            // 
            // browseColumnHeader1
            // 
            this.browseColumnHeader1.ChampSQL = "d.libelle";
            this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader1.IconPackImg = null;
            this.browseColumnHeader1.ListView = this.browse1;
            this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.Text = "Nom du fichier de paramétrage";
            this.browseColumnHeader1.Width = 300;
            // 
            // browse1
            // 
            this.browse1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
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
            this.browseColumnHeader1});
            this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse1.GuidBrowse = "{FDE78827-2CD6-423E-B79A-F8E7A33BB8FA}";
            this.browse1.LinkedTabForms = null;
            this.browse1.Location = new System.Drawing.Point(12, 12);
            this.browse1.Metro = false;
            this.browse1.Name = "browse1";
            this.browse1.SelectNiveauTree = 0;
            this.browse1.Size = new System.Drawing.Size(558, 196);
            this.browse1.SqlAddColSelect = "d.uid, d.libelle";
            this.browse1.SqlAddTable = "definitions AS d";
            this.browse1.SqlAddWhere = "(d.category = 8 AND d.no_profil IS NULL)";
            this.browse1.SqlChampDeReference = "d.no_definitions";
            this.browse1.SQLLien = "";
            this.browse1.SupportLocalization = false;
            this.browse1.TabIndex = 0;
            this.browse1.TailleHeader = 20;
            this.browse1.Tailleligne = 18;
            this.browse1.TailleSupHeader = 20;
            this.browse1.Text = "browse1";
            this.vToolTip.SetToolTip(this.browse1, "");
            this.browse1.TreeColumn = null;
            this.browse1.TypeFormSaisie = "";
            // 
            // vButtonTemplateSelect
            // 
            this.vButtonTemplateSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateSelect.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.FormOk;
            this.vButtonTemplateSelect.IconSize = 32;
            this.vButtonTemplateSelect.Image = null;
            this.vButtonTemplateSelect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateSelect.ImageFromIconPack = "Ok";
            this.vButtonTemplateSelect.Location = new System.Drawing.Point(398, 214);
            this.vButtonTemplateSelect.MultiLineLabel = true;
            this.vButtonTemplateSelect.Name = "vButtonTemplateSelect";
            this.vButtonTemplateSelect.Size = new System.Drawing.Size(91, 23);
            this.vButtonTemplateSelect.TabIndex = 1;
            this.vButtonTemplateSelect.Text = "Sé&lectionner";
            this.vToolTip.SetToolTip(this.vButtonTemplateSelect, "Sélectionne l\'élément");
            this.vButtonTemplateSelect.UseVisualStyleBackColor = true;
            this.vButtonTemplateSelect.Click += new System.EventHandler(this.vButtonTemplateSelect_Click);
            // 
            // vButtonTemplateImport
            // 
            this.vButtonTemplateImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonTemplateImport.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Creer;
            this.vButtonTemplateImport.IconSize = 32;
            this.vButtonTemplateImport.Image = null;
            this.vButtonTemplateImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateImport.ImageFromIconPack = "Creer";
            this.vButtonTemplateImport.Location = new System.Drawing.Point(12, 214);
            this.vButtonTemplateImport.MultiLineLabel = true;
            this.vButtonTemplateImport.Name = "vButtonTemplateImport";
            this.vButtonTemplateImport.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateImport.TabIndex = 2;
            this.vButtonTemplateImport.Text = "&Créer";
            this.vToolTip.SetToolTip(this.vButtonTemplateImport, "Crée un nouvel enregistrement");
            this.vButtonTemplateImport.UseVisualStyleBackColor = true;
            this.vButtonTemplateImport.Click += new System.EventHandler(this.vButtonTemplateImport_Click);
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Stop;
            this.vButtonTemplateCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonTemplateCancel.IconSize = 32;
            this.vButtonTemplateCancel.Image = null;
            this.vButtonTemplateCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateCancel.ImageFromIconPack = "Annuler";
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(495, 214);
            this.vButtonTemplateCancel.MultiLineLabel = true;
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateCancel.TabIndex = 3;
            this.vButtonTemplateCancel.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // CustomReportDefChooseWindow
            // 
            this.AcceptButton = this.vButtonTemplateSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateCancel;
            this.ClientSize = new System.Drawing.Size(582, 249);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vButtonTemplateImport);
            this.Controls.Add(this.vButtonTemplateSelect);
            this.Controls.Add(this.browse1);
            this.Name = "CustomReportDefChooseWindow";
            this.Text = "Sélection d\'un fichier de paramétrage";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        #endregion

        private Browse.BrowseColumnHeader browseColumnHeader1;
        private Browse.Browse browse1;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateSelect;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateImport;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
    }
}
