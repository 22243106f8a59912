// Additions for 020_norteRo to the replacement of the product's TemplateObjet library (not in this repository): voucher kinds and the rounding setting type.
namespace TemplateObjet
{
    /// <summary>Sorte d'un bon (colonne bon.type_bon).</summary>
    public enum TType_Bon { BEF = 0, BON_CADEAU = 1, BON_CHEQUE_CADEAU = 2, BON_DEBIT = 3, BON_FIDELITE = 4, BON_REMISE = 5, fidelite = BON_FIDELITE }
}

namespace TemplateObjet.ParamsControl.TypeParametre
{
    /// <summary>Règle d'arrondi d'un paramètre.</summary>
    public partial class Arrondi
    {
    }
}

namespace TemplateObjet.ParamsControl
{
    public partial interface IParamsValues
    {
        /// <summary>Comportement réglé pour le poste (les mêmes réglages que Comportement).</summary>
        ParamsComportement LocalComportement { get; }
    }

    public partial class ParamsValues
    {
        private static readonly System.Reflection.FieldInfo[] _ChampsComportement = typeof(ParamsComportement).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

        /// <summary>Comportement où chaque champ qui porte le nom d'un paramètre (OptionsCoefAll, AutoCollection...) prend la valeur de ce paramètre.</summary>
        public ParamsComportement LocalComportement
        {
            get
            {
                ParamsComportement L = Comportement.Copie();
                foreach (System.Reflection.FieldInfo F in _ChampsComportement)
                {
                    object V;
                    if (!Valeurs.TryGetValue(F.Name, out V) || V == null) continue;
                    try { F.SetValue(L, F.FieldType.IsInstanceOfType(V) ? V : System.Convert.ChangeType(V, F.FieldType, System.Globalization.CultureInfo.InvariantCulture)); }
                    catch (System.InvalidCastException) { }
                    catch (System.FormatException) { }
                }
                object C;
                L.ParamCodeBarres = new ParamCodeBarres { VerifeCle = Valeurs.TryGetValue("ParamsVerifeCle", out C) && true.Equals(C), Partiel = Valeurs.TryGetValue("ParamsCodeBarresparciel", out C) && true.Equals(C) };
                return L;
            }
        }
    }

    public partial class ParamsComportement
    {
        /// <summary>Nombre de tailles d'une grille de tailles.</summary>
        public int NombreMaxTaille = 20;
        /// <summary>La collection des réceptions est choisie par date (sinon CollectionDefaut).</summary>
        public bool AutoCollection;
        /// <summary>Numéro de la collection par défaut.</summary>
        public string CollectionDefaut = "";
        public ParamCodeBarres ParamCodeBarres = new ParamCodeBarres();
    }

    /// <summary>Lecture des codes barres.</summary>
    public partial class ParamCodeBarres
    {
        /// <summary>Un code saisi en partie est cherché comme début de code.</summary>
        public bool Partiel;
        /// <summary>La clé de contrôle des codes numériques est vérifiée.</summary>
        public bool VerifeCle;
    }
}

namespace TemplateObjet.API
{
    public partial class FormatString
    {
        /// <summary>Vrai si le texte n'est fait que de chiffres.</summary>
        public static bool IsEntier(string Texte) { return !string.IsNullOrEmpty(Texte) && System.Linq.Enumerable.All(Texte, char.IsDigit); }

        /// <summary>Vrai si le texte est un entier 64 bits.</summary>
        public static bool IsInt64(string Texte) { long V; return long.TryParse(Texte, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out V); }
    }
}

namespace TemplateObjet
{
    /// <summary>Attribut posé sur les membres d'une énumération et portant une valeur (Tag).</summary>
    public partial interface IAttributeEnum
    {
        object Tag { get; }
    }

    /// <summary>Lit la valeur (Tag) de l'attribut T posé sur un membre d'énumération ; null sans attribut.</summary>
    public static partial class AttributeEnum<T> where T : System.Attribute, IAttributeEnum
    {
        public static object Return(System.Enum Valeur)
        {
            System.Reflection.FieldInfo Champ = Valeur.GetType().GetField(Valeur.ToString());
            T Attr = Champ == null ? null : (T)System.Attribute.GetCustomAttribute(Champ, typeof(T));
            return Attr == null ? null : Attr.Tag;
        }
    }
}

namespace TemplateObjet.API
{
    public partial class FormatString
    {
        /// <summary>Forme simple d'un UID : sans espaces ni accolades, en minuscules.</summary>
        public static string SimpleUID(string UID) { return UID == null ? null : UID.Trim().Trim('{', '}').ToLower(); }
    }
}
