// Replaces the product's AvForm library (not in this repository): the application's base windows, real WinForms forms.
using System;
using System.Windows.Forms;

namespace AvForm
{
    public partial class ThemeForm : Form
    {
        public partial class EventArgsThemeForm : EventArgs
        {
        }
    }

    public partial class VForm : ThemeForm
    {
        private bool _IsLoad;

        /// <summary>Vrai une fois l'évènement Load passé.</summary>
        public bool IsLoad
        {
            get { return _IsLoad; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _IsLoad = true;
        }
    }
}
