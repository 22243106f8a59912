// Plain stand-in for the product's report designer (not in this repository), as 020_norteRo's invoices call it: the report's description is read from the definitions table, no rendering.
using System.Data;
using ManagedReports.Elements;
using RepGestionBase;
using TemplateObjet;
using CustomReports.Description;

namespace CustomReports
{
    /// <summary>Rapport (document) construit d'après sa description pour une liste de numéros.</summary>
    public partial class CustomReport
    {
        public readonly CustomReportDesc Description;
        /// <summary>Numéros des enregistrements du rapport (Build).</summary>
        public string[] Nos = new string[0];

        public CustomReport(CustomReportDesc Description) { this.Description = Description; }

        /// <summary>Nom du paramètre qui donne le rapport d'un format de document.</summary>
        public static string GetParamName(string Format) { return "customreport_" + Format.ToLower(); }

        /// <summary>Description du rapport Nom (uid, sous la forme où MetierDefinitions l'enregistre, ou numéro de la définition), null s'il n'y en a pas.</summary>
        public static CustomReportDesc GetConfigurationFor(ContexteMetier Contexte, string Nom, bool AvecDefinition)
        {
            IDbConnection Cnx = Contexte.Pool.GetConnection(Contexte.ProgressTraitment);
            try
            {
                IDbCommand Cmd = Cnx.CreateCommand();
                Cmd.CommandText = "SELECT def FROM definitions WHERE uid = @uid OR no_definitions::text = @nom";
                IDbDataParameter P = Cmd.CreateParameter();
                P.ParameterName = "nom";
                P.Value = Nom;
                Cmd.Parameters.Add(P);
                IDbDataParameter U = Cmd.CreateParameter();
                U.ParameterName = "uid";
                U.Value = TemplateObjet.API.FormatString.SimpleUID(Nom);
                Cmd.Parameters.Add(U);
                string Def = Cmd.ExecuteScalar() as string;
                return Def == null ? null : SerializableXml<CustomReportDesc>.LoadFromXMLWithError(Def);
            }
            finally { Contexte.Pool.Delock(Cnx); }
        }

        /// <summary>Construit le rapport pour ces numéros (pas de rendu ici).</summary>
        public void Build(ContexteMetier Contexte, EMElementLibrary Library, object Parametres, params string[] Nos) { this.Nos = Nos; }
    }
}
