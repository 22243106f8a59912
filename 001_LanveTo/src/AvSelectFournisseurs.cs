/*
 * Shows one row per brand in the marques dictionary whose supplier list holds more than one entry,
 * and lets the user pick a single supplier for each row through a supplier search editor in the
 * second column. Each validated pick replaces that brand's list in the dictionary given to the
 * constructor and records the choice per row in _VerifyListing, which SelectedFournisseurs
 * exposes. The Valider button keeps the dialog open while any row's supplier cell is empty.
 */
namespace LanveTo
{
    using AvForm;
    using AvTextBox;
    using Listes;
    using RepCommon;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using TemplateObjet;
    using VegaControl;
    using VegaControl.Templates;

    public class AvSelectFournisseurs : VForm
    {
        private IContainer components;
        private ListeAvecBouton listeAvecBouton1;
        private BColumnHeader bColumnHeader1;
        private BColumnHeader bColumnHeader2;
        private VButtonTemplate vButtonValider;
        private VLabel vLabelExplain;
        private readonly AvRechFile _AvFournisseur = new AvRechFile();
        private Dictionary<string, string> _Marques = new Dictionary<string, string>();
        /// <summary>
        /// Holds the caller's own dictionary once the two-argument constructor runs, so
        /// AffectNewNoFournisseur changes lists the caller still refers to.
        /// </summary>
        private Dictionary<string, List<string>> _FournisseursParMarque = new Dictionary<string, List<string>>();
        /// <summary>
        /// Maps a row index to the supplier chosen on that row; only rows the user edited and
        /// validated appear here.
        /// </summary>
        public Dictionary<int, string> _VerifyListing = new Dictionary<int, string>();

        public AvSelectFournisseurs()
        {
            this.InitializeComponent();
            this._AvFournisseur.TableToUse = AvRechFile.table.FOURNISSEUR;
            this.listeAvecBouton1.ControlSaisies.Add(new AvRControlSaisie(this._AvFournisseur));
            this.bColumnHeader2.FormatChamp = RepCommon.ColumnCasing.Style;
            // Cells of the supplier column are displayed through _TransformNiveau.
            this.bColumnHeader2.procStyle = new ProcedureFormatage.PTransform(this._TransformNiveau);
        }

        public AvSelectFournisseurs(Dictionary<string, string> marques, Dictionary<string, List<string>> fournParMarque) : this()
        {
            this._Marques = marques;
            this._FournisseursParMarque = fournParMarque;
            // Only this constructor installs the row builder, so a form made with the
            // parameterless constructor gets no rows from ConstructionList.
            this.listeAvecBouton1.ThreadStart = new ListeAvecBouton.ListDelegateOrder(this.ConstructionList);
        }

        private void ConstructionList(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
        {
            foreach (KeyValuePair<string, string> pair in this._Marques)
            {
                // Every key of marques must also be a key of fournParMarque, or the indexer throws
                // KeyNotFoundException; brands with zero or one supplier get no row.
                if (this._FournisseursParMarque[pair.Key].Count > 1)
                {
                    BListViewItem item = new BListViewItem(2);
                    item.data[0].donnee = pair.Value;
                    item.Tag = pair.Key;
                    // The supplier cell starts as an array whose first element is empty, which the
                    // Valider check treats as not yet filled.
                    item.data[1].donnee = new object[] { "", "" };
                    ItemsTrie.Add(item);
                }
            }
        }

        private void listeAvecBouton1_SelectEdit(object sender, EventArgsEdit e)
        {
            // The supplier search is given the row's brand key as its filter before the editor
            // opens.
            this._AvFournisseur.Filtre = Convert.ToString(this.listeAvecBouton1.Items[e.Ligne].Tag);
        }

        private void listeAvecBouton1_ValideEdit(object sender, EventArgsEdit e)
        {
            // The editor is found through the column's TypeSaisie; nothing is recorded unless its
            // OnValidating succeeds.
            if (this.listeAvecBouton1.ControlSaisies[this.listeAvecBouton1.Columns[e.Colonne].TypeSaisie].OnValidating())
            {
                this.AffectNewNoFournisseur(Convert.ToString(this.listeAvecBouton1.Items[e.Ligne].Tag), this._AvFournisseur.Choix);
                // Keying by row index means a second edit of the same row overwrites the earlier
                // choice instead of adding another entry.
                if (this._VerifyListing.ContainsKey(e.Ligne))
                {
                    this._VerifyListing[e.Ligne] = this._AvFournisseur.Choix;
                }
                else
                {
                    this._VerifyListing.Add(e.Ligne, this._AvFournisseur.Choix);
                }
            }
        }

        private void vButtonValider_Click(object sender, EventArgs e)
        {
            bool valid = true;
            foreach (BListViewItem item in this.listeAvecBouton1.Items)
            {
                // A cell counts as empty when it is null, converts to an empty string, is an empty
                // array, or is an array whose first element is empty.
                if ((item.data[1].donnee == null) || (Convert.ToString(item.data[1].donnee) == "") || ((item.data[1].donnee is object[]) && ((((object[]) item.data[1].donnee).Length == 0) || (Convert.ToString(((object[]) item.data[1].donnee)[0]) == ""))))
                {
                    int message = 0x9000001;
                    VCtrlHotSpot spot = new VCtrlHotSpot(this._AvFournisseur, message);
                    // The button carries DialogResult.OK, so resetting it to None here is what
                    // stops the form from closing on an incomplete row.
                    base.DialogResult = DialogResult.None;
                    valid = false;
                    break;
                }
            }
            if (valid)
            {
                base.Close();
            }
        }

        private void AffectNewNoFournisseur(string noMarque, string noFournisseur)
        {
            // The brand's list is emptied and given the one chosen supplier, leaving exactly one
            // entry.
            this._FournisseursParMarque[noMarque].Clear();
            this._FournisseursParMarque[noMarque].Add(noFournisseur);
        }

        private string _TransformNiveau(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            return TemplateObjet.API.FormatString.Style((string) Reader[0]);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listeAvecBouton1 = new ListeAvecBouton();
            this.bColumnHeader1 = new BColumnHeader();
            this.bColumnHeader2 = new BColumnHeader();
            this.vButtonValider = new VButtonTemplate();
            this.vLabelExplain = new VLabel();
            base.SuspendLayout();
            this.listeAvecBouton1.AllowDrop = true;
            this.listeAvecBouton1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listeAvecBouton1.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.listeAvecBouton1.BackColor_ligne2 = SystemColors.Window;
            this.listeAvecBouton1.BCreer = null;
            this.listeAvecBouton1.BModifier = null;
            this.listeAvecBouton1.BSelect = null;
            this.listeAvecBouton1.BSupprimer = null;
            this.listeAvecBouton1.ColorDisable = SystemColors.GrayText;
            this.listeAvecBouton1.ColorFondTotal = SystemColors.Window;
            this.listeAvecBouton1.ColorGrille = Color.LightGray;
            this.listeAvecBouton1.ColorPreSelectFond = Color.FromArgb(233, 242, 250);
            this.listeAvecBouton1.ColorSelectContour = SystemColors.Highlight;
            this.listeAvecBouton1.ColorSelectFond = Color.FromArgb(189, 219, 248);
            this.listeAvecBouton1.ColorTotal = SystemColors.WindowText;
            this.listeAvecBouton1.Columns.AddRange(new BColumnHeader[] { this.bColumnHeader1, this.bColumnHeader2 });
            this.listeAvecBouton1.ForeColor_ligne1 = SystemColors.WindowText;
            this.listeAvecBouton1.ForeColor_ligne2 = SystemColors.WindowText;
            this.listeAvecBouton1.Location = new Point(12, 46);
            this.listeAvecBouton1.Name = "listeAvecBouton1";
            this.listeAvecBouton1.SaisieBox = true;
            this.listeAvecBouton1.SelectNiveauTree = 0;
            this.listeAvecBouton1.Size = new Size(514, 179);
            this.listeAvecBouton1.TabIndex = 0;
            this.listeAvecBouton1.TailleHeader = 20;
            this.listeAvecBouton1.Tailleligne = 18;
            this.listeAvecBouton1.TailleSupHeader = 20;
            this.listeAvecBouton1.Text = "listeAvecBouton1";
            this.vToolTip.SetToolTip(this.listeAvecBouton1, "");
            this.listeAvecBouton1.TreeColumn = null;
            this.listeAvecBouton1.TypeFormSaisie = "";
            this.listeAvecBouton1.SelectEdit += new BListView.PEdit(this.listeAvecBouton1_SelectEdit);
            this.listeAvecBouton1.ValideEdit += new BListView.PEdit(this.listeAvecBouton1_ValideEdit);
            this.bColumnHeader1.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.bColumnHeader1.ColForeColor = Color.Black;
            this.bColumnHeader1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.bColumnHeader1.ForeColor = SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.listeAvecBouton1;
            this.bColumnHeader1.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.bColumnHeader1.Text = "Marque";
            this.bColumnHeader1.Width = 150;
            this.bColumnHeader2.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.bColumnHeader2.ColForeColor = Color.Black;
            this.bColumnHeader2.ColonneEdit = true;
            this.bColumnHeader2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.bColumnHeader2.ForeColor = SystemColors.ControlText;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this.listeAvecBouton1;
            this.bColumnHeader2.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.bColumnHeader2.Text = "Fournisseurs";
            this.bColumnHeader2.TypeSaisie = 1;
            this.bColumnHeader2.Width = 220;
            this.vButtonValider.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vButtonValider.ButtonTemplate = default(VButtonTemplateType);
            this.vButtonValider.DialogResult = DialogResult.OK;
            this.vButtonValider.IconSize = 32;
            this.vButtonValider.Image = null;
            this.vButtonValider.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonValider.ImageFromIconPack = "Ok";
            this.vButtonValider.Location = new Point(451, 231);
            this.vButtonValider.MultiLineLabel = true;
            this.vButtonValider.Name = "vButtonValider";
            this.vButtonValider.Size = new Size(75, 23);
            this.vButtonValider.TabIndex = 1;
            this.vButtonValider.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vButtonValider, "Valide les modifications et ferme la fenêtre");
            this.vButtonValider.UseVisualStyleBackColor = true;
            this.vButtonValider.Click += new EventHandler(this.vButtonValider_Click);
            this.vLabelExplain.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vLabelExplain.ForeColor = SystemColors.WindowText;
            this.vLabelExplain.Location = new Point(12, 9);
            this.vLabelExplain.Name = "vLabelExplain";
            this.vLabelExplain.Size = new Size(514, 34);
            this.vLabelExplain.TabIndex = 2;
            this.vLabelExplain.Text = "Plusieurs fournisseurs sont possibles pour une marque donnée. Veuillez sélectionner un seul fournisseur pour chaque marque.";
            this.vToolTip.SetToolTip(this.vLabelExplain, "");
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(538, 266);
            base.Controls.Add(this.vLabelExplain);
            base.Controls.Add(this.vButtonValider);
            base.Controls.Add(this.listeAvecBouton1);
            base.Name = "SelectFournisseurs";
            this.Text = "Selection des fournisseurs par marque";
            this.vToolTip.SetToolTip(this, "");
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the choices in the order _VerifyListing enumerates them, one per edited row;
        /// rows never edited contribute nothing.
        /// </summary>
        [Browsable(false)]
        public List<string> SelectedFournisseurs
        {
            get
            {
                List<string> list = new List<string>();
                foreach (KeyValuePair<int, string> pair in this._VerifyListing)
                {
                    list.Add(pair.Value);
                }
                return list;
            }
        }
    }
}
