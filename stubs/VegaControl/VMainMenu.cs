// Replaces the product's VegaControl library (not in this repository): the main menu and the tool bar of a window, real WinForms controls.
using System.Drawing;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>Menu principal d'une fenêtre.</summary>
    public partial class VMainMenu : MainMenu
    {
        /// <summary>Couleur de la barre latérale et images du menu.</summary>
        public Color ColorBar { get; set; }
        public ImageList IconMenu { get; set; }
    }

    /// <summary>Entrée du menu principal.</summary>
    public partial class VMMenuItem : VMenuItem { }

    public partial class VToolStrip : ToolStrip { }

    /// <summary>Bouton de la barre d'outils ; PuceText : pastille écrite dans le coin de l'image (vide : aucune).</summary>
    public partial class VToolStripButton : ToolStripButton
    {
        public string PuceText { get; set; } = "";

        public VToolStripButton() { }
        public VToolStripButton(string text, Image image) : base(text, image) { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (PuceText == "") return;
            Size s = TextRenderer.MeasureText(PuceText, Font);
            Rectangle r = new Rectangle(Width - s.Width - 4, 1, s.Width + 2, s.Height);
            e.Graphics.FillEllipse(Brushes.Red, r);
            TextRenderer.DrawText(e.Graphics, PuceText, Font, r, Color.White);
        }
    }
}
