using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AvForm;
using LienSGBDM;
using LoadResources;
using TemplateObjet;

namespace Rensaren
{
    /// <summary>
    /// Fenêtre de connexion au service de réplication (serveur, port, profil, mot de passe) ; Connect identifie
    /// sans fenêtre et rouvre celle-ci quand le service refuse.
    /// </summary>
    public class ConnectionUtilisateur : VForm
    {
        /// <summary>Port du service quand aucun n'est donné.</summary>
        public const int PortParDefaut = 3000;

        private readonly Form _Main;
        private TextBox _Host, _Port, _User, _Pass;
        private Label _Message;
        private Button _Ok, _Cancel;

        public ConnectionUtilisateur() : this(null) { }

        public ConnectionUtilisateur(Form Main)
        {
            _Main = Main;
            InitializeComponent();
            _Host.Text = SGBDM.Replicateur.Host;
            _Port.Text = (SGBDM.Replicateur.Port > 0 ? SGBDM.Replicateur.Port : PortParDefaut).ToString();
            if (SGBDM.Replicateur.LastAuthentificatedUser != null)
                _User.Text = SGBDM.Replicateur.LastAuthentificatedUser.Name;
        }

        /// <summary>Message affiché sous les champs (refus du service...).</summary>
        public string Message
        {
            get { return _Message.Text; }
            set { _Message.Text = value; }
        }

        /// <summary>Remplit les champs et lance l'identification comme le bouton Connexion.</summary>
        public void Login(string Host, int Port, string User, string Password)
        {
            _Host.Text = Host;
            _Port.Text = Port.ToString();
            _User.Text = User;
            _Pass.Text = Password;
            _Ok_Click(this, EventArgs.Empty);
        }

        private void _Ok_Click(object sender, EventArgs e)
        {
            int port;
            if (!int.TryParse(_Port.Text.Trim(), out port) || port <= 0)
            {
                Message = LoadPack.Translate("Port du service incorrect");
                return;
            }
            _Ok.Enabled = false;
            Message = LoadPack.Translate("Connexion en cours...");
            _Connect(this, _Host.Text.Trim(), port, _User.Text.Trim(), _Pass.Text, delegate (Exception Error)
            {
                _Ok.Enabled = true;
                if (Error == null)
                    Close();
                else
                {
                    Message = Error.Message;
                    _Pass.Text = "";
                    _Pass.Focus();
                }
            });
        }

        /// <summary>
        /// Identifie User sur le service Host:Port sans fenêtre ; si le service refuse, le message est montré et
        /// la fenêtre de connexion s'ouvre.
        /// </summary>
        public static void Connect(Form Form, string Host, int Port, string User, string Password)
        {
            _Connect(Form, Host, Port, User, Password, delegate (Exception Error)
            {
                if (Error == null)
                    return;
                ConnectionUtilisateur CU = new ConnectionUtilisateur(Form);
                CU._Host.Text = Host;
                CU._Port.Text = Port.ToString();
                CU._User.Text = User;
                CU.Message = Error.Message;
                CU.Show();
            });
        }

        /// <summary>L'identification passe sur un fil à part ; Done est appelé sur le fil de Form.</summary>
        private static void _Connect(Form Form, string Host, int Port, string User, string Password, Action<Exception> Done)
        {
            new Thread(delegate ()
            {
                Exception error = null;
                try
                {
                    SGBDM.Replicateur.Connect(new ProgressTraitment(), Host, Port, User, Password);
                }
                catch (Exception e)
                {
                    error = e;
                }
                if (Form != null && Form.IsHandleCreated && !Form.IsDisposed)
                    Form.BeginInvoke(Done, error);
            }) { IsBackground = true, Name = "Connexion" }.Start();
        }

        private void InitializeComponent()
        {
            _Host = new TextBox();
            _Port = new TextBox();
            _User = new TextBox();
            _Pass = new TextBox { UseSystemPasswordChar = true };
            _Message = new Label { ForeColor = Color.DarkRed, AutoSize = false, Size = new Size(300, 32), Location = new Point(12, 128) };
            _Ok = new Button { Text = LoadPack.Translate("&Connexion"), Location = new Point(156, 166), Size = new Size(75, 25) };
            _Cancel = new Button { Text = LoadPack.Translate("&Annuler"), Location = new Point(237, 166), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            string[] titres = { "Serveur", "Port", "Profil", "Mot de passe" };
            TextBox[] champs = { _Host, _Port, _User, _Pass };
            for (int i = 0; i < champs.Length; i++)
            {
                Controls.Add(new Label { Text = LoadPack.Translate(titres[i]), Location = new Point(12, 15 + i * 28), Size = new Size(100, 20) });
                champs[i].Location = new Point(112, 12 + i * 28);
                champs[i].Size = new Size(200, 20);
                champs[i].Name = titres[i];
                Controls.Add(champs[i]);
            }
            _Ok.Click += _Ok_Click;
            _Cancel.Click += delegate { Close(); };
            Controls.Add(_Message);
            Controls.Add(_Ok);
            Controls.Add(_Cancel);
            AcceptButton = _Ok;
            CancelButton = _Cancel;
            ClientSize = new Size(324, 203);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "ConnectionUtilisateur";
            Text = LoadPack.Translate("Connexion au service de réplication");
        }
    }
}
