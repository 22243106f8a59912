// Replaces the product's utilitaires library (not in this repository): a mail sent over SMTP as a long job, its end reported to Finish.
using System;
using System.Net.Mail;
using System.Windows.Forms;
using DesignProgress;
using LoadResources;

namespace utilitaires
{
    /// <summary>Envoi d'un courrier par le serveur SMTP Host, de la part de From (vide : l'expéditeur du message).</summary>
    public partial class SendInternetMail
    {
        public readonly string Host;
        public readonly string From;

        /// <summary>Fin de l'envoi (Error : l'échec), sur le fil de la fenêtre.</summary>
        public event Traitment.TraitmentCompleteEventHandler Finish;

        public SendInternetMail(string Host, string From)
        {
            this.Host = Host;
            this.From = From ?? "";
        }

        public void Send(Form Owner, MailMessage Message)
        {
            if (From != "") Message.From = new MailAddress(From);
            Traitment T = new Traitment(LoadPack.Translate("Envoi du courrier..."));
            T.TraitmentProc += delegate (Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                using (SmtpClient Client = new SmtpClient(Host))
                    Client.Send(Message);
            };
            T.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Finish != null) Finish(Source, Error, ref ExceptionHandled);
            };
            T.BeginExecute(Owner);
        }
    }
}
