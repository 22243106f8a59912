// Additions for 019_torbeZo to the replacement of the product's RepCommon library (not in this repository): the kinds stored on customer rows.
namespace RepCommon
{
    /// <summary>Genre d'un membre (colonne membre.sexe).</summary>
    public enum Sexe { Aucun = 0, Indefini = Aucun, NonConnu = Aucun, Homme = 1, Femme = 2, Naturel = 3 }

    /// <summary>Bit 0 de membre.flag : 1 exclut le membre des mailings.</summary>
    public enum TypeMailingMembre { Mailing = 0, PostOK = Mailing, Faux = Mailing, NoMailing = 1, Ko = NoMailing, Vrai = NoMailing }

    /// <summary>Type de client, bits 1 à 4 de familleclient.flag.</summary>
    public enum TypeClient { Unique = 0, Particulier = 2, Entreprise = 4 }

    /// <summary>Gestion de compte, bit 0 de familleclient.flag.</summary>
    public enum TypeCompte { Vip_gold = 0 }

    /// <summary>Usage d'une adresse (colonne adresses.typeadresse).</summary>
    public enum TypeAdresses { Normale = 0, Facturation = 1, Livraison = 2 }
}

namespace RepCommon
{
    public static partial class StringSQL
    {
        /// <summary>Date et heure universelles pour SQL.</summary>
        public static string FormatSQLUDateTime(System.DateTime D) { return FormatSQLDateTime(D.ToUniversalTime()); }

        public static string GenerationIN(System.Collections.Generic.IEnumerable<long> Valeurs)
        {
            return GenerationIN(System.Linq.Enumerable.Select(Valeurs, V => V.ToString()));
        }
    }
}
