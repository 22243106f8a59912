/*
 * Preview window that draws the keys in ToucheTactiles at size Taille, vertically or horizontally,
 * and fits the window to the result. It redraws when first shown, on Refresh, and when the
 * orientation changes, so ToucheTactiles should be set before showing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GestionVte.Tactile
{
    internal sealed partial class PreVue : AvForm.VForm
    {
        public ToucheTactiles ToucheTactiles;
        public int Taille = 4;
        public PreVue()
        {
            InitializeComponent();
        }
        private void vClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vButton1_Click(object sender, EventArgs e)
        {
            Refrech();
        }

        private void vVertical_CheckedChanged(object sender, EventArgs e)
        {
            Refrech();
        }


        public void Refrech()
        {
            vTactile.Build(this.ToucheTactiles,Taille, vVertical.Checked );
            // The extra space is the form's margin around the panel. For example, a 240-wide form
            // with a 208 panel leaves 32, so a 124-wide control gives 156, which MinimumSize
            // raises back to 240.
            this.Size = new Size(vTactile.Width + this.Size.Width - vPanel1.Size.Width , vTactile.Height + this.Size.Height - vPanel1.Size.Height);
        }

        private void PreVue_Shown(object sender, EventArgs e)
        {
            Refrech();
        }
    }
}
