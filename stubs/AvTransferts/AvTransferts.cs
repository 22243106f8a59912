// Replaces the product's AvTransferts library (not in this repository): the entry of an FTP/SFTP destination and the recipients' list of a mail.
using System;
using System.Windows.Forms;
using NetworkLayer.Utilitaires;

namespace AvTransferts
{
    /// <summary>Destinataires d'un envoi, montrés dans un contrôle.</summary>
    public partial interface IMailDestinataires
    {
        void Init(Control Parent, string Destinataires, bool LectureSeule);
    }

    /// <summary>Saisie d'une adresse de transfert (ftp://utilisateur:mot de passe@hôte:port/chemin) : URL est nulle tant qu'elle ne se lit pas.</summary>
    public partial class FTPConfigurator : UserControl
    {
        private readonly TextBox _Adresse = new TextBox();

        public FTPConfigurator()
        {
            _Adresse.Dock = DockStyle.Top;
            Controls.Add(_Adresse);
            Height = _Adresse.Height;
        }

        public VNWURL URL
        {
            get
            {
                try { return _Adresse.Text.Trim() == "" ? null : VNWURL.FromString(_Adresse.Text.Trim()); }
                catch (FormatException) { return null; }
            }
            set { _Adresse.Text = value == null ? "" : value.ToString(true); }
        }
    }
}
