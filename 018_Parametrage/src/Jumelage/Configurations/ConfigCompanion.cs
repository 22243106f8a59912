/*
 * User control that edits a CompanionConfig: a store filter kept as XML inside the external
 * application's option string. The constructor binds the store picker to a filter component over
 * the magasin table. LoadConfiguration parses the XML into _Cfg, or creates a default one, and
 * pushes its filter into that component. SaveConfiguration pulls the filter back and serializes
 * it, so Load must run first.
 */
using RepCommon.ConfigApp;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveTo;
using ExtractionWindow;
using VegaControl.Templates;

namespace Parametrage.Jumelage.Configurations
{
    public class ConfigCompanion : VegaControl.VUserControl, IAppConfigurator
    {
        private CompanionConfig _Cfg;
        private IContainer components;
        private AvMultiMag filter1;
        private VExplainations label1;
        private FrontEndFilterComponent _FiltreMagasins = new FrontEndFilterComponent();

        public ConfigCompanion()
        {
            InitializeComponent();
            filter1.LiaisonFiltre = _FiltreMagasins;
            _FiltreMagasins.FilterQuery("FROM magasin");
        }

        public void LoadConfiguration(string configuration)
        {
            // Reset, so a null string or a failed parse falls through to a default config.
            _Cfg = null;
            if (configuration != null)
            {
                _Cfg = TemplateObjet.SerializableXml<CompanionConfig>.LoadFromXML(configuration) as CompanionConfig;
            }
            if (_Cfg == null)
            {
                _Cfg = new CompanionConfig();
            }
            _FiltreMagasins.XMLFilter = _Cfg.MagasinXMLFilter;
        }

        public string SaveConfiguration()
        {
            // Copies the picker's current selection back, so edits made in the control are saved.
            _Cfg.MagasinXMLFilter = _FiltreMagasins.XMLFilter;
            return _Cfg.ToXml();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.filter1 = new AvMultiMag();
            this.label1 = new VExplainations();
            this.SuspendLayout();
            // 
            // filter1
            // 
            this.filter1.BackColor = SystemColors.Control;
            this.filter1.Dock = DockStyle.Fill;
            this.filter1.LiaisonFiltre = null;
            this.filter1.Location = new Point(0, 32);
            this.filter1.Name = "filter1";
            this.filter1.Size = new Size(374, 366);
            this.filter1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.BackColor = SystemColors.Control;
            this.label1.ColorFix = true;
            this.label1.Dock = DockStyle.Top;
            this.label1.ForeColor = SystemColors.Highlight;
            this.label1.Image = null;
            this.label1.ImageAlign = ContentAlignment.TopLeft;
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(718, 32);
            this.label1.TabIndex = 1;
            this.label1.Text = "Sélectionnez ci-dessous les magasins que vous souhaitez voir apparaître sur votre application Compagnon :";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ConfigCompanion
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.filter1);
            this.Controls.Add(this.label1);
            this.Name = "ConfigCompanion";
            this.Size = new Size(718, 398);
            this.ResumeLayout(false);
        }
    }
}
