/*
 * A WinForms user control that edits application parameters. Either Chargement overload takes a
 * parameter set and its values, adds a "default" category, builds a category tree and lists the
 * top categories with icons in a ListView. Picking a category fills the group list through
 * fillListGroupeParams. Picking a group rebuilds the editing panel through GetControls and
 * ConstructControl, which record each built CParam in ObjetsGraphiques by parameter name. The
 * dependency rules then enable or disable controls from other parameters' values. SaveParams
 * writes the values back, and ChangeTemplateButton may push them to the current user and apply
 * options and theme.
 */
namespace Parametrage
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using VegaControl;
    using Listes;
    using DesignProgress;
    using System.Windows.Forms;
    using RepCommon;
    using logger;
    using System.Threading;
    using System.Collections.Generic;
    using TemplateObjet.ParamsControl;
    using TemplateObjet;
    using AvForm;
    using LoadResources;
    using LienSGBDM;
    using RepGestionBase;
    using ParamsControl = TemplateObjet.ParamsControl;
    using Parametrage.Controls;

    /// <summary>
    /// Permet la gestion des paramétrages d'une application toutes les informations sont déduites depuis
    /// la méta description des paramétrages plus quelques forçages de noms de catégories
    /// </summary>
    public partial class ParamsUsers : VUserControl
    {
        #region Attributs Privés

        #region Attributs Liés à l'objet lui-même

        private System.Windows.Forms.ListView listViewMainCategory;
        private System.Windows.Forms.ImageList imageMainCategoryList;
        /// <summary>
        /// Main category chosen in listViewMainCategory; fillListGroupeParams reads it whenever the
        /// group list is regenerated, and null yields an empty list.
        /// </summary>
        private ParamsControl.CategoryTreeItem _CurrentMainCategory;
        private IContainer components;
        /// <summary>
        /// Serializes rebuilds of the editing panel in listeGroupeParams_SelectedIndexChanged.
        /// </summary>
        private readonly object _Mutex = new object();
        private Listes.BColumnHeader bColumnHeader1;
        private Listes.BColumnHeader bColumnHeader2;
        #endregion
        private VegaControl.VPanel vPanelMain;
        private ListeAvecBouton listeGroupeParams;
        private VegaControl.VTooltip vToolTip;
        private VSplitContainer vSplitContainer1;
        private VSplitContainer vSplitContainer2;
        private VTabControl vTabControl1;
        private VTabPage tabPage1;
        /// <summary>
        /// Optional external button; enabled on any edit, disabled again by ChangeTemplateButton
        /// after a save, and ignored while null.
        /// </summary>
        private VButton _ButtonTemplateApply = null;
        #endregion

        #region Accesseurs & événements
        /// <summary>
        /// Null until a Chargement overload assigns it; the background overload assigns it only
        /// when loading finishes without error.
        /// </summary>
        public piu_Systeme.Parametre.MetierParametre MetierParametre
        {
            get { return _MetierParametre; }
        }
        public VButton ButtonTemplateApply
        {
            get { return this._ButtonTemplateApply; }
            set { this._ButtonTemplateApply = value; }
        }

        /// <SUMMARY>
        /// Indique si des modifications ont été apportées sur la fiche courante.
        /// </SUMMARY>
        protected virtual bool ContainHasBeenModified()
        {
            return this._bhasBeenModified;
        }
        /// <summary>
        /// Passed to every control built by CParam.ConstructControl, so any edit flags the sheet as
        /// modified and enables the apply button if one is set.
        /// </summary>
        private void FormParametrage_Modified(object sender, EventArgs e)
        {
            if (_ButtonTemplateApply != null)
                _ButtonTemplateApply.Enabled = true;
            _bhasBeenModified = true;
        }
        #endregion

        #region Constructeur et méthodes publiques

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public ParamsUsers()
        {
            InitializeComponent();

            // GeneListe on the group list calls this delegate to refill its items, so
            // ChangeParamGroupList must set _CurrentMainCategory before calling it.
            listeGroupeParams.ThreadStart    = new ListeAvecBouton.ListDelegateOrder(fillListGroupeParams);
            listeGroupeParams.Resize                                                                    += BrowseDynamique_Resize;
            listeGroupeParams.ChangeVisibleVScrollbar                                                   += BrowseDynamique_Resize;
            // Called once by hand so the column fits the initial width before any resize event
            // fires.
            BrowseDynamique_Resize(listeGroupeParams, EventArgs.Empty);
        }

        /// <summary>
        /// Si la liste a une scrollbar vertical on redimensionne la colonne pour qu'il n'y ait pas d'affichage horizontal possible.
        /// </summary>
        private void BrowseDynamique_Resize(object sender, EventArgs e)
        {
            int Width = 0;
            if (listeGroupeParams.IsVScrollVisible())
            {
                // Removes a 5-pixel margin and the scrollbar width, e.g. a 345-pixel list with a
                // 17-pixel scrollbar gives a 323-pixel column, so no horizontal scrolling appears.
                Width = listeGroupeParams.Width - 5 - listeGroupeParams.HauteurScrollBarV;
            }
            else
            {
                Width = listeGroupeParams.Width - 5;
            }
            bColumnHeader2.Width = Width;
        }

        /// <summary>
        /// Store and profile of the loaded values; ChangeTemplateButton compares them with the
        /// current service and user, and an empty string means not given.
        /// </summary>
        private string _No_Magasin = "";
        private string _NoProfil = "";

        // objet graphiques permettant l'accès via url relative
        private Dictionary<string, CParam> ObjetsGraphiques = new Dictionary<string, CParam>();

        /// <summary>
        /// Permet de réinitialiser la vue courante à partir d'un modèle de données
        /// </summary>
        /// <param name="MetierParametre">Données de l'objet</param>
        public void Chargement(piu_Systeme.Parametre.MetierParametre MetierParametre)
        {
            // Tests the SelectedSQLOK flag of the link state; bConnected then decides whether any
            // parameter control is built at all.
            if ((LienSGBDM.SGBDM.Replicateur.LinkState & LienSGBDM.LinkState.SelectedSQLOK) > 0)
                bConnected = true;
            else
                bConnected = false;

            _No_Magasin = MetierParametre.No_Magasin;
            _NoProfil = MetierParametre.No_Profil;

            this._Set = MetierParametre.Set;
            // Adds a "default" category titled with the translated "orphan options" label, then
            // builds the tree from "default" in the next step.
            this._Set.AddCategory(new ParamsControl.ParamCategory("", "default", LoadPack.Translate("Options orphelines"), ""));

            #region Génération des icones
            try
            {
                // La mise à jour du contrôle doit se faire dans le Thread SWT
                _MetierParametre = MetierParametre;

                ParamsControl.CategoryTreeItem[] Categories = this._Set.BuildCategoryTree("default");
                this.listViewMainCategory.Clear();
                this.imageMainCategoryList.Images.Clear();
                foreach (ParamsControl.CategoryTreeItem Root in Categories)
                {
                    // Skips top categories that hold no parameter at any depth, so they never show
                    // an icon.
                    if (Root.AllParams.Length == 0) continue;

                    ListViewItem Item = new ListViewItem(Root.Category.Title);
                    Item.Tag = Root;

                    if (Root.Category.IconName != "")
                    {
                        this.imageMainCategoryList.Images.Add(LoadPack.Images(Root.Category.IconName, 48));
                        // L'index est associé quel que soit le fait qu'il est une icône ou pas dans le fichier,
                        // Pour éviter d'avoir un décallage, on met un pointeur sur l'index
                        Item.ImageIndex = this.imageMainCategoryList.Images.Count - 1;
                    }
                    this.listViewMainCategory.Items.Add(Item);
                }
            }
            catch (Exception ex)
            {
                ULog.AppLog.Error(ex, "Erreur lors de la construction des paramètres !");
            }
            #endregion
        }
        /// <summary>
        /// Loads the values asynchronously through a DesignProgress.Traitment. The work step
        /// fetches the values for the given store and profile, and the completion step rebuilds the
        /// category ListView as in the other overload.
        /// </summary>
        public void Chargement(string No_Magasin, string NoProfil, ParamsControl.ParamLocation ParamLocation)
        {
            if ((LienSGBDM.SGBDM.Replicateur.LinkState & LienSGBDM.LinkState.SelectedSQLOK) > 0)
                bConnected = true;
            else
                bConnected = false;

            _No_Magasin = No_Magasin;
            _NoProfil = NoProfil;

            // Restricts the global parameter set to parameters of the requested location before
            // loading.
            this._Set = Parametre.Params.Set.FiltreSet(ParamLocation);
            DesignProgress.Traitment MonTraitement = new DesignProgress.Traitment();
            MonTraitement.Title = LoadPack.Translate("Chargement des paramètres");

            piu_Systeme.Parametre.MetierParametre metier = null;

            MonTraitement.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate("Interrogation serveur..."), LoadPack.Translate("Le programme collecte vos paramètres et les met en forme"), false));

            MonTraitement.TraitmentProc += delegate(DesignProgress.Traitment Source, ProgressStats Stats)
            {
                // When disconnected, the values are loaded from the EnregistreLocal location
                // whatever location was requested.
                if (bConnected)
                    metier = piu_Systeme.Parametre.MetierParametre.LoadFromMagasinProfil(new LienSGBDM.ContexteFrontEnd(Source), LienSGBDM.SGBDM.Replicateur.CurrentLicence, _Set, new piu_Systeme.Parametre.MetierParametre.ParamLocationParam(ParamLocation), No_Magasin, NoProfil);
                else
                    metier = piu_Systeme.Parametre.MetierParametre.LoadFromMagasinProfil(new LienSGBDM.ContexteFrontEnd(Source), LienSGBDM.SGBDM.Replicateur.CurrentLicence, _Set, new piu_Systeme.Parametre.MetierParametre.ParamLocationParam(ParamsControl.ParamLocation.EnregistreLocal), No_Magasin, NoProfil);
                
                // Adds the "default" category inside the work step, after loading, so
                // BuildCategoryTree("default") in the completion step can use it.
                this._Set.AddCategory(new ParamsControl.ParamCategory("", "default", LoadPack.Translate("Options orphelines"), ""));
            };

            MonTraitement.TraitmentComplete += delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                // On error the ListView and _MetierParametre are left as they were.
                if (Error != null)
                    return;
                #region Génération des icones
                try
                {
                    // La mise à jour du contrôle doit se faire dans le Thread SWT
                    _MetierParametre = metier;

                    ParamsControl.CategoryTreeItem[] Categories = this._Set.BuildCategoryTree("default");
                    this.listViewMainCategory.Clear();
                    this.imageMainCategoryList.Images.Clear();
                    foreach (ParamsControl.CategoryTreeItem Root in Categories)
                    {
                        if (Root.AllParams.Length == 0) continue;

                        ListViewItem Item = new ListViewItem(Root.Category.Title);
                        Item.Tag = Root;

                        if (Root.Category.IconName != "")
                        {
                            this.imageMainCategoryList.Images.Add(LoadPack.Images(Root.Category.IconName, 48));
                            // L'index est associé quel que soit le fait qu'il est une icône ou pas dans le fichier,
                            // Pour éviter d'avoir un décallage, on met un pointeur sur l'index
                            Item.ImageIndex = this.imageMainCategoryList.Images.Count - 1;
                        }
                        this.listViewMainCategory.Items.Add(Item);
                    }
                }
                catch (Exception ex)
                {
                    ULog.AppLog.Error(ex, "Erreur lors de la construction des paramètres !");
                }
                #endregion

            };
            // Returns before loading completes; callers must not expect MetierParametre to be set
            // on return.
            MonTraitement.BeginExecute(this.FindForm());
        }

        #endregion

        #region Méthodes privées

        /// <summary>
        /// Retract plie toutes les options de type VGroupBox
        /// </summary>
        private void Retract(Control Group)
        {
            // Depth-first: every nested control is visited before its parent, and each
            // VRetractGroup2 found at any depth ends up collapsed.
            foreach (Control c in Group.Controls)
            {
                this.Retract(c);
            }
            if (Group is VRetractGroup2)
            {
                ((VRetractGroup2)Group).IsCollapsed = true;
            }
        }

        private void WinParams_ValueChanged(CParam Source, Param Param, ref object NewValue)
        {
            // Starts each cascade with an empty visited set, so every value change re-evaluates
            // all reachable dependents once.
            this.RecursiveActiveDependency(Source, Param, ref NewValue, this._Set.GetDependencies(), new Dictionary<string, bool>());
        }
        /// <summary>
        /// Permet la gestion de l'activation/désactivation des paramètres en fonction de valeurs
        /// </summary>
        private void RecursiveActiveDependency(CParam Source, Param Param, ref object NewValue, IEnumerable Dependencies, Dictionary<string, bool> Done)
        {
            // Parcourir les dépendances d'un Param pour savoir si 1) le ParamRef correspond 2) Le ParamDepend est enregistré = valid
            foreach (ParamDependency Dependency in Dependencies)
            {
                // Acts only on dependencies whose reference is the changed parameter and whose
                // dependent has a control on the current page.
                if ((Dependency.ParamRef == Param.Name) && (ObjetsGraphiques.ContainsKey(Dependency.ParamDepend)))
                {
                    CParam Cible = ObjetsGraphiques[Dependency.ParamDepend];

                    // En attendant l'imbrication des conditions on vérifie juste si une seule condition est respectée
                    bool rule = (Dependency.ValueToActive.Equals(NewValue)) ? !Dependency.Exclude : Dependency.Exclude;

                    // On Ne valide la nouvelle activation que si la valeur précédente autorisé
                    if (!Source.Enable)
                        rule = false;

                    Cible.Enable = rule;
                    // Si le Param cible n'a pas encore été testé, on teste s'il n'est pas une autorisation précédente
                    if (!Done.ContainsKey(Cible.Definition.Name))
                    {
                        Done.Add(Cible.Definition.Name, true);

                        object oSource = Cible.ParamValue;
                        // Recurses with the target's current value, so its dependents follow both
                        // its value and its new enabled state.
                        RecursiveActiveDependency(Cible, Cible.Definition, ref oSource, Dependencies, Done);
                    }
                }
            }
        }
        
        /// <SUMMARY>
        /// Permet de construire les paramètres d'une partie de l'arbre
        /// </SUMMARY>
        public VegaControl.VPanel GetControls(ParamsControl.CategoryTreeItem Root)
        {
            VegaControl.VPanel Block = new VegaControl.VPanel();
            VTooltip tooltip = new VTooltip();

            Block.BackColor = this.vPanelMain.BackColor;
            Block.Location = new System.Drawing.Point(1, 1);
            Block.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            Block.AutoScroll = true;

            // At accumulates the vertical position in pixels; TabIndex counts tab stops across
            // parameters and groups.
            int At = 0;
            int TabIndex = 0;
            try
            {
                VegaControl.VPanel BlockParams = new VegaControl.VPanel();
                BlockParams.BackColor = this.vPanelMain.BackColor;
                BlockParams.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                BlockParams.Width = Block.Width - 24;
                BlockParams.Dock = DockStyle.Top;  //ça c'est stupide parce que sinon il y a pas de Scrollbar possible....

                // on affiche les paramétrage que si l'utilisateur a accès à la base de donnée
                // on affiche aussi le "param connection" qui sert au remote-configuration
                if (bConnected)
                {
                    foreach (ParamsControl.Param Param in Root.ParamOrdered)
                    {
                        try
                        {
                            // When the current user has REMOTE_CONFIGURATION on, parameters saved
                            // to SQLServer are not shown.
                            if (Param.SaveMethod == TemplateObjet.ParamsControl.ParamLocation.SQLServer && Parametre.CurrentUser.Params.GetBool("REMOTE_CONFIGURATION"))
                                continue;
                            CParam param = CParam.GetCParam(Param, _MetierParametre, ObjetsGraphiques);
                            if (param != null)
                            {
                                if (!param.NeedSQLConnection || (param.NeedSQLConnection && bConnected))
                                {
                                    // A parameter name already present makes Add throw; the catch
                                    // below logs it and the parameter gets no control.
                                    ObjetsGraphiques.Add(Param.Name, param);

                                    // ConstructControl places the control at At and returns the
                                    // height it used, which advances At for the next parameter.
                                    At += param.ConstructControl(BlockParams, tooltip, ref TabIndex, At, new System.EventHandler(this.FormParametrage_Modified), this.HasRight(Param));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ULog.AppLog.Error(ex, "Erreur à la construction du paramétrage «{0}»", Param.Name);
                        }
                    }
                }
                // The panel height is the total height of all parameter controls, or 0 when none
                // were built.
                BlockParams.Height = At;

                foreach (ParamsControl.CategoryTreeItem SubCategory in Root.IOrdered)
                {
                    VegaControl.VRetractGroup2 SubBlock = new VegaControl.VRetractGroup2();
                    SubBlock.IsCollapsed = false;
                    SubBlock.Title = SubCategory.Category.Title;
                    SubBlock.Location = new System.Drawing.Point(Block.Left + 30, At + 8);
                    SubBlock.Width = Block.Width - 30;
                    SubBlock.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                    SubBlock.TabIndex = TabIndex++;

                    // Fills the group's inner container starting at offset 0; a returned height of
                    // 0 means nothing was built, and the group is dropped.
                    int Height = this.ConstructControl(SubBlock.vPanelContainer, SubCategory, 0, tooltip);
                    if (Height > 0)
                    {
                        // Adds 24 pixels to the content height, then collapses the group; Retract
                        // later collapses it again along with any nested ones.
                        SubBlock.Height = Height + 24;
                        SubBlock.IsCollapsed = true;
                        SubBlock.Padding = new Padding(7, 0, 0, 0);
                        SubBlock.Dock = DockStyle.Top;
                        Block.Controls.Add(SubBlock);
                        At += SubBlock.Height + 4;
                    }
                }

                // Added after the groups and only when it holds parameter controls.
                if (BlockParams.Controls.Count > 0)
                    Block.Controls.Add(BlockParams);

                foreach (System.Windows.Forms.Control c in Block.Controls)
                {
                    // Rewrites each index as the final counter minus its own value. With a counter
                    // of 5, indices 1 and 3 become 4 and 2, and a control left at 0 becomes 5.
                    c.TabIndex = TabIndex - c.TabIndex;
                }
            }
            catch (Exception ex)
            {
                ULog.AppLog.Error(ex, "Erreur à la construction des paramétrages d'une catégorie de paramètres");
            }
            return Block;
        }

        private piu_Systeme.Parametre.MetierParametre _MetierParametre;
        private bool bConnected=false;
        private ParamsControl.ParamsSet _Set=null;

        /// <SUMMARY>
        /// Construit les paramètres d'une catégorie
        /// </SUMMARY>
        public int ConstructControl(System.Windows.Forms.Control Block, ParamsControl.CategoryTreeItem Root, int At, VTooltip tooltip)
        {
            int Max = At;
            // Tab stops start just after the container's own index.
            int TabIndex = Block.TabIndex + 1;

            if (bConnected)
            {
                // Scans the whole ordered set and keeps parameters whose Category equals this
                // category's name.
                foreach (ParamsControl.Param Param in this._Set.Ordered)
                {
                    try
                    {
                        if (Param.Category == Root.Category.Name)
                        {
                            CParam param = CParam.GetCParam(Param, _MetierParametre, ObjetsGraphiques);
                            if (param != null)
                            {
                                if (!param.NeedSQLConnection || (param.NeedSQLConnection && bConnected))
                                {
                                    ObjetsGraphiques.Add(Param.Name, param);

                                    Max += param.ConstructControl(Block, tooltip, ref TabIndex, Max, new System.EventHandler(this.FormParametrage_Modified), this.HasRight(Param));
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
            foreach (ParamsControl.CategoryTreeItem SubCategory in Root.Ordered)
            {
                VGroupBox SubBlock = new VGroupBox();
                SubBlock.Text = SubCategory.Category.Title;
                // Each group sits 8 pixels in from the left and 8 below the previous content. For
                // example, with Max 120 and inner content ending at 60, the group spans 128 to
                // 192, and Max becomes 120 + 64 + 8 = 192.
                SubBlock.Location = new System.Drawing.Point(8, Max + 8);
                SubBlock.Width = Block.Width - 16;
                SubBlock.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                int Height = this.ConstructControl(SubBlock, SubCategory, 8, tooltip);
                SubBlock.Height = Height + 4;
                SubBlock.TabIndex = TabIndex++;

                // Groups that received no control are not added, and Max is not advanced for them.
                if (SubBlock.Controls.Count > 0)
                {
                    Block.Controls.Add(SubBlock);
                    Max += SubBlock.Height + 8;
                }
            }
            return Max;
        }

        /// <summary>
        /// Set by FormParametrage_Modified and reset by SaveParams; ChangeTemplateButton applies
        /// options and theme only while it is false.
        /// </summary>
        private bool _bhasBeenModified=false;
        /// <summary>
        /// Runs after a save on the main window's thread. It disables the apply button, then makes
        /// the saved values the current user's parameters when they concern this store and user, or
        /// unconditionally when disconnected.
        /// </summary>
        private void ChangeTemplateButton()
        {
            if (_ButtonTemplateApply != null)
                _ButtonTemplateApply.Enabled = false;
            
            
            if (bConnected)
            {
                // Applies when store and profile both match, when the store matches and no profile
                // was given, or when no store was given and the profile matches. For example, the
                // current store with an empty profile qualifies.
                if ((_No_Magasin == LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin
                    && _NoProfil == LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil)
                    || (_No_Magasin == LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin
                    && _NoProfil == "")
                    || (_No_Magasin == ""
                    && _NoProfil == LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil))
                {
                    piu_Systeme.Parametre.MetierParametre metier = _MetierParametre;
                    // Assigns only when the reference differs from the current user's parameters.
                    if (Parametre.CurrentUser.Params != metier)
                        Parametre.CurrentUser.Params = metier;
                    
                    // pour le theme à chaud
                    if (!_bhasBeenModified)
                    {
                        // Options and theme are applied only when the control sits in a form.
                        VForm fenparent = (VForm)this.FindForm();
                        if (fenparent != null)
                        {
                            fenparent.PluginEntry.ParentPlugin.Manager.ApplyOptions(Parametre.CurrentUser.Params);
                            Parametre.Params.AppliquerTheme();
                        }
                    }
                    WindowsManager.Manager.MainWindow.Refresh();
                }
            }
            else
            {
                // Without a connection the values are always pushed to the current user, with no
                // store or profile check.
                Parametre.CurrentUser.Params = _MetierParametre;
            }
        }
        /// <SUMMARY>
        /// Permet de synchroniser les paramètres de la base
        /// </SUMMARY>
        public void SaveParams(DesignProgress.Traitment SaveTraitment)
        {
            piu_Systeme.Parametre.MetierParametre metier = _MetierParametre;
            // Does nothing when no values are loaded, so the flag and the apply button stay as
            // they were.
            if (metier != null)
            {
                metier.Sauvegarde(new LienSGBDM.ContexteFrontEnd(SaveTraitment), true);

                // BeginInvoke queues the call and returns at once. The flag reset on the next line
                // happens before or while that call runs, and it reads the flag when it executes.
                WindowsManager.Manager.MainWindow.BeginInvoke(new ThreadStart(this.ChangeTemplateButton));
                _bhasBeenModified = false;
            }
        }

        /// <SUMMARY>
        /// Déclenche le chargement des caractéristiques de l'objet en cours de réception des données.
        /// </SUMMARY>
        private void listViewMainCategory_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With no selection the group list is regenerated empty.
            if (listViewMainCategory.SelectedItems != null && listViewMainCategory.SelectedItems.Count > 0)
            {
                ListViewItem Item = listViewMainCategory.SelectedItems[0];
                this.ChangeParamGroupList((ParamsControl.CategoryTreeItem)Item.Tag);
            }
            else
            {
                this.ChangeParamGroupList(null);
            }
        }

        /// <summary>
        /// Méthode pour construction de la ListeDynamique pour les ParamsGroup
        /// </summary>
        /// <param name="SelectedItem">Item sélectionné</param>
        /// <param name="Items">Ensemble des items à remplir</param>
        private void fillListGroupeParams(ref BListViewItem SelectedItem, BListViewItemCollection Items)
        {
            // Invoked by GeneListe through the ThreadStart delegate; it reads the category set by
            // ChangeParamGroupList.
            ParamsControl.CategoryTreeItem Category = this._CurrentMainCategory;
            if (Category == null)
                return;

            // When the category has its own parameters, a "Paramètres divers" entry comes first.
            // It carries a copy without subcategories, so GetControls shows only those direct
            // parameters.
            if (Category.Params.Length > 0)
            {
                BListViewItem ListItem = new BListViewItem(1);

                ListItem.data[0].Donnee = LoadPack.Translate("Paramètres divers");
                ListItem.Tag = Category.CloneWithoutSubCategories();

                Items.Add(ListItem);
            }


            foreach (ParamsControl.CategoryTreeItem Root in Category)
            {
                // Child categories with no parameter at any depth get no entry.
                if (Root.AllParams.Length == 0) continue;

                BListViewItem ListItem = new BListViewItem(1);

                ListItem.data[0].Donnee = Root.Category.Title;
                ListItem.Tag = Root;

                Items.Add(ListItem);
            }
        }

        /// <SUMMARY>
        /// Prise en charge du chargement des caractéristiques d'un objet visualisé.
        /// </SUMMARY>
        private void ChangeParamGroupList(ParamsControl.CategoryTreeItem Category)
        {
            this._CurrentMainCategory = Category;

            this.listeGroupeParams.GeneListe();
        }
        #endregion

        /// <summary>
        /// Prise en charge de suivant le choix comptoir, magasin ou utilisateurs.
        /// On construit tous les paramètres accessibles
        /// </summary>
        private void listeGroupeParams_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The lock keeps two rebuilds from interleaving on ObjetsGraphiques and vPanelMain.
            lock (_Mutex)
            {
                this.vPanelMain.Controls.Clear();
                if (this.listeGroupeParams.SelectValide())
                {
                    BListViewItem Item = this.listeGroupeParams.Items[this.listeGroupeParams.Selected];
                    this.tabPage1.Text = Convert.ToString(Item.data[0].Donnee);
                    ParamsControl.CategoryTreeItem Category = (ParamsControl.CategoryTreeItem)Item.Tag;

                    // Cleared before GetControls refills it; otherwise names from the previous
                    // page would make Add throw and hide those controls.
                    this.ObjetsGraphiques.Clear();
                    
                    this.SuspendLayout();
                    try
                    {
                        Panel Block = this.GetControls(Category);
                        if (Block.Controls.Count > 0)
                        {
                            // Collapses every group, including those nested in the new panel.
                            Retract(Block);
                            Block.Dock = DockStyle.Fill;
                            this.vPanelMain.Controls.Add(Block);

                            // Working copy of the built controls, so each can be removed once
                            // wired.
                            Dictionary<string, CParam> EnableParam = new Dictionary<string, CParam>();
                            foreach (System.Collections.Generic.KeyValuePair<string, Parametrage.Controls.CParam> Param in this.ObjetsGraphiques)
                            {
                                EnableParam.Add(Param.Key, Param.Value);
                            }

                            foreach (ParamsControl.ParamDependency Sub in this._Set.GetDependencies())
                            {
                                if (EnableParam.ContainsKey(Sub.ParamRef))
                                {
                                    // Each referenced parameter is subscribed once, even if
                                    // several dependencies name it, because it is removed from the
                                    // copy right after. The immediate OnValueChanged call applies
                                    // the dependency rules to the current values.
                                    EnableParam[Sub.ParamRef].ValueChanged += new CParam.ParamValueChangedEventHandler(this.WinParams_ValueChanged);
                                    EnableParam[Sub.ParamRef].OnValueChanged(EnableParam[Sub.ParamRef].ParamValue);
                                    EnableParam.Remove(Sub.ParamRef);
                                }
                            }
                        }
                    }
                    finally
                    {
                        this.ResumeLayout();
                    }
                }
                else
                    this.tabPage1.Text = "-";
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out a horizontal split: the icon ListView of main categories on top, and below it a
        /// vertical split with the group list on the left and, on the right, a tab page holding
        /// vPanelMain, where the parameter controls go.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bColumnHeader2 = new Listes.BColumnHeader();
            this.listeGroupeParams = new Listes.ListeAvecBouton();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.vToolTip = new VegaControl.VTooltip();
            this.listViewMainCategory = new System.Windows.Forms.ListView();
            this.imageMainCategoryList = new System.Windows.Forms.ImageList(this.components);
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.tabPage1 = new VegaControl.VTabPage();
            this.vPanelMain = new VegaControl.VPanel();
            this.vSplitContainer2 = new VegaControl.VSplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
            this.vSplitContainer1.Panel1.SuspendLayout();
            this.vSplitContainer1.Panel2.SuspendLayout();
            this.vSplitContainer1.SuspendLayout();
            this.vTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer2)).BeginInit();
            this.vSplitContainer2.Panel1.SuspendLayout();
            this.vSplitContainer2.Panel2.SuspendLayout();
            this.vSplitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bColumnHeader2
            // 
            this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader2.FormatChamp = RepCommon.ColumnCasing.FirstCharacterUpper;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ImageIndex = 0;
            this.bColumnHeader2.ListView = this.listeGroupeParams;
            this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.Text = "Groupes de paramètres";
            this.bColumnHeader2.Width = 210;
            // 
            // listeGroupeParams
            // 
            this.listeGroupeParams.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.listeGroupeParams.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.listeGroupeParams.BClone = null;
            this.listeGroupeParams.BCreer = null;
            this.listeGroupeParams.BModifier = null;
            this.listeGroupeParams.BSelect = null;
            this.listeGroupeParams.BSupprimer = null;
            this.listeGroupeParams.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.listeGroupeParams.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.listeGroupeParams.ColorGrille = System.Drawing.Color.LightGray;
            this.listeGroupeParams.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.listeGroupeParams.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.listeGroupeParams.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.listeGroupeParams.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.listeGroupeParams.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader2});
            this.listeGroupeParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listeGroupeParams.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.listeGroupeParams.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.listeGroupeParams.Location = new System.Drawing.Point(0, 0);
            this.listeGroupeParams.Metro = false;
            this.listeGroupeParams.Name = "listeGroupeParams";
            this.listeGroupeParams.SelectNiveauTree = 0;
            this.listeGroupeParams.Size = new System.Drawing.Size(345, 374);
            this.listeGroupeParams.TabIndex = 2;
            this.listeGroupeParams.TailleHeader = 20;
            this.listeGroupeParams.Tailleligne = 18;
            this.listeGroupeParams.TailleSupHeader = 20;
            this.listeGroupeParams.Text = "Liste des paramètres";
            this.vToolTip.SetToolTip(this.listeGroupeParams, "");
            this.listeGroupeParams.TreeColumn = null;
            this.listeGroupeParams.TypeFormSaisie = "";
            this.listeGroupeParams.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.listeGroupeParams_SelectedIndexChanged);
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColumnHeader1.ColAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bColumnHeader1.Width = 130;
            // 
            // vToolTip
            // 
            this.vToolTip.AutoPopDelay = 5000;
            this.vToolTip.ToolTipTitle = "";
            // 
            // listViewMainCategory
            // 
            this.listViewMainCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewMainCategory.FullRowSelect = true;
            this.listViewMainCategory.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewMainCategory.HideSelection = false;
            this.listViewMainCategory.LargeImageList = this.imageMainCategoryList;
            this.listViewMainCategory.Location = new System.Drawing.Point(0, 0);
            this.listViewMainCategory.MultiSelect = false;
            this.listViewMainCategory.Name = "listViewMainCategory";
            this.listViewMainCategory.ShowGroups = false;
            this.listViewMainCategory.Size = new System.Drawing.Size(814, 119);
            this.listViewMainCategory.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewMainCategory.TabIndex = 1;
            this.vToolTip.SetToolTip(this.listViewMainCategory, "");
            this.listViewMainCategory.UseCompatibleStateImageBehavior = false;
            this.listViewMainCategory.SelectedIndexChanged += new System.EventHandler(this.listViewMainCategory_SelectedIndexChanged);
            // 
            // imageMainCategoryList
            // 
            this.imageMainCategoryList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageMainCategoryList.ImageSize = new System.Drawing.Size(48, 48);
            this.imageMainCategoryList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // vSplitContainer1
            // 
            this.vSplitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.vSplitContainer1.Name = "vSplitContainer1";
            // 
            // vSplitContainer1.Panel1
            // 
            this.vSplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel1.Controls.Add(this.listeGroupeParams);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
            // 
            // vSplitContainer1.Panel2
            // 
            this.vSplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel2.Controls.Add(this.vTabControl1);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
            this.vSplitContainer1.Size = new System.Drawing.Size(814, 374);
            this.vSplitContainer1.SplitterDistance = 345;
            this.vSplitContainer1.TabIndex = 3;
            this.vSplitContainer1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer1, "");
            // 
            // vTabControl1
            // 
            this.vTabControl1.Controls.Add(this.tabPage1);
            this.vTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControl1.Location = new System.Drawing.Point(0, 0);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(465, 374);
            this.vTabControl1.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.vPanelMain);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(457, 348);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "-";
            this.vToolTip.SetToolTip(this.tabPage1, "");
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // vPanelMain
            // 
            this.vPanelMain.AutoScroll = true;
            this.vPanelMain.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanelMain.Location = new System.Drawing.Point(3, 3);
            this.vPanelMain.Name = "vPanelMain";
            this.vPanelMain.Size = new System.Drawing.Size(451, 342);
            this.vPanelMain.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vPanelMain, "");
            // 
            // vSplitContainer2
            // 
            this.vSplitContainer2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.vSplitContainer2.Name = "vSplitContainer2";
            this.vSplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vSplitContainer2.Panel1
            // 
            this.vSplitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer2.Panel1.Controls.Add(this.listViewMainCategory);
            this.vToolTip.SetToolTip(this.vSplitContainer2.Panel1, "");
            // 
            // vSplitContainer2.Panel2
            // 
            this.vSplitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer2.Panel2.Controls.Add(this.vSplitContainer1);
            this.vToolTip.SetToolTip(this.vSplitContainer2.Panel2, "");
            this.vSplitContainer2.Size = new System.Drawing.Size(814, 497);
            this.vSplitContainer2.SplitterDistance = 119;
            this.vSplitContainer2.TabIndex = 4;
            this.vSplitContainer2.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer2, "");
            // 
            // ParamsUsers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vSplitContainer2);
            this.Name = "ParamsUsers";
            this.Size = new System.Drawing.Size(814, 497);
            this.vToolTip.SetToolTip(this, "");
            this.vSplitContainer1.Panel1.ResumeLayout(false);
            this.vSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
            this.vSplitContainer1.ResumeLayout(false);
            this.vTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.vSplitContainer2.Panel1.ResumeLayout(false);
            this.vSplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer2)).EndInit();
            this.vSplitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
