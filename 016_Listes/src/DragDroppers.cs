/*
 * Reorders rows inside one BListView, either by dragging (ListDragDropper) or with up/down buttons
 * (BoutonSwap). Both paths end in the static ListDragDropper.Deplace. Deplace checks the target
 * index, raises the before event, moves the row, reselects it and raises the after event, so
 * handlers get the same SwapEventArgs twice. A drag starts when the list raises EvLigneGlissee and
 * ends on EvLigneDeposee. _Glisse carries the dragged row between the two.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Listes.DragDroppers
{
    /// <summary>A row moved to a new index: handlers move the object behind it (data[Columns.Count]).</summary>
    public partial class SwapEventArgs : EventArgs
    {
        public readonly BListViewItem Item;
        public readonly int Index;

        public SwapEventArgs(BListViewItem Item, int Index)
        {
            this.Item = Item;
            this.Index = Index;
        }
    }

    /// <summary>Lets the user drag a row of ParentListView to another place in the same list.</summary>
    public partial class ListDragDropper : Component
    {
        public enum RestrictMode
        {
            SameList,
            MemeListe = SameList,
            AutoScroll,
            Horizontal
        }

        private BListView _ParentListView;
        private BListViewItem _Glisse;
        public RestrictMode Restriction = RestrictMode.SameList;
        public event EventHandler<SwapEventArgs> EvAvantSwap;
        public event EventHandler<SwapEventArgs> EvApresSwap;
        public event DragEventHandler DragDropCompletedSuccessfully;

        public BListView ParentListView
        {
            get { return _ParentListView; }
            // Handlers leave the previous list before joining the new one. A list that has been
            // replaced no longer starts or ends drags here, and setting the same list again does
            // not subscribe twice.
            set
            {
                if (_ParentListView != null)
                {
                    _ParentListView.EvLigneGlissee -= _Debut;
                    _ParentListView.EvLigneDeposee -= _Depot;
                }
                _ParentListView = value;
                if (_ParentListView != null)
                {
                    _ParentListView.EvLigneGlissee += _Debut;
                    _ParentListView.EvLigneDeposee += _Depot;
                }
            }
        }

        private void _Debut(object sender, EventArgs e)
        {
            // The drag always carries the list's selected row; with no selection nothing starts.
            _Glisse = _ParentListView.SelectedItem;
            if (_Glisse != null)
                _ParentListView.DoDragDrop(_Glisse, DragDropEffects.Move);
        }

        private void _Depot(object sender, DragEventArgs e)
        {
            BListViewItem item = e.Data.GetData(typeof(BListViewItem)) as BListViewItem;
            // Drops of other data, or of a row other than the one this component started dragging,
            // are ignored.
            if (item == null || item != _Glisse)
                return;
            Point p = _ParentListView.PointToClient(new Point(e.X, e.Y));
            int index = _ParentListView.IndexAt(p.Y);
            // A drop below the last row (IndexAt negative) targets the last row: with 5 rows the
            // dragged row goes to index 4.
            if (index < 0)
                index = _ParentListView.Items.Count - 1;
            Deplace(_ParentListView, item, index, EvAvantSwap, EvApresSwap, this);
            // Cleared after the move so a later drop of the same row is not taken as part of this
            // drag.
            _Glisse = null;
            if (DragDropCompletedSuccessfully != null)
                DragDropCompletedSuccessfully(this, e);
        }

        /// <summary>Moves Item to Index in the list, between the before and after events.</summary>
        internal static void Deplace(BListView Liste, BListViewItem Item, int Index, EventHandler<SwapEventArgs> Avant, EventHandler<SwapEventArgs> Apres, object Source)
        {
            // Out-of-range targets and moves onto the row's own index do nothing and raise no
            // event. For example, ▲ on row 0 asks for index -1 and stops here, and ▼ on the last
            // row asks for Items.Count and stops too.
            if (Index < 0 || Index >= Liste.Items.Count || Liste.Items.IndexOf(Item) == Index)
                return;
            SwapEventArgs a = new SwapEventArgs(Item, Index);
            if (Avant != null)
                Avant(Source, a);
            Liste.Items.Deplace(Item, Index);
            // Reassigns the collection through the Items setter so the list takes up the new
            // order, then selects the row at its new place.
            Liste.Items = Liste.Items;
            Liste.Selected = Index;
            if (Apres != null)
                Apres(Source, a);
        }
    }

    /// <summary>Two buttons that move the selected row of Liste up or down.</summary>
    public partial class BoutonSwap : UserControl
    {
        private readonly Button bHaut = new Button();
        private readonly Button bBas = new Button();
        public BListView Liste;
        public event EventHandler<SwapEventArgs> EvAvantSwap;
        public event EventHandler<SwapEventArgs> EvApresSwap;

        public BoutonSwap()
        {
            bHaut.Text = "▲";
            bBas.Text = "▼";
            bHaut.Dock = DockStyle.Top;
            bBas.Dock = DockStyle.Bottom;
            bHaut.Click += delegate { _Deplace(-1); };
            bBas.Click += delegate { _Deplace(1); };
            Controls.Add(bHaut);
            Controls.Add(bBas);
            Size = new Size(20, 60);
        }

        /// <summary>
        /// Sens is -1 for ▲ and 1 for ▼. The target is the selected index plus Sens, and Deplace
        /// checks its bounds.
        /// </summary>
        private void _Deplace(int Sens)
        {
            if (Liste == null || !Liste.SelectValide())
                return;
            ListDragDropper.Deplace(Liste, Liste.SelectedItem, Liste.Selected + Sens, EvAvantSwap, EvApresSwap, this);
        }
    }
}
