/*
 * Holds the XML-serialized settings of a scheduled report task that sends its result as a message.
 * Assigning ReportOptions copies every rendering and export setting from a CronArgsReport. It also
 * builds MsgOut through MsgSanitizer, which supplies a default HTML body, subject and timestamped
 * attachment name. At render time, AdvFormat chooses the PDF page geometry and ApplyOptions turns
 * the drawing flags into report options.
 */
using System.Xml.Serialization;
using Filters;
using Filters.Data;
using LoadResources;
using PdfSharp;
using PdfSharp.Drawing;
using RepClient;
using RepCommon;
using RepGestionBase.Metier;
using RepGestionBase.Utilitaire.IMessage;
using TemplateObjet;
using VReport;
using VReport.Constantes;
using VReport.Formaters;
using VReport.Renderer;
using VReport.Utilitaires;

namespace RepGestionBase.Utilitaire.TacheCron
{
    [XmlInclude(typeof(DateComplexe))]
    [XmlInclude(typeof(DateComplexePeriode))]
    public class CronArgsMReport : SerializableXml<CronArgsMReport>, ISendResultCronTask
    {
        public string CustomReportXMLOptions;

        public bool DrawOptionFax;

        public ReportSpecialFormats SpecialFormat;

        private UMessageModele _Msg;

        public PageSize PageSize = PageSize.A4;

        public bool ExportPDF = true;

        public bool ExportCSV;

        #region ISendResultCronTask Membres

        public UMessageModele MsgOut
        {
            get => _Msg;
            set => _Msg = value;
        }

        /// <summary>
        /// Builds a new sanitizer on every read, so the default subject follows the current Subject
        /// field; an empty Subject falls back to the translated default.
        /// </summary>
        public UMessageSanitizer MsgSanitizer
        {
            get
            {
                var body = new System.Text.StringBuilder();
                body.AppendLine("<p class=\"hello\">");
                body.AppendLine(LoadResources.LoadPack.Translate("Bonjour,"));
                body.AppendLine("</p>");
                body.AppendLine("<p>");
                body.AppendLine(
                    LoadResources.LoadPack.StringFormat(
                        "Vous recevez ce message car vous êtes marqué comme étant le destinataire d'une tâche automatisée {0} consistant à produire une analyse.",
                        LoadResources.LoadPack.ProductName));
                body.AppendLine("</p>");
                body.AppendLine("<p>");
                body.AppendLine(
                    LoadResources.LoadPack.Translate(
                        "Cette analyse étant terminée, vous en trouverez une copie des données en pièces jointes"));
                body.AppendLine("</p>");
                body.AppendLine("<p class=\"sign\">");
                body.AppendLine(LoadResources.LoadPack.Translate("Le robot de tâches automatisées."));
                body.AppendLine("</p>");

                var subject = Subject != ""
                    ? Subject
                    : LoadResources.LoadPack.Translate("Votre analyse est prête !");

                // The {y}, {m}, {d}, {h} and {i} placeholders stay unexpanded here; they are the
                // ones CronArgsReport expands into year, month, day, hour and minute.
                var filename = LoadResources.LoadPack.ProductName + "-"
                               + LoadResources.LoadPack.Translate("Analyse") + "-{y}-{m}-{d}-{h}-{i}";
                return new UMessageSanitizer(subject, bigBody: body.ToString(), attachmentName: filename);
            }
        }

        public string NoEdition = "";
        public string Subject = "";

        #endregion

        [System.ComponentModel.DefaultValue((string)null)]
        public CronArgsReport ReportOptions
        {
            // Write-only bridge: the getter always returns null, so with DefaultValue(null)
            // XmlSerializer never writes this element, yet it still calls the setter when reading
            // one.
            get => null;
            set
            {
                if (value != null)
                {
                    // Subject must be set first, because MsgSanitizer reads it to choose the
                    // default subject used by both ConvertFrom and Sanitize.
                    Subject = value.EmailSubject;
                    // ConvertFrom sets the recipients and attachment name. Sanitize then copies
                    // the result and fills any field left empty, such as an empty attachment Name.
                    MsgOut = MsgSanitizer.Sanitize(MsgSanitizer.ConvertFrom(value));

                    DrawOptionFax = value.DrawOptionFax;
                    DrawOptionClearEmptyLines = value.DrawOptionClearEmptyLines;
                    DrawOptionLegends = value.DrawOptionLegends;
                    DrawOptionFilters = value.DrawOptionFilters;
                    DontSendIfEmpty = value.DontSendIfEmpty;
                    Filters = value.Filters;
                    ComparativeFilters = value.ComparativeFilters;
                    RenderCultureCode = value.RenderCultureCode;
                    PageSize = value.PageSize;
                    SpecialFormat = value.SpecialFormat;
                    ExportPDF = value.ExportPDF;
                    ExportCSV = value.ExportCSV;
                }
            }
        }

        public bool DrawOptionClearEmptyLines = true;

        public bool DrawOptionLegends = true;

        public bool DrawOptionFilters = true;

        public bool DontSendIfEmpty = true;

        public string Filters = "";

        public string ComparativeFilters = "";

        public string RenderCultureCode = "";

        public void AdvFormat(PDF PdfRenderer, IPrintableFormater pf)
        {
            switch (SpecialFormat)
            {
                case ReportSpecialFormats.Standard:
                    PdfRenderer.PageType = PageSize;
                    break;
                // A fixed 105 by 148 mm page with 4 mm margins on every side, ignoring PageSize.
                case ReportSpecialFormats.iPhone:
                    PdfRenderer.PageType = PageSize.Undefined;
                    PdfRenderer.PageWidth = XUnit.FromMillimeter(105);
                    PdfRenderer.PageHeight = XUnit.FromMillimeter(148);
                    pf.Margins = XMargins.FromSquareMM(4);
                    break;

                // Unknown formats fall back to the same configured page size as Standard.
                default:
                    PdfRenderer.PageType = PageSize;
                    break;
            }
        }

        /// <summary>
        /// Only adds flags: an option set to false leaves any matching flag already on the report
        /// in place.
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
