// Additions for 012 to the replacement of the product's AvForm library (not in this repository): a date that may be left unset.
using System;
using System.Windows.Forms;

namespace AvForm
{
    /// <summary>Une date dont la case IsUsed dit si elle est donnée.</summary>
    public partial class AvDateNull : AvDate
    {
        private readonly CheckBox _Used = new CheckBox { Dock = DockStyle.Left, Width = 18 };

        public AvDateNull()
        {
            Controls.Add(_Used);
            _Used.CheckedChanged += (s, e) => Controls[0].Enabled = _Used.Checked;
            Controls[0].Enabled = false;
        }

        public bool IsUsed { get { return _Used.Checked; } set { _Used.Checked = value; } }
    }
}
