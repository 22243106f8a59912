/*
 * Edits one PrestaShop website record, whose table is named as si_site, by keeping a sync
 * configuration (_CurrentCfg) and a cache of data read from the shop (_CurrentCache) and mirroring
 * both into the form's controls. The constructor sets the level labels, defaults the config,
 * groups the four level combos into CBSNiveaux, installs renderers for the tax list columns and
 * ends with PushConfigToUI. The cache is reloaded whenever the container is shown. On creation, a
 * licence check runs through a Traitment while the config switches to the link API and is pushed
 * to the UI again. PushConfigToUI copies every option into controls, fills the tax and payment
 * lists, then calls ControlReglsNewLine and CheckUICoherence.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using LoadResources;
using LienSGBDM.UIs;
using VegaControl;
using TemplateObjet.ParamsControl;
using piu_iCatalog.PrestaShop;
using System.Text.RegularExpressions;
using RepCommon;
using Listes;
using AvTextBox;
using TemplateRecord;
using Clients;
using FicheStock;
using RepGestionBase;
using DesignProgress;
using Parametre;
using AvForm;
using IOLicence;
using RepMetier;
using LienSGBDM;
using VegaControl.Templates;

namespace iCatalog.ManageWebsites
{
	public partial class WebsitePrestaShop : RecordSQLObject
	{
		#region Composants du formulaire

		/// <summary>
		/// The four level combos in level order, so index i lines up with
		/// _CurrentCfg.ParametrageNiveaux[i] when PushConfigToUI copies the levels.
		/// </summary>
		private VegaControl.AvComboBoxEnum[] CBSNiveaux;

		private System.ComponentModel.IContainer components;
		private VGroupBox vGroupBoxWebsite;
		private SchemaTextBox vTextBoxNomSite;
		private VLabel vLabelNomSite;
		private VPanel vPanelInfos;
		private VLabel vLabelDomainName;
		private VTextBox vTextBoxDomainName;
		private VLabel vLabelAPIKey;
		private VTextBox vTextBoxAPIKey;
		private VComboBox vComboBoxPresentationStock;
		private VLabel vLabelMethod;
		private VLabel vLabelMagRef;
		private AvRechFile avRechFileVendeur;
		private AvRechFile avRechFileMagRef;
		private VLabel vLabelVendeur;
		private VTabControl vTabControl1;
		private VTabPage vTabPage1;
		private VLabel vLabel2;
		private AvRechFile avRechFileTCarte;
		private VTabPage vTabPage3;
		private VNumericUpDown vNumericUpDownCaisse;
		private VLabel vLabel3;
		private VGroupBox vGroupBox1;
		private VExplainations vLabelProgress;
		private AvComboBoxMap avComboBoxMapLang;
		private AvComboBoxMap avComboBoxMapSMR;
		private AvComboBoxMap avComboBoxMapCurrency;
		private AvComboBoxMap avComboBoxMapImportState;
		private VLabel vLabel6;
		private VLabel vLabel5;
		private VLabel vLabel4;
		private VLabel vLabel1;
		private VLabel vLabel9;
		private AvRechFile avRechFileRFSEquilibrage;
		private VLabel vLabel8;
		private AvRechFile avRechFileRFSEmballage;
		private VLabel vLabel7;
		private AvRechFile avRechFileRFSPort;
		private VTextBox vTextBoxShopID;
		private VLabel vLabel10;
		private VTabPage vTabPage4;
		private VLabel vLabel13;
		private VGroupBox vGroupBox3;
		private VExplainations vExplainationsMethod;
		private AvComboBoxEnum avComboBoxEnumMethodStock;
		private VNumericUpDown vNumericUpDownCat;
		private VExplainations vExplainations1;
		private VLabel vLabel14;
		private VCheckBox vCheckBoxHandleClassif;
		private VCheckBox vCheckBoxHandleURL;
		private VCheckBox vCheckBoxHandleLib;
		private VCheckBox vCheckBoxHandleDesc;
		private VCheckBox vCheckBoxHandleTags;
		private VCheckBox vCheckBoxHandleDim;
		private VCheckBox vCheckBoxNoSales;
		private VCheckBox vCheckBoxSyncPA;
		private VExplainations vLabel11;
		private BListView blistViewTVA;
		private BColumnHeader bColumnHeader1;
		private BColumnHeader bColumnHeader2;
		private VLabel vLabel15;
		private BListView blistViewRegls;
		private BColumnHeader bColumnHeader3;
		private BColumnHeader bColumnHeader4;
		private VCheckBox vCheckBoxAutoActive;
		private VTextBox vTextBoxRefCodage;
		private VLabel vLabel16;
		private VTabPage vTabPage2;
		private VGroupBox vGroupBoxClassif;
		private VLabel vLabel12;
		private VRadioButton vRadioButton2;
		private VRadioButton vRadioButton1;
		private VLabel vLabel17;
		private AvComboBoxMap avComboBoxMapToImportState;
		private VCheckBox vCheckBoxAutoStock;
		private VCheckBox vCheckBoxPhotoProduit;
		private VExplainations vExplainations2;
		private VLabel vLabel18;
		private AvComboBoxMap avComboBoxCategories;
		private VButton vButtonReset;
		private System.Windows.Forms.GroupBox groupBox1;
		private VCheckBox vCheckBoxSoldesEtPromos;
		private VCheckBox vCheckBoxUseGENCODE;
		private VGroupBox groupBox2;
		private VCheckBox vCheckBoxNivVirtuel;
		private AvComboBoxEnum comboBoxNiveau3;
		private AvComboBoxEnum comboBoxNiveau4;
		private AvComboBoxEnum comboBoxNiveau2;
		private AvComboBoxEnum comboBoxNiveau1;
		private VLabel labelNiveau4;
		private VLabel labelNiveau2;
		private VLabel labelNiveau3;
		private VLabel labelNiveau1;
		private VCheckBox vCheckBoxBindFamille;
		private VCheckBox vCheckBoxBindRayon;
		private VCheckBox vCheckBoxDoNotSyncPrice;
		private VCheckBox vCheckBoxExportInfo;
		private VButton vButtonResync;
		private VTextBox vTextBoxGroupClient;
		private VLabel vLabel19;
		private VTabPage vTabPage5;
		private VGroupBox vGroupBoxDenominateur;
		private VLabel vLabel20;
		private VCheckBox vCheckBoxDMNiveau4;
		private VCheckBox vCheckBoxDMNiveau3;
		private VCheckBox vCheckBoxDMNiveau2;
		private VCheckBox vCheckBoxDMNiveau1;
		private VCheckBox vCheckBoxDoNotSyncStock;
		private VCheckBox RensarenLinkActivator;
		private VLabel RensarenLinkInfo;
		private VCheckBox vCheckBoxConcatenateLevelsInName;
		#endregion

		#region Private Members
		/// <summary>
		/// Anchored at both ends and allows only word characters, hyphens and dots, so "abc.def-1"
		/// matches while "abc/def" fails on the slash.
		/// </summary>
		private Regex _RegExDomain = new Regex(@"^([\w\-\.]+)$");

		/// <summary>
		/// Shop-side data read by the tax column renderer and by PushConfigToUI. The renderer reads
		/// the field at draw time, so a reloaded cache shows without rebuilding the column.
		/// </summary>
		private CurrentPrestaCache _CurrentCache = new CurrentPrestaCache();
		/// <summary>
		/// Created at once so the constructor's PushConfigToUI call always has a config to read.
		/// </summary>
		private PrestaShopXmlConfig _CurrentCfg = new PrestaShopXmlConfig();
		/// <summary>
		/// Replaced in the constructor before it becomes the tax list's editing control.
		/// </summary>
		AvRControlComboBoxMap prestaTaxesList = new AvRControlComboBoxMap();
		#endregion

		#region Public Interface
		public WebsitePrestaShop()
		{
			InitializeComponent();
			// Level names come from the current user's parameters, and the product-definition
			// checkboxes below copy these texts so both groups show the same names.
			labelNiveau1.Text = CurrentUser.Params.Comportement.Niveau1;
			labelNiveau2.Text = CurrentUser.Params.Comportement.Niveau2;
			labelNiveau3.Text = CurrentUser.Params.Comportement.Niveau3;
			labelNiveau4.Text = CurrentUser.Params.Comportement.Niveau4;

			vCheckBoxDMNiveau1.Text = labelNiveau1.Text;
			vCheckBoxDMNiveau2.Text = labelNiveau2.Text;
			vCheckBoxDMNiveau3.Text = labelNiveau3.Text;
			vCheckBoxDMNiveau4.Text = labelNiveau4.Text;

			//Default value
			_CurrentCfg.Options |= PrestaShopSyncOptions.UseLocal_ProductCatalog;
			// Built after InitializeComponent because the combos exist only then. Each combo
			// starts on Classif until PushConfigToUI applies the configured levels.
			this.CBSNiveaux = new VegaControl.AvComboBoxEnum[]
			{
				comboBoxNiveau1 ,
				comboBoxNiveau2 ,
				comboBoxNiveau3 ,
				comboBoxNiveau4
			};
			foreach (var c in this.CBSNiveaux)
			{
				c.SelectedItem = PrestaShopNiveauDetail.Classif;
			}
			// Selects the first presentation entry so the combo never starts empty.
			vComboBoxPresentationStock.SelectedIndex = 0;
			// The shop cache is loaded each time ContainerShown fires, not during construction.
			ContainerShown += (snd, e) =>
			{
				this.ReloadPrestaShopCache();
			};


			// Confection listViewTVA
			prestaTaxesList = new AvRControlComboBoxMap();
			// Cleared before adding so the tax list has prestaTaxesList as its only editing
			// control.
			blistViewTVA.ControlSaisies.Clear();
			blistViewTVA.ControlSaisies.Add(prestaTaxesList);
			// The reset button is enabled only when a replicator user exists and its profile
			// number equals "16384".
			vButtonReset.Enabled = LienSGBDM.SGBDM.Replicateur.CurrentUser != null
									&& LienSGBDM.SGBDM.Replicateur.CurrentUser != null
									&& LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil == "16384";
			#region FULFILL CUSTOM HANDLING OF BLISTVIEW'S COLUMNS
			// First tax column: shows the libelle of a CurrentPrestaCache.LibKey. Any other value,
			// null included, shows an empty string.
			bColumnHeader1.procStyle = (IParamsValues userParams, IDonneeTransform opt, object[] data) =>
			{
				var curKey = data[0] as CurrentPrestaCache.LibKey;
				if (curKey == null)
					return "";
				else
					return curKey.libelle;
			};
			// Second tax column: a string id is looked up in the cache's Taxes, so a known id
			// shows its stored name and an unknown id "7" shows "? 7". Empty data or a non-string
			// value shows the translated "Aucun".
			bColumnHeader2.procStyle = (IParamsValues userParams, IDonneeTransform IDonneeTransform, object[] data) =>
			{
				string current = null;
				if (data.Length > 0)
					current = data[0] as string;
				if (current != null)
				{
					var taxes = _CurrentCache.Taxes;
					if (taxes.ContainsKey(current))
					{
						return taxes[current];
					}
					else
						return "? " + current;
				}
				return LoadResources.LoadPack.Translate("Aucun");
			};
			#endregion
			labelNiveau1.Text = CurrentUser.Params.Comportement.Niveau1;
			labelNiveau2.Text = CurrentUser.Params.Comportement.Niveau2;
			labelNiveau3.Text = CurrentUser.Params.Comportement.Niveau3;
			labelNiveau4.Text = CurrentUser.Params.Comportement.Niveau4;
			// Runs last because it indexes CBSNiveaux and fills the tax list whose columns were
			// just set up.
			PushConfigToUI();
		}
		#endregion


		protected override string GetSQLTableName()
		{
			return "si_site";
		}

		protected override string GetTitleOnCreate()
		{
			return LoadPack.Translate("Création d'un site Internet");
		}

		protected override string GetTitleOnUpdate()
		{
			return LoadPack.Translate("Mise à jour d'un site Internet");
		}

		/// <summary>
		/// Runs the licence check through a Traitment started with BeginExecute, so the code after
		/// it does not wait for the check. New sites are set to the link API and the UI is
		/// refreshed, which hides the old-API controls.
		/// </summary>
		protected override void OnOpeningCreation()
		{
			base.OnOpeningCreation();
			var tt = new Traitment();
			var parent = this.FindForm();
			tt.OnDo((DesignProgress.Traitment t, TemplateObjet.ProgressStats stats) =>
			{
				var ctxt = new LienSGBDM.ContexteFrontEnd(t);
				// Counts non-quarantined rows of site type 2. With 3 such sites and a licence
				// allowance of 3, 3 >= 3 refuses the creation.
				var res1 = ctxt.SQLReader(String.Format(@"SELECT COUNT(*) FROM si_site WHERE site_type = {0} and quarantaine = 0", 2));
				if (Convert.ToInt32(res1) >= ctxt.IOLicence.GetOptionNb(IOLicenceOptions.ECOMMERCE))
				{
					// The close is queued on the form with BeginInvoke, then the LException stops
					// the Traitment and carries the refusal message.
					parent.BeginInvoke((ThreadStart)delegate { parent.Close(); });
					throw new LException("Votre licence ne vous permet pas de créer davantage de site Internet Prestashop. " +
						"Contactez votre commercial pour plus d'informations.");
				}
			}).BeginExecute(parent);

			_CurrentCfg.UseLinkAPI = true;
			PushConfigToUI();
		}

		/// <summary>
		/// Shows the link info and the denominator group, hides the controls used only by the old
		/// API and removes vTabPage2 and vTabPage3 from the tab control.
		/// </summary>
		private void TurnOldAPIOff()
		{
			this.RensarenLinkActivator.Visible = false;
			this.RensarenLinkInfo.Visible = true;
			this.vGroupBoxDenominateur.Visible = true;

			this.vLabel15.Visible = false;
			this.vCheckBoxNivVirtuel.Visible = false;
			this.vCheckBoxExportInfo.Visible = false;
			this.vButtonReset.Visible = false;
			this.vCheckBoxAutoActive.Visible = false;
			this.vCheckBoxNoSales.Visible = false;
			this.vCheckBoxAutoStock.Visible = false;

			this.vTabControl1.TabPages.Remove(this.vTabPage2);
			this.vTabControl1.TabPages.Remove(this.vTabPage3);
		}

		/// <summary>
		/// Copies _CurrentCfg and _CurrentCache into every control. It is called from the
		/// constructor and again after creation switches the config to the link API.
		/// </summary>
		private void PushConfigToUI()
		{
			// With the link API on, the old-API controls are hidden. Otherwise the activator is
			// made visible only for a user with a non-empty MaintenanceId and an access level
			// above 1.
			if (_CurrentCfg != null && _CurrentCfg.UseLinkAPI)
			{
				TurnOldAPIOff();
			}
			else if (LienSGBDM.SGBDM.Replicateur.CurrentUser.MaintenanceId != null &&
				LienSGBDM.SGBDM.Replicateur.CurrentUser.MaintenanceId != "" &&
				LienSGBDM.SGBDM.Replicateur.CurrentUser.MaintenanceLevelAccess > 1)
			{
				this.RensarenLinkActivator.Visible = true;
			}

			this.vTextBoxAPIKey.Text = this._CurrentCfg.APIKey;
			this.avComboBoxMapLang.SelectedItem = _CurrentCfg.LangID.ToString();
			this.avComboBoxMapCurrency.SelectedItem = _CurrentCfg.ShopCurrencyID;
			this.avComboBoxMapImportState.SelectedItem = _CurrentCfg.ImportedOrderState;
			this.avComboBoxMapToImportState.SelectedItem = _CurrentCfg.ImportOrderState;
			this.avComboBoxMapSMR.SelectedItem = _CurrentCfg.StockMvtReason;
			this.vTextBoxShopID.Text = _CurrentCfg.ShopID;
			this.vTextBoxGroupClient.Text = _CurrentCfg.CustomerGroupID.ToString();
			this.vTextBoxRefCodage.Text = _CurrentCfg.CodageReference;
			this.avComboBoxEnumMethodStock.SelectedItem = _CurrentCfg.CatalogMethod;
			this.avComboBoxCategories.SelectedItem = _CurrentCfg.RootCategoryID;
			this.RensarenLinkActivator.Checked = _CurrentCfg.UseLinkAPI;
			// Index 0 selects the first radio button and a zero counter. Any other index, say 5,
			// selects the second button and puts 5 in the counter.
			if (_CurrentCfg.CategoryIndex == 0)
			{
				this.vNumericUpDownCat.ValueInt = 0;
				this.vRadioButton1.Checked = true;
			}
			else
			{
				this.vRadioButton2.Checked = true;
				this.vNumericUpDownCat.ValueInt = (int)_CurrentCfg.CategoryIndex;
			}

			this.SetRFSByCode(avRechFileRFSPort, _CurrentCfg.CodeRFSFraisDePort);
			this.SetRFSByCode(avRechFileRFSEmballage, _CurrentCfg.CodeRFSFraisEmballage);
			this.SetRFSByCode(avRechFileRFSEquilibrage, _CurrentCfg.CodeRFSDivers);
			// Each checkbox mirrors one bit of Options, tested with a bitwise AND against zero.
			vCheckBoxHandleClassif.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.HandleClassification) != 0);
			vCheckBoxHandleDesc.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.HandleDescriptions) != 0);
			vCheckBoxHandleDim.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.HandleDimensions) != 0);
			vCheckBoxHandleLib.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.HandleLibellés) != 0);
			vCheckBoxHandleTags.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.HandleKeyWords) != 0);
			vCheckBoxHandleURL.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.HandleUrl) != 0);
			vCheckBoxNoSales.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.ProductsOnly) != 0);
			vCheckBoxSyncPA.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.SyncWithPAfromPS) != 0);
			vCheckBoxAutoActive.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.UseAutoActive) != 0);
			vCheckBoxAutoStock.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.UseAutoStock) != 0);
			vCheckBoxPhotoProduit.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.UsePhotoProduit) != 0);
			vCheckBoxSoldesEtPromos.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.UseSoldesEtPromos) != 0);
			// Inverted test: this box is checked when UseLocal_ProductCatalog is clear. The
			// constructor's default sets that flag, so a fresh config shows it unchecked.
			vCheckBoxUseGENCODE.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.UseLocal_ProductCatalog) == 0);
			vCheckBoxNivVirtuel.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.PriceCalulusFromPère) != 0);
			vCheckBoxBindRayon.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.BindAssociationIdRayon) != 0);
			vCheckBoxBindFamille.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.BindAssociationIdFamille) != 0);
			vCheckBoxDoNotSyncPrice.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.DoNotSyncPrices) != 0);
			vCheckBoxDoNotSyncStock.Checked = (this._CurrentCfg.Options & PrestaShopSyncOptions.DoNotSyncStocks) != 0;
			vCheckBoxExportInfo.Checked = ((this._CurrentCfg.Options & PrestaShopSyncOptions.ExportLibDescInShopLang) != 0);
			vCheckBoxConcatenateLevelsInName.Checked = ((_CurrentCfg.Options & PrestaShopSyncOptions.ExportNiveauConcatenated) != 0);
			// Reads ParametrageNiveaux by the combo index, so it needs at least four entries.
			for (int i = 0; i < CBSNiveaux.Length; i++)
			{
				CBSNiveaux[i].SelectedItem =  _CurrentCfg.ParametrageNiveaux[i];
			}
			// Taxes
			blistViewTVA.Items.Clear();
			var cache = _CurrentCache;
			if (cache != null)
			{
				// Sales and promotions are allowed with the link API or a cached shop version
				// above Version16, and the tooltip explains whichever state results.
				this.vCheckBoxSoldesEtPromos.Enabled = _CurrentCfg.UseLinkAPI ||  cache.Version > PrestaShopWebService.Version16;
				if (this.vCheckBoxSoldesEtPromos.Enabled)
					this.vToolTip.SetToolTip(this.vCheckBoxSoldesEtPromos, "Exporte les soldes et promotions lors de l'exportation des prix");
				else
					this.vToolTip.SetToolTip(this.vCheckBoxSoldesEtPromos, "L'exportation des soldes et promotions n'est disponible qu'à partir de la version 1.6 de PrestaShop");
				// Adds one row per cached tax: the tax object itself, and the shop tax group that
				// GetGroupeTaxeOnPrestaShop returns for its number converted to long.
				if (cache.RensarenTaxes != null)
				{
					foreach (var tax in cache.RensarenTaxes)
					{
						blistViewTVA.Items.Add(new BListViewItem(new BListViewModule[]{
							new BListViewModule(new object[] { tax }),
							new BListViewModule(new object[] { _CurrentCfg.GetGroupeTaxeOnPrestaShop(Convert.ToInt64(tax.no),true) })
						}));
					}
				}
			}
			// RFP
			blistViewRegls.Items.Clear();
			// PaymentsEquv is a ';'-separated list of "a=b" pairs, so "CB = 3;CHQ=5" gives the
			// rows ("CB","3") and ("CHQ","5"). Entries without '=' are skipped, and any text after
			// a second '=' is ignored.
			var shopMPs = _CurrentCfg.PaymentsEquv.Split(';');
			foreach(var c in shopMPs)
			{
				var couple = c.Split('=');
				if (couple.Length > 1)
				{
					blistViewRegls.Items.Add(new BListViewItem(new BListViewModule[]{
						new BListViewModule(couple[0].Trim()),
						new BListViewModule(couple[1].Trim())
					}));
				}
			}

			//reglage des enabled
			if (!vCheckBoxNivVirtuel.Checked)
			{
				// An unchecked box is disabled, so on this screen the option can be cleared but
				// not set again.
				this.vCheckBoxNivVirtuel.Enabled = false;
			}
			// With MaxVarianceGroup configured, the method combo is locked.
			if (_CurrentCfg.CatalogMethod == PrestaShopCatalogMethod.MaxVarianceGroup)
			{
				this.avComboBoxEnumMethodStock.Enabled = false;
			}

			// Runs after the payment list is refilled.
			ControlReglsNewLine();
			// All four boxes are cleared first, so any level missing from ProductDefinition stays
			// unchecked. Values outside 1 to 4 match no case and are ignored.
			vCheckBoxDMNiveau1.Checked = false;
			vCheckBoxDMNiveau2.Checked = false;
			vCheckBoxDMNiveau3.Checked = false;
			vCheckBoxDMNiveau4.Checked = false;
			if (_CurrentCfg.ProductDefinition != null)
			{
				foreach (int niveau in _CurrentCfg.ProductDefinition)
				{
					switch (niveau)
					{
						case 1: { vCheckBoxDMNiveau1.Checked = true; break; }
						case 2: { vCheckBoxDMNiveau2.Checked = true; break; }
						case 3: { vCheckBoxDMNiveau3.Checked = true; break; }
						case 4: { vCheckBoxDMNiveau4.Checked = true; break; }
					}
				}
			}

			// Runs last, once every control holds its configured value.
			CheckUICoherence();
		}
	}
}
