/*
 * Holds an XML-serializable outgoing message (recipients, subject, two bodies, priority and
 * attachment options) and a process-wide registry of delivery handlers. Handlers are registered by
 * ID in a static concurrent dictionary. GetScheme asks each handler whether it matches an address
 * and falls back to "imsg" for addresses without "://". Recipients are kept as trimmed strings and
 * can be added one at a time, as an array or as a ';'-separated string. GetSchemes maps them to
 * the set of schemes that sending would need.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using TemplateObjet;

using LoadResources;

namespace RepGestionBase.Utilitaire.IMessage
{
    public class UMessageModele : SerializableXml<UMessageModele>
    {
        /// <summary>
        /// The string and char separators must stay the same symbol: parsing splits on the char,
        /// while GetRecipients joins with the string.
        /// </summary>
        public static string SepareRecipientWith = ";";

        public static char SepareRecipientWithChar = ';';

        #region Gestion des schémas

        private static readonly ConcurrentDictionary<string, UMessageHandler> _SupportedSchemes
            = new ConcurrentDictionary<string, UMessageHandler>();

        /// <summary>
        ///     Enregistre un nouvaux modèle de gestion des envois de format
        /// </summary>
        /// <param name="scheme">le schéma, par exemple "smtp" ou "ftp" ou alors "http"</param>
        /// <returns>true=ok false=erreur déjà enregistré</returns>
        public static bool RegisterScheme(UMessageHandler scheme, bool force = false)
        {
            // With force, an existing handler under the same ID is replaced and the call always
            // returns true.
            if (force)
            {
                _SupportedSchemes.AddOrUpdate(scheme.ID, scheme, (o, n) => scheme);
                return true;
            }

            // Without force, the first registration of an ID wins and later ones return false.
            if (_SupportedSchemes.TryAdd(scheme.ID, scheme) == false)
            {
                return false;
            }

            return true;
        }

        public static UMessageHandler[] GetSupportedSchemes()
        {
            return _SupportedSchemes.Values.ToArray();
        }

        public static UMessageHandler GetSchemeHandler(string scheme)
        {
            UMessageHandler handler = null;
            if (_SupportedSchemes.TryGetValue(scheme, out handler))
            {
                return handler;
            }

            return null;
        }

        public static string GetScheme(string address)
        {
            // Handlers receive the address trimmed and lowercased, so Match need not handle case
            // or surrounding spaces.
            address = address.Trim().ToLower();

            // Dictionary enumeration order is unspecified, so if several handlers match one
            // address, the chosen scheme does not follow registration order.
            foreach (var pair in _SupportedSchemes)
            {
                if (pair.Value.Match(address))
                {
                    return pair.Key;
                }
            }

            // An unmatched address that looks like a URL is an error; any other unmatched address
            // is treated as "imsg".
            if (address.Contains("://"))
            {
                throw new Exception(LoadPack.Translate("Adresse de type inconnue"));
            }

            return "imsg";
        }

        public static HashSet<string> GetSchemes(string addresses)
        {
            var set = new HashSet<string>();

            if (addresses != null && addresses != "")
            {
                // Each piece goes through GetScheme, so an empty piece left by a trailing ';' is
                // classified too. The set removes duplicates.
                foreach (var address in addresses.Split(SepareRecipientWithChar))
                {
                    set.Add(GetScheme(address));
                }
            }

            return set;
        }

        public HashSet<string> GetSchemes()
        {
            var set = new HashSet<string>();

            foreach (var destinataire in _Recipients)
            {
                set.Add(GetScheme(destinataire));
            }

            return set;
        }

        public string GetRecipients()
        {
            var sb = new System.Text.StringBuilder();
            foreach (var destinataire in _Recipients)
            {
                if (sb.Length > 0)
                {
                    // Produces "a; b; c": the separator plus a space between entries, and nothing
                    // before the first.
                    sb.Append(SepareRecipientWith + " ");
                }

                sb.Append(destinataire);
            }

            return sb.ToString();
        }

        #endregion

        private List<string> _Recipients = new List<string>();

        /// <summary>
        ///     Liste des destinataires. Cette propriété pimp* n'est pas ultra rapide à l'accès.
        /// </summary>
        [System.Xml.Serialization.XmlElement("recipients")]
        public string[] Recipients
        {
            // Each read copies the list into a new array, so changes to the returned array do not
            // reach the message.
            get => _Recipients.ToArray();
            set
            {
                // Assignment replaces all recipients rather than appending to them; null leaves an
                // empty list.
                _Recipients = new List<string>();
                if (value != null)
                {
                    _Recipients.AddRange(value);
                }
            }
        }

        public void AddRecipients(string[] recipients)
        {
            if (recipients == null)
            {
                return;
            }

            foreach (var adresse in recipients)
            {
                AddRecipient(adresse);
            }
        }

        public void AddRecipients(string recipients)
        {
            if (recipients == null || recipients == "")
            {
                return;
            }

            foreach (var adresse in recipients.Split(SepareRecipientWithChar))
            {
                AddRecipient(adresse);
            }
        }

        public void AddRecipient(string recipient)
        {
            if (recipient == null || recipient == "")
            {
                return;
            }

            // Trimming here keeps pieces split from "a; b" free of the leading space. Duplicates
            // are kept.
            recipient = recipient.Trim();

            _Recipients.Add(recipient);
        }

        private string _Subject = "";

        private string _BigBody = "";

        private string _SmallBody = "";

        private string _AttachmentName = null;

        private IMailPriorities _Priority = IMailPriorities.Medium;

        /// <summary>
        ///     Nom de l'attachement particulier s'il existe
        /// </summary>
        [System.Xml.Serialization.XmlElement("attachment-name")]
        public string AttachmentName
        {
            get => _AttachmentName;
            set => _AttachmentName = value;
        }

        ////// XML Seulement
        [System.Xml.Serialization.XmlElement("zip")]
        public bool ZipAttachement
        {
            get => _ZipAttachment;
            set => _ZipAttachment = value;
        }

        private bool _Advertising = false;

        /// <summary>
        /// Null by default; DefaultValue(null) lets XmlSerializer omit the element while it stays
        /// null.
        /// </summary>
        private System.Text.Encoding _Encoding = null;

        private bool _ZipAttachment = false;

        ////// XML Seulement
        [System.Xml.Serialization.XmlElement("content-encoding")]
        [System.ComponentModel.DefaultValue((string)null)]
        public System.Text.Encoding Encoding
        {
            get => _Encoding;
            set => _Encoding = value;
        }

        /// <summary>
        /// HTML unless set otherwise; the DefaultValue(true) attribute makes XmlSerializer write
        /// the element only when it is false.
        /// </summary>
        private bool _BigBodyIsHTML = true;

        ////// XML Seulement
        [System.Xml.Serialization.XmlElement("bigbody-html")]
        [System.ComponentModel.DefaultValue(true)]
        public bool BigBodyIsHTML
        {
            get => _BigBodyIsHTML;
            set => _BigBodyIsHTML = value;
        }

        /// <summary>
        ///     Sujet du mail
        /// </summary>
        public string Subject
        {
            get => _Subject;
            set => _Subject = value;
        }

        /// <summary>
        ///     Corps du mail ou message long pour le notifieur
        /// </summary>
        public string BigBody
        {
            get => _BigBody;
            set => _BigBody = value;
        }

        public string SmallBody
        {
            get => _SmallBody;
            set => _SmallBody = value;
        }

        public IMailPriorities Priority
        {
            get => _Priority;
            set => _Priority = value;
        }

        /// <summary>
        ///     Indique que ce mail peut être un mail publicitaire (ayant pour but de vendre)
        /// </summary>
        public bool Advertising
        {
            get => _Advertising;
            set => _Advertising = value;
        }
    }
}
