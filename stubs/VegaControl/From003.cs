// Additions for 003 to the replacement of the product's VegaControl library: plain panels of the theme, the colours and change event of a combo box, the filter button's choice of filters.
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VFlowLayoutPanel : FlowLayoutPanel { }
}

namespace VegaControl.Block
{
    /// <summary>Panneau de boutons d'action (tuiles).</summary>
    public partial class VPanelMetro : FlowLayoutPanel { }
}

namespace VegaControl
{
    public partial class VComboBox
    {
        /// <summary>Couleurs des lignes paires et impaires de la liste déroulante.</summary>
        public System.Drawing.Color BackColor_ligne1 { get; set; } = System.Drawing.SystemColors.Window;
        public System.Drawing.Color BackColor_ligne2 { get; set; } = System.Drawing.SystemColors.Window;
        public System.Drawing.Color ForeColor_ligne1 { get; set; } = System.Drawing.SystemColors.WindowText;
        public System.Drawing.Color ForeColor_ligne2 { get; set; } = System.Drawing.SystemColors.WindowText;
        /// <summary>Le choix a changé (par l'utilisateur ou le code).</summary>
        public event System.EventHandler DataChanged;

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (DataChanged != null) DataChanged(this, e);
        }
    }
}

namespace ExtractionWindow
{
    public partial class FiltreBouton
    {
        /// <summary>Le choix des filtres est fait (le composant a ses nouveaux filtres).</summary>
        public event System.EventHandler SelectedFilter;

        /// <summary>Vrai quand le composant a au moins un filtre.</summary>
        public bool IsFiltre
        {
            get { return FilterComponent != null && (FilterComponent.RAWFilter.Count > 0 || FilterComponent.GetFilterComponentsList().Count > 0); }
        }

        /// <summary>Choix des filtres : pour chaque filtre du composant, les numéros retenus (séparés par des virgules).</summary>
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            if (FilterComponent == null) return;
            using (Form f = new Form { Text = LoadResources.LoadPack.Translate("Filtres"), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, Width = 420, Height = 320 })
            {
                TextBox saisie = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
                System.Text.StringBuilder texte = new System.Text.StringBuilder();
                foreach (Filters.Extractor.Filter filtre in FilterComponent.RAWFilter.Values)
                {
                    System.Collections.Generic.List<string> nos = new System.Collections.Generic.List<string>();
                    foreach (System.Collections.Generic.KeyValuePair<string, Filters.Extractor.Filter.FilterMode> d in filtre.Datas)
                        if (d.Value == Filters.Extractor.Filter.FilterMode.Include) nos.Add(d.Key);
                    texte.AppendLine(filtre.Name + "=" + string.Join(",", nos));
                }
                saisie.Text = texte.ToString();
                Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                f.Controls.Add(saisie);
                f.Controls.Add(ok);
                f.AcceptButton = ok;
                if (f.ShowDialog(FindForm()) != DialogResult.OK) return;
                FilterComponent.Invalidate();
                foreach (string ligne in saisie.Lines)
                {
                    int i = ligne.IndexOf('=');
                    if (i <= 0) continue;
                    foreach (string no in ligne.Substring(i + 1).Split(','))
                        if (no.Trim() != "") FilterComponent.Include(ligne.Substring(0, i).Trim(), no.Trim());
                }
            }
            if (SelectedFilter != null) SelectedFilter(this, System.EventArgs.Empty);
        }
    }
}

namespace VegaControl
{
    public partial class VRetractGroup2
    {
        /// <summary>Le groupe montre une poignée pour le replier (double-clic sur le groupe).</summary>
        public bool ProvideGrip { get; set; }

        protected override void OnDoubleClick(System.EventArgs e)
        {
            base.OnDoubleClick(e);
            if (ProvideGrip) IsCollapsed = !IsCollapsed;
        }
    }
}

namespace VegaControl
{
    /// <summary>
    /// Liste et index d'image des boutons : sous Mono, un index hors de la liste lève une exception et une
    /// liste sans l'image demandée fait planter le dessin ; ici le bouton ne reçoit la liste que si elle
    /// contient l'image demandée (sinon il n'affiche pas d'image, comme sous .NET).
    /// </summary>
    internal sealed class ImageBouton
    {
        internal ImageList Liste;
        internal int Index = -1;

        internal void Applique(ButtonBase b)
        {
            bool ok = Liste != null && Index >= 0 && Index < Liste.Images.Count;
            if (!ok)
                b.ImageIndex = -1;
            b.ImageList = ok ? Liste : null;
            if (ok)
                b.ImageIndex = Index;
        }
    }

    public partial class VRadioButton
    {
        private readonly ImageBouton _Img = new ImageBouton();
        public new ImageList ImageList { get { return _Img.Liste; } set { _Img.Liste = value; _Img.Applique(this); } }
        public new int ImageIndex { get { return _Img.Index; } set { _Img.Index = value; _Img.Applique(this); } }
    }

    public partial class VCheckBox
    {
        private readonly ImageBouton _Img = new ImageBouton();
        public new ImageList ImageList { get { return _Img.Liste; } set { _Img.Liste = value; _Img.Applique(this); } }
        public new int ImageIndex { get { return _Img.Index; } set { _Img.Index = value; _Img.Applique(this); } }
    }

    public partial class VButton
    {
        private readonly ImageBouton _Img = new ImageBouton();
        public new ImageList ImageList { get { return _Img.Liste; } set { _Img.Liste = value; _Img.Applique(this); } }
        public new int ImageIndex { get { return _Img.Index; } set { _Img.Index = value; _Img.Applique(this); } }
    }
}
