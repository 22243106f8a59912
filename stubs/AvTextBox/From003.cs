// Additions for 003 to the replacement of the product's AvTextBox library: a caption and its value side by side.
using System.Windows.Forms;

namespace AvTextBox
{
    /// <summary>Deux libellés : Nom (la légende, à gauche) et Donnee (la valeur, le reste).</summary>
    public partial class DoubleLabel : UserControl
    {
        public readonly Label Nom = new Label { Dock = DockStyle.Left, Width = 60 };
        public readonly Label Donnee = new Label { Dock = DockStyle.Fill };

        public DoubleLabel()
        {
            Controls.Add(Donnee);
            Controls.Add(Nom);
            Height = 16;
        }
    }
}
