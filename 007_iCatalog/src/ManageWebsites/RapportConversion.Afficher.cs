using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Listes;

namespace iCatalog.ManageWebsites
{
    public partial class RapportConversion
    {
        /// <summary>Shows the pages that the conversion result (a zip holding check.list: the site's address, then one page a line) lists, untested.</summary>
        public void Afficher(string fichier)
        {
            this.vListView1.Items.Clear();
            int n = 0;
            using (var zipStream = new ZipInputStream(File.OpenRead(fichier)))
            using (var reader = this.FindFileInZip(zipStream, "check.list"))
            {
                if (reader == null) return;
                reader.ReadLine();
                while (!reader.EndOfStream)
                {
                    this.vListView1.Items.Add(new BListViewItem(new object[] { reader.ReadLine(), "" }));
                    n++;
                }
            }
            this.vLabel1.Text = LoadResources.LoadPack.StringFormat("{0} page(s) à vérifier dans {1}", n, fichier);
        }
    }
}
