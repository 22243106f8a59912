// Replaces the product's piu_iCatalog library (not in this repository): an IPS site turned into a PrestaShop site — the publications of the
// IPS site's criteria (si_critmod) copied to the PrestaShop site where it has none, and the list of the old pages to check (a zip
// holding check.list: the PrestaShop site's address, then one old address a line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using LienSGBDM;
using RepGestionBase.Replication;

namespace piu_iCatalog.GestionCdes
{
    public partial class ConvertWebsite
    {
        private readonly CultureInfo _Culture;

        public ConvertWebsite(object Information, CultureInfo Culture) { _Culture = Culture ?? CultureInfo.CurrentCulture; }

        /// <summary>Convertit le site de la ligne lue (son numéro en colonne 22, son domaine en colonne 7) ; rend le zip des pages à vérifier.</summary>
        public string ConvertIPSToPrestaShop(object Enregistrement, string[] Ligne, long NoPrestaShop)
        {
            long noIps = long.Parse(Ligne[22], CultureInfo.InvariantCulture);
            ContexteFrontEnd ctx = new ContexteFrontEnd(null);
            string domaine = Convert.ToString(ctx.SQLReaderParam("SELECT main_domain_name FROM si_site WHERE no_si_site = @p0", NoPrestaShop));
            List<object[]> copies = new List<object[]>();
            ctx.SQLReaderParam("SELECT no_critmod, published, new_until, libelle, description, summary FROM si_critmod AS s WHERE no_si_site = @p0 AND quarantaine = 0 " +
                "AND NOT EXISTS (SELECT 1 FROM si_critmod AS p WHERE p.no_si_site = @p1 AND p.no_critmod = s.no_critmod AND p.quarantaine = 0)",
                new object[] { noIps, NoPrestaShop }, R => { object[] v = new object[R.DataReader.FieldCount]; R.DataReader.GetValues(v); copies.Add(v); });
            Instructions l = new Instructions();
            foreach (object[] c in copies)
                l.Add(new InstructionInsert("si_critmod", new[] { new Field("no_si_site", NoPrestaShop), new Field("no_critmod", c[0]), new Field("published", c[1]),
                    new Field("new_until", c[2]), new Field("libelle", c[3]), new Field("description", c[4]), new Field("summary", c[5]) }));
            if (l.Count > 0) ctx.SendToReplicateur(l);

            string fichier = Path.Combine(Path.GetTempPath(), "conversion-" + noIps + "-" + NoPrestaShop + ".zip");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(fichier)))
            {
                zip.PutNextEntry(new ZipEntry("check.list"));
                using (StreamWriter w = new StreamWriter(zip, new System.Text.UTF8Encoding(false), 4096, true))
                {
                    w.WriteLine(domaine);
                    foreach (object[] c in copies) w.WriteLine("http://" + Ligne[7] + "/produit/" + Convert.ToString(c[0], _Culture));
                }
                zip.CloseEntry();
            }
            return fichier;
        }
    }
}
