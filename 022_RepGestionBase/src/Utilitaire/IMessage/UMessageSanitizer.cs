/*
 * Fills gaps in a message from defaults given at construction. Sanitize returns a copy in which an
 * empty subject, big body or attachment name takes those defaults. ConvertFrom builds a new
 * message from report-task arguments, turning the e-mail, recipient list, recipient number and FTP
 * or folder settings into recipient addresses.
 */
using TemplateObjet;

namespace RepGestionBase.Utilitaire.IMessage
{
    public class UMessageSanitizer
    {
        private string _Subject;
        private string _BigBody;
        private string _AttachmentName;

        public bool ProduceAttachment => _AttachmentName != null && _AttachmentName != "";

        public UMessageSanitizer(string subject, string bigBody=null,string smallBody=null,string attachmentName=null,bool produceBigAttachment= false)
        {
            _Subject = subject;
            _BigBody = bigBody;
            _AttachmentName = attachmentName;
        }

        public UMessageModele Sanitize(
            UMessageModele messageModele
        )
        {
            // An XML round trip gives a deep copy, so the caller's message is never modified; null
            // starts from a blank message.
            var res = messageModele == null ? new UMessageModele() : SerializableXml<UMessageModele>.LoadFromXML(messageModele.ToXml());


            if (res.Subject == null || res.Subject == "")
            {
                res.Subject = _Subject;
            }

            if (res.BigBody == null || res.BigBody == "")
            {
                res.BigBody = _BigBody;
            }

            if (res.AttachmentName == null || res.AttachmentName == "")
            {
                res.AttachmentName = _AttachmentName;
            }

            return res;
        }

        public UMessageModele ConvertFrom(RepGestionBase.Utilitaire.TacheCron.CronArgsReport args)
        {
            // Sanitize(null) yields a blank message that already carries the default subject, body
            // and attachment name.
            var res = Sanitize(null);

            if (args != null)
            {
                if (args.EmailSubject != null && args.EmailSubject != "")
                {
                    res.Subject = args.EmailSubject;
                }
                if (args.EmailAddress != null && args.EmailAddress != "")
                {
                    res.AddRecipient(args.EmailAddress);
                }
                if (args.Destinataires != null && args.Destinataires != "")
                {
                    res.AddRecipients(args.Destinataires);
                }
                if (args.NoDestinataire != null && args.NoDestinataire != "")
                {
                    res.AddRecipient("imsg://" + args.NoDestinataire);
                }
                if (args.FTP_URL != null)
                {
                    if (args.FTP_URL.Host != "")
                    {
                        res.AddRecipient(
                                        args.FTP_URL.Protocol + "://"
                                        + args.FTP_URL.User + ":"
                                        + args.FTP_URL.Password + "@"
                                        + args.FTP_URL.Host + ":"
                                        + args.FTP_URL.Port + "/"
                                        + args.FTP_URL.Path.Trim('/', '\\') + "/"
                                        );
                    }
                    else if (args.FTP_URL.Path != "")
                    {
                        res.AddRecipient("file://" + args.FTP_URL.Path.Trim('/', '\\') + "/");
                    }
                }

                // Always overwrites the default attachment name, even with an empty Name; a later
                // Sanitize call restores the default in that case.
                res.AttachmentName = args.Name;
            }

            return res;
        }
    }
}
