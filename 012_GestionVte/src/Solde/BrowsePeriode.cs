/*
 * Lists the periods as a two-column grid of number and day count, where only the day count can be
 * edited as a whole number and is written back to the row's Periode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Listes;
using Port;
using RepCommon;
using AvTextBox;
using System.Drawing;
using System.Drawing.Design;
using static norteRo.Metier.Mouvement.MetierSolde;

namespace GestionVte.Solde
{
    #region BrowsePeriode
    internal class BrowsePeriode : BrowseMem<Periode>
    {
        #region Initialisation
        public BrowsePeriode()
        {
            InitializeComponent();
            // Zero decimal places keeps entry to whole numbers, to match Convert.ToInt32 on save.
            var Int32Tb = new AvRControlNumerique();
            Int32Tb.AvNumerique.DecimalPlaces = 0;

            ControlSaisies.Add(Int32Tb);

            AppelLigneParLigne += delegate(List<Periode> Liste, Periode DonneeDansListe, BListViewItem Ligne)
            {
                // Indices 0 and 1 follow the AddRange order: bNPeriode then bValeurPeriode.
                Ligne.data[0].donnee = DonneeDansListe.NPeriode;
                Ligne.data[1].donnee = DonneeDansListe.Valeur;
                Ligne.data[Columns.Count].donnee = DonneeDansListe;
            };

            ValideChampSaisie += delegate(object sender, EventArgsEdit e)
            {
                // No column test is needed because bValeurPeriode is the only editable column.
                Periode DonneeModif = (Periode)GetChampDeReference(e.Ligne);
                DonneeModif.Valeur = Convert.ToInt32(e.ControlSaisie.Donnee);
            };
        }

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.SuspendLayout();
            bNPeriode = new BColumnHeader();
            bValeurPeriode = new BColumnHeader();

            this.SaisieBox = true;
            this.Columns.AddRange(new BColumnHeader[] {
            bNPeriode,
            bValeurPeriode});
            this.ActiveLecture = false;

            bNPeriode.AutoTrie = false;
            bNPeriode.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bNPeriode.ColForeColor = Color.Black;
            bNPeriode.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bNPeriode.ForeColor = SystemColors.ControlText;
            bNPeriode.FormatChamp = ColumnCasing.NCASING;
            bNPeriode.IconPackImg = null;
            bNPeriode.InfoToolTip = "Numéro de démarque";
            bNPeriode.ListView = this;
            bNPeriode.MargeColumn = new Rectangle(0, 0, 0, 0);
            bNPeriode.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bNPeriode.Text = "Démarque";
            bNPeriode.Width = 160;

            bValeurPeriode.AutoTrie = false;
            bValeurPeriode.ColAlign = ContentAlignment.MiddleRight;
            bValeurPeriode.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bValeurPeriode.ColForeColor = Color.Black;
            bValeurPeriode.ColonneEdit = true;
            bValeurPeriode.TypeSaisie = (int)TypeSaisieBox.SAISIE;
            bValeurPeriode.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bValeurPeriode.ForeColor = SystemColors.ControlText;
            bValeurPeriode.FormatChamp = ColumnCasing.NCASING;
            bValeurPeriode.IconPackImg = null;
            bValeurPeriode.InfoToolTip = "Durée de la démarque en nombre de jours";
            bValeurPeriode.ListView = this;
            bValeurPeriode.MargeColumn = new Rectangle(0, 0, 0, 0);
            bValeurPeriode.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bValeurPeriode.Text = "Jours";
            bValeurPeriode.Width = 60;

            this.ResumeLayout();
        }
        #endregion
        #region Column
        private BColumnHeader bNPeriode;
        private BColumnHeader bValeurPeriode;
        
        #endregion
        #endregion
    }
    #endregion
}
