/*
 * Shows a checkable ControlList built from the definition's configuration array and stores its
 * selection as a string in ParamValue. ConstructControl builds the list inside a PanelIndicateur
 * of fixed height, loads the current value, wires the change handlers and adds the panel to the
 * parent. The check handler copies the list's Value string back, and SetParametre writes a string
 * into the list, which exists only after ConstructControl.
 */
namespace Parametrage.Controls
{
    using LanveTo;
    using piu_Systeme.Parametre;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using VegaControl;

    internal class CParamMultiList : CParam
    {
        private ControlList _CtrlList;

        public override object SetParametre
        {
            set { _CtrlList.Value = (string)value; }
        }

        public CParamMultiList(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }

        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, bool Right)
        {
            _OriginalEnabledFlag = Right;
            // One fixed height serves both the panel and the list; with the spacing added at the
            // end, the parameter takes 184 + 16 = 200 pixels.
            int Hauteur = 184;

            // Configuration must be an Array of list entries; any other type throws on this cast.
            _CtrlList = new ControlList(Definition.Title, (Array)Definition.Configuration);
            this.GeneratedControl = new PanelIndicateur(Definition.SaveMethod, toolTip);
            _CtrlList.Text = Definition.Title;
            _CtrlList.Value = (string)ParamValue;
            this.GeneratedControl.Size = new System.Drawing.Size(264, Hauteur);
            _CtrlList.Text = Definition.Title;
            // Anchored on all four sides so the list resizes with its panel.
            _CtrlList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _CtrlList.Size = new System.Drawing.Size(248, Hauteur);
            _CtrlList.Location = new System.Drawing.Point(0, 0);
            GeneratedControl.Controls.Add(_CtrlList);
            // This handler is added before the caller's, so the caller's handler sees the new
            // ParamValue.
            _CtrlList.CheckChanged += new System.EventHandler(this.myNewControl_CheckedChanged);
            if (myEventHandler != null)
                _CtrlList.CheckChanged += myEventHandler;

            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = Hauteur;
            GeneratedControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            GeneratedControl.Tag = this;
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;
            if (toolTip != null)
                toolTip.SetToolTip(_CtrlList, Definition.Description);
            pParent.Controls.Add(GeneratedControl);

            // Adds 16 pixels of spacing, not the 8 used by the single-line parameters.
            return GeneratedControl.Height + 16;
        }

        private void myNewControl_CheckedChanged(object sender, EventArgs e)
        {
            // Runs before the caller's handler and stores the list's current Value string.
            ParamValue = ((ControlList)sender).Value;
        }
    }
}
