// Additions for 015 to the replacement of the product's LienSGBDM library (not in this repository): the Tab key of a schema text box.
using System;
using System.Windows.Forms;
using VegaControl;

namespace LienSGBDM.UIs
{
    /// <summary>PressTabKey signale la touche Tab ; Cancel (Handled) la garde dans la zone.</summary>
    public partial class SchemaTextBox
    {
        public event EventHandler<VTextBox.EventArgTab> PressTabKey;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Tab && PressTabKey != null)
            {
                VTextBox.EventArgTab e = new VTextBox.EventArgTab { Shift = (keyData & Keys.Shift) != 0 };
                PressTabKey(this, e);
                if (e.Handled) return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
