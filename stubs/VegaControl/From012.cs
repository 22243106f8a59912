// Additions for 012 to the replacement of the product's VegaControl library (not in this repository): real WinForms controls.
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VCheckBox
    {
        /// <summary>Nom d'une image du pack d'icônes.</summary>
        public string ImageFromIconPack { get; set; }
    }

    public partial class VButton
    {
        /// <summary>L'image remplit tout le bouton (étirée à sa taille).</summary>
        public bool FullImage { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (FullImage && Image != null) e.Graphics.DrawImage(Image, ClientRectangle);
        }
    }
}

namespace VegaControl
{
    public partial class VMenuItem
    {
        private bool _ActiveChecked;
        /// <summary>L'entrée est une case à cocher : chaque clic inverse Checked.</summary>
        public bool ActiveChecked
        {
            get { return _ActiveChecked; }
            set { if (value && !_ActiveChecked) Click += (s, e) => Checked = !Checked; _ActiveChecked = value; }
        }
    }
}

namespace VegaControl
{
    using System.Drawing;

    /// <summary>Bordure d'un panneau.</summary>
    public enum PanelExStyle { Aucun, Simple, Double }

    public partial class VPanel
    {
        private PanelExStyle _ExStyle;
        /// <summary>Bordure : simple (un trait) ou double (deux traits).</summary>
        public PanelExStyle ExStyle { get { return _ExStyle; } set { _ExStyle = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_ExStyle == PanelExStyle.Aucun) return;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            if (_ExStyle == PanelExStyle.Double) e.Graphics.DrawRectangle(SystemPens.ControlDark, 2, 2, Width - 5, Height - 5);
        }
    }

    public partial class VNumericUpDown
    {
        /// <summary>Sélectionne le texte du nombre.</summary>
        public void SelectAll() { Select(0, Text.Length); }
    }
}

namespace VegaControl.Block
{
    using System.Drawing;

    public partial class MetroColor
    {
        /// <summary>Fond du look « Metro ».</summary>
        public static Color Fond() { return SystemColors.Highlight; }
        /// <summary>Une teinte plus foncée du fond : un quart du chemin vers le noir.</summary>
        public static Color FondFoncer() { Color f = Fond(); return Color.FromArgb(f.A, f.R * 3 / 4, f.G * 3 / 4, f.B * 3 / 4); }
        public static Color FondClair() { return FondClair(Fond()); }
    }
}
