/*
 * Shows the sales lines for the critmod numbers of the current model as a browse list, with one
 * quantity column per size and a quantity total per line, per size and overall. The host
 * TabFicheStock drives it through ContextControlChanged, which reads the store selector and the
 * model's critmod numbers and builds a WHERE fragment. UpdateData adds the store filter and asks
 * the browse to run its query again only when that fragment has changed. After each query, the
 * list's totals are recomputed. A button opens an invoice entry form for the customer on the
 * selected line, and the list is reloaded when that form hands focus back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using TelleLio.Lieur;
using Browse;
using LienSGBDM;
using Listes;
using LoadResources;
using Parametre;
using RepCommon;
using AvTextBox;
using AvForm.FormFlottante.FormTransfert;
using Metier = norteRo.Metier;
using AvForm.FormFlottante;
using IOLicence;
using TemplateObjet.ParamsControl;
using VegaControl;
using Factures.Facturation;
using AvForm;

namespace FicheStock
{
    /// <summary>
    /// Permet d'afficher l'historique des mouvements de stock des articles d'un modèle
    /// </summary>
	internal class Vente : TabForm
	{

		#region Variables membres

		// Infos du modèle
		public IModele infoModele1;


		/// <summary>
		/// True when the store selector covers all stores, in which case UpdateData adds no store
		/// condition.
		/// </summary>
		private Boolean _AllMag;
		/// <summary>
		/// Last WHERE fragment sent to the browse; UpdateData skips the query when the new fragment
		/// matches it.
		/// </summary>
		private string _cacheRef = "";
		/// <summary>
		/// Critmod condition built in ContextControlChanged; while it is empty, UpdateData never
		/// queries.
		/// </summary>
		private string _baseQuery = "";
		/// <summary>
		/// Selected store number; empty only before the first ContextControlChanged, which uses
		/// that state to subscribe its event handlers just once.
		/// </summary>
		private string _No_Magasin = "";
		private System.ComponentModel.IContainer components;
		private VegaControl.VPanel vPanel2;
		private Browse.Browse browse2;
		private Browse.BrowseColumnHeader bDate;
		private Browse.BrowseColumnHeader bMagasin;
		private Browse.BrowseColumnHeader bCaisse;
		private Browse.BrowseColumnHeader bCodedebit;
		private Browse.BrowseColumnHeader bPv;
		private Browse.BrowseColumnHeader bType;
		private Browse.BrowseColumnHeader bNom;
		private Browse.BrowseColumnHeader bPrenom;
		private System.Windows.Forms.ImageList imageList;
		private BStyle bErr;
		private BStyle bOk;
		private BStyle bAtt;
		private Browse.BrowseColumnHeader bVendeur;
		private VegaControl.Block.VPanelMetro vPanelMetro1;
		private VegaControl.VPanel vPanel1;
		private VegaControl.VRadioButton vButtonVentes;
		private VegaControl.VSeparator vSeparator3;
		private VegaControl.VButton vButtonFacturer;
		private Browse.BrowseColumnHeader bFacture;
		private Browse.BrowseColumnHeader bTotal;

		#endregion

		#region Constructeur

		public Vente()
		{
			InitializeComponent();

			//on initialise le pour ne pas passer les infos pour tout les items.
			this.bType.procStyle = this.FormatDeSoldes;
			this.bType.InfoToolTip = LoadPack.Translate("S = Solde\nP = Promotion\nD = Défectueux");
			AutoFormat.ForceFormat(bMagasin, FormatHeaderType.Magasin, "mag");
			AutoFormat.ForceFormat(bPv, FormatHeaderType.PVPlusTaxe, "mag");
			AutoFormat.ForceFormat(bCodedebit, FormatHeaderType.ReferenceDebit, "l");
			AutoFormat.ForceFormat(bVendeur, FormatHeaderType.Vendeur, "v");
			AutoFormat.ForceFormat(bFacture, FormatHeaderType.NumFacture, "f");

			// Création du lien avec la facturation
            LieurFacture listeFact = new LieurFacture(browse2, this.bFacture.Index, 4, 5, Metier.Mouvement.MetierFacture.TypeFacture.Proforma);

			// Ajout du champ pour le tri sur le débit
			bCodedebit.ChampSQL = "l.n_debit";

			// Création de la fiche Modèle
			infoModele1 = new IModele();
			vPanel1.Visible = false;
			this.vPanel1.Controls.Add(infoModele1);
			vPanel1.Height = infoModele1.Height + 4;
			infoModele1.Dock = DockStyle.Top;

			// These three tables are left out of the browse's shared filter.
			this.browse2.CurrentFilter.FixExcludeTable("membre", "critmod", "modele");


			// Index 4 is the image vButtonVentes_CheckedChanged uses for the checked state, which
			// the designer sets on.
			vButtonVentes.ImageIndex = 4;

			// Suffixes the save name with the type name, so the saved layout for this list is kept
			// apart from other browses.
			browse2.NomDeSauveGarde = "browse2" + this.GetType().ToString();
			bTotal.ColAlign = ContentAlignment.MiddleRight;
			bTotal.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
		}
		#endregion

		#region Methodes Metier

		// Formate le solde sur la promo et la réduction
		public string FormatDeSoldes(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
		{
			// Maps the sale status to a letter and appends "D" when the line is defective. For
			// example, Promo with defectueux true gives "PD". Statuses not listed in the switch
			// give "" or just "D".
			string Result = "";

			switch ((StatutVte)Reader[0])
			{
				case StatutVte.Solde:
					Result = "S";
					break;
				case StatutVte.Promo:
					Result = "P";
					break;
				case StatutVte.Regularisation:
					Result = "R";
					break;
			}

			if ((bool)Reader[1])
			{
				Result += "D";
			}
			return Result;
		}

		/// <summary>
		/// Lorsque l'on change le magasin
		/// </summary>
		/// <param name="sender">Paramètre standard</param>
		/// <param name="e">Paramètre standard</param>
		void CurrentMagasin_DataChanged(object sender, EventArgs e)
		{
			// The sender is the store selector. When it is unchecked, its current Choix becomes
			// the store filter. The list is refreshed only while this tab is visible.
			_AllMag = (sender as AvMagasin).Checked;
			if (!_AllMag)
				_No_Magasin = (sender as AvMagasin).Choix;
			if (Visible)
				UpdateData();
		}

		/// <summary>
		/// Redéfinition de la méthode flagée pour le changement de l'activation du TabForm.
		/// GroupManager envoit les évènements pour tous les composants quel que soit l'état de visibilité.
		/// On utilise cette redéfinition pour avoir des évènements uniquement lorsque l'on est actif.
		/// </summary>
		/// <param name="ContextControl">Le composant parent</param>
		/// <param name="IsVisible">Visibilité</param>
		public override void ContextControlChanged(Control ContextControl, bool IsVisible)
		{
			// Contexte = TabFicheStock
			if (ContextControl is TabFicheStock)
			{
				TabFicheStock tabFicheStock = ContextControl as TabFicheStock;

				// On est actif, on charge les données
				AvMagasin BoxMagasin = tabFicheStock.CurrentMagasin;

				// _No_Magasin is set just below, so this block subscribes the store and model-info
				// handlers on the first call only and does not stack duplicates.
				if (_No_Magasin == "")
				{
					// On gère les évènements
					BoxMagasin.DataChanged += new EventHandler(CurrentMagasin_DataChanged);

					// Lorsque l'on charge des données
					tabFicheStock.EvEventInfo += (sender, e) =>
						{
							// Mise à jour des infos avec le nouveau modèle
							infoModele1.ModifInfo(e.InfoCurrentModele);
							// Puts the model name in the browse title each time the host loads a
							// new model.
							this.browse2.Text = infoModele1.NomDuModele();
						};
				}

				// On initialise les données
				_No_Magasin = "0";


				// Magasin et boolean sur tous les magasins
				_AllMag = BoxMagasin.Checked;
				// The store is re-read on every context change, so the filter follows the selector
				// even while this tab was hidden.
				if (!_AllMag)
					_No_Magasin = BoxMagasin.Choix;

				// Mise à jour des données si l'objet est actif
				if (IsVisible)
				{
					// On lie le browse à la fiche modèle
					infoModele1.BrowseRef = tabFicheStock.BrowseCritmod;

					//On créé la base de la requête sur les no_critmod
					_baseQuery = String.Format("d.no_critmod IN({0})", StringSQL.GenerationIN(tabFicheStock.GetNoCritmods()));

					//On initialise la primary key de la table de gauche
					this.browse2.SqlWhereGT = String.Format("c.no_critmod = {0}", tabFicheStock.GetNoCritmods()[0]);

					// Runs only while visible, so hidden tabs do not run queries; the cache in
					// UpdateData avoids a repeat query when nothing changed.
					UpdateData();
				}
			}

			// Appelle nécessaire
			base.ContextControlChanged(ContextControl, IsVisible);
		}


		/// <summary>
		/// Mise à jour des données
		/// </summary>
		private void UpdateData()
		{
			String Query = _baseQuery;

			// Example: base "d.no_critmod IN(…)" and store 12 give "d.no_critmod IN(…) AND
			// e.no_magasin = '12'". Quotes are doubled so that a quote in the value stays inside
			// the SQL literal.
			if (!_AllMag)
				Query += String.Format(" AND e.no_magasin = '{0}'", (_No_Magasin ?? "").Replace("'", "''"));

			if (_baseQuery != "" && _cacheRef != Query)
			{
				// Affiche les mouvements de stocks associés
				this.browse2.SqlAddWhere = Query;
				_cacheRef = Query;
				// Only one query runs per distinct filter; the filter is cached before GeneListe
				// is called.
				this.browse2.GeneListe();
			}
		}


		/// <summary>
		/// Déplacement du volet flottant en volet encré : on rétablit la place pour le volet modèle
		/// </summary>
		/// <param name="sender">Paramètre standard</param>
		/// <param name="e">Paramètre standard</param>
		void Transfert_EventEncrage(object sender, EventArgs e)
		{
			// Returning to docked mode hides the model header and sizes the list to its container,
			// less a 6-pixel margin.
			this.vPanel1.Visible = false;

			// On reboucle les heights
			this.browse2.Height = this.vPanel2.Height - 6;
		}


		/// <summary>
		/// Déplacement du volet encré en volet flottant : la fiche modèle remonte et englobe le haut de l'écran
		/// </summary>
		/// <param name="sender">Paramètre standard</param>
		/// <param name="e">Paramètre standard</param>
		void Transfert_EventFlottant(object sender, EventArgs e)
		{
			// In floating mode the model header is shown above the list.
			this.vPanel1.Visible = true;
		}



		#endregion

		#region Appel aux événements

		/// <summary>
		/// Paramétrage des colonnes de taille
		/// </summary>
		/// <param name="sender">Paramètre standard</param>
		/// <param name="e">Paramètre standard</param>
		private void browse2_AvantAddColonneTaille(object sender, BrowseEventColonnneTaille e)
		{
			// Every size column created by the browse is right-aligned and uses the same metric
			// formatting as bTotal.
			e.ColonneTaille.ColAlign = ContentAlignment.MiddleRight;
			e.ColonneTaille.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
		}

		/// <summary>
		/// Après construction de la liste (après requêtage) :<ul>
		/// <li>total par ligne</li>
		/// <li>total par colonne de taille</li>
		/// <li>total général</li></ul>
		/// </summary>
		/// <param name="sender">Paramètre standard</param>
		/// <param name="e">Paramètre standard</param>
		private void browse2_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			// Init du tableau pour le calcul du nombre de pièces total par colonne de taille
			Int32[] nbPieceTotal = new int[Parametre.CurrentUser.Params.Comportement.NombreMaxTaille];
			// Starts at 0 and 1, and keeps the values from the last row read. The totals row below
			// uses that row's unit, or these defaults when the list is empty.
			int uniteMetrique = 0;
			int tailleEnVente = 1;
			int nbPieceTotalGeneral = 0;
			foreach (BListViewItem item in browse2.Items)
			{
				uniteMetrique = Convert.ToInt32(browse2.GetCustomData(item, 2));
				tailleEnVente = Convert.ToInt32(browse2.GetCustomData(item, 3));

				int nbPieceTotalLigne = 0;

				// Parcours des colonnes (designées par les attributs de même nom les colonnes de taille)
				object[] infoValeurTaille;
				object valeurDansColonne;

				for (int colTaille = 0; colTaille < Parametre.CurrentUser.Params.Comportement.NombreMaxTaille; colTaille++)
				{
					// Size columns start at data index 11, just after the 11 declared column
					// headers. Each holds [quantity, display text].
					infoValeurTaille = item.data[colTaille + 11].donnee as object[];

					// La colonne de taille n'est pas vide
					if (infoValeurTaille != null && infoValeurTaille[0] != DBNull.Value && infoValeurTaille[0] != DBNull.Value)
					{
						// Calcul du nb de pièce total
						valeurDansColonne = infoValeurTaille[0];
						if (valeurDansColonne != null && valeurDansColonne != DBNull.Value)
						{
							// Example with three sizes holding 2, empty and 3: the line total is
							// 5, and size totals 0 and 2 each grow by 2 and 3.
							nbPieceTotal[colTaille] += Convert.ToInt32(valeurDansColonne);
							nbPieceTotalLigne += Convert.ToInt32(valeurDansColonne);
						}
					}

				}

				nbPieceTotalGeneral += nbPieceTotalLigne;
				// The line total is shown in bTotal as [number, text formatted for the model's
				// unit and size-for-sale setting].
				item.data[this.bTotal.Index].donnee = new object[] { nbPieceTotalLigne, ConvertionMetrique.AfficheQte((SystemeMetrique)uniteMetrique, nbPieceTotalLigne, tailleEnVente) };
			}

			// Total par colonne de taille
			for (int colTaille = 0; colTaille < Parametre.CurrentUser.Params.Comportement.NombreMaxTaille; colTaille++)
			{
				// Fills the totals row for each size column with the summed quantity.
				this.browse2.donneeTotal.data[colTaille + 11].donnee = new object[] { nbPieceTotal[colTaille], ConvertionMetrique.AfficheQte((SystemeMetrique)uniteMetrique, nbPieceTotal[colTaille], tailleEnVente) };
			}

            this.browse2.donneeTotal.data[this.bTotal.Index].donnee = new object[] { nbPieceTotalGeneral, ConvertionMetrique.AfficheQte((SystemeMetrique)uniteMetrique, nbPieceTotalGeneral, tailleEnVente) };
		}
		
		/// <summary>
		/// Création de la facture pour le membre
		/// </summary>
		/// <param name="sender">Paramètre standard</param>
		/// <param name="e">Paramètre standard</param>
		private void vButtonFacturer_Click(object sender, EventArgs e)
		{
			// Does nothing unless a valid line is selected.
			if (!browse2.SelectValide())
				return;
			var item = browse2.SelectedItem;
			
			IBrowseRecordFormTemplate nouveau = Activator.CreateInstance(typeof(SaisieFactureMembre)) as IBrowseRecordFormTemplate;

			AvForm.VForm fiche = nouveau.CreateRecordWindow(this.FindForm());
			fiche.Owner = this.FindForm();

			// Reloads the list once the parent form becomes active again, so that a new invoice
			// number appears.
			fiche.ApresParentReactive += new EventHandler((sender2, e2) =>
			{
				this.browse2.GeneListe();
			});


			Metier.Mouvement.MetierFacture.SaisieFactureArgsDet eve = new Metier.Mouvement.MetierFacture.SaisieFactureArgsDet();
            // Extra column 6 is m.no_membre in SqlAddColSelect order, so the invoice's recipient
            // is the customer on the selected line.
            eve.NoRecept = (long) browse2.GetCustomData(6);
			eve.Type = Metier.Mouvement.MetierFacture.TypeRecepteurFacture.Membre;

            // The issuer depends on the FactCliMode setting. Point_Vente uses the store number
            // (column 7); any other value bills from the company (column 8).
            if ((Metier.Mouvement.MetierFacture.ModeFacturationMembre)Parametre.CurrentUser.Params.GetValue("FactCliMode") == Metier.Mouvement.MetierFacture.ModeFacturationMembre.Point_Vente)
			{
				eve.ModeMembre = Metier.Mouvement.MetierFacture.ModeFacturationMembre.Point_Vente;
                eve.NoEmet = (long) browse2.GetCustomData(7);
			}
			else
			{
				eve.ModeMembre = Metier.Mouvement.MetierFacture.ModeFacturationMembre.Societe;
                eve.NoEmet = (long) browse2.GetCustomData(8);
			}
			// Column 9 is the sale line number (l.no_ligvte), the only line passed to the invoice.
			eve.Nos = new String[] { browse2.GetCustomData(9).ToString() };
            

			// The context must be set before LoadData so that the form loads with this recipient
			// and line.
			nouveau.SetBrowseContext(eve);
			nouveau.LoadData("", false, "");
		}

		/// <summary>
		/// Lors du changement de sélection dans le Browse
		/// </summary>
		/// <param name="sender">Paramètre standard</param>
		/// <param name="e">Paramètre standard</param>
		private void browse2_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With no valid selection, the invoice button is always disabled.
			if (!browse2.SelectValide())
			{
				this.vButtonFacturer.Enabled = false;
				return;
			}
			bool FactureClient = false;
			//On recherche la licence
			if (!SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.Gestion_des_fichiers_clients_yc_proforma_et_factures))
            {
				FactureClient = true;
            }

			object annul = browse2.GetCustomData(5);
			object noFacture = browse2.GetCustomData(6);
            // Enabled only when column 5 (t_annulation) is empty and column 6 (no_membre) holds a
            // value.
            if ((annul == DBNull.Value || annul == null) && noFacture != DBNull.Value && noFacture != null && !FactureClient)
            {
                this.vButtonFacturer.Enabled = true;
            }
			else
			{
                this.vButtonFacturer.Enabled = false;
            }

            
		}

		private void vButtonVentes_CheckedChanged(object sender, EventArgs e)
		{
			// Switches between image 4 when checked and image 3 when unchecked.
			this.vButtonVentes.ImageIndex = vButtonVentes.Checked ? 4 : 3;
		}

		#endregion

		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose call, not from the
			// finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();

				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Vente));
            this.vPanel2 = new VegaControl.VPanel();
            this.browse2 = new Browse.Browse();
            this.bDate = new Browse.BrowseColumnHeader();
            this.bMagasin = new Browse.BrowseColumnHeader();
            this.bCaisse = new Browse.BrowseColumnHeader();
            this.bCodedebit = new Browse.BrowseColumnHeader();
            this.bPv = new Browse.BrowseColumnHeader();
            this.bTotal = new Browse.BrowseColumnHeader();
            this.bFacture = new Browse.BrowseColumnHeader();
            this.bType = new Browse.BrowseColumnHeader();
            this.bNom = new Browse.BrowseColumnHeader();
            this.bPrenom = new Browse.BrowseColumnHeader();
            this.bVendeur = new Browse.BrowseColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.vPanelMetro1 = new VegaControl.Block.VPanelMetro();
            this.vSeparator3 = new VegaControl.VSeparator();
            this.vButtonFacturer = new VegaControl.VButton();
            this.vButtonVentes = new VegaControl.VRadioButton();
            this.bErr = new Listes.BStyle();
            this.bOk = new Listes.BStyle();
            this.bAtt = new Listes.BStyle();
            this.vPanel1 = new VegaControl.VPanel();
            this.vPanel2.SuspendLayout();
            this.vPanelMetro1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vPanel2
            // 
            this.vPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel2.Controls.Add(this.browse2);
            this.vPanel2.Controls.Add(this.vPanelMetro1);
            this.vPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanel2.Location = new System.Drawing.Point(0, 25);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new System.Drawing.Size(743, 256);
            this.vPanel2.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vPanel2, "");
            // 
            // browse2
            // 
            this.browse2.ActiveLecture = false;
            this.browse2.AutoGT = true;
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
            this.bDate,
            this.bMagasin,
            this.bCaisse,
            this.bCodedebit,
            this.bPv,
            this.bTotal,
            this.bFacture,
            this.bType,
            this.bNom,
            this.bPrenom,
            this.bVendeur});
            this.browse2.CreeGT = true;
            this.browse2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse2.FormatChamp = RepCommon.ColumnCasing.NameTrimUpperFirstLetter;
            this.browse2.GuidBrowse = "{748D172E-4CFB-48B9-BA0F-495F42F3FEC6}";
            this.browse2.Join_collapse_limit = 10;
            this.browse2.LigneTotal = true;
            this.browse2.LinkedTabForms = null;
            this.browse2.Location = new System.Drawing.Point(137, 0);
            this.browse2.Metro = false;
            this.browse2.Name = "browse2";
            this.browse2.SelectNiveauTree = 0;
            this.browse2.Size = new System.Drawing.Size(606, 256);
            this.browse2.SmallImageList = this.imageList;
            this.browse2.SqlAddColSelect = "d.maj, l.flag, mo.unite,  mo.tailleenvente, f.no_facture, f.t_annulation, m.no_mem" +
    "bre, mag.no_magasin, mag.no_societe, l.no_ligvte";
            this.browse2.SqlAddOrder = "l.no_ligvte";
            this.browse2.SqlAddTable = resources.GetString("browse2.SqlAddTable");
            this.browse2.SqlADispoGT = "c.t_dispo";
            this.browse2.SqlChampDeReference = "d.no_detvte";
            this.browse2.SqlChampDonneeGT = "d.qt_vte, afficheqte(mo.unite, d.qt_vte, mo.tailleenvente)";
            this.browse2.SqlChampGT = "lt.libelle";
            this.browse2.SqlDispoGT = "dp.dispo, dp.dispopack, dp.date_dispo, dp.date_dispopack, dp.date_mep, dp.vractai" +
    "lle";
            this.browse2.SQLLien = "";
            this.browse2.SqlNoGT = "lt.no_grille_taille";
            this.browse2.SqlOrderGT = "lt.ordre";
            this.browse2.SqlPosGT = "lt.ordre";
            this.browse2.SqlTableGT = resources.GetString("browse2.SqlTableGT");
            this.browse2.SupportLocalization = false;
            this.browse2.TabIndex = 0;
            this.browse2.TailleHeader = 20;
            this.browse2.Tailleligne = 18;
            this.browse2.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.browse2, "");
            this.browse2.TreeColumn = null;
            this.browse2.TypeFormSaisie = "";
            this.browse2.AvantAddColonneTaille += new Listes.PEventAddColonneTaille(this.browse2_AvantAddColonneTaille);
            this.browse2.ApresConstructionListe += new Listes.EventBrowse(this.browse2_ApresConstructionListe);
            this.browse2.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browse2_SelectedIndexChanged);
            // 
            // bDate
            // 
            this.bDate.AutoGt = true;
            this.bDate.ChampSQL = "e.date_vte";
            this.bDate.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDate.ColForeColor = System.Drawing.Color.Black;
            this.bDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDate.FormatChamp = RepCommon.ColumnCasing.DateTime;
            this.bDate.IconPackImg = null;
            this.bDate.ImageIndex = 1;
            this.bDate.InfoToolTip = "Date de la vente";
            this.bDate.ListView = this.browse2;
            this.bDate.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDate.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDate.Text = "Date";
            this.bDate.Width = 75;
            // 
            // bMagasin
            // 
            this.bMagasin.AutoGt = true;
            this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.ColForeColor = System.Drawing.Color.Black;
            this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagasin.IconPackImg = null;
            this.bMagasin.ListView = this.browse2;
            this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.Text = "Magasin";
            this.bMagasin.Width = 95;
            // 
            // bCaisse
            // 
            this.bCaisse.AutoGt = true;
            this.bCaisse.ChampSQL = "e.caisse";
            this.bCaisse.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bCaisse.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCaisse.ColForeColor = System.Drawing.Color.Black;
            this.bCaisse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCaisse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCaisse.FormatChamp = RepCommon.ColumnCasing.Number;
            this.bCaisse.IconPackImg = null;
            this.bCaisse.ListView = this.browse2;
            this.bCaisse.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCaisse.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCaisse.Text = "Caisse";
            this.bCaisse.Width = 55;
            // 
            // bCodedebit
            // 
            this.bCodedebit.AutoGt = true;
            this.bCodedebit.ChampSQL = "l.n_debit";
            this.bCodedebit.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bCodedebit.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCodedebit.ColForeColor = System.Drawing.Color.Black;
            this.bCodedebit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCodedebit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCodedebit.FormatChamp = RepCommon.ColumnCasing.Number;
            this.bCodedebit.IconPackImg = null;
            this.bCodedebit.ListView = this.browse2;
            this.bCodedebit.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCodedebit.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCodedebit.Text = "Débit";
            this.bCodedebit.Width = 60;
            // 
            // bPv
            // 
            this.bPv.AutoGt = true;
            this.bPv.AutoTotal = true;
            this.bPv.ChampSQL = "d.pvt";
            this.bPv.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPv.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPv.ColForeColor = System.Drawing.Color.Black;
            this.bPv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPv.FormatChamp = RepCommon.ColumnCasing.MonetairePlus;
            this.bPv.IconPackImg = null;
            this.bPv.InfoToolTip = "Prix de vente total";
            this.bPv.ListView = this.browse2;
            this.bPv.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPv.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPv.Text = "PV Total";
            this.bPv.Width = 60;
            // 
            // bTotal
            // 
            this.bTotal.AutoGt = true;
            this.bTotal.ChampSQL = "0, \'0\'";
            this.bTotal.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.ColForeColor = System.Drawing.Color.Black;
            this.bTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTotal.FormatChamp = RepCommon.ColumnCasing.NameTrimUpperFirstLetter;
            this.bTotal.IconPackImg = null;
            this.bTotal.ListView = this.browse2;
            this.bTotal.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTotal.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.Text = "Total Qté";
            this.bTotal.Width = 85;
            // 
            // bFacture
            // 
            this.bFacture.AutoGt = true;
            this.bFacture.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bFacture.ColForeColor = System.Drawing.Color.Black;
            this.bFacture.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bFacture.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bFacture.FormatChamp = RepCommon.ColumnCasing.Reference;
            this.bFacture.IconPackImg = null;
            this.bFacture.ListView = this.browse2;
            this.bFacture.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bFacture.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bFacture.Text = "Facture";
            this.bFacture.Width = 95;
            // 
            // bType
            // 
            this.bType.AutoGt = true;
            this.bType.ChampSQL = "d.statutvte, d.defectueux";
            this.bType.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bType.ColForeColor = System.Drawing.Color.Black;
            this.bType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bType.FormatChamp = RepCommon.ColumnCasing.Reference;
            this.bType.IconPackImg = null;
            this.bType.ListView = this.browse2;
            this.bType.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bType.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bType.Text = "Type";
            this.bType.Width = 40;
            // 
            // bNom
            // 
            this.bNom.AutoGt = true;
            this.bNom.ChampSQL = "m.nom";
            this.bNom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNom.ColForeColor = System.Drawing.Color.Black;
            this.bNom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNom.IconPackImg = null;
            this.bNom.InfoToolTip = "Nom du client";
            this.bNom.ListView = this.browse2;
            this.bNom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bNom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNom.Text = "Nom";
            this.bNom.Width = 75;
            // 
            // bPrenom
            // 
            this.bPrenom.AutoGt = true;
            this.bPrenom.ChampSQL = "m.prenom";
            this.bPrenom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrenom.ColForeColor = System.Drawing.Color.Black;
            this.bPrenom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrenom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPrenom.IconPackImg = null;
            this.bPrenom.InfoToolTip = "Prénom du client";
            this.bPrenom.ListView = this.browse2;
            this.bPrenom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPrenom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrenom.Text = "Prénom";
            this.bPrenom.Width = 75;
            // 
            // bVendeur
            // 
            this.bVendeur.AutoGt = true;
            this.bVendeur.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bVendeur.ColForeColor = System.Drawing.Color.Black;
            this.bVendeur.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bVendeur.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bVendeur.IconPackImg = null;
            this.bVendeur.ListView = this.browse2;
            this.bVendeur.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bVendeur.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bVendeur.Text = "Vendeur";
            this.bVendeur.Width = 60;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // vPanelMetro1
            // 
            this.vPanelMetro1.Controls.Add(this.vSeparator3);
            this.vPanelMetro1.Controls.Add(this.vButtonFacturer);
            this.vPanelMetro1.Controls.Add(this.vButtonVentes);
            this.vPanelMetro1.Dock = System.Windows.Forms.DockStyle.Left;
            this.vPanelMetro1.Location = new System.Drawing.Point(0, 0);
            this.vPanelMetro1.Margin = new System.Windows.Forms.Padding(6, 6, 3, 3);
            this.vPanelMetro1.Name = "vPanelMetro1";
            this.vPanelMetro1.Size = new System.Drawing.Size(137, 256);
            this.vPanelMetro1.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vPanelMetro1, "");
            // 
            // vSeparator3
            // 
            this.vSeparator3.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vSeparator3.InverseColor = true;
            this.vSeparator3.Location = new System.Drawing.Point(0, 201);
            this.vSeparator3.Name = "vSeparator3";
            this.vSeparator3.Size = new System.Drawing.Size(137, 10);
            this.vSeparator3.TabIndex = 18;
            this.vSeparator3.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator3, "");
            // 
            // vButtonFacturer
            // 
            this.vButtonFacturer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vButtonFacturer.IconSize = 32;
            this.vButtonFacturer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonFacturer.ImageFromIconPack = "facture_";
            this.vButtonFacturer.Location = new System.Drawing.Point(0, 211);
            this.vButtonFacturer.MultiLineLabel = true;
            this.vButtonFacturer.Name = "vButtonFacturer";
            this.vButtonFacturer.Size = new System.Drawing.Size(137, 45);
            this.vButtonFacturer.TabIndex = 19;
            this.vButtonFacturer.Text = "&Facturer";
            this.vButtonFacturer.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.vToolTip.SetToolTip(this.vButtonFacturer, "Facture le mouvement associé");
            this.vButtonFacturer.UseVisualStyleBackColor = true;
            this.vButtonFacturer.Click += new System.EventHandler(this.vButtonFacturer_Click);
            // 
            // vButtonVentes
            // 
            this.vButtonVentes.Appearance = System.Windows.Forms.Appearance.Button;
            this.vButtonVentes.Checked = true;
            this.vButtonVentes.Dock = System.Windows.Forms.DockStyle.Top;
            this.vButtonVentes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonVentes.ImageList = this.imageList;
            this.vButtonVentes.Location = new System.Drawing.Point(0, 0);
            this.vButtonVentes.Name = "vButtonVentes";
            this.vButtonVentes.Size = new System.Drawing.Size(137, 45);
            this.vButtonVentes.TabIndex = 8;
            this.vButtonVentes.TabStop = true;
            this.vButtonVentes.Text = "Ventes";
            this.vButtonVentes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.vToolTip.SetToolTip(this.vButtonVentes, "Commandes internes d\'un magasin vers un autre magasin");
            this.vButtonVentes.UseVisualStyleBackColor = true;
            this.vButtonVentes.CheckedChanged += new System.EventHandler(this.vButtonVentes_CheckedChanged);
            // 
            // bErr
            // 
            this.bErr.BackColor = System.Drawing.Color.White;
            this.bErr.CadreColor = System.Drawing.Color.Black;
            this.bErr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bErr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bErr.IconPackImg = null;
            this.bErr.IconSize = 32;
            this.bErr.ImageIndex = 1;
            this.bErr.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bErr.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bErr.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bOk
            // 
            this.bOk.BackColor = System.Drawing.Color.White;
            this.bOk.CadreColor = System.Drawing.Color.Black;
            this.bOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bOk.IconPackImg = null;
            this.bOk.IconSize = 32;
            this.bOk.ImageIndex = 0;
            this.bOk.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bOk.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bOk.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bAtt
            // 
            this.bAtt.BackColor = System.Drawing.Color.White;
            this.bAtt.CadreColor = System.Drawing.Color.Black;
            this.bAtt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bAtt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bAtt.IconPackImg = null;
            this.bAtt.IconSize = 32;
            this.bAtt.ImageIndex = 2;
            this.bAtt.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bAtt.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bAtt.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vPanel1
            // 
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(743, 25);
            this.vPanel1.TabIndex = 5;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // Vente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(200, 200);
            this.Controls.Add(this.vPanel2);
            this.Controls.Add(this.vPanel1);
            this.FormHeight = 300;
            this.FormMinimumSize = new System.Drawing.Size(624, 300);
            this.FormSize = new System.Drawing.Size(624, 300);
            this.FormWidth = 624;
            this.Name = "Vente";
            this.NomDeSauveGarde = "";
            this.Size = new System.Drawing.Size(743, 281);
            this.Titre = "Ventes";
            this.vToolTip.SetToolTip(this, "");
            this.EventEncrage += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Transfert_EventEncrage);
            this.EventFlottant += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Transfert_EventFlottant);
            this.vPanel2.ResumeLayout(false);
            this.vPanelMetro1.ResumeLayout(false);
            this.ResumeLayout(false);

		}


		#endregion

	}
}
