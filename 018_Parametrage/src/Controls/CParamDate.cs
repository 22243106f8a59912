/*
 * Builds a labelled date picker in a PanelIndicateur for a DateTime parameter and adds it to the
 * caller's panel. ConstructControl seeds the picker from ParamValue and then subscribes
 * ValueChanged, so each later change is copied back into ParamValue before the caller's handler
 * runs. SetParametre only assigns the picker and relies on that same handler to update ParamValue.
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
    /// Genere un Date
    /// </summary>
    internal class CParamDate : CParam
    {
        /// <summary>
        /// Null until ConstructControl runs; SetParametre dereferences it, so it must not be called
        /// before construction.
        /// </summary>
        public VDateTimePicker vDateTimePicker1;
        public CParamDate(Param Definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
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
            this.vDateTimePicker1 = new VDateTimePicker();
            VLabel ControlLibelle = new VLabel();
            GeneratedControl.Size = new System.Drawing.Size(264, 28);
            this.vDateTimePicker1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            // The label is only 58 wide, so the picker starts at 74 and, being 174 wide, ends at
            // 248, the same right edge as the other editors (104 + 144).
            this.vDateTimePicker1.Location = new System.Drawing.Point(74, 0);
            this.vDateTimePicker1.Size = new System.Drawing.Size(174, 21);
            this.vDateTimePicker1.TabIndex = 0;
            // Unboxing requires ParamValue to hold a DateTime. The value is assigned before
            // ValueChanged is subscribed, so this initial value triggers neither handler.
            vDateTimePicker1.Value = (DateTime)ParamValue;
            if (toolTip != null)
            {
                toolTip.SetToolTip(this.vDateTimePicker1, Definition.Description);
            }
            ControlLibelle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ControlLibelle.Location = new System.Drawing.Point(0, 4);
            ControlLibelle.Size = new System.Drawing.Size(58, 20);
            ControlLibelle.TabIndex = 1;
            ControlLibelle.Text = Definition.Title;
            if (toolTip != null)
            {
                toolTip.SetToolTip(ControlLibelle, Definition.Description);
            }
            GeneratedControl.Controls.Add(ControlLibelle);
            GeneratedControl.Controls.Add(this.vDateTimePicker1);
            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            // Replaces the 28 set through Size above; 24 is the height returned.
            GeneratedControl.Height = 24;
            GeneratedControl.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            GeneratedControl.Tag = this;
            this.vDateTimePicker1.ValueChanged += new EventHandler(vDateTimePicker1_ValueChanged);
            if (myEventHandler != null)
            {
                this.vDateTimePicker1.ValueChanged += myEventHandler;
            }
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(GeneratedControl);
            // Returns 24 + 8 = 32, the amount the caller adds to WhereIAm.
            return GeneratedControl.Height + 8;
        }

        private void vDateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // Keeps ParamValue a boxed DateTime, the type that ConstructControl and SetParametre
            // unbox.
            ParamValue = (sender as VDateTimePicker).Value;
        }

        public override object SetParametre
        {
            set
            {
                // Assigning the picker raises ValueChanged when the date differs, and the handler
                // above then updates ParamValue; a value that is not a DateTime throws on
                // unboxing.
                this.vDateTimePicker1.Value = (DateTime)value;
            }
        }
    }
}
