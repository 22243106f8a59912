/*
 * Shows customer orders, reservations and quotes in a grid, limited to orders in a fixed set of
 * open states whose lines match the model criteria selected in a parent TabFicheStock. When that
 * parent becomes visible, ContextControlChanged builds the WHERE clause from the parent's criteria
 * numbers and stores it in _baseQuery. UpdateData then reloads the grid only when that clause
 * differs from the last one loaded. While rows load, a callback sets each row's appearance from
 * its order type, and column formatters turn state codes and order fields into text.
 */
using AvForm.FormFlottante;
using Browse;
using Listes;
using logger;
using LoadResources;
using RepCommon;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TemplateObjet;
using ParamsControl = TemplateObjet.ParamsControl;
using VegaControl;

namespace FicheStock
{
    class VisioCdesClient : TabForm
    {
        #region Variable

        /// <summary>
        /// Header showing the current model; it lives in vPanel1 and is refreshed whenever the
        /// parent raises EvEventInfo.
        /// </summary>
        public IModele     infoModele1;

        /// <summary>
        /// Set once the EvEventInfo handler is attached, because ContextControlChanged runs on
        /// every visibility change and would otherwise add one more handler each time.
        /// </summary>
        private bool       test          = false;

        /// <summary>
        /// Ordinal of the typecommande column, looked up on the first row read (-1 means not yet
        /// resolved) and reused for every later row and reload.
        /// </summary>
        private int        _Pos1         = -1;

        /// <summary>
        /// Last WHERE clause actually loaded into browse2; UpdateData compares against it to skip
        /// needless reloads.
        /// </summary>
        private string     _cacheRef     = "";
        /// <summary>
        /// Clause built by ContextControlChanged; it stays empty until the parent has been shown,
        /// and UpdateData loads nothing while it is empty.
        /// </summary>
        private string     _baseQuery    = "";

        private IContainer components    = null;

        private VPanel     vPanel1;
        private VPanel     vPanel2;
        private Browse.Browse     browse2;
        private BrowseColumnHeader  bColCdeSite;
        private BrowseColumnHeader  bColCdeClient;
        private BrowseColumnHeader  bColCdeDateCde;
        private BrowseColumnHeader  bColCdeEtatCde;
        private BrowseColumnHeader bColCdeRemise;
        private BrowseColumnHeader bColCdeFdP;
        private BrowseColumnHeader bColCdeTotalTTC;
        private BrowseColumnHeader  bColCdeNoCde;
        private BrowseColumnHeader bColCdeProfil;
        private ImageList imageList1;

        private BStyle bStyle1;
        private BStyle bStyle2;
        private BStyle bStyle3;
        private BStyle bStyle4;
        #endregion

        #region Constructeur
        public VisioCdesClient()
        {
            InitializeComponent();

            infoModele1      = new IModele();

            // Hidden while docked; Transfert_EventFlottant and Transfert_EventEncrage toggle it.
            vPanel1.Visible  = false;
            vPanel1.Controls.Add(infoModele1);

            vPanel1.Height   = infoModele1.Height+4;
            infoModele1.Dock = DockStyle.Top;

            bColCdeEtatCde.procStyle         = FormatCdeState;

            Browse.AutoFormat.ForceFormat(bColCdeNoCde    , FormatHeaderType.EnteteCommuneBleu, new string[] { "entete" });
            Browse.AutoFormat.ForceFormat(bColCdeTotalTTC , FormatHeaderType.EnteteCommuneMauve, new string[] { "mag" });
            Browse.AutoFormat.ForceFormat(bColCdeFdP      , FormatHeaderType.EnteteCommuneMauve, new string[] { "mag" });
            Browse.AutoFormat.ForceFormat(bColCdeRemise   , FormatHeaderType.EnteteCommuneMauve, new string[] { "mag" });
            // These five fields reach FormatNum as args[0] to args[4] in this order, so reordering
            // them breaks FormatNum.
            bColCdeNoCde.ChampSQL = "entete.no_si_entcdecli, entete.code_ent, entete.date_cde, entete.typecommande, entete.no_external";

            bColCdeNoCde.procStyle           = FormatNum;

            // The order of these adds fixes image indices 0 to 3, which bStyle1 to bStyle4
            // reference through ImageIndex.
            imageList1.Images.Add(LoadPack.Images("CdeCliInternet"    ));
            imageList1.Images.Add(LoadPack.Images("CdeCliReservation" ));
            imageList1.Images.Add(LoadPack.Images("CdeCliNegoce"      ));
            imageList1.Images.Add(LoadPack.Images("CdeCliDevis"       ));

            browse2.procGT = (IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item) =>
            {
                // The row just added is the last one in the collection, so the callback styles
                // that row.
                BListViewItem item = items[items.Count - 1];
                if(_Pos1 == -1)
                {
                    _Pos1 = Reader.GetOrdinal("typecommande"); 
                }
                // Type codes not listed below leave the row's Apparence unchanged.
                switch ((TypeCdeClient)Reader.GetInt32(_Pos1))
                {

                    case TypeCdeClient.CdeInternet:     item.data[0].Apparence = 2; break; 
                    case TypeCdeClient.Reservation:     item.data[0].Apparence = 3; break; 
                    case TypeCdeClient.CommandeClient:  item.data[0].Apparence = 4; break; 
                    case TypeCdeClient.Devis:           item.data[0].Apparence = 5; break; 

                    default:
                        break;
                }
            };

            bColCdeNoCde.InfoToolTip   = LoadPack.Translate("Numéro\n?IMG<CdeCliInternet> Commandes clients internet"
                                                          +"\n?IMG<CdeCliReservation> Réservation clients magasins"
                                                          +"\n?IMG<CdeCliNegoce> Commandes clients"                 
                                                          +"\n?IMG<CdeCliDevis> Devis");

            // Built from the runtime type, so a derived form gets its own save name.
            browse2.NomDeSauveGarde    = "browse2" + this.GetType().ToString();
           
        }
        #endregion
         
        #region TransfertParent
        /// <summary>
        /// Runs on each context change; only a TabFicheStock context is handled, and the grid is
        /// rebuilt only while it is visible.
        /// </summary>
        public override void ContextControlChanged(Control ContextControl, bool IsVisible)
        {
            if (ContextControl is TabFicheStock)
            {
                TabFicheStock vu = ContextControl as TabFicheStock;
                if (!test)
                {
                    vu.EvEventInfo += (sender, e) => 
                    {
                        infoModele1.ModifInfo( e.InfoCurrentModele);
                        browse2.Text = infoModele1.NomDuModele();
                    };
                    test = true;
                }

                if (IsVisible)
                {
                    infoModele1.BrowseRef = vu.BrowseCritmod;

                    // An empty criteria list becomes "0" so that IN() stays well-formed SQL.
                    string ls = StringSQL.GenerationIN(vu.GetNoCritmods());
                    if (ls == "") ls = "0";
                    StringBuilder sb = new StringBuilder();

                    // The result is "(entete.etat = a OR … OR entete.etat = f) AND l.no_critmod
                    // IN(…)"; the parentheses matter because AND binds tighter than OR, and
                    // without them the IN filter would apply only to the last state.
                    sb.AppendFormat("(entete.etat = {0}", (int)CdeClientState.EnAttentePaiement );
                    sb.AppendFormat(" OR entete.etat = {0}", (int)CdeClientState.ControleOK);
                    sb.AppendFormat(" OR entete.etat = {0}", (int)CdeClientState.vLabelise);
                    sb.AppendFormat(" OR entete.etat = {0}", (int)CdeClientState.vAvalider);
                    sb.AppendFormat(" OR entete.etat = {0}", (int)CdeClientState.vCde_Attente_OA_validee);
                    sb.AppendFormat(" OR entete.etat = {0})", (int)CdeClientState.vControlee);

                    sb.AppendFormat(" AND l.no_critmod IN({0})", ls);
                    browse2.SqlAddWhere = sb.ToString();
                    _baseQuery          = browse2.SqlAddWhere;

                    UpdateData();
                }
            }

            base.ContextControlChanged(ContextControl, IsVisible);
        }
        #endregion

        #region Format Colonne
        /// <summary>
        /// args[0] holds the raw entete.etat value, which is cast to CdeClientState for its
        /// description; with no args the cell shows "?".
        /// </summary>
        private string FormatCdeState(ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] args)
        {
            if (args.Length > 0)
                return EnumDescription.ReturnDescription((CdeClientState)args[0]);
            return "?";
        }
        /// <summary>
        /// Indices follow bColCdeNoCde.ChampSQL: 0 order number, 1 code_ent, 2 date, 3 type, 4
        /// no_external. A null or DBNull code_ent becomes 0L and no_external becomes "0"; the date
        /// and type are cast without such a check.
        /// </summary>
        private string FormatNum(ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] args)
        {
            return piu_iCatalog.GestionCdes.CommandeClient.FormatNoCde(args[0].ToString(), 
                                                                (args[4] == null || args[4] == DBNull.Value) ? "0" : args[4].ToString(),
                                                                (args[1] == null || args[1] == DBNull.Value) ? 0L : (long)args[1], (System.DateTime)args[2],(TypeCdeClient)args[3]);
        }
        #endregion

        #region indexation
        private void UpdateData()
        {

            string cacheKey = _baseQuery;

            // For example, showing the parent twice with the same criteria builds the same clause;
            // the second call finds _cacheRef equal to it and skips GeneListe.
            if(_baseQuery != "" && _cacheRef != cacheKey)
            {
                browse2.SqlAddWhere = cacheKey;
                _cacheRef = cacheKey;
                browse2.GeneListe();
            }
        }
        #endregion

        #region Evenement
        private void Transfert_EventEncrage(object sender, System.EventArgs e)
        {
            // Docked: the model header is hidden.
            vPanel1.Visible = false;
        }
        private void Transfert_EventFlottant(object sender, System.EventArgs e)
        {
            vPanel1.Visible = true;
        }
        #endregion

        #region Evenement des colonnes du browse
        private void browse2_AvantAddColonneTaille(object sender, BrowseEventColonnneTaille e)
        {
            // Right-aligns every column sized through this event.
            e.ColonneTaille.ColAlign = ContentAlignment.MiddleRight;
        }
        #endregion


        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components owned by the container, such as imageList1, are released only on explicit
            // disposal.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisioCdesClient));
            this.vPanel1 = new VegaControl.VPanel();
            this.vPanel2 = new VegaControl.VPanel();
            this.browse2 = new Browse.Browse();
            this.bColCdeNoCde = new Browse.BrowseColumnHeader();
            this.bColCdeSite = new Browse.BrowseColumnHeader();
            this.bColCdeClient = new Browse.BrowseColumnHeader();
            this.bColCdeDateCde = new Browse.BrowseColumnHeader();
            this.bColCdeEtatCde = new Browse.BrowseColumnHeader();
            this.bColCdeRemise = new Browse.BrowseColumnHeader();
            this.bColCdeFdP = new Browse.BrowseColumnHeader();
            this.bColCdeTotalTTC = new Browse.BrowseColumnHeader();
            this.bColCdeProfil = new Browse.BrowseColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.bStyle1 = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.bStyle3 = new Listes.BStyle();
            this.bStyle4 = new Listes.BStyle();
            this.vPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // vPanel1
            // 
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(545, 25);
            this.vPanel1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // vPanel2
            // 
            this.vPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel2.Controls.Add(this.browse2);
            this.vPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanel2.Location = new System.Drawing.Point(0, 25);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new System.Drawing.Size(545, 182);
            this.vPanel2.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vPanel2, "");
            // 
            // browse2
            // 
            this.browse2.ActiveLecture = false;
            this.browse2.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browse2.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browse2.BClone = null;
            this.browse2.BCreer = null;
            this.browse2.BLien = null;
            this.browse2.BModifier = null;
            this.browse2.BSelect = null;
            this.browse2.BSupprimer = null;
            this.browse2.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browse2.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browse2.ColorGrille = System.Drawing.Color.LightGray;
            this.browse2.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browse2.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browse2.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browse2.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browse2.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColCdeNoCde,
            this.bColCdeSite,
            this.bColCdeClient,
            this.bColCdeDateCde,
            this.bColCdeEtatCde,
            this.bColCdeRemise,
            this.bColCdeFdP,
            this.bColCdeTotalTTC,
            this.bColCdeProfil});
            this.browse2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse2.LigneTotal = true;
            this.browse2.LinkedTabForms = null;
            this.browse2.Location = new System.Drawing.Point(0, 0);
            this.browse2.Metro = false;
            this.browse2.Name = "browse2";
            this.browse2.SelectNiveauTree = 0;
            this.browse2.Size = new System.Drawing.Size(545, 182);
            this.browse2.SmallImageList = this.imageList1;
            this.browse2.SqlAddColSelect = "COALESCE(entete.no_profil,\'0\'), entete.typecommande";
            this.browse2.SqlAddTable = resources.GetString("browse2.SqlAddTable");
            this.browse2.SqlChampDeReference = "entete.no_si_entcdecli";
            this.browse2.GuidBrowse = "{94CFAFC2-7B49-4D57-B040-B67D61C00049}";
            this.browse2.SQLLien = "";
            this.browse2.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle1,
            this.bStyle2,
            this.bStyle3,
            this.bStyle4});
            this.browse2.SupportLocalization = false;
            this.browse2.TabIndex = 0;
            this.browse2.TailleHeader = 20;
            this.browse2.Tailleligne = 18;
            this.browse2.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.browse2, "");
            this.browse2.TreeColumn = null;
            this.browse2.TypeFormSaisie = "";
            this.browse2.AvantAddColonneTaille += new Listes.PEventAddColonneTaille(this.browse2_AvantAddColonneTaille);
            // 
            // bColCdeNoCde
            // 
            this.bColCdeNoCde.AutoGt = true;
            this.bColCdeNoCde.ChampSQL = "entete.no_si_entcdecli, entete.code_ent, entete.date_cde, entete.typecommande, en" +
    "te.no_external";
            this.bColCdeNoCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeNoCde.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeNoCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeNoCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeNoCde.FormatChamp = RepCommon.ColumnCasing.Aucun;
            this.bColCdeNoCde.IconPackImg = null;
            this.bColCdeNoCde.ListView = this.browse2;
            this.bColCdeNoCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeNoCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeNoCde.Text = "Numéro";
            this.bColCdeNoCde.Width = 70;
            // 
            // bColCdeSite
            // 
            this.bColCdeSite.AutoGt = true;
            this.bColCdeSite.ChampSQL = "site.libelle";
            this.bColCdeSite.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeSite.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeSite.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeSite.IconPackImg = null;
            this.bColCdeSite.ListView = this.browse2;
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
            this.bColCdeClient.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.bColCdeClient.IconPackImg = null;
            this.bColCdeClient.ListView = this.browse2;
            this.bColCdeClient.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeClient.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeClient.Text = "Client";
            this.bColCdeClient.Width = 90;
            // 
            // bColCdeDateCde
            // 
            this.bColCdeDateCde.AutoGt = true;
            this.bColCdeDateCde.ChampSQL = "UPPER(entete.date_cde)";
            this.bColCdeDateCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeDateCde.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeDateCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeDateCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeDateCde.FormatChamp = RepCommon.ColumnCasing.DateDurationToString;
            this.bColCdeDateCde.IconPackImg = null;
            this.bColCdeDateCde.ListView = this.browse2;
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
            this.bColCdeEtatCde.FormatChamp = RepCommon.ColumnCasing.Aucun;
            this.bColCdeEtatCde.IconPackImg = null;
            this.bColCdeEtatCde.ImageIndex = 0;
            this.bColCdeEtatCde.ListView = this.browse2;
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
            this.bColCdeRemise.FormatChamp = RepCommon.ColumnCasing.Devise;
            this.bColCdeRemise.IconPackImg = null;
            this.bColCdeRemise.ListView = this.browse2;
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
            this.bColCdeFdP.FormatChamp = RepCommon.ColumnCasing.Devise;
            this.bColCdeFdP.IconPackImg = null;
            this.bColCdeFdP.ListView = this.browse2;
            this.bColCdeFdP.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeFdP.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeFdP.Text = "Frais de port";
            this.bColCdeFdP.Width = 70;
            // 
            // bColCdeTotalTTC
            // 
            this.bColCdeTotalTTC.AutoGt = true;
            this.bColCdeTotalTTC.ChampSQL = "entete.totalttc";
            this.bColCdeTotalTTC.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeTotalTTC.ColForeColor = System.Drawing.Color.Black;
            this.bColCdeTotalTTC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeTotalTTC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColCdeTotalTTC.FormatChamp = RepCommon.ColumnCasing.Devise;
            this.bColCdeTotalTTC.IconPackImg = null;
            this.bColCdeTotalTTC.ListView = this.browse2;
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
            this.bColCdeProfil.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.bColCdeProfil.IconPackImg = null;
            this.bColCdeProfil.ListView = this.browse2;
            this.bColCdeProfil.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColCdeProfil.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColCdeProfil.Text = "Préparateur";
            this.bColCdeProfil.Width = 90;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.White;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.ImageIndex = 0;
            this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.ImageIndex = 1;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle3
            // 
            this.bStyle3.BackColor = System.Drawing.Color.White;
            this.bStyle3.CadreColor = System.Drawing.Color.Black;
            this.bStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle3.IconPackImg = null;
            this.bStyle3.IconSize = 32;
            this.bStyle3.ImageIndex = 2;
            this.bStyle3.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle3.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle4
            // 
            this.bStyle4.BackColor = System.Drawing.Color.White;
            this.bStyle4.CadreColor = System.Drawing.Color.Black;
            this.bStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle4.IconPackImg = null;
            this.bStyle4.IconSize = 32;
            this.bStyle4.ImageIndex = 3;
            this.bStyle4.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle4.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle4.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // VisioCdesClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(200, 200);
            this.Controls.Add(this.vPanel2);
            this.Controls.Add(this.vPanel1);
            this.FormHeight = 300;
            this.FormMinimumSize = new System.Drawing.Size(624, 300);
            this.FormSize = new System.Drawing.Size(624, 300);
            this.FormWidth = 624;
            this.Name = "VisioCdesClient";
            this.NomDeSauveGarde = "";
            this.Size = new System.Drawing.Size(545, 207);
            this.Titre = "Commandes clients";
            this.vToolTip.SetToolTip(this, "Commandes internet/ Réservations/Commandes clients/Devis  ");
            this.EventEncrage += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Transfert_EventEncrage);
            this.EventFlottant += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Transfert_EventFlottant);
            this.vPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
