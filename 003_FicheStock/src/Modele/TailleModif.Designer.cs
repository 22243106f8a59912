using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Listes;
using Listes.DragDroppers;
using norteRo.Metier.Mouvement;
using Taille = norteRo.Metier.Mouvement.MetierModele.Taille;
using VegaControl;
using RepCommon;
using System.Drawing;

namespace FicheStock.Modele
{
    public partial class TailleModif
    {

        private System.ComponentModel.IContainer components = null;
        GtModif gtModif1;
        private BoutonSwap boutonSwap1;
        private ListDragDropper listDragDropper1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gtModif1 = new FicheStock.Modele.GtModif();
            this.boutonSwap1 = new Listes.DragDroppers.BoutonSwap();
            this.listDragDropper1 = new Listes.DragDroppers.ListDragDropper();
            this.SuspendLayout();
            // 
            // gtModif1
            // 
            this.gtModif1.ActiveBoldRecherche = false;
            this.gtModif1.ActiveLecture = false;
            this.gtModif1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.gtModif1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.gtModif1.BClone = null;
            this.gtModif1.BCreer = null;
            this.gtModif1.BModifier = null;
            this.gtModif1.BSelect = null;
            this.gtModif1.BSupprimer = null;
            this.gtModif1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.gtModif1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.gtModif1.ColorGrille = System.Drawing.Color.LightGray;
            this.gtModif1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.gtModif1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.gtModif1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.gtModif1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.gtModif1.ColumnMove = false;
            this.gtModif1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gtModif1.FenetrePop = false;
            this.gtModif1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.gtModif1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.gtModif1.HeaderCliquable = false;
            this.gtModif1.Location = new System.Drawing.Point(0, 0);
            this.gtModif1.Metro = false;
            this.gtModif1.Name = "gtModif1";
            this.gtModif1.SelectNiveauTree = 0;
            this.gtModif1.Size = new System.Drawing.Size(158, 491);
            this.gtModif1.TabIndex = 1;
            this.gtModif1.TailleHeader = 20;
            this.gtModif1.Tailleligne = 22;
            this.gtModif1.TailleLigneAuto = false;
            this.gtModif1.TailleSupHeader = 20;
            this.gtModif1.Text = "gtModif1";
            this.gtModif1.TreeColumn = null;
            this.gtModif1.TypeFormSaisie = "";
            // 
            // boutonSwap1
            // 
            this.boutonSwap1.BackColor = System.Drawing.SystemColors.Control;
            this.boutonSwap1.Dock = System.Windows.Forms.DockStyle.Right;
            this.boutonSwap1.Liste = this.gtModif1;
            this.boutonSwap1.Location = new System.Drawing.Point(158, 0);
            this.boutonSwap1.Name = "boutonSwap1";
            this.boutonSwap1.Size = new System.Drawing.Size(20, 491);
            this.boutonSwap1.TabIndex = 2;
            this.boutonSwap1.EvApresSwap += new System.EventHandler<Listes.DragDroppers.SwapEventArgs>(this.listDragDropper1_EvApresSwap);
            // 
            // listDragDropper1
            // 
            this.listDragDropper1.ParentListView = this.gtModif1;
            this.listDragDropper1.Restriction = Listes.DragDroppers.ListDragDropper.RestrictMode.Horizontal;
            this.listDragDropper1.EvApresSwap += new System.EventHandler<Listes.DragDroppers.SwapEventArgs>(this.listDragDropper1_EvApresSwap);
            // 
            // TailleModif
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gtModif1);
            this.Controls.Add(this.boutonSwap1);
            this.Name = "TailleModif";
            this.Size = new System.Drawing.Size(178, 491);
            this.ResumeLayout(false);
        }
    }

    public partial class TailleModif : VUserControl
    {
        public List<Taille> Liste
        {
            get
            {
                return gtModif1.Liste;
            }
            set
            {
                gtModif1.Liste = value;
                gtModif1.GeneListeNonThread();
            }
        }

        private MetierModele _MetierModele = null;

        public TailleModif()
        {
            InitializeComponent();
        }

        public void Init(MetierModele MetierModele)
        {
            _MetierModele = MetierModele;
        }

        private void listDragDropper1_EvApresSwap(object sender, SwapEventArgs e)
        {
            List<int> Pos = new List<int>();
            foreach (BListViewItem ligne in gtModif1.Items)
            {
                Pos.Add((int)ligne.data[0].Int64);
            }
            _MetierModele.SetOrderNewTailles(Pos);
            gtModif1.GeneListeNonThread();
        }


        public VScrollBar BVScrollBar
        {
            get
            {
                return gtModif1.BVScrollBar;
            }
        }

        public void EnsureVisibleForce(int index)
        {
            gtModif1.EnsureVisibleForce(index);
        }

        public int PremierVisible
        {
            get { return gtModif1.PremierVisible; }
        }

    }
}
