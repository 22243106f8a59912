// Addition for 009 to the replacement of the product's AvForm library (not in this repository): a date field.
using System;
using System.Windows.Forms;

namespace AvForm
{
    public partial class AvDate : VegaControl.VUserControl
    {
        private readonly DateTimePicker _Picker = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Short };
        public event EventHandler DataChanged;

        public AvDate()
        {
            Controls.Add(_Picker);
            Height = 21;
            _Picker.ValueChanged += (s, e) => DataChanged?.Invoke(this, EventArgs.Empty);
        }

        public DateTime Date { get { return _Picker.Value; } set { _Picker.Value = value < _Picker.MinDate ? _Picker.MinDate : value; } }
        /// <summary>La plus petite date admise (aucune si null).</summary>
        public DateTime? DateMin { get { return _Picker.MinDate == DateTimePicker.MinimumDateTime ? (DateTime?)null : _Picker.MinDate; } set { _Picker.MinDate = value ?? DateTimePicker.MinimumDateTime; } }
    }
}

namespace AvForm
{
    public partial class VForm
    {
        /// <summary>Paramètre donné par l'entrée de plug-in qui a ouvert la fenêtre (null depuis un menu).</summary>
        public object ParamPlug { get; set; }
        /// <summary>La fenêtre a reçu un paramètre de plug-in.</summary>
        public event EventHandler EvPlugIn;
        public void OnEvPlugIn(object Param) { ParamPlug = Param; EvPlugIn?.Invoke(this, EventArgs.Empty); }
    }
}
