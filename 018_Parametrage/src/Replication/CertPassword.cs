/*
 * Modal dialog that asks for the password of a certificate and hands back what was typed. The
 * masked text box is the only input. Each of the two buttons sets DialogResult to OK or Cancel and
 * closes the form, and Enter and Escape trigger them through AcceptButton and CancelButton. The
 * caller shows the dialog, checks the result, then reads PasswordSet.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AvForm;

namespace Parametrage.Replication
{
	/// <summary>
	/// Classe d'édition d'un mot de passe
	/// </summary>
	public class CertPassword : VForm
	{
        #region Public properties

        /// <summary>
        /// Obtient le mot de passe qui a été saisi
        /// </summary>
        public string PasswordSet
        {
            get
            {
                // Returns the text box contents unchanged, or an empty string if nothing was
                // typed. The value is still readable after Cancel, so callers must check
                // DialogResult first.
                return vTextBox1.Text;
            }
        }
        #endregion Public properties

        #region Components graphiques

        private VegaControl.VLabel vLabel1;
        private VegaControl.VLabel vLabel2;
        /// <summary>
        /// Shows the system password character instead of the typed text, so the password is never
        /// displayed on screen.
        /// </summary>
        private VegaControl.VTextBox vTextBox1;
        private VegaControl.Templates.VButtonTemplate vButtonTemplate1;
        private VegaControl.Templates.VButtonTemplate vButtonTemplate2;
        #endregion Components graphiques

        #region Constructeurs

        /// <summary>
        /// Constructeur principal de ce composant
        /// </summary>
        public CertPassword()
		{
            // Must run before PasswordSet is read, since the property dereferences vTextBox1,
            // which is created here.
            InitializeComponent();   
		}
        #endregion Constructeurs

        #region Evènements

        /// <summary>
        /// On annule la modification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vButtonTemplate2_Click(object sender, EventArgs e)
        {
            // The button's own DialogResult is already Cancel. Setting it here as well keeps the
            // result correct however the handler is reached.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// On valide le mot de passe
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vButtonTemplate1_Click(object sender, EventArgs e)
        {
            // Only sets the result; the typed password is not checked here and is left to whoever
            // reads PasswordSet.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion Evènements

        #region Methodes diverses

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer
            // path.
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
            this.vButtonTemplate1 = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplate2 = new VegaControl.Templates.VButtonTemplate();
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vTextBox1 = new VegaControl.VTextBox();
            this.SuspendLayout();
            // 
            // vButtonTemplate1
            // 
            this.vButtonTemplate1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.vButtonTemplate1.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Blue;
            this.vButtonTemplate1.DialogResult = DialogResult.OK;
            this.vButtonTemplate1.IconSize = 32;
            this.vButtonTemplate1.Image = null;
            this.vButtonTemplate1.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonTemplate1.ImageFromIconPack = "Ok";
            this.vButtonTemplate1.Location = new Point(166, 96);
            this.vButtonTemplate1.MultiLineLabel = true;
            this.vButtonTemplate1.Name = "vButtonTemplate1";
            this.vButtonTemplate1.Size = new Size(75, 23);
            this.vButtonTemplate1.TabIndex = 3;
            this.vButtonTemplate1.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vButtonTemplate1, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplate1.UseVisualStyleBackColor = true;
            this.vButtonTemplate1.Click += new EventHandler(this.vButtonTemplate1_Click);
            // 
            // vButtonTemplate2
            // 
            this.vButtonTemplate2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.vButtonTemplate2.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Gray;
            this.vButtonTemplate2.DialogResult = DialogResult.Cancel;
            this.vButtonTemplate2.IconSize = 32;
            this.vButtonTemplate2.Image = null;
            this.vButtonTemplate2.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonTemplate2.ImageFromIconPack = "Annuler";
            this.vButtonTemplate2.Location = new Point(247, 96);
            this.vButtonTemplate2.MultiLineLabel = true;
            this.vButtonTemplate2.Name = "vButtonTemplate2";
            this.vButtonTemplate2.Size = new Size(75, 23);
            this.vButtonTemplate2.TabIndex = 4;
            this.vButtonTemplate2.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonTemplate2, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplate2.UseVisualStyleBackColor = true;
            this.vButtonTemplate2.Click += new EventHandler(this.vButtonTemplate2_Click);
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.vLabel1.BackColor = SystemColors.Control;
            this.vLabel1.ForeColor = SystemColors.WindowText;
            this.vLabel1.Location = new Point(12, 9);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new Size(310, 47);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Un mot de passe est nécessaire pour accéder aux données chiffrées de ce certificat" +
                ". Merci de bien vouloir le saisir dans le champ ci-dessous :";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = SystemColors.Control;
            this.vLabel2.ForeColor = SystemColors.WindowText;
            this.vLabel2.Location = new Point(26, 68);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new Size(82, 17);
            this.vLabel2.TabIndex = 1;
            this.vLabel2.Text = "&Mot de passe :";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vTextBox1
            // 
            this.vTextBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.vTextBox1.ForceColor = false;
            this.vTextBox1.Location = new Point(114, 65);
            this.vTextBox1.Name = "vTextBox1";
            this.vTextBox1.Size = new Size(208, 20);
            this.vTextBox1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vTextBox1, "");
            this.vTextBox1.UseSystemPasswordChar = true;
            // 
            // CertPassword
            // 
            this.AcceptButton = this.vButtonTemplate1;
            this.CancelButton = this.vButtonTemplate2;
            this.ClientSize = new Size(334, 131);
            this.Controls.Add(this.vTextBox1);
            this.Controls.Add(this.vLabel2);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.vButtonTemplate2);
            this.Controls.Add(this.vButtonTemplate1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CertPassword";
            this.Text = "Mot de passe du certificat";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Code généré par le Concepteur Windows Form
        #endregion Components générés pour l'ide
    }
}
