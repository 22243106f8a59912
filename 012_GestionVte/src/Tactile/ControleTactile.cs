/*
 * Builds a touch keyboard panel from a collection of key descriptions. Each key becomes a button
 * sized in grid cells, and PosCarre finds it a free spot. The button's Tag holds a SendKeys
 * string: either CommandeKey as given or one assembled with ConvertKeys from recorded key codes.
 * Clicking a button replays its Tag through SendKeys, after rewriting digits and a few symbols
 * when Caps Lock is on. Each Build call clears the previous buttons and resizes the control to the
 * area they cover.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using logger ; 
using VegaControl ; 
using System.ComponentModel;
using System.Drawing.Drawing2D ; 

namespace GestionVte.Tactile
{
    public class ControleTactile : VUserControl
    {
        #region Panel des posiion dispo
        /// <summary>
        /// Occupancy grid for first-fit placement. Each row is a bool array of _Colonne cells, set
        /// to true where a button covers it. Rows are appended on demand, so the height is
        /// unbounded while the width stays fixed. One instance serves one Build call, and each
        /// placement depends on the ones made before it.
        /// </summary>
        class PosCarre
        {
            /// <summary>
            /// Row where PlaceDispo starts its scan. It is raised to the latest row found with no
            /// free cell, so rows above it are no longer scanned.
            /// </summary>
            int _Full;
            int _Colonne;
            List<bool[]> _ListCase = new List<bool[]>(); 
            public PosCarre(int Colonne)
            {
                _Colonne = Colonne;
            }

            /// <summary>
            /// Exchanges X and Y when Swap is true. PlaceDispo swaps both the block size and the
            /// result, so a horizontal keyboard is placed in a transposed grid where _Colonne
            /// bounds the height instead of the width.
            /// </summary>
            Point SwapPoint(Point p, bool Swap)
            {
                if (Swap)
                {
                    int i = p.X;
                    p.X = p.Y;
                    p.Y = i;
                }
                return p;
            }

            /// <summary>
            /// Returns the cell (column, row) where a block of Tailleblock cells is placed, and
            /// marks those cells as taken. Rows are scanned top-down from _Full and cells left to
            /// right, and the first free cell where the whole block fits wins. Example with 4
            /// columns, vertical: on the empty grid a 2x1 block gets (0,0) through the fallback
            /// below. A following 1x2 block is tried at row 0, column 2; column 2 of row 1 is also
            /// free, so it gets (2,0).
            /// </summary>
            public Point PlaceDispo(Point Tailleblock, bool vertical)
            {
                Tailleblock = SwapPoint(Tailleblock, !vertical);
                // A block wider than the grid width can never fit; it is reported at (0, 0)
                // without reserving any cell, so it may overlap other buttons.
                if (Tailleblock.X > _Colonne)
                    return new Point(0, 0);
                for (int j = _Full; j < _ListCase.Count; j++)
                {
                    // Stays true only if the row has no free cell at all, which lets _Full move
                    // past it.
                    bool bfull = true;
                    bool[] Ligne = _ListCase[j];
                    for (int i = 0; i < Ligne.Length; i++)
                    {
                        if (Ligne[i] == false)
                        {
                            bool bValide = true;
                            bfull = false;
                            for (int ix = 0; ix < Tailleblock.X; ix++)
                                for (int iy = 0; iy < Tailleblock.Y; iy++)
                                {
                                    // A block reaching below the last row extends the grid with an
                                    // empty row. So a fit is refused only by width or by occupied
                                    // cells, never by height.
                                    if (j + iy >= _ListCase.Count)
                                    {
                                        _ListCase.Add(new bool[_Colonne]);
                                    }
                                    // The block would stick out on the right of the grid at this
                                    // column. The break leaves only the inner loop, but bValide
                                    // stays false, so this cell is rejected and the next free cell
                                    // is tried.
                                    if (i + ix >= _ListCase[j + iy].Length)
                                    {
                                        bValide = false ; 
                                        break;
                                    }
                                    if (_ListCase[j + iy][i + ix])
                                    {
                                        bValide = false;
                                        break;
                                    }
                                }
                            // Cells are marked only after the whole rectangle has been checked, so
                            // a failed test marks nothing; only empty rows may have been appended.
                            if (bValide)
                            {
                                for (int ix = 0; ix < Tailleblock.X; ix++)
                                    for (int iy = 0; iy < Tailleblock.Y; iy++)
                                        _ListCase[j + iy][i + ix] = true;
                                return SwapPoint(new Point(i, j), !vertical);
                            }
                        }
                    }
                    if (bfull && _Full < j)
                        _Full = j;
                }
                // No row offered room, so the block goes at column 0 of rows appended at the end.
                // One row is appended per cell of the block: a 2x1 block adds two rows, and the
                // second stays empty for later blocks.
                int Full = _ListCase.Count ; 
                for (int ix = 0; ix < Tailleblock.X; ix++)
                    for (int iy = 0; iy < Tailleblock.Y; iy++)
                    {
                        _ListCase.Add(new bool[_Colonne]);
                        _ListCase[Full + iy][ix] = true;
                    }
                return SwapPoint(new Point(0, Full), !vertical);
            }

        }
        #endregion
        /// <summary>
        /// Side of one grid cell in pixels. Button sizes and positions are cell counts multiplied
        /// by this value.
        /// </summary>
        int Taille = Commun.Taille;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shows each key's Nom as the tooltip of its button.
        /// </summary>
        private VTooltip ToolTactile;
        public ControleTactile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces all child controls with one button per key, in the collection's order.
        /// TailleClavier is the grid width in cells for a vertical keyboard and its height for a
        /// horizontal one. x and y collect the farthest right and bottom edges, so the control ends
        /// up as large as its buttons; with no key it becomes 0 by 0. Any failure is rethrown
        /// wrapped in UEG_Exception, and layout is resumed in every case.
        /// </summary>
        public void Build(ToucheTactiles ToucheTactiles, int TailleClavier, bool vertical)
        {
            try
            {
                this.SuspendLayout();
                int x = 0, y = 0;
                PosCarre posCarre = new PosCarre(TailleClavier);
                // Controls are removed from the end, so each RemoveAt leaves the lower indices
                // unchanged.
                for (int i = Controls.Count - 1; i >= 0; i--)
                {
                    Controls.RemoveAt(i);
                }
                foreach (ToucheTactile touche in ToucheTactiles)
                {
                    VButton b = new BoutonSansFocus();
                    // The local Taille holds cell counts while this.Taille is the pixel size of a
                    // cell. For example, 2 by 1 gives a button 2*this.Taille wide and this.Taille
                    // high. The same local is then reused for the cell position returned by
                    // PlaceDispo.
                    Point Taille = TailleBlock(touche.Taille);
                    b.Size = new Size(Taille.X * this.Taille, Taille.Y * this.Taille);
                    b.Text = touche.TextBouton;
                    b.TextAlign = (ContentAlignment)touche.AlignementText;
                    b.ImageAlign = (ContentAlignment)touche.AlignementImage;
                    b.Image = touche.Image;
                    b.MultiLineLabel = true;
                    b.Visible = true;
                    b.Font = touche.Font;
                    // A colour other than black, on a key without an image, is shown by painting a
                    // bitmap of the button's size in that colour and using it as a full image.
                    if (touche.Color != Color.Black && touche.Image == null)
                    {
                        b.FullImage = true;
                        Image img = new Bitmap(b.Size.Width, b.Size.Height);
                        using (Graphics g = Graphics.FromImage(img))
                        {
                            g.Clear(touche.Color);
                        }
                        b.Image = img;
                    }
                    ToolTactile.SetToolTip(b, touche.Nom);
                    // Each button is placed exactly once, so the grid records its cells only once;
                    // the cell position is turned into pixels on the next line.
                    Taille = posCarre.PlaceDispo(Taille, vertical);
                    b.Location = new Point(Taille.X * this.Taille, Taille.Y * this.Taille);
                    // An empty CommandeKey means the command is built from the recorded key codes.
                    // For example, the codes for CapsLock then A give "+" and "A", so the Tag
                    // becomes "+A".
                    if (touche.CommandeKey == "")
                    {
                        string Commande = "";
                        foreach (int k in touche.SequenceTouchess)
                            Commande += ConvertKeys((Keys)k);
                        b.Tag = Commande;
                    }
                    else
                        b.Tag = touche.CommandeKey;
                    b.Click += new System.EventHandler(this.b_Click);
                    Controls.Add(b);
                    if (x < b.Location.X + b.Size.Width)
                        x = b.Location.X + b.Size.Width;
                    if (y < b.Location.Y + b.Size.Height)
                        y = b.Location.Y + b.Size.Height;
                }
                Size = new Size(x, y);
            }
            catch (System.Exception ex)
            {
                throw new UEG_Exception(ex, 16777265);
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Sends the clicked button's Tag with SendKeys.SendWait, so the keystrokes go to whichever
        /// window has the focus. Nothing is sent for a null, non-string or empty Tag, or while a
        /// modifier key is held down. Errors raised while sending are logged and not rethrown.
        /// </summary>
        private void b_Click(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            if (c.Tag != null && c.Tag is string && ((string)c.Tag).Length > 0)
            {
                bool UpperKey = false;
                string Keys = (string)c.Tag;
                if (ModifierKeys != System.Windows.Forms.Keys.None)
                    return;
                // With Caps Lock on, the string is rewritten character by character before
                // sending. Otherwise it is sent unchanged.
                if (IsKeyLocked(System.Windows.Forms.Keys.CapsLock))
                {
                    UpperKey = true;
                }
                try
                {
                    // Processes the messages already queued before new keystrokes are sent.
                    System.Windows.Forms.SendKeys.Flush();
                    if (UpperKey)
                    {
                        string MajKeys = "";
                        for (int i = 0; i < Keys.Length; i++)
                        {
                            // Each digit is replaced by the character on the same key of the
                            // French AZERTY layout, such as 1 to & and 2 to é. A digit followed by
                            // } one or two places on is kept, which protects names like {F10}:
                            // there the 1 has } two places on and the 0 has it right after, so
                            // both stay.
                            switch (Keys[i])
                            {
                                case '0':
                                    if (i + 2 < Keys.Length && Keys[i + 2] == '}')
                                        MajKeys += "0";
                                    else if (i + 1 < Keys.Length && Keys[i + 1] == '}')
                                        MajKeys += "0";
                                    else
                                        MajKeys += "à";
                                    break;
                                case '1':
                                    if (i + 2 < Keys.Length && Keys[i + 2] == '}')
                                        MajKeys += "1";
                                    else if (i + 1 < Keys.Length && Keys[i + 1] == '}')
                                        MajKeys += "1";
                                    else
                                        MajKeys += "&";
                                    break;
                                case '2':
                                    if (i + 2 < Keys.Length && Keys[i + 2] == '}')
                                        MajKeys += "2";
                                    else if (i + 1 < Keys.Length && Keys[i + 1] == '}')
                                        MajKeys += "2";
                                    else
                                        MajKeys += "é";
                                    break;
                                case '3':
                                    if (i + 2 < Keys.Length && Keys[i + 2] == '}')
                                        MajKeys += "3";
                                    else if (i + 1 < Keys.Length && Keys[i + 1] == '}')
                                        MajKeys += "3";
                                    else
                                        MajKeys += "\"";
                                    break;
                                case '4':
                                    if (i + 2 < Keys.Length && Keys[i + 2] == '}')
                                        MajKeys += "4";
                                    else if (i + 1 < Keys.Length && Keys[i + 1] == '}')
                                        MajKeys += "4";
                                    else
                                        MajKeys += "'";
                                    break;
                                case '5':
                                    if (i + 2 < Keys.Length && Keys[i + 2] == '}')
                                        MajKeys += "5";
                                    else if (i + 1 < Keys.Length && Keys[i + 1] == '}')
                                        MajKeys += "5";
                                    else
                                        MajKeys += "{(}";
                                    break;
                                case '6':
                                    if (i + 2 < Keys.Length && Keys[i + 2] == '}')
                                        MajKeys += "6";
                                    else if (i + 1 < Keys.Length && Keys[i + 1] == '}')
                                        MajKeys += "6";
                                    else
                                        MajKeys += "-";
                                    break;
                                case '7':
                                    if (i + 2 < Keys.Length && Keys[i + 2] == '}')
                                        MajKeys += "7";
                                    else if (i + 1 < Keys.Length && Keys[i + 1] == '}')
                                        MajKeys += "7";
                                    else
                                        MajKeys += "è";
                                    break;
                                case '8':
                                    if (i + 2 < Keys.Length && Keys[i + 2] == '}')
                                        MajKeys += "8";
                                    else if (i + 1 < Keys.Length && Keys[i + 1] == '}')
                                        MajKeys += "8";
                                    else
                                        MajKeys += "_";
                                    break;
                                case '9':
                                    if (i + 2 < Keys.Length && Keys[i + 2] == '}')
                                        MajKeys += "9";
                                    else if (i + 1 < Keys.Length && Keys[i + 1] == '}')
                                        MajKeys += "9";
                                    else
                                        MajKeys += "ç";
                                    break;
                                // These cases swap other characters that share a key on that
                                // layout: * becomes µ, : becomes / and - becomes 6.
                                case '*':
                                    MajKeys += "µ";
                                    break;
                                case ':':
                                    MajKeys += "/";
                                    break;
                                case '-':
                                    MajKeys += "6";
                                    break;
                                // Drops a + written just before ù, because SendKeys would read
                                // that + as Shift applied to ù.
                                case 'ù':
                                    if (MajKeys.Length > 0 && MajKeys[MajKeys.Length - 1] == '+')
                                        MajKeys = MajKeys.Substring(0, MajKeys.Length - 1);
                                    MajKeys += "ù";
                                    break;
                                case '+':
                                case ',':
                                case '.':
                                case '/':
                                // Any other character, including braces and the listed
                                // punctuation, is uppercased; characters without case stay as they
                                // are.
                                default:
                                    MajKeys += Keys[i].ToString().ToUpper();
                                    break;
                            }
                        }
                        Keys = MajKeys;
                    }
                    System.Windows.Forms.SendKeys.SendWait(Keys);
                }
                catch (System.Exception ex)
                {
                    logger.ULog.AppLog.Error(ex);
                }
            }
        }

        /// <summary>
        /// Reads the button size from the enum member's name. Leading x characters are trimmed and
        /// the rest is split on x, so a name of the form x2x1 gives X = 2 columns and Y = 1 row. A
        /// name that does not match this pattern makes Convert.ToInt32 or the array index throw,
        /// and Build wraps that exception.
        /// </summary>
        Point TailleBlock(TailleBouton TailleBouton)
        {
            Point Taille;
            Taille = new Point();
            string[] str = TailleBouton.ToString().TrimStart('x').Split('x');
            Taille.X = Convert.ToInt32(str[0]);
            Taille.Y = Convert.ToInt32(str[1]);
            return Taille;
        }

        #region Convertion des touches; 
        /// <summary>
        /// Turns one Keys value, modifiers included, into SendKeys syntax: %, ^ and + prefixes for
        /// Alt, Control and Shift, then the key itself. CapsLock yields only "+", since Capital has
        /// the same value and adds nothing, so it shifts the next key in a concatenated sequence.
        /// Top-row and numeric-pad digits both give the plain digit. F1 to F16 give their enum name
        /// in braces, such as {F5}.
        /// </summary>
        public static string ConvertKeys(System.Windows.Forms.Keys Keys)
        {
            string Et = "";
            if ((Keys & System.Windows.Forms.Keys.Alt) == System.Windows.Forms.Keys.Alt)
                Et += "%";
            if ((Keys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control)
                Et += "^";
            if ((Keys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift || (Keys & System.Windows.Forms.Keys.KeyCode) == System.Windows.Forms.Keys.CapsLock)
                Et += "+";
            // Only the key code is matched; the modifiers were already written as prefixes above.
            switch (Keys & Keys.KeyCode)
            {
                case Keys.Decimal:
                    Et += "{.}";
                    break;
                case Keys.Back:
                    Et += "{BS}";
                    break;
                case Keys.Attn:
                    Et += "{BREAK}";
                    break;
                case Keys.Capital:
                    break;
                case Keys.Delete:
                    Et += "{DEL}";
                    break;
                case Keys.Down:
                    Et += "{DOWN}";
                    break;
                case Keys.End:
                    Et += "{END}";
                    break;
                case Keys.Return:
                    Et += "{ENTER}";
                    break;
                case Keys.Escape:
                    Et += "{ESC}";
                    break;
                case Keys.Help:
                    Et += "{HELP}";
                    break;
                case Keys.Home:
                    Et += "{HOME}";
                    break;
                case Keys.Insert:
                    Et += "{INS}";
                    break;
                case Keys.Left:
                    Et += "{LEFT}";
                    break;
                case Keys.NumLock:
                    Et += "{NUMLOCK}";
                    break;
                case Keys.PageDown:
                    Et += "{PGDN}";
                    break;
                case Keys.PageUp:
                    Et += "{PGUP}";
                    break;
                case Keys.PrintScreen:
                    Et += "{PRTSC}";
                    break;
                case Keys.Right:
                    Et += "{RIGHT}";
                    break;
                case Keys.Scroll:
                    Et += "{SCROLLLOCK}";
                    break;
                case Keys.Tab:
                    Et += "{TAB}";
                    break;
                case Keys.Up:
                    Et += "{UP}";
                    break;
                case Keys.F1:
                case Keys.F2:
                case Keys.F3:
                case Keys.F4:
                case Keys.F5:
                case Keys.F6:
                case Keys.F7:
                case Keys.F8:
                case Keys.F9:
                case Keys.F10:
                case Keys.F11:
                case Keys.F12:
                case Keys.F13:
                case Keys.F14:
                case Keys.F15:
                case Keys.F16:
                    Et += "{" + (Keys & Keys.KeyCode).ToString() + "}";
                    break;
                case Keys.Add:
                    Et += "{ADD}";
                    break;
                case Keys.Subtract:
                    Et += "{SUBTRACT}";
                    break;
                case Keys.Multiply:
                    Et += "{MULTIPLY}";
                    break;
                case Keys.Divide:
                    Et += "{DIVIDE}";
                    break;
                case Keys.D0:
                case Keys.NumPad0:
                    Et += "0";
                    break;
                case Keys.D1:
                case Keys.NumPad1:
                    Et += "1";
                    break;
                case Keys.D2:
                case Keys.NumPad2:
                    Et += "2";
                    break;
                case Keys.D3:
                case Keys.NumPad3:
                    Et += "3";
                    break;
                case Keys.D4:
                case Keys.NumPad4:
                    Et += "4";
                    break;
                case Keys.D5:
                case Keys.NumPad5:
                    Et += "5";
                    break;
                case Keys.D6:
                case Keys.NumPad6:
                    Et += "6";
                    break;
                case Keys.D7:
                case Keys.NumPad7:
                    Et += "7";
                    break;
                case Keys.D8:
                case Keys.NumPad8:
                    Et += "8";
                    break;
                case Keys.D9:
                case Keys.NumPad9:
                    Et += "9";
                    break;
                // Any other key is written as the character of its code. The char cast keeps the
                // low 16 bits, where the key code sits, and drops the modifier bits above them, so
                // Keys.A gives "A".
                default:
                    Et += ((char)Keys).ToString();
                    break;
            }
            return Et;
        }
        #endregion

        /// <summary>
        /// Disposes the designer's component container together with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.ToolTactile = new VegaControl.VTooltip();
            this.SuspendLayout();
            // 
            // ControleTactile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "ControleTactile";
            this.Size = new System.Drawing.Size(267, 154);
            this.ToolTactile.SetToolTip(this, "");
            this.ResumeLayout(false);
        }
        #endregion
    }
}
