/*
 * Backs a WinForms record editor for a PrestaShop website entry: it loads a saved row into the
 * screen, validates it, and turns the screen back into insert, update and delete instructions for
 * the replicator. The on-screen settings live in the shared _CurrentCfg object. ReceiptSQLData
 * rebuilds it from stored XML, Collect copies every control into it before InstructionAdd or
 * InstructionUpdate serialize it with ToXml, and several event handlers write single fields into
 * it as the user edits. Changing the domain or API key rebuilds _CurrentCache through a background
 * Traitment that tests the connection. Lookups between codes and numbers, connection checks and
 * resync also run on Traitment objects, and their results are applied in the TraitmentComplete
 * callbacks.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

using AvForm;
using LienSGBDM;
using Listes;
using RepGestionBase;
using TemplateObjet;
using VegaControl;
using VegaControl.Templates;
using DesignProgress;
using GestionBase;
using piu_iCatalog.PrestaShop;
using TemplateRecord;

namespace iCatalog.ManageWebsites
{
    public partial class WebsitePrestaShop : TemplateRecord.RecordSQLObject
    {
        #region Private Methodes
        private void Collect()
        {
            // Trims the domain box first, so that the stored URL never carries stray spaces: "
            // shop.example " becomes "shop.example/api".
            CheckURL();
            _CurrentCfg.URL = vTextBoxDomainName.Text + "/api";
            _CurrentCfg.APIKey = vTextBoxAPIKey.Text;
            // The link-API flag is read only while its checkbox is visible, so a hidden checkbox
            // leaves the value already loaded from XML untouched.
            if (RensarenLinkActivator.Visible) _CurrentCfg.UseLinkAPI = RensarenLinkActivator.Checked;
            _CurrentCfg.LangID = Convert.ToInt32(avComboBoxMapLang.SelectedItem);
            _CurrentCfg.ShopCurrencyID = Convert.ToString(avComboBoxMapCurrency.SelectedItem);
            _CurrentCfg.StockMvtReason = Convert.ToString(avComboBoxMapSMR.SelectedItem);
            _CurrentCfg.ImportedOrderState = Convert.ToString(avComboBoxMapImportState.SelectedItem);
            _CurrentCfg.ImportOrderState = Convert.ToString(avComboBoxMapToImportState.SelectedItem);
            _CurrentCfg.CatalogMethod = (PrestaShopCatalogMethod)avComboBoxEnumMethodStock.SelectedItem;
            _CurrentCfg.RootCategoryID = Convert.ToString(avComboBoxCategories.SelectedItem);
            // The first radio button stores a category index of 0. Otherwise the numeric box value
            // is cast to byte, so only values from 0 to 255 are kept as entered.
            if (vRadioButton1.Checked) _CurrentCfg.CategoryIndex = 0;
            else _CurrentCfg.CategoryIndex = (byte)vNumericUpDownCat.ValueInt;
            // Options is cleared before the flags are added back, so a box the user unchecked
            // actually removes its flag instead of leaving the old bit set.
            _CurrentCfg.Options = 0;
            if (vCheckBoxHandleClassif.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.HandleProductClassification;
            if (vCheckBoxHandleDesc.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.HandleProductDescription;
            if (vCheckBoxHandleDim.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.HandleProductDimensions;
            if (vCheckBoxHandleLib.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.HandleProductLib;
            if (vCheckBoxHandleTags.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.HandleProductTags;
            if (vCheckBoxHandleURL.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.HandleProductUrl;
            if (vCheckBoxNoSales.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.NoSalesOrder;
            if (vCheckBoxSyncPA.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.AutoTransferOrder;
            if (vCheckBoxAutoActive.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.AutoBindProduct;
            if (vCheckBoxAutoStock.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.AutoBindStock;
            if (vCheckBoxPhotoProduit.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.HandleProductPhoto;
            if (vCheckBoxSoldesEtPromos.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.HandleProductPromoMags;
            // The GENCODE flag is set when the checkbox is not ticked, which is the reverse of
            // every other option here.
            if (!vCheckBoxUseGENCODE.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.HandleProductGencod;
            if (vCheckBoxNivVirtuel.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.AutoCreateVirtualLevels;
            if (vCheckBoxBindRayon.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.AutoMapRayon;
            if (vCheckBoxBindFamille.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.AutoMapFamille;
            if (vCheckBoxDoNotSyncPrice.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.DoNotSyncPrice;
            if (vCheckBoxDoNotSyncStock.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.DoNotSyncStock;
            if (vCheckBoxExportInfo.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.HandleProductInformation;
            if (vCheckBoxConcatenateLevelsInName.Checked) _CurrentCfg.Options |= PrestaShopSyncOptions.ConcatenationLevelsInProductName;
            // Copies one level combo per slot into ParametrageNiveaux, which is expected to have
            // at least as many slots as there are CBSNiveaux combos.
            for (int i = 0; i < CBSNiveaux.Length; i++) _CurrentCfg.ParametrageNiveaux[i] = (PrestaShopNiveauDetail)CBSNiveaux[i].SelectedItem;
            _CurrentCfg.ShopID = vTextBoxShopID.Text;
            int group;
            // The customer group is changed only when the text parses as an integer; blank or
            // non-numeric text keeps the previous CustomerGroupID.
            if (int.TryParse(vTextBoxGroupClient.Text, out group)) _CurrentCfg.CustomerGroupID = group;
            _CurrentCfg.CodageReference = vTextBoxRefCodage.Text;

            StringBuilder sb = null;

            // The tax mapping is rebuilt only when the list has rows. An empty list keeps the
            // TaxesEquv value already loaded from XML.
            if (blistViewTVA.Items.Count > 0)
            {
                sb = new StringBuilder();
                foreach (BListViewItem item in blistViewTVA.Items)
                {
                    object[] objs = item.data[0].donnee as object[];
                    // Rows whose first cell does not carry a LibKey are skipped. For a key
                    // numbered 5 with code "TVA20" the output gains "5=TVA20;", and a missing code
                    // gives "5=;".
                    CurrentPrestaCache.LibKey rKey = objs[0] as CurrentPrestaCache.LibKey;
                    if (rKey != null)
                    {
                        objs = item.data[1].donnee as object[];
                        string code = objs[0] as string;
                        sb.Append(rKey.no);
                        sb.Append('=');
                        sb.Append((code == null ? "" : code));
                        sb.Append(";");
                    }
                }
                _CurrentCfg.TaxesEquv = sb.ToString();
            }

            sb = new StringBuilder();
            // Payment mappings are always rebuilt, even from an empty list, which yields an empty
            // string.
            foreach (BListViewItem item in blistViewRegls.Items)
            {
                string reg = item.data[0].donnee as string;
                string mag = item.data[1].donnee as string;
                // Rows with either side empty are dropped, including the blank trailing row that
                // ControlReglsNewLine keeps at the end. A row "CB" / "3" contributes "CB=3;".
                if (reg != null && reg != "" && mag != null && mag != "")
                {
                    sb.Append(reg);
                    sb.Append('=');
                    sb.Append(mag);
                    sb.Append(";");
                }
            }

            _CurrentCfg.PaymentsEquv = sb.ToString();
            // Collects the ticked levels in ascending order, so ticking levels 1 and 3 stores the
            // array [1, 3].
            List<int> profs = new List<int>();
            if (vCheckBoxDMNiveau1.Checked) profs.Add(1);
            if (vCheckBoxDMNiveau2.Checked) profs.Add(2);
            if (vCheckBoxDMNiveau3.Checked) profs.Add(3);
            if (vCheckBoxDMNiveau4.Checked) profs.Add(4);
            _CurrentCfg.ProductDefinition = profs.ToArray();
        }

        /// <summary>
        /// Turns a code into its number on a background Traitment and, once the work completes,
        /// writes that number into the given lookup control. An empty code returns at once and
        /// leaves the control as it is.
        /// </summary>
        private void SetRFSByCode(AvTextBox.AvRechFile controlToSet, string codeRFS)
        {
            if (string.IsNullOrEmpty(codeRFS)) return;
            string noRFS = "";
            //Define in which form-container we want to write our progress message
            Form container = this.FindForm();
            Traitment trt = new Traitment();
            // noRFS is captured by both delegates, so the value written in the work step is the
            // one applied in the completion step.
            trt.TraitmentProc += delegate (Traitment src, ProgressStats stats)
            {
                noRFS = RFSMain.GetNo(src, codeRFS);
            };
            trt.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                controlToSet.Choix = noRFS;
                controlToSet.SetData(noRFS);
            };
            // The progress message goes to the hosting form, or to the main window when the
            // control is not yet placed on a form.
            trt.BeginExecute(container ?? WindowsManager.Manager.MainWindow);
        }

        /// <summary>
        /// Does the reverse of SetRFSByCode: resolves a number to its code in the background, then
        /// passes it to callback on completion. codeRFS starts empty, so the callback gets "" if
        /// the lookup never assigns it. An empty number returns without calling the callback.
        /// </summary>
        private void GetCodeFromControl(string noRFS, GetCodeFromControlCallBack callback)
        {
            if (string.IsNullOrEmpty(noRFS)) return;
            string codeRFS = "";
            //Define in which form-container we want to write our progress message
            Form container = this.FindForm();
            Traitment trt = new Traitment();
            trt.TraitmentProc += delegate (Traitment src, ProgressStats stats)
            {
                codeRFS = RFSMain.GetCode(src, noRFS);
            };
            trt.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                callback(codeRFS);
            };
            trt.BeginExecute(container ?? WindowsManager.Manager.MainWindow);
        }
        #endregion

        /// <summary>
        /// Maps the positional columns of the loaded row onto the controls. The indexes must match
        /// the column order of the query issued by the base class.
        /// </summary>
        protected override void ReceiptSQLData(string[] SqlDatas)
        {
            base.ReceiptSQLData(SqlDatas);
            this.avRechFileVendeur.Choix = SqlDatas[0];
            this.avRechFileMagRef.Choix = SqlDatas[1];
            this.vTextBoxNomSite.Text = SqlDatas[4];
            this.vTextBoxDomainName.Text = SqlDatas[7];
            vComboBoxPresentationStock.SelectedIndex = Convert.ToInt32(SqlDatas[10]);
            vNumericUpDownCaisse.ValueInt = Convert.ToInt32(SqlDatas[18]);
            this.avRechFileTCarte.Choix = SqlDatas[13];
            int smrNo = Convert.ToInt32(SqlDatas[15]);
            string Xml = SqlDatas[24];
            // An empty XML column, or XML that fails to load, gives a default PrestaShopXmlConfig.
            // Only a config that loaded successfully goes through Init.
            if (Xml != "")
            {
                _CurrentCfg = SerializableXml<PrestaShopXmlConfig>.LoadFromXMLWithError(Xml);
                if (_CurrentCfg == null) _CurrentCfg = new PrestaShopXmlConfig();
                else _CurrentCfg.Init();
            }
            else _CurrentCfg = new PrestaShopXmlConfig();

            // The UI is refreshed only after _CurrentCfg is final. Reset and Resync are enabled
            // because an existing record is now open.
            this.PushConfigToUI();
            vButtonReset.Enabled = true;
            vButtonResync.Enabled = true;
        }

        /// <summary>
        /// Runs every check without stopping at the first failure, so all invalid controls get
        /// flagged in one pass. The site name counts as empty when it is blank or whitespace only.
        /// </summary>
        protected override bool CheckData()
        {
            bool ret = true;
            if (this.vTextBoxNomSite.Text.Trim().Length < 1)
            {
                new VCtrlHotSpot(this.vTextBoxNomSite, (int)AppHotPointInfo.aideTitreSite);
                ret = false;
            }
            if (!this.avRechFileMagRef.CheckMustExist(true)) ret = false;
            if (!this.avRechFileTCarte.CheckMustExist(true)) ret = false;
            if (!this.avRechFileVendeur.CheckMustExist(true)) ret = false;
            return ret;
        }

        /// <summary>
        /// Only trims the domain text and writes it back to the box; nothing else about the URL is
        /// changed here.
        /// </summary>
        private void CheckURL()
        {
            string url = this.vTextBoxDomainName.Text;
            this.vTextBoxDomainName.Text = url.Trim();
        }

        protected override RepGestionBase.Replication.Instruction InstructionAdd()
        {
            // Collect must run before the call below, because _CurrentCfg.ToXml() is evaluated
            // among the arguments and would otherwise serialize stale settings.
            this.Collect();
            // The site name and domain are lowercased before storage. The serialized config is
            // passed in the url_site slot and the API key in ws_auth.
            RepGestionBase.Replication.InstructionInsert Req = GestionBase.Add.SiteInternet(
                avRechFileVendeur.Choix, //string vendeur,
                0, // int client,
                "%nil%", //string carte_fidelite, 
                vNumericUpDownCaisse.ValueInt, //int tarif,
                avRechFileMagRef.Choix, // string magasin_ref,
                avRechFileTCarte.Choix, //string tcarte,
                "%nil%", //string node,
                "fr", //string langue,
                vTextBoxNomSite.Text.ToLower(), //string titre_site,
                "", //string cms_design, 
                "", //string richtext,
                "", //string meta_description, 
                "", // string meta_keywords, 
                vTextBoxDomainName.Text.ToLower(), //string domain_name,
                0, //int id_site, 
                0, //int id_node,
                vComboBoxPresentationStock.SelectedIndex, //int presentation_stock,
                "%nil%", //string code_rfs,
                "", //string budget,
                30, //int multiype,
                "", //string filter,
                _CurrentCfg.ToXml(), // string url_site, 
                vTextBoxAPIKey.Text//string ws_auth 
                 );

            // Adds the site_type column with value 2 to the insert. InstructionUpdate does not add
            // it again.
            Req.Fields.Add(new RepGestionBase.Replication.Field("site_type", 2)); // site_type
            return Req;
        }

        protected override RepGestionBase.Replication.Instruction InstructionUpdate(string reference)
        {
            // Like InstructionAdd, this collects the screen first so the XML passed below matches
            // what the user sees, and it targets the row identified by reference.
            this.Collect();
            return GestionBase.Update.SiteInternet(
                avRechFileVendeur.Choix, //string vendeur,
                0, // int client,
                vNumericUpDownCaisse.ValueInt, //int tarif,
                "%nil%", //string carte_fidelite, 
                avRechFileMagRef.Choix, // string magasin_ref,
                avRechFileTCarte.Choix, //string tcarte,
                "%nil%", //string node,
                "fr", //string langue,
                vTextBoxNomSite.Text.ToLower(), //string titre_site,
                "", //string cms_design, 
                "", //string richtext,
                "", //string meta_description, 
                "", // string meta_keywords, 
                vTextBoxDomainName.Text.ToLower(), //string domain_name,
                0, //int id_site, 
                0, //int id_node,
                vComboBoxPresentationStock.SelectedIndex, //int presentation_stock,
                "", //string code_rfs,
                "%nil%", //string budget,
                30, //int multiype,
                "", //string filter,
                _CurrentCfg.ToXml(), // string url_site, 
                vTextBoxAPIKey.Text, //string ws_auth 
                reference); //string reference
        }

        protected override RepGestionBase.Replication.Instruction InstructionDelete(string reference, string Quarantaine)
        {
            // Forwards the record reference and the quarantine argument unchanged.
            return GestionBase.Delete.SiteInternet(
                reference, //noSiteInternet
                 Quarantaine //transit
                 );
        }

        #region Evènements

        private void schemaTextBoxTitreSite_TextChanged(object sender, EventArgs e)
        {

        }

        private void vTextBoxDomainName_Validated(object sender, EventArgs e)
        {
            CheckURL();
            // Reloads the PrestaShop cache only when no cache exists or its URL differs from the
            // domain plus "/api/".
            if (_CurrentCache == null || vTextBoxDomainName.Text + "/api/" != _CurrentCache.URL)
            {
                _CurrentCfg.URL = vTextBoxDomainName.Text + "/api";
                ReloadPrestaShopCache();
            }
        }

        /// <summary>
        /// Keeps exactly one blank row available for typing a new payment mapping. A row is added
        /// when the list is empty or when the last row's first cell is filled. A blank last row
        /// means nothing is added.
        /// </summary>
        private void ControlReglsNewLine()
        {
            if (blistViewRegls.Items.Count > 0)
            {
                string last = blistViewRegls.Items[blistViewRegls.Items.Count - 1].data[0].donnee as string;
                if (last != null && last != "")
                {
                    blistViewRegls.Items.Add(new BListViewItem(new BListViewModule[2]));
                }
            }
            else
            {
                blistViewRegls.Items.Add(new BListViewItem(new BListViewModule[2]));
            }
        }

        private void vTextBoxAPIKey_Validated(object sender, EventArgs e)
        {
            // Same rule as the domain: the cache is rebuilt only when none exists or its key
            // differs from the box.
            if (_CurrentCache == null || vTextBoxAPIKey.Text != _CurrentCache.KEY)
            {
                _CurrentCfg.APIKey = vTextBoxAPIKey.Text;
                ReloadPrestaShopCache();
            }
        }

        private void ReloadPrestaShopCache()
        {
            // Returns quietly while the URL or API key has never been set in the config.
            if (_CurrentCfg == null || _CurrentCfg.URL == null || _CurrentCfg.APIKey == null) return;
            CurrentPrestaCache cache = new CurrentPrestaCache();
            cache.URL = _CurrentCfg.URL;
            cache.KEY = _CurrentCfg.APIKey;
            // The connection test is started only when both the URL and the key are non-blank.
            // With a blank value the new cache is still stored below, just without being loaded.
            if (cache.URL.Trim() != "" && cache.KEY.Trim() != "")
            {
                vLabelProgress.Text = "Vérification liaison...";
                Traitment pgr = new Traitment(vLabelProgress.Text);
                pgr.QuietTime = 1;
                pgr.TraitmentProc += delegate (Traitment src, ProgressStats stats)
                {
                    // Any state other than Ok is raised as an exception, so the completion handler
                    // below sees it through pgr.Exception.
                    PrestaShopCacheState st = cache.Load();
                    if (st != PrestaShopCacheState.Ok) throw new Exception("Connexion impossible: impossible de charger le cache - code erreur: " + st.ToString());
                };
                pgr.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    // On failure the user is told, the cache is cleared and LoadPrestaShopCache is
                    // called.
                    if (pgr.Exception != null)
                    {
                        if (pgr.Exception is LienSGBDM.SgbdmMessageException) MessageBox.Show("Connexion impossible", "Impossible de se connecter à PrestaShop: " + pgr.Exception.Message);
                        else MessageBox.Show("Connexion impossible", "Impossible de se connecter à PrestaShop: " + pgr.Exception.GetType().Name + ": " + pgr.Exception.Message);
                        _CurrentCache = null;
                        LoadPrestaShopCache();
                    }
                };
                pgr.BeginExecute(this.FindForm() ?? WindowsManager.Manager.MainWindow);
            }
            // The cache is stored without waiting for the outcome of the load. The failure path
            // above is what sets it back to null.
            _CurrentCache = cache;

        }

        /// <summary>
        /// Brings enabled states and texts in line with the current choices, and is called from
        /// each option's change handler.
        /// </summary>
        private void CheckUICoherence()
        {
            // Reset is allowed only for a record that already has a non-empty reference.
            vButtonReset.Enabled = (_Reference != null && (_Reference as string) != "");
            vLabel12.Enabled = vRadioButton2.Checked; vNumericUpDownCat.Enabled = vRadioButton2.Checked;
            vGroupBoxClassif.Enabled = vCheckBoxHandleClassif.Checked;
            switch ((PrestaShopCatalogMethod)avComboBoxEnumMethodStock.SelectedItem)
            {
                case PrestaShopCatalogMethod.NoCombinationsForEachMatrix:
                    vExplainationsMethod.Text = @"Les modèles avec déclinaisons donnent lieu à une classification sous PrestaShop d'un produit décliné en plusieurs combinaisons; ceux sans déclinaisons ni tailles sont exportés directement sous forme de produit, sans combinaison."; break;
                case PrestaShopCatalogMethod.SomeCombinationsForEachMatrix:
                    vExplainationsMethod.Text = @"Tous les modèles, avec ou sans déclinaisons et tailles sont exportés sous PrestaShop sous forme d'un produit avec une ou plusieurs combinaisons."; break;
                case PrestaShopCatalogMethod.OneSizeAndColor:
                    vExplainationsMethod.Text = @"Toutes les déclinaisons des modèles sont exportées sous PrestaShop sous forme de produit sans combinaison, un produit par couleur et par taille."; break;
                default:
                    vExplainationsMethod.Text = ""; break;
            }
            // Automatic family and department mapping is offered only when the first radio button
            // is chosen, which is the case Collect stores as category index 0.
            vCheckBoxBindFamille.Enabled = vCheckBoxBindRayon.Enabled = vRadioButton1.Checked;
            // Also makes sure the payment list keeps its trailing blank row.
            ControlReglsNewLine();
        }

        private void avComboBoxEnumMethodStock_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckUICoherence();
        }

        private void vRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            CheckUICoherence();
        }

        private void vRadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            CheckUICoherence();
        }

        private void vCheckBoxHandleClassif_CheckedChanged(object sender, EventArgs e)
        {
            CheckUICoherence();
        }

        private void avRechFileRFSPort_AvValidated(object sender, EventArgs e)
        {
        }

        private void avRechFileRFSEmballage_AvValidated(object sender, EventArgs e)
        {

        }

        private void avRechFileRFSEquilibrage_AvValidated(object sender, EventArgs e)
        {

        }

        private void avRechFileRFSPort_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
        {
            // Stores the code, not the number shown in the control, in the config. It arrives
            // asynchronously through the callback.
            GetCodeFromControl(avRechFileRFSPort.Choix,
                        delegate (string code)
                        {
                            _CurrentCfg.CodeRFSFraisDePort = code;
                        });
        }

        private void avRechFileRFSEmballage_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
        {
            GetCodeFromControl(avRechFileRFSEmballage.Choix,
                        delegate (string code)
                        {
                            _CurrentCfg.CodeRFSFraisEmballage = code;
                        });
        }

        private void avRechFileRFSEquilibrage_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
        {
            GetCodeFromControl(avRechFileRFSEquilibrage.Choix,
            delegate (string code)
            {
                _CurrentCfg.CodeRFSDivers = code;
            });
        }

        /// <summary>
        /// After each edit, a new blank row is added if the user just filled the last one.
        /// </summary>
        private void blistViewRegls_ValideEdit(object sender, EventArgsEdit e)
        {
            ControlReglsNewLine();
        }

        private void vButtonReset_Click(object sender, EventArgs e)
        {
            // Requires explicit Yes confirmation before anything is deleted.
            if (System.Windows.Forms.MessageBox.Show("La réinitialisation totale n'est prévue que pour le cas où vous réinstalleriez votre site PrestaShop. N'exécutez cette fonction sous aucun autre prétexte. Etes-vous sûr de vouloir tout réinitialiser ?", "ATTENTION", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Deletes the category mappings that belong to the map named "PrestaShop-"
                // followed by this record's reference, but keeps rows named sous-famille, famille
                // or rayon. Single quotes in the reference are doubled so the value stays a valid
                // SQL literal.
                RepGestionBase.Replication.Instruction inst = new RepGestionBase.Replication.InstructionDeleteWithCondition("mega_mappage_category", string.Format("no_mega_mappage_map IN (SELECT no_mega_mappage_map FROM mega_mappage_map WHERE nom = 'PrestaShop-{0}') AND nom NOT IN ('sous-famille', 'famille', 'rayon')", Convert.ToString(_Reference).Replace("'", "''")
                        ), false);
                SGBDM.SendToReplicateur(this.FindForm(), "Réinitialisation en cours", RepCommon.Constantes.RepPriorities.RepliPriDatabase, null, RepCommon.Constantes.JobTypes.ExecuteNonQueryString, inst);
            }
        }

        private void avRechFileRFSEquilibrage_DataValidated(object sender, EventArgs e)
        {
            // Validating the control by typing follows the same path as selecting by button, so
            // both ways of choosing keep the config code in sync.
            GetCodeFromControl(avRechFileRFSEquilibrage.Choix,
            delegate (string code)
            {
                _CurrentCfg.CodeRFSDivers = code;
            });
        }

        private void avRechFileRFSPort_DataValidated(object sender, EventArgs e)
        {
            GetCodeFromControl(avRechFileRFSPort.Choix,
                        delegate (string code)
                        {
                            _CurrentCfg.CodeRFSFraisDePort = code;
                        });
        }

        private void avRechFileRFSEmballage_DataValidated(object sender, EventArgs e)
        {
            GetCodeFromControl(avRechFileRFSEmballage.Choix,
                        delegate (string code)
                        {
                            _CurrentCfg.CodeRFSFraisEmballage = code;
                        });
        }

        private void vButtonResync_Click(object sender, EventArgs e)
        {
            // Resync needs a saved record, because the configuration is rebuilt from its
            // reference, which must parse as a 64-bit integer.
            if (_Reference != null && (_Reference as string) != "")
            {
                Traitment pgr = new Traitment("Programmation de la synchronisation en cours");
                pgr.TraitmentProc += delegate (Traitment src, ProgressStats stats)
                {
                    ContexteFrontEnd ContexteM = new ContexteFrontEnd(src);
                    // Builds its configuration from the record reference and does not receive
                    // _CurrentCfg, so unsaved edits on the screen are not passed to the resync.
                    PrestaShopWebSiteConfiguration cfg = new PrestaShopWebSiteConfiguration(ContexteM, Convert.ToInt64(_Reference.ToString()));
                    // The stored UseLinkAPI flag decides the path: the link API resyncs everything
                    // directly, otherwise the web service plans a full resync.
                    if (cfg.Config.UseLinkAPI)
                    {
                        piu_iCatalog.PrestaShop.LinkApi.LinkApi Plan = new piu_iCatalog.PrestaShop.LinkApi.LinkApi(ContexteM, cfg);
                        Plan.ResyncAll(ContexteM, true, true, true);
                    }
                    else
                    {
                        PrestaShopWebService Plan = new PrestaShopWebService(ContexteM, cfg, true);
                        Plan.PlanResyncAll();
                    }
                };
                pgr.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    // Any failure in the background work is only reported to the user with its
                    // message.
                    if (pgr.Exception != null) MessageBox.Show(pgr.Exception.Message);
                };
                pgr.BeginExecute(this.FindForm());
            }
        }
        private void vTextBoxAPIKey_TextChanged(object sender, EventArgs e)
        {

        }

        private void vTextBoxDomainName_TextChanged(object sender, EventArgs e)
        {

        }
        #endregion

        #region Code généré par le Concepteur de formulaire Win

        /// <summary>
        /// Libérer les ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization; the base class is always disposed afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
