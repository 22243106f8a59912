/*
 * Provides a user control that exposes a multiline text box as a string, and a dialog that
 * captures one result recipient. The dialog's constructor takes a scheme string and builds its
 * input for it: a labelled text box for mail, sms and file, or an FTP configurator for the
 * FTP-family schemes. On Valider the same scheme drives validation in CheckData, then the
 * conversion of the input into RecipientValue, which callers read once the dialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VegaControl;
using TemplateObjet.API;
using AvTransferts;
using RepMetier;
using RepGestionSQL;
using RepGestionBase;
using RepGestionSQL.Utils;

namespace LanveTo
{
    public class IMailBodyComposer : VUserControl
    {
        private System.ComponentModel.IContainer components;

        private VegaControl.VTextBox vTextBox1;

        /// <summary>
        /// texte contenu dans le text box sur le corps du mail
        /// </summary>
        public string Value
        {
            get
            {
                return vTextBox1.Text;
            }
            set
            {
                // A null value clears the box rather than being passed on, so reading Value
                // afterwards returns an empty string, not null.
                if (value == null)
                {
                    vTextBox1.Text = "";
                }
                else
                {
                    // Non-null text is assigned as the line array returned by
                    // FormatString.TransformIntoLines rather than directly to Text.
                    vTextBox1.Lines = FormatString.TransformIntoLines(value);
                }// else
            }// Value
        }// Value

        public IMailBodyComposer()
        {
            InitializeComponent();
        }// IMailBodyComposer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }// Dispose

        private void InitializeComponent()
        {
            this.vTextBox1 = new VegaControl.VTextBox();
            this.SuspendLayout();
            // 
            // vTextBox1
            // 
            this.vTextBox1.Dock = DockStyle.Fill;
            this.vTextBox1.ForceColor = false;
            this.vTextBox1.Location = new Point(0, 0);
            this.vTextBox1.Multiline = true;
            this.vTextBox1.Name = "vTextBox1";
            this.vTextBox1.Size = new Size(558, 164);
            this.vTextBox1.SupportTransparency = false;
            this.vTextBox1.TabIndex = 0;
            this.vTextBox1.TextInterieur = "";
            // 
            // IMailBodyComposer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.vTextBox1);
            this.Name = "IMailBodyComposer";
            this.Size = new Size(558, 164);
            this.ResumeLayout(false);
            this.PerformLayout();
        }// InitializeComponent
    }// class

    public class ResultRecipientEdit : AvForm.VForm
    {
        private string _Recipient;

        /// <summary>
        /// Scheme passed to the constructor; both CheckData and the Ok handler switch on it, so
        /// each scheme must appear in all three switches.
        /// </summary>
        private string _SchemeID;

        /// <summary>
        /// Created only for mail, sms and file; it stays null for the FTP schemes, which is why the
        /// Shown handler tests it.
        /// </summary>
        private VegaControl.VTextBox _TextBox;

        private IMailDestinataires _Dests;

        private FTPConfigurator _FtpConf;

        private System.ComponentModel.IContainer components;

        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;

        private VegaControl.Templates.VButtonTemplate vButtonTemplateOk;

        public string RecipientValue
        {
            get
            {
                return _Recipient;
            }
            set
            {
                _Recipient = value;
            }
        }

        public ResultRecipientEdit(string schemeId)
        {
            InitializeComponent();

            this._SchemeID = schemeId;

            // Each case adds its own controls on top of the Ok and Cancel buttons already placed
            // by InitializeComponent.
            switch (this._SchemeID)
            {
                case "mail":
                    // Only the height changes here, to 100, keeping the designer width; the
                    // buttons are anchored bottom-right so they follow the new size.
                    this.Size = new Size(this.Width, 100);          

                    VLabel mailLabel = new VLabel();
                    mailLabel.Location = new Point(4, 6);
                    mailLabel.AutoSize = true;
                    mailLabel.Text = LoadResources.LoadPack.Translate("Adresse email");
                    this.Controls.Add(mailLabel);

                    this._TextBox = new VTextBox();
                    this._TextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    this._TextBox.Location = new Point(80, 4);
                    // The box starts at x=80, after the label, and is 100 narrower than the form,
                    // leaving a right margin that its right anchor keeps if the form is resized.
                    _TextBox.Width = this.Width - 100;
                    this.Controls.Add(this._TextBox);
                    break;

                case "sms":
                    this.Size = new Size(this.Width, 100);

                    VLabel smsLabel = new VLabel();
                    smsLabel.Location = new Point(4, 6);
                    smsLabel.AutoSize = true;
                    smsLabel.Text = LoadResources.LoadPack.Translate("Numéro");
                    this.Controls.Add(smsLabel);

                    this._TextBox = new VTextBox();
                    _TextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    this._TextBox.Location = new Point(80, 4);
                    _TextBox.Width = this.Width - 100;
                    this.Controls.Add(this._TextBox);
                    break;

                case "file":
                    this.Size = new Size(this.Width, 100);

                    VLabel fileLabel = new VLabel();
                    fileLabel.AutoSize = true;
                    fileLabel.Text = LoadResources.LoadPack.Translate("Chemin");
                    fileLabel.Location = new Point(4, 6);
                    this.Controls.Add(fileLabel);

                    _TextBox = new VTextBox();
                    _TextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    _TextBox.Location = new Point(80, 4);
                    _TextBox.Width = this.Width - 100;
                    Controls.Add(_TextBox);
                    break;

                case "sftp":
                case "pftp":
                case "pftps":
                case "ftps":
                case "ftp":
                    // All five FTP-family schemes share one configurator and a larger 410 by 230
                    // form.
                    this.Size = new Size(410, 230);

                    this._FtpConf = new FTPConfigurator();
                    _FtpConf.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    this._FtpConf.Location = new Point(4, 4);
                    Controls.Add(_FtpConf);
                    break;

                default:
                    // Any other scheme, a null one included, fails here before the form is shown,
                    // so the later switches never meet it.
                    throw new NotSupportedException();
            }//switch

            // Focus is given on Shown rather than in the constructor because a control can only
            // take focus once the form is visible; FTP schemes skip it since no text box exists.
            this.Shown += (s, e) =>
            {
                if (_TextBox != null)
                    _TextBox.Focus();
            };
        }// ResultRecipientEdit

        /// <summary>
        /// Returns false for an empty or clearly malformed entry; it checks syntax only and never
        /// reports which field failed.
        /// </summary>
        private bool CheckData()
        {
            bool retour = true;

            switch (_SchemeID)
            {
                case "mail":
                    // vérifie syntaxe
                    if ((_TextBox.Text == "") 
                        || (_TextBox.Text.Contains("@") == false))
                    {
                        retour = false;
                    }
                    break;

                case "sms":
                    // vérifie syntaxe
                    if ((_TextBox.Text == "") )
                    {
                        retour = false;
                    }
                    break;

                case "file":
                    // vérifie syntaxe
                    if (_TextBox.Text == "")
                    {
                        retour = false;
                    }//if
                    break;

                case "sftp":
                case "pftp":
                case "pftps":
                case "ftps":
                case "ftp":
                    // vérifie syntaxe
                    if (_FtpConf.URL == null)
                    {
                        retour = false;
                    }//if
                    break;

                default:
                    throw new NotSupportedException();
            }//switch

            return retour;
        }//CheckData

        private void vButtonTemplateOk_Click(object sender, EventArgs e)
        {
            // The Ok button's own DialogResult of OK is applied before this handler runs;
            // resetting it to None on invalid data keeps the dialog open so the user can correct
            // the entry.
            if (!CheckData())
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            this.DialogResult = DialogResult.OK;

            switch (_SchemeID)
            {
                case "mail":
                    _Recipient = _TextBox.Text;
                    break;

                case "file":
                    _Recipient = "file://" + _TextBox.Text;
                    break;

                case "sms":
                    _Recipient = "sms://" + _TextBox.Text;
                    break;

                case "sftp":
                case "pftp":
                case "pftps":
                case "ftps":
                case "ftp":
                    _Recipient = _FtpConf.URL.ToString(true);
                    break;

                default:
                    throw new NotSupportedException();
           }//switch
            this.Close();         
        }//vButtonTemplateOk_Click

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void ResultRecipientEdit_Load(object sender, EventArgs e)
        {
            if (_Dests != null)
                _Dests.Init(this, "", false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }//Dispose

        private void InitializeComponent()
        {
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateOk = new VegaControl.Templates.VButtonTemplate();
            this.SuspendLayout();
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
            this.vButtonTemplateCancel.DialogResult = DialogResult.Cancel;
            this.vButtonTemplateCancel.IconSize = 32;
            this.vButtonTemplateCancel.Image = null;
            this.vButtonTemplateCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonTemplateCancel.ImageFromIconPack = "Annuler";
            this.vButtonTemplateCancel.Location = new Point(263, 41);
            this.vButtonTemplateCancel.MultiLineLabel = true;
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.Size = new Size(75, 23);
            this.vButtonTemplateCancel.TabIndex = 0;
            this.vButtonTemplateCancel.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vButtonTemplateOk
            // 
            this.vButtonTemplateOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vButtonTemplateOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vButtonTemplateOk.DialogResult = DialogResult.OK;
            this.vButtonTemplateOk.IconSize = 32;
            this.vButtonTemplateOk.Image = null;
            this.vButtonTemplateOk.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonTemplateOk.ImageFromIconPack = "Ok";
            this.vButtonTemplateOk.Location = new Point(182, 41);
            this.vButtonTemplateOk.MultiLineLabel = true;
            this.vButtonTemplateOk.Name = "vButtonTemplateOk";
            this.vButtonTemplateOk.Size = new Size(75, 23);
            this.vButtonTemplateOk.TabIndex = 1;
            this.vButtonTemplateOk.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vButtonTemplateOk, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplateOk.UseVisualStyleBackColor = true;
            this.vButtonTemplateOk.Click += new EventHandler(this.vButtonTemplateOk_Click);
            // 
            // ResultRecipientEdit
            // 
            this.AcceptButton = this.vButtonTemplateOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateCancel;
            this.ClientSize = new Size(350, 76);
            this.ControlBox = false;
            this.Controls.Add(this.vButtonTemplateOk);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "ResultRecipientEdit";
            this.Text = "Ajout d'un destinataire";
            this.vToolTip.SetToolTip(this, "");
            this.Load += new EventHandler(this.ResultRecipientEdit_Load);
            this.ResumeLayout(false);
        }//InitializeComponent
    }//class
}//namespace
