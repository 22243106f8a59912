// Additions for 009 to the replacement of the product's VegaControl library (not in this repository): real WinForms controls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>Un contrôle dont la saisie peut être modifiée à chaud.</summary>
    public partial interface IHotModifiableCtrl { }

    public partial class VRadioButton : RadioButton { }

    public partial class VDateTimePicker : DateTimePicker { }

    public partial class VMenuItemCollection
    {
        /// <summary>Insère item à la position index.</summary>
        public int Add(int index, MenuItem item) { return _Menu.MenuItems.Add(index, item); }
    }

    public partial class VCheckBox
    {
        /// <summary>La case a changé.</summary>
        public event EventHandler DataChanged;
        protected override void OnCheckedChanged(EventArgs e) { base.OnCheckedChanged(e); DataChanged?.Invoke(this, e); }
    }

    public partial class VNumericUpDown : NumericUpDown
    {
        public int ValueInt { get { return (int)Value; } set { Value = value; } }
    }

    public partial class VSplitContainer : SplitContainer
    {
        public bool Action { get; set; }
        public bool SavOrientation { get; set; }
    }

    public partial class VFlowPanelResize : FlowLayoutPanel { }

    public partial class VPanelFlow : FlowLayoutPanel
    {
        /// <summary>Positions de la liste (valeurs combinables).</summary>
        public static class EListPos { public const int Top = 1, Bottom = 2; }
        public int ListPos { get; set; }
        public int MinWidth { get; set; }
    }

    /// <summary>Un groupe titré dont les contrôles sont dans vPanelContainer.</summary>
    public partial class VRetractGroup2 : UserControl
    {
        protected VPanel _vPanelContainer = new VPanel();
        public VRetractGroup2() { _vPanelContainer.Dock = DockStyle.Fill; Controls.Add(_vPanelContainer); }
        public VPanel vPanelContainer { get { return _vPanelContainer; } }
        public string Title { get; set; }
        public bool UseLeftMargin { get; set; }
    }

    /// <summary>Liste déroulante des valeurs d'une énumération nommée par Enumeration ("Type" ou "Type, Assembly").</summary>
    /// <summary>Ordre des valeurs d'un AvComboBoxEnum.</summary>
    public enum TypeTriEnum { Aucun, Libelle, UpDown = Libelle }

    public partial class AvComboBoxEnum : ComboBox
    {
        /// <summary>Trier garde la valeur choisie (la première si aucune).</summary>
        public TypeTriEnum SortMode
        {
            get { return Sorted ? TypeTriEnum.Libelle : TypeTriEnum.Aucun; }
            set
            {
                object choisi = SelectedItem;
                Sorted = value == TypeTriEnum.Libelle;
                if (choisi != null) SelectedItem = choisi;
                else if (Items.Count > 0) SelectedIndex = 0;
            }
        }
        private string _Enumeration = "";
        public System.Drawing.Color BackColor_ligne1 { get; set; }
        public System.Drawing.Color BackColor_ligne2 { get; set; }
        public System.Drawing.Color ForeColor_ligne1 { get; set; }
        public System.Drawing.Color ForeColor_ligne2 { get; set; }

        public string Enumeration
        {
            get { return _Enumeration; }
            set
            {
                _Enumeration = value ?? "";
                Items.Clear();
                Type t = TypeEnum(_Enumeration);
                if (t == null) return;
                foreach (object v in Enum.GetValues(t)) Items.Add(v);
                if (Items.Count > 0) SelectedIndex = 0;
            }
        }

        private static Type TypeEnum(string Nom)
        {
            if (Nom == "") return null;
            Type t = Type.GetType(Nom);
            if (t != null) return t;
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if ((t = a.GetType(Nom.Split(',')[0].Trim())) != null) return t;
            return null;
        }

        /// <summary>Ne garde que les valeurs données.</summary>
        public void Filter(params object[] Valeurs)
        {
            List<object> garde = new List<object>(Valeurs);
            for (int i = Items.Count - 1; i >= 0; i--)
                if (!garde.Contains(Items[i])) Items.RemoveAt(i);
            if (Items.Count > 0) SelectedIndex = 0;
        }
    }
}

namespace VegaControl.Block
{
    /// <summary>Un bouton de choix d'étape avec son titre.</summary>
    public partial class VChoixBouton : Button
    {
        public int IconSize { get; set; }
        public System.Drawing.Image ImageFromIconPack { get; set; }
        public bool MultiLineLabel { get; set; }
        public string TitreInfo { get; set; }
    }
}

// ExtractionWindow's filter button (that stub library holds no WinForms reference): a button bound to a filter component.
namespace ExtractionWindow
{
    public partial class FiltreBouton : VegaControl.VButton
    {
        public enum FilterButtonType { FilterOne, Normal }
        public FilterButtonType ButtonType { get; set; }
        public Filters.FilterComponent FilterComponent { get; set; }
    }
}
