/*
 * A Windows Forms control for viewing and editing ideal stock quantities, with one row per store
 * and criterion and one column per size label of the loaded size grid. A background job locks a
 * mutex and loads the shared ManageStockI model. Its completion handler sets which stores are
 * active and regenerates the list, and the list calls BuildBrowseQte to build the columns and
 * rows. Cell edits, automatic entry, the context-menu copy operations and quantity-grid import all
 * write through CreateOrUpdateQteIdeale, raise the modification flags and regenerate the list.
 * SauveRef captures the entered quantities, and Enregistrer saves the model, sends the resulting
 * instructions to the replicator and can apply the same entries to further criteria.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using BaseSetup;
using Browse;
using Listes;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using DesignProgress;
using GestionBase;
using static GestionBase.ClassWrite;
using static GestionBase.ClassWrite.StuctureTable;
using LienSGBDM;
using logger;
using LoadResources;
using Parametre;
using norteRo.StockMini;
using SelectionUniversel;
using StockIdeal;
using TemplateObjet;
using VegaControl;
using VegaControl.Templates;
#endregion

#region Namespace
namespace StockIdeal
{
    #region BrowseStockIdeal
    /// <summary>
    /// The designer adds two fixed columns, the store column at index 0 and the total at index 1.
    /// The constructor then appends the size columns, so size columns always start at index 2,
    /// which the total and save loops rely on.
    /// </summary>
    public class BrowseStockIdeal : VUserControl
    {       
        #region Proprietes
        /// <summary>
        /// Hidden from the designer's property grid. Edits set it to true and a completed load sets
        /// it back to false.
        /// </summary>
        [Browsable(false)]
        public bool HasBeenAModification
        {
            get
            {
                return _bHasBeenAModification;
            }
            set 
            {
                _bHasBeenAModification = value;
            }
        }

        /// <summary>
        /// Optional companion control. When it is set, each place that changes HasBeenAModification
        /// mirrors the value onto it.
        /// </summary>
        public AvListeRecherCriteres AvListeRecherCriteres
        {
            get { return _AvListeRecherCriteres; }
            set { _AvListeRecherCriteres = value; }
        }
        #endregion

        #region Methods

        #region STOCK IDEAL
        #region Chargements

        /// <summary>
        /// Job for the current load. Each call to LoadBrowseStockIdeal cancels it and replaces it
        /// with a new job.
        /// </summary>
        DesignProgress.Traitment _LoadingStockI = new Traitment();
        /// <summary>
        /// Lets only one load job at a time fill _StockIdeal, so a cancelled job that is still
        /// running cannot overlap the next one.
        /// </summary>
        readonly Object _LoadingStockIGeneralMutex = new Object();
        /// <summary>
        /// In-memory model shared by loading, list building, edits and saving. ResetBrowse replaces
        /// it, which drops any unsaved quantities.
        /// </summary>
        ManageStockI _StockIdeal = new ManageStockI();


        /// <summary>
        /// Starts an asynchronous reload of the model for one criterion or model number. The window
        /// given here is also stored in _ParentWindow.
        /// </summary>
        public void LoadBrowseStockIdeal(VForm windowToBlock, string No_CritMod)
        {
            // The old job is cancelled with a system abort. LoadingStockI_TraitmentComplete
            // recognises that abort and marks it handled, so no error reaches the user.
            _LoadingStockI.SystemCancel();

            _ParentWindow = windowToBlock;

            _LoadingStockI = new Traitment();
            _LoadingStockI.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                // The lock is taken before the try block, so the finally block calls Exit only
                // after the lock was actually acquired.
                Source.CancelableEnterMonitor(_LoadingStockIGeneralMutex);
                try
                {
                    _StockIdeal.LoadFromCritMod(new ContexteFrontEnd(Source), No_CritMod);
                }
                finally
                {
                    // The mutex is released even if loading throws, so the next load is not
                    // blocked.
                    System.Threading.Monitor.Exit(_LoadingStockIGeneralMutex);
                }
            };
            _LoadingStockI.TraitmentComplete += LoadingStockI_TraitmentComplete;
            _LoadingStockI.QuietTime = 1000;
            _LoadingStockI.BeginExecute(windowToBlock);
        }




        /// <summary>
        /// Parameterless wrapper so BuildColumns fits the ThreadStart delegate that BuildBrowseQte
        /// passes to Form.Invoke.
        /// </summary>
        private void InvokeGenerateColums()
        {
            BuildColumns(_ColonnesTailles);
        }

        #endregion
        #endregion

        /// <summary>
        /// Builds the size headers in three passes: clear every header, place each size label at
        /// column index Ordre - 1, then hide the columns that are still untitled. Example: with 10
        /// size columns and labels of Ordre 1, 2 and 3, columns 0 to 2 get titles and columns 3 to
        /// 9 are hidden. A label whose Ordre is above the column count is dropped.
        /// </summary>
        private void BuildColumns(BColumnHeader[] TColumnHeader)
        {
            // With no size grid loaded, nothing is changed and the headers keep their previous
            // state.
            if (_StockIdeal.GrilleTaille != null && _StockIdeal.GrilleTaille.LibTailles != null)
            {
                // Redrawing is suspended during the rebuild, and the finally block resumes it even
                // if a step throws.
                browseQte.BeginUpdate();
                try
                {
                    //On Dispose les colonnes pour les préparer a la mise à jour
                    for (int y = 0; y < TColumnHeader.Length; y++)
                    {
                        // An empty Text is the marker the third pass uses to hide a column.
                        TColumnHeader[y].Text = "";
                        TColumnHeader[y].ColAlign = System.Drawing.ContentAlignment.MiddleRight;
                        TColumnHeader[y].Tag = null;
                        TColumnHeader[y].ColonneEdit = true;
                    }
                    //on initialise les colonnes avec les valeurs de tailles 
                    for (int y = 0; y < _StockIdeal.GrilleTaille.LibTailles.Count; y++)
                    {
                        //Plusieurs cas possibles
                        //1) le nombre de libellés possible est inférieur au nombre de colonnes, on ajoute juste les libellés les uns après les autres
                        if (_StockIdeal.GrilleTaille.LibTailles[y].Ordre <= TColumnHeader.Length)
                        {
                            // The Tag keeps the TLibTaille object. BuildBrowseQte,
                            // ValideChampSaisie and SauveRef use it to map a column back to a
                            // size.
                            TColumnHeader[_StockIdeal.GrilleTaille.LibTailles[y].Ordre - 1].Text = _StockIdeal.GrilleTaille.LibTailles[y].Libelle.ToUpper();
                            TColumnHeader[_StockIdeal.GrilleTaille.LibTailles[y].Ordre - 1].Tag = _StockIdeal.GrilleTaille.LibTailles[y];
                        }
                    }
                    //Une fois les colonnes préparées on montre celle qui doivent l'être
                    for (int y = 0; y < TColumnHeader.Length; y++)
                    {
                        // Only columns that received a label in the second pass are shown.
                        if (TColumnHeader[y].Text == "")
                        {
                            TColumnHeader[y].Cacher();
                        }
                        else
                        {
                            TColumnHeader[y].Montrer();
                        }
                    }
                }
                finally
                {
                    browseQte.EndUpdate();
                }
            }
        }
        /// <summary>
        /// List generation thread procedure, set through browseQte.ThreadStart. It adds one row for
        /// each store and criterion pair that passes the two filters, and an empty filter lets
        /// every value through.
        /// </summary>
        private void BuildBrowseQte(ref BListViewItem Selected, BListViewItemCollection Items)
        {
            try
            {
                // Columns must be built on the form's thread, and synchronously, because the row
                // loop below finds each size cell through the column Tags.
                this.FindForm().Invoke(new System.Threading.ThreadStart(InvokeGenerateColums));
                // Same lock object as ApresGenerationList, EvColonneEdit and
                // EvAvantSelectedIndexChanged, so totals and filters are not read while rows are
                // being added.
                lock (browseQte)
                {
                    BListViewItem _toAdd = null;

                    // Rem: KeyValuePair => string = No_Magasin  et Magasin = no magasin, libellé, ville, code société, libellé société
                    foreach (KeyValuePair<string, Magasin> _Mag in _StockIdeal.MagasinsList)
                    {
                        // An empty store filter means every store of the model gets rows.
                        if ((_FilterNoMag == "") || _FilterNoMag == _Mag.Key)
                        {
                            foreach (SCritMod _scritmod in _StockIdeal.Modele.CritMods)
                            {
                                // An empty criterion filter means every criterion of the model
                                // gets a row for this store.
                                if ((_FilterNoCrit == "") || _FilterNoCrit == _scritmod.No_Interne)
                                {
                                    // Each row gets one cell per column, including hidden size
                                    // columns.
                                    _toAdd = new BListViewItem(browseQte.Columns.Count);
                                    // The store cell holds an array of display fields for the
                                    // store.
                                    _toAdd.data[0].donnee = new object[] { _Mag.Value.OrderMagasin, _Mag.Value.Code_Magasin,
                                                                           _Mag.Value.Libelle, _Mag.Value.Ville, 
                                                                           _Mag.Value.Libelle_Societe};
                                    // These two Tags are what the menu, validation and grid
                                    // handlers read back to build a CleArticle.
                                    _toAdd.data[0].Tag = _Mag.Key;// No_Magsin
                                    _toAdd.data[1].Tag = _scritmod.No_Critmod; // No_Critmod
                                    // Sets every size cell to 0. Size cells are the last
                                    // _ColonnesTailles.Length cells, so with 2 fixed columns and
                                    // 10 sizes this fills cells 2 to 11.
                                    for (int y = 0; y < Parametre.CurrentUser.Params.Comportement.NombreMaxTaille; y++)
                                        _toAdd.data[browseQte.Columns.Count - _ColonnesTailles.Length + y].donnee = (object)0;

                                    // Generation de la reference
                                    List<StockArticle> StockRec = _StockIdeal.GetArticlesFromCritMag(_scritmod.No_Critmod, _Mag.Key);
                                    // Running total of the ideal quantities placed in this row,
                                    // written to the Total cell.
                                    int stotal = 0;
                                    foreach (StockArticle articleReference in StockRec)
                                    {
                                        // Determination de l'indice de la colonne
                                        for (int ncol = browseQte.Columns.Count - 1; ncol >= 0; ncol--)
                                        {
                                            // Scans the columns from right to left for the one
                                            // whose size label matches the article's size. An
                                            // article with no matching column is neither shown nor
                                            // counted.
                                            if (browseQte.Columns[ncol].Tag != null && browseQte.Columns[ncol].Tag is TLibTaille && ((TLibTaille)browseQte.Columns[ncol].Tag).No_Interne == articleReference.Key.NoLibTaille)
                                            {
                                                _toAdd.data[ncol].donnee = articleReference.StockIdeal;
                                                stotal += articleReference.StockIdeal;
                                                break;
                                            }
                                        }
                                    }
                                    // Cell 1 is the Total column.
                                    _toAdd.data[1].donnee = stotal;
                                    Items.Add(_toAdd);
                                }
                            }
                        }
                    }
                    // Opens the first cell for editing once all rows are added.
                    browseQte.EditPremiereCase();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the list keeps whatever rows were added
                // before the failure.
                ULog.AppLog.Critical(ex);
            }
        }

        /// <summary>
        /// Remet le BrowseStockIdeal à zéro
        /// </summary>
        public void ResetBrowse()
        {
            //Raz de la liste
            this.browseQte.Items.Clear();
            //Raz du magasin
            this.avMagasinQTe.SetHome();
            //Réinitialisation du StockIdeal
            _StockIdeal = new ManageStockI();
        }


        /// <summary>
        /// Entering the control moves focus straight to the grid and opens its first cell for
        /// editing.
        /// </summary>
        private void BrowseStockIdeal_Enter(object sender, EventArgs e)
        {
            browseQte.Focus();
            browseQte.EditPremiereCase();
        }

        /// <summary>
        /// After each generation, the store filter is synced again from the selector unless its
        /// "all stores" check is set.
        /// </summary>
        private void browseQte_ApresGenerationList(object sender, EventArgs e)
        {
            lock (browseQte)
            {
                if (!avMagasinQTe.Checked)
                    _FilterNoMag = avMagasinQTe.Choix;
            }
        }

        /// <summary>
        /// Checked on the store selector means all stores, which maps to an empty filter. Otherwise
        /// the filter becomes the chosen store, and the list is regenerated synchronously.
        /// </summary>
        private void avMagasinQTe_DataChanged(object sender, EventArgs e)
        {
            if (avMagasinQTe.Checked)
                _FilterNoMag = "";
            else
                _FilterNoMag = avMagasinQTe.Choix;

            browseQte.ActiveFocus = false;
            browseQte.GeneListeNonThread();
            browseQte.EditPremiereCase();
            // Sends Alt+B, which ProcessCmdKey turns into focusing the grid.
            SendKeys.Send("%b");
        }

        /// <summary>
        ///  click sur le bouton appliquer des saisies automatiques
        /// </summary>
        private void vButtonSaisieAuto_Click(object sender, EventArgs e)
        {
            // Zero and negative values are refused with a hotspot message, and nothing is changed.
            if (vNumericUpDownQteAuto.Value <= 0)
            {
                new VCtrlHotSpot(vNumericUpDownQteAuto, "Quantité ou pourcentage invalide");
            }
            else
            {
                List<StockArticle> StockRec = _StockIdeal.GetArticlesFromCritMag(_FilterNoCrit, _FilterNoMag);
                foreach (StockArticle art in StockRec)
                {
                    // In fixed mode this value is used as it is. Convert.ToInt32 rounds a
                    // fractional entry to the nearest integer, with ties going to the even value.
                    int qte= Convert.ToInt32(vNumericUpDownQteAuto.Value);

                    if (vRadioButtonPercentStock.Checked)
                    {
                        // Percentages round up. Example: 20% of 10 in stock gives Math.Ceiling(20
                        // * 10 / 100.0) = 2, and 15% of 7 gives Math.Ceiling(1.05) = 2. A stock of
                        // 0 gives 0.
                        qte = Convert.ToInt32(Math.Ceiling(qte * art.Stock / 100.0));
                    }
                    else
                    {
                        if (vRadioButtonPercentVentes.Checked)
                        {
                            qte = Convert.ToInt32(Math.Ceiling(qte * art.QteVendue / 100.0));
                        }
                    }
                    // The key is rebuilt from the article's criterion, store and size, so each
                    // listed article gets its own computed quantity.
                    _StockIdeal.CreateOrUpdateQteIdeale(new CleArticle(art.Key.NoCritmod, art.No_Magasin, art.Key.NoLibTaille), qte);
                }

                // The model now holds changes that are not saved, so both flags are raised before
                // the list is redrawn.
                _bHasBeenAModification = true;
                if (_AvListeRecherCriteres != null)
                    _AvListeRecherCriteres.HasBeenAModification = true;
                browseQte.ActiveFocus = false;
                browseQte.GeneListeNonThread();
            }
        }

        /// <summary>
        ///  click sur le radio bouton de type saisies automatiques : % vente
        /// </summary>
        private void vRadioButtonPercentVentes_CheckedChanged(object sender, EventArgs e)
        {
            // Updates the explanation text for percentage-of-sales mode.
            this.vExplainationsQteAuto.Text = LoadPack.Translate("Applique une quantité calculée en pourcentage des ventes aux articles existants affichés ci-dessous.\nPar ex : 10 articles vendus, 20% saisi, 2 sera alors le stock d'alerte.");
        }

        /// <summary>
        ///  click sur le radio bouton de type saisies automatiques : % stock
        /// </summary>
        private void vRadioButtonPercentStock_CheckedChanged(object sender, EventArgs e)
        {
            // Updates the explanation text for percentage-of-stock mode.
            this.vExplainationsQteAuto.Text = LoadPack.Translate("Applique une quantité calculée en pourcentage du stock aux articles existants affichés ci-dessous.\nPar ex : 10 articles en stock, 20% saisi, 2 sera alors le stock d'alerte.");
        }

        /// <summary>
        ///  click sur le radio bouton de type saisies automatiques : quantité fixe
        /// </summary>
        private void vRadioButtonQteFixe_CheckedChanged(object sender, EventArgs e)
        {
            // Updates the explanation text for fixed-quantity mode.
            this.vExplainationsQteAuto.Text = LoadPack.Translate("Applique un stock d'alerte fixe aux articles existants affichés ci-dessous.");
        }

        /// <summary>
        ///  click sur le menu contextuel : le critère dans tous les magasins
        /// </summary>
        private void vMenuItemQtesOneCritInEachMag_Click(object sender, EventArgs e)
        {
            // Acts only when a row is selected. The criterion comes from the Tag of cell 1 and the
            // store from the Tag of cell 0.
            if (browseQte.SelectValide())
            {
                string nomode = Convert.ToString(browseQte.Items[browseQte.Selected].data[1].Tag);
                string nomag = Convert.ToString(browseQte.Items[browseQte.Selected].data[0].Tag);

                Traitment traitmentMakeSame = new Traitment(LoadPack.Translate("Application des valeurs"));
                traitmentMakeSame.TraitmentComplete += makeSameTraitment_TraitmentComplete;
                traitmentMakeSame.TraitmentProc += makeSameTraitment_TraitmentProc;
                // Context order is mode code, criterion, store. makeSameTraitment_TraitmentProc
                // reads the items in that order, and mode 1 is "one criterion in every store".
                traitmentMakeSame.BeginExecute(this.FindForm(), 1, nomode, nomag);
            }
        }

        /// <summary>
        ///  click sur le menu contextuel : tous les critères dans le magasin
        /// </summary>
        private void vMenuItemQtesAllCritInOneMag_Click(object sender, EventArgs e)
        {
            if (browseQte.SelectValide())
            {
                string nomode = Convert.ToString(browseQte.Items[browseQte.Selected].data[1].Tag);
                string nomag = Convert.ToString(browseQte.Items[browseQte.Selected].data[0].Tag);

                Traitment traitmentMakeSame = new Traitment(LoadPack.Translate("Application des valeurs"));
                traitmentMakeSame.TraitmentComplete += makeSameTraitment_TraitmentComplete;
                traitmentMakeSame.TraitmentProc += makeSameTraitment_TraitmentProc;
                // Mode 2 is "all criteria in this store".
                traitmentMakeSame.BeginExecute(this.FindForm(), 2, nomode, nomag);
            }
        }

        /// <summary>
        ///  click sur le menu contextuel : tous les critères dans le tous magasins
        /// </summary>
        private void vMenuItemQtesAllCritInEachMag_Click(object sender, EventArgs e)
        {
            if (browseQte.SelectValide())
            {
                string nomode = Convert.ToString(browseQte.Items[browseQte.Selected].data[1].Tag);
                string nomag = Convert.ToString(browseQte.Items[browseQte.Selected].data[0].Tag);

                Traitment traitmentMakeSame = new Traitment(LoadPack.Translate("Application des valeurs"));
                traitmentMakeSame.TraitmentComplete += makeSameTraitment_TraitmentComplete;
                traitmentMakeSame.TraitmentProc += makeSameTraitment_TraitmentProc;
                // Mode 3 is "all criteria in every store".
                traitmentMakeSame.BeginExecute(this.FindForm(), 3, nomode, nomag);
            }
        }

        /// <summary>
        ///  click sur le menu contextuel : toutes les tailles
        /// </summary>
        private void vMenuItemQtesAllTailles_Click(object sender, EventArgs e)
        {
            if (browseQte.SelectValide())
            {
                string nomode = Convert.ToString(browseQte.Items[browseQte.Selected].data[1].Tag);
                string nomag = Convert.ToString(browseQte.Items[browseQte.Selected].data[0].Tag);
                // Reads the current value of the cell-entry control at index 1, the same control
                // that ValideChampSaisie parses.
                int nbunits = Convert.ToInt32(browseQte.ControlSaisies[1].Donnee);

                Traitment traitmentMakeSame = new Traitment(LoadPack.Translate("Application des valeurs"));
                traitmentMakeSame.TraitmentComplete += makeSameTraitment_TraitmentComplete;
                traitmentMakeSame.TraitmentProc += makeSameTraitment_TraitmentProc;

                // Mode 5 is the only mode that carries a fourth context item, the unit count.
                traitmentMakeSame.BeginExecute(this.FindForm(), 5, nomode, nomag, nbunits);
            }
        }

        /// <summary>
        ///  click sur le menu contextuel : toutes les cases vides
        /// </summary>
        private void vMenuItemQtesAllEmptyFields_Click(object sender, EventArgs e)
        {
            if (browseQte.SelectValide())
            {
                string nomode = Convert.ToString(browseQte.Items[browseQte.Selected].data[1].Tag);
                string nomag = Convert.ToString(browseQte.Items[browseQte.Selected].data[0].Tag);

                Traitment traitmentMakeSame = new Traitment(LoadPack.Translate("Application des valeurs"));
                traitmentMakeSame.TraitmentComplete += makeSameTraitment_TraitmentComplete;
                traitmentMakeSame.TraitmentProc += makeSameTraitment_TraitmentProc;
                // Mode 4 is "all empty fields".
                traitmentMakeSame.BeginExecute(this.FindForm(), 4, nomode, nomag);
            }
        }

        /// <summary>
        /// Gestion du processus d'application des quantités automatiques dans le magasin courant
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Stats"></param>
        void makeSameTraitment_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            // Dispatches on the mode code placed first in the context by the menu handlers: 1 is
            // one criterion in every store, 2 all criteria in one store, 3 all criteria in every
            // store, 4 empty fields, 5 all sizes. Any other code does nothing.
            switch (Convert.ToInt32(Source.ContextDatas[0]))
            {
              case 1:
                    _StockIdeal.MakeSameOneCritInEachMag(Source, (string)Source.ContextDatas[1], (string)Source.ContextDatas[2]);
                    break;
              case 2:
                    _StockIdeal.MakeSameAllCritInOneMag(Source, (string)Source.ContextDatas[1], (string)Source.ContextDatas[2]);
                    break;
              case 3:
                    _StockIdeal.MakeSameAllCritInEachMag(Source, (string)Source.ContextDatas[1], (string)Source.ContextDatas[2]);
                    break;
              case 4:
                    _StockIdeal.MakeSameAllEmptyFields(Source, (string)Source.ContextDatas[1], (string)Source.ContextDatas[2]);
                    break;
              case 5:
                    _StockIdeal.MakeSameAllTailles(Source, (string)Source.ContextDatas[1], (string)Source.ContextDatas[2], (int)Source.ContextDatas[3]);
                    break;
            }
        }

        /// <summary>
        /// Fin du processus d'application des quantités automatiques dans le magasin courant
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Error"></param>
        /// <param name="ExceptionHandled"></param>
        void makeSameTraitment_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            // The list is regenerated whether or not Error is set, so it shows whatever the model
            // holds.
            browseQte.ActiveFocus = false;
            browseQte.GeneListeNonThread();
        }

        /// <summary>
        /// Keyboard shortcuts shown in the menu texts. Ctrl+F5 to Ctrl+F9 trigger the matching menu
        /// items only while the grid has focus, and otherwise fall through to the base class. Alt+B
        /// always focuses the grid and consumes the key.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            switch ((int)keyData)
            {
                // Keys is a flags enum, so the modifier and key are combined as ints to form
                // constant case labels.
                case (int)Keys.Control | (int)Keys.F5:
                    if (browseQte.ContainsFocus)
                    {
                        vMenuItemQtesAllCritInEachMag.PerformClick();
                        return true;
                    }
                    break;
                case (int)Keys.Control | (int)Keys.F6:
                    if (browseQte.ContainsFocus)
                    {
                        vMenuItemQtesOneCritInEachMag.PerformClick();
                        return true;
                    }
                    break;
                case (int)Keys.Control | (int)Keys.F7:
                    if (browseQte.ContainsFocus)
                    {
                        vMenuItemQtesAllCritInOneMag.PerformClick();
                        return true;
                    }
                    break;
                case (int)Keys.Control | (int)Keys.F8:
                    if (browseQte.ContainsFocus)
                    {
                        vMenuItemQtesAllEmptyFields.PerformClick();
                        return true;
                    }
                    break;
                case (int)Keys.Control | (int)Keys.F9:
                    if (browseQte.ContainsFocus)
                    {
                        vMenuItemQtesAllTailles.PerformClick();
                        return true;
                    }
                    break;
                case (int)Keys.Alt | (int)Keys.B:
                    browseQte.Focus();
                    return true;
                default:
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region General

        /// <summary>
        /// Cleared after each completed load and set by every edit path.
        /// </summary>
        private bool _bHasBeenAModification = false;
        /// <summary>
        /// Size columns built once in the constructor, one per NombreMaxTaille. BuildColumns
        /// retitles them and shows or hides them for each grid.
        /// </summary>
        private BColumnHeader[] _ColonnesTailles;
        /// <summary>
        /// Holds the window passed to the last LoadBrowseStockIdeal call.
        /// </summary>
        private AvForm.VForm _ParentWindow;
        /// <summary>
        /// Store number that filters rows. An empty value means all stores.
        /// </summary>
        private string _FilterNoMag = "";
        /// <summary>
        /// Criterion filter. An empty value means all criteria.
        /// </summary>
        private string _FilterNoCrit = "";
        private AvListeRecherCriteres _AvListeRecherCriteres;
        #endregion

        #region Grille Quantitative

        /// <summary>
        /// Opens the quantity grid picker, filtered to the current size grid, and does nothing
        /// while no size grid is loaded. A selection starts ParamGestionQtes_OnSelect.
        /// </summary>
        private void menuGrilleQte_Click(object sender, EventArgs e)
        {
            if (_StockIdeal.GrilleTaille == null) return;

            ParamGestionQtes paramGestionQtes = new ParamGestionQtes();

            // Positionner le filtre
            paramGestionQtes.Filtre(_StockIdeal.GrilleTaille.No_Grille_Taille);

            paramGestionQtes.OnSelect += new Templates.ManagingParent.SelectEventHandler(ParamGestionQtes_OnSelect);
            // ferme la fenêtre enfant avant de rafaire l'origine
            paramGestionQtes.ApresParentReactive += new EventHandler(ParamGestionQtes_ApresParentReactive);
            // The picker is owned by this control's form. ApresParentReactive gives focus back to
            // the grid afterwards.
            paramGestionQtes.ShowOwned(this.FindForm());
        }

        /// <summary>
        /// Récupération des quantités d'une grille
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void ParamGestionQtes_OnSelect(object source, BrowseEventDataArgs e)
        {
            // The selected quantity grid number goes through ContextData into the job that reads
            // its rows.
            Traitment TGetGrilleQuantitative = new Traitment();
            TGetGrilleQuantitative.ContextData = e.ChampDeSelection;
            TGetGrilleQuantitative.TraitmentProc += new Traitment.TraitmentEventHandler(getGrilleQuantitative_TraitmentProc);
            TGetGrilleQuantitative.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(getGrilleQuantitative_TraitmentComplete);
            TGetGrilleQuantitative.BeginExecute(this.FindForm());
        }

        void getGrilleQuantitative_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            // Doubles single quotes so the number stays inside the SQL string literal. Example:
            // A'B becomes A''B.
            string nogrille = Convert.ToString(Source.ContextData).Replace("'", "''");
            // Column 0 is the size position and column 1 the quantity, read by GetInt32(0) and
            // GetInt32(1) in readerQte_DatasTraitment.
            string requete = string.Format("SELECT ordre, qt_liv FROM liste_grille_qte WHERE no_grille_qte = '{0}' ORDER BY ordre", nogrille);
            SQLDirectReader reader = new SQLDirectReader(SGBDM.ListeConnexions, requete);
            reader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(readerQte_DatasTraitment);
            reader.Execute(Source);
            // Hands the dictionary built by the reader to the job, so the completion handler can
            // read it.
            Source.ContextReturnData = reader.ContextReturnData;
        }

        private void readerQte_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            // Maps size position to quantity. A repeated position makes Dictionary.Add throw, and
            // a NULL column makes GetInt32 throw.
            Dictionary<int, int> valeurstrouvees = new Dictionary<int, int>();
            while (SqlDataResult.DataReader.Read())
            {
                // Checked once per row, so cancelling the job stops a long read.
                Reader.CancelCheck();
                valeurstrouvees.Add(SqlDataResult.DataReader.GetInt32(0), SqlDataResult.DataReader.GetInt32(1));
            }
            Reader.ContextReturnData = valeurstrouvees;
        }

        void getGrilleQuantitative_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            // If the read failed, nothing is applied.
            if (Error == null)
            {
                Dictionary<int, int> grilletrouvee = (Dictionary<int, int>)Source.ContextReturnData;

                // Uses the row selected when the job completes, not when the grid was picked.
                string nomag = Convert.ToString(browseQte.Items[browseQte.Selected].data[0].Tag);
                string nomode = Convert.ToString(browseQte.Items[browseQte.Selected].data[1].Tag);

                foreach (KeyValuePair<int, int> pair in grilletrouvee)
                {
                    // Each position is turned into a size number through the loaded size grid. A
                    // position missing from the grid yields an empty size number.
                    CleArticle cle = new CleArticle(nomode, nomag, GetNoTailleFromOrdre(pair.Key));
                    _StockIdeal.CreateOrUpdateQteIdeale(cle, pair.Value);
                }
                _bHasBeenAModification = true;
                if (_AvListeRecherCriteres != null)
                    _AvListeRecherCriteres.HasBeenAModification = true;
                browseQte.GeneListeNonThread();
            }
        }

        /// <summary>
        /// Linear search of the size labels. Returns the label's No_Interne for a matching Ordre,
        /// or an empty string when none matches.
        /// </summary>
        private string GetNoTailleFromOrdre(int ordre)
        {
            foreach (TLibTaille libtaille in _StockIdeal.GrilleTaille.LibTailles)
            {
                if (libtaille.Ordre == ordre)
                    return libtaille.No_Interne;
            }
            return "";
        }

        /// <summary>
        /// Gives focus back to the grid when the picker window closes and its parent becomes active
        /// again.
        /// </summary>
        private void ParamGestionQtes_ApresParentReactive(object sender, EventArgs e)
        {
            browseQte.Focus();
        }


        /// <summary>
        /// Validates an edited cell. A value that is not an integer sets Valide to false and
        /// rejects the entry. An unchanged value does nothing, and any other value is written to
        /// the model under (criterion, store, size).
        /// </summary>
        private void browseQte_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            Int32 realqte;
            if (!Int32.TryParse((browseQte.ControlSaisies[1].Donnee).ToString(), out realqte))
            {
                e.Valide = false;
                return;
            }
            else
            {
                Int32 oldqte = Convert.ToInt32(browseQte.Items[e.Ligne].data[e.Colonne].donnee);
                int newqte = realqte;

                if (oldqte != newqte)
                {
                    // The flags only need raising the first time, since nothing here clears them.
                    if (!_bHasBeenAModification)
                    {
                        _bHasBeenAModification = true;
                        if (_AvListeRecherCriteres != null)
                            _AvListeRecherCriteres.HasBeenAModification = true;
                    }
                    string nomag = Convert.ToString(browseQte.Items[e.Ligne].data[0].Tag);
                    string nomode = Convert.ToString(browseQte.Items[e.Ligne].data[1].Tag);
                    // The column Tag is the TLibTaille set by BuildColumns, so only titled size
                    // columns are editable targets.
                    string notaille = ((TLibTaille)browseQte.Columns[e.Colonne].Tag).No_Interne;
                    CleArticle cle = new CleArticle(nomode, nomag, notaille);
                    _StockIdeal.CreateOrUpdateQteIdeale(cle, newqte);
                }
            }
        }

        /// <summary>
        /// Recomputes the edited row's total from the text of every titled column from index 2 on.
        /// Example: cells showing 2, 0 and 3 give 5.
        /// </summary>
        private void browseQte_EvColonneEdit(object sender, EventArgsEdit e)
        {
            int cnt = 0;
            lock (browseQte)
            {
                for (int i = 2; i < browseQte.Columns.Count; i++)
                {
                    if (browseQte.Columns[i].Text != "")
                        cnt += int.Parse(browseQte.Items[e.Ligne].data[i].Text);
                }
                browseQte.Items[e.Ligne].data[1].donnee = cnt;
            }
        }

        /// <summary>
        /// Recomputes the total of the row being left before the selection moves. Nothing changes
        /// when there is no previously selected row.
        /// </summary>
        private void browseQte_EvAvantSelectedIndexChanged(object sender, CancelEventArgs e)
        {
            int cnt = 0;
            lock (browseQte)
            {
                for (int i = 2; i < browseQte.Columns.Count; i++)
                {
                    if (browseQte.Columns[i].Text != "" && browseQte.PreSelectedItem != null)
                        cnt += int.Parse(browseQte.PreSelectedItem.data[i].Text);
                }
                if (browseQte.PreSelectedItem != null) browseQte.PreSelectedItem.data[1].donnee = cnt;
            }
        }
        #endregion

        #region Traitements

        /// <summary>
        /// Recuperation des references qui ont été saisies
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, _Donnee_Ref> SauveRef()
        {
            // Builds one entry per row: the store number plus a map from size position to
            // quantity, taken from columns whose Tag is a size label and whose value is 0 or more.
            // Rows with no such value are left out. The result is keyed by store number, so two
            // rows for the same store make Add throw.
            Dictionary<string, _Donnee_Ref> liste = new Dictionary<string, _Donnee_Ref>();
            foreach (BListViewItem implem in browseQte.Items)
            {
                _Donnee_Ref toadd = new _Donnee_Ref();
                toadd.No_Magasin = Convert.ToString(implem.data[0].Tag);

                for (int i = 2; i < browseQte.Columns.Count; i++)
                {
                    TLibTaille libtaille = browseQte.Columns[i].Tag as TLibTaille;
                    // Untitled columns have a null Tag after BuildColumns, so only shown sizes are
                    // captured.
                    if (libtaille != null && Convert.ToInt32(implem.data[i].donnee) >= 0)
                    {
                        toadd.DicTaille.Add(libtaille.Ordre, Convert.ToInt32(implem.data[i].donnee));
                    }
                }
                if (toadd.DicTaille.Count > 0)
                {
                    liste.Add(toadd.No_Magasin, toadd);
                }
            }
            return liste;
        }
        /// <summary>
        /// Saves the current model and sends any instructions to the replicator. When more than one
        /// criterion is listed, it then reloads the model from each one in turn, applies the
        /// captured entries by size position, and saves and replicates again. Afterwards the model
        /// holds the data of the last criterion processed.
        /// </summary>
        internal void Enregistrer(ContexteMetier ContexteMetier, Dictionary<string, _Donnee_Ref> DicRef, List<string> ListeCritmod)
        {
            Instructions auto = _StockIdeal.Sauvegarder(ContexteMetier);
            if (auto.Count > 0)
            {
                ContexteMetier.SendToReplicateur(auto, RepPriorities.Normal, JobTypes.SQL);
            }

            //Si l'utilisateur avait sélectionné plusieurs grilles

            if (ListeCritmod.Count > 1)
            {
                // Définition de l'avancement
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, ListeCritmod.Count);

                // The progress step is sized to the criterion count and advanced once per
                // criterion.
                foreach (string nocritmod in ListeCritmod)
                {
                    // Rechargement du Stock Ideal de la fenêtre courante
                    _StockIdeal.LoadFromCritMod(ContexteMetier, nocritmod);
                    // on le complète avec le nouveau
                    Dictionary<int, string> reltaillelibtaille = new Dictionary<int, string>();
                    foreach (TLibTaille libtaille in _StockIdeal.GrilleTaille.LibTailles)
                    {
                        // Maps size position to size number for this criterion's grid. A duplicate
                        // Ordre makes Add throw.
                        reltaillelibtaille.Add(libtaille.Ordre, libtaille.No_LibTaille);
                    }
                    // on recupere la saisie
                    foreach (_Donnee_Ref toadd in DicRef.Values)
                    {
                        foreach (KeyValuePair<int, int> paires in toadd.DicTaille)
                        {
                            // Entries are matched by position. A quantity entered in position 3
                            // goes to whichever label has Ordre 3 in this grid, and positions the
                            // grid lacks are skipped.
                            if (reltaillelibtaille.ContainsKey(paires.Key))
                            {
                                CleArticle cle = new CleArticle(nocritmod, toadd.No_Magasin, reltaillelibtaille[paires.Key]);
                                _StockIdeal.CreateOrUpdateQteIdeale(cle, paires.Value);
                            }
                        }
                    }

                    // Each criterion's changes are saved and replicated before the next one is
                    // loaded into the same model.
                    Instructions autobis = _StockIdeal.Sauvegarder(ContexteMetier);
                    if (autobis.Count > 0)
                    {
                        ContexteMetier.SendToReplicateur(autobis, RepPriorities.Normal, JobTypes.SQL);
                    }
                    // Incrementer avancement
                    ContexteMetier.ProgressTraitment.Stats.CurrentNbMade++;
                }
            }
        }

        #endregion

        #region Init

        /// <summary>
        /// Sets up the grid after the designer code: its thread procedure, its menu entries, a
        /// numeric entry control and the size columns.
        /// </summary>
        public BrowseStockIdeal()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Matches the percentage-of-sales radio button, which the designer checks by default.
            vExplainationsQteAuto.Text = LoadPack.Translate(
                "Applique une quantité calculée en pourcentage des ventes aux articles existants affichés ci-dessous.\nPar ex : 10 articles vendus, 20% saisi, 2 sera alors le stock d'alerte.");

            // The list calls BuildBrowseQte whenever it generates its rows.
            browseQte.ThreadStart = BuildBrowseQte;

            VMenuItem menugrilleqte = new VMenuItem(LoadPack.Translate("Grilles quantitatives"));
            menugrilleqte.Click += new EventHandler(menuGrilleQte_Click);
            browseQte.MBrowse.MenuItems.Add(1, menugrilleqte);
            // Adds a numeric control to the list's cell-entry controls.
            browseQte.ControlSaisies.Add(new AvTextBox.AvRControlNumerique());

            // Construction du menu
            browseQte.MBrowse.MenuItems.Add(3, vMenuItemQtesAuto);

            #region Construction grille quantitative
            // Initialisation des colonnes pour l'OBM

            _ColonnesTailles = new BColumnHeader[Parametre.CurrentUser.Params.Comportement.NombreMaxTaille];

            // Every size column starts with the same default width, and automatic sorting is
            // turned off.
            for (int i = 0; i < _ColonnesTailles.Length; i++)
            {
                _ColonnesTailles[i] = new BColumnHeader();
                _ColonnesTailles[i].AutoTrie = false;
                _ColonnesTailles[i].Width = Parametre.CurrentUser.Params.Comportement.TailleDefaut;
                _ColonnesTailles[i].SauvWidth = Parametre.CurrentUser.Params.Comportement.TailleDefaut;
                _ColonnesTailles[i].TypeSaisie = 1;
                _ColonnesTailles[i].FormatChamp = ColumnCasing.Defaut;
            }
            // Appended after the store and total columns, which puts the first size column at
            // index 2.
            browseQte.Columns.AddRange(_ColonnesTailles);
            #endregion
            Browse.AutoFormat.ForceFormat(bColMagasin, Browse.FormatHeaderType.Backoffice, "");
        }

        /// <summary>
        /// Disposes the component container, then lets the base class release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        #region Code généré par le Concepteur de composants

        private VFlowPanelResize vFlowPanelResizeQte;
        private VPanelFlow vPanelFlowMag;
        /// <summary>
        /// Store selector. Checked means all stores, and Choix gives the selected store number.
        /// </summary>
        private AvMagasin avMagasinQTe;
        private VTabControl vTabControlQte;
        private VTabPage vTabPage1;
        /// <summary>
        /// The quantity grid. It also serves as the lock object between row building and the total
        /// handlers.
        /// </summary>
        private ListeAvecBouton browseQte;
        private BColumnHeader bColMagasin;
        private VMenuItem vMenuItemQtesAuto;
        private VMenuItem vMenuItemQtesOneCritInEachMag;
        private VMenuItem vMenuItemQtesAllCritInOneMag;
        private VMenuItem vMenuItemQtesAllCritInEachMag;
        private VMenuItem vMenuItemQtesAllEmptyFields;
        private VMenuItem vMenuItemQtesAllTailles;
        private BColumnHeader bColTotal;
        private VRetractGroup2 vRetractGroupSaisieAuto;
        private VExplainations vExplainationsQteAuto;
        private VRadioButton vRadioButtonQteFixe;
        /// <summary>
        /// Quantity or percentage used by the automatic entry button.
        /// </summary>
        private VNumericUpDown vNumericUpDownQteAuto;
        private VRadioButton vRadioButtonPercentStock;
        private VRadioButton vRadioButtonPercentVentes;
        private VButtonTemplate vButtonSaisieAuto;
        private VTooltip vTooltip1;

        /// <summary>
        /// Mciochon pour supporter le designer - ne pas modifier
        /// </summary>
        private void InitializeComponent()
        {
            this.vFlowPanelResizeQte = new VegaControl.VFlowPanelResize();
            this.vPanelFlowMag = new VegaControl.VPanelFlow();
            this.avMagasinQTe = new AvTextBox.AvMagasin();
            this.vTabControlQte = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.browseQte = new Listes.ListeAvecBouton();
            this.bColMagasin = new Listes.BColumnHeader();
            this.bColTotal = new Listes.BColumnHeader();
            this.vMenuItemQtesAuto = new VegaControl.VMenuItem();
            this.vMenuItemQtesOneCritInEachMag = new VegaControl.VMenuItem();
            this.vMenuItemQtesAllCritInOneMag = new VegaControl.VMenuItem();
            this.vMenuItemQtesAllCritInEachMag = new VegaControl.VMenuItem();
            this.vMenuItemQtesAllTailles = new VegaControl.VMenuItem();
            this.vMenuItemQtesAllEmptyFields = new VegaControl.VMenuItem();
            this.vRetractGroupSaisieAuto = new VegaControl.VRetractGroup2();
            this.vExplainationsQteAuto = new VegaControl.Templates.VExplainations();
            this.vRadioButtonQteFixe = new VegaControl.VRadioButton();
            this.vNumericUpDownQteAuto = new VegaControl.VNumericUpDown();
            this.vRadioButtonPercentStock = new VegaControl.VRadioButton();
            this.vRadioButtonPercentVentes = new VegaControl.VRadioButton();
            this.vButtonSaisieAuto = new VegaControl.Templates.VButtonTemplate();
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vFlowPanelResizeQte.SuspendLayout();
            this.vPanelFlowMag.SuspendLayout();
            this.vTabControlQte.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.vRetractGroupSaisieAuto.vPanelContainer.SuspendLayout();
            this.vRetractGroupSaisieAuto.SuspendLayout();
            this.SuspendLayout();
            // 
            // vFlowPanelResizeQte
            // 
            this.vFlowPanelResizeQte.BackColor = System.Drawing.SystemColors.Control;
            this.vFlowPanelResizeQte.Controls.Add(this.vPanelFlowMag);
            this.vFlowPanelResizeQte.Dock = System.Windows.Forms.DockStyle.Top;
            this.vFlowPanelResizeQte.Location = new System.Drawing.Point(0, 0);
            this.vFlowPanelResizeQte.Name = "vFlowPanelResizeQte";
            this.vFlowPanelResizeQte.Size = new System.Drawing.Size(537, 57);
            this.vFlowPanelResizeQte.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vFlowPanelResizeQte, "");
            // 
            // vPanelFlowMag
            // 
            this.vPanelFlowMag.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelFlowMag.Controls.Add(this.avMagasinQTe);
            this.vPanelFlowMag.ListPos = VegaControl.VPanelFlow.EListPos.Bottom;
            this.vPanelFlowMag.Location = new System.Drawing.Point(0, 27);
            this.vPanelFlowMag.MinWidth = 352;
            this.vPanelFlowMag.Name = "vPanelFlowMag";
            this.vPanelFlowMag.Size = new System.Drawing.Size(300, 27);
            this.vPanelFlowMag.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vPanelFlowMag, "");
            // 
            // avMagasinQTe
            // 
            this.avMagasinQTe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avMagasinQTe.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinQTe.Checked = true;
            this.avMagasinQTe.Location = new System.Drawing.Point(0, 0);
            this.avMagasinQTe.MinimumSize = new System.Drawing.Size(178, 0);
            this.avMagasinQTe.Name = "avMagasinQTe";
            this.avMagasinQTe.Size = new System.Drawing.Size(296, 21);
            this.avMagasinQTe.TabIndex = 0;
            this.avMagasinQTe.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.STANDARD;
            this.vTooltip1.SetToolTip(this.avMagasinQTe, "");
            this.avMagasinQTe.DataChanged += new System.EventHandler(this.avMagasinQTe_DataChanged);
            // 
            // vTabControlQte
            // 
            this.vTabControlQte.Controls.Add(this.vTabPage1);
            this.vTabControlQte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControlQte.Location = new System.Drawing.Point(0, 151);
            this.vTabControlQte.Name = "vTabControlQte";
            this.vTabControlQte.SelectedIndex = 0;
            this.vTabControlQte.Size = new System.Drawing.Size(537, 212);
            this.vTabControlQte.TabIndex = 0;
            this.vTabControlQte.TabStop = false;
            this.vTooltip1.SetToolTip(this.vTabControlQte, "");
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.browseQte);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(529, 186);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Par défaut";
            this.vTooltip1.SetToolTip(this.vTabPage1, "");
            this.vTabPage1.UseVisualStyleBackColor = true;
            // 
            // browseQte
            // 
            this.browseQte.ActiveLecture = false;
            this.browseQte.AllowDrop = true;
            this.browseQte.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseQte.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseQte.BCreer = null;
            this.browseQte.BModifier = null;
            this.browseQte.BSelect = null;
            this.browseQte.BSupprimer = null;
            this.browseQte.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseQte.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseQte.ColorGrille = System.Drawing.Color.LightGray;
            this.browseQte.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseQte.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseQte.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseQte.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseQte.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColMagasin,
            this.bColTotal});
            this.browseQte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseQte.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseQte.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseQte.Location = new System.Drawing.Point(0, 0);
            this.browseQte.Name = "browseQte";
            this.browseQte.SaisieBox = true;
            this.browseQte.SelectNiveauTree = 0;
            this.browseQte.SelectParClickDroit = true;
            this.browseQte.Size = new System.Drawing.Size(529, 186);
            this.browseQte.TabIndex = 0;
            this.browseQte.TailleHeader = 20;
            this.browseQte.Tailleligne = 18;
            this.browseQte.TailleSupHeader = 20;
            this.browseQte.Text = "browse1";
            this.vTooltip1.SetToolTip(this.browseQte, "Saisie des quantités (ALT + B)");
            this.browseQte.TreeColumn = null;
            this.browseQte.TypeFormSaisie = "";
            this.browseQte.EvAvantSelectedIndexChanged += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.browseQte_EvAvantSelectedIndexChanged);
            this.browseQte.EvColonneEdit += new Listes.BListView.PEdit(this.browseQte_EvColonneEdit);
            this.browseQte.ApresGenerationList += new System.EventHandler(this.browseQte_ApresGenerationList);
            this.browseQte.ValideChampSaisie += new Listes.BListView.PEdit(this.browseQte_ValideChampSaisie);
            // 
            // bColMagasin
            // 
            this.bColMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagasin.ColForeColor = System.Drawing.Color.Black;
            this.bColMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColMagasin.IconPackImg = null;
            this.bColMagasin.ImageIndex = 0;
            this.bColMagasin.ListView = this.browseQte;
            this.bColMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColMagasin.Text = "Magasins";
            this.bColMagasin.VideSiDouble = true;
            this.bColMagasin.Width = 75;
            // 
            // bColTotal
            // 
            this.bColTotal.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColTotal.ColForeColor = System.Drawing.Color.Black;
            this.bColTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColTotal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColTotal.FormatChamp = RepCommon.ColumnCasing.Defaut;
            this.bColTotal.IconPackImg = null;
            this.bColTotal.ListView = this.browseQte;
            this.bColTotal.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColTotal.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColTotal.Text = "Total";
            this.bColTotal.Width = 55;
            // 
            // vMenuItemQtesAuto
            // 
            this.vMenuItemQtesAuto.Image = null;
            this.vMenuItemQtesAuto.ImageFromIconPack = null;
            this.vMenuItemQtesAuto.Index = -1;
            this.vMenuItemQtesAuto.MenuItems.AddRange(new VegaControl.VMenuItem[] {
            this.vMenuItemQtesOneCritInEachMag,
            this.vMenuItemQtesAllCritInOneMag,
            this.vMenuItemQtesAllCritInEachMag,
            this.vMenuItemQtesAllTailles,
            this.vMenuItemQtesAllEmptyFields});
            this.vMenuItemQtesAuto.Text = "Changement automatique des quantités pour ...";
            // 
            // vMenuItemQtesOneCritInEachMag
            // 
            this.vMenuItemQtesOneCritInEachMag.Image = null;
            this.vMenuItemQtesOneCritInEachMag.ImageFromIconPack = null;
            this.vMenuItemQtesOneCritInEachMag.Index = 0;
            this.vMenuItemQtesOneCritInEachMag.OwnerDraw = true;
            this.vMenuItemQtesOneCritInEachMag.Text = "Le critère dans tous les magasins (Ctrl + F6)";
            this.vMenuItemQtesOneCritInEachMag.Click += new System.EventHandler(this.vMenuItemQtesOneCritInEachMag_Click);
            // 
            // vMenuItemQtesAllCritInOneMag
            // 
            this.vMenuItemQtesAllCritInOneMag.Image = null;
            this.vMenuItemQtesAllCritInOneMag.ImageFromIconPack = null;
            this.vMenuItemQtesAllCritInOneMag.Index = 1;
            this.vMenuItemQtesAllCritInOneMag.OwnerDraw = true;
            this.vMenuItemQtesAllCritInOneMag.Text = "Tous critères dans le magasin (Ctrl + F7)";
            this.vMenuItemQtesAllCritInOneMag.Click += new System.EventHandler(this.vMenuItemQtesAllCritInOneMag_Click);
            // 
            // vMenuItemQtesAllCritInEachMag
            // 
            this.vMenuItemQtesAllCritInEachMag.Image = null;
            this.vMenuItemQtesAllCritInEachMag.ImageFromIconPack = null;
            this.vMenuItemQtesAllCritInEachMag.Index = 2;
            this.vMenuItemQtesAllCritInEachMag.OwnerDraw = true;
            this.vMenuItemQtesAllCritInEachMag.Text = "Tous critères dans tous magasins (Ctrl + F5)";
            this.vMenuItemQtesAllCritInEachMag.Click += new System.EventHandler(this.vMenuItemQtesAllCritInEachMag_Click);
            // 
            // vMenuItemQtesAllTailles
            // 
            this.vMenuItemQtesAllTailles.Image = null;
            this.vMenuItemQtesAllTailles.ImageFromIconPack = null;
            this.vMenuItemQtesAllTailles.Index = 3;
            this.vMenuItemQtesAllTailles.OwnerDraw = true;
            this.vMenuItemQtesAllTailles.Text = "Toutes les tailles existantes (Ctrl + F9)";
            this.vMenuItemQtesAllTailles.Click += new System.EventHandler(this.vMenuItemQtesAllTailles_Click);
            // 
            // vMenuItemQtesAllEmptyFields
            // 
            this.vMenuItemQtesAllEmptyFields.Image = null;
            this.vMenuItemQtesAllEmptyFields.ImageFromIconPack = null;
            this.vMenuItemQtesAllEmptyFields.Index = 4;
            this.vMenuItemQtesAllEmptyFields.OwnerDraw = true;
            this.vMenuItemQtesAllEmptyFields.Text = "Toutes les zones vides (Ctrl + F8)";
            this.vMenuItemQtesAllEmptyFields.Click += new System.EventHandler(this.vMenuItemQtesAllEmptyFields_Click);
            // 
            // vRetractGroupSaisieAuto
            // 
            this.vRetractGroupSaisieAuto.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.vRetractGroupSaisieAuto.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractGroupSaisieAuto.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRetractGroupSaisieAuto.Location = new System.Drawing.Point(0, 57);
            this.vRetractGroupSaisieAuto.MinimumSize = new System.Drawing.Size(1, 15);
            this.vRetractGroupSaisieAuto.Name = "vRetractGroupSaisieAuto";
            // 
            // vRetractGroupSaisieAuto._vPanelContainer
            // 
            this.vRetractGroupSaisieAuto.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
            this.vRetractGroupSaisieAuto.vPanelContainer.Controls.Add(this.vExplainationsQteAuto);
            this.vRetractGroupSaisieAuto.vPanelContainer.Controls.Add(this.vRadioButtonQteFixe);
            this.vRetractGroupSaisieAuto.vPanelContainer.Controls.Add(this.vNumericUpDownQteAuto);
            this.vRetractGroupSaisieAuto.vPanelContainer.Controls.Add(this.vRadioButtonPercentStock);
            this.vRetractGroupSaisieAuto.vPanelContainer.Controls.Add(this.vRadioButtonPercentVentes);
            this.vRetractGroupSaisieAuto.vPanelContainer.Controls.Add(this.vButtonSaisieAuto);
            this.vRetractGroupSaisieAuto.vPanelContainer.Location = new System.Drawing.Point(0, 21);
            this.vRetractGroupSaisieAuto.vPanelContainer.Name = "_vPanelContainer";
            this.vRetractGroupSaisieAuto.vPanelContainer.Size = new System.Drawing.Size(537, 73);
            this.vRetractGroupSaisieAuto.vPanelContainer.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vRetractGroupSaisieAuto.vPanelContainer, "");
            this.vRetractGroupSaisieAuto.Size = new System.Drawing.Size(537, 94);
            this.vRetractGroupSaisieAuto.TabIndex = 2;
            this.vRetractGroupSaisieAuto.Title = "Saisie automatique";
            this.vTooltip1.SetToolTip(this.vRetractGroupSaisieAuto, "");
            this.vRetractGroupSaisieAuto.UseLeftMargin = false;
            // 
            // vExplainationsQteAuto
            // 
            this.vExplainationsQteAuto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vExplainationsQteAuto.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainationsQteAuto.ColorFix = true;
            this.vExplainationsQteAuto.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainationsQteAuto.Image = null;
            this.vExplainationsQteAuto.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainationsQteAuto.Location = new System.Drawing.Point(12, 5);
            this.vExplainationsQteAuto.Name = "vExplainationsQteAuto";
            this.vExplainationsQteAuto.Size = new System.Drawing.Size(521, 33);
            this.vExplainationsQteAuto.TabIndex = 0;
            this.vExplainationsQteAuto.Text = "Explications sur la saisie automatique";
            this.vExplainationsQteAuto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vExplainationsQteAuto, "");
            // 
            // vRadioButtonQteFixe
            // 
            this.vRadioButtonQteFixe.AutoSize = true;
            this.vRadioButtonQteFixe.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioButtonQteFixe.Location = new System.Drawing.Point(297, 45);
            this.vRadioButtonQteFixe.Name = "vRadioButtonQteFixe";
            this.vRadioButtonQteFixe.Size = new System.Drawing.Size(84, 17);
            this.vRadioButtonQteFixe.TabIndex = 4;
            this.vRadioButtonQteFixe.Text = "Quantité &fixe";
            this.vTooltip1.SetToolTip(this.vRadioButtonQteFixe, "");
            this.vRadioButtonQteFixe.UseVisualStyleBackColor = true;
            this.vRadioButtonQteFixe.CheckedChanged += new System.EventHandler(this.vRadioButtonQteFixe_CheckedChanged);
            // 
            // vNumericUpDownQteAuto
            // 
            this.vNumericUpDownQteAuto.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownQteAuto.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownQteAuto.Location = new System.Drawing.Point(15, 41);
            this.vNumericUpDownQteAuto.Name = "vNumericUpDownQteAuto";
            this.vNumericUpDownQteAuto.Size = new System.Drawing.Size(62, 21);
            this.vNumericUpDownQteAuto.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vNumericUpDownQteAuto, "");
            // 
            // vRadioButtonPercentStock
            // 
            this.vRadioButtonPercentStock.AutoSize = true;
            this.vRadioButtonPercentStock.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioButtonPercentStock.Location = new System.Drawing.Point(205, 44);
            this.vRadioButtonPercentStock.Name = "vRadioButtonPercentStock";
            this.vRadioButtonPercentStock.Size = new System.Drawing.Size(77, 17);
            this.vRadioButtonPercentStock.TabIndex = 3;
            this.vRadioButtonPercentStock.Text = "% du st&ock";
            this.vTooltip1.SetToolTip(this.vRadioButtonPercentStock, "");
            this.vRadioButtonPercentStock.UseVisualStyleBackColor = true;
            this.vRadioButtonPercentStock.CheckedChanged += new System.EventHandler(this.vRadioButtonPercentStock_CheckedChanged);
            // 
            // vRadioButtonPercentVentes
            // 
            this.vRadioButtonPercentVentes.AutoSize = true;
            this.vRadioButtonPercentVentes.BackColor = System.Drawing.SystemColors.Control;
            this.vRadioButtonPercentVentes.Checked = true;
            this.vRadioButtonPercentVentes.Location = new System.Drawing.Point(98, 44);
            this.vRadioButtonPercentVentes.Name = "vRadioButtonPercentVentes";
            this.vRadioButtonPercentVentes.Size = new System.Drawing.Size(88, 17);
            this.vRadioButtonPercentVentes.TabIndex = 2;
            this.vRadioButtonPercentVentes.TabStop = true;
            this.vRadioButtonPercentVentes.Text = "% des ve&ntes";
            this.vTooltip1.SetToolTip(this.vRadioButtonPercentVentes, "");
            this.vRadioButtonPercentVentes.UseVisualStyleBackColor = true;
            this.vRadioButtonPercentVentes.CheckedChanged += new System.EventHandler(this.vRadioButtonPercentVentes_CheckedChanged);
            // 
            // vButtonSaisieAuto
            // 
            this.vButtonSaisieAuto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonSaisieAuto.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.ButtonValider;
            this.vButtonSaisieAuto.IconSize = 32;
            this.vButtonSaisieAuto.Image = null;
            this.vButtonSaisieAuto.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonSaisieAuto.ImageFromIconPack = "Appliquer";
            this.vButtonSaisieAuto.Location = new System.Drawing.Point(462, 48);
            this.vButtonSaisieAuto.MultiLineLabel = true;
            this.vButtonSaisieAuto.Name = "vButtonSaisieAuto";
            this.vButtonSaisieAuto.Size = new System.Drawing.Size(75, 23);
            this.vButtonSaisieAuto.TabIndex = 5;
            this.vButtonSaisieAuto.Text = "Appli&quer";
            this.vTooltip1.SetToolTip(this.vButtonSaisieAuto, "Applique toutes les modifications sans fermer la fenêtre");
            this.vButtonSaisieAuto.UseVisualStyleBackColor = true;
            this.vButtonSaisieAuto.Click += new System.EventHandler(this.vButtonSaisieAuto_Click);
            // 
            // BrowseStockIdeal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vTabControlQte);
            this.Controls.Add(this.vRetractGroupSaisieAuto);
            this.Controls.Add(this.vFlowPanelResizeQte);
            this.Name = "BrowseStockIdeal";
            this.Size = new System.Drawing.Size(537, 363);
            this.vTooltip1.SetToolTip(this, "");
            this.Enter += new System.EventHandler(this.BrowseStockIdeal_Enter);
            this.vFlowPanelResizeQte.ResumeLayout(false);
            this.vPanelFlowMag.ResumeLayout(false);
            this.vTabControlQte.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.vRetractGroupSaisieAuto.vPanelContainer.ResumeLayout(false);
            this.vRetractGroupSaisieAuto.vPanelContainer.PerformLayout();
            this.vRetractGroupSaisieAuto.ResumeLayout(false);
            this.vRetractGroupSaisieAuto.PerformLayout();
            this.ResumeLayout(false);

        }

				/// <summary>
				/// Completion of the load job. A system-abort cancellation, raised when a newer
				/// load replaces this one, is marked handled and ignored. On success it sets store
				/// activity from the model, regenerates the list and clears the modification flags.
				/// Other errors are not handled here.
				/// </summary>
				private void LoadingStockI_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
				{
        	if (Error is TemplateObjet.CancelException && ((TemplateObjet.CancelException)Error).SystemAbort)
        	{
        		ExceptionHandled = true;
        		return;
        	}

        	if (Error == null)
        	{
						#region Paramer les Magasins en Affichage
						// All stores are made active first, then each available store is set to
						// the model's activity for it.
						avMagasinQTe.SetAllMagasinActive();

						foreach(InfosReaders.InfosMagasin infosMagasinList in avMagasinQTe.MagasinsDispo)
						{
							avMagasinQTe.SetActivity(infosMagasinList, _StockIdeal.IsMagasinActif(infosMagasinList.NoMagasin));
						}
						#endregion

            browseQte.GeneListeNonThread();
            // Freshly loaded data counts as unmodified, so both flags are cleared after the list
            // is rebuilt.
            _bHasBeenAModification = false;
            if (_AvListeRecherCriteres != null)
            {
                _AvListeRecherCriteres.HasBeenAModification = false;
            }

            // Control.MouseButtons reports the buttons held at this moment. Focus moves to the
            // grid only while the left button is down.
            if((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
            {
							browseQte.Focus();
							browseQte.EditPremiereCase(); 
						}
					}
				}
        #endregion
        #endregion

        #region StockIdeal internal declarations
    	/// <summary>
    	/// Captured entries for one store: its number and a map from size position (Ordre) to
    	/// quantity. SauveRef builds them and Enregistrer replays them onto other criteria.
    	/// </summary>
    	internal class _Donnee_Ref
        {
            public string No_Magasin = "";
            public Dictionary<int, int> DicTaille = new Dictionary<int, int>();
        }
        #endregion
    }
    #endregion
}
#endregion
