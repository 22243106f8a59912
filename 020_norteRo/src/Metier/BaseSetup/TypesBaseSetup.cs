using System;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>Objet auquel un compte du plan comptable est lié (cpt_compte.lien).</summary>
    public enum LienCompta { LienAucun = 0, LienRFS = 1, LienFournisseur = 2, LienFamilleClient = 3, LienReglement = 4, LienMembre = 5, LienGroupeTaxe = 6 }

    /// <summary>Sens des écritures d'un compte (cpt_compte.sens).</summary>
    public enum SensCompta { Debit = 0, Credit = 1 }

    /// <summary>Colonnes de la table cpt_compte.</summary>
    public static class Cpt_Compte
    {
        public const string libelle = "libelle", compte = "compte", lien = "lien", sens = "sens", no_magasin = "no_magasin", no_societe = "no_societe",
            no_fournisseur = "no_fournisseur", no_familleclient = "no_familleclient", no_reglement = "no_reglement", no_membre = "no_membre", no_groupe_taxe = "no_groupe_taxe";
    }

    /// <summary>Colonnes de la table cpt_liencomptarfs (lien d'un compte aux sous-familles).</summary>
    public static class Cpt_LienComptaRFS
    {
        public const string no_sous_famille = "no_sous_famille", sens = "sens", no_magasin = "no_magasin", no_societe = "no_societe";
    }

    /// <summary>Jours d'ouverture d'un magasin (magasin.jourouverture) : le bit n est le DayOfWeek n, dimanche le bit 0.</summary>
    [Flags]
    public enum JourBase { Nothing = 0, Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64, OpenedSunday = 127, Always = 127 }

    /// <summary>Valeurs des colonnes situationgeo, taille et attrs de magasin et type de magasinphoto (le code n'en nomme aucune).</summary>
    public enum MagasinSituationsGeo { }
    public enum MagasinTailles { }
    [Flags]
    public enum MagasinAttributes { }
    public enum LogoMagasin { }

    /// <summary>Type d'une étiquette (etiquette.typeetiquette ; le code n'en nomme aucun).</summary>
    public enum TypeEtiquette { }
}
