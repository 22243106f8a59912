/*
 * Builds a labelled drop-down list over the values of the type of Definition.DefaultValue, inside
 * a PanelIndicateur added to the caller's panel. The optional first configuration entry narrows
 * the choices through Filter, and the list refreshes its items each time it opens. The stored
 * ParamValue is selected before the change handler is attached. After that, each selection is
 * copied into ParamValue before the caller's handler runs, and SetParametre works by changing the
 * selection.
 */
using System;
using System.Collections.Generic;
using AvForm;
using System.Windows.Forms;
using TemplateObjet.ParamsControl;
using TemplateObjet;
using VegaControl;
using piu_Systeme.Parametre;

namespace Parametrage.Controls
{
    /// <summary>
    /// Genere un list de Constant. Config[0] doit contenir un IEnumerable de source pouvant être filtrer pour la construction dynamique
    /// c'est le type de param.DefaultValue qui comptera pour le filtrage
    /// DropDowList List assez classique
    /// Usage : Couleur,PosLibelle.
    /// </summary>
    class CParamList : CParam
    {
        /// <summary>
        /// Null until ConstructControl runs; SetParametre dereferences it.
        /// </summary>
        private AvComboBoxEnum vComboBox1;
        public CParamList(Param Definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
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
            PanelIndicateur panel = new PanelIndicateur(Definition.SaveMethod, toolTip);
            GeneratedControl = panel;
            vComboBox1 = new AvComboBoxEnum();
            // The type name comes from the default value, so DefaultValue must not be null; the
            // list follows that type, not the type of the current ParamValue.
            vComboBox1.Enumeration = Definition.DefaultValue.GetType().AssemblyQualifiedName;
            // Configuration[0] is passed to Filter as an IEnumerable; an entry of any other type
            // reaches Filter as null because of the as-cast.
            if (Definition.Configuration.Length > 0)
            {
                vComboBox1.Filter(Definition.Configuration[0] as System.Collections.IEnumerable);
            }
            vComboBox1.DropDown += new EventHandler(vComboBox1_DropDown);

            VLabel ControlLibelle = new VLabel();
            panel.Size = new System.Drawing.Size(264, 28);
            vComboBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            vComboBox1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            vComboBox1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            vComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            vComboBox1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            vComboBox1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            vComboBox1.Location = new System.Drawing.Point(104, 0);
            vComboBox1.Size = new System.Drawing.Size(144, 21);
            // DropDownList lets the user pick only from the items and never type free text.
            vComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            vComboBox1.UneLigneSur_2 = false;
            vComboBox1.TabIndex = 0;
            vComboBox1.Text = "";
            if (toolTip != null)
            {
                toolTip.SetToolTip(vComboBox1, Definition.Description);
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
            panel.Controls.Add(ControlLibelle);
            panel.Controls.Add(vComboBox1);
            panel.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            panel.Width = pParent.DisplayRectangle.Width - 16;
            panel.Height = 24;
            panel.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            panel.Tag = this;

            // Selecting the stored value before subscribing keeps this initial selection from
            // writing ParamValue or calling the caller's handler.
            vComboBox1.SelectedItem = ParamValue;
            vComboBox1.SelectedIndexChanged += new System.EventHandler(vComboBox1_SelectedIndexChanged);
            if (myEventHandler != null)
            {
                vComboBox1.SelectedIndexChanged += myEventHandler;
            }
            panel.Enabled = Right;
            panel.TabIndex = TabIndex++;
            pParent.Controls.Add(panel);
            // Returns 24 + 8 = 32; the Height of 24 replaces the 28 set through Size.
            return panel.Height + 8;
        }

        /// <summary>
        /// Refreshes the items through UpdateIU each time the list opens; if sender is not a
        /// VComboBox, the as-cast yields null and the call throws a NullReferenceException.
        /// </summary>
        private void vComboBox1_DropDown(object sender, EventArgs e)
        {
            (sender as VComboBox).UpdateIU(null);
        }

        void vComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This local shadows the field, so the selection is read from the control that raised
            // the event.
            AvComboBoxEnum vComboBox1 = (AvComboBoxEnum)sender;
            ParamValue = vComboBox1.SelectedItem;
        }

        public override object SetParametre
        {
            set
            {
                // Changing SelectedItem raises SelectedIndexChanged when the index moves, and the
                // handler above then updates ParamValue.
                this.vComboBox1.SelectedItem = value;
            }
        }
    }
}
