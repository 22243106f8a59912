// Additions for 007 to the replacement of the product's RepClient library: a web site's sorts, and the settings of a web catalogue
// (si_site.params, JSON).
using Newtonsoft.Json;

namespace RepClient.Utilitaires
{
    /// <summary>Sorte d'un site (si_site.site_type).</summary>
    public enum ek_typesite { IPS = 1, PRESTASHOP = 2, CATALOGUE = 4 }

    /// <summary>Réglages d'un catalogue web, gardés en JSON.</summary>
    public partial class WebCatalogConfiguration
    {
        /// <summary>Site dont le catalogue montre les produits (null : aucun).</summary>
        public long? noSite;
        /// <summary>Le catalogue ne montre que les produits du site noSite.</summary>
        public bool restrictCatalogToSite;
        /// <summary>Titre du catalogue (null : celui du site).</summary>
        public string name;
        /// <summary>Port d'écoute du catalogue (0 : pris dans l'ordre des catalogues ouverts, à partir de 8090).</summary>
        public int listenPort;

        /// <summary>Les réglages lus du JSON, null s'il est illisible.</summary>
        public static WebCatalogConfiguration LoadFromJSON(string Json)
        {
            try { return JsonConvert.DeserializeObject<WebCatalogConfiguration>(Json ?? ""); }
            catch (JsonException) { return null; }
        }

        public static string ToJSON(WebCatalogConfiguration Config) { return JsonConvert.SerializeObject(Config); }
        public static string ToPrettyJSON(WebCatalogConfiguration Config) { return JsonConvert.SerializeObject(Config, Formatting.Indented); }
    }
}

namespace RepClient
{
    /// <summary>Codes de réponse du service à une liste d'instructions.</summary>
    public static partial class RepMessageEnum
    {
        /// <summary>Les instructions sont passées (la base est modifiée).</summary>
        public const int SQLModif = stdAnswerCode.OK;
    }
}

namespace RepClient.RepMessaging
{
    public partial class RepConnectedUser
    {
        /// <summary>Identifiant de maintenance de l'utilisateur ("" : un utilisateur du magasin, pas la maintenance) et son niveau d'accès.</summary>
        public string MaintenanceId = "";
        public int MaintenanceLevelAccess;
    }
}
