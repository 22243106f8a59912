// Plain stand-in for the marketplace's web service (another company's, not in this repository), which 011's task
// "MarketPlace Jalrelix" calls: a small HTTP server on this machine that keeps what the task sends (stores, company,
// acknowledged orders, stock) in etat.json of its data folder, and gives back that state and the files put there
// (referencier.csv: the catalogue; commandesfourn.csv: the supplier orders).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;

namespace MarketPlaceJalrelix
{
    public class Serveur
    {
        const string Racine = "/module/marketplacegarant/";
        readonly HttpListener _Ecoute = new HttpListener();
        readonly string _Dossier;
        string _Session;

        /// <summary>Ecoute sur Prefixe (ex. http://127.0.0.1:3481/), avec l'état et les fichiers de Dossier.</summary>
        public Serveur(string Prefixe, string Dossier)
        {
            _Dossier = Dossier;
            Directory.CreateDirectory(Dossier);
            _Ecoute.Prefixes.Add(Prefixe);
        }

        string Fichier(string Nom) { return Path.Combine(_Dossier, Nom); }

        public JObject Etat
        {
            get { return File.Exists(Fichier("etat.json")) ? JObject.Parse(File.ReadAllText(Fichier("etat.json"))) : new JObject(); }
            set { File.WriteAllText(Fichier("etat.json"), value.ToString()); }
        }

        public void Start()
        {
            _Ecoute.Start();
            _Ecoute.BeginGetContext(Recu, null);
        }

        public void Stop() { _Ecoute.Close(); }

        void Recu(IAsyncResult R)
        {
            HttpListenerContext C;
            try { C = _Ecoute.EndGetContext(R); }
            catch (Exception) { return; }
            _Ecoute.BeginGetContext(Recu, null);
            string Reponse;
            try
            {
                lock (this)
                    Reponse = Traiter(C);
            }
            catch (Exception e)
            {
                C.Response.StatusCode = 500;
                Reponse = e.Message;
            }
            if (Reponse == null)
            {
                C.Response.StatusCode = 403;
                Reponse = "session";
            }
            byte[] Octets = Encoding.UTF8.GetBytes(Reponse);
            C.Response.OutputStream.Write(Octets, 0, Octets.Length);
            C.Response.Close();
        }

        /// <summary>Egalité ("=x") ou liste ("[=x,=y]") d'un filtre.</summary>
        static bool Filtre(string Filtre, JToken Valeur)
        {
            if (Filtre == null)
                return true;
            string V = (string)Valeur ?? "";
            return Filtre.Trim('[', ']').Split(',').Any(F => F.TrimStart('=') == V);
        }

        static string Liste(JArray Lignes) { return new JObject { ["page"] = "1", ["pages"] = "1", ["rows"] = Lignes.Count.ToString(), ["results"] = Lignes }.ToString(); }

        /// <summary>Copie les paramètres de la requête (sauf Cle) dans Objet.</summary>
        static void Copier(NameValueCollection Q, JObject Objet, string Cle)
        {
            foreach (string Nom in Q.AllKeys)
                if (Nom != Cle)
                    Objet[Nom == "code" ? "code_externe" : Nom] = Q[Nom];
        }

        string Traiter(HttpListenerContext C)
        {
            string Methode = C.Request.Url.AbsolutePath.StartsWith(Racine) ? C.Request.Url.AbsolutePath.Substring(Racine.Length) : "";
            NameValueCollection Q = HttpUtility.ParseQueryString(C.Request.Url.Query);
            if (Methode == "api_Connexion")
            {
                JObject Compte = (JObject)Etat["compte"];
                if (Compte != null && ((string)Compte["login"] != Q["login"] || (string)Compte["password"] != Q["password"]))
                    return "erreur : identifiant ou mot de passe";
                _Session = Guid.NewGuid().ToString("N");
                C.Response.SetCookie(new Cookie("session", _Session, "/"));
                return "ok";
            }
            if (_Session == null || C.Request.Cookies["session"] == null || C.Request.Cookies["session"].Value != _Session)
                return null;

            JObject E = Etat;
            foreach (string Tableau in new[] { "societes", "magasins", "commandes" })
                if (E[Tableau] == null)
                    E[Tableau] = new JArray();
            switch (Methode)
            {
                case "api_RechercheSociete":
                    return Liste(new JArray(E["societes"].Where(S => Filtre(Q["filtreCodeAdherent"], S["code_adherent"]))));
                case "api_ModificationSociete":
                {
                    JObject S = (JObject)E["societes"].First(T => (string)T["id"] == Q["id_societe"]);
                    Copier(Q, S, "id_societe");
                    Etat = E;
                    return (string)S["id"];
                }
                case "api_RechercheMagasin":
                    return Liste(new JArray(E["magasins"].Where(M => Filtre(Q["filtreCodeExterne"], M["code_externe"]))));
                case "api_CreationMagasin":
                case "api_ModificationMagasin":
                {
                    JObject M = Methode == "api_CreationMagasin" ? null : (JObject)E["magasins"].First(T => (string)T["id"] == Q["id_magasin"]);
                    if (M == null)
                        ((JArray)E["magasins"]).Add(M = new JObject { ["id"] = (((JArray)E["magasins"]).Count + 1).ToString() });
                    Copier(Q, M, "id_magasin");
                    Etat = E;
                    return (string)M["id"];
                }
                case "api_Referencier":
                    return File.ReadAllText(Fichier("referencier.csv"));
                case "api_ReferencierCommandesFourn":
                    E["date_modif"] = Q["date_modif"];
                    Etat = E;
                    return File.ReadAllText(Fichier("commandesfourn.csv"));
                case "api_RechercheCommande":
                {
                    JArray Ventes = new JArray(E["commandes"].Where(V => Filtre(Q["filtreExportee"], V["exportee"] ?? "0") && Filtre(Q["filtreStatut"], V["statut"])).Select(V => V.DeepClone()));
                    if (Q["details"] != "1")
                        foreach (JObject V in Ventes)
                            V.Remove("details");
                    return Liste(Ventes);
                }
                case "api_ImportationCdeOk":
                    E["commandes"].First(V => (string)V["id"] == Q["id_commande"])["exportee"] = "1";
                    Etat = E;
                    return "ok";
                case "api_QueFaire":
                    return ((int?)E["quefaire"] ?? 0).ToString();
                case "api_PubStock":
                {
                    // Une publication met à jour les articles qu'elle nomme (magasin;code;...) et garde les autres.
                    if (!(E["stock"] is JArray)) E["stock"] = new JArray();
                    JArray Stock = (JArray)E["stock"];
                    using (StreamReader Corps = new StreamReader(C.Request.InputStream))
                        foreach (string Ligne in Corps.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string Article = string.Join(";", Ligne.Split(';').Take(2)) + ";";
                            foreach (JToken Ancienne in Stock.Where(L => ((string)L).StartsWith(Article)).ToList())
                                Ancienne.Remove();
                            Stock.Add(Ligne);
                        }
                    E["stock_adherent"] = Q["code_adherent"];
                    Etat = E;
                    return "ok";
                }
            }
            C.Response.StatusCode = 404;
            return "inconnu : " + Methode;
        }

        /// <summary>MarketPlaceJalrelix.exe [url=http://127.0.0.1:3481/] [data=dossier] ; Entrée arrête.</summary>
        public static void Main(string[] Args)
        {
            string Url = "http://127.0.0.1:3481/", Dossier = Path.Combine(Path.GetTempPath(), "marketplace");
            foreach (string A in Args)
            {
                if (A.StartsWith("url=")) Url = A.Substring(4);
                if (A.StartsWith("data=")) Dossier = A.Substring(5);
            }
            Serveur S = new Serveur(Url, Dossier);
            S.Start();
            Console.WriteLine("Place de marché sur {0}, données dans {1}", Url, Dossier);
            // Sans console (lancé en arrière-plan), il tourne jusqu'à ce qu'on l'arrête.
            if (Console.ReadLine() == null)
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            S.Stop();
        }
    }
}
