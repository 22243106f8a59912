using System;
using System.Windows.Forms;
using AvForm;
using Browse;
using LoadResources;

namespace StockIdeal
{
    /// <summary>
    /// Saisie dynamique : la liste des alertes configurées (table "alerte"), avec leur type
    /// (norteRo.StockMini.TypeAlerte), leur durée et leur date ; ses boutons ouvrent AlertesModif pour créer,
    /// modifier ou supprimer une alerte.
    /// </summary>
    public class Alertes : VForm
    {
        public readonly Browse.Browse listeAlertes = new Browse.Browse { Dock = DockStyle.Fill };
        public readonly VegaControl.VButton vCreer = new VegaControl.VButton { Text = LoadPack.Translate("&Créer") };
        public readonly VegaControl.VButton vModifier = new VegaControl.VButton { Text = LoadPack.Translate("&Modifier") };
        public readonly VegaControl.VButton vSupprimer = new VegaControl.VButton { Text = LoadPack.Translate("&Supprimer") };

        public Alertes()
        {
            Text = LoadPack.Translate("Saisie dynamique des alertes");
            listeAlertes.Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Libellé"), ChampSQL = "libelle", Width = 250 });
            listeAlertes.Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Type"), ChampSQL = "type_alerte", Width = 120 });
            listeAlertes.Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Nb jours"), ChampSQL = "nb_jours", Width = 70 });
            listeAlertes.Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Date"), ChampSQL = "date", Width = 120 });
            listeAlertes.SqlAddTable = "alerte";
            listeAlertes.SqlChampDeReference = "no_alerte";
            listeAlertes.SqlAddWhere = "quarantaine = 0";
            listeAlertes.SqlAddOrder = "libelle";
            listeAlertes.TypeFormSaisie = "StockIdeal.AlertesModif, StockIdeal";
            listeAlertes.ApresConstructionListe += delegate (object sender, Listes.EventBrowseArgs e)
            {
                foreach (Listes.BListViewItem item in e.Items)
                    item.data[1].donnee = ((norteRo.StockMini.TypeAlerte)Convert.ToInt32(item.data[1].donnee)).ToString();
            };
            FlowLayoutPanel boutons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            boutons.Controls.AddRange(new Control[] { vSupprimer, vModifier, vCreer });
            Controls.Add(listeAlertes);
            Controls.Add(boutons);
            listeAlertes.BCreer = vCreer;
            listeAlertes.BModifier = vModifier;
            listeAlertes.BSupprimer = vSupprimer;
        }
    }
}
