// Additions for 012 to the replacement of the product's AvForm library (not in this repository): a date that may be left unset.
using System;
using System.Windows.Forms;

namespace AvForm
{
    /// <summary>Une date dont la case IsUsed dit si elle est donnée.</summary>
    public partial class AvDateNull : AvDate
    {
        private readonly CheckBox _Used = new CheckBox { Dock = DockStyle.Left, Width = 18 };

        public AvDateNull()
        {
            Controls.Add(_Used);
            _Used.CheckedChanged += (s, e) => Controls[0].Enabled = _Used.Checked;
            Controls[0].Enabled = false;
        }

        public bool IsUsed { get { return _Used.Checked; } set { _Used.Checked = value; } }
    }
}

namespace AvForm
{
    public partial class AvDateNull
    {
        /// <summary>La date si elle est donnée, sinon null.</summary>
        public DateTime? DateNext
        {
            get { return IsUsed ? (DateTime?)Date : null; }
            set { IsUsed = value.HasValue; if (value.HasValue) Date = value.Value; }
        }
    }

    public partial class AvDate
    {
        /// <summary>Une date saisie sert de date minimale (DateMin) à une autre.</summary>
        public static implicit operator DateTime?(AvDate Date) { return Date == null ? (DateTime?)null : Date.Date.Date; }
    }

    public partial class VCtrlHotSpot
    {
        /// <summary>Genre de message montré sous un champ.</summary>
        public enum Symbol { Erreur, Attention, Information }

        public VCtrlHotSpot(Control Control, Symbol Genre) : this(Control, LoadResources.LoadPack.Translate(Genre == Symbol.Erreur ? "Saisie incorrecte" : Genre == Symbol.Attention ? "Attention" : "Information")) { }
    }

    public partial class VForm
    {
        /// <summary>La fenêtre se montre d'elle-même à son ouverture (sinon son hôte la montre).</summary>
        public bool AutoVisible { get; set; } = true;
    }
}
