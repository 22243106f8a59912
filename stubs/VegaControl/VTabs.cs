// Replaces the product's VegaControl library (not in this repository): tab controls, real WinForms controls.
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VTabControl : TabControl { }

    public partial class VTabPage : TabPage { }
}
