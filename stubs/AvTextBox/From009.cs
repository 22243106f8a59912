// Additions for 009 to the replacement of the product's AvTextBox library (not in this repository): a store chooser, and a criterion chooser.
using System;
using System.Windows.Forms;
using InfosReaders;
using LienSGBDM;
using System.Collections.Generic;
using RepGestionSQL;

namespace AvTextBox
{
    public partial class AvMagasin : VegaControl.VUserControl
    {
        public enum TypeAvMagasin { STANDARD }
        private readonly CheckBox _Tous = new CheckBox { Text = "Tous", Dock = DockStyle.Left, Width = 60 };
        private readonly ComboBox _Liste = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly InfosMagasins _Actifs = new InfosMagasins();
        public TypeAvMagasin TMagasin { get; set; }
        public event EventHandler DataChanged;

        public AvMagasin()
        {
            Controls.Add(_Liste);
            Controls.Add(_Tous);
            Height = 21;
            _Tous.CheckedChanged += (s, e) => { _Liste.Enabled = !_Tous.Checked; DataChanged?.Invoke(this, EventArgs.Empty); };
            _Liste.SelectedIndexChanged += (s, e) => DataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Tous les magasins.</summary>
        public bool Checked { get { return _Tous.Checked; } set { _Tous.Checked = value; } }
        /// <summary>Le numéro du magasin choisi.</summary>
        public string Choix { get { return _Liste.SelectedItem is InfosMagasin m ? m.No : ""; } }
        /// <summary>Les magasins qu'on peut choisir.</summary>
        public InfosMagasins MagasinsDispo { get { return SGBDM.Magasins; } }

        /// <summary>Choisit le magasin de la connexion.</summary>
        public void SetHome()
        {
            string no = SGBDM.Replicateur?.CurrentService?.NoMagasin ?? "";
            foreach (InfosMagasin m in _Liste.Items) if (m.No == no) _Liste.SelectedItem = m;
        }

        public void SetAllMagasinActive()
        {
            _Actifs.Clear();
            _Actifs.AddRange(MagasinsDispo);
            Remplir();
        }

        public void SetActivity(InfosMagasin Magasin, bool Actif)
        {
            _Actifs.Remove(Magasin);
            if (Actif) _Actifs.Add(Magasin);
            Remplir();
        }

        private void Remplir()
        {
            object choix = _Liste.SelectedItem;
            _Liste.Items.Clear();
            foreach (InfosMagasin m in MagasinsDispo) if (_Actifs.Contains(m)) _Liste.Items.Add(m);
            if (choix != null && _Liste.Items.Contains(choix)) _Liste.SelectedItem = choix;
            else if (_Liste.Items.Count > 0) _Liste.SelectedIndex = 0;
        }
    }
}

// SelectionUniversel's criterion chooser.
namespace SelectionUniversel
{
    /// <summary>
    /// Choix des critères (critmod) à traiter : numéros saisis (séparés par des virgules) ou tirés d'un filtre ;
    /// Choix est le critère en cours, OnSuivant passe au suivant de la liste.
    /// </summary>
    public partial class AvListeRecherCriteres : VegaControl.VUserControl
    {
        private readonly VegaControl.VTextBox _Saisie = new VegaControl.VTextBox { Dock = DockStyle.Top };
        private readonly ListBox _Liste = new ListBox { Dock = DockStyle.Fill };
        public bool MultiSelect { get; set; }
        public bool HasBeenAModification { get; set; }
        /// <summary>Un nouveau critère est en cours.</summary>
        public event EventHandler EvNewSelectModele;

        public AvListeRecherCriteres()
        {
            Controls.Add(_Liste);
            Controls.Add(_Saisie);
            _Saisie.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Selectionner(_Saisie.Text.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)); };
            _Liste.SelectedIndexChanged += (s, e) => EvNewSelectModele?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Le critère en cours ("" sans choix).</summary>
        public string Choix { get { return _Liste.SelectedItem as string ?? ""; } }

        public List<string> ListNo()
        {
            List<string> l = new List<string>();
            foreach (string no in _Liste.Items) l.Add(no);
            return l;
        }

        public List<string> ToArrayNo() { return ListNo(); }

        public void SetSelectionByNoCritmod(string No_Critmod) { Selectionner(new[] { No_Critmod }); }

        /// <summary>Les critères que le filtre (Filters.FilterComponent) laisse passer.</summary>
        public void SetFilterComponent(object Filtre)
        {
            const string sql = "FROM critmod AS c LEFT JOIN modele AS m ON (c.no_modele = m.no_modele)";
            Filtre.GetType().GetMethod("FilterQuery", new[] { typeof(string) }).Invoke(Filtre, new object[] { sql });
            string condition = Convert.ToString(Filtre.GetType().GetProperty("SQLFilter").GetValue(Filtre, null));
            List<string> nos = new List<string>();
            SQLDirectReader dr = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT c.no_critmod " + sql + (condition == "" ? "" : " WHERE " + condition) + " ORDER BY c.no_critmod");
            dr.DatasTraitment += (r, res) => { while (res.DataReader.Read()) nos.Add(Convert.ToString(res.DataReader.GetValue(0))); };
            dr.Execute();
            Selectionner(nos.ToArray());
        }

        private void Selectionner(string[] Nos)
        {
            _Liste.Items.Clear();
            foreach (string no in Nos) if (MultiSelect || _Liste.Items.Count == 0) _Liste.Items.Add(no.Trim());
            if (_Liste.Items.Count > 0) _Liste.SelectedIndex = 0;
        }

        /// <summary>Passe au critère suivant (aucun après le dernier).</summary>
        public void OnSuivant()
        {
            int i = _Liste.SelectedIndex;
            if (i >= 0 && i < _Liste.Items.Count - 1) _Liste.SelectedIndex = i + 1;
        }

        public void ResetObject()
        {
            _Saisie.Text = "";
            HasBeenAModification = false;
        }
    }
}

namespace AvTextBox
{
    public partial class AvRechFile
    {
        /// <summary>La recherche est finie (choix fait dans la liste).</summary>
        public event EventHandler EvFinRecherche;
        /// <summary>La saisie est validée (Entrée ou sortie du champ).</summary>
        public event EventHandler DataValidated;
        /// <summary>Colonne affichée de la table.</summary>
        public string Champ { get; private set; } = "";

        public void SetChamp(string Champ) { this.Champ = Champ ?? ""; }
        public void SelectAll() { vSaisieText.Focus(); vSaisieText.SelectAll(); }
        public void SelectToCorrect() { SelectAll(); }
        public void ResetObject() { Choix = ""; }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            DataValidated?.Invoke(this, e);
            EvFinRecherche?.Invoke(this, e);
        }
    }

    /// <summary>Saisie numérique d'une cellule de liste.</summary>
    public partial class AvRControlNumerique : Listes.ControlSaisie
    {
        public readonly NumericUpDown Saisie = new NumericUpDown { Minimum = int.MinValue, Maximum = int.MaxValue, Dock = DockStyle.Fill };
        public AvRControlNumerique() { Controls.Add(Saisie); }
        public override object Donnee { get { return (int)Saisie.Value; } set { Saisie.Value = Convert.ToDecimal(value ?? 0); } }
    }
}
