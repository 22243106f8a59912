/*
 * Builds a folder row: a caption label and an AvRepertoire box inside a PanelIndicateur. The
 * stored value changes only when the box raises DataValidated, and only after the path passes two
 * checks: it must not be empty and the folder must exist. A rejected path shows a hotspot on the
 * box and leaves the stored value as it was, while the caller's handler is tied to DataChanged
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using TemplateObjet.ParamsControl;

using AvTextBox;

namespace Parametrage.Controls
{
    class CParamAvRepertoire : CParam
    {
        #region Member
        /// <summary>
        /// Public field, assigned in ConstructControl and used by SetParametre.
        /// </summary>
        public AvRepertoire AvRepertoire;


        #endregion

        #region Property CParam

        public override Object SetParametre
        {
            set
            {
                // Cast to String: null passes through, any other non-string value throws.
                this.AvRepertoire.Repertoire = (String)value;
            }
        }

        #endregion

        #region Constructor

        public CParamAvRepertoire(Param definition, piu_Systeme.Parametre.MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }



        public override int ConstructControl(Control pParent, VegaControl.VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, Boolean Right)
        {
            _OriginalEnabledFlag = Right;
            GeneratedControl = new PanelIndicateur(this.Definition.SaveMethod, toolTip);

            this.AvRepertoire = new AvRepertoire();
            VegaControl.VLabel vLabel1 = new VegaControl.VLabel();


            GeneratedControl.Size = new System.Drawing.Size(264, 20);

            this.AvRepertoire.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.AvRepertoire.Location = new System.Drawing.Point(54, 0);
            this.AvRepertoire.Size = new System.Drawing.Size(194, 23);
            this.AvRepertoire.TabIndex = 0;
            // Loads the stored path as the box's starting text.
            this.AvRepertoire.Repertoire = (String)this.ParamValue;

            // The caller is notified on DataChanged, while storing waits for DataValidated in
            // vTextBox1_ValideSelection.
            if (myEventHandler != null) this.AvRepertoire.DataChanged += myEventHandler;
            if (toolTip != null)
                toolTip.SetToolTip(this.AvRepertoire, this.Definition.Description);
            this.AvRepertoire.DataValidated += vTextBox1_ValideSelection;
            // vLabel

            vLabel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            vLabel1.Location = new System.Drawing.Point(0, 4);
            vLabel1.Size = new System.Drawing.Size(48, 20);
            vLabel1.TabIndex = 1;
            vLabel1.Text = this.Definition.Title;
            if (toolTip != null)
                toolTip.SetToolTip(vLabel1, this.Definition.Description);

            GeneratedControl.Controls.Add(vLabel1);
            GeneratedControl.Controls.Add(this.AvRepertoire);

            // Inset 8 pixels on each side, with the top 8 below WhereIAm.
            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 26;
            GeneratedControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            GeneratedControl.Tag = this;
            // This row also puts the description tip on the panel itself.
            if (toolTip != null)
                toolTip.SetToolTip(this.GeneratedControl, this.Definition.Description);

            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;


            pParent.Controls.Add(GeneratedControl);

            // Returns 26 + 8 = 34 pixels of vertical space.
            return GeneratedControl.Height + 8;

        }


        /// <summary>
        /// Runs on DataValidated. Example: an empty path, or a folder that Directory.Exists can't
        /// find, shows a hotspot with a numeric message code and returns; only an existing folder
        /// reaches ParamValue, which raises ValueChanged and stores it.
        /// </summary>
        private void vTextBox1_ValideSelection(object sender, EventArgs e)
        {
            String valeur = ((AvRepertoire)sender).Repertoire;

            // Empty and missing folders get different hotspot codes, so the empty case is tested
            // first.
            if (valeur == "")
            {
                new AvForm.VCtrlHotSpot(sender as Control, 150994945);
                return;
            }
            if (!System.IO.Directory.Exists(valeur))
            {
                new AvForm.VCtrlHotSpot(sender as Control, 150994948);
                return;
            }
            // Reached only for a non-empty path to an existing folder.
            ParamValue = valeur;
        }



        #endregion
    }
}
