/*
 * Registers the catalogue module with the host plugin framework. It gives its name and priority
 * and declares menu entries, tabs grafted into other windows and a model-selection action, each
 * gated by licence rights. It also adds two per-user parameters. Menu locations are paths of
 * translated captions joined by "|". ApplyParams copies the chosen default website into the
 * current user's behaviour settings, which VisioSiteInternetCritere reads when it loads.
 * MsgActionProcess answers the "traiter_commande" message by opening an order-preparation window
 * and later reports, through the callback, whether the order has nothing left to process.
 */
using AvForm;
using AvForm.FormFlottante;
using AvTextBox;
using DesignProgress;
using FicheStock;
using IOLicence;
using iCatalog;
using iCatalog.ManageWebsites;
using iCatalog.PluginsBaseSetup;
using iCatalog.UserInterface;
using iCatalog.WindowsAdded;
using LienSGBDM;
using logger;
using LoadResources;
using PlugIns;
using RepGestionSQL;
using System;
using System.Windows.Forms;
using TemplateObjet.ParamsControl;
using static PlugIns.Plugin;

namespace iCatalog
{
    public class PluginInfos : Plugin
    {
	    protected override string GetName()
	    {
		    return "iCatalog";
	    }


	    protected override int GetPriority()
	    {
            return 7001;
	    }


	    protected override PluginEntry[] GetEntries()
	    {
            // The trailing "|" lets an item caption be appended straight after it, so "Gestion des
            // commandes internet" becomes a child of the sales menu; the separator below is
            // registered on this same prefix.
            string VentesMenuName = LoadResources.LoadPack.Translate("&Ventes") + "|";
            // Two levels deep: translated "&Base de travail" then "&Sites Internet", each followed
            // by "|". The separator further down is placed on the first level only, while the
            // settings items sit one level deeper.
            string ParamMenuName = LoadResources.LoadPack.Translate("&Base de travail") + "|" + LoadResources.LoadPack.Translate("&Sites Internet") + "|";

            // VFormPluginEntry pairs a menu path with the window type to open.
            // PluginWindowsAddonTab pairs a host window identifier and a container name with the
            // control type to insert. PluginSelectModele attaches PublishCritmodDirect to a model
            // selection. Two tabs target FicheStock.ParamModeleModif in different containers. The
            // Internet preview tab builds its host identifier from
            // typeof(TabFicheStock).ToString(), matching the TabFicheStock context that
            // VisioSiteInternetCritere checks for, and it is the only tab not gated by
            // DROIT_INTERNET_STOCK_CNX_READONLY.
            return new PluginEntry[]
            {
                new PluginMenuSeparator(VentesMenuName, new IOLicence.CSTRights[] {CSTRights.DROIT_STRUCTURE_CAN_HANDLE})
                ,new VFormPluginEntry("", VentesMenuName + LoadResources.LoadPack.Translate("Gestion des commandes internet"), "", typeof(UserInterface.ListeCdeInternet), new CSTRights[] { CSTRights.DROIT_INTERNET_COMMANDE_CNX_FULL })
                , new VFormPluginEntry("", VentesMenuName + LoadResources.LoadPack.Translate("Gestion des commentaires internet"), "", typeof(UserInterface.ListeUserRating), new CSTRights[] { CSTRights.DROIT_INTERNET_COMMANDE_CNX_FULL })
                , new VFormPluginEntry("", VentesMenuName + LoadResources.LoadPack.Translate("Gestion des c&olis internet"), "", typeof(UserInterface.SendColis), new CSTRights[] { CSTRights.DROIT_INTERNET_STOCK_MAJ_FULL })

                ,new PluginMenuSeparator(LoadResources.LoadPack.Translate("&Base de travail") + "|", new IOLicence.CSTRights[] {CSTRights.DROIT_INTERNET_CONFIG_MAJ_FULL})
                ,new VFormPluginEntry("", ParamMenuName + LoadResources.LoadPack.Translate("Gestion des &canevas"), "", typeof(TemplatesList), new CSTRights[] { CSTRights.DROIT_INTERNET_CONFIG_MAJ_FULL })
                ,new VFormPluginEntry("", ParamMenuName + LoadResources.LoadPack.Translate("Gestion des sites &Internet"), "", typeof(WebsitesList), new CSTRights[] { CSTRights.DROIT_INTERNET_CONFIG_MAJ_FULL })
                ,new VFormPluginEntry("", ParamMenuName + LoadResources.LoadPack.Translate("Gestion des &transporteurs"), "", typeof(TransporteursList), new CSTRights[] { CSTRights.DROIT_INTERNET_CONFIG_MAJ_FULL })
                ,new VFormPluginEntry("", ParamMenuName + LoadResources.LoadPack.Translate("Publication en masse des &produits"), "", typeof(PublishCritmod), new CSTRights[] { CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY })

                ,new PluginWindowsAddonTab("BaseSetup.ParamCategorie1Modif", "vContainer", "-", "", typeof(Categorie1), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})
                ,new PluginWindowsAddonTab("BaseSetup.ParamCategorie2Modif", "vContainer", "-", "", typeof(Categorie2), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})
                ,new PluginWindowsAddonTab("BaseSetup.ParamCategorie3Modif", "vContainer", "-", "", typeof(Categorie3), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})
                ,new PluginWindowsAddonTab("BaseSetup.ParamCategorie4Modif", "vContainer", "-", "", typeof(Categorie4), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})

                ,new PluginWindowsAddonTab("BaseSetup.ParamNiveau1Modif", "vContainer", "-", "", typeof(Niveau1), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})
                ,new PluginWindowsAddonTab("BaseSetup.ParamNiveau2Modif", "vContainer", "-", "", typeof(Niveau2), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})
                ,new PluginWindowsAddonTab("BaseSetup.ParamNiveau3Modif", "vContainer", "-", "", typeof(Niveau3), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})
                ,new PluginWindowsAddonTab("BaseSetup.ParamNiveau4Modif", "vContainer", "-", "", typeof(Niveau4), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})

                ,new PluginWindowsAddonTab("BaseSetup.ParamMagasinsModif", "vContainer", "-", "", typeof(Magasin), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})

                ,new PluginWindowsAddonTab("BaseSetup.ParamMarquesModif", "vContainer", "-", "", typeof(Marque), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})
                ,new PluginWindowsAddonTab("BaseSetup.ParamRFSRayonModif", "vContainer", "-", "", typeof(Rayon), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})
                ,new PluginWindowsAddonTab("BaseSetup.ParamRFSFamilleModif", "vContainer", "-", "", typeof(Famille), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})
                ,new PluginWindowsAddonTab("BaseSetup.ParamRFSRFSModif", "vContainer", "-", "", typeof(SousFamille), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})
                ,new PluginWindowsAddonTab("BaseSetup.ParamThemesModif", "vContainer", "-", "", typeof(Theme), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})

                ,new PluginWindowsAddonTab("FicheStock.ParamModeleModif", "vContainerInfoComp", "-", "", typeof(Critmod), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})
                ,new PluginWindowsAddonTab("FicheStock.ParamModeleModif", "vContainerModele", "-", "", typeof(Modele), new[] {CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY})

                , new PluginWindowsAddonTab(typeof(TabFicheStock).ToString(), "conteneurTabForm1", "-", typeof(VisioSiteInternetCritere), new[] { CSTRights.DROIT_STRUCTURE_CAN_HANDLE })


                , new PluginSelectModele(LoadPack.Translate("Publication en masse des produits"), typeof(PublishCritmodDirect), new CSTRights[] { CSTRights.DROIT_INTERNET_STOCK_CNX_READONLY })
            };
	    }

        /// <summary>
        /// The base list is filled first. Each category is added before its parameter, and the
        /// parameter's first argument names that category, so "OptionsGeneralesSaisies" and
        /// "OptionsSitesInternet" must stay identical between the paired calls.
        /// </summary>
        public override void SetParamsList(ParamsSet Params)
        {
            base.SetParamsList(Params);

            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsGeneralesSaisies", 1, LoadPack.Translate("Options de saisie par défaut"), ""));
            // Single-choice value with an empty default, stored per user; its key
            // "ParamsWebsiteDefaut" is the one ApplyParams reads back.
            Params.AddParam(new Param("OptionsGeneralesSaisies", "ParamsWebsiteDefaut", LoadPack.Translate("Site Internet par défaut"), ParamType.ChoixUnique, "", ParamLocation.Utilisateur, LoadPack.Translate("Site Internet par défaut")));

            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsSitesInternet", 0, LoadPack.Translate("Options des sites Internet"), ""));
            Params.AddParam(new Param("OptionsSitesInternet", "ParamsShowIPSIndicator", LoadPack.Translate("Indicateur de progression d'envoi"), ParamType.Boolean, true, ParamLocation.Utilisateur, LoadPack.Translate("Cochez pour afficher un indicateur de progression de l'envoi sur les sites internet")));
        }

        /// <summary>
        /// Runs the base handling, then stores the website default as a string; an empty value
        /// reaches the preview tab's site picker as an empty choice.
        /// </summary>
        public override void ApplyParams(IParamsValues ParamsValues)
        {
            base.ApplyParams(ParamsValues);
            
            Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut = ParamsValues.GetString("ParamsWebsiteDefaut");
        }
        
        /// <summary>
        /// Returns true when the message is handled here or by the base class, false otherwise.
        /// args[0] names the action; for "traiter_commande", args[1] is passed to PrepareCde as the
        /// order, and msgWindow is used as owner when it is a Form.
        /// </summary>
        public override bool MsgActionProcess(object msgWindow, string[] args, MsgActionEndCallback endCallback)
        {
            if (base.MsgActionProcess(msgWindow, args, endCallback))
                return true;

            Form _curWindow = msgWindow as Form;
            
            if(args.Length > 0)
            {
                string _Action = args[0];

                switch (_Action)
                {
                    case "traiter_commande":
                        {
                            PrepareCde _cdeWin = new PrepareCde(args[1]);
                            // The outcome is reported only when PrepareCde raises
                            // ApresParentReactive, so this method returns true at once and the
                            // caller learns the result later. Nothing is reported if CurrentCde is
                            // null; otherwise the callback gets true when QteRestante is 0 and
                            // false when, say, 3 units remain.
                            _cdeWin.ApresParentReactive += delegate {
                                if (_cdeWin.CurrentCde != null)
                                {
                                    if (_cdeWin.CurrentCde.QteRestante == 0)
                                        endCallback(new MsgActionEndCallbackArgs(true));
                                    else
                                        endCallback(new MsgActionEndCallbackArgs(false));
                                }
                            };
                            _cdeWin.ShowOwned(_curWindow);

                            return true;
                        }
                    default:
                        break;
                }
            }

            return false;
        }
    }
}
