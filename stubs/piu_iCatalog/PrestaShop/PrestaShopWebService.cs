// Replaces the product's piu_iCatalog library (not in this repository): the client of a PrestaShop site's web service (REST, XML,
// the site's key as the Basic user), at the address of the site's settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using RepGestionBase;

namespace piu_iCatalog.PrestaShop
{
    public partial class PrestaShopWebService
    {
        /// <summary>Première version de PrestaShop qui reçoit les soldes et promotions.</summary>
        public static readonly Version Version16 = new Version("1.6");

        protected readonly ContexteMetier _Contexte;
        protected readonly PrestaShopWebSiteConfiguration _Site;

        /// <summary>Client du site ; Planification : les demandes de synchronisation sont gardées pour la prochaine tâche.</summary>
        public PrestaShopWebService(ContexteMetier Contexte, PrestaShopWebSiteConfiguration Site, bool Planification)
        {
            _Contexte = Contexte;
            _Site = Site;
        }

        /// <summary>La prochaine synchronisation renverra tout : les produits du site sont marqués à renvoyer.</summary>
        public void PlanResyncAll()
        {
            _Contexte.SendToReplicateur(new RepGestionBase.Replication.InstructionUpdateWithCondition("si_critmod",
                new[] { new RepGestionBase.Replication.Field("ps_sync", 0) }, "no_si_site = {0}", new RepGestionBase.Replication.Field("no_si_site", _Site.NoSite)));
        }

        #region Echanges avec le site
        /// <summary>Réponse XML du site à une demande (Corps : document envoyé, null pour un GET) ; lève WebException si le site refuse.</summary>
        public static XmlDocument Demande(string URL, string Cle, string Methode, string Ressource, XmlDocument Corps = null)
        {
            // L'adresse saisie sans protocole est celle d'un site en http.
            if (!URL.Contains("://")) URL = "http://" + URL;
            HttpWebRequest r = (HttpWebRequest)WebRequest.Create(URL.TrimEnd('/') + "/" + Ressource.TrimStart('/'));
            r.Method = Methode;
            r.Timeout = 30000;
            r.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Cle + ":"));
            if (Corps != null)
            {
                byte[] b = Encoding.UTF8.GetBytes(Corps.OuterXml);
                r.ContentType = "text/xml; charset=utf-8";
                r.ContentLength = b.Length;
                using (Stream s = r.GetRequestStream()) s.Write(b, 0, b.Length);
            }
            using (HttpWebResponse rep = (HttpWebResponse)r.GetResponse())
            using (StreamReader lecture = new StreamReader(rep.GetResponseStream(), Encoding.UTF8))
            {
                XmlDocument d = new XmlDocument();
                string texte = lecture.ReadToEnd();
                d.LoadXml(texte == "" ? "<prestashop/>" : texte);
                string v = rep.Headers["PSWS-Version"];
                if (v != null) d.DocumentElement.SetAttribute("version", v);
                return d;
            }
        }

        /// <summary>Les éléments d'une ressource (« languages », « orders »...) : numéro -> libellé (Champ, le premier texte s'il est traduit).</summary>
        public static Dictionary<string, string> Lister(string URL, string Cle, string Ressource, string Champ)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (XmlElement e in Elements(Demande(URL, Cle, "GET", Ressource + "?display=full")))
            {
                XmlElement c = e[Champ];
                d[Valeur(e, "id")] = c == null ? "" : c.InnerText.Trim();
            }
            return d;
        }

        /// <summary>Les éléments d'une liste rendue par le site (les enfants de son unique ressource).</summary>
        public static List<XmlElement> Elements(XmlDocument Document)
        {
            List<XmlElement> l = new List<XmlElement>();
            XmlElement liste = Document.DocumentElement.FirstChild as XmlElement;
            if (liste != null) foreach (XmlNode n in liste.ChildNodes) if (n is XmlElement) l.Add((XmlElement)n);
            return l;
        }

        /// <summary>Texte de l'enfant Champ (ou de l'attribut) d'un élément, "" s'il n'en a pas.</summary>
        public static string Valeur(XmlElement Element, string Champ)
        {
            XmlElement c = Element[Champ];
            if (c != null) return c.InnerText.Trim();
            return Element.GetAttribute(Champ);
        }

        /// <summary>Document d'une ressource à envoyer : &lt;prestashop&gt;&lt;Ressource&gt; et ses champs.</summary>
        public static XmlDocument Document(string Ressource, IEnumerable<KeyValuePair<string, string>> Champs)
        {
            XmlDocument d = new XmlDocument();
            XmlElement racine = d.CreateElement("prestashop");
            d.AppendChild(racine);
            XmlElement e = d.CreateElement(Ressource);
            racine.AppendChild(e);
            foreach (KeyValuePair<string, string> c in Champs)
            {
                XmlElement f = d.CreateElement(c.Key);
                f.InnerText = c.Value ?? "";
                e.AppendChild(f);
            }
            return d;
        }

        /// <summary>Version du site (celle que son service dit, 1.4 s'il n'en dit rien).</summary>
        public static Version VersionDuSite(XmlDocument Reponse)
        {
            Version v;
            return Version.TryParse(Reponse.DocumentElement.GetAttribute("version"), out v) ? v : new Version("1.4");
        }
        #endregion
    }
}
