/*
 * Builds a labelled numeric up-down for an integer parameter inside a PanelIndicateur added to the
 * caller's panel. ConstructControl sets the range and seeds the control from ParamValue before
 * subscribing ValueChanged. Only later changes are therefore converted back into an int in
 * ParamValue, ahead of the caller's handler. SetParametre only sets the control's value and relies
 * on that handler to update ParamValue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm;
using TemplateObjet.ParamsControl;
using VegaControl;
using piu_Systeme.Parametre;

namespace Parametrage.Controls
{
    /// <summary>
    /// Genere un champ numerique entier
    /// </summary>
    class CParamSpin : CParam
    {
        /// <summary>
        /// Null until ConstructControl runs; SetParametre needs it to exist.
        /// </summary>
        private VNumericUpDown vNumericUpDown1;
        public CParamSpin(Param Definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre) : base(Definition, MetierParametre, ListDesControlParametre)
        {
        }
        /// <summary>
        /// Methode permettant de dessiner le control
        /// </summary>
        /// <param name="pParent">le panel invisible du coup étape en cours</param>
        /// <param name="toolTip">Le Compoant toolTip pour les description des controls</param>
        /// <param name="TabIndex">l'index du TabIndex</param>
        /// <param name="WhereIAm">hauteur courante dans le panel invisible</param>
        /// <param name="myEventHandler">l'eventhandler a associer au controle</param>
        /// <param name="Right">controle en lecture/ecriture ou non</param>
        /// <returns>retourn la hauteur du contrl dessiné(à ajouter à WhereIAm)</returns>
        public override int ConstructControl(System.Windows.Forms.Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, bool Right)
        {
            _OriginalEnabledFlag = Right;
            GeneratedControl = new PanelIndicateur(Definition.SaveMethod, toolTip);
            vNumericUpDown1 = new VNumericUpDown();
            VLabel ControlLibelle = new VLabel();
            GeneratedControl.Size = new System.Drawing.Size(264, 28);
            vNumericUpDown1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            vNumericUpDown1.Location = new System.Drawing.Point(104, 0);
            vNumericUpDown1.Size = new System.Drawing.Size(144, 24);
            vNumericUpDown1.TabIndex = 0;
            // The range is set before Value so the initial value is checked against these bounds
            // of plus or minus one million.
            vNumericUpDown1.Minimum = -1000000;
            vNumericUpDown1.Maximum = 1000000;
            // Unboxing needs a boxed int: a long or decimal in ParamValue throws
            // InvalidCastException even when the number fits the range.
            vNumericUpDown1.Value = (int)ParamValue;
            if (toolTip != null)
            {
                toolTip.SetToolTip(vNumericUpDown1, Definition.Description);
            }
            ControlLibelle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ControlLibelle.Location = new System.Drawing.Point(0, 4);
            ControlLibelle.Size = new System.Drawing.Size(88, 20);
            ControlLibelle.TabIndex = 1;
            ControlLibelle.Text = Definition.Title;
            if (toolTip != null)
            {
                toolTip.SetToolTip(ControlLibelle, Definition.Description);
            }
            GeneratedControl.Controls.Add(ControlLibelle);
            GeneratedControl.Controls.Add(vNumericUpDown1);
            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 24;
            GeneratedControl.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            GeneratedControl.Tag = this;
            // The own handler is attached before the caller's, so the caller reads the already
            // converted int from ParamValue.
            vNumericUpDown1.ValueChanged += new EventHandler(vNumericUpDown1_ValueChanged);
            if (myEventHandler != null)
            {
                this.vNumericUpDown1.ValueChanged += myEventHandler;
            }
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(GeneratedControl);
            // Returns 24 + 8 = 32; the Height of 24 replaces the 28 set through Size.
            return GeneratedControl.Height + 8;
        }

        private void vNumericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // The control's decimal is converted back so that ParamValue keeps the boxed int that
            // ConstructControl and SetParametre unbox; 42m becomes 42.
            ParamValue = Convert.ToInt32((sender as VNumericUpDown).Value);
        }

        public override object SetParametre
        {
            set
            {
                // Setting Value raises ValueChanged when the value differs, so the handler above
                // updates ParamValue; the value must be a boxed int within the range.
                this.vNumericUpDown1.Value = (int)value;
            }
        }
    }
}
