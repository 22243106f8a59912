/*
 * Stores the XML-serialized settings of a scheduled report. These cover delivery targets (an FTP
 * or folder URL, an e-mail address and subject, a recipient number and a recipient list),
 * rendering options and export choices. FileNamePDF and FileNameCSV expand date placeholders in
 * Name at the moment they are read. AdvFormat and ApplyOptions apply the settings to a PDF
 * renderer and to a report.
 */
using System;
using System.Xml.Serialization;

using TemplateObjet;

using NetworkLayer.Utilitaires;

using PdfSharp;
using PdfSharp.Drawing;

using VReport.Renderer;
using VReport.Formaters;
using VReport.Utilitaires;

using LoadResources;

using RepGestionBase.Utilitaire.IMessage;

namespace RepGestionBase.Utilitaire.TacheCron
{
    public class CronArgsReport : SerializableXml<CronArgsReport>
    {
        public VNWURL FTP_URL = new VNWURL();

        public string EmailAddress = "";

        public string EmailSubject = "";

        public string NoDestinataire = "";

        public string Destinataires = "";

        public bool DrawOptionFax;

        public ReportSpecialFormats SpecialFormat;

        /// <summary>
        /// Placeholders: {y} is the year and {y2} the year without its first two digits. {m}, {d},
        /// {h}, {i} and {s} are the two-digit month, day, hour, minute and second. {j} is the
        /// weekday name and {ja} the three-digit day of the year.
        /// </summary>
        public string Name = LoadPack.ProductName + "-{y}-{m}-{d}-{h}-{i}";

        /// <summary>
        /// XmlIgnore keeps this computed name out of the stored settings; only the Name template is
        /// saved.
        /// </summary>
        [XmlIgnore]
        public string FileNamePDF
        {
            get
            {
                // Uses local time at each read, so PDF and CSV names taken on either side of a
                // minute change can differ.
                var de = DateTime.Now;
                // Each placeholder is replaced on its own. For example, hour 9 and minute 7 turn
                // "-{h}-{i}" into "-09-07", and day 45 of the year turns {ja} into "045".
                return Name
                .Replace("{y}", de.Year.ToString())
                .Replace("{y2}", de.Year.ToString().Substring(2))
                .Replace("{m}", String.Format("{0:00}", de.Month))
                .Replace("{d}", String.Format("{0:00}", de.Day))
                .Replace("{j}", String.Format("{0}", de.DayOfWeek))
                .Replace("{ja}", String.Format("{0:000}", de.DayOfYear))
                .Replace("{h}", String.Format("{0:00}", de.Hour))
                .Replace("{i}", String.Format("{0:00}", de.Minute))
                .Replace("{s}", String.Format("{0:00}", de.Second))
                + ".pdf";
            }
        }

        [XmlIgnore]
        public string FileNameCSV
        {
            get {
                var de = DateTime.Now;
                return Name
                .Replace("{y}", de.Year.ToString())
                .Replace("{y2}", de.Year.ToString().Substring(2))
                .Replace("{m}", String.Format("{0:00}", de.Month))
                .Replace("{d}", String.Format("{0:00}", de.Day))
                .Replace("{j}", String.Format("{0}", de.DayOfWeek))
                .Replace("{ja}", String.Format("{0:000}", de.DayOfYear))
                .Replace("{h}", String.Format("{0:00}", de.Hour))
                .Replace("{i}", String.Format("{0:00}", de.Minute))
                .Replace("{s}", String.Format("{0:00}", de.Second))
                + ".csv";
            }
        }

        public bool DrawOptionClearEmptyLines = true;

        public bool DrawOptionLegends = true;

        public bool DrawOptionFilters = true;

        public bool DontSendIfEmpty = true;

        public string Filters = "";

        public string ComparativeFilters = "";

        public string RenderCultureCode = "";

        public PageSize PageSize = PageSize.A4;

        public bool ExportPDF = true;

        public bool ExportCSV = false;

        public void AdvFormat(PDF PdfRenderer, IPrintableFormater pf)
        {
            switch (SpecialFormat)
            {
                case ReportSpecialFormats.Standard:
                    PdfRenderer.PageType = PageSize;
                    break;
                // A fixed 105 by 148 mm page with 4 mm margins, ignoring PageSize; Standard and
                // unknown formats use PageSize.
                case ReportSpecialFormats.iPhone:
                    PdfRenderer.PageType = PageSize.Undefined;
                    PdfRenderer.PageWidth = XUnit.FromMillimeter(105);
                    PdfRenderer.PageHeight = XUnit.FromMillimeter(148);
                    pf.Margins = XMargins.FromSquareMM(4);
                    break;

                default:
                    PdfRenderer.PageType = PageSize;
                    break;
            }
        }

        /// <summary>
        /// Only sets flags; options set to false leave flags already on the report untouched.
        /// </summary>
        public void ApplyOptions(VReport.VReport report)
        {
            if (DrawOptionClearEmptyLines)
            {
                report.Options |= VReport.Constantes.ReportOptions.ClearEmptyLines;
            }

            if (DrawOptionFax)
            {
                report.Options |= VReport.Constantes.ReportOptions.FaxDraw;
            }

            if (DrawOptionFilters)
            {
                report.Options |= VReport.Constantes.ReportOptions.ShowFilters;
            }

            if (DrawOptionLegends)
            {
                report.Options |= VReport.Constantes.ReportOptions.ViewLegend;
            }
        }
    }
}
