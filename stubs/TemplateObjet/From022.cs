// Additions for 022 to the stand-in of the product's TemplateObjet library: child traitments, their counters and the SQL pool contract.
using System.Data;

namespace TemplateObjet
{
    /// <summary>Compteurs d'avancement d'un traitement.</summary>
    public partial class TraitmentStats
    {
        public long CurrentNbMade;
        public long NbToMake;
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
        public string ToXml()
        {
            System.IO.StringWriter W = new System.IO.StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(W, this);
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
