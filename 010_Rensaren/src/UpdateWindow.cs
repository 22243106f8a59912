using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using piu_Systeme.Parametre;

namespace Rensaren.Utilitaires
{
    /// <summary>Annonce qu'une version plus récente du poste est disponible sur le service, et la mise à jour déjà prévue s'il y en a une.</summary>
    public class UpdateWindow : VForm
    {
        public UpdateWindow(string ReleaseToInstall, ParamMajRensaren MajPrevue)
        {
            string texte = LoadPack.StringFormat("La version {0} est disponible sur le service (version installée : {1}).", ReleaseToInstall, LoadPack.ProductVersion);
            if (MajPrevue != null)
                texte += "\n" + (MajPrevue.DateWanted == DateTime.MaxValue
                    ? LoadPack.StringFormat("Mise à jour vers la version {0} prévue dès que possible.", MajPrevue.VersionWanted)
                    : LoadPack.StringFormat("Mise à jour vers la version {0} prévue le {1}.", MajPrevue.VersionWanted, MajPrevue.DateWanted.ToLocalTime()));
            Label message = new Label { Text = texte, Location = new Point(12, 12), Size = new Size(380, 60), Name = "message" };
            Button ok = new Button { Text = LoadPack.Translate("&Fermer"), Location = new Point(317, 80), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            ok.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { message, ok });
            AcceptButton = CancelButton = ok;
            ClientSize = new Size(404, 117);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Text = LoadPack.Translate("Mise à jour disponible");
        }
    }
}
