/*
 * Builds a font-chooser row: a caption label plus an AvFont editor inside a PanelIndicateur. It
 * follows the same layout as the color row: the editor is loaded from the stored value and the
 * definition's default, tooltips use the description, and each DataChanged stores the selected
 * font through ParamValue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VegaControl;

using AvTextBox;
using TemplateObjet.ParamsControl;

namespace Parametrage.Controls
{
    class CParamAvFont : CParam
    {
        #region Member

        /// <summary>
        /// Created by ConstructControl; SetParametre needs it, so that call must come first.
        /// </summary>
        AvFont AvFont;

        #endregion

        #region Property CParam

        public override Object SetParametre
        {
            set
            {
                // Reference cast: null passes through, while a value that isn't a Font throws
                // InvalidCastException.
                this.AvFont.SelectFont =(Font)value;
            }
        }

        #endregion

        #region Constructor

        public CParamAvFont(Param definition, piu_Systeme.Parametre.MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }          

        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, Boolean Right)
        {
            // Caps later Enable changes at this right.
            _OriginalEnabledFlag = Right;
            GeneratedControl = new PanelIndicateur(this.Definition.SaveMethod, toolTip);

            this.AvFont = new AvFont();
            VegaControl.VLabel vLabel1 = new VegaControl.VLabel();


            GeneratedControl.Size = new Size(364, 20);

            this.AvFont.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            this.AvFont.Location = new Point(54, 0);
            this.AvFont.Size = new Size(294, 17);
            this.AvFont.TabIndex = 0;
            // Default and current value must each be a Font or null, otherwise building the row
            // throws.
            this.AvFont.DefaultSelectFont = (Font)this.Definition.DefaultValue;
            this.AvFont.SelectFont = (Font)ParamValue;

            string des = this.Definition.Description;

            if (toolTip != null)
            {
                toolTip.SetToolTip(this.AvFont, des);
                toolTip.SetToolTip(this.AvFont.vPanel, des);
                toolTip.SetToolTip(this.AvFont.vSelect, des);
                // The default button carries a translated tip of its own.
                toolTip.SetToolTip(this.AvFont.vDefault, LoadResources.LoadPack.Translate("Remplace le paramètre par sa valeur par défaut"));
            }
            // vLabel1 
            vLabel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            vLabel1.AutoSize = false;
            vLabel1.AutoEllipsis = true;
            vLabel1.Location = new Point(0, 4);
            vLabel1.Size = new Size(48, 15);
            vLabel1.TabIndex = 1;
            vLabel1.Text = this.Definition.Title;
            if (toolTip != null)
                toolTip.SetToolTip(vLabel1, des);

            GeneratedControl.Controls.Add(vLabel1);
            GeneratedControl.Controls.Add(this.AvFont);

            // Inset 8 pixels from the parent's left and right edges, 8 below WhereIAm.
            GeneratedControl.Location = new Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 26;
            GeneratedControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            GeneratedControl.Tag = this;

            GeneratedControl.Enabled = Right;
            // Consumes one tab index from the caller's counter.
            GeneratedControl.TabIndex = TabIndex++;


            pParent.Controls.Add(GeneratedControl);
            // The row's storing handler is attached first, ahead of myEventHandler when one is
            // given.
            this.AvFont.DataChanged += myNewControl_FontChanged;
            if (myEventHandler != null)
                this.AvFont.DataChanged += myEventHandler;

            // Returns 34: the fixed 26-pixel panel plus its 8-pixel top gap.
            return GeneratedControl.Height + 8;
        }

        #endregion

        #region Event

        /// <summary>
        /// The Font reference goes through ParamValue, so ValueChanged handlers may swap it before
        /// it is stored.
        /// </summary>
        private void myNewControl_FontChanged(Object sender, EventArgs e)
        {
            this.ParamValue = ((AvFont)sender).SelectFont;
        }

        #endregion
    }
}
