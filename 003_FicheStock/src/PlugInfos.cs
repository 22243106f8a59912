/*
 * Declares the stock-analysis plugin to the generic plugin host by overriding three hooks: a
 * display name, a priority value and the list of entries to expose. GetEntries does nearly all the
 * work. It builds translated menu paths, then returns one array that mixes menu commands, tabs
 * added to existing forms and model-selection actions. Each entry pairs a form type with one or
 * two CSTRights constants that gate it. Menu paths are plain strings with levels separated by "|",
 * so the order of concatenation decides where an entry appears.
 */
#pragma warning disable IDE1006 // Styles de nommage

using PlugIns;

using AvForm;
using FicheStock.Masse;
using IOLicence;
using LoadResources;

namespace FicheStock
{
    /// <summary>
    /// Declaration du plugin pour acces depuis le menu generique
    /// </summary>
    public class PlugInfos : Plugin
    {
		/// <summary>
		/// Méthode GetName. 
		/// </summary>
		protected override string GetName()
        {
            // Returned as a literal rather than passed through LoadPack.Translate like the menu
            // labels below, so the plugin name is the same in every language.
            return "Analyses";
        }

		/// <summary>
		/// Méthode GetEntries. 
		/// </summary>
		protected override PluginEntry[] GetEntries() 
		{
			// Each level is translated on its own and the "|" separator is appended outside the
			// Translate call, so translations never have to contain the separator. Appending a
			// translated child such as "&Fiche Stock" gives a two-level path under the translated
			// "&Analyses" root. The same prefix also starts the first argument of the Editions
			// photos entry.
			string _sMenuRacine = LoadPack.Translate("&Analyses") + "|";

			// Not used alone: it is joined with the robot prefix below to build a deeper path.
			string _sMenuUtilitaires = LoadPack.Translate("&Base de travail") + "|";
		
			// Appended after the work-base prefix, so the "Modification modèles" entry sits three
			// levels deep: work base, then robots, then the command. The Corbeille entry instead
			// translates the whole "&Utilitaires|&Corbeille" string in one call, so there the
			// translation itself must keep the "|".
			string _sMenuRobot = LoadPack.Translate("&Robots de modification de masse") + "|";

			// The array holds 23 entries: six menu commands, fifteen tabs and two model-selection
			// actions. FSMere and ModificationMassif are each registered both as a menu command
			// and as a model action. Fourteen tabs target the "conteneurTabForm1" container of the
			// form named by TabFicheStock's full type name, and one targets "vTabControlMain" on
			// ParamModeleModif. Tabs are addressed by these strings, so the strings must stay in
			// step with the control names and host classes. Every tab passes "-" as its third
			// argument except Reception, which passes "Reception". Analyses is the only tab gated
			// by STOCK_AnalysesOnly instead of STOCK_AnodinOnly.
			return new PluginEntry[]
			            {
                        new PluginMenuEntry ("",
                                             _sMenuRacine + LoadPack.Translate("&Fiche Stock"),
                                             "fstock",
                                             typeof(FSMere),
                                             CSTRights.STOCK_Analyses_Stocks, CSTRights.STOCK_Photos
                                            ),
			            new PluginMenuEntry ("",            
  			                                 _sMenuRacine + LoadPack.Translate("Anomalies de &stock"),
                                             "fstockerreur",
                                             typeof(FicheNegatif),
                                             CSTRights.STOCK_Analyses_Stocks, CSTRights.STOCK_Photos
                                            ),
                        new PluginMenuEntry ("",
                                             _sMenuRacine + LoadPack.Translate("Fiche photos"),
                                             "fstockphoto",
                                             typeof(FichePhoto),
                                             CSTRights.STOCK_Analyses_Stocks, CSTRights.STOCK_Photos
                                            ),

						new PluginMenuEntry(LoadPack.Translate("&Utilitaires|Mini &Photos"),
                                             LoadPack.Translate("&Utilitaires|&Corbeille"),
                                             "empty_trash",
                                             typeof(Corbeille),
                                             CSTRights.STOCK_EditionsPhotos, CSTRights.STOCK_EditionsPhotos
                                            ),

                        new PluginMenuEntry (_sMenuRacine + LoadPack.Translate("&Gestionnaire d'analyses"),
                                             _sMenuRacine + LoadPack.Translate("Editions &photos"),
                                             typeof(FicheStock.FichesPhoto.EditionsPhotoMenu),
                                             true,
                                             CSTRights.STOCK_EditionsPhotos
                                             ),

			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(GeneralMagasin),
                                                    CSTRights.STOCK_AnodinOnly
											  ),
		  	            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(Detail),
                                                    CSTRights.STOCK_AnodinOnly
											  ),
			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(Commande),
                                                    CSTRights.STOCK_AnodinOnly
											  ),
			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"Reception",
													typeof(Reception),
                                                    CSTRights.STOCK_AnodinOnly
											  ),
			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(CodeArticle),
                                                    CSTRights.STOCK_AnodinOnly
                                              ),
			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(Vente),
                                                    CSTRights.STOCK_AnodinOnly
											  ),
			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(PrixSolde),
                                                    CSTRights.STOCK_AnodinOnly
											  ),
			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(MagasinCrit),
                                                    CSTRights.STOCK_AnodinOnly
											  ),
			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(Ecoulement),
                                                    CSTRights.STOCK_AnodinOnly
											  ),
			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(Lots),
                                                    CSTRights.STOCK_AnodinOnly
											  ),
			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(VieDuProduit),
                                                    CSTRights.STOCK_AnodinOnly
											  ),
			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(Analyses),
                                                    CSTRights.STOCK_AnalysesOnly
											  ),
			            new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(FicheModeles),
                                                    CSTRights.STOCK_AnodinOnly
											  ),
			            new PluginSelectModele    (LoadPack.Translate("Modification massive des modèles"),
													typeof(ModificationMassif),
                                                    CSTRights.STOCK_Photos
											  ),
			            new PluginSelectModele    (LoadPack.Translate("Fiche Stock"),
												    typeof(FSMere),
                                                    CSTRights.STOCK_Analyses_Stocks, CSTRights.STOCK_Photos
											  ),		
						new PluginMenuEntry      ("",
                                                    _sMenuUtilitaires + _sMenuRobot + LoadPack.Translate("Modification modèles"),
                                                    "",
												    typeof(ModificationMassif),
                                                    CSTRights.STOCK_Photos 
											  ), 
						new PluginWindowsAddonTab   (typeof(TabFicheStock).ToString(),
													"conteneurTabForm1",
													"-",
													typeof(VisioCdesClient),
                                                    CSTRights.STOCK_AnodinOnly 
											  ), 
						new PluginWindowsAddonTab   (typeof(ParamModeleModif).ToString(), 
                                                     "vTabControlMain", 
                                                     "-", 
                                                     typeof(Modele.TabFormPhoto),
                                                     CSTRights.STOCK_AnodinOnly)
											 };
		}

		/// <summary>
		/// Méthode GetPriority. 
		/// </summary>
		protected override int GetPriority() {return 300;}
	}
}
