/*
 * Two parameter editors, one for free text and one for a time of day, each build a labelled input
 * row inside a PanelIndicateur on the parent and keep the base ParamValue in step with user edits.
 * ConstructControl must run before SetParametre, because the setter writes into the input field
 * that ConstructControl creates. The text editor stores the typed text as is. The time editor
 * stores the picker's formatted Text, not its DateTime value. Both return the vertical space they
 * used, so the caller can stack rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VegaControl;
using TemplateObjet.ParamsControl;
using piu_Systeme.Parametre;

namespace Parametrage.Controls
{
    internal class CParamText : CParam
    {
        public CParamText(Param definition, MetierParametre MetierParametre, Dictionary<String, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {

        }

        #region Génération du controle à afficher
        /// <summary>
        /// Stays null until ConstructControl runs, so calling the SetParametre setter first throws
        /// a NullReferenceException.
        /// </summary>
        private VegaControl.VTextBox vTextBox1;

        /// <summary>
        /// Places the row at WhereIAm + 8, inset 8 pixels on each side, and returns 24 + 8 = 32. A
        /// caller that adds this to WhereIAm 40 gets 72, and the next panel sits at 80.
        /// </summary>
        public override Int32 ConstructControl(Control pParent, VTooltip toolTip, ref Int32 TabIndex, Int32 WhereIAm, EventHandler myEventHandler, Boolean Right)
        {
            _OriginalEnabledFlag = Right;
            GeneratedControl = new PanelIndicateur(Definition.SaveMethod, toolTip);
            vTextBox1 = new VegaControl.VTextBox();
            VegaControl.VLabel finLibelle = new VegaControl.VLabel();
            // The children are added while the panel is 264 wide. Their Right anchors therefore
            // keep the input 16 pixels (264 − 248) from the panel's right edge once the width is
            // later taken from the parent.
            GeneratedControl.Size = new System.Drawing.Size(264, 28);
            vTextBox1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            vTextBox1.Location = new System.Drawing.Point(104, 0);
            vTextBox1.Size = new System.Drawing.Size(144, 21);
            vTextBox1.TabIndex = 0;
            // This is filled in before the TextChanged handlers are attached, so the initial value
            // fires neither handler. A non-string ParamValue makes the cast throw.
            vTextBox1.Text = (String)ParamValue;
            if (toolTip != null) toolTip.SetToolTip(vTextBox1, Definition.Description);
            finLibelle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            finLibelle.Location = new System.Drawing.Point(0, 4);
            finLibelle.Size = new System.Drawing.Size(88, 20);
            finLibelle.TabIndex = 1;
            finLibelle.Text = Definition.Title;
            if (toolTip != null) toolTip.SetToolTip(finLibelle, Definition.Description);
            GeneratedControl.Controls.Add(finLibelle);
            GeneratedControl.Controls.Add(vTextBox1);
            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 24;
            GeneratedControl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            // Lets code that only holds the panel get back to this CParam.
            GeneratedControl.Tag = this;
            // Delegates run in the order they were added, so ParamValue is already updated when
            // the caller's myEventHandler runs.
            vTextBox1.TextChanged += new EventHandler(vTextBox1_TextChanged);
            if (myEventHandler != null) vTextBox1.TextChanged += myEventHandler;
            GeneratedControl.Enabled = Right;
            // The post-increment gives this row the current index and leaves the next free index
            // in the caller's variable.
            GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(GeneratedControl);
            return GeneratedControl.Height + 8;
        }

        private void vTextBox1_TextChanged(Object sender, EventArgs e)
        {
            ParamValue = ((VegaControl.VTextBox)sender).Text;
        }

        /// <summary>
        /// Setting Text raises TextChanged, which writes the value back into ParamValue and also
        /// notifies myEventHandler.
        /// </summary>
        public override Object SetParametre
        {
            set
            {
                vTextBox1.Text = (String)value;
            }
        }
        #endregion
    }
    internal class CParamTime : CParam
    {
        public CParamTime(Param definition, MetierParametre MetierParametre, Dictionary<String, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {

        }

        #region Génération du controle à afficher
        private VegaControl.VDateTimePicker vDateTimePicker1;

        public override Int32 ConstructControl(Control pParent, VTooltip toolTip, ref Int32 TabIndex, Int32 WhereIAm, EventHandler myEventHandler, Boolean Right)
        {
            _OriginalEnabledFlag = Right;
            GeneratedControl = new PanelIndicateur(Definition.SaveMethod, toolTip);
            vDateTimePicker1 = new VegaControl.VDateTimePicker();
            vDateTimePicker1.Format = DateTimePickerFormat.Time;
            vDateTimePicker1.ShowUpDown = true;
            VegaControl.VLabel finLibelle = new VegaControl.VLabel();
            GeneratedControl.Size = new System.Drawing.Size(264, 28);
            vDateTimePicker1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            // The right edge is 74 + 174 = 248, the same as the text box, so both editor kinds
            // line up.
            vDateTimePicker1.Location = new System.Drawing.Point(74, 0);
            vDateTimePicker1.Size = new System.Drawing.Size(174, 21);
            vDateTimePicker1.TabIndex = 0;
            // A string value is parsed with Convert.ToDateTime. A time-only string comes back with
            // the current date.
            vDateTimePicker1.Value = Convert.ToDateTime(ParamValue);
            if (toolTip != null) toolTip.SetToolTip(vDateTimePicker1, Definition.Description);
            finLibelle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            finLibelle.Location = new System.Drawing.Point(0, 4);
            finLibelle.Size = new System.Drawing.Size(58, 20);
            finLibelle.TabIndex = 1;
            finLibelle.Text = Definition.Title;
            if (toolTip != null) toolTip.SetToolTip(finLibelle, Definition.Description);
            GeneratedControl.Controls.Add(finLibelle);
            GeneratedControl.Controls.Add(vDateTimePicker1);
            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 24;
            GeneratedControl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            GeneratedControl.Tag = this;
            vDateTimePicker1.ValueChanged += new EventHandler(vDateTimePicker1_ValueChanged);
            if (myEventHandler != null) vDateTimePicker1.ValueChanged += myEventHandler;
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(GeneratedControl);
            return GeneratedControl.Height + 8;
        }

        private void vDateTimePicker1_ValueChanged(Object sender, EventArgs e)
        {
            // Only the formatted time text is stored. On rebuild or set, Convert.ToDateTime parses
            // it back and attaches the current date.
            ParamValue = ((VegaControl.VDateTimePicker)sender).Text;
        }

        public override Object SetParametre
        {
            set
            {
                vDateTimePicker1.Value = Convert.ToDateTime(value);
            }
        }

        #endregion
    }
}
