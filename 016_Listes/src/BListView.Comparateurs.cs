/*
 * Supplies the BListView event signatures, multi-select clearing, search-panel layout and header
 * scrolling, and two comparers for the list rows. myReverserClass is built first: its constructor
 * rebuilds the list's ColonnesRecherche from the column headers, and its Compare orders two rows
 * column by column with GetChampDeReference as the last tiebreak. IRecherCheDansUneColonne
 * compares one row with an object[] of already typed target keys, one per search column or tree
 * level. Its numeric, date, Devis and Code targets are cast without a guard, so callers must pass
 * keys of the matching types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using VegaControl;
using System.Text.RegularExpressions;
using RepCommon;
using DesignProgress;
using TemplateObjet;
using System.Windows.Forms.VisualStyles;

namespace Listes
{
    public partial class BListView
    {
        /// <summary>
        /// Handler signatures for the list's public events; PHeaderClickColumn passes the clicked
        /// column's index instead of an EventArgs.
        /// </summary>
        public delegate void PSelectedIndexChanged(object sender, EventArgs e);
        public delegate void PChangeColonneDePlace(object sender, EventArgsColonneChange e);
        public delegate void PEdit(object sender, EventArgsEdit e);
        public delegate void PRechercheChanged(Object sender, EventArgs e);
        public delegate void PHeaderClickColumn(object sender, int Index);

        /// <summary>
        /// Signature pairing an item collection with a flag that says whether the list should be
        /// ordered once filling is done.
        /// </summary>
        private delegate void PInvokeItems(BListViewItemCollection Items, bool OrderListAfterFill);

        /// <summary>
        /// Per-column display state grouped as a value type: display order, width and state image
        /// index.
        /// </summary>
        protected internal struct PosCol
        {
            public int Order;
            public int Width;
            public int StateImageIndex;
        }


        /// <summary>
        /// Carries a right click's mouse position and a CancelContextMenu flag that a handler can
        /// set.
        /// </summary>
        public class RightClickEventArgs
        {
            public Point MouseCoords;
            public bool CancelContextMenu;
        }
        public delegate void RightClickEventHandler(BListView Source, RightClickEventArgs args);

        public delegate void ContextMenuShowedEventHandler(BListView List, VMenuItemCollection ContextItems);

        /// <summary>
        /// Takes one item out of both multi-select stores under _MutexMulti. Each change event
        /// fires only if its store held the item, so removing an unknown item raises nothing. Both
        /// events run while the lock is held. Unlike AnnuleMultiSelect, this does not call
        /// Invalidate.
        /// </summary>
        public void SetAnnuleMultiSelect(BListViewItem Item)
        {
            lock (_MutexMulti)
            {
                // The checked set is keyed by the data cell just past the last column. With 3
                // columns the key is data[3].donnee, not the item itself.
                if (_ListCheck.ContainsKey(Item.data[Columns.Count].donnee))
                {
                    _ListCheck.Remove(Item.data[Columns.Count].donnee);
                    if (EvMultiSelectCheckChange != null)
                        EvMultiSelectCheckChange(this, EventArgs.Empty);

                }
                // The multi-select list holds items, so membership is tested with IndexOf on the
                // item reference or its equality.
                if (_ListeMultiSelect.IndexOf(Item) >= 0)
                {
                    _ListeMultiSelect.Remove(Item);
                    if (EvMultiSelectChange != null)
                        EvMultiSelectChange(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Public raisers that let code outside the control fire the multi-select events without
        /// changing either store.
        /// </summary>
        public void OnEvMultiSelectCheckChange()
        {
            if (EvMultiSelectCheckChange != null)
                EvMultiSelectCheckChange(this, EventArgs.Empty);
        }

        public void OnEvMultiSelectChange()
        {
            if (EvMultiSelectChange != null)
                EvMultiSelectChange(this, EventArgs.Empty);
        }

        /// <summary>
        /// Empties the checked set and the multi-select list. Each event is raised only if its
        /// store was non-empty, so a second call in a row raises nothing.
        /// </summary>
        public void AnnuleMultiSelect()
        {
            lock (_MutexMulti)
            {
                if (_ListCheck.Count > 0)
                {
                    _ListCheck.Clear();
                    if (EvMultiSelectCheckChange != null)
                        EvMultiSelectCheckChange(this, EventArgs.Empty);
                }
                if (_ListeMultiSelect.Count > 0)
                {
                    _ListeMultiSelect.Clear();
                    if (EvMultiSelectChange != null)
                        EvMultiSelectChange(this, EventArgs.Empty);
                }
            }
            // Repaints outside the lock, and does so even when nothing was cleared.
            Invalidate();
        }

        /// <summary>
        /// Re-raises the inner panel's checkbox events with the list as sender, so subscribers
        /// never see bPanel.
        /// </summary>
        private void bPanel_EvCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            if (EvCheckBoxChange != null)
                EvCheckBoxChange(this, e);
        }

        private void bPanel_EvTreeCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            if (EvTreeCheckBoxChange != null)
                EvTreeCheckBoxChange(this, e);
        }

        /// <summary>
        /// Composite format with grouping and two decimals: 1234.5 gives "1,234.50" under an
        /// English culture. It is static, so it is shared by every list.
        /// </summary>
        static protected string _FormatDecimal = "{0:n2}";
        /// <summary>
        /// Static, so one dictionary from string keys to SizeF values is shared by all BListView
        /// instances and across threads.
        /// </summary>
        private static Dictionary<string, SizeF> DicFont = new Dictionary<string, SizeF>();
        /// <summary>
        /// Lays out the search panel. The text box stretches from its Left to the right edge,
        /// leaving 4 px and the menu button's width, and is capped between 0 and 300 px. The panel
        /// height follows the text box, and the menu button is pinned to the top-right. Each
        /// property is written only when it changes, and each real change triggers Invalidate.
        /// </summary>
        protected internal virtual void OnRezisePanlRecherche()
        {
            // The menu's width is reserved only when the header is shown and there are at least
            // two columns. Otherwise the text box may also take that space.
            int menuWidth = (HeaderVisible && Columns.Count > 1) ? vPanelRecherche.bMenu.Width : 0;

            // The chained assignment writes the raw width to the control first. The clamp below
            // then corrects it, so the control can briefly hold a width above 300.
            int actualWidth = vPanelRecherche.vTextBoxRecherche.Width = Width - vPanelRecherche.vTextBoxRecherche.Left - 4 - menuWidth;
            if (actualWidth < 0)
            {
                actualWidth = 0;
            }
            // Example: Width 500, text box Left 10, menu 20 gives 500-10-4-20 = 466, which is
            // capped to 300. The control still holds 466, so the check below sets 300 and
            // repaints.
            actualWidth = Math.Min(actualWidth, 300);

            if (vPanelRecherche.vTextBoxRecherche.Width != actualWidth)
            {
                vPanelRecherche.vTextBoxRecherche.Width = actualWidth;
                Invalidate();
            }

            // 6 px of padding around the text box gives the panel its height. A 20 px box gives a
            // 26 px panel.
            int height = vPanelRecherche.vTextBoxRecherche.Height + 6;

            if (vPanelRecherche.Height != height)
            {
                vPanelRecherche.Height = height;
                Invalidate();
            }

            // The button sits 4 px from the right edge at Y 0. Only Left is compared, so a change
            // of Y alone would not move it.
            int PosX = this.Width - vPanelRecherche.bMenu.Width - 4;
            // The button is shown whenever the header is visible and any column exists, a weaker
            // test than the one used for reserving its width above.
            vPanelRecherche.bMenu.Visible = (HeaderVisible && Columns.Count > 0);
            if (vPanelRecherche.bMenu.Left != PosX)
            {
                vPanelRecherche.bMenu.Location = new Point(PosX, 0);
                Invalidate();
            }
        }

        /// <summary>
        /// Groups a text with its font and alignment (MiddleLeft unless set), Taille, Lieur and
        /// Unique values, and the BColumnHeader objects it covers. The list starts empty rather
        /// than null, so headers can be added at once.
        /// </summary>
        internal class _SupEnteteInfo
        {
            public int Taille;
            public Font SFont;
            public string Text = "";
            public System.Drawing.ContentAlignment SAlign = System.Drawing.ContentAlignment.MiddleLeft;
            public int Lieur;
            public bool Unique;
            public List<BColumnHeader> BColumnHeaders = new List<BColumnHeader>();
        }

        /// <summary>
        /// Reacts only when the value differs from the last one handled, so repeated events with
        /// the same value do no layout.
        /// </summary>
        private void bhScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (bhScrollBarOldValue != bhScrollBar.Value)
            {
                SuspendLayout();
                bPanel.SuspendLayout();
                // Headers are shifted by the negated scroll value. A scroll value of 120 places
                // them 120 px to the left, following the scrolled content. Layout of both the list
                // and its panel stays suspended while they move.
                _CalculPosHeader(-bhScrollBar.Value);
                Invalidate();
                bPanel.ResumeLayout();
                ResumeLayout();
                Invalidate();
                // Stored last, so the next event compares against the position that was just
                // applied.
                bhScrollBarOldValue = bhScrollBar.Value;
            }
        }

        /// <summary>
        /// The list takes focus first, then the search box is emptied and given focus, so typing
        /// starts a fresh search.
        /// </summary>
        public void FocusRecherche()
        {
            this.Focus();
            this.vPanelRecherche.vTextBoxRecherche.Text = "";
            this.vPanelRecherche.vTextBoxRecherche.Focus();
        }

        public class TreeCheckStateChangeEventArgs
        {
            public BListViewItem ItemChanged;
        }
        public delegate void TreeCheckStateChangeEventHandler(BListView Parent, TreeCheckStateChangeEventArgs Args);

        public void OnSelectedIndexChanged()
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Compares a row (x, a BListViewItem) with target keys (y, an object[]). The result is
        /// negative when the row comes before the target, zero when it matches and positive when it
        /// comes after. Keys are first read from the row into ListInfo, then compared one by one
        /// with the targets until one differs. With no search columns nothing is read and the
        /// result is 0, so every row matches.
        /// </summary>
        public class IRecherCheDansUneColonne : IComparer
        {
            /// <summary>
            /// Cleared and refilled on each Compare, so an instance carries per-call state and each
            /// call overwrites the previous one's keys.
            /// </summary>
            private List<OInfoRecherche> ListInfo = new List<OInfoRecherche>();

            private BListView liste;

            public IRecherCheDansUneColonne(BListView Liste)
            {
                liste = Liste;
            }
            public int Compare(object x, object y)
            {
                ListInfo.Clear();
                object[] ObjRec = (object[])y;
                int i = 0;
                // Tree mode takes one key per depth level, all from the tree column. Otherwise it
                // takes one key per search column.
                if (liste._ColonnesRecherche.Count > 0)
                {
                    BListViewItem item = (BListViewItem)x;
                    if (liste.TreeColumn != null)
                    {
                        List<BListViewItem> Parents = new List<BListViewItem>();
                        // Walks the _Node links up to the root. Parents ends up ordered from the
                        // row itself to its root.
                        while (item != null)
                        {
                            Parents.Add(item);
                            item = item._Node;
                        }
                        int j = 0;
                        // Read from the root down, with j as the depth. For root A, child B and
                        // row C, Parents is [C,B,A], so j=0 reads A, j=1 reads B and j=2 reads C.
                        for (int k = Parents.Count - 1; k >= 0; j++, k--)
                        {
                            item = Parents[k];
                            // A level with no configured search info falls back to an untyped,
                            // ascending key.
                            if (j < liste._OInfoRecherches.Count)
                            {
                                OInfoRecherche ColTmp = liste._OInfoRecherches[j];
                                switch (ColTmp.ColumnCasing)
                                {
                                    case ColumnCasing.Double:
                                    case ColumnCasing.DoubleEspace:
                                    case ColumnCasing.Entier:
                                    case ColumnCasing.EntierEspace:
                                    case ColumnCasing.Money:
                                    case ColumnCasing.MoneyEspace:
                                        {
                                            // A cell that will not convert to double becomes 0, so
                                            // unreadable numbers compare as zero.
                                            double unevariable = 0;
                                            try
                                            {
                                                unevariable = Convert.ToDouble(item.data[liste.TreeColumn.Index].donnee);
                                            }
                                            catch
                                            {
                                            }
                                            ListInfo.Add(new OInfoRecherche(unevariable, ColTmp.ColumnCasing, ColTmp.OrdreCroissant));
                                        }
                                        break;
                                    case ColumnCasing.Date:
                                    case ColumnCasing.DateTime:
                                    case ColumnCasing.DateTimeSeconde:
                                    case ColumnCasing.MoisAnnee:
                                        {
                                            // Date keys in tree mode are parsed from the displayed
                                            // Text, not from the raw value.
                                            DateTime unevariable = TemplateObjet.API.FormatDate.GetDate(item.data[liste.TreeColumn.Index].Text); ;
                                            ListInfo.Add(new OInfoRecherche(unevariable, ColTmp.ColumnCasing, ColTmp.OrdreCroissant));
                                        }
                                        break;
                                    case ColumnCasing.Heure:
                                        {
                                            DateTime unevariable = TemplateObjet.API.FormatDate.GetTime(item.data[liste.TreeColumn.Index].Text); ;
                                            ListInfo.Add(new OInfoRecherche(unevariable, ColTmp.ColumnCasing, ColTmp.OrdreCroissant));
                                        }
                                        break;
                                    default:
                                        ListInfo.Add(new OInfoRecherche(item.data[liste.TreeColumn.Index].donnee, ColTmp.ColumnCasing, ColTmp.OrdreCroissant));
                                        break;
                                }
                            }
                            else
                            {
                                ListInfo.Add(new OInfoRecherche(item.data[liste.TreeColumn.Index].donnee, ColumnCasing.Aucun, true));
                            }
                        }
                    }
                    else
                    {
                        // Locks the search columns so the collection is not changed while it is
                        // being enumerated.
                        lock (liste._ColonnesRecherche)
                        {
                            foreach (ORecherche ColTmp in liste._ColonnesRecherche)
                            {
                                // An entry with no column is bound to the first column in original
                                // order. The assignment is written back into the shared entry, so
                                // it persists after this call.
                                if (ColTmp.ColonneRecherche == null)
                                {
                                    // On rajoute la premiere colonne
                                    ColTmp.ColonneRecherche = new BListView.myReverserClass.ColonneTri(liste.Columns.OriginalOrder[0]);
                                }
                                // Code and phone keys are compared through their formatted
                                // text. Other keys use the raw value.
                                if (ColTmp.ColonneRecherche.FormatChamp == ColumnCasing.Code ||
                                    ColTmp.ColonneRecherche.FormatChamp == ColumnCasing.Telephone)
                                {
                                    ListInfo.Add(new OInfoRecherche(item.data[ColTmp.ColonneRecherche.Index].formatText(ColTmp.ColonneRecherche), ColTmp.ColonneRecherche.FormatChamp, ColTmp.OrdreCroissant));
                                }
                                else
                                {
                                    ListInfo.Add(new OInfoRecherche(item.data[ColTmp.ColonneRecherche.Index].donnee, ColTmp.ColonneRecherche.FormatChamp, ColTmp.OrdreCroissant));
                                }
                            }
                        }
                    }
                    //Les sens de recherches sont les meme de l'autre coté;
                    for (int j = 0; j < ObjRec.Length; j++)
                    {
                        // The row has fewer keys than the target, as with a shallow tree node. The
                        // row is placed before the target when that level sorts ascending and
                        // after it otherwise.
                        if (j >= ListInfo.Count)
                        {
                            // In tree mode the direction comes from level j's search info, or from
                            // the deepest configured level when j is beyond them.
                            if (liste.TreeColumn != null && liste._OInfoRecherches.Count > 0)
                            {

                                if (j < liste._OInfoRecherches.Count)
                                {
                                    if (liste._OInfoRecherches[j].OrdreCroissant)
                                    {
                                        return -1;
                                    }
                                    return 1;
                                }
                                else
                                {
                                    if (liste._OInfoRecherches[liste._OInfoRecherches.Count - 1].OrdreCroissant)
                                    {
                                        return -1;
                                    }
                                    return 1;
                                }
                            }
                            // Outside tree mode the direction of the row's last key decides.
                            if (ListInfo[ListInfo.Count - 1].OrdreCroissant)
                            {
                                return -1;
                            }
                            return 1;
                        }
                        OInfoRecherche ColTmp = ListInfo[j];
                        switch (ColTmp.ColumnCasing)
                        {
                            case ColumnCasing.Double:
                            case ColumnCasing.DoubleEspace:
                            case ColumnCasing.Entier:
                            case ColumnCasing.EntierEspace:
                            case ColumnCasing.Money:
                            case ColumnCasing.MoneyEspace:
                                {
                                    double unevariable = 0;
                                    try
                                    {
                                        unevariable = Convert.ToDouble(ColTmp.Donnee);
                                    }
                                    catch
                                    {
                                    }
                                    // The target cast is outside the try, so ObjRec[j] must be a
                                    // boxed double. A boxed int would throw InvalidCastException.
                                    i = unevariable.CompareTo((double)ObjRec[j]);
                                }
                                break;
                            case ColumnCasing.DateTime:
                            case ColumnCasing.DateTimeSeconde:
                                // Everything is inside the try, so a target that is not a DateTime
                                // leaves i at 0, which makes the key count as equal. A row value
                                // that is not a DateTime counts as DateTime.MinValue.
                                try
                                {
                                    DateTime unevariable = DateTime.MinValue;
                                    if (ColTmp.Donnee != null && ColTmp.Donnee is DateTime)
                                    {
                                        unevariable = (DateTime)ColTmp.Donnee;
                                    }
                                    i = unevariable.CompareTo((DateTime)ObjRec[j]);
                                }
                                catch
                                {
                                }
                                break;
                            case ColumnCasing.Date:
                            case ColumnCasing.MoisAnnee:
                                try
                                {
                                    DateTime unevariable = DateTime.MinValue;
                                    if (ColTmp.Donnee != null && ColTmp.Donnee is DateTime)
                                    {
                                        unevariable = (DateTime)ColTmp.Donnee;
                                    }
                                    // Date and MoisAnnee keys compare the calendar day only. 10:00
                                    // and 18:00 on the same day are equal.
                                    i = unevariable.Date.CompareTo(((DateTime)ObjRec[j]).Date);
                                }
                                catch
                                {
                                }
                                break;
                            case ColumnCasing.Heure:
                                try
                                {
                                    DateTime unevariable = DateTime.MinValue;
                                    if (ColTmp.Donnee != null && ColTmp.Donnee is DateTime)
                                    {
                                        unevariable = (DateTime)ColTmp.Donnee;
                                    }
                                    // Heure keys compare only the time of day, so the date part of
                                    // either value is ignored.
                                    i = unevariable.TimeOfDay.CompareTo(((DateTime)ObjRec[j]).TimeOfDay);
                                }
                                catch
                                {
                                }
                                break;
                            // Devis row values are object arrays whose first element holds the
                            // amount. The target must also be an object[], and its conversion is
                            // outside the try.
                            case ColumnCasing.Devis:
                                {
                                    Object[] unevariable = (Object[])ColTmp.Donnee;
                                    decimal fff = 0;
                                    try
                                    {
                                        fff = Convert.ToDecimal(unevariable[0]);
                                    }
                                    catch
                                    {
                                    }
                                    i = fff.CompareTo(Convert.ToDecimal(((Object[])ObjRec[j])[0]));
                                }
                                break;
                            // Code values are "number separator rest", where the separator is a
                            // space or a dash. The numeric head is compared first, and the rest
                            // only when the heads are equal. The target must be an object[] of a
                            // double head and a suffix.
                            case ColumnCasing.Code:
                                {
                                    string stFirst = (ColTmp.Donnee as string);
                                    // Splits at the first space or dash into at most two parts. A
                                    // head that is not numeric counts as 0.
                                    string[] infoc1 = stFirst.Split(new char[] { ' ', '-' }, 2);
                                    double c1 = 0;
                                    try
                                    {
                                        c1 = Convert.ToDouble(infoc1[0]);
                                    }
                                    catch
                                    {
                                    }
                                    string sdoubleSuite = "";
                                    if (infoc1.Length > 1)
                                    {
                                        int offset = stFirst.IndexOf(' ');
                                        int offset2 = stFirst.IndexOf('-');
                                        // Picks whichever separator comes first. For "12-A B" the
                                        // dash (index 2) precedes the space (index 4), so the
                                        // suffix is "A B". For "12 A-B" it is "A-B".
                                        if (((offset >= 0 && offset2 >= 0) && (offset2 < offset)) || offset < 0)
                                        {
                                            offset = offset2;
                                        }
                                        sdoubleSuite = stFirst.Substring(offset + 1);
                                    }
                                    i = c1.CompareTo((Double)((Object[])ObjRec[j])[0]);
                                    // With equal heads, a string target suffix is matched as a
                                    // prefix. A numeric target is compared as a number when the
                                    // row suffix is numeric, and as text otherwise.
                                    if (i == 0)
                                    {
                                        if (((Object[])ObjRec[j])[1] is string)
                                        {
                                            i = this.CompareChaine(sdoubleSuite, (string)((Object[])ObjRec[j])[1]);
                                        }
                                        else
                                        {
                                            if (TemplateObjet.API.FormatString.IsNumeric(sdoubleSuite))
                                            {
                                                i = Convert.ToDouble(sdoubleSuite).CompareTo((Double)((Object[])ObjRec[j])[1]);
                                            }
                                            else
                                            {
                                                i = this.CompareChaine(sdoubleSuite, Convert.ToString(((Object[])ObjRec[j])[1]));
                                            }
                                        }
                                    }
                                }
                                break;
                            case ColumnCasing.Monnaie:
                                {
                                    int c1 = 0;
                                    try
                                    {
                                        // This reads key j of the row and of the typed values.
                                        // Any conversion failure leaves 0.
                                        object valeur = ColTmp.Donnee is Object[] ? ((Object[])ColTmp.Donnee)[0] : ColTmp.Donnee;
                                        // A row value that is an array contributes its first
                                        // element. Convert.ToInt32 rounds doubles, so 12.7 gives
                                        // 13, while the string "12.7" fails and gives 0.
                                        c1 = Convert.ToInt32(valeur);
                                    }
                                    catch
                                    {
                                    }
                                    int c2 = 0;
                                    try
                                    {
                                        // The target goes through the same conversion, and a
                                        // failure also gives 0.
                                        c2 = Convert.ToInt32((ObjRec[j]));
                                    }
                                    catch
                                    {
                                    }
                                    i = c1.CompareTo(c2);
                                }
                                break;
                            default:
                                // A null row value is replaced by "" in the stored key, so the
                                // string comparison below always has text.
                                if (ColTmp.Donnee == null)
                                {
                                    ColTmp.Donnee = "";
                                }
                                // The row text is upper-cased but the target is not, so a target
                                // containing lower-case letters cannot prefix-match.
                                i = this.CompareChaine(Convert.ToString(ColTmp.Donnee).ToUpper(), (string)ObjRec[j]);
                                break;
                        }
                        // The first key that differs decides. Its sign is flipped for descending
                        // keys.
                        if (i != 0)
                        {
                            if (ColTmp.OrdreCroissant)
                                return i;
                            else
                                return -i;
                        }
                    }
                }
                // All target keys matched but the row has more keys, so the row sorts after the
                // target. With target ["A"] and row keys ["A","B"] the result is 1.
                if (ObjRec.Length < ListInfo.Count)
                    return 1;
                return i;

            }
            /// <summary>
            /// Treats s2 as a prefix: any s1 that starts with s2 compares equal. Otherwise the
            /// culture-sensitive CompareTo decides. "DUPONT" against "DUP" gives 0, while "DUPONT"
            /// against "DUR" is negative.
            /// </summary>
            private int CompareChaine(string s1, string s2)
            {
                // An empty s2 skips the prefix test, so any non-empty s1 compares greater than it.
                if (s2 != "")
                {
                    if (s1.CompareTo(s2) != 0)
                    {
                        // Regex.Escape lets s2 contain characters such as '.' or '(' and still be
                        // matched literally.
                        Regex unRegEx = new Regex(string.Format("^{0}(.*)$",
                            Regex.Escape(s2)));
                        if (unRegEx.IsMatch(s1))
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        return 0;
                    }
                }
                return s1.CompareTo(s2);
            }
        }

        /// <summary>
        /// Orders rows by the columns whose header shows a sort state, then by each row's reference
        /// field. Building an instance resets the list's search columns and records in Diff whether
        /// they changed.
        /// </summary>
        public class myReverserClass : IComparer
        {
            /// <summary>
            /// Snapshot of a BColumnHeader's sort and display settings at construction time. Later
            /// changes to the header are not reflected. It also serves as the IDonneeTransform
            /// passed to formatText.
            /// </summary>
            public class ColonneTri : IDonneeTransform
            {
                public readonly int Index;
                public readonly ColumnCasing FormatChamp;
                public int ImageIndex;
                public readonly ProcedureFormatage.PTransform procStyle;
                public readonly bool CheckBox;
                public string Nom;
                public bool Visible;
                public int PosIndex;
                public int SauvWidth;
                public bool AutoTrie;
                private object _ContextAffichage;
                public bool NonVisible;
                public object ContextAffichage
                {
                    get
                    {
                        return _ContextAffichage;
                    }
                }
                public ColonneTri(BColumnHeader BColumnHeader)
                {
                    Index = BColumnHeader.Index;
                    FormatChamp = BColumnHeader.FormatChamp;
                    ImageIndex = BColumnHeader.ImageIndex;
                    procStyle = BColumnHeader.procStyle;
                    CheckBox = BColumnHeader.CheckBox;
                    Nom = BColumnHeader.Text;
                    PosIndex = BColumnHeader.PosIndex;
                    // Visible is stored as the negation of IsCacher().
                    Visible = !BColumnHeader.IsCacher();
                    SauvWidth = BColumnHeader.SauvWidth;
                    AutoTrie = BColumnHeader.AutoTrie;
                    _ContextAffichage = BColumnHeader.ContextAffichage;
                    NonVisible = BColumnHeader.NonVisible;
                }
                /// <summary>
                /// Leaves the readonly fields at their defaults: Index 0, the enum's default
                /// FormatChamp, and null procStyle.
                /// </summary>
                public ColonneTri()
                {
                }
            }

            /// <summary>
            /// Captured at construction. Compare reads the search columns from _List on each call
            /// instead of keeping its own copy.
            /// </summary>
            ListColumnHeader Columns;
            BListView _List;
            bool _Diff;
            /// <summary>
            /// True when the rebuilt search columns differ from the ones in place before this
            /// instance was created.
            /// </summary>
            public bool Diff
            {
                get { return _Diff; }
            }

            /// <summary>
            /// The rebuild and comparison run under a lock on ColonnesRecherche, which the search
            /// comparer also locks.
            /// </summary>
            public myReverserClass(BListView list)
            {
                lock (list.ColonnesRecherche)
                {
                    _List = list;
                    Columns = list.Columns;
                    List<ORecherche> orig = new List<ORecherche>();
                    orig.AddRange(list.ColonnesRecherche);
                    // The old entries are kept in orig before clearing, so they can be compared
                    // with the rebuilt ones.
                    list.ColonnesRecherche.Clear();
                    foreach (BColumnHeader unecolon in Columns)
                    {
                        // Only auto-sorted columns that are not NonVisible and not hidden take
                        // part. ImageIndex 0 adds an ascending key, 1 a descending one, and any
                        // other value adds none.
                        if (unecolon.AutoTrie && !unecolon.NonVisible)
                        {
                            if (unecolon.ImageIndex == 0 && !unecolon.IsCacher())
                                list.ColonnesRecherche.Add(new ORecherche(new ColonneTri(unecolon), true));
                            else if (unecolon.ImageIndex == 1 && !unecolon.IsCacher())
                                list.ColonnesRecherche.Add(new ORecherche(new ColonneTri(unecolon), false));
                        }
                    }
                    // A different count is enough to mark a change, and the remaining checks are
                    // skipped.
                    if (list.ColonnesRecherche.Count != orig.Count)
                    {
                        _Diff = true;
                        return;
                    }
                    for (int i = 0; i < list.ColonnesRecherche.Count; i++)
                    {
                        // Entries are compared pairwise in order. The ColonneTri objects are
                        // compared with ==, which is reference equality for this class since it
                        // declares no operator.
                        if (orig[i].ColonneRecherche != list.ColonnesRecherche[i].ColonneRecherche ||
                            orig[i].OrdreCroissant != list.ColonnesRecherche[i].OrdreCroissant)
                        {
                            _Diff = true;
                            return;
                        }
                    }
                    _Diff = false;
                }
            }

            int IComparer.Compare(object x, object y)
            {
                // While Sortie is set, every pair compares equal, so sorting leaves the order to
                // the sort algorithm.
                if (_List.Sortie)
                    return 0;
                BListViewItem itemx = (BListViewItem)x;
                BListViewItem itemy = (BListViewItem)y;

                int InfoComparaison = 0;
                //Les sens de recherches sont les meme de l'autre coté;
                for (int i = 0; i < _List.ColonnesRecherche.Count; i++)
                {
                    // Search columns are applied in collection order. The first column that gives
                    // a non-zero result decides.
                    ColonneTri ColTmp = _List.ColonnesRecherche[i].ColonneRecherche;
                    switch (ColTmp.FormatChamp)
                    {
                        case ColumnCasing.Entier:
                        case ColumnCasing.EntierEspace:
                            // When either cell's Int64 read throws, both cells are compared by
                            // their formatted text instead.
                            try
                            {
                                Int64 c1 = itemx.data[ColTmp.Index].Int64;
                                Int64 c2 = itemy.data[ColTmp.Index].Int64;
                                InfoComparaison = c1.CompareTo(c2);
                            }
                            catch
                            {
                                // The text fallback uses culture-sensitive string.Compare, so "10"
                                // sorts before "9".
                                InfoComparaison = string.Compare(itemx.data[ColTmp.Index].formatText(ColTmp), itemy.data[ColTmp.Index].formatText(ColTmp));
                            }
                            break;

                        case ColumnCasing.Double:
                        case ColumnCasing.DoubleEspace:
                        case ColumnCasing.Money:
                        case ColumnCasing.MoneyEspace:
                            try
                            {
                                double c1 = Convert.ToDouble(itemx.data[ColTmp.Index].donnee);
                                double c2 = Convert.ToDouble(itemy.data[ColTmp.Index].donnee);
                                InfoComparaison = c1.CompareTo(c2);
                            }
                            catch
                            {
                                InfoComparaison = string.Compare(itemx.data[ColTmp.Index].formatText(ColTmp), itemy.data[ColTmp.Index].formatText(ColTmp));
                            }
                            break;
                        case ColumnCasing.Date:
                        case ColumnCasing.MoisAnnee:
                            {
                                // Date reads have no try, and only the day is compared. DateTime
                                // and Heure keys below compare the full value or just the time of
                                // day.
                                DateTime Date1 = itemx.data[ColTmp.Index].DateTime;
                                DateTime Date2 = itemy.data[ColTmp.Index].DateTime;
                                InfoComparaison = Date1.Date.CompareTo(Date2.Date);
                            }
                            break;
                        case ColumnCasing.DateTime:
                        case ColumnCasing.DateTimeSeconde:
                            {
                                DateTime Date1 = itemx.data[ColTmp.Index].DateTime;
                                DateTime Date2 = itemy.data[ColTmp.Index].DateTime;
                                InfoComparaison = Date1.CompareTo(Date2);
                            }
                            break;
                        case ColumnCasing.Heure:
                            {

                                DateTime Date1 = itemx.data[ColTmp.Index].DateTime;
                                DateTime Date2 = itemy.data[ColTmp.Index].DateTime;
                                InfoComparaison = Date1.TimeOfDay.CompareTo(Date2.TimeOfDay);
                            }
                            break;
                        // Amounts come from the first element of each cell's Donnees. A failed
                        // conversion on either side falls back to comparing formatted text.
                        case ColumnCasing.Devis:
                            {   //comparaison par valeur de devis
                                try
                                {
                                    decimal fff = 0;
                                    fff = Convert.ToDecimal(itemx.data[ColTmp.Index].Donnees[0]);
                                    decimal ggg = 0;
                                    ggg = Convert.ToDecimal(itemy.data[ColTmp.Index].Donnees[0]);
                                    InfoComparaison = fff.CompareTo(ggg);
                                }
                                catch
                                {
                                    InfoComparaison = string.Compare(itemx.data[ColTmp.Index].formatText(ColTmp), itemy.data[ColTmp.Index].formatText(ColTmp));
                                }
                            }
                            break;
                        case ColumnCasing.Code:
                            {
                                // Both formatted texts are trimmed, then split at the first space
                                // or dash. "10-B" against "9-Z" compares 10 with 9, so it sorts
                                // numerically, unlike plain text.
                                string[] infoc1 = itemx.data[ColTmp.Index].formatText(ColTmp).Trim().Split(new char[] { ' ', '-' }, 2);
                                string[] infoc2 = itemy.data[ColTmp.Index].formatText(ColTmp).Trim().Split(new char[] { ' ', '-' }, 2);
                                try
                                {
                                    double c1 = 0;
                                    // An empty head counts as 0. A non-numeric head such as "AB"
                                    // throws and sends the pair to the full-text fallback.
                                    if (infoc1[0] != "")
                                    {
                                        c1 = Convert.ToDouble(infoc1[0]);
                                    }
                                    double c2 = 0;
                                    if (infoc2[0] != "")
                                    {
                                        c2 = Convert.ToDouble(infoc2[0]);
                                    }
                                    InfoComparaison = c1.CompareTo(c2);
                                    // Suffixes are compared only when both codes have one. "5" and
                                    // "5-A" are therefore equal on this column.
                                    if (InfoComparaison == 0 && infoc1.Length > 1 && infoc2.Length > 1)
                                    {
                                        InfoComparaison = infoc1[1].CompareTo(infoc2[1]);
                                    }
                                }
                                catch
                                {
                                    InfoComparaison = string.Compare(itemx.data[ColTmp.Index].formatText(ColTmp), itemy.data[ColTmp.Index].formatText(ColTmp));
                                }
                            }
                            break;
                        // Reads the first element of Donnees as Int64. DBNull or any conversion
                        // failure counts as 0.
                        case ColumnCasing.Monnaie:
                            {
                                long c1 = 0;
                                try
                                {
                                    Object tmpVal = itemx.data[ColTmp.Index].Donnees[0];
                                    if (tmpVal != DBNull.Value)
                                        c1 = Convert.ToInt64(tmpVal);
                                }
                                catch
                                {
                                }
                                long c2 = 0;
                                try
                                {
                                    if (itemy.data[ColTmp.Index].Donnees[0] != DBNull.Value)
                                        c2 = Convert.ToInt64(itemy.data[ColTmp.Index].Donnees[0]);
                                }
                                catch
                                {
                                }
                                InfoComparaison = c1.CompareTo(c2);
                            }
                            break;
                        default:
                            InfoComparaison = string.Compare(itemx.data[ColTmp.Index].formatText(ColTmp), itemy.data[ColTmp.Index].formatText(ColTmp));
                            break;
                    }
                    // The header's current ImageIndex sets the direction: 0 keeps the result and 1
                    // negates it. A non-zero result under any other ImageIndex is ignored and the
                    // next column is tried.
                    if (ColTmp.ImageIndex == 0)
                    {
                        if (InfoComparaison != 0)
                        {
                            return InfoComparaison;
                        }
                    }
                    else if (ColTmp.ImageIndex == 1)
                    {
                        if (InfoComparaison != 0)
                            return -InfoComparaison;
                    }
                }
                {
                    // Rows that tie on every sort column are ordered by their reference field when
                    // both values are IComparable.
                    IComparable DataTagDeLaLine1 = _List.GetChampDeReference(itemx) as IComparable;
                    IComparable DataTagDeLaLine2 = _List.GetChampDeReference(itemy) as IComparable;
                    if (DataTagDeLaLine1 != null && DataTagDeLaLine2 != null)
                    {
                        // A CompareTo that throws leaves InfoComparaison as the last column gave
                        // it, which is usually 0.
                        try
                        {
                            InfoComparaison = DataTagDeLaLine1.CompareTo(DataTagDeLaLine2);
                        }
                        catch
                        {
                        }
                    }
                }
                // With no sort columns and no comparable reference fields, the result is 0 and the
                // rows count as equal.
                return InfoComparaison;
            }
        }

    }//End Class

}
