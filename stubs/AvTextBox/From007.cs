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
