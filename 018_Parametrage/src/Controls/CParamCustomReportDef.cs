/*
 * Edits a parameter that holds the UID of a custom report definition, using a CustomReportDefParam
 * picker beside a title label inside a panel. The constructor creates the picker and gives it the
 * definition's default UID. It then passes in the string stored under the parameter's name, so the
 * picker already holds the saved selection before ConstructControl lays it out. Every selection
 * change writes the selected UID into ParamValue, or an empty string when nothing is selected.
 * ConstructControl returns the height it consumed, so the caller can stack the next control below.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using RepGestionBase;
using RepMetier.MsgLog;
using logger;
using DesignProgress;
using DesignProgress.Forms;

using piu_Systeme.Parametre;
using RepGestionSQL;

namespace Parametrage.Controls
{
    class CParamCustomReportDef : CParam
    {
        /// <summary>
        /// Created once in the constructor and reused by ConstructControl, so a selection set
        /// through SetParametre before layout is kept.
        /// </summary>
        LanveTo.CustomReportDefParam _DefParam;

        public override object SetParametre
        {
            set
            {
                // The value is cast to string: null passes through unchanged, while a value of any
                // other type throws InvalidCastException.
                _DefParam.SelectedUID = ((string)value);
            }
        }

        public CParamCustomReportDef(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
            _DefParam = new LanveTo.CustomReportDefParam();
            // Convert.ToString turns a null DefaultValue into an empty string rather than null.
            _DefParam.DefaultUID = Convert.ToString(definition.DefaultValue);

            // Update the UI with the value
            this.SetParametre = MetierParametre.GetString(definition.Name);

            return;
        }

        public override int ConstructControl(Control pParent, VegaControl.VTooltip toolTip, ref Int32 TabIndex, Int32 WhereIAm, System.EventHandler myEventHandler, bool Right)
        {
            _OriginalEnabledFlag = Right;
            GeneratedControl = new PanelIndicateur(Definition.SaveMethod, toolTip);

            // This is the same instance as _DefParam, not a copy, so the handler below reads the
            // picker being laid out.
            LanveTo.CustomReportDefParam customControl = _DefParam;
            VegaControl.VLabel label = new VegaControl.VLabel();

            // Only a starting size; the width and height are reset below to fit the parent, with a
            // height of 26.
            GeneratedControl.Size = new System.Drawing.Size(364, 20);

            // Generate the TReportDef box
            customControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            // The picker starts at x = 104, just right of the 98-pixel-wide label, which leaves a
            // 6-pixel gap.
            customControl.Location = new System.Drawing.Point(104, 0);
            customControl.Size = new System.Drawing.Size(216, 17);
            customControl.TabIndex = 0;

            // onValueChanged handler
            customControl.ValueChanged += (object e, EventArgs a) =>
                                     {
                                         // A missing selection is stored as "" so that ParamValue
                                         // always stays a string.
                                         if (_DefParam.SelectedUID == null)
                                             this.ParamValue = "";
                                         else
                                             this.ParamValue = _DefParam.SelectedUID;
                                     };

            // Define the tooltip
            string description = Definition.Description;
            if (toolTip != null)
            {
                toolTip.SetToolTip(customControl, description);
            }

            // Generate the Title Label
            label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            label.AutoSize = false;
            label.AutoEllipsis = true;
            label.Location = new System.Drawing.Point(0, 4);
            label.Size = new System.Drawing.Size(98, 15);
            label.TabIndex = 1;
            label.Text = Definition.Title;

            if (toolTip != null)
            {
                toolTip.SetToolTip(label, description);
            }

            // Add the created controls to the panel
            GeneratedControl.Controls.Add(label);
            GeneratedControl.Controls.Add(customControl);
            // An 8-pixel margin on each side: the panel width is the parent's display width minus
            // 16.
            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 26;
            GeneratedControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            GeneratedControl.Tag = this;
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;

            pParent.Controls.Add(GeneratedControl);

            // With a height of 26 this returns 34: the 8-pixel top offset plus the panel height.
            return GeneratedControl.Height + 8;
        }
    }
}
