// Replaces the product's VegaControl library (not in this repository): a user control that applies the user's comfort settings to its child controls.
using System.Windows.Forms;
using TemplateObjet;

namespace VegaControl
{
    public partial class VUserControl : IUpdateIU
    {
        public virtual void UpdateIU(UserConfort UserConfort)
        {
            foreach (Control c in Controls)
                if (c is IUpdateIU) ((IUpdateIU)c).UpdateIU(UserConfort);
        }
    }
}
