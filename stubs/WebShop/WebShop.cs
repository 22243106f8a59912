// Plain stand-in for the web shop that 007 talks to (a PrestaShop site's REST web service, and an IPS site's SOAP order service): it keeps
// what it is sent and gives it back. Run: mono bin/WebShop.exe port=3390 key=KEY — then a site's address is http://127.0.0.1:3390.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace WebShop
{
    /// <summary>
    /// Resources kept in memory (/api/&lt;resource&gt;[/&lt;id&gt;]: GET list (display=full, filter[champ]=valeur), GET one, POST, PUT,
    /// DELETE), XML as &lt;prestashop&gt;&lt;element&gt;...; the key is the Basic user. A SOAP envelope posted anywhere asking
    /// GetCommandes is answered with the kept orders. The shop starts with one language, currency, tax, two categories, order states.
    /// </summary>
    public class Boutique : IDisposable
    {
        public readonly int Port;
        public readonly string Cle;
        private readonly HttpListener _Ecoute = new HttpListener();
        private readonly Dictionary<string, SortedDictionary<int, XmlElement>> _Ressources = new Dictionary<string, SortedDictionary<int, XmlElement>>();
        private readonly XmlDocument _Doc = new XmlDocument();

        public Boutique(int Port, string Cle)
        {
            this.Port = Port;
            this.Cle = Cle;
            Ajoute("languages", "name=Français", "iso_code=fr");
            Ajoute("currencies", "name=Euro", "iso_code=EUR");
            Ajoute("taxes", "name=TVA FR 20%", "rate=20");
            Ajoute("categories", "name=Racine");
            Ajoute("categories", "name=Accueil", "id_parent=1");
            Ajoute("order_states", "name=En attente de paiement");
            Ajoute("order_states", "name=Paiement accepté");
            Ajoute("stock_movement_reasons", "name=Vente");
        }

        public static string Singulier(string Ressource)
        {
            if (Ressource.EndsWith("ies")) return Ressource.Substring(0, Ressource.Length - 3) + "y";
            if (Ressource.EndsWith("xes")) return Ressource.Substring(0, Ressource.Length - 2);
            return Ressource.TrimEnd('s');
        }

        /// <summary>Elément ajouté à une ressource (champs "nom=valeur"), rendu avec son numéro.</summary>
        public XmlElement Ajoute(string Ressource, params string[] Champs)
        {
            XmlElement e = _Doc.CreateElement(Singulier(Ressource));
            foreach (string c in Champs)
            {
                int i = c.IndexOf('=');
                XmlElement f = _Doc.CreateElement(c.Substring(0, i));
                f.InnerText = c.Substring(i + 1);
                e.AppendChild(f);
            }
            return _Garde(Ressource, e);
        }

        /// <summary>Les éléments gardés d'une ressource.</summary>
        public List<XmlElement> Liste(string Ressource)
        {
            lock (_Ressources) return _Table(Ressource).Values.ToList();
        }

        private SortedDictionary<int, XmlElement> _Table(string Ressource)
        {
            SortedDictionary<int, XmlElement> t;
            if (!_Ressources.TryGetValue(Ressource, out t)) _Ressources[Ressource] = t = new SortedDictionary<int, XmlElement>();
            return t;
        }

        private XmlElement _Garde(string Ressource, XmlElement e)
        {
            lock (_Ressources)
            {
                SortedDictionary<int, XmlElement> t = _Table(Ressource);
                int id = t.Count == 0 ? 1 : t.Keys.Max() + 1;
                XmlElement n = (XmlElement)_Doc.ImportNode(e, true);
                if (n["id"] != null) n.RemoveChild(n["id"]);
                XmlElement i = _Doc.CreateElement("id");
                i.InnerText = id.ToString();
                n.PrependChild(i);
                t[id] = n;
                return n;
            }
        }

        public void Start()
        {
            _Ecoute.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _Ecoute.Start();
            new Thread(() =>
            {
                while (_Ecoute.IsListening)
                {
                    HttpListenerContext c;
                    try { c = _Ecoute.GetContext(); } catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => _Traite(c));
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { if (_Ecoute.IsListening) _Ecoute.Stop(); _Ecoute.Close(); }

        private void _Traite(HttpListenerContext c)
        {
            int code = 200;
            string reponse;
            try
            {
                string corps;
                using (StreamReader r = new StreamReader(c.Request.InputStream, Encoding.UTF8)) corps = r.ReadToEnd();
                if (corps.Contains("Envelope") && corps.Contains("GetCommandes"))
                    reponse = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><GetCommandesResponse><orders>" +
                        string.Concat(Liste("orders").Select(o => o.OuterXml)) + "</orders></GetCommandesResponse></soap:Body></soap:Envelope>";
                else if (!_Autorise(c.Request)) { code = 401; reponse = "<prestashop><errors><error><message>Unauthorized</message></error></errors></prestashop>"; }
                else reponse = _Rest(c.Request, corps, ref code);
            }
            catch (Exception e) { code = 500; reponse = "<prestashop><errors><error><message>" + System.Security.SecurityElement.Escape(e.Message) + "</message></error></errors></prestashop>"; }
            Console.WriteLine("{0} {1} -> {2}", c.Request.HttpMethod, c.Request.Url.PathAndQuery, code);
            byte[] b = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + reponse);
            c.Response.StatusCode = code;
            c.Response.ContentType = "text/xml; charset=utf-8";
            c.Response.Headers["PSWS-Version"] = "1.6.1.0";
            c.Response.OutputStream.Write(b, 0, b.Length);
            c.Response.Close();
        }

        private bool _Autorise(HttpListenerRequest r)
        {
            // Only the Authorization header is read, unlike PrestaShop, which also takes the key
            // as a ws_key query parameter; the password part is ignored, as it is there.
            string a = r.Headers["Authorization"] ?? "";
            if (!a.StartsWith("Basic ")) return false;
            string u = Encoding.UTF8.GetString(Convert.FromBase64String(a.Substring(6)));
            return u.Split(':')[0] == Cle;
        }

        private string _Rest(HttpListenerRequest r, string corps, ref int code)
        {
            string[] p = r.Url.AbsolutePath.Trim('/').Split('/').Where(s => s != "api").ToArray();
            if (p.Length == 0) return "<prestashop><api>" + string.Concat(_Ressources.Keys.Select(k => "<" + k + "/>")) + "</api></prestashop>";
            string ressource = p[0];
            int id = p.Length > 1 ? int.Parse(p[1]) : 0;
            lock (_Ressources)
            {
                // _Table creates a resource on its first use, so any name is accepted and
                // afterwards listed at the root, unlike PrestaShop, which answers a resource it
                // does not define with an error.
                SortedDictionary<int, XmlElement> t = _Table(ressource);
                XmlElement e;
                switch (r.HttpMethod)
                {
                    case "GET":
                        if (id != 0)
                        {
                            if (!t.TryGetValue(id, out e)) { code = 404; return "<prestashop/>"; }
                            return "<prestashop>" + e.OuterXml + "</prestashop>";
                        }
                        bool complet = r.QueryString["display"] == "full";
                        IEnumerable<XmlElement> l = t.Values;
                        foreach (string k in r.QueryString.AllKeys.Where(k => k != null && k.StartsWith("filter[")))
                        {
                            string champ = k.Substring(7).TrimEnd(']'), v = r.QueryString[k];
                            // The filter value is compared as it stands, unlike PrestaShop, which
                            // takes it in brackets (filter[id]=[1]) and reads ranges and |
                            // alternatives there, so a bracketed value matches nothing here.
                            l = l.Where(x => x[champ] != null && x[champ].InnerText == v);
                        }
                        // Short entries carry only the id attribute, without the xlink:href that
                        // PrestaShop adds to each one.
                        return "<prestashop><" + ressource + ">" + string.Concat(l.Select(x => complet ? x.OuterXml : "<" + x.Name + " id=\"" + x["id"].InnerText + "\"/>")) + "</" + ressource + "></prestashop>";
                    case "POST":
                        return "<prestashop>" + _Garde(ressource, _Element(corps)).OuterXml + "</prestashop>";
                    case "PUT":
                        if (!t.TryGetValue(id, out e)) { code = 404; return "<prestashop/>"; }
                        foreach (XmlElement f in _Element(corps).ChildNodes.OfType<XmlElement>().Where(f => f.Name != "id").ToList())
                        {
                            if (e[f.Name] != null) e.RemoveChild(e[f.Name]);
                            e.AppendChild(_Doc.ImportNode(f, true));
                        }
                        return "<prestashop>" + e.OuterXml + "</prestashop>";
                    case "DELETE":
                        if (!t.Remove(id)) code = 404;
                        return "<prestashop/>";
                }
            }
            code = 405;
            return "<prestashop/>";
        }

        private static XmlElement _Element(string Corps)
        {
            XmlDocument d = new XmlDocument();
            d.LoadXml(Corps);
            return (XmlElement)d.DocumentElement.FirstChild;
        }

        public static void Main(string[] args)
        {
            Dictionary<string, string> a = args.Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2).ToDictionary(x => x[0], x => x[1]);
            string port, cle;
            using (Boutique b = new Boutique(int.Parse(a.TryGetValue("port", out port) ? port : "3390"), a.TryGetValue("key", out cle) ? cle : "KEY"))
            {
                b.Start();
                Console.WriteLine("Boutique sur http://127.0.0.1:{0}/api (clé {1}) ; Ctrl+C pour arrêter", b.Port, b.Cle);
                ManualResetEvent fin = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; fin.Set(); };
                fin.WaitOne();
            }
        }
    }
}
