/*
 * Builds a labelled masked text box for a string parameter, inside a PanelIndicateur added to the
 * caller's panel. ConstructControl fills the box from ParamValue before subscribing TextChanged,
 * so only later edits update ParamValue, and the caller's handler runs after that update.
 * SetParametre only sets the text and relies on the same handler to keep ParamValue in step.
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
    /// Genere un TextBox pour mot de passe
    /// </summary>
    class CParamPassword : CParam
    {
        /// <summary>
        /// Null until ConstructControl runs; SetParametre dereferences it.
        /// </summary>
        private VTextBox vTextBox1;
        public CParamPassword(Param Definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(Definition, MetierParametre, ListDesControlParametre) 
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
        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, bool Right)
        {
            _OriginalEnabledFlag = Right;
            GeneratedControl = new PanelIndicateur(Definition.SaveMethod, toolTip);
            this.vTextBox1 = new VTextBox();
            VLabel ControlLibelle = new VLabel();
            GeneratedControl.Size = new System.Drawing.Size(264, 28);
            this.vTextBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.vTextBox1.Location = new System.Drawing.Point(104, 0);
            this.vTextBox1.Size = new System.Drawing.Size(144, 21);
            this.vTextBox1.TabIndex = 0;
            // Masks the typed characters with the system password character; ParamValue still
            // holds the plain text.
            this.vTextBox1.UseSystemPasswordChar = true;
            // The cast throws if ParamValue is not a string, and null gives an empty box. The text
            // is assigned before TextChanged is subscribed, so no handler runs here.
            this.vTextBox1.Text = (string)ParamValue;
            if (toolTip != null)
            {
                toolTip.SetToolTip(this.vTextBox1, Definition.Description);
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
            GeneratedControl.Controls.Add(this.vTextBox1);
            // 8 px margins: a parent display width of 300 yields a panel 284 wide, placed 8 px
            // below WhereIAm.
            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 24;
            GeneratedControl.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            GeneratedControl.Tag = this;
            this.vTextBox1.TextChanged += new EventHandler(vTextBox1_TextChanged);
            if (myEventHandler != null)
            {
                this.vTextBox1.TextChanged += myEventHandler;
            }
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(GeneratedControl);
            // Returns 24 + 8 = 32 for the caller to add to WhereIAm; the Height of 24 replaces the
            // 28 set through Size.
            return GeneratedControl.Height + 8;
        }

        private void vTextBox1_TextChanged(object sender, EventArgs e)
        {
            // TextChanged fires on each edit, so ParamValue and the caller's handler follow every
            // keystroke, not only the finished entry.
            ParamValue = (sender as VTextBox).Text;
        }

        public override object SetParametre
        {
            set
            {
                // Setting Text raises TextChanged when the text differs, letting the handler above
                // store it in ParamValue; a non-string value makes the cast throw.
                this.vTextBox1.Text = (string)value;
            }
        }
    }
}
