/*
 * Holds the importer's settings tree, saved as XML. The empty namespaces only let using lines
 * resolve. OptionImp's indexer finds or adds one InfoImportation per TImp value, whose indexers
 * find or add an InfoChamp per field or option name. Option values are parsed lazily by
 * LireDonnee, which reads the TagTParam and TagBouton attributes on the matching OptionImportion
 * field by reflection. Ligne then loads one split file row into every field's Champ, read through
 * ChampInt, ChampNumeric or ChampBool.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Serialization;
using TemplateObjet;

// Namespaces of libraries this repository does not hold, named only by using lines of the part.
namespace Ralrifen_Ref_GestionSQL.Metier { }
namespace Common { }
namespace RepGestionStock { }
namespace Ralrifen_Ref_GestionStock.MetierGen { }
namespace Utilitaire { }
namespace norteRo.Metier.Article { }
namespace mellaNia.Common.Utilitaires { }
namespace mellaNia.Metier { }
namespace RepGestionSQL.Debug { }
namespace RepMetier.Utilitaires { }
namespace RepCommon.Pieces { }
namespace RepCommon.Cloture { }
namespace RepCommon.Modeles { }
namespace ralrifen_Systeme.Utilitaire.API { }

namespace mellaNia.Common
{
    /// <summary>
    /// Sortes d'importation, en drapeaux : une option ou un champ en cumule plusieurs (TagTImp).
    /// </summary>
    [Flags]
    public enum TImp : long
    {
        Aucun = 0,
        /// <summary>
        /// Each kind is a distinct bit of a long, so an option or field can combine several kinds
        /// with OR.
        /// </summary>
        Modele = 1L << 0, Commande = 1L << 1, Reception = 1L << 2, RecCde = 1L << 3, Vente = 1L << 4,
        ChangementPrix = 1L << 5, Solde = 1L << 6, Reservation = 1L << 7, Client = 1L << 8, Disponibilite = 1L << 9,
        Transfert = 1L << 10, DescriptionInternet = 1L << 11, Inventaire = 1L << 12, ChequeCad = 1L << 13, RFS = 1L << 14,
        Colis = 1L << 15, Magasin = 1L << 16, Collection = 1L << 17, Taille = 1L << 18, Saison = 1L << 19,
        Marque = 1L << 20, Cat1 = 1L << 21, Cat2 = 1L << 22, Cat3 = 1L << 23, Cat4 = 1L << 24,
        Niv1 = 1L << 25, Niv2 = 1L << 26, Niv3 = 1L << 27, Niv4 = 1L << 28, GrilleTaille = 1L << 29,
        ChangementDeModele = 1L << 30, Bons = 1L << 31, AcquittementCde = 1L << 32, Structure = 1L << 33,
        /// <summary>
        /// Bits 0 to 33 all set, that is every kind from Modele to Structure.
        /// </summary>
        All = (1L << 34) - 1,
        /// <summary>
        /// These aliases share the bits of Cat1 to Cat4, so one value matches both names.
        /// </summary>
        CATEGORIE1 = Cat1, CATEGORIE2 = Cat2, CATEGORIE3 = Cat3, CATEGORIE4 = Cat4,
    }

    /// <summary>Sorte de valeur d'une option (lecture de Valeur en Donnee).</summary>
    public enum TypeParam { String, Boolean, Entier, Date, Encoding, Separateur, Bouton, Bon, ChequeCad, NormeEDI }

    /// <summary>
    /// Attributes on enum fields, read through reflection; the enums themselves carry no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TagTImpAttribute : Attribute
    {
        public readonly TImp TImp;
        public TagTImpAttribute(TImp TImp) { this.TImp = TImp; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TagTParamAttribute : Attribute
    {
        public readonly TypeParam TypeParam;
        public TagTParamAttribute(TypeParam TypeParam) { this.TypeParam = TypeParam; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TagBoutonAttribute : Attribute
    {
        public readonly TBouton TBouton;
        public TagBoutonAttribute(TBouton TBouton) { this.TBouton = TBouton; }
    }

    /// <summary>
    /// Séparateurs de colonnes d'un fichier ; IMPORT marque une sorte d'importation à faire. Une
    /// valeur par nom, si bien que Donnee se compare par référence.
    /// </summary>
    public sealed class TSeparateur
    {
        public readonly string Nom;
        public readonly string Caractere;
        /// <summary>
        /// With a private constructor, only the five static instances exist, so separators can be
        /// compared by reference.
        /// </summary>
        TSeparateur(string Nom, string Caractere) { this.Nom = Nom; this.Caractere = Caractere; }

        public static readonly TSeparateur PointVirgule = new TSeparateur("PointVirgule", ";");
        public static readonly TSeparateur Virgule = new TSeparateur("Virgule", ",");
        public static readonly TSeparateur Tabulation = new TSeparateur("Tabulation", "\t");
        public static readonly TSeparateur Pipe = new TSeparateur("Pipe", "|");
        public static readonly TSeparateur IMPORT = new TSeparateur("IMPORT", null);

        /// <summary>
        /// Matches either the name or the character. For example, "," gives Virgule and
        /// "Tabulation" gives Tabulation. Unknown text falls back to PointVirgule, and null returns
        /// IMPORT because its character is null.
        /// </summary>
        public static TSeparateur Parse(string Nom)
        {
            foreach (TSeparateur S in new[] { PointVirgule, Virgule, Tabulation, Pipe, IMPORT })
                if (S.Nom == Nom || S.Caractere == Nom)
                    return S;
            return PointVirgule;
        }

        /// <summary>
        /// Returns the name, which Parse accepts back.
        /// </summary>
        public override string ToString() { return Nom; }
    }

    /// <summary>
    /// Un champ (colonne du fichier, Colonne à partir de 0, -1 = absent) ou une option (Valeur en
    /// texte, lue en Donnee selon son TagTParam). Champ tient la valeur de la ligne en cours.
    /// </summary>
    public partial class InfoChamp
    {
        [XmlAttribute] public string Nom = "";
        /// <summary>
        /// Column index from 0; the default -1 marks the field as absent, and Actif tests this.
        /// </summary>
        [XmlAttribute] public int Colonne = -1;
        [XmlAttribute] public string Valeur = "";

        /// <summary>
        /// Runtime state, not serialized: Champ holds the current row's text and Donnee the parsed
        /// option value.
        /// </summary>
        [XmlIgnore] public string Champ = "";
        [XmlIgnore] public bool Actif { get { return Colonne >= 0; } }
        [XmlIgnore] public object Donnee;

        [XmlIgnore] public TBool TBool { get { return Donnee is TBool ? (TBool)Donnee : TBool.False; } }
        /// <summary>
        /// Parsed with the invariant culture, so an empty or non-numeric Champ throws.
        /// </summary>
        [XmlIgnore] public int ChampInt { get { return int.Parse(Champ.Trim(), CultureInfo.InvariantCulture); } }
        /// <summary>
        /// A comma is turned into a dot first, so "12,5" reads as 12.5.
        /// </summary>
        [XmlIgnore] public decimal ChampNumeric { get { return decimal.Parse(Champ.Trim().Replace(',', '.'), CultureInfo.InvariantCulture); } }
        /// <summary>
        /// Case-insensitive after trimming; any text other than these five gives false.
        /// </summary>
        [XmlIgnore] public bool ChampBool { get { string C = Champ.Trim().ToLower(); return C == "1" || C == "o" || C == "oui" || C == "true" || C == "y"; } }

        /// <summary>Donnee tirée de Valeur selon la sorte de l'option.</summary>
        internal void LireDonnee(OptionImportion Option)
        {
            // The option's enum name picks its field. With no field or no TagTParam, the value
            // stays a plain string.
            FieldInfo F = typeof(OptionImportion).GetField(Option.ToString());
            TagTParamAttribute T = F == null ? null : (TagTParamAttribute)Attribute.GetCustomAttribute(F, typeof(TagTParamAttribute));
            TagBoutonAttribute B = F == null ? null : (TagBoutonAttribute)Attribute.GetCustomAttribute(F, typeof(TagBoutonAttribute));
            switch (T == null ? TypeParam.String : T.TypeParam)
            {
                // Only "1", "True" and "true" count as true.
                case TypeParam.Boolean: Donnee = (Valeur == "1" || Valeur == "True" || Valeur == "true") ? TBool.True : TBool.False; break;
                // Empty text gives 0; otherwise it is parsed with the invariant culture.
                case TypeParam.Entier: Donnee = Valeur == "" ? 0 : int.Parse(Valeur, CultureInfo.InvariantCulture); break;
                case TypeParam.Date: Donnee = Valeur == "" ? TDate.Standard : (TDate)Enum.Parse(typeof(TDate), Valeur); break;
                case TypeParam.Encoding: Donnee = Valeur == "" ? TEncoding.Default : (TEncoding)Enum.Parse(typeof(TEncoding), Valeur); break;
                // An empty value gives null for the IMPORT option and PointVirgule for any other
                // option.
                case TypeParam.Separateur: Donnee = Valeur == "" ? (Option == OptionImportion.IMPORT ? null : TSeparateur.PointVirgule) : TSeparateur.Parse(Valeur); break;
                case TypeParam.Bon: Donnee = Valeur == "" ? TBonMvt.LD : (TBonMvt)Enum.Parse(typeof(TBonMvt), Valeur); break;
                case TypeParam.NormeEDI: Donnee = Valeur == "" ? NormeEDI.Aucune : (NormeEDI)Enum.Parse(typeof(NormeEDI), Valeur); break;
                case TypeParam.Bouton:
                    // Only an Arrondi button is deserialized from XML, or new when empty; other
                    // buttons keep the raw text.
                    if (B != null && B.TBouton == TBouton.Arrondi)
                        Donnee = Valeur == "" ? new TemplateObjet.ParamsControl.TypeParametre.Arrondi() : SerializableXml<TemplateObjet.ParamsControl.TypeParametre.Arrondi>.LoadFromXML(Valeur);
                    else
                        Donnee = Valeur;
                    break;
                default: Donnee = Valeur; break;
            }
        }
    }

    /// <summary>Champs et options d'une sorte d'importation.</summary>
    public partial class InfoImportation
    {
        [XmlAttribute] public TImp TImp;
        public List<InfoChamp> Champs = new List<InfoChamp>();
        public List<InfoChamp> Options = new List<InfoChamp>();

        /// <summary>
        /// Reading a missing field adds it, so the lookup changes Champs and the entry is saved
        /// with the settings.
        /// </summary>
        public InfoChamp this[ChampDImportation Champ]
        {
            get
            {
                InfoChamp Info = Champs.Find(C => C.Nom == Champ.ToString());
                if (Info == null)
                    Champs.Add(Info = new InfoChamp { Nom = Champ.ToString() });
                return Info;
            }
        }

        public InfoChamp this[OptionImportion Option]
        {
            get
            {
                InfoChamp Info = Options.Find(C => C.Nom == Option.ToString());
                if (Info == null)
                    Options.Add(Info = new InfoChamp { Nom = Option.ToString() });
                // Donnee is parsed once. Later edits to Valeur are ignored until Donnee is set
                // back to null, but a null result such as an empty IMPORT option is parsed again
                // on each read.
                if (Info.Donnee == null)
                    Info.LireDonnee(Option);
                return Info;
            }
        }

        /// <summary>Met dans Champ de chaque champ la valeur de sa colonne (vide au-delà de la ligne).</summary>
        public void Ligne(string[] Colonnes)
        {
            // An inactive field or a column past the row's end gets "". For example, Colonne 3 on
            // a two-column row gives "".
            foreach (InfoChamp Info in Champs)
                Info.Champ = (Info.Colonne >= 0 && Info.Colonne < Colonnes.Length) ? Colonnes[Info.Colonne] : "";
        }
    }

    /// <summary>Réglage du référencier (param_referencier.donneexml) : une InfoImportation par sorte.</summary>
    public partial class OptionImp : SerializableXml<OptionImp>
    {
        public List<InfoImportation> Importations = new List<InfoImportation>();

        public InfoImportation this[TImp TImp]
        {
            get
            {
                // Lookup is by exact value, so a combined flags value gets its own entry apart
                // from its single kinds.
                InfoImportation Info = Importations.Find(I => I.TImp == TImp);
                if (Info == null)
                    Importations.Add(Info = new InfoImportation { TImp = TImp });
                return Info;
            }
        }
    }
}
