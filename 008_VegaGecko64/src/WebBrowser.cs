/*
 * Hosts a Gecko browser control inside a VUserControl and re-raises its navigation, title and
 * error events as this control's own events. A static initializer starts XPCOM for the process
 * bitness. If that start throws, it runs a Visual C++ redistributable and retries. The constructor
 * builds the designer menu and then creates one inner GeckoWebBrowser. Navigate sends a GET or a
 * form-encoded POST and records the address in _url, which the Navigated handler keeps current and
 * the context menu item opens. The static Cookie method sets a session cookie through Gecko's
 * cookie manager.
 */
using Gecko;
using Gecko.Events;
using Parametre;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using TemplateObjet;
using VegaControl;

namespace VegaGecko64
{
    public class WebBrowser : VUserControl
    {
        public event EventHandler<System.Windows.Forms.WebBrowserNavigatingEventArgs> Navigating;
        public event EventHandler<EventArgs> Navigated;
        public event EventHandler<EventArgs> FrameNavigating;
        public event EventHandler<EventArgs> NavigationError;
        public event EventHandler<EventArgs> DocumentTitleChanged;

        /// <summary>
        /// Last requested or loaded address, with "" meaning none; it is replayed when the inner
        /// browser is created and is what the context menu item opens.
        /// </summary>
        private string _url = "";
        private DateTime start;
        private ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem dansLeNavigateurToolStripMenuItem;
        

        public WebBrowser()
        {
            start = DateTime.UtcNow;
            InitializeComponent();
            BackColor = Color.White;
            ForeColor = Color.White;
            // Must follow InitializeComponent, because the inner browser is given
            // contextMenuStrip1, which has to exist already.
            InitGeckoWebBrowser();
        } 
        /// <summary>
        /// An empty Post gives a plain load. Any other value is sent as a form-urlencoded body,
        /// e.g. "a=1&amp;b=2", so the load becomes a POST.
        /// </summary>
        public void Navigate(string url , string Post = "")
        {
            if (_GeckoWebBrowser != null)
            {
                if (Post == "")
                {
                    _GeckoWebBrowser.Navigate(url);
                }
                else
                {
                    // The MIME stream carries both the Content-Type header and the body; passing
                    // it as the post-data argument is what makes Gecko issue a POST.
                    Gecko.IO.MimeInputStream PostStreamData = Gecko.IO.MimeInputStream.Create();
                    PostStreamData.AddHeader("Content-Type", "application/x-www-form-urlencoded");
                    PostStreamData.SetData(Post);
                    _GeckoWebBrowser.Navigate(url, GeckoLoadFlags.None, null, PostStreamData);
                }
            }
            // Recorded even when no inner browser exists (design mode), so a later
            // InitGeckoWebBrowser call can replay it.
            _url = url;
        }

        private new void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dansLeNavigateurToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dansLeNavigateurToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(172, 48);
            // 
            // dansLeNavigateurToolStripMenuItem
            // 
            this.dansLeNavigateurToolStripMenuItem.Name = "dansLeNavigateurToolStripMenuItem";
            this.dansLeNavigateurToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.dansLeNavigateurToolStripMenuItem.Text = "Dans le navigateur";
            this.dansLeNavigateurToolStripMenuItem.Click += new System.EventHandler(this.dansLeNavigateurToolStripMenuItem_Click);
            // 
            // WebBrowser
            // 
            this.Name = "WebBrowser";
            this.Size = new System.Drawing.Size(712, 150);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public override void UpdateIU(UserConfort UserConfort)
        {
             
        }

        private static GeckoWebBrowser _StaticGeckoWebBrowser = null;
        private GeckoWebBrowser _GeckoWebBrowser;
        /// <summary>
        /// Guards InitGeckoWebBrowser so each instance creates at most one inner browser.
        /// </summary>
        private bool _One = false;
        /// <summary>
        /// A static field initializer, so XPCOM is started once when the type is first used, before
        /// any instance or the static Cookie method touches Gecko.
        /// </summary>
        internal static bool init = Init();
        internal static bool Init()
        {
            // In design mode XPCOM is not started, so the designer can host the control without
            // the Gecko runtime; Init still returns true.
            if (!Parametre.Params.DesignMode)
            {
                // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, which selects the
                // Firefox64 or Firefox runtime folder relative to the working directory.
                if (IntPtr.Size == 8)
                {
                    try
                    {
                        Gecko.Xpcom.Initialize("Firefox64");
                    }
                    catch
                    {
                        // On the first failure the user is warned, the redistributable from the
                        // same folder is run and waited for, then Initialize is retried once; a
                        // second exception is not caught here.
                        System.Windows.Forms.MessageBox.Show("Il manque un composant sur votre machine. Le programme va vous proposer de l'installer");

                        System.Diagnostics.Process PW_redist_x64 = new System.Diagnostics.Process();
                        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                            startInfo.FileName = @".\Firefox64\vc_redist.x64.exe";
                            startInfo.CreateNoWindow = true; 
                            PW_redist_x64.StartInfo = startInfo;
                            PW_redist_x64.Start();
                            PW_redist_x64.WaitForExit();

                        Gecko.Xpcom.Initialize("Firefox64");
                    }
                }
                else
                {
                    try
                    {
                        Gecko.Xpcom.Initialize("Firefox");
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("Il manque un composant sur votre machine. Le programme va vous proposer de l'installer");

                        System.Diagnostics.Process PW_redist_x64 = new System.Diagnostics.Process();
                        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                        startInfo.FileName = @".\Firefox\vc_redist.x86.exe";
                        startInfo.CreateNoWindow = true;
                        PW_redist_x64.StartInfo = startInfo;
                        PW_redist_x64.Start();
                        PW_redist_x64.WaitForExit();

                        Gecko.Xpcom.Initialize("Firefox");
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the single inner browser: wires its events to this control's events, replays any
        /// pending _url, and installs the custom context menu before docking it into Controls.
        /// </summary>
        private void InitGeckoWebBrowser()
        {
            if (Parametre.Params.DesignMode)
            {
                return;
            }
            if (!_One)
            {
                _One = true;
            }
            else
            {
                return;
            }
            GeckoWebBrowser geckoWebBrowser = new GeckoWebBrowser();
            geckoWebBrowser.Dock = DockStyle.Fill;
            geckoWebBrowser.BackColor = Color.White;
            geckoWebBrowser.ForeColor = Color.White;
            geckoWebBrowser.Navigating += delegate (object sender, GeckoNavigatingEventArgs e)
            {
                // Gecko's arguments are wrapped in the WinForms type so subscribers can set
                // Cancel, which is copied back to e.Cancel after they run; setting it stops the
                // Gecko load.
                System.Windows.Forms.WebBrowserNavigatingEventArgs Cancele = new System.Windows.Forms.WebBrowserNavigatingEventArgs(e.Uri, "");
                if (Navigating != null)
                {
                      Navigating(sender, Cancele); 
                }
                e.Cancel = Cancele.Cancel;
            };
            geckoWebBrowser.Navigated += delegate (object sender, GeckoNavigatedEventArgs e)
            {
                // Keeps _url on the address actually loaded, including after redirects, so the
                // context menu opens the current page.
                _url = e.Uri.ToString();
                if (Navigated != null)
                {
                    Navigated(sender, e);
                }
            };
            geckoWebBrowser.FrameNavigating += delegate (object sender, GeckoNavigatingEventArgs e)
            {
                if (FrameNavigating != null)
                {
                    FrameNavigating(sender, e);
                }
            };
            geckoWebBrowser.DocumentCompleted += delegate (object sender, GeckoDocumentCompletedEventArgs e)
            {
                // Reads _GeckoWebBrowser, which is assigned below before any load can start.
                if (!(_GeckoWebBrowser.Visible))
                {
                    _GeckoWebBrowser.Visible = true;
                }
            };
            _GeckoWebBrowser = geckoWebBrowser;
            _StaticGeckoWebBrowser = geckoWebBrowser; 
            // Navigate stores the address in _url again, so it is cleared right after; _url stays
            // "" until Navigated fires.
            if (this._url != "")
            {
                Navigate(_url);
                _url = "";
            }

            geckoWebBrowser.DocumentTitleChanged += delegate (object sender , EventArgs e)
            {
                if (DocumentTitleChanged != null)
                {
                    DocumentTitleChanged(sender, e);
                }
            };
            geckoWebBrowser.MouseWheel += delegate (object sender, System.Windows.Forms.MouseEventArgs e)
            {
            };
            geckoWebBrowser.DomMouseScroll += delegate (object sender, DomMouseEventArgs e)
            {
                // Only Ctrl+scroll DOM events are marked handled; plain scrolling is left to the
                // page.
                if (e.CtrlKey)
                {
                    e.Handled = true;
                }
            };

            geckoWebBrowser.NavigationError += delegate (object sender, GeckoNavigationErrorEventArgs e)
            {
                if (NavigationError != null)
                {
                    NavigationError(sender, e);
                }
            };

            geckoWebBrowser.NSSError += delegate (object sender, GeckoNSSErrorEventArgs e)
            {
                // Declining leaves the failed load as it is. Accepting records an override for
                // this URI and certificate covering untrusted, mismatch and time errors. The load
                // is not retried, so the user is told to repeat the operation.
                if (MessageBox.Show(this.FindForm(), "Le certificat de la machine distante n'est pas valide (" + e.Uri + "). Voulez-vous l'accepter ?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
                var profDir = Xpcom.ProfileDirectory;
                var os = CertOverrideService.GetService();
                os.ValidityOverride += Service_ValidityOverride;
                os.RememberValidityOverride(e.Uri, e.Certificate, CertOverride.Untrusted | CertOverride.Mismatch | CertOverride.Time, false);

                Gecko.Certificates.CertificateDatabase.GetCerts();
                MessageBox.Show(this.FindForm(), "Le certification de la machine distance vient d'être accepté. Recommencer l'opération pour continuer !");
            };
            // Gecko's own menu is suppressed, so right-clicking shows contextMenuStrip1 with its
            // single item.
            geckoWebBrowser.NoDefaultContextMenu = true;
            geckoWebBrowser.ContextMenuStrip = contextMenuStrip1;
            
            this.Controls.Add(geckoWebBrowser); 
        }

        private void Service_ValidityOverride(object sender, CertOverrideEventArgs e)
        {
            
        }

        /// <summary>
        /// Reads straight through to the inner browser, which exists only outside design mode.
        /// </summary>
        public string DocumentTitle
        {
            get { return this._GeckoWebBrowser.DocumentTitle; }
        }

        public Gecko.GeckoDocument Document
        {
            get { return this._GeckoWebBrowser.Document; }
        }



        /// <summary>
        /// Hands _url to Process.Start; does nothing while no address has been recorded, e.g. just
        /// after construction.
        /// </summary>
        private void dansLeNavigateurToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_url))
            {
                Process.Start(_url);
            }
        }

        /// <summary>
        /// Removes any existing SESSION_ID cookie for the host and path "/" before adding the new
        /// value, so only one remains. Its expiry is ten days from now, in Unix seconds.
        /// </summary>
        public static void Cookie(string Host , string SessionID)
        {
            if (init)
            {
                Gecko.CookieManager.Remove(Host, "SESSION_ID", "/", false);
                Gecko.CookieManager.Add(Host, "/", "SESSION_ID", SessionID, false, true, true, ToUnixTime(DateTime.Now.AddDays(10)));
            }
            
        }

        /// <summary>
        /// Whole seconds since 1970-01-01, with the fraction truncated by the cast. For example,
        /// 1970-01-02 00:00:30 gives 86430. The subtraction ignores DateTime.Kind, so a local time
        /// is counted as given.
        /// </summary>
        private static long ToUnixTime(DateTime Date)
        {
            var ticks = (Date - new DateTime(1970,1,1)).TotalSeconds;
            return (long)ticks;
        }
    }
}
