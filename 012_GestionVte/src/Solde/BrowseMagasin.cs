/*
 * Shows one row per store in a checkable list with a company column and up to six start dates plus
 * an end date, and writes edited dates back to the row's SoldeMagasin. The constructor wires four
 * handlers: one fills each row, one copies checkbox state to SelectMagasin, one allows editing
 * only on checked rows, and one stores entered dates and redraws the row. InitPeriode hides or
 * shows date columns according to the number of periods.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ManagedReports;
using Reports;
using Listes;
using System.Drawing;
using System;
using AvTextBox;

using RepCommon;
using static norteRo.Metier.Mouvement.MetierSolde;
using Browse;
using Timer = System.Timers.Timer;


namespace GestionVte.Solde
{
    internal class BrowseMagasin : BrowseMem<SoldeMagasin>
    {
        
        public BrowseMagasin()
        {
            InitializeComponent();

            AutoFormat.ForceFormat(bMagasin, FormatHeaderType.VALEUR);
            ControlSaisies.Add(new AvRControlDate());

            // Fills a row from its SoldeMagasin, and the slot just past the last column keeps the
            // object itself.
            AppelLigneParLigne += delegate(List<SoldeMagasin> Liste, SoldeMagasin DonneeDansListe, BListViewItem Ligne)
            {
                Ligne.data[bMagasin.Index].donnee = DonneeDansListe.NomMagasin;
                Ligne.data[bMagasin.Index].Check = DonneeDansListe.SelectMagasin ? CheckState.Checked : CheckState.Unchecked;
                // NomMagasin must hold an object array with at least four entries, otherwise the
                // cast or the index throws.
                Ligne.data[bSociete.Index].donnee = ((object[])DonneeDansListe.NomMagasin)[3];
                Ligne.data[bDate1.Index].donnee = DonneeDansListe.Date1;
                Ligne.data[bDate2.Index].donnee = DonneeDansListe.Date2;
                Ligne.data[bDate3.Index].donnee = DonneeDansListe.Date3;
                Ligne.data[bDate4.Index].donnee = DonneeDansListe.Date4;
                Ligne.data[bDate5.Index].donnee = DonneeDansListe.Date5;
                Ligne.data[bDate6.Index].donnee = DonneeDansListe.Date6;
                Ligne.data[bDate_fin.Index].donnee = DonneeDansListe.DateFin;
                Ligne.data[Columns.Count].donnee = DonneeDansListe;
            };

            EvCheckBoxChange += delegate(object sender, EventArgsCheckBox e)
            {
                foreach (BListViewItem item in e.Items)
                {
                    var Donnee = (SoldeMagasin)GetChampDeReference(item);
                    // Copies each changed checkbox into SelectMagasin, so the selection lives on
                    // the data rather than only in the grid.
                    Donnee.SelectMagasin = item.data[bMagasin.Index].Check == CheckState.Checked;
                    if (item.data[bMagasin.Index].Check != (Donnee.SelectMagasin ? CheckState.Checked : CheckState.Unchecked))
                        item.data[bMagasin.Index].Check = Donnee.SelectMagasin ? CheckState.Checked : CheckState.Unchecked;
                }
            };

            EvColonneEdit += delegate(object sender, EventArgsEdit e)
            {
                // data[0] is bMagasin, the first column added, so an unchecked store row rejects
                // every cell edit.
                if (Items[e.Ligne].data[0].Check != CheckState.Checked)
                {
                    e.Valide = false;
                    return;
                }
                e.Valide = true;
            };

            // Only bDate1 and bDate_fin are written back, as they are the two columns with
            // ColonneEdit set; Convert.ToDateTime throws on unparsable text. The row is then
            // refilled so it shows the stored value.
            ValideChampSaisie += delegate(object sender, EventArgsEdit e)
            {
                SoldeMagasin DonneeModif = (SoldeMagasin)GetChampDeReference(e.Ligne);
                if (e.Column == bDate1)
                    DonneeModif.Date1 = Convert.ToDateTime(e.ControlSaisie.Donnee);
                if (e.Column == bDate_fin)
                    DonneeModif.DateFin = Convert.ToDateTime(e.ControlSaisie.Donnee);
                OnAppelLigneParLigne(Liste, DonneeModif, Items[e.Ligne]);
            };
        }

        #region Initialisation
        private void InitializeComponent()
        {
            this.SuspendLayout();

            bMagasin = new BColumnHeader();
            bSociete = new BColumnHeader();
            bDate1= new BColumnHeader();
            bDate2 = new BColumnHeader();
            bDate3 = new BColumnHeader();
            bDate4 = new BColumnHeader();
            bDate5 = new BColumnHeader();
            bDate6 = new BColumnHeader();
            bDate_fin = new BColumnHeader();

            Columns.AddRange(new BColumnHeader[] {
            bMagasin,
            bSociete,
            bDate1,
            bDate2,
            bDate3,
            bDate4,
            bDate5,
            bDate6,
                bDate_fin});
            this.ActiveLecture = false;

            bMagasin.CheckBox = true;
            bMagasin.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bMagasin.ColForeColor = Color.Black;
            bMagasin.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bMagasin.ForeColor = SystemColors.ControlText;
            bMagasin.IconPackImg = null;
            bMagasin.ListView = this;
            bMagasin.MargeColumn = new Rectangle(0, 0, 0, 0);
            bMagasin.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bMagasin.Width = 90;
            bMagasin.ImageIndex = 0;

            bSociete.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bSociete.ColForeColor = Color.Black;
            bSociete.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bSociete.ForeColor = SystemColors.ControlText;
            bSociete.IconPackImg = null;
            bSociete.ListView = this;
            bSociete.MargeColumn = new Rectangle(0, 0, 0, 0);
            bSociete.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bSociete.Width = 90;
            bSociete.FormatChamp = ColumnCasing.NORMAL;
            bSociete.Text = "Sociétés";

            bDate1.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate1.ColForeColor = Color.Black;
            bDate1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate1.ForeColor = SystemColors.ControlText;
            bDate1.FormatChamp = ColumnCasing.DATE;
            bDate1.IconPackImg = null;
            bDate1.InfoToolTip = "Date début 1er démarque";
            bDate1.ListView = this;
            bDate1.MargeColumn = new Rectangle(0, 0, 0, 0);
            bDate1.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate1.Text = "Date 1er";
            bDate1.TypeSaisie = (int)TypeSaisieBox.SAISIE;
            bDate1.ColonneEdit = true;
            bDate1.Width = 60;

            bDate2.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate2.ColForeColor = Color.Black;
            bDate2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate2.ForeColor = SystemColors.ControlText;
            bDate2.FormatChamp = ColumnCasing.DATE;
            bDate2.IconPackImg = null;
            bDate2.InfoToolTip = "Date début 2ème démarque";
            bDate2.ListView = this;
            bDate2.MargeColumn = new Rectangle(0, 0, 0, 0);
            bDate2.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate2.Text = "Date 2éme";
            bDate2.TypeSaisie = (int)TypeSaisieBox.SAISIE;
            bDate2.Width = 60;

            bDate3.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate3.ColForeColor = Color.Black;
            bDate3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate3.ForeColor = SystemColors.ControlText;
            bDate3.FormatChamp = ColumnCasing.DATE;
            bDate3.IconPackImg = null;
            bDate3.InfoToolTip = "Date début 3ème démarque";
            bDate3.ListView = this;
            bDate3.MargeColumn = new Rectangle(0, 0, 0, 0);
            bDate3.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate3.Text = "Date 3éme";
            bDate3.TypeSaisie = (int)TypeSaisieBox.SAISIE;
            bDate3.Width = 60;

            bDate4.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate4.ColForeColor = Color.Black;
            bDate4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate4.ForeColor = SystemColors.ControlText;
            bDate4.FormatChamp = ColumnCasing.DATE;
            bDate4.IconPackImg = null;
            bDate4.InfoToolTip = "Date début 4ème démarque";
            bDate4.ListView = this;
            bDate4.MargeColumn = new Rectangle(0, 0, 0, 0);
            bDate4.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate4.Text = "Date 4éme";
            bDate4.TypeSaisie = (int)TypeSaisieBox.SAISIE;
            bDate4.Width = 60;

            bDate5.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate5.ColForeColor = Color.Black;
            bDate5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate5.ForeColor = SystemColors.ControlText;
            bDate5.FormatChamp = ColumnCasing.DATE;
            bDate5.IconPackImg = null;
            bDate5.InfoToolTip = "Date début 5ème démarque";
            bDate5.ListView = this;
            bDate5.MargeColumn = new Rectangle(0, 0, 0, 0);
            bDate5.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate5.Text = "Date 5éme";
            bDate5.TypeSaisie = (int)TypeSaisieBox.SAISIE;
            bDate5.Width = 60;

            bDate6.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate6.ColForeColor = Color.Black;
            bDate6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate6.ForeColor = SystemColors.ControlText;
            bDate6.FormatChamp = ColumnCasing.DATE;
            bDate6.IconPackImg = null;
            bDate6.InfoToolTip = "Date début 6ème démarque";
            bDate6.ListView = this;
            bDate6.MargeColumn = new Rectangle(0, 0, 0, 0);
            bDate6.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate6.Text = "Date 6éme";
            bDate6.TypeSaisie = (int)TypeSaisieBox.SAISIE;
            bDate6.Width = 60;

            bDate_fin.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate_fin.ColForeColor = Color.Black;
            bDate_fin.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate_fin.ForeColor = SystemColors.ControlText;
            bDate_fin.FormatChamp = ColumnCasing.DATE;
            bDate_fin.IconPackImg = null;
            bDate_fin.InfoToolTip = "Date de fin du plan";
            bDate_fin.ListView = this;
            bDate_fin.MargeColumn = new Rectangle(0, 0, 0, 0);
            bDate_fin.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bDate_fin.Text = "Date de fin";
            bDate_fin.TypeSaisie = (int)TypeSaisieBox.SAISIE;
            bDate_fin.ColonneEdit = true;
            bDate_fin.Width = 60;

            FenetrePop = true;

            this.ResumeLayout();
        }
        #endregion

        #region BColumn

        private BColumnHeader bMagasin;
        private BColumnHeader bSociete;
        private BColumnHeader bDate1;
        private BColumnHeader bDate2;
        private BColumnHeader bDate3;
        private BColumnHeader bDate4;
        private BColumnHeader bDate5;
        private BColumnHeader bDate6;
        private BColumnHeader bDate_fin;

        #endregion

        /// <summary>
        /// NonVisible true hides a column. Check is kept only when NDemarque is 1; any other count
        /// forces it false, so dates 1 through NDemarque and the end date are shown. Example:
        /// NDemarque 3 with Check true shows Date1, Date2, Date3 and Date de fin and hides 4 to 6.
        /// With NDemarque 1 and Check true, every date column is hidden.
        /// </summary>
        public void InitPeriode(int NDemarque, bool Check)
        {
            if (NDemarque != 1)
                Check = false;

            // The try/finally pairs BeginUpdate with EndUpdate even if a step throws, so redrawing
            // is always resumed.
            BeginUpdate();
            try
            {

                bDate1.NonVisible = Check;
                bDate_fin.NonVisible = Check;

                // A value outside 1 to 6 matches no case, leaving bDate2 to bDate6 as they were.
                switch (NDemarque)
                {
                    case 1: { bDate2.NonVisible = true; bDate3.NonVisible = true; bDate4.NonVisible = true; bDate5.NonVisible = true; bDate6.NonVisible = true;  break; }
                    case 2: { bDate2.NonVisible = Check; bDate3.NonVisible = true; bDate4.NonVisible = true; bDate5.NonVisible = true; bDate6.NonVisible = true; break; }
                    case 3: { bDate2.NonVisible = Check; bDate3.NonVisible = Check; bDate4.NonVisible = true; bDate5.NonVisible = true; bDate6.NonVisible = true; break; }
                    case 4: { bDate2.NonVisible = Check; bDate3.NonVisible = Check; bDate4.NonVisible = Check; bDate5.NonVisible = true; bDate6.NonVisible = true; break; }
                    case 5: { bDate2.NonVisible = Check; bDate3.NonVisible = Check; bDate4.NonVisible = Check; bDate5.NonVisible = Check; bDate6.NonVisible = true; break; }
                    case 6: { bDate2.NonVisible = Check; bDate3.NonVisible = Check; bDate4.NonVisible = Check; bDate5.NonVisible = Check; bDate6.NonVisible = Check; break; }
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
