using Listes;
using RepCommon;
using VegaControl.Templates;

namespace Parametrage.Controls
{
    partial class ControlArrondi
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
            this.vOk = new VegaControl.Templates.VButtonTemplate();
            this.vModif = new VegaControl.Templates.VButtonTemplate();
            this.vSupp = new VegaControl.Templates.VButtonTemplate();
            this.vTooltip1 = new VegaControl.VTooltip();
            this.bBrowse1 = new Parametrage.Controls.BrowseParam();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.bColumnHeader2 = new Listes.BColumnHeader();
            this.bColumnHeader3 = new Listes.BColumnHeader();
            this.bColumnHeader4 = new Listes.BColumnHeader();
            this.bColumnHeader5 = new Listes.BColumnHeader();
            this.bColumnHeader6 = new Listes.BColumnHeader();
            this.SuspendLayout();
            // 
            // vOk
            // 
            this.vOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ajouter;
            this.vOk.IconSize = 32;
            this.vOk.Image = null;
            this.vOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vOk.ImageFromIconPack = "Creer";
            this.vOk.Location = new System.Drawing.Point(0, 212);
            this.vOk.MultiLineLabel = true;
            this.vOk.Name = "vOk";
            this.vOk.Size = new System.Drawing.Size(75, 23);
            this.vOk.TabIndex = 1;
            this.vOk.Text = "&Créer";
            this.vTooltip1.SetToolTip(this.vOk, "Crée un nouvel enregistrement");
            this.vOk.UseVisualStyleBackColor = true;
            // 
            // vModif
            // 
            this.vModif.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vModif.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modifier;
            this.vModif.IconSize = 32;
            this.vModif.Image = null;
            this.vModif.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vModif.ImageFromIconPack = "Modifier";
            this.vModif.Location = new System.Drawing.Point(81, 212);
            this.vModif.MultiLineLabel = true;
            this.vModif.Name = "vModif";
            this.vModif.Size = new System.Drawing.Size(75, 23);
            this.vModif.TabIndex = 2;
            this.vModif.Text = "&Modifier";
            this.vTooltip1.SetToolTip(this.vModif, "Modifie l\'enregistrement actuellement sélectionné");
            this.vModif.UseVisualStyleBackColor = true;
            // 
            // vSupp
            // 
            this.vSupp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vSupp.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Supprimer;
            this.vSupp.IconSize = 32;
            this.vSupp.Image = null;
            this.vSupp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vSupp.ImageFromIconPack = "Supprimer";
            this.vSupp.Location = new System.Drawing.Point(162, 212);
            this.vSupp.MultiLineLabel = true;
            this.vSupp.Name = "vSupp";
            this.vSupp.Size = new System.Drawing.Size(83, 23);
            this.vSupp.TabIndex = 3;
            this.vSupp.Text = "&Supprimer";
            this.vTooltip1.SetToolTip(this.vSupp, "Supprime l\'enregistrement actuellement sélectionné");
            this.vSupp.UseVisualStyleBackColor = true;
            // 
            // bBrowse1
            // 
            this.bBrowse1.ActiveLecture = false;
            this.bBrowse1.AllowDrop = true;
            this.bBrowse1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bBrowse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.bBrowse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.bBrowse1.BCreer = this.vOk;
            this.bBrowse1.BModifier = this.vModif;
            this.bBrowse1.BSelect = null;
            this.bBrowse1.BSupprimer = this.vSupp;
            this.bBrowse1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.bBrowse1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.bBrowse1.ColorGrille = System.Drawing.Color.LightGray;
            this.bBrowse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.bBrowse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.bBrowse1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.bBrowse1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.bBrowse1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1,
            this.bColumnHeader2,
            this.bColumnHeader3,
            this.bColumnHeader4,
            this.bColumnHeader5,
            this.bColumnHeader6});
            this.bBrowse1.FenetrePop = false;
            this.bBrowse1.ForeColor = System.Drawing.SystemColors.Control;
            this.bBrowse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.bBrowse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.bBrowse1.Location = new System.Drawing.Point(0, 0);
            this.bBrowse1.MultiSelect = true;
            this.bBrowse1.Name = "bBrowse1";
            this.bBrowse1.Quarantaine = false;
            this.bBrowse1.SelectNiveauTree = 0;
            this.bBrowse1.Size = new System.Drawing.Size(563, 206);
            this.bBrowse1.TabIndex = 0;
            this.bBrowse1.TailleHeader = 20;
            this.bBrowse1.Tailleligne = 18;
            this.bBrowse1.TailleSupHeader = 20;
            this.vTooltip1.SetToolTip(this.bBrowse1, "");
            this.bBrowse1.TreeColumn = null;
            this.bBrowse1.TypeFormSaisie = "Parametrage.Controls.FromBornArrondi,Parametrage";
            this.bBrowse1.EventApresCreation += new Listes.PEventArpreConstructeur(this.bBrowse1_EventApresCreation);
            this.bBrowse1.EventApresValidation += new System.EventHandler(this.bBrowse1_EventApresValidation);
            this.bBrowse1.EventApresSuppression += new Listes.PEventArpreConstructeur(this.bBrowse1_EventApresCreation);
            this.bBrowse1.EventApresModification += new Listes.PEventArpreConstructeur(this.bBrowse1_EventApresCreation);
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.FormatChamp = RepCommon.ColumnCasing.NUMERIQUE;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.InfoToolTip = "Seuls les montants supérieurs ou égaux à cette valeur seront arrondis";
            this.bColumnHeader1.ListView = this.bBrowse1;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.PosIndex = 0;
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "Valeur de référence";
            this.bColumnHeader1.Width = 112;
            // 
            // bColumnHeader2
            // 
            this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader2.FormatChamp = RepCommon.ColumnCasing.ANY;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this.bBrowse1;
            this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.PosIndex = 1;
            this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.Text = "Type d\'arrondi";
            this.bColumnHeader2.Width = 87;
            // 
            // bColumnHeader3
            // 
            this.bColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader3.FormatChamp = RepCommon.ColumnCasing.NUMERIQUE;
            this.bColumnHeader3.IconPackImg = null;
            this.bColumnHeader3.InfoToolTip = "Niveau d\'arrondi du premier arrondi";
            this.bColumnHeader3.ListView = this.bBrowse1;
            this.bColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader3.PosIndex = 2;
            this.bColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.Text = "Niveau d\'arrondi 1";
            this.bColumnHeader3.Width = 107;
            // 
            // bColumnHeader4
            // 
            this.bColumnHeader4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader4.FormatChamp = RepCommon.ColumnCasing.NUMERIQUE;
            this.bColumnHeader4.IconPackImg = null;
            this.bColumnHeader4.InfoToolTip = "L\'arrondi du premier niveau doit se terminer :";
            this.bColumnHeader4.ListView = this.bBrowse1;
            this.bColumnHeader4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader4.PosIndex = 3;
            this.bColumnHeader4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.Text = "Terminé par";
            this.bColumnHeader4.Width = 82;
            // 
            // bColumnHeader5
            // 
            this.bColumnHeader5.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader5.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader5.FormatChamp = RepCommon.ColumnCasing.NUMERIQUE;
            this.bColumnHeader5.IconPackImg = null;
            this.bColumnHeader5.InfoToolTip = "Niveau d\'arrondi du second arrondi";
            this.bColumnHeader5.ListView = this.bBrowse1;
            this.bColumnHeader5.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader5.PosIndex = 4;
            this.bColumnHeader5.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader5.Text = "Niveau d\'arrondi 2";
            this.bColumnHeader5.Width = 107;
            // 
            // bColumnHeader6
            // 
            this.bColumnHeader6.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader6.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader6.FormatChamp = RepCommon.ColumnCasing.NUMERIQUE;
            this.bColumnHeader6.IconPackImg = null;
            this.bColumnHeader6.InfoToolTip = "L\'arrondi du second niveau doit se terminer :";
            this.bColumnHeader6.ListView = this.bBrowse1;
            this.bColumnHeader6.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader6.PosIndex = 5;
            this.bColumnHeader6.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader6.Text = "Terminé par";
            this.bColumnHeader6.Width = 82;
            // 
            // ControlArrondi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vSupp);
            this.Controls.Add(this.vModif);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.bBrowse1);
            this.Name = "ControlArrondi";
            this.Size = new System.Drawing.Size(563, 234);
            this.vTooltip1.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        #endregion

        private BrowseParam bBrowse1;
        private BColumnHeader bColumnHeader1;
        private BColumnHeader bColumnHeader2;
        private BColumnHeader bColumnHeader3;
        private BColumnHeader bColumnHeader4;
        private BColumnHeader bColumnHeader5;
        private BColumnHeader bColumnHeader6;
        private VButtonTemplate vOk;
        private VButtonTemplate vModif;
        private VButtonTemplate vSupp;
        private VegaControl.VTooltip vTooltip1;
    }
}
