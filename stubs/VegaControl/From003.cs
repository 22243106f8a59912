// Additions for 003 to the replacement of the product's VegaControl library: plain panels of the theme.
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VFlowLayoutPanel : FlowLayoutPanel { }
}

namespace VegaControl.Block
{
    /// <summary>Panneau de boutons d'action (tuiles).</summary>
    public partial class VPanelMetro : FlowLayoutPanel { }
}
