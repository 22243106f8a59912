using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using RepCommon;

namespace Listes
{
    /// <summary>
    /// One cell of a row: the raw value (donnee), its check state and the index of its style in
    /// StyleCase (Apparence). A value type: a row's cells are usable as soon as its array is made
    /// (new BListViewModule[n]), as the callers fill them.
    /// </summary>
    public partial struct BListViewModule
    {
        public object donnee;
        public CheckState Check = CheckState.Unchecked;
        public int Apparence;
        public object Tag;

        /// <summary>Style indexes used by the replication lists (RepBrowseMem): one StyleCase entry each.</summary>
        public enum TypeApparence
        {
            TA_Normal = 0, TA_RetardSend, TA_RetardRecv, TA_OnlineOn, TA_OnlineOff, TA_OnlineLoad,
            TA_WithStateSend, TA_WithStateSendPartiel, TA_WithStateWaitSynchro, TA_WithStateBlock
        }

        /// <summary>Style indexes of the size grids (GtModif).</summary>
        public static class ApparenceTyp
        {
            public const int Normal = 0;
            public const int TailleExiste = 1;
            public const int TailleDispo = 2;
        }

        public BListViewModule()
        {
            donnee = null;
            Check = CheckState.Unchecked;
            Apparence = 0;
            Tag = null;
        }

        public BListViewModule(object Donnee) : this()
        {
            donnee = Donnee;
        }

        public object Donnee
        {
            get { return donnee; }
            set { donnee = value; }
        }

        /// <summary>The value as plain text, for example a date typed in a date column.</summary>
        public string Text
        {
            get { return Convert.ToString(donnee); }
            set { donnee = value; }
        }

        /// <summary>The value as an integer; throws when the value has no integer form.</summary>
        public Int64 Int64
        {
            get { return Convert.ToInt64(donnee is object[] ? ((object[])donnee)[0] : donnee); }
            set { donnee = value; }
        }

        /// <summary>The value as a decimal (the first value of a multi-value cell); setting it replaces the value.</summary>
        public decimal Decimal
        {
            get { object v = donnee is object[] ? ((object[])donnee)[0] : donnee; return v == null || v is DBNull ? 0m : Convert.ToDecimal(v); }
            set { donnee = value; }
        }

        /// <summary>The value as a double (the first value of a multi-value cell).</summary>
        public double Double
        {
            get { object v = donnee is object[] ? ((object[])donnee)[0] : donnee; return v == null || v is DBNull ? 0d : Convert.ToDouble(v); }
            set { donnee = value; }
        }

        /// <summary>The value as a date; DateTime.MinValue when it is none.</summary>
        public DateTime DateTime
        {
            get
            {
                if (donnee is DateTime)
                    return (DateTime)donnee;
                DateTime d;
                return DateTime.TryParse(Convert.ToString(donnee), out d) ? d : DateTime.MinValue;
            }
        }

        /// <summary>The value as an array: a cell may carry several values (amount and currency...).</summary>
        public object[] Donnees
        {
            get { return donnee as object[] ?? new object[] { donnee }; }
        }

        /// <summary>The text shown for this cell in the given column.</summary>
        public string formatText(IDonneeTransform Colonne)
        {
            BColumnHeader c = Colonne as BColumnHeader;
            BListView.myReverserClass.ColonneTri t = Colonne as BListView.myReverserClass.ColonneTri;
            ProcedureFormatage.PTransform proc = c != null ? c.procStyle : (t != null ? t.procStyle : null);
            ColumnCasing format = c != null ? c.FormatChamp : (t != null ? t.FormatChamp : ColumnCasing.Normal);
            if (proc != null)
                return proc(null, Colonne, Donnees) ?? "";
            return Formate(donnee, format);
        }

        /// <summary>Text of a value for a column format: numbers grouped, ratios as percentages, dates short, codes upper-cased.</summary>
        public static string Formate(object Valeur, ColumnCasing Format)
        {
            if (Valeur is object[])
                Valeur = ((object[])Valeur).Length > 0 ? ((object[])Valeur)[0] : null;
            if (Valeur == null || Valeur == DBNull.Value)
                return "";
            try
            {
                switch (Format)
                {
                    case ColumnCasing.Entier:
                    case ColumnCasing.Integer:
                    case ColumnCasing.Nombre:
                        return Convert.ToInt64(Valeur).ToString(CultureInfo.CurrentCulture);
                    case ColumnCasing.EntierEspace:
                        return Convert.ToInt64(Valeur).ToString("n0", CultureInfo.CurrentCulture);
                    case ColumnCasing.Double:
                    case ColumnCasing.Float2:
                        return Convert.ToDouble(Valeur).ToString(CultureInfo.CurrentCulture);
                    case ColumnCasing.DoubleEspace:
                    case ColumnCasing.Money:
                    case ColumnCasing.MoneyEspace:
                    case ColumnCasing.Prix:
                        return string.Format(CultureInfo.CurrentCulture, BListView.FormatDecimal, Convert.ToDouble(Valeur));
                    case ColumnCasing.Pourcentage:
                        // A ratio (0.4) shown as a percentage (40.0 %).
                        return (Convert.ToDouble(Valeur) * 100).ToString("0.0", CultureInfo.CurrentCulture) + " %";
                    case ColumnCasing.Date:
                    case ColumnCasing.Date_FR:
                        return Convert.ToDateTime(Valeur).ToShortDateString();
                    case ColumnCasing.DateTime:
                        return Convert.ToDateTime(Valeur).ToString("g", CultureInfo.CurrentCulture);
                    case ColumnCasing.DateTimeSeconde:
                        return Convert.ToDateTime(Valeur).ToString(CultureInfo.CurrentCulture);
                    case ColumnCasing.Heure:
                        return Convert.ToDateTime(Valeur).ToShortTimeString();
                    case ColumnCasing.MoisAnnee:
                        return Convert.ToDateTime(Valeur).ToString("MM/yyyy", CultureInfo.CurrentCulture);
                    case ColumnCasing.Upper:
                    case ColumnCasing.Majuscule:
                    case ColumnCasing.Code:
                        return Convert.ToString(Valeur).ToUpper();
                    case ColumnCasing.Lower:
                        return Convert.ToString(Valeur).ToLower();
                }
            }
            catch (FormatException)
            {
            }
            catch (InvalidCastException)
            {
            }
            return Convert.ToString(Valeur, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// A row: one cell per column, plus the cells after the last column that the callers use to
    /// keep the row's object (data[Columns.Count]). In a tree, _Node is the parent row.
    /// </summary>
    public partial class BListViewItem
    {
        public BListViewModule[] data;
        public object Tag;
        /// <summary>Text form of the row kept by the designer.</summary>
        public string Data = "";
        internal BListViewItem _Node;
        internal List<BListViewItem> _Childs = new List<BListViewItem>();
        internal bool _Ouvert = true;
        internal BListView _Liste;

        /// <summary>Style indexes of the first cell (secondary, third... rows).</summary>
        public static class Apparences
        {
            public const int Normal = 0;
            public const int Selected = 1;
            public const int Secondary = 2;
            public const int Third = 3;
            public const int Fourth = 4;
        }

        public enum Appearence
        {
            Normal = 0,
            Italic = 1
        }

        public BListViewItem()
            : this(0)
        {
        }

        public BListViewItem(int NbModules)
        {
            data = new BListViewModule[NbModules];
            for (int i = 0; i < NbModules; i++)
                data[i] = new BListViewModule();
        }

        /// <summary>A row of these cells; a missing cell (new BListViewModule[n]) is an empty one (BListViewModule is a value).</summary>
        public BListViewItem(params BListViewModule[] Modules)
        {
            data = Modules;
        }

        /// <summary>A row holding these values, one cell each.</summary>
        public BListViewItem(params object[] Donnees)
        {
            data = new BListViewModule[Donnees.Length];
            for (int i = 0; i < Donnees.Length; i++)
                data[i] = new BListViewModule(Donnees[i]);
        }

        /// <summary>Level in the tree: 0 for a root row.</summary>
        public int Niveau
        {
            get
            {
                int n = 0;
                for (BListViewItem p = _Node; p != null; p = p._Node)
                    n++;
                return n;
            }
        }

        /// <summary>Level counted from 1 (a root row is 1).</summary>
        public int NiveauAbs
        {
            get { return Niveau + 1; }
        }

        public BListViewItem Parent
        {
            get { return _Node; }
        }

        public List<BListViewItem> Childs
        {
            get { return _Childs; }
        }

        public bool IsOpen
        {
            get { return _Ouvert; }
        }

        /// <summary>Check state of the tree cell; setting it checks or unchecks the sub-rows too.</summary>
        public CheckState CheckTree
        {
            get
            {
                int i = _CelluleArbre();
                return i < 0 ? CheckState.Unchecked : data[i].Check;
            }
            set
            {
                int i = _CelluleArbre();
                if (i >= 0)
                    data[i].Check = value;
                if (value != CheckState.Indeterminate)
                {
                    foreach (BListViewItem c in _Childs)
                        c.CheckTree = value;
                }
            }
        }

        /// <summary>Index of the tree cell in data (-1 when the row has none).</summary>
        private int _CelluleArbre()
        {
            int i = _Liste != null && _Liste.TreeColumn != null ? _Liste.TreeColumn.Index : 0;
            return data != null && i >= 0 && i < data.Length ? i : -1;
        }

        public void OpenTree()
        {
            _Ouvert = true;
            if (_Liste != null)
                _Liste.Items = _Liste.Items;
        }

        public void CloseTree()
        {
            _Ouvert = false;
            if (_Liste != null)
                _Liste.Items = _Liste.Items;
        }

        /// <summary>Visible when every parent row is open.</summary>
        internal bool EstVisible()
        {
            for (BListViewItem p = _Node; p != null; p = p._Node)
            {
                if (!p._Ouvert)
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The rows of a list, in display order: in a tree, each row is followed by its sub-rows.
    /// </summary>
    public partial class BListViewItemCollection : ArrayList
    {
        public object Tag;

        public new BListViewItem this[int Index]
        {
            get { return (BListViewItem)base[Index]; }
            set { base[Index] = value; }
        }

        /// <summary>Every row, in tree order.</summary>
        public IEnumerable<BListViewItem> ListTree
        {
            get
            {
                foreach (BListViewItem i in this)
                    yield return i;
            }
        }

        public int Add(BListViewItem Item)
        {
            return base.Add(Item);
        }

        /// <summary>Adds Item under Parent (at the root when Parent is null), after Parent's last sub-row.</summary>
        public void AddTree(BListViewItem Item, BListViewItem Parent)
        {
            Item._Node = Parent;
            if (Parent == null)
            {
                base.Add(Item);
                return;
            }
            BListViewItem dernier = Parent;
            while (dernier._Childs.Count > 0)
                dernier = dernier._Childs[dernier._Childs.Count - 1];
            Parent._Childs.Add(Item);
            base.Insert(base.IndexOf(dernier) + 1, Item);
        }

        /// <summary>Removes Item with all its sub-rows.</summary>
        public void RemoveTree(BListViewItem Item)
        {
            foreach (BListViewItem c in Item._Childs.ToArray())
                RemoveTree(c);
            if (Item._Node != null)
                Item._Node._Childs.Remove(Item);
            _Retire(Item);
        }

        /// <summary>Takes the row out of the array alone (ArrayList.Remove calls the overridden RemoveAt).</summary>
        private void _Retire(BListViewItem Item)
        {
            int i = base.IndexOf(Item);
            if (i >= 0)
                base.RemoveAt(i);
        }

        public override void Remove(object obj)
        {
            if (obj is BListViewItem)
                RemoveTree((BListViewItem)obj);
            else
                base.Remove(obj);
        }

        public override void RemoveAt(int Index)
        {
            RemoveTree(this[Index]);
        }

        /// <summary>Moves one row to another index (its sub-rows stay where they are).</summary>
        internal void Deplace(BListViewItem Item, int Index)
        {
            _Retire(Item);
            base.Insert(Index, Item);
        }

        /// <summary>Drops every row and the links between them, so nothing keeps them alive.</summary>
        public void Purge()
        {
            foreach (BListViewItem i in this)
            {
                i._Node = null;
                i._Childs.Clear();
                i._Liste = null;
            }
            Clear();
        }
    }
}
