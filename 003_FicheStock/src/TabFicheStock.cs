using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm.FormFlottante;
using Listes;
using LoadResources;
using PlugIns;
using RepCommon;
using RepGestionSQL;

namespace FicheStock
{
    /// <summary>
    /// Onglets de la fiche stock : les onglets des plug-ins (PluginWindowsAddonTab de cette classe, conteneur
    /// "conteneurTabForm1") reçoivent cette fiche comme contexte à chaque changement des modèles choisis dans
    /// BrowseCritmod (ou dans la fiche photo UFichePhoto).
    /// </summary>
    public partial class TabFicheStock : VegaControl.VUserControl
    {
        /// <summary>Infos du modèle courant : code, les quatre niveaux, sous-famille, marque, saison, collection, libellé du modèle, du critère.</summary>
        public class EventInfo : EventArgs
        {
            public readonly string[] InfoCurrentModele;
            public EventInfo(string[] InfoCurrentModele) { this.InfoCurrentModele = InfoCurrentModele; }
        }

        /// <summary>Requête des infos d'un modèle-critère (@p0 : son numéro), dans l'ordre de EventInfo.</summary>
        const string _QueryInfo = "SELECT m.code_modele, c1.libelle, c2.libelle, c3.libelle, c4.libelle, sf.libelle, ma.libelle, s.libelle, co.libelle, m.libelle, c.libelle"
            + " FROM critmod c JOIN modele m ON m.no_modele = c.no_modele"
            + " LEFT JOIN categorie1 c1 ON c1.no_categorie1 = m.no_categorie1 LEFT JOIN categorie2 c2 ON c2.no_categorie2 = m.no_categorie2"
            + " LEFT JOIN categorie3 c3 ON c3.no_categorie3 = m.no_categorie3 LEFT JOIN categorie4 c4 ON c4.no_categorie4 = m.no_categorie4"
            + " LEFT JOIN sous_famille sf ON sf.no_sous_famille = m.no_sous_famille LEFT JOIN marque ma ON ma.no_marque = m.no_marque"
            + " LEFT JOIN saison s ON s.no_saison = c.no_saison LEFT JOIN collection co ON co.no_collection = c.no_collection"
            + " WHERE c.no_critmod = @p0";

        public event EventHandler<EventInfo> EvEventInfo;

        private Browse.Browse _BrowseCritmod;
        private Browse.UFichePhoto _UFichePhoto;
        private List<string> _NoCritmods = new List<string>();
        private bool _OngletsAbonnes;

        public ConteneurTabForm conteneurTabForm1;
        public VegaControl.VComboBox vModeleSuivie;
        public AvTextBox.AvMagasin CurrentMagasin;

        /// <summary>Colonne de SqlAddColSelect qui donne le numéro du modèle-critère d'une ligne (-1 : le champ de référence).</summary>
        public int PosCustomNoCritmods { get; set; } = -1;

        public TabFicheStock()
        {
            vModeleSuivie = new VegaControl.VComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
            // Les modes de suivi (ModeleSuivi) se déclarent dans Modele/FicheListePhoto.cs, hors de la construction tant qu'il ne compile pas.
            Type suivi = GetType().Assembly.GetType("FicheStock.ModeleSuivi");
            if (suivi != null) foreach (object m in Enum.GetValues(suivi)) vModeleSuivie.Items.Add(m);
            if (vModeleSuivie.Items.Count > 0) vModeleSuivie.SelectedIndex = 0;
            // La fiche s'ouvre sur tous les magasins.
            CurrentMagasin = new AvTextBox.AvMagasin { Width = 260, Left = 224, Checked = true };
            Panel haut = new Panel { Dock = DockStyle.Top, Height = 24 };
            haut.Controls.Add(vModeleSuivie);
            haut.Controls.Add(CurrentMagasin);
            conteneurTabForm1 = new ConteneurTabForm { Name = "conteneurTabForm1", Dock = DockStyle.Fill };
            Controls.Add(conteneurTabForm1);
            Controls.Add(haut);
            vModeleSuivie.SelectedIndexChanged += delegate { Refreshligne(); };
            CurrentMagasin.DataChanged += delegate { Refreshligne(); };

            // Les onglets que les plug-ins ajoutent à cette fiche.
            foreach (Plugin plugin in PluginManager.DefaultManager)
                foreach (PluginEntry entry in plugin)
                {
                    PluginWindowsAddonTab tab = entry as PluginWindowsAddonTab;
                    if (tab != null && tab.Enabled && tab.FormType == GetType().ToString() && tab.ContainerName == conteneurTabForm1.Name)
                        conteneurTabForm1.AddTabForm((TabForm)Activator.CreateInstance(tab.PlugType), tab.Position);
                }
        }

        /// <summary>Liste des modèles-critères : la fiche suit ses lignes choisies.</summary>
        public Browse.Browse BrowseCritmod
        {
            get { return _BrowseCritmod; }
            set
            {
                if (_BrowseCritmod != null) _BrowseCritmod.SelectedIndexChanged -= _SelectionChanged;
                _BrowseCritmod = value;
                if (_BrowseCritmod != null) _BrowseCritmod.SelectedIndexChanged += _SelectionChanged;
            }
        }

        /// <summary>Fiche photo des modèles : la fiche suit ses photos choisies.</summary>
        public Browse.UFichePhoto UFichePhoto
        {
            get { return _UFichePhoto; }
            set
            {
                if (_UFichePhoto != null) _UFichePhoto.SelectionChanged -= _SelectionChanged;
                _UFichePhoto = value;
                if (_UFichePhoto != null) _UFichePhoto.SelectionChanged += _SelectionChanged;
            }
        }

        private void _SelectionChanged(object sender, EventArgs e) { Refreshligne(); }

        /// <summary>Numéros des modèles-critères choisis (le courant en premier).</summary>
        public List<string> GetNoCritmods() { return new List<string>(_NoCritmods); }

        /// <summary>Type du modèle courant, tel que la fenêtre qui porte la fiche le donne.</summary>
        public TypeModeles TypeModeleSelect()
        {
            Form f = FindForm();
            System.Reflection.MethodInfo m = f == null ? null : f.GetType().GetMethod("TypeModeleSelect", Type.EmptyTypes);
            return m == null ? TypeModeles.Normal : (TypeModeles)m.Invoke(f, null);
        }

        /// <summary>Relit les modèles choisis et les infos du courant, puis en informe les onglets.</summary>
        public void Refreshligne()
        {
            List<string> nos = new List<string>();
            if (_BrowseCritmod != null)
            {
                List<BListViewItem> items = _BrowseCritmod.GetMultiSelect();
                if (items.Count == 0 && _BrowseCritmod.SelectValide()) items.Add(_BrowseCritmod.Items[_BrowseCritmod.Selected]);
                foreach (BListViewItem item in items)
                    nos.Add(Convert.ToString(PosCustomNoCritmods < 0 ? _BrowseCritmod.GetNoReference(item) : _BrowseCritmod.GetCustomData(item, PosCustomNoCritmods)));
            }
            else if (_UFichePhoto != null)
                foreach (long no in _UFichePhoto.NoSelects) nos.Add(no.ToString());
            _NoCritmods = nos.FindAll(n => long.TryParse(n, out long _));
            if (_NoCritmods.Count == 0) return;

            LienSGBDM.SQLReader reader = new LienSGBDM.SQLReader(TypeQuery.Reader, _QueryInfo, long.Parse(_NoCritmods[0]));
            string[] info = new string[11];
            reader.DatasTraitment += delegate (LienSGBDM.SQLReader r, SQLReaderResult result)
            {
                if (result.DataReader != null && result.DataReader.Read())
                    for (int i = 0; i < info.Length; i++) info[i] = Convert.ToString(result.DataReader[i]);
            };
            reader.TraitmentComplete += delegate (DesignProgress.Traitment source, Exception error, ref bool handled)
            {
                if (error != null) return;
                // La première fois, chaque onglet reçoit la fiche sans être montré (il s'abonne à EvEventInfo), puis les
                // infos du modèle, puis la fiche (l'onglet montré se lit).
                if (!_OngletsAbonnes)
                {
                    _OngletsAbonnes = true;
                    foreach (TabForm tab in conteneurTabForm1.TabForms) tab.ContextControlChanged(this, false);
                }
                if (EvEventInfo != null) EvEventInfo(this, new EventInfo(info));
                conteneurTabForm1.ReturnControls(this);
            };
            reader.BeginExecute(FindForm());
        }
    }
}
