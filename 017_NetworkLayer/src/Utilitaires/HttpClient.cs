/*
 * Wraps WebClient so that every request it builds goes through InitWebRequest. This covers
 * WebClient's own operations, the Uri overloads and the public string-URL GetWebRequest.
 * InitWebRequest applies the user agent, the redirect setting, the shared cookie container, basic
 * credentials, a SESSION_ID cookie and a bearer header, then records the URL in LastQuery. These
 * settings live in fields that are read when each request is built, so they must be set before the
 * request is made. Head, DownloadFile, Download, Upload, ChunkUploadFile and TestsRedirections all
 * build on such requests; the two download methods resume partial files with a Range header and
 * retry in a loop. GetFileInfos is static and uses a fresh WebClient, so none of the instance
 * settings apply to it.
 */
using logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Text;
using System.Collections.Specialized;
using System.Web.Script.Serialization;
using System.Threading;
using TemplateObjet;

namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Extension of .NET's WebClient class with some extended features such as :
    ///  - Local cookies memory
    ///  - Credentials such as basic http authentication or bearer token
    ///  - IIS Rensaren SESSION_ID 
    ///  - Uploading/downloading of binaries with resuming if connection problem occurs
    /// </summary>
    public class HttpClient : WebClient
    {
        /// <summary>
        /// Buffer size handed to every ProgressTraitment.Copy call in this class: 131072 bytes,
        /// which is 128 KiB.
        /// </summary>
        private const int TRANSFERT_CHUNKSIZE = 131072;

        /// <summary>
        /// Set by InitWebRequest to the URL of the most recently prepared request, so HEAD probes
        /// and redirect hops overwrite it too.
        /// </summary>
        private string _LastQuery;
        public string LastQuery
        {
            get
            {
                return _LastQuery;
            }
        }

        /// <summary>
        /// Get the http error code of a webexception
        /// Returns null if no http error code
        /// </summary>
        public static HttpStatusCode? GetHttpErrorCode(Exception ex)
        {
            // Gives null for any exception that is not a WebException, and for a WebException
            // whose Response is not an HttpWebResponse, such as a timeout or a name-resolution
            // failure where no response arrived.
            WebException webEx = ex as WebException;
            
            if(webEx!=null)
            {
                HttpWebResponse webResponse = webEx.Response as HttpWebResponse;
                if(webResponse!=null)
                {
                    return webResponse.StatusCode;
                }
            }
            return null;
        }

        /// <summary>
        /// Shared setup for all three GetWebRequest paths. A null method leaves the request's
        /// current Method unchanged.
        /// </summary>
        protected void InitWebRequest(HttpWebRequest request,string method=null)
        {
            request.UserAgent = "Rensaren " + LoadResources.LoadPack.ProductVersion.ToString();
            request.AllowAutoRedirect = _AllowAutoRedirect;

            // With one container shared by all requests, cookies set by one response are sent on
            // the next; while _Cookies is null, no container is attached.
            if (_Cookies != null)
            {
                request.CookieContainer = _Cookies;
            }

            if (_Credentials != null)
            {
                // PreAuthenticate lets later requests to the same URI send the Authorization
                // header without first waiting for a 401 challenge.
                request.PreAuthenticate = true;
                request.Credentials = _Credentials;
            }

            // The ID is URL-encoded and appended to any raw Cookie header already on the request,
            // joined by ';'; an existing "a=1" becomes "a=1;SESSION_ID=<encoded id>".
            if(_RensarenSessionID!=null)
            {
                string sessionID = "SESSION_ID=" + HttpUtility.UrlEncode(_RensarenSessionID);
                if(request.Headers["cookie"]!=null)
                {
                    request.Headers["cookie"] = request.Headers["cookie"] + ";" + sessionID;
                }
                else
                {
                    request.Headers["cookie"] = sessionID;
                }
            }
            
            // The token is sent as given, prefixed with "Bearer ", on every request once SetBearer
            // has stored a non-null value.
            if(_Bearer!=null)
            {
                request.Headers.Add("Authorization", "Bearer " + _Bearer);
            }

            if(method!=null) { request.Method = method; }
            // Subclass hook called after all settings are applied and before the URL is recorded
            // and logged, so an override can still change the method, headers or credentials.
            this.OnInitWebRequest(request);
            _LastQuery = request.RequestUri.ToString();
            ULog.ThreadLog.Debug("Requête http ({0}) {1}", request.Method, request.RequestUri);
        }
        protected virtual void OnInitWebRequest(HttpWebRequest request)
        {

        }
        
        /// <summary>
        /// base.GetWebRequest returns an HttpWebRequest for http and https addresses; for any other
        /// scheme the cast throws InvalidCastException.
        /// </summary>
        protected WebRequest GetWebRequest(Uri address, string method)
        {
            HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);
            InitWebRequest(request,method);
            return request;
        }
        /// <summary>
        /// WebClient calls this override for its own operations, such as DownloadString and
        /// UploadData, so they get the same settings.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);
            InitWebRequest(request,null);
            return request;
        }

        /// <summary>
        /// While null, requests carry no CookieContainer.
        /// </summary>
        private CookieContainer _Cookies;
        /// <summary>
        /// Session cookies
        /// </summary>
        public CookieContainer Cookies
        {
            get
            {
                return this._Cookies;
            }
            set
            {
                this._Cookies = value;
            }
        }


        /// <summary>
        /// When non-null, this value is sent as a SESSION_ID cookie on every request.
        /// </summary>
        private string _RensarenSessionID;
        /// <summary>
        /// Préserve la session rensaren sur le serveur
        /// </summary>
        public string RensarenSessionID
        {
            get
            {
                return this._RensarenSessionID;
            }
            set
            {
                this._RensarenSessionID = value;
            }
        }

        /// <summary>
        /// HTTP redirect setting
        /// If true, http redirect are automaticaly handled
        /// </summary>
        public bool AllowAutoRedirect {
            set { _AllowAutoRedirect = value; }
            get { return _AllowAutoRedirect; }
        }
        /// <summary>
        /// Defaults to true. TestsRedirections clears it temporarily and restores it afterwards;
        /// the two download methods override it per request.
        /// </summary>
        bool _AllowAutoRedirect = true;

        /// <summary>
        /// Set the credentials for this session (basic http password authentification)
        /// </summary>
        public void SetCredentials(string Domain, string Username, string Password)
        {
            _Credentials = new CredentialCache();
            _Credentials.Add(new Uri("http://" + Domain), "Basic", new NetworkCredential(Username, Password));
            _Credentials.Add(new Uri("https://" + Domain), "Basic", new NetworkCredential(Username, Password));

        }

        /// <summary>
        /// Credentials helper
        /// </summary>
        private CredentialCache _Credentials;

        public void SetBearer(string Bearer)
        {
            _Bearer = Bearer;
        }
        String _Bearer;


        /// <summary>
        /// The caller must dispose the returned response. A non-success status arrives as a
        /// WebException thrown from GetResponse.
        /// </summary>
        public WebResponse Head(string url)
        {
            return GetWebRequest(url, "HEAD").GetResponse();
        }
        public HttpWebRequest GetWebRequest(string url, string method=null)
        {
            if(!url.StartsWith("http://") && !url.StartsWith("https://"))
            {

                StringBuilder newUrl = new StringBuilder();
                newUrl.Append(this.BaseAddress);
                if (BaseAddress.EndsWith("/"))
                {
                    if (url.StartsWith("/"))
                    {
                        newUrl.Append(url.Substring(1));
                    }
                    else
                    {
                        newUrl.Append(url);
                    }
                }
                else
                {
                    if(!url.StartsWith("/"))
                    {
                        newUrl.Append("/");
                    }
                    newUrl.Append(url);
                }

                url = newUrl.ToString();
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            InitWebRequest(request,method);
            return request;
        }


        /// <summary>
        /// Returns the text after the first "filename=" in Content-Disposition, matched
        /// case-insensitively, or null when there is none. A value that starts with a quote loses
        /// its first and last characters, so filename="a.txt" gives a.txt. Any parameters that
        /// follow the filename stay in the result.
        /// </summary>
        public string GetContentFilename(WebResponse webResponse)
        {
            string header = webResponse.Headers["content-disposition"];
            if (!string.IsNullOrEmpty(header))
            {
                string value = "filename=";
                int pos = header.IndexOf(value, StringComparison.CurrentCultureIgnoreCase);
                if (pos >= 0)
                {
                    string filename = header.Substring(pos + value.Length);
                    if (filename.StartsWith("\""))
                    {
                        filename = filename.Substring(1);
                        filename = filename.Substring(0, filename.Length - 1);
                    }
                    if (filename != "") return filename;
                }
            }
            return null;
        }
       

        /// <summary>
        /// Keeps only the part after the last '/', '\\' or ':', so any directory part is stripped:
        /// "dir/../x.bin" gives "x.bin". A leaf of "." or ".." becomes "", which callers treat as
        /// no name.
        /// </summary>
        private static string GetLeafName(string name)
        {
            if (name == null) return null;
            string leaf = name.Substring(name.LastIndexOfAny(new[] { '/', '\\', ':' }) + 1);
            return leaf == "." || leaf == ".." ? "" : leaf;
        }

        /// <summary>
        /// Result of Download: the requested URL, the final local path, the chosen file name (which
        /// may be empty or null) and the response content type.
        /// </summary>
        public class DownloadedFile
        {
            public readonly string URL;
            public readonly string Path;
            public readonly string ServerFilename;
            public readonly string MimeType;
            public DownloadedFile(string url, string path, string serverFilename, string mimeType)
            {
                URL = url;
                Path = path;
                MimeType = mimeType;
                ServerFilename = serverFilename;
            }
        }

        /// <summary>
        /// Downloads url into destinationFilename and returns the content type. With resume, a HEAD
        /// request checks whether an existing file already has the advertised Content-Length, and
        /// if so the method returns without downloading. Otherwise the existing file is kept and
        /// the transfer continues from its length. Without resume, the file is deleted first.
        /// </summary>
        public string DownloadFile(ProgressTraitment downloadTraitment, string url, string destinationFilename = null, bool resume = true, int maxRetries = 10)
        {
            string mimeType = "";
            long totalLen = 0;

            if (resume)
            {
                using (WebResponse webResponse = this.Head(url))
                {

                    if (File.Exists(destinationFilename))
                    {
                        mimeType = webResponse.ContentType;
                        long length = 0;
                        string contentLengthAsString = webResponse.Headers[HttpResponseHeader.ContentLength];
                        // A missing or unparsable Content-Length leaves length at 0, so in that
                        // case only an empty local file counts as already complete.
                        if (contentLengthAsString != null && contentLengthAsString != "") long.TryParse(contentLengthAsString, out length);

                        bool sizeIsOk = false;
                        using (Stream stream = File.Open(destinationFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            sizeIsOk = stream.Length == length;
                        }
                        if (sizeIsOk) return mimeType;
                    }
                }
            }
            else
            {
                if (File.Exists(destinationFilename))
                    File.Delete(destinationFilename);
            }


            // With maxRetries 10 the loop makes up to 11 attempts, because the test passes for 10
            // down to 0. During the last attempt maxRetries has dropped to -1, and that value
            // makes the catch blocks rethrow.
            while (maxRetries-- >= 0)
                {
                try
                {
                    using (Stream fileStream = downloadTraitment.OpenFile(destinationFilename, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                    {
                        // The local length is the resume point: a file holding 4090191 bytes from
                        // an earlier attempt produces the header "Range: bytes=4090191-".
                        long fileResumePosition = fileStream.Length;

                        HttpWebRequest webRequest = this.GetWebRequest(url);
                        // Set after InitWebRequest, so downloads follow redirects whatever
                        // AllowAutoRedirect says.
                        webRequest.AllowAutoRedirect = true;

                        if (fileResumePosition != 0)
                            webRequest.AddRange(fileResumePosition);

                        using (WebResponse webResponse = webRequest.GetResponse())
                        {
                            mimeType = webResponse.ContentType;

                            using (Stream webResponseReceiveStream = webResponse.GetResponseStream())
                            {
                                // parse the start of the range allowed from the header
                                // ie: bytes 4090191-5473109/5473110
                                string startRange = webResponse.Headers[HttpResponseHeader.ContentRange];
                                // The write position comes from the server's Content-Range start,
                                // not from the local length; "bytes 4090191-5473109/5473110" seeks
                                // to 4090191. A reply without Content-Range leaves the stream at
                                // 0, so the body is written from the start of the file.
                                if (startRange != null && startRange.IndexOf("-") > 0)
                                {
                                    fileStream.Seek(long.Parse(startRange.Substring("bytes ".Length, startRange.IndexOf("-") - "bytes ".Length)), SeekOrigin.Begin);
                                }
                                string contentLengthAsString = webResponse.Headers[HttpResponseHeader.ContentLength];
                                // For a ranged reply this is the number of remaining bytes, not
                                // the full file size. It is passed to Copy as the expected total,
                                // with -1 passed when the value is negative.
                                if (contentLengthAsString != null && contentLengthAsString != "") long.TryParse(contentLengthAsString, out totalLen);

                                downloadTraitment.Copy(webResponseReceiveStream, fileStream, totalLen < 0 ? -1 : totalLen, bufferSize: TRANSFERT_CHUNKSIZE);
                            }
                        }
                    }
                    // Reached only after a complete copy; any exception skips this break and the
                    // loop tries again.
                    break;
                }
                catch (WebException webEx) // ie 404
                {
                    // Stays true unless the 416/501 branch has already handled the status; while
                    // true, 3xx and 4xx codes are rethrown without retry.
                    bool deleteOnHttpError = true;
                    HttpWebResponse webResponse = webEx.Response as HttpWebResponse;
                    if (webResponse != null)
                    {
                        // A 503 or 404 ends the download immediately, whatever retries remain.
                        if (webResponse.StatusCode == HttpStatusCode.ServiceUnavailable || webResponse.StatusCode == HttpStatusCode.NotFound) throw;
                        // A 416 or 501 means the range request cannot be served. The partial file
                        // is deleted, so the next attempt starts at byte 0 with no Range header.
                        if (webResponse.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable || webResponse.StatusCode == HttpStatusCode.NotImplemented)
                        {
                            if (File.Exists(destinationFilename)) File.Delete(destinationFilename);
                            deleteOnHttpError = false;
                        }
                        if (deleteOnHttpError)
                        {
                            // Integer division gives the status class: 403 / 100 = 4, so it is
                            // rethrown, while 500 gives 5 and is retried.
                            int codeClass = ((int)(webResponse.StatusCode)) / 100;
                            if (codeClass == 3 || codeClass == 4)
                            {
                                throw;
                            }
                        }
                    }

                    // Server errors and failures with no HTTP response are retried until the
                    // attempt budget is used up.
                    if (maxRetries < 0) throw;
                }
                catch (IOException)
                {
                    // I/O errors, such as a dropped connection during Copy, are retried the same
                    // way.
                    if (maxRetries < 0) throw;
                }
            }


            return mimeType;
        }

        /// <summary>
        /// Downloads to a temporary file named from the Base64 of the URL's UTF-8 bytes, so
        /// repeated calls for the same URL reopen and resume the same file. When outPath is given,
        /// the finished file is then moved there. With resume and outPath both set, a HEAD request
        /// first checks whether the final target already has the advertised length, and if so it is
        /// returned untouched. The reported name comes from Content-Disposition when present,
        /// otherwise from the URL's last segment.
        /// </summary>
        public DownloadedFile Download(ProgressTraitment downloadTraitment, string url, string outPath = null, bool resume = true, int maxRetries = 10)
        {
            string tempFilename = "download-"+Convert.ToBase64String(Encoding.UTF8.GetBytes(url));
            string myPath = Path.Combine(Path.GetTempPath(), tempFilename);
            string filename = GetLeafName(Path.GetFileName(url));

            string mimeType = null;
            long totalLen = 0;

            if (resume)
            {
                if (outPath != null)
                {
                    using (WebResponse webResponse = this.Head(url))
                    {
                        string serverFilename = GetContentFilename(webResponse);
                        if (serverFilename != null) filename = GetLeafName(serverFilename);
                        string fullTargetFile = outPath;
                        // outPath may be a folder or a file path. For a folder, the
                        // server-supplied name is appended, or the temporary name when no usable
                        // name exists.
                        if (Directory.Exists(fullTargetFile))
                        {
                            fullTargetFile = outPath;
                            if (filename == null || filename == "")
                                fullTargetFile = Path.Combine(fullTargetFile, tempFilename);
                            else
                                fullTargetFile = Path.Combine(fullTargetFile, filename);
                        }


                        if (File.Exists(fullTargetFile))
                        {
                            long length = 0;
                            string contentLengthAsString = webResponse.Headers[HttpResponseHeader.ContentLength];
                            if (contentLengthAsString != null && contentLengthAsString != "") long.TryParse(contentLengthAsString, out length);

                            bool sizeIsOk = false;
                            using (Stream stream = File.Open(fullTargetFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                sizeIsOk = stream.Length == length;
                            }
                            if (sizeIsOk) return new DownloadedFile(url, fullTargetFile, filename, webResponse.ContentType);
                        }
                    }
                }
            }
            else
            {
                // Without resume only the temporary file is cleared; an existing file at outPath
                // is replaced only at the end.
                if (File.Exists(myPath))
                    File.Delete(myPath);
            }


            // Same attempt budget as DownloadFile: maxRetries + 1 attempts, with rethrow during
            // the last one.
            while (maxRetries-- >= 0)
            {
                try
                {
                    using (Stream myFileStream = downloadTraitment.OpenFile(myPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                    {
                        long myFileResumePosition = myFileStream.Length;

                        HttpWebRequest webRequest = this.GetWebRequest(url);
                        webRequest.AllowAutoRedirect = true;

                        if (myFileResumePosition != 0)
                            webRequest.AddRange(myFileResumePosition);

                        using (WebResponse webResponse = webRequest.GetResponse())
                        {
                            mimeType = webResponse.ContentType;

                            using (Stream webResponseReceiveStream = webResponse.GetResponseStream())
                            {
                                // parse the start of the range allowed from the header
                                // ie: bytes 4090191-5473109/5473110
                                string startRange = webResponse.Headers[HttpResponseHeader.ContentRange];
                                if (startRange != null && startRange.IndexOf("-") > 0)
                                {
                                    myFileStream.Seek(long.Parse(startRange.Substring("bytes ".Length, startRange.IndexOf("-") - "bytes ".Length)), SeekOrigin.Begin);
                                }

                                string serverFilename = GetContentFilename(webResponse);
                                // A name taken from the GET response replaces any name from the
                                // HEAD request or the URL.
                                if (serverFilename != null) filename = GetLeafName(serverFilename);
                                string contentLengthAsString = webResponse.Headers[HttpResponseHeader.ContentLength];
                                if (contentLengthAsString != null && contentLengthAsString != "") long.TryParse(contentLengthAsString, out totalLen);


                                downloadTraitment.Copy(webResponseReceiveStream, myFileStream, totalLen < 0 ? -1 : totalLen, bufferSize: TRANSFERT_CHUNKSIZE);
                                
                            }
                        }
                    }
                    break;
                }
                catch (WebException webEx) // ie 404
                {
                    bool deleteOnHttpError = true;
                    HttpWebResponse webResponse = webEx.Response as HttpWebResponse;
                    if (webResponse != null)
                    {
                        // Unlike DownloadFile, this method has no special case for 404 or 503: a
                        // 404 is still rethrown because it is a 4xx, while a 503 is retried.
                        if (webResponse.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable || webResponse.StatusCode == HttpStatusCode.NotImplemented)
                        {
                            if (File.Exists(myPath)) File.Delete(myPath);
                            deleteOnHttpError = false;
                        }
                        if (deleteOnHttpError)
                        {
                            int codeClass = ((int)(webResponse.StatusCode)) / 100;
                            if (codeClass == 3 || codeClass == 4)
                            {
                                throw;
                            }
                        }
                    }
                    
                    if (maxRetries < 0) throw;
                }
                catch (IOException)
                {
                    if (maxRetries < 0) throw;
                }
            }

            // The transfer always completes in the temporary file first; outPath receives the file
            // only through the move below.
            if (outPath != null)
            {
                string fullDestination = outPath;
                if (Directory.Exists(fullDestination))
                {
                    fullDestination = outPath;
                    // A separator is added only when missing, so "C:\out" plus "a.zip" becomes
                    // "C:\out\a.zip".
                    if (!fullDestination.EndsWith("/") && !fullDestination.EndsWith(@"\")) fullDestination += Path.DirectorySeparatorChar;
                    if (filename == null || filename == "")
                        fullDestination += tempFilename;
                    else
                        fullDestination += filename;
                }

                // An existing target is deleted first because File.Move does not overwrite.
                if (File.Exists(fullDestination))
                    File.Delete(fullDestination);
                File.Move(myPath, fullDestination);
                myPath = fullDestination;
            }


            return new DownloadedFile(url, myPath, filename, mimeType);
        }


        /// <summary>
        /// Upload a stream 
        /// </summary>
        public string Upload(ProgressTraitment uploadTraitment, string url, Stream sourceStream, long length = -1, bool directTransfert = true, string contentType = "application/binary")
        {
            // A non-positive length is replaced by the bytes left after the current position when
            // the stream can seek; length -1 at position 200 of a 1000-byte stream gives 800. If
            // the length is still non-positive, chunked transfer encoding is used instead of
            // Content-Length.
            if (length <= 0 && sourceStream.CanSeek)
            {
                length = sourceStream.Length - sourceStream.Position;
            }

            HttpWebRequest webRequest = GetWebRequest(url, "POST");
            // With directTransfert true the body is not buffered in memory, which is why
            // ContentLength or SendChunked must be set before GetRequestStream.
            webRequest.AllowWriteStreamBuffering = !directTransfert;
            webRequest.ContentType = contentType;
            if (length > 0)
            {
                webRequest.ContentLength = length;
            }
            else
            {
                webRequest.SendChunked = true;
            }
            using (Stream requestStream = webRequest.GetRequestStream())
            {
                if (uploadTraitment == null)
                    sourceStream.CopyTo(requestStream);
                else
                    uploadTraitment.Copy(sourceStream, requestStream, length, bufferSize:TRANSFERT_CHUNKSIZE);
            }

            string responseText;
            // A non-success status throws WebException here. A successful body is read in full as
            // text.
            using (Stream responseStream = webRequest.GetResponse().GetResponseStream())
            {
                using(StreamReader readerStream = new StreamReader(responseStream))
                {
                    responseText=readerStream.ReadToEnd();
                }
            }
            return responseText;
        }

        /// <summary>
        /// Shape of the JSON returned by the "_a=su" call: the byte offset at which to resume, and
        /// the upload id.
        /// </summary>
        class HttpUploadStatus
        {
            public long position = 0;
            public string token = "";
        }
        /// <summary>
        /// Sends an "_a=su" GET carrying the file name and size, and the server replies with the
        /// offset at which to resume. The stream is then POSTed from that offset in 1 MiB pieces,
        /// each tagged with "_a=uf", "_pos" and "_id". Any exception restarts from the status call,
        /// so an interrupted upload continues at whatever offset the server reports. The sixth
        /// failure rethrows.
        /// </summary>
        public void ChunkUploadFile(string Url, string fileName, Stream file, NameValueCollection Args = null)
        {
            bool send = false;
            int errorCount = 0;
            Uri serverAddr = new Uri(Url);
            NameValueCollection query = HttpUtility.ParseQueryString(serverAddr.Query);
            if (Args != null && Args.Count > 0)
                query.Add(Args);
            while (!send)
            {
                try
                {
                    StringBuilder newServerAddr = new StringBuilder();
                    // The query is rebuilt from the parsed original plus Args. If the original
                    // URL had no query, Args are dropped and "?&_a=su" is sent.
                    newServerAddr.Append(serverAddr.GetLeftPart(UriPartial.Path));
                    if (serverAddr.Query == "")
                        newServerAddr.Append("?");
                    else
                        newServerAddr.Append("?" + query.ToString());

                    string result = this.DownloadString(newServerAddr.ToString() + "&_a=su" + "&_file=" + fileName + "&_size=" + file.Length);
                    JavaScriptSerializer jsSerializer = new JavaScriptSerializer();

                    HttpUploadStatus status = jsSerializer.Deserialize<HttpUploadStatus>(result);
                    long position = status.position; string token = status.token;

                    // Piece size is 1048576 bytes, which is 1 MiB.
                    byte[] dataBuffer = new byte[1048576];
                    file.Seek(position, SeekOrigin.Begin);

                    int readed = file.Read(dataBuffer, 0, dataBuffer.Length);
                    while (readed > 0)
                    {
                        // A full buffer is sent as it is. A shorter final read is first copied
                        // into an array of exactly that size, so no leftover bytes from the
                        // previous piece are sent.
                        if (readed == dataBuffer.Length)
                        {
                            string uploadResponse = Encoding.UTF8.GetString(UploadData(Url + "&_a=uf" + "&_pos=" + position + "&_id=" + token, "POST", dataBuffer));
                        }
                        else
                        {
                            byte[] dataBuffer2 = new byte[readed];
                            Buffer.BlockCopy(dataBuffer, 0, dataBuffer2, 0, readed);
                            string uploadResponse = Encoding.UTF8.GetString(UploadData(Url + "&_a=uf" + "&_pos=" + position + "&_id=" + token, "POST", dataBuffer2));
                        }
                        position += readed;
                        readed = file.Read(dataBuffer, 0, dataBuffer.Length);
                    }
                    send = true;
                }
                catch (Exception ex)
                {
                    errorCount++;
                    if (errorCount > 5) throw ex;
                    // Fixed 200 ms pause between attempts.
                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>
        /// Opens Url with a new WebClient and returns Content-Length together with the raw text
        /// after "filename=" in Content-Disposition, or an empty name. Unlike GetContentFilename,
        /// this method keeps any quotes. A missing Content-Length makes long.Parse throw, which
        /// counts as a failed attempt. After three failures an ArgumentException carrying the URL
        /// and the last message is thrown.
        /// </summary>
        public static HttpFileInfos GetFileInfos(string Url)
        {
            int errorCount = 0;
            bool send = false;
            while (!send)
            {
                try
                {
                    WebClient Wb = new WebClient();
                    using (var sr = Wb.OpenRead(Url))
                    {
                        string filename = string.Empty;
                        string header_contentDisposition = Wb.ResponseHeaders["content-disposition"];
                        long length = long.Parse(Wb.ResponseHeaders["content-length"]);
                        if (!string.IsNullOrEmpty(header_contentDisposition))
                        {
                            string value = "filename=";
                            int indexOf_cd = header_contentDisposition.IndexOf(value, StringComparison.CurrentCultureIgnoreCase);
                            if (indexOf_cd >= 0)
                            {
                                filename = header_contentDisposition.Substring(indexOf_cd + value.Length);
                            }
                        }
                        return new HttpFileInfos(length, filename);
                    }
                }
                catch (Exception ex)
                {
                    errorCount++;
                    if (errorCount >= 3)
                    {
                        throw new System.ArgumentException(string.Format("Erreur durant l'obtention des informations à {0} l'erreur retournée est {1}: ", Url, ex.Message));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Calcul de l'url réel d'une url devant possiblement être redirigée
        /// </summary>
        public string TestsRedirections(string originalURL)
        {
            var myAllowAutoRedirect = AllowAutoRedirect;
            try
            {
                string RealUrl=originalURL;
                // InitWebRequest reads this instance setting on every hop, so each request stops
                // at the first redirect instead of following it.
                this.AllowAutoRedirect = false;
                // Allows 10 requests: the check passes for 10 down to 1, and the eleventh pass
                // throws.
                int maxRedirect = 10;
                while (true)
                {
                    if (maxRedirect-- <= 0) throw new Exception("Trop de redirections dans l'appel au serveur");
                    WebResponse webResponse = null;
                    try
                    {
                        HttpWebRequest webRequest = this.GetWebRequest(RealUrl);
                        webRequest.Method = "GET";
                        webResponse = webRequest.GetResponse();
                        HttpWebResponse httpWebResponse = webResponse as HttpWebResponse;
                        if (httpWebResponse != null)
                        {
                            if (httpWebResponse.StatusCode == HttpStatusCode.MovedPermanently
                             || httpWebResponse.StatusCode == HttpStatusCode.Found
                             || httpWebResponse.StatusCode == HttpStatusCode.TemporaryRedirect
                             || httpWebResponse.StatusCode == HttpStatusCode.MovedPermanently)
                            {
                                string[] locs = httpWebResponse.Headers.GetValues("Location");
                                if (locs.Length < 1) throw new Exception("redirection demandée mais non fournie");
                                // A Location that is not absolute goes back through
                                // GetWebRequest(string), which joins it to BaseAddress rather than
                                // to the current URL.
                                RealUrl = locs[0];
                                continue;
                            }
                            return RealUrl;
                        }

                    }
                    finally
                    {
                        // Each response is closed before the next hop so that its connection is
                        // released.
                        if (webResponse != null) webResponse.Close();
                    }

                }
            }
            finally
            {                
                AllowAutoRedirect = myAllowAutoRedirect;
            }
        }

    }
    /// <summary>
    /// Contains http upload/download informations, filesize and filename
    /// </summary>
    public class HttpFileInfos
    {
        public long Length => _Length;   private long _Length;
        public string FileName => _FileName;   private string _FileName;
        /// <summary>
        /// Immutable pair of size and name, filled by GetFileInfos.
        /// </summary>
        public HttpFileInfos(long Length, string FileName)
        {
            this._Length = Length;
            this._FileName = FileName;
        }
    }
}
