/*
 * A WinForms user control that shows a titled, single-column checkbox list built from an array of
 * values. It reports the ticked values in three forms: as an array, as ordered (value, ticked)
 * pairs and as newline-separated text. _BuildList puts the shown text in data[0] of each row and a
 * stored value in data[1], and every getter and setter then matches rows by that stored value.
 * After ActiveSorting, rows can be reordered by drag and drop or with the up/down buttons, and the
 * setters also lift matched rows to the top. CheckChanged fires after a tick change, a drop or a
 * button move.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace LanveTo
{
	public class ControlList : VegaControl.VUserControl
    {
        /// <summary>
        /// Time of the last auto-scroll step during a drag; bListView1_DragOver compares against it
        /// to take at most one step per 750 ms.
        /// </summary>
        private DateTime _LastScroll = DateTime.Now;

        /// <summary>
        /// Raised with EventArgs.Empty after a checkbox toggles, after a successful drag-drop and
        /// after an up/down button move; invoked only when a handler is attached.
        /// </summary>
        public EventHandler CheckChanged;

        /// <summary>
        /// Ticked stored values as an array. Setting only ticks the matching rows and never unticks
        /// the others; reading returns the ticked stored values in current row order.
        /// </summary>
        public Array RawValue
        {
            set
            {
                // Rows matched so far; filled only when sorting is active (listDragDropper1 has a
                // parent list), so that they can be lifted to the top.
                List<Listes.BListViewItem> sels = new List<Listes.BListViewItem>();
                foreach (object entryvalue in value)
                {
                    foreach (Listes.BListViewItem row in bListView1.Items)
                    {
                        // Only the first row whose stored value equals the entry is affected;
                        // later rows with the same value stay as they are.
                        if (row.data[1].donnee.Equals(entryvalue))
                        {
                            row.data[0].Check = CheckState.Checked;
                            if (listDragDropper1.ParentListView != null)
                            {
                                sels.Add(row);
                                break;
                            }
                            break;
                        }
                    }
                    if (sels.Count > 0)
                    {
                        // Walks the collected rows backwards and reinserts each at index 0, so
                        // they end up on top in the order the values were given. For values X then
                        // Y: the first pass puts X on top, then Y is inserted and X reinserted
                        // above it, giving X, Y above the rest.
                        for(int x = sels.Count-1; x >= 0; x--)
                        {
                            Listes.BListViewItem item = sels[x];
                            bListView1.Items.Remove(item);
                            bListView1.Items.Insert(0, item);
                        }
                    }
                    bListView1.Invalidate();
                }
            }

            get
            {
                List<object> result = new List<object>();
                foreach (Listes.BListViewItem row in bListView1.Items)
                {
                    if (row.data[0].Check == CheckState.Checked)
                        result.Add(row.data[1].donnee);
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Every row in display order with its ticked state. Unlike RawValue, setting it also
        /// unticks listed values whose flag is false; values not listed keep their state.
        /// </summary>
        public IEnumerable<KeyValuePair<object, bool>> Order
        {
            set
            {
                List<Listes.BListViewItem> sels = new List<Listes.BListViewItem>();
                foreach (KeyValuePair<object, bool> entryvalue in value)
                {
                    foreach (Listes.BListViewItem row in bListView1.Items)
                    {
                        if (row.data[1].donnee.Equals(entryvalue.Key))
                        {
                            if(entryvalue.Value)
                                row.data[0].Check = CheckState.Checked;
                            else
                                row.data[0].Check = CheckState.Unchecked;
                            if (listDragDropper1.ParentListView != null)
                            {
                                sels.Add(row);
                                break;
                            }
                            break;
                        }
                    }
                    if (sels.Count > 0)
                    {
                        for (int x = sels.Count - 1; x >= 0; x--)
                        {
                            Listes.BListViewItem item = sels[x];
                            bListView1.Items.Remove(item);
                            bListView1.Items.Insert(0, item);
                        }
                    }
                    bListView1.Invalidate();
                }
            }

            get
            {
                // Unticked rows are included too, so the result records the full current order.
                List<KeyValuePair<object, bool>> result = new List<KeyValuePair<object, bool>>();
                foreach (Listes.BListViewItem row in bListView1.Items)
                {
                    if (row.data[0].Check == CheckState.Checked)
                        result.Add(new KeyValuePair<object, bool>(row.data[1].donnee, true));
                    else
                        result.Add(new KeyValuePair<object, bool>(row.data[1].donnee, false));
                }
                return result;
            }
        }

        /// <summary>
        /// Newline-separated form of the ticked values. Rows are matched by the string form of the
        /// stored value, an enum by its name. Reading ends each value with a newline, so a non-empty
        /// result always has a trailing "\n".
        /// </summary>
        public string Value
        {
            set
            {
                List<Listes.BListViewItem> sels = new List<Listes.BListViewItem>();
                // Each line is compared with Convert.ToString of the stored value, the same
                // conversion the getter writes out.
                foreach (string entryvalue in value.Split('\n'))
                {
                    foreach (Listes.BListViewItem row in bListView1.Items)
                    {
                        if (Convert.ToString(row.data[1].donnee) == entryvalue)
                        {
                            row.data[0].Check = CheckState.Checked;
                            if(listDragDropper1.ParentListView != null)
                            {
                                sels.Add(row);
                                break;
                            }
                            break;
                        }
                    }
                    if (sels.Count > 0)
                    {
                        for (int x = sels.Count - 1; x >= 0; x--)
                        {
                            Listes.BListViewItem item = sels[x];
                            bListView1.Items.Remove(item);
                            bListView1.Items.Insert(0, item);
                        }
                    }
                }
            }

            get
            {
                string result = "";
                foreach (Listes.BListViewItem row in bListView1.Items)
                {
                    if (row.data[0].Check == CheckState.Checked)
                        result += Convert.ToString(row.data[1].donnee) + "\n";
                }
                return result;
            }
        }

        public string Title
        {

            set
            {
                vGroupBox1.Text = value;                
            }

            get
            {
                return vGroupBox1.Text;
            }            
        }

        /// <summary>
        /// Write-only; replaces all rows through _BuildList, so previous ticks and order are lost.
        /// </summary>
        public object[] Datas
        {
            set
            {
                _BuildList(value);
            }
        }

        public ControlList()
        {
            InitializeComponent();
            

            // Refits the single column whenever the list resizes or its vertical scrollbar appears
            // or disappears; the direct call sizes it once at construction.
            bListView1.Resize += new EventHandler(BrowseDynamique_Resize);
            bListView1.ChangeVisibleVScrollbar += new EventHandler(BrowseDynamique_Resize);

            BrowseDynamique_Resize(bListView1, EventArgs.Empty);
            bListView1.DragOver += new DragEventHandler(bListView1_DragOver);
        }

        /// <summary>
        /// Auto-scrolls the list while something is dragged over it, so rows outside the view can
        /// be reached as drop targets. Steps are throttled through _LastScroll to one per 750 ms.
        /// </summary>
        private void bListView1_DragOver(object sender, DragEventArgs e)
        {
            TimeSpan ts = DateTime.Now - _LastScroll;
            if (ts.TotalMilliseconds < 750)
                return;
            _LastScroll = DateTime.Now;

            Point mpt = bListView1.PointToClient(new Point(e.X, e.Y));
            // Top hot zone: with the designer sizes, (18 + 20) / 1.4 ≈ 27 px from the top scrolls
            // up one row, unless the first row is already visible.
            if(mpt.Y <= (bListView1.Tailleligne+bListView1.TailleHeader)/1.4)
            {
                if (bListView1.PremierVisible > 0)
                    bListView1.EnsureVisible(bListView1.PremierVisible-1);
            }
            else
            {
                // Bottom hot zone is the last 18 / 1.4 ≈ 13 px of the list; it scrolls one row
                // past the last visible one.
                if(mpt.Y >= bListView1.Height-bListView1.Tailleligne/1.4)
                {
                    if (bListView1.DernierVisible < bListView1.Items.Count)
                        bListView1.EnsureVisible(bListView1.DernierVisible + 1);
                }
            }
        }

        /// <summary>
        /// Keeps the one column as wide as the list: width minus 5, minus the vertical scrollbar
        /// when shown. With the designer width of 219 and no scrollbar this gives 214, the
        /// designer's column width.
        /// </summary>
        void BrowseDynamique_Resize(object sender, EventArgs e)
        {
            int width=0;
            
            if(bListView1.IsVScrollVisible())
            {
                 width =  bListView1.Width - 5 - bListView1.HauteurScrollBarV;
            }
            else
            {
                width = bListView1.Width - 5;
            }
            
            bColumnHeader1.Width = width;
        }

        public ControlList(string Title) : this()
        {
            vGroupBox1.Text = Title;
        }

        public ControlList(string Title, Array Datas)
            : this()
        {
            vGroupBox1.Text = Title;
            _BuildList(Datas);
        }

        public void SetDatas(Array Datas)
        {
            _BuildList(Datas);
        }

        /// <summary>
        /// Clears the rows and adds one per element of Datas. The first module holds the shown
        /// text, the second the value that every getter and setter matches on.
        /// </summary>
        private void _BuildList(Array Datas)
        {
            bListView1.Items.Clear();
            foreach (object item in Datas)
            {
                Listes.BListViewItem blist;
                // An enum shows its description after level-name substitution and stores the enum
                // value itself, whose string form is its name.
                if (item is Enum)
                {
                    string val = TemplateObjet.EnumDescription.ReturnDescription(item);
                    blist = new Listes.BListViewItem(new Listes.BListViewModule(_FormatDesc(val)), new Listes.BListViewModule(item));
                }
                else
                {
                    // Other items show ToString() and store the string from the type's
                    // TypeDescriptor converter, so their stored value is a string, not the
                    // original object.
                    blist = new Listes.BListViewItem(new Listes.BListViewModule(item.ToString()),
                        new Listes.BListViewModule(System.ComponentModel.TypeDescriptor.GetConverter(item).ConvertTo(item, typeof(string))));
                }

                bListView1.Items.Add(blist);
            }
            bListView1.Refresh();
        }

        /// <summary>
        /// Level labels cached by _FormatDesc after the first lookup.
        /// </summary>
        string _Niveau1 = "";
        string _Niveau2 = "";
        string _Niveau3 = "";
        string _Niveau4 = "";

        private string _FormatDesc(string Desc)
        {
            // Loads the four labels from the current user's parameters the first time; while the
            // first label stays empty, the lookup runs again on each call.
            if (_Niveau1 == "")
            {
                _Niveau1 = Parametre.CurrentUser.Params.GetString("ParamsClassNameNiv1");
                _Niveau2 = Parametre.CurrentUser.Params.GetString("ParamsClassNameNiv2");
                _Niveau3 = Parametre.CurrentUser.Params.GetString("ParamsClassNameNiv3");
                _Niveau4 = Parametre.CurrentUser.Params.GetString("ParamsClassNameNiv4");
            }
            
            // Replaces the placeholders "Niveau 1" to "Niveau 4" in an enum description with the
            // configured labels, e.g. "Niveau 2" becomes whatever ParamsClassNameNiv2 holds.
            return Desc.Replace("Niveau 1", _Niveau1).Replace("Niveau 2", _Niveau2).Replace("Niveau 3", _Niveau3).Replace("Niveau 4", _Niveau4);
        }

        private void bListView1_EvCheckBoxChange(object sender, Listes.EventArgsCheckBox e)
        {
            if (CheckChanged != null)
                CheckChanged(this, EventArgs.Empty);
        }

        #region Sorting modifications
        /// <summary>
        /// Turns on reordering: attaching the list to the drag-dropper allows drags within this
        /// same list, enables the up and down buttons (disabled in the designer) and makes the
        /// value setters move matched rows to the top.
        /// </summary>
        public void ActiveSorting()
        {
            listDragDropper1.ParentListView = bListView1;
            vButtonPrioMagE_Down.Enabled = vButtonPrioMagE_Up.Enabled = true;
        }

        private void listDragDropper1_DragDropCompletedSuccessfully(object sender, DragEventArgs e)
        {
            if (CheckChanged != null)
                CheckChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Selection

        /// <summary>
        /// Returns the same newline-separated text as the Value getter.
        /// </summary>
        public string GetSelected()
        {
            return Value;
        }
        #endregion

        /// <summary>
        /// Swaps the selected row with the one above it and keeps it selected; does nothing for the
        /// top row or without a valid selection.
        /// </summary>
        private void vButtonPrioMagE_Up_Click(object sender, EventArgs e)
        {
            if (bListView1.SelectValide())
            {
                int sel = bListView1.Selected;
                if (sel > 0)
                {
                    // Batches the swap into one redraw; finally makes EndUpdate run even if an
                    // assignment throws.
                    bListView1.BeginUpdate();
                    try
                    {
                        Listes.BListViewItem lbitem = bListView1.Items[sel];
                        bListView1.Items[sel] = bListView1.Items[sel - 1];
                        bListView1.Items[sel - 1] = lbitem;
                    }
                    finally
                    {
                        bListView1.EndUpdate();
                    }
                    bListView1.Selected = sel - 1;

                    if (CheckChanged != null)
                        CheckChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Mirror of the up button: swaps the selected row with the one below and stops at the last
        /// row, since sel + 1 must stay below Items.Count.
        /// </summary>
        private void vButtonPrioMagE_Down_Click(object sender, EventArgs e)
        {
            if (bListView1.SelectValide())
            {
                int sel = bListView1.Selected;
                if ((sel+1) < bListView1.Items.Count)
                {
                    bListView1.BeginUpdate();
                    try
                    {
                        Listes.BListViewItem lbitem = bListView1.Items[sel];
                        bListView1.Items[sel] = bListView1.Items[sel + 1];
                        bListView1.Items[sel + 1] = lbitem;
                    }
                    finally
                    {
                        bListView1.EndUpdate();
                    }
                    bListView1.Selected = sel + 1;

                    if (CheckChanged != null)
                        CheckChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Returns the elements of Source in their order, leaving out each one that an entry of
        /// Excepts reports equal through Equals. Duplicates in Source are all kept or all removed,
        /// e.g. [1, 2, 1, 3] minus 1 gives [2, 3].
        /// </summary>
        public static List<object> ListRemove(IEnumerable Source, params object[] Excepts)
        {
            List<object> result = new List<object>();
            foreach (object o in Source)
            {
                bool toadd = true;
                foreach (object oo in Excepts)
                    if (oo.Equals(o))
                    {
                        toadd = false;
                        break;
                    }
                if (toadd)
                    result.Add(o);
            }
            return result;
        }

        #region Code généré par le Concepteur de composants

        private IContainer components = null;
        private Listes.BListView bListView1;
        private Listes.BColumnHeader bColumnHeader1;
        private VegaControl.VGroupBox vGroupBox1;
        private Listes.DragDroppers.ListDragDropper listDragDropper1;
        private VegaControl.BoutonSansFocus vButtonPrioMagE_Down;
        private VegaControl.BoutonSansFocus vButtonPrioMagE_Up;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.bListView1 = new Listes.BListView();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vButtonPrioMagE_Down = new VegaControl.BoutonSansFocus();
            this.vButtonPrioMagE_Up = new VegaControl.BoutonSansFocus();
            this.listDragDropper1 = new Listes.DragDroppers.ListDragDropper();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.CheckBox = true;
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.bListView1;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "Eléments";
            this.bColumnHeader1.Width = 214;
            // 
            // bListView1
            // 
            this.bListView1.ActiveBoldRecherche = false;
            this.bListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bListView1.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.bListView1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.bListView1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.bListView1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.bListView1.ColorGrille = System.Drawing.Color.LightGray;
            this.bListView1.ColorPreSelectFond = System.Drawing.Color.FromArgb(224, 238, 249);
            this.bListView1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.bListView1.ColorSelectFond = System.Drawing.Color.FromArgb(160, 208, 246);
            this.bListView1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.bListView1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1});
            this.bListView1.FenetrePop = false;
            this.bListView1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.bListView1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.bListView1.Location = new System.Drawing.Point(6, 19);
            this.bListView1.Metro = false;
            this.bListView1.Name = "bListView1";
            this.bListView1.Size = new System.Drawing.Size(219, 79);
            this.bListView1.TabIndex = 0;
            this.bListView1.TailleHeader = 20;
            this.bListView1.Tailleligne = 18;
            this.bListView1.TailleSupHeader = 20;
            this.bListView1.Text = "bListView1";
            this.bListView1.TreeColumn = null;
            this.bListView1.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.bListView1_EvCheckBoxChange);
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.bListView1);
            this.vGroupBox1.Controls.Add(this.vButtonPrioMagE_Down);
            this.vGroupBox1.Controls.Add(this.vButtonPrioMagE_Up);
            this.vGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(252, 104);
            this.vGroupBox1.TabIndex = 1;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Choix multiple";
            // 
            // vButtonPrioMagE_Down
            // 
            this.vButtonPrioMagE_Down.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonPrioMagE_Down.Enabled = false;
            this.vButtonPrioMagE_Down.IconSize = 32;
            this.vButtonPrioMagE_Down.ImageFromIconPack = "FlecheDown";
            this.vButtonPrioMagE_Down.Location = new System.Drawing.Point(229, 60);
            this.vButtonPrioMagE_Down.MultiLineLabel = true;
            this.vButtonPrioMagE_Down.Name = "vButtonPrioMagE_Down";
            this.vButtonPrioMagE_Down.Size = new System.Drawing.Size(20, 38);
            this.vButtonPrioMagE_Down.TabIndex = 3;
            this.vButtonPrioMagE_Down.UseVisualStyleBackColor = true;
            this.vButtonPrioMagE_Down.Click += new System.EventHandler(this.vButtonPrioMagE_Down_Click);
            // 
            // vButtonPrioMagE_Up
            // 
            this.vButtonPrioMagE_Up.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonPrioMagE_Up.Enabled = false;
            this.vButtonPrioMagE_Up.IconSize = 32;
            this.vButtonPrioMagE_Up.ImageFromIconPack = "FlecheUp";
            this.vButtonPrioMagE_Up.Location = new System.Drawing.Point(229, 19);
            this.vButtonPrioMagE_Up.MultiLineLabel = true;
            this.vButtonPrioMagE_Up.Name = "vButtonPrioMagE_Up";
            this.vButtonPrioMagE_Up.Size = new System.Drawing.Size(20, 38);
            this.vButtonPrioMagE_Up.TabIndex = 2;
            this.vButtonPrioMagE_Up.UseVisualStyleBackColor = true;
            this.vButtonPrioMagE_Up.Click += new System.EventHandler(this.vButtonPrioMagE_Up_Click);
            // 
            // listDragDropper1
            // 
            this.listDragDropper1.ParentListView = null;
            this.listDragDropper1.Restriction = Listes.DragDroppers.ListDragDropper.RestrictMode.SameList;
            this.listDragDropper1.DragDropCompletedSuccessfully += new System.Windows.Forms.DragEventHandler(this.listDragDropper1_DragDropCompletedSuccessfully);
            // 
            // ControlList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vGroupBox1);
            this.MinimumSize = new System.Drawing.Size(0, 104);
            this.Name = "ControlList";
            this.Size = new System.Drawing.Size(252, 104);
            this.vGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
