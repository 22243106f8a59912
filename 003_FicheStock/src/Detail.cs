/*
 * Builds a per-size stock analysis for the selected models and a summary row of average prices,
 * shown in a dockable tab. `ContextControlChanged` reads the host `TabFicheStock`, builds the SQL
 * columns and filter for the chosen tracking mode and store, then calls `UpdateData`, which
 * regenerates `browse2` only when the filter text changes. While `browse2` reads rows,
 * `FormatDetail` builds the labelled movement rows, adds each reader row's quantities into its
 * size column, and sums prices per currency in `_DicPrix`. `browse2_ApresConstructionListe` then
 * fills the Total column and the sales ratios, and turns `_DicPrix` into one price row per
 * currency in `Browse1`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VegaControl;
using Stocks = GestionStock;
using Browse;
using Listes;
using System.Data;
using System.Windows.Forms;
using utilitaires;
using RepCommon;
using LienSGBDM;
using LoadResources;
using AvTextBox;
using RepMetier;
using Factures;
using TemplateObjet;

namespace FicheStock
{
using AvForm = AvForm.FormFlottante;
using Parametre = Parametre.Parametre;
	/// <summary>
	/// Tab form with three stacked panels: model info (shown only when floating), the one-row price
	/// grid `Browse1`, and the per-size grid `browse2` with the purchase-currency selector.
	/// </summary>
	internal class Detail : AvForm.TabForm
	{
		/// <summary>
		/// Set once `ContextControlChanged` has loaded data while visible; after that, a currency
		/// change in `monnaiesAchat1_EvChangement` reloads `browse2` immediately.
		/// </summary>
		private bool _PreLec;
		
		Browse.Browse browse2;
		Browse.BrowseColumnHeader browseColumnHeader1;
		Browse.BrowseColumnHeader browseColumnHeader2;
		Listes.BStyle bStyle1;
		Listes.BStyle bStyle2;
		Listes.BStyle bStyle3;
		Browse.Browse Browse1;
		Browse.BrowseColumnHeader bPa;
		Browse.BrowseColumnHeader bPamp;
		Browse.BrowseColumnHeader bPva;
		Browse.BrowseColumnHeader bPaStock;
		Browse.BrowseColumnHeader bDate2;
		Listes.BStyle bStyle4;
		Listes.BStyle bStyle5;
		public IModele infoModele1;
		Browse.BrowseColumnHeader bDate1;
		VegaControl.VPanel vPanel1;
		VegaControl.VPanel vPanel2;
		VegaControl.VPanel vPanel3;
		Browse.BrowseColumnHeader bPa_HC;
		MonnaiesAchat monnaiesAchat1;
		Browse.BrowseColumnHeader bPre_Pa2;
		Browse.BrowseColumnHeader bPa2;
		Browse.BrowseColumnHeader bPamp2;
		Browse.BrowseColumnHeader bPvaht;
		
		/// <summary>
		/// Last WHERE text given to `browse2`; `UpdateData` skips regeneration while the new query
		/// equals it, and clearing it forces a reload.
		/// </summary>
		string _CacheRef="";
		/// <summary>
		/// `no_critmod` IN-list filter built from the host's selected models; while it is empty,
		/// `UpdateData` does nothing.
		/// </summary>
		string _BaseQuery ="";
		
		/// <summary>
		/// Price sums keyed by the store currency symbol read from each row; filled by
		/// `FormatDetail` and read by `browse2_ApresConstructionListe`, both under a lock on this
		/// dictionary.
		/// </summary>
		Dictionary<string, DonneePrix> _DicPrix = new Dictionary<string, DonneePrix>();  
		/// <summary>
		/// First and last delivery dates; each reader row overwrites them, so the values of the
		/// last row read are the ones shown.
		/// </summary>
		DateTime _Date1 = DateTime.MinValue;
		DateTime _Date2 = DateTime.MinValue;
		/// <summary>
		/// Store code used in the filters when `_AllMag` is false. Empty until the first
		/// `ContextControlChanged`, which uses that to subscribe its handlers only once.
		/// </summary>
		string _No_Magasin = "";
		public Detail()
		{
			
			// Cet appel est requis par le concepteur Windows Form.
			InitializeComponent();
			
			// `FormatDetail` is the per-row callback that lays out the analysis rows while
			// `browse2` reads its query.
			browse2.procGT = FormatDetail;
			infoModele1 = new IModele();
			
			vPanel1.Visible = false;
			vPanel1.Controls.Add(infoModele1);
			// Panel height follows the info control plus a 4-pixel margin.
			vPanel1.Height = infoModele1.Height + 4;
			infoModele1.Dock = DockStyle.Top;
			
			Browse1.BeginUpdate();
			try
			{
    			// The purchase-currency columns start hidden and appear only when `monnaiesAchat1`
    			// is checked.
    			bPa2.NonVisible = true;
    			bPamp2.NonVisible = true;
    			bPre_Pa2.NonVisible = true;
			}
			finally
			{
				Browse1.EndUpdate();
			}

			// Empty-price formatting for the three purchase-currency columns.
			bPamp2.procStyle = ProcedureFormatage.PPrixVide;
			bPa2.procStyle = ProcedureFormatage.PPrixVide;
			bPre_Pa2.procStyle = ProcedureFormatage.PPrixVide;

			// Index `{0}` of `_SQL` is the purchase currency joined from `pamonnaies`; `0` is the
			// value used when no currency is chosen, as in `monnaiesAchat1_EvChangement`.
			browse2.SqlAddTable = string.Format(_SQL, 0);
			// Restores the currency selector saved by `Detail_Close` under the same section and
			// keys, with defaults unchecked and empty.
			monnaiesAchat1.Check = Parametre.CurrentUser.ConfortParams.GetParam("Detail SF", "monnaiesAchat1.Check", false);
			monnaiesAchat1.Choix = Parametre.CurrentUser.ConfortParams.GetParam("Detail SF", "monnaiesAchat1.Choix", "");
			
			// Grouping per model, per size order, and per currency symbol, so the reader yields
			// one row per size and currency.
			browse2.SqlManualGroupBy = "c.no_critmod, qcdeint, c.Premiere_Date_Liv, c.Derniere_Date_Liv, lt.ordre, COALESCE(mo.Symbole, '')";
			AutoFormat.ForceFormat(bPa, FormatHeaderType.PurchasePrice, "");
			AutoFormat.ForceFormat(bPa_HC, FormatHeaderType.PurchasePrice, "");
			AutoFormat.ForceFormat(bPamp, FormatHeaderType.PurchasePrice, "");
			AutoFormat.ForceFormat(bPaStock, FormatHeaderType.PurchasePrice, "");
			AutoFormat.ForceFormat(bPva, FormatHeaderType.SalePriceTable,"a","mo");
			AutoFormat.ForceFormat(bPva, FormatHeaderType.PurchasePrice, "");
			AutoFormat.ForceFormat(bPvaht, FormatHeaderType.SalePriceTable,"a","mo");
			AutoFormat.ForceFormat(bPvaht, FormatHeaderType.PurchasePrice, "");

			// The PV HT column gets a translated title and a tooltip saying the value is not
			// always filled, and it starts hidden.
			bPvaht.Text = LoadPack.Translate("PV HT");
			bPvaht.InfoToolTip = LoadPack.Translate("Cette information n'est pas toujours renseignée ");
			bPvaht.Cacher();
            // The saved-layout name gets the runtime type name appended, which replaces the
            // designer value.
            browse2.NomDeSauveGarde = "browse2"+this.GetType().ToString();
            
			// Gestion des formats
            browseColumnHeader2.procStyle= ProcedureFormatage.PSaisieMetrique;
            browseColumnHeader2.FormatChamp = ColumnCasing.SaisieMetrique;

			// Prepares the analysis colours that `FormatDetail` assigns to each labelled row.
			_CouleurAnalyse.InitList(browse2, 0, Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille + 3);
		}

	    #region Code généré par le Concepteur Windows Form
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer pattern: managed components are disposed only on an explicit dispose, and
			// the base class is always called.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Detail));
            this.browse2 = new Browse.Browse();
            this.browseColumnHeader1 = new Browse.BrowseColumnHeader();
            this.browseColumnHeader2 = new Browse.BrowseColumnHeader();
            this.bStyle1 = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.bStyle3 = new Listes.BStyle();
            this.bStyle4 = new Listes.BStyle();
            this.bStyle5 = new Listes.BStyle();
            this.Browse1 = new Browse.Browse();
            this.bPa_HC = new Browse.BrowseColumnHeader();
            this.bPa = new Browse.BrowseColumnHeader();
            this.bPamp = new Browse.BrowseColumnHeader();
            this.bPva = new Browse.BrowseColumnHeader();
            this.bPaStock = new Browse.BrowseColumnHeader();
            this.bDate1 = new Browse.BrowseColumnHeader();
            this.bDate2 = new Browse.BrowseColumnHeader();
            this.bPre_Pa2 = new Browse.BrowseColumnHeader();
            this.bPa2 = new Browse.BrowseColumnHeader();
            this.bPamp2 = new Browse.BrowseColumnHeader();
            this.vPanel1 = new VegaControl.VPanel();
            this.vPanel2 = new VegaControl.VPanel();
            this.vPanel3 = new VegaControl.VPanel();
            this.monnaiesAchat1 = new MonnaiesAchat();
            this.bPvaht = new Browse.BrowseColumnHeader();
            this.vPanel2.SuspendLayout();
            this.vPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // browse2
            // 
            this.browse2.ActiveGroupeBy = true;
            this.browse2.ActiveLecture = false;
            this.browse2.ActiveSelection = false;
            this.browse2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.browseColumnHeader1,
            this.browseColumnHeader2});
            this.browse2.CreeGT = true;
            this.browse2.FenetrePop = false;
            this.browse2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse2.GuidBrowse = "{7240E644-A0FA-4155-9EF1-F8627B930A5E}";
            this.browse2.LinkedTabForms = null;
            this.browse2.Location = new System.Drawing.Point(0, 3);
            this.browse2.Metro = false;
            this.browse2.Name = "browse2";
            this.browse2.NomDeSauveGarde = "Fs Critère détail";
            this.browse2.SelectNiveauTree = 0;
            this.browse2.Size = new System.Drawing.Size(944, 131);
            this.browse2.SqlAddColSelect = resources.GetString("browse2.SqlAddColSelect");
            this.browse2.SqlADispoGT = "c.t_dispo";
            this.browse2.SqlChampDeReference = "c.no_critmod";
            this.browse2.SqlChampGT = "lt.libelle";
            this.browse2.SqlDispoGT = "dp.dispo, dp.dispopack, dp.date_dispo, dp.date_dispopack, dp.date_mep, dp.vractaille" +
    "";
            this.browse2.SQLLien = "";
            this.browse2.SqlNoGT = "lt.no_grille_taille";
            this.browse2.SqlOrderGT = "lt.ordre";
            this.browse2.SqlTableGT = resources.GetString("browse2.SqlTableGT");
            this.browse2.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle1,
            this.bStyle2,
            this.bStyle3,
            this.bStyle4,
            this.bStyle5});
            this.browse2.SupportLocalization = false;
            this.browse2.TabIndex = 0;
            this.browse2.TailleHeader = 20;
            this.browse2.Tailleligne = 18;
            this.browse2.TailleSupHeader = 20;
            vToolTip.SetToolTip(this.browse2, "");
            this.browse2.TreeColumn = null;
            this.browse2.TypeFormSaisie = "";
            this.browse2.AvantAddColonneTaille += new Listes.PEventAddColonneTaille(this.browse2_AvantAddColonneTaille);
            this.browse2.ApresConstructionListe += new Listes.EventBrowse(this.browse2_ApresConstructionListe);
            // 
            // browseColumnHeader1
            // 
            this.browseColumnHeader1.AutoGt = true;
            this.browseColumnHeader1.AutoTrie = false;
            this.browseColumnHeader1.ChampSQL = "''";
            this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader1.ColorFix = true;
            this.browseColumnHeader1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader1.IconPackImg = null;
            this.browseColumnHeader1.ListView = this.browse2;
            this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeader1.Text = "Taille";
            this.browseColumnHeader1.Width = 88;
            // 
            // browseColumnHeader2
            // 
            this.browseColumnHeader2.AutoGt = true;
            this.browseColumnHeader2.AutoTrie = false;
            this.browseColumnHeader2.ChampSQL = "''";
            this.browseColumnHeader2.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.browseColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.browseColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader2.FormatChamp = RepCommon.ColumnCasing.VandMetriqueGros;
            this.browseColumnHeader2.IconPackImg = null;
            this.browseColumnHeader2.ListView = this.browse2;
            this.browseColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeader2.Text = "Total";
            this.browseColumnHeader2.Width = 50;
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.White;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.ColorStyleDefaut = false;
            this.bStyle2.EcritureStyleDefaut = false;
            this.bStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle3
            // 
            this.bStyle3.BackColor = System.Drawing.Color.White;
            this.bStyle3.CadreColor = System.Drawing.Color.Black;
            this.bStyle3.ColorStyleDefaut = false;
            this.bStyle3.EcritureStyleDefaut = false;
            this.bStyle3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.bStyle3.ForeColor = System.Drawing.Color.MediumVioletRed;
            this.bStyle3.IconPackImg = null;
            this.bStyle3.IconSize = 32;
            this.bStyle3.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle3.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle3.SelectForeColor = System.Drawing.Color.Black;
            this.bStyle3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bStyle4
            // 
            this.bStyle4.BackColor = System.Drawing.Color.White;
            this.bStyle4.CadreColor = System.Drawing.Color.Black;
            this.bStyle4.ColorStyleDefaut = false;
            this.bStyle4.EcritureStyleDefaut = false;
            this.bStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle4.IconPackImg = null;
            this.bStyle4.IconSize = 32;
            this.bStyle4.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle4.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle4.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle5
            // 
            this.bStyle5.BackColor = System.Drawing.Color.White;
            this.bStyle5.CadreColor = System.Drawing.Color.Black;
            this.bStyle5.ColorStyleDefaut = false;
            this.bStyle5.EcritureStyleDefaut = false;
            this.bStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle5.IconPackImg = null;
            this.bStyle5.IconSize = 32;
            this.bStyle5.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle5.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle5.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // Browse1
            // 
            this.Browse1.ActiveLecture = false;
            this.Browse1.ActiveSelection = false;
            this.Browse1.BackColor_ligne1 = System.Drawing.Color.White;
            this.Browse1.BackColor_ligne2 = System.Drawing.Color.White;
            this.Browse1.BClone = null;
            this.Browse1.BCreer = null;
            this.Browse1.BLien = null;
            this.Browse1.BModifier = null;
            this.Browse1.BSelect = null;
            this.Browse1.BSupprimer = null;
            this.Browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.Browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.Browse1.ColorGrille = System.Drawing.Color.LightGray;
            this.Browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.Browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.Browse1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.Browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.Browse1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bPa_HC,
            this.bPa,
            this.bPamp,
            this.bPva,
            this.bPvaht,
            this.bPaStock,
            this.bDate1,
            this.bDate2,
            this.bPre_Pa2,
            this.bPa2,
            this.bPamp2});
            this.Browse1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Browse1.FenetrePop = false;
            this.Browse1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.Browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.Browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.Browse1.GuidBrowse = "{D088068E-7204-421F-A56F-D00B50078079}";
            this.Browse1.LigneColorFix = true;
            this.Browse1.LinkedTabForms = null;
            this.Browse1.Location = new System.Drawing.Point(0, 0);
            this.Browse1.Metro = false;
            this.Browse1.Name = "Browse1";
            this.Browse1.NomDeSauveGarde = "Fs Critère total";
            this.Browse1.SelectNiveauTree = 0;
            this.Browse1.Size = new System.Drawing.Size(944, 51);
            this.Browse1.SQLLien = "";
            this.Browse1.SupportLocalization = false;
            this.Browse1.TabIndex = 0;
            this.Browse1.TabStop = false;
            this.Browse1.TailleHeader = 20;
            this.Browse1.Tailleligne = 18;
            this.Browse1.TailleSupHeader = 20;
            this.Browse1.Text = "Browse1";
            vToolTip.SetToolTip(this.Browse1, "");
            this.Browse1.TreeColumn = null;
            this.Browse1.TypeFormSaisie = "";
            this.Browse1.ApresRestaureColonnes += new System.EventHandler(this.browse1_ApresRestaureColonnes);
            this.Browse1.ChangeVisibleHScrollbar += new System.EventHandler(this.browse1_ChangeVisibleHScrollbar);
            // 
            // bPa_HC
            // 
            this.bPa_HC.AutoGt = true;
            this.bPa_HC.AutoTrie = false;
            this.bPa_HC.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPa_HC.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPa_HC.ColForeColor = System.Drawing.Color.Black;
            this.bPa_HC.Font = new System.Drawing.Font("Arial", 8.25F);
            this.bPa_HC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPa_HC.FormatChamp = RepCommon.ColumnCasing.ValeurMetrique;
            this.bPa_HC.IconPackImg = null;
            this.bPa_HC.InfoToolTip = "Prix catalogue fournisseur";
            this.bPa_HC.ListView = this.Browse1;
            this.bPa_HC.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPa_HC.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPa_HC.Text = "P.C.F.H.T.";
            this.bPa_HC.Width = 90;
            // 
            // bPa
            // 
            this.bPa.AutoGt = true;
            this.bPa.AutoTrie = false;
            this.bPa.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPa.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPa.ColForeColor = System.Drawing.Color.Black;
            this.bPa.Font = new System.Drawing.Font("Arial", 8.25F);
            this.bPa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPa.FormatChamp = RepCommon.ColumnCasing.ValeurMetrique;
            this.bPa.IconPackImg = null;
            this.bPa.InfoToolTip = "Prix d\'achat avec coefficient";
            this.bPa.ListView = this.Browse1;
            this.bPa.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPa.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPa.Text = "P.A.H.T.";
            this.bPa.Width = 115;
            // 
            // bPamp
            // 
            this.bPamp.AutoGt = true;
            this.bPamp.AutoTrie = false;
            this.bPamp.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPamp.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPamp.ColForeColor = System.Drawing.Color.Black;
            this.bPamp.Font = new System.Drawing.Font("Arial", 8.25F);
            this.bPamp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPamp.FormatChamp = RepCommon.ColumnCasing.ValeurMetrique;
            this.bPamp.IconPackImg = null;
            this.bPamp.InfoToolTip = "Prix d\'achat moyen pondéré H.T. Calcul sur le prix de revient";
            this.bPamp.ListView = this.Browse1;
            this.bPamp.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPamp.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPamp.Text = "P.A.M.P.";
            this.bPamp.Width = 91;
            // 
            // bPva
            // 
            this.bPva.AutoGt = true;
            this.bPva.AutoTrie = false;
            this.bPva.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPva.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPva.ColForeColor = System.Drawing.Color.Black;
            this.bPva.Font = new System.Drawing.Font("Arial", 8.25F);
            this.bPva.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPva.FormatChamp = RepCommon.ColumnCasing.ValeurMetrique;
            this.bPva.IconPackImg = null;
            this.bPva.InfoToolTip = "Prix de vente unitaire moyen T.T.C.";
            this.bPva.ListView = this.Browse1;
            this.bPva.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPva.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPva.Text = "PV TTC";
            this.bPva.Width = 105;
            // 
            // bPaStock
            // 
            this.bPaStock.AutoGt = true;
            this.bPaStock.AutoTrie = false;
            this.bPaStock.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPaStock.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPaStock.ColForeColor = System.Drawing.Color.Black;
            this.bPaStock.Font = new System.Drawing.Font("Arial", 8.25F);
            this.bPaStock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPaStock.FormatChamp = RepCommon.ColumnCasing.ValeurMetrique;
            this.bPaStock.IconPackImg = null;
            this.bPaStock.InfoToolTip = "Prix d\'achat du stock H.T.";
            this.bPaStock.ListView = this.Browse1;
            this.bPaStock.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPaStock.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPaStock.Text = "P.A. du Stock";
            this.bPaStock.Width = 119;
            // 
            // bDate1
            // 
            this.bDate1.AutoGt = true;
            this.bDate1.AutoTrie = false;
            this.bDate1.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bDate1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDate1.ColForeColor = System.Drawing.Color.Black;
            this.bDate1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.bDate1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDate1.FormatChamp = RepCommon.ColumnCasing.DateDDMMYYYY;
            this.bDate1.IconPackImg = null;
            this.bDate1.ListView = this.Browse1;
            this.bDate1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDate1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDate1.Text = "Première date de réception";
            this.bDate1.Width = 101;
            // 
            // bDate2
            // 
            this.bDate2.AutoGt = true;
            this.bDate2.AutoTrie = false;
            this.bDate2.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bDate2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDate2.ColForeColor = System.Drawing.Color.Black;
            this.bDate2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.bDate2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDate2.FormatChamp = RepCommon.ColumnCasing.DateDDMMYYYY;
            this.bDate2.IconPackImg = null;
            this.bDate2.ListView = this.Browse1;
            this.bDate2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDate2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDate2.Text = "Dernière date de réception";
            this.bDate2.VideSiDouble = true;
            this.bDate2.Width = 101;
            // 
            // bPre_Pa2
            // 
            this.bPre_Pa2.AutoGt = true;
            this.bPre_Pa2.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPre_Pa2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPre_Pa2.ColForeColor = System.Drawing.Color.Black;
            this.bPre_Pa2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.bPre_Pa2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPre_Pa2.FormatChamp = RepCommon.ColumnCasing.ValeurMetriqueGros;
            this.bPre_Pa2.IconPackImg = null;
            this.bPre_Pa2.InfoToolTip = "Premier prix d\'achat en monnaie d\'achat";
            this.bPre_Pa2.ListView = this.Browse1;
            this.bPre_Pa2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPre_Pa2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPre_Pa2.Text = "Premier prix d\'achat";
            this.bPre_Pa2.VideSiDouble = true;
            this.bPre_Pa2.Width = 90;
            // 
            // bPa2
            // 
            this.bPa2.AutoGt = true;
            this.bPa2.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPa2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPa2.ColForeColor = System.Drawing.Color.Black;
            this.bPa2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.bPa2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPa2.FormatChamp = RepCommon.ColumnCasing.ValeurMetriqueGros;
            this.bPa2.IconPackImg = null;
            this.bPa2.InfoToolTip = "Prix d\'achat en cours en monnaie d\'achat";
            this.bPa2.ListView = this.Browse1;
            this.bPa2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPa2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPa2.Text = "Prix d\'achat en cours";
            this.bPa2.Width = 90;
            // 
            // bPamp2
            // 
            this.bPamp2.AutoGt = true;
            this.bPamp2.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPamp2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPamp2.ColForeColor = System.Drawing.Color.Black;
            this.bPamp2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.bPamp2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPamp2.FormatChamp = RepCommon.ColumnCasing.ValeurMetriqueGros;
            this.bPamp2.IconPackImg = null;
            this.bPamp2.InfoToolTip = "Prix d\'achat moyen pondéré H.T. Calcul sur le prix d\'achat hors coefficient de la m" +
    "onnaie d\'achat";
            this.bPamp2.ListView = this.Browse1;
            this.bPamp2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPamp2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPamp2.Text = "PA.Moy";
            this.bPamp2.Width = 90;
            // 
            // vPanel1
            // 
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(944, 37);
            this.vPanel1.TabIndex = 7;
            vToolTip.SetToolTip(this.vPanel1, "");
            this.vPanel1.Visible = false;
            // 
            // vPanel2
            // 
            this.vPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel2.Controls.Add(this.Browse1);
            this.vPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel2.Location = new System.Drawing.Point(0, 37);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new System.Drawing.Size(944, 51);
            this.vPanel2.TabIndex = 8;
            vToolTip.SetToolTip(this.vPanel2, "");
            // 
            // vPanel3
            // 
            this.vPanel3.AutoScroll = true;
            this.vPanel3.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel3.Controls.Add(this.monnaiesAchat1);
            this.vPanel3.Controls.Add(this.browse2);
            this.vPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanel3.Location = new System.Drawing.Point(0, 88);
            this.vPanel3.Name = "vPanel3";
            this.vPanel3.Size = new System.Drawing.Size(944, 163);
            this.vPanel3.TabIndex = 9;
            vToolTip.SetToolTip(this.vPanel3, "");
            // 
            // monnaiesAchat1
            // 
            this.monnaiesAchat1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.monnaiesAchat1.BackColor = System.Drawing.SystemColors.Control;
            this.monnaiesAchat1.Check = false;
            this.monnaiesAchat1.Choix = "";
            this.monnaiesAchat1.Location = new System.Drawing.Point(0, 142);
            this.monnaiesAchat1.Name = "monnaiesAchat1";
            this.monnaiesAchat1.Size = new System.Drawing.Size(305, 21);
            this.monnaiesAchat1.TabIndex = 3;
            vToolTip.SetToolTip(this.monnaiesAchat1, "");
            this.monnaiesAchat1.EvChangement += new System.EventHandler(this.monnaiesAchat1_EvChangement);
            // 
            // bPvaht
            // 
            this.bPvaht.AutoGt = true;
            this.bPvaht.AutoTrie = false;
            this.bPvaht.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPvaht.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPvaht.ColForeColor = System.Drawing.Color.Black;
            this.bPvaht.Font = new System.Drawing.Font("Arial", 8.25F);
            this.bPvaht.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPvaht.FormatChamp = RepCommon.ColumnCasing.ValeurMetrique;
            this.bPvaht.IconPackImg = null;
            this.bPvaht.InfoToolTip = "Prix de vente unitaire moyen HT";
            this.bPvaht.ListView = this.Browse1;
            this.bPvaht.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPvaht.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPvaht.Text = "PV HT";
            this.bPvaht.Width = 105;
            // 
            // Detail
            // 
            this.Controls.Add(this.vPanel3);
            this.Controls.Add(this.vPanel2);
            this.Controls.Add(this.vPanel1);
            this.FormHeight = 300;
            this.FormMinimumSize = new System.Drawing.Size(554, 300);
            this.FormSize = new System.Drawing.Size(554, 300);
            this.FormWidth = 554;
            this.Name = "Detail";
            this.NomDeSauveGarde = "";
            this.Size = new System.Drawing.Size(944, 251);
            this.Titre = "Détail";
            vToolTip.SetToolTip(this, "");
            this.Close += Detail_Close;
            this.EventEncrage += new AvForm.TabForm.EventMoveEncrage(this.Detail_EventEncrage);
            this.EventFlottant += new AvForm.TabForm.EventMoveEncrage(this.Detail_EventFlottant);
            this.vPanel2.ResumeLayout(false);
            this.vPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		#endregion
        
        /// <summary>
        /// Called for each reader row of `browse2`. On the first row it adds `tailleTab` rows,
        /// labels and colours them in a fixed order, and reads the unit and size factors. For every
        /// row it adds the row's prices into `_DicPrix` for its currency. It adds each quantity
        /// into the size column given by `ordre`. Row positions must match the order that
        /// `browse2_ApresConstructionListe` reads them in.
        /// </summary>
        void FormatDetail(System.Data.IDataReader Reader, int l, Browse.BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item)
		{
            // With a licence for at most one store, the internal order, transfer and transit rows
            // are left out: 10 rows instead of 16.
            bool magasinUnique = SGBDM.Replicateur.CurrentLicence.Magasins <= 1;
		    int tailleTab = magasinUnique ? 10 : 16;
            lock (_DicPrix)
			{
				// A count of 1 means this is the first reader row, so the fixed row layout is
				// built once per list generation.
				if (items.Count == 1)
				{
					for(int i = 0;i < tailleTab; i++)
					{
						BListViewItem tab = new BListViewItem();
						// Each new row gets as many cells as the first row, and copies the value
						// held at index `browse2.Columns.Count` of the first row.
						tab.data = new BListViewModule[(items[0].data.Length)];
						tab.data[browse2.Columns.Count].Donnee = items[0].data[browse2.Columns.Count].Donnee;
						items.Add(tab);
					}
					
					// `To` walks the rows in display order; the label sequence here sets the row
					// positions used later by both `pos` and `posi`.
					int To = 0;
					
					_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecStockDebut);
					items[To++].data[0].Text = LoadPack.Translate("Stock début");
					
					_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecCommandesFournisseurs);
					items[To++].data[0].Text = LoadPack.Translate("Commandes fournisseur");
					if (!magasinUnique)
					{
						_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecCommandesInternes_Rec);
						items[To++].data[0].Text = LoadPack.Translate("Commandes internes +");
						_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecCommandesInternes_Exp);
						items[To++].data[0].Text = LoadPack.Translate("Commandes internes -");
					}
					
					_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecReceptions);
					items[To++].data[0].Text = LoadPack.Translate("Réceptions");
					if (!magasinUnique)
					{
						_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecTransfertReception);
						items[To++].data[0].Text = LoadPack.Translate("Transferts +");
						_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecTransfertExpedition);
						items[To++].data[0].Text = LoadPack.Translate("Transferts -");

						_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecTransitReption);
						items[To++].data[0].Text = LoadPack.Translate("Transit +");
						_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecTransitExpedition);
						items[To++].data[0].Text = LoadPack.Translate("Transit -");
					}
					
					_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecVentes);
					items[To++].data[0].Text = LoadPack.Translate("Ventes");
					_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecVenteRemise);
					items[To++].data[0].Text = LoadPack.Translate("Ventes au rabais");
					
					_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecStocks);
					items[To++].data[0].Text = LoadPack.Translate("Stocks");

					_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecPerformance);
					items[To++].data[0].Text = LoadPack.Translate("Performance des ventes sur le total du stock");

					_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecPerformance2);
					items[To++].data[0].Text = LoadPack.Translate("Performance des ventes sur le total des ventes");

					_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecStocksAlerte);
					items[To++].data[0].Text = LoadPack.Translate("Stocks d\'alerte");

					_CouleurAnalyse.AffectCouleur(items[To], CouleurAnalyse.InfoCouleur.ecCommandeClientenAtt);
					items[To++].data[0].Text = LoadPack.Translate("Commandes client en cours");

					// The price sums restart with each list generation.
					_DicPrix.Clear();
					// Unit system and sale/purchase size factors come from the first row and are
					// then used for every quantity display and price conversion.
					_systememetrique = (SystemeMetrique)Reader.GetValue(Reader.GetOrdinal("unite"));
					_tailleenvente = (int)Reader.GetValue(Reader.GetOrdinal("tailleenvente"));
					_tailleenachat = (int)Reader.GetValue(Reader.GetOrdinal("tailleenachat"));
				}

				// Store currency symbol; each distinct symbol gets its own `DonneePrix` and later
				// its own `Browse1` row.
				string CodeMonnaie = Reader.GetString(Reader.GetOrdinal("symbole"));
				
				if(!_DicPrix.ContainsKey(CodeMonnaie))
				{
					_DicPrix.Add(CodeMonnaie, new DonneePrix());							
				}
				
				_Date1 = Reader.GetDateTime(Reader.GetOrdinal("premiere_date_liv"));
				_Date2 = Reader.GetDateTime(Reader.GetOrdinal("derniere_date_liv"));

				// Prices are summed per row and `_SumTaille` counts rows, so the summary divides
				// to get an average. For example, two sizes with `pa` 10 and 12 give 22/2 = 11
				// before size conversion.
				_DicPrix[CodeMonnaie]._SumPahc += Reader.GetDecimal(Reader.GetOrdinal("pa_hc"));
				_DicPrix[CodeMonnaie]._SumPa += Reader.GetDecimal(Reader.GetOrdinal("pa"));
				_DicPrix[CodeMonnaie]._SumPamp += Reader.GetDecimal(Reader.GetOrdinal("pampm"));
				_DicPrix[CodeMonnaie]._SumPv += Reader.GetDecimal(Reader.GetOrdinal("pv"));
				_DicPrix[CodeMonnaie]._SumPvht += Reader.GetDecimal(Reader.GetOrdinal("pvht"));
				_DicPrix[CodeMonnaie]._SumPast += Reader.GetDecimal(Reader.GetOrdinal("past"));
				
				_DicPrix[CodeMonnaie]._SumPre_Pa2 += Reader.GetDecimal(Reader.GetOrdinal("pre_pa2"));
				_DicPrix[CodeMonnaie]._SumPa_HC2 += Reader.GetDecimal(Reader.GetOrdinal("pa_hc2"));
				_DicPrix[CodeMonnaie]._SumPamp2 += Reader.GetDecimal(Reader.GetOrdinal("pamp2"));
				
				_DicPrix[CodeMonnaie]._Sym = Reader.GetString(Reader.GetOrdinal("sym"));
				_DicPrix[CodeMonnaie]._Symbole = Reader.GetString(Reader.GetOrdinal("symbole"));
				_DicPrix[CodeMonnaie]._SumTaille++;
				
				// `lt.ordre` is 1-based, so `ordre` 3 selects `TmpTableColAdd[2]`. When that slot
				// is null, the row's quantities are not placed in any column, though its prices
				// were already added above.
				int Ordre = Reader.GetInt32(Reader.GetOrdinal("ordre")) - 1;
				if (TmpTableColAdd[Ordre] != null)
				{
					int col = TmpTableColAdd[Ordre].Index;
					// When this column of the first row has no data yet, every cell from column 1
					// in all labelled rows is set to a zero count with empty text, so the
					// additions below start from 0.
					if ((object[])items[0].data[col].Donnees == null)
					{
						for (int li = 0; li < tailleTab; li++)
						{
							for (int ko = 1; ko < browse2.Columns.Count; ko++)
							{
							    items[li].data[ko].donnee = new object[2] { 0, "" };
							}
						}
					}
					
					// `pos` follows the same row order as the labels: opening stock, supplier
					// orders, optional internal orders, receipts, optional transfers and transit,
					// sales, markdown sales, stock.
					int pos = 0;
					// Each cell holds a pair: the running integer total and its display text.
					// Adding 5 to a cell holding 12 stores 17, formatted with the model's unit
					// system and sale size.
					Int64 qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("std")));
					items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };

					qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("cde")));
					items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };

					if (!magasinUnique)
					{
						qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qcip")));
						items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };
						qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qcim")));
						items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };
					}

					qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qlv")));
					items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };
					if (!magasinUnique)
					{
						qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qrc")));
						items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };
						qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qrd")));
						items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };

						qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qtrarep")));
						items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };
						qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qtraem")));
						items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };
					}

					qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qvt")));
					items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };
					qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qvs")));
					items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };
					qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("stock")));
					items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };

					// The two sales-performance rows get no quantity;
					// `browse2_ApresConstructionListe` fills them with ratios.
					pos++;
					pos++;

					// Alert stock (`qsm`) and pending customer orders (`qrev`) go into the last
					// two labelled rows.
					qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qsm")));
					items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };
					qte = Convert.ToInt64(((object[])items[pos].data[col].Donnees)[0]) + BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qrev")));
					items[pos++].data[col].donnee = new object[2] { qte, ConvertionMetrique.AfficheQte(_systememetrique, qte, _tailleenvente) };
				}
			}
		}
		
		/// <summary>
		/// Runs once `browse2` is built. Sums every size column per labelled row into the Total
		/// column, computes the sales-performance ratios, then rebuilds `Browse1` with one averaged
		/// price row per currency. Nothing is done for an empty list.
		/// </summary>
		void browse2_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			if (e.Items.Count <= 0) return;
            bool magasinUnique = SGBDM.Replicateur.CurrentLicence.Magasins <= 1;

            ((BListView)browse2).Items.RemoveAt(((BListView) browse2).Items.Count - 1);

			// Totals per labelled row. `ST2` is opening stock, `CM` is supplier orders, `ST` is
			// receipts, `VR` and `VH` are sales and markdown sales, `ST3` is closing stock,
			// `MSTOCK` is alert stock, and `CliCom` is customer orders.
			Int64 ST = 0, CM = 0, ST2 = 0, RR = 0, RH = 0, VR = 0, VH = 0,
			ST3 = 0, QCDEIP = 0, QCDEIM = 0, QRCI = 0, QTRARI = 0, 
			MSTOCK = 0, CliCom = 0;
			
			// Each table is sized from Comportement.NombreMaxTaille, but it is indexed by column
			// minus 2. The loop below stops at the column count for this reason.
			Int64[] TabVenteTaille = new Int64[Parametre.CurrentUser.Params.Comportement.NombreMaxTaille];
			// These arrays hold per-size sales, stock and customer orders, needed below to compute
			// the per-size ratios.
			Int64[] TabStockTaille = new Int64[Parametre.CurrentUser.Params.Comportement.NombreMaxTaille];
			Int64[] TabCliComTaille = new Int64[Parametre.CurrentUser.Params.Comportement.NombreMaxTaille];
			
			int posi = 0;
			
            // Columns 0 and 1 are the label and Total columns, so size columns start at 2.
            for (int ti = 2; ti < browse2.Columns.Count; ti++)
            {
                // `posi` restarts for each column and must step through rows in exactly the order
                // `FormatDetail` filled them.
                posi = 0;

                ST2 += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);
                CM += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);

                if (!magasinUnique)
                {
                    QCDEIP += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);
                    QCDEIM += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);
                }

                ST += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);


                if (!magasinUnique)
                {
                    RR += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);
                    RH += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);
                    QRCI += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);
                    QTRARI += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);
                }


                // The value is read before `posi` advances, so the same cell feeds both the
                // per-size array and the running total.
                TabVenteTaille[ti - 2] = Convert.ToInt64(((object[])e.Items[posi].data[ti].Donnees)[0]);
                VR += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);
                VH += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);

                TabStockTaille[ti - 2] = Convert.ToInt64(((object[])e.Items[posi].data[ti].Donnees)[0]);
                ST3 += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);

                // Skips the two performance rows, which hold no summed quantity.
                posi++;
                posi++;

                MSTOCK += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);

                TabCliComTaille[ti - 2] = Convert.ToInt64(((object[])e.Items[posi].data[ti].Donnees)[0]);
                CliCom += Convert.ToInt64(((object[])e.Items[posi++].data[ti].Donnees)[0]);
            }

			// Second pass: the Total column of each quantity row receives its sum, in the same row
			// order.
			posi = 0;

			e.Items[posi++].data[1].Donnee = new object[2] { ST2, ConvertionMetrique.AfficheQte(_systememetrique, ST2, _tailleenvente) };
			e.Items[posi++].data[1].Donnee = new object[2] { CM, ConvertionMetrique.AfficheQte(_systememetrique, CM, _tailleenvente) };

			if (!magasinUnique)
			{
				e.Items[posi++].data[1].Donnee = new object[2] { QCDEIP, ConvertionMetrique.AfficheQte(_systememetrique, QCDEIP, _tailleenvente) };
				e.Items[posi++].data[1].Donnee = new object[2] { QCDEIM, ConvertionMetrique.AfficheQte(_systememetrique, QCDEIM, _tailleenvente) };
			}

			e.Items[posi++].data[1].Donnee = new object[2] { ST, ConvertionMetrique.AfficheQte(_systememetrique, ST, _tailleenvente) };

			if (!magasinUnique)
			{
				e.Items[posi++].data[1].Donnee = new object[2] { RR, ConvertionMetrique.AfficheQte(_systememetrique, RR, _tailleenvente) };
				e.Items[posi++].data[1].Donnee = new object[2] { RH, ConvertionMetrique.AfficheQte(_systememetrique, RH, _tailleenvente) };

				e.Items[posi++].data[1].Donnee = new object[2] { QRCI, ConvertionMetrique.AfficheQte(_systememetrique, QRCI, _tailleenvente) };
				e.Items[posi++].data[1].Donnee = new object[2] { QTRARI, ConvertionMetrique.AfficheQte(_systememetrique, QTRARI, _tailleenvente) };
			}

			e.Items[posi++].data[1].Donnee = new object[2] { VR, ConvertionMetrique.AfficheQte(_systememetrique, VR, _tailleenvente) };
			e.Items[posi++].data[1].Donnee = new object[2] { VH, ConvertionMetrique.AfficheQte(_systememetrique, VH, _tailleenvente) };
			
			// At this point `posi` is on the Stocks row, with the two performance rows just below
			// it. The loop stops at the last size column so it never indexes past the grid.
			for (int i = 0; i < Parametre.CurrentUser.Params.Comportement.NombreMaxTaille; i++)
			{
				if (i + 2 >= browse2.Columns.Count) break;
				e.Items[posi].data[i + 2].Donnee = new object[2] { TabStockTaille[i], ConvertionMetrique.AfficheQte(_systememetrique, TabStockTaille[i], _tailleenvente) };
				
				// Sales over sales plus stock, per size. Selling 3 with 7 left gives 3/10 = 0.3.
				// The cell stays empty when both are zero.
				if (TabStockTaille[i] + TabVenteTaille[i] != 0)
					e.Items[posi + 1].data[i + 2].Donnee = new object[2] { ((double)TabVenteTaille[i]) / ((double)(TabStockTaille[i] + TabVenteTaille[i])), (new TPourcent(TabVenteTaille[i] / (double)(TabStockTaille[i] + TabVenteTaille[i]))).ToString() };
				// Size share of total sales: 3 sold of `VR` = 10 gives 0.3. Skipped when nothing
				// was sold.
				if (VR != 0)
					e.Items[posi + 2].data[i + 2].Donnee = new object[2] { ((double)TabVenteTaille[i]) / ((double)VR), (new TPourcent(TabVenteTaille[i] / (double)VR)).ToString() };
			}
			e.Items[posi++].data[1].Donnee = new object[2] { ST3, ConvertionMetrique.AfficheQte(_systememetrique, ST3, _tailleenvente) };
			
			// Overall ratio `VR`/(`ST3` + `VR`). When the divisor is zero the cell is left alone,
			// but `posi` still advances to keep the row order.
			if (ST3 + VR != 0)
				e.Items[posi++].data[1].Donnee = new object[2] { ((double)VR)/(double)(ST3 + VR), (new TPourcent((double)VR/(double)(ST3 + VR))).ToString() };
			else
                posi++;

            // The second performance row gets no total; only its per-size cells are filled.
            posi++;
			e.Items[posi++].data[1].Donnee = new object[2] { MSTOCK, ConvertionMetrique.AfficheQte(_systememetrique, MSTOCK, _tailleenvente) };
			e.Items[posi++].data[1].Donnee = new object[2] { CliCom, ConvertionMetrique.AfficheQte(_systememetrique, CliCom, _tailleenvente) };
			
			// Same lock as `FormatDetail`, so the summary is never built while `_DicPrix` is being
			// filled.
			lock (_DicPrix)
			{
			    Browse1.BeginUpdate();
                try
			    {
			        Browse1.Items.Clear();
			        // One `Browse1` row per currency symbol. Indexes 0–5 and 8–10 are the column
			        // order set in `InitializeComponent` (`bPa_HC` through `bPaStock`, then
			        // `bPre_Pa2`, `bPa2`, `bPamp2`).
			        foreach (DonneePrix DonPrix in _DicPrix.Values)
			        {
			            BListViewItem tab = new BListViewItem();
			            tab.data = new BListViewModule[Browse1.Columns.Count];
			            tab.data[bDate1.Index].donnee = _Date1;
			            tab.data[bDate2.Index].donnee = _Date2;

			            // Averages divide by the row count. A currency with no rows keeps these
			            // cells empty and avoids dividing by zero.
			            if (DonPrix._SumTaille != 0)
			            {
			                tab.data[0].Donnee = new object[2] { ConvertionMetrique.Convert(DonPrix._SumPahc/DonPrix._SumTaille, _tailleenachat, _tailleenvente), DonPrix._Symbole };
			                tab.data[1].Donnee = new object[2] { ConvertionMetrique.Convert(DonPrix._SumPa/DonPrix._SumTaille, _tailleenachat, _tailleenvente), DonPrix._Symbole };

			                // Sale prices are converted from the base returned by `BasePv` for the
			                // unit system, not from the purchase size.
			                tab.data[3].Donnee = new object[2] { ConvertionMetrique.Convert(DonPrix._SumPv/DonPrix._SumTaille, ConvertionMetrique.BasePv(_systememetrique, 1), _tailleenvente), DonPrix._Symbole };
			                tab.data[4].Donnee = new object[2] { ConvertionMetrique.Convert(DonPrix._SumPvht/DonPrix._SumTaille, ConvertionMetrique.BasePv(_systememetrique, 1), _tailleenvente), DonPrix._Symbole };
			                tab.data[8].Donnee = new object[2] { ConvertionMetrique.Convert(DonPrix._SumPre_Pa2/DonPrix._SumTaille, _tailleenachat, _tailleenvente), DonPrix._Symbole };
			                tab.data[9].Donnee = new object[2] { ConvertionMetrique.Convert(DonPrix._SumPa_HC2/DonPrix._SumTaille, _tailleenachat, _tailleenvente), DonPrix._Symbole };
			                tab.data[10].Donnee = new object[2] { ConvertionMetrique.Convert(DonPrix._SumPamp2/DonPrix._SumTaille, _tailleenachat, _tailleenvente), DonPrix._Symbole };
			            }
			            // `pampm` is stock times price summed, so dividing by total stock gives a
			            // weighted average. Stock 2 at 10 and 3 at 20 gives 80/5 = 16. With zero
			            // stock the cell shows 0.
			            if (ST3 != 0)
			                tab.data[2].Donnee = new object[2] {ConvertionMetrique.Convert(DonPrix._SumPamp/ST3, _tailleenachat, _tailleenvente), DonPrix._Symbole};
			            else
			                tab.data[2].Donnee = new object[2] { 0, DonPrix._Symbole };
                        // Stock value is shown as the raw sum, not averaged.
                        tab.data[5].Donnee = new object[2] { DonPrix._SumPast, DonPrix._Symbole };
			            Browse1.Items.Add(tab);
			        }                    
			    }
			    finally
			    {
                    Browse1.EndUpdate();
			    }
			}

			// `Browse1`'s height is recomputed after its rows change.
			Resize_Browse();
			Browse1.Invalidate();
		}
			
		/// <summary>
		/// Reloads only while the form is visible; `UpdateData` skips work when the filter is
		/// unchanged.
		/// </summary>
		void avMagasin1_ChangerCodeMag(object sender, System.EventArgs e)
		{
			if (IsVisible)
				UpdateData();
		}

		/// <summary>
		/// Doubles single quotes for text inserted into SQL literals, so O'Hara becomes O''Hara;
		/// null stays null.
		/// </summary>
		static string EchappeSql(string valeur)
		{
			return valeur == null ? null : valeur.Replace("'", "''");
		}

		/// <summary>
		/// Adds the store filter to `_BaseQuery` unless all stores are selected. Regenerates
		/// `browse2` only when a base query exists and the result differs from `_CacheRef`.
		/// </summary>
		void UpdateData()
		{
			string query = _BaseQuery;

			if (!_AllMag) 
				query += string.Format(" and a.no_magasin = '{0}'", EchappeSql(_No_Magasin));

			if (_BaseQuery != "" && _CacheRef!= query) 
			{
				
				browse2.SqlAddWhere = query;
				_CacheRef = query;
				browse2.GeneListe();
			}
		}
		
		/// <summary>
		/// Every size column added by `browse2` is right-aligned and uses metric-entry formatting,
		/// matching the Total column.
		/// </summary>
		private void browse2_AvantAddColonneTaille(object sender, Listes.BrowseEventColonnneTaille e)
		{
		    e.ColonneTaille.ColAlign = ContentAlignment.MiddleRight;
            e.ColonneTaille.procStyle = ProcedureFormatage.PSaisieMetrique;
            e.ColonneTaille.FormatChamp = ColumnCasing.SaisieMetrique;
		}

		/// <summary>
		/// Sizes the price grid to its header, one line, borders on both sides, the horizontal
		/// scrollbar when it is shown, and 2 extra pixels.
		/// </summary>
		private void Resize_Browse()
		{
			if(Browse1.IsHScrollVisible()){
				vPanel2.Height = Browse1.TailleHeader + Browse1.Tailleligne + Browse1.DistanceAvecleBord * 2 + Browse1.HauteurScrollBarH + 2;
			} else {
				vPanel2.Height = Browse1.TailleHeader + Browse1.Tailleligne + Browse1.DistanceAvecleBord * 2 + 2;
			}
			Browse1.Height = vPanel2.Height;
			Browse1.Invalidate();
		}
		
		/// <summary>
		/// Applies theme colours and fonts to the total and row styles, then re-fits `Browse1`.
		/// Does nothing in design mode.
		/// </summary>
		public override void UpdateIU(UserConfort UserConfort)
		{
			if (Parametre.Params.DesignMode) return;
			
			base.UpdateIU(UserConfort);

			bStyle5.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurTextTotal;
			bStyle4.BackColor = Drawsplus.HLSSelect(Parametre.CurrentUser.Params.Theme.ParamsCouleurFondTotal);
			bStyle4.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurTextTotal;
			bStyle5.BackColor =  Parametre.CurrentUser.Params.Theme.ParamsCouleurFondTotal;
			bStyle3.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurTextTotal;
			bStyle3.BackColor = Drawsplus.HLSSelect(Parametre.CurrentUser.Params.Theme.ParamsCouleurFondTotal);
			bStyle2.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurEcriture;
			bStyle2.BackColor = Drawsplus.HLSSelect(Parametre.CurrentUser.Params.Theme.ParamsCouleurFondTotal);

			bStyle5.Font = Parametre.CurrentUser.Params.Theme.ParamsFontLigne;
			bStyle4.Font = Parametre.CurrentUser.Params.Theme.ParamsFontLigne;
			bStyle3.Font = Parametre.CurrentUser.Params.Theme.ParamsFontLigne;
			bStyle2.Font = Parametre.CurrentUser.Params.Theme.ParamsFontLigne;

			Resize_Browse();
		}

		/// <summary>
		/// Called when the host's store selector changes: updates the all-stores flag and the store
		/// code, and reloads if visible.
		/// </summary>
		private void CurrentMagasin_DataChanged(object sender, System.EventArgs e)
		{
			_AllMag = (sender as AvMagasin).Checked;
			if (!_AllMag)
				_No_Magasin = (sender as AvMagasin).Choix;

			if (Visible) UpdateData();
		}
		
		/// <summary>
		/// FROM clause for `browse2`. Slot `{0}` is the purchase currency number used to join
		/// `pamonnaies`; `mo` gives that currency's symbol and `mon` the store currency's.
		/// </summary>
		string _SQL = "article AS a LEFT JOIN critmod AS c ON (a.no_critmod = c.no_critmod) LEFT JOIN modele AS m ON (c.no_modele = m.no_modele) LEFT JOIN libtaille AS lt ON (lt.no_libtaille = a.no_libtaille) LEFT JOIN magasin AS mag ON (a.no_magasin = mag.no_magasin) LEFT JOIN pamonnaies AS pa ON(pa.no_article = a.no_article AND pa.no_monnaies = '{0}') LEFT JOIN monnaies AS mo ON(pa.no_monnaies = mo.no_monnaies) LEFT JOIN monnaies AS mon ON(mon.no_monnaies = mag.no_monnaies) LEFT JOIN collection AS co ON(co.no_collection = c.no_collection)";
		/// <summary>
		/// True when the host's store selector is checked; the store filter is then left out of
		/// `UpdateData` and the subqueries.
		/// </summary>
		bool _AllMag;
		/// <summary>
		/// Reacts to the host tab changing. For a `TabFicheStock` host it syncs the store choice,
		/// rebuilds the SELECT columns for the tracking mode, applies purchase-price rights, and
		/// reloads when visible. The base class is always called last.
		/// </summary>
		public override void ContextControlChanged(Control ContextControl, bool IsVisible)
		{
			if (ContextControl is TabFicheStock)
			{
				var tfs = ContextControl as TabFicheStock;
				AvMagasin CurrentMagasin = tfs.CurrentMagasin;

				// `_No_Magasin` is only empty before the first call (it is set to "0" just below),
				// so handlers are attached once.
				if (_No_Magasin == string.Empty)
				{
					CurrentMagasin.DataChanged += CurrentMagasin_DataChanged;
                    tfs.EvEventInfo += new EventHandler<TabFicheStock.EventInfo>((object sender, TabFicheStock.EventInfo e) =>
                    {
                        // Model info from the host refreshes the info panel and becomes the title
                        // of `browse2`.
                        infoModele1.ModifInfo(e.InfoCurrentModele);
                        browse2.Text = infoModele1.NomDuModele();
                    });
				}
                
				_No_Magasin = "0";
				_AllMag = CurrentMagasin.Checked;
				
				if (!_AllMag)
					_No_Magasin = CurrentMagasin.Choix;

                // Shared column list. Slots `{0}`, `{1}` and `{2}` hold the receipts, sales and
                // markdown-sales expressions, which change with the tracking mode.
                string CommonQueryAddCols = "SUM(a.std) AS std, {0} AS qlv, SUM(a.qrc) AS qrc, SUM(a.qrd) AS qrd, {1} AS qvt, {2} AS qvs, SUM(a.cde) AS cde, SUM(a.qcip) AS qcip, SUM(a.qcim) AS qcim, SUM(a.qsm) AS qsm, SUM(a.qtraem) AS qtraem, SUM(a.qtrarep) AS qtrarep, SUM(a.qrev) AS qrev, SUM(a.stock) AS stock, SUM((a.stock)*GETPRIX(a.pamp,mag.no_monnaies,mdefault)) AS past, SUM((a.stock)*GETPRIX(a.pamp,mag.no_monnaies,mdefault)) AS pampm, AVG(NULLIF(GETPRIX(a.pa,mag.no_monnaies,mdefault),0)) AS pa, AVG(GETPRIX(COALESCE(a.pva),mag.no_monnaies,mdefault)) AS pv, c.Premiere_Date_Liv, c.Derniere_Date_Liv, lt.ordre, AVG(GETPRIX(a.pa_hc,mag.no_monnaies,mdefault)) AS pa_hc, AVG(COALESCE(pa.premier_pa,0)) AS pre_pa2, AVG(COALESCE(pa.pa_HC,0)) AS pa_hc2, AVG(COALESCE(pa.pamp,0)) AS pamp2, COALESCE(mo.Symbole, '') AS sym, mon.symbole, a.no_libtaille, a.no_magasin, m.unite, m.tailleenvente, m.tailleenachat, co.date_debut, a.no_critmod, co.no_collection, AVG(GETPRIX(COALESCE(COALESCE(a.pvaht, 0)),mag.no_monnaies,mdefault)) AS pvht";

                switch ((ModeleSuivi) tfs.vModeleSuivie.SelectedItem)
                {
                    case ModeleSuivi.VieTotal:
                        // Whole-life mode uses the article's stored totals directly.
                        browse2.SqlAddColSelect = string.Format(CommonQueryAddCols, "SUM(a.qlv)", "SUM(a.qvt)", "SUM(a.qvs)");
                        break;
                    case ModeleSuivi.VieCollection:
                        // Two-step format: the inner call places the subqueries, whose own `{0}`
                        // text stays untouched. The outer call then fills every `{0}` with the
                        // store condition, so all subqueries get the same filter. Counting starts
                        // from the collection start date or the collection number.
                        browse2.SqlAddColSelect = string.Format(string.Format(CommonQueryAddCols, @"COALESCE((SELECT SUM(dm.qt_liv) FROM detmvt AS dm LEFT JOIN ligmvt AS lm USING(no_ligmvt) LEFT JOIN entmvt AS em USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND a.no_magasin = em.no_magasin AND dm.t_flag_type <= 255 AND (em.date_ent >= co.date_debut or em.no_collection = co.no_collection)), 0)",
                            @"COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND a.no_magasin = ev.no_magasin AND ev.date_vte >= co.date_debut), 0) +COALESCE((SELECT SUM(qt_mvt) FROM mvtdet AS dv LEFT JOIN mvtlig AS lv USING(no_mvtlig) LEFT JOIN mvtmagasin AS ev USING(no_mvtmagasin)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND dv.t_typeent =  192 and a.no_magasin = ev.no_magasin AND (ev.datevaleur >= co.date_debut or ev.no_collection = co.no_collection)), 0)",
                            @"COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND a.no_magasin = ev.no_magasin AND ev.date_vte >= co.date_debut AND dv.statutvte <> 0), 0)"),
                            (!_AllMag) ? string.Format(" and aa.no_magasin = '{0}'", EchappeSql(_No_Magasin)) : " and aa.no_magasin = a.no_magasin");
                        break;
                    case ModeleSuivi.VieDateLivraison:
                        // Same two-step format, but counting starts from the first receipt dated
                        // for the model's collection, found through nested MIN subqueries.
                        browse2.SqlAddColSelect = string.Format(string.Format(CommonQueryAddCols, @"COALESCE((SELECT SUM(dm.qt_liv) FROM detmvt AS dm LEFT JOIN ligmvt AS lm USING(no_ligmvt) LEFT JOIN entmvt AS em USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND a.no_magasin = em.no_magasin AND dm.t_flag_type <= 255 AND em.date_ent >= (SELECT min(ed.date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)",
                            @"COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND ev.date_vte >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND  dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0) + COALESCE((SELECT SUM(qt_mvt) FROM mvtdet AS dv LEFT JOIN mvtlig AS lv USING(no_mvtlig) LEFT JOIN mvtmagasin AS ev USING(no_mvtmagasin)  LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND dv.t_typeent =  192 and a.no_magasin = ev.no_magasin AND ev.datevaleur >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND  dd.t_flag_type <= 63 and ed.no_collection = co.no_collection)), 0)",
                            @"COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND ev.date_vte >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND dd.t_flag_type <= 63 and ed.no_collection = co.no_collection) AND dv.statutvte <> 0), 0)"),

                        (!_AllMag) ? string.Format(" and aa.no_magasin = '{0}'", EchappeSql(_No_Magasin)) : " and aa.no_magasin = a.no_magasin");
                        break;
                }

                // Without the fiche purchase-price right, the four purchase-price columns are
                // hidden.
                if (!SGBDM.Replicateur.CurrentRights.ContainsAll(new IOLicence.CSTRights[] { IOLicence.CSTRights.AccessPaFiche }))
				{
				    Browse1.BeginUpdate();

				    try
				    {
				        bPa.NonVisible = true;
				        bPamp.NonVisible = true;
				        bPaStock.NonVisible = true;
				        bPa_HC.NonVisible = true;
				    }
				    finally
				    {
				        Browse1.EndUpdate();
				    }
				}
				
				if (IsVisible)
				{
					// A change of tracking mode clears `_CacheRef`; otherwise an identical WHERE
					// text would skip reloading the new columns.
					if (oldModeleSuivi != (ModeleSuivi)tfs.vModeleSuivie.SelectedItem)
					{
						oldModeleSuivi = (ModeleSuivi)tfs.vModeleSuivie.SelectedItem;
						_CacheRef = "";
					}
					infoModele1.BrowseRef = tfs.BrowseCritmod;
					
					_BaseQuery = string.Format("a.no_critmod IN({0})",RepCommon.StringSQL.GenerationIN(tfs.GetNoCritmods())); 
					// The size grid is taken from the first selected model only.
					browse2.SqlWhereGT = string.Format("c.no_critmod = {0}", tfs.GetNoCritmods()[0]);
					_PreLec = true;
					UpdateData();
				}
			}
			base.ContextControlChanged(ContextControl, IsVisible);
		}
		
		/// <summary>
		/// When docked, the model info panel is hidden.
		/// </summary>
		private void Detail_EventEncrage(object sender, EventArgs e)
		{
			vPanel1.Visible = false;
			Resize_Browse();
		}

		/// <summary>
		/// When floating, the model info panel is shown.
		/// </summary>
		private void Detail_EventFlottant(object sender, EventArgs e)
		{
			vPanel1.Visible = true;
			Resize_Browse();
		}
		
		#region Class
		/// <summary>
		/// Per-currency sums filled row by row in `FormatDetail`. `_SumTaille` is the row count
		/// used as the divisor for averages.
		/// </summary>
		class DonneePrix
		{
			public decimal _SumPamp;
			public decimal _SumPa;
			public decimal _SumPv;
			public decimal _SumPvht;
			public decimal _SumPast;
			public decimal _SumPahc;
			
			public decimal _SumPre_Pa2;
			public decimal _SumPa_HC2;
			public decimal _SumPamp2;
			
			public int _SumTaille;
			
			public string _Sym = "";
			public string _Symbole = "";
		}
		#endregion

		/// <summary>
		/// Showing or hiding the scrollbar changes the height `Resize_Browse` needs.
		/// </summary>
		private void browse1_ChangeVisibleHScrollbar(object sender, EventArgs e)
		{
			Resize_Browse();
		}

		/// <summary>
		/// A restored column layout may change scrollbar visibility, so the height is recomputed.
		/// </summary>
		private void browse1_ApresRestaureColonnes(object sender, EventArgs e)
		{
			Resize_Browse();
		}
		
		/// <summary>
		/// Tableau des couleurs des cellulles de l'analyse des stocks par taille
		/// </summary>
		private CouleurAnalyse _CouleurAnalyse = new CouleurAnalyse();
		/// <summary>
		/// Checked: shows the currency columns, joins prices for the chosen currency, and reloads
		/// if data was already loaded. Unchecked: joins currency 0 and hides the columns without
		/// reloading. `Browse1` is re-fitted either way.
		/// </summary>
		private void monnaiesAchat1_EvChangement(object sender, EventArgs e)
		{
			Browse1.BeginUpdate();
			try
			{
				if (monnaiesAchat1.Check)
				{
					bPa2.NonVisible = false;
					bPamp2.NonVisible = false;
					bPre_Pa2.NonVisible = false;
					browse2.SqlAddTable = string.Format(_SQL, EchappeSql(monnaiesAchat1.Choix));
					if (_PreLec)
					{
						browse2.GeneListe();
					}
				}
				else
				{
					browse2.SqlAddTable = string.Format(_SQL, 0);
					bPa2.NonVisible = true;
					bPamp2.NonVisible = true;
					bPre_Pa2.NonVisible = true;
				}
			}
			finally
			{
				Resize_Browse();
				Browse1.EndUpdate();
			}
		}
		
		/// <summary>
		/// Saves the currency selector under the keys the constructor reads back.
		/// </summary>
		private void Detail_Close(object sender, EventArgs e)
		{
			Parametre.CurrentUser.ConfortParams.SetParam("Detail SF", "monnaiesAchat1.Check", monnaiesAchat1.Check);
			Parametre.CurrentUser.ConfortParams.SetParam("Detail SF", "monnaiesAchat1.Choix", monnaiesAchat1.Choix);

		}
		/// <summary>
		/// Tracking mode used by the last load, compared in `ContextControlChanged` to spot a mode
		/// change.
		/// </summary>
		private ModeleSuivi oldModeleSuivi;
		
		/// <summary>
		/// Sale and purchase size factors; they default to 1 until `FormatDetail` reads the model's
		/// values.
		/// </summary>
		private int _tailleenvente = 1;
		private int _tailleenachat = 1;

		/// <summary>
		/// Unit system of the current model, read on the first reader row and used for every
		/// quantity display.
		/// </summary>
		private SystemeMetrique _systememetrique;
	}
}
