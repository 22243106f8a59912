/*
 * Defines shared enumerations for triggers, customer card types, automatic discount kinds and
 * validity periods, plus an obsolete interface. Each enum member can carry a Description attribute
 * whose text is a French display label. Some enums also declare alias members that reuse an
 * existing value, so one number can map to two names.
 */
using RepCommon;
using RepGestionBase.Replication;

namespace torbeZo
{
    public enum Declancheur
    {
        [System.ComponentModel.Description("Aucun")]
        Aucun = 0,

        [System.ComponentModel.Description("Sur le nombre de passages")]
        Passage = 1,

        [System.ComponentModel.Description("Sur le montant cumulé des débits")]
        MontantCumule = 2,

        [System.ComponentModel.Description("Sur le montant du débit en cours")]
        MontantDebit = 3,

        [System.ComponentModel.Description("Sur le nombre d'articles cumulé des débits")]
        ArticleCumule = 4,

        [System.ComponentModel.Description("Sur le nombre d'articles du débit en cours")]
        ArticleDebit = 5,

        [System.ComponentModel.Description("Gestion extérieure")]
        GestionExterieur = 6,

        /// <summary>
        /// Montant is an alias with value 2, the same as MontantCumule, so parsing either name
        /// gives the same value. Converting 2 back to text may return either name.
        /// </summary>
        Montant = MontantCumule
    }

    /// <summary>
    /// Interface de modification de la classe ModReg
    /// </summary>
    [System.Obsolete]
    public interface IModReg
    {
        decimal Rg { set; get; }
        TypeQuarantaine Quarantaine { set; get; }
        /// <summary>
        /// Instruction can only be read through this interface, while Rg and Quarantaine can be
        /// both read and set.
        /// </summary>
        Instruction Instruction { get; }
    }

    /// <summary>
    /// Enumère les types de carte qui peuvent exister sur un client (carte de fidélité, carte à point...)
    /// </summary>
    public enum TypeCarte
    {
        [System.ComponentModel.Description("Aucune")]
        Aucune = 0,

        [System.ComponentModel.Description("Carte de fidélité")]
        CarteFidelite = 1,

        [System.ComponentModel.Description("Carte à points")]
        CartePoint = 2,

        [System.ComponentModel.Description("Carte avec une remise automatique en caisse")]
        CarteRemise = 3
    }

    /// <summary>
    /// Enumère les types de remise automatique des forfaits
    /// </summary>
    public enum TypeChAuto
    {
        [System.ComponentModel.Description("Aucun")]
        Aucun = 0,

        [System.ComponentModel.Description("Montant fixe")]
        Montant = 1,

        [System.ComponentModel.Description("Pourcentage du débit en cours")]
        PourcentageDebit = 2,

        /// <summary>
        /// SelonArticle keeps its value of 3, so a stored 3 still converts to a named member. Only
        /// its label marks the option as no longer supported.
        /// </summary>
        [System.ComponentModel.Description("(Cette option n'est plus supportée) Selon les articles achetés")]
        SelonArticle = 3,

        [System.ComponentModel.Description("Pourcentage du prochain débit")]
        PourcentageProchainDebit = 4
    }

    /// <summary>
    /// Enumère les dates de validité possible pour les forfaits
    /// </summary>
    public enum Validite
    {
        [System.ComponentModel.Description("Aucune limite dans le temps")]
        Aucune = 0,

        [System.ComponentModel.Description("Relative à la date de création de vente")]
        RelativeCreation = 1,

        [System.ComponentModel.Description("Prolonger la date de validité à chaque vente")]
        RelativeVente = 2,

        [System.ComponentModel.Description("Date précise dans l'année")]
        Fix = 3,

        /// <summary>
        /// Day equals RelativeCreation (1) and Month equals RelativeVente (2). Neither alias has a
        /// Description attribute of its own.
        /// </summary>
        Day = RelativeCreation,
        Month = RelativeVente,
    }
}
