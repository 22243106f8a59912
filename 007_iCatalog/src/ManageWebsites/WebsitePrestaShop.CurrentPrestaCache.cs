/*
 * Holds cached lookup data inside the enclosing website record: a URL and a KEY string, a version
 * that starts at 1.4, a list of number/label pairs, and string-to-string maps for languages,
 * currencies, stock movement reasons, taxes, order states, import states and categories. The class
 * is private and nested, so only the enclosing class can reach it.
 */
using System;
using System.Collections.Generic;

namespace iCatalog.ManageWebsites
{
	public partial class WebsitePrestaShop : TemplateRecord.RecordSQLObject
	{
		#region Caches

		private partial class CurrentPrestaCache
		{
			public string URL;
			public string KEY;

			public class LibKey
			{
				public string no;
				public string libelle;

				public LibKey(string no, string lib)
				{
					this.no = no;
					this.libelle = lib;
				}

				/// <summary>
				/// Returning the label means that controls which display items through ToString
				/// show the label, not the number.
				/// </summary>
				public override string ToString()
				{
					return this.libelle;
				}
			}

			public Version Version = new Version("1.4");

			public List<LibKey> RensarenTaxes = new List<LibKey>();

			public Dictionary<string, string> Langs = new Dictionary<string, string>();
			public Dictionary<string, string> Currencies = new Dictionary<string, string>();
			public Dictionary<string, string> StockMvtReasons = new Dictionary<string, string>();
			public Dictionary<string, string> Taxes = new Dictionary<string, string>();
			public Dictionary<string, string> OrderStates = new Dictionary<string, string>();
			public Dictionary<string, string> OrderImportStates = new Dictionary<string, string>();
			public Dictionary<string, string> Categories = new Dictionary<string, string>();
		}
		#endregion

		#region MajListeWebSites

        private delegate void GetCodeFromControlCallBack(string no);

        #endregion
    }
}
