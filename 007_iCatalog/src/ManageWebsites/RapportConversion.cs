/*
 * Checks a list of URLs stored in a zip archive against a website and reports each HTTP status in
 * a list view, with a running success rate. Test resets the counters and starts a worker thread
 * that reads "check.list" twice. The first pass counts lines to size the progress bar. The second
 * pass takes the first line as the site base and sends a HEAD request for each following line.
 * Every control update from the worker goes through BeginInvoke. The cancel button sets a flag
 * that the worker checks before each line, and any error, cancellation included, is only logged.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using LoadResources;
using logger;
using Listes;
using TemplateObjet;
using VegaControl;

namespace iCatalog.ManageWebsites
{
    public partial class RapportConversion : AvForm.VForm
    {
        /// <summary>
        /// Set on the UI thread by the cancel button and checked by the worker before each line, so
        /// a request already in flight still finishes.
        /// </summary>
        private bool _Cancel = false;

        /// <summary>
        /// Starts at -1 so that the count leaves out the base-URL line: a base line plus 3 paths
        /// gives -1 + 4 = 3, the progress bar maximum.
        /// </summary>
        private int _NombreURLs;

        private int _NombreSucces = 0;

        /// <summary>
        /// Counts every answered line, including those with no response (status 0), and is changed
        /// only inside BeginInvoke callbacks on the UI thread.
        /// </summary>
        private int _NombreFait = 0;

#region Helpers
        public RapportConversion()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Moves through the archive entry by entry until an entry name equals the requested name
        /// exactly (case-sensitive). It returns a reader positioned on that entry, or null once the
        /// entries run out.
        /// </summary>
        private StreamReader FindFileInZip(ZipInputStream zipStream, string fichier)
        {
            ZipEntry entree = null;
            do
            {
                entree = zipStream.GetNextEntry();
                if (entree != null && entree.Name == fichier)
                {
                    return (new StreamReader(new NetworkLayer.Utilitaires.NonClosingStream(zipStream)));
                }
            } while (entree != null);
            return (null);
        }

        /// <summary>
        /// Without a code, inserts a pending row at the top of the list. With a code, updates the
        /// counters and the top row. Both calls are queued in order from the single worker, so row
        /// 0 is always the row inserted for the same URL.
        /// </summary>
        private void RefreshCounters(string url, HttpStatusCode? code = null)
        {
            this.BeginInvoke(new ThreadStart(() =>
            {
                if (code != null)
                {
                    this._NombreFait++;
                    if (code == HttpStatusCode.OK)
                    {
                        this._NombreSucces++;
                    }
                    this.vProgressBar1.Value = this._NombreFait;
                    // The status is shown as its number, so 0 means no response was received.
                    this.vListView1.Items[0].data[1].Donnee = Convert.ToString((int)code.Value);
                    var fait = this._NombreFait;
                    var succ = this._NombreSucces;
                    if (fait <= 0)
                    {
                        this.vLabel1.Text = LoadResources.LoadPack.Translate("...");
                    }
                    else
                    {
                        // Only a 200 counts as a success. With 2 OK out of 3, the label shows 2 /
                        // 3 and about 66.67 % as a percentage with two decimals.
                        this.vLabel1.Text = LoadResources.LoadPack.StringFormat("{0} redirections OK / {1}, soit {2:p02} récupérées", succ, fait, (double)succ / fait);
                    }
                }
                else
                {
                    var elem = new BListViewItem(new object[]{url,"..."});
                    this.vListView1.Items.Insert(0,elem);
                }
            }));
        }
#endregion

        /// <summary>
        /// Must be called on the UI thread because it touches controls before starting the worker,
        /// and it returns without waiting.
        /// </summary>
        public void Test(string fichier)
        {
            this._Cancel = false;
            this._NombreURLs = -1;
            this._NombreFait = 0;
            this._NombreSucces = 0;
            this.vLabel1.Text = LoadResources.LoadPack.StringFormat("Chargement du fichier {0} ...", fichier);
            this.vProgressBar1.Value = 0;
            this.vProgressBar1.Visible = true;
            this.vButtonTemplate2.Visible = true;
            var t = new Thread(() =>
            {
                try
                {
                    // Etape = Lecture du nombre d'URLs
                    using (var zipStream = new ZipInputStream(File.OpenRead(fichier)))
                    {
                        using (var reader = this.FindFileInZip(zipStream, "check.list"))
                        {
                            if (reader == null)
                            {
                                throw (new Exception("L'archive soumise ne contient pas de liste d'URL à vérifier !"));
                            }
                            while (!reader.EndOfStream)
                            {
                                if (this._Cancel)
                                {
                                    throw (new CancelException());
                                }
                                reader.ReadLine();
                                this._NombreURLs++;
                            }
                        }
                    }
                    // Etape = Lecture des URLs une par une
                    this.BeginInvoke(new ThreadStart(() =>
                    {
                        // Queued before any row update of the second pass, so the maximum is in
                        // place before Value starts rising.
                        this.vProgressBar1.Maximum = this._NombreURLs;
                    }));
                    // ZipInputStream only reads forward, so the archive is opened again to read
                    // the list from its start.
                    using (var zipStream = new ZipInputStream(File.OpenRead(fichier)))
                    {
                        using (var reader = this.FindFileInZip(zipStream, "check.list"))
                        {
                            if (reader != null)
                            {
                                var siteURL=reader.ReadLine();
                                if(siteURL.EndsWith("/"))
                                {
                                    siteURL=siteURL.Substring(0,siteURL.Length-1);
                                }
                                if(!siteURL.StartsWith("http:") && !siteURL.StartsWith("https:"))
                                {
                                    siteURL="http://"+siteURL;
                                }
                                while (!reader.EndOfStream)
                                {
                                    if (this._Cancel)
                                    {
                                        throw (new CancelException());
                                    }
                                    var url = reader.ReadLine();
                                    // The row is inserted before the request, so it shows "..."
                                    // while the request is pending.
                                    this.RefreshCounters(url);
                                    var req = WebRequest.CreateHttp(siteURL+url);
                                    req.Method = "HEAD";
                                    // Redirects are followed, so the status reported is the one
                                    // from the final target.
                                    req.AllowAutoRedirect = true;
                                    HttpWebResponse rep = null;
                                    try
                                    {                                        
                                        rep = req.GetResponse() as HttpWebResponse;                                        
                                    }
                                    catch (WebException e)
                                    {
                                        // Error statuses such as 404 arrive as a WebException that
                                        // carries the response. Failures with no response leave
                                        // rep null.
                                        rep = e.Response as HttpWebResponse;                                         
                                    }
                                    finally
                                    {
                                        if (rep != null)
                                        {
                                            rep.Close();
                                        }
                                    }
                                    // A missing response is reported as status 0, which counts as
                                    // done but not as a success.
                                    this.RefreshCounters(url, rep != null ? rep.StatusCode : (HttpStatusCode)0);
                                }
                            }
                        }
                    }

                    // Runs only when the loop finishes normally. After an error or a cancel, the
                    // progress bar and the cancel button stay visible.
                    this.BeginInvoke(new ThreadStart(() =>
                    {
                        this.vProgressBar1.Visible = false;
                        this.vButtonTemplate2.Visible = false;
                    }));
                }
                catch (Exception e)
                {
                    // A missing list, a cancellation and network errors outside a request all end
                    // here. The label keeps its last text.
                    ULog.AppLog.Error(e);
                }
            });
            t.Start();
        }

        #region Actions

        private void vButtonTemplate1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vButtonTemplate2_Click(object sender, EventArgs e)
        {
            // The worker stops at its next check and logs the cancellation.
            this._Cancel = true;
        }
        #endregion
    }
}
