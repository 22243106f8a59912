using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RepCommon;

namespace Listes
{
    /// <summary>
    /// A column of a BListView: title, width, format of its cells, check boxes, sort state
    /// (ImageIndex 0 ascending, 1 descending, -1 none) and display position (PosIndex).
    /// </summary>
    public partial class BColumnHeader : Component, IDonneeTransform
    {
        private BListView _ListView;
        private string _Text = "";
        private int _Width = 60;
        internal bool _CheckBox;
        internal bool _ColorFix;
        internal Font _ColFont = Control.DefaultFont;
        private Font _Font = Control.DefaultFont;
        private bool _Cacher;
        private int _ImageIndex = -1;
        private object _ContextAffichage;

        public Color ForeColor = SystemColors.ControlText;
        public Color ColForeColor = SystemColors.WindowText;
        public Font SFont = Control.DefaultFont;
        public object IconPackImg;
        public Rectangle MargeColumn;
        public ColumnCasing FormatChamp = ColumnCasing.Normal;
        public ProcedureFormatage.PTransform procStyle;
        public bool CheckRond;
        public ContentAlignment CheckAlign = ContentAlignment.MiddleLeft;
        public ContentAlignment ColAlign = ContentAlignment.MiddleLeft;
        public ContentAlignment TextAlign = ContentAlignment.MiddleLeft;
        public ContentAlignment ImageAlign = ContentAlignment.MiddleRight;
        public int PosIndex { get; set; } = -1;
        public bool AutoTrie = true;
        public bool NonVisible;
        public int SauvWidth;
        public string InfoToolTip = "";
        public bool ColonneEdit;
        /// <summary>Index, in the list's ControlSaisies, of the control that edits this column.</summary>
        public int TypeSaisie;
        /// <summary>Leaves the cell empty when it repeats the cell above.</summary>
        public bool VideSiDouble;
        public string TitreSuperieur = "";
        /// <summary>The header's own panel, its title label first; callers add controls to it (a button, a check box...).</summary>
        public Control Control = new Panel { Controls = { new Label { Dock = DockStyle.Fill } } };
        public object Tag;
        /// <summary>The caller's data about the column (a month, a size...).</summary>
        public object ContextData;

        public BColumnHeader()
        {
        }

        public BColumnHeader(string Text, int Width)
        {
            _Text = Text;
            _Width = Width;
        }

        public BListView ListView
        {
            get { return _ListView; }
            set { _ListView = value; }
        }

        public string Text
        {
            get { return _Text; }
            set
            {
                _Text = value;
                Rafraichir();
            }
        }

        public int Width
        {
            get { return _Width; }
            set
            {
                _Width = Math.Max(0, value);
                Rafraichir();
            }
        }

        public bool CheckBox
        {
            get { return _CheckBox; }
            set
            {
                _CheckBox = value;
                Rafraichir();
            }
        }

        public Font Font
        {
            get { return _Font; }
            set { _Font = value ?? Control.DefaultFont; }
        }

        public Font ColFont
        {
            get { return _ColFont; }
            set { _ColFont = value ?? Control.DefaultFont; }
        }

        /// <summary>Sort state: 0 ascending, 1 descending, any other value not sorted.</summary>
        public int ImageIndex
        {
            get { return _ImageIndex; }
            set
            {
                _ImageIndex = value;
                Rafraichir();
            }
        }

        public object ContextAffichage
        {
            get { return _ContextAffichage; }
            set { _ContextAffichage = value; }
        }

        /// <summary>Position in the list's Columns, which is also the index of its cell in each row.</summary>
        public int Index
        {
            get { return _ListView == null ? -1 : _ListView.Columns.IndexOf(this); }
        }

        public void Cacher()
        {
            _Cacher = true;
            Rafraichir();
        }

        public void Montrer()
        {
            _Cacher = false;
            Rafraichir();
        }

        public bool IsCacher()
        {
            return _Cacher;
        }

        /// <summary>Shown: neither hidden by the user nor NonVisible.</summary>
        internal bool Affichee
        {
            get { return !_Cacher && !NonVisible; }
        }

        /// <summary>Called when the user's behaviour settings change; the column then redraws.</summary>
        public virtual void OnModificationComportement()
        {
            Rafraichir();
        }

        private void Rafraichir()
        {
            if (_ListView != null)
                _ListView.UpdateColumns();
        }
    }

    /// <summary>The columns of a list; OriginalOrder gives them in display order (PosIndex).</summary>
    public partial class ListColumnHeader : IEnumerable<BColumnHeader>
    {
        private readonly List<BColumnHeader> _Columns = new List<BColumnHeader>();
        private readonly BListView _Liste;

        public ListColumnHeader(BListView Liste)
        {
            _Liste = Liste;
        }

        public int Count
        {
            get { return _Columns.Count; }
        }

        public BColumnHeader this[int Index]
        {
            get { return _Columns[Index]; }
        }

        /// <summary>The columns in display order.</summary>
        public List<BColumnHeader> OriginalOrder
        {
            get
            {
                List<BColumnHeader> l = new List<BColumnHeader>(_Columns);
                l.Sort((a, b) => a.PosIndex != b.PosIndex ? a.PosIndex.CompareTo(b.PosIndex) : _Columns.IndexOf(a).CompareTo(_Columns.IndexOf(b)));
                return l;
            }
        }

        public int Add(BColumnHeader Column)
        {
            Column.ListView = _Liste;
            if (Column.PosIndex < 0)
                Column.PosIndex = _Columns.Count;
            _Columns.Add(Column);
            _Liste.UpdateColumns();
            return _Columns.Count - 1;
        }

        public void AddRange(BColumnHeader[] Columns)
        {
            foreach (BColumnHeader c in Columns)
                Add(c);
        }

        public void Remove(BColumnHeader Column)
        {
            _Columns.Remove(Column);
            _Liste.UpdateColumns();
        }

        public int IndexOf(BColumnHeader Column)
        {
            return _Columns.IndexOf(Column);
        }

        public bool Contains(BColumnHeader Column)
        {
            return _Columns.Contains(Column);
        }

        public void Clear()
        {
            _Columns.Clear();
            _Liste.UpdateColumns();
        }

        public IEnumerator<BColumnHeader> GetEnumerator()
        {
            return _Columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Columns.GetEnumerator();
        }
    }

    /// <summary>How a cell looks: the list's StyleCase holds them, a cell's Apparence picks one.</summary>
    public partial class BStyle : Component
    {
        internal Font _Font = Control.DefaultFont;
        internal Font _SelectFont = Control.DefaultFont;
        internal bool _FixFont;
        public Color BackColor = Color.Empty;
        public Color ForeColor = SystemColors.WindowText;
        public Color SelectBackColor = SystemColors.Highlight;
        public Color SelectForeColor = SystemColors.HighlightText;
        public Color CadreColor = Color.Empty;
        /// <summary>Sides of the cell that get a CadreColor line.</summary>
        public AnchorStyles Bordure = AnchorStyles.None;
        public object IconPackImg;
        public int IconSize = 16;
        public Image Image;
        public int ImageIndex = -1;
        /// <summary>True: the row's own colours are used instead of BackColor.</summary>
        public bool ColorStyleDefaut = true;
        /// <summary>True: the row's own text colour and font are used instead of ForeColor and Font.</summary>
        public bool EcritureStyleDefaut = true;
        public ContentAlignment TextAlign = ContentAlignment.MiddleLeft;
        internal BListView _Liste;

        public BStyle()
        {
        }

        /// <summary>A style made for the given list.</summary>
        public BStyle(BListView Liste)
        {
            _Liste = Liste;
        }

        public Font Font
        {
            get { return _Font; }
            set { _Font = value ?? Control.DefaultFont; }
        }

        public Font SelectFont
        {
            get { return _SelectFont; }
            set { _SelectFont = value ?? Control.DefaultFont; }
        }

        /// <summary>True: the theme does not replace this style's fonts.</summary>
        public bool FixFont
        {
            get { return _FixFont; }
            set { _FixFont = value; }
        }
    }
}
