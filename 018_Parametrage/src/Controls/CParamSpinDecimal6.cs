/*
 * Edits a decimal parameter with a labelled numeric spin box that holds six decimal places between
 * 0 and 10,000,000. ConstructControl builds the label and the spin box inside a PanelIndicateur,
 * sets the range and precision before the value, wires the change handlers and adds the panel to
 * the parent. The change handler writes the spin value back as a decimal, and SetParametre writes
 * a value into the spin box. ParamValue must be a boxed decimal, because both paths unbox it
 * directly.
 */
namespace Parametrage.Controls
{
    using piu_Systeme.Parametre;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using VegaControl;

    internal class CParamSpinDecimal6 : CParam
    {
        private VNumericUpDown vNumericUpDown1;


        public override object SetParametre
        {
            set
            {
                // Requires a boxed decimal: a boxed int or double throws on this unboxing cast
                // even when the number itself would fit.
                vNumericUpDown1.Value = (decimal)value;
           } 
        }

        public CParamSpinDecimal6(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }

        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, bool Right)
        {
            _OriginalEnabledFlag = Right;
            this.GeneratedControl = new PanelIndicateur(Definition.SaveMethod, toolTip);
            this.vNumericUpDown1 = new VNumericUpDown();
            VLabel vLabel1 = new VLabel();
            this.GeneratedControl.Size = new System.Drawing.Size(264, 28);
            
            // vNumericUpDown1
            this.vNumericUpDown1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right));
            // The spin box starts at x 104, right of the 88-pixel label, and is anchored right so
            // it follows the panel's right edge.
            this.vNumericUpDown1.Location = new System.Drawing.Point(104, 0);
            this.vNumericUpDown1.Size = new System.Drawing.Size(144, 24);
            this.vNumericUpDown1.TabIndex = 0;
            // Minimum, Maximum and DecimalPlaces are set before Value, so the stored value is
            // checked against this range rather than the control's defaults; 12.5 shows as
            // 12.500000.
            this.vNumericUpDown1.Minimum = 0;
            this.vNumericUpDown1.Maximum = 10000000;
            this.vNumericUpDown1.DecimalPlaces = 6;
            // Loaded before ValueChanged is wired, so setting the initial value does not run
            // either handler.
            this.vNumericUpDown1.Value = (decimal)ParamValue;
            if (toolTip != null)
                toolTip.SetToolTip(vNumericUpDown1, Definition.Description);

            // vLabel1
            vLabel1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            vLabel1.Location = new System.Drawing.Point(0, 4);
            vLabel1.Size = new System.Drawing.Size(88, 20);
            vLabel1.TabIndex = 1;
            vLabel1.Text = Definition.Title;
            if (toolTip != null)
                toolTip.SetToolTip(vLabel1, Definition.Description);
            this.GeneratedControl.Controls.Add(vLabel1);
            this.GeneratedControl.Controls.Add(this.vNumericUpDown1);

            this.GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            this.GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            this.GeneratedControl.Height = 24;
            this.GeneratedControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.GeneratedControl.Tag = this;
            // The own handler is added first, so ParamValue is updated before the caller's handler
            // runs.
            vNumericUpDown1.ValueChanged += new System.EventHandler(this.vNumericUpDown1_ValueChanged);
            if (myEventHandler != null)
                vNumericUpDown1.ValueChanged += myEventHandler;
            this.GeneratedControl.Enabled = Right;
            this.GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(this.GeneratedControl);

            // Returns 24 + 8 = 32 pixels of vertical space used.
            return this.GeneratedControl.Height + 8;
        }

        private void vNumericUpDown1_ValueChanged(object sender, System.EventArgs e)
        {
            // Stored as a decimal so that ConstructControl and SetParametre can unbox it again.
            ParamValue = Convert.ToDecimal((sender as VNumericUpDown).Value);
        }
    }
}
