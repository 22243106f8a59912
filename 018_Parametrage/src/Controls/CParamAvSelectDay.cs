/*
 * Shows a day-selection control inside a PanelIndicateur and keeps ParamValue as the days string
 * that the control reports. ConstructControl builds the panel and the inner AvSelectDays, loads
 * the current value and title, attaches the change handlers and adds the panel to the parent.
 * DataChanged copies DaysList back into ParamValue, and SetParametre writes a string into the
 * control. ParamValue must hold a string or null, because both the build step and SetParametre
 * cast it to string.
 */
namespace Parametrage.Controls
{
    using AvTextBox;
    using piu_Systeme.Parametre;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using VegaControl;

    internal class CParamAvSelectDay : CParam
    {
        /// <summary>
        /// Null until ConstructControl runs; SetParametre depends on it existing.
        /// </summary>
        public AvSelectDays AvSelectDays;

        public override object SetParametre
        {
            set
            {
                AvSelectDays.DaysList = (string)value;
            } 
        }

        public CParamAvSelectDay(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {}


        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, bool Right)
        {
            _OriginalEnabledFlag = Right;
            // The panel receives the definition's save method and tooltip; the day control sits
            // inside it at the origin.
            GeneratedControl = new PanelIndicateur(Definition.SaveMethod, toolTip);
            AvSelectDays = new AvSelectDays();
            GeneratedControl.Size = new System.Drawing.Size(353, 63);
            
            AvSelectDays.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));
            AvSelectDays.Top = 0;
            AvSelectDays.Left = 0;
            AvSelectDays.Size = new System.Drawing.Size(337, 63);
            AvSelectDays.TabIndex = 0;
            AvSelectDays.DaysList = (string)ParamValue;
            AvSelectDays.Libelle = Definition.Title;
            if (toolTip != null)
                toolTip.SetToolTip(AvSelectDays, Definition.Description);
            // The own handler comes first, so ParamValue is already updated when the caller's
            // handler runs.
            AvSelectDays.DataChanged += new System.EventHandler(this.vTextBox1_ValideSelection);
            if (myEventHandler != null)
                AvSelectDays.DataChanged += myEventHandler;
            GeneratedControl.Controls.Add(AvSelectDays);

            // Same layout rule as the other parameter controls: 8 pixels in and 16 narrower than
            // the parent; the return value, 63 + 8 = 71, is the vertical space used.
            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 63;
            GeneratedControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            // Tag points back to this wrapper so code that holds only the panel can reach its
            // parameter object.
            GeneratedControl.Tag = this;
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(GeneratedControl);

            return GeneratedControl.Height + 8;
        }

        private void vTextBox1_ValideSelection(object sender, System.EventArgs e)
        {
            ParamValue = ((AvSelectDays)sender).DaysList;
        }
    }
}
