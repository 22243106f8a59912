/*
 * Edits the header of a sale or promotion plan held by a MetierSolde business object. On
 * EvReAffectation the controls are loaded from the business object, and each control's change
 * handler writes its value back through the matching setter and, where needed, rebuilds the period
 * and store lists. _NotMultiModification is cleared during that reload so the handlers skip list
 * rebuilding, which the reload then does once at the end. Saving runs CheckData, then
 * AvantEnregistrement, ActionEnregistrement and ApresEnregistrement, with Options[0] carrying the
 * list of plan ids from the save step to the after-save step.
 */
using System;
using System.Windows.Forms;

using Listes;
using VegaControl;
using Filters;
using RepMetier;
using RepGestionBase;
using TemplateObjet;
using TemplateRecord.Block;
using logger;
using LoadResources;
using AvForm;

using norteRo.Metier.Mouvement;
using LienSGBDM;

namespace GestionVte.Solde
{
	/// <summary>
	/// Description résumée de BEnteteSolde.
	/// </summary>
	class BEnteteSolde : VBlockSaisie, IBlockSaisie<MetierSolde>
	{
		/// <summary>
		/// False only while the reload handler copies values into the controls; the DataChanged
		/// handlers test it to skip list regeneration and date write-backs during that copy.
		/// </summary>
		private bool _NotMultiModification = true;
        public BEnteteSolde()
		{
			// Requis pour la prise en charge du Concepteur Windows Forms
			InitializeComponent();

            // Reloads every control from the business object, then regenerates both lists once;
            // the finally block restores the flag even if a getter throws, so later user edits are
            // not left muted.
            EvReAffectation += delegate (object sender, EventArgs e)
            {
                try
                {
                    _NotMultiModification = false;
                    vLibelle.Text = Metier.GetSoldeEnteteLibelle();
                    vCode.Text = Metier.GetSoldeEnteteCode();
                    vPromo.Checked = Metier.GetSoldeEntetePromotion();
                    vMagasin.Checked = Metier.GetSoldeEnteteMagasin();
                    vInternet.Checked = Metier.GetSoldeEnteteInternet();

                    // The allowed range of 1 to 6 is set after the value is assigned.
                    vNDemarque.ValueInt = (int)Metier.GetSoldeEnteteNDemarque();
                    vNDemarque.Minimum = 1;
                    vNDemarque.Maximum = 6;
                    browseMagasin.Liste = Metier.GetMagasins();

                    avDate1.Date = Metier.GetEnteteSoldeDateDebut();
                    avDate2.Date = Metier.GetEnteteSoldeDateFin();
                    vDateIndentique.Checked = Metier.GetEnteteSoldeAllDate();

                    // Both lists are regenerated synchronously here, with ActiveFocus turned off
                    // first, because the change handlers skipped regeneration while the flag was
                    // false.
                    browseMagasin.ActiveFocus = false;
                    browseMagasin.GeneListeNonThread();
                    browsePeriode1.ActiveFocus = false;
                    browsePeriode1.GeneListeNonThread();
                    vLibelle.SelectAll();
                    _GetMetier.PanelOnOff=false;
                }
                finally
                {
                    _NotMultiModification = true;
                }
            };
            
            
			// Runs each time the block raises EvBoutonAction: outside creation mode the action is
			// replaced by nunchageable, otherwise the action passed in is left as it is.
			EvBoutonAction+=new EventHandler<EventArgBoutonAction>(delegate(object sender, EventArgBoutonAction e)
			{
                if (!_GetMetier.Metier.IsCreation())
                {
                    e.BoutonAction=BoutonAction.nunchageable;
                }
            });
		}

        /// <summary>
        /// Casts the shared business object on every access; it throws InvalidCastException if
        /// _GetMetier holds any other type.
        /// </summary>
        public MetierSolde Metier
        {
            get { return (MetierSolde)_GetMetier.Metier; }
        }

        private void vLibelle_TextChanged(object sender, EventArgs e)
        {
            Metier.SetSoldeEnteteLibelle(vLibelle.Text);
        }

        /// <summary>
        /// Stores the new markdown count, resets the store list's periods from that count and the
        /// identical-dates flag, and replaces the period list with Metier.GetPeriodes(). Both lists
        /// are regenerated only outside a reload.
        /// </summary>
        private void vNDemarque_DataChanged(object sender, EventArgs e)
        {
            Metier.SetSoldeEnteteNDemarque(vNDemarque.ValueInt);
            browseMagasin.InitPeriode(vNDemarque.ValueInt, vDateIndentique.Checked);  
            browsePeriode1.Liste = Metier.GetPeriodes();
            if (_NotMultiModification)
                browsePeriode1.GeneListeNonThread();
            if (_NotMultiModification)
                browseMagasin.GeneListeNonThread();
        }

        private void vCode_DataChanged(object sender, EventArgs e)
        {
            Metier.SetSoldeEnteteCode(vCode.Text);
        }

        private void vPromo_DataChanged(object sender, EventArgs e)
        {
            Metier.SetSoldeEntetePromotion(vPromo.Checked);
        }

        private void vMagasin_DataChanged(object sender, EventArgs e)
        {
            Metier.SetSoldeEnteteMagasin(vMagasin.Checked);
        }

        private void vInternet_DataChanged(object sender, EventArgs e)
        {
            Metier.SetSoldeEnteteInternet(vInternet.Checked);
        }

        /// <summary>
        /// The two date editors are enabled only when identical dates are checked, while the store
        /// list's entry box is enabled only when they are unchecked. The store list's periods are
        /// reset before the flag is stored in the business object.
        /// </summary>
        private void vDateIndentique_DataChanged(object sender, EventArgs e)
        {
            avDate1.Enabled = avDate2.Enabled = vDateIndentique.Checked;
            browseMagasin.InitPeriode(vNDemarque.ValueInt, vDateIndentique.Checked);
            Metier.SetEnteteSoldeAllDate(vDateIndentique.Checked);
            if (_NotMultiModification)
                browseMagasin.GeneListeNonThread();
            browseMagasin.SaisieBox = !vDateIndentique.Checked;
        }

        /// <summary>
        /// The start date is written to the business object only outside a reload, because during a
        /// reload the value has just been read from it.
        /// </summary>
        private void avDate1_DataChanged(object sender, EventArgs e)
        {
            if (_NotMultiModification)
            {
                Metier.SetEnteteSoldeDateDebut(avDate1.Date);
                browseMagasin.GeneListeNonThread();
            }
        }

        /// <summary>
        /// Same rule as the start date, applied to the end date.
        /// </summary>
        private void avDate2_DataChanged(object sender, EventArgs e)
        {
            if (_NotMultiModification)
            {
                Metier.SetEnteteSoldeDateFin(avDate2.Date);
                browseMagasin.GeneListeNonThread();
            }
        }

        /// <summary>
        /// Validating an edited period cell rebuilds the store list, except during a reload.
        /// </summary>
        private void browsePeriode1_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            if (_NotMultiModification)
                browseMagasin.GeneListeNonThread();
        }
        #region " IBlockSaisie "

        // Vérification des données avant sauvegarde
        public override bool CheckData()
        {
            // The business object calls this delegate with an error code. Codes 1 to 7 each place
            // a hotspot on the control at fault, using the message resource number shown. Any
            // other code sets ForceValidation instead. The progress context is built with a null
            // logger.
            return Metier.CheckData(new ContexteFrontEnd(new ProgressTraitment((ULog)null)), delegate(object sender, CMetier.CheckDataEventArgs e)
            {
                switch (e.Erreur)
                {
                    case 1: new VCtrlHotSpot(vLibelle, 150994945); break;
                    case 2: new VCtrlHotSpot(vNDemarque, 150994945); break;
                    case 3: new VCtrlHotSpot(vNDemarque, 150994945); break;
                    case 4: new VCtrlHotSpot(browsePeriode1, 150994945); break;
                    case 5: new VCtrlHotSpot(browseMagasin, 150995044); break;
                    case 6: new VCtrlHotSpot(browseMagasin, 150995043); break;
                    case 7: new VCtrlHotSpot(browseMagasin, 150995010); break;
                    default: e.ForceValidation=true;break; 
                }
            });
        }

        /// <summary>
        /// Allocates the single slot that ActionEnregistrement fills and ApresEnregistrement reads.
        /// </summary>
        public override bool AvantEnregistrement(out object[] Options)
        {
            // initialisation des options en sortie
            Options = new object[1];
            
            return true;			
        }

        // Gestion de l'enregistrement
        public override bool ActionEnregistrement(ProgressTraitment ProgressTraitment, object[] Options)
        {
            // liste des plans promotionnels à vérifier
            System.Collections.Generic.List<long> pListePlanPromo = new System.Collections.Generic.List<long>();

            // The model is cleared, the plan saved and the block number updated only when
            // IsCreation returns false. Otherwise Options[0] gets the empty list, and
            // ApresEnregistrement returns true.
            if (!_GetMetier.Metier.IsCreation())
            {
                // nettoyage du modèle
                Metier.ClearModele();

                Metier.Sauvegarde(new ContexteFrontEnd(ProgressTraitment), pListePlanPromo);
                // Passes the header number produced by the save back to the hosting block.
                _GetMetier.SetNo(Metier.GetSoldeEnteteNo_SoldeEntete());
            }

            Options[0] = pListePlanPromo;

            return true;
        }

        public override bool ApresEnregistrement(object[] Options)
        {
            // liste des plans promotionnels à vérifier
            System.Collections.Generic.List<long> pListePlanPromo = (System.Collections.Generic.List<long>)Options[0];
            // An empty list means every price was resolved, so saving finishes with no message.
            if (pListePlanPromo.Count == 0)
                return true;

            MessageBox.Show(this.FindForm(), LoadPack.Translate("Certains prix de ventes soldés ou promotionnels n'ont pu être déterminés à la suite de l'ajout d'un magasin!\nVous devez compléter votre saisie.\nVous pouvez le faire soit modèle par modèle ou en automatique les filtres sont déjà correctement positionnés."), LoadPack.Translate("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            
            // When the block is hosted by a form other than PlanSolde, only the message is shown.
            PlanSolde plan = this.FindForm() as PlanSolde;
            if (plan != null)
            {
                BSoldeEnMasse BMasse = (BSoldeEnMasse)plan._Mass.Block;
                BlockListeSolde BPrix = (BlockListeSolde)plan._Prix.BlockListe.Block;

                // Both filters are emptied and every Modele is excluded, then each listed id is
                // included. For the list {12, 40}, the mass-update block and the price list both
                // show only models "12" and "40".
                BMasse.frontEndFilterComponent1.XMLFilter = "";
                BMasse.frontEndFilterComponent1.ExcludeAll("Modele");
                BPrix.browseListe.CurrentFilter.XMLFilter = "";
                BPrix.browseListe.CurrentFilter.ExcludeAll("Modele");
                foreach (long n in pListePlanPromo)
                {
                    string pModele = n.ToString();
                    BMasse.frontEndFilterComponent1.Include("Modele", pModele);
                    BPrix.browseListe.CurrentFilter.Include("Modele", pModele);
                }

                // on affiche
                ForcePanneaux(new BlockParametre.ParametreIBlock[] { plan._Mass, plan._Prix });
            }
            // Returns false after the message whether or not the filters were applied.
            return false;
        }
        #endregion

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose call, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BEnteteSolde));
            this.vLabel1 = new VegaControl.VLabel();
            this.vLibelle = new LienSGBDM.UIs.SchemaTextBox();
            this.fileSoldeEntete = new LienSGBDM.UIs.FileSchema(this.components);
            this.vLabel2 = new VegaControl.VLabel();
            this.vNDemarque = new VegaControl.VNumericUpDown();
            this.vCode = new LienSGBDM.UIs.SchemaTextBox();
            this.vLabel3 = new VegaControl.VLabel();
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vPromo = new VegaControl.VCheckBox();
            this.vMagasin = new VegaControl.VCheckBox();
            this.vInternet = new VegaControl.VCheckBox();
            this.vDateIndentique = new VegaControl.VCheckBox();
            this.avDate1 = new AvForm.AvDate();
            this.avDate2 = new AvForm.AvDate();
            this.vLabel4 = new VegaControl.VLabel();
            this.vLabel5 = new VegaControl.VLabel();
            this.vChoixSolde = new VegaControl.Block.VChoixBouton();
            this.vPanel1 = new VegaControl.VPanel();
            this.browsePeriode1 = new BrowsePeriode();
            this.vChoixMagasin = new VegaControl.Block.VChoixBouton();
            this.browseMagasin = new BrowseMagasin();
            this.vPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.Location = new System.Drawing.Point(-3, 10);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(37, 13);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "&Libellé";
            this.vTooltip1.SetToolTip(this.vLabel1, "");
            // 
            // vLibelle
            // 
            this.vLibelle.Champs = "libelle";
            this.vLibelle.FileSchema = this.fileSoldeEntete;
            this.vLibelle.ForceColor = false;
            this.vLibelle.Location = new System.Drawing.Point(138, 7);
            this.vLibelle.Name = "vLibelle";
            this.vLibelle.Size = new System.Drawing.Size(211, 20);
            this.vLibelle.SupportTransparency = false;
            this.vLibelle.TabIndex = 1;
            this.vLibelle.TextInterieur = "";
            this.vTooltip1.SetToolTip(this.vLibelle, "Libellé de plan de solde");
            this.vLibelle.TextChanged += new System.EventHandler(this.vLibelle_TextChanged);
            // 
            // fileSoldeEntete
            // 
            this.fileSoldeEntete.Table = "soldeentete";
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.Location = new System.Drawing.Point(-3, 70);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(119, 21);
            this.vLabel2.TabIndex = 2;
            this.vLabel2.Text = "&Nombre de démarque";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel2, "");
            // 
            // vNDemarque
            // 
            this.vNDemarque.BackColor = System.Drawing.SystemColors.Window;
            this.vNDemarque.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNDemarque.Location = new System.Drawing.Point(138, 70);
            this.vNDemarque.Name = "vNDemarque";
            this.vNDemarque.Size = new System.Drawing.Size(211, 21);
            this.vNDemarque.TabIndex = 3;
            this.vTooltip1.SetToolTip(this.vNDemarque, "Nombre de démarque sur ce plan de solde");
            this.vNDemarque.DataChanged += new System.EventHandler(this.vNDemarque_DataChanged);
            // 
            // vCode
            // 
            this.vCode.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.Capitalize;
            this.vCode.Champs = "code";
            this.vCode.FileSchema = this.fileSoldeEntete;
            this.vCode.ForceColor = false;
            this.vCode.Location = new System.Drawing.Point(138, 38);
            this.vCode.Name = "vCode";
            this.vCode.Size = new System.Drawing.Size(211, 20);
            this.vCode.SupportTransparency = false;
            this.vCode.TabIndex = 8;
            this.vCode.TextInterieur = "";
            this.vTooltip1.SetToolTip(this.vCode, "Code promotionnel pour les sites web");
            this.vCode.DataChanged += new System.EventHandler(this.vCode_DataChanged);
            // 
            // vLabel3
            // 
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.Location = new System.Drawing.Point(-3, 41);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(89, 13);
            this.vLabel3.TabIndex = 7;
            this.vLabel3.Text = "Code d\'a&ctivation";
            this.vTooltip1.SetToolTip(this.vLabel3, "");
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            this.vTooltip1.UseAnimation = true;
            // 
            // vPromo
            // 
            this.vPromo.AutoSize = true;
            this.vPromo.BackColor = System.Drawing.SystemColors.Control;
            this.vPromo.ImageFromIconPack = null;
            this.vPromo.Location = new System.Drawing.Point(355, 9);
            this.vPromo.Name = "vPromo";
            this.vPromo.Size = new System.Drawing.Size(111, 17);
            this.vPromo.TabIndex = 5;
            this.vPromo.Text = "Plan de &promotion";
            this.vTooltip1.SetToolTip(this.vPromo, "Ce plan est un plan promotionnel sinon c\'est un plan de solde");
            this.vPromo.UseVisualStyleBackColor = true;
            this.vPromo.DataChanged += new System.EventHandler(this.vPromo_DataChanged);
            // 
            // vMagasin
            // 
            this.vMagasin.AutoSize = true;
            this.vMagasin.BackColor = System.Drawing.SystemColors.Control;
            this.vMagasin.ImageFromIconPack = null;
            this.vMagasin.Location = new System.Drawing.Point(355, 41);
            this.vMagasin.Name = "vMagasin";
            this.vMagasin.Size = new System.Drawing.Size(205, 17);
            this.vMagasin.TabIndex = 6;
            this.vMagasin.Text = "Disponible sur les magasins ph&ysiques";
            this.vTooltip1.SetToolTip(this.vMagasin, "Ce plan est disponible sur les magasins réels");
            this.vMagasin.UseVisualStyleBackColor = true;
            this.vMagasin.DataChanged += new System.EventHandler(this.vMagasin_DataChanged);
            // 
            // vInternet
            // 
            this.vInternet.AutoSize = true;
            this.vInternet.BackColor = System.Drawing.SystemColors.Control;
            this.vInternet.ImageFromIconPack = null;
            this.vInternet.Location = new System.Drawing.Point(355, 73);
            this.vInternet.Name = "vInternet";
            this.vInternet.Size = new System.Drawing.Size(198, 17);
            this.vInternet.TabIndex = 9;
            this.vInternet.Text = "&Disponible sur les magasins internets";
            this.vTooltip1.SetToolTip(this.vInternet, "Ce plan est disponible sur les magasins virtuels");
            this.vInternet.UseVisualStyleBackColor = true;
            this.vInternet.DataChanged += new System.EventHandler(this.vInternet_DataChanged);
            // 
            // vDateIndentique
            // 
            this.vDateIndentique.AutoSize = true;
            this.vDateIndentique.BackColor = System.Drawing.SystemColors.Control;
            this.vDateIndentique.ImageFromIconPack = null;
            this.vDateIndentique.Location = new System.Drawing.Point(0, 257);
            this.vDateIndentique.Name = "vDateIndentique";
            this.vDateIndentique.Size = new System.Drawing.Size(105, 17);
            this.vDateIndentique.TabIndex = 10;
            this.vDateIndentique.Text = "Dates &identiques";
            this.vTooltip1.SetToolTip(this.vDateIndentique, "Dates de soldes ou de promotions identiques pour tous les magasins");
            this.vDateIndentique.UseVisualStyleBackColor = true;
            this.vDateIndentique.DataChanged += new System.EventHandler(this.vDateIndentique_DataChanged);
            // 
            // avDate1
            // 
            this.avDate1.BackColor = System.Drawing.SystemColors.Control;
            this.avDate1.DateMin = this.avDate1;
            this.avDate1.Location = new System.Drawing.Point(138, 282);
            this.avDate1.Name = "avDate1";
            this.avDate1.Size = new System.Drawing.Size(101, 21);
            this.avDate1.TabIndex = 12;
            this.vTooltip1.SetToolTip(this.avDate1, "Date de début du plan");
            this.avDate1.DataChanged += new System.EventHandler(this.avDate1_DataChanged);
            // 
            // avDate2
            // 
            this.avDate2.BackColor = System.Drawing.SystemColors.Control;
            this.avDate2.DateMin = this.avDate1;
            this.avDate2.Location = new System.Drawing.Point(388, 282);
            this.avDate2.Name = "avDate2";
            this.avDate2.Size = new System.Drawing.Size(101, 21);
            this.avDate2.TabIndex = 14;
            this.vTooltip1.SetToolTip(this.avDate2, "Date de fin du plan");
            this.avDate2.DataChanged += new System.EventHandler(this.avDate2_DataChanged);
            // 
            // vLabel4
            // 
            this.vLabel4.AutoSize = true;
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.Location = new System.Drawing.Point(40, 286);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(75, 13);
            this.vLabel4.TabIndex = 11;
            this.vLabel4.Text = "Date de &début";
            this.vTooltip1.SetToolTip(this.vLabel4, "");
            // 
            // vLabel5
            // 
            this.vLabel5.AutoSize = true;
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.Location = new System.Drawing.Point(290, 286);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(59, 13);
            this.vLabel5.TabIndex = 13;
            this.vLabel5.Text = "Date de &fin";
            this.vTooltip1.SetToolTip(this.vLabel5, "");
            // 
            // vChoixSolde
            // 
            this.vChoixSolde.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixSolde.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixSolde.IconSize = 32;
            this.vChoixSolde.ImageFromIconPack = null;
            this.vChoixSolde.Location = new System.Drawing.Point(0, 0);
            this.vChoixSolde.MultiLineLabel = true;
            this.vChoixSolde.Name = "vChoixSolde";
            this.vChoixSolde.Size = new System.Drawing.Size(748, 35);
            this.vChoixSolde.TabIndex = 0;
            this.vChoixSolde.TabStop = false;
            this.vChoixSolde.Text = "Options générales";
            this.vChoixSolde.TitreInfo = "Options générales";
            this.vTooltip1.SetToolTip(this.vChoixSolde, "");
            this.vChoixSolde.UseVisualStyleBackColor = true;
            // 
            // vPanel1
            // 
            this.vPanel1.Controls.Add(this.vLabel1);
            this.vPanel1.Controls.Add(this.vLibelle);
            this.vPanel1.Controls.Add(this.vLabel2);
            this.vPanel1.Controls.Add(this.vNDemarque);
            this.vPanel1.Controls.Add(this.vLabel5);
            this.vPanel1.Controls.Add(this.browsePeriode1);
            this.vPanel1.Controls.Add(this.vLabel4);
            this.vPanel1.Controls.Add(this.vLabel3);
            this.vPanel1.Controls.Add(this.avDate2);
            this.vPanel1.Controls.Add(this.vCode);
            this.vPanel1.Controls.Add(this.avDate1);
            this.vPanel1.Controls.Add(this.vPromo);
            this.vPanel1.Controls.Add(this.vDateIndentique);
            this.vPanel1.Controls.Add(this.vMagasin);
            this.vPanel1.Controls.Add(this.vInternet);
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 35);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(748, 312);
            this.vPanel1.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vPanel1, "");
            // 
            // browsePeriode1
            // 
            this.browsePeriode1.ActiveLecture = false;
            this.browsePeriode1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browsePeriode1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browsePeriode1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browsePeriode1.BClone = null;
            this.browsePeriode1.BCreer = null;
            this.browsePeriode1.BModifier = null;
            this.browsePeriode1.BSelect = null;
            this.browsePeriode1.BSupprimer = null;
            this.browsePeriode1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browsePeriode1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browsePeriode1.ColorGrille = System.Drawing.Color.LightGray;
            this.browsePeriode1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browsePeriode1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browsePeriode1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browsePeriode1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browsePeriode1.FenetrePop = false;
            this.browsePeriode1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browsePeriode1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browsePeriode1.Location = new System.Drawing.Point(0, 97);
            this.browsePeriode1.Metro = false;
            this.browsePeriode1.Name = "browsePeriode1";
            this.browsePeriode1.SaisieBox = true;
            this.browsePeriode1.SelectNiveauTree = 0;
            this.browsePeriode1.Size = new System.Drawing.Size(748, 154);
            this.browsePeriode1.TabIndex = 4;
            this.browsePeriode1.TailleHeader = 20;
            this.browsePeriode1.Tailleligne = 18;
            this.browsePeriode1.TailleSupHeader = 20;
            this.browsePeriode1.Text = "browsePeriode1";
            this.vTooltip1.SetToolTip(this.browsePeriode1, "Duré en jour de chaque démarque");
            this.browsePeriode1.TreeColumn = null;
            this.browsePeriode1.TypeFormSaisie = "";
            this.browsePeriode1.ValideChampSaisie += new Listes.BListView.PEdit(this.browsePeriode1_ValideChampSaisie);
            // 
            // vChoixMagasin
            // 
            this.vChoixMagasin.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixMagasin.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixMagasin.IconSize = 32;
            this.vChoixMagasin.ImageFromIconPack = null;
            this.vChoixMagasin.InfoFormation = ((string)(resources.GetObject("vChoixMagasin.InfoFormation")));
            this.vChoixMagasin.Location = new System.Drawing.Point(0, 347);
            this.vChoixMagasin.MultiLineLabel = true;
            this.vChoixMagasin.Name = "vChoixMagasin";
            this.vChoixMagasin.Size = new System.Drawing.Size(748, 35);
            this.vChoixMagasin.TabIndex = 2;
            this.vChoixMagasin.TabStop = false;
            this.vChoixMagasin.Text = "Magasins concernés";
            this.vChoixMagasin.TitreInfo = "Magasins concernés";
            this.vTooltip1.SetToolTip(this.vChoixMagasin, "");
            this.vChoixMagasin.UseVisualStyleBackColor = true;
            // 
            // browseMagasin
            // 
            this.browseMagasin.ActiveLecture = false;
            this.browseMagasin.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseMagasin.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseMagasin.BClone = null;
            this.browseMagasin.BCreer = null;
            this.browseMagasin.BModifier = null;
            this.browseMagasin.BSelect = null;
            this.browseMagasin.BSupprimer = null;
            this.browseMagasin.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseMagasin.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseMagasin.ColorGrille = System.Drawing.Color.LightGray;
            this.browseMagasin.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseMagasin.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseMagasin.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseMagasin.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseMagasin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseMagasin.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseMagasin.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseMagasin.Location = new System.Drawing.Point(0, 382);
            this.browseMagasin.Metro = false;
            this.browseMagasin.Name = "browseMagasin";
            this.browseMagasin.SaisieBox = true;
            this.browseMagasin.SelectNiveauTree = 0;
            this.browseMagasin.Size = new System.Drawing.Size(748, 250);
            this.browseMagasin.TabIndex = 3;
            this.browseMagasin.TailleHeader = 20;
            this.browseMagasin.Tailleligne = 18;
            this.browseMagasin.TailleSupHeader = 20;
            this.browseMagasin.Text = "browseMagasin";
            this.vTooltip1.SetToolTip(this.browseMagasin, "");
            this.browseMagasin.TreeColumn = null;
            this.browseMagasin.TypeFormSaisie = "";
            // 
            // BEnteteSolde
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.browseMagasin);
            this.Controls.Add(this.vChoixMagasin);
            this.Controls.Add(this.vPanel1);
            this.Controls.Add(this.vChoixSolde);
            this.Name = "BEnteteSolde";
            this.Size = new System.Drawing.Size(748, 632);
            this.vTooltip1.SetToolTip(this, "");
            this.vPanel1.ResumeLayout(false);
            this.vPanel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Created at the start of InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private VegaControl.VLabel vLabel1;
        private LienSGBDM.UIs.SchemaTextBox vLibelle;
        private LienSGBDM.UIs.FileSchema fileSoldeEntete;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VNumericUpDown vNDemarque;
        private BrowsePeriode browsePeriode1;
        private VegaControl.VTooltip vTooltip1;
        private LienSGBDM.UIs.SchemaTextBox vCode;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VCheckBox vPromo;
        private VegaControl.VCheckBox vMagasin;
        private VegaControl.VCheckBox vInternet;
        private BrowseMagasin browseMagasin;
        private VegaControl.VCheckBox vDateIndentique;
        private AvForm.AvDate avDate1;
        private AvForm.AvDate avDate2;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VLabel vLabel5;
        private VegaControl.Block.VChoixBouton vChoixSolde;
        private VegaControl.VPanel vPanel1;
        private VegaControl.Block.VChoixBouton vChoixMagasin;
	}
}
