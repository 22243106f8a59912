// Additions for 003 to the replacement of the product's Parametre library (not in this repository): the model settings that the stock card and the model editor read, typed comfort settings, the theme's highlight colours.
using System;
using System.Drawing;
using TemplateObjet.ParamsControl;

namespace Parametre
{
    /// <summary>Saisie d'un champ du modèle : masqué, libre ou obligatoire (valeurs des réglages ParamsClassUse...).</summary>
    public static partial class TypeMiseAJourAutomatiqueModele
    {
        public const int NoVisible = -1, Libre = 0, Obligatoire = 1;
    }

    /// <summary>
    /// Réglages du modèle lus par la fiche stock et la fiche modèle : ceux que les plug-ins appliquent aux paramètres
    /// de l'utilisateur (ParamsValues.Comportement, voir ApplyParams).
    /// </summary>
    public partial class ParamsComportement
    {
        private static TemplateObjet.ParamsControl.ParamsComportement _Regles { get { return ((ParamsValues)CurrentUser.Params).Comportement; } }

        public int UCategorie1 { get { return _Regles.UCategorie1; } }
        public int UCategorie2 { get { return _Regles.UCategorie2; } }
        public int UCategorie3 { get { return _Regles.UCategorie3; } }
        public int UCategorie4 { get { return _Regles.UCategorie4; } }
        public int USous_Famille { get { return _Regles.USous_Famille; } }
        public int ULibModeles { get { return _Regles.ULibModeles; } }
        public int ULibCritere { get { return _Regles.ULibCritere; } }
        /// <summary>Saisie de la saison et de la collection d'un critère (aucun réglage ne les restreint : libre).</summary>
        public int USaison = TypeMiseAJourAutomatiqueModele.Libre, UCollection = TypeMiseAJourAutomatiqueModele.Libre;
        public string Categorie1 { get { return _Regles.Categorie1; } }
        public string Categorie2 { get { return _Regles.Categorie2; } }
        public string Categorie3 { get { return _Regles.Categorie3; } }
        public string Categorie4 { get { return _Regles.Categorie4; } }
        public string Niveau1 { get { return _Regles.Niveau1; } }
        public string Niveau2 { get { return _Regles.Niveau2; } }
        public string Niveau3 { get { return _Regles.Niveau3; } }
        public string Niveau4 { get { return _Regles.Niveau4; } }
        public bool ADispo { get { return _Regles.ADispo; } }
        public bool ForceEtiquette { get { return _Regles.ForceEtiquette; } }
        public bool ForceTaxe { get { return _Regles.ForceTaxe; } }
        public bool ForceGrilleTaille { get { return _Regles.ForceGrilleTaille; } }
        public string EtiquetteDefault { get { return _Regles.EtiquetteDefault; } }
        public string TaxeDefault { get { return _Regles.TaxeDefault; } }
        public string GrilleTailleDefault { get { return _Regles.GrilleTailleDefault; } }
        public bool VisibleEtiquette { get { return _Regles.VisibleEtiquette; } }
        public bool VisibleTaxe { get { return _Regles.VisibleTaxe; } }
        public bool VisibleGrille { get { return _Regles.VisibleGrille; } }
        /// <summary>Collection proposée à la création d'un modèle (no_collection ; 0 : aucune).</summary>
        public long CollectionDefaut { get { long n; return long.TryParse(_Regles.CollectionDefaut, out n) ? n : 0; } }
    }

    public partial class ParamsUser
    {
        /// <summary>Donne le magasin du poste (le lien avec le service le pose).</summary>
        public static Func<string> MagasinDuPoste;

        /// <summary>Magasin du poste (no_magasin) : celui du profil identifié sur le service ("" hors connexion).</summary>
        public string No_Magasin { get { return MagasinDuPoste == null ? "" : MagasinDuPoste() ?? ""; } }
    }

    public partial class ParamsTheme
    {
        /// <summary>Couleurs d'écriture des valeurs à remarquer (1 : la plus forte).</summary>
        public Color ParamsCouleurImportant1 = Color.Red, ParamsCouleurImportant2 = Color.DarkOrange, ParamsCouleurImportant3 = Color.RoyalBlue;
    }

    public partial class ConfortParams
    {
        /// <summary>Réglage lu dans le type de sa valeur par défaut.</summary>
        public T GetParam<T>(string Section, string Nom, T Defaut)
        {
            object v = GetParam(Section, Nom, (object)Defaut);
            if (v is T) return (T)v;
            try { return (T)Convert.ChangeType(v, typeof(T), System.Globalization.CultureInfo.InvariantCulture); }
            catch (Exception) { return Defaut; }
        }
    }
}
