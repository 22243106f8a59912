/*
 * Lets the user pick one movement type from a single-column list. The constructor wires the inner
 * list's events, builds a List from TypeHandled, and then generates the rows. Each row shows the
 * type's description and keeps the enum value in data[1]. The Selected getter reads that value
 * back, and the setter turns a value into its position in the list. Changes of the inner selection
 * are passed on through SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Utilitaires;
using VegaControl;
using Browse;
using Listes;
using AvForm;
using LienSGBDM;
using TemplateObjet;
using norteRo.Metier.Mouvement;

namespace LanveTo
{
    /// <summary>
    /// Sélection d'un type de bon de mouvement
    /// </summary>
    public class BrowseBonMvtType : VUserControl
    {
        #region Variables

        private System.ComponentModel.IContainer components;
        private IBrowseBonMvtType iBrowseBonMvtType1;
        private Listes.BColumnHeader bColumnHeader1;

        /// <summary>
        /// Donne la liste des types gérés
        /// </summary>
        public MetierMvt.TypeRealMvt[] TypeHandled
        {
            get
            {
                // Outside design mode, with a licence for at most one Magasins, only three types
                // are offered. In design mode, or with more than one, six are offered, including
                // VenteSec and both transfer types. Each call returns a new array.
                if ((!Parametre.Params.DesignMode)&&(SGBDM.Replicateur.CurrentLicence.Magasins <= 1))
                {
                    return new MetierMvt.TypeRealMvt[]
                {
                    MetierMvt.TypeRealMvt.VenteRegularise,
                    MetierMvt.TypeRealMvt.VenteAdmin,                
                    MetierMvt.TypeRealMvt.AchatRegularise                
                };
                }
                else
                {
                    return new MetierMvt.TypeRealMvt[]
                    {
                        MetierMvt.TypeRealMvt.VenteRegularise,
                        MetierMvt.TypeRealMvt.VenteAdmin,
                        MetierMvt.TypeRealMvt.VenteSec,
                        MetierMvt.TypeRealMvt.TransfertMagValidé,
                        MetierMvt.TypeRealMvt.TransfertBoutValidé,
                        MetierMvt.TypeRealMvt.AchatRegularise
                    };
                }
            }
        }

        #region Propriétés des colonnes

        /// <summary>
        /// Modifie le texte de la colonne
        /// </summary>
        [Description("Texte de la colonne")]
        [DefaultValue("Type de bon")]
        public String Titre
        {
            // Reads and writes the header text of the first column; the designer sets it to the
            // same default.
            get { return iBrowseBonMvtType1.Columns[0].Text; }
            set { iBrowseBonMvtType1.Columns[0].Text = value; }
        }

        #endregion // Propriétés des colonnes

        #region Events

        /// <summary>
        /// Event appelé lors de la modification de la sélection du browse
        /// </summary>
        [Description("La sélection a changée")]
        public event EventHandler SelectionChanged;

        #endregion // Events

        #endregion // Variables



        #region Accès aux propriétés

        /// <summary>
        /// Donne ou définit le type de bon sélectionné
        /// </summary>
        public MetierMvt.TypeRealMvt Selected
        {
            get
            {
                // When no valid row is selected, the enum value 0 is returned instead of a listed
                // type.
                if (iBrowseBonMvtType1.SelectValide())
                    return (MetierMvt.TypeRealMvt)iBrowseBonMvtType1.SelectedItem.data[1].donnee;
                else
                    return 0;
            }
            set
            {
                // Val counts the entries before the first match. A value missing from a
                // three-entry list leaves Val at 3, one past the last index.
                Int32 Val = 0;
                foreach (MetierMvt.TypeRealMvt elem in iBrowseBonMvtType1.Liste)
                {
                    if (elem == value)
                        break;
                    else
                        Val++;
                }

                iBrowseBonMvtType1.Selected = Val;
            }
        }

        #endregion // Accès aux propriétés


        #region Constructeurs

        /// <summary>
        /// Le constructeur à utiliser
        /// </summary>
        public BrowseBonMvtType()
        {
            // Must run first, because the handlers below attach to the list it creates.
            InitializeComponent();

            // Suite à la MÀJ de la sélection du browse
            iBrowseBonMvtType1.SelectedIndexChanged += delegate(Object sender, EventArgs e)
            {
                // The sender passed on is the inner list, not this control. Nothing is raised when
                // there are no subscribers.
                if (SelectionChanged != null)
                    SelectionChanged(sender, e);
            };


            // Formatage de la liste : Description du type  ->  Type : Code
            iBrowseBonMvtType1.AppelLigneParLigne += delegate(List<MetierMvt.TypeRealMvt> Liste, MetierMvt.TypeRealMvt DonneeDansListe, BListViewItem Ligne)
            {
                // Column 0 shows the description, data[1] holds the enum value read back by
                // Selected, and a third cell holds "0".
                Ligne.data = new BListViewModule[] { new BListViewModule(EnumDescription.ReturnDescription(DonneeDansListe)), new BListViewModule(DonneeDansListe), new BListViewModule("0") };
            };


            // Définition de la liste
            List<MetierMvt.TypeRealMvt> ListeMvtType = new List<MetierMvt.TypeRealMvt>();
            foreach (MetierMvt.TypeRealMvt Type in TypeHandled)
            {
                ListeMvtType.Add(Type);
            }

            // Liste and the row handler must both be in place before the generation call below, or
            // the rows would be built from nothing or left unformatted.
            iBrowseBonMvtType1.Liste = ListeMvtType;


            // Création de la liste
            iBrowseBonMvtType1.GeneListeNonThread();
        }

        #endregion // Constructeurs


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Docks the inner list to fill the control, with one column 180 wide titled "Type de bon".
        /// </summary>
        private void InitializeComponent()
        {
            this.iBrowseBonMvtType1 = new LanveTo.IBrowseBonMvtType();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.SuspendLayout();
            // 
            // iBrowseBonMvtType1
            // 
            this.iBrowseBonMvtType1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.iBrowseBonMvtType1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.iBrowseBonMvtType1.BClone = null;
            this.iBrowseBonMvtType1.BCreer = null;
            this.iBrowseBonMvtType1.BModifier = null;
            this.iBrowseBonMvtType1.BSelect = null;
            this.iBrowseBonMvtType1.BSupprimer = null;
            this.iBrowseBonMvtType1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.iBrowseBonMvtType1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.iBrowseBonMvtType1.ColorGrille = System.Drawing.Color.LightGray;
            this.iBrowseBonMvtType1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.iBrowseBonMvtType1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.iBrowseBonMvtType1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.iBrowseBonMvtType1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.iBrowseBonMvtType1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1});
            this.iBrowseBonMvtType1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iBrowseBonMvtType1.FenetrePop = false;
            this.iBrowseBonMvtType1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.iBrowseBonMvtType1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.iBrowseBonMvtType1.Location = new System.Drawing.Point(0, 0);
            this.iBrowseBonMvtType1.Metro = false;
            this.iBrowseBonMvtType1.Name = "iBrowseBonMvtType1";
            this.iBrowseBonMvtType1.SelectNiveauTree = 0;
            this.iBrowseBonMvtType1.Size = new System.Drawing.Size(482, 403);
            this.iBrowseBonMvtType1.TabIndex = 0;
            this.iBrowseBonMvtType1.TailleHeader = 20;
            this.iBrowseBonMvtType1.Tailleligne = 18;
            this.iBrowseBonMvtType1.TailleSupHeader = 20;
            this.iBrowseBonMvtType1.Text = "iBrowseBonMvtType1";
            this.iBrowseBonMvtType1.TreeColumn = null;
            this.iBrowseBonMvtType1.TypeFormSaisie = "";
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.iBrowseBonMvtType1;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "Type de bon";
            this.bColumnHeader1.Width = 180;
            // 
            // BrowseBonMvtType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.iBrowseBonMvtType1);
            this.Name = "BrowseBonMvtType";
            this.Size = new System.Drawing.Size(482, 403);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
