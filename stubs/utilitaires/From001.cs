// Additions for 001 to the replacement of the product's utilitaires library: a window shown as a pop-up under a control, closed when it loses the focus.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace utilitaires
{
    public partial class PopupWindowHelper
    {
        /// <summary>La fenêtre ouverte par le dernier ShowPopup.</summary>
        public Form Popup { get; private set; }

        public void ShowPopup(Form Owner, Form Popup, Point Location)
        {
            if (this.Popup != null && !this.Popup.IsDisposed) this.Popup.Close();
            this.Popup = Popup;
            Popup.StartPosition = FormStartPosition.Manual;
            Popup.Location = Location;
            Popup.ShowInTaskbar = false;
            Popup.Deactivate += delegate { if (!Popup.IsDisposed && Popup.Visible) Popup.BeginInvoke(new MethodInvoker(Popup.Close)); };
            if (Owner != null) Popup.Show(Owner); else Popup.Show();
        }
    }
}

namespace Utilitaires
{
    internal static partial class Marqueur { }
}
