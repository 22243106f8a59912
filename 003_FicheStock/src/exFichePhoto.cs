/*
 * Form whose only content is one UFichePhoto control anchored to all edges.
 */
using System.Windows.Forms;
using AvForm;

namespace FicheStock
{
    public partial class exFichePhoto : VForm
    {
        public exFichePhoto()
        {
            InitializeComponent();
        }
    }
}
