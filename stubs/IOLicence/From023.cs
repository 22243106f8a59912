// Additions for 023 to the plain stand-in of the product's licence library: options and specifics are never held (no licence).
using System;

namespace IOLicence
{
    /// <summary>Options qu'une licence peut porter.</summary>
    public enum IOLicenceOptions { ECOMMERCE, IDMagasin, IPS2BB, IPS_NETWORK, IPS_NET_LIMIT, MAX_CATALOGGEN, REPSERVER_PUSH_RENSAREN, REPSERVER_PUSH_RENSAREN_IPS, SING_ICAT_IPS, TarifVente, WebCatalogBeta, WebShopPresta, multipv }

    public partial class IOLicence
    {
        /// <summary>Aucune licence : aucune option.</summary>
        public bool HaveOption(IOLicenceOptions Option) { return false; }

        /// <summary>Aucune licence : aucun spécifique.</summary>
        public bool ContainsAllSpecifics(string Specifics) { return false; }
    }

    public partial class Rights
    {
        /// <summary>Tous les droits (true) ou aucun (false).</summary>
        public Rights(bool Tous) { if (Tous) _Droits.UnionWith((CSTRights[])Enum.GetValues(typeof(CSTRights))); }
    }
}
