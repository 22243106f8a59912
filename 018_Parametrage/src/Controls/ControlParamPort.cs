/*
 * User control for choosing and configuring a port option. A combo box lists Port.TypeDePort
 * values, a label shows the current settings, one button opens the option's own settings dialog,
 * and another runs a test. The selected option is held in a SerialiseurOption. Picking a different
 * type creates a new option object from the OptionAttribut on the enum field. Both that change and
 * the end of the settings dialog raise EventApresValidation, and AfficheDonnee then refreshes the
 * buttons and the label. TypeTest selects which test the test button runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RepGestionBase;
using RepMetier.MsgLog;
using DesignProgress;
using LienSGBDM;
using IOLicence;
using TemplateObjet;

namespace Parametrage.Controls
{
    public partial class ControlParamPort : VegaControl.VUserControl
    {
        [Description("Retourne ou définit l'événement se produisant à la validation de la fenêtre de saisie. Juste avant le rafraîchissement de la liste")]
        [Category("Event Browse")]
        [System.ComponentModel.Browsable(true)]
        public event EventHandler EventApresValidation; 

        [System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Port.TOptionPort OptionPort 
        {
            get 
            {
                return _SerialiseurOption.OptionPort;
            }
            // Setting SelectedItem can raise SelectedIndexChanged. Because the option is stored
            // first, that handler sees matching types and only calls AfficheDonnee, without
            // creating a new option.
            set
            {
                _SerialiseurOption.OptionPort = value;
                avComboBoxEnum1.SelectedItem = value.TypeDePort;
            }
        }

        [System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Port.SerialiseurOption SerialiseurOption
        {
            get
            {
                return _SerialiseurOption;
            }
            // Same ordering as in OptionPort: store first, then sync the combo, so no new option
            // is created.
            set
            {
                _SerialiseurOption = value;
                avComboBoxEnum1.SelectedItem = value.OptionPort.TypeDePort;
            }
        }

        public string Info
        {
            get
            {
                return vGroupBox1.Text;
            }
            set
            {
                vGroupBox1.Text = value;
            }
        }

        /// <summary>
        /// Created with the control, so OptionPort can be read before either property is assigned.
        /// </summary>
        Port.SerialiseurOption _SerialiseurOption = new Port.SerialiseurOption();
        public ControlParamPort()
        {
            InitializeComponent();
        }

        public void AfficheDonnee()
        {
            // Both buttons are enabled only when the current option reports IsParametrage.
            if (OptionPort.IsParametrage)
            {
                vButton1.Enabled = true;
                vButtonTest.Enabled = true;
            }
            else
            {
                vButton1.Enabled = false;
                vButtonTest.Enabled = false;
            }
            
            vParam.Text = this.OptionPort.ParamToString();
            // The label uses AutoEllipsis, so the full text is repeated in its tooltip.
            this.vTooltip1.SetToolTip(this.vParam, this.vParam.Text);
        }
        private void vButton1_Click(object sender, EventArgs e)
        {
            // The handler removes itself when it is called, so each subscription is answered at
            // most once.
            _SerialiseurOption.OptionPort.ApresParentReactive += OptionPort_ApresParentReactive;
            _SerialiseurOption.OptionPort.Param(this.FindForm());
        }

        private void OptionPort_ApresParentReactive(object sender, EventArgs e)
        {
            _SerialiseurOption.OptionPort.ApresParentReactive -= OptionPort_ApresParentReactive;
            // Raised only when someone has subscribed; AfficheDonnee then redraws the label from
            // the settings that were just edited.
            if (EventApresValidation != null)
                EventApresValidation(this, EventArgs.Empty); 
            AfficheDonnee(); 
        }
        int _TypeTest; 
        /// <summary>
        /// 0 ticket
        /// 1 etiquette
        /// 2 tiroir caisse
        /// </summary>
        public int TypeTest
        {
            get { return _TypeTest; }
            set { _TypeTest = value; }
        }

        /// <summary>
        /// A TypeTest of 2 goes through VBVerrouNext.Autorisation with the rights form loaders, the
        /// form and a log writer. The delegate passed to it opens the drawer inside SGBDM.Action.
        /// </summary>
        private void vButtonTest_Click(object sender, EventArgs e)
        {
            if (_TypeTest == 2)
            {
                LanveTo.VBVerrouNext.Autorisation(new LienSGBDM.ContexteFrontEnd(new DesignProgress.Traitment()), CSTRights.LoadRightsForm, CSTRights.UnloadRightsForm, this.FindForm(),
                    new RepMetier.MsgLog.UMsgLogCSTRights(logger.ULog.AppLog),
                    delegate()
                    {
                        LienSGBDM.SGBDM.Action(this.FindForm(),
                                     contexte =>
                                     {
                                         OptionPort.OpenTiroir(contexte);
                                     });
                    }, null);
                // Returns so that the test switch below is not reached for the drawer case.
                return;
            }

            LienSGBDM.SGBDM.Action(this.FindForm(),
                         contexte =>
                         {
                             // Values 0 and 1 run a ticket or Eltron print test; any other value
                             // runs an empty action.
                             switch (_TypeTest)
                             {
                                 case 0:
                                     OptionPort.TestImpressionTicket(contexte);
                                     break;
                                 case 1:
                                     OptionPort.TestImpressionEltron(contexte);
                                     break;
                             }
                         });
        }

        private void avComboBoxEnum1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new option is built only when the chosen type differs from the current one.
            if ((Port.TypeDePort)this.avComboBoxEnum1.SelectedItem != this.OptionPort.TypeDePort)
            {
                Type t = this.avComboBoxEnum1.SelectedItem.GetType();
                string name = Enum.GetName(t, this.avComboBoxEnum1.SelectedItem);
                // Every TypeDePort field is expected to carry an OptionAttribut; only the first
                // one found is used.
                OptionAttribut listOptionAttribut = ((OptionAttribut)t.GetField(name).GetCustomAttributes(typeof(OptionAttribut), false)[0]);
                // Option must name a TOptionPort type with a public parameterless constructor.
                // Assigning through OptionPort sets SelectedItem to the same type again, so this
                // handler does not loop.
                this.OptionPort = (Port.TOptionPort)Activator.CreateInstance(listOptionAttribut.Option);
                if (EventApresValidation != null)
                    EventApresValidation(this, EventArgs.Empty); 
            }
            // Runs even when the type did not change, so the label and buttons always match the
            // current option.
            AfficheDonnee();
        }
    }
}
