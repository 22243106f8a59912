/*
 * Registers the toolbox options of the settings editor and this plugin's menu entries.
 * SetParamsList adds a category and then two parameters in it: the icon size and the toolbar
 * composition. The composition's choices are the menu entries gathered from every plugin of the
 * default manager, sorted by title, and its default is a fixed text layout. GetEntries lists the
 * menu items that open the windows of this project.
 */
using System;
using System.Windows.Forms;

using AvForm;
using PlugIns;
using LoadResources;
using TemplateObjet.ParamsControl;
using piu_Systeme;

namespace Parametrage
{
	/// <summary>
	/// Plugin déclarant les options de la boîte à outils.
	/// </summary>
	public class PluginParametrage : PlugIns.Plugin
	{

        public override void SetParamsList(ParamsSet Params)
        {
            // The base parameters are registered first, and the category is added before the two
            // parameters that refer to it by the name "OptionsToolBox".
            base.SetParamsList(Params);
            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsToolBox", LoadPack.Translate("Boîte à outils"), ""));

            // Default toolbar layout: one entry per line, each a label and a dotted type name
            // joined by '|'.
            string sPreferences = "system|IMailer.MsgReceiptBox\n" +
                "Mouvements de stock|Mouvements.ListeCommandes\n" +
                "Mouvements de stock|Mouvements.ListeReceptions\n" +
                "Mouvements de stock|Mouvements.ListeTransferts\n" +
                "Mouvements de stock|Mouvements.Etiquettes.UIEtiquettesLivEdit\n" +
                "Ventes|Ventes.ListeVentesNF525\n" +
                "Ventes|Ventes.AutoVenteNF525\n" +
                "MReportDesigner|MReportDesigner.UI.Manager.ReportBuilder\n" +
                "AnalysesParGraph|AnalysesParGraph.StatsWindow\n" +
                "Analyses|FicheStock.FSMere\n" +
                "Clients|Clients.ListeClients\n" +
                "Utils0|IMailer.Annuaire\n";


            // Collects the candidate toolbar items from all loaded plugins: menu entries whose
            // title does not begin with "-" and that carry an icon. An entry already in the list,
            // as judged by Contains, is not added again.
            System.Collections.Generic.List<AvForm.PluginMenuEntry> aMenus = new System.Collections.Generic.List<AvForm.PluginMenuEntry>();
            foreach (Plugin aPlugin in PluginManager.DefaultManager)
            {
                foreach (PluginEntry aEntry in aPlugin)
                {
                    if (aEntry is PluginMenuEntry && ((PluginMenuEntry)aEntry).Title.Substring(0, 1) != "-" && ((PluginMenuEntry)aEntry).pIcon != null && !aMenus.Contains((PluginMenuEntry)aEntry))
                    {
                        aMenus.Add((PluginMenuEntry)aEntry);
                    }
                }
            }
            aMenus.Sort(new PluginMenuEntry.SortByTitle());  // On trie les menus pour l'affichage dans le paramétrage de la barre d'outils


            // The default icon size is the IconSize value 32, and the setting is kept in the XML
            // location, as is the composition below.
            var param = new Param("OptionsToolBox", "ToolBarSize", LoadPack.Translate("Format des icônes"), ParamType.IconSize, (PluginMenuEntry.IconSize)32, ParamLocation.Xml, LoadPack.Translate("Format d'affichage des icônes."));
            Params.AddParam(param);

            // The sorted menu entries are passed as the choices of the composition option, with
            // the text layout above as its default value.
            Params.AddParam(new Param("OptionsToolBox", "ToolBarCompo", LoadPack.Translate("Composition de la barre d'outils"), ParamType.ComposiOption, sPreferences, ParamLocation.Xml, LoadPack.Translate("Disposition et composition de votre boite à outils."), (object[])aMenus.ToArray()));


        }


        protected override string GetName()
        {
            return "Utils3";
        }

        protected override PluginEntry[] GetEntries()
        {
            // The settings editor, the theme export/import, the replication schema and the app pairings, opened from the menu; the plugin also contributes the toolbar options.
            return new PlugIns.PluginEntry[] { new PluginMenuEntry("", LoadPack.Translate("&Utilitaires") + "|" + LoadPack.Translate("&Paramètres..."), "", typeof(WinParams)),
                new PluginMenuEntry("", LoadPack.Translate("&Utilitaires") + "|" + LoadPack.Translate("&Exporter le thème..."), "", typeof(ExportTheme)),
                new PluginMenuEntry("", LoadPack.Translate("&Utilitaires") + "|" + LoadPack.Translate("&Importer un thème..."), "", typeof(ImportTheme)),
                new PluginMenuEntry("", LoadPack.Translate("&Utilitaires") + "|" + LoadPack.Translate("&Schéma de la réplication..."), "", typeof(Rensaren.Configuration.VisualRepConf)),
                new PluginMenuEntry("", LoadPack.Translate("&Utilitaires") + "|" + LoadPack.Translate("&Gestion des jumelages..."), "", typeof(Jumelage.AppAssociations)) };
        }
    }
}
