/*
 * Base for parameters edited through an AvRechFile lookup box with a caption label, placed in a
 * PanelIndicateur that is added to the caller's panel. ConstructControl builds and wires the
 * panel, then calls the abstract UpdateControl so each subclass can choose its lookup table and
 * initial text. Validated choices are copied into ParamValue. SetParametre writes ParamValue first
 * and then calls UpdateControl, which reads it back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm;
using TemplateObjet.ParamsControl;
using VegaControl;
using piu_Systeme.Parametre;
using AvTextBox;

namespace Parametrage.Controls
{
    /// <summary>
    /// Parametre avec un object AvTextBox
    /// Usage : Magasin,Monnaie,Pays
    /// </summary>
    abstract class CParamAvTextBox : CParam
    {
        /// <summary>
        /// Set only by ConstructControl; AffichageLibelle and PosLibelle dereference it, so they
        /// must not run before construction.
        /// </summary>
        public AvRechFile AvRechFile;
        /// <summary>
        /// Called at the end of ConstructControl and after each SetParametre; it receives null if
        /// SetParametre runs before ConstructControl.
        /// </summary>
        protected abstract void UpdateControl(AvRechFile AvRechFile);
        private EventHandler _myEventHandler;
        public CParamAvTextBox(Param Definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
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
            AvRechFile = new AvRechFile();
            AvRechFile.FormInvoke = WindowsManager.Manager.MainWindow;
            VLabel LabelAvRechFile = new VLabel();
            GeneratedControl.Size = new System.Drawing.Size(264, 20);
            AvRechFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            AvRechFile.Location = new System.Drawing.Point(104, 0);
            AvRechFile.Size = new System.Drawing.Size(144, 23);
            AvRechFile.TabIndex = 0;
            if (toolTip != null)
            {
                toolTip.SetToolTip(AvRechFile, Definition.Description);
            }
            LabelAvRechFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            LabelAvRechFile.Location = new System.Drawing.Point(0, 4);
            LabelAvRechFile.Size = new System.Drawing.Size(88, 20);
            LabelAvRechFile.TabIndex = 1;
            LabelAvRechFile.Text = Definition.Title;
            LabelAvRechFile.AutoEllipsis = true;
            if (toolTip != null)
            {
                toolTip.SetToolTip(LabelAvRechFile, Definition.Description);
            }
            GeneratedControl.Controls.Add(LabelAvRechFile);
            GeneratedControl.Controls.Add(AvRechFile);
            // 8 px margins: with a parent display width of 300, the panel is 284 wide and sits 8
            // px below WhereIAm.
            GeneratedControl.Location = new System.Drawing.Point(pParent.DisplayRectangle.X + 8, WhereIAm + 8);
            GeneratedControl.Width = pParent.DisplayRectangle.Width - 16;
            GeneratedControl.Height = 26;
            GeneratedControl.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            GeneratedControl.Tag = this;
            _myEventHandler = myEventHandler;
            // The own handler is attached before the caller's, so ParamValue is already updated
            // when the caller's handler runs.
            AvRechFile.DataValidated += AvRechFile_DataValidated;
            if (myEventHandler != null)
            {
                AvRechFile.DataValidated += myEventHandler;
            }
            GeneratedControl.Enabled = Right;
            GeneratedControl.TabIndex = TabIndex++;
            pParent.Controls.Add(GeneratedControl);
            // Runs last, once the box is parented and wired, so the subclass sets its table and
            // text on a fully built control.
            UpdateControl(AvRechFile);
            // Fixed height of 26 plus an 8 px gap, so the caller advances WhereIAm by 34.
            return GeneratedControl.Height + 8;
        }

        
        private void AvRechFile_DataValidated(object sender, EventArgs e)
        {
            // An empty Choix leaves ParamValue untouched, and the box is searched again with the
            // previously stored code so that it shows that value again.
            if (((AvRechFile)sender).Choix != "")
            {
                ParamValue = ((AvRechFile)sender).Choix;
            }
            else
            {
                AvForm.VCtrlHotSpot HotSpotMagasin = new AvForm.VCtrlHotSpot(sender as Control, 150994948);
                AvRechFile.RechercheParRef((string)ParamValue);
            }
        }
        public override object SetParametre
        {
            set
            {
                // ParamValue is written before UpdateControl because subclasses read it to decide
                // what to display; a non-string value makes the cast throw, while null passes.
                ParamValue = (string)value;
                UpdateControl(AvRechFile);
            }
        }
        /// <summary>
        /// Affiche le Libelle du code en appelant le AvRechFile.RechercheParRef
        /// </summary>
        public void AffichageLibelle()
        {
            // Looks up the stored code again so the box shows its label.
            AvRechFile.RechercheParRef((string)ParamValue);
        }
        public void PosLibelle()
        {
            // Writes the stored code as plain text through InitText, without a lookup.
            AvRechFile.InitText((string)ParamValue);
        }
    }
}
