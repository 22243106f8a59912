/*
 * Modal dialog that lists key/value pairs in a one-column browse and returns the chosen pair. The
 * pair is read as a tuple from the first two cells of the picked row. This happens both while the
 * selection changes, which raises SelectionChanged, and when OK is clicked. Cancel only closes the
 * dialog with DialogResult.Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using Listes;

namespace LanveTo
{
    /// <summary>
    /// Fenêtre de sélection personnalisé à partir d'un browse memory
    /// </summary>
    public class VBrowseMemSelect : VForm
    {
        private Tuple<string, object> _Selected;

        /// <summary>
        /// List du browse memory
        /// </summary>
        public List<Tuple<string, object>> Liste
        {
            get { return browse.Liste; }
            set { browse.Liste = value; }
        }
        /// <summary>
        /// Sélection en cours
        /// </summary>
        public Tuple<string, object> Selected
        {
            get { return _Selected; }
            set
            {
                // Only Item2 is passed to browse.GeneListe, and value itself is not stored.
                // Selected changes only through the browse selection event or OK, and value must
                // not be null.
                browse.GeneListe(value.Item2);
            }
        }

        public event EventHandler SelectionChanged;

        /// <summary>
        /// Constructeur
        /// </summary>
        public VBrowseMemSelect()
        {
            InitializeComponent();

        }
        public VBrowseMemSelect(string Explain)
        {
            InitializeComponent();
            // Replaces the default header text with the caller's explanation.
            vExplainations1.Text = Explain;
        }

        private void vButtonTemplateOk_Click(object sender, EventArgs e)
        {
            // If nothing valid is selected, Selected keeps its last value, although the dialog
            // result is still OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            if (browse.SelectValide())
                _Selected = new Tuple<string, object>(browse.SelectedItem.data[0].donnee.ToString(), browse.SelectedItem.data[1].donnee);
            Close();
        }

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void browse_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (browse.SelectValide())
            {
                _Selected = new Tuple<string, object>(browse.SelectedItem.data[0].donnee.ToString(), browse.SelectedItem.data[1].donnee);
                // Raised only for a valid selection, with null event arguments.
                if(SelectionChanged!=null)
                    SelectionChanged(this, null);
            }
        }

        private System.ComponentModel.IContainer components = null;
        private Listes.BrowseMemKeyValue browse;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateOk;
        private Listes.BColumnHeader bColumnHeaderKey;
        private VegaControl.Templates.VExplainations vExplainations1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.browse = new Listes.BrowseMemKeyValue();
            this.bColumnHeaderKey = new Listes.BColumnHeader();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateOk = new VegaControl.Templates.VButtonTemplate();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.SuspendLayout();
            // 
            // browse
            // 
            this.browse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browse.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.browse.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browse.BClone = null;
            this.browse.BCreer = null;
            this.browse.BModifier = null;
            this.browse.BSelect = null;
            this.browse.BSupprimer = null;
            this.browse.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browse.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browse.ColorGrille = System.Drawing.Color.LightGray;
            this.browse.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
            this.browse.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browse.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
            this.browse.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browse.ColumnMove = false;
            this.browse.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeaderKey});
            this.browse.FenetrePop = false;
            this.browse.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse.Location = new System.Drawing.Point(12, 35);
            this.browse.Metro = false;
            this.browse.Name = "browse";
            this.browse.NBColonne = 1;
            this.browse.SelectNiveauTree = 0;
            this.browse.Size = new System.Drawing.Size(609, 323);
            this.browse.TabIndex = 0;
            this.browse.TailleHeader = 20;
            this.browse.Tailleligne = 18;
            this.browse.TailleSupHeader = 20;
            this.browse.Text = "Sélectionnez un élément";
            this.vToolTip.SetToolTip(this.browse, "");
            this.browse.TreeColumn = null;
            this.browse.TypeFormSaisie = "";
            this.browse.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browse_SelectedIndexChanged);
            // 
            // bColumnHeaderKey
            // 
            this.bColumnHeaderKey.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderKey.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeaderKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderKey.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeaderKey.IconPackImg = null;
            this.bColumnHeaderKey.ListView = this.browse;
            this.bColumnHeaderKey.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeaderKey.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderKey.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColumnHeaderKey.Width = 300;
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(546, 364);
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.TabIndex = 7;
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vButtonTemplateOk
            // 
            this.vButtonTemplateOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vButtonTemplateOk.Location = new System.Drawing.Point(465, 364);
            this.vButtonTemplateOk.Name = "vButtonTemplateOk";
            this.vButtonTemplateOk.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vButtonTemplateOk, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplateOk.UseVisualStyleBackColor = true;
            this.vButtonTemplateOk.Click += new System.EventHandler(this.vButtonTemplateOk_Click);
            // 
            // vExplainations1
            // 
            this.vExplainations1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(12, 9);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(609, 23);
            this.vExplainations1.TabIndex = 8;
            this.vExplainations1.Text = "Sélectionnez un élément";
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations1, "");
            // 
            // VBrowseMemSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 399);
            this.Controls.Add(this.vExplainations1);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vButtonTemplateOk);
            this.Controls.Add(this.browse);
            this.Name = "VBrowseMemSelect";
            this.Text = "Sélectionnez un élément";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
        }

    }
}
