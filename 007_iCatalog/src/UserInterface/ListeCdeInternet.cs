/*
 * Shows a window that lists TP_Client orders in a single Browse grid. The grid is moved onto
 * whichever status tab is selected, and each tab applies its own SQL filter and reloads the list.
 * Selection changes enable or disable the manage, print and auto-parcel buttons, based on the
 * user's rights and the profile stored on the row. Managing or creating an order opens other
 * forms, while bulk actions run DesignProgress.Traitment jobs; each of these paths ends in
 * GeneListe so the grid shows saved changes. The constructor must run InitializeComponent before
 * ManageCondition, because the filter switch reads the tab control and the grid that it creates.
 */
using Browse;
using DesignProgress;
using IOLicence;
using ManagedReports.Elements;
using piu_iCatalog.GestionCdes;
using RepCommon;
using RepGestionBase;
using System.Windows.Forms;

namespace iCatalog.UserInterface
{
    /// <summary>
    /// Form whose working state is the shared browseCdes grid plus the buttons it toggles; every
    /// action rereads the selected order numbers from the grid instead of keeping them in fields.
    /// </summary>
    public class ListeCdeInternet : AvForm.VForm
    {
        /// <summary>
        /// Container that owns imageListCde so that Dispose releases it; it is null until
        /// InitializeComponent runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// One grid shared by all tab pages; ManageCondition moves it and changes its WHERE clause
        /// instead of keeping one grid per tab.
        /// </summary>
        private Browse.Browse browseCdes;
        private BrowseColumnHeader bColCdeSite;
        private BrowseColumnHeader bColCdeClient;
        private BrowseColumnHeader bColCdeDateCde;
        /// <summary>
        /// Hidden in the constructor; FormatCdeState turns its value into the state enum's
        /// description text.
        /// </summary>
        private BrowseColumnHeader bColCdeEtatCde;
        private BrowseColumnHeader bColCdeRemise;
        private BrowseColumnHeader bColCdeFdP;
        private BrowseColumnHeader bColCdeTotalTTC;
        /// <summary>
        /// Reads five SQL fields, which FormatCdeNo receives in ChampSQL order as args[0] to
        /// args[4].
        /// </summary>
        private BrowseColumnHeader bColCdeNoCde;
        private BrowseColumnHeader bColCdeProfil;
        /// <summary>
        /// Opens the selected order; it is also the form's AcceptButton, so Enter triggers it while
        /// it is enabled.
        /// </summary>
        private VegaControl.VButton vButtonGerer;
        private VegaControl.VTabControl vTabControlCdes;
        private VegaControl.VTabPage vTabPageAtraiter;
        private VegaControl.VTabPage vTabPageAnnulees;
        private VegaControl.VTabPage vTabPageToutes;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCreer;
        private VegaControl.VButton vButtonAffecter;
        /// <summary>
        /// Profile picker whose choice is handed to the assignment job through ContextData.
        /// </summary>
        private AvTextBox.AvRechFile avRechFileProfil;
        /// <summary>
        /// Filled in the constructor; the order of the adds gives the indices that the bStyle
        /// ImageIndex values point to.
        /// </summary>
        private ImageList imageListCde;
        private Listes.BStyle bStyleCanceled;
        private Listes.BStyle bStylePrepa;
        private Listes.BStyle bStyleOk;
        private Listes.BStyle bStyleNew;
        private Listes.BStyle bStylePaiement;
        private Listes.BStyle bStyleEmpty;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateClose;
        private BrowseColumnHeader bColCdeEmail;
        private VegaControl.VTabPage vTabPageAttentePaiement;
        private VegaControl.VTabPage vTabPagePartiellementEnvoyee;
        private VegaControl.VTabPage vTabPageEnPrepa;
        private VegaControl.VTabPage vTabPageFinie;
        /// <summary>
        /// Shows entete.no_si_entcdecli split into two parts by FormatCdeNoIPSv2.
        /// </summary>
        private BrowseColumnHeader bColCdeIPS2NoCde;
        private BrowseColumnHeader bTag;
        private VegaControl.VButton vButtonEdition;
        /// <summary>
        /// Print menu shown under the Edition button; menuItem3 and menuItem5 are its "-"
        /// separators.
        /// </summary>
        private VegaControl.VContextMenu vContextEdition;
        private MenuItem menuBC;
        private MenuItem menuBP;
        private MenuItem menuItem3;
        private MenuItem menuBPG;
        private MenuItem menuItem5;
        private MenuItem menuF;
        /// <summary>
        /// vLabel1, vLabel2 and vLabel3 only draw "|" dividers between the bottom buttons.
        /// </summary>
        private VegaControl.VLabel vLabel1;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VButton vButtonAutoColis;
        private VegaControl.VLabel vLabel3;



        /// <summary>
        /// Builds the controls, loads the first tab's orders, then applies rights; the buttons that
        /// need a selection start disabled until browseCdes_SelectedIndexChanged runs.
        /// </summary>
        public ListeCdeInternet()
        {
            InitializeComponent();
            bColCdeEtatCde.Cacher();
            ManageCondition();
            // Defaults the profile picker to the current user's profile number.
            avRechFileProfil.Choix = Parametre.CurrentUser.Params.No_Profil;
            // Without the ICalSoupeAuxChoux right, the user can neither pick another profile nor
            // assign orders.
            if (!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.ICalSoupeAuxChoux))
            {
                vButtonAffecter.Enabled = false;
                avRechFileProfil.Enabled = false;
            }
            vButtonGerer.Enabled = false;

            bColCdeEtatCde.procStyle = new RepCommon.ProcedureFormatage.PTransform(FormatCdeState);
            bColCdeNoCde.procStyle = new RepCommon.ProcedureFormatage.PTransform(FormatCdeNo);
            bColCdeIPS2NoCde.procStyle = new RepCommon.ProcedureFormatage.PTransform(FormatCdeNoIPSv2);

            // The add order fixes the indices: Canceled 0, Prepa 1, Ok 2, New 3, Paiement 4,
            // vide16 5, which match the ImageIndex of bStyleCanceled through bStyleEmpty;
            // inserting an image here shifts every icon after it.
            imageListCde.Images.Add(LoadResources.LoadPack.GetImage("CdeInternetCanceled16"));
            imageListCde.Images.Add(LoadResources.LoadPack.GetImage("CdeInternetPrepa16"));
            imageListCde.Images.Add(LoadResources.LoadPack.GetImage("CdeInternetOk16"));
            imageListCde.Images.Add(LoadResources.LoadPack.GetImage("CdeInternetNew16"));
            imageListCde.Images.Add(LoadResources.LoadPack.GetImage("CdeInternetPaiement16"));
            imageListCde.Images.Add(LoadResources.LoadPack.GetImage("vide16"));

            // IconCde is called for each loaded row and sets the row's appearance from its state.
            this.browseCdes.procGT = new PTransformeGT(IconCde);

            vButtonEdition.Enabled = false;
            vButtonAutoColis.Enabled = false;

            // Total TTC is computed in SQL as totalttc - remise_client + frais_de_port, so 100 -
            // 10 + 5 gives 95; all three money columns get plural headers and currency cells.
            Browse.AutoFormat.ForceFormat(this.bColCdeTotalTTC, Browse.FormatHeaderType.HeaderWithPlural | Browse.FormatHeaderType.HeaderWithCurrency | Browse.FormatHeaderType.CellWithCurrency, "mag");
            Browse.AutoFormat.ForceFormat(this.bColCdeFdP, Browse.FormatHeaderType.HeaderWithPlural | Browse.FormatHeaderType.HeaderWithCurrency | Browse.FormatHeaderType.CellWithCurrency, "mag");
            Browse.AutoFormat.ForceFormat(this.bColCdeRemise, Browse.FormatHeaderType.HeaderWithPlural | Browse.FormatHeaderType.HeaderWithCurrency | Browse.FormatHeaderType.CellWithCurrency, "mag");
        }

        /// <summary>
        /// Styles the last item in the collection, which is the row just added, rather than the
        /// Item argument, and reads that row's etat column by name.
        /// </summary>
        private void IconCde(System.Data.IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, Listes.BListViewItemCollection items, Listes.BListViewItem Item)
        {
            Listes.BListViewItem Item2 = items[items.Count - 1];
            // Enum.Parse accepts either a member name or its numeric text; text that is neither a
            // number nor a CdeClientState name throws ArgumentException.
            CdeClientState Etat = (CdeClientState)System.Enum.Parse(typeof(CdeClientState), Reader.GetString(Reader.GetOrdinal("etat")));
            switch (Etat)
            {
                case CdeClientState.Preparation:
                    Item2.data[0].Apparence = 4;
                    break;
                case CdeClientState.Finished:
                    Item2.data[0].Apparence = 5;
                    break;
                case CdeClientState.Paying:
                    Item2.data[0].Apparence = 6;
                    break;
                case CdeClientState.WaintingForFurther:
                    Item2.data[0].Apparence = 7;
                    break;
                // Both cancellation states share one appearance value.
                case CdeClientState.CancelByOwner:
                case CdeClientState.CancelNotPaied:
                    Item2.data[0].Apparence = 3;
                    break;

                // New, Sent, FinishedPartial, OnHold and any other unlisted state get the default
                // appearance.
                default:
                    Item2.data[0].Apparence = 2;
                    break;
            }
        }

        /// <summary>
        /// Returns the description text of the state enum, or "?" when no value is passed.
        /// </summary>
        private string FormatCdeState(TemplateObjet.ParamsControl.IParamsValues UserParams, RepCommon.IDonneeTransform IDonneeTransform, object[] args)
        {
            return (args.Length != 0) ? TemplateObjet.EnumDescription.ReturnDescription((CdeClientState)args[0]) : "?";
        }

        /// <summary>
        /// The args follow the ChampSQL of bColCdeNoCde: 0 is no_si_entcdecli, 1 is code_ent, 2 is
        /// date_cde, 3 is typecommande and 4 is no_external.
        /// </summary>
        private string FormatCdeNo(TemplateObjet.ParamsControl.IParamsValues UserParams, RepCommon.IDonneeTransform IDonneeTransform, object[] args)
        {
            // A null or DBNull no_external becomes "0" and a null or DBNull code_ent becomes 0,
            // while the date and the order type are cast directly.
            return (args.Length <= 1) ? "?"
                : CommandeClient.FormatNoCde(args[0].ToString(),
                    (args[4] == null || args[4] == System.DBNull.Value) ? "0" : args[4].ToString(),
                    (args[1] == null || args[1] == System.DBNull.Value) ? 0L : (long)args[1],
                    (System.DateTime)args[2], (TypeCdeClient)args[3]);
        }
        /// <summary>
        /// Unpacks one 64-bit number: the bits above the lowest 14 hold the document number, and
        /// the lowest 14 bits (0 to 16383) hold the counter.
        /// </summary>
        private string FormatCdeNoIPSv2(TemplateObjet.ParamsControl.IParamsValues UserParams, RepCommon.IDonneeTransform IDonneeTransform, object[] args)
        {
            if (args.Length == 0) { return "?"; }
            long noIPSv3 = System.Convert.ToInt64(args[0]);
            // For 688135, shifting right by 14 gives 42 and masking with 0x3FFF gives 7, so the
            // text is "7-000042"; the document part is zero-padded to at least six digits.
            long noDoc = noIPSv3 >> 14;
            long isrCount = noIPSv3 & 0x3FFFL;
            return string.Format("{0}-{1:000000}", isrCount, noDoc);
        }

        /// <summary>
        /// Every tab change reloads the grid with that tab's filter.
        /// </summary>
        private void vTabControlCdes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ManageCondition();
        }

        /// <summary>
        /// Moves the shared grid into the selected tab, sets SqlAddWhere from the tab's Name, then
        /// reloads.
        /// </summary>
        private void ManageCondition()
        {
            // Adding the grid to another page's Controls takes it off the previous page, because a
            // WinForms control has only one parent.
            vTabControlCdes.SelectedTab.Controls.Add(browseCdes);
            // Tabs are matched by their designer Name strings; a renamed page would match no case
            // and keep the last filter.
            switch (vTabControlCdes.SelectedTab.Name)
            {
                case "vTabPageAtraiter":
                    // Every filter also limits typecommande to TP_Client, and each filter is built
                    // from the enums' integer values.
                    browseCdes.SqlAddWhere = string.Format("entete.etat = {0} AND entete.typecommande = {1}", (int)CdeClientState.New, (int)TypeCdeClient.TP_Client);
                    break;
                case "vTabPageAttentePaiement":
                    browseCdes.SqlAddWhere = string.Format("entete.etat IN ({0}, {1}, {2}) AND entete.typecommande = {3}",
                        (int)CdeClientState.Paying, (int)CdeClientState.OnHold, (int)CdeClientState.WaintingForFurther, (int)TypeCdeClient.TP_Client);
                    break;
                case "vTabPagePartiellementEnvoyee":
                    browseCdes.SqlAddWhere = string.Format("entete.etat IN ({0}) AND entete.typecommande = {1}",
                        string.Format("{0}, {1}", (int)CdeClientState.FinishedPartial, (int)CdeClientState.Sent), (int)TypeCdeClient.TP_Client);
                    break;
                case "vTabPageEnPrepa":
                    browseCdes.SqlAddWhere = string.Format("entete.etat = {0} AND entete.typecommande = {1}",
                        (int)CdeClientState.Preparation, (int)TypeCdeClient.TP_Client);
                    break;
                case "vTabPageAnnulees":
                    browseCdes.SqlAddWhere = string.Format("(entete.etat = {0} or entete.etat = {1}) AND entete.typecommande = {2}",
                        (int)CdeClientState.CancelByOwner, (int)CdeClientState.CancelNotPaied, (int)TypeCdeClient.TP_Client);
                    break;
                case "vTabPageFinie":
                    browseCdes.SqlAddWhere = string.Format("entete.etat = {0} AND entete.typecommande = {1}",
                        (int)CdeClientState.Finished, (int)TypeCdeClient.TP_Client);
                    break;
                case "vTabPageToutes":
                    browseCdes.SqlAddWhere = string.Format("entete.typecommande = {0}", (int)TypeCdeClient.TP_Client);
                    break;
            }
            // Reloads with the new filter; the constructor relies on this for the first load.
            this.browseCdes.GeneListe();
        }

        /// <summary>
        /// Works out which buttons apply to the current selection.
        /// </summary>
        private void browseCdes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.browseCdes.SelectValide())
            {
                // Managing is allowed for holders of ICalSoupeAuxChoux, or when the row's custom
                // value at index 0 is null, empty, "0" or the current user's profile number; "0"
                // is also the COALESCE fallback that SqlAddColSelect returns when no_profil is
                // null.
                if (LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.ICalSoupeAuxChoux)
                    || this.browseCdes.GetCustomData(this.browseCdes.Selected, 0) == null
                    || System.Convert.ToString(this.browseCdes.GetCustomData(this.browseCdes.Selected, 0)) == ""
                    || System.Convert.ToString(this.browseCdes.GetCustomData(this.browseCdes.Selected, 0)) == "0"
                    || System.Convert.ToString(this.browseCdes.GetCustomData(this.browseCdes.Selected, 0)) == LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil)
                {
                    // Even when those checks pass, the IcatalLok right is still needed to enable
                    // Gérer.
                    if (LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.IcatalLok))
                    {
                        vButtonGerer.Enabled = true;
                    }
                    else
                    {
                        vButtonGerer.Enabled = false;
                    }
                }
                else
                {
                    vButtonGerer.Enabled = false;
                }
                // Printing and auto-parcel need only a valid selection, not the profile checks.
                vButtonEdition.Enabled = true;
                vButtonAutoColis.Enabled = true;
            }
            else
            {
                vButtonGerer.Enabled = false;
                vButtonEdition.Enabled = false;
                vButtonAutoColis.Enabled = false;
            }
        }

        /// <summary>
        /// Creation goes through two dialogs: the site choice first, then PrepareCde opened from
        /// choixSI_Closed.
        /// </summary>
        private void vButtonTemplateCreer_Click(object sender, System.EventArgs e)
        {
            ChoixSiteInternet choixSI = new ChoixSiteInternet();
            choixSI.Closed += new System.EventHandler(choixSI_Closed);
            choixSI.ShowOwned(this);
        }

        private void choixSI_Closed(object sender, System.EventArgs e)
        {
            // A cancelled site choice stops here; on OK, the dialog's CdeClient seeds the new
            // order form.
            if (((System.Windows.Forms.Form)sender).DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                PrepareCde prepareCde = new PrepareCde(((ChoixSiteInternet)sender).CdeClient);
                prepareCde.Closed += new System.EventHandler(prepareCde_Closed);
                prepareCde.ShowOwned(this);
            }
        }

        /// <summary>
        /// Click handler wired to vButtonGerer.
        /// </summary>
        private void vButtonPrepare_Click(object sender, System.EventArgs e)
        {
            if (this.browseCdes.SelectValide())
            {
                ModificationCommande();
            }
        }

        /// <summary>
        /// Same entry point as Gérer, reached by double-clicking a row.
        /// </summary>
        private void browseCdes_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.browseCdes.SelectValide())
            {
                ModificationCommande();
            }
        }

        /// <summary>
        /// Opens the order through its reference field, which SqlChampDeReference sets to
        /// entete.no_si_entcdecli; closing the form refreshes the list.
        /// </summary>
        private void ModificationCommande()
        {
            PrepareCde prepareCde = new PrepareCde(System.Convert.ToString(this.browseCdes.GetChampDeReference(this.browseCdes.Selected)));
            prepareCde.Closed += new System.EventHandler(prepareCde_Closed);
            prepareCde.ShowOwned(this);
        }

        /// <summary>
        /// Refreshes the list however the PrepareCde form was closed.
        /// </summary>
        private void prepareCde_Closed(object sender, System.EventArgs e)
        {
            this.browseCdes.GeneListe();
        }

        /// <summary>
        /// Checks the chosen profile first, then runs the assignment as a Traitment job with that
        /// profile as ContextData.
        /// </summary>
        private void vButtonAffecter_Click(object sender, System.EventArgs e)
        {
            if (!avRechFileProfil.CheckMustExist(true))
            {
                return;
            }
            if (this.browseCdes.SelectValide())
            {
                try
                {
                    Traitment tr = new Traitment();
                    tr.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(affectProfile_TraitmentProc);
                    tr.TraitmentComplete += affectProfile_TraitmentComplete;
                    tr.ContextData = avRechFileProfil.Choix;
                    tr.BeginExecute(this);
                }
                catch (System.Exception ex)
                {
                    // Exceptions thrown while starting the job are logged, not shown to the user.
                    logger.ULog.AppLog.Error(ex);
                }
            }
        }

        /// <summary>
        /// Job body: for each selected order number, loads the order, assigns it to the ContextData
        /// profile, and records it through PrepareCde.RecordCommande.
        /// </summary>
        private void affectProfile_TraitmentProc(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
        {
            string[] no_internes = this.browseCdes.GetSelectedNoInterne();
            foreach (string no_si_entcdecli in no_internes)
            {
                CommandeClient commandeClient = CommandeClient.CreateFromNoCdeClient(
                    Source,
                    LienSGBDM.SGBDM.ListeConnexions,
                    Parametre.CurrentUser.Params,
                    no_si_entcdecli
                );
                if (commandeClient != null)
                {
                    // The profile is loaded again for each order from ContextData converted to
                    // text.
                    commandeClient.AffecteCommandeWithMsg(InfosReaders.InfosProfil.CreateFromNo(Source, LienSGBDM.SGBDM.ListeConnexions, System.Convert.ToString(Source.ContextData)));
                }
                PrepareCde.RecordCommande(null, Source, commandeClient, false);
            }
        }

        /// <summary>
        /// Refreshes only when the job ended without error; a failed run leaves the list as it was.
        /// </summary>
        private void affectProfile_TraitmentComplete(DesignProgress.Traitment Source, System.Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                this.browseCdes.GeneListe();
            }
        }

        private void vButtonTemplateClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Drops the print menu at the button's top-left corner.
        /// </summary>
        private void vButtonEdition_Click(object sender, System.EventArgs e)
        {
            vContextEdition.Show(sender as Control, new System.Drawing.Point(0, 0), LeftRightAlignment.Left);
        }

        /// <summary>
        /// Prints order slips: all selected numbers are put under the single TP_Client key and
        /// passed to ImpressionReservation as a per-type map.
        /// </summary>
        private void menuBC_Click(object sender, System.EventArgs e)
        {
            string[] nos_cdes = this.browseCdes.GetSelectedNoInterne();
            if (nos_cdes.Length > 0)
            {
                System.Collections.Generic.Dictionary<TypeCdeClient, System.Collections.Generic.List<string>> nosByType
                    = new System.Collections.Generic.Dictionary<TypeCdeClient, System.Collections.Generic.List<string>>();
                nosByType.Add(TypeCdeClient.TP_Client, new System.Collections.Generic.List<string>());
                nosByType[TypeCdeClient.TP_Client].AddRange(nos_cdes);
                CustomReports.CustomReportFormater liasse = null;
                // The first delegate builds the document inside a data context; the second runs
                // afterwards and opens the reporter only if a document was produced.
                LienSGBDM.SGBDM.Action(FindForm(),
                    (LienSGBDM.ContexteFrontEnd c) =>
                    {
                        liasse = ImpressionDirect.ParamIDirect.OptionIDirect.PortTicket.ImpressionReservation(c, nosByType);
                    },
                    (Traitment t) =>
                    {
                        if (liasse != null)
                        {
                            LienSGBDM.Impressions.VReporter.LoadPrintEnvAndLaunch(this, (RepGestionBase.ContexteMetier ctx) => { return liasse; });
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Prints the INTERNET_CDE_PREPA report for the selected order numbers, and does nothing
        /// when nothing is selected.
        /// </summary>
        private void menuBP_Click(object sender, System.EventArgs e)
        {
            string[] no_internes = this.browseCdes.GetSelectedNoInterne();
            if (no_internes.Length > 0)
            {
                LienSGBDM.Impressions.VReporter.LoadPrintEnvAndLaunch(this,
                    (RepGestionBase.ContexteMetier ctx) =>
                    {
                        CustomReports.CustomReport cr = new CustomReports.CustomReport(ctx, "INTERNET_CDE_PREPA");
                        return cr.BuildAndRender(ctx, null, null, null, false, no_internes);
                    }
                );
            }
        }

        /// <summary>
        /// Same as menuBP_Click, but with the INTERNET_CDE_PREPA_GLOBAL report.
        /// </summary>
        private void menuBPG_Click(object sender, System.EventArgs e)
        {
            string[] no_internes = this.browseCdes.GetSelectedNoInterne();
            if (no_internes.Length > 0)
            {
                LienSGBDM.Impressions.VReporter.LoadPrintEnvAndLaunch(this,
                    (RepGestionBase.ContexteMetier ctx) =>
                    {
                        CustomReports.CustomReport cr = new CustomReports.CustomReport(ctx, "INTERNET_CDE_PREPA_GLOBAL");
                        return cr.BuildAndRender(ctx, null, null, null, false, no_internes);
                    }
                );
            }
        }

        /// <summary>
        /// Invoices for the selected orders come from CommandeClient.GetFactures; nothing happens
        /// when nothing is selected.
        /// </summary>
        private void menuF_Click(object sender, System.EventArgs e)
        {
            string[] no_internes = this.browseCdes.GetSelectedNoInterne();
            if (no_internes.Length > 0)
            {
                LienSGBDM.Impressions.VReporter.LoadPrintEnvAndLaunch(this,
                    (RepGestionBase.ContexteMetier ctx) =>
                    {
                        return piu_iCatalog.GestionCdes.CommandeClient.GetFactures(ctx, null, no_internes);
                    }
                );
            }
        }

        /// <summary>
        /// After a confirmation whose default answer is No, builds parcels for the selected orders
        /// in a progress job and then offers to open SendColis for them.
        /// </summary>
        private void vButtonAutoColis_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(LoadResources.LoadPack.Translate("Cette fonction va automatiquement créer un colis sur le système pour chaque commande sélectionnée valide et le placer dans l'état d'attente d'expédition. Il ne vous restera plus qu'à préparer réellement chaque colis.\nN'utilisez cette option que si vous êtes certain(e)s qu'aucune quantité ne manque pour la totalité des commandes sélectionnées.\n\nContinuer et composer automatiquement les colis ?"),
                LoadResources.LoadPack.Translate("Attention !"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                // Filled inside the job and read by OnNoError, so both delegates share this one
                // list.
                System.Collections.Generic.List<long> no_colis = new System.Collections.Generic.List<long>();
                string[] no_cdes = this.browseCdes.GetSelectedNoInterne();
                new DesignProgress.Traitment(LoadResources.LoadPack.Translate("Composition automatique des colis en cours")).OnDo(
                    (Traitment t, TemplateObjet.ProgressStats st) =>
                    {
                        LienSGBDM.ContexteFrontEnd ctx = new LienSGBDM.ContexteFrontEnd(t);
                        foreach (CommandeClient cde in CommandeClient.CreateFromNoCdesClient(ctx, no_cdes))
                        {
                            // Only fully paid orders with something left to deliver get a parcel:
                            // ResteAPayer 0 with ResteALivrer 3 qualifies, while ResteAPayer 5 is
                            // skipped.
                            if (cde.ResteAPayer == 0 && cde.ResteALivrer > 0)
                            {
                                piu_iCatalog.GestionCdes.Colis colis = cde.CreationColisAvecQteRestante(true);
                                // An order is saved and its parcel counted only when the new
                                // parcel holds some quantity.
                                if (colis.ColisQte > 0)
                                {
                                    cde.Sauvegarde(ctx);
                                    no_colis.Add(System.Convert.ToInt64(colis.NoColis));
                                }
                            }
                        }
                    }
                ).OnNoError(
                    (Traitment t) =>
                    {
                        // Refreshes first, so the list shows the new states before any message
                        // appears.
                        this.browseCdes.GeneListe();
                        if (no_colis.Count == 0)
                        {
                            MessageBox.Show(LoadResources.LoadPack.Translate("Aucun colis n'a été créé car aucune commande sélectionnée n'est valide pour expédition."),
                                LoadResources.LoadPack.Translate("Oh non !"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            if (MessageBox.Show(LoadResources.LoadPack.StringFormat("Le système a créé {0} colis. Souhaitez-vous ouvrir la fenêtre de gestion de colis pour procéder à leur expédition ?", no_colis.Count),
                                LoadResources.LoadPack.Translate("Colis créé(s)"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                // Opens parcel shipping for exactly the parcel numbers created in
                                // this run.
                                new SendColis(no_colis).ShowOwned(this);
                            }
                        }
                    }
                ).Execute();
            }
        }

        /// <summary>
        /// Releases the components container, which owns imageListCde.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires all controls; the grid starts on the "A traiter" page, and the
        /// constructor's ManageCondition then replaces the default typecommande = 0 filter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListeCdeInternet));
            this.browseCdes = new Browse.Browse();
            this.bColCdeNoCde = new BrowseColumnHeader();
            this.bColCdeIPS2NoCde = new BrowseColumnHeader();
            this.bColCdeSite = new BrowseColumnHeader();
            this.bColCdeClient = new BrowseColumnHeader();
            this.bColCdeEmail = new BrowseColumnHeader();
            this.bColCdeDateCde = new BrowseColumnHeader();
            this.bColCdeEtatCde = new BrowseColumnHeader();
            this.bColCdeRemise = new BrowseColumnHeader();
            this.bColCdeFdP = new BrowseColumnHeader();
            this.bColCdeTotalTTC = new BrowseColumnHeader();
            this.bColCdeProfil = new BrowseColumnHeader();
            this.bTag = new BrowseColumnHeader();
            this.imageListCde = new System.Windows.Forms.ImageList(this.components);
            this.bStyleEmpty = new Listes.BStyle();
            this.bStyleCanceled = new Listes.BStyle();
            this.bStylePrepa = new Listes.BStyle();
            this.bStyleOk = new Listes.BStyle();
            this.bStyleNew = new Listes.BStyle();
            this.bStylePaiement = new Listes.BStyle();
            this.vButtonGerer = new VegaControl.VButton();
            this.vTabControlCdes = new VegaControl.VTabControl();
            this.vTabPageAtraiter = new VegaControl.VTabPage();
            this.vTabPageAttentePaiement = new VegaControl.VTabPage();
            this.vTabPagePartiellementEnvoyee = new VegaControl.VTabPage();
            this.vTabPageEnPrepa = new VegaControl.VTabPage();
            this.vTabPageAnnulees = new VegaControl.VTabPage();
            this.vTabPageFinie = new VegaControl.VTabPage();
            this.vTabPageToutes = new VegaControl.VTabPage();
            this.vButtonTemplateCreer = new VegaControl.Templates.VButtonTemplate();
            this.vButtonAffecter = new VegaControl.VButton();
            this.avRechFileProfil = new AvTextBox.AvRechFile();
            this.vButtonTemplateClose = new VegaControl.Templates.VButtonTemplate();
            this.vButtonEdition = new VegaControl.VButton();
            this.vContextEdition = new VegaControl.VContextMenu();
            this.menuBC = new System.Windows.Forms.MenuItem();
            this.menuBP = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuBPG = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuF = new System.Windows.Forms.MenuItem();
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vButtonAutoColis = new VegaControl.VButton();
            this.vLabel3 = new VegaControl.VLabel();
            this.vTabControlCdes.SuspendLayout();
            this.vTabPageAtraiter.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseCdes
            // 
            this.browseCdes.ActiveLecture = false;
            this.browseCdes.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseCdes.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseCdes.BClone = null;
            this.browseCdes.BCreer = null;
            this.browseCdes.BLien = null;
            this.browseCdes.BModifier = null;
            this.browseCdes.BSelect = null;
            this.browseCdes.BSupprimer = null;
            this.browseCdes.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseCdes.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseCdes.ColorGrille = System.Drawing.Color.LightGray;
            this.browseCdes.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.browseCdes.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseCdes.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.browseCdes.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseCdes.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColCdeNoCde,
            this.bColCdeIPS2NoCde,
            this.bColCdeSite,
            this.bColCdeClient,
            this.bColCdeEmail,
            this.bColCdeDateCde,
            this.bColCdeEtatCde,
            this.bColCdeRemise,
            this.bColCdeFdP,
            this.bColCdeTotalTTC,
            this.bColCdeProfil,
            this.bTag});
            this.browseCdes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseCdes.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseCdes.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseCdes.GuidBrowse = "{4594A04F-4493-41B2-B62B-BD4C74508DCF}";
            this.browseCdes.LinkedTabForms = null;
            this.browseCdes.Location = new System.Drawing.Point(3, 3);
            this.browseCdes.Metro = false;
            this.browseCdes.MultiSelect = true;
            this.browseCdes.Name = "browseCdes";
            this.browseCdes.SelectNiveauTree = 0;
            this.browseCdes.Size = new System.Drawing.Size(788, 311);
            this.browseCdes.SmallImageList = this.imageListCde;
            this.browseCdes.SqlAddColSelect = "COALESCE(entete.no_profil,'0')";
            this.browseCdes.SqlAddTable = resources.GetString("browseCdes.SqlAddTable");
            this.browseCdes.SqlAddWhere = "entete.typecommande = 0";
            this.browseCdes.SqlChampDeReference = "entete.no_si_entcdecli";
            this.browseCdes.SQLLien = "";
            this.browseCdes.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyleEmpty,
            this.bStyleCanceled,
            this.bStylePrepa,
            this.bStyleOk,
            this.bStyleNew,
            this.bStylePaiement});
            this.browseCdes.SupportLocalization = false;
            this.browseCdes.TabIndex = 0;
            this.browseCdes.TailleHeader = 20;
            this.browseCdes.Tailleligne = 18;
            this.browseCdes.TailleSupHeader = 20;
            this.browseCdes.Text = "browse1";
            this.vToolTip.SetToolTip(this.browseCdes, "");
            this.browseCdes.TreeColumn = null;
            this.browseCdes.TypeFormSaisie = "";
            this.browseCdes.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browseCdes_SelectedIndexChanged);
            this.browseCdes.DoubleClick += new System.EventHandler(this.browseCdes_DoubleClick);
            // 
            // bColCdeNoCde
            // 
            this.bColCdeNoCde.AutoGt = true;
            this.bColCdeNoCde.ChampSQL = "entete.no_si_entcdecli, entete.code_ent, entete.date_cde, entete.typecommande, en" +
    "tete.no_external";
            this.bColCdeNoCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeNoCde.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeNoCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeNoCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeNoCde.FormatChamp = RepCommon.ColumnCasing.TP_CASE_UPPERANDLOWER;
            this.bColCdeNoCde.IconPackImg = null;
            this.bColCdeNoCde.ListView = this.browseCdes;
            this.bColCdeNoCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeNoCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeNoCde.Text = "Numéro";
            this.bColCdeNoCde.Width = 70;
            // 
            // bColCdeIPS2NoCde
            // 
            this.bColCdeIPS2NoCde.AutoGt = true;
            this.bColCdeIPS2NoCde.ChampSQL = "entete.no_si_entcdecli";
            this.bColCdeIPS2NoCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeIPS2NoCde.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeIPS2NoCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeIPS2NoCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeIPS2NoCde.FormatChamp = RepCommon.ColumnCasing.TP_CASE_UPPERANDLOWER;
            this.bColCdeIPS2NoCde.IconPackImg = null;
            this.bColCdeIPS2NoCde.ListView = this.browseCdes;
            this.bColCdeIPS2NoCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeIPS2NoCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeIPS2NoCde.Text = "N° IPSv2";
            this.bColCdeIPS2NoCde.Width = 70;
            // 
            // bColCdeSite
            // 
            this.bColCdeSite.AutoGt = true;
            this.bColCdeSite.ChampSQL = "site.libelle";
            this.bColCdeSite.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeSite.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeSite.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeSite.FormatChamp = RepCommon.ColumnCasing.TP_CASE_UPPER;
            this.bColCdeSite.IconPackImg = null;
            this.bColCdeSite.ListView = this.browseCdes;
            this.bColCdeSite.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeSite.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeSite.Text = "Site Internet";
            this.bColCdeSite.Width = 90;
            // 
            // bColCdeClient
            // 
            this.bColCdeClient.AutoGt = true;
            this.bColCdeClient.ChampSQL = "membre.nom";
            this.bColCdeClient.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeClient.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeClient.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeClient.FormatChamp = RepCommon.ColumnCasing.TP_CASE_CAPITAL;
            this.bColCdeClient.IconPackImg = null;
            this.bColCdeClient.ListView = this.browseCdes;
            this.bColCdeClient.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeClient.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeClient.Text = "Client";
            this.bColCdeClient.Width = 90;
            // 
            // bColCdeEmail
            // 
            this.bColCdeEmail.AutoGt = true;
            this.bColCdeEmail.ChampSQL = "membre.mail";
            this.bColCdeEmail.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeEmail.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeEmail.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeEmail.FormatChamp = RepCommon.ColumnCasing.NONE;
            this.bColCdeEmail.IconPackImg = null;
            this.bColCdeEmail.ListView = this.browseCdes;
            this.bColCdeEmail.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeEmail.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeEmail.Text = "Adresse email";
            this.bColCdeEmail.Width = 100;
            // 
            // bColCdeDateCde
            // 
            this.bColCdeDateCde.AutoGt = true;
            this.bColCdeDateCde.ChampSQL = "UPPER(entete.date_cde)";
            this.bColCdeDateCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeDateCde.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeDateCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeDateCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeDateCde.FormatChamp = RepCommon.ColumnCasing.TP_CASE_DATETIME_LONG;
            this.bColCdeDateCde.IconPackImg = null;
            this.bColCdeDateCde.ListView = this.browseCdes;
            this.bColCdeDateCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeDateCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeDateCde.Text = "Date de commande";
            this.bColCdeDateCde.Width = 90;
            // 
            // bColCdeEtatCde
            // 
            this.bColCdeEtatCde.AutoGt = true;
            this.bColCdeEtatCde.ChampSQL = "entete.etat";
            this.bColCdeEtatCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeEtatCde.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeEtatCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeEtatCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeEtatCde.FormatChamp = RepCommon.ColumnCasing.TP_CASE_UPPERANDLOWER;
            this.bColCdeEtatCde.IconPackImg = null;
            this.bColCdeEtatCde.ImageIndex = 0;
            this.bColCdeEtatCde.ListView = this.browseCdes;
            this.bColCdeEtatCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeEtatCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeEtatCde.Text = "Etat";
            this.bColCdeEtatCde.Width = 50;
            // 
            // bColCdeRemise
            // 
            this.bColCdeRemise.AutoGt = true;
            this.bColCdeRemise.ChampSQL = "entete.remise_client";
            this.bColCdeRemise.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeRemise.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeRemise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeRemise.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeRemise.FormatChamp = RepCommon.ColumnCasing.TP_CASE_STRINGANDNUM;
            this.bColCdeRemise.IconPackImg = null;
            this.bColCdeRemise.ListView = this.browseCdes;
            this.bColCdeRemise.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeRemise.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeRemise.Text = "Remise client";
            this.bColCdeRemise.Width = 70;
            // 
            // bColCdeFdP
            // 
            this.bColCdeFdP.AutoGt = true;
            this.bColCdeFdP.ChampSQL = "entete.frais_de_port";
            this.bColCdeFdP.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeFdP.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeFdP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeFdP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeFdP.FormatChamp = RepCommon.ColumnCasing.TP_CASE_STRINGANDNUM;
            this.bColCdeFdP.IconPackImg = null;
            this.bColCdeFdP.ListView = this.browseCdes;
            this.bColCdeFdP.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeFdP.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeFdP.Text = "Frais de port";
            this.bColCdeFdP.Width = 70;
            // 
            // bColCdeTotalTTC
            // 
            this.bColCdeTotalTTC.AutoGt = true;
            this.bColCdeTotalTTC.ChampSQL = "entete.totalttc - entete.remise_client + entete.frais_de_port";
            this.bColCdeTotalTTC.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeTotalTTC.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeTotalTTC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeTotalTTC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeTotalTTC.FormatChamp = RepCommon.ColumnCasing.TP_CASE_STRINGANDNUM;
            this.bColCdeTotalTTC.IconPackImg = null;
            this.bColCdeTotalTTC.ListView = this.browseCdes;
            this.bColCdeTotalTTC.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeTotalTTC.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeTotalTTC.Text = "Total TTC";
            this.bColCdeTotalTTC.Width = 70;
            // 
            // bColCdeProfil
            // 
            this.bColCdeProfil.AutoGt = true;
            this.bColCdeProfil.ChampSQL = "p.utilisateur";
            this.bColCdeProfil.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeProfil.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeProfil.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeProfil.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeProfil.FormatChamp = RepCommon.ColumnCasing.TP_CASE_UPPER;
            this.bColCdeProfil.IconPackImg = null;
            this.bColCdeProfil.ListView = this.browseCdes;
            this.bColCdeProfil.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeProfil.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeProfil.Text = "Préparateur";
            this.bColCdeProfil.Width = 90;
            // 
            // bTag
            // 
            this.bTag.AutoGt = true;
            this.bTag.ChampSQL = "entete.tag";
            this.bTag.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTag.ColForeColor = System.Drawing.Color.Black;
            this.bTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTag.FormatChamp = RepCommon.ColumnCasing.TP_CASE_LOWER;
            this.bTag.IconPackImg = null;
            this.bTag.ListView = this.browseCdes;
            this.bTag.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTag.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTag.Text = "Tag";
            // 
            // imageListCde
            // 
            this.imageListCde.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListCde.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListCde.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bStyleEmpty
            // 
            this.bStyleEmpty.BackColor = System.Drawing.Color.White;
            this.bStyleEmpty.CadreColor = System.Drawing.Color.Black;
            this.bStyleEmpty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleEmpty.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleEmpty.IconPackImg = null;
            this.bStyleEmpty.IconSize = 32;
            this.bStyleEmpty.ImageIndex = 5;
            this.bStyleEmpty.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleEmpty.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleEmpty.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleCanceled
            // 
            this.bStyleCanceled.BackColor = System.Drawing.Color.White;
            this.bStyleCanceled.CadreColor = System.Drawing.Color.Black;
            this.bStyleCanceled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCanceled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleCanceled.IconPackImg = null;
            this.bStyleCanceled.IconSize = 32;
            this.bStyleCanceled.ImageIndex = 0;
            this.bStyleCanceled.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleCanceled.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCanceled.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStylePrepa
            // 
            this.bStylePrepa.BackColor = System.Drawing.Color.White;
            this.bStylePrepa.CadreColor = System.Drawing.Color.Black;
            this.bStylePrepa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStylePrepa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStylePrepa.IconPackImg = null;
            this.bStylePrepa.IconSize = 32;
            this.bStylePrepa.ImageIndex = 1;
            this.bStylePrepa.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStylePrepa.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStylePrepa.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleOk
            // 
            this.bStyleOk.BackColor = System.Drawing.Color.White;
            this.bStyleOk.CadreColor = System.Drawing.Color.Black;
            this.bStyleOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleOk.IconPackImg = null;
            this.bStyleOk.IconSize = 32;
            this.bStyleOk.ImageIndex = 2;
            this.bStyleOk.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleOk.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleOk.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleNew
            // 
            this.bStyleNew.BackColor = System.Drawing.Color.White;
            this.bStyleNew.CadreColor = System.Drawing.Color.Black;
            this.bStyleNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleNew.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleNew.IconPackImg = null;
            this.bStyleNew.IconSize = 32;
            this.bStyleNew.ImageIndex = 3;
            this.bStyleNew.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleNew.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleNew.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStylePaiement
            // 
            this.bStylePaiement.BackColor = System.Drawing.Color.White;
            this.bStylePaiement.CadreColor = System.Drawing.Color.Black;
            this.bStylePaiement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStylePaiement.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStylePaiement.IconPackImg = null;
            this.bStylePaiement.IconSize = 32;
            this.bStylePaiement.ImageIndex = 4;
            this.bStylePaiement.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStylePaiement.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStylePaiement.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vButtonGerer
            // 
            this.vButtonGerer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonGerer.IconSize = 32;
            this.vButtonGerer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonGerer.ImageFromIconPack = "Modifier";
            this.vButtonGerer.Location = new System.Drawing.Point(94, 362);
            this.vButtonGerer.MultiLineLabel = true;
            this.vButtonGerer.Name = "vButtonGerer";
            this.vButtonGerer.Size = new System.Drawing.Size(75, 23);
            this.vButtonGerer.TabIndex = 2;
            this.vButtonGerer.Text = "&Gérer";
            this.vToolTip.SetToolTip(this.vButtonGerer, "");
            this.vButtonGerer.UseVisualStyleBackColor = true;
            this.vButtonGerer.Click += new System.EventHandler(this.vButtonPrepare_Click);
            // 
            // vTabControlCdes
            // 
            this.vTabControlCdes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControlCdes.Controls.Add(this.vTabPageAtraiter);
            this.vTabControlCdes.Controls.Add(this.vTabPageAttentePaiement);
            this.vTabControlCdes.Controls.Add(this.vTabPagePartiellementEnvoyee);
            this.vTabControlCdes.Controls.Add(this.vTabPageEnPrepa);
            this.vTabControlCdes.Controls.Add(this.vTabPageAnnulees);
            this.vTabControlCdes.Controls.Add(this.vTabPageFinie);
            this.vTabControlCdes.Controls.Add(this.vTabPageToutes);
            this.vTabControlCdes.Location = new System.Drawing.Point(12, 12);
            this.vTabControlCdes.Name = "vTabControlCdes";
            this.vTabControlCdes.SelectedIndex = 0;
            this.vTabControlCdes.Size = new System.Drawing.Size(802, 343);
            this.vTabControlCdes.TabIndex = 5;
            this.vToolTip.SetToolTip(this.vTabControlCdes, "");
            this.vTabControlCdes.SelectedIndexChanged += new System.EventHandler(this.vTabControlCdes_SelectedIndexChanged);
            // 
            // vTabPageAtraiter
            // 
            this.vTabPageAtraiter.Controls.Add(this.browseCdes);
            this.vTabPageAtraiter.Location = new System.Drawing.Point(4, 22);
            this.vTabPageAtraiter.Name = "vTabPageAtraiter";
            this.vTabPageAtraiter.Padding = new System.Windows.Forms.Padding(3);
            this.vTabPageAtraiter.Size = new System.Drawing.Size(794, 317);
            this.vTabPageAtraiter.TabIndex = 0;
            this.vTabPageAtraiter.Text = "A traiter";
            this.vToolTip.SetToolTip(this.vTabPageAtraiter, "");
            this.vTabPageAtraiter.UseVisualStyleBackColor = true;
            // 
            // vTabPageAttentePaiement
            // 
            this.vTabPageAttentePaiement.Location = new System.Drawing.Point(4, 22);
            this.vTabPageAttentePaiement.Name = "vTabPageAttentePaiement";
            this.vTabPageAttentePaiement.Size = new System.Drawing.Size(794, 317);
            this.vTabPageAttentePaiement.TabIndex = 4;
            this.vTabPageAttentePaiement.Text = "Attente paiement";
            this.vToolTip.SetToolTip(this.vTabPageAttentePaiement, "");
            // 
            // vTabPagePartiellementEnvoyee
            // 
            this.vTabPagePartiellementEnvoyee.Location = new System.Drawing.Point(4, 22);
            this.vTabPagePartiellementEnvoyee.Name = "vTabPagePartiellementEnvoyee";
            this.vTabPagePartiellementEnvoyee.Size = new System.Drawing.Size(794, 317);
            this.vTabPagePartiellementEnvoyee.TabIndex = 5;
            this.vTabPagePartiellementEnvoyee.Text = "A terminer";
            this.vToolTip.SetToolTip(this.vTabPagePartiellementEnvoyee, "");
            // 
            // vTabPageEnPrepa
            // 
            this.vTabPageEnPrepa.Location = new System.Drawing.Point(4, 22);
            this.vTabPageEnPrepa.Name = "vTabPageEnPrepa";
            this.vTabPageEnPrepa.Size = new System.Drawing.Size(794, 317);
            this.vTabPageEnPrepa.TabIndex = 6;
            this.vTabPageEnPrepa.Text = "En préparation...";
            this.vToolTip.SetToolTip(this.vTabPageEnPrepa, "");
            // 
            // vTabPageAnnulees
            // 
            this.vTabPageAnnulees.Location = new System.Drawing.Point(4, 22);
            this.vTabPageAnnulees.Name = "vTabPageAnnulees";
            this.vTabPageAnnulees.Size = new System.Drawing.Size(794, 317);
            this.vTabPageAnnulees.TabIndex = 2;
            this.vTabPageAnnulees.Text = "Annulées";
            this.vToolTip.SetToolTip(this.vTabPageAnnulees, "");
            // 
            // vTabPageFinie
            // 
            this.vTabPageFinie.Location = new System.Drawing.Point(4, 22);
            this.vTabPageFinie.Name = "vTabPageFinie";
            this.vTabPageFinie.Size = new System.Drawing.Size(794, 317);
            this.vTabPageFinie.TabIndex = 7;
            this.vTabPageFinie.Text = "Finies avec succès";
            this.vToolTip.SetToolTip(this.vTabPageFinie, "");
            // 
            // vTabPageToutes
            // 
            this.vTabPageToutes.Location = new System.Drawing.Point(4, 22);
            this.vTabPageToutes.Name = "vTabPageToutes";
            this.vTabPageToutes.Size = new System.Drawing.Size(794, 317);
            this.vTabPageToutes.TabIndex = 3;
            this.vTabPageToutes.Text = "Toutes";
            this.vToolTip.SetToolTip(this.vTabPageToutes, "");
            // 
            // vButtonTemplateCreer
            // 
            this.vButtonTemplateCreer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.TP_ButtonCreateCopieStandard;
            this.vButtonTemplateCreer.Location = new System.Drawing.Point(13, 362);
            this.vButtonTemplateCreer.Name = "vButtonTemplateCreer";
            this.vButtonTemplateCreer.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vButtonTemplateCreer, "Crée un nouvel enregistrement");
            this.vButtonTemplateCreer.UseVisualStyleBackColor = true;
            this.vButtonTemplateCreer.Click += new System.EventHandler(this.vButtonTemplateCreer_Click);
            // 
            // vButtonAffecter
            // 
            this.vButtonAffecter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonAffecter.IconSize = 32;
            this.vButtonAffecter.ImageFromIconPack = null;
            this.vButtonAffecter.Location = new System.Drawing.Point(411, 363);
            this.vButtonAffecter.MultiLineLabel = true;
            this.vButtonAffecter.Name = "vButtonAffecter";
            this.vButtonAffecter.Size = new System.Drawing.Size(64, 23);
            this.vButtonAffecter.TabIndex = 8;
            this.vButtonAffecter.Text = "Affecter";
            this.vToolTip.SetToolTip(this.vButtonAffecter, "Affecter la commande au profil sélectionné");
            this.vButtonAffecter.UseVisualStyleBackColor = true;
            this.vButtonAffecter.Click += new System.EventHandler(this.vButtonAffecter_Click);
            // 
            // avRechFileProfil
            // 
            this.avRechFileProfil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.avRechFileProfil.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileProfil.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileProfil.IgnoreRef = "";
            this.avRechFileProfil.Location = new System.Drawing.Point(284, 364);
            this.avRechFileProfil.Name = "avRechFileProfil";
            this.avRechFileProfil.Size = new System.Drawing.Size(121, 21);
            this.avRechFileProfil.TabIndex = 9;
            this.avRechFileProfil.TableToUse = AvTextBox.AvRechFile.table.TTPROFIL;
            this.vToolTip.SetToolTip(this.avRechFileProfil, "");
            // 
            // vButtonTemplateClose
            // 
            this.vButtonTemplateClose.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.TP_ButtonCancel;
            this.vButtonTemplateClose.Location = new System.Drawing.Point(739, 361);
            this.vButtonTemplateClose.Name = "vButtonTemplateClose";
            this.vButtonTemplateClose.TabIndex = 11;
            this.vToolTip.SetToolTip(this.vButtonTemplateClose, "Ferme la fenêtre");
            this.vButtonTemplateClose.UseVisualStyleBackColor = true;
            this.vButtonTemplateClose.Click += new System.EventHandler(this.vButtonTemplateClose_Click);
            // 
            // vButtonEdition
            // 
            this.vButtonEdition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonEdition.IconSize = 32;
            this.vButtonEdition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonEdition.ImageFromIconPack = "imprimer";
            this.vButtonEdition.Location = new System.Drawing.Point(189, 362);
            this.vButtonEdition.MultiLineLabel = true;
            this.vButtonEdition.Name = "vButtonEdition";
            this.vButtonEdition.Size = new System.Drawing.Size(70, 23);
            this.vButtonEdition.TabIndex = 12;
            this.vButtonEdition.Text = "&Edition";
            this.vToolTip.SetToolTip(this.vButtonEdition, "");
            this.vButtonEdition.UseVisualStyleBackColor = true;
            this.vButtonEdition.Click += new System.EventHandler(this.vButtonEdition_Click);
            // 
            // vContextEdition
            // 
            this.vContextEdition.ColorBar = System.Drawing.SystemColors.Highlight;
            this.vContextEdition.IconMenu = null;
            this.vContextEdition.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuBC,
            this.menuBP,
            this.menuItem3,
            this.menuBPG,
            this.menuItem5,
            this.menuF});
            // 
            // menuBC
            // 
            this.menuBC.Index = 0;
            this.menuBC.Text = "Bon(s) de commande";
            this.menuBC.Click += new System.EventHandler(this.menuBC_Click);
            // 
            // menuBP
            // 
            this.menuBP.Index = 1;
            this.menuBP.Text = "Bon(s) de préparation";
            this.menuBP.Click += new System.EventHandler(this.menuBP_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // menuBPG
            // 
            this.menuBPG.Index = 3;
            this.menuBPG.Text = "Bon de préparation globalisé";
            this.menuBPG.Click += new System.EventHandler(this.menuBPG_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 4;
            this.menuItem5.Text = "-";
            // 
            // menuF
            // 
            this.menuF.Index = 5;
            this.menuF.Text = "Facture(s)";
            this.menuF.Click += new System.EventHandler(this.menuF_Click);
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vLabel1.AutoSize = true;
            this.vLabel1.ColorFix = true;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.vLabel1.Location = new System.Drawing.Point(175, 367);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(9, 13);
            this.vLabel1.TabIndex = 13;
            this.vLabel1.Text = "|";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vLabel2
            // 
            this.vLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vLabel2.AutoSize = true;
            this.vLabel2.ColorFix = true;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.vLabel2.Location = new System.Drawing.Point(265, 367);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(9, 13);
            this.vLabel2.TabIndex = 14;
            this.vLabel2.Text = "|";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vButtonAutoColis
            // 
            this.vButtonAutoColis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonAutoColis.IconSize = 32;
            this.vButtonAutoColis.ImageFromIconPack = null;
            this.vButtonAutoColis.Location = new System.Drawing.Point(496, 363);
            this.vButtonAutoColis.MultiLineLabel = false;
            this.vButtonAutoColis.Name = "vButtonAutoColis";
            this.vButtonAutoColis.Size = new System.Drawing.Size(75, 23);
            this.vButtonAutoColis.TabIndex = 15;
            this.vButtonAutoColis.Text = "Colis auto.";
            this.vToolTip.SetToolTip(this.vButtonAutoColis, "");
            this.vButtonAutoColis.UseVisualStyleBackColor = true;
            this.vButtonAutoColis.Click += new System.EventHandler(this.vButtonAutoColis_Click);
            // 
            // vLabel3
            // 
            this.vLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vLabel3.AutoSize = true;
            this.vLabel3.ColorFix = true;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.vLabel3.Location = new System.Drawing.Point(481, 367);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(9, 13);
            this.vLabel3.TabIndex = 16;
            this.vLabel3.Text = "|";
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // ListeCdeInternet
            // 
            this.AcceptButton = this.vButtonGerer;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vButtonTemplateClose;
            this.ClientSize = new System.Drawing.Size(826, 397);
            this.Controls.Add(this.vLabel3);
            this.Controls.Add(this.vButtonAutoColis);
            this.Controls.Add(this.vLabel2);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.vButtonEdition);
            this.Controls.Add(this.vButtonTemplateClose);
            this.Controls.Add(this.avRechFileProfil);
            this.Controls.Add(this.vButtonAffecter);
            this.Controls.Add(this.vButtonTemplateCreer);
            this.Controls.Add(this.vTabControlCdes);
            this.Controls.Add(this.vButtonGerer);
            this.MinimumSize = new System.Drawing.Size(703, 431);
            this.Name = "ListeCdeInternet";
            this.Text = "Gestion des commandes client";
            this.vToolTip.SetToolTip(this, "");
            this.vTabControlCdes.ResumeLayout(false);
            this.vTabPageAtraiter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
