/*
 * Builds one EANCOM interchange in memory and sends it as a file. Run collects the active brands
 * and opens the interchange with UNA and UNB. For each active store it writes one message whose
 * lines come from the Ventes or Stock query, completed with the Codes join, and closes that
 * message with UNT. UNZ then ends the interchange. The single timestamp Fin serves as report date,
 * upper bound of the sales period, control reference and file-name date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LoadResources;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;
using ralrifen_Systeme.Utilitaire;
using mellaNia.ExportationEDI;

namespace mellaNia.TacheCron
{
    /// <summary>
    /// Export EDI (EANCOM D96A) : un message par magasin actif, rapport des ventes (SLSRPT) depuis XJouDebut jours ou
    /// du stock (INVRPT), par code EAN des articles des marques actives (toutes s'il n'y en a pas) ; le fichier est
    /// déposé sur URL (FTP ou dossier) et envoyé à EmailAddress.
    /// </summary>
    public class TacheCronExportEDI : CronTacheWithArgs<CronArgsExportEDI>
    {
        const string Ventes = "SELECT c.code, sum(d.qt_vte)::text, sum(d.pvt)::text FROM detvte AS d JOIN ligvte AS l ON (l.no_ligvte = d.no_ligvte) JOIN entvte AS e ON (e.no_entvte = l.no_entvte) " +
            "JOIN article AS a ON (a.no_article = d.no_article) JOIN critmod AS cm ON (cm.no_critmod = a.no_critmod) JOIN modele AS m ON (m.no_modele = cm.no_modele) {0} " +
            "WHERE d.quarantaine = 0 AND l.quarantaine = 0 AND e.no_magasin = @p0 AND e.date_vte >= @p1 AND e.date_vte < @p2 AND (cardinality(@p3::bigint[]) = 0 OR m.no_marque = ANY(@p3)) GROUP BY c.code ORDER BY c.code";
        const string Stock = "SELECT c.code, a.stock::text, a.pva::text FROM article AS a JOIN critmod AS cm ON (cm.no_critmod = a.no_critmod) JOIN modele AS m ON (m.no_modele = cm.no_modele) {0} " +
            "WHERE a.quarantaine = 0 AND a.no_magasin = @p0 AND (cardinality(@p1::bigint[]) = 0 OR m.no_marque = ANY(@p1)) ORDER BY c.code";
        /// <summary>
        /// Inserted at {0} in both queries; as inner joins, these drop any article without an
        /// active code of type 1 for its size.
        /// </summary>
        const string Codes = "JOIN critcode AS cc ON (cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) JOIN code AS c ON (c.no_code = cc.no_code AND c.type = 1 AND c.quarantaine = 0)";

        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            using (ctx.UseLog("Export EDI"))
            {
                // Example: XJouDebut = 7 and a run at 14:30 give a period from midnight seven days
                // ago to 14:30 today, with Fin excluded by the sales query.
                DateTime Fin = DateTime.Now, Debut = DateTime.Today.AddDays(-_Configuration.XJouDebut);
                ctx.Logs.NF525.Audit110_ExportationDonnees(LoadPack.StringFormat("Export EDI {0} du {1:d}", _Configuration.TypeExportEdit, Debut));
                List<long> Marques = new List<long>();
                foreach (CronArgsExportEDI.DonneParMarque M in _Configuration.Marques)
                    if (M.Actif)
                        Marques.Add(Convert.ToInt64(M.No_Marque));

                string Reference = Fin.ToString("yyMMddHHmm");
                string Saut = _Configuration.RetourAlaLigne ? "\r\n" : "";
                StringBuilder Edi = new StringBuilder();
                // UNA fixes the separators used below: ':' between components, '+' between
                // elements, '.' as decimal mark, '?' as release character and the apostrophe
                // ending each segment.
                Edi.Append("UNA:+.? '" + Saut);
                Edi.AppendFormat("UNB+UNOC:3+{0}:14+{1}:14+{2:yyMMdd}:{2:HHmm}+{3}'{4}", _Configuration.IdentificationDeLEmetteur, _Configuration.IdentificationDuDestinataire, Fin, Reference, Saut);
                int Messages = 0;
                foreach (CronArgsExportEDI.DonneParMagasin Magasin in _Configuration.Magasins)
                {
                    if (!Magasin.Actif)
                        continue;
                    List<string> Segments = new List<string>();
                    bool Rapport = _Configuration.TypeExportEdit == TypeExportEdit.SLSRPT;
                    // Messages is incremented before use, so message references start at 1, and
                    // its final value is the count that UNZ gives.
                    Segments.Add(string.Format("UNH+{0}+{1}:D:96A:UN:EAN004", ++Messages, _Configuration.TypeExportEdit));
                    Segments.Add(string.Format("BGM+{0}+{1}-{2}+9", Rapport ? "73E" : "35", Reference, Messages));
                    Segments.Add(string.Format("DTM+137:{0:yyyyMMdd}:102", Fin));
                    if (Rapport)
                        Segments.Add(string.Format("DTM+90:{0:yyyyMMdd}:102", Debut));
                    Segments.Add(string.Format("NAD+SU+{0}::9", _Configuration.IdentificationDuDestinataire));
                    Segments.Add(string.Format("NAD+BY+{0}::9", _Configuration.IdentificationDeLEmetteur));
                    Segments.Add(string.Format("LOC+162+{0}::9", Magasin.IdentificationDuMagasin.Trim()));
                    int Ligne = 0;
                    // Ventes takes store, period start, period end and brands; Stock takes only
                    // store and brands, matching each query's @p numbering.
                    using (System.Data.IDataReader R = Instruction._Command(ctx.SqlConnection, string.Format(Rapport ? Ventes : Stock, Codes),
                        Rapport ? new object[] { Convert.ToInt64(Magasin.No_Magasin), Debut, Fin, Marques.ToArray() } : new object[] { Convert.ToInt64(Magasin.No_Magasin), Marques.ToArray() }).ExecuteReader())
                        while (R.Read())
                        {
                            // Each row yields three segments: LIN numbered from 1 within the
                            // message, then QTY and PRI taken from the text columns as the
                            // database printed them.
                            Segments.Add(string.Format("LIN+{0}++{1}:EN", ++Ligne, R.GetString(0)));
                            Segments.Add(string.Format("QTY+{0}:{1}", Rapport ? "153" : "145", R.GetString(1)));
                            Segments.Add(string.Format("PRI+AAA:{0}", R.GetString(2)));
                        }
                    // UNT counts the segments from UNH through UNT itself, hence the + 1. Example:
                    // a sales message for two codes holds 7 header segments and 6 line segments,
                    // so UNT+14.
                    Segments.Add(string.Format("UNT+{0}+{1}", Segments.Count + 1, Messages));
                    foreach (string Segment in Segments)
                        Edi.Append(Segment + "'" + Saut);
                }
                Edi.AppendFormat("UNZ+{0}+{1}'{2}", Messages, Reference, Saut);

                // Every "<date>" in the configured Date text becomes Fin as yyyyMMddHHmmss, and
                // the report type is put in front.
                string Nom = string.Format("{0}-{1}.edi", _Configuration.TypeExportEdit, _Configuration.Date.Replace("<date>", Fin.ToString("yyyyMMddHHmmss")));
                Directory.CreateDirectory(ctx.Daemon.Config.TmpPath);
                string Fichier = Path.Combine(ctx.Daemon.Config.TmpPath, Nom);
                File.WriteAllText(Fichier, Edi.ToString(), Encoding.ASCII);
                ctx.Logs.Info(LoadPack.StringFormat("Fichier {0} : {1} message(s)", Nom, Messages));
                SendFiles(ctx, _Configuration.URL, _Configuration.EmailAddress, NoProfil, "", _Configuration.EmailSubject, LoadPack.StringFormat("Export EDI {0}", _Configuration.TypeExportEdit), new[] { Fichier }, new[] { Nom }, false, false);
                OutArgs.Message += Nom;
            }
        }
    }
}
