/*
 * Edits serial port options through a ControlParamPort held in a PanelIndicateur. The constructor
 * keeps a test type that ConstructControl hands to the control before loading it. The control
 * receives the SerialiseurOption from ParamValue, and AfficheDonnee is called after it, both at
 * build time and whenever SetParametre pushes new options. The caller's handler is attached to the
 * control's EventApresValidation, and the panel is laid out like the other parameters.
 */
namespace Parametrage.Controls
{
    using AvForm;
    using piu_Systeme.Parametre;
    using Port;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using VegaControl;

    internal class CParamPort : CParam
    {
        private ControlParamPort _CtrlPort;
        /// <summary>
        /// Taken from the constructor and given to the control in ConstructControl.
        /// </summary>
        private int _TypeTest;

        public override object SetParametre
        {
            set
            {
                // ParamValue and incoming values must be SerialiseurOption objects; the assignment
                // is followed by AfficheDonnee, the same order ConstructControl uses.
                this._CtrlPort.SerialiseurOption = (SerialiseurOption)value;
                this._CtrlPort.AfficheDonnee();
            } 
        }

        public CParamPort(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, int TypeTest, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
            _TypeTest = TypeTest;
        }

        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, bool Right)
        {
            _OriginalEnabledFlag = Right;
            _CtrlPort = new ControlParamPort();
            // The test type is set before the options are assigned and displayed.
            _CtrlPort.TypeTest = _TypeTest;
            this.GeneratedControl = new PanelIndicateur(Definition.SaveMethod, toolTip);
            _CtrlPort.Info = Definition.Title;
            _CtrlPort.SerialiseurOption = (SerialiseurOption)ParamValue;
            _CtrlPort.AfficheDonnee();

            GeneratedControl.Size = new System.Drawing.Size(264, 44);
            _CtrlPort.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _CtrlPort.Size = new System.Drawing.Size(248, 44);
            _CtrlPort.Location = new System.Drawing.Point(0, 0);
            GeneratedControl.Controls.Add(_CtrlPort);
            // Only the caller's handler is hooked, and only when one is given.
            if (myEventHandler != null)
                _CtrlPort.EventApresValidation += myEventHandler;

            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 44;
            GeneratedControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            GeneratedControl.Tag = this;
            if (toolTip != null)
                toolTip.SetToolTip(_CtrlPort, Definition.Description);
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(GeneratedControl);

            // Returns 44 + 16 = 60 pixels of vertical space used.
            return GeneratedControl.Height + 16;
        }
    }
}
