/*
 * Ties a custom list control to the lifecycle of the form that hosts it, persists its layout
 * settings, and applies the user's theme and behaviour settings to it. When the parent chain
 * changes, it looks for the form, subscribes to the form's Load, Shown, Move and Closed events and
 * forwards them to overridable VBrowse_ hooks; if there is no form yet, it waits on the topmost
 * ancestor instead. The first UpdateIU call records the original column positions, loads the saved
 * layout, refreshes the columns and builds the popup, while every call reapplies colours, fonts
 * and timer latencies. The layout is stored as a "icon;columns;total position" string under
 * NomDeSauveGarde plus ".SauveBrowse", written by SauveBrowse and read back by LoadBrowse. The
 * multi-check methods keep _ListCheck in step under _MutexMulti, keyed by the value stored just
 * past the last column of each item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using TemplateObjet;
using utilitaires;
using VegaControl;
using VegaControl.Block;
using Parametre;
using LoadResources;

namespace Listes
{
    public partial class BListView: Control, IUpdateIU
    {
        /// <summary>
        /// Handles a parent change on the control or, once re-hooked, on one of its ancestors; in
        /// design mode it returns at once, so the designer never subscribes to form events.
        /// </summary>
        private void BListView_ParentChanged(object sender, EventArgs e)
        {
            if (Parametre.Params.DesignMode)
            {
                return;
            }
            _Form = FindForm();
            // Walks up from the sender's parent to the topmost ancestor; for example, a list in
            // panel P inside container C that has no parent yet ends with t = C, and t is null
            // only when the sender has no parent.
            Control t = ((Control)sender).Parent;
            while (t != null && t.Parent != null) 
            {
                t = t.Parent;
            }
            if (_Form != null)
            {
                // Load is always subscribed, but a form that has already loaded will not raise it
                // again, so the next test calls the load hook directly in that case.
                _Form.Load += OldForm_Load;
                // A VForm counts as loaded by its IsLoad flag; any other form counts as loaded
                // only when it is a ThemeForm, so a plain Form waits for its Load event.
                if (_Form is VForm ? ((VForm)_Form).IsLoad : _Form is ThemeForm)
                {
                    
                    // The counter is raised only for the direct call and lowered in finally, so an
                    // exception in the hook still leaves it balanced.
                    compmoSauv++;
                    try
                    {
                        VBrowse_Load(t, EventArgs.Empty);
                    }
                    finally
                    {
                        compmoSauv--;
                    }
                }
                _Form.Closed += OldForm_Closed;
                _Form.Move += OldForm_Move;
                _Form.Shown += OldForm_Shown;
                // FormTrouver is raised only after the form is known and all four form handlers
                // are attached.
                if (FormTrouver != null)
                {
                    FormTrouver(this, EventArgs.Empty);
                }
                AllowDrop = true;
            }
            else if(t != null)
            {
                // No form is reachable yet, so the topmost ancestor gets this handler; when that
                // ancestor is parented in turn, the search runs again from there.
                t.ParentChanged += BListView_ParentChanged;
            }


            // t starts at the sender's parent, so in a normal tree it differs from the sender and
            // the sender stops listening; only the ancestor subscribed above keeps the handler.
            if ((Control)sender != t)
            { 
               ((Control)sender).ParentChanged -= BListView_ParentChanged;
            }
        }

        private void OldForm_Move(object sender, EventArgs e)
        {
            VBrowse_Move(sender, e);
        }

        private void OldForm_Shown(object sender, EventArgs e)
        {
            VBrowse_Shown(sender, e);
        }

        private void OldForm_Closed(object sender, EventArgs e)
        {
            // _TagSortie is raised after the first teardown and not lowered here, so a second
            // Closed notification leaves the control untouched.
            if (_TagSortie == 0)
            {
                VBrowse_Closed(sender, e);
                _TagSortie++;
            }
        }

        private void OldForm_Load(object sender, EventArgs e)
        {
            VBrowse_Load(sender, e);
        }

        /// <summary>
        /// The load, move and shown hooks are empty in this class; they run from the form's events
        /// or, for load, directly from the parent-change handler.
        /// </summary>
        protected virtual void VBrowse_Load(object sender, EventArgs e)
        {
        }

        protected virtual void VBrowse_Move(object sender, EventArgs e)
        {
        }
       
        protected virtual void VBrowse_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts the numbering counter at zero for the overload below.
        /// </summary>
        protected virtual void CreatePopUp()
        {
            int i = 0;
            CreatePopUp(ref i);
        }


        /// <summary>
        /// Compteur is not read in this body, and overrides receive it by reference. With
        /// _MenuSauve set, the save items and separators are shown and the sort items only when
        /// _TriePossible is true; otherwise all of them are hidden.
        /// </summary>
        protected virtual void CreatePopUp(ref int Compteur)
        {
            if (_MenuSauve)
            {
                menuItemDefault.Visible = true;
                menuItemActiveSauv.Visible = true;
                menuItemActiveSauvTrie.Visible =  _TriePossible;
                menuItemAnnulTrie.Visible =  _TriePossible;
                menuItemSeparateur1.Visible = true;
                menuItemSeparateur4.Visible = true;
                return;
            }
            menuItemDefault.Visible = false;
            menuItemActiveSauv.Visible = false;
            menuItemActiveSauvTrie.Visible = false;
            menuItemAnnulTrie.Visible = false;
            menuItemSeparateur1.Visible = false;
            menuItemSeparateur4.Visible = false;
        }

        /// <summary>
        /// Recomputes which context-menu items are visible just before the menu opens, after
        /// cancelling any cell edit in progress.
        /// </summary>
        protected virtual void MBrowse_Popup()
        {
            AnnuleSaisie();
            bool iopen = false;
            vSeparateur1.Visible = false;
            vSeparateur2.Visible = false;
            BColumnHeader cold = ActiveColumn;
            int b = 0;
            BColumnHeader cbuf = null;
            BColumnHeader tcol = null;
            // Counts the checkbox columns and finds whether _TreeColumn belongs to Columns; cbuf
            // ends as the last checkbox column seen.
            foreach (BColumnHeader r in Columns)
            {
                if (r._CheckBox)
                {
                    b++;
                    cbuf = r;
                }
                if (_TreeColumn == r)
                {
                    tcol = r;
                }
            }
            // The check-all target is the single checkbox column when exactly one exists, and
            // otherwise the active column. For example, with checkbox column A and active column
            // B, cbuf = A and cold = B, so the check items act on A while the hide item names B.
            if (b != 1)
            {
                cbuf = cold;
            }
            // With no active column, the checkbox column stands in, so a list whose only column of
            // interest is one checkbox column still gets its check items.
            if (cold == null)
            {
                cold = cbuf;
            }
            if (cold != null)
            {
                // The check-all, uncheck-all and invert items are offered only for square
                // checkboxes, not for round (CheckRond) ones, and each carries the target column
                // in Tag.
                if (cbuf._CheckBox && !cbuf.CheckRond)
                {
                    vAllCheck.Visible = true;
                    vAllCheck.Tag = cbuf;
                    vAllUncheck.Visible = true;
                    vAllUncheck.Tag = cbuf;
                    
                    vInverse.Visible = true;
                    vInverse.Tag = cbuf;
                    iopen = true;
                }
                else
                {
                    vAllCheck.Visible = false;
                    vAllUncheck.Visible = false;
                    vInverse.Visible = false;
                }
                if (_TreeColumn != null)
                {
                   
                    // The open and close items appear only when the tree column is actually one of
                    // the list's columns; tcol stays null otherwise.
                    if (_TreeColumn == tcol)
                    {
                       
                        if (tcol._CheckBox && !cbuf.CheckRond)
                        {
                           
                            vSeparateur1.Visible = true;
                        }
                        vOpen.Visible = true;
                        vOpen.Tag = tcol;
                        vClose.Visible = true;
                        vClose.Tag = tcol;
                        iopen = true;
                    }
                    else
                    {
                        vOpen.Visible = false;
                        vClose.Visible = false;
                    }
                }
                else
                {
                    vOpen.Visible = false;
                    vClose.Visible = false;
                }
                // The second separator is shown only when it is not the last menu item and at
                // least one check or tree item above it is visible.
                if (ContextMenu.MenuItems.IndexOf(vSeparateur2) < ContextMenu.MenuItems.Count - 1 && iopen)
                {
                    vSeparateur2.Visible = true;
                }
            }
            else
            {
                vOpen.Visible = false;
                vClose.Visible = false;
                vAllCheck.Visible = false;
                vAllUncheck.Visible = false;
                vInverse.Visible = false;
                vSeparateur2.Visible = false;
            }
            // Select-all and invert-selection only make sense with multi-select, so they and their
            // separator follow _MultiSelect.
            if (_MultiSelect)
            {
                vSelectAll.Visible = true;
                vSeparateur3.Visible = true;
                vInverseSelect.Visible = true;
            }
            else
            {
                vSelectAll.Visible = false;
                vSeparateur3.Visible = false;
                vInverseSelect.Visible = false;
            }
            // The hide and copy items act on cold; with no column they are disabled and the hide
            // item shows a translated placeholder text.
            if (cold == null)
            {
                menuItemHideCurColumn.Text = LoadPack.Translate("Aucune colonne sélectionnée");
                menuItemHideCurColumn.Enabled = false;
                menuItemHideCurColumn.Tag = null;

                menuItemCopyCurColumn.Enabled = false;
            }
            else
            {
                menuItemHideCurColumn.Enabled = true;
                menuItemHideCurColumn.Text =LoadPack.StringFormat("Cacher la colonne « {0} »", cold.Text);
                menuItemHideCurColumn.Tag = cold;
                menuItemCopyCurColumn.Tag = cold;

                menuItemCopyCurColumn.Enabled = true;
            }
            AfficherTypeTotalPop();
            UpdateColumns();

            // Subscribers receive the menu items after all visibility is settled, so any change
            // they make is final for this opening.
            if (ContextMenuShowed != null)
            {
                ContextMenuShowed(this, MBrowse.MenuItems);
            }
        }
        
        /// <summary>
        /// Loads the saved layout only when a form exists, outside design mode, with user settings
        /// present and _SauveBrowseList enabled.
        /// </summary>
        protected virtual void LoadBrowse()
        {
            if (FindForm() != null && !Parametre.Params.DesignMode && _UserConfort != null && _SauveBrowseList)
            {
                // The default key joins the form's type name, the parent's name and the control's
                // own name, e.g. "App.Clients" + "panel1" + "liste1" gives
                // "App.Clientspanel1liste1".
                if (NomDeSauveGarde.Length == 0)
                {
                    NomDeSauveGarde = FindForm().GetType().ToString() + Parent.Name + Name;
                }
                // Defaults used when nothing usable was saved: icon and column saving on, total
                // line at the Haut position.
                SauveIcone = true;
                _SauveColList = true;
                PosLigneTotal = PosTaille.Haut;
                // A missing setting loads as an empty string, which splits into one element and
                // takes the else branch.
                string[] f = ((string)_UserConfort.LoadParam(NomDeSauveGarde + ".SauveBrowse", "")).Split(';');
                if (f.Length > 1)
                {
                    // Any first or second field other than the exact text "True" counts as false.
                    if (f[0] == "True")
                    {
                        SauveIcone = true;
                    }
                    else
                    {
                        SauveIcone = false;
                    }
                    if (f[1] == "True")
                    {
                        _SauveColList = true;
                    }
                    else
                    {
                        _SauveColList = false;
                    }
                    if (_SauveColList)
                    {
                        LoadPosCol(Name);
                        if (LigneTotal)
                        {
                            // The third field is the integer value of PosTaille that SauveBrowse
                            // wrote and is read only when columns are saved and a total line
                            // exists.
                            PosLigneTotal = (PosTaille)Convert.ToInt32(f[2]);
                        }
                    }
                    else
                    {
                        // When column positions are not restored, each sort slot is loaded on its
                        // own through LoadTri.
                        for (int i = 0; i < _SauvPosColT.Length; i++)
                        {
                            _SauvPosColT[i] = LoadTri(i);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < _SauvPosColT.Length; i++)
                    {
                        _SauvPosColT[i] = LoadTri(i);
                    }
                }
                // The menu ticks mirror the loaded flags; sort saving depends on column saving, so
                // it is disabled and forced off when column saving is off.
                menuItemActiveSauv.Checked = _SauveColList;
                if (_SauveColList)
                {
                    menuItemActiveSauvTrie.Enabled = true;
                }
                else
                {
                    menuItemActiveSauvTrie.Enabled = false;
                    SauveIcone = false;
                }
                menuItemActiveSauvTrie.Checked = SauveIcone;

                if (EventApresLectureXml != null)
                {
                    EventApresLectureXml(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Writes the same three-field string that LoadBrowse parses, e.g. "True;False;" followed
        /// by the integer value of PosLigneTotal, with the counter held raised for the whole save.
        /// </summary>
        protected internal virtual void SauveBrowse()
        {
            compmoSauv++;
            try
            {
                if (FindForm() != null && !Parametre.Params.DesignMode && _SauveBrowseList)
                {
                    if (_SauveColList)
                    {
                        // Column positions are written first and only when column saving is
                        // enabled.
                        SauvPosCol(Name);
                    }
                    if (NomDeSauveGarde.Length == 0)
                    {
                        NomDeSauveGarde = FindForm().GetType().ToString() + Parent.Name + Name;
                    }
                    string st = SauveIcone.ToString() + ";" + _SauveColList.ToString() + ";" + ((int)PosLigneTotal).ToString();
                    if (_UserConfort != null)
                    {
                        _UserConfort.SauvParam(NomDeSauveGarde + ".SauveBrowse", st);
                    }
                }
            }
            finally
            {
                compmoSauv--;
            }
        }

        /// <summary>
        /// Raised from VBrowse_Closed before the items and columns are cleared, so handlers still
        /// see the list's content.
        /// </summary>
        public event EventHandler EvClosed;

        /// <summary>
        /// Tears the control down when its form closes: it stops immediate modification, notifies
        /// listeners, detaches the four form handlers, empties items and columns, turns off
        /// drag-and-drop on the headers and the control, and removes the extra columns from bPanel.
        /// </summary>
        protected virtual void VBrowse_Closed(object sender, EventArgs e)
        {
            _ImediateModification = false;
            if (EvClosed != null)
            {
                EvClosed(this, EventArgs.Empty);
            }
            if (!Parametre.Params.DesignMode && _Form != null)
            {
                _Form.Closed -= OldForm_Closed;
                _Form.Load -= OldForm_Load;
                _Form.Move -= OldForm_Move;
                _Form.Shown -= OldForm_Shown;
                _Form = null;
            } 
            _Items.Purge();
            Columns.Clear();

            benColumnHeader0.AllowDrop = false;
            benColumnCheck0.AllowDrop = false;
            AllowDrop = false;
            
            foreach (var s in _SupColumns)
            {
                s.AllowDrop = false;
                bPanel.Controls.Remove(s);
            }
            _BToolTip.RemoveAll();
        }
        
        /// <summary>
        /// One-shot selection timer: it stops itself, restores the interval from the user's
        /// row-change latency (500 ms when that is zero), then announces the selection.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!Parametre.Params.DesignMode)
            {
                timer1.Enabled = false;
                if (Parametre.CurrentUser.Params.Comportement.LatenceDeChangementDeLigne != 0)
                {
                    timer1.Interval = Parametre.CurrentUser.Params.Comportement.LatenceDeChangementDeLigne;
                }
                else
                {
                    timer1.Interval = 500;
                }
                AnnounceNewSelection();                
            }
        }
        /// <summary>
        /// Raises SelectedIndexChanged; the timer reaches it after the latency, and it is public so
        /// callers can announce a selection at once.
        /// </summary>
        public virtual void AnnounceNewSelection()
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The DefaultValue attribute only tells the designer which value not to serialize; it does
        /// not set _Metro.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool Metro
        {
            get
            {
                return _Metro;
            }
            set
            {
                _Metro = value;
            }
        }

        /// <summary>
        /// Builds a dark-style palette from one colour: odd rows get the lighter shade from
        /// MetroColor.FondClair, even rows the colour itself, the panels and totals take it, and
        /// all row and column text becomes Snow.
        /// </summary>
        public void BackColorExt(Color BackColor)
        {
            BackColor_ligne1 = MetroColor.FondClair(BackColor);
            BackColor_ligne2 = BackColor;
            
            bPanel.BackColor=BackColor;
            vPanelRecherche.BackColor=BackColor;
            tPanel.BackColor = BackColor;
            this.BackColor = BackColor;
            ForeColor_ligne1 = Color.Snow;
            ForeColor_ligne2 = Color.Snow;
            this.ForeColor = Color.Snow;
            
            ColorTotal = BackColor;
            
            foreach (BColumnHeader v in Columns)
            {
                v.ColForeColor = Color.Snow;
            }
        }

        /// <summary>
        /// EvUpdateIUFirst fires once, on the first UpdateIU, before the saved layout is loaded;
        /// EvUpdateIU fires on every call with non-null settings.
        /// </summary>
        public event EventHandler EvUpdateIUFirst;
        public event EventHandler EvUpdateIU;

        /// <summary>
        /// Applies the user's settings; a null argument or design mode returns before anything is
        /// stored.
        /// </summary>
        public virtual void UpdateIU(UserConfort UserConfort)
        {
            if (Parametre.Params.DesignMode)
            {
                return;
            }
            if (UserConfort == null)
            {
                return;
            }
            _UserConfort = UserConfort;
            if (!Parametre.Params.DesignMode && !_First)
            {
                _First = true;
                if (NomDeSauveGarde.Length == 0 && FindForm() != null)
                {
                    NomDeSauveGarde = FindForm().GetType().ToString() + Parent.Name + Name;
                }
                if (EvUpdateIUFirst != null)
                {
                    EvUpdateIUFirst(this, EventArgs.Empty);
                }
                // The original column positions are recorded before LoadBrowse can move them, and
                // the popup is built after the flags LoadBrowse sets are known.
                SauvOriginalPosCol();
                LoadBrowse();
                UpdateColumns();
                CreatePopUp();
            }
            if (!Parametre.Params.DesignMode && EvUpdateIU != null)
            {
                EvUpdateIU(this, EventArgs.Empty);
            }
            // Without a form, the theme part is skipped; Parent is read below, so this return
            // comes first.
            if (FindForm() == null)
            {
                return;
            }
            // _LigneColorFix keeps row colours chosen by code; otherwise Metro derives them from
            // the parent background and classic mode uses the theme's two row colours on white.
            if (!_LigneColorFix)
            {
                if (_Metro)
                {
                    BackColor_ligne1 = MetroColor.FondClair(Parent.BackColor);
                    BackColor_ligne2 = Parent.BackColor;
                    bPanel.BackColor = Parent.BackColor;
                    vPanelRecherche.BackColor = Parent.BackColor;
                    tPanel.BackColor = Parent.BackColor;
                    BackColor = Parent.BackColor;
                }
                else
                {
                    BackColor_ligne1 = Parametre.CurrentUser.Params.Theme.ParamsCouleurLigne1;
                    BackColor_ligne2 = Parametre.CurrentUser.Params.Theme.ParamsCouleurLigne2;
                    bPanel.BackColor = Color.White;
                    vPanelRecherche.BackColor = Color.White;
                    tPanel.BackColor = Color.White;
                    BackColor = Color.White;
                }
                UneLigneSur_2 = Parametre.CurrentUser.Params.Theme.ParamsUneligneSur2;
            }
            Color buf;
            // In Metro mode the grid colour and the contour pen share one colour derived from the
            // parent background, so the grid follows whatever panel hosts the list.
            if (_Metro)
            {
                buf = Drawsplus.HLS_Transform(Parent.BackColor, -10, 0);
                ColorSelectContour = Parametre.CurrentUser.Params.Theme.ParamsCouleurSelect;
                ColorSelectFond = Parametre.CurrentUser.Params.Theme.ParamsCouleurSelect;
                ColorFondTotal = Parent.BackColor;
                ColorGrille = buf;
                BackColor = Parent.BackColor;
                _PenContour = new Pen(buf);
                bPanel.BackColor = Parent.BackColor;
            }
            else
            {
                ColorSelectContour = Parametre.CurrentUser.Params.Theme.ParamsCouleurSelect;
                ColorSelectFond = Parametre.CurrentUser.Params.Theme.ParamsCouleurSelect;
                ColorFondTotal = Parametre.CurrentUser.Params.Theme.ParamsCouleurFondTotal;
                ColorGrille = Parametre.CurrentUser.Params.Theme.ParamsCouleurGrille;
            }
            ForeColor_ligne1 = Parametre.CurrentUser.Params.Theme.ParamsCouleurEcriture;
            ForeColor_ligne2 = Parametre.CurrentUser.Params.Theme.ParamsCouleurEcriture;
            this.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurEcriture;
            ColorTotal = Parametre.CurrentUser.Params.Theme.ParamsCouleurTextTotal;
            // Columns with _ColorFix keep their colours, but every column has its fonts rebuilt
            // from the theme families while keeping its own style, so a bold header stays bold.
            foreach (BColumnHeader v in _Columns)
            {
                if (!v._ColorFix)
                {
                    v.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurText;
                    v.ColForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurEcriture;
                }
                v.Font = new Font(Parametre.CurrentUser.Params.Theme.ParamsFontEntete, v.Font.Style);
                v.ColFont = new Font(Parametre.CurrentUser.Params.Theme.ParamsFontLigne, v._ColFont.Style);
            }
            vPanelRecherche.UpdateIU(_UserConfort);
            TailleHeaderAuto = _TailleHeaderAuto;
            TailleLigneAuto = _TailleLigneAuto;
            // The auto-size properties are reassigned so they recompute with the new fonts before
            // the header is resized.
            _SizeHeader(0);
            // Cell styles marked _FixFont keep their fonts; the others move to the theme's row
            // font with their current style.
            foreach (BStyle s in _StyleCase)
            {
                if (!s._FixFont)
                {
                    s.Font = new Font(Parametre.CurrentUser.Params.Theme.ParamsFontLigne, s._Font.Style);
                    s.SelectFont = new Font(Parametre.CurrentUser.Params.Theme.ParamsFontLigne,
                                            s._SelectFont.Style);
                }
            }
            // The selection timer falls back to 100 ms here, and the typing timer to 500 ms, when
            // the user's latency is zero.
            if (Parametre.CurrentUser.Params.Comportement.LatenceDeChangementDeLigne != 0)
            {
                timer1.Interval = Parametre.CurrentUser.Params.Comportement.LatenceDeChangementDeLigne;
            }
            else
            {
                timer1.Interval = 100;
            }
            if (Parametre.CurrentUser.Params.Comportement.LatenceDeSaisie != 0)
            {
                timer2.Interval = Parametre.CurrentUser.Params.Comportement.LatenceDeSaisie;
            }
            else
            {
                timer2.Interval = 500;
            }
            _TimeOutRecherche = Parametre.CurrentUser.Params.Comportement.ActiveRechercheAvancer;
            _LimiteTimeOutRecherche = Parametre.CurrentUser.Params.Comportement.LantenceRechercheAvancer;
            // Builds a composite format string; for example TailleDecimal 2 gives "{0:n2}", which
            // formats 1234.5 as "1,234.50" under en-US culture.
            _FormatDecimal = "{0:n" + Parametre.CurrentUser.Params.Comportement.TailleDecimal + "}";

            // Columns are told that behaviour settings changed while the counter is raised, and
            // finally lowers it even if a column throws.
            compmoSauv++;
            try
            {
                if (Columns != null)
                {
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        Columns[i].OnModificationComportement();
                    }
                }
            }
            finally
            {
                compmoSauv--; 
            }
            OnRezisePanlRecherche();
            OkCEstBons();
        }
        /// <summary>
        /// Runs its body only while unefois is true, then clears it: it enables immediate
        /// modification, recalculates scrolling, places the header at minus the horizontal scroll
        /// value so it shifts left as content scrolls, resumes layout and repaints.
        /// </summary>
        private void OkCEstBons()
        {
            if (unefois)
            {
                unefois = false;
                _ImediateModification = true;
                _CalculScroll();
                _CalculPosHeader(-bhScrollBar.Value);
                Invalidate();
                tPanel.ResumeLayout();
                bPanel.ResumeLayout();
                bvScrollBar.ResumeLayout();
                ResumeLayout();
                tPanel.Invalidate();
                bPanel.Invalidate();
                bvScrollBar.Invalidate();
                Invalidate();
            }
        }

        /// <summary>
        /// One-shot typing timer: it stops itself, restores the typing latency (500 ms when zero),
        /// then applies the pending _TSelected value to Selected.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (!Parametre.Params.DesignMode)
            {
                timer2.Enabled = false;
                if (Parametre.CurrentUser.Params.Comportement.LatenceDeSaisie != 0)
                {
                    timer2.Interval = Parametre.CurrentUser.Params.Comportement.LatenceDeSaisie;
                }
                else
                {
                    timer2.Interval = 500;
                }
                Selected = _TSelected;
            }
        }

        /// <summary>
        /// Any show or hide cancels a cell edit in progress.
        /// </summary>
        private void BListView_VisibleChanged(object sender, EventArgs e)
        {
            AnnuleSaisie();
        }

        /// <summary>
        /// The index overloads silently ignore an index outside 0..Items.Count-1 and otherwise
        /// forward the item.
        /// </summary>
        public void AddRemoveMultiCheck(int Index)
        {
            if (Index >= 0 && Index < Items.Count)
            {
                AddRemoveMultiCheck(Items[Index]);
            }
        }
        public void AddMultiCheck(int Index)
        {
            if (Index >= 0 && Index < Items.Count)
            {
                AddMultiCheck(Items[Index]);
            }
        }
        public void RemoveMultiCheck(int Index)
        {
            if (Index >= 0 && Index < Items.Count)
            {
                RemoveMultiCheck(Items[Index]);
            }
        }

        /// <summary>
        /// Toggles the check on the item and, on its own, on each other multi-selected item, keyed
        /// by data[Columns.Count].donnee. For example, unchecked A with checked, selected B gives A
        /// checked and B unchecked. The whole method does nothing while a cell edit is active.
        /// </summary>
        public void AddRemoveMultiCheck(BListViewItem Item)
        {
            if (!CaseEditActivate)
            {
                lock (_MutexMulti)
                {
                    if (_ListCheck.ContainsKey(Item.data[Columns.Count].donnee))
                    {
                        //le supprime
                        _ListCheck.Remove(Item.data[Columns.Count].donnee);   
                    }
                    else
                    {
                        //l'ajoute
                        _ListCheck.Add(Item.data[Columns.Count].donnee, false);   
                    }
                    //inversion dans les csélectionnés
                    foreach (var t in _ListeMultiSelect)
                    {
                        if (Item != t)
                        {
                            if (_ListCheck.ContainsKey(t.data[Columns.Count].donnee))
                            {
                                _ListCheck.Remove(t.data[Columns.Count].donnee);
                            }
                            else
                            {
                                _ListCheck.Add(t.data[Columns.Count].donnee, false); 
                            }
                        }
                    }
                    // The event is raised inside the lock on every toggle, and the repaint follows
                    // after the lock is released.
                    if (EvMultiSelectCheckChange!= null)
                    {
                        EvMultiSelectCheckChange.Invoke(this, EventArgs.Empty);
                    }
                }
                Invalidate();
            }
        }
        /// <summary>
        /// Checks the item and every other multi-selected item that is not checked yet; fait makes
        /// the event fire only when at least one key was added.
        /// </summary>
        public void AddMultiCheck(BListViewItem Item)
        {
            bool fait = false;
            if (!CaseEditActivate)
            {
                lock (_MutexMulti)
                {
                    if (!_ListCheck.ContainsKey(Item.data[Columns.Count].donnee))
                    {
                        //l'ajoute
                        _ListCheck.Add(Item.data[Columns.Count].donnee, false);
                        fait = true;
                    }
                    foreach (var t in _ListeMultiSelect)
                    {
                        if (Item != t)
                        {

                            if (!_ListCheck.ContainsKey(t.data[Columns.Count].donnee))
                            {
                                _ListCheck.Add(t.data[Columns.Count].donnee, false);
                                fait = true;
                            }
                        }
                    }
                    if (EvMultiSelectCheckChange!= null && fait)
                    {
                        EvMultiSelectCheckChange.Invoke(this, EventArgs.Empty);
                    }
                }
                Invalidate();
            } 
        }
        /// <summary>
        /// Mirror of AddMultiCheck: it removes the keys that are present and raises the event only
        /// if something was removed.
        /// </summary>
        public void RemoveMultiCheck(BListViewItem Item)
        {
            bool fait = false;
            if (!CaseEditActivate)
            {
                lock (_MutexMulti)
                {
                    if (_ListCheck.ContainsKey(Item.data[Columns.Count].donnee))
                    {
                        //le supprime
                        _ListCheck.Remove(Item.data[Columns.Count].donnee);
                        fait = true;
                    }
                    foreach (var t in _ListeMultiSelect)
                    {
                        if (Item != t)
                        {
                            if (_ListCheck.ContainsKey(t.data[Columns.Count].donnee))
                            {
                                _ListCheck.Remove(t.data[Columns.Count].donnee);
                                fait = true;
                            }
                        }
                    }
                    if (EvMultiSelectCheckChange!= null && fait)
                    {
                        EvMultiSelectCheckChange.Invoke(this, EventArgs.Empty);
                    }
                }
                Invalidate();
            }
        }

        public event EventHandler<ThemeForm.EventArgsThemeForm> EvEnterPrincipal;
    }
}
