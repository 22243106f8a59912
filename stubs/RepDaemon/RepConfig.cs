// Replaces the replication service this repository does not hold: its configuration file (repdconf.xml).
using System.Collections.Generic;
using TemplateObjet;

namespace RepDaemon
{
    /// <summary>Fichier de configuration : les services définis (seul le premier actif est lancé)</summary>
    public partial class RepConfigsCollection : SerializableXml<RepConfigsCollection>
    {
        public List<RepConfig> RepServices = new List<RepConfig>();
    }

    /// <summary>Un service : sa base PostgreSQL, ses ports d'écoute (VNW et HTTP) et son journal</summary>
    public partial class RepConfig
    {
        public bool Active = true;
        public string Nom = "";
        public string ListenAddress = "127.0.0.1";
        public uint ListenPort = 3000;
        /// <summary>Port de l'API HTTP de 023 (0 : pas d'API)</summary>
        public int HttpPort = 3080;
        public string SGBDHost = "127.0.0.1";
        public int SGBDPort = 5432;
        public string SGBDBase = "rensaren";
        public string SGBDUser = "rensaren";
        public string SGBDPassword = "";
        /// <summary>Fichier du journal du service (vide : aucun)</summary>
        public string LogFile = "";
        /// <summary>Intervalle de contrôle des tâches planifiées (secondes)</summary>
        public int CronInterval = 60;

        public string ConnectionString
        {
            get { return "Host=" + SGBDHost + ";Port=" + SGBDPort + ";Database=" + SGBDBase + ";Username=" + SGBDUser + ";Password=" + SGBDPassword; }
        }
    }
}
