/*
 * Lists articles whose stock is below zero in a browse grid, with a photo slideshow for the
 * selected row and a stock tab panel bound to the same grid. The constructor sets column formats,
 * icons and the base where clause "a.stock < 0". The store checkbox later rewrites that clause and
 * reloads the list, but only once FSMere_Shown has produced the first list. IconTypeModele picks
 * the icons for each row as it is read. Selection changes push the row's custom data into the
 * slideshow: slot 0 holds the photo sequence and slot 4 the critmod. The select button copies
 * slots 1 and 4 into NoModeleSelected and NoCritModSelected, then closes the form.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using AvForm;
using AvForm.FormFlottante;
using TelleLio.Lieur;
using Browse;
using DesignProgress;
using FicheStock.Properties;
using IOLicence;
using LectureCodeBarres;
using Listes;
using LoadResources;
using norteRo;
using static RepCommon.ProcedureFormatage;
using RepCommon.Constantes;
using RepGestionBase;
using SqlPhotosCollection;
using SqlPhotosCollection.MiniPhoto;
using TemplateObjet.ParamsControl;
using VegaControl;
using VegaControl.Templates;
using Filters;
using LienSGBDM;
using LienSGBDM.UIs;
using RepCommon;
using PlugIns;


#endregion

namespace FicheStock
{
	///<summary>Classe d'une fiche de stock pour les modèles en négatifs.</summary>
	public class FicheNegatif : VForm, IFormLierFiche, IFormLier
	{
		#region Champs

		/// <summary>
		/// Built over browse1 with 4, the same custom-data slot that holds the critmod everywhere
		/// else in this form.
		/// </summary>
		private GenericLieurFiche _GenericLieurFiche;
		/// <summary>
		/// Stays false until FSMere_Shown has generated the list once. Until then, toggling the
		/// store checkbox only rewrites the where clause and does not query.
		/// </summary>
		private bool lecture;

		#region Variables publique

		/// <summary>
		/// Inscrit la clause where pour le sql.
		/// </summary>
		public string AddConditionWhere
		{
			// Appends the value with no separator, so the caller must supply its own leading " and
			// ...". Toggling vCheckMagasin assigns SqlAddWhere outright and drops anything
			// appended here.
			set => browse1.SqlAddWhere += value;
		}

		/// <summary>
		/// Inscrit la table à joindre pour le sql.
		/// </summary>
		public string AddTable
		{
			// Appends to the table text that InitializeComponent loads from the form's resources.
			set => browse1.SqlAddTable += value;
		}

		/// <summary>
		/// Retourne le noModele sélectionné.
		/// </summary>
		public string NoModeleSelected => _NoModeleSelected;

		/// <summary>
		/// Retourne le noCritMod sélectionné.
		/// </summary>
		public string NoCritModSelected => _NoCritModSelected;

		#endregion

		/// <summary>
		/// Column ordinals cached by IconTypeModele; -1 means not yet resolved. Only _Pos1 is
		/// tested, because all four are resolved together.
		/// </summary>
		private int _Pos1 = -1;
		private int _Pos2 = -1;
		private int _Pos3 = -1;
		private int _Pos4 = -1;
		private string _NoModeleSelected = "";  //Stocke le noModèle sélectionné.
		private string _NoCritModSelected = ""; //Stocke le noCritMod sélectionné.

		#endregion

		#region Constructeurs

		/// <summary> Constructeur par défaut.</summary>
		public FicheNegatif()
		{
			// Must run first: every line below uses controls that the designer code creates.
			InitializeComponent();
			AddNameForAddPlugin("fichestock.parammodelemodif");

			// Binds each column's header format to the SQL table aliases it reads from; the model
			// column uses the alias m plus the four n1–n4 nomenclature aliases.
			AutoFormat.ForceFormat(bRfs, (FormatHeaderType.SousFamille), "rfs");
			AutoFormat.ForceFormat(bSaison, FormatHeaderType.Saison, "s");
			AutoFormat.ForceFormat(bCategorie1, FormatHeaderType.Categorie1, "c1");
			AutoFormat.ForceFormat(bCategorie2, FormatHeaderType.Categorie2, "c2");
			AutoFormat.ForceFormat(bCategorie3, FormatHeaderType.Categorie3, "c3");
			AutoFormat.ForceFormat(bCategorie4, FormatHeaderType.Categorie4, "c4");
			AutoFormat.ForceFormat(bModLib, FormatHeaderType.ModLibelle, "m");
			AutoFormat.ForceFormat(bCritLib, FormatHeaderType.CrititereLibelle, "c");
			AutoFormat.ForceFormat(bCollect, FormatHeaderType.Collection, "col");
			AutoFormat.ForceFormat(bMarque, FormatHeaderType.Marque, "mf");
			AutoFormat.ForceFormat(bModele, FormatHeaderType.ModeleAvecNomenclature, "m", "n1", "n2", "n3", "n4");
			AutoFormat.ForceFormat(bTaille, FormatHeaderType.ListeTaille, "lt");
			AutoFormat.ForceFormat(bMagasin, FormatHeaderType.LibelleMagasin, "ma");
			AutoFormat.ForceFormat(bCodeRef, FormatHeaderType.Code, "m", "c");


			// These columns exist in the query but start hidden.
			bCritLib.Cacher();
			bDateLiv.Cacher();
			bDatedebliv.Cacher();
			bEnAchat.Cacher();
			bEnVente.Cacher();
			bMetrique.Cacher();
			bSaison.Cacher();
			// The unit column is shown by converting its stored value through the SystemeMetrique
			// enum wrapper declared at the bottom of the class.
			bMetrique.FormatChamp = ColumnCasing.ConvertFromEnum;
			bMetrique.procStyle = PSystemeMetrique.PEnum;
			browse1.Select();

			// Registered here and removed again in FSMere_FormClosed.
			Fiches.Add(this);
			_GenericLieurFiche = new GenericLieurFiche(browse1, 4);

			// Order matters: the designer styles bSNormal…bSVide use ImageIndex 0 to 7, so these
			// eight images must stay in this sequence.
			imageList1.Images.Add(LoadPack.Images("ModNormal"));
			imageList1.Images.Add(LoadPack.Images("ModLot"));
			imageList1.Images.Add(LoadPack.Images("ModService"));
			imageList1.Images.Add(LoadPack.Images("StockIdealModT1"));
			imageList1.Images.Add(LoadPack.Images("StockIdealModT2"));
			imageList1.Images.Add(LoadPack.Images("StockIdealModT3"));
			imageList1.Images.Add(LoadPack.Images("StockIdealModT4"));
			imageList1.Images.Add(LoadPack.Images("vide"));

			// Called for each row read, to set the icon of the type and tag columns.
			browse1.procGT = IconTypeModele;

			// The three tag columns are icon columns; an empty text leaves only the icon drawn.
			bTagCde.procStyle = _TransformTag;
			bTagSTM.procStyle = _TransformTag;
			bTagStock.procStyle = _TransformTag;

			// The ?IMG<name> markers name images from the pack loaded above.
			bModele.InfoToolTip = LoadPack.Translate("Modèles\n" +
			                                         "?IMG<ModNormal> Modèle normal\n" +
			                                         "?IMG<ModLot> Lot\n" +
			                                         "?IMG<ModService> Service");  //Adaptation info bulle des modeles.

			bTagStock.InfoToolTip = LoadPack.Translate("Marque les modèles en stock\n" +
			                                           "?IMG<vide> Modèle sans stock\n" +
			                                           "?IMG<StockIdealModT2> Modèle avec du stock\n" +
			                                           "?IMG<StockIdealModT1> Modèle en stock négatif");

			bTagCde.InfoToolTip = LoadPack.Translate("Marque les modèles en commande\n" +
			                                         "?IMG<vide> Modèle sans commande\n" +
			                                         "?IMG<StockIdealModT4> Modèle en commandes");

			bTagSTM.InfoToolTip = LoadPack.Translate("Marque les modèles en alerte de stock\n" +
			                                         "?IMG<vide> Modèle non paramétré\n" +
			                                         "?IMG<StockIdealModT3> Modèle avec un stock idéal\n" +
			                                         "?IMG<StockIdealModT1> Modèle en alerte de stock");

			EvPlugIn += FSMere_EvPlugIn;

			// Base filter: only rows with negative stock. vCheckMagasin_CheckedChanged keeps this
			// clause in both of its branches.
			browse1.SqlAddWhere = $"a.stock < 0";
		}

		/// <summary>
		/// Gives the same empty string for every row and every tag column.
		/// </summary>
		private string _TransformTag(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
		{
			return "";
		}

		private void FSMere_EvPlugIn(object sender, EventArgs e)
		{
			// Plugin[0] carries the request type and Plugin[1] a FilterComponent whose XML filter
			// is applied to the grid.
			if ((ParamPlug != null) && (ParamPlug is object[]))
			{
				var Plugin = ParamPlug as object[];

				//Seule la sélection de modèle est acceptée, toute autre demande
				//(par exemple une sélection d'un "criteremod") est rejetée.
				if ((PluginSelectList.TypeParam) Plugin[0] != PluginSelectList.TypeParam.SelectModele)
				{
					return;
				}

				// Filter saving is turned off before the plugin's filter replaces the current one.
				browse1.SauveFiltre = false;
				browse1.SetFilters(((FilterComponent)Plugin[1]).XMLFilter, "");
			}
		}

		/// <summary>Gestion de l'indicateur de stock ou de commande, nouvelle méthode avec la base vega2.</summary>
		/// <param name="Reader">Lecteur.</param>
		/// <param name="TmpTableColAdd">Colonnes supplémentaires.</param>
		/// <param name="items">Items attachés au browse.</param>
		/// <param name="Item">Item modifié.</param>
		private void IconTypeModele(IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd,
		                            BListViewItemCollection items, BListViewItem Item)
		{
			// Works on the last item in the collection, the row that has just been added.
			var ItemModifie = items[items.Count - 1];
			// Ordinals are looked up once per form instance, from the first reader seen.
			if (_Pos1 == -1)
			{
				_Pos1 = Reader.GetOrdinal("flag");
				_Pos2 = Reader.GetOrdinal("artstock");
				_Pos3 = Reader.GetOrdinal("artcde"); //Management On/Off pour commandes.
				_Pos4 = Reader.GetOrdinal("artalert");
			}

			// Only the low four bits of flag give the model type; for example, flag 0x31 gives
			// 0x1. A type outside the three cases leaves data[3] unchanged.
			switch ((TypeModeles)(Reader.GetInt32(_Pos1) & 0xF))
			{
				case TypeModeles.modele:
					ItemModifie.data[3].Apparence = 2;
					break;
				case TypeModeles.lot:
					ItemModifie.data[3].Apparence = 3;
					break;
				case TypeModeles.service:
					ItemModifie.data[3].Apparence = 4;
					break;
			}

			// Sign of the stock count picks the icon: positive gives 6, negative gives 5, zero
			// gives 9, which the tooltips describe as the empty image.
			if (Reader.GetInt32(_Pos2) > 0)
			{
				ItemModifie.data[0].Apparence = 6;
			}
			else if (Reader.GetInt32(_Pos2) < 0)
			{
				ItemModifie.data[0].Apparence = 5;
			}
			else
			{
				ItemModifie.data[0].Apparence = 9;
			}

			// artcde is already reduced to 0 or 1 by the CASE in bTagCde's SQL.
			if (Reader.GetInt32(_Pos3) != 0)
			{
				ItemModifie.data[1].Apparence = 8;
			}
			else
			{
				ItemModifie.data[1].Apparence = 9;
			}

			// artalert is (alert<<1) + stockmin. So 1 means a minimum is set with no alert, 3
			// means a minimum plus an alert, and 2 (alert without a minimum) falls to the empty
			// icon.
			switch (Reader.GetInt32(_Pos4))
			{
				case 1:
					ItemModifie.data[2].Apparence = 7;
					break;
				case 3:
					ItemModifie.data[2].Apparence = 5;
					break;
				default:
					ItemModifie.data[2].Apparence = 9;
					break;
			}
		}

		#endregion

		/// <summary>
		/// Acts only when the saved photos belong to the row currently referenced by the grid. It
		/// stores the new sequence in slot 0, then rebinds the slideshow to it.
		/// </summary>
		private void MiniPhoto_EvSqlSauve(object sender, EventArgsSequencePhoto e)
		{
			var Browse = browse1;
			if ((string)Browse.ChampDeReference == e.No_Reference)
			{
				Browse.SetCustomData(0, Convert.ToInt64(e.No_SequencePhoto));

				var NoDiaporama = Browse.GetCustomData(0).ToString();

				if (NoDiaporama != "")
				{
					Diaporama1.NoDiaporama = Convert.ToInt64(NoDiaporama);
				}
				else
				{
					Diaporama1.NoDiaporama = 0;
				}

				Diaporama1.SetCritmodReference((string)browse1.ChampDeReference);

				if (!SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.READ_ONLY))
				{
					Diaporama1.Modifiable = DiaporamaModifiableState.Non;
				}
				else
				{
					Diaporama1.Modifiable = DiaporamaModifiableState.Oui;
				}

				// A model photo is shared by every row of that model (slot 1), so each such row is
				// redrawn, not just the selected one.
				if (Diaporama1.PhotoModele)
				{
					var curmod = Convert.ToInt64(Browse.GetCustomData(Browse.SelectedItem, 1));
					for (var i = 0; i < Browse.Items.Count; i++)
						if (Convert.ToInt64(Browse.GetCustomData(i, 1)) == curmod)
							Browse.ForceRefrechLigne(Browse.Items[i], null, "");
				}
			}
		}

		/// <summary>Affiche le bouton select et le désactive.</summary>
		public void ActiveSelectModele()
		{
			// Shown but disabled; browse1_SelectedIndexChanged enables it once a valid row is
			// selected.
			vButtonSelect.Show();
			vButtonSelect.Enabled = false;
		}

		private void Diaporama1_DiaporamaBinded(Diaporama Source)
		{
			if (browse1.SelectValide())
			{
				// Locks the grid while slot 0 is updated with the slideshow's number.
				lock (browse1) browse1.SetCustomData(0, Source.NoDiaporama);
			}
		}

		private void browse1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (browse1.SelectValide())
			{
				var Browse = sender as global::Browse.Browse;

				if (Browse.SelectValide())
				{
					if (vButtonSelect.Visible)
					{
						vButtonSelect.Enabled = true;
					}

					// Column 3 is the model column, formatted with bModele's settings for the
					// slideshow title.
					Diaporama1.TitleDiaporamaByDefault =
						LoadPack.StringFormat("Modèle {0}",
						                      Browse.Items[Browse.Selected].data[3].formatText(bModele));

					// An empty slot 0 becomes 0, which leaves the slideshow with no number.
					var NoDiaporama = Browse.GetCustomData(0).ToString();

					if (NoDiaporama != "")
					{
						Diaporama1.NoDiaporama = Convert.ToInt64(NoDiaporama);
					}
					else
					{
						Diaporama1.NoDiaporama = 0;
					}

					Diaporama1.SetCritmodReference(Convert.ToString(browse1.GetCustomData(4)));

					if (!SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.READ_ONLY))
					{
						Diaporama1.Modifiable = DiaporamaModifiableState.Non;
					}
					else
					{
						Diaporama1.Modifiable = DiaporamaModifiableState.Oui;
					}
				}
			}
		}

		private void FSMere_Shown(object sender, EventArgs e)
		{
			browse1.ActiveFocus = true;

			// A string plug-in parameter is a critmod to position on; any other value loads the
			// whole list.
			if (ParamPlug is string)
			{
				SelectModele(ParamPlug as string);
			}
			else
			{
				browse1.GeneListe();
			}

			// Set only after the first list request, so later store-checkbox changes reload the
			// list.
			lecture = true;
		}

		private void vButtonSelect_Click(object sender, EventArgs e)
		{
			if (browse1.SelectValide())
			{
				// Slot 1 is the model number and slot 4 the critmod. With no valid row both are
				// reset to empty before closing.
				_NoModeleSelected = browse1.GetCustomData(1).ToString();
				_NoCritModSelected = Convert.ToString(browse1.GetCustomData(4));
			}
			else
			{
				_NoModeleSelected = "";
				_NoCritModSelected = "";
			}

			Close();
		}

		/// <summary>Renvoie le réponse de l'action de controlCode.</summary>
		private void vTextBoxCB_EvRechercheTerminer(object sender, EventArgsSelect e)
		{
			// The code search returns an article whose critmod is used to restrict the grid.
			var prCritMod = (QueVeuxTu.RetourArticle) e.Parametre;
			var champ = "Modele";
			// Any running search is stopped before the filter is rewritten.
			browse1.CancelRecherche();
			var filter = browse1.CurrentFilter;

			if (filter == null)
			{
				return;
			}

			// Reset, exclude every value, then include one: the "Modele" field ends up holding
			// only this critmod.
			filter.ResetFilter();
			filter.ExcludeAll(champ);
			{
				filter.Include(champ, prCritMod.No_CritMod.ToString());
			}
			browse1.SetFilters(filter.XMLFilter, "");


			browse1.ActiveFocus = true;
			// Passing the critmod also places the cursor on it once the list is built.
			browse1.GeneListe(prCritMod.No_CritMod);
		}

		private void Diaporama1_DiaporamaSqlSauve(object sender, EventArgsSequencePhoto e)
		{
			// Mini photos are switched to the current reference before the save. The callback
			// redraws rows only when no error is reported.
			MiniPhoto.ChangePhotos((string)browse1.ChampDeReference);
			Diaporama1.SauvegardePhoto(e, (string)browse1.ChampDeReference,
			                           delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
			                           {
				                           if (Error == null)
				                           {
					                           var Browse = browse1;

					                           if (Diaporama1.PhotoModele)
					                           {
						                           var curmod = Convert.ToInt64(Browse.GetCustomData(Browse.SelectedItem, 1));
						                           for (var i = 0; i < Browse.Items.Count; i++)
							                           if (Convert.ToInt64(Browse.GetCustomData(i, 1)) == curmod)
								                           Browse.ForceRefrechLigne(Browse.Items[i], null, "");
					                           }
				                           }
			                           });
		}

		private void FSMere_Load(object sender, EventArgs e)
		{
			// Subscribed on load and unsubscribed in FSMere_FormClosed.
			MiniPhoto.EvSqlSauve += MiniPhoto_EvSqlSauve;
		}

		/// <summary>
		/// Selectionne le modele du critmod(access) pour la position du curseur.
		/// </summary>
		/// <param name="No_Critmod">NoCritmod(access) sur lequel on souhaite positionner le curseur.</param>
		public void SelectModele(string No_Critmod)
		{
			// Finds every critmod sharing the given critmod's model. Quotes are doubled and null
			// becomes "". For example, if A1 and A2 belong to the same model, SelectModele("A1")
			// includes both.
			var modele = new List<string>();
			SGBDM.Action(FindForm(), c => { modele = c.SqlQueryListString(string.Format("SELECT no_critmod FROM critmod WHERE no_modele IN (SELECT c.no_modele FROM critmod AS c WHERE c.no_critmod = '{0}')", (No_Critmod ?? "").Replace("'", "''"))); },
			             t =>
			             {
				             // The second delegate reads the list filled by the first. If the
				             // query returns nothing, the filter excludes every model.
				             browse1.CurrentFilter.ResetFilter();
				             browse1.CurrentFilter.ExcludeAll("Modele");
				             foreach (var s in modele)
				             {
					             browse1.CurrentFilter.Include("Modele", s);
				             }

				             browse1.UpdateForFilter();
				             browse1.ActiveFocus = true;
				             browse1.GeneListe(No_Critmod);
			             });
		}

		/// <summary>Retourne le no critmod du modèle présélectionné.</summary>
		/// <returns>Retourne le no critmod du modèle présélectionné</returns>
		public string GetSelectedModele()
		{
			// Gives the critmod in slot 4; Convert.ToString turns a missing value into "".
			return Convert.ToString(browse1.GetCustomData(4));
		}

		/// <summary>Lance la fermeture de la fenêtre.</summary>
		private void vfermer_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>Souhaite démarrer ou non la photo du modele lors de l'ouverture de fiche stock.</summary>
		private void vCheckBox1_CheckedChanged(object sender, EventArgs e)
		{
			if (vCheckPhoto.Checked)
			{
				// Panel1 holds the slideshow, so unchecking hides it entirely.
				vSplitContainerGchDroit.Panel1Collapsed = false;
			}
			else
			{
				vSplitContainerGchDroit.Panel1Collapsed = true;
			}
		}

		/// <summary>Chargement depuis le xml.</summary>
		private void FSMere_ApresLectureXml(object sender, EventArgs e)
		{
			// Photo defaults to shown. Managers are forced onto their own store with the box
			// locked; setting Checked also rewrites the where clause through its CheckedChanged
			// handler.
			vCheckPhoto.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(NomDeSauveGarde, "Photo Modele", true);

			if (SGBDM.Replicateur.CurrentUser.ProfilToken == TokenKind.Manager)
			{
				vCheckMagasin.Checked = true;
				vCheckMagasin.Enabled = false;
			}
			else
			{
				vCheckMagasin.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(NomDeSauveGarde, "CheckMagasin", false);
			}
		}

		/// <summary>Sauvegarde dans le xml.</summary>
		private void FSMere_AvantSauvegardXml(object sender, EventArgs e)
		{
			Parametre.CurrentUser.ConfortParams.SetParam(NomDeSauveGarde, "Photo Modele", vCheckPhoto.Checked);

			//Si on est pas magasiner.
			if (SGBDM.Replicateur.CurrentUser.ProfilToken != TokenKind.Manager)
			{
				Parametre.CurrentUser.ConfortParams.SetParam(NomDeSauveGarde, "CheckMagasin", vCheckMagasin.Checked);
			}
        }

		/// <summary>Renvoie le type de modele selectionné</summary>
		public TypeModeles TypeModeleSelect()
		{
			// Slot 2 holds the flag; its low four bits give the type. With no valid selection the
			// answer is TypeModeles.modele.
			return browse1.SelectValide()
				       ? (TypeModeles) (Convert.ToInt32(browse1.GetCustomData(browse1.Selected, 2)) & 0xF)
				       : TypeModeles.modele;
		}

		/// <summary>Action à la fermeture de la fiche.</summary>
		private void FSMere_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Undoes the registration and the subscriptions made when the form was built and
			// loaded.
			Fiches.Remove(this);
		    MiniPhoto.EvSqlSauve -= MiniPhoto_EvSqlSauve;
			Diaporama1.DiaporamaBinded -= Diaporama1_DiaporamaBinded;
		}

		/// <summary>Action sur le changement sur le checkBox Magasin.</summary>
		private void vCheckMagasin_CheckedChanged(object sender, EventArgs e)
		{
			if (vCheckMagasin.Checked)
			{
				// Keeps the negative-stock clause and adds the current user's store number.
				browse1.SqlAddWhere = $"a.stock < 0 and a.no_magasin = {Parametre.CurrentUser.Params.No_Magasin}";
			}
			else
			{
				browse1.SqlAddWhere = $"a.stock < 0";

			}

			if (lecture)
			{
				browse1.GeneListe();
			}

		}

		#region Code généré par le Concepteur Windows Form

		private IContainer components;
		private Browse.Browse browse1;
		private BrowseColumnHeader bModele;
		private BrowseColumnHeader bRfs;
		private BrowseColumnHeader bMarque;
		private BrowseColumnHeader bModLib;
		private BrowseColumnHeader bCritLib;
		private BrowseColumnHeader bCollect;
		private BrowseColumnHeader bSaison;
		private BrowseColumnHeader bDateLiv;
		private BrowseColumnHeader bCategorie1;
		private BrowseColumnHeader bCategorie2;
		private BrowseColumnHeader bCategorie3;
		private BrowseColumnHeader bCategorie4;
		/// <summary>
		/// Shows the photos of the selected row; its binding and save events are handled above.
		/// </summary>
		private DiaporamaModele Diaporama1;
		private VButtonTemplate vfermer;
		private VSplitContainer vSplitContainerHautBas;
		private VSplitContainer vSplitContainerGchDroit;
		private VButtonTemplate vButtonSelect;
		private ControlCode vTextBoxCB;
		private FileSchema fcode;
		private VCheckBox vCheckPhoto;
		private ImageList imageList1;
		private BStyle bSNormal;
		private BStyle bSlot;
		private BStyle bSService;
		private BStyle bSRouge;
		private BStyle bSVert;
		private BStyle bSJaune;
		private BStyle bSBleu;
		private BStyle bSVide;
		private BrowseColumnHeader bTagStock;
		private BrowseColumnHeader bTagCde;
		private BrowseColumnHeader bTagSTM;
		private BrowseColumnHeader bDatedebliv;
		private BrowseColumnHeader bMetrique;
		private BrowseColumnHeader bEnAchat;
		private BrowseColumnHeader bEnVente;
		/// <summary>
		/// Second view over browse1, reading the critmod from custom-data slot 4.
		/// </summary>
		private TabFicheStock tabFicheStock1;
		private VCheckBox vCheckMagasin;
		private BrowseColumnHeader bTaille;
		private BrowseColumnHeader bMagasin;
		private BrowseColumnHeader bCodeRef;

		/// <summary>Nettoyage des ressources utilisées.</summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer components container before the base form's own disposal.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The column order set here puts the stock, order and alert tags first and the model
		/// column fourth. IconTypeModele and the selection title use data[0] to data[3] for these
		/// columns, so reordering them would misplace the icons.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FicheNegatif));
			this.browse1 = new Browse.Browse();
			this.bTagStock = new BrowseColumnHeader();
			this.bTagCde = new BrowseColumnHeader();
			this.bTagSTM = new BrowseColumnHeader();
			this.bModele = new BrowseColumnHeader();
			this.bRfs = new BrowseColumnHeader();
			this.bCategorie1 = new BrowseColumnHeader();
			this.bCategorie2 = new BrowseColumnHeader();
			this.bCategorie3 = new BrowseColumnHeader();
			this.bCategorie4 = new BrowseColumnHeader();
			this.bMarque = new BrowseColumnHeader();
			this.bModLib = new BrowseColumnHeader();
			this.bCritLib = new BrowseColumnHeader();
			this.bCollect = new BrowseColumnHeader();
			this.bSaison = new BrowseColumnHeader();
			this.bDatedebliv = new BrowseColumnHeader();
			this.bDateLiv = new BrowseColumnHeader();
			this.bMetrique = new BrowseColumnHeader();
			this.bEnAchat = new BrowseColumnHeader();
			this.bEnVente = new BrowseColumnHeader();
			this.bTaille = new BrowseColumnHeader();
			this.bMagasin = new BrowseColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.bSNormal = new BStyle();
			this.bSlot = new BStyle();
			this.bSService = new BStyle();
			this.bSRouge = new BStyle();
			this.bSVert = new BStyle();
			this.bSJaune = new BStyle();
			this.bSBleu = new BStyle();
			this.bSVide = new BStyle();
			this.Diaporama1 = new DiaporamaModele();
			this.vSplitContainerHautBas = new VSplitContainer();
			this.vSplitContainerGchDroit = new VSplitContainer();
			this.vCheckMagasin = new VCheckBox();
			this.vTextBoxCB = new ControlCode();
			this.fcode = new FileSchema(this.components);
			this.tabFicheStock1 = new TabFicheStock();
			this.vfermer = new VButtonTemplate();
			this.vButtonSelect = new VButtonTemplate();
			this.vCheckPhoto = new VCheckBox();
			this.bCodeRef = new BrowseColumnHeader();
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainerHautBas)).BeginInit();
			this.vSplitContainerHautBas.Panel1.SuspendLayout();
			this.vSplitContainerHautBas.Panel2.SuspendLayout();
			this.vSplitContainerHautBas.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainerGchDroit)).BeginInit();
			this.vSplitContainerGchDroit.Panel1.SuspendLayout();
			this.vSplitContainerGchDroit.Panel2.SuspendLayout();
			this.vSplitContainerGchDroit.SuspendLayout();
			this.SuspendLayout();
			// 
			// browse1
			// 
			this.browse1.ActiveLecture = false;
			this.browse1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
			this.browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.browse1.BClone = null;
			this.browse1.BCreer = null;
			this.browse1.BLien = null;
			this.browse1.BModifier = null;
			this.browse1.BSelect = null;
			this.browse1.BSupprimer = null;
			this.browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.browse1.ColorFondTotal = System.Drawing.Color.Wheat;
			this.browse1.ColorGrille = System.Drawing.Color.LightGray;
			this.browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
			this.browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.browse1.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
			this.browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.browse1.Columns.AddRange(new BColumnHeader[]
			{
				this.bTagStock,
				this.bTagCde,
				this.bTagSTM,
				this.bModele,
				this.bRfs,
				this.bCategorie1,
				this.bCategorie2,
				this.bCategorie3,
				this.bCategorie4,
				this.bMarque,
				this.bModLib,
				this.bCritLib,
				this.bCollect,
				this.bSaison,
				this.bDatedebliv,
				this.bDateLiv,
				this.bMetrique,
				this.bEnAchat,
				this.bEnVente,
				this.bTaille,
				this.bMagasin,
				this.bCodeRef
			});
			this.browse1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.browse1.GuidBrowse = "{004A0C6C-1B41-47A3-BDBC-F55425FCFCA7}";
			this.browse1.Join_collapse_limit = 1;
			this.browse1.LinkedTabForms = null;
			this.browse1.Location = new System.Drawing.Point(0, 0);
			this.browse1.Metro = false;
			this.browse1.MultiSelect = true;
			this.browse1.Name = "browse1";
			this.browse1.Rights = CSTRights.FICHESTOCK;
			this.browse1.SelectNiveauTree = 0;
			this.browse1.Size = new System.Drawing.Size(864, 330);
			this.browse1.SmallImageList = this.imageList1;
			this.browse1.SqlAddColSelect = "c.no_sequencephoto, c.no_modele, m.flag, COALESCE(l.qte, 0) AS qtelot, c.no_critmod";
			this.browse1.SqlAddTable = resources.GetString("browse1.SqlAddTable");
			this.browse1.SqlChampDeReference = "a.no_article";
			this.browse1.SQLLien = "art.no_critmod";
			this.browse1.SqlLimite = 10;
			this.browse1.StyleCase.AddRange(new BStyle[]
			{
				this.bSNormal,
				this.bSlot,
				this.bSService,
				this.bSRouge,
				this.bSVert,
				this.bSJaune,
				this.bSBleu,
				this.bSVide
			});
			this.browse1.SupportLocalization = false;
			this.browse1.TabIndex = 0;
			this.browse1.TailleHeader = 20;
			this.browse1.Tailleligne = 18;
			this.browse1.TailleSupHeader = 20;
			this.browse1.Text = "browse1";
			this.vToolTip.SetToolTip(this.browse1, "");
			this.browse1.TreeColumn = null;
			this.browse1.TypeFormSaisie = "";
			this.browse1.SelectedIndexChanged += new BListView.PSelectedIndexChanged(this.browse1_SelectedIndexChanged);
			// 
			// bTagStock
			// 
			this.bTagStock.AutoGt = true;
			this.bTagStock.ChampSQL = "c.t_n_artenstock AS artstock, ''";
			this.bTagStock.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTagStock.ColForeColor = System.Drawing.Color.Black;
			this.bTagStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTagStock.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bTagStock.FormatChamp = ColumnCasing.Icone;
			this.bTagStock.IconPackImg = null;
			this.bTagStock.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bTagStock.InfoToolTip = "Marque les modèles en stock";
			this.bTagStock.ListView = this.browse1;
			this.bTagStock.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bTagStock.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTagStock.Text = "Stock";
			this.bTagStock.Width = 20;
			// 
			// bTagCde
			// 
			this.bTagCde.AutoGt = true;
			this.bTagCde.ChampSQL = "(case when c.t_n_artencde <> 0 then 1 ELSE 0 END) AS artcde, ''";
			this.bTagCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTagCde.ColForeColor = System.Drawing.Color.Black;
			this.bTagCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTagCde.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bTagCde.FormatChamp = ColumnCasing.Icone;
			this.bTagCde.IconPackImg = null;
			this.bTagCde.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bTagCde.InfoToolTip = "Marque les modèles en commande";
			this.bTagCde.ListView = this.browse1;
			this.bTagCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bTagCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTagCde.Text = "Commande";
			this.bTagCde.Width = 20;
			// 
			// bTagSTM
			// 
			this.bTagSTM.AutoGt = true;
			this.bTagSTM.ChampSQL = "((case when c.t_n_artenalerte <> 0 then 1 ELSE 0 END) << 1) + (case when c.t_n_artavecstockmin <> 0 then 1 ELSE 0 END) AS artalert, ''";
			this.bTagSTM.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTagSTM.ColForeColor = System.Drawing.Color.Black;
			this.bTagSTM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTagSTM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bTagSTM.FormatChamp = ColumnCasing.Icone;
			this.bTagSTM.IconPackImg = null;
			this.bTagSTM.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bTagSTM.InfoToolTip = "Marque les modèles a réasortir sur \"Stock Idéaux\"";
			this.bTagSTM.ListView = this.browse1;
			this.bTagSTM.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bTagSTM.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTagSTM.Text = "Idéaux (Stock)";
			this.bTagSTM.Width = 20;
			// 
			// bModele
			// 
			this.bModele.AutoGt = true;
			this.bModele.ChampSQL = "code_modele";
			this.bModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bModele.ColForeColor = System.Drawing.Color.Black;
			this.bModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bModele.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bModele.IconPackImg = null;
			this.bModele.ImageIndex = 0;
			this.bModele.ListView = this.browse1;
			this.bModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bModele.Text = "Modèles";
			this.bModele.Width = 90;
			// 
			// bRfs
			// 
			this.bRfs.AutoGt = true;
			this.bRfs.ChampSQL = "code_rfs";
			this.bRfs.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bRfs.ColForeColor = System.Drawing.Color.Black;
			this.bRfs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bRfs.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bRfs.IconPackImg = null;
			this.bRfs.ListView = this.browse1;
			this.bRfs.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bRfs.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bRfs.Text = "Sous-Familles";
			this.bRfs.Width = 90;
			// 
			// bCategorie1
			// 
			this.bCategorie1.AutoGt = true;
			this.bCategorie1.ChampSQL = "categorie1";
			this.bCategorie1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie1.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie1.IconPackImg = null;
			this.bCategorie1.ListView = this.browse1;
			this.bCategorie1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie1.Text = "Catégorie 1";
			this.bCategorie1.Width = 90;
			// 
			// bCategorie2
			// 
			this.bCategorie2.AutoGt = true;
			this.bCategorie2.ChampSQL = "categorie2";
			this.bCategorie2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie2.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie2.IconPackImg = null;
			this.bCategorie2.ListView = this.browse1;
			this.bCategorie2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie2.Text = "Catégorie 2";
			this.bCategorie2.Width = 90;
			// 
			// bCategorie3
			// 
			this.bCategorie3.AutoGt = true;
			this.bCategorie3.ChampSQL = "categorie3";
			this.bCategorie3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie3.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie3.IconPackImg = null;
			this.bCategorie3.ListView = this.browse1;
			this.bCategorie3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie3.Text = "Catégorie 3";
			this.bCategorie3.Width = 90;
			// 
			// bCategorie4
			// 
			this.bCategorie4.AutoGt = true;
			this.bCategorie4.ChampSQL = "categorie4";
			this.bCategorie4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie4.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie4.IconPackImg = null;
			this.bCategorie4.ListView = this.browse1;
			this.bCategorie4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCategorie4.Text = "Catégorie 4";
			this.bCategorie4.Width = 90;
			// 
			// bMarque
			// 
			this.bMarque.AutoGt = true;
			this.bMarque.ChampSQL = "marque_nom";
			this.bMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bMarque.ColForeColor = System.Drawing.Color.Black;
			this.bMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bMarque.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bMarque.IconPackImg = null;
			this.bMarque.ImageIndex = 0;
			this.bMarque.ListView = this.browse1;
			this.bMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bMarque.Text = "Marque";
			this.bMarque.Width = 90;
			// 
			// bModLib
			// 
			this.bModLib.AutoGt = true;
			this.bModLib.ChampSQL = "mod_libelle";
			this.bModLib.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bModLib.ColForeColor = System.Drawing.Color.Black;
			this.bModLib.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bModLib.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bModLib.IconPackImg = null;
			this.bModLib.ListView = this.browse1;
			this.bModLib.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bModLib.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bModLib.Text = "Libellés modèles";
			this.bModLib.Width = 100;
			// 
			// bCritLib
			// 
			this.bCritLib.AutoGt = true;
			this.bCritLib.ChampSQL = "crit_libelle";
			this.bCritLib.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bCritLib.ColForeColor = System.Drawing.Color.Black;
			this.bCritLib.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCritLib.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCritLib.IconPackImg = null;
			this.bCritLib.ListView = this.browse1;
			this.bCritLib.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCritLib.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCritLib.Text = "Libellés critères";
			this.bCritLib.Width = 100;
			// 
			// bCollect
			// 
			this.bCollect.AutoGt = true;
			this.bCollect.ChampSQL = "col_libelle";
			this.bCollect.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bCollect.ColForeColor = System.Drawing.Color.Black;
			this.bCollect.ColonneEdit = true;
			this.bCollect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCollect.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCollect.IconPackImg = null;
			this.bCollect.ListView = this.browse1;
			this.bCollect.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCollect.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCollect.Text = "Collection";
			this.bCollect.Width = 80;
			// 
			// bSaison
			// 
			this.bSaison.AutoGt = true;
			this.bSaison.ChampSQL = "saison";
			this.bSaison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bSaison.ColForeColor = System.Drawing.Color.Black;
			this.bSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSaison.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSaison.IconPackImg = null;
			this.bSaison.ListView = this.browse1;
			this.bSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bSaison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSaison.Text = "Saison";
			this.bSaison.Width = 50;
			// 
			// bDatedebliv
			// 
			this.bDatedebliv.AutoGt = true;
			this.bDatedebliv.ChampSQL = "c.premiere_date_liv";
			this.bDatedebliv.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bDatedebliv.ColForeColor = System.Drawing.Color.Black;
			this.bDatedebliv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bDatedebliv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bDatedebliv.FormatChamp = ColumnCasing.Date;
			this.bDatedebliv.IconPackImg = null;
			this.bDatedebliv.InfoToolTip = "Première date de réception dans la base du critère";
			this.bDatedebliv.ListView = this.browse1;
			this.bDatedebliv.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bDatedebliv.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bDatedebliv.Text = "Pre Date Liv";
			this.bDatedebliv.Width = 60;
			// 
			// bDateLiv
			// 
			this.bDateLiv.AutoGt = true;
			this.bDateLiv.ChampSQL = "c.Derniere_Date_Liv";
			this.bDateLiv.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bDateLiv.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bDateLiv.ColForeColor = System.Drawing.Color.Black;
			this.bDateLiv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bDateLiv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bDateLiv.FormatChamp = ColumnCasing.Date;
			this.bDateLiv.IconPackImg = null;
			this.bDateLiv.InfoToolTip = "Dernière date de réception dans la base du critère";
			this.bDateLiv.ListView = this.browse1;
			this.bDateLiv.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bDateLiv.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bDateLiv.Text = "Der Date Liv";
			this.bDateLiv.Width = 90;
			// 
			// bMetrique
			// 
			this.bMetrique.AutoGt = true;
			this.bMetrique.ChampSQL = "m.unite";
			this.bMetrique.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bMetrique.ColForeColor = System.Drawing.Color.Black;
			this.bMetrique.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bMetrique.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bMetrique.IconPackImg = null;
			this.bMetrique.InfoToolTip = "Type de vente métrique";
			this.bMetrique.ListView = this.browse1;
			this.bMetrique.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bMetrique.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bMetrique.Text = "Métrique";
			this.bMetrique.Width = 60;
			// 
			// bEnAchat
			// 
			this.bEnAchat.AutoGt = true;
			this.bEnAchat.ChampSQL = "AfficheQteMetrique(m.unite, 1 ,m.tailleenachat )";
			this.bEnAchat.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bEnAchat.ColForeColor = System.Drawing.Color.Black;
			this.bEnAchat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bEnAchat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bEnAchat.FormatChamp = ColumnCasing.Texte;
			this.bEnAchat.IconPackImg = null;
			this.bEnAchat.InfoToolTip = "Unité d'achat du produit";
			this.bEnAchat.ListView = this.browse1;
			this.bEnAchat.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bEnAchat.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bEnAchat.Text = "Unité d'achat ";
			this.bEnAchat.Width = 60;
			// 
			// bEnVente
			// 
			this.bEnVente.AutoGt = true;
			this.bEnVente.ChampSQL = "AfficheQteMetrique(m.unite, 1, m.tailleenvente)";
			this.bEnVente.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bEnVente.ColForeColor = System.Drawing.Color.Black;
			this.bEnVente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bEnVente.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bEnVente.FormatChamp = ColumnCasing.Texte;
			this.bEnVente.IconPackImg = null;
			this.bEnVente.InfoToolTip = "Unité de vente du produit";
			this.bEnVente.ListView = this.browse1;
			this.bEnVente.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bEnVente.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bEnVente.Text = "Unité de vente";
			this.bEnVente.Width = 60;
			// 
			// bTaille
			// 
			this.bTaille.AutoGt = true;
			this.bTaille.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTaille.ColForeColor = System.Drawing.Color.Black;
			this.bTaille.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTaille.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bTaille.IconPackImg = null;
			this.bTaille.ListView = this.browse1;
			this.bTaille.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bTaille.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bTaille.Text = "Taille";
			this.bTaille.Width = 90;
			// 
			// bMagasin
			// 
			this.bMagasin.AutoGt = true;
			this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bMagasin.ColForeColor = System.Drawing.Color.Black;
			this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bMagasin.IconPackImg = null;
			this.bMagasin.ListView = this.browse1;
			this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bMagasin.Text = "Magasin";
			this.bMagasin.Width = 90;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// bSNormal
			// 
			this.bSNormal.BackColor = System.Drawing.Color.White;
			this.bSNormal.CadreColor = System.Drawing.Color.Black;
			this.bSNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSNormal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSNormal.IconPackImg = null;
			this.bSNormal.IconSize = 32;
			this.bSNormal.ImageIndex = 0;
			this.bSNormal.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bSNormal.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSNormal.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bSlot
			// 
			this.bSlot.BackColor = System.Drawing.Color.White;
			this.bSlot.CadreColor = System.Drawing.Color.Black;
			this.bSlot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSlot.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSlot.IconPackImg = null;
			this.bSlot.IconSize = 32;
			this.bSlot.ImageIndex = 1;
			this.bSlot.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bSlot.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSlot.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bSService
			// 
			this.bSService.BackColor = System.Drawing.Color.White;
			this.bSService.CadreColor = System.Drawing.Color.Black;
			this.bSService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSService.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSService.IconPackImg = null;
			this.bSService.IconSize = 32;
			this.bSService.ImageIndex = 2;
			this.bSService.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bSService.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSService.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bSRouge
			// 
			this.bSRouge.BackColor = System.Drawing.Color.White;
			this.bSRouge.CadreColor = System.Drawing.Color.Black;
			this.bSRouge.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSRouge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSRouge.IconPackImg = null;
			this.bSRouge.IconSize = 32;
			this.bSRouge.ImageIndex = 3;
			this.bSRouge.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bSRouge.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSRouge.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bSVert
			// 
			this.bSVert.BackColor = System.Drawing.Color.White;
			this.bSVert.CadreColor = System.Drawing.Color.Black;
			this.bSVert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSVert.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSVert.IconPackImg = null;
			this.bSVert.IconSize = 32;
			this.bSVert.ImageIndex = 4;
			this.bSVert.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bSVert.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSVert.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bSJaune
			// 
			this.bSJaune.BackColor = System.Drawing.Color.White;
			this.bSJaune.CadreColor = System.Drawing.Color.Black;
			this.bSJaune.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSJaune.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSJaune.IconPackImg = null;
			this.bSJaune.IconSize = 32;
			this.bSJaune.ImageIndex = 5;
			this.bSJaune.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bSJaune.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSJaune.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bSBleu
			// 
			this.bSBleu.BackColor = System.Drawing.Color.White;
			this.bSBleu.CadreColor = System.Drawing.Color.Black;
			this.bSBleu.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSBleu.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSBleu.IconPackImg = null;
			this.bSBleu.IconSize = 32;
			this.bSBleu.ImageIndex = 6;
			this.bSBleu.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bSBleu.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSBleu.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bSVide
			// 
			this.bSVide.BackColor = System.Drawing.Color.White;
			this.bSVide.CadreColor = System.Drawing.Color.Black;
			this.bSVide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSVide.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSVide.IconPackImg = null;
			this.bSVide.IconSize = 32;
			this.bSVide.ImageIndex = 7;
			this.bSVide.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bSVide.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bSVide.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// Diaporama1
			// 
			this.Diaporama1.AllowDrop = true;
			this.Diaporama1.BackColor = System.Drawing.SystemColors.Window;
			this.Diaporama1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Diaporama1.Location = new System.Drawing.Point(0, 0);
			this.Diaporama1.Modifiable = DiaporamaModifiableState.Non;
			this.Diaporama1.Name = "Diaporama1";
			this.Diaporama1.PhotosSizeMax = 0;
			this.Diaporama1.RepPriorities = RepPriorities.Normal;
			this.Diaporama1.Size = new System.Drawing.Size(359, 359);
			this.Diaporama1.SlideTime = 0;
			this.Diaporama1.TabIndex = 0;
			this.Diaporama1.TabStop = false;
			this.Diaporama1.TitleDiaporamaByDefault = "Diaporama";
			this.vToolTip.SetToolTip(this.Diaporama1, "");
			this.Diaporama1.DiaporamaBinded += new StdDiaporamaEvent(this.Diaporama1_DiaporamaBinded);
			this.Diaporama1.DiaporamaSqlSauve += new EventHandler<EventArgsSequencePhoto>(this.Diaporama1_DiaporamaSqlSauve);
			// 
			// vSplitContainerHautBas
			// 
			this.vSplitContainerHautBas.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.vSplitContainerHautBas.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainerHautBas.Location = new System.Drawing.Point(12, 12);
			this.vSplitContainerHautBas.Name = "vSplitContainerHautBas";
			this.vSplitContainerHautBas.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.vSplitContainerHautBas.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainerHautBas.Panel1.Controls.Add(this.vSplitContainerGchDroit);
			this.vToolTip.SetToolTip(this.vSplitContainerHautBas.Panel1, "");
			this.vSplitContainerHautBas.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainerHautBas.Panel2.Controls.Add(this.tabFicheStock1);
			this.vToolTip.SetToolTip(this.vSplitContainerHautBas.Panel2, "");
			this.vSplitContainerHautBas.Size = new System.Drawing.Size(1227, 663);
			this.vSplitContainerHautBas.SplitterDistance = 359;
			this.vSplitContainerHautBas.TabIndex = 0;
			this.vSplitContainerHautBas.TabStop = false;
			this.vToolTip.SetToolTip(this.vSplitContainerHautBas, "");
			// 
			// vSplitContainerGchDroit
			// 
			this.vSplitContainerGchDroit.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainerGchDroit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vSplitContainerGchDroit.Location = new System.Drawing.Point(0, 0);
			this.vSplitContainerGchDroit.Name = "vSplitContainerGchDroit";
			this.vSplitContainerGchDroit.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainerGchDroit.Panel1.Controls.Add(this.Diaporama1);
			this.vToolTip.SetToolTip(this.vSplitContainerGchDroit.Panel1, "");
			this.vSplitContainerGchDroit.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainerGchDroit.Panel2.Controls.Add(this.vCheckMagasin);
			this.vSplitContainerGchDroit.Panel2.Controls.Add(this.browse1);
			this.vSplitContainerGchDroit.Panel2.Controls.Add(this.vTextBoxCB);
			this.vToolTip.SetToolTip(this.vSplitContainerGchDroit.Panel2, "");
			this.vSplitContainerGchDroit.Size = new System.Drawing.Size(1227, 359);
			this.vSplitContainerGchDroit.SplitterDistance = 359;
			this.vSplitContainerGchDroit.TabIndex = 0;
			this.vSplitContainerGchDroit.TabStop = false;
			this.vToolTip.SetToolTip(this.vSplitContainerGchDroit, "");
			// 
			// vCheckMagasin
			// 
			this.vCheckMagasin.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.vCheckMagasin.AutoSize = true;
			this.vCheckMagasin.ImageFromIconPack = null;
			this.vCheckMagasin.Location = new System.Drawing.Point(185, 341);
			this.vCheckMagasin.Name = "vCheckMagasin";
			this.vCheckMagasin.Size = new System.Drawing.Size(89, 17);
			this.vCheckMagasin.TabIndex = 3;
			this.vCheckMagasin.Text = "Mon magasin";
			this.vToolTip.SetToolTip(this.vCheckMagasin, "");
			this.vCheckMagasin.UseVisualStyleBackColor = false;
			this.vCheckMagasin.CheckedChanged += new EventHandler(this.vCheckMagasin_CheckedChanged);
			// 
			// vTextBoxCB
			// 
			this.vTextBoxCB.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.vTextBoxCB.Champs = "code";
			this.vTextBoxCB.FileSchema = this.fcode;
			this.vTextBoxCB.ForceColor = false;
			this.vTextBoxCB.KeepDisplay = false;
			this.vTextBoxCB.Location = new System.Drawing.Point(0, 339);
			this.vTextBoxCB.Name = "vTextBoxCB";
			this.vTextBoxCB.Size = new System.Drawing.Size(178, 20);
			this.vTextBoxCB.SupportTransparency = false;
			this.vTextBoxCB.TabIndex = 2;
			this.vTextBoxCB.TextInterieur = "Rechercher par codes...";
			this.vToolTip.SetToolTip(this.vTextBoxCB, "");
			this.vTextBoxCB.TypeRecherche = TypeRecherche.Article;
			this.vTextBoxCB.EvRechercheTerminee += new EventHandler<EventArgsSelect>(this.vTextBoxCB_EvRechercheTerminer);
			// 
			// fcode
			// 
			this.fcode.Table = "code";
			// 
			// tabFicheStock1
			// 
			this.tabFicheStock1.BackColor = System.Drawing.SystemColors.Control;
			this.tabFicheStock1.BrowseCritmod = this.browse1;
			this.tabFicheStock1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabFicheStock1.Location = new System.Drawing.Point(0, 0);
			this.tabFicheStock1.Name = "tabFicheStock1";
			this.tabFicheStock1.PosCustomNoCritmods = 4;
			this.tabFicheStock1.Size = new System.Drawing.Size(1227, 300);
			this.tabFicheStock1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.tabFicheStock1, "");
			this.tabFicheStock1.UFichePhoto = null;
			// 
			// vfermer
			// 
			this.vfermer.ButtonTemplate = VButtonTemplateType.Fermer;
			this.vfermer.Location = new System.Drawing.Point(1164, 681);
			this.vfermer.Name = "vfermer";
			this.vfermer.TabIndex = 4;
			this.vToolTip.SetToolTip(this.vfermer, "Ferme la fenêtre");
			this.vfermer.Click += new EventHandler(this.vfermer_Click);
			// 
			// vButtonSelect
			// 
			this.vButtonSelect.ButtonTemplate = VButtonTemplateType.Selectionner;
			this.vButtonSelect.Location = new System.Drawing.Point(1067, 681);
			this.vButtonSelect.Name = "vButtonSelect";
			this.vButtonSelect.TabIndex = 3;
			this.vToolTip.SetToolTip(this.vButtonSelect, "Sélectionne l'élément");
			this.vButtonSelect.UseVisualStyleBackColor = true;
			this.vButtonSelect.Visible = false;
			this.vButtonSelect.Click += new EventHandler(this.vButtonSelect_Click);
			// 
			// vCheckPhoto
			// 
			this.vCheckPhoto.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.vCheckPhoto.AutoSize = true;
			this.vCheckPhoto.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckPhoto.Checked = true;
			this.vCheckPhoto.CheckState = System.Windows.Forms.CheckState.Checked;
			this.vCheckPhoto.ImageFromIconPack = null;
			this.vCheckPhoto.Location = new System.Drawing.Point(12, 685);
			this.vCheckPhoto.Name = "vCheckPhoto";
			this.vCheckPhoto.Size = new System.Drawing.Size(106, 17);
			this.vCheckPhoto.TabIndex = 5;
			this.vCheckPhoto.Text = "&Photo du modèle";
			this.vToolTip.SetToolTip(this.vCheckPhoto, "");
			this.vCheckPhoto.UseVisualStyleBackColor = true;
			this.vCheckPhoto.CheckedChanged += new EventHandler(this.vCheckBox1_CheckedChanged);
			// 
			// bCodeRef
			// 
			this.bCodeRef.AutoGt = true;
			this.bCodeRef.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCodeRef.ColForeColor = System.Drawing.Color.Black;
			this.bCodeRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bCodeRef.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCodeRef.IconPackImg = null;
			this.bCodeRef.ListView = this.browse1;
			this.bCodeRef.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCodeRef.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			// 
			// FicheNegatif
			// 
			this.AcceptButton = this.vButtonSelect;
			this.CancelButton = this.vfermer;
			this.ClientSize = new System.Drawing.Size(1251, 716);
			this.Controls.Add(this.vCheckPhoto);
			this.Controls.Add(this.vButtonSelect);
			this.Controls.Add(this.vfermer);
			this.Controls.Add(this.vSplitContainerHautBas);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.MinimumSize = new System.Drawing.Size(800, 300);
			this.Name = "FicheNegatif";
			this.Text = "Fiche Stock des erreurs de stock";
			this.vToolTip.SetToolTip(this, "");
			this.ApresLectureXml += new EventHandler(this.FSMere_ApresLectureXml);
			this.AvantSauvegardXml += new EventHandler(this.FSMere_AvantSauvegardXml);
			this.FormClosed += new FormClosedEventHandler(this.FSMere_FormClosed);
			this.Load += new EventHandler(this.FSMere_Load);
			this.Shown += new EventHandler(this.FSMere_Shown);
			this.vSplitContainerHautBas.Panel1.ResumeLayout(false);
			this.vSplitContainerHautBas.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainerHautBas)).EndInit();
			this.vSplitContainerHautBas.ResumeLayout(false);
			this.vSplitContainerGchDroit.Panel1.ResumeLayout(false);
			this.vSplitContainerGchDroit.Panel2.ResumeLayout(false);
			this.vSplitContainerGchDroit.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainerGchDroit)).EndInit();
			this.vSplitContainerGchDroit.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Icone Components

		/// <summary>
		/// Enum wrapper passed to bMetrique.procStyle to display the SystemeMetrique value.
		/// </summary>
		private class PSystemeMetrique : CEnum<SystemeMetrique> { }

		#endregion
	}
}
