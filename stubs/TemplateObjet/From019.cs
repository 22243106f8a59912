// Additions for 019_torbeZo to the replacement of the product's TemplateObjet library (not in this repository): customer settings and the JSON base of loyalty gifts.
namespace TemplateObjet
{
    /// <summary>Objet échangé en JSON.</summary>
    public partial class SerializableJSON<T> where T : class { }
}

namespace TemplateObjet.ParamsControl
{
    /// <summary>Genre de la valeur d'un paramètre (les noms d'une même sorte sont des alias).</summary>
    public enum ParamType
    {
        String, STRING = String, MemoString, Password, Bool, BOOL = Bool, Boolean = Bool, Enum, ENUM = Enum, ChoixUnique,
        Int, INT = Int, IntTaux6, Float, DECIMAL, COEFFICIENT, Arrondi, ARRONDI = Arrondi, Date, DATE = Date, DateTime, Time, AvSelectDay,
        Color, COLOR = Color, Font, IconSize, AvRepertoire, ListOrder, MultiValues, SortedMultiValues, LISTLIGN, LISTNODE, AutoParam,
        Magasin, Collection, COLLECTIONID = Collection, Depot, DEPOTID = Depot, Pays, PAYSID = Pays, Societe, SOCIETEID = Societe,
        Monnaie, MONNAIEID = Monnaie, Saison, Taxe, GRILLETAILLE, GrilleTaillePersonnalisee, MVTCOMMENTAIRE, MVTGENREID, PlanAchat,
        CARTE, TypeCarte, Points, Caissier, ClaviersTactile, TypeClavier, TypeAfficheur, Imprimante, Etiquette, EtiquettesClient,
        CustomReportDef, ComposiOption, SiteInternet, PortCOM, PortCOMBauds, PortCOMNoBauds,
    }

    /// <summary>Où la valeur d'un paramètre est gardée (les noms d'un même lieu sont des alias).</summary>
    public enum ParamLocation
    {
        Profil, Utilisateur = Profil, CLIENT = Profil, All, Magasin, POSE, Machine = POSE, LocalUser, EnregistreLocal = LocalUser,
        LocalUniquement = LocalUser, CASH, Service, Domaine, Bdd, FromBase = Bdd, SQLServer, Xml, Version, CliniqueEntiere, Regroup3, Regroup4,
    }

    /// <summary>Rubrique de paramètres : sa rubrique parente ("" à la racine), son nom, son ordre, son titre, son image.</summary>
    public partial class ParamCategory
    {
        public readonly string Parent, Name, Title, Image;
        public readonly int Order;
        public ParamCategory(string Parent, string Name, string Title, string Image) : this(Parent, Name, 0, Title, Image) { }
        public ParamCategory(string Parent, string Name, int Order, string Title, string Image)
        {
            this.Parent = Parent; this.Name = Name; this.Order = Order; this.Title = Title; this.Image = Image;
        }
    }

    /// <summary>Un paramètre d'une rubrique : nom, titre, genre, valeur par défaut, lieu, aide.</summary>
    public partial class Param
    {
        public readonly string Category, Name, Title, Description;
        public readonly int Order;
        public readonly ParamType Type;
        public readonly object Defaut;
        public readonly ParamLocation Location;
        public Param(string Category, string Name, string Title, ParamType Type, object Defaut, ParamLocation Location, string Description)
            : this(Category, Name, 0, Title, Type, Defaut, Location, Description) { }
        public Param(string Category, string Name, int Order, string Title, ParamType Type, object Defaut, ParamLocation Location, string Description)
        {
            this.Category = Category; this.Name = Name; this.Order = Order; this.Title = Title; this.Type = Type;
            this.Defaut = Defaut; this.Location = Location; this.Description = Description;
        }
    }

    public partial class ParamsSet
    {
        public readonly System.Collections.Generic.List<ParamCategory> Categories = new System.Collections.Generic.List<ParamCategory>();
        public readonly System.Collections.Generic.List<Param> Params = new System.Collections.Generic.List<Param>();
        public void AddCategory(ParamCategory Category) { Categories.Add(Category); }
        public void AddParam(Param Param) { Params.Add(Param); }
    }

    public partial interface IParamsValues
    {
        /// <summary>Valeur du paramètre (null s'il n'en a pas).</summary>
        object GetValue(string Nom);
        string GetString(string Nom);
        bool GetBool(string Nom);
    }

    public partial class ParamsValues
    {
        /// <summary>Valeurs des paramètres par leur nom.</summary>
        public readonly System.Collections.Generic.Dictionary<string, object> Valeurs = new System.Collections.Generic.Dictionary<string, object>();
        public object GetValue(string Nom) { object V; return Valeurs.TryGetValue(Nom, out V) ? V : null; }
        public string GetString(string Nom) { return (string)GetValue(Nom); }
        public bool GetBool(string Nom) { return System.Convert.ToBoolean(GetValue(Nom)); }
    }

    /// <summary>Présentation d'un membre dans la recherche d'un client (ParamsTypeMembre).</summary>
    public enum TypeMembre { NomPrenom = 0, Caissier = 1 }

    public partial class ParamsComportement
    {
        /// <summary>Valeur de TypeMembre choisie.</summary>
        public int TypeMembre;
        /// <summary>Les villes des clients sont géolocalisées à l'enregistrement.</summary>
        public bool AutoLocalisation;
    }
}

namespace TemplateObjet.ParamsControl.TypeParametre
{
    public partial class Arrondi
    {
        /// <summary>Aucun arrondi.</summary>
        public static Arrondi Empty() { return new Arrondi(); }
    }
}

namespace TemplateObjet
{
    /// <summary>Etape d'un traitement : titre, sous-titre, avancement comptable ou non.</summary>
    public partial class ProgressStep
    {
        public string Title, SubTitle;
        public bool Quantifiable;
        public ProgressStep(string Title, string SubTitle, bool value) { this.Title = Title; this.SubTitle = SubTitle; Quantifiable = value; }
    }

    public partial class ProgressStats
    {
        public readonly System.Collections.Generic.List<ProgressStep> Steps = new System.Collections.Generic.List<ProgressStep>();
        public int CurrentStep;
        public void ClearSteps() { Steps.Clear(); CurrentStep = 0; }
        public void AddStep(ProgressStep Step) { Steps.Add(Step); }
        /// <summary>Passe à l'étape Index, qui a NbToDo éléments à traiter.</summary>
        public void ChangeToStep(int Index, long NbToDo = 0) { CurrentStep = Index; CurrentNbToDo = NbToDo; CurrentNbMade = 0; }
    }
}

namespace TemplateObjet.API
{
    public partial class FormatString
    {
        /// <summary>Vrai pour un numéro vide, ou conforme à l'expression du pays (toute valeur si l'expression est vide).</summary>
        public static bool IsPhone(string Numero, string Regex)
        {
            return string.IsNullOrEmpty(Numero) || string.IsNullOrEmpty(Regex) || System.Text.RegularExpressions.Regex.IsMatch(Numero, Regex);
        }

        /// <summary>Vrai pour une adresse e-mail bien formée.</summary>
        public static bool IsMail(string Mail)
        {
            return Mail != null && System.Text.RegularExpressions.Regex.IsMatch(Mail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>Texte pour une chaîne SQL entre apostrophes.</summary>
        public static string SqlEscape(string Texte) { return Texte == null ? null : Texte.Replace("'", "''"); }

        /// <summary>Première lettre de chaque mot en capitale ("jean-paul" : "Jean-Paul").</summary>
        public static string StylePrenom(string Texte)
        {
            if (string.IsNullOrEmpty(Texte)) return Texte ?? "";
            char[] T = Texte.ToLower().ToCharArray();
            for (int i = 0; i < T.Length; i++) if (i == 0 || !char.IsLetter(T[i - 1])) T[i] = char.ToUpper(T[i]);
            return new string(T);
        }

        /// <summary>Textes non vides de la liste séparés par un espace.</summary>
        public static string SansChaineVide(System.Collections.Generic.IEnumerable<string> Textes)
        {
            return SansChaineVide(new System.Collections.Generic.List<string>(Textes).ToArray());
        }
    }

    public partial class FormatDate
    {
        /// <summary>Age en années révolues aujourd'hui d'une personne née le jj/mm/aa.</summary>
        public static int CalculAge(short jj, short mm, short aa)
        {
            System.DateTime Auj = System.DateTime.Today;
            int Age = Auj.Year - aa;
            if (Auj.Month < mm || (Auj.Month == mm && Auj.Day < jj)) Age--;
            return Age;
        }

        /// <summary>
        /// Date d'un script "jour/mois/année" pris par rapport à Reference : &lt;Day&gt;, &lt;Month&gt;, &lt;Year&gt; sont
        /// ceux de Reference, &lt;EndDay&gt; le dernier jour du mois (ex. "&lt;EndDay&gt;/12/&lt;Year&gt;" : 31 décembre de l'année).
        /// </summary>
        public static System.DateTime ScriptDate(System.DateTime Reference, string Script)
        {
            string[] P = Script.Replace("<Day>", Reference.Day.ToString()).Replace("<Month>", Reference.Month.ToString()).Replace("<Year>", Reference.Year.ToString()).Split('/');
            int Annee = int.Parse(P[2].Trim()), Mois = int.Parse(P[1].Trim());
            int Jour = P[0].Trim() == "<EndDay>" ? System.DateTime.DaysInMonth(Annee, Mois) : int.Parse(P[0].Trim());
            return new System.DateTime(Annee, Mois, Jour);
        }
    }

    public static partial class ScriptDateExtension
    {
        /// <summary>Date du script par rapport à aujourd'hui (FormatDate.ScriptDate).</summary>
        public static System.DateTime ScriptDate(this string Script) { return FormatDate.ScriptDate(System.DateTime.Today, Script); }
    }
}
