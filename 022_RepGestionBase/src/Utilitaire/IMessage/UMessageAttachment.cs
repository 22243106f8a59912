/*
 * Describes a file-backed attachment. Each factory ends with a file on disk in DataFilename, plus
 * a display name, a content type and a flag saying whether that file is to be deleted after
 * sending. CreateFromStream copies the stream to a temporary file and hands it to CreateFromFile,
 * and CreateFromLog writes recent log lines to a temporary file. Name is always stored with
 * invalid file-name characters replaced by '_', and AutodetectContentType reads its extension.
 * Size opens the file lazily and caches the length.
 */
using System;
using System.Collections.Generic;

using System.IO;

using LoadResources;

using logger;

using TemplateObjet;

namespace RepGestionBase.Utilitaire.IMessage
{
    /// <summary>
    ///     Représente une PJ à un message envoyé par messagerie, Notification rensaren, FTP, etc... ou autre à venir
    /// </summary>
    public class UMessageAttachment
    {
        private string _Name = "";

        private string _ContentType = "";

        private string _DataFilename = "";

        /// <summary>
        /// -1 marks the size as not yet read; Size replaces it with the file length on first
        /// access.
        /// </summary>
        private long _Size = -1;

        /// <summary>
        ///     Spécifie si Rensaren accepte la compression de cette pièce jointe
        ///     ------------------------------------------------------------------
        ///     ATTENTION :
        ///     1) si la taille de cette PJ est importante, ne mettez pas "isZippable" sinon vous consommez la RAM maxi
        ///     2) Ne faites pas de Zip pour JPG/JPEG
        ///     ------------------------------------------------------------------
        /// </summary>
        public bool IsZippable { get; set; }

        public string Name
        {
            get => _Name;
            set => _Name = TemplateObjet.API.FormatString.Replace(value, Path.GetInvalidFileNameChars(), '_');
        }

        public string ContentType
        {
            get => _ContentType;
            set => _ContentType = value;
        }

        public string DataFilename
        {
            get => _DataFilename;
            set => _DataFilename = value;
        }

        public long Size
        {
            get
            {
                // Reads the length once, so later changes to the file are not seen. A missing
                // DataFilename makes File.Open throw here.
                if (_Size < 0)
                {
                    using (Stream stream = File.Open(DataFilename, FileMode.Open, FileAccess.Read))
                    {
                        _Size = stream.Length;
                    }
                }

                return _Size;
            }
        }

        private bool _DeleteAfterSent;

        public bool DeleteAfterSent => _DeleteAfterSent;

        private bool _AutoName;

        /// <summary>
        /// True only when CreateFromFile took Name from the file path because no attachment name
        /// was given.
        /// </summary>
        public bool AutoName => _AutoName;

        public UMessageAttachment()
        {
            IsZippable = true;
        }

        /// <summary>
        /// _Size and _AutoName are not copied, so the clone reads the size again on first access
        /// and reports AutoName as false.
        /// </summary>
        public UMessageAttachment Clone()
        {
            return new UMessageAttachment
            {
                _Name = _Name,
                _ContentType = _ContentType,
                _DataFilename = _DataFilename,
                _DeleteAfterSent = _DeleteAfterSent,
                IsZippable = IsZippable
            };
        }

        public static UMessageAttachment CreateFromLog(
            ICancelable traitment,
            ULog log,
            string attachmentName = null
        )
        {
            return CreateFromLog(traitment, log.LogSystem, attachmentName: attachmentName, fromLogID: log.CtxLogId);
        }

        public static UMessageAttachment CreateFromLog(
            ICancelable traitment,
            ULogSystem logSystem,
            string fromCtxID = null,
            string fromLogID = null,
            string attachmentName = null
        )
        {
            // At least one identifier is required. When both are given, the context ID names the
            // file and both are passed to the log filter.
            if (fromLogID == null && fromCtxID == null)
            {
                throw new ArgumentException("Il manque un argument fromLogID ou fromCtxID");
            }

            var message = new UMessageAttachment();
            message.ContentType = "rensaren/log-alias";

            if (attachmentName == null || attachmentName == "")
            {
                if (fromCtxID != null)
                {
                    message.Name = LoadResources.LoadPack.StringFormat("journal-{0}.log", fromCtxID);
                }
                else
                {
                    message.Name = LoadResources.LoadPack.StringFormat("journal-{0}.log", fromLogID);
                }

                message._AutoName = false;
            }
            else
            {
                message.Name = attachmentName;
            }

            message._DeleteAfterSent = true;

            // The log is written to a fresh temporary file, which is why the attachment is flagged
            // for deletion after sending.
            message._DataFilename = Path.GetTempFileName();
            using (var outputFile = System.IO.File.CreateText(message._DataFilename))
            {
                // Visits log entries from the last 24 hours, in UTC, and writes each one on its
                // own line as local date, time, bracketed level and body.
                logSystem.OnLogFilesDo(traitment,
                    DateTime.UtcNow.AddDays(-1),
                    DateTime.UtcNow,
                    (ligne) =>
                    {
                        var local = ligne.Entry.Date.ToLocalTime();
                        outputFile.Write(local.ToShortDateString());
                        outputFile.Write(" ");
                        outputFile.Write(local.ToLongTimeString());
                        outputFile.Write(" [");
                        outputFile.Write(ligne.Entry.Level.ReturnDescription());
                        outputFile.Write("] ");
                        outputFile.WriteLine(ligne.Entry.LineBody);
                    },
                    new[] {logSystem.NUR},
                    fromLogID,
                    fromCtxID,
                    true);
            }

            return message;
        }

        public static UMessageAttachment CreateFromFile(
            string filename,
            string attachmentName = null,
            string contentType = null,
            bool deleteAfterSent = false
        )
        {
            var pj = new UMessageAttachment();

            if (attachmentName == null || attachmentName == "")
            {
                // Without an explicit name, the full path becomes the name with its separators
                // replaced by '_': for example "/tmp/a.pdf" gives "_tmp_a.pdf".
                pj.Name = filename;
                pj._AutoName = true;
            }
            else
            {
                pj.Name = attachmentName;
            }

            pj._ContentType = contentType;
            pj._DeleteAfterSent = deleteAfterSent;
            if (pj._ContentType == null || pj._ContentType == "")
            {
                // Detection runs on the already sanitized Name, so it must come after the Name
                // assignment above.
                pj._ContentType = pj.AutodetectContentType();
            }

            pj._DataFilename = filename;
            pj.IsZippable = true;
            return pj;
        }

        public string AutodetectContentType()
        {
            if (Name == "" || Name == null)
            {
                return "application/octet-stream";
            }

            // Uses the text after the last dot: "rapport.PDF" gives ".pdf" and application/pdf,
            // while "a.tar.gz" gives ".gz" and the octet-stream fallback.
            var extIndex = Name.LastIndexOf('.');
            if (extIndex >= 0)
            {
                switch (Name.Substring(extIndex).ToLower())
                {
                    case ".pdf":
                        return "application/pdf";
                    case ".zip":
                        return "application/zip";
                    case ".csv":
                    case ".txt":
                    case ".text":
                        return "text/plain";
                    case ".jpg":
                    case ".jpeg":
                        return "image/jpeg";
                    default:
                        return "application/octet-stream";
                }
            }

            return "application/octet-stream";
        }

        public static UMessageAttachment CreateFromStream(
            Stream stream,
            string attachmentName,
            string contentType = null
        )
        {
            var tmp = Path.GetTempFileName();
            using (Stream fix = File.OpenWrite(tmp))
            {
                // Copies from the stream's current position to its end; the caller's stream is not
                // closed here.
                stream.CopyTo(fix);
            }

            // The temporary copy belongs to the attachment, hence deleteAfterSent is true. If no
            // name is given, the temporary path becomes the name.
            return CreateFromFile(tmp, attachmentName, contentType, deleteAfterSent: true);
        }
    }
}
