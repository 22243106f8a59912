using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;

namespace Rensaren
{
    /// <summary>Fenêtre de démarrage : produit, version et plug-in en cours de chargement.</summary>
    public class SplashWindow : VForm
    {
        private Label _Plugin;

        public SplashWindow()
        {
            Label produit = new Label { Text = LoadPack.ProductName, Font = new Font(FontFamily.GenericSansSerif, 20f, FontStyle.Bold), Location = new Point(20, 30), Size = new Size(360, 40) };
            Label version = new Label { Text = LoadPack.StringFormat("Version {0}", LoadPack.ProductVersion), Location = new Point(22, 75), Size = new Size(360, 20) };
            _Plugin = new Label { Location = new Point(22, 150), Size = new Size(360, 20) };
            Controls.AddRange(new Control[] { produit, version, _Plugin });
            ClientSize = new Size(400, 190);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = SystemColors.Window;
        }

        /// <summary>Fichier du plug-in qui vient d'être chargé.</summary>
        public string PluginLoaded
        {
            set
            {
                _Plugin.Text = LoadPack.StringFormat("Chargement de {0}...", value);
                _Plugin.Refresh();
            }
        }
    }
}
