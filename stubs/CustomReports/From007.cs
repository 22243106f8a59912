// Additions for 007_iCatalog to the stand-in for the product's report designer (not in this repository): a report named by its
// definition, built for a list of numbers; the built report (CustomReportFormater) goes to the printing stand-in, no rendering.
using RepGestionBase;

namespace CustomReports
{
    public partial class CustomReport
    {
        /// <summary>Nom (ou uid) de la définition du rapport.</summary>
        public readonly string Nom = "";

        /// <summary>Le rapport de la définition Nom (table definitions) ; sans définition, le rapport garde son nom seul.</summary>
        public CustomReport(ContexteMetier Contexte, string Nom) : this(GetConfigurationFor(Contexte, Nom, true)) { this.Nom = Nom; }

        /// <summary>Construit le rapport pour ces numéros et rend sa mise en page (à imprimer).</summary>
        public CustomReportFormater BuildAndRender(ContexteMetier Contexte, ManagedReports.Elements.EMElementLibrary Library, object Parametres, object Options, bool Apercu, params string[] Nos)
        {
            Build(Contexte, Library, Parametres, Nos);
            return new CustomReportFormater(this);
        }
    }

    /// <summary>Mise en page d'un ou de plusieurs rapports construits (une liasse), telle que l'impression la reçoit.</summary>
    public partial class CustomReportFormater : VReport.Formaters.IPrintableFormater
    {
        public readonly System.Collections.Generic.List<CustomReport> Rapports = new System.Collections.Generic.List<CustomReport>();
        public VReport.Utilitaires.XMargins Margins { get; set; }

        public CustomReportFormater(params CustomReport[] Rapports) { this.Rapports.AddRange(Rapports); }
    }
}
