/*
 * Shows an AutoConfigure enum combo box for one parameter, keeps ParamValue in step with it, and
 * runs a configuration function when the user applies it. ConstructControl creates the control,
 * loads it from the definition and ParamValue, wires the handlers and places it in the parent. The
 * selection handler writes the choice back to ParamValue, and SetParametre pushes a value into the
 * control. The apply handler passes the control, the shared dictionary of parameter controls and
 * the business object to a delegate stored in Definition.Configuration, so one parameter can
 * change others. SetParametre relies on ConstructControl having created autoConfigure first.
 */
namespace Parametrage.Controls
{
    using AvForm;
    using AvTextBox;
    using LanveTo;
    using piu_Systeme.Parametre;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using VegaControl;

    internal class CParamAutoParam : CParam
    {
        /// <summary>
        /// Holds the delegate read from the definition by the apply handler; it is read again on
        /// every apply, not cached between applies.
        /// </summary>
        private AutoConfigure.FonctionAutoConfigure AutoConfig;
        private AutoConfigure autoConfigure;

        public override object SetParametre
        {
            set
            {
                autoConfigure.SelectedItem = ParamValue;
            } 
        }

        public CParamAutoParam(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }

        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, bool Right)
        {
            _OriginalEnabledFlag = Right;

            // Emplacement d'autoconfiguration
            this.autoConfigure = new AutoConfigure();
            // The enumeration to list is named from the runtime type of the default value, so
            // DefaultValue must be non-null and of that enum type.
            this.autoConfigure.Enumeration = Definition.DefaultValue.GetType().AssemblyQualifiedName;
            this.autoConfigure.DropDown += new System.EventHandler(this.vComboBox1_DropDown);
            this.autoConfigure.Title = Definition.Title;
            this.autoConfigure.SelectedItem = ParamValue;
            // The own handler is added before the caller's, so the caller's handler runs after
            // ParamValue already holds the new selection.
            this.autoConfigure.SelectedIndexChanged += new System.EventHandler(this.vComboBox1_SelectedIndexChanged);
            if (myEventHandler != null)
                this.autoConfigure.SelectedIndexChanged += myEventHandler;
            
            this.autoConfigure.EvAppliquer += new EventHandler(autoConfigure_EvAppliquer);

            // Placed 8 pixels inside the parent's display area and 8 below WhereIAm; for example,
            // WhereIAm 100 gives Top 108, and the method returns 24 + 8 = 32 as the vertical space
            // used.
            this.autoConfigure.Location = new Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            this.autoConfigure.Width = pParent.DisplayRectangle.Width - 16;
            this.autoConfigure.Height = 24;
            this.autoConfigure.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.autoConfigure.Enabled = Right;
            this.autoConfigure.TabIndex = TabIndex++;
            pParent.Controls.Add(this.autoConfigure);

            return this.autoConfigure.Height + 8;
        }

        private void autoConfigure_EvAppliquer(object sender, System.EventArgs e)
        {
            // Configuration must be an object array whose first element is the delegate; another
            // shape throws an invalid cast, an empty array an index error, and a null first
            // element just skips the call.
            AutoConfig = (AutoConfigure.FonctionAutoConfigure)((object[])Definition.Configuration)[0];
            if (AutoConfig != null)
            {
                AutoConfig((AutoConfigure)sender, ListDesControlParametre, MetierParametre);
            }
        }

        private void vComboBox1_DropDown(object sender, System.EventArgs e)
        {
            (sender as VComboBox).UpdateIU((TemplateObjet.UserConfort)null);
        }

        private void vComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The cast requires the sender, the AutoConfigure control, to be an AvComboBoxEnum.
            AvComboBoxEnum values = (AvComboBoxEnum)sender;

            ParamValue = values.SelectedItem;
        }
    }
}
