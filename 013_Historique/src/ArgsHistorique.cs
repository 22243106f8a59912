/*
 * Edits the arguments of a scheduled task for this module. LoadFromString parses the XML into a
 * CronArgsHistorique and shows its harvest type in the combo box and its HPermanent flag in the
 * check box. SaveToString copies the two controls back into that same object and returns it as
 * XML, so LoadFromString has to run first.
 */
using LoadResources;
using piu_Historique;
using RepGestionBase.Utilitaire.TacheCron;
using System.Data.SqlClient;
using System.Windows.Forms;
using TemplateObjet;
using VegaControl;

namespace Historique
{
    public partial class ArgsHistorique : VUserControl, ICronConfControl
    {
        CronArgsHistorique _CronArgsHistorique;

        public ArgsHistorique()
        {
            this.InitializeComponent();
            // Replaces the text InitializeComponent set on vLabel3 with the translated message, so
            // it has to come after that call.
            this.vLabel3.Text = LoadPack.Translate("Le traitement de cette tâche peut durer plusieurs heures et ralentir votre réseau. Il est donc conseillé de demander son exécution de nuit avec la totalité des postes connectés.\nPlus le niveau de taille est élevé et plus les ressources utilisées seront importantes tant au niveau du réseau qu'au niveau de la place disque.");
        }

        public void LoadFromString(string XML)
        {
            _CronArgsHistorique = SerializableXml<CronArgsHistorique>.LoadFromXML(XML);
            // If the loader gives null, default arguments are used, so the controls and a later
            // SaveToString still have an object to work on.
            if (_CronArgsHistorique == null) _CronArgsHistorique = new CronArgsHistorique();
            this.avComboBoxEnum1.SelectedItem = _CronArgsHistorique.TypeDeRecolte;
            this.vCheckBox1.Checked = _CronArgsHistorique.HPermanent;
        }
        public void PostData(string NoProfil)
        {
            
        }

        public string SaveToString()
        {
            // The combo box lists TypeDeRecolte values, so the selected item is unboxed straight
            // back to that enum.
            _CronArgsHistorique.TypeDeRecolte = (TypeDeRecolte)this.avComboBoxEnum1.SelectedItem;
            _CronArgsHistorique.HPermanent = this.vCheckBox1.Checked;
            return _CronArgsHistorique.ToXml();
        }
    }
}
