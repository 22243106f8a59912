/*
 * Takes a screen capture, shows it in a scrolling picture box and lets the user save it as JPEG,
 * print it in landscape or mail it to the support address. The constructor builds the controls and
 * at once captures the whole virtual desktop. PublishImage(Image) can replace that picture
 * afterwards. GetWindowShot copies pixels with GDI BitBlt into a bitmap 20 pixels taller than the
 * captured area, then draws a caption in that band with the product name, version, licence and
 * current time. For mailing, the image is encoded into the _Img stream, which stays open until
 * sim_Finish closes it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Drawing.Imaging;
using AvForm;
using System.Net.Mail;
using RepClient;
using RepClient.Action;
using DesignProgress;
using TemplateObjet;
using LoadResources;
using Parametre;
using VegaControl;
using utilitaires;
using logger;

namespace Rensaren
{
    /// <summary>
    /// Fenêtre représentant la capture d'écran à utiliser pour le support
    /// </summary>
    public class Screenshot : VForm
    {
        /// <summary>
        /// JPEG bytes of the mail attachment. The stream must stay open while the send runs, so it
        /// is closed in sim_Finish, or in the catch block if encoding fails.
        /// </summary>
        private MemoryStream _Img;

        private System.ComponentModel.IContainer components;
        private VSeparator vSeparator1;
        private VLabel vLabel1;
        private VPictureBox vPictureBox2;
        private VSeparator vSeparator2;
        private VButton vButtonClose;
        private VPanel vPanel1;
        private PictureBox vShoot;
        private VButton vButtonSave;
        private VButton vButtonSendTo;
        private VButton vButtonPrint;

        #region Initialisation

        public Screenshot()
        {
            InitializeComponent();
            PublishImage();
        }

        #endregion

        #region Capture

        /// <summary>
        /// Builds the bounding rectangle of all monitors, starting from 0,0. For example, a primary
        /// 1920x1080 screen at 0,0 and a 1280x1024 screen at -1280,0 give X=-1280, Y=0, PX=1920,
        /// PY=1080, which is a 3200x1080 capture.
        /// </summary>
        public static Image GetScreenShot()
        {
            int X = 0, Y = 0, PX = 0, PY = 0;
            // Recherche du rectangle commun a tous les écrans            
            foreach (Screen S in Screen.AllScreens)
            {
                if (S.Bounds.X < X) X = S.Bounds.X;
                if (S.Bounds.Y < Y) Y = S.Bounds.Y;
                if (S.Bounds.Right > PX) PX = S.Bounds.Right;
                if (S.Bounds.Bottom > PY) PY = S.Bounds.Bottom;
            }
            // éeffectue la capture d'écran
            return GetWindowShot(X, Y, PX, PY, Gdi32.GetDesktopWindow());
        }

        /// <summary>
        /// Uses GetWindowDC, so the copy starts at the window's outer corner and covers the form's
        /// full Width and Height, title bar included.
        /// </summary>
        public static Image GetWindowShot(VForm myFormToShoot)
        {
            return GetWindowShot(0, 0, myFormToShoot.Width, myFormToShoot.Height, myFormToShoot.Handle);
        }

        /// <summary>
        /// nPX and nPY are exclusive right and bottom coordinates, not sizes, so the width is nPX
        /// minus nX. The bitmap gets 20 extra rows at the bottom for the caption.
        /// </summary>
        public static Image GetWindowShot(int nX, int nY, int nPX, int nPY, IntPtr hWnd)
        {
            Bitmap oImage = null;
            Graphics vBackground = null;
            try
            {
                // Crée un bitmap de la bonne dimension
                int nW = nPX - nX;
                int nH = nPY - nY;
                IntPtr hdcTarget = Gdi32.GetWindowDC(hWnd);
                oImage = new Bitmap(nW, nH + 20);
                vBackground = Graphics.FromImage(oImage);
                IntPtr hdcScreen = vBackground.GetHdc();
                // Copies an nW by nH block starting at nX,nY in the source DC into the top-left
                // corner of the bitmap.
                Gdi32.BitBlt(hdcScreen, 0, 0, nW, nH, hdcTarget, nX, nY, (uint)CopyPixelOperation.SourceCopy);
                // The HDC must be released before the Graphics object draws again, because GDI+
                // refuses drawing calls while its HDC is held.
                vBackground.ReleaseHdc(hdcScreen);
                Gdi32.ReleaseDC(hWnd, hdcTarget);

                vBackground.FillRectangle(SystemBrushes.Info, 0, nH, nW, 20);
                vBackground.DrawRectangle(new Pen(SystemBrushes.WindowText, 2f), 1, nH, nW - 2, 19);

                Font oFont = new Font("Verdana", 8, FontStyle.Bold);
                vBackground.DrawString(LoadPack.ProductName + " - ", oFont, SystemBrushes.WindowText, 2, nH + 3);

                // Horizontal offset for the second caption string: the measured name width plus 10
                // pixels.
                float nLenName = vBackground.MeasureString(LoadPack.ProductName + "-", oFont).Width + 10;

                string vLicInfo = "?";
                // Licence details are shown only when the FondationLoaded flag is set; otherwise
                // the caption shows "?".
                if ((LienSGBDM.SGBDM.Replicateur.LinkState & ReplicateurLinkerState.FondationLoaded) > 0) vLicInfo = LienSGBDM.SGBDM.Replicateur.CurrentLicence.LicenceID + " - " + LienSGBDM.SGBDM.Replicateur.CurrentLicence.Name;

                vBackground.DrawString("V. " + LoadPack.ProductVersion.ToString() + " / " + vLicInfo + " (" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + ")", new Font("Verdana", 8, FontStyle.Regular), SystemBrushes.WindowText, nLenName + 2, nH + 3);
            }
            catch (Exception E)
            {
                // Any failure is rethrown wrapped in UEG_Exception; the finally block still
                // disposes the Graphics object.
                throw new UEG_Exception(E, 16777234);
            }
            finally
            {
                if (vBackground != null) vBackground.Dispose();
            }
            return oImage;
        }

        public void PublishImage(Image myImage)
        {
            vShoot.Image = myImage;
        }

        public void PublishImage()
        {
            // Called from the constructor, so the capture shows the screen as it is before this
            // window appears.
            vShoot.Image = GetScreenShot();
        }

        #endregion

        #region Controles

        private void vButtonSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = LoadPack.Translate("Sauver la copie d'écran sous...");
            sfd.AddExtension = true;
            sfd.DefaultExt = ".jpg";
            sfd.Filter = "Fichiers JPEG (*.jpg)|*.jpg";
            sfd.RestoreDirectory = true;

            // Always written as JPEG; AddExtension appends .jpg when the typed name has no
            // extension.
            if (sfd.ShowDialog() == DialogResult.OK)
                vShoot.Image.Save(sfd.FileName, ImageFormat.Jpeg);
        }

        private void vButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vButtonPrint_Click(object sender, EventArgs e)
        {
            PrintDialog MyPrintDialog = new PrintDialog();
            System.Drawing.Printing.PrintDocument myPrinting = new System.Drawing.Printing.PrintDocument();
            System.Drawing.Printing.PrinterSettings myPrinterSettings = new System.Drawing.Printing.PrinterSettings();
            System.Drawing.Printing.PageSettings myPageSettings = new System.Drawing.Printing.PageSettings();

            myPageSettings.Landscape = true;

            myPrinting.DefaultPageSettings = myPageSettings;
            myPrinting.PrinterSettings = myPrinterSettings;
            myPrinting.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.myPrinting_PrintPage);
            MyPrintDialog.PrinterSettings = myPrinterSettings;
            MyPrintDialog.AllowPrintToFile = true;
            MyPrintDialog.AllowSelection = false;
            MyPrintDialog.AllowSomePages = false;
            MyPrintDialog.ShowNetwork = true;

            // The dialog and the document share myPrinterSettings, so the printer chosen in the
            // dialog is the one used.
            if (MyPrintDialog.ShowDialog() == DialogResult.OK) myPrinting.Print();
        }

        private void vButtonSendTo_Click(object sender, EventArgs e)
        {
            MailMessage msg = new MailMessage();
            msg.To.Add(LoadPack.SupportEmail);
            msg.BodyEncoding = System.Text.Encoding.UTF8;
            msg.IsBodyHtml = true;
            msg.Subject = LoadPack.Translate("Copie d'écran") + " " + LoadPack.ProductName;
            StringBuilder MsgBody = new StringBuilder();
            MsgBody.Append("<p>");
            MsgBody.Append(LoadPack.Translate("Bonjour,"));
            MsgBody.Append("</p><p>");
            MsgBody.Append(LoadPack.Translate("Je me permet de vous transmettre la copie d'écran ci-jointe."));
            MsgBody.Append("</p><p>");
            MsgBody.Append(LoadPack.Translate("En vous souhaitant bonne réception."));
            MsgBody.Append("</p>");
            msg.Body = MsgBody.ToString();

            msg.Attachments.Clear();
            try
            {
                this._Img = new MemoryStream();
                vShoot.Image.Save(this._Img, ImageFormat.Jpeg);
                // Rewinds the stream so the attachment reads the JPEG from its first byte.
                this._Img.Seek(0, SeekOrigin.Begin);
                msg.Attachments.Add(new Attachment(this._Img, "Copie d'écran.jpg"));
            }
            catch
            {
                // If encoding fails, the stream is dropped and the mail is still sent, without an
                // attachment.
                if (this._Img != null) this._Img.Close();
                this._Img = null;
            }

            string vEmailAddr = "";
            // If looking up the current user's email throws, the sender address stays empty.
            try { vEmailAddr = LienSGBDM.SGBDM.Replicateur.CurrentUser.Email; }
            catch { }
            
            SendInternetMail sim = new SendInternetMail("mail.support.example", vEmailAddr);
            
            sim.Finish += new Traitment.TraitmentCompleteEventHandler(sim_Finish);
            // Sending completes in sim_Finish.
            sim.Send(this, msg);
        }

        private void sim_Finish(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            // The window closes only when the send succeeded; the attachment stream is closed
            // either way.
            if (Error == null) this.Close();
            if (this._Img != null) this._Img.Close();
        }

        #endregion

        #region Impression de la copie d'écran

        private void myPrinting_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The image is scaled to fill the page's margin rectangle on the landscape page set up
            // in vButtonPrint_Click.
            e.Graphics.DrawImage(vShoot.Image, e.MarginBounds);
        }

        #endregion

        #region Code généré par le concepteur

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Screenshot));
            this.vSeparator1 = new VSeparator();
            this.vLabel1 = new VLabel();
            this.vPictureBox2 = new VPictureBox();
            this.vSeparator2 = new VSeparator();
            this.vButtonClose = new VButton();
            this.vButtonSave = new VButton();
            this.vButtonSendTo = new VButton();
            this.vButtonPrint = new VButton();
            this.vPanel1 = new VPanel();
            this.vShoot = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox2)).BeginInit();
            this.vPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vShoot)).BeginInit();
            this.SuspendLayout();
            // 
            // vSeparator1
            // 
            this.vSeparator1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vSeparator1.BackColor = SystemColors.Control;
            this.vSeparator1.ColorEnd = SystemColors.Control;
            this.vSeparator1.ColorStart = SystemColors.Control;
            this.vSeparator1.Location = new Point(8, 56);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new Size(520, 16);
            this.vSeparator1.TabIndex = 1;
            this.vSeparator1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vLabel1.BackColor = SystemColors.Control;
            this.vLabel1.ForeColor = SystemColors.WindowText;
            this.vLabel1.Location = new Point(72, 8);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new Size(456, 48);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = resources.GetString("vLabel1.Text");
            this.vLabel1.TextAlign = ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vPictureBox2
            // 
            this.vPictureBox2.BackColor = SystemColors.Control;
            this.vPictureBox2.ImageFromIconPack = "printscreen32";
            this.vPictureBox2.Location = new Point(16, 8);
            this.vPictureBox2.Name = "vPictureBox2";
            this.vPictureBox2.Size = new Size(56, 48);
            this.vPictureBox2.TabIndex = 6004;
            this.vPictureBox2.TabStop = false;
            this.vToolTip.SetToolTip(this.vPictureBox2, "");
            // 
            // vSeparator2
            // 
            this.vSeparator2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.vSeparator2.BackColor = SystemColors.Control;
            this.vSeparator2.ColorEnd = SystemColors.Control;
            this.vSeparator2.ColorStart = SystemColors.Control;
            this.vSeparator2.Location = new Point(8, 384);
            this.vSeparator2.Name = "vSeparator2";
            this.vSeparator2.Size = new Size(520, 16);
            this.vSeparator2.TabIndex = 3;
            this.vSeparator2.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator2, "");
            // 
            // vButtonClose
            // 
            this.vButtonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vButtonClose.DialogResult = DialogResult.Cancel;
            this.vButtonClose.IconSize = 32;
            this.vButtonClose.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonClose.ImageFromIconPack = "Fermer";
            this.vButtonClose.Location = new Point(448, 400);
            this.vButtonClose.MultiLineLabel = true;
            this.vButtonClose.Name = "vButtonClose";
            this.vButtonClose.Size = new Size(75, 23);
            this.vButtonClose.TabIndex = 7;
            this.vButtonClose.Text = "&Fermer";
            this.vToolTip.SetToolTip(this.vButtonClose, "Ferme la fenêtre");
            this.vButtonClose.Click += new EventHandler(this.vButtonClose_Click);
            // 
            // vButtonSave
            // 
            this.vButtonSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vButtonSave.IconSize = 32;
            this.vButtonSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonSave.ImageFromIconPack = "sauver";
            this.vButtonSave.Location = new Point(8, 400);
            this.vButtonSave.MultiLineLabel = true;
            this.vButtonSave.Name = "vButtonSave";
            this.vButtonSave.Size = new Size(88, 23);
            this.vButtonSave.TabIndex = 4;
            this.vButtonSave.Text = "&Sauver";
            this.vToolTip.SetToolTip(this.vButtonSave, "Sauve cette copie d'écran sur votre disque");
            this.vButtonSave.Click += new EventHandler(this.vButtonSave_Click);
            // 
            // vButtonSendTo
            // 
            this.vButtonSendTo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vButtonSendTo.IconSize = 32;
            this.vButtonSendTo.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonSendTo.ImageFromIconPack = "sendto";
            this.vButtonSendTo.Location = new Point(192, 400);
            this.vButtonSendTo.MultiLineLabel = true;
            this.vButtonSendTo.Name = "vButtonSendTo";
            this.vButtonSendTo.Size = new Size(153, 23);
            this.vButtonSendTo.TabIndex = 6;
            this.vButtonSendTo.Text = "&Envoyer au support";
            this.vToolTip.SetToolTip(this.vButtonSendTo, "Envoi un courrier électronique contenant cette copie d'écran en pièce jointe au destinataire de votre choix");
            this.vButtonSendTo.Click += new EventHandler(this.vButtonSendTo_Click);
            // 
            // vButtonPrint
            // 
            this.vButtonPrint.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vButtonPrint.IconSize = 32;
            this.vButtonPrint.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonPrint.ImageFromIconPack = "imprimer";
            this.vButtonPrint.Location = new Point(104, 400);
            this.vButtonPrint.MultiLineLabel = true;
            this.vButtonPrint.Name = "vButtonPrint";
            this.vButtonPrint.Size = new Size(80, 23);
            this.vButtonPrint.TabIndex = 5;
            this.vButtonPrint.Text = "&Imprimer";
            this.vToolTip.SetToolTip(this.vButtonPrint, "Imprime cette copie d'écran");
            this.vButtonPrint.Click += new EventHandler(this.vButtonPrint_Click);
            // 
            // vPanel1
            // 
            this.vPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.vPanel1.AutoScroll = true;
            this.vPanel1.BackColor = SystemColors.Control;
            this.vPanel1.BorderStyle = BorderStyle.Fixed3D;
            this.vPanel1.Controls.Add(this.vShoot);
            this.vPanel1.Location = new Point(8, 72);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new Size(520, 312);
            this.vPanel1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // vShoot
            // 
            this.vShoot.Location = new Point(8, 8);
            this.vShoot.Name = "vShoot";
            this.vShoot.Size = new Size(112, 50);
            this.vShoot.SizeMode = PictureBoxSizeMode.AutoSize;
            this.vShoot.TabIndex = 0;
            this.vShoot.TabStop = false;
            this.vToolTip.SetToolTip(this.vShoot, "");
            // 
            // Screenshot
            // 
            this.AcceptButton = this.vButtonSendTo;
            this.CancelButton = this.vButtonClose;
            this.ClientSize = new Size(536, 435);
            this.Controls.Add(this.vButtonPrint);
            this.Controls.Add(this.vButtonSendTo);
            this.Controls.Add(this.vButtonSave);
            this.Controls.Add(this.vPanel1);
            this.Controls.Add(this.vButtonClose);
            this.Controls.Add(this.vSeparator2);
            this.Controls.Add(this.vSeparator1);
            this.Controls.Add(this.vPictureBox2);
            this.Controls.Add(this.vLabel1);
            this.Name = "Screenshot";
            this.Text = "Copie d'écran";
            this.vToolTip.SetToolTip(this, "");
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox2)).EndInit();
            this.vPanel1.ResumeLayout(false);
            this.vPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vShoot)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    } // fin class
} // fin namespace
