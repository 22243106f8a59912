/*
 * Drives a bulk markdown entry block. Up to six price editors are shown, as many as the business
 * module's markdown count allows, beside a filter component that selects models and a checkbox
 * that skips articles already marked down. When the business module initialises, the filter is
 * seeded from the event data, and the handler for the module's markdown-count event is subscribed
 * and then run once. Saving takes three steps: AvantEnregistrement checks the visible editors and
 * packs their calculation info with the filter query into Options, ActionEnregistrement hands both
 * to Metier.Sauvegarde and records the header number, and ApresEnregistrement reports completion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ExtractionWindow;
using Filters;
using Filters.Extractor;
using Filters.Extractor.Filters;
using LienSGBDM;
using LienSGBDM.UIs;
using RepGestionBase;
using LoadResources;
using TemplateObjet;
using norteRo.Metier.Mouvement;
using TemplateRecord.Block;
using VegaControl.Block;

namespace GestionVte.Solde
{

    internal class BSoldeEnMasse : VBlockSaisie, IBlockSaisie<MetierSolde>
    {

        // Types
        // Champs

        #region Membres privés
        private List<UserPrixS> UserPrixSx = new List<UserPrixS>();
        #endregion

        // Propriétés
        /// <summary>
        ///   Référence vers le module métier associé à cette vue
        /// </summary>
        public MetierSolde Metier
        {
            get
            {
                // The cast assumes the attached business module is a MetierSolde; any other type
                // throws InvalidCastException here.
                return (MetierSolde)_GetMetier.Metier;
            }
        } /* Metier */

        // Constructeurs et destructeurs
        /// <summary>
        ///   Constructeur par défaut du module.
        /// </summary>
        public BSoldeEnMasse()
        {
            InitializeComponent();

            // Expects e.Data to be an object[] whose element 0 is an int mode and element 1 is
            // that mode's payload, itself an object[].
            EvMetierInit += new EventHandler<EventArgData>(
              delegate (object sender, EventArgData e)
              {

                  // Filtre exemple
                  frontEndFilterComponent1.FilterQuery(
                    "SELECT c.no_critmod " +
                    "FROM modele AS m " +
                    "LEFT JOIN critmod AS c ON(m.no_modele = c.no_modele)");
                  // When Data is not an object[], or the array is empty, the filter keeps its
                  // defaults, but the markdown-count subscription below still happens.
                  object[] filtre = e.Data as object[];
                  if (filtre != null && filtre.Length > 0)
                  {
                      // Mode 0 copies the XML filter of the FilterComponent at payload[0], mode 1
                      // keeps only the model code at payload[1], and mode 2 keeps every code in
                      // the payload; any other mode leaves the filter unchanged.
                      switch ((int)filtre[0])
                      {
                          case 0:
                              frontEndFilterComponent1.XMLFilter = ((FilterComponent)((object[])filtre[1])[0]).XMLFilter;
                              break;
                          case 1:
                              frontEndFilterComponent1.ExcludeAll("Modele");
                              string CodeModele = (string)((object[])filtre[1])[1];
                              frontEndFilterComponent1.Include("Modele", CodeModele);
                              break;
                          case 2:
                              frontEndFilterComponent1.ExcludeAll("Modele");
                              // The payload is cast through object[] to string[], which only
                              // succeeds if it was created as a string[].
                              foreach (string Modele in (string[])((object[])filtre[1]))
                              {
                                  frontEndFilterComponent1.Include("Modele", Modele);
                              }
                              break;
                      }
                  }

                  Metier.EvChangedNDemarque += Metier_EvChangedNDemarque;

                  // Runs the handler once now, so the editors match the current markdown count
                  // before any change is raised.
                  Metier_EvChangedNDemarque(Metier, EventArgs.Empty);
              }
            );

            EvReAffectation += delegate
            {
                _GetMetier.PanelOnOff = false;
            };

            // List order sets each editor's index: the editor at index i is shown only when the
            // markdown count is at least i + 1.
            UserPrixSx.Add(userPrixS1);
            UserPrixSx.Add(userPrixS2);
            UserPrixSx.Add(userPrixS3);
            UserPrixSx.Add(userPrixS4);
            UserPrixSx.Add(userPrixS5);
            UserPrixSx.Add(userPrixS6);
        } /* BSoldeEnMasse */

        // Evénements

        // Evénements Métier
        private void Metier_EvChangedNDemarque(object sender, EventArgs e)
        {
            // Récupère le nombre de démarque à afficher
            int nDemarque = Metier.GetSoldeEnteteNDemarque();
            int NewWidth = 0;

            // Affiche les démarques en fonction du paramétrage
            for (int i = 0; i < UserPrixSx.Count; i++)
            {
                // The old visibility detects transitions. An editor that becomes visible is set
                // back to IsUse true, any hidden editor gets IsUse false, and one that stays
                // visible keeps whatever IsUse it already had.
                bool OldState = UserPrixSx[i].Visible;
                // For example, a count of 3 shows indexes 0 to 2 and hides 3 to 5, a count of 0
                // hides all six, and any count above 6 shows all six.
                UserPrixSx[i].Visible = nDemarque >= (i + 1);

                // Si on passe en visible
                if (!OldState && UserPrixSx[i].Visible)
                {
                    UserPrixSx[i].IsUse = true;
                }
                // Sinon on désactive
                else if (!UserPrixSx[i].Visible)
                {
                    UserPrixSx[i].IsUse = false;
                }

                // Calcul la dimension supplémentaire apportée pour l'ascenseur
                if (UserPrixSx[i].Visible)
                {
                    // Three visible editors of width 126 give 378, so the panel scrolls
                    // horizontally when it is narrower than that.
                    NewWidth += UserPrixSx[i].Width;
                    // The editors dock Left, so bringing each visible one to the front in index
                    // order keeps them laid out left to right in list order.
                    UserPrixSx[i].BringToFront();
                }
            }

            // A height of 0 asks only for horizontal scrolling; the height itself is forced by
            // SizeHeight.
            vPanel1.AutoScrollMinSize = new Size(NewWidth, 0);

            // The horizontal scroll bar may have appeared or disappeared, so the panel height is
            // recomputed.
            SizeHeight();
        } /* Metier_EvChangedNDemarque */

        // Evénements
        private void vPanel1_SizeChanged(object sender, EventArgs e)
        {
            // Resizing can toggle the horizontal scroll bar, which changes the height the panel
            // needs.
            SizeHeight();
        } /* vPanel1_SizeChanged */

        // Méthodes
        // Méthodes privées
        /// <summary>
        ///   Force la taille du Panel (Height)
        /// </summary>
        private void SizeHeight()
        {
            // Calcule de la Height demandée
            if (UserPrixSx.Count == 0) return;
            // With padding 10 + 10 and an editor height of 118, the result is 138, plus the system
            // scroll bar height when the horizontal bar is visible; the first editor's height
            // stands for all of them.
            int WantedHeight = this.vPanel1.Padding.Top + this.vPanel1.Padding.Bottom + UserPrixSx[0].Height + (this.vPanel1.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0);

            // Il faut recalculer que si la taille a changé
            if (this.vPanel1.Height != WantedHeight)
            {
                // Setting Height raises SizeChanged, which calls back into this method; the
                // recomputed height is then equal, so the recursion stops.
                this.vPanel1.Height = WantedHeight;
            }
        } /* SizeHeight */

        /// <summary>
        ///   Demande au langage déléser la mémoire utilisée par les contrôles de la vue.
        /// </summary>
        /// <param name="disposing">
        ///   Demande la supression de tous les contrôles.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container and the components registered in it, such as the
            // file schema and the filter component.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        } /* Dispose */

        #region Code généré par le Concepteur de composants
        private System.ComponentModel.IContainer components;
        private FileSchema fileSoldeEntete;
        private VegaControl.VCheckBox vCheckDejaSolde;
        private UserPrixS userPrixS1;
        private UserPrixS userPrixS2;
        private UserPrixS userPrixS3;
        private UserPrixS userPrixS4;
        private UserPrixS userPrixS5;
        private UserPrixS userPrixS6;
        internal FrontEndFilterComponent frontEndFilterComponent1;
        internal FiltersControl filtersControl1;
        private VChoixBouton vChoixFiltre;
        private VChoixBouton vChoixSaisie;
        private VegaControl.VPanel vPanel1;
        /// <summary>
        ///   Contrôles et paramètres nécessaires à l'initialisation de la fenêtre.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fileSoldeEntete = new LienSGBDM.UIs.FileSchema(this.components);
            this.filtersControl1 = new ExtractionWindow.FiltersControl();
            this.frontEndFilterComponent1 = new ExtractionWindow.FrontEndFilterComponent(this.components);
            this.vCheckDejaSolde = new VegaControl.VCheckBox();
            this.vChoixFiltre = new VegaControl.Block.VChoixBouton();
            this.vChoixSaisie = new VegaControl.Block.VChoixBouton();
            this.vPanel1 = new VegaControl.VPanel();
            this.userPrixS6 = new GestionVte.Solde.UserPrixS();
            this.userPrixS5 = new GestionVte.Solde.UserPrixS();
            this.userPrixS4 = new GestionVte.Solde.UserPrixS();
            this.userPrixS3 = new GestionVte.Solde.UserPrixS();
            this.userPrixS2 = new GestionVte.Solde.UserPrixS();
            this.userPrixS1 = new GestionVte.Solde.UserPrixS();
            this.vPanel1.SuspendLayout();
            this.SuspendLayout();
            this.fileSoldeEntete.Table = "soldeentete";
            this.filtersControl1.BackColor = System.Drawing.SystemColors.Control;
            this.filtersControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filtersControl1.ExtractComponent = this.frontEndFilterComponent1;
            this.filtersControl1.Location = new System.Drawing.Point(0, 200);
            this.filtersControl1.MinimumSize = new System.Drawing.Size(420, 240);
            this.filtersControl1.Name = "filtersControl1";
            this.filtersControl1.Size = new System.Drawing.Size(1069, 390);
            this.filtersControl1.TabIndex = 1;
            this.frontEndFilterComponent1.IncludeQuarantineDatas = Filters.Extractor.Filters.QuarantineState.NotInQuarantine;
            this.frontEndFilterComponent1.Name_OwnedFilter = "";
            this.frontEndFilterComponent1.No_OwnedFilter = "";
            this.frontEndFilterComponent1.XMLFilter = "";
            this.vCheckDejaSolde.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vCheckDejaSolde.ImageFromIconPack = null;
            this.vCheckDejaSolde.Location = new System.Drawing.Point(0, 590);
            this.vCheckDejaSolde.Name = "vCheckDejaSolde";
            this.vCheckDejaSolde.Size = new System.Drawing.Size(1069, 30);
            this.vCheckDejaSolde.TabIndex = 2;
            this.vCheckDejaSolde.Text = "Ne pas sélectionner les articles déjà soldés dans ce plan de solde";
            this.vCheckDejaSolde.UseVisualStyleBackColor = true;
            this.vChoixFiltre.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixFiltre.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixFiltre.IconSize = 32;
            this.vChoixFiltre.ImageFromIconPack = null;
            this.vChoixFiltre.Location = new System.Drawing.Point(0, 162);
            this.vChoixFiltre.MultiLineLabel = true;
            this.vChoixFiltre.Name = "vChoixFiltre";
            this.vChoixFiltre.Size = new System.Drawing.Size(1069, 38);
            this.vChoixFiltre.TabIndex = 3;
            this.vChoixFiltre.TabStop = false;
            this.vChoixFiltre.Text = "Selectionner les modèles à l\'aide des filtres";
            this.vChoixFiltre.TitreInfo = "Selectionner les modèles à l\'aide des filtres";
            this.vChoixFiltre.UseVisualStyleBackColor = true;
            this.vChoixSaisie.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixSaisie.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixSaisie.IconSize = 32;
            this.vChoixSaisie.ImageFromIconPack = null;
            this.vChoixSaisie.Location = new System.Drawing.Point(0, 0);
            this.vChoixSaisie.MultiLineLabel = true;
            this.vChoixSaisie.Name = "vChoixSaisie";
            this.vChoixSaisie.Size = new System.Drawing.Size(1069, 38);
            this.vChoixSaisie.TabIndex = 4;
            this.vChoixSaisie.TabStop = false;
            this.vChoixSaisie.Text = "Saisir la(es) démarque(s) à appliquer";
            this.vChoixSaisie.TitreInfo = "Saisir la(es) démarque(s) à appliquer";
            this.vChoixSaisie.UseVisualStyleBackColor = true;
            this.vPanel1.AutoScroll = true;
            this.vPanel1.Controls.Add(this.userPrixS6);
            this.vPanel1.Controls.Add(this.userPrixS5);
            this.vPanel1.Controls.Add(this.userPrixS4);
            this.vPanel1.Controls.Add(this.userPrixS3);
            this.vPanel1.Controls.Add(this.userPrixS2);
            this.vPanel1.Controls.Add(this.userPrixS1);
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 38);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Padding = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.vPanel1.Size = new System.Drawing.Size(1069, 124);
            this.vPanel1.TabIndex = 0;
            this.vPanel1.SizeChanged += new System.EventHandler(this.vPanel1_SizeChanged);
            this.userPrixS6.BackColor = System.Drawing.SystemColors.Control;
            this.userPrixS6.Dock = System.Windows.Forms.DockStyle.Left;
            this.userPrixS6.IsFixe = false;
            this.userPrixS6.IsUse = true;
            this.userPrixS6.Location = new System.Drawing.Point(633, 10);
            this.userPrixS6.MaximumSize = new System.Drawing.Size(126, 118);
            this.userPrixS6.MinimumSize = new System.Drawing.Size(126, 118);
            this.userPrixS6.Name = "userPrixS6";
            this.userPrixS6.Nom = "6éme démarque";
            this.userPrixS6.Size = new System.Drawing.Size(126, 118);
            this.userPrixS6.TabIndex = 5;
            this.userPrixS6.Valeur = 0m;
            this.userPrixS5.BackColor = System.Drawing.SystemColors.Control;
            this.userPrixS5.Dock = System.Windows.Forms.DockStyle.Left;
            this.userPrixS5.IsFixe = false;
            this.userPrixS5.IsUse = true;
            this.userPrixS5.Location = new System.Drawing.Point(507, 10);
            this.userPrixS5.MaximumSize = new System.Drawing.Size(126, 118);
            this.userPrixS5.MinimumSize = new System.Drawing.Size(126, 118);
            this.userPrixS5.Name = "userPrixS5";
            this.userPrixS5.Nom = "5éme démarque";
            this.userPrixS5.Size = new System.Drawing.Size(126, 118);
            this.userPrixS5.TabIndex = 4;
            this.userPrixS5.Valeur = 0m;
            this.userPrixS4.BackColor = System.Drawing.SystemColors.Control;
            this.userPrixS4.Dock = System.Windows.Forms.DockStyle.Left;
            this.userPrixS4.IsFixe = false;
            this.userPrixS4.IsUse = true;
            this.userPrixS4.Location = new System.Drawing.Point(381, 10);
            this.userPrixS4.MaximumSize = new System.Drawing.Size(126, 118);
            this.userPrixS4.MinimumSize = new System.Drawing.Size(126, 118);
            this.userPrixS4.Name = "userPrixS4";
            this.userPrixS4.Nom = "4éme démarque";
            this.userPrixS4.Size = new System.Drawing.Size(126, 118);
            this.userPrixS4.TabIndex = 3;
            this.userPrixS4.Valeur = 0m;
            this.userPrixS3.BackColor = System.Drawing.SystemColors.Control;
            this.userPrixS3.Dock = System.Windows.Forms.DockStyle.Left;
            this.userPrixS3.IsFixe = false;
            this.userPrixS3.IsUse = true;
            this.userPrixS3.Location = new System.Drawing.Point(255, 10);
            this.userPrixS3.MaximumSize = new System.Drawing.Size(126, 118);
            this.userPrixS3.MinimumSize = new System.Drawing.Size(126, 118);
            this.userPrixS3.Name = "userPrixS3";
            this.userPrixS3.Nom = "3éme démarque";
            this.userPrixS3.Size = new System.Drawing.Size(126, 118);
            this.userPrixS3.TabIndex = 2;
            this.userPrixS3.Valeur = 0m;
            this.userPrixS2.BackColor = System.Drawing.SystemColors.Control;
            this.userPrixS2.Dock = System.Windows.Forms.DockStyle.Left;
            this.userPrixS2.IsFixe = false;
            this.userPrixS2.IsUse = true;
            this.userPrixS2.Location = new System.Drawing.Point(129, 10);
            this.userPrixS2.MaximumSize = new System.Drawing.Size(126, 118);
            this.userPrixS2.MinimumSize = new System.Drawing.Size(126, 118);
            this.userPrixS2.Name = "userPrixS2";
            this.userPrixS2.Nom = "2éme démarque";
            this.userPrixS2.Size = new System.Drawing.Size(126, 118);
            this.userPrixS2.TabIndex = 1;
            this.userPrixS2.Valeur = 0m;
            this.userPrixS1.BackColor = System.Drawing.SystemColors.Control;
            this.userPrixS1.Dock = System.Windows.Forms.DockStyle.Left;
            this.userPrixS1.IsFixe = false;
            this.userPrixS1.IsUse = true;
            this.userPrixS1.Location = new System.Drawing.Point(3, 10);
            this.userPrixS1.MaximumSize = new System.Drawing.Size(126, 118);
            this.userPrixS1.MinimumSize = new System.Drawing.Size(126, 118);
            this.userPrixS1.Name = "userPrixS1";
            this.userPrixS1.Nom = "1ére démarque";
            this.userPrixS1.Size = new System.Drawing.Size(126, 118);
            this.userPrixS1.TabIndex = 0;
            this.userPrixS1.Valeur = 0m;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.filtersControl1);
            base.Controls.Add(this.vChoixFiltre);
            base.Controls.Add(this.vCheckDejaSolde);
            base.Controls.Add(this.vPanel1);
            base.Controls.Add(this.vChoixSaisie);
            base.Name = "BSoldeEnMasse";
            base.Size = new System.Drawing.Size(1069, 620);
            this.vPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        // Méthodes d'interfaces
        #region IBlockSaisie<MetierSolde> Membres

        /// <summary>
        ///   Avant enregistrement.
        /// </summary>
        /// <returns>
        ///   False pour annuler l'enregistrement.
        /// </returns>
        public override bool AvantEnregistrement(out object[] Options)
        {
            // Disponibilité des options
            Options = new object[2];

            // Récupère les calculs par type de vente et nombre à récupérer par les filtres
            bool IsWarning = false;
            // Only visible editors are checked, and |= means a single warning is enough to prompt
            // the user.
            for (int i = 0; i < UserPrixSx.Count; i++)
            {
                if (UserPrixSx[i].Visible)
                {
                    IsWarning |= UserPrixSx[i].IsWarning();
                }
            }

            // On affiche un avertissement si le résultat semble erroné
            if (IsWarning && MessageBox.Show(FindForm(), LoadResources.LoadPack.Translate("La demande de pourcentage de solde ou de montant fixe semble erronée.\nVoulez-vous continuer ?"), LoadResources.LoadPack.Translate("Attention"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
            {
                // Cancel is the default button, so an accidental Enter also stops the save here,
                // with Options still holding two null entries.
                return false;
            }

            // Récupère les InfoCalcul centralisée
            List<MetierSolde.InfoCalcul> InfoCalculs = new List<MetierSolde.InfoCalcul>();
            for (int i = 0; i < UserPrixSx.Count; i++)
            {
                if (UserPrixSx[i].Visible)
                {
                    // The calculation info follows editor order, so the first entry belongs to the
                    // first markdown.
                    InfoCalculs.Add(UserPrixSx[i].GetInfoCalcul());
                }
            }

            // Récupère le calcul massif des filtres
            MetierSolde.CalCulQueryMassif QueryMassif = Metier.GetCalCulQueryMassif(this.frontEndFilterComponent1, this.vCheckDejaSolde.Checked);

            // Définition des options récupéré
            Options = new object[] { InfoCalculs, QueryMassif };

            // Options now holds the InfoCalcul list at index 0 and the massive query at index 1,
            // the layout ActionEnregistrement reads.
            return true;
        } /* AvantEnregistrement */

        /// <summary>
        ///   Action enregistrement.
        /// </summary>
        /// <returns>
        ///   False pour annuler les enregistrements qui suivent.
        /// </returns>
        /// <remarks>
        ///   Ne pas désactiver les contrôles en saisie si l'enregistrement s'effectue en différé.
        /// </remarks>
        public override bool ActionEnregistrement(ProgressTraitment ProgressTraitment, object[] Options)
        {
            // The casts depend on the layout built in AvantEnregistrement; any other contents
            // throw InvalidCastException.
            List<MetierSolde.InfoCalcul> InfoCalculs = (List<MetierSolde.InfoCalcul>)Options[0];
            MetierSolde.CalCulQueryMassif QueryMassif = (MetierSolde.CalCulQueryMassif)Options[1];

            Metier.Sauvegarde(new ContexteFrontEnd(ProgressTraitment), QueryMassif, InfoCalculs);

            // A header number of 0 is taken to mean no header was produced, so the module's
            // current number is left unchanged.
            long No_Soldeentete = Metier.GetSoldeEnteteNo_SoldeEntete();
            if (No_Soldeentete != 0)
            {
                this._GetMetier.SetNo(No_Soldeentete);
            }
            return true;
        } /* ActionEnregistrement */

        /// <summary>
        ///   A exécuter après avoir enregistre les données grâce à RetraitementSaisie.
        /// </summary>
        /// <returns>
        ///   False pour annuler les enregistrements qui suivent.
        /// </returns>
        /// <remarks>
        ///   Activer ici les contrôles désactivés lors du retraitement.
        /// </remarks>
        public override bool ApresEnregistrement(object[] Options)
        {
            // Runs once the save has completed and only informs the user; returning true lets any
            // later saves proceed.
            MessageBox.Show(FindForm(), LoadResources.LoadPack.Translate("Terminé"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        } /* ApresEnregistrement */
        #endregion

    } /* BSoldeEnMasse */
}
