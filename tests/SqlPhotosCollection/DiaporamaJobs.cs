/*
 * Tests the slideshow control in a real window, saving to PostgreSQL through a replication console
 * it starts itself. Service starts the console on a free port, waits for its start message and
 * connects the client's link as admin. The main test drops two images on the control, then drives
 * its context menu. It uses the DiaporamaSqlSauve count to wait for each save and checks the
 * tables with plain Npgsql queries. Cleanup closes the window, then the link, then the console.
 * The second test needs no service.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LienSGBDM;
using Npgsql;
using SqlPhotosCollection;
using TemplateObjet;
using Xunit;

namespace Tests.SqlPhotosCollection
{
    // The slideshow in a real window (xvfb-run), the client logged in to the service console of 004 (PostgreSQL of
    // .ci/setup-db.sh with db/005_photos.sql, profile admin/admin): photos dropped on it, then its context menu.
    public class DiaporamaJobs
    {
        /// <summary>
        /// Direct connection used only to check what the service has written.
        /// </summary>
        const string Db = "Host=127.0.0.1;Port=5432;Database=rensaren;Username=rensaren;Password=rensaren";
        static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../bin/"));

        /// <summary>
        /// Like the other Pump helpers, it waits up to about 30 seconds while pumping messages, but
        /// this one fails the test if the condition is still false.
        /// </summary>
        static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++) { Application.DoEvents(); Thread.Sleep(100); }
            Assert.True(done());
        }

        /// <summary>
        /// Only one parameter, named p0. ExecuteScalar returns DBNull when the value is SQL NULL
        /// and null when there is no row.
        /// </summary>
        static object Sql(string q, object v)
        {
            using (var c = new NpgsqlConnection(Db))
            {
                c.Open();
                var cmd = new NpgsqlCommand(q, c);
                cmd.Parameters.AddWithValue("p0", v);
                return cmd.ExecuteScalar();
            }
        }

        static string Image(int w, int h, Color c)
        {
            string f = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            // Each call writes a new PNG filled with one colour, under a random name in the temp
            // folder.
            using (var b = new Bitmap(w, h)) { using (var g = Graphics.FromImage(b)) g.Clear(c); b.Save(f, ImageFormat.Png); }
            return f;
        }

        static Form Fenetre(Diaporama d)
        {
            var f = new Form { Size = new Size(300, 300) };
            d.Dock = DockStyle.Fill;
            f.Controls.Add(d);
            f.Show();
            // Lets the new window create and lay out its controls before the test acts on them.
            Application.DoEvents();
            return f;
        }

        static void Depose(Diaporama d, params string[] files)
        {
            var e = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            // Calls the protected OnDragDrop through reflection with a FileDrop payload, which
            // acts like a real drop without the system's drag and drop.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { e });
        }

        // Opens the context menu over the photo shown and clicks the entry.
        static void Menu(Diaporama d, string entree)
        {
            // Raises the menu's Popup first so its handlers update the entries for the photo
            // shown, then clicks the entry matched by its exact text.
            typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d.ContextMenu, new object[] { EventArgs.Empty });
            d.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == entree).PerformClick();
        }

        // The service console on a free port; the client's link logged in as admin.
        static Process Service()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string conf = Path.GetTempFileName();
            // Same port rewrite as the other console tests; only standard output is captured here.
            File.WriteAllText(conf, File.ReadAllText(Path.Combine(Bin, "../004_RensarenRepConsole/repdconf.xml")).Replace("<ListenPort>3000</ListenPort>", "<ListenPort>" + port + "</ListenPort>").Replace("<HttpPort>3080</HttpPort>", "<HttpPort>0</HttpPort>"));
            var output = new StringBuilder();
            var service = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + Bin + "RensarenRepConsole.exe\" verbose conf=" + conf) { UseShellExecute = false, RedirectStandardOutput = true } };
            service.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            service.Start();
            service.BeginOutputReadLine();
            try
            {
                Pump(() => { lock (output) return output.ToString().Contains("démarré"); });
                SGBDM.Replicateur.Connect(new ProgressTraitment(), "127.0.0.1", port, "admin", "admin");
            }
            catch
            {
                // If the wait or the login fails, the console is killed before the exception goes
                // on, so no process is left behind.
                service.Kill();
                throw;
            }
            return service;
        }

        [Fact]
        public void AddTwoPhotos_Reorder_Rename_SaveAsJpeg_Zoom()
        {
            long profil = 16385;
            Process service = Service();
            // Always makes the control accept drops and menu edits.
            var d = new Diaporama { Modifiable = DiaporamaModifiableState.Always };
            int saves = 0;
            // Each SQL save raises DiaporamaSqlSauve; the count tells the test when each step has
            // reached the database.
            d.DiaporamaSqlSauve += (s, e) => saves++;
            // Links the slideshow to this profil row by its no_profil.
            d.SetLien("profil", "no_profil", profil);
            Form f = Fenetre(d);
            try
            {
                Depose(d, Image(40, 30, Color.Red), Image(30, 40, Color.Blue));
                // Dropping both files at once gives a single save.
                Pump(() => saves == 1);
                // Stops the slideshow so the photo shown stays at the index GoToPhoto sets.
                Menu(d, "&Arrêter le défilement");
                d.GoToPhoto(0);
                long no = d.NoDiaporama.Value;
                Assert.Equal(2, d.Length);
                // The new sequence's number is written on the profil row.
                Assert.Equal(no, Convert.ToInt64(Sql("SELECT no_sequencephoto FROM profil WHERE no_profil = @p0", profil)));
                // Lists the photo numbers in index order, for example "12,13".
                string ordre = "SELECT string_agg(no_photo::text, ',' ORDER BY index) FROM listesequencephoto WHERE no_sequencephoto = @p0";
                string[] avant = ((string)Sql(ordre, no)).Split(',');
                Assert.Equal(2, avant.Length);

                Menu(d, "Éloigner la photo du début de la séquence");
                Pump(() => saves == 2);
                // Moving the first photo away from the start swaps the two, so "12,13" becomes
                // "13,12".
                Assert.Equal(avant[1] + "," + avant[0], Sql(ordre, no));

                Menu(d, "Renommer la séquence");
                var nom = Application.OpenForms.OfType<SqlSequenceName>().Single();
                nom.Controls.OfType<TextBox>().Single().Text = "Vitrine";
                nom.AcceptButton.PerformClick();
                Pump(() => saves == 3);
                Assert.Equal("Vitrine", Sql("SELECT nom FROM sequencephoto WHERE no_sequencephoto = @p0", no));

                // The save dialog gets a file name typed in and its Save button pressed.
                string jpeg = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
                // The save entry opens a modal dialog that blocks the Menu call; this timer runs
                // in that dialog's loop and fills it in.
                var t = new System.Windows.Forms.Timer { Interval = 300 };
                t.Tick += (s, e) =>
                {
                    Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(w => w.Modal);
                    if (dlg == null) return;
                    t.Stop();
                    // The focused combo box is taken as the file name field; Single throws if none
                    // or several are focused.
                    dlg.Controls.OfType<ComboBox>().Single(c => c.Focused).Text = jpeg;
                    dlg.AcceptButton.PerformClick();
                };
                t.Start();
                Menu(d, "&Enregistrer l'image sous...");
                using (var img = System.Drawing.Image.FromFile(jpeg))
                {
                    Assert.Equal(ImageFormat.Jpeg.Guid, img.RawFormat.Guid);
                    // The file is saved at the size of the current image.
                    Assert.Equal(d.CurrentImage.Size, img.Size);
                }

                Menu(d, "Zoom");
                Form zoom = Application.OpenForms.Cast<Form>().Single(w => w.GetType().Name == "PhotoZoomForm");
                // The zoom window keeps the photo's width-to-height ratio, compared to one decimal
                // place.
                Assert.Equal((double)d.CurrentImage.Width / d.CurrentImage.Height, (double)zoom.Width / zoom.Height, 1);
                zoom.Close();
            }
            finally
            {
                // The link is closed before the console is killed.
                f.Close();
                SGBDM.Replicateur.Close();
                if (!service.HasExited) service.Kill();
            }
        }

        [Fact]
        public void NotModifiable_RefusesDrop()
        {
            // Without setting Modifiable, a drop adds no photo.
            var d = new Diaporama();
            Form f = Fenetre(d);
            Depose(d, Image(20, 20, Color.Green));
            Assert.Equal(0, d.Length);
            f.Close();
        }
    }
}
