// Replaces the product's RepCommon library (not in this repository): how a list column formats its values (added for 016_Listes).
using TemplateObjet.ParamsControl;

namespace RepCommon
{
    /// <summary>Format d'affichage (et de tri) d'une colonne de liste.</summary>
    public enum ColumnCasing
    {
        Normal = 0, Aucun, ANY, All, Aucune, Boolean, Booleen, BothCaseIsRight, CASE_IMAGE, CASE_NUMERIC, CASE_PERCENT, CASE_UPPER, CC_NONE, Capitalize, CasingLowerGererAccent, CasingNormal, CasseDynamiqueParam, ChaineBrute, Code, ColChaineIcone, ColDate, ColLettre, ColNom, ColNomUpperCase, ColNumerique2, ColOrder, ConvertFromEnum, Currency, DATE, Date, DateCourte, DateDDMMYYYY, DateDurationToString, DateHeure, DateHeureWithWeekDay, DateLg, DateN, DateTime, DateTimeSeconde, Date_FR, Datetime, Decimal, Decimales, Defaut, Devis, Devise, Double, DoubleEspace, Entier, EntierEspace, Enumeration, FLOAT, First, FirstCharCap, FirstCharUpper, FirstCharacterUpper, FirstLetter, FirstUpper, Float2, FormatEntier, FormatMetrique, Heure, Icone, Integer, ItemString, Lower, Majuscule, Majuscules, Metrique, MinuscAMaj, MoisAnnee, MonetairePlus, Money, MoneyEspace, Monnaie, NCASING, NONE, NORMAL, NUMERIQUE, NameTrimUpperFirstLetter, NoModif, No_Caisse, NomPropre, Nombre, NonEditableCombo, NonEditableNumber, None, Nothing, Number, Numeric, Percent, PercentCurrency, Phone, Pourcentage, PremiereMajuscule, Prix, PrixAchat, PrixFixe, PrixMonnaie, Procedure, Qte, Quantite, Reference, SaisieMetrique, String, Style, TP_CASE_CAPITAL, TP_CASE_DATETIME_LONG, TP_CASE_LOWER, TP_CASE_STRINGANDNUM, TP_CASE_UPPER, TP_CASE_UPPERANDLOWER, Taille, Telephone, Texte, TimeSpanApproximation, Transform, TransformeEnMAJ, Upper, UpperCased, ValeurMetrique, ValeurMetriqueGros, VandMetriqueGros, Variable, Vide, WordCapitalized, YesIfTrue, fcDateHeure, fcDuree, 
    }

    /// <summary>Ce qu'une colonne donne à sa procédure de formatage.</summary>
    public partial interface IDonneeTransform
    {
        object ContextAffichage { get; }
    }

    public static partial class ProcedureFormatage
    {
        /// <summary>Procédure de formatage d'une cellule : Reader porte la ou les valeurs de la cellule.</summary>
        public delegate string PTransform(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader);
    }
}
