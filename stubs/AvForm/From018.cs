// Additions for 018 to the replacement of the product's AvForm library (not in this repository).
using System.Windows.Forms;

namespace AvForm
{
    public partial class VForm
    {
        private object _PluginEntry;

        /// <summary>Entrée de plug-in (PlugIns.PluginEntry) qui ouvre cette fenêtre : par défaut, celle du gestionnaire de plug-ins dont PlugType est le type de la fenêtre.</summary>
        public dynamic PluginEntry
        {
            get
            {
                if (_PluginEntry != null) return _PluginEntry;
                System.Type Manager = System.Type.GetType("PlugIns.PluginManager, PlugIns");
                if (Manager == null) return null;
                foreach (object Plugin in (System.Collections.IEnumerable)Manager.GetField("DefaultManager").GetValue(null))
                    foreach (object Entry in (System.Collections.IEnumerable)Plugin)
                        if ((System.Type)Entry.GetType().GetField("PlugType").GetValue(Entry) == GetType()) return _PluginEntry = Entry;
                return null;
            }
            set { _PluginEntry = value; }
        }
    }

    public partial class VForm
    {
        /// <summary>Fermeture de la fenêtre demandée : un abonné peut l'annuler (e.Cancel).</summary>
        public event FormClosingEventHandler ControlFermeture { add { FormClosing += value; } remove { FormClosing -= value; } }
    }

    public partial class WindowsManager
    {
        /// <summary>Ouvre la fenêtre Form, en boîte de dialogue au-dessus de Parent (la fenêtre principale si null).</summary>
        public DialogResult Open(Form Parent, Form Form) { return Form.ShowDialog(Parent ?? MainWindow); }
    }
}

namespace AvForm
{
    /// <summary>Saisie d'une heure, affichée au format FormatTime.</summary>
    public partial class AvTime : VegaControl.VUserControl
    {
        private readonly DateTimePicker _Picker = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true };

        public AvTime() { Controls.Add(_Picker); }

        public string FormatTime { get { return _Picker.CustomFormat; } set { _Picker.CustomFormat = value; } }
        public System.DateTime Time { get { return _Picker.Value; } set { _Picker.Value = value; } }
        /// <summary>Heure la plus petite acceptée, null sans limite.</summary>
        public System.DateTime? TimeMin { get { return _Picker.MinDate == DateTimePicker.MinimumDateTime ? (System.DateTime?)null : _Picker.MinDate; } set { _Picker.MinDate = value ?? DateTimePicker.MinimumDateTime; } }
    }
}
