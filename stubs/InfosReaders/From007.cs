// Additions for 007_iCatalog (and 021's reservation import) to the replacement of the product's InfosReaders library (not in this repository): a product (model colour), a size, a profile, read from the database.
using System;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace InfosReaders
{
    /// <summary>Un produit : un critère (couleur) d'un modèle, vu éventuellement depuis un site internet.</summary>
    public partial class InfosProduit
    {
        public static InfosProduit Empty { get { return new InfosProduit(); } }

        public string NoCritmod = "", NoModele = "", CodeModele = "", Libelle = "", Critere = "", CodeRef = "", NoSequencePhoto = "";
        /// <summary>Site internet d'où le produit est vu ("null" : aucun).</summary>
        public string NoSite = "";

        public static InfosProduit CreateFromNo(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string NoSite, string NoCritmod)
        {
            InfosProduit P = new InfosProduit { NoSite = NoSite ?? "" };
            SqlParametres.Lire(Pool, Traitment,
                "SELECT c.no_critmod, m.no_modele, m.code_modele, m.libelle, c.libelle, COALESCE(c.coderef, ''), c.no_sequencephoto " +
                "FROM critmod AS c JOIN modele AS m ON (m.no_modele = c.no_modele) WHERE c.no_critmod = @p0",
                R =>
                {
                    P.NoCritmod = SqlParametres.Texte(R, 0); P.NoModele = SqlParametres.Texte(R, 1); P.CodeModele = SqlParametres.Texte(R, 2);
                    P.Libelle = SqlParametres.Texte(R, 3); P.Critere = SqlParametres.Texte(R, 4); P.CodeRef = SqlParametres.Texte(R, 5);
                    P.NoSequencePhoto = SqlParametres.Texte(R, 6);
                }, SqlParametres.No(NoCritmod));
            return P;
        }

        /// <summary>Le critère (couleur) tel qu'il s'affiche : son libellé, sinon sa référence.</summary>
        public string FormatCritere(IParamsValues UserParams) { return Critere != "" ? Critere : CodeRef; }

        public override string ToString()
        {
            string C = FormatCritere(null);
            return (CodeModele + " " + Libelle).Trim() + (C != "" ? " - " + C : "");
        }
    }

    /// <summary>Une taille (libtaille).</summary>
    public partial class InfosTaille
    {
        public static InfosTaille Empty { get { return new InfosTaille(); } }

        public string NoLibTaille = "", Libelle = "";
        public int Ordre;

        public static InfosTaille CreateFromNo(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string NoLibTaille)
        {
            InfosTaille T = new InfosTaille();
            SqlParametres.Lire(Pool, Traitment, "SELECT no_libtaille, libelle, ordre FROM libtaille WHERE no_libtaille = @p0",
                R => { T.NoLibTaille = SqlParametres.Texte(R, 0); T.Libelle = SqlParametres.Texte(R, 1); T.Ordre = Convert.ToInt32(R.GetValue(2)); },
                SqlParametres.No(NoLibTaille));
            return T;
        }

        public override string ToString() { return Libelle; }
    }

    /// <summary>Un profil de connexion (utilisateur).</summary>
    public partial class InfosProfil
    {
        public static InfosProfil Empty { get { return new InfosProfil(); } }

        public string NoProfil = "", Username = "", NoMagasin = "";

        public static InfosProfil CreateFromNo(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string NoProfil)
        {
            InfosProfil P = new InfosProfil();
            SqlParametres.Lire(Pool, Traitment, "SELECT no_profil, utilisateur, no_magasin FROM profil WHERE no_profil = @p0",
                R => { P.NoProfil = SqlParametres.Texte(R, 0); P.Username = SqlParametres.Texte(R, 1); P.NoMagasin = SqlParametres.Texte(R, 2); },
                SqlParametres.No(NoProfil));
            return P;
        }

        public override string ToString() { return Username; }
    }

    /// <summary>Un pays (pays).</summary>
    public partial class InfosPays
    {
        public string NoPays = "", Nom = "", CodeIso = "";
    }

    /// <summary>Une adresse (adresses) : celle d'un membre, ou de sa famille.</summary>
    public partial class InfosAdresse
    {
        public string NoAdresse = "", NoMembre = "", Libelle = "", Adresse1 = "", Adresse2 = "", Adresse3 = "", CodePostal = "", Ville = "", Tel = "";
        public RepCommon.TypeAdresses Type;
        public InfosPays Pays;

        private const string _Select = "SELECT a.no_adresses, COALESCE(a.no_membre, m.no_membre), a.typeadresse, a.libelle, a.adresse1, a.adresse2, a.adresse3, a.code_postal, a.ville, a.tel1, " +
            "p.no_pays, p.pays, p.codeiso FROM adresses AS a LEFT JOIN pays AS p ON (p.no_pays = a.no_pays) " +
            "LEFT JOIN familleclient AS f ON (f.no_adresses = a.no_adresses) LEFT JOIN membre AS m ON (m.no_familleclient = f.no_familleclient AND m.chef) ";

        private static InfosAdresse _Lit(System.Data.IDataReader R)
        {
            return new InfosAdresse
            {
                NoAdresse = SqlParametres.Texte(R, 0), NoMembre = SqlParametres.Texte(R, 1), Type = (RepCommon.TypeAdresses)Convert.ToInt32(R.GetValue(2)),
                Libelle = SqlParametres.Texte(R, 3), Adresse1 = SqlParametres.Texte(R, 4), Adresse2 = SqlParametres.Texte(R, 5), Adresse3 = SqlParametres.Texte(R, 6),
                CodePostal = SqlParametres.Texte(R, 7), Ville = SqlParametres.Texte(R, 8), Tel = SqlParametres.Texte(R, 9),
                Pays = R.IsDBNull(10) ? null : new InfosPays { NoPays = SqlParametres.Texte(R, 10), Nom = SqlParametres.Texte(R, 11), CodeIso = SqlParametres.Texte(R, 12) }
            };
        }

        public static InfosAdresse CreateFromNo(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string NoAdresse)
        {
            InfosAdresse A = new InfosAdresse();
            SqlParametres.Lire(Pool, Traitment, _Select + "WHERE a.no_adresses = @p0", R => A = _Lit(R), SqlParametres.No(NoAdresse));
            return A;
        }

        /// <summary>Les adresses du membre : les siennes, puis celle de sa famille.</summary>
        public static InfosAdresse[] CreateFromNoMembre(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string NoMembre)
        {
            System.Collections.Generic.List<InfosAdresse> L = new System.Collections.Generic.List<InfosAdresse>();
            SqlParametres.Lire(Pool, Traitment, _Select + "WHERE a.quarantaine = 0 AND (a.no_membre = @p0 OR a.no_adresses = " +
                "(SELECT f2.no_adresses FROM membre AS m2 JOIN familleclient AS f2 ON (f2.no_familleclient = m2.no_familleclient) WHERE m2.no_membre = @p0)) " +
                "ORDER BY a.no_membre NULLS LAST, a.no_adresses", R => L.Add(_Lit(R)), SqlParametres.No(NoMembre));
            return L.ToArray();
        }

        public override string ToString()
        {
            return string.Join(" ", new[] { Adresse1, Adresse2, Adresse3, CodePostal, Ville }).Replace("  ", " ").Trim();
        }
    }

    /// <summary>Un client (membre).</summary>
    public partial class InfosClient
    {
        public string NoMembre = "", Nom = "", Prenom = "", Mail = "", Tel = "";

        public static InfosClient CreateFromNo(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string NoMembre)
        {
            InfosClient C = new InfosClient();
            SqlParametres.Lire(Pool, Traitment, "SELECT no_membre, nom, prenom, mail, tel1 FROM membre WHERE no_membre = @p0",
                R => C = new InfosClient { NoMembre = SqlParametres.Texte(R, 0), Nom = SqlParametres.Texte(R, 1), Prenom = SqlParametres.Texte(R, 2), Mail = SqlParametres.Texte(R, 3), Tel = SqlParametres.Texte(R, 4) },
                SqlParametres.No(NoMembre));
            return C;
        }

        public override string ToString() { return (Prenom + " " + Nom).Trim(); }
    }

    public partial class InfosMagasin
    {
        public static InfosMagasin Empty { get { return new InfosMagasin(); } }

        /// <summary>Le magasin (son nom et le symbole de sa monnaie).</summary>
        public static InfosMagasin CreateFromNo(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string NoMagasin)
        {
            InfosMagasin M = new InfosMagasin();
            SqlParametres.Lire(Pool, Traitment, "SELECT no_magasin, nom, no_monnaies, t_symbole FROM magasin WHERE no_magasin = @p0",
                R =>
                {
                    M.No = SqlParametres.Texte(R, 0); M.Libelle = SqlParametres.Texte(R, 1);
                    M.Monnaie = new InfosMonnaie { NoMonnaie = SqlParametres.Texte(R, 2), Symbole = SqlParametres.Texte(R, 3) };
                }, SqlParametres.No(NoMagasin));
            return M;
        }
    }

    public partial class InfosMonnaie
    {
        public string Symbole = "";
    }
}
