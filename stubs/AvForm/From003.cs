// Additions for 003 to the replacement of the product's AvForm library: tabs (TabForm) that a container (ConteneurTabForm) shows and keeps told of its context control.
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
        /// <summary>Le contrôle de contexte redemande les valeurs saisies dans l'onglet.</summary>
        public virtual void ReturnControl(Control ContextControl) { }
        public virtual void UpdateIU(UserConfort UserConfort) { }
    }

    /// <summary>Onglets (TabForm), une page chacun ; l'onglet montré reçoit le contrôle de contexte.</summary>
    public partial class ConteneurTabForm : TabControl
    {
        private Control _ContextControl;
        private readonly List<TabForm> _TabForms = new List<TabForm>();
        public List<TabForm> TabForms { get { return _TabForms; } }

        /// <summary>Ajoute l'onglet dans une page à son titre, avant la page nommée Position ("-" ou inconnue : à la fin).</summary>
        public void AddTabForm(TabForm Tab, string Position)
        {
            TabPage page = new TabPage(Tab.Titre) { Name = Tab.Name };
            Tab.Dock = DockStyle.Fill;
            page.Controls.Add(Tab);
            int index = TabPages.IndexOfKey(Position ?? "");
            if (index < 0) TabPages.Add(page); else TabPages.Insert(index, page);
            _TabForms.Add(Tab);
        }

        /// <summary>Donne le contrôle de contexte à chaque onglet (visible : celui de la page montrée).</summary>
        public void ReturnControls(Control ContextControl)
        {
            _ContextControl = ContextControl;
            foreach (TabForm tab in _TabForms) tab.ContextControlChanged(ContextControl, tab.Parent == SelectedTab);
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
