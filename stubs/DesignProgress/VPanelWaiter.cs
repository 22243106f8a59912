// Replaces the product's DesignProgress library (not in this repository): a small panel that shows a running wait, a real WinForms control.
using System.Windows.Forms;

namespace DesignProgress
{
    /// <summary>Panneau d'attente : une barre défilante tant que ShowProgress est vrai ; Title en bulle d'aide.</summary>
    public partial class VPanelWaiter : Panel
    {
        private readonly ProgressBar _Bar = new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill, Visible = false };
        private readonly ToolTip _Tip = new ToolTip();
        private string _Title = "";

        public VPanelWaiter() { Controls.Add(_Bar); }

        public bool ShowProgress
        {
            get { return _Bar.Visible; }
            set { _Bar.Visible = value; }
        }

        public string Title
        {
            get { return _Title; }
            set { _Title = value ?? ""; _Tip.SetToolTip(_Bar, _Title); }
        }
    }
}
