/*
 * Editing control for a list of display commands. Rows are created, modified and deleted through
 * the browse and its FromAffichage entry form. They can be reordered by drag and drop or by the
 * swap button. The Commandes property shares one list between the browse and the serializable
 * container, and events are raised after validation and after each reorder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Listes;
using Listes.DragDroppers;
using IOLicence;

namespace Parametrage.Controls.Afficheur
{
    public class ControlAfficheur : VegaControl.VUserControl
    {
        public event EventHandler EvChangePosition;
        [Category("Event Browse"),
        Description("Retourne ou définit l'événement se produisant à la validation de la fenêtre de saisie. Juste avant le rafraîchissement de la liste"),
        Browsable(true)]
        public event EventHandler EventApresValidation;
        Commandes _Commandes = new Commandes();
        /// <summary>
        /// The getter reattaches the browse's current list before returning, so callers see the
        /// rows as edited. The setter hands the container's list to the browse by reference and
        /// rebuilds the rows.
        /// </summary>
        public Commandes Commandes
        {
            get
            {
                _Commandes.CommandeAffichages = browseAfficheur.Liste;
                return _Commandes;
            }

            set
            {
                _Commandes = value;
                browseAfficheur.Liste = _Commandes.CommandeAffichages;
                browseAfficheur.GeneListeNonThread();
            }
        }

        public ControlAfficheur()
        {
            InitializeComponent();
        }

        private void browseAfficheur_EventApresValidation(object sender, EventArgs e)
        {
            if (EventApresValidation != null)
                EventApresValidation(sender, e);
        }

        /// <summary>
        /// The same handler is wired to creation, deletion and modification. It gives the entry
        /// form the current container; the cast fails if the edit control is not a FromAffichage.
        /// </summary>
        private void browseAfficheur_EventApresCreation(object sender, EventRecord e)
        {
            ((FromAffichage)e.CtrlModif)._Commandes = _Commandes;
        }

        /// <summary>
        /// Both the drag dropper and the swap button raise this handler. The command is removed and
        /// then reinserted at e.Index. For example, moving A in [A,B,C] to index 2 gives [B,C] and
        /// then [B,C,A].
        /// </summary>
        private void listDragDropper1_EvAvantSwap(object sender, SwapEventArgs e)
        {
            var Object = (CommandeAffichage)e.Item.data[browseAfficheur.Columns.Count].Donnee;
            Commandes.CommandeAffichages.Remove(Object);
            Commandes.CommandeAffichages.Insert(e.Index, Object);
            if (EvChangePosition != null)
                EvChangePosition(this, EventArgs.Empty);
        }

        private IContainer components;
        private BrowseAfficheur browseAfficheur;
        private VegaControl.Templates.VButtonTemplate vBCreer;
        private VegaControl.Templates.VButtonTemplate vSupprimer;
        private VegaControl.Templates.VButtonTemplate vBModifier;
        private BoutonSwap boutonSwap1;
        private ListDragDropper listDragDropper1;
        private BColumnHeader bColumnHeader1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        private void InitializeComponent()
        {
            this.vBCreer = new VegaControl.Templates.VButtonTemplate();
            this.vSupprimer = new VegaControl.Templates.VButtonTemplate();
            this.vBModifier = new VegaControl.Templates.VButtonTemplate();
            this.boutonSwap1 = new Listes.DragDroppers.BoutonSwap();
            this.browseAfficheur = new Parametrage.Controls.Afficheur.BrowseAfficheur();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.listDragDropper1 = new Listes.DragDroppers.ListDragDropper();
            this.SuspendLayout();
            // 
            // vBCreer
            // 
            this.vBCreer.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.vBCreer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Creer;
            this.vBCreer.IconSize = 32;
            this.vBCreer.Image = null;
            this.vBCreer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vBCreer.ImageFromIconPack = "Creer";
            this.vBCreer.Location = new System.Drawing.Point(0, 212);
            this.vBCreer.MultiLineLabel = true;
            this.vBCreer.Name = "vBCreer";
            this.vBCreer.Size = new System.Drawing.Size(75, 23);
            this.vBCreer.TabIndex = 1;
            this.vBCreer.Text = "&Créer";
            this.vBCreer.UseVisualStyleBackColor = true;
            // 
            // vSupprimer
            // 
            this.vSupprimer.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.vSupprimer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Supprimer;
            this.vSupprimer.IconSize = 32;
            this.vSupprimer.Image = null;
            this.vSupprimer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vSupprimer.ImageFromIconPack = "Supprimer";
            this.vSupprimer.Location = new System.Drawing.Point(162, 212);
            this.vSupprimer.MultiLineLabel = true;
            this.vSupprimer.Name = "vSupprimer";
            this.vSupprimer.Size = new System.Drawing.Size(83, 23);
            this.vSupprimer.TabIndex = 2;
            this.vSupprimer.Text = "&Supprimer";
            this.vSupprimer.UseVisualStyleBackColor = true;
            // 
            // vBModifier
            // 
            this.vBModifier.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.vBModifier.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modifier;
            this.vBModifier.IconSize = 32;
            this.vBModifier.Image = null;
            this.vBModifier.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vBModifier.ImageFromIconPack = "Modifier";
            this.vBModifier.Location = new System.Drawing.Point(81, 212);
            this.vBModifier.MultiLineLabel = true;
            this.vBModifier.Name = "vBModifier";
            this.vBModifier.Size = new System.Drawing.Size(75, 23);
            this.vBModifier.TabIndex = 3;
            this.vBModifier.Text = "&Modifier";
            this.vBModifier.UseVisualStyleBackColor = true;
            // 
            // boutonSwap1
            // 
            this.boutonSwap1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.boutonSwap1.BackColor = System.Drawing.SystemColors.Control;
            this.boutonSwap1.Liste = this.browseAfficheur;
            this.boutonSwap1.Location = new System.Drawing.Point(520, 0);
            this.boutonSwap1.Name = "boutonSwap1";
            this.boutonSwap1.Size = new System.Drawing.Size(20, 206);
            this.boutonSwap1.TabIndex = 4;
            this.boutonSwap1.EvAvantSwap += new System.EventHandler<Listes.DragDroppers.SwapEventArgs>(this.listDragDropper1_EvAvantSwap);
            // 
            // browseAfficheur
            // 
            this.browseAfficheur.AllowDrop = true;
            this.browseAfficheur.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.browseAfficheur.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.browseAfficheur.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseAfficheur.BCreer = this.vBCreer;
            this.browseAfficheur.BModifier = this.vBModifier;
            this.browseAfficheur.BSelect = null;
            this.browseAfficheur.BSupprimer = this.vSupprimer;
            this.browseAfficheur.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseAfficheur.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseAfficheur.ColorGrille = System.Drawing.Color.LightGray;
            this.browseAfficheur.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
            this.browseAfficheur.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseAfficheur.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
            this.browseAfficheur.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseAfficheur.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1});
            this.browseAfficheur.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseAfficheur.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseAfficheur.Liste = null;
            this.browseAfficheur.Location = new System.Drawing.Point(0, 0);
            this.browseAfficheur.Name = "browseAfficheur";
            this.browseAfficheur.Rights = IOLicence.CSTRights.Tous;
            this.browseAfficheur.SelectNiveauTree = 0;
            this.browseAfficheur.Size = new System.Drawing.Size(514, 206);
            this.browseAfficheur.TabIndex = 0;
            this.browseAfficheur.TailleHeader = 20;
            this.browseAfficheur.Tailleligne = 18;
            this.browseAfficheur.TailleSupHeader = 20;
            this.browseAfficheur.Text = "browseAfficheur1";
            this.browseAfficheur.TreeColumn = null;
            this.browseAfficheur.TypeFormSaisie = "Parametrage.Controls.Afficheur.FromAffichage, Parametrage";
            this.browseAfficheur.EventApresCreation += new Listes.PEventArpreConstructeur(this.browseAfficheur_EventApresCreation);
            this.browseAfficheur.EventApresValidation += new System.EventHandler(this.browseAfficheur_EventApresValidation);
            this.browseAfficheur.EventApresSuppression += new Listes.PEventArpreConstructeur(this.browseAfficheur_EventApresCreation);
            this.browseAfficheur.EventApresModification += new Listes.PEventArpreConstructeur(this.browseAfficheur_EventApresCreation);
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.browseAfficheur;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.PosIndex = 0;
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.bColumnHeader1.Text = "Texte affiché";
            this.bColumnHeader1.Width = 200;
            // 
            // listDragDropper1
            // 
            this.listDragDropper1.ParentListView = this.browseAfficheur;
            this.listDragDropper1.Restriction = Listes.DragDroppers.ListDragDropper.RestrictMode.MemeListe;
            this.listDragDropper1.EvAvantSwap += new System.EventHandler<Listes.DragDroppers.SwapEventArgs>(this.listDragDropper1_EvAvantSwap);
            // 
            // ControlAfficheur
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.boutonSwap1);
            this.Controls.Add(this.vBModifier);
            this.Controls.Add(this.vSupprimer);
            this.Controls.Add(this.vBCreer);
            this.Controls.Add(this.browseAfficheur);
            this.Name = "ControlAfficheur";
            this.Size = new System.Drawing.Size(540, 235);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
