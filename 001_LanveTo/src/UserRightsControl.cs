/*
 * Edits the application rights held by one profile, shown as a tree of checkboxes. FillList builds
 * the tree from CSTRights values that have a description and whose plugin, if any, accepts the
 * licence. It nests those rows under backslash-separated categories. The after-build handler then
 * locks rows that the licence token or the signed-in user does not allow, and flags rights that a
 * group also grants. Checkbox clicks write into _CurrentRights, and _AntiReentrance keeps check
 * changes made by the code from being written back. Rights come in through LoadUserRights,
 * SetUserRights, the copy button or UserRightsString, and go out through PrepareData.
 */
namespace LanveTo
{
    using DesignProgress;
    using Filters;
    using IOLicence;
    using LienSGBDM;
    using Listes;
    using LoadResources;
    using Parametre;
    using PlugIns;
    using RepGestionSQL;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using TemplateObjet;
    using VegaControl;
    using VegaControl.Templates;

    public class UserRightsControl : VUserControl
    {
        // Fields
        private int _AntiReentrance;
        private IContainer components;
        private VExplainations vExplainations2;
        private ListeAvecBouton bListViewRights;
        private BColumnHeader bColumnHeader1;
        private BStyle bStyle1;
        private BStyle bStyle2;
        private VLabel vLabel10;
        private VPictureBox vPictureBox1;
        private VButton vButton1;
        private ImageList imageList1;
        /// <summary>
        /// Chooses the licence token whose master rights (_TokenRights) bound what this control
        /// lets anyone grant.
        /// </summary>
        private TokenKind _RestrictToToken = TokenKind.Standard;
        /// <summary>
        /// Rights ticked for the edited profile; SetUserRightsDirectCpy and the UserRightsString
        /// setter replace this object rather than copy into it.
        /// </summary>
        private Rights _CurrentRights = new Rights(false);
        private Rights _TokenRights = new Rights(false);
        /// <summary>
        /// Rights of each group the profile belongs to, keyed by group number; their union marks
        /// inherited rows, and an empty map hides the legend.
        /// </summary>
        private Dictionary<string, Rights> _GroupsRights = new Dictionary<string, Rights>();

        // Methods
        public UserRightsControl()
        {
            this.InitializeComponent();
            // The list calls FillList whenever it rebuilds its rows.
            this.bListViewRights.ThreadStart = new ListeAvecBouton.ListDelegateOrder(this.FillList);
            // The check image takes index 0 in imageList1, the index that bStyle2 refers to.
            this.imageList1.Images.Add(LoadPack.Images("Coche"));
        }

        /// <summary>
        /// Runs after each rebuild: it sets each right row's appearance and check state, then
        /// collapses nested rows.
        /// </summary>
        private void bListViewRights_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            // Union of all group rights, so a right granted by any one group counts as inherited.
            Rights rights = new Rights(false);
            foreach (Rights rights2 in this._GroupsRights.Values)
            {
                rights.LogicalOr(rights2);
            }
            // The profile numbered "16384" may grant any right the token allows; other users need
            // GestionProfil plus the right itself.
            bool flag = SGBDM.Replicateur.CurrentUser.No_Profil == "16384";
            List<BListViewItem> list = new List<BListViewItem>();
            foreach (BListViewItem item in this.bListViewRights.Items)
            {
                // Category rows carry default(CSTRights), which converts to 0, so only rows bound
                // to a right with a positive value are processed.
                if ((item.data[1].donnee != null) && (Convert.ToInt32(item.data[1].donnee) > 0))
                {
                    CSTRights donnee = (CSTRights) item.data[1].donnee;
                    bool flag3 = this._TokenRights[donnee] && (flag || (SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[] { CSTRights.GestionProfil }) && SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[] { donnee })));
                    // Appearance 2 marks a locked row, which the checkbox handler reverts.
                    // Appearance 3 marks an editable right that a group also grants, and 0 a plain
                    // editable one. A right outside the token gets 2 even when a group grants it.
                    item.data[0].Apparence = flag3 ? (rights.ContainsAll(new CSTRights[] { donnee }) ? 3 : 0) : 2;
                    this._RefreshCheckBox(item);
                }
                if (item.Niveau > 0)
                {
                    list.Add(item);
                }
            }
            // Nested rows are gathered during the walk over Items and collapsed only after it
            // ends.
            foreach (BListViewItem nestedItem in list)
            {
                nestedItem.CloseTree();
            }
            this.bListViewRights.Items = this.bListViewRights.Items;
        }

        /// <summary>
        /// Keeps _CurrentRights in step with user clicks, and undoes clicks on locked rows.
        /// </summary>
        private void bListViewRights_CheckBoxChange(BListView sender, BListView.TreeCheckStateChangeEventArgs e)
        {
            // Ignored while FillList, the after-build pass or a revert below sets checkboxes, so
            // those changes never reach _CurrentRights.
            if ((this._AntiReentrance == 0) && (e.ItemChanged != null))
            {
                BListViewModule module = e.ItemChanged.data[0];
                if (module.Apparence == 2)
                {
                    // Raised around the revert so the check event it triggers is ignored.
                    this._AntiReentrance++;
                    try
                    {
                        this._RefreshCheckBox(e.ItemChanged);
                    }
                    finally
                    {
                        this._AntiReentrance--;
                    }
                }
                else if (e.ItemChanged.data[1].donnee != null)
                {
                    if (Convert.ToInt32(e.ItemChanged.data[1].donnee) > 0)
                    {
                        // Any state other than Checked clears the right.
                        if (module.Check == CheckState.Checked)
                        {
                            this._CurrentRights[(CSTRights) e.ItemChanged.data[1].donnee] = true;
                        }
                        else
                        {
                            this._CurrentRights[(CSTRights) e.ItemChanged.data[1].donnee] = false;
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds at most four category levels, each right as a leaf under its deepest category.
        /// </summary>
        private void FillList(ref BListViewItem Selected, BListViewItemCollection Collect)
        {
            this._AntiReentrance++;
            try
            {
                // Rights whose category is empty go under this translated fallback category.
                string key = LoadPack.Translate("Droits divers");
                List<MiniTreeItem> miniItems = new List<MiniTreeItem>();
                foreach (CSTRights rights in Enum.GetValues(typeof(CSTRights)))
                {
                    Plugin plugin = null;
                    bool flag = PluginManager.DefaultManager.HavePluginNameAttribute(rights);
                    if (flag)
                    {
                        plugin = PluginManager.DefaultManager.GetPluginByPluginNameAttribute(rights);
                    }
                    // A right tied to a plugin name is listed only if that plugin is found and
                    // accepts the current licence; rights without that attribute are listed
                    // regardless.
                    if (!flag || ((plugin != null) && plugin.ControlLicence(SGBDM.Replicateur.CurrentLicence)))
                    {
                        string description = EnumDescription.ReturnDescription(rights);
                        // Rights with an empty description get no row; PrepareData reports them as
                        // granted.
                        if (description != "")
                        {
                            string category = EnumDescription.ReturnCategory(rights);
                            if (category == "")
                            {
                                category = key;
                            }
                            MiniTreeItem miniItem = new MiniTreeItem();
                            miniItem.Title = description;
                            miniItem.Right = rights;
                            miniItem.Category = category;
                            miniItems.Add(miniItem);
                        }
                    }
                }
                // Sorting by category, then title, puts rights of one category next to each other,
                // so each run of equal paths reuses the same nodes.
                miniItems.Sort(new MiniTreeItem());
                // Path and node of the previous item, one slot per level; the null start values
                // make the first item create every level.
                string[] previousPath = new string[4];
                BListViewItem[] pathNodes = new BListViewItem[4];
                foreach (MiniTreeItem miniItem in miniItems)
                {
                    // Split into at most four parts; with count 4, any further backslashes stay
                    // inside the last part.
                    string[] categoryPath = miniItem.Category.Split(new char[] { '\\' }, 4);
                    for (int j = 0; j < categoryPath.Length; j++)
                    {
                        // E.g. after "A\B", the path "A\C" keeps node A (level 0 matches) and
                        // creates C under it; resetting the deeper slots forces new nodes below C.
                        if (categoryPath[j] != previousPath[j])
                        {
                            for (int k = j + 1; k < 4; k++)
                            {
                                previousPath[k] = "";
                                pathNodes[k] = null;
                            }
                            // Category nodes carry default(CSTRights), which later handlers use to
                            // tell them apart from rights.
                            BListViewModule[] modules = new BListViewModule[] { new BListViewModule(categoryPath[j]), new BListViewModule(default(CSTRights)) };
                            pathNodes[j] = new BListViewItem(modules);
                            if (j == 0)
                            {
                                Collect.AddTree(pathNodes[j], null);
                            }
                            else
                            {
                                Collect.AddTree(pathNodes[j], pathNodes[j - 1]);
                            }
                            previousPath[j] = categoryPath[j];
                        }
                    }
                    BListViewModule[] leafModules = new BListViewModule[] { new BListViewModule(miniItem.Title), new BListViewModule(miniItem.Right) };
                    // The leaf hangs under the node for the last part of its own path.
                    Collect.AddTree(new BListViewItem(leafModules), pathNodes[categoryPath.Length - 1]);
                }
            }
            finally
            {
                this._AntiReentrance--;
            }
        }

        private int Sorter(PluginEntry Entry1, PluginEntry Entry2)
        {
            // Orders plugin entries by their ToString text.
            return Entry1.ToString().CompareTo(Entry2.ToString());
        }

        /// <summary>
        /// Builds the designer layout and hooks the list's build and checkbox events and the copy
        /// button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserRightsControl));
            this.bColumnHeader1 = new BColumnHeader();
            this.bListViewRights = new ListeAvecBouton();
            this.bStyle1 = new BStyle();
            this.bStyle2 = new BStyle();
            this.vExplainations2 = new VExplainations();
            this.vLabel10 = new VLabel();
            this.vPictureBox1 = new VPictureBox();
            this.vButton1 = new VButton();
            this.imageList1 = new ImageList(this.components);
            ((ISupportInitialize)(this.vPictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.CheckBox = true;
            this.bColumnHeader1.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = Color.Black;
            this.bColumnHeader1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.bListViewRights;
            this.bColumnHeader1.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "Droits de l'application";
            this.bColumnHeader1.Width = 400;
            // 
            // bListViewRights
            // 
            this.bListViewRights.AllowDrop = true;
            this.bListViewRights.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.bListViewRights.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.bListViewRights.BackColor_ligne2 = SystemColors.Window;
            this.bListViewRights.BCreer = null;
            this.bListViewRights.BModifier = null;
            this.bListViewRights.BSelect = null;
            this.bListViewRights.BSupprimer = null;
            this.bListViewRights.ColorDisable = SystemColors.GrayText;
            this.bListViewRights.ColorFondTotal = SystemColors.Window;
            this.bListViewRights.ColorGrille = Color.LightGray;
            this.bListViewRights.ColorPreSelectFond = Color.FromArgb(233, 242, 250);
            this.bListViewRights.ColorSelectContour = SystemColors.Highlight;
            this.bListViewRights.ColorSelectFond = Color.FromArgb(189, 219, 248);
            this.bListViewRights.ColorTotal = SystemColors.WindowText;
            this.bListViewRights.Columns.AddRange(new BColumnHeader[] { this.bColumnHeader1 });
            this.bListViewRights.ForeColor_ligne1 = SystemColors.WindowText;
            this.bListViewRights.ForeColor_ligne2 = SystemColors.WindowText;
            this.bListViewRights.HeaderCliquable = false;
            this.bListViewRights.Location = new Point(0, 36);
            this.bListViewRights.Metro = false;
            this.bListViewRights.Name = "bListViewRights";
            this.bListViewRights.SelectNiveauTree = 0;
            this.bListViewRights.Size = new Size(655, 393);
            this.bListViewRights.SmallImageList = this.imageList1;
            this.bListViewRights.StyleCase.AddRange(new BStyle[] { this.bStyle1, this.bStyle2 });
            this.bListViewRights.TabIndex = 0;
            this.bListViewRights.TailleHeader = 20;
            this.bListViewRights.Tailleligne = 18;
            this.bListViewRights.TailleSupHeader = 20;
            this.bListViewRights.Text = "bListView1";
            this.bListViewRights.TreeColumn = this.bColumnHeader1;
            this.bListViewRights.TypeFormSaisie = "";
            this.bListViewRights.ApresConstructionListe += new EventBrowse(this.bListViewRights_ApresConstructionListe);
            this.bListViewRights.TreeCheckStateChange += new BListView.TreeCheckStateChangeEventHandler(this.bListViewRights_CheckBoxChange);
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = Color.White;
            this.bStyle1.CadreColor = Color.Black;
            this.bStyle1.EcritureStyleDefaut = false;
            this.bStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = Color.Silver;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 16;
            this.bStyle1.SelectBackColor = SystemColors.Highlight;
            this.bStyle1.SelectFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = SystemColors.ControlText;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = Color.White;
            this.bStyle2.CadreColor = Color.Black;
            this.bStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = SystemColors.ControlDark;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 16;
            this.bStyle2.ImageIndex = 0;
            this.bStyle2.SelectBackColor = SystemColors.Highlight;
            this.bStyle2.SelectFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = SystemColors.ControlText;
            // 
            // vExplainations2
            // 
            this.vExplainations2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.vExplainations2.BackColor = SystemColors.Control;
            this.vExplainations2.ColorFix = true;
            this.vExplainations2.ForeColor = SystemColors.Highlight;
            this.vExplainations2.Image = null;
            this.vExplainations2.ImageAlign = ContentAlignment.TopLeft;
            this.vExplainations2.Location = new Point(3, 0);
            this.vExplainations2.Name = "vExplainations2";
            this.vExplainations2.Size = new Size(649, 33);
            this.vExplainations2.TabIndex = 1;
            this.vExplainations2.Text = resources.GetString("vExplainations2.Text");
            this.vExplainations2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // vLabel10
            // 
            this.vLabel10.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.vLabel10.AutoSize = true;
            this.vLabel10.ForeColor = SystemColors.WindowText;
            this.vLabel10.Location = new Point(21, 438);
            this.vLabel10.Name = "vLabel10";
            this.vLabel10.Size = new Size(280, 13);
            this.vLabel10.TabIndex = 5;
            this.vLabel10.Text = "= Droits hérités des groupes auxquels ce profil est membre";
            // 
            // vPictureBox1
            // 
            this.vPictureBox1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.vPictureBox1.ImageFromIconPack = "Coche16";
            this.vPictureBox1.Location = new Point(0, 435);
            this.vPictureBox1.Name = "vPictureBox1";
            this.vPictureBox1.Size = new Size(18, 16);
            this.vPictureBox1.TabIndex = 6;
            this.vPictureBox1.TabStop = false;
            // 
            // vButton1
            // 
            this.vButton1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.vButton1.IconSize = 32;
            this.vButton1.ImageFromIconPack = null;
            this.vButton1.Location = new Point(436, 431);
            this.vButton1.MultiLineLabel = true;
            this.vButton1.Name = "vButton1";
            this.vButton1.Size = new Size(219, 23);
            this.vButton1.TabIndex = 7;
            this.vButton1.Text = "Copier les droits depuis un autre profil";
            this.vButton1.UseVisualStyleBackColor = true;
            this.vButton1.Click += new EventHandler(this.vButton1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // UserRightsControl
            // 
            this.Controls.Add(this.vButton1);
            this.Controls.Add(this.vPictureBox1);
            this.Controls.Add(this.vLabel10);
            this.Controls.Add(this.bListViewRights);
            this.Controls.Add(this.vExplainations2);
            this.Name = "UserRightsControl";
            this.Size = new Size(655, 454);
            ((ISupportInitialize)(this.vPictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Reads the profile's token kind and rights, plus those of its groups, inside a Traitment.
        /// Results are applied only in TraitmentComplete, and only if no error occurred.
        /// </summary>
        public void LoadUserRights(string NoProfil, Form Form)
        {
            Rights userRights = null;
            TokenKind tokenKind = TokenKind.Standard;
            Dictionary<string, Rights> groups = new Dictionary<string, Rights>();
            // A null number becomes empty, and single quotes are doubled because the value is
            // spliced into SQL text.
            string safeNoProfil = (NoProfil ?? "").Replace("'", "''");
            Traitment traitment = new Traitment(LoadPack.Translate("Chargement des droits"));
            traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) {
                SQLDirectReader profileReader = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT type_prog, rights FROM profil WHERE no_profil = '" + safeNoProfil + "'");
                profileReader.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult) {
                    while (SqlDataResult.DataReader.Read())
                    {
                        Reader.CancelCheck();
                        tokenKind = (TokenKind) SqlDataResult.DataReader.GetInt32(0);
                        // If several rows match, the last one read wins.
                        userRights = Rights.FromString(SqlDataResult.DataReader.GetString(1), false);
                    }
                };
                profileReader.Execute(Source, new object[0]);
                if (userRights == null)
                {
                    // An unknown profile ends the Traitment with an error, so the completion
                    // handler leaves the control unchanged.
                    throw new Exception(LoadPack.StringFormat("Utilisateur «{0}» non trouvé", new object[] { NoProfil }));
                }
                // Groups in quarantine are excluded; the LEFT JOIN plus the WHERE on gp columns
                // also drops compositions without a matching group.
                SQLDirectReader reader = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT gp.no_groupe_profils, gp.rights FROM groupe_profils_composition gpc LEFT JOIN groupe_profils AS gp ON (gp.no_groupe_profils = gpc.no_groupe_profils) WHERE gp.quarantaine = 0 AND gpc.no_profil = '" + safeNoProfil + "'");
                reader.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult) {
                    while (SqlDataResult.DataReader.Read())
                    {
                        Reader.CancelCheck();
                        // Dictionary.Add throws if the same group number comes back twice.
                        groups.Add(SqlDataResult.DataReader.GetString(0), Rights.FromString(SqlDataResult.DataReader.GetString(1), false));
                    }
                };
                reader.Execute(Source, new object[0]);
            };
            traitment.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled) {
                if (Error == null)
                {
                    this.SetUserRightsDirectCpy(userRights, tokenKind, groups);
                    this.bListViewRights.GeneListeNonThread();
                }
            };
            traitment.BeginExecute(Form, new object[0]);
        }

        /// <summary>
        /// Builds the rights to report. A right without a description is true, a right outside the
        /// token is false, and any other right keeps its ticked state. E.g. a ticked right dropped
        /// from the token reports false.
        /// </summary>
        private Rights PrepareData()
        {
            Rights rights = new Rights(false);
            foreach (CSTRights rights2 in Enum.GetValues(typeof(CSTRights)))
            {
                if (EnumDescription.ReturnDescription(rights2) == "")
                {
                    rights[rights2] = true;
                }
                else if (!this._TokenRights.ContainsAll(new CSTRights[] { rights2 }))
                {
                    rights[rights2] = false;
                }
                else
                {
                    rights[rights2] = this._CurrentRights[rights2];
                }
            }
            return rights;
        }

        /// <summary>
        /// Checks the row only when the token allows its right and _CurrentRights holds it;
        /// otherwise it is unchecked.
        /// </summary>
        private void _RefreshCheckBox(BListViewItem Item)
        {
            if (!this._TokenRights.ContainsAll(new CSTRights[] { (CSTRights) Item.data[1].donnee }))
            {
                Item.data[0].Check = CheckState.Unchecked;
            }
            else if (this._CurrentRights[(CSTRights) Item.data[1].donnee])
            {
                Item.data[0].Check = CheckState.Checked;
            }
            else
            {
                Item.data[0].Check = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Copies the rights and each group's rights through a SaveToString/FromString round trip,
        /// so later edits by the caller do not reach the control. A null GroupRights gives an empty
        /// map.
        /// </summary>
        public void SetUserRights(Rights Rights, TokenKind TokenRestrict, Dictionary<string, Rights> GroupRights)
        {
            Dictionary<string, Rights> groupRights = new Dictionary<string, Rights>();
            if (GroupRights != null)
            {
                foreach (KeyValuePair<string, Rights> pair in GroupRights)
                {
                    groupRights.Add(pair.Key, Rights.FromString(pair.Value.SaveToString(), false));
                }
            }
            this.SetUserRightsDirectCpy(Rights.FromString(Rights.SaveToString(), false), TokenRestrict, groupRights);
        }

        /// <summary>
        /// Takes ownership of its arguments without copying, then reloads the token rights and
        /// rebuilds the list.
        /// </summary>
        private void SetUserRightsDirectCpy(Rights Rights, TokenKind TokenRestrict, Dictionary<string, Rights> GroupRights)
        {
            this._GroupsRights = GroupRights;
            this._RestrictToToken = TokenRestrict;
            this._TokenRights = OriginalToken.GetMasterRights(SGBDM.Replicateur.CurrentLicence, this._RestrictToToken);
            this._CurrentRights = Rights;
            if (this._GroupsRights.Count == 0)
            {
                this.vLabel10.Visible = false;
                this.vPictureBox1.Visible = false;
            }
            else
            {
                this.vLabel10.Visible = true;
                this.vPictureBox1.Visible = true;
            }
            this.bListViewRights.GeneListeNonThread();
        }

        /// <summary>
        /// Opens the copy window, and when its parent is reactivated, merges the loaded rights into
        /// _CurrentRights.
        /// </summary>
        private void vButton1_Click(object sender, EventArgs e)
        {
            CopyRights crWin = new CopyRights();
            crWin.ApresParentReactive += delegate (object sender2, EventArgs e2) {
                bool flag;
                // Empty LoadedRights leaves the rights unchanged; otherwise rights are only added,
                // never removed, and only those the after-build pass would leave editable.
                if (crWin.LoadedRights != "")
                {
                    flag = SGBDM.Replicateur.CurrentUser.No_Profil == "16384";
                    Rights rights = Rights.FromString(crWin.LoadedRights, false);
                    foreach (CSTRights rights2 in Enum.GetValues(typeof(CSTRights)))
                    {
                        if (rights[rights2] && this._TokenRights[rights2])
                        {
                            if (flag || (SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[] { CSTRights.GestionProfil }) && SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[] { rights2 })))
                            {
                                this._CurrentRights[rights2] = true;
                            }
                        }
                    }
                    this.bListViewRights.GeneListeNonThread();
                }
            };
            crWin.ShowOwned(this.FindForm());
        }

        /// <summary>
        /// Works through UserRightsString, so it returns a fresh object filtered by PrepareData.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rights UserRights
        {
            get
            {
                return Rights.FromString(this.UserRightsString, false);
            }
            set
            {
                this.UserRightsString = value.SaveToString();
            }
        }

        /// <summary>
        /// The getter reports PrepareData's filtered rights; the setter replaces the ticked rights
        /// and rebuilds the list.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UserRightsString
        {
            get
            {
                return this.PrepareData().SaveToString();
            }
            set
            {
                this._CurrentRights = Rights.FromString(value, false);
                this.bListViewRights.GeneListe();
            }
        }

        public TokenKind RestrictToToken
        {
            get
            {
                return this._RestrictToToken;
            }
            set
            {
                // In design mode the value is ignored and the getter keeps returning the previous
                // one.
                if (!Params.DesignMode)
                {
                    this._RestrictToToken = value;
                    if (!Params.DesignMode)
                    {
                        if (SGBDM.Replicateur != null)
                        {
                            this._TokenRights = OriginalToken.GetMasterRights(SGBDM.Replicateur.CurrentLicence, this._RestrictToToken);
                        }
                        else
                        {
                            // Without a replicator the token allows nothing, so every row is
                            // locked.
                            this._TokenRights = new Rights(false);
                        }
                        this.bListViewRights.GeneListeNonThread();
                    }
                }
            }
        }

        // Nested Types
        private class MiniTreeItem : IComparer<UserRightsControl.MiniTreeItem>
        {
            // Fields
            public string Category = "";
            /// <summary>
            /// Right is the value the leaf row stands for; Title and Category come from its enum
            /// description and category.
            /// </summary>
            public CSTRights Right;
            public string Title = "";

            // Methods
            public int Compare(UserRightsControl.MiniTreeItem x, UserRightsControl.MiniTreeItem y)
            {
                // Orders by category first, then by title, using culture-aware string comparison.
                int categoryOrder = x.Category.CompareTo(y.Category);
                if (categoryOrder == 0)
                {
                    return x.Title.CompareTo(y.Title);
                }
                return categoryOrder;
            }
        }
    }
}
