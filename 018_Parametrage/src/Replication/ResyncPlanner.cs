/*
 * Modal dialog for choosing when a resynchronisation runs: now, today at a given time, at a chosen
 * date and time, or cancelling a scheduled one. DateChoosed carries the choice both ways, with
 * DateTime.MaxValue meaning "cancel" and any other value being the moment to run. Its setter maps
 * an incoming value onto a radio button and its editor, and the OK handler turns the radio state
 * back into a value. CoherenceUI enables only the editor of the checked option; it is called from
 * the constructor, the setter and every CheckedChanged handler. Set DateChoosed after construction
 * and read it back after ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AvForm;

namespace Parametrage.Replication
{
	/// <summary>
	/// Classe de planification d'une re-synchronisation
	/// </summary>
	public class ResyncPlanner : VForm
	{
        #region Public properties

        /// <summary>
        /// Obtient ou définit l'heure de re-synchronisation
        /// </summary>
        public DateTime DateChoosed
        {
            get
            {
                // Holds the value from the last OK click or the last set. Cancel leaves it
                // untouched, so after Cancel it is still the constructor's "now" or the caller's
                // value.
                return _DateChoosed;
            }
            set
            {
                _DateChoosed = value;
                // MinValue, as in default(DateTime), means no date: it becomes the current time
                // and so selects the "today" option.
                if (_DateChoosed == DateTime.MinValue)
                {
                    _DateChoosed = DateTime.Now;
                }
                // Compares calendar dates only. For example, today at 14:30 checks the "today"
                // radio and shows 14:30 in the time control.
                if(_DateChoosed.Date == DateTime.Now.Date)
                {
                    vRadioButtonResyncToday.Checked = true;
                    avTimeUpdateToday.Time = _DateChoosed;
                }
                else if (value == DateTime.MaxValue)
                {
                    vRadioButtonCancel.Checked = true;
                }
                else
                {
                    // Any other date, past or future, goes to the full picker. For example,
                    // tomorrow at 09:00 checks "Resynchroniser le" with that value.
                    vRadioButtonResync.Checked = true;
                    vDateTimePickerUpdateTime.Value = value;
                }
                // Checking a radio that is already checked raises no CheckedChanged, so the
                // enabled states are refreshed explicitly.
                CoherenceUI();
            }
        }
        DateTime _DateChoosed = DateTime.MinValue;
        #endregion Public properties

        #region Components graphiques
        private VegaControl.Templates.VButtonTemplate vButtonTemplateOK;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
        private VegaControl.VDateTimePicker vDateTimePickerUpdateTime;
        private AvForm.AvTime avTimeUpdateToday;
        private VegaControl.VRadioButton vRadioButtonResync;
        private VegaControl.VRadioButton vRadioButtonResyncToday;
        private VegaControl.VRadioButton vRadioButtonResyncNow;
        private VegaControl.Templates.VExplainations label1;
        private GroupBox groupBox1;
        private VegaControl.VRadioButton vRadioButtonCancel;
        #endregion Components graphiques

        #region Constructeurs

        /// <summary>
        /// Constructeur principal de ce composant
        /// </summary>
        public ResyncPlanner()
		{
            InitializeComponent();   
            // Overrides the designer's default of "today" so the dialog opens on "now". The picker
            // also gets the current time instead of its fixed designer value.
            vRadioButtonResyncNow.Checked = true;
            _DateChoosed = DateTime.Now;
            vDateTimePickerUpdateTime.Value = DateTime.Now;
            CoherenceUI();
		}
        #endregion Constructeurs

        #region Evènements

        /// <summary>
        /// Active ou désactive des contrôles
        /// </summary>
        void CoherenceUI()
        {
            // The "now" and "cancel" options have no editor, so checking them disables both
            // controls.
            avTimeUpdateToday.Enabled = vRadioButtonResyncToday.Checked;
            vDateTimePickerUpdateTime.Enabled = vRadioButtonResync.Checked;
        }

        /// <summary>
        /// On valide la date choisie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vButtonTemplateOK_Click(object sender, EventArgs e)
        {
            // Starts from the click time, which is the result kept when "now" is selected.
            _DateChoosed = DateTime.Now;
            if (vRadioButtonResync.Checked)
            {
                _DateChoosed = vDateTimePickerUpdateTime.Value;
            }
            else if (vRadioButtonResyncToday.Checked)
            {
                // Takes today's date and the hour, minute and second from the time control. For
                // example, clicking at 10:05 with 16:30 entered gives today at 16:30:00.
                _DateChoosed = new DateTime(_DateChoosed.Year, _DateChoosed.Month, _DateChoosed.Day,
                                           avTimeUpdateToday.Time.Hour, avTimeUpdateToday.Time.Minute, avTimeUpdateToday.Time.Second);
            }
            else if (vRadioButtonCancel.Checked)
            {
                // Sentinel for cancelling. The setter recognises it and checks the cancel radio
                // again.
                _DateChoosed = DateTime.MaxValue;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// On annule la modification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            // _DateChoosed is not touched, so DateChoosed keeps its previous value.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Changement de coche
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vRadioButtonResyncNow_CheckedChanged(object sender, EventArgs e)
        {
            // Changing options raises CheckedChanged on both the radio losing the check and the
            // one gaining it. CoherenceUI reads every radio, so the editors end up correct after
            // either call.
            CoherenceUI();
        }

        /// <summary>
        /// Changement de coche
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vRadioButtonResyncToday_CheckedChanged(object sender, EventArgs e)
        {
            CoherenceUI();
        }

        /// <summary>
        /// Changement de coche
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vRadioButtonResync_CheckedChanged(object sender, EventArgs e)
        {
            CoherenceUI();
        }

        /// <summary>
        /// Changement de coche
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vRadioButtonCancel_CheckedChanged(object sender, EventArgs e)
        {
            CoherenceUI();
        }

        #endregion Evènements

        #region Methodes diverses

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, before the base form cleans up.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Methodes diverses

        #region Components générés pour l'ide
        private System.ComponentModel.IContainer components;

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ResyncPlanner));
            this.vButtonTemplateOK = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.vDateTimePickerUpdateTime = new VegaControl.VDateTimePicker();
            this.avTimeUpdateToday = new AvForm.AvTime();
            this.vRadioButtonResync = new VegaControl.VRadioButton();
            this.vRadioButtonResyncToday = new VegaControl.VRadioButton();
            this.vRadioButtonResyncNow = new VegaControl.VRadioButton();
            this.label1 = new VegaControl.Templates.VExplainations();
            this.groupBox1 = new GroupBox();
            this.vRadioButtonCancel = new VegaControl.VRadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vButtonTemplateOK
            // 
            this.vButtonTemplateOK.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Blue;
            this.vButtonTemplateOK.Location = new Point(244, 228);
            this.vButtonTemplateOK.Name = "vButtonTemplateOK";
            this.vButtonTemplateOK.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vButtonTemplateOK, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplateOK.UseVisualStyleBackColor = true;
            this.vButtonTemplateOK.Click += new EventHandler(this.vButtonTemplateOK_Click);
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Gray;
            this.vButtonTemplateCancel.Location = new Point(325, 228);
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vDateTimePickerUpdateTime
            // 
            this.vDateTimePickerUpdateTime.CustomFormat = "dd/MM/yyyy HH:mm";
            this.vDateTimePickerUpdateTime.Enabled = false;
            this.vDateTimePickerUpdateTime.Format = DateTimePickerFormat.Custom;
            this.vDateTimePickerUpdateTime.Location = new Point(135, 145);
            this.vDateTimePickerUpdateTime.Name = "vDateTimePickerUpdateTime";
            this.vDateTimePickerUpdateTime.Size = new Size(125, 20);
            this.vDateTimePickerUpdateTime.TabIndex = 15;
            this.vDateTimePickerUpdateTime.Value = new DateTime(2015, 2, 18, 12, 26, 19, 115);
            this.vToolTip.SetToolTip(this.vDateTimePickerUpdateTime, "");
            // 
            // avTimeUpdateToday
            // 
            this.avTimeUpdateToday.BackColor = SystemColors.Control;
            this.avTimeUpdateToday.Enabled = false;
            this.avTimeUpdateToday.FormatTime = "HH:mm";
            this.avTimeUpdateToday.Location = new Point(187, 115);
            this.avTimeUpdateToday.Name = "avTimeUpdateToday";
            this.avTimeUpdateToday.Size = new Size(35, 24);
            this.avTimeUpdateToday.TabIndex = 14;
            this.avTimeUpdateToday.TimeMin = null;
            this.vToolTip.SetToolTip(this.avTimeUpdateToday, "");
            // 
            // vRadioButtonResync
            // 
            this.vRadioButtonResync.AutoSize = true;
            this.vRadioButtonResync.Location = new Point(20, 145);
            this.vRadioButtonResync.Name = "vRadioButtonResync";
            this.vRadioButtonResync.Size = new Size(109, 17);
            this.vRadioButtonResync.TabIndex = 13;
            this.vRadioButtonResync.Text = "Resynchroniser le";
            this.vToolTip.SetToolTip(this.vRadioButtonResync, "");
            this.vRadioButtonResync.UseVisualStyleBackColor = true;
            this.vRadioButtonResync.CheckedChanged += new EventHandler(this.vRadioButtonResync_CheckedChanged);
            // 
            // vRadioButtonResyncToday
            // 
            this.vRadioButtonResyncToday.AutoSize = true;
            this.vRadioButtonResyncToday.Checked = true;
            this.vRadioButtonResyncToday.Location = new Point(20, 115);
            this.vRadioButtonResyncToday.Name = "vRadioButtonResyncToday";
            this.vRadioButtonResyncToday.Size = new Size(161, 17);
            this.vRadioButtonResyncToday.TabIndex = 12;
            this.vRadioButtonResyncToday.TabStop = true;
            this.vRadioButtonResyncToday.Text = "Resynchroniser aujourd\'hui à";
            this.vToolTip.SetToolTip(this.vRadioButtonResyncToday, "");
            this.vRadioButtonResyncToday.UseVisualStyleBackColor = true;
            this.vRadioButtonResyncToday.CheckedChanged += new EventHandler(this.vRadioButtonResyncToday_CheckedChanged);
            // 
            // vRadioButtonResyncNow
            // 
            this.vRadioButtonResyncNow.AutoSize = true;
            this.vRadioButtonResyncNow.Location = new Point(20, 88);
            this.vRadioButtonResyncNow.Name = "vRadioButtonResyncNow";
            this.vRadioButtonResyncNow.Size = new Size(153, 17);
            this.vRadioButtonResyncNow.TabIndex = 11;
            this.vRadioButtonResyncNow.Text = "Resynchroniser maintenant";
            this.vToolTip.SetToolTip(this.vRadioButtonResyncNow, "");
            this.vRadioButtonResyncNow.UseVisualStyleBackColor = true;
            this.vRadioButtonResyncNow.CheckedChanged += new EventHandler(this.vRadioButtonResyncNow_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.label1.BackColor = SystemColors.Control;
            this.label1.ColorFix = true;
            this.label1.ForeColor = SystemColors.Highlight;
            this.label1.Image = null;
            this.label1.ImageAlign = ContentAlignment.TopLeft;
            this.label1.Location = new Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(376, 52);
            this.label1.TabIndex = 16;
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.label1, "");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.vRadioButtonCancel);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.vDateTimePickerUpdateTime);
            this.groupBox1.Controls.Add(this.avTimeUpdateToday);
            this.groupBox1.Controls.Add(this.vRadioButtonResyncNow);
            this.groupBox1.Controls.Add(this.vRadioButtonResync);
            this.groupBox1.Controls.Add(this.vRadioButtonResyncToday);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(388, 206);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Date de resynchronisation";
            this.vToolTip.SetToolTip(this.groupBox1, "");
            // 
            // vRadioButtonCancel
            // 
            this.vRadioButtonCancel.AutoSize = true;
            this.vRadioButtonCancel.Location = new Point(20, 175);
            this.vRadioButtonCancel.Name = "vRadioButtonCancel";
            this.vRadioButtonCancel.Size = new Size(209, 17);
            this.vRadioButtonCancel.TabIndex = 17;
            this.vRadioButtonCancel.Text = "Annuler la synchronisation programmée";
            this.vToolTip.SetToolTip(this.vRadioButtonCancel, "");
            this.vRadioButtonCancel.UseVisualStyleBackColor = true;
            this.vRadioButtonCancel.CheckedChanged += new EventHandler(this.vRadioButtonCancel_CheckedChanged);
            // 
            // ResyncPlanner
            // 
            this.AcceptButton = this.vButtonTemplateOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateCancel;
            this.ClientSize = new Size(412, 263);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vButtonTemplateOK);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(428, 302);
            this.MinimumSize = new Size(428, 302);
            this.Name = "ResyncPlanner";
            this.Text = "Planification de resynchronisation";
            this.vToolTip.SetToolTip(this, "");
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion Code généré par le Concepteur Windows Form
        #endregion Components générés pour l'ide
    }
}
