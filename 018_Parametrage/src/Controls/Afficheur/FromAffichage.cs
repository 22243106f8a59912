/*
 * Edits one CommandeAffichage in a dialog. Lecture copies the object's fields into the controls,
 * and vOk_Click writes them back; in creation mode it also appends the object to
 * _Commandes.CommandeAffichages. PositionEnable runs at the end of each load and on every combo or
 * checkbox change, so only the inputs that apply to the current line mode, display types and blink
 * flags are editable. Through the browse-list interfaces, a host opens the form with LoadData,
 * asks whether the record was validated and whether to reopen via vCRester, and deletes records
 * from the same collection. _Commandes is internal and never assigned here, so the caller must set
 * it before a creation is validated or a delete runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Parametrage.Controls.Afficheur
{
    public partial class FromAffichage : AvForm.VForm, Listes.IBrowseRecordFormTemplate, Listes.IBrowseRecordFormTemplateContainer
    {
        /// <summary>
        /// Set to true by LoadData unless an existing CommandeAffichage is passed. It decides
        /// whether OK appends the object to the collection and how InitGetBack labels vCRester. The
        /// constructors leave it false.
        /// </summary>
        private bool _EnCreation;
        internal Commandes _Commandes;
        private CommandeAffichage _CommandeAffichage;

        private List<long> _TagSelect = new List<long>();
        public List<long> TagSelect
        {
            get
            {
                return _TagSelect;
            }
        }

        /// <summary>
        /// Assigning reloads every control through Lecture. A null value makes Lecture throw.
        /// </summary>
        public CommandeAffichage CommandeAffichage
        {
            get
            {
                return _CommandeAffichage;
            }
            set
            {
                _CommandeAffichage = value;
                Lecture();
            }
        }

        /// <summary>
        /// Starts from a new CommandeAffichage so the controls show that object's default values.
        /// LoadData keeps this object when it receives no existing command.
        /// </summary>
        public FromAffichage()
        {
            InitializeComponent();
            vToolTip.SetToolTip(vText, LoadResources.LoadPack.Translate("Balise utilisable\n<date> pour la date\n<heure> pour l'heure\n<profil> pour le nom du profil"));
            _CommandeAffichage = new CommandeAffichage();
            Lecture();
        }

        /// <summary>
        /// Passing null throws the UEG_Exception raised in Lecture.
        /// </summary>
        public FromAffichage(CommandeAffichage CommandeAffichage)
        {
            InitializeComponent();
            vToolTip.SetToolTip(vText, LoadResources.LoadPack.Translate("Balise utilisable\n<date> pour la date\n<heure> pour l'heure\n<profil> pour le nom du profil"));
            this._CommandeAffichage = CommandeAffichage;
            Lecture();
        }

        /// <summary>
        /// Throws when no command is loaded. Stored text uses bare "\n" separators because
        /// vOk_Click strips "\r". For example, "A\nB" becomes two lines in the multiline box.
        /// </summary>
        private void Lecture()
        {
            if (_CommandeAffichage != null)
            {
                vText.Lines = _CommandeAffichage.Text.Split(new string[] { "\n" }, StringSplitOptions.None);
                avTypeAffichage1.SelectedItem = _CommandeAffichage.TypeAffichage1;
                vVitesse1.ValueInt = _CommandeAffichage.Defilement1;
                vCClig1.Checked = _CommandeAffichage.Clignotement1;
                vCliOff1.ValueInt = _CommandeAffichage.CliOff1;
                vCliOn1.ValueInt = _CommandeAffichage.CliOn1;

                avTypeAffichage2.SelectedItem = _CommandeAffichage.TypeAffichage2;
                vVitesse2.ValueInt = _CommandeAffichage.Defilement2;
                vCClig2.Checked = _CommandeAffichage.Clignotement2;
                vCliOff2.ValueInt = _CommandeAffichage.CliOff2;
                vCliOn2.ValueInt = _CommandeAffichage.CliOn2;

                vCTemps.Checked = _CommandeAffichage.Temps;
                vTemps.ValueInt = _CommandeAffichage.Delay;

                vVitesseGestion.ValueInt = _CommandeAffichage.DefilementGestion;
                avGestion.SelectedItem = _CommandeAffichage.TypeGestionLigne;
            }
            else
            {
                throw new logger.UEG_Exception(CodeErreurUEG.NOT_IMPLEMENTED_REFERENCE_BROWSER, "_CommandeAffichage = null");
            }
            // Setting the controls above fires their change handlers while fields are only half
            // loaded. This final call applies the enable rules once every value is in place.
            PositionEnable();

        }

        /// <summary>
        /// Because vOk carries DialogResult.OK, the form's DialogResult is already OK when this
        /// runs. The check therefore only skips the copy for a cancelled dialog.
        /// </summary>
        private void vOk_Click(object sender, EventArgs e)
        {

            if (DialogResult != DialogResult.Cancel)
            {
                // The multiline box returns "\r\n" line breaks. Converting them to "\n" keeps the
                // format that Lecture splits on.
                _CommandeAffichage.Text = vText.Text.Replace("\r\n", "\n");
                // The enum casts require every combo to have a selection. A null SelectedItem
                // would throw here.
                _CommandeAffichage.TypeAffichage1 = (TypeAffichage)avTypeAffichage1.SelectedItem;
                _CommandeAffichage.Defilement1 = vVitesse1.ValueInt;
                _CommandeAffichage.Clignotement1 = vCClig1.Checked;
                _CommandeAffichage.CliOff1 = vCliOff1.ValueInt;
                _CommandeAffichage.CliOn1 = vCliOn1.ValueInt;
                _CommandeAffichage.TypeAffichage2 = (TypeAffichage)avTypeAffichage2.SelectedItem;
                _CommandeAffichage.Defilement2 = vVitesse2.ValueInt;
                _CommandeAffichage.Clignotement2 = vCClig2.Checked;
                _CommandeAffichage.CliOff2 = vCliOff2.ValueInt;
                _CommandeAffichage.CliOn2 = vCliOn2.ValueInt;
                _CommandeAffichage.Temps = vCTemps.Checked;
                _CommandeAffichage.Delay = vTemps.ValueInt;
                _CommandeAffichage.DefilementGestion = vVitesseGestion.ValueInt;
                _CommandeAffichage.TypeGestionLigne = (TypeGestionLigne)avGestion.SelectedItem;
                
                // Only new records are added. In edit mode the existing object was changed in
                // place, so it is already in the list.
                if (_EnCreation)
                {
                    _Commandes.CommandeAffichages.Add(_CommandeAffichage);
                }
            }
            Close();
        }

        #region IBrowseRecordFormTemplate

        public AvForm.VForm CreateRecordWindow(Form Parent)
        {
            return this;
        }

        /// <summary>
        /// Each reference must be a CommandeAffichage, or the cast throws. WhenFinishCall fires
        /// after all removals and may be null.
        /// </summary>
        public void DeleteRecord(object[] reference, object[] Quarantaine, EventHandler WhenFinishCall)
        {

            for (int i = 0; i < reference.Length; i++)
            {
                _Commandes.CommandeAffichages.Remove((CommandeAffichage)reference[i]);
            }

            if (WhenFinishCall != null)
                WhenFinishCall(this, EventArgs.Empty);
        }

        public object GetActiveReference()
        {
            return _CommandeAffichage;
        }

        public bool GetIfRecordValidated()
        {
            if (DialogResult != DialogResult.OK)
                return false;
            else
                return true;
        }

        /// <summary>
        /// A cancelled dialog never asks to be reopened. Otherwise the answer is the vCRester box,
        /// whose meaning depends on creation versus edit mode.
        /// </summary>
        public bool GetIfWantToBeRecalled()
        {
            if (DialogResult == DialogResult.Cancel)
                return false;

            return vCRester.Checked;
        }

        public AvForm.VForm GetWindow()
        {
            return this;
        }

        /// <summary>
        /// Clone and NamePluginsAddons are ignored. A null or non-CommandeAffichage Reference keeps
        /// the current object and stays in creation mode. ShowOwned then displays the form.
        /// </summary>
        public void LoadData(object Reference, bool Clone = false, string NamePluginsAddons = "")
        {
            _EnCreation = true;

            if (Reference != null && Reference is CommandeAffichage)
            {
                CommandeAffichage = (CommandeAffichage)Reference;
                _EnCreation = false;
                vCRester.Visible = false;
                // When editing, the "next line" box starts unchecked, even if SetAgainFlag checked it
                // before, so InitGetBack hides it until SetCanGetBack checks it and InitGetBack runs again.
                vCRester.Checked = false;
            }


            InitGetBack();


            ShowOwned();
        }

        public void SetBrowseContext(object Data)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Changes only the check state. Visibility in edit mode is recomputed only when
        /// InitGetBack runs.
        /// </summary>
        public void SetAgainFlag(bool Value)
        {
            vCRester.Checked = Value;
        }

        #endregion

        private void vAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region IBrowseRecordFormTemplateContainer

        #region No Use!

        public string[] No_Magasins
        {
            get { return null; }
        }

        #endregion    

        public Listes.IBrowseRecordFormTemplate GetContain()
        {
            return this;
        }

        public void SetTitle(string Title)
        {
            Text = Title;
        }

        /// <summary>
        /// Same effect as SetAgainFlag: it sets only the check state and leaves visibility for
        /// InitGetBack.
        /// </summary>
        public void SetCanGetBack(bool Value)
        {
            vCRester.Checked = Value;
        }

        public bool GetCanGetBack()
        {
            return vCRester.Checked;
        }
        #endregion

        /// <summary>
        /// Snaps the sender's value to a power of ten using the exponent from FindPower10. For
        /// example, an exponent of 2 gives 100. The value is written back only when it differs, so
        /// a handler bound to the change does not loop.
        /// </summary>
        private void vNRound1_ValueChanged(object sender, EventArgs e)
        {
            VegaControl.VNumericUpDown NUP = (VegaControl.VNumericUpDown)sender;
            int power = TemplateObjet.API.Power10.FindPower10(NUP.ValueDouble);
            double Value = Math.Pow(10, power);
            if (NUP.ValueDouble != Value)
            {
                NUP.ValueDouble = Value;
            }
        }

        private void vCType_SelectedIndexChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }

        /// <summary>
        /// In creation mode the box is always shown. In edit mode it is shown only when already
        /// checked, so an unchecked "next line" option stays hidden.
        /// </summary>
        public void InitGetBack()
        {
            if (_EnCreation)
            {
                vCRester.Text = LoadResources.LoadPack.Translate("Rester en création");
                vToolTip.SetToolTip(vCRester, LoadResources.LoadPack.Translate("Ordonne au programme de revenir sur une page de création vierge après la validation de celle-ci"));
      
                vCRester.Visible = true;
            }
            else
            {
                vCRester.Text = LoadResources.LoadPack.Translate("Ligne suivante");
                vToolTip.SetToolTip(vCRester, LoadResources.LoadPack.Translate("Ordonne au programme de revenir sur une page de modification de la ligne sélectionnée suivante après la validation de celle-ci"));
  

                if (vCRester.Checked)
                    vCRester.Visible = true;
                else
                    vCRester.Visible = false;
            }
        }

        /// <summary>
        /// This and the sibling handlers have no logic of their own. They recompute all enable
        /// states through PositionEnable.
        /// </summary>
        private void avTypeAffichage_SelectedIndexChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }

        private void vCTemps_CheckedChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }

        private void vCClig_CheckedChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }

        private void vCFondDeb_CheckedChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }

        private void vCFondFin_CheckedChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }

        /// <summary>
        /// Casts SelectedItem to TypeGestionLigne, so avGestion needs a selection before this runs.
        /// In Alternatif mode each line has its own type, speed and blink settings. In any other
        /// mode only the shared vVitesseGestion applies, and the per-line inputs are locked. vTemps
        /// follows vCTemps in both branches.
        /// </summary>
        private void PositionEnable()
        {
            if ((TypeGestionLigne)avGestion.SelectedItem == TypeGestionLigne.Alternatif)
            {
                // These blanket enables are defaults. The switches and blink checks below then
                // override the speed and blink fields.
                vVitesseGestion.Enabled = false;
                vVitesse1.Enabled = true;
                vCliOff1.Enabled = true;
                vCliOn1.Enabled = true;
                vVitesse2.Enabled = true;
                vCliOff2.Enabled = true;
                vCliOn2.Enabled = true;
                avTypeAffichage1.Enabled = true;
                avTypeAffichage2.Enabled = true;

                // ARGauche, ARDroite and Direct take no shift speed, so vVitesse1 is locked for
                // them. Every other type unlocks it.
                switch ((TypeAffichage)avTypeAffichage1.SelectedItem)
                {
                    case TypeAffichage.ARGauche:
                    case TypeAffichage.ARDroite:
                    case TypeAffichage.Direct:
                        vVitesse1.Enabled = false;
                        break;
                    default:
                        vVitesse1.Enabled = true;
                        break;
                }

                vCliOff1.Enabled = vCClig1.Checked;
                vCliOn1.Enabled = vCClig1.Checked;

                switch ((TypeAffichage)avTypeAffichage2.SelectedItem)
                {
                    case TypeAffichage.ARGauche:
                    case TypeAffichage.ARDroite:
                    case TypeAffichage.Direct:
                        vVitesse2.Enabled = false;
                        break;
                    default:
                        vVitesse2.Enabled = true;
                        break;
                }
                vCliOff2.Enabled = vCClig2.Checked;
                vCliOn2.Enabled = vCClig2.Checked;
            }
            else
            {
                vVitesseGestion.Enabled = true;
                vVitesse1.Enabled = false;
                vCliOff1.Enabled = false;
                vCliOn1.Enabled = false;
                vVitesse2.Enabled = false;
                vCliOff2.Enabled = false;
                vCliOn2.Enabled = false;
                avTypeAffichage1.Enabled = false;
                avTypeAffichage2.Enabled = false;
            }

            vTemps.Enabled = vCTemps.Checked;

        }

        private void vCClig2_CheckedChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }

        private void avTypeAffichage2_SelectedIndexChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }

        private void avGestion_SelectedIndexChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }
    }
}
