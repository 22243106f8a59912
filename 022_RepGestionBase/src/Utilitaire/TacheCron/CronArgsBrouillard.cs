/*
 * XML-serializable arguments for the scheduled Brouillard de caisse report. They hold report
 * output options, a flag set of document parts, filter XML and a day-sheet switch that defaults to
 * false.
 */
using System;
using System.Xml.Serialization;

using LoadResources;
using RepCommon;
using System.ComponentModel;
using VReport;
using TemplateObjet;
using logger;

namespace RepGestionBase.Utilitaire.TacheCron
{
	public class CronArgsBrouillard : SerializableXml<CronArgsBrouillard>
	{
		/// <summary>
		/// Each member is a distinct power of two, so options combine bitwise and Rien means none.
		/// The default Details | ZA4 equals 6.
		/// </summary>
		[Flags]
		public enum BrouillardOptions
		{
			Rien = 0,
			[Description("Détails client")]
			Client = 1,
			[Description("Détails brouillard")]
			Details = 2,
			[Description("Z de caisse A4")]
			ZA4 = 4,
			[Description("Détail vendeurs")]
			Vendeurs = 8,
			[Description("Document comptable")]
			Comptable = 16,
			[Description("Grouper les caisses sur le document comptable")]
			GroupCaisseOnComptable = 32,
			[Description("Remise en banque")]
			RemiseBanque = 64,
			[Description("Avoir, Acompte et Arrhes émis")]
			Bons = 128,
			[Description("Remise des espèces")]
			RemiseEs = 256,
			[Description("Mode Ticket")]
			ModeTicket = 512,
			[Description("Cumuler les Z en un seul")]
			CumuleZ = 1024
		}

		public CronArgsBrouillard()
		{
			// ReportOptions already exists here because field initializers run before the
			// constructor body. The {y}-{m}-{d}-{h}-{i} tokens are left in the name as written.
			ReportOptions.Name = LoadPack.ProductName+"-"+LoadPack.Translate("Brouillard de caisse")+"-{y}-{m}-{d}-{h}-{i}";
		}

		public CronArgsReport ReportOptions = new CronArgsReport();
		public BrouillardOptions Options = CronArgsBrouillard.BrouillardOptions.Details | CronArgsBrouillard.BrouillardOptions.ZA4;
		public string XMLFilters = "";
		public bool FeuilleJournee;
	}
}
