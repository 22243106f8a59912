/*
 * A WinForms user control lists the criteria (CritMod) of a MetierModele in an editable browse,
 * with buttons to create and delete them. The host must call SetCriteres first: it stores the
 * model and the ParamModeleModif, hooks that object's check event to CheckDatas, and loads the
 * rows, and every handler below relies on those two fields. Cell edits, creations, deletions and
 * checkbox changes are written straight into MetierModele, keyed by MagicCritMod, and most of them
 * then raise OnEvCritModModification. The selected row becomes _CritmodSelected, which AllApplique
 * and BindWithDiaporama use to spread a photo sequence over criteria in a background Traitment
 * before rebuilding the browse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Common;
using Filters;
using Listes;
using Browse;
using TelleLio;
using AvTextBox;
using AvForm;
using DesignProgress;
using GestionStock;
using LienSGBDM;
using LienSGBDM.Datacontrol;
using ParamsControlWrapper;
using RepCommon;
using RepDaemon;
using RepGestionBase;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using VegaControl;
using VegaControl.Templates;

using norteRo.Metier.Mouvement;

namespace FicheStock.Modele
{
    internal class AvListeCriteres : VUserControl
    {
        #region Champs

        /// <summary>
        /// Model whose criteria are shown; null until SetCriteres runs, and every handler
        /// dereferences it without a check.
        /// </summary>
        private MetierModele _MetierModele;
        /// <summary>
        /// Assigned only on the first SetCriteres call, so the check handler is subscribed once; it
        /// also receives every modification event raised here.
        /// </summary>
        private ParamModeleModif _ParamModeleModif;
        /// <summary>
        /// Hotspot shown for a refused empty label; the next label edit closes it before possibly
        /// opening another, so at most one is held here.
        /// </summary>
        private VCtrlHotSpot _ErrorLibCrit;
        /// <summary>
        /// Written only when the browse reports a valid selection, so it keeps the previous row
        /// when the selection becomes invalid.
        /// </summary>
        private MetierModele.CritMod _CritmodSelected = null;

        private System.ComponentModel.IContainer components;
        private VButtonTemplate vButtonSupprimer;
        private BrowseCritMod browseCriteres;
        private Listes.BColumnHeader bColLibelleCrit;
        private Listes.BColumnHeader bColNiveau1;
        private Listes.BColumnHeader bColNiveau2;
        private Listes.BColumnHeader bColNiveau3;
        private Listes.BColumnHeader bColNiveau4;
        private Listes.BColumnHeader bColCollection;
        private Listes.BColumnHeader bColSaison;
        private Listes.BColumnHeader bColPrixMultiples;
        private VButtonTemplate vButtonCreer;
        /// <summary>
        /// Registered in the browse's StyleCase list.
        /// </summary>
        private BStyle bStyleErrorOnCollSaison;
        
        #endregion Fin Champs

        #region Accesseurs

        /// <summary>
        /// Null until a valid row has been selected; AllApplique tests for that, BindWithDiaporama
        /// does not.
        /// </summary>
        [Browsable(false)]
        public MetierModele.CritMod CritmodSelected
        {
            get { return _CritmodSelected; }
        }

        #endregion
        
        #region Evènements

        [Description("Retourne l'événement se produisant après le changement d'état de la coche «Mêmes critères».")]
        [Category("Comportement")]
        [Browsable(true)]
        public event System.EventHandler EvMemesCriteresChanged;
        
        [Description("Changement de sélection dans le browse.")]
        [Category("Comportement")]
        [Browsable(true)]
        public event System.EventHandler SelectedIndexChanged;
        
        #endregion Fin Evènements

        #region Constructeurs

        public AvListeCriteres()
            : base()
        {
            // The designer objects must exist before the editors and formats below are attached to
            // browseCriteres and its columns.
            InitializeComponent();

            // The six search editors are added in the order of TypeSaisie 1 to 6 (levels 1 to 4,
            // collection, saison), because ValideChampSaisie looks editors up in ControlSaisies by
            // the column's TypeSaisie; reordering these blocks would hand a column the wrong
            // search table.
            AvRechFile file1 = new AvRechFile();
            file1.TableToUse = AvRechFile.table.VNiveau1;
            ((AvAbstractRecherche)file1).ModeCreation = true;
            ((ListeAvecBouton)browseCriteres).ControlSaisies.Add(new AvRControlSaisie((AvAbstractRecherche)file1));

            AvRechFile file2 = new AvRechFile();
            file2.TableToUse = AvRechFile.table.VNiveau2;
            ((AvAbstractRecherche)file2).ModeCreation = true;
            ((ListeAvecBouton)browseCriteres).ControlSaisies.Add(new AvRControlSaisie((AvAbstractRecherche)file2));

            AvRechFile file3 = new AvRechFile();
            file3.TableToUse = AvRechFile.table.VNiveau3;
            ((AvAbstractRecherche)file3).ModeCreation = true;
            ((ListeAvecBouton)browseCriteres).ControlSaisies.Add(new AvRControlSaisie((AvAbstractRecherche)file3));

            AvRechFile file4 = new AvRechFile();
            file4.TableToUse = AvRechFile.table.VNiveau4;
            ((AvAbstractRecherche)file4).ModeCreation = true;
            ((ListeAvecBouton)browseCriteres).ControlSaisies.Add(new AvRControlSaisie((AvAbstractRecherche)file4));

            // Unlike the four level searches, the collection and saison searches are not switched
            // to creation mode.
            AvRechFile filecoll = new AvRechFile();
            filecoll.TableToUse = AvRechFile.table.Collection;
            ((ListeAvecBouton)browseCriteres).ControlSaisies.Add(new AvRControlSaisie((AvAbstractRecherche)filecoll));

            AvRechFile filesais = new AvRechFile();
            filesais.TableToUse = AvRechFile.table.Saison;
            ((ListeAvecBouton)browseCriteres).ControlSaisies.Add(new AvRControlSaisie((AvAbstractRecherche)filesais));

            // Only the label and the four level columns get a forced header format.
            AutoFormat.ForceFormat(bColLibelleCrit, FormatHeaderType.VLibelleCritMod, "");
            AutoFormat.ForceFormat(bColNiveau1, FormatHeaderType.VNiveau1, "");
            AutoFormat.ForceFormat(bColNiveau2, FormatHeaderType.VNiveau2, "");
            AutoFormat.ForceFormat(bColNiveau3, FormatHeaderType.VNiveau3, "");
            AutoFormat.ForceFormat(bColNiveau4, FormatHeaderType.VNiveau4, "");

            // The six search columns show their text through FormatColumns.
            bColNiveau1.procStyle = new ProcedureFormatage.PTransform(this.FormatColumns);
            bColNiveau2.procStyle = new ProcedureFormatage.PTransform(this.FormatColumns);
            bColNiveau3.procStyle = new ProcedureFormatage.PTransform(this.FormatColumns);
            bColNiveau4.procStyle = new ProcedureFormatage.PTransform(this.FormatColumns);
            bColCollection.procStyle = new ProcedureFormatage.PTransform(this.FormatColumns);
            bColSaison.procStyle = new ProcedureFormatage.PTransform(this.FormatColumns);

            // A user parameter of -1 hides its level column; CheckCollectionSaisonAndObligatoire
            // reads the same parameters and treats 1 as required.
            if (Parametre.CurrentUser.Params.Comportement.UNiveau1 == -1)
            {
                bColNiveau1.Cacher();
            }
            if (Parametre.CurrentUser.Params.Comportement.UNiveau2 == -1)
            {
                bColNiveau2.Cacher();
            }
            if (Parametre.CurrentUser.Params.Comportement.UNiveau3 == -1)
            {
                bColNiveau3.Cacher();
            }
            if (Parametre.CurrentUser.Params.Comportement.UNiveau4 == -1)
            {
                bColNiveau4.Cacher();
            }
        }

        /// <summary>
        /// Only Reader[0], cast to string, is styled; the parameters and the other Reader values
        /// are not read.
        /// </summary>
        private string FormatColumns(IParamsValues UserParams, IDonneeTransform IDonneeTransform, Object[] Reader)
        {
            return TemplateObjet.API.FormatString.Style((string)Reader[0]);
        }
        #endregion Fin Constructeurs

        #region Méthodes

        /// <summary>
        /// May be called again: each call replaces the model and rebuilds the list synchronously,
        /// but a new ParamModeleModif passed after the first call is ignored. The parameter shares
        /// the field's name, hence the explicit this.
        /// </summary>
        public void SetCriteres(MetierModele MetierModele, ParamModeleModif _ParamModeleModif)
        {
            this._MetierModele = MetierModele;
            if (this._ParamModeleModif == null)
            {
                this._ParamModeleModif = _ParamModeleModif;
                // When CheckDatas fails the flag is set to true; it is never set back to false
                // here, so any failing subscriber leaves it raised.
                this._ParamModeleModif.EvCritModCheckDatas += delegate(object sender, ParamModeleModif.EventArgsCritModCheckDatas e)
                {
                    if (this.CheckDatas() == false)
                    {
                        e.CheckDatas = true;
                    }
                };
            }

            // CheckDatas counts this list to require at least one criterion.
            browseCriteres.Liste = MetierModele.GetCritMods();
            browseCriteres.GeneListeNonThread();
        }

        /// <summary>
        /// Vérifie que l'on peut enregistrer les modifcations du browse des critères
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void browseCriteres_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            // The edited column's TypeSaisie selects its editor: 0 for the label, 1 to 6 for the
            // search columns set up in the constructor.
            BColumnHeader Columns = e.Column;
            ControlSaisie CtrlSaisie = ((BListView)this.browseCriteres).ControlSaisies[Columns.TypeSaisie];

            // A failed editor validation returns before anything is written and before the
            // modification event is raised.
            if (!CtrlSaisie.OnValidating())
            {
                return;
            }

            MetierModele.CritMod critmod = (MetierModele.CritMod)((BListView)this.browseCriteres).GetChampDeReference(e.Ligne);  // récupère le critère de la ligne qui est modifié
            // Search columns: Columns.Index selects the setter, matching the column order in
            // InitializeComponent (1 to 4 levels, 5 collection, 6 saison); the chosen number
            // (ChoixNo) and its text are stored together. Any other index writes nothing but still
            // raises the event below.
            if (Columns.TypeSaisie > 0)
            {
                AvRControlSaisie CtrlSaisieRech = (AvRControlSaisie)CtrlSaisie;
                switch (Columns.Index)
                {
                    case 1:
                        _MetierModele.SetCritModNiveau(critmod.MagicCritMod, 1, CtrlSaisieRech.ChoixNo, CtrlSaisieRech.Text);
                        break;
                    case 2:
                        _MetierModele.SetCritModNiveau(critmod.MagicCritMod, 2, CtrlSaisieRech.ChoixNo, CtrlSaisieRech.Text);
                        break;
                    case 3:
                        _MetierModele.SetCritModNiveau(critmod.MagicCritMod, 3, CtrlSaisieRech.ChoixNo, CtrlSaisieRech.Text);
                        break;
                    case 4:
                        _MetierModele.SetCritModNiveau(critmod.MagicCritMod, 4, CtrlSaisieRech.ChoixNo, CtrlSaisieRech.Text);
                        break;
                    case 5:
                        _MetierModele.SetCritModCollection(critmod.MagicCritMod, CtrlSaisieRech.ChoixNo, CtrlSaisieRech.Text);
                        break;
                    case 6:
                        _MetierModele.SetCritModSaison(critmod.MagicCritMod, CtrlSaisieRech.ChoixNo, CtrlSaisieRech.Text);
                        break;
                }
            }
            else
            {
                // Label branch; any earlier empty-label hotspot is closed first.
                if (this._ErrorLibCrit != null)
                {
                    this._ErrorLibCrit.Close();
                }
                // The label is read from editor 0 and trimmed, so "  " becomes "".
                string LibCrit = ((ListeAvecBouton)this.browseCriteres).ControlSaisies[0].Text.Trim();    // le texte saisie
                // Refus d'enregistrement
                if ((_MetierModele.GetCritModIsCreation(critmod.MagicCritMod)) && (LibCrit.Equals("")) && (Parametre.CurrentUser.Params.Comportement.ULibCritere == 1))
                {
                    // The hotspot is anchored on the editor of the edited column; e.Valide = false
                    // rejects the entry.
                    this._ErrorLibCrit = new VCtrlHotSpot(((BListView)this.browseCriteres).ControlSaisies[((BListView)this.browseCriteres).Columns[e.Colonne].TypeSaisie], 150994945);
                    e.Valide = false;
                }
                else
                {
                    _MetierModele.SetCritModLibelle(critmod.MagicCritMod, LibCrit);
                }
            }

            // Raised for every edit that passed editor validation, including a refused empty
            // label.
            this._ParamModeleModif.OnEvCritModModification(new ParamModeleModif.EventArgsCritModModification(critmod.MagicCritMod));
        }

        /// <summary>
        /// Permet la création d'un nouveau critère
        /// </summary>
        private void vButtonCreer_Click(object sender, EventArgs e)
        {
            // Any exception is logged and swallowed, so a criterion already added to the model by
            // CreateEmptyLine can stay there if a later step fails.
            try
            {
                // SQLPRISE DE CONNEXION POSSIBLE
                CreateEmptyLine();

                // On sélectionne le nouveau
                ((BListView)this.browseCriteres).Selected = (((BListView)this.browseCriteres).Items.Count - 1);
                // Focus is given before EditPremiereCase so editing opens on the new row's first
                // cell, the label.
                this.browseCriteres.Focus();

                // On met le focus sur le libellé
                ((BListView)this.browseCriteres).EditPremiereCase();

                // Evénement du poc
                this._ParamModeleModif.OnEvCritModModification(new ParamModeleModif.EventArgsCritModModification());
            }
            catch (Exception _E)
            {
                logger.ULog.AppLog.Error(new logger.UEG_Exception(_E, 150995023));
            }
        }

        /// <summary>
        /// Creates the criterion in the model, fills every field with a starting value, then builds
        /// its row from GetCritMod so the browse shows exactly what the model holds.
        /// </summary>
        private BListViewItem CreateEmptyLine()
        {
            // SQLPRISE DE CONNEXION POSSIBLE
            RepGestionBase.Replication.MagicNumber NewMagicCrit = _MetierModele.AddCritMod();

            // Collection and saison are taken from the current values held in ParamModeleModif; if
            // those are empty or "0", CheckCollectionSaisonAndObligatoire later refuses the row.
            _MetierModele.SetCritModCollection(NewMagicCrit, _ParamModeleModif._No_Collection, _ParamModeleModif._CollectionLib);
            _MetierModele.SetCritModSaison(NewMagicCrit, _ParamModeleModif._No_Saison, _ParamModeleModif._SaisonLib);
            _MetierModele.SetCritModQuarantaine(NewMagicCrit, RepCommon.TypeQuarantaine.Aucune);
            _MetierModele.SetCritModPrixDif(NewMagicCrit, false);
            _MetierModele.SetCritModLibelle(NewMagicCrit, "");
            // Each of the four levels starts with the same fixed number and an empty text; with a
            // level marked required, the empty text makes CheckDatas fail until the user fills it.
            _MetierModele.SetCritModNiveau(NewMagicCrit, 1, 16384, "");
            _MetierModele.SetCritModNiveau(NewMagicCrit, 2, 16384, "");
            _MetierModele.SetCritModNiveau(NewMagicCrit, 3, 16384, "");
            _MetierModele.SetCritModNiveau(NewMagicCrit, 4, 16384, "");

            return browseCriteres.AddLigne(_MetierModele.GetCritMod(NewMagicCrit));
        }

        /// <summary>
        /// Permet d'effacer les critères
        /// Utile dans le cas du changement de collection ou de saison du modèle
        /// </summary>
        private void vButtonSupprimer_Click(object sender, EventArgs e)
        {
            // Without a valid selection nothing is deleted and no event is raised.
            if (!((BListView)this.browseCriteres).SelectValide())
            {
                return;
            }

            // SQLPRISE DE CONNEXION POSSIBLE
            MetierModele.CritMod critmod = (MetierModele.CritMod)((BListView)browseCriteres).ChampDeReference;
            // The model is updated first; then the row at the selected index is removed from the
            // browse, then editing moves to the first cell and the list is redrawn.
            _MetierModele.DeleteCritMod(critmod.MagicCritMod);

            ((BListView)this.browseCriteres).Items.Remove(((BListView)this.browseCriteres).Items[((BListView)this.browseCriteres).Selected]);
            ((BListView)this.browseCriteres).EditPremiereCase();
            ((BListView)this.browseCriteres).Invalidate();

            // Evénement du poc
            this._ParamModeleModif.OnEvCritModModification(new ParamModeleModif.EventArgsCritModModification());
        }

        /// <summary>
        /// Adapte le bouton de suppression au critère sélectionné.
        /// Les critères en quarantaine ne peuvent pas être supprimés
        /// </summary>
        private void browseCriteres_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The host's SelectedIndexChanged is forwarded below with the original sender even
            // when the selection is not valid.
            if (((BListView)this.browseCriteres).SelectValide())
            {
                MetierModele.CritMod critmod = (MetierModele.CritMod)((BListView)this.browseCriteres).ChampDeReference;
                // Only criteria with no quarantine can be deleted. Any selected row becomes
                // CritmodSelected, so AllApplique and BindWithDiaporama act on the displayed one.
                _CritmodSelected = critmod;
                // TypeQuarantaine.Aucune keeps the normal delete template; every other quarantine
                // value shows SupprimerBloque.
                if (critmod.Quarantaine == TypeQuarantaine.Aucune)
                {
                    vButtonSupprimer.ButtonTemplate = VButtonTemplateType.Supprimer;
                }
                else
                {
                    vButtonSupprimer.ButtonTemplate = VButtonTemplateType.SupprimerBloque;
                }
            }

            if (SelectedIndexChanged != null)
                SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Permet de gérer si des critères ont des prix différents
        /// </summary>
        private void browseCriteres_EvCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            // Each changed item is written back, not only the selected one; without a valid
            // selection no change is stored.
            if (!((BListView)this.browseCriteres).SelectValide())
            {
                return;
            }

            foreach (BListViewItem itm in e.Items)
            {
                // SQLPRISE DE CONNEXION POSSIBLE
                MetierModele.CritMod critmod = (MetierModele.CritMod)((BListView)this.browseCriteres).GetChampDeReference(itm);
                // data[7] is the checkbox cell of bColPrixMultiples, the eighth column; no
                // modification event is raised for this change.
                _MetierModele.SetCritModPrixDif(critmod.MagicCritMod, itm.data[7].Check == CheckState.Checked);
            }
        }

        /// <summary>
        /// Méthode appelé après la construction du browse, permet la sélection autmoatique de la première ligne
        /// </summary>
        private void browseCriteres_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            // An empty list leaves the selection untouched, so _CritmodSelected keeps whatever it
            // held.
            if (((BListView)browseCriteres).Items.Count > 0)
            {
                ((BListView)browseCriteres).Selected = 0;
            }
        }

        /// <summary>
        /// Permet de ne pas modifier les critères en mode 'bloqué'
        /// </summary>
        private void browseCriteres_CanEditLine(object sender, EventArgsEdit e)
        {
            // SQLPRISE DE CONNEXION POSSIBLE
            MetierModele.CritMod critmod = (MetierModele.CritMod)((BListView)this.browseCriteres).GetChampDeReference(e.Ligne);

            // Only TypeQuarantaine.Etape blocks editing; other quarantine values stay editable
            // even though their delete button shows the blocked template.
            if (critmod.Quarantaine == TypeQuarantaine.Etape)
            {
                e.Valide = false;
                return;
            }
        }

        /// <summary>
        /// Permet de refaire le calcul des photos dans tous les critères
        /// </summary>
        public void RestoreDiaporamaToAllCritere()
        {
            // On reconstruit le browse des critères (le plus long est de replacer les thumbnails de photo)
            browseCriteres.GeneListeNonThread();

            // Evénement du poc
            this._ParamModeleModif.OnEvCritModModification(new ParamModeleModif.EventArgsCritModModification());
        }

        /// <summary>
        /// Permet d'appliquer les critères par défaut à tous les critères
        /// </summary>
        /// 
        public void AllApplique()
        {
            // With no selected criterion the call does nothing.
            if (CritmodSelected == null)
            {
                return;
            }

            // The criterion is copied to a local, so the background work uses the one selected at
            // launch even if the selection changes meanwhile.
            MetierModele.CritMod critmodselect = CritmodSelected;

            Traitment DProgress = new Traitment();
            // Runs in the Traitment with a ContexteFrontEnd built on it; the selected criterion's
            // No_SequencePhoto is passed to AffecteUnePhotoATousLesCriteres with its MagicCritMod.
            DProgress.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                ContexteFrontEnd contexte = new ContexteFrontEnd(Source);
                _MetierModele.AffecteUnePhotoATousLesCriteres(contexte, critmodselect.No_SequencePhoto, critmodselect.MagicCritMod);
            };

            // On error nothing is rebuilt and no modification event is raised.
            DProgress.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null)
                {
                    // On garde le critère resélectionné
                    // Cela permet notament de ne pas avoir la gestion de la photo désactivée après la modification
                    RestoreDiaporamaToAllCritere();
                }
            };

            // Starts the work with the form holding this control as owner, so FindForm must not
            // return null when it is called.
            DProgress.BeginExecute(FindForm());
        }
        #endregion Fin Méthodes

        #region Méthodes infrastructure

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, then lets the base class release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column order in Columns.AddRange fixes the indexes used elsewhere: 0 label, 1 to 4
        /// levels, 5 collection, 6 saison, 7 price checkbox.
        /// </summary>
        private void InitializeComponent()
        {
            this.vButtonSupprimer = new VegaControl.Templates.VButtonTemplate();
            this.browseCriteres = new FicheStock.Modele.BrowseCritMod();
            this.bColLibelleCrit = new Listes.BColumnHeader();
            this.bColNiveau1 = new Listes.BColumnHeader();
            this.bColNiveau2 = new Listes.BColumnHeader();
            this.bColNiveau3 = new Listes.BColumnHeader();
            this.bColNiveau4 = new Listes.BColumnHeader();
            this.bColCollection = new Listes.BColumnHeader();
            this.bColSaison = new Listes.BColumnHeader();
            this.bColPrixMultiples = new Listes.BColumnHeader();
            this.bStyleErrorOnCollSaison = new Listes.BStyle();
            this.vButtonCreer = new VegaControl.Templates.VButtonTemplate();
            this.SuspendLayout();            

            // 
            // vButtonSupprimer
            // 
            this.vButtonSupprimer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonSupprimer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Supprimer;
            this.vButtonSupprimer.IconSize = 32;
            this.vButtonSupprimer.Image = null;
            this.vButtonSupprimer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonSupprimer.ImageFromIconPack = "Supprimer";
            this.vButtonSupprimer.Location = new System.Drawing.Point(81, 193);
            this.vButtonSupprimer.MultiLineLabel = true;
            this.vButtonSupprimer.Name = "vButtonSupprimer";
            this.vButtonSupprimer.Size = new System.Drawing.Size(83, 23);
            this.vButtonSupprimer.TabIndex = 6;
            this.vButtonSupprimer.Text = "&Supprimer";
            this.vButtonSupprimer.UseVisualStyleBackColor = true;
            this.vButtonSupprimer.Click += new System.EventHandler(this.vButtonSupprimer_Click);
            // 
            // browseCriteres
            // 
            this.browseCriteres.ActiveLecture = false;
            this.browseCriteres.AllowDrop = true;
            this.browseCriteres.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.browseCriteres.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseCriteres.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseCriteres.BCreer = null;
            this.browseCriteres.BModifier = null;
            this.browseCriteres.BSelect = null;
            this.browseCriteres.BSupprimer = null;
            this.browseCriteres.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseCriteres.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseCriteres.ColorGrille = System.Drawing.Color.LightGray;
            this.browseCriteres.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))),
                                                        ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseCriteres.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseCriteres.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))),
                                                        ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseCriteres.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseCriteres.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColLibelleCrit,
            this.bColNiveau1,
            this.bColNiveau2,
            this.bColNiveau3,
            this.bColNiveau4,
            this.bColCollection,
            this.bColSaison,
            this.bColPrixMultiples});
            this.browseCriteres.FenetrePop = false;
            this.browseCriteres.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseCriteres.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseCriteres.Location = new System.Drawing.Point(0, 0);
            this.browseCriteres.Name = "browseCriteres";
            this.browseCriteres.NBColonne = 13;
            this.browseCriteres.SaisieBox = true;
            this.browseCriteres.SelectNiveauTree = 0;
            this.browseCriteres.Size = new System.Drawing.Size(439, 187);
            this.browseCriteres.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyleErrorOnCollSaison});
            this.browseCriteres.TabIndex = 7;
            this.browseCriteres.TailleHeader = 20;
            this.browseCriteres.Tailleligne = 18;
            this.browseCriteres.TailleSupHeader = 20;
            this.browseCriteres.Text = "browse1";
            this.browseCriteres.TreeColumn = null;
            this.browseCriteres.TypeFormSaisie = "";
            this.browseCriteres.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.browseCriteres_EvCheckBoxChange);
            this.browseCriteres.CanEditLine += new Listes.BListView.PEdit(this.browseCriteres_CanEditLine);
            this.browseCriteres.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browseCriteres_SelectedIndexChanged);
            this.browseCriteres.ValideChampSaisie += new Listes.BListView.PEdit(this.browseCriteres_ValideChampSaisie);

            this.browseCriteres.ApresConstructionListe += new EventBrowse(this.browseCriteres_ApresConstructionListe);
            // 
            // bColLibelleCrit
            // 
            this.bColLibelleCrit.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColLibelleCrit.ColForeColor = System.Drawing.Color.Black;
            this.bColLibelleCrit.ColonneEdit = true;
            this.bColLibelleCrit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColLibelleCrit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColLibelleCrit.IconPackImg = null;
            this.bColLibelleCrit.InfoToolTip = "Libellé du critère";
            this.bColLibelleCrit.ListView = this.browseCriteres;
            this.bColLibelleCrit.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColLibelleCrit.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColLibelleCrit.Text = "Libellé critère";
            this.bColLibelleCrit.Width = 90;
            // 
            // bColNiveau1
            // 
            this.bColNiveau1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau1.ColForeColor = System.Drawing.Color.Black;
            this.bColNiveau1.ColonneEdit = true;
            this.bColNiveau1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColNiveau1.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.bColNiveau1.IconPackImg = null;
            this.bColNiveau1.ImageIndex = 0;
            this.bColNiveau1.ListView = this.browseCriteres;
            this.bColNiveau1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColNiveau1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau1.Text = "Niveau 1";
            this.bColNiveau1.TypeSaisie = 1;
            this.bColNiveau1.Width = 75;
            // 
            // bColNiveau2
            // 
            this.bColNiveau2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau2.ColForeColor = System.Drawing.Color.Black;
            this.bColNiveau2.ColonneEdit = true;
            this.bColNiveau2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColNiveau2.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.bColNiveau2.IconPackImg = null;
            this.bColNiveau2.ImageIndex = 0;
            this.bColNiveau2.ListView = this.browseCriteres;
            this.bColNiveau2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColNiveau2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau2.Text = "Niveau 2";
            this.bColNiveau2.TypeSaisie = 2;
            this.bColNiveau2.Width = 75;
            // 
            // bColNiveau3
            // 
            this.bColNiveau3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau3.ColForeColor = System.Drawing.Color.Black;
            this.bColNiveau3.ColonneEdit = true;
            this.bColNiveau3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColNiveau3.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.bColNiveau3.IconPackImg = null;
            this.bColNiveau3.ImageIndex = 0;
            this.bColNiveau3.ListView = this.browseCriteres;
            this.bColNiveau3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColNiveau3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau3.Text = "Niveau 3";
            this.bColNiveau3.TypeSaisie = 3;
            this.bColNiveau3.Width = 75;
            // 
            // bColNiveau4
            // 
            this.bColNiveau4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau4.ColForeColor = System.Drawing.Color.Black;
            this.bColNiveau4.ColonneEdit = true;
            this.bColNiveau4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColNiveau4.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.bColNiveau4.IconPackImg = null;
            this.bColNiveau4.ImageIndex = 0;
            this.bColNiveau4.ListView = this.browseCriteres;
            this.bColNiveau4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColNiveau4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColNiveau4.Text = "Niveau 4";
            this.bColNiveau4.TypeSaisie = 4;
            this.bColNiveau4.Width = 75;
            // 
            // bColCollection
            // 
            this.bColCollection.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCollection.ColForeColor = System.Drawing.Color.Black;
            this.bColCollection.ColonneEdit = true;
            this.bColCollection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCollection.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCollection.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.bColCollection.IconPackImg = null;
            this.bColCollection.ListView = this.browseCriteres;
            this.bColCollection.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCollection.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCollection.Text = "Collection";
            this.bColCollection.TypeSaisie = 5;
            this.bColCollection.Width = 75;
            // 
            // bColSaison
            // 
            this.bColSaison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColSaison.ColForeColor = System.Drawing.Color.Black;
            this.bColSaison.ColonneEdit = true;
            this.bColSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColSaison.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColSaison.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.bColSaison.IconPackImg = null;
            this.bColSaison.ListView = this.browseCriteres;
            this.bColSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColSaison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColSaison.Text = "Saison";
            this.bColSaison.TypeSaisie = 6;
            this.bColSaison.Width = 75;
            // 
            // bColPrixMultiples
            // 
            this.bColPrixMultiples.AutoTrie = false;
            this.bColPrixMultiples.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColPrixMultiples.CheckBox = true;
            this.bColPrixMultiples.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColPrixMultiples.ColForeColor = System.Drawing.Color.Black;
            this.bColPrixMultiples.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColPrixMultiples.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColPrixMultiples.FormatChamp = RepCommon.ColumnCasing.None;
            this.bColPrixMultiples.IconPackImg = null;
            this.bColPrixMultiples.ListView = this.browseCriteres;
            this.bColPrixMultiples.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColPrixMultiples.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColPrixMultiples.Text = "Prix différents par taille";
            this.bColPrixMultiples.Width = 40;
            // 
            // bStyleErrorOnCollSaison
            // 
            this.bStyleErrorOnCollSaison.BackColor = System.Drawing.Color.LightSalmon;
            this.bStyleErrorOnCollSaison.CadreColor = System.Drawing.Color.Black;
            this.bStyleErrorOnCollSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleErrorOnCollSaison.ForeColor = System.Drawing.Color.Crimson;
            this.bStyleErrorOnCollSaison.IconPackImg = null;
            this.bStyleErrorOnCollSaison.IconSize = 32;
            this.bStyleErrorOnCollSaison.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleErrorOnCollSaison.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleErrorOnCollSaison.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vButtonCreer
            // 
            this.vButtonCreer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonCreer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Creer;
            this.vButtonCreer.IconSize = 32;
            this.vButtonCreer.Image = null;
            this.vButtonCreer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonCreer.ImageFromIconPack = "Creer";
            this.vButtonCreer.Location = new System.Drawing.Point(0, 193);
            this.vButtonCreer.MultiLineLabel = true;
            this.vButtonCreer.Name = "vButtonCreer";
            this.vButtonCreer.Size = new System.Drawing.Size(75, 23);
            this.vButtonCreer.TabIndex = 5;
            this.vButtonCreer.Text = "&Créer";
            this.vButtonCreer.UseVisualStyleBackColor = true;
            this.vButtonCreer.Click += new System.EventHandler(this.vButtonCreer_Click);
            // 
            // AvListeCriteres
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.vButtonSupprimer);
            this.Controls.Add(this.browseCriteres);
            this.Controls.Add(this.vButtonCreer);
            this.Name = "AvListeCriteres";
            this.Size = new System.Drawing.Size(439, 216);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The event is raised with this control as sender and empty arguments, not with the
        /// checkbox.
        /// </summary>
        private void vCheckBoxSameCriteres_CheckedChanged(object sender, System.EventArgs e)
        {
            if (EvMemesCriteresChanged != null)
                EvMemesCriteresChanged(this, EventArgs.Empty);
        }

        #endregion Fin Méthodes infrastructure

        /// <summary>
        /// Permet de contrôler avant la validation globale si on peut l'autoriser
        /// </summary>
        public bool CheckDatas()
        {
            // All three checks run even after one fails, so each failure adds its own hotspot on
            // the browse and every failing row gets marked.
            bool ret = true;

            // On s'assure qu'il existe au moins un critère
            if (browseCriteres.Liste.Count <= 0)
            {
                new VCtrlHotSpot(browseCriteres, 150994945);
                ret = false;
            }
            // Run before CheckDoublon, the row marks from this check are in place whatever the
            // duplicate result.
            if (this.CheckCollectionSaisonAndObligatoire())
            {
                new VCtrlHotSpot(browseCriteres, 150994945);
                ret = false;
            }
            if (this.CheckDoublon())
            {
                new VCtrlHotSpot(browseCriteres, 150994945);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Returns true when any row lacks collection, saison, or a field marked required; those
        /// rows are marked rather than the scan stopping.
        /// </summary>
        private bool CheckCollectionSaisonAndObligatoire()
        {
            bool Refus = false;
            for (int i = 0; i < ((BListView)this.browseCriteres).Items.Count; i++)
            {
                BListViewItem lListView = ((BListView)this.browseCriteres).Items[i];
                // The CritMod object is stored in the cell just past the last column, at index
                // Columns.Count (8 here).
                MetierModele.CritMod lCritMod = (MetierModele.CritMod)lListView.data[(((BListView)browseCriteres).Columns).Count].donnee;

                // Both "" and "0" count as missing; for example No_Saison "0" with a valid
                // collection still refuses the row.
                if (_MetierModele.GetCritModNoSaison(lCritMod.MagicCritMod) == "" ||
                    _MetierModele.GetCritModNoSaison(lCritMod.MagicCritMod) == "0" ||
                    _MetierModele.GetCritModNoCollection(lCritMod.MagicCritMod) == "" ||
                    _MetierModele.GetCritModNoCollection(lCritMod.MagicCritMod) == "0")
                {
                    Refus = true;
                    // Every cell of the refused row gets Apparence 2; no code here sets it back
                    // after the row is fixed.
                    for (int j = 0; j < (((BListView)browseCriteres).Columns).Count; j++)
                        lListView.data[j].Apparence = 2;
                }
                // A parameter value of 1 makes its field required; the same value -1 hides a level
                // column in the constructor.
                if (Parametre.CurrentUser.Params.Comportement.ULibCritere == 1 && lCritMod.Libelle == "")
                {
                    Refus = true;
                    for (int j = 0; j < (((BListView)browseCriteres).Columns).Count; j++)
                        lListView.data[j].Apparence = 2;
                }
                if (Parametre.CurrentUser.Params.Comportement.UNiveau1 == 1 && lCritMod.Niveau1 == "")
                {
                    Refus = true;
                    for (int j = 0; j < (((BListView)browseCriteres).Columns).Count; j++)
                        lListView.data[j].Apparence = 2;
                }
                if (Parametre.CurrentUser.Params.Comportement.UNiveau2 == 1 && lCritMod.Niveau2 == "")
                {
                    Refus = true;
                    for (int j = 0; j < (((BListView)browseCriteres).Columns).Count; j++)
                        lListView.data[j].Apparence = 2;
                }
                if (Parametre.CurrentUser.Params.Comportement.UNiveau3 == 1 && lCritMod.Niveau3 == "")
                {
                    Refus = true;
                    for (int j = 0; j < (((BListView)browseCriteres).Columns).Count; j++)
                        lListView.data[j].Apparence = 2;
                }
                if (Parametre.CurrentUser.Params.Comportement.UNiveau4 == 1 && lCritMod.Niveau4 == "")
                {
                    Refus = true;
                    for (int j = 0; j < (((BListView)browseCriteres).Columns).Count; j++)
                        lListView.data[j].Apparence = 2;
                }
            }

            return Refus;
        }

        /// <summary>
        /// Détecte un doublon de critères.
        /// </summary>
        private bool CheckDoublon()
        {
            // Compares every ordered pair of criteria with different Magic values, so each
            // duplicate pair is found twice; only the four levels count, case-insensitively, and
            // label, collection and saison are ignored. Example: levels ("ROUGE","","","") and
            // ("rouge","","","") form a duplicate.
            bool Doublon = false;
            // Reads the model's list, not the browse rows, and the inner loop calls GetCritMods
            // again for each outer criterion.
            foreach (MetierModele.CritMod Critere1 in _MetierModele.GetCritMods())
            {
                foreach (MetierModele.CritMod Critere2 in _MetierModele.GetCritMods())
                {
                    if (Critere2.MagicCritMod.Magic != Critere1.MagicCritMod.Magic)
                    {
                        if (Critere1.Niveau1.ToLower() == Critere2.Niveau1.ToLower() &&
                            Critere1.Niveau2.ToLower() == Critere2.Niveau2.ToLower() &&
                            Critere1.Niveau3.ToLower() == Critere2.Niveau3.ToLower() &&
                            Critere1.Niveau4.ToLower() == Critere2.Niveau4.ToLower())
                            Doublon = true;
                    }
                }
            }

            return Doublon;
        }

        /// <summary>
        /// Permet de modifier la photo pour tous les critères :
        /// -> Supprimer l'association entre un critère et le diaporama
        /// -> Associer tous les critères à un diaporama
        /// </summary>
        /// <param name="diaporama">No du diaporama (0 ; Aucune photo)</param>
        public void BindWithDiaporama(string diaporama, bool PhotoModele)
        {
            // The diaporama number is stored on the selected criterion before any spreading;
            // _CritmodSelected must be non-null here.
            _MetierModele.SetCritModNoSequencePhoto(_CritmodSelected.MagicCritMod, diaporama);

            // Only when PhotoModele is true and diaporama is not "0" is the photo spread to all
            // criteria; diaporama must then parse as an Int64 for Convert.ToInt64.
            if (PhotoModele && diaporama != "0")
            {
                Traitment DProgress = new Traitment();
                DProgress.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                {
                    ContexteFrontEnd contexte = new ContexteFrontEnd(Source);
                    _MetierModele.AffecteUnePhotoATousLesCriteres(contexte, Convert.ToInt64(diaporama), _CritmodSelected.MagicCritMod);
                };

                // Unlike AllApplique, the rebuild and event run whether or not Error is set; the
                // rebuild keeps the current selected index.
                DProgress.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    ((ListeAvecBouton)browseCriteres).GeneListeNonThread(((BListView)browseCriteres).Selected);

                    // Evénement du poc
                    this._ParamModeleModif.OnEvCritModModification(new ParamModeleModif.EventArgsCritModModification(_CritmodSelected.MagicCritMod));
                };

                DProgress.BeginExecute(this.FindForm());
                // The return keeps the synchronous rebuild below from also running on this path.
                return;
            }

            ((ListeAvecBouton)browseCriteres).GeneListeNonThread(((BListView)browseCriteres).Selected);

            // Evénement du poc
            this._ParamModeleModif.OnEvCritModModification(new ParamModeleModif.EventArgsCritModModification(_CritmodSelected.MagicCritMod));
        }
    }
}
