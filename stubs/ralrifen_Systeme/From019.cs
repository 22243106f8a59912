// Replaces the product's ralrifen_Systeme library (not in this repository), for 019_torbeZo: countries, messages to a customer, and a plain stand-in for the Fidelisa loyalty web service.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using RepGestionBase;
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
            P.Load(Contexte, new ChampWhere("pays", "pays.no_pays = " + System.Convert.ToInt64(No_Pays)));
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

        /// <summary>Plain stand-in for the mail and SMS gateways: each recipient's message is written to the context's journal.</summary>
        public void Send(ContexteMetier Contexte)
        {
            foreach (string Destinataire in Recipients)
                Contexte.Logs.Info("{0}", "Message [" + Subject + "] pour " + Destinataire + " : " + (Destinataire.StartsWith("sms://") ? SmallBody : BigBody));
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
    /// Plain stand-in for the Fidelisa loyalty web service (another company's service): in use only when a host is set
    /// (FidelisaHost); the service holds no cards here, so no points or gains come back and nothing is posted.
    /// </summary>
    public partial class FidelisaApi
    {
        public partial class card { }
        public partial class customer { }
        public partial class Gains { }

        protected readonly ContexteMetier _Contexte;

        public FidelisaApi(ContexteMetier Contexte, bool Initialisation) { _Contexte = Contexte; }

        public static bool IsFidelisa(IParamsValues Params) { return !string.IsNullOrEmpty(Params.GetString("FidelisaHost")); }

        public void PostClient(ContexteMetier Contexte, long No_Membre, object Options = null) { }

        public void PostPoint(ContexteMetier Contexte, long No_Carte, int? NPoint, string Raison) { }

        public int? GetPoint(ContexteMetier Contexte, long No_Carte, out card Card, out customer Customer)
        {
            Card = null;
            Customer = null;
            return null;
        }

        public Gains GetGains(ContexteMetier Contexte, long No_Membre) { return null; }
    }
}
