/*
 * Shows a list of sizes in two columns, position and label, and styles both cells of each row the
 * same way according to the size's state. The constructor registers a per-row callback that fills
 * the cells, and UpdateIU reapplies the user's theme font to the first style before running the
 * base refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Listes;
using Parametre;
using Taille = norteRo.Metier.Mouvement.MetierModele.Taille;
using TemplateObjet;

namespace FicheStock.Modele
{
    class GtModif : BrowseMem<Taille>
    {
        private BColumnHeader bPosition;
        private BColumnHeader bTaille;
        private BStyle bStyle1;
        private BStyle bStyle2;

        public GtModif()
        {
            InitializeComponent();
            this.AppelLigneParLigne += delegate(List<Taille> Liste, Taille DonneeDansListe, BListViewItem Ligne)
            {
                Ligne.data[bPosition.Index].donnee = DonneeDansListe.OrdreTaille;
                // Existe is tested first, so it wins even when No_LibTaille has no value; with
                // Existe false and no No_LibTaille, the cell gets TailleDispo.
                Ligne.data[bPosition.Index].Apparence =
                DonneeDansListe.Existe ? BListViewModule.ApparenceTyp.TailleExiste : !DonneeDansListe.No_LibTaille.HasValue ? BListViewModule.ApparenceTyp.TailleDispo : BListViewModule.ApparenceTyp.Normal;
                Ligne.data[bTaille.Index].donnee = DonneeDansListe.LibTaille;
                Ligne.data[bTaille.Index].Apparence =
                DonneeDansListe.Existe ? BListViewModule.ApparenceTyp.TailleExiste : !DonneeDansListe.No_LibTaille.HasValue ? BListViewModule.ApparenceTyp.TailleDispo : BListViewModule.ApparenceTyp.Normal;
            };
        }

        private void InitializeComponent()
        {
            this.bPosition = new Listes.BColumnHeader();
            this.bTaille = new Listes.BColumnHeader();
            this.bStyle1 = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.SuspendLayout();
            // 
            // bPosition
            // 
            this.bPosition.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPosition.ColForeColor = System.Drawing.Color.Black;
            this.bPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPosition.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPosition.FormatChamp = RepCommon.ColumnCasing.NoModif;
            this.bPosition.IconPackImg = null;
            this.bPosition.InfoToolTip = "Position dans la grille de taille";
            this.bPosition.ListView = this;
            this.bPosition.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPosition.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPosition.Text = "Position";
            this.bPosition.Width = 60;
            // 
            // bTaille
            // 
            this.bTaille.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.ColForeColor = System.Drawing.Color.Black;
            this.bTaille.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTaille.FormatChamp = RepCommon.ColumnCasing.MinuscAMaj;
            this.bTaille.IconPackImg = null;
            this.bTaille.InfoToolTip = "Libelle de la taille";
            this.bTaille.ListView = this;
            this.bTaille.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTaille.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.Text = "Tailles";
            this.bTaille.Width = 60;
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.White;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.EcritureStyleDefaut = false;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = System.Drawing.Color.Red;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = System.Drawing.Color.Red;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.EcritureStyleDefaut = false;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.Color.LightGray;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = System.Drawing.Color.LightGray;
            // 
            // GtModif
            // 
            this.ActiveBoldRecherche = false;
            this.ActiveLecture = false;
            this.ColumnMove = false;
            this.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bPosition,
            this.bTaille});
            this.HeaderCliquable = false;
            this.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle1,
            this.bStyle2});
            this.TailleHeader = 20;
            this.Tailleligne = 18;
            this.TailleSupHeader = 20;
            this.Controls.SetChildIndex(this.vPanelRecherche, 0);
            this.ResumeLayout(false);

        }

        public override void UpdateIU(UserConfort UserConfort)
        {
            // Only bStyle1 follows the theme font; bStyle2 keeps its fixed font.
            this.bStyle1.Font = new System.Drawing.Font(CurrentUser.Params.Theme.ParamsFontLigne.FontFamily, CurrentUser.Params.Theme.ParamsFontLigne.Size);
            base.UpdateIU(UserConfort);
        }
    }
}
