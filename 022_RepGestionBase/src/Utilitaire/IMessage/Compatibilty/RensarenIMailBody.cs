/*
 * XML-serializable mail body: raw text, empty by default, and an attachment array, null until set.
 */
using System;

using TemplateObjet;

namespace RepGestionBase.Utilitaire.IMessage.Compatibilty
{
    [Serializable]
    public class RensarenIMailBody : SerializableXml<RensarenIMailBody>
    {
        public RensarenMsgAttachment[] RawAttachments;

        public string RawBody = "";
    }
}
