using RepClient;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.ComponentModel;
using System.Transactions;
using TemplateObjet;
using TemplateObjet.API;
using Npgsql;
using LienSGBDM;

namespace norteRo.Metier.Mouvement
{
	/// <summary>
	/// Accès aux tables des mouvements
	/// </summary>
	public partial class MetierMvt : CMetier, IOptionOArondi
	{
		public enum CloneType
		{
			/// <summary>
			/// Annule is 0, so it is also the value of an uninitialised CloneType.
			/// </summary>
			Annule = 0,
			CollectionMagasin = 1,
			Brouillon = 2
		};
		/// <summary>
		/// Sens des mouvements
		/// </summary>
		public enum SensMvt
		{
			/// <summary>
			/// sens entrée
			/// </summary>
			Credit = 1,
			/// <summary>
			/// sens de sortie
			/// </summary>
			Debit = -1,
			/// <summary>
			/// Sans impact en stock
			/// </summary>
			Aucun = 0
		}
		/// <summary>
		/// Enuméré des types d'opération
		/// </summary>
		public enum TypeUniversalMvt
		{
			/// <summary>
			/// Codes are grouped by their upper bits: 0x1xxx receptions and their adjustments,
			/// 0x2xxx stock adjustments and returns, 0x4xxx price changes, 0x8xxx labels, 0x10000
			/// orders, 0x200000 internal orders, 0x400000 sent transfers, 0x800000 received
			/// transfers, 0xA0..0xF1 prefixes the remaining families.
			/// </summary>
			Aucun = 0,
			/// <summary>
			/// RECEPTION COMPLETE DU COLLECTIONS sans commande
			/// </summary>
			[Description("LD = Réception directe de saison")]
			LD = 0x00001001,
			/// <summary>
			/// RECEPTION COMPLETE DU COLLECTIONS avec commande
			/// </summary>
			[Description("LC = Réception sur commande de saison")]
			LC = 0x00001002,
			/// <summary>
			/// RECEPTION PARTIELLE DU COLLECTIONS avec import via code barre
			/// </summary>
			[Description("LB = Réception de saison par codes barres")]
			LB = 0x00001003,
			/// <summary>
			/// RECEPTION PARTIELLE DU COLLECTIONS sans commande avec import via code barre
			/// </summary>
			[Description("LBD = Réception directe de saison par cb")]
			LBD = 0x0000100b,
			/// <summary>
			/// RECEPTION PARTIELLE DU COLLECTIONS avec commande avec import via code barre
			/// </summary>
			[Description("LBC = Réception sur commande de saison par cb")]
			LBC = 0x0000100c,
			/// <summary>
			/// Réception de saison sur commandes de réassort
			/// </summary>
			[Description("RLC = Réception sur commandes de réassort")]
			RLC = 0x0000100d,
			/// <summary>
			/// Ajustement de bon de réception par l'utilisateur
			/// </summary>
			[Description("ABU = Ajustement de bon de réception par l'utilisateur")]
			ABU = 0x0000103f,
			/// <summary>
			/// RECEPTION COMPLETE DU REASSORT sans commande
			/// </summary>
			[Description("RLD = Réception directe de réassort")]
			RLD = 0x00001040,
			/// <summary>
			/// RECEPTION PARTIELLE DU REASSORT avec import via code barre
			/// </summary>
			[Description("RLB = Réception de réassort par codes barres")]
			RLB = 0x00001042,
			/// <summary>
			/// RECEPTION PARTIELLE DU REASSORT sans commande avec import via code barre
			/// </summary>
			[Description("RBD = Réception directe de réassort par cb")]
			RBD = 0x00001043,
			/// <summary>
			/// RECEPTION PARTIELLE DU REASSORT avec commande avec import via code barre
			/// </summary>
			[Description("RBC = Réception sur commande de réassort par cb")]
			RBC = 0x00001044,
			/// <summary>
			/// Ajustement de bon de réception par l'utilisateur
			/// </summary>
			[Description("ARU = Ajustement de bon de réassort par l'utilisateur")]
			ARU = 0x0000107f,
			/// <summary>
			/// AJUSTEMENT PLUS/MOINS
			///  / issue d’une sortie sur un transfert refusé
			/// </summary>
			[Description("AT = Ajustement sur transferts")]
			AT = 0x00001080,
			/// <summary>
			/// AJUSTEMENT PLUS/MOINS issue d’une erreur de saisie informatique
			/// </summary>
			[Description("AE = Ajustement sur erreurs")]
			AE = 0x00002082,
			/// <summary>
			/// AJUSTEMENT PLUS/MOINS issue d’un inventaire tournant
			/// </summary>
			[Description("AI = Ajustement sur inventaires")]
			AI = 0x00002083,
			/// <summary>
			/// AJUSTEMENT PLUS/MOINS ISSUE D’UNE VENTE
			/// </summary>
			[Description("AV = Ajustement sur les ventes")]
			AV = 0x00002084,
			/// <summary>
			/// RETOUR FOURNISSEUR SANS CODES BARRES
			/// </summary>
			[Description("RF = Retour fournisseur")]
			RF = 0x00002085,
			/// <summary>
			/// RETOUR FOURNISSEUR AVEC CODES BARRES
			/// </summary>
			[Description("RB = Retour fournisseur par codes barres")]
			RB = 0x00002086,
			/// <summary>
			/// AJUSTEMENT PLUS/MOINS PAR CODES BARRES
			/// </summary>
			[Description("ABE = Ajustement par codes barres")]
			ABE = 0x00002087,
			/// <summary>
			/// AJUSTEMENT PLUS
			/// </summary>
			[Description("RS = Reprise de stock")]
			RS = 0x00002088,
			/// <summary>
			/// AJUSTEMENT A VALEUR ZERO
			/// </summary>
			[Description("AN = Ajustement sur stocks négatifs")]
			AN = 0x00002089,
			/// <summary>
			/// Création en lot des lots
			/// </summary>
			[Description("LOT = Transfert des modèles dans les lots")]
			LOT = 0x0000208A,
			/// <summary>
			/// éclatement en lot des lots en leur modèle
			/// </summary>
			[Description("ECL = Éclatement des lots vers leur modèle d'origine")]
			ECL = 0x0000208B,
			/// <summary>
			/// Retour fournisseur des défectueux
			/// </summary>
			[Description("RFD = Retour fournisseur des défectueux")]
			RFD = 0x0000208C,
			/// <summary>
			/// Bon de destruction de défectueux
			/// </summary>
			[Description("BDD = Bon pour destruction de défectueux")]
			BDD = 0x0000208D,
			/// <summary>
			/// Remploie un ajustement d'un ajustement
			/// </summary>
			[Description("AAU = Ajustement d'un ajustement par l'utilisateur")]
			AAU = 0x000020FF,
			/// <summary>
			/// CHANGEMENT DE PRIX
			/// </summary>
			[Description("CP = Changement de prix")]
			CP = 0x00004100,
			/// <summary>
			/// CHANGEMENT DE PRIX transforme une price list en tarification
			/// </summary>
			[Description("CT = Création de modèles avec tarification")]
			CT = 0x00004101,
			/// <summary>
			/// commande d'étiquettes soldes
			/// </summary>
			[Description("PS = Demande d'étiquettes de soldes")]
			PS = 0x00008102,
			[Description("ET = Demande d'étiquettes")]
			ET = 0x00008103,
			/// <summary>
			/// Commande à editer à la date prévu // s’il ne peut pas être traité ou quand il est complet il passe à 4
			/// </summary>
			[Description("SCD = Commande de saison")]
			SCD = 0x00010000,
			/// <summary>
			/// Implicit value: the previous member plus one, so SCP, SCA and SCR follow SCD;
			/// inserting a member before them shifts stored codes.
			/// </summary>
			[Description("SCP = Commande de saison annulée partiellement")]
			SCP,
			/// <summary>
			/// Commande complètement annulée
			/// </summary>
			[Description("SCA = Commande de saison annulée")]
			SCA,
			/// <summary>
			/// Commande completement reçue
			/// </summary>
			[Description("SCR = Commande entièrement reçue")]
			SCR,
			/// <summary>
			/// Commande completement reçue et annulée
			/// </summary>
			[Description("SRP = Commande reçue et annulée")]
			SRP = 0x00010004,
			/// <summary>
			/// Commande à editer à la date prévu // s’il ne peut pas être traité ou quand il est complet il passe à 4
			/// </summary>
			[Description("RCD = Commande de réassort")]
			RCD = 0x00010100,
			/// <summary>
			/// Implicit values follow RCD; RRP is set explicitly just after RCR.
			/// </summary>
			[Description("RCP = Commande de réassort annulée partiellement")]
			RCP,
			[Description("RCA = Commande de réassort annulée")]
			RCA,
			/// <summary>
			/// Commande completement reçue
			/// </summary>
			[Description("RCR = Commande de réassort entièrement reçue")]
			RCR,
			/// <summary>
			/// Commande completement reçue et annulée
			/// </summary>
			[Description("RRP = Commande de réassort reçue et annulée")]
			RRP = 0x00010104,
			/// <summary>
			/// Commandes internes entre magasins
			/// </summary>
			[Description("CTR = Commande interne")]
			CommandInterne = 0x00200000,
			/// <summary>
			/// Commandes internes préparées entre magasins
			/// </summary>
			[Description("PTR = Préparation de marchandises de stock")]
			PrepaTra = 0x00200001,
			/// <summary>
			/// Commandes internes entre magasins
			/// </summary>
			[Description("VCT = Commande interne avec vente à un autre magasin")]
			CommandInterneVte = 0x00201000,
			/// <summary>
			/// Commandes internes préparées entre magasins
			/// </summary>
			[Description("VPT = Préparation de marchandises de stock à un autre magasin")]
			PrepaTraVte = 0x00201001,
			[Description("VPR = Préparation de marchandises sur une commande fournisseur")]
			PrepaVteCdeTra = 0x00201101,
			[Description("ETR = Transferts de marchandises")]
			EmissionTra = 0x00400000,
			[Description("VTR = Ventes à un autre magasin")]
			EmissionVteTra = 0x00401000,
			[Description("VCR = Ventes à un autre magasin sur une commande fournisseur")]
			EmissionVteCdeTra = 0x00401101,
			/// <summary>
			/// The FF01 suffix marks automatic correction on the sending side; the receiving side
			/// mirrors it under 0x0080FF01.
			/// </summary>
			[Description("ECA = Correction automatique")]
			EmissionCorrectionAutoTra = 0x0040FF01,
			[Description("ERT = Retour de stock après un VTR (génération d'un avoir)")]
			EmissionRet = 0x00402000,
			/// <summary>
			/// Sending, receiving and wholesale cancellations each end in FFFF; the Description
			/// codes are shared, so the enum value tells them apart.
			/// </summary>
			[Description("AN = Annulation de transfert")]
			AnnulationETra = 0x0040FFFF,
			[Description("RTR = Réceptions de transferts")]
			ReceptionTra = 0x00800000,
			[Description("ATR = Achat à un autre magasin")]
			ReceptionAchTra = 0x00801000,
			[Description("ACR = Achat à un autre magasin sur une commande fournisseur")]
			ReceptionAchCdeTra = 0x00801101,
			[Description("RCA = Correction automatique")]
			ReceptionCorrectionAutoTra = 0x0080FF01,
			[Description("RRT = Retour de stock après un VTR (génération d'un avoir)")]
			ReceptionRet = 0x00802000,
			[Description("AN = Annulation de transfert")]
			AnnulationRTra = 0x0080FFFF,
			[Description("DCG = Devis client")]
			Devis = 0x00A01000,
			[Description("CCG = Commande client")]
			CdeClient = 0x00B01000,
			[Description("RCG = Rétrocession")]
			Retrocession = 0x00C01000,
			[Description("RMR = Retour de marchandises rétrocédées")]
			RetrocessionAvoir = 0x00C02000,
			[Description("VEG = Vente en gros")]
			VteEnGros = 0x00C00001,
			[Description("AN = Annulation de transfert")]
			AnnulationVteEnGros = 0x00C0FFFF,
			[Description("VA = Contrôle et validation des transferts")]
			ControleTra = 0x00F00000,
			[Description("VCI = Contrôle et validation de commande interne")]
			ControleTraCI = 0x00F00001,
			[Description("VRE = Contrôle et validation de réception de stock sur transfert")]
			ControleTraRE = 0x00F00002,
			/// <summary>
			/// Reçiption temporaire
			/// </summary>
			[Description("TRT = réception temporaire n'affecte pas le stock")]
			TmpReception = 0x00F10000,
			// Noms des autres parties pour les mêmes types.
			FACTURE_ACHAT = LD,
			mvtTransfertSortieEnMagasin = EmissionTra,
			mvtTransfertEntreeEnMagasin = ReceptionTra,
			mvtTransfertEntreeDepot = ReceptionAchTra,
			mvtEntreeDirecteEnDepot = ReceptionAchCdeTra,
			mvtCommandeRemiseAuLieu = CommandInterne,
			mvtCommandeSortieDeLieu = PrepaTra,
			// Types de la facturation des transferts (MetierFacture), tels que soustype les garde : famille << 16 + bas du type, 0xFFFF pour une annulation.
			ReceptionTraAller = ReceptionTra,
			AnnulationEmissionRet = EmissionRet | 0xFFFF,
			SortieInventaireArrivee = ReceptionTra | AI,
		}
		/// <summary>
		/// Enuméré des types d'opération
		/// </summary>
		public enum TypeRealMvt
		{
			/// <summary>
			/// These values match the family prefix bits of TypeUniversalMvt shifted down, e.g.
			/// EmissionTra 0x400000 belongs to EmissionStock 0x40.
			/// </summary>
			Aucune = 0,
			/// <summary>
			/// RECEPTION COMPLETE DU COLLECTIONS // RECEPTION PARTIELLE DU COLLECTIONS avec import via code barre // RECEPTION àl'unité DU COLLECTIONS
			/// </summary>
			[Description("Réceptions fournisseurs")]
			ReceptionFournisseur = 0x01,
			/// <summary>
			/// AJUSTEMENT PLUS/MOINS
			/// </summary>
			[Description("Ajustements de stocks")]
			AjustementStock = 0x02,
			[Description("Changements de tarifications")]
			Tarification = 0x04,
			[Description("Demandes d'étiquettes")]
			Etiquette = 0x08,
			[Description("Commandes fournisseurs")]
			CommandeFournisseur = 0x10,
			[Description("Préparation de transfert ou Commandes internes")]
			CommandeInterne = 0x20,
			[Description("Transferts de marchandises")]
			EmissionStock = 0x40,
			[Description("Réceptions et contrôles de transfert")]
			ReceptionStock = 0x80,
			[Description("Devis clients")]
			Devis = 0xA0,
			[Description("Commandes clients")]
			CommmandeClient = 0xB0,
			[Description("Rétrocession et ventes en gros")]
			VenteClient = 0xC0,
			[Description("Type virtuel")]
			Virtuel = 0xF0,
			[Description("Type temporaire")]
			TmpReception = 0xF1,
			// Noms des autres parties pour les mêmes familles.
			Cde = CommandeFournisseur,
			Livre = ReceptionFournisseur,
			Mvt = AjustementStock,
			Tra_Com = CommandeInterne,
			Preparation = CommandeInterne,
			Transfert = EmissionStock,
			Expedition = EmissionStock,
			Reception = ReceptionStock,
			ReceptionRet = ReceptionStock,
			GMS = VenteClient,
			// Familles des mouvements magasin lus à la validation d'un transfert direct (typeent & NoUseLow : l'octet de TypeRealMvt que typeent garde).
			NoUseLow = 0xFF,
			ReceptionTraMagOkSortieMag = EmissionStock,
			ReceptionManuelle = ReceptionStock,
			ReceptionFacture = ReceptionFournisseur,
			RetourInventaire = AjustementStock,
			ReapproHabilie = CommandeInterne,
			ReceptionTraMagKo = TmpReception,
			// Types des bons d'étiquettes et des listes de bons des autres parties.
			[Description("Atelier")]
			Atelier = 0x100,
			[Description("Vitrine et prix")]
			ViPr = 0x101,
			[Description("Contrôles d'inventaire")]
			ControleInventaire = 0x102,
			[Description("Hors stock")]
			Hault = 0x103,
			[Description("Inventaires à contrôler")]
			AControler = 0x104,
			[Description("Reliquats de transfert")]
			ReliquatTransfert = 0x105,
			[Description("Ventes régularisées")]
			VenteRegularise = 0x106,
			[Description("Ventes administratives")]
			VenteAdmin = 0x107,
			[Description("Achats régularisés")]
			AchatRegularise = 0x108,
			[Description("Ventes sèches")]
			VenteSec = 0x109,
			[Description("Transferts validés par le magasin")]
			TransfertMagValidé = 0x10A,
			[Description("Transferts validés par la boutique")]
			TransfertBoutValidé = 0x10B,
		}
		/// <summary>
		/// Enuméré des types de saisie au niveau du prix
		/// </summary>
		[Flags]
		public enum SaisiePrix
		{
			/// <summary>
			/// Flags enum: Auto, value 0, means no fixed price; the others can be combined.
			/// </summary>
			Auto = 0,
			FixePc = 0x1,
			FixePv = 0x2,
			FixePvDepot = 0x4,
		}
		/// <summary>
		/// Politique de prix pour la boutique
		/// </summary>
		public enum PolitiquePrixBoutique
		{
			[Description("Aucune")]
			Aucune = 0,
			[Description("Force la valeur du prix de vente du dépôt")]
			PvDepot = 1,
		}
		/// <summary>
		/// Politique de calcul du prix de cession
		/// </summary>
		public enum PolitiquePrixCession
		{
			Aucune = 0,
			[Description("Pamp x Coefficient")]
			Pamp = 1,
			[Description("PCF x Coefficient")]
			Pcf = 2,
			[Description("Dernier PA x Coefficient")]
			Pa = 3,
			[Description("Tarifications")]
			Tarification = 4,
			[Description("Prix de vente boutique x Coefficient")]
			Pva = 5,
			/// <summary>
			/// Adding 0x100 to a base policy gives its manual variant, e.g. Pva 5 becomes ManuelPva
			/// 0x105; 0x104 is not defined.
			/// </summary>
			[Description("Manuel (defaut Pamp x Coefficient)")]
			ManuelPamp = 0x101,
			[Description("Manuel (defaut PCF x Coefficient)")]
			ManuelPcf = 0x102,
			[Description("Manuel (defaut PA x Coefficient)")]
			ManuelPa = 0x103,
			[Description("Manuel (Prix de vente boutique x Coefficient)")]
			ManuelPva = 0x105,
		}
	}
}
