/*
 * Shows and edits the choice of a custom report definition through two docked buttons. Assigning
 * SelectedUID normalizes the value, caches the report title when the value loads as XML, refreshes
 * the buttons and raises ValueChanged. The import button applies a value from a chooser window,
 * and the reset button restores DefaultUID after confirmation; both go through the same setter.
 */
using LoadResources;
using TemplateObjet.API;
using TemplateObjet;
using CustomReports.Description;
using System;
using System.Windows.Forms;

namespace LanveTo
{
    public partial class CustomReportDefParam : VegaControl.VUserControl
    {
        /// <summary>
        /// Setting this does not refresh the reset button; the new default only counts at the next
        /// SelectedUID assignment.
        /// </summary>
        public string DefaultUID { get { return _DefaultUID; } set { _DefaultUID = value; } }
        public string SelectedUID
        {
            get { return _SelectedUID; }
            set
            {
                _SelectedUID = value;
                // Cleared first so a title from the previous value is never shown for a
                // brace-prefixed or empty value.
                _XmlLib = null;
                if (_SelectedUID == null) _SelectedUID = "";
                // Values starting with "{" are kept as they are. Any other non-empty value is
                // loaded with LoadFromXML, except "/", which becomes "". A load that returns null
                // also resets the selection to "".
                if ((_SelectedUID != "") && (!_SelectedUID.StartsWith("{")))
                {
                    if (_SelectedUID != "/")
                    {
                        var CustomRep = SerializableXml<CustomReportDesc>.LoadFromXML(_SelectedUID);
                        if (CustomRep == null)
                        {
                            _SelectedUID = "";
                        }
                        else
                        {
                            _XmlLib = CustomRep.Title.ToString();
                        }
                    }
                    else
                    {
                        _SelectedUID = "";
                    }
                }

                // ValueChanged fires on every assignment, even when the value is unchanged.
                UpdateButtonText();
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }
        public event EventHandler ValueChanged;
        
        string _SelectedUID = "";
        string _DefaultUID = "";
        string _XmlLib;

        public CustomReportDefParam()
        {
            InitializeComponent();
        }

        void UpdateButtonText()
        {
            if (_SelectedUID == "")
            {
                this.vButtonImport.Text = LoadPack.Translate("Choisir un format");
            }
            else if (_SelectedUID.StartsWith("{"))
            {
                this.vButtonImport.Text = FormatString.ExtendedInfoInUID(_SelectedUID);
            }
            else if (_XmlLib != null && _XmlLib != "")
            {
                this.vButtonImport.Text = _XmlLib;
            }
            else
            {
                this.vButtonImport.Text = LoadPack.Translate("Remplacer");
            }
            
            // Reset is enabled only while the simplified selected and default UIDs differ.
            this.vButtonReset.Enabled = FormatString.SimpleUID(this._DefaultUID) != FormatString.SimpleUID(this._SelectedUID);
        }

        private void vButtonImport_Click(object sender, EventArgs e)
        {
            var w = new CustomReportDefChooseWindow();
            // The selection is read when the parent is reactivated, and only an OK result replaces
            // SelectedUID.
            w.ApresParentReactive += (snd, ea) =>
            {
                if (w.DialogResult == DialogResult.OK)
                {
                    this.SelectedUID = w.SelectedUID;
                }
            };

            w.ShowOwned(this.FindForm());
        }

        private void vButtonReset_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(LoadPack.Translate("Etes-vous sûr de vouloir enlever ce rapport personnalisé ?"), LoadPack.Translate("Attention !"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Goes through the setter, so the default is normalized and ValueChanged fires.
                this.SelectedUID = this._DefaultUID;
            }
        }
    }
}
