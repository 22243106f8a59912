/*
 * Lists stock reception movements in a browse grid, filtered by the parent stock tab's model
 * criteria and its store selector. ContextControlChanged reads the criteria numbers and the store
 * choice, builds a WHERE fragment, and calls UpdateData. UpdateData regenerates the list only when
 * that fragment differs from the one last applied. IconMaj is registered as the browse's callback
 * and sets each row's appearance from the maj, annulation and action columns. Docking hides the
 * model info panel, floating shows it, and a double-click hands off to the movement helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LanveTo;
using AvForm.FormFlottante;
using TelleLio;
using TelleLio.Lieur;
using Browse;
using Listes;
using RepCommon;
using TemplateObjet;
using ZalvarenControl;

namespace FicheStock
{
    /// <summary>
    /// Récaption du stock
    /// </summary>
    internal class Reception : TabForm
    {
        /// <summary>
        /// Built around browse2 for reception movements. UpdateData feeds it the store filter, and
        /// the double-click handler calls it.
        /// </summary>
        private LieurMouvements _LieurMouvements;

        private Browse.Browse browse2;
        private BrowseColumnHeader bCollection;
        private BrowseColumnHeader bEnt;
        private BrowseColumnHeader bType;
        private BrowseColumnHeader bMagasin;
        private BrowseColumnHeader bLigne;
        private BrowseColumnHeader bDate;
        private BrowseColumnHeader bTQte;
        private BStyle bStyle1;
        private BStyle bStyle2;
        private BStyle bStyleCdeAucun;
        private BStyle bStyleCdePartiel;
        private BStyle bStyleCdeTotal;
        private BStyle bStyle7;
        private BStyle bStyle8;
        private BStyle bStyle9;
        private BStyle bStyleCdeAnn;
        public IModele infoModele1 = new IModele();
        private VPanel vPanel1;
        private VPanel vPanel2;

        // Critères de filtre de la recherche des mouvements
        private string _cacheRef = "";  // Filtre des collections en cours
        /// <summary>
        /// Stays empty until the tab is first shown in a stock context, and UpdateData does nothing
        /// while it is empty. The field above holds the full filter last sent to the browse.
        /// </summary>
        private string _baseQuery = "";  // Critères de recherche des collections

        // Magasin Actif
        private string _No_Magasin = "";

        // Etat de miseajour de la ligne de commande
        private int _EtatMajIconesCde = -1;

	    /// <summary>
	    /// True when the store selector is checked, meaning every store: no store clause is added
	    /// and the movement filter becomes "0".
	    /// </summary>
	    private bool _AllMag;


	    public Reception()
        {
            InitializeComponent();

            // Forcer le format des colonnes
            AutoFormat.ForceFormat(bMagasin, FormatHeaderType.Mag, new string[] { "mag" });
            AutoFormat.ForceFormat(bType, FormatHeaderType.TypeMagasin, new string[] { "e" });
            AutoFormat.ForceFormat(bCollection, FormatHeaderType.Collection, new string[] { "col" });
            AutoFormat.ForceFormat(bLigne, FormatHeaderType.StatutLigne, new string[] { "l" });
            AutoFormat.ForceFormat(bEnt, FormatHeaderType.StatutEntete, new string[] { "e" });


            vPanel1.Visible = false;
            vPanel1.Controls.Add(infoModele1);
            vPanel1.Height = infoModele1.Height + 4;
            infoModele1.Dock = DockStyle.Top;

            _LieurMouvements = new LieurMouvements(browse2, TypeMouvement.Reception, -1, 2);

            browse2.NomDeSauveGarde = "browse2" + GetType().ToString();
            // Images are addressed by position: the styles' ImageIndex values (0, 1, 2, 7, 8, 9,
            // 10) point into this list, so inserting or reordering entries changes which icon each
            // style shows.
            browse2.SmallImageList = new ImageList();
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconWarning16"));
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconCritical16"));
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconChecked16"));
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("StatutEcheanceT116"));
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("StatutEcheanceT316"));
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("StatutEcheanceT216"));
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("vide", 48));
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconWarning16"));
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconNotice16"));
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconChecked16"));
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconError16"));

            // Tooltip
            bCollection.InfoToolTip = LoadResources.LoadPack.Translate("?IMG<IconChecked16>  Bons terminés\n" +
                                                                      "?IMG<IconNotice16>  Bons clôturés automatiquement à la date de validité\n" +
                                                                      "?IMG<IconWarning16>  Brouillons\n" +
                                                                      "?IMG<IconCritical16>  Bons indisponibles pour le moment");

            browse2.procGT = IconMaj;
        }

        /// <summary>
        /// Works on the last item in the collection rather than the Item argument. The ordinal of
        /// "maj" is cached on the first call, so the selected columns must keep their order across
        /// regenerations; the other ordinals are looked up on each call.
        /// </summary>
        private void IconMaj(IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item)
        {
            BListViewItem tmpRow = items[items.Count - 1];

            if (_EtatMajIconesCde == -1)
                _EtatMajIconesCde = Reader.GetOrdinal("maj");

            OpMaj opMaj = (OpMaj) Reader.GetInt32(_EtatMajIconesCde);

            // The value is shifted by one before matching: maj -1 gives Apparence 2, 0 gives 5, 1
            // gives 6, 2 gives 7, and any other value leaves the appearance unchanged.
            switch ((int)opMaj + 1)
            {
                case 0:
                    tmpRow.data[0].Apparence = 2;
                    break;
                case 1:
                    tmpRow.data[0].Apparence = 5;
                    break;
                case 2:
                    tmpRow.data[0].Apparence = 6;
                    break;
                case 3:
                    tmpRow.data[0].Apparence = 7;
                    break;
                default:
                    break;
            }

            // A cancelled movement overrides whatever the switch chose.
            int indexAnnule = Reader.GetOrdinal("annulation");
            if (Reader.GetBoolean(indexAnnule))
                tmpRow.data[0].Apparence = 8;


            // The action flag is stored as a CheckState in the collection cell's Tag.
            items[items.Count - 1].data[bCollection.Index].Tag = Reader.GetBoolean(Reader.GetOrdinal("action")) ? CheckState.Checked : CheckState.Unchecked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public override void ContextControlChanged(Control ContextControl, bool IsVisible)
        {
            // Only a TabFicheStock context is handled; any other control just goes to the base
            // class.
            if (ContextControl is TabFicheStock)
            {
                TabFicheStock tabParent = ContextControl as TabFicheStock;


				AvTextBox.AvMagasin magasin1 = tabParent.CurrentMagasin;

				// Handlers are attached only while _No_Magasin is still empty, which is true
				// before the assignment below first runs, so later calls add no second
				// subscription unless the store choice itself is empty.
				if (_No_Magasin == "")
				{
					magasin1.DataChanged += CurrentMagasin_DataChanged;

					tabParent.EvEventInfo += (sender, e) =>
					{
						infoModele1.ModifInfo(e.InfoCurrentModele);
						browse2.Text = infoModele1.NomDuModele();
					};
				}

				// "0" is the all-stores value, replaced by the selected store when the selector is
				// unchecked.
				_No_Magasin = "0";
				_AllMag = magasin1.Checked;
				if (!_AllMag)
					_No_Magasin = magasin1.Choix;

				if (IsVisible)
                {
                    infoModele1.BrowseRef = tabParent.BrowseCritmod;

                    _baseQuery = string.Format("l.no_critmod  IN({0})",
                        StringSQL.GenerationIN(tabParent.GetNoCritmods()));

                    // Only the first criteria number is used here, so GetNoCritmods must return at
                    // least one value or indexing throws.
                    browse2.SqlWhereGT = string.Format("c.no_critmod = {0}", tabParent.GetNoCritmods()[0]);

					// The filter is rebuilt only when the tab becomes visible; a hidden tab keeps
					// its previous list.
					UpdateData();
                }
            }

            base.ContextControlChanged(ContextControl, IsVisible);
        }

        /// <summary>
        /// With a base of "l.no_critmod IN(...)" and store M'1, the filter becomes that base plus "
        /// and e.no_magasin = 'M''1'", with the quote doubled. The grid is regenerated only when
        /// this text differs from _cacheRef, so repeating the same selection runs no new query.
        /// </summary>
        private void UpdateData()
        {
            string tmpBaseQuery;
            tmpBaseQuery = _baseQuery;

            if (!_AllMag)
                tmpBaseQuery = tmpBaseQuery  + string.Format(" and e.no_magasin = '{0}'", (_No_Magasin ?? "").Replace("'", "''"));

			// The movement filter is updated on every call, even when the list is not regenerated.
			if (_AllMag)
				_LieurMouvements.MagFilter = "0";
			else
				_LieurMouvements.MagFilter = _No_Magasin;

			if (_baseQuery != "" && _cacheRef != tmpBaseQuery)
            {
                browse2.SqlAddWhere = tmpBaseQuery;
                _cacheRef = tmpBaseQuery;
                browse2.GeneListe();
            }
        }

        #region Boiler plate code

        #region Windows Form Designer generated code
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// SqlAddColSelect adds the maj, annulation and action columns that IconMaj reads by name.
        /// </summary>
        private void InitializeComponent()
        {
	        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Reception));
	        this.browse2 = new Browse.Browse();
	        this.bCollection = new Browse.BrowseColumnHeader();
	        this.bEnt = new Browse.BrowseColumnHeader();
	        this.bType = new Browse.BrowseColumnHeader();
	        this.bMagasin = new Browse.BrowseColumnHeader();
	        this.bLigne = new Browse.BrowseColumnHeader();
	        this.bDate = new Browse.BrowseColumnHeader();
	        this.bTQte = new Browse.BrowseColumnHeader();
	        this.bStyleCdeAucun = new Listes.BStyle();
	        this.bStyle2 = new Listes.BStyle();
	        this.bStyleCdeTotal = new Listes.BStyle();
	        this.bStyle7 = new Listes.BStyle();
	        this.bStyle8 = new Listes.BStyle();
	        this.bStyle9 = new Listes.BStyle();
	        this.bStyleCdeAnn = new Listes.BStyle();
	        this.bStyle1 = new Listes.BStyle();
	        this.bStyleCdePartiel = new Listes.BStyle();
	        this.vPanel1 = new ZalvarenControl.VPanel();
	        this.vPanel2 = new ZalvarenControl.VPanel();
	        this.vPanel2.SuspendLayout();
	        this.SuspendLayout();
	        //
	        // browse2
	        //
	        this.browse2.ActiveLecture = false;
	        this.browse2.AutoGT = true;
	        this.browse2.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
	        this.browse2.BackColor_ligne2 = System.Drawing.SystemColors.Window;
	        this.browse2.BClone = null;
	        this.browse2.BCreer = null;
	        this.browse2.BLien = null;
	        this.browse2.BModifier = null;
	        this.browse2.BSelect = null;
	        this.browse2.BSupprimer = null;
	        this.browse2.ColorDisable = System.Drawing.SystemColors.GrayText;
	        this.browse2.ColorFondTotal = System.Drawing.SystemColors.Window;
	        this.browse2.ColorGrille = System.Drawing.Color.LightGray;
	        this.browse2.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
	        this.browse2.ColorSelectContour = System.Drawing.SystemColors.Highlight;
	        this.browse2.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
	        this.browse2.ColorTotal = System.Drawing.SystemColors.WindowText;
	        this.browse2.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bCollection,
            this.bEnt,
            this.bType,
            this.bMagasin,
            this.bLigne,
            this.bDate,
            this.bTQte});
	        this.browse2.CreeGT = true;
	        this.browse2.Dock = System.Windows.Forms.DockStyle.Fill;
	        this.browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
	        this.browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
	        this.browse2.FormatChamp = RepCommon.ColumnCasing.Upper;
	        this.browse2.GuidBrowse = "{E15E1F7A-C1B9-4D2B-86EC-F9546A7E55A8}";
	        this.browse2.LigneTotal = true;
	        this.browse2.LinkedTabForms = null;
	        this.browse2.Location = new System.Drawing.Point(0, 0);
	        this.browse2.Metro = false;
	        this.browse2.Name = "browse2";
	        this.browse2.NomDeSauveGarde = "Fs Récaption détail";
	        this.browse2.SelectNiveauTree = 0;
	        this.browse2.SelectParClickDroit = true;
	        this.browse2.Size = new System.Drawing.Size(488, 166);
	        this.browse2.SqlAddColSelect = "e.maj,  e.annulation, e.action";
	        this.browse2.SqlAddOrder = "l.no_ligmvt";
	        this.browse2.SqlAddTable = resources.GetString("browse2.SqlAddTable");
	        this.browse2.SqlADispoGT = "c.t_dispo";
	        this.browse2.SqlChampDeReference = "l.no_ligmvt";
	        this.browse2.SqlChampDonneeGT = "d.qt_liv / d.metriqueqte";
	        this.browse2.SqlChampGT = "lt.libelle";
	        this.browse2.SqlDispoGT = "dp.dispo, dp.dispopack, dp.date_dispo, dp.date_dispopack, dp.date_mep, dp.vractaille";
	        this.browse2.SQLLien = "";
	        this.browse2.SqlNoGT = "lt.no_grille_taille";
	        this.browse2.SqlOrderGT = "lt.ordre";
	        this.browse2.SqlPosGT = "lt.ordre";
	        this.browse2.SqlTableGT = resources.GetString("browse2.SqlTableGT");
	        this.browse2.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyleCdeAucun,
            this.bStyle2,
            this.bStyleCdeTotal,
            this.bStyle7,
            this.bStyle8,
            this.bStyle9,
            this.bStyleCdeAnn});
	        this.browse2.SupportLocalization = false;
	        this.browse2.TabIndex = 0;
	        this.browse2.TailleHeader = 20;
	        this.browse2.Tailleligne = 18;
	        this.browse2.TailleSupHeader = 20;
	        this.vToolTip.SetToolTip(this.browse2, "");
	        this.browse2.TreeColumn = null;
	        this.browse2.TypeFormSaisie = "";
	        this.browse2.EventDataTotal += new Listes.PEventDataTotal(this.browse2_EventDataTotal);
	        this.browse2.AvantAddColonneTaille += new Listes.PEventAddColonneTaille(this.browse2_AvantAddColonneTaille);
	        this.browse2.DoubleClick += new System.EventHandler(this.browse2_DoubleClick);
	        //
	        // bCollection
	        //
	        this.bCollection.AutoGt = true;
	        this.bCollection.ChampSQL = "col.libelle";
	        this.bCollection.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
	        this.bCollection.ColForeColor = System.Drawing.Color.Black;
	        this.bCollection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	        this.bCollection.ForeColor = System.Drawing.SystemColors.ControlText;
	        this.bCollection.IconPackImg = null;
	        this.bCollection.ListView = this.browse2;
	        this.bCollection.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
	        this.bCollection.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	        this.bCollection.Text = "Collections";
	        this.bCollection.Width = 37;
	        //
	        // bEnt
	        //
	        this.bEnt.AutoGt = true;
	        this.bEnt.ChampSQL = "e.code_ent";
	        this.bEnt.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
	        this.bEnt.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
	        this.bEnt.ColForeColor = System.Drawing.Color.Black;
	        this.bEnt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	        this.bEnt.ForeColor = System.Drawing.SystemColors.ControlText;
	        this.bEnt.FormatChamp = RepCommon.ColumnCasing.Upper;
	        this.bEnt.IconPackImg = null;
	        this.bEnt.InfoToolTip = "Numéro des entêtes";
	        this.bEnt.ListView = this.browse2;
	        this.bEnt.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
	        this.bEnt.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	        this.bEnt.Text = "Entêtes";
	        this.bEnt.Width = 55;
	        //
	        // bType
	        //
	        this.bType.AutoGt = true;
	        this.bType.ChampSQL = "e.flag_type";
	        this.bType.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
	        this.bType.ColForeColor = System.Drawing.Color.Black;
	        this.bType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	        this.bType.ForeColor = System.Drawing.SystemColors.ControlText;
	        this.bType.FormatChamp = RepCommon.ColumnCasing.Upper;
	        this.bType.IconPackImg = null;
	        this.bType.InfoToolTip = "Types de Receptions";
	        this.bType.ListView = this.browse2;
	        this.bType.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
	        this.bType.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	        this.bType.Text = "Types";
	        this.bType.Width = 39;
	        //
	        // bMagasin
	        //
	        this.bMagasin.AutoGt = true;
	        this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
	        this.bMagasin.ColForeColor = System.Drawing.Color.Black;
	        this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	        this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
	        this.bMagasin.IconPackImg = null;
	        this.bMagasin.ImageIndex = 0;
	        this.bMagasin.ListView = this.browse2;
	        this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
	        this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	        this.bMagasin.Text = "Magasins";
	        this.bMagasin.Width = 74;
	        //
	        // bLigne
	        //
	        this.bLigne.AutoGt = true;
	        this.bLigne.ChampSQL = "l.code_ligne";
	        this.bLigne.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
	        this.bLigne.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
	        this.bLigne.ColForeColor = System.Drawing.Color.Black;
	        this.bLigne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	        this.bLigne.ForeColor = System.Drawing.SystemColors.ControlText;
	        this.bLigne.FormatChamp = RepCommon.ColumnCasing.Upper;
	        this.bLigne.IconPackImg = null;
	        this.bLigne.InfoToolTip = "Lignes de réceptions";
	        this.bLigne.ListView = this.browse2;
	        this.bLigne.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
	        this.bLigne.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	        this.bLigne.Text = "Lignes";
	        this.bLigne.Width = 47;
			// 
			// bDate
			// 
			this.bDate.AutoGt = true;
			this.bDate.ChampSQL = "e.date_ent";
			this.bDate.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bDate.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bDate.ColForeColor = System.Drawing.Color.Black;
			this.bDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bDate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bDate.FormatChamp = RepCommon.ColumnCasing.DateLg;
			this.bDate.IconPackImg = null;
			this.bDate.ListView = this.browse2;
			this.bDate.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bDate.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bDate.Text = "Dates de réceptions";
			this.bDate.Width = 74;
			// 
			// bTQte
			// 
			this.bTQte.AutoGt = true;
			this.bTQte.AutoTotal = true;
			this.bTQte.ChampSQL = "d.qt_liv / d.metriqueqte";
			this.bTQte.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bTQte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bTQte.ColForeColor = System.Drawing.Color.Black;
			this.bTQte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTQte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bTQte.FormatChamp = RepCommon.ColumnCasing.Upper;
			this.bTQte.IconPackImg = null;
			this.bTQte.InfoToolTip = "Total reçu";
			this.bTQte.ListView = this.browse2;
			this.bTQte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bTQte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTQte.Text = "Total";
			this.bTQte.Width = 44;
			// 
			// bStyleCdeAucun
			// 
			this.bStyleCdeAucun.BackColor = System.Drawing.Color.White;
			this.bStyleCdeAucun.CadreColor = System.Drawing.Color.Black;
			this.bStyleCdeAucun.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleCdeAucun.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyleCdeAucun.IconPackImg = null;
			this.bStyleCdeAucun.IconSize = 32;
			this.bStyleCdeAucun.ImageIndex = 0;
			this.bStyleCdeAucun.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyleCdeAucun.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleCdeAucun.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyle2
			// 
			this.bStyle2.BackColor = System.Drawing.Color.White;
			this.bStyle2.CadreColor = System.Drawing.Color.Black;
			this.bStyle2.EcritureStyleDefaut = false;
			this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle2.IconPackImg = null;
			this.bStyle2.IconSize = 32;
			this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyleCdeTotal
			// 
			this.bStyleCdeTotal.BackColor = System.Drawing.Color.White;
			this.bStyleCdeTotal.CadreColor = System.Drawing.Color.Black;
			this.bStyleCdeTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleCdeTotal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyleCdeTotal.IconPackImg = null;
			this.bStyleCdeTotal.IconSize = 32;
			this.bStyleCdeTotal.ImageIndex = 2;
			this.bStyleCdeTotal.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyleCdeTotal.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleCdeTotal.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyle7
			// 
			this.bStyle7.BackColor = System.Drawing.Color.White;
			this.bStyle7.CadreColor = System.Drawing.Color.Black;
			this.bStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle7.IconPackImg = null;
			this.bStyle7.IconSize = 32;
			this.bStyle7.ImageIndex = 7;
			this.bStyle7.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle7.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle7.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyle8
			// 
			this.bStyle8.BackColor = System.Drawing.Color.White;
			this.bStyle8.CadreColor = System.Drawing.Color.Black;
			this.bStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle8.IconPackImg = null;
			this.bStyle8.IconSize = 32;
			this.bStyle8.ImageIndex = 8;
			this.bStyle8.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle8.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle8.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyle9
			// 
			this.bStyle9.BackColor = System.Drawing.Color.White;
			this.bStyle9.CadreColor = System.Drawing.Color.Black;
			this.bStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle9.IconPackImg = null;
			this.bStyle9.IconSize = 32;
			this.bStyle9.ImageIndex = 9;
			this.bStyle9.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle9.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle9.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyleCdeAnn
			// 
			this.bStyleCdeAnn.BackColor = System.Drawing.Color.White;
			this.bStyleCdeAnn.CadreColor = System.Drawing.Color.Black;
			this.bStyleCdeAnn.EcritureStyleDefaut = false;
			this.bStyleCdeAnn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleCdeAnn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyleCdeAnn.IconPackImg = null;
			this.bStyleCdeAnn.IconSize = 32;
			this.bStyleCdeAnn.ImageIndex = 10;
			this.bStyleCdeAnn.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyleCdeAnn.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleCdeAnn.SelectForeColor = System.Drawing.SystemColors.ControlText;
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
			// bStyleCdePartiel
			// 
			this.bStyleCdePartiel.BackColor = System.Drawing.Color.White;
			this.bStyleCdePartiel.CadreColor = System.Drawing.Color.Black;
			this.bStyleCdePartiel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleCdePartiel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyleCdePartiel.IconPackImg = null;
			this.bStyleCdePartiel.IconSize = 32;
			this.bStyleCdePartiel.ImageIndex = 1;
			this.bStyleCdePartiel.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyleCdePartiel.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleCdePartiel.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// vPanel1
			// 
			this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.vPanel1.Location = new System.Drawing.Point(0, 0);
			this.vPanel1.Name = "vPanel1";
			this.vPanel1.Size = new System.Drawing.Size(488, 37);
			this.vPanel1.TabIndex = 3;
			this.vToolTip.SetToolTip(this.vPanel1, "");
			// 
			// vPanel2
			// 
			this.vPanel2.BackColor = System.Drawing.SystemColors.Control;
			this.vPanel2.Controls.Add(this.browse2);
			this.vPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vPanel2.Location = new System.Drawing.Point(0, 37);
			this.vPanel2.Name = "vPanel2";
			this.vPanel2.Size = new System.Drawing.Size(488, 166);
			this.vPanel2.TabIndex = 4;
			this.vToolTip.SetToolTip(this.vPanel2, "");
			// 
			// Reception
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.vPanel2);
			this.Controls.Add(this.vPanel1);
			this.FormHeight = 404;
			this.FormMinimumSize = new System.Drawing.Size(448, 404);
			this.FormSize = new System.Drawing.Size(448, 404);
			this.FormWidth = 448;
			this.Name = "Reception";
			this.NomDeSauveGarde = "";
			this.Size = new System.Drawing.Size(488, 203);
			this.Titre = "Réceptions";
			this.vToolTip.SetToolTip(this, "");
			this.EventEncrage += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Reception_EventEncrage);
			this.EventFlottant += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Reception_EventFlottant);
			this.vPanel2.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion

        #endregion


        #region Evenements de l'interface graphique

        /// <summary>
        /// When all stores is checked, the previous store code is kept but UpdateData ignores it.
        /// The list refreshes only while the tab is visible.
        /// </summary>
        private void CurrentMagasin_DataChanged(object sender, EventArgs e)
        {
            _AllMag = (sender as AvTextBox.AvMagasin).Checked;
			if (!_AllMag)
				_No_Magasin = (sender as AvTextBox.AvMagasin).Choix;

            if (Visible)
                UpdateData();
        }

        private void vComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsVisible)
                UpdateData();
        }

        /// <summary>
        /// The total row shows a translated label in the store column with appearance 3.
        /// </summary>
        private void browse2_EventDataTotal(object sender, EventDataTotalArgs e)
        {
            e.LigneTotal.data[bMagasin.Index].Text = LoadResources.LoadPack.Translate("Total");
            e.LigneTotal.data[bMagasin.Index].Apparence = 3;
        }

        public override void UpdateIU(UserConfort UserConfort)
        {
            // In design mode, theme colours are not applied and the base update is skipped.
            if (Parametre.Params.DesignMode)
                return;

            base.UpdateIU(UserConfort);
            bStyle2.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurEcriture;
            bType.ColForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant3;
        }

        /// <summary>
        /// The info panel starts hidden in the constructor and is shown only while the tab floats.
        /// </summary>
        private void Reception_EventEncrage(object sender, EventArgs e)
        {
            vPanel1.Visible = false;
        }

        private void Reception_EventFlottant(object sender, EventArgs e)
        {
            vPanel1.Visible = true;
        }

        /// <summary>
        /// Every size column added from the grid is right-aligned like the other numeric columns.
        /// </summary>
        private void browse2_AvantAddColonneTaille(object sender, BrowseEventColonnneTaille e)
        {
            e.ColonneTaille.ColAlign = ContentAlignment.MiddleRight;
        }

        private void browse2_DoubleClick(object sender, EventArgs e)
        {
            _LieurMouvements.Reception();
        }
        #endregion

    }
}
