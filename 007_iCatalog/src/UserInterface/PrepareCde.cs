/*
 * Shows one customer order in a form with three lists: order detail lines, parcels and payments.
 * LoadCommande takes a pooled connection and rebuilds _CdeClient, usually inside a Traitment
 * started by BeginLoadCommande. It then uses Invoke to run RefreshData on the form's thread, which
 * regenerates the three lists through their row-filling delegates and sets which buttons are
 * enabled from the order state and amount left to pay. Cancellations and profile assignment change
 * _CdeClient inside a Traitment procedure and then call RecordCommande, which saves the order and
 * reloads it into the form. Closing a partly paid order first cancels the close, saves, and closes
 * again once the save succeeds.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using ManagedReports.Elements;
using AvForm;
using SqlPhotosCollection;
using logger;
using Listes;
using Browse;
using DesignProgress;
using TemplateObjet;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using LienSGBDM;
using LienSGBDM.Impressions;
using CustomReports;
using VegaControl;
using VegaControl.Templates;
using TelleLio.Lieur;
using AvTextBox;
using RepGestionSQL;
using LoadResources;
using piu_iCatalog.GestionCdes;
using InfosReaders;
using System.Data;
using ImpressionDirect;

namespace iCatalog.UserInterface
{
	/// <summary>
	/// Form for one order; every handler works on the single _CdeClient instance, which
	/// LoadCommande replaces wholesale on each reload.
	/// </summary>
	public class PrepareCde : VForm
	{
        #region Members data

        /// <summary>
        /// Null until a load finishes or the new-order constructor supplies it; each Display*
        /// method returns without adding rows while it is null.
        /// </summary>
        private CommandeClient _CdeClient = null;
        public CommandeClient CurrentCde{ get{ return _CdeClient; } }

        /// <summary>
        /// Starts as InfosMagasin.Empty and is read from the database only while its NoMagasin is
        /// still empty, so later reloads keep the store found by the first load.
        /// </summary>
        private InfosMagasin _CurrentMagasin = InfosMagasin.Empty;
        /// <summary>
        /// Set by the tab change handler: false on the first tab, true on the second, where
        /// DisplayDetailsCde keeps only lines whose ordered and shipped quantities differ.
        /// </summary>
        private bool _bFiltreCdes = false;
        private GenericLieurFiche _GenericLieurFiche = null;
        /// <summary>
        /// Order number passed to the string constructor; PrepareCde_Shown starts a load only when
        /// it is not empty.
        /// </summary>
        private string _NoEntCdeCli = "";
        /// <summary>
        /// One-shot guard for the FormClosing handler: it is cleared before the save starts, so the
        /// Close() issued after a successful save passes straight through instead of saving again.
        /// </summary>
        private bool _SaveBeforeClosing = true;
        #endregion

        private ListeAvecBouton browseCde;
        private ListeAvecBouton browseColis;
        private ListeAvecBouton browseRegl;
        private VButton vButtonBL;
        private VGroupBox vGroupBoxColis;
        private BrowseColumnHeader bColCdeCritmod;
        private BrowseColumnHeader bColCdeQteCde;
        private BrowseColumnHeader bColCdeQteExp;
        private BrowseColumnHeader bColCdeTaille;
        private BrowseColumnHeader bColumnColisIdColis;
        private BrowseColumnHeader bColumnColisProfil;
        private BrowseColumnHeader bColumnColisDateEnvoi;
        private BrowseColumnHeader bColumnColisDateRec;
        private BrowseColumnHeader bColumnColisTransporteur;
        private VButtonTemplate vButtonClose;
        private VTabControl vTabControlCde;
        private VTabPage vTabPageCde;
        private VTabPage vTabPageReste;
        private VGroupBox vGroupBoxReglements;
        private VButtonTemplate vButtonModifCde;
        private VButton vButtonAnnulationTotale;
        private VButton vButtonChgAdresse;
        private VButton vButtonEnvoiColis;
        private VButton vButtonCreerColis;
        private VButton vButtonAnnulColis;
        private VGroupBox vGroupBoxCde;
        private Diaporama diaporama1;
        private VSplitContainer vSplitContainerMain;
        private VSplitContainer vSplitContainerCde;
        private VSplitContainer vSplitContainerColisRegl;
        private VButton vButtonNewRegl;
        private VLabel vLabelResteAPayer;
        private BrowseColumnHeader bColReglDate;
        private BrowseColumnHeader bColReglMontant;
        private BrowseColumnHeader bColReglType;
        private System.ComponentModel.IContainer components = null;
        private VContextMenu vContextMenuChgAdresse;
        private VMenuItem vMenuItemChgLivraison;
        private VMenuItem vMenuItemChgFacturation;
        private VButton vButtonEditionBons;
        private VContextMenu vContextMenuReceptionColis;
        private VMenuItem vMenuItemColisRecu;
        private VMenuItem vMenuItemColisNonRecu;
        private AvRechFile avRechFileProfil;
        private VButton vButtonAffecter;
        private VContextMenu vContextMenuEditionBons;
        private VMenuItem vMenuItemEditionBonPrepa;
        private VMenuItem vMenuItemEditionBonCde;
        private VMenuItem vMenuItemEditionFacture;
        private BColumnHeader bColCdePrix;
        private BColumnHeader bColCdeMontant;
        private BColumnHeader bColReglTransacId;
        private VButton vButtonModifierColis;

        public PrepareCde()
		{
			InitializeComponent();

            // Pre-selects the current user's profile in the picker used by the Affecter button.
            avRechFileProfil.Choix = Parametre.CurrentUser.Params.No_Profil;

            // Each list gets the delegate that fills its rows; RefreshData and the tab handler
            // call GeneListe, which repopulates the list from _CdeClient through these delegates.
            browseCde.ThreadStart = new ListeAvecBouton.ListDelegateOrder(this.DisplayDetailsCde);
            browseColis.ThreadStart = new ListeAvecBouton.ListDelegateOrder(this.DisplayColis);
            browseRegl.ThreadStart = new ListeAvecBouton.ListDelegateOrder(this.DisplayReglements);

            vMenuItemChgFacturation.Click += new EventHandler(vMenuItemChgFacturation_Click);
            vMenuItemChgLivraison.Click += new EventHandler(vMenuItemChgLivraison_Click);
            vMenuItemEditionFacture.Click += new EventHandler(vMenuItemEditionFacture_Click);
            vMenuItemEditionBonCde.Click += new EventHandler(vMenuItemEditionBonCde_Click);
            vMenuItemEditionBonPrepa.Click += new EventHandler(vMenuItemEditionBonPrepa_Click);

            // The price and amount cells are filled with {value, currency symbol} pairs, so these
            // columns are forced to the money format.
            AutoFormat.ForceFormat(bColCdePrix, FormatHeaderType.Money, "");
            AutoFormat.ForceFormat(bColCdeMontant, FormatHeaderType.Money, "");
            AutoFormat.ForceFormat(bColReglMontant, FormatHeaderType.Money, "");

            _GenericLieurFiche = new GenericLieurFiche(browseCde, 0); // Permet simplement de "lier" la barre des menus avec la liste
            // The save on close runs only when the order is partly paid: for example, total 100
            // with 40 paid gives ResteAPayer 60 and TotalReglement 40, so the close is cancelled
            // and the order saved. Unpaid or fully paid orders close without saving.
            FormClosing += new FormClosingEventHandler((snd, e) =>
            {
                if (_SaveBeforeClosing)
                {
                    _SaveBeforeClosing = false;
                    if (_CdeClient != null && _CdeClient.ResteAPayer != 0 && _CdeClient.TotalReglement != 0)
                    {
                        // Keeps the window open while the save runs in the background; the
                        // completion callback calls Close() again only if the save raised no
                        // error.
                        e.Cancel = true;
                        Traitment Save = new Traitment();
                        Save.TraitmentProc += (src, stats) => RecordCommande(src);
                        Save.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                        {
                            if (Error == null)
                                Close();
                            else
                            {
                                // On a UEG_Exception the error is shown as a hotspot on the
                                // profile picker and the form stays open; because the guard is
                                // already cleared, the next close attempt closes without saving.
                                if (Error is UEG_Exception)
                                    new VCtrlHotSpot(avRechFileProfil, (Error as UEG_Exception).UError);
                            }
                        };
                        Save.BeginExecute(this);
                    }
                }
            });
		}

        /// <summary>
        /// The load is deferred to the Shown event because LoadCommande marshals RefreshData with
        /// Invoke, which needs the window handle to exist.
        /// </summary>
        public PrepareCde(string no_entcdecli)
            : this()
        {
            _NoEntCdeCli = no_entcdecli;
        }

        private void PrepareCde_Shown(object sender, EventArgs e)
        {
            if (_NoEntCdeCli != "")
                BeginLoadCommande(_NoEntCdeCli);
        }

		/// <summary>
		/// A new order is held in memory without loading; the parcel and payment groups stay
		/// disabled until RefreshData runs after a load.
		/// </summary>
		public PrepareCde(CommandeClient CommandeClient) : this()
		{
            _CdeClient = CommandeClient;
            Text = LoadPack.Translate("Préparation d'une nouvelle commande");
            vGroupBoxCde.Text = LoadPack.Translate("Gestion d'une nouvelle commande");
            vGroupBoxColis.Enabled = false;
            vGroupBoxReglements.Enabled = false;
        }

        /// <summary>
        /// Synchronous reload on the caller's ProgressTraitment; requires _CdeClient to be set
        /// already, since its NoCde selects the row to reload.
        /// </summary>
        public void ReloadCommande(ProgressTraitment LoadTraitment)
        {
            LoadCommande(LoadTraitment, _CdeClient.NoCde);
        }

        /// <summary>
        /// Builds a fresh CommandeClient from the number, then loads its bar codes and the
        /// replicator user's working profile, in that order, using one connection. Exceptions
        /// propagate to the calling Traitment; the finally block still returns the connection.
        /// </summary>
        private void LoadCommande(ProgressTraitment LoadTraitment, string no_entcdecli)
        {
            IDbConnection Conn = SGBDM.ListeConnexions.GetConnection(LoadTraitment);

            try
            {
                SqlDirectConnection myConn = new SqlDirectConnection(SGBDM.ListeConnexions, Conn);
                _CdeClient = CommandeClient.CreateFromNoCdeClient(LoadTraitment, myConn, Parametre.CurrentUser.Params, no_entcdecli);
                _CdeClient.LoadBarCodes(LoadTraitment, myConn);
                _CdeClient.SetProfilDeTravail(InfosProfil.CreateFromNo(LoadTraitment, myConn, SGBDM.Replicateur.CurrentUser.No_Profil));

                if (_CurrentMagasin.NoMagasin == "")
                    _CurrentMagasin = InfosMagasin.CreateFromNo(LoadTraitment, myConn, SGBDM.Replicateur.CurrentService.NoMagasin);

                // Invoke blocks until RefreshData has run on the form's thread, so the connection
                // is released only after the UI shows the new order.
                Invoke(new ThreadStart(this.RefreshData));
            }
            finally
            {
                SGBDM.ListeConnexions.Delock(Conn);
            }
        }

        /// <summary>
        /// Only exceptions raised while starting the Traitment are logged here; the load itself
        /// runs inside the Traitment procedure.
        /// </summary>
        private void BeginLoadCommande(string no_entcdecli)
        {
            try
            {
                Traitment traitement = new Traitment();
                traitement.TraitmentProc += (Source, Stats) => LoadCommande(Source, no_entcdecli);
                traitement.BeginExecute(this);
            }
            catch (Exception exc)
            {
                ULog.AppLog.Error(exc);
            }
        }

        /// <summary>
        /// Must run on the form's thread. Buttons are set in three passes: permissive defaults,
        /// then disabling total cancellation if any parcel exists, then locking for the Prepare,
        /// Encours and Termine states, so each later pass overrides the earlier ones.
        /// </summary>
        private void RefreshData()
        {
            try
            {
                this.Text = LoadPack.StringFormat("Préparation de la commande : {0}", _CdeClient.CodeCdeFormated);
                this.vGroupBoxCde.Text = LoadPack.StringFormat("Gestion de la commande : {0} / {1}",
                    _CdeClient.CodeCdeFormated, EnumDescription.ReturnDescription(_CdeClient.Etat));
                this.vGroupBoxColis.Enabled = true;
                this.vGroupBoxReglements.Enabled = true;

                // All three lists are regenerated from the order object just loaded.
                browseCde.GeneListe();
                browseColis.GeneListe();
                browseRegl.GeneListe();

                try
                {
                    SuspendLayout();
                    // boutons de gestion de la cde en général
                    vButtonModifCde.Enabled = true;
                    vButtonChgAdresse.Enabled = true;
                    // Parcels can be created only once nothing is left to pay: ResteAPayer 0
                    // enables the button, while 12.50 disables it.
                    vButtonCreerColis.Enabled = _CdeClient.ResteAPayer == 0;
                    vGroupBoxReglements.Enabled = true;
                    vButtonAnnulationTotale.Enabled = true;
                    // The loop body runs once per parcel, so total cancellation stays enabled only
                    // when the order has no parcels at all.
                    foreach (Colis c in _CdeClient.GetColis())
                    {
                        vButtonAnnulationTotale.Enabled = false;
                    }

                    // Boutons enregistrés dans un état où ils ne peuvent plus changer
                    if (_CdeClient.Etat == CdeClientState.Prepare 
                        || _CdeClient.Etat == CdeClientState.Encours
                        || _CdeClient.Etat == CdeClientState.Termine)
                    {
                        // In these states the order can no longer be modified or cancelled, and
                        // the payment group stays usable only while an amount remains to be paid.
                        vButtonModifCde.Enabled = false;
                        vGroupBoxReglements.Enabled = _CdeClient.ResteAPayer != 0;
                        vButtonAnnulationTotale.Enabled = false;
                        // The inner condition is the same as the outer one, so address change and
                        // parcel creation are always disabled in these three states.
                        if (_CdeClient.Etat == CdeClientState.Prepare 
                            || _CdeClient.Etat == CdeClientState.Encours
                            || _CdeClient.Etat == CdeClientState.Termine)
                        {
                            vButtonChgAdresse.Enabled = false;
                            vButtonCreerColis.Enabled = false;
                        }
                    }
                }
                finally
                {
                    ResumeLayout();
                }

                // Port, remise, reste à payer
                this.vLabelResteAPayer.Text = string.Format("Port: {1:F" + Parametre.CurrentUser.Params.Comportement.TailleDecimal + "} {0} - Remise site. : {2:F" + Parametre.CurrentUser.Params.Comportement.TailleDecimal + "} {0} - Reste à payer : {3:F" + Parametre.CurrentUser.Params.Comportement.TailleDecimal + "} {0}",
                    _CurrentMagasin.Monnaie.Symbole, _CdeClient.TotalFraisDePortTTC, _CdeClient.TotalRemise, _CdeClient.ResteAPayer);

                // Gestion des contextMenus/ menus
                if (_CdeClient.HavingFacture)
                    vMenuItemEditionFacture.Enabled = true;
                else vMenuItemEditionFacture.Enabled = false;

                this.Invalidate();
            }
            catch (Exception exc)
            {
                ULog.AppLog.Error(exc);
            }
        }



        /// <summary>
        /// Overload for Traitment procedures: saves and reloads synchronously on the given progress
        /// context.
        /// </summary>
        public NoReturns RecordCommande(ProgressTraitment src)
        {
            return RecordCommande(this, src, _CdeClient, true);
        }

        /// <summary>
        /// Starts its own background Traitment for a save-and-reload when the caller has no
        /// progress context.
        /// </summary>
        public void RecordCommande()
        {
            new Traitment("Sauvegarde de la commande").OnDo((src, stats) => RecordCommande(this, src, _CdeClient, true)).BeginExecute(this);
        }

        /// <summary>
        /// Saves through Sauvegarde and returns its NoReturns result. A failed save forces a reload
        /// and then rethrows, so the form shows the stored order rather than the in-memory changes.
        /// A reload happens only when the order has a number and a parent form is given.
        /// </summary>
        public static NoReturns RecordCommande(PrepareCde WindowParent, ProgressTraitment Source, CommandeClient CdeClient, bool Recharge)
        {
            NoReturns replicateFactu = null;
            try
            {
                replicateFactu = CdeClient.Sauvegarde(new ContexteFrontEnd(Source));
            }
            catch
            {
                Recharge = true;
                throw;
            }
            finally
            {
                if (Recharge && CdeClient.NoCde != "" && WindowParent != null)
                    WindowParent.LoadCommande(Source, CdeClient.NoCde);
            }

            return replicateFactu;
        }

        #region Gestion du premier onglet (détails de la commande)

        /// <summary>
        /// Adds one row per detail that still has a net quantity. For example, ordered 3 and
        /// cancelled 3 gives no row, while ordered 3 and cancelled 1 gives a row with amount Pvuttc
        /// × 2. The quantity column still shows the raw 3 ordered.
        /// </summary>
        private void DisplayDetailsCde(ref BListViewItem Selected, BListViewItemCollection Items)
        {
            if (_CdeClient == null) return;
            foreach (LigneCommandeClient lig in _CdeClient)
                foreach (DetailLigneCommandeClient det in lig)
                {
                    if (det.Qte_cde - det.Qte_annul > 0)
                    {
                        // Six visible cells plus two hidden slots after them, holding the detail
                        // object and the product's NoCritmod.
                        BListViewItem item = new BListViewItem(browseCde.Columns.Count + 2);
                        item.Tag = det;
                        int i = 0;
                        // Cell order must match the column order set in InitializeComponent:
                        // product, size, price, ordered, shipped, amount.
                        item.data[i++].donnee = lig.Produit.ToString();
                        item.data[i++].donnee = det.Taille.Libelle;
                        item.data[i++].donnee = new object[] { det.Pvuttc, _CdeClient.SiteInternet.Magasin.Monnaie.Symbole };
                        item.data[i++].donnee = det.Qte_cde;
                        item.data[i++].donnee = det.Qte_exp;
                        item.data[i++].donnee = new object[] { det.Pvuttc * (det.Qte_cde - det.Qte_annul), _CdeClient.SiteInternet.Magasin.Monnaie.Symbole };
                        item.data[browseCde.Columns.Count].donnee = det;
                        item.data[browseCde.Columns.Count + 1].donnee = det.LigneCdeClient.Produit.NoCritmod;
                        // On the "remaining" tab, fully shipped lines (ordered 3, shipped 3) are
                        // skipped, while partly shipped ones (ordered 3, shipped 1) stay.
                        if (_bFiltreCdes)
                        {
                            if (det.Qte_cde != det.Qte_exp)
                                Items.Add(item);
                        }
                        else
                            Items.Add(item);
                    }
                }
        }

        private void browseCde_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (browseCde.SelectValide())
            {
                // The row tag is the DetailLigneCommandeClient set in DisplayDetailsCde, so its
                // parent line gives the product whose photos are shown.
                LigneCommandeClient lig = (browseCde.Items[browseCde.Selected].Tag as DetailLigneCommandeClient).LigneCdeClient;
                // A product without a photo sequence leaves the slideshow showing whatever it
                // showed before.
                if (lig.Produit.NoSequencePhoto != "")
                {
                    this.diaporama1.NoDiaporama = Convert.ToInt64(lig.Produit.NoSequencePhoto); // on prend la 1ère image
                }
            }
        }

        private void vTabControlCde_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both tabs share the one browseCde control, so it is moved into the selected page
            // before the list is regenerated with the new filter.
            vTabControlCde.SelectedTab.Controls.Add(browseCde);

            switch (vTabControlCde.SelectedIndex)
            {
                case 0:
                    _bFiltreCdes = false;
                    break;
                case 1:
                    _bFiltreCdes = true;
                    break;
            }

            browseCde.GeneListe();
        }

        // Ecran de saisie infos livraison...
        private void vButtonModifCde_Click(object sender, EventArgs e)
        {
            // ouvrir le form de modif des addresses
            ModifCde c = new ModifCde(_CdeClient);
            // ModifCde edits _CdeClient directly; the handler below reloads from the database when
            // the dialog was not confirmed.
            c.ApresParentReactive += modifCde_ApresParentReactive;
            c.ShowOwned(this);
        }

        private void modifCde_ApresParentReactive(object sender, EventArgs e)
        {
            // A dialog result other than OK discards the in-memory edits by reloading; an unsaved
            // order has no number, so it is not reloaded.
            if ((sender as ModifCde).DialogResult != DialogResult.OK)
                if (_CdeClient.NoCde != "")
                    BeginLoadCommande(_CdeClient.NoCde);
        }

        private void vButtonAnnulationTotale_Click(object sender, EventArgs e)
        {
            // The confirmation defaults to No (Button2), so pressing Enter does not cancel the
            // order.
            if (MessageBox.Show("Vous êtes sur le point d'annuler la totalité de la commande. Souhaitez-vous continuer ?",
                "Attention !", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    Traitment t = new Traitment();
                    // Cancellation and save run in the same procedure, so the save also reloads
                    // the cancelled order into the form.
                    t.TraitmentProc += (src, stat) =>
                        {
                            _CdeClient.Annulation(new ContexteFrontEnd(src));
                            RecordCommande(src);                            
                        };
                    t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                    {
                        // On success only the button is disabled here, because the reload inside
                        // RecordCommande has already refreshed the rest of the form.
                        if (Error == null)
                            vButtonAnnulationTotale.Enabled = false;
                        else
                        {
                            if (Error is UEG_Exception)
                                new VCtrlHotSpot(avRechFileProfil, (Error as UEG_Exception).UError);
                        }
                    };
                    t.BeginExecute(this);
                }
                catch (Exception exc)
                {
                    ULog.AppLog.Error(exc);
                }
            }
        }

        private void vButtonEditionBons_Click(object sender, EventArgs e)
        {
            // Opens the print menu at the button's top-left corner.
            vContextMenuEditionBons.Show(vButtonEditionBons, new Point(0,0));
        }

        void vMenuItemEditionBonPrepa_Click(object sender, EventArgs e)
        {
            VReporter.LoadPrintEnvAndLaunch(this, ctx => _CdeClient.GetBonPrepa(ctx, null));
        }

        void vMenuItemEditionBonCde_Click(object sender, EventArgs e)
        {
            // The reservation print takes order numbers grouped by type; here the only group holds
            // this order's number.
            Dictionary<TypeCdeClient, List<string>> nosByType = new Dictionary<TypeCdeClient, List<string>>();
            nosByType.Add(TypeCdeClient.Reservation, new List<string>());
            nosByType[TypeCdeClient.Reservation].Add(this._CdeClient.NoCde);
            CustomReportFormater liasse = null;
            SGBDM.Action(this.FindForm(),
                c =>
                {
                    liasse = ParamIDirect.OptionIDirect.PortTicket.ImpressionReservation(c, nosByType);
                },
                t =>
                {
                    // The second callback launches printing only when the first produced a report,
                    // so a failed build shows nothing.
                    if(liasse!=null)
                        VReporter.LoadPrintEnvAndLaunch(this, ctx => liasse);
                });
        }

        void vMenuItemEditionFacture_Click(object sender, EventArgs e)
        {
            // Enabled only when the order has an invoice, as set in RefreshData.
            VReporter.LoadPrintEnvAndLaunch(this, ctx => _CdeClient.GetFactures(ctx, null));
        }
        #endregion

        #region gestion Adresses

        private void vButtonChgAdresse_Click(object sender, EventArgs e)
        {
            vContextMenuChgAdresse.Show(vButtonChgAdresse, new Point(0, 0));
        }

        void vMenuItemChgLivraison_Click(object sender, EventArgs e)
        {
            // The address dialogs receive the order object itself; no reload is triggered here
            // after they close.
            ChangeAdresse c = new ChangeAdresse(TypeAdresse.Livraison, _CdeClient);
            c.ShowOwned(this);
        }

        void vMenuItemChgFacturation_Click(object sender, EventArgs e)
        {
            ChangeAdresse c = new ChangeAdresse(TypeAdresse.Facturation, _CdeClient);
            c.ShowOwned(this);
        }
        #endregion

        #region Gestion du second onglet Colis

        /// <summary>
        /// One row per payment: short label, date, {amount, currency symbol} pair and transaction
        /// ID, in the same order as the four columns.
        /// </summary>
        private void DisplayReglements(ref BListViewItem Selected, BListViewItemCollection Items)
        {
            if (_CdeClient == null) return;
            foreach (InfosCdeCliReglement infosR in _CdeClient.Reglements)
            {
                BListViewItem item = new BListViewItem(4);
                item.data[0].donnee = infosR.ShortLibelle;
                item.data[1].donnee = infosR.DateReg;
                item.data[2].donnee = new object[] { infosR.Montant, _CdeClient.SiteInternet.Magasin.Monnaie.Symbole };
                item.data[3].donnee = infosR.TransacID;
                Items.Add(item);
            }
        }

        private void vButtonNewRegl_Click(object sender, EventArgs e)
        {
            AddReglement vForm = new AddReglement(_CdeClient);
            // Redraws from the in-memory order once the payment dialog hands control back, without
            // reloading from the database.
            vForm.ApresParentReactive += delegate(object snd, EventArgs e2)
            {
                this.RefreshData();
            };
            vForm.ShowOwned(this);
        }

        /// <summary>
        /// Cell 5 holds the parcel itself after the five visible columns. A send or receipt date
        /// equal to 1 January 2000 leaves its cell empty.
        /// </summary>
        private void DisplayColis(ref BListViewItem Selected, BListViewItemCollection Items)
        {
            if (_CdeClient == null) return;
            foreach (Colis c in _CdeClient.GetColis())
            {
                BListViewItem item = new BListViewItem(6);
                item.Tag = c;
                item.data[0].donnee = c.IdColis;
                item.data[1].donnee = c.ProfilExpediteur.Username;
                if (c.DateEnvoi != new DateTime(2000,1,1))
                    item.data[2].donnee = Convert.ToDateTime(c.DateEnvoi);
                if (c.DateReception != new DateTime(2000, 1, 1))
                    item.data[3].donnee = c.DateReception;
                item.data[4].donnee = c.Transporteur.Nom;
                item.data[5].donnee = c;
                Items.Add(item);
            }
        }

        /// <summary>
        /// Only the selected item decides the buttons. An unsent parcel can be modified or
        /// cancelled, and sent only if it holds a positive quantity. A sent parcel allows only the
        /// delivery note.
        /// </summary>
        private void browseColis_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (browseColis.SelectValide())
            {
            	Colis c = (Colis)browseColis.Items[browseColis.Selected].Tag;
                vButtonBL.Enabled = true;
                if (!c.IsSent)
                {
                    vButtonModifierColis.Enabled = true;
                    vButtonAnnulColis.Enabled = true;
                    vButtonEnvoiColis.Enabled = c.ColisQte > 0;
                }
                else
                {
                    vButtonModifierColis.Enabled = false;
                    vButtonAnnulColis.Enabled = false;
                    vButtonEnvoiColis.Enabled = false;
                }
            }
            else
            {
                vButtonBL.Enabled = false;
                vButtonModifierColis.Enabled = false;
                vButtonAnnulColis.Enabled = false;
                vButtonEnvoiColis.Enabled = false;
            }

        }

        private void vButtonCreerColis_Click(object sender, EventArgs e)
        {
            // appeler chose ici pour prépa colis
            PrepareColis prepColis = new PrepareColis(_CdeClient, _CurrentMagasin);
            // Both create and modify share this handler, which reloads only when the dialog was
            // not confirmed.
            prepColis.ApresParentReactive += prepColis_ApresParentReactive;
            prepColis.ShowOwned(this);
        }

        private void vButtonModifierColis_Click(object sender, EventArgs e)
        {
            // appeler chose ici pour prépa colis
            PrepareColis prepColis = new PrepareColis(_CdeClient, _CurrentMagasin,
                (Colis)browseColis.Items[browseColis.Selected].Tag);
            prepColis.ApresParentReactive += prepColis_ApresParentReactive;
            prepColis.ShowOwned(this);
        }

        private void prepColis_ApresParentReactive(object sender, EventArgs e)
        {
            // l'objet courant de commande prépa est streamé en interne qd validé avant recréation
            // => il faut donc recharger a noveau.
            if ((sender as PrepareColis).DialogResult != DialogResult.OK)
                BeginLoadCommande(_CdeClient.NoCde);
        }

        private void vButtonEnvoiColis_Click(object sender, EventArgs e)
        {
            if (browseColis.SelectValide())
            {
                // The final callback reloads the order once SendColis is done with the selected
                // parcels.
                SendColis.ActionColis(this, this.GetColisSelected(), null, true, true, () => BeginLoadCommande(_CdeClient.NoCde));
            }
        }

        private void vButtonAnnulColis_Click(object sender, EventArgs e)
        {
            if (browseColis.SelectValide())
            {
                try
                {
                    Traitment t = new Traitment();

                    // Ici le test a l'avantage de s'evaluer dans le contexte de connexion.
                    t.TraitmentProc += cancelColis_TraitmentProc;
                    t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                    {
                        if (Error == null)
                            return;

                        if (Error is UEG_Exception)
                            new VCtrlHotSpot(avRechFileProfil, (Error as UEG_Exception).UError);
                    };
                    t.BeginExecute(this);
                }
                catch (Exception exc)
                {
                    ULog.AppLog.Error(exc);
                }
            }
        }

        /// <summary>
        /// Maps each selected row to the parcel with the same number in the current order, cancels
        /// those parcels, then saves and reloads.
        /// </summary>
        void cancelColis_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            List<Colis> _selectedOnes = new List<Colis>();

            foreach (BListViewItem b in browseColis.GetMultiSelect())
            {
                _selectedOnes.Add(_CdeClient.FindColisByNo(((Colis)b.Tag).NoColis));
            }

            _CdeClient.CancelColis(_selectedOnes);
            RecordCommande(Source);
        }

        /// <summary>
        /// Returns an empty array when nothing valid is selected. Parcels are looked up by NoColis
        /// in the current _CdeClient rather than taken from the row tags, so the returned objects
        /// belong to the order that is loaded.
        /// </summary>
        private Colis[] GetColisSelected()
        {
            List<Colis> _colis = new List<Colis>();
            if (browseColis.SelectValide())
                foreach (BListViewItem item in browseColis.GetMultiSelect())
                {                   
                    _colis.Add(_CdeClient.FindColisByNo(((Colis)item.Tag).NoColis));               	
                }
            return _colis.ToArray();
        }

        private void vButtonBL_Click(object sender, EventArgs e)
        {
            // Editer BL du Colis seléctionné
            List<string> no = new List<string>();
            // The delivery note report receives the numbers of every selected parcel; the button
            // is enabled only while a valid selection exists.
            foreach (Colis c in this.GetColisSelected())
                no.Add(c.NoColis);
            VReporter.LoadPrintEnvAndLaunch(this, delegate(ContexteMetier ctx)
            {
                return new CustomReport(ctx, "INTERNET_CDE_BL").BuildAndRender(ctx, null, null, null, false, no.ToArray());
            });
        }

        #endregion

        private void vButtonAffecter_Click(object sender, EventArgs e)
        {
            // Stops unless the profile typed in the picker exists.
            if (!avRechFileProfil.CheckMustExist(true))
                return;

            try
            {
                Traitment t = new Traitment();
                // The chosen profile number is read here on the form's thread and carried to the
                // procedure through ContextData.
                t.ContextData = avRechFileProfil.Choix;
                t.TraitmentProc += affectProfile_TraitmentProc;
                t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                        return;

                    if (Error is UEG_Exception)
                        new VCtrlHotSpot(avRechFileProfil, (Error as UEG_Exception).UError);
                };
                t.BeginExecute(this);
            }
            catch (Exception exc)
            {
                ULog.AppLog.Error(exc);
            }
        }

        void affectProfile_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            // Builds the profile from that number, assigns the order to it, then saves and
            // reloads.
            _CdeClient.AffecteCommandeWithMsg(InfosProfil.CreateFromNo(Source, SGBDM.ListeConnexions, Convert.ToString(Source.ContextData)));
            RecordCommande(Source);
        }

        private void vButtonClose_Click(object sender, EventArgs e)
        {
            Close();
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
        /// Builds the layout. browseColis allows multi-selection, which GetMultiSelect relies on;
        /// Enter triggers parcel creation and Escape triggers Fermer; the invoice menu item starts
        /// disabled; Shown is wired to PrepareCde_Shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.browseCde = new ListeAvecBouton();
            this.bColCdeCritmod = new BrowseColumnHeader();
            this.bColCdeTaille = new BrowseColumnHeader();
            this.bColCdePrix = new BColumnHeader();
            this.bColCdeQteCde = new BrowseColumnHeader();
            this.bColCdeQteExp = new BrowseColumnHeader();
            this.bColCdeMontant = new BColumnHeader();
            this.browseColis = new ListeAvecBouton();
            this.bColumnColisIdColis = new BrowseColumnHeader();
            this.bColumnColisProfil = new BrowseColumnHeader();
            this.bColumnColisDateEnvoi = new BrowseColumnHeader();
            this.bColumnColisDateRec = new BrowseColumnHeader();
            this.bColumnColisTransporteur = new BrowseColumnHeader();
            this.vButtonBL = new VButton();
            this.vGroupBoxColis = new VGroupBox();
            this.vButtonModifierColis = new VButton();
            this.vButtonAnnulColis = new VButton();
            this.vButtonEnvoiColis = new VButton();
            this.vButtonCreerColis = new VButton();
            this.vButtonClose = new VButtonTemplate();
            this.vTabControlCde = new VTabControl();
            this.vTabPageCde = new VTabPage();
            this.vTabPageReste = new VTabPage();
            this.vGroupBoxReglements = new VGroupBox();
            this.vLabelResteAPayer = new VLabel();
            this.browseRegl = new ListeAvecBouton();
            this.bColReglType = new BrowseColumnHeader();
            this.bColReglDate = new BrowseColumnHeader();
            this.bColReglMontant = new BrowseColumnHeader();
            this.bColReglTransacId = new BColumnHeader();
            this.vButtonNewRegl = new VButton();
            this.vButtonModifCde = new VButtonTemplate();
            this.vButtonAnnulationTotale = new VButton();
            this.vButtonChgAdresse = new VButton();
            this.vGroupBoxCde = new VGroupBox();
            this.vButtonEditionBons = new VButton();
            this.diaporama1 = new Diaporama();
            this.vSplitContainerMain = new VSplitContainer();
            this.vSplitContainerCde = new VSplitContainer();
            this.vSplitContainerColisRegl = new VSplitContainer();
            this.vContextMenuChgAdresse = new VContextMenu();
            this.vMenuItemChgLivraison = new VMenuItem();
            this.vMenuItemChgFacturation = new VMenuItem();
            this.vContextMenuReceptionColis = new VContextMenu();
            this.vMenuItemColisRecu = new VMenuItem();
            this.vMenuItemColisNonRecu = new VMenuItem();
            this.avRechFileProfil = new AvRechFile();
            this.vButtonAffecter = new VButton();
            this.vContextMenuEditionBons = new VContextMenu();
            this.vMenuItemEditionBonPrepa = new VMenuItem();
            this.vMenuItemEditionBonCde = new VMenuItem();
            this.vMenuItemEditionFacture = new VMenuItem();
            this.vGroupBoxColis.SuspendLayout();
            this.vTabControlCde.SuspendLayout();
            this.vTabPageCde.SuspendLayout();
            this.vGroupBoxReglements.SuspendLayout();
            this.vGroupBoxCde.SuspendLayout();
            this.vSplitContainerMain.Panel1.SuspendLayout();
            this.vSplitContainerMain.Panel2.SuspendLayout();
            this.vSplitContainerMain.SuspendLayout();
            this.vSplitContainerCde.Panel1.SuspendLayout();
            this.vSplitContainerCde.Panel2.SuspendLayout();
            this.vSplitContainerCde.SuspendLayout();
            this.vSplitContainerColisRegl.Panel1.SuspendLayout();
            this.vSplitContainerColisRegl.Panel2.SuspendLayout();
            this.vSplitContainerColisRegl.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseCde
            // 
            this.browseCde.ActiveLecture = false;
            this.browseCde.AllowDrop = true;
            this.browseCde.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.browseCde.BackColor_ligne2 = SystemColors.Window;
            this.browseCde.BCreer = null;
            this.browseCde.BModifier = null;
            this.browseCde.BSelect = null;
            this.browseCde.BSupprimer = null;
            this.browseCde.ColorDisable = SystemColors.GrayText;
            this.browseCde.ColorFondTotal = SystemColors.Window;
            this.browseCde.ColorGrille = Color.LightGray;
            this.browseCde.ColorPreSelectFond = Color.FromArgb(231, 237, 245);
            this.browseCde.ColorSelectContour = SystemColors.Highlight;
            this.browseCde.ColorSelectFond = Color.FromArgb(185, 203, 231);
            this.browseCde.ColorTotal = SystemColors.WindowText;
            this.browseCde.Columns.AddRange(new BColumnHeader[] {
            this.bColCdeCritmod,
            this.bColCdeTaille,
            this.bColCdePrix,
            this.bColCdeQteCde,
            this.bColCdeQteExp,
            this.bColCdeMontant});
            this.browseCde.Dock = DockStyle.Fill;
            this.browseCde.ForeColor_ligne1 = SystemColors.WindowText;
            this.browseCde.ForeColor_ligne2 = SystemColors.WindowText;
            this.browseCde.Location = new Point(3, 3);
            this.browseCde.Name = "browseCde";
            this.browseCde.SelectNiveauTree = 0;
            this.browseCde.Size = new Size(537, 109);
            this.browseCde.TabIndex = 0;
            this.browseCde.TailleHeader = 20;
            this.browseCde.Tailleligne = 18;
            this.browseCde.TailleSupHeader = 20;
            this.browseCde.Text = "browse1";
            this.vToolTip.SetToolTip(this.browseCde, "");
            this.browseCde.TreeColumn = null;
            this.browseCde.TypeFormSaisie = "";
            this.browseCde.SelectedIndexChanged += new BListView.PSelectedIndexChanged(this.browseCde_SelectedIndexChanged);
            // 
            // bColCdeCritmod
            // 
            this.bColCdeCritmod.ChampSQL = "mod.code_modele";
            this.bColCdeCritmod.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeCritmod.ColForeColor = Color.Black;
            this.bColCdeCritmod.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeCritmod.ForeColor = SystemColors.ControlText;
            this.bColCdeCritmod.IconPackImg = null;
            this.bColCdeCritmod.ListView = this.browseCde;
            this.bColCdeCritmod.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColCdeCritmod.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeCritmod.Text = "Produit";
            this.bColCdeCritmod.Width = 120;
            // 
            // bColCdeTaille
            // 
            this.bColCdeTaille.ChampSQL = "taille.libelle";
            this.bColCdeTaille.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeTaille.ColForeColor = Color.Black;
            this.bColCdeTaille.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeTaille.ForeColor = SystemColors.ControlText;
            this.bColCdeTaille.FormatChamp = ColumnCasing.FirstUpper;
            this.bColCdeTaille.IconPackImg = null;
            this.bColCdeTaille.ListView = this.browseCde;
            this.bColCdeTaille.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColCdeTaille.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeTaille.Text = "Taille";
            this.bColCdeTaille.Width = 70;
            // 
            // bColCdePrix
            // 
            this.bColCdePrix.ColAlign = ContentAlignment.MiddleRight;
            this.bColCdePrix.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdePrix.ColForeColor = Color.Black;
            this.bColCdePrix.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdePrix.ForeColor = SystemColors.ControlText;
            this.bColCdePrix.FormatChamp = ColumnCasing.Monnaie;
            this.bColCdePrix.IconPackImg = null;
            this.bColCdePrix.ListView = this.browseCde;
            this.bColCdePrix.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColCdePrix.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdePrix.Text = "PVUTTC";
            this.bColCdePrix.Width = 90;
            // 
            // bColCdeQteCde
            // 
            this.bColCdeQteCde.ChampSQL = "det.qte_cde";
            this.bColCdeQteCde.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteCde.ColForeColor = Color.Black;
            this.bColCdeQteCde.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteCde.ForeColor = SystemColors.ControlText;
            this.bColCdeQteCde.FormatChamp = ColumnCasing.Quantite;
            this.bColCdeQteCde.IconPackImg = null;
            this.bColCdeQteCde.ListView = this.browseCde;
            this.bColCdeQteCde.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColCdeQteCde.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteCde.Text = "Qté. commandée";
            this.bColCdeQteCde.Width = 70;
            // 
            // bColCdeQteExp
            // 
            this.bColCdeQteExp.ChampSQL = "det.qte_exp";
            this.bColCdeQteExp.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteExp.ColForeColor = Color.Black;
            this.bColCdeQteExp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteExp.ForeColor = SystemColors.ControlText;
            this.bColCdeQteExp.FormatChamp = ColumnCasing.Quantite;
            this.bColCdeQteExp.IconPackImg = null;
            this.bColCdeQteExp.ListView = this.browseCde;
            this.bColCdeQteExp.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColCdeQteExp.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeQteExp.Text = "Qté. expédiée";
            this.bColCdeQteExp.Width = 70;
            // 
            // bColCdeMontant
            // 
            this.bColCdeMontant.ColAlign = ContentAlignment.MiddleRight;
            this.bColCdeMontant.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeMontant.ColForeColor = Color.Black;
            this.bColCdeMontant.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeMontant.ForeColor = SystemColors.ControlText;
            this.bColCdeMontant.FormatChamp = ColumnCasing.Monnaie;
            this.bColCdeMontant.IconPackImg = null;
            this.bColCdeMontant.ListView = this.browseCde;
            this.bColCdeMontant.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColCdeMontant.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeMontant.Text = "Montant TTC";
            this.bColCdeMontant.Width = 90;
            // 
            // browseColis
            // 
            this.browseColis.ActiveLecture = false;
            this.browseColis.AllowDrop = true;
            this.browseColis.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.browseColis.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.browseColis.BackColor_ligne2 = SystemColors.Window;
            this.browseColis.BCreer = null;
            this.browseColis.BModifier = null;
            this.browseColis.BSelect = null;
            this.browseColis.BSupprimer = null;
            this.browseColis.ColorDisable = SystemColors.GrayText;
            this.browseColis.ColorFondTotal = SystemColors.Window;
            this.browseColis.ColorGrille = Color.LightGray;
            this.browseColis.ColorPreSelectFond = Color.FromArgb(231, 237, 245);
            this.browseColis.ColorSelectContour = SystemColors.Highlight;
            this.browseColis.ColorSelectFond = Color.FromArgb(185, 203, 231);
            this.browseColis.ColorTotal = SystemColors.WindowText;
            this.browseColis.Columns.AddRange(new BColumnHeader[] {
            this.bColumnColisIdColis,
            this.bColumnColisProfil,
            this.bColumnColisDateEnvoi,
            this.bColumnColisDateRec,
            this.bColumnColisTransporteur});
            this.browseColis.ForeColor_ligne1 = SystemColors.WindowText;
            this.browseColis.ForeColor_ligne2 = SystemColors.WindowText;
            this.browseColis.Location = new Point(6, 19);
            this.browseColis.MultiSelect = true;
            this.browseColis.Name = "browseColis";
            this.browseColis.SelectNiveauTree = 0;
            this.browseColis.Size = new Size(482, 88);
            this.browseColis.TabIndex = 1;
            this.browseColis.TailleHeader = 20;
            this.browseColis.Tailleligne = 18;
            this.browseColis.TailleSupHeader = 20;
            this.browseColis.Text = "browse2";
            this.vToolTip.SetToolTip(this.browseColis, "");
            this.browseColis.TreeColumn = null;
            this.browseColis.TypeFormSaisie = "";
            this.browseColis.SelectedIndexChanged += new BListView.PSelectedIndexChanged(this.browseColis_SelectedIndexChanged);
            // 
            // bColumnColisIdColis
            // 
            this.bColumnColisIdColis.ChampSQL = "colis.id_colis";
            this.bColumnColisIdColis.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisIdColis.ColForeColor = Color.Black;
            this.bColumnColisIdColis.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisIdColis.ForeColor = SystemColors.ControlText;
            this.bColumnColisIdColis.IconPackImg = null;
            this.bColumnColisIdColis.ListView = this.browseColis;
            this.bColumnColisIdColis.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColumnColisIdColis.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisIdColis.Text = "ID Colis";
            this.bColumnColisIdColis.Width = 70;
            // 
            // bColumnColisProfil
            // 
            this.bColumnColisProfil.ChampSQL = "profil.utilisateur";
            this.bColumnColisProfil.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisProfil.ColForeColor = Color.Black;
            this.bColumnColisProfil.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisProfil.ForeColor = SystemColors.ControlText;
            this.bColumnColisProfil.IconPackImg = null;
            this.bColumnColisProfil.ListView = this.browseColis;
            this.bColumnColisProfil.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColumnColisProfil.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisProfil.Text = "Préparateur";
            this.bColumnColisProfil.Width = 70;
            // 
            // bColumnColisDateEnvoi
            // 
            this.bColumnColisDateEnvoi.ChampSQL = "colis.date_envoi";
            this.bColumnColisDateEnvoi.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateEnvoi.ColForeColor = Color.Black;
            this.bColumnColisDateEnvoi.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateEnvoi.ForeColor = SystemColors.ControlText;
            this.bColumnColisDateEnvoi.FormatChamp = ColumnCasing.Date;
            this.bColumnColisDateEnvoi.IconPackImg = null;
            this.bColumnColisDateEnvoi.ListView = this.browseColis;
            this.bColumnColisDateEnvoi.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColumnColisDateEnvoi.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateEnvoi.Text = "Date d'envoi";
            this.bColumnColisDateEnvoi.Width = 90;
            // 
            // bColumnColisDateRec
            // 
            this.bColumnColisDateRec.ChampSQL = "colis.date_recu";
            this.bColumnColisDateRec.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateRec.ColForeColor = Color.Black;
            this.bColumnColisDateRec.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateRec.ForeColor = SystemColors.ControlText;
            this.bColumnColisDateRec.FormatChamp = ColumnCasing.Date;
            this.bColumnColisDateRec.IconPackImg = null;
            this.bColumnColisDateRec.ListView = this.browseColis;
            this.bColumnColisDateRec.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColumnColisDateRec.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateRec.Text = "Date de réception";
            this.bColumnColisDateRec.Width = 90;
            // 
            // bColumnColisTransporteur
            // 
            this.bColumnColisTransporteur.ChampSQL = "colis.transporteur";
            this.bColumnColisTransporteur.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisTransporteur.ColForeColor = Color.Black;
            this.bColumnColisTransporteur.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisTransporteur.ForeColor = SystemColors.ControlText;
            this.bColumnColisTransporteur.IconPackImg = null;
            this.bColumnColisTransporteur.ListView = this.browseColis;
            this.bColumnColisTransporteur.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColumnColisTransporteur.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisTransporteur.Text = "Transporteur";
            this.bColumnColisTransporteur.Width = 70;
            // 
            // vButtonBL
            // 
            this.vButtonBL.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.vButtonBL.Enabled = false;
            this.vButtonBL.IconSize = 32;
            this.vButtonBL.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonBL.ImageFromIconPack = "imprimer";
            this.vButtonBL.Location = new Point(393, 113);
            this.vButtonBL.MultiLineLabel = true;
            this.vButtonBL.Name = "vButtonBL";
            this.vButtonBL.Size = new Size(95, 23);
            this.vButtonBL.TabIndex = 6;
            this.vButtonBL.Text = "E&dition du BL";
            this.vToolTip.SetToolTip(this.vButtonBL, "");
            this.vButtonBL.UseVisualStyleBackColor = true;
            this.vButtonBL.Click += new EventHandler(this.vButtonBL_Click);
            // 
            // vGroupBoxColis
            // 
            this.vGroupBoxColis.BackColor = SystemColors.Control;
            this.vGroupBoxColis.Controls.Add(this.vButtonModifierColis);
            this.vGroupBoxColis.Controls.Add(this.vButtonAnnulColis);
            this.vGroupBoxColis.Controls.Add(this.vButtonEnvoiColis);
            this.vGroupBoxColis.Controls.Add(this.vButtonCreerColis);
            this.vGroupBoxColis.Controls.Add(this.browseColis);
            this.vGroupBoxColis.Controls.Add(this.vButtonBL);
            this.vGroupBoxColis.Dock = DockStyle.Fill;
            this.vGroupBoxColis.Location = new Point(0, 52);
            this.vGroupBoxColis.Name = "vGroupBoxColis";
            this.vGroupBoxColis.Size = new Size(494, 142);
            this.vGroupBoxColis.TabIndex = 12;
            this.vGroupBoxColis.TabStop = false;
            this.vGroupBoxColis.Text = "Colis envoyés";
            this.vToolTip.SetToolTip(this.vGroupBoxColis, "");
            // 
            // vButtonModifierColis
            // 
            this.vButtonModifierColis.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.vButtonModifierColis.Enabled = false;
            this.vButtonModifierColis.IconSize = 16;
            this.vButtonModifierColis.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonModifierColis.ImageFromIconPack = "Modifier";
            this.vButtonModifierColis.Location = new Point(87, 113);
            this.vButtonModifierColis.MultiLineLabel = true;
            this.vButtonModifierColis.Name = "vButtonModifierColis";
            this.vButtonModifierColis.Size = new Size(75, 23);
            this.vButtonModifierColis.TabIndex = 21;
            this.vButtonModifierColis.Text = "M&odifier";
            this.vToolTip.SetToolTip(this.vButtonModifierColis, "");
            this.vButtonModifierColis.UseVisualStyleBackColor = true;
            this.vButtonModifierColis.Click += new EventHandler(this.vButtonModifierColis_Click);
            // 
            // vButtonAnnulColis
            // 
            this.vButtonAnnulColis.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.vButtonAnnulColis.Enabled = false;
            this.vButtonAnnulColis.IconSize = 32;
            this.vButtonAnnulColis.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonAnnulColis.ImageFromIconPack = "Annuler";
            this.vButtonAnnulColis.Location = new Point(168, 113);
            this.vButtonAnnulColis.MultiLineLabel = true;
            this.vButtonAnnulColis.Name = "vButtonAnnulColis";
            this.vButtonAnnulColis.Size = new Size(75, 23);
            this.vButtonAnnulColis.TabIndex = 20;
            this.vButtonAnnulColis.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonAnnulColis, "");
            this.vButtonAnnulColis.UseVisualStyleBackColor = true;
            this.vButtonAnnulColis.Click += new EventHandler(this.vButtonAnnulColis_Click);
            // 
            // vButtonEnvoiColis
            // 
            this.vButtonEnvoiColis.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.vButtonEnvoiColis.Enabled = false;
            this.vButtonEnvoiColis.IconSize = 32;
            this.vButtonEnvoiColis.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonEnvoiColis.ImageFromIconPack = "export";
            this.vButtonEnvoiColis.Location = new Point(249, 113);
            this.vButtonEnvoiColis.MultiLineLabel = true;
            this.vButtonEnvoiColis.Name = "vButtonEnvoiColis";
            this.vButtonEnvoiColis.Size = new Size(75, 23);
            this.vButtonEnvoiColis.TabIndex = 19;
            this.vButtonEnvoiColis.Text = "&Envoyer";
            this.vToolTip.SetToolTip(this.vButtonEnvoiColis, "");
            this.vButtonEnvoiColis.UseVisualStyleBackColor = true;
            this.vButtonEnvoiColis.Click += new EventHandler(this.vButtonEnvoiColis_Click);
            // 
            // vButtonCreerColis
            // 
            this.vButtonCreerColis.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.vButtonCreerColis.IconSize = 16;
            this.vButtonCreerColis.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonCreerColis.ImageFromIconPack = "livraison";
            this.vButtonCreerColis.Location = new Point(6, 113);
            this.vButtonCreerColis.MultiLineLabel = true;
            this.vButtonCreerColis.Name = "vButtonCreerColis";
            this.vButtonCreerColis.Size = new Size(75, 23);
            this.vButtonCreerColis.TabIndex = 18;
            this.vButtonCreerColis.Text = "&Créer";
            this.vToolTip.SetToolTip(this.vButtonCreerColis, "");
            this.vButtonCreerColis.UseVisualStyleBackColor = true;
            this.vButtonCreerColis.Click += new EventHandler(this.vButtonCreerColis_Click);
            // 
            // vButtonClose
            // 
            this.vButtonClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.vButtonClose.ButtonTemplate = VButtonTemplateType.Fermer;
            this.vButtonClose.DialogResult = DialogResult.Cancel;
            this.vButtonClose.IconSize = 32;
            this.vButtonClose.Image = null;
            this.vButtonClose.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonClose.ImageFromIconPack = "Fermer";
            this.vButtonClose.Location = new Point(674, 411);
            this.vButtonClose.MultiLineLabel = true;
            this.vButtonClose.Name = "vButtonClose";
            this.vButtonClose.Size = new Size(75, 23);
            this.vButtonClose.TabIndex = 13;
            this.vButtonClose.Text = "&Fermer";
            this.vToolTip.SetToolTip(this.vButtonClose, "Ferme la fenêtre");
            this.vButtonClose.UseVisualStyleBackColor = true;
            this.vButtonClose.Click += new EventHandler(this.vButtonClose_Click);
            // 
            // vTabControlCde
            // 
            this.vTabControlCde.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.vTabControlCde.Controls.Add(this.vTabPageCde);
            this.vTabControlCde.Controls.Add(this.vTabPageReste);
            this.vTabControlCde.Location = new Point(6, 19);
            this.vTabControlCde.Name = "vTabControlCde";
            this.vTabControlCde.SelectedIndex = 0;
            this.vTabControlCde.Size = new Size(551, 141);
            this.vTabControlCde.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vTabControlCde, "");
            this.vTabControlCde.SelectedIndexChanged += new EventHandler(this.vTabControlCde_SelectedIndexChanged);
            // 
            // vTabPageCde
            // 
            this.vTabPageCde.Controls.Add(this.browseCde);
            this.vTabPageCde.Location = new Point(4, 22);
            this.vTabPageCde.Name = "vTabPageCde";
            this.vTabPageCde.Padding = new Padding(3);
            this.vTabPageCde.Size = new Size(543, 115);
            this.vTabPageCde.TabIndex = 0;
            this.vTabPageCde.Text = "Commande";
            this.vToolTip.SetToolTip(this.vTabPageCde, "");
            this.vTabPageCde.UseVisualStyleBackColor = true;
            // 
            // vTabPageReste
            // 
            this.vTabPageReste.Location = new Point(4, 22);
            this.vTabPageReste.Name = "vTabPageReste";
            this.vTabPageReste.Padding = new Padding(3);
            this.vTabPageReste.Size = new Size(543, 115);
            this.vTabPageReste.TabIndex = 1;
            this.vTabPageReste.Text = "Reste à préparer";
            this.vToolTip.SetToolTip(this.vTabPageReste, "");
            this.vTabPageReste.UseVisualStyleBackColor = true;
            // 
            // vGroupBoxReglements
            // 
            this.vGroupBoxReglements.BackColor = SystemColors.Control;
            this.vGroupBoxReglements.Controls.Add(this.vLabelResteAPayer);
            this.vGroupBoxReglements.Controls.Add(this.browseRegl);
            this.vGroupBoxReglements.Controls.Add(this.vButtonNewRegl);
            this.vGroupBoxReglements.Dock = DockStyle.Fill;
            this.vGroupBoxReglements.Location = new Point(0, 0);
            this.vGroupBoxReglements.Name = "vGroupBoxReglements";
            this.vGroupBoxReglements.Size = new Size(239, 194);
            this.vGroupBoxReglements.TabIndex = 14;
            this.vGroupBoxReglements.TabStop = false;
            this.vGroupBoxReglements.Text = "Règlements";
            this.vToolTip.SetToolTip(this.vGroupBoxReglements, "");
            // 
            // vLabelResteAPayer
            // 
            this.vLabelResteAPayer.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.vLabelResteAPayer.BackColor = SystemColors.Control;
            this.vLabelResteAPayer.ForeColor = SystemColors.WindowText;
            this.vLabelResteAPayer.Location = new Point(88, 170);
            this.vLabelResteAPayer.Name = "vLabelResteAPayer";
            this.vLabelResteAPayer.Size = new Size(145, 21);
            this.vLabelResteAPayer.TabIndex = 0;
            this.vLabelResteAPayer.Text = "Reste à payer :";
            this.vLabelResteAPayer.TextAlign = ContentAlignment.TopRight;
            this.vToolTip.SetToolTip(this.vLabelResteAPayer, "");
            // 
            // browseRegl
            // 
            this.browseRegl.ActiveLecture = false;
            this.browseRegl.AllowDrop = true;
            this.browseRegl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.browseRegl.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.browseRegl.BackColor_ligne2 = SystemColors.Window;
            this.browseRegl.BCreer = null;
            this.browseRegl.BModifier = null;
            this.browseRegl.BSelect = null;
            this.browseRegl.BSupprimer = null;
            this.browseRegl.ColorDisable = SystemColors.GrayText;
            this.browseRegl.ColorFondTotal = SystemColors.Window;
            this.browseRegl.ColorGrille = Color.LightGray;
            this.browseRegl.ColorPreSelectFond = Color.FromArgb(231, 237, 245);
            this.browseRegl.ColorSelectContour = SystemColors.Highlight;
            this.browseRegl.ColorSelectFond = Color.FromArgb(185, 203, 231);
            this.browseRegl.ColorTotal = SystemColors.WindowText;
            this.browseRegl.Columns.AddRange(new BColumnHeader[] {
            this.bColReglType,
            this.bColReglDate,
            this.bColReglMontant,
            this.bColReglTransacId});
            this.browseRegl.ForeColor_ligne1 = SystemColors.WindowText;
            this.browseRegl.ForeColor_ligne2 = SystemColors.WindowText;
            this.browseRegl.Location = new Point(7, 19);
            this.browseRegl.Name = "browseRegl";
            this.browseRegl.SelectNiveauTree = 0;
            this.browseRegl.Size = new Size(226, 140);
            this.browseRegl.TabIndex = 22;
            this.browseRegl.TailleHeader = 20;
            this.browseRegl.Tailleligne = 18;
            this.browseRegl.TailleSupHeader = 20;
            this.browseRegl.Text = "browse1";
            this.vToolTip.SetToolTip(this.browseRegl, "");
            this.browseRegl.TreeColumn = null;
            this.browseRegl.TypeFormSaisie = "";
            // 
            // bColReglType
            // 
            this.bColReglType.ChampSQL = "re.type_reg";
            this.bColReglType.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglType.ColForeColor = Color.Black;
            this.bColReglType.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglType.ForeColor = SystemColors.ControlText;
            this.bColReglType.FormatChamp = ColumnCasing.FirstUpper;
            this.bColReglType.IconPackImg = null;
            this.bColReglType.ListView = this.browseRegl;
            this.bColReglType.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColReglType.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglType.Text = "Type";
            this.bColReglType.Width = 50;
            // 
            // bColReglDate
            // 
            this.bColReglDate.ChampSQL = "regl.date_regl";
            this.bColReglDate.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglDate.ColForeColor = Color.Black;
            this.bColReglDate.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglDate.ForeColor = SystemColors.ControlText;
            this.bColReglDate.FormatChamp = ColumnCasing.Date;
            this.bColReglDate.IconPackImg = null;
            this.bColReglDate.ListView = this.browseRegl;
            this.bColReglDate.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColReglDate.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglDate.Text = "Date";
            this.bColReglDate.Width = 90;
            // 
            // bColReglMontant
            // 
            this.bColReglMontant.ChampSQL = "regl.montant";
            this.bColReglMontant.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglMontant.ColForeColor = Color.Black;
            this.bColReglMontant.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglMontant.ForeColor = SystemColors.ControlText;
            this.bColReglMontant.FormatChamp = ColumnCasing.Monnaie;
            this.bColReglMontant.IconPackImg = null;
            this.bColReglMontant.ListView = this.browseRegl;
            this.bColReglMontant.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColReglMontant.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglMontant.Text = "Montant";
            this.bColReglMontant.Width = 70;
            // 
            // bColReglTransacId
            // 
            this.bColReglTransacId.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglTransacId.ColForeColor = Color.Black;
            this.bColReglTransacId.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglTransacId.ForeColor = SystemColors.ControlText;
            this.bColReglTransacId.FormatChamp = ColumnCasing.Upper;
            this.bColReglTransacId.IconPackImg = null;
            this.bColReglTransacId.ListView = this.browseRegl;
            this.bColReglTransacId.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColReglTransacId.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bColReglTransacId.Text = "ID Transaction";
            this.bColReglTransacId.Width = 90;
            // 
            // vButtonNewRegl
            // 
            this.vButtonNewRegl.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.vButtonNewRegl.IconSize = 32;
            this.vButtonNewRegl.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonNewRegl.ImageFromIconPack = "VReglement";
            this.vButtonNewRegl.Location = new Point(7, 165);
            this.vButtonNewRegl.MultiLineLabel = true;
            this.vButtonNewRegl.Name = "vButtonNewRegl";
            this.vButtonNewRegl.Size = new Size(75, 23);
            this.vButtonNewRegl.TabIndex = 21;
            this.vButtonNewRegl.Text = "&Nouveau";
            this.vToolTip.SetToolTip(this.vButtonNewRegl, "");
            this.vButtonNewRegl.UseVisualStyleBackColor = true;
            this.vButtonNewRegl.Click += new EventHandler(this.vButtonNewRegl_Click);
            // 
            // vButtonModifCde
            // 
            this.vButtonModifCde.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.vButtonModifCde.ButtonTemplate = VButtonTemplateType.Modifier;
            this.vButtonModifCde.IconSize = 32;
            this.vButtonModifCde.Image = null;
            this.vButtonModifCde.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonModifCde.ImageFromIconPack = "Modifier";
            this.vButtonModifCde.Location = new Point(6, 166);
            this.vButtonModifCde.MultiLineLabel = true;
            this.vButtonModifCde.Name = "vButtonModifCde";
            this.vButtonModifCde.Size = new Size(75, 23);
            this.vButtonModifCde.TabIndex = 11;
            this.vButtonModifCde.Text = "&Modifier";
            this.vToolTip.SetToolTip(this.vButtonModifCde, "Modifie l'enregistrement actuellement sélectionné");
            this.vButtonModifCde.UseVisualStyleBackColor = true;
            this.vButtonModifCde.Click += new EventHandler(this.vButtonModifCde_Click);
            // 
            // vButtonAnnulationTotale
            // 
            this.vButtonAnnulationTotale.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.vButtonAnnulationTotale.IconSize = 32;
            this.vButtonAnnulationTotale.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonAnnulationTotale.ImageFromIconPack = "Annuler";
            this.vButtonAnnulationTotale.Location = new Point(434, 166);
            this.vButtonAnnulationTotale.MultiLineLabel = true;
            this.vButtonAnnulationTotale.Name = "vButtonAnnulationTotale";
            this.vButtonAnnulationTotale.Size = new Size(123, 23);
            this.vButtonAnnulationTotale.TabIndex = 15;
            this.vButtonAnnulationTotale.Text = "Annulation &totale";
            this.vToolTip.SetToolTip(this.vButtonAnnulationTotale, "");
            this.vButtonAnnulationTotale.UseVisualStyleBackColor = true;
            this.vButtonAnnulationTotale.Click += new EventHandler(this.vButtonAnnulationTotale_Click);
            // 
            // vButtonChgAdresse
            // 
            this.vButtonChgAdresse.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.vButtonChgAdresse.IconSize = 32;
            this.vButtonChgAdresse.ImageFromIconPack = null;
            this.vButtonChgAdresse.Location = new Point(305, 166);
            this.vButtonChgAdresse.MultiLineLabel = true;
            this.vButtonChgAdresse.Name = "vButtonChgAdresse";
            this.vButtonChgAdresse.Size = new Size(123, 23);
            this.vButtonChgAdresse.TabIndex = 16;
            this.vButtonChgAdresse.Text = "Chan&gement adresse";
            this.vToolTip.SetToolTip(this.vButtonChgAdresse, "");
            this.vButtonChgAdresse.UseVisualStyleBackColor = true;
            this.vButtonChgAdresse.Click += new EventHandler(this.vButtonChgAdresse_Click);
            // 
            // vGroupBoxCde
            // 
            this.vGroupBoxCde.BackColor = SystemColors.Control;
            this.vGroupBoxCde.Controls.Add(this.vButtonEditionBons);
            this.vGroupBoxCde.Controls.Add(this.vTabControlCde);
            this.vGroupBoxCde.Controls.Add(this.vButtonChgAdresse);
            this.vGroupBoxCde.Controls.Add(this.vButtonModifCde);
            this.vGroupBoxCde.Controls.Add(this.vButtonAnnulationTotale);
            this.vGroupBoxCde.Dock = DockStyle.Fill;
            this.vGroupBoxCde.Location = new Point(0, 0);
            this.vGroupBoxCde.Name = "vGroupBoxCde";
            this.vGroupBoxCde.Size = new Size(563, 195);
            this.vGroupBoxCde.TabIndex = 15;
            this.vGroupBoxCde.TabStop = false;
            this.vGroupBoxCde.Text = "Gestion de la commande";
            this.vToolTip.SetToolTip(this.vGroupBoxCde, "");
            // 
            // vButtonEditionBons
            // 
            this.vButtonEditionBons.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.vButtonEditionBons.IconSize = 16;
            this.vButtonEditionBons.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonEditionBons.ImageFromIconPack = "listeventes";
            this.vButtonEditionBons.Location = new Point(87, 166);
            this.vButtonEditionBons.MultiLineLabel = true;
            this.vButtonEditionBons.Name = "vButtonEditionBons";
            this.vButtonEditionBons.Size = new Size(113, 23);
            this.vButtonEditionBons.TabIndex = 17;
            this.vButtonEditionBons.Text = "Edition des &bons";
            this.vToolTip.SetToolTip(this.vButtonEditionBons, "");
            this.vButtonEditionBons.UseVisualStyleBackColor = true;
            this.vButtonEditionBons.Click += new EventHandler(this.vButtonEditionBons_Click);
            // 
            // diaporama1
            // 
            this.diaporama1.AllowDrop = true;
            this.diaporama1.BackColor = SystemColors.Window;
            this.diaporama1.Dock = DockStyle.Fill;
            this.diaporama1.Location = new Point(0, 0);
            this.diaporama1.Modifiable = DiaporamaModifiableState.NonModifiable;
            this.diaporama1.Name = "diaporama1";
            this.diaporama1.OnePictureOnly = false;
            this.diaporama1.PhotosSizeMax = 0;
            this.diaporama1.Size = new Size(170, 195);
            this.diaporama1.SlideTime = 2000;
            this.diaporama1.TabIndex = 18;
            this.diaporama1.TitleDiaporamaByDefault = "Diaporama";
            this.vToolTip.SetToolTip(this.diaporama1, "");
            // 
            // vSplitContainerMain
            // 
            this.vSplitContainerMain.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.vSplitContainerMain.Location = new Point(12, 12);
            this.vSplitContainerMain.Name = "vSplitContainerMain";
            this.vSplitContainerMain.Orientation = Orientation.Horizontal;
            // 
            // vSplitContainerMain.Panel1
            // 
            this.vSplitContainerMain.Panel1.BackColor = SystemColors.Control;
            this.vSplitContainerMain.Panel1.Controls.Add(this.vSplitContainerCde);
            this.vToolTip.SetToolTip(this.vSplitContainerMain.Panel1, "");
            // 
            // vSplitContainerMain.Panel2
            // 
            this.vSplitContainerMain.Panel2.BackColor = SystemColors.Control;
            this.vSplitContainerMain.Panel2.Controls.Add(this.vSplitContainerColisRegl);
            this.vToolTip.SetToolTip(this.vSplitContainerMain.Panel2, "");
            this.vSplitContainerMain.Size = new Size(737, 393);
            this.vSplitContainerMain.SplitterDistance = 195;
            this.vSplitContainerMain.TabIndex = 19;
            this.vSplitContainerMain.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainerMain, "");
            // 
            // vSplitContainerCde
            // 
            this.vSplitContainerCde.Dock = DockStyle.Fill;
            this.vSplitContainerCde.Location = new Point(0, 0);
            this.vSplitContainerCde.Name = "vSplitContainerCde";
            // 
            // vSplitContainerCde.Panel1
            // 
            this.vSplitContainerCde.Panel1.BackColor = SystemColors.Control;
            this.vSplitContainerCde.Panel1.Controls.Add(this.vGroupBoxCde);
            this.vToolTip.SetToolTip(this.vSplitContainerCde.Panel1, "");
            // 
            // vSplitContainerCde.Panel2
            // 
            this.vSplitContainerCde.Panel2.BackColor = SystemColors.Control;
            this.vSplitContainerCde.Panel2.Controls.Add(this.diaporama1);
            this.vToolTip.SetToolTip(this.vSplitContainerCde.Panel2, "");
            this.vSplitContainerCde.Size = new Size(737, 195);
            this.vSplitContainerCde.SplitterDistance = 563;
            this.vSplitContainerCde.TabIndex = 0;
            this.vSplitContainerCde.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainerCde, "");
            // 
            // vSplitContainerColisRegl
            // 
            this.vSplitContainerColisRegl.Dock = DockStyle.Fill;
            this.vSplitContainerColisRegl.Location = new Point(0, 0);
            this.vSplitContainerColisRegl.Name = "vSplitContainerColisRegl";
            // 
            // vSplitContainerColisRegl.Panel1
            // 
            this.vSplitContainerColisRegl.Panel1.BackColor = SystemColors.Control;
            this.vSplitContainerColisRegl.Panel1.Controls.Add(this.vGroupBoxColis);
            this.vToolTip.SetToolTip(this.vSplitContainerColisRegl.Panel1, "");
            // 
            // vSplitContainerColisRegl.Panel2
            // 
            this.vSplitContainerColisRegl.Panel2.BackColor = SystemColors.Control;
            this.vSplitContainerColisRegl.Panel2.Controls.Add(this.vGroupBoxReglements);
            this.vToolTip.SetToolTip(this.vSplitContainerColisRegl.Panel2, "");
            this.vSplitContainerColisRegl.Size = new Size(737, 194);
            this.vSplitContainerColisRegl.SplitterDistance = 494;
            this.vSplitContainerColisRegl.TabIndex = 0;
            this.vSplitContainerColisRegl.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainerColisRegl, "");
            // 
            // vContextMenuChgAdresse
            // 
            this.vContextMenuChgAdresse.ColorBar = SystemColors.Highlight;
            this.vContextMenuChgAdresse.IconMenu = null;
            this.vContextMenuChgAdresse.MenuItems.AddRange(new VMenuItem[] {
            this.vMenuItemChgLivraison,
            this.vMenuItemChgFacturation});
            // 
            // vMenuItemChgLivraison
            // 
            this.vMenuItemChgLivraison.Image = null;
            this.vMenuItemChgLivraison.ImageFromIconPack = null;
            this.vMenuItemChgLivraison.Index = 0;
            this.vMenuItemChgLivraison.OwnerDraw = true;
            this.vMenuItemChgLivraison.Text = "Adresse de livraison";
            // 
            // vMenuItemChgFacturation
            // 
            this.vMenuItemChgFacturation.Image = null;
            this.vMenuItemChgFacturation.ImageFromIconPack = null;
            this.vMenuItemChgFacturation.Index = 1;
            this.vMenuItemChgFacturation.OwnerDraw = true;
            this.vMenuItemChgFacturation.Text = "Adresse de facturation";
            // 
            // vContextMenuReceptionColis
            // 
            this.vContextMenuReceptionColis.ColorBar = SystemColors.Highlight;
            this.vContextMenuReceptionColis.IconMenu = null;
            this.vContextMenuReceptionColis.MenuItems.AddRange(new VMenuItem[] {
            this.vMenuItemColisRecu,
            this.vMenuItemColisNonRecu});
            // 
            // vMenuItemColisRecu
            // 
            this.vMenuItemColisRecu.Image = null;
            this.vMenuItemColisRecu.ImageFromIconPack = null;
            this.vMenuItemColisRecu.Index = 0;
            this.vMenuItemColisRecu.OwnerDraw = true;
            this.vMenuItemColisRecu.Text = "Reçu";
            // 
            // vMenuItemColisNonRecu
            // 
            this.vMenuItemColisNonRecu.Image = null;
            this.vMenuItemColisNonRecu.ImageFromIconPack = null;
            this.vMenuItemColisNonRecu.Index = 1;
            this.vMenuItemColisNonRecu.OwnerDraw = true;
            this.vMenuItemColisNonRecu.Text = "Non Reçu";
            // 
            // avRechFileProfil
            // 
            this.avRechFileProfil.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.avRechFileProfil.BackColor = SystemColors.Control;
            this.avRechFileProfil.FormSize = new Size(0, 0);
            this.avRechFileProfil.IgnoreRef = "";
            this.avRechFileProfil.Location = new Point(12, 411);
            this.avRechFileProfil.Name = "avRechFileProfil";
            this.avRechFileProfil.Size = new Size(121, 21);
            this.avRechFileProfil.TabIndex = 22;
            this.avRechFileProfil.TableToUse = AvRechFile.table.profil;
            this.vToolTip.SetToolTip(this.avRechFileProfil, "");
            // 
            // vButtonAffecter
            // 
            this.vButtonAffecter.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.vButtonAffecter.IconSize = 32;
            this.vButtonAffecter.ImageFromIconPack = null;
            this.vButtonAffecter.Location = new Point(139, 409);
            this.vButtonAffecter.MultiLineLabel = true;
            this.vButtonAffecter.Name = "vButtonAffecter";
            this.vButtonAffecter.Size = new Size(75, 23);
            this.vButtonAffecter.TabIndex = 21;
            this.vButtonAffecter.Text = "Affecter";
            this.vToolTip.SetToolTip(this.vButtonAffecter, "Affecter la commande au profil sélectionné");
            this.vButtonAffecter.UseVisualStyleBackColor = true;
            this.vButtonAffecter.Click += new EventHandler(this.vButtonAffecter_Click);
            // 
            // vContextMenuEditionBons
            // 
            this.vContextMenuEditionBons.ColorBar = SystemColors.Highlight;
            this.vContextMenuEditionBons.IconMenu = null;
            this.vContextMenuEditionBons.MenuItems.AddRange(new VMenuItem[] {
            this.vMenuItemEditionBonPrepa,
            this.vMenuItemEditionBonCde,
            this.vMenuItemEditionFacture});
            // 
            // vMenuItemEditionBonPrepa
            // 
            this.vMenuItemEditionBonPrepa.Image = null;
            this.vMenuItemEditionBonPrepa.ImageFromIconPack = null;
            this.vMenuItemEditionBonPrepa.Index = 0;
            this.vMenuItemEditionBonPrepa.OwnerDraw = true;
            this.vMenuItemEditionBonPrepa.Text = "Bon de &préparation";
            // 
            // vMenuItemEditionBonCde
            // 
            this.vMenuItemEditionBonCde.Image = null;
            this.vMenuItemEditionBonCde.ImageFromIconPack = null;
            this.vMenuItemEditionBonCde.Index = 1;
            this.vMenuItemEditionBonCde.OwnerDraw = true;
            this.vMenuItemEditionBonCde.Text = "Bon de &commande";
            // 
            // vMenuItemEditionFacture
            // 
            this.vMenuItemEditionFacture.Enabled = false;
            this.vMenuItemEditionFacture.Image = null;
            this.vMenuItemEditionFacture.ImageFromIconPack = null;
            this.vMenuItemEditionFacture.Index = 2;
            this.vMenuItemEditionFacture.OwnerDraw = true;
            this.vMenuItemEditionFacture.Text = "&Facture";
            // 
            // PrepareCde
            // 
            this.AcceptButton = this.vButtonCreerColis;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.vButtonClose;
            this.ClientSize = new Size(761, 446);
            this.Controls.Add(this.avRechFileProfil);
            this.Controls.Add(this.vButtonAffecter);
            this.Controls.Add(this.vSplitContainerMain);
            this.Controls.Add(this.vButtonClose);
            this.Name = "PrepareCde";
            this.Text = "Préparation de la commande :";
            this.vToolTip.SetToolTip(this, "");
            this.Shown += new EventHandler(this.PrepareCde_Shown);
            this.vGroupBoxColis.ResumeLayout(false);
            this.vTabControlCde.ResumeLayout(false);
            this.vTabPageCde.ResumeLayout(false);
            this.vGroupBoxReglements.ResumeLayout(false);
            this.vGroupBoxCde.ResumeLayout(false);
            this.vSplitContainerMain.Panel1.ResumeLayout(false);
            this.vSplitContainerMain.Panel2.ResumeLayout(false);
            this.vSplitContainerMain.ResumeLayout(false);
            this.vSplitContainerCde.Panel1.ResumeLayout(false);
            this.vSplitContainerCde.Panel2.ResumeLayout(false);
            this.vSplitContainerCde.ResumeLayout(false);
            this.vSplitContainerColisRegl.Panel1.ResumeLayout(false);
            this.vSplitContainerColisRegl.Panel2.ResumeLayout(false);
            this.vSplitContainerColisRegl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
