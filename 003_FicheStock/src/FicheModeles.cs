/*
 * Hosts a single model editor (ParamModeleModif) inside a tab and keeps it in step with its parent
 * TabFicheStock. When that parent becomes visible, the first entry of its GetNoCritmods() list is
 * used as the query, and the editor is reloaded with it. After each load, _Verrou enables or
 * disables the editor's controls based on the model type, the user profile and the user's rights,
 * walking the control tree with _Desactive or _Active. Apply saves only existing records and keeps
 * the window open. Each write refreshes the parent tab's current line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AvForm.FormFlottante;

using Listes;
using static LienSGBDM.SGBDM;
using LienSGBDM;
using TemplateRecord;

namespace FicheStock
{
    class FicheModeles : TabForm, IBrowseRecordFormTemplateContainer
    {
        /// <summary>
        /// Parent tab, captured in ContextControlChanged even when it is hidden; stays null until
        /// that parent is first reported, so every use checks it.
        /// </summary>
        TabFicheStock _TabFicheStock;
        private System.ComponentModel.IContainer components;
        private ParamModeleModif paramModeleModif1;
        string _CacheRef = "";
        /// <summary>
        /// First query from the parent's GetNoCritmods(), or empty when that list is empty; passed
        /// unchanged to LoadData.
        /// </summary>
        string _BaseQuery = "";
        string _CacheRefTable = "";

        public FicheModeles()
        {
            InitializeComponent();

            // Apply only saves a record that already exists; with no Metier, or in creation mode,
            // the click does nothing.
            this.paramModeleModif1.vAppliquer.Click += (object sender, EventArgs e) =>
            {
                if(this.paramModeleModif1.Metier != null && !this.paramModeleModif1.Metier.IsCreation())
                {
                    // InitializeComponent sets this flag to true, so it is cleared before each
                    // save to keep the form open after Apply.
                    this.paramModeleModif1.CloseWindowAfterSave = false;
                    this.paramModeleModif1.SaveData();
                }
            };

            // Once the editor has written its data, the parent tab redraws the affected line;
            // nothing happens until a parent has been captured.
            this.paramModeleModif1.DataWrited += new RecordObjectControl.DataWritedEventHandler((RecordObjectControl Source, RecordObjectControl.DataWritedEventArgs Args) =>
            {
                if(_TabFicheStock != null)
                {
                    _TabFicheStock.Refreshligne();
                }
            });

            // Each reload can bring a model of another type, so the lock is worked out again after
            // every load, not just once.
            this.paramModeleModif1.EvApresLoad += (object sender, EventArgs e) =>
            {
                this.Invalidate();
                _Verrou();
            };
        }

        /// <summary>
        /// Disables edit controls under Control, recursing through containers. Containers are only
        /// traversed, not disabled: Panel, GroupBox, TabPage, split controls and similar.
        /// AvRechFile is disabled without recursion, BListView is left entirely alone, and any
        /// other control is disabled and then searched in turn.
        /// </summary>
        private void _Desactive(Control Control)
        {
            // Fonction récursive
            foreach(Control control in Control.Controls)
            {
             
                if(control is AvTextBox.AvRechFile)
                {
                    control.Enabled = false;
                }
                else if(control is VegaControl.VRetractGroup2)
                {
                    // For this group, the recursion goes into its vPanelContainer rather than its
                    // own Controls collection.
                    _Desactive((control as VegaControl.VRetractGroup2).vPanelContainer);
                }
                else if(control is VegaControl.VUserControl)
                {
                    _Desactive(control);
                }
                else if(control is GroupBox)
                {
                    _Desactive(control);
                }
                else if(control is TabFormCriteres)
                {
                    _Desactive(control);
                }
                else if(control is Panel)
                {
                    _Desactive(control);
                }
                else if(control is TabForm)
                {
                    _Desactive(control);
                }
                else if(control is Splitter)
                {
                    _Desactive(control);
                }
                else if(control is SplitterPanel)
                {
                    _Desactive(control);
                }
                else if(control is SplitContainer)
                {
                    _Desactive(control);
                }
                else if(control is TabPage)
                {
                    _Desactive(control);
                }
                else if(control is TabControl)
                {
                    // Each page is visited through TabPages rather than through the Controls
                    // collection.
                    foreach(TabPage tabPage in (control as TabControl).TabPages)
                    {
                        _Desactive(tabPage);
                    }
                }
                else if(control is BListView)
                {
                }
                else
                {
                    // The fallback disables the control itself and also recurses, so nested
                    // children of unlisted types are reached too.
                    control.Enabled = false;
                    _Desactive(control); 
                }
            }
        }

        /// <summary>
        /// Mirror of _Desactive: it walks the same control types with the same rules, but sets
        /// Enabled to true. Any change to one method's type list should be made in the other as
        /// well.
        /// </summary>
        private void _Active(Control Control)
        {
            foreach(Control control in Control.Controls)
            {
                if(control is AvTextBox.AvRechFile)
                {
                    control.Enabled = true;
                }
                else if(control is VegaControl.VRetractGroup2)
                {
                    _Active((control as VegaControl.VRetractGroup2).vPanelContainer);
                }
                else if(control is VegaControl.VUserControl)
                {
                    _Active(control);
                }
                else if(control is GroupBox)
                {
                    _Active(control);
                }
                else if(control is TabFormCriteres)
                {
                    _Active(control);
                }
                else if(control is Panel)
                {
                    _Active(control);
                }
                else if(control is TabForm)
                {
                    _Active(control);
                }
                else if(control is Splitter)
                {
                    _Active(control);
                }
                else if(control is SplitterPanel)
                {
                    _Active(control);
                }
                else if(control is SplitContainer)
                {
                    _Active(control);
                }
                else if(control is TabPage)
                {
                    _Active(control);
                }
                else if(control is TabControl)
                {
                    foreach(TabPage tabPage in (control as TabControl).TabPages)
                    {
                        _Active(tabPage);
                    }
                }
                else if(control is BListView)
                {
                }
                else
                {
                    control.Enabled = true;
                    _Active(control);
                }
            }
        }

        public override void UpdateIU(TemplateObjet.UserConfort UserConfort)
        {
            base.UpdateIU(UserConfort);
        }

        /// <summary>
        /// Reacts only when the context is a TabFicheStock. The base implementation is always
        /// called afterwards, whatever the context type.
        /// </summary>
        public override void ContextControlChanged(Control ContextControl, bool IsVisible)
        {
            if(ContextControl is TabFicheStock)
            {
                _TabFicheStock = ContextControl as TabFicheStock;

                if(IsVisible)
                {
                    // Only the first query is used; for example, with two entries only the entry
                    // at index 0 is loaded, and an empty list gives an empty query.
                    if(_TabFicheStock.GetNoCritmods().Count > 0)
                    {
                        _BaseQuery = _TabFicheStock.GetNoCritmods()[0];
                    }
                    else
                    {
                        _BaseQuery = "";
                    }

                    this.UpdateData();
                }
            }

            base.ContextControlChanged(ContextControl, IsVisible);
        }

        /// <summary>
        /// Loads the editor with _BaseQuery and records it in _CacheRef; refTable is always empty
        /// here, so _CacheRefTable ends up empty.
        /// </summary>
        private void UpdateData()
        {
            string query = _BaseQuery;
            string refTable = "";

            // Pour ne pas refaire le metier apres le load
            this.paramModeleModif1.OpenAfterLoad = false;
            this.paramModeleModif1.LoadData(_BaseQuery);

            _CacheRef = query;
            _CacheRefTable = refTable;
        }

        /// <summary>
        /// Reloads only while the form is visible.
        /// </summary>
        private void avMagasin1_DataChanged(object sender, EventArgs e)
        {
            if(this.IsVisible)
            {
                this.UpdateData();
            }
        }

        /// <summary>
        /// The editor itself serves as the browse-record template, so it is what callers of this
        /// container interface receive.
        /// </summary>
        public IBrowseRecordFormTemplate GetContain()
        {
            return this.paramModeleModif1;
        }

        public void SetTitle(string Title)
        {
        }

        public void SetCanGetBack(bool Value)
        {
        }

        /// <summary>
        /// Always false; the other back-navigation and title members of the interface do nothing
        /// here.
        /// </summary>
        public bool GetCanGetBack()
        {
            return false;
        }

        public void InitGetBack()
        {
        }

        private void paramModeleModif1_Load(object sender, EventArgs e)
        {
            _Verrou();
        }

        /// <summary>
        /// Verrouille le metier 
        /// </summary>
        private void _Verrou()
        {
            if(!Parametre.Params.DesignMode)
            {
                if(this.paramModeleModif1._MetierModele != null && this.paramModeleModif1._MetierModele.GetModeleTypeModeles() == RepCommon.TypeModeles.MODELE_SYSTEME)
                {
                    // Les modèles 'Système' ne sont pas modifiables
                    this.paramModeleModif1.EnabledFix = false;
                    _Desactive(this.paramModeleModif1);
                    return;
                }
                else if(SGBDM.Replicateur.CurrentUser.ProfilToken == IOLicence.TokenKind.tbClient
                     || SGBDM.Replicateur.CurrentUser.ProfilToken == IOLicence.TokenKind.tbDecisionnaireComptable)
                {
                    // Les modèles Client ne sont jamais modifiable
                    this.paramModeleModif1.EnabledFix = false;
                    _Desactive(this.paramModeleModif1);
                    return;
                }
                else if(!SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.rCreationAnalyse))
                {
                    // On est en lecture-seule
                    this.paramModeleModif1.EnabledFix = false;
                    _Desactive(this.paramModeleModif1);
                }
                else
                {
                    this.paramModeleModif1.EnabledFix = true;
                    _Active(this.paramModeleModif1);
                }

                // Reached only in the read-only and editable cases, because the system-model and
                // client branches return before this line.
                this.paramModeleModif1.vAppliquer.Visible = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Also wires the editor's Load event to _Verrou, so the lock applies on the first display
        /// as well as after each reload.
        /// </summary>
        private void InitializeComponent()
        {
            this.paramModeleModif1 = new ParamModeleModif();
            this.SuspendLayout();
            // 
            // paramModeleModif1
            // 
            this.paramModeleModif1.BackColor = System.Drawing.SystemColors.Control;
            this.paramModeleModif1.CloseWindowAfterSave = true;
            this.paramModeleModif1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paramModeleModif1.Location = new System.Drawing.Point(0, 0);
            this.paramModeleModif1.Name = "paramModeleModif1";
            this.paramModeleModif1.PanelOnOff = false;
            this.paramModeleModif1.ParentResizable = true;
            this.paramModeleModif1.Size = new System.Drawing.Size(1142, 758);
            this.paramModeleModif1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.paramModeleModif1, "");
            this.paramModeleModif1.Load += new System.EventHandler(this.paramModeleModif1_Load);
            // 
            // FicheModeles
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.paramModeleModif1);
            this.FormHeight = 300;
            this.FormMinimumSize = new System.Drawing.Size(800, 229);
            this.FormSize = new System.Drawing.Size(800, 229);
            this.FormWidth = 750;
            this.Name = "FicheModeles";
            this.NomDeSauveGarde = "";
            this.Size = new System.Drawing.Size(1142, 758);
            this.Titre = "Fiche Modèle";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
        }
    }
}
