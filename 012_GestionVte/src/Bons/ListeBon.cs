/*
 * Shows the « bons » in a Browse grid, lets a barcode search narrow the grid to one bon, and
 * prints the selected bon. The constructor runs after InitializeComponent and adds formatting
 * procedures (CodeCde, PMontant) and the per-row hook _TransformeGT to the designer-built columns.
 * Printing goes from vEdition_Click to LectureEtEdition, which loads the bon inside
 * LienSGBDM.SGBDM.Action and hands it to PrintBon. PrintBon picks the ticket or cheque port, and
 * the completion callback refreshes the grid. The create, modify and delete events only set which
 * entry form type the grid opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Browse;
using DesignProgress;
using static DesignProgress.Traitment;
using norteRo;
using RepCommon;
using static RepCommon.ProcedureFormatage;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using VegaControl;

namespace GestionVte.Bons
{
	/// <summary>
	/// Description résumée de ListeBon.
	/// </summary>
	public sealed class ListeBon : AvForm.VForm
	{
        private System.ComponentModel.IContainer components;
        private Browse.Browse browse1;
        private VegaControl.Templates.VButtonTemplate vAnnule;
		private Browse.BrowseColumnHeader bcode;
		private Browse.BrowseColumnHeader bdate_emis;
		private Browse.BrowseColumnHeader bdate_retour;
		private Browse.BrowseColumnHeader btype_bon;
		private Browse.BrowseColumnHeader bmontant;
		private Browse.BrowseColumnHeader bn_retour;
		private Browse.BrowseColumnHeader bdate_validite;
		private Browse.BrowseColumnHeader bnom;
		private Browse.BrowseColumnHeader bprenom;
		private VegaControl.VTabControl vTabControl1;
		private VegaControl.VTabPage vTabPage1;
		private VegaControl.Templates.VButtonTemplate vSupp;
		private VegaControl.Templates.VButtonTemplate vModif;
		private VegaControl.Templates.VButtonTemplate vCreer;
		private LectureCodeBarres.ControlCode rechechecode;
		private LienSGBDM.UIs.FileSchema filecode;
		private VegaControl.Templates.VButtonTemplate vEdition;
		private Browse.BrowseColumnHeader bDateVte;
		private Browse.BrowseColumnHeader bMagasin;
		private Browse.BrowseColumnHeader bCaisse;
		private Browse.BrowseColumnHeader bn_debit;
		private Browse.BrowseColumnHeader blibelle;
        private System.Windows.Forms.ImageList imageList1;
        private Listes.BStyle bStyleVide;
        private Listes.BStyle bStyleEditer;
		private Browse.BrowseColumnHeader breserv;

		public ListeBon()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
            // These settings must follow InitializeComponent, because the column fields are null
            // before it runs. They override designer values; for example, bn_debit changes from
            // Transform to Code.
            btype_bon.FormatChamp = ColumnCasing.Transform;
            btype_bon.procStyle = CEnum<TType_Bon>.PEnum;
            bn_debit.procStyle = PCode;
            bn_debit.FormatChamp = ColumnCasing.Code;
            
            //
            // On indique que sur le nom de point de vente, on ne doit tenir compte que du magasin
            Browse.AutoFormat.ForceFormat(bMagasin, FormatHeaderType.PuntoVendita,"ma");
            bmontant.FormatChamp = ColumnCasing.Transform;
            bmontant.procStyle = PMontant;
            // The three fields reach PMontant in this order as args[0..2]. Reordering them breaks
            // the indices that PMontant reads.
            bmontant.ChampSQL = "b.montant, mon.symbole, b.pourcentage";

            // The adding order gives index 0 to NullIcon and index 1 to MiseJourOK, which matches
            // bStyleVide.ImageIndex 0 and bStyleEditer.ImageIndex 1.
            imageList1.Images.Add(LoadResources.LoadPack.Images("NullIcon"));
            imageList1.Images.Add(LoadResources.LoadPack.Images("MiseJourOK"));
            btype_bon.InfoToolTip = LoadResources.LoadPack.Translate("?IMG<MiseJourOK> Bons édités au moins une fois\n?IMG<NullIcon> Bons jamais édités");

            // Called for each row read, so _TransformeGT can style the row from its flag.
            browse1.procGT = new Browse.PTransformeGT(_TransformeGT);
            //----
            // Réservations / Commandes
            //----
            Browse.AutoFormat.ForceFormat(breserv, Browse.FormatHeaderType.CommandeCli, "b");
            // The positions are mapped in CodeCde as 0 no_si_entcdecli, 1 code_ent, 2 date_cde, 3
            // typecommande and 4 no_external.
            breserv.ChampSQL = "se.no_si_entcdecli, se.code_ent, se.date_cde, se.typecommande, se.no_external";
            breserv.procStyle = CodeCde;
		}

        /// <summary>
        /// Returns an empty text when the bon has no linked order number. Otherwise a null
        /// no_external becomes "0" and a null code_ent becomes 0. The date and the order type are
        /// cast without a null check, so they must be present whenever the number is.
        /// </summary>
        private string CodeCde(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] args)
        {
            if (args[0] == null || args[0] == DBNull.Value)
                return "";
            return piu_iCatalog.GestionCdes.CommandeClient.FormatNoCde(args[0].ToString(),
                (args[4] == null || args[4] == DBNull.Value) ? "0" : args[4].ToString(),
                (args[1] == null || args[1] == DBNull.Value) ? 0 : (long)args[1],
                (DateTime)args[2], (TypeCdeClient)args[3]);
        }

        /// <summary>
        /// With no pourcentage, falls back to the usual price formatting. Otherwise the fraction is
        /// scaled to a percent: 0.15 with symbol S gives "15,00 % (en S)" under a French culture,
        /// because the decimal keeps scale 2.
        /// </summary>
        private string PMontant(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] args)
        {
            if(args[2] == null || args[2] == DBNull.Value)
                return ProcedureFormatage.PPrix(UserParams,IDonneeTransform,args);
            return string.Format("{0} % (en {1})",(decimal)args[2]*100, args[1]);
        }

        /// <summary>
        /// Reads b.flag, added by SqlAddColSelect, and styles the first cell of the last item in
        /// the collection. This relies on the row just built being at the end. A clear Edite bit
        /// gives the NullIcon style; a set bit gives the MiseJourOK style.
        /// </summary>
        private void _TransformeGT(IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, Listes.BListViewItemCollection items, Listes.BListViewItem Item)
        {
            if((Reader.GetInt32(Reader.GetOrdinal("flag")) & (int)BonFlag.Edite) == 0)
                items[items.Count-1].data[0].Apparence = (int)Browse.StyleBrowse.EmptyStyle;
            else
                items[items.Count-1].data[0].Apparence = (int)Browse.StyleBrowse.EditerStyle;
        }

        /// <summary>
        /// Cancels any running grid search, then reduces the "Bons" filter to the found number. If
        /// the grid has no current filter, it returns with the list unchanged.
        /// </summary>
        private void rechechecode_EvRechercheTerminer(object sender, EventArgsSelect e)
        {
            QueVeuxTu.RetourBon TmpOut;
            const string ConstNoBon = "Bons";
            TmpOut = (QueVeuxTu.RetourBon)e.Parametre;
            this.browse1.CancelRecherche();
            // 1 - on cherche si c'est une recheche dans la browse
            // récupération des filtres actifs dans la browse
            Filters.FilterComponent MFiltreBrowse = this.browse1.CurrentFilter;
            if (MFiltreBrowse == null)
                return;
            // Reset, exclude-all, then include must run in this order so that only the one number
            // passes the filter.
            MFiltreBrowse.ResetFilter();
            MFiltreBrowse.ExcludeAll(ConstNoBon);
            MFiltreBrowse.Include(ConstNoBon, TmpOut.No_Bon.ToString());
            this.browse1.SetFilters(MFiltreBrowse.XMLFilter, "");
            this.browse1.ActiveFocus = true;

            // on met en valeur la ligne sélectionnée
            this.browse1.GeneListe(TmpOut.No_Bon);
        }

        private void vEdition_Click(object sender, EventArgs e)
        {
            // Prints only when the grid has a valid selection. ChampDeReference holds the b.no_bon
            // value of that selection.
            if(browse1.SelectValide())
                LectureEtEdition(this,(string)browse1.ChampDeReference,delegate(Traitment t, ProgressStats s) {
                    this.browse1.GeneListe();
                });
        }

        /// <summary>
        /// Reads the store number before Action runs, then loads and prints the bon inside the
        /// Action with its context. The second delegate passes the end of the treatment to
        /// GraphicProc; when GraphicProc is null, no callback is made.
        /// </summary>
        public static void LectureEtEdition(AvForm.VForm Form, string No_Bon, TraitmentEventHandler GraphicProc=null)
        {
            string no_magasin;
            // On récupére les informations sur le magasin qui effectue la lecture
            no_magasin = LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin;
            LienSGBDM.SGBDM.Action(Form, delegate(LienSGBDM.ContexteFrontEnd c) 
            {
                norteRo.Metier.Vente.MetierBon MBon;
                MBon = norteRo.Metier.Vente.MetierBon.LoadFromBon(c,No_Bon);
                PrintBon(c, MBon, no_magasin);
            }
                ,delegate(Traitment t)
                {
                   if(GraphicProc != null)
                       GraphicProc(t,t.Stats);
                }
                ,null
                );
        }

        public static void PrintBon(ContexteMetier ContexteMetier, norteRo.Metier.Vente.MetierBon Bon, string no_magasin, piu_Ventes.MetierDebit MetierDebit = null)
        {
            // Uses the ticket port when the option for this bon's type prints on Imprimante4Cm or
            // when no cheque port is configured; otherwise it uses the cheque port. MetierDebit is
            // passed through unchanged.
            if (ContexteMetier.UserParams.LocalComportement.OptionVente.SelectParamBon(Bon.GetBonTypeBon()).Support == TemplateObjet.ParamsControl.TypeParametre.OptionsBon.TSupport.Imprimante4Cm ||
                ImpressionDirect.ParamIDirect.OptionIDirect.PortCheque == null)
                ImpressionDirect.ParamIDirect.OptionIDirect.PortTicket.PrintBon(ContexteMetier, Bon, no_magasin,MetierDebit);
            else
                ImpressionDirect.ParamIDirect.OptionIDirect.PortCheque.PrintBon(ContexteMetier, Bon, no_magasin,MetierDebit);
        }

		private void browse1_EventCreation(object sender, Listes.BrowseEventDataArgs e)
		{
			// An assembly-qualified type name that the grid uses to open its entry form.
			browse1.TypeFormSaisie = "GestionVte.Bons.CreationBons, GestionVte";
		}

		private void browse1_EventModification(object sender, Listes.BrowseEventDataArgs e)
		{
			browse1.TypeFormSaisie = "GestionVte.Bons.ModifBons, GestionVte";
		}

		private void browse1_EventSuppression(object sender, Listes.BrowseEventDataArgs e)
		{
			// Deletion opens the same ModifBons form as modification.
			browse1.TypeFormSaisie = "GestionVte.Bons.ModifBons, GestionVte";
		}

		private void vAnnule_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only on an explicit dispose, before the base
			// cleanup.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GestionVte.Bons.ListeBon));
            this.browse1 = new Browse.Browse();
            this.vCreer = new VegaControl.Templates.VButtonTemplate();
            this.vModif = new VegaControl.Templates.VButtonTemplate();
            this.vSupp = new VegaControl.Templates.VButtonTemplate();
            this.btype_bon = new Browse.BrowseColumnHeader();
            this.bcode = new Browse.BrowseColumnHeader();
            this.bdate_emis = new Browse.BrowseColumnHeader();
            this.bdate_retour = new Browse.BrowseColumnHeader();
            this.bmontant = new Browse.BrowseColumnHeader();
            this.bn_retour = new Browse.BrowseColumnHeader();
            this.bdate_validite = new Browse.BrowseColumnHeader();
            this.bnom = new Browse.BrowseColumnHeader();
            this.bprenom = new Browse.BrowseColumnHeader();
            this.bDateVte = new Browse.BrowseColumnHeader();
            this.bMagasin = new Browse.BrowseColumnHeader();
            this.bCaisse = new Browse.BrowseColumnHeader();
            this.bn_debit = new Browse.BrowseColumnHeader();
            this.blibelle = new Browse.BrowseColumnHeader();
            this.breserv = new Browse.BrowseColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.bStyleVide = new Listes.BStyle();
            this.bStyleEditer = new Listes.BStyle();
            this.vAnnule = new VegaControl.Templates.VButtonTemplate();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.vEdition = new VegaControl.Templates.VButtonTemplate();
            this.filecode = new LienSGBDM.UIs.FileSchema(this.components);
            this.rechechecode = new LectureCodeBarres.ControlCode();
            this.vTabControl1.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // browse1
            // 
            this.browse1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browse1.BClone = null;
            this.browse1.BCreer = this.vCreer;
            this.browse1.BLien = null;
            this.browse1.BModifier = this.vModif;
            this.browse1.BSelect = null;
            this.browse1.BSupprimer = this.vSupp;
            this.browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browse1.ColorGrille = System.Drawing.Color.LightGray;
            this.browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browse1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browse1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.btype_bon,
            this.bcode,
            this.bdate_emis,
            this.bdate_retour,
            this.bmontant,
            this.bn_retour,
            this.bdate_validite,
            this.bnom,
            this.bprenom,
            this.bDateVte,
            this.bMagasin,
            this.bCaisse,
            this.bn_debit,
            this.blibelle,
            this.breserv});
            this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse1.GuidBrowse = "{D4E6B697-315F-4DE7-9C05-DC7F6C4AEFB5}";
            this.browse1.Join_collapse_limit = 10;
            this.browse1.LinkedTabForms = null;
            this.browse1.Location = new System.Drawing.Point(0, 0);
            this.browse1.Metro = false;
            this.browse1.MultiSelect = true;
            this.browse1.Name = "browse1";
            this.browse1.Rights = ((IOLicence.CSTRights)((((IOLicence.CSTRights.AddOk | IOLicence.CSTRights.ModifOk) 
            | IOLicence.CSTRights.DelOk) 
            | IOLicence.CSTRights.SelectOk)));
            this.browse1.SelectNiveauTree = 0;
            this.browse1.Size = new System.Drawing.Size(429, 225);
            this.browse1.SmallImageList = this.imageList1;
            this.browse1.SqlAddColSelect = "b.flag";
            this.browse1.SqlAddTable = resources.GetString("browse1.SqlAddTable");
            this.browse1.SqlChampDeReference = "b.no_bon";
            this.browse1.SQLLien = "";
            this.browse1.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyleVide,
            this.bStyleEditer});
            this.browse1.SupportLocalization = false;
            this.browse1.TabIndex = 0;
            this.browse1.TailleHeader = 20;
            this.browse1.Tailleligne = 18;
            this.browse1.TailleSupHeader = 20;
            this.browse1.Text = "browse1";
            this.vToolTip.SetToolTip(this.browse1, "");
            this.browse1.TreeColumn = null;
            this.browse1.TypeFormSaisie = "";
            this.browse1.EventCreation += new Listes.EventData(this.browse1_EventCreation);
            this.browse1.EventModification += new Listes.EventData(this.browse1_EventModification);
            this.browse1.EventSuppression += new Listes.EventData(this.browse1_EventSuppression);
            // 
            // vCreer
            // 
            this.vCreer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Nouveau;
            this.vCreer.Location = new System.Drawing.Point(0, 231);
            this.vCreer.Name = "vCreer";
            this.vCreer.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vCreer, "Crée un nouvel enregistrement");
            this.vCreer.UseVisualStyleBackColor = true;
            // 
            // vModif
            // 
            this.vModif.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modifier;
            this.vModif.Location = new System.Drawing.Point(81, 231);
            this.vModif.Name = "vModif";
            this.vModif.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vModif, "Modifie l\'enregistrement actuellement sélectionné");
            this.vModif.UseVisualStyleBackColor = true;
            // 
            // vSupp
            // 
            this.vSupp.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Effacer;
            this.vSupp.Location = new System.Drawing.Point(162, 231);
            this.vSupp.Name = "vSupp";
            this.vSupp.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vSupp, "Supprime l\'enregistrement actuellement sélectionné");
            this.vSupp.UseVisualStyleBackColor = true;
            // 
            // btype_bon
            // 
            this.btype_bon.AutoGt = true;
            this.btype_bon.ChampSQL = "b.type_bon";
            this.btype_bon.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btype_bon.ColForeColor = System.Drawing.Color.Black;
            this.btype_bon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btype_bon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btype_bon.IconPackImg = null;
            this.btype_bon.ListView = this.browse1;
            this.btype_bon.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btype_bon.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.btype_bon.Text = "Type de bon";
            this.btype_bon.Width = 70;
            // 
            // bcode
            // 
            this.bcode.AutoGt = true;
            this.bcode.ChampSQL = "c.code";
            this.bcode.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bcode.ColForeColor = System.Drawing.Color.Black;
            this.bcode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bcode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bcode.IconPackImg = null;
            this.bcode.ImageIndex = 0;
            this.bcode.ListView = this.browse1;
            this.bcode.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bcode.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.bcode.Text = "Code barres";
            this.bcode.Width = 90;
            // 
            // bdate_emis
            // 
            this.bdate_emis.AutoGt = true;
            this.bdate_emis.ChampSQL = "b.date_emis";
            this.bdate_emis.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bdate_emis.ColForeColor = System.Drawing.Color.Black;
            this.bdate_emis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bdate_emis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bdate_emis.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bdate_emis.IconPackImg = null;
            this.bdate_emis.ListView = this.browse1;
            this.bdate_emis.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bdate_emis.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.bdate_emis.Text = "Date d\'émission";
            this.bdate_emis.Width = 80;
            // 
            // bdate_retour
            // 
            this.bdate_retour.AutoGt = true;
            this.bdate_retour.ChampSQL = "b.date_retour";
            this.bdate_retour.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bdate_retour.ColForeColor = System.Drawing.Color.Black;
            this.bdate_retour.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bdate_retour.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bdate_retour.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bdate_retour.IconPackImg = null;
            this.bdate_retour.ListView = this.browse1;
            this.bdate_retour.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bdate_retour.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.bdate_retour.Text = "Date du dernier retour";
            this.bdate_retour.Width = 80;
            // 
            // bmontant
            // 
            this.bmontant.AutoGt = true;
            this.bmontant.ChampSQL = "b.montant";
            this.bmontant.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bmontant.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bmontant.ColForeColor = System.Drawing.Color.Black;
            this.bmontant.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bmontant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bmontant.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bmontant.IconPackImg = null;
            this.bmontant.InfoToolTip = "Montant ou pourcentage";
            this.bmontant.ListView = this.browse1;
            this.bmontant.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bmontant.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.bmontant.Text = "Valeur";
            this.bmontant.Width = 80;
            // 
            // bn_retour
            // 
            this.bn_retour.AutoGt = true;
            this.bn_retour.ChampSQL = "b.n_retour";
            this.bn_retour.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bn_retour.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bn_retour.ColForeColor = System.Drawing.Color.Black;
            this.bn_retour.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bn_retour.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bn_retour.FormatChamp = RepCommon.ColumnCasing.Nombre;
            this.bn_retour.IconPackImg = null;
            this.bn_retour.ListView = this.browse1;
            this.bn_retour.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bn_retour.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.bn_retour.Text = "Nombre de retours";
            this.bn_retour.Width = 80;
            // 
            // bdate_validite
            // 
            this.bdate_validite.AutoGt = true;
            this.bdate_validite.ChampSQL = "b.date_validite";
            this.bdate_validite.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bdate_validite.ColForeColor = System.Drawing.Color.Black;
            this.bdate_validite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bdate_validite.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bdate_validite.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bdate_validite.IconPackImg = null;
            this.bdate_validite.ListView = this.browse1;
            this.bdate_validite.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bdate_validite.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bdate_validite.Text = "Date de validité";
            this.bdate_validite.Width = 80;
            // 
            // bnom
            // 
            this.bnom.AutoGt = true;
            this.bnom.ChampSQL = "m.nom";
            this.bnom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bnom.ColForeColor = System.Drawing.Color.Black;
            this.bnom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bnom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bnom.FormatChamp = RepCommon.ColumnCasing.NomPropre;
            this.bnom.IconPackImg = null;
            this.bnom.ListView = this.browse1;
            this.bnom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bnom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.bnom.Text = "Nom";
            this.bnom.Width = 80;
            // 
            // bprenom
            // 
            this.bprenom.AutoGt = true;
            this.bprenom.ChampSQL = "m.prenom";
            this.bprenom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bprenom.ColForeColor = System.Drawing.Color.Black;
            this.bprenom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bprenom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bprenom.IconPackImg = null;
            this.bprenom.ListView = this.browse1;
            this.bprenom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bprenom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.bprenom.Text = "Prénom";
            this.bprenom.Width = 80;
            // 
            // bDateVte
            // 
            this.bDateVte.AutoGt = true;
            this.bDateVte.ChampSQL = "e.date_vte";
            this.bDateVte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDateVte.ColForeColor = System.Drawing.Color.Black;
            this.bDateVte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDateVte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateVte.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bDateVte.IconPackImg = null;
            this.bDateVte.ListView = this.browse1;
            this.bDateVte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateVte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.bDateVte.Text = "Date de la journée de ventes";
            this.bDateVte.Width = 50;
            // 
            // bMagasin
            // 
            this.bMagasin.AutoGt = true;
            this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasin.ColForeColor = System.Drawing.Color.Black;
            this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagasin.IconPackImg = null;
            this.bMagasin.ListView = this.browse1;
            this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.bMagasin.Text = "Magasin";
            this.bMagasin.Width = 50;
            // 
            // bCaisse
            // 
            this.bCaisse.AutoGt = true;
            this.bCaisse.ChampSQL = "e.caisse";
            this.bCaisse.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bCaisse.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCaisse.ColForeColor = System.Drawing.Color.Black;
            this.bCaisse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCaisse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCaisse.FormatChamp = RepCommon.ColumnCasing.No_Caisse;
            this.bCaisse.IconPackImg = null;
            this.bCaisse.ListView = this.browse1;
            this.bCaisse.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCaisse.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.bCaisse.Text = "Caisse";
            // 
            // bn_debit
            // 
            this.bn_debit.AutoGt = true;
            this.bn_debit.ChampSQL = "COALESCE(l.n_debit, \'0\')";
            this.bn_debit.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bn_debit.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bn_debit.ColForeColor = System.Drawing.Color.Black;
            this.bn_debit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bn_debit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bn_debit.FormatChamp = RepCommon.ColumnCasing.Transform;
            this.bn_debit.IconPackImg = null;
            this.bn_debit.ListView = this.browse1;
            this.bn_debit.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bn_debit.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.bn_debit.Text = "Code du débit";
            this.bn_debit.Width = 50;
            // 
            // blibelle
            // 
            this.blibelle.AutoGt = true;
            this.blibelle.ChampSQL = "b.libelle";
            this.blibelle.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.blibelle.ColForeColor = System.Drawing.Color.Black;
            this.blibelle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.blibelle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.blibelle.IconPackImg = null;
            this.blibelle.ListView = this.browse1;
            this.blibelle.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.blibelle.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.blibelle.Text = "Libellé";
            this.blibelle.Width = 80;
            // 
            // breserv
            // 
            this.breserv.AutoGt = true;
            this.breserv.ChampSQL = "b.no_si_entcdecli";
            this.breserv.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.breserv.ColForeColor = System.Drawing.Color.Black;
            this.breserv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.breserv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.breserv.FormatChamp = RepCommon.ColumnCasing.Transform;
            this.breserv.IconPackImg = null;
            this.breserv.ListView = this.browse1;
            this.breserv.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.breserv.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);            
            this.breserv.Text = "Numéro réservations/Devis/Commandes clients";
            this.breserv.Width = 60;            
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bStyleVide
            // 
            this.bStyleVide.BackColor = System.Drawing.Color.White;
            this.bStyleVide.CadreColor = System.Drawing.Color.Black;
            this.bStyleVide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleVide.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleVide.IconPackImg = null;
            this.bStyleVide.IconSize = 32;
            this.bStyleVide.ImageIndex = 0;
            this.bStyleVide.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleVide.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleVide.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleEditer
            // 
            this.bStyleEditer.BackColor = System.Drawing.Color.White;
            this.bStyleEditer.CadreColor = System.Drawing.Color.Black;
            this.bStyleEditer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleEditer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleEditer.IconPackImg = null;
            this.bStyleEditer.IconSize = 32;
            this.bStyleEditer.ImageIndex = 1;
            this.bStyleEditer.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleEditer.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleEditer.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vAnnule
            // 
            this.vAnnule.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.AnnulerFermer;
            this.vAnnule.Location = new System.Drawing.Point(374, 298);
            this.vAnnule.Name = "vAnnule";
            this.vAnnule.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vAnnule, "Ferme la fenêtre");
            this.vAnnule.UseVisualStyleBackColor = true;
            this.vAnnule.Click += new System.EventHandler(this.vAnnule_Click);
            // 
            // vTabControl1
            // 
            this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControl1.Controls.Add(this.vTabPage1);
            this.vTabControl1.Location = new System.Drawing.Point(12, 12);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(437, 280);
            this.vTabControl1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.vEdition);
            this.vTabPage1.Controls.Add(this.vSupp);
            this.vTabPage1.Controls.Add(this.vModif);
            this.vTabPage1.Controls.Add(this.vCreer);
            this.vTabPage1.Controls.Add(this.browse1);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(429, 254);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Liste des bons";
            this.vToolTip.SetToolTip(this.vTabPage1, "");
            // 
            // vEdition
            // 
            this.vEdition.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.PrintActiv;
            this.vEdition.Location = new System.Drawing.Point(354, 231);
            this.vEdition.Name = "vEdition";
            this.vEdition.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vEdition, "Valide les modifications et prépare l\'impression des informations");
            this.vEdition.UseVisualStyleBackColor = true;
            this.vEdition.Click += new System.EventHandler(this.vEdition_Click);
            // 
            // filecode
            // 
            this.filecode.Table = "code";
            // 
            // rechechecode
            // 
            this.rechechecode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rechechecode.Champs = "code";
            this.rechechecode.FileSchema = this.filecode;
            this.rechechecode.ForceColor = false;
            this.rechechecode.KeepDisplay = false;
            this.rechechecode.Location = new System.Drawing.Point(12, 300);
            this.rechechecode.Name = "rechechecode";
            this.rechechecode.Size = new System.Drawing.Size(164, 20);
            this.rechechecode.SupportTransparency = false;
            this.rechechecode.TabIndex = 2;
            this.rechechecode.TextInterieur = "Recherche par codes...";
            this.vToolTip.SetToolTip(this.rechechecode, "Recherche d\'un bon à l\'aide de son code barres");
            this.rechechecode.TypeRecherche = LectureCodeBarres.TypeRecherche.Bon;
            this.rechechecode.EvRechercheTerminee += new System.EventHandler<norteRo.EventArgsSelect>(this.rechechecode_EvRechercheTerminer);
            // 
            // ListeBon
            // 
            this.AcceptButton = this.vCreer;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vAnnule;
            this.ClientSize = new System.Drawing.Size(461, 333);
            this.Controls.Add(this.rechechecode);
            this.Controls.Add(this.vTabControl1);
            this.Controls.Add(this.vAnnule);
            this.Name = "ListeBon";
            this.Text = "Liste des bons";
            this.vToolTip.SetToolTip(this, "");
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
	}
}
