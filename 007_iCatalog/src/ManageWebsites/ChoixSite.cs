/*
 * Shows three clickable site-type logos and lets the user pick one. The constructor enables each
 * logo only when the current licence has a positive count for the matching option. Clicking a logo
 * stores its type in TypeSite and closes the form, and the caller reads TypeSite once the form has
 * closed.
 */
namespace iCatalog.ManageWebsites
{
    public partial class ChoixSite : AvForm.VForm
    {
        /// <summary>
        /// Starts as SiteInternetIDMagasin; Cancel leaves it unchanged, so the caller reads this
        /// value unless another logo was clicked.
        /// </summary>
        public piu_iCatalog.GestionCdes.ConfigSiteInternet.SiteTypes TypeSite = piu_iCatalog.GestionCdes.ConfigSiteInternet.SiteTypes.SiteInternetIDMagasin;

        public ChoixSite()
        {
            InitializeComponent();
            IOLicence.IOLicence l = LienSGBDM.SGBDM.Replicateur.CurrentLicence;
            // Either of the two options is enough: counts of 0 and 1 sum to 1, which enables the
            // logo. A disabled PictureBox raises no Click, so its type cannot be chosen.
            pictureBoxIPS.Enabled = (l.GetOptionNb(IOLicence.IOLicenceOptions.IDMagasin) + l.GetOptionNb(IOLicence.IOLicenceOptions.IPS2BB)) > 0;
            pictureBoxPresta.Enabled = (l.GetOptionNb(IOLicence.IOLicenceOptions.WebShopPresta) > 0);
            pictureBoxWebCatalog.Enabled = (l.GetOptionNb(IOLicence.IOLicenceOptions.WebCatalogBeta) > 0);
        }

        #region Actions

        private void vButtonTemplateAnnuler_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void pictureBoxIPS_Click(object sender, System.EventArgs e)
        {
            TypeSite = piu_iCatalog.GestionCdes.ConfigSiteInternet.SiteTypes.SiteInternetIDMagasin;
            this.Close();
        }

        private void pictureBoxPresta_Click(object sender, System.EventArgs e)
        {
            TypeSite = piu_iCatalog.GestionCdes.ConfigSiteInternet.SiteTypes.Prestashop;
            this.Close();
        }

        private void pictureBoxWebCatalog_Click(object sender, System.EventArgs e)
        {
            TypeSite = piu_iCatalog.GestionCdes.ConfigSiteInternet.SiteTypes.WebCatalog;
            this.Close();
        }

        #endregion        
    }
}
