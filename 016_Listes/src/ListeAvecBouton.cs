/*
 * Shows rows made by a fill procedure and drives record windows from buttons. GeneListe picks the
 * procedure (_Remplissage), runs it on a background thread into a fresh collection and hands the
 * result to _Affiche on the window thread. A generation counter drops results that a later build
 * has superseded. Each button action raises a cancellable event, then _Ouvre creates the record
 * window from the type name in TypeFormSaisie and builds the list again once that window closes
 * validated. Deletion goes through the same window type's DeleteRecord and rebuilds the list in
 * its callback.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using LoadResources;

namespace Listes
{
    /// <summary>
    /// A list built by a fill procedure (ThreadStart, run on a worker thread by GeneListe), with
    /// optional create / modify / delete / select / clone buttons. The buttons open the record
    /// window named by TypeFormSaisie (an IBrowseRecordFormTemplate) and rebuild the list once
    /// the record is validated.
    /// </summary>
    public partial class ListeAvecBouton : BListView
    {
        /// <summary>
        /// The procedure adds rows to ItemsTrie and may set IndexDeSelection to the row that should
        /// be selected after the build.
        /// </summary>
        public delegate void ListDelegateOrder(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie);
        public delegate void AppelTraitementHandler(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats, ref BListViewItem IndexDeSelection, BListViewItemCollection Items);
        public delegate void EventCanModifEventHandler(ListeAvecBouton Source, EventCanModifEventArgs Args);

        public class EventCanModifEventArgs : EventArgs
        {
            public readonly int Ligne;
            public bool CanModify = true;

            public EventCanModifEventArgs(int Ligne)
            {
                this.Ligne = Ligne;
            }
        }

        /// <summary>Tool tips of the size grid columns.</summary>
        public static class ChampsGrille
        {
            /// <summary>
            /// Translated once, when the class is first used.
            /// </summary>
            public static readonly string InfoBulleBase = LoadPack.Translate("Quantité par taille");
        }

        private Control _BCreer, _BModifier, _BSupprimer, _BSelect, _BClone;
        /// <summary>
        /// Counts builds, so only the display of the latest one is kept.
        /// </summary>
        private int _Generation;
        public ListDelegateOrder ThreadStart;
        public string TypeFormSaisie = "";
        /// <summary>
        /// When set, the first row is selected after a build that names no row, and (From018) the
        /// list builds itself once its control is created.
        /// </summary>
        public bool ActiveLecture = true;
        public bool ActiveFocus = true;
        public bool MonoLecture;
        public bool Quarantaine = true;

        /// <summary>The fill procedure as a long job: when set, it builds the rows instead of ThreadStart.</summary>
        public event AppelTraitementHandler AppelTraitement;
        public event EventBrowse ApresConstructionListe;
        public event EventHandler ApresGenerationList;
        public event EventCanModifEventHandler EventCanModif;
        public event EventData EventCreation;
        public event EventData EventModification;
        public event EventData EventSuppression;
        public event EventData EventSelection;
        public event EventData EventClone;
        public event PEventArpreConstructeur EventApresCreation;
        public event PEventArpreConstructeur EventApresModification;
        public event PEventArpreConstructeur EventApresSuppression;
        public event EventHandler EventApresValidation;

        public ListeAvecBouton()
        {
            // The edit, delete, select and clone buttons follow the selection at each change.
            SelectedIndexChanged += delegate { _EtatBoutons(); };
        }

        public Control BCreer
        {
            get { return _BCreer; }
            set { _Bouton(ref _BCreer, value, delegate { Creer(); }); }
        }

        public Control BModifier
        {
            get { return _BModifier; }
            set { _Bouton(ref _BModifier, value, delegate { Modifier(); }); }
        }

        public Control BSupprimer
        {
            get { return _BSupprimer; }
            set { _Bouton(ref _BSupprimer, value, delegate { Supprimer(); }); }
        }

        public Control BSelect
        {
            get { return _BSelect; }
            set { _Bouton(ref _BSelect, value, delegate { Selection(); }); }
        }

        public Control BClone
        {
            get { return _BClone; }
            set { _Bouton(ref _BClone, value, delegate { Modifier(true); }); }
        }

        /// <summary>Index of the first cell after the row's object: the callers' own data.</summary>
        public int CustomDatasIndex
        {
            // data[Columns.Count] holds the row's object, so with 3 columns the custom data start
            // at data[4].
            get { return Columns.Count + 1; }
        }

        public object GetCustomData(int Ligne, int Position)
        {
            BListViewModule[] d = Items[Ligne].data;
            int i = CustomDatasIndex + Position;
            // Position 0 on a 3-column list reads data[4]; past the end of the row the result is
            // null rather than an exception.
            return i < d.Length ? d[i].donnee : null;
        }

        private void _Bouton(ref Control Champ, Control Bouton, EventHandler Action)
        {
            // Assigning a button subscribes its Click to the action and sets its enabled state at
            // once.
            Champ = Bouton;
            if (Bouton != null)
                Bouton.Click += Action;
            _EtatBoutons();
        }

        private void _EtatBoutons()
        {
            // The create button is left out because creation needs no selected row.
            bool s = SelectValide();
            if (_BModifier != null) _BModifier.Enabled = s;
            if (_BSupprimer != null) _BSupprimer.Enabled = s;
            if (_BSelect != null) _BSelect.Enabled = s;
            if (_BClone != null) _BClone.Enabled = s;
        }

        #region Construction de la liste

        /// <summary>Builds the list: the fill procedure runs on a worker thread, the rows are shown on the window's thread.</summary>
        public virtual void GeneListe()
        {
            ListDelegateOrder remplir = _Remplissage();
            // Without a window handle BeginInvoke cannot be used, and without a procedure there is
            // nothing to run in the background, so both cases build on the calling thread.
            if (!IsHandleCreated || remplir == null)
            {
                GeneListeNonThread();
                return;
            }
            // For example, two quick calls take generations 1 and 2. If build 1 finishes last, 1
            // differs from 2 on the window thread and its rows are thrown away.
            int generation = Interlocked.Increment(ref _Generation);
            Thread t = new Thread(delegate()
            {
                BListViewItem choix = null;
                // Each build fills its own collection, so the worker does not touch the rows shown
                // meanwhile.
                BListViewItemCollection items = new BListViewItemCollection();
                remplir(ref choix, items);
                // A list closed during the build gets no update.
                if (IsHandleCreated && !IsDisposed)
                {
                    BeginInvoke(new MethodInvoker(delegate
                    {
                        if (generation == _Generation)
                            _Affiche(items, choix);
                    }));
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>Builds the list on the calling thread.</summary>
        public virtual void GeneListeNonThread()
        {
            // Raising the counter here discards the result of any background build still running.
            Interlocked.Increment(ref _Generation);
            BListViewItem choix = null;
            BListViewItemCollection items = new BListViewItemCollection();
            ListDelegateOrder remplir = _Remplissage();
            if (remplir != null)
                remplir(ref choix, items);
            _Affiche(items, choix);
        }

        /// <summary>The procedure that fills the rows: AppelTraitement (run as a job) or ThreadStart.</summary>
        private ListDelegateOrder _Remplissage()
        {
            // The event is read once into a local, so handlers changed later do not affect this
            // build. Each run gets a new job object and new stats.
            AppelTraitementHandler traitement = AppelTraitement;
            if (traitement == null)
                return ThreadStart;
            return delegate(ref BListViewItem Choix, BListViewItemCollection Items)
            {
                traitement(new DesignProgress.Traitment(), new TemplateObjet.ProgressStats(), ref Choix, Items);
            };
        }

        /// <summary>Builds the list on the calling thread, then selects the row at Selection.</summary>
        public void GeneListeNonThread(int Selection)
        {
            GeneListeNonThread();
            // Out-of-range values keep the selection that _Affiche made.
            if (Selection >= 0 && Selection < Items.Count)
                Selected = Selection;
        }

        /// <summary>Rebuilds the list, keeping the selected row when KeepSelection.</summary>
        public void RefreshPageList(bool KeepSelection)
        {
            int s = Selected;
            GeneListeNonThread();
            // With no selection, s is -1, which passes the test and leaves the list unselected.
            if (KeepSelection && s < Items.Count)
                Selected = s;
        }

        protected void _Affiche(BListViewItemCollection NewItems, BListViewItem Choix)
        {
            // The old selection is cleared before the rows are replaced so that it does not point
            // into the previous collection.
            AnnuleMultiSelect();
            Selected = -1;
            Items = NewItems;
            OrderList();
            if (ApresConstructionListe != null)
                ApresConstructionListe(this, new EventBrowseArgs(Items));
            // Choix is looked up after OrderList, so its index is its place among the sorted rows.
            if (Choix != null)
                Selected = Items.IndexOf(Choix);
            else if (ActiveLecture && Items.Count > 0)
                Selected = 0;
            _EtatBoutons();
            if (ApresGenerationList != null)
                ApresGenerationList(this, EventArgs.Empty);
        }

        #endregion

        #region Boutons

        private object[] _References()
        {
            List<object> l = new List<object>();
            foreach (BListViewItem i in GetMultiSelect())
                l.Add(GetChampDeReference(i));
            return l.ToArray();
        }

        private IBrowseRecordFormTemplate _Fiche()
        {
            // An empty TypeFormSaisie makes create, modify and delete stop without a window.
            if (string.IsNullOrEmpty(TypeFormSaisie))
                return null;
            // The name must resolve to a type with a public parameterless constructor; an unknown
            // name throws rather than returning null.
            Type t = Type.GetType(TypeFormSaisie, true);
            return (IBrowseRecordFormTemplate)Activator.CreateInstance(t);
        }

        /// <summary>Opens the record window (new record when Reference is null) and rebuilds the list once it is validated.</summary>
        private void _Ouvre(object Reference, object Contexte, bool Clone, PEventArpreConstructeur Apres)
        {
            IBrowseRecordFormTemplate fiche = _Fiche();
            if (fiche == null)
                return;
            Form f = fiche.CreateRecordWindow(FindForm());
            // The after-creation or after-modification event gets the new window before it loads
            // anything, so handlers can prepare it.
            if (Apres != null)
                Apres(this, new EventRecord(fiche, Reference));
            // the context the list's event gave, if any (FromBornArrondi of 018 takes none)
            if (Contexte != null)
                fiche.SetBrowseContext(Contexte);
            if (f != null)
            {
                // Only a validated record raises EventApresValidation and rebuilds the list; a
                // window closed without validation leaves the list as it is.
                f.FormClosed += delegate
                {
                    if (fiche.GetIfRecordValidated())
                    {
                        if (EventApresValidation != null)
                            EventApresValidation(this, EventArgs.Empty);
                        GeneListe();
                    }
                };
            }
            // Called last, once the context and the close handler are in place. A null reference
            // means a new record, and Clone loads a copy.
            fiche.LoadData(Reference, Clone);
        }

        public void Creer()
        {
            BrowseEventDataArgs e = new BrowseEventDataArgs(ChampDeReference, _References());
            if (EventCreation != null)
                EventCreation(this, e);
            if (!e.Cancel)
                _Ouvre(null, e.BrowseContext, false, EventApresCreation);
        }

        public void Modifier(bool Clone = false)
        {
            if (!SelectValide())
                return;
            // EventCanModif can veto modifying the selected row before any modification event is
            // raised.
            EventCanModifEventArgs c = new EventCanModifEventArgs(Selected);
            if (EventCanModif != null)
                EventCanModif(this, c);
            if (!c.CanModify)
                return;
            BrowseEventDataArgs e = new BrowseEventDataArgs(ChampDeReference, _References());
            // Cloning raises EventClone instead of EventModification and opens the same reference
            // with Clone set.
            EventData ev = Clone ? EventClone : EventModification;
            if (ev != null)
                ev(this, e);
            if (!e.Cancel)
                _Ouvre(ChampDeReference, e.BrowseContext, Clone, EventApresModification);
        }

        public void Supprimer()
        {
            if (!SelectValide())
                return;
            BrowseEventDataArgs e = new BrowseEventDataArgs(ChampDeReference, _References());
            if (EventSuppression != null)
                EventSuppression(this, e);
            if (e.Cancel)
                return;
            IBrowseRecordFormTemplate fiche = _Fiche();
            if (fiche == null)
                return;
            if (EventApresSuppression != null)
                EventApresSuppression(this, new EventRecord(fiche, ChampDeReference));
            if (e.BrowseContext != null)
                fiche.SetBrowseContext(e.BrowseContext);
            // Handlers may replace ChampsDeSelection or fill Quarantaines before the delete; the
            // list is rebuilt in the callback that DeleteRecord receives.
            fiche.DeleteRecord(e.ChampsDeSelection, e.Quarantaines, delegate { GeneListe(); });
        }

        public void Selection()
        {
            if (!SelectValide())
                return;
            BrowseEventDataArgs e = new BrowseEventDataArgs(ChampDeReference, _References());
            // Selection only raises the event; the list opens no window.
            if (EventSelection != null)
                EventSelection(this, e);
        }

        /// <summary>A double-click on a row modifies it when the list has a modify button.</summary>
        protected internal override void OnDoubleClickLigne()
        {
            base.OnDoubleClickLigne();
            // A double-click follows the modify button: nothing happens without that button or
            // while it is disabled.
            if (_BModifier != null && _BModifier.Enabled)
                Modifier();
        }

        #endregion
    }
}
