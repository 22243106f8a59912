/*
 * Main window of a desktop client that works through a replication link to a server. Main reads
 * command-line connection options and takes a per-user named semaphore. It runs the form only if
 * the constructor set Started after preparing folders, plugins, parameters and event handlers.
 * Replicator events reach the UI through Invoke or BeginInvoke, and UpdateReplicateurThings
 * compares the link-state bits with the last ones seen, then updates diodes, title, rights, tool
 * bar and windows for whatever changed. After a login, parameters, filters and store names are
 * loaded, an update may be offered, and a home page is loaded into the embedded browser, whose
 * links and title changes call back into the form. Timers keep the session alive, enforce idle
 * time, batch parameter and size reloads, and blink the diodes in isolated or school mode, with
 * SGBDM.Replicateur and Parametre.CurrentUser.Params as the state shared by most of the code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Xml.Serialization;
using System.Security;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;
using System.Web;

using AvForm;
using DesignProgress;
using IOLicence;
using logger;

using Microsoft.Win32;
using NetworkLayer;
using NetworkLayer.Comm;
using NetworkLayer.Utilitaires;

using PlugIns;

using RepClient;
using RepClient.Constantes;
using RepClient.Utilitaires;
using RepCommon;
using RepDaemon;
using RepDaemon.Utilitaires;
using RepDaemon.WebService2;
using RepGestionBase;
using RepGestionSQL;

using Scripting;

using TemplateObjet;
using UsModule;
using UsModule.Menus;
using LienSGBDM;
using System.Security.Cryptography.X509Certificates;
using VegaControl;
using LanveTo;
using ExtractionWindow;
using Filters;
using ImpressionDirect.Afficheur;
using InfosReaders;
using Listes;
using LoadResources;
using Parametre;
using norteRo.Metier.BaseSetup;
using piu_Systeme.Parametre;
using piu_Ventes;
using RepCommon.Licences;
using TemplateObjet.ParamsControl;
using utilitaires;

namespace Rensaren
{
    /// <summary>
    /// Description résumée de Form1.
    /// </summary>
    public class formRensaren : VForm
    {

        /// <summary>
        /// Cleared by the "nosplash" argument before the form is built; the constructor reads it to
        /// decide whether to show the splash and whether the keep-alive timer starts at its long
        /// interval.
        /// </summary>
        internal static bool _DoSplash = true;

        /// <summary>
        /// Null until a login completes; afterwards Move and ResizeWithToolBar append to it, and
        /// vParamLecture_Tick, on finding it non-empty, clears it and reloads the home page, so a
        /// burst of size changes causes one reload per tick.
        /// </summary>
        private List<int> _resize;

        /// <summary>
        /// Set only at the end of the constructor; Main runs the message loop only when it is true,
        /// so any early return in the constructor ends the program without showing the window.
        /// </summary>
        public bool Started = false;
        
        private SplashWindow _splashWindows = null;
        /// <summary>
        /// The thread that built the form; __LogsCallback compares against it to decide whether a
        /// log line can touch controls directly or must go through BeginInvoke.
        /// </summary>
        private Thread __GraphicThread = null;
        
        /// <summary>
        /// True between a START_PUSH and a STOP_PUSH notice; timerIPSwaiter_Tick hides the waiting
        /// icon only if this is still false when the 2 second timer fires, so a push that restarts
        /// in that gap keeps the icon.
        /// </summary>
        private bool _WaiterIPS = false;
        /// <summary>
        /// Set by the embedded browser's Load event; title-change signals from the page are ignored
        /// before that.
        /// </summary>
        private bool _Init = false;

        /// <summary>
        /// Entry point: sets up logging, parses arguments, enforces a single instance per user and
        /// executable unless "multiopen" is given, then builds and runs the form. Every exception
        /// is logged as critical, and the semaphore slot is always released on exit.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            System.Threading.Semaphore onlyOne = null;
            bool authMultiOpen = false;

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);


            // Logging starts in ./logs at WARNING level before anything else so startup failures
            // are recorded; UpdateLogsLayer later re-initialises it from the user's parameters.
            string logsDir = Environment.CurrentDirectory + Path.DirectorySeparatorChar + "logs";
            ULog.AppLog.LogSystem.Init(logsDir, LogLevel.WARNING);

            try
            {
                if (args.Length > 0)
                {
                    foreach (string arg in args)
                    {
                        try
                        {
                            // Only the keyword is compared lowercased; each value is taken from
                            // the original argument, so passwords and host names keep their case.
                            string larg = arg.ToLower();
                            if (larg == "nosplash")
                            {
                                _DoSplash = false;
                            }
                            else if (larg.StartsWith("host="))
                            {
                                if (_AutoConnectURL == null)
                                    _AutoConnectURL = new VNWURL();
                                // Splitting with a limit of 2 keeps any later '=' in the value, so
                                // "pass=a=b" yields the password "a=b".
                                _AutoConnectURL.Host = arg.Split(new char[] { '=' }, 2)[1].Trim();
                            }
                            else if (larg.StartsWith("user="))
                            {
                                if (_AutoConnectURL == null)
                                    _AutoConnectURL = new VNWURL();
                                _AutoConnectURL.User = arg.Split(new char[] { '=' }, 2)[1].Trim();
                            }
                            else if (larg.StartsWith("port="))
                            {
                                if (_AutoConnectURL == null)
                                    _AutoConnectURL = new VNWURL();
                                // A port that is not numeric or is outside 0..65535 throws here,
                                // and the empty catch below skips just this argument.
                                _AutoConnectURL.Port = Convert.ToUInt16(arg.Split(new char[] { '=' }, 2)[1].Trim());
                            }
                            else if (larg.StartsWith("pass="))
                            {
                                if (_AutoConnectURL == null)
                                    _AutoConnectURL = new VNWURL();
                                _AutoConnectURL.Password = arg.Split(new char[] { '=' }, 2)[1].Trim();
                            }
                            else if (larg.StartsWith("multiopen"))
                            {
                                authMultiOpen = true;
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Auto-connect is kept only when host, user and password are all non-empty; the
                // port is optional, and formRensaren_Shown falls back to 3000 when it is 0.
                if (_AutoConnectURL != null)
                {
                    if ((_AutoConnectURL.Host == null || _AutoConnectURL.Host == "")
                        || (_AutoConnectURL.User == null || _AutoConnectURL.User == "")
                        || (_AutoConnectURL.Password == null || _AutoConnectURL.Password == ""))
                    {
                        _AutoConnectURL = null;
                    }
                }

                // A named semaphore with one slot acts as a system-wide lock. Its name is a hash
                // of a fixed prefix, the executable path, the domain and the user, so the same
                // user cannot start the same copy twice, while other users or other install
                // folders can.
                if (!authMultiOpen)
                {
                    Process ProcessRensaren = Process.GetCurrentProcess();
                    
                    // Cette instance de semaphore à pour but d'interdire l'utilisation de ce programme plus d'une fois par utilisateur

                    onlyOne = new System.Threading.Semaphore(1, 1, Md5Hash.HexaHash(Encoding.UTF8.GetBytes("rensaren_" + ProcessRensaren.MainModule.FileName + Environment.UserDomainName + Environment.UserName)));
                    // Waits only 10 ms; if another instance holds the slot the program exits
                    // silently. The variable is nulled so the finally block does not release a
                    // slot this process never took.
                    if (!onlyOne.WaitOne(10))
                    {
                        onlyOne = null;
                        return;
                    }
                }

                formRensaren main = new formRensaren();

                // The constructor may return early on folder or plugin-rights errors, leaving
                // Started false; the form is then never shown and Main returns.
                if (main.Started)
                {
                    System.Windows.Forms.Application.Run(main);
                }
            }
            catch (Exception excpt)
            {
                ULog.AppLog.Critical(excpt);
            }
            finally
            {
                // Gives the slot back so a later launch by the same user can take it.
                if (onlyOne != null)
                {
                    onlyOne.Release();
                }
            }
        }

        /// <summary>
        /// Shared plugin manager; the constructor loads and initialises plugins through it, and
        /// rights, menus and the tool bar all read entries from it.
        /// </summary>
        private PluginManager PlugInManager = PluginManager.DefaultManager;

        /// <summary>
        /// Last non-blinking diode images; timerIsolationMode_Tick swaps the diodes with
        /// _DiodeRepIsolation and needs these to restore the real state on the next tick.
        /// </summary>
        private Image _DiodeRepSecureImg  = LoadPack.Images("circle_grey");
        private Image _DiodeRepLinkImg = LoadPack.Images("circle_grey");
        private Image _DiodeRepIsolation = LoadPack.Images("circle_red");

        /// <summary>
        /// Profile whose window positions were last loaded; ApplyOptions reloads positions only
        /// when the connected user's profile differs from it.
        /// </summary>
        private string _No_ProfileCurrent = "";

        /// <summary>
        /// Static because Main fills it before the form exists; formRensaren_Shown prefers it to
        /// the saved auto-connect parameters.
        /// </summary>
        private static VNWURL _AutoConnectURL = null;

        /// <summary>
        /// Splits an IPS notice of the form "(site) message": "(s1) START_PUSH stock (2048)" gives
        /// site "s1" and msg "START_PUSH stock (2048)". The site part matches word characters only.
        /// </summary>
        private Regex _ipsRegEx = new Regex(@"\((?<site>[\w]*)\) (?<msg>.*)", RegexOptions.Compiled);
        /// <summary>
        /// Parses the text after "START_PUSH ": "stock (2048)" gives table "stock" and size "2048".
        /// </summary>
        private Regex _ipsRegExProgress = new Regex(@"(?<table>.*) \((?<size>[0-9]+)\)", RegexOptions.Compiled);
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Open progress windows keyed by the first line of their message; read and changed only
        /// under lock, in InProgressMsgNotice and CloseAllInProgress.
        /// </summary>
        private Dictionary<string, ProgressAlertWindow> _in_progressw = new Dictionary<string, ProgressAlertWindow>();

        /// <summary>
        /// Upper-cased name of the current store shown in the title; filled by RefreshMag after the
        /// store list loads and reset when the session ends.
        /// </summary>
        private string _cacheMagName = "";

        private VegaControl.VMainMenu mainRensaren;
        private System.Windows.Forms.ImageList imageList1;
        private VegaControl.VMMenuItem vmMenuItem1;
        private VegaControl.VMMenuItem vmMenuItem2;
        private VegaControl.VMMenuItem vmMenuItem3;

        private static bool _UpgradeFailed = false;
        private VegaControl.VPictureBox DiodeRepLink;
        private VegaControl.VPictureBox DiodeRepSecure;
        private VegaControl.VButton vButtonSession;
        private VegaControl.VGroupBox vGroupConnect;
        private VegaControl.VContextMenu vContextMenu1;
        private VegaControl.VMenuItem vMenuItem2;
        private VegaControl.VMenuItem vMenuItem3;
        private VegaControl.VMenuItem vMenuItem4;
        private VegaControl.VToolStrip toolStripBox;
        private System.Windows.Forms.Timer timerRepAntiTimeOut;
        private VegaControl.VPanel panel1;
        private NotifyIcon mainNotifyIcon;
        private System.Windows.Forms.Timer timerIsolationMode;
        private VegaControl.VGroupBox vGroupBoxIPS;
        private VegaControl.VPictureBox vPBIPSWaiter;
        private VegaControl.VPictureBox vPVIPSError;
        private System.Windows.Forms.Timer timerIPSwaiter;
        private VTimer vParamLecture;
        private VegaGecko64.WebBrowser webBrowser1;

        /// <summary>
        /// Builds a new menu on every read, lets plugins add their entries, then applies the
        /// current licence and rights to it; nothing is cached between reads.
        /// </summary>
        public override VMainMenu MainMenu
        {
            get
            {
                VMainMenu menu = new VMainMenu();
                RepStream rep = SGBDM.Replicateur;
                PluginMenuEntry.AlterMenuUI(PlugInManager, menu.MenuItems);
                PluginMenuEntry.SecurityRecurCheckMenuItem(menu.MenuItems, rep.CurrentLicence, rep.CurrentRights);
                return menu;
            }
        }

        /// <summary>
        /// Builds the main window in an order that matters: splash, certificate validation and log
        /// callback, working folders, controls, replicator events, plugins and parameters. A
        /// failure with the folders or with applying plugin rights returns before Started is set,
        /// which stops Main from running the form; a failure while loading plugins only shows a
        /// message and startup goes on.
        /// </summary>
        public formRensaren()
        {
            // Recorded first so that __LogsCallback, hooked a few lines below, can tell whether it
            // is running on the UI thread.
            __GraphicThread = Thread.CurrentThread;

            // Est-ce qu'on doit afficher le splash
            if (_DoSplash)
            {
                _splashWindows = new SplashWindow();
                _splashWindows.Show();
                // Lets the splash paint before the slow plugin loading that follows, since the
                // message loop is not running yet.
                System.Windows.Forms.Application.DoEvents();
            }

            RepStream.InstallCertificatesValidation(null);

            
            ULog.AppLog.LogSystem.LogsCallback = new ULogSystem.ULogCallbackHandler(__LogsCallback);

            // Vérification des dossiers de cache
            foreach (string dir in new string[] { "Cache", "Local", "update-tmp" })
            {
                // Cache, Local and update-tmp are created relative to the current directory if
                // missing; if one cannot be created, the error is logged and the constructor
                // stops.
                try
                {
                    if (!Directory.Exists(dir))
                    {
                        _CreateDir(dir);
                    }
                }
                catch (Exception e)
                {
                    ULog.AppLog.Critical(e, "Création des répertoires de base");
                    return;
                }
            }


            // update-tmp is emptied on every start so leftovers from an earlier update never mix
            // with a new one; failing to empty it stops startup the same way a folder failure
            // does.
            try
            {
                // Suppression des fichiers du dossier «./update-tmp/»
                foreach (string file in Directory.GetFiles("update-tmp"))
                    File.Delete(file);
                foreach (string directory in Directory.GetDirectories("update-tmp"))
                    Directory.Delete(directory, true);

            }
            catch (Exception e)
            {
                ULog.AppLog.Critical(e, "Impossible de vider le répertoire «./update-tmp/», " + "assurez-vous d'avoir les droits sur les répertoires «./Local/», «./Cache/» et «./update-tmp/»");
                return;
            }

            //
            // Requis pour la prise en charge du Concepteur Windows Forms
            //
            InitializeComponent();

            // Needs InitializeComponent to have created mainNotifyIcon; the tray menu starts empty
            // and ContextMenu_Popup refills it each time it opens.
            mainNotifyIcon.ContextMenu = new ContextMenu();
            mainNotifyIcon.ContextMenu.Popup += new System.EventHandler(this.ContextMenu_Popup);
            // With no splash, the first 5 second tick has nothing to close, so the keep-alive
            // timer goes straight to its 30 second interval.
            if (!_DoSplash)
                timerRepAntiTimeOut.Interval = 30000;
            ChangeAppTitle(null);

            Closing += new CancelEventHandler(formRensaren_Closing);
            VForm.ScreenshotGeneralEvent += new System.EventHandler(VForm_ScreenshotGeneralEvent);
            VForm.SupportGeneralEvent += new System.EventHandler(VForm_SupportGeneralEvent);

            // Le cache
            TemplateObjet.UCache.GlobalCache.UseClass += new TemplateObjet.UCache.UseClassEventHandler(GlobalCache_UseClass);

            // La liaison vers le service de reséau
            WindowsManager.Manager.SetMainWindow(this);

            // Gestion de la réplication les événements qui permettent le bon fonctionnement du logiciel
            SGBDM.Replicateur.AfterLogin += new RepClientLoginEventHandler(Replicateur_AfterLogin);
            // Disconnect and update handlers are wired here, and InitReplicateurLink adds the
            // link-state handlers, all before formRensaren_Shown can start a connection.
            SGBDM.Replicateur.BeforeDisconnect += new RepClientEventHandler(Replicateur_BeforeDisconnect);
            SGBDM.Replicateur.UpdateNeeded += new RepStream.UpdateNeededEventHandler(Replicateur_UpdateNeeded);
            InitReplicateurLink();
            try
            {
                String pluginDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase.Replace("file:///", "").Replace('/', Path.DirectorySeparatorChar));
                if (Environment.OSVersion.Platform == PlatformID.Unix) pluginDir = Path.DirectorySeparatorChar + pluginDir;
                PlugInManager.LookForPlugins(pluginDir, "*.exe", true, new PluginManager.LoadedPluginEventHandler(LoadedPluginChange), true);
                PlugInManager.LookForPlugins(pluginDir, "*.dll", false, new PluginManager.LoadedPluginEventHandler(LoadedPluginChange), true, "wa", "OpenNETCF");

                // Calls the progress callback once with an empty name, which clears the plugin
                // name shown on the splash.
                LoadedPluginChange(PlugInManager, "");

                FilterComponent.ReconstructBuildinCategories();
                // Plugins are initialised only after both executables and libraries have been
                // scanned and the built-in filter categories rebuilt.
                PlugInManager.InitPlugins();

                // Each menu plugin's CustomInfos event feeds RefreshToolBarPuces, which sets the
                // badge text on that plugin's tool bar button.
                foreach (PluginEntry plug in PlugInManager.GetAllEntries())
                    if (plug is PluginMenuEntry)
                        plug.CustomInfos += new PluginEntry.CustomInfosEventHandler(RefreshToolBarPuces);

                PluginMenuEntry.AlterMenuUI(PlugInManager, mainRensaren.MenuItems);

                // Transmission des paramètres aux plugins
                PlugInManager.SetParamsList(Params.Set);
                // Parameters are first built with no session: no licence, base location, empty
                // store and profile. LoadParams replaces them after login.
                Parametre.CurrentUser.Params = MetierParametre.CreateFromMagasinProfil(true, null, Params.Set, new MetierParametre.ParamLocationParam(ParamLocation.FromBase), string.Empty, string.Empty);

                UpdateLogsLayer();
            }
            catch (Exception e)
            {
                MessageBox.Show(LoadPack.Translate("Erreur au démarrage du programme : ") + e.Message, LoadPack.Translate("Erreur"), MessageBoxButtons.OK);
            }

            try
            {
                // Applies "no licence, no rights" to plugins and menus, so nothing restricted is
                // usable before a login.
                PlugInManager.Attrib(null, null);
                PluginMenuEntry.SecurityRecurCheckMenuItem(mainRensaren.MenuItems, null, null);
            }
            catch (Exception e)
            {
                ULog.AppLog.Critical(new UEG_Exception(e, (uint)ErrorCode.ERR_GENERIC));
                return;
            }

            Started = true;

            // Page-to-host signal: the page changes its title, the handler reads it on the UI
            // thread, then clears it so the same title can be set again. A title containing
            // "onSelected" makes it read the "idselect" element: a text like "ids=12%2C34&x=1"
            // splits on '=' and '&' into "12%2C34", URL-decodes to "12,34" and parses to 12 and
            // 34.
            webBrowser1.DocumentTitleChanged += (sender, e) =>
            {
                BeginInvoke(new ThreadStart(() =>
                {
                    if (!_Init)
                        return;

                    string title = webBrowser1.DocumentTitle;
                    if (title == "")
                        return;
                    webBrowser1.Document.Title = "";

                    if (title != "" && title.LastIndexOf("onSelected") >= 0)
                    {
                        Gecko.GeckoElement element = webBrowser1.Document.GetElementById("idselect");

                        List<long> ids = new List<long>();
                        string idsString = ((Gecko.GeckoHtmlElement)element).InnerHtml.Split(new char[] { '=', '&' })[1];
                        if (idsString != "")
                        {
                            foreach (string id in System.Web.HttpUtility.UrlDecode(idsString).Split(new char[] { ',' }))
                            {
                                ids.Add(Convert.ToInt64(id.Trim()));
                            }
                        }
                    }
                }));
            };

            webBrowser1.Load += (sender, e) =>
            {
                _Init = true;
            };

            // Metrics fetch the current user parameters through this callback when they need them,
            // so later reloads of the parameters are picked up.
            MetricsManager.App.GetParams += (sender) =>
            {
                return Parametre.CurrentUser.Params;
            };

            // Each opened window counts once under the statistic "window_" followed by its full
            // type name.
            VFormOpening += (form, form_e) =>
            {
                MetricsManager.App.AddStats("window_" + form.GetType().FullName, "1");
            };
        }

        /// <summary>
        /// When the cache starts using a class, each invalidation trigger of that class is
        /// registered: the server is asked to forward the "bddchg_" notice, and a local interceptor
        /// runs the cache triggers. "bddchg_" is 7 characters, so Substring(7) of "bddchg_stock"
        /// gives back "stock". Errors are swallowed, which leaves that class without server
        /// invalidation.
        /// </summary>
        private void GlobalCache_UseClass(UCache source, UCache.UseClassEventArgs args)
        {
            RepStream rep = SGBDM.Replicateur;
            
            if (rep != null)
            {
                try
                {
                    foreach (string noticeNameInvalidator in source.GetInvalidationTriggers(args.UsedClass))
                    {
                        string noticeToCatch = "bddchg_" + noticeNameInvalidator;
                        rep.Send(new ProgressTraitment(), "INTERCEPT ON " + noticeToCatch);
                        rep.InterceptNotice(noticeToCatch, (VNWClient client, string notice, string msg) =>
                        {
                            UCache.GlobalCache.ExecuteTriggers(noticeToCatch.Substring(7));
                            return (false);
                        });
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Creates a working folder and grants full control to the first group name the system can
        /// map, trying "Tout le monde", then "All users", then a third name. Only
        /// IdentityNotMappedException moves on to the next name. When the last name fails, or any
        /// other error occurs, the folder is deleted without recursion, and a UEG_Exception is
        /// thrown whose message uses {0} for the folder and {1} for the path separator.
        /// </summary>
        private void _CreateDir(string dir)
        {
            
            try
            {
                Directory.CreateDirectory(dir);

                try
                {
                    _DirectoryAddSecurity(Path.GetFullPath(dir), "Tout le monde");
                }
                catch (IdentityNotMappedException)
                {
                    try
                    {
                        _DirectoryAddSecurity(Path.GetFullPath(dir), "All users");
                    }
                    catch (IdentityNotMappedException)
                    {
                        try
                        {
                            _DirectoryAddSecurity(Path.GetFullPath(dir), "Rensaren");
                        }
                        catch (IdentityNotMappedException e)
                        {
                            throw new Exception(LoadPack.StringFormat("Impossible de trouver le groupe d'utilisateurs «Rensaren», assurez-vous d'avoir créé ce groupe et que l'utilisateur en cours en soit membre !"), e);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (Directory.Exists(dir))
                {
                    try
                    {
                        Directory.Delete(dir, false);
                    }
                    catch { }
                }
                throw new UEG_Exception(e, 0, LoadPack.StringFormat("Impossible de créer le répertoire «.{1}{0}{1}», " + "assurez-vous d'avoir les droits sur les répertoires «.{1}Local{1}», «.{1}Cache{1}» et «.{1}update-tmp{1}»", dir, Path.DirectorySeparatorChar));
            }
        }


        /// <summary>
        /// Builds the window caption and a shortened copy for the tray icon. The full form needs
        /// licence, service, token and user all present; otherwise, or when currentRep is null, it
        /// falls back to the product name plus "Non connecté". Isolated and school modes appear as
        /// bracketed warnings right after the product name.
        /// </summary>
        public void ChangeAppTitle(RepStream currentRep)
        {
            int CaptionLimitSize = 62;
            StringBuilder appTitle = new StringBuilder();
            if (currentRep != null)
            {
                IOLicence.IOLicence currentLicence = currentRep.CurrentLicence;
                RepMessaging.RepServerInfos currentService = currentRep.CurrentService;
                RepMessaging.RepConnectedUser currentUser = currentRep.CurrentUser;
                Token currentToken = currentRep.CurrentToken;
                if (currentLicence != null && currentService != null && currentToken != null && currentUser != null)
                {
                    appTitle.Append(LoadPack.ProductName);
                    if (currentService.IsolatedMode)
                    {
                        appTitle.Append(" [!!");
                        appTitle.Append(LoadPack.Translate("Mode Isolé"));
                        appTitle.Append("!!]");
                    }
                    if (currentService.ModeEcoleCaisse)
                    {
                        appTitle.Append(" [!!");
                        appTitle.Append(LoadPack.Translate("Mode école (caisse)"));
                        appTitle.Append("!!]");
                    }
                    appTitle.Append(" - ");
                    appTitle.Append(LoadPack.StringFormat("Mag. {0} / Caisse {1}", _cacheMagName, currentToken.CodeCaisse));
                    appTitle.Append(" - ");
                    appTitle.Append(TemplateObjet.API.FormatString.StylePrenom(currentUser.Name));
                    appTitle.Append(" (");
                    appTitle.Append(currentLicence.Name);
                    appTitle.Append(" [");
                    appTitle.Append(currentLicence.LicenceID);
                    appTitle.Append("]");
                    appTitle.Append(")");
                }
            }

            if (appTitle.Length == 0)
            {
                appTitle.Append(LoadPack.ProductName);
                appTitle.Append(" - ");
                appTitle.Append(LoadPack.Translate("Non connecté"));
            }
            string notifyText = appTitle.ToString();
            // The tray text is cut to 61 characters plus an ellipsis, 62 in all, which keeps it
            // within the NotifyIcon text limit; a 70 character title becomes its first 61
            // characters followed by '…'. The window caption keeps the full text.
            if (notifyText.Length > CaptionLimitSize)
            {
                notifyText = notifyText.Substring(0, CaptionLimitSize - 1) + '…';
            }
            this.Text = appTitle.ToString();
            this.mainNotifyIcon.Text = notifyText;
        }

        /// <summary>
        /// Plugin scan progress; shows the file name on the splash while the splash exists.
        /// </summary>
        void LoadedPluginChange(PluginManager Manager, string Filename)
        {
            if (_splashWindows != null)
                _splashWindows.PluginLoaded = Path.GetFileName(Filename);
        }

        #region Réplication
        #region Centrale

        /// <summary>
        /// Before a disconnect: if the link is still connected, sales days are handled through
        /// DeconnexteDebitAll, and the audit forwarder is reopened with no replicator. Window
        /// positions are then saved while the old comfort settings are still in place, and only
        /// after that are the settings replaced by the local placeholder user.
        /// </summary>
        private void Replicateur_BeforeDisconnect(RepStream Replicateur)
        {
            if ((Replicateur.LinkState & RepLinkStatus.LinkConnect) == RepLinkStatus.LinkConnect)
            {
                MetierJourneeVente.DeconnexteDebitAll();
            }

            ULog.AppLog.LogSystem.OpenAuditNF525(new AuditNF525Forwarder(null));

            SauvePosForm();
            Parametre.CurrentUser.ConfortParams = new UtilisateurParam("localuser-none");
        }

        /// <summary>
        /// Handles a version mismatch found by either end. It downloads the service revision's zip
        /// through the replicator into the temp folder, extracts it into "contents" beside the
        /// executable and hands over to UpdateFrontEnd. If the updater starts, the link is closed
        /// and a separate thread closes the window; any failure is rethrown as ERR_GO_UPDATE.
        /// </summary>
        private void Replicateur_UpdateNeeded(RepStream Replicateur, RepStream.UpdateNeededEventArgs Args)
        {
            try
            {
                if (Args.Reason == RepStream.UpdateReason.BackEndCheck || Args.Reason == RepStream.UpdateReason.FrontEndCheck)
                {
                    Args.Traitment.Stats[Args.Traitment.Stats.CurrentStepIndex].Title = LoadPack.Translate("Mise à jour du terminal d'accès...");
                    Args.Traitment.Stats[Args.Traitment.Stats.CurrentStepIndex].Description = LoadPack.Translate("Le programme a détecté que la version de votre terminal d'accès est trop ancienne et nécessite une mise à jour. Téléchargement en cours...");

                    VNWURL SaveURL = new VNWURL();
                    // IPv6 addresses are put in brackets so the host can later be joined with a
                    // port, for example "[fe80::1]".
                    if (Replicateur.RemoteEndPoint.AddressFamily == AddressFamily.InterNetworkV6)
                        SaveURL.Host = '[' + Replicateur.RemoteEndPoint.Address.ToString() + ']';
                    else
                        SaveURL.Host = Replicateur.RemoteEndPoint.Address.ToString();
                    SaveURL.Port = Convert.ToUInt16(Replicateur.Port);
                    SaveURL.User = Args.User;
                    SaveURL.Password = Args.Password;

                    // On télécharge le patch
                    HttpClient.DownloadedFile DF = Replicateur.DownloadFile(Args.Traitment, "http://me/updates/rensaren_" + Replicateur.CurrentService.ProductRevision + ".zip", Path.GetTempPath(), true, 10);

                    // On crée l'environment de décompression
                    String patchDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + "contents";
                    Directory.CreateDirectory(patchDir);

                    try
                    {
                        // Grants every right except taking ownership; a failure here is ignored
                        // and extraction goes ahead.
                        OsVersionHelper.AddDirectorySecurity(patchDir, LoadPack.Translate("Tout le monde"), FileSystemRights.FullControl & ~FileSystemRights.TakeOwnership, AccessControlType.Allow);
                    }
                    catch
                    {
                    }

                    // The archive is read through ZipSecurizedArchiveReader with
                    // IOLicence.VEGAPublicKey. If extraction or cleanup throws, the whole contents
                    // folder is deleted before the error is rethrown; the file stream is closed in
                    // every case.
                    Stream FS = File.Open(DF.Path, FileMode.Open);
                    try
                    {
                        ZipSecurizedArchiveReader ZSAR = new ZipSecurizedArchiveReader(FS, IOLicence.IOLicence.VEGAPublicKey);
                        try
                        {
                            Args.Traitment.Logs.Info("Décompression de l'archive «{0}»...", DF.ServerFilename);

                            // On développe tout ça dans le répertoire temporaire
                            ZSAR.ExpandTo(patchDir);
                        }
                        finally
                        {
                            ZSAR.Close();

                            // On supprime le fichier pour ne pas encombrer le disque dur
                            File.Delete(DF.Path);
                        }
                    }
                    catch (Exception e)
                    {
                        // On efface les fichiers temporaires
                        Directory.Delete(patchDir, true);
                        throw e;
                    }
                    finally
                    {
                        FS.Close();
                    }

                    // A cancellable 2 second pause through the progress job before the updater is
                    // launched.
                    Args.Traitment.CancelableSleep(2000);

                    if (UpdateFrontEnd(Args.Traitment, patchDir, SaveURL))
                    {
						Replicateur.Close();
						new System.Threading.Thread(new System.Threading.ThreadStart(WaitAMomentAndClose)).Start();
					}
                }
            }
            catch (Exception e)
            {
                throw new UEG_Exception(e, (uint)ErrorCode.ERR_GO_UPDATE);
            }
        }

        // Met à jour le produit

        private bool UpdateFrontEnd(ProgressTraitment Source, String ArchiveDirectory, VNWURL ActualURL)
        {
            // Fills the updater's parameters: working folder with a trailing separator, executable
            // path, the connection to reopen and the extracted patch folder. The updater is
            // started with these saved in an argument file, preferring the update.exe inside the
            // patch and falling back to the one in the working folder. Returns true once the
            // process is started, and wraps any failure with the updater path.
            Source.Logs.Info("Lancement de l'installation des mises à jour...");

            RepClient.Utilitaires.UpdateParams UP = new RepClient.Utilitaires.UpdateParams();
            
            UP.WorkingDir = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            UP.ExeFullFile = Process.GetCurrentProcess().MainModule.FileName;
            UP.ExeMode = RepClient.Utilitaires.UpdateParams.ExecutingMethod.BothEnd;
            if (ActualURL != null)
            {
                UP.Host = ActualURL.Host;
                UP.Port = ActualURL.Port;
                UP.User = ActualURL.User;
                UP.Password = ActualURL.Password;
            }
            UP.Patches.Clear();
            UP.Patches.Add(ArchiveDirectory);

            // Lancement du patch updater en cours
            string UpdateFile = "update.exe";
            string FullUpdateFile = ArchiveDirectory + Path.DirectorySeparatorChar + UpdateFile; ;
            if (!File.Exists(FullUpdateFile))
                FullUpdateFile = UP.WorkingDir + UpdateFile;


            try
            {
                ProcessStartInfo Info = new ProcessStartInfo();
                Info.FileName = FullUpdateFile;
                try
                {
                    Info.Arguments = "argfile \"" + UP.SaveIntoArgsFile() + '\"';
                }
                catch (Exception e)
                {
                    throw new Exception(LoadPack.StringFormat("Erreur à la compilation des paramètres de mise à jour"), e);
                }
                Info.UseShellExecute = true;
                System.Diagnostics.Process.Start(Info);

                // Cancelling the progress job closes its window before the caller shuts the
                // application down.
                if (Source != null)
                    // On ferme la progress fenêtre
                    Source.SystemCancel();
                return (true);
            }
            catch (Exception e)
            {
                throw new Exception(LoadPack.StringFormat("Erreur de lancement de l'utilitaire de mise à jour depuis «{0}» ", FullUpdateFile), e);
            }
        }

        /// <summary>
        /// Runs on its own thread so the 1 second wait does not block the UI; the close itself is
        /// sent to the UI thread.
        /// </summary>
        private void WaitAMomentAndClose()
        {

            System.Threading.Thread.Sleep(1000);

            ((VForm)WindowsManager.Manager.MainWindow).BeginInvoke(new System.Threading.ThreadStart(CloseToUpdate));
        }
        
        /// <summary>
        /// ForceClose is set first because formRensaren_Closing saves settings and closes the
        /// replicator only when it is true, and the link and log handlers stop touching the UI once
        /// it is set.
        /// </summary>
        private void CloseToUpdate()
        {
            ((VForm)WindowsManager.Manager.MainWindow).ForceClose = true;
            ((VForm)WindowsManager.Manager.MainWindow).Close();
        }

        /// <summary>
        /// Opens the support window with a full screen capture, owned by this form.
        /// </summary>
        private void VForm_SupportGeneralEvent(object sender, EventArgs e)
        {
            SupportForm SF = new SupportForm();
            SF.PublishImage(Screenshot.GetScreenShot());
            SF.Owner = this;
            SF.ShowOwned();
        }

        /// <summary>
        /// Captures the whole screen when the main window raised the event, otherwise only the
        /// window that did.
        /// </summary>
        private void VForm_ScreenshotGeneralEvent(object sender, EventArgs e)
        {
            Screenshot SF = new Screenshot();
            if(sender == this)
                SF.PublishImage(Screenshot.GetScreenShot());
            else
                SF.PublishImage(Screenshot.GetWindowShot((VForm)sender));
            SF.Owner = this;
            SF.ShowOwned();
        }

        /// <summary>
        /// Pushes the current parameters to plugins and theme, reloads window positions when the
        /// profile changed, then decides whether to show the IPS indicator. Any error is logged as
        /// critical and not rethrown.
        /// </summary>
        private void ApplyOptions()
        {
            try
            {
                PlugInManager.ApplyOptions(Parametre.CurrentUser.Params);
                Params.AppliquerTheme();

                if (SGBDM.Replicateur == null || SGBDM.Replicateur.CurrentUser == null || _No_ProfileCurrent != SGBDM.Replicateur.CurrentUser.No_Profil)
                {
                    ((ThemeForm)WindowsManager.Manager.MainWindow).LoadPosForm();

                    // Réinitialiser les positions des fenêtres
                    WindowsManager.Manager.ReloadPosForm();

                    if (SGBDM.Replicateur != null && SGBDM.Replicateur.CurrentUser != null)
                        _No_ProfileCurrent = SGBDM.Replicateur.CurrentUser.No_Profil;
                }

                vGroupBoxIPS.Visible = false;
                if(SGBDM.Replicateur.CurrentToken != null)
                {
                    IParamsValues ParamsM = Parametre.CurrentUser.Params;
                    // The indicator needs a token, loaded parameters, a licence whose two push
                    // option counts add up to more than zero, and the ParamsShowIPSIndicator
                    // setting.
                    if (ParamsM != null && SGBDM.Replicateur.CurrentLicence != null && (SGBDM.Replicateur.CurrentLicence.GetOptionNb(IOLicenceOptions.REPSERVER_PUSH_RENSAREN) + SGBDM.Replicateur.CurrentLicence.GetOptionNb(IOLicenceOptions.REPSERVER_PUSH_RENSAREN_IPS)) > 0 && ParamsM.GetBool("ParamsShowIPSIndicator"))
                    {
                        vGroupBoxIPS.Visible = true;
                        vPBIPSWaiter.Visible = false;
                        
                        // Removing the interceptor before adding it keeps exactly one registered
                        // when ApplyOptions runs again after a parameter reload.
                        SGBDM.Replicateur.StopInterceptNotice("IPSNOTICE", _HandleIPSStatus);
                        SGBDM.Replicateur.InterceptNotice("IPSNOTICE", _HandleIPSStatus);

                        // The server subscription "INTERCEPT ON IPSNOTICE" is sent from a
                        // background job; a failed send is ignored, and the indicator then only
                        // shows what notices arrive.
                        Traitment Trait = new Traitment();

                        Trait.QuietTime = -1;

                        Trait.TraitmentProc += new Traitment.TraitmentEventHandler((Source, Stats) =>
                        {
                            try
                            {
                                SGBDM.Replicateur.Send(Source, "INTERCEPT ON IPSNOTICE");
                            }
                            catch { }
                        });
                        
                        Trait.BeginExecute(this);
                    }
                }
            }catch(Exception e)
            {
                ULog.AppLog.Critical(e);
            }
        }

        /// <summary>
        /// Filters on the IPSNOTICE head and returns false in every case, queuing the UI work with
        /// BeginInvoke. "ERROR:" shows the error icon with the rest of the message as tooltip.
        /// "START_PUSH " shows the waiting icon with a tooltip naming table and formatted size when
        /// the argument matches, or the raw argument otherwise. "STOP_PUSH" starts the 2 second
        /// timer that hides the icon.
        /// </summary>
        private bool _HandleIPSStatus(VNWClient Client, string NoticeHead, string NoticeMsg)
        {
            if (NoticeHead == "IPSNOTICE")
            {
                Match m = _ipsRegEx.Match(NoticeMsg);
                if (m != Match.Empty)
                {
                    string site = m.Groups["site"].Value;
                    string msg = m.Groups["msg"].Value;

                    BeginInvoke(new ThreadStart(delegate
                    {
                        if (msg.StartsWith("ERROR:"))
                        {
                            vPVIPSError.Visible = true;

                            vToolTip.SetToolTip(vPVIPSError, LoadPack.StringFormat("Site {0}", site) + " :" + LoadPack.Translate(msg.Substring(6)));
                        }
                        else
                        {
                            vPVIPSError.Visible = false;
                            if (msg.StartsWith("START_PUSH "))
                            {
                                _WaiterIPS = true;
                                if (!vPBIPSWaiter.Visible)
                                    vPBIPSWaiter.Visible = true;

                                // "START_PUSH " is 11 characters, so Substring(11) leaves the
                                // argument, for example "stock (2048)".
                                string arg = msg.Substring(11);
                                string comm;
                                if (_ipsRegExProgress.IsMatch(arg))
                                {
                                    Match m2 = _ipsRegExProgress.Match(arg);
                                    comm = LoadPack.StringFormat("Envoi {0} en cours sur «{1}» ({2})", m2.Groups["table"].Value, site, LoadPack.FormatSize(true, Convert.ToInt32(m2.Groups["size"].Value)));
                                }
                                else
                                    comm = LoadPack.StringFormat("Envoi {0} en cours sur «{1}»", msg.Substring(11), site);

                                // The tooltip is set again only when its text changes.
                                if (vToolTip.GetToolTip(vPBIPSWaiter) != comm)
                                    vToolTip.SetToolTip(vPBIPSWaiter, comm);
                            }
                            if (msg == "STOP_PUSH")
                            {
                                _WaiterIPS = false;
                                timerIPSwaiter.Start();
                            }
                        }
                    }));
                }
            }
            return (false);
        }

        

        /// <summary>
        /// Loads the user's parameters for the current store and profile through a front-end
        /// context, first switching the log system to that context's NUR. Drafting is turned on in
        /// isolated or school mode. Any error is rethrown with a "user parameters" message wrapping
        /// the original.
        /// </summary>
        private void LoadParams(ProgressTraitment Traitment, RepStream Replicateur)
        {
            try
            {
                ContexteFrontEnd cont = new ContexteFrontEnd(Traitment);

                cont.Logs.LogSystem.ChangeNUR(cont.NUR);

                Parametre.CurrentUser.Params = MetierParametre.LoadFromAllMagasinProfil(cont, Replicateur.CurrentLicence, Params.Set, Replicateur.CurrentService.NoMagasin, Replicateur.CurrentUser.No_Profil);
                Parametre.CurrentUser.Params.Drafting = Replicateur.CurrentService.IsolatedMode || Replicateur.CurrentService.ModeEcoleCaisse;
            }
            catch(Exception e)
            {
                throw new Exception(LoadPack.Translate("Erreur au chargement des paramètres utilisateur"), e);
            }
        }

        /// <summary>
        /// Runs after a successful login. It opens the audit forwarder and the log pipeline, then
        /// loads parameters and browse definitions before switching comfort settings to the
        /// logged-in user. The rest of the session start runs when _UpgradeFailed is set or
        /// _CheckDbVersion returns false; otherwise the link and window are closed. Any error is
        /// logged and the replicator closed.
        /// </summary>
        private void Replicateur_AfterLogin(ProgressTraitment Traitment, RepStream Replicateur, RepMessaging.RepConnectedUser Infos)
        {

            try
            {
                ULog.AppLog.LogSystem.OpenAuditNF525(new AuditNF525Forwarder(Replicateur));

                Replicateur.StartLogsPipeline();

                // When the framework check fails and the bundled installer file is in the current
                // folder, the user is told, and after OK it is started quietly with no restart.
                if(!RepStream.CheckNET4Framework())
                {
                    BeginInvoke(new InvokeDelegate(delegate
                    {
                        if (File.Exists("NDP471-KB4033342-x86-x64-AllOS-ENU.exe"))
                        {
                            if (MessageBox.Show(FindForm(), LoadPack.Translate("Rensaren nécessite une mise à jour de Windows. La mise à jour va démarrer maintenant, si une fenêtre vous demandant confirmation apparait, cliquez sur oui."), LoadPack.Translate("Mise à jour de Windows (.NET)"), MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                                Process.Start("NDP471-KB4033342-x86-x64-AllOS-ENU.exe", "/norestart /q");
                        }
                    }));
                }

                // Récupération des paramètres
                LoadParams(Traitment, Replicateur);

                MetierDefinitions.LoadBrowseDefinition(new ContexteFrontEnd(Traitment));

                // The previous user's comfort settings are saved before being replaced; a failed
                // save is only a warning.
                try
                {
                    if (Parametre.CurrentUser.ConfortParams != null)
                    {
                        Parametre.CurrentUser.ConfortParams.SauveXml();
                    }
                }
                catch (Exception exWarn)
                {
                    ULog.AppLog.Warning(exWarn, "Erreur à la sauvegarde des paramètres de confort sur la machine locale !");
                }

                // On lit les paramètres de confort utilisateur            
                try
                {
                    // Comfort settings are keyed "netuser-" plus the login name; if reading them
                    // fails, a warning is logged and OverwriteIfError is called with the same key.
                    Parametre.CurrentUser.ConfortParams = new UtilisateurParam("netuser-" + Replicateur.CurrentUser.Name);
                }
                catch (Exception exWarn)
                {
                    ULog.AppLog.Warning(exWarn, "Erreur à la lecture des paramètres de confort sur la machine locale, création des paramètres par défaut...");
                    Parametre.CurrentUser.ConfortParams = UtilisateurParam.OverwriteIfError("netuser-" + Replicateur.CurrentUser.Name, true);
                }
                
                // _CheckDbVersion returns false on each of its paths, so this branch carries the
                // normal session start: options on the UI thread, forced filters, the update
                // offer, sales reconnection and the home page.
                if (_UpgradeFailed || !_CheckDbVersion(Traitment))
                {
                    BeginInvoke(new InvokeDelegate(delegate { ApplyOptions(); }));
                    
                    ReloadForcedFilters(Traitment, Infos.No_Profil);
            
                    // An update is offered only when the service names a release and the user
                    // holds the update right, and then only if that release is newer than this
                    // product.
                    if (Replicateur.CurrentService.ReleaseToInstall != "" && Replicateur.CurrentRights.ContainsAll(CSTRights.REPORTINGS_STOCK_MAJ_VERS))
                    {
                        ParamMajRensaren majRensaren = null;
                        bool autoUpdateSent = false;

                        Version verReplicateur = GestionMiseAJour.GetVersion(Replicateur.CurrentService.ReleaseToInstall);
                        if (verReplicateur != null && verReplicateur > LoadPack.ProductVersion)
                        {
                            IDbConnection cnn = SGBDM.ListeConnexions.GetConnection(Traitment);

                            try
                            {
                                // Reads the stored update plan; with no row, xml stays empty,
                                // majRensaren stays null and the update window is shown.
                                SQLDirectReader dr = new SQLDirectReader(cnn, "SELECT data_value FROM internaldatas WHERE data_name = 'RENSAREN_UPDATE'");
                                string xml = "";
                                dr.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler((Reader, SqlDataResult) =>
                                {
                                    if (SqlDataResult.DataReader.Read())
                                    {
                                        xml = SqlDataResult.DataReader.GetString(0);
                                    }
                                });
                                dr.Execute(Traitment);

                                if (xml != "")
                                {
                                    majRensaren = ParamMajRensaren.LoadFromXML(xml);
                                    // The plan counts as already sent when its wanted version is
                                    // at least the service release and either it targets exactly
                                    // that release with no date (DateTime.MaxValue) or a future
                                    // UTC date, or its wanted version is not newer than this
                                    // product. With release 5.2, a plan for 5.2 due tomorrow
                                    // counts as sent; a plan for 5.1 fails the first test and the
                                    // window is shown.
                                    if (GestionMiseAJour.GetVersion(majRensaren.VersionWanted) >= GestionMiseAJour.GetVersion(Replicateur.CurrentService.ReleaseToInstall) && (majRensaren.DateWanted == DateTime.MaxValue && majRensaren.VersionWanted == Replicateur.CurrentService.ReleaseToInstall || majRensaren.DateWanted > DateTime.UtcNow && majRensaren.VersionWanted == Replicateur.CurrentService.ReleaseToInstall || GestionMiseAJour.GetVersion(majRensaren.VersionWanted) <= LoadPack.ProductVersion))
                                        autoUpdateSent = true;
                                }
                            }
                            finally
                            {
                                // The pooled connection is handed back even if the query or the
                                // XML parsing throws.
                                SGBDM.ListeConnexions.Delock(cnn);
                            }

                            if (!autoUpdateSent)
                            {
                                BeginInvoke(new InvokeDelegate(() => { new Utilitaires.UpdateWindow(Replicateur.CurrentService.ReleaseToInstall, majRensaren).ShowOwned(WindowsManager.Manager.MainWindow); }));
                            }
                        }
                    }

                    if ((Replicateur.LinkState & RepLinkStatus.LinkConnect) == RepLinkStatus.LinkConnect)
                    {
                        MetierJourneeVente.ReConnexteDebitAll();
                    }

                    // The resize list is created only here, so size changes before the first home
                    // page load trigger no reload.
                    BeginInvoke(new ThreadStart(() =>
                    {
                        _resize = new List<int>();
                        AppelHome();
                    }));

                }
                else
                {
                    // Failure path of the version check: the link is closed and the window
                    // force-closed on the UI thread.
                    Replicateur.Close();
                    Replicateur = null;
                    BeginInvoke(new InvokeDelegate(delegate { ForceClose = true; Close(); }));
                }
            }
            catch (Exception e)
            {
                ULog.AppLog.Critical(e);
                SGBDM.Replicateur.Close();
            }
        }

        /// <summary>
        /// Asks the API helper for a home URI sized to the current window, plus a name, and
        /// navigates the embedded browser there.
        /// </summary>
        private void AppelHome()
        {
            string name;
            var uri = Browse.AppelApi.UriRensaren(new ConnecteurWebFrom.ComAPI() { Height = Height, Width = Width }, out name);

            webBrowser1.Navigate(uri, name);

        }

        /// <summary>
        /// Loads the profile's forced data filters and then the store list. The profile number is
        /// placed in the SQL with single quotes doubled, so "a'b" becomes 'a''b' and null becomes
        /// ''. The store name is refreshed on the UI thread; failures are rethrown as
        /// ERR_GO_FORCEDFILTERS.
        /// </summary>
        private void ReloadForcedFilters(ProgressTraitment traitment, string noProfil)
        {
            try
            {
                SQLDirectReader dr = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT datafilters FROM profil WHERE no_profil = '" + (noProfil ?? "").Replace("'", "''") + "'");
                dr.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(ProfilReading);
                dr.Execute(traitment, this);

                SGBDM.Magasins = InfosMagasin.CreateFromBase(traitment, SGBDM.ListeConnexions, new FrontEndFilterComponent());
                BeginInvoke(new ThreadStart(RefreshMag));
            }
            catch (Exception e)
            {
                throw new UEG_Exception(e, (uint)ErrorCode.ERR_GO_FORCEDFILTERS);
            }
        }

        /// <summary>
        /// Looks up the current store's label; any failure, such as no store list or no service
        /// yet, leaves the name empty.
        /// </summary>
        void RefreshMag()
        {
            try
            {
                _cacheMagName = SGBDM.Magasins.GetByNoSafe(SGBDM.Replicateur.CurrentService.NoMagasin).Libelle.Trim().ToUpper();
            }
            catch
            {
                _cacheMagName = "";
            }
        }

        /// <summary>
        /// Keeps the value of the last row read, or an empty string when there is no row or the
        /// value is null, and applies it as the session's forced filters, so the empty string is
        /// applied when the profile has none.
        /// </summary>
        private void ProfilReading(SQLDirectReader Reader, SQLReaderResult ReaderResult)
        {
            string result = "";
            while (ReaderResult.DataReader.Read())
            {
                result = ReaderResult.DataReader.GetString(0);
                if (result == null)
                    result = "";
            }

            // Application des filtres forcés par le stream
            FrontEndFilterComponent.ApplySessionForcedDataFilters(new FrontEndFilterComponent(), result);
        }
        #endregion

        #endregion

        #region Gestion AppForm

        /// <summary>
        /// Disposes the component container, which owns the timers, tray icon and image list,
        /// before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// <b>[Code généré par le Concepteur Windows Form]</b> Méthode requise pour la gestion du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formRensaren));
            this.mainRensaren = new VegaControl.VMainMenu();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.vmMenuItem1 = new VegaControl.VMMenuItem();
            this.vmMenuItem2 = new VegaControl.VMMenuItem();
            this.vmMenuItem3 = new VegaControl.VMMenuItem();
            this.vContextMenu1 = new VegaControl.VContextMenu();
            this.vMenuItem2 = new VegaControl.VMenuItem();
            this.vMenuItem3 = new VegaControl.VMenuItem();
            this.vMenuItem4 = new VegaControl.VMenuItem();
            this.timerRepAntiTimeOut = new System.Windows.Forms.Timer(this.components);
            this.mainNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.timerIsolationMode = new System.Windows.Forms.Timer(this.components);
            this.timerIPSwaiter = new System.Windows.Forms.Timer(this.components);
            this.vParamLecture = new VegaControl.VTimer();
            this.panel1 = new VegaControl.VPanel();
            this.vGroupBoxIPS = new VegaControl.VGroupBox();
            this.vPBIPSWaiter = new VegaControl.VPictureBox();
            this.vPVIPSError = new VegaControl.VPictureBox();
            this.vGroupConnect = new VegaControl.VGroupBox();
            this.DiodeRepSecure = new VegaControl.VPictureBox();
            this.DiodeRepLink = new VegaControl.VPictureBox();
            this.vButtonSession = new VegaControl.VButton();
            this.toolStripBox = new VegaControl.VToolStrip();
            this.webBrowser1 = new VegaGecko64.WebBrowser();
            this.panel1.SuspendLayout();
            this.vGroupBoxIPS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vPBIPSWaiter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vPVIPSError)).BeginInit();
            this.vGroupConnect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DiodeRepSecure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DiodeRepLink)).BeginInit();
            this.SuspendLayout();
            // 
            // mainRensaren
            // 
            this.mainRensaren.ColorBar = System.Drawing.SystemColors.Highlight;
            this.mainRensaren.IconMenu = this.imageList1;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            // 
            // vmMenuItem1
            // 
            this.vmMenuItem1.Image = null;
            this.vmMenuItem1.ImageFromIconPack = null;
            this.vmMenuItem1.Index = -1;
            this.vmMenuItem1.OwnerDraw = true;
            this.vmMenuItem1.Text = "&Informations de connexion";
            // 
            // vmMenuItem2
            // 
            this.vmMenuItem2.Image = null;
            this.vmMenuItem2.ImageFromIconPack = null;
            this.vmMenuItem2.Index = -1;
            this.vmMenuItem2.OwnerDraw = true;
            this.vmMenuItem2.Text = "-";
            // 
            // vmMenuItem3
            // 
            this.vmMenuItem3.Image = null;
            this.vmMenuItem3.ImageFromIconPack = null;
            this.vmMenuItem3.Index = -1;
            this.vmMenuItem3.OwnerDraw = true;
            this.vmMenuItem3.Text = "-";
            // 
            // vContextMenu1
            // 
            this.vContextMenu1.ColorBar = System.Drawing.SystemColors.Highlight;
            this.vContextMenu1.IconMenu = null;
            this.vContextMenu1.MenuItems.AddRange(new VegaControl.VMenuItem[] {
            this.vMenuItem2,
            this.vMenuItem3,
            this.vMenuItem4});
            // 
            // vMenuItem2
            // 
            this.vMenuItem2.Image = null;
            this.vMenuItem2.ImageFromIconPack = null;
            this.vMenuItem2.Index = 0;
            this.vMenuItem2.OwnerDraw = true;
            this.vMenuItem2.Text = "vMenuItem2";
            // 
            // vMenuItem3
            // 
            this.vMenuItem3.Image = null;
            this.vMenuItem3.ImageFromIconPack = null;
            this.vMenuItem3.Index = 1;
            this.vMenuItem3.OwnerDraw = true;
            this.vMenuItem3.Text = "vMenuItem3";
            // 
            // vMenuItem4
            // 
            this.vMenuItem4.Image = null;
            this.vMenuItem4.ImageFromIconPack = null;
            this.vMenuItem4.Index = 2;
            this.vMenuItem4.OwnerDraw = true;
            this.vMenuItem4.Text = "vMenuItem4";
            // 
            // timerRepAntiTimeOut
            // 
            this.timerRepAntiTimeOut.Enabled = true;
            this.timerRepAntiTimeOut.Interval = 5000;
            this.timerRepAntiTimeOut.Tick += new System.EventHandler(this.timerRepAntiTimeOut_Tick);
            // 
            // mainNotifyIcon
            // 
            this.mainNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("mainNotifyIcon.Icon")));
            this.mainNotifyIcon.Text = "Rensaren";
            this.mainNotifyIcon.DoubleClick += new System.EventHandler(this.mainNotifyIcon_DoubleClick);
            // 
            // timerIsolationMode
            // 
            this.timerIsolationMode.Interval = 1000;
            this.timerIsolationMode.Tick += new System.EventHandler(this.timerIsolationMode_Tick);
            // 
            // timerIPSwaiter
            // 
            this.timerIPSwaiter.Interval = 2000;
            this.timerIPSwaiter.Tick += new System.EventHandler(this.timerIPSwaiter_Tick);
            // 
            // vParamLecture
            // 
            this.vParamLecture.Enabled = true;
            this.vParamLecture.Interval = 1000;
            this.vParamLecture.Tick += new System.EventHandler(this.vParamLecture_Tick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.vGroupBoxIPS);
            this.panel1.Controls.Add(this.vGroupConnect);
            this.panel1.Controls.Add(this.toolStripBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(780, 57);
            this.panel1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.panel1, "");
            // 
            // vGroupBoxIPS
            // 
            this.vGroupBoxIPS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBoxIPS.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxIPS.Controls.Add(this.vPBIPSWaiter);
            this.vGroupBoxIPS.Controls.Add(this.vPVIPSError);
            this.vGroupBoxIPS.Location = new System.Drawing.Point(604, 0);
            this.vGroupBoxIPS.Name = "vGroupBoxIPS";
            this.vGroupBoxIPS.Size = new System.Drawing.Size(39, 47);
            this.vGroupBoxIPS.TabIndex = 4;
            this.vGroupBoxIPS.TabStop = false;
            this.vGroupBoxIPS.Text = "IPS";
            this.vToolTip.SetToolTip(this.vGroupBoxIPS, "");
            // 
            // vPBIPSWaiter
            // 
            this.vPBIPSWaiter.BackColor = System.Drawing.SystemColors.Control;
            this.vPBIPSWaiter.Image = ((System.Drawing.Image)(resources.GetObject("vPBIPSWaiter.Image")));
            this.vPBIPSWaiter.ImageFromIconPack = null;
            this.vPBIPSWaiter.Location = new System.Drawing.Point(11, 15);
            this.vPBIPSWaiter.Name = "vPBIPSWaiter";
            this.vPBIPSWaiter.Size = new System.Drawing.Size(21, 21);
            this.vPBIPSWaiter.TabIndex = 0;
            this.vPBIPSWaiter.TabStop = false;
            this.vToolTip.SetToolTip(this.vPBIPSWaiter, "");
            this.vPBIPSWaiter.Visible = false;
            // 
            // vPVIPSError
            // 
            this.vPVIPSError.BackColor = System.Drawing.SystemColors.Control;
            this.vPVIPSError.Image = ((System.Drawing.Image)(resources.GetObject("vPVIPSError.Image")));
            this.vPVIPSError.ImageFromIconPack = null;
            this.vPVIPSError.Location = new System.Drawing.Point(6, 11);
            this.vPVIPSError.Name = "vPVIPSError";
            this.vPVIPSError.Size = new System.Drawing.Size(32, 24);
            this.vPVIPSError.TabIndex = 5;
            this.vPVIPSError.TabStop = false;
            this.vToolTip.SetToolTip(this.vPVIPSError, "");
            this.vPVIPSError.Visible = false;
            // 
            // vGroupConnect
            // 
            this.vGroupConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupConnect.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupConnect.Controls.Add(this.DiodeRepSecure);
            this.vGroupConnect.Controls.Add(this.DiodeRepLink);
            this.vGroupConnect.Controls.Add(this.vButtonSession);
            this.vGroupConnect.Location = new System.Drawing.Point(649, 0);
            this.vGroupConnect.Name = "vGroupConnect";
            this.vGroupConnect.Size = new System.Drawing.Size(122, 47);
            this.vGroupConnect.TabIndex = 2;
            this.vGroupConnect.TabStop = false;
            this.vGroupConnect.Text = "Connexion";
            this.vToolTip.SetToolTip(this.vGroupConnect, "");
            // 
            // DiodeRepSecure
            // 
            this.DiodeRepSecure.BackColor = System.Drawing.SystemColors.Control;
            this.DiodeRepSecure.ImageFromIconPack = null;
            this.DiodeRepSecure.Location = new System.Drawing.Point(44, 13);
            this.DiodeRepSecure.Name = "DiodeRepSecure";
            this.DiodeRepSecure.Size = new System.Drawing.Size(32, 32);
            this.DiodeRepSecure.TabIndex = 5;
            this.DiodeRepSecure.TabStop = false;
            this.vToolTip.SetToolTip(this.DiodeRepSecure, "");
            this.DiodeRepSecure.DoubleClick += new System.EventHandler(this.DiodeRepSecure_DoubleClick);
            // 
            // DiodeRepLink
            // 
            this.DiodeRepLink.BackColor = System.Drawing.SystemColors.Control;
            this.DiodeRepLink.ImageFromIconPack = null;
            this.DiodeRepLink.Location = new System.Drawing.Point(6, 13);
            this.DiodeRepLink.Name = "DiodeRepLink";
            this.DiodeRepLink.Size = new System.Drawing.Size(32, 32);
            this.DiodeRepLink.TabIndex = 0;
            this.DiodeRepLink.TabStop = false;
            this.vToolTip.SetToolTip(this.DiodeRepLink, "");
            // 
            // vButtonSession
            // 
            this.vButtonSession.BackColor = System.Drawing.SystemColors.Control;
            this.vButtonSession.IconSize = 32;
            this.vButtonSession.ImageFromIconPack = "Ok";
            this.vButtonSession.Location = new System.Drawing.Point(84, 13);
            this.vButtonSession.MultiLineLabel = true;
            this.vButtonSession.Name = "vButtonSession";
            this.vButtonSession.Size = new System.Drawing.Size(32, 32);
            this.vButtonSession.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vButtonSession, "");
            this.vButtonSession.UseVisualStyleBackColor = false;
            this.vButtonSession.Click += new System.EventHandler(this.vButtonSession_Click);
            // 
            // toolStripBox
            // 
            this.toolStripBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.toolStripBox.AutoSize = false;
            this.toolStripBox.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripBox.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripBox.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBox.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripBox.Location = new System.Drawing.Point(0, 0);
            this.toolStripBox.Name = "toolStripBox";
            this.toolStripBox.Size = new System.Drawing.Size(588, 56);
            this.toolStripBox.TabIndex = 0;
            this.toolStripBox.Text = "toolStrip1";
            this.vToolTip.SetToolTip(this.toolStripBox, "");
            // 
            // webBrowser1
            // 
            this.webBrowser1.BackColor = System.Drawing.Color.White;
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.ForeColor = System.Drawing.Color.White;
            this.webBrowser1.Location = new System.Drawing.Point(2, 59);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(780, 568);
            this.webBrowser1.TabIndex = 5;
            this.vToolTip.SetToolTip(this.webBrowser1, "");
            this.webBrowser1.Navigating += new System.EventHandler<System.Windows.Forms.WebBrowserNavigatingEventArgs>(this.webBrowser1_Navigating);
            // 
            // formRensaren
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(784, 629);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainRensaren;
            this.MinimumSize = new System.Drawing.Size(800, 500);
            this.Name = "formRensaren";
            this.NomDeSauveGarde = "Fenêtre principal";
            this.ShowInTaskbar = true;
            this.Text = "-";
            this.vToolTip.SetToolTip(this, "");
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formRensaren_FormClosed);
            this.Load += new System.EventHandler(this.formRensaren_Load);
            this.Shown += new System.EventHandler(this.formRensaren_Shown);
            this.Move += new System.EventHandler(this.formRensaren_Move);
            this.Resize += new System.EventHandler(this.formRensaren_Resize);
            this.panel1.ResumeLayout(false);
            this.vGroupBoxIPS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vPBIPSWaiter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vPVIPSError)).EndInit();
            this.vGroupConnect.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DiodeRepSecure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DiodeRepLink)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Replicateur
        /// <summary>
        /// Subscribes to the replicator's link, service, certificate, mode, notification and
        /// parameter events; isolated mode and school mode changes share one handler. Store and
        /// definition changes are reloaded in jobs started with BeginExecute.
        /// </summary>
        private void InitReplicateurLink()
        {
            SGBDM.Replicateur.LinkStatusChange += new RepClientEventHandler(Replicateur_LinkStatusChange);
            SGBDM.Replicateur.ServiceStateChange += new RepClientEventHandler(Replicateur_ServiceStateChange);
            SGBDM.Replicateur.CertificateApprove += new RepStream.CertificateApproveEventHandler(Replicateur_CertificateApprove);
            SGBDM.Replicateur.IsolationModeChanged += new RepClientEventHandler(Replicateur_IsolationModeChanged);
            SGBDM.Replicateur.ModeEcoleCaisseChanged += new RepClientEventHandler(Replicateur_IsolationModeChanged);
            SGBDM.Replicateur.ProgressMessageNotification += new RepStream.ProgressMessageNotificationEventHandler(Replicateur_ProgressMessageNotification);
            SGBDM.Replicateur.MessageNotification += new RepStream.MessageNotificationEventHandler(Replicateur_MessageNotification);
            SGBDM.Replicateur.UserParamsChanged += new RepStream.UserParamsChangedEventHandler(Replicateur_UserParamsChanged);
            SGBDM.Replicateur.BaseChanged += delegate(RepStream Source)
            {
                Traitment T = new Traitment();
                T.OnDo(delegate(Traitment source, ProgressStats data)
                {
                    SGBDM.Magasins = InfosMagasin.CreateFromBase(source, SGBDM.ListeConnexions, new FrontEndFilterComponent());
                });
                T.BeginExecute(this);
            };
            SGBDM.Replicateur.DefinitionsChanged += delegate(RepStream Source, RepStream.DefinitionsChangedEventArgs Args)
            {
                Traitment T = new Traitment();
                T.OnDo(delegate(Traitment source, ProgressStats data)
                {
                    MetierDefinitions.LoadBrowseDefinition(new ContexteFrontEnd(source));
                });
                T.BeginExecute(this);
            };
        }

        /// <summary>
        /// The config's ignore or register flag approves the certificate outright; otherwise
        /// approval comes from RepStream.LookValidatedCertificate.
        /// </summary>
        void Replicateur_CertificateApprove(RepStream Source, X509Certificate2 Certificate, OpenConfig Config, ref bool Approved)
        {
            if (Config.ignore_certificate || Config.register_certificate)
            {
                Approved = true;
                return;
            }
            Approved = RepStream.LookValidatedCertificate(Certificate);
        }

        /// <summary>
        /// Set when the server reports changed parameters; vParamLecture_Tick performs the reload
        /// once and clears it.
        /// </summary>
        private bool _paramsReloadPending = false;

        /// <summary>
        /// Marshalled to the UI thread, where the flag is set and the reload timer is stopped and
        /// started again.
        /// </summary>
        void Replicateur_UserParamsChanged(RepStream Source, RepStream.UserParamsChangedEventArgs Args)
        {
            BeginInvoke(new System.Threading.ThreadStart(() =>
            {
                _paramsReloadPending = true;
                vParamLecture.Stop();
                vParamLecture.Start();
            }));
        }

        /// <summary>
        /// Performs the reload. It stops the timer and reloads parameters; then, if the user has a
        /// profile, it runs forced filters and parameters again in a background job whose
        /// completion calls ApplyOptions. The designer's vParamLecture_Tick, with a capital P, is
        /// what calls this method.
        /// </summary>
        private void vparamLecture_Tick(object sender, EventArgs e)
        {
            vParamLecture.Stop();
            try
            {
                RepStream currentStream = SGBDM.Replicateur;
                if (currentStream != null)
                {
                    LoadParams(new ProgressTraitment(), currentStream);

                    RepMessaging.RepConnectedUser user = currentStream.CurrentUser;
                    if (user != null && user.No_Profil != "")
                    {
                        Traitment tt = new Traitment();
                        tt.TraitmentProc += ((src, stats) =>
                        {
                            try
                            {
                                if (user != null && user.No_Profil != "")
                                {
                                    ReloadForcedFilters(src, user.No_Profil);
                                }
                                LoadParams(tt, currentStream);
                            }
                            catch (Exception ex)
                            {
                                ULog.AppLog.Error(ex);
                            }
                        });
                        tt.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(ParamReload_TraitmentComplete);
                        tt.BeginExecute(FindForm());
                    }
                }
            }
            catch (Exception ex)
            {
                ULog.AppLog.Error(ex);
            }
        }

        /// <summary>
        /// The Error argument is not looked at; options are reapplied whenever this is called.
        /// </summary>
        private void ParamReload_TraitmentComplete(Traitment src, Exception Error, ref bool ExceptionHandled)
        {
            ApplyOptions();
        }

        /// <summary>
        /// Marshals to the UI thread, then refreshes title and theme, sets Drafting for isolated or
        /// school mode (ignoring failures such as parameters not yet loaded), and refreshes the
        /// link tooltip.
        /// </summary>
        void Replicateur_IsolationModeChanged(RepStream Replicateur)
        {
            BeginInvoke(new System.Threading.ThreadStart(Replicateur_IsolationModeChanged_Invoke));

        }

        void Replicateur_IsolationModeChanged_Invoke()
        {
            DisplayTitleName();
            try
            {
                Parametre.CurrentUser.Params.Drafting = SGBDM.Replicateur.CurrentService.IsolatedMode || SGBDM.Replicateur.CurrentService.ModeEcoleCaisse;
            }
            catch
            {
            }
            Handle_LinkRepStats(SGBDM.Replicateur, SGBDM.Replicateur.LinkState);
        }

        /// <summary>
        /// Notifications are shown on the UI thread as an alert lasting AlertDurationSec; an empty
        /// message is ignored.
        /// </summary>
        void Replicateur_MessageNotification(RepStream Source, RepStream.MessageNotificationEventArgs Args)
        {
            BeginInvoke(new RepStream.MessageNotificationEventHandler(MsgNotice), Source, Args);

        }

        void MsgNotice(RepStream Source, RepStream.MessageNotificationEventArgs Args)
        {
            if (Args.Message != "")
                new GeneralAlertWindow("", Args.Message, Parametre.CurrentUser.Params.Comportement.AlertDurationSec);
        }

        /// <summary>
        /// Closes every tracked progress window and clears the map; called when authentication is
        /// lost.
        /// </summary>
        private void CloseAllInProgress()
        {
            lock (_in_progressw)
            {
                foreach (string Key in _in_progressw.Keys)
                    _in_progressw[Key].Close();
                _in_progressw.Clear();
            }
        }

        void Replicateur_ProgressMessageNotification(RepStream Source, RepStream.ProgressMessageNotificationEventArgs Args)
        {
            BeginInvoke(new RepStream.ProgressMessageNotificationEventHandler(InProgressMsgNotice), Source, Args);
        }

        /// <summary>
        /// One window per first message line. A window is created only while progress is below 100,
        /// and its entry is dropped once progress passes 99, so a later notice with the same first
        /// line starts a new window. "Sync\nstep 1" at 40 creates one, "Sync\nstep 2" at 100
        /// updates it and removes the entry, and a first notice already at 100 shows nothing.
        /// </summary>
        void InProgressMsgNotice(RepStream Source, RepStream.ProgressMessageNotificationEventArgs Args)
        {
            lock (_in_progressw)
            {
                string key = Args.Message.Split("\n".ToCharArray())[0];
                ProgressAlertWindow progr = null;
                if (_in_progressw.ContainsKey(key))
                    progr = _in_progressw[key];

                if (progr == null && Args.Progression < 100)
                {
                    progr = new ProgressAlertWindow(Args.Message);
                    _in_progressw.Add(key, progr);
                }

                if (progr != null)
                {
                    progr.PercentMade = Args.Progression;
                    progr.ChangeMsg(Args.Message);
                    if (progr.PercentMade > 99)
                        _in_progressw.Remove(key);
                }
            }
        }

        /// <summary>
        /// Applies the stream's licence and rights, or none when the stream is null.
        /// </summary>
        private void Replicateur_RightsChanged(RepStream Replicateur)
        {
            if (Replicateur != null)
                ChangedRights(Replicateur.CurrentLicence, Replicateur.CurrentRights);
            else
                ChangedRights(null, null);
        }

        /// <summary>
        /// Rights go to plugins, the main menu, every managed window with its owned windows, and
        /// the tool bar; a failure is only a warning, so an update that stops partway leaves the
        /// session running.
        /// </summary>
        private void ChangedRights(IOLicence.IOLicence CurrentLicence, Rights CurrentRights)
        {
            try
            {
                PlugInManager.Attrib(CurrentLicence, CurrentRights);
                PluginMenuEntry.SecurityRecurCheckMenuItem(mainRensaren.MenuItems, CurrentLicence, CurrentRights);
                foreach (Form form in WindowsManager.Manager)
                    _DroitForm(form, CurrentLicence, CurrentRights);
                Construct_ToolBar();
            }
            catch (Exception e)
            {
                ULog.AppLog.Warning(e, "Erreur à l'application des droits à la volée");
            }
        }

        /// <summary>
        /// Recurses through owned windows, but only below VForm instances; a plain Form and
        /// anything it owns are skipped.
        /// </summary>
        private void _DroitForm(Form Form, IOLicence.IOLicence CurrentLicence, Rights CurrentRights)
        {
            if (Form is VForm)
            {
                if (((VForm)Form).MainMenu != null)
                    PluginMenuEntry.SecurityRecurCheckMenuItem(((VForm)Form).MainMenu.MenuItems, CurrentLicence, CurrentRights);
                foreach (Form Ownede in Form.OwnedForms)
                    _DroitForm(Ownede, CurrentLicence, CurrentRights);
            }
        }

        /// <summary>
        /// Uses Invoke, so the calling thread waits until the tooltip and diode are updated.
        /// </summary>
        void Replicateur_ServiceStateChange(RepStream Replicateur)
        {
            Invoke(new ThreadStart(() => { Handle_LinkRepStats(Replicateur, Replicateur.LinkState); }));
        }

        /// <summary>
        /// Ignored once the window is force-closing. When authentication is gone, database
        /// connections are closed, their URL cleared and progress windows closed, before the UI is
        /// updated synchronously; errors from Invoke are swallowed.
        /// </summary>
        void Replicateur_LinkStatusChange(RepStream Replicateur)
        {
            if (ForceClose)
                return;

            if ((Replicateur.LinkState & RepLinkStatus.LinkAuthentificated) == 0)
            {
                SGBDM.ListeConnexions.CloseConnections(new ProgressTraitment());
                SGBDM.ListeConnexions.DbURL = null;
                CloseAllInProgress();
            }

            try
            {
                if (!Disposing)
                    Invoke(new ThreadStart(UpdateReplicateurThings));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the security diode: grey with "Aucune liaison" when not connected, green when the
        /// cipher strength bit is set, orange otherwise. The tooltip adds whether the remote site
        /// is authenticated and by which issuer; the network wording depends on LinkNetworkSecure
        /// read from the stream's current state, not from Status.
        /// </summary>
        void Handle_LinkQuality(RepStream Replicateur, RepLinkStatus Status)
        {
            if (ForceClose)
                return;

            string SecureString = "";
            if ((Status & RepLinkStatus.LinkConnect) == 0)
            {
                SecureString = LoadPack.Translate("Aucune liaison");
                _DiodeRepSecureImg = LoadPack.Images("circle_grey");
                DiodeRepSecure.Image = _DiodeRepSecureImg;
            }
            else
            {
                string Sertificate = LoadPack.Translate("\nSite distant non authentifié");
                if (Replicateur.ServiceCertificate != null)
                    Sertificate = LoadPack.StringFormat("\nSite distant authentifié par {0}", X509Utils.GetCertIssuerName(Replicateur.ServiceCertificate));

                if ((Status & RepLinkStatus.LinkCipherStrengh) > 0)
                {
                    _DiodeRepSecureImg = LoadPack.Images("circle_green");
                    DiodeRepSecure.Image = _DiodeRepSecureImg;
                    if ((Replicateur.LinkState & RepLinkStatus.LinkNetworkSecure) > 0)
                        SecureString = LoadPack.Translate("Liaison sécurisée sur réseau suspect" + Sertificate);
                    else
                        SecureString = LoadPack.Translate("Liaison sécurisée sur réseau sûr" + Sertificate);
                }
                else
                {
                    _DiodeRepSecureImg = LoadPack.Images("circle_orange");
                    DiodeRepSecure.Image = _DiodeRepSecureImg;
                    if ((Replicateur.LinkState & RepLinkStatus.LinkNetworkSecure) > 0)
                        SecureString = LoadPack.Translate("Liaison non sécurisée sur réseau suspect" + Sertificate);
                    else
                        SecureString = LoadPack.Translate("Liaison non sécurisée sur réseau sûr" + Sertificate);
                }
            }
            vToolTip.SetToolTip(DiodeRepSecure, SecureString);
        }

        /// <summary>
        /// The link diode turns orange when connected and grey otherwise; once authenticated,
        /// Handle_LinkRepStats replaces it with green or blue.
        /// </summary>
        void Handle_LinkConnection(RepStream Replicateur, RepLinkStatus Status)
        {
            if (ForceClose)
                return;

            if ((Status & RepLinkStatus.LinkConnect) > 0)
            {
                vToolTip.SetToolTip(DiodeRepLink, LoadPack.Translate("Liaison établie"));
                _DiodeRepLinkImg = LoadPack.Images("circle_orange");
            }
            else
            {
                vToolTip.SetToolTip(DiodeRepLink, LoadPack.Translate("Liaison déconnectée"));
                _DiodeRepLinkImg = LoadPack.Images("circle_grey");
            }
            DiodeRepLink.Image = _DiodeRepLinkImg;
        }

        /// <summary>
        /// Sets title, theme flags and the blink timer from the service mode. Normal mode stops
        /// blinking and restores the quality diode. Isolated mode wins over school mode when both
        /// are set, and each starts the blink and shows a warning. Without an authenticated
        /// service, the title falls back to "not connected" and blinking stops.
        /// </summary>
        void DisplayTitleName()
        {
            RepStream repStream = SGBDM.Replicateur;
            if (repStream != null && repStream.CurrentService != null && ((repStream.LinkState & RepLinkStatus.LinkAuthentificated) > 0))
            {
                ChangeAppTitle(repStream);
                if (!repStream.CurrentService.IsolatedMode && !repStream.CurrentService.ModeEcoleCaisse)
                {
                    ThemeForm.Isolation = false;
                    ThemeForm.ModeEcole = false;
                    timerIsolationMode.Stop();
                    Handle_LinkQuality(repStream, repStream.LinkState);
                    Params.AppliquerTheme();
                }
                else if (repStream.CurrentService.IsolatedMode)
                {
                    timerIsolationMode.Start();
                    ThemeForm.Isolation = true;
                    new GeneralAlertWindow("", LoadPack.Translate("Votre service est en mode isolé (test). Toutes les actions que vous allez entreprendre peuvent être annulées au retour en mode normal !"), Parametre.CurrentUser.Params.Comportement.AlertDurationSec);
                    Params.AppliquerTheme();
                }
                else if (repStream.CurrentService.ModeEcoleCaisse)
                {
                    timerIsolationMode.Start();
                    ThemeForm.ModeEcole = true;
                    new GeneralAlertWindow("", LoadPack.Translate("Votre service est en mode école. Toutes les ventes que vous allez entreprendre vont être annulées au retour en mode normal !"), Parametre.CurrentUser.Params.Comportement.AlertDurationSec);
                    Params.AppliquerTheme();
                }
            }
            else
            {
                ThemeForm.Isolation = false;
                timerIsolationMode.Stop();
                Handle_LinkQuality(repStream, repStream.LinkState);
                ChangeAppTitle(null);
                Params.AppliquerTheme();
            }
        }

        /// <summary>
        /// Sizes the top panel from ToolBarSize: above 32 it is the size plus 10 (48 gives 58),
        /// otherwise a fixed 48. _resizing blocks re-entry while the height changes, and each call
        /// marks a pending home-page reload once the list exists.
        /// </summary>
        private void ResizeWithToolBar()
        {
            if (_resizing)
                return;

            _resizing = true;

            try
            {
                int toolbarSize = Convert.ToInt32(Parametre.CurrentUser.Params.GetValue("ToolBarSize"));
                int spaceSize = 10;

                if (toolbarSize > 32)
                {
                    panel1.Height = toolbarSize + spaceSize;
                }
                else
                {
                    panel1.Height = 48;
                }
            }
            finally{
                _resizing = false;
            }
            if (_resize != null)
                _resize.Add(1);
        }

        private bool _resizing = false;

        /// <summary>
        /// Skipped in design mode; otherwise the base update runs before the tool bar and plugin
        /// titles are rebuilt.
        /// </summary>
        public override void UpdateIU(UserConfort UserConfort)
        {
            if (Params.DesignMode)
                return;
            base.UpdateIU(UserConfort);
            Construct_ToolBar();
            PlugInManager.RefreshTitles();
        }

        /// <summary>
        /// Rebuilds the tool bar from ToolBarCompo, a newline-separated list of plugin entry names,
        /// and only while authenticated. An entry is shown when it exists, the user holds at least
        /// one of its needed rights, it is a menu plugin and it supplies a button. An error on one
        /// entry is logged at DEBUG and the rest still load.
        /// </summary>
        private void Construct_ToolBar()
        {
            if (toolStripBox == null)
                return;
            toolStripBox.Items.Clear();
            try
            {
                SuspendLayout();
                ResizeWithToolBar();

                if (((SGBDM.Replicateur.LinkState) & RepLinkStatus.LinkAuthentificated) > 0)
                {
                    int toolbarSize = Convert.ToInt32(Parametre.CurrentUser.Params.GetValue("ToolBarSize"));
                    string[] stringParams = Parametre.CurrentUser.Params.GetString("ToolBarCompo").Split('\n');
                    foreach (string param in stringParams)
                        if (param != "")
                            try
                            {
                                PluginEntry plug = PlugInManager.GetPluginEntry(param);

                                if (plug != null)
                                {
                                    if (SGBDM.Replicateur.CurrentRights.ContainsAtLeastOne(plug.NeededRights))
                                    {
                                        if (plug is PluginMenuEntry)
                                        {
                                            VegaControl.VToolStripButton newItem = ((PluginMenuEntry)plug).GetToolStripItem(toolbarSize);
                                            if (newItem != null)
                                            {
                                                newItem.TextImageRelation = TextImageRelation.ImageAboveText;
                                                newItem.ImageScaling = ToolStripItemImageScaling.None;
                                                toolStripBox.Items.Add(newItem);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                ULog.AppLog.Log(LogLevel.DEBUG, e);
                            }
                }

            }
            finally
            {
                ResumeLayout();
            }
        }

        public void EnableNotify(bool Enable)
        {
            mainNotifyIcon.Visible = Enable;
        }

        /// <summary>
        /// Finds the button whose Tag is the plugin entry and sets its badge text, empty when Infos
        /// is null; only the first matching button is updated.
        /// </summary>
        private void RefreshToolBarPuces(PluginEntry PlugEntry, PluginEntry.CustomInfosEventArgs Infos)
        {
            foreach (ToolStripItem item in toolStripBox.Items)
                if (item.Tag == PlugEntry)
                {
                    ((VegaControl.VToolStripButton)item).PuceText = Infos == null ? "" : Infos.TextInfos;
                    item.Invalidate();
                    break;
                }
        }

        /// <summary>
        /// When authenticated, sets the link diode and tooltip from the propagation flags. Both
        /// receive and send give green; one or both missing gives blue with a matching label; no
        /// propagation or no state gives blue with "unreachable". Isolated or school mode overrides
        /// the label, and the site reads "name (host:port)" when an alias exists.
        /// </summary>
        void Handle_LinkRepStats(RepStream Replicateur, RepLinkStatus Status)
        {
            if (ForceClose)
                return;

            if ((Status & RepLinkStatus.LinkAuthentificated) > 0)
            {
                string StatusStr = LoadPack.Translate("En marche");
                RepMessaging.RepState CurrentServiceState = Replicateur.ServiceState;
                if (CurrentServiceState != null && CurrentServiceState.IsPropagating > 0)
                {
                    RepMessaging.RepState.PropagateWay PW = CurrentServiceState.IsPropagating;
                    // With Rec set and Snd missing the label is "Envoi des données seulement";
                    // with Snd set and Rec missing it is "Réception des données seulement".
                    if ((PW & RepMessaging.RepState.PropagateWay.Rec) == 0 || (PW & RepMessaging.RepState.PropagateWay.Snd) == 0)
                    {
                        _DiodeRepLinkImg = LoadPack.Images("circle_blue");
                        DiodeRepLink.Image = _DiodeRepLinkImg;

                        if ((PW & RepMessaging.RepState.PropagateWay.Rec) == 0 && (PW & RepMessaging.RepState.PropagateWay.Snd) == 0)
                            StatusStr = LoadPack.Translate("Arrêtée");
                        else if ((PW & RepMessaging.RepState.PropagateWay.Rec) > 0)
                            StatusStr = LoadPack.Translate("Envoi des données seulement");
                        else
                            StatusStr = LoadPack.Translate("Réception des données seulement");
                    }
                    else
                    {
                        _DiodeRepLinkImg = LoadPack.Images("circle_green");
                        DiodeRepLink.Image = _DiodeRepLinkImg;
                    }
                }
                else
                {
                    _DiodeRepLinkImg = LoadPack.Images("circle_blue");
                    DiodeRepLink.Image = _DiodeRepLinkImg;
                    StatusStr = LoadPack.Translate("Niveau supérieur injoignable!");
                }
                string SiteStr = Replicateur.CurrentService.HostName + ":" + Replicateur.Port.ToString();
                if (Replicateur.CurrentService.AliasName != "")
                    SiteStr = Replicateur.ServiceName + " (" + SiteStr + ")";

                if (Replicateur.CurrentService.IsolatedMode)
                    StatusStr = LoadPack.Translate("En mode isolé (mode test)!");
                if (Replicateur.CurrentService.ModeEcoleCaisse)
                    StatusStr = LoadPack.Translate("En mode école (caisse)!");

                vToolTip.SetToolTip(DiodeRepLink, LoadPack.StringFormat("Connecté sur {0}\navec un jeton de {1} en tant que {2}/{3}\n\nPropagation des données: {4}", SiteStr, Replicateur.CurrentToken.OriginalToken.Kind.ToString().ToLower(), TemplateObjet.API.FormatString.StylePrenom(Replicateur.CurrentUser.Name), Replicateur.CurrentUser.No_Profil, StatusStr));
            }
        }
        
        /// <summary>
        /// The authenticated branch applies rights and logs, resumes the user's windows, launches
        /// the profile's start plugin, refreshes title and cache, and warns about licence expiry.
        /// The other branch clears the session state and, for a broken link, offers to reconnect.
        /// </summary>
        void Handle_LinkAuthentification(RepStream Replicateur, RepLinkStatus Status)
        {
            if (ForceClose)
                return;

            if ((Status & RepLinkStatus.LinkAuthentificated) > 0 && Replicateur.CurrentToken != null)
            {
                vGroupConnect.Text = Replicateur.CurrentUser.ProfilToken.ToString();
                Handle_LinkRepStats(Replicateur, Status);

                ChangedRights(Replicateur.CurrentLicence, Replicateur.CurrentRights);

                // On gère les logs
                UpdateLogsLayer();

                WindowsManager.Manager.ResumeAllWindows(Replicateur.CurrentUser.Name.ToLower());

                if (Replicateur.CurrentUser.StartPlugin != "")
                {
                    PluginEntry entry = PlugInManager.GetPluginEntry(Replicateur.CurrentUser.StartPlugin);
                    if (entry != null)
                    {
                        if (entry.IsDirectLaunchable())
                            entry.Launch();
                    }
                    else
                    {
                        ULog.AppLog.Warning(new UEG_Exception((uint)ErrorCode.ERR_GO_STARTPLUG, Replicateur.CurrentUser.StartPlugin));
                    }
                }

                PlugInManager.NewSessionStarted();

                DisplayTitleName();
                UCache.GlobalCache.InvalidateAll();

                {
                    // After the expiry date, a 15 day grace is counted against today's date: a
                    // licence that expired at midnight 5 days ago gives expiration plus 15 days,
                    // 10 days from today, so 10 is shown.
                    DateTime expiration = Replicateur.CurrentLicence.GetExpirationDate();
                    if (expiration < DateTime.Now)
                    {
                        TimeSpan outTime = new TimeSpan((expiration.AddDays(15)).Ticks - DateTime.Now.Date.Ticks);
                        MessageBox.Show(FindForm(), LoadPack.StringFormat("Attention il ne vous reste plus que {0} jour(s) pour renouveler votre licence. Passé ce délai vous ne pourrez plus utiliser Rensaren", outTime.Days), LoadPack.Translate("Licence bientôt expirée !"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                // reset du nom du magasin
                _cacheMagName = "";

                DisplayTitleName();

                vGroupConnect.Text = LoadPack.Translate("Connexion");
                ChangedRights(null, null);
                UCache.GlobalCache.InvalidateAll();


                ApplyOptions();

                // With a break reason, the last user's windows are suspended under that user's
                // name, which ResumeAllWindows uses on the next login. With auto-reconnect the
                // saved password is reused or asked for, and an empty password opens the normal
                // connection dialog instead. A plain logout suspends and closes the deactivated
                // windows.
                if (Replicateur.BrokeReason != RepBrokeReason.NoBroke)
                {
                    string Message = EnumDescription.ReturnDescription(Replicateur.BrokeReason);
                    WindowsManager.Manager.SuspendAllWindows(Replicateur.LastAuthentificatedUser.Name.ToLower());

                    if (Parametre.CurrentUser.Params.GetBool("ParamsRepAutoReconnect"))
                    {
                        if (MessageBox.Show(this, Message + '\n' + LoadPack.Translate("Souhaitez-vous vous reconnecter avec le même profil ?"), LoadPack.Translate("Déconnecté(e)!"), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                        {
                            String mdp = Replicateur.LastPassword;
                            if (mdp == "")
                            {
                                Utilitaires.SaisieMdP Saisie = new Utilitaires.SaisieMdP ();
                                Saisie.Profil = Replicateur.LastAuthentificatedUser.Name;
                                Saisie.StartPosition = FormStartPosition.CenterScreen;
                                string ProfilIcon = Replicateur.LastAuthentificatedUser.ProfilIcon;
                                if (ProfilIcon != "")
                                    Saisie.ProfilImg = StringSQL.ImgFromBase64(ProfilIcon);

                                Saisie.ShowDialog(this);
                                mdp = Saisie.mdp.Trim();
                            }
                            
                            if (mdp == "")
                            {
                                vButtonSession_Click(this, EventArgs.Empty);
                                return;
                            }

                            ConnectionUtilisateur.Connect(this, Replicateur.Host, Replicateur.Port, Replicateur.LastAuthentificatedUser.Name, mdp);
                        }
                        else
                            vButtonSession_Click(this, EventArgs.Empty);
                    }
                    else
                    {
                        ULog.AppLog.Error(new Exception(Message));
                        vButtonSession_Click(this, EventArgs.Empty);
                    }
                }
                else
                {
                    WindowsManager.Manager.SuspendAllWindows("");
                    WindowsManager.Manager.CloseAllDesactivatedWindows();
                }
            }
        }

        /// <summary>
        /// Starts at zero, so the first update treats every set bit as changed.
        /// </summary>
        private RepLinkStatus _LastLinkStatus;

        /// <summary>
        /// XOR of the current and last link bits keeps only the changed ones: from Connect to
        /// Connect|Authentificated only the authentication handler runs, and from 0 to Connect both
        /// the quality and connection handlers run. The stored state is read again from the
        /// replicator at the end, and layout is suspended during the updates.
        /// </summary>
        private void UpdateReplicateurThings()
        {
            RepStream Link = SGBDM.Replicateur;
            // on lit l'état des liens
            RepLinkStatus Status = Link.LinkState;
            if (Status == _LastLinkStatus)
                return;

            RepLinkStatus LastLinkStatus = Status ^ _LastLinkStatus;
            try
            {
                SuspendLayout();

                // on gère le lien sécurisé
                if ((LastLinkStatus & RepLinkStatus.LinkConnect) > 0 || (LastLinkStatus & RepLinkStatus.LinkCipherStrengh) > 0)
                    Handle_LinkQuality(Link, Status);

                // on gère la connection
                if ((LastLinkStatus & RepLinkStatus.LinkConnect) > 0)
                    Handle_LinkConnection(Link, Status);

                if ((LastLinkStatus & RepLinkStatus.LinkAuthentificated) > 0)
                    Handle_LinkAuthentification(Link, Status);

                // Gestion du statut du lien de liaison
                _LastLinkStatus = SGBDM.Replicateur.LinkState;
            }
            catch (Exception e)
            {
                ULog.AppLog.Error(e);
            }
            finally
            {
                ResumeLayout();
            }
        }
        #endregion
        #region Gestion de la conformité NF525

        /// <summary>
        /// Mirrors ParamsVegaLogsIntoWindows; set in UpdateLogsLayer.
        /// </summary>
        bool _LogsIntoWin = false;

        /// <summary>
        /// Called for each log line from any thread. AUDIT lines and lines marked Propagate are
        /// queued to the replicator; with window logging on, lines go to LogWindow; lines at ERROR
        /// or above, AUDIT excepted, open a modal ErrorWindow. UI work runs directly on the form's
        /// thread and through BeginInvoke otherwise, and nothing is shown once ForceClose is set.
        /// </summary>
        private void __LogsCallback(LogLine logLine)
        {
            if (ForceClose)
                return;

            if (logLine.Level == LogLevel.AUDIT || logLine.Log.Propagate)
                SGBDM.Replicateur.QueueLogs(logLine.LogLineEncoded);

            if (_LogsIntoWin)
            {
                if (Thread.CurrentThread == __GraphicThread)
                {
                    if (!ForceClose)
                        LogWindow.Log(logLine);
                }
                else
                {
                    BeginInvoke(new ThreadStart(() =>
                    {
                        if (!ForceClose)
                            LogWindow.Log(logLine);
                    }));
                }
            }

            if (logLine.Level != LogLevel.AUDIT && logLine.Level >= LogLevel.ERROR)
            {
                if (Thread.CurrentThread == __GraphicThread)
                {
                    if (!ForceClose)
                        new ErrorWindow() { Line = logLine }.ShowDialog();
                }
                else
                {
                    BeginInvoke(new ThreadStart(() =>
                    {
                        if (!ForceClose)
                            new ErrorWindow() { Line = logLine }.ShowDialog();
                    }));
                }
            }
        }

        /// <summary>
        /// Reapplies log settings from parameters: debug mode, window logging, and disk logging
        /// into the configured path or ./logs, with null passed to Init when disk logging is off.
        /// The callback is attached again each time; an Init failure is logged, not thrown.
        /// </summary>
        public void UpdateLogsLayer()
        {
            // Selon le mode de débug choisi dans le paramétrage du logiciel
            ULog.AppLog.LogSystem.DebugMode = Parametre.CurrentUser.Params.GetBool("ParamsVegaLogsDebug");

            // S'il n'y a pas de nom spécifié on utilise nom de répertoire par défaut
            string filename = Parametre.CurrentUser.Params.GetString("ParamsVegaLogsDiskFilename");
            if (filename == "" || filename == null)
                filename = Environment.CurrentDirectory + Path.DirectorySeparatorChar + "logs";

            _LogsIntoWin = Parametre.CurrentUser.Params.GetBool("ParamsVegaLogsIntoWindows");

            ULog.AppLog.LogSystem.LogsCallback = new ULogSystem.ULogCallbackHandler(__LogsCallback);
            try
            {
                ULog.AppLog.LogSystem.Init(Parametre.CurrentUser.Params.GetBool("ParamsVegaLogsIntoDisk") ? filename : null, LogLevel.INFO);
            }
            catch (Exception e)
            {
                ULog.AppLog.Error(e, "Erreur à l'enregistrement des journaux sur {0}", filename);
            }
        }
        #endregion
        
        #region Gestion communes des options

        #region Evénements de la fenêtre
        /// <summary>
        /// Shows the remote certificate in the standard certificate dialog when one is present.
        /// </summary>
        private void DiodeRepSecure_DoubleClick(object sender, EventArgs e)
        {
            if (SGBDM.Replicateur != null)
            {
                if (SGBDM.Replicateur.ServiceCertificate != null)
                    X509Certificate2UI.DisplayCertificate(SGBDM.Replicateur.ServiceCertificate);
            }
        }

        /// <summary>
        /// Sends a control packet from a background job; PauseRep_TraitmentProc takes the packet
        /// back from ContextData.
        /// </summary>
        private void _sendCtrlRep(NetworkLayer.Comm.VNWPacket Packet)
        {
            Traitment Trait = new Traitment();

            Trait.Title = LoadPack.Translate("Contrôle de la réplication");
            Trait.TraitmentProc += new Traitment.TraitmentEventHandler(PauseRep_TraitmentProc);
            Trait.ContextData = Packet;
            Trait.BeginExecute(this);
        }

        private void PauseRep_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            SGBDM.Replicateur.Send(Source, (NetworkLayer.Comm.VNWPacket)Source.ContextData);
        }


        #endregion

        #endregion

        #region Minuteur anti timeout

        /// <summary>
        /// On the first tick the splash is closed and the interval moves from 5 to 30 seconds.
        /// While authenticated, a PING is sent unless one is pending, and the link is closed with
        /// IdleTimeout when an idle limit is set, inactivity in minutes has reached it, and
        /// ShouldSuspendIdleCheckCounter is 0.
        /// </summary>
        private void timerRepAntiTimeOut_Tick(object sender, EventArgs e)
        {
            if (_splashWindows != null)
            {
                _splashWindows.Close();
                _splashWindows = null;
                timerRepAntiTimeOut.Interval = 30000;
            }

            RepStream rep = SGBDM.Replicateur;

            if (rep != null && ((rep.LinkState & RepLinkStatus.LinkAuthentificated) > 0))
            {
                TimeSpan mnUnused = ComputerShutterDown.GetUserInactivity();

                if (!_requestingPING)
                {
                    _requestingPING = true;
                    
                    Traitment trait = new Traitment(LoadPack.Translate("Notification d'utilisation"));
                    // The idle limit in minutes converted to milliseconds: a 15 minute limit gives
                    // 900000.
                    trait.QuietTime = 60000 * Parametre.CurrentUser.Params.Comportement.IdleMaxTime;
                    trait.TraitmentProc += new Traitment.TraitmentEventHandler(PingTraitment_TraitmentProc);
                    trait.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(PingTraitment_TraitmentComplete);
                    trait.BeginExecute(this);
                }
                
                if (Parametre.CurrentUser.Params.Comportement.IdleMaxTime > 0 &&  (mnUnused.TotalMinutes >= Parametre.CurrentUser.Params.Comportement.IdleMaxTime && rep.ShouldSuspendIdleCheckCounter == 0))
                {
                    rep.Close(RepBrokeReason.IdleTimeout);
                }
            }
        }
        
        /// <summary>
        /// Prevents overlapping pings; cleared when the ping job completes, and send errors are
        /// caught inside the job.
        /// </summary>
        private bool _requestingPING = false;

        private void PingTraitment_TraitmentProc(Traitment Source, TemplateObjet.ProgressStats Stats)
        {
            try
            {
                SGBDM.Replicateur.Send(Source, "PING");
            }
            catch
            {
            }
        }

        private void PingTraitment_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            _requestingPING = false;
        }
        #endregion

        #region Timer IPS

        /// <summary>
        /// Hides the waiting icon 2 seconds after STOP_PUSH unless a new push has started, then
        /// stops until the next STOP_PUSH.
        /// </summary>
        private void timerIPSwaiter_Tick(object sender, EventArgs e)
        {
            if (!_WaiterIPS)
                vPBIPSWaiter.Visible = false;
            timerIPSwaiter.Stop();
        }

        #endregion

        #region Evenements liés à la fermeture
        /// <summary>
        /// The three handlers are called with an empty status so diodes, title and session box
        /// start disconnected, and the authentication handler also applies options. A UEG_Exception
        /// from the prerequisite check closes the form; any other exception there is only a
        /// warning.
        /// </summary>
        private void formRensaren_Load(object sender, EventArgs e)
        {
            try
            {
                Handle_LinkQuality(SGBDM.Replicateur, default(RepLinkStatus));
                Handle_LinkConnection(SGBDM.Replicateur, default(RepLinkStatus));
                Handle_LinkAuthentification(SGBDM.Replicateur, default(RepLinkStatus));

                UpdateLogsLayer();
                ULog.AppLog.Info("Démarrage {0} ...", LoadPack.ProductName);

                try
                {
                    RepStream.CheckPreRequisite(0);
                }
                catch (UEG_Exception uegError)
                {
                    ULog.AppLog.Critical(uegError, "Erreur à la vérification des prérequis !");
                    Close();
                    return;
                }
                catch (Exception warnError)
                {
                    ULog.AppLog.Warning(warnError, "Erreur à la vérification des prérequis !");
                }
            }
            catch (Exception startError)
            {
                ULog.AppLog.Critical(startError, "Erreur au démarrage");
            }
        }

        /// <summary>
        /// Cleanup runs only when ForceClose is set: the running display job is cancelled, window
        /// positions and comfort settings are saved and cleared, and the replicator is closed with
        /// errors ignored. A close without ForceClose does nothing here.
        /// </summary>
        private void formRensaren_Closing(object sender, CancelEventArgs e)
        {
            if (ForceClose)
            {
                // on annule les traitements en cours sur les afficheurs
                GestionAfficheur.AfficheurEnCours.SystemCancel();
                GestionAfficheur.AfficheurEnCours.EndExecute();
                if (Parametre.CurrentUser.ConfortParams != null)
                {
                    SauvePosForm();
                    Parametre.CurrentUser.ConfortParams.SauveXml();
                    Parametre.CurrentUser.ConfortParams = null;
                }

                try
                {
                    SGBDM.Replicateur.Close();
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Event Click

        /// <summary>
        /// Opens the connection dialog owned by this window.
        /// </summary>
        private void vButtonSession_Click(object sender, EventArgs e)
        {
            ConnectionUtilisateur ConnUser = new ConnectionUtilisateur(this);
            this.AddOwnedForm(ConnUser);
            ConnUser.Show();
        }
        #endregion

        #region vérification de la présence des vc_redist

        /// <summary>
        /// Checks the registry for the Visual C++ runtime matching the process bitness (an
        /// IntPtr.Size of 8 means 64-bit) and, when it is missing, runs the bundled installer
        /// quietly. Then it connects from the command-line values, from the saved auto-connect
        /// parameters, or by opening the connection dialog.
        /// </summary>
        private void formRensaren_Shown(object sender, EventArgs e)
        {
            // Vérifie que le vcredist est bien installé
            string regKey = @"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\";
               
            string installer = "";
            if (IntPtr.Size == 8)//x64
            {
                regKey += "x64";
                installer = ".\\Firefox64\\vc_redist.x64.exe";
            }
            else//x86
            {
                regKey += "x86";
                installer = ".\\Firefox\\vc_redist.x86.exe";
            }
            RegistryKey subKeyFind = Registry.LocalMachine.OpenSubKey(regKey);
            
            // Si redist pas installe on ne peut pas savoir si la vc texte a bien ete installee.
            object installed = null;
            if (subKeyFind != null)
                installed = subKeyFind.GetValue("Installed");
            
            regKey = @"SOFTWARE\Microsoft\DevDiv\vc\Servicing\14.0\RuntimeAdditional\";
            RegistryKey subKeyFindText = Registry.LocalMachine.OpenSubKey(regKey);
            
            bool ShowInfo = true;
            object isInstalledText = null;
            if(subKeyFindText != null)
            {
                isInstalledText = subKeyFindText.GetValue("UpdateVersion");
                if (isInstalledText != null)
                {
                    // An UpdateVersion such as "14.0.24215" splits to "14", so ShowInfo becomes
                    // false and no install is attempted.
                    ShowInfo = (Convert.ToString(isInstalledText).Split('.')[0]!="14");
                }
            }

            if (subKeyFind != null)
                subKeyFind.Close();
            if (subKeyFindText != null)
                subKeyFindText.Close();
            
            // Installs when Installed is missing or not 1 and ShowInfo is still true.
            if( ((installed == null || Convert.ToInt32(installed)!=1)) && ShowInfo)
            {
                MessageBox.Show(FindForm(),"Il manque un composant sur votre machine. Le programme va l'installer\nSi nécessaire, cliquer sur le BOUCLIER dans la barre de tâche et sur \"OUI\"","",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                Process installerProcess = new Process();
                ProcessStartInfo installerProcessInfo = new ProcessStartInfo();
                
                installerProcessInfo.FileName = installer;
                installerProcessInfo.UseShellExecute = false;
                installerProcessInfo.CreateNoWindow = true;
                installerProcessInfo.WindowStyle = ProcessWindowStyle.Maximized;
                installerProcessInfo.Arguments = "/q";
                installerProcess.StartInfo = installerProcessInfo;
                installerProcess.Start();
                // WaitForExit blocks the UI thread until the installer finishes, so the connection
                // below starts only afterwards.
                installerProcess.WaitForExit();
            }

            if (_AutoConnectURL != null)
            {
                // A port of 0 means none was given on the command line, and 3000 is used.
                int connPort = 3000;
                if (_AutoConnectURL.Port > 0)
                    connPort = _AutoConnectURL.Port;

                ConnectionUtilisateur.Connect(this, _AutoConnectURL.Host, connPort, _AutoConnectURL.User, _AutoConnectURL.Password);
            }
            else
            {
                if (Parametre.CurrentUser.Params.GetBool("ParamsAutoConnect"))
                    ConnectionUtilisateur.Connect(this, Parametre.CurrentUser.Params.GetString("ParamsRepLinkHost"), (short)Convert.ToUInt16(Parametre.CurrentUser.Params.GetString("ParamsRepLinkPort")), Parametre.CurrentUser.Params.GetString("ParamsAutoConnectProfil").ToLower(), Parametre.CurrentUser.Params.GetString("ParamsAutoConnectPassword"));
                else
                    new ConnectionUtilisateur().ShowOwned(this);
            }
        }

        /// <summary>
        /// Acts only when the database is on this machine and its version is older within the same
        /// major. If the setup file named by the download info is in the current folder,
        /// upgrade_db.exe is started with a wait-until of 22:00:00 on today's UTC date, written
        /// unpadded as year-month-day-22-00-00 (month 3 as "3"); otherwise the setup is downloaded
        /// in a background job. Each path returns false, errors included.
        /// </summary>
        private bool _CheckDbVersion(ProgressTraitment Traitment)
        {
            if (SGBDM.ListeConnexions.Version_Actuelle.Major == SGBDM.ListeConnexions.Version_A_Avoir.Major && SGBDM.ListeConnexions.Version_Actuelle < SGBDM.ListeConnexions.Version_A_Avoir && VNWNetworks.IsLocalMachine(SGBDM.ListeConnexions.DbURL.Host))
            {
                try
                {
                    HttpFileInfos hfi = HttpClient.GetFileInfos(PostgreSqlDownloader.GetDownloadUrl());
                    
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + hfi.FileName))
                    {
                        Process p = new Process();
                        p.StartInfo = new ProcessStartInfo("upgrade_db.exe", string.Format("minor=1 wait-until={0}-{1}-{2}-22-00-00", DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day));
                        p.StartInfo.UseShellExecute = true;
                        p.Start();
                        return false;
                    }
                    else
                    {
                        Traitment downloadTrait = new Traitment();
                        downloadTrait.OnDo(delegate(Traitment source, ProgressStats stats)
                        {
                            PostgreSqlDownloader.DownloadLastPostgreSqlSetup(downloadTrait, Directory.GetCurrentDirectory());
                        });
                        downloadTrait.BeginExecute(FindForm());
                    }

                    return false;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Double-clicking the tray icon toggles the window's visibility.
        /// </summary>
        private void mainNotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            Visible = !Visible;
        }

        /// <summary>
        /// Grants full control on the folder to the named account; _CreateDir catches
        /// IdentityNotMappedException from this call to try the next name.
        /// </summary>
        private void _DirectoryAddSecurity(string Directory, string User)
        {
            OsVersionHelper.AddDirectorySecurity(Directory, User, FileSystemRights.FullControl, AccessControlType.Allow);
        }

        /// <summary>
        /// The tray menu is rebuilt from plugins and filtered by the current licence and rights
        /// each time it opens.
        /// </summary>
        void ContextMenu_Popup(object sender, EventArgs e)
        {
            RepStream rep = SGBDM.Replicateur;
            PluginMenuEntry.GetGeneralContextMenu(PlugInManager, mainNotifyIcon.ContextMenu.MenuItems);
            PluginMenuEntry.SecurityRecurCheckMenuItem(mainNotifyIcon.ContextMenu.MenuItems, rep.CurrentLicence, rep.CurrentRights);
        }

        /// <summary>
        /// Ticks every second in isolated or school mode and swaps both diodes between the red
        /// isolation image and their saved images, which makes them blink.
        /// </summary>
        private void timerIsolationMode_Tick(object sender, EventArgs e)
        {
            if (DiodeRepSecure.Image == _DiodeRepIsolation)
            {
                DiodeRepSecure.Image = _DiodeRepSecureImg;
                DiodeRepLink.Image = _DiodeRepLinkImg;
            }
            else
            {
                DiodeRepSecure.Image = _DiodeRepIsolation;
                DiodeRepLink.Image = _DiodeRepIsolation;
            }

        }

        /// <summary>
        /// Minimising is ignored, so the panel height and home page size are not recomputed for a
        /// minimised window.
        /// </summary>
        private void formRensaren_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
                return;
            ResizeWithToolBar();
        }

        /// <summary>
        /// Moves also mark a pending home-page reload once a session has started.
        /// </summary>
        private void formRensaren_Move(object sender, EventArgs e)
        {
            if (_resize != null)
                _resize.Add(1);

        }

        private void formRensaren_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Intercepts links from the home page. For "?ta=", the URL-decoded JSON after those 4
        /// characters is read; action "societe" opens the company record editor with the first
        /// reference, and navigation is cancelled for every "?ta=" link. For "?url=", the target is
        /// opened with the system handler, but only when it is an absolute http or https URI.
        /// </summary>
        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            var i = e.Url.AbsoluteUri.IndexOf("?ta=");
            if (i >= 0)
            {
                var sdc = SerializableJSON<ConnecteurWebFrom.DataCommandeUI>.LoadFromJSON(HttpUtility.UrlDecode(e.Url.AbsoluteUri.Substring(i + 4)));

                var action = sdc.Action;

                if (action == "societe")
                {
                    AppelModification("BaseSetup.ParamSocietesModif,BaseSetup", sdc.ActionRef[0]);
                }
                e.Cancel = true;
            }

            i = e.Url.AbsoluteUri.IndexOf("?url=");
            if (i >= 0)
            {
                Uri target;
                if (Uri.TryCreate(e.Url.AbsoluteUri.Substring(i + 5), UriKind.Absolute, out target) && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps))
                    System.Diagnostics.Process.Start(target.AbsoluteUri);
            }
        }



        /// <summary>
        /// Creates the record template from a type name, opens its window owned by this form, and
        /// reloads the home page when that window closes with OK. An optional context is passed
        /// before the record is loaded by reference.
        /// </summary>
        void AppelModification(string Template, string reference, object Context = null)
        {
            IBrowseRecordFormTemplate RF = Activator.CreateInstance(Type.GetType(Template)) as IBrowseRecordFormTemplate;

            var F = RF.CreateRecordWindow(this.FindForm());

            F.Owner = this.FindForm();

            F.ApresParentReactive +=
                (object sender1, EventArgs e) =>
                {
                    if (F.DialogResult == DialogResult.OK)
                        AppelHome();
                };
            if (Context != null)
            {

                RF.SetBrowseContext(Context);

            }

            RF.LoadData(reference, false);
        }

        /// <summary>
        /// Runs every second. A pending parameter reload is done once and the timer started again,
        /// because vparamLecture_Tick stops it; pending size changes are cleared and the home page
        /// reloaded once.
        /// </summary>
        private void vParamLecture_Tick(object sender, EventArgs e)
        {
            if (_paramsReloadPending)
            {
                _paramsReloadPending = false;
                vparamLecture_Tick(sender, e);
                vParamLecture.Start();
            }
            if (_resize != null && _resize.Count > 0)
            {
                _resize.Clear();
                AppelHome();
            }
        }

        /// <summary>
        /// Parameterless delegate used with BeginInvoke for anonymous methods.
        /// </summary>
        private delegate void InvokeDelegate();
    }
}
