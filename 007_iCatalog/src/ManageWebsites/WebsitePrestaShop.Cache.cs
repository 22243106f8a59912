using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using LienSGBDM;
using piu_iCatalog.PrestaShop;
using RepGestionSQL;

namespace iCatalog.ManageWebsites
{
	public partial class WebsitePrestaShop
	{
		private partial class CurrentPrestaCache
		{
			/// <summary>
			/// Reads from the shop's web service what the settings choose from (languages, currencies, order states, stock movement
			/// reasons, taxes, categories) and the shop's version, and the local tax groups; a refused key or an unreachable shop
			/// gives its state instead.
			/// </summary>
			public PrestaShopCacheState Load()
			{
				try
				{
					XmlDocument langues = PrestaShopWebService.Demande(URL, KEY, "GET", "languages?display=full");
					Version = PrestaShopWebService.VersionDuSite(langues);
					Langs = new Dictionary<string, string>();
					foreach (XmlElement e in PrestaShopWebService.Elements(langues))
						Langs[PrestaShopWebService.Valeur(e, "id")] = PrestaShopWebService.Valeur(e, "name");
					Currencies = PrestaShopWebService.Lister(URL, KEY, "currencies", "name");
					OrderStates = PrestaShopWebService.Lister(URL, KEY, "order_states", "name");
					OrderImportStates = new Dictionary<string, string>(OrderStates);
					StockMvtReasons = PrestaShopWebService.Lister(URL, KEY, "stock_movement_reasons", "name");
					Taxes = PrestaShopWebService.Lister(URL, KEY, "taxes", "name");
					Categories = PrestaShopWebService.Lister(URL, KEY, "categories", "name");
				}
				catch (WebException e)
				{
					HttpWebResponse r = e.Response as HttpWebResponse;
					return r == null ? PrestaShopCacheState.Unreachable : r.StatusCode == HttpStatusCode.Unauthorized ? PrestaShopCacheState.Unauthorized : PrestaShopCacheState.BadAnswer;
				}
				catch (XmlException)
				{
					return PrestaShopCacheState.BadAnswer;
				}
				List<LibKey> taxes = new List<LibKey>();
				SqlParametres.Lire(SGBDM.ListeConnexions, null, "SELECT no_groupe_taxe, libelle FROM groupe_taxe WHERE quarantaine = 0 ORDER BY no_groupe_taxe",
					R => taxes.Add(new LibKey(SqlParametres.Texte(R, 0), SqlParametres.Texte(R, 1))));
				RensarenTaxes = taxes;
				return PrestaShopCacheState.Ok;
			}
		}

		/// <summary>The choices of the shop's lists come from the cache; with no cache the lists are empty.</summary>
		private void LoadPrestaShopCache()
		{
			CurrentPrestaCache cache = _CurrentCache ?? new CurrentPrestaCache();
			avComboBoxMapLang.Values = cache.Langs;
			avComboBoxMapCurrency.Values = cache.Currencies;
			avComboBoxMapSMR.Values = cache.StockMvtReasons;
			avComboBoxMapImportState.Values = cache.OrderStates;
			avComboBoxMapToImportState.Values = cache.OrderImportStates;
			avComboBoxCategories.Values = cache.Categories;
			prestaTaxesList.Values = cache.Taxes;
		}
	}
}
