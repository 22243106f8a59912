/*
 * Shows per-store stock and sales figures for the model criteria selected in a stock-card tab, in
 * a browse list keyed on mag.no_magasin with one row per store. When the context tab changes,
 * ContextControlChanged rewrites the SQL of the sales-related columns for the tracking mode picked
 * in the tab: whole life, from the collection start date, or from the collection's first receipt.
 * It then builds a WHERE filter from the tab's criterion ids, and UpdateData reloads the list only
 * when that filter differs from the cached one. While rows are read, FormatDetail keeps the unit
 * system and size values of the first row. After the list is built, browse2_ApresConstructionListe
 * sums the rows and writes the total line using those kept values, and browse2_EventDataTotal
 * recomputes the performance ratio of the total. Some columns are hidden depending on the licensed
 * store count and the user's rights.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Avalon.Windows.Filters.Operands;
using AvForm;
using AvPortManager;
using Browse;
using IOLicence;
using Listes;
using RepCommon;
using TemplateObjet;
using VegaControl;
using RepGestionBase;
using Parametre;

namespace FicheStock
{
	/// <summary>
	/// Résumé de description pour GeneralMagasin.
	/// </summary>
	class GeneralMagasin : AvForm.FormFlottante.TabForm
	{
        /// <summary>
        /// Last WHERE text sent to browse2. UpdateData compares the new filter with it to skip
        /// identical reloads. Setting it to "" forces the next UpdateData to regenerate the list.
        /// </summary>
        private string _cacheRef = "";
        /// <summary>
        /// WHERE text built in ContextControlChanged. It stays "" until the tab has been visible
        /// once, and UpdateData does nothing while it is empty.
        /// </summary>
        private string _baseQuery = "";
        private Browse.Browse browse2;
        private Browse.BrowseColumnHeader bMagasin;
        private Browse.BrowseColumnHeader bStock;
        private Browse.BrowseColumnHeader bCde;
        private Browse.BrowseColumnHeader bStd;
        private Browse.BrowseColumnHeader bQliv;
        private Browse.BrowseColumnHeader bVte;
        private Browse.BrowseColumnHeader bVts;
        private Browse.BrowseColumnHeader bTrae;
        private Browse.BrowseColumnHeader bTrar;
        private Browse.BrowseColumnHeader bDateDVte;
        private Browse.BrowseColumnHeader bQMin;
        private Browse.BrowseColumnHeader bPaMin;
        private Browse.BrowseColumnHeader bPaU;
        private Browse.BrowseColumnHeader bStockPa;
        private Browse.BrowseColumnHeader bMulti;
        private Browse.BrowseColumnHeader bPerf;
        private Listes.BStyle bStyle1;
        private Listes.BStyle bStyle2;
        private Listes.BStyle bStyle3;
        private Listes.BStyle bStyle4;
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, and hosted in vPanel1.
        /// The floating/docked handlers decide whether that panel is visible.
        /// </summary>
        public IModele infoModele1;
        private Browse.BrowseColumnHeader bCoefPerf;
        private Browse.BrowseColumnHeader bSolde;
        /// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// These defaults hold until FormatDetail reads the first row of a list. They are then
        /// passed to AfficheQte when the total line is formatted, so totals use the first row's
        /// values.
        /// </summary>
        private int _tailleenvente = 1;
        private int _tailleenachat = 1;
        /// <summary>
        /// Holds the enum default until a list returns at least one row. It is overwritten by
        /// FormatDetail on each reload.
        /// </summary>
        private RepCommon.SystemeMetrique _systememetrique;
        private Browse.BrowseColumnHeader bqtrarep;
        private Browse.BrowseColumnHeader bqtraem;
        private VegaControl.VPanel vPanel1;
        private Browse.BrowseColumnHeader bPaUHt;

        /// <summary>
        /// The constructor wires the formatting callbacks and the row hook before any list is
        /// generated, since ContextControlChanged later triggers GeneListe and relies on them.
        /// </summary>
        public GeneralMagasin()
		{
			// Requis pour la prise en charge du Concepteur d'interfaces Windows Form
			InitializeComponent();


            // The model info control is added to vPanel1 in code. The panel height is the
            // control's height plus 4 so the top-docked control fits inside.
            infoModele1 = new IModele();
            vPanel1.Visible = false;
            vPanel1.Controls.Add(infoModele1);
            vPanel1.Height = infoModele1.Height + 4;
            infoModele1.Dock = DockStyle.Top;

            

            AutoFormat.ForceFormat(bMagasin, FormatHeaderType.Magasin, new string[] { ("mag") });
            AutoFormat.ForceFormat(bPaMin, FormatHeaderType.PrixAchat, new string[] { ("mag") });
            AutoFormat.ForceFormat(bPaU, FormatHeaderType.PrixAchat, new string[] { ("mag") });
            AutoFormat.ForceFormat(bPaUHt, FormatHeaderType.PrixAchat, new string[] { ("mag") });
            // The PV HT column gets translated text and a tooltip at runtime, then starts hidden
            // through Cacher, so users must show it themselves.
            bPaUHt.Text = LoadResources.LoadPack.Translate("PV HT");
            bPaUHt.InfoToolTip = LoadResources.LoadPack.Translate("Cette information n'est pas toujours renseignée ");
            bPaUHt.Cacher();

            AutoFormat.ForceFormat(bStockPa, FormatHeaderType.PrixAchat, new string[] { ("mag") });
            // bSolde selects two values per row, and PTransform turns that pair into one
            // percentage text.
            this.bSolde.procStyle = PTransform;
            // Each quantity column selects a pair: a raw SUM and an AfficheQte display string.
            // PSaisieMetrique formats that pair, and browse2_ApresConstructionListe reads element
            // 0 as the raw number.
            this.bStock.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            this.bCde.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            this.bStd.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            this.bQliv.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            this.bVte.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            this.bVts.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            this.bTrae.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            this.bTrar.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            this.bQMin.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            this.bqtraem.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            this.bqtrarep.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;

            // FormatDetail runs for each row read. It is the only place that fills
            // _systememetrique and the two size fields used for the total line.
            browse2.procGT = FormatDetail;
            this.bStock.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;

            infoModele1.Visible = true;
            // With a licence for at most one store, the transfer and in-transit columns are
            // hidden. BeginUpdate/EndUpdate sits in try/finally so the browse redraws once and the
            // update is always closed.
            if (LienSGBDM.SGBDM.Replicateur.CurrentLicence.Magasins <= 1)
            {
                browse2.BeginUpdate();
                try
                {
                    bTrae.NonVisible = true;
                    bTrar.NonVisible = true;
                    bqtraem.NonVisible = true;
                    bqtrarep.NonVisible = true;
                }
                finally
                {
                    browse2.EndUpdate();
                }
            }

            // Ligne suivante : pour l'unicité des nom de browse pour la liste des colonnes cachées
            browse2.NomDeSauveGarde = "browse2" + GetType().ToString();
        }

        /// <summary>
        /// Acts only while items is still empty, which means on the first row of a build; later
        /// rows are ignored. The unite, tailleenvente and tailleenachat columns must be present in
        /// the reader, and the casts expect non-null integer values.
        /// </summary>
        void FormatDetail(System.Data.IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item)
        {
            if (items.Count == 0)
            {
                _systememetrique = (RepCommon.SystemeMetrique)Reader.GetValue(Reader.GetOrdinal("unite"));
                _tailleenvente = ((int)Reader.GetValue(Reader.GetOrdinal("tailleenvente")));
                _tailleenachat = ((int)Reader.GetValue(Reader.GetOrdinal("tailleenachat")));
            }
        }

        /// <summary>
        /// Reader[0] is the first bSolde value and Reader[1] the second: net and theoretical
        /// revenue in VieTotal, TTC and HT revenue in the other modes. The result is 1 - d1/d2 as a
        /// percentage; for example, d1 = 80 and d2 = 100 give 0.2, shown as 20 % in the culture's
        /// percent format. A zero second value returns "" instead of dividing.
        /// </summary>
        string PTransform(TemplateObjet.ParamsControl.IParamsValues UserParams, RepCommon.IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            decimal d1 = Convert.ToDecimal(Reader[0]);
            decimal d2 = Convert.ToDecimal(Reader[1]);
            if (d2 != 0)
            {
                return string.Format("{0:p}", 1 - d1 / d2);
            }
            return "";
        }

        /// <summary>
        /// Only a TabFicheStock context is handled here. Any other control goes straight to the
        /// base implementation.
        /// </summary>
        public override void ContextControlChanged(Control ContextControl, bool IsVisible)
        {
            if (ContextControl as TabFicheStock != null)
            {
                TabFicheStock tab = ContextControl as TabFicheStock;

                // The flag makes the EvEventInfo handler subscribe once. Otherwise each context
                // change would add another handler, and the panel would be updated several times
                // per event.
                if (!test)
                {
                    // On each info event from the tab, the model panel is refreshed and the browse
                    // caption takes the model's name.
                    tab.EvEventInfo += (Object sender, TabFicheStock.EventInfo e) =>
                    {
                        infoModele1.ModifInfo(e.InfoCurrentModele);
                        browse2.Text = infoModele1.NomDuModele();
                    };
                    test = true;
                }

                // Column SQL is reassigned on every call, visible or not, so the next reload uses
                // the current mode. A mode outside the three cases leaves the previous expressions
                // in place.
                switch ((ModeleSuivi)tab.vModeleSuivie.SelectedItem)
                {
                    // Whole-life mode sums the counters stored on the article rows. These are the
                    // same expressions set in InitializeComponent, so switching back restores
                    // them.
                    case ModeleSuivi.VieTotal:
                        bQliv.ChampSQL = "SUM(art.qlv), AfficheQte(m.unite,SUM(art.qlv), m.tailleenvente)";
                        bVte.ChampSQL = "SUM(art.qvt), AfficheQte(m.unite,SUM(art.qvt), m.tailleenvente)";
                        bVts.ChampSQL = "SUM(art.qvs), AfficheQte(m.unite,SUM(art.qvs), m.tailleenvente)";
                        bCoefPerf.ChampSQL = "SDIV(COALESCE(SUM(art.canet), 0), COALESCE(SUM(art.paht), 0))";
                        bPerf.ChampSQL = "SDIV(SUM(art.qvt),SUM(art.stock) + SUM(art.qvt))";
                        bSolde.ChampSQL = "COALESCE(SUM(art.canet), 0), COALESCE(SUM(art.catheo), 0)";
                        break;
                    // Collection mode uses correlated subqueries bounded by co.date_debut or by
                    // the collection id. They refer to the outer aliases mag and co, so those must
                    // exist in the browse's table list.
                    case ModeleSuivi.VieCollection:
                        bQliv.ChampSQL = string.Format("{0}, AfficheQte(m.unite,{0}, m.tailleenvente)", SqlCaseQteLiv(tab.GetNoCritmods()));
                        bVte.ChampSQL = string.Format("{0}, AfficheQte(m.unite, {0}, m.tailleenvente)", SqlCaseQtePrimaire(tab.GetNoCritmods()));
                        bVts.ChampSQL = string.Format("{0}, AfficheQte(m.unite, {0}, m.tailleenvente)", SqlCaseQteVente(tab.GetNoCritmods()));
                        // The coefficient is SDIV of net revenue by purchase cost, both computed
                        // over the same period and store.
                        bCoefPerf.ChampSQL = string.Format("SDIV({0}, {1})", SqlCaseCANet(tab.GetNoCritmods()), SqlCasePAHT(tab.GetNoCritmods()));
                        bPerf.ChampSQL = string.Format("SDIV({0},SUM(art.stock) + {0})", SqlCaseQtePrimaire(tab.GetNoCritmods()));
                        // The pair order matters: TTC revenue first and HT revenue second, because
                        // PTransform computes 1 minus first/second.
                        bSolde.ChampSQL = string.Format("{0}, {1}", SqlCaseCATTC(tab.GetNoCritmods()), SqlCaseCATHT(tab.GetNoCritmods()));
                        break;
                    // Delivery-date mode bounds every subquery by the earliest receipt date found
                    // for the collection, instead of by the collection start date.
                    case ModeleSuivi.VieDateLivraison:
                        bQliv.ChampSQL = string.Format("{0}, AfficheQte(m.unite,{0}, m.tailleenvente)", SqlCaseQteLivDL(tab.GetNoCritmods()));
                        bVte.ChampSQL = string.Format("{0}, AfficheQte(m.unite,{0}, m.tailleenvente)", SqlCaseQtePrimaireDL(tab.GetNoCritmods()));
                        bVts.ChampSQL = string.Format("{0}, AfficheQte(m.unite, {0}, m.tailleenvente)", SqlCaseQteVenteDL(tab.GetNoCritmods()));
                        bCoefPerf.ChampSQL = string.Format("SDIV({0}, {1})", SqlCaseCANetDL(tab.GetNoCritmods()), SqlCasePAHTDL(tab.GetNoCritmods()));
                        bPerf.ChampSQL = string.Format("SDIV({0},SUM(art.stock) + {0})", SqlCaseQtePrimaireDL(tab.GetNoCritmods()));
                        bSolde.ChampSQL = string.Format("{0}, {1}", SqlCaseCATTCDL(tab.GetNoCritmods()), SqlCaseCATHTDL(tab.GetNoCritmods()));
                        break;
                }

                // Data is reloaded only while the tab is shown. A hidden tab still gets its column
                // SQL updated above.
                if (IsVisible)
                {
                    // A mode change alters column SQL but not the WHERE text, so _cacheRef is
                    // cleared to force UpdateData to regenerate.
                    if (oldModeleSuivi != ((ModeleSuivi)tab.vModeleSuivie.SelectedItem))
                    {
                        oldModeleSuivi = ((ModeleSuivi)tab.vModeleSuivie.SelectedItem);
                        _cacheRef = "";
                    }

                    infoModele1.BrowseRef = tab.BrowseCritmod;

                    // The filter keeps article rows of the tab's criterion ids where at least one
                    // of the listed movement or order counters is non-zero.
                    _baseQuery = $"art.no_critmod IN({StringSQL.GenerationIN(tab.GetNoCritmods())}) AND (art.cde <> 0 or art.std <> 0 or art.qlv <> 0 or art.qrc <> 0 or art.qrd <> 0 or art.qvt <> 0 or art.qvs <> 0 or art.qsm <> 0 or art.qrev <> 0 or art.qtraem <> 0 or art.qtrarep <> 0 or art.qcim <> 0 or art.qcip <> 0)";
                    UpdateData();
                }
            }
            // The base handler is called after the reload, for every context control.
            base.ContextControlChanged(ContextControl, IsVisible);
        }

        /// <summary>
        /// Reloads only when a filter exists and differs from the cached one. For example, two
        /// calls with the same tab, ids and mode build the same text, so the second call does
        /// nothing.
        /// </summary>
        void UpdateData()
        {
            string sqlAddWhere = _baseQuery;
            if ((_baseQuery != "") && (_cacheRef != sqlAddWhere))
            {
                // SqlAddWhere must be set before GeneListe, which builds the list from it.
                browse2.SqlAddWhere = sqlAddWhere;
                _cacheRef = sqlAddWhere;
                browse2.GeneListe();
            }
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here. The base class handles the rest of
            // the control.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralMagasin));
            this.browse2 = new Browse.Browse();
            this.bMagasin = new Browse.BrowseColumnHeader();
            this.bStock = new Browse.BrowseColumnHeader();
            this.bPerf = new Browse.BrowseColumnHeader();
            this.bMulti = new Browse.BrowseColumnHeader();
            this.bCoefPerf = new Browse.BrowseColumnHeader();
            this.bSolde = new Browse.BrowseColumnHeader();
            this.bCde = new Browse.BrowseColumnHeader();
            this.bStd = new Browse.BrowseColumnHeader();
            this.bQliv = new Browse.BrowseColumnHeader();
            this.bVte = new Browse.BrowseColumnHeader();
            this.bVts = new Browse.BrowseColumnHeader();
            this.bTrae = new Browse.BrowseColumnHeader();
            this.bTrar = new Browse.BrowseColumnHeader();
            this.bqtrarep = new Browse.BrowseColumnHeader();
            this.bqtraem = new Browse.BrowseColumnHeader();
            this.bDateDVte = new Browse.BrowseColumnHeader();
            this.bQMin = new Browse.BrowseColumnHeader();
            this.bPaMin = new Browse.BrowseColumnHeader();
            this.bPaU = new Browse.BrowseColumnHeader();
            this.bStockPa = new Browse.BrowseColumnHeader();
            this.bStyle1 = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.bStyle3 = new Listes.BStyle();
            this.bStyle4 = new Listes.BStyle();
            this.vPanel1 = new VegaControl.VPanel();
            this.bPaUHt = new Browse.BrowseColumnHeader();
            this.SuspendLayout();
            // 
            // browse2
            // 
            this.browse2.ActiveGroupeBy = true;
            this.browse2.ActiveLecture = false;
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
            this.browse2.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browse2.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browse2.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browse2.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browse2.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bMagasin,
            this.bStock,
            this.bPerf,
            this.bMulti,
            this.bCoefPerf,
            this.bSolde,
            this.bCde,
            this.bStd,
            this.bQliv,
            this.bVte,
            this.bVts,
            this.bTrae,
            this.bTrar,
            this.bqtrarep,
            this.bqtraem,
            this.bDateDVte,
            this.bQMin,
            this.bPaMin,
            this.bPaU,
            this.bPaUHt,
            this.bStockPa});
            this.browse2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse2.GuidBrowse = "{DA80BCE8-EB1A-4844-9F6B-287A57DA9B80}";
            this.browse2.LigneTotal = true;
            this.browse2.LinkedTabForms = null;
            this.browse2.Location = new System.Drawing.Point(0, 30);
            this.browse2.Metro = false;
            this.browse2.Name = "browse2";
            this.browse2.NomDeSauveGarde = "Fsgeneraldetail";
            this.browse2.SelectNiveauTree = 0;
            this.browse2.Size = new System.Drawing.Size(1102, 189);
            this.browse2.SqlAddColSelect = resources.GetString("browse2.SqlAddColSelect");
            this.browse2.SqlAddTable = resources.GetString("browse2.SqlAddTable");
            this.browse2.SqlChampDeReference = "mag.no_magasin";
            this.browse2.SQLLien = "";
            this.browse2.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle1,
            this.bStyle2,
            this.bStyle3,
            this.bStyle4});
            this.browse2.SupportLocalization = false;
            this.browse2.TabIndex = 0;
            this.browse2.TailleHeader = 20;
            this.browse2.Tailleligne = 18;
            this.browse2.TailleSupHeader = 20;
            this.browse2.Text = "browse2";
            this.vToolTip.SetToolTip(this.browse2, "");
            this.browse2.TreeColumn = null;
            this.browse2.TypeFormSaisie = "";
            this.browse2.UneLigneSur_2 = true;
            this.browse2.EventDataTotal += new Listes.PEventDataTotal(this.browse2_EventDataTotal);
            this.browse2.ApresConstructionListe += new Listes.EventBrowse(this.browse2_ApresConstructionListe);
            // 
            // bMagasin
            // 
            this.bMagasin.AutoGt = true;
            this.bMagasin.ChampSQL = "mag.code_magasin";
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
            this.bMagasin.Width = 120;
            // 
            // bStock
            // 
            this.bStock.AutoGt = true;
            this.bStock.AutoTotal = true;
            this.bStock.ChampSQL = "SUM(art.stock), AfficheQte(m.unite, SUM(art.stock), m.tailleenvente)";
            this.bStock.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bStock.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStock.ColForeColor = System.Drawing.Color.Black;
            this.bStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStock.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bStock.IconPackImg = null;
            this.bStock.ListView = this.browse2;
            this.bStock.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bStock.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStock.Text = "Stock";
            this.bStock.Width = 60;
            // 
            // bPerf
            // 
            this.bPerf.AutoGt = true;
            this.bPerf.ChampSQL = "SDIV(SUM(art.qvt),SUM(art.stock) + SUM(art.qvt))";
            this.bPerf.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPerf.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPerf.ColForeColor = System.Drawing.Color.Black;
            this.bPerf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPerf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPerf.FormatChamp = RepCommon.ColumnCasing.Pourcentage;
            this.bPerf.IconPackImg = null;
            this.bPerf.InfoToolTip = "Quantité vendue / (quantité en stock + quantité vendue)";
            this.bPerf.ListView = this.browse2;
            this.bPerf.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPerf.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPerf.Text = "Performances";
            this.bPerf.Width = 60;
            // 
            // bMulti
            // 
            this.bMulti.AutoGt = true;
            this.bMulti.ChampSQL = "SDIV(MIN(art.pva),MIN(art.pa))";
            this.bMulti.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bMulti.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMulti.ColForeColor = System.Drawing.Color.Black;
            this.bMulti.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMulti.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMulti.FormatChamp = RepCommon.ColumnCasing.Double;
            this.bMulti.IconPackImg = null;
            this.bMulti.ListView = this.browse2;
            this.bMulti.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMulti.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMulti.Text = "Multiplicateur";
            this.bMulti.Width = 45;
            // 
            // bCoefPerf
            // 
            this.bCoefPerf.AutoGt = true;
            this.bCoefPerf.ChampSQL = "SDIV(COALESCE(SUM(art.canet), 0), COALESCE(SUM(art.paht), 0))";
            this.bCoefPerf.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bCoefPerf.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCoefPerf.ColForeColor = System.Drawing.Color.Black;
            this.bCoefPerf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCoefPerf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCoefPerf.FormatChamp = RepCommon.ColumnCasing.Double;
            this.bCoefPerf.IconPackImg = null;
            this.bCoefPerf.InfoToolTip = "CA Net TTC / PA HT";
            this.bCoefPerf.ListView = this.browse2;
            this.bCoefPerf.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCoefPerf.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCoefPerf.Text = "Coefficient de sortie";
            this.bCoefPerf.Width = 60;
            // 
            // bSolde
            // 
            this.bSolde.AutoGt = true;
            this.bSolde.ChampSQL = "COALESCE(SUM(art.canet), 0), COALESCE(SUM(art.catheo), 0)";
            this.bSolde.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bSolde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSolde.ColForeColor = System.Drawing.Color.Black;
            this.bSolde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSolde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSolde.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bSolde.IconPackImg = null;
            this.bSolde.InfoToolTip = "Ce pourcentage tient compte des soldes, des promos et de remise caisse";
            this.bSolde.ListView = this.browse2;
            this.bSolde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bSolde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSolde.Text = "Pourcentage de soldes";
            this.bSolde.Width = 60;
            // 
            // bCde
            // 
            this.bCde.AutoGt = true;
            this.bCde.AutoTotal = true;
            this.bCde.ChampSQL = "SUM(art.cde), AfficheQte(m.unite, SUM(art.cde), m.tailleenvente)";
            this.bCde.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCde.ColForeColor = System.Drawing.Color.Black;
            this.bCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCde.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bCde.IconPackImg = null;
            this.bCde.ListView = this.browse2;
            this.bCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCde.Text = "Commandes";
            this.bCde.Width = 50;
            // 
            // bStd
            // 
            this.bStd.AutoGt = true;
            this.bStd.AutoTotal = true;
            this.bStd.ChampSQL = "SUM(art.std), AfficheQte(m.unite,SUM(art.std), m.tailleenvente)";
            this.bStd.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bStd.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStd.ColForeColor = System.Drawing.Color.Black;
            this.bStd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStd.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bStd.IconPackImg = null;
            this.bStd.ListView = this.browse2;
            this.bStd.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bStd.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStd.Text = "Stocks débuts";
            this.bStd.Width = 50;
            // 
            // bQliv
            // 
            this.bQliv.AutoGt = true;
            this.bQliv.AutoTotal = true;
            this.bQliv.ChampSQL = "SUM(art.qlv), AfficheQte(m.unite,SUM(art.qlv), m.tailleenvente)";
            this.bQliv.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bQliv.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bQliv.ColForeColor = System.Drawing.Color.Black;
            this.bQliv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bQliv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bQliv.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bQliv.IconPackImg = null;
            this.bQliv.ListView = this.browse2;
            this.bQliv.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bQliv.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bQliv.Text = "Réceptions";
            this.bQliv.Width = 50;
            // 
            // bVte
            // 
            this.bVte.AutoGt = true;
            this.bVte.AutoTotal = true;
            this.bVte.ChampSQL = "SUM(art.qvt), AfficheQte(m.unite,SUM(art.qvt), m.tailleenvente)";
            this.bVte.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bVte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bVte.ColForeColor = System.Drawing.Color.Black;
            this.bVte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bVte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bVte.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bVte.IconPackImg = null;
            this.bVte.ListView = this.browse2;
            this.bVte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bVte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bVte.Text = "Ventes";
            this.bVte.Width = 50;
            // 
            // bVts
            // 
            this.bVts.AutoGt = true;
            this.bVts.AutoTotal = true;
            this.bVts.ChampSQL = "SUM(art.qvs), AfficheQte(m.unite,SUM(art.qvs), m.tailleenvente)";
            this.bVts.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bVts.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bVts.ColForeColor = System.Drawing.Color.Black;
            this.bVts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bVts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bVts.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bVts.IconPackImg = null;
            this.bVts.ListView = this.browse2;
            this.bVts.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bVts.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bVts.Text = "Ventes au rabais";
            this.bVts.Width = 50;
            // 
            // bTrae
            // 
            this.bTrae.AutoGt = true;
            this.bTrae.ChampSQL = "SUM(art.qrc), AfficheQte(m.unite,SUM(art.qrc), m.tailleenvente)";
            this.bTrae.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bTrae.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTrae.ColForeColor = System.Drawing.Color.Black;
            this.bTrae.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTrae.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTrae.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bTrae.IconPackImg = null;
            this.bTrae.InfoToolTip = "Quantité créditée par les transferts dans le magasin";
            this.bTrae.ListView = this.browse2;
            this.bTrae.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTrae.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTrae.Text = "Tra +";
            this.bTrae.Width = 50;
            // 
            // bTrar
            // 
            this.bTrar.AutoGt = true;
            this.bTrar.ChampSQL = "SUM(art.qrd), AfficheQte(m.unite,SUM(art.qrd), m.tailleenvente)";
            this.bTrar.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bTrar.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTrar.ColForeColor = System.Drawing.Color.Black;
            this.bTrar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTrar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTrar.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bTrar.IconPackImg = null;
            this.bTrar.InfoToolTip = "Quantité débitée par les transferts dans le magasin";
            this.bTrar.ListView = this.browse2;
            this.bTrar.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTrar.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTrar.Text = "Tra -";
            this.bTrar.Width = 50;
            // 
            // bqtrarep
            // 
            this.bqtrarep.AutoGt = true;
            this.bqtrarep.ChampSQL = "SUM(art.qtrarep), AfficheQte(m.unite,SUM(art.qtrarep), m.tailleenvente)";
            this.bqtrarep.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bqtrarep.ColForeColor = System.Drawing.Color.Black;
            this.bqtrarep.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bqtrarep.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bqtrarep.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bqtrarep.IconPackImg = null;
            this.bqtrarep.ListView = this.browse2;
            this.bqtrarep.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bqtrarep.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bqtrarep.Text = "Transit +";
            this.bqtrarep.Width = 50;
            // 
            // bqtraem
            // 
            this.bqtraem.AutoGt = true;
            this.bqtraem.ChampSQL = "SUM(art.qtraem), AfficheQte(m.unite,SUM(art.qtraem), m.tailleenvente)";
            this.bqtraem.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bqtraem.ColForeColor = System.Drawing.Color.Black;
            this.bqtraem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bqtraem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bqtraem.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bqtraem.IconPackImg = null;
            this.bqtraem.ListView = this.browse2;
            this.bqtraem.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bqtraem.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bqtraem.Text = "Transit -";
            this.bqtraem.Width = 50;
            // 
            // bDateDVte
            // 
            this.bDateDVte.AutoGt = true;
            this.bDateDVte.ChampSQL = "MAX(art.Derniere_Date_Vte)";
            this.bDateDVte.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bDateDVte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateDVte.ColForeColor = System.Drawing.Color.Black;
            this.bDateDVte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateDVte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateDVte.FormatChamp = RepCommon.ColumnCasing.DateN;
            this.bDateDVte.IconPackImg = null;
            this.bDateDVte.ListView = this.browse2;
            this.bDateDVte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateDVte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateDVte.Text = "Dernière date de vente au détail";
            this.bDateDVte.Width = 79;
            // 
            // bQMin
            // 
            this.bQMin.AutoGt = true;
            this.bQMin.AutoTotal = true;
            this.bQMin.ChampSQL = "SUM(art.qsm), AfficheQte(m.unite,SUM(art.qsm), m.tailleenvente)";
            this.bQMin.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bQMin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bQMin.ColForeColor = System.Drawing.Color.Black;
            this.bQMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bQMin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bQMin.FormatChamp = RepCommon.ColumnCasing.Metrique;
            this.bQMin.IconPackImg = null;
            this.bQMin.ListView = this.browse2;
            this.bQMin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bQMin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bQMin.Text = "Stock d\'alerte";
            this.bQMin.Width = 50;
            // 
            // bPaMin
            // 
            this.bPaMin.AutoGt = true;
            this.bPaMin.ChampSQL = "qteachat(m.unite, MIN(art.pa), m.tailleenvente, m.tailleenachat)";
            this.bPaMin.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPaMin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPaMin.ColForeColor = System.Drawing.Color.Black;
            this.bPaMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPaMin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPaMin.FormatChamp = RepCommon.ColumnCasing.PrixAchat;
            this.bPaMin.IconPackImg = null;
            this.bPaMin.InfoToolTip = "Plus petit prix d\'achat d\'une taille";
            this.bPaMin.ListView = this.browse2;
            this.bPaMin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPaMin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPaMin.Text = "P.A.HT";
            this.bPaMin.Width = 50;
            // 
            // bPaU
            // 
            this.bPaU.AutoGt = true;
            this.bPaU.ChampSQL = "qteachat(m.unite, MIN(art.pva), m.tailleenvente, unitepv(m.unite) :: integer)";
            this.bPaU.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPaU.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPaU.ColForeColor = System.Drawing.Color.Black;
            this.bPaU.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPaU.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPaU.FormatChamp = RepCommon.ColumnCasing.PrixAchat;
            this.bPaU.IconPackImg = null;
            this.bPaU.InfoToolTip = "Plus petit prix de vente d\'une taille";
            this.bPaU.ListView = this.browse2;
            this.bPaU.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPaU.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPaU.Text = "P.V.TTC";
            this.bPaU.Width = 50;
            // 
            // bStockPa
            // 
            this.bStockPa.AutoGt = true;
            this.bStockPa.AutoTotal = true;
            this.bStockPa.ChampSQL = "SUM(art.stock*art.pa)";
            this.bStockPa.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bStockPa.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStockPa.ColForeColor = System.Drawing.Color.Black;
            this.bStockPa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStockPa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStockPa.FormatChamp = RepCommon.ColumnCasing.PrixAchat;
            this.bStockPa.IconPackImg = null;
            this.bStockPa.ListView = this.browse2;
            this.bStockPa.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bStockPa.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStockPa.Text = "P.A.HT du stock";
            this.bStockPa.Width = 60;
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
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.EcritureStyleDefaut = false;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = System.Drawing.Color.RoyalBlue;
            // 
            // bStyle3
            // 
            this.bStyle3.BackColor = System.Drawing.Color.White;
            this.bStyle3.CadreColor = System.Drawing.Color.Black;
            this.bStyle3.EcritureStyleDefaut = false;
            this.bStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.ForeColor = System.Drawing.Color.IndianRed;
            this.bStyle3.IconPackImg = null;
            this.bStyle3.IconSize = 32;
            this.bStyle3.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle3.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.SelectForeColor = System.Drawing.Color.IndianRed;
            // 
            // bStyle4
            // 
            this.bStyle4.BackColor = System.Drawing.Color.White;
            this.bStyle4.CadreColor = System.Drawing.Color.Black;
            this.bStyle4.EcritureStyleDefaut = false;
            this.bStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle4.IconPackImg = null;
            this.bStyle4.IconSize = 32;
            this.bStyle4.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle4.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle4.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vPanel1
            // 
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(1102, 30);
            this.vPanel1.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // bPaUHt
            // 
            this.bPaUHt.AutoGt = true;
            this.bPaUHt.ChampSQL = "qteachat(m.unite, MIN(COALESCE(art.pvaht, 0)), m.tailleenvente, unitepv(m.unite) :" +
    ": integer)";
            this.bPaUHt.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPaUHt.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPaUHt.ColForeColor = System.Drawing.Color.Black;
            this.bPaUHt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPaUHt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPaUHt.FormatChamp = RepCommon.ColumnCasing.PrixAchat;
            this.bPaUHt.IconPackImg = null;
            this.bPaUHt.ListView = this.browse2;
            this.bPaUHt.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPaUHt.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // GeneralMagasin
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.browse2);
            this.Controls.Add(this.vPanel1);
            this.FormHeight = 300;
            this.FormMinimumSize = new System.Drawing.Size(318, 300);
            this.FormSize = new System.Drawing.Size(318, 300);
            this.FormWidth = 318;
            this.Name = "GeneralMagasin";
            this.NomDeSauveGarde = "";
            this.Size = new System.Drawing.Size(1102, 219);
            this.Titre = "Général";
            this.vToolTip.SetToolTip(this, "");
            this.EvLoadConteneur += new System.EventHandler(this.GeneralMagasin_Load);
            this.EventEncrage += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.GeneralMagasin_EventEncrage);
            this.EventFlottant += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.GeneralMagasin_EventFlottant);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Sets the total line's performance to sales divided by (stock + sales). For example,
        /// stock 30 and sales 10 give 10 / 40 = 0.25. It falls back to 0 when both totals are zero.
        /// </summary>
        private void browse2_EventDataTotal(object sender, EventDataTotalArgs e)
        {
            if ((e.DataTotal[bStock.Index] + e.DataTotal[bVte.Index]) != 0.0)
            {
                e.LigneTotal.data[bPerf.Index].Donnee = e.DataTotal[bVte.Index] / (e.DataTotal[bStock.Index] + e.DataTotal[bVte.Index]);
            }
            else
            {
                e.LigneTotal.data[bPerf.Index].Donnee = 0.0;
            }
        }

        /// <summary>
        /// Runs once the list is built. It makes a single pass over the rows to sum quantities,
        /// find the best performer and set appearances, then writes the total line.
        /// </summary>
        private void browse2_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            // max starts at 0 and maxLigne at -1. If no row has a performance above 0, no row gets
            // highlighted.
            double max = 0;
            double current = 0;
            int nbLigne = 0;
            int maxLigne = -1;
            decimal nbMulti = 0;
            decimal nbSolde = 0;
            decimal nbSoldeP = 0;
            decimal nbPerfListeP = 0;

            // Integer accumulators for the quantity columns. Each one adds element 0 of its
            // column's value pair, which is the raw SUM.
            int nbStock = 0;
            int nbStd = 0;
            int nbVte = 0;
            int nbVts = 0;
            int nbTrar = 0;
            int nbTrae = 0;
            int nbCde = 0;
            int nbQliv = 0;
            int nbqtrarep = 0;
            int nbqtraem = 0;
            int nbQMin = 0;

            foreach (BListViewItem item in e.Items)
            {
                // Donnees holds the object pair selected by ChampSQL. Index 1 is the display
                // string and is not summed.
                nbStock += Convert.ToInt32(((object[])item.data[bStock.Index].Donnees)[0]);
                nbStd += Convert.ToInt32(((object[])item.data[bStd.Index].Donnees)[0]);
                nbVte += Convert.ToInt32(((object[])item.data[bVte.Index].Donnees)[0]);
                nbVts += Convert.ToInt32(((object[])item.data[bVts.Index].Donnees)[0]);
                nbTrar += Convert.ToInt32(((object[])item.data[bTrar.Index].Donnees)[0]);
                nbTrae += Convert.ToInt32(((object[])item.data[bTrae.Index].Donnees)[0]);
                nbCde += Convert.ToInt32(((object[])item.data[bCde.Index].Donnees)[0]);
                nbQliv += Convert.ToInt32(((object[])item.data[bQliv.Index].Donnees)[0]);
                nbqtrarep += Convert.ToInt32(((object[])item.data[bqtrarep.Index].Donnees)[0]);
                nbqtraem += Convert.ToInt32(((object[])item.data[bqtraem.Index].Donnees)[0]);
                nbQMin += Convert.ToInt32(((object[])item.data[bQMin.Index].Donnees)[0]);


                // The comparison is strict, so on equal performance the earliest row keeps the
                // highlight.
                current = item.data[bPerf.Index].Double;
                if (max < current)
                {
                    max = current;
                    maxLigne = nbLigne;
                }
                nbLigne++;


                // The store's alert-stock cell gets appearance 4 when the row's custom value 0 is
                // positive, and appearance 2 otherwise.
                if (Convert.ToInt64(browse2.GetCustomData(item, 0)) > 0)
                {
                    item.data[bQMin.Index].Apparence = 4;
                }
                else
                {
                    item.data[bQMin.Index].Apparence = 2;
                }

                // The multiplier is summed here to be averaged after the loop. Custom values 1 to
                // 3 are summed to build the coefficient and the bSolde total.
                nbMulti += item.data[bMulti.Index].Decimal;
                nbSoldeP += Convert.ToDecimal(browse2.GetCustomData(item, 1));
                nbSolde += Convert.ToDecimal(browse2.GetCustomData(item, 2));
                nbPerfListeP += Convert.ToDecimal(browse2.GetCustomData(item, 3));
            }

            // The row with the highest performance gets appearance 3.
            if (maxLigne != -1)
            {
                e.Items[maxLigne].data[bPerf.Index].Apparence = 3;
            }

            // The multiplier total is the plain average of the row values. For example, rows with
            // 2.0 and 3.0 give 2.5; with no rows it is 0.
            if (e.Items.Count > 0)
            {
                browse2.donneeTotal.data[bMulti.Index].Donnee = nbMulti / e.Items.Count;
            }
            else
            {
                browse2.donneeTotal.data[bMulti.Index].Donnee = 0.0;
            }

            // Performance is recomputed from the integer sums, cast to decimal so the division is
            // not integer division. For example, sales 10 and stock 30 give 0.25.
            if (nbVte + nbStock != 0.0)
            {
                browse2.donneeTotal.data[bPerf.Index].Donnee = (decimal)nbVte / (nbVte + nbStock);
            }
            else
            {
                browse2.donneeTotal.data[bPerf.Index].Donnee = 0.0;
            }

            // The coefficient total is the sum of custom value 1 divided by the sum of custom
            // value 2, and 0 when that sum is zero.
            if (nbSolde != 0)
            {
                browse2.donneeTotal.data[bCoefPerf.Index].Donnee = nbSoldeP / nbSolde;
            }
            else
            {
                browse2.donneeTotal.data[bCoefPerf.Index].Donnee = 0.0;
            }

            // Quantity totals are written in the same [raw, display] shape as the rows. They are
            // formatted with the unit system and sales size that FormatDetail took from the first
            // row.
            browse2.donneeTotal.data[bStock.Index].donnee = new object[] { nbStock, RepCommon.ConvertionMetrique.AfficheQte(_systememetrique, nbStock, _tailleenvente) };
            browse2.donneeTotal.data[bStd.Index].donnee = new object[] { nbStd, RepCommon.ConvertionMetrique.AfficheQte(_systememetrique, nbStd, _tailleenvente) };
            browse2.donneeTotal.data[bVte.Index].donnee = new object[] { nbVte, RepCommon.ConvertionMetrique.AfficheQte(_systememetrique, nbVte, _tailleenvente) };
            browse2.donneeTotal.data[bVts.Index].donnee = new object[] { nbVts, RepCommon.ConvertionMetrique.AfficheQte(_systememetrique, nbVts, _tailleenvente) };
            browse2.donneeTotal.data[bTrar.Index].donnee = new object[] { nbTrar, RepCommon.ConvertionMetrique.AfficheQte(_systememetrique, nbTrar, _tailleenvente) };
            browse2.donneeTotal.data[bTrae.Index].donnee = new object[] { nbTrae, RepCommon.ConvertionMetrique.AfficheQte(_systememetrique, nbTrae, _tailleenvente) };
            browse2.donneeTotal.data[bCde.Index].donnee = new object[] { nbCde, RepCommon.ConvertionMetrique.AfficheQte(_systememetrique, nbCde, _tailleenvente) };
            browse2.donneeTotal.data[bQliv.Index].donnee = new object[] { nbQliv, RepCommon.ConvertionMetrique.AfficheQte(_systememetrique, nbQliv, _tailleenvente) };
            browse2.donneeTotal.data[bqtrarep.Index].donnee = new object[] { nbqtrarep, RepCommon.ConvertionMetrique.AfficheQte(_systememetrique, nbqtrarep, _tailleenvente) };
            browse2.donneeTotal.data[bqtraem.Index].donnee = new object[] { nbqtraem, RepCommon.ConvertionMetrique.AfficheQte(_systememetrique, nbqtraem, _tailleenvente) };
            browse2.donneeTotal.data[bQMin.Index].donnee = new object[] { nbQMin, RepCommon.ConvertionMetrique.AfficheQte(_systememetrique, nbQMin, _tailleenvente) };
            // The bSolde total gets a two-value array, the same shape the rows use for that
            // column.
            browse2.donneeTotal.data[bSolde.Index].Donnee = new object[] { nbSoldeP, nbPerfListeP };
        }

        /// <summary>
        /// Nothing is done in design mode. Otherwise the base runs first, then styles 2, 3 and 4
        /// take their colours from the current user's theme; bStyle1 keeps the colours set in
        /// InitializeComponent.
        /// </summary>
        public override void UpdateIU(UserConfort UserConfort)
        {
            if (Params.DesignMode)
                return;

            base.UpdateIU(UserConfort);
            bStyle4.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurEcriture;
            bStyle2.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant1;
            bStyle3.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant2;
        }

        /// <summary>
        /// Users without the direct-purchase right do not see the purchase-price, stock-value,
        /// multiplier and coefficient columns. The four changes are wrapped in a single
        /// BeginUpdate/EndUpdate.
        /// </summary>
        private void GeneralMagasin_Load(object sender, System.EventArgs e)
        {
            if (!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[]
            {
                CSTRights.PackPlus_GestionAchatsDirects
            }))
            {
                browse2.BeginUpdate();
                try
                {
                    bPaMin.NonVisible = true;
                    bStockPa.NonVisible = true;
                    bMulti.NonVisible = true;
                    bCoefPerf.NonVisible = true;
                }
                finally
                {
                    browse2.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Docking hides the model info panel.
        /// </summary>
        private void GeneralMagasin_EventEncrage(object sender, EventArgs e)
        {
            vPanel1.Visible = false;
        }

        /// <summary>
        /// Floating shows the model info panel, since the tab's own model display is then not
        /// beside it.
        /// </summary>
        private void GeneralMagasin_EventFlottant(object sender, EventArgs e)
        {
            vPanel1.Visible = true;
        }

        /// <summary>
        /// Starts at VieTotal. The first visible call in that mode does not clear the cache, but
        /// _cacheRef is still "" then, so the list loads anyway.
        /// </summary>
        ModeleSuivi oldModeleSuivi = ModeleSuivi.VieTotal;
        /// <summary>
        /// Becomes true once the EvEventInfo handler is attached to a tab.
        /// </summary>
        bool test = false;

        #region Calcul solde livraison 
        /// <summary>
        /// Purchase cost since the collection's first receipt, which is the minimum date_ent of its
        /// detmvt rows with t_flag_type &lt;= 63. It adds sales lines valued at pamp × qt_vte to
        /// movement lines with t_typeent 192 valued at paht × qt_mvt, for the outer store. Each
        /// COALESCE turns an empty sum into 0.
        /// </summary>
        string SqlCasePAHTDL(List<string> nocritmods)
        {
            return $"COALESCE((SELECT SUM(dv.pamp * dv.qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND ev.date_vte >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)+ COALESCE((SELECT SUM(dv.paht * dv.qt_mvt) FROM mvtdet AS dv LEFT JOIN mvtlig AS lv USING(no_mvtlig) LEFT JOIN mvtmagasin AS ev USING(no_mvtmagasin)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dv.t_typeent =  192 and aa.no_magasin = mag.no_magasin AND ev.datevaleur >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)";
        }

        /// <summary>
        /// HT revenue since the collection's first receipt, summing pv × qt_vte over the store's
        /// sales lines for the given criterion ids.
        /// </summary>
        string SqlCaseCATHTDL(List<string> nocritmods)
        {
            return $"COALESCE((SELECT SUM(dv.pv * dv.qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND ev.date_vte >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)";
        }

        /// <summary>
        /// Revenue including tax from the collection's first receipt onward.
        /// </summary>
        string SqlCaseCATTCDL(List<string> nocritmods)
        {
            // The pvt sum is bounded by the same first-receipt subquery and outer store as the
            // other delivery-date variants.
            return $"COALESCE((SELECT SUM(pvt) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND ev.date_vte >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)";
        }

        /// <summary>
        /// Appends to the TTC revenue term a second term summing qt_mvt over the store's type-192
        /// movements since the first receipt.
        /// </summary>
        string SqlCaseCANetDL(List<string> nocritmods)
        {
            return SqlCaseCATTCDL(nocritmods) +
                    $"+ COALESCE((SELECT SUM(qt_mvt) FROM mvtdet AS dv LEFT JOIN mvtlig AS lv USING(no_mvtlig) LEFT JOIN mvtmagasin AS ev USING(no_mvtmagasin)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dv.t_typeent =  192 and aa.no_magasin = mag.no_magasin AND ev.datevaleur >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)";
        }

        /// <summary>
        /// Sales quantity plus type-192 movement quantity, both counted from the collection's first
        /// receipt and for the outer store.
        /// </summary>
        string SqlCaseQtePrimaireDL(List<string> nocritmods)
        {
            return $"COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND ev.date_vte >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)" +
                    $"+ COALESCE((SELECT SUM(qt_mvt) FROM mvtdet AS dv LEFT JOIN mvtlig AS lv USING(no_mvtlig) LEFT JOIN mvtmagasin AS ev USING(no_mvtmagasin)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dv.t_typeent =  192 and aa.no_magasin = mag.no_magasin AND ev.datevaleur >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND  dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)";
        }

        /// <summary>
        /// Unlike SqlCaseQtePrimaireDL, this counts only sales lines whose statutvte is non-zero,
        /// and leaves out movements.
        /// </summary>
        string SqlCaseQteVenteDL(List<string> nocritmods)
        {
            return $"COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND ev.date_vte >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection) AND dv.statutvte <> 0), 0)";
        }
        #endregion

        #region Calcul solde date de vente
        /// <summary>
        /// Starts from co.date_debut. Movements are also counted when they belong to the collection
        /// by id, even if they are dated before that start.
        /// </summary>
        string SqlCaseCANet(List<string> nocritmods)
        {
            string sqlCaseCANet = $"COALESCE((SELECT SUM(pvt) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND ev.date_vte >= co.date_debut), 0)+" +
                $"COALESCE((SELECT SUM(qt_mvt) FROM mvtdet AS dv LEFT JOIN mvtlig AS lv USING(no_mvtlig) LEFT JOIN mvtmagasin AS ev USING(no_mvtmagasin)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dv.t_typeent =  192 and aa.no_magasin = mag.no_magasin AND (ev.datevaleur >= co.date_debut or ev.no_collection = co.no_collection)), 0)";

            return sqlCaseCANet;
        }

        /// <summary>
        /// Sales cost counts only lines with statutvte non-zero. Movement cost uses paht × qt_mvt
        /// under the same date-or-collection rule as SqlCaseCANet.
        /// </summary>
        string SqlCasePAHT(List<string> nocritmods)
        {
            return $"COALESCE((SELECT SUM(dv.pamp * dv.qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND ev.date_vte >= co.date_debut AND dv.statutvte <> 0) ,0) + " +
                   $"COALESCE((SELECT SUM(dv.paht * dv.qt_mvt) FROM mvtdet AS dv LEFT JOIN mvtlig AS lv USING(no_mvtlig) LEFT JOIN mvtmagasin AS ev USING(no_mvtmagasin)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dv.t_typeent =  192 and aa.no_magasin = mag.no_magasin AND (ev.datevaleur >= co.date_debut or ev.no_collection = co.no_collection)), 0)";
        }

        /// <summary>
        /// HT revenue since co.date_debut, limited to sales lines with statutvte non-zero.
        /// </summary>
        string SqlCaseCATHT(List<string> nocritmods)
        {
            return $"COALESCE((SELECT SUM(dv.pv * dv.qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND ev.date_vte >= co.date_debut AND dv.statutvte <> 0) ,0)";
        }

        /// <summary>
        /// TTC revenue since co.date_debut over all sales lines, with no statutvte filter.
        /// </summary>
        string SqlCaseCATTC(List<string> nocritmods)
        {
            return $"COALESCE((SELECT SUM(pvt) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND ev.date_vte >= co.date_debut), 0)";
        }

        /// <summary>
        /// Sales quantity since co.date_debut plus type-192 movement quantity dated from then or
        /// linked to the collection.
        /// </summary>
        string SqlCaseQtePrimaire(List<string> nocritmods)
        {
            return $"COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND ev.date_vte >= co.date_debut), 0) +" +
                   $"COALESCE((SELECT SUM(qt_mvt) FROM mvtdet AS dv LEFT JOIN mvtlig AS lv USING(no_mvtlig) LEFT JOIN mvtmagasin AS ev USING(no_mvtmagasin)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dv.t_typeent =  192 and aa.no_magasin = mag.no_magasin AND (ev.datevaleur >= co.date_debut or ev.no_collection = co.no_collection)), 0)";
        }

        /// <summary>
        /// Sales quantity since co.date_debut for lines with statutvte non-zero only.
        /// </summary>
        string SqlCaseQteVente(List<string> nocritmods)
        {
            return $"COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND ev.date_vte >= co.date_debut AND dv.statutvte <> 0) ,0)";
        }
        #endregion

        #region Méthodes communes
        /// <summary>
        /// Received quantity for lines with t_flag_type &lt;= 255 whose entry is dated from
        /// co.date_debut or belongs to the collection. It is shared by collection mode only.
        /// </summary>
        string SqlCaseQteLiv(List<string> nocritmods)
        {
            return $"COALESCE((SELECT SUM(dm.qt_liv) FROM detmvt AS dm LEFT JOIN ligmvt AS lm USING(no_ligmvt) LEFT JOIN entmvt AS em USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND dm.t_flag_type <= 255 AND (em.date_ent >= co.date_debut or em.no_collection = co.no_collection)), 0)";
        }

        string SqlCaseQteLivDL(List<string> nocritmods)
        {
            // Received quantity counted from the collection's first receipt date. The receipts
            // subquery uses the narrower t_flag_type <= 63 bound to find that date.
            return $"COALESCE((SELECT SUM(dm.qt_liv) FROM detmvt AS dm LEFT JOIN ligmvt AS lm USING(no_ligmvt) LEFT JOIN entmvt AS em USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) and aa.no_magasin = mag.no_magasin AND dm.t_flag_type <= 255 AND em.date_ent >= (SELECT min(ed.date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod IN({StringSQL.GenerationIN(nocritmods)}) AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)";
        }
        #endregion
    }


}
