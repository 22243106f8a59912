/*
 * Draws a list's header and rows and turns mouse and keyboard input into list actions, reading all
 * layout and data from the owning BListView: its visible rows (_Visibles), the scroll bar value as
 * the first shown row, the row height and the columns. _Colonnes computes each shown column's left
 * edge from DecalageX, and painting and hit testing (LigneA, _ColonneA, RectangleCase) all rest on
 * that one computation, so they agree on where things are. A mouse press records state (the column
 * being resized or moved, the press point, the drag flag) that mouse move and mouse up then read
 * and clear. Check changes, including the tree propagation in Coche, are announced through the two
 * events after the cells are updated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Listes
{
    /// <summary>
    /// The drawing surface of a BListView: the header, the rows (check boxes, tree glyphs, styles)
    /// and what the mouse and keyboard do on them.
    /// </summary>
    internal partial class BListViewPanel : Panel
    {
        /// <summary>
        /// Width in pixels of one tree level; the expand glyph sits in the last Indentation pixels
        /// before a tree cell's content.
        /// </summary>
        private const int Indentation = 16;
        /// <summary>
        /// Side in pixels of the square check box or radio button drawn in a cell.
        /// </summary>
        private const int TailleCase = 13;
        private readonly BListView _Liste;
        /// <summary>
        /// When false the header takes no height, so HauteurEntete is 0 and rows start at the top.
        /// </summary>
        internal bool HeaderVisible = true;
        /// <summary>
        /// Added to every column's left edge in _Colonnes; a negative value shifts all columns to
        /// the left.
        /// </summary>
        internal int DecalageX;
        /// <summary>
        /// Row under the mouse, painted with the pre-selection colour; kept up to date by
        /// OnMouseMove and cleared by OnMouseLeave.
        /// </summary>
        internal BListViewItem Survol;
        internal BColumnHeader SurvolColonne;
        /// <summary>
        /// Column whose right edge is being dragged; set by a press within 3 pixels of that edge
        /// and cleared on mouse up.
        /// </summary>
        private BColumnHeader _Redimensionne;
        /// <summary>
        /// Mouse X and column width when the resize began; the new width is the start width plus
        /// the horizontal distance moved.
        /// </summary>
        private int _RedimX, _RedimLargeur;
        /// <summary>
        /// Header column pressed while ColumnMove is on; on release it is either sorted (a click)
        /// or moved onto the column under the mouse.
        /// </summary>
        private BColumnHeader _Deplace;
        /// <summary>
        /// Press location, used to tell a click from a drag by a 4-pixel threshold.
        /// </summary>
        private Point _Appui;
        /// <summary>
        /// Set once a row drag has started, so DebutGlisse is called at most once per press.
        /// </summary>
        private bool _Glisse;
        /// <summary>
        /// Items index of the last plainly clicked row, the fixed end of a Shift-click range; -1
        /// until such a click.
        /// </summary>
        private int _Ancre = -1;

        /// <summary>
        /// Raised by AnnonceCoche with the rows whose check changed, for tree and plain columns
        /// alike.
        /// </summary>
        public event EventHandler<EventArgsCheckBox> EvCheckBoxChange;
        /// <summary>
        /// Raised only for the tree column, with the ticked row, its whole subtree and each parent
        /// whose state changed.
        /// </summary>
        public event EventHandler<EventArgsCheckBox> EvTreeCheckBoxChange;

        public BListViewPanel(BListView Liste)
        {
            _Liste = Liste;
            // Double buffering with user painting lets OnPaint redraw the whole surface without
            // flicker; Selectable lets the panel take focus for keys, ResizeRedraw repaints on a
            // size change.
            DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            TabStop = true;
        }

        internal int HauteurEntete
        {
            get
            {
                // Header height is TailleHeader, plus TailleSupHeader as soon as any column has a
                // non-empty upper title, to make room for the grouped titles. E.g. 20 and 16 give
                // 36 with one upper title, else 20.
                if (!HeaderVisible)
                    return 0;
                foreach (BColumnHeader c in _Liste.Columns)
                {
                    if (c.TitreSuperieur.Length > 0)
                        return _Liste.TailleHeader + _Liste.TailleSupHeader;
                }
                return _Liste.TailleHeader;
            }
        }

        internal int LignesAffichables
        {
            // Whole rows that fit below the header, rounded down and never negative. Client height
            // 200, header 20, rows 18 give (200-20)/18 = 10.
            get { return Math.Max(0, (ClientSize.Height - HauteurEntete) / _Liste.Tailleligne); }
        }

        /// <summary>The shown columns in display order, with their left edge.</summary>
        private List<KeyValuePair<int, BColumnHeader>> _Colonnes()
        {
            List<KeyValuePair<int, BColumnHeader>> l = new List<KeyValuePair<int, BColumnHeader>>();
            // Columns follow OriginalOrder and hidden ones are skipped, so they take no width.
            // With DecalageX 0 and shown widths 50 and 80, the edges are 0 and 50.
            int x = DecalageX;
            foreach (BColumnHeader c in _Liste.Columns.OriginalOrder)
            {
                if (!c.Affichee)
                    continue;
                l.Add(new KeyValuePair<int, BColumnHeader>(x, c));
                x += c.Width;
            }
            return l;
        }

        internal BListViewItem LigneA(int Y)
        {
            if (Y < HauteurEntete)
                return null;
            // Rows below the header count from the scroll bar value: header 20, rows 18, scroll
            // value 5 and Y=60 give 40/18+5 = 7. Null on the header or past the last visible row.
            int r = (Y - HauteurEntete) / _Liste.Tailleligne + _Liste.bvScrollBar.Value;
            return r >= 0 && r < _Liste._Visibles.Count ? _Liste._Visibles[r] : null;
        }

        private BColumnHeader _ColonneA(int X)
        {
            foreach (KeyValuePair<int, BColumnHeader> c in _Colonnes())
            {
                // A column owns the half-open span from its left edge to left plus width; X
                // outside every span gives null.
                if (X >= c.Key && X < c.Key + c.Value.Width)
                    return c.Value;
            }
            return null;
        }

        internal Rectangle RectangleCase(BListViewItem Item, BColumnHeader Colonne)
        {
            // Row position is the index in _Visibles less the scroll value, so a row scrolled out
            // above gets a negative rank and a Y above the header. Empty when the column is not
            // shown.
            int r = _Liste._Visibles.IndexOf(Item) - _Liste.bvScrollBar.Value;
            foreach (KeyValuePair<int, BColumnHeader> c in _Colonnes())
            {
                if (c.Value == Colonne)
                    return new Rectangle(c.Key, HauteurEntete + r * _Liste.Tailleligne, c.Value.Width, _Liste.Tailleligne);
            }
            return Rectangle.Empty;
        }

        /// <summary>Left edge of the cell's content: after the tree indentation and glyph.</summary>
        private int _Retrait(BListViewItem Item, BColumnHeader Colonne)
        {
            // In the tree column a row at level N gets N+1 indentations, N for depth and one for
            // the glyph: level 0 gives 16, level 2 gives 48. Other columns get none.
            return Colonne == _Liste.TreeColumn ? Item.Niveau * Indentation + Indentation : 0;
        }

        private Rectangle _RectangleCoche(Rectangle Case, int Retrait, BColumnHeader Colonne)
        {
            // The box is centred vertically; it is left aligned after the indentation by default,
            // while centre and right alignments place it in the whole cell, ignoring the
            // indentation.
            int y = Case.Top + (Case.Height - TailleCase) / 2;
            int x = Case.Left + Retrait + 2;
            if (Colonne.CheckAlign == ContentAlignment.MiddleCenter || Colonne.CheckAlign == ContentAlignment.TopCenter || Colonne.CheckAlign == ContentAlignment.BottomCenter)
                x = Case.Left + (Case.Width - TailleCase) / 2;
            else if (Colonne.CheckAlign == ContentAlignment.MiddleRight || Colonne.CheckAlign == ContentAlignment.TopRight || Colonne.CheckAlign == ContentAlignment.BottomRight)
                x = Case.Right - TailleCase - 2;
            return new Rectangle(x, y, TailleCase, TailleCase);
        }

        private static TextFormatFlags _Alignement(ContentAlignment a)
        {
            // Text is always vertically centred on one line, cut with an ellipsis and with & drawn
            // as is; only the horizontal part of the alignment counts, so Top and Bottom variants
            // behave like Middle.
            TextFormatFlags f = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            if (a == ContentAlignment.MiddleRight || a == ContentAlignment.TopRight || a == ContentAlignment.BottomRight)
                f |= TextFormatFlags.Right;
            else if (a == ContentAlignment.MiddleCenter || a == ContentAlignment.TopCenter || a == ContentAlignment.BottomCenter)
                f |= TextFormatFlags.HorizontalCenter;
            return f;
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // A size change alters how many rows fit, so the list is asked to refresh before the
            // repaint.
            _Liste._Rafraichir();
        }

        #region Dessin

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Clearing with the second line colour gives that colour to the space below the last
            // row.
            g.Clear(_Liste.BackColor_ligne2);
            List<KeyValuePair<int, BColumnHeader>> colonnes = _Colonnes();
            int h = _Liste.Tailleligne;
            int y = HauteurEntete;
            using (Pen grille = new Pen(_Liste.ColorGrille))
            {
                // Rows are drawn from the first scrolled one until they run out or reach the
                // bottom; y ends just past the last row drawn, which bounds the vertical grid
                // lines.
                for (int r = _Liste.bvScrollBar.Value; r < _Liste._Visibles.Count && y < ClientSize.Height; r++, y += h)
                {
                    BListViewItem item = _Liste._Visibles[r];
                    // The row above feeds VideSiDouble; for the first shown row it is the row
                    // scrolled out above, null only for row 0.
                    BListViewItem precedent = r > 0 ? _Liste._Visibles[r - 1] : null;
                    _DessineLigne(g, item, precedent, r, y, colonnes, grille);
                }
                foreach (KeyValuePair<int, BColumnHeader> c in colonnes)
                    g.DrawLine(grille, c.Key + c.Value.Width - 1, HauteurEntete, c.Key + c.Value.Width - 1, y);
            }
            // The header is drawn last, over anything painted in its area.
            if (HeaderVisible)
                _DessineEntete(g, colonnes);
        }

        private void _DessineLigne(Graphics g, BListViewItem Item, BListViewItem Precedent, int Rang, int Y, List<KeyValuePair<int, BColumnHeader>> Colonnes, Pen Grille)
        {
            // Selected and RechercheEnAttente hold Items indexes, not _Visibles positions, hence
            // IndexOf on Items.
            int index = _Liste.Items.IndexOf(Item);
            // A row counts as chosen when it is selected, is the search's pending row, is
            // multi-selected or is reported by EstCoche.
            bool choisi = index == _Liste.Selected || index == _Liste.RechercheEnAttente || _Liste.IsMultiSelected(Item) || _Liste.EstCoche(Item);
            // Background priority: chosen, then hovered, then the second colour on odd ranks when
            // UneLigneSur_2 is set, else the first colour.
            Color fond = choisi ? _Liste.ColorSelectFond : (Item == Survol ? _Liste.ColorPreSelectFond
                : (_Liste.UneLigneSur_2 && Rang % 2 == 1 ? _Liste.BackColor_ligne2 : _Liste.BackColor_ligne1));
            // Text colour alternates by rank whatever UneLigneSur_2 says.
            Color texte = Rang % 2 == 1 ? _Liste.ForeColor_ligne2 : _Liste.ForeColor_ligne1;
            Rectangle ligne = new Rectangle(0, Y, ClientSize.Width, _Liste.Tailleligne);
            using (SolidBrush b = new SolidBrush(fond))
                g.FillRectangle(b, ligne);
            foreach (KeyValuePair<int, BColumnHeader> c in Colonnes)
            {
                BColumnHeader col = c.Value;
                int i = col.Index;
                // Columns with no cell in this row are skipped: negative index, no data, or index
                // past the row's cells.
                if (i < 0 || Item.data == null || i >= Item.data.Length)
                    continue;
                BListViewModule m = Item.data[i];
                Rectangle rc = new Rectangle(c.Key, Y, col.Width, _Liste.Tailleligne);
                Color fc = texte;
                Color ft = col._ColorFix ? col.ColForeColor : fc;
                Font police = col.ColFont;
                // The cell's Apparence picks a style in StyleCase; a value out of range means no
                // style.
                BStyle s = m.Apparence >= 0 && m.Apparence < _Liste.StyleCase.Count ? _Liste.StyleCase[m.Apparence] : null;
                if (s != null)
                {
                    // Unless ColorStyleDefaut is set, a style fill replaces the row background for
                    // the cell, with the selected variant on chosen rows; Color.Empty means no
                    // fill.
                    if (!s.ColorStyleDefaut && !choisi && s.BackColor != Color.Empty)
                    {
                        using (SolidBrush b = new SolidBrush(s.BackColor))
                            g.FillRectangle(b, rc);
                    }
                    if (!s.ColorStyleDefaut && choisi && s.SelectBackColor != Color.Empty)
                    {
                        using (SolidBrush b = new SolidBrush(s.SelectBackColor))
                            g.FillRectangle(b, rc);
                    }
                    // Unless EcritureStyleDefaut is set, the style's colour and font win, even
                    // over a column's fixed colour.
                    if (!s.EcritureStyleDefaut)
                    {
                        ft = choisi ? s.SelectForeColor : s.ForeColor;
                        police = choisi ? s.SelectFont : s.Font;
                    }
                    if (s.CadreColor != Color.Empty && s.Bordure != AnchorStyles.None)
                    {
                        using (Pen p = new Pen(s.CadreColor))
                        {
                            // Each side named in Bordure is drawn inside the cell, the right and
                            // bottom lines one pixel in from the edge.
                            if ((s.Bordure & AnchorStyles.Top) != 0) g.DrawLine(p, rc.Left, rc.Top, rc.Right - 1, rc.Top);
                            if ((s.Bordure & AnchorStyles.Bottom) != 0) g.DrawLine(p, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
                            if ((s.Bordure & AnchorStyles.Left) != 0) g.DrawLine(p, rc.Left, rc.Top, rc.Left, rc.Bottom - 1);
                            if ((s.Bordure & AnchorStyles.Right) != 0) g.DrawLine(p, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
                        }
                    }
                }
                int retrait = _Retrait(Item, col);
                // Tree rows with children get a 9-pixel box in the glyph zone: a minus when open,
                // plus a vertical bar making a plus when closed.
                if (col == _Liste.TreeColumn && Item._Childs.Count > 0)
                {
                    Rectangle glyphe = new Rectangle(rc.Left + retrait - Indentation + 3, rc.Top + (rc.Height - 9) / 2, 9, 9);
                    g.FillRectangle(Brushes.White, glyphe);
                    g.DrawRectangle(Pens.Gray, glyphe);
                    g.DrawLine(Pens.Black, glyphe.Left + 2, glyphe.Top + 4, glyphe.Right - 2, glyphe.Top + 4);
                    if (!Item._Ouvert)
                        g.DrawLine(Pens.Black, glyphe.Left + 4, glyphe.Top + 2, glyphe.Left + 4, glyphe.Bottom - 2);
                }
                // Content starts after the indentation and is pushed right by a check box in the
                // left half of the cell and by an image.
                int xTexte = rc.Left + retrait;
                if (col.CheckBox)
                {
                    Rectangle coche = _RectangleCoche(rc, retrait, col);
                    ButtonState etat = m.Check == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal;
                    // Indeterminate shows as a checked but inactive box, the mixed look.
                    if (m.Check == CheckState.Indeterminate)
                        etat = ButtonState.Checked | ButtonState.Inactive;
                    if (col.CheckRond)
                        ControlPaint.DrawRadioButton(g, coche, etat | ButtonState.Flat);
                    else
                        ControlPaint.DrawCheckBox(g, coche, etat | ButtonState.Flat);
                    // Only a box in the left half pushes the text; a centred or right box leaves
                    // the text start where it was.
                    if (coche.Left - rc.Left < rc.Width / 2)
                        xTexte = coche.Right + 2;
                }
                if (s != null && s.Image != null)
                {
                    // A style image is drawn at most the row height in each direction and takes a
                    // row-height-wide slot; without one, a valid ImageIndex draws from
                    // SmallImageList at its own size.
                    g.DrawImage(s.Image, xTexte + 1, rc.Top + (rc.Height - Math.Min(s.Image.Height, rc.Height)) / 2, Math.Min(s.Image.Width, rc.Height), Math.Min(s.Image.Height, rc.Height));
                    xTexte += rc.Height + 2;
                }
                else if (s != null && s.ImageIndex >= 0 && _Liste.SmallImageList != null && s.ImageIndex < _Liste.SmallImageList.Images.Count)
                {
                    _Liste.SmallImageList.Draw(g, xTexte + 1, rc.Top + (rc.Height - _Liste.SmallImageList.ImageSize.Height) / 2, s.ImageIndex);
                    xTexte += _Liste.SmallImageList.ImageSize.Width + 2;
                }
                string t = m.formatText(col);
                // VideSiDouble blanks a value whose formatted text equals the row above's in the
                // same column, so a run of one value shows only once.
                if (col.VideSiDouble && Precedent != null && i < Precedent.data.Length && Precedent.data[i].formatText(col) == t)
                    t = "";
                // The text box keeps 2 pixels of margin on each side and its width cannot go below
                // zero when the content is pushed past the cell.
                Rectangle rt = new Rectangle(xTexte + 2, rc.Top, Math.Max(0, rc.Right - xTexte - 4), rc.Height);
                TextRenderer.DrawText(g, t, police, rt, ft, _Alignement(col.ColAlign));
            }
            if (_Liste.GrillHorizontal)
                g.DrawLine(Grille, 0, Y + _Liste.Tailleligne - 1, ClientSize.Width, Y + _Liste.Tailleligne - 1);
            // The selected row gets an outline across its full width, drawn over its cells.
            if (index == _Liste.Selected)
            {
                using (Pen p = new Pen(_Liste.ColorSelectContour))
                    g.DrawRectangle(p, 0, Y, ClientSize.Width - 1, _Liste.Tailleligne - 1);
            }
        }

        private void _DessineEntete(Graphics g, List<KeyValuePair<int, BColumnHeader>> Colonnes)
        {
            // haut is the upper-title band height, TailleSupHeader when some column has an upper
            // title and 0 otherwise, which turns the grouping pass off.
            int haut = HauteurEntete - _Liste.TailleHeader;
            g.FillRectangle(SystemBrushes.Control, 0, 0, ClientSize.Width, HauteurEntete);
            string titre = null;
            int debutTitre = 0;
            // Runs one step past the last column (k equal to Count) only to close and draw the
            // last group.
            for (int k = 0; k <= Colonnes.Count; k++)
            {
                string t = k < Colonnes.Count ? Colonnes[k].Value.TitreSuperieur : null;
                // When the upper title changes, the group that ended is drawn from debutTitre to
                // the left edge of column k, or to the right edge of the last column at the end,
                // and a new group starts there.
                if (haut > 0 && t != titre)
                {
                    int fin = k < Colonnes.Count ? Colonnes[k].Key : (Colonnes.Count > 0 ? Colonnes[k - 1].Key + Colonnes[k - 1].Value.Width : 0);
                    // Groups of columns with an empty or null upper title are not drawn.
                    if (!string.IsNullOrEmpty(titre))
                    {
                        Rectangle rs = new Rectangle(debutTitre, 0, fin - debutTitre, haut);
                        TextRenderer.DrawText(g, titre, Colonnes[k - 1].Value.SFont, rs, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                        g.DrawRectangle(SystemPens.ControlDark, rs.Left, rs.Top, rs.Width - 1, rs.Height - 1);
                    }
                    titre = t;
                    debutTitre = fin;
                }
                if (k == Colonnes.Count)
                    break;
                BColumnHeader c = Colonnes[k].Value;
                Rectangle r = new Rectangle(Colonnes[k].Key, haut, c.Width, _Liste.TailleHeader);
                g.DrawLine(SystemPens.ControlDark, r.Right - 1, r.Top + 2, r.Right - 1, r.Bottom - 3);
                // ImageIndex 0 or 1 reserves 12 pixels on the right for a triangle, pointing up
                // for 0 and down for 1.
                int fleche = c.ImageIndex == 0 || c.ImageIndex == 1 ? 12 : 0;
                TextRenderer.DrawText(g, c.Text, c.Font, new Rectangle(r.Left + 3, r.Top, Math.Max(0, r.Width - 6 - fleche), r.Height), c.ForeColor, _Alignement(c.TextAlign));
                if (fleche > 0)
                {
                    int fx = r.Right - 12, fy = r.Top + r.Height / 2;
                    Point[] p = c.ImageIndex == 0
                        ? new Point[] { new Point(fx, fy + 2), new Point(fx + 8, fy + 2), new Point(fx + 4, fy - 3) }
                        : new Point[] { new Point(fx, fy - 2), new Point(fx + 8, fy - 2), new Point(fx + 4, fy + 3) };
                    g.FillPolygon(SystemBrushes.ControlDarkDark, p);
                }
            }
            // Line along the header's bottom, separating it from the rows.
            g.DrawLine(SystemPens.ControlDark, 0, HauteurEntete - 1, ClientSize.Width, HauteurEntete - 1);
        }

        /// <summary>The total row: the sums of the numeric columns of the shown rows.</summary>
        internal void DessineTotal(Graphics g, Rectangle Zone)
        {
            using (SolidBrush b = new SolidBrush(_Liste.ColorFondTotal))
                g.FillRectangle(b, Zone);
            BListViewItem total = _Liste.LigneDeTotal();
            foreach (KeyValuePair<int, BColumnHeader> c in _Colonnes())
            {
                BListViewModule m = total.data[c.Value.Index];
                // Total cells with no value are skipped, leaving that column blank on the coloured
                // band.
                if (m.donnee == null)
                    continue;
                TextRenderer.DrawText(g, m.formatText(c.Value), c.Value.ColFont, new Rectangle(c.Key + 2, Zone.Top, c.Value.Width - 4, Zone.Height), _Liste.ColorTotal, _Alignement(c.Value.ColAlign));
            }
        }

        #endregion

        #region Souris et clavier

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Focus on any press lets the arrow keys then act on the list.
            Focus();
            _Appui = e.Location;
            _Glisse = false;
            // In the header a left press within 3 pixels of a column's right edge starts a resize;
            // otherwise, with ColumnMove on, it marks the column to move or sort on release.
            if (e.Y < HauteurEntete)
            {
                if (e.Button != MouseButtons.Left)
                    return;
                foreach (KeyValuePair<int, BColumnHeader> c in _Colonnes())
                {
                    int bord = c.Key + c.Value.Width;
                    if (Math.Abs(e.X - bord) <= 3)
                    {
                        _Redimensionne = c.Value;
                        _RedimX = e.X;
                        _RedimLargeur = c.Value.Width;
                        return;
                    }
                }
                _Deplace = _Liste.ColumnMove ? _ColonneA(e.X) : null;
                return;
            }
            BListViewItem item = LigneA(e.Y);
            BColumnHeader col = _ColonneA(e.X);
            // The column under the mouse becomes the active column even when no row is hit.
            if (col != null)
                _Liste.ActiveColumn = col;
            if (item == null)
                return;
            int index = _Liste.Items.IndexOf(item);
            if (e.Button == MouseButtons.Right)
            {
                // A right click may select the row first, then raises the list's right-click
                // handling.
                if (_Liste.SelectParClickDroit)
                    _Liste.Selected = index;
                bool annule = false;
                _Liste.OnRightClick(e.Location, ref annule);
                return;
            }
            if (e.Button != MouseButtons.Left)
                return;
            if (col != null)
            {
                Rectangle rc = RectangleCase(item, col);
                int retrait = _Retrait(item, col);
                // A press in the glyph zone, the Indentation pixels before the content, toggles
                // open and closed, then sets Items to itself so the list's setter runs again with
                // the new state.
                if (col == _Liste.TreeColumn && item._Childs.Count > 0 && e.X >= rc.Left + retrait - Indentation && e.X < rc.Left + retrait)
                {
                    item._Ouvert = !item._Ouvert;
                    _Liste.Items = _Liste.Items;
                    return;
                }
                // A press on the box only ticks it; the selection does not move.
                if (col.CheckBox && _RectangleCoche(rc, retrait, col).Contains(e.Location))
                {
                    Coche(item, col);
                    return;
                }
            }
            // Ctrl toggles this row in the multi-selection without moving the selection or the
            // anchor.
            if (_Liste.MultiSelect && (ModifierKeys & Keys.Control) != 0)
            {
                _Liste.BasculeMultiSelect(item);
                Invalidate();
                return;
            }
            // Shift rebuilds the multi-selection as the Items range between anchor and row: anchor
            // 3 and a click on 6 select 3 to 6. It needs an earlier plain click to set the anchor.
            if (_Liste.MultiSelect && (ModifierKeys & Keys.Shift) != 0 && _Ancre >= 0)
            {
                _Liste.AnnuleMultiSelect();
                int a = Math.Min(_Ancre, index), b = Math.Max(_Ancre, index);
                for (int i = a; i <= b; i++)
                    _Liste.BasculeMultiSelect(_Liste.Items[i]);
                Invalidate();
                return;
            }
            // A plain click clears any multi-selection, sets the anchor and selects the row.
            if (_Liste.MultiSelect)
                _Liste.AnnuleMultiSelect();
            _Ancre = index;
            _Liste.Selected = index;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_Redimensionne != null)
            {
                // While resizing the width follows the mouse with an 8-pixel minimum: start width
                // 100, start X 200, mouse at 170 gives 70.
                _Redimensionne.Width = Math.Max(8, _RedimLargeur + e.X - _RedimX);
                return;
            }
            // Split cursor over column edges in the header, where a press would start a resize.
            Cursor = e.Y < HauteurEntete && _BordProche(e.X) ? Cursors.VSplit : Cursors.Default;
            SurvolColonne = _ColonneA(e.X);
            BListViewItem s = LigneA(e.Y);
            // Repaints only when the hovered row changes.
            if (s != Survol)
            {
                Survol = s;
                Invalidate();
            }
            // A left drag over the rows of more than 4 pixels on either axis starts one drag, if
            // the list has drag targets and no column move is pending.
            if (e.Button == MouseButtons.Left && !_Glisse && _Deplace == null && _Liste.ADesGlisseurs && e.Y >= HauteurEntete
                && (Math.Abs(e.X - _Appui.X) > 4 || Math.Abs(e.Y - _Appui.Y) > 4))
            {
                _Glisse = true;
                _Liste.DebutGlisse();
            }
        }

        private bool _BordProche(int X)
        {
            foreach (KeyValuePair<int, BColumnHeader> c in _Colonnes())
            {
                // Same 3-pixel band that OnMouseDown uses to start a resize.
                if (Math.Abs(X - c.Key - c.Value.Width) <= 3)
                    return true;
            }
            return false;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_Redimensionne != null)
            {
                _Redimensionne = null;
                // The layout change is reported once at release, not on every move.
                _Liste._ChangementMiseEnPage();
                return;
            }
            if (_Deplace != null)
            {
                BColumnHeader cible = _ColonneA(e.X);
                BColumnHeader source = _Deplace;
                _Deplace = null;
                // A release within 4 pixels horizontally and still in the header is a click and
                // sorts if the header is clickable, Ctrl passed as a flag; otherwise the column
                // goes to the position of the column under the mouse in OriginalOrder.
                if (Math.Abs(e.X - _Appui.X) <= 4 && e.Y < HauteurEntete)
                {
                    if (_Liste.HeaderCliquable)
                        _Liste.TrieColonne(source, (ModifierKeys & Keys.Control) != 0);
                }
                else if (cible != null && cible != source)
                    _Liste.DeplaceColonne(source, _Liste.Columns.OriginalOrder.IndexOf(cible));
                return;
            }
            // Without ColumnMove no column is pending, so header clicks sort here on release.
            if (e.Y < HauteurEntete && e.Button == MouseButtons.Left && _Liste.HeaderCliquable && !_Liste.ColumnMove)
            {
                BColumnHeader c = _ColonneA(e.X);
                if (c != null)
                    _Liste.TrieColonne(c, (ModifierKeys & Keys.Control) != 0);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SurvolColonne = null;
            if (Survol != null)
            {
                Survol = null;
                Invalidate();
            }
        }

        /// <summary>A click on the rows is a click on the list.</summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            _Liste.Clic(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollBar v = _Liste.bvScrollBar;
            // Each wheel event moves three rows, up for a positive delta. The value stays between
            // Minimum and Maximum-LargeChange+1: Maximum 99, LargeChange 10 caps it at 90.
            int n = v.Value - Math.Sign(e.Delta) * 3;
            v.Value = Math.Max(v.Minimum, Math.Min(Math.Max(0, v.Maximum - v.LargeChange + 1), n));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Y < HauteurEntete)
                return;
            BListViewItem item = LigneA(e.Y);
            BColumnHeader col = _ColonneA(e.X);
            // On an editable column the cell edit is tried first; the row double click is raised
            // only if EditeCase returns false.
            if (item != null && col != null && col.ColonneEdit && _Liste.EditeCase(_Liste.Items.IndexOf(item), col.Index))
                return;
            if (item != null)
                _Liste.OnDoubleClickLigne();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow, page and Home/End keys are claimed as input keys so they reach OnKeyDown
            // rather than moving focus.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys already handled by a handler are left alone.
            if (!e.Handled)
                e.Handled = Touche(e.KeyCode);
        }

        /// <summary>Moves the selection, opens or closes a tree row, ticks a box (space) or edits (Enter).</summary>
        internal bool Touche(Keys Touche)
        {
            List<BListViewItem> v = _Liste._Visibles;
            if (v.Count == 0)
                return false;
            // Works in _Visibles positions; r is -1 when nothing valid is selected, so Down goes
            // to row 0 and Up is clamped to 0.
            int r = _Liste.SelectValide() ? v.IndexOf(_Liste.SelectedItem) : -1;
            // A page is one row less than what fits, at least 1, so one row stays in view: 10
            // fitting rows give 9.
            int page = Math.Max(1, LignesAffichables - 1);
            int n = r;
            switch (Touche)
            {
                case Keys.Up: n = r - 1; break;
                case Keys.Down: n = r + 1; break;
                case Keys.PageUp: n = r - page; break;
                case Keys.PageDown: n = r + page; break;
                case Keys.Home: n = 0; break;
                case Keys.End: n = v.Count - 1; break;
                case Keys.Left:
                case Keys.Right:
                    // Left closes and Right opens a selected tree row with children; otherwise
                    // false, so the key is not marked handled.
                    if (r >= 0 && _Liste.TreeColumn != null && v[r]._Childs.Count > 0)
                    {
                        v[r]._Ouvert = Touche == Keys.Right;
                        _Liste.Items = _Liste.Items;
                        return true;
                    }
                    return false;
                case Keys.Space:
                    if (r >= 0)
                    {
                        // Space ticks the first shown check-box column in OriginalOrder for the
                        // selected row.
                        foreach (BColumnHeader c in _Liste.Columns.OriginalOrder)
                        {
                            if (c.CheckBox && c.Affichee)
                            {
                                Coche(v[r], c);
                                return true;
                            }
                        }
                    }
                    return false;
                case Keys.Enter:
                    _Liste.EditPremiereCase();
                    return true;
                default:
                    return false;
            }
            // The target is clamped into the visible rows and turned back into an Items index: 5
            // visible rows, r=3 and a page of 9 give 12, clamped to 4.
            n = Math.Max(0, Math.Min(v.Count - 1, n));
            _Liste.Selected = _Liste.Items.IndexOf(v[n]);
            return true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Space is excluded because Touche uses it to tick boxes.
            if (!char.IsControl(e.KeyChar) && e.KeyChar != ' ')
            {
                // Typing in the rows goes to the search box.
                _Liste.Frappe(e.KeyChar);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Ticks or unticks a row's box. In the tree column the sub-rows follow and the parents
        /// become checked, unchecked or mixed.
        /// </summary>
        internal void Coche(BListViewItem Item, BColumnHeader Colonne)
        {
            int i = Colonne.Index;
            // Only Checked becomes Unchecked; Unchecked and Indeterminate both become Checked.
            CheckState n = Item.data[i].Check == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            List<BListViewItem> changes = new List<BListViewItem>();
            if (Colonne == _Liste.TreeColumn)
            {
                // The row and all its descendants take the new state; then each ancestor up the
                // _Node chain is recomputed from its direct children, Checked if all are,
                // Unchecked if all are, else Indeterminate. Children Checked and Unchecked give
                // Indeterminate.
                _CocheArbre(Item, i, n, changes);
                for (BListViewItem p = Item._Node; p != null; p = p._Node)
                {
                    bool tous = true, aucun = true;
                    foreach (BListViewItem f in p._Childs)
                    {
                        tous &= f.data[i].Check == CheckState.Checked;
                        aucun &= f.data[i].Check == CheckState.Unchecked;
                    }
                    CheckState e = tous ? CheckState.Checked : aucun ? CheckState.Unchecked : CheckState.Indeterminate;
                    // Only ancestors whose state really changes are recorded.
                    if (p.data[i].Check != e)
                    {
                        p.data[i].Check = e;
                        changes.Add(p);
                    }
                }
                // Repaint and AnnonceArbre for each changed row come before the events;
                // EvCheckBoxChange follows last with the same list.
                Invalidate();
                foreach (BListViewItem c in changes)
                    _Liste.AnnonceArbre(c);
                if (EvTreeCheckBoxChange != null)
                    EvTreeCheckBoxChange(this, new EventArgsCheckBox(changes, Colonne));
            }
            else
            {
                // Outside the tree column only this row's cell changes.
                Item.data[i].Check = n;
                changes.Add(Item);
                Invalidate();
            }
            AnnonceCoche(changes, Colonne);
        }

        private void _CocheArbre(BListViewItem Item, int Colonne, CheckState Etat, List<BListViewItem> Changes)
        {
            // Depth first: a row is recorded before its children, so changes lists a parent ahead
            // of its subtree.
            Item.data[Colonne].Check = Etat;
            Changes.Add(Item);
            foreach (BListViewItem f in Item._Childs)
                _CocheArbre(f, Colonne, Etat, Changes);
        }

        internal void AnnonceCoche(List<BListViewItem> Items, BColumnHeader Colonne)
        {
            // Raises EvCheckBoxChange with the given rows only when a handler is attached.
            if (EvCheckBoxChange != null)
                EvCheckBoxChange(this, new EventArgsCheckBox(Items, Colonne));
        }

        #endregion
    }
}
