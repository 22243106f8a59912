// Additions for 010 to the replacement of the product's RepDaemon library: version numbers of updates, the PostgreSQL download site (a remote site: plain stand-in), the client's usage metrics.
using System;
using System.Collections.Generic;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace RepDaemon.Utilitaires
{
    public static partial class GestionMiseAJour
    {
        /// <summary>Version d'une révision ("1.2.3" ; null si illisible).</summary>
        public static Version GetVersion(string Release)
        {
            Version v;
            return Version.TryParse((Release ?? "").Trim(), out v) ? v : null;
        }
    }

    /// <summary>Site de téléchargement de PostgreSQL : un site distant, absent ici (plain stand-in).</summary>
    public static partial class PostgreSqlDownloader
    {
        public static string GetDownloadUrl()
        {
            throw new NotSupportedException(LoadResources.LoadPack.Translate("Aucun site de téléchargement de PostgreSQL"));
        }

        public static void DownloadLastPostgreSqlSetup(ProgressTraitment Traitment, string Directory)
        {
            GetDownloadUrl();
        }
    }
}

namespace RepDaemon.WebService2
{
    /// <summary>Compteurs d'usage du programme (nom, valeur), avec les paramètres de l'utilisateur qui les règlent.</summary>
    public partial class MetricsManager
    {
        public delegate IParamsValues GetParamsEventHandler(MetricsManager Sender);

        public static readonly MetricsManager App = new MetricsManager();

        public event GetParamsEventHandler GetParams;
        public readonly Dictionary<string, List<string>> Stats = new Dictionary<string, List<string>>();

        public void AddStats(string Nom, string Valeur)
        {
            lock (Stats)
            {
                List<string> l;
                if (!Stats.TryGetValue(Nom, out l)) Stats[Nom] = l = new List<string>();
                l.Add(Valeur);
            }
        }

    }
}
