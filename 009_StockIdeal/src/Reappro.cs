/*
 * Holds the restocking options panel, which loads its settings from XML, lets the user edit them,
 * and writes them back to XML. LoadFromString fills the controls from a ReapproArgs, clears _Init,
 * then starts a background load of stores and suppliers whose priorities are merged with the saved
 * ones. SaveToString reads the controls back into the same ReapproArgs. AffichageOption shows or
 * hides the option panels for the chosen restocking type, priority type and stock mode. The shared
 * _ManagePrioMags and _ManagePrioFourns hold the live priority lists that the arrow buttons
 * reorder and SavePriorities sends to the replicator.
 */
using AvForm;
using DesignProgress;
using ExtractionWindow;
using LienSGBDM;
using LoadResources;
using Parametre;
using norteRo;
using norteRo.Metier.Mouvement;
using norteRo.StockMini;
using RepClient;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using StockIdeal.Reapprovisionnement;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TemplateObjet;

namespace StockIdeal
{
    public partial class Reappro : VegaControl.VUserControl, RepGestionBase.Utilitaire.TacheCron.ICronConfControl
    {
        /// <summary>
        /// Value-type key made of model criterion, store and size; being a struct, its default
        /// Equals compares all three strings field by field.
        /// </summary>
        struct ArticleKey
        {
            public string NoCritmod;
            public string NoMagasin;
            public string NoLibTaille;

            public ArticleKey(string NoCrit, string NoMag, string NoTaille)
            {
                NoCritmod = NoCrit;
                NoMagasin = NoMag;
                NoLibTaille = NoTaille;
            }
            /// <summary>
            /// Only the criterion and size are printed, so two keys for different stores give the
            /// same text.
            /// </summary>
            public override string ToString()
            {
                return string.Format("Crit {0} | Taille {1}", NoCritmod, NoLibTaille);
            }
        }

        /// <summary>
        /// Window passed to LoadMagsAndFourns, kept so the control knows which form the loading
        /// blocked.
        /// </summary>
        private System.Windows.Forms.Form _ParentWindow;
        /// <summary>
        /// Settings that LoadFromString replaces and SaveToString updates in place before
        /// serialising.
        /// </summary>
        private ReapproArgs _Reappro_args = new ReapproArgs();
        /// <summary>
        /// Store priorities shared by the four store lists; the background load replaces this
        /// object with a freshly loaded one.
        /// </summary>
        private ManagePrioMag _ManagePrioMags = new ManagePrioMag();
        private ManagePrioFourn _ManagePrioFourns = new ManagePrioFourn();
        /// <summary>
        /// Stays true until LoadFromString has set every control, so AffichageOption ignores the
        /// combo-box change events fired while loading.
        /// </summary>
        private bool _Init = true;

        private AvForm.VCtrlHotSpot _VFour = null;
        /// <summary>
        /// Warning markers created by CheckOptions on the store lists; the checkbox handler closes
        /// them as soon as the user ticks a store in that list.
        /// </summary>
        private AvForm.VCtrlHotSpot _VMagE = null;
        private AvForm.VCtrlHotSpot _VMagR = null;


        public Reappro()
        {
            InitializeComponent();
            // Headers are formatted first and translated afterwards, so the translated text is set
            // after the format is applied.
            Browse.AutoFormat.ForceFormat(bColMagPrioE, Browse.FormatHeaderType.Title, "");
            Browse.AutoFormat.ForceFormat(bColMagPrioR, Browse.FormatHeaderType.Title, "");
            Browse.AutoFormat.ForceFormat(bColMagPrioE2, Browse.FormatHeaderType.Title, "");
            Browse.AutoFormat.ForceFormat(bColMagPrioR2, Browse.FormatHeaderType.Title, "");

            bColMagPrioE.Text = LoadPack.Translate("Magasins émetteurs");
            bColMagPrioR.Text = LoadPack.Translate("Magasins récepteurs");
            bColMagPrioE2.Text = LoadPack.Translate("Magasins émetteurs");
            bColMagPrioR2.Text = LoadPack.Translate("Magasins récepteurs");

            // Data-bound setup runs only at run time, because the designer has no user session or
            // database to build the filter query from.
            if (!Params.DesignMode)
            {
                avComboBoxEnumTypeTra.Enumeration = "norteRo.Metier.Mouvement.MetierMvt+TypeUniversalMvt, piu-GestionStock";
                frontEndFilterComponent1.FilterQuery(ManageReappro.GetBaseQuery(CurrentUser.Params, null));
                // Limits the movement-type combo to these six transfer-related values.
                this.avComboBoxEnumTypeTra.Filter(new object[] {
                                                            MetierMvt.TypeUniversalMvt.mvtCommandeRemiseAuLieu,
                                                            MetierMvt.TypeUniversalMvt.mvtCommandeSortieDeLieu,
                                                            MetierMvt.TypeUniversalMvt.mvtEntreeDirecteEnDepot,
                                                            MetierMvt.TypeUniversalMvt.mvtTransfertEntreeDepot,
                                                            MetierMvt.TypeUniversalMvt.mvtTransfertEntreeEnMagasin,
                                                            MetierMvt.TypeUniversalMvt.mvtTransfertSortieEnMagasin
                                                            });
            }

            // With a licence for one store or fewer, only supplier orders and the two stock-mini
            // modes make sense, so the other choices are filtered out.
            if (SGBDM.Replicateur.CurrentLicence.Magasins <= 1)
            {
                avTypeReappro.Filter(TypeReappro.Commande);
                avGestionMini.Filter(new object[] { TypeGestion.CalStockmini, TypeGestion.FixStockmini });
            }
        }

        /// <summary>
        /// Loads every store and supplier through a progress task that blocks windowToBlock; the
        /// two old priority sets travel as context data and are merged in the worker callback.
        /// </summary>
        public void LoadMagsAndFourns(Form windowToBlock, ManagePrioFourn OldPrioFourn, ManagePrioMag OldPrioMag)
        {
            this._ParentWindow = windowToBlock;
            var threadTraitement = new DesignProgress.Traitment();

            threadTraitement.TraitmentProc += threadTraitement_TraitmentProc;
            threadTraitement.TraitmentComplete += threadTraitement_TraitmentComplete;


            // The argument order here sets the array layout read back in
            // threadTraitement_TraitmentProc: suppliers at index 0, stores at index 1.
            threadTraitement.BeginExecute(windowToBlock, OldPrioFourn, OldPrioMag);
        }

        /// <summary>
        /// Builds new managers and loads them from the current session filter, then applies the
        /// saved order on top. It does not touch the lists on screen; the fields are swapped at the
        /// end so the completion callback can display them.
        /// </summary>
        void threadTraitement_TraitmentProc(DesignProgress.Traitment Source, ProgressStats Stats)
        {
            ManagePrioMag manageMags = new ManagePrioMag();
            ManagePrioFourn managePrioFourns = new ManagePrioFourn();
            ManagePrioFourn OldPrioFourn = (ManagePrioFourn)((object[])Source.ContextDatas)[0];
            ManagePrioMag OldPrioMag = (ManagePrioMag)((object[])Source.ContextDatas)[1];

            manageMags.LoadAllMags((ProgressTraitment)Source, CurrentUser.Params, FrontEndFilterComponent.CurrentSessionFF.ToXML(), SGBDM.ListeConnexions);
            managePrioFourns.LoadAllFourns((ProgressTraitment)Source, CurrentUser.Params, FrontEndFilterComponent.CurrentSessionFF.ToXML(), SGBDM.ListeConnexions);

            // An absent or empty saved set means the freshly loaded default order is kept.
            if (OldPrioFourn != null && OldPrioFourn.Fournisseurs.Count > 0)
            {
                managePrioFourns.MergePrio(OldPrioFourn);
            }
            // Store priorities are merged only when both the sender and receiver sides were saved;
            // if either is empty the loaded order is used as is.
            if (OldPrioMag != null && OldPrioMag.MagasinsE.Count > 0 && OldPrioMag.MagasinsR.Count > 0)
            {
                manageMags.MergePrio(OldPrioMag);
            }

            this._ManagePrioMags = manageMags;
            this._ManagePrioFourns = managePrioFourns;
        }

        /// <summary>
        /// Refreshes the lists only after a load with no error; after a failure the previous
        /// managers and lists stay unchanged.
        /// </summary>
        void threadTraitement_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                RefreshPrioList();
            }
        }

        /// <summary>
        /// Rebuilds all five priority lists from the managers and renumbers store priorities so
        /// they run 0, 1, 2 with no gaps. It ends with AffichageOption so enabled and visible
        /// states match the current options.
        /// </summary>
        private void RefreshPrioList()
        {
            // Single-store licence: every store is made active on both sides, the first row of
            // each filter list is checked after each build, and the store tab is removed because
            // there is nothing to choose.
            if (SGBDM.Replicateur.CurrentLicence.Magasins <= 1)
            {
                this.browseMagE.ApresConstructionListe += browseMagE_ApresConstructionListe;
                this.browseMagR.ApresConstructionListe += browseMagE_ApresConstructionListe;

                foreach (Magasin mag in this._ManagePrioMags.MagasinsEArray)
                {
                    mag.ActifE = true;
                    mag.ActifR = true;
                }
                foreach (Magasin mag in this._ManagePrioMags.MagasinsRArray)
                {
                    mag.ActifE = true;
                    mag.ActifR = true;
                }
                this.vTabControlPriorites.TabPages.Remove(this.tabPageUseMags);
            }

            // Sorting by the current priority and then numbering in order closes gaps; for example
            // priorities 2, 5, 9 become 0, 1, 2 in the same order.
            List<Magasin> listMag = new List<Magasin>(_ManagePrioMags.MagasinsE.Values);
            listMag.Sort(Magasin.SortByPrioriteE);
            int i = 0;
            foreach (Magasin mag in listMag)
            {
                mag.PrioriteE = i++;
            }

            // The manual priority list and the filter list get the same List object, so a checkbox
            // changed in either one updates the same Magasin instances.
            this.listeAvecBoutonPrioMagsE.Liste = listMag;
            this.listeAvecBoutonPrioMagsE.GeneListeNonThread();
            this.browseMagE.Liste = listMag;
            this.browseMagE.GeneListeNonThread();

            List<Magasin> listMag2 = new List<Magasin>(_ManagePrioMags.MagasinsR.Values);
            listMag2.Sort(Magasin.SortByPrioriteR);
            i = 0;
            foreach (Magasin mag in listMag2)
            {
                mag.PrioriteR = i++;
            }

            this.listeAvecBoutonPrioMagsR.Liste = listMag2;
            this.listeAvecBoutonPrioMagsR.GeneListeNonThread();
            this.browseMagR.Liste = listMag2;
            this.browseMagR.GeneListeNonThread();

            // Supplier priorities are shown as stored; unlike stores, they are not renumbered
            // here.
            this.listeAvecBoutonPrioFourn.Liste = this._ManagePrioFourns.Fournisseurs;
            this.listeAvecBoutonPrioFourn.GeneListeNonThread();

            AffichageOption();
        }

        /// <summary>
        /// Shared by the three safety-margin radio buttons: both value boxes are disabled first,
        /// then only the box of the checked option is enabled, so "Non gérée" leaves both disabled.
        /// </summary>
        private void vRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            vNumericUpDownFixe.Enabled = false;
            vNumericUpDownPercent.Enabled = false;

            if (vRadioButtonFixe.Checked)
            {
                vNumericUpDownFixe.Enabled = true;
            }

            if (vRadioButtonPourcent.Checked)
            {
                vNumericUpDownPercent.Enabled = true;
            }
        }

        #region Options

        /// <summary>
        /// Returns false if the options cannot be run, and attaches a hotspot to each control at
        /// fault. It does not stop at the first problem, so several controls can be flagged in one
        /// call.
        /// </summary>
        public bool CheckOptions()
        {
            bool ok = true;

            // A percentage margin of zero or less is rejected only when the percentage option is
            // selected.
            if (this.vRadioButtonPourcent.Checked && this.vNumericUpDownPercent.Value <= 0)
            {
                ok = false;
                VCtrlHotSpot hot = new VCtrlHotSpot(this.vNumericUpDownPercent, 150994946);
            }

            int nbMvt = 0;
            // Store checks apply only when the restocking type contains the Transfert bit and
            // priorities are manual, because only then must the user have picked stores in the
            // manual lists.
            if ((((TypeReappro)this.avTypeReappro.SelectedItem) & TypeReappro.Transfert) == TypeReappro.Transfert && ((TypePriorite)this.avTypePriorite.SelectedItem) == TypePriorite.Manuel)
            {
                nbMvt = 0;
                // The loop stops at the first active sender store, since one is enough for the
                // check to pass.
                foreach (Listes.BListViewItem item in this.listeAvecBoutonPrioMagsE.Items)
                {
                    if (((Magasin)this.listeAvecBoutonPrioMagsE.GetChampDeReference(item)).ActifE)
                    {
                        nbMvt++;
                        break;
                    }
                }

                if (nbMvt == 0)
                {
                    ok = false;
                    // The hotspot is kept in _VMagE so ticking a store in that list can close it.
                    this._VMagE = new VCtrlHotSpot(this.listeAvecBoutonPrioMagsE, 150994945);
                }


                nbMvt = 0;
                foreach (Listes.BListViewItem item in this.listeAvecBoutonPrioMagsR.Items)
                {
                    if (((Magasin)this.listeAvecBoutonPrioMagsR.GetChampDeReference(item)).ActifR)
                    {
                        nbMvt++;
                        break;
                    }
                }

                if (nbMvt == 0)
                {
                    ok = false;
                    this._VMagR = new VCtrlHotSpot(this.listeAvecBoutonPrioMagsR, 150994945);
                }

                // Calculated stock mini with a forced alert stock of 0 and no fixed margin only
                // flags both controls; ok is left unchanged, so this case draws attention without
                // blocking.
                if ((TypeGestion)this.avGestionMini.SelectedItem == TypeGestion.CalStockmini &&
                    this.vNumericUpDownForceStockAlerte.Value == 0 && !this.vRadioButtonFixe.Checked)
                {
                    new VCtrlHotSpot(this.vRadioButtonFixe, 150994977);
                    new VCtrlHotSpot(this.vNumericUpDownForceStockAlerte, 150994977);
                }
            }

            return ok;
        }

        /// <summary>
        /// The element one index past the visible columns holds the Magasin behind the row. Moving
        /// up passes -1 to the manager, then RefreshPrioList renumbers and rebuilds, and the list
        /// is built again with the moved store passed in.
        /// </summary>
        private void vButtonPrioMagE_Up_Click(object sender, EventArgs e)
        {
            if (listeAvecBoutonPrioMagsE.SelectValide())
            {
                int selected = listeAvecBoutonPrioMagsE.Selected;
                Magasin selectedItem = (Magasin)listeAvecBoutonPrioMagsE.Items[selected].data[listeAvecBoutonPrioMagsE.Columns.Count].donnee;

                _ManagePrioMags.UpdatePrioMagE(selectedItem, -1);

                RefreshPrioList();
                listeAvecBoutonPrioMagsE.GeneListeNonThread(selectedItem);
            }
        }
        /// <summary>
        /// Same as the up button but with +1, which moves the sender store one place lower in
        /// priority.
        /// </summary>
        private void vButtonPrioMagE_Down_Click(object sender, EventArgs e)
        {
            if (listeAvecBoutonPrioMagsE.SelectValide())
            {
                int selected = listeAvecBoutonPrioMagsE.Selected;
                Magasin selectedItem = (Magasin)listeAvecBoutonPrioMagsE.Items[selected].data[listeAvecBoutonPrioMagsE.Columns.Count].donnee;

                _ManagePrioMags.UpdatePrioMagE(selectedItem, 1);

                RefreshPrioList();
                listeAvecBoutonPrioMagsE.GeneListeNonThread(selectedItem);
            }
        }

        /// <summary>
        /// Receiver-side counterpart of the sender up button; it changes PrioriteR through
        /// UpdatePrioMagR.
        /// </summary>
        private void vButtonPrioMagR_Up_Click(object sender, EventArgs e)
        {
            if (listeAvecBoutonPrioMagsR.SelectValide())
            {
                int selected = listeAvecBoutonPrioMagsR.Selected;
                Magasin selectedItem = (Magasin)listeAvecBoutonPrioMagsR.Items[selected].data[listeAvecBoutonPrioMagsR.Columns.Count].donnee;

                _ManagePrioMags.UpdatePrioMagR(selectedItem, -1);

                RefreshPrioList();
                listeAvecBoutonPrioMagsR.GeneListeNonThread(selectedItem);
            }
        }
        /// <summary>
        /// Moves the selected receiver store one place down and renumbers through RefreshPrioList.
        /// </summary>
        private void vButtonPrioMagR_Down_Click(object sender, EventArgs e)
        {
            if (listeAvecBoutonPrioMagsR.SelectValide())
            {
                int selected = listeAvecBoutonPrioMagsR.Selected;
                Magasin selectedItem = (Magasin)listeAvecBoutonPrioMagsR.Items[selected].data[listeAvecBoutonPrioMagsR.Columns.Count].donnee;

                _ManagePrioMags.UpdatePrioMagR(selectedItem, 1);

                RefreshPrioList();
                listeAvecBoutonPrioMagsR.GeneListeNonThread(selectedItem);
            }
        }

        /// <summary>
        /// Suppliers are reordered in the manager and only their own list is rebuilt;
        /// RefreshPrioList is not called, so supplier priorities are not renumbered here.
        /// </summary>
        private void vButtonPrioFourn_Up_Click(object sender, EventArgs e)
        {
            if (listeAvecBoutonPrioFourn.SelectValide())
            {
                int selected = listeAvecBoutonPrioFourn.Selected;
                Fournisseur selectedItem = (Fournisseur)listeAvecBoutonPrioFourn.Items[selected].data[listeAvecBoutonPrioFourn.Columns.Count].donnee;

                _ManagePrioFourns.UpdatePrioFournisseur(selectedItem, -1);
                listeAvecBoutonPrioFourn.GeneListe(selectedItem);
            }
        }
        /// <summary>
        /// Moves the selected supplier one place down, with the same single-list rebuild as the up
        /// button.
        /// </summary>
        private void vButtonPrioFourn_Down_Click(object sender, EventArgs e)
        {
            if (listeAvecBoutonPrioFourn.SelectValide())
            {
                int selected = listeAvecBoutonPrioFourn.Selected;
                Fournisseur selectedItem = (Fournisseur)listeAvecBoutonPrioFourn.Items[selected].data[listeAvecBoutonPrioFourn.Columns.Count].donnee;

                _ManagePrioFourns.UpdatePrioFournisseur(selectedItem, 1);
                listeAvecBoutonPrioFourn.GeneListe(selectedItem);
            }
        }

        /// <summary>
        /// Saves store priorities first, then supplier priorities. Each batch is sent only if it
        /// has instructions, and any reply other than repOk throws a RepException, so a failed
        /// store save stops the supplier save.
        /// </summary>
        public void SavePriorities(ProgressTraitment SaveTraitment)
        {
            Instructions instr = this._ManagePrioMags.GetSavePrioriteMagsInstructions(SaveTraitment, CurrentUser.Params);
            if (instr != null && instr.Count > 0)
            {
                RepMessage rep = SGBDM.SendToReplicateur(SaveTraitment, instr);
                if (rep.AnswerCode != RepMessage.eAnswerCode.repOk)
                    throw new RepException(rep);
            }

            instr = this._ManagePrioFourns.GetSavePrioriteFournsInstructions(SaveTraitment, CurrentUser.Params);
            if (instr != null && instr.Count > 0)
            {
                RepMessage rep = SGBDM.SendToReplicateur(SaveTraitment, instr);
                if (rep.AnswerCode != RepMessage.eAnswerCode.repOk)
                    throw new RepException(rep);
            }
        }

        #endregion

        #region Generation des données

        /// <summary>
        /// Charge les options depuis un XML (this._Reappro_args)
        /// </summary>
        /// <param name="XML"></param>
        public void LoadFromString(string XML)
        {
            // A string that does not deserialise gives null, and fresh default arguments are used
            // in its place.
            this._Reappro_args = SerializableXml<ReapproArgs>.LoadFromXML(XML);
            if (this._Reappro_args == null)
                this._Reappro_args = new ReapproArgs();

            // Priorities are kept as nested XML strings; each one is turned back into an object
            // and falls back to an empty manager if it cannot be read.
            if (this._Reappro_args.PrioritesFournisseurXml != "")
            {
                this._Reappro_args.PrioritesFournisseur =
                    SerializableXml<ManagePrioFourn>.LoadFromXML(
                        this._Reappro_args.PrioritesFournisseurXml
                        );

                if (this._Reappro_args.PrioritesFournisseur == null)
                    this._Reappro_args.PrioritesFournisseur = new ManagePrioFourn();
            }

            if (this._Reappro_args.PrioritesMagasinXML != "")
            {
                this._Reappro_args.PrioritesMagasin =
                    SerializableXml<ManagePrioMag>.LoadFromXML(
                        this._Reappro_args.PrioritesMagasinXML
                        );

                if (this._Reappro_args.PrioritesMagasin == null)
                    this._Reappro_args.PrioritesMagasin = new ManagePrioMag();
            }

            avDatePrev.Date = _Reappro_args.DatePrevLivraison;
            avDateMvt.Date = _Reappro_args.DateRefMvt;
            avDateVte.Date = _Reappro_args.DateRefVte;

            #region Options Stock Sécu
            // Sets the radio buttons and enables only the value box that matches the saved margin
            // type; an unknown type throws.
            switch (this._Reappro_args.StockSecuType)
            {
                case ManageReappro.StockSecu.Aucun:
                    this.vRadioButtonAucun.Checked = true;
                    this.vNumericUpDownPercent.Enabled = false;
                    this.vNumericUpDownFixe.Enabled = false;
                    break;
                case ManageReappro.StockSecu.SecuFixe:
                    this.vRadioButtonAucun.Checked = false;
                    this.vRadioButtonFixe.Checked = true;
                    this.vRadioButtonPourcent.Checked = false;
                    this.vNumericUpDownFixe.Enabled = true;
                    this.vNumericUpDownPercent.Enabled = false;
                    this.vNumericUpDownFixe.Value = this._Reappro_args.StockSecuValue;
                    break;
                case ManageReappro.StockSecu.SecuPourcent:
                    this.vRadioButtonAucun.Checked = false;
                    this.vRadioButtonFixe.Checked = false;
                    this.vRadioButtonPourcent.Checked = true;
                    this.vNumericUpDownPercent.Enabled = true;
                    this.vNumericUpDownFixe.Enabled = false;
                    this.vNumericUpDownPercent.Value = this._Reappro_args.StockSecuValue;
                    break;
                default:
                    throw new NotImplementedException();
            }
            #endregion

            this.vFranco.Checked = this._Reappro_args.Franco;


            // There is no default branch, so an unknown method leaves the combo on its current
            // item.
            switch (this._Reappro_args.MethodeReappro)
            {
                case ManageReappro.MethReappro.TransferCommande:
                    avTypeReappro.SelectedItem = TypeReappro.TransferCommande;
                    break;
                case ManageReappro.MethReappro.Commande:
                    avTypeReappro.SelectedItem = TypeReappro.Commande;
                    break;
                case ManageReappro.MethReappro.Transfert:
                    avTypeReappro.SelectedItem = TypeReappro.Transfert;
                    break;
            }

            // The priority type is stored as an int and cast to TypePrio; an unknown value throws
            // with a message.
            switch ((TypePrio)this._Reappro_args.TypePriorite)
            {
                case TypePrio.Calculer:
                    this.avTypePriorite.SelectedItem = TypePriorite.Calculer;
                    break;
                case TypePrio.Manuel:
                    this.avTypePriorite.SelectedItem = TypePriorite.Manuel;
                    break;
                case TypePrio.Definie:
                    this.avTypePriorite.SelectedItem = TypePriorite.Definie;
                    break;
                default:
                    throw new NotImplementedException("Type de priorité inconnue !!!");
            }
            // ForcedStockMini feeds both the forced alert stock and the smoothing limit, because
            // SaveToString writes only the one that belongs to the active mode.
            this.vNumericUpDownForceStockAlerte.Value = this._Reappro_args.ForcedStockMini;
            this.vMinilissage.Value = this._Reappro_args.ForcedStockMini;

            // -1 stands for "no condition", so the condition box keeps its current value in that
            // case.
            if (this._Reappro_args.ForceStockMiniInfA != -1)
                this.vNumericUpDownForceCondition.Value = this._Reappro_args.ForceStockMiniInfA;

            // Rebuilds the stock mode from flags saved by SaveToString. Lissage wins first, then
            // Vente; otherwise a negative ForcedStockMini means FixStockmini. For example, Lissage
            // false, Vente false and ForcedStockMini -1 give FixStockmini, while 0 gives
            // CalStockmini.
            if (this._Reappro_args.Lissage == false)
            {
                if (this._Reappro_args.Vente)
                    this.avGestionMini.SelectedItem = TypeGestion.Vente;
                else
                {
                    if (this._Reappro_args.ForcedStockMini < 0)
                        this.avGestionMini.SelectedItem = TypeGestion.FixStockmini;
                    else
                        this.avGestionMini.SelectedItem = TypeGestion.CalStockmini;
                }

            }
            else
            {
                this.avGestionMini.SelectedItem = TypeGestion.LissageDeStock;
            }

            this.avDateVente.Date = this._Reappro_args.DateVte;

            this.vCheckSM.Checked = this._Reappro_args.SansMouvement;
            this.vCheckMvtVte.Checked = this._Reappro_args.MvtVenteUnique;
            this.vCheckBoxRedifIfNull.Checked = this._Reappro_args.ForceStockMiniWhen0;
            this.vChecklissageSM.Checked = this._Reappro_args.LissageStockMini;
            this.avComboBoxEnumTypeCalcPrioReappro.SelectedItem = (ModeCalculPrioReappro)this._Reappro_args.ModeCalculPrioReappro;
            this.avComboBoxEnumTypeTra.SelectedItem = this._Reappro_args.TypeUniversalMvt;
            this.vCheckBoxDepotSpecial.Checked = this._Reappro_args.DepotSpecial;
            this.vCheckApp.Checked = this._Reappro_args.AppAutreMagasin;
            this.frontEndFilterComponent1.XMLFilter = this._Reappro_args.XMLFilter;
            this.vNumericUpDownVte.Value = this._Reappro_args.NbVente;

            this.vCheckAutoCloture.Checked = this._Reappro_args.ClotureAuto;

            // Cleared only after every control is set, so the AffichageOption calls below see a
            // complete and consistent state.
            this._Init = false;

            // The store and supplier load is started with the saved priorities so the user's
            // earlier order is merged into the fresh lists.
            if (!Params.DesignMode)
                LoadMagsAndFourns(this.FindForm(), this._Reappro_args.PrioritesFournisseur, this._Reappro_args.PrioritesMagasin);

            AffichageOption();
        }

        public void PostData(string NoProfil)
        {
        }

        /// <summary>
        /// Enregistre les options dans un XML (this._Reappro_args)
        /// </summary>
        /// <returns></returns>
        public string SaveToString()
        {
            // Writes the control values into _Reappro_args and serialises it. The order matters:
            // the safety margin is read first so that the smoothing and sales modes below can
            // force it back to Aucun.
            this._Reappro_args.DatePrevLivraison = this.avDatePrev.Date;

            // If "Non gérée" is unchecked but neither other option is checked, the type and value
            // already in _Reappro_args are kept.
            if (!this.vRadioButtonAucun.Checked)
            {
                if (this.vRadioButtonFixe.Checked)
                {
                    this._Reappro_args.StockSecuType = ManageReappro.StockSecu.SecuFixe;
                    this._Reappro_args.StockSecuValue = Convert.ToInt32(this.vNumericUpDownFixe.Value);
                }
                else if (this.vRadioButtonPourcent.Checked)
                {
                    this._Reappro_args.StockSecuType = ManageReappro.StockSecu.SecuPourcent;
                    this._Reappro_args.StockSecuValue = Convert.ToInt32(this.vNumericUpDownPercent.Value);
                }
            }
            else
            {
                this._Reappro_args.StockSecuType = ManageReappro.StockSecu.Aucun;
            }

            // Values outside the three cases leave the previous method in place.
            switch ((TypeReappro)this.avTypeReappro.SelectedItem)
            {
                case TypeReappro.Transfert:
                    this._Reappro_args.MethodeReappro = ManageReappro.MethReappro.Transfert;
                    break;
                case TypeReappro.Commande:
                    this._Reappro_args.MethodeReappro = ManageReappro.MethReappro.Commande;
                    break;
                case TypeReappro.TransferCommande:
                    this._Reappro_args.MethodeReappro = ManageReappro.MethReappro.TransferCommande;
                    break;
            }


            this._Reappro_args.Franco = this.vFranco.Checked;

            switch ((TypeGestion)this.avGestionMini.SelectedItem)
            {
                case TypeGestion.CalStockmini:
                    this._Reappro_args.Lissage = false;
                    this._Reappro_args.Vente = false;
                    this._Reappro_args.ForcedStockMini = (int)this.vNumericUpDownForceStockAlerte.Value;
                    this._Reappro_args.ForceStockMiniWhen0 = vCheckBoxRedifIfNull.Checked;
                    // A condition of 0 is saved as -1, the value that LoadFromString reads as "no
                    // condition"; for example 5 is saved as 5 and 0 as -1.
                    if (this.vNumericUpDownForceCondition.Value > 0)
                        this._Reappro_args.ForceStockMiniInfA = (int)this.vNumericUpDownForceCondition.Value;
                    else
                        this._Reappro_args.ForceStockMiniInfA = -1;
                    this._Reappro_args.LissageStockMini = false;
                    break;

                case TypeGestion.FixStockmini:
                    this._Reappro_args.Lissage = false;
                    this._Reappro_args.Vente = false;
                    // -1 is the marker that LoadFromString uses to pick FixStockmini when neither
                    // Lissage nor Vente is set.
                    this._Reappro_args.ForcedStockMini = -1;
                    this._Reappro_args.ForceStockMiniWhen0 = false;
                    this._Reappro_args.ForceStockMiniInfA = -1;
                    this._Reappro_args.LissageStockMini = false;
                    break;

                case TypeGestion.LissageDeStock:
                    this._Reappro_args.Lissage = true;
                    this._Reappro_args.Vente = false;
                    // Smoothing reuses ForcedStockMini for its limit and turns the safety margin
                    // off, overriding what was set above.
                    this._Reappro_args.ForcedStockMini = (int)this.vMinilissage.Value;
                    this._Reappro_args.ForceStockMiniWhen0 = true;
                    this._Reappro_args.ForceStockMiniInfA = 0;
                    this._Reappro_args.StockSecuType = ManageReappro.StockSecu.Aucun;
                    this._Reappro_args.StockSecuValue = 0;
                    this._Reappro_args.LissageStockMini = this.vChecklissageSM.Checked;
                    break;

                case TypeGestion.Vente:
                    this._Reappro_args.Lissage = false;
                    this._Reappro_args.Vente = true;
                    this._Reappro_args.ForcedStockMini = -1;
                    this._Reappro_args.ForceStockMiniWhen0 = false;
                    this._Reappro_args.ForceStockMiniInfA = -1;
                    this._Reappro_args.StockSecuType = ManageReappro.StockSecu.Aucun;
                    this._Reappro_args.StockSecuValue = 0;
                    // The sales reference date is saved only in this mode, with its time part
                    // dropped.
                    this._Reappro_args.DateVte = this.avDateVente.Date.Date;
                    this._Reappro_args.LissageStockMini = false;
                    break;
            }

            this._Reappro_args.SansMouvement = this.vCheckSM.Checked;
            this._Reappro_args.MvtVenteUnique = this.vCheckMvtVte.Checked;
            this._Reappro_args.TypeUniversalMvt = (MetierMvt.TypeUniversalMvt)this.avComboBoxEnumTypeTra.SelectedItem;
            this._Reappro_args.XMLFilter = this.frontEndFilterComponent1.XMLFilter;
            // Priorities are stored twice, as objects and as XML strings; LoadFromString rebuilds
            // the objects from the strings.
            this._Reappro_args.PrioritesMagasin = this._ManagePrioMags;
            this._Reappro_args.PrioritesFournisseur = this._ManagePrioFourns;
            this._Reappro_args.PrioritesFournisseurXml = this._ManagePrioFourns.ToXml();
            this._Reappro_args.PrioritesMagasinXML = this._ManagePrioMags.ToXml();
            this._Reappro_args.DepotSpecial = this.vCheckBoxDepotSpecial.Checked;
            this._Reappro_args.AppAutreMagasin = this.vCheckApp.Checked;
            // Dates are cut to the day so the time of day is not saved.
            this._Reappro_args.DateRefMvt = this.avDateMvt.Date.Date;
            this._Reappro_args.DateRefVte = this.avDateVte.Date.Date;
            // The calculation mode is stored as an int, matching the cast LoadFromString uses to
            // read it back.
            this._Reappro_args.ModeCalculPrioReappro = (int)(ModeCalculPrioReappro)this.avComboBoxEnumTypeCalcPrioReappro.SelectedItem;
            this._Reappro_args.NbVente = this.vNumericUpDownVte.ValueInt;

            this._Reappro_args.ClotureAuto = this.vCheckAutoCloture.Checked;

            switch ((TypePriorite)this.avTypePriorite.SelectedItem)
            {
                case TypePriorite.Calculer:
                    this._Reappro_args.TypePriorite = (int)TypePrio.Calculer;
                    break;
                case TypePriorite.Definie:
                    this._Reappro_args.TypePriorite = (int)TypePrio.Definie;
                    break;
                case TypePriorite.Manuel:
                    this._Reappro_args.TypePriorite = (int)TypePrio.Manuel;
                    break;
            }

            string result = this._Reappro_args.ToXml();
            return result;
        }

        #endregion


        /// <summary>
        /// Copies the checkbox in column 0 into each changed supplier's Actif flag, then closes and
        /// clears any supplier hotspot.
        /// </summary>
        private void listeAvecBoutonPrioFourn_EventCheckBoxChange(object sender, Listes.EventArgsCheckBox e)
        {
            foreach (Listes.BListViewItem fournItem in e.Items)
            {
                Fournisseur fourn = (Fournisseur)this.listeAvecBoutonPrioFourn.GetChampDeReference(fournItem);
                fourn.Actif = fournItem.data[0].Check == CheckState.Checked;
            }
            if (this._VFour != null)
                this._VFour.Close();

            this._VFour = null;
        }
        /// <summary>
        /// Shared by all four store lists; MagR tells whether the list sets the receiver flag or
        /// the sender flag. Because the manual and filter lists share Magasin objects, a tick in
        /// either one affects both.
        /// </summary>
        private void listeAvecBoutonPrioMagsE_EventCheckBoxChange(object sender, Listes.EventArgsCheckBox e)
        {
            BrowseMag browseMag = (BrowseMag)sender;
            foreach (Listes.BListViewItem fournItem in e.Items)
            {
                Magasin mag = (Magasin)browseMag.GetChampDeReference(fournItem);
                if (browseMag.MagR)
                    mag.ActifR = fournItem.data[0].Check == CheckState.Checked;
                else
                    mag.ActifE = fournItem.data[0].Check == CheckState.Checked;
            }

            // Only the hotspot for the side that was edited is closed, so a warning on the other
            // list stays visible.
            if (browseMag.MagR)
            {
                if (this._VMagR != null)
                    this._VMagR.Close();

                this._VMagR = null;
            }
            else
            {
                if (this._VMagE != null)
                    this._VMagE.Close();

                this._VMagE = null;
            }
        }

        /// <summary>
        /// The manual lists start disabled; AffichageOption enables them only when the priority
        /// type is Manuel.
        /// </summary>
        private void Reappro_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;

            this.listeAvecBoutonPrioMagsE.Enabled = false;
            this.listeAvecBoutonPrioMagsR.Enabled = false;
        }

        /// <summary>
        /// Subscribed only for single-store licences. After each build it checks the first row so
        /// the only store is selected.
        /// </summary>
        private void browseMagE_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
        {
            BrowseMag browse = (BrowseMag)sender;
            if (browse.Items.Count > 0)
            {
                browse.Items[0].data[0].Check = CheckState.Checked;
            }
        }

        /// <summary>
        /// The restocking type, priority type and stock-mode combos are all wired to this handler,
        /// so any change to them refreshes the layout.
        /// </summary>
        private void avTypeReappro_SelectedIndexChanged(object sender, EventArgs e)
        {
            AffichageOption();
        }

        /// <summary>
        /// Applies three independent switches: restocking type sets the transfer and order panels
        /// and the supplier list; priority type sets the store lists, the arrows and the
        /// calculation panel; stock mode sets the alert, margin, sales-date and smoothing groups.
        /// It does nothing while _Init is true.
        /// </summary>
        private void AffichageOption()
        {
            if (this._Init)
                return;

            switch ((TypeReappro)this.avTypeReappro.SelectedItem)
            {
                case TypeReappro.Transfert:
                    this.vPanelTypeReapproTransfert.Visible = true;
                    this.vPanelTypeReapproCommande.Visible = false;
                    this.listeAvecBoutonPrioFourn.Enabled = false;
                    break;
                case TypeReappro.Commande:
                    this.vPanelTypeReapproTransfert.Visible = false;
                    this.vPanelTypeReapproCommande.Visible = true;
                    this.listeAvecBoutonPrioFourn.Enabled = true;
                    break;
                // Transfer plus order shows both panels, and supplier priorities stay editable.
                case TypeReappro.TransferCommande:
                    this.vPanelTypeReapproTransfert.Visible = true;
                    this.vPanelTypeReapproCommande.Visible = true;
                    this.listeAvecBoutonPrioFourn.Enabled = true;
                    break;
            }

            TypePriorite TP = (TypePriorite)this.avTypePriorite.SelectedItem;
            switch (TP)
            {
                // Calculated priorities hide the manual lists and show the filter lists. The date
                // panel is made visible only for VenteMouvement; other calculation modes do not
                // change it here.
                case TypePriorite.Calculer:
                    this.listeAvecBoutonPrioMagsE.Enabled = false;
                    this.vButtonPrioMagE_Up.Enabled = false;
                    this.vButtonPrioMagE_Down.Enabled = false;
                    this.listeAvecBoutonPrioMagsR.Enabled = false;
                    this.vButtonPrioMagR_Up.Enabled = false;
                    this.vButtonPrioMagR_Down.Enabled = false;
                    this.avComboBoxEnumTypeCalcPrioReappro.Enabled = true;
                    this.vSplitContainerMagasin.Visible = false;
                    this.vSelectMAg.Visible = true;
                    this.tabPageUseMags.Text = LoadPack.Translate("Filtrer des magasins");
                    this.vPanelCalcule.Visible = true;

                    ModeCalculPrioReappro mCalc = (ModeCalculPrioReappro)this.avComboBoxEnumTypeCalcPrioReappro.SelectedItem;
                    if (mCalc == ModeCalculPrioReappro.VenteMouvement)
                    {
                        this.vPanelDate.Visible = true;
                    }
                    break;
                case TypePriorite.Definie:
                    this.listeAvecBoutonPrioMagsE.Enabled = false;
                    this.vButtonPrioMagE_Up.Enabled = false;
                    this.vButtonPrioMagE_Down.Enabled = false;
                    this.listeAvecBoutonPrioMagsR.Enabled = false;
                    this.vButtonPrioMagR_Up.Enabled = false;
                    this.vButtonPrioMagR_Down.Enabled = false;
                    this.vSplitContainerMagasin.Visible = false;
                    this.vSelectMAg.Visible = true;
                    this.tabPageUseMags.Text = LoadPack.Translate("Filtrer des magasins");
                    this.vPanelCalcule.Visible = false;
                    this.vPanelDate.Visible = false;
                    break;
                // Only manual mode enables the ordered lists and arrows and shows the split
                // container in place of the filter lists.
                case TypePriorite.Manuel:
                    this.listeAvecBoutonPrioMagsE.Enabled = true;
                    this.vButtonPrioMagE_Up.Enabled = true;
                    this.vButtonPrioMagE_Down.Enabled = true;
                    this.listeAvecBoutonPrioMagsR.Enabled = true;
                    this.vButtonPrioMagR_Up.Enabled = true;
                    this.vButtonPrioMagR_Down.Enabled = true;
                    this.vSplitContainerMagasin.Visible = true;
                    this.vSelectMAg.Visible = false;
                    this.tabPageUseMags.Text = LoadPack.Translate("Priorités des magasins");
                    this.avComboBoxEnumTypeCalcPrioReappro.Enabled = false;
                    this.vPanelCalcule.Visible = false;
                    this.vPanelDate.Visible = false;
                    break;
            }

            // Headers are translated again on every layout pass, as in the constructor.
            bColMagPrioE.Text = LoadPack.Translate("Magasins émetteurs");
            bColMagPrioR.Text = LoadPack.Translate("Magasins récepteurs");
            bColMagPrioE2.Text = LoadPack.Translate("Magasins émetteurs");
            bColMagPrioR2.Text = LoadPack.Translate("Magasins récepteurs");

            switch ((TypeGestion)this.avGestionMini.SelectedItem)
            {
                // The alert stock group is shown only for calculated stock mini; fixed mode keeps
                // only the safety margin.
                case TypeGestion.CalStockmini:
                    this.vGroupBoxStockAlerte.Visible = true;
                    this.vGroupBoxStockSecu.Visible = true;
                    this.vPanelDateVente.Visible = false;
                    this.vGroupLissage.Visible = false;
                    break;
                case TypeGestion.FixStockmini:
                    this.vGroupBoxStockAlerte.Visible = false;
                    this.vGroupBoxStockSecu.Visible = true;
                    this.vPanelDateVente.Visible = false;
                    this.vGroupLissage.Visible = false;
                    break;
                case TypeGestion.LissageDeStock:
                    this.vGroupBoxStockAlerte.Visible = false;
                    this.vGroupBoxStockSecu.Visible = false;
                    this.vPanelDateVente.Visible = false;
                    this.vGroupLissage.Visible = true;
                    break;
                case TypeGestion.Vente:
                    this.vGroupBoxStockAlerte.Visible = false;
                    this.vGroupBoxStockSecu.Visible = false;
                    this.vPanelDateVente.Visible = true;
                    this.vGroupLissage.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Hosted directly in a Form, the priority panel fills the remaining space with a 160-pixel
        /// minimum. Otherwise it docks at the top with the 300-pixel minimum the designer also
        /// sets.
        /// </summary>
        private void Reappro_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent is Form)
            {
                this.vPanelPrio.Dock = DockStyle.Fill;
                this.vPanelPrio.MinimumSize = new Size(0, 160);
            }
            else
            {
                this.vPanelPrio.Dock = DockStyle.Top;
                this.vPanelPrio.MinimumSize = new Size(0, 300);
            }
        }

        /// <summary>
        /// The sales-only option and its count can be edited only while "only stores where models
        /// are on sale" is checked.
        /// </summary>
        private void vCheckSM_DataChanged(object sender, EventArgs e)
        {
            this.vCheckMvtVte.Enabled = this.vCheckSM.Checked;
            this.vNumericUpDownVte.Enabled = this.vCheckSM.Checked;
        }

        /// <summary>
        /// "Apply to all sender stores" can be ticked only when special depot spreading is on.
        /// </summary>
        private void vCheckBoxDepotSpecial_CheckedChanged(object sender, EventArgs e)
        {
            this.vCheckApp.Enabled = vCheckBoxDepotSpecial.Checked;
        }
    }
}
