// Replaces the product's VegaControl library (not in this repository): text box and label options, real WinForms controls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VLabel
    {
        /// <summary>Couleurs fixées par le concepteur (le thème ne les change pas).</summary>
        public bool ColorFix { get; set; }
    }

    public partial class VTextBox
    {
        private string _TextInterieur = "";

        /// <summary>Couleurs fixées par le concepteur (le thème ne les change pas).</summary>
        public bool ForceColor { get; set; }
        public bool SupportTransparency { get; set; }

        /// <summary>Texte d'aide écrit en gris dans la zone tant qu'elle est vide.</summary>
        public string TextInterieur
        {
            get { return _TextInterieur; }
            set { _TextInterieur = value ?? ""; Invalidate(); }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // WM_PAINT : le texte d'aide par-dessus la zone vide
            if (m.Msg == 0xF && Text.Length == 0 && _TextInterieur.Length > 0 && !Focused)
                using (Graphics g = CreateGraphics())
                    TextRenderer.DrawText(g, _TextInterieur, Font, ClientRectangle, SystemColors.GrayText, TextFormatFlags.Left);
        }
    }
}
