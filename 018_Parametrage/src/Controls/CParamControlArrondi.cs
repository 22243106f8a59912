/*
 * Builds a rounding row: a single ControlArrondi, captioned with the definition's title, fills a
 * PanelIndicateur 184 pixels high. The stored value is loaded as an Arrondi and written back
 * through ParamValue each time the control raises EventApresValidation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using TemplateObjet.ParamsControl;
using TemplateObjet.ParamsControl.TypeParametre;
using VegaControl;

namespace Parametrage.Controls
{
    class CParamControlArrondi : CParam
    {
        #region Member

        /// <summary>
        /// Assigned by ConstructControl; SetParametre depends on it.
        /// </summary>
        ControlArrondi _CtrlArrondi;

        #endregion

        #region property

        public override object SetParametre
        {
            // Cast to Arrondi, so the value must be of that type.
            set { this._CtrlArrondi.Arrondi = (Arrondi)value; }
        }

        #endregion

        #region constructor

        public CParamControlArrondi(Param definition, piu_Systeme.Parametre.MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        { }

        #endregion

        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, Boolean Right)
        {
            _OriginalEnabledFlag = Right;
            // One fixed height shared by the panel and the control inside it.
            int hauteur = 184;
            _CtrlArrondi = new ControlArrondi();
            GeneratedControl = new PanelIndicateur(this.Definition.SaveMethod, toolTip);

            this._CtrlArrondi.Text = this.Definition.Title;
            // The stored value must be an Arrondi, or building the row throws.
            this._CtrlArrondi.Arrondi = (Arrondi)this.ParamValue;

            GeneratedControl.Size = new Size(264, hauteur);

            this._CtrlArrondi.Text = this.Definition.Title;

            this._CtrlArrondi.Anchor = (((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this._CtrlArrondi.Size = new System.Drawing.Size(248, hauteur);
            this._CtrlArrondi.Location = new System.Drawing.Point(0, 0);


            GeneratedControl.Controls.Add(this._CtrlArrondi);
            // The caller's handler is subscribed before the storing lambda, the reverse of the
            // color and font rows.
            if (myEventHandler != null) this._CtrlArrondi.EventApresValidation += myEventHandler;
            // Reads the control's Arrondi at event time and stores it through ParamValue, which
            // raises ValueChanged first.
            this._CtrlArrondi.EventApresValidation += (sender, e) =>
            {
                this.ParamValue = this._CtrlArrondi.Arrondi;
            };




            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = hauteur;
            GeneratedControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            GeneratedControl.Tag = this;
            if (toolTip != null)
                toolTip.SetToolTip(this._CtrlArrondi, this.Definition.Description);
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;


            pParent.Controls.Add(GeneratedControl);

            // Returns 184 + 16 = 200, a wider gap than the 8 pixels the other rows add.
            return GeneratedControl.Height + 16;

        }
    }
}
