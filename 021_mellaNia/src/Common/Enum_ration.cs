/*
 * Declares the keys of the import configuration and a few small labelled value lists. Each
 * OptionImportion member after Aucun carries three attributes: a French display label
 * (DescriptionAttribute, written through the ComponentModel alias), a TagTImp attribute that names
 * the import kinds the option is tagged for as a bitwise OR of TImp values, and a TagTParam
 * attribute that gives its parameter kind. Every Bouton-kind option, and no other, also carries a
 * TagBouton attribute pointing at a TBouton value. No code runs here: the tags can only be read
 * back by reflection over the enum fields, and Enum.ToString returns the member name rather than
 * the label.
 */
using System;
using ComponentModel = System.ComponentModel;
using Ralrifen_Ref_GestionSQL.Metier;
using Ralrifen_Ref_GestionStock.MetierGen;

namespace mellaNia.Common {
    /// <summary>
    /// Liste des options principales du référencier.
    /// </summary>
    public enum OptionImportion : int {
        /// <summary>
        /// This is the only explicit value in OptionImportion. Every later member counts up by one
        /// from it, so TypeArrondi is 1, Separateur is 2 and IMPORT, the last member, is 99.
        /// Inserting, deleting or reordering a member renumbers everything after it, while
        /// appending keeps the existing numbers. Because Aucun is 0, it is also what
        /// default(OptionImportion) and an unset field of this type hold.
        /// </summary>
        Aucun = 0,
	#region Option Générales du référencier
	/// <summary>
	/// TagBouton links this option to TBouton.Arrondi by name, not by number. The two enums happen
	/// to agree here (both 1) and for the sous-famille and Cat1 to Cat4 mappings (6 to 10). They
	/// diverge elsewhere: RefMarque is 12 while TBouton.Ref_Marque is 2, so casting one enum to the
	/// other does not replace reading the attribute.
	/// </summary>
	[ComponentModel.Description("Type d'arrondi")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.Bouton)]
	[TagBouton(TBouton.Arrondi)]
	TypeArrondi,

	/// <summary>
	/// Three options use the Separateur kind: this one, SeparateurPhoto (51) and IMPORT (99).
	/// </summary>
	[ComponentModel.Description("Séparateur de fichier")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.Separateur)]
	Separateur,

	/// <summary>
	/// This option is tagged for eight import kinds. Unlike the TImp.All options, it leaves out
	/// Inventaire, Transfert and the reference-table kinds such as Cat1 or RFS.
	/// </summary>
	[ComponentModel.Description("Type de prix de ventes en centièmes")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.ChequeCad | TImp.Solde)]
	[TagTParam(TypeParam.Boolean)]
	TypeDePrix,

	[ComponentModel.Description("Type d'entête de ligne")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.String)]
	EnteteDeLigne,
	
	/// <summary>
	/// This is an Entier-kind option, so its value is a whole number rather than a flag or text.
	/// P100Pa (87) is the only other Entier option.
	/// </summary>
	[ComponentModel.Description("Nombre de lignes à ignorer")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.Entier)]
	SautLigne,

	/// <summary>
	/// The sous-famille mapping is tagged for Modele and Vente only. That is narrower than
	/// RFSRensaren and SepRFS, which share an eleven-kind set.
	/// </summary>
	[ComponentModel.Description("Mappage sous-familles")]
	[TagTImp(TImp.Modele | TImp.Vente)]
	[TagTParam(TypeParam.Bouton)]
	[TagBouton(TBouton.Ref_Sous_Famille)]
	RefSous_Famille,

	/// <summary>
	/// The four category mappings (values 7 to 10) are tagged for Modele alone. RefCollection and
	/// RefMagasin below also cover order and reception kinds.
	/// </summary>
	[ComponentModel.Description("Mappage <Cat1>")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Bouton)]
	[TagBouton(TBouton.Ref_Categorie1)]
	RefCategorie1,

	[ComponentModel.Description("Mappage <Cat2>")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Bouton)]
	[TagBouton(TBouton.Ref_Categorie2)]
	RefCategorie2,

	[ComponentModel.Description("Mappage <Cat3>")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Bouton)]
	[TagBouton(TBouton.Ref_Categorie3)]
	RefCategotie3,

	[ComponentModel.Description("Mappage <Cat4>")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Bouton)]
	[TagBouton(TBouton.Ref_Categorie4)]
	RefCategorie4,

	[ComponentModel.Description("Mappage saisons")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Bouton)]
	[TagBouton(TBouton.Ref_Saison)]
	RefSaison,

	[ComponentModel.Description("Mappage marques")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Bouton)]
	[TagBouton(TBouton.Ref_Marque)]
	RefMarque,

	/// <summary>
	/// RefCollection adds Commande, Reception and RecCde to Modele, but leaves out Vente.
	/// </summary>
	[ComponentModel.Description("Mappage collections")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde)]
	[TagTParam(TypeParam.Bouton)]
	[TagBouton(TBouton.Ref_Collection)]
	RefCollection,

	/// <summary>
	/// RefMagasin has the widest TImp set of the mapping buttons. Its thirteen kinds include
	/// Inventaire, Transfert and Client.
	/// </summary>
	[ComponentModel.Description("Mappage magasins")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation | TImp.Client)]
	[TagTParam(TypeParam.Bouton)]
	[TagBouton(TBouton.Ref_Magasin)]
	RefMagasin,

	[ComponentModel.Description("Codage du fichier")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.Encoding)]
	Encoding,

	[ComponentModel.Description("Codage de la sous-famille identique")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	RFSRensaren,

	/// <summary>
	/// CalCle, CodeBizarre, ConstArt and FormatArt share the same fourteen-kind set, including
	/// ChequeCad and Client. Editing one list without the others makes them differ.
	/// </summary>
	[ComponentModel.Description("Calculer la clé des codes barres")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.ChequeCad | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation | TImp.Client)]
	[TagTParam(TypeParam.Boolean)]
	CalCle,
	#endregion

	#region Option de ventes
	/// <summary>
	/// EntVte, DetVte and RegVte (18 to 20) are tagged TImp.Aucun instead of any other TImp value.
	/// Their slots still count in the numbering. Removing them would move TypeEntVte from 21 to 18
	/// and every later option down by three.
	/// </summary>
	[ComponentModel.Description("Obselect")]
	[TagTImp(TImp.Aucun)]
	[TagTParam(TypeParam.Boolean)]
	EntVte,
	
	[ComponentModel.Description("Obselect")]
	[TagTImp(TImp.Aucun)]
	[TagTParam(TypeParam.Boolean)]
	DetVte,
	
	[ComponentModel.Description("Obselect")]
	[TagTImp(TImp.Aucun)]
	[TagTParam(TypeParam.Boolean)]
	RegVte,

	/// <summary>
	/// TypeEntVte, TypeDetVte, TypeRegVte and TypeDebVte are String options tagged for Vente only.
	/// TypeDate sits between TypeRegVte and TypeDebVte, so their values are 21, 22, 23 and 25
	/// rather than consecutive.
	/// </summary>
	[ComponentModel.Description("Type d'entête de journées de ventes")]
	[TagTImp(TImp.Vente)]
	[TagTParam(TypeParam.String)]
	TypeEntVte,
	
	[ComponentModel.Description("Type d'entête de détails de ventes")]
	[TagTImp(TImp.Vente)]
	[TagTParam(TypeParam.String)]
	TypeDetVte,
	
	[ComponentModel.Description("Type d'entête de règlements de ventes")]
	[TagTImp(TImp.Vente)]
	[TagTParam(TypeParam.String)]
	TypeRegVte,
	
	/// <summary>
	/// This is the only Date-kind option, value 24, and it is tagged for every import kind.
	/// </summary>
	[ComponentModel.Description("Type de date")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.Date)]
	TypeDate,

	[ComponentModel.Description("Type d'entête de débits de ventes")]
	[TagTImp(TImp.Vente)]
	[TagTParam(TypeParam.String)]
	TypeDebVte,
	
	/// <summary>
	/// This is a Boolean option tagged for Vente only, like TypeDebVte just above.
	/// </summary>
	[ComponentModel.Description("Numero de débit au format rensaren")]
	[TagTImp(TImp.Vente)]
	[TagTParam(TypeParam.Boolean)]
	DebFormat,
	#endregion

	#region Option de l'EDI
	/// <summary>
	/// NormeEDI has its own parameter kind and the largest explicit OR in the file, 26 kinds.
	/// ID_Fourniseur and ID_Client share an identical 23-kind set. NormeEDI is that set plus
	/// ChangementPrix, Vente and Transfert.
	/// </summary>
	[ComponentModel.Description("Norme EDI")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Cat1 | TImp.Cat2 | TImp.Cat3 | TImp.Cat4 | TImp.RFS | TImp.Marque | TImp.Magasin | TImp.Collection | TImp.Saison | TImp.Transfert | TImp.Niv1 | TImp.Niv2 | TImp.Niv3 | TImp.Niv4 | TImp.Taille | TImp.Solde | TImp.Disponibilite | TImp.Colis | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.NormeEDI)]
	NormeEDI,

	[ComponentModel.Description("Emetteur de l'interchange (ID Fourniseur EDI)")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.Cat1 | TImp.Cat2 | TImp.Cat3 | TImp.Cat4 | TImp.RFS | TImp.Marque | TImp.Magasin | TImp.Collection | TImp.Saison | TImp.Niv1 | TImp.Niv2 | TImp.Niv3 | TImp.Niv4 | TImp.Taille | TImp.Solde | TImp.Disponibilite | TImp.Colis | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.String)]
	ID_Fourniseur,

	[ComponentModel.Description("Destinataire de l'interchange (ID Client EDI)")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.Cat1 | TImp.Cat2 | TImp.Cat3 | TImp.Cat4 | TImp.RFS | TImp.Marque | TImp.Magasin | TImp.Collection | TImp.Saison | TImp.Niv1 | TImp.Niv2 | TImp.Niv3 | TImp.Niv4 | TImp.Taille | TImp.Solde | TImp.Disponibilite | TImp.Colis | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.String)]
	ID_Client,

	/// <summary>
	/// ForceModele and SaisieManuel (30, 31) are Boolean options tagged for Modele only.
	/// </summary>
	[ComponentModel.Description("Forcer le modèle sur la norme du référencier")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	ForceModele,

	[ComponentModel.Description("Forcer la saisie manuelle des informations")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	SaisieManuel,

	[ComponentModel.Description("Codes bizarres")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.ChequeCad | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation | TImp.Client)]
	[TagTParam(TypeParam.Boolean)]
	CodeBizarre,

	[ComponentModel.Description("Double lignes de prix")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	DoubleLigne,

	[ComponentModel.Description("Construction codes barres")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.ChequeCad | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation | TImp.Client)]
	[TagTParam(TypeParam.Boolean)]
	ConstArt,

	[ComponentModel.Description("Format de construction codes barres")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.ChequeCad | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation | TImp.Client)]
	[TagTParam(TypeParam.String)]
	FormatArt,

	[ComponentModel.Description("Codes rensaren")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CodeRensaren,

	[ComponentModel.Description("Recherche par codes modèles")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	RechercheModele,
	
	/// <summary>
	/// CodeDoublon is tagged for Modele only, unlike the code options around it that cover ten or
	/// more kinds.
	/// </summary>
	[ComponentModel.Description("Support des codes barres en doublons")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	CodeDoublon,

	/// <summary>
	/// Nine Crontrole options (Cat1 to Cat4, Niv1 to Niv4 and RFS, values 39 to 47) share one
	/// ten-kind set that omits Vente. CrontroleMarque and CrontroleTaille (70, 71) use the same set
	/// but sit in the orders region, so this family is not contiguous in value.
	/// </summary>
	[ComponentModel.Description("Ne pas contrôler la clé <Cat1>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CrontroleCat1,

	[ComponentModel.Description("Ne pas contrôler la clé <Cat2>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CrontroleCat2,

	[ComponentModel.Description("Ne pas contrôler la clé <Cat3>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CrontroleCat3,

	[ComponentModel.Description("Ne pas contrôler la clé <Cat4>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CrontroleCat4,

	[ComponentModel.Description("Ne pas contrôler la clé <Niv1>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CrontroleNiv1,

	[ComponentModel.Description("Ne pas contrôler la clé <Niv2>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CrontroleNiv2,

	[ComponentModel.Description("Ne pas contrôler la clé <Niv3>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CrontroleNiv3,

	[ComponentModel.Description("Ne pas contrôler la clé <Niv4>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CrontroleNiv4,

	[ComponentModel.Description("Ne pas contrôler la clé sous-famille")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CrontroleRFS,

	/// <summary>
	/// CalculRFS and ConvertFamille (48, 49) are the only options tagged with TImp.RFS alone.
	/// </summary>
	[ComponentModel.Description("Calculer le code RFS de rensaren")]
	[TagTImp(TImp.RFS)]
	[TagTParam(TypeParam.Boolean)]
	CalculRFS,

	[ComponentModel.Description("Conversion alpha-numérique de la famille")]
	[TagTImp(TImp.RFS)]
	[TagTParam(TypeParam.Boolean)]
	ConvertFamille,

	/// <summary>
	/// CheminPhotos is text tagged for Modele. It pairs with SeparateurPhoto, which uses the
	/// Separateur kind instead of String.
	/// </summary>
	[ComponentModel.Description("Chemin des photos")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.String)]
	CheminPhotos,
	
	[ComponentModel.Description("Séparateur de photos")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Separateur)]
	SeparateurPhoto,

	/// <summary>
	/// Entete and FusionEntete (52, 53) are tagged for every import kind. The first is a String,
	/// the second a Boolean.
	/// </summary>
	[ComponentModel.Description("Type d'entête")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.String)]
	Entete,

	[ComponentModel.Description("Fusion d'entête")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.Boolean)]
	FusionEntete,

	/// <summary>
	/// The three inventory header tags (54 to 56) are String options tagged for Inventaire only.
	/// </summary>
	[ComponentModel.Description("Type d'entête de l'inventaire")]
	[TagTImp(TImp.Inventaire)]
	[TagTParam(TypeParam.String)]
	TagEnteteInv,

	[ComponentModel.Description("Type d'entête de libellé d'inventaire")]
	[TagTImp(TImp.Inventaire)]
	[TagTParam(TypeParam.String)]
	TagLibelleInv,

	[ComponentModel.Description("Type d'entête de ligne d'inventaire")]
	[TagTImp(TImp.Inventaire)]
	[TagTParam(TypeParam.String)]
	TagLigneInv,

	/// <summary>
	/// TChequeCad is the only option with the ChequeCad parameter kind, and it is tagged for
	/// ChequeCad imports only.
	/// </summary>
	[ComponentModel.Description("Type de bons (chèque cadeaux)")]
	[TagTImp(TImp.ChequeCad)]
	[TagTParam(TypeParam.ChequeCad)]
	TChequeCad,

	/// <summary>
	/// This is the one Bouton option outside the mapping group. It is tagged for TImp.All and
	/// linked to TBouton.ParamEDI, the last TBouton value (11).
	/// </summary>
	[ComponentModel.Description("Paramètre EDI")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.Bouton)]
	[TagBouton(TBouton.ParamEDI)]
	ParametreXMLEdi,

	[ComponentModel.Description("Type d'Edi par défaut")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.String)]
	DefautEDI,

	/// <summary>
	/// FormatCodeEnteteCde (60) is the last option of the EDI region. ModifCde follows at 61.
	/// </summary>
	[ComponentModel.Description("Format du code entête et de ligne au format Rensaren")]
	[TagTImp(TImp.Commande)]
	[TagTParam(TypeParam.String)]
	FormatCodeEnteteCde,
	#endregion

	#region Option de la gestion des commandes
	[ComponentModel.Description("Autoriser la modification de commandes")]
	[TagTImp(TImp.Commande)]
	[TagTParam(TypeParam.Boolean)]
	ModifCde,
	
	[ComponentModel.Description("Tenir compte de la date de réception prévisionnelle pour rechercher le modèle")]
	[TagTImp(TImp.Commande)]
	[TagTParam(TypeParam.Boolean)]
	CritModCde,
	
	/// <summary>
	/// MagasinRensaren covers eleven kinds, including Client. It leaves out Disponibilite and
	/// DescriptionInternet, which RefMagasin includes.
	/// </summary>
	[ComponentModel.Description("Codage du magasin identique")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.Transfert | TImp.Solde | TImp.Reservation | TImp.Client)]
	[TagTParam(TypeParam.Boolean)]
	MagasinRensaren,

	/// <summary>
	/// CodeNiv1 to CodeNiv4 and CodeTaille (64 to 68) share a twelve-kind set with no Client or
	/// ChequeCad.
	/// </summary>
	[ComponentModel.Description("Code <Niv1>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CodeNiv1,
	
	[ComponentModel.Description("Code <Niv2>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CodeNiv2,
	
	[ComponentModel.Description("Code <Niv3>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CodeNiv3,
	
	[ComponentModel.Description("Code <Niv4>")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CodeNiv4,
	
	[ComponentModel.Description("Code Taille")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CodeTaille,
	
	/// <summary>
	/// RechTaille uses the CodeTaille set minus Modele.
	/// </summary>
	[ComponentModel.Description("Recherche Taille")]
	[TagTImp(TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Inventaire | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	RechTaille,
	
	[ComponentModel.Description("Ne pas contrôler la clé marque")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CrontroleMarque,

	[ComponentModel.Description("Ne pas contrôler la clé taille")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.Boolean)]
	CrontroleTaille,

	/// <summary>
	/// Qte_Ann (72) is a Boolean tagged for Commande only.
	/// </summary>
	[ComponentModel.Description("Les quantités en commandes sont des annulations")]
	[TagTImp(TImp.Commande)]
	[TagTParam(TypeParam.Boolean)]
	Qte_Ann,

	[ComponentModel.Description("Auto Mapping RFS")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	AutoRFS,

	/// <summary>
	/// MvtRp (74) is tagged for Reception only. MvtRpBon (82) is the other Reception-only option
	/// and uses the Bon kind.
	/// </summary>
	[ComponentModel.Description("Le bon est une réception prévisionnelle")]
	[TagTImp(TImp.Reception)]
	[TagTParam(TypeParam.Boolean)]
	MvtRp,

	/// <summary>
	/// PrixSup and ForceLeBonDeChangementDePrix (75, 78) are the two options tagged for
	/// ChangementPrix alone.
	/// </summary>
	[ComponentModel.Description("Prix de vente supérieur seulement")]
	[TagTImp(TImp.ChangementPrix)]
	[TagTParam(TypeParam.Boolean)]
	PrixSup,

	/// <summary>
	/// AnnuleEntCde and AnnuleLigCde (76, 77) hold text rather than flags and are tagged for
	/// Commande only.
	/// </summary>
	[ComponentModel.Description("Pointeur d'annulation de commande")]
	[TagTImp(TImp.Commande)]
	[TagTParam(TypeParam.String)]
	AnnuleEntCde,

	[ComponentModel.Description("Pointeur d'annulation de ligne commande")]
	[TagTImp(TImp.Commande)]
	[TagTParam(TypeParam.String)]
	AnnuleLigCde,

	[ComponentModel.Description("Force le changement de prix")]
	[TagTImp(TImp.ChangementPrix)]
	[TagTParam(TypeParam.Boolean)]
	ForceLeBonDeChangementDePrix,
	
	[ComponentModel.Description("Le Tag de ligne est le numéro de la ligne")]
	[TagTImp(TImp.Commande)]
	[TagTParam(TypeParam.Boolean)]
	NumTagLigne,
	
	/// <summary>
	/// IgnoreCRLF is a Boolean tagged for every import kind.
	/// </summary>
	[ComponentModel.Description("Ignore CR LF dans le fichier EDI")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.Boolean)]
	IgnoreCRLF,

	/// <summary>
	/// SepRFS holds text and uses the same eleven-kind set as RFSRensaren.
	/// </summary>
	[ComponentModel.Description("Séparateur de mappage de RFS")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Vente | TImp.Transfert | TImp.Solde | TImp.Disponibilite | TImp.DescriptionInternet | TImp.Reservation)]
	[TagTParam(TypeParam.String)]
	SepRFS,

	/// <summary>
	/// MvtRpBon is the only option with the Bon parameter kind.
	/// </summary>
	[ComponentModel.Description("Type de bon de mouvement")]
	[TagTImp(TImp.Reception)]
	[TagTParam(TypeParam.Bon)]
	MvtRpBon,

	[ComponentModel.Description("Photo WebService centrale allemande jalrelix")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	PhotoJalrelix,

	/// <summary>
	/// AutoGencod and DebutGencod (84, 85) are a Boolean and a String, both tagged for Modele only.
	/// </summary>
	[ComponentModel.Description("Auto-création de gencod, s'ils ne sont pas définis")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	AutoGencod,
	
	[ComponentModel.Description("début du gencod pour l'auto création")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.String)]
	DebutGencod,

	/// <summary>
	/// PASurTTC (86) is a Boolean. P100Pa right after it is an Entier, one of only two whole-number
	/// options. Both are tagged for Modele.
	/// </summary>
	[ComponentModel.Description("Calcul le prix d'achat HT en fonction du PV TTC (prix stocké dans la colonne du PCF)")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	PASurTTC,

	[ComponentModel.Description("Pourcentage de PV HT pour calculer le PA HT")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Entier)]
	P100Pa,

	/// <summary>
	/// TagCle is the only option tagged with TImp.AcquittementCde.
	/// </summary>
	[ComponentModel.Description("Calcul d'une clé sur le tag")]
	[TagTImp(TImp.Commande | TImp.Reception | TImp.RecCde | TImp.Transfert | TImp.AcquittementCde)]
	[TagTParam(TypeParam.Boolean)]
	TagCle,

	[ComponentModel.Description("Ne pas modifier ou créer de grille de taille")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	CreerGrille,

	/// <summary>
	/// AutoCreationCategorie, AutoCreationCollection and AutoCreationMarque (90 to 92) are
	/// Modele-only Booleans.
	/// </summary>
	[ComponentModel.Description("Création automatique des catégories")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	AutoCreationCategorie,
	
	[ComponentModel.Description("Création automatique des collections")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	AutoCreationCollection,
	
	[ComponentModel.Description("Mappage automatique des marques")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	AutoCreationMarque,
	#endregion

	#region Divers.
	/// <summary>
	/// NoModifEmail is tagged for Client only.
	/// </summary>
	[ComponentModel.Description("Ne pas modifier l'E-mail")]
	[TagTImp(TImp.Client)]
	[TagTParam(TypeParam.Boolean)]
	NoModifEmail,

	/// <summary>
	/// NoCloture is the only option tagged with TImp.Bons.
	/// </summary>
	[ComponentModel.Description("Ne pas clôturer les bons après l'importation")]
	[TagTImp(TImp.Bons)]
	[TagTParam(TypeParam.Boolean)]
	NoCloture,
	
	/// <summary>
	/// ChangementMonnaisPA and Inversermonnaies share a six-kind set: Modele, Commande, Reception,
	/// RecCde, ChangementPrix and Transfert.
	/// </summary>
	[ComponentModel.Description("Force le changement de monnaies seulement sur le PA")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert)]
	[TagTParam(TypeParam.Boolean)]
	ChangementMonnaisPA,

	[ComponentModel.Description("Inverser le sens des monnaies")]
	[TagTImp(TImp.Modele | TImp.Commande | TImp.Reception | TImp.RecCde | TImp.ChangementPrix | TImp.Transfert)]
	[TagTParam(TypeParam.Boolean)]
	Inversermonnaies,

	[ComponentModel.Description("Ne pas déplacer le gencod")]
	[TagTImp(TImp.Modele)]
	[TagTParam(TypeParam.Boolean)]
	NotCodeMove,

	/// <summary>
	/// AutoTransaction (98) is tagged for Commande and Reception only.
	/// </summary>
	[ComponentModel.Description("Auto transaction")]
	[TagTImp(TImp.Commande | TImp.Reception)]
	[TagTParam(TypeParam.Boolean)]
	AutoTransaction,
	/// <summary>
	/// IMPORT is the last member, value 99, so a member appended after it takes 100. It is tagged
	/// for every import kind with the Separateur parameter kind.
	/// </summary>
	[ComponentModel.Description("Importer")]
	[TagTImp(TImp.All)]
	[TagTParam(TypeParam.Separateur)]
	IMPORT,
	#endregion
	}

	/// <summary>
	/// Liste les différents boutons de paramétrage.
	/// </summary>
	public enum TBouton : int {
		/// <summary>
		/// Aucun is 0, so default(TBouton) is Aucun. The members after it count up from 1.
		/// </summary>
		Aucun = 0,
		Arrondi,
		Ref_Marque,
		Ref_Collection,
		Ref_Magasin,
		Ref_Saison,
		Ref_Sous_Famille,
		Ref_Categorie1,
		Ref_Categorie2,
		Ref_Categorie3,
		Ref_Categorie4,
		/// <summary>
		/// ParamEDI is the last member, value 11. Appending after it keeps every existing number.
		/// </summary>
		ParamEDI,
	}

	/// <summary>
	/// Liste les types de bons d'importation.
	/// </summary>
	public enum TBonMvt : int {
		/// <summary>
		/// These values are explicit, so reordering the members changes no number. A new member
		/// needs its own value, because the compiler accepts a duplicate value and then two names
		/// share one number.
		/// </summary>
		[ComponentModel.Description("Livraison directe")]
		LD = 0,
		[ComponentModel.Description("Réception prévisionnelle")]
		RP = 1,
		[ComponentModel.Description("Ajustement sur erreur")]
		AE = 2,
		[ComponentModel.Description("Retour fournisseur")]
		RF = 3,
		[ComponentModel.Description("Ajustement stock fixe")]
		SF = 4,
	}
	
	/// <summary>
	/// Liste les types de formats de dates.
	/// </summary>
	public enum TDate : int {
		/// <summary>
		/// Standard is 0, so default(TDate) is Standard.
		/// </summary>
		[ComponentModel.Description("Date du systéme")]
		Standard,
		[ComponentModel.Description("Format de Date AAAAMMDD")]
		YYYYMMDD,
		/// <summary>
		/// Identifiers cannot contain hyphens, so the underscore stands where the label shows a
		/// dash.
		/// </summary>
		[ComponentModel.Description("Format de Date AAAA-MM-DD")]
		YYYY_MM_DD,
		/// <summary>
		/// YYMMDD (3) is the two-digit-year format and the last TDate value.
		/// </summary>
		[ComponentModel.Description("Format de Date AAMMDD")]
		YYMMDD,
	}

	/// <summary>
	/// Liste les états activé / désactivé.
	/// </summary>
	public enum TBool : int {
		/// <summary>
		/// False and True are legal identifiers because the C# keywords are lowercase.
		/// (int)TBool.False is 0, (int)TBool.True is 1, and default(TBool) is False.
		/// </summary>
		[ComponentModel.Description("Désactivé")]
		False,
		[ComponentModel.Description("Activé")]
		True,
	}

	/// <summary>
	/// Liste les types de codages pour la lecture et enregistrement de fichier.
	/// </summary>
	public enum TEncoding : int {
		/// <summary>
		/// The member names match the static properties of System.Text.Encoding: Default, ASCII,
		/// BigEndianUnicode, Unicode, UTF32, UTF7 and UTF8. Default is 0 and therefore also
		/// default(TEncoding).
		/// </summary>
		[ComponentModel.Description("Défaut (Code pasge ASCII du systéme actuel)")]
		Default,
		[ComponentModel.Description("ASCII")]
		ASCII,
		[ComponentModel.Description("BigEndianUnicode")]
		BigEndianUnicode,
		[ComponentModel.Description("Unicode")]
		Unicode,
		[ComponentModel.Description("UTF32")]
		UTF32,
		[ComponentModel.Description("UTF7")]
		UTF7,
		/// <summary>
		/// UTF8 is the last member, value 6.
		/// </summary>
		[ComponentModel.Description("UTF8")]
		UTF8
	}
}
