// Plain stand-in for the product's report engine VReport (not in this repository): report options and PDF page settings, no rendering.
using System;
using PdfSharp;
using PdfSharp.Drawing;

namespace VReport.Constantes
{
    /// <summary>Options de dessin d'un état.</summary>
    [Flags]
    public enum ReportOptions
    {
        None = 0,
        ClearEmptyLines = 1,
        FaxDraw = 2,
        ShowFilters = 4,
        ViewLegend = 8,
    }
}

namespace VReport
{
    /// <summary>Etat à produire et ses options de dessin.</summary>
    public partial class VReport
    {
        public Constantes.ReportOptions Options;
    }
}

namespace VReport.Utilitaires
{
    /// <summary>Marges d'une page.</summary>
    public partial struct XMargins
    {
        public XUnit Left, Top, Right, Bottom;

        /// <summary>Même marge en millimètres sur les quatre côtés.</summary>
        public static XMargins FromSquareMM(double mm)
        {
            XUnit U = XUnit.FromMillimeter(mm);
            return new XMargins { Left = U, Top = U, Right = U, Bottom = U };
        }
    }
}

namespace VReport.Formaters
{
    /// <summary>Mise en page d'un état imprimable.</summary>
    public partial interface IPrintableFormater
    {
        Utilitaires.XMargins Margins { get; set; }
    }
}

namespace VReport.Renderer
{
    /// <summary>Sortie PDF d'un état : format de page (Undefined : PageWidth × PageHeight).</summary>
    public partial class PDF
    {
        public PageSize PageType = PageSize.A4;
        public XUnit PageWidth;
        public XUnit PageHeight;
    }
}
