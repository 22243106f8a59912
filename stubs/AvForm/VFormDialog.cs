// Replaces the product's AvForm library (not in this repository): the modal showing and forced closing of the application's windows.
using System.Windows.Forms;

namespace AvForm
{
    public partial class VForm
    {
        /// <summary>Montre la fenêtre en modal ; les fenêtres dérivées peuvent s'y insérer.</summary>
        public new virtual DialogResult ShowDialog()
        {
            return base.ShowDialog();
        }

        /// <summary>Ferme la fenêtre.</summary>
        public void Kill()
        {
            Close();
        }
    }
}

namespace AvForm
{
    public partial class VForm
    {
        /// <summary>Les plug-ins peuvent ajouter leurs onglets à la fenêtre.</summary>
        public bool AuthorizePlugin { get; set; } = true;
    }
}
