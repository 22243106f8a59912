/*
 * Toggle button that swaps a form between a normal panel and an advanced panel, and resizes the
 * hosting form and an optional extra control by the height difference. When the button is
 * attached, it climbs to its top-level ancestor. Once that ancestor is a Form, it forces normal
 * mode, and CheckedChanged then drives _ModeNormal and _ModeAvance. The flags _TN and _TAv record
 * which panel heights are already counted in the current size, so each switch adds or removes a
 * height at most once. On a VForm, the mode is saved to and restored from the user's settings
 * around XML save and load.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using VegaControl;
using System.Drawing;
using System.ComponentModel;
using Parametre;

namespace LanveTo
{
    /// <summary>
    /// Bouton bascule pour afficher un panel supplémentaire d'un form
    /// </summary>
    public class VBAvancer : VCheckBox
    {
        /// <summary>
        /// Panel qui sera afficher par défaut
        /// </summary>
        [Description("Panel affiché en mode normal")]
        [Category("Lien")]
        public Panel Normal
        {
            get { return _Normal; }
            set { _Normal = value; }
        }
        private Panel _Normal;
        /// <summary>
        /// panel qui sera afficher en mode avancé
        /// </summary>
        [Description("Panel affiché en mode avancé")]
        [Category("Lien")]
        public Panel Avance
        {
            get { return _Avance; }
            set { _Avance = value; }
        }
        private Panel _Avance;
        /// <summary>
        /// Top-level form found by VBAvancer_ParentChanged; it stays null until then, and every
        /// form resize step is skipped while it is null.
        /// </summary>
        private Form _WinParent;
        private Control _ControlReTaille;
        /// <summary>
        /// True when the advanced panel's height is counted in the current form height. Both flags
        /// start true, so the first _ModeNormal call only subtracts the advanced panel height: an
        /// Avance panel 200 high gives c = -200.
        /// </summary>
        private bool _TAv = true;
        private bool _TN = true;

        [Description("Contrôle à re-tailler en plus de la fenêtre")]
        [Category("Lien")]
        public Control ControlReTaille
        {
            get { return _ControlReTaille; }
            set { _ControlReTaille = value; }
        }
        /// <summary>
        /// Width added to the form and ControlReTaille when entering advanced mode and removed when
        /// returning to normal; 0 turns width changes off.
        /// </summary>
        private int _DeltaWidth;
        [Description("Delta d'affichage de la largeur du contrôle"),Category("Comportement"),DefaultValue(0)]
        public int DeltaWidth
        {
            get { return _DeltaWidth; }
            set { _DeltaWidth = value; }
        }
        public VBAvancer()
        {
            InitializeComponent();
            // Index 0 is the normal-mode image and index 1 the advanced one; each mode shows the
            // image and the label of the mode the button switches to.
            vIList.Images.Add(LoadResources.LoadPack.Images("Normal"));
            vIList.Images.Add(LoadResources.LoadPack.Images("Avance"));
        }
        /// <summary>
        /// Shows the normal panel, hides the advanced one and changes the height by c, the net
        /// change computed from the two flags. With Normal 100 high and Avance 200 high, coming
        /// from advanced mode gives c = +100 - 200 = -100, so the form loses 100 pixels. A second
        /// call in a row gives c = 0.
        /// </summary>
        private void _ModeNormal()
        {
            // Layout is suspended so the size and visibility changes are laid out once, in the
            // finally block.
            if (_WinParent != null)
                _WinParent.SuspendLayout();
            try
            {
                ImageIndex = 1;
                // Setting Checked can raise CheckedChanged, which re-enters through
                // VBAvancer_CheckedChanged. The nested call does the resize, flips the flags and
                // updates _OldCheched, so this outer call then computes c = 0 and skips the width
                // delta.
                Checked = false;
                Text = LoadResources.LoadPack.Translate("Avancé");
                int c = 0;
                if (_Normal != null)
                {
                    if (!_TN)
                        c += _Normal.Height;

                    _TN = true;
                }
                if (_Avance != null)
                {
                    if (_TAv)
                        c -= _Avance.Height;

                    _TAv = false;
                }
                if (_WinParent != null)
                {
                    // MinimumSize is lowered first, because the form would not accept a height
                    // below it; any exception from that assignment is swallowed.
                    if (_WinParent.MinimumSize.Height > _WinParent.Height + c)
                    {
                        try
                        {
                            _WinParent.MinimumSize = new Size(_WinParent.MinimumSize.Width, _WinParent.Height + c);
                        }
                        catch { }
                    }
                    // A MaximumSize height of 0 means no limit, so the maximum is raised only when
                    // a real limit would block the new height.
                    if (_WinParent.MaximumSize.Height != 0 && _WinParent.MaximumSize.Height < _WinParent.Height + c)
                        _WinParent.MaximumSize = new Size(_WinParent.MaximumSize.Width, _WinParent.Height + c);

                    _WinParent.Height = _WinParent.Height + c;
                    // _OldCheched differs from Checked only on a real mode change, so the width
                    // delta is applied once per switch; the minimum width is floored at 0.
                    if (_DeltaWidth != 0 && _OldCheched != Checked)
                    {
                        if (_WinParent.MinimumSize.Width > _WinParent.Width - _DeltaWidth)
                            _WinParent.MinimumSize = new Size(Math.Max(_WinParent.Width - _DeltaWidth, 0), _WinParent.MinimumSize.Height);

                        _WinParent.Width = _WinParent.Width - _DeltaWidth;
                    }
                }
                if (_ControlReTaille != null)
                {
                    // Only a ContainerControl has its minimum size lowered before its height and
                    // width change.
                    if (_ControlReTaille is ContainerControl)
                    {
                        ContainerControl vC = _ControlReTaille as ContainerControl;
                        if (vC.MinimumSize.Height > vC.Height + c)
                            vC.MinimumSize = new Size(vC.MinimumSize.Width, vC.Height + c);
                        if (_DeltaWidth != 0 && _OldCheched != Checked)
                        {
                            if (vC.MinimumSize.Width > vC.Width - _DeltaWidth)
                                vC.MinimumSize = new Size(vC.Width - _DeltaWidth, vC.MinimumSize.Height);
                        }
                    }
                    _ControlReTaille.Height = _ControlReTaille.Height + c;
                    if (_DeltaWidth != 0 && _OldCheched != Checked)
                        _ControlReTaille.Width = _ControlReTaille.Width - _DeltaWidth;
                }
                if (_Normal != null)
                    _Normal.Visible = true;
                if (_Avance != null)
                    _Avance.Visible = false;
            }
            finally
            {
                if (_WinParent != null)
                    _WinParent.ResumeLayout(true);
            }
            if (_WinParent != null)
                _WinParent.Refresh();
        }
        /// <summary>
        /// Mirror of _ModeNormal: it hides the normal panel, shows the advanced one and applies c
        /// with the opposite signs, so with the sizes above c = +200 - 100 = +100, and it widens by
        /// DeltaWidth.
        /// </summary>
        private void _ModeAvance()
        {
            if (_WinParent != null)
                _WinParent.SuspendLayout();
            try
            {
                ImageIndex = 0;
                Checked = true;
                Text = LoadResources.LoadPack.Translate("&Normal");
                int c = 0;
                if (_Normal != null)
                {
                    if (_TN)
                        c -= _Normal.Height;

                    _TN = false;
                }
                if (_Avance != null)
                {
                    if (!_TAv)
                        c += _Avance.Height;

                    _TAv = true;
                }
                if (_WinParent != null)
                {
                    if (_WinParent.MinimumSize.Height > _WinParent.Height + c)
                        _WinParent.MinimumSize = new Size(_WinParent.MinimumSize.Width, _WinParent.Height + c);
                    if (_WinParent.MaximumSize.Height != 0 && _WinParent.MaximumSize.Height < _WinParent.Height + c)
                        _WinParent.MaximumSize = new Size(_WinParent.MaximumSize.Width, _WinParent.Height + c);

                    _WinParent.Height = _WinParent.Height + c;
                    if (_DeltaWidth != 0 && _OldCheched != Checked)
                    {
                        if (_WinParent.MinimumSize.Width > _WinParent.Width + _DeltaWidth)
                            _WinParent.MinimumSize = new Size(_WinParent.Width + _DeltaWidth, _WinParent.MinimumSize.Height);

                        _WinParent.Width = _WinParent.Width + _DeltaWidth;
                    }
                }
                if (_ControlReTaille != null)
                {
                    if (_ControlReTaille is ContainerControl)
                    {
                        ContainerControl vC = _ControlReTaille as ContainerControl;
                        if (vC.MinimumSize.Height > vC.Height + c)
                            vC.MinimumSize = new Size(vC.MinimumSize.Width, vC.Height + c);
                        // For the container, the maximum height is raised whenever it would block
                        // the new height, and a zero maximum width is replaced by the control's
                        // current width.
                        if (vC.MaximumSize.Height < vC.Height + c)
                        {
                            if (vC.MaximumSize.Width == 0)
                                vC.MaximumSize = new Size(_ControlReTaille.Width, vC.Height + c);
                            else
                                vC.MaximumSize = new Size(vC.MaximumSize.Width, vC.Height + c);
                        }
                        if (_DeltaWidth != 0 && _OldCheched != Checked)
                        {
                            if (vC.MinimumSize.Width > vC.Width + _DeltaWidth)
                                vC.MinimumSize = new Size(vC.Width + _DeltaWidth, vC.MinimumSize.Height);
                        }
                    }
                    _ControlReTaille.Height = _ControlReTaille.Height + c;
                    if (_DeltaWidth != 0 && _OldCheched != Checked)
                        _ControlReTaille.Width = _ControlReTaille.Width + _DeltaWidth;
                }

                if (_Normal != null)
                    _Normal.Visible = false;
                if (_Avance != null)
                    _Avance.Visible = true;
            }
            finally
            {
                if (_WinParent != null)
                    _WinParent.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Runs when a control in the ancestor chain gets a new parent. It walks to the root: if
        /// the root is a Form, the button binds to it, applies normal mode and hooks the VForm save
        /// and load events; otherwise it listens on the root and runs again once the root is
        /// attached.
        /// </summary>
        private void VBAvancer_ParentChanged(object sender, EventArgs e)
        {
            ((Control)sender).ParentChanged -= new EventHandler(VBAvancer_ParentChanged);
            Control vC = _ReturnParent((Control)sender);
            if (vC is Form)
            {
                _WinParent = (Form)vC;
                _ModeNormal();
                // _OldCheched is set to false after normal mode so that the next switch to advanced
                // mode sees a change and applies DeltaWidth.
                _OldCheched = false;
                if (_WinParent is VForm)
                {
                    (_WinParent as VForm).AvantSauvegardXml += new EventHandler(VBAvancer_AvantSauvegardXml);
                    (_WinParent as VForm).ApresLectureXml += new EventHandler(VBAvancer_ApresLectureXml);
                }
            }
            else
                vC.ParentChanged += new EventHandler(VBAvancer_ParentChanged);
        }

        void VBAvancer_ApresLectureXml(object sender, EventArgs e)
        {
            // The cast holds because this handler is only attached when _WinParent is a VForm.
            // _ModeAvance runs first so both flags describe the advanced layout before the saved
            // value, defaulting to false, picks the final mode.
            VForm form = (VForm)_WinParent;
            _ModeAvance();
            Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(form.NomDeSauveGarde, "TypeMode", false);
            if (Checked)
                _ModeAvance();
            else
                _ModeNormal();

            _OldCheched = Checked;
        }

        void VBAvancer_AvantSauvegardXml(object sender, EventArgs e)
        {
            VForm form = (VForm)_WinParent;
            // Stores Checked under the form's NomDeSauveGarde and the name TypeMode, the same pair
            // that VBAvancer_ApresLectureXml reads back.
            Parametre.CurrentUser.ConfortParams.SetParam(form.NomDeSauveGarde, "TypeMode", Checked);

        }

        private System.ComponentModel.IContainer components = null;
        private ImageList vIList;
        /// <summary>
        /// Checked value at the last completed switch; the resize methods compare it with Checked
        /// to decide whether DeltaWidth applies.
        /// </summary>
        private Boolean _OldCheched;
        /// <summary>
        /// Follows Parent links recursively and returns the topmost control, which is the control
        /// itself when it has no parent.
        /// </summary>
        private Control _ReturnParent(Control control)
        {
            if (control.Parent != null)
                return _ReturnParent(control.Parent);
            else
                return control;
        }

        private void VBAvancer_CheckedChanged(object sender, EventArgs e)
        {
            if (Checked)
                _ModeAvance();
            else
                _ModeNormal();
            // Recorded after the mode method has run, so that method's DeltaWidth check still sees
            // the previous value.
            _OldCheched = Checked;
        }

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
            this.components = new System.ComponentModel.Container();
            this.vIList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // vIList
            // 
            this.vIList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.vIList.ImageSize = new System.Drawing.Size(32, 32);
            this.vIList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // VBAvancer
            // 
            this.Appearance = System.Windows.Forms.Appearance.Button;
            this.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ImageList = this.vIList;
            this.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ParentChanged += new System.EventHandler(this.VBAvancer_ParentChanged);
            this.CheckedChanged += new System.EventHandler(this.VBAvancer_CheckedChanged);
            this.ResumeLayout(false);
        }
    }
}
