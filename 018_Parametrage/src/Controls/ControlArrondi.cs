/*
 * Shows the rounding bands of an Arrondi in an editable list whose create, modify and delete
 * buttons are bound in the designer. BrowseParam turns each BorneArrondi into a row, and the
 * Arrondi property rebinds and regenerates the list. One handler serves creation, modification and
 * deletion: it hands the current Arrondi to the FromBornArrondi entry form, then rebinds the band
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Listes;
using RepCommon;
using VegaControl;
using TemplateObjet.ParamsControl;
using TemplateObjet.ParamsControl.TypeParametre;

namespace Parametrage.Controls
{
    internal class BrowseParam : BrowseMem<BorneArrondi>
    {
        public BrowseParam()
        {

            // Each row needs ArrondireAs to hold at least two entries: columns 2 and 3 come from
            // the first, 4 and 5 from the second. An ending digit shows only when Terminer is set,
            // else the cell is null.
            AppelLigneParLigne += delegate(List<BorneArrondi> Liste, BorneArrondi DonneeDansListe, BListViewItem Ligne)
            {
                Ligne.data[0].donnee = DonneeDansListe.BorneInferieur;
                Ligne.data[1].donnee = new Object[] { DonneeDansListe.TArrondi };
                Ligne.data[2].donnee = DonneeDansListe.ArrondireAs[0].PositionVirgule;
                if (DonneeDansListe.ArrondireAs[0].Terminer)
                {
                    Ligne.data[3].donnee = DonneeDansListe.ArrondireAs[0].FinirPar;
                }
                else
                {
                    Ligne.data[3].donnee = null; 
                }

                Ligne.data[4].donnee = DonneeDansListe.ArrondireAs[1].PositionVirgule;
                if (DonneeDansListe.ArrondireAs[1].Terminer)
                {
                    Ligne.data[5].donnee = DonneeDansListe.ArrondireAs[1].FinirPar;
                }
                else
                {
                    Ligne.data[5].donnee = null; 
                }
                // The slot just past the visible columns keeps the source record; with six columns
                // that is data[6].
                Ligne.data[Columns.Count].donnee = DonneeDansListe;
            };
        }


    }
    public partial class ControlArrondi : VUserControl
    {
        private Arrondi _Arrondi = new Arrondi();

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Arrondi Arrondi
        {
            get { return _Arrondi; }
            set
            {
                _Arrondi = value;
                bBrowse1.ActiveFocus = false;
                bBrowse1.Liste = _Arrondi.BorneArrondis;
                bBrowse1.GeneListeNonThread();
            }
        }

        [Description("Retourne ou définit l'événement se produisant à la validation de la fenêtre de saisie. Juste avant le rafraîchissement de la liste"),
        Category("Event Browse"),
        Browsable(true)]
        public event EventHandler EventApresValidation;

        public ControlArrondi()
        {
            InitializeComponent();
            bColumnHeader2.procStyle = ProcedureFormatage.PEnum;
        }

        /// <summary>
        /// Binds the band list without regenerating it, unlike the Arrondi setter.
        /// </summary>
        public ControlArrondi(Arrondi Arrondi): this()
        {
            _Arrondi = Arrondi;
            bBrowse1.Liste = _Arrondi.BorneArrondis;
        }

        /// <summary>
        /// The cast assumes the entry form is a FromBornArrondi, as TypeFormSaisie names it in the
        /// designer.
        /// </summary>
        private void bBrowse1_EventApresCreation(object sender, EventRecord e)
        {
            ((FromBornArrondi)e.CtrlModif)._Arrondi = _Arrondi;
            bBrowse1.Liste = _Arrondi.BorneArrondis;
        }

        private void bBrowse1_EventApresValidation(object sender, EventArgs e)
        {
            if (EventApresValidation != null)
            {
                EventApresValidation(sender, e);
            }
        }
    }
}
