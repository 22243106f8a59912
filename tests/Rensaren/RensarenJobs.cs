/*
 * Starts the replication service console once for all tests in this class and drives client
 * windows in the same process against it. ServiceFixture finds a free port, writes a temporary
 * copy of the sample configuration that listens there, and waits until the console prints
 * "démarré". The tests read the port from the fixture to log the client in, then click menus and
 * press keys on real forms. They use Pump to keep the WinForms message loop running while they
 * wait for an asynchronous result. The error window and screenshot tests use only local forms and
 * the clipboard.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AvForm;
using LienSGBDM;
using logger;
using PlugIns;
using RepClient.Constantes;
using RepGestionSQL;
using Rensaren;
using Xunit;

namespace Tests.Rensaren
{
    // The service console of 004 on a free port (PostgreSQL of .ci/setup-db.sh, profile admin/admin), shared by the client's jobs.
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Both paths are resolved from the test assembly's directory, so the build output must
        /// keep this relative layout.
        /// </summary>
        static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../bin/"));
        static readonly string Sample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../004_RensarenRepConsole/repdconf.xml"));
        /// <summary>
        /// Set once in the constructor and read by every test to reach the console.
        /// </summary>
        public readonly int Port;
        readonly Process _Service;
        /// <summary>
        /// Filled from the process's output threads, so every read and write takes a lock on it.
        /// </summary>
        readonly StringBuilder _Output = new StringBuilder();

        public ServiceFixture()
        {
            // Binding to port 0 makes the system pick an unused port; the listener is stopped
            // right away so the console can bind the same number.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string conf = Path.GetTempFileName();
            // string.Replace only changes the file if the sample holds exactly these two elements;
            // otherwise the console keeps the sample's ports.
            File.WriteAllText(conf, File.ReadAllText(Sample).Replace("<ListenPort>3000</ListenPort>", "<ListenPort>" + Port + "</ListenPort>").Replace("<HttpPort>3080</HttpPort>", "<HttpPort>0</HttpPort>"));
            _Service = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + Bin + "RensarenRepConsole.exe\" verbose conf=" + conf) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
            // Standard output and standard error go into the same buffer in arrival order, so the
            // start message is found in either stream.
            _Service.OutputDataReceived += (s, e) => { lock (_Output) _Output.AppendLine(e.Data); };
            _Service.ErrorDataReceived += (s, e) => { lock (_Output) _Output.AppendLine(e.Data); };
            _Service.Start();
            // Asynchronous reading must begin only after Start, or the handlers never fire.
            _Service.BeginOutputReadLine();
            _Service.BeginErrorReadLine();
            // Waits up to about 30 seconds for the start message; Pump does not fail on timeout,
            // so a console that never starts shows up later as a failed login.
            RensarenJobs.Pump(() => { lock (_Output) return _Output.ToString().Contains("démarré"); });
        }

        public void Dispose()
        {
            // Kills the console at the end of the class's tests unless it has already stopped by
            // itself.
            if (!_Service.HasExited) _Service.Kill();
        }
    }

    public class RensarenJobs : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// The same fixture instance is shared by every test of the class.
        /// </summary>
        readonly ServiceFixture _Service;

        public RensarenJobs(ServiceFixture Service) { _Service = Service; }

        internal static void Pump(Func<bool> done)
        {
            // At most 300 rounds of 100 ms, about 30 seconds. DoEvents lets pending window
            // messages and timers run between checks. The method returns quietly on timeout, so
            // callers assert the state afterwards.
            for (int i = 0; i < 300 && !done(); i++) { Application.DoEvents(); Thread.Sleep(100); }
        }

        // The program's own plug-in (PluginInfos) puts "Déconnexion" in the Fichier menu; DecoClass closes the link and reopens the login window.
        [Fact]
        public void Deconnexion_LogsOut_AndLoginWindowComesBack()
        {
            var main = new Form();
            main.Show();
            WindowsManager.Manager.MainWindow = main;
            // Connect returns before authentication ends; the next line waits for the
            // LinkAuthentificated flag.
            ConnectionUtilisateur.Connect(main, "127.0.0.1", _Service.Port, "admin", "admin");
            Pump(() => (SGBDM.Replicateur.LinkState & RepLinkStatus.LinkAuthentificated) != 0);
            Assert.NotEqual(RepLinkStatus.None, SGBDM.Replicateur.LinkState);

            var manager = new PluginManager();
            manager.AddPlugins(typeof(DecoClass).Assembly);
            var menu = new MainMenu();
            PluginMenuEntry.AlterMenuUI(manager, menu.MenuItems);
            // Menu texts are matched with their mnemonic ampersands. Single throws if the entry is
            // missing or appears twice.
            MenuItem deco = menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Fichier").MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Déconnexion");
            deco.PerformClick();

            // The click only starts the logout; the test waits until a ConnectionUtilisateur form
            // is open again.
            Pump(() => Application.OpenForms.OfType<ConnectionUtilisateur>().Any());
            Assert.Equal(RepLinkStatus.None, SGBDM.Replicateur.LinkState);
            Assert.Contains(Application.OpenForms.OfType<ConnectionUtilisateur>(), f => f.Visible);
            // ToList copies the forms first because closing a form removes it from
            // Application.OpenForms during the loop.
            foreach (Form f in Application.OpenForms.OfType<ConnectionUtilisateur>().ToList()) f.Close();
            main.Close();
        }

        class ErrorWindowKeys : ErrorWindow
        {
            /// <summary>
            /// Exposes the protected ProcessCmdKey, so a shortcut reaches the window's key handling
            /// without a real keyboard; the Message is left default.
            /// </summary>
            public void Press(Keys k) { Message m = new Message(); ProcessCmdKey(ref m, k); }
        }

        // An error line with its exception chain: Ctrl+C copies the report (description, the exceptions from the deepest).
        [Fact]
        public void ErrorWindow_CopiesItsReport()
        {
            var inner = new InvalidOperationException("cause profonde");
            // The UEG_Exception wraps the inner exception, so the chain is two levels deep.
            var line = new LogLine { Level = LogLevel.Error, Log = ULog.AppLog, Message = "Lecture impossible", Exception = new UEG_Exception(inner, 0x1000042) };
            var w = new ErrorWindowKeys { Line = line };
            w.Show();
            w.Press(Keys.Control | Keys.C);
            string report = Clipboard.GetText();
            w.Close();
            Assert.Contains("Entrée n°0x1000042", report);
            Assert.Contains("Lecture impossible", report);
            // The deepest message must come first in the report, ahead of the wrapping error's
            // header.
            Assert.True(report.IndexOf("cause profonde") < report.IndexOf("Erreur 0x1000042"));
        }

        // An error of the service (a RepException carrying its RepError, deep in the chain): the window switches to the service's report.
        [Fact]
        public void ErrorWindow_ServiceError_ShowsTheServiceReport()
        {
            var sw = new StringWriter();
            // The service's error is serialized to XML the same way it would arrive in a message's
            // StrErr, then wrapped in a RepException.
            new System.Xml.Serialization.XmlSerializer(typeof(global::RepClient.RepMessaging.RepError)).Serialize(sw, new global::RepClient.RepMessaging.RepError { BaseStringRawError = "relation absente" });
            var rep = new global::RepGestionBase.RepException(new global::RepClient.RepMessage { AnswerCode = 12, StrErr = sw.ToString() });
            // The RepException sits under a plain Exception, so the window has to search the chain
            // to find it.
            var line = new LogLine { Level = LogLevel.Error, Log = ULog.AppLog, Message = "Envoi refusé", Exception = new Exception("envoi", rep) };
            var w = new ErrorWindowKeys { Line = line };
            w.Show();
            w.Press(Keys.Control | Keys.C);
            string report = Clipboard.GetText();
            // Controls.Find with true searches nested controls; two tab pages means a page was
            // added for the service's report.
            int pages = ((TabControl)w.Controls.Find("vTabControl1", true).Single()).TabPages.Count;
            w.Close();
            Assert.Contains("--- Rep Msg ---", report);
            Assert.Contains("relation absente", report);
            Assert.Equal(2, pages);
        }

        // The screenshot window takes the screen (with the banner below it) and saves it as JPEG.
        [Fact]
        public void Screenshot_SavesJpeg()
        {
            var s = new Screenshot();
            s.Show();
            var shot = (PictureBox)s.Controls.Find("vShoot", true).Single();
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            // The captured image is 20 pixels taller than the primary screen. For example, a
            // 1024×768 screen gives 1024×788.
            Assert.Equal(new Size(screen.Width, screen.Height + 20), shot.Image.Size);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            // PerformClick on Save blocks inside the modal file dialog's own message loop. This
            // timer runs in that loop and answers the dialog.
            var answer = new System.Windows.Forms.Timer { Interval = 500 };
            answer.Tick += delegate
            {
                // Ticks before the dialog is open find no modal form other than the screenshot
                // window and simply wait for the next tick.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != s && f.Modal);
                if (dialog == null) return;
                // Stopped first so a later tick cannot type into the dialog a second time.
                answer.Stop();
                // The editable combo box (DropDown style) is taken as the file name field.
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                ((IButtonControl)dialog.AcceptButton).PerformClick();
            };
            answer.Start();
            ((Button)s.Controls.Find("vButtonSave", true).Single()).PerformClick();
            s.Close();
            // FromFile keeps the file open, so the image is disposed inside the using block.
            using (Image saved = Image.FromFile(file))
                Assert.Equal(ImageFormat.Jpeg.Guid, saved.RawFormat.Guid);
        }
    }
}
