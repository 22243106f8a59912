// Replaces the product's piu_iCatalog library (not in this repository): a web site's settings kept as XML in si_site — its mails
// (ParametrageMails), its extended settings (ConfigSite) and its payment methods (IPSPaymentConfig).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TemplateObjet;

namespace piu_iCatalog.Parametrage
{
    /// <summary>Mails qu'un site envoie à ses clients.</summary>
    public enum TypeMailSiteInternet
    {
        [Description("Confirmation de commande")] ConfirmationCommande = 0,
        [Description("Expédition d'un colis")] ExpeditionColis = 1,
        [Description("Annulation de commande")] AnnulationCommande = 2,
        [Description("Création de compte")] CreationCompte = 3,
    }

    /// <summary>Les mails d'un site (si_site.mails) : un modèle par sorte, le texte par défaut tant qu'aucun n'est réglé.</summary>
    public partial class ParametrageMails : SerializableXml<ParametrageMails>
    {
        public partial class MailTemplate
        {
            public TypeMailSiteInternet Type;
            public bool UseIt = true;
            public string Sujet = "", Template = "", BCC = "";

            public MailTemplate Clone() { return (MailTemplate)MemberwiseClone(); }
        }

        /// <summary>Les modèles réglés (les autres gardent leur texte par défaut).</summary>
        public List<MailTemplate> Templates = new List<MailTemplate>();

        /// <summary>Le modèle de la sorte Type : celui réglé, sinon le texte par défaut.</summary>
        public MailTemplate GetTemplate(TypeMailSiteInternet Type)
        {
            MailTemplate t = Templates.Find(m => m.Type == Type);
            return t ?? Defaut(Type);
        }

        /// <summary>Remplace le modèle Ancien (ou celui de la sorte Type) par Nouveau.</summary>
        public void SetTemplate(TypeMailSiteInternet Type, MailTemplate Ancien, MailTemplate Nouveau)
        {
            Templates.RemoveAll(m => m == Ancien || m.Type == Type);
            Nouveau.Type = Type;
            Templates.Add(Nouveau);
        }

        /// <summary>Texte par défaut d'une sorte de mail : %RESUME_CDE% est remplacé par le résumé de la commande.</summary>
        private static MailTemplate Defaut(TypeMailSiteInternet Type)
        {
            MailTemplate t = new MailTemplate { Type = Type };
            switch (Type)
            {
                case TypeMailSiteInternet.ConfirmationCommande:
                    t.Sujet = "Votre commande";
                    t.Template = "<p>Bonjour,</p><p>Nous avons bien reçu votre commande :</p>%RESUME_CDE%<p>Merci de votre confiance.</p>";
                    break;
                case TypeMailSiteInternet.ExpeditionColis:
                    t.Sujet = "Votre colis est parti";
                    t.Template = "<p>Bonjour,</p><p>Votre colis vient de partir :</p>%RESUME_CDE%";
                    break;
                case TypeMailSiteInternet.AnnulationCommande:
                    t.Sujet = "Annulation de votre commande";
                    t.Template = "<p>Bonjour,</p><p>Votre commande est annulée :</p>%RESUME_CDE%";
                    break;
                default:
                    t.Sujet = "Bienvenue";
                    t.Template = "<p>Bonjour,</p><p>Votre compte est créé.</p>";
                    break;
            }
            return t;
        }
    }

    /// <summary>Réglages étendus d'un site (si_site.config_ext).</summary>
    public partial class ConfigSite : SerializableXml<ConfigSite>
    {
        public string GoogleAnalytics = "";
        /// <summary>Site PrestaShop vers lequel le site est converti (null : aucun).</summary>
        public string ConvertToPrestaShopId;
    }
}

namespace piu_iCatalog.Parametrage.PaymentsConfig
{
    /// <summary>Kits de paiement SIPS.</summary>
    public enum SIPSSuppliers { [Description("Mercanet (BNP)")] Mercanet = 0, [Description("Sogenactif (Société Générale)")] Sogenactif = 1, [Description("Scellius (Banque Postale)")] Scellius = 2 }

    /// <summary>Banques du paiement CM-CIC.</summary>
    public enum CMCICSuppliers { [Description("Crédit Mutuel")] CreditMutuel = 0, [Description("CIC")] CIC = 1, [Description("OBC")] OBC = 2 }

    /// <summary>Les moyens de paiement d'un site (si_site.payconfig) ; TypeReg : le règlement (reglement) qui les enregistre.</summary>
    public partial class IPSPaymentConfig : SerializableXml<IPSPaymentConfig>
    {
        public partial class Moyen
        {
            public bool Use;
            public int OrdreAffichage;
            public string TypeReg = "";
        }

        public partial class Banque : Moyen
        {
            public bool InProduction;
            public string MerchantID = "", MerchantCurrency = "978", MerchantCountry = "fr", MerchantPK = "";
        }

        public partial class ConfigSIPS : Banque
        {
            public SIPSSuppliers Publisher;
            public int CaptureDays;
        }

        public partial class ConfigCMCIC : Banque
        {
            public CMCICSuppliers Publisher;
            public string MerchantTPE = "";
        }

        public partial class ConfigPAYBOX : Banque
        {
            public string Site = "", Rang = "", Identifiant = "", HMAC = "";
        }

        public partial class ConfigPAYPAL : Banque
        {
            public string MerchantId = "";
        }

        public partial class ConfigCHQ : Moyen
        {
            public string Ordre = "", Adresse = "";
        }

        public partial class ConfigVIR : Moyen
        {
            public string NumeroCompte = "";
        }

        public partial class ConfigRESA : Moyen
        {
            /// <summary>Jours pendant lesquels une réservation est gardée.</summary>
            public int Validity = 7;
        }

        public ConfigSIPS SIPS = new ConfigSIPS();
        public ConfigCMCIC CMCIC = new ConfigCMCIC();
        public Banque CYBERPLUS = new Banque();
        public ConfigPAYBOX PAYBOX = new ConfigPAYBOX();
        public ConfigPAYPAL PAYPAL = new ConfigPAYPAL();
        public ConfigCHQ CHQ = new ConfigCHQ();
        public ConfigVIR VIR = new ConfigVIR();
        public ConfigRESA RESA = new ConfigRESA();
    }
}
