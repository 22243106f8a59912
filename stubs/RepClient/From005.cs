// Additions for 005 to the replacement of the product's RepClient library: what the client knows of the service it is logged in to, the SQLSTATE of an error.
namespace RepClient
{
    public partial class RepStream
    {
        /// <summary>Le service auquel le client est connecté (null hors connexion).</summary>
        public RepMessaging.RepServerInfos CurrentService { get; set; }
    }
}

namespace RepClient.RepMessaging
{
    /// <summary>Ce que le service dit de lui-même.</summary>
    public partial class RepServerInfos
    {
        /// <summary>Le service est le réplicateur maître (central) : il a toutes les données.</summary>
        public bool IsMasterRep;
    }

    public partial class RepError
    {
        /// <summary>Code SQLSTATE d'une erreur de la base ("23505" : clé unique en double).</summary>
        public string BaseTypeRawError = "";
    }
}
