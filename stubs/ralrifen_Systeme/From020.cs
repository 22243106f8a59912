// Additions for 020_norteRo to the replacement of the product's ralrifen_Systeme library (not in this repository): the Fidelisa members of the loyalty task and of the mobile mailing, the SMS service's client, and the JSON client of both services.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using LoadResources;
using Newtonsoft.Json;
using RepGestionBase;

namespace ralrifen_Systeme.Utilitaire
{
    /// <summary>Client of other companies' web services (Fidelisa, SMS): JSON over HTTP to the host that a setting names; no host, no call.</summary>
    public static partial class ServiceJson
    {
        /// <summary>Réponse du service à la requête ; ce qu'il ne connaît pas (404) rend la valeur par défaut de T.</summary>
        public static T Call<T>(string Host, string Methode, string Chemin, object Corps = null)
        {
            if (string.IsNullOrEmpty(Host)) throw new LException("Aucun hôte n'est paramétré pour ce service");
            using (WebClient C = new WebClient { Encoding = Encoding.UTF8 })
            {
                string Url = (Host.Contains("://") ? Host : "http://" + Host).TrimEnd('/') + "/" + Chemin;
                C.Headers[HttpRequestHeader.ContentType] = "application/json";
                try
                {
                    string R = Methode == "GET" ? C.DownloadString(Url) : C.UploadString(Url, Methode, JsonConvert.SerializeObject(Corps));
                    return JsonConvert.DeserializeObject<T>(R);
                }
                catch (WebException e) when ((e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return default(T);
                }
            }
        }
    }

    public partial class FidelisaApi
    {
        public partial class card
        {
            public string card_number, expired_at, title;
            public int? points;
        }

        public partial class customer
        {
            public string uuid, third_id, last_name, first_name, gender, phone, local_phone, email, note, address1, address2, zipcode, city, country, country_id, created_at, updated_at;
            public int? birth_day, birth_month, birth_year, points;
            public bool? disallow_message, replace_points;
            public List<card> cards = new List<card>();
            public override string ToString() { return JsonConvert.SerializeObject(this); }
        }

        public partial class Customers { public List<customer> customers = new List<customer>(); }
        public partial class Cards { public List<card> cards = new List<card>(); }

        private string _Host { get { return _Contexte.UserParams.GetString("FidelisaHost"); } }
        private int _Page;
        /// <summary>Pays de la base (table pays) : nom et code ISO ("fr-FR") par numéro.</summary>
        private readonly Dictionary<long, string[]> _Pays = new Dictionary<long, string[]>();

        public void InfoPays(ContexteMetier Contexte)
        {
            _Pays.Clear();
            Contexte.SQLReader("SELECT no_pays, pays, codeiso FROM pays WHERE quarantaine = 0", D => _Pays[D.DataReader.GetInt64(0)] = new[] { D.DataReader.GetString(1), D.DataReader.GetString(2) });
        }

        /// <summary>Numéro du pays de ce code ISO (null si inconnu).</summary>
        public long? GetPays(string Country_Id)
        {
            foreach (KeyValuePair<long, string[]> P in _Pays)
                if (string.Equals(P.Value[1], Country_Id, StringComparison.OrdinalIgnoreCase)) return P.Key;
            return null;
        }

        public string GetCountry_Id(long No_Pays) { return _Pays.ContainsKey(No_Pays) ? _Pays[No_Pays][1] : ""; }

        /// <summary>Code à deux lettres du pays ("FR" pour "fr-FR").</summary>
        public string GetCountry(long No_Pays) { string Iso = GetCountry_Id(No_Pays); return Iso.Substring(Iso.IndexOf('-') + 1).ToUpper(); }

        /// <summary>Genre du client Fidelisa pour le sexe du membre (1 homme, 2 femme).</summary>
        public string GetGenre(int Sexe) { return Sexe == 1 ? "boy" : Sexe == 2 ? "girl" : ""; }

        /// <summary>Nombre de pages de 500 clients modifiés depuis cette date ; GetClientsPage les lit ensuite dans l'ordre.</summary>
        public int GetClientsInitPage(DateTime Depuis)
        {
            _Page = 0;
            return string.IsNullOrEmpty(_Host) ? 0 : ServiceJson.Call<int>(_Host, "GET", "customers/pages?updated_since=" + Uri.EscapeDataString(Depuis.ToString("s")));
        }

        public Customers GetClientsPage(DateTime Depuis)
        {
            return ServiceJson.Call<Customers>(_Host, "GET", "customers?updated_since=" + Uri.EscapeDataString(Depuis.ToString("s")) + "&page=" + ++_Page);
        }

        public customer GetClient(string Uuid) { return string.IsNullOrEmpty(_Host) ? null : ServiceJson.Call<customer>(_Host, "GET", "customers/" + Uri.EscapeDataString(Uuid)); }

        /// <summary>Crée ou met à jour le client chez Fidelisa ; sans hôte, rien n'est envoyé et le client revient tel quel.</summary>
        public customer PostClient(customer Client) { return string.IsNullOrEmpty(_Host) ? Client : ServiceJson.Call<customer>(_Host, "POST", "customers", Client); }

        /// <summary>Affecte au client Fidelisa le numéro du membre et les codes-barres de ces cartes.</summary>
        public void AffectationDuCodeCodeBarres(ContexteMetier Contexte, Cards Cartes, long No_Membre, customer Client)
        {
            if (!string.IsNullOrEmpty(_Host))
                ServiceJson.Call<object>(_Host, "POST", "customers/" + Uri.EscapeDataString(Client.uuid) + "/cards", new { third_id = No_Membre.ToString(), cards = Cartes.cards });
        }

        /// <summary>Affecte au client Fidelisa le numéro du membre et les codes-barres de ses cartes en base.</summary>
        public void AffectationDuCodeCodeBarres(ContexteMetier Contexte, long No_Membre, customer Client) { AffectationDuCodeCodeBarres(Contexte, _Cartes(Contexte, No_Membre), No_Membre, Client); }

        /// <summary>Clés Fidelisa (cachemembre) des membres du publipostage.</summary>
        public List<string> GetListCacheMailing(ContexteMetier Contexte, long No_Mailing)
        {
            List<string> L = new List<string>();
            Contexte.SQLReaderParam("SELECT DISTINCT ca.cle FROM mailingmembre AS cm JOIN cachemembre AS ca ON (ca.no_membre = cm.no_membre) WHERE cm.no_mailing = @p0", new object[] { No_Mailing }, D => L.Add(D.DataReader.GetString(0)));
            return L;
        }

        /// <summary>Notification sur l'application mobile du client de cette clé (rien sans hôte).</summary>
        public void SetNotifications(string Cle, string Message)
        {
            if (!string.IsNullOrEmpty(_Host))
                ServiceJson.Call<object>(_Host, "POST", "customers/" + Uri.EscapeDataString(Cle) + "/notifications", new { message = Message });
        }
    }

    /// <summary>Client of the SMS service (another company's service): send jobs (recipients in CSV), scheduling, history, refused numbers, on the host that the setting SMSHost names.</summary>
    public partial class SendSMS
    {
        public enum StatutTravail { EnAttente, Planifie, EnCours, Termine, Annule, Erreur }
        public enum CodeDeRetour { Aucun, TelInvalide, CreationNegative }

        /// <summary>Travail d'envoi chez le service.</summary>
        public partial class Travail
        {
            public int id_travail;
            public StatutTravail statut;
            public string libelle = "";
            public int Nb_Membre;
        }

        /// <summary>Numéro refusé par le service, avec la raison.</summary>
        public partial class AdresseInvalide
        {
            public string Tel = "";
            public CodeDeRetour CodeDeRetour;
        }

        private readonly string _Host;

        public SendSMS(ContexteMetier Contexte) { _Host = Contexte.UserParams.GetString("SMSHost"); }

        private T _Call<T>(string Methode, string Chemin, object Corps = null) { return ServiceJson.Call<T>(_Host, Methode, Chemin, Corps); }

        /// <summary>Crédit de SMS restant (0 sans service).</summary>
        public int GetSoldeSMS(ContexteMetier Contexte) { return string.IsNullOrEmpty(_Host) ? 0 : _Call<int>("GET", "solde"); }

        /// <summary>
        /// Crée le travail d'envoi : Destinataires est le CSV (ligne d'en-tête "Portable;champs...", puis un numéro et ses champs par ligne),
        /// dont le service remplace les #champ# du corps ; EnvoiAuto : envoyé tout de suite.
        /// </summary>
        public Travail SetEnvoiPublicPostage(ContexteMetier Contexte, string Libelle, string Corps, StringBuilder Destinataires, bool EnvoiAuto)
        {
            return _Call<Travail>("POST", "travaux", new { libelle = Libelle, corps = Corps, destinataires = Destinataires.ToString(), envoi_auto = EnvoiAuto });
        }

        public Travail SetPlanifierEnvoi(ContexteMetier Contexte, int id_travail) { return _Call<Travail>("POST", "travaux/" + id_travail + "/planifier"); }

        public Travail SetAnnulerEnvoi(ContexteMetier Contexte, int id_travail) { return _Call<Travail>("POST", "travaux/" + id_travail + "/annuler"); }

        /// <summary>Travaux créés entre ces dates (aucun sans service).</summary>
        public List<Travail> GetObtenirHistorique(ContexteMetier Contexte, DateTime Debut, DateTime Fin)
        {
            return string.IsNullOrEmpty(_Host) ? new List<Travail>() : _Call<List<Travail>>("GET", "travaux?debut=" + Uri.EscapeDataString(Debut.ToString("s")) + "&fin=" + Uri.EscapeDataString(Fin.ToString("s")));
        }

        /// <summary>Ajoute à Adresses les numéros refusés du travail.</summary>
        public void GetAdressesInvalidesSMS(ContexteMetier Contexte, int id_travail, List<AdresseInvalide> Adresses)
        {
            if (!string.IsNullOrEmpty(_Host)) Adresses.AddRange(_Call<List<AdresseInvalide>>("GET", "travaux/" + id_travail + "/invalides"));
        }
    }
}
