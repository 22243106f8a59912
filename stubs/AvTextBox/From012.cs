// Additions for 012 to the replacement of the product's AvTextBox library (not in this repository).
namespace AvTextBox
{
    public partial class AvRechFile
    {
        /// <summary>Référence choisie en nombre, null si aucune.</summary>
        public long? NextGenChoix
        {
            get { return Choix == "" ? (long?)null : System.Convert.ToInt64(Choix); }
            set { Choix = value.HasValue ? value.Value.ToString() : ""; }
        }
    }
}

namespace AvTextBox
{
    using System;
    using System.Windows.Forms;

    /// <summary>Saisie d'un montant dans une cellule de liste : la valeur est { montant, symbole }.</summary>
    public partial class AvRControlMonetaire : Listes.ControlSaisie
    {
        public readonly NumericUpDown Saisie = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 2, Dock = DockStyle.Fill };
        private object _Symbole = "";
        public AvRControlMonetaire() { Controls.Add(Saisie); }
        public override object Donnee
        {
            get { return new object[] { Saisie.Value, _Symbole }; }
            set { object[] v = value as object[]; Saisie.Value = Convert.ToDecimal(v != null ? v[0] : value ?? 0); if (v != null && v.Length > 1) _Symbole = v[1]; }
        }
    }

    /// <summary>Saisie d'un pourcentage dans une cellule de liste : affiché sur 100, la valeur est la fraction (0,1 pour 10 %).</summary>
    public partial class AvRControlP100 : Listes.ControlSaisie
    {
        public readonly NumericUpDown Saisie = new NumericUpDown { Minimum = -100, Maximum = 100, DecimalPlaces = 2, Dock = DockStyle.Fill };
        public AvRControlP100() { Controls.Add(Saisie); }
        public override object Donnee { get { return Saisie.Value / 100M; } set { Saisie.Value = Convert.ToDecimal(value ?? 0) * 100M; } }
    }
}
