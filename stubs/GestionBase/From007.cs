// Additions for 007 to the replacement of the product's GestionBase library: the instructions that write a web site's canvas (si_template),
// a web site (si_site) and a customer's review of a model (si_userrating).
using System;
using RepGestionBase.Replication;

namespace GestionBase
{
    public static partial class Add
    {
        public static Instruction Template(string Libelle, string Domaine, string Chemin)
        {
            return new InstructionInsert("si_template", Update._Template(Libelle, Domaine, Chemin));
        }

        /// <summary>Site internet : ses références ("" : aucune), ses textes et ses réglages XML.</summary>
        public static InstructionInsert SiteInternet(string Vendeur, int Flags, string Preparateur, int Caisse, string MagasinRef, string TypeCarte,
            string Template, string CodeIso, string Libelle, string ContactEmail, string Titre, string Description, string Keywords, string DomainName,
            int StockDiffere, int Closed, int PresentationStock, string NoSequencePhoto, string Mails, int NewProducts, string PayConfig, string Params, string AuthID)
        {
            Field[] f = Update._SiteInternet(Vendeur, Flags, Preparateur, Caisse, MagasinRef, TypeCarte, Template, CodeIso, Libelle, ContactEmail, Titre,
                Description, Keywords, DomainName, StockDiffere, Closed, PresentationStock, NoSequencePhoto, Mails, NewProducts, PayConfig, Params, AuthID);
            return new InstructionInsert("si_site", f);
        }

        public static Instruction CommentUser(string Site, string Modele, string Membre, DateTime Date, int Note, string Libelle, string Avis, bool Publie)
        {
            return new InstructionInsert("si_userrating", Update._CommentUser(Site, Modele, Membre, Date, Note, Libelle, Avis, Publie));
        }
    }

    public static partial class Update
    {
        public static Instruction Template(string Libelle, string Domaine, string Chemin, string Reference)
        {
            return new InstructionUpdate("si_template", _Template(Libelle, Domaine, Chemin), Reference);
        }

        /// <summary>Mise à jour d'un site : la caisse vient avant le préparateur, les mails avant le diaporama (ordre de ses appelants).</summary>
        public static Instruction SiteInternet(string Vendeur, int Flags, int Caisse, string Preparateur, string MagasinRef, string TypeCarte,
            string Template, string CodeIso, string Libelle, string ContactEmail, string Titre, string Description, string Keywords, string DomainName,
            int StockDiffere, int Closed, int PresentationStock, string Mails, string NoSequencePhoto, int NewProducts, string PayConfig, string Params, string AuthID,
            string Reference)
        {
            return new InstructionUpdate("si_site", _SiteInternet(Vendeur, Flags, Preparateur, Caisse, MagasinRef, TypeCarte, Template, CodeIso, Libelle,
                ContactEmail, Titre, Description, Keywords, DomainName, StockDiffere, Closed, PresentationStock, NoSequencePhoto, Mails, NewProducts, PayConfig,
                Params, AuthID), Reference);
        }

        public static Instruction CommentUser(string Site, string Modele, string Membre, DateTime Date, int Note, string Libelle, string Avis, bool Publie, string Reference)
        {
            return new InstructionUpdate("si_userrating", _CommentUser(Site, Modele, Membre, Date, Note, Libelle, Avis, Publie), Reference);
        }

        internal static Field[] _Template(string Libelle, string Domaine, string Chemin)
        {
            return new[] { new Field("libelle", Libelle), new Field("domain_name", Domaine), new Field("path", Chemin) };
        }

        /// <summary>Référence d'une ligne : "" n'en désigne aucune (NULL).</summary>
        private static Field _Ref(string Colonne, string No) { return new Field(Colonne, string.IsNullOrEmpty(No) ? Field.Nil : No); }

        internal static Field[] _SiteInternet(string Vendeur, int Flags, string Preparateur, int Caisse, string MagasinRef, string TypeCarte,
            string Template, string CodeIso, string Libelle, string ContactEmail, string Titre, string Description, string Keywords, string DomainName,
            int StockDiffere, int Closed, int PresentationStock, string NoSequencePhoto, string Mails, int NewProducts, string PayConfig, string Params, string AuthID)
        {
            return new[] {
                _Ref("no_profil_vendeur", Vendeur), new Field("flags", Flags), _Ref("no_profil_preparateur", Preparateur), new Field("caisse", Caisse),
                _Ref("no_magasin", MagasinRef), _Ref("no_typecarte", TypeCarte), _Ref("no_si_template", Template), new Field("code_iso", CodeIso),
                new Field("libelle", Libelle), new Field("contact_email", ContactEmail), new Field("title", Titre), new Field("description", Description),
                new Field("keywords", Keywords), new Field("main_domain_name", DomainName), new Field("stock_differe", StockDiffere), new Field("closed", Closed),
                new Field("presentation_stock", PresentationStock), _Ref("no_sequence_photo", NoSequencePhoto), new Field("mails", Mails),
                new Field("new_products", NewProducts), new Field("payconfig", PayConfig), new Field("params", Params), new Field("authid", AuthID) };
        }

        internal static Field[] _CommentUser(string Site, string Modele, string Membre, DateTime Date, int Note, string Libelle, string Avis, bool Publie)
        {
            return new[] { _Ref("no_si_site", Site), _Ref("no_modele", Modele), _Ref("no_membre", Membre), new Field("date_rating", Date.Date), new Field("rate", Note),
                new Field("libelle", Libelle), new Field("avis", Avis), new Field("published", Publie ? 1 : 0) };
        }
    }

    public static partial class Delete
    {
        public static Instruction Template(string Reference, string Quarantaine) { return _Ligne("si_template", Reference, Quarantaine); }
        public static Instruction SiteInternet(string Reference, string Quarantaine) { return _Ligne("si_site", Reference, Quarantaine); }
        public static Instruction CommentUser(string Reference, string Quarantaine) { return _Ligne("si_userrating", Reference, Quarantaine); }

        private static Instruction _Ligne(string Table, string Reference, string Quarantaine)
        {
            if (Quarantaine == "1") return new InstructionQuarantaine(Table, Reference, RepCommon.TypeQuarantaine.Quarantaine);
            return new InstructionDelete(Table, Reference);
        }
    }
}
