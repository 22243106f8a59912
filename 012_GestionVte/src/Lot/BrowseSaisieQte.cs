/*
 * Edits a lot per store and size, one LotPrix per row: the new sale price, its discount rate and
 * the quantity. Column 3 shows the computed price, column 4 the rate, column 5 the new price and
 * column 7 the new quantity. The rate and the new price are kept consistent as NewPv = price × (1
 * − P100). A context menu copies the selected row's price or quantity to rows sharing its store,
 * rows sharing its size, or all rows. It also holds toggles that spread a price edit automatically
 * or set every quantity to its maximum once the list is built. Any change that alters a row sets
 * Modification.
 */
using Listes;
using TemplateObjet.ParamsControl;
using TemplateObjet.ParamsControl.TypeParametre;
using MetierLotPlan = norteRo.Metier.Mouvement.MetierLotPlan;
using System.Collections.Generic;
using VegaControl;

namespace GestionVte.Lot
{
    class BrowseSaisieQte : BrowseMem<MetierLotPlan.LotPrix>
    {
        VMenuItem _PvIdMag;
        VMenuItem _PvIdTaille;
        VMenuItem _PvIdAll;

        VMenuItem _SaisieAutoMag;
        VMenuItem _SaisieAutoTaille;
        VMenuItem _SaisieAutoQteMax;

        VMenuItem _QteMax;
        VMenuItem _QteIdMag;
        VMenuItem _QteIdTaille;
        VMenuItem _QteIdAll;
        VMenuItem _AutoSaisie;
        VMenuItem _ApplicationSaisie;
        /// <summary>
        /// This separator is kept as the third entry of the context menu.
        /// </summary>
        VMenuItem _Sep = new VMenuItem("-");
        /// <summary>
        /// Automatic-spread flags. They start false; on popup the menu items' Checked state is
        /// copied from them, and each click flips one.
        /// </summary>
        internal bool _AutoMag;
        internal bool _AutoTaille;
        internal bool _AutoQteMax;
        /// <summary>
        /// Set true by any cell edit or bulk change that alters a row; nothing in this class sets
        /// it back to false.
        /// </summary>
        private bool _Modification;
        /// <summary>
        /// When zero, both the quantity cap in a cell edit and the maximum shown in column 6 are 0.
        /// </summary>
        private int _QteLot;
        private bool _Quantitatif;
        /// <summary>
        /// Rounds, to TailleDecimal decimals, the new price derived from a rate edit; it is used as
        /// soon as a rate changes.
        /// </summary>
        public Arrondi Arrondi;
        public bool Modification
        {
            get { return _Modification; }
            set { _Modification = value; }
        }
        public bool Quantitatif
        {
            get
            {
                return _Quantitatif;
            }
            set
            {
                _Quantitatif = value;
            }
        }
        public int QteLot
        {
            get { return _QteLot; }
            set { _QteLot = value; }
        }
        public BrowseSaisieQte()
        {
            AppelLigneParLigne += new TAppelLigneParLigne(BrowseSaisieQte_AppelLigneParLigne);

            // Three edit controls, told apart by type in ValideChampSaisie: monetary for the new
            // price, P100 for the rate and numeric for the quantity.
            ControlSaisies.Add(new AvTextBox.AvRControlMonetaire());

            ControlSaisies.Add(new AvTextBox.AvRControlP100());

            AvTextBox.AvRControlNumerique ControlStock = new AvTextBox.AvRControlNumerique();
            ControlSaisies.Add(ControlStock);
            ValideChampSaisie += new BListView.PEdit(BrowseSaisieQte_ValideChampSaisie);
            _PvIdMag = new VMenuItem("Prix identique pour tous les magasins");
            _PvIdMag.Click += new System.EventHandler(_PvIdMag_Click);

            _PvIdTaille = new VMenuItem("Prix identique pour tous les tailles");
            _PvIdTaille.Click += new System.EventHandler(_PvIdTaille_Click);

            _PvIdAll = new VMenuItem("Prix Identique pour tous les tailles et tous les magasins");
            _PvIdAll.Click += new System.EventHandler(_PvIdAll_Click);

            _SaisieAutoMag = new VMenuItem("Prix identique pour tous les magasins");
            _SaisieAutoMag.Click += new System.EventHandler(_SaisieAutoMag_Click);
            _SaisieAutoMag.ActiveChecked = true;

            _SaisieAutoTaille = new VMenuItem("Prix identique pour tous les tailles");
            _SaisieAutoTaille.ActiveChecked = true;
            _SaisieAutoTaille.Click += new System.EventHandler(_SaisieAutoTaille_Click);

            _QteMax = new VMenuItem("Quantité maximum");
            _QteMax.Click += new System.EventHandler(_QteMax_Click);

            _SaisieAutoQteMax = new VMenuItem("Quantité maximum");
            _SaisieAutoQteMax.Click += new System.EventHandler(_SaisieAutoQteMax_Click);
            _SaisieAutoQteMax.ActiveChecked = true;


            _AutoSaisie = new VMenuItem("Saisie automatique");
            _AutoSaisie.Popup += new System.EventHandler(_AutoSaisie_Popup);

            _ApplicationSaisie = new VMenuItem("Saisir");

            _QteIdMag = new VMenuItem("Quantité identique pour tous les magasins");
            _QteIdMag.Click += new System.EventHandler(_QteIdMag_Click);

            _QteIdTaille = new VMenuItem("Quantité identique pour tous les tailles");
            _QteIdTaille.Click += new System.EventHandler(_QteIdTaille_Click);

            _QteIdAll = new VMenuItem("Quantité identique pour tous les magasins et tous les tailles");
            _QteIdAll.Click += new System.EventHandler(_QteIdAll_Click);

            // The automatic toggles are grouped under one submenu, while the one-shot copy actions
            // go under Saisir.
            _AutoSaisie.MenuItems.AddRange(new VegaControl.VMenuItem[]{
            _SaisieAutoMag,
            _SaisieAutoTaille,
            _SaisieAutoQteMax
            });

            _ApplicationSaisie.MenuItems.AddRange(new VegaControl.VMenuItem[]{
            _PvIdAll,
            _PvIdMag,
            _PvIdTaille,
            _QteMax,
            _QteIdAll,
            _QteIdMag,
            _QteIdTaille
            });

            MBrowse.MenuItems.AddRange(new VegaControl.VMenuItem[]{
            _ApplicationSaisie,
            _AutoSaisie,
            _Sep
            });
            MBrowse.Popup += new System.EventHandler(MBrowse_Popup2);
            ApresConstructionListe += new EventBrowse(BrowseSaisieQte_ApresConstructionListe);
        }

        void _QteIdAll_Click(object sender, System.EventArgs e)
        {
            MetierLotPlan.LotPrix Lot = (MetierLotPlan.LotPrix)GetChampDeReference(Selected);
            // The quantity is read from the displayed cell of the selected row, then copied to
            // every row.
            int Qte = System.Convert.ToInt32(Items[Selected].data[7].donnee);
            QteAll(Qte);
        }

        void _QteIdTaille_Click(object sender, System.EventArgs e)
        {
            MetierLotPlan.LotPrix Lot = (MetierLotPlan.LotPrix)GetChampDeReference(Selected);
            int Qte = System.Convert.ToInt32(Items[Selected].data[7].donnee);
            // Copies to every size of the selected row's store.
            QteTaille(Qte, Lot.Magasin.No_Magasin);
        }

        void _QteIdMag_Click(object sender, System.EventArgs e)
        {
            MetierLotPlan.LotPrix Lot = (MetierLotPlan.LotPrix)GetChampDeReference(Selected);
            int Qte = System.Convert.ToInt32(Items[Selected].data[7].donnee);
            // Copies to every store that has the selected row's size.
            QteMagasin(Qte, Lot.Taille.No_LibTaille.Value);
        }

        void MBrowse_Popup2(object sender, System.EventArgs e)
        {
            // Each time the menu opens, the two submenus and the separator are pinned at its top.
            // Saisir is enabled only when SelectValide() reports a valid selection.
            _ApplicationSaisie.Index = 0;
            _AutoSaisie.Index = 1;
            _Sep.Index = 2;

            _ApplicationSaisie.Enabled = SelectValide();
        }
        /// <summary>
        /// Syncs the check marks with the flags just before the submenu is shown.
        /// </summary>
        void _AutoSaisie_Popup(object sender, System.EventArgs e)
        {
            _SaisieAutoQteMax.Checked = _AutoQteMax;
            _SaisieAutoTaille.Checked = _AutoTaille;
            _SaisieAutoMag.Checked = _AutoMag;
        }
        void _SaisieAutoQteMax_Click(object sender, System.EventArgs e)
        {
            _AutoQteMax = !_AutoQteMax;
        }
        void _QteMax_Click(object sender, System.EventArgs e)
        {
            _ForceMax();
        }
        void _SaisieAutoTaille_Click(object sender, System.EventArgs e)
        {
            _AutoTaille = !_AutoTaille;
        }
        void _SaisieAutoMag_Click(object sender, System.EventArgs e)
        {
            _AutoMag = !_AutoMag;
        }

        void _PvIdAll_Click(object sender, System.EventArgs e)
        {
            MetierLotPlan.LotPrix Lot = (MetierLotPlan.LotPrix)GetChampDeReference(Selected);
            // Column 5 holds {price, currency symbol}; only the price is copied.
            decimal Pv = System.Convert.ToDecimal(((object[])Items[Selected].data[5].donnee)[0]);
            PvAll(Pv);
        }

        void _PvIdTaille_Click(object sender, System.EventArgs e)
        {
            MetierLotPlan.LotPrix Lot = (MetierLotPlan.LotPrix)GetChampDeReference(Selected);
            decimal Pv = System.Convert.ToDecimal(((object[])Items[Selected].data[5].donnee)[0]);
            PvTaille(Pv, Lot.Magasin.No_Magasin);
        }

        void _PvIdMag_Click(object sender, System.EventArgs e)
        {
            MetierLotPlan.LotPrix Lot = (MetierLotPlan.LotPrix)GetChampDeReference(Selected);
            decimal Pv = System.Convert.ToDecimal(((object[])Items[Selected].data[5].donnee)[0]);
            PvMagasin(Pv, Lot.Taille.No_LibTaille.Value);
        }

        /// <summary>
        /// Handles a validated cell edit. A rate edit derives the price, a price edit derives the
        /// rate, and a quantity edit is capped. Only a real change marks the lot modified.
        /// </summary>
        private void BrowseSaisieQte_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            bool Modification = false;
            bool ForcMinMax = false;
            MetierLotPlan.LotPrix Lot = (MetierLotPlan.LotPrix)GetChampDeReference(e.Ligne);

            BListViewItem Item = Items[e.Ligne];
            if (e.ControlSaisie is AvTextBox.AvRControlP100)
            {
                decimal P100 = System.Convert.ToDecimal(e.ControlSaisie.Donnee);
                if (P100 != Lot.P100)
                {
                    Lot.P100 = P100;
                    // Example: a computed price of 50 and a rate of 0.2 give 50 × 0.8 = 40, then
                    // Arrondi rounds it.
                    Lot.NewPv = Arrondi.Round(Lot.CalculQtePV() * (decimal.One - P100), Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                    Item.data[5].donnee = new object[] { Lot.NewPv, Lot.Magasin.Symbole };
                    Modification = true;
                    ForcMinMax = true;
                }
            }
            else if (e.ControlSaisie is AvTextBox.AvRControlMonetaire)
            {
                // The inverse case: a new price of 40 on a computed price of 50 gives a rate of 1
                // − 40/50 = 0.2.
                decimal Pv = System.Convert.ToDecimal(((object[])e.ControlSaisie.Donnee)[0]);
                if (Pv != Lot.NewPv)
                {
                    Lot.NewPv = Pv;
                    decimal Qte = Lot.CalculQtePV();
                    // A computed price of 0 sets the rate to 0 rather than dividing by zero.
                    if (Qte != decimal.Zero)
                        Lot.P100 = decimal.One - (Pv / Qte);
                    else
                        Lot.P100 = decimal.Zero;
                    Item.data[4].donnee = Lot.P100;
                    Modification = true;
                    ForcMinMax = true;
                }
            }
            else if (e.ControlSaisie is AvTextBox.AvRControlNumerique)
            {
                int Qte = System.Convert.ToInt32(e.ControlSaisie.Donnee);
                int Max = 0;
                // The cap is the lot's computed stock plus Stock; for example 6 + 4 = 10, so
                // entering 12 stores 10. Only the upper bound is checked, and with QteLot at 0 the
                // cap is 0.
                if (_QteLot != 0)
                    Max = Lot.CalculQteStock() + Lot.Stock;
                if (Qte > Max)
                {
                    Qte = Max;
                    // The control is reset to the capped value, so the cell shows what was kept.
                    e.ControlSaisie.Donnee = Max;
                }
                if (Lot.NewQte != Qte)
                {
                    Lot.NewQte = Qte;
                    Item.data[7].donnee = Qte;
                    Modification = true;
                }
            }
            if (Modification)
                _Modification = true;
            // Only price and rate edits spread; quantity edits stay on their row.
            if (ForcMinMax)
            {
                // With both flags on, the price is copied to every row. With _AutoMag alone it
                // goes to all stores of this size, and with _AutoTaille alone to all sizes of this
                // store.
                if (_AutoMag && _AutoTaille)
                {
                    PvAll(Lot.NewPv);
                }
                else if (_AutoMag)
                {
                    PvMagasin(Lot.NewPv, Lot.Taille.No_LibTaille.Value);
                }
                else if (_AutoTaille)
                {
                    PvTaille(Lot.NewPv, Lot.Magasin.No_Magasin);
                }
            }
        }

        /// <summary>
        /// Builds a row from its LotPrix. The PAMP and prices carry the store's currency symbol so
        /// the monetary columns can show it.
        /// </summary>
        void BrowseSaisieQte_AppelLigneParLigne(List<MetierLotPlan.LotPrix> Liste, MetierLotPlan.LotPrix DonneeDansListe, BListViewItem Ligne)
        {
            Ligne.data[0].donnee = DonneeDansListe.Magasin.Libelle;
            Ligne.data[1].donnee = DonneeDansListe.Taille.Libelle;
            Ligne.data[2].donnee = new object[] { DonneeDansListe.CalculQtePamp(), DonneeDansListe.Magasin.Symbole };
            decimal Pv = DonneeDansListe.CalculQtePV();
            Ligne.data[3].donnee = new object[] { Pv, DonneeDansListe.Magasin.Symbole };
            // The rate shown is 0 when there is no new price. Otherwise it is the stored P100 if
            // nonzero, else derived from the prices; for example a price of 50 and a new price of
            // 45 give 0.1.
            if (DonneeDansListe.NewPv == decimal.Zero)
                Ligne.data[4].donnee = 0;
            else if (DonneeDansListe.P100 != 0)
                Ligne.data[4].donnee = DonneeDansListe.P100;
            else if (Pv != decimal.Zero)
                Ligne.data[4].donnee = decimal.One - (DonneeDansListe.NewPv / Pv);
            else
                Ligne.data[4].donnee = 0;

            Ligne.data[5].donnee = new object[] { DonneeDansListe.NewPv, DonneeDansListe.Magasin.Symbole };
            // The maximum quantity is shown only when QteLot is nonzero, matching the cap used in
            // ValideChampSaisie.
            if (_QteLot != 0)
                Ligne.data[6].donnee = DonneeDansListe.CalculQteStock() + DonneeDansListe.Stock;
            else
                Ligne.data[6].donnee = 0;
            Ligne.data[7].donnee = DonneeDansListe.NewQte;
            // The extra slot past the last column keeps the LotPrix on the row, so the handlers
            // can cast it back.
            Ligne.data[Columns.Count].donnee = DonneeDansListe;
        }

        void PvAll(decimal Pv)
        {
            ChangePv(Pv, null, null);
        }
        void PvMagasin(decimal Pv, long No_LibTaille)
        {
            ChangePv(Pv, null, No_LibTaille);
        }
        void PvTaille(decimal Pv, long No_Magasin)
        {
            ChangePv(Pv, No_Magasin, null);
        }
        /// <summary>
        /// A null store or size means no filter on it. Rows already at the price are left
        /// untouched, so the rate they hold is kept.
        /// </summary>
        void ChangePv(decimal Pv, long? No_Magasin, long? No_LibTaille)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                MetierLotPlan.LotPrix Lot = (MetierLotPlan.LotPrix)GetChampDeReference(i);
                if (No_Magasin != null && No_Magasin != Lot.Magasin.No_Magasin)
                    continue;
                if (No_LibTaille != null && No_LibTaille != Lot.Taille.No_LibTaille.Value)
                    continue;

                // The rate is recomputed the same way as in a price cell edit, and cells 4 and 5
                // are updated together so they stay consistent.
                if (Pv != Lot.NewPv)
                {
                    Lot.NewPv = Pv;
                    decimal Qte = Lot.CalculQtePV();
                    if (Qte != decimal.Zero)
                        Lot.P100 = decimal.One - (Pv / Qte);
                    else
                        Lot.P100 = decimal.Zero;
                    this.Items[i].data[4].donnee = Lot.P100;
                    this.Items[i].data[5].donnee = new object[] { Lot.NewPv, Lot.Magasin.Symbole };
                    _Modification = true;
                }
            }
            // The grid is repainted once after all rows are updated.
            Invalidate();
        }

        /// <summary>
        /// Sets each row's quantity to its own cap, the computed stock plus Stock, whatever QteLot
        /// is.
        /// </summary>
        void _ForceMax()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                MetierLotPlan.LotPrix Lot = (MetierLotPlan.LotPrix)GetChampDeReference(i);
                int QteMax = Lot.CalculQteStock() + Lot.Stock;
                if (Lot.NewQte != QteMax)
                {
                    Lot.NewQte = QteMax;
                    this.Items[i].data[7].donnee = Lot.NewQte;
                    _Modification = true;
                }
            }
            Invalidate();
        }

        void BrowseSaisieQte_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            // Runs when the list has been built, only if the toggle is on; _AutoQteMax starts
            // false.
            if (_AutoQteMax)
            {
                _ForceMax();
            }
        }
        void QteAll(int Qte)
        {
            ChangeQte(Qte, null, null);
        }

        void QteMagasin(int Qte, long No_LibTaille)
        {
            ChangeQte(Qte, null, No_LibTaille);
        }
        void QteTaille(int Qte, long No_Magasin)
        {
            ChangeQte(Qte, No_Magasin, null);
        }
        /// <summary>
        /// Works like ChangePv, with the same null filters, but for quantities.
        /// </summary>
        void ChangeQte(int Qte, long? No_Magasin, long? No_LibTaille)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                MetierLotPlan.LotPrix Lot = (MetierLotPlan.LotPrix)GetChampDeReference(i);
                if (No_Magasin != null && No_Magasin != Lot.Magasin.No_Magasin)
                    continue;
                if (No_LibTaille != null && No_LibTaille != Lot.Taille.No_LibTaille)
                    continue;

                // Each row is capped at its own stock maximum, so copying 8 to a row whose maximum
                // is 5 stores 5 there. QteLot is not consulted here.
                int Qte2 = Qte;
                int QteMax = Lot.CalculQteStock() + Lot.Stock;
                if (Qte2 > QteMax)
                    Qte2 = QteMax;
                if (Lot.NewQte != Qte2)
                {
                    Lot.NewQte = Qte2;
                    this.Items[i].data[7].donnee = Lot.NewQte;
                    _Modification = true;
                }
            }
            Invalidate();
        }

    }
}
