// Additions for 005 to the replacement of the product's VegaControl library: menu images, a timer and a picture box, real WinForms controls.
using System.Drawing;
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VMenuItem
    {
        /// <summary>Image de l'entrée, ou nom d'une image du pack d'icônes.</summary>
        public Image Image { get; set; }
        public string ImageFromIconPack { get; set; }
    }

    public partial class VContextMenu
    {
        /// <summary>Couleur de la barre latérale et icône du menu.</summary>
        public Color ColorBar { get; set; }
        public Image IconMenu { get; set; }
    }

    public partial class VTimer : Timer
    {
    }

    public partial class VPictureBox : PictureBox
    {
        /// <summary>Nom d'une image du pack d'icônes.</summary>
        public string ImageFromIconPack { get; set; }
    }
}
