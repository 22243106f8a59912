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
