/*
 * Lists customer ratings from si_userrating, joined to their site and member, in a window for
 * moderating them. Two tabs share one Browse control. ManageCondition moves that control into the
 * selected tab, sets its extra SQL condition and regenerates the list, at construction and on each
 * tab change. While rows load, IconAvis gives each row an appearance from its published flag, and
 * FormatAvisNo formats the rating number column.
 */
namespace iCatalog.UserInterface
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using LoadResources;
	using Listes;
	using RepCommon;
	using piu_iCatalog.GestionCdes;

	/// <summary>
	/// Liste de modération des avis clients.
	/// </summary>
	public class ListeUserRating : AvForm.VForm
	{
		#region Composants du Form
		private System.ComponentModel.IContainer components;
		private Browse.Browse browseAvis;
		private Browse.BrowseColumnHeader bColAvisSite;
        private Browse.BrowseColumnHeader bColAvisClient;
		private Browse.BrowseColumnHeader bColAvisDate;
		private Browse.BrowseColumnHeader bColAvisEtat;
		private Browse.BrowseColumnHeader bColAvisRate;
        private Browse.BrowseColumnHeader bColAvisLibelle;
        private Browse.BrowseColumnHeader bColAvisNo;
		private VegaControl.VTabControl vTabControlAvis;
		private VegaControl.VTabPage vTabPageAtraiter;
		private VegaControl.VTabPage vTabPageTous;
        private ImageList imageListAvis;
		private BStyle bStyleCanceled;
		private BStyle bStylePrepa;
		private BStyle bStyleOk;
		private BStyle bStyleNew;
		private BStyle bStylePaiement;
		private BStyle bStyleEmpty;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateClose;
		private Browse.BrowseColumnHeader bColAvisEmail;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateCreate;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateModify;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateSup;
		#endregion

		#region Constructeur
		/// <summary>
		/// Constructeur de la liste des avis
		/// </summary>
		public ListeUserRating() 
		{
            this.InitializeComponent();

			// Order matters: the Canceled icon becomes image 0 and the Ok icon image 1, the
			// indexes that bStyleCanceled and bStylePrepa refer to.
			this.imageListAvis.Images.Add(LoadResources.LoadPack.GetImage("CdeInternetCanceled16"));
			this.imageListAvis.Images.Add(LoadResources.LoadPack.GetImage("CdeInternetOk16"));

			((BColumnHeader)this.bColAvisNo).procStyle = new RepCommon.ProcedureFormatage.PTransform(FormatAvisNo);
            browseAvis.procGT = new Browse.PTransformeGT(this.IconAvis);

			// Loads the first tab's list, since the designer leaves SelectedIndex at 0.
			this.ManageCondition();
		}

		/// <summary>
		/// Private function IconAvis
		/// </summary>
		/// <param name="Reader"></param>
		/// <param name="l"></param>
		/// <param name="TmpTableColAdd"></param>
		/// <param name="items"></param>
		/// <param name="Item"></param>
		private void IconAvis(
		    IDataReader Reader,
		    int l,
		    Browse.BrowseColumnHeader[] TmpTableColAdd,
		    BListViewItemCollection items,
		    BListViewItem Item)
		{
			// Reads the last item of the collection, the row just added for the current reader
			// record.
			BListViewItem item = items[ items.Count - 1 ];

			// Convert.ToBoolean throws on a DBNull value, so the published column must hold a
			// value for every row.
			if(Convert.ToBoolean(Reader.GetValue(Reader.GetOrdinal("published"))))
			{
				// Appearance 2 and 1 match the positions of bStylePrepa and bStyleCanceled in
				// StyleCase, whose ImageIndex values point at the Ok and Canceled icons.
				item.data[0].Apparence = 2;
			}
			else
			{
				item.data[0].Apparence = 1;
			}
		}
		/// <summary>
		/// Formatage du numero d'avis
		/// </summary>
		/// <param name="UserParams"></param>
		/// <param name="IDonneeTransform"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		private string FormatAvisNo(
            TemplateObjet.ParamsControl.IParamsValues UserParams,
            IDonneeTransform IDonneeTransform,
            object[] args
        )
		{
            // Only args[0] varies: it is passed as both of the first arguments, with fixed zero,
            // DateTime.MinValue and Vente for the rest.
            return CommandeClient.FormatNoCde(args[0].ToString(), args[0].ToString(), 0, DateTime.MinValue, TypeCdeClient.Vente);
		}

		/// <summary>
		/// Gestion du changement d'onglets
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void vTabControlAvis_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ManageCondition();
		}
		/// <summary>
		/// Private fuction ManageCondition : Gère les conditions de recherche pour la SQL
		/// </summary>
		private void ManageCondition()
		{
			// A control has one parent, so adding the list to the selected page removes it from
			// the page that held it before.
			this.vTabControlAvis.SelectedTab.Controls.Add(this.browseAvis);
			switch(this.vTabControlAvis.SelectedIndex)
			{
				case 0:
                    // Tab 0 shows only unpublished ratings and tab 1 removes that condition; any
                    // other index keeps the previous condition.
                    browseAvis.SqlAddWhere = "ur.published = 0";
					break;

				case 1:
                    browseAvis.SqlAddWhere = "";
					break;

			}

			// Runs after SqlAddWhere is set so the regenerated list uses the new tab's condition.
			this.browseAvis.GeneListe();
		}

		/// <summary>
		/// Ferme la fenêtre
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void vButtonTemplateClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		#endregion

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Disposing components also disposes the image list created with that container.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Méthode pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.browseAvis = new Browse.Browse();
			this.vButtonTemplateCreate = new VegaControl.Templates.VButtonTemplate();
			this.vButtonTemplateModify = new VegaControl.Templates.VButtonTemplate();
			this.vButtonTemplateSup = new VegaControl.Templates.VButtonTemplate();
			this.bColAvisNo = new Browse.BrowseColumnHeader();
			this.bColAvisSite = new Browse.BrowseColumnHeader();
			this.bColAvisClient = new Browse.BrowseColumnHeader();
            this.bColAvisEmail = new Browse.BrowseColumnHeader();
            this.bColAvisDate = new Browse.BrowseColumnHeader();
			this.bColAvisEtat = new Browse.BrowseColumnHeader();
			this.bColAvisRate = new Browse.BrowseColumnHeader();
            this.bColAvisLibelle = new Browse.BrowseColumnHeader();
            this.imageListAvis = new System.Windows.Forms.ImageList(this.components);
			this.bStyleEmpty = new Listes.BStyle();
			this.bStyleCanceled = new Listes.BStyle();
			this.bStylePrepa = new Listes.BStyle();
			this.bStyleOk = new Listes.BStyle();
			this.bStyleNew = new Listes.BStyle();
			this.bStylePaiement = new Listes.BStyle();
            this.vTabControlAvis = new VegaControl.VTabControl();
            this.vTabPageAtraiter = new VegaControl.VTabPage();
            this.vTabPageTous = new VegaControl.VTabPage();
            this.vButtonTemplateClose = new VegaControl.Templates.VButtonTemplate();
            this.vTabControlAvis.SuspendLayout();
            this.vTabPageAtraiter.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseAvis
            // 
            this.browseAvis.ActiveLecture = false;
            this.browseAvis.AllowDrop = true;
            this.browseAvis.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseAvis.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseAvis.BCreer = this.vButtonTemplateCreate;
            this.browseAvis.BLien = null;
            this.browseAvis.BModifier = this.vButtonTemplateModify;
            this.browseAvis.BSelect = null;
            this.browseAvis.BSupprimer = this.vButtonTemplateSup;
            this.browseAvis.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseAvis.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseAvis.ColorGrille = System.Drawing.Color.LightGray;
            this.browseAvis.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseAvis.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseAvis.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseAvis.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseAvis.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColAvisNo,
            this.bColAvisSite,
            this.bColAvisClient,
            this.bColAvisEmail,
            this.bColAvisDate,
            this.bColAvisEtat,
            this.bColAvisRate,
            this.bColAvisLibelle});
            this.browseAvis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseAvis.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseAvis.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseAvis.GuidBrowse = "{0948EF15-7670-48C0-A755-3B9A04610646}";
            this.browseAvis.LinkedTabForms = null;
            this.browseAvis.Location = new System.Drawing.Point(3, 3);
            this.browseAvis.MultiSelect = true;
            this.browseAvis.Name = "browseAvis";
            this.browseAvis.SelectNiveauTree = 0;
            this.browseAvis.Size = new System.Drawing.Size(657, 311);
            this.browseAvis.SmallImageList = this.imageListAvis;
            this.browseAvis.SqlAddTable = "si_userrating AS ur LEFT JOIN si_site AS site ON (site.no_si_site = ur.no_si_site)" +
    " LEFT JOIN membre AS membre ON (membre.no_membre = ur.no_membre)";
            this.browseAvis.SqlChampDeReference = "ur.no_si_userrating";
            this.browseAvis.SQLLien = "";
            this.browseAvis.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyleEmpty,
            this.bStyleCanceled,
            this.bStylePrepa,
            this.bStyleOk,
            this.bStyleNew,
            this.bStylePaiement});
            this.browseAvis.SupportLocalization = false;
            this.browseAvis.TabIndex = 0;
            this.browseAvis.TailleHeader = 20;
            this.browseAvis.Tailleligne = 18;
            this.browseAvis.TailleSupHeader = 20;
            this.browseAvis.Text = "browse1";
            this.vToolTip.SetToolTip(this.browseAvis, "");
            this.browseAvis.TreeColumn = null;
            this.browseAvis.TypeFormSaisie = "iCatalog.UserComment, iCatalog";
            // 
            // vButtonTemplateCreate
            // 
            this.vButtonTemplateCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonTemplateCreate.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Add;
            this.vButtonTemplateCreate.IconSize = 32;
            this.vButtonTemplateCreate.Image = null;
            this.vButtonTemplateCreate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateCreate.ImageFromIconPack = "Creer";
            this.vButtonTemplateCreate.Location = new System.Drawing.Point(12, 362);
            this.vButtonTemplateCreate.MultiLineLabel = true;
            this.vButtonTemplateCreate.Name = "vButtonTemplateCreate";
            this.vButtonTemplateCreate.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateCreate.TabIndex = 12;
            this.vButtonTemplateCreate.Text = "&Créer";
            this.vToolTip.SetToolTip(this.vButtonTemplateCreate, "Crée un nouvel enregistrement");
            this.vButtonTemplateCreate.UseVisualStyleBackColor = true;
            // 
            // vButtonTemplateModify
            // 
            this.vButtonTemplateModify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonTemplateModify.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modify;
            this.vButtonTemplateModify.IconSize = 32;
            this.vButtonTemplateModify.Image = null;
            this.vButtonTemplateModify.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateModify.ImageFromIconPack = "Modifier";
            this.vButtonTemplateModify.Location = new System.Drawing.Point(93, 362);
            this.vButtonTemplateModify.MultiLineLabel = true;
            this.vButtonTemplateModify.Name = "vButtonTemplateModify";
            this.vButtonTemplateModify.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateModify.TabIndex = 13;
            this.vButtonTemplateModify.Text = "&Modifier";
            this.vToolTip.SetToolTip(this.vButtonTemplateModify, "Modifie l\'enregistrement actuellement sélectionné");
            this.vButtonTemplateModify.UseVisualStyleBackColor = true;
            // 
            // vButtonTemplateSup
            // 
            this.vButtonTemplateSup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonTemplateSup.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Delete;
            this.vButtonTemplateSup.IconSize = 32;
            this.vButtonTemplateSup.Image = null;
            this.vButtonTemplateSup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateSup.ImageFromIconPack = "Supprimer";
            this.vButtonTemplateSup.Location = new System.Drawing.Point(174, 362);
            this.vButtonTemplateSup.MultiLineLabel = true;
            this.vButtonTemplateSup.Name = "vButtonTemplateSup";
            this.vButtonTemplateSup.Size = new System.Drawing.Size(83, 23);
            this.vButtonTemplateSup.TabIndex = 14;
            this.vButtonTemplateSup.Text = "&Supprimer";
            this.vToolTip.SetToolTip(this.vButtonTemplateSup, "Supprime l\'enregistrement actuellement sélectionné");
            this.vButtonTemplateSup.UseVisualStyleBackColor = true;
            // 
            // bColAvisNo
            // 
            this.bColAvisNo.ChampSQL = "ur.no_si_userrating";
            this.bColAvisNo.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisNo.ColForeColor = System.Drawing.Color.Black;
            this.bColAvisNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColAvisNo.FormatChamp = RepCommon.ColumnCasing.ColOrder;
            this.bColAvisNo.IconPackImg = null;
            this.bColAvisNo.ListView = this.browseAvis;
            this.bColAvisNo.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColAvisNo.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisNo.Text = "Numéro de l\'avis";
            this.bColAvisNo.Width = 70;
            // 
            // bColAvisSite
            // 
            this.bColAvisSite.ChampSQL = "site.libelle";
            this.bColAvisSite.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisSite.ColForeColor = System.Drawing.Color.Black;
            this.bColAvisSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisSite.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColAvisSite.FormatChamp = RepCommon.ColumnCasing.ColNomUpperCase;
            this.bColAvisSite.IconPackImg = null;
            this.bColAvisSite.ListView = this.browseAvis;
            this.bColAvisSite.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColAvisSite.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisSite.Text = "Site Internet";
            this.bColAvisSite.Width = 90;
            // 
            // bColAvisClient
            // 
            this.bColAvisClient.ChampSQL = "membre.nom";
            this.bColAvisClient.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisClient.ColForeColor = System.Drawing.Color.Black;
            this.bColAvisClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisClient.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColAvisClient.FormatChamp = RepCommon.ColumnCasing.ColNom;
            this.bColAvisClient.IconPackImg = null;
            this.bColAvisClient.ListView = this.browseAvis;
            this.bColAvisClient.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColAvisClient.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisClient.Text = "Client";
            this.bColAvisClient.Width = 90;
            // 
            // bColAvisEmail
            // 
            this.bColAvisEmail.ChampSQL = "membre.mail";
            this.bColAvisEmail.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisEmail.ColForeColor = System.Drawing.Color.Black;
            this.bColAvisEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisEmail.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColAvisEmail.FormatChamp = RepCommon.ColumnCasing.ColLettre;
            this.bColAvisEmail.IconPackImg = null;
            this.bColAvisEmail.ListView = this.browseAvis;
            this.bColAvisEmail.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColAvisEmail.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisEmail.Text = "Adresse email";
            this.bColAvisEmail.Width = 100;
            // 
            // bColAvisDate
            // 
            this.bColAvisDate.ChampSQL = "UPPER(ur.date_rating)";
            this.bColAvisDate.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisDate.ColForeColor = System.Drawing.Color.Black;
            this.bColAvisDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisDate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColAvisDate.FormatChamp = RepCommon.ColumnCasing.ColDate;
            this.bColAvisDate.IconPackImg = null;
            this.bColAvisDate.ListView = this.browseAvis;
            this.bColAvisDate.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColAvisDate.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisDate.Text = "Date de l\'avis";
            this.bColAvisDate.Width = 90;
            // 
            // bColAvisEtat
            // 
            this.bColAvisEtat.ChampSQL = "ur.published";
            this.bColAvisEtat.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisEtat.ColForeColor = System.Drawing.Color.Black;
            this.bColAvisEtat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisEtat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColAvisEtat.FormatChamp = RepCommon.ColumnCasing.ColChaineIcone;
            this.bColAvisEtat.IconPackImg = null;
            this.bColAvisEtat.ImageIndex = 0;
            this.bColAvisEtat.ListView = this.browseAvis;
            this.bColAvisEtat.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColAvisEtat.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisEtat.Text = "Publié ?";
            this.bColAvisEtat.Width = 60;
            // 
            // bColAvisRate
            // 
            this.bColAvisRate.ChampSQL = "sdiv(ur.rate, 100)";
            this.bColAvisRate.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisRate.ColForeColor = System.Drawing.Color.Black;
            this.bColAvisRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisRate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColAvisRate.FormatChamp = RepCommon.ColumnCasing.ColNumerique2;
            this.bColAvisRate.IconPackImg = null;
            this.bColAvisRate.ListView = this.browseAvis;
            this.bColAvisRate.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColAvisRate.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisRate.Text = "Note";
            this.bColAvisRate.Width = 50;
            // 
            // bColAvisLibelle
            // 
            this.bColAvisLibelle.ChampSQL = "ur.libelle";
            this.bColAvisLibelle.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisLibelle.ColForeColor = System.Drawing.Color.Black;
            this.bColAvisLibelle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisLibelle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColAvisLibelle.IconPackImg = null;
            this.bColAvisLibelle.ListView = this.browseAvis;
            this.bColAvisLibelle.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColAvisLibelle.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColAvisLibelle.Text = "Libellé";
            this.bColAvisLibelle.Width = 200;
            // 
            // imageListAvis
            // 
            this.imageListAvis.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListAvis.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListAvis.TransparentColor = System.Drawing.Color.Transparent;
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
            // vTabControlAvis
            // 
            this.vTabControlAvis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControlAvis.Controls.Add(this.vTabPageAtraiter);
            this.vTabControlAvis.Controls.Add(this.vTabPageTous);
            this.vTabControlAvis.Location = new System.Drawing.Point(12, 12);
            this.vTabControlAvis.Name = "vTabControlAvis";
            this.vTabControlAvis.SelectedIndex = 0;
            this.vTabControlAvis.Size = new System.Drawing.Size(671, 343);
            this.vTabControlAvis.TabIndex = 5;
            this.vToolTip.SetToolTip(this.vTabControlAvis, "");
            this.vTabControlAvis.SelectedIndexChanged += new System.EventHandler(this.vTabControlAvis_SelectedIndexChanged);
            // 
            // vTabPageAtraiter
            // 
            this.vTabPageAtraiter.Controls.Add(this.browseAvis);
            this.vTabPageAtraiter.Location = new System.Drawing.Point(4, 22);
            this.vTabPageAtraiter.Name = "vTabPageAtraiter";
            this.vTabPageAtraiter.Padding = new System.Windows.Forms.Padding(3);
            this.vTabPageAtraiter.Size = new System.Drawing.Size(663, 317);
            this.vTabPageAtraiter.TabIndex = 0;
            this.vTabPageAtraiter.Text = "A traiter";
            this.vToolTip.SetToolTip(this.vTabPageAtraiter, "");
            this.vTabPageAtraiter.UseVisualStyleBackColor = true;
            // 
            // vTabPageTous
            // 
            this.vTabPageTous.Location = new System.Drawing.Point(4, 22);
            this.vTabPageTous.Name = "vTabPageTous";
            this.vTabPageTous.Size = new System.Drawing.Size(663, 317);
            this.vTabPageTous.TabIndex = 3;
            this.vTabPageTous.Text = "Tous";
            this.vToolTip.SetToolTip(this.vTabPageTous, "");
            // 
            // vButtonTemplateClose
            // 
            this.vButtonTemplateClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateClose.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Close;
            this.vButtonTemplateClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonTemplateClose.IconSize = 32;
            this.vButtonTemplateClose.Image = null;
            this.vButtonTemplateClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateClose.ImageFromIconPack = "Fermer";
            this.vButtonTemplateClose.Location = new System.Drawing.Point(608, 361);
            this.vButtonTemplateClose.MultiLineLabel = true;
            this.vButtonTemplateClose.Name = "vButtonTemplateClose";
            this.vButtonTemplateClose.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateClose.TabIndex = 11;
            this.vButtonTemplateClose.Text = "&Fermer";
            this.vToolTip.SetToolTip(this.vButtonTemplateClose, "Ferme la fenêtre");
            this.vButtonTemplateClose.UseVisualStyleBackColor = true;
            this.vButtonTemplateClose.Click += new System.EventHandler(this.vButtonTemplateClose_Click);
            // 
            // ListeUserRating
            // 
            this.AcceptButton = ((System.Windows.Forms.IButtonControl)(this.vButtonTemplateCreate));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = ((System.Windows.Forms.IButtonControl)(this.vButtonTemplateClose));
            this.ClientSize = new System.Drawing.Size(695, 397);
            this.Controls.Add(this.vButtonTemplateSup);
            this.Controls.Add(this.vButtonTemplateModify);
            this.Controls.Add(this.vButtonTemplateCreate);
            this.Controls.Add(this.vButtonTemplateClose);
            this.Controls.Add(this.vTabControlAvis);
            this.MinimumSize = new System.Drawing.Size(703, 431);
            this.Name = "ListeUserRating";
            this.Text = "Modération des avis clients";
            this.vToolTip.SetToolTip(this, "");
            this.vTabControlAvis.ResumeLayout(false);
            this.vTabPageAtraiter.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
