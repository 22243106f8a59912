/*
 * Edits a Point with two numeric boxes, X and Y, each limited in the designer to 0 through 10000,
 * plus a caption set through the write-only Label property. A DataChanged from either box is
 * passed on as this control's DataChanged, with this control as the sender and the inner EventArgs
 * unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Parametrage.Controls
{
    public partial class ControlPoint : VegaControl.VUserControl
    {
        public string Label
        {
            set
            {
                this.vLabel1.Text = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point Point
        {
            get
            {
                // Built fresh from both boxes' integer values on every read, so changing the
                // returned Point does not affect the control.
                return new Point (vNumericUpDown1.ValueInt,vNumericUpDown2.ValueInt );
            }
            set
            {
                vNumericUpDown1.ValueInt = value.X;
                this.vNumericUpDown2.ValueInt = value.Y;
            }
        }

        public event EventHandler DataChanged;

        public ControlPoint()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subscribers cannot tell which box changed; they should read Point again.
        /// </summary>
        private void vNumericUpDown1_DataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                this.DataChanged(this, e);
        }

        private void vNumericUpDown2_DataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                this.DataChanged(this, e);
        }
    }
}
