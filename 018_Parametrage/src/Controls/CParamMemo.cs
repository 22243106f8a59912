/*
 * Builds a multi-line text row: a caption label and a multiline VTextBox inside a 96-pixel
 * PanelIndicateur. The stored string is split into lines for display, and every TextChanged stores
 * the box's whole Text, line breaks included, through ParamValue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VegaControl;

using TemplateObjet.ParamsControl;

namespace Parametrage.Controls
{
    class CParamMemo : CParam
    {
        #region Member

        /// <summary>
        /// Created in ConstructControl; SetParametre needs it, so the row must be built first.
        /// </summary>
        VTextBox vTextBox1;

        #endregion

        #region Property CParam

        public override Object SetParametre
        {
            set
            {
                // Splits on the full line break here; building the control splits on either the full
                // line break or a lone line feed.
                this.vTextBox1.Lines = ((String)value).Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
            }
        }

        #endregion

        #region constructor

        public CParamMemo(Param definition, piu_Systeme.Parametre.MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        { }

        #endregion

        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, Boolean Right)
        {
            _OriginalEnabledFlag = Right;
            GeneratedControl = new PanelIndicateur(this.Definition.SaveMethod, toolTip);

            vTextBox1 = new VTextBox();
            VegaControl.VLabel vLabel1 = new VegaControl.VLabel();



            // Height set here is replaced by 96 further down.
            GeneratedControl.Size = new System.Drawing.Size(264, 28);

            vTextBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            vTextBox1.Location = new System.Drawing.Point(104, 0);
            vTextBox1.Size = new System.Drawing.Size(144, 21);
            // Together these settings make the box a scrollable multi-line editor with no
            // wrapping.
            vTextBox1.Multiline = true;
            vTextBox1.AcceptsReturn = true;
            vTextBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            vTextBox1.WordWrap = false;
            vTextBox1.TabIndex = 0;
            // Accepts both break styles: "a\r\nb\nc" gives three lines. A null stored value throws
            // here.
            vTextBox1.Lines = ((String)ParamValue).Split(new String[] { "\r\n", "\n" }, StringSplitOptions.None);
            if (toolTip != null)
                toolTip.SetToolTip(vTextBox1, this.Definition.Description);
            // vLabel1
            vLabel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            vLabel1.Location = new System.Drawing.Point(0, 4);
            vLabel1.Size = new System.Drawing.Size(88, 20);
            vLabel1.TabIndex = 1;
            vLabel1.Text = this.Definition.Title;
            if (toolTip != null)
                toolTip.SetToolTip(vLabel1, this.Definition.Description);

            GeneratedControl.Controls.Add(vLabel1);
            GeneratedControl.Controls.Add(vTextBox1);

            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            // Overrides the 28 set above; 96 + 8 = 104 is returned.
            GeneratedControl.Height = 96;
            GeneratedControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            GeneratedControl.Tag = this;
            // Hooked only after Lines is filled, so loading the stored value doesn't store it
            // back.
            vTextBox1.TextChanged += vTextBox1_TextChanged;
            if (myEventHandler != null)
                vTextBox1.TextChanged += myEventHandler;
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;


            pParent.Controls.Add(GeneratedControl);

            return GeneratedControl.Height + 8;

        }

        /// <summary>
        /// Stores Text rather than Lines, so the value keeps the box's own line breaks.
        /// </summary>
        private void vTextBox1_TextChanged(object sender, EventArgs e)
        {
            ParamValue = ((VTextBox)sender).Text;
        }
    }
}
