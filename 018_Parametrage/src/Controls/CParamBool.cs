using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using TemplateObjet.ParamsControl;
using VegaControl;
using piu_Systeme.Parametre;

namespace Parametrage.Controls
{
    /// <summary>
    /// Genere un checkBox
    /// </summary>
    class CParamBool : CParam
    {
        private VCheckBox _ChckBox;
        public CParamBool(Param Definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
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
            _ChckBox = new VCheckBox();
            GeneratedControl = new PanelIndicateur(Definition.SaveMethod, toolTip);
            _ChckBox.Height = 16;
            _ChckBox.Text = Definition.Title;
            // ParamValue must already hold a bool here; any other type makes the cast throw.
            _ChckBox.Checked = (bool)ParamValue;
            _ChckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _ChckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            GeneratedControl.Size = new System.Drawing.Size(264, 16);
            _ChckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _ChckBox.Size = new System.Drawing.Size(248, 16);
            _ChckBox.Location = new System.Drawing.Point(0, 0);
            GeneratedControl.Controls.Add(this._ChckBox);
            _ChckBox.CheckedChanged += new System.EventHandler(this.myNewControl_CheckedChanged);
            if (myEventHandler != null)
            {
                // The caller's handler is attached after the own handler, so at that time
                // ParamValue already holds the new checked state.
                this._ChckBox.CheckedChanged += myEventHandler;
            }
            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            // Unlike the other editors, the tag is set on the checkbox and not on the panel.
            _ChckBox.Tag = this;
            if (toolTip != null)
            {
                toolTip.SetToolTip(_ChckBox, Definition.Description);
            }
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(GeneratedControl);
            // The panel keeps its 16 pixel height, so the editor takes 16 + 8 = 24 pixels.
            return GeneratedControl.Height + 8;
        }

        private void myNewControl_CheckedChanged(object sender, EventArgs e)
        {
            ParamValue = ((VCheckBox)sender).Checked;
        }
        public override object SetParametre
        {
            set
            {
                // Setting Checked raises CheckedChanged when the state differs, which updates
                // ParamValue through the handler.
                this._ChckBox.Checked = (bool)value;
            }
        }
    }
}
