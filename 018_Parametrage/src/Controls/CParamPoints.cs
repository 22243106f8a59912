/*
 * Edits a Point parameter with a ControlPoint that is itself the generated control, with no
 * wrapping panel. ConstructControl loads the point from ParamValue, sets the label and tooltip,
 * lays the control out and wires DataChanged. The own handler copies the new Point to ParamValue
 * before the caller's handler runs, and SetParametre pushes a Point into the control. ParamValue
 * must be a boxed Point, because both paths unbox it; null or another type throws.
 */
namespace Parametrage.Controls
{
    using AvForm;
    using piu_Systeme.Parametre;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using VegaControl;

    internal class CParamPoints : CParam
    {
        /// <summary>
        /// Created in ConstructControl; SetParametre needs it to exist.
        /// </summary>
        private ControlPoint ControlPoint;

        public override object SetParametre
        {
            set
            {
                ControlPoint.Point = (Point)value;
            } 
        }

        public CParamPoints(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }

        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, bool Right)
        {
            _OriginalEnabledFlag = Right;
            this.ControlPoint = new ControlPoint();
            // The control itself becomes GeneratedControl, so Tag, Enabled, TabIndex and the
            // parent's Controls collection all act on it directly.
            this.GeneratedControl = this.ControlPoint;
            this.GeneratedControl.Size = new Size(248, 28);

            this.ControlPoint.Label = Definition.Title;
            this.ControlPoint.Point = (Point)ParamValue;
            if (toolTip != null)
                toolTip.SetToolTip(ControlPoint, Definition.Description);

            GeneratedControl.Location = new Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 24;
            GeneratedControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            GeneratedControl.Tag = this;
            if (toolTip != null)
                toolTip.SetToolTip(GeneratedControl, Definition.Description);
            // The own handler is added first, so ParamValue already holds the new Point when the
            // caller's handler runs.
            ControlPoint.DataChanged += new System.EventHandler(this.ControlPoint_DataChanged);
            if (myEventHandler != null)
                ControlPoint.DataChanged += myEventHandler;
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(GeneratedControl);

            // Returns 24 + 8 = 32 pixels of vertical space used.
            return this.GeneratedControl.Height + 8;
        }

        private void ControlPoint_DataChanged(object sender, System.EventArgs e)
        {
            // Stores the control's Point boxed as object, the form ConstructControl and
            // SetParametre unbox.
            this.ParamValue = ((ControlPoint)sender).Point;
        }
    }
}
