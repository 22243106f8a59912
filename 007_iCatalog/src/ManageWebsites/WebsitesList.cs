/*
 * Lists the saved websites and opens the entry form that matches each site's type. The browse
 * query adds s.site_type as custom data. On each selection change, that value sets which form
 * Modify opens. Creating a site first shows a type chooser. If a type above zero is picked, the
 * form is set for that type and creation runs again. The default form is the static site form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RepCommon;
using PostgreSql;
using Listes;
using iCatalog.ManageAdmin;
using LienSGBDM;
using Browse;
using Templates;
using RepGestionBase;
using static Listes.BColumnHeader;
using static IOLicence.CSTRights;
using static piu_iCatalog.GestionCdes.ConfigSiteInternet;

namespace iCatalog.ManageWebsites
{
    /// <summary>
    ///  Fenêtre de gestion des sites Internet
    /// </summary>
    public class WebsitesList : ManagingWindow
    {
        private System.ComponentModel.IContainer components;
        private Browse.BrowseColumnHeader bColumnNom;
        private Browse.BrowseColumnHeader bColumnDomainName;
        private Browse.BrowseColumnHeader bColumnDesc;
        private Browse.BrowseColumnHeader bColumnKeywords;
        private Browse.BrowseColumnHeader bColumnMagasin;
        private Browse.BrowseColumnHeader bColumnTemplate;

        public WebsitesList()
        {
            InitializeComponent();

            //pour gérer le choix du site
            browse.EventCreation += (snd, e) =>
            {
                if (snd != null)
                {
                    // The form name is cleared while the chooser is open. It stays empty if no
                    // type is picked, unless the selection-change call below sets it again for a
                    // selected row.
                    browse.TypeFormSaisie = "";
                    ChoixSite chxSite = new ChoixSite();
                    chxSite.ApresParentReactive += (snd2, e2) =>
                    {
                        // A type of zero or below means the chooser closed without a choice, so no
                        // record is created.
                        if ((int)chxSite.TypeSite > 0)
                        {
                            SetSiteType(chxSite.TypeSite);
                            // The handler above opens the chooser only for a non-null sender, and
                            // this call passes null.
                            browse.AppelCreation(null);
                        }
                        // Modify must again follow the type of the selected row.
                        browse_SelectedIndexChanged(browse, EventArgs.Empty);
                    };
                    chxSite.ShowOwned(this);
                }
            };
        }

        /// <summary>
        /// Maps a site type to the assembly-qualified name of the form the browse creates. An
        /// unknown type gives an empty name.
        /// </summary>
        private void SetSiteType(SiteTypes siteType)
        {
            switch (siteType)
            {
                case SiteTypes.Web:
                    browse.TypeFormSaisie = "iCatalog.ManageWebsites.WebsiteModif, iCatalog";
                    break;
                case SiteTypes.PrestaShop:
                    browse.TypeFormSaisie = "iCatalog.ManageWebsites.WebsitePrestaShop, iCatalog";
                    break;
                case SiteTypes.WebCatalog:
                    browse.TypeFormSaisie = "iCatalog.ManageWebsites.WebCatalogModif, iCatalog";
                    break;
                default:
                    browse.TypeFormSaisie = "";
                    break;
            }
        }

        private void browse_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (browse.SelectValide())
            {
                // Custom data 0 is the s.site_type column added to the browse query. For example,
                // a row whose type is PrestaShop makes Modify open the PrestaShop form.
                SetSiteType((SiteTypes)Convert.ToInt16(browse.GetCustomData(0)));
            }
        }


        #region Component Designer generated code


        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Méthode nécessaire pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.bColumnNom = new Browse.BrowseColumnHeader();
            this.bColumnDomainName = new Browse.BrowseColumnHeader();
            this.bColumnDesc = new Browse.BrowseColumnHeader();
            this.bColumnKeywords = new Browse.BrowseColumnHeader();
            this.bColumnMagasin = new Browse.BrowseColumnHeader();
            this.bColumnTemplate = new Browse.BrowseColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox)).BeginInit();
            this.vTabControl.SuspendLayout();
            this.vTabPageMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // vSeparator1
            // 
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // 
            // vSeparator2
            // 
            this.vToolTip.SetToolTip(this.vSeparator2, "");
            // 
            // vLabelTxt
            // 
            this.vLabelTxt.Size = new System.Drawing.Size(372, 40);
            this.vLabelTxt.Text = "Gérer dans cette fenêtre la liste de vos sites Internet.";
            this.vToolTip.SetToolTip(this.vLabelTxt, "");
            // 
            // vButtonClose
            // 
            this.vToolTip.SetToolTip(this.vButtonClose, "Ferme la fenêtre");
            // 
            // vButtonSelect
            // 
            this.vToolTip.SetToolTip(this.vButtonSelect, "Sélectionne l\'élément");
            // 
            // vButtonCreate
            // 
            this.vToolTip.SetToolTip(this.vButtonCreate, "Crée un nouvel enregistrement");
            // 
            // vButtonModify
            // 
            this.vButtonModify.Location = new System.Drawing.Point(89, 249);
            this.vToolTip.SetToolTip(this.vButtonModify, "Modifie l\'enregistrement actuellement sélectionné");
            // 
            // vButtonDelete
            // 
            this.vButtonDelete.Location = new System.Drawing.Point(170, 249);
            this.vToolTip.SetToolTip(this.vButtonDelete, "Supprime l\'enregistrement actuellement sélectionné");
            // 
            // vPictureBox
            // 
            this.vToolTip.SetToolTip(this.vPictureBox, "");
            // 
            // vTabControl
            // 
            this.vToolTip.SetToolTip(this.vTabControl, "");
            // 
            // vTabPageMain
            // 
            this.vToolTip.SetToolTip(this.vTabPageMain, "");
            // 
            // browse
            // 
            this.browse.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnNom,
            this.bColumnDomainName,
            this.bColumnDesc,
            this.bColumnKeywords,
            this.bColumnMagasin,
            this.bColumnTemplate});
            this.browse.GuidBrowse = "{922A8EB5-1E39-41D9-92DB-C61FB3663F28}";
            // 
            // browse.Tv
            // 
            this.browse.SqlAddColSelect = "s.site_type";
            this.browse.SqlAddTable = "si_site AS s LEFT JOIN magasin AS m ON (m.no_magasin = s.no_magasin) LEFT JOIN si_" +
                "template AS st ON (st.no_si_template = s.no_si_template)";
            this.browse.SqlChampDeReference = "s.no_si_site";
            this.browse.TailleHeader = 20;
            this.browse.Tailleligne = 18;
            this.browse.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.browse, "");
            this.browse.TypeFormSaisie = "iCatalog.ManageWebsites.WebsiteModif, iCatalog";
            this.browse.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browse_SelectedIndexChanged);
            // 
            // bColumnNom
            // 
            this.bColumnNom.AutoGt = true;
            this.bColumnNom.ChampSQL = "s.libelle";
            this.bColumnNom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnNom.ColForeColor = System.Drawing.Color.Black;
            this.bColumnNom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnNom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnNom.IconPackImg = null;
            this.bColumnNom.ListView = this.browse;
            this.bColumnNom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnNom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnNom.Text = "Nom du site";
            this.bColumnNom.Width = 120;
            // 
            // bColumnDomainName
            // 
            this.bColumnDomainName.AutoGt = true;
            this.bColumnDomainName.ChampSQL = "s.main_domain_name";
            this.bColumnDomainName.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnDomainName.ColForeColor = System.Drawing.Color.Black;
            this.bColumnDomainName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnDomainName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnDomainName.FormatChamp = RepCommon.ColumnCasing.String;
            this.bColumnDomainName.IconPackImg = null;
            this.bColumnDomainName.ListView = this.browse;
            this.bColumnDomainName.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnDomainName.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnDomainName.Text = "Nom de domaine";
            this.bColumnDomainName.Width = 120;
            // 
            // bColumnDesc
            // 
            this.bColumnDesc.AutoGt = true;
            this.bColumnDesc.ChampSQL = "s.description";
            this.bColumnDesc.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnDesc.ColForeColor = System.Drawing.Color.Black;
            this.bColumnDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnDesc.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnDesc.IconPackImg = null;
            this.bColumnDesc.ListView = this.browse;
            this.bColumnDesc.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnDesc.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnDesc.Text = "Description";
            this.bColumnDesc.Width = 200;
            // 
            // bColumnKeywords
            // 
            this.bColumnKeywords.AutoGt = true;
            this.bColumnKeywords.ChampSQL = "s.keywords";
            this.bColumnKeywords.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnKeywords.ColForeColor = System.Drawing.Color.Black;
            this.bColumnKeywords.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnKeywords.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnKeywords.IconPackImg = null;
            this.bColumnKeywords.ListView = this.browse;
            this.bColumnKeywords.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnKeywords.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnKeywords.Text = "Mots-clé";
            this.bColumnKeywords.Width = 120;
            // 
            // bColumnMagasin
            // 
            this.bColumnMagasin.AutoGt = true;
            this.bColumnMagasin.ChampSQL = "m.nom";
            this.bColumnMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnMagasin.ColForeColor = System.Drawing.Color.Black;
            this.bColumnMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnMagasin.IconPackImg = null;
            this.bColumnMagasin.ListView = this.browse;
            this.bColumnMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnMagasin.Text = "Magasin de référence";
            this.bColumnMagasin.Width = 90;
            // 
            // bColumnTemplate
            // 
            this.bColumnTemplate.AutoGt = true;
            this.bColumnTemplate.ChampSQL = "st.libelle";
            this.bColumnTemplate.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnTemplate.ColForeColor = System.Drawing.Color.Black;
            this.bColumnTemplate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnTemplate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnTemplate.IconPackImg = null;
            this.bColumnTemplate.ListView = this.browse;
            this.bColumnTemplate.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnTemplate.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnTemplate.Text = "Canevas";
            this.bColumnTemplate.Width = 90;
            // 
            // WebsitesList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(448, 286);
            this.Intro = "Gérer dans cette fenêtre la liste de vos sites Internet.";
            this.Name = "WebsitesList";
            this.Rights = ((IOLicence.CSTRights)(((IOLicence.CSTRights.Delete | IOLicence.CSTRights.Create)
                        | IOLicence.CSTRights.Modify)));
            this.Text = "Liste des sites Internet";
            this.vToolTip.SetToolTip(this, "");
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox)).EndInit();
            this.vTabControl.ResumeLayout(false);
            this.vTabPageMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion
    }
}
