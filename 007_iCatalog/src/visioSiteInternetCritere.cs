/*
 * Shows the selected model's product page from a chosen website inside an embedded browser, as a
 * tab attached to TabFicheStock. The context hook takes the first selected model number and the
 * browsed reference, and on first use it subscribes to the host's info events. Choosing a site in
 * avRechFile1 reads its main domain from si_site in a background task. Both paths end in
 * UpdateData, which shows the browser only once a site URL and a model number are both known.
 * Docking hides the model info panel and floating shows it.
 */
using iCatalog;
using Listes;
using LoadResources;
using logger;
using Parametre;
using TemplateObjet;
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DesignProgress;
using RepGestionSQL;

namespace iCatalog
{
	public class VisioSiteInternetCritere : AvForm.FormFlottante.TabForm
	{
        public FicheStock.IModele infoModele1;

        private System.ComponentModel.IContainer components;
        private VegaControl.VPanel vPanel1;
        private Listes.BStyle bStyle1;
        private Listes.BStyle bStyle2;
        private Listes.BColumnHeader bColumnHeader14;
        private VegaControl.VPanel vPanel3;
        private VegaControl.VWebBrowser vWebBrowser;
        private AvTextBox.AvRechFile avRechFile1;
        private VegaControl.VLabel vLabel1;

		//----------------------------------------------------------------------
		public VisioSiteInternetCritere()
		{
			InitializeComponent();

			// On attribue son propre IModele, car on agit sur le critmod
			// sélectionné en tab, pas sur le modèle en cours
			// (bien qu'il puisse parfois être identique, selon les écran
			// utilisés : piu-iworknet FicheStock, RFS, ...)
			infoModele1 = new FicheStock.IModele();
			// The info panel stays hidden while docked and is sized to the model control plus 4
			// pixels so it shows fully when floating.
			vPanel1.Visible = false;
			vPanel1.Controls.Add(infoModele1);
			vPanel1.Height = infoModele1.Height + 4;
			infoModele1.Dock = DockStyle.Top;
		}

        //---------------------------------------------------------------------------------------
        bool test;
        /// <summary>
        /// Only TabFicheStock contexts are handled here; every context still reaches the base call
        /// at the end. The test flag keeps the subscription to one per tab lifetime; without it,
        /// each activation would add another handler. When the tab becomes visible, the preview is
        /// refreshed for the current selection.
        /// </summary>
        public override void ContextControlChanged(Control ContextControl, bool IsVisible)
        {
            if (ContextControl is FicheStock.TabFicheStock)
            {
                // Pour des raisons d'optimisation,
                // On s'enregiste à l'évènement uniquement sur le premier
                // test, puisque le cas sera valable tout le long
                // de la durée de vie du TabForm
                if (!test)
                {
                    (ContextControl as FicheStock.TabFicheStock).EvEventInfo += delegate(object sender, FicheStock.TabFicheStock.EventInfo e)
                    {
                        // Mise à jour du modèle des informations
                        infoModele1.ModifInfo(e.InfoCurrentModele);
                    };
                    test = true;
                }
                // cas TabForm visible :
                if (IsVisible)
                {
                    FicheStock.TabFicheStock tabFiche = ContextControl as FicheStock.TabFicheStock;

                    // pour afficher les informations du critère browsé
                    infoModele1.BrowseRef = tabFiche.BrowseCritmod;
                    // Only the first selected model is previewed; an empty list leaves no preview.
                    _noCritmod = tabFiche.GetNoCritmods().FirstOrDefault() ?? "";

                    UpdateData();
                }
            }
            base.ContextControlChanged(ContextControl, IsVisible);
        }
        //---------------------------------------------------------------------------------------
 
        public string _noCritmod = "";
        /// <summary>
        /// Both values feed UpdateData: _noCritmod comes from the host tab, and _SiteURL comes from
        /// the site lookup, holding "" until a site has been loaded.
        /// </summary>
        public String _SiteURL = "";

        //----------------------------------------------------------------------
        private void VisioSiteInternetCritere_EventEncrage(object sender, EventArgs e)
		{
            vPanel1.Visible = false;
        }
        //------------------------------------------------------------------------
        private void VisioSiteInternetCritere_EventFlottant(object sender, EventArgs e)
        {
            vPanel1.Visible = true;
        }
        //----------------------------------------------------------------------
        private void UpdateData()
        {
            // On efface les informations existantes
            ClearInfos();

            try
            {
                if (_SiteURL != "" && _SiteURL != null && _SiteURL != "http://")
                {
                    if (_noCritmod == "" || avRechFile1.Choix == "" )
                        return;
                    string desc = _SiteURL;
                    vWebBrowser.Url = new Uri(desc + "/product-info,id-" + _noCritmod);
                    vWebBrowser.Visible = true;
                }
            }
            catch (Exception ex)
            {
                ULog.AppLog.Error(ex);
            }
        }
        //----------------------------------------------------------------------
        private void ClearInfos()
        {
            vWebBrowser.Visible = false;
        }
 
        private void avRechFile1_DataValidated(object sender, EventArgs e)
        {
            // The URL is reset first, so a cleared or rejected choice never keeps the previous
            // site's address; a choice that is not a whole number stops here without a lookup.
            string no_si_site = avRechFile1.Choix;
            _SiteURL = "";

            if (no_si_site != "")
            {
                if (!long.TryParse(no_si_site, out long siteId))
                    return;

                // The query runs through Traitment, started with BeginExecute and owned by the
                // tab's form; if several rows come back, the last domain read wins.
                Traitment tr = new Traitment(LoadPack.Translate("Chargement de la configuration du site"));
                tr.TraitmentProc += (Source, Stats) =>
                {
                    SQLDirectReader sqlReader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions,
                    "SELECT main_domain_name FROM si_site WHERE no_si_site = " + siteId
                    );
                    sqlReader.DatasTraitment += (Reader, SqlDataResult) =>
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            _SiteURL = "http://" + SqlDataResult.DataReader.GetString(0);
                        }
                    };
                    sqlReader.Execute(Source);
                };
                // UpdateData is called on completion whatever Error holds, so a failed or empty
                // lookup leaves the browser hidden.
                tr.TraitmentComplete += delegate (Traitment Source, System.Exception Error, ref bool ExceptionHandled)
                {
                    UpdateData();
                };
                tr.BeginExecute(FindForm());
            }
       }

        /// <summary>
        /// Preselects the per-user default website that PluginInfos.ApplyParams stored.
        /// </summary>
        private void VisioSiteInternetCritere_Load(object sender, EventArgs e)
        {
            avRechFile1.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;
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
        /// vPanel1 is docked at the top for the model info and vPanel3 fills the rest with the
        /// label, site picker and browser; the browser has its context menu and shortcuts off and
        /// script errors suppressed.
        /// </summary>
        private void InitializeComponent()
        {
            this.vPanel1 = new VegaControl.VPanel();
            this.bColumnHeader14 = new Listes.BColumnHeader();
            this.bStyle2 = new Listes.BStyle();
            this.bStyle1 = new Listes.BStyle();
            this.vPanel3 = new VegaControl.VPanel();
            this.vWebBrowser = new VegaControl.VWebBrowser();
            this.avRechFile1 = new AvTextBox.AvRechFile();
            this.vLabel1 = new VegaControl.VLabel();
            this.vPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // vPanel1
            // 
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(932, 25);
            this.vPanel1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // bColumnHeader14
            // 
            this.bColumnHeader14.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnHeader14.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader14.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader14.IconPackImg = null;
            this.bColumnHeader14.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader14.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnHeader14.Width = 100;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.EcritureStyleDefaut = false;
            this.bStyle2.FixFont = true;
            this.bStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.White;
            this.bStyle1.Bordure = System.Windows.Forms.AnchorStyles.Top;
            this.bStyle1.CadreColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vPanel3
            // 
            this.vPanel3.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel3.Controls.Add(this.vWebBrowser);
            this.vPanel3.Controls.Add(this.avRechFile1);
            this.vPanel3.Controls.Add(this.vLabel1);
            this.vPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanel3.Location = new System.Drawing.Point(0, 25);
            this.vPanel3.Name = "vPanel3";
            this.vPanel3.Size = new System.Drawing.Size(932, 288);
            this.vPanel3.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vPanel3, "");
            // 
            // vWebBrowser
            // 
            this.vWebBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vWebBrowser.IsWebBrowserContextMenuEnabled = false;
            this.vWebBrowser.Location = new System.Drawing.Point(3, 45);
            this.vWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.vWebBrowser.Name = "vWebBrowser";
            this.vWebBrowser.ScriptErrorsSuppressed = true;
            this.vWebBrowser.Size = new System.Drawing.Size(926, 243);
            this.vWebBrowser.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vWebBrowser, "");
            this.vWebBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // avRechFile1
            // 
            this.avRechFile1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFile1.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFile1.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFile1.IgnoreRef = "";
            this.avRechFile1.Location = new System.Drawing.Point(753, 6);
            this.avRechFile1.Name = "avRechFile1";
            this.avRechFile1.Size = new System.Drawing.Size(176, 21);
            this.avRechFile1.TabIndex = 1;
            this.avRechFile1.TableToUse = AvTextBox.AvRechFile.table.si_site;
            this.vToolTip.SetToolTip(this.avRechFile1, "");
            this.avRechFile1.DataValidated += new System.EventHandler(this.avRechFile1_DataValidated);
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(622, 10);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(125, 13);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Site Internet à visualiser :";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // VisioSiteInternetCritere
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(200, 200);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vPanel3);
            this.Controls.Add(this.vPanel1);
            this.FormMinimumSize = new System.Drawing.Size(624, 300);
            this.FormSize = new System.Drawing.Size(624, 300);
            this.FormWidth = 624;
            this.Name = "VisioSiteInternetCritere";
            this.Size = new System.Drawing.Size(932, 313);
            this.Titre = "Internet";
            this.vToolTip.SetToolTip(this, "");
            this.EventEncrage += new EventMoveEncrage(this.VisioSiteInternetCritere_EventEncrage);
            this.EventFlottant += new EventMoveEncrage(this.VisioSiteInternetCritere_EventFlottant);
            this.Load += new System.EventHandler(this.VisioSiteInternetCritere_Load);
            this.vPanel3.ResumeLayout(false);
            this.vPanel3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
