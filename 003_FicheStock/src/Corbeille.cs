/*
 * Dialog around the list control: the restore button, also the Enter default, restores the
 * selected items, and the close button or Escape closes the form.
 */
using System;
using System.Windows.Forms;
using AvForm;
using VegaControl.Templates;

namespace FicheStock
{
    public partial class Corbeille : VForm
    {
        public Corbeille()
        {
            InitializeComponent();
        }

        private void vRestaure_Click(object sender, EventArgs e)
        {
            this.corbeilleControl1.Restaure();
        }

        private void VFermer_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
