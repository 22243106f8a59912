/*
 * Dialog that stacks full-width choice buttons under an optional description and closes when one
 * is clicked, exposing that button's Tag through Selected. _Y holds the vertical position of the
 * next control and grows as the label and each button are added, and the form height follows it.
 * BuildFromEnum makes one button per enum value, captioned by its description and tagged with the
 * value itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VegaControl;

namespace LanveTo
{
    /// <summary>
    /// Fenêtre de choix par boutons
    /// </summary>
    public class VMultiButton : AvForm.VForm
    {
        private object _Selected;//Valeur du bouton choisi
        /// <summary>
        /// Starts 4 pixels below the top; the description label adds 22.
        /// </summary>
        private int _Y = 4;//Position verticale du prochain contrôle
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Valeur associée au bouton choisi
        /// </summary>
        public object Selected { get { return _Selected; } }

        /// <summary>
        /// An empty Description adds no label, so the first button sits at y = 4.
        /// </summary>
        public VMultiButton(string Title, string Description)
        {
            InitializeComponent();
            this.Text = Title;
            this.ClientSize = new Size(345, 100);

            if (Description != "")
            {
                VLabel Label = new VLabel();
                Label.Text = Description;
                Label.Location = new Point(4, _Y);
                Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                _Y += 22;
                this.Controls.Add(Label);
            }
        }

        /// <summary>
        /// Ajoute un bouton de choix
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="CallBack"></param>
        /// <param name="Tag"></param>
        public void AddButton(string Text, EventHandler CallBack, object Tag = null)
        {
            VButton But = new VButton();
            But.Text = Text;
            But.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            But.Font = new Font(But.Font.FontFamily, 10f);
            But.Height = 60;
            But.Location = new Point(4, _Y);
            // Width follows the form width at the moment of the call.
            But.Width = this.Width - 14;
            But.Tag = Tag;
            // Example: with a description, _Y is 26; the first button sits at 26, _Y becomes 92
            // and the form height 118.
            _Y += But.Height + 6;
            this.Height = _Y + 26;
            // The caller's handler is attached before but_Click, so it runs before Selected is set
            // and the dialog closes.
            But.Click += CallBack;
            But.Click += new EventHandler(but_Click);
            this.Controls.Add(But);
        }

        /// <summary>
        /// Crée un bouton par valeur de l'énumération
        /// </summary>
        /// <param name="EnumType"></param>
        public void BuildFromEnum(Type EnumType)
        {
            foreach (object Value in Enum.GetValues(EnumType))
            {
                AddButton(TemplateObjet.EnumDescription.ReturnDescription(Value), new EventHandler(but_Click), Value);
            }
        }

        private void but_Click(object sender, EventArgs e)
        {
            // Stores the clicked button's Tag, which is null for buttons added without one.
            DialogResult = DialogResult.OK;
            _Selected = ((VButton)sender).Tag;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VMultiButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "VMultiButton";
            this.Text = "VMultiButton";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
        }
    }
}
