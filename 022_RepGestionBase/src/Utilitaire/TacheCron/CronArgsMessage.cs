/*
 * XML-serializable arguments for a message task: the message text, empty by default, and a
 * SendToAllNetwork flag, false by default.
 */
using TemplateObjet;

using RepCommon;

using RepClient;

using RepGestionBase.Replication;
using RepGestionBase.Metier;

using LoadResources;

using RepGestionBase.Utilitaire;

namespace RepGestionBase.Utilitaire.TacheCron
{
    public class CronArgsMessage : SerializableXml<CronArgsMessage>
    {
        public bool SendToAllNetwork;

        public string Message = "";

    }
}
