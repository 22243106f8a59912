using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;

namespace Rensaren.Utilitaires
{
    /// <summary>Demande le mot de passe d'un profil (reconnexion) ; mdp reste vide si l'utilisateur annule.</summary>
    public class SaisieMdP : VForm
    {
        public string mdp = "";

        private Label _Profil;
        private PictureBox _Image;
        private TextBox _Pass;

        public SaisieMdP()
        {
            _Image = new PictureBox { Location = new Point(12, 12), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom };
            _Profil = new Label { Location = new Point(72, 12), Size = new Size(220, 20) };
            _Pass = new TextBox { Location = new Point(72, 38), Size = new Size(220, 20), UseSystemPasswordChar = true, Name = "mdp" };
            Button ok = new Button { Text = LoadPack.Translate("&Valider"), Location = new Point(136, 72), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = LoadPack.Translate("&Annuler"), Location = new Point(217, 72), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _Image, _Profil, _Pass, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(304, 109);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Text = LoadPack.Translate("Mot de passe");
            FormClosed += delegate { mdp = DialogResult == DialogResult.OK ? _Pass.Text : ""; };
        }

        /// <summary>Nom du profil qui se reconnecte.</summary>
        public string Profil
        {
            get { return _Profil.Text; }
            set { _Profil.Text = value; }
        }

        public Image ProfilImg
        {
            get { return _Image.Image; }
            set { _Image.Image = value; }
        }
    }
}
