/*
 * Shows a borderless, topmost, semi-transparent pop-up with one checkbox column (MyBrowse) and
 * keeps its check states in step with a calling list (_BrowseRef). Rows in the two lists are
 * matched by comparing the pop-up's reference field with the calling list's custom data in column
 * 0, both as strings. UpdateSelection copies states from the calling list into the pop-up, and the
 * checkbox handler copies them back. Both directions then call the optional CalculMax delegate.
 * The Browse property has to be set before the user ticks a box, because the handler reads it and
 * its Parent with no null check.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using TemplateObjet;
using Browse;
using Listes;
using Utilitaires;

namespace LanveTo
{
    internal class AvTreeSelectForm : AvForm.VForm
    {
        public Browse.BrowseColumnHeader browseColumnHeader1;
        public Browse.Browse MyBrowse;
        private Browse.BrowseColumnHeader _Column;
        private Browse.Browse _BrowseRef;
        /// <summary>
        /// Optional callback, run after UpdateSelection or after a checkbox change has been
        /// applied; it can only be set from outside, through CalculMax.
        /// </summary>
        private System.Threading.ThreadStart _CalculMax;
        private System.ComponentModel.IContainer components;

        public System.Threading.ThreadStart CalculMax
        {
            set { _CalculMax = value; }
        }


        /// <summary>
        /// Liste des items
        /// </summary>
        public Listes.BListViewItemCollection ItemsLoaded
        {
            get { return MyBrowse.Items; }
            set { MyBrowse.Items = value; }
        }


        [Browsable(false)]
        public CheckState this[int Index]
        {
            // Returns the check state of the first data cell of row Index in the pop-up list.
            get { return MyBrowse.Items[Index].data[0].Check; }
        }

        #region Accès aux propriétés

        /// <summary>
        /// Donne ou définit la colonne appelante
        /// </summary>
        [Browsable(false)]
        public BrowseColumnHeader Column
        {
            get { return _Column; }
            set { _Column = value; }
        }


        /// <summary>
        /// Donne ou définit le browse appelant
        /// </summary>
        [Browsable(false)]
        public Browse.Browse Browse
        {
            get { return _BrowseRef; }
            set { _BrowseRef = value; }
        }


        #endregion // Accès aux propriétés

        #region Constructeur

        /// <summary>
        /// Le constructeur à utiliser
        /// </summary>
        public AvTreeSelectForm()
        {
            InitializeComponent();
        }

        #endregion // Constructeur

        /// <summary>
        /// Redimensionne le combo en fonction de ses items
        /// </summary>
        public void ResizeMyself()
        {
            // Header height plus one line height per row, plus 4. With the designer values and
            // five items, this gives 20 + 5*18 + 4 = 114; an empty list gives 24.
            this.Height = MyBrowse.TailleHeader + MyBrowse.Items.Count * MyBrowse.Tailleligne + 4;
        }

        /// <summary>
        /// Met à jour les cases à cocher en fonction du filtre Magasin
        /// </summary>
        public void UpdateSelection()
        {
            // With no calling list there is nothing to compare, so no row changes and CalculMax is
            // not called either.
            if (_BrowseRef == null) return;
            string str = "";
            for (int i = 0; i < MyBrowse.Items.Count; i++)
            {
                str = MyBrowse.GetChampDeReference(i).ToString();
                // A key that matches no row in the calling list stays selectable and ends up
                // checked.
                bool bSelect = true;
                for (int k = 0; k < _BrowseRef.Items.Count; k++)
                {
                    // One unchecked matching row is enough to clear the key, even if other rows
                    // with the same key are checked.
                    if (_BrowseRef.GetCustomData(k,0).ToString() == str && _BrowseRef.Items[k].data[0].Check != CheckState.Checked)
                    {
                        // Non cocher dans le browse principal = non sélectionnable
                        bSelect = false;
                    }
                }
                if (bSelect)
                {
                    // Every pop-up row that shares the key gets the same state. Later passes over
                    // those rows reach the same result.
                    for (int j = 0; j < MyBrowse.Items.Count; j++)
                    {
                        if (MyBrowse.GetChampDeReference(j).ToString() == str)
                        {
                            MyBrowse.Items[j].data[0].Check = CheckState.Checked;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < MyBrowse.Items.Count; j++)
                    {
                        if (MyBrowse.GetChampDeReference(j).ToString() == str)
                        {
                            MyBrowse.Items[j].data[0].Check = CheckState.Unchecked;
                        }
                    }
                }
            }

            // Si il y a une fonction pour recalculer les informations de Max suite à Update
            if (_CalculMax != null) _CalculMax();
        }



        #region évenements du browse

        /// <summary>
        /// Repercute le changement d'état sur les colonnes de gauches et les métiers
        /// </summary>
        private void MyBrowse_EvCheckBoxChange(Object sender, EventArgsCheckBox e)
        {
            // The calling list's parent must be an AvMultiMag; the cast throws if it is not.
            AvMultiMag bParent = (AvMultiMag) _BrowseRef.Parent;

            for (int i = 0; i < MyBrowse.Items.Count; i++)
            {
                for (int k = 0; k < _BrowseRef.Items.Count; k++)
                {
                    // Uses the same string match on column 0 as UpdateSelection, so the pop-up
                    // row's new state is pushed to each matching row of the calling list.
                    if (_BrowseRef.GetCustomData(k,0).ToString() == MyBrowse.GetChampDeReference(i).ToString())
                    {
                        // Si il y a un filtre Magasin, on garde la case en cocher on ne coche pas les inférieurs
                        if (bParent._DicForce.ContainsKey(_BrowseRef.GetChampDeReference(k).ToString()))
                        {
                            _BrowseRef.Items[k].data[0].Check = CheckState.Checked;
                        }
                        else _BrowseRef.Items[k].data[0].Check = MyBrowse.Items[i].data[0].Check;
                            
                    }
                }
            }

            // Si il y a une fonction pour recalculer les informations de Max suite à Update
            if (_CalculMax != null) _CalculMax();
            // Both lists are repainted so the copied states show on screen at once.
            _BrowseRef.Invalidate();
            MyBrowse.Invalidate();
        }


        /// <summary>
        /// Après la construction de la liste, recalcule la taille du pop-up
        /// </summary>
        private void browseRef_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            // Je recalcule la taille du tree
            ResizeMyself();
        }

        #endregion // évenements du browse


        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not during finalization.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>Required method for Designer support.</summary>
        private void InitializeComponent()
        {
            this.MyBrowse = new Browse.Browse();
            this.browseColumnHeader1 = new Browse.BrowseColumnHeader();
            this.SuspendLayout();
            // 
            // MyBrowse
            // 
            this.MyBrowse.ActiveLecture = false;
            this.MyBrowse.AllowDrop = true;
            this.MyBrowse.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.MyBrowse.BackColor_ligne2 = System.Drawing.Color.White;
            this.MyBrowse.BCreer = null;
            this.MyBrowse.BLien = null;
            this.MyBrowse.BModifier = null;
            this.MyBrowse.BSelect = null;
            this.MyBrowse.BSupprimer = null;
            this.MyBrowse.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.MyBrowse.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.MyBrowse.ColorGrille = System.Drawing.Color.LightGray;
            this.MyBrowse.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(237)))), ((int)(((byte)(245)))));
            this.MyBrowse.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.MyBrowse.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(203)))), ((int)(((byte)(231)))));
            this.MyBrowse.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.MyBrowse.Columns.AddRange(new Listes.BColumnHeader[] {
            this.browseColumnHeader1});
            this.MyBrowse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MyBrowse.DropBeforeItem = null;
            this.MyBrowse.FenetrePop = false;
            this.MyBrowse.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.MyBrowse.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.MyBrowse.LinkedTabForms = null;
            this.MyBrowse.Location = new System.Drawing.Point(0, 0);
            this.MyBrowse.MonoLecture = true;
            this.MyBrowse.Name = "MyBrowse";
            this.MyBrowse.Size = new System.Drawing.Size(176, 110);
            this.MyBrowse.SQLLien = "";
            this.MyBrowse.SqlUseDistinct = false;
            this.MyBrowse.SupportLocalization = false;
            this.MyBrowse.TabIndex = 0;
            this.MyBrowse.TailleHeader = 20;
            this.MyBrowse.Tailleligne = 18;
            this.MyBrowse.Text = "browse1";
            this.vToolTip.SetToolTip(this.MyBrowse, "");
            this.MyBrowse.TreeColumn = null;
            this.MyBrowse.TypeFormSaisie = "";
            this.MyBrowse.EvCheckBoxChange += MyBrowse_EvCheckBoxChange;
            this.MyBrowse.ApresConstructionListe += browseRef_ApresConstructionListe;
            // 
            // browseColumnHeader1
            // 
            this.browseColumnHeader1.CheckBox = true;
            this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader1.IconPackImg = null;
            this.browseColumnHeader1.ImageIndex = 0;
            this.browseColumnHeader1.ListView = this.MyBrowse;
            this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader1.PosIndex = 0;
            this.browseColumnHeader1.Width = 170;
            // 
            // AvTreeSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(176, 110);
            this.ControlBox = false;
            this.Controls.Add(this.MyBrowse);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AvTreeSelectForm2";
            this.Opacity = 0.9D;
            this.SauvePos = false;
            this.vToolTip.SetToolTip(this, "");
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
