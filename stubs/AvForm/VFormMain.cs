// Replaces the product's AvForm library (not in this repository): what the main window uses of the application's windows (menus, saved positions, forced closing, general events, suspended windows).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TemplateObjet;
using VegaControl;

namespace AvForm
{
    public partial class ThemeForm : IUpdateIU
    {
        /// <summary>Le service est en mode isolé / en mode école : les fenêtres le montrent.</summary>
        public static bool Isolation;
        public static bool ModeEcole;

        /// <summary>Nom sous lequel la position de la fenêtre est gardée (vide : non gardée).</summary>
        public string NomDeSauveGarde { get; set; } = "";

        /// <summary>Remet la fenêtre à la position gardée dans les réglages de confort de l'utilisateur.</summary>
        public void LoadPosForm()
        {
            if (NomDeSauveGarde == "" || Parametre.CurrentUser.ConfortParams == null) return;
            string pos = Convert.ToString(Parametre.CurrentUser.ConfortParams.GetParam("positions", NomDeSauveGarde, ""));
            if (pos == "") return;
            Rectangle r = (Rectangle)new RectangleConverter().ConvertFromInvariantString(pos);
            if (Screen.FromRectangle(r).WorkingArea.IntersectsWith(r)) Bounds = r;
        }

        /// <summary>Garde la position de la fenêtre (fenêtre normale seulement).</summary>
        public void SauvePosForm()
        {
            if (NomDeSauveGarde == "" || Parametre.CurrentUser.ConfortParams == null || WindowState != FormWindowState.Normal) return;
            Parametre.CurrentUser.ConfortParams.SetParam("positions", NomDeSauveGarde, new RectangleConverter().ConvertToInvariantString(Bounds));
        }

        /// <summary>Applique les réglages de l'utilisateur aux contrôles de la fenêtre qui en tiennent compte.</summary>
        public virtual void UpdateIU(UserConfort UserConfort)
        {
            _UpdateIU(Controls, UserConfort);
        }

        private static void _UpdateIU(Control.ControlCollection Controls, UserConfort UserConfort)
        {
            foreach (Control c in Controls)
            {
                if (c is IUpdateIU) ((IUpdateIU)c).UpdateIU(UserConfort);
                else _UpdateIU(c.Controls, UserConfort);
            }
        }
    }

    public partial class VForm
    {
        public delegate void VFormOpeningEventHandler(VForm Form, EventArgs e);

        /// <summary>Copie d'écran / demande de support demandées depuis une fenêtre (sender : la fenêtre).</summary>
        public static event EventHandler ScreenshotGeneralEvent;
        public static event EventHandler SupportGeneralEvent;
        /// <summary>Une fenêtre s'ouvre.</summary>
        public static event VFormOpeningEventHandler VFormOpening;

        /// <summary>Fermeture voulue par le programme (plus de question à l'utilisateur).</summary>
        public bool ForceClose { get; set; }

        /// <summary>Menu principal de la fenêtre (null : aucun).</summary>
        public virtual VMainMenu MainMenu { get { return null; } }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (VFormOpening != null) VFormOpening(this, e);
        }

        /// <summary>F12 : copie d'écran de la fenêtre ; Ctrl+F12 : demande de support.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F12 && ScreenshotGeneralEvent != null) { ScreenshotGeneralEvent(this, EventArgs.Empty); return true; }
            if (keyData == (Keys.Control | Keys.F12) && SupportGeneralEvent != null) { SupportGeneralEvent(this, EventArgs.Empty); return true; }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    /// <summary>Les fenêtres ouvertes ; à la déconnexion celles d'un utilisateur sont cachées, rendues à sa reconnexion.</summary>
    public partial class WindowsManager : IEnumerable<Form>
    {
        private readonly Dictionary<Form, string> _Suspendues = new Dictionary<Form, string>();

        public void SetMainWindow(Form Main) { MainWindow = Main; }

        /// <summary>Remet chaque fenêtre ouverte à sa position gardée.</summary>
        public void ReloadPosForm()
        {
            foreach (Form f in this)
                if (f is ThemeForm && f != MainWindow) ((ThemeForm)f).LoadPosForm();
        }

        /// <summary>Cache les fenêtres ouvertes (autres que la principale), gardées pour Utilisateur.</summary>
        public void SuspendAllWindows(string Utilisateur)
        {
            foreach (Form f in this)
                if (f != MainWindow && f.Visible && !_Suspendues.ContainsKey(f))
                {
                    _Suspendues[f] = Utilisateur;
                    f.Hide();
                }
        }

        /// <summary>Rend les fenêtres cachées pour Utilisateur.</summary>
        public void ResumeAllWindows(string Utilisateur)
        {
            foreach (KeyValuePair<Form, string> p in new List<KeyValuePair<Form, string>>(_Suspendues))
                if (p.Value == Utilisateur)
                {
                    _Suspendues.Remove(p.Key);
                    if (!p.Key.IsDisposed) p.Key.Show();
                }
        }

        /// <summary>Ferme les fenêtres cachées.</summary>
        public void CloseAllDesactivatedWindows()
        {
            foreach (Form f in new List<Form>(_Suspendues.Keys))
                if (!f.IsDisposed) f.Close();
            _Suspendues.Clear();
        }

        public IEnumerator<Form> GetEnumerator()
        {
            List<Form> l = new List<Form>();
            foreach (Form f in Application.OpenForms) l.Add(f);
            foreach (Form f in _Suspendues.Keys) if (!l.Contains(f) && !f.IsDisposed) l.Add(f);
            return l.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
