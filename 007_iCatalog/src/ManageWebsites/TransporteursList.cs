using Browse;
using LoadResources;
using Templates;

namespace iCatalog.ManageWebsites
{
    /// <summary>
    /// Window of the web sites' carriers: the list of si_transporteur (name, site, description); a carrier is created, changed and
    /// deleted in TransporteurModif.
    /// </summary>
    public class TransporteursList : ManagingWindow
    {
        public TransporteursList()
        {
            browse.Columns.AddRange(new Listes.BColumnHeader[] {
                new BrowseColumnHeader { ChampSQL = "trp.nom", Text = LoadPack.Translate("Transporteur"), Width = 140, AutoGt = true },
                new BrowseColumnHeader { ChampSQL = "s.libelle", Text = LoadPack.Translate("Site Internet"), Width = 120, AutoGt = true },
                new BrowseColumnHeader { ChampSQL = "trp.description", Text = LoadPack.Translate("Description"), Width = 160, AutoGt = true } });
            browse.GuidBrowse = "{6C7B6E0A-3F0E-4C5B-9E43-007A1B2C3D4E}";
            browse.SqlAddTable = "si_transporteur AS trp LEFT JOIN si_site AS s ON (s.no_si_site = trp.no_si_site)";
            browse.SqlChampDeReference = "trp.no_si_transporteur";
            browse.TypeFormSaisie = "iCatalog.ManageWebsites.TransporteurModif, iCatalog";
            Intro = LoadPack.Translate("Gérer dans cette fenêtre les transporteurs de vos sites Internet et leurs frais de port.");
            Text = LoadPack.Translate("Liste des transporteurs");
            Rights = IOLicence.CSTRights.Delete | IOLicence.CSTRights.Create | IOLicence.CSTRights.Modify;
        }
    }
}
