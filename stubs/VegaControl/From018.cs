// Additions for 018 to the replacement of the product's VegaControl library (not in this repository): real WinForms controls.
using System;
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VComboBox : ComboBox, TemplateObjet.IUpdateIU
    {
        public bool UneLigneSur_2 { get; set; }
        public virtual void UpdateIU(TemplateObjet.UserConfort UserConfort) { Invalidate(); }
    }

    public partial class AvComboBoxEnum : TemplateObjet.IUpdateIU
    {
        public bool UneLigneSur_2 { get; set; }
        public event EventHandler DataChanged { add { SelectedIndexChanged += value; } remove { SelectedIndexChanged -= value; } }
        public virtual void UpdateIU(TemplateObjet.UserConfort UserConfort) { Invalidate(); }

        /// <summary>Ne garde que les valeurs de la liste donnée.</summary>
        public void Filter(System.Collections.IEnumerable Valeurs)
        {
            System.Collections.Generic.List<object> L = new System.Collections.Generic.List<object>();
            if (Valeurs != null) foreach (object V in Valeurs) L.Add(V);
            Filter(L.ToArray());
        }
    }

    public partial class VNumericUpDown
    {
        public event EventHandler DataChanged { add { ValueChanged += value; } remove { ValueChanged -= value; } }
        /// <summary>Flèche vers le haut, flèche vers le bas.</summary>
        public event EventHandler EventInc, EventDec;
        public double ValueDouble { get { return (double)Value; } set { Value = (decimal)value; } }
        public int SelectionStart { get; set; }
        public int SelectionLength { get; set; }

        public override void UpButton() { EventInc?.Invoke(this, EventArgs.Empty); base.UpButton(); }
        public override void DownButton() { EventDec?.Invoke(this, EventArgs.Empty); base.DownButton(); }
    }

    public partial class VSeparator
    {
        /// <summary>Trait vertical plutôt qu'horizontal.</summary>
        public bool VerticalSeparator { get; set; }
    }

    public partial class VRetractGroup2
    {
        private int _HauteurOuverte;
        /// <summary>Replié : seul le titre reste visible.</summary>
        public bool IsCollapsed
        {
            get { return !_vPanelContainer.Visible; }
            set
            {
                if (value == IsCollapsed) return;
                if (value) { _HauteurOuverte = Height; _vPanelContainer.Visible = false; Height = 20; }
                else { _vPanelContainer.Visible = true; if (_HauteurOuverte > 0) Height = _HauteurOuverte; }
            }
        }
    }
}

namespace VegaControl
{
    /// <summary>Barre de progression.</summary>
    public partial class VProgressBar : ProgressBar { }

    public partial class AvComboBoxEnum
    {
        /// <summary>Un choix d'une liste : son libellé affiché et sa valeur.</summary>
        public partial class ComboBoxFormatter
        {
            public readonly string Label;
            public readonly object Value;
            public ComboBoxFormatter(string Label, object Value) { this.Label = Label; this.Value = Value; }
            public override string ToString() { return Label; }
        }
    }
}

namespace VegaControl.Block
{
    public partial class VChoixBouton
    {
        /// <summary>Explication du choix, en bulle d'aide du bouton.</summary>
        public string InfoFormation
        {
            get { return _InfoBulle.GetToolTip(this); }
            set { _InfoBulle.SetToolTip(this, value); }
        }
        private readonly ToolTip _InfoBulle = new ToolTip();
    }
}
