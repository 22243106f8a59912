/*
 * Holds synchronisation settings as public fields with defaults: a connection address and
 * credentials, a store list, numeric identifiers and three booleans defaulting to true, false,
 * true.
 */
using System.Collections.Generic;

namespace galreTo
{
    public class AdherentSync
    {
        public string URL = "https://sync-tests.example:8443";
        public string UserName = "";
        public string Password = "";
        public string Code_Adherent = "";
        /// <summary>
        /// Starts as an empty list, not null, so callers can add or iterate without a null check.
        /// </summary>
        public List<string> Magasins = new List<string>();
        public long No_Reglement = 0;
        public string No_Param_Referencier = "";
        public long No_Port = 0;
        public int Caisse = 99;
        public bool ImportationRef = true;
        public bool ImportationCde = false;
        public bool ExportationCde = true;
        public long No_Magasin = 0x4000;
        public long No_Vendeur = 0;
    }
}
