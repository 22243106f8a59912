// Replaces two outside services on this machine: the Fidelisa loyalty web service (customers, cards, points) and the SMS gateway (send jobs), JSON over HTTP; it keeps in memory what is sent to it and answers from that.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FidelisaSms
{
    /// <summary>
    /// Serveur des deux services : "mono FidelisaSms.exe port=3690 credit=1000". Fidelisa : customers (clients et leurs cartes),
    /// cards (points, mouvements) ; SMS : solde, travaux (destinataires en CSV, corps à champs #Nom#), sms (messages envoyés à un numéro).
    /// </summary>
    public static class Program
    {
        private const string FormatDate = "yyyy-MM-dd HH:mm:ss";

        public partial class Carte
        {
            public string card_number = "", title = "", expired_at = "";
            public int points;
            [JsonIgnore] public string uuid = "";
        }

        public partial class Client
        {
            public string uuid = "", third_id = "", last_name = "", first_name = "", gender = "", phone = "", local_phone = "", email = "", note = "",
                address1 = "", address2 = "", zipcode = "", city = "", country = "", country_id = "", created_at = "", updated_at = "";
            public int birth_day, birth_month, birth_year;
            public bool disallow_message, replace_points;
            public List<string> notifications = new List<string>();
            public List<Carte> cards = new List<Carte>();
            public int points { get { return cards.Sum(c => c.points); } }
        }

        public partial class Mouvement
        {
            public string card_number = "", reason = "", created_at = "";
            public int points;
        }

        public partial class Sms { public string tel = "", texte = ""; public int id_travail; }

        public partial class Travail
        {
            public int id_travail, statut, Nb_Membre;
            public string libelle = "", corps = "", created_at = "";
            [JsonIgnore] public List<string[]> Lignes = new List<string[]>();
            [JsonIgnore] public string[] Entete = new string[0];
            [JsonIgnore] public List<JObject> Invalides = new List<JObject>();
        }

        /// <summary>Statuts de travail et codes de retour, dans l'ordre du client SendSMS.</summary>
        private const int EnAttente = 0, Planifie = 1, Termine = 3, Annule = 4, TelInvalide = 1, CreationNegative = 2;

        private static readonly Dictionary<string, Client> _Clients = new Dictionary<string, Client>();
        private static readonly Dictionary<string, Carte> _Cartes = new Dictionary<string, Carte>();
        private static readonly List<Mouvement> _Mouvements = new List<Mouvement>();
        private static readonly List<Travail> _Travaux = new List<Travail>();
        private static readonly List<Sms> _Envoyes = new List<Sms>();
        private static int _Credit = 1000;

        public static void Main(string[] args)
        {
            Dictionary<string, string> A = args.Select(a => a.Split(new[] { '=' }, 2)).Where(a => a.Length == 2).ToDictionary(a => a[0], a => a[1]);
            string Port = A.ContainsKey("port") ? A["port"] : "3690";
            if (A.ContainsKey("credit")) _Credit = int.Parse(A["credit"]);
            HttpListener L = new HttpListener();
            L.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            L.Start();
            Console.WriteLine("FidelisaSms : Fidelisa et SMS sur http://127.0.0.1:" + Port + "/ (crédit " + _Credit + " SMS)");
            while (true)
            {
                HttpListenerContext C = L.GetContext();
                int Code = 200;
                object Reponse;
                try
                {
                    string Corps = new StreamReader(C.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    Reponse = Repondre(C.Request.HttpMethod, C.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray(),
                        C.Request.QueryString, Corps == "" ? new JObject() : JsonConvert.DeserializeObject<JToken>(Corps, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) as JObject ?? new JObject());
                    if (Reponse == null) { Code = 404; Reponse = new { erreur = "inconnu : " + C.Request.Url.AbsolutePath }; }
                }
                catch (Exception e) { Code = 400; Reponse = new { erreur = e.Message }; }
                Console.WriteLine("{0} {1} {2}", C.Request.HttpMethod, C.Request.Url.PathAndQuery, Code);
                byte[] B = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Reponse));
                C.Response.StatusCode = Code;
                C.Response.ContentType = "application/json; charset=utf-8";
                C.Response.OutputStream.Write(B, 0, B.Length);
                C.Response.Close();
            }
        }

        private static string Maintenant() { return DateTime.Now.ToString(FormatDate, CultureInfo.InvariantCulture); }

        private static DateTime Date(string Texte) { return DateTime.Parse(Texte, CultureInfo.InvariantCulture); }

        /// <summary>Réponse à la requête (null : ressource inconnue, 404).</summary>
        public static object Repondre(string Methode, string[] Chemin, System.Collections.Specialized.NameValueCollection Query, JObject Corps)
        {
            string R = Methode + " " + Chemin[0] + (Chemin.Length > 2 ? "/" + Chemin[2] : "");
            Client Cl = Chemin.Length > 1 && _Clients.ContainsKey(Chemin[1]) ? _Clients[Chemin[1]] : null;
            Carte Ca = Chemin.Length > 1 && _Cartes.ContainsKey(Chemin[1]) ? _Cartes[Chemin[1]] : null;
            Travail Tr = Chemin.Length > 1 ? _Travaux.Find(t => t.id_travail.ToString() == Chemin[1]) : null;
            switch (Chemin.Length == 1 ? R : Chemin.Length == 2 ? Methode + " " + Chemin[0] + "/" + (Chemin[1] == "pages" ? "pages" : "*") : R)
            {
                case "GET customers/pages":
                    return (Modifies(Query["updated_since"]).Count + 499) / 500;
                case "GET customers":
                    return new { customers = Modifies(Query["updated_since"]).Skip((int.Parse(Query["page"]) - 1) * 500).Take(500) };
                case "GET customers/*":
                    return Cl;
                case "POST customers":
                    return Enregistrer(Corps);
                case "POST customers/cards":
                    if (Cl == null) return null;
                    if ((string)Corps["third_id"] != null) Cl.third_id = (string)Corps["third_id"];
                    foreach (JObject J in Corps["cards"] ?? new JArray())
                    {
                        string No = ((string)J["card_number"] ?? "").Trim().TrimStart('0');
                        if (No == "") continue;
                        if (!_Cartes.ContainsKey(No)) _Cartes[No] = new Carte { card_number = No, title = (string)J["title"] ?? "", expired_at = (string)J["expired_at"] ?? "", points = (int?)J["points"] ?? 0 };
                        _Cartes[No].uuid = Cl.uuid;
                    }
                    return Complet(Cl);
                case "POST customers/notifications":
                    if (Cl == null) return null;
                    Cl.notifications.Add((string)Corps["message"]);
                    return Cl.notifications.Count;
                case "GET customers/gains":
                    if (Cl == null) return null;
                    Complet(Cl);
                    return new { points = Cl.points, gains = _Mouvements.Where(m => Cl.cards.Any(c => c.card_number == m.card_number)) };
                case "GET cards/*":
                    return Ca == null ? null : new { card = Ca, customer = _Clients.ContainsKey(Ca.uuid) ? Complet(_Clients[Ca.uuid]) : null };
                case "POST cards/points":
                    if (Ca == null) return null;
                    int Points = (int)Corps["points"];
                    bool Remplace = (bool?)Corps["replace"] ?? false;
                    _Mouvements.Add(new Mouvement { card_number = Ca.card_number, points = Remplace ? Points - Ca.points : Points, reason = (string)Corps["reason"] ?? "", created_at = Maintenant() });
                    Ca.points = Remplace ? Points : Ca.points + Points;
                    if (_Clients.ContainsKey(Ca.uuid)) _Clients[Ca.uuid].updated_at = Maintenant();
                    return Ca;
                case "GET solde":
                    return _Credit;
                case "POST travaux":
                    return Creer(Corps);
                case "POST travaux/planifier":
                    if (Tr == null) return null;
                    if (Tr.statut == EnAttente) Envoyer(Tr);
                    return Tr;
                case "POST travaux/annuler":
                    if (Tr == null) return null;
                    if (Tr.statut == EnAttente || Tr.statut == Planifie) Tr.statut = Annule;
                    return Tr;
                case "GET travaux":
                    return _Travaux.Where(t => Date(t.created_at) >= Date(Query["debut"]).ToLocalTime() && Date(t.created_at) <= Date(Query["fin"]).ToLocalTime().AddMinutes(1));
                case "GET travaux/invalides":
                    return Tr == null ? null : Tr.Invalides;
                case "GET sms":
                    return _Envoyes.Where(s => s.tel == Query["tel"]);
            }
            return null;
        }

        /// <summary>Clients modifiés depuis cette date, du plus ancien au plus récent, avec leurs cartes.</summary>
        private static List<Client> Modifies(string Depuis)
        {
            DateTime D = Date(Depuis);
            return _Clients.Values.Where(c => Date(c.updated_at) >= D).OrderBy(c => Date(c.updated_at)).Select(Complet).ToList();
        }

        private static Client Complet(Client Cl)
        {
            Cl.cards = _Cartes.Values.Where(c => c.uuid == Cl.uuid).ToList();
            return Cl;
        }

        /// <summary>Crée le client, ou met à jour celui de cette clé (uuid), ou à défaut de ce numéro chez le commerçant (third_id).</summary>
        private static Client Enregistrer(JObject Corps)
        {
            string Uuid = (string)Corps["uuid"] ?? "", Tiers = (string)Corps["third_id"] ?? "";
            Client Cl = _Clients.ContainsKey(Uuid) ? _Clients[Uuid] : Tiers == "" ? null : _Clients.Values.FirstOrDefault(c => c.third_id == Tiers);
            if (Cl == null)
            {
                Cl = new Client { uuid = Guid.NewGuid().ToString(), created_at = Maintenant() };
                _Clients[Cl.uuid] = Cl;
            }
            string Cle = Cl.uuid, Creation = Cl.created_at;
            List<string> Notifications = Cl.notifications;
            Corps.Remove("cards");
            Corps.Remove("points");
            JsonConvert.PopulateObject(Corps.ToString(), Cl, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            Cl.uuid = Cle;
            Cl.created_at = Creation;
            Cl.notifications = Notifications;
            if (Tiers != "") Cl.third_id = Tiers;
            Cl.updated_at = Maintenant();
            return Complet(Cl);
        }

        /// <summary>Travail d'envoi : le CSV "Portable;Champ..." puis une ligne par numéro ; envoyé tout de suite si envoi_auto.</summary>
        private static Travail Creer(JObject Corps)
        {
            Travail Tr = new Travail { id_travail = _Travaux.Count + 1, libelle = (string)Corps["libelle"] ?? "", corps = (string)Corps["corps"] ?? "", created_at = Maintenant() };
            string[] Lignes = ((string)Corps["destinataires"] ?? "").Split('\n').Where(l => l.Trim() != "").ToArray();
            if (Lignes.Length > 0) Tr.Entete = Champs(Lignes[0]);
            Tr.Lignes = Lignes.Skip(1).Select(Champs).ToList();
            Tr.Nb_Membre = Tr.Lignes.Count;
            _Travaux.Add(Tr);
            if ((bool?)Corps["envoi_auto"] ?? false) Envoyer(Tr);
            return Tr;
        }

        /// <summary>Champs d'une ligne du CSV (séparés par ';', entre guillemets doublés s'il le faut).</summary>
        private static string[] Champs(string Ligne)
        {
            return Regex.Matches(Ligne.TrimEnd('\r'), "(?<=^|;)(\"(?:[^\"]|\"\")*\"|[^;]*)").Cast<Match>()
                .Select(m => m.Value.StartsWith("\"") ? m.Value.Substring(1, m.Value.Length - 2).Replace("\"\"", "\"") : m.Value).ToArray();
        }

        /// <summary>Envoie le travail : un SMS par numéro valide tant qu'il reste du crédit, le corps avec les #Champ# de sa ligne.</summary>
        private static void Envoyer(Travail Tr)
        {
            foreach (string[] L in Tr.Lignes)
            {
                string Tel = L[0].Trim();
                if (!Regex.IsMatch(Tel, @"^\+[0-9]{8,15}$")) { Tr.Invalides.Add(new JObject { ["Tel"] = Tel, ["CodeDeRetour"] = TelInvalide }); continue; }
                if (_Credit <= 0) { Tr.Invalides.Add(new JObject { ["Tel"] = Tel, ["CodeDeRetour"] = CreationNegative }); continue; }
                string Texte = Tr.corps;
                for (int i = 1; i < Tr.Entete.Length && i < L.Length; i++) Texte = Texte.Replace("#" + Tr.Entete[i] + "#", L[i]);
                _Envoyes.Add(new Sms { tel = Tel, texte = Texte, id_travail = Tr.id_travail });
                _Credit--;
            }
            Tr.statut = Termine;
        }
    }
}
