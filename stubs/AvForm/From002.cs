// Additions for 002 to the replacement of the product's AvForm library: a coded error (logger.UEG_Error) shown beside a control.
using System.Windows.Forms;

namespace AvForm
{
    public partial class VCtrlHotSpot
    {
        public VCtrlHotSpot(Control Control, logger.UEG_Error Erreur) : this(Control, Erreur.ToString()) { }
    }
}

namespace AvForm
{
    public partial class VForm
    {
        /// <summary>Vrai quand la fenêtre tient des modifications non enregistrées (demande de confirmation à la fermeture).</summary>
        protected virtual bool ContainHasBeenModified() { return false; }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && ContainHasBeenModified()
                && MessageBox.Show(this, "Les modifications ne sont pas enregistrées. Fermer quand même ?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
