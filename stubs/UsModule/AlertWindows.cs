// Replaces the product's UsModule library (not in this repository): the small alert windows shown in the corner of the screen, real WinForms windows.
using System.Drawing;
using System.Windows.Forms;

namespace UsModule
{
    /// <summary>Alerte montrée en bas à droite de l'écran pendant DureeSec secondes.</summary>
    public partial class GeneralAlertWindow : Form
    {
        protected readonly Label Message = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };

        public GeneralAlertWindow(string Titre, string Texte, int DureeSec)
        {
            Text = Titre;
            Message.Text = Texte;
            Controls.Add(Message);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(320, 110);
            Rectangle zone = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(zone.Right - Width - 8, zone.Bottom - Height - 8);
            if (DureeSec > 0)
            {
                Timer t = new Timer { Interval = DureeSec * 1000 };
                t.Tick += delegate { t.Stop(); Close(); };
                t.Start();
            }
            Show();
        }
    }

    /// <summary>Avancement d'un travail du service (PercentMade de 0 à 100) ; se ferme à 100.</summary>
    public partial class ProgressAlertWindow : GeneralAlertWindow
    {
        private readonly ProgressBar _Barre = new ProgressBar { Dock = DockStyle.Bottom };

        public ProgressAlertWindow(string Texte) : base("", Texte, 0) { Controls.Add(_Barre); }

        public int PercentMade
        {
            get { return _Barre.Value; }
            set
            {
                _Barre.Value = System.Math.Max(0, System.Math.Min(100, value));
                if (value > 99) Close();
            }
        }

        public void ChangeMsg(string Texte) { Message.Text = Texte; }
    }
}

namespace UsModule.Menus { internal static class Marqueur { } }
