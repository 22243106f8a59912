// Replaces the product's ralrifen_Systeme library (not in this repository), for 019_torbeZo: countries, messages to a customer (e-mail over SMTP, SMS), and the client of the Fidelisa loyalty web service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using LoadResources;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionBase.Utilitaire.IMessage;
using RepMetier;
using TemplateObjet.ParamsControl;

namespace ralrifen_Systeme
{
    /// <summary>Un pays (table pays) : nom, code ISO, formats des numéros de téléphone.</summary>
    public partial class MetierPays : CMetier
    {
        private TClassTable _Pays;

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Pays = new TClassTable(Parent, new TRefTable("pays"), ContexteCMetier);
            return new[] { _Pays };
        }

        public static MetierPays LoadFromPays(ContexteMetier Contexte, string No_Pays)
        {
            MetierPays P = new MetierPays();
            P.Load(Contexte, new ChampWhere("pays", "pays.no_pays = {0}", new object[] { System.Convert.ToInt64(No_Pays) }));
            return P;
        }

        /// <summary>Expressions des portables, fixes, téléphones et fax des adresses ("" : tout numéro).</summary>
        public string GetPaysRegexTel1() { return (string)_Pays["regextel1"] ?? ""; }
        public string GetPaysRegexTel2() { return (string)_Pays["regextel2"] ?? ""; }
        public string GetPaysRegexATel1() { return (string)_Pays["regexatel1"] ?? ""; }
        public string GetPaysRegexAFax() { return (string)_Pays["regexafax"] ?? ""; }
    }
}

namespace ralrifen_Systeme.IMail
{
    /// <summary>Message à envoyer (e-mail, ou SMS pour les destinataires "sms://") avec ses pièces jointes.</summary>
    public partial class UMessage : UMessageModele
    {
        public readonly List<UMessageAttachment> Attachments = new List<UMessageAttachment>();

        public void AddAttachment(UMessageAttachment Attachment) { Attachments.Add(Attachment); }

        /// <summary>Texte brut d'un message HTML (balises ôtées, entités décodées).</summary>
        public static string ConvertHtmlMsg(string Html)
        {
            return System.Net.WebUtility.HtmlDecode(Regex.Replace(Html ?? "", "<[^>]*>", " ")).Trim();
        }

        /// <summary>
        /// Envoie le message : les adresses e-mail en un courrier (corps en ISO-8859-15 si le message ne donne pas son codage :
        /// il part en quoted-printable, que lit le client POP3 de 017), avec ses pièces jointes, par le serveur SMTP du service
        /// (sa configuration : SmtpHost, SmtpPort, SmtpUser l'expéditeur) ; les "sms://" en un travail d'envoi immédiat du
        /// service SMS (SmallBody) ; les autres adresses (messagerie interne "imsg://") sont écrites au journal.
        /// </summary>
        public void Send(ContexteMetier Contexte)
        {
            List<string> Mails = new List<string>(), Tels = new List<string>();
            foreach (string Destinataire in Recipients)
            {
                if (Destinataire.StartsWith("sms://")) Tels.Add(Destinataire.Substring(6));
                else if (Destinataire.Contains("@") && !Destinataire.Contains("://")) Mails.Add(Destinataire);
                else Contexte.Logs.Info("{0}", "Message [" + Subject + "] pour " + Destinataire + " : " + BigBody);
            }
            if (Mails.Count > 0) _SendMail(Contexte, Mails);
            if (Tels.Count > 0)
                new Utilitaire.SendSMS(Contexte).SetEnvoiPublicPostage(Contexte, Subject, SmallBody, new StringBuilder("Portable\n" + string.Join("\n", Tels)), true);
        }

        private void _SendMail(ContexteMetier Contexte, List<string> Mails)
        {
            ContexteReplicateur Service = Contexte as ContexteReplicateur;
            ReplicationConfig.RemoteConfig Config = Service == null ? null : Service.Daemon.Config.RemoteConfiguration;
            if (Config == null || string.IsNullOrEmpty(Config.SmtpHost))
                throw new LException("Aucun serveur SMTP n'est paramétré pour envoyer le message {0}", Subject);
            using (MailMessage Mail = new MailMessage { Subject = Subject, Body = BigBody, IsBodyHtml = BigBodyIsHTML, BodyEncoding = Encoding ?? System.Text.Encoding.GetEncoding("iso-8859-15"), SubjectEncoding = System.Text.Encoding.UTF8 })
            {
                Mail.From = new MailAddress(Config.SmtpUser != "" ? Config.SmtpUser : LoadPack.ProductName.ToLower() + "@localhost");
                foreach (string Adresse in Mails) Mail.To.Add(Adresse);
                foreach (UMessageAttachment Piece in Attachments)
                    Mail.Attachments.Add(new Attachment(Piece.DataFilename, string.IsNullOrEmpty(Piece.ContentType) ? Piece.AutodetectContentType() : Piece.ContentType) { Name = Piece.Name });
                using (SmtpClient Smtp = new SmtpClient(Config.SmtpHost, Config.SmtpPort))
                    Smtp.Send(Mail);
            }
            foreach (UMessageAttachment Piece in Attachments)
                if (Piece.DeleteAfterSent) File.Delete(Piece.DataFilename);
        }
    }

    /// <summary>Numéros de portable pour l'envoi de SMS.</summary>
    public static partial class UMessageSMS
    {
        /// <summary>Indicatifs des pays par leur code ISO à deux lettres.</summary>
        private static readonly Dictionary<string, string> _Indicatifs = new Dictionary<string, string> { { "fr", "33" }, { "be", "32" }, { "ch", "41" }, { "lu", "352" }, { "de", "49" }, { "es", "34" }, { "it", "39" }, { "gb", "44" } };

        /// <summary>Numéro international (+indicatif) du numéro national ou international Tel, null si impossible.</summary>
        public static string IntPhoneNumber(string Tel, string CodeIso)
        {
            string N = Regex.Replace(Tel ?? "", @"[\s.\-/()]", "");
            if (N.StartsWith("00")) N = "+" + N.Substring(2);
            if (!N.StartsWith("+"))
            {
                string Pays = (CodeIso ?? "").Length > 4 ? CodeIso.Substring(3, 2).ToLower() : (CodeIso ?? "").ToLower();
                string Indicatif;
                if (!_Indicatifs.TryGetValue(Pays, out Indicatif) || !N.StartsWith("0")) return null;
                N = "+" + Indicatif + N.Substring(1);
            }
            return Regex.IsMatch(N, @"^\+[0-9]{8,15}$") ? N : null;
        }

        public static bool IsCompatible(string Tel, string CodeIso) { return IntPhoneNumber(Tel, CodeIso) != null; }
    }
}

namespace ralrifen_Systeme.Utilitaire
{
    /// <summary>
    /// Client of the Fidelisa loyalty web service (another company's service), JSON over HTTP through ServiceJson to the host
    /// that the setting FidelisaHost names; with no host (IsFidelisa false) its callers send nothing.
    /// </summary>
    public partial class FidelisaApi
    {
        /// <summary>Points et mouvements de points des cartes d'un client.</summary>
        public partial class Gains
        {
            public int points;
            public List<gain> gains = new List<gain>();
        }

        public partial class gain
        {
            public string card_number, reason, created_at;
            public int points;
        }

        /// <summary>Une carte et son client, tels que le service les rend.</summary>
        public partial class CardCustomer
        {
            public card card;
            public customer customer;
        }

        protected readonly ContexteMetier _Contexte;

        /// <summary>reset : le client repart de zéro (aucun état n'est gardé d'un appel à l'autre ici).</summary>
        public FidelisaApi(ContexteMetier Contexte, bool reset) { _Contexte = Contexte; }

        public static bool IsFidelisa(IParamsValues Params) { return !string.IsNullOrEmpty(Params.GetString("FidelisaHost")); }

        private static string _Texte(RepGestionSQL.SQLReaderResult D, int i) { return D.DataReader.IsDBNull(i) ? "" : Convert.ToString(D.DataReader.GetValue(i)).Trim(); }

        /// <summary>Code-barres (numéro chez Fidelisa) de la carte, null si elle n'en a pas.</summary>
        private static string _NumeroCarte(ContexteMetier Contexte, long No_Carte)
        {
            string Numero = null;
            Contexte.SQLReaderParam("SELECT co.code FROM codecarte AS cc JOIN code AS co ON (co.no_code = cc.no_code) WHERE cc.no_carte = @p0 AND co.quarantaine = 0 ORDER BY co.no_code", new object[] { No_Carte }, R => Numero = Numero ?? _Texte(R, 0).TrimStart('0'));
            return Numero;
        }

        /// <summary>Clé Fidelisa (cachemembre) du membre, "" s'il n'en a pas.</summary>
        private static string _Cle(ContexteMetier Contexte, long No_Membre)
        {
            string Cle = "";
            Contexte.SQLReaderParam("SELECT COALESCE(max(cle), '') FROM cachemembre WHERE no_membre = @p0", new object[] { No_Membre }, R => Cle = _Texte(R, 0));
            return Cle;
        }

        /// <summary>Cartes du membre avec leurs codes-barres, leur type (titre) et leurs points.</summary>
        private static Cards _Cartes(ContexteMetier Contexte, long No_Membre)
        {
            Cards Cartes = new Cards();
            Contexte.SQLReaderParam("SELECT co.code, COALESCE(tc.libelle, ''), c.date_validite, c.n_point FROM carte AS c JOIN codecarte AS cc ON (cc.no_carte = c.no_carte) JOIN code AS co ON (co.no_code = cc.no_code) " +
                "LEFT JOIN typecarte AS tc ON (tc.no_typecarte = c.no_typecarte) WHERE c.no_membre = @p0 AND c.quarantaine = 0 AND co.quarantaine = 0", new object[] { No_Membre }, R => Cartes.cards.Add(new card
                {
                    card_number = _Texte(R, 0).TrimStart('0'), title = _Texte(R, 1).Split(';')[0].Trim(), points = Convert.ToInt32(R.DataReader.GetValue(3)),
                    expired_at = R.DataReader.IsDBNull(2) ? "" : Convert.ToDateTime(R.DataReader.GetValue(2)).ToString("yyyy-MM-dd HH:mm:ss")
                }));
            return Cartes;
        }

        /// <summary>
        /// Envoie le membre à Fidelisa (créé, ou mis à jour par sa clé cachemembre) avec les codes de ses cartes ;
        /// la clé d'un client créé est gardée dans cachemembre.
        /// </summary>
        public void PostClient(ContexteMetier Contexte, long No_Membre, object Options = null)
        {
            InfoPays(Contexte);
            string Cle = _Cle(Contexte, No_Membre);
            customer Client = null;
            Contexte.SQLReaderParam("SELECT m.nom, m.prenom, a.adresse1, a.adresse2, a.code_postal, a.ville, COALESCE(a.no_pays, 0), m.sexe, m.tel1, m.mail, m.jj1, m.mm1, m.aa1, (m.flag & 1) = 0, m.memo " +
                "FROM membre AS m LEFT JOIN familleclient AS fc ON (fc.no_familleclient = m.no_familleclient) LEFT JOIN adresses AS a ON (a.no_adresses = fc.no_adresses) WHERE m.no_membre = @p0", new object[] { No_Membre }, D => Client = new customer
                {
                    last_name = _Texte(D, 0), first_name = _Texte(D, 1), address1 = _Texte(D, 2), address2 = _Texte(D, 3), zipcode = _Texte(D, 4), city = _Texte(D, 5),
                    country = GetCountry(Convert.ToInt64(D.DataReader.GetValue(6))), country_id = GetCountry_Id(Convert.ToInt64(D.DataReader.GetValue(6))), gender = GetGenre(Convert.ToInt32(D.DataReader.GetValue(7))),
                    phone = _Texte(D, 8), email = _Texte(D, 9), birth_day = Convert.ToInt32(D.DataReader.GetValue(10)), birth_month = Convert.ToInt32(D.DataReader.GetValue(11)), birth_year = Convert.ToInt32(D.DataReader.GetValue(12)),
                    disallow_message = !Convert.ToBoolean(D.DataReader.GetValue(13)), note = _Texte(D, 14), replace_points = false, third_id = No_Membre.ToString(), uuid = Cle
                });
            if (Client == null) throw new LException("Le membre {0} n'existe pas", No_Membre);
            customer Recu = PostClient(Client);
            if (Client.uuid == "")
                Contexte.SendToReplicateur(new InsInsertMagic("cachemembre", new Field("cle", Recu.uuid), new Field("no_membre", No_Membre)));
            AffectationDuCodeCodeBarres(Contexte, No_Membre, Recu);
        }

        /// <summary>Points de la carte chez Fidelisa : NPoint ajoutés (avec leur raison), ou, sans NPoint, le solde de la carte en base.</summary>
        public void PostPoint(ContexteMetier Contexte, long No_Carte, int? NPoint, string Raison)
        {
            string Numero = _NumeroCarte(Contexte, No_Carte);
            if (Numero == null) return;
            int Solde = NPoint ?? 0;
            if (NPoint == null) Solde = Convert.ToInt32(Contexte.SQLReaderParam("SELECT n_point FROM carte WHERE no_carte = @p0", No_Carte));
            ServiceJson.Call<card>(_Host, "POST", "cards/" + Uri.EscapeDataString(Numero) + "/points", new { points = Solde, replace = NPoint == null, reason = Raison });
        }

        /// <summary>Solde de points de la carte chez Fidelisa, avec la carte et son client (null si Fidelisa ne la connaît pas).</summary>
        public int? GetPoint(ContexteMetier Contexte, long No_Carte, out card Card, out customer Customer)
        {
            string Numero = _NumeroCarte(Contexte, No_Carte);
            CardCustomer R = Numero == null ? null : ServiceJson.Call<CardCustomer>(_Host, "GET", "cards/" + Uri.EscapeDataString(Numero));
            Card = R == null ? null : R.card;
            Customer = R == null ? null : R.customer;
            return Card == null ? null : Card.points;
        }

        /// <summary>Points et mouvements de points du client Fidelisa du membre (null s'il n'y est pas).</summary>
        public Gains GetGains(ContexteMetier Contexte, long No_Membre)
        {
            string Cle = _Cle(Contexte, No_Membre);
            return Cle == "" ? null : ServiceJson.Call<Gains>(_Host, "GET", "customers/" + Uri.EscapeDataString(Cle) + "/gains");
        }
    }
}
