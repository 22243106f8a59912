// Additions for 011_galreTo and 021_mellaNia to the replacement of the product's piu_Systeme library (not in this repository): how a cron task hands the files it produced on.
using System.IO;
using NetworkLayer.Utilitaires;
using RepGestionBase;
using RepGestionBase.Utilitaire.IMessage;

namespace piu_Systeme.Utilitaire
{
    public abstract partial class CronTache
    {
        /// <summary>
        /// Dépose les fichiers produits (Fichiers, sous les noms Noms) sur le serveur FTP de URL, ou dans son dossier
        /// quand elle n'a pas d'hôte, puis les envoie en pièces jointes à Adresses (séparées par ';') s'il y en a.
        /// </summary>
        public void SendFiles(ContexteReplicateur ctx, VNWURL URL, string Adresses, string No_Profil, string Expediteur, string Sujet, string Corps, string[] Fichiers, string[] Noms, bool CorpsHTML, bool Compresser)
        {
            if (URL != null && URL.Host != "")
            {
                FtpClient Ftp = new FtpClient(ctx.Daemon.Config.Proxy) { URL = URL };
                Ftp.Login(ctx.ProgressTraitment);
                try
                {
                    for (int i = 0; i < Fichiers.Length; i++)
                        Ftp.Upload(ctx.ProgressTraitment, Fichiers[i], Noms[i]);
                }
                finally { Ftp.Close(); }
            }
            else if (URL != null && URL.Path != "")
            {
                Directory.CreateDirectory(URL.Path);
                for (int i = 0; i < Fichiers.Length; i++)
                    File.Copy(Fichiers[i], Path.Combine(URL.Path, Noms[i]), true);
            }
            if (string.IsNullOrEmpty(Adresses))
                return;
            ralrifen_Systeme.IMail.UMessage Message = new ralrifen_Systeme.IMail.UMessage { Subject = Sujet, BigBody = Corps, BigBodyIsHTML = CorpsHTML, ZipAttachement = Compresser };
            Message.AddRecipients(Adresses);
            for (int i = 0; i < Fichiers.Length; i++)
                Message.AddAttachment(UMessageAttachment.CreateFromFile(Fichiers[i], Noms[i]));
            Message.Send(ctx);
        }
    }
}
