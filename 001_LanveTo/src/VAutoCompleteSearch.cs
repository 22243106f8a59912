/*
 * Implements a search box that runs a search after typing pauses, when Tab is pressed or when the
 * icon is clicked, and lists matches in a popup. BeginSearch starts a SearchThread that runs a
 * Traitment whose work raises the Search event, so handlers fill a shared FoundObjects collection.
 * While that collection grows, partial results are pushed to the UI thread at most about once per
 * second; on completion the thread clears itself as the current search and shows the final results
 * unless it was canceled. Clicking or pressing Enter in the popup raises FoundSelected and closes
 * it, and the popup's Closed handler resets the field so the next results open a new window.
 */
namespace LanveTo
{
    using DesignProgress;
    using LoadResources;
    using Listes;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using TemplateObjet;
    using VegaControl;
    using utilitaires;

    public class VAutoCompleteSearch : VUserControl
    {
        private PopupWindowHelper popHelper = new PopupWindowHelper();
        /// <summary>
        /// The search in progress; EndSearch compares against it so a late, superseded search
        /// cannot clear a newer one.
        /// </summary>
        private SearchThread _SearchThread;
        /// <summary>
        /// Null whenever no popup is open; set back to null by _WindowResults_Closed.
        /// </summary>
        private VAutoCompleteSearchWindow _WindowResults;
        private IContainer components;
        private VTextBox searchTB;
        private System.Windows.Forms.Timer timerSaisie;
        private VPictureBox vPictureBox;

        /// <summary>
        /// Raised with a null SelectedItem when the list had no valid selection.
        /// </summary>
        public event FoundSelectedEventHandler FoundSelected;

        /// <summary>
        /// Handlers do the actual lookup and add matches to the FoundObjects in the event args.
        /// </summary>
        public event SearchEventHandler Search;

        public VAutoCompleteSearch()
        {
            this.InitializeComponent();
            this.searchTB.PressTabKey += new EventHandler<VTextBox.EventArgTab>(this.searchTB_PressTabKey);
        }

        private void searchTB_PressTabKey(object sender, VTextBox.EventArgTab e)
        {
            // Stopping the timer keeps a pending tick from starting a second search right after
            // this one.
            this.timerSaisie.Stop();
            this.BeginSearch();
        }

        private void timerSaisie_Tick(object sender, EventArgs e)
        {
            this.timerSaisie.Stop();
            this.BeginSearch();
        }

        private void vPictureBox_Click(object sender, EventArgs e)
        {
            this.timerSaisie.Stop();
            this.BeginSearch();
        }

        private void searchTB_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke restarts the 800 ms interval, so typing "abc" quickly triggers one
            // search 800 ms after the "c", not three.
            this.timerSaisie.Stop();
            this.timerSaisie.Start();
        }

        private void EndSearch(SearchThread search)
        {
            // Only the current search may reset the state and icon; an older canceled search
            // finishing late leaves them untouched.
            if (this._SearchThread == search)
            {
                this._SearchThread = null;
                this.vPictureBox.ImageFromIconPack = "filtre";
            }
        }

        public void BeginSearch()
        {
            SearchThread thread = this._SearchThread;
            if (thread != null)
            {
                // If the running search's string equals this control's Text, it is kept and
                // nothing new starts; otherwise it is canceled before its replacement is created.
                if (thread.SearchString == this.Text)
                {
                    return;
                }
                thread.Cancel();
            }
            thread = new SearchThread(this, this.searchTB.Text);
            this._SearchThread = thread;
            this.vPictureBox.ImageFromIconPack = "working";
            thread.Start();
        }

        public void ShowResults(FoundObjects Results)
        {
            // Null or empty results close any open popup instead of showing an empty list.
            if ((Results == null) || (Results.Count == 0))
            {
                if (this._WindowResults != null)
                {
                    this._WindowResults.Close();
                }
            }
            else
            {
                if (this._WindowResults == null)
                {
                    this._WindowResults = new VAutoCompleteSearchWindow();
                    Form owner = base.FindForm();
                    this._WindowResults.Owner = owner;
                    this._WindowResults.Closed += new EventHandler(this._WindowResults_Closed);
                    this._WindowResults.bListView.Click += new EventHandler(this.bListView_Click);
                    this._WindowResults.bListView.KeyUp += new KeyEventHandler(this.bListView_KeyUp);
                    Screen screen = Screen.FromControl(this);
                    Point location = new Point();
                    Point p = base.PointToScreen(new Point(0, base.Height));
                    // The popup opens below the control, left-aligned; if it would pass the
                    // screen's right edge it is right-aligned with the control instead, since p.X
                    // + Width - window width lines up the two right edges.
                    if ((p.X + this._WindowResults.Width) <= screen.Bounds.Right)
                    {
                        location.X = p.X;
                    }
                    else
                    {
                        location.X = (p.X + base.Width) - this._WindowResults.Width;
                    }
                    // With the control's top at screen Y 500, a height of 20 and a 200-high popup
                    // on a screen ending at 600, 520 + 200 > 600, so the popup goes above: Y = 500
                    // - 200 = 300.
                    if ((p.Y + this._WindowResults.Height) <= screen.Bounds.Bottom)
                    {
                        location.Y = p.Y;
                    }
                    else
                    {
                        location.Y = base.PointToScreen(new Point(0, -this._WindowResults.Height)).Y;
                    }
                    this.popHelper.ShowPopup(owner, this._WindowResults, location);
                }
                // The list is cleared and refilled on every call, so a later partial or final
                // result set replaces the earlier one.
                this._WindowResults.bListView.Items.Clear();
                foreach (FoundableObject found in Results)
                {
                    BListViewItem item = new BListViewItem(found.Nom) {
                        Tag = found
                    };
                    this._WindowResults.bListView.Items.Add(item);
                }
            }
        }

        private void bListView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (this._WindowResults != null)
                {
                    FoundableObject selectedItem = null;
                    if (this._WindowResults.bListView.SelectValide())
                    {
                        selectedItem = (FoundableObject) this._WindowResults.bListView.Items[this._WindowResults.bListView.Selected].Tag;
                    }
                    if (this.FoundSelected != null)
                    {
                        FoundSelectedEventArgs args = new FoundSelectedEventArgs {
                            SelectedItem = selectedItem
                        };
                        this.FoundSelected(this, args);
                    }
                    this._WindowResults.Close();
                }
                // Enter is marked handled even when no popup is open.
                e.Handled = true;
            }
        }

        private void bListView_Click(object sender, EventArgs e)
        {
            if (this._WindowResults != null)
            {
                FoundableObject selectedItem = null;
                if (this._WindowResults.bListView.SelectValide())
                {
                    selectedItem = (FoundableObject) this._WindowResults.bListView.Items[this._WindowResults.bListView.Selected].Tag;
                }
                if (this.FoundSelected != null)
                {
                    FoundSelectedEventArgs args = new FoundSelectedEventArgs {
                        SelectedItem = selectedItem
                    };
                    this.FoundSelected(this, args);
                }
                this._WindowResults.Close();
            }
        }

        private void _WindowResults_Closed(object sender, EventArgs e)
        {
            this._WindowResults = null;
        }

        /// <summary>
        /// Passes the traitment, the search string and the collection to Search handlers; with no
        /// handler the collection stays empty.
        /// </summary>
        public virtual void OnSearch(ProgressTraitment SearchTraitment, string SearchString, FoundObjects FoundObjects)
        {
            SearchEventArgs args = new SearchEventArgs {
                SearchTraitment = SearchTraitment,
                SearchString = SearchString,
                FoundObjects = FoundObjects
            };
            if (this.Search != null)
            {
                this.Search(this, args);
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

        private void InitializeComponent()
        {
            this.components = new Container();
            this.searchTB = new VTextBox();
            this.timerSaisie = new System.Windows.Forms.Timer(this.components);
            this.vPictureBox = new VPictureBox();
            ((ISupportInitialize) this.vPictureBox).BeginInit();
            base.SuspendLayout();
            this.searchTB.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.searchTB.ForceColor = false;
            this.searchTB.Location = new Point(0, 0);
            this.searchTB.Name = "searchTB";
            this.searchTB.Size = new Size(132, 20);
            this.searchTB.TabIndex = 0;
            this.searchTB.TextChanged += new EventHandler(this.searchTB_TextChanged);
            this.timerSaisie.Interval = 800;
            this.timerSaisie.Tick += new EventHandler(this.timerSaisie_Tick);
            this.vPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vPictureBox.ImageFromIconPack = "filtre";
            this.vPictureBox.Location = new Point(134, 0);
            this.vPictureBox.Name = "vPictureBox";
            this.vPictureBox.Size = new Size(16, 20);
            this.vPictureBox.TabIndex = 1;
            this.vPictureBox.TabStop = false;
            this.vPictureBox.Click += new EventHandler(this.vPictureBox_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.vPictureBox);
            base.Controls.Add(this.searchTB);
            base.Name = "VAutoCompleteSearch";
            base.Size = new Size(150, 20);
            ((ISupportInitialize) this.vPictureBox).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Nom is what the popup shows and what results are sorted by; Ref carries the caller's
        /// object untouched.
        /// </summary>
        public class FoundableObject
        {
            public object Ref;
            public string Nom = "";

            public FoundableObject(string Nom, object Reference)
            {
                this.Nom = Nom;
                this.Ref = Reference;
            }

            public static int Comparer(VAutoCompleteSearch.FoundableObject O1, VAutoCompleteSearch.FoundableObject O2)
            {
                return O1.Nom.CompareTo(O2.Nom);
            }
        }

        /// <summary>
        /// Add marks the list unsorted and raises CollectionChanged; enumeration sorts in place by
        /// Nom first, so readers always see names in order.
        /// </summary>
        public class FoundObjects : IEnumerable<VAutoCompleteSearch.FoundableObject>, IEnumerable
        {
            private List<VAutoCompleteSearch.FoundableObject> _IList = new List<VAutoCompleteSearch.FoundableObject>();
            private bool _NeedSort;

            public event EventHandler CollectionChanged;

            public void Add(VAutoCompleteSearch.FoundableObject FoundItem)
            {
                this._IList.Add(FoundItem);
                this._NeedSort = true;
                if (this.CollectionChanged != null)
                {
                    this.CollectionChanged(this, EventArgs.Empty);
                }
            }

            public IEnumerator<VAutoCompleteSearch.FoundableObject> GetEnumerator()
            {
                if (this._NeedSort)
                {
                    this.Sort();
                }
                return this._IList.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                if (this._NeedSort)
                {
                    this.Sort();
                }
                return this._IList.GetEnumerator();
            }

            /// <summary>
            /// Sorting runs only when an Add happened since the last sort.
            /// </summary>
            public void Sort()
            {
                if (this._NeedSort)
                {
                    this._IList.Sort(new Comparison<VAutoCompleteSearch.FoundableObject>(VAutoCompleteSearch.FoundableObject.Comparer));
                    this._NeedSort = false;
                }
            }

            public int Count
            {
                get
                {
                    return this._IList.Count;
                }
            }
        }

        /// <summary>
        /// Owns one search run; a new instance is made for each BeginSearch, and Cancel both flags
        /// it and asks the running traitment to stop.
        /// </summary>
        private class SearchThread
        {
            private VAutoCompleteSearch _Parent;
            private Traitment _SearchTraitment;
            private bool _Canceled;
            public string SearchString = "";
            private DateTime _LastResultsShown = DateTime.Now;

            public SearchThread(VAutoCompleteSearch Parent, string Search)
            {
                this._Parent = Parent;
                this.SearchString = Search;
            }

            public void Cancel()
            {
                this._Canceled = true;
                if (this._SearchTraitment != null)
                {
                    this._SearchTraitment.BeginCancel();
                }
            }

            private void SearchTraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                // The current-search state is cleared before results are shown, and canceled
                // searches show nothing.
                this._Parent.EndSearch(this);
                if (!this._Canceled)
                {
                    this._Parent.ShowResults((FoundObjects) Source.ContextReturnData);
                }
            }

            private void SearchTraitment(Traitment Source, ProgressStats Stats)
            {
                // An empty search string raises no Search event, so the collection stays empty and
                // ShowResults closes the popup.
                if (this.SearchString != "")
                {
                    this._Parent.OnSearch(Source, this.SearchString, (FoundObjects) Source.ContextReturnData);
                }
            }

            public void Start()
            {
                FoundObjects objects = new FoundObjects();
                objects.CollectionChanged += delegate (object sender, EventArgs e) {
                    // _LastResultsShown starts when the SearchThread is created, so with adds at
                    // 0.4 s, 1.3 s, 1.8 s and 2.5 s, partial results appear at 1.3 s and 2.5 s
                    // only; each push needs more than one second since the last.
                    if ((DateTime.Now - this._LastResultsShown).TotalSeconds > 1.0)
                    {
                        // A separate copy goes to the UI thread, since the original collection
                        // keeps receiving matches.
                        FoundObjects snapshot = new FoundObjects();
                        foreach (FoundableObject found in objects)
                        {
                            snapshot.Add(found);
                        }
                        // BeginInvoke moves the display onto the control's thread and returns
                        // without waiting.
                        this._Parent.BeginInvoke(new MethodInvoker(() => this._Parent.ShowResults(snapshot)));
                        this._LastResultsShown = DateTime.Now;
                    }
                };
                this._SearchTraitment = new Traitment(LoadPack.Translate("Recherche"));
                // The collection travels as ContextReturnData, which is how SearchTraitment and
                // SearchTraitmentComplete reach it.
                this._SearchTraitment.ContextReturnData = objects;
                this._SearchTraitment.QuietTime = -1;
                this._SearchTraitment.DeactiveLesSaisie = false;
                this._SearchTraitment.TraitmentProc += new Traitment.TraitmentEventHandler(this.SearchTraitment);
                this._SearchTraitment.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(this.SearchTraitmentComplete);
                // A search canceled before Start reaches this point never executes.
                if (!this._Canceled)
                {
                    this._SearchTraitment.BeginExecute(this._Parent.FindForm(), new object[0]);
                }
            }
        }

        public class FoundSelectedEventArgs
        {
            public VAutoCompleteSearch.FoundableObject SelectedItem;
        }

        public delegate void FoundSelectedEventHandler(VAutoCompleteSearch Source, VAutoCompleteSearch.FoundSelectedEventArgs Args);

        /// <summary>
        /// FoundObjects is the collection a handler adds matches to; SearchTraitment is the running
        /// search.
        /// </summary>
        public class SearchEventArgs
        {
            public ProgressTraitment SearchTraitment;
            public VAutoCompleteSearch.FoundObjects FoundObjects;
            public string SearchString = "";
        }

        public delegate void SearchEventHandler(VAutoCompleteSearch Source, VAutoCompleteSearch.SearchEventArgs Args);
    }
}
