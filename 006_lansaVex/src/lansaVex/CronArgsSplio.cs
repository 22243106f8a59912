/*
 * Settings object: SplioUI builds its base URL from DSN and its Basic credentials from Univers and
 * CleAPI.
 */
using System;
using System.Collections.Generic;
using TemplateObjet;

namespace lansaVex
{
    // Cronarg customisé
    public class CronArgsSplio : SerializableXml<CronArgsSplio>
    {
        public string DSN = "s3s.fr/api/data/1.8/";
        public string Univers = "";
        public string CleAPI = "";

        public List<String> ListMagasin = new List<string>();
    }
}
