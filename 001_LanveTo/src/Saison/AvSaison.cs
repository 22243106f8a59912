/*
 * Lets the user pick a season from a button that opens a popup of recently used seasons, plus one
 * entry leading to the full season list. A click reads the recent labels stored as XML in the
 * user's parameters, queries their numbers and labels asynchronously, and shows them in a
 * PopSaison below the control. Picking a listed season, or one from the full list, reads that
 * season by number, stores it in GrilleSaison and raises EvChangement. Only a pick from the full
 * list pushes its label into the recent list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VegaControl;
using System.ComponentModel;
using System.Windows.Forms;
using VegaControl.Templates;
using RepGestionSQL;
using LienSGBDM;
using Listes;
using System.Drawing;

namespace LanveTo.Saison
{
    /// <summary>
    /// Afficheur et choix de saisons
    /// </summary>
    public class AvSaison : VButtonComboBox
    {
        /// <summary>
        /// Cap used by the trim loop in _Selection on the saved recent list.
        /// </summary>
        const int _MaxRecant = 5;
        /// <summary>
        /// {0} receives the IN list built in vButtonTree_Click from the recent labels, which
        /// _Selection saves in lowercase.
        /// </summary>
        private string _QueryRecherche = "SELECT no_saison, libelle FROM saison WHERE libelle IN({0})";
        /// <summary>
        /// Assembly-qualified type name, resolved by Type.GetType and instantiated by reflection
        /// when the user asks for the full season list.
        /// </summary>
        private string _BaseModifier = "BaseSetup.ParamSaisons, BaseSetup";
        /// <summary>
        /// Current season; it starts as an entry with empty number and label until a read completes
        /// in _Selection.
        /// </summary>
        private GrilleSaison _GrilleSaison = new GrilleSaison();
        private utilitaires.PopupWindowHelper popupWindowHelper = new utilitaires.PopupWindowHelper();


        public AvSaison()
        {
            //Selectable à false car ce controle ne comporte pas le focus
            SetStyle(ControlStyles.Selectable, false);
            InitializeComponent();
            // TabStop is off so keyboard tabbing skips the button, in line with the non-selectable
            // style set above.
            TabStop = false;

        }

        [Browsable(false)]
        public GrilleSaison GrilleSaison
        {
            // _Selection replaces the whole object, so a reference taken earlier keeps the
            // previous season.
            get { return _GrilleSaison; }
        }

        /// <summary>
        /// Raised at the end of _Selection, after the season is stored and, when saving, after the
        /// recent list is written.
        /// </summary>
        [Browsable(true), Category("AvSaison"), Description("Ce produit quand le changement de la Saison est termié")]
        public event EventHandler EvChangement;

        /// <summary>
        /// Raised first in the click handler, before the recent list is read and before any popup
        /// opens.
        /// </summary>
        [Browsable(true), Category("AvSaison"), Description("Ce produit Avant le clic")]
        public event EventHandler EvClick;

        [Browsable(false), Category("AvSaison"), Description("Bouton"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public VButton Button
        {
            // Returns the control itself so the designer serialises its button settings as nested
            // content.
            get { return this; }
        }


        #region Procedures
        #region affichage
        /// <summary>
        /// Wired to Click in InitializeComponent. With no stored recents the popup opens at once
        /// with only the full-list entry; otherwise it opens once the SQL read completes.
        /// </summary>
        private void vButtonTree_Click(object sender, EventArgs e)
        {
            if (EvClick != null)
                EvClick(this, EventArgs.Empty);

            //On choppe les recantes on charge leur grille de saisons et on appel le _AffichePopUp
            string DefautrecantesXml = (string)Parametre.CurrentUser.ConfortParams.GetParam("GrilleSaison", "ListRecante", "");
            List<string> listeRecantes;

            if (DefautrecantesXml != "")
            {
                //Préparer la requette
                listeRecantes = ListRecante.LoadFromXML(DefautrecantesXml).Liste;
                // The IN list is produced by GenerationINCote from the stored labels and
                // lowercased as a whole before being placed into _QueryRecherche.
                SQLReader reader = new SQLReader(string.Format(_QueryRecherche, RepCommon.StringSQL.GenerationINCote(listeRecantes).ToLower()));
                reader.DatasReady += new SQLReader.DataReadyEventHandler(reader_DatasReady);
                reader.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(reader_TraitmentComplete);
                // Runs asynchronously against the owning form; rows arrive in reader_DatasReady
                // and the list reaches the popup through reader_TraitmentComplete.
                reader.BeginExecute(FindForm());
            }
            else
            {
                List<GrilleSaison> liste = new List<GrilleSaison>();
                _AffichePopUp(liste);
            }
        }
        /// <summary>
        /// On error nothing is shown, so that click produces no popup.
        /// </summary>
        void reader_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                // Reads the list that reader_DatasReady left in ContextReturnData.
                _AffichePopUp((List<GrilleSaison>)((TemplateObjet.ProgressTraitment)Source).ContextReturnData);
            }
        }

        /// <summary>
        /// Builds one GrilleSaison per row; the labels come from the database, not from the stored
        /// lowercase recents.
        /// </summary>
        void reader_DatasReady(SQLReader Reader, SQLReaderResult SqlDataResult)
        {
            List<GrilleSaison> liste = new List<GrilleSaison>();
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();

                GrilleSaison grille = new GrilleSaison();
                grille.No_Saison = SqlDataResult.DataReader.GetString(0);
                grille.Libelle = SqlDataResult.DataReader.GetString(1);

                liste.Add(grille);
            }
            Reader.ContextReturnData = liste;
        }
        /// <summary>
        /// Appends the full-list entry last; its empty No_Saison is what popSaison_EvGrilleSaison
        /// tests to open the full list instead of reading a season.
        /// </summary>
        private void _AffichePopUp(List<GrilleSaison> Liste)
        {
            
            GrilleSaison entrée = new GrilleSaison();
            entrée.Libelle = LoadResources.LoadPack.Translate("Sélectionner une autre saison");
            Liste.Add(entrée);

            PopSaison Pop = new PopSaison();
            Pop.Liste = Liste;
            Pop.EvGrilleSaison += new EventHandler<EventArgsSaison>(popSaison_EvGrilleSaison);

            //Calcul d'emplacement du pop-up
            Point ptAffichage = this.PointToScreen(new Point(0, this.Height));

            //Affichage du pop-up
            
            popupWindowHelper.ShowPopup(this.FindForm(), Pop, ptAffichage);
        }


        /// <summary>
        /// Reached from the full-list window; the selected value is converted to a string and read
        /// with saving on, so this season enters the recent list.
        /// </summary>
        void myBox_OnSelect(object source, BrowseEventDataArgs e)
        {
            string countSelect = Convert.ToString(e.ChampDeSelection);
            _Lecture(countSelect, true);
        }
        void popSaison_EvGrilleSaison(object sender, EventArgsSaison e)
        {
            // An empty number marks the entry added in _AffichePopUp.
            if (e.GrilleSaison.No_Saison == "")//Choix d'une autre saison dans la liste complète
            {
                Templates.ManagingParent box = (Templates.ManagingParent)Activator.CreateInstance(Type.GetType(_BaseModifier));
                box.Owner = FindForm();
                box.OnSelect += new Templates.ManagingParent.SelectEventHandler(myBox_OnSelect);
                box.ShowOwned();
            }
            else
            {
                // A recent season is re-read by number without updating the recent list.
                _Lecture(e.GrilleSaison.No_Saison, false);
            }

            ((Form)sender).Close();
        }
        #endregion
        #region Donnees
        /// <summary>
        /// Sauve travels as the reader's context value and comes back in
        /// readerSaison_TraitmentComplete to decide whether _Selection saves the recent list.
        /// </summary>
        private void _Lecture(string No_Saison, bool Sauve)
        {
            // Quotes are doubled, so a number such as a'b becomes 'a''b' inside the literal; a
            // null number is read as an empty one.
            SQLReader reader = new SQLReader(string.Format("SELECT no_saison, libelle FROM saison WHERE no_saison = '{0}'", (No_Saison ?? "").Replace("'", "''")));
            reader.DatasTraitment += new SQLReader.DataTraitmentEventHandler(readerSaison_DatasTraitment);
            reader.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(readerSaison_TraitmentComplete);
            reader.BeginExecute(FindForm() , Sauve);
        }

        /// <summary>
        /// On error the selection is dropped and EvChangement is not raised.
        /// </summary>
        void readerSaison_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                // Element 0 of the return data is the GrilleSaison built in
                // readerSaison_DatasTraitment; element 0 of the context is the Sauve flag passed
                // to BeginExecute.
                _Selection((GrilleSaison)((object[])Source.ContextReturnDatas)[0], (bool)((object[])Source.ContextDatas)[0]);
            }
        }

        /// <summary>
        /// Stores the season, optionally pushes its lowercased label into the recent list, then
        /// raises EvChangement.
        /// </summary>
        private void _Selection(GrilleSaison GrilleSaison, bool Sauve)
        {
            _GrilleSaison = GrilleSaison;

            string MyText = GrilleSaison.Libelle;

            if (Sauve)
            {
                //On charge les recantes et on pousse la dernière
                string DefautrecantesXml = (string)Parametre.CurrentUser.ConfortParams.GetParam("GrilleSaison", "ListRecante", "");
                List<string> Liste = null;
                if (DefautrecantesXml != "")
                {
                    Liste = ListRecante.LoadFromXML(DefautrecantesXml).Liste;
                }
                else
                {
                    Liste = new List<string>();
                }

                MyText = MyText.ToLower();
                // A label already present keeps its position; only a new label goes to the front.
                if (Liste.IndexOf(MyText) < 0)
                {
                    Liste.Insert(0, MyText);
                }

                // Example: five saved labels plus a new one give six entries; at i = 5 the sixth
                // is removed, leaving five.
                for (int i = 0; i < Liste.Count; i++)
                {
                    if (i >= _MaxRecant)
                        Liste.RemoveAt(i);
                }
                ListRecante recantes = new ListRecante();
                recantes.Liste = Liste;
                // Written back as XML under the same section and key that vButtonTree_Click reads.
                Parametre.CurrentUser.ConfortParams.SetParam("GrilleSaison", "ListRecante", recantes.ToXml());
            }


            if (EvChangement != null)
                EvChangement(this, EventArgs.Empty);
        }

        /// <summary>
        /// If several rows match, the last one wins; if none match, the GrilleSaison keeps its
        /// empty fields and is still returned.
        /// </summary>
        private void readerSaison_DatasTraitment(SQLReader Reader, SQLReaderResult SqlDataResult)
        {
            GrilleSaison Grille = new GrilleSaison();
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                Grille.No_Saison = SqlDataResult.DataReader.GetString(0);
                Grille.Libelle = SqlDataResult.DataReader.GetString(1);
            }
            // Wrapped in an array because readerSaison_TraitmentComplete casts the return data to
            // object[] and reads element 0.
            Reader.ContextReturnData = new object[] { Grille };
        }

        #endregion
        #endregion

        /// <summary>
        /// Clicking the control itself starts vButtonTree_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AvSaison
            // 
            this.Click += new System.EventHandler(this.vButtonTree_Click);
            this.ResumeLayout(false);
        }

    }

    /// <summary>
    /// Season list with a single "Saison" column that shows each entry's label.
    /// </summary>
    public class BrowseRechercheRapide : BrowseMem<GrilleSaison>
    {
        private BColumnHeader bColumnHeader1;
        public BrowseRechercheRapide()
        {
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.Columns.AddRange(new BColumnHeader[] { this.bColumnHeader1 });
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.AutoTrie = false;
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.PosIndex = 0;
            this.bColumnHeader1.Text = "Saison";
            this.bColumnHeader1.Width = 200;

            // Per-row callback that fills each list line from its GrilleSaison.
            AppelLigneParLigne += new TAppelLigneParLigne(_AppelLigneParLigne);
        }

        private void _AppelLigneParLigne(List<GrilleSaison> Liste, GrilleSaison DonneeDansListe, BListViewItem Ligne)
        {
            // Cell 0 shows the label; cell 1 keeps the GrilleSaison object itself with the line.
            Ligne.data[0].donnee = DonneeDansListe.Libelle;
            Ligne.data[1].donnee = DonneeDansListe;
        }
    }
    /// <summary>
    /// Season number and label, both empty by default; an empty number marks the popup entry that
    /// opens the full list.
    /// </summary>
    public class GrilleSaison
    {
        public string Libelle = "";
        public string No_Saison = "";
    }
    /// <summary>
    /// Les recentes saisons
    /// </summary>
    public class ListRecante : TemplateObjet.SerializableXml<ListRecante>
    {
        /// <summary>
        /// Holds lowercased labels, newest first, serialised into the user parameters.
        /// </summary>
        public List<string> Liste = new List<string>();
    }
    /// <summary>
    /// Carries the season picked in the popup to popSaison_EvGrilleSaison.
    /// </summary>
    public class EventArgsSaison : EventArgs
    {
        public GrilleSaison GrilleSaison;
        public EventArgsSaison()
        {
        }
        public EventArgsSaison(GrilleSaison GrilleSaison)
        {
            this.GrilleSaison = GrilleSaison;
        }
    }
}
