// Additions for 007_iCatalog to the replacement of the product's VegaControl library (not in this repository): a list column, a progress bar, a web page viewer.
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VColumnHeader : ColumnHeader { }

    public partial class VProgressBar : ProgressBar { }

    /// <summary>Affichage d'une page (HTML donné par DocumentText).</summary>
    public partial class VWebBrowser : WebBrowser { }
}
