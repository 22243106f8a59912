/*
 * Builds the editor for a parameter whose value is a Parametrage.Controls.Afficheur.Commandes
 * object: a ControlAfficheur sits inside a panel, and the panel is added to the parent. The
 * current ParamValue is cast to Commandes and pushed into the control when the panel is built, and
 * again whenever SetParametre is assigned. Each validation or position-change event of the control
 * copies its Commandes back into ParamValue. ConstructControl returns the vertical space it used,
 * so the caller can place the next parameter below it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using piu_Systeme.Parametre;
using RepGestionBase;
using RepMetier.MsgLog;
using logger;
using DesignProgress;
using DesignProgress.Forms;

namespace Parametrage.Controls
{
    class CParamControlAfficheur:CParam
    {
        /// <summary>
        /// Created with the object so that SetParametre works before ConstructControl runs.
        /// ConstructControl replaces it with a new instance, so a value set earlier is overwritten
        /// from ParamValue.
        /// </summary>
        Parametrage.Controls.Afficheur.ControlAfficheur _CtrlAff = new Parametrage.Controls.Afficheur.ControlAfficheur();


        public override object SetParametre
        {
            set
            {
                // A value of any other type than Commandes makes the cast throw
                // InvalidCastException.
                _CtrlAff.Commandes = (Parametrage.Controls.Afficheur.Commandes)value;
            }
        }

        public CParamControlAfficheur(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        { }

        public override Int32 ConstructControl(System.Windows.Forms.Control pParent, VegaControl.VTooltip toolTip, ref Int32 TabIndex, Int32 WhereIAm, System.EventHandler myEventHandler, Boolean Right)
        {
            // Kept so the base class knows the enabled state granted by the caller; the same flag
            // enables the panel further down.
            _OriginalEnabledFlag = Right;
            // One height shared by the panel and the inner control, so the control fills the panel
            // vertically.
            int h = 184;
            _CtrlAff = new Afficheur.ControlAfficheur();
            GeneratedControl = new PanelIndicateur(Definition.SaveMethod, toolTip);
            GeneratedControl.Size = new System.Drawing.Size(264, h);
            _CtrlAff.Text = Definition.Title;
            _CtrlAff.Commandes = (Parametrage.Controls.Afficheur.Commandes)this.ParamValue;

            _CtrlAff.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _CtrlAff.Size = new System.Drawing.Size(248, h);
            _CtrlAff.Location = new System.Drawing.Point(0, 0);

            GeneratedControl.Controls.Add(_CtrlAff);
            // Multicast handlers run in subscription order, so the caller's handler runs before
            // this class's own copy into ParamValue on both events.
            if (myEventHandler != null)
            {
                _CtrlAff.EventApresValidation += myEventHandler;
                _CtrlAff.EvChangePosition += myEventHandler;
            }

            _CtrlAff.EventApresValidation += new System.EventHandler(this.myNewControl_EvChangePosition);
                       
            // The panel keeps an 8-pixel margin on each side, so its width is the parent's display
            // width minus 16.
            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X+8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = h;
            GeneratedControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            GeneratedControl.Tag = this;
            
            if (toolTip != null)
            {
                toolTip.SetToolTip(_CtrlAff, Definition.Description);
            }
            
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;

            pParent.Controls.Add(GeneratedControl);

            _CtrlAff.EvChangePosition += new System.EventHandler(this.myNewControl_EvChangePosition);

            // With h = 184 this returns 200: the 8-pixel top offset plus an 8-pixel gap before the
            // next control.
            return GeneratedControl.Height + 16;
        }

        private void myNewControl_EvChangePosition(object sender, EventArgs e)
        {            
            this.ParamValue = _CtrlAff.Commandes;
        }
    }
}
