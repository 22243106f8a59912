// Additions for 003 to the replacement of the product's AvTextBox library: a caption and its value side by side, the names of the classification levels and of the sale tariffs, record fields that may name a record to create.
using System;
using System.Windows.Forms;

namespace AvTextBox
{
    /// <summary>Deux libellés : Nom (la légende, à gauche) et Donnee (la valeur, le reste).</summary>
    public partial class DoubleLabel : UserControl
    {
        public readonly Label Nom = new Label { Dock = DockStyle.Left, Width = 60 };
        public readonly Label Donnee = new Label { Dock = DockStyle.Fill };

        public DoubleLabel()
        {
            Controls.Add(Donnee);
            Controls.Add(Nom);
            Height = 16;
        }
    }
}

namespace AvTextBox
{
    /// <summary>Légende d'un niveau de classification (catégorie 1 à 4) : le nom que les réglages lui donnent.</summary>
    public partial class AvCustomLabel : VegaControl.VLabel
    {
        public enum table { Categ_1 = 1, Categ_2, Categ_3, Categ_4 }
        private table _TableNumber = table.Categ_1;

        public table TableNumber
        {
            get { return _TableNumber; }
            set
            {
                _TableNumber = value;
                if (Parametre.Params.DesignMode) return;
                TemplateObjet.ParamsControl.ParamsComportement c = ((TemplateObjet.ParamsControl.ParamsValues)Parametre.CurrentUser.Params).Comportement;
                string nom = value == table.Categ_1 ? c.Categorie1 : value == table.Categ_2 ? c.Categorie2 : value == table.Categ_3 ? c.Categorie3 : c.Categorie4;
                Text = string.IsNullOrEmpty(nom) ? LoadResources.LoadPack.StringFormat("Catégorie {0}", (int)value) : nom;
            }
        }
    }

    /// <summary>Choix d'une tarification de vente (A à F), sous les noms que les réglages leur donnent.</summary>
    public partial class AvSelectTarification : VegaControl.VUserControl
    {
        private readonly ComboBox _Choix = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };

        public AvSelectTarification()
        {
            TemplateObjet.ParamsControl.ParamsComportement c = ((TemplateObjet.ParamsControl.ParamsValues)Parametre.CurrentUser.Params).Comportement;
            string[] noms = { c.TarificationA, c.TarificationB, c.TarificationC, c.TarificationD, c.TarificationE, c.TarificationF };
            for (int i = 0; i < noms.Length; i++)
                _Choix.Items.Add(string.IsNullOrEmpty(noms[i]) ? LoadResources.LoadPack.StringFormat("Tarif {0}", (char)('A' + i)) : noms[i]);
            _Choix.SelectedIndex = 0;
            Controls.Add(_Choix);
            Height = 21;
        }

        public RepCommon.Tarification Selected
        {
            get { return (RepCommon.Tarification)_Choix.SelectedIndex; }
            set { _Choix.SelectedIndex = Math.Max(0, (int)value); }
        }
    }
}

namespace AvTextBox
{
    /// <summary>Champ de recherche d'un enregistrement ; en création, le texte saisi peut nommer un enregistrement à créer.</summary>
    public partial interface AvAbstractRecherche
    {
        bool ModeCreation { get; set; }
        string Choix { get; set; }
    }

    public partial class AvRechFile : AvAbstractRecherche
    {
        /// <summary>Le texte saisi peut nommer un enregistrement qui n'existe pas encore (créé par l'appelant avec ce texte).</summary>
        public bool ModeCreation { get; set; }

        /// <summary>Longueur maximale de la saisie (0 : sans limite).</summary>
        public int MaxLength
        {
            get { return vSaisieText.MaxLength == 32767 ? 0 : vSaisieText.MaxLength; }
            set { vSaisieText.MaxLength = value <= 0 ? 32767 : value; }
        }

        /// <summary>La saisie désigne un enregistrement (en création : ou un texte pour en créer un) ; sinon l'erreur est montrée.</summary>
        public bool CheckMustExist()
        {
            if (ModeCreation && vSaisieText.Text.Trim() != "" && Choix == "") return true;
            return CheckMustExist(true);
        }
    }

    public partial class AvRControlSaisie
    {
        public AvRControlSaisie(AvAbstractRecherche Recherche) : this((AvRechFile)Recherche) { }

        /// <summary>Numéro de l'enregistrement choisi (0 : aucun, ou un texte à créer).</summary>
        public long ChoixNo { get { return AvRechFile.ChoixNo; } }

        /// <summary>Texte saisi dans le champ.</summary>
        public new string Text { get { return AvRechFile.vSaisieText.Text; } set { AvRechFile.vSaisieText.Text = value; } }
    }
}
