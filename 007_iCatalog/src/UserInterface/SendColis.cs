/*
 * Shows the parcels (Colis) of customer orders in one list and runs the shipping actions on the
 * rows the user selects. Two tabs share that list and change its SQL filter: parcels still to
 * send, or all parcels. Sending and label printing take the parcel numbers from the selected rows
 * and pass them to ActionColis. ActionColis loads the parcels, gets their transport labels and
 * confirms sending inside a Traitment, then prints labels and optional invoices when it ends. The
 * reception menu reloads each selected row's order, marks its parcel received or not received,
 * saves the order and refreshes the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AvForm;
using AvForm.FormFlottante;
using Browse;
using CronDesigner.PreparationImpression;
using DesignProgress;
using piu_iCatalog.GestionCdes;
using ralrifen_iCatalog.TransportIntegration;
using ralrifen_iCatalog.TransportIntegration.WebserviceColissimo;
using ICSharpCode.SharpZipLib.Zip;
using Listes;
using LoadResources;
using LienSGBDM;
using LienSGBDM.Impressions;
using static logger.ULog;
using ManagedReports.Elements;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using RepGestionBase;
using RepGestionSQL;
using RepCommon;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using VegaControl;
using VegaControl.Templates;
using VReport.Formaters;
using Zen.Barcode;


namespace iCatalog.UserInterface
{
    public class SendColis : VForm
    {
        /// <summary>
        /// A single list instance serves both tabs and is moved between them on tab change.
        /// Handlers read a row's data[0] as an object[] whose first element is the order number,
        /// data[1] as the parcel ID typed by the user, and data[6] as the parcel number.
        /// </summary>
        Browse.Browse browseColis;
        VegaControl.VGroupBox vGroupBoxListeColis;
        Browse.BrowseColumnHeader bColumnColisIdColis;
        Browse.BrowseColumnHeader bColumnColisPreparateur;
        Browse.BrowseColumnHeader bColumnColisDateEnvoi;
        Browse.BrowseColumnHeader bColumnColisDateRec;
        Browse.BrowseColumnHeader bColumnColisTransporteur;
        VegaControl.VButton vButtonEnvoyer;
        VegaControl.Templates.VButtonTemplate vButtonFermer;
        VegaControl.VLabel vLabelIdColis;
        VegaControl.VTextBox vTextBoxIdColis;
        VegaControl.VTabControl vTabControl1;
        VegaControl.VTabPage tabPage1;
        VegaControl.VTabPage tabPage2;
        VegaControl.VButton vButtonBL;
        VegaControl.VButton vButtonBonCde;
        VegaControl.VButton vButtonFacture;
        VegaControl.VButton vButtonEtiquette;
        Browse.BrowseColumnHeader bColumnColisNoCde;
        VegaControl.VButton vButtonReception;
        private VegaControl.VContextMenu vContextMenuReceptionColis;
        private VegaControl.VMenuItem vMenuItemColisRecu;
        private VegaControl.VMenuItem vMenuItemColisNonRecu;
        private System.ComponentModel.IContainer components;

        public SendColis()
        {
            // The two reception menu items are wired here rather than in InitializeComponent. The
            // order-number column has FormatChamp set to Procedure, and procStyle supplies the
            // text formatter it uses.
            InitializeComponent();
            vMenuItemColisRecu.Click += vMenuItemColisRecu_Click;
            vMenuItemColisNonRecu.Click += vMenuItemColisNonRecu_Click;

            bColumnColisNoCde.procStyle = FormatCdeNo;
        }

        /// <summary>
        /// The args follow the column's ChampSQL order: no_si_entcdecli, code_ent, date_cde,
        /// typecommande, no_external. A null or DBNull no_external becomes "0" and a null or DBNull
        /// code_ent becomes 0. For example, {"123", DBNull, date, type, DBNull} gives
        /// FormatNoCde("123", "0", 0, date, type). With one argument or none the cell shows "?".
        /// </summary>
        private string FormatCdeNo(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] args)
        {
            if (args.Length > 1)
            {
                return CommandeClient.FormatNoCde(args[0].ToString(),
                    args[4] == null || args[4] == DBNull.Value ? "0" : args[4].ToString(),
                    args[1] == null || args[1] == DBNull.Value ? 0 : (long)args[1],
                    (DateTime)args[2],
                    (TypeCdeClient)args[3]);
            }
            return "?";
        }

        /// <summary>
        /// Pre-checks the given parcel numbers once the list has been built; a null or empty list
        /// adds no handler.
        /// </summary>
        public SendColis(List<long> colisPreselectionne)
            : this()
        {
            if (colisPreselectionne != null)
            {
                long[] colis = colisPreselectionne.ToArray();
                if (colis != null && colis.Length > 0)
                {
                    // The list is built asynchronously, so checking must wait for
                    // ApresConstructionListe. IndexReference matches on the reference field
                    // c.no_si_colis, and numbers with no visible row return a negative index and
                    // are skipped.
                    browseColis.ApresConstructionListe += delegate(object s, EventBrowseArgs e)
                    {
                        if (colis != null && colis.Length > 0)
                        {
                            foreach (long param in colis)
                            {
                                int idx = browseColis.IndexReference(param.ToString());
                                if (idx >= 0)
                                {
                                    browseColis.AddMultiCheck(idx);
                                }
                            }
                            // Clearing the captured array makes later rebuilds, such as after a
                            // tab change or a refresh, leave the user's own checks alone.
                            colis = null;
                        }
                    };
                }
            }
        }

        private void vButtonReception_Click(object sender, EventArgs e)
        {
            // The Reçu / Non Reçu menu opens only when the list reports a valid selection.
            if (browseColis.SelectValide())
            {
                vContextMenuReceptionColis.Show(vButtonReception, new Point(0, 0));
            }
        }

        private void vMenuItemColisNonRecu_Click(object sender, EventArgs e)
        {
            // The work runs through a Traitment and the list refreshes only when it ends without
            // error. Exceptions thrown while starting it are logged, not shown.
            try
            {
                Traitment trt = new Traitment();
                trt.TraitmentProc += nonReceivedColis_TraitmentProc;
                trt.OnNoError(delegate
                {
                    browseColis.GeneListe();
                });
                trt.BeginExecute(this);
            }
            catch (Exception ex)
            {
                AppLog.Error(ex);
            }
        }

        private void vMenuItemColisRecu_Click(object sender, EventArgs e)
        {
            try
            {
                Traitment trt = new Traitment();
                trt.TraitmentProc += receivedColis_TraitmentProc;
                trt.OnNoError(delegate
                {
                    browseColis.GeneListe();
                });
                trt.BeginExecute(this);
            }
            catch (Exception ex)
            {
                AppLog.Error(ex);
            }
        }

        /// <summary>
        /// Every checked row reloads its order from the order number, finds the parcel by its
        /// number, confirms reception and saves the order. Two rows of the same order therefore
        /// load and save that order twice, one after the other.
        /// </summary>
        private void receivedColis_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            foreach (BListViewItem item in browseColis.GetMultiSelect())
            {
                object[] obj = (object[])item.data[0].donnee;
                string noCde = Convert.ToString(obj[0]);
                string noColis = Convert.ToString(item.data[6].donnee);
                CommandeClient cde = CommandeClient.CreateFromNoCdeClient(Source, SGBDM.ListeConnexions, Parametre.CurrentUser.Params, noCde);
                cde.FindColisByNo(noColis).ConfirmationReception();

                PrepareCde.RecordCommande(null, Source, cde, false);
            }
        }


        /// <summary>
        /// Mirror of receivedColis_TraitmentProc that calls ConfirmationNonReception instead.
        /// </summary>
        private void nonReceivedColis_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            foreach (BListViewItem item in browseColis.GetMultiSelect())
            {
                object[] obj = (object[])item.data[0].donnee;
                string noCde = Convert.ToString(obj[0]);
                string noColis = Convert.ToString(item.data[6].donnee);
                CommandeClient cde = CommandeClient.CreateFromNoCdeClient(Source, SGBDM.ListeConnexions, Parametre.CurrentUser.Params, noCde);
                cde.FindColisByNo(noColis).ConfirmationNonReception();

                PrepareCde.RecordCommande(null, Source, cde, false);
            }

        }

        /// <summary>
        /// The list is moved onto the newly selected tab before it is refreshed. Tab 0 keeps
        /// parcels with no send date whose delivered quantity sums to more than 0. Tab 1 removes
        /// the filter and disables Envoyer until a row selection enables it again.
        /// </summary>
        private void vTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            vTabControl1.SelectedTab.Controls.Add(browseColis);
            switch (vTabControl1.SelectedIndex)
            {
                //A envoyer
                case 0:
                    browseColis.SqlAddWhere = "c.date_envoi is null AND (SELECT SUM(qte_liv) FROM si_colisdet WHERE no_si_colis = c.no_si_colis) > 0";
                    vButtonEnvoyer.Enabled = true;
                    break;

                //Tous
                case 1:
                    browseColis.SqlAddWhere = "";
                    vButtonEnvoyer.Enabled = false;
                    break;
            }
            browseColis.GeneListe();
        }


        private void browseColis_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The three GetCustomData checks line up with the SqlAddColSelect expressions in
            // order: 0 = COALESCE(no_ligvte,'0'), 1 = date_envoi, 2 = delivered quantity > 0.
            bool selectValide = browseColis.SelectValide();

            // Envoyer is enabled only for a parcel that has delivered quantity and no send date
            // yet.
            if (Convert.ToBoolean(browseColis.GetCustomData(2)) && browseColis.GetCustomData(1) is DBNull)
            {
                vButtonEnvoyer.Enabled = selectValide;
            }
            else
            {
                vButtonEnvoyer.Enabled = false;
            }
            vButtonBL.Enabled = selectValide;
            vButtonBonCde.Enabled = selectValide;
            vButtonEtiquette.Enabled = selectValide;
            if (selectValide)
            {
                // A value of "0" comes from the COALESCE default, and the invoice button stays
                // disabled for it.
                if (Convert.ToString(browseColis.GetCustomData(0)) != "0")
                {
                    vButtonFacture.Enabled = true;
                }
                else
                {
                    vButtonFacture.Enabled = false;
                }
            }
            else
            {
                vButtonFacture.Enabled = false;
            }
        }

        private void vButtonEnvoyer_Click(object sender, EventArgs e)
        {
            // Sends the checked parcels and prints their labels, then regenerates the list so that
            // sent parcels leave tab 0.
            ActionColis(this, null, ExtractNoColis(browseColis.GetMultiSelect()), true, true, () =>
            {
                browseColis.GeneListe();
            }
            );
        }

        /// <summary>
        /// Validated fires when focus leaves the box. The text is trimmed and lower-cased, then
        /// compared case-insensitively with each row's parcel ID. Only the first match is sent with
        /// labels, and the list is not refreshed afterwards. Empty input or no match does nothing.
        /// </summary>
        private void vTextBoxIdColis_Validated(object sender, EventArgs e)
        {
            string idColis = vTextBoxIdColis.Text.Trim().ToLower();
            if (idColis == "")
            {
                return;
            }

            foreach (BListViewItem item in browseColis.Items)
            {
                if (Convert.ToString(item.data[1].donnee).ToLower() == idColis)
                {
                    List<BListViewItem> items = new List<BListViewItem>();
                    items.Add(item);
                    ActionColis(this, null, ExtractNoColis(items), true, true);
                    return;
                }
            }

        }

        /// <summary>
        /// Rows with no data, too few cells, or a null or empty parcel number are skipped.
        /// Duplicates are kept in selection order.
        /// </summary>
        private string[] ExtractNoColis(IEnumerable<BListViewItem> items)
        {
            List<string> colis = new List<string>();
            foreach (BListViewItem item in items)
            {
                if (item.data != null && item.data.Length > 6 && item.data[6].donnee != null && item.data[6].donnee.ToString() != "")
                {
                    colis.Add(item.data[6].donnee.ToString());
                }
            }
            return colis.ToArray();
        }

        private Colis GetColis(BListViewItem item, Traitment Source, SqlDirectConnection directConnect)
        {
            object[] obj = (object[])item.data[0].donnee;
            string noCde = Convert.ToString(obj[0]);
            string noColis = Convert.ToString(item.data[6].donnee);
            CommandeClient cde = CommandeClient.CreateFromNoCdeClient(Source, directConnect, Parametre.CurrentUser.Params, noCde);
            return cde.FindColisByNo(noColis);
        }

        private void vButtonBL_Click(object sender, EventArgs e)
        {
            // The bon de livraison report is built from the internal numbers of the selected rows.
            string[] noColis = browseColis.GetSelectedNoInterne();
            VReporter.LoadPrintEnvAndLaunch(this, ctx =>
            {
                return new CustomReports.CustomReport(ctx, "INTERNET_CDE_BL").BuildAndRender(ctx, null, null, null, false, noColis);
            });
        }

        private void vButtonFacture_Click(object sender, EventArgs e)
        {
            string[] noColis = browseColis.GetSelectedNoInterne();
            VReporter.LoadPrintEnvAndLaunch(this, ctx => Colis.GetFactures(ctx, null, noColis));
        }

        /// <summary>
        /// Returns each distinct order number of the checked rows in first-seen order, so several
        /// parcels of one order yield one number.
        /// </summary>
        private string[] GetNosCommandes()
        {
            List<string> noCdes = new List<string>();
            foreach (var item in browseColis.GetMultiSelect())
            {
                object[] obj = (object[])item.data[0].donnee;
                string noCde = Convert.ToString(obj[0]);
                if (!noCdes.Contains(noCde))
                {
                    noCdes.Add(noCde);
                }
            }
            return noCdes.ToArray();
        }



        private void vButtonBonCde_Click(object sender, EventArgs e)
        {

            // Every selected order is treated as TypeCdeClient.Internet. The document is built
            // inside SGBDM.Action and handed to the print environment in the second callback, and
            // only when it is not null.
            Dictionary<TypeCdeClient, List<string>> nosByType = new Dictionary<TypeCdeClient, List<string>>();

            nosByType.Add(TypeCdeClient.Internet, new List<string>());
            nosByType[TypeCdeClient.Internet].AddRange(GetNosCommandes());

            CustomReports.CustomReportFormater liasse = null;
            SGBDM.Action(FindForm(), c =>
            {
                liasse = ImpressionDirect.ParamIDirect.OptionIDirect.PortTicket.ImpressionReservation(c, nosByType);
            },
                t =>
                {
                    if (liasse != null)
                    {
                        LienSGBDM.Impressions.VReporter.LoadPrintEnvAndLaunch(this, ctx => liasse);
                    }
                },
                null,
                string.Empty
                );

        }

        /// <summary>
        /// A single label file is printed as is. Several label files are merged page by page, in
        /// list order, into one temporary PDF. CN23 files are merged the same way, but only when at
        /// least one label has a NomCN23. For example, three labels where one has a CN23 give a
        /// merged label PDF of all three files plus a CN23 PDF holding that one file's pages. An
        /// empty list prints nothing and, when msg is set, shows the "Aucune étiquette" message.
        /// </summary>
        public static void ImprimeEtiquettes(VForm form, List<FichierEtiquette> etiquettes, bool msg = false)
        {
            string pdfName = null;
            string cn23Name = null;
            if (etiquettes.Count > 0)
            {
                if (etiquettes.Count > 1)
                {
                    // GetTempFileName creates an empty file on disk, and appending ".pdf" produces
                    // a second, distinct path that Save then writes.
                    pdfName = System.IO.Path.GetTempFileName() + ".pdf";

                    using (PdfDocument outputDocument = new PdfDocument())
                    {
                        foreach (FichierEtiquette item in etiquettes)
                        {
                            // Open the file
                            using (PdfDocument inputDocument = PdfReader.Open(item.NomEtiquette, PdfDocumentOpenMode.Import))
                            {
                                foreach (PdfPage page in inputDocument.Pages)
                                {
                                    outputDocument.AddPage(page);
                                }
                            }
                        }
                        outputDocument.Save(pdfName);
                    }
                    // This loop only decides whether a CN23 output file is needed and stops at the
                    // first label that has one.
                    foreach (FichierEtiquette item in etiquettes)
                    {
                        if (item.NomCN23 != null)
                        {
                            cn23Name = System.IO.Path.GetTempFileName() + ".pdf";
                            break;
                        }
                    }
                    if (cn23Name != null)
                    {
                        using (PdfDocument outputDocument = new PdfDocument())
                        {
                            foreach (FichierEtiquette item in etiquettes)
                            {
                                if (item.NomCN23 != null)
                                {
                                    // Open the file
                                    using (PdfDocument inputDocument = PdfReader.Open(item.NomCN23, PdfDocumentOpenMode.Import))
                                    {
                                        foreach (PdfPage page in inputDocument.Pages)
                                        {
                                            outputDocument.AddPage(page);
                                        }
                                    }
                                }
                            }
                            outputDocument.Save(cn23Name);
                        }
                    }
                }
                else
                {
                    // With one label, a null NomCN23 leaves cn23Name null and no CN23 is printed.
                    pdfName = etiquettes[0].NomEtiquette;
                    cn23Name = etiquettes[0].NomCN23;
                }
            }
            if (pdfName != null)
            {
                // Labels and CN23 forms go to separate preferred printers read from the current
                // user's parameters.
                PrepasImpression.ImprimePDF(form, AutoConfiguredColissimoService.GetPreferedPrinter(Parametre.CurrentUser.Params), pdfName);
            }
            if (cn23Name != null)
            {
                PrepasImpression.ImprimePDF(form, AutoConfiguredColissimoService.GetPreferedPrinterCN23(Parametre.CurrentUser.Params), cn23Name);
            }
            if (msg)
            {
                MessageBox.Show(etiquettes.Count == 0 ? LoadPack.Translate("Aucune étiquette de transport à imprimer") : LoadPack.StringFormat("{0} étiquettes de transport ont été envoyées à l'impression", etiquettes.Count), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }


        /// <summary>
        /// Null and empty paths are skipped and not counted. Each remaining file is printed with a
        /// null printer argument, and the message reports how many were sent.
        /// </summary>
        public static void ImprimeCN23(VForm form, IEnumerable<string> nomsFichiersPDF, bool msg = false)
        {
            int count = 0;
            foreach (string item in nomsFichiersPDF)
            {
                if (item != null && item != "")
                {
                    PrepasImpression.ImprimePDF(form, null, item);
                    count++;
                }
            }
            if (msg)
            {
                MessageBox.Show(count == 0 ? LoadPack.Translate("Aucun CN23 à imprimer") : LoadPack.StringFormat("{0} CN23 ont été envoyées à l'impression", count), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void vButtonEtiquette_Click(object sender, EventArgs e)
        {
            ActionColis(this, null, ExtractNoColis(browseColis.GetMultiSelect()), false, true);
        }

        private void vButtonFermer_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A single query maps each parcel number to its order number. Each order is then loaded
        /// and its parcel looked up. Orders or parcels not found are dropped, and when
        /// seulementNonVide is set, parcels whose ColisQte is 0 are dropped too. The result follows
        /// the query's row order.
        /// </summary>
        private static List<Colis> ChargeColis(ContexteMetier ctx, IEnumerable<string> no_colis, bool seulementNonVide = false)
        {
            List<Colis> colis = new List<Colis>();
            foreach (var pair in ctx.SqlQueryMap<string, string>(string.Format("SELECT no_si_colis, no_si_entcdecli FROM si_colis WHERE no_si_colis IN ({0})", StringSQL.GenerationIN(no_colis)), 0, 1))
            {
                CommandeClient cde = CommandeClient.CreateFromNoCdeClient(ctx, pair.Value);
                if (cde != null)
                {
                    Colis col = cde.FindColisByNo(pair.Key);
                    if (col != null)
                    {
                        if (seulementNonVide == false || col.ColisQte > 0)
                        {
                            colis.Add(col);
                        }
                    }
                }
            }
            return colis;
        }

        /// <summary>
        /// At least one of listColis or listNoColis must be given. When both are given, the ready
        /// parcels come first and the loaded ones follow. Results gathered during the work, such as
        /// labels and the parcels to invoice, are used in OnEnd.
        /// </summary>
        public static void ActionColis(VForm parent, IEnumerable<Colis> listColis = null, IEnumerable<string> listNoColis = null, bool envoyer = false, bool etq_transport = true, ThreadStart continueWith = null)
        {
            if (listColis == null && listNoColis == null)
            {
                throw new ArgumentException("colis non renseigné(s)");
            }
            List<FichierEtiquette> etqs = new List<FichierEtiquette>();

            List<string> colis_a_facturer = new List<string>();

            List<Colis> colis_a_faire = new List<Colis>();
            if (listColis != null)
            {
                colis_a_faire.AddRange(listColis);
            }

            new Traitment("Action sur le colis")
                .OnDo((t, s) =>
                {
                    ContexteFrontEnd ctx = new ContexteFrontEnd(t);
                    if (listNoColis != null)
                    {
                        // Numbers are resolved inside the Traitment, so database loading happens
                        // within the work, not before it starts.
                        colis_a_faire.AddRange(ChargeColis(ctx, listNoColis));
                    }
                    if (etq_transport)
                    {
                        foreach (var f in colis_a_faire)
                        {
                            // Labels are requested only for parcels that have a quantity.
                            // ObtenirEtiquettes adds its files to etqs.
                            if (f.ColisQte > 0)
                            {
                                f.ObtenirEtiquettes(ctx, etqs);
                            }
                        }
                    }
                    if (envoyer)
                    {
                        foreach (Colis f in colis_a_faire)
                        {
                            // Only non-empty parcels that are not yet sent are confirmed. Each
                            // confirmation saves its order, queues the parcel for invoicing and
                            // sends the shipment email, in that order.
                            if (f.ColisQte > 0 && !f.IsSent)
                            {
                                f.Commande.ConfirmationEnvoiColis(t, Parametre.CurrentUser.Params, SGBDM.ListeConnexions, f);
                                f.Commande.Sauvegarde(ctx);
                                colis_a_facturer.Add(f.NoColis);

                                f.SendMailEnvoi(ctx);

                            }//fin if
                        }//fin foreach
                    }
                })
                .OnEnd((Traitment t, Exception err, ref bool handled) =>
                {
                    if (err != null)
                    {
                        // A missing transport-integration exception opens a window to complete the
                        // data. On OK, ActionColis runs again with colis_a_faire, which already
                        // holds the loaded parcels, so listNoColis is passed as null and nothing
                        // is loaded twice.
                        TransportIntegrationMissingException missingException = err as TransportIntegrationMissingException;
                        if (missingException != null)
                        {
                            TransportMissingInfo missingWindow = new TransportMissingInfo(missingException);
                            missingWindow.FormClosed += delegate
                            {
                                if (missingWindow.DialogResult == DialogResult.OK)
                                {
                                    ActionColis(parent, colis_a_faire, null, envoyer, etq_transport, continueWith);
                                }
                            };
                            missingWindow.ShowOwned(parent);
                            // Setting handled marks only this exception type as dealt with. Any
                            // other error is left to the Traitment, and the return skips printing,
                            // invoicing and continueWith.
                            handled = true;
                        }
                        return;
                    }

                    if (etq_transport)
                    {
                        ImprimeEtiquettes(parent, etqs, true);
                    }
                    // Invoices are generated automatically only when the AutoGenerateFacture
                    // parameter is set and at least one parcel was sent in this run. They open on
                    // the main window, not on parent.
                    if (Parametre.CurrentUser.Params.GetBool("AutoGenerateFacture") && colis_a_facturer.Count > 0)
                    {
                        VReporter.LoadPrintEnvAndLaunch(WindowsManager.Manager.MainWindow as VForm, ctx => Colis.GetFactures(ctx, null, colis_a_facturer.ToArray()));
                    }
                    // continueWith runs only on success, after printing has been started, which is
                    // how the caller refreshes its list.
                    if (continueWith != null)
                    {
                        continueWith();
                    }

                })
                .BeginExecute(parent);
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
        /// Designer-generated layout. The initial SqlAddWhere repeats the tab 0 filter, so the
        /// first display matches the selected tab before any tab change. SqlChampDeReference
        /// c.no_si_colis is the key IndexReference matches during preselection. SqlAddColSelect
        /// provides the three values read by GetCustomData.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendColis));
            this.browseColis = new Browse.Browse();
            this.bColumnColisNoCde = new Browse.BrowseColumnHeader();
            this.bColumnColisIdColis = new Browse.BrowseColumnHeader();
            this.bColumnColisPreparateur = new Browse.BrowseColumnHeader();
            this.bColumnColisDateEnvoi = new Browse.BrowseColumnHeader();
            this.bColumnColisDateRec = new Browse.BrowseColumnHeader();
            this.bColumnColisTransporteur = new Browse.BrowseColumnHeader();
            this.vGroupBoxListeColis = new VegaControl.VGroupBox();
            this.vButtonReception = new VegaControl.VButton();
            this.vButtonBonCde = new VegaControl.VButton();
            this.vButtonEtiquette = new VegaControl.VButton();
            this.vButtonFacture = new VegaControl.VButton();
            this.vButtonBL = new VegaControl.VButton();
            this.vLabelIdColis = new VegaControl.VLabel();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.tabPage1 = new VegaControl.VTabPage();
            this.tabPage2 = new VegaControl.VTabPage();
            this.vButtonEnvoyer = new VegaControl.VButton();
            this.vTextBoxIdColis = new VegaControl.VTextBox();
            this.vButtonFermer = new VegaControl.Templates.VButtonTemplate();
            this.vContextMenuReceptionColis = new VegaControl.VContextMenu();
            this.vMenuItemColisRecu = new VegaControl.VMenuItem();
            this.vMenuItemColisNonRecu = new VegaControl.VMenuItem();
            this.vGroupBoxListeColis.SuspendLayout();
            this.vTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseColis
            // 
            this.browseColis.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.browseColis.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseColis.BClone = null;
            this.browseColis.BCreer = null;
            this.browseColis.BLien = null;
            this.browseColis.BModifier = null;
            this.browseColis.BSelect = null;
            this.browseColis.BSupprimer = null;
            this.browseColis.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseColis.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseColis.ColorGrille = System.Drawing.Color.LightGray;
            this.browseColis.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
            this.browseColis.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseColis.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
            this.browseColis.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseColis.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnColisNoCde,
            this.bColumnColisIdColis,
            this.bColumnColisPreparateur,
            this.bColumnColisDateEnvoi,
            this.bColumnColisDateRec,
            this.bColumnColisTransporteur});
            this.browseColis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseColis.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseColis.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseColis.GuidBrowse = "{A3617612-680D-4323-93F8-DD72FF6B38C3}";
            this.browseColis.LinkedTabForms = null;
            this.browseColis.Location = new System.Drawing.Point(3, 3);
            this.browseColis.Metro = false;
            this.browseColis.MultiSelect = true;
            this.browseColis.Name = "browseColis";
            this.browseColis.SelectNiveauTree = 0;
            this.browseColis.Size = new System.Drawing.Size(600, 134);
            this.browseColis.SqlAddColSelect = "COALESCE(c.no_ligvte, '0'), c.date_envoi, COALESCE((SELECT SUM(qte_liv) FROM si_colisdet WHERE no_si_colis = c.no_si_colis), 0) > 0";
            this.browseColis.SqlAddOrder = "e.no_si_entcdecli";
            this.browseColis.SqlAddTable = resources.GetString("browseColis.SqlAddTable");
            this.browseColis.SqlAddWhere = "c.date_envoi is null AND (SELECT SUM(qte_liv) FROM si_colisdet WHERE no_si_colis = c.no_si_colis) > 0";
            this.browseColis.SqlChampDeReference = "c.no_si_colis";
            this.browseColis.SQLLien = "";
            this.browseColis.SupportLocalization = false;
            this.browseColis.TabIndex = 0;
            this.browseColis.TailleHeader = 20;
            this.browseColis.Tailleligne = 18;
            this.browseColis.TailleSupHeader = 20;
            this.browseColis.Text = "listeAvecBouton1";
            this.vToolTip.SetToolTip(this.browseColis, "");
            this.browseColis.TreeColumn = null;
            this.browseColis.TypeFormSaisie = "";
            this.browseColis.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browseColis_SelectedIndexChanged);
            // 
            // bColumnColisNoCde
            // 
            this.bColumnColisNoCde.AutoGt = true;
            this.bColumnColisNoCde.ChampSQL = "e.no_si_entcdecli, e.code_ent, e.date_cde, e.typecommande, e.no_external";
            this.bColumnColisNoCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisNoCde.ColForeColor = System.Drawing.Color.Black;
            this.bColumnColisNoCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisNoCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnColisNoCde.FormatChamp = RepCommon.ColumnCasing.Procedure;
            this.bColumnColisNoCde.IconPackImg = null;
            this.bColumnColisNoCde.ListView = this.browseColis;
            this.bColumnColisNoCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnColisNoCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisNoCde.Text = "Commande";
            this.bColumnColisNoCde.Width = 110;
            // 
            // bColumnColisIdColis
            // 
            this.bColumnColisIdColis.AutoGt = true;
            this.bColumnColisIdColis.ChampSQL = "c.id_colis";
            this.bColumnColisIdColis.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisIdColis.ColForeColor = System.Drawing.Color.Black;
            this.bColumnColisIdColis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisIdColis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnColisIdColis.IconPackImg = null;
            this.bColumnColisIdColis.ListView = this.browseColis;
            this.bColumnColisIdColis.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnColisIdColis.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisIdColis.Text = "ID Colis";
            this.bColumnColisIdColis.Width = 70;
            // 
            // bColumnColisPreparateur
            // 
            this.bColumnColisPreparateur.AutoGt = true;
            this.bColumnColisPreparateur.ChampSQL = "p.utilisateur";
            this.bColumnColisPreparateur.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisPreparateur.ColForeColor = System.Drawing.Color.Black;
            this.bColumnColisPreparateur.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisPreparateur.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnColisPreparateur.IconPackImg = null;
            this.bColumnColisPreparateur.ListView = this.browseColis;
            this.bColumnColisPreparateur.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnColisPreparateur.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisPreparateur.Text = "Préparateur";
            this.bColumnColisPreparateur.Width = 70;
            // 
            // bColumnColisDateEnvoi
            // 
            this.bColumnColisDateEnvoi.AutoGt = true;
            this.bColumnColisDateEnvoi.ChampSQL = "UPPER(c.date_envoi)";
            this.bColumnColisDateEnvoi.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateEnvoi.ColForeColor = System.Drawing.Color.Black;
            this.bColumnColisDateEnvoi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateEnvoi.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnColisDateEnvoi.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bColumnColisDateEnvoi.IconPackImg = null;
            this.bColumnColisDateEnvoi.ListView = this.browseColis;
            this.bColumnColisDateEnvoi.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnColisDateEnvoi.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateEnvoi.Text = "Date d'envoi";
            this.bColumnColisDateEnvoi.Width = 90;
            // 
            // bColumnColisDateRec
            // 
            this.bColumnColisDateRec.AutoGt = true;
            this.bColumnColisDateRec.ChampSQL = "UPPER(c.date_recu)";
            this.bColumnColisDateRec.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateRec.ColForeColor = System.Drawing.Color.Black;
            this.bColumnColisDateRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateRec.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnColisDateRec.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bColumnColisDateRec.IconPackImg = null;
            this.bColumnColisDateRec.ListView = this.browseColis;
            this.bColumnColisDateRec.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnColisDateRec.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisDateRec.Text = "Date de réception";
            this.bColumnColisDateRec.Width = 90;
            // 
            // bColumnColisTransporteur
            // 
            this.bColumnColisTransporteur.AutoGt = true;
            this.bColumnColisTransporteur.ChampSQL = "COALESCE(trp.Nom, 'Inconnu')";
            this.bColumnColisTransporteur.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisTransporteur.ColForeColor = System.Drawing.Color.Black;
            this.bColumnColisTransporteur.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisTransporteur.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnColisTransporteur.IconPackImg = null;
            this.bColumnColisTransporteur.ListView = this.browseColis;
            this.bColumnColisTransporteur.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnColisTransporteur.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnColisTransporteur.Text = "Transporteur";
            this.bColumnColisTransporteur.Width = 70;
            // 
            // vGroupBoxListeColis
            // 
            this.vGroupBoxListeColis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBoxListeColis.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxListeColis.Controls.Add(this.vButtonReception);
            this.vGroupBoxListeColis.Controls.Add(this.vButtonBonCde);
            this.vGroupBoxListeColis.Controls.Add(this.vButtonEtiquette);
            this.vGroupBoxListeColis.Controls.Add(this.vButtonFacture);
            this.vGroupBoxListeColis.Controls.Add(this.vButtonBL);
            this.vGroupBoxListeColis.Controls.Add(this.vLabelIdColis);
            this.vGroupBoxListeColis.Controls.Add(this.vTabControl1);
            this.vGroupBoxListeColis.Controls.Add(this.vButtonEnvoyer);
            this.vGroupBoxListeColis.Controls.Add(this.vTextBoxIdColis);
            this.vGroupBoxListeColis.Location = new System.Drawing.Point(12, 12);
            this.vGroupBoxListeColis.Name = "vGroupBoxListeColis";
            this.vGroupBoxListeColis.Size = new System.Drawing.Size(626, 246);
            this.vGroupBoxListeColis.TabIndex = 1;
            this.vGroupBoxListeColis.TabStop = false;
            this.vGroupBoxListeColis.Text = "Liste des colis à expédier";
            this.vToolTip.SetToolTip(this.vGroupBoxListeColis, "");
            // 
            // vButtonReception
            // 
            this.vButtonReception.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonReception.IconSize = 32;
            this.vButtonReception.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonReception.ImageFromIconPack = "Appliquer";
            this.vButtonReception.Location = new System.Drawing.Point(87, 217);
            this.vButtonReception.MultiLineLabel = true;
            this.vButtonReception.Name = "vButtonReception";
            this.vButtonReception.Size = new System.Drawing.Size(87, 23);
            this.vButtonReception.TabIndex = 9;
            this.vButtonReception.Text = "&Réception";
            this.vToolTip.SetToolTip(this.vButtonReception, "");
            this.vButtonReception.UseVisualStyleBackColor = true;
            this.vButtonReception.Click += new System.EventHandler(this.vButtonReception_Click);
            // 
            // vButtonBonCde
            // 
            this.vButtonBonCde.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonBonCde.Enabled = false;
            this.vButtonBonCde.IconSize = 32;
            this.vButtonBonCde.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonBonCde.ImageFromIconPack = null;
            this.vButtonBonCde.Location = new System.Drawing.Point(516, 217);
            this.vButtonBonCde.MultiLineLabel = true;
            this.vButtonBonCde.Name = "vButtonBonCde";
            this.vButtonBonCde.Size = new System.Drawing.Size(104, 23);
            this.vButtonBonCde.TabIndex = 8;
            this.vButtonBonCde.Text = "Bon commande";
            this.vToolTip.SetToolTip(this.vButtonBonCde, "");
            this.vButtonBonCde.UseVisualStyleBackColor = true;
            this.vButtonBonCde.Click += new System.EventHandler(this.vButtonBonCde_Click);
            // 
            // vButtonEtiquette
            // 
            this.vButtonEtiquette.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonEtiquette.Enabled = false;
            this.vButtonEtiquette.IconSize = 32;
            this.vButtonEtiquette.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonEtiquette.ImageFromIconPack = null;
            this.vButtonEtiquette.Location = new System.Drawing.Point(226, 217);
            this.vButtonEtiquette.MultiLineLabel = true;
            this.vButtonEtiquette.Name = "vButtonEtiquette";
            this.vButtonEtiquette.Size = new System.Drawing.Size(93, 23);
            this.vButtonEtiquette.TabIndex = 6;
            this.vButtonEtiquette.Text = "Etq. Transport";
            this.vToolTip.SetToolTip(this.vButtonEtiquette, "");
            this.vButtonEtiquette.UseVisualStyleBackColor = true;
            this.vButtonEtiquette.Click += new System.EventHandler(this.vButtonEtiquette_Click);
            // 
            // vButtonFacture
            // 
            this.vButtonFacture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonFacture.Enabled = false;
            this.vButtonFacture.IconSize = 32;
            this.vButtonFacture.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonFacture.ImageFromIconPack = null;
            this.vButtonFacture.Location = new System.Drawing.Point(435, 217);
            this.vButtonFacture.MultiLineLabel = true;
            this.vButtonFacture.Name = "vButtonFacture";
            this.vButtonFacture.Size = new System.Drawing.Size(75, 23);
            this.vButtonFacture.TabIndex = 7;
            this.vButtonFacture.Text = "Facture";
            this.vToolTip.SetToolTip(this.vButtonFacture, "");
            this.vButtonFacture.UseVisualStyleBackColor = true;
            this.vButtonFacture.Click += new System.EventHandler(this.vButtonFacture_Click);
            // 
            // vButtonBL
            // 
            this.vButtonBL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonBL.Enabled = false;
            this.vButtonBL.IconSize = 32;
            this.vButtonBL.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonBL.ImageFromIconPack = null;
            this.vButtonBL.Location = new System.Drawing.Point(325, 217);
            this.vButtonBL.MultiLineLabel = true;
            this.vButtonBL.Name = "vButtonBL";
            this.vButtonBL.Size = new System.Drawing.Size(104, 23);
            this.vButtonBL.TabIndex = 5;
            this.vButtonBL.Text = "Bon livraison";
            this.vToolTip.SetToolTip(this.vButtonBL, "");
            this.vButtonBL.UseVisualStyleBackColor = true;
            this.vButtonBL.Click += new System.EventHandler(this.vButtonBL_Click);
            // 
            // vLabelIdColis
            // 
            this.vLabelIdColis.AutoSize = true;
            this.vLabelIdColis.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelIdColis.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelIdColis.Location = new System.Drawing.Point(223, 22);
            this.vLabelIdColis.Name = "vLabelIdColis";
            this.vLabelIdColis.Size = new System.Drawing.Size(45, 13);
            this.vLabelIdColis.TabIndex = 4;
            this.vLabelIdColis.Text = "ID colis ";
            this.vToolTip.SetToolTip(this.vLabelIdColis, "");
            // 
            // vTabControl1
            // 
            this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControl1.Controls.Add(this.tabPage1);
            this.vTabControl1.Controls.Add(this.tabPage2);
            this.vTabControl1.Location = new System.Drawing.Point(6, 45);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(614, 166);
            this.vTabControl1.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            this.vTabControl1.SelectedIndexChanged += new System.EventHandler(this.vTabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.browseColis);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(606, 140);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "A envoyer";
            this.vToolTip.SetToolTip(this.tabPage1, "");
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(606, 140);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Totalité";
            this.vToolTip.SetToolTip(this.tabPage2, "");
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // vButtonEnvoyer
            // 
            this.vButtonEnvoyer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonEnvoyer.Enabled = false;
            this.vButtonEnvoyer.IconSize = 32;
            this.vButtonEnvoyer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonEnvoyer.ImageFromIconPack = "export";
            this.vButtonEnvoyer.Location = new System.Drawing.Point(6, 217);
            this.vButtonEnvoyer.MultiLineLabel = true;
            this.vButtonEnvoyer.Name = "vButtonEnvoyer";
            this.vButtonEnvoyer.Size = new System.Drawing.Size(75, 23);
            this.vButtonEnvoyer.TabIndex = 2;
            this.vButtonEnvoyer.Text = "&Envoyer";
            this.vToolTip.SetToolTip(this.vButtonEnvoyer, "");
            this.vButtonEnvoyer.UseVisualStyleBackColor = true;
            this.vButtonEnvoyer.Click += new System.EventHandler(this.vButtonEnvoyer_Click);
            // 
            // vTextBoxIdColis
            // 
            this.vTextBoxIdColis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBoxIdColis.ForceColor = false;
            this.vTextBoxIdColis.Location = new System.Drawing.Point(274, 19);
            this.vTextBoxIdColis.Name = "vTextBoxIdColis";
            this.vTextBoxIdColis.Size = new System.Drawing.Size(346, 20);
            this.vTextBoxIdColis.SupportTransparency = false;
            this.vTextBoxIdColis.TabIndex = 3;
            this.vTextBoxIdColis.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vTextBoxIdColis, "");
            this.vTextBoxIdColis.Validated += new System.EventHandler(this.vTextBoxIdColis_Validated);
            // 
            // vButtonFermer
            // 
            this.vButtonFermer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Fermer;
            this.vButtonFermer.Location = new System.Drawing.Point(563, 264);
            this.vButtonFermer.Name = "vButtonFermer";
            this.vButtonFermer.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vButtonFermer, "Ferme la fenêtre");
            this.vButtonFermer.UseVisualStyleBackColor = true;
            this.vButtonFermer.Click += new System.EventHandler(this.vButtonFermer_Click);
            // 
            // vContextMenuReceptionColis
            // 
            this.vContextMenuReceptionColis.ColorBar = System.Drawing.SystemColors.Highlight;
            this.vContextMenuReceptionColis.IconMenu = null;
            this.vContextMenuReceptionColis.MenuItems.AddRange(new VegaControl.VMenuItem[] {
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
            // SendColis
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vButtonFermer;
            this.ClientSize = new System.Drawing.Size(650, 301);
            this.Controls.Add(this.vButtonFermer);
            this.Controls.Add(this.vGroupBoxListeColis);
            this.MinimumSize = new System.Drawing.Size(515, 335);
            this.Name = "SendColis";
            this.Text = "Expédition des colis";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBoxListeColis.ResumeLayout(false);
            this.vGroupBoxListeColis.PerformLayout();
            this.vTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
