using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AvForm;
using DesignProgress;
using PlugIns;
using LienSGBDM;
using LoadResources;
using SelectionUniversel;
namespace StockIdeal
{
	public partial class SaisieManuelle : VForm
	{
		#region GESTION DES CHANGEMENTS

		private bool _bDisplayWarning;
		/// <summary>
		/// Obtient ou définit l'affichage du message avertissant un changement de Critère
		/// </summary>
		[Browsable(true),
		Category("Comportement"),
		Description("Obtient ou définit l'affichage du message avertissant un changement de Critère"),
		DefaultValue(false)]
		public bool DisplayWarning
		{
			get { return _bDisplayWarning; }
			set {_bDisplayWarning = value; }
		}

		#endregion



		#region CONSTRUCTEUR

		public SaisieManuelle()
		{
			InitializeComponent();
			// Set after InitializeComponent, so the warning is on by default although the designer
			// attribute declares false.
			_bDisplayWarning = true;
			EvPlugIn+=ModificationMassif_EvPlugIn;
		}

		/// <summary>
		/// Fonction de la récupération des paramètre set sélection obligatoire
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ModificationMassif_EvPlugIn(object sender, EventArgs e)
		{
			//récupération des paramètre
			if (ParamPlug!=null && ParamPlug is object[])//si c'est un tableau, ya des critères selected
			{
				object[] param=(object[])ParamPlug;
				// The array holds the parameter type first and, for a return, the filter component
				// second.
				if ((PluginSelectList.TypeParam)param[0]==PluginSelectList.TypeParam._Retour)
				{	avListeRecherCriteres1.SetFilterComponent((Filters.FilterComponent)param[1]);
				}
			}
		}
		#endregion



		#region EVENEMENTS

		private void SaisieManuelle_Load( object sender, EventArgs e )
		{
			if (_ReturnTypeFiltreNo())
			{
				avListeRecherCriteres1.SetSelectionByNoCritmod(Convert.ToString((ParamPlug)));
			}
		}

		private bool _ReturnTypeFiltreNo()
		{
			// True only for a non-empty string parameter, the criterion number the window was
			// opened on; the array form is handled by the plug-in event.
			return ParamPlug!=null && ParamPlug is string && Convert.ToString(ParamPlug)!="";
		}

		/// <summary>
		/// Lors du changement de critère
		/// </summary>
		private void avRechercheModele_DataValidated( object sender, EventArgs e )
		{
			ValidationModele();
		}

		/// <summary>
		/// Fonction de la validation du modèle et remplissage du browse
		/// </summary>
		private void ValidationModele()
		{
			// An empty choice skips loading but still enables the grid.
			string sCritmod=avListeRecherCriteres1.Choix;
			//si le no critère n'est pas vide
			if(sCritmod!="")
			{
				//remplissage du browse
				browseStockI.LoadBrowseStockIdeal(this,sCritmod);
			}
			//autorise la modification
			browseStockI.Enabled=true;

		}

		/// <summary>
		/// Fonction de réinit des controles :
		///// 1)	browse est réinitialisé.
		///// 2)	Le browse est désactivé.
		///// 3)	Le focus est mis sur la liste déroulante de sélection d’un critère.
		///// 4)	La variable qui permet de savoir si une  modification a eu lieu dans le browse est réinitialisée.
		/// </summary>
		private void ResetControls()
		{
			avListeRecherCriteres1.ResetObject();
			browseStockI.ResetBrowse();
			browseStockI.Enabled=false;
			avListeRecherCriteres1.Focus();
			avListeRecherCriteres1.HasBeenAModification=false;
			browseStockI.HasBeenAModification=false;
		}

		/// <summary>
		/// Fonction de réinitialisation des champs et listes.
		/// </summary>
		private void ReInitFields()
		{
			avListeRecherCriteres1.ResetObject();
		}

		#endregion

		#region CLIC BOUTONS
		/// <summary>
		/// Lors du clic sur le bouton valider : valide le browse 
		/// </summary>
		private void vButtonValider_Click( object sender, EventArgs e )
		{
			// Stays null when only one criterion is chosen; only with several criteria is the
			// current entry captured, after confirmation, so it can be applied to each of them.
			Dictionary<string, BrowseStockIdeal._Donnee_Ref> dicRef=null;

			List<string> ListeCritmod=avListeRecherCriteres1.ListNo();

			// With two or more criteria the user must confirm first; Cancel leaves the grid
			// untouched and saves nothing.
			if(ListeCritmod.Count>1)
			{
				DialogResult diag=MessageBox.Show(
					this.FindForm(),
					LoadPack.Translate("Voulez-vous affecter la saisie en cours à tous les critères sélectionnés?"),
					LoadPack.Translate("Attention"),
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2
				);
				if (diag==DialogResult.Cancel)
					return;

				dicRef=browseStockI.SauveRef();
			}
			SGBDM.Action(
				this.FindForm(),
				new Action<ContexteFrontEnd>(
					c=>
					{
						browseStockI.Enregistrer(c,dicRef,ListeCritmod);
					}
				),
				new Action<Traitment>(
					t=>
					{
					// Opened preset on a criterion number: the window closes once the save is
					// done; otherwise the window stays open for the next criterion.
					if (_ReturnTypeFiltreNo())
						{
						Close();
						}
						else
						{
							// The reset must run before OnSuivant so the next criterion is chosen
							// with an empty, disabled grid and no pending change flags.
							ResetControls();
							avListeRecherCriteres1.OnSuivant();
						}
					}
				),
				null,
				""
			);
		}
		/// <summary>
		/// Lors du clic sur le bouton annuler : Ferme la fenêtre.
		/// </summary>
		private void vButtonAnnuler_Click( object sender, EventArgs e )
		{
			Close();
		}
		#endregion


    }
}
