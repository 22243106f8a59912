// Additions for 005 to the replacement of the product's AvForm library: a window shown over its parent, the application's main window.
using System;
using System.Windows.Forms;

namespace AvForm
{
    public partial class VForm
    {
        /// <summary>Se produit quand la fenêtre montrée par ShowOwned est fermée et que son parent est de nouveau actif.</summary>
        public event EventHandler ApresParentReactive;

        /// <summary>Montre la fenêtre au-dessus de Parent, inactif tant qu'elle est ouverte.</summary>
        public void ShowOwned(Form Parent = null)
        {
            if (Parent != null)
            {
                Owner = Parent;
                Parent.Enabled = false;
            }
            FormClosed += delegate (object sender, FormClosedEventArgs e)
            {
                if (Parent != null)
                {
                    Parent.Enabled = true;
                    Parent.Activate();
                }
                if (ApresParentReactive != null)
                    ApresParentReactive(this, EventArgs.Empty);
            };
            Show();
        }
    }

    /// <summary>Les fenêtres de l'application.</summary>
    public partial class WindowsManager
    {
        public static readonly WindowsManager Manager = new WindowsManager();

        /// <summary>La fenêtre principale du programme.</summary>
        public Form MainWindow;
    }
}
