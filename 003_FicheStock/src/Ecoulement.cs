/*
 * Shows, for one critmod code or for all codes sharing its no_modele, a month-by-month table and
 * stick chart of stock, sales, deliveries and orders over a chosen number of years that end at a
 * chosen month. UpdateData turns the shop, model and period controls into a TmpWorkData. It skips
 * the work when that request matches the one held in _CacheData, and otherwise starts four SQL
 * queries with the object as shared context. CalculEcoulement receives the results tagged by query
 * UID and folds each row into the DataByMonth matrix through AddQte, which also rebuilds past
 * stock levels from the current stock. When the reader finishes, AffichageEcoulement lays the
 * matrix out as one block of rows per data type and one column per month, then DrawGraphic plots
 * the same matrix. ContextControlChanged links the tab to the parent stock sheet's shop selector
 * and code list, and refreshes while the tab is visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using RepCommon;
using VegaControl;
using Graphs = VReport.Graphs;
using LoadResources;
using RepGestionSQL;
using LienSGBDM;
using DesignProgress;
using TemplateObjet;
using AvForm.FormFlottante;
using Listes;

namespace FicheStock
{
	class Ecoulement : TabForm
	{

		/// <summary>
		/// Model summary shown in vPanel1; the parent's EvEventInfo updates it, and
		/// ContextControlChanged points it at the parent's browse.
		/// </summary>
		public IModele infoModele1;
		/// <summary>
		/// First code from the parent's GetNoCritmods list; it goes into every IN(...) clause,
		/// either directly or through a subquery over its no_modele.
		/// </summary>
		string _noCritmod = "";
        /// <summary>
        /// Parameters of the last request started by UpdateData, compared with IsSame to avoid
        /// running the same queries again, and the fallback for DrawGraphic(null). It is replaced
        /// before the queries finish, so it can describe a request still running.
        /// </summary>
        TmpWorkData _CacheData = new TmpWorkData();

		/// <summary>
		/// True when the shop selector asks for all shops; no shop clause is then added to the
		/// queries.
		/// </summary>
		bool _AllMag = false;
		/// <summary>
		/// Selected shop number; it is "" until ContextControlChanged first runs, which uses that
		/// value to decide whether to subscribe its handlers.
		/// </summary>
		string _No_Magasin = "";

		private System.ComponentModel.IContainer components = null;
		private VegaControl.VPanel vPanel1;
		private VegaControl.VPanel vPanel2;
		private Listes.BListView bListView1;
		private Listes.BColumnHeader bColumnHeader1;
		private Listes.BColumnHeader bColumnHeader2;
		private Listes.BColumnHeader bColumnHeader3;
		private Listes.BColumnHeader bColumnHeader4;
		private Listes.BColumnHeader bColumnHeader5;
		private Listes.BColumnHeader bColumnHeader6;
		private Listes.BColumnHeader bColumnHeader7;
		private Listes.BColumnHeader bColumnHeader8;
		private Listes.BColumnHeader bColumnHeader9;
		private Listes.BColumnHeader bColumnHeader10;
		private Listes.BColumnHeader bColumnHeader11;
		private Listes.BColumnHeader bColumnHeader12;
		private Listes.BColumnHeader bColumnHeader13;
		private VegaControl.VCheckBox vCheckBoxAllModele;
		private VegaControl.VLabel vLabelMoisRef;
		private VegaControl.VNumericUpDown vNumericUpDown1;
		private VegaControl.VLabel vLabelAnnee2;
		private VegaControl.VLabel vLabelAnnee1;
		private VegaControl.VComboBox vComboBoxMoisAnnee;
		private Listes.BStyle bStyle1;
		private Listes.BStyle bStyle2;
		private VegaControl.VSplitContainer vSplitContainer1;
		private GraphStat.Graph graphStats;
        
        /// <summary>
        /// Parameters and results of one evaluation, handed to the SQL reader as ContextData and
        /// read back in both reader callbacks.
        /// </summary>
        class TmpWorkData
        {
            /// <summary>
            /// Either a single code or a subquery that lists codes; every query places it inside
            /// IN(...).
            /// </summary>
            public string Reference = "";

            public string ReferenceType = "";

            /// <summary>
            /// Either empty or a complete "AND no_magasin = '...'" clause appended to every WHERE.
            /// </summary>
            public string Magasin = "";

            /// <summary>
            /// Last month of the window; UpdateData moves it back by the combo index. It keeps the
            /// time of day at which it was created.
            /// </summary>
            public DateTime StartingDate = DateTime.Now;

            /// <summary>
            /// Window length in years; the window covers OnYear * 12 months.
            /// </summary>
            public int OnYear = 2;


            /// <summary>
            /// Quantities indexed [TypeDeDonnee value, month index], where index 0 is the oldest
            /// month and OnYear*12-1 is the StartingDate month. UpdateData allocates it only when
            /// it starts a new request.
            /// </summary>
            public int[,] DataByMonth;

            /// <summary>
            /// Maps "year-month" keys with an unpadded month, such as "2024-3", to the month index
            /// in DataByMonth. Keys built from result rows must use the same format, or they miss.
            /// </summary>
            public Hashtable Indexes = new Hashtable();


            /// <summary>
            /// Compares only the request parameters, not DataByMonth or Indexes. The StartingDate
            /// comparison includes the time of day.
            /// </summary>
            public bool IsSame(TmpWorkData Other)
            {
                if (Other.Reference != Reference) return false;

                if (Other.ReferenceType != ReferenceType) return false;

                if (Other.Magasin != Magasin) return false;

                if (Other.StartingDate != StartingDate) return false;

                if (Other.OnYear != OnYear) return false;

                return true;
            }
        }

        /// <summary>
        /// How a row changes the rebuilt Stock row for the months before it; see AddQte.
        /// </summary>
        enum OperationMath
        {
            Addition = 0,
            Soustraction,
            NeRienFaire
        }

        /// <summary>
        /// Gives the order of row blocks in the list and the first index of DataByMonth. The names
        /// also serve as translation keys. The loops use the position in Enum.GetNames as the
        /// index, so the values must stay 0 to 3 in declaration order.
        /// </summary>
        enum TypeDeDonnee
        {
            Stock,
            Ventes,
            Livraisons,
            Commandes
        }

		public Ecoulement()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Ajoute le modéle choisi.
			infoModele1 = new IModele();
			// Hidden while the tab is docked; the floating and docking events switch it.
			vPanel1.Visible = false;
			vPanel1.Controls.Add(infoModele1);
			vPanel1.Height = infoModele1.Height + 4;;
			infoModele1.Dock= System.Windows.Forms.DockStyle.Top;

			// Rempli les lignes de début par le nom des mois.
            DateTime Today = DateTime.Now;

            // Adds 12 entries, starting with the current month, each one a month older than the
            // last, so SelectedIndex equals the number of months UpdateData goes back.
            for(int i=0; i<12; i++)
            {
                string Name = Today.ToString("MMM");
                // Upper-cases the first letter of the culture's abbreviated month name; "janv."
                // becomes "Janv.".
                Name = Name[0].ToString().ToUpper() + Name.Substring(1,Name.Length-1);
                vComboBoxMoisAnnee.Items.Add(Name + " - " + Today.Year.ToString());


                Today = Today.AddMonths(-1);
            }

			// Sélectionne le premier mois
			vComboBoxMoisAnnee.SelectedIndex = 0;
			// Subscribed after the initial selection, so setting SelectedIndex above cannot reach
			// vComboBoxMoisAnnee_DataChanged.
			vComboBoxMoisAnnee.DataChanged += new EventHandler(vComboBoxMoisAnnee_DataChanged);
			// Key under which the list saves its layout, made specific to this type.
			bListView1.NomDeSauveGarde = "browse2" + this.GetType().ToString();
		}

		/// <summary>
		/// Completion handler of the SQL reader; it rebuilds the list and the chart from the
		/// finished TmpWorkData. When ex is non-null the list stays empty and ExHandled is left
		/// unchanged.
		/// </summary>
		void AffichageEcoulement(Traitment Source, Exception ex, ref bool ExHandled)
		{
            // The object UpdateData set as ContextData and CalculEcoulement filled.
            TmpWorkData WorkData = (TmpWorkData)((ProgressTraitment)Source).ContextData;

            // Vide tout ce qu'il y a dans le browse.
            bListView1.Items.Clear();

            // Il n'y a pas eu d'erreur dans le programme, on continue.
            if (ex == null)
            {

                // Month columns are labelled from right to left: column 12 is the StartingDate
                // month, column 1 is eleven months earlier, and column 0 keeps the row labels.
                DateTime Date = WorkData.StartingDate;

                // On s'occupe des entêtes des colonnes
                for (int i = bListView1.Columns.Count - 1; i > 0; i--)
                {
                    bListView1.Columns[i].Width = 60;
                    bListView1.Columns[i].FormatChamp = ColumnCasing.CC_NONE;
                    bListView1.Columns[i].ColAlign = ContentAlignment.MiddleRight;
                    string Name = Date.ToString("MMM");
                    bListView1.Columns[i].Text = Name[0].ToString().ToUpper() + Name.Substring(1, Name.Length - 1);
                    
                    // {month, year} for the most recent year; the fill loop below works out the
                    // older years from it.
                    bListView1.Columns[i].ContextData = new object[2] { Date.Month, Date.Year };

                    Date = Date.AddMonths(-1);
                }

                

                // Position in TypeDeDonnee, which is also the first index into DataByMonth. This
                // relies on GetNames returning names in value order.
                int IndexName = 0;
                // On s'occupe du contenu de la liste.
                foreach (string EnumName in Enum.GetNames(typeof(TypeDeDonnee)))
                {
                    // One row per year of the window, with row 0 holding the most recent 12
                    // months.
                    BListViewItem[] TmpItem = new BListViewItem[WorkData.OnYear];

                    for (int j = 0; j < TmpItem.Length; j++)
                    {
                        TmpItem[j] = new BListViewItem(bListView1.Columns.Count);

                        // Row 0 takes the data type name as its label and is drawn in italics
                        // throughout, so it heads the block while still holding the latest year's
                        // figures.
                        if (j == 0)
                        {
                            string Ress = "Ecoulement." + EnumName;
                            TmpItem[j].data[0].donnee = LoadPack.Translate(Ress);

                            
                            for (int i = 0; i < TmpItem[j].data.Length; i++)
                            {
                                TmpItem[j].data[i].Apparence = (int)BListViewItem.Appearence.Italic;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < TmpItem[j].data.Length; i++)
                            {
                                TmpItem[j].data[i].Apparence = (int)BListViewItem.Appearence.Normal;
                            }


                            // A December start makes each 12-month row a single calendar year, and
                            // any other start spans two. A March 2024 start with j = 1 gives
                            // "Année 2022-2023"; a December 2024 start gives "Année 2023".
                            if (WorkData.StartingDate.Month == 12)
                            {
                                TmpItem[j].data[0].donnee = LoadResources.LoadPack.Translate("Année") + " " + (WorkData.StartingDate.Year - j).ToString();
                            }
                            else
                            {
                                TmpItem[j].data[0].donnee = LoadResources.LoadPack.Translate("Année") + " " + (WorkData.StartingDate.Year - j - 1).ToString() +
                                                                "-" + (WorkData.StartingDate.Year - j).ToString();
                            }

                        }
                    }

                    for (int y = 1; y < bListView1.Columns.Count; y++)
                    {
                        for (int x = 0; x < TmpItem.Length; x++)
                        {
                            object[] Tag = bListView1.Columns[y].ContextData as object[];

                            // Same month, x years earlier: with a column tagged {4, 2023}, row 1
                            // looks up "2022-4". Every such key falls inside the OnYear*12 months
                            // indexed by UpdateData, so the unboxing cast always finds an entry.
                            string NowIndex = ((int)Tag[1] - x).ToString() + "-" + Tag[0].ToString();

                            TmpItem[x].data[y].donnee = WorkData.DataByMonth[IndexName, (int)WorkData.Indexes[NowIndex]];
                        }
                    }

                    bListView1.Items.AddRange(TmpItem);

                    IndexName++;
                }

                // Draws from this finished object rather than _CacheData, which may already belong
                // to a newer request.
                DrawGraphic(WorkData);
            }


            
		}

        /// <summary>
        /// Row handler of the SQL reader, called with results tagged by query UID. UpdateData
        /// assigns UIDs 1 to 4, which must match the cases here. CancelCheck runs before each row
        /// is used.
        /// </summary>
        void CalculEcoulement(SQLReader Source, SQLReaderResult Result)
        {
            IDataReader TmpReader = Result.DataReader;
            TmpWorkData WorkData;
            int Index;

            switch (Result.Query.UID)
            {
                // A single row with the current stock total, filed under the current calendar
                // month. If StartingDate is the current month that key sits at the last index;
                // otherwise it is absent and AddQte spreads the total over every month. In both
                // cases every month of the Stock row starts at the total.
                case 1: // Etat du stock
                    while (TmpReader.Read())
                    {
                        ((ProgressTraitment)Source).CancelCheck();

                        WorkData = (TmpWorkData)((ProgressTraitment)Source).ContextData;

                        Index = (int)Ecoulement.TypeDeDonnee.Stock;
                        AddQte(WorkData, (Ecoulement.TypeDeDonnee)Index, DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString(),
                            TmpReader.GetInt32(0), Ecoulement.OperationMath.Addition);

                    }


                    break;
                // Year and month are read as text to build a key in the same unpadded format as
                // Indexes. Addition raises the stock for earlier months, since stock was higher
                // before a sale.
                case 2: // Ventes
                    while (TmpReader.Read())
                    {
                        ((ProgressTraitment)Source).CancelCheck();

                        AddQte((TmpWorkData)((ProgressTraitment)Source).ContextData, Ecoulement.TypeDeDonnee.Ventes,
                            TmpReader.GetString(0) + "-" + TmpReader.GetString(1), TmpReader.GetInt32(2), Ecoulement.OperationMath.Addition);

                    }
                    break;
                // Soustraction lowers the stock for earlier months, since stock was lower before a
                // delivery.
                case 3: // Livraisons
                    while (TmpReader.Read())
                    {
                        ((ProgressTraitment)Source).CancelCheck();

                        AddQte((TmpWorkData)((ProgressTraitment)Source).ContextData, Ecoulement.TypeDeDonnee.Livraisons,
                            TmpReader.GetString(0) + "-" + TmpReader.GetString(1), TmpReader.GetInt32(2), Ecoulement.OperationMath.Soustraction);

                    }
                    break;
                case 4: // Commandes
                    while (TmpReader.Read())
                    {
                        ((ProgressTraitment)Source).CancelCheck();

                        AddQte((TmpWorkData)((ProgressTraitment)Source).ContextData, Ecoulement.TypeDeDonnee.Commandes,
                            TmpReader.GetString(0) + "-" + TmpReader.GetString(1), TmpReader.GetInt32(2), Ecoulement.OperationMath.NeRienFaire);

                    }
                    break;
            }
        }

        /// <summary>
        /// Adds Qte to its own month cell for Type when Tag is in the window, then changes the
        /// Stock row for every month strictly before that month. A Tag outside the window, such as
        /// a month after StartingDate, leaves Index at the full width, so the whole Stock row
        /// changes. Example: stock 10, OnYear 2, a sale of 3 at index 20 gives Ventes[20] += 3;
        /// Stock[0..19] becomes 13 and Stock[20..23] stays 10.
        /// </summary>
        void AddQte(TmpWorkData WorkData, TypeDeDonnee Type, string Tag, int Qte, OperationMath Op)
        {
            // Default when Tag is absent: the number of months, so the loops below cover every
            // column.
            int Index = WorkData.DataByMonth.GetLength(1);

            if (WorkData.Indexes.ContainsKey(Tag))
            {

                Index = (int)WorkData.Indexes[Tag];
                WorkData.DataByMonth[(int)Type, Index] += Qte;
            }

            // The loops run over indices 0 to Index-1 only; the cell at Index was handled above.
            switch (Op)
            {
                case OperationMath.Soustraction:
                    for (int i = 0; i < Index; i++)
                    {
                        WorkData.DataByMonth[(int)TypeDeDonnee.Stock, i] -= Qte;
                    }
                    break;
                case OperationMath.Addition:
                    for (int i = 0; i < Index; i++)
                    {
                        WorkData.DataByMonth[(int)TypeDeDonnee.Stock, i] += Qte;
                    }
                    break;

                case OperationMath.NeRienFaire:
                    for (int i = 0; i < Index; i++)
                    {
                        WorkData.DataByMonth[(int)TypeDeDonnee.Stock, i] = Qte;
                    }
                    break;
                default:
                    throw new Exception("Ecoulement : Erreur sur l'opération à affecter");
            }
        }

        /// <summary>
        /// Builds one stick series per data type with one point per month, labelled with the
        /// abbreviated month and the year. Months missing from Indexes plot as 0, and a null
        /// argument falls back to _CacheData.
        /// </summary>
        void DrawGraphic(TmpWorkData Datas)
        {
            try
            {
                if (Datas == null)
                {
                    Datas = _CacheData;
                }

                int NbStat = 0;

                NbStat = Enum.GetNames(typeof(TypeDeDonnee)).Length;

                Graphs.TypeDonnees.Serie[] Legend = null;


                List<Graphs.TypeDonnees.Serie>[] Stat = new List<Graphs.TypeDonnees.Serie>[NbStat];

                
                DateTime TmpStartDate = new DateTime();
                DateTime TmpEndDate = new DateTime();
                

                Legend = new Graphs.TypeDonnees.Serie[NbStat];

                for (int i = 0; i < NbStat; i++)
                {
                    Stat[i] = new List<Graphs.TypeDonnees.Serie>();

                }


                for (int TypeIndex = 0; TypeIndex < Legend.Length; TypeIndex++)
                {

                    // Enum name by value, used directly as the translation key, unlike the
                    // "Ecoulement."-prefixed key used for list labels.
                    string TmpType = Enum.GetName(typeof(TypeDeDonnee), TypeIndex).ToString();

                    Legend[TypeIndex] = new Graphs.TypeDonnees.Serie(LoadPack.Translate(TmpType), "#0.00", Graphs.TypeGraphSerie.Sticks);

                    Stat[TypeIndex].Clear();


                    // Points run monthly from OnYear years before StartingDate up to, but not
                    // including, StartingDate: 15 March 2024 with 2 years gives 24 points, March
                    // 2022 to February 2024.
                    TmpStartDate = Datas.StartingDate.AddYears(-Datas.OnYear);
                    TmpEndDate = Datas.StartingDate;

                    for (; TmpStartDate < TmpEndDate; TmpStartDate = TmpStartDate.AddMonths(1))
                    {
                        string Year_Month = "" + TmpStartDate.Year + "-" + TmpStartDate.Month;

                        int j = 0;
                        if (Datas.Indexes.ContainsKey(Year_Month))
                        {
                            j = Datas.DataByMonth[TypeIndex, (int)Datas.Indexes[Year_Month]];
                        }
                        Legend[TypeIndex].Add(TmpStartDate.ToString("MMM") + " " + TmpStartDate.Year.ToString(), j);
                    }


                    Stat[TypeIndex].Add(Legend[TypeIndex]);
                }

                if (Legend != null)
                {
                    // graphStats.Stat is cleared and refilled between this call and EndGraph in
                    // the finally block.
                    graphStats.BeginGraph();
                }

                graphStats.Stat.Clear();

                foreach (List<Graphs.TypeDonnees.Serie> TmpSerie in Stat)
                {
                    foreach (Graphs.TypeDonnees.Serie TmpS in TmpSerie)
                    {
                        // Series are stored under their translated name.
                        graphStats.Stat.Add(TmpS.Name, TmpS);
                    }
                }
            }
            finally
            {
                // Runs even when building the series throws.
                graphStats.EndGraph();
            }
        }
        
		// Uniquement pour être tout le temps à l'écoute du magasin. Car dans la fonction 
		// ContextControlChanged(), il y a un test dans le seul but de mettre un écouteur sur l'objet.
		void CurrentMagasin_DataChanged(object sender, EventArgs e)
		{
			// Checked means all shops; the shop number is read only when it is false.
			_AllMag = ((AvTextBox.AvMagasin)sender).Checked;
			if(_AllMag == false)
				_No_Magasin = ((AvTextBox.AvMagasin)sender).Choix;

			// Refreshes only while the tab is shown; ContextControlChanged refreshes when the tab
			// becomes visible.
			if(Visible == true)
				UpdateData();
		}

		/// <summary>
		/// The TabForm host calls this when the context control or visibility changes. Only a
		/// TabFicheStock context is handled, and the base call runs in every case.
		/// </summary>
		override public void ContextControlChanged(Control ContextControl, bool IsVisible)
		{
			if(ContextControl is TabFicheStock)
			{
				TabFicheStock TmpTab = ContextControl as TabFicheStock;
				AvTextBox.AvMagasin AvTextBoxMagasin = TmpTab.CurrentMagasin;

				// Hasard, c'est un test, mais comme ça il ne sera fait qu'une seule fois. Disons qu'il y a un test
				// pour ne pas mettre deux fois l'écouteur sur la propriété checked.
				if(_No_Magasin == "")
				{
					// This sits behind the _No_Magasin == "" check, which holds on the first pass
					// because _No_Magasin is set just below.
					AvTextBoxMagasin.DataChanged += new EventHandler(CurrentMagasin_DataChanged);
					TmpTab.EvEventInfo +=
						delegate(object o, TabFicheStock.EventInfo eventInfo)
						{
							// Keeps the model summary in step with the parent's current model.
							infoModele1.ModifInfo(eventInfo.InfoCurrentModele);
						};
				}


				// Gestion du magasin
				_No_Magasin = "0";
				// "0" remains when all shops are selected; no shop clause is built in that case.
				_AllMag = AvTextBoxMagasin.Checked;
				if(_AllMag == false)
					_No_Magasin = AvTextBoxMagasin.Choix;

				// Uniquement si l'onglet est visible
				if(IsVisible == true)
				{
					// Modifie le browse qui contient le modéle pour le nom du modéle en cour
					infoModele1.BrowseRef = TmpTab.BrowseCritmod;
					// Par défaut le nom de l'onglet devient le nom du modéle
					bListView1.Text = infoModele1.NomDuModele();


					// Gestion du modéle.
					List<string> List = TmpTab.GetNoCritmods();
					// The list must hold at least one entry. Only the first code is used; the
					// count matters only for locking the check box below.
					_noCritmod = List[0];
					// S'il n'y a qu'un caractéristique de sélectionné. Gestion d'affaire
					if(List.Count == 1)
					{
						// The box is reset to unchecked only when leaving the locked state, so an
						// earlier user choice is otherwise kept.
						if(vCheckBoxAllModele.Enabled == false)
						{
							vCheckBoxAllModele.Checked = false;
							vCheckBoxAllModele.Enabled = true;
						}
					}
					else // sinon, toutes les déclinaisons sont obligatoirement mises en cause, donc la case à cocher est verrouillée et cochée
					{
						// With several codes selected, the model-wide view is forced and locked.
						vCheckBoxAllModele.Checked = true;
						vCheckBoxAllModele.Enabled = false;
					}

					// Changing Checked above may already have run UpdateData through
					// vCheckBoxAllModele_CheckedChanged.
					UpdateData();
				}
			}

			base.ContextControlChanged (ContextControl, IsVisible);
		}

		/// <summary>
		/// Builds the request from the controls and fields and returns if it matches _CacheData.
		/// Otherwise it allocates the matrix, indexes the months, builds four queries that share
		/// the window start, code filter and shop filter, and starts them with BeginExecute.
		/// </summary>
		void UpdateData()
		{
            TmpWorkData TmpWork = new TmpWorkData();

			// Gestion magasin.
			if(_AllMag == false)
			{
				// Single quotes are doubled so the shop value stays a string literal; null is
				// treated as empty.
				TmpWork.Magasin = String.Format("AND no_magasin = '{0}' ",(_No_Magasin ?? "").Replace("'", "''"));
			}

			if(vCheckBoxAllModele.Checked == true)
			{
                TmpWork.ReferenceType = "no_modele";
				// Every code whose no_modele matches that of _noCritmod.
				TmpWork.Reference = string.Format("SELECT no_critmod FROM critmod WHERE no_modele IN(SELECT no_modele FROM critmod WHERE no_critmod = {0})",_noCritmod);
			}
			else
			{
                TmpWork.ReferenceType = "no_critmod";
				TmpWork.Reference = _noCritmod;
			}

            TmpWork.OnYear = Convert.ToInt32(vNumericUpDown1.Value);

            // The combo index is the number of months to go back: index 2 in May gives March.
            TmpWork.StartingDate = TmpWork.StartingDate.AddMonths(-vComboBoxMoisAnnee.SelectedIndex);


            // The cache is replaced before the queries run, so a second identical request while
            // the first is still running is skipped.
            if (TmpWork.IsSame(_CacheData) == false)
            {
                _CacheData = TmpWork;
                

                // One row per TypeDeDonnee value and 12 columns per year.
                TmpWork.DataByMonth = new int[Enum.GetNames(typeof(TypeDeDonnee)).Length, TmpWork.OnYear * 12];


                // This is the first day of the oldest month in the window. For a 15 March start
                // with 2 years: the day is moved to the 1st, then 24 months minus one back give
                // 1 April two years earlier. Moving the day first keeps a start on the 29th-31st
                // from being clamped into the month before the window.
                string StartingDate = StringSQL.FormatSQLDate(TmpWork.StartingDate.AddDays(-TmpWork.StartingDate.Day + 1).AddMonths(1 - (TmpWork.OnYear * 12)));

                DateTime TmpDate = TmpWork.StartingDate;

                // Index OnYear*12-1 goes to the StartingDate month, then each month back takes one
                // less: with 2 years from March 2024, "2024-3" is 23 and "2022-4" is 0.
                for (int i = TmpWork.OnYear * 12 - 1; i >= 0; i--)
                {
                    TmpWork.Indexes.Add(TmpDate.Year.ToString() + "-" + TmpDate.Month.ToString(), i);

                    TmpDate = TmpDate.AddMonths(-1);
                }

                //stock
                StringBuilder QryEtatDuStock = new StringBuilder();
                // One aggregate row summed over every matching article; case 1 reads it with
                // GetInt32(0).
                QryEtatDuStock.Append("SELECT SUM(a.std + a.qlv + a.qrc - a.qrd - a.qvt) FROM article AS a LEFT JOIN critmod AS c ON (c.no_critmod = a.no_critmod) ");
                QryEtatDuStock.AppendFormat("WHERE c.no_critmod IN({0}) {1}", TmpWork.Reference, TmpWork.Magasin);

                //ventes
                StringBuilder QryVentes = new StringBuilder();
                // Column 0 is the year, column 1 the month and column 2 the quantity, the layout
                // CalculEcoulement reads.
                QryVentes.Append("SELECT date_part('year',e.date_vte) AS annee, date_part('month',e.date_vte) AS mois, SUM(d.qt_vte) ");
                QryVentes.Append("FROM detvte AS d LEFT JOIN ligvte AS l ON (d.no_ligvte = l.no_ligvte) LEFT JOIN entvte AS e ON (e.no_entvte = l.no_entvte) ");
                QryVentes.Append("LEFT JOIN critmod AS c ON (c.no_critmod = d.no_critmod) ");
                QryVentes.AppendFormat("WHERE e.date_vte >= '{0}' ", StartingDate);
                QryVentes.AppendFormat("AND c.no_critmod IN({0}) {1}", TmpWork.Reference, TmpWork.Magasin);
                QryVentes.Append("GROUP BY annee, mois ORDER BY annee, mois");



                // Mouvements
                StringBuilder QryMvt = new StringBuilder();

                // les livraisons
                QryMvt.Append("SELECT\tdate_part('year', date_ent) AS annee, date_part('month', date_ent) AS mois, SUM(d.qt_liv) ");
                QryMvt.Append("FROM detmvt AS d LEFT JOIN ligmvt AS l ON (l.no_ligmvt = d.no_ligmvt) LEFT JOIN entmvt AS e ON (e.no_entmvt = l.no_entmvt) ");
                QryMvt.Append("LEFT JOIN critmod AS c ON (c.no_critmod = l.no_critmod) ");
                // Only dates from the window start onward are kept. Rows dated after StartingDate
                // still come back and shift the whole Stock row through AddQte.
                QryMvt.AppendFormat("WHERE e.flag_type < 256 AND e.maj = 2 AND date_ent >= '{0}' ", StartingDate);
                QryMvt.AppendFormat("AND c.no_critmod IN({0}) {1}", TmpWork.Reference, TmpWork.Magasin);
                QryMvt.Append("GROUP BY annee, mois ORDER BY annee, mois");

                //commandes
                StringBuilder QryCdes = new StringBuilder();

                // Les commandes
                QryCdes.Append("SELECT\tdate_part('year', date_ent) AS annee, date_part('month', date_ent) AS mois, SUM(d.qt_liv) ");
                QryCdes.Append("FROM detcde AS d LEFT JOIN ligcde AS l ON (l.no_ligcde = d.no_ligcde) LEFT JOIN entcde AS e ON (e.no_entcde = l.no_entcde) ");
                QryCdes.Append("LEFT JOIN critmod AS c ON (c.no_critmod = l.no_critmod) ");
                // Same column layout as the other monthly queries; handled under UID 4.
                QryCdes.AppendFormat("WHERE e.flag_type < 256 AND e.maj = 2 AND date_ent >= '{0}' ", StartingDate);
                QryCdes.AppendFormat("AND c.no_critmod IN({0}) {1}", TmpWork.Reference, TmpWork.Magasin);
                QryCdes.Append("GROUP BY annee, mois ORDER BY annee, mois");

                // Each UID selects a branch in CalculEcoulement; the titles and descriptions are
                // progress text.
                SQLQuery[] Query = new SQLQuery[]{
                    new SQLQuery(1,QryEtatDuStock.ToString(),LoadPack.Translate("Analyse du stock"),LoadPack.Translate("Calcul de votre stock actuel.")),
                    new SQLQuery(2,QryVentes.ToString(),LoadPack.Translate("Analyse des ventes"),LoadPack.Translate("Pour retracer votre stock, toutes les ventes sont passées en revue.")),
                    new SQLQuery(3,QryMvt.ToString(),LoadPack.Translate("Analyse des livraisons"),LoadPack.Translate("Pour retracer votre stock, toutes les livraisons sont passées en revue.")),
                    new SQLQuery(4,QryCdes.ToString(),LoadPack.Translate("Analyse des commandes"),LoadPack.Translate("Pour retracer votre stock, toutes les commandes sont passées en revue."))
                };
                SQLReader TmpRead = new SQLReader(LoadPack.Translate("Calcul de l'écoulement"), Query);
                // The object shared by both callbacks; each result lands in it.
                TmpRead.ContextData = TmpWork;

                TmpRead.DatasTraitment += new SQLReader.DataTraitmentEventHandler(CalculEcoulement);
                TmpRead.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(AffichageEcoulement);

                TmpRead.BeginExecute(FindForm());
            }
		}

        void Transfert_EventEncrage(object sender, EventArgs e)
		{
			// Docking hides the model panel; floating shows it.
			vPanel1.Visible = false;
		}

		private void Transfert_EventFlottant(object sender, EventArgs e)
		{
			vPanel1.Visible = true;
		}

        private void avMagasin1_DataChanged(object sender, EventArgs e)
        {
            if (IsVisible == true)
                UpdateData();
        }

		private void vCheckBoxAllModele_CheckedChanged(object sender, EventArgs e)
		{
			if(IsVisible == true)
				UpdateData();
		}

		/// <summary>
		/// Values below 1 are set back to 1, and this call then returns without refreshing.
		/// </summary>
		private void vNumericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			if(vNumericUpDown1.Value < 1)
			{
				vNumericUpDown1.Value = 1;
				return;
			}

			if(IsVisible == true)
				UpdateData();
		}

		private void vComboBoxMoisAnnee_DataChanged(object sender, EventArgs e)
		{
			if(IsVisible == true)
				UpdateData();

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. bListView1 has 13 columns: column 0 holds the labels and the other 12
		/// hold months, whose width, format and alignment AffichageEcoulement resets. The combo's
		/// DataChanged is wired in the constructor instead.
		/// </summary>
		private void InitializeComponent()
		{
			this.vPanel1 = new VegaControl.VPanel();
			this.vPanel2 = new VegaControl.VPanel();
			this.vSplitContainer1 = new VegaControl.VSplitContainer();
			this.bListView1 = new Listes.BListView();
			this.bColumnHeader1 = new Listes.BColumnHeader();
			this.bColumnHeader2 = new Listes.BColumnHeader();
			this.bColumnHeader3 = new Listes.BColumnHeader();
			this.bColumnHeader4 = new Listes.BColumnHeader();
			this.bColumnHeader5 = new Listes.BColumnHeader();
			this.bColumnHeader6 = new Listes.BColumnHeader();
			this.bColumnHeader7 = new Listes.BColumnHeader();
			this.bColumnHeader8 = new Listes.BColumnHeader();
			this.bColumnHeader9 = new Listes.BColumnHeader();
			this.bColumnHeader10 = new Listes.BColumnHeader();
			this.bColumnHeader11 = new Listes.BColumnHeader();
			this.bColumnHeader12 = new Listes.BColumnHeader();
			this.bColumnHeader13 = new Listes.BColumnHeader();
			this.bStyle2 = new Listes.BStyle();
			this.bStyle1 = new Listes.BStyle();
			this.graphStats = new GraphStat.Graph();
			this.vComboBoxMoisAnnee = new VegaControl.VComboBox();
			this.vLabelAnnee2 = new VegaControl.VLabel();
			this.vLabelAnnee1 = new VegaControl.VLabel();
			this.vNumericUpDown1 = new VegaControl.VNumericUpDown();
			this.vLabelMoisRef = new VegaControl.VLabel();
			this.vCheckBoxAllModele = new VegaControl.VCheckBox();
			this.vPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
			this.vSplitContainer1.Panel1.SuspendLayout();
			this.vSplitContainer1.Panel2.SuspendLayout();
			this.vSplitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// vPanel1
			// 
			this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.vPanel1.Location = new System.Drawing.Point(0, 0);
			this.vPanel1.Name = "vPanel1";
			this.vPanel1.Size = new System.Drawing.Size(932, 25);
			this.vPanel1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.vPanel1, "");
			// 
			// vPanel2
			// 
			this.vPanel2.BackColor = System.Drawing.SystemColors.Control;
			this.vPanel2.Controls.Add(this.vSplitContainer1);
			this.vPanel2.Controls.Add(this.vComboBoxMoisAnnee);
			this.vPanel2.Controls.Add(this.vLabelAnnee2);
			this.vPanel2.Controls.Add(this.vLabelAnnee1);
			this.vPanel2.Controls.Add(this.vNumericUpDown1);
			this.vPanel2.Controls.Add(this.vLabelMoisRef);
			this.vPanel2.Controls.Add(this.vCheckBoxAllModele);
			this.vPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vPanel2.Location = new System.Drawing.Point(0, 25);
			this.vPanel2.Name = "vPanel2";
			this.vPanel2.Size = new System.Drawing.Size(932, 288);
			this.vPanel2.TabIndex = 2;
			this.vToolTip.SetToolTip(this.vPanel2, "");
			// 
			// vSplitContainer1
			// 
			this.vSplitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.vSplitContainer1.Location = new System.Drawing.Point(0, 0);
			this.vSplitContainer1.Name = "vSplitContainer1";
			// 
			// vSplitContainer1.Panel1
			// 
			this.vSplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer1.Panel1.Controls.Add(this.bListView1);
			this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
			// 
			// vSplitContainer1.Panel2
			// 
			this.vSplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer1.Panel2.Controls.Add(this.graphStats);
			this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
			this.vSplitContainer1.Size = new System.Drawing.Size(932, 258);
			this.vSplitContainer1.SplitterDistance = 635;
			this.vSplitContainer1.TabIndex = 13;
			this.vSplitContainer1.TabStop = false;
			this.vToolTip.SetToolTip(this.vSplitContainer1, "");
			// 
			// bListView1
			// 
			this.bListView1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.bListView1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.bListView1.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.bListView1.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.bListView1.ColorGrille = System.Drawing.Color.LightGray;
			this.bListView1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
			this.bListView1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.bListView1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
			this.bListView1.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.bListView1.ColumnMove = false;
			this.bListView1.Columns.AddRange(new Listes.BColumnHeader[] {
				this.bColumnHeader1,
				this.bColumnHeader2,
				this.bColumnHeader3,
				this.bColumnHeader4,
				this.bColumnHeader5,
				this.bColumnHeader6,
				this.bColumnHeader7,
				this.bColumnHeader8,
				this.bColumnHeader9,
				this.bColumnHeader10,
				this.bColumnHeader11,
				this.bColumnHeader12,
				this.bColumnHeader13});
			this.bListView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bListView1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.bListView1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.bListView1.HeaderCliquable = false;
			this.bListView1.Location = new System.Drawing.Point(0, 0);
			this.bListView1.Metro = false;
			this.bListView1.Name = "bListView1";
			this.bListView1.Size = new System.Drawing.Size(635, 258);
			this.bListView1.StyleCase.AddRange(new Listes.BStyle[] {
				this.bStyle2,
				this.bStyle1});
			this.bListView1.TabIndex = 4;
			this.bListView1.TailleHeader = 20;
			this.bListView1.Tailleligne = 18;
			this.bListView1.TailleSupHeader = 20;
			this.bListView1.Text = "bListView1";
			this.vToolTip.SetToolTip(this.bListView1, "");
			this.bListView1.TreeColumn = null;
			// 
			// bColumnHeader1
			// 
			this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader1.IconPackImg = null;
			this.bColumnHeader1.ListView = this.bListView1;
			this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.Width = 120;
			// 
			// bColumnHeader2
			// 
			this.bColumnHeader2.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader2.IconPackImg = null;
			this.bColumnHeader2.ListView = this.bListView1;
			this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader2.Width = 35;
			// 
			// bColumnHeader3
			// 
			this.bColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader3.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader3.IconPackImg = null;
			this.bColumnHeader3.ListView = this.bListView1;
			this.bColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader3.Width = 35;
			// 
			// bColumnHeader4
			// 
			this.bColumnHeader4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader4.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader4.IconPackImg = null;
			this.bColumnHeader4.ListView = this.bListView1;
			this.bColumnHeader4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader4.Width = 35;
			// 
			// bColumnHeader5
			// 
			this.bColumnHeader5.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader5.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader5.IconPackImg = null;
			this.bColumnHeader5.ListView = this.bListView1;
			this.bColumnHeader5.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader5.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader5.Width = 35;
			// 
			// bColumnHeader6
			// 
			this.bColumnHeader6.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader6.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader6.IconPackImg = null;
			this.bColumnHeader6.ListView = this.bListView1;
			this.bColumnHeader6.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader6.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader6.Width = 35;
			// 
			// bColumnHeader7
			// 
			this.bColumnHeader7.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader7.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader7.IconPackImg = null;
			this.bColumnHeader7.ListView = this.bListView1;
			this.bColumnHeader7.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader7.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader7.Width = 35;
			// 
			// bColumnHeader8
			// 
			this.bColumnHeader8.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader8.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader8.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader8.IconPackImg = null;
			this.bColumnHeader8.ListView = this.bListView1;
			this.bColumnHeader8.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader8.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader8.Width = 35;
			// 
			// bColumnHeader9
			// 
			this.bColumnHeader9.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader9.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader9.IconPackImg = null;
			this.bColumnHeader9.ListView = this.bListView1;
			this.bColumnHeader9.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader9.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader9.Width = 35;
			// 
			// bColumnHeader10
			// 
			this.bColumnHeader10.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader10.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader10.IconPackImg = null;
			this.bColumnHeader10.ListView = this.bListView1;
			this.bColumnHeader10.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader10.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader10.Width = 35;
			// 
			// bColumnHeader11
			// 
			this.bColumnHeader11.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader11.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader11.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader11.IconPackImg = null;
			this.bColumnHeader11.ListView = this.bListView1;
			this.bColumnHeader11.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader11.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader11.Width = 35;
			// 
			// bColumnHeader12
			// 
			this.bColumnHeader12.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader12.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader12.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader12.IconPackImg = null;
			this.bColumnHeader12.ListView = this.bListView1;
			this.bColumnHeader12.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader12.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader12.Width = 35;
			// 
			// bColumnHeader13
			// 
			this.bColumnHeader13.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader13.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader13.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader13.IconPackImg = null;
			this.bColumnHeader13.ListView = this.bListView1;
			this.bColumnHeader13.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader13.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader13.Width = 35;
			// 
			// bStyle2
			// 
			this.bStyle2.BackColor = System.Drawing.Color.White;
			this.bStyle2.CadreColor = System.Drawing.Color.Black;
			this.bStyle2.EcritureStyleDefaut = false;
			this.bStyle2.FixFont = true;
			this.bStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.bStyle2.IconPackImg = null;
			this.bStyle2.IconSize = 32;
			this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyle1
			// 
			this.bStyle1.BackColor = System.Drawing.Color.White;
			this.bStyle1.Bordure = System.Windows.Forms.AnchorStyles.Top;
			this.bStyle1.CadreColor = System.Drawing.SystemColors.ControlDarkDark;
			this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle1.IconPackImg = null;
			this.bStyle1.IconSize = 32;
			this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// graphStats
			// 
			this.graphStats.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.graphStats.AutoScroll = true;
			this.graphStats.BackColor = System.Drawing.SystemColors.Control;
			this.graphStats.Location = new System.Drawing.Point(0, 0);
			this.graphStats.Name = "graphStats";
			this.graphStats.Size = new System.Drawing.Size(291, 255);
			this.graphStats.TabIndex = 3;
			this.vToolTip.SetToolTip(this.graphStats, "");
			// 
			// vComboBoxMoisAnnee
			// 
			this.vComboBoxMoisAnnee.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vComboBoxMoisAnnee.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.vComboBoxMoisAnnee.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.vComboBoxMoisAnnee.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.vComboBoxMoisAnnee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.vComboBoxMoisAnnee.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.vComboBoxMoisAnnee.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.vComboBoxMoisAnnee.FormattingEnabled = true;
			this.vComboBoxMoisAnnee.Location = new System.Drawing.Point(204, 264);
			this.vComboBoxMoisAnnee.Name = "vComboBoxMoisAnnee";
			this.vComboBoxMoisAnnee.Size = new System.Drawing.Size(106, 21);
			this.vComboBoxMoisAnnee.TabIndex = 11;
			this.vToolTip.SetToolTip(this.vComboBoxMoisAnnee, "");
			// 
			// vLabelAnnee2
			// 
			this.vLabelAnnee2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vLabelAnnee2.AutoSize = true;
			this.vLabelAnnee2.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelAnnee2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelAnnee2.Location = new System.Drawing.Point(447, 267);
			this.vLabelAnnee2.Name = "vLabelAnnee2";
			this.vLabelAnnee2.Size = new System.Drawing.Size(30, 13);
			this.vLabelAnnee2.TabIndex = 10;
			this.vLabelAnnee2.Text = "an(s)";
			this.vToolTip.SetToolTip(this.vLabelAnnee2, "");
			// 
			// vLabelAnnee1
			// 
			this.vLabelAnnee1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vLabelAnnee1.AutoSize = true;
			this.vLabelAnnee1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelAnnee1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelAnnee1.Location = new System.Drawing.Point(316, 267);
			this.vLabelAnnee1.Name = "vLabelAnnee1";
			this.vLabelAnnee1.Size = new System.Drawing.Size(66, 13);
			this.vLabelAnnee1.TabIndex = 9;
			this.vLabelAnnee1.Text = "Analyses sur";
			this.vToolTip.SetToolTip(this.vLabelAnnee1, "");
			// 
			// vNumericUpDown1
			// 
			this.vNumericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vNumericUpDown1.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDown1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDown1.Location = new System.Drawing.Point(388, 263);
			this.vNumericUpDown1.Name = "vNumericUpDown1";
			this.vNumericUpDown1.Size = new System.Drawing.Size(53, 21);
			this.vNumericUpDown1.TabIndex = 8;
			this.vToolTip.SetToolTip(this.vNumericUpDown1, "");
			this.vNumericUpDown1.Value = new decimal(new int[] {
				2,
				0,
				0,
				0});
			this.vNumericUpDown1.ValueChanged += new System.EventHandler(this.vNumericUpDown1_ValueChanged);
			// 
			// vLabelMoisRef
			// 
			this.vLabelMoisRef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vLabelMoisRef.AutoSize = true;
			this.vLabelMoisRef.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelMoisRef.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelMoisRef.Location = new System.Drawing.Point(121, 267);
			this.vLabelMoisRef.Name = "vLabelMoisRef";
			this.vLabelMoisRef.Size = new System.Drawing.Size(77, 13);
			this.vLabelMoisRef.TabIndex = 7;
			this.vLabelMoisRef.Text = "Mois de &départ";
			this.vToolTip.SetToolTip(this.vLabelMoisRef, "");
			// 
			// vCheckBoxAllModele
			// 
			this.vCheckBoxAllModele.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vCheckBoxAllModele.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxAllModele.ImageFromIconPack = null;
			this.vCheckBoxAllModele.Location = new System.Drawing.Point(3, 263);
			this.vCheckBoxAllModele.Name = "vCheckBoxAllModele";
			this.vCheckBoxAllModele.Size = new System.Drawing.Size(112, 22);
			this.vCheckBoxAllModele.TabIndex = 5;
			this.vCheckBoxAllModele.Text = "Tous les modèles";
			this.vToolTip.SetToolTip(this.vCheckBoxAllModele, "");
			this.vCheckBoxAllModele.UseVisualStyleBackColor = true;
			this.vCheckBoxAllModele.CheckedChanged += new System.EventHandler(this.vCheckBoxAllModele_CheckedChanged);
			// 
			// Ecoulement
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(200, 200);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.vPanel2);
			this.Controls.Add(this.vPanel1);
			this.FormMinimumSize = new System.Drawing.Size(624, 300);
			this.FormSize = new System.Drawing.Size(624, 300);
			this.FormWidth = 624;
			this.Name = "Ecoulement";
			this.NomDeSauveGarde = "";
			this.Size = new System.Drawing.Size(932, 313);
			this.Titre = "Ecoulements";
			this.vToolTip.SetToolTip(this, "");
			this.EventEncrage += new TabForm.EventMoveEncrage(this.Transfert_EventEncrage);
			this.EventFlottant += new TabForm.EventMoveEncrage(this.Transfert_EventFlottant);
			this.vPanel2.ResumeLayout(false);
			this.vPanel2.PerformLayout();
			this.vSplitContainer1.Panel1.ResumeLayout(false);
			this.vSplitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
			this.vSplitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
