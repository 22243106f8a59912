/*
 * Lists the transfer movement lines (preparations, emitted transfers, receptions) for the critmods
 * chosen in a parent TabFicheStock, optionally narrowed to one store, and offers actions on them.
 * ContextControlChanged captures the tab and store, builds the critmod filter in _baseQuery and
 * calls UpdateData. UpdateData adds the store and movement-type conditions for the checked radio
 * button, relabels the columns and reloads browse2 only when the filter text changed. The radio
 * handlers save the choice under the "Mouvement"/"choix" user parameter, which UpdateIU,
 * GestListMouvement and vButtonFacturer_Click read back. IconMajTra decorates each loaded row, and
 * the button handlers open movement lists or invoice forms that reload browse2 through
 * ApresParentReactive.
 */
using AvForm;
using TelleLio;
using AvTextBox;
using Browse;
using DesignProgress;
using Filters;
using Listes;
using LoadResources;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using static norteRo.Metier.Mouvement.MetierMvt;
using static norteRo.Metier.Mouvement.MetierFacture;
using Mouvements;
using RepCommon;
using RepGestionBase;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using TemplateObjet;
using VegaControl;
using VegaControl.Block;
using VReport;

namespace FicheStock {
    /// <summary>
    /// Docked or floating tab page; it only does work once a TabFicheStock is passed to
    /// ContextControlChanged.
    /// </summary>
    class Transfert : AvForm.FormFlottante.TabForm {

        #region l'existant
        /// <summary>
        /// Last filter text given to browse2.SqlAddWhere; UpdateData compares against it so an
        /// unchanged filter causes no reload.
        /// </summary>
        string _cacheRef = "";
        /// <summary>
        /// Critmod IN condition built in ContextControlChanged; while it is still empty, UpdateData
        /// never reloads browse2.
        /// </summary>
        string _baseQuery = "";
        /// <summary>
        /// Store code used when one store is selected; it is set to "0" or a store code after the
        /// first context change, so an empty value also means the event handlers are not yet
        /// subscribed.
        /// </summary>
        string _No_Magasin = "";

        #endregion

        public IModele infoModele1;
        /// <summary>
        /// Copy of the store selector's Checked state; when true, UpdateData adds no store
        /// condition.
        /// </summary>
        bool _AllMag;
        TabFicheStock _TabFicheStock;
        /// <summary>
        /// Column ordinal of "maj" in the data reader, -1 until the first row is read, then reused
        /// for later rows.
        /// </summary>
        int _EtatMajIconesTra = -1;

        private System.ComponentModel.IContainer components;
        private VPanel vPanel1;
        private VPanel vPanel2;
        private Browse.Browse browse2;
        private BrowseColumnHeader bDateValeur;
        private BrowseColumnHeader bCollection;
        private BrowseColumnHeader bEnt;
        private BrowseColumnHeader bLigne;
        private BrowseColumnHeader bmagasin;
        private BrowseColumnHeader bmagasinlien;
        private BrowseColumnHeader bTotal;
        private BrowseColumnHeader bTypeEnt;
        private BrowseColumnHeader bLigTraPaCde;
        private BrowseColumnHeader bLigTraPvTtcCde;
        private BrowseColumnHeader bLigTraPvHcCde;
        private BrowseColumnHeader bLigTraPaMvt;
        private BrowseColumnHeader bLigTraPvTtcMvt;
        private BrowseColumnHeader bLigTraPvhcMvt;
        private BrowseColumnHeader bLigTraQtMvt;
        private BrowseColumnHeader bLigTraQtAnn;
        private BrowseColumnHeader bLigTraQtCde;
        private VPanelMetro vPanelAction;
        private VButton vModification;
        private VButton vMouvement;
        private VSeparator vSeparator3;
        private VRadioButton vRecep;
        private VRadioButton vEmis;
        private VRadioButton vCI;
        private ImageList imageMenu;
        private ImageList imageList1;
        private BStyle bStyleTraAucun;
        private BStyle bStyleTraPartiel;
        private BStyle bStyleTraTotal;
        private BStyle bStyle1;
        private BStyle bStyle2;
        private BStyle bStyle3;
        private BStyle bStyleTraAnn;
        private VButton vButtonFacturer;
        private BrowseColumnHeader bFacture;

        /// <summary>
        /// Column formats use the table aliases of the browse query (ma, ml, col, l, mm, f), so
        /// they must stay in step with SqlAddTable and SqlAddColSelect.
        /// </summary>
        public Transfert() {
            InitializeComponent();

            AutoFormat.ForceFormat(bmagasin, FormatHeaderType.CodeMagasin, "ma");
            bmagasin.Text = LoadPack.Translate("Magasin émetteur");
            AutoFormat.ForceFormat(bmagasinlien, FormatHeaderType.CodeMagasin, "ml");
            bmagasinlien.Text = LoadPack.Translate("Magasin récepteur");
            AutoFormat.ForceFormat(bCollection, FormatHeaderType.Collection, "col");
            AutoFormat.ForceFormat(bLigne, FormatHeaderType.BonLigne, "l");
            AutoFormat.ForceFormat(bEnt, FormatHeaderType.BonEntete, "mm");
            AutoFormat.ForceFormat(bTypeEnt, FormatHeaderType.BonTypeEnt, "mm");
            
            AutoFormat.ForceFormat(this.bFacture, FormatHeaderType.FactureEntete, "f");
            // The numbers 9 and 10 line up with f.no_facture and f.t_annulation when
            // SqlAddColSelect is counted from zero.
            new TelleLio.Lieur.LieurFacture(browse2, bFacture.Index, 9, 10, MetierFacture.TypeFacture.Transfert);
            
            AutoFormat.ForceFormat(this.bLigTraPaCde, FormatHeaderType.PA, "ma");
            AutoFormat.ForceFormat(this.bLigTraPaMvt, FormatHeaderType.PA, "ma");
            AutoFormat.ForceFormat(this.bLigTraPvHcCde, FormatHeaderType.PA, "ma");
            AutoFormat.ForceFormat(this.bLigTraPvhcMvt, FormatHeaderType.PA, "ma");
            AutoFormat.ForceFormat(this.bLigTraPvTtcCde, FormatHeaderType.PA, "ma");
            AutoFormat.ForceFormat(this.bLigTraPvTtcMvt, FormatHeaderType.PA, "ma");

            // The model info strip lives in vPanel1, hidden while docked and shown only when the
            // page floats.
            this.infoModele1 = new IModele();
            vPanel1.Visible = false;
            vPanel1.Controls.Add(this.infoModele1);
            vPanel1.Height = this.infoModele1.Height+4;
            this.infoModele1.Dock = DockStyle.Top;

            // Order matters: radio buttons use 0 (vide) and 1 (IconChecked) for unchecked/checked,
            // vMouvement uses 2 and vModification 3.
            this.imageMenu.Images.Add(LoadPack.Images("vide"));
            this.imageMenu.Images.Add(LoadPack.Images("IconChecked"));
            this.imageMenu.Images.Add(LoadPack.Images("add"));
            this.imageMenu.Images.Add(LoadPack.Images("IconDebug"));

            // chargement des images de la liste
            imageList1.Images.Add(LoadPack.Images("IconWarning16"));
            // With the previous line this fills positions 0 to 10; the BStyle ImageIndex values 0,
            // 1, 2, 7, 8, 9 and 10 set in InitializeComponent point into this list, so inserting
            // an image shifts every style icon.
            imageList1.Images.Add(LoadPack.Images("IconCritical16"));
            imageList1.Images.Add(LoadPack.Images("IconChecked16"));
            imageList1.Images.Add(LoadPack.Images("StatutEcheanceT116"));
            imageList1.Images.Add(LoadPack.Images("StatutEcheanceT316"));
            imageList1.Images.Add(LoadPack.Images("StatutEcheanceT216"));
            imageList1.Images.Add(LoadPack.Images("vide", 48));
            imageList1.Images.Add(LoadPack.Images("IconWarning16"));
            imageList1.Images.Add(LoadPack.Images("IconNotice16"));
            imageList1.Images.Add(LoadPack.Images("IconChecked16"));
            imageList1.Images.Add(LoadPack.Images("IconError16"));

            browse2.NomDeSauveGarde = "browse2" + GetType();
            bCollection.InfoToolTip = LoadPack.Translate("?IMG<IconWarning16> Bon en brouillons\n?IMG<IconNotice16> Bons où le stock reste à valider\n?IMG<IconChecked16> Bons terminés\n?IMG<IconError16> Bons annulés\n?IMG<IconCritical16> Bons indisponibles pour le moment");

            vCI.ImageIndex = 0;
            vEmis.ImageIndex = 0;
            vRecep.ImageIndex = 0;

            this.vMouvement.ImageIndex = 2;
            this.vModification.ImageIndex = 3;

            // IconMajTra runs for each row browse2 loads.
            browse2.procGT = IconMajTra;

            //pour les droits commercial ou caisses
            if (SGBDM.Replicateur.CurrentUser.ProfilToken == IOLicence.TokenKind.LicProCommerce || SGBDM.Replicateur.CurrentUser.ProfilToken == IOLicence.TokenKind.LicProCaisse) {
                // Commercial and cashier profiles lose invoicing, modification and movement
                // actions; the radio filters stay.
                vSeparator3.Visible = false;
                vButtonFacturer.Visible = false;
                this.vModification.Visible = false;
                this.vMouvement.Visible = false;
            }
        }

        /// <summary>
        /// Works on the last item in items, the row just added, and reads the extra columns maj,
        /// annulation and action from the current reader row. Maj values other than the four listed
        /// leave the collection cell's appearance unchanged. The action flag becomes the Tag of the
        /// entête cell, which is the checkbox column (bEnt.CheckBox), so it drives the initial
        /// check state handled later by browse2_EvCheckBoxChange.
        /// </summary>
        void IconMajTra(IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd,
            BListViewItemCollection items, BListViewItem Item) {

            BListViewItem Item1 = items[items.Count - 1];

            if (_EtatMajIconesTra == -1) {
                _EtatMajIconesTra = Reader.GetOrdinal("maj");
            }
            OpMaj OpMaj = (OpMaj)Reader.GetInt32(_EtatMajIconesTra);
            switch (OpMaj) {
            case OpMaj.Creation:
                Item1.data[bCollection.Index].Apparence = 2;
                break;
            case OpMaj.Modif:
                Item1.data[bCollection.Index].Apparence = 5;
                break;
            case OpMaj.MajStk:
                Item1.data[bCollection.Index].Apparence = 6;
                break;
            case OpMaj.MajStkInd:
                Item1.data[bCollection.Index].Apparence = 7;
                break;
            }

            //ob3-3161 rouge strike
            var annulationobl = Reader.GetOrdinal("annulation");
            // A cancelled movement gets appearance 8 on its type cell whatever its maj state.
            if (Reader.GetBoolean(annulationobl)) {
                Item1.data[bTypeEnt.Index].Apparence = 8;
            }

            //traitement des états
            items[items.Count - 1].data[this.bEnt.Index].Tag = Reader.GetBoolean(Reader.GetOrdinal("action")) ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// Ignores contexts other than TabFicheStock but always forwards to the base class.
        /// </summary>
        public override void ContextControlChanged(Control ContextControl, bool IsVisible) {
            if (ContextControl is TabFicheStock) {
                var tab = ContextControl as TabFicheStock;
                _TabFicheStock = tab;
                AvMagasin mag = tab.CurrentMagasin;

                // Subscribes to the store and info events only on the first call, since
                // _No_Magasin is no longer empty afterwards; later calls would otherwise add
                // duplicate handlers.
                if (_No_Magasin == "") {
                    mag.DataChanged += new System.EventHandler(CurrentMagasin_DataChanged);
                    tab.EvEventInfo += (sender, e) => {
                        infoModele1.ModifInfo(e.InfoCurrentModele);
                        browse2.Text = infoModele1.NomDuModele();
                    };
                }

                _No_Magasin = "0";
                this._AllMag = mag.Checked;

                if (!this._AllMag)
                    _No_Magasin = mag.Choix;

                // Without the COMC article right the six price columns are hidden;
                // BeginUpdate/EndUpdate inside try/finally keeps the grid from redrawing per
                // column and re-enables drawing even if a setter throws.
                if (!SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.Article.COMC)) {
                    //on cache les colonnes
                    
                    browse2.BeginUpdate();
                    try {
                        this.bLigTraPaCde.NonVisible = true;
                        this.bLigTraPaMvt.NonVisible = true;
                        this.bLigTraPvHcCde.NonVisible = true;
                        this.bLigTraPvhcMvt.NonVisible = true;
                        this.bLigTraPvTtcCde.NonVisible = true;
                        this.bLigTraPvTtcMvt.NonVisible = true;
                    } finally {
                        browse2.EndUpdate();
                    }
                }

                if (IsVisible) {
                    this.infoModele1.BrowseRef = tab.BrowseCritmod;
                    // The line filter covers every critmod of the tab, while the size-grid filter
                    // below uses only the first, so GetNoCritmods must return at least one entry
                    // here.
                    this._baseQuery = $"l.no_critmod IN({StringSQL.GenerationIN(tab.GetNoCritmods())})";
                    this.browse2.SqlWhereGT = $"c.no_critmod = {tab.GetNoCritmods()[0]}";
                    this.UpdateData();
                }


            }
            base.ContextControlChanged(ContextControl, IsVisible);
        }

        /// <summary>
        /// Switching to all stores leaves _No_Magasin unchanged, but UpdateData ignores it while
        /// _AllMag is true; a hidden page is not reloaded until it becomes visible again through
        /// ContextControlChanged.
        /// </summary>
        private void CurrentMagasin_DataChanged(object sender, EventArgs e) {
            this._AllMag = (sender as AvMagasin).Checked;

            if (!this._AllMag)
                _No_Magasin = (sender as AvMagasin).Choix;

            if (this.Visible)
                this.UpdateData();
        }

        /// <summary>
        /// Builds the filter from _baseQuery, the store, and the checked radio button, then
        /// reloads. Each radio block also sets column captions, tooltips and the invoice button, so
        /// labels follow the current mode even when no reload happens.
        /// </summary>
        private void UpdateData() {

            string query = this._baseQuery;

            if (!this._AllMag)
                query += $" AND mm.no_magasin = '{(this._No_Magasin ?? "").Replace("'", "''")}'";

            //ob3-9377 gérer les droits socit
            bool filtreMag = false;
            // Users without GereDroitMagasin keep the lists but cannot invoice from them (see also
            // browse2_SelectedIndexChanged).
            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.Mouvement.Gms.GereDroitMagasin)) { //filtre magasin
                filtreMag = true;
            }

            // The three blocks are independent ifs; if no radio is checked, no typeent condition
            // is added and all movement types for the critmods are listed.
            if (vCI.Checked) {
                //on sélectionne les magasins
                AutoFormat.ForceFormat(bmagasin, FormatHeaderType.CodeMagasin, "ma");
                bmagasin.Text = LoadPack.Translate("Magasin émetteur");
                AutoFormat.ForceFormat(bmagasinlien, FormatHeaderType.CodeMagasin, "ml");
                bmagasinlien.Text = LoadPack.Translate("Magasin récepteur");
                query += $" AND typeent = {(int)TypeRealMvt.Tra_Com}";
                //on met le bon titre
                bLigTraPvTtcCde.Text = LoadPack.Translate("P.C.T.T.C.");
                bLigTraPvTtcCde.InfoToolTip = LoadPack.Translate("Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces demandées");
                bLigTraPvHcCde.Text = LoadPack.Translate("P.C.H.T.");
                bLigTraPvHcCde.InfoToolTip = LoadPack.Translate("Somme des prix de cession ou de transfert hors taxe de toutes les pièces demandées");

                bLigTraPvTtcMvt.Text = LoadPack.Translate("P.C.T.T.C. Boutique");
                bLigTraPvTtcMvt.InfoToolTip = LoadPack.Translate("Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces réellement mouvementées");
                bLigTraPvhcMvt.Text = LoadPack.Translate("P.C.H.T. Boutique");
                bLigTraPvhcMvt.InfoToolTip = LoadPack.Translate("Somme des prix de cession ou de transfert hors taxe de toutes les pièces réellement mouvementées");

                // Preparations are never invoiced from here, and their invoice column is hidden.
                this.vButtonFacturer.Enabled = false;
                bFacture.NonVisible = true;
            }

            if (vRecep.Checked) {
                //on sélectionne les magasins
                AutoFormat.ForceFormat(bmagasin, FormatHeaderType.CodeMagasin, "ml");
                bmagasin.Text = LoadPack.Translate("Magasin émetteur");
                AutoFormat.ForceFormat(bmagasinlien, FormatHeaderType.CodeMagasin, "ma");
                bmagasinlien.Text = LoadPack.Translate("Magasin récepteur");
                query += $" AND typeent = {(int)TypeRealMvt.Reception}";
                //on met le bon titre
                bLigTraPvTtcCde.Text = LoadPack.Translate("P.V.T.T.C. Boutique");
                bLigTraPvTtcCde.InfoToolTip = LoadPack.Translate("Somme des prix de ventes toutes taxes confondues de toutes les pièces demandées dans la boutique");
                bLigTraPvHcCde.Text = LoadPack.Translate("P.V.H.T. Boutique");
                bLigTraPvHcCde.InfoToolTip = LoadPack.Translate("Somme des prix de ventes hors taxe de toutes les pièces demandées dans la boutique");
                bLigTraPvTtcMvt.Text = LoadPack.Translate("P.V.T.T.C. Boutique");
                bLigTraPvTtcMvt.InfoToolTip = LoadPack.Translate("Somme des prix de ventes toutes taxes confondues de toutes les pièces réellement mouvementées dans la boutique");
                bLigTraPvhcMvt.Text = LoadPack.Translate("P.V.H.T. Boutique");
                bLigTraPvhcMvt.InfoToolTip = LoadPack.Translate("Somme des prix de ventes hors taxe de toutes les pièces réellement mouvementées dans la boutique");

                if (filtreMag) {
                    vButtonFacturer.Enabled = false;
                } else {
                    this.vButtonFacturer.Enabled = true;
                }

                bFacture.NonVisible = false;
            }

            if (vEmis.Checked) {
                //on sélectionne les magasins
                AutoFormat.ForceFormat(bmagasin, FormatHeaderType.CodeMagasin, "ma");
                bmagasin.Text = LoadPack.Translate("Magasin émetteur");
                AutoFormat.ForceFormat(bmagasinlien, FormatHeaderType.CodeMagasin, "ml");
                bmagasinlien.Text = LoadPack.Translate("Magasin récepteur");
                query += $" AND typeent = {(int)TypeRealMvt.Transfert}";
                //on met le bon titre
                bLigTraPvTtcCde.Text = LoadPack.Translate("P.C.T.T.C.");
                bLigTraPvTtcCde.InfoToolTip = LoadPack.Translate("Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces demandées");
                bLigTraPvHcCde.Text = LoadPack.Translate("P.C.H.T.");
                bLigTraPvHcCde.InfoToolTip = LoadPack.Translate("Somme des prix de cession ou de transfert hors taxe de toutes les pièces demandées");

                bLigTraPvTtcMvt.Text = LoadPack.Translate("P.C.T.T.C. Boutique");
                bLigTraPvTtcMvt.InfoToolTip = LoadPack.Translate("Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces réellement mouvementées");
                bLigTraPvhcMvt.Text = LoadPack.Translate("P.C.H.T. Boutique");
                bLigTraPvhcMvt.InfoToolTip = LoadPack.Translate("Somme des prix de cession ou de transfert hors taxe de toutes les pièces réellement mouvementées");

                if (filtreMag) {
                    vButtonFacturer.Enabled = false;
                } else {
                    this.vButtonFacturer.Enabled = true;
                }

                bFacture.NonVisible = false;
            }

            // Clicking the already checked radio button gives the same text and therefore no
            // reload; a reload after edits goes through GeneListe directly instead.
            if (this._baseQuery != "" && this._cacheRef != query) {
                this.browse2.SqlAddWhere = query;
                this._cacheRef = query;
                this.browse2.GeneListe();
            }
        }

        /// <summary>
        /// Docking hides the model info strip, which is only useful when the page floats away from
        /// the tab.
        /// </summary>
        private void Transfert_EventEncrage(object sender, EventArgs e) {
            vPanel1.Visible = false;
        }

        private void Transfert_EventFlottant(object sender, EventArgs e) {
            vPanel1.Visible = true;
        }

        /// <summary>
        /// Every size-grid column added by browse2 is right aligned.
        /// </summary>
        private void browse2_AvantAddColonneTaille(object sender, BrowseEventColonnneTaille e) {
            e.ColonneTaille.ColAlign = ContentAlignment.MiddleRight;
        }

        /// <summary>
        /// UpdateData reads the radio Checked state, not the saved parameter, so the parameter is
        /// stored afterwards for GestListMouvement, vButtonFacturer_Click and the next UpdateIU.
        /// </summary>
        private void vCI_Click(object sender, EventArgs e) {
            this.UpdateData();
            Parametre.CurrentUser.ConfortParams.SetParam("Mouvement", "choix", (int)TypeRealMvt.Tra_Com);
        }

        private void vEmis_Click(object sender, EventArgs e) {
            this.UpdateData();
            Parametre.CurrentUser.ConfortParams.SetParam("Mouvement", "choix", (int)TypeRealMvt.Transfert);
        }

        private void vRecep_Click(object sender, EventArgs e) {
            this.UpdateData();
            Parametre.CurrentUser.ConfortParams.SetParam("Mouvement", "choix", (int)TypeRealMvt.Reception);
        }

        /// <summary>
        /// Restores the saved mode, Reception by default; a saved value with no radio button, such
        /// as GMS, checks nothing. Setting Checked only updates the icon; the list itself is
        /// refreshed by UpdateData on the next context change.
        /// </summary>
        public override void UpdateIU(UserConfort UserConfort) {
            switch ((TypeRealMvt)System.Convert.ToInt32(Parametre.CurrentUser.ConfortParams.GetParam("Mouvement", "choix", (int)TypeRealMvt.Reception))) {
            case TypeRealMvt.Tra_Com:
                vCI.Checked = true;
                break;
            case TypeRealMvt.Transfert:
                vEmis.Checked = true;
                break;
            case TypeRealMvt.Reception:
                vRecep.Checked = true;
                break;
            }

            base.UpdateIU(UserConfort);
        }

        /// <summary>
        /// Image 1 is IconChecked and 0 the empty image in imageMenu.
        /// </summary>
        private void vCI_CheckedChanged(object sender, EventArgs e) {
            vCI.ImageIndex = vCI.Checked ? 1 : 0;
        }

        private void vEmis_CheckedChanged(object sender, EventArgs e) {
            vEmis.ImageIndex = vEmis.Checked ? 1 : 0;
        }

        private void vRecep_CheckedChanged(object sender, EventArgs e) {
            vRecep.ImageIndex = vRecep.Checked ? 1 : 0;
        }

        /// <summary>
        /// Opens the movement list matching the saved mode for all selected references, and reloads
        /// browse2 when that window hands control back.
        /// </summary>
        private void vMouvement_Click(object sender, EventArgs e) {
            ListeMouvements ListMvt = this.GestListMouvement();
            ListMvt.ApresParentReactive += (sender2, e2) => {
                browse2.GeneListe();
            };
            List<string> nos = new List<string>();

            // Without a critmod browse the selection comes from the photo view's selected numbers.
            if (this._TabFicheStock.BrowseCritmod != null) {
                foreach (BListViewItem item in ((BListView)_TabFicheStock.BrowseCritmod).GetMultiSelect()) {
                    nos.Add(Convert.ToString(_TabFicheStock.BrowseCritmod.GetNoReference(item)));
                }
            } else {
                foreach (long no in _TabFicheStock.UFichePhoto.NoSelects) {
                    nos.Add(Convert.ToString(no));
                }
            }

            ListMvt.SetCritmod(nos.ToArray());
            ListMvt.ShowOwned(this.FindForm());
        }

        /// <summary>
        /// Cancels the browse's own edit and opens the movement list on the selected line's
        /// movement number (custom data 0) and the current reference.
        /// </summary>
        private void browse2_EventModification(object sender, BrowseEventDataArgs e) {
            e.Cancel = true;
            var ListMvt = this.GestListMouvement();
            ListMvt.ApresParentReactive += (sender2, e2) => {
                browse2.GeneListe();
            };
            if (this._TabFicheStock.BrowseCritmod != null) {
                ListMvt.SetCritmod(browse2.GetCustomData(0).ToString(), ((BListView)_TabFicheStock.BrowseCritmod).ChampDeReference.ToString());
            } else {
                ListMvt.SetCritmod(browse2.GetCustomData(0).ToString(), _TabFicheStock.UFichePhoto.ReturnLastSelect.ToString());
            }

            ListMvt.ShowOwned(this.FindForm());
        }

        #region GestListMouvement

        /// <summary>
        /// Maps the saved mode to a list window; a value outside the four handled cases returns
        /// null.
        /// </summary>
        public ListeMouvements GestListMouvement() {
            switch ((TypeRealMvt)System.Convert.ToInt32(Parametre.CurrentUser.ConfortParams.GetParam("Mouvement", "choix", (int)TypeRealMvt.Reception))) {
            case TypeRealMvt.Tra_Com:
                return new ListeTransfertCommande();
            case TypeRealMvt.Transfert:
                return new ListeTransfert();
            case TypeRealMvt.Reception:
                return new ListeTransfertReception();
            case TypeRealMvt.GMS:
                return new ListeVenteGros();
            }

            return null;
        }

        #endregion GestListMouvement

        private void browse2_EvGestionBouton(object sender, EventArgs e) {
            // Custom data 1 is mm.maj; only movements in the Modif state can be edited.
            if (this.browse2.SelectValide() && (OpMaj)this.browse2.GetCustomData(1) == OpMaj.Modif) {
                vModification.Enabled = true;
            } else {
                vModification.Enabled = false;
            }
        }

        /// <summary>
        /// Builds an invoice entry form for the selected movement: a member invoice when the saved
        /// mode is GMS, otherwise a professional one. The arguments must be set through
        /// SetBrowseContext before LoadData, since LoadData is called last with empty criteria.
        /// </summary>
        private void vButtonFacturer_Click(object sender, EventArgs e) {
            if (!browse2.SelectValide())
                return;

            var nature = System.Convert.ToInt32(Parametre.CurrentUser.ConfortParams.GetParam("Mouvement", "choix", (int)TypeRealMvt.Reception));

            IBrowseRecordFormTemplate form;
            if (nature == (int)TypeRealMvt.GMS) {
                form = Activator.CreateInstance(typeof(Factures.Facturation.SaisieFactureMembre)) as IBrowseRecordFormTemplate;
            } else {
                form = Activator.CreateInstance(typeof(Factures.Facturation.SaisieFacturePro)) as IBrowseRecordFormTemplate;
            }

            var frm = form.CreateRecordWindow(this.FindForm());
            frm.Owner = this.FindForm();
            frm.ApresParentReactive += (sender2, e2) => {
                browse2.GeneListe();
            };

            if (nature != (int)TypeRealMvt.GMS) {
                MetierFacture.SaisieFactureArgsTra args = new MetierFacture.SaisieFactureArgsTra();
                // The FactTraMode user parameter picks between third-party invoicing (Reference)
                // and store-to-store invoicing (Traiter), which read different custom-data columns
                // for emitter and receiver.
                if ((ModeFacturationTra)Parametre.CurrentUser.Params.GetValue("FactTraMode") == ModeFacturationTra.Reference) {
                    args.ModeTra = ModeFacturationTra.Reference;
                    args.Type = MetierFacture.TypeRecepteurFacture.Tiers;
                    args.NoEmet = (long)browse2.GetCustomData(4);
                    args.NoRecept = (long)browse2.GetCustomData(6);
                } else {
                    args.ModeTra = ModeFacturationTra.Traiter;
                    args.Type = MetierFacture.TypeRecepteurFacture.Magasin;
                    args.NoEmet = (long)browse2.GetCustomData(5);
                    args.NoRecept = (long)browse2.GetCustomData(7);
                }
                // Custom data 0 is the movement number, passed as the only element of Nos.
                args.Nos = new string[] { ((long)browse2.GetCustomData(0)).ToString() };

                form.SetBrowseContext(args);

            } else {
                MetierFacture.SaisieFactureArgsDet args = new MetierFacture.SaisieFactureArgsDet();
                args.Type = norteRo.Metier.Mouvement.MetierFacture.TypeRecepteurFacture.Membre;
                args.NoRecept = (long)browse2.GetCustomData(10);
                if ((ModeFacturationTra)Parametre.CurrentUser.Params.GetValue("FactTraMembreMode") == ModeFacturationTra.Reference) {
                    args.NoEmet = (long)browse2.GetCustomData(5);
                    args.ModeMembre = norteRo.Metier.Mouvement.MetierFacture.ModeFacturationMembre.MembreTerminal;
                } else {
                    args.NoEmet = (long)browse2.GetCustomData(7);
                    args.ModeMembre = norteRo.Metier.Mouvement.MetierFacture.ModeFacturationMembre.TransfertTermine;
                }
                args.Nos = new string[] { ((long)browse2.GetCustomData(2)).ToString() };

                form.SetBrowseContext(args);
            }

            form.LoadData("", false, "");
        }

        /// <summary>
        /// Enables invoicing only for a valid selection that is not a preparation, has no invoice
        /// yet, is in the MajStkInd state, and belongs to a user with store rights; every other
        /// case disables it.
        /// </summary>
        private void browse2_SelectedIndexChanged(object sender, EventArgs e) {
            if (!browse2.SelectValide()) {
                vButtonFacturer.Enabled =false;
                return;
            }

            //ob3-9377 gérer les droits socit
            bool filtreMag = false;
            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.Mouvement.Gms.GereDroitMagasin)) { //filtre magasin
                filtreMag = true;
            }

            // The invoice cell may hold one value or an array of values; only the first element is
            // tested.
            object[] facture = new object[] { this.browse2.SelectedItem.data[this.bFacture.Index].donnee };
            if (this.browse2.SelectedItem.data[this.bFacture.Index].donnee is object[])
                facture = (object[])this.browse2.SelectedItem.data[this.bFacture.Index].donnee;
            OpMaj maj = (OpMaj)browse2.GetCustomData(1);

            if (!vCI.Checked) {
                // Convert.ToString turns a null value into "", so a cell with no invoice data also
                // counts as not yet invoiced.
                if (Convert.ToString(facture[0]) == "") {
                    if (maj == OpMaj.MajStkInd && !filtreMag) {
                        vButtonFacturer.Enabled = true;
                        return;
                    }
                }
            }
            //sinon
            vButtonFacturer.Enabled =false;

        }

        /// <summary>
        /// Collects the movement numbers of the changed rows; with none, nothing runs. Otherwise
        /// the Traitment runs with this form as parent, loads the action records for those numbers,
        /// sets each from the row's checkbox state in the changed column, and saves them. The check
        /// state is read when the treatment runs, not when the event fired.
        /// </summary>
        private void browse2_EvCheckBoxChange(object sender, EventArgsCheckBox e) {
            List<string> nos = new List<string>();
            foreach (BListViewItem item in e.Items) {
                string no = browse2.GetCustomData(item, 0).ToString();
                nos.Add(no);
            }
            if (nos.Count > 0) {
                MetierAction action = new MetierAction();
                Traitment trait = new Traitment();
                trait.TraitmentProc += (Source, Stats) => {
                    action.Load(new ContexteFrontEnd(Source), nos);
                    foreach (BListViewItem item in e.Items) {
                        string no = browse2.GetCustomData(item, 0).ToString();
                        action.SetAction(no, item.data[e.Column.Index].Check == CheckState.Checked);
                    }
                    action.Sauvegarde(new ContexteFrontEnd(Source), false);

                };
                trait.BeginExecute(this.FindForm());
            }
        }

        /// <summary>
        /// Frees the image lists registered in components before the base class disposes the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The order of SqlAddColSelect fixes the positions read by GetCustomData
        /// (0 movement number, 1 maj), and SqlChampDonneeGT shows moved quantity for one entry type
        /// and requested minus cancelled quantity otherwise, each divided by metriqueqte.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Transfert));
            this.vPanel1 = new VPanel();
            this.vPanel2 = new VPanel();
            this.browse2 = new Browse.Browse();
            this.vModification = new VButton();
            this.imageMenu = new ImageList(this.components);
            this.bDateValeur = new BrowseColumnHeader();
            this.bCollection = new BrowseColumnHeader();
            this.bFacture = new BrowseColumnHeader();
            this.bEnt = new BrowseColumnHeader();
            this.bLigne = new BrowseColumnHeader();
            this.bTypeEnt = new BrowseColumnHeader();
            this.bmagasin = new BrowseColumnHeader();
            this.bmagasinlien = new BrowseColumnHeader();
            this.bLigTraPaCde = new BrowseColumnHeader();
            this.bLigTraPvTtcCde = new BrowseColumnHeader();
            this.bLigTraPvHcCde = new BrowseColumnHeader();
            this.bLigTraPaMvt = new BrowseColumnHeader();
            this.bLigTraPvTtcMvt = new BrowseColumnHeader();
            this.bLigTraPvhcMvt = new BrowseColumnHeader();
            this.bLigTraQtCde = new BrowseColumnHeader();
            this.bLigTraQtMvt = new BrowseColumnHeader();
            this.bLigTraQtAnn = new BrowseColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.bStyleTraAucun = new BStyle();
            this.bStyleTraPartiel = new BStyle();
            this.bStyleTraTotal = new BStyle();
            this.bStyle1 = new BStyle();
            this.bStyle2 = new BStyle();
            this.bStyle3 = new BStyle();
            this.bStyleTraAnn = new BStyle();
            this.vPanelAction = new VPanelMetro();
            this.vSeparator3 = new VSeparator();
            this.vButtonFacturer = new VButton();
            this.vMouvement = new VButton();
            this.vRecep = new VRadioButton();
            this.vEmis = new VRadioButton();
            this.vCI = new VRadioButton();
            this.bTotal = new BrowseColumnHeader();
            this.vPanel2.SuspendLayout();
            this.vPanelAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // vPanel1
            // 
            this.vPanel1.BackColor = SystemColors.Control;
            this.vPanel1.Dock = DockStyle.Top;
            this.vPanel1.Location = new Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new Size(1252, 25);
            this.vPanel1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // vPanel2
            // 
            this.vPanel2.BackColor = SystemColors.Control;
            this.vPanel2.Controls.Add(this.browse2);
            this.vPanel2.Controls.Add(this.vPanelAction);
            this.vPanel2.Dock = DockStyle.Fill;
            this.vPanel2.Location = new Point(0, 25);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new Size(1252, 548);
            this.vPanel2.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vPanel2, "");
            // 
            // browse2
            // 
            this.browse2.ActiveLecture = false;
            this.browse2.AutoGT = true;
            this.browse2.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.browse2.BackColor_ligne2 = SystemColors.Window;
            this.browse2.BClone = null;
            this.browse2.BCreer = null;
            this.browse2.BLien = null;
            this.browse2.BModifier = this.vModification;
            this.browse2.BSelect = null;
            this.browse2.BSupprimer = null;
            this.browse2.ColorDisable = SystemColors.GrayText;
            this.browse2.ColorFondTotal = SystemColors.Window;
            this.browse2.ColorGrille = Color.LightGray;
            this.browse2.ColorPreSelectFond = Color.FromArgb(233, 242, 250);
            this.browse2.ColorSelectContour = SystemColors.Highlight;
            this.browse2.ColorSelectFond = Color.FromArgb(189, 219, 248);
            this.browse2.ColorTotal = SystemColors.WindowText;
            this.browse2.Columns.AddRange(new BColumnHeader[] {
            this.bDateValeur,
            this.bCollection,
            this.bFacture,
            this.bEnt,
            this.bLigne,
            this.bTypeEnt,
            this.bmagasin,
            this.bmagasinlien,
            this.bLigTraPaCde,
            this.bLigTraPvTtcCde,
            this.bLigTraPvHcCde,
            this.bLigTraPaMvt,
            this.bLigTraPvTtcMvt,
            this.bLigTraPvhcMvt,
            this.bLigTraQtCde,
            this.bLigTraQtMvt,
            this.bLigTraQtAnn});
            this.browse2.CreeGT = true;
            this.browse2.Dock = DockStyle.Fill;
            this.browse2.ForeColor_ligne1 = SystemColors.WindowText;
            this.browse2.ForeColor_ligne2 = SystemColors.WindowText;
            this.browse2.FormatChamp = ColumnCasing.Entier;
            this.browse2.GuidBrowse = "{0D77757E-96F3-4A1B-ACE2-6330D20FE6C0}";
            this.browse2.LigneTotal = true;
            this.browse2.LinkedTabForms = null;
            this.browse2.Location = new Point(169, 0);
            this.browse2.Metro = false;
            this.browse2.Name = "browse2";
            this.browse2.SelectNiveauTree = 0;
            this.browse2.Size = new Size(1083, 548);
            this.browse2.SmallImageList = this.imageList1;
            this.browse2.SqlAddColSelect = "l.no_mvtmagasin, mm.maj, mm.annulation, mm.action, ma.no_magasin, ma.no_societe, ml.no_magasin, ml.no_societe, e.no_membre, f.no_facture, f.t_annulation";
            this.browse2.SqlAddOrder = "l.no_mvtlig";
            this.browse2.SqlAddTable = resources.GetString("browse2.SqlAddTable");
            this.browse2.SqlADispoGT = "c.t_dispo";
            this.browse2.SqlChampDeReference = "l.no_mvtlig";
            this.browse2.SqlChampDonneeGT = "(CASE WHEN typeent = x'40' :: integer THEN d.qt_mvt ELSE d.qt_cde - d.qt_a END)  / d.metriqueqte";
            this.browse2.SqlChampGT = "lt.libelle";
            this.browse2.SqlDispoGT = "dp.dispo, dp.dispopack, dp.date_dispo, dp.date_dispopack, dp.date_mep, dp.vractaille";
            this.browse2.SQLLien = "";
            this.browse2.SqlNoGT = "lt.no_grille_taille";
            this.browse2.SqlOrderGT = "lt.ordre";
            this.browse2.SqlPosGT = "lt.ordre";
            this.browse2.SqlTableGT = resources.GetString("browse2.SqlTableGT");
            this.browse2.StyleCase.AddRange(new BStyle[] {
            this.bStyleTraAucun,
            this.bStyleTraPartiel,
            this.bStyleTraTotal,
            this.bStyle1,
            this.bStyle2,
            this.bStyle3,
            this.bStyleTraAnn});
            this.browse2.SupHeaderVisible = true;
            this.browse2.SupportLocalization = false;
            this.browse2.TabIndex = 0;
            this.browse2.TailleHeader = 20;
            this.browse2.Tailleligne = 18;
            this.browse2.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.browse2, "");
            this.browse2.TreeColumn = null;
            this.browse2.TypeFormSaisie = "";
            this.browse2.AvantAddColonneTaille += new PEventAddColonneTaille(this.browse2_AvantAddColonneTaille);
            this.browse2.EvGestionBouton += new System.EventHandler(this.browse2_EvGestionBouton);
            this.browse2.EventModification += new EventData(this.browse2_EventModification);
            this.browse2.EvCheckBoxChange += new System.EventHandler<EventArgsCheckBox>(this.browse2_EvCheckBoxChange);
            this.browse2.SelectedIndexChanged += new BListView.PSelectedIndexChanged(this.browse2_SelectedIndexChanged);
            // 
            // vModification
            // 
            this.vModification.Dock = DockStyle.Bottom;
            this.vModification.IconSize = 32;
            this.vModification.ImageAlign = ContentAlignment.MiddleLeft;
            this.vModification.ImageFromIconPack = null;
            this.vModification.ImageList = this.imageMenu;
            this.vModification.Location = new Point(3, 455);
            this.vModification.MultiLineLabel = true;
            this.vModification.Name = "vModification";
            this.vModification.Size = new Size(163, 45);
            this.vModification.TabIndex = 16;
            this.vModification.Text = "&Modifier";
            this.vModification.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.vToolTip.SetToolTip(this.vModification, "Modifie la ligne de mouvement");
            this.vModification.UseVisualStyleBackColor = true;
            // 
            // imageMenu
            // 
            this.imageMenu.ColorDepth = ColorDepth.Depth32Bit;
            this.imageMenu.ImageSize = new Size(32, 32);
            this.imageMenu.TransparentColor = Color.Transparent;
            // 
            // bDateValeur
            // 
            this.bDateValeur.AutoGt = true;
            this.bDateValeur.ChampSQL = "mm.datevaleur";
            this.bDateValeur.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bDateValeur.ColForeColor = Color.Black;
            this.bDateValeur.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bDateValeur.ForeColor = SystemColors.ControlText;
            this.bDateValeur.FormatChamp = ColumnCasing.Date;
            this.bDateValeur.IconPackImg = null;
            this.bDateValeur.ImageIndex = 1;
            this.bDateValeur.InfoToolTip = "Date exacte du transfert";
            this.bDateValeur.Lieur = 1;
            this.bDateValeur.ListView = this.browse2;
            this.bDateValeur.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bDateValeur.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bDateValeur.Text = "Date";
            this.bDateValeur.Width = 75;
            // 
            // bCollection
            // 
            this.bCollection.AutoGt = true;
            this.bCollection.ChampSQL = "col.libelle";
            this.bCollection.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bCollection.ColForeColor = Color.Black;
            this.bCollection.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bCollection.ForeColor = SystemColors.ControlText;
            this.bCollection.IconPackImg = null;
            this.bCollection.Lieur = 2;
            this.bCollection.ListView = this.browse2;
            this.bCollection.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bCollection.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bCollection.Text = "Collection";
            this.bCollection.Width = 62;
            // 
            // bFacture
            // 
            this.bFacture.AutoGt = true;
            this.bFacture.ChampSQL = "f.codefacture";
            this.bFacture.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bFacture.ColForeColor = Color.Black;
            this.bFacture.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bFacture.ForeColor = SystemColors.ControlText;
            this.bFacture.IconPackImg = null;
            this.bFacture.ListView = this.browse2;
            this.bFacture.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bFacture.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bFacture.Text = "Facture";
            this.bFacture.Width = 90;
            // 
            // bEnt
            // 
            this.bEnt.AutoGt = true;
            this.bEnt.ChampSQL = "mm.code_ent";
            this.bEnt.CheckBox = true;
            this.bEnt.ColAlign = ContentAlignment.MiddleRight;
            this.bEnt.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bEnt.ColForeColor = Color.Black;
            this.bEnt.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bEnt.ForeColor = SystemColors.ControlText;
            this.bEnt.FormatChamp = ColumnCasing.Entier;
            this.bEnt.IconPackImg = null;
            this.bEnt.ImageIndex = 1;
            this.bEnt.InfoToolTip = "Code entête du transfert";
            this.bEnt.Lieur = 3;
            this.bEnt.ListView = this.browse2;
            this.bEnt.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bEnt.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bEnt.Text = "Entête";
            this.bEnt.Width = 50;
            // 
            // bLigne
            // 
            this.bLigne.AutoGt = true;
            this.bLigne.ChampSQL = "l.code_ligne";
            this.bLigne.ColAlign = ContentAlignment.MiddleRight;
            this.bLigne.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigne.ColForeColor = Color.Black;
            this.bLigne.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigne.ForeColor = SystemColors.ControlText;
            this.bLigne.FormatChamp = ColumnCasing.Entier;
            this.bLigne.IconPackImg = null;
            this.bLigne.InfoToolTip = "Code ligne du transfert";
            this.bLigne.Lieur = 4;
            this.bLigne.ListView = this.browse2;
            this.bLigne.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bLigne.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigne.Text = "Lignes";
            this.bLigne.Width = 50;
            // 
            // bTypeEnt
            // 
            this.bTypeEnt.AutoGt = true;
            this.bTypeEnt.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bTypeEnt.ColForeColor = Color.Black;
            this.bTypeEnt.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bTypeEnt.ForeColor = SystemColors.ControlText;
            this.bTypeEnt.IconPackImg = null;
            this.bTypeEnt.Lieur = 5;
            this.bTypeEnt.ListView = this.browse2;
            this.bTypeEnt.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bTypeEnt.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bTypeEnt.Text = "Type";
            this.bTypeEnt.Width = 60;
            // 
            // bmagasin
            // 
            this.bmagasin.AutoGt = true;
            this.bmagasin.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bmagasin.ColForeColor = Color.Black;
            this.bmagasin.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bmagasin.ForeColor = SystemColors.ControlText;
            this.bmagasin.IconPackImg = null;
            this.bmagasin.Lieur = 6;
            this.bmagasin.ListView = this.browse2;
            this.bmagasin.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bmagasin.SAlign = ContentAlignment.MiddleCenter;
            this.bmagasin.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bmagasin.Text = "Magasin émetteur";
            this.bmagasin.TitreSuperieur = "Couple de magasin";
            this.bmagasin.Width = 95;
            // 
            // bmagasinlien
            // 
            this.bmagasinlien.AutoGt = true;
            this.bmagasinlien.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bmagasinlien.ColForeColor = Color.Black;
            this.bmagasinlien.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bmagasinlien.ForeColor = SystemColors.ControlText;
            this.bmagasinlien.IconPackImg = null;
            this.bmagasinlien.Lieur = 6;
            this.bmagasinlien.ListView = this.browse2;
            this.bmagasinlien.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bmagasinlien.SAlign = ContentAlignment.MiddleCenter;
            this.bmagasinlien.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bmagasinlien.Text = "Magasin récepteur";
            this.bmagasinlien.TitreSuperieur = "Couple de magasin";
            this.bmagasinlien.Width = 95;
            // 
            // bLigTraPaCde
            // 
            this.bLigTraPaCde.AutoGt = false;
            this.bLigTraPaCde.ChampSQL = "l.t_pa_cde";
            this.bLigTraPaCde.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPaCde.ColForeColor = Color.Black;
            this.bLigTraPaCde.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPaCde.ForeColor = SystemColors.ControlText;
            this.bLigTraPaCde.FormatChamp = ColumnCasing.Monnaie;
            this.bLigTraPaCde.IconPackImg = null;
            this.bLigTraPaCde.InfoToolTip = "Somme des prix d'achats  de toutes les pièces démandées";
            this.bLigTraPaCde.Lieur = 10;
            this.bLigTraPaCde.ListView = this.browse2;
            this.bLigTraPaCde.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bLigTraPaCde.SAlign = ContentAlignment.MiddleCenter;
            this.bLigTraPaCde.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPaCde.Text = "P.A.H.T.";
            this.bLigTraPaCde.TitreSuperieur = "Montants demandés";
            this.bLigTraPaCde.Width = 60;
            // 
            // bLigTraPvTtcCde
            // 
            this.bLigTraPvTtcCde.AutoGt = false;
            this.bLigTraPvTtcCde.ChampSQL = "l.t_pvttc_cde";
            this.bLigTraPvTtcCde.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvTtcCde.ColForeColor = Color.Black;
            this.bLigTraPvTtcCde.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvTtcCde.ForeColor = SystemColors.ControlText;
            this.bLigTraPvTtcCde.FormatChamp = ColumnCasing.Monnaie;
            this.bLigTraPvTtcCde.IconPackImg = null;
            this.bLigTraPvTtcCde.InfoToolTip = "Somme des prix de ventes toutes taxes confondues de toutes les pièces demandées";
            this.bLigTraPvTtcCde.Lieur = 10;
            this.bLigTraPvTtcCde.ListView = this.browse2;
            this.bLigTraPvTtcCde.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bLigTraPvTtcCde.SAlign = ContentAlignment.MiddleCenter;
            this.bLigTraPvTtcCde.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvTtcCde.Text = "P.V.T.T.C.";
            this.bLigTraPvTtcCde.TitreSuperieur = "Montants demandés";
            this.bLigTraPvTtcCde.Width = 60;
            // 
            // bLigTraPvHcCde
            // 
            this.bLigTraPvHcCde.AutoGt = false;
            this.bLigTraPvHcCde.ChampSQL = "l.t_pvht_cde";
            this.bLigTraPvHcCde.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvHcCde.ColForeColor = Color.Black;
            this.bLigTraPvHcCde.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvHcCde.ForeColor = SystemColors.ControlText;
            this.bLigTraPvHcCde.FormatChamp = ColumnCasing.Monnaie;
            this.bLigTraPvHcCde.IconPackImg = null;
            this.bLigTraPvHcCde.InfoToolTip = "Somme des prix de ventes hors taxe de toutes les pièces demandées";
            this.bLigTraPvHcCde.Lieur = 10;
            this.bLigTraPvHcCde.ListView = this.browse2;
            this.bLigTraPvHcCde.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bLigTraPvHcCde.SAlign = ContentAlignment.MiddleCenter;
            this.bLigTraPvHcCde.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvHcCde.Text = "P.V.H.T.";
            this.bLigTraPvHcCde.TitreSuperieur = "Montants demandés";
            this.bLigTraPvHcCde.Width = 60;
            // 
            // bLigTraPaMvt
            // 
            this.bLigTraPaMvt.AutoGt = false;
            this.bLigTraPaMvt.ChampSQL = "l.t_pa_mvt";
            this.bLigTraPaMvt.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPaMvt.ColForeColor = Color.Black;
            this.bLigTraPaMvt.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPaMvt.ForeColor = SystemColors.ControlText;
            this.bLigTraPaMvt.FormatChamp = ColumnCasing.Monnaie;
            this.bLigTraPaMvt.IconPackImg = null;
            this.bLigTraPaMvt.InfoToolTip = "Somme des prix d'achats  de toutes les pièces réellement mouvementées";
            this.bLigTraPaMvt.Lieur = 11;
            this.bLigTraPaMvt.ListView = this.browse2;
            this.bLigTraPaMvt.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bLigTraPaMvt.SAlign = ContentAlignment.MiddleCenter;
            this.bLigTraPaMvt.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPaMvt.Text = "P.A.H.T.";
            this.bLigTraPaMvt.TitreSuperieur = "Montants transférés";
            this.bLigTraPaMvt.Width = 60;
            // 
            // bLigTraPvTtcMvt
            // 
            this.bLigTraPvTtcMvt.AutoGt = false;
            this.bLigTraPvTtcMvt.ChampSQL = "l.t_pvttc_mvt";
            this.bLigTraPvTtcMvt.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvTtcMvt.ColForeColor = Color.Black;
            this.bLigTraPvTtcMvt.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvTtcMvt.ForeColor = SystemColors.ControlText;
            this.bLigTraPvTtcMvt.FormatChamp = ColumnCasing.Monnaie;
            this.bLigTraPvTtcMvt.IconPackImg = null;
            this.bLigTraPvTtcMvt.InfoToolTip = "Somme des prix de ventes toutes taxes confondues de toutes les pièces réellement mouvmentées";
            this.bLigTraPvTtcMvt.Lieur = 11;
            this.bLigTraPvTtcMvt.ListView = this.browse2;
            this.bLigTraPvTtcMvt.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bLigTraPvTtcMvt.SAlign = ContentAlignment.MiddleCenter;
            this.bLigTraPvTtcMvt.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvTtcMvt.Text = "P.V.T.T.C";
            this.bLigTraPvTtcMvt.TitreSuperieur = "Montants transférés";
            this.bLigTraPvTtcMvt.Width = 60;
            // 
            // bLigTraPvhcMvt
            // 
            this.bLigTraPvhcMvt.AutoGt = false;
            this.bLigTraPvhcMvt.ChampSQL = "l.t_pvht_mvt";
            this.bLigTraPvhcMvt.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvhcMvt.ColForeColor = Color.Black;
            this.bLigTraPvhcMvt.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvhcMvt.ForeColor = SystemColors.ControlText;
            this.bLigTraPvhcMvt.FormatChamp = ColumnCasing.Monnaie;
            this.bLigTraPvhcMvt.IconPackImg = null;
            this.bLigTraPvhcMvt.InfoToolTip = "Somme des prix de ventes hors taxe de toutes les pièces réellement mouvementées";
            this.bLigTraPvhcMvt.Lieur = 11;
            this.bLigTraPvhcMvt.ListView = this.browse2;
            this.bLigTraPvhcMvt.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bLigTraPvhcMvt.SAlign = ContentAlignment.MiddleCenter;
            this.bLigTraPvhcMvt.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraPvhcMvt.Text = "P.V.H.T";
            this.bLigTraPvhcMvt.TitreSuperieur = "Montants transférés";
            this.bLigTraPvhcMvt.Width = 60;
            // 
            // bLigTraQtCde
            // 
            this.bLigTraQtCde.AutoGt = true;
            this.bLigTraQtCde.AutoTotal = true;
            this.bLigTraQtCde.ChampSQL = "d.qt_cde / d.metriqueqte";
            this.bLigTraQtCde.ColAlign = ContentAlignment.MiddleRight;
            this.bLigTraQtCde.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraQtCde.ColForeColor = Color.Black;
            this.bLigTraQtCde.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraQtCde.ForeColor = SystemColors.ControlText;
            this.bLigTraQtCde.FormatChamp = ColumnCasing.Entier;
            this.bLigTraQtCde.IconPackImg = null;
            this.bLigTraQtCde.InfoToolTip = "Quantité à transférer";
            this.bLigTraQtCde.Lieur = 6;
            this.bLigTraQtCde.ListView = this.browse2;
            this.bLigTraQtCde.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bLigTraQtCde.SAlign = ContentAlignment.MiddleCenter;
            this.bLigTraQtCde.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraQtCde.Text = "Demandée";
            this.bLigTraQtCde.TitreSuperieur = "Quantité";
            this.bLigTraQtCde.Width = 75;
            // 
            // bLigTraQtMvt
            // 
            this.bLigTraQtMvt.AutoGt = true;
            this.bLigTraQtMvt.AutoTotal = true;
            this.bLigTraQtMvt.ChampSQL = "d.qt_mvt / d.metriqueqte";
            this.bLigTraQtMvt.ColAlign = ContentAlignment.MiddleRight;
            this.bLigTraQtMvt.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraQtMvt.ColForeColor = Color.Black;
            this.bLigTraQtMvt.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraQtMvt.ForeColor = SystemColors.ControlText;
            this.bLigTraQtMvt.FormatChamp = ColumnCasing.Entier;
            this.bLigTraQtMvt.IconPackImg = null;
            this.bLigTraQtMvt.InfoToolTip = "Quantité réellement transférée";
            this.bLigTraQtMvt.Lieur = 6;
            this.bLigTraQtMvt.ListView = this.browse2;
            this.bLigTraQtMvt.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bLigTraQtMvt.SAlign = ContentAlignment.MiddleCenter;
            this.bLigTraQtMvt.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraQtMvt.Text = "Transférée";
            this.bLigTraQtMvt.TitreSuperieur = "Quantité";
            this.bLigTraQtMvt.Width = 75;
            // 
            // bLigTraQtAnn
            // 
            this.bLigTraQtAnn.AutoGt = true;
            this.bLigTraQtAnn.AutoTotal = true;
            this.bLigTraQtAnn.ChampSQL = "d.qt_a / d.metriqueqte";
            this.bLigTraQtAnn.ColAlign = ContentAlignment.MiddleRight;
            this.bLigTraQtAnn.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraQtAnn.ColForeColor = Color.Black;
            this.bLigTraQtAnn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraQtAnn.ForeColor = SystemColors.ControlText;
            this.bLigTraQtAnn.FormatChamp = ColumnCasing.Entier;
            this.bLigTraQtAnn.IconPackImg = null;
            this.bLigTraQtAnn.InfoToolTip = "Quantité qui ne sera jamais transférée";
            this.bLigTraQtAnn.Lieur = 6;
            this.bLigTraQtAnn.ListView = this.browse2;
            this.bLigTraQtAnn.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bLigTraQtAnn.SAlign = ContentAlignment.MiddleCenter;
            this.bLigTraQtAnn.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bLigTraQtAnn.Text = "Annulée";
            this.bLigTraQtAnn.TitreSuperieur = "Quantité";
            this.bLigTraQtAnn.Width = 75;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // bStyleTraAucun
            // 
            this.bStyleTraAucun.BackColor = Color.White;
            this.bStyleTraAucun.CadreColor = Color.Black;
            this.bStyleTraAucun.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyleTraAucun.ForeColor = SystemColors.ControlText;
            this.bStyleTraAucun.IconPackImg = null;
            this.bStyleTraAucun.IconSize = 32;
            this.bStyleTraAucun.ImageIndex = 0;
            this.bStyleTraAucun.SelectBackColor = SystemColors.Highlight;
            this.bStyleTraAucun.SelectFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyleTraAucun.SelectForeColor = SystemColors.ControlText;
            // 
            // bStyleTraPartiel
            // 
            this.bStyleTraPartiel.BackColor = Color.White;
            this.bStyleTraPartiel.CadreColor = Color.Black;
            this.bStyleTraPartiel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyleTraPartiel.ForeColor = SystemColors.ControlText;
            this.bStyleTraPartiel.IconPackImg = null;
            this.bStyleTraPartiel.IconSize = 32;
            this.bStyleTraPartiel.ImageIndex = 1;
            this.bStyleTraPartiel.SelectBackColor = SystemColors.Highlight;
            this.bStyleTraPartiel.SelectFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyleTraPartiel.SelectForeColor = SystemColors.ControlText;
            // 
            // bStyleTraTotal
            // 
            this.bStyleTraTotal.BackColor = Color.White;
            this.bStyleTraTotal.CadreColor = Color.Black;
            this.bStyleTraTotal.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyleTraTotal.ForeColor = SystemColors.ControlText;
            this.bStyleTraTotal.IconPackImg = null;
            this.bStyleTraTotal.IconSize = 32;
            this.bStyleTraTotal.ImageIndex = 2;
            this.bStyleTraTotal.SelectBackColor = SystemColors.Highlight;
            this.bStyleTraTotal.SelectFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyleTraTotal.SelectForeColor = SystemColors.ControlText;
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = Color.White;
            this.bStyle1.CadreColor = Color.Black;
            this.bStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.ImageIndex = 7;
            this.bStyle1.SelectBackColor = SystemColors.Highlight;
            this.bStyle1.SelectFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = SystemColors.ControlText;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = Color.White;
            this.bStyle2.CadreColor = Color.Black;
            this.bStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = SystemColors.ControlText;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.ImageIndex = 8;
            this.bStyle2.SelectBackColor = SystemColors.Highlight;
            this.bStyle2.SelectFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = SystemColors.ControlText;
            // 
            // bStyle3
            // 
            this.bStyle3.BackColor = Color.White;
            this.bStyle3.CadreColor = Color.Black;
            this.bStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.ForeColor = SystemColors.ControlText;
            this.bStyle3.IconPackImg = null;
            this.bStyle3.IconSize = 32;
            this.bStyle3.ImageIndex = 9;
            this.bStyle3.SelectBackColor = SystemColors.Highlight;
            this.bStyle3.SelectFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.SelectForeColor = SystemColors.ControlText;
            // 
            // bStyleTraAnn
            // 
            this.bStyleTraAnn.BackColor = Color.White;
            this.bStyleTraAnn.CadreColor = Color.Black;
            this.bStyleTraAnn.EcritureStyleDefaut = false;
            this.bStyleTraAnn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Strikeout, GraphicsUnit.Point, ((byte)(0)));
            this.bStyleTraAnn.ForeColor = SystemColors.ControlText;
            this.bStyleTraAnn.IconPackImg = null;
            this.bStyleTraAnn.IconSize = 32;
            this.bStyleTraAnn.ImageIndex = 10;
            this.bStyleTraAnn.SelectBackColor = SystemColors.Highlight;
            this.bStyleTraAnn.SelectFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyleTraAnn.SelectForeColor = SystemColors.ControlText;
            // 
            // vPanelAction
            // 
            this.vPanelAction.AutoScroll = true;
            this.vPanelAction.Controls.Add(this.vSeparator3);
            this.vPanelAction.Controls.Add(this.vButtonFacturer);
            this.vPanelAction.Controls.Add(this.vModification);
            this.vPanelAction.Controls.Add(this.vMouvement);
            this.vPanelAction.Controls.Add(this.vRecep);
            this.vPanelAction.Controls.Add(this.vEmis);
            this.vPanelAction.Controls.Add(this.vCI);
            this.vPanelAction.Dock = DockStyle.Left;
            this.vPanelAction.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vPanelAction.Location = new Point(0, 0);
            this.vPanelAction.Name = "vPanelAction";
            this.vPanelAction.Padding = new Padding(3);
            this.vPanelAction.Size = new Size(169, 548);
            this.vPanelAction.TabIndex = 9;
            this.vToolTip.SetToolTip(this.vPanelAction, "");
            // 
            // vSeparator3
            // 
            this.vSeparator3.BackColor = SystemColors.Control;
            this.vSeparator3.ColorEnd = SystemColors.Control;
            this.vSeparator3.ColorStart = SystemColors.Control;
            this.vSeparator3.Dock = DockStyle.Bottom;
            this.vSeparator3.InverseColor = true;
            this.vSeparator3.Location = new Point(3, 400);
            this.vSeparator3.Name = "vSeparator3";
            this.vSeparator3.Size = new Size(163, 10);
            this.vSeparator3.TabIndex = 13;
            this.vSeparator3.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator3, "");
            // 
            // vButtonFacturer
            // 
            this.vButtonFacturer.Dock = DockStyle.Bottom;
            this.vButtonFacturer.IconSize = 32;
            this.vButtonFacturer.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonFacturer.ImageFromIconPack = "facture_";
            this.vButtonFacturer.ImageList = this.imageMenu;
            this.vButtonFacturer.Location = new Point(3, 410);
            this.vButtonFacturer.MultiLineLabel = true;
            this.vButtonFacturer.Name = "vButtonFacturer";
            this.vButtonFacturer.Size = new Size(163, 45);
            this.vButtonFacturer.TabIndex = 17;
            this.vButtonFacturer.Text = "&Facturer";
            this.vButtonFacturer.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.vToolTip.SetToolTip(this.vButtonFacturer, "Facture le mouvement associé");
            this.vButtonFacturer.UseVisualStyleBackColor = true;
            this.vButtonFacturer.Click += new System.EventHandler(this.vButtonFacturer_Click);
            // 
            // vMouvement
            // 
            this.vMouvement.Dock = DockStyle.Bottom;
            this.vMouvement.IconSize = 32;
            this.vMouvement.ImageAlign = ContentAlignment.MiddleLeft;
            this.vMouvement.ImageFromIconPack = null;
            this.vMouvement.ImageList = this.imageMenu;
            this.vMouvement.Location = new Point(3, 500);
            this.vMouvement.MultiLineLabel = true;
            this.vMouvement.Name = "vMouvement";
            this.vMouvement.Size = new Size(163, 45);
            this.vMouvement.TabIndex = 15;
            this.vMouvement.Text = "Mouvement de stock";
            this.vMouvement.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.vToolTip.SetToolTip(this.vMouvement, "Créer ou modifier un mouvement de stock (transfert, commande interne ...)");
            this.vMouvement.UseVisualStyleBackColor = true;
            this.vMouvement.Click += new System.EventHandler(this.vMouvement_Click);
            // 
            // vRecep
            // 
            this.vRecep.Appearance = Appearance.Button;
            this.vRecep.Dock = DockStyle.Top;
            this.vRecep.ImageAlign = ContentAlignment.MiddleLeft;
            this.vRecep.ImageList = this.imageMenu;
            this.vRecep.Location = new Point(3, 93);
            this.vRecep.Name = "vRecep";
            this.vRecep.Size = new Size(163, 45);
            this.vRecep.TabIndex = 9;
            this.vRecep.Text = "Récep&tions de transferts";
            this.vRecep.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.vToolTip.SetToolTip(this.vRecep, "Réceptions de stocks d'un magasin vers un autre magasin");
            this.vRecep.UseVisualStyleBackColor = true;
            this.vRecep.CheckedChanged += new System.EventHandler(this.vRecep_CheckedChanged);
            this.vRecep.Click += new System.EventHandler(this.vRecep_Click);
            // 
            // vEmis
            // 
            this.vEmis.Appearance = Appearance.Button;
            this.vEmis.Dock = DockStyle.Top;
            this.vEmis.ImageAlign = ContentAlignment.MiddleLeft;
            this.vEmis.ImageList = this.imageMenu;
            this.vEmis.Location = new Point(3, 48);
            this.vEmis.Name = "vEmis";
            this.vEmis.Size = new Size(163, 45);
            this.vEmis.TabIndex = 8;
            this.vEmis.Text = "Transferts de marchand&ises";
            this.vEmis.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.vToolTip.SetToolTip(this.vEmis, "Transferts ou Émissions de stock d'un magasin vers un autre magasin");
            this.vEmis.UseVisualStyleBackColor = true;
            this.vEmis.CheckedChanged += new System.EventHandler(this.vEmis_CheckedChanged);
            this.vEmis.Click += new System.EventHandler(this.vEmis_Click);
            // 
            // vCI
            // 
            this.vCI.Appearance = Appearance.Button;
            this.vCI.Dock = DockStyle.Top;
            this.vCI.ImageAlign = ContentAlignment.MiddleLeft;
            this.vCI.ImageList = this.imageMenu;
            this.vCI.Location = new Point(3, 3);
            this.vCI.Name = "vCI";
            this.vCI.Size = new Size(163, 45);
            this.vCI.TabIndex = 7;
            this.vCI.Text = "Préparations de tra&nsferts";
            this.vCI.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.vToolTip.SetToolTip(this.vCI, "Préparations de transferts ou Commandes internes d'un magasin vers un autre magasin");
            this.vCI.UseVisualStyleBackColor = true;
            this.vCI.CheckedChanged += new System.EventHandler(this.vCI_CheckedChanged);
            this.vCI.Click += new System.EventHandler(this.vCI_Click);
            // 
            // bTotal
            // 
            this.bTotal.AutoGt = true;
            this.bTotal.ChampSQL = "l.t_qt_mvt";
            this.bTotal.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.ColForeColor = Color.Black;
            this.bTotal.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.ForeColor = SystemColors.ControlText;
            this.bTotal.FormatChamp = ColumnCasing.Entier;
            this.bTotal.IconPackImg = null;
            this.bTotal.Lieur = 7;
            this.bTotal.ListView = this.browse2;
            this.bTotal.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bTotal.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.Text = "Total reçu";
            this.bTotal.Width = 60;
            // 
            // Transfert
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.Controls.Add(this.vPanel2);
            this.Controls.Add(this.vPanel1);
            this.FormHeight = 300;
            this.FormMinimumSize = new Size(624, 300);
            this.FormSize = new Size(624, 300);
            this.FormWidth = 624;
            this.Name = "Transfert";
            this.NomDeSauveGarde = "";
            this.Size = new Size(1252, 573);
            this.Titre = "Transferts";
            this.vToolTip.SetToolTip(this, "");
            this.EventEncrage += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Transfert_EventEncrage);
            this.EventFlottant += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Transfert_EventFlottant);
            this.vPanel2.ResumeLayout(false);
            this.vPanelAction.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
