/*
 * Core of the BListView list control. It holds the rows (Items), the columns, the cell styles and
 * the rows actually on screen (_Visibles), and it handles sorting, type-ahead search, check boxes,
 * tree opening, multi-selection, cell editing, the total row and the saved column layout. Most
 * changes end in _Rafraichir, which rebuilds _Visibles from Items (leaving out rows inside closed
 * nodes), recomputes the scroll bars and invalidates the panels; BeginUpdate and EndUpdate hold it
 * back. Column changes go through UpdateColumns, which sorts again when the sort keys changed.
 * User layout changes go through _ChangementMiseEnPage, which also saves the layout unless
 * compmoSauv marks the change as coming from code. Painting and mouse work belong to bPanel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using RepCommon;
using TemplateObjet;
using VegaControl;

namespace Listes
{
    /// <summary>Where the total row stands.</summary>
    public enum PosTaille
    {
        Haut = 0,
        Bas = 1
    }

    /// <summary>A search/sort key: the column and its direction.</summary>
    public partial class ORecherche
    {
        /// <summary>
        /// While Recherche runs on a list with no sort, it adds a key whose column is null, and the
        /// search format then comes from the first column in display order.
        /// </summary>
        public BListView.myReverserClass.ColonneTri ColonneRecherche;
        public bool OrdreCroissant;

        public ORecherche(BListView.myReverserClass.ColonneTri ColonneRecherche, bool OrdreCroissant)
        {
            this.ColonneRecherche = ColonneRecherche;
            this.OrdreCroissant = OrdreCroissant;
        }
    }

    /// <summary>One key of a row while searching: its value, format and direction.</summary>
    public partial class OInfoRecherche
    {
        public object Donnee;
        public ColumnCasing ColumnCasing;
        public bool OrdreCroissant;

        /// <summary>
        /// With a tree column, Recherche adds one entry with null data, and the format of that
        /// entry drives how the typed text is parsed.
        /// </summary>
        public OInfoRecherche(object Donnee, ColumnCasing ColumnCasing, bool OrdreCroissant)
        {
            this.Donnee = Donnee;
            this.ColumnCasing = ColumnCasing;
            this.OrdreCroissant = OrdreCroissant;
        }
    }

    /// <summary>The search strip under the list: a text box (typing selects the first matching row) and the menu button.</summary>
    public partial class VPanelRecherche : Panel, IUpdateIU
    {
        public readonly TextBox vTextBoxRecherche = new TextBox();
        public readonly Button bMenu = new Button();

        public VPanelRecherche()
        {
            vTextBoxRecherche.Location = new Point(2, 3);
            bMenu.Text = "...";
            bMenu.Size = new Size(30, 22);
            // The strip is the height of the text box plus 3 pixels above and 3 below, matching
            // the box's top offset.
            Height = vTextBoxRecherche.Height + 6;
            Controls.Add(vTextBoxRecherche);
            Controls.Add(bMenu);
        }

        public void UpdateIU(UserConfort UserConfort)
        {
            // The search box takes the row font of the current user's theme, so typed text looks
            // like the rows.
            vTextBoxRecherche.Font = Parametre.CurrentUser.Params.Theme.ParamsFontLigne;
        }
    }

    public partial class BListView
    {
        private Form _Form;
        /// <summary>
        /// Counter raised around changes made by code (loading, default layout, sort changes);
        /// while it is above zero, _ChangementMiseEnPage does not save the layout.
        /// </summary>
        private int compmoSauv;
        private int _TagSortie;
        private bool _First;
        private bool unefois = true;
        private bool _ImediateModification;
        private UserConfort _UserConfort;
        /// <summary>
        /// Lock for _ListeMultiSelect and for the lookups in _ListCheck; GetMultiSelect hands out a
        /// copy taken under it.
        /// </summary>
        private readonly object _MutexMulti = new object();
        /// <summary>
        /// Checked rows, keyed by their reference object (see GetChampDeReference), as read by
        /// EstCoche.
        /// </summary>
        private readonly Dictionary<object, bool> _ListCheck = new Dictionary<object, bool>();
        private readonly List<BListViewItem> _ListeMultiSelect = new List<BListViewItem>();
        private BListViewItemCollection _Items = new BListViewItemCollection();
        private readonly ListColumnHeader _Columns;
        private BColumnHeader _TreeColumn;
        private readonly BStyleCollection _StyleCase = new BStyleCollection();
        /// <summary>
        /// Current sort keys. When this list is empty, _Trie leaves the order alone, and Recherche
        /// scans the rows instead of running a binary search.
        /// </summary>
        internal readonly List<ORecherche> _ColonnesRecherche = new List<ORecherche>();
        internal readonly List<OInfoRecherche> _OInfoRecherches = new List<OInfoRecherche>();
        /// <summary>
        /// Items without the rows hidden in closed nodes, in Items order. Scroll values,
        /// PremierVisible, DernierVisible and search positions count rows in this list.
        /// </summary>
        internal readonly List<BListViewItem> _Visibles = new List<BListViewItem>();
        /// <summary>
        /// Designer layout kept by SauvOriginalPosCol, one entry per column position, which
        /// MiseEnPageParDefaut restores.
        /// </summary>
        private PosCol[] _SauvPosColT = new PosCol[0];
        /// <summary>
        /// _Selected is the committed selection. _TSelected is the row shown as selected, which
        /// runs ahead of it while a search hit waits for timer2.
        /// </summary>
        private int _Selected = -1;
        private int _TSelected = -1;
        /// <summary>
        /// Nesting depth of BeginUpdate; while it is above zero, _Rafraichir returns at once.
        /// </summary>
        private int _UpdateCount;
        private bool _Metro = true;
        private bool _LigneColorFix;
        private bool _MenuSauve = true;
        private bool _TriePossible = true;
        private bool _MultiSelect;
        private bool _SauveBrowseList = true;
        private bool _SauveColList = true;
        private bool _TailleHeaderAuto;
        private bool _TailleLigneAuto;
        /// <summary>
        /// With _TimeOutRecherche set, keys typed within _LimiteTimeOutRecherche milliseconds
        /// extend the search text (see Frappe).
        /// </summary>
        private bool _TimeOutRecherche;
        private int _LimiteTimeOutRecherche;
        private int _TailleHeader = 20;
        private int _TailleSupHeader = 20;
        private int _Tailleligne = 18;
        private int bhScrollBarOldValue;
        private Pen _PenContour = new Pen(Color.LightGray);
        private BColumnHeader _ActiveColumn;

        internal readonly BListViewPanel bPanel;
        internal readonly Panel tPanel = new Panel();
        public readonly VPanelRecherche vPanelRecherche = new VPanelRecherche();
        internal readonly VScrollBar bvScrollBar = new VScrollBar();
        internal readonly HScrollBar bhScrollBar = new HScrollBar();
        /// <summary>
        /// timer1 (100 ms) restarts on each selection change, and timer2 (500 ms) restarts on each
        /// search hit.
        /// </summary>
        private readonly Timer timer1 = new Timer();
        private readonly Timer timer2 = new Timer();
        private readonly Control benColumnHeader0 = new Control();
        private readonly Control benColumnCheck0 = new Control();
        private readonly List<Control> _SupColumns = new List<Control>();
        private readonly ToolTip _BToolTip = new ToolTip();

        public readonly VContextMenu MBrowse = new VContextMenu();
        private readonly VMenuItem vOpen = new VMenuItem(LoadPack.Translate("Tout ouvrir"));
        private readonly VMenuItem vClose = new VMenuItem(LoadPack.Translate("Tout fermer"));
        private readonly VMenuItem vSeparateur1 = new VMenuItem("-");
        private readonly VMenuItem vAllCheck = new VMenuItem(LoadPack.Translate("Tout cocher"));
        private readonly VMenuItem vAllUncheck = new VMenuItem(LoadPack.Translate("Tout décocher"));
        private readonly VMenuItem vInverse = new VMenuItem(LoadPack.Translate("Inverser les coches"));
        private readonly VMenuItem vSeparateur2 = new VMenuItem("-");
        private readonly VMenuItem vSelectAll = new VMenuItem(LoadPack.Translate("Tout sélectionner"));
        private readonly VMenuItem vInverseSelect = new VMenuItem(LoadPack.Translate("Inverser la sélection"));
        private readonly VMenuItem vSeparateur3 = new VMenuItem("-");
        private readonly VMenuItem menuItemHideCurColumn = new VMenuItem();
        private readonly VMenuItem menuItemCopyCurColumn = new VMenuItem(LoadPack.Translate("Copier la colonne"));
        private readonly VMenuItem menuItemShowColumns = new VMenuItem(LoadPack.Translate("Colonnes"));
        private readonly VMenuItem menuItemSeparateur1 = new VMenuItem("-");
        private readonly VMenuItem menuItemActiveSauv = new VMenuItem(LoadPack.Translate("Sauvegarder la mise en page"));
        private readonly VMenuItem menuItemActiveSauvTrie = new VMenuItem(LoadPack.Translate("Sauvegarder le tri"));
        private readonly VMenuItem menuItemAnnulTrie = new VMenuItem(LoadPack.Translate("Annuler le tri"));
        private readonly VMenuItem menuItemDefault = new VMenuItem(LoadPack.Translate("Mise en page par défaut"));
        private readonly VMenuItem menuItemSeparateur4 = new VMenuItem("-");

        public event PSelectedIndexChanged SelectedIndexChanged;
        public event EventHandler<CancelEventArgs> EvAvantSelectedIndexChanged;
        public event EventHandler EvMultiSelectCheckChange;
        public event EventHandler EvMultiSelectChange;
        public event EventHandler<EventArgsCheckBox> EvCheckBoxChange;
        public event EventHandler<EventArgsCheckBox> EvTreeCheckBoxChange;
        public event TreeCheckStateChangeEventHandler TreeCheckStateChange;
        public event EventHandler FormTrouver;
        public event EventHandler EventApresLectureXml;
        public event EventHandler ChangeVisibleVScrollbar;
        public event EventHandler EventResizeColonne;
        public event PChangeColonneDePlace ChangeColonneDePlace;
        public event PHeaderClickColumn HeaderClickColumn;
        public event ContextMenuShowedEventHandler ContextMenuShowed;
        public event RightClickEventHandler RightClick;
        public event PEdit EvColonneEdit;
        public event PEdit CanEditLine;
        public event PEdit SelectEdit;
        public event PEdit ValideChampSaisie;
        public event PEdit ValideEdit;
        public event PRechercheChanged RechercheChanged;
        internal event EventHandler EvLigneGlissee;
        internal event DragEventHandler EvLigneDeposee;

        public Color BackColor_ligne1 = Color.FromArgb(220, 232, 255);
        public Color BackColor_ligne2 = SystemColors.Window;
        public Color ForeColor_ligne1 = SystemColors.WindowText;
        public Color ForeColor_ligne2 = SystemColors.WindowText;
        public Color ColorTotal = SystemColors.WindowText;
        public Color ColorFondTotal = SystemColors.Window;
        public Color ColorGrille = Color.LightGray;
        public Color ColorSelectContour = SystemColors.Highlight;
        public Color ColorSelectFond = Color.FromArgb(189, 219, 248);
        public Color ColorPreSelectFond = Color.FromArgb(233, 242, 250);
        public Color ColorDisable = SystemColors.GrayText;
        /// <summary>Rows alternate BackColor_ligne1 and BackColor_ligne2.</summary>
        public bool UneLigneSur_2 = true;
        public bool GrillHorizontal = true;
        public bool HeaderCliquable = true;
        public bool ColumnMove = true;
        public bool FenetrePop = true;
        public bool ActiveBoldRecherche = true;
        public bool SelectParClickDroit;
        /// <summary>Cells are edited in their column's editor (ControlSaisies).</summary>
        public bool SaisieBox;
        public bool LigneTotal;
        public PosTaille PosLigneTotal = PosTaille.Haut;
        /// <summary>Sort icons are saved with the layout.</summary>
        public bool SauveIcone = true;
        public string NomDeSauveGarde = "";
        public ImageList SmallImageList;
        public int SelectNiveauTree = -1;
        /// <summary>While set, sorting leaves the rows where they are.</summary>
        public bool Sortie;
        /// <summary>The controls that edit cells, picked by each column's TypeSaisie.</summary>
        public readonly List<ControlSaisie> ControlSaisies = new List<ControlSaisie>();
        internal bool CaseEditActivate;
        private ControlSaisie _SaisieEnCours;
        private int _SaisieLigne, _SaisieColonne;

        public BListView()
        {
            // UpdateColumns returns at once until this assignment, so column changes made before
            // it cannot reach a half-built list.
            _Columns = new ListColumnHeader(this);
            bPanel = new BListViewPanel(this);
            // Layout is suspended while the docked children are set up and added, and is resumed
            // once at the end.
            SuspendLayout();
            bPanel.Dock = DockStyle.Fill;
            bvScrollBar.Dock = DockStyle.Right;
            bhScrollBar.Dock = DockStyle.Bottom;
            tPanel.Dock = DockStyle.Bottom;
            tPanel.Height = _Tailleligne;
            tPanel.Visible = false;
            // bPanel draws the total row inside tPanel, which stays hidden until _Rafraichir finds
            // LigneTotal set.
            tPanel.Paint += delegate(object s, PaintEventArgs e) { bPanel.DessineTotal(e.Graphics, tPanel.ClientRectangle); };
            vPanelRecherche.Dock = DockStyle.Bottom;
            Controls.Add(bPanel);
            Controls.Add(bvScrollBar);
            Controls.Add(bhScrollBar);
            Controls.Add(tPanel);
            Controls.Add(vPanelRecherche);
            // Editor 0, which every column picks by default (TypeSaisie starts at 0), is an edit
            // box.
            ControlSaisies.Add(new EditBoxSaisie());
            MBrowse.MenuItems.AddRange(new VMenuItem[] { vOpen, vClose, vSeparateur1, vAllCheck, vAllUncheck, vInverse, vSeparateur2,
                vSelectAll, vInverseSelect, vSeparateur3, menuItemHideCurColumn, menuItemShowColumns, menuItemCopyCurColumn, menuItemSeparateur1,
                menuItemActiveSauv, menuItemActiveSauvTrie, menuItemAnnulTrie, menuItemDefault, menuItemSeparateur4 });
            MBrowse.Popup += delegate { MBrowse_Popup(); };
            ContextMenu = MBrowse;
            bPanel.ContextMenu = MBrowse;
            vOpen.Click += delegate { OuvreTout(true); };
            vClose.Click += delegate { OuvreTout(false); };
            // These three entries read their column from their own Tag; 1 checks, 0 unchecks and
            // -1 inverts each row's box.
            vAllCheck.Click += delegate { CocheTout((BColumnHeader)vAllCheck.Tag, 1); };
            vAllUncheck.Click += delegate { CocheTout((BColumnHeader)vAllUncheck.Tag, 0); };
            vInverse.Click += delegate { CocheTout((BColumnHeader)vInverse.Tag, -1); };
            vSelectAll.Click += delegate { SelectionneTout(false); };
            vInverseSelect.Click += delegate { SelectionneTout(true); };
            menuItemHideCurColumn.Click += delegate
            {
                BColumnHeader c = menuItemHideCurColumn.Tag as BColumnHeader;
                if (c != null)
                    c.Cacher();
                // _ChangementMiseEnPage runs even when the Tag holds no column, so the layout is
                // still refreshed.
                _ChangementMiseEnPage();
            };
            menuItemCopyCurColumn.Click += delegate { CopieColonne(menuItemCopyCurColumn.Tag as BColumnHeader); };
            menuItemActiveSauv.Click += delegate
            {
                // Turning layout saving off also disables the entry for saving the sort, which
                // depends on it.
                _SauveColList = !_SauveColList;
                menuItemActiveSauv.Checked = _SauveColList;
                menuItemActiveSauvTrie.Enabled = _SauveColList;
                _ChangementMiseEnPage();
            };
            menuItemActiveSauvTrie.Click += delegate
            {
                SauveIcone = !SauveIcone;
                menuItemActiveSauvTrie.Checked = SauveIcone;
                _ChangementMiseEnPage();
            };
            menuItemAnnulTrie.Click += delegate { AnnuleTri(); };
            menuItemDefault.Click += delegate { MiseEnPageParDefaut(); };
            vPanelRecherche.bMenu.Click += delegate { MBrowse.Show(vPanelRecherche.bMenu, new Point(0, vPanelRecherche.bMenu.Height)); };
            // Each change of the text runs the search again, then raises RechercheChanged.
            vPanelRecherche.vTextBoxRecherche.TextChanged += delegate
            {
                Recherche(vPanelRecherche.vTextBoxRecherche.Text);
                if (RechercheChanged != null)
                    RechercheChanged(this, EventArgs.Empty);
            };
            vPanelRecherche.vTextBoxRecherche.KeyDown += delegate(object s, KeyEventArgs e)
            {
                // Navigation keys move focus to the rows and are passed on, so the user can type a
                // prefix and then step through the rows with the arrows.
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
                {
                    bPanel.Focus();
                    bPanel.Touche(e.KeyCode);
                    e.Handled = true;
                }
            };
            bvScrollBar.ValueChanged += delegate { bPanel.Invalidate(); };
            bhScrollBar.ValueChanged += bhScrollBar_ValueChanged;
            bPanel.EvCheckBoxChange += bPanel_EvCheckBoxChange;
            bPanel.EvTreeCheckBoxChange += bPanel_EvTreeCheckBoxChange;
            timer1.Interval = 100;
            timer2.Interval = 500;
            timer1.Tick += timer1_Tick;
            timer2.Tick += timer2_Tick;
            ParentChanged += BListView_ParentChanged;
            VisibleChanged += BListView_VisibleChanged;
            Size = new Size(200, 150);
            ResumeLayout();
        }

        #region Propriétés

        public ListColumnHeader Columns
        {
            get { return _Columns; }
        }

        /// <summary>The rows. Setting the collection (even the same one) redraws the list.</summary>
        public BListViewItemCollection Items
        {
            get { return _Items; }
            set
            {
                // A null value becomes an empty collection, and each row is tied to this list. A
                // selection past the new end moves to the last row: 7 with 3 rows becomes 2, and
                // an empty list gives -1.
                _Items = value ?? new BListViewItemCollection();
                foreach (BListViewItem i in _Items)
                    i._Liste = this;
                if (_Selected >= _Items.Count)
                    _Selected = _Items.Count - 1;
                _Rafraichir();
            }
        }

        public BStyleCollection StyleCase
        {
            get { return _StyleCase; }
        }

        /// <summary>The panel that draws the rows and gets the mouse.</summary>
        public Panel PanelPrincipal
        {
            get { return bPanel; }
        }

        /// <summary>The columns in display order.</summary>
        public List<BColumnHeader> ColumnsIndex
        {
            get { return _Columns.OriginalOrder; }
        }

        /// <summary>Position in ColumnsIndex of the column under the mouse; -1 outside the columns.</summary>
        public int PreColSelect
        {
            get { return bPanel.SurvolColonne == null ? -1 : ColumnsIndex.IndexOf(bPanel.SurvolColonne); }
        }

        internal void Clic(EventArgs e)
        {
            OnClick(e);
        }

        public List<ORecherche> ColonnesRecherche
        {
            get { return _ColonnesRecherche; }
        }

        public BColumnHeader TreeColumn
        {
            get { return _TreeColumn; }
            set
            {
                _TreeColumn = value;
                _Rafraichir();
            }
        }

        /// <summary>The column last clicked, in the header or in a row.</summary>
        public BColumnHeader ActiveColumn
        {
            get { return _ActiveColumn; }
            set { _ActiveColumn = value; }
        }

        public VPanelRecherche PanelRecherche
        {
            get { return vPanelRecherche; }
        }

        public VScrollBar BVScrollBar
        {
            get { return bvScrollBar; }
        }

        public bool HeaderVisible
        {
            get { return bPanel.HeaderVisible; }
            set
            {
                bPanel.HeaderVisible = value;
                _Rafraichir();
            }
        }

        public bool MultiSelect
        {
            get { return _MultiSelect; }
            set { _MultiSelect = value; }
        }

        public bool MenuSauve
        {
            get { return _MenuSauve; }
            set { _MenuSauve = value; }
        }

        public bool TriePossible
        {
            get { return _TriePossible; }
            set { _TriePossible = value; }
        }

        public bool SauveBrowseList
        {
            get { return _SauveBrowseList; }
            set { _SauveBrowseList = value; }
        }

        public bool SauveColList
        {
            get { return _SauveColList; }
            set { _SauveColList = value; }
        }

        public bool LigneColorFix
        {
            get { return _LigneColorFix; }
            set { _LigneColorFix = value; }
        }

        public int TailleHeader
        {
            get { return _TailleHeader; }
            set
            {
                _TailleHeader = value;
                _Rafraichir();
            }
        }

        public int TailleSupHeader
        {
            get { return _TailleSupHeader; }
            set
            {
                _TailleSupHeader = value;
                _Rafraichir();
            }
        }

        public int Tailleligne
        {
            get { return _Tailleligne; }
            set
            {
                _Tailleligne = Math.Max(1, value);
                tPanel.Height = _Tailleligne;
                _Rafraichir();
            }
        }

        /// <summary>The header height follows its font.</summary>
        public bool TailleHeaderAuto
        {
            get { return _TailleHeaderAuto; }
            set
            {
                _TailleHeaderAuto = value;
                if (value)
                    _SizeHeader(0);
            }
        }

        /// <summary>The row height follows the row font.</summary>
        public bool TailleLigneAuto
        {
            get { return _TailleLigneAuto; }
            set
            {
                _TailleLigneAuto = value;
                if (value)
                    Tailleligne = Parametre.CurrentUser.Params.Theme.ParamsFontLigne.Height + 4;
            }
        }

        public int HauteurScrollBarV
        {
            get { return bvScrollBar.Width; }
        }

        private bool _VScrollVisible = true;
        private bool _HScrollVisible = true;

        public bool IsVScrollVisible()
        {
            return _VScrollVisible;
        }

        /// <summary>Index (in Items) of the selected row, -1 when none. Setting it scrolls the row into view.</summary>
        public int Selected
        {
            get { return _Selected; }
            set
            {
                // Out-of-range values become -1; e.g. 10 with 5 rows clears the selection.
                int v = value < -1 || value >= _Items.Count ? -1 : value;
                // Setting the current value raises no event and leaves the timers alone.
                if (v == _Selected)
                    return;
                // A handler can cancel the change; the selection and any open editor then stay as
                // they are.
                if (EvAvantSelectedIndexChanged != null)
                {
                    CancelEventArgs c = new CancelEventArgs();
                    EvAvantSelectedIndexChanged(this, c);
                    if (c.Cancel)
                        return;
                }
                // An open cell editor closes without storing its value before the row changes.
                AnnuleSaisie();
                _Selected = v;
                _TSelected = v;
                if (v >= 0)
                    EnsureVisible(v);
                bPanel.Invalidate();
                // Turning the timer off and then on restarts its interval from now, so only a
                // pause in the changes lets it fire.
                timer1.Enabled = false;
                timer1.Enabled = true;
            }
        }

        public BListViewItem SelectedItem
        {
            get { return SelectValide() ? _Items[_Selected] : null; }
        }

        /// <summary>The row under the mouse.</summary>
        public BListViewItem PreSelectedItem
        {
            get { return bPanel.Survol; }
        }

        public bool SelectValide()
        {
            return _Selected >= 0 && _Selected < _Items.Count;
        }

        /// <summary>The object kept by the selected row (its cell just after the last column).</summary>
        public object ChampDeReference
        {
            get { return SelectValide() ? GetChampDeReference(_Items[_Selected]) : null; }
        }

        public object GetChampDeReference(BListViewItem Item)
        {
            // The reference sits in the extra cell at index Columns.Count (data[4] with 4
            // columns); a row with no such cell gives null.
            if (Item == null || Item.data == null || Item.data.Length <= _Columns.Count)
                return null;
            return Item.data[_Columns.Count].donnee;
        }

        public object GetChampDeReference(int Index)
        {
            return Index >= 0 && Index < _Items.Count ? GetChampDeReference(_Items[Index]) : null;
        }

        /// <summary>The row found by the search, not yet selected (typing latency).</summary>
        internal int RechercheEnAttente
        {
            get { return timer2.Enabled ? _TSelected : -1; }
        }

        /// <summary>Text typed on the rows: with the advanced search on, keys typed within the
        /// latency add to the search; otherwise each key starts a new one.</summary>
        internal void Frappe(char Caractere)
        {
            TextBox t = vPanelRecherche.vTextBoxRecherche;
            // suite is true when advanced search is on and the last key came within the limit.
            // E.g. with a limit of 800 ms, keys 300 ms apart turn "AB" into "ABC", while a key 1 s
            // later restarts the text at "C".
            bool suite = _TimeOutRecherche && (DateTime.Now - _DerniereFrappe).TotalMilliseconds < _LimiteTimeOutRecherche;
            // The time is taken on every key, so each key is compared with the one just before it.
            _DerniereFrappe = DateTime.Now;
            t.Focus();
            // Setting Text raises the box's TextChanged, which runs Recherche; the caret then goes
            // to the end so further typing appends.
            t.Text = suite ? t.Text + Caractere : Caractere.ToString();
            t.SelectionStart = t.Text.Length;
        }

        private DateTime _DerniereFrappe = DateTime.MinValue;

        /// <summary>The selected rows: the multi-selection, else the selected row.</summary>
        public List<BListViewItem> GetMultiSelect()
        {
            lock (_MutexMulti)
            {
                // A copy is returned under the lock, so callers can loop over it while the
                // selection changes.
                if (_ListeMultiSelect.Count > 0)
                    return new List<BListViewItem>(_ListeMultiSelect);
            }
            // With no multi-selection, the result is the single selected row, or an empty list.
            List<BListViewItem> l = new List<BListViewItem>();
            if (SelectValide())
                l.Add(SelectedItem);
            return l;
        }

        public bool IsMultiSelected(BListViewItem Item)
        {
            lock (_MutexMulti)
                return _ListeMultiSelect.Contains(Item);
        }

        /// <summary>Index in Items of the first row on screen.</summary>
        public int PremierVisible
        {
            get
            {
                // The scroll value counts rows of _Visibles; a value past its end gives 0.
                int r = bvScrollBar.Value;
                return r < _Visibles.Count ? _Items.IndexOf(_Visibles[r]) : 0;
            }
        }

        /// <summary>Index in Items of the last row on screen.</summary>
        public int DernierVisible
        {
            get
            {
                // Last row on screen is the first plus the displayable lines minus one, bounded by
                // _Visibles. E.g. value 10, 15 lines, 20 shown rows gives min(19, 24) = 19; an
                // empty list gives 0.
                int r = Math.Min(_Visibles.Count - 1, bvScrollBar.Value + bPanel.LignesAffichables - 1);
                return r >= 0 ? _Items.IndexOf(_Visibles[r]) : 0;
            }
        }

        #endregion

        #region Mise à jour et défilement

        public static Int64 ConvertEntier(object Valeur)
        {
            // Null and DBNull both count as 0; other values go through Convert.ToInt64 and can
            // throw.
            if (Valeur == null || Valeur == DBNull.Value)
                return 0;
            return Convert.ToInt64(Valeur);
        }

        public void BeginUpdate()
        {
            _UpdateCount++;
        }

        public void EndUpdate()
        {
            // Extra EndUpdate calls never push the count below zero; every call that leaves it at
            // zero refreshes.
            if (_UpdateCount > 0)
                _UpdateCount--;
            if (_UpdateCount == 0)
                _Rafraichir();
        }

        /// <summary>Recomputes the rows on screen (closed sub-rows are left out), the scroll bars and redraws.</summary>
        internal void _Rafraichir()
        {
            if (_UpdateCount > 0)
                return;
            _Visibles.Clear();
            foreach (BListViewItem i in _Items)
            {
                // Rows are tied to the list again on each pass, so rows added straight to Items
                // also get _Liste.
                i._Liste = this;
                // Without a tree column every row is shown; with one, EstVisible decides, which
                // leaves out rows inside closed nodes.
                if (_TreeColumn == null || i.EstVisible())
                    _Visibles.Add(i);
            }
            tPanel.Visible = LigneTotal;
            _CalculScroll();
            bPanel.Invalidate();
            tPanel.Invalidate();
        }

        private void _CalculScroll()
        {
            int lignes = bPanel.LignesAffichables;
            // The vertical bar appears only when the rows exceed the lines that fit, and never
            // while no line fits.
            bool v = _Visibles.Count > lignes && lignes > 0;
            bvScrollBar.Minimum = 0;
            bvScrollBar.LargeChange = Math.Max(1, lignes);
            // Maximum is the last row index and LargeChange is one page, so the highest value the
            // user can reach is Count - lines; e.g. 50 rows and 20 lines give Maximum 49, page 20
            // and a top value of 30.
            bvScrollBar.Maximum = Math.Max(0, _Visibles.Count - 1);
            // The value is pulled back when rows were removed, so no empty screen is left below
            // the last row.
            if (bvScrollBar.Value > Math.Max(0, _Visibles.Count - lignes))
                bvScrollBar.Value = Math.Max(0, _Visibles.Count - lignes);
            bvScrollBar.Visible = v;
            // The layout pass and ChangeVisibleVScrollbar happen only when the bar's visibility
            // actually flips.
            if (_VScrollVisible != v)
            {
                _VScrollVisible = v;
                PerformLayout();
                if (ChangeVisibleVScrollbar != null)
                    ChangeVisibleVScrollbar(this, EventArgs.Empty);
            }
            // The summed width of the shown columns decides whether the horizontal bar is needed.
            int largeur = 0;
            foreach (BColumnHeader c in _Columns)
            {
                if (c.Affichee)
                    largeur += c.Width;
            }
            bool h = largeur > bPanel.Width;
            bhScrollBar.Maximum = Math.Max(0, largeur);
            bhScrollBar.LargeChange = Math.Max(1, bPanel.Width);
            // Without a horizontal bar, the view goes back to the left edge.
            if (!h)
                bhScrollBar.Value = 0;
            if (_HScrollVisible != h)
            {
                _HScrollVisible = h;
                bhScrollBar.Visible = h;
                PerformLayout();
            }
        }

        private void _CalculPosHeader(int Decalage)
        {
            bPanel.DecalageX = Decalage;
            bPanel.Invalidate();
        }

        /// <summary>Header height from its font, when TailleHeaderAuto.</summary>
        private void _SizeHeader(int Marge)
        {
            if (!_TailleHeaderAuto)
                return;
            int h = 0;
            foreach (BColumnHeader c in _Columns)
                h = Math.Max(h, c.Font.Height);
            // Height is the tallest header font plus 6, at least 16, plus Marge; e.g. fonts 13 and
            // 15 high give 21.
            _TailleHeader = Math.Max(h + 6, 16) + Marge;
            _Rafraichir();
        }

        /// <summary>Scrolls so the row at Index (in Items) is on screen.</summary>
        public void EnsureVisible(int Index)
        {
            if (Index < 0 || Index >= _Items.Count)
                return;
            // A row inside a closed node is not in _Visibles, so nothing scrolls;
            // EnsureVisibleForce opens its parents first.
            int r = _Visibles.IndexOf(_Items[Index]);
            if (r < 0)
                return;
            int lignes = Math.Max(1, bPanel.LignesAffichables);
            // A row above the screen becomes the first line, and a row below becomes the last
            // line; e.g. 20 lines, value 0 and row 25 give value 6.
            if (r < bvScrollBar.Value)
                bvScrollBar.Value = r;
            else if (r >= bvScrollBar.Value + lignes)
                bvScrollBar.Value = Math.Min(bvScrollBar.Maximum, r - lignes + 1);
        }

        /// <summary>Like EnsureVisible, opening the parent rows first.</summary>
        public void EnsureVisibleForce(int Index)
        {
            if (Index < 0 || Index >= _Items.Count)
                return;
            // Every ancestor up the _Node chain is opened, then _Visibles is rebuilt before the
            // scroll.
            for (BListViewItem p = _Items[Index]._Node; p != null; p = p._Node)
                p._Ouvert = true;
            _Rafraichir();
            EnsureVisible(Index);
        }

        /// <summary>Index in Items of the row at height Y of the rows' panel, -1 when none.</summary>
        public int IndexAt(int Y)
        {
            BListViewItem i = bPanel.LigneA(Y);
            return i == null ? -1 : _Items.IndexOf(i);
        }

        /// <summary>Called when columns change: redraws, and sorts again when the sort keys changed.</summary>
        public void UpdateColumns()
        {
            if (_Columns == null)
                return;
            // r is built from the current columns; the rows are sorted again only when r.Diff is
            // set and no BeginUpdate is pending.
            myReverserClass r = new myReverserClass(this);
            if (r.Diff && _UpdateCount == 0)
                _Trie(r);
            _Rafraichir();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            PerformLayout();
            _Rafraichir();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // bPanel is null until the constructor assigns it, so an earlier resize runs only the
            // base handler.
            if (bPanel != null)
            {
                _Rafraichir();
                OnRezisePanlRecherche();
            }
        }

        #endregion

        #region Tri et recherche

        /// <summary>Sorts the rows on the columns marked ascending or descending.</summary>
        public void OrderList()
        {
            _Trie(new myReverserClass(this));
            _Rafraichir();
        }

        private void _Trie(System.Collections.IComparer Comparateur)
        {
            // With no sort keys, the order is left as it is.
            if (_ColonnesRecherche.Count == 0)
                return;
            // Sorting starts from the root rows, and each row then pulls its own sorted children
            // behind it.
            List<BListViewItem> racines = new List<BListViewItem>();
            foreach (BListViewItem i in _Items)
            {
                if (i._Node == null)
                    racines.Add(i);
            }
            List<BListViewItem> trie = new List<BListViewItem>();
            _TrieNiveau(racines, Comparateur, trie);
            // Items is replaced only when the walk placed as many rows as Items holds; otherwise
            // the old order stays.
            if (trie.Count == _Items.Count)
            {
                _Items.Clear();
                _Items.AddRange(trie);
            }
        }

        /// <summary>Stable sort of one level, each row followed by its sorted sub-rows.</summary>
        private void _TrieNiveau(List<BListViewItem> Niveau, System.Collections.IComparer Comparateur, List<BListViewItem> Resultat)
        {
            List<KeyValuePair<int, BListViewItem>> l = new List<KeyValuePair<int, BListViewItem>>();
            for (int i = 0; i < Niveau.Count; i++)
                l.Add(new KeyValuePair<int, BListViewItem>(i, Niveau[i]));
            // Ties fall back to the original position, which makes the unstable List.Sort stable;
            // e.g. two equal rows at positions 3 and 5 keep that order.
            l.Sort((a, b) =>
            {
                int c = Comparateur.Compare(a.Value, b.Value);
                return c != 0 ? c : a.Key.CompareTo(b.Key);
            });
            foreach (KeyValuePair<int, BListViewItem> p in l)
            {
                Resultat.Add(p.Value);
                _TrieNiveau(p.Value._Childs, Comparateur, Resultat);
            }
        }

        /// <summary>
        /// A click on a header: sorts on this column (ascending, then descending); with Control the
        /// column is added to the current sort keys.
        /// </summary>
        public void TrieColonne(BColumnHeader Colonne, bool Ajoute)
        {
            if (!_TriePossible || !Colonne.AutoTrie)
                return;
            // An ascending column turns descending, and any other state turns ascending: -1 gives
            // 0, 0 gives 1, 1 gives 0.
            int suivant = Colonne.ImageIndex == 0 ? 1 : 0;
            compmoSauv++;
            try
            {
                // Without Ajoute, every column's sort is cleared first, so this column becomes the
                // only key.
                if (!Ajoute)
                {
                    foreach (BColumnHeader c in _Columns)
                        c.ImageIndex = -1;
                }
                Colonne.ImageIndex = suivant;
            }
            finally
            {
                compmoSauv--;
            }
            // The rows are sorted once, the click is reported with the column's position in
            // Columns, then the layout is saved.
            OrderList();
            if (HeaderClickColumn != null)
                HeaderClickColumn(this, Colonne.Index);
            _ChangementMiseEnPage();
        }

        public void AnnuleTri()
        {
            compmoSauv++;
            try
            {
                // Every column loses its sort state; the layout is then refreshed and saved.
                foreach (BColumnHeader c in _Columns)
                    c.ImageIndex = -1;
            }
            finally
            {
                compmoSauv--;
            }
            _ChangementMiseEnPage();
        }

        /// <summary>
        /// Selects the first row (in display order) whose sort key starts with the typed text;
        /// with no sort, the first column is searched.
        /// </summary>
        public void Recherche(string Texte)
        {
            // Empty text, no shown rows or no columns: nothing happens.
            if (Texte == null || Texte.Length == 0 || _Visibles.Count == 0 || _Columns.Count == 0)
                return;
            // With no sort key, a temporary key with a null column is added so the comparer has
            // one; finally removes it.
            bool sansTri = _ColonnesRecherche.Count == 0;
            if (sansTri)
                _ColonnesRecherche.Add(new ORecherche(null, true));
            try
            {
                // With a tree column, an entry using its format is added once and stays for later
                // searches.
                if (_TreeColumn != null && _OInfoRecherches.Count == 0)
                    _OInfoRecherches.Add(new OInfoRecherche(null, _TreeColumn.FormatChamp, true));
                IRecherCheDansUneColonne comparateur = new IRecherCheDansUneColonne(this);
                // The format comes from the tree column's entry, else from the first sort column,
                // else from the first column in display order.
                ColumnCasing format = _TreeColumn != null ? _OInfoRecherches[0].ColumnCasing : _ColonnesRecherche[0].ColonneRecherche != null ? _ColonnesRecherche[0].ColonneRecherche.FormatChamp : _Columns.OriginalOrder[0].FormatChamp;
                // Text that does not parse into that format, such as "abc" on a number column,
                // gives null, and no row is found.
                object cle = _CleRecherche(Texte, format);
                if (cle == null)
                    return;
                object[] cles = new object[] { cle };
                int trouve = -1;
                if (sansTri || _TreeColumn != null)
                {
                    // Unsorted or tree lists: a linear scan for the first shown row that compares
                    // equal to the key.
                    for (int i = 0; i < _Visibles.Count && trouve < 0; i++)
                    {
                        if (comparateur.Compare(_Visibles[i], cles) == 0)
                            trouve = i;
                    }
                }
                else
                {
                    // Rows are sorted on the same keys: the first row not before the typed text.
                    int bas = 0, haut = _Visibles.Count;
                    // Sorted lists: a lower-bound binary search, which takes at most 7 steps for
                    // 100 rows.
                    while (bas < haut)
                    {
                        int m = (bas + haut) / 2;
                        if (comparateur.Compare(_Visibles[m], cles) < 0)
                            bas = m + 1;
                        else
                            haut = m;
                    }
                    // When every row sorts before the text, bas equals Count, and the last row is
                    // taken.
                    trouve = Math.Min(bas, _Visibles.Count - 1);
                }
                if (trouve >= 0)
                {
                    // The found row is shown at once; it becomes the selection after the typing
                    // latency (timer2), so typing a word does not announce every row on the way.
                    _TSelected = _Items.IndexOf(_Visibles[trouve]);
                    EnsureVisible(_TSelected);
                    bPanel.Invalidate();
                    timer2.Enabled = false;
                    timer2.Enabled = true;
                }
            }
            finally
            {
                if (sansTri)
                    _ColonnesRecherche.Clear();
            }
        }

        /// <summary>The typed text in the form the search compares: a number, a date, a code (number, rest) or upper-case text.</summary>
        private static object _CleRecherche(string Texte, ColumnCasing Format)
        {
            switch (Format)
            {
                case ColumnCasing.Double:
                case ColumnCasing.DoubleEspace:
                case ColumnCasing.Entier:
                case ColumnCasing.EntierEspace:
                case ColumnCasing.Money:
                case ColumnCasing.MoneyEspace:
                    {
                        double d;
                        // Spaces are removed first, so "1 250" parses as 1250 under the current
                        // culture.
                        return double.TryParse(Texte.Replace(" ", ""), out d) ? (object)d : null;
                    }
                case ColumnCasing.Date:
                case ColumnCasing.MoisAnnee:
                case ColumnCasing.DateTime:
                case ColumnCasing.DateTimeSeconde:
                case ColumnCasing.Heure:
                    {
                        DateTime d;
                        return DateTime.TryParse(Texte, out d) ? (object)d : null;
                    }
                case ColumnCasing.Devis:
                    {
                        decimal d;
                        // The Devis key is wrapped in a one-element array, as the comparer expects
                        // for that format.
                        return decimal.TryParse(Texte, out d) ? new object[] { d } : null;
                    }
                case ColumnCasing.Code:
                    {
                        // A code is split once, on the first space or hyphen: "12-ab" gives {12,
                        // "AB"}, "12" gives {12, ""}, and a non-numeric first part gives null.
                        string[] p = Texte.Trim().Split(new char[] { ' ', '-' }, 2);
                        double d;
                        if (!double.TryParse(p[0], out d))
                            return null;
                        return new object[] { d, p.Length > 1 ? p[1].ToUpper() : "" };
                    }
                case ColumnCasing.Monnaie:
                    {
                        long l;
                        return long.TryParse(Texte, out l) ? (object)l : null;
                    }
            }
            // Every other format compares upper-case text; e.g. "dup" becomes "DUP".
            return Texte.ToUpper();
        }

        #endregion

        #region Cases à cocher, arbre, sélection

        /// <summary>Checks (Etat 1), unchecks (0) or inverts (-1) the column's box on every row.</summary>
        public void CocheTout(BColumnHeader Colonne, int Etat)
        {
            if (Colonne == null)
                return;
            int c = Colonne.Index;
            List<BListViewItem> changes = new List<BListViewItem>();
            foreach (BListViewItem i in _Items)
            {
                // Etat 1 and 0 force the state. Any other value flips it: checked becomes
                // unchecked, and unchecked or indeterminate becomes checked.
                CheckState n = Etat == 1 ? CheckState.Checked : Etat == 0 ? CheckState.Unchecked
                    : (i.data[c].Check == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
                // Only rows whose state really changes are collected, then announced once as a
                // batch.
                if (i.data[c].Check != n)
                {
                    i.data[c].Check = n;
                    changes.Add(i);
                }
            }
            if (changes.Count > 0)
                bPanel.AnnonceCoche(changes, Colonne);
            bPanel.Invalidate();
        }

        /// <summary>Opens or closes every row of the tree.</summary>
        public void OuvreTout(bool Ouvre)
        {
            foreach (BListViewItem i in _Items)
                i._Ouvert = Ouvre;
            _Rafraichir();
        }

        private void SelectionneTout(bool Inverse)
        {
            lock (_MutexMulti)
            {
                List<BListViewItem> avant = new List<BListViewItem>(_ListeMultiSelect);
                _ListeMultiSelect.Clear();
                foreach (BListViewItem i in _Items)
                {
                    // Select-all takes every row; inverse takes the rows that were not selected
                    // before.
                    if (!Inverse || !avant.Contains(i))
                        _ListeMultiSelect.Add(i);
                }
            }
            // The event is raised after the lock is released, so handlers can call GetMultiSelect.
            OnEvMultiSelectChange();
            bPanel.Invalidate();
        }

        /// <summary>Adds or removes a row from the multi-selection (Control + click).</summary>
        internal void BasculeMultiSelect(BListViewItem Item)
        {
            lock (_MutexMulti)
            {
                // Remove returns false when the row is absent, and the row is then added, so one
                // call toggles it.
                if (!_ListeMultiSelect.Remove(Item))
                    _ListeMultiSelect.Add(Item);
            }
            OnEvMultiSelectChange();
        }

        internal bool EstCoche(BListViewItem Item)
        {
            object cle = GetChampDeReference(Item);
            // A row without a reference object is never checked.
            lock (_MutexMulti)
                return cle != null && _ListCheck.ContainsKey(cle);
        }

        internal void AnnonceArbre(BListViewItem Item)
        {
            if (TreeCheckStateChange != null)
            {
                TreeCheckStateChangeEventArgs a = new TreeCheckStateChangeEventArgs();
                a.ItemChanged = Item;
                TreeCheckStateChange(this, a);
            }
        }

        private void CopieColonne(BColumnHeader Colonne)
        {
            if (Colonne == null)
                return;
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            // Only the shown rows are copied, in screen order, one line each, formatted as they
            // are displayed.
            foreach (BListViewItem i in _Visibles)
                s.AppendLine(i.data[Colonne.Index].formatText(Colonne));
            // An empty list copies nothing, since Clipboard.SetText rejects an empty string; the
            // clipboard keeps its content.
            if (s.Length > 0)
                Clipboard.SetText(s.ToString());
        }

        #endregion

        #region Saisie dans une case

        /// <summary>Opens the editor of the first editable cell of the selected row.</summary>
        public void EditPremiereCase()
        {
            if (!SelectValide())
                return;
            // The search goes in display order and takes the first column that is both editable
            // and shown.
            foreach (BColumnHeader c in _Columns.OriginalOrder)
            {
                if (c.ColonneEdit && c.Affichee)
                {
                    EditeCase(_Selected, c.Index);
                    return;
                }
            }
        }

        /// <summary>Opens the column's editor over the cell, when the column is editable and the handlers accept.</summary>
        public bool EditeCase(int Ligne, int Colonne)
        {
            // Any open editor closes first, even when this call then refuses to edit.
            AnnuleSaisie();
            if (Ligne < 0 || Ligne >= _Items.Count || Colonne < 0 || Colonne >= _Columns.Count)
                return false;
            BColumnHeader col = _Columns[Colonne];
            // TypeSaisie must index ControlSaisies; e.g. TypeSaisie 2 with only the default edit
            // box is refused.
            if (!col.ColonneEdit || col.TypeSaisie < 0 || col.TypeSaisie >= ControlSaisies.Count)
                return false;
            ControlSaisie ctrl = ControlSaisies[col.TypeSaisie];
            EventArgsEdit e = new EventArgsEdit(Ligne, Colonne, col, ctrl);
            // CanEditLine, then EvColonneEdit, may clear Valide; EvColonneEdit is skipped once the
            // edit is refused.
            if (CanEditLine != null)
                CanEditLine(this, e);
            if (e.Valide && EvColonneEdit != null)
                EvColonneEdit(this, e);
            if (!e.Valide)
                return false;
            // The editor gets the cell value before SelectEdit runs, so SelectEdit can adjust it.
            ctrl.Donnee = _Items[Ligne].data[Colonne].donnee;
            if (SelectEdit != null)
                SelectEdit(this, e);
            Rectangle r = bPanel.RectangleCase(_Items[Ligne], col);
            ctrl.Bounds = r;
            _SaisieEnCours = ctrl;
            _SaisieLigne = Ligne;
            _SaisieColonne = Colonne;
            CaseEditActivate = true;
            // The handler is removed before it is added, so repeated edits with the same editor do
            // not attach it twice; child controls get the same treatment, because keys can reach
            // them instead of the editor.
            ctrl.KeyDown -= _Saisie_KeyDown;
            ctrl.KeyDown += _Saisie_KeyDown;
            foreach (Control c in ctrl.Controls)
            {
                c.KeyDown -= _Saisie_KeyDown;
                c.KeyDown += _Saisie_KeyDown;
            }
            bPanel.Controls.Add(ctrl);
            ctrl.Visible = true;
            ctrl.Focus();
            return true;
        }

        private void _Saisie_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ValideSaisie();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                AnnuleSaisie();
                e.Handled = true;
            }
        }

        /// <summary>Stores the editor's value in the cell when the editor and the handlers accept it.</summary>
        public bool ValideSaisie()
        {
            ControlSaisie ctrl = _SaisieEnCours;
            if (ctrl == null)
                return false;
            // When the editor rejects its value, it stays open and nothing is stored.
            if (!ctrl.OnValidating())
                return false;
            EventArgsEdit e = new EventArgsEdit(_SaisieLigne, _SaisieColonne, _Columns[_SaisieColonne], ctrl);
            // The value is stored and the editor closed before the handlers run, so they see the
            // new value in place and can only report through Valide.
            _Items[_SaisieLigne].data[_SaisieColonne].donnee = ctrl.Donnee;
            AnnuleSaisie();
            if (ValideChampSaisie != null)
                ValideChampSaisie(this, e);
            if (ValideEdit != null)
                ValideEdit(this, e);
            bPanel.Invalidate();
            // The result is Valide as the handlers left it, though the value is already stored.
            return e.Valide;
        }

        /// <summary>Closes the cell editor without storing its value.</summary>
        public void AnnuleSaisie()
        {
            ControlSaisie ctrl = _SaisieEnCours;
            // The state is cleared first; a second call finds no editor and does nothing.
            _SaisieEnCours = null;
            CaseEditActivate = false;
            if (ctrl != null && bPanel.Controls.Contains(ctrl))
            {
                bPanel.Controls.Remove(ctrl);
                // Focus returns to the rows so keyboard navigation carries on.
                bPanel.Focus();
            }
        }

        #endregion

        #region Ligne de total et double-clic

        internal static string FormatDecimal
        {
            get { return _FormatDecimal; }
        }

        public event PEventDataTotal EventDataTotal;

        /// <summary>The total row: for each numeric column, the sum of the rows on screen; then EventDataTotal lets the caller label it.</summary>
        internal BListViewItem LigneDeTotal()
        {
            // The row has one more cell than there are columns, like data rows with their
            // reference cell.
            BListViewItem total = new BListViewItem(_Columns.Count + 1);
            double[] sommes = new double[_Columns.Count];
            foreach (BColumnHeader c in _Columns)
            {
                switch (c.FormatChamp)
                {
                    case ColumnCasing.Entier:
                    case ColumnCasing.EntierEspace:
                    case ColumnCasing.Integer:
                    case ColumnCasing.Double:
                    case ColumnCasing.DoubleEspace:
                    case ColumnCasing.Money:
                    case ColumnCasing.MoneyEspace:
                    case ColumnCasing.Prix:
                        double somme = 0;
                        foreach (BListViewItem i in _Visibles)
                        {
                            double d;
                            // The first value of each cell is parsed as text, and cells that do
                            // not parse are skipped; e.g. 12, empty, 3 sum to 15.
                            if (c.Index < i.data.Length && double.TryParse(Convert.ToString(i.data[c.Index].Donnees[0]), out d))
                                somme += d;
                        }
                        total.data[c.Index].donnee = somme;
                        sommes[c.Index] = somme;
                        break;
                }
            }
            // The sums go with the row so that handlers can write labels or other values into its
            // cells.
            if (EventDataTotal != null)
                EventDataTotal(this, new EventDataTotalArgs(total, sommes));
            return total;
        }

        /// <summary>A double-click on a row (not on an editable cell).</summary>
        internal protected virtual void OnDoubleClickLigne()
        {
            OnDoubleClick(EventArgs.Empty);
        }

        #endregion

        #region Menu et mise en page

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            if (EvLigneDeposee != null)
                EvLigneDeposee(this, drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            // Only dragged list rows get the Move effect; any other data keeps the effect set by
            // the base handler.
            if (drgevent.Data.GetDataPresent(typeof(BListViewItem)))
                drgevent.Effect = DragDropEffects.Move;
        }

        internal void DebutGlisse()
        {
            if (EvLigneGlissee != null)
                EvLigneGlissee(this, EventArgs.Empty);
        }

        internal bool ADesGlisseurs
        {
            get { return EvLigneGlissee != null; }
        }

        internal void OnRightClick(Point Position, ref bool Annule)
        {
            if (RightClick != null)
            {
                RightClickEventArgs a = new RightClickEventArgs();
                a.MouseCoords = Position;
                RightClick(this, a);
                // A handler can cancel the context menu for this right click.
                Annule = a.CancelContextMenu;
            }
        }

        /// <summary>The entries that depend on the totals; this list has no total menu.</summary>
        protected virtual void AfficherTypeTotalPop()
        {
            menuItemShowColumns.MenuItems.Clear();
            foreach (BColumnHeader c in _Columns.OriginalOrder)
            {
                // Columns without a title and NonVisible columns are left out of the menu.
                if (c.NonVisible || c.Text.Length == 0)
                    continue;
                // Each entry captures its own column, and a click toggles it between hidden and
                // shown.
                BColumnHeader col = c;
                MenuItem m = new MenuItem(c.Text, delegate
                {
                    if (col.IsCacher())
                        col.Montrer();
                    else
                        col.Cacher();
                    _ChangementMiseEnPage();
                });
                m.Checked = !c.IsCacher();
                menuItemShowColumns.MenuItems.Add(m);
            }
            // The Columns entry is hidden when no column qualifies.
            menuItemShowColumns.Visible = menuItemShowColumns.MenuItems.Count > 0;
        }

        /// <summary>A column moved, was resized, hidden or sorted by the user: the layout is saved.</summary>
        internal void _ChangementMiseEnPage()
        {
            UpdateColumns();
            // The layout is saved only outside changes made by code and only when a user settings
            // store is attached.
            if (compmoSauv == 0 && _UserConfort != null)
                SauveBrowse();
            if (EventResizeColonne != null)
                EventResizeColonne(this, EventArgs.Empty);
        }

        internal void DeplaceColonne(BColumnHeader Colonne, int Position)
        {
            List<BColumnHeader> ordre = _Columns.OriginalOrder;
            int ancienne = ordre.IndexOf(Colonne);
            if (ancienne < 0 || Position == ancienne)
                return;
            ordre.RemoveAt(ancienne);
            // The target is clamped to the list, and positions are renumbered from 0 so PosIndex
            // stays contiguous; e.g. A B C with C moved to 0 gives C A B at 0, 1, 2.
            ordre.Insert(Math.Max(0, Math.Min(Position, ordre.Count)), Colonne);
            for (int i = 0; i < ordre.Count; i++)
                ordre[i].PosIndex = i;
            if (ChangeColonneDePlace != null)
                ChangeColonneDePlace(this, new EventArgsColonneChange(Colonne, ancienne, Position));
            _ChangementMiseEnPage();
        }

        /// <summary>Keeps the designer's layout, to go back to it from the menu.</summary>
        protected virtual void SauvOriginalPosCol()
        {
            _SauvPosColT = new PosCol[_Columns.Count];
            for (int i = 0; i < _Columns.Count; i++)
            {
                _SauvPosColT[i].Order = _Columns[i].PosIndex;
                _SauvPosColT[i].Width = _Columns[i].Width;
                _SauvPosColT[i].StateImageIndex = _Columns[i].ImageIndex;
            }
        }

        private string _Cle(string Nom, string Quoi, int Colonne)
        {
            // E.g. NomDeSauveGarde "Ventes", Nom "L1", "Col" and column 2 give "Ventes.L1.Col2".
            return NomDeSauveGarde + "." + Nom + "." + Quoi + Colonne;
        }

        /// <summary>Saves each column's position, width, hidden state and, with SauveIcone, its sort.</summary>
        protected virtual void SauvPosCol(string Nom)
        {
            if (_UserConfort == null)
                return;
            for (int i = 0; i < _Columns.Count; i++)
            {
                BColumnHeader c = _Columns[i];
                // The Col value is "position;width;hidden", e.g. "2;80;False"; Tri is -1 when
                // sorts are not saved.
                _UserConfort.SauvParam(_Cle(Nom, "Col", i), c.PosIndex + ";" + c.Width + ";" + c.IsCacher());
                _UserConfort.SauvParam(_Cle(Nom, "Tri", i), SauveIcone ? c.ImageIndex : -1);
            }
        }

        /// <summary>Gives the columns the saved positions, widths, hidden states and sorts.</summary>
        protected virtual void LoadPosCol(string Nom)
        {
            // compmoSauv stays raised while loading, so restoring the layout does not save it
            // again.
            compmoSauv++;
            try
            {
                for (int i = 0; i < _Columns.Count; i++)
                {
                    string[] f = ((string)_UserConfort.LoadParam(_Cle(Nom, "Col", i), "")).Split(';');
                    // Entries that are absent or hold fewer than three fields leave the column as
                    // it is.
                    if (f.Length < 3)
                        continue;
                    BColumnHeader c = _Columns[i];
                    c.PosIndex = Convert.ToInt32(f[0]);
                    c.Width = Convert.ToInt32(f[1]);
                    // The hidden state is compared with "True", the bool text that SauvPosCol
                    // writes.
                    if (f[2] == "True")
                        c.Cacher();
                    else
                        c.Montrer();
                    if (SauveIcone)
                        LoadTri(i);
                }
            }
            finally
            {
                compmoSauv--;
            }
        }

        /// <summary>Gives column Index its saved sort and returns its designer layout with that sort.</summary>
        protected virtual PosCol LoadTri(int Index)
        {
            // Columns beyond the designer snapshot get an empty PosCol.
            PosCol p = Index < _SauvPosColT.Length ? _SauvPosColT[Index] : new PosCol();
            int tri = Convert.ToInt32(_UserConfort.LoadParam(_Cle(Name, "Tri", Index), -1));
            // Only 0 and 1 apply; -1 or any other stored value leaves the column's sort unchanged.
            if (tri == 0 || tri == 1)
            {
                _Columns[Index].ImageIndex = tri;
                p.StateImageIndex = tri;
            }
            return p;
        }

        /// <summary>Goes back to the designer's layout.</summary>
        public void MiseEnPageParDefaut()
        {
            compmoSauv++;
            try
            {
                // Only columns covered by the snapshot are reset, and each of them is shown again.
                for (int i = 0; i < _SauvPosColT.Length && i < _Columns.Count; i++)
                {
                    _Columns[i].PosIndex = _SauvPosColT[i].Order;
                    _Columns[i].Width = _SauvPosColT[i].Width;
                    _Columns[i].ImageIndex = _SauvPosColT[i].StateImageIndex;
                    _Columns[i].Montrer();
                }
            }
            finally
            {
                compmoSauv--;
            }
            // The default layout is then refreshed and, outside code changes, saved as the user's
            // layout.
            _ChangementMiseEnPage();
        }

        #endregion
    }

    /// <summary>The list's cell styles; a cell's Apparence is a position in it.</summary>
    public partial class BStyleCollection : List<BStyle>
    {
        /// <summary>Adds the style and gives its position, the Apparence that picks it.</summary>
        public new int Add(BStyle Style)
        {
            // Returns the new index, which a cell uses as its Apparence.
            base.Add(Style);
            return Count - 1;
        }
    }
}
