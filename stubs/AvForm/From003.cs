// Additions for 003 to the replacement of the product's AvForm library: tabs (TabForm) that a container (ConteneurTabForm) shows and keeps told of its context control, their floating events, the coded input errors, a window's integrated toolbox.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TemplateObjet;

namespace AvForm.FormFlottante
{
    /// <summary>Onglet : un contrôle montré dans une page d'un ConteneurTabForm, titré par Titre, tenu au courant du contrôle de contexte.</summary>
    public partial class TabForm : UserControl, IUpdateIU
    {
        public string Titre { get; set; } = "";
        public string NomDeSauveGarde { get; set; } = "";
        /// <summary>Taille de l'onglet quand il est montré seul dans une fenêtre.</summary>
        public int FormWidth { get; set; }
        public int FormHeight { get; set; }
        public Size FormSize { get; set; }
        public Size FormMinimumSize { get; set; }

        /// <summary>Le contrôle de contexte (la fiche qui porte le conteneur) a changé ; IsVisible : l'onglet est celui montré.</summary>
        public virtual void ContextControlChanged(Control ContextControl, bool IsVisible) { }
        /// <summary>Le conteneur donne le contrôle de contexte à l'onglet (par défaut : ContextControlChanged, l'onglet montré ou non).</summary>
        public virtual void ReturnControl(Control ContextControl) { ContextControlChanged(ContextControl, IsVisible); }
        public virtual void UpdateIU(UserConfort UserConfort) { }
    }

    /// <summary>Onglets (TabForm), une page chacun ; l'onglet montré reçoit le contrôle de contexte.</summary>
    public partial class ConteneurTabForm : TabControl
    {
        private Control _ContextControl;
        private readonly List<TabForm> _TabForms = new List<TabForm>();
        public List<TabForm> TabForms { get { return _TabForms; } }

        /// <summary>Ajoute l'onglet dans une page à son titre, avant la page nommée Position, après elle si Position est « +nom » ("-" ou inconnue : à la fin).</summary>
        public void AddTabForm(TabForm Tab, string Position)
        {
            TabPage page = new TabPage(Tab.Titre) { Name = Tab.Name };
            Tab.Dock = DockStyle.Fill;
            page.Controls.Add(Tab);
            Position = Position ?? "";
            bool apres = Position.StartsWith("+");
            int index = TabPages.IndexOfKey(apres ? Position.Substring(1) : Position);
            if (index >= 0 && apres) index++;
            if (index < 0 || index >= TabPages.Count) TabPages.Add(page); else TabPages.Insert(index, page);
            _TabForms.Add(Tab);
            // Un onglet ajouté après que le conteneur a reçu son contexte le reçoit aussi.
            if (_ContextControl != null) Tab.ReturnControl(_ContextControl);
        }

        /// <summary>Donne le contrôle de contexte à chaque onglet (ReturnControl ; visible : celui de la page montrée).</summary>
        public void ReturnControls(Control ContextControl)
        {
            _ContextControl = ContextControl;
            foreach (TabForm tab in _TabForms) tab.ReturnControl(ContextControl);
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (_ContextControl != null && SelectedTab != null)
                foreach (TabForm tab in _TabForms) if (tab.Parent == SelectedTab) tab.ContextControlChanged(_ContextControl, true);
        }
    }
}

namespace AvForm
{
    public partial class VForm
    {
        private readonly List<string> _NamesForAddPlugin = new List<string>();
        /// <summary>Noms (en minuscules) sous lesquels les plug-ins ajoutent à cette fenêtre, en plus de son type.</summary>
        public IList<string> NamesForAddPlugin { get { return _NamesForAddPlugin.AsReadOnly(); } }
        public void AddNameForAddPlugin(string Name) { _NamesForAddPlugin.Add((Name ?? "").ToLowerInvariant()); }
    }
}

namespace AvForm.FormFlottante
{
    public partial class TabForm
    {
        public delegate void EventMoveEncrage(object sender, System.EventArgs e);
        /// <summary>L'onglet revient dans son conteneur (EventEncrage) ou en sort dans une fenêtre flottante (EventFlottant).</summary>
        public event EventMoveEncrage EventEncrage;
        public event EventMoveEncrage EventFlottant;
        /// <summary>Le conteneur a montré l'onglet pour la première fois.</summary>
        public event System.EventHandler EvLoadConteneur;
        protected readonly VegaControl.VTooltip vToolTip = new VegaControl.VTooltip();
        private bool _Charge;

        /// <summary>Vrai quand l'onglet est la page montrée de son conteneur (ou qu'il est seul dans sa fenêtre).</summary>
        public bool IsVisible
        {
            get
            {
                TabPage page = Parent as TabPage;
                TabControl conteneur = page == null ? null : page.Parent as TabControl;
                return conteneur == null ? Visible : conteneur.SelectedTab == page;
            }
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && !_Charge && Parent != null)
            {
                _Charge = true;
                if (EvLoadConteneur != null) EvLoadConteneur(this, System.EventArgs.Empty);
            }
        }

        /// <summary>L'onglet se ferme (son contrôle est détruit avec sa fenêtre).</summary>
        public event System.EventHandler Close;

        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            if (!RecreatingHandle && Close != null) Close(this, System.EventArgs.Empty);
            base.OnHandleDestroyed(e);
        }
    }
}

namespace AvForm
{
    public partial class VCtrlHotSpot
    {
        /// <summary>Messages d'erreur des saisies.</summary>
        public enum EMessageInfra { AvTAJahError = 150994945 }
        public VCtrlHotSpot(Control Control, EMessageInfra Message) : this(Control, (int)Message) { }
    }

    public partial class VForm
    {
        private Panel _Boite;
        private Control _BoiteControle;

        /// <summary>Ouvre dans la fenêtre une boîte à outils titrée : Creation (re)fait son contrôle, Affichage le met à jour.</summary>
        public void OpenIntegratedToolbox(string Titre, System.Func<Control, Control> Creation, System.Action<Control> Affichage)
        {
            if (_Boite == null)
            {
                _Boite = new Panel { Dock = DockStyle.Right, Width = 320, BorderStyle = BorderStyle.FixedSingle };
                Controls.Add(_Boite);
            }
            Control c = Creation(_BoiteControle);
            if (c != _BoiteControle)
            {
                _Boite.Controls.Clear();
                Label titre = new Label { Text = Titre, Dock = DockStyle.Top, Height = 20 };
                c.Dock = DockStyle.Fill;
                _Boite.Controls.Add(c);
                _Boite.Controls.Add(titre);
                _BoiteControle = c;
            }
            _Boite.Visible = true;
            if (Affichage != null) Affichage(c);
        }

        /// <summary>Ferme la boîte à outils (son contrôle est gardé pour la prochaine ouverture).</summary>
        public void CloseIntegratedToolbox()
        {
            if (_Boite != null) _Boite.Visible = false;
        }
    }
}
