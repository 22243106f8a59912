/*
 * Picks the print template for the website form and exports a PrestaShop redirection file. The
 * template path depends on the site type chosen in the type combo box. The redirect button needs a
 * PrestaShop site number. It then runs a cancellable progress task that copies this site to that
 * PrestaShop site, builds the redirection file and moves it to the desktop. A message confirms the
 * result only on success.
 */
using System;
using System.Windows.Forms;
using RepCommon;
using LienSGBDM;
using PostgreSql;
using AvTextBox;
using CronDesigner;
using Listes;
using piu_iCatalog;
using piu_iCatalog.GestionCdes;
using static piu_iCatalog.GestionCdes.ConfigSiteInternet;
using RepGestionBase;
using VWin9x;
using TemplateObjet;

using static VReport.PrintReport;
using static IOLicence.CSTRights;
using static AvForm.AvFormBaseOrSwitchLic;

namespace iCatalog.ManageWebsites
{
    /// <summary>
    /// Fenêtre de saisie d'un site web pour les site de type statique
    /// </summary>
    public partial class WebsiteModif : TemplateRecord.RecordSQLObject
    {

        #region Méthodes GUI

        /// <inheritdoc />
        protected override string GetReportTemplateFileName(RepGestionBase.TemplateRubEtatRepGest Etat)
        {
            string result;
            // The combo's tag is read as an integer and cast to SiteTypes. Any value other than
            // Web, WebCatalog or PrestaShop falls to the default and throws, so no template is
            // returned for it.
            switch ((SiteTypes)sIteTypeComboBox.ListSelectedItemTagInt32)
            {
                case SiteTypes.Web:
                    result = $"..\\GestionCommerciale\\Templates\\WebSites\\SiteWeb.rpt";
                    break;
                case SiteTypes.WebCatalog:
                    result = $"..\\GestionCommerciale\\Templates\\WebSites\\CatalogueWeb.rpt";
                    break;
                case SiteTypes.PrestaShop:
                    result = $"..\\GestionCommerciale\\Templates\\WebSites\\PrestaShop.rpt";
                    break;
                default:
                    throw new ProgramException("Type de site non géré", AllMessages.ExceptionTSPropOut);
            }
            return result;
        }


        private void RedirectButton_Click(object sender, EventArgs e)
        {
            SGBDM.Replicateur.TestLicenceVide();

            // The last entered value is read before the check, but it is used only when
            // ValueEntered shows the user actually typed a number.
            long noPrestaShop = ri_noPrestaShopTextBox.LastValueEntered;
            if (!ri_noPrestaShopTextBox.ValueEntered)
            {
                MessageBox.Show("Saisissez le numéro de site PrestaShop pour le quel générer la redirection.", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                DesignProgress.Progress process = new DesignProgress.Progress(this)
                {
                    WithCancel = true
                };

                // This stays null until the worker reaches the final move, so the End handler can
                // tell a finished export from one that stopped earlier.
                string fichierResultat = null;

                process.Add("Création de la redirection...", (DesignProgress.Traitment source, ProgressStats stats) =>
                {
                    ContexteFrontEnd ctx = new ContexteFrontEnd(source);
                    piu_iCatalog.IPSIO.ipsSite.CopySite(ctx, Convert.ToInt64(_Reference), noPrestaShop);
                    string fichier = piu_iCatalog.IPSIO.ipsSite.ConvertURL2PrestaShop(ctx, (long)Convert.ToInt32(_Reference), noPrestaShop);

                    fichierResultat = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop), $"redirection-ips-{SGBDM.Replicateur.CurrentLicence.LicenceID}.zip");
                    // File.Move fails when the target already exists, so an earlier export with
                    // the same licence-based name is deleted first. Delete does nothing when no
                    // such file is there.
                    System.IO.File.Delete(fichierResultat);
                    System.IO.File.Move(fichier, fichierResultat);
                });
                process.End += (DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled) =>
                {
                    // No message is shown when an error occurred or the path was never set, for
                    // example when CopySite fails before the move.
                    if (Error == null && fichierResultat != null)
                    {
                        MessageBox.Show($"La construction du fichier de redirection est terminée. Ce dernier a été sauvé sur votre bureau sous le nom «{(System.IO.Path.GetFileName(fichierResultat))}».", "Terminé !", MessageBoxButtons.OK);
                    }
                };

                process.Run(false);
            }
        }



        #endregion
    }
}
