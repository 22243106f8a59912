/*
 * Runs the replication console executable as a separate process under mono and checks its
 * command-line behaviour and its network protocol. Each run gets its own temporary configuration
 * file and a buffer that collects standard output and standard error under a lock. Helpers find a
 * free port, write configurations and start the console, either with env-prefixed variables or
 * with none. The service test waits for the start message, sends raw VNW queries before and after
 * login, then stops the console with SIGINT.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using NetworkLayer.Comm;
using Npgsql;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet;
using Xunit;

namespace Tests.RensarenRepConsole
{
    // PostgreSQL of .ci/setup-db.sh (rensaren/rensaren on 127.0.0.1, profile admin/admin); the console run as README says.
    public class RensarenRepConsoleJobs
    {
        static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../bin/"));
        /// <summary>
        /// Internal so other test classes can reuse the same sample configuration.
        /// </summary>
        internal static readonly string Sample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../004_RensarenRepConsole/repdconf.xml"));

        /// <summary>
        /// The port is only known to be free when it is picked; it is released before the console
        /// binds it.
        /// </summary>
        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        /// <summary>
        /// Each call writes to a fresh temporary file, so tests do not share configurations.
        /// </summary>
        internal static string Conf(string xml)
        {
            string f = Path.GetTempFileName();
            File.WriteAllText(f, xml);
            return f;
        }

        /// <summary>What the console wrote so far, read under the lock that its output handlers take.</summary>
        internal static string Lu(StringBuilder output) { lock (output) return output.ToString(); }

        /// <summary>
        /// Same as ConsoleEnvironnement with no extra variables.
        /// </summary>
        internal static Process Console(StringBuilder output, params string[] args) { return ConsoleEnvironnement(output, "", args); }

        /// <summary>La console, Env (« nom=valeur ... ») dans son environnement.</summary>
        internal static Process ConsoleEnvironnement(StringBuilder output, string Env, params string[] args)
        {
            // GNU env resets SIGINT to its default handling before running mono, so the later kill
            // -INT stops the console instead of being ignored through an inherited setting. Env is
            // inserted unquoted, so its name=value pairs become separate assignments.
            var p = new Process { StartInfo = new ProcessStartInfo("env", "--default-signal=INT " + Env + " mono \"" + Bin + "RensarenRepConsole.exe\" " + string.Join(" ", args)) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
            p.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            p.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        static string Run(params string[] args)
        {
            var output = new StringBuilder();
            var p = Console(output, args);
            // Fails the test if the console runs for more than 60 seconds.
            Assert.True(p.WaitForExit(60000));
            // The overload with no argument also waits until the asynchronous output handlers have
            // finished, so the buffer is complete before it is read.
            p.WaitForExit();
            lock (output) return output.ToString();
        }

        [Fact]
        public void Help_RebuildConf_AndNoActiveService()
        {
            Assert.Contains("rebuildconf", Run("help"));

            string original = File.ReadAllText(Sample), conf = Conf(original);
            // rebuildconf rewrites the file in place: it keeps the old text next to it with ".sav"
            // added and writes a version without XML comments that keeps the listening port.
            Run("rebuildconf", "conf=" + conf);
            Assert.Equal(original, File.ReadAllText(conf + ".sav"));
            Assert.DoesNotContain("<!--", File.ReadAllText(conf));
            Assert.Contains("<ListenPort>3000</ListenPort>", File.ReadAllText(conf));

            // With the only service switched off, the console reports that no replication service
            // is active.
            string inactive = Conf(File.ReadAllText(Sample).Replace("<Active>true</Active>", "<Active>false</Active>"));
            Assert.Contains("Aucun service de réplication", Run("conf=" + inactive));
        }

        [Fact]
        public void Service_LoginReadAndCtrlC()
        {
            int port = FreePort();
            string conf = Conf(File.ReadAllText(Sample).Replace("<ListenPort>3000</ListenPort>", "<ListenPort>" + port + "</ListenPort>").Replace("<HttpPort>3080</HttpPort>", "<HttpPort>0</HttpPort>"));
            var output = new StringBuilder();
            Process service = Console(output, "conf=" + conf, "verbose");
            try
            {
                // Polls for up to about 30 seconds; the next line fails the test if the message
                // never appeared.
                for (int i = 0; i < 300 && !Lu(output).Contains("démarré"); i++) Thread.Sleep(100);
                Assert.Contains("démarré", Lu(output));

                var tt = new ProgressTraitment();
                var client = new VNWClient();
                client.Connect(tt, "127.0.0.1", port);
                // A query before login is answered with code 11, a wrong password with 10, and the
                // right one with 0 and the data "16385".
                Assert.Equal(11, client.Query(tt, VNWPacket.BuildQuery("sql", "SELECT 1")).iResponse);
                Assert.Equal(10, client.Query(tt, VNWPacket.BuildQuery("login", "admin\nfaux")).iResponse);
                VNWPacket rep = client.Query(tt, VNWPacket.BuildQuery("login", "admin\nadmin"));
                Assert.Equal(0, rep.iResponse);
                Assert.Equal("16385", rep.Data);

                // Once logged in, SQL results come back as XML, with one element per column.
                rep = client.Query(tt, VNWPacket.BuildQuery("sql", "SELECT utilisateur FROM profil"));
                Assert.Equal(0, rep.iResponse);
                Assert.Contains("<utilisateur>admin</utilisateur>", rep.Data);

                // Sends SIGINT the way Ctrl+C would; the console must exit within 30 seconds.
                Process.Start("kill", "-INT " + service.Id).WaitForExit();
                Assert.True(service.WaitForExit(30000));
            }
            finally
            {
                // Makes sure no console is left running when an assertion fails.
                if (!service.HasExited) service.Kill();
            }
        }
    }
}
