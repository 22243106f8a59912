using System;
using System.Windows.Forms;
using System.Drawing;

namespace SqlPhotosCollection
{
    /// <summary>
    /// Represents a form that displays an enlarged version of an image, centered on the screen.
    /// </summary>
    internal partial class PhotoZoomForm : Form
    {
        // ==================================================== Variables locales

        private Image Img;

        // ==================================================== Constructeurs

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PhotoZoomForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads and displays an image.
        /// </summary>
        /// <param name="Img">Image to display.</param>
        public PhotoZoomForm(Image Img)
        {
            InitializeComponent();
            this.Img = Img;

            // Définit une taille respectant les proportions de l'image, avec comme taille maximale la taille de l'écran.

            Rectangle ScreenBounds = Screen.GetBounds(Control.MousePosition);

            // Margins of 32 and 64 pixels keep the window inside the screen, e.g. 1920x1080 gives
            // at most 1888x1016.
            ScreenBounds.Width -= 32;
            ScreenBounds.Height -= 64;

			// A zero-height image makes ImgRatio infinite or NaN, so the computed size is not
			// meaningful.
			double ScreenRatio = (double)ScreenBounds.Width / (double)ScreenBounds.Height;
            double ImgRatio = (double)Img.Width / (double)Img.Height;

            // A narrower image than the screen is bounded by height, otherwise by width, so both
            // sides stay within the margins.
            if (ImgRatio < ScreenRatio)
                ScreenBounds.Width = (int)(ScreenBounds.Height * ImgRatio);
            else
                ScreenBounds.Height = (int)(ScreenBounds.Width / ImgRatio);

            this.Width = ScreenBounds.Width;
            this.Height = ScreenBounds.Height;
        }

        // ==================================================== Evenements

        private void PhotoZoomForm_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vPictureBox1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        private void PhotoZoomForm_Load(object sender, EventArgs e)
        {
            // Scaling happens on Load, after the anchored picture box has taken its final size
            // from the window.
            this.vPictureBox1.Image = Diaporama.GetScaledImg(this.Img, this.vPictureBox1.Width, this.vPictureBox1.Height);
        }
    }
}
