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
}
