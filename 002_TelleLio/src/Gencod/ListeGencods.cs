/*
 * In-memory grid of barcode entries, one row per TypeGencod item. The constructor wires the
 * per-row callback and registers the SaisieGencod editor in ControlSaisies. The grid then calls
 * _AppelLigneParLigne for each item to fill its cells.
 */
using Listes;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Metier_GenSous = norteRo.Metier.Mouvement.MetierGencod.TypeGencod;
using norteRo.Metier.Mouvement;

namespace TelleLio.Gencod
{
	public class ListeGencods : BrowseMem<Metier_GenSous>
    {
        private IContainer components;
        private SaisieGencod _SaisieGencod = new SaisieGencod();
        [Browsable(false)]
        public SaisieGencod SaisieGencod { get { return _SaisieGencod; } }

        public ListeGencods()
        {
            InitializeComponent();
            AppelLigneParLigne += new TAppelLigneParLigne(_AppelLigneParLigne);
            ControlSaisies.Add(_SaisieGencod);
        }

        private void _AppelLigneParLigne(List<Metier_GenSous> Liste, Metier_GenSous DonneeDansListe, BListViewItem Ligne)
        {
            // The size column gets an order/label pair, presumably letting it sort by order while
            // displaying the label.
            Ligne.data[0].donnee = new object[] { DonneeDansListe.Taille.OrdreTaille, DonneeDansListe.Taille.LibTaille };
            Ligne.data[1].donnee = DonneeDansListe.Gencod;
            // Index Columns.Count is one past the last visible column; it keeps the item itself so
            // a row maps back to its data.
            Ligne.data[Columns.Count].donnee = DonneeDansListe;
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
            components = new Container();
        }
    }
}
