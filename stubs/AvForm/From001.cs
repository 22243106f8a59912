// Additions for 001 to the replacement of the product's AvForm library: the windows' tool tips and the error spot shown beside a control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AvForm
{
    public partial class VForm
    {
        /// <summary>Bulles d'aide des contrôles de la fenêtre.</summary>
        protected readonly ToolTip vToolTip = new ToolTip();
    }

    /// <summary>Message d'erreur montré sous un contrôle jusqu'à sa fermeture (erreur codée : son numéro).</summary>
    public partial class VCtrlHotSpot
    {
        private readonly ToolTip _Tip = new ToolTip();
        private readonly Control _Control;
        public readonly string Message;

        public VCtrlHotSpot(Control Control, int Code) : this(Control, string.Format("Erreur 0x{0:X}", Code)) { }

        public VCtrlHotSpot(Control Control, string Message)
        {
            _Control = Control;
            this.Message = Message;
            _Tip.IsBalloon = true;
            _Tip.ToolTipIcon = ToolTipIcon.Error;
            // Mono's ToolTip.Show hooks the control's window: shown while the control stands in a form that is shown.
            Form fenetre = Control.TopLevelControl as Form;
            if (Control.IsHandleCreated && fenetre != null && fenetre.Visible) _Tip.Show(Message, Control, new Point(0, Control.Height));
        }

        public void Close()
        {
            if (!_Control.IsDisposed) _Tip.Hide(_Control);
            _Tip.Dispose();
        }
    }
}

namespace AvForm.FormFlottante
{
    /// <summary>Fenêtre flottante : sans bordure, montrée au-dessus de son propriétaire.</summary>
    public partial class FormFlottante : Form
    {
        public FormFlottante() { FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; StartPosition = FormStartPosition.Manual; }
    }
}

namespace AvForm.VirtualForms
{
    /// <summary>Fenêtre intégrée dans un conteneur plutôt que montrée seule.</summary>
    public partial class VirtualForm : UserControl { }
}

namespace AvForm
{
    public partial class ThemeForm
    {
        /// <summary>La fenêtre garde sa position d'une ouverture à l'autre.</summary>
        public bool SauvePos { get; set; } = true;
        /// <summary>Après la lecture des réglages (à l'ouverture) / avant leur écriture (à la fermeture).</summary>
        public event EventHandler ApresLectureXml;
        public event EventHandler AvantSauvegardXml;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (ApresLectureXml != null) ApresLectureXml(this, EventArgs.Empty);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && AvantSauvegardXml != null) AvantSauvegardXml(this, EventArgs.Empty);
        }
    }
}
