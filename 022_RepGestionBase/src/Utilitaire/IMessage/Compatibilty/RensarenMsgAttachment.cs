/*
 * Attachment holding a name and Base64 text. GetBuffer decodes the text again on each call, and
 * the constructor is marked obsolete in favor of MetierMsgAttachment.
 */
using System;


using TemplateObjet;


namespace RepGestionBase.Utilitaire.IMessage.Compatibilty
{
    [Serializable]
    public class RensarenMsgAttachment
    {
        public string Name = "";

        public string B64Encoded = "";

        #region Accesseurs

        public byte[] GetBuffer()
        {
            return Convert.FromBase64String(B64Encoded);
        }

        #endregion

        [Obsolete("Ne pas utiliser RensarenMsgAttachment, utilisez MetierMsgAttachment")]
        public RensarenMsgAttachment()
        {
        }
    }
}
