/*
 * Lets the user pick a printer name in an editable combo box listing the printers installed on the
 * machine, and keeps that name as a string in ParamValue. ConstructControl builds a label and the
 * combo inside a PanelIndicateur, loads the current text, wires the text-change handlers and adds
 * the panel to the parent. Only then does it fill the list from PrinterSettings.InstalledPrinters.
 * The text handler copies the combo text to ParamValue, and SetParametre writes a string into the
 * combo.
 */
namespace Parametrage.Controls
{
    using piu_Systeme.Parametre;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing.Printing;
    using VegaControl;

    internal class CParamPrinter : CParam
    {
        private VComboBox vTextBox1;


        public override object SetParametre
        {
            set
            {
                // Setting Text to a different value raises TextChanged, which also updates
                // ParamValue and runs the caller's handler if one was attached.
                vTextBox1.Text = (string)value;
            } 
        }

        public CParamPrinter(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }

        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, bool Right)
        {
            _OriginalEnabledFlag = Right;
            this.GeneratedControl = new PanelIndicateur(Definition.SaveMethod , toolTip);
            this.vTextBox1 = new VComboBox();
            VLabel vLabel1 = new VLabel();
            this.GeneratedControl.Size = new System.Drawing.Size(264, 28);
            
            // vTextBox1
            this.vTextBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right));
            // The combo starts at x 104, to the right of the 88-pixel label, and is anchored right
            // so it follows the panel's right edge when the panel widens.
            this.vTextBox1.Location = new System.Drawing.Point(104, 0);
            this.vTextBox1.Size = new System.Drawing.Size(144, 21);
            this.vTextBox1.TabIndex = 0;
            // Set before the handlers are attached, so loading the stored value does not fire
            // them.
            vTextBox1.Text = (string)ParamValue;
            if (toolTip != null)
                toolTip.SetToolTip(vTextBox1, Definition.Description);

            // vLabel1
            vLabel1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            vLabel1.Location = new System.Drawing.Point(0, 4);
            vLabel1.Size = new System.Drawing.Size(88, 20);
            vLabel1.TabIndex = 1;
            vLabel1.Text = Definition.Title;
            if (toolTip != null)
                toolTip.SetToolTip(vLabel1, Definition.Description);
            this.GeneratedControl.Controls.Add(vLabel1);
            this.GeneratedControl.Controls.Add(this.vTextBox1);

            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 24;
            GeneratedControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            GeneratedControl.Tag = this;
            // The own handler is added first, so ParamValue holds the new text before the caller's
            // handler runs.
            vTextBox1.TextChanged += new System.EventHandler(this.vTextBox1_TextChanged);
            if (myEventHandler != null)
                vTextBox1.TextChanged += myEventHandler;
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(GeneratedControl);

            vTextBox1.Items.Clear();
            // The list reflects the printers installed when the control is built; printers added
            // later appear only after ConstructControl runs again.
            foreach (String iPrinter in PrinterSettings.InstalledPrinters)
            {
                vTextBox1.Items.Add(iPrinter);
            }
            return GeneratedControl.Height + 8;
        }

        private void vTextBox1_TextChanged(object sender, System.EventArgs e)
        {
            // Reads the field instead of sender; both refer to the same combo.
            ParamValue = vTextBox1.Text;

        }
    }
}
