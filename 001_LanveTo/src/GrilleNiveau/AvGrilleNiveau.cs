/*
 * A button that lets the user pick a level grid and then loads that grid's ordered levels into
 * Liste. A click reads the user's recent grid labels from the comfort parameters and queries their
 * ids in the background. It then shows PopGrilleNiveau below the button, listing those grids plus
 * a final "select another grid" entry. Choosing a recent grid loads it directly; choosing the
 * final entry opens the managing form named by _BaseModifier, whose selection loads the grid and
 * also records its label in the recent list. Grille decides which of the four table families every
 * query targets, and EvChangement fires once a load completes without error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LanveTo;
using VegaControl;
using LoadResources;
using Templates;
using Listes;
using DesignProgress;
using TemplateObjet;
using Parametre;

namespace LanveTo.GrilleNiveau
{

	public class AvGrilleNiveau : VButtonComboBox
	{

		#region Enumération

		/// <summary>
		/// Values 0 to 3 select the grilleniveau1 to grilleniveau4 table families and, cast to int,
		/// form the parameter section name; e.g. Niveau3 gives "GrilleNiveau2".
		/// </summary>
		public enum TypeGrilleNiveau : int
		{
			Niveau1 = 0,
			Niveau2 = 1,
			Niveau3 = 2,
			Niveau4 = 3
		}

		#endregion

		#region Attribut

		TypeGrilleNiveau _Grille;
		/// <summary>
		/// _QueryRecherche, _BaseModifier and _QuerySelectGrille stay empty until Grille is
		/// assigned, because the Grille setter is the only code that fills them.
		/// </summary>
		private string _QueryRecherche = "";
		private string _BaseModifier = "";
		private string _QuerySelectGrille = "";
		/// <summary>
		/// Replaced, not refilled, by each successful load, so a reference taken from Liste earlier
		/// keeps the previous grid's levels.
		/// </summary>
		private List<GNiveau> _Liste = new List<GNiveau>();

		private utilitaires.PopupWindowHelper popupWindowHelper = new utilitaires.PopupWindowHelper();

		/// <summary>
		/// Upper bound on the recent-grid list kept per grid type in the user's parameters.
		/// </summary>
		private const int _MaxRecant = 5;

		#endregion

		#region Propriété publique

		[Browsable(false)]
		public List<GNiveau> Liste
		{
			get
			{
				return _Liste;
			}
		}

		#endregion

		#region Evenement

		[Browsable(true),
		Category("AvGrilleNiveau"),
		Description("Ce produit quand le changement de la grille est terminé")]
		public new event EventHandler EvChangement;

		[Browsable(true),
		Category("AvGrilleNiveau"),
		Description("Ce produit Avant le clic")]
		public new event EventHandler EvClick;

		#endregion

		#region Propriétés externe

		[Browsable(true), Category("AvGrilleNiveau"), Description("Type de grille de niveau")]
		public TypeGrilleNiveau Grille
		{
			get
			{
				return _Grille;
			}
			set
			{
				_Grille = value;
				// Each case sets three strings: a search by label with an IN list in {0}; the
				// assembly-qualified type name of the managing form; and the level query, which
				// takes a quoted grid id in {0} and orders rows by the link table's ordre column.
				switch (_Grille)
				{
					case TypeGrilleNiveau.Niveau1:
						_QueryRecherche = "SELECT no_grilleniveau1, libelle " +
											"FROM grilleniveau1 " +
											"WHERE libelle IN({0})";
						_BaseModifier = "BaseSetup.AideSaisie.GrilleNiveau1, BaseSetup";
						_QuerySelectGrille = "SELECT g.no_niveau1, n.libelle, g.ordre, gr.libelle " +
											"FROM liengrilleniveau1 AS g " +
											"LEFT JOIN niveau1 AS n ON(g.no_niveau1 = n.no_niveau1) " +
											"LEFT JOIN grilleniveau1 AS gr ON(g.no_grilleniveau1 = gr.no_grilleniveau1) " +
											"WHERE g.no_grilleniveau1 = '{0}' " +
											"ORDER BY g.ordre";
						break;
					case TypeGrilleNiveau.Niveau2:
						_QueryRecherche = "SELECT no_grilleniveau2, libelle " +
											"FROM grilleniveau2 " +
											"WHERE libelle IN({0})";
						_BaseModifier = "BaseSetup.AideSaisie.GrilleNiveau2, BaseSetup";
						_QuerySelectGrille = "SELECT g.no_niveau2, n.libelle, g.ordre, gr.libelle " +
											"FROM liengrilleniveau2 AS g " +
											"LEFT JOIN niveau2 AS n ON(g.no_niveau2 = n.no_niveau2) " +
											"LEFT JOIN grilleniveau2 AS gr ON(g.no_grilleniveau2 = gr.no_grilleniveau2) " +
											"WHERE g.no_grilleniveau2 = '{0}' " +
											"ORDER BY g.ordre";
						break;
					case TypeGrilleNiveau.Niveau3:
						_QueryRecherche = "SELECT no_grilleniveau3, libelle " +
											"FROM grilleniveau3 " +
											"WHERE libelle IN({0})";
						_BaseModifier = "BaseSetup.AideSaisie.GrilleNiveau3, BaseSetup";
						_QuerySelectGrille = "SELECT g.no_niveau3, n.libelle, g.ordre, gr.libelle " +
											"FROM liengrilleniveau3 AS g " +
											"LEFT JOIN niveau3 AS n ON(g.no_niveau3 = n.no_niveau3) " +
											"LEFT JOIN grilleniveau3 AS gr ON(g.no_grilleniveau3 = gr.no_grilleniveau3) " +
											"WHERE g.no_grilleniveau3 = '{0}' " +
											"ORDER BY g.ordre";
						break;
					case TypeGrilleNiveau.Niveau4:
						_QueryRecherche = "SELECT no_grilleniveau4, libelle " +
											"FROM grilleniveau4 " +
											"WHERE libelle IN({0})";
						_BaseModifier = "BaseSetup.AideSaisie.GrilleNiveau4, BaseSetup";
						_QuerySelectGrille = "SELECT g.no_niveau4, n.libelle, g.ordre, gr.libelle " +
											"FROM liengrilleniveau4 AS g " +
											"LEFT JOIN niveau4 AS n ON(g.no_niveau4 = n.no_niveau4) " +
											"LEFT JOIN grilleniveau4 AS gr ON(g.no_grilleniveau4 = gr.no_grilleniveau4) " +
											"WHERE g.no_grilleniveau4 = '{0}' " +
											"ORDER BY g.ordre";
						break;
				}
			}
		}

		[Browsable(false),
		Category("AvGrilleNiveau"),
		Description("Bouton"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public VButton Button
		{
			get
			{
				// Returns the control itself; with Content serialization the designer writes the
				// button's properties rather than a reference.
				return this;
			}
		}

		#endregion

		public AvGrilleNiveau()
		{
			// Not selectable and out of the tab order, so the button never takes keyboard focus.
			SetStyle(ControlStyles.Selectable, false);
			InitializeComponent();
			this.TabStop = false;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Click += new System.EventHandler(this.vButtonTree_Click);
			this.ResumeLayout(false);
		}

		private void vButtonTree_Click(object sender, EventArgs e)
		{
			if(EvClick != null)
				EvClick(this, EventArgs.Empty);

			// Recent labels are stored as XML under section "GrilleNiveau" plus the grid number
			// and key "ListRecante"; an empty value means nothing is recorded yet, and the popup
			// then shows only the "select another grid" entry.
			string txtListeRecente = (string)Parametre.CurrentUser.ConfortParams.GetParam("GrilleNiveau" + (int)_Grille, "ListRecante", "");
			if(txtListeRecente != "")
			{
				List<string> Liste = ListRecante.LoadFromXML(txtListeRecente).Liste;

				// Lower-cases the whole IN list to match the lower-cased labels saved in
				// readergrille_TraitmentComplete; the query runs in the background, and the popup
				// opens only from the completion handler.
				LienSGBDM.SQLReader reader = new LienSGBDM.SQLReader(String.Format(_QueryRecherche, RepCommon.StringSQL.GenerationINCote(Liste).ToLower()));
				reader.DatasReady += new LienSGBDM.SQLReader.DataReadyEventHandler(reader_DatasReady);
				reader.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(reader_TraitmentComplete);
				reader.BeginExecute(this.FindForm());
			}
			else
				_AffichePopUp(new List<GrilleNiveau>());
		}

		private void reader_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			// On error no popup is shown; ContextReturnData is the list built in
			// reader_DatasReady.
			if(Error == null)
				_AffichePopUp((List<GrilleNiveau>)((ProgressTraitment)Source).ContextReturnData);
		}

		private void reader_DatasReady(LienSGBDM.SQLReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
		{
			List<GrilleNiveau> ListT = new List<GrilleNiveau>();
			while(SqlDataResult.DataReader.Read())
			{
				Reader.CancelCheck();

				GrilleNiveau gNiv = new GrilleNiveau();
				// Column 0 is the grid id and column 1 its label, matching the select list of
				// _QueryRecherche.
				gNiv.No_GrilleNiveau = SqlDataResult.DataReader.GetString(0);
				gNiv.Libelle = SqlDataResult.DataReader.GetString(1);

				ListT.Add(gNiv);
			}
			Reader.ContextReturnData = ListT;
		}

		private void _AffichePopUp(List<GrilleNiveau> Liste)
		{
			// Appended last with an empty id, which popGrilleNiveau_EvGrilleNiveau treats as the
			// request to open the full selection form; the list passed in is modified, so the
			// query result gains this entry.
			GrilleNiveau gNiv = new GrilleNiveau();
			gNiv.Libelle = LoadResources.LoadPack.Translate("Sélectionner une autre grille");
			Liste.Add(gNiv);
			PopGrilleNiveau popGrilleNiveau = new PopGrilleNiveau();
			popGrilleNiveau.Liste = Liste;
			popGrilleNiveau.EvGrilleNiveau += new EventHandler<EventArgsGrilleNiveau>(popGrilleNiveau_EvGrilleNiveau);

			// Bottom-left corner of the button in screen coordinates, so the popup opens just
			// below it.
			Point screenPoint = PointToScreen(new Point(0, Height));
			popupWindowHelper.ShowPopup(this.FindForm(), popGrilleNiveau, screenPoint);
		}

		void popGrilleNiveau_EvGrilleNiveau(object sender, EventArgsGrilleNiveau e)
		{
			// An empty id marks the entry added in _AffichePopUp: the form type named by
			// _BaseModifier is created by reflection, and its selection goes to myBox_OnSelect.
			if(e.GrilleNiveau.No_GrilleNiveau == "")
			{
				ManagingParent child = (ManagingParent)Activator.CreateInstance(Type.GetType(_BaseModifier));
				child.Owner = this.FindForm();
				child.OnSelect += new ManagingParent.SelectEventHandler(myBox_OnSelect);
				child.ShowOwned();
			}
			else
				_Lecture(e.GrilleNiveau.No_GrilleNiveau, false);

			((Form)sender).Close();
		}

		private void myBox_OnSelect(object source, BrowseEventDataArgs e)
		{
			// Picks from the full form load with Sauve true, so their label enters the recent
			// list; picks from the popup pass false.
			string No_GrilleNiveau = Convert.ToString(e.ChampDeSelection);
			_Lecture(No_GrilleNiveau, true);
		}

		private void _Lecture(string no_grilleniveau, bool Sauve)
		{
			// Single quotes are doubled because the id goes inside the quoted literal of
			// _QuerySelectGrille; a null id becomes an empty one.
			LienSGBDM.SQLReader readergrille = new LienSGBDM.SQLReader(string.Format(_QuerySelectGrille, (no_grilleniveau ?? "").Replace("'", "''")));
			readergrille.DatasTraitment += new LienSGBDM.SQLReader.DataTraitmentEventHandler(readergrille_DatasTraitment);
			readergrille.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(readergrille_TraitmentComplete);
			// Sauve is handed to BeginExecute; readergrille_TraitmentComplete reads a bool from
			// ContextDatas[0] to decide whether to record the grid.
			readergrille.BeginExecute(this.FindForm(), Sauve);
		}

		private void readergrille_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if(Error == null)
			{
				// Index 0 holds the level list and index 1 the grid label, as packed by
				// readergrille_DatasTraitment.
				_Liste = (List<GNiveau>)((Object[])Source.ContextReturnDatas)[0];
				string Libelle = ((string)((Object[])Source.ContextReturnDatas)[1]);
				if((bool)((Object[])Source.ContextDatas)[0])
				{
					string txtListeRecente = (string)Parametre.CurrentUser.ConfortParams.GetParam("GrilleNiveau" + (int)_Grille, "ListRecante", "");
					List<string> Liste = null;
					if(txtListeRecente != "")
						Liste = ListRecante.LoadFromXML(txtListeRecente).Liste;
					else
						Liste = new List<string>();

					// Stored lower-cased, so IndexOf compares against the lower-cased form and the
					// value matches the lower-cased IN list built on click.
					Libelle = Libelle.ToLower();

					// A new label goes to the front; a label already present keeps its position
					// rather than moving up.
					if(Liste.IndexOf(Libelle) < 0)
						Liste.Insert(0, Libelle);

					// Removes entries from index _MaxRecant on; e.g. five saved labels plus a new
					// one give six, index 5 is removed and five remain.
					for(int i = 0; i < Liste.Count; i++)
						if(i >= _MaxRecant)
							Liste.RemoveAt(i);

					ListRecante Reca = new ListRecante();
					Reca.Liste = Liste;
					Parametre.CurrentUser.ConfortParams.SetParam("GrilleNiveau" + (int)_Grille, "ListRecante", Reca.ToXml());
				}

				// Raised whether or not the grid was recorded, after Liste has been replaced.
				if(EvChangement != null)
					EvChangement(this, EventArgs.Empty);
			}
		}

		private void readergrille_DatasTraitment(LienSGBDM.SQLReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
		{
			List<GNiveau> ListT = new List<GNiveau>();
			string Libelle = "";
			while(SqlDataResult.DataReader.Read())
			{
				Reader.CancelCheck();

				GNiveau gNiv = new GNiveau();
				// Columns 0 and 1 are the level id and label; column 3 is the grid's own label,
				// repeated on each row, so the value from the last row is kept.
				gNiv.No_Niveau = SqlDataResult.DataReader.GetString(0);
				gNiv.Libelle = SqlDataResult.DataReader.GetString(1);

				ListT.Add(gNiv);

				Libelle = SqlDataResult.DataReader.GetString(3);
			}

			// With no rows, the list is empty and the label stays empty.
			Reader.ContextReturnData = new Object[] {ListT, Libelle};
		}
	}
}
