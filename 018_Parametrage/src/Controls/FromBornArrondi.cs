/*
 * A dialog that edits one BorneArrondi: a lower bound, a rounding type and two rounding steps,
 * each with a "finish by" checkbox, a position value and a finish value. Lecture copies the record
 * into the controls and PositionEnable enables them from the type and checkboxes. vOk_Click writes
 * the controls back, adds the record to _Arrondi.BorneArrondis when creating, then sorts that
 * list. The browse interfaces let a host open the form through LoadData, delete records from the
 * same list and read whether the user validated or wants the form again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using VegaControl;
using VegaControl.Templates;
using AvForm;
using Listes;
using TemplateObjet.ParamsControl.TypeParametre;
using logger;
using Parametre;
using TemplateObjet.API;

namespace Parametrage.Controls
{
    public class FromBornArrondi : VForm, IBrowseRecordFormTemplate, IBrowseRecordFormTemplateContainer
    {
        /// <summary>
        /// True unless LoadData received a BorneArrondi; decides whether OK adds the record to the
        /// parent list and which caption and visibility vCRester gets.
        /// </summary>
        private bool _EnCreation;
        /// <summary>
        /// Parent record whose BorneArrondis list OK adds to and sorts and DeleteRecord removes
        /// from; nothing here assigns it, so the caller must set it before those run.
        /// </summary>
        internal Arrondi _Arrondi;
        private BorneArrondi _BorneArrondi = null;
        private List<long> _TagSelect = new List<long>();
        public List<long> TagSelect
        { get { return _TagSelect; } }

        /// <summary>
        /// Permet d'afficher directement la bornearrondi souhaité
        /// </summary>
        public BorneArrondi BorneArrondi
        {
            get
            {
                return _BorneArrondi;
            }
            set
            {
                // Assigning reloads every control through Lecture, which throws on null or on a
                // record with fewer than two ArrondireAs entries.
                _BorneArrondi = value;
                Lecture();
            }
        }

        public FromBornArrondi()
            : base()
        {
            InitializeComponent();
            // A new record gets exactly two ArrondireA entries because Lecture and vOk_Click index
            // [0] and [1].
            _BorneArrondi = new BorneArrondi();
            _BorneArrondi.ArrondireAs.Add(new ArrondireA());
            _BorneArrondi.ArrondireAs.Add(new ArrondireA());
            Lecture();
        }
        public FromBornArrondi(BorneArrondi BorneArrondi)
            : base()
        {
            InitializeComponent();
            _BorneArrondi = BorneArrondi;
            Lecture();
        }
        

        /// <summary>
        /// Sets decimal places from the user's TailleDecimal setting, copies the record into the
        /// controls and ends by recomputing which controls are enabled.
        /// </summary>
        private void Lecture()
        {
            vNBorne.DecimalPlaces = CurrentUser.Params.Comportement.TailleDecimal;
            vNRound1.DecimalPlaces = CurrentUser.Params.Comportement.TailleDecimal;
            vNRound2.DecimalPlaces = CurrentUser.Params.Comportement.TailleDecimal;
            vNTerminerPar1.DecimalPlaces = CurrentUser.Params.Comportement.TailleDecimal;
            vNTerminerPar2.DecimalPlaces = CurrentUser.Params.Comportement.TailleDecimal;

            // modification des valeurs de manière a ce que la minimum et l'incrément soit le bon
            vNRound1.Increment = 0;
            vNRound2.Increment = 0;
            // The smallest position is one unit of the last shown decimal: with TailleDecimal 2
            // this gives 1 / 10^2 = 0.01.
            vNRound1.Minimum = 1 / Convert.ToDecimal(Math.Pow(10, CurrentUser.Params.Comportement.TailleDecimal));
            vNRound2.Minimum = 1 / Convert.ToDecimal(Math.Pow(10, CurrentUser.Params.Comportement.TailleDecimal));


            if (_BorneArrondi != null)
            {
                vNBorne.Value = _BorneArrondi.BorneInferieur;
                // The enum's numeric value is used as the list index, so vCType must list
                // TypeArrondi values in numeric order starting at 0.
                vCType.SelectedIndex = (int)_BorneArrondi.TArrondi;
                // Checked before [0] and [1] are read so a short list fails with a UEG_Exception
                // instead of an index error.
                if (_BorneArrondi.ArrondireAs.Count < 2)
                {
                    throw new UEG_Exception(16777248, "_BorneArrondi.ArrondireAs.Count < 2");
                }

                vCTerminerPar1.Checked = _BorneArrondi.ArrondireAs[0].Terminer;
                vCTerminerPar2.Checked= _BorneArrondi.ArrondireAs[1].Terminer;

                vNRound1.Value = _BorneArrondi.ArrondireAs[0].PositionVirgule;
                vNRound2.Value = _BorneArrondi.ArrondireAs[1].PositionVirgule;

                vNTerminerPar1.Value = _BorneArrondi.ArrondireAs[0].FinirPar;
                vNTerminerPar2.Value = _BorneArrondi.ArrondireAs[1].FinirPar;

            }
            else
            {
                throw new UEG_Exception(16777248, "_BorneArrondi = null"); 
            }


            // Runs after the checkboxes and type are set so the enabled state matches the loaded
            // values.
            PositionEnable();
        }

        /// <summary>
        /// Enables controls as a chain: type index 0 disables all six; otherwise step 1's position
        /// and checkbox are on, step 1 checked also enables its finish value and step 2's checkbox,
        /// and step 2 checked enables step 2's finish and position. Example: type 1, box 1 checked,
        /// box 2 unchecked leaves vNTerminerPar2 and vNRound2 disabled and the other four enabled.
        /// </summary>
        private void PositionEnable()
        {
            if (vCType.SelectedIndex != 0)
            {
                vNRound1.Enabled = true;
                vCTerminerPar1.Enabled = true;
                if (vCTerminerPar1.Checked)
                {
                    vNTerminerPar1.Enabled = true;
                    vCTerminerPar2.Enabled = true;
                    if (vCTerminerPar2.Checked)
                    {
                        vNTerminerPar2.Enabled = true;
                        vNRound2.Enabled = true;
                    }
                    // On cache les informations
                    else
                    {
                        vNTerminerPar2.Enabled = false;
                        vNRound2.Enabled = false;
                    }
                }
                // On cache les informations
                else
                {
                    vNTerminerPar1.Enabled = false;
                    vNTerminerPar2.Enabled = false;
                    vNRound2.Enabled = false;
                    vCTerminerPar2.Enabled = false;
                }
            }
            // on cache tout
            else
            {
                vNTerminerPar1.Enabled = false;
                vNTerminerPar2.Enabled = false;
                vNRound1.Enabled = false;
                vNRound2.Enabled = false;
                vCTerminerPar2.Enabled = false;
                vCTerminerPar1.Enabled = false;
            }
        }
        /// <summary>
        /// Copies every control back, disabled ones included, so values hidden by PositionEnable
        /// are still stored.
        /// </summary>
        private void vOk_Click(object sender, EventArgs e)
        {
            // Nothing is written back when DialogResult is Cancel; the form closes in both cases.
            if (this.DialogResult != DialogResult.Cancel)
            {
                _BorneArrondi.BorneInferieur = vNBorne.Value;

                _BorneArrondi.TArrondi = (BorneArrondi.TypeArrondi)vCType.SelectedIndex;
                _BorneArrondi.ArrondireAs[0].Terminer = vCTerminerPar1.Checked;
                _BorneArrondi.ArrondireAs[1].Terminer = vCTerminerPar2.Checked;

                _BorneArrondi.ArrondireAs[0].PositionVirgule = vNRound1.Value;
                _BorneArrondi.ArrondireAs[1].PositionVirgule = vNRound2.Value;

                _BorneArrondi.ArrondireAs[0].FinirPar = vNTerminerPar1.Value;
                _BorneArrondi.ArrondireAs[1].FinirPar = vNTerminerPar2.Value;
                // Only a new record is added; an edited one is already in the list and is changed
                // in place.
                if (_EnCreation)
                {
                    _Arrondi.BorneArrondis.Add(_BorneArrondi);
                }
                // on place les borne dans le bon ordre
                _Arrondi.BorneArrondis.Sort();

            }
            this.Close();
        }

        /// <summary>
        /// Steps down by dividing by ten, clamped at Minimum: 1 becomes 0.1, and 0.01 stays 0.01
        /// when Minimum is 0.01.
        /// </summary>
        private void vNRound1_EventDec(object sender, EventArgs e)
        {
            ((VNumericUpDown)sender).Value = Math.Max(((VNumericUpDown)sender).Minimum, ((VNumericUpDown)sender).Value / 10);
        }

        /// <summary>
        /// Steps up by multiplying by ten, clamped at Maximum: with the designer's 10000, 1000
        /// becomes 10000 and 10000 stays.
        /// </summary>
        private void vNRound1_EventInc(object sender, EventArgs e)
        {
            ((VNumericUpDown)sender).Value = Math.Min(((VNumericUpDown)sender).Maximum, ((VNumericUpDown)sender).Value * 10);
        }

        private void vCTerminerPar1_CheckedChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }

        private void vCTerminerPar2_CheckedChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }




        #region IBrowse
        public VForm CreateRecordWindow(Form Parent)
        {
            return this;
        }

        /// <summary>
        /// Each reference is cast to BorneArrondi, so any other type throws InvalidCastException; a
        /// record not in the list is skipped by Remove. The callback runs after all removals.
        /// </summary>
        public void DeleteRecord(object[] reference, object[] Quarantaine, EventHandler WhenFinishCall)
        {

            for (int i = 0; i < reference.Length; i++)
            {
                _Arrondi.BorneArrondis.Remove((BorneArrondi)reference[i]);

            }
            if (WhenFinishCall != null)
                WhenFinishCall(this, EventArgs.Empty);
        }

        public object GetActiveReference()
        {
            return BorneArrondi;
        }

        /// <summary>
        /// Only DialogResult.OK counts as validated.
        /// </summary>
        public bool GetIfRecordValidated()
        {
            if (this.DialogResult != DialogResult.OK)
            {
                return false;
            }

            else
                return true;
        }

        /// <summary>
        /// Recuperer si l'utilisateur souhaite ouvrir une nouvelle page 
        /// </summary>
        public bool GetIfWantToBeRecalled()
        {
            // A cancelled dialog never asks to be reopened; otherwise the vCRester checkbox
            // decides.
            if (this.DialogResult == DialogResult.Cancel)
                return false;
            return vCRester.Checked;
		}

		public VForm GetWindow()
		{
			return this;
		}

		/// <summary>
		/// Starts in creation mode; a BorneArrondi reference switches to editing, loads it through
		/// the property and clears vCRester. InitGetBack must follow so the caption and visibility
		/// match the mode before ShowOwned displays the form.
		/// </summary>
		public void LoadData(object Reference, bool Clone=false,String NamePluginsAddons="")
		{
            _EnCreation = true;
            if (Reference != null && Reference is BorneArrondi)
			{
                BorneArrondi = (BorneArrondi)Reference;
				_EnCreation = false;
                vCRester.Visible = false;
                vCRester.Checked = false;
			}
			// In editing mode vCRester was just unchecked, so InitGetBack keeps it hidden.
			InitGetBack();

            ShowOwned();
		}

		public void SetBrowseContext(object Data)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Same checkbox as SetCanGetBack and the value read by GetIfWantToBeRecalled.
		/// </summary>
		public void SetAgainFlag(bool Value)
		{
			vCRester.Checked = Value;
		}

		#endregion

		#region IBrowseRecordFormTemplateContainer Membres

		private void vAnnuler_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		public IBrowseRecordFormTemplate GetContain()
		{
			return this;
		}

		public void SetTitle(string Title)
		{
			this.Text = Title;
		}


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
        /// Snaps a typed value to 10 raised to the exponent from Power10.FindPower10, so positions
        /// stay powers of ten; the comparison is on doubles, and only an exactly equal value is
        /// left unchanged.
        /// </summary>
        private void vNRound1_ValueChanged(object sender, EventArgs e)
        {
            VNumericUpDown Temp = (VNumericUpDown)sender;
            int Place_Virgule = Power10.FindPower10(Temp.ValueDouble);
            double Valeur = Math.Pow(10, Place_Virgule);

            if (Temp.ValueDouble != Valeur)
            {
                Temp.ValueDouble = Valeur;
            }
        }

        private void vCType_SelectedIndexChanged(object sender, EventArgs e)
        {
            PositionEnable();
        }


        /// <summary>
        /// In creation the checkbox reads as "stay in creation" and is always shown; when editing
        /// it reads as "next line" and is shown only if already checked.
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
                {
                    vCRester.Visible = true;
                }
                else
                {
                    vCRester.Visible = false;
                }
            }
        }

        /// <summary>
        /// Always null for this form.
        /// </summary>
        public string[] No_Magasins
        {
            get { return null; }
        }

        #region Code généré par le Concepteur Windows Form

        private System.ComponentModel.IContainer components = null;
        private VNumericUpDown vNBorne;
        private VLabel vLabel1;
        private VLabel vLabel2;
        private VCheckBox vCTerminerPar2;
        private VCheckBox vCTerminerPar1;
        private VNumericUpDown vNRound2;
        private VNumericUpDown vNTerminerPar2;
        private VNumericUpDown vNRound1;
        private VNumericUpDown vNTerminerPar1;
        private AvComboBoxEnum vCType;
        private VLabel vLabel3;
        private VSeparator vSeparator2;
        private VSeparator vSeparator1;
        private VGroupBox vGroupBox1;
        private VButtonTemplate vOk;
        private VButtonTemplate vAnnuler;
        private VCheckBox vCRester;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; vNRound1 and vNRound2 share the ValueChanged, EventInc and EventDec
        /// handlers, which act on sender, and vOk and vAnnuler are set as the form's AcceptButton
        /// and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.vSeparator2 = new VSeparator();
            this.vSeparator1 = new VSeparator();
            this.vCType = new AvComboBoxEnum();
            this.vLabel3 = new VLabel();
            this.vLabel2 = new VLabel();
            this.vCTerminerPar2 = new VCheckBox();
            this.vCTerminerPar1 = new VCheckBox();
            this.vNRound2 = new VNumericUpDown();
            this.vNTerminerPar2 = new VNumericUpDown();
            this.vNRound1 = new VNumericUpDown();
            this.vNTerminerPar1 = new VNumericUpDown();
            this.vNBorne = new VNumericUpDown();
            this.vLabel1 = new VLabel();
            this.vGroupBox1 = new VGroupBox();
            this.vOk = new VButtonTemplate();
            this.vAnnuler = new VButtonTemplate();
            this.vCRester = new VCheckBox();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vSeparator2
            // 
            this.vSeparator2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            this.vSeparator2.BackColor = SystemColors.Control;
            this.vSeparator2.ColorEnd = SystemColors.Control;
            this.vSeparator2.ColorStart = SystemColors.Control;
            this.vSeparator2.InverseColor = true;
            this.vSeparator2.Location = new Point(177, 88);
            this.vSeparator2.Name = "vSeparator2";
            this.vSeparator2.Size = new Size(10, 45);
            this.vSeparator2.TabIndex = 12;
            this.vSeparator2.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator2, "");
            this.vSeparator2.VerticalSeparator = true;
            // 
            // vSeparator1
            // 
            this.vSeparator1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.vSeparator1.BackColor = SystemColors.Control;
            this.vSeparator1.ColorEnd = SystemColors.Control;
            this.vSeparator1.ColorStart = SystemColors.Control;
            this.vSeparator1.InverseColor = true;
            this.vSeparator1.Location = new Point(6, 74);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new Size(376, 8);
            this.vSeparator1.TabIndex = 11;
            this.vSeparator1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // 
            // vCType
            // 
            this.vCType.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.vCType.BackColor_ligne2 = SystemColors.Window;
            this.vCType.DrawMode = DrawMode.OwnerDrawFixed;
            this.vCType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.vCType.DropDownWidth = 114;
            this.vCType.Enumeration = "TemplateObjet.ParamsControl.TypeParametre.BorneArrondi+TypeArrondi,TemplateObjet";
            this.vCType.ForeColor_ligne1 = SystemColors.WindowText;
            this.vCType.ForeColor_ligne2 = SystemColors.WindowText;
            this.vCType.FormattingEnabled = true;
            this.vCType.Location = new Point(227, 47);
            this.vCType.Name = "vCType";
            this.vCType.Size = new Size(110, 21);
            this.vCType.TabIndex = 10;
            this.vToolTip.SetToolTip(this.vCType, "");
            this.vCType.SelectedIndexChanged += new EventHandler(this.vCType_SelectedIndexChanged);
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = SystemColors.Control;
            this.vLabel3.ForeColor = SystemColors.WindowText;
            this.vLabel3.Location = new Point(6, 47);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new Size(188, 21);
            this.vLabel3.TabIndex = 9;
            this.vLabel3.Text = "Type d'arrondi";
            this.vLabel3.TextAlign = ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = SystemColors.Control;
            this.vLabel2.ForeColor = SystemColors.WindowText;
            this.vLabel2.Location = new Point(296, 18);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new Size(87, 20);
            this.vLabel2.TabIndex = 8;
            this.vLabel2.Text = "seront arrondies";
            this.vLabel2.TextAlign = ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vCTerminerPar2
            // 
            this.vCTerminerPar2.BackColor = SystemColors.Control;
            this.vCTerminerPar2.Enabled = false;
            this.vCTerminerPar2.ImageFromIconPack = null;
            this.vCTerminerPar2.Location = new Point(191, 88);
            this.vCTerminerPar2.Name = "vCTerminerPar2";
            this.vCTerminerPar2.Size = new Size(99, 20);
            this.vCTerminerPar2.TabIndex = 7;
            this.vCTerminerPar2.Text = "Terminer par";
            this.vToolTip.SetToolTip(this.vCTerminerPar2, "");
            this.vCTerminerPar2.UseVisualStyleBackColor = true;
            this.vCTerminerPar2.CheckedChanged += new EventHandler(this.vCTerminerPar2_CheckedChanged);
            // 
            // vCTerminerPar1
            // 
            this.vCTerminerPar1.BackColor = SystemColors.Control;
            this.vCTerminerPar1.ImageFromIconPack = null;
            this.vCTerminerPar1.Location = new Point(9, 88);
            this.vCTerminerPar1.Name = "vCTerminerPar1";
            this.vCTerminerPar1.Size = new Size(94, 20);
            this.vCTerminerPar1.TabIndex = 6;
            this.vCTerminerPar1.Text = "Terminer par";
            this.vToolTip.SetToolTip(this.vCTerminerPar1, "");
            this.vCTerminerPar1.UseVisualStyleBackColor = true;
            this.vCTerminerPar1.CheckedChanged += new EventHandler(this.vCTerminerPar1_CheckedChanged);
            // 
            // vNRound2
            // 
            this.vNRound2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.vNRound2.BackColor = SystemColors.Window;
            this.vNRound2.ForeColor = SystemColors.WindowText;
            this.vNRound2.Location = new Point(316, 115);
            this.vNRound2.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.vNRound2.Name = "vNRound2";
            this.vNRound2.Size = new Size(62, 20);
            this.vNRound2.TabIndex = 5;
            this.vToolTip.SetToolTip(this.vNRound2, "");
            this.vNRound2.Value = new decimal(new int[] { 1, 0, 0, 131072 });
            this.vNRound2.ValueChanged += new EventHandler(this.vNRound1_ValueChanged);
            this.vNRound2.EventInc += new EventHandler(this.vNRound1_EventInc);
            this.vNRound2.EventDec += new EventHandler(this.vNRound1_EventDec);
            // 
            // vNTerminerPar2
            // 
            this.vNTerminerPar2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.vNTerminerPar2.BackColor = SystemColors.Window;
            this.vNTerminerPar2.ForeColor = SystemColors.WindowText;
            this.vNTerminerPar2.Location = new Point(316, 88);
            this.vNTerminerPar2.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            this.vNTerminerPar2.Name = "vNTerminerPar2";
            this.vNTerminerPar2.Size = new Size(62, 20);
            this.vNTerminerPar2.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vNTerminerPar2, "");
            // 
            // vNRound1
            // 
            this.vNRound1.BackColor = SystemColors.Window;
            this.vNRound1.ForeColor = SystemColors.WindowText;
            this.vNRound1.Location = new Point(109, 115);
            this.vNRound1.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.vNRound1.Name = "vNRound1";
            this.vNRound1.Size = new Size(62, 20);
            this.vNRound1.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vNRound1, "");
            this.vNRound1.Value = new decimal(new int[] { 1, 0, 0, 131072 });
            this.vNRound1.ValueChanged += new EventHandler(this.vNRound1_ValueChanged);
            this.vNRound1.EventInc += new EventHandler(this.vNRound1_EventInc);
            this.vNRound1.EventDec += new EventHandler(this.vNRound1_EventDec);
            // 
            // vNTerminerPar1
            // 
            this.vNTerminerPar1.BackColor = SystemColors.Window;
            this.vNTerminerPar1.ForeColor = SystemColors.WindowText;
            this.vNTerminerPar1.Location = new Point(109, 88);
            this.vNTerminerPar1.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            this.vNTerminerPar1.Name = "vNTerminerPar1";
            this.vNTerminerPar1.Size = new Size(62, 20);
            this.vNTerminerPar1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vNTerminerPar1, "");
            // 
            // vNBorne
            // 
            this.vNBorne.BackColor = SystemColors.Window;
            this.vNBorne.ForeColor = SystemColors.WindowText;
            this.vNBorne.Location = new Point(227, 18);
            this.vNBorne.Maximum = new decimal(new int[] { 1410065408, 2, 0, 0 });
            this.vNBorne.Name = "vNBorne";
            this.vNBorne.Size = new Size(63, 20);
            this.vNBorne.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vNBorne, "");
            // 
            // vLabel1
            // 
            this.vLabel1.AutoEllipsis = true;
            this.vLabel1.BackColor = SystemColors.Control;
            this.vLabel1.ForeColor = SystemColors.WindowText;
            this.vLabel1.Location = new Point(6, 18);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new Size(215, 20);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Toutes valeurs supérieures ou égales à ";
            this.vLabel1.TextAlign = ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.vGroupBox1.BackColor = SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vSeparator2);
            this.vGroupBox1.Controls.Add(this.vLabel1);
            this.vGroupBox1.Controls.Add(this.vSeparator1);
            this.vGroupBox1.Controls.Add(this.vNRound2);
            this.vGroupBox1.Controls.Add(this.vCTerminerPar1);
            this.vGroupBox1.Controls.Add(this.vCType);
            this.vGroupBox1.Controls.Add(this.vNTerminerPar2);
            this.vGroupBox1.Controls.Add(this.vNBorne);
            this.vGroupBox1.Controls.Add(this.vCTerminerPar2);
            this.vGroupBox1.Controls.Add(this.vLabel3);
            this.vGroupBox1.Controls.Add(this.vNRound1);
            this.vGroupBox1.Controls.Add(this.vNTerminerPar1);
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Location = new Point(12, 12);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new Size(388, 142);
            this.vGroupBox1.TabIndex = 6004;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Borne d'arrondi";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vOk
            // 
            this.vOk.ButtonTemplate = VButtonTemplateType.Ok;
            this.vOk.Location = new Point(247, 160);
            this.vOk.Name = "vOk";
            this.vOk.TabIndex = 6005;
            this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
            this.vOk.UseVisualStyleBackColor = true;
            this.vOk.Click += new EventHandler(this.vOk_Click);
            // 
            // vAnnuler
            // 
            this.vAnnuler.ButtonTemplate = VButtonTemplateType.Annuler;
            this.vAnnuler.Location = new Point(328, 160);
            this.vAnnuler.Name = "vAnnuler";
            this.vAnnuler.TabIndex = 6006;
            this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnuler.UseVisualStyleBackColor = true;
            this.vAnnuler.Click += new EventHandler(this.vAnnuler_Click);
            // 
            // vCRester
            // 
            this.vCRester.AutoSize = true;
            this.vCRester.BackColor = SystemColors.Control;
            this.vCRester.ImageFromIconPack = null;
            this.vCRester.Location = new Point(12, 160);
            this.vCRester.Name = "vCRester";
            this.vCRester.Size = new Size(113, 17);
            this.vCRester.TabIndex = 6007;
            this.vCRester.Text = "Rester en création";
            this.vToolTip.SetToolTip(this.vCRester, "");
            this.vCRester.UseVisualStyleBackColor = true;
            // 
            // FromBornArrondi
            // 
            this.AcceptButton = this.vOk;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.vAnnuler;
            this.ClientSize = new Size(410, 195);
            this.Controls.Add(this.vCRester);
            this.Controls.Add(this.vAnnuler);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vGroupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FromBornArrondi";
            this.Text = "Paramétrage d'une borne d'arrondi";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
