/*
 * Wraps remote file transfer over FTP (through FtpWebRequest, with optional SSL and passive mode)
 * or SFTP (through an SSH.NET SftpClient) behind one set of methods. Most public operations check
 * the SSH flag and then either use the persistent SFTP session or build a fresh FTP request. The
 * URL setter turns the protocol scheme into the Passive, SSL and SSH flags and keeps host, port,
 * credentials and remote path in one shared URL object, from which GetUri builds every target
 * path. Uploads go to a temporary name, resume from whatever size that name already has, and are
 * renamed once complete. Downloads write to a local temporary file and retry with resume, and can
 * record jobs through ResumePoint so a later run can continue. Progress is reported through
 * events, and cancellation goes through the ProgressTraitment passed to each call, whose Canceling
 * event aborts the pending FTP request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Text.RegularExpressions;
using TemplateObjet;
using System.Globalization;
using Renci.SshNet;
using Renci.SshNet.Sftp;

namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// One instance keeps two pieces of connection state between calls: the lazily opened SFTP
    /// session and the most recent FtpWebRequest. The SFTP session is created and torn down under
    /// lock(this). The FTP request field is replaced by every CreateRequest call, so each FTP
    /// operation must finish with its request before the next one starts.
    /// </summary>
    public class FtpClient
    {
        /// <summary>
        /// Gestionnaire de connexion SFTP
        /// </summary>

        #region SFTP / SSL

        private SftpClient _SftpClient = null;
        #endregion
        #region Exceptions
        /// <summary>
        /// Exception lâchée en cas de dépassement de la capacité du service FTP
        /// </summary>
        public class ServiceFullException : Exception
        {
            /// <summary>
            /// Thrown by GetResponse when the server refuses the login with a NotLoggedIn status
            /// whose description mentions "maximum" or "full", so callers can tell a saturated
            /// server apart from bad credentials.
            /// </summary>
            public ServiceFullException() : base(LoadResources.LoadPack.Translate("Service FTP distant complet, connexion refusée !"))
            {
            }
        }
        #endregion

        /// <summary>
        /// When true, Upload and UploadFolder give in-progress files a ".TMP" name instead of
        /// ".uploading" when the remote name ends in "csv".
        /// </summary>
        private bool _TmpCSV = false;
        /// <summary>
        /// Must be set before an upload starts, because the temporary name is computed once per
        /// file at the start of the transfer.
        /// </summary>
        public bool TmpCSV
        {
            get { return _TmpCSV; }
            set { _TmpCSV = value; }
        }

        private string _ConnectionGroupName = null;
        /// <summary>
        /// The URL setter overwrites these flags from the protocol scheme, and the properties below
        /// can change them afterwards. The private constructor turns Passive and Binary on, so both
        /// are true unless changed.
        /// </summary>
        private bool _Passive = false;
        private bool _SSL = false;
        private bool _SSH = false;
        private bool _Binary = false;
        /// <summary>
        /// Held in seconds; CreateRequest and Download multiply it by 1000, so 60 gives a 60000 ms
        /// request, read/write and stream read timeout.
        /// </summary>
        private int _Timeout = 60;
        /// <summary>
        /// Replaced by every CreateRequest call. Upload reads it again after the data loop to fetch
        /// the final response, which is why no other request may be created in between.
        /// </summary>
        private FtpWebRequest _Request = null;
        /// <summary>
        /// Bytes per second of the last Download, computed from the remote size and the elapsed
        /// time in its finally block.
        /// </summary>
        private double _DownloadSpeed = 0.0;
        private TimeSpan _DownloadTime = new TimeSpan();
        private VNWURL _ConnectURL = new VNWURL();
        public object Tag = null;
        /// <summary>
        /// When set, CreateRequest assigns it to each FTP request. SFTP connections do not use it.
        /// </summary>
        public WebProxy WebProxy = null;
        public double DownloadSpeed { get { return _DownloadSpeed; } }
        public TimeSpan DownloadTime { get { return _DownloadTime; } }
        /// <summary>
        /// Délai de connexion FTP en secondes.
        /// </summary>
        public int TimeOut { get { return _Timeout; } set { _Timeout = value; } }

        /// <summary>
        /// URL de connexion
        /// </summary>
        public VNWURL URL
        {
            // Rebuilds the scheme from the flags on a copy, so the stored URL keeps its normalised
            // "ftp" protocol. For example, SSL with passive mode gives "pftps", and SSH gives
            // "sftp" whatever the other two flags are.
            get
            {
                VNWURL newURL = _ConnectURL.Clone();
                if(SSH)
                    newURL.Protocol = "sftp";
                else
                {
                    if (SSL) newURL.Protocol = "ftps";
                    else newURL.Protocol = "ftp";

                    // Passive mode is shown as a "p" prefix, the same convention the setter parses
                    // back.
                    if (Passive) newURL.Protocol = "p" + newURL.Protocol;
                }
                return newURL;
            }
            set
            {
                // Takes a copy so later changes to the caller's object cannot alter this client's
                // connection target.
                _ConnectURL = value.Clone();
                // Any scheme other than these five leaves the three flags as they were, so a
                // previous mode carries over.
                switch (_ConnectURL.Protocol)
                {
                    case "ftp":
                        _Passive = false;
                        _SSL = false;
                        _SSH = false;
                        break;

                    case "ftps":
                        _Passive = false;
                        _SSL = true;
                        _SSH = false;
                        break;
                    case "pftp":
                        _Passive = true;
                        _SSL = false;
                        _SSH = false;
                        break;

                    case "pftps":
                        _Passive = true;
                        _SSL = true;
                        _SSH = false;
                        break;
                    case "sftp":
                        _Passive = false;
                        _SSL = false;
                        _SSH = true;
                        break;
                }
                // A port of 0 means none was given: FTP and FTPS default to 21, and SFTP defaults
                // to 22.
                if (_ConnectURL.Port == 0 && !_SSH) _ConnectURL.Port = 21;
                else if (_ConnectURL.Port == 0 && _SSH) _ConnectURL.Port = 22;
                _ConnectURL.Protocol = "ftp";
            }
        }

        /// <summary>
        /// Chemin distant
        /// </summary>
        public string RemotePath
        {
            get { return _ConnectURL.Path; }
            set
            {
                // Normalises backslashes and drops one trailing slash, so "in\\daily\\" is stored
                // as "in/daily". GetUri adds the separator back when it builds a target.
                string Path = value.Replace("\\", "/");
                if (Path.Length > 0 && Path.EndsWith("/")) Path = Path.Substring(0, Path.Length - 1);
                _ConnectURL.Path = Path;
                
            }
        }

        /// <summary>
        /// Le nom du groupe d'Add-on servant à la connection (utilisé pour lister les séries FTP récentes un peu partout dans VisiBilan).
        /// </summary>
        public string ConnectionGroupName
        {
            get { return _ConnectionGroupName; }
            set { _ConnectionGroupName = value; }
        }

        /// <summary>
        /// Choix du protocole de transfert : Passif ou Actif (Passif par défaut)
        /// </summary>
        public bool Passive
        {
            get { return _Passive; }
            set { _Passive = value; }
        }

        /// <summary>
        /// Connexion SSH
        /// </summary>
        public bool SSH
        {
            get { return _SSH; }
            set { _SSH = value; }
        }

        /// <summary>
        /// Connexion avec encryptage SSL/TLS.
        /// </summary>
        public bool SSL
        {
            get { return _SSL; }
            set { _SSL = value; }
        }

        /// <summary>
        /// Choix du mode de transfert : Binaire ou ASCII (Binaire par défaut)
        /// </summary>
        public bool BinaryMode
        {
            get { return _Binary; }
            set { _Binary = value; }
        }

        /// <summary>
        /// Only reachable through the public constructor, which chains to it so that passive and
        /// binary transfer are the defaults.
        /// </summary>
        private FtpClient()
        {
            _Passive = true;
            _Binary = true;
        }

        /// <summary>
        /// A null proxy URL leaves WebProxy null, so FTP requests use the framework's default proxy
        /// handling.
        /// </summary>
        public FtpClient(VNWURL WebProxyURL) : this()
        {
            if (WebProxyURL != null) WebProxy = WebProxyURL.CreateProxyFromURL();
        }

        /// <summary>
        /// Gestionnaire de progression de téléchargement
        /// </summary>
        public delegate void DownloadProgressEventHandler(FtpClient Client, DownloadProgressEventArgs Args);
        /// <summary>
        /// Carries the integer percentage of one remote file. Download raises it only when the
        /// percentage changes, plus once at 100 at the end of each attempt.
        /// </summary>
        public class DownloadProgressEventArgs
        {
            public int PercentProgress = 0;
            public string RemoteFileName = "";

            public DownloadProgressEventArgs(string RemoteFile, int Progress)
            {
                PercentProgress = Progress;
                RemoteFileName = RemoteFile;
            }
        }
        /// <summary>
        /// Gestionnaire de progression d'envoi
        /// </summary>
        public delegate void UploadProgressEventHandler(FtpClient Client, UploadProgressEventArgs Args);
        /// <summary>
        /// Besides the percentage, it holds the byte totals and the size of the last block written,
        /// so handlers of the precise event can compute their own rates.
        /// </summary>
        public class UploadProgressEventArgs
        {
            public int PercentProgress = 0;
            public long TotalFilesSize = 0;
            public long TotalFilesDone = 0;
            public long LastBlockSize = 0;
            public string RemoteFileName = "";

            public UploadProgressEventArgs(string RemoteFile, int Percent, long TotalFilesSize, long TotalFilesDone, long LastBlockSize)
            {
                // Note: une progression à -1 signifie que ça n'est pas fourni respectivement, un «préciseprogress» très fin est utilisé en plus (voir si la progression normale est à -1)
                if (Percent < 0)
                {
                    // A negative percent asks the constructor to derive it from the byte counts.
                    // With no bytes to send, it reports the transfer as complete.
                    if (TotalFilesSize == 0)
                    {
                        PercentProgress = 100;
                    }
                    else
                    {
                        // For example, 3000 of 4000 bytes done gives (3000*100)/4000 = 75, using
                        // integer division.
                        PercentProgress = (int)((TotalFilesDone * 100) / TotalFilesSize);
                    }
                }
                else
                {
                    PercentProgress = Percent;
                }
                this.TotalFilesSize = TotalFilesSize;
                this.TotalFilesDone = TotalFilesDone;
                this.LastBlockSize = LastBlockSize;
                RemoteFileName = RemoteFile;
            }
        }
        /// <summary>
        /// One directory entry with name, size in bytes and modification date. It is filled either
        /// from SFTP attributes or from a parsed FTP listing line.
        /// </summary>
        public class InfoFileFTP
        {
            public readonly string Name;
            public readonly long Size;
            public readonly DateTime Date;

            public InfoFileFTP(string Name, long Size, DateTime Date)
            {
                this.Name = Name;
                this.Size = Size;
                this.Date = Date;
            }

            /// <summary>
            /// Parses the size and date text taken from a Unix-style listing line. A size that is
            /// not a number throws from Convert.ToInt64, because that call sits outside the try.
            /// </summary>
            public InfoFileFTP(string Name, string Size, string Date)
            {
                this.Name = Name;
                this.Size = Convert.ToInt64(Size);
                try
                {
                    // A time such as "14:30" means the listing omitted the year. "Mar 15 14:30" is
                    // rebuilt as "Mar 15 " + current year + " 14:30" before parsing. Any parse
                    // failure is swallowed and leaves Date at default(DateTime).
                    if (Date.Contains(":"))
                    {
                        this.Date = DateTime.Parse(Date.Substring(0, Date.Length - 5) + DateTime.Now.Year.ToString() + " " + Date.Substring(Date.Length - 5, 5), CultureInfo.InvariantCulture);
                        // Listings show a time only for recent entries, so a result later than now
                        // must belong to the previous year.
                        if (this.Date > DateTime.Now)
                            this.Date = this.Date.AddYears(-1);
                    }
                    else
                        this.Date = DateTime.Parse(Date, CultureInfo.InvariantCulture);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Ouvre une connection sur le serveur, si demandé (Login = true).
        /// </summary>
        public void Login(ProgressTraitment Source)
        {
            // For FTP, a print-working-directory request checks that the server accepts the
            // credentials and path. For SFTP, it opens the persistent session that the SSH helpers
            // need.
            if (_SSH)
                ConnectSSH();
            else
                GetResponse(Source, GetUri(), WebRequestMethods.Ftp.PrintWorkingDirectory).Close();

            // Lets a cancellation requested during the connection surface as the exception
            // CancelCheck raises.
            Source.CancelCheck();
        }

        /// <summary>
        /// Fermer la connection sur le serveur, si demandé.
        /// </summary>
        public void Close()
        {
            // Takes the same lock as ConnectSSH, so the session cannot be dropped while another
            // thread is connecting. The next SSH call after this builds a new client.
            lock (this)
            {
                if (_SftpClient != null)
                {
                    if (_SftpClient.IsConnected) _SftpClient.Disconnect();
                    _SftpClient = null;
                }
            }
        }

        /// <summary>
        /// Supprime un fichier sur le serveur distant.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="FTPFileName">Nom du fichier.</param>
        public void DeleteRemoteFile(ProgressTraitment Source, string FTPFileName)
        {
            // For SFTP, connecting and deleting happen under one lock, so Close cannot drop the
            // session between the two calls.
            if (_SSH)
            {
                lock (this)
                {
                    ConnectSSH();
                    // For SSH, GetUri returns a path relative to the login directory, such as
                    // "in/" + name, not a URI.
                    DeleteFileSSH(GetUri() + FTPFileName);
                }
            }
            else
                GetResponse(Source, GetUri() + FTPFileName, WebRequestMethods.Ftp.DeleteFile).Close();
        }

        /// <summary>
        /// Supprime un répertoire sur le serveur distant.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="FTPFDir">Nom du répertoire.</param>
        public void DeleteRemoteDir(ProgressTraitment Source, string FTPFDir)
        {
            // Removes the remote directory through RemoveDirectory for FTP, and through the SFTP
            // helper for SSH.
            if (_SSH)
            {
                lock (this)
                {
                    ConnectSSH();
                    DeleteFileSSH(GetUri() + FTPFDir);
                }
            }
            else
                GetResponse(Source, GetUri() + FTPFDir, WebRequestMethods.Ftp.RemoveDirectory).Close();
        }

        /// <summary>
        /// Crée un répertoire dans le dossier courant.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="DirectoryName">Nom du dossier</param>
        public void MakeDirectory(ProgressTraitment Source, string DirectoryName)
        {
            // The new directory is created inside RemotePath, not at the server root.
            if (_SSH)
            {
                lock (this)
                {
                    ConnectSSH();
                    MakeDirectorySSH(GetUri() + DirectoryName);
                }
            }
            else
                GetResponse(Source, GetUri() + DirectoryName, WebRequestMethods.Ftp.MakeDirectory).Close();
        }

        /// <summary>
        /// Ça télécharge le fichier local spécifié sur le serveur distant, sous le même nom.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="LocalFileName">Nom du fichier à télécharger</param>
        public void Upload(ProgressTraitment Source, string LocalFileName)
        {
            // The remote name is the local file name without its folder, so "C:\\out\\a.csv" is
            // sent as "a.csv".
            Upload(Source, LocalFileName, Path.GetFileName(LocalFileName));
        }

        /// <summary>
        /// Ça télécharge le fichier local spécifié par un autre nom sur le serveur distant.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="LocalFileName">Nom du fichier à télécharger</param>
        /// <param name="FTPFileName">Nom à donner au fichier sur le serveur FTP.</param>
        public void Upload(ProgressTraitment Source, string LocalFileName, string FTPFileName)
        {
            // Checked before any network call, so a missing file never creates a temporary file on
            // the server.
            if (!File.Exists(LocalFileName)) throw new Exception(LoadResources.LoadPack.StringFormat("Erreur lors de l'envoi du fichier «{0}» : Fichier inexistant.", LocalFileName));
            // Data is written under a temporary name and renamed only after the server confirms
            // the transfer. Readers of the remote folder therefore never see a partial file under
            // its final name.
            string DestFile = FTPFileName + ".uploading";
            // For example, "Data.csv" becomes "data.csv.uploading", then "data.tmp", then
            // "DATA.TMP". A name without "csv.uploading" keeps its suffix but is still
            // upper-cased, such as "A.TXT.UPLOADING".
            if (_TmpCSV) DestFile = DestFile.ToLower().Replace("csv.uploading", "tmp").ToUpper();

            long ResumePoint = 0;
            try
            {
                // The size of an existing temporary file gives the point to resume from. Any
                // failure, such as the file not existing yet, leaves 0 and starts a full upload.
                ResumePoint = GetFileSize(Source, DestFile);
            }
            catch { }

            // Input.Length is used as the total for every percentage. An empty file never enters
            // the loop body, so no division by zero happens.
            using (FileStream Input = File.OpenRead(LocalFileName))
            {
                long Total = Input.Length;
                int pc = 0;
                int lastpc = 0;
                try
                {
                    Stream RequestStream = null;
                    if (_SSH)
                    {
                        ConnectSSH();
                        // OpenWrite opens the remote file without truncating it here, and the Seek
                        // places writing at the resume point so the bytes already sent are kept.
                        RequestStream = _SftpClient.OpenWrite(GetUri() + DestFile);
                        RequestStream.Seek(ResumePoint, SeekOrigin.Begin);
                    }
                    else
                    {
                        // A resume point above 0 becomes the request's ContentOffset in
                        // CreateRequest, so the server appends from there.
                        CreateRequest(GetUri() + DestFile, WebRequestMethods.Ftp.UploadFile, ResumePoint);
                        RequestStream = _Request.GetRequestStream();
                    }
                    try
                    {
                        byte[] buffer = new byte[8192];
                        long WriteTotal = 0;
                        int readCount = 0;

                        // The local read position must match the remote offset, otherwise the
                        // bytes after the resume point would be shifted.
                        Input.Seek(ResumePoint, SeekOrigin.Begin);
                        WriteTotal = ResumePoint;

                        do
                        {
                            Source.CancelCheck();
                            readCount = Input.Read(buffer, 0, buffer.Length);
                            if (readCount > 0)
                            {
                                RequestStream.Write(buffer, 0, readCount);
                                RequestStream.Flush();
                                WriteTotal += readCount;
                                // Integer percent of the whole file, resumed bytes included. For
                                // example, resuming at 5000 of 10000 bytes starts the loop at 50
                                // or more.
                                pc = Convert.ToInt32((WriteTotal * 100) / Total);
                                if (pc != lastpc)
                                {
                                    lastpc = pc;
                                    // Fires only when the integer percentage changes. The precise
                                    // event below fires for every 8 KB block.
                                    if (UploadProgress != null) UploadProgress(this, new UploadProgressEventArgs(FTPFileName, pc, Total, WriteTotal, readCount));
                                }
                                // Passes -1, so UploadProgressEventArgs computes the percentage
                                // itself from WriteTotal and Total.
                                if (UploadPreciseProgress != null) UploadPreciseProgress(this, new UploadProgressEventArgs(FTPFileName, -1, Total, WriteTotal, readCount));
                            }
                        } while (readCount > 0);

                        // Fermeture de la session
                    }
                    finally
                    {
                        // Closing the request stream ends the data transfer. It runs even if a
                        // block fails or the user cancels.
                        RequestStream.Close();
                    }
                    // For SFTP, a rename to the final name completes the upload. For FTP, the
                    // upload response must be read first.
                    if (_SSH)
                        MoveFileSSH(GetUri() + DestFile, GetUri() + FTPFileName);
                    else
                    {
                        // Reads the upload's final status before the rename request replaces
                        // _Request.
                        _Request.GetResponse().Close();

                        // Une fois l'upload finis, on le renome au bon nom ! car parfois l'upload n'est pas fini alors que le client croit !
                        CreateRequest(GetUri() + DestFile, WebRequestMethods.Ftp.Rename, 0);
                        _Request.RenameTo = FTPFileName;
                        _Request.GetResponse().Close();
                    }
                }
                finally
                {
                    // Reports 100 even when the upload failed or was cancelled, so progress
                    // displays always reach an end state.
                    if (UploadProgress != null) UploadProgress(this, new UploadProgressEventArgs(FTPFileName, 100, Total, Total, 0));
                    if (UploadPreciseProgress != null) UploadPreciseProgress(this, new UploadProgressEventArgs(FTPFileName, 100, Total, Total, 0));
                }
            }
        }

        /// <summary>
        /// Creates a remote subfolder named after the local folder, moves RemotePath into it, and
        /// uploads each top-level file through the same temporary-name, resume and rename scheme as
        /// Upload. Subfolders are not visited.
        /// </summary>
        public void UploadFolder(ProgressTraitment Source, string LocalFolderPath)
        {
            if (!Directory.Exists(LocalFolderPath)) throw new Exception(LoadResources.LoadPack.StringFormat("Erreur lors de l'envoi du répertoire «{0}» : Répertoire inexistant.", LocalFolderPath));
            string[] files = Directory.GetFiles(LocalFolderPath);
            // An empty folder is rejected before anything is created on the server.
            if (files.Length == 0) throw new Exception(LoadResources.LoadPack.StringFormat("Erreur lors de l'envoi du répertoire «{0}» : Le répertoire est vide.", LocalFolderPath));

            // Sums all file sizes so that one percentage covers the whole folder, not each file
            // separately.
            long Total = 0;
            foreach (string file in files)
            {
                FileInfo inf = new FileInfo(file);
                Total += inf.Length;
            }
            long WriteTotal = 0;
            int pc = 0;
            int lastpc = 0;

            string DirectoryName = Path.GetFileName(LocalFolderPath);
            // The remote subfolder is created inside the current RemotePath, using the local
            // folder's last path segment as its name.
            MakeDirectory(Source, DirectoryName);
            // Changes RemotePath for the rest of this client's life, so later calls target the new
            // subfolder. At the root, "reports" becomes "reports"; under "in", it becomes
            // "in/reports".
            this.RemotePath = (RemotePath.Trim('/').Length > 0 ? RemotePath + "/" : "") + DirectoryName;
            // A single listing, taken once, decides which files to skip and where to resume,
            // instead of a size query per file.
            Dictionary<string, long> files_on_site = GetFilesWithSize(Source);

            foreach (string file in files)
            {
                string DestFile = Path.GetFileName(file) + ".uploading";
                if (_TmpCSV) DestFile = DestFile.ToLower().Replace("csv.uploading", "tmp").ToUpper();

                long ResumePoint = 0;
                // A file whose final name already exists remotely is treated as done and is not
                // sent again.
                if (files_on_site.ContainsKey(Path.GetFileName(file)))
                {
                    continue; // Si le fichier final exitste déjà, passage au fichier suivant !!
                }
                // A leftover temporary file gives the resume offset from its listed size.
                if (files_on_site.ContainsKey(DestFile))
                {
                    ResumePoint = files_on_site[DestFile];
                }

                using (FileStream Input = File.OpenRead(file))
                {
                    try
                    {
                        Stream RequestStream = null;
                        if (_SSH)
                        {
                            ConnectSSH();
                            RequestStream = _SftpClient.OpenWrite(GetUri() + DestFile);
                            RequestStream.Seek(ResumePoint, SeekOrigin.Begin);
                        }
                        else
                        {
                            CreateRequest(GetUri() + DestFile, WebRequestMethods.Ftp.UploadFile, ResumePoint);
                            RequestStream = _Request.GetRequestStream();
                        }
                        try
                        {
                            byte[] buffer = new byte[8192];
                            int readCount = 0;

                            Input.Seek(ResumePoint, SeekOrigin.Begin);
                            // WriteTotal runs across files, so the resumed part of each file
                            // counts toward the folder-wide total.
                            WriteTotal += ResumePoint;

                            do
                            {
                                Source.CancelCheck();
                                readCount = Input.Read(buffer, 0, buffer.Length);
                                if (readCount > 0)
                                {
                                    RequestStream.Write(buffer, 0, readCount);
                                    RequestStream.Flush();
                                    WriteTotal += readCount;
                                    // Percent of all bytes in the folder. For example, 30000 of
                                    // 120000 bytes gives 25.
                                    pc = Convert.ToInt32((WriteTotal * 100) / Total);
                                    if (pc != lastpc)
                                    {
                                        lastpc = pc;
                                        // These events carry the temporary name, while the
                                        // single-file Upload reports the final name.
                                        if (UploadProgress != null) UploadProgress(this, new UploadProgressEventArgs(DestFile, pc, Total, WriteTotal, readCount));
                                    }
                                    if (UploadPreciseProgress != null) UploadPreciseProgress(this, new UploadProgressEventArgs(DestFile, -1, Total, WriteTotal, readCount));
                                }
                            } while (readCount > 0);

                            // Fermeture de la session
                        }
                        finally
                        {
                            RequestStream.Close();
                        }
                        // Same completion order as Upload: rename for SFTP, and for FTP first read
                        // the upload response and then send the rename request.
                        if (_SSH)
                            MoveFileSSH(GetUri() + DestFile, GetUri() + Path.GetFileName(file));
                        else
                        {
                            _Request.GetResponse().Close();

                            // Une fois l'upload finis, on le renome au bon nom ! car parfois l'upload n'est pas fini alors que le client croit !
                            CreateRequest(GetUri() + DestFile, WebRequestMethods.Ftp.Rename, 0);
                            _Request.RenameTo = Path.GetFileName(file);
                            _Request.GetResponse().Close();
                        }
                    }
                    finally
                    {
                        // Fires after each file, whether it succeeded or not, with the folder
                        // total as both total and done.
                        if (UploadProgress != null) UploadProgress(this, new UploadProgressEventArgs(DestFile, 100, Total, Total, 0));
                        if (UploadPreciseProgress != null) UploadPreciseProgress(this, new UploadProgressEventArgs(DestFile, 100, Total, Total, 0));
                    }
                }
            }
        }

        /// <summary>
        /// Ça télécharge le flux reçu sur le serveur distant.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Data">Données à uploader</param>
        /// <param name="FTPFileName">Nom à donner au fichier sur le serveur FTP.</param>
        public void Upload(ProgressTraitment Source, Stream Data, string FTPFileName)
        {
            // Streams the data directly to its final remote name, with no temporary name and no
            // resume.
            int pc = 0;
            // Starting at -1 makes the first block always raise UploadProgress, even when it
            // rounds to 0%.
            int lastpc = -1;
            long Total = Data.Length;
            try
            {
                Stream RequestStream = null;
                if (_SSH)
                {
                    ConnectSSH();
                    // OpenWrite without a Seek writes from the start of the remote file.
                    RequestStream =  _SftpClient.OpenWrite(GetUri() + FTPFileName);
                }
                else
                {
                    CreateRequest(GetUri() + FTPFileName, WebRequestMethods.Ftp.UploadFile, 0);
                    RequestStream = _Request.GetRequestStream();
                }
                try
                {
                    byte[] buffer = new byte[8192];
                    long WriteTotal = 0;
                    int readCount = 0;
                    do
                    {
                        Source.CancelCheck();
                        // Reads from the stream's current position, while Total is its full
                        // Length, so a stream not at position 0 never reaches 100 inside the loop.
                        readCount = Data.Read(buffer, 0, buffer.Length);
                        if (readCount > 0)
                        {
                            RequestStream.Write(buffer, 0, readCount);
                            RequestStream.Flush();
                            WriteTotal += readCount;
                            // Requires a seekable stream with a non-zero Length once any data is
                            // read, since Length is the divisor.
                            pc = Convert.ToInt32((WriteTotal * 100) / Total);
                            if (pc != lastpc)
                            {
                                lastpc = pc;
                                if (UploadProgress != null) UploadProgress(this, new UploadProgressEventArgs(FTPFileName, pc, Total, WriteTotal, readCount));
                            }
                            if (UploadPreciseProgress != null) UploadPreciseProgress(this, new UploadProgressEventArgs(FTPFileName, -1, Total, WriteTotal, readCount));
                        }
                    } while (readCount > 0);

                    // Fermeture de la session
                }
                finally
                {
                    RequestStream.Close();
                }
                // SFTP needs no extra step once the stream is closed. FTP must still read the
                // final status.
                if (!_SSH)
                {
                        _Request.GetResponse().Close();
                }
            }
            finally
            {
                if (UploadProgress != null) UploadProgress(this, new UploadProgressEventArgs(FTPFileName, 100, Total, Total, 0));
                if (UploadPreciseProgress != null) UploadPreciseProgress(this, new UploadProgressEventArgs(FTPFileName, 100, Total, Total, 0));
            }
        }

        /// <summary>
        /// Retourne la taille du fichier distant en octet.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="RemoteFilename">Nom du fichier distant.</param>
        /// <returns></returns>
        public long GetFileSize(ProgressTraitment Source, string RemoteFilename)
        {
            // For SFTP, the size comes from the file's attributes. For FTP, it comes from a SIZE
            // request, and ContentLength on the response carries the size.
            if (_SSH)
            {
                ConnectSSH();
                return GetFileSizeSSH(GetUri() + RemoteFilename);
            }
            else
            {
                FtpWebResponse response = null;
                response = GetResponse(Source, GetUri() + RemoteFilename, WebRequestMethods.Ftp.GetFileSize);
                // The response is closed in a try because only the already-read size matters to
                // the caller.
                long result = response.ContentLength;
                try { response.Close(); }
                catch { }
                return result;
            }
        }

        /// <summary>
        /// For FTP, it uses the MDTM timestamp from the response's LastModified. For SFTP, it
        /// returns the library's UTC last-write time.
        /// </summary>
        public DateTime GetFileLastModified(ProgressTraitment Source, string RemoteFilename)
        {
            if (_SSH)
            {
                ConnectSSH();
                return GetFileLastModifSSH(GetUri() + RemoteFilename);
            }
            else
            {
                FtpWebResponse response = null;
                response = GetResponse(Source, GetUri() + RemoteFilename, WebRequestMethods.Ftp.GetDateTimestamp);
                // The value is read before the response is closed, so a failure while closing
                // cannot lose it.
                DateTime result = response.LastModified;
                try { response.Close(); }
                catch { }
                return result;
            }
        }

        /// <summary>
        /// Ça télécharge un fichier depuis le serveur distant et stock le résultat dans un fichier spécifié.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="FTPFileName">Le nom du fichier distant.</param>
        /// <param name="LocalFileName">Le nom du fichier local où sera sauvegardé le fichier téléchargé</param>
        public void Download(ProgressTraitment Source, string FTPFileName, string LocalFileName)
        {
            // Resolves or creates a local temporary file, downloads into it with up to five
            // retries in a row that each resume at the current offset, then moves it onto
            // LocalFileName. It also records the elapsed time and average speed.
            TALDABEXChrono c = new TALDABEXChrono();
            // Queried first because the percentage and the speed both divide by it, and a missing
            // remote file fails here before any local file is created.
            long Total = GetFileSize(Source, FTPFileName);
            int pc = 0;
            int lastpc = -1;
            c.Start();

            string filename = "";
            FileStream Output = null;
            long ResumeOffset = 0;

            // Nouvelle procédure de reprise de téléchargement:
            if (ResumePoint != null)
            {   // Test de reprise de téléchargement !
                // An empty string means no earlier job was registered for this remote name, so
                // Output stays null and the block below creates a fresh file.
                filename = ResumePoint.GetCurrentJob(FTPFileName);
                if (filename != "")
                {   // Il faut reprendre le téléchargement
                    // Append mode keeps the bytes from the interrupted run. Its length becomes the
                    // offset to request from the server.
                    Output = File.Open(filename, FileMode.Append);
                    ResumeOffset = Output.Length;
                    // Logs the share already done. For example, 2500 of 10000 bytes is shown as 25
                    // %.
                    Source.Logs.Debug("Reprise du téléchargement, {0:p0} déjà fait !", (double)ResumeOffset / (double)Total);
                }
            }
            else
            {
                // Without a ResumePoint, every download starts from a new temporary file and
                // nothing is remembered across runs.
                filename = CreateTmpFile();
                Output = new FileStream(filename, FileMode.Create);
            }

            // si on a pas encore de fichier temporaire ou qu'on n'a pas réussit à le reprendre, il faut faire un nouveau fichier temporaire:
            if (Output == null)
            {
                // Reached only when a ResumePoint exists but returned no job. The new file is
                // registered so that a later run can find it.
                filename = CreateTmpFile();
                Output = File.Open(filename, FileMode.Create);
                ResumeOffset = 0;
                if (ResumePoint != null) ResumePoint.RegisterJob(FTPFileName, filename);
            }

            try
            {
                // Tracks the absolute offset, so each retry asks the server for the bytes after
                // the last one written.
                long ResumeTotal = ResumeOffset;

                int CurrentTryCount = 0;
                // The counter is reset to 0 whenever a block arrives, so this limits failures in a
                // row without progress, not failures over the whole download.
                int MaxTryCount = 5; // Nombre maximum de connexions pour télécharger le fichier...
                while (CurrentTryCount < MaxTryCount)
                {
                    try
                    {
                        FtpWebResponse FWR = null;
                        try
                        {
                            Stream ResponseStream = null;
                            if (_SSH)
                            {
                                ConnectSSH();
                                // OpenRead followed by Seek resumes SFTP reads at the current
                                // offset.
                                ResponseStream = _SftpClient.OpenRead(GetUri() + FTPFileName);
                                ResponseStream.Seek(ResumeTotal, SeekOrigin.Begin);
                            }
                            else
                            {
                                // The offset is passed as ContentOffset, so the server restarts
                                // the transfer at ResumeTotal.
                                FWR = GetResponse(Source, GetUri() + FTPFileName, WebRequestMethods.Ftp.DownloadFile, ResumeTotal);
                                ResponseStream = FWR.GetResponseStream();
                            }

                            try
                            {
                                // Not every stream supports read timeouts, so a failure to set one
                                // is ignored.
                                ResponseStream.ReadTimeout = _Timeout * 1000;
                            }
                            catch { }
                            try
                            {
                                try
                                {
                                    byte[] buffer = new byte[16384];
                                    int readCount = 0;
                                    do
                                    {
                                        readCount = ResponseStream.Read(buffer, 0, buffer.Length);
                                        if (readCount > 0)
                                        {
                                            Output.Write(buffer, 0, readCount);
                                            // Any received data counts as progress and restores
                                            // the full retry allowance.
                                            CurrentTryCount = 0;
                                            ResumeTotal += readCount;
                                            // Percent of the whole remote file, resumed bytes
                                            // included. For example, 7500 of 10000 gives 75.
                                            pc = Convert.ToInt32((ResumeTotal * 100) / Total);
                                            if (pc != lastpc)
                                            {
                                                lastpc = pc;
                                                if (DownloadProgress != null) DownloadProgress(this, new DownloadProgressEventArgs(FTPFileName, pc));
                                            }
                                        }
                                    } while (readCount > 0);
                                    // Closing and clearing Output before the break lets the
                                    // finally block tell a finished file (Output null) from an
                                    // abandoned one.
                                    Output.Close();
                                    Output = null;
                                    break;
                                }
                                finally
                                {
                                    // Runs after failed attempts as well, so handlers can see 100
                                    // before a retry restarts lower.
                                    if (DownloadProgress != null) DownloadProgress(this, new DownloadProgressEventArgs(FTPFileName, 100));
                                }
                            }
                            finally
                            {
                                // Closing errors are swallowed so they cannot hide the transfer
                                // error that caused the retry.
                                try { ResponseStream.Close(); } catch { }
                            }
                        }
                        finally
                        {
                            try { if (FWR != null) FWR.Close(); }
                            catch { }
                        }
                    }
                    catch (Exception ex)
                    {
                        // With the limit of 5, the first four failures in a row wait and retry.
                        // The fifth rethrows.
                        CurrentTryCount++;
                        if (CurrentTryCount < MaxTryCount)
                        {
                            Source.Logs.Warning(ex, "Erreur durant le transfert FTP, tentative de reprise dans quelques secondes...");
                            // The one-second pause goes through CancelableSleep, so a cancellation
                            // ends the wait.
                            Source.CancelableSleep(1000);
                        }
                        else
                        {
                            // Leaves the loop with the temporary file still in place. It is kept
                            // for a later resume only when a ResumePoint is set.
                            throw ex;
                        }
                    }
                }
                // renommage du fichier temporaire:
                if (File.Exists(LocalFileName)) File.Delete(LocalFileName);
                // Any existing LocalFileName is deleted first, since File.Move does not overwrite.
                File.Move(filename, LocalFileName);
                // Clearing the name stops the finally block from deleting a file that now lives at
                // LocalFileName.
                filename = ""; // On met à vide le fichier temporaire pour empêcher le programme de penser que le fichier n'a pas été correctement renommé...
                // Clears the job record after a successful move so a later download of the same
                // file starts fresh.
                if (ResumePoint != null) ResumePoint.UnregisterJob(LocalFileName);
            }
            finally
            {
                // On ferme le fichier temporaire proprement !
                if (Output != null) Output.Close();

                // A temporary file that was never moved is deleted only when there is no
                // ResumePoint. With one, the file is kept so the next run can append to it.
                if ((ResumePoint == null) && (filename != ""))
                {
                    // Destruction du fichier temporaire (si il existe).
                    try { File.Delete(filename); } catch { }
                }

                // On enregistre la vélocité du transfert (pour estimer les temps de téléchargements !).
                c.Stop();
                // Measured even on failure, so after an error the speed reflects the full size
                // over the time spent.
                _DownloadTime = c.ElapsedTime;
                // Bytes per second. For example, 10000 bytes over 4 seconds gives 2500.
                _DownloadSpeed = Total / c.ElapsedTime.TotalSeconds;
            }
        }

        /// <summary>
        /// Lets the host choose where download temporary files are created by filling TmpFilename.
        /// </summary>
        public delegate void GetTmpFileEventHandler(object Source, GetTmpFileEventArgs Args);
        public class GetTmpFileEventArgs
        {
            public string TmpFilename = "";
            public GetTmpFileEventArgs()
            {
            }
        }
        /// <summary>
        /// Raised synchronously on the transferring thread, so handlers slow the transfer by the
        /// time they take.
        /// </summary>
        public event DownloadProgressEventHandler DownloadProgress;
        public event UploadProgressEventHandler UploadProgress;
        /// <summary>
        /// Raised after every written block, not only on percentage changes.
        /// </summary>
        public event UploadProgressEventHandler UploadPreciseProgress;
        public event GetTmpFileEventHandler GetTmpFileEvent;

        /// <summary>
        /// Asks GetTmpFileEvent first. If no handler is attached, or it leaves the name empty, a
        /// system temporary file is created by Path.GetTempFileName.
        /// </summary>
        private string CreateTmpFile()
        {
            string TmpFilename = "";
            if (GetTmpFileEvent != null)
            {
                GetTmpFileEventArgs e = new GetTmpFileEventArgs();
                GetTmpFileEvent(this, e);
                TmpFilename = e.TmpFilename;
            }
            if (TmpFilename == "") TmpFilename = Path.GetTempFileName();
            return TmpFilename;
        }

        /// <summary>
        /// Optional store of unfinished downloads, keyed by remote name. When null, Download
        /// neither resumes nor keeps temporary files.
        /// </summary>
        public ResumeTransfertCapability ResumePoint;

        /// <summary>
        /// Retourne la liste des fichiers sur le serveur distant correspondant au masque.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="filter">Masque du fichier (<i>exemple: *.* ou mon_fichier.csv</i>)</param>
        public string[] GetFileList(ProgressTraitment Source, string filter)
        {
            // Only the plain "*" filter is sent directly to the SFTP listing. Every other filter
            // lists the whole folder through GetFileList and filters the names here. The SSH
            // helpers return an empty array until a session has been opened by Login or another
            // SSH call.
            if (_SSH && filter == "*")
                return GetListFilesSSH(GetUri() +filter);
            
            List<string> lst = new List<string>();
            string[] lstAll = GetFileList(Source);
            // The order of the checks matters: "*.*" also ends with ".*" and starts with "*.", so
            // it must be tested first. It keeps every name that contains a dot.
            if (filter == "*.*")
            {
                foreach (string file in lstAll)
                {
                    if (file.Contains(".")) lst.Add(file);
                }
            }
            else if (filter.EndsWith(".*"))
            {
                // For "report.*" the prefix is "report", so "report.csv" and "report2.txt" both
                // match, but "report" with no dot does not.
                string name = filter.Substring(0, filter.LastIndexOf('.'));
                foreach (string file in lstAll)
                {
                    Source.CancelCheck();
                    if (file.StartsWith(name) && (file.Contains("."))) lst.Add(file);
                }
            }
            else if (filter.StartsWith("*."))
            {
                // For "*.csv" the suffix is ".csv", taken from the last dot, and the match is
                // case-sensitive.
                string end = filter.Substring(filter.LastIndexOf('.'));
                foreach (string file in lstAll)
                {
                    Source.CancelCheck();
                    if (file.EndsWith(end)) lst.Add(file);
                }
            }
            else if (filter == "*")
            {
                // A lone "*" keeps every name the listing returned.
                lst.AddRange(lstAll);
            }
            else
            {
                foreach (string file in lstAll)
                {
                    Source.CancelCheck();
                    // Any other filter is compared as an exact, case-sensitive name.
                    if (file == filter) lst.Add(file);
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// Returns name to size for the current RemotePath. UploadFolder relies on this to decide
        /// which files to skip and where to resume.
        /// </summary>
        public Dictionary<string, long> GetFilesWithSize(ProgressTraitment Source)
        {
            Dictionary<string, long> files = new Dictionary<string, long>();
            if (_SSH)
            {
                // The SFTP path lists the folder through GetListFilesSizeSSH, which returns an
                // empty dictionary when no session is open.
                return GetListFilesSizeSSH(GetUri() +"*");
            }
            else
            {
                FtpWebResponse response = GetResponse(Source, GetUri(), WebRequestMethods.Ftp.ListDirectoryDetails);
                StreamReader sr = new StreamReader(response.GetResponseStream());
                try
                {
                    string file;
                    do
                    {
                        file = sr.ReadLine();
                        if (file != null)
                        {
                            // Splits a Unix-style "ls -l" line on runs of spaces, such as
                            // "-rw-r--r-- 1 u g 2048 Mar 15 14:30 a.csv".
                            string[] split_file = file.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            // Lines with fewer than nine fields, such as a "total" header, are
                            // skipped. The size is the fifth field and the name is the last one,
                            // so a name containing spaces keeps only its last word. Dictionary.Add
                            // throws if the same name appears twice.
                            if (split_file.Length >= 9)
                                files.Add(split_file[split_file.Length - 1], long.Parse(split_file[4]));

                        }
                    }
                    while (file != null);
                }
                finally
                {
                    response.Close();
                    sr.Close();
                }
            }
            return files;
        }

        /// <summary>
        /// Same filter rules as GetFileList, applied to InfoFileFTP names, so size and date travel
        /// with each match.
        /// </summary>
        public InfoFileFTP[] GetFileListAll(ProgressTraitment Source, string filter)
        {
            // Only "*" goes straight to the SFTP helper. Other filters reach it through
            // GetFileListAll(Source).
            if (_SSH && filter == "*")
                return GetFileListAllSSH(GetUri() + filter);

            List<InfoFileFTP> lst = new List<InfoFileFTP>();
            InfoFileFTP[] lstAll = GetFileListAll(Source);
            if (filter == "*.*")
            {
                foreach (InfoFileFTP file in lstAll)
                {
                    if (file.Name.Contains(".")) lst.Add(file);
                }
            }
            else if (filter.EndsWith(".*"))
            {
                string name = filter.Substring(0, filter.LastIndexOf('.'));
                foreach (InfoFileFTP file in lstAll)
                {
                    Source.CancelCheck();
                    if (file.Name.StartsWith(name) && (file.Name.Contains("."))) lst.Add(file);
                }
            }
            else if (filter.StartsWith("*."))
            {
                string end = filter.Substring(filter.LastIndexOf('.'));
                foreach (InfoFileFTP file in lstAll)
                {
                    Source.CancelCheck();
                    if (file.Name.EndsWith(end)) lst.Add(file);
                }
            }
            else if (filter == "*")
            {
                lst.AddRange(lstAll);
            }
            else
            {
                foreach (InfoFileFTP file in lstAll)
                {
                    Source.CancelCheck();
                    if (file.Name == filter) lst.Add(file);
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// Lists the current RemotePath with name, size and date. Directories are skipped for FTP
        /// but not filtered for SFTP.
        /// </summary>
        public InfoFileFTP[] GetFileListAll(ProgressTraitment Source)
        {
            if (_SSH)
                return GetFileListAllSSH(GetUri() + "*");

            FtpWebResponse response = GetResponse(Source, GetUri(), WebRequestMethods.Ftp.ListDirectoryDetails);

            // Decodes the whole listing with the system's default ANSI code page before splitting
            // it into lines.
            string test = new StreamReader(response.GetResponseStream(), Encoding.Default).ReadToEnd();
            // Only CRLF is used as the line break, so a listing that uses bare LF arrives as a
            // single line.
            string[] lines = test.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            List<InfoFileFTP> files = new List<InfoFileFTP>();
            string sep = "([ ]+)";
            string number = "([^ ]+)";
            string nospace = "([^ ]+)";
            string string_ = "([^ ]+)";
            string notnecessary = "([^ ]+)";
            string size = "(?<size>[0-9]+)";
            string date = "(?<date>" + nospace + sep + nospace + sep + nospace + ")";
            // Matches the nine-column Unix listing: four fields, a numeric size, three date fields
            // and the rest of the line as filename. Because the filename takes everything to the
            // end of the line, names with spaces survive here, unlike in GetFilesWithSize.
            Regex r = new Regex(@"^" + number + sep + nospace + sep + string_ + sep + notnecessary + sep + size + sep + date + sep + @"(?<filename>.*)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (string str in lines)
            {
                Source.CancelCheck();
                // Entries whose permission field starts with "d" are directories and are left out.
                if (str.StartsWith("d"))
                {
                }
                else
                {
                    bool valid = false;
                    foreach (Match m in r.Matches(str))
                    {
                        valid = true;
                        files.Add(new InfoFileFTP(m.Groups["filename"].Value, m.Groups["size"].Value, m.Groups["date"].Value));
                    }
                    // A line that does not fit the Unix layout, such as a Windows-style listing,
                    // aborts the whole listing with the offending line in the message.
                    if (!valid) throw new Exception(LoadResources.LoadPack.StringFormat("Le serveur a répondu de manière inattendue: {0}", str));

                }
            }
            response.Close();
            return files.ToArray();
        }

        /// <summary>
        /// Renvoi la liste des fichiers se trouvant sur le serveur distant.
        /// </summary>
        /// <param name="Source"></param>
        /// <returns>Liste des fichiers.</returns>
        public string[] GetFileList(ProgressTraitment Source)
        {
            // Names only. It uses the same parsing as GetFileListAll(Source), so the same rules
            // apply to directories and unexpected lines.
            if (_SSH)
                return GetListFilesSSH(GetUri() + "*");

            FtpWebResponse response = GetResponse(Source, GetUri(), WebRequestMethods.Ftp.ListDirectoryDetails);

            string test = new StreamReader(response.GetResponseStream(), Encoding.Default).ReadToEnd();
            string[] lines = test.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            List<string> files = new List<string>();
            string sep = "([ ]+)";
            string number = "([^ ]+)";
            string nospace = "([^ ]+)";
            string string_ = "([^ ]+)";
            string notnecessary = "([^ ]+)";
            string size = "(?<size>[0-9]+)";
            string date = "(?<date>" + nospace + sep + nospace + sep + nospace + ")";
            Regex r = new Regex(@"^" + number + sep + nospace + sep + string_ + sep + notnecessary + sep + size + sep + date + sep + @"(?<filename>.*)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (string str in lines)
            {
                Source.CancelCheck();
                if (str.StartsWith("d"))
                {
                }
                else
                {
                    bool valid = false;
                    foreach (Match m in r.Matches(str))
                    {
                        valid = true;
                        // Keeps only the filename group and drops size and date.
                        files.Add(m.Groups["filename"].Value);
                    }
                    if (!valid) throw new Exception(LoadResources.LoadPack.StringFormat("Le serveur a répondu de manière inattendue: {0}", str));

                }
            }
            response.Close();
            return files.ToArray();
        }

        /// <summary>
        /// Returns the names of subfolders in RemotePath. The FTP branch recognises them by a
        /// leading "d" in the listing line.
        /// </summary>
        public string[] ListDirectories(ProgressTraitment Source)
        {
            if (_SSH)
                return ListDirectoriesSSH(GetUri() + "*");

            FtpWebResponse response = GetResponse(Source, GetUri(), WebRequestMethods.Ftp.ListDirectoryDetails);

            string test = new StreamReader(response.GetResponseStream(), Encoding.Default).ReadToEnd();
            string[] lines = test.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            List<string> files = new List<string>();
            foreach (string str in lines)
            {
                Source.CancelCheck();
                if (str.StartsWith("d"))
                {
                    // Takes the text after the last space as the name, so a listing line ending in
                    // "archive" yields "archive".
                    files.Add(str.Substring(str.LastIndexOf(" ") + 1));
                }
            }
            response.Close();
            return files.ToArray();
        }

        /// <summary>
        /// Move a file to another directory. The name of the file will not be changed in the process.
        /// It's implemented by creating a rename request and specifying the new directory as the new filename.
        /// </summary>
        public void MoveFile(string SourceFile, string DestinationFile)
        {
            // Both paths are used exactly as given. The FTP branch resolves them from the server
            // root, not RemotePath, and the SFTP branch uses the session without calling
            // ConnectSSH first.
            if (_SSH)
                MoveFileSSH(SourceFile, DestinationFile);
            else
            {
                string Uri = _ConnectURL.Protocol + "://" + _ConnectURL.Host + ":" + _ConnectURL.Port.ToString() + "/" + SourceFile;

                CreateRequest(Uri, WebRequestMethods.Ftp.Rename, 0);
                _Request.RenameTo = DestinationFile;
                _Request.GetResponse().Close();
            }
        }

        /// <summary>
        /// Shortcut for requests that do not resume from an offset.
        /// </summary>
        private FtpWebResponse GetResponse(ProgressTraitment Source, string Uri, string method)
        {
            return GetResponse(Source, Uri, method, 0);
        }

        /// <summary>
        /// Builds the request and blocks on GetResponse. A Canceling handler aborts the request, so
        /// a user cancellation interrupts a blocking call instead of waiting for its timeout.
        /// </summary>
        private FtpWebResponse GetResponse(ProgressTraitment Source, string Uri, string method, long Resume)
        {
            CreateRequest(Uri, method, Resume);
            // Captures _Request by field, so it aborts whichever request is current when the
            // cancellation fires.
            ProgressTraitment.CancelingHandler AbortRequest = delegate(ProgressTraitment.CancelingEventArgs args)
            {
                _Request.Abort();
            };
            Source.Canceling += AbortRequest;
            try
            {
                FtpWebResponse res = (FtpWebResponse)_Request.GetResponse();
                // The handler is detached once the response arrives, so a later cancellation
                // cannot abort a request made by another call.
                Source.Canceling -= AbortRequest;
                try
                {
                    // A cancellation that arrived during the call is raised here. The response is
                    // closed first so its connection is released.
                    Source.CancelCheck();
                }
                catch (Exception ex)
                {
                    res.Close();
                    throw ex;
                }
                return res;
            }
            catch (WebException ex)
            {
                if (ex.Response is FtpWebResponse)
                {
                    FtpWebResponse res = (FtpWebResponse)ex.Response;
                    if (res.StatusCode == FtpStatusCode.NotLoggedIn)
                    {
                        // Only a NotLoggedIn reply whose text contains "maximum" or "full"
                        // (case-insensitive) becomes ServiceFullException. Other failures are
                        // rethrown as they are.
                        if (res.StatusDescription.ToLower().Contains("maximum") || res.StatusDescription.ToLower().Contains("full"))
                        {
                            throw new ServiceFullException();
                        }
                    }
                }
                throw ex;
            }
        }

        /// <summary>
        /// Every FTP operation creates a new request through here, applying the current flags,
        /// timeout, proxy and credentials at that moment, so changes to the properties take effect
        /// on the next call.
        /// </summary>
        private void CreateRequest(string Uri, string method, long Resume)
        {
            // The URI must use the ftp scheme for WebRequest.Create to return an FtpWebRequest,
            // which is why the URL setter normalises the protocol.
            _Request = (FtpWebRequest)WebRequest.Create(Uri);
            try
            {
                // Bypasses any cache so listings and sizes always come from the server. Setting
                // the policy can fail depending on configuration, which is why errors are ignored.
                _Request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
            }
            catch { }
            // Offset 0 leaves ContentOffset untouched, so plain requests start at the beginning of
            // the file.
            if (Resume > 0) _Request.ContentOffset = Resume;
            if (WebProxy != null) _Request.Proxy = WebProxy;
            _Request.Timeout = _Timeout * 1000;
            _Request.ReadWriteTimeout = _Timeout * 1000;

            _Request.UsePassive = _Passive;
            _Request.EnableSsl = _SSL;
            _Request.UseBinary = _Binary;
            // Each request opens and closes its own control connection, so no FTP session state
            // carries from one call to the next.
            _Request.KeepAlive = false;
            // Credentials are read from the stored URL on every request, so a new URL applies
            // immediately.
            _Request.Credentials = new NetworkCredential(_ConnectURL.User, _ConnectURL.Password);
            _Request.Method = method;
        }

        /// <summary>
        /// Returns the folder prefix that every operation appends a file name to. It always ends
        /// with "/" unless it is empty, so callers never add their own separator.
        /// </summary>
        private string GetUri()
        {
            if(_SSH)
            {
                // For SFTP, the result is a path relative to the session's login directory. For
                // example, "in/daily" gives "in/daily/", and an empty or "/" path gives "".
                if(_ConnectURL.Path.Trim('/').Length>0)
                    return _ConnectURL.Path.Trim('/') +"/";
                else
                    return "";
            }
            if (_ConnectURL.Path == "" || _ConnectURL.Path == Path.AltDirectorySeparatorChar.ToString() || _ConnectURL.Path == Path.DirectorySeparatorChar.ToString())
                return _ConnectURL.Protocol + "://" + _ConnectURL.Host + ":" + _ConnectURL.Port.ToString() + "/";

            if (_ConnectURL.Path.EndsWith("/"))
                return _ConnectURL.Protocol + "://" + _ConnectURL.Host + ":" + _ConnectURL.Port.ToString() + "/" + _ConnectURL.Path;
            else
                return _ConnectURL.Protocol + "://" + _ConnectURL.Host + ":" + _ConnectURL.Port.ToString() + "/" + _ConnectURL.Path + "/";
        }

        /// <summary>
        /// Reads a stream to its end into an array of exactly the bytes read, growing the buffer by
        /// doubling and checking for cancellation after each chunk.
        /// </summary>
        private byte[] ReadFully(ProgressTraitment Source, Stream stream, int initialLength)
        {
            // If we've been passed an unhelpful initial length, just
            // use 32K.
            if (initialLength < 1)
            {
                initialLength = 32768;
            }

            byte[] buffer = new byte[initialLength];
            int read = 0;

            int chunk;
            while ((chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
            {
                Source.CancelCheck();
                read += chunk;

                // If we've reached the end of our buffer, check to see if there's
                // any more information
                if (read == buffer.Length)
                {
                    // When the buffer is exactly full, one extra byte is read to tell the end of
                    // the stream apart from more data, without growing the buffer for nothing.
                    int nextByte = stream.ReadByte();

                    // End of stream? If so, we're done
                    if (nextByte == -1)
                    {
                        return buffer;
                    }

                    // Nope. Resize the buffer, put in the byte we've just
                    // read, and continue
                    byte[] newBuffer = new byte[buffer.Length * 2];
                    // For example, with an initial length of 4 and 5 bytes of data, the first 4
                    // are copied into an 8-byte buffer and the probe byte goes at index 4.
                    Array.Copy(buffer, newBuffer, buffer.Length);
                    newBuffer[read] = (byte)nextByte;
                    buffer = newBuffer;
                    read++;
                }
            }
            // Buffer is now too big. Shrink it.
            byte[] ret = new byte[read];
            Array.Copy(buffer, ret, read);
            return ret;
        }

        #region SFTP/SSH
        /// <summary>
        /// Lazily creates the SftpClient from the stored URL and reconnects it if needed. The lock
        /// serialises this with Close and with the SSH branches of the delete and mkdir methods.
        /// </summary>
        private void ConnectSSH()
        {

            lock (this)
            {
                if (_SftpClient == null)
                {
                    // A port of 0 uses the library's constructor without a port. The URL setter
                    // normally fills in 22 for SFTP.
                    if (_ConnectURL.Port == 0)
                        _SftpClient = new SftpClient(_ConnectURL.Host, _ConnectURL.User, _ConnectURL.Password);
                    else
                        _SftpClient = new SftpClient(_ConnectURL.Host, (int)_ConnectURL.Port, _ConnectURL.User, _ConnectURL.Password);
                }
                if (!_SftpClient.IsConnected)
                {
                    _SftpClient.Connect();
                    // The buffer size is set after every fresh Connect, so a reconnected session
                    // gets the same 32 KB value.
                    _SftpClient.BufferSize = 32*1024; 
                }
            }
        }

        /// <summary>
        /// Uploads a whole local file in one library call. Like the other SSH helpers, it does
        /// nothing when no session exists.
        /// </summary>
        private void PutSSHFile(string LocalFile, string remotePath)
        {
            if (_SftpClient == null)
                return;
            using (Stream st = new FileStream(LocalFile, FileMode.Open))
            {
                _SftpClient.UploadFile(st, remotePath);
            }
        }

        /// <summary>
        /// FileMode.CreateNew throws if LocalFile already exists, so existing local files are never
        /// overwritten here.
        /// </summary>
        private void GetSSHFile(string remotePath, string LocalFile)
        {
            if (_SftpClient == null)
                return;
            using (Stream output = new FileStream(LocalFile, FileMode.CreateNew))
            {
                _SftpClient.DownloadFile(remotePath, output);
            }
        }
        /// <summary>
        /// Expects a path relative to the login directory, as produced by GetUri.
        /// </summary>
        private void DeleteFileSSH(string remotePath)
        {
            if (_SftpClient == null)
                return;
            _SftpClient.DeleteFile(remotePath);
        }

        private void MakeDirectorySSH(string DirectoryName)
        {
            if (_SftpClient == null)
                return;

            _SftpClient.CreateDirectory(DirectoryName);
        }

        private void MoveFileSSH(string tempFile, string remotePath)
        {
            if (_SftpClient == null)
                return;

            _SftpClient.RenameFile(tempFile, remotePath);
        }

        /// <summary>
        /// Returns 0 when no session exists. Callers that need a real size connect first, as
        /// GetFileSize does.
        /// </summary>
        private long GetFileSizeSSH(string File)
        {
            if (_SftpClient == null)
                return 0;
            SftpFile fattr = _SftpClient.Get(File);
            return fattr.Length;
        }
         /// <summary>
         /// Returns DateTime.MinValue when no session exists. The library gives the time in UTC.
         /// </summary>
         private DateTime GetFileLastModifSSH(string File)
        {
            if (_SftpClient == null)
                return DateTime.MinValue;
            DateTime lastmodif = _SftpClient.GetLastWriteTimeUtc(File);
            return lastmodif;
        }

        /// <summary>
        /// Reuses the full listing and keeps only the names. The result is empty without a session.
        /// </summary>
        private string[] GetListFilesSSH(string Path)
        {
            List<string> lst = new List<string>();
            if (_SftpClient != null)
            {
                InfoFileFTP[] lstFiles = GetFileListAllSSH(Path);
                foreach (InfoFileFTP fileInfo in lstFiles)
                    lst.Add(fileInfo.Name);
            }
            return lst.ToArray();
        }
        /// <summary>
        /// Builds the name-to-size map UploadFolder uses from the same listing as
        /// GetFileListAllSSH.
        /// </summary>
        private Dictionary<string,long> GetListFilesSizeSSH(string Path)
        {
            Dictionary<string, long> lst = new Dictionary<string, long>();
            if (_SftpClient != null)
            {
                InfoFileFTP[] lstFiles = GetFileListAllSSH(Path);
                foreach (InfoFileFTP fileInfo in lstFiles)
                    lst.Add(fileInfo.Name,fileInfo.Size);
            }
            return lst;
        }

        /// <summary>
        /// Lists every entry the library returns for the folder, with no filter on entry type,
        /// converting each to an InfoFileFTP with its UTC last-write time.
        /// </summary>
        public InfoFileFTP[] GetFileListAllSSH(string Path)
        {
            List<InfoFileFTP> lst = new List<InfoFileFTP>();
            if (_SftpClient != null)
            {
                IEnumerable< SftpFile> fileEnumerable = _SftpClient.ListDirectory("./"+Path.TrimStart('.', '/').TrimEnd('*','/'));
                foreach (SftpFile fileInfo in fileEnumerable)
                {
                    lst.Add(new InfoFileFTP(fileInfo.Name, fileInfo.Length, fileInfo.LastWriteTimeUtc));
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// Keeps directory entries only, using the same path conversion as GetFileListAllSSH.
        /// </summary>
        public string[] ListDirectoriesSSH(string Path)
        {
            List<string> lst = new List<string>();
            if (_SftpClient != null)
            {
                List<string> lstAll = new List<string>();
                foreach(var item in _SftpClient.ListDirectory("./"+Path.TrimStart('.','/').TrimEnd('*','/')))
                {
                    if (item.IsDirectory)
                        lstAll.Add(item.Name);
                }
                foreach (var item in lstAll)
                {
                    // The "." and ".." entries are removed so that only real subfolders are
                    // returned.
                    if (item != "." && item != "..")
                        lst.Add(item);
                }
            }
            return lst.ToArray();
        }
        #endregion
    }

}
