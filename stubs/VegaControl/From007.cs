// Additions for 007_iCatalog to the replacement of the product's VegaControl library (not in this repository): a list column, a progress bar, a web page viewer.
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VColumnHeader : ColumnHeader { }

    public partial class VProgressBar : ProgressBar { }

    /// <summary>Affichage d'une page (HTML donné par DocumentText).</summary>
    public partial class VWebBrowser : WebBrowser { }
}

namespace VegaControl
{
    /// <summary>Liste déroulante d'un dictionnaire clé -> libellé : les libellés sont montrés, SelectedItem est la clé choisie (null : aucune).</summary>
    public partial class AvComboBoxMap : ComboBox
    {
        private System.Collections.Generic.Dictionary<string, string> _Values;
        private string _Attente;

        public AvComboBoxMap() { DropDownStyle = ComboBoxStyle.DropDownList; DisplayMember = "Value"; }

        /// <summary>Couleurs des lignes de la liste, une sur deux.</summary>
        public System.Drawing.Color BackColor_ligne1 { get; set; } = System.Drawing.SystemColors.Window;
        public System.Drawing.Color BackColor_ligne2 { get; set; } = System.Drawing.SystemColors.Window;
        public System.Drawing.Color ForeColor_ligne1 { get; set; } = System.Drawing.SystemColors.WindowText;
        public System.Drawing.Color ForeColor_ligne2 { get; set; } = System.Drawing.SystemColors.WindowText;

        /// <summary>Les choix ; la clé choisie avant qu'ils soient donnés est reprise.</summary>
        public System.Collections.Generic.Dictionary<string, string> Values
        {
            get { return _Values; }
            set
            {
                string choix = SelectedItem as string ?? _Attente;
                _Values = value;
                Items.Clear();
                if (value != null) foreach (System.Collections.Generic.KeyValuePair<string, string> v in value) Items.Add(v);
                SelectedItem = choix;
            }
        }

        public new object SelectedItem
        {
            get { return base.SelectedItem is System.Collections.Generic.KeyValuePair<string, string> ? (object)((System.Collections.Generic.KeyValuePair<string, string>)base.SelectedItem).Key : _Attente; }
            set
            {
                _Attente = value == null ? null : System.Convert.ToString(value);
                base.SelectedIndex = -1;
                for (int i = 0; i < Items.Count; i++)
                    if (((System.Collections.Generic.KeyValuePair<string, string>)Items[i]).Key == _Attente) base.SelectedIndex = i;
            }
        }
    }
}
