/*
 * Edits a product model record ("modele") inside a RecordMetier host. The host calls
 * CreationMetier or ModificationMetier to build the MetierModele kept in _MetierModele. DataLoaded
 * then copies that object into the controls, CheckData validates the controls and writes them
 * back, and WritingData collects the saved critmod numbers into TagSelect. Lookups run in the
 * background through Traitment: Load reads the default collection, and validating the sub-family
 * runs FillUpDefault, which proposes a label, tax group, size grid and season from the
 * sous_famille row. The current user's Comportement settings decide which rows are hidden
 * (DisplayCategories), which are mandatory (CheckData) and which defaults are forced on creation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using AvForm;

using AvForm.FormFlottante;
using AvTextBox;
using DesignProgress;
using LienSGBDM;
using LienSGBDM.Access;
using LienSGBDM.UIs;
using Listes;
using LoadResources;
using Parametre;
using norteRo.Metier.Mouvement;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using static RepGestionSQL.Sql;
using RepMetier;
using TemplateObjet;
using TemplateRecord;
using VegaControl;

namespace FicheStock
{
	public partial class ParamModeleModif : RecordMetier
	{
        /// <summary>
        /// Comportement pour savoir si oui ou non les champs doivent être modifiable
        /// </summary>
        public bool EnabledFix = true;
		
		
		 
		
		/// <summary>
		/// Filled only by background query callbacks: the season label by _LectureInfo, the
		/// collection label by the Load handler.
		/// </summary>
		internal string _SaisonLib = "";
		internal string _CollectionLib ="";
		
	    internal DialogResult _Dialog;
		/// <summary>
		/// Set to 5 by DataLoaded and lowered by one on each FillUpDefault call through _Dec; it
		/// never goes below zero.
		/// </summary>
		private int _Lecture;
		
		public object[] ReferenceModele;

		
		/// <summary>
		/// Raised by OnEvCritModModification, but only when its argument carries a non-null
		/// MagicCritMod.
		/// </summary>
		public event EventHandler<EventArgsCritModModification> EvCritModModification;
		
		/// <summary>
		/// Raised once per CheckData call; a handler that sets CheckDatas to true makes validation
		/// fail.
		/// </summary>
		public event EventHandler<EventArgsCritModCheckDatas> EvCritModCheckDatas;
		
		
		/// <summary>
		/// Created by CreationMetier or ModificationMetier; DataLoaded, CheckData, the theme
		/// buttons and the eco-tax handler all use it, so one of those two must have run first.
		/// </summary>
		internal MetierModele _MetierModele;
		/// <summary>
		/// Taken from the sub-family's season, and only when the lookup returns a non-zero season
		/// number.
		/// </summary>
		internal long _No_Saison;
		/// <summary>
		/// Set when the Load query finds the default collection; otherwise it stays at its default
		/// of zero.
		/// </summary>
		internal long _No_Collection;
		
		public class EventArgsCritModModification : EventArgs
		{
			public readonly MagicNumber MagicCritMod;
			
			/// <summary>
			/// Leaves MagicCritMod null. OnEvCritModModification treats null as a request to
			/// refresh the main tab controls and does not raise the event.
			/// </summary>
			public EventArgsCritModModification(){}
			
			public EventArgsCritModModification (MagicNumber MagicCritMod)
			{
				this.MagicCritMod = MagicCritMod;
			}
		}
		
		public class EventArgsCritModCheckDatas : EventArgs
		{
			/// <summary>
			/// The sense is inverted: true means the data is invalid.
			/// </summary>
			public bool CheckDatas;
			
			public EventArgsCritModCheckDatas () : base () {}
		}
		
		
		public ParamModeleModif()
		{
			InitializeComponent();

			// At run time the control starts 500 high instead of the designer's 746.
			if (!Parametre.Params.DesignMode)
			    Height = 500;
		}

        #region Méthodes de RecordMetier
		
		protected override string GetSQLTableName()
		{		
			// Records are saved under the critmod table, although the designer schema binds the
			// text fields to "modele".
			return "critmod";
		}

		protected override string GetTitleOnCreate()
		{
			return LoadPack.Translate("Création d'un modèle");
		}

		protected override void OnOpeningCreation ()
		{
			base.OnOpeningCreation();
			
			// The tab containers and the criteria form are refreshed before the forced defaults
			// are applied.
			vContainerCriteres.ReturnControls(this);
			vTabControlMain.ReturnControls(this);
			tabFormCriteres1.ReturnControl(this);
			
			// Each default (label, size grid, tax group) is applied only when the user's settings
			// force it.
			if (Parametre.CurrentUser.Params.Comportement.ForceEtiquette)
			    avRechFileEtiquette.Choix = Parametre.CurrentUser.Params.Comportement.EtiquetteDefault;

            if (Parametre.CurrentUser.Params.Comportement.ForceGrilleTaille)
                avRechFileGrilleTailles.Choix = Parametre.CurrentUser.Params.Comportement.GrilleTailleDefault;

            if (Parametre.CurrentUser.Params.Comportement.ForceTaxe)
                avRechFileTaxe.Choix = Parametre.CurrentUser.Params.Comportement.TaxeDefault;
		}

		protected override string GetTitleOnUpdate()
		{
			return LoadPack.Translate("Modification d'un modèle");
		}

		protected override void DataLoaded(object LoadedData)
		{
			// Resets the read counter that FillUpDefault lowers through _Dec.
			_Lecture = 5;

			vTextBoxCodeModele.Text			= _MetierModele.GetModeleCode_Modele();
			vTextBoxLibModele.Text			= _MetierModele.GetModeleLibelle();
			// Lookups are loaded through NextGenChoix. CheckData reads them back through ChoixNo,
			// except the country, which is read back through NextGenChoix.
			avRechercheCodeRFS.NextGenChoix	= _MetierModele.GetModeleSous_Famille();
			avRechercheCat1.NextGenChoix	= _MetierModele.GetModeleNoCategorie(1);
			avRechercheCat2.NextGenChoix	= _MetierModele.GetModeleNoCategorie(2);
			avRechercheCat3.NextGenChoix	= _MetierModele.GetModeleNoCategorie(3);
			avRechercheCat4.NextGenChoix	= _MetierModele.GetModeleNoCategorie(4);

			avRechFileMarque.NextGenChoix		= _MetierModele.GetModeleMarque();
			avRechFilePaysOrigine.NextGenChoix 	= _MetierModele.GetModelePays();
			avRechFileTaxe.NextGenChoix			= _MetierModele.GetModeleGroupeTaxe();
			avRechFileEtiquette.NextGenChoix	= _MetierModele.GetModeleEtiquette();
			
			vCheckBoxService.Checked			= _MetierModele.GetModeleTypeModeles() == TypeModeles.Service;
			// The box can only be toggled for models whose type is Service or Nothing, so a model
			// of any other type keeps its type; EnabledFix can lock it in every case.
			vCheckBoxService.Enabled = EnabledFix && (_MetierModele.GetModeleTypeModeles() == TypeModeles.Service || _MetierModele.GetModeleTypeModeles() == TypeModeles.Nothing);

			avRechFileGrilleTailles.NextGenChoix= _MetierModele.GetModeleGrilleTaille();
			vEcoTaxe.Value						= _MetierModele.GetModeleEcoTaxe();
			
			// On désactive la grille de taille
			avRechFileGrilleTailles.Enabled = false;
			// The size grid is never typed here once loaded; it changes only through vBChangeGT.
			vBChangeGT.Enabled = EnabledFix;

            browseThemes.Liste = _MetierModele.GetThemes();
            // Regenerated synchronously, so the theme list is complete before the method
            // continues.
            browseThemes.GeneListeNonThread();
            
            vDouane.Text = _MetierModele.GetModeleCodeDouane();
            
            vEncombrement.ValueInt = _MetierModele.GetModeleEncombrement();
			vLongueur.ValueInt = _MetierModele.GetModeleLongueur(UniteMettre.Millimetre); ;
			vLargeur.ValueInt = _MetierModele.GetModeleLargeur(UniteMettre.Millimetre); ;
			vHauteur.ValueInt = _MetierModele.GetModeleHauteur(UniteMettre.Millimetre); ;
			
			vPoids.ValueInt = _MetierModele.GetModelePoids(UnitePoid.Gramme);
			
			// Setting the unit raises avMetrique_SelectedIndexChanged, which enables and relabels
			// the size fields before their values are set just below.
			this.avMetrique.SelectedItem = this._MetierModele.GetModeleUnite();
			
			// Sizes are read with the model's own unit, through the X1000 getters.
			vTailleDeVente.Value = this._MetierModele.GetModeleTailleEnVenteX1000(_MetierModele.GetModeleUnite());
			vTailleDeAchat.Value = this._MetierModele.GetModeleTailleEnAchatX1000(_MetierModele.GetModeleUnite());
			
			vContainerCriteres.ReturnControls(this);
			tabFormCriteres1.ReturnControl(this);
			vTabControlMain.ReturnControls(this);
			// Asks the sub-family lookup to fill empty fields. _LectureInfo fills only the label
			// and tax group when they are empty and the size grid only in creation mode, so loaded
			// values are kept.
			FillUpDefault(avRechercheCodeRFS.Choix);
		}
		
		protected override bool CheckData()
		{
			// Every test runs even after a failure, so each bad control gets its own error marker.
			// Nothing is written to _MetierModele unless all tests pass.
			bool Check = true;
		
			if (!avRechFileTaxe.CheckMustExist())
				Check = false;
			if (!avRechFileEtiquette.CheckMustExist())
				Check = false;

            if (!avRechFileGrilleTailles.CheckMustExist())
                Check = false;

            // The country of origin is optional: it is checked only when text was entered.
            if (avRechFilePaysOrigine.vSaisieText.Text != "" && !avRechFilePaysOrigine.CheckMustExist())
                Check = false;
            	
			// A field is mandatory only when its setting is Obligatoire; the same setting set to
			// NoVisible hides the row in DisplayCategories.
			if (Parametre.CurrentUser.Params.Comportement.ULibModeles == TypeMiseAJourAutomatiqueModele.Obligatoire && vTextBoxLibModele.Text == "")
			{
			    new VCtrlHotSpot(vTextBoxLibModele, VCtrlHotSpot.EMessageInfra.AvTAJahError);
				Check = false;
			}

            if (Parametre.CurrentUser.Params.Comportement.USous_Famille == TypeMiseAJourAutomatiqueModele.Obligatoire && avRechercheCodeRFS.Text == "")
            {
                new VCtrlHotSpot(avRechercheCodeRFS, VCtrlHotSpot.EMessageInfra.AvTAJahError);
                Check = false;
            }
			
			if (Parametre.CurrentUser.Params.Comportement.UCategorie1 == TypeMiseAJourAutomatiqueModele.Obligatoire && avRechercheCat1.Text == "")
            {
                new VCtrlHotSpot(avRechercheCat1, VCtrlHotSpot.EMessageInfra.AvTAJahError);
                Check = false;
            }
			if (Parametre.CurrentUser.Params.Comportement.UCategorie2 == TypeMiseAJourAutomatiqueModele.Obligatoire && avRechercheCat2.Text == "")
            {
                new VCtrlHotSpot(avRechercheCat2, VCtrlHotSpot.EMessageInfra.AvTAJahError);
                Check = false;
            }
			if (Parametre.CurrentUser.Params.Comportement.UCategorie3 == TypeMiseAJourAutomatiqueModele.Obligatoire && avRechercheCat3.Text == "")
            {
                new VCtrlHotSpot(avRechercheCat3, VCtrlHotSpot.EMessageInfra.AvTAJahError);
                Check = false;
            }
			if (Parametre.CurrentUser.Params.Comportement.UCategorie4 == TypeMiseAJourAutomatiqueModele.Obligatoire && avRechercheCat4.Text == "")
            {
                new VCtrlHotSpot(avRechercheCat4, VCtrlHotSpot.EMessageInfra.AvTAJahError);
                Check = false;
            }
			
			{
				// Lets outside code veto the save; with no subscriber this step never fails.
				EventArgsCritModCheckDatas e = new EventArgsCritModCheckDatas ();
				if (EvCritModCheckDatas != null)
				 {
				    EvCritModCheckDatas(this, e);
					if (e.CheckDatas)
						Check = false;
				 }
			}
			
			// The sub-family and brand must match existing entries, as the earlier lookup checks
			// do.
			if (!avRechercheCodeRFS.CheckMustExist()) Check = false;
			
			if (!avRechFileMarque.CheckMustExist()) Check = false;

            // Critère obligatoires
            if (vTextBoxCodeModele.Text == "")
            {
                new VCtrlHotSpot(vTextBoxCodeModele, VCtrlHotSpot.EMessageInfra.AvTAJahError);
                Check = false;
            }
			
			if (!Check)
				return Check;
			
			// From here on, validation has passed and the controls are copied into the business
			// object.
			this._MetierModele.SetModeleCode_Modele(vTextBoxCodeModele.Text);
			this._MetierModele.SetModeleLibelle(vTextBoxLibModele.Text);
			
			this._MetierModele.SetModeleEtiquette(avRechFileEtiquette.ChoixNo);
			this._MetierModele.SetModeleGroupeTaxe(avRechFileTaxe.ChoixNo);
			this._MetierModele.SetModeleSous_Famille(avRechercheCodeRFS.ChoixNo);
            this._MetierModele.SetModeleGrilleTaille(avRechFileGrilleTailles.ChoixNo);
			this._MetierModele.SetModeleMarque(avRechFileMarque.ChoixNo);

            this._MetierModele.SetModeleCodeDouane(vDouane.Text);
            
            this._MetierModele.SetModeleEncombrement(vEncombrement.ValueInt);
			this._MetierModele.SetModeleLongueur(vLongueur.ValueInt,UniteMettre.Millimetre);
			this._MetierModele.SetModeleLargeur(vLargeur.ValueInt,UniteMettre.Millimetre);
			this._MetierModele.SetModeleHauteur(vHauteur.ValueInt,UniteMettre.Millimetre);
			
			this._MetierModele.SetModelePoids(vPoids.ValueInt,UnitePoid.Gramme);
			
			this._MetierModele.SetModeleUnite((SystemeMetrique)this.avMetrique.SelectedItem);
			
			// Each category is passed with both its number and its typed text, so the model gets
			// the text as well as the number.
			this._MetierModele.SetModeleCategorie(1, avRechercheCat1.ChoixNo, avRechercheCat1.Text);
			this._MetierModele.SetModeleCategorie(2, avRechercheCat2.ChoixNo, avRechercheCat2.Text);
			this._MetierModele.SetModeleCategorie(3, avRechercheCat3.ChoixNo, avRechercheCat3.Text);
			this._MetierModele.SetModeleCategorie(4, avRechercheCat4.ChoixNo, avRechercheCat4.Text);

            this._MetierModele.SetModelePays(this.avRechFilePaysOrigine.NextGenChoix);
			
			// These must come after SetModeleUnite, because GetModeleUnite then returns the unit
			// just chosen and the sizes are stored in that unit.
			this._MetierModele.SetModeleTailleEnVenteX1000((decimal)vTailleDeVente.Value, this._MetierModele.GetModeleUnite());
			this._MetierModele.SetModeleTailleEnAchatX1000((decimal)vTailleDeAchat.Value, this._MetierModele.GetModeleUnite());
			

			// Checked sets Service. Unchecked but enabled resets the type to Nothing. Unchecked
			// and disabled leaves the type as it was.
			if (this.vCheckBoxService.Checked)
				this._MetierModele.SetModeleTypeModeles(TypeModeles.Service);
			else if (vCheckBoxService.Enabled)
				this._MetierModele.SetModeleTypeModeles(TypeModeles.Nothing);
			
			return Check;
		}

		/// <summary>
		/// Starts a background read of the sub-family's defaults. It skips an empty reference and
		/// the value "16384". Single quotes are doubled before the value goes into the quoted
		/// literal, and a null reference produces an empty literal.
		/// </summary>
		private void FillUpDefault (string chpRef)
		{
			_Dec();
			if (chpRef != "" && chpRef != "16384")
			_LectureInfo(
					string.Format(@"SELECT sf.no_etiquette, sf.no_groupe_taxe, sf.no_grille_taille, sf.no_saison, s.libelle, sf.no_sous_famille FROM sous_famille AS sf LEFT JOIN saison AS s ON (s.no_saison = sf.no_saison) WHERE sf.no_sous_famille = '{0}'",
					              
					chpRef == null ? null : chpRef.Replace("'", "''")));
			
		}

        /// <summary>
        /// Runs DisplayCategories each time the control is given a parent.
        /// </summary>
        private void ParamModeleModif_ParentChanged (Object sender, EventArgs e)
		{
        	DisplayCategories();
        }
		
		/// <summary>
		/// Hides every row the user's settings mark as invisible and shrinks the enclosing
		/// retractable group by that row's height. Example: hiding Cat1 and Cat2, each 27 high,
		/// takes Classifications from 214 to 160.
		/// </summary>
		private void DisplayCategories ()
		{
			if (Parametre.CurrentUser.Params.Comportement.ULibModeles == TypeMiseAJourAutomatiqueModele.NoVisible)
			{
				this.vTextBoxLibModele.Hide();
				this.vLabelLibModele.Hide();
				
				// This group shrinks by the text box height (20) rather than by a panel, because
				// the label row has no panel of its own.
				this.vRetractGroup2Designation.Height -= this.vTextBoxLibModele.Height;
			}
			
			if (Parametre.CurrentUser.Params.Comportement.USous_Famille == TypeMiseAJourAutomatiqueModele.NoVisible)
			{
				this.vPanelRFS.Hide();
				this.vRetractClassifications.Height -= this.vPanelRFS.Height;
			}
			
			if (Parametre.CurrentUser.Params.Comportement.UCategorie1 == TypeMiseAJourAutomatiqueModele.NoVisible)
			{
				this.vPanelCat1.Hide();
				this.vRetractClassifications.Height -= this.vPanelCat1.Height;
			}
			if (Parametre.CurrentUser.Params.Comportement.UCategorie2 == TypeMiseAJourAutomatiqueModele.NoVisible)
			{
				this.vPanelCat2.Hide();
				this.vRetractClassifications.Height -= this.vPanelCat2.Height;
			}
			if (Parametre.CurrentUser.Params.Comportement.UCategorie3 == TypeMiseAJourAutomatiqueModele.NoVisible)
			{
				this.vPanelCat3.Hide();
				this.vRetractClassifications.Height -= this.vPanelCat3.Height;
			}
			if (Parametre.CurrentUser.Params.Comportement.UCategorie4 == TypeMiseAJourAutomatiqueModele.NoVisible)
			{
				this.vPanelCat4.Hide();
				this.vRetractClassifications.Height -= this.vPanelCat4.Height;
			}
			
			if (!Parametre.CurrentUser.Params.Comportement.VisibleEtiquette)
			{
				this.vPanelEtiquette.Hide();
				this.vRetractComportement.Height -= this.vPanelEtiquette.Height;
			}
			if (!Parametre.CurrentUser.Params.Comportement.VisibleTaxe)
			{
				this.vPanelTVA.Hide();
				this.vRetractComportement.Height -= this.vPanelTVA.Height;
			}
			if (!Parametre.CurrentUser.Params.Comportement.VisibleGrille)
			{
				this.vPanelGT.Hide();
				this.vRetractClassifications.Height -= this.vPanelGT.Height;			
			}
		}
		
		/// <summary>
		/// Does nothing when no theme is chosen. The theme number is captured before the background
		/// step runs. On completion the field is cleared and the list is rebuilt from the model, so
		/// the new theme appears.
		/// </summary>
		private void vButtonAddTheme_Click (object sender, EventArgs e)
		{
			if (this.avRechFileTheme.Choix == "")
				return;
			
			long no_theme = avRechFileTheme.ChoixNo;
			Traitment l = new Traitment();
			l.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
				{
					_MetierModele.AddThemes(new ContexteFrontEnd(Source), no_theme);
				};
			l.TraitmentComplete += delegate
				{
					this.avRechFileTheme.Choix = "";
					this.avRechFileTheme.Text = "";					

					this.browseThemes.Liste = _MetierModele.GetThemes();
					this.browseThemes.GeneListeNonThread();
				};
			l.BeginExecute(this.FindForm());
		}

		/// <summary>
		/// Needs a valid selection. The theme is removed from the model at once, on the UI thread,
		/// and its row is removed from the list directly instead of rebuilding the list.
		/// </summary>
		private void vButtonDeleteTheme_Click (object sender, EventArgs e)
		{
			if (!this.browseThemes.SelectValide())
				return;

			MetierModele.Theme theme = (MetierModele.Theme)(object)this.browseThemes.ChampDeReference;
			_MetierModele.DeleteThemes(theme);
			this.browseThemes.Items.Remove(this.browseThemes.Items[this.browseThemes.Selected]);
			this.browseThemes.Invalidate();
		}

		#endregion

		

		/// <summary>
		/// Lowers the read counter by one, stopping at zero.
		/// </summary>
		private void _Dec ()
		{
			if (_Lecture > 0)
				_Lecture--;
		}
		
		/// <summary>
		/// Reads the sub-family row in the background and applies it only on completion without
		/// error. Every returned row is read, so the last non-null value of each column wins. The
		/// label and tax group are filled only when empty. The size grid is enabled (subject to
		/// EnabledFix) and filled only in creation mode, only if it is empty and only when the
		/// user's settings do not force a grid.
		/// </summary>
		private void _LectureInfo (string Query)
		{
			string no_etiquette = "", no_groupe_taxe = "", no_grille_taille = "";
			long no_saison = 0;
			string slibelle = "";
			Traitment t = new Traitment();
			t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
			{
				SQLDirectReader sd = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, Query);
				sd.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
				{
					while (SqlDataResult.DataReader.Read())
					{
						// Checked on each row so that cancelling the Traitment stops the loop.
						Reader.CancelCheck();
						
						if (!SqlDataResult.DataReader.IsDBNull(0))
						    no_etiquette = SqlDataResult.DataReader.GetString(0);
						    
						if (!SqlDataResult.DataReader.IsDBNull(1))
						    no_groupe_taxe = SqlDataResult.DataReader.GetString(1);
						    
						if (!SqlDataResult.DataReader.IsDBNull(2))
						    no_grille_taille = SqlDataResult.DataReader.GetString(2);

                        // The season label in column 4 is read only when a season number is
                        // present in column 3.
                        if (!SqlDataResult.DataReader.IsDBNull(3))
                        {
                            no_saison = SqlDataResult.DataReader.GetInt64(3);
                            slibelle = SqlDataResult.DataReader.GetString(4);
                        }
					}
				};

				sd.Execute(Source);
			};
			
			t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				if (Error == null)
				{
					if (this.avRechFileEtiquette.Choix == "" && no_etiquette != "")
					    this.avRechFileEtiquette.Choix = no_etiquette;
					    
					if (this.avRechFileTaxe.Choix == "" && no_groupe_taxe != "")
					    this.avRechFileTaxe.Choix = no_groupe_taxe;
					    
					if (no_grille_taille != "" && !Parametre.CurrentUser.Params.Comportement.ForceGrilleTaille && Metier.IsCreation())
					{
						avRechFileGrilleTailles.Enabled = this.EnabledFix;
						if (avRechFileGrilleTailles.Choix == "")
							avRechFileGrilleTailles.Choix = no_grille_taille;
					}

                    if (no_saison != 0)
                    {
                        this._No_Saison = no_saison;
                        this._SaisonLib = slibelle;
                    }
				}
			};
			
			t.BeginExecute(this.GetWindow());
		}

		/// <summary>
		/// Builds a fresh business object with the plugins from every tab and keeps it in
		/// _MetierModele.
		/// </summary>
		protected override RepMetier.CMetier CreationMetier()
		{
			return _MetierModele = new MetierModele(RecherchePluginMetier());
		}

		protected override RepMetier.CMetier ModificationMetier(SQLDirectReader LoadingTraitment)
		{
			// Loads the model and all its critmods using _Reference as a string, and keeps the
			// result in _MetierModele.
			return _MetierModele = MetierModele.LoadFromCritModAll(new ContexteFrontEnd(LoadingTraitment), Convert.ToString(_Reference), RecherchePluginMetier());
		}

		protected override void WritingData(Traitment WritingTraitment, object Data)
		{
			base.WritingData(WritingTraitment, Data);
			// Holds the lock while the tag list is replaced, so other code that locks TagSelect
			// never sees it half filled. Afterwards it holds exactly the number of each critmod.
			lock (TagSelect)
			{
				TagSelect.Clear();
				foreach (MetierModele.CritMod critMod in _MetierModele.GetCritMods())
					TagSelect.Add(critMod.No_CritMod.Value);
			}
		}



        /// <summary>
        /// Looks up the user's default collection in the background. The setting is inserted
        /// unquoted into the SQL. If no row is found, the number stays 0 and the label stays empty,
        /// and both fields get those values.
        /// </summary>
        private void ParamModeleModif_Load(Object sender, EventArgs e)
        {
            long no_collection = 0;
            string libelle = "";
            
            Traitment t = new Traitment();
            
            t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
            {
                SQLDirectReader sd = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, string
                .Format(@"SELECT no_collection, libelle FROM collection WHERE no_collection = {0}"
                       , Parametre.CurrentUser.Params.Comportement.CollectionDefaut));
                sd.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    if (SqlDataResult.DataReader.Read())
                    {
                        no_collection = SqlDataResult.DataReader.GetInt64(0);
                        libelle = SqlDataResult.DataReader.GetString(1);
                    }
                };

                sd.Execute(Source);
            };

            t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null)
                {
                    this._No_Collection = no_collection;
                    this._CollectionLib = libelle;

                }
            };
            t.BeginExecute(this.FindForm());
        }

        /// <summary>
        /// A null MagicCritMod only refreshes the main tab controls. Otherwise the event is raised
        /// for its subscribers, if there are any.
        /// </summary>
        public void OnEvCritModModification(EventArgsCritModModification e)
        {
            if (e.MagicCritMod == null)
            {
                vTabControlMain.ReturnControls(this);
                return;
            }

            EvCritModModification?.Invoke(this, e);
        }

        private void avRechercheCodeRFS_DataValidated(Object sender, EventArgs e)
        {
            // Each new sub-family choice asks again for its defaults, which fill only the fields
            // that are still empty.
            FillUpDefault(avRechercheCodeRFS.Choix);
        }

        private void vTabControlMain_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Returning to the entry tab refreshes the criteria container.
            if (this.vTabControlMain.SelectedTab == this.tabPageSaisieModele)
                vContainerCriteres.ReturnControls(this);
        }

        /// <summary>
        /// Collects the business plugins in this order: controls on the criteria tabs, then the
        /// model tab forms, then the main tab forms. Duplicates are kept, and the result is passed
        /// to MetierModele when it is created or loaded.
        /// </summary>
        private List<PluginMetier> RecherchePluginMetier()
        {
            List<PluginMetier> listePluginMetier = new List<PluginMetier>();
            
            foreach (TabPage tabPage in vContainerCriteres.TabPages)
                foreach (Control control in tabPage.Controls)
                    if (control is IPluginMetier)
                        listePluginMetier.AddRange(((IPluginMetier)control).PluginMetiers);

            foreach (TabForm tabForm in vContainerModele.TabForms)
				if (tabForm is IPluginMetier)
					listePluginMetier.AddRange(((IPluginMetier)tabForm).PluginMetiers);

            foreach (TabForm tabForm in vTabControlMain.TabForms)
            if (tabForm is IPluginMetier)
                listePluginMetier.AddRange(((IPluginMetier)tabForm).PluginMetiers);
			return listePluginMetier;
        }

        private void avMetrique_SelectedIndexChanged(Object sender, EventArgs e)
		{
			// Values not listed leave the fields and labels as they were.
			switch ((SystemeMetrique)this.avMetrique.SelectedItem)
			{
				case SystemeMetrique.Liquide:
					// Liquid disables both sizes and keeps the previous labels.
					vTailleDeVente.Enabled = vTailleDeAchat.Enabled = false;
					break;
					
				case SystemeMetrique.Mass: // (masse en kg)
					// Mass, Volume, Area and Length enable the sizes according to EnabledFix and
					// relabel them with their unit.
					vTailleDeVente.Enabled = vTailleDeAchat.Enabled = this.EnabledFix;
					vLabel7.Text = LoadPack.Translate("Masse d'une unité de vente (en kg) ");
					vLabel8.Text = LoadPack.Translate("Masse d'un sac (en kg) ");
					break;
					
				case SystemeMetrique.Volume: // (volume en m³)
					vTailleDeVente.Enabled = vTailleDeAchat.Enabled = this.EnabledFix;
					vLabel7.Text = LoadPack.Translate("Volume d'une unité de vente (en m³)");
					vLabel8.Text = LoadPack.Translate("Volume d'une unité de réception (en m³)");
					break;
					
				case SystemeMetrique.Area: // (surface en m²)
					vTailleDeVente.Enabled = vTailleDeAchat.Enabled = this.EnabledFix;					
					vLabel7.Text = LoadPack.Translate("Surface d'une unité de vente (en m²)");
					vLabel8.Text = LoadPack.Translate("Surface d'une unité de réception (en m²)");
					break;
					
				case SystemeMetrique.Length: // (longeur en m)
					vTailleDeVente.Enabled = vTailleDeAchat.Enabled = this.EnabledFix;
					vLabel7.Text = LoadPack.Translate("Taille d'une unité de vente (en m)");
					vLabel8.Text = LoadPack.Translate("Taille d'un rouleau (en m)");
					break;
					
				case SystemeMetrique.CLiter:
					// Liters enables both sizes whatever EnabledFix holds.
					vTailleDeVente.Enabled = vTailleDeAchat.Enabled = true;
					vLabel7.Text = LoadPack.Translate("Volume d'une unité de vente (en l)");
					vLabel8.Text = LoadPack.Translate("Volume d'une unité de réception (en l)");
					break;
			}
		}

        private void vBChangeGT_Click(Object sender, EventArgs e)
		{
			// Opens the grid change dialog on the current model, owned by the host form. Once the
			// parent form is active again, the grid field is reloaded from the model.
			FicheStock.Modele.ChangementDeGT gt = new FicheStock.Modele.ChangementDeGT(this._MetierModele, false);
			gt.ApresParentReactive += delegate
			{
				this.avRechFileGrilleTailles.NextGenChoix = this._MetierModele.GetModeleGrilleTaille();
			};
			gt.ShowOwned(this.FindForm());
		}

        private void vEcoTaxe_DataChanged(Object sender, EventArgs e)
		{
			// The eco tax goes to the model on every change, not in CheckData, so it reaches the
			// model even when validation later fails.
			this._MetierModele.SetModeleEcoTaxe(vEcoTaxe.Value);
		}
	}
}
