// Additions for 001 to the replacement of the product's VegaControl library: the base controls of the dialogs, real WinForms controls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VMenuItem
    {
        public VMenuItem(string text, MenuItem[] items) : base(text, items) { }
    }

    public partial class VUserControl : UserControl { }

    public partial class VLabel : Label { }

    public partial class VPanel : Panel { }

    public partial class VGroupBox : GroupBox { }

    /// <summary>Zone de texte ; PressTabKey signale la touche Tab (Handled : la touche ne passe pas au contrôle suivant).</summary>
    public partial class VTextBox : TextBox
    {
        public partial class EventArgTab : System.EventArgs
        {
            public bool Shift;
            public bool Handled;
        }

        public event System.EventHandler<EventArgTab> PressTabKey;
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Tab && PressTabKey != null)
            {
                EventArgTab e = new EventArgTab { Shift = (keyData & Keys.Shift) != 0 };
                PressTabKey(this, e);
                if (e.Handled) return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    public partial class VMaskedTextBox : MaskedTextBox { }

    public partial class VCheckBox : CheckBox { }

    /// <summary>Liste de Windows avec les couleurs de thème des listes du produit.</summary>
    public partial class VListView : ListView
    {
        public Color BackColor_ligne1 = Color.FromArgb(220, 232, 255);
        public Color BackColor_ligne2 = SystemColors.Window;
        public Color ForeColor_ligne1 = SystemColors.WindowText;
        public Color ForeColor_ligne2 = SystemColors.WindowText;
        public Color ColorDisable = SystemColors.GrayText;
        public Color ColorGrille = Color.LightGray;
        public Color ColorSelectContour = SystemColors.Highlight;
        public Color ColorSelectFond = Color.FromArgb(189, 219, 248);
        public ImageList HeaderImageList;
    }

    public partial class VTooltip : ToolTip
    {
        public VTooltip() { }
        public VTooltip(IContainer Container) : base(Container) { }
    }

    /// <summary>Bouton avec une image du pack d'icônes à la taille IconSize.</summary>
    public partial class VButton : Button
    {
        public int IconSize { get; set; } = 16;
        public bool MultiLineLabel { get; set; }
        /// <summary>Nom de l'image dans le pack d'icônes (le pack n'est pas là : le nom seul est gardé).</summary>
        public string ImageFromIconPack { get; set; }
    }

    /// <summary>Bouton qui ouvre une liste (flèche vers le bas).</summary>
    public partial class VButtonComboBox : VButton
    {
        public VButtonComboBox() { ImageAlign = ContentAlignment.MiddleRight; TextImageRelation = TextImageRelation.TextBeforeImage; }
    }

    /// <summary>Bouton qui ne prend pas le focus.</summary>
    public partial class BoutonSansFocus : VButton
    {
        public BoutonSansFocus() { SetStyle(ControlStyles.Selectable, false); }
    }

    /// <summary>Trait de séparation, en dégradé de ColorStart à ColorEnd.</summary>
    public partial class VSeparator : Control
    {
        public Color ColorStart { get; set; } = SystemColors.Control;
        public Color ColorEnd { get; set; } = SystemColors.Control;
        /// <summary>Trait clair au-dessus du trait sombre (en relief plutôt qu'en creux).</summary>
        public bool InverseColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = Height / 2;
            e.Graphics.DrawLine(InverseColor ? SystemPens.ControlLightLight : SystemPens.ControlDark, 0, y, Width, y);
            e.Graphics.DrawLine(InverseColor ? SystemPens.ControlDark : SystemPens.ControlLightLight, 0, y + 1, Width, y + 1);
        }
    }
}

namespace VegaControl.Templates
{
    public enum VButtonTemplateType { None, OK, Ok = OK, Cancel, Validez, Exit, Annuler = Cancel, Fermer = Exit, FormOk = OK, Stop = Cancel, Creer, ButtonValider = Validez, _Close = Exit, _Ok = OK, Normal = None, VCancel = Cancel, Valider = Validez, Ajouter, Modifier, Supprimer, TerminateRight, ActionRight, Apply, Editer, Selectionner, Quitter = Exit, cancel = Cancel, valider = Validez, Blue, Gray, ExcelLike,
        Nouveau = Creer, Effacer = Supprimer, AnnulerFermer = Exit, PrintActiv = Editer, Edit = Editer, Plus = Ajouter, Minus = Supprimer,
        Validate = Validez, Add = Ajouter, Modify = Modifier, Delete = Supprimer, Close = Exit, TP_ButtonCancel = Cancel, TP_ButtonCreateCopieStandard = Creer, BtnActionStd = ActionRight, BtnRemoveRedSmall = Supprimer, Default = None, Restaurer, SupprimerBloque,
        // 007
        Select = Selectionner }

    /// <summary>Bouton type : texte et image selon ButtonTemplate.</summary>
    public partial class VButtonTemplate : VButton
    {
        private VButtonTemplateType _ButtonTemplate;

        public VButtonTemplate() { Size = new Size(75, 23); }

        public VButtonTemplateType ButtonTemplate
        {
            get { return _ButtonTemplate; }
            set
            {
                _ButtonTemplate = value;
                switch (value)
                {
                    case VButtonTemplateType.OK: Text = "&OK"; break;
                    case VButtonTemplateType.Validez: Text = "&Valider"; break;
                    case VButtonTemplateType.Cancel: Text = "&Annuler"; break;
                    case VButtonTemplateType.Exit: Text = "&Fermer"; break;
                }
            }
        }
    }

    /// <summary>Texte d'explication en tête d'une fenêtre.</summary>
    public partial class VExplainations : Label
    {
        public bool ColorFix { get; set; }
    }
}

namespace VegaControl.VExt { internal static partial class Marqueur { } }
