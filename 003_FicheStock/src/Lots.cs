/*
 * Shows a grid of lots tied to the models or criteria selected in a host TabFicheStock, with
 * classification columns, average prices and a lot quantity. The first time the tab is attached to
 * a TabFicheStock, ContextControlChanged subscribes to its EvEventInfo event. Each event refreshes
 * the model header, records the selection type and builds a WHERE filter over the selected critmod
 * numbers. UpdateData then picks a join chain for that type and passes filter and joins to
 * browse2, calling GeneListe only when either has changed since the last run. Because the filter
 * is kept in a field shared by the handler and UpdateData, a tab that is hidden during the event
 * loads its data when it is next shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Browse;
using Listes;
using RepCommon;
using VegaControl;

namespace FicheStock
{
	class Lots : AvForm.FormFlottante.TabForm
	{
		public Lots()
		{
                        this.infoModele1 = new IModele();
                        InitializeComponent();

                        // The model header lives in vPanel1, which starts hidden and is sized to
                        // the header's height plus 4 pixels. The float and dock handlers below
                        // show and hide it.
                        this.vPanel1.Visible = false;
                        this.vPanel1.Controls.Add(this.infoModele1);
                        this.vPanel1.Height = this.infoModele1.Height + 4;
                        this.infoModele1.Dock = DockStyle.Top;
                        // The alias lists passed here must match the aliases defined by the join
                        // text in UpdateData (m, n1 to n4, ma, sf, c1 to c4, sa, col, mon, c).
                        // Renaming an alias there needs the same change here.
                        Browse.AutoFormat.ForceFormat(this.b1CodeModele, FormatHeaderType.CodeModele, "m", "n1", "n2", "n3", "n4");
                        Browse.AutoFormat.ForceFormat(this.b1Marque, FormatHeaderType.Marque, "ma");
                        Browse.AutoFormat.ForceFormat(this.b1Rfs, FormatHeaderType.SousFamille, "sf");
                        Browse.AutoFormat.ForceFormat(this.b1Cat1, FormatHeaderType.Cat1, "c1");
                        Browse.AutoFormat.ForceFormat(this.b1Cat2, FormatHeaderType.Cat2, "c2");
                        Browse.AutoFormat.ForceFormat(this.b1Cat3, FormatHeaderType.Cat3, "c3");
                        Browse.AutoFormat.ForceFormat(this.b1Cat4, FormatHeaderType.Cat4, "c4");
                        Browse.AutoFormat.ForceFormat(this.b1Saison, FormatHeaderType.Saison, "sa");
                        Browse.AutoFormat.ForceFormat(this.b1Collection, FormatHeaderType.Collection, "col");
                        Browse.AutoFormat.ForceFormat(this.b1LibelleModele, FormatHeaderType.LibelleMod, "m");
                        Browse.AutoFormat.ForceFormat(this.b1LibelleCritere, FormatHeaderType.LibelleCritere, "c");
                        Browse.AutoFormat.ForceFormat(this.bPa, FormatHeaderType.PA, "mon");
                        Browse.AutoFormat.ForceFormat(this.bPva, FormatHeaderType.PA, "mon");
                        Browse.AutoFormat.ForceFormat(this.bCodeRef, FormatHeaderType.CodeStyle, "m", "c");
                        // Configurtion du browse:
                        this.browse2.SqlAddColSelect = "m.no_modele";
                        this.browse2.SqlChampDeReference = "c.no_critmod";
                        // NULLIF turns zero prices into NULL, which AVG skips: for pa values 10, 0
                        // and 20 the column shows 15 rather than 10.
                        this.bPa.ChampSQL = "AVG(NULLIF(a.pa,0)), mon.symbole";
                        this.bPva.ChampSQL = "AVG(NULLIF(a.pva,0)), mon.symbole";
                        // Shows the larger of the component quantity and the lot quantity: for
                        // lc.qte 3 and l.qte 5 the column shows 5.
                        this.bQteLot.ChampSQL = "GREATEST(lc.qte, l.qte)";

                        // GetType().ToString() yields the full type name, so the save key becomes
                        // "browse2FicheStock.Lots" for this class.
                        this.browse2.NomDeSauveGarde = "browse2" + this.GetType().ToString();
		}

                private void CodeArticle_Load(object sender, EventArgs e)
                {
                    // Users whose current rights lack LecteurTableur do not get the purchase price
                    // column; the selling price column stays visible.
                    if (!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.LecteurTableur))
                    {
                        this.bPa.NonVisible = true;
                    }
                }

                /// <summary>
                /// Set once the EvEventInfo handler is attached, so that later context changes do
                /// not subscribe it a second time.
                /// </summary>
                private bool test = false;
                private Listes.BStyle bStyle1;
                private Listes.BStyle bStyle2;
                public IModele infoModele1;

                /// <summary>
                /// Filter and join text last handed to browse2; UpdateData compares against these
                /// to decide whether to requery.
                /// </summary>
                private string _CacheRef = "";
                /// <summary>
                /// WHERE fragment built by the EvEventInfo handler. It stays empty until the first
                /// event, so UpdateData runs no query before then.
                /// </summary>
                private string _BaseQuery = "";
                private string _CacheRefTable = "";
                /// <summary>
                /// Selection type read from the host on each event; both the filter column and the
                /// join chain depend on it.
                /// </summary>
                private TypeModeles _TypeModeleSelect;

                /// <summary>
                /// Ignores any context other than a TabFicheStock, and always forwards to the base
                /// implementation afterwards.
                /// </summary>
                public override void ContextControlChanged(Control ContextControl, bool IsVisible)
                {
                    if (ContextControl is TabFicheStock)
                    {
                        TabFicheStock tabFicheStock = ContextControl as TabFicheStock;
                        if (!this.test)
                        {
                            // The anonymous handler captures tabFicheStock, so later events keep
                            // reading the selection from the host seen at subscription time.
                            tabFicheStock.EvEventInfo += new EventHandler<TabFicheStock.EventInfo>(
                                     delegate(object sender, TabFicheStock.EventInfo e)
                                     {
                                         this.infoModele1.ModifInfo(e.InfoCurrentModele);

                                         this._TypeModeleSelect = tabFicheStock.TypeModeleSelect();
                                         
                                         // Configurtion du browse:
                                         this.browse2.SqlAddColSelect = "m.no_modele";
                                         this.browse2.SqlChampDeReference = "c.no_critmod";
                                         // These assignments repeat the constructor's values, so
                                         // each event starts from the same column configuration
                                         // before the filter is rebuilt.
                                         this.bPa.ChampSQL = "AVG(NULLIF(a.pa,0)), mon.symbole";
                                         this.bPva.ChampSQL = "AVG(NULLIF(a.pva,0)), mon.symbole";
                                         this.bQteLot.ChampSQL = "GREATEST(lc.qte, l.qte)";
                                         // For Article the filter applies to the lot's own critmod
                                         // (l); for every other type it applies to the component's
                                         // critmod (lc). The IN list holds every critmod number
                                         // returned by GetNoCritmods.
                                         switch (this._TypeModeleSelect)
                                         {
                                             case TypeModeles.Article:
                                                 this._BaseQuery = string.Format("l.no_critmod IN({0})", StringSQL.GenerationIN(tabFicheStock.GetNoCritmods()));
                                                 break;

                                             default:
                                                 this._BaseQuery = string.Format("lc.no_critmod IN({0})", StringSQL.GenerationIN(tabFicheStock.GetNoCritmods()));
                                                 break;
                                         }
                                         // A hidden tab only stores the new filter; the query runs
                                         // when ContextControlChanged is later called with
                                         // IsVisible true.
                                         if (this.Visible)
                                             UpdateData();
                                         this.browse2.Text = infoModele1.NomDuModele();
                                     }
                                );

                            this.test = true;

                        }

                        if (IsVisible)
                        {
                            // The header is re-pointed at the host's critmod browse each time the
                            // tab becomes visible.
                            this.infoModele1.BrowseRef = tabFicheStock.BrowseCritmod;
                            if (IsVisible)
                                UpdateData();
                        }
                    }
                    base.ContextControlChanged(ContextControl, IsVisible);
                }

                /// <summary>
                /// Builds the FROM text for the current selection type, then applies it together
                /// with _BaseQuery through the cache test below. Both join chains define the same
                /// aliases, so the column formats set in the constructor work with either chain.
                /// </summary>
                private void UpdateData()
                {
                    string baseQuery = this._BaseQuery;
                    string extrTable = "";

                    switch (this._TypeModeleSelect)
                    {
                        case TypeModeles.Article:
                            // Article chain: rows start from article and reach lots through
                            // lotcomposant on the article's critmod, while critmod c comes from
                            // the article itself.
                            StringBuilder articleJoins = new StringBuilder();
                            articleJoins.Append("article AS a ");
                            articleJoins.Append("LEFT JOIN lotcomposant AS lc ON(lc.no_critmod = a.no_critmod) ");
                            articleJoins.Append("LEFT JOIN lot AS l ON(l.no_lot = lc.no_lot) ");

                            articleJoins.Append("LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) ");
                            articleJoins.Append("LEFT JOIN magasin AS mag ON(mag.no_magasin = a.no_magasin) ");
                            articleJoins.Append("LEFT JOIN monnaies AS mon ON(mon.no_monnaies = mag.no_monnaies) ");
                            articleJoins.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
                            articleJoins.Append("LEFT JOIN niveau1 AS n1 ON(c.no_niveau1 = n1.no_niveau1) ");
                            articleJoins.Append("LEFT JOIN niveau2 AS n2 ON(c.no_niveau2 = n2.no_niveau2) ");
                            articleJoins.Append("LEFT JOIN niveau3 AS n3 ON(c.no_niveau3 = n3.no_niveau3) ");
                            articleJoins.Append("LEFT JOIN niveau4 AS n4 ON(c.no_niveau4 = n4.no_niveau4) ");
                            articleJoins.Append("LEFT JOIN categorie1 AS c1 ON(m.no_categorie1 = c1.no_categorie1) ");
                            articleJoins.Append("LEFT JOIN categorie2 AS c2 ON(m.no_categorie2 = c2.no_categorie2) ");
                            articleJoins.Append("LEFT JOIN categorie3 AS c3 ON(m.no_categorie3 = c3.no_categorie3) ");
                            articleJoins.Append("LEFT JOIN categorie4 AS c4 ON(m.no_categorie4 = c4.no_categorie4) ");
                            articleJoins.Append("LEFT JOIN marque AS ma ON(m.no_marque= ma.no_marque) ");
                            articleJoins.Append("LEFT JOIN sous_famille AS sf ON(m.no_sous_famille = sf.no_sous_famille) ");
                            articleJoins.Append("LEFT JOIN saison AS sa ON(c.no_saison = sa.no_saison) ");
                            articleJoins.Append("LEFT JOIN collection AS col ON(c.no_collection = col.no_collection) ");
                            extrTable = articleJoins.ToString();
                            break;

                        default:
                            // Lot chain: rows start from lotcomposant, and article prices are
                            // reached through the lot's sizes and their price rows.
                            StringBuilder lotJoins = new StringBuilder();
                            lotJoins.Append("lotcomposant AS lc ");
                            // USING(no_lot) joins on lc.no_lot, and the lotprix join that follows
                            // uses no_lottaille from this table, so these two lines must stay in
                            // this order.
                            lotJoins.Append("LEFT JOIN lottaille ltt USING(no_lot) ");
                            lotJoins.Append("LEFT JOIN lot AS l ON(l.no_lot = lc.no_lot) ");
                            lotJoins.Append("LEFT JOIN lotprix AS lp USING(no_lottaille) ");
                            lotJoins.Append("LEFT JOIN article AS a ON(lp.no_article = a.no_article) ");
                            
                            // Here critmod c comes from the lot, not from the article, so the
                            // model and classification columns describe the lot.
                            lotJoins.Append("LEFT JOIN critmod AS c ON(l.no_critmod = c.no_critmod) ");
                            lotJoins.Append("LEFT JOIN magasin AS mag ON(mag.no_magasin = a.no_magasin) ");
                            lotJoins.Append("LEFT JOIN monnaies AS mon ON(mon.no_monnaies = mag.no_monnaies) ");
                            lotJoins.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
                            lotJoins.Append("LEFT JOIN niveau1 AS n1 ON(c.no_niveau1 = n1.no_niveau1) ");
                            lotJoins.Append("LEFT JOIN niveau2 AS n2 ON(c.no_niveau2 = n2.no_niveau2) ");
                            lotJoins.Append("LEFT JOIN niveau3 AS n3 ON(c.no_niveau3 = n3.no_niveau3) ");
                            lotJoins.Append("LEFT JOIN niveau4 AS n4 ON(c.no_niveau4 = n4.no_niveau4) ");
                            lotJoins.Append("LEFT JOIN categorie1 AS c1 ON(m.no_categorie1 = c1.no_categorie1) ");
                            lotJoins.Append("LEFT JOIN categorie2 AS c2 ON(m.no_categorie2 = c2.no_categorie2) ");
                            lotJoins.Append("LEFT JOIN categorie3 AS c3 ON(m.no_categorie3 = c3.no_categorie3) ");
                            lotJoins.Append("LEFT JOIN categorie4 AS c4 ON(m.no_categorie4 = c4.no_categorie4) ");
                            lotJoins.Append("LEFT JOIN marque AS ma ON(m.no_marque= ma.no_marque) ");
                            lotJoins.Append("LEFT JOIN sous_famille AS sf ON(m.no_sous_famille = sf.no_sous_famille) ");
                            lotJoins.Append("LEFT JOIN saison AS sa ON(c.no_saison = sa.no_saison) ");
                            lotJoins.Append("LEFT JOIN collection AS col ON(c.no_collection = col.no_collection) ");
                            extrTable = lotJoins.ToString();
                            break;
                    }
                    // Rebuilds only when the filter or the join text differs from the last run, so
                    // showing the tab again or repeating the same selection does not requery. An
                    // empty filter never triggers a rebuild, even when the join text differs.
                    if ((baseQuery != "") && ((this._CacheRef != baseQuery) || ((extrTable != "") && (this._CacheRefTable != extrTable))))
                    {
                        // The cache fields are updated before GeneListe, so a repeat call with the
                        // same filter and joins skips the query even if GeneListe throws.
                        this.browse2.SqlAddWhere = baseQuery;
                        this.browse2.SqlAddTable = extrTable;
                        this._CacheRef = baseQuery;
                        this._CacheRefTable = extrTable;
                        this.browse2.GeneListe();
                    }
                }               

                #region SHOW INTERFACE ENCRAGÉ / FLOTTANT

                /// <summary>
                /// Floating the tab shows the model header, because the host's own header is then
                /// no longer next to it.
                /// </summary>
                void CodeArticle_EventFlottant(object sender, EventArgs e)
                {
                    this.vPanel1.Visible = true;
                }

                /// <summary>
                /// Docking hides the model header again.
                /// </summary>
                void CodeArticle_EventEncrage(object sender, EventArgs e)
                {
                    this.vPanel1.Visible = false;
                }

                #endregion

                #region IDisposable

                /// <summary>
                /// Clean up any resources being used.
                /// </summary>
                protected override void Dispose(bool disposing)
                {
                    if (disposing && (components != null))
                    {
                        components.Dispose();
                    }
                    base.Dispose(disposing);
                }

                #endregion

		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Note : la procédure suivante est requise par le Concepteur Windows Form
		/// Elle peut être modifiée en utilisant le Concepteur Windows Form.  
		/// Ne la modifiez pas en utilisant l'éditeur de code.
		/// </summary>
			
                /// <summary>
                /// Required method for Designer support - do not modify
                /// the contents of this method with the code editor.
                /// </summary>
                private void InitializeComponent()
                {
                    this.browse2 = new Browse.Browse();
                    this.b1CodeModele = new Browse.BrowseColumnHeader();
                    this.b1Marque = new Browse.BrowseColumnHeader();
                    this.b1Rfs = new Browse.BrowseColumnHeader();
                    this.b1Cat1 = new Browse.BrowseColumnHeader();
                    this.b1Cat2 = new Browse.BrowseColumnHeader();
                    this.b1Cat3 = new Browse.BrowseColumnHeader();
                    this.b1Cat4 = new Browse.BrowseColumnHeader();
                    this.b1Saison = new Browse.BrowseColumnHeader();
                    this.b1Collection = new Browse.BrowseColumnHeader();
                    this.b1LibelleModele = new Browse.BrowseColumnHeader();
                    this.b1LibelleCritere = new Browse.BrowseColumnHeader();
                    this.bPa = new Browse.BrowseColumnHeader();
                    this.bPva = new Browse.BrowseColumnHeader();
                    this.bQteLot = new Browse.BrowseColumnHeader();
                    this.bStyle1 = new Listes.BStyle();
                    this.bStyle2 = new Listes.BStyle();
                    this.vPanel1 = new VegaControl.VPanel();
                    this.vPanel2 = new VegaControl.VPanel();
                    this.bCodeRef = new Browse.BrowseColumnHeader();
                    this.vPanel2.SuspendLayout();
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
            this.b1CodeModele,
            this.b1Marque,
            this.b1Rfs,
            this.b1Cat1,
            this.b1Cat2,
            this.b1Cat3,
            this.b1Cat4,
            this.b1Saison,
            this.b1Collection,
            this.b1LibelleModele,
            this.b1LibelleCritere,
            this.bPa,
            this.bPva,
            this.bQteLot,
            this.bCodeRef});
                    this.browse2.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
                    this.browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
                    this.browse2.GuidBrowse = "{FC2B8FA1-42AF-4C0D-A1CA-2C196051CFED}";
                    this.browse2.LinkedTabForms = null;
                    this.browse2.Location = new System.Drawing.Point(0, 0);
                    this.browse2.Metro = false;
                    this.browse2.Name = "browse2";
                    this.browse2.SelectNiveauTree = 0;
                    this.browse2.Size = new System.Drawing.Size(905, 194);
                    this.browse2.SQLLien = "";
                    this.browse2.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle1,
            this.bStyle2});
                    this.browse2.SupportLocalization = false;
                    this.browse2.TabIndex = 1;
                    this.browse2.TailleHeader = 20;
                    this.browse2.Tailleligne = 18;
                    this.browse2.TailleSupHeader = 20;
                    this.browse2.Text = "browse2";
                    this.vToolTip.SetToolTip(this.browse2, "");
                    this.browse2.TreeColumn = null;
                    this.browse2.TypeFormSaisie = "";
                    // 
                    // b1CodeModele
                    // 
                    this.b1CodeModele.AutoGt = true;
                    this.b1CodeModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1CodeModele.ColForeColor = System.Drawing.Color.Black;
                    this.b1CodeModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1CodeModele.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.b1CodeModele.IconPackImg = null;
                    this.b1CodeModele.ImageIndex = 0;
                    this.b1CodeModele.ListView = this.browse2;
                    this.b1CodeModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.b1CodeModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1CodeModele.Width = 90;
                    // 
                    // b1Marque
                    // 
                    this.b1Marque.AutoGt = true;
                    this.b1Marque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Marque.ColForeColor = System.Drawing.Color.Black;
                    this.b1Marque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Marque.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.b1Marque.IconPackImg = null;
                    this.b1Marque.ListView = this.browse2;
                    this.b1Marque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.b1Marque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Marque.Width = 90;
                    // 
                    // b1Rfs
                    // 
                    this.b1Rfs.AutoGt = true;
                    this.b1Rfs.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Rfs.ColForeColor = System.Drawing.Color.Black;
                    this.b1Rfs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Rfs.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.b1Rfs.IconPackImg = null;
                    this.b1Rfs.ListView = this.browse2;
                    this.b1Rfs.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.b1Rfs.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Rfs.Width = 90;
                    // 
                    // b1Cat1
                    // 
                    this.b1Cat1.AutoGt = true;
                    this.b1Cat1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat1.ColForeColor = System.Drawing.Color.Black;
                    this.b1Cat1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat1.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.b1Cat1.IconPackImg = null;
                    this.b1Cat1.ListView = this.browse2;
                    this.b1Cat1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.b1Cat1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat1.Width = 90;
                    // 
                    // b1Cat2
                    // 
                    this.b1Cat2.AutoGt = true;
                    this.b1Cat2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat2.ColForeColor = System.Drawing.Color.Black;
                    this.b1Cat2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat2.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.b1Cat2.IconPackImg = null;
                    this.b1Cat2.ListView = this.browse2;
                    this.b1Cat2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.b1Cat2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat2.Width = 90;
                    // 
                    // b1Cat3
                    // 
                    this.b1Cat3.AutoGt = true;
                    this.b1Cat3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat3.ColForeColor = System.Drawing.Color.Black;
                    this.b1Cat3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat3.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.b1Cat3.IconPackImg = null;
                    this.b1Cat3.ListView = this.browse2;
                    this.b1Cat3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.b1Cat3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat3.Width = 90;
                    // 
                    // b1Cat4
                    // 
                    this.b1Cat4.AutoGt = true;
                    this.b1Cat4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat4.ColForeColor = System.Drawing.Color.Black;
                    this.b1Cat4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat4.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.b1Cat4.IconPackImg = null;
                    this.b1Cat4.ListView = this.browse2;
                    this.b1Cat4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.b1Cat4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Cat4.Width = 90;
                    // 
                    // b1Saison
                    // 
                    this.b1Saison.AutoGt = true;
                    this.b1Saison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Saison.ColForeColor = System.Drawing.Color.Black;
                    this.b1Saison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Saison.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.b1Saison.IconPackImg = null;
                    this.b1Saison.ListView = this.browse2;
                    this.b1Saison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.b1Saison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Saison.Width = 90;
                    // 
                    // b1Collection
                    // 
                    this.b1Collection.AutoGt = true;
                    this.b1Collection.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Collection.ColForeColor = System.Drawing.Color.Black;
                    this.b1Collection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Collection.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.b1Collection.IconPackImg = null;
                    this.b1Collection.ListView = this.browse2;
                    this.b1Collection.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.b1Collection.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1Collection.Width = 90;
                    // 
                    // b1LibelleModele
                    // 
                    this.b1LibelleModele.AutoGt = true;
                    this.b1LibelleModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1LibelleModele.ColForeColor = System.Drawing.Color.Black;
                    this.b1LibelleModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1LibelleModele.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.b1LibelleModele.IconPackImg = null;
                    this.b1LibelleModele.ListView = this.browse2;
                    this.b1LibelleModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.b1LibelleModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1LibelleModele.Width = 90;
                    // 
                    // b1LibelleCritere
                    // 
                    this.b1LibelleCritere.AutoGt = true;
                    this.b1LibelleCritere.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1LibelleCritere.ColForeColor = System.Drawing.Color.Black;
                    this.b1LibelleCritere.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1LibelleCritere.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.b1LibelleCritere.IconPackImg = null;
                    this.b1LibelleCritere.ListView = this.browse2;
                    this.b1LibelleCritere.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.b1LibelleCritere.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.b1LibelleCritere.Width = 90;
                    // 
                    // bPa
                    // 
                    this.bPa.AutoGt = true;
                    this.bPa.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
                    this.bPa.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bPa.ColForeColor = System.Drawing.Color.Black;
                    this.bPa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bPa.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.bPa.FormatChamp = RepCommon.ColumnCasing.Prix;
                    this.bPa.IconPackImg = null;
                    this.bPa.ListView = this.browse2;
                    this.bPa.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.bPa.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bPa.Text = "Prix d\'achats";
                    this.bPa.Width = 60;
                    // 
                    // bPva
                    // 
                    this.bPva.AutoGt = true;
                    this.bPva.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
                    this.bPva.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bPva.ColForeColor = System.Drawing.Color.Black;
                    this.bPva.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bPva.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.bPva.FormatChamp = RepCommon.ColumnCasing.Prix;
                    this.bPva.IconPackImg = null;
                    this.bPva.ListView = this.browse2;
                    this.bPva.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.bPva.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bPva.Text = "Prix de ventes";
                    this.bPva.Width = 60;
                    // 
                    // bQteLot
                    // 
                    this.bQteLot.AutoGt = true;
                    this.bQteLot.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
                    this.bQteLot.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bQteLot.ColForeColor = System.Drawing.Color.Black;
                    this.bQteLot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bQteLot.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.bQteLot.FormatChamp = RepCommon.ColumnCasing.Qte;
                    this.bQteLot.IconPackImg = null;
                    this.bQteLot.ListView = this.browse2;
                    this.bQteLot.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.bQteLot.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bQteLot.Text = "Quantité dans les lots";
                    this.bQteLot.Width = 60;
                    // 
                    // bStyle1
                    // 
                    this.bStyle1.BackColor = System.Drawing.Color.White;
                    this.bStyle1.CadreColor = System.Drawing.Color.Black;
                    this.bStyle1.EcritureStyleDefaut = false;
                    this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bStyle1.ForeColor = System.Drawing.Color.Brown;
                    this.bStyle1.IconPackImg = null;
                    this.bStyle1.IconSize = 32;
                    this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
                    this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
                    // 
                    // bStyle2
                    // 
                    this.bStyle2.BackColor = System.Drawing.Color.White;
                    this.bStyle2.CadreColor = System.Drawing.Color.Black;
                    this.bStyle2.EcritureStyleDefaut = false;
                    this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bStyle2.ForeColor = System.Drawing.Color.Coral;
                    this.bStyle2.IconPackImg = null;
                    this.bStyle2.IconSize = 32;
                    this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
                    this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
                    // 
                    // vPanel1
                    // 
                    this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
                    this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
                    this.vPanel1.Location = new System.Drawing.Point(0, 0);
                    this.vPanel1.Name = "vPanel1";
                    this.vPanel1.Size = new System.Drawing.Size(905, 35);
                    this.vPanel1.TabIndex = 4;
                    this.vToolTip.SetToolTip(this.vPanel1, "");
                    // 
                    // vPanel2
                    // 
                    this.vPanel2.BackColor = System.Drawing.SystemColors.Control;
                    this.vPanel2.Controls.Add(this.browse2);
                    this.vPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.vPanel2.Location = new System.Drawing.Point(0, 35);
                    this.vPanel2.Name = "vPanel2";
                    this.vPanel2.Size = new System.Drawing.Size(905, 194);
                    this.vPanel2.TabIndex = 5;
                    this.vToolTip.SetToolTip(this.vPanel2, "");
                    // 
                    // bCodeRef
                    // 
                    this.bCodeRef.AutoGt = true;
                    this.bCodeRef.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bCodeRef.ColForeColor = System.Drawing.Color.Black;
                    this.bCodeRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    this.bCodeRef.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.bCodeRef.IconPackImg = null;
                    this.bCodeRef.ListView = this.browse2;
                    this.bCodeRef.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
                    this.bCodeRef.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    // 
                    // Lots
                    // 
                    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
                    this.AutoScroll = true;
                    this.BackColor = System.Drawing.SystemColors.Control;
                    this.Controls.Add(this.vPanel2);
                    this.Controls.Add(this.vPanel1);
                    this.FormHeight = 300;
                    this.FormMinimumSize = new System.Drawing.Size(750, 300);
                    this.FormSize = new System.Drawing.Size(750, 300);
                    this.FormWidth = 750;
                    this.Name = "Lots";
                    this.NomDeSauveGarde = "";
                    this.Size = new System.Drawing.Size(905, 229);
                    this.Titre = "Lots";
                    this.vToolTip.SetToolTip(this, "");
                    this.EvLoadConteneur += new System.EventHandler(this.CodeArticle_Load);
                    this.EventEncrage += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.CodeArticle_EventEncrage);
                    this.EventFlottant += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.CodeArticle_EventFlottant);
                    this.vPanel2.ResumeLayout(false);
                    this.ResumeLayout(false);

                }

                /// <summary>
                /// Public, so code outside the class can reach the grid and its SQL properties.
                /// </summary>
                public Browse.Browse browse2;
                /// <summary>
                /// Holds infoModele1 at the top of the tab; visible only while the tab floats.
                /// </summary>
                private VegaControl.VPanel vPanel1;
                /// <summary>
                /// Fills the remaining area and hosts browse2.
                /// </summary>
                private VegaControl.VPanel vPanel2;
                private Browse.BrowseColumnHeader b1CodeModele;
                private Browse.BrowseColumnHeader b1Marque;
                private Browse.BrowseColumnHeader b1Rfs;
                private Browse.BrowseColumnHeader b1Cat1;
                private Browse.BrowseColumnHeader b1Cat2;
                private Browse.BrowseColumnHeader b1Cat3;
                private Browse.BrowseColumnHeader b1Cat4;
                private Browse.BrowseColumnHeader b1Saison;
                private Browse.BrowseColumnHeader b1Collection;
                private Browse.BrowseColumnHeader b1LibelleModele;
                private Browse.BrowseColumnHeader b1LibelleCritere;
                /// <summary>
                /// Its ChampSQL is set in the constructor and in the event handler, and
                /// CodeArticle_Load hides it when the user lacks the required right.
                /// </summary>
                private Browse.BrowseColumnHeader bPa;
                private Browse.BrowseColumnHeader bPva;
                private Browse.BrowseColumnHeader bQteLot;
                private Browse.BrowseColumnHeader bCodeRef;

		#endregion

                

    }
}
