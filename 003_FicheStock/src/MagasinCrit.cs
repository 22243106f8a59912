/*
 * Shows a size-by-size grid of order, reception, sales, stock-minus-reservation and stock
 * quantities for the model selected in a TabFicheStock, grouped by shop, by criterion, or by both.
 * ContextControlChanged picks the SQL quantity expressions from the tracking mode, and
 * Calculrequete builds the where clause, reference key and sort order from the display type.
 * UpdateData then regenerates the browse only when that where clause has changed. FormatDetail
 * receives each reader row and folds it into one line per enabled quantity kind, while summing
 * every kind per size column into a TotalInfo kept on the item collection's Tag. After the list is
 * built, browse2_ApresConstructionListe adds the grand-total lines, drops empty lines and sorts.
 * The option controls store their state in the user's "Affiche ligne" settings and rebuild the
 * list once a first build has set _Test.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AvForm.FormFlottante;
using RepCommon;
using Listes;
using Browse;
using System.Windows.Forms;
using VegaControl;
using TemplateObjet.ParamsControl;
using Parametre;
using LoadResources;

namespace FicheStock
{
    class MagasinCrit : TabForm
    {
        /// <summary>
        /// Running per-size totals and the last group key seen, stored on the browse item
        /// collection's Tag for the length of one list build.
        /// </summary>
        private class TotalInfo
        {
            /// <summary>
            /// Each dictionary maps a size column index (ordre + 3) to the quantity summed over
            /// every row of the build. All five are filled whatever the checkboxes say, and
            /// browse2_ApresConstructionListe reads them to make the total lines.
            /// </summary>
            public Dictionary<long, long> _Stocks = new Dictionary<long, long>();
            public Dictionary<long, long> _Ventes = new Dictionary<long, long>();
            public Dictionary<long, long> _Commande = new Dictionary<long, long>();
            public Dictionary<long, long> _Reception = new Dictionary<long, long>();
            public Dictionary<long, long> _SR = new Dictionary<long, long>();
            /// <summary>
            /// Shop and criterion numbers of the previous reader row. They start empty, so the
            /// first row normally counts as a new group in FormatDetail.
            /// </summary>
            public string _No_Magasin = "";
            public string _No_Critmod = "";
        };

        /// <summary>
        /// Set by browse2_ApresConstructionListe after a build that produced data. Until then the
        /// option handlers only save their setting, so the Checked assignments in Reception_Load do
        /// not start a list generation.
        /// </summary>
        private bool _Test;

        /// <summary>
        /// Where clause last sent to the browse. UpdateData compares against it to skip a
        /// regeneration, and ContextControlChanged clears it to force one when the tracking mode
        /// changes.
        /// </summary>
        private String _cacheRef = "";
        /// <summary>
        /// Where clause built by Calculrequete from the selected criterion. While it is empty,
        /// UpdateData does nothing.
        /// </summary>
        private String _baseQuery = "";
        private Browse.Browse browse2;

        public IModele infoModele1;
        private VPanel vPanel1;
        private VPanel vPanel2;
        private BrowseColumnHeader bMagasin;
        private BrowseColumnHeader bTag;
        private BrowseColumnHeader bTotal;
        private VCheckBox vCheckCde;
        private VCheckBox vCheckVte;
        private VCheckBox vCheckSto;
        private VCheckBox vCheckRec;
        private System.ComponentModel.Container components = null;
        private VCheckBox vCheckTotal;
        private BrowseColumnHeader bCritmod;
        private VPanel vPanel3;
        private VRadioButton vRMagCrit;
        private VRadioButton vRMag;
        private VRadioButton vRCrit;
        private VCheckBox vCritSeul;
        private Listes.CouleurAnalyse _CouleurAnalyse = new Listes.CouleurAnalyse();
        /// <summary>
        /// Unit data from the most recent reader row. browse2_ApresConstructionListe formats every
        /// total line with the values left by the last row.
        /// </summary>
        private int _tailleenvente = 1;
        private VCheckBox vCheckOptions;
        private VCheckBox vSuppVide;
        private VCheckBox vStockResa;
        private TabFicheStock _Tabfichestock;
        private SystemeMetrique _systememetrique;

        /// <summary>
        /// Wires the formatting callbacks before any list is built. FormatDetail becomes the
        /// browse's procGT, the shop and tag columns get custom styles, and the total column uses
        /// metric formatting like the size columns.
        /// </summary>
        public MagasinCrit()
        {
            infoModele1 = new IModele();
            InitializeComponent();
            AutoFormat.ForceFormat(bMagasin, FormatHeaderType.Magasin, new string[] { "m" });
            AutoFormat.ForceFormat(bCritmod, FormatHeaderType.Critmod4, new string[] { "n1", "n2", "n3", "n4" });
            // The model info panel starts hidden; Reception_EventFlottant shows it only while the
            // form floats.
            vPanel1.Visible = false;
            vPanel1.Controls.Add(infoModele1);
            vPanel1.Height = infoModele1.Height + 4;
            infoModele1.Dock = System.Windows.Forms.DockStyle.Top;
            browse2.procGT = new PTransformeGT(FormatDetail);
            bMagasin.procStyle = new ProcedureFormatage.PTransform(PTransform);
            bTag.procStyle = new ProcedureFormatage.PTransform(PTransform2);
            bTotal.procStyle = new ProcedureFormatage.PTransform(ProcedureFormatage.PSaisieMetrique);
            bTotal.FormatChamp = ColumnCasing.FormatMetrique;
            browse2.NomDeSauveGarde = "browse2" + this.GetType().ToString();
            browse2.NomDeSauveGarde = "browse2" + this.GetType().ToString();
            // The Options toggle is moved into the browse's search panel, so it stays reachable
            // while vPanel3, which it shows and hides, is collapsed.
            browse2.PanelRecherche.Controls.Add(vCheckOptions);
            vCheckOptions.Top = 0;
            // Colour analysis covers the browse columns from 2 up to NombreMaxTaille + 3, matching
            // the size columns placed at ordre + 3.
            _CouleurAnalyse.InitList(browse2, 2, Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille + 3);
        }

        /// <summary>
        /// Shop column style. A one-element value, such as the " Total magasins" array set on total
        /// lines, is shown as is. Any other value goes through the standard shop formatting.
        /// </summary>
        private string PTransform(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            if (Reader.Length == 1)
                return (string)Reader[0];

            return ProcedureFormatage.PMagasin(UserParams, IDonneeTransform, Reader);
        }

        /// <summary>
        /// Tag cells hold {sort number, translated label}, so only element 1, the label, is styled.
        /// </summary>
        private string PTransform2(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            return TemplateObjet.API.FormatString.Style((string)Reader[1]);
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

        private bool test;
        ModeleSuivi oldModeleSuivi;
        /// <summary>
        /// Reacts when the linked stock tab changes or this form's visibility changes. It chooses
        /// the quantity columns for the tracking mode and, when visible, rebuilds the query for the
        /// currently selected criterion.
        /// </summary>
        public override void ContextControlChanged(Control ContextControl, bool IsVisible)
        {
            if (ContextControl is TabFicheStock)
            {
                TabFicheStock _tFiche = ContextControl as TabFicheStock;
                // The info-update handler is attached only once, and the tab reference used later
                // by Calculrequete is kept here.
                if (!test)
                {
                    this._Tabfichestock = _tFiche;
                    _tFiche.EvEventInfo += delegate(object sender, TabFicheStock.EventInfo e)
                    {
                        infoModele1.ModifInfo(e.InfoCurrentModele);
                        browse2.Text = infoModele1.NomDuModele();
                    };
                    test = true;
                }

                // Column template. Slot {1} becomes the column aliased qvt and slot {0} the column
                // aliased qlv. FormatDetail reads qlv into the reception line and qvt into the
                // sales line.
                String s = "a.stock, {1} as qvt, lt.ordre, a.cde, {0} as qlv, mo.unite, mo.tailleenvente, co.date_debut, a.no_critmod, co.no_collection, a.no_magasin, (a.stock - a.qrev) as reste";

                switch ((ModeleSuivi)_tFiche.vModeleSuivie.SelectedItem)
                {
                    case ModeleSuivi.VieTotal:
                        // Whole-life mode reads the stored article quantities directly: qlv gets
                        // a.qlv and qvt gets a.qvt.
                        browse2.SqlAddColSelect = String.Format(s, "a.qlv", "a.qvt");
                        break;

                    case ModeleSuivi.VieCollection:
                        {
                            // Delivered quantity counted from the collection start date or the
                            // collection number. This string is passed as slot {0}, so it ends up
                            // aliased qlv.
                            String qvt = "COALESCE((SELECT SUM(dm.qt_liv) FROM detmvt AS dm LEFT JOIN ligmvt AS lm USING(no_ligmvt) LEFT JOIN entmvt AS em USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND dm.t_flag_type <= 255 AND (em.date_ent >= co.date_debut or em.no_collection = co.no_collection)), 0)";
                            // Sold quantity from sales documents plus shop movements of the shown
                            // type since the collection start. It is passed as slot {1} and
                            // aliased qvt.
                            String qlv = "COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND ev.date_vte >= co.date_debut), 0)"+
                                "+COALESCE((SELECT SUM(qt_mvt) FROM mvtdet AS dv LEFT JOIN mvtlig AS lv USING(no_mvtlig) LEFT JOIN mvtmagasin AS ev USING(no_mvtmagasin)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND dv.t_typeent =  192 and a.no_magasin = ev.no_magasin AND (ev.datevaleur >= co.date_debut or ev.no_collection = co.no_collection)), 0)";
                            // The inner Format inserts the subqueries as literal text, and the
                            // outer Format then fills each subquery's own {0} with " and
                            // aa.no_magasin = m.no_magasin", which limits every sum to the row's
                            // shop.
                            browse2.SqlAddColSelect =  String.Format(String.Format(s, qvt,qlv), " and aa.no_magasin = m.no_magasin");
                        }
                        break;

                    case ModeleSuivi.VieDateLivraison:
                        {
                            // Same shape as the collection mode, except the start date is the
                            // earliest entry date among the criterion's movements of this
                            // collection that pass the t_flag_type filter.
                            String qvt = "COALESCE((SELECT SUM(dm.qt_liv) FROM detmvt AS dm LEFT JOIN ligmvt AS lm USING(no_ligmvt) LEFT JOIN entmvt AS em USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND dm.t_flag_type <= 255 AND em.date_ent >= (SELECT min(ed.date_ent) FROM detmvt AS dd " +
                                " LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)";
                            String qlv = "COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille {0} AND ev.date_vte >= (SELECT min(date_ent) FROM detmvt AS dd " +
                                " LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)"+
                                "+ COALESCE((SELECT SUM(qt_mvt) FROM mvtdet AS dv LEFT JOIN mvtlig AS lv USING(no_mvtlig) LEFT JOIN mvtmagasin AS ev USING(no_mvtmagasin)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND dv.t_typeent =  192 and a.no_magasin = ev.no_magasin AND ev.datevaleur >= (SELECT min(date_ent) FROM detmvt AS dd " +
                                " LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND  dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)";
                            browse2.SqlAddColSelect = String.Format(String.Format(s, qvt, qlv), " and aa.no_magasin = m.no_magasin");
                        }
                        break;
                }
                if (IsVisible)
                {
                    // A tracking mode change leaves the where clause unchanged, so clearing the
                    // cache is what makes UpdateData regenerate with the new columns.
                    if (oldModeleSuivi != (ModeleSuivi)_tFiche.vModeleSuivie.SelectedItem)
                    {
                        oldModeleSuivi = (ModeleSuivi)_tFiche.vModeleSuivie.SelectedItem;
                        _cacheRef = "";
                    }
                    // infoModele1 is pointed at the tab's criterion browse before the list is
                    // rebuilt.
                    infoModele1.BrowseRef = _tFiche.BrowseCritmod;
                    Calculrequete();

                }
            }
            base.ContextControlChanged(ContextControl, IsVisible);
        }

        /// <summary>
        /// Builds the where clause and grouping for the first criterion returned by GetNoCritmods,
        /// which must hold at least one entry. It then calls UpdateData, which regenerates only if
        /// the where clause changed.
        /// </summary>
        private void Calculrequete()
        {
            // With vCritSeul checked, only that criterion is shown. Otherwise every criterion of
            // the same model is included, through the nested critmod subquery.
            if (vCritSeul.Checked)
            {
                _baseQuery = string.Format("c.no_critmod = {0}", _Tabfichestock.GetNoCritmods()[0]);
                browse2.SqlWhereGT = string.Format("c.no_critmod = {0}", _Tabfichestock.GetNoCritmods()[0]);
            }
            else
            {
                _baseQuery = string.Format("c.no_critmod IN(SELECT no_critmod FROM critmod WHERE no_modele IN(SELECT no_modele FROM critmod WHERE no_critmod = {0}))", _Tabfichestock.GetNoCritmods()[0]);
                browse2.SqlWhereGT = string.Format("c.no_critmod IN(SELECT no_critmod FROM critmod WHERE no_modele IN(SELECT no_modele FROM critmod WHERE no_critmod = {0}))",
                _Tabfichestock.GetNoCritmods()[0]);
            }

            // Column visibility and SQL properties change together between BeginUpdate and
            // EndUpdate. The finally block calls EndUpdate even if a step throws.
            browse2.BeginUpdate();
            try
            {
                // The display type matches the radio buttons: 1 groups by shop, 2 by criterion,
                // and any other value (default 3) by both. FormatDetail compares the same fields
                // to find group breaks, so refbrowse and that comparison must stay in step.
                switch ((int)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "typeaffiche", 3))
                {
                    case 1:
                        bMagasin.NonVisible = false;
                        bMagasin.Montrer();
                        bCritmod.NonVisible = true;
                        browse2.SqlChampDeReference = "m.no_magasin as refbrowse";
                        browse2.SqlAddOrder = "m.no_magasin, c.no_critmod, lt.ordre";
                        break;
                    case 2:
                        bMagasin.NonVisible = true;
                        bCritmod.NonVisible = false;
                        bCritmod.Montrer();
                        browse2.SqlChampDeReference = "c.no_critmod as refbrowse";
                        browse2.SqlAddOrder = "c.no_critmod, m.no_magasin, lt.ordre";
                        break;
                    default:
                        bMagasin.NonVisible = false;
                        bMagasin.Montrer();
                        bCritmod.NonVisible = false;
                        bCritmod.Montrer();
                        // Combined key, for example criterion 12 in shop 3 gives "12-3", so each
                        // shop-criterion pair gets its own grid row.
                        browse2.SqlChampDeReference = "c.no_critmod::character varying || '-' || m.no_magasin::character varying  as refbrowse";
                        browse2.SqlAddOrder = "m.no_magasin, c.no_critmod, lt.ordre";
                        break;
                }
            }
            finally
            {
                browse2.EndUpdate();
            }
            UpdateData();
        }

        /// <summary>
        /// Regenerates the browse only when a non-empty where clause differs from the cached one.
        /// Repeated calls with the same selection cost nothing.
        /// </summary>
        private void UpdateData()
        {
            String aRef = _baseQuery;
            if (_baseQuery != "" && _cacheRef != aRef)
            {
                browse2.SqlAddWhere = (aRef);
                _cacheRef = aRef;
                browse2.GeneListe();
            }
        }

        #region Code généré par le Concepteur de Windows Form
        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MagasinCrit));
            this.browse2 = new Browse.Browse();
            this.bMagasin = new Browse.BrowseColumnHeader();
            this.bCritmod = new Browse.BrowseColumnHeader();
            this.bTag = new Browse.BrowseColumnHeader();
            this.bTotal = new Browse.BrowseColumnHeader();
            this.vPanel1 = new VegaControl.VPanel();
            this.vPanel2 = new VegaControl.VPanel();
            this.vCheckOptions = new VegaControl.VCheckBox();
            this.vPanel3 = new VegaControl.VPanel();
            this.vStockResa = new VegaControl.VCheckBox();
            this.vSuppVide = new VegaControl.VCheckBox();
            this.vCritSeul = new VegaControl.VCheckBox();
            this.vCheckTotal = new VegaControl.VCheckBox();
            this.vRCrit = new VegaControl.VRadioButton();
            this.vCheckVte = new VegaControl.VCheckBox();
            this.vRMag = new VegaControl.VRadioButton();
            this.vCheckSto = new VegaControl.VCheckBox();
            this.vRMagCrit = new VegaControl.VRadioButton();
            this.vCheckRec = new VegaControl.VCheckBox();
            this.vCheckCde = new VegaControl.VCheckBox();
            this.vPanel2.SuspendLayout();
            this.vPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // browse2
            // 
            this.browse2.ActiveLecture = false;
            this.browse2.ActiveSelection = false;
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
            this.browse2.Columns.AddRange(new Browse.BrowseColumnHeader[] {
            this.bMagasin,
            this.bCritmod,
            this.bTag,
            this.bTotal});
            this.browse2.CreeGT = true;
            this.browse2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse2.FormatChamp = RepCommon.ColumnCasing.FormatEntier;
            this.browse2.From_collapse_limit = 15;
            this.browse2.Geqo_threshold = 15;
            this.browse2.GuidBrowse = "{80A42EA0-B8A7-49C7-AA35-17AB0BCCA52C}";
            this.browse2.Join_collapse_limit = 15;
            this.browse2.LigneColorFix = true;
            this.browse2.LinkedTabForms = null;
            this.browse2.Location = new System.Drawing.Point(0, 101);
            this.browse2.Metro = false;
            this.browse2.Name = "browse2";
            this.browse2.NomDeSauveGarde = "Fs Récaption magasin";
            this.browse2.SelectNiveauTree = 0;
            this.browse2.Size = new System.Drawing.Size(782, 65);
            this.browse2.SqlAddColSelect = "a.stock, a.qvt, lt.ordre, a.cde, a.qlv, mo.unite, mo.tailleenvente, " +
                "(a.stock - a.qrev) as reste";
            this.browse2.SqlAddOrder = "m.no_magasin, c.no_critmod, lt.ordre";
            this.browse2.SqlAddTable = resources.GetString("browse2.SqlAddTable");
            this.browse2.SqlADispoGT = "c.t_dispo";
            this.browse2.SqlChampDeReference = "m.no_magasin";
            this.browse2.SqlChampGT = "lt.libelle";
            this.browse2.SqlDispoGT = "dp.dispo, dp.dispopack, dp.date_dispo, dp.date_dispopack, dp.date_mep, dp.vractail" +
                "le";
            this.browse2.SQLLien = "";
            this.browse2.SqlNoGT = "lt.no_grille_taille";
            this.browse2.SqlOrderGT = "lt.ordre";
            this.browse2.SqlPosGT = "lt.ordre";
            this.browse2.SqlTableGT = resources.GetString("browse2.SqlTableGT");
            this.browse2.SupportLocalization = false;
            this.browse2.TabIndex = 0;
            this.browse2.TailleHeader = 20;
            this.browse2.Tailleligne = 18;
            this.browse2.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.browse2, "");
            this.browse2.TreeColumn = null;
            this.browse2.TypeFormSaisie = "";
            this.browse2.AvantAddColonneTaille += new Listes.PEventAddColonneTaille(this.browse2_AvantAddColonneTaille);
            this.browse2.ApresConstructionListe += new Listes.EventBrowse(this.browse2_ApresConstructionListe);
            this.browse2.ChangeColonneDePlace += new Listes.BListView.PChangeColonneDePlace(this.browse2_ChangeColonneDePlace);
            // 
            // bMagasin
            // 
            this.bMagasin.AutoGt = true;
            this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.ColForeColor = System.Drawing.Color.Black;
            this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagasin.IconPackImg = null;
            this.bMagasin.ImageIndex = 0;
            this.bMagasin.ListView = this.browse2;
            this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.Text = "Magasin";
            this.bMagasin.VideSiDouble = true;
            this.bMagasin.Width = 105;
            // 
            // bCritmod
            // 
            this.bCritmod.AutoGt = true;
            this.bCritmod.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCritmod.ColForeColor = System.Drawing.Color.Black;
            this.bCritmod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCritmod.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCritmod.IconPackImg = null;
            this.bCritmod.ImageIndex = 0;
            this.bCritmod.ListView = this.browse2;
            this.bCritmod.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCritmod.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCritmod.VideSiDouble = true;
            this.bCritmod.Width = 120;
            // 
            // bTag
            // 
            this.bTag.AutoGt = true;
            this.bTag.ChampSQL = "\'\'";
            this.bTag.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTag.ColForeColor = System.Drawing.Color.Black;
            this.bTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTag.FormatChamp = RepCommon.ColumnCasing.ItemString;
            this.bTag.IconPackImg = null;
            this.bTag.ImageIndex = 0;
            this.bTag.ListView = this.browse2;
            this.bTag.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTag.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTag.Text = "Type infos";
            this.bTag.Width = 90;
            // 
            // bTotal
            // 
            this.bTotal.AutoGt = true;
            this.bTotal.ChampSQL = "0";
            this.bTotal.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bTotal.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.ColForeColor = System.Drawing.Color.Black;
            this.bTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTotal.FormatChamp = RepCommon.ColumnCasing.FormatEntier;
            this.bTotal.IconPackImg = null;
            this.bTotal.ListView = this.browse2;
            this.bTotal.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTotal.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.Text = "Total";
            this.bTotal.Width = 40;
            // 
            // vPanel1
            // 
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(782, 37);
            this.vPanel1.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // vPanel2
            // 
            this.vPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel2.Controls.Add(this.vCheckOptions);
            this.vPanel2.Controls.Add(this.browse2);
            this.vPanel2.Controls.Add(this.vPanel3);
            this.vPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanel2.Location = new System.Drawing.Point(0, 37);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new System.Drawing.Size(782, 166);
            this.vPanel2.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vPanel2, "");
            // 
            // vCheckOptions
            // 
            this.vCheckOptions.Appearance = System.Windows.Forms.Appearance.Button;
            this.vCheckOptions.AutoSize = true;
            this.vCheckOptions.ImageFromIconPack = null;
            this.vCheckOptions.Location = new System.Drawing.Point(305, 106);
            this.vCheckOptions.Name = "vCheckOptions";
            this.vCheckOptions.Size = new System.Drawing.Size(53, 23);
            this.vCheckOptions.TabIndex = 10;
            this.vCheckOptions.Text = "Options";
            this.vToolTip.SetToolTip(this.vCheckOptions, "");
            this.vCheckOptions.UseVisualStyleBackColor = false;
            this.vCheckOptions.CheckedChanged += new System.EventHandler(this.vCheckOptions_CheckedChanged);
            // 
            // vPanel3
            // 
            this.vPanel3.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel3.Controls.Add(this.vStockResa);
            this.vPanel3.Controls.Add(this.vSuppVide);
            this.vPanel3.Controls.Add(this.vCritSeul);
            this.vPanel3.Controls.Add(this.vCheckTotal);
            this.vPanel3.Controls.Add(this.vRCrit);
            this.vPanel3.Controls.Add(this.vCheckVte);
            this.vPanel3.Controls.Add(this.vRMag);
            this.vPanel3.Controls.Add(this.vCheckSto);
            this.vPanel3.Controls.Add(this.vRMagCrit);
            this.vPanel3.Controls.Add(this.vCheckRec);
            this.vPanel3.Controls.Add(this.vCheckCde);
            this.vPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel3.Location = new System.Drawing.Point(0, 0);
            this.vPanel3.Name = "vPanel3";
            this.vPanel3.Size = new System.Drawing.Size(782, 101);
            this.vPanel3.TabIndex = 9;
            this.vToolTip.SetToolTip(this.vPanel3, "");
            this.vPanel3.Visible = false;
            // 
            // vStockResa
            // 
            this.vStockResa.AutoSize = true;
            this.vStockResa.BackColor = System.Drawing.SystemColors.Control;
            this.vStockResa.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vStockResa.ImageFromIconPack = null;
            this.vStockResa.Location = new System.Drawing.Point(361, 7);
            this.vStockResa.Name = "vStockResa";
            this.vStockResa.Size = new System.Drawing.Size(130, 17);
            this.vStockResa.TabIndex = 11;
            this.vStockResa.Text = "Stocks - Réservations";
            this.vToolTip.SetToolTip(this.vStockResa, "");
            this.vStockResa.UseVisualStyleBackColor = false;
            this.vStockResa.CheckedChanged += new System.EventHandler(this.vStockResa_CheckedChanged);
            // 
            // vSuppVide
            // 
            this.vSuppVide.AutoSize = true;
            this.vSuppVide.BackColor = System.Drawing.SystemColors.Control;
            this.vSuppVide.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vSuppVide.ImageFromIconPack = null;
            this.vSuppVide.Location = new System.Drawing.Point(528, 29);
            this.vSuppVide.Name = "vSuppVide";
            this.vSuppVide.Size = new System.Drawing.Size(147, 17);
            this.vSuppVide.TabIndex = 10;
            this.vSuppVide.Text = "Supprimer les lignes vides";
            this.vToolTip.SetToolTip(this.vSuppVide, "");
            this.vSuppVide.UseVisualStyleBackColor = false;
            this.vSuppVide.CheckedChanged += new System.EventHandler(this.vSuppVide_CheckedChanged);
            // 
            // vCritSeul
            // 
            this.vCritSeul.AutoSize = true;
            this.vCritSeul.BackColor = System.Drawing.SystemColors.Control;
            this.vCritSeul.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCritSeul.ImageFromIconPack = null;
            this.vCritSeul.Location = new System.Drawing.Point(4, 76);
            this.vCritSeul.Name = "vCritSeul";
            this.vCritSeul.Size = new System.Drawing.Size(176, 17);
            this.vCritSeul.TabIndex = 9;
            this.vCritSeul.Text = "Seulement le critère sélectionné";
            this.vToolTip.SetToolTip(this.vCritSeul, "");
            this.vCritSeul.UseVisualStyleBackColor = false;
            this.vCritSeul.CheckedChanged += new System.EventHandler(this.vCritSeul_CheckedChanged);
            // 
            // vCheckTotal
            // 
            this.vCheckTotal.AutoSize = true;
            this.vCheckTotal.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckTotal.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCheckTotal.ImageFromIconPack = null;
            this.vCheckTotal.Location = new System.Drawing.Point(528, 7);
            this.vCheckTotal.Name = "vCheckTotal";
            this.vCheckTotal.Size = new System.Drawing.Size(80, 17);
            this.vCheckTotal.TabIndex = 8;
            this.vCheckTotal.Text = "Totalisation";
            this.vToolTip.SetToolTip(this.vCheckTotal, "");
            this.vCheckTotal.UseVisualStyleBackColor = false;
            this.vCheckTotal.CheckedChanged += new System.EventHandler(this.vCheckTotal_CheckedChanged);
            // 
            // vRCrit
            // 
            this.vRCrit.AutoSize = true;
            this.vRCrit.Location = new System.Drawing.Point(4, 52);
            this.vRCrit.Name = "vRCrit";
            this.vRCrit.Size = new System.Drawing.Size(188, 17);
            this.vRCrit.TabIndex = 2;
            this.vRCrit.Text = "Détails par critères (tous magasins)";
            this.vToolTip.SetToolTip(this.vRCrit, "");
            this.vRCrit.UseVisualStyleBackColor = true;
            this.vRCrit.CheckedChanged += new System.EventHandler(this.vRCrit_CheckedChanged);
            // 
            // vCheckVte
            // 
            this.vCheckVte.AutoSize = true;
            this.vCheckVte.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckVte.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCheckVte.ImageFromIconPack = null;
            this.vCheckVte.Location = new System.Drawing.Point(243, 76);
            this.vCheckVte.Name = "vCheckVte";
            this.vCheckVte.Size = new System.Drawing.Size(59, 17);
            this.vCheckVte.TabIndex = 7;
            this.vCheckVte.Text = "Ventes";
            this.vToolTip.SetToolTip(this.vCheckVte, "");
            this.vCheckVte.UseVisualStyleBackColor = false;
            this.vCheckVte.CheckedChanged += new System.EventHandler(this.vCheckVte_CheckedChanged);
            // 
            // vRMag
            // 
            this.vRMag.AutoSize = true;
            this.vRMag.Location = new System.Drawing.Point(4, 29);
            this.vRMag.Name = "vRMag";
            this.vRMag.Size = new System.Drawing.Size(125, 17);
            this.vRMag.TabIndex = 1;
            this.vRMag.Text = "Détails par magasins ";
            this.vToolTip.SetToolTip(this.vRMag, "");
            this.vRMag.UseVisualStyleBackColor = true;
            this.vRMag.CheckedChanged += new System.EventHandler(this.vRMag_CheckedChanged);
            // 
            // vCheckSto
            // 
            this.vCheckSto.AutoSize = true;
            this.vCheckSto.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckSto.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCheckSto.ImageFromIconPack = null;
            this.vCheckSto.Location = new System.Drawing.Point(243, 53);
            this.vCheckSto.Name = "vCheckSto";
            this.vCheckSto.Size = new System.Drawing.Size(59, 17);
            this.vCheckSto.TabIndex = 6;
            this.vCheckSto.Text = "Stocks";
            this.vToolTip.SetToolTip(this.vCheckSto, "");
            this.vCheckSto.UseVisualStyleBackColor = false;
            this.vCheckSto.CheckedChanged += new System.EventHandler(this.vCheckSto_CheckedChanged);
            // 
            // vRMagCrit
            // 
            this.vRMagCrit.AutoSize = true;
            this.vRMagCrit.Checked = true;
            this.vRMagCrit.Location = new System.Drawing.Point(4, 6);
            this.vRMagCrit.Name = "vRMagCrit";
            this.vRMagCrit.Size = new System.Drawing.Size(171, 17);
            this.vRMagCrit.TabIndex = 0;
            this.vRMagCrit.TabStop = true;
            this.vRMagCrit.Text = "Détails par magasins et critères";
            this.vToolTip.SetToolTip(this.vRMagCrit, "");
            this.vRMagCrit.UseVisualStyleBackColor = true;
            this.vRMagCrit.CheckedChanged += new System.EventHandler(this.vRMagCrit_CheckedChanged);
            // 
            // vCheckRec
            // 
            this.vCheckRec.AutoSize = true;
            this.vCheckRec.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckRec.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCheckRec.ImageFromIconPack = null;
            this.vCheckRec.Location = new System.Drawing.Point(243, 30);
            this.vCheckRec.Name = "vCheckRec";
            this.vCheckRec.Size = new System.Drawing.Size(80, 17);
            this.vCheckRec.TabIndex = 5;
            this.vCheckRec.Text = "Réceptions";
            this.vToolTip.SetToolTip(this.vCheckRec, "");
            this.vCheckRec.UseVisualStyleBackColor = false;
            this.vCheckRec.CheckedChanged += new System.EventHandler(this.vCheckRec_CheckedChanged);
            // 
            // vCheckCde
            // 
            this.vCheckCde.AutoSize = true;
            this.vCheckCde.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckCde.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCheckCde.ImageFromIconPack = null;
            this.vCheckCde.Location = new System.Drawing.Point(243, 7);
            this.vCheckCde.Name = "vCheckCde";
            this.vCheckCde.Size = new System.Drawing.Size(84, 17);
            this.vCheckCde.TabIndex = 4;
            this.vCheckCde.Text = "Commandes";
            this.vToolTip.SetToolTip(this.vCheckCde, "");
            this.vCheckCde.UseVisualStyleBackColor = false;
            this.vCheckCde.CheckedChanged += new System.EventHandler(this.vCheckBox1_CheckedChanged);
            // 
            // MagasinCrit
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.vPanel2);
            this.Controls.Add(this.vPanel1);
            this.FormHeight = 404;
            this.FormMinimumSize = new System.Drawing.Size(782, 203);
            this.FormSize = new System.Drawing.Size(782, 203);
            this.FormWidth = 448;
            this.MinimumSize = new System.Drawing.Size(782, 203);
            this.Name = "MagasinCrit";
            this.NomDeSauveGarde = "";
            this.Size = new System.Drawing.Size(782, 203);
            this.Titre = "Magasins et/ou critères";
            this.vToolTip.SetToolTip(this, "");
            this.EvLoadConteneur += new System.EventHandler(this.Reception_Load);
            this.EventEncrage += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Reception_EventEncrage);
            this.EventFlottant += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Reception_EventFlottant);
            this.vPanel2.ResumeLayout(false);
            this.vPanel2.PerformLayout();
            this.vPanel3.ResumeLayout(false);
            this.vPanel3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Restores every option from the user's "Affiche ligne" settings. _Test is still false at
        /// this point, so the triggered CheckedChanged handlers save the values without rebuilding.
        /// </summary>
        private void Reception_Load(object sender, EventArgs e)
        {
            vCheckCde.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "Commande", true);
            vCheckRec.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "Reception", true);
            vCheckSto.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "Stock", true);
            vCheckVte.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "Vente", true);
            vCheckTotal.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "Total", false);
            vSuppVide.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "SuppVide", true);
            vStockResa.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "StockResa", true);
            vCritSeul.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "CritSeul", false);
            vCheckOptions.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "CheckOptions", false);

            // The display type restores the radio button the same way Calculrequete reads it, with
            // 3 (shops and criteria) as the fallback.
            switch ((int)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "typeaffiche", 3))
            {
                case 1:
                    vRMag.Checked = true;
                    break;
                case 2:
                    vRCrit.Checked = true;
                    break;
                default:
                    vRMagCrit.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// When the form is docked the model info panel is hidden; when it floats (next handler) it
        /// is shown again.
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
        /// Each size column gets the same right-aligned metric formatting as the Total column,
        /// since FormatDetail writes {value, display text} pairs into them.
        /// </summary>
        private void browse2_AvantAddColonneTaille(object sender, BrowseEventColonnneTaille e)
        {
            e.ColonneTaille.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            e.ColonneTaille.procStyle = new ProcedureFormatage.PTransform(ProcedureFormatage.PSaisieMetrique);
            e.ColonneTaille.FormatChamp = ColumnCasing.FormatMetrique;
        }

        /// <summary>
        /// Called with each reader row. It splits the current grid row into one line per enabled
        /// quantity kind and adds the row's quantities to the size column given by its ordre. It
        /// also adds them to the TotalInfo kept on items.Tag. Any exception is swallowed, so a bad
        /// row leaves the list partly filled.
        /// </summary>
        private void FormatDetail(System.Data.IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item)
        {
            try
            {
                bool _newLigne = false;

                BListViewItem itemCde = null;
                BListViewItem itemRec = null;
                BListViewItem itemSto = null;
                BListViewItem itemVte = null;
                BListViewItem itemSR = null;
                TotalInfo info = null;

                // The first call of a build creates the TotalInfo. Later calls and
                // browse2_ApresConstructionListe share the same object through items.Tag.
                if (items.Tag == null)
                    items.Tag = new TotalInfo();
                info = (TotalInfo)items.Tag;

                // Counts the enabled kinds. With none enabled the row is ignored, and
                // browse2_ApresConstructionListe then clears the list.
                int _nbrcheck = 0;

                if (vCheckCde.Checked)
                    _nbrcheck++;
                if (vCheckRec.Checked)
                    _nbrcheck++;
                if (vCheckSto.Checked)
                    _nbrcheck++;
                if (vCheckVte.Checked)
                    _nbrcheck++;
                if (vStockResa.Checked)
                    _nbrcheck++;

                if (_nbrcheck == 0)
                    return;

                // Group break test using the same key as SqlChampDeReference. Type 1 compares
                // shops, type 2 criteria, and the default compares either, so for example moving
                // from shop 3 criterion 12 to shop 3 criterion 13 opens a new group only in types
                // 2 and 3.
                bool _diffmagorcrit = false;
                switch ((int)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "typeaffiche", 3))
                {
                    case 1:
                        _diffmagorcrit = info._No_Magasin != Reader.GetString(Reader.GetOrdinal("no_magasin"));
                        break;
                    case 2:
                        _diffmagorcrit = info._No_Critmod != Reader.GetString(Reader.GetOrdinal("no_critmod"));
                        break;
                    default:
                        _diffmagorcrit = info._No_Magasin != Reader.GetString(Reader.GetOrdinal("no_magasin")) || info._No_Critmod != Reader.GetString(Reader.GetOrdinal("no_critmod"));
                        break;
                }

                // New group: the browse's last item is reused for the first enabled kind, and one
                // new line is appended for each further kind, in the order orders, receptions,
                // sales, stock minus reservations, stock.
                if (_diffmagorcrit)
                {
                    // Shop and criterion values are copied from the group's first line onto the
                    // added lines. The field not used by the display type is cleared, so
                    // single-key groups do not repeat it.
                    object _magasin = items[items.Count - 1].data[bMagasin.Index].donnee;
                    object _critmod = items[items.Count - 1].data[bCritmod.Index].donnee;
                    switch ((int)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "typeaffiche", 3))
                    {
                        case 1:
                            _critmod = null;
                            break;
                        case 2:
                            _magasin = null;
                            break;
                    }
                    if (vCheckCde.Checked)
                    {
                        // _newLigne stays false until one kind has taken the existing item, so
                        // only later kinds create lines.
                        if (_newLigne)
                        {
                            // Added lines copy the cell count of the first item, and their Total
                            // starts at {0, ""} so the additions below can parse element 0.
                            itemCde = new Listes.BListViewItem(items[0].data.Length);
                            itemCde.data[browse2.Columns.Count + 1].donnee = 0; // Style ligne
                            itemCde.data[bMagasin.Index].donnee = _magasin;
                            itemCde.data[bCritmod.Index].donnee = _critmod;
                            itemCde.data[bTotal.Index].donnee = new object[] { 0, "" };
                            items.Add(itemCde);
                        }
                        else
                            itemCde = items[items.Count - 1];

                        if (_nbrcheck >= 1)
                            _CouleurAnalyse.AffectCouleur(itemCde, CouleurAnalyse.InfoCouleur.Commandes);
                        // Tag values 0 to 4 pair a fixed number per kind with its translated
                        // label; PTransform2 displays the label.
                        itemCde.data[bTag.Index].donnee = new object[] { 0, LoadPack.Translate("Commandes") };
                        _newLigne = true;
                    }

                    if (vCheckRec.Checked)
                    {
                        if (_newLigne)
                        {
                            itemRec = new Listes.BListViewItem(items[0].data.Length);
                            itemRec.data[browse2.Columns.Count + 1].donnee = 0; // Style ligne
                            itemRec.data[bMagasin.Index].donnee = _magasin;
                            itemRec.data[bCritmod.Index].donnee = _critmod;
                            itemRec.data[bTotal.Index].donnee = new object[] { 0, "" };
                            items.Add(itemRec);
                        }
                        else
                            itemRec = items[items.Count - 1];

                        if (_nbrcheck >= 1)
                            _CouleurAnalyse.AffectCouleur(itemRec, CouleurAnalyse.InfoCouleur.Receptions);
                        itemRec.data[bTag.Index].donnee = new object[] { 1, LoadPack.Translate("Réceptions") };

                        _newLigne = true;
                    }

                    if (vCheckVte.Checked)
                    {
                        if (_newLigne)
                        {
                            itemVte = new Listes.BListViewItem(items[0].data.Length);
                            itemVte.data[browse2.Columns.Count + 1].donnee = 0; // Style ligne
                            itemVte.data[bMagasin.Index].donnee = _magasin;
                            itemVte.data[bCritmod.Index].donnee = _critmod;
                            itemVte.data[bTotal.Index].donnee = new object[] { 0, "" };
                            items.Add(itemVte);
                        }
                        else
                            itemVte = items[items.Count - 1];

                        if (_nbrcheck >= 1)
                            _CouleurAnalyse.AffectCouleur(itemVte, CouleurAnalyse.InfoCouleur.Ventes);
                        itemVte.data[bTag.Index].donnee = new object[] { 2, LoadPack.Translate("Ventes") };
                        _newLigne = true;
                    }
                    if (vStockResa.Checked)
                    {
                        if (_newLigne)
                        {
                            itemSR = new Listes.BListViewItem(items[0].data.Length);
                            itemSR.data[browse2.Columns.Count + 1].donnee = 0; // Style ligne
                            itemSR.data[bMagasin.Index].donnee = _magasin;
                            itemSR.data[bCritmod.Index].donnee = _critmod;
                            itemSR.data[bTotal.Index].donnee = new object[] { 0, "" };
                            items.Add(itemSR);
                        }
                        else
                            itemSR = items[items.Count - 1];

                        if (_nbrcheck >= 1)
                            _CouleurAnalyse.AffectCouleur(itemSR, CouleurAnalyse.InfoCouleur.ResaxStock);
                        itemSR.data[bTag.Index].donnee = new object[] { 4, LoadPack.Translate("Stocks - Réservations") };
                        _newLigne = true;
                    }

                    if (vCheckSto.Checked)
                    {
                        if (_newLigne)
                        {
                            itemSto = new Listes.BListViewItem(items[0].data.Length);
                            itemSto.data[browse2.Columns.Count + 1].donnee = 0; // Style ligne
                            itemSto.data[bMagasin.Index].donnee = _magasin;
                            itemSto.data[bCritmod.Index].donnee = _critmod;
                            itemSto.data[bTotal.Index].donnee = new object[] { 0, "" };
                            items.Add(itemSto);
                        }
                        else
                            itemSto = items[items.Count - 1];

                        if (_nbrcheck >= 1)
                            _CouleurAnalyse.AffectCouleur(itemSto, CouleurAnalyse.InfoCouleur.Stocks);
                        itemSto.data[bTag.Index].donnee = new object[] { 3, LoadPack.Translate("Stocks") };
                        _newLigne = true;
                    }
                }
                else
                {
                    // Same group: the lines already exist at the end of the list in creation
                    // order, so they are found by walking back from the end. Stock is last, then
                    // stock minus reservations, sales, receptions and orders. For example, with
                    // all five kinds enabled, orders is at Count - 5.
                    int _numitem = 1;
                    if (vCheckSto.Checked)
                    {
                        itemSto = items[items.Count - _numitem];
                        if (_nbrcheck >= 1)
                            _CouleurAnalyse.AffectCouleur(itemSto, CouleurAnalyse.InfoCouleur.Stocks);
                        _numitem++;
                    }

                    if (vStockResa.Checked)
                    {
                        itemSR = items[items.Count - _numitem];
                        if (_nbrcheck >= 1)
                            _CouleurAnalyse.AffectCouleur(itemSR, CouleurAnalyse.InfoCouleur.ResaxStock);
                        _numitem++;
                    }

                    if (vCheckVte.Checked)
                    {
                        itemVte = items[items.Count - _numitem];
                        if (_nbrcheck >= 1)
                            _CouleurAnalyse.AffectCouleur(itemVte, CouleurAnalyse.InfoCouleur.Ventes);
                        _numitem++;
                    }
                    if (vCheckRec.Checked)
                    {
                        itemRec = items[items.Count - _numitem];
                        if (_nbrcheck >= 1)
                            _CouleurAnalyse.AffectCouleur(itemRec, CouleurAnalyse.InfoCouleur.Receptions);
                        _numitem++;
                    }
                    if (vCheckCde.Checked)
                    {
                        itemCde = items[items.Count - _numitem];
                        if (_nbrcheck >= 1)
                            _CouleurAnalyse.AffectCouleur(itemCde, CouleurAnalyse.InfoCouleur.Commandes);
                        _numitem++;
                    }
                }

                // The key of this row becomes the comparison point for the next row.
                info._No_Magasin = Reader.GetString(Reader.GetOrdinal("no_magasin"));
                info._No_Critmod = Reader.GetString(Reader.GetOrdinal("no_critmod"));

                // ConvertEntier turns each column value into an Int64 before it is added.
                Int64 size_col = BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("ordre")));
                // Column-to-line mapping: cde feeds the orders line, qlv the receptions line, qvt
                // the sales line, reste (stock minus qrev) the stock-minus-reservations line, and
                // stock the stock line.
                Int64 qty_vte = BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qlv")));
                Int64 qty_rec = BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("cde")));
                Int64 qty_real = BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qvt")));
                Int64 qty_stock = BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("stock")));
                Int64 qty_reste = BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("reste")));
                // Unit and size-in-sale are taken from each row and kept in fields, so the total
                // lines later use the values of the last row read.
                _systememetrique = (SystemeMetrique)Reader.GetValue(Reader.GetOrdinal("unite"));
                _tailleenvente = (int)Reader.GetValue(Reader.GetOrdinal("tailleenvente"));
                Int64 Total = 0;

                // Size cell index: ordre + 3. For example, ordre 2 writes into cell 5.
                Int64 _numTaille = size_col + 3;
                if (vCheckCde.Checked)
                {
                    // A missing or empty-string cell is seeded with {0, ""} so that Donnees[0]
                    // converts to 0 before the first addition.
                    if (itemCde.data[_numTaille].donnee == null || (itemCde.data[_numTaille].donnee as string) == "")
                        itemCde.data[_numTaille].donnee = new object[] { 0, "" };
                    // The size cell and the line Total each hold {running sum, text from
                    // ConvertionMetrique.AfficheQte}. For example, adding 4 to a cell holding 3
                    // stores {7, display of 7}, and the Total grows by the same 4.
                    itemCde.data[_numTaille].donnee = new object[] { Convert.ToInt64(itemCde.data[_numTaille].Donnees[0]) + qty_rec, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)(Convert.ToInt64(itemCde.data[_numTaille].Donnees[0]) + qty_rec), _tailleenvente) };
                    Total = Convert.ToInt64(itemCde.data[bTotal.Index].Donnees[0]) + qty_rec;
                    itemCde.data[bTotal.Index].donnee = new object[] { Total, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)Total, _tailleenvente) };
                }

                if (vCheckRec.Checked)
                {
                    if (itemRec.data[_numTaille].donnee == null || (itemRec.data[_numTaille].donnee as string) == "")
                        itemRec.data[_numTaille].donnee = new object[] { 0, "" };
                    itemRec.data[_numTaille].donnee = new object[] { Convert.ToInt64(itemRec.data[_numTaille].Donnees[0]) + qty_vte, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)(Convert.ToInt64(itemRec.data[_numTaille].Donnees[0]) + qty_vte), _tailleenvente) };
                    Total = Convert.ToInt64(itemRec.data[bTotal.Index].Donnees[0]) + qty_vte;
                    itemRec.data[bTotal.Index].donnee = new object[] { Total, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)Total, _tailleenvente) };
                }

                if (vCheckVte.Checked)
                {
                    if (itemVte.data[_numTaille].donnee == null || (itemVte.data[_numTaille].donnee as string) == "")
                        itemVte.data[_numTaille].donnee = new object[] { 0, "" };
                    itemVte.data[_numTaille].donnee = new object[] { Convert.ToInt64(itemVte.data[_numTaille].Donnees[0]) + qty_real, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)(Convert.ToInt64(itemVte.data[_numTaille].Donnees[0]) + qty_real), _tailleenvente) };
                    Total = Convert.ToInt64(itemVte.data[bTotal.Index].Donnees[0]) + qty_real;
                    itemVte.data[bTotal.Index].donnee = new object[] { Total, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)Total, _tailleenvente) };
                }
                if (vStockResa.Checked)
                {
                    if (itemSR.data[_numTaille].donnee == null || (itemSR.data[_numTaille].donnee as string) == "")
                        itemSR.data[_numTaille].donnee = new object[] { 0, "" };
                    itemSR.data[_numTaille].donnee = new object[] { Convert.ToInt64(itemSR.data[_numTaille].Donnees[0]) + qty_reste, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)(Convert.ToInt64(itemSR.data[_numTaille].Donnees[0]) + qty_reste), _tailleenvente) };
                    Total = Convert.ToInt64(itemSR.data[bTotal.Index].Donnees[0]) + qty_reste;
                    itemSR.data[bTotal.Index].donnee = new object[] { Total, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)Total, _tailleenvente) };
                }
                if (vCheckSto.Checked)
                {
                    if (itemSto.data[_numTaille].donnee == null || (itemSto.data[_numTaille].donnee as string) == "")
                        itemSto.data[_numTaille].donnee = new object[] { 0, "" };
                    itemSto.data[_numTaille].donnee = new object[] { Convert.ToInt64(itemSto.data[_numTaille].Donnees[0]) + qty_stock, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)(Convert.ToInt64(itemSto.data[_numTaille].Donnees[0]) + qty_stock), _tailleenvente) };
                    Total = Convert.ToInt64(itemSto.data[bTotal.Index].Donnees[0]) + qty_stock;
                    itemSto.data[bTotal.Index].donnee = new object[] { Total, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)Total, _tailleenvente) };
                }

                // All five running totals are updated for every row, whichever kinds are shown,
                // using the same size index as the cells.
                lock (this)
                {
                    if (info._Stocks.ContainsKey(_numTaille))
                        info._Stocks[_numTaille] += qty_stock;
                    else
                        info._Stocks.Add(_numTaille, qty_stock);

                    if (info._SR.ContainsKey(_numTaille))
                        info._SR[_numTaille] += qty_reste;
                    else
                        info._SR.Add(_numTaille, qty_reste);

                    if (info._Ventes.ContainsKey(_numTaille))
                        info._Ventes[_numTaille] += qty_real;
                    else
                        info._Ventes.Add(_numTaille, qty_real);

                    if (info._Commande.ContainsKey(_numTaille))
                        info._Commande[_numTaille] += qty_rec;
                    else
                        info._Commande.Add(_numTaille, qty_rec);

                    if (info._Reception.ContainsKey(_numTaille))
                        info._Reception[_numTaille] += qty_vte;
                    else
                        info._Reception.Add(_numTaille, qty_vte);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs after the list is built. It adds grand-total lines when requested and there is more
        /// than one group, removes lines with no quantities if asked, and then sorts.
        /// </summary>
        private void browse2_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            int _nbrcheck = 0;
            if (vCheckCde.Checked)
                _nbrcheck++;
            if (vCheckRec.Checked)
                _nbrcheck++;
            if (vCheckSto.Checked)
                _nbrcheck++;
            if (vCheckVte.Checked)
                _nbrcheck++;
            if (vStockResa.Checked)
                _nbrcheck++;
            if (_nbrcheck == 0)
                browse2.Items.Clear();

            TotalInfo info = null;
            lock (browse2.Items)
            {
                // A null Tag means FormatDetail saw no usable row. The list is cleared and _Test
                // stays as it was.
                if (browse2.Items.Tag == null)
                {
                    browse2.Items.Clear();
                    return;
                }
                info = (TotalInfo)browse2.Items.Tag;

                // Totals are added only when there are more rows than one group's lines, so a
                // single group is not followed by a copy of itself.
                if (browse2.Items.Count > _nbrcheck && vCheckTotal.Checked)
                {
                    BListViewItem itemVte = new Listes.BListViewItem(browse2.Items[0].data.Length);
                    _CouleurAnalyse.AffectCouleur(itemVte, CouleurAnalyse.InfoCouleur.Ventes);

                    BListViewItem itemSto = new Listes.BListViewItem(browse2.Items[0].data.Length);
                    _CouleurAnalyse.AffectCouleur(itemSto, CouleurAnalyse.InfoCouleur.Stocks);

                    BListViewItem itemSR = new Listes.BListViewItem(browse2.Items[0].data.Length);
                    _CouleurAnalyse.AffectCouleur(itemSR, CouleurAnalyse.InfoCouleur.ResaxStock);

                    BListViewItem itemCde = new Listes.BListViewItem(browse2.Items[0].data.Length);
                    _CouleurAnalyse.AffectCouleur(itemCde, CouleurAnalyse.InfoCouleur.Commandes);

                    BListViewItem itemRec = new Listes.BListViewItem(browse2.Items[0].data.Length);
                    _CouleurAnalyse.AffectCouleur(itemRec, CouleurAnalyse.InfoCouleur.Receptions);

                    Int64 totalStock = 0;
                    // Each dictionary entry fills its size cell and adds to the line total. For
                    // example, stocks {5: 3, 6: 4} give cells 5 and 6 the values 3 and 4 and a
                    // Total of 7.
                    foreach (KeyValuePair<Int64, Int64> key in info._Stocks)
                    {
                        totalStock += key.Value;
                        itemSto.data[key.Key].donnee = new object[]{key.Value, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)key.Value, _tailleenvente)};
                    }
                    itemSto.data[bTotal.Index].donnee = new object[] { totalStock, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)totalStock, _tailleenvente) };

                    Int64 totalVente = 0;
                    foreach (KeyValuePair<Int64, Int64> key in info._Ventes)
                    {
                        totalVente += key.Value;
                        itemVte.data[key.Key].donnee = new object[]{key.Value, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)key.Value, _tailleenvente)};
                    }
                    itemVte.data[bTotal.Index].donnee = new object[] { totalVente, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)totalVente, _tailleenvente) };

                    Int64 totalResStock = 0;
                    foreach (KeyValuePair<Int64, Int64> key in info._SR)
                    {
                        totalResStock += key.Value;
                        itemSR.data[key.Key].donnee = new object[]{key.Value, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)key.Value, _tailleenvente)};
                    }
                    itemSR.data[bTotal.Index].donnee = new object[]{totalResStock, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)totalResStock, _tailleenvente)};

                    Int64 totalCommandes = 0;
                    foreach (KeyValuePair<Int64, Int64> key in info._Commande)
                    {
                        totalCommandes += key.Value;
                        itemCde.data[key.Key].donnee = new object[]{key.Value, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)key.Value, _tailleenvente)};
                    }
                    itemCde.data[bTotal.Index].donnee = new object[] { totalCommandes, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)totalCommandes, _tailleenvente) };

                    Int64 totalRec = 0;
                    foreach (KeyValuePair<Int64, Int64> key in info._Reception)
                    {
                        totalRec += key.Value;
                        itemRec.data[key.Key].donnee = new object[]{key.Value, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)key.Value, _tailleenvente)};
                    }
                    itemRec.data[bTotal.Index].donnee = new object[] { totalRec, ConvertionMetrique.AfficheQte(_systememetrique, (decimal)totalRec, _tailleenvente) };

                    itemSto.data[bTag.Index].donnee = new object[] { 3, LoadPack.Translate("Stocks") };
                    itemVte.data[bTag.Index].donnee = new object[] { 2, LoadPack.Translate("Ventes") };
                    itemCde.data[bTag.Index].donnee = new object[] { 0, LoadPack.Translate("Commandes") };
                    itemRec.data[bTag.Index].donnee = new object[] { 1, LoadPack.Translate("Réceptions") };
                    itemSR.data[bTag.Index].donnee = new object[] { 4, LoadPack.Translate("Stocks - Réservations") };

                    // The shop and criterion cells hold one-element arrays, which PTransform shows
                    // without shop formatting.
                    itemSto.data[bMagasin.Index].donnee = new object[] { LoadPack.Translate(" Total magasins") };
                    itemVte.data[bMagasin.Index].donnee = new object[] { LoadPack.Translate(" Total magasins") };
                    itemCde.data[bMagasin.Index].donnee = new object[] { LoadPack.Translate(" Total magasins") };
                    itemSR.data[bMagasin.Index].donnee = new object[] { LoadPack.Translate(" Total magasins") };
                    itemRec.data[bMagasin.Index].donnee = new object[] { LoadPack.Translate(" Total magasins") };

                    itemSto.data[bCritmod.Index].donnee = new object[] { LoadPack.Translate(" Total critères") };
                    itemVte.data[bCritmod.Index].donnee = new object[] { LoadPack.Translate(" Total critères") };
                    itemCde.data[bCritmod.Index].donnee = new object[] { LoadPack.Translate(" Total critères") };
                    itemRec.data[bCritmod.Index].donnee = new object[] { LoadPack.Translate(" Total critères") };
                    itemSR.data[bCritmod.Index].donnee = new object[] { LoadPack.Translate(" Total critères") };

                    // Each enabled total line is inserted at index 0 in reverse order, so the list
                    // starts with orders, receptions, stock minus reservations, sales, stock.
                    if (vCheckSto.Checked)
                    {
                        itemSto.data[browse2.Columns.Count + 1].donnee = 0; // Style ligne
                        browse2.Items.Insert(0, itemSto);
                    }
                    if (vCheckVte.Checked)
                    {
                        itemVte.data[browse2.Columns.Count + 1].donnee = 0; // Style ligne
                        browse2.Items.Insert(0, itemVte);
                    }
                    if (vStockResa.Checked)
                    {
                        itemSR.data[browse2.Columns.Count + 1].donnee = 0; // Style ligne
                        browse2.Items.Insert(0, itemSR);
                    }
                    if (vCheckRec.Checked)
                    {
                        itemRec.data[browse2.Columns.Count + 1].donnee = 0; // Style ligne
                        browse2.Items.Insert(0, itemRec);
                    }
                    if (vCheckCde.Checked)
                    {
                        itemCde.data[browse2.Columns.Count + 1].donnee = 0; // Style ligne
                        browse2.Items.Insert(0, itemCde);
                    }
                }
                _Test = true;
            }

            // A line is removed when every cell from 3 to NombreMaxTaille + 2 is null or converts
            // to 0. For example, with NombreMaxTaille 10 the cells 3 to 12 are checked. Lines are
            // collected first and removed afterwards, so the collection is not changed while it is
            // being enumerated.
            if (vSuppVide.Checked)
            {
                List<BListViewItem> _listtodelete = new List<BListViewItem>();
                foreach (BListViewItem item in browse2.Items)
                {
                    bool hidden = false;
                    for (int i = 3; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille + 3; ++i)
                    {
                        if (item.data[i].Donnees != null && Convert.ToInt64(item.data[i].Donnees[0]) != 0)
                        {
                            hidden = true;
                            break;
                        }
                    }

                    if (!hidden)
                    {
                        _listtodelete.Add(item);
                    }
                }
                foreach (BListViewItem _todelete in _listtodelete)
                    browse2.Items.Remove(_todelete);
                browse2.Invalidate();
            }

            browse2.OrderList();
        }

        /// <summary>
        /// The quantity-kind handlers save their flag and rebuild with the current query. The where
        /// clause is unchanged, so GeneListe is called directly instead of UpdateData.
        /// </summary>
        private void vCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "Commande", vCheckCde.Checked);
            if (_Test)
                browse2.GeneListe();
        }

        private void vCheckRec_CheckedChanged(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "Reception", vCheckRec.Checked);
            if (_Test)
                browse2.GeneListe();
        }

        private void vCheckSto_CheckedChanged(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "Stock", vCheckSto.Checked);
            if (_Test)
                browse2.GeneListe();
        }

        private void vCheckVte_CheckedChanged(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "Vente", vCheckVte.Checked);
            if (_Test)
                browse2.GeneListe();
        }

        private void vCheckTotal_CheckedChanged(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "Total", vCheckTotal.Checked);
            if (_Test)
                browse2.GeneListe();
        }

        /// <summary>
        /// Only shows or hides the options panel and saves the state; no rebuild is needed.
        /// </summary>
        private void vCheckOptions_CheckedChanged(object sender, EventArgs e)
        {
            vPanel3.Visible = vCheckOptions.Checked;
            Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "CheckOptions", vCheckOptions.Checked);
        }

        /// <summary>
        /// The display type changes the grouping and the SQL reference key, so Calculrequete runs
        /// first. GeneListe follows because Calculrequete regenerates only when the where clause
        /// itself changed.
        /// </summary>
        private void vRMagCrit_CheckedChanged(object sender, EventArgs e)
        {
            if (vRMagCrit.Checked)
            {
                Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "typeaffiche", 3);
                if (_Test)
                {
                    Calculrequete();
                    browse2.GeneListe();
                }
            }
        }

        /// <summary>
        /// Selects display type 1 (grouping by shop). The rebuild runs only when this button is
        /// checked and a list has already been built.
        /// </summary>
        private void vRMag_CheckedChanged(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "typeaffiche", 1);
            if (vRMag.Checked)
            {
                if (_Test)
                {
                    Calculrequete();
                    browse2.GeneListe();
                }
            }
        }

        private void vRCrit_CheckedChanged(object sender, EventArgs e)
        {
            if (vRCrit.Checked)
            {
                Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "typeaffiche", 2);
                if (_Test)
                {
                    Calculrequete();
                    browse2.GeneListe();
                }
            }
        }

        /// <summary>
        /// Changing the criterion scope alters the where clause, so Calculrequete is needed before
        /// the rebuild.
        /// </summary>
        private void vCritSeul_CheckedChanged(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "CritSeul", vCritSeul.Checked);
            if (_Test)
            {
                Calculrequete();
                browse2.GeneListe();
            }
        }

        private void vSuppVide_CheckedChanged(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "SuppVide", vSuppVide.Checked);

            if (_Test)
                browse2.GeneListe();
        }

        private void vStockResa_CheckedChanged(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "StockResa", vStockResa.Checked);
            if (_Test)
                browse2.GeneListe();
        }

        /// <summary>
        /// After a column is moved, the analysis colours are reapplied so they follow the new
        /// column positions.
        /// </summary>
        private void browse2_ChangeColonneDePlace(object sender, EventArgsColonneChange e)
        {
            _CouleurAnalyse.AffectCouleur();
        }
    }
}
