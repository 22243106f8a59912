// Additions for 018 to the replacement of the product's AvTextBox library (not in this repository): real WinForms pickers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AvTextBox
{
    /// <summary>Sélecteur d'une valeur (couleur, police) : aperçu vPanel, bouton vSelect qui ouvre le dialogue, bouton vDefault qui remet la valeur par défaut.</summary>
    public abstract partial class AvSelecteur : VegaControl.VUserControl
    {
        public readonly VegaControl.VPanel vPanel = new VegaControl.VPanel { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
        public readonly VegaControl.VButton vSelect = new VegaControl.VButton { Dock = DockStyle.Right, Width = 24, Text = "..." };
        public readonly VegaControl.VButton vDefault = new VegaControl.VButton { Dock = DockStyle.Right, Width = 24, Text = "X" };
        public event EventHandler DataChanged;

        protected AvSelecteur()
        {
            Controls.Add(vPanel); Controls.Add(vSelect); Controls.Add(vDefault);
            vSelect.Click += (s, e) => Choisir();
            vDefault.Click += (s, e) => { Defaut(); OnDataChanged(); };
        }

        protected abstract void Choisir();
        protected abstract void Defaut();
        protected void OnDataChanged() { DataChanged?.Invoke(this, EventArgs.Empty); }
    }

    public partial class AvCouleurs : AvSelecteur
    {
        public Color DefaultColor { get; set; }
        public Color Color { get { return vPanel.BackColor; } set { vPanel.BackColor = value; } }

        protected override void Choisir()
        {
            using (ColorDialog D = new ColorDialog { Color = Color })
                if (D.ShowDialog(this) == DialogResult.OK) { Color = D.Color; OnDataChanged(); }
        }
        protected override void Defaut() { Color = DefaultColor; }
    }

    public partial class AvFont : AvSelecteur
    {
        private Font _SelectFont;
        public Font DefaultSelectFont { get; set; }
        public Font SelectFont { get { return _SelectFont; } set { _SelectFont = value; vPanel.Text = value == null ? "" : value.Name + " " + value.SizeInPoints; } }

        protected override void Choisir()
        {
            using (FontDialog D = new FontDialog { Font = SelectFont ?? Font })
                if (D.ShowDialog(this) == DialogResult.OK) { SelectFont = D.Font; OnDataChanged(); }
        }
        protected override void Defaut() { SelectFont = DefaultSelectFont; }
    }

    /// <summary>Chemin saisi ou choisi par un bouton ; DataValidated quand la saisie est validée.</summary>
    public partial class AvChemin : VegaControl.VUserControl
    {
        protected readonly VegaControl.VTextBox vText = new VegaControl.VTextBox { Dock = DockStyle.Fill };
        protected readonly VegaControl.VButton vChoix = new VegaControl.VButton { Dock = DockStyle.Right, Width = 24, Text = "..." };
        public event EventHandler DataChanged;
        public event EventHandler DataValidated;

        public AvChemin()
        {
            Controls.Add(vText); Controls.Add(vChoix);
            vText.TextChanged += (s, e) => DataChanged?.Invoke(this, e);
            vText.Validated += (s, e) => DataValidated?.Invoke(this, e);
            vChoix.Click += (s, e) => { string c = Choisir(vText.Text); if (c != null) { vText.Text = c; DataValidated?.Invoke(this, e); } };
        }

        protected virtual string Choisir(string Actuel)
        {
            using (OpenFileDialog D = new OpenFileDialog { FileName = Actuel })
                return D.ShowDialog(this) == DialogResult.OK ? D.FileName : null;
        }
    }

    public partial class AvFichier : AvChemin
    {
        public string Fichier { get { return vText.Text; } set { vText.Text = value ?? ""; } }
    }

    public partial class AvRepertoire : AvChemin
    {
        public string Repertoire { get { return vText.Text; } set { vText.Text = value ?? ""; } }

        protected override string Choisir(string Actuel)
        {
            using (FolderBrowserDialog D = new FolderBrowserDialog { SelectedPath = Actuel })
                return D.ShowDialog(this) == DialogResult.OK ? D.SelectedPath : null;
        }
    }

    /// <summary>Jours de la semaine cochés ; DaysList les donne en chiffres (0 = dimanche), séparés par des virgules.</summary>
    public partial class AvSelectDays : VegaControl.VGroupBox
    {
        private readonly CheckBox[] _Jours = new CheckBox[7];
        public event EventHandler DataChanged;

        public AvSelectDays()
        {
            FlowLayoutPanel P = new FlowLayoutPanel { Dock = DockStyle.Fill };
            Controls.Add(P);
            for (int i = 0; i < 7; i++)
            {
                _Jours[i] = new CheckBox { Text = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[i], AutoSize = true };
                _Jours[i].CheckedChanged += (s, e) => DataChanged?.Invoke(this, e);
                P.Controls.Add(_Jours[i]);
            }
        }

        public string Libelle { get { return Text; } set { Text = value; } }

        public string DaysList
        {
            get { return string.Join(",", Array.FindAll(new[] { 0, 1, 2, 3, 4, 5, 6 }, i => _Jours[i].Checked)); }
            set
            {
                string[] L = (value ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < 7; i++) _Jours[i].Checked = Array.IndexOf(L, i.ToString()) >= 0;
            }
        }
    }
}

namespace AvTextBox
{
    public partial class AvRechFile
    {
        /// <summary>Fenêtre au-dessus de laquelle la recherche s'ouvre.</summary>
        public System.Windows.Forms.Form FormInvoke { get; set; }

        /// <summary>Choisit l'enregistrement de la référence et affiche son nom.</summary>
        public void RechercheParRef(string Reference) { Choix = Reference; }

        /// <summary>Texte saisi de départ.</summary>
        public void InitText(string Texte) { vSaisieText.Text = Texte ?? ""; }
    }
}

namespace AvTextBox
{
    public partial class AvCtrlRecherche
    {
        /// <summary>Mode de recherche : les sites internet.</summary>
        public enum EMode { SITEINTERNET }
    }
}

namespace AvTextBox
{
    /// <summary>Saisie d'une case de liste par une liste déroulante : la valeur est { choix }.</summary>
    public partial class AvRControlComboBox : Listes.ControlSaisie
    {
        private readonly System.Windows.Forms.ComboBox _Combo = new System.Windows.Forms.ComboBox { Dock = System.Windows.Forms.DockStyle.Fill, DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList };

        public AvRControlComboBox() { Controls.Add(_Combo); }

        public void Clear() { _Combo.Items.Clear(); }
        public void Add(object Choix) { _Combo.Items.Add(Choix); }

        public override object Donnee
        {
            get { return new object[] { _Combo.SelectedItem }; }
            set
            {
                object[] v = value as object[];
                _Combo.SelectedItem = v != null && v.Length > 0 ? v[0] : value;
            }
        }
    }
}
