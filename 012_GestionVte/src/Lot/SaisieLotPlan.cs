/*
 * Edits a plan of lots: a header (label, date range, stores, rounding) plus, depending on the
 * selected entry tab, quantitative lots, lots made of several models, or promotion sets. The whole
 * plan lives in _MetierLotPlan, and the lot being edited lives in _Lot; switching tabs decides
 * which of them is active and replaces or drops _Lot. Database work goes through SGBDM.Action: a
 * first delegate does the work with a context, and a second one then updates the controls from the
 * captured result. Enregistrement validates, copies the controls into the plan, saves it, and
 * refreshes the lower browse, which is filtered on the plan number.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Filters;
using Listes;
using VegaControl;
using Templates.Libelles;
using TemplateObjet;

using LoadResources;
using DesignProgress;

using GestionVte.Lot.GestionPromo;
using SelectionUniversel;

using norteRo.Metier.Mouvement;
using LienSGBDM;
using AvTextBox;

using norteRo;
using LanveTo;
using AvForm;
using TemplateRecord;

using RepGestionBase.Replication;
using Browse;
using RepCommon;
using RepGestionSQL;
using TemplateObjet.ParamsControl.TypeParametre;

namespace GestionVte.Lot
{
    /// <summary>
    /// Define the <see cref="SaisieLotPlan" />
    /// </summary>
    internal sealed partial class SaisieLotPlan : TemplateRecord.BrowseForm
    {
        /// <summary>
        /// Quantities the quantity field can step through with the previous and next buttons;
        /// _CalculListQte rebuilds it.
        /// </summary>
        private List<Int32> _ListQte = new List<Int32>();
        /// <summary>
        /// Position of the current quantity in _ListQte; -1 means no position, which disables both
        /// step buttons.
        /// </summary>
        private int _IndexQte = -1;

        /// <summary>
        /// True only while _LectureModeleLot pushes a loaded lot into the controls, so that
        /// avRechGrille_DataValidated returns early instead of applying a grid to the lot.
        /// </summary>
        private bool _Modif = false;

        /// <summary>
        /// Lot currently being edited: a fresh one from AddOneLot on tab change, a loaded one from
        /// the two reading methods, or null after _ClearLot and on the promotion and header tabs.
        /// </summary>
        private MetierLotPlan.Lot _Lot = null;

        /// <summary>
        /// Hotspot shown on the store selector by CheckDataEntete; kept so the next check or the
        /// form closing can close it.
        /// </summary>
        private AvForm.VCtrlHotSpot _VCtrlHotSpot;
        /// <summary>
        /// Closed and reset when a model has been added to the lot, and when the form closes.
        /// </summary>
        private AvForm.VCtrlHotSpot _VCtrlHotSpot2;
        private AvForm.VCtrlHotSpot _VCtrlHotSpot3;
        private AvForm.VCtrlHotSpot _VCtrlHotSpot4;

        /// <summary>
        /// Business object for the whole plan, set by EnCreation for a new plan or by LoadingData
        /// for an existing one; most handlers dereference it without a null check.
        /// </summary>
        private MetierLotPlan _MetierLotPlan;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaisieLotPlan"/> class.
        /// </summary>
        public SaisieLotPlan()
        {
            InitializeComponent();
            // The empty alias arrays give the store columns of both price lists their store format
            // without tying them to a SQL alias.
            Browse.AutoFormat.ForceFormat(bMagasinQte, Browse.FormatHeaderType.MAG_VA, new string[] { "" });
            Browse.AutoFormat.ForceFormat(bMag, Browse.FormatHeaderType.MAG_VA, new string[] { "" });
            bNewPvQte.procStyle = RepCommon.ProcedureFormatage.PPrix;
            bPvQte.procStyle = RepCommon.ProcedureFormatage.PPrix;
            bPaQte.procStyle = RepCommon.ProcedureFormatage.PPrix;
            bTailleQte.procStyle = RepCommon.ProcedureFormatage.PTaille;
            bNewPv.procStyle = RepCommon.ProcedureFormatage.PPrix;
            bPv.procStyle = RepCommon.ProcedureFormatage.PPrix;
            bPa.procStyle = RepCommon.ProcedureFormatage.PPrix;
            bTaille.procStyle = RepCommon.ProcedureFormatage.PTaille;
            // Starts with empty rounding; both price lists read controlArrondi1.Arrondi each time
            // they are rebuilt.
            controlArrondi1.Arrondi = Arrondi.Empty();

            // Limits the quantitative-lot criteria search to models whose four low flag bits are
            // all clear: a flag of 16 passes (16 & 15 = 0), a flag of 3 is excluded.
            avListeRecherCriteres1.SQLAddWhere = string.Format("m.flag & {0} = {1}", 15, 0);

            // The string arrays are the SQL aliases each column format uses in the plan-model
            // browse; the code column combines the model alias with the four level aliases.
            Browse.AutoFormat.ForceFormat(b2CodeModele, Browse.FormatHeaderType.COD_MODELE, new string[] { "m", "n1", "n2", "n3", "n4" });
            Browse.AutoFormat.ForceFormat(b2Marque, Browse.FormatHeaderType.MARQUE, new string[] { "ma" });
            Browse.AutoFormat.ForceFormat(b2Rfs, Browse.FormatHeaderType.RFS, new string[] { "sf" });
            Browse.AutoFormat.ForceFormat(b2Cat1, Browse.FormatHeaderType.CAT1, new string[] { "c1" });
            Browse.AutoFormat.ForceFormat(b2Cat2, Browse.FormatHeaderType.CAT2, new string[] { "c2" });
            Browse.AutoFormat.ForceFormat(b2Cat3, Browse.FormatHeaderType.CAT3, new string[] { "c3" });
            Browse.AutoFormat.ForceFormat(b2Cat4, Browse.FormatHeaderType.CAT4, new string[] { "c4" });
            Browse.AutoFormat.ForceFormat(b2Saison, Browse.FormatHeaderType.SAISON, new string[] { "sa" });
            Browse.AutoFormat.ForceFormat(b2Collection, Browse.FormatHeaderType.COLLECTION, new string[] { "col" });
            Browse.AutoFormat.ForceFormat(b2LibelleModele, Browse.FormatHeaderType.MODELE, new string[] { "m" });
            Browse.AutoFormat.ForceFormat(b2LibelleCritere, Browse.FormatHeaderType.CRITMOD, new string[] { "c" });
            Browse.AutoFormat.ForceFormat(bCodeRef, Browse.FormatHeaderType.COD_LAB, new string[] { "m", "c" });

        }

        /// <summary>
        /// Adds the model criterion No_Critmod as a new component of the current multi-model lot,
        /// then refreshes the component list, the default model fields and the price list.
        /// </summary>
        private void _AddModeleLot(long? No_Critmod)
        {
            lock (this)
            {
                // Nothing is added while the plan has no lot to add to, for example on the
                // promotion or header tabs.
                if (!_MetierLotPlan.IsLotExist)
                    return;
            }

            // A null criterion or an empty store selection silently cancels the add, because
            // prices are built per store.
            if (No_Critmod.HasValue && avMultiMag1.GetListMags().Count != 0)
            {
                lock (this)
                {
                    // A criterion already in the lot is ignored, so adding the same model twice
                    // leaves the lot unchanged.
                    if (_Lot.IsLotComposantExist(No_Critmod.Value))
                        return;
                }

                MetierLotPlan.LotComposant mal = null;
                // The grid is read before the work delegate, so the new component uses the grid
                // chosen when the add started.
                long? no_grille = avGrille.NextGenChoix;
                SGBDM.Action(this.FindForm(), delegate (ContexteFrontEnd c)
                {
                    lock (this)
                        mal = _Lot.AddLotComposant(c, No_Critmod.Value, no_grille);
                },
                delegate (Traitment t)
                {
                    if (_VCtrlHotSpot2 != null)
                        _VCtrlHotSpot2.Close();
                    _VCtrlHotSpot2 = null;

                    // mal stays null if AddLotComposant returned nothing, and then the lists are
                    // left as they were.
                    if (mal != null)
                    {
                        vListModeleLot.Liste.Add(mal);
                        // The list is rebuilt once for the new item and again in full after focus
                        // returns to the selector.
                        vListModeleLot.GeneListeNonThread(mal);
                        avCritModSelect1.Focus();
                        vListModeleLot.GeneListeNonThread();
                        // Must run after the component is in the list: with exactly one component
                        // it copies that model's attributes as defaults.
                        GenerationModele();
                        CreateListeSaisie();
                        // Clears the selector so the next model can be chosen at once.
                        avCritModSelect1.ResetObject();
                    }
                });
            }
        }

        /// <summary>
        /// Rebuilds the price list of the multi-model tab from the current lot; it does nothing
        /// when the lot has no component or no lot is active.
        /// </summary>
        private void CreateListeSaisie()
        {
            if (vListModeleLot.Liste.Count == 0 || _Lot == null)
                return;

            List<MetierLotPlan.LotPrix> list = null;
            SGBDM.Action(this.FindForm(), delegate (ContexteFrontEnd c)
            {
                list = _Lot.GetLotPrix(c);
            },
            delegate (Traitment t)
            {
                vListeQuantiteLot.Liste = list;
                // A multi-model lot is priced for a quantity of 1, unlike the quantitative tab,
                // which uses vNumericQte.
                vListeQuantiteLot.QteLot = 1;
                vListeQuantiteLot.Arrondi = controlArrondi1.Arrondi;
                vListeQuantiteLot.GeneListeNonThread();
            });
        }

        /// <summary>
        /// When the lot holds exactly one component, copies that model's brand, categories, levels,
        /// season, sub-family, tax group, collection and label into the new-model fields as
        /// defaults; with two or more components the fields are left as they are.
        /// </summary>
        private void GenerationModele()
        {
            if (vListModeleLot.Liste.Count == 1)
            {
                MetierLotPlan.LotComposant composant = vListModeleLot.Liste[0];
                champModele1.avMarque.NextGenChoix = composant.ModeleComposant.GetModeleMarque();
                champModele1.avCat1.NextGenChoix = composant.ModeleComposant.GetModeleNoCategorie(1);
                champModele1.avCat2.NextGenChoix = composant.ModeleComposant.GetModeleNoCategorie(2);
                champModele1.avCat3.NextGenChoix = composant.ModeleComposant.GetModeleNoCategorie(3);
                champModele1.avCat4.NextGenChoix = composant.ModeleComposant.GetModeleNoCategorie(4);
                var CritMod = composant.ModeleComposant.GetCritMod();
                champModele1.avNiveau1.NextGenChoix = CritMod.No_Niveau1;
                champModele1.avNiveau2.NextGenChoix = CritMod.No_Niveau2;
                champModele1.avNiveau3.NextGenChoix = CritMod.No_Niveau3;
                champModele1.avNiveau4.NextGenChoix = CritMod.No_Niveau4;
                champModele1.avSaison.NextGenChoix = CritMod.No_Saison;
                champModele1.avSousFamille.NextGenChoix = composant.ModeleComposant.GetModeleSous_Famille();
                champModele1.avTaxes.NextGenChoix = composant.ModeleComposant.GetModeleGroupeTaxe();
                champModele1.avCollection.NextGenChoix = CritMod.No_Collection;
                champModele1.avEtiquette.NextGenChoix = composant.ModeleComposant.GetModeleEtiquette();
                // The code and both labels are cleared so the lot model gets its own identity
                // instead of the component's.
                champModele1.vLibelleCritere.Text = string.Empty;
                champModele1.vLibelleModele.Text = string.Empty;
                champModele1.avModele.Text = string.Empty;
            }
        }

        /// <summary>
        /// Loads the existing multi-model lot identified by No_CritMod, shows its components and
        /// prices, copies its lot model into the model fields, then makes the lot read-only with
        /// _DisableLot.
        /// </summary>
        private void _LectureModeleLot(long No_CritMod)
        {
            MetierLotPlan.Lot lot = null;
            SGBDM.Action(this.FindForm(), delegate (ContexteFrontEnd c)
            {
                lock (this)
                    lot = _MetierLotPlan.LoadLotCritmod(c, No_CritMod);
            },
            delegate (Traitment t)
            {
                lock (this)
                {
                    _Lot = lot;
                    vListModeleLot.AnnuleSaisie();
                    vListeQuantiteLot.AnnuleSaisie();
                    // Set while the grid and fields are filled, so avRechGrille_DataValidated does
                    // not rewrite the loaded lot's grid.
                    _Modif = true;
                    // The grid's sizes must be shown before Liste is set so the component rows get
                    // the matching size columns.
                    vListModeleLot.AfficheLaGrille(lot.ModeleLot.GetTaillesEncours());
                    vListModeleLot.Liste = lot.GetLotComposants();
                    vListModeleLot.GeneListeNonThread();
                    champModele1.avCat1.NextGenChoix = lot.ModeleLot.GetModeleNoCategorie(1);
                    champModele1.avCat2.NextGenChoix = lot.ModeleLot.GetModeleNoCategorie(2);
                    champModele1.avCat3.NextGenChoix = lot.ModeleLot.GetModeleNoCategorie(3);
                    champModele1.avCat4.NextGenChoix = lot.ModeleLot.GetModeleNoCategorie(4);
                    champModele1.avNiveau1.NextGenChoix = lot.ModeleLot.GetCritMod().No_Niveau1;
                    champModele1.avNiveau2.NextGenChoix = lot.ModeleLot.GetCritMod().No_Niveau2;
                    champModele1.avNiveau3.NextGenChoix = lot.ModeleLot.GetCritMod().No_Niveau3;
                    champModele1.avNiveau4.NextGenChoix = lot.ModeleLot.GetCritMod().No_Niveau4;
                    champModele1.avModele.Text = lot.ModeleLot.GetModeleCode_Modele();
                    champModele1.vLibelleCritere.Text = lot.ModeleLot.GetCritMod().Libelle;
                    champModele1.vLibelleModele.Text = lot.ModeleLot.GetModeleLibelle();
                    champModele1.avEtiquette.NextGenChoix = lot.ModeleLot.GetModeleEtiquette();
                    // Shows the lot model's own grid in the grid field.
                    avGrille.NextGenChoix = lot.ModeleLot.GetModeleGrilleTaille();
                    champModele1.avMarque.NextGenChoix = lot.ModeleLot.GetModeleMarque();
                    champModele1.avSousFamille.NextGenChoix = lot.ModeleLot.GetModeleSous_Famille();
                    champModele1.avTaxes.NextGenChoix = lot.ModeleLot.GetModeleGroupeTaxe();
                    champModele1.avCollection.NextGenChoix = lot.ModeleLot.GetCritMod().No_Collection;
                    champModele1.avSaison.NextGenChoix = lot.ModeleLot.GetCritMod().No_Saison;
                    vListeQuantiteLot.QteLot = 1;
                    // CreateListeSaisie runs its own Action; the lines after it apply the rounding
                    // and rebuild the list that is shown now.
                    CreateListeSaisie();
                    vListeQuantiteLot.Arrondi = controlArrondi1.Arrondi;
                    vListeQuantiteLot.GeneListeNonThread();
                    avCritModSelect1.Focus();
                    // A freshly loaded lot counts as unmodified, so ContainHasBeenModified and the
                    // unsaved-change prompt start clean.
                    vListeQuantiteLot.Modification = false;
                    _Modif = false;
                }
                // Runs after the lock is released and after the component rows exist, because it
                // inspects each row's cell data.
                _DisableLot();
            });
        }

        /// <summary>
        /// Makes a loaded lot read-only: the grid, model fields, selector and add and remove
        /// buttons are disabled, and the quantity column is locked.
        /// </summary>
        private void _DisableLot()
        {
            avGrille.Enabled = false;
            champModele1.Enabled = false;
            avCritModSelect1.Enabled = false;
            vAddModele.Enabled = false;
            vSupModele.Enabled = false;
            bQte.ColonneEdit = false;
            // Each component column stays editable if at least one row holds a single value, or a
            // pair with a non-empty first entry and an empty second one. For example {"38", ""}
            // keeps the column editable; {"38", "x"} and {"", null} do not.
            if (vListModeleLot.Items.Count != 0)
            {
                foreach (Listes.BColumnHeader column in vListModeleLot.BColumnHeaders)
                {
                    bool editable = false;
                    for (int i = 0; i < vListModeleLot.Items.Count; i++)
                    {
                        // column.Index doubles as the index into each row's data array.
                        object donnee = vListModeleLot.Items[i].data[column.Index].donnee;
                        object[] valeurs = donnee as object[];
                        if (valeurs == null || valeurs.Length <= 1)
                            editable = true;
                        else if (!((valeurs[1] != null && Convert.ToString(valeurs[1]) != string.Empty) || (string)valeurs[0] == string.Empty))
                            editable = true;
                    }
                    column.ColonneEdit = editable;
                }
            }
        }

        /// <summary>
        /// Reverses _DisableLot so a new lot can be built: every control and every component column
        /// becomes editable again.
        /// </summary>
        private void _EnabledLot()
        {
            avGrille.Enabled = true;
            champModele1.Enabled = true;
            avCritModSelect1.Enabled = true;
            vAddModele.Enabled = true;
            vSupModele.Enabled = true;
            bQte.ColonneEdit = true;
            foreach (Listes.BColumnHeader column in vListModeleLot.BColumnHeaders)
                column.ColonneEdit = true;
        }

        /// <summary>
        /// Empties the multi-model entry: cancels edits, resets the model fields, grid and
        /// selector, empties both lists' data and rows, and drops _Lot.
        /// </summary>
        private void _ClearLot()
        {
            vListModeleLot.AnnuleSaisie();
            vListeQuantiteLot.AnnuleSaisie();
            champModele1.ResetObject();
            avGrille.ResetObject();
            vListeQuantiteLot.Modification = false;
            _Lot = null;
            // Liste and Items are cleared separately because the list keeps its business data and
            // its displayed rows apart; Invalidate repaints the now empty grid.
            vListeQuantiteLot.Liste.Clear();
            vListeQuantiteLot.Items.Clear();
            vListeQuantiteLot.Invalidate();
            vListModeleLot.Liste.Clear();
            vListModeleLot.Items.Clear();
            vListModeleLot.Invalidate();
            avCritModSelect1.ResetObject();
            // Edit rights are restored here too, so a cleared lot is not left read-only from an
            // earlier load.
            bQte.ColonneEdit = true;
            foreach (Listes.BColumnHeader column in vListModeleLot.BColumnHeaders)
                column.ColonneEdit = true;
        }

        /// <summary>
        /// Loads, or creates, the quantitative lot for criterion No_CritMod at the quantity in
        /// vNumericQte, then shows its prices in the quantitative list and starts editing the first
        /// cell.
        /// </summary>
        private void _LectureModeleQte(long No_CritMod)
        {
            // Without stores no prices can be built, so nothing is loaded.
            if (avMultiMag1.GetListMags().Count == 0)
                return;

            MetierLotPlan.Lot lot = null;
            List<MetierLotPlan.LotPrix> listlotprix = new List<MetierLotPlan.LotPrix>();
            // The quantity is read before the work delegate; the completion reads vNumericQte
            // again for QteLot.
            int qte = vNumericQte.ValueInt;
            SGBDM.Action(this.FindForm(), delegate (ContexteFrontEnd c)
            {
                lock (this)
                {
                    lot = _MetierLotPlan.LoadOrCreatCritmodToLotQte(c, No_CritMod, qte);
                    // If no lot comes back, listlotprix stays the empty list created above and the
                    // list is shown empty.
                    if (lot != null)
                        listlotprix = lot.GetLotPrix(c);
                }
            },
            delegate (Traitment t)
            {
                lock (this)
                {
                    _Lot = lot;
                    vSaisieLotQuantite.Liste = listlotprix;
                    // QteLot now equals vNumericQte, so _ActiveQte will not reload until the
                    // quantity changes again.
                    vSaisieLotQuantite.QteLot = vNumericQte.ValueInt;
                    vSaisieLotQuantite.Arrondi = controlArrondi1.Arrondi;
                    vSaisieLotQuantite.GeneListeNonThread();
                    // Freshly loaded prices count as unmodified, so no unsaved-change prompt
                    // appears before the user edits.
                    vSaisieLotQuantite.Modification = false;
                    vSaisieLotQuantite.EditPremiereCase();
                }
            });
        }

        private void vAnnuler_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Creation du metier
        /// </summary>
        public override void EnCreation()
        {
            // Creates an empty plan for a new record.
            MetierLotPlan metierLotPlan = null;
            LienSGBDM.SGBDM.Action(this.FindForm(), delegate (ContexteFrontEnd c)
            {
                lock (this)
                    metierLotPlan = MetierLotPlan.CreateLotPlan(c);
            },
            delegate (DesignProgress.Traitment t)
            {
                _MetierLotPlan = metierLotPlan;
            });
            // Plan number 0 keeps both lower browses empty until the first save gives the plan a
            // real number.
            bModeleLot.SqlAddWhere = "lo.no_lotplan = 0";
            bElement.SqlAddWhere = "pg.no_lotplan = 0";
        }

        protected override Instruction InstructionDelete(string reference, string Quarantaine)
        {
            // "0" selects the active base; any other string selects the quarantine base.
            TypeQuarantaine type = (Quarantaine == "0") ? TypeQuarantaine.BaseActive : TypeQuarantaine.BaseQuarantaine;
            return new InstructionQuarantaine("lotplan", reference, type);
        }

        /// <summary>
        /// Lecture du metier
        /// </summary>
        /// <param name="LoadedData"></param>
        /// <param name="Clone"></param>
        /// <param name="NamePluginsAddons"></param>
        protected override void DataLoaded(Object LoadedData, bool Clone = false, string NamePluginsAddons = "")
        {
            // Fills the header from the plan that LoadingData stored in _MetierLotPlan; the
            // LoadedData argument is not read.
            lock (this)
            {
                vLibelle.Text = _MetierLotPlan.GetLotPlanLibelle();
                avDateDeb.DateNext = _MetierLotPlan.GetLotPlanDateDebut();
                avDateFin.DateNext = _MetierLotPlan.GetLotPlanDateFin();
                avMultiMag1.IncludeListMags(_MetierLotPlan.GetMagasins());
                // Both browses are filtered on this plan's number, then only the visible one is
                // rebuilt.
                bModeleLot.SqlAddWhere = string.Format("lo.no_lotplan = {0}", _MetierLotPlan.GetLotPlanNoLotPlan());
                bElement.SqlAddWhere = string.Format("pg.no_lotplan = {0}", _MetierLotPlan.GetLotPlanNoLotPlan());
                GeneListeLot();
            }
        }

        /// <summary>
        /// lecture des données dans le metier
        /// </summary>
        /// <param name="ReadingTraitment"></param>
        /// <returns></returns>
        protected override Object LoadingData(Traitment ReadingTraitment)
        {
            RepGestionBase.ContexteMetier c = new LienSGBDM.ContexteFrontEnd(ReadingTraitment);
            // _No_Interne must hold a number; Convert.ToInt64 throws on any other text.
            _MetierLotPlan = MetierLotPlan.LoadLotPlan(c, Convert.ToInt64(_No_Interne));
            return _MetierLotPlan;
        }

        /// <summary>
        /// Veirification de l'entête
        /// </summary>
        /// <returns></returns>
        private bool CheckDataEntete()
        {
            // Hotspots from the previous check are closed first so old marks do not stay after the
            // fix.
            if (_VCtrlHotSpot != null)
                _VCtrlHotSpot.Close();
            _VCtrlHotSpot = null;

            if (_VCtrlHotSpot3 != null)
                _VCtrlHotSpot3.Close();
            _VCtrlHotSpot3 = null;

            if (_VCtrlHotSpot4 != null)
                _VCtrlHotSpot4.Close();
            _VCtrlHotSpot4 = null;
            bool Check = false;
            // Dates are compared only when both are used; an open-ended range is valid.
            if (avDateDeb.IsUsed && avDateFin.IsUsed && avDateDeb.Date > avDateFin.Date)
            {
                // This hotspot and the label one are not stored in a field, so only the store
                // hotspot is closed by the next check.
                new AvForm.VCtrlHotSpot(avDateDeb, 150994952);
                Check = true;
            }

            if (avMultiMag1.GetArrayListMags().Count == 0)
            {
                _VCtrlHotSpot = new AvForm.VCtrlHotSpot(avMultiMag1, 150994945);
                Check = true;
            }
            if (vLibelle.Text == string.Empty)
            {
                new AvForm.VCtrlHotSpot(vLibelle, 150994945);
                Check = true;
            }
            return Check;
        }

        /// <summary>
        /// Vérification de la saisie du modèle
        /// </summary>
        /// <returns></returns>
        private bool CheckData()
        {
            bool Check = CheckDataEntete();
            if (vTabSaisie.SelectedTab == vTabModele)
            {
                if (champModele1.avModele.Text == string.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.avModele, 150994945);
                    Check = true;
                }

                // CheckMustExist returning false means the typed value does not match an existing
                // record.
                if (!champModele1.avMarque.CheckMustExist())
                    Check = true;

                if (!avGrille.CheckMustExist())
                    Check = true;

                if (!champModele1.avEtiquette.CheckMustExist())
                    Check = true;

                if (!champModele1.avTaxes.CheckMustExist())
                    Check = true;

                if (!champModele1.avSaison.CheckMustExist())
                    Check = true;

                if (!champModele1.avCollection.CheckMustExist())
                    Check = true;

                // Each category, label, sub-family and level becomes mandatory only when the
                // matching user behaviour parameter equals 1.
                if (Parametre.CurrentUser.Params.Comportement.UCategorie1 == 1 &&
                    champModele1.avCat1.Text.Trim() == String.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.avCat1, 150994945);
                    Check = true;
                }

                if (Parametre.CurrentUser.Params.Comportement.UCategorie2 == 1 &&
                    champModele1.avCat2.Text.Trim() == String.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.avCat2, 150994945);
                    Check = true;
                }

                if (Parametre.CurrentUser.Params.Comportement.UCategorie3 == 1 &&
                    champModele1.avCat3.Text.Trim() == String.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.avCat3, 150994945);
                    Check = true;
                }

                if (Parametre.CurrentUser.Params.Comportement.UCategorie4 == 1 &&
                    champModele1.avCat4.Text.Trim() == String.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.avCat4, 150994945);
                    Check = true;
                }

                if (Parametre.CurrentUser.Params.Comportement.ULibModeles == 1 &&
                    champModele1.vLibelleModele.Text.Trim() == String.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.vLibelleModele, 150994945);
                    Check = true;
                }

                if (Parametre.CurrentUser.Params.Comportement.USous_Famille == 1 &&
                    champModele1.avSousFamille.Text.Trim() == String.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.avSousFamille, 150994945);
                    Check = true;
                }

                if (Parametre.CurrentUser.Params.Comportement.UNiveau1 == 1 &&
                    champModele1.avNiveau1.Text.Trim() == String.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.avNiveau1, 150994945);
                    Check = true;
                }

                if (Parametre.CurrentUser.Params.Comportement.UNiveau2 == 1 &&
                    champModele1.avNiveau2.Text.Trim() == String.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.avNiveau2, 150994945);
                    Check = true;
                }

                if (Parametre.CurrentUser.Params.Comportement.UNiveau3 == 1 &&
                    champModele1.avNiveau3.Text.Trim() == String.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.avNiveau3, 150994945);
                    Check = true;
                }

                if (Parametre.CurrentUser.Params.Comportement.UNiveau4 == 1 &&
                    champModele1.avNiveau4.Text.Trim() == String.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.avNiveau4, 150994945);
                    Check = true;
                }

                if (Parametre.CurrentUser.Params.Comportement.ULibCritere == 1 &&
                    champModele1.vLibelleCritere.Text.Trim() == String.Empty)
                {
                    new AvForm.VCtrlHotSpot(champModele1.vLibelleCritere, 150994945);
                    Check = true;
                }
            }


            if (vTabSaisie.SelectedTab == vTabEnsemble)
            {
                // On the promotion tab, saisiePormo1.CheckData returns true on error, the same
                // sense as here.
                if (saisiePormo1.CheckData())
                    Check = true;
            }
            return Check;
        }

        private void SaisieLotPlan_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closes every open hotspot so none outlives the form.
            if (_VCtrlHotSpot != null)
                _VCtrlHotSpot.Close();
            _VCtrlHotSpot = null;

            if (_VCtrlHotSpot2 != null)
                _VCtrlHotSpot2.Close();
            _VCtrlHotSpot2 = null;

            if (_VCtrlHotSpot3 != null)
                _VCtrlHotSpot3.Close();
            _VCtrlHotSpot3 = null;

            if (_VCtrlHotSpot4 != null)
                _VCtrlHotSpot4.Close();
            _VCtrlHotSpot4 = null;

            // Only a plan saved at least once in this session, with _EngOk set by an
            // Enregistrement completion, is closed in the business layer; no completion delegate
            // is given.
            if (_EngOk)
            {
                SGBDM.Action(this.FindForm(),
                delegate (ContexteFrontEnd c)
                {
                    lock (this)
                        _MetierLotPlan.Cloture(c);
                }, null);
            }
        }

        private void avMultiMag1_BrowseGenerated(Object sender, EventArgs e)
        {
            // The store list is rebuilt asynchronously, so the plan's stores are applied again
            // once it exists.
            if (_MetierLotPlan != null)
                avMultiMag1.IncludeListMags(_MetierLotPlan.GetMagasins());
            vLibelle.Focus();
        }

        private void vEngSuivant_Click(object sender, EventArgs e)
        {
            Enregistrement(true);
        }

        private void vOk_Click(object sender, System.EventArgs e)
        {
            Enregistrement();
        }

        /// <summary>
        /// Validates, copies the header and, on the model tab, the model fields into the plan, then
        /// saves according to the entry tab. It returns true when validation failed and false once
        /// a save has been started.
        /// </summary>
        private bool Enregistrement(bool suivant = false)
        {
            if (CheckData())
                return true;

            // The header is copied on every tab, so any save also writes label, dates and stores.
            _MetierLotPlan.SetLotPlanDateDebut(avDateDeb.DateNext);
            _MetierLotPlan.SetLotPlanDateFin(avDateFin.DateNext);
            _MetierLotPlan.SetLotPlanLibelle(vLibelle.Text);
            _MetierLotPlan.SetAllMagasin(avMultiMag1.GetNoMagains());

            // On the model tab _Lot must already be set, either by the tab change or by
            // _LectureModeleLot.
            if (vTabSaisie.SelectedTab == vTabModele)
            {
                var CritMod = _Lot.ModeleLot.GetCritMod();
                _Lot.ModeleLot.SetModeleCode_Modele(champModele1.avModele.Text);
                CritMod.SetLibelle(champModele1.vLibelleCritere.Text);
                _Lot.ModeleLot.SetModeleLibelle(champModele1.vLibelleModele.Text);
                // An empty category choice stores the fixed value 16384 instead of the control's
                // choice; levels 1 to 4 below follow the same rule.
                if (champModele1.avCat1.Choix != string.Empty)
                    _Lot.ModeleLot.SetModeleCategorie(1, champModele1.avCat1.NextGenChoix);
                else
                    _Lot.ModeleLot.SetModeleCategorie(1, 16384L);

                if (champModele1.avCat2.Choix != string.Empty)
                    _Lot.ModeleLot.SetModeleCategorie(2, champModele1.avCat2.NextGenChoix);

                else
                    _Lot.ModeleLot.SetModeleCategorie(2, 16384L);

                if (champModele1.avCat3.Choix != string.Empty)
                    _Lot.ModeleLot.SetModeleCategorie(3, champModele1.avCat3.NextGenChoix);
                else
                    _Lot.ModeleLot.SetModeleCategorie(3, 16384L);

                if (champModele1.avCat4.Choix != string.Empty)
                    _Lot.ModeleLot.SetModeleCategorie(4, champModele1.avCat4.NextGenChoix);
                else
                    _Lot.ModeleLot.SetModeleCategorie(4, 16384L);

                CritMod.SetCollection(champModele1.avCollection.NextGenChoix, string.Empty);
                _Lot.ModeleLot.SetModeleEtiquette(champModele1.avEtiquette.NextGenChoix);
                _Lot.ModeleLot.SetModeleGroupeTaxe(champModele1.avTaxes.NextGenChoix);
                _Lot.ModeleLot.SetModeleMarque(champModele1.avMarque.NextGenChoix);
                if (champModele1.avNiveau1.Choix != string.Empty)
                    CritMod.SetNiveau(1, champModele1.avNiveau1.NextGenChoix);
                else
                    CritMod.SetNiveau(1, 16384L);

                if (champModele1.avNiveau2.Choix != string.Empty)
                    CritMod.SetNiveau(2, champModele1.avNiveau2.NextGenChoix);
                else
                    CritMod.SetNiveau(2, 16384L);

                if (champModele1.avNiveau3.Choix != string.Empty)
                    CritMod.SetNiveau(3, champModele1.avNiveau3.NextGenChoix);
                else
                    CritMod.SetNiveau(3, 16384L);

                if (champModele1.avNiveau4.Choix != string.Empty)
                    CritMod.SetNiveau(4, champModele1.avNiveau4.NextGenChoix);
                else
                    CritMod.SetNiveau(4, 16384L);

                CritMod.SetSaison(champModele1.avSaison.NextGenChoix);
                _Lot.ModeleLot.SetModeleSous_Famille(champModele1.avSousFamille.NextGenChoix);

            }

            if (vTabSaisie.SelectedTab == vTabLotQ || vTabSaisie.SelectedTab == vTabModele)
            {
                SGBDM.Action(this.FindForm(), delegate (ContexteFrontEnd c)
                 {
                    lock (this)
                        _MetierLotPlan.Sauvegarde(c, true);
                },
                delegate (Traitment t)
                {
                    // The save may have created the plan, so its number is read back here for
                    // _No_Interne and both browse filters.
                    _No_Interne = _MetierLotPlan.GetLotPlanNoLotPlan().ToString();
                    _EngOk = true;
                    bModeleLot.SqlAddWhere = string.Format("lo.no_lotplan = {0}", _MetierLotPlan.GetLotPlanNoLotPlan());
                    bElement.SqlAddWhere = string.Format("pg.no_lotplan = {0}", _MetierLotPlan.GetLotPlanNoLotPlan());
                    GeneListeLot();
                    if (vTabSaisie.SelectedTab == vTabModele)
                    {
                        // After saving a multi-model lot, the entry is cleared and unlocked for
                        // the next lot.
                        _ClearLot();
                        _EnabledLot();
                        avCritModSelect1.Focus();
                    }

                    // "Validate and next" moves the criteria list to its next entry, whose
                    // selection event loads that lot; a plain save reloads the current criterion
                    // instead.
                    if (vTabSaisie.SelectedTab == vTabLotQ && suivant)
                    {
                        avListeRecherCriteres1.OnSuivant();
                    }
                    else if (vTabSaisie.SelectedTab == vTabLotQ)
                        _LectureModeleQte(Convert.ToInt64(avListeRecherCriteres1.Choix));
                });
            }
            else if(vTabSaisie.SelectedTab == vTabEnsemble)
            {   
                // Writes the promotion editor into its group before the plan is saved.
                saisiePormo1.AffectPromoGroup();
                SGBDM.Action(this.FindForm(), delegate (ContexteFrontEnd c)
                {
                    lock(this)
                        _MetierLotPlan.Sauvegarde(c, true);
                },
                    delegate (Traitment t)
                    {
                        _No_Interne = _MetierLotPlan.GetLotPlanNoLotPlan().ToString();
                        _EngOk = true;
                        bModeleLot.SqlAddWhere = string.Format("lo.no_lotplan = {0}", _MetierLotPlan.GetLotPlanNoLotPlan());
                        bElement.SqlAddWhere = string.Format("pg.no_lotplan = {0}", _MetierLotPlan.GetLotPlanNoLotPlan());
                        GeneListeLot();
                        // After saving, a new empty promotion group is attached so the editor is
                        // ready for the next set.
                        lock (this)
                            saisiePormo1.PromoGroup = _MetierLotPlan.AddPromoGroup();
                        saisiePormo1.Focus();
                    });
            }
            else if(vTabSaisie.SelectedTab == vTabPage1)
            {
                // Header tab: only the plan is saved and the browse filters updated; no list is
                // rebuilt.
                SGBDM.Action(this.FindForm(), delegate (ContexteFrontEnd c)
                {
                    lock (this)
                        _MetierLotPlan.Sauvegarde(c, true);
                },
                delegate (Traitment t)
                {
                    _No_Interne = _MetierLotPlan.GetLotPlanNoLotPlan().ToString();
                    _EngOk = true;
                    bModeleLot.SqlAddWhere = string.Format("lo.no_lotplan = {0}", _MetierLotPlan.GetLotPlanNoLotPlan());
                    bElement.SqlAddWhere = string.Format("pg.no_lotplan = {0}", _MetierLotPlan.GetLotPlanNoLotPlan());
                });
            }
            // Runs on every tab right after the save call returns, clearing the quantitative
            // list's unsaved flag.
            vSaisieLotQuantite.Modification = false;
            return false;
        }

        /// <summary>
        /// A change of quantity reloads the quantitative lot only when it differs from the quantity
        /// already shown.
        /// </summary>
        private void vNumericUpDown1_DataChanged(object sender, EventArgs e)
        {
            _ActiveQte();
        }

        private void vQtePre_Click(Object sender, EventArgs e)
        {
            // Steps back one entry in _ListQte and loads the lot for that quantity; nothing
            // happens at the first entry.
            if (_IndexQte > 0)
            {
                _IndexQte--;
                if (_ListQte.Count > 0 && _IndexQte < _ListQte.Count)
                {
                    vNumericQte.ValueInt = _ListQte[_IndexQte];
                    _ActiveQte();
                    _AfficheBoutonQte();
                }
            }
        }

        private void vQteSui_Click(Object sender, EventArgs e)
        {
            // Steps forward one entry in _ListQte; nothing happens at the last entry.
            if (_IndexQte < _ListQte.Count - 1)
            {
                _IndexQte++;
                if (_ListQte.Count > 0 && _IndexQte < _ListQte.Count)
                {
                    vNumericQte.ValueInt = _ListQte[_IndexQte];
                    _ActiveQte();
                    _AfficheBoutonQte();
                }
            }
        }

        /// <summary>
        /// Rebuilds _ListQte from the current quantity alone, so it holds one value, _IndexQte
        /// becomes 0, and _AfficheBoutonQte then disables both step buttons.
        /// </summary>
        private void _CalculListQte()
        {
            _ListQte.Clear();
            _ListQte.Add(vNumericQte.ValueInt);
            _ListQte.Sort();

            _IndexQte = _ListQte.IndexOf(vNumericQte.ValueInt);
            _AfficheBoutonQte();
        }

        private void _ActiveQte()
        {
            // Prevents reloading the lot when the field is set back to the quantity already
            // loaded.
            if (vSaisieLotQuantite.QteLot != vNumericQte.ValueInt)
            {
                _LectureModeleQte(Convert.ToInt64(avListeRecherCriteres1.Choix));
            }
        }

        private void _AfficheBoutonQte()
        {
            vQtePre.Enabled = _IndexQte > 0;
            // The non-short-circuit | evaluates both tests; "next" is enabled only for an index
            // from 0 to Count - 2. With 3 entries and index 1 it is enabled; at index 2 it is not.
            vQteSui.Enabled = !((_IndexQte < 0) | (_IndexQte >= (_ListQte.Count - 1)));
        }

        /// <summary>
        /// Each time the quantitative list is built, the quantity list is recomputed.
        /// </summary>
        private void SaisieLotQuantite_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            _CalculListQte();
        }

        private void SaisieLotPlan_ApresLectureXml(object sender, System.EventArgs e)
        {
            // Restores each price list's automatic store, size and maximum-quantity options from
            // user preferences, defaulting to false; the two lists use separate sections.
            vSaisieLotQuantite._AutoMag = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Lot, Promos", "AutoMag", false);
            vSaisieLotQuantite._AutoTaille = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Lot, Promos", "AutoTaille", false);
            vSaisieLotQuantite._AutoQteMax = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Lot, Promos", "AutoQteMax", false);

            vListeQuantiteLot._AutoMag = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Lot, Promos lot", "AutoMag", false);
            vListeQuantiteLot._AutoTaille = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Lot, Promos lot", "AutoTaille", false);
            vListeQuantiteLot._AutoQteMax = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Lot, Promos lot", "AutoQteMax", false);

            // A new plan always opens on the designer's default tab; an existing one reopens on
            // the tab saved last time.
            if (_MetierLotPlan != null && !_MetierLotPlan.IsCreation())
                vTabSaisie.SelectedIndex = (int)Parametre.CurrentUser.ConfortParams.GetParam("Lot, Promos", "Saisie", 0);
            // Then the lower list tab is kept consistent with the entry tab.
            _ContoleTab();
        }

        private void SaisieLotPlan_AvantSauvegardXml(object sender, System.EventArgs e)
        {
            // Mirror of SaisieLotPlan_ApresLectureXml: same sections and keys, so the options and
            // the selected tab survive between sessions.
            Parametre.CurrentUser.ConfortParams.SetParam("Lot, Promos", "AutoMag", vSaisieLotQuantite._AutoMag);
            Parametre.CurrentUser.ConfortParams.SetParam("Lot, Promos", "AutoTaille", vSaisieLotQuantite._AutoTaille);
            Parametre.CurrentUser.ConfortParams.SetParam("Lot, Promos", "AutoQteMax", vSaisieLotQuantite._AutoQteMax);

            Parametre.CurrentUser.ConfortParams.SetParam("Lot, Promos lot", "AutoMag", vListeQuantiteLot._AutoMag);
            Parametre.CurrentUser.ConfortParams.SetParam("Lot, Promos lot", "AutoTaille", vListeQuantiteLot._AutoTaille);
            Parametre.CurrentUser.ConfortParams.SetParam("Lot, Promos lot", "AutoQteMax", vListeQuantiteLot._AutoQteMax);

            Parametre.CurrentUser.ConfortParams.SetParam("Lot, Promos", "Saisie", vTabSaisie.SelectedIndex);
        }

        /// <summary>
        /// Rebuilds only the browse on the visible lower tab; the other is rebuilt when its tab is
        /// selected.
        /// </summary>
        private void GeneListeLot()
        {
            if (vTabListe.SelectedTab == vTabMPlan)
                bModeleLot.GeneListe();
            else
                bElement.GeneListe();
        }

        private void SaisieLotPlan_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Keys.Add is the keypad plus; it adds the selected model, like the + button.
                case Keys.Add:
                    if (avCritModSelect1.Choix != string.Empty)
                        _AddModeleLot(Convert.ToInt64(avCritModSelect1.Choix));
                    break;
            }
        }

        /// <summary>
        /// After a cell of the component list is validated, prices are recomputed, because
        /// component quantities change the lot prices.
        /// </summary>
        private void vListModeleLot_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            CreateListeSaisie();
        }

        private void vAddModele_Click(object sender, System.EventArgs e)
        {
            if (avCritModSelect1.Choix != string.Empty)
                _AddModeleLot(Convert.ToInt64(avCritModSelect1.Choix));
        }

        private void avCritModSelect1_ApresSelectionParBouton(Object source, BrowseEventDataArgs e)
        {
            if (avCritModSelect1.Choix != string.Empty)
                _AddModeleLot(Convert.ToInt64(avCritModSelect1.Choix));
        }

        private void vSupModele_Click(object sender, EventArgs e)
        {
            // Removes the selected component only after a Yes answer; the default button is No.
            if (vListModeleLot.SelectValide())
            {
                if (System.Windows.Forms.MessageBox.Show(this, LoadResources.LoadPack.Translate("Voulez-vous réellement supprimer ce modèle du lot?"),
                LoadResources.LoadPack.Translate("Attention"), System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    MetierLotPlan.LotComposant LotCmp = (MetierLotPlan.LotComposant)vListModeleLot.ChampDeReference;
                    // The component is removed from both the business list and the displayed rows
                    // so they stay aligned.
                    vListModeleLot.Liste.Remove(LotCmp);
                    vListModeleLot.Items.RemoveAt(vListModeleLot.Selected);
                    // Keeps the selection inside the list when the last row was removed; with no
                    // row left it becomes -1.
                    if (vListModeleLot.Selected >= vListModeleLot.Items.Count)
                        vListModeleLot.Selected = vListModeleLot.Items.Count - 1;
                    vListModeleLot.Invalidate();
                    avCritModSelect1.Focus();
                    vListModeleLot.GeneListeNonThread();
                    CreateListeSaisie();
                    // Removing the last component clears the whole lot, including _Lot.
                    if (vListModeleLot.Liste.Count == 0)
                        _ClearLot();
                    avCritModSelect1.ResetObject();
                }
            }
        }

        private void avCritModSelect1_EvRechercheTerminee(object sender, EventArgsSelect e)
        {
            // The search result carries the model criterion to add.
            _AddModeleLot((e.Parametre as QueVeuxTu.RetourArticle).No_CritMod);
        }

        /// <summary>
        /// Applies a newly chosen size grid to the current lot, then refreshes the size columns and
        /// prices.
        /// </summary>
        private void avRechGrille_DataValidated(object sender, EventArgs e)
        {
            // Skipped while _LectureModeleLot fills the controls, and when the plan has no lot.
            if (_Modif)
                return;
            if (!_MetierLotPlan.IsLotExist)
                return;
            long? no_grilletaille = avGrille.NextGenChoix;
            SGBDM.Action(this.FindForm(), delegate (ContexteFrontEnd c)
            {
                lock (this)
                    _Lot.SetGrilleTaille(c, no_grilletaille);
            }, delegate (Traitment t)
            {
                vListModeleLot.AfficheLaGrille(_Lot.ModeleLot.GetTaillesEncours());
                vListModeleLot.GeneListeNonThread();
                CreateListeSaisie();
                // A disabled grid field means the lot is in read-only mode, so column edit rights
                // are recomputed for the new size columns.
                if(!avGrille.Enabled)
                    _DisableLot();
            });
        }

        /// <summary>
        /// Opens a saved lot from the plan list in the right entry tab. A quantity of 1 marks a
        /// multi-model lot, which is cleared and then loaded on the model tab; any other quantity
        /// selects the quantitative tab, sets the quantity and forces the criterion.
        /// </summary>
        private void bModeleLot_EventModification(object sender, BrowseEventDataArgs e)
        {
            if (bModeleLot.SelectValide())
            {
                // Custom data 0 and 1 come from the browse's extra select columns, lot quantity
                // then lowest criterion number.
                int qte = Convert.ToInt32(bModeleLot.GetCustomData(0));
                if (qte == 1)
                {
                    vTabSaisie.SelectedTab = vTabModele;
                    // Clearing comes after the tab change, whose handler assigned a new lot to
                    // _Lot, so the loaded lot replaces it.
                    _ClearLot();
                    _LectureModeleLot(Convert.ToInt64(bModeleLot.ChampDeReference));
                }
                else {
                    vTabSaisie.SelectedTab = vTabLotQ;
                    vNumericQte.Value = qte;
                    avListeRecherCriteres1.SetForceSelection(Convert.ToString(bModeleLot.GetCustomData(1)));
                }
            }
            // Always cancelled, so the browse never opens its own edit form.
            e.Cancel = true;
        }

        /// <summary>
        /// Reports unsaved entry for the active tab: the quantitative list's flag, any component on
        /// the model tab, or the promotion editor's flag.
        /// </summary>
        protected override bool ContainHasBeenModified()
        {
            if(vTabSaisie.SelectedTab == vTabLotQ)
            {
                return vSaisieLotQuantite.Modification;
            }
            else if (vTabSaisie.SelectedTab == vTabModele)
            {
                return vListModeleLot.Liste.Count != 0;
            }
            else if(vTabSaisie.SelectedTab == vTabEnsemble)
            {
                // AffectPromoGroup writes the editor into the group before its IsModif flag is
                // read.
                return saisiePormo1.AffectPromoGroup().IsModif;
            }
            return false;
        }

        #region Saisie Lot Modèle
        /// <summary>
        /// Reloads the quantitative lot when another criterion is selected, only while the criteria
        /// list is visible.
        /// </summary>
        private void avListeRecherCriteres1_EvNewSelectModele(object sender, EventArgs e)
        {
            if (avListeRecherCriteres1.Visible)
                _LectureModeleQte(Convert.ToInt64(avListeRecherCriteres1.Choix));
        }

        private void avListeRecherCriteres1_EvAvantSelectModele(object sender, CancelEventArgs e)
        {
            // With unsaved quantitative prices, a No answer cancels the selection change; Yes, the
            // default, discards the entry.
            if (vSaisieLotQuantite.Modification && System.Windows.Forms.MessageBox.Show(this, LoadResources.LoadPack.Translate("La dernière saisie n'est pas enregistrée. Voulez-vous annuler les modifications?"),
                LoadResources.LoadPack.Translate("Attention"), System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
            {
                e.Cancel = true;
            }

        }

        private void avListeRecherCriteres1_EvSelectAutreControl(object sender, EventArgs e)
        {
            // Moves the user from the criteria list to the quantity, with its text selected for
            // overtyping.
            vNumericQte.SelectAll();
            vNumericQte.Focus();
        }
        /// <summary>
        /// When the first context item is a filter component, it is applied to both model
        /// selectors; a Data value that is not an array is ignored.
        /// </summary>
        public override void SetBrowseContext(object Data)
        {
            if (Data != null)
            {
                object[] items = Data as object[];
                if (items[0] != null && items[0] is Filters.FilterComponent)
                {
                    avListeRecherCriteres1.SetFilterComponent((Filters.FilterComponent)items[0]);
                    avCritModSelect1.SetFilterComponent((Filters.FilterComponent)items[0]);
                }
            }
        }
        #endregion

        private void vTabListe_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the newly shown browse, then syncs the entry tab.
            GeneListeLot();
            _ContoleTab();
        }

        /// <summary>
        /// Keeps the two tab controls paired: the promotion list goes with the promotion-set tab,
        /// and leaving it while that tab is shown switches to quantitative lots.
        /// </summary>
        private void _ContoleTab()
        {
            if (vTabListe.SelectedTab == vTabPromo)
            {
                if (vTabSaisie.SelectedTab != vTabEnsemble)
                    vTabSaisie.SelectedTab = vTabEnsemble;
            }
            else if (vTabSaisie.SelectedTab == vTabEnsemble)
                vTabSaisie.SelectedTab = vTabLotQ;
        }

        /// <summary>
        /// Sets up the business state for the new entry tab. Any tab other than promotion sets
        /// cancels the promotion editor and starts a new lot; the promotion tab starts a new
        /// promotion group instead; the header tab drops everything the plan holds.
        /// </summary>
        private void vTabSaisie_SelectedIndexChanged(object sender, EventArgs e)
        {
            lock (this)
            {
                // Syncs the lower list first; its change event runs _ContoleTab, which finds the
                // tabs already paired and changes nothing.
                if (vTabSaisie.SelectedTab == vTabEnsemble)
                {
                    if (vTabListe.SelectedTab != vTabPromo)
                        vTabListe.SelectedTab = vTabPromo;
                }
                else
                {
                    if (vTabListe.SelectedTab != vTabMPlan)
                        vTabListe.SelectedTab = vTabMPlan;
                }

                if (vTabSaisie.SelectedTab != vTabEnsemble)
                {
                    saisiePormo1.Annulation();
                    lock (this)
                    {
                        saisiePormo1.PromoGroup = null;
                        // The plan gets a new empty lot for the tab being opened.
                        _Lot = _MetierLotPlan.AddOneLot();
                    }
                    vEngSuivant.Enabled = true;
                }

                if (vTabSaisie.SelectedTab != vTabModele)
                {
                    champModele1.Annulation();
                    // Leaving the model tab cancels its fields and re-raises the grid change.
                    avGrille.OnDataChanged();
                }

                // On the quantitative tab, the lot for the already selected criterion is loaded at
                // once.
                if (vTabSaisie.SelectedTab == vTabLotQ && avListeRecherCriteres1.Choix != string.Empty)
                    _LectureModeleQte(Convert.ToInt64(avListeRecherCriteres1.Choix));

                if (vTabSaisie.SelectedTab == vTabEnsemble)
                {
                    lock (this)
                    {
                        saisiePormo1.PromoGroup = _MetierLotPlan.AddPromoGroup();
                        _Lot = null;
                    }
                    // "Validate and next" only walks criteria, so it is disabled on the promotion
                    // and header tabs.
                    vEngSuivant.Enabled = false;
                }

                if (vTabSaisie.SelectedTab == vTabPage1)
                {
                    lock (this)
                    {
                        saisiePormo1.PromoGroup = null;
                        _Lot = null;
                        // Runs after the lot added above, so the header tab starts with no pending
                        // lot or promotion group.
                        _MetierLotPlan.RemoveAll();
                    }
                    vEngSuivant.Enabled = false;
                }
            }
        }

        private void bElement_EventModification(object sender, BrowseEventDataArgs e)
        {
            // Loads the selected promotion group into the editor; the browse's own form is always
            // cancelled.
            if (bElement.SelectValide())
            {
                long no_promogroup = Convert.ToInt64(bElement.ChampDeReference);
                MetierLotPlan.PromoGroup pg = null;
                SGBDM.Action(this.FindForm(), delegate (ContexteFrontEnd c)
                {
                    lock (this)
                        pg = _MetierLotPlan.LoadPromoGroup(c, no_promogroup);
                },
                delegate (Traitment t)
                {
                    lock (this)
                        saisiePormo1.PromoGroup = pg;
                });
            }
            e.Cancel = true;
        }


        #region L'entête
        private void vSauveEntete_Click(object sender, EventArgs e)
        {
            // The button sits on the header tab, so Enregistrement takes its header-only branch.
            Enregistrement();
        }

        private void avMultiMag1_EvChangeSelection(object sender, EventArgs e)
        {
            // Each change to the store selection is written to the plan at once, not only on save.
            lock (this)
                _MetierLotPlan.SetAllMagasin(avMultiMag1.GetNoMagains());
        }
        #endregion
    }
}
