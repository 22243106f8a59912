using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using logger;

namespace Rensaren
{
    /// <summary>Journal de l'application à l'écran (paramètre ParamsVegaLogsIntoWindows) : une seule fenêtre, ouverte à la première ligne.</summary>
    public class LogWindow : VForm
    {
        private static LogWindow _Current;
        private ListBox _Lines;

        public LogWindow()
        {
            _Lines = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true, Font = new Font(FontFamily.GenericMonospace, 8.25f) };
            Controls.Add(_Lines);
            ClientSize = new Size(700, 300);
            Text = LoadPack.Translate("Journal");
        }

        /// <summary>Ajoute la ligne à la fenêtre du journal (l'ouvre si elle ne l'est pas).</summary>
        public static void Log(LogLine Line)
        {
            if (_Current == null || _Current.IsDisposed)
            {
                _Current = new LogWindow();
                _Current.Show();
            }
            _Current._Lines.Items.Add(Line.ToString());
            _Current._Lines.TopIndex = _Current._Lines.Items.Count - 1;
        }
    }
}
