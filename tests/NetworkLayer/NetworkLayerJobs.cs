/*
 * Integration tests that drive the NetworkLayer library end to end over loopback. They cover a VNW
 * daemon and client pair with a custom echo query, and an HTTP client against an in-process
 * HttpListener that fakes resumable download and chunked upload. They also cover FTP, SFTP and
 * POP3 clients against external loopback servers, a line reader that can run backwards, signed zip
 * archives, and smaller helpers for challenge/response, X.509, pipe IPC, URLs and network
 * classification. The daemon and the HTTP listener are stopped in finally blocks so a failed
 * assertion does not leave them bound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using NetworkLayer.Comm;
using NetworkLayer.Utilitaires;
using NetworkLayer.Utilitaires.MailClients;
using TemplateObjet;
using Xunit;

namespace Tests.NetworkLayer
{
    // Servers on loopback started by .ci/setup-servers.sh (account vnwtest / vnwtest-pass).
    public class NetworkLayerJobs
    {
        /// <summary>
        /// The FTP, SFTP and POP3 tests log in with these, so they must match the account
        /// provisioned on those servers.
        /// </summary>
        const string User = "vnwtest", Pass = "vnwtest-pass";

        /// <summary>
        /// Query handler registered under the command "echo". ValidateQuery returns null and sets
        /// args to null, so ExecuteQuery receives null args.
        /// </summary>
        class Echo : IVNWQuery
        {
            public string GetQueryCmd() { return "echo"; }
            public VNWPacket ValidateQuery(VNWSlot slot, ProgressTraitment tt, VNWPacket p, out object[] args) { args = null; return null; }
            public VNWPacket ExecuteQuery(VNWSlot slot, ProgressTraitment tt, VNWPacket p, object[] args)
            {
                // The notice carries the received data length and is sent before the response. For
                // "bonjour" the client's interceptor records "7".
                slot.SendPacket(tt, VNWPacket.BuildNotice("echoed", p.Data.Length.ToString()));
                VNWPacket rep = VNWPacket.BuildResponse(p, 0, p.Data.ToUpper());
                // A reply to an encrypted query is marked for encryption too; the test later
                // asserts the reply's properties include Crypted.
                if ((p.Properties & VNWPacketProperties.Crypted) != 0) rep.SetEncryption(VNWCrypting.Always);
                return rep;
            }
        }

        [Fact]
        public void VnwLink_QueryNoticeZipCryptAndBadLine()
        {
            var daemon = new VNWDaemon();
            daemon.Queries.Add(new Echo());
            // Port 0 lets the system pick a free port, which is read back from LocalEndPoints
            // before the client connects.
            daemon.Start(new IPEndPoint(IPAddress.Loopback, 0));
            int port = daemon.LocalEndPoints[0].Port;
            try
            {
                var tt = new ProgressTraitment();
                var client = new VNWClient();
                client.Connect(tt, "127.0.0.1", port);
                var notices = new List<string>();
                // The list is guarded by the same lock that the later assertion takes.
                client.InterceptNotice("ECHOED", (c, n, m) => { lock (notices) notices.Add(m); return true; });

                VNWPacket rep = client.Query(tt, VNWPacket.BuildQuery("echo", "bonjour"));
                Assert.Equal(0, rep.iResponse);
                Assert.Equal("BONJOUR", rep.Data);

                // Zipping and AES are turned on for the session, so the reply to the large query
                // below is expected to come back both gzipped and encrypted.
                client.SetZipping(tt, 200);
                client.SetCrypting(tt, VNWCryptingMethod.AES);
                // Each repeated line is 9 characters, so the payload is 600 × 9 + 3 = 5403
                // characters. That is far above the zipping value of 200, and the é exercises
                // non-ASCII text through compression and encryption.
                string big = string.Concat(Enumerable.Repeat("ligne é\r\n", 600)) + "fin";
                VNWPacket q = VNWPacket.BuildQuery("echo", big);
                q.SetEncryption(VNWCrypting.AES256);
                rep = client.Query(tt, q);
                Assert.Equal(big.ToUpper(), rep.Data);
                Assert.Equal(VNWPacketProperties.Crypted | VNWPacketProperties.GZipped, rep.Properties);
                // Exactly one encrypted send is expected, the large query; the earlier plain query
                // adds nothing to this counter.
                Assert.Equal(1, client.Stats.Send.QtyCrypt.TotalValue);
                // The notices arrive in query order: "7" from "bonjour", then "5403" from the
                // large payload.
                lock (notices) Assert.Equal(new[] { "7", big.Length.ToString() }, notices);

                // A raw TCP session bypasses VNWClient to check the daemon's text-line errors. A
                // malformed base64 line yields code 3, and an unknown command yields code 1 on the
                // same socket, so the connection survives the first error.
                using (var raw = new TcpClient("127.0.0.1", port))
                {
                    var w = new StreamWriter(raw.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                    var r = new StreamReader(raw.GetStream());
                    w.WriteLine("*base64* 3 ???");
                    Assert.Equal("=3 - Commande mal formée", r.ReadLine());
                    w.WriteLine("inconnue x");
                    Assert.Equal("=1 - Commande inconnue", r.ReadLine());
                }
                client.Close();
            }
            finally { daemon.Stop(); }
        }

        [Fact]
        public void Http_DownloadResumesAndChunkUploadResumes()
        {
            // The pattern i*7 truncated to a byte makes every offset matter, so a resume from the
            // wrong position would show in the byte comparison.
            byte[] content = Enumerable.Range(0, 300000).Select(i => (byte)(i * 7)).ToArray();
            byte[] uploaded = new byte[2500000];
            // Shared with the server thread. The upload route overwrites it with the end of each
            // chunk it receives.
            int uploadedLen = 1048576; // the server already holds the first MiB
            // Records the start of the Range the server saw; -1 means no ranged request arrived.
            long rangeAsked = -1;
            // A free port is found by binding a TcpListener to port 0 and releasing it, then the
            // HttpListener takes that port.
            var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            // The background thread serves until http.Stop makes GetContext throw, then exits.
            // Requests to /f get the file with Range support. Requests with _a=su get a JSON
            // position and token. Any other request is treated as an upload chunk written at _pos.
            new Thread(() =>
            {
                while (http.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = http.GetContext(); } catch { return; }
                    var rq = ctx.Request; var rs = ctx.Response;
                    if (rq.Url.AbsolutePath == "/f")
                    {
                        long from = 0;
                        if (rq.Headers["Range"] != null)
                        {
                            // For "Range: bytes=120000-", Substring(6) drops "bytes=" and
                            // TrimEnd('-') leaves "120000". Only open-ended ranges are parsed
                            // here.
                            from = rangeAsked = long.Parse(rq.Headers["Range"].Substring(6).TrimEnd('-'));
                            rs.StatusCode = 206;
                            rs.AddHeader("Content-Range", "bytes " + from + "-" + (content.Length - 1) + "/" + content.Length);
                        }
                        rs.ContentLength64 = content.Length - from;
                        // HEAD requests get the length headers but no body.
                        if (rq.HttpMethod != "HEAD") rs.OutputStream.Write(content, (int)from, content.Length - (int)from);
                    }
                    else if (rq.QueryString["_a"] == "su")
                    {
                        // The first report gives position 1048576, which tells the client how much
                        // the server already holds.
                        byte[] b = Encoding.UTF8.GetBytes("{\"position\":" + uploadedLen + ",\"token\":\"t1\"}");
                        rs.OutputStream.Write(b, 0, b.Length);
                    }
                    else
                    {
                        var ms = new MemoryStream(); rq.InputStream.CopyTo(ms);
                        // The chunk lands at its _pos offset, and uploadedLen becomes pos plus
                        // length. After the last chunk this must equal 2500000.
                        Array.Copy(ms.ToArray(), 0, uploaded, long.Parse(rq.QueryString["_pos"]), ms.Length);
                        uploadedLen = (int)(long.Parse(rq.QueryString["_pos"]) + ms.Length);
                    }
                    rs.Close();
                }
            }) { IsBackground = true }.Start();
            try
            {
                string file = Path.GetTempFileName();
                // A temp file holding the first 120000 bytes simulates an interrupted download, so
                // the client is expected to ask for Range 120000 and append.
                File.WriteAllBytes(file, content.Take(120000).ToArray());
                var client = new HttpClient();
                client.DownloadFile(new ProgressTraitment(), "http://127.0.0.1:" + port + "/f", file);
                Assert.Equal(120000, rangeAsked);
                Assert.Equal(content, File.ReadAllBytes(file));

                byte[] src = Enumerable.Range(0, uploaded.Length).Select(i => (byte)(i % 251)).ToArray();
                // The server buffer is pre-filled with the first MiB of src, matching the reported
                // position. The whole-buffer equality then holds when the client sends only from
                // that position onward.
                Array.Copy(src, uploaded, 1048576);
                // The URL already has a query string (x=1), so the client must append its own
                // parameters to it.
                client.ChunkUploadFile("http://127.0.0.1:" + port + "/up?x=1", "a.bin", new MemoryStream(src));
                Assert.Equal(src.Length, uploadedLen);
                Assert.Equal(src, uploaded);
                File.Delete(file);
            }
            finally { http.Stop(); }
        }

        /// <summary>
        /// The same scenario runs against the pftp server on 2121 and the sftp server on 2222.
        /// </summary>
        [Theory]
        [InlineData("pftp", 2121)]
        [InlineData("sftp", 2222)]
        public void FtpAndSftp_UploadListDownloadRenameDelete(string protocol, int port)
        {
            var tt = new ProgressTraitment();
            // Login with the wrong password must throw. The client is built with a null URL and
            // given one through the initializer.
            var bad = new FtpClient((VNWURL)null) { URL = VNWURL.FromString(protocol + "://" + User + ":faux@127.0.0.1:" + port + "/") };
            Assert.ThrowsAny<Exception>(() => bad.Login(tt));

            var ftp = new FtpClient((VNWURL)null) { URL = VNWURL.FromString(protocol + "://" + User + ":" + Pass + "@127.0.0.1:" + port + "/") };
            ftp.Login(tt);
            string local = Path.GetTempFileName(), back = local + ".back", name = "job3-" + protocol + ".txt";
            File.WriteAllText(local, string.Concat(Enumerable.Repeat("données FTP\n", 5000)));
            // The text is 5000 × 13 UTF-8 bytes = 65000 bytes, and only the first 10000 are sent
            // to the ".uploading" name.
            ftp.Upload(tt, new MemoryStream(File.ReadAllBytes(local), 0, 10000), name + ".uploading"); // an upload cut short, resumed below
            ftp.Upload(tt, local, name);
            Assert.Contains(name, ftp.GetFileList(tt, "*"));
            ftp.Download(tt, name, back);
            Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(back));
            ftp.MoveFile(name, name + ".old");
            // The ".uploading" file shares the prefix, so exactly one match means the full upload
            // left only the renamed file.
            Assert.Equal(new[] { name + ".old" }, ftp.GetFileList(tt, "*").Where(f => f.StartsWith("job3-" + protocol)));
            ftp.DeleteRemoteFile(tt, name + ".old");
            Assert.DoesNotContain(name + ".old", ftp.GetFileList(tt, "*"));
            ftp.Close();
        }

        [Fact]
        public void AStreamReader_ReadsEveryLineForwardAndBackward()
        {
            // Dernière ligne sans saut de ligne final.
            var reader = new AStreamReader(new MemoryStream(Encoding.UTF8.GetBytes("un\r\ndeux é\ntrois")));
            var lines = new List<string>();
            while (!reader.EndOfStream) lines.Add(reader.ReadLine());
            Assert.Equal(new[] { "un", "deux é", "trois" }, lines);
            // After Revert and Restart, reading yields the lines last to first. The unterminated
            // last line still comes back whole, first.
            reader.Revert();
            reader.Restart();
            lines.Clear();
            while (!reader.EndOfStream) lines.Add(reader.ReadLine());
            Assert.Equal(new[] { "trois", "deux é", "un" }, lines);
        }

        [Fact]
        public void Pop3_ListRetrieveDelete()
        {
            // A unique marker lets the test find its own message among whatever else is in the
            // mailbox.
            string marker = Guid.NewGuid().ToString("N");
            string maildir = "/home/" + User + "/Maildir/new/" + marker + ".eml";
            // The message is written straight into the account's Maildir/new so the POP3 server
            // lists it. It has a body line starting with "." and an 8-bit é.
            File.WriteAllText(maildir, "From: a@b.c\r\nSubject: essai " + marker + "\r\nContent-Transfer-Encoding: 8bit\r\n\r\n.ligne pointée\r\ncorps\r\n");
            var tt = new ProgressTraitment();
            var pop = new Pop3MailClient();
            pop.Connect(tt, VNWURL.FromString("pop3://" + User + ":" + Pass + "@127.0.0.1:1110/"));
            Mail[] mails = pop.ListMails(tt);
            Mail mine = null;
            // Every listed mail is retrieved so its Subject header can be compared with the
            // marker.
            foreach (Mail m in mails)
            {
                pop.RetrieveMail(tt, m);
                if (m.GetHeaderValue("Subject", "") == "essai " + marker) mine = m;
            }
            Assert.NotNull(mine);
            // Body lines are expected to be rejoined with Environment.NewLine.
            Assert.Contains("ligne pointée" + Environment.NewLine + "corps", mine.MessageBody);
            pop.Delete(tt, mine);
            pop.Disconnect(tt);

            var pop2 = new Pop3MailClient();
            // A second session, opened with the host/port/user/password overload, checks that the
            // deletion persisted after Disconnect: one mail fewer. No other mail is assumed to
            // arrive meanwhile.
            pop2.Connect(tt, "127.0.0.1", 1110, User, Pass);
            Assert.Equal(mails.Length - 1, pop2.ListMails(tt).Length);
            pop2.Disconnect(tt);
        }

        [Fact]
        public void SignedZip_WriteReadAndTamperedRefused()
        {
            var key = new RSACryptoServiceProvider(1024);
            // pub holds only the public parameters, so verification below works without the
            // private key.
            var pub = new RSACryptoServiceProvider(); pub.ImportParameters(key.ExportParameters(false));
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var signed = new MemoryStream();
            // IsStreamOwner = false keeps the MemoryStream open after Close so ToArray can still
            // read it.
            var zip = new ZipSecurizedArchive(signed) { IsStreamOwner = false };
            zip.AddStream("a/b.txt", new MemoryStream(Encoding.UTF8.GetBytes("contenu signé")));
            zip.Close(key);

            // The genuine archive is verified with the public key and expanded into a fresh temp
            // directory.
            new ZipSecurizedArchiveReader(new MemoryStream(signed.ToArray()), pub).ExpandTo(dir);
            Assert.Equal("contenu signé", File.ReadAllText(Path.Combine(dir, "a/b.txt")));

            // same signature over other content
            var reader = new ZipSecurizedArchiveReader(new MemoryStream(signed.ToArray()));
            while (reader.GetNextEntry().Name != "hash.md5") { }
            // The genuine signature entry is copied out and rewound so it can be written into
            // another archive.
            var sig = new MemoryStream(); reader.CopyTo(sig); sig.Position = 0;
            var forged = new MemoryStream();
            var zip2 = new ZipSecurizedArchive(forged) { IsStreamOwner = false };
            zip2.AddStream("a/b.txt", new MemoryStream(Encoding.UTF8.GetBytes("contenu changé")));
            // The forged archive carries the genuine signature as an unprotected entry over
            // changed content and is finished without a key. The reader must refuse it with a
            // message mentioning "signature".
            zip2.AddNonProtectedStream("hash.md5", sig);
            zip2.Finish();
            var ex = Assert.ThrowsAny<Exception>(() => new ZipSecurizedArchiveReader(new MemoryStream(forged.ToArray()), pub).ExpandTo(dir));
            Assert.Contains("signature", ex.Message);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ChallengeX509PipeUrlAndNetworks()
        {
            var rsa = new RSACryptoServiceProvider(1024);
            TALDABEXAuthChallengeResponse.GenerateChallenge(rsa, out string challenge, out string expected);
            // A challenge generated and resolved with the same key pair must give back the
            // expected answer.
            Assert.Equal(expected, TALDABEXAuthChallengeResponse.ResolveChallenge(rsa, challenge));
            // GetResponse is deterministic for equal inputs and changes when the secret changes.
            Assert.Equal(TALDABEXAuthChallengeResponse.GetResponse("secret", "defi"), TALDABEXAuthChallengeResponse.GetResponse("secret", "defi"));
            Assert.NotEqual(TALDABEXAuthChallengeResponse.GetResponse("secret", "defi"), TALDABEXAuthChallengeResponse.GetResponse("autre", "defi"));

            var cert = X509Utils.LoadFromPEM(Pem);
            // Owner and issuer names are expected to be equal, so the certificate is self-issued.
            Assert.Equal("Rensaren Test", X509Utils.GetCertOwnerName(cert));
            Assert.Equal("Rensaren Test", X509Utils.GetCertIssuerName(cert));
            Assert.Equal("service.example", X509Utils.GetCertOwnerHost(cert));

            // An 8-hex-character random suffix keeps the pipe name from clashing with other runs.
            string pipe = "vnwtest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string got = null; var done = new ManualResetEvent(false);
            using (var ipc = new IPCcomm(logger.ULog.AppLog, pipe))
            {
                ipc.ReceivedMsg += (s, a) => { got = a.Message; done.Set(); };
                IPCcomm.SendMsg(pipe, "ouvre 42");
                // The wait is bounded to 5 seconds, so a lost message fails the test instead of
                // hanging it.
                Assert.True(done.WaitOne(5000));
            }
            Assert.Equal("ouvre 42", got);

            VNWURL url = VNWURL.FromString("sftp://jean:mdp@[::1]:2222/depot/in");
            // The bracketed IPv6 host is parsed without brackets, the port as a ushort, and the
            // path without its leading slash.
            Assert.Equal(new object[] { "sftp", "jean", "mdp", "::1", (ushort)2222, "depot/in" }, new object[] { url.Protocol, url.User, url.Password, url.Host, url.Port, url.Path });
            Assert.Equal("sftp://jean:mdp@[::1]:2222/depot/in", url.ToString());
            // ToSecureString masks the password and, unlike ToString, ends the path with a slash.
            Assert.Equal("sftp://jean:***@[::1]:2222/depot/in/", url.ToSecureString());

            Assert.True(VNWNetworks.IsLocalHost("localhost") && VNWNetworks.IsLocalMachine("127.0.0.1"));
            Assert.False(VNWNetworks.IsLocalHost("192.0.2.77"));
            Assert.True(VNWNetworks.IsLocalNetwork("172.20.1.1"));
            Assert.False(VNWNetworks.IsLocalNetwork("172.40.1.1"));
            Assert.True(VNWNetworks.TestIPBlock(IPAddress.Parse("10.1.2.3"), "10.0.0.0", 8));
            Assert.Contains(VNWNetworks.GetNetworks(), n => n.AccessibleWithoutGateway(IPAddress.Parse("127.0.0.5")));
        }

        /// <summary>
        /// The certificate as base64 text without BEGIN/END lines, parsed by X509Utils.LoadFromPEM
        /// in the test above.
        /// </summary>
        const string Pem = "MIIBuzCCAWGgAwIBAgIUadiVfG+Z5fcKB0KRMGA4Wd8yXPEwCgYIKoZIzj0EAwIwMjEYMBYGA1UEAwwPc2VydmljZS5leGFtcGxlMRYwFAYDVQQKDA1SZW5zYXJlbiBUZXN0MCAXDTI2MTIxMzEwNDYxNVoYDzIxMjYxMTE5MTA0NjE1WjAyMRgwFgYDVQQDDA9zZXJ2aWNlLmV4YW1wbGUxFjAUBgNVBAoMDVJlbnNhcmVuIFRlc3QwWTATBgcqhkjOPQIBBggqhkjOPQMBBwNCAAQt5jWPxLhpgZbtVjKA+xYbCbhqK687HffKfQdvnlxiQxHcVjztIMSvRrJIKjccYJAWUsZSkAB/2hHtLxN3LiBjo1MwUTAdBgNVHQ4EFgQUgSxQbi4viV5T/12pS6/+gobH76IwHwYDVR0jBBgwFoAUgSxQbi4viV5T/12pS6/+gobH76IwDwYDVR0TAQH/BAUwAwEB/zAKBggqhkjOPQQDAgNIADBFAiAD2RUtkO2llGZ2QiHAzMPWQaROLeENakM/1S8fcAIQ3AIhAPSpdiiWsGPxybEk6WZfZmjKxsWbcoWdyKW66JqiMC/w";
    }
}
