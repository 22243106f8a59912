/*
 * Defines the channels that application events are logged under. Each member carries a French
 * display label through DescriptionAttribute, and the values run from 0 to 21 with no gaps, so
 * each channel maps to exactly one integer.
 */
using System.ComponentModel;

namespace RepGestionBase.Utilitaire
{
	/// <summary>Log channels per type of event.</summary>
	public enum TypeLogApplicatif
	{
		/// <summary>
		/// Zero is the enum's default value, so an unassigned channel reads as Inconnue.
		/// </summary>
		[Description("Inconnue")]												Inconnue						= 0,
		[Description("Mise à jour des ventes")]									MajVente						= 1,
		[Description("Ventes")]													Vente						  = 2,
		/// <summary>
		/// The label here names a protected action rather than a login, so code that shows the
		/// description displays that wording.
		/// </summary>
		[Description("Action protégée")]										Login							= 3,
		[Description("Mise à jour fichier inventaire")]							InvBar							= 4,
		[Description("Mise à jour fichier transfert")]							InvTra							= 5,
		[Description("Mise à jour fichier réception")]							InvRec							= 6,
		[Description("Mise à jour fichier retour fournisseur")]					InvRet							= 7,
		[Description("Mise à jour fichier changement de prix")]					InvChg							= 8,
		[Description("Maintenance Système")]									SystemMaintenance				= 9,
		[Description("Importation")]											Importation						= 10,
		[Description("Mise à jour des transferts")]								MajTransfert					= 11,
		[Description("Recherche des prix pour un article récepteur")]			ArticleRGuessPrice				= 12,
		[Description("Conversion de CI en commande")]							ConvertCItoCommande				= 13,
		[Description("Remises arrières")]										RemiseArriere					= 14,
		[Description("Préparations d'impressions")]								PrepasImpressions				= 15,
		[Description("Travaux de fin de saisons")]								TravauxFinSaisons				= 16,
		[Description("Importation du schéma de réplication")]					ImportSchemaRep					= 17,
		[Description("Modification massive de clients")]						ModifMassClient					= 18,
		[Description("Localisation de villes")]									LocalisationVilles				= 19,
		[Description("Transferts automatiques")]								TransfertsAuto					= 20,
		/// <summary>
		/// The trailing comma is legal C#, so a new channel numbered 22 can be added after it.
		/// </summary>
		[Description("Facturation automatique")]								FacturesAuto					= 21,
	}
}
