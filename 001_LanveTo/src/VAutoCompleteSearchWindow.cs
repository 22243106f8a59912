/*
 * Builds a fixed-size popup form, with no control box, icon or saved position, whose whole client
 * area is a docked single-column list view captioned as search results; the list view is public so
 * that calling code can fill and read it directly.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm;
using Listes;
using utilitaires;
using VegaControl;
using RepGestionBase;
using System.ComponentModel;
using AvPlugIn;
using AvTextBox;
using RepGestionSQL;
using AvFilters.Renderers;

namespace LanveTo
{
    /// <summary>
    /// Fenêtre qui va afficher les résultats de la recherche
    /// </summary>
    internal class VAutoCompleteSearchWindow : VForm
    {
        private System.ComponentModel.IContainer components;

        public Listes.BListView bListView;

        private Listes.BColumnHeader bColumnHeader1;

        private Listes.BStyle bStyle1;

        private Listes.BStyle bStyle2;

        public VAutoCompleteSearchWindow()
        {
            InitializeComponent();
        }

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
            this.bListView = new Listes.BListView();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.bStyle1 = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.SuspendLayout();
            // 
            // bListView
            // 
            this.bListView.BackColor_ligne1 = System.Drawing.SystemColors.Window;
            this.bListView.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.bListView.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.bListView.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.bListView.ColorGrille = System.Drawing.Color.LightGray;
            this.bListView.ColorPreSelectFond = System.Drawing.Color.FromArgb(224, 238, 249);
            this.bListView.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.bListView.ColorSelectFond = System.Drawing.Color.FromArgb(160, 208, 246);
            this.bListView.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.bListView.Columns.AddRange(new Listes.BColumnHeader[] { this.bColumnHeader1 });
            this.bListView.Dock = DockStyle.Fill;
            this.bListView.FenetrePop = false;
            this.bListView.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.bListView.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.bListView.HeaderCliquable = false;
            this.bListView.LigneColorFix = true;
            this.bListView.Location = new System.Drawing.Point(0, 0);
            this.bListView.Metro = false;
            this.bListView.Name = "bListView";
            this.bListView.Size = new System.Drawing.Size(222, 255);
            this.bListView.StyleCase.AddRange(new Listes.BStyle[] { this.bStyle1, this.bStyle2 });
            this.bListView.TabIndex = 0;
            this.bListView.TailleHeader = 20;
            this.bListView.Tailleligne = 18;
            this.bListView.TailleSupHeader = 20;
            this.bListView.Text = "bListView";
            this.vToolTip.SetToolTip(this.bListView, "");
            this.bListView.TreeColumn = null;
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.bListView;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "Résultats de la recherche :";
            this.bColumnHeader1.Width = 217;
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.White;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.Bordure = AnchorStyles.Bottom;
            this.bStyle2.CadreColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // VAutoCompleteSearchWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(222, 255);
            this.ControlBox = false;
            this.Controls.Add(this.bListView);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "VAutoCompleteSearchWindow";
            this.SauvePos = false;
            this.ShowIcon = false;
            this.Text = "";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
        }
    }
}
