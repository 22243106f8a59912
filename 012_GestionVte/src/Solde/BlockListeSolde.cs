/*
 * Shows the models, or model-criterion pairs, of a clearance or promotion plan in a grouped list.
 * Each row carries the base sale price, up to six markdown prices with their discount percentages,
 * and stock, order and alert icons. The constructor sets up the columns, a per-row painting
 * delegate and handlers on the MetierSolde events. EvReAffectation then restores the saved display
 * choices, sets _Init and calls _CalculQuery, which rebuilds the column SQL, joins and WHERE
 * clause before regenerating the list. In detail mode, picking a row loads it into the metier,
 * leaving a row saves it, and a save moves the selection to the next row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Browse;
using DesignProgress;
using Filters;
using Listes;
using LoadResources;
using LienSGBDM;
using LienSGBDM.UIs;
using norteRo;
using norteRo.Menugu;
using norteRo.Metier;
using RepCommon;
using RepGestionSQL;
using RepGestionBase;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using TemplateObjet.Parametrage;
using TemplateRecord.Block;
using TelleLio;
using TelleLio.Lieur;
using RepMetier;
using VegaControl;
using VegaControl.Block;
using VegaControl.ParamsControl;
using VegaControl.ParamsControl.Undo;
using AvTextBox;
using norteRo.Metier.Mouvement;
using norteRo.Metier.Stock;
using Parametre;
using DesignProgress.Pages;
using LanveTo;
using LectureCodeBarres;
using ControlCode = LectureCodeBarres.ControlCode;
using ExtractionWindow.PlugIn;
using SelectionUniversel.Definition;
using Filters.FilterBlocks;

namespace GestionVte.Solde
{
	/// <summary>
	/// Serves as the list for a MetierSolde. The Detail flag passed to the constructor picks one of
	/// two modes: the plan list (false) or the model-by-model markdown entry list (true).
	/// </summary>
	public class BlockListeSolde : BlockListe, IBlockSaisie<MetierSolde>
	{
		/// <summary>
		/// Built in the constructor from browseListe through GenericLieurFiche.CreateForAddCol.
		/// </summary>
		private GenericLieurFiche _GenericLieurFiche;
		/// <summary>
		/// Reader ordinals of the artstock, artcde and artalert aliases. They stay at -1 until
		/// procGT paints its first row, then are looked up once and reused. Both query shapes in
		/// _CalculQuery define these same three aliases.
		/// </summary>
		private int _Pos2 = -1;
		private int _Pos3 = -1;
		private int _Pos4 = -1;
		/// <summary>
		/// Stays false until EvReAffectation has restored the radio states. Until then _CalculQuery
		/// does not generate the list, and neither the level radio handler nor the stock-sheet
		/// toggle does anything.
		/// </summary>
		private bool _Init = false;
		/// <summary>
		/// Set only by the constructor. It picks detail mode, which shows the quick-filter panel
		/// and the stock-sheet button and enables row loading and saving.
		/// </summary>
		private bool _Detail = false;
		/// <summary>
		/// Set when EvMetierInit receives one model or a list of models. It forces the criterion
		/// level and stops the level choice from being saved as the user's preference.
		/// </summary>
		private bool _Modif = false;
		/// <summary>
		/// Set to true inside the row-leaving save so the EvApresSauvegarde handler does not also
		/// advance the selection. It is reset to false after each EvApresSauvegarde. Both accesses
		/// lock on this because the save runs in a Traitment.
		/// </summary>
		private bool _SauveClique = false;
		/// <summary>
		/// Remembers which quick-filter radio was applied last: 0 for normal filters, 1 for models
		/// of the plan only, 2 for models outside the plan.
		/// </summary>
		private int _Niveau = 0;

		public BlockListeSolde(bool Detail = false): base()
		{
			this._Detail = Detail;

			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			this.InitializeComponent();

			// The quick filters (normal, in the plan, outside the plan) only apply to the detail
			// list.
			this.vPFiltreRapide.Visible = this._Detail;

			// The descriptive columns get their header format here and start hidden. The strings
			// after the format type are table aliases that match the joins built in _CalculQuery.
			AutoFormat.ForceFormat(this.bCategorie1, FormatHeaderType.Categorie1, "c1");
			this.bCategorie1.Cacher();
			AutoFormat.ForceFormat(this.bCategorie2, FormatHeaderType.Categorie2, "c2");
			this.bCategorie2.Cacher();
			AutoFormat.ForceFormat(this.bCategorie3, FormatHeaderType.Categorie3, "c3");
			this.bCategorie3.Cacher();
			AutoFormat.ForceFormat(this.bCategorie4, FormatHeaderType.Categorie4, "c4");
			this.bCategorie4.Cacher();
			AutoFormat.ForceFormat(this.bModele, FormatHeaderType.ModeleEtOther, "m", "n1", "n2", "n3", "n4");
			AutoFormat.ForceFormat(this.bLibelleModele, FormatHeaderType.LibelleModele, "m");
			AutoFormat.ForceFormat(this.bCodeRef, FormatHeaderType.CodeRefLibelleModele, "m");
			this.bLibelleModele.Cacher();
			AutoFormat.ForceFormat(this.bLibelleCrit, FormatHeaderType.LibelleCr, "c");
			this.bLibelleCrit.Cacher();
			AutoFormat.ForceFormat(this.bMarque, FormatHeaderType.MarqueDuModele, "mar");
			this.bMarque.Cacher();

			AutoFormat.ForceFormat(this.bRfs, FormatHeaderType.FamSsFam, "sf");
			this.bRfs.Cacher();

			AutoFormat.ForceFormat(this.bSaison, FormatHeaderType.Saison, "s");
			this.bSaison.Cacher();

			AutoFormat.ForceFormat(this.bCollection, FormatHeaderType.Collection, "col");
			this.bCollection.Cacher();

			// Each PVS column is drawn by Ps, which accepts either a price and a symbol or a min,
			// a max and a symbol. Its header text and tooltip are translated.
			AutoFormat.ForceFormat(this.bPvs1, FormatHeaderType.QtePrix, "sp", "ma");
			this.bPvs1.Text = "1 : PVS 1er démarque".Translate();
			this.bPvs1.procStyle = this.Ps;
			this.bPvs1.InfoToolTip = "Prix de ventes soldés de la première démarque".Translate();
			AutoFormat.ForceFormat(this.bPvs2, FormatHeaderType.QtePrix, "sp", "ma");
			this.bPvs2.Text = "2 : PVS 2eme démarque".Translate();
			this.bPvs2.procStyle = this.Ps;
			this.bPvs2.InfoToolTip = "Prix de ventes soldés de la seconde démarque".Translate();
			AutoFormat.ForceFormat(this.bPvs3, FormatHeaderType.QtePrix, "sp", "ma");
			this.bPvs3.Text = "3 : PVS 3eme démarque".Translate();
			this.bPvs3.procStyle = this.Ps;
			this.bPvs3.InfoToolTip = "Prix de ventes soldés de la troisième démarque".Translate();
			AutoFormat.ForceFormat(this.bPvs4, FormatHeaderType.QtePrix, "sp", "ma");
			this.bPvs4.Text = "4 : PVS 4eme démarque".Translate();
			this.bPvs4.procStyle = this.Ps;
			this.bPvs4.InfoToolTip = "Prix de ventes soldés de la quatrième démarque".Translate();
			AutoFormat.ForceFormat(this.bPvs5, FormatHeaderType.QtePrix, "sp", "ma");
			this.bPvs5.Text = "5 : PVS 5eme démarque".Translate();
			this.bPvs5.procStyle = this.Ps;
			this.bPvs5.InfoToolTip = "Prix de ventes soldés de la cinquième démarque".Translate();
			AutoFormat.ForceFormat(this.bPvs6, FormatHeaderType.QtePrix, "sp", "ma");
			this.bPvs6.Text = "6 : PVS 6eme démarque".Translate();
			this.bPvs6.procStyle = this.Ps;
			this.bPvs6.InfoToolTip = "Prix de ventes soldés de la sixième démarque".Translate();
			// The percentage columns are drawn by Pp and formatted as percent. Their SQL returns a
			// MIN and a MAX per group.
			this.bP1.Text = "%1 : Pourcentage du PVS 1er démarque".Translate();
			this.bP1.procStyle = this.Pp;
			this.bP1.FormatChamp = ColumnCasing.CASE_PERCENT;
			this.bP1.InfoToolTip = "Pourcentage du prix de ventes soldés de la première démarque".Translate();
			this.bP2.Text = "%2 : Pourcentage du PVS 2eme démarque".Translate();
			this.bP2.procStyle = this.Pp;
			this.bP2.FormatChamp = ColumnCasing.CASE_PERCENT;
			this.bP2.InfoToolTip = "Pourcentage du prix de ventes soldés de la seconde démarque".Translate();
			this.bP3.Text = "%3 : Pourcentage du PVS 3eme démarque".Translate();
			this.bP3.procStyle = this.Pp;
			this.bP3.FormatChamp = ColumnCasing.CASE_PERCENT;
			this.bP3.InfoToolTip = "Pourcentage du prix de ventes soldés de la troisième démarque".Translate();
			this.bP4.Text = "%4 : Pourcentage du PVS 4eme démarque".Translate();
			this.bP4.procStyle = this.Pp;
			this.bP4.FormatChamp = ColumnCasing.CASE_PERCENT;
			this.bP4.InfoToolTip = "Pourcentage du prix de ventes soldés de la quatrième démarque".Translate();
			this.bP5.Text = "%5 : Pourcentage du PVS 5eme démarque".Translate();
			this.bP5.procStyle = this.Pp;
			this.bP5.FormatChamp = ColumnCasing.CASE_PERCENT;
			this.bP5.InfoToolTip = "Pourcentage du prix de ventes soldés de la cinquième démarque".Translate();
			this.bP6.Text = "%6 : Pourcentage du PVS 6eme démarque".Translate();
			this.bP6.procStyle = this.Pp;
			this.bP6.FormatChamp = ColumnCasing.CASE_PERCENT;
			this.bP6.InfoToolTip = "Pourcentage du prix de ventes soldés de la sixième démarque".Translate();
			AutoFormat.ForceFormat(this.bPvA, FormatHeaderType.PrixTarifInclus, "a", "ma");
			// Selects the lowest and highest base price of the group. For each article it takes
			// pvaht when the store works excluding tax, else pva, and converts the result with
			// qteachat. The store currency symbol comes last, so Ps receives three values and can
			// show a range.
			this.bPvA.ChampSQL = "qteachat(m.unite, MIN(CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), m.tailleenvente, unitepv(m.unite) :: integer), qteachat(m.unite, MAX(CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), m.tailleenvente, unitepv(m.unite) :: integer), ma.t_symbole";
			this.bPvA.procStyle = this.Ps;

			// on charge l'image des modeles
			this.bModele.ImageIndex = 0;
			// Grouping is needed because _CalculQuery fills the columns with MIN, MAX, SUM and
			// array_accum aggregates.
			this.browseListe.ActiveGroupeBy = true;

			this._GenericLieurFiche = GenericLieurFiche.CreateForAddCol(this.browseListe, 1);

			// on charge les images a afficher
			this.imageList.Images.Add(LoadPack.Images("StockIdealModT1"));
			this.imageList.Images.Add(LoadPack.Images("StockIdealModT2"));
			this.imageList.Images.Add(LoadPack.Images("StockIdealModT3"));
			this.imageList.Images.Add(LoadPack.Images("StockIdealModT4"));
			this.imageList.Images.Add(LoadPack.Images("vide"));
			this.imageList.Images.Add(LoadPack.Images("ErreurJournee"));

			// The ?IMG<name> markers in these tooltips name the packed images loaded just above.
			this.bModele.InfoToolTip = "Code modèle\n?IMG<ErreurJournee> Cette puce vous alerte qu'il y a plus d'un plan de solde ou de promotion sur une même période pour cet article".Translate();

			this.bTagStock.InfoToolTip = "Marque les modèles en stock\n?IMG<vide> Modèle sans stock\n?IMG<StockIdealModT2> Modèle avec du stock\n?IMG<StockIdealModT1> Modèle en stock négatif".Translate();

			this.bTagCde.InfoToolTip = "Marque les modèles en commande\n?IMG<vide> Modèle sans commande\n?IMG<StockIdealModT4> Modèle en commandes".Translate();

			this.bTagSTM.InfoToolTip = "Marque les modèles en alerte de stock\n?IMG<vide> Modèle non paramétré\n?IMG<StockIdealModT3> Modèle avec un stock idéal\n?IMG<StockIdealModT1> Modèle en alerte de stock".Translate();


			// Runs for each row read. It sets the Apparence of the model cell and of the three
			// icon cells at data[0], data[1] and data[2], which are the first three columns added
			// in InitializeComponent.
			this.browseListe.procGT = delegate (IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item)
			{
				// Custom data 0 is the first SqlAddColSelect value. During creation it is the
				// constant false; otherwise it is returnconcurrencesolde over the row's articles.
				// A true value marks the model cell with Apparence 7, whose tooltip warns of
				// overlapping plans.
				if (Convert.ToBoolean(this.browseListe.GetCustomData(Item, 0)))
				{
					Item.data[bModele.Index].Apparence = 7;
				}
				else
				{
					Item.data[bModele.Index].Apparence = 0;
				}

				if (this._Pos2 == -1)
				{
					this._Pos2 = Reader.GetOrdinal("artstock");
					this._Pos3 = Reader.GetOrdinal("artcde");
					this._Pos4 = Reader.GetOrdinal("artalert");
				}
				// The stock icon follows the sign of artstock. For example, artstock 5 gives 3, -2
				// gives 2, and 0 gives 6, the empty image.
				if (Reader.GetInt32(this._Pos2) > 0)
				{
					Item.data[0].Apparence = 3;
				}
				else if (Reader.GetInt32(this._Pos2) < 0)
				{
					Item.data[0].Apparence = 2;
				}
				else
				{
					Item.data[0].Apparence = 6;
				}

				// Any non-zero artcde gives the order icon (5). At model level artcde counts the
				// criteria on order, so 3 also gives 5.
				if (Reader.GetInt32(this._Pos3) != 0)
				{
					Item.data[1].Apparence = 5;
				}
				else
				{
					Item.data[1].Apparence = 6;
				}

				// artalert packs two bits: alert shifted left by one, plus the stock-minimum flag.
				// A value of 1 means a minimum with no alert and gives 4; 3 means both and gives
				// 2; 0 and 2 fall to the default 6.
				switch (Reader.GetInt32(this._Pos4))
				{
					case 1:
						Item.data[2].Apparence = 4;
						break;
					case 3:
						Item.data[2].Apparence = 2;
						break;
					default:
						Item.data[2].Apparence = 6;
						break;
				}
			};
			// Runs once the metier is attached. In detail mode it first builds the initial filter
			// from the optional payload; in every mode it then hooks the plan events.
			this.EvMetierInit += delegate (object sender, EventArgData e)
			{
				if (this._Detail)
				{
					vChoixSolde.TitreInfo = "Liste des modèles devant être soldé ou promotionné (F2)".Translate();
					// data[0] selects how the filter is built, and data[1] carries the matching
					// payload.
					if (e.Data is object[] data && data.Length > 0)
					{
						switch ((int)data[0])
						{
							case 0: // en masse
								// Mass entry: the whole XML filter is copied from the
								// FilterComponent found in the first element of the payload array.
								this.browseListe.CurrentFilter.XMLFilter = ((Filters.FilterComponent)((object[])data[1])[0]).XMLFilter;
								break;
							case 1: // un seul modèle
								// Single model: every model is excluded and only the identifier in
								// element 1 of the payload is included back.
								this.browseListe.CurrentFilter.ExcludeAll("Modele");
								string mod = (string)((object[])data[1])[1];
								this.browseListe.CurrentFilter.Include("Modele", mod);
								this._Modif = true;
								break;
							case 2: // une selection de modèle
								this.browseListe.CurrentFilter.ExcludeAll("Modele");
								// In this case the payload itself is an array of strings, each
								// included one by one after excluding all.
								string[] mj = (string[])((object[])data[1]);
								for (int k = 0; k < mj.Length; k++)
								{
									string item = mj[k];
									this.browseListe.CurrentFilter.Include("Modele", item);
								}
								this._Modif = true;
								break;
						}
					}
				}
				else
				{
					vChoixSolde.TitreInfo = "Liste des modèles du plan de solde ou de promotion (F2)".Translate();
				}
				// After subscribing, the handler is called once right away so the column
				// visibility matches the current number of markdowns.
				this.Metier.EvChangedNDemarque += this.Metier_EvChangedNDemarque;
				this.Metier_EvChangedNDemarque(this.Metier, EventArgs.Empty);
				// Only the plan list (not detail) reacts. The work goes through BeginInvoke
				// because the event may be raised outside the UI thread. The saved XML filter is
				// applied, and then the query is rebuilt and the list regenerated.
				this.Metier.EvSauvegardeParFiltre += (sender2, ArgEvent) =>
				{
					if (this.Parent != null && !this._Detail)
					{
						this.BeginInvoke(new ThreadStart(delegate
						{
							this.browseListe.CurrentFilter.XMLFilter = ArgEvent.XMLFilter;
							this.browseListe.UpdateForFilter();
							this._CalculQuery(!this.vRadioModele.Checked);
						}));
					}
					// on regenere la liste des modeles

				};
				// Fires after every save. A save started from leaving a row (_SauveClique true) is
				// left alone. Otherwise, in detail mode, the current row is refreshed and the
				// selection moves on.
				this.Metier.EvApresSauvegarde += delegate
				{
					if (this.Parent != null && !this._SauveClique)
					{
						this.BeginInvoke(new ThreadStart(delegate
						{
							if (this._Detail)
							{
								// Last row reached when Selected + 1 >= Count. With 10 items and
								// row 9 selected, 10 >= 10, so the row is refreshed and the
								// end-of-list message is shown instead of moving.
								if (this.browseListe.Selected + 1 >= this.browseListe.Items.Count)
								{
									if (this.browseListe.SelectValide())
									{

										// GeneList is false here, so only the column SQL is
										// recomputed. The creation flag may have changed with the
										// save. ForceRefrechLigne then reloads just this row,
										// limited to the plan's stores.
										this._CalculQuery(!this.vRadioModele.Checked, false);
										this.browseListe.ForceRefrechLigne(this.browseListe.SelectedItem, delegate (DesignProgress.Traitment Source2, Exception Error2, ref bool ExceptionHandled2)
										{
											if (Error2 == null)
											{
												MessageBox.Show(this.FindForm(), "La liste des critères à solder est terminée".Translate(), "Terminer".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
											}
										}, String.Format(" AND a.no_magasin in({0})", StringSQL.GenerationIN(this.Metier.GetMagasinNoMagasins())));
									}
								}
								else
								{
									// on resauve le modele pour avoir la position dans le filtre donc reprendre apres
									if (this.browseListe.SelectValide())
									{

										this._CalculQuery(!this.vRadioModele.Checked, false);
										this.browseListe.ForceRefrechLigne(this.browseListe.SelectedItem, delegate (DesignProgress.Traitment Source2, Exception Error2, ref bool ExceptionHandled2)
										{
											if (Error2 == null)
											{
												// The selection only moves once the refreshed row
												// has loaded without error.
												this.browseListe.Selected = this.browseListe.Selected + 1;
											}
										}, String.Format(" AND a.no_magasin in({0})", StringSQL.GenerationIN(this.Metier.GetMagasinNoMagasins())));
									}
									else
									{
										// on change le modele
										this.browseListe.Selected = this.browseListe.Selected + 1;
									}
								}
								// Reapplies the stock-sheet panel state for the newly selected
								// row.
								this.vAffichierFicheStock_CheckedChanged(this, EventArgs.Empty);
							}
						}));
					}
					// This reset runs right after BeginInvoke has been queued, not after the
					// queued work has finished.
					lock (this)
					{
						this._SauveClique = false;
					}
				};
			};

			// Restores the user's display choices from the PlanSolde form, then enables list
			// generation and builds the first query.
			this.EvReAffectation += (sender, e) =>
			{
				// on recupere le paramettre de la liste
				PlanSolde ps = this.FindForm() as PlanSolde;
				// When a model or a selection was passed in, the criterion level is forced and the
				// saved preference is ignored.
				if (this._Modif)
				{
					this.vRadioModele.Checked = !this._Modif;
				}
				else if (ps != null)
				{
					this.vRadioModele.Checked = ps.LoadTypeListe();
				}
				if (ps != null)
				{
					this.vAffichierFicheStock.Checked = ps.LoadPostFS();
				}
				// The two level radios are kept opposite, since vRadioModele.Checked alone decides
				// IsCritMod everywhere else.
				this.vRadioCritMod.Checked = !this.vRadioModele.Checked;

				// Must be set before _CalculQuery, otherwise GeneListe is skipped and the list
				// stays empty.
				this._Init = true;

				this._CalculQuery(!this.vRadioModele.Checked);
				this.vAffichierFicheStock_CheckedChanged(this, EventArgs.Empty);
				this.vAffichierFicheStock.Visible = this._Detail;
			};
		}

		#region avec modif possible des entetes
		/// <summary>
		/// Formats a price cell. Two values are a price and a symbol. Three values are min, max and
		/// symbol: for example 20, 20, symbol gives one price, while 15, 20, symbol gives "15 à
		/// 20", each part formatted by PPrix. Any other count gives an empty string.
		/// </summary>
		private string Ps(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
		{
			if (Reader.Length == 2)
				return ProcedureFormatage.PPrix(UserParams, IDonneeTransform, Reader);
			else if (Reader.Length == 3)
			{
				decimal Min = Convert.ToDecimal(Reader[0]);
				decimal Max = Convert.ToDecimal(Reader[1]);
				if (Min == Max)
					return ProcedureFormatage.PPrix(UserParams, IDonneeTransform, new object[] { Min, Reader[2] });
				else
					return ProcedureFormatage.PPrix(UserParams, IDonneeTransform, new object[] { Min, Reader[2] }) + " à " + ProcedureFormatage.PPrix(UserParams, null, new object[]{ Max, Reader[2] });
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Formats a percentage cell from one value, or from a min and a max. For example, 0.3 and
		/// 0.3 show one percentage, while 0.3 and 0.5 show two percentages joined by "à". Any other
		/// count gives an empty string.
		/// </summary>
		private string Pp(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
		{
			if (Reader.Length == 1)
				return String.Format("{0:p}", Reader[0]);
			else if (Reader.Length == 2)
			{
				decimal Min = Convert.ToDecimal(Reader[0]);
				decimal Max = Convert.ToDecimal(Reader[1]);
				if (Min == Max)
					return String.Format("{0:p}", Min);
				else
					return String.Format("{0:p} à {1:p}", Min, Max);
			}
			else
			{
				return "";
			}
		}
		#endregion

		#region interface
		/// <summary>
		/// Hides the base Metier property and casts the block's metier to MetierSolde. It throws if
		/// another metier type is attached.
		/// </summary>
		public new MetierSolde Metier
		{
			get { return (MetierSolde)base._GetMetier.Metier; }
		}
		#endregion

		#region gestion des modifications des entete pvs n °...
		/// <summary>
		/// Shows only as many markdown columns as the plan has markdowns; the first pair is never
		/// hidden here. For example, with 3 markdowns, bP4 to bP6 and bPvs4 to bPvs6 are hidden.
		/// </summary>
		private void Metier_EvChangedNDemarque(object sender, EventArgs e)
		{
			int nDemarque = this.Metier.GetSoldeEnteteNDemarque();

			// BeginUpdate is paired with EndUpdate in finally so the list is never left frozen.
			this.browseListe.BeginUpdate();
			try
			{
				this.bP2.NonVisible = nDemarque < 2;
				this.bPvs2.NonVisible = nDemarque < 2;
				this.bP3.NonVisible = nDemarque < 3;
				this.bPvs3.NonVisible = nDemarque < 3;
				this.bP4.NonVisible = nDemarque < 4;
				this.bPvs4.NonVisible = nDemarque < 4;
				this.bP5.NonVisible = nDemarque < 5;
				this.bPvs5.NonVisible = nDemarque < 5;
				this.bP6.NonVisible = nDemarque < 6;
				this.bPvs6.NonVisible = nDemarque < 6;
			}
			finally
			{
				this.browseListe.EndUpdate();
			}

			this.browseListe.Invalidate();
		}
		#endregion

		#region calcul des query de la liste
		/// <summary>
		/// permet de calculer les query en fonction des filtres
		/// </summary>
		private void _CalculQuery(bool IsCritMod, bool GeneList = true)
		{
			// Remembers whether bCodeRef was visible before it is reformatted with or without the
			// criterion alias, and shows it again afterwards if it was.
			bool cache = this.bCodeRef.IsCacher();

			if (IsCritMod)
				AutoFormat.ForceFormat(this.bCodeRef, FormatHeaderType.CodeRefLibelleModele, "m", "c");
			else
				AutoFormat.ForceFormat(this.bCodeRef, FormatHeaderType.CodeRefLibelleModele, "m");

			if (!cache) this.bCodeRef.Montrer();

			this.browseListe.BeginUpdate();
			try
			{
				// Starts from the model and LEFT JOINs down to criterion, article and store, so
				// models without articles still produce a row. Every alias used by the column SQL
				// must be declared here.
				StringBuilder tabelleajouter = new StringBuilder();
				tabelleajouter.Append("modele AS m ");
				tabelleajouter.Append("LEFT JOIN categorie1 AS c1 ON(c1.no_categorie1 = m.no_categorie1) ");
				tabelleajouter.Append("LEFT JOIN categorie2 AS c2 ON(c2.no_categorie2 = m.no_categorie2) ");
				tabelleajouter.Append("LEFT JOIN categorie3 AS c3 ON(c3.no_categorie3 = m.no_categorie3) ");
				tabelleajouter.Append("LEFT JOIN categorie4 AS c4 ON(c4.no_categorie4 = m.no_categorie4) ");
				tabelleajouter.Append("LEFT JOIN marque AS mar ON(mar.no_marque = m.no_marque) ");
				tabelleajouter.Append("LEFT JOIN sous_famille AS sf ON(sf.no_sous_famille = m.no_sous_famille) ");
				tabelleajouter.Append("LEFT JOIN critmod AS c ON(m.no_modele = c. no_modele) ");
				tabelleajouter.Append("LEFT JOIN article AS a ON(a.no_critmod = c.no_critmod) ");
				tabelleajouter.Append("LEFT JOIN magasin AS ma ON(ma.no_magasin = a.no_magasin) ");

				// Column SQL, joins and WHERE are replaced while holding the list's SQL mutex,
				// after calling CancelClose.
				this.browseListe.CancelClose();
				lock (this.browseListe._MutexSQL)
				{
					// A plan being created has no saved prices, so every markdown column selects
					// constant zeros and the overlap flag is false.
					if (this.Metier.IsCreation())
					{
						this.bP1.ChampSQL = "'0', '0'";
						this.bPvs1.ChampSQL = "'0', '0', ma.t_symbole";
						this.bP2.ChampSQL = "'0', '0'";
						this.bPvs2.ChampSQL = "'0', '0', ma.t_symbole";
						this.bP3.ChampSQL = "'0', '0'";
						this.bPvs3.ChampSQL = "'0', '0', ma.t_symbole";
						this.bP4.ChampSQL = "'0', '0'";
						this.bPvs4.ChampSQL = "'0', '0', ma.t_symbole";
						this.bP5.ChampSQL = "'0', '0'";
						this.bPvs5.ChampSQL = "'0', '0', ma.t_symbole";
						this.bP6.ChampSQL = "'0', '0'";
						this.bPvs6.ChampSQL = "'0', '0', ma.t_symbole";
						this.browseListe.SqlAddColSelect = "false :: boolean, MIN(c.no_critmod), m.unite, m.tailleenvente, m.no_modele, array_accum(c.no_critmod)";
					}
					else
					{
						// Discount = 1 - SDIV(markdown price, base price), where the base price is
						// pvaht or pva depending on the store. A missing markdown price falls back
						// to the base, which gives 0. For example, base 50 and pvs1 35 give 1 -
						// 0.7 = 0.3.
						this.bP1.ChampSQL = "MIN(1 - SDIV(COALESCE(sp.pvs1, CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END)), MAX(1 - SDIV(COALESCE(sp.pvs1, CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END))";
						this.bPvs1.ChampSQL = "qteachat(m.unite, MIN(COALESCE(sp.pvs1, 0)), m.tailleenvente, unitepv(m.unite) :: integer), qteachat(m.unite, MAX(COALESCE(sp.pvs1, 0)), m.tailleenvente, unitepv(m.unite) :: integer), ma.t_symbole";
						this.bP2.ChampSQL = "MIN(1 - SDIV(COALESCE(sp.pvs2, CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END)), MAX(1 - SDIV(COALESCE(sp.pvs2,CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END))";
						this.bPvs2.ChampSQL = "qteachat(m.unite, MIN(COALESCE(sp.pvs2, 0)), m.tailleenvente, unitepv(m.unite) :: integer), qteachat(m.unite, MAX(COALESCE(sp.pvs2, 0)), m.tailleenvente, unitepv(m.unite) :: integer), ma.t_symbole";
						this.bP3.ChampSQL = "MIN(1 - SDIV(COALESCE(sp.pvs3, CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END)), MAX(1 - SDIV(COALESCE(sp.pvs3, CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END))";
						this.bPvs3.ChampSQL = "qteachat(m.unite, MIN(COALESCE(sp.pvs3, 0)), m.tailleenvente, unitepv(m.unite) :: integer), qteachat(m.unite, MAX(COALESCE(sp.pvs3, 0)), m.tailleenvente, unitepv(m.unite) :: integer), ma.t_symbole";
						this.bP4.ChampSQL = "MIN(1 - SDIV(COALESCE(sp.pvs4, CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END)), MAX(1 - SDIV(COALESCE(sp.pvs4, CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END))";
						this.bPvs4.ChampSQL = "qteachat(m.unite, MIN(COALESCE(sp.pvs4, 0)), m.tailleenvente, unitepv(m.unite) :: integer), qteachat(m.unite, MAX(COALESCE(sp.pvs4, 0)), m.tailleenvente, unitepv(m.unite) :: integer), ma.t_symbole";
						this.bP5.ChampSQL = "MIN(1 - SDIV(COALESCE(sp.pvs5, CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END)), MAX(1 - SDIV(COALESCE(sp.pvs5, CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END))";
						this.bPvs5.ChampSQL = "qteachat(m.unite, MIN(COALESCE(sp.pvs5, 0)), m.tailleenvente, unitepv(m.unite) :: integer), qteachat(m.unite, MAX(COALESCE(sp.pvs5, 0)), m.tailleenvente, unitepv(m.unite) :: integer), ma.t_symbole";
						this.bP6.ChampSQL = "MIN(1 - SDIV(COALESCE(sp.pvs6, CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END)), MAX(1 - SDIV(COALESCE(sp.pvs6, CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END), CASE WHEN ma.enpvht THEN COALESCE(a.pvaht, 0) ELSE a.pva END))";
						this.bPvs6.ChampSQL = "qteachat(m.unite, MIN(COALESCE(sp.pvs6, 0)), m.tailleenvente, unitepv(m.unite) :: integer), qteachat(m.unite, MAX(COALESCE(sp.pvs6, 0)), m.tailleenvente, unitepv(m.unite) :: integer), ma.t_symbole";


						// In the plan list the plan condition goes into WHERE, keeping only rows
						// in the plan. In the detail list the plan and quarantaine tests sit in
						// the join, so articles outside the plan still appear with sp null, which
						// the "outside the plan" filter relies on.
						if (!this._Detail)
						{
							tabelleajouter.Append("LEFT JOIN soldemagasin AS sm ON(a.no_magasin = sm.no_magasin) ");
						}
						else
						{
							tabelleajouter.AppendFormat("LEFT JOIN soldemagasin AS sm ON(a.no_magasin = sm.no_magasin AND sm.no_soldeentete = {0} AND sm.quarantaine = 0) ", this.Metier.GetSoldeEnteteNoSoldeEntete());
						}
						tabelleajouter.Append("LEFT JOIN soldeprix AS sp ON(a.no_article = sp.no_article AND sp.no_soldemagasin = sm.no_soldemagasin AND sp.quarantaine = 0) ");
						// Adds six custom values per row: 0 is the overlap flag read by procGT, 1
						// is the lowest critmod, and 4 is no_modele. Indexes 1 and 4 are used to
						// reselect the row after a regeneration.
						this.browseListe.SqlAddColSelect = String.Format("returnconcurrencesolde(array_accum(sp.no_article) :: bigint[], {0}), MIN(c.no_critmod), m.unite, m.tailleenvente, m.no_modele, array_accum(c.no_critmod)", this.Metier.GetSoldeEnteteNoSoldeEntete());
					}
					string data = "";

					// Criterion level: the levels, season and collection are joined per criterion,
					// each criterion is its own row keyed by c.no_critmod, and the icon columns
					// read that criterion's counters directly.
					if (IsCritMod)
					{
						tabelleajouter.Append("LEFT JOIN niveau1 AS n1 ON(n1.no_niveau1 = c.no_niveau1) ");
						tabelleajouter.Append("LEFT JOIN niveau2 AS n2 ON(n2.no_niveau2 = c.no_niveau2) ");
						tabelleajouter.Append("LEFT JOIN niveau3 AS n3 ON(n3.no_niveau3 = c.no_niveau3) ");
						tabelleajouter.Append("LEFT JOIN niveau4 AS n4 ON(n4.no_niveau4 = c.no_niveau4) ");
						tabelleajouter.Append("LEFT JOIN saison AS s ON(s.no_saison = c.no_saison) ");
						tabelleajouter.Append("LEFT JOIN collection as col ON(col.no_collection = c.no_collection) ");

						this.bModele.ChampSQL = "m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle";
						int cp = 1;
						// The bModele ContextData holds the four level sub-columns. They get n1 to
						// n4 labels in order, with the user's level captions applied through
						// PDisplay.
						foreach (BrowseColumnHeader bch in (BrowseColumnHeader[])bModele.ContextData)
						{
							bch.ChampSQL = String.Format("n{0}.libelle", cp);
							switch (cp)
							{
								case 1:
									AutoFormat.PDisplay(bch, Parametre.CurrentUser.Params.Comportement.UNiveau1);
									break;
								case 2:
									AutoFormat.PDisplay(bch, Parametre.CurrentUser.Params.Comportement.UNiveau2);
									break;
								case 3:
									AutoFormat.PDisplay(bch, Parametre.CurrentUser.Params.Comportement.UNiveau3);
									break;
								case 4:
									AutoFormat.PDisplay(bch, Parametre.CurrentUser.Params.Comportement.UNiveau4);
									break;
							}
							cp++;
							bch.NonVisible = false;
						}

						this.bSaison.ChampSQL = "s.libelle";
						this.bCollection.ChampSQL = "col.libelle";
						this.bLibelleCrit.ChampSQL = "c.libelle";

						this.bSaison.NonVisible = false;
						this.bCollection.NonVisible = false;
						this.bLibelleCrit.NonVisible = false;

						this.browseListe.SqlChampDeReference = "c.no_critmod";
						// Packs the alert flag into bit 1 and the stock-minimum flag into bit 0,
						// which gives the values 0 to 3 decoded by procGT.
						this.bTagSTM.ChampSQL = "((case when c.t_n_artenalerte <> 0 then 1 ELSE 0 END) << 1) + (case when c.t_n_artavecstockmin <> 0 then 1 ELSE 0 END) AS artalert, ''";
						this.bTagStock.ChampSQL = "c.t_n_artenstock AS artstock, ''";
						this.bTagCde.ChampSQL = "(case when c.t_n_artencde <> 0 then 1 ELSE 0 END) AS artcde, ''";

						// Keeps the current row's critmod (custom data 1) so GeneListe can
						// reselect it.
						if (this.browseListe.SelectValide())
						{
							data = Convert.ToString(this.browseListe.GetCustomData(1));
						}
					}
					else
					{
						// Model level: the criterion columns are blanked and hidden, and the icon
						// values are aggregated over all criteria of the model.
						this.bModele.ChampSQL = "m.code_modele, '', '', '', ''";
						int cp = 1;
						foreach (BrowseColumnHeader bch in (BrowseColumnHeader[])bModele.ContextData)
						{
							bch.ChampSQL = String.Format("''", cp);
							bch.NonVisible = true;
							cp++;
						}

						this.bSaison.ChampSQL = "''";
						this.bCollection.ChampSQL = "''";
						this.bLibelleCrit.ChampSQL = "''";

						this.bSaison.NonVisible = true;
						this.bCollection.NonVisible = true;
						this.bLibelleCrit.NonVisible = true;

						// Each bit is taken with MAX on its own. For example, one criterion in
						// alert (2) and another with only a minimum (1) give 2 + 1 = 3.
						this.bTagSTM.ChampSQL = "MAX(((case when c.t_n_artenalerte <> 0 then 1 ELSE 0 END) << 1)) + max((case when c.t_n_artavecstockmin <> 0 then 1 ELSE 0 END)) AS artalert, ''";
						this.bTagStock.ChampSQL = "SUM(c.t_n_artenstock) AS artstock, ''";
						this.bTagCde.ChampSQL = "SUM(case when c.t_n_artencde <> 0 then 1 ELSE 0 END) AS artcde, ''";
						this.browseListe.SqlChampDeReference = "m.no_modele";
						if (this.browseListe.SelectValide())
						{
							// At model level the row is reselected by its no_modele, custom data
							// 4.
							data = Convert.ToString(this.browseListe.GetCustomData(4));
						}
					}
					this.browseListe.Invalidate();

					this.browseListe.SqlAddTable = tabelleajouter.ToString();
					// The plan list shows only articles of the selected stores that belong to this
					// plan, except during creation, when only the store list applies.
					if (!this._Detail)
					{
						if (!this.Metier.IsCreation())
						{
							this.browseListe.SqlAddWhere = String.Format("a.no_magasin in({0}) AND sm.no_soldeentete = {1} AND sp.no_soldemagasin = sm.no_soldemagasin", StringSQL.GenerationIN(this.Metier.GetMagasinNoMagasins()), this.Metier.GetSoldeEnteteNoSoldeEntete());
						}
						else
						{
							this.browseListe.SqlAddWhere = String.Format("a.no_magasin in({0})", StringSQL.GenerationIN(this.Metier.GetMagasinNoMagasins()));
						}
					}
					else
					{
						// Detail list: the quick-filter radios pick the WHERE clause.
						// sp.no_article being null or not null tells whether an article is in the
						// plan.
						if (this.vRadioNormal.Checked)
						{
							this.browseListe.SqlAddWhere = String.Format("a.no_magasin in({0})", StringSQL.GenerationIN(this.Metier.GetMagasinNoMagasins()));
						}
						else if (this.vRSeulModeleDuPlan.Checked)
						{
							if (this.Metier.IsCreation())
							{
								// During creation no article is in the plan yet, so the store list
								// is replaced by 0.
								this.browseListe.SqlAddWhere = String.Format("a.no_magasin in({0})", 0);
							}
							else
							{
								this.browseListe.SqlAddWhere = String.Format("a.no_magasin in({0}) AND sp.no_article is not null", StringSQL.GenerationIN(this.Metier.GetMagasinNoMagasins()));
							}
						}
						else if (this.vRSansModeleDuPlan.Checked)
						{
							if (this.Metier.IsCreation())
							{
								this.browseListe.SqlAddWhere = String.Format("a.no_magasin in({0})", StringSQL.GenerationIN(this.Metier.GetMagasinNoMagasins()));
							}
							else
							{
								this.browseListe.SqlAddWhere = String.Format("a.no_magasin in({0}) AND sp.no_article is null", StringSQL.GenerationIN(this.Metier.GetMagasinNoMagasins()));
							}
						}
					}
					// GeneListe runs only once initialized and visible, and only when the caller
					// asks for it. Callers pass false when they refresh a single row themselves.
					// data carries the identifier to reselect.
					if ((this._Init && this.Visible) && (GeneList))
					{
						this.browseListe.GeneListe(data);
					}
				}
			}
			finally
			{
				this.browseListe.EndUpdate();
			}
		}
		#endregion

		/// <summary>
		/// Also called from vRadioNormal_Click to rebuild after a quick-filter change. The level is
		/// saved on the form unless it was forced by _Modif.
		/// </summary>
		private void vRadioModele_CheckedChanged(object sender, EventArgs e)
		{
			if (this._Init)
			{
				this._CalculQuery(!this.vRadioModele.Checked);
			}

			if(!this._Modif)
			{
				PlanSolde ps = this.FindForm() as PlanSolde;
				if(ps != null)
				{
					ps.SauvTypeListe(!this.vRadioModele.Checked);
				}
			}
		}

		/// <summary>
		/// Detail list only: loads the selected criterion or model into the metier inside a
		/// Traitment, or clears it when no row is valid.
		/// </summary>
		private void browseListe_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.Parent != null && this._Detail && this.Visible)
			{
				if (this.browseListe.SelectValide())
				{
					// The level and reference are copied before the Traitment starts, so a later
					// selection change cannot alter what gets loaded.
					bool iscritmod = !this.vRadioModele.Checked;
					string no = Convert.ToString(this.browseListe.ChampDeReference);
					Traitment t = new Traitment();
					t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
					{
						if (iscritmod)
						{
							this.Metier.LoadCritMod((ContexteMetier)new ContexteFrontEnd(Source), no);
						}
						else
						{
							this.Metier.LoadModele((ContexteMetier)new ContexteFrontEnd(Source), no);
						}
					};
					t.BeginExecute(this.FindForm());
				}
				else
				{
					this.Metier.ClearModele();
				}
			}
		}

		/// <summary>
		/// Empties the metier's model before the list is regenerated, so no stale row stays loaded.
		/// </summary>
		private void browseListe_EventAvantGesliste(object sender, EventArgs e)
		{
			if (this.Parent != null && this._Detail && this.Visible)
			{
				this.Metier.ClearModele();
			}
		}

		/// <summary>
		/// Barcode or code search: the current results are cancelled, the filter is reset to the
		/// found criterion's number alone under the Modele field, and the list is regenerated with
		/// that row selected.
		/// </summary>
		private void vTextBoxCB_EvRechercheTerminee(object sender, EventArgsSelect e)
		{
			norteRo.QueVeuxTu.RetourArticle retour = (norteRo.QueVeuxTu.RetourArticle)e.Parametre;
			string fname = "Modele";

			// on vide les resultats en cours
			this.browseListe.CancelRecherche();

			FilterComponent fc = this.browseListe.CurrentFilter;
			// With no current filter the search result is dropped.
			if (fc == null)
				return;
			fc.ResetFilter();
			fc.ExcludeAll(fname);
			fc.Include(fname, retour.No_CritMod.ToString());

			this.browseListe.SetFilters(fc.XMLFilter, "");
			this.browseListe.ActiveFocus = true;
			this.browseListe.GeneListe(retour.No_CritMod);
		}

		/// <summary>
		/// Plan list only: opens the price panel of the same PlanSolde, filtered on the
		/// double-clicked row.
		/// </summary>
		private void browseListe_DoubleClick(object sender, EventArgs e)
		{
			if (!this._Detail)
			{
				PlanSolde ps = this.FindForm() as PlanSolde;
				if (ps != null)
				{
					// The price panel holds another BlockListeSolde. Its filter is emptied and
					// every model excluded before only the wanted identifiers are included.
					var blocklistesolde = (BlockListeSolde)ps._Prix.BlockListe.Block;
					blocklistesolde.browseListe.CurrentFilter.XMLFilter = "";
					blocklistesolde.browseListe.CurrentFilter.ExcludeAll("Modele");
					bool inc = !this.vRadioModele.Checked;
					string no = Convert.ToString(this.browseListe.ChampDeReference);
					// At criterion level the reference already is a critmod and is included
					// directly. At model level the model's critmods must first be read from the
					// database.
					if (inc)
					{
						blocklistesolde.browseListe.CurrentFilter.Include("Modele", no);
						this.ForcePanneaux(new BlockParametre.ParametreIBlock[] { ps._Mass, ps._Prix });
					}
					else
					{
						List<long> listecritmod = new List<long>();
						Traitment t = new Traitment();
						t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
						{
							SQLDirectReader read = new SQLDirectReader(SGBDM.ListeConnexions, String.Format("SELECT no_critmod FROM critmod WHERE no_modele = {0}", long.Parse(no)));
							read.DatasTraitment += delegate (SQLDirectReader reader, SQLReaderResult data)
							{
								while (data.DataReader.Read())
								{
									// CancelCheck is called on each row read so a cancelled
									// Traitment stops the loop.
									read.CancelCheck();
									listecritmod.Add(data.DataReader.GetInt64(0));
								}
							};
							read.Execute(Source);
						};
						t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
						{
							if (Error == null)
							{
								// The filter is completed and the panels switched only if the read
								// ended without error.
								foreach (long item in listecritmod)
								{
									string mod = item.ToString();
									blocklistesolde.browseListe.CurrentFilter.Include("Modele", mod);
								}
								this.ForcePanneaux(new BlockParametre.ParametreIBlock[] { ps._Mass, ps._Prix });
							}
						};
						t.BeginExecute(this.FindForm());
					}
				}
			}
		}


		/// <summary>
		/// Detail list: before the selection leaves a row that is being edited or created, the
		/// metier is saved in a Traitment and the row left behind is refreshed afterwards.
		/// </summary>
		private void browseListe_EvAvantSelectedIndexChanged(object sender, CancelEventArgs e)
		{
			if(this._Detail)
			{
				BListViewItem item = null;
				if(this.browseListe.SelectValide())
				{
					item = this.browseListe.SelectedItem;
				}

				if(item != null && this.Metier.IsSaisie)
				{
					if (this.Metier.IsModification() || this.Metier.IsCreation())
					{
						Traitment save = new Traitment();
						save.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
						{
							lock (this)
							{
								// Marks this save so the EvApresSauvegarde handler does not move
								// the selection a second time.
								this._SauveClique = true;
							}
							this.Metier.Sauvegarde(new LienSGBDM.ContexteFrontEnd(Source), true);
							// After a creation save, the block is given the new plan number so
							// later reloads target the saved plan.
							this._GetMetier.SetNo(this.Metier.GetSoldeEnteteNo_SoldeEntete());
						};
						save.TraitmentComplete += delegate (Traitment Source, Exception Error, ref Boolean ExceptionHandled)
						{
							if (Error == null)
							{
								// The column SQL is rebuilt without regenerating, since the
								// creation state may have changed, and then only the row that was
								// left is reloaded.
								this._CalculQuery(!this.vRadioModele.Checked, false);
								this.browseListe.ForceRefrechLigne(item, delegate (DesignProgress.Traitment Source2, Exception Error2, ref bool ExceptionHandled2)
								{
								}, String.Format(" AND a.no_magasin in({0})", StringSQL.GenerationIN(this.Metier.GetMagasinNoMagasins())));
							}
						};
						save.BeginExecute(this.FindForm());

					}
				}
			}
		}
        
		/// <summary>
		/// Shared by the three quick-filter radios. _Niveau blocks a rebuild when the already
		/// active filter is clicked again.
		/// </summary>
		private void vRadioNormal_Click(object sender, EventArgs e)
		{
			if(this._Niveau != 0 && this.vRadioNormal.Checked)
			{
				this._Niveau = 0;
				this.vRadioModele_CheckedChanged(sender, e);
			}
			else if(this._Niveau != 1 && this.vRSeulModeleDuPlan.Checked)
			{
				this._Niveau = 1;
				this.vRadioModele_CheckedChanged(sender, e);
			}
			else if(this._Niveau != 2 && this.vRSansModeleDuPlan.Checked)
			{
				this._Niveau = 2;
				this.vRadioModele_CheckedChanged(sender, e);
			}
		}

		/// <summary>
		/// F2 moves the focus to the list and consumes the key when the block sits in a form,
		/// matching the "(F2)" shown in the title.
		/// </summary>
		public override bool OnProcessCmdKeyInterne(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F2)
			{
				if (this.FindForm() != null)
				{
					this.browseListe.Focus();
					return true;
				}
				return base.OnProcessCmdKeyInterne(ref msg, keyData);
			}

			return base.OnProcessCmdKeyInterne(ref msg, keyData);
		}

		/// <summary>
		/// When the mass markdown block of the same PlanSolde is displayed, its filter control is
		/// given this list's current XML filter.
		/// </summary>
		private void browseListe_FilterChange(Browse.Browse source, FilterComponent Filter)
		{
			PlanSolde ps = this.FindForm() as PlanSolde;
			if (ps != null && ps._BSoldeEnMasse.Parent != null)
			{
				// on forcie les filtres
				ps._BSoldeEnMasse.filtersControl1.ExtractComponent.XMLFilter = this.browseListe.CurrentFilter.XMLFilter;
				ps._BSoldeEnMasse.filtersControl1.Invalidate();
			}
		}

		#region affichage de la fiche stock
		/// <summary>
		/// The stock-sheet panel is shown only for the visible detail list, and the choice is saved
		/// on the PlanSolde form.
		/// </summary>
		private void vAffichierFicheStock_CheckedChanged(object sender, EventArgs e)
		{
			if (this._Init && this.Parent != null && this.Visible)
			{
				if (this.Visible && this._Detail)
				{
					this._GetMetier.PanelOnOff = this.vAffichierFicheStock.Checked;
				}
				else
				{
					this._GetMetier.PanelOnOff = false;
				}
				// The button caption follows the check state, so it always names the action a
				// click will do.
				this.vAffichierFicheStock.Text = this.vAffichierFicheStock.Checked ? "Cacher la fiche stock".Translate() : "Afficher la fiche stock".Translate();
				PlanSolde ps = this.FindForm() as PlanSolde;
				if (ps != null)
				{
					ps.SauvPostFS(this.vAffichierFicheStock.Checked);
				}
			}
		}
		#endregion

		#region Code généré par le Concepteur de composants
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Its ContextData holds the four level sub-columns that _CalculQuery fills or hides.
		/// </summary>
		private BrowseColumnHeader bModele;
		private BrowseColumnHeader bMarque;
		private BrowseColumnHeader bRfs;
		private BrowseColumnHeader bPvs1;
		private BrowseColumnHeader bPvs2;
		private BrowseColumnHeader bPvs3;
		private BrowseColumnHeader bPvs4;
		private BrowseColumnHeader bPvs5;
		private BrowseColumnHeader bPvs6;
		private BrowseColumnHeader bP1;
		private BrowseColumnHeader bP2;
		private BrowseColumnHeader bP3;
		private BrowseColumnHeader bP4;
		private BrowseColumnHeader bP5;
		private BrowseColumnHeader bP6;
		private BrowseColumnHeader bCategorie1;
		private BrowseColumnHeader bCategorie2;
		private BrowseColumnHeader bCategorie3;
		private BrowseColumnHeader bCategorie4;
		private BrowseColumnHeader bSaison;
		private BrowseColumnHeader bCollection;
		private BrowseColumnHeader bLibelleModele;
		private BrowseColumnHeader bLibelleCrit;
		private BrowseColumnHeader bPvA;
		private VRadioButton vRadioCritMod;
		private VRadioButton vRadioModele;
		/// <summary>
		/// vChoixSolde's TitreInfo is replaced in EvMetierInit depending on the mode.
		/// </summary>
		protected VChoixBouton vChoixSolde;
		private ControlCode vTextBoxCB;
		private BStyle bStyle1;
		private BStyle bStyle2;
		private System.Windows.Forms.ImageList imageList;
		private VPanel vPanel1;
		private VTooltip vTooltip1;
		private BrowseColumnHeader bTagStock;
		private BrowseColumnHeader bTagCde;
		private BrowseColumnHeader bTagSTM;
		private BStyle bStyle3;
		private BStyle bStyle4;
		private BStyle bStyle5;
		private BStyle bStyle6;
		/// <summary>
		/// Made visible only in detail mode, by the constructor.
		/// </summary>
		private VPanel vPFiltreRapide;
		private VRadioButton vRSansModeleDuPlan;
		private VRadioButton vRSeulModeleDuPlan;
		private VRadioButton vRadioNormal;
		private VCheckBox vAffichierFicheStock;
		private BrowseColumnHeader bCodeRef;

		/// <summary>
		/// Disposes the designer container and then lets the base block dispose the list.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The column order given here puts bTagStock, bTagCde and bTagSTM at positions 0, 1 and 2,
		/// which procGT addresses directly as Item.data[0] to data[2]. The StyleCase order pairs
		/// bStyle1 to bStyle6 with image indexes 0 to 5.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bTagStock = new BrowseColumnHeader();
			this.bTagCde = new BrowseColumnHeader();
			this.bTagSTM = new BrowseColumnHeader();
			this.bP2 = new BrowseColumnHeader();
			this.bPvs2 = new BrowseColumnHeader();
			this.bModele = new BrowseColumnHeader();
			this.bMarque = new BrowseColumnHeader();
			this.bRfs = new BrowseColumnHeader();
			this.bPvs1 = new BrowseColumnHeader();
			this.bPvs3 = new BrowseColumnHeader();
			this.bPvs4 = new BrowseColumnHeader();
			this.bPvs5 = new BrowseColumnHeader();
			this.bPvs6 = new BrowseColumnHeader();
			this.bP1 = new BrowseColumnHeader();
			this.bP3 = new BrowseColumnHeader();
			this.bP4 = new BrowseColumnHeader();
			this.bP5 = new BrowseColumnHeader();
			this.bP6 = new BrowseColumnHeader();
			this.bCategorie1 = new BrowseColumnHeader();
			this.bCategorie2 = new BrowseColumnHeader();
			this.bCategorie4 = new BrowseColumnHeader();
			this.bCategorie3 = new BrowseColumnHeader();
			this.bSaison = new BrowseColumnHeader();
			this.bCollection = new BrowseColumnHeader();
			this.bLibelleModele = new BrowseColumnHeader();
			this.bLibelleCrit = new BrowseColumnHeader();
			this.bPvA = new BrowseColumnHeader();
			this.vChoixSolde = new VChoixBouton();
			this.vRadioCritMod = new VRadioButton();
			this.vRadioModele = new VRadioButton();
			this.vTextBoxCB = new ControlCode();
			this.bStyle1 = new BStyle();
			this.bStyle2 = new BStyle();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.vPanel1 = new VPanel();
			this.vTooltip1 = new VTooltip();
			this.vPFiltreRapide = new VPanel();
			this.vRSansModeleDuPlan = new VRadioButton();
			this.vRSeulModeleDuPlan = new VRadioButton();
			this.vRadioNormal = new VRadioButton();
			this.vAffichierFicheStock = new VCheckBox();
			this.bStyle3 = new BStyle();
			this.bStyle4 = new BStyle();
			this.bStyle5 = new BStyle();
			this.bStyle6 = new BStyle();
			this.bCodeRef = new BrowseColumnHeader();
			this.vPanel1.SuspendLayout();
			this.vPFiltreRapide.SuspendLayout();
			this.SuspendLayout();
			// 
			// browseListe
			// 
			this.browseListe.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			this.browseListe.Columns.AddRange(new BColumnHeader[] {
				this.bTagStock,
				this.bTagCde,
				this.bTagSTM,
				this.bModele,
				this.bPvA,
				this.bP1,
				this.bPvs1,
				this.bP2,
				this.bPvs2,
				this.bP3,
				this.bPvs3,
				this.bP4,
				this.bPvs4,
				this.bP5,
				this.bPvs5,
				this.bP6,
				this.bPvs6,
				this.bMarque,
				this.bRfs,
				this.bCategorie1,
				this.bCategorie2,
				this.bCategorie3,
				this.bCategorie4,
				this.bSaison,
				this.bCollection,
				this.bLibelleModele,
				this.bLibelleCrit,
				this.bCodeRef});
			this.browseListe.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browseListe.GuidBrowse = "{03492DD0-F594-41B0-8532-96904E2E2774}";
			this.browseListe.Join_collapse_limit = 18;
			this.browseListe.LigneTotal = false;
			this.browseListe.Location = new System.Drawing.Point(0, 146);
			this.browseListe.SauveFiltre = false;
			this.browseListe.Size = new System.Drawing.Size(584, 178);
			this.browseListe.SmallImageList = this.imageList;
			this.browseListe.StyleCase.AddRange(new BStyle[] {
				this.bStyle1,
				this.bStyle2,
				this.bStyle3,
				this.bStyle4,
				this.bStyle5,
				this.bStyle6});
			this.browseListe.Tailleligne = 18;
			this.vTooltip1.SetToolTip(this.browseListe, "");
			this.browseListe.FilterChange += new Browse.Browse.FilterChangeEventHandler(this.browseListe_FilterChange);
			this.browseListe.EventAvantGesliste += new System.EventHandler(this.browseListe_EventAvantGesliste);
			this.browseListe.SelectedIndexChanged += new BListView.PSelectedIndexChanged(this.browseListe_SelectedIndexChanged);
			this.browseListe.EvAvantSelectedIndexChanged += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.browseListe_EvAvantSelectedIndexChanged);
			this.browseListe.DoubleClick += new System.EventHandler(this.browseListe_DoubleClick);
			// 
			// bTagStock
			// 
			this.bTagStock.AutoGt = true;
			this.bTagStock.ChampSQL = "c.t_n_artenstock AS artstock, \'\'";
			this.bTagStock.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTagStock.ColForeColor = System.Drawing.Color.Black;
			this.bTagStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTagStock.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bTagStock.FormatChamp = ColumnCasing.CASE_IMAGE;
			this.bTagStock.IconPackImg = null;
			this.bTagStock.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bTagStock.InfoToolTip = "Marque les modèles en stock";
			this.bTagStock.ListView = this.browseListe;
			this.bTagStock.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bTagStock.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTagStock.Text = "Stock";
			this.bTagStock.Width = 20;
			// 
			// bTagCde
			// 
			this.bTagCde.AutoGt = true;
			this.bTagCde.ChampSQL = "(case when c.t_n_artencde <> 0 then 1 ELSE 0 END) AS artcde, \'\'";
			this.bTagCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTagCde.ColForeColor = System.Drawing.Color.Black;
			this.bTagCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTagCde.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bTagCde.FormatChamp = ColumnCasing.CASE_IMAGE;
			this.bTagCde.IconPackImg = null;
			this.bTagCde.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bTagCde.InfoToolTip = "Marque les modèles en commande";
			this.bTagCde.ListView = this.browseListe;
			this.bTagCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bTagCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTagCde.Text = "Commande";
			this.bTagCde.Width = 20;
			// 
			// bTagSTM
			// 
			this.bTagSTM.AutoGt = true;
			this.bTagSTM.ChampSQL = "((case when c.t_n_artenalerte <> 0 then 1 ELSE 0 END) << 1) + (case when c.t_n_artavecstockmin <> 0 then 1 ELSE 0 END) AS artalert, \'\'";
			this.bTagSTM.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTagSTM.ColForeColor = System.Drawing.Color.Black;
			this.bTagSTM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTagSTM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bTagSTM.FormatChamp = ColumnCasing.CASE_IMAGE;
			this.bTagSTM.IconPackImg = null;
			this.bTagSTM.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bTagSTM.InfoToolTip = "Marque les modèles a réasortir sur \"Stock Idéaux\"";
			this.bTagSTM.ListView = this.browseListe;
			this.bTagSTM.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bTagSTM.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTagSTM.Text = "Idéaux (Stock)";
			this.bTagSTM.Width = 20;
			// 
			// bP2
			// 
			this.bP2.AutoGt = true;
			this.bP2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP2.ColForeColor = System.Drawing.Color.Black;
			this.bP2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bP2.FormatChamp = ColumnCasing.CASE_NUMERIC;
			this.bP2.IconPackImg = null;
			this.bP2.ListView = this.browseListe;
			this.bP2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bP2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP2.Width = 40;
			// 
			// bPvs2
			// 
			this.bPvs2.AutoGt = true;
			this.bPvs2.ChampSQL = "sp.pvs2";
			this.bPvs2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs2.ColForeColor = System.Drawing.Color.Black;
			this.bPvs2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPvs2.IconPackImg = null;
			this.bPvs2.ListView = this.browseListe;
			this.bPvs2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bPvs2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs2.Width = 60;
			// 
			// bModele
			// 
			this.bModele.AutoGt = true;
			this.bModele.ChampSQL = "m.modele";
			this.bModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bModele.ColForeColor = System.Drawing.Color.Black;
			this.bModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bModele.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bModele.FormatChamp = ColumnCasing.CASE_UPPER;
			this.bModele.IconPackImg = null;
			this.bModele.ImageIndex = 0;
			this.bModele.ListView = this.browseListe;
			this.bModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bModele.Text = "Modèle";
			this.bModele.Width = 90;
			// 
			// bMarque
			// 
			this.bMarque.AutoGt = true;
			this.bMarque.ChampSQL = "ma.nom";
			this.bMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMarque.ColForeColor = System.Drawing.Color.Black;
			this.bMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMarque.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bMarque.IconPackImg = null;
			this.bMarque.ListView = this.browseListe;
			this.bMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMarque.Width = 90;
			// 
			// bRfs
			// 
			this.bRfs.AutoGt = true;
			this.bRfs.ChampSQL = "rf.code_rfs, rf.libelle";
			this.bRfs.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRfs.ColForeColor = System.Drawing.Color.Black;
			this.bRfs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRfs.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bRfs.IconPackImg = null;
			this.bRfs.ListView = this.browseListe;
			this.bRfs.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bRfs.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRfs.Width = 90;
			// 
			// bPvs1
			// 
			this.bPvs1.AutoGt = true;
			this.bPvs1.ChampSQL = "sp.pvs1";
			this.bPvs1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs1.ColForeColor = System.Drawing.Color.Black;
			this.bPvs1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPvs1.IconPackImg = null;
			this.bPvs1.ListView = this.browseListe;
			this.bPvs1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bPvs1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs1.Width = 60;
			// 
			// bPvs3
			// 
			this.bPvs3.AutoGt = true;
			this.bPvs3.ChampSQL = "sp.pvs3";
			this.bPvs3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs3.ColForeColor = System.Drawing.Color.Black;
			this.bPvs3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPvs3.IconPackImg = null;
			this.bPvs3.ListView = this.browseListe;
			this.bPvs3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bPvs3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs3.Width = 60;
			// 
			// bPvs4
			// 
			this.bPvs4.AutoGt = true;
			this.bPvs4.ChampSQL = "sp.pvs4";
			this.bPvs4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs4.ColForeColor = System.Drawing.Color.Black;
			this.bPvs4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPvs4.IconPackImg = null;
			this.bPvs4.ListView = this.browseListe;
			this.bPvs4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bPvs4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs4.Width = 60;
			// 
			// bPvs5
			// 
			this.bPvs5.AutoGt = true;
			this.bPvs5.ChampSQL = "sp.pvs5";
			this.bPvs5.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs5.ColForeColor = System.Drawing.Color.Black;
			this.bPvs5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPvs5.IconPackImg = null;
			this.bPvs5.ListView = this.browseListe;
			this.bPvs5.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bPvs5.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs5.Width = 60;
			// 
			// bPvs6
			// 
			this.bPvs6.AutoGt = true;
			this.bPvs6.ChampSQL = "sp.pvs6";
			this.bPvs6.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs6.ColForeColor = System.Drawing.Color.Black;
			this.bPvs6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPvs6.IconPackImg = null;
			this.bPvs6.ListView = this.browseListe;
			this.bPvs6.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bPvs6.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvs6.Width = 60;
			// 
			// bP1
			// 
			this.bP1.AutoGt = true;
			this.bP1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP1.ColForeColor = System.Drawing.Color.Black;
			this.bP1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bP1.FormatChamp = ColumnCasing.CASE_NUMERIC;
			this.bP1.IconPackImg = null;
			this.bP1.ListView = this.browseListe;
			this.bP1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bP1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP1.Width = 40;
			// 
			// bP3
			// 
			this.bP3.AutoGt = true;
			this.bP3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP3.ColForeColor = System.Drawing.Color.Black;
			this.bP3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bP3.FormatChamp = ColumnCasing.CASE_NUMERIC;
			this.bP3.IconPackImg = null;
			this.bP3.ListView = this.browseListe;
			this.bP3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bP3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP3.Width = 40;
			// 
			// bP4
			// 
			this.bP4.AutoGt = true;
			this.bP4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP4.ColForeColor = System.Drawing.Color.Black;
			this.bP4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bP4.FormatChamp = ColumnCasing.CASE_NUMERIC;
			this.bP4.IconPackImg = null;
			this.bP4.ListView = this.browseListe;
			this.bP4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bP4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP4.Width = 40;
			// 
			// bP5
			// 
			this.bP5.AutoGt = true;
			this.bP5.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP5.ColForeColor = System.Drawing.Color.Black;
			this.bP5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bP5.FormatChamp = ColumnCasing.CASE_NUMERIC;
			this.bP5.IconPackImg = null;
			this.bP5.ListView = this.browseListe;
			this.bP5.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bP5.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP5.Width = 40;
			// 
			// bP6
			// 
			this.bP6.AutoGt = true;
			this.bP6.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP6.ColForeColor = System.Drawing.Color.Black;
			this.bP6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bP6.FormatChamp = ColumnCasing.CASE_NUMERIC;
			this.bP6.IconPackImg = null;
			this.bP6.ListView = this.browseListe;
			this.bP6.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bP6.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bP6.Width = 40;
			// 
			// bCategorie1
			// 
			this.bCategorie1.AutoGt = true;
			this.bCategorie1.ChampSQL = "c1.libelle";
			this.bCategorie1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie1.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie1.IconPackImg = null;
			this.bCategorie1.ListView = this.browseListe;
			this.bCategorie1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie1.Width = 60;
			// 
			// bCategorie2
			// 
			this.bCategorie2.AutoGt = true;
			this.bCategorie2.ChampSQL = "c2.libelle";
			this.bCategorie2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie2.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie2.IconPackImg = null;
			this.bCategorie2.ListView = this.browseListe;
			this.bCategorie2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie2.Width = 60;
			// 
			// bCategorie4
			// 
			this.bCategorie4.AutoGt = true;
			this.bCategorie4.ChampSQL = "c4.libelle";
			this.bCategorie4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie4.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie4.IconPackImg = null;
			this.bCategorie4.ListView = this.browseListe;
			this.bCategorie4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie4.Width = 60;
			// 
			// bCategorie3
			// 
			this.bCategorie3.AutoGt = true;
			this.bCategorie3.ChampSQL = "c3.libelle";
			this.bCategorie3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie3.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie3.IconPackImg = null;
			this.bCategorie3.ListView = this.browseListe;
			this.bCategorie3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie3.Width = 60;
			// 
			// bSaison
			// 
			this.bSaison.AutoGt = true;
			this.bSaison.ChampSQL = "s.libelle";
			this.bSaison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bSaison.ColForeColor = System.Drawing.Color.Black;
			this.bSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bSaison.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSaison.IconPackImg = null;
			this.bSaison.ListView = this.browseListe;
			this.bSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bSaison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bSaison.Width = 60;
			// 
			// bCollection
			// 
			this.bCollection.AutoGt = true;
			this.bCollection.ChampSQL = "col.libelle";
			this.bCollection.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCollection.ColForeColor = System.Drawing.Color.Black;
			this.bCollection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCollection.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCollection.IconPackImg = null;
			this.bCollection.ListView = this.browseListe;
			this.bCollection.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCollection.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCollection.Width = 60;
			// 
			// bLibelleModele
			// 
			this.bLibelleModele.AutoGt = true;
			this.bLibelleModele.ChampSQL = "m.libelle";
			this.bLibelleModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibelleModele.ColForeColor = System.Drawing.Color.Black;
			this.bLibelleModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibelleModele.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bLibelleModele.IconPackImg = null;
			this.bLibelleModele.ListView = this.browseListe;
			this.bLibelleModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bLibelleModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibelleModele.Width = 90;
			// 
			// bLibelleCrit
			// 
			this.bLibelleCrit.AutoGt = true;
			this.bLibelleCrit.ChampSQL = "c.libelle";
			this.bLibelleCrit.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibelleCrit.ColForeColor = System.Drawing.Color.Black;
			this.bLibelleCrit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibelleCrit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bLibelleCrit.IconPackImg = null;
			this.bLibelleCrit.ListView = this.browseListe;
			this.bLibelleCrit.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bLibelleCrit.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibelleCrit.Width = 90;
			// 
			// bPvA
			// 
			this.bPvA.AutoGt = true;
			this.bPvA.ChampSQL = "a.PvA";
			this.bPvA.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvA.ColForeColor = System.Drawing.Color.Black;
			this.bPvA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPvA.IconPackImg = null;
			this.bPvA.ListView = this.browseListe;
			this.bPvA.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bPvA.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvA.Width = 60;
			// 
			// vChoixSolde
			// 
			this.vChoixSolde.Dock = System.Windows.Forms.DockStyle.Top;
			this.vChoixSolde.Font = new System.Drawing.Font("Arial Black", 8.25F);
			this.vChoixSolde.IconSize = 32;
			this.vChoixSolde.ImageFromIconPack = null;
			this.vChoixSolde.Location = new System.Drawing.Point(0, 0);
			this.vChoixSolde.MultiLineLabel = true;
			this.vChoixSolde.Name = "vChoixSolde";
			this.vChoixSolde.Size = new System.Drawing.Size(584, 38);
			this.vChoixSolde.TabIndex = 4;
			this.vChoixSolde.TabStop = false;
			this.vChoixSolde.Text = "Liste des modèles du plan de solde (F2)";
			this.vChoixSolde.TitreInfo = "Liste des modèles du plan de solde (F2)";
			this.vTooltip1.SetToolTip(this.vChoixSolde, "");
			this.vChoixSolde.UseVisualStyleBackColor = true;
			// 
			// vRadioCritMod
			// 
			this.vRadioCritMod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vRadioCritMod.AutoEllipsis = true;
			this.vRadioCritMod.Location = new System.Drawing.Point(187, 0);
			this.vRadioCritMod.Name = "vRadioCritMod";
			this.vRadioCritMod.Size = new System.Drawing.Size(397, 44);
			this.vRadioCritMod.TabIndex = 2;
			this.vRadioCritMod.Text = "Sélection au niveau des modèles et des critères (couleur ....)";
			this.vTooltip1.SetToolTip(this.vRadioCritMod, "Sélection au niveau des modèles et des critères (couleur ....)");
			this.vRadioCritMod.UseVisualStyleBackColor = true;
			// 
			// vRadioModele
			// 
			this.vRadioModele.AutoSize = true;
			this.vRadioModele.Checked = true;
			this.vRadioModele.Location = new System.Drawing.Point(0, 13);
			this.vRadioModele.Name = "vRadioModele";
			this.vRadioModele.Size = new System.Drawing.Size(181, 17);
			this.vRadioModele.TabIndex = 1;
			this.vRadioModele.TabStop = true;
			this.vRadioModele.Text = "Sélection au niveau des modèles";
			this.vTooltip1.SetToolTip(this.vRadioModele, "Sélection au niveau des modèles");
			this.vRadioModele.UseVisualStyleBackColor = true;
			this.vRadioModele.CheckedChanged += new System.EventHandler(this.vRadioModele_CheckedChanged);
			// 
			// vTextBoxCB
			// 
			this.vTextBoxCB.Champs = "code";
			this.vTextBoxCB.Dock = System.Windows.Forms.DockStyle.Top;
			this.vTextBoxCB.ForceColor = false;
			this.vTextBoxCB.KeepDisplay = false;
			this.vTextBoxCB.Location = new System.Drawing.Point(0, 126);
			this.vTextBoxCB.Name = "vTextBoxCB";
			this.vTextBoxCB.Size = new System.Drawing.Size(584, 20);
			this.vTextBoxCB.SupportTransparency = false;
			this.vTextBoxCB.TabIndex = 3;
			this.vTextBoxCB.TextInterieur = "Rechercher par codes...";
			this.vTooltip1.SetToolTip(this.vTextBoxCB, "");
			this.vTextBoxCB.TypeRecherche = TypeRecherche.Article;
			this.vTextBoxCB.EvRechercheTerminee += new System.EventHandler<EventArgsSelect>(this.vTextBoxCB_EvRechercheTerminee);
			// 
			// bStyle1
			// 
			this.bStyle1.BackColor = System.Drawing.Color.White;
			this.bStyle1.CadreColor = System.Drawing.Color.Black;
			this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle1.IconPackImg = null;
			this.bStyle1.IconSize = 32;
			this.bStyle1.ImageIndex = 0;
			this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyle2
			// 
			this.bStyle2.BackColor = System.Drawing.Color.White;
			this.bStyle2.CadreColor = System.Drawing.Color.Black;
			this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle2.IconPackImg = null;
			this.bStyle2.IconSize = 32;
			this.bStyle2.ImageIndex = 1;
			this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(32, 32);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// vPanel1
			// 
			this.vPanel1.Controls.Add(this.vRadioCritMod);
			this.vPanel1.Controls.Add(this.vRadioModele);
			this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.vPanel1.Location = new System.Drawing.Point(0, 38);
			this.vPanel1.Name = "vPanel1";
			this.vPanel1.Size = new System.Drawing.Size(584, 44);
			this.vPanel1.TabIndex = 1;
			this.vTooltip1.SetToolTip(this.vPanel1, "");
			// 
			// vTooltip1
			// 
			this.vTooltip1.AutoPopDelay = 5000;
			this.vTooltip1.ToolTipTitle = "";
			this.vTooltip1.UseAnimation = true;
			// 
			// vPFiltreRapide
			// 
			this.vPFiltreRapide.Controls.Add(this.vRSansModeleDuPlan);
			this.vPFiltreRapide.Controls.Add(this.vRSeulModeleDuPlan);
			this.vPFiltreRapide.Controls.Add(this.vRadioNormal);
			this.vPFiltreRapide.Dock = System.Windows.Forms.DockStyle.Top;
			this.vPFiltreRapide.Location = new System.Drawing.Point(0, 82);
			this.vPFiltreRapide.Name = "vPFiltreRapide";
			this.vPFiltreRapide.Size = new System.Drawing.Size(584, 44);
			this.vPFiltreRapide.TabIndex = 2;
			this.vTooltip1.SetToolTip(this.vPFiltreRapide, "");
			// 
			// vRSansModeleDuPlan
			// 
			this.vRSansModeleDuPlan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vRSansModeleDuPlan.Location = new System.Drawing.Point(304, 0);
			this.vRSansModeleDuPlan.Name = "vRSansModeleDuPlan";
			this.vRSansModeleDuPlan.Size = new System.Drawing.Size(280, 44);
			this.vRSansModeleDuPlan.TabIndex = 3;
			this.vRSansModeleDuPlan.Text = "Modèles n\'appartenant pas au plan";
			this.vTooltip1.SetToolTip(this.vRSansModeleDuPlan, "Affiche les modèles n\'appartenant pas encore au plan de solde ou de promotion");
			this.vRSansModeleDuPlan.UseVisualStyleBackColor = true;
			this.vRSansModeleDuPlan.Click += new System.EventHandler(this.vRadioNormal_Click);
			// 
			// vRSeulModeleDuPlan
			// 
			this.vRSeulModeleDuPlan.AutoEllipsis = true;
			this.vRSeulModeleDuPlan.Location = new System.Drawing.Point(187, 0);
			this.vRSeulModeleDuPlan.Name = "vRSeulModeleDuPlan";
			this.vRSeulModeleDuPlan.Size = new System.Drawing.Size(111, 44);
			this.vRSeulModeleDuPlan.TabIndex = 2;
			this.vRSeulModeleDuPlan.Text = "Modèles du plan";
			this.vTooltip1.SetToolTip(this.vRSeulModeleDuPlan, "Affiche les modèles appartenant au plan de solde ou de promo ");
			this.vRSeulModeleDuPlan.UseVisualStyleBackColor = true;
			this.vRSeulModeleDuPlan.Click += new System.EventHandler(this.vRadioNormal_Click);
			// 
			// vRadioNormal
			// 
			this.vRadioNormal.AutoSize = true;
			this.vRadioNormal.Checked = true;
			this.vRadioNormal.Location = new System.Drawing.Point(0, 13);
			this.vRadioNormal.Name = "vRadioNormal";
			this.vRadioNormal.Size = new System.Drawing.Size(95, 17);
			this.vRadioNormal.TabIndex = 1;
			this.vRadioNormal.TabStop = true;
			this.vRadioNormal.Text = "Filtres normaux";
			this.vTooltip1.SetToolTip(this.vRadioNormal, "Suit seulement le filtre défini à l\'aide du bouton filtre");
			this.vRadioNormal.UseVisualStyleBackColor = true;
			this.vRadioNormal.Click += new System.EventHandler(this.vRadioNormal_Click);
			// 
			// vAffichierFicheStock
			// 
			this.vAffichierFicheStock.Appearance = System.Windows.Forms.Appearance.Button;
			this.vAffichierFicheStock.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.vAffichierFicheStock.ImageFromIconPack = null;
			this.vAffichierFicheStock.Location = new System.Drawing.Point(0, 324);
			this.vAffichierFicheStock.Name = "vAffichierFicheStock";
			this.vAffichierFicheStock.Size = new System.Drawing.Size(584, 24);
			this.vAffichierFicheStock.TabIndex = 5;
			this.vAffichierFicheStock.Text = "Afficher la fiche stock";
			this.vAffichierFicheStock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.vTooltip1.SetToolTip(this.vAffichierFicheStock, "");
			this.vAffichierFicheStock.UseVisualStyleBackColor = false;
			this.vAffichierFicheStock.CheckedChanged += new System.EventHandler(this.vAffichierFicheStock_CheckedChanged);
			// 
			// bStyle3
			// 
			this.bStyle3.BackColor = System.Drawing.Color.White;
			this.bStyle3.CadreColor = System.Drawing.Color.Black;
			this.bStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle3.IconPackImg = null;
			this.bStyle3.IconSize = 32;
			this.bStyle3.ImageIndex = 2;
			this.bStyle3.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle3.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle3.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyle4
			// 
			this.bStyle4.BackColor = System.Drawing.Color.White;
			this.bStyle4.CadreColor = System.Drawing.Color.Black;
			this.bStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle4.IconPackImg = null;
			this.bStyle4.IconSize = 32;
			this.bStyle4.ImageIndex = 3;
			this.bStyle4.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle4.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle4.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyle5
			// 
			this.bStyle5.BackColor = System.Drawing.Color.White;
			this.bStyle5.CadreColor = System.Drawing.Color.Black;
			this.bStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle5.IconPackImg = null;
			this.bStyle5.IconSize = 32;
			this.bStyle5.ImageIndex = 4;
			this.bStyle5.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle5.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle5.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyle6
			// 
			this.bStyle6.BackColor = System.Drawing.Color.White;
			this.bStyle6.CadreColor = System.Drawing.Color.Black;
			this.bStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle6.IconPackImg = null;
			this.bStyle6.IconSize = 32;
			this.bStyle6.ImageIndex = 5;
			this.bStyle6.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle6.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle6.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bCodeRef
			// 
			this.bCodeRef.AutoGt = true;
			this.bCodeRef.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCodeRef.ColForeColor = System.Drawing.Color.Black;
			this.bCodeRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCodeRef.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCodeRef.IconPackImg = null;
			this.bCodeRef.ListView = this.browseListe;
			this.bCodeRef.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCodeRef.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// BlockListeSolde
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.vTextBoxCB);
			this.Controls.Add(this.vPFiltreRapide);
			this.Controls.Add(this.vPanel1);
			this.Controls.Add(this.vChoixSolde);
			this.Controls.Add(this.vAffichierFicheStock);
			this.Name = "BlockListeSolde";
			this.Size = new System.Drawing.Size(584, 348);
			this.vTooltip1.SetToolTip(this, "");
			this.Controls.SetChildIndex(this.vAffichierFicheStock, 0);
			this.Controls.SetChildIndex(this.vChoixSolde, 0);
			this.Controls.SetChildIndex(this.vPanel1, 0);
			this.Controls.SetChildIndex(this.vPFiltreRapide, 0);
			this.Controls.SetChildIndex(this.vTextBoxCB, 0);
			this.Controls.SetChildIndex(this.browseListe, 0);
			this.vPanel1.ResumeLayout(false);
			this.vPanel1.PerformLayout();
			this.vPFiltreRapide.ResumeLayout(false);
			this.vPFiltreRapide.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}
