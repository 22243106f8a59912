// Replaces the product's piu_iCatalog library (not in this repository): what each web site publishes of a row of the reference data
// (si_<table>: one row a site), added by the tabs of 007's PluginsBaseSetup to the business object of that row.
using System;
using ralrifen_iCatalog.PluginMetier.PluginTable;
using RepGestionBase.Replication;

namespace piu_iCatalog.PluginMetier.PluginTable
{
    /// <summary>Textes publiés sur un site : Catégorie de produits.</summary>
    public partial class PMSiCategorie : PMSiTable
    {
        public PMSiCategorie(byte Numero) : base("categorie" + Numero) { }

        /// <summary>La ligne du site (créée s'il n'en a pas ; null sans site).</summary>
        public MagicNumber AddSiCategorie(long NoSite) { return _Ajoute(NoSite); }
        public string GetSiCategorieLibelle(MagicNumber Magic) { return _Texte(Magic, "libelle"); }
        public void SetSiCategorieLibelle(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "libelle", Valeur); }
        public string[] GetSiCategorieDescription(MagicNumber Magic) { return _Lignes(Magic, "description"); }
        public void SetSiCategorieDescription(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "description", Valeur); }
        public string GetSiCategorieSummary(MagicNumber Magic) { return _Texte(Magic, "summary"); }
        public void SetSiCategorieSummary(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "summary", Valeur); }
        public long GetSiCategorieNoSequencePhoto(MagicNumber Magic) { return _Entier(Magic, "no_sequence_photo"); }
        public void SetSiCategorieNoSequencePhoto(MagicNumber Magic, object Valeur) { _Ecrit(Magic, "no_sequence_photo", _Photo(Valeur)); }
        public string GetSiCategorieSmartURL(MagicNumber Magic) { return _Texte(Magic, "smart_url"); }
        public void SetSiCategorieSmartURL(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "smart_url", SmartURL(Valeur)); }
    }


    /// <summary>Textes publiés sur un site : Magasin.</summary>
    public partial class PMSiMagasin : PMSiTable
    {
        public PMSiMagasin() : base("magasin") { }

        /// <summary>La ligne du site (créée s'il n'en a pas ; null sans site).</summary>
        public MagicNumber AddSiMagasin(long NoSite) { return _Ajoute(NoSite); }
        public string GetSiMagasinLibelle(MagicNumber Magic) { return _Texte(Magic, "libelle"); }
        public void SetSiMagasinLibelle(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "libelle", Valeur); }
        public string[] GetSiMagasinDescription(MagicNumber Magic) { return _Lignes(Magic, "description"); }
        public void SetSiMagasinDescription(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "description", Valeur); }
        public long GetSiMagasinNoSequencePhoto(MagicNumber Magic) { return _Entier(Magic, "no_sequence_photo"); }
        public void SetSiMagasinNoSequencePhoto(MagicNumber Magic, object Valeur) { _Ecrit(Magic, "no_sequence_photo", _Photo(Valeur)); }
        public bool GetSiMagasinPublished(MagicNumber Magic) { return _Entier(Magic, "published") == 1; }
        public void SetSiMagasinPublished(MagicNumber Magic, bool Valeur) { _Ecrit(Magic, "published", Valeur ? 1 : 0); }
    }

    /// <summary>Textes publiés sur un site : Marque.</summary>
    public partial class PMSiMarque : PMSiTable
    {
        public PMSiMarque() : base("marque") { }

        /// <summary>La ligne du site (créée s'il n'en a pas ; null sans site).</summary>
        public MagicNumber AddSiMarque(long NoSite) { return _Ajoute(NoSite); }
        public string GetSiMarqueLibelle(MagicNumber Magic) { return _Texte(Magic, "libelle"); }
        public void SetSiMarqueLibelle(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "libelle", Valeur); }
        public string[] GetSiMarqueDescription(MagicNumber Magic) { return _Lignes(Magic, "description"); }
        public void SetSiMarqueDescription(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "description", Valeur); }
        public string[] GetSiMarqueDescription2(MagicNumber Magic) { return _Lignes(Magic, "description2"); }
        public void SetSiMarqueDescription2(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "description2", Valeur); }
        public string GetSiMarqueSummary(MagicNumber Magic) { return _Texte(Magic, "summary"); }
        public void SetSiMarqueSummary(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "summary", Valeur); }
        public long GetSiMarqueNoSequencePhoto(MagicNumber Magic) { return _Entier(Magic, "no_sequence_photo"); }
        public void SetSiMarqueNoSequencePhoto(MagicNumber Magic, object Valeur) { _Ecrit(Magic, "no_sequence_photo", _Photo(Valeur)); }
        public string GetSiMarqueSmartURL(MagicNumber Magic) { return _Texte(Magic, "smart_url"); }
        public void SetSiMarqueSmartURL(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "smart_url", SmartURL(Valeur)); }
    }

    /// <summary>Textes publiés sur un site : Rayon.</summary>
    public partial class PMSiRayon : PMSiTable
    {
        public PMSiRayon() : base("rayon") { }

        /// <summary>La ligne du site (créée s'il n'en a pas ; null sans site).</summary>
        public MagicNumber AddSiRayon(long NoSite) { return _Ajoute(NoSite); }
        public string GetSiRayonLibelle(MagicNumber Magic) { return _Texte(Magic, "libelle"); }
        public void SetSiRayonLibelle(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "libelle", Valeur); }
        public string[] GetSiRayonDescription(MagicNumber Magic) { return _Lignes(Magic, "description"); }
        public void SetSiRayonDescription(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "description", Valeur); }
        public string GetSiRayonSummary(MagicNumber Magic) { return _Texte(Magic, "summary"); }
        public void SetSiRayonSummary(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "summary", Valeur); }
        public long GetSiRayonNoSequencePhoto(MagicNumber Magic) { return _Entier(Magic, "no_sequence_photo"); }
        public void SetSiRayonNoSequencePhoto(MagicNumber Magic, object Valeur) { _Ecrit(Magic, "no_sequence_photo", _Photo(Valeur)); }
        public int GetSiRayonOrdre(MagicNumber Magic) { return (int)_Entier(Magic, "ordre"); }
        public void SetSiRayonOrdre(MagicNumber Magic, int Valeur) { _Ecrit(Magic, "ordre", Valeur); }
        public string GetSiRayonSmartURL(MagicNumber Magic) { return _Texte(Magic, "smart_url"); }
        public void SetSiRayonSmartURL(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "smart_url", SmartURL(Valeur)); }
    }

    /// <summary>Textes publiés sur un site : Famille.</summary>
    public partial class PMSiFamille : PMSiTable
    {
        public PMSiFamille() : base("famille") { }

        /// <summary>La ligne du site (créée s'il n'en a pas ; null sans site).</summary>
        public MagicNumber AddSiFamille(long NoSite) { return _Ajoute(NoSite); }
        public string GetSiFamilleLibelle(MagicNumber Magic) { return _Texte(Magic, "libelle"); }
        public void SetSiFamilleLibelle(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "libelle", Valeur); }
        public string[] GetSiFamilleDescription(MagicNumber Magic) { return _Lignes(Magic, "description"); }
        public void SetSiFamilleDescription(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "description", Valeur); }
        public string GetSiFamilleSummary(MagicNumber Magic) { return _Texte(Magic, "summary"); }
        public void SetSiFamilleSummary(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "summary", Valeur); }
        public long GetSiFamilleNoSequencePhoto(MagicNumber Magic) { return _Entier(Magic, "no_sequence_photo"); }
        public void SetSiFamilleNoSequencePhoto(MagicNumber Magic, object Valeur) { _Ecrit(Magic, "no_sequence_photo", _Photo(Valeur)); }
        public int GetSiFamilleOrdre(MagicNumber Magic) { return (int)_Entier(Magic, "ordre"); }
        public void SetSiFamilleOrdre(MagicNumber Magic, int Valeur) { _Ecrit(Magic, "ordre", Valeur); }
    }

    /// <summary>Textes publiés sur un site : Sous-famille.</summary>
    public partial class PMSiSousFamille : PMSiTable
    {
        public PMSiSousFamille() : base("sous_famille") { }

        /// <summary>La ligne du site (créée s'il n'en a pas ; null sans site).</summary>
        public MagicNumber AddSiSousFamille(long NoSite) { return _Ajoute(NoSite); }
        public string GetSiSousFamilleLibelle(MagicNumber Magic) { return _Texte(Magic, "libelle"); }
        public void SetSiSousFamilleLibelle(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "libelle", Valeur); }
        public string[] GetSiSousFamilleDescription(MagicNumber Magic) { return _Lignes(Magic, "description"); }
        public void SetSiSousFamilleDescription(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "description", Valeur); }
        public string GetSiSousFamilleSummary(MagicNumber Magic) { return _Texte(Magic, "summary"); }
        public void SetSiSousFamilleSummary(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "summary", Valeur); }
        public long GetSiSousFamilleNoSequencePhoto(MagicNumber Magic) { return _Entier(Magic, "no_sequence_photo"); }
        public void SetSiSousFamilleNoSequencePhoto(MagicNumber Magic, object Valeur) { _Ecrit(Magic, "no_sequence_photo", _Photo(Valeur)); }
        public int GetSiSousFamilleOrdre(MagicNumber Magic) { return (int)_Entier(Magic, "ordre"); }
        public void SetSiSousFamilleOrdre(MagicNumber Magic, int Valeur) { _Ecrit(Magic, "ordre", Valeur); }
    }

    /// <summary>Textes publiés sur un site : Thème (mot-clé).</summary>
    public partial class PMSiMotCle : PMSiTable
    {
        public PMSiMotCle() : base("theme") { }

        /// <summary>La ligne du site (créée s'il n'en a pas ; null sans site).</summary>
        public MagicNumber AddSiMotCle(long NoSite) { return _Ajoute(NoSite); }
        public string GetSiMotCleLibelle(MagicNumber Magic) { return _Texte(Magic, "libelle"); }
        public void SetSiMotCleLibelle(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "libelle", Valeur); }
        public string[] GetSiMotCleDescription(MagicNumber Magic) { return _Lignes(Magic, "description"); }
        public void SetSiMotCleDescription(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "description", Valeur); }
        public string GetSiMotCleSummary(MagicNumber Magic) { return _Texte(Magic, "summary"); }
        public void SetSiMotCleSummary(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "summary", Valeur); }
        public long GetSiMotCleNoSequencePhoto(MagicNumber Magic) { return _Entier(Magic, "no_sequence_photo"); }
        public void SetSiMotCleNoSequencePhoto(MagicNumber Magic, object Valeur) { _Ecrit(Magic, "no_sequence_photo", _Photo(Valeur)); }
        public string GetSiMotCleSmartURL(MagicNumber Magic) { return _Texte(Magic, "smart_url"); }
        public void SetSiMotCleSmartURL(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "smart_url", SmartURL(Valeur)); }
    }
}

namespace piu_iCatalog
{
    /// <summary>Textes publiés sur un site : Modèle.</summary>
    public partial class PMSiModele : PMSiTable
    {
        public PMSiModele() : base("modele") { }

        /// <summary>La ligne du site (créée s'il n'en a pas ; null sans site).</summary>
        public MagicNumber AddSiModele(long NoSite) { return _Ajoute(NoSite); }
        public string GetSiModeleLibelle(MagicNumber Magic) { return _Texte(Magic, "libelle"); }
        public void SetSiModeleLibelle(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "libelle", Valeur); }
        public string[] GetSiModeleDescription(MagicNumber Magic) { return _Lignes(Magic, "description"); }
        public void SetSiModeleDescription(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "description", Valeur); }
        public string GetSiModeleSummary(MagicNumber Magic) { return _Texte(Magic, "summary"); }
        public void SetSiModeleSummary(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "summary", Valeur); }
        public int GetSiModeleHomeRating(MagicNumber Magic) { return (int)_Entier(Magic, "home_rating"); }
        public void SetSiModeleHomeRating(MagicNumber Magic, int Valeur) { _Ecrit(Magic, "home_rating", Valeur); }
        /// <summary>Numéro du modèle du métier ("" tant qu'il n'est pas créé).</summary>
        public string GetModeleNoModele() { return Parent == null ? "" : Convert.ToString(Parent["no_modele"]); }
    }
}
