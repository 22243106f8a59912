// Additions for 007_iCatalog to the replacement of the product's AvTextBox library (not in this repository): a model colour picker, a date cell editor.
using System;
using System.Windows.Forms;

namespace AvTextBox
{
    /// <summary>Choix d'un produit (critère d'un modèle) par son code modèle, sa référence ou son numéro.</summary>
    public partial class AvCritmod : AvRechFile
    {
        /// <summary>Le premier produit trouvé est pris sans liste de choix.</summary>
        public bool PremierMembre { get; set; }

        public AvCritmod() { TableToUse = table.Critmod; }
    }

    /// <summary>Saisie d'une date dans une cellule de liste.</summary>
    public partial class AvRControlDate : Listes.ControlSaisie
    {
        public readonly DateTimePicker Saisie = new DateTimePicker { Format = DateTimePickerFormat.Short, Dock = DockStyle.Fill };
        public AvRControlDate() { Controls.Add(Saisie); }
        public override object Donnee { get { return Saisie.Value.Date; } set { Saisie.Value = value is DateTime ? (DateTime)value : DateTime.Today; } }
    }
}

namespace AvTextBox
{
    /// <summary>Saisie d'une case de liste par une liste déroulante d'un dictionnaire : la valeur est { clé choisie }.</summary>
    public partial class AvRControlComboBoxMap : Listes.ControlSaisie
    {
        public readonly VegaControl.AvComboBoxMap Choix = new VegaControl.AvComboBoxMap { Dock = DockStyle.Fill };

        public AvRControlComboBoxMap() { Controls.Add(Choix); }

        public System.Collections.Generic.Dictionary<string, string> Values { get { return Choix.Values; } set { Choix.Values = value; } }

        public override object Donnee
        {
            get { return new object[] { Choix.SelectedItem as string }; }
            set { object[] v = value as object[]; Choix.SelectedItem = v != null && v.Length > 0 ? v[0] : value; }
        }
    }
}

namespace AvTextBox
{
    public partial class AvRechFile
    {
        private EventHandler _AvValidated;

        /// <summary>La saisie est validée (le choix relu).</summary>
        public event EventHandler AvValidated
        {
            add { if (_AvValidated == null) vSaisieText.Validated += _Valide; _AvValidated += value; }
            remove { _AvValidated -= value; }
        }

        private void _Valide(object sender, EventArgs e) { if (_AvValidated != null) _AvValidated(this, e); }

        /// <summary>Après un choix dans la liste du bouton de recherche (ce remplacement n'a pas de bouton : jamais levé).</summary>
        public event Templates.ManagingParent.SelectEventHandler ApresSelectionParBouton;

    }
}

namespace AvTextBox
{
    public partial class AvRechFile
    {
        /// <summary>Pose la référence choisie (comme Choix).</summary>
        public void SetData(string Reference) { Choix = Reference; }
    }
}
