/*
 * Groups an endpoint, a total-sync flag, email settings and a nested AdherentSync, all
 * pre-initialised, in a SerializableXml-derived class.
 */
using NetworkLayer.Utilitaires;
using TemplateObjet;

namespace galreTo
{
    public class CronArgsJalrelix : SerializableXml<CronArgsJalrelix>
    {
        public NetworkLayer.Utilitaires.VNWURL URL = new NetworkLayer.Utilitaires.VNWURL();
        public bool SynchroTotal = false;
        public string EmailSubject = "";
        public string EmailAddress = "";
        public AdherentSync AdherentSync = new AdherentSync();
    }
}
