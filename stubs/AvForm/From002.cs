// Additions for 002 to the replacement of the product's AvForm library: a coded error with its arguments, shown beside a control.
using System.Windows.Forms;

namespace AvForm
{
    /// <summary>Erreur codée et ses arguments (texte : le numéro en hexadécimal puis les arguments).</summary>
    public partial class UEG_Error
    {
        public readonly int Code;
        public readonly object[] Args;

        public UEG_Error(int Code, object[] Args = null)
        {
            this.Code = Code;
            this.Args = Args ?? new object[0];
        }

        public override string ToString()
        {
            return string.Format("Erreur 0x{0:X}", Code) + (Args.Length > 0 ? " : " + string.Join(", ", Args) : "");
        }
    }

    public partial class VCtrlHotSpot
    {
        public VCtrlHotSpot(Control Control, UEG_Error Erreur) : this(Control, Erreur.ToString()) { }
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
