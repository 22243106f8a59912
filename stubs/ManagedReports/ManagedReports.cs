// Plain stand-in for the product's report engine ManagedReports (not in this repository): report definitions kept as XML, no rendering.
using System;
using System.Xml.Serialization;
using RepGestionBase;
using TemplateObjet;

namespace ManagedReports.Constantes
{
    /// <summary>Options d'une édition.</summary>
    [Flags]
    public enum EMEditionOptions
    {
        None = 0,
        IsProtected = 1,
        ForceUpdate = 2,
    }
}

namespace ManagedReports
{
    /// <summary>Définition stockée dans la table definitions (édition, graphique, rapport, brique, browse).</summary>
    public partial interface IRemoteFileDesc
    {
    }

    /// <summary>Texte d'une définition, traduit à la lecture.</summary>
    public partial class MultiLangText
    {
        [XmlText]
        public string Text = "";
        public string Translate() { return LoadResources.LoadPack.Translate(Text); }
    }

    /// <summary>Paramètres d'une édition (analyse).</summary>
    public partial class EMEdition : SerializableXml<EMEdition>, IRemoteFileDesc
    {
        public string EditionUID = "";
        public MultiLangText Title = new MultiLangText();
        public MultiLangText Path = new MultiLangText();
        public string Selector = "";
        public string No_Interne = "";
        public Constantes.EMEditionOptions EMOptions;
    }

    /// <summary>Edition construite depuis ses paramètres ; le rendu est une simple doublure.</summary>
    public partial class ManagedReport
    {
        public readonly ContexteMetier Contexte;
        public readonly Elements.EMElementLibrary Library;
        public EMEdition Parametres;

        public ManagedReport(ContexteMetier Contexte, Elements.EMElementLibrary Library)
        {
            this.Contexte = Contexte;
            this.Library = Library;
        }

        /// <summary>Doublure du moteur de rendu : l'édition garde ses paramètres, aucune donnée n'est calculée.</summary>
        public void LoadReport(ProgressTraitment Traitment, object Filtres)
        {
        }
    }
}

namespace ManagedReports.Elements
{
    /// <summary>Brique d'édition, échangée en XML.</summary>
    public abstract partial class EMElement : IRemoteFileDesc
    {
        public string UID = "";
        public MultiLangText Title;
        /// <summary>Brique livrée d'origine (protégée).</summary>
        public bool Original;

        public string ExportToXml()
        {
            System.IO.StringWriter W = new System.IO.StringWriter();
            new XmlSerializer(GetType()).Serialize(W, this);
            return W.ToString();
        }

        protected static T FromXml<T>(string Xml) where T : EMElement
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new System.IO.StringReader(Xml));
        }
    }

    /// <summary>Brique SQL.</summary>
    public partial class EMSQLElement : EMElement
    {
        public static EMSQLElement FromXml(string Xml) { return FromXml<EMSQLElement>(Xml); }
    }

    /// <summary>Brique de calcul.</summary>
    public partial class EMOperationElement : EMElement
    {
        public static EMOperationElement FromXml(string Xml) { return FromXml<EMOperationElement>(Xml); }
    }

    /// <summary>Bibliothèque de briques d'une session.</summary>
    public partial class EMElementLibrary
    {
    }
}

namespace ManagedReports.Params
{
    /// <summary>Paramètres d'un browse (colonnes, tri...) repérés par le guid du browse.</summary>
    public partial class ParameBrowseSequence
    {
        public string UID = "";
        public string GuidBrowse = "";
        /// <summary>Ancien nom de GuidBrowse, lu dans les anciennes définitions.</summary>
        public string GuildBrowse = "";
        [XmlIgnore]
        public int Revision;
    }

    /// <summary>Enveloppe XML d'un ParameBrowseSequence (racine ParameBrowseSequenceXml).</summary>
    public partial class ParameBrowseSequenceXml : SerializableXml<ParameBrowseSequenceXml>, IRemoteFileDesc
    {
        public ParameBrowseSequence ParameBrowseSequence = new ParameBrowseSequence();
    }
}
