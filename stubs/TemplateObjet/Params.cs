// Replaces the product's TemplateObjet library (not in this repository): typed reading of settings values, dependencies between settings and the behaviour that norteRo's plug-in settings set.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TemplateObjet.ParamsControl
{
    public partial interface IParamsValues
    {
        int GetInt32(string Nom);
        decimal GetDecimal(string Nom);
        DateTime GetDateTime(string Nom);
        /// <summary>Change la valeur du paramètre.</summary>
        void SetValue(string Nom, object Valeur);
    }

    public partial class ParamsValues
    {
        public int GetInt32(string Nom) { return Convert.ToInt32(GetValue(Nom), CultureInfo.InvariantCulture); }
        public decimal GetDecimal(string Nom) { return Convert.ToDecimal(GetValue(Nom), CultureInfo.InvariantCulture); }
        public DateTime GetDateTime(string Nom) { return Convert.ToDateTime(GetValue(Nom), CultureInfo.InvariantCulture); }
        public void SetValue(string Nom, object Valeur) { Valeurs[Nom] = Valeur; }
    }

    public partial class Param
    {
        /// <summary>Valeurs proposées pour un paramètre ENUM (null : toutes celles de l'énumération).</summary>
        public readonly Array Choix;
        public Param(string Category, string Name, string Title, ParamType Type, object Defaut, ParamLocation Location, string Description, Array Choix)
            : this(Category, Name, 0, Title, Type, Defaut, Location, Description, Choix) { }
        public Param(string Category, string Name, int Order, string Title, ParamType Type, object Defaut, ParamLocation Location, string Description, Array Choix)
            : this(Category, Name, Order, Title, Type, Defaut, Location, Description) { this.Choix = Choix; }
    }

    /// <summary>Le paramètre ParamDepend n'est actif que si ParamRef vaut ValueToActive (l'inverse si Exclude).</summary>
    public partial class ParamDependency
    {
        public readonly string ParamDepend, ParamRef;
        public readonly object ValueToActive;
        public readonly bool Exclude;
        public ParamDependency(string ParamDepend, string ParamRef, object ValueToActive, bool Exclude = false)
        {
            this.ParamDepend = ParamDepend; this.ParamRef = ParamRef; this.ValueToActive = ValueToActive; this.Exclude = Exclude;
        }
    }

    public partial class ParamsSet
    {
        private readonly List<ParamDependency> _Dependencies = new List<ParamDependency>();
        public void AddDependency(ParamDependency Dependency) { _Dependencies.Add(Dependency); }
        public IEnumerable<ParamDependency> GetDependencies() { return _Dependencies; }
    }

    /// <summary>Identifiants constants des enregistrements de base.</summary>
    public static partial class POSEConstantes
    {
        /// <summary>Aucun enregistrement choisi : l'enregistrement par défaut.</summary>
        public const long CID_DEFAULT = 0;
    }

    /// <summary>Énumérations des réglages de saisie.</summary>
    public partial class PreParamsComportement
    {
        /// <summary>Usage d'un champ (catégorie, déclinaison, tarification) : saisie libre (Local), obligatoire (Global) ; -1 : champ masqué.</summary>
        public enum TypeUtilisation { Local = 0, Global = 1 }
        /// <summary>Taxe appliquée à une tarification.</summary>
        public enum TypeTaxeTarification { TVA = 0 }
    }

    /// <summary>Affichage des modèles dans les listes.</summary>
    public enum TypeModele { LibColAffect = 0 }
    /// <summary>Affichage des magasins dans les listes.</summary>
    public enum TypeMagasin { CodLib = 0 }
    /// <summary>Affichage des critères (niveaux) dans les listes.</summary>
    public enum TypeCritere { LibelleComplet = 0 }
    /// <summary>Affichage des vendeurs dans les listes.</summary>
    public enum TypeVendeur { NomPrenom = 0 }
    /// <summary>Affichage des numéros de téléphone.</summary>
    public enum TypePhone { Brut = 0 }
    /// <summary>Affichage des jours de la semaine.</summary>
    public enum TypeJourSemaine { LiteralComplet = 0 }

    public partial class ParamsComportement
    {
        public int TypeMagasin, TypeVendeur, TypePhone, TypeModele, TypeCritere, AffJourSemaine;
        public bool ADispo;
        public int UCategorie1, UCategorie2, UCategorie3, UCategorie4;
        public string Categorie1 = "", Categorie2 = "", Categorie3 = "", Categorie4 = "";
        public int UNiveau1, UNiveau2, UNiveau3, UNiveau4;
        public string Niveau1 = "", Niveau2 = "", Niveau3 = "", Niveau4 = "";
        public int UTarificationA, UTarificationB, UTarificationC, UTarificationD, UTarificationE, UTarificationF;
        public int TaxeTarificationA, TaxeTarificationB, TaxeTarificationC, TaxeTarificationD, TaxeTarificationE, TaxeTarificationF;
        public string TarificationA = "", TarificationB = "", TarificationC = "", TarificationD = "", TarificationE = "", TarificationF = "";
        public string PaysDefaut = "", SocieteDefaut = "", DepotDefaut = "";
        public decimal MultFourDefaut;
        public bool CreaFourMarqAssocie;
        public string EvtClient1 = "", EvtClient2 = "";
        public TypeParametre.Arrondi Arrondi = TypeParametre.Arrondi.Empty();
        public int USous_Famille, ULibCritere, ULibModeles;
        public bool CodeFournisseur;
        /// <summary>Mot de 10 lettres codant les chiffres 0 à 9 des prix d'achat.</summary>
        public string MotAchatCode = "";
        public bool ForceEtiquette, ForceTaxe, ForceGrilleTaille;
        public string EtiquetteDefault = "", TaxeDefault = "", GrilleTailleDefault = "";
        public bool VisibleEtiquette, VisibleTaxe, VisibleGrille;
        public int PolitiquePrixBoutique, PolitiqueDeSaisie, PolitiquePrixCession, PolitiquePrixCessionVte;
        public bool ParametreTraAvancee, ModificationEmetteur, OptionsSaisieNegatif, OptionsOneFournisseur;
        public DateTime DateDebutSolde, DateFinSolde, DateDActivation;
        public bool MonnaiesSynchrone, RbRemise;
        /// <summary>Filtres proposés par défaut (noms séparés par des virgules).</summary>
        public string PrincipauxFiltre = "";
    }
}

namespace TemplateObjet.ParamsControl.TypeParametre
{
    /// <summary>Réglages d'une sorte de bon (chèque cadeau, arrhes, acompte, bon de remise, avoir).</summary>
    public partial class OptionsBon
    {
        /// <summary>Support sur lequel le bon est imprimé.</summary>
        public enum TSupport { Formulaire, Imprimante, Imprimante4Cm }
        public TSupport Support = TSupport.Formulaire;
    }
}

namespace TemplateObjet
{
    /// <summary>Avancement d'un ProgressTraitment (les mêmes compteurs et étapes que ProgressStats).</summary>
    public partial class TraitmentStats : ProgressStats { }
}

namespace TemplateObjet
{
    public partial class CancelException
    {
        /// <summary>Vrai si l'utilisateur a demandé l'annulation, faux si le traitement s'arrête de lui-même (erreur critique).</summary>
        public readonly bool ParUtilisateur = true;
        public CancelException(bool ParUtilisateur) : this() { this.ParUtilisateur = ParUtilisateur; }
    }
}

namespace TemplateObjet.ParamsControl
{
    public partial class ParamsComportement
    {
        /// <summary>Transferts par code barre entre magasins de sociétés différentes par le dépôt de l'émetteur.</summary>
        public bool OptionsRRTParDepot;
        /// <summary>Coefficients de transfert par défaut toujours employés, du dépôt et entre magasins.</summary>
        public bool OptionsCoefAll;
        public decimal OptionsCoefDepotGeneral = 1M, OptionsCoefMagasinGeneral = 1M;

        /// <summary>Copie de ce comportement.</summary>
        public ParamsComportement Copie() { return (ParamsComportement)MemberwiseClone(); }
    }
}
