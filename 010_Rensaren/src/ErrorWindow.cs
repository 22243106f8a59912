/*
 * Shows one log entry to the user and turns it into a plain-text report. Assigning Line fills the
 * labels, the tabs and the trace list, and stores the report in _ErrorTxt. Ctrl+C, the copy menu
 * item and the support mail all read that report, so they only carry content once Line has been
 * set. Detailled and the Détails button switch the window between a compact and an expanded
 * height. Mail is sent asynchronously, and the pending SmtpClient is kept in a field so that
 * closing the window can cancel it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AvForm;
using VegaControl;
using Listes;
using System.Net.Mail;
using LoadResources;
using logger;
using System.IO;
using System.Drawing.Imaging;
using RepGestionBase;

namespace Rensaren
{
    public partial class ErrorWindow : VForm
    {
        /// <summary>
        /// Report text built by the Line setter; it stays empty, or keeps its previous value, if
        /// the setter fails before its last step.
        /// </summary>
        private string _ErrorTxt = "";
        private bool _Detailled;
        /// <summary>
        /// Non-null only while a mail send is pending; SendCompleted clears it.
        /// </summary>
        private SmtpClient _SMTPCli;

        /// <summary>
        /// Setting the value applies the new height right away through UpdateShow.
        /// </summary>
        public bool Detailled
        {
            get { return _Detailled; }
            set
            {
                _Detailled = value;
                UpdateShow();
            }
        }

        /// <summary>
        /// Write-only; the entry is either shown as a replication-service error or as a generic
        /// entry, and both paths append to the same report.
        /// </summary>
        public LogLine Line
        {
            set
            {
                this.SuspendLayout();
                try
                {
                    StringBuilder SB = new StringBuilder();

                    // The chain is searched from first to last exception for a RepException whose
                    // RepError is set; a null Find result fails the "is" test and selects the
                    // generic branch.
                    if(value.GetExceptionsFirstToEnd().Find(ex => (ex is RepException) && ((RepException)ex).RepError != null) is RepException)
                    {
                        RepException REPEx = (value.GetExceptionsFirstToEnd().Find(ex => (ex is RepException) && ((RepException)ex).RepError != null) as RepException);

                        vLabel1.Text = LoadPack.Translate("Erreur sur le service de réplication :");
                        // Only the detail-text tab survives in the replication branch; the cause
                        // and solution tabs are removed.
                        vTabControl1.TabPages.Remove(vTabPage1);
                        vTabControl1.TabPages.Remove(vTabPage2);
                        // Splitting on '\n' makes each line of the formatted message a separate
                        // text-box line.
                        vTextBox1.Lines = (LoadPack.Translate("Erreur survenue sur le service de réplication : ") + "\n" + REPEx.GetFormated("")).Split('\n');

                        vLabel2.Text = REPEx.Message;

                        SB.AppendLine("--- Error ---");
                        SB.AppendLine(vLabel1.Text);
                        SB.AppendLine();
                        SB.AppendLine("--- Description ---");
                        SB.AppendLine(vLabel2.Text);
                        SB.AppendLine();
                        SB.AppendLine("--- Rep Msg ---");
                        SB.AppendLine(REPEx.GetFormated("  "));
                        SB.AppendLine();
                    }
                    else
                    {
                        // The generic branch never shows the detail-text tab.
                        vTabControl1.TabPages.Remove(vTabPage4);

                        if (value.PertinentException is UEG_Exception)
                        {
                            vLabel3.Text = ((UEG_Exception)value.PertinentException).UError.Cause;
                            vLabel4.Text = ((UEG_Exception)value.PertinentException).UError.Solution;

                            // An empty cause or solution, or a lone "*", counts as no information
                            // and hides its tab.
                            if (vLabel3.Text == "" || vLabel3.Text == "*")
                                vTabControl1.TabPages.Remove(this.vTabPage1);
                            if (vLabel4.Text == "" || vLabel4.Text == "*")
                                vTabControl1.TabPages.Remove(this.vTabPage2);
                        }
                        else
                        {
                            vTabControl1.TabPages.Remove(vTabPage1);
                            vTabControl1.TabPages.Remove(vTabPage2);
                        }

                        // A null or empty ErrorNo gives the generic heading instead of a numbered
                        // one.
                        if (value.ErrorNo != null && value.ErrorNo != "")
                            vLabel1.Text = LoadPack.StringFormat("Entrée n°{0}", value.ErrorNo);
                        else
                            vLabel1.Text = LoadPack.Translate("Entrée générique");
                        vLabel2.Text = value.Message;

                        SB.AppendLine("--- Error ---");
                        SB.AppendLine(vLabel1.Text);
                        SB.AppendLine();
                        SB.AppendLine("--- Description ---");
                        SB.AppendLine(vLabel2.Text);
                        SB.AppendLine();
                    }

                    // The icon-pack name set in the designer is cleared before a bitmap is
                    // assigned directly to Image.
                    vPictureBoxErr.ImageFromIconPack = "";
                    // Any level not listed here falls to the default case, which uses the error
                    // icon and a title built from the product name.
                    switch (value.Level)
                    {
                        case LogLevel.Critical:
                            vPictureBoxErr.Image = LoadPack.Images("IconCritical", 48);
                            this.Text = LoadPack.Translate("Erreur critique !");
                            break;
                        case LogLevel.Debug:
                            vPictureBoxErr.Image = LoadPack.Images("IconDebug", 48);
                            this.Text = LoadPack.Translate("Message de débogage...");
                            break;
                        case LogLevel.Notice:
                            vPictureBoxErr.Image = LoadPack.Images("IconNotice", 48);
                            this.Text = LoadPack.Translate("Notification !");
                            break;
                        case LogLevel.Warning:
                            vPictureBoxErr.Image = LoadPack.Images("IconWarning", 48);
                            this.Text = LoadPack.Translate("Attention !");
                            break;
                        default:
                            vPictureBoxErr.Image = LoadPack.Images("IconError", 48);
                            this.Text = LoadPack.StringFormat("{0} a rencontré une erreur...", LoadPack.ProductName);
                            break;
                    }

                    SB.AppendLine("--- Type ---");
                    SB.AppendLine(value.Level.ToString());
                    SB.AppendLine();

                    SB.AppendLine("--- Software Version ---");
                    SB.Append(LoadPack.ProductName);
                    SB.Append(" ");
                    SB.Append(LoadPack.ProductVersion.ToString());
                    SB.AppendLine();
                    SB.AppendLine();

                    SB.AppendLine("--- OS Version ---");
                    SB.Append("OS : ");
                    SB.AppendLine(Environment.OSVersion.VersionString);
                    SB.Append("Runtime version : ");
                    SB.AppendLine(Environment.Version.ToString());
                    SB.Append("#CPU : ");
                    SB.AppendLine(Environment.ProcessorCount.ToString());
                    SB.Append("RAM utilisée : ");
                    // WorkingSet is in bytes; two integer divisions give whole megabytes, for
                    // example 157286400 bytes gives "150mo".
                    SB.AppendLine((Environment.WorkingSet / 1024/1024).ToString() + "mo");
                    SB.AppendLine();

                    SB.AppendLine("--- Exceptions cascade ---");

                    // For each exception from the end of the chain back to the first, a row is
                    // added to the trace list (message, source, method, stack trace) and a block
                    // to the report.
                    foreach (Exception ex in value.GetExceptionsEndToFirst())
                    {
                        string Methode = "";
                        if (ex.TargetSite != null)
                            Methode = ex.TargetSite.ToString();

                        bListView1.Items.Add(new BListViewItem(new BListViewModule(ex.Message), new BListViewModule(ex.Source), new BListViewModule(Methode), new BListViewModule(ex.StackTrace)));

                        SB.AppendLine("----");
                        SB.AppendLine(ex.Message);
                        SB.AppendLine();
                        if (ex.Source != null)
                        {
                            SB.Append("Source : ");
                            SB.Append(ex.Source);
                            SB.Append(" - ");                            
                        }
                        if (ex.TargetSite != null)
                            SB.AppendLine(ex.TargetSite.ToString());
                        if (ex.StackTrace != null)
                        {
                            SB.AppendLine("-- Stack : ");
                            SB.AppendLine(ex.StackTrace);
                        }
                        SB.AppendLine();
                    }

                    SB.AppendLine();
                    SB.AppendLine("--- End ---");

                    // The report is stored only after every section has been appended.
                    _ErrorTxt = SB.ToString();

                }
                catch
                {
                    // Any failure is swallowed; the window keeps whatever was already filled in,
                    // and finally still resumes layout.
                    return;
                }
                finally
                {
                    this.ResumeLayout();
                    // The message label is invalidated explicitly so its new wrapped text is
                    // repainted.
                    vLabel2.Invalidate(true);
                    this.Invalidate(true);
                }
            }
        }

        public ErrorWindow()
        {
            InitializeComponent();
            // Applies the compact height at startup, because _Detailled starts false.
            UpdateShow();

            this.Shown += new EventHandler(ErrorWindow_Shown);
            // Closing the window cancels a mail send that is still in progress.
            this.Closed += ErrorWindow_Closed;
        }

        public override DialogResult ShowDialog()
        {
            Refresh();
            return base.ShowDialog();
        }

        void ErrorWindow_Closed(object sender, EventArgs e)
        {
            if (_SMTPCli != null)
                _SMTPCli.SendAsyncCancel();
        }

        void ErrorWindow_Shown(object sender, EventArgs e)
        {
            // Label wrap widths are recalculated once the window has its real size on screen.
            vPanel1_Resize(this, EventArgs.Empty);
            Refresh();
        }

        private void vButtonTemplate1_Click(object sender, EventArgs e)
        {
            Kill();
        }

        private void vButton1_Click(object sender, EventArgs e)
        {
            // Toggles the field directly; calling UpdateShow afterwards has the same effect as the
            // setter.
            _Detailled = !_Detailled;
            UpdateShow();
        }

        private void UpdateShow()
        {
            // Minimum and maximum heights are set equal, so the user can only resize the width
            // (500 to 10000 pixels): 345 when detailed, 164 when compact.
            int Height;
            if (_Detailled)
            {
                Height = 345;
                vButton1.Text = LoadPack.Translate("Simple");
                vSeparator2.Visible = true;
            }
            else
            {
                Height = 164;
                vButton1.Text = LoadPack.Translate("Détails");
                vSeparator2.Visible = false;
            }

            this.MinimumSize = new Size(500, Height);
            this.MaximumSize = new Size(10000, Height);
        }

        private void vPanel1_Resize(object sender, EventArgs e)
        {
            // The width bounds make the labels wrap, and 10000 leaves the height practically
            // unbounded. For example, a 440-pixel panel lets vLabel2 be at most 400 wide.
            vLabel2.MaximumSize = new Size(vPanel1.Width - 40, 10000);
            vLabel3.MaximumSize = new Size(this.Width - 80, 10000);
            vLabel4.MaximumSize = vLabel3.MaximumSize;
        }

        private void vButtonCopy_Click(object sender, EventArgs e)
        {
            // Opens the action menu at the button's top-left corner.
            vContextMenu1.Show(vButtonCopy, new Point(0, 0));
        }

        /// <summary>
        /// Disables the Action button and shows the waiter; both are restored only in
        /// SendCompleted.
        /// </summary>
        private void SendToSupport()
        {
            vButtonCopy.Enabled = false;
            vPanelWaiter1.ShowProgress = true;

            Image Screen = null;

            // The window is hidden and pending messages are pumped so it is off screen before the
            // capture; finally shows it again even if the capture throws.
            this.Hide();
            try
            {
                Application.DoEvents();
                Screen = Screenshot.GetScreenShot();
            }
            finally
            {
                Show();
            }

            MailAddress Sender = new MailAddress("support@helpdesk.example", "Client non identifié");
            // Without a licence, the sender keeps the anonymous display name.
            if (LienSGBDM.SGBDM.Replicateur.CurrentLicence != null)
                Sender = new MailAddress("support@helpdesk.example", LienSGBDM.SGBDM.Replicateur.CurrentLicence.Name);

            MailMessage mail = new MailMessage(Sender, new MailAddress("support@helpdesk.example", "Support Rensaren"));

            mail.SubjectEncoding = Encoding.UTF8;
            mail.BodyEncoding = Encoding.UTF8;

            StringBuilder SB = new StringBuilder();
            
            mail.Subject = "Rapport de problèmes";
            
            SB.AppendLine("Bonjour,");
            SB.AppendLine();
            SB.AppendLine("Veuillez trouver ci-joint mon rapport de problème :");
            SB.AppendLine();

            SB.AppendLine("--- Identification client ---");

            IOLicence.IOLicence LIC = LienSGBDM.SGBDM.Replicateur.CurrentLicence;
            RepClient.RepMessaging.RepServerInfos Serv = LienSGBDM.SGBDM.Replicateur.CurrentService;
            // With a licence, the subject carries its ID and name; otherwise the default subject
            // set above is kept.
            if (LIC != null)
            {
                mail.Subject = string.Format("PBM [{0}] {1}", LIC.LicenceID, LIC.Name);
                SB.Append("Licence ID : ");
                SB.AppendLine(LIC.LicenceID);
                SB.Append("Licence accordée à : ");
                SB.AppendLine(LIC.Name);
                SB.Append("NUR: ");
                if (Serv != null)
                    SB.AppendLine(Serv.NUR.ToString());
                else
                    SB.AppendLine("Inconnu");
            }
            else
                SB.AppendLine("Client inconnu");

            SB.AppendLine();
            // The report built by the Line setter goes after the client identification.
            SB.AppendLine(_ErrorTxt);

            mail.Body = SB.ToString();

            if (Screen != null)
            {
                MemoryStream ms = new MemoryStream();
                Screen.Save(ms, ImageFormat.Jpeg);
                // The stream is rewound after writing so the attachment reads the whole JPEG from
                // the start.
                ms.Seek(0, SeekOrigin.Begin);

                mail.Attachments.Add(new Attachment(ms, "Copie d'écran.jpg", "image/jpeg"));
            }

            _SMTPCli = new SmtpClient("mail.helpdesk.example");
            _SMTPCli.DeliveryMethod = SmtpDeliveryMethod.Network;
            _SMTPCli.SendCompleted += _SMTPCli_SendCompleted;
            // SendAsync returns immediately; the result arrives in _SMTPCli_SendCompleted, with
            // the client passed as the user token.
            _SMTPCli.SendAsync(mail, _SMTPCli);
        }

        void _SMTPCli_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The field is cleared first, so a later close no longer tries to cancel. The button
            // and waiter are restored even when the send was cancelled.
            _SMTPCli = null;

            vButtonCopy.Enabled = true;
            vPanelWaiter1.ShowProgress = false;

            // A cancelled send, as triggered by closing the window, shows no message.
            if (e.Cancelled)
                return;

            if (e.Error != null)
            {
                MessageBox.Show(LoadPack.StringFormat("Une erreur s'est produite lors de la tentative d'envoi du rapport : {0}", e.Error.Message),
                    LoadPack.Translate("Impossible d'envoyer le rapport !"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(LoadPack.StringFormat("Le rapport à bien été envoyé à votre distributeur. Vous pouvez l'appeler ou lui envoyer un mail d'explication à {0} pour lui détailler le problème en détail.", LoadPack.SupportEmail),
                    LoadPack.Translate("Envoi terminé !"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+C is consumed here even when the report is empty, so it copies the whole report
            // instead of any selection in a focused control.
            if (keyData == (Keys.Control | Keys.C))
            {
                if (_ErrorTxt != null && _ErrorTxt != "")
                    Clipboard.SetText(_ErrorTxt.ToString());
                return true;
            }
            else if (keyData == Keys.F12)
            {
                // F12 does the same as the screen-copy menu item.
                vMenuItemScreenCopy_Click(vMenuItemScreenCopy, EventArgs.Empty);
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        private void vMenuItemErrSend_Click(object sender, EventArgs e)
        {
            SendToSupport();
        }

        private void vMenuItemErrCopy_Click(object sender, EventArgs e)
        {
            // Copies nothing when no report has been built.
            if (_ErrorTxt != null && _ErrorTxt != "")
                Clipboard.SetText(_ErrorTxt.ToString());
        }

        private void vMenuItemScreenCopy_Click(object sender, EventArgs e)
        {
            // Pending messages are processed before the screenshot form opens.
            Application.DoEvents();
            new Screenshot().Show();
        }
    }
}
