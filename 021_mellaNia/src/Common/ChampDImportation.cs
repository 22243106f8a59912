/*
 * Defines the set of fields an import can map, as one enum whose members are plain sequential
 * integers. Every member except the first pairs a French display label, held in a
 * DescriptionAttribute, with a TagTImp attribute. That attribute's argument is a TImp value,
 * usually several TImp members joined with a bitwise OR. Code has to read these attributes back
 * through reflection, so the link between a field and the kinds it is tagged with lives in the
 * attributes, not in the integer values. Members are grouped only by their position and by editor
 * regions, and neither changes anything at run time.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace mellaNia.Common
{
    /// <summary>
    /// No explicit values are given, so Aucun is 0 and each later member is one more than the
    /// member above it. Inserting or reordering members renumbers everything after that point,
    /// which changes the meaning of any integer already stored or compared for these fields. Names
    /// are case sensitive, so members that differ only in case, such as CodePromo and codepromo,
    /// are separate values.
    /// </summary>
    public enum ChampDImportation
    {
        /// <summary>
        /// Aucun is the only member with neither attribute. Being 0, it is also what
        /// default(ChampDImportation) and any unassigned field of this type hold, and a Description
        /// or TagTImp lookup on it finds no attribute.
        /// </summary>
        Aucun,

        /// <summary>
        /// Code_modele's tag set includes TImp.ChangementDeModele, which the Groupe rows below
        /// lack, and omits TImp.Vente, which they carry.
        /// </summary>
        [Description("Code modèle"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.ChangementDeModele | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Code_modele,

        [Description("Libellé modèle"), TagTImp(TImp.Modele)]
        LibModele,

        /// <summary>
        /// Groupe0 to Groupe3 share one identical tag set. Compared with the Categorie and Niveau
        /// rows it adds TImp.Vente, so a test for the Vente flag matches the four Groupe members
        /// but not Categorie1 to Niveau4.
        /// </summary>
        [Description("Groupe 0"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Groupe0,

        [Description("Groupe 1 (code rayon)"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Groupe1,

        [Description("Groupe 2 (code famille)"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Groupe2,

        [Description("Groupe 3 (code sous-famille)"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Groupe3,

        /// <summary>
        /// Categorie1 to Categorie4 and Niveau1 to Niveau4 all carry the same tag set, and the
        /// angle-bracketed text in their labels is simply part of the label string.
        /// </summary>
        [Description("Categorie 1 (<Cat1>)"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Categorie1,

        [Description("Categorie 2 (<Cat2>)"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Categorie2,

        [Description("Categorie 3 (<Cat3>)"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Categorie3,

        [Description("Categorie 4 (<Cat4>)"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Categorie4,

        [Description("Niveau 1 (<Niv1>)"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Niveau1,

        [Description("Niveau 2 (<Niv2>)"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Niveau2,

        [Description("Niveau 3 (<Niv3>)"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Niveau3,

        [Description("Niveau 4 (<Niv4>)"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Niveau4,

        [Description("Libellé critère"), TagTImp(TImp.Modele)]
        LibCrit,

        /// <summary>
        /// Among the product rows, Taille is the only one tagged with TImp.Colis and
        /// TImp.GrilleTaille, which ties it to NomGrille and OrdreTaille further down.
        /// </summary>
        [Description("Taille/Libellé de la taille"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.Colis | TImp.GrilleTaille | TImp.DescriptionInternet)]
        Taille,

        [Description("Saison"), TagTImp(TImp.Modele)]
        Saison,

        [Description("Collection"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert)]
        Collection,

        /// <summary>
        /// Magasin adds TImp.Inventaire and TImp.Client to the common product set but leaves out
        /// TImp.Transfert; the store fields tagged Transfert are MagasinE and MagasinR.
        /// </summary>
        [Description("Magasin"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation | TImp.Client | TImp.Reservation)]
        Magasin,

        [Description("Etiquette"), TagTImp(TImp.Modele)]
        Etiquette,

        [Description("Gencod"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation | TImp.Client | TImp.Reservation)]
        Gencod,

        /// <summary>
        /// Ean and Gencod have disjoint tag sets: Ean covers only Vente, Inventaire and ChequeCad,
        /// and Gencod carries none of these three.
        /// </summary>
        [Description("Code barres programme"), TagTImp(TImp.Vente | TImp.Inventaire | TImp.ChequeCad)]
        Ean,

        [Description("Prix d'achats catalogue"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente)]
        PA,

        [Description("Prix de ventes"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix)]
        PV,

        /// <summary>
        /// PARevient is tagged with TImp.Aucun alone, unlike its neighbours, which list the kinds
        /// they belong to.
        /// </summary>
        [Description("Prix de revient"), TagTImp(TImp.Aucun)]
        PARevient,

        /// <summary>
        /// EnteteLigne takes TImp.All instead of a written list, so its tag follows whatever
        /// TImp.All is defined as.
        /// </summary>
        [Description("Entête de ligne"), TagTImp(TImp.All)]
        EnteteLigne,

        [Description("Marque"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
        Marque,

        /// <summary>
        /// Qte is tagged Vente and Inventaire as well as the order, receipt and transfer kinds, but
        /// not ChangementPrix or Solde.
        /// </summary>
        [Description("Quantité"), TagTImp(TImp.Commande | TImp.Reception | TImp.RecCde | TImp.Vente | TImp.Inventaire | TImp.Transfert | TImp.Reservation)]
        Qte,

        [Description("Date de livraison prévisionnelle"), TagTImp(TImp.Commande)]
        DateLivPre,

        /// <summary>
        /// EnteteCde is the only field tagged TImp.AcquittementCde.
        /// </summary>
        [Description("Tag d'entête de commandes"), TagTImp(TImp.Commande | TImp.RecCde | TImp.Transfert | TImp.AcquittementCde)]
        EnteteCde,

        [Description("Prix de vente unitaire"), TagTImp(TImp.Vente | TImp.Reservation)]
        PVU,

        [Description("Prix de ventes PV ou PVT"), TagTImp(TImp.Vente | TImp.Reservation)]
        PVT,

        [Description("Date de ventes"), TagTImp(TImp.Vente)]
        DateVte,

        [Description("Numéro de caisses en entête"), TagTImp(TImp.Vente)]
        Caisse,

        /// <summary>
        /// Code_debit is called obsolete only in its label text. Unlike GroupeGrille it has no
        /// Obsolete attribute, so code that refers to it gets no warning.
        /// </summary>
        [Description("Numéro de débits (obsolète)"), TagTImp(TImp.Vente)]
        Code_debit,

        [Description("Règlement"), TagTImp(TImp.Vente)]
        Rg,

        [Description("Type règlement"), TagTImp(TImp.Vente)]
        TypeRg,

        [Description("Montant du règlement"), TagTImp(TImp.Vente)]
        MontantRg,

        [Description("Devise du règlement"), TagTImp(TImp.Vente)]
        DeviseRg,

        [Description("Date différée"), TagTImp(TImp.Vente)]
        DateRg,

        /// <summary>
        /// EntVte, DetVte, RegVte and DebVte are each tagged Vente only, like the per-line sale
        /// fields around them.
        /// </summary>
        [Description("Entête de journées de ventes"), TagTImp(TImp.Vente)]
        EntVte,

        [Description("Entête de détails de ventes"), TagTImp(TImp.Vente)]
        DetVte,

        [Description("Entête de règlements de ventes"), TagTImp(TImp.Vente)]
        RegVte,

        [Description("Heure de ventes"), TagTImp(TImp.Vente)]
        Heure,

        [Description("Nom de la devise devise"), TagTImp(TImp.Vente)]
        Devise,

        [Description("Entête de débit de ventes"), TagTImp(TImp.Vente)]
        DebVte,

        [Description("Date de la commande"), TagTImp(TImp.Commande)]
        DateCde,

        [Description("Date de la réception"), TagTImp(TImp.Reception | TImp.RecCde)]
        DateLiv,

        [Description("PAMP"), TagTImp(TImp.ChangementPrix)]
        PAMP,

        #region BlockArt

        /// <summary>
        /// The four block rows share one tag set. Member names run blockArt1 to blockArt4 while
        /// their labels number the blocks 0 to 3, so blockArt1 is the block labelled 0.
        /// </summary>
        [Description("Bloc codes barres 0"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.ChequeCad | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation | TImp.Client)]
        blockArt1,

        [Description("Bloc codes barres 1"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.ChequeCad | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation | TImp.Client)]
        blockArt2,

        [Description("Bloc codes barres 2"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.ChequeCad | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation | TImp.Client)]
        blockArt3,

        [Description("Bloc codes barres 3"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.ChequeCad | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation | TImp.Client)]
        blockArt4,

        #endregion

        /// <summary>
        /// Code_Fournisseur is the only field tagged TImp.Structure.
        /// </summary>
        [Description("Code fournisseur"), TagTImp(TImp.Structure)]
        Code_Fournisseur,

        /// <summary>
        /// Code_Rensaren shares no TImp member with any row above it. Its tags are Cat1 to Cat4,
        /// Niv1 to Niv4, RFS, Marque, Magasin, Collection, Saison and Taille, which makes it the
        /// only field whose tags cover all of them. These are TImp members, distinct from the
        /// ChampDImportation members with the same names, such as Magasin and Taille.
        /// </summary>
        [Description("Code rensaren"), TagTImp(TImp.Cat1 | TImp.Cat2 | TImp.Cat3 | TImp.Cat4 | TImp.RFS | TImp.Marque | TImp.Magasin | TImp.Collection | TImp.Saison | TImp.Niv1 | TImp.Niv2 | TImp.Niv3 | TImp.Niv4 | TImp.Taille)]
        Code_Rensaren,

        [Description("Date de début de la collection"), TagTImp(TImp.Collection)]
        DateDebutCollection,

        [Description("Nom du magasin"), TagTImp(TImp.Magasin)]
        NomMagasin,

        [Description("Ville du magasin"), TagTImp(TImp.Magasin)]
        VilleMagasin,

        /// <summary>
        /// The six rayon, famille and sous-famille rows are tagged TImp.RFS only. Together with
        /// Code_Rensaren, they are every field carrying that flag.
        /// </summary>
        [Description("Code rayon"), TagTImp(TImp.RFS)]
        Code_Rayon,

        [Description("Code Famille"), TagTImp(TImp.RFS)]
        Code_Famille,

        [Description("Code Sous-famille"), TagTImp(TImp.RFS)]
        Code_Sous_Famille,

        [Description("Libellé rayon"), TagTImp(TImp.RFS)]
        LibelleRayon,

        [Description("Libellé famille"), TagTImp(TImp.RFS)]
        LibelleFamille,

        [Description("Libellé sous-famille"), TagTImp(TImp.RFS)]
        LibelleSousFamille,

        [Description("Chemin des photos"), TagTImp(TImp.Modele)]
        Photo,

        /// <summary>
        /// CaisseDebit and Caisse are separate members, both tagged Vente only; their labels
        /// separate the till number on a debit from the one in a header.
        /// </summary>
        [Description("Numéro de caisses sur le débit"), TagTImp(TImp.Vente)]
        CaisseDebit,

        [Description("Code clients"), TagTImp(TImp.Vente | TImp.ChequeCad)]
        CodeClient,

        [Description("Nom client"), TagTImp(TImp.Vente | TImp.Client)]
        NomClient,

        [Description("Prénom client"), TagTImp(TImp.Vente | TImp.Client)]
        PrenomClient,

        [Description("Stock d'alerte"), TagTImp(TImp.Modele)]
        StockAlert,

        /// <summary>
        /// The header-tag fields differ by kind: EnteteCde covers Commande, RecCde, Transfert and
        /// AcquittementCde; EnteteMvt covers Reception and RecCde; EnteteTra covers Transfert;
        /// TagEnteteInv covers Inventaire.
        /// </summary>
        [Description("Tag d'entête de réception"), TagTImp(TImp.Reception | TImp.RecCde)]
        EnteteMvt,

        [Description("Balise d'entête de l'inventaire"), TagTImp(TImp.Inventaire)]
        TagEnteteInv,

        [Description("Balise de libellé de l'inventaire"), TagTImp(TImp.Inventaire)]
        TagLibelleInv,

        [Description("Date de l'inventaire"), TagTImp(TImp.Inventaire)]
        DateInv,

        [Description("Libellé de l'inventaire"), TagTImp(TImp.Inventaire)]
        LibelleInv,

        [Description("Date d'émission des bons"), TagTImp(TImp.ChequeCad)]
        DateBonEmis,

        [Description("Date de validité des bons"), TagTImp(TImp.ChequeCad)]
        DateBonValidite,

        [Description("Montant des bons"), TagTImp(TImp.ChequeCad)]
        MontantBon,

        [Description("Magasin émetteur"), TagTImp(TImp.Transfert)]
        MagasinE,

        [Description("Magasin récepteur"), TagTImp(TImp.Transfert)]
        MagasinR,

        [Description("Tag d'entête de transfert"), TagTImp(TImp.Transfert)]
        EnteteTra,

        /// <summary>
        /// PA_Reel carries exactly the same tag set as PA.
        /// </summary>
        [Description("Prix d'achats réel"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente)]
        PA_Reel,

        /// <summary>
        /// EnteteCdeRensaren and LigCdeRensaren are tagged Commande only and stand beside the
        /// general EnteteCde.
        /// </summary>
        [Description("Tag d'entête de commandes de rensaren"), TagTImp(TImp.Commande)]
        EnteteCdeRensaren,

        [Description("Tag des lignes de commandes de rensaren"), TagTImp(TImp.Commande)]
        LigCdeRensaren,

        [Description("Caissier"), TagTImp(TImp.Vente)]
        Caisier,

        [Description("Vendeur"), TagTImp(TImp.Vente)]
        Vendeur,

        /// <summary>
        /// Apart from Code_Rensaren, Code_Grille is the only field tagged TImp.Taille. It also
        /// carries TImp.Colis but not TImp.GrilleTaille.
        /// </summary>
        [Description("Code grille"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Taille | TImp.Solde | TImp.Disponibilite | TImp.Colis | TImp.DescriptionInternet | TImp.Reservation)]
        Code_Grille,

        [Description("Second gencod"), TagTImp(TImp.Modele)]
        Gencodbis,

        [Description("Tag CritMod"), TagTImp(TImp.Modele)]
        TagCritMod,

        /// <summary>
        /// Together with Code_modele and DateActive, OldCode_modele makes up the three fields
        /// carrying TImp.ChangementDeModele.
        /// </summary>
        [Description("Vieux code modèle"), TagTImp(TImp.ChangementDeModele)]
        OldCode_modele,

        [Description("Date du changement"), TagTImp(TImp.ChangementPrix | TImp.ChangementDeModele)]
        DateActive,

        /// <summary>
        /// Every field from DateDebutSolde through to P is tagged Solde alone.
        /// </summary>
        [Description("Date début des soldes ou des promotions"), TagTImp(TImp.Solde)]
        DateDebutSolde,

        [Description("Date fin des soldes ou des promotions"), TagTImp(TImp.Solde)]
        DateFinSolde,

        [Description("prix de vente soldé"), TagTImp(TImp.Solde)]
        PVS,

        [Description("Promo"), TagTImp(TImp.Solde)]
        Promo,

        [Description("Solde en magasin"), TagTImp(TImp.Solde)]
        SoldeEnMagasin,

        [Description("Solde en boutique internet"), TagTImp(TImp.Solde)]
        SoldeInternet,

        [Description("Code promo"), TagTImp(TImp.Solde)]
        CodePromo,

        [Description("Pourcentage de solde"), TagTImp(TImp.Solde)]
        P,

        /// <summary>
        /// TypeDispo, StockFounisseur and DateDispo, together with the Pack, DateMEP and VracTaille
        /// rows further down, all share the same pair of tags, Modele and Disponibilite.
        /// </summary>
        [Description("Type de disponibilité en vrac"), TagTImp(TImp.Modele | TImp.Disponibilite)]
        TypeDispo,

        [Description("Stock fournisseur"), TagTImp(TImp.Modele | TImp.Disponibilite)]
        StockFounisseur,

        [Description("Date dispo en vrac"), TagTImp(TImp.Modele | TImp.Disponibilite)]
        DateDispo,

        /// <summary>
        /// PieceColis is the only field tagged Colis alone. OrdreTaille adds GrilleTaille, and
        /// NomGrille adds both GrilleTaille and Modele.
        /// </summary>
        [Description("Nombre de pièces d'une taille dans le colis"), TagTImp(TImp.Colis)]
        PieceColis,

        [Description("Nom de la grille"), TagTImp(TImp.Modele | TImp.Colis | TImp.GrilleTaille)]
        NomGrille,

        [Description("Position dans la grille de tailles"), TagTImp(TImp.Colis | TImp.GrilleTaille)]
        OrdreTaille,

        [Description("Vrac"), TagTImp(TImp.Modele)]
        Vrac,

        [Description("Libellé des débits"), TagTImp(TImp.Vente)]
        LibelleVente,

        [Description("Pointeur d'annulation de commande"), TagTImp(TImp.Commande)]
        AnnuleEntCde,

        [Description("Pointeur d'annulation de ligne commande"), TagTImp(TImp.Commande | TImp.Reservation)]
        AnnuleLigCde,

        /// <summary>
        /// GroupeGrille carries ObsoleteAttribute, so any code that names it compiles with a
        /// warning. Reflection over the enum still returns it along with its other attributes.
        /// </summary>
        [Obsolete, Description("groupe de grilles de tailles (optionnel)"), TagTImp(TImp.GrilleTaille)]
        GroupeGrille,

        /// <summary>
        /// The dimension rows state their units only in the label text: Poids in grams, and
        /// Longueur, Largeur and Hauteur in millimetres. Nothing in the type enforces these units.
        /// </summary>
        [Description("Indice d'encombrement"), TagTImp(TImp.Modele)]
        Indice,

        [Description("Poids (en g)"), TagTImp(TImp.Modele)]
        Poids,

        [Description("Longueur (en mm)"), TagTImp(TImp.Modele)]
        Longueur,

        [Description("Largeur (en mm)"), TagTImp(TImp.Modele)]
        Largeur,

        [Description("Hauteur (en mm)"), TagTImp(TImp.Modele)]
        Hauteur,

        /// <summary>
        /// The five Internet rows are tagged DescriptionInternet only.
        /// </summary>
        [Description("Internet Titre Modèle"), TagTImp(TImp.DescriptionInternet)]
        InternetTitreModele,

        [Description("Internet Titre Critère"), TagTImp(TImp.DescriptionInternet)]
        InternetTitreCritere,

        [Description("Internet Description Critère"), TagTImp(TImp.DescriptionInternet)]
        InternetDescriptionCritere,

        [Description("Internet Description Modèle"), TagTImp(TImp.DescriptionInternet)]
        InternetDescriptionModele,

        [Description("Site Internet"), TagTImp(TImp.DescriptionInternet)]
        SiteInternet,

        [Description("Type de disponibilité en Pack"), TagTImp(TImp.Modele | TImp.Disponibilite)]
        TypeDispoPack,

        [Description("Date dispo en Pack"), TagTImp(TImp.Modele | TImp.Disponibilite)]
        DateDispoPack,

        [Description("Date de mise en production"), TagTImp(TImp.Modele | TImp.Disponibilite)]
        DateMEP,

        [Description("Vrac à la taille"), TagTImp(TImp.Modele | TImp.Disponibilite)]
        VracTaille,

        [Description("Code de réservation"), TagTImp(TImp.Reservation)]
        NoReservation,

        [Description("Date de réservation"), TagTImp(TImp.Reservation)]
        DateReservation,

        /// <summary>
        /// email is tagged with both Reservation and Client, whereas the contact rows from Tel1 to
        /// Fax are tagged Client only.
        /// </summary>
        [Description("E-mail client"), TagTImp(TImp.Reservation | TImp.Client)]
        email,

        [Description("Montant de l'éco-participation (HT)"), TagTImp(TImp.Modele)]
        ecotaxe,

        /// <summary>
        /// The label sets a whole-number scale for this field: an input of 30 stands for 30 %, not
        /// 0.30.
        /// </summary>
        [Description("Pourcentage du bon (exp : 30 pour 30 %)"), TagTImp(TImp.ChequeCad)]
        P100Bon,

        #region Client

        /// <summary>
        /// TagVente sits inside the Client region but is tagged Vente. Region markers only fold
        /// code in the editor, so only its position, which sets its number, has any effect.
        /// </summary>
        [Description("Tag de ventes (ou numéro extérieur)"), TagTImp(TImp.Vente)]
        TagVente,

        /// <summary>
        /// Every row from Ident to CompteDeb is tagged Client only.
        /// </summary>
        [Description("Identifiant"), TagTImp(TImp.Client)]
        Ident,

        [Description("Mot de passe"), TagTImp(TImp.Client)]
        MotDePasse,

        [Description("Sexe"), TagTImp(TImp.Client)]
        Sexe,

        [Description("Téléphone portable"), TagTImp(TImp.Client)]
        Tel1,

        [Description("Téléphone fixe"), TagTImp(TImp.Client)]
        Tel2,

        [Description("Téléphone sur l'adresse"), TagTImp(TImp.Client)]
        Tel3,

        [Description("Fax sur l'adresse"), TagTImp(TImp.Client)]
        Fax,

        [Description("Adresse 1"), TagTImp(TImp.Client)]
        Adresse1,

        [Description("Adresse 2"), TagTImp(TImp.Client)]
        Adresse2,

        [Description("Adresse 3"), TagTImp(TImp.Client)]
        Adresse3,

        [Description("Code Postal"), TagTImp(TImp.Client)]
        CodePostal,

        [Description("Ville"), TagTImp(TImp.Client)]
        Ville,

        [Description("Pays"), TagTImp(TImp.Client)]
        Pays,

        /// <summary>
        /// Three numbered dates are each split into separate day, month and year fields, from
        /// Jour1, Mois1 and Annee1 to Jour3, Mois3 and Annee3.
        /// </summary>
        [Description("Jour 1"), TagTImp(TImp.Client)]
        Jour1,

        [Description("Mois 1"), TagTImp(TImp.Client)]
        Mois1,

        [Description("Année 1"), TagTImp(TImp.Client)]
        Annee1,

        [Description("Jour 2"), TagTImp(TImp.Client)]
        Jour2,

        [Description("Mois 2"), TagTImp(TImp.Client)]
        Mois2,

        [Description("Année 2"), TagTImp(TImp.Client)]
        Annee2,

        [Description("Jour 3"), TagTImp(TImp.Client)]
        Jour3,

        [Description("Mois 3"), TagTImp(TImp.Client)]
        Mois3,

        [Description("Année 3"), TagTImp(TImp.Client)]
        Annee3,

        [Description("Critère 1"), TagTImp(TImp.Client)]
        Critere1,

        [Description("Critère 2"), TagTImp(TImp.Client)]
        Critere2,

        [Description("Critère 3"), TagTImp(TImp.Client)]
        Critere3,

        [Description("Mémo"), TagTImp(TImp.Client)]
        Memo,

        [Description("Date de création du client"), TagTImp(TImp.Client)]
        DateCreation_Client,

        [Description("Date de création de la carte"), TagTImp(TImp.Client)]
        DateCreation_Carte,

        [Description("Date de validité de la carte"), TagTImp(TImp.Client)]
        DateValidite_Carte,

        /// <summary>
        /// The N and T rows pair up by label: NArticle, NPassage and Vente describe what is on the
        /// card, while TArticle, TPassage and TVente give the totals with the card. This Vente is a
        /// ChampDImportation member, not TImp.Vente.
        /// </summary>
        [Description("Nombre d'articles sur la carte"), TagTImp(TImp.Client)]
        NArticle,

        [Description("Nombre de passages sur la carte"), TagTImp(TImp.Client)]
        NPassage,

        [Description("Nombre de points sur la carte"), TagTImp(TImp.Client)]
        NPoint,

        [Description("Somme des ventes sur la carte"), TagTImp(TImp.Client)]
        Vente,

        [Description("Montant cadeaux sur la carte"), TagTImp(TImp.Client)]
        MontantCadeaux,

        [Description("Nombre total d'articles avec la carte"), TagTImp(TImp.Client)]
        TArticle,

        [Description("Nombre total de passages avec la carte"), TagTImp(TImp.Client)]
        TPassage,

        [Description("Somme totale des ventes avec la carte"), TagTImp(TImp.Client)]
        TVente,

        [Description("Pourcentage de remise sur la carte"), TagTImp(TImp.Client)]
        PRem,

        [Description("Type de carte"), TagTImp(TImp.Client)]
        TypeCarte,

        [Description("Compte de départ"), TagTImp(TImp.Client)]
        CompteDeb,


        #endregion

        /// <summary>
        /// PVHT carries exactly the same tag set as PV.
        /// </summary>
        [Description("Prix de ventes HT"), TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix)]
        PVHT,

        [Description("Code Référence du modele"), TagTImp(TImp.Modele)]
        MCodeRef,

        [Description("Code Référence du critére"), TagTImp(TImp.Modele)]
        CCodeRef,

        #region PPV10V
        /// <summary>
        /// codepromo differs from CodePromo only by case, so it is a separate member. It is tagged
        /// Vente, whereas CodePromo is tagged Solde.
        /// </summary>
        [Description("Code promo (N,S,P,R)"), TagTImp(TImp.Vente)]
        codepromo,
        #endregion

        /// <summary>
        /// siret, raisonsociale, code_naf and tva_intra are tagged Client only. Because they come
        /// last, they hold the highest values, and new members appended after tva_intra leave all
        /// existing values unchanged.
        /// </summary>
        [Description("Siret"), TagTImp(TImp.Client)]
        siret,

        [Description("Raison Sociale"), TagTImp(TImp.Client)]
        raisonsociale,

        [Description("Code Naf (APE)"), TagTImp(TImp.Client)]
        code_naf,

        [Description("Tva intracommunautaire"), TagTImp(TImp.Client)]
        tva_intra
    }
}
