// Additions for 020_norteRo (payments, vouchers, invoices) to the replacement of the product's RepCommon library (not in this repository): the bits of the flag columns.
using System;

namespace RepCommon
{
    /// <summary>
    /// Comportement d'un mode de règlement (bits de reglement.flag). Invalide : bits du sens (avoir, encaissement) ;
    /// 4096 : remise (MetierReglement.IsRemise) ; bits 19 à 26 : type de règlement (MetierReglement.GetReglementTypeReglement).
    /// </summary>
    [Flags]
    public enum ComportementReglement
    {
        Aucun = 0, Avoir = 1, Encaissement = 2, Invalide = Avoir | Encaissement,
        Emission_bon_sortie = 128, Emission_bon_retour_n = 256,
        Bon_Cadeau = 8192, Bon_Fidelité = 16384, Bon_de_Remise = 32768, Bon_Cheque_cadeau = 65536, Bon_Debit = 131072,
    }

    /// <summary>Bits de reglement.flag lus par la facturation des débits.</summary>
    [Flags]
    public enum ReglementFlag { SoumisTaxe = 8, CompteEnPoints = 16 }

    /// <summary>Bits de ligvte.flag (1 : ligne annulée, lue "l.flag &amp; 1 = 0" par la facturation).</summary>
    [Flags]
    public enum LigVteFlag { TransactionSensee = 2 }
}

namespace RepCommon
{
    /// <summary>Erreurs levées par les métiers (UEG_Exception) ; le message suit le code.</summary>
    public enum TListErreur { [System.ComponentModel.Description("{0}")] MaFClserreur = 1 }
}
