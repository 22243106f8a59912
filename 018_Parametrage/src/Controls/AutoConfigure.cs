/*
 * Wraps a caption label, an enumeration combo box and a reset button into one row control. Title,
 * Enumeration and SelectedItem read and write straight through to the label and the combo.
 * Pressing the button or a DataChanged from the combo both go through Affectation, which raises
 * EvAppliquer with this control as sender. DropDown and SelectedIndexChanged are relayed with the
 * combo's own sender and arguments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TemplateObjet.ParamsControl;
using VegaControl;

namespace Parametrage.Controls
{
    public partial class AutoConfigure : VUserControl
    {
        /// <summary>
        /// Signature for a routine that receives this control, the parameters keyed by string and a
        /// source of values.
        /// </summary>
        public delegate void FonctionAutoConfigure(AutoConfigure AutoConfigure,
                                                   Dictionary<string, CParam> ListDesControlParametre,
                                                   IParamsValues IParamsValues);


        #region Public properties

        public string Enumeration
        {
            get
            {
                return avEnum.Enumeration;
            }
            set
            {
                avEnum.Enumeration = value;
            }
        }

        public string Title
        {
            get
            {
                return vNom.Text;
            }
            set
            {
                vNom.Text = value;
            }
        }

        public Object SelectedItem
        {
            get
            {
                return this.avEnum.SelectedItem;
            }
            set
            {
                this.avEnum.SelectedItem = value;
            }
        }

        #endregion

        #region Events

        public event EventHandler EvAppliquer;
        public event EventHandler DropDown;
        public event EventHandler SelectedIndexChanged;

        #endregion

        #region Constructor

        public AutoConfigure()
        {
            InitializeComponent();
        }

        #endregion

        #region Events delegate

        private void vDefaut_Click(object sender, EventArgs e)
        {
            Affectation();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Virtual so a subclass can change what applying means; with no EvAppliquer subscriber it
        /// does nothing.
        /// </summary>
        public virtual void Affectation()
        {
            if (EvAppliquer != null)
            {
                EvAppliquer.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Event delegate

        private void avEnum_DataChanged(object sender, EventArgs e)
        {
            Affectation();
        }

        #endregion

        private void avEnum_DropDown(object sender, EventArgs e)
        {
            if (DropDown != null)
            {
                // The sender passed on is the inner combo, not this control, unlike EvAppliquer.
                DropDown.Invoke(sender, e);
            }
        }

        private void avEnum_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged.Invoke(sender, e);
            }
        }
    }
}
