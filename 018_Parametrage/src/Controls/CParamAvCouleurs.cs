/*
 * Builds a color-picker row: a caption label on the left and an AvCouleurs editor on the right,
 * both inside a PanelIndicateur created from the definition's SaveMethod. The editor starts from
 * the stored value, with the definition's default attached for its default button, and each
 * DataChanged it raises writes the new color back through ParamValue.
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
    class CParamAvCouleurs : CParam
    {
        #region Member

        /// <summary>
        /// Assigned in ConstructControl; SetParametre dereferences it, so it must not be called
        /// before the row is built.
        /// </summary>
        AvCouleurs avCouleurs;

        #endregion


        #region Property CParam

        public override Object SetParametre
        {
            set
            {
                // Unboxes to Color; a value of another type throws InvalidCastException.
                this.avCouleurs.Color = (Color)value;
            }
        }

        #endregion

        #region Constructor

        public CParamAvCouleurs(Param definition, piu_Systeme.Parametre.MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }


        public override int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, Boolean Right)
        {
            // Keep the edit right so the Enable setter can never go beyond it.
            _OriginalEnabledFlag = Right;
            GeneratedControl = new PanelIndicateur(this.Definition.SaveMethod, toolTip);

            this.avCouleurs = new AvCouleurs();
            VegaControl.VLabel vLabel1 = new VegaControl.VLabel();


            GeneratedControl.Size = new Size(364, 20);

            this.avCouleurs.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            this.avCouleurs.Location = new Point(54, 0);
            this.avCouleurs.Size = new Size(294, 17);
            this.avCouleurs.TabIndex = 0;
            // Both casts unbox, so the default and the stored value must be Color instances or
            // building the row throws.
            this.avCouleurs.DefaultColor = (Color)this.Definition.DefaultValue;
            this.avCouleurs.Color = (Color)ParamValue;

            string des = this.Definition.Description;

            if (toolTip != null)
            {
                toolTip.SetToolTip(this.avCouleurs, des);
                toolTip.SetToolTip(this.avCouleurs.vPanel, des);
                toolTip.SetToolTip(this.avCouleurs.vSelect, des);
                // The default button gets its own translated tip instead of the description.
                toolTip.SetToolTip(this.avCouleurs.vDefault, LoadResources.LoadPack.Translate("Remplace le paramètre par sa valeur par défaut"));
            }
            // vLabel1 


            vLabel1.AutoSize = false;
            vLabel1.AutoEllipsis = true;
            vLabel1.Location = new Point(0, 4);
            vLabel1.Size = new Size(48, 15);
            vLabel1.TabIndex = 1;
            vLabel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            vLabel1.Text = this.Definition.Title;
            if (toolTip != null)
                toolTip.SetToolTip(vLabel1, des);

            GeneratedControl.Controls.Add(vLabel1);
            GeneratedControl.Controls.Add(this.avCouleurs);

            // Row top is WhereIAm + 8, and the panel spans the parent's display width less 8
            // pixels on each side.
            GeneratedControl.Location = new Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 26;
            GeneratedControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            GeneratedControl.Tag = this;

            GeneratedControl.Enabled = Right;
            // Post-increment: this row takes the current index and the caller's counter moves on
            // by one.
            GeneratedControl.TabIndex = TabIndex++;


            pParent.Controls.Add(GeneratedControl);
            // The row's own storing handler is subscribed first, ahead of the caller's handler.
            this.avCouleurs.DataChanged += myNewControl_ColorChanged;
            if (myEventHandler != null)
                this.avCouleurs.DataChanged += myEventHandler;

            // Space used is 26 + 8 = 34, which matches the panel's bottom edge at WhereIAm + 8 +
            // 26.
            return GeneratedControl.Height + 8;
        }

        #endregion

        #region Event

        /// <summary>
        /// Boxes the picked Color and assigns ParamValue, which raises ValueChanged and then stores
        /// the value.
        /// </summary>
        private void myNewControl_ColorChanged(Object sender, EventArgs e)
        {
            this.ParamValue = (object)((AvCouleurs)sender).Color;
        }

        #endregion
    }
}
