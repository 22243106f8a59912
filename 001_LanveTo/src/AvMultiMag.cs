/*
 * Shows the stores as a browse list with a checkbox column and answers queries about which ones
 * are checked. Each reader first makes sure the list has been built at least once: if
 * _LecteurUneFois is still false it starts a build and pumps the message loop until
 * browseMag_ApresConstructionListe sets it. A checkbox change updates the header count, re-checks
 * forced stores and raises EvChangeSelection, unless _PasAutoClic says the control is changing
 * boxes itself. Before each build the checked codes are saved in _TempList, and afterwards they
 * are put back, so a rebuild keeps the selection. A linked FilterComponent is kept in step with
 * the checkboxes in both directions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AvForm;
using AvForm.FormFlottante;
using AvForm.VirtualForms;
using Browse;
using Filters.Extractor;
using LoadResources;
using Listes;
using Parametre;
using VegaControl;
using Filters;

namespace LanveTo
{
    public partial class AvMultiMag : VUserControl
    {
        /// <summary>
        /// Nesting counter rather than a flag: while it is above zero, checkbox changes made by the
        /// control itself do not raise EvChangeSelection, and bulk methods raise it once when the
        /// count is back to zero.
        /// </summary>
        private int _PasAutoClic;

        /// <summary>
        /// Becomes true when a build finishes in browseMag_ApresConstructionListe; every reader
        /// below waits on it.
        /// </summary>
        private bool _LecteurUneFois;

        /// <summary>
        /// Error bubble opened by ControlSaisie; a rebuild, a checkbox change or a new check closes
        /// and clears it, so at most one is open.
        /// </summary>
        private VCtrlHotSpot _VCtrlHotSpot;

        private FilterComponent _FiltreLie;

        /// <summary>
        /// Filtre lié.
        /// </summary>
        public FilterComponent LiaisonFiltre
        {
            get
            {
                return _FiltreLie;
            }
            // Unbinds the old component only when a different one is assigned, then binds the new
            // one before storing it.
            set
            {
                if (value != _FiltreLie)
                {
                    UnBind(_FiltreLie);
                }
                Bind(value);
                _FiltreLie = value;
            }
        }

        /// <summary>
        /// Copies the "Magasin" filter into the checkboxes: a row is unchecked when the filter's
        /// value for its reference key is non-zero, and checked otherwise. Only rows whose state
        /// differs are touched, and EvChangeSelection is raised only if at least one box flipped
        /// and eventChanged is true; the call made after a build passes false.
        /// </summary>
        private void SelectFiltre(FilterComponent filtre, bool eventChanged = true)
        {
            bool changed = false;
            Filter baseFilter = filtre.RAWFilter.GetOrCreateFilter("Magasin");
            for (int i = 0; i < browseMag.Items.Count; i++)
            {
                CheckState checkState = ((baseFilter[browseMag.GetChampDeReference(i).ToString()] != 0) ? CheckState.Unchecked : CheckState.Checked);
                if (checkState != browseMag.Items[i].data[0].Check)
                {
                    browseMag.Items[i].data[0].Check = checkState;
                    changed = true;
                }
            }
            if (changed && this.EvChangeSelection != null && eventChanged)
            {
                this.EvChangeSelection(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Two-way link; a null filter attaches nothing. Because SelectFiltre raises
        /// EvChangeSelection only when a box actually flips, a round trip that leaves the boxes as
        /// they were does not raise it again.
        /// </summary>
        private void Bind(FilterComponent filtre)
        {
            if (filtre != null)
            {
                EvChangeSelection += delegate
                {
                    // Rewrites the filter from scratch: accepted mode, everything excluded, then
                    // each checked store included back.
                    Filter orCreateFilter = filtre.RAWFilter.GetOrCreateFilter("Magasin");
                    orCreateFilter.SaveMode = Filter.FilterMode.Accepted;
                    orCreateFilter.ExcludeAll();
                    // Begin/End wrap the includes so the component sees one batched change; the
                    // finally keeps EndSelectionChanged paired with Begin even if GetListMags
                    // throws.
                    filtre.BeginSelectionChanged();
                    try
                    {
                        // With a single-row list, GetListMags returns that row whether or not it
                        // is checked, so the lone store is always included.
                        foreach (string listMag in GetListMags())
                        {
                            filtre.Include("Magasin", listMag);
                        }
                    }
                    finally
                    {
                        filtre.EndSelectionChanged();
                    }
                };
                filtre.SelectionChanged += delegate
                {
                    SelectFiltre(filtre);
                };
            }
        }

        private void UnBind(FilterComponent filtre)
        {
        }

        /// <summary>
        /// Raised at the end of each finished build, with the browse itself as sender.
        /// </summary>
        public event EventHandler BrowseGenerated;

        /// <summary>
        /// Raised after a user checkbox change, after Clear and SelectTousMagasin, and by
        /// SelectFiltre when a linked filter changes the boxes.
        /// </summary>
        public event EventHandler EvChangeSelection;

        /// <summary>
        /// Passes no reference currency and no store restriction, so it only compares the checked
        /// rows with one another.
        /// </summary>
        [Browsable(false)]
        public bool MultiMonnaies => _GetMonnaies("");

        /// <summary>
        /// Returns true when the checked rows, limited to No_Magasins if any are given, do not all
        /// carry the same value in custom slot 2. With reference "3", a single checked row holding
        /// "5" already gives true. With "", the first checked row sets the reference: values "3",
        /// "3", "5" give true at the third row. Zero or one matching row gives false. Duplicate
        /// store keys collapse in the dictionary.
        /// </summary>
        private bool _GetMonnaies(string No_Monnaies, params string[] No_Magasins)
        {
            Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
            foreach (string key in No_Magasins)
            {
                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, value: true);
                }
            }

            bool result = false;
            // Starts a build only if none has finished; the loop then sleeps 10 ms at a time and
            // pumps messages on this thread so the build can complete and set the flag.
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }
            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            string monnaieRef = No_Monnaies;
            for (int j = 0; j < browseMag.Items.Count; j++)
            {
                // Skips rows outside the requested store keys, compared as strings, and rows that
                // are not checked.
                if ((dictionary.Count > 0 && !dictionary.ContainsKey(Convert.ToString(browseMag.GetChampDeReference(j)))) || browseMag.Items[j].data[0].Check != CheckState.Checked)
                {
                    continue;
                }
                if (monnaieRef != "")
                {
                    if (monnaieRef != Convert.ToString(browseMag.GetCustomData(j, 2)))
                    {
                        result = true;
                        break;
                    }
                }
                else
                {
                    monnaieRef = Convert.ToString(browseMag.GetCustomData(j, 2));
                }
            }
            return result;
        }

        /// <summary>
        /// Same scan as _GetMonnaies but on custom slot 0 and with no caller reference: the result
        /// is true as soon as two included checked rows differ, so values "1", "1", "2" give true
        /// at the third row.
        /// </summary>
        [Browsable(false)]
        public bool MultiSociete(params string[] No_Magasins)
        {
            Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
            foreach (string key in No_Magasins)
            {
                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, value: true);
                }
            }

            bool result = false;
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }
            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            string societeRef = "";
            for (int j = 0; j < browseMag.Items.Count; j++)
            {
                if ((dictionary.Count > 0 && !dictionary.ContainsKey(Convert.ToString(browseMag.GetChampDeReference(j)))) || browseMag.Items[j].data[0].Check != CheckState.Checked)
                {
                    continue;
                }
                if (societeRef != "")
                {
                    if (societeRef != Convert.ToString(browseMag.GetCustomData(j, 0)))
                    {
                        result = true;
                        break;
                    }
                }
                else
                {
                    societeRef = Convert.ToString(browseMag.GetCustomData(j, 0));
                }
            }
            return result;
        }

        /// <summary>
        /// Reference keys, as strings, of stores that must stay checked; browseMag_EvCheckBoxChange
        /// re-checks them after each user change. Filled by ForceMagasin.
        /// </summary>
        internal Dictionary<string, bool> _DicForce = new Dictionary<string, bool>();

        /// <summary>
        /// Slot 1 codes of the checked rows, captured by CalculListe before a build and reapplied
        /// by LoadListCodeMags after it. When this list is empty, every row ends up unchecked after
        /// a multi-row build.
        /// </summary>
        private List<int> _TempList = new List<int>();


        public AvMultiMag()
        {
            try
            {
                InitializeComponent();
                // The tree selector calls back here so the header count follows its changes too.
                avTreeSelect1.CalculMax = _CalculMax;
                if (!Params.DesignMode)
                {
                    AutoFormat.ForceFormat(browseColumnHeader1, FormatHeaderType.SocieteMagasinDepot, new string[] { "m" });
                    // Embeds the tree selector in the first column's header.
                    browseColumnHeader1.Control.Controls.Add(avTreeSelect1);
                    // Called once directly so the selector is placed before any resize occurs.
                    Control_Resize(browseColumnHeader1, EventArgs.Empty);
                    browseColumnHeader1.Control.Resize += Control_Resize;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pins the 16-pixel selector to the header's right edge with a 4-pixel margin and makes it
        /// two pixels shorter than the header. For example, a width of 105 and a header height of
        /// 20 give x = 105 - 16 - 4 = 85 and a height of 18. BringToFront keeps it above the header
        /// drawing.
        /// </summary>
        private void Control_Resize(object sender, EventArgs e)
        {
            avTreeSelect1.Size = new Size(16, browseMag.TailleHeader - 2);
            avTreeSelect1.Location = new Point(browseColumnHeader1.Width - avTreeSelect1.Width - 4, 0);
            avTreeSelect1.BringToFront();
        }

        /// <summary>
        /// Reference keys of the checked rows. With exactly one row, that row is returned whether
        /// or not it is checked. With several rows and none checked, the list is empty.
        /// </summary>
        public ArrayList GetArrayListMags()
        {
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }
            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            ArrayList arrayList = new ArrayList();
            if (browseMag.Items.Count == 1)
            {
                arrayList.Add(browseMag.GetChampDeReference(0).ToString());
                return arrayList;
            }
            for (int i = 0; i < browseMag.Items.Count; i++)
            {
                if (browseMag.Items[i].data[0].Check == CheckState.Checked)
                {
                    arrayList.Add(browseMag.GetChampDeReference(i).ToString());
                }
            }
            return arrayList;
        }

        /// <summary>
        /// Same rules as GetArrayListMags with a typed list; Bind and ControlSaisie both rely on
        /// it.
        /// </summary>
        public List<string> GetListMags()
        {
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }
            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            List<string> list = new List<string>();
            if (browseMag.Items.Count == 1)
            {
                list.Add(browseMag.GetChampDeReference(0).ToString());
                return list;
            }
            for (int i = 0; i < browseMag.Items.Count; i++)
            {
                if (browseMag.Items[i].data[0].Check == CheckState.Checked)
                {
                    list.Add(browseMag.GetChampDeReference(i).ToString());
                }
            }
            return list;
        }

        /// <summary>
        /// Same selection rules, with each key converted by Convert.ToInt64, so a key that does not
        /// convert throws.
        /// </summary>
        public List<long> GetNoMagains()
        {
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }

            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            var list = new List<long>();


            if (browseMag.Items.Count == 1)
            {
                list.Add(Convert.ToInt64(browseMag.GetChampDeReference(0)));
                return list;
            }

            for (int i = 0; i < browseMag.Items.Count; i++)
            {
                if (browseMag.Items[i].data[0].Check == CheckState.Checked)
                {
                    list.Add(Convert.ToInt64(browseMag.GetChampDeReference(i)));
                }
            }

            return list;
        }

        /// <summary>
        /// Maps each checked row's reference key to its slot 2 value. There is no single-row
        /// shortcut here, so a lone unchecked row gives an empty dictionary. Add throws if two
        /// checked rows share a key.
        /// </summary>
        public Dictionary<string, string> GetListMagMonnnaies()
        {
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }
            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            for (int i = 0; i < browseMag.Items.Count; i++)
            {
                if (browseMag.Items[i].data[0].Check == CheckState.Checked)
                {
                    dictionary.Add(browseMag.GetChampDeReference(i).ToString(), Convert.ToString(browseMag.GetCustomData(i, 2)));
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Slot 1 values as ints, with the same single-row rule; these are the same codes that
        /// CalculListe stores and LoadListCodeMags matches.
        /// </summary>
        public List<int> GetListCodeMags()
        {
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }
            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            List<int> list = new List<int>();
            if (browseMag.Items.Count == 1)
            {
                list.Add(Convert.ToInt32(browseMag.GetCustomData(0, 1)));
                return list;
            }
            for (int i = 0; i < browseMag.Items.Count; i++)
            {
                if (browseMag.Items[i].data[0].Check == CheckState.Checked)
                {
                    list.Add(Convert.ToInt32(browseMag.GetCustomData(i, 1)));
                }
            }
            return list;
        }

        /// <summary>
        /// Unchecks every row, then raises EvChangeSelection once. A single-row list is fully
        /// selected instead, so its lone store stays chosen.
        /// </summary>
        public void Clear()
        {
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }
            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            if (browseMag.Items.Count == 1)
            {
                SelectTousMagasin();
                return;
            }
            // Incrementing, rather than setting a flag, keeps suppression in place when this runs
            // inside another suppressed call; only the outermost caller at zero raises the event.
            _PasAutoClic++;
            try
            {
                foreach (BListViewItem item in (ArrayList)browseMag.Items)
                {
                    if (item.data[0].Check == CheckState.Checked)
                    {
                        item.data[0].Check = CheckState.Unchecked;
                    }
                }
            }
            finally
            {
                _PasAutoClic--;
            }
            // Raised even when no box was checked beforehand.
            if (_PasAutoClic == 0 && this.EvChangeSelection != null)
            {
                this.EvChangeSelection(this, EventArgs.Empty);
            }
            Invalidate();
        }

        /// <summary>
        /// Checks every row, ignoring _DicForce, and raises a single EvChangeSelection when not
        /// nested.
        /// </summary>
        public void SelectTousMagasin()
        {
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }
            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            _PasAutoClic++;
            try
            {
                foreach (object item in (ArrayList)browseMag.Items)
                {
                    ((BListViewItem)item).data[0].Check = CheckState.Checked;
                }
            }
            finally
            {
                _PasAutoClic--;
            }
            if (_PasAutoClic == 0 && this.EvChangeSelection != null)
            {
                this.EvChangeSelection(this, EventArgs.Empty);
            }
            Invalidate();
        }

        /// <summary>
        /// Checks a row exactly when its reference key, read with "as string", is in mags. A key
        /// that is not a string reads as null and only matches a null entry. No EvChangeSelection
        /// is raised. CalculListe then saves the result so that a later rebuild restores it; the
        /// single-row path returns before that call.
        /// </summary>
        public void IncludeListMags(List<string> mags)
        {
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }
            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            if (browseMag.Items.Count == 1)
            {
                browseMag.Items[0].data[0].Check = CheckState.Checked;
                return;
            }
            for (int i = 0; i < browseMag.Items.Count; i++)
            {
                if (mags.IndexOf(browseMag.GetChampDeReference(i) as string) < 0)
                {
                    browseMag.Items[i].data[0].Check = CheckState.Unchecked;
                }
                else
                {
                    browseMag.Items[i].data[0].Check = CheckState.Checked;
                }
            }
            CalculListe();
        }

        /// <summary>
        /// Same as the string overload, but each key goes through Convert.ToInt64 before the
        /// lookup.
        /// </summary>
        public void IncludeListMags(List<long> mags)
        {
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }

            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            if (browseMag.Items.Count == 1)
            {
                browseMag.Items[0].data[0].Check = CheckState.Checked;
                return;
            }
            for (int i = 0; i < browseMag.Items.Count; i++)
            {
                if (mags.IndexOf(Convert.ToInt64(browseMag.GetChampDeReference(i))) < 0)
                {
                    browseMag.Items[i].data[0].Check = CheckState.Unchecked;
                }
                else
                {
                    browseMag.Items[i].data[0].Check = CheckState.Checked;
                }
            }
            CalculListe();
        }

        /// <summary>
        /// Inverse of IncludeListMags: listed stores are unchecked and all others checked. Keys
        /// "1", "2", "3" with mags ["2"] leave 1 and 3 checked.
        /// </summary>
        public void ExcludeListMags(List<string> mags)
        {
            if (!_LecteurUneFois)
            {
                browseMag.DeVeouillage();
                browseMag.GeneListe();
            }
            while (!_LecteurUneFois)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            if (browseMag.Items.Count == 1)
            {
                browseMag.Items[0].data[0].Check = CheckState.Checked;
                return;
            }
            for (int i = 0; i < browseMag.Items.Count; i++)
            {
                if (mags.IndexOf(browseMag.GetChampDeReference(i) as string) < 0)
                {
                    browseMag.Items[i].data[0].Check = CheckState.Checked;
                }
                else
                {
                    browseMag.Items[i].data[0].Check = CheckState.Unchecked;
                }
            }
            CalculListe();
        }

        /// <summary>
        /// Matches slot 1 codes, not reference keys. construction must be true when called from the
        /// build-finished handler, because _LecteurUneFois is only set after this returns there and
        /// the wait would never end.
        /// </summary>
        public void LoadListCodeMags(List<int> mags, bool construction = false)
        {
            if (!construction)
            {
                if (!_LecteurUneFois)
                {
                    browseMag.DeVeouillage();
                    browseMag.GeneListe();
                }
                while (!_LecteurUneFois)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
            }
            if (browseMag.Items.Count == 1)
            {
                browseMag.Items[0].data[0].Check = CheckState.Checked;
                return;
            }
            for (int i = 0; i < browseMag.Items.Count; i++)
            {
                if (mags.IndexOf(Convert.ToInt32(browseMag.GetCustomData(i, 1))) < 0)
                {
                    browseMag.Items[i].data[0].Check = CheckState.Unchecked;
                }
                else
                {
                    browseMag.Items[i].data[0].Check = CheckState.Checked;
                }
            }
        }

        /// <summary>
        /// A list of at most one row with no active filter is fully checked and the control
        /// disabled, since there is nothing to choose. Otherwise the codes saved before the build
        /// are reapplied and the control is enabled again. Both paths then close any bubble, resync
        /// from the linked filter without raising the event, refresh the count, mark the list as
        /// built and raise BrowseGenerated.
        /// </summary>
        private void browseMag_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            if (browseMag.Items.Count <= 1 && !browseMag.CurrentFilter.FilterActive)
            {
                _LecteurUneFois = true;
                browseMag.CheckBoxAll(browseColumnHeader1);
                base.Enabled = false;
            }
            else
            {
                LoadListCodeMags(_TempList, construction: true);
                if (!base.Enabled)
                {
                    base.Enabled = true;
                }
            }
            if (_VCtrlHotSpot != null)
            {
                _VCtrlHotSpot.Close();
                _VCtrlHotSpot = null;
            }
            if (_FiltreLie != null)
            {
                SelectFiltre(_FiltreLie, eventChanged: false);
            }
            _CalculMax();
            _LecteurUneFois = true;
            if (BrowseGenerated != null)
            {
                BrowseGenerated(browseMag, EventArgs.Empty);
            }
        }

        /// <summary>
        /// First build at run time; readers also start one themselves if this has not finished.
        /// </summary>
        private void AvMultiMag_Load(object sender, EventArgs e)
        {
            if (!Params.DesignMode)
            {
                browseMag.GeneListe();
            }
        }

        public void GeneListe()
        {
            browseMag.GeneListe();
        }

        /// <summary>
        /// Runs after checkbox changes: refreshes the tree selector, closes the bubble, re-checks
        /// forced stores among the changed items so they cannot be unticked, updates the count,
        /// then raises EvChangeSelection unless suppressed.
        /// </summary>
        private void browseMag_EvCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            avTreeSelect1.UpdateSelection();
            if (_VCtrlHotSpot != null)
            {
                _VCtrlHotSpot.Close();
                _VCtrlHotSpot = null;
            }
            foreach (BListViewItem item in e.Items)
            {
                string key = browseMag.GetChampDeReference(item).ToString();
                if (_DicForce.ContainsKey(key))
                {
                    item.data[0].Check = CheckState.Checked;
                }
            }
            _CalculMax();
            if (_PasAutoClic == 0 && this.EvChangeSelection != null)
            {
                this.EvChangeSelection(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Counts the checked rows into the header title: 3 checked gives "Magasins (3)" through
        /// LoadPack.StringFormat, and zero gives the translated plain title.
        /// </summary>
        private void _CalculMax()
        {
            int checkedCount = 0;
            foreach (BListViewItem item in (ArrayList)browseMag.Items)
            {
                if (item.data[0].Check == CheckState.Checked)
                {
                    checkedCount++;
                }
            }
            if (checkedCount > 0)
            {
                browseColumnHeader1.Text = LoadPack.StringFormat("Magasins ({0})", checkedCount);
            }
            else
            {
                browseColumnHeader1.Text = LoadPack.Translate("Magasins");
            }
        }

        /// <summary>
        /// Returns true when the selection fails a check and false when it passes. The checks run
        /// in order: nothing selected, mixed currency if Monnaies, mixed société if Societe. The
        /// first failure opens a numbered message bubble on this control when AfficherErreur is
        /// set, then returns. Under GetListMags' single-row rule, a one-row list never fails the
        /// empty check.
        /// </summary>
        public bool ControlSaisie(bool Monnaies, bool Societe, bool AfficherErreur, string No_Monnaies, params string[] No_Magasins)
        {
            if (_VCtrlHotSpot != null)
            {
                _VCtrlHotSpot.Close();
                _VCtrlHotSpot = null;
            }
            if (GetListMags().Count == 0)
            {
                if (AfficherErreur)
                {
                    _VCtrlHotSpot = new VCtrlHotSpot(this, 150994985);
                }
                return true;
            }
            if (Monnaies && _GetMonnaies(No_Monnaies, No_Magasins))
            {
                if (AfficherErreur)
                {
                    _VCtrlHotSpot = new VCtrlHotSpot(this, 150995010);
                }
                return true;
            }
            if (Societe && MultiSociete(No_Magasins))
            {
                if (AfficherErreur)
                {
                    _VCtrlHotSpot = new VCtrlHotSpot(this, 150995013);
                }
                return true;
            }
            return false;
        }

        public bool ControlSaisie(bool Monnaies)
        {
            // Shows errors, uses no reference currency and no store restriction.
            return ControlSaisie(Monnaies, AfficherErreur: true, "");
        }

        public bool ControlSaisie(bool Monnaies, string No_Monnaies)
        {
            return ControlSaisie(Monnaies, AfficherErreur: true, No_Monnaies);
        }

        /// <summary>
        /// Leaves the société check off and applies no store restriction.
        /// </summary>
        public bool ControlSaisie(bool Monnaies, bool AfficherErreur, string No_Monnaies)
        {
            return ControlSaisie(Monnaies, Societe: false, AfficherErreur, No_Monnaies);
        }

        /// <summary>
        /// Replaces the forced set and ignores duplicates. Nothing is checked now; the rule applies
        /// from the next checkbox change.
        /// </summary>
        public void ForceMagasin(List<string> ListMagasin)
        {
            _DicForce.Clear();
            foreach (string item in ListMagasin)
            {
                if (!_DicForce.ContainsKey(item))
                {
                    _DicForce.Add(item, value: true);
                }
            }
        }

        /// <summary>
        /// Stores keys with ToString so they match the string reference keys, e.g. 42 becomes "42".
        /// </summary>
        public void ForceMagasin(List<long> ListMagasin)
        {
            _DicForce.Clear();
            foreach (long item in ListMagasin)
            {
                if (!_DicForce.ContainsKey(item.ToString()))
                {
                    _DicForce.Add(item.ToString(), value: true);
                }
            }
        }

        /// <summary>
        /// Declared with "void", this hides the inherited Control.Focus; a call made through a
        /// Control reference reaches the base method instead of the list.
        /// </summary>
        public void Focus()
        {
            browseMag.Focus();
        }

        /// <summary>
        /// Hides the inherited Select in the same way, sending selection to the list.
        /// </summary>
        public void Select()
        {
            browseMag.Select();
        }

        private void AvMultiMag_Enter(object sender, EventArgs e)
        {
            browseMag.Focus();
        }

        /// <summary>
        /// Saves the checked codes before each build so that browseMag_ApresConstructionListe can
        /// restore them.
        /// </summary>
        private void browseMag_EventAvantGesliste(object sender, EventArgs e)
        {
            CalculListe();
        }

        /// <summary>
        /// With a single row, stores that row's code whether or not it is checked; otherwise stores
        /// the codes of the checked rows. Either way _TempList is replaced by a new list.
        /// </summary>
        private void CalculListe()
        {
            List<int> list = new List<int>();
            if (browseMag.Items.Count == 1)
            {
                list.Add(Convert.ToInt32(browseMag.GetCustomData(0, 1)));
                _TempList = list;
                return;
            }
            for (int i = 0; i < browseMag.Items.Count; i++)
            {
                if (browseMag.Items[i].data[0].Check == CheckState.Checked)
                {
                    list.Add(Convert.ToInt32(browseMag.GetCustomData(i, 1)));
                }
            }
            _TempList = list;
        }

        private delegate void BrowseReady();
    }
}
