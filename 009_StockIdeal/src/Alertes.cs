using System;
using System.Windows.Forms;
using AvForm;
using LienSGBDM;
using LoadResources;
using RepGestionSQL;

namespace StockIdeal
{
    /// <summary>
    /// Saisie dynamique : la liste des alertes configurées (table "alerte", que AlertesModif crée et modifie),
    /// avec leur type (norteRo.StockMini.TypeAlerte), leur durée et leur date.
    /// </summary>
    public class Alertes : VForm
    {
        private readonly ListView listeAlertes = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public Alertes()
        {
            Text = LoadPack.Translate("Saisie dynamique des alertes");
            listeAlertes.Columns.Add(LoadPack.Translate("Libellé"), 250);
            listeAlertes.Columns.Add(LoadPack.Translate("Type"), 120);
            listeAlertes.Columns.Add(LoadPack.Translate("Nb jours"), 70);
            listeAlertes.Columns.Add(LoadPack.Translate("Date"), 120);
            Controls.Add(listeAlertes);
            Load += (s, e) => Charger();
        }

        /// <summary>Relit les alertes.</summary>
        public void Charger()
        {
            listeAlertes.Items.Clear();
            SQLDirectReader dr = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT no_alerte, libelle, type_alerte, nb_jours, date FROM alerte ORDER BY libelle");
            dr.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult Result)
            {
                while (Result.DataReader.Read())
                {
                    ListViewItem item = new ListViewItem(Convert.ToString(Result.DataReader.GetValue(1)));
                    item.SubItems.Add(((norteRo.StockMini.TypeAlerte)Convert.ToInt32(Result.DataReader.GetValue(2))).ToString());
                    item.SubItems.Add(Convert.ToString(Result.DataReader.GetValue(3)));
                    item.SubItems.Add(Convert.ToString(Result.DataReader.GetValue(4)));
                    item.Tag = Convert.ToString(Result.DataReader.GetValue(0));
                    listeAlertes.Items.Add(item);
                }
            };
            dr.Execute();
        }
    }
}
