/*
 * A check box is paired with a lookup field that the designer binds to the Devise table. The
 * lookup starts disabled and is enabled only while the box is checked. EvChangement is raised in
 * three cases: when the box is unchecked, when it is checked while a choice is already present,
 * and when the lookup validates data while the box is checked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FicheStock
{
    partial class MonnaiesAchat : VegaControl.VUserControl
    {
        /// <summary>
        /// Ce produit quand la valeur de champ monnaie change
        /// </summary>
        [Description("Ce produit quand la valeur de champ monnaie change"), Category("MonnaiesAchat"), Browsable(true)]
        public event EventHandler EvChangement;

        /// <summary>
        /// Module monnaie achat
        /// </summary>
        public MonnaiesAchat()
            : base()
        {
            this.InitializeComponent();
            // Keeps the height fixed at the designer's 21 pixels when the control is auto-scaled.
            this.SetStyle(ControlStyles.FixedHeight, true);
        }

        public Boolean Check
        {
            get { return this.vCheckBox1.Checked; }
            set { this.vCheckBox1.Checked = value; }
        }

        public String Choix
        {
            get
            {
                return this.avRechFile1.Choix;
            }
            set
            {
                this.avRechFile1.Choix = value;
            }
        }

        /// <summary>
        /// Evennement clic checkbox
        /// </summary>
        private void vCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.vCheckBox1.Checked == true)
            {
                // Checking the box with an empty choice raises nothing; the event then waits for
                // the lookup's DataValidated.
                if (this.avRechFile1.Choix != "")
                {
                    OnEvChangement();
                }
                this.avRechFile1.Enabled = true;
            }
            else
            {
                this.avRechFile1.Enabled = false;
                // Unchecking always raises the event, even when the choice is empty.
                this.OnEvChangement();
            }
        }

        /// <summary>
        /// Evenement monnaie alternatif
        /// </summary>
        private void avRechFile1_DataValidated(object sender, EventArgs e)
        {
            // Validations are ignored while the box is unchecked.
            if (this.vCheckBox1.Checked == true)
            {
                this.OnEvChangement();
            }
        }

        /// <summary>
        /// Donne l'evenement de changement 
        /// </summary>
        private void OnEvChangement()
        {
            // With no subscribers the event is simply not raised.
            if (this.EvChangement != null)
            {
                this.EvChangement(this, System.EventArgs.Empty);
            }
        }
    }
}
