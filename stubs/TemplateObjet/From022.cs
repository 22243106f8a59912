// Additions for 022 to the stand-in of the product's TemplateObjet library: child traitments, their counters and the SQL pool contract.
using System.Data;

namespace TemplateObjet
{
    /// <summary>Compteurs d'avancement d'un traitement.</summary>
    public partial class ProgressStats
    {
        public long CurrentNbMade;
        public long CurrentNbToDo;
    }

    public partial class ProgressTraitment
    {
        public readonly TraitmentStats Stats = new TraitmentStats();

        /// <summary>Lance le traitement comme sous-traitement de Parent (l'annulation de Parent l'arrête).</summary>
        public virtual void Execute(ProgressTraitment Parent)
        {
            if (Parent != null) Parent.CancelCheck();
        }
    }

    /// <summary>Réserve de connexions : une connexion prise est rendue par Delock.</summary>
    public partial interface ISqlConnectionsPoolPrimaire
    {
        IDbConnection GetConnection(ProgressTraitment Traitment, int TimeOut = -1);
        void Delock(IDbConnection Connection);
    }
}

namespace TemplateObjet
{
    /// <summary>Annulation d'un traitement long.</summary>
    public partial interface ICancelable
    {
        void CancelCheck();
    }

    public partial class ProgressTraitment : ICancelable { }

    /// <summary>Objet sérialisable en XML (XmlSerializer) : texte, fichier lisible.</summary>
    [System.Serializable]
    public partial class SerializableXml<T> where T : class
    {
        /// <summary>Texte XML sur une seule ligne.</summary>
        public string ToXml()
        {
            System.IO.StringWriter W = new System.IO.StringWriter();
            using (System.Xml.XmlWriter X = System.Xml.XmlWriter.Create(W, new System.Xml.XmlWriterSettings { Indent = false }))
                new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(X, this);
            return W.ToString();
        }

        /// <summary>Objet lu dans le texte XML, null si le texte n'en est pas un.</summary>
        public static T LoadFromXML(string Xml)
        {
            try { return LoadFromXMLWithError(Xml); }
            catch { return null; }
        }

        public static T LoadFromXMLWithError(string Xml)
        {
            return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(new System.IO.StringReader(Xml));
        }

        public static T LoadFromXmlFileWithError(string Path)
        {
            return LoadFromXMLWithError(System.IO.File.ReadAllText(Path));
        }

        public void SaveToXmlFile(string Path)
        {
            System.IO.File.WriteAllText(Path, ToXml());
        }

        /// <summary>Ecrit le fichier indenté.</summary>
        public void SaveToHumanXmlFile(string Path)
        {
            System.Xml.XmlWriterSettings S = new System.Xml.XmlWriterSettings { Indent = true, IndentChars = "    " };
            using (System.Xml.XmlWriter W = System.Xml.XmlWriter.Create(Path, S))
                new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(W, this);
        }
    }

    /// <summary>Liste typée d'objets.</summary>
    [System.Serializable]
    public partial class CollectionClass<T> : System.Collections.Generic.List<T> { }

    /// <summary>Comparaison d'objets par leur contenu (type puis sérialisation XML).</summary>
    public static partial class AutoObject
    {
        public static int StaticCompareTo(object A, object B)
        {
            if (ReferenceEquals(A, B)) return 0;
            if (A == null) return -1;
            if (B == null) return 1;
            int T = string.CompareOrdinal(A.GetType().FullName, B.GetType().FullName);
            return T != 0 ? T : string.CompareOrdinal(_Xml(A), _Xml(B));
        }

        private static string _Xml(object O)
        {
            System.IO.StringWriter W = new System.IO.StringWriter();
            new System.Xml.Serialization.XmlSerializer(O.GetType()).Serialize(W, O);
            return W.ToString();
        }
    }
}

namespace TemplateObjet.API
{
    /// <summary>Compte rendu d'un traitement : ses messages.</summary>
    [System.Serializable]
    public partial class ULogInfo : SerializableXml<ULogInfo>
    {
        public System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();
    }

    /// <summary>Parités de deux monnaies (émettrice E, réceptrice R) et leurs sens.</summary>
    public partial class Parite
    {
        public readonly decimal PariteE, PariteR;
        public readonly int FlagE, FlagR;

        public Parite(decimal PariteE, int FlagE, decimal PariteR, int FlagR)
        {
            this.PariteE = PariteE;
            this.FlagE = FlagE;
            this.PariteR = PariteR;
            this.FlagR = FlagR;
        }
    }
}

namespace TemplateObjet
{
    public static partial class EnumDescriptionExtensions
    {
        /// <summary>Description de la valeur ([Description], traduite), sinon son nom.</summary>
        public static string ReturnDescription(this System.Enum Value) { return EnumDescription.ReturnDescription(Value); }
    }
}

namespace TemplateObjet.ParamsControl
{
    public partial interface IParamsValues
    {
        /// <summary>Comportement du logiciel réglé par les paramètres.</summary>
        ParamsComportement Comportement { get; }

        /// <summary>Profil dont ce sont les paramètres.</summary>
        string No_Profil { get; }
    }

    /// <summary>Paramètres d'un profil : son numéro et son comportement.</summary>
    public partial class ParamsValues : IParamsValues
    {
        public ParamsComportement Comportement { get; set; } = new ParamsComportement();
        public string No_Profil { get; set; } = "";
    }

    /// <summary>Comportement du logiciel (création d'articles, prix, gencods, plans d'achat).</summary>
    public partial class ParamsComportement
    {
        public bool GenerationAllArticle;
        public bool GenerationAllPrix;
        public bool GenerationGencod;
        /// <summary>Masque des gencods générés (&lt;id&gt; : numéro du réplicateur, &lt;key&gt; : clé).</summary>
        public string MaskGencod = "";
        public bool GenerationScriptGencod;
        public ScriptGencodParams GenerationScriptGencodParams = new ScriptGencodParams();
        public string MonnaieDefaut = "";
        public int TailleDecimal = 2;
        public bool CreationPrixCatalogue;
        public bool PlanAchatTempReel;
    }

    /// <summary>Règles de génération de gencods par script.</summary>
    [System.Serializable]
    public partial class ScriptGencodParams : SerializableXml<ScriptGencodParams>
    {
        public System.Collections.Generic.List<ScriptGencod> ScriptGencods = new System.Collections.Generic.List<ScriptGencod>();
    }

    /// <summary>Une règle : masque du gencod, filtre SQL (booléen) sur le modèle/la taille, évalué à chaque taille ou une fois.</summary>
    [System.Serializable]
    public partial class ScriptGencod
    {
        public string MaskGencod = "";
        public string Filtre = "";
        public bool FiltreALaTaille;
    }
}

namespace TemplateObjet.API
{
    public partial class FormatString
    {
        /// <summary>Remplace chaque caractère de Caracteres par Par.</summary>
        public static string Replace(string Texte, char[] Caracteres, char Par)
        {
            if (Texte == null) return null;
            char[] T = Texte.ToCharArray();
            for (int i = 0; i < T.Length; i++) if (System.Array.IndexOf(Caracteres, T[i]) >= 0) T[i] = Par;
            return new string(T);
        }

        /// <summary>Code barre affiché : un code numérique de 9 à 12 chiffres (zéros de tête ôtés en base) reprend ses 13 chiffres.</summary>
        public static string FormatageCodeBarre(string Code)
        {
            if (Code == null) return "";
            Code = Code.Trim();
            bool Numerique = Code.Length > 0;
            foreach (char C in Code) if (!char.IsDigit(C)) Numerique = false;
            return Numerique && Code.Length > 8 && Code.Length < 13 ? Code.PadLeft(13, '0') : Code;
        }

        /// <summary>Libellé présenté : sans blancs autour, la première lettre en capitale (les accents restent tels quels : le texte va dans des listes, étiquettes et tickets autant que dans des messages).</summary>
        public static string Style(string Texte)
        {
            string t = (Texte ?? "").Trim();
            return t.Length == 0 ? t : char.ToUpper(t[0]) + t.Substring(1);
        }

        /// <summary>Textes non vides séparés par un espace.</summary>
        public static string SansChaineVide(params string[] Textes)
        {
            return string.Join(" ", System.Array.FindAll(Textes, T => !string.IsNullOrEmpty(T) && T.Trim() != "" && T != "<b></b>"));
        }
    }

    /// <summary>Codes EAN-13.</summary>
    public static partial class Ean13
    {
        /// <summary>Code de 13 chiffres : les 12 premiers chiffres et leur clé.</summary>
        public static string CalculEan(string Douze)
        {
            Douze = Douze.PadLeft(12, '0');
            int Somme = 0;
            for (int i = 0; i < 12; i++) Somme += (Douze[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return Douze + ((10 - Somme % 10) % 10);
        }
    }
}
