/*
 * A Windows Forms entry block for sale prices, bound to a MetierSolde business object. Once the
 * business object is attached, it forwards the markdown number to the price grid and listens for
 * model changes. On reassignment it restores the user's grouping and entry-mode preferences, sets
 * _Init, then fills the grid. While _Init is false, the checkbox and radio handlers do nothing, so
 * restoring preferences neither re-saves them nor recalculates. Saving hands off to
 * Metier.Sauvegarde and then reports the header number back. The buttons and the F3 key delegate
 * to the grid.
 */
using System;
using System.Data.Common;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GestionBase.ExtractData;
using GestionBase.ExtractData.Fields;
using GestionBase.ExtractData.Restrictions;
using Listes;
using LienSGBDM.Sql;
using LienSGBDM.UIs;
using Listes.Querys;
using RepCommon;
using RepGestionBase.Dal;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.RequestSql;
using VegaControl;

namespace GestionVte.Solde
{
    class BSoldePrix : TemplateRecord.Block.VBlockSaisie, TemplateRecord.Block.IBlockSaisie<norteRo.Metier.Mouvement.MetierSolde>
    {
        /// <summary>
        /// False until the first reassignment has finished loading preferences; every change
        /// handler checks it first.
        /// </summary>
        private bool _Init;
        private System.ComponentModel.IContainer components;
        private FileSchema fileSoldeEntete;
        private VegaControl.Block.VChoixBouton vChoixSolde;
        private VCheckBox vCheckRegoupement;
        private BrowseSaisiePrix browseSaisiePrix1;
        private VSplitContainer vSplitContainerMPM;
        private VTooltip vTooltip1;
        private VPanel vPanel1;
        private VRadioButton vRadiopv;
        private VRadioButton vRadioFixe;
        private VRadioButton vRadioP100;
        private VPanel vPanel2;
        private VButton vIdentiqueLine;
        private VButton vColler;
        private VButton vCopie;
        private VButton vSupp;

        public BSoldePrix()
        {
            InitializeComponent();


            // Runs when the business object is attached. The handler is also called at once, so
            // the grid gets the current markdown number without waiting for a change.
            EvMetierInit +=
                (sender, e) =>
                {
                    Metier.EvChangedNDemarque += Metier_EvChangedNDemarque;
                    Metier_EvChangedNDemarque(Metier, EventArgs.Empty);

                    Metier.EvChangedModele += (sender2, e2) =>
                        {   
                            // FindForm returning null means the block is not on a form yet.
                            // BeginInvoke queues the recalculation on the UI thread, where it runs
                            // after the current event has been handled.
                            if (FindForm() != null)
                            {
                                BeginInvoke(new ThreadStart(() =>
                                   {
                                       // Changes arriving before the first reassignment are
                                       // ignored; BSoldePrix_EvReAffectation does the first calculation.
                                       if (_Init)
                                           _CalculSaisie(vCheckRegoupement.Checked);
                                   }));
                            }  
                        };
                };


            EvReAffectation += BSoldePrix_EvReAffectation;

            EvBoutonAction += (sender, e) =>
                                  {
                                      // Only a validate action is offered for this block.
                                      e.BoutonAction = TemplateRecord.Block.BoutonAction.UniquementValider;
                                  };
        }

        private void BSoldePrix_EvReAffectation(object sender, EventArgs e)
        {
            browseSaisiePrix1.ActiveFocus = true;

            // Without a saved value, grouping defaults to on and the same-percentage mode is
            // selected.
            vCheckRegoupement.Checked = (bool)UserConfort.LoadParam("regoupement", true);
            vRadioFixe.Checked = (bool)UserConfort.LoadParam("vRadioFixe", false);
            vRadioP100.Checked = (bool)UserConfort.LoadParam("vRadioP100", true);
            vRadiopv.Checked = (bool)UserConfort.LoadParam("vRadiopv", false);

            // Setting the Checked values above fires CheckedChanged, but _Init was still false, so
            // nothing was saved. Setting it only now keeps it that way.
            _Init = true;

            _CalculSaisie(vCheckRegoupement.Checked);
            vRadio_CheckedChanged(this, EventArgs.Empty);
        }

        private void Metier_EvChangedNDemarque(object sender, EventArgs e)
        {
            browseSaisiePrix1.Metier_EvChangedNDemarque(Metier.GetSoldeEnteteNDemarque() );
        }

        public norteRo.Metier.Mouvement.MetierSolde Metier { get { return (norteRo.Metier.Mouvement.MetierSolde)_GetMetier.Metier; } }

        private void vCheckRegoupement_CheckedChanged(object sender, EventArgs e)
        {
            if (_Init)
            {
                UserConfort.SauvParam("regoupement", vCheckRegoupement.Checked);
                _CalculSaisie(vCheckRegoupement.Checked);
            }
        }

        /// <summary>
        /// Does nothing while the block has no parent. The store column appears only for more than
        /// one store: a count of 1 hides it. The level column appears only when IsCritMod is false.
        /// ColSelect is reset to -1 before the grid is regenerated.
        /// </summary>
        private void _CalculSaisie(bool Regoupement)
        {
            if (Parent != null)
            {
                if (Metier.GetMagasinNoMagasins().Count > 1)
                    browseSaisiePrix1.MagasinUnHide();
                else
                    browseSaisiePrix1.MagasinHide();

                if (!Metier.IsCritMod)
                    browseSaisiePrix1.NiveauUnHide();
                else
                    browseSaisiePrix1.NiveauHide();

                browseSaisiePrix1.Liste = Metier.GetPrix(Regoupement);

                browseSaisiePrix1.SystemeMetrique = Metier.GetModeleSystemeMetrique();

                browseSaisiePrix1.TailleConvert = Metier.GetModeleTailleEnVente();

                browseSaisiePrix1.ColSelect = -1;
                browseSaisiePrix1.GeneListeNonThread();
            }
        }

        private void vRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (_Init)
            {
                // Any edit in progress is cancelled before the entry mode changes.
                browseSaisiePrix1.AnnuleSaisie();

                // Picks the entry mode from the radios: percentage and value gives (true, true),
                // same percentage gives (true, false), value gives (false, true).
                browseSaisiePrix1.SelectSaisie(vRadioP100.Checked || vRadiopv.Checked, vRadioFixe.Checked || vRadiopv.Checked);

                UserConfort.SauvParam("vRadioFixe",vRadioFixe.Checked);
                UserConfort.SauvParam("vRadioP100",vRadioP100.Checked);
                UserConfort.SauvParam("vRadiopv",vRadiopv.Checked);
            }
        }

        public override bool AvantEnregistrement(out object[] Options)
        {
            // Clears the grid selection before the base pre-save logic runs.
            browseSaisiePrix1.Selected = -1;
            return base.AvantEnregistrement(out Options);
        }

        public override bool ActionEnregistrement(ProgressTraitment ProgressTraitment, object[] Options)
        {
            // Saves through the business object, then passes the saved header number to
            // _GetMetier. The method always returns false.
            Metier.Sauvegarde(new LienSGBDM.ContexteFrontEnd(ProgressTraitment), true);

            _GetMetier.SetNo(Metier.GetSoldeEnteteNo_SoldeEntete());
                
            return false;
        }

        private void vCopie_Click(object sender, EventArgs e)
        {
            browseSaisiePrix1.Copier();
        }

        private void vColler_Click(object sender, EventArgs e)
        {
            browseSaisiePrix1.Coller();
        }

        private void vIdentiqueLine_Click(object sender, EventArgs e)
        {
            browseSaisiePrix1.IdentiqueLigne(true);
        }

        public override bool OnProcessCmdKeyInterne( ref Message msg, Keys keyData)
        {
            // F3 moves focus to the grid and starts editing its first cell. Returning true marks
            // the key as handled; any other key goes to the base class.
            if (keyData == Keys.F3)
            {
                browseSaisiePrix1.Focus();

                browseSaisiePrix1.ColSelect = -1;
                browseSaisiePrix1.EditPremiereCase();

                return true;
            }

            return base.OnProcessCmdKeyInterne(ref msg, keyData);
        }

        private void vSupp_Click(object sender, EventArgs e)
        {
            browseSaisiePrix1.Supp();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The choice button, grouping checkbox and radio panel are docked at
        /// the top. The split container fills the rest with the grid and a bottom button bar, and
        /// its second panel is collapsed. The CheckedChanged handlers are wired here, so they fire
        /// while preferences load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fileSoldeEntete = new FileSchema(this.components);
            this.vChoixSolde = new VegaControl.Block.VChoixBouton();
            this.vCheckRegoupement = new VCheckBox();
            this.vSplitContainerMPM = new VSplitContainer();
            this.browseSaisiePrix1 = new BrowseSaisiePrix();
            this.vPanel2 = new VPanel();
            this.vSupp = new VButton();
            this.vIdentiqueLine = new VButton();
            this.vColler = new VButton();
            this.vCopie = new VButton();
            this.vPanel1 = new VPanel();
            this.vRadiopv = new VRadioButton();
            this.vRadioFixe = new VRadioButton();
            this.vRadioP100 = new VRadioButton();
            this.vTooltip1 = new VTooltip();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerMPM)).BeginInit();
            this.vSplitContainerMPM.Panel1.SuspendLayout();
            this.vSplitContainerMPM.SuspendLayout();
            this.vPanel2.SuspendLayout();
            this.vPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileSoldeEntete
            // 
            this.fileSoldeEntete.Table = "soldeentete";
            // 
            // vChoixSolde
            // 
            this.vChoixSolde.Dock = DockStyle.Top;
            this.vChoixSolde.Font = new Font("Arial Black", 8.25F);
            this.vChoixSolde.IconSize = 32;
            this.vChoixSolde.ImageFromIconPack = null;
            this.vChoixSolde.Location = new Point(0, 0);
            this.vChoixSolde.MultiLineLabel = true;
            this.vChoixSolde.Name = "vChoixSolde";
            this.vChoixSolde.Size = new Size(748, 38);
            this.vChoixSolde.TabIndex = 18;
            this.vChoixSolde.Text = "Saisie modèle par modèle (F3)";
            this.vChoixSolde.TitreInfo = "Saisie modèle par modèle (F3)";
            this.vTooltip1.SetToolTip(this.vChoixSolde, "");
            this.vChoixSolde.UseVisualStyleBackColor = true;
            // 
            // vCheckRegoupement
            // 
            this.vCheckRegoupement.Checked = true;
            this.vCheckRegoupement.CheckState = CheckState.Checked;
            this.vCheckRegoupement.Dock = DockStyle.Top;
            this.vCheckRegoupement.ImageFromIconPack = null;
            this.vCheckRegoupement.Location = new Point(0, 38);
            this.vCheckRegoupement.Name = "vCheckRegoupement";
            this.vCheckRegoupement.Size = new Size(748, 30);
            this.vCheckRegoupement.TabIndex = 19;
            this.vCheckRegoupement.Text = "Regrouper la saisie des prix de vente soldés pour les articles possédants des critères ou des prix de vente en boutique identiques";
            this.vTooltip1.SetToolTip(this.vCheckRegoupement, "");
            this.vCheckRegoupement.UseVisualStyleBackColor = true;
            this.vCheckRegoupement.CheckedChanged += new EventHandler(this.vCheckRegoupement_CheckedChanged);
            // 
            // vSplitContainerMPM
            // 
            this.vSplitContainerMPM.BackColor = SystemColors.Control;
            this.vSplitContainerMPM.Dock = DockStyle.Fill;
            this.vSplitContainerMPM.Location = new Point(0, 91);
            this.vSplitContainerMPM.Name = "vSplitContainerMPM";
            this.vSplitContainerMPM.Orientation = Orientation.Horizontal;
            // 
            // vSplitContainerMPM.Panel1
            // 
            this.vSplitContainerMPM.Panel1.BackColor = SystemColors.Control;
            this.vSplitContainerMPM.Panel1.Controls.Add(this.browseSaisiePrix1);
            this.vSplitContainerMPM.Panel1.Controls.Add(this.vPanel2);
            this.vTooltip1.SetToolTip(this.vSplitContainerMPM.Panel1, "");
            // 
            // vSplitContainerMPM.Panel2
            // 
            this.vSplitContainerMPM.Panel2.BackColor = SystemColors.Control;
            this.vTooltip1.SetToolTip(this.vSplitContainerMPM.Panel2, "");
            this.vSplitContainerMPM.Panel2Collapsed = true;
            this.vSplitContainerMPM.Size = new Size(748, 390);
            this.vSplitContainerMPM.SplitterDistance = 193;
            this.vSplitContainerMPM.TabIndex = 21;
            this.vSplitContainerMPM.TabStop = false;
            this.vTooltip1.SetToolTip(this.vSplitContainerMPM, "");
            // 
            // browseSaisiePrix1
            // 
            this.browseSaisiePrix1.ActiveLecture = false;
            this.browseSaisiePrix1.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.browseSaisiePrix1.BackColor_ligne2 = SystemColors.Window;
            this.browseSaisiePrix1.BClone = null;
            this.browseSaisiePrix1.BCreer = null;
            this.browseSaisiePrix1.BModifier = null;
            this.browseSaisiePrix1.BSelect = null;
            this.browseSaisiePrix1.BSupprimer = null;
            this.browseSaisiePrix1.ColorDisable = SystemColors.GrayText;
            this.browseSaisiePrix1.ColorFondTotal = SystemColors.Window;
            this.browseSaisiePrix1.ColorGrille = Color.LightGray;
            this.browseSaisiePrix1.ColorPreSelectFond = Color.FromArgb(224, 238, 249);
            this.browseSaisiePrix1.ColorSelectContour = SystemColors.Highlight;
            this.browseSaisiePrix1.ColorSelectFond = Color.FromArgb(160, 208, 246);
            this.browseSaisiePrix1.ColorTotal = SystemColors.WindowText;
            this.browseSaisiePrix1.Dock = DockStyle.Fill;
            this.browseSaisiePrix1.FenetrePop = false;
            this.browseSaisiePrix1.ForeColor_ligne1 = SystemColors.WindowText;
            this.browseSaisiePrix1.ForeColor_ligne2 = SystemColors.WindowText;
            this.browseSaisiePrix1.Location = new Point(0, 0);
            this.browseSaisiePrix1.Metro = false;
            this.browseSaisiePrix1.Name = "browseSaisiePrix1";
            this.browseSaisiePrix1.SaisieBox = true;
            this.browseSaisiePrix1.SelectNiveauTree = 0;
            this.browseSaisiePrix1.Size = new Size(748, 359);
            this.browseSaisiePrix1.SystemeMetrique = default(SystemeMetrique);
            this.browseSaisiePrix1.TabIndex = 20;
            this.browseSaisiePrix1.TailleConvert = 1;
            this.browseSaisiePrix1.TailleHeader = 20;
            this.browseSaisiePrix1.Tailleligne = 18;
            this.browseSaisiePrix1.TailleSupHeader = 20;
            this.browseSaisiePrix1.Text = "browseSaisiePrix1";
            this.vTooltip1.SetToolTip(this.browseSaisiePrix1, "");
            this.browseSaisiePrix1.TreeColumn = null;
            this.browseSaisiePrix1.TypeFormSaisie = "";
            // 
            // vPanel2
            // 
            this.vPanel2.Controls.Add(this.vSupp);
            this.vPanel2.Controls.Add(this.vIdentiqueLine);
            this.vPanel2.Controls.Add(this.vColler);
            this.vPanel2.Controls.Add(this.vCopie);
            this.vPanel2.Dock = DockStyle.Bottom;
            this.vPanel2.Location = new Point(0, 359);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new Size(748, 31);
            this.vPanel2.TabIndex = 23;
            this.vTooltip1.SetToolTip(this.vPanel2, "");
            // 
            // vSupp
            // 
            this.vSupp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vSupp.IconSize = 32;
            this.vSupp.ImageAlign = ContentAlignment.MiddleLeft;
            this.vSupp.ImageFromIconPack = "enlever";
            this.vSupp.ImageKey = "(aucun)";
            this.vSupp.Location = new Point(291, 8);
            this.vSupp.MultiLineLabel = true;
            this.vSupp.Name = "vSupp";
            this.vSupp.Size = new Size(91, 23);
            this.vSupp.TabIndex = 11;
            this.vSupp.Text = "Suppression";
            this.vTooltip1.SetToolTip(this.vSupp, "Supprime la saisie en cours (CRTL + S)");
            this.vSupp.UseVisualStyleBackColor = true;
            this.vSupp.Click += new EventHandler(this.vSupp_Click);
            // 
            // vIdentiqueLine
            // 
            this.vIdentiqueLine.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vIdentiqueLine.IconSize = 32;
            this.vIdentiqueLine.ImageFromIconPack = null;
            this.vIdentiqueLine.Location = new Point(194, 8);
            this.vIdentiqueLine.MultiLineLabel = true;
            this.vIdentiqueLine.Name = "vIdentiqueLine";
            this.vIdentiqueLine.Size = new Size(91, 23);
            this.vIdentiqueLine.TabIndex = 10;
            this.vIdentiqueLine.Text = "Identique ligne";
            this.vTooltip1.SetToolTip(this.vIdentiqueLine, "Prix identique (CRTL + I)");
            this.vIdentiqueLine.UseVisualStyleBackColor = true;
            this.vIdentiqueLine.Click += new EventHandler(this.vIdentiqueLine_Click);
            // 
            // vColler
            // 
            this.vColler.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vColler.IconSize = 32;
            this.vColler.ImageFromIconPack = null;
            this.vColler.Location = new Point(97, 8);
            this.vColler.MultiLineLabel = true;
            this.vColler.Name = "vColler";
            this.vColler.Size = new Size(91, 23);
            this.vColler.TabIndex = 9;
            this.vColler.Text = "Coller Solde.";
            this.vTooltip1.SetToolTip(this.vColler, "Colle les prix (CTRL + V)");
            this.vColler.UseVisualStyleBackColor = true;
            this.vColler.Click += new EventHandler(this.vColler_Click);
            // 
            // vCopie
            // 
            this.vCopie.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vCopie.IconSize = 32;
            this.vCopie.ImageFromIconPack = null;
            this.vCopie.Location = new Point(0, 8);
            this.vCopie.MultiLineLabel = true;
            this.vCopie.Name = "vCopie";
            this.vCopie.Size = new Size(91, 23);
            this.vCopie.TabIndex = 8;
            this.vCopie.Text = "Copier Solde.";
            this.vTooltip1.SetToolTip(this.vCopie, "Copie les prix (CTRL + C)");
            this.vCopie.UseVisualStyleBackColor = true;
            this.vCopie.Click += new EventHandler(this.vCopie_Click);
            // 
            // vPanel1
            // 
            this.vPanel1.Controls.Add(this.vRadiopv);
            this.vPanel1.Controls.Add(this.vRadioFixe);
            this.vPanel1.Controls.Add(this.vRadioP100);
            this.vPanel1.Dock = DockStyle.Top;
            this.vPanel1.Location = new Point(0, 68);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new Size(748, 23);
            this.vPanel1.TabIndex = 22;
            this.vTooltip1.SetToolTip(this.vPanel1, "");
            // 
            // vRadiopv
            // 
            this.vRadiopv.AutoSize = true;
            this.vRadiopv.Dock = DockStyle.Left;
            this.vRadiopv.Location = new Point(185, 0);
            this.vRadiopv.Name = "vRadiopv";
            this.vRadiopv.Padding = new Padding(3);
            this.vRadiopv.Size = new Size(134, 23);
            this.vRadiopv.TabIndex = 2;
            this.vRadiopv.Text = "Pourcentage && Valeur";
            this.vTooltip1.SetToolTip(this.vRadiopv, "Pourcentage & Valeur");
            this.vRadiopv.UseVisualStyleBackColor = true;
            this.vRadiopv.CheckedChanged += new EventHandler(this.vRadio_CheckedChanged);
            // 
            // vRadioFixe
            // 
            this.vRadioFixe.AutoSize = true;
            this.vRadioFixe.Dock = DockStyle.Left;
            this.vRadioFixe.Location = new Point(124, 0);
            this.vRadioFixe.Name = "vRadioFixe";
            this.vRadioFixe.Padding = new Padding(3);
            this.vRadioFixe.Size = new Size(61, 23);
            this.vRadioFixe.TabIndex = 1;
            this.vRadioFixe.Text = "Valeur";
            this.vTooltip1.SetToolTip(this.vRadioFixe, "Saisir directement le prix de ventes soldé");
            this.vRadioFixe.UseVisualStyleBackColor = true;
            this.vRadioFixe.CheckedChanged += new EventHandler(this.vRadio_CheckedChanged);
            // 
            // vRadioP100
            // 
            this.vRadioP100.AutoSize = true;
            this.vRadioP100.Checked = true;
            this.vRadioP100.Dock = DockStyle.Left;
            this.vRadioP100.Location = new Point(0, 0);
            this.vRadioP100.Name = "vRadioP100";
            this.vRadioP100.Padding = new Padding(3);
            this.vRadioP100.Size = new Size(124, 23);
            this.vRadioP100.TabIndex = 0;
            this.vRadioP100.TabStop = true;
            this.vRadioP100.Text = "Même Pourcentage";
            this.vTooltip1.SetToolTip(this.vRadioP100, "Saisir le prix de ventes soldé en pourcentage pour toutes les lignes");
            this.vRadioP100.UseVisualStyleBackColor = true;
            this.vRadioP100.CheckedChanged += new EventHandler(this.vRadio_CheckedChanged);
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            this.vTooltip1.UseAnimation = true;
            // 
            // BSoldePrix
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.vSplitContainerMPM);
            this.Controls.Add(this.vPanel1);
            this.Controls.Add(this.vCheckRegoupement);
            this.Controls.Add(this.vChoixSolde);
            this.Name = "BSoldePrix";
            this.Size = new Size(748, 481);
            this.vTooltip1.SetToolTip(this, "");
            this.vSplitContainerMPM.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerMPM)).EndInit();
            this.vSplitContainerMPM.ResumeLayout(false);
            this.vPanel2.ResumeLayout(false);
            this.vPanel1.ResumeLayout(false);
            this.vPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
