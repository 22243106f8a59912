/*
 * Shows purchase-order lines for a stock sheet in browse2, with per-currency totals in Browse1,
 * and keeps both in step with the host TabFicheStock context. ContextControlChanged reads the
 * store choice, hides amount columns when the user lacks the pricing right, and sets the critmod
 * filters. UpdateData then builds the WHERE clause from the critmods, the order-type combo and the
 * store, and regenerates browse2 only when that clause has changed. While rows load, IconMaj sets
 * each row's status appearance. Once the list is built, browse2_ApresConstructionListe sums the
 * rows into three total rows per currency, drops rows the combo excludes and resizes the totals
 * panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Browse;
using VegaControl;
using Listes;
using AvForm.FormFlottante;
using TemplateObjet;
using IOLicence;
using Parametre;
using TelleLio;
using InitCompo;
using AvTextBox;
using RepCommon;

namespace FicheStock
{
    internal class Commande : TabForm
    {
        /// <summary>
        /// Built in the constructor over browse2 for COM movements; it receives the store filter in
        /// UpdateData and handles double-clicks.
        /// </summary>
        TelleLio.Lieur.LieurMouvements _LieurMouvements;
        /// <summary>
        /// One size column for Browse1 per entry of browse2.TableColAdd. It is created on the first
        /// list build and later only renamed and resized, so its length is assumed to match
        /// TableColAdd on every rebuild.
        /// </summary>
        BrowseColumnHeader[] BTableColAdd;

        private Browse.Browse browse2;
        private Browse.BrowseColumnHeader bCollection;
        private Browse.BrowseColumnHeader bEnt;
        private Browse.BrowseColumnHeader bType;
        private Browse.BrowseColumnHeader bMagasin;
        private Browse.BrowseColumnHeader bLigne;
        private Browse.BrowseColumnHeader bDateLiv;
        private Browse.BrowseColumnHeader bMontant;
        private Browse.BrowseColumnHeader bCde;
        private Browse.BrowseColumnHeader bReste;
        private Browse.BrowseColumnHeader bAnnuler;
        internal VegaControl.VComboBox vComboBox1;
        private Listes.BStyle bStyle1;
        private Listes.BStyle bStyle2;
        private Listes.BStyle bStyleCdeAucun;
        private Listes.BStyle bStyleCdePartiel;
        private Listes.BStyle bStyleCdeTotal;
        private Listes.BStyle bStyle7;
        private Listes.BStyle bStyle8;
        private Listes.BStyle bStyle9;
        private Listes.BStyle bStyleCdeAnn;
        private Browse.Browse Browse1;
        private Browse.BrowseColumnHeader bInfo;
        private Browse.BrowseColumnHeader bMontantTotal;
        private Browse.BrowseColumnHeader bTCde;
        private Browse.BrowseColumnHeader bTReste;
        private Browse.BrowseColumnHeader bTAnnuler;
        public IModele infoModele1;
        private VegaControl.VPanel vPanel1;
        private VegaControl.VPanel vPanel2;
        private VegaControl.VPanel vPanel3;
        private Browse.BrowseColumnHeader bdateent;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Last WHERE clause sent to browse2; UpdateData skips regeneration while the newly built
        /// clause equals it.
        /// </summary>
        string  _cacheRef = "";
        /// <summary>
        /// Critmod condition set in ContextControlChanged; while it is empty, UpdateData never
        /// loads the list.
        /// </summary>
        string _baseQuery = "";
        /// <summary>
        /// Empty until the first ContextControlChanged, which is what makes event subscription
        /// happen once; "0" stands for all stores, otherwise it holds the selected store code.
        /// </summary>
        string _No_Magasin = "";
        /// <summary>
        /// Cached ordinal of the "maj" column; -1 means it has not yet been looked up in the
        /// current reader.
        /// </summary>
        int _EtatMajIconesCde = -1;

        public Commande()
        {
            InitializeComponent();

            Browse.AutoFormat.ForceFormat(bMagasin, FormatHeaderType.ColonneMainFixe, "mag");
            Browse.AutoFormat.ForceFormat(bType, FormatHeaderType.IconeNumerique, "e");
            Browse.AutoFormat.ForceFormat(bCollection, FormatHeaderType.Collection, "col");

            Browse.AutoFormat.ForceFormat(bLigne, FormatHeaderType.LigneCde, "l");
            Browse.AutoFormat.ForceFormat(bEnt, FormatHeaderType.EnteteCde, "e");
            Browse.AutoFormat.ForceFormat(bMontant, FormatHeaderType.DynamiqueP, "mag");

            Browse.AutoFormat.ForceFormat(bMontantTotal, FormatHeaderType.DynamiqueP, "");

            // The -1 arguments are passed as they stand; only the type, COM, and browse2 are set
            // here.
            _LieurMouvements = new  TelleLio.Lieur.LieurMouvements(browse2, TelleLio.Lieur.TypeMouvement.COM, -1, -1);

            // Setting the index raises SelectedIndexChanged, but UpdateData only runs if the form
            // is already visible.
            vComboBox1.SelectedIndex = 0;

            infoModele1 = new IModele();
            // The model info panel stays hidden while docked and is shown by
            // Commande_EventFlottant when the form floats.
            vPanel1.Visible = false;
            vPanel1.Controls.Add(infoModele1);
            vPanel1.Height = infoModele1.Height + 4;
            infoModele1.Dock = DockStyle.Top;

            // Runs after InitializeComponent, so this save name replaces the designer value and is
            // keyed by the runtime type.
            this.browse2.NomDeSauveGarde = "browse2" + this.GetType().ToString();
            this.browse2.SmallImageList = new System.Windows.Forms.ImageList();

            // Positions in this list matter: the style ImageIndex values set in the designer (for
            // example 7, 8, 9 and 10) refer to these slots, so reordering or inserting images
            // shifts the icons.
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconWarning16"));//0
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconCritical16"));//1
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconChecked16"));//2

            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("StatutEcheanceT116"));//3
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("StatutEcheanceT316"));//4
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("StatutEcheanceT216"));//5
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("vide", 48));//6

            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconWarning16"));//7
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconNotice16"));//8
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconChecked16"));//9
            browse2.SmallImageList.Images.Add(LoadResources.LoadPack.Images("IconError16"));//10

            bCollection.InfoToolTip = LoadResources.LoadPack.Translate("?IMG<IconChecked16>  Bons terminés\n"
                + "?IMG<IconNotice16>  Bons clôturés automatiquement à la date de validité\n"
                + "?IMG<IconWarning16>  Brouillons\n"
                + "?IMG<IconCritical16>  Bons indisponibles pour le moment");


            // browse2 calls IconMaj for each row as it is read, so the reader is positioned on
            // that row.
            this.browse2.procGT = IconMaj;
        }

        /// <summary>
        /// Works on the item just appended (the last one in items), not on Item. The Apparence of
        /// the first cell is set from the "maj" state, and a cancelled order overrides it with 8;
        /// states not listed leave it unchanged.
        /// </summary>
        void IconMaj(IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item)
        {
            BListViewItem ligne = items[items.Count - 1];
            // The ordinal is looked up once and reused, so every reader must expose "maj" at the
            // same position.
            if (_EtatMajIconesCde == -1) _EtatMajIconesCde = Reader.GetOrdinal("maj");

            OpMaj etatmaj = (OpMaj)Reader.GetInt32(_EtatMajIconesCde);
            switch (etatmaj)
            {
                case OpMaj.manque_bon:
                    ligne.data[0].Apparence = 2; break;
                
                case OpMaj.termine_a_la_date:
                    ligne.data[0].Apparence = 5; break;
                
                case OpMaj.brouillon:
                    ligne.data[0].Apparence = 6; break;
                
                case OpMaj.commande_pas_entiere:
                    ligne.data[0].Apparence = 7; break;
            }

            // Checked after the maj switch so that cancellation wins: a draft that is also
            // cancelled ends with Apparence 8, not 6.
            int ianul = Reader.GetOrdinal("annulation");
            if (Reader.GetBoolean(ianul)) ligne.data[0].Apparence = 8;

            // The action flag becomes the check state stored in the Tag of the collection cell.
            int action = Reader.GetOrdinal("action");
            if (Reader.GetBoolean(action))
                items[items.Count - 1].data[this.bCollection.Index].Tag = System.Windows.Forms.CheckState.Checked;
            else
                items[items.Count - 1].data[this.bCollection.Index].Tag = System.Windows.Forms.CheckState.Unchecked;
        }

        /// <summary>
        /// Called when the host context changes or shows; only a TabFicheStock context is handled,
        /// and the base call always runs afterwards.
        /// </summary>
        public override void ContextControlChanged(System.Windows.Forms.Control ContextControl, bool IsVisible)
        {
            if(ContextControl is TabFicheStock)
            {
                TabFicheStock Context = ContextControl as TabFicheStock;
                AvMagasin avMagasin1 = Context.CurrentMagasin;
                // Subscriptions are added only while _No_Magasin is still empty, which is the case
                // on the first call, so handlers are not stacked on later calls.
                if (_No_Magasin == "")
                {
                    avMagasin1.DataChanged += CurrentMagasin_DataChanged;
                    Context.EvEventInfo += (sender, e) =>
                    {
                        // Each info event refreshes the model panel and uses the model name as
                        // browse2's caption.
                        infoModele1.ModifInfo(e.InfoCurrentModele);
                        browse2.Text = infoModele1.NomDuModele();
                    };
                }

                // Reset to "0" (all stores) and replaced by the chosen store only when the "all"
                // box is unchecked.
                _No_Magasin = "0";
                _AllMag = avMagasin1.Checked;

                if (!_AllMag) _No_Magasin = avMagasin1.Choix; 

                // Without the pricing module right, both amount columns are hidden; BeginUpdate
                // and EndUpdate in try/finally keep browse2 from being left frozen if a change
                // throws.
                if (!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[] { CSTRights.Module_CalculPrixEtTechnique }))
                {
                    browse2.BeginUpdate();
                    try
                    {
                        bMontant.NonVisible = true;
                        bMontantTotal.NonVisible = true;
                    }
                    finally
                    {
                        browse2.EndUpdate();
                    }
                }

                // Filters and the reload run only while visible, so a hidden tab keeps its
                // previous query until it is shown.
                if (IsVisible)
                {
                    infoModele1.BrowseRef = Context.BrowseCritmod;
                    // The line filter covers every critmod of the context, while the size-grid
                    // WHERE clause uses only the first one.
                    _baseQuery = string.Format("l.no_critmod IN({0})", StringSQL.GenerationIN(Context.GetNoCritmods()));
                    browse2.SqlWhereGT = string.Format("c.no_critmod = {0}", Context.GetNoCritmods()[0]);
                    this.UpdateData();
                }
            }
 	        base.ContextControlChanged(ContextControl, IsVisible);
        }

        /// <summary>
        /// Builds, for example, "l.no_critmod IN(...) AND e.flag_type &lt; '256' and e.no_magasin =
        /// 'M1'" for combo index 2 and store M1. The list is regenerated only when this text
        /// differs from _cacheRef, so repeated calls with the same filters cost nothing.
        /// </summary>
        void UpdateData()
        {
            string query = _baseQuery;
            // The movements linker gets the store filter on every call, even when the list is not
            // reloaded.
            if (_AllMag) _LieurMouvements.MagFilter = "0";
            else _LieurMouvements.MagFilter = this._No_Magasin;

            // Index 2 keeps types below 256 and index 1 keeps types of 256 and above; index 0 adds
            // no type condition.
            if (vComboBox1.SelectedIndex == 2) query += string.Format(" AND e.flag_type < '{0}'", 256);
            else if (vComboBox1.SelectedIndex == 1) query += string.Format(" AND e.flag_type >= '{0}'", 256);
            if (!_AllMag)
                query += string.Format(" and e.no_magasin = '{0}'", (this._No_Magasin ?? "").Replace("'", "''"));

            if (_baseQuery != "" && _cacheRef != query)
            {
                browse2.SqlAddWhere = query;
                _cacheRef = query;
                browse2.GeneListe();
            }
        } 

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Commande));
            this.browse2 = new Browse.Browse();
            this.bCollection = new Browse.BrowseColumnHeader();
            this.bEnt = new Browse.BrowseColumnHeader();
            this.bType = new Browse.BrowseColumnHeader();
            this.bMagasin = new Browse.BrowseColumnHeader();
            this.bLigne = new Browse.BrowseColumnHeader();
            this.bdateent = new Browse.BrowseColumnHeader();
            this.bDateLiv = new Browse.BrowseColumnHeader();
            this.bMontant = new Browse.BrowseColumnHeader();
            this.bCde = new Browse.BrowseColumnHeader();
            this.bReste = new Browse.BrowseColumnHeader();
            this.bAnnuler = new Browse.BrowseColumnHeader();
            this.bStyleCdeAucun = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.bStyleCdeTotal = new Listes.BStyle();
            this.bStyle7 = new Listes.BStyle();
            this.bStyle8 = new Listes.BStyle();
            this.bStyle9 = new Listes.BStyle();
            this.bStyleCdeAnn = new Listes.BStyle();
            this.bStyle1 = new Listes.BStyle();
            this.bStyleCdePartiel = new Listes.BStyle();
            this.vComboBox1 = new VegaControl.VComboBox();
            this.Browse1 = new Browse.Browse();
            this.bInfo = new Browse.BrowseColumnHeader();
            this.bMontantTotal = new Browse.BrowseColumnHeader();
            this.bTCde = new Browse.BrowseColumnHeader();
            this.bTReste = new Browse.BrowseColumnHeader();
            this.bTAnnuler = new Browse.BrowseColumnHeader();
            this.vPanel1 = new VegaControl.VPanel();
            this.vPanel2 = new VegaControl.VPanel();
            this.vPanel3 = new VegaControl.VPanel();
            this.vPanel2.SuspendLayout();
            this.vPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // browse2
            // 
            this.browse2.ActiveLecture = false;
            this.browse2.AutoGT = true;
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
            this.browse2.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.browse2.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browse2.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.browse2.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browse2.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bCollection,
            this.bEnt,
            this.bType,
            this.bMagasin,
            this.bLigne,
            this.bdateent,
            this.bDateLiv,
            this.bMontant,
            this.bCde,
            this.bReste,
            this.bAnnuler});
            this.browse2.CreeGT = true;
            this.browse2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse2.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.browse2.GuidBrowse = "{25E55CF0-AAFB-42FA-B904-F97AE37EADBC}";
            this.browse2.LinkedTabForms = null;
            this.browse2.Location = new System.Drawing.Point(0, 0);
            this.browse2.Metro = false;
            this.browse2.Name = "browse2";
            this.browse2.NomDeSauveGarde = "Fs Commande détail";
            this.browse2.SelectNiveauTree = 0;
            this.browse2.SelectParClickDroit = true;
            this.browse2.Size = new System.Drawing.Size(555, 174);
            this.browse2.SqlAddColSelect = "e.maj, e.annulation, e.action";
            this.browse2.SqlAddOrder = "l.no_ligcde";
            this.browse2.SqlAddTable = resources.GetString("browse2.SqlAddTable");
            this.browse2.SqlADispoGT = "c.t_dispo";
            this.browse2.SqlChampDeReference = "l.no_ligcde";
            this.browse2.SqlChampDonneeGT = "(d.qt_cde-d.qt_ann-d.qt_liv) / d.metriqueqte";
            this.browse2.SqlChampGT = "lt.libelle";
            this.browse2.SqlDispoGT = "dp.dispo, dp.dispopack, dp.date_dispo, dp.date_dispopack, dp.date_mep, dp.vractaille";
            this.browse2.SQLLien = "";
            this.browse2.SqlNoGT = "lt.no_grille_taille";
            this.browse2.SqlOrderGT = "lt.ordre";
            this.browse2.SqlPosGT = "lt.ordre";
            this.browse2.SqlTableGT = resources.GetString("browse2.SqlTableGT");
            this.browse2.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyleCdeAucun,
            this.bStyle2,
            this.bStyleCdeTotal,
            this.bStyle7,
            this.bStyle8,
            this.bStyle9,
            this.bStyleCdeAnn});
            this.browse2.SupportLocalization = false;
            this.browse2.TabIndex = 0;
            this.browse2.TailleHeader = 20;
            this.browse2.Tailleligne = 18;
            this.browse2.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.browse2, "");
            this.browse2.TreeColumn = null;
            this.browse2.TypeFormSaisie = "";
            this.browse2.EventDataTotal += new Listes.PEventDataTotal(this.browse2_EventDataTotal);
            this.browse2.AvantAddColonneTaille += new Listes.PEventAddColonneTaille(this.browse2_AvantAddColonneTaille);
            this.browse2.ApresConstructionListe += new Listes.EventBrowse(this.browse2_ApresConstructionListe);
            this.browse2.DoubleClick += new System.EventHandler(this.browse2_DoubleClick);
            // 
            // bCollection
            // 
            this.bCollection.AutoGt = true;
            this.bCollection.ChampSQL = "col.libelle";
            this.bCollection.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCollection.ColForeColor = System.Drawing.Color.Black;
            this.bCollection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCollection.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCollection.IconPackImg = null;
            this.bCollection.ListView = this.browse2;
            this.bCollection.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCollection.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCollection.Text = "Collections";
            this.bCollection.Width = 37;
            // 
            // bEnt
            // 
            this.bEnt.AutoGt = true;
            this.bEnt.ChampSQL = "e.code_ent";
            this.bEnt.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bEnt.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.bEnt.ColForeColor = System.Drawing.Color.Black;
            this.bEnt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bEnt.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bEnt.IconPackImg = null;
            this.bEnt.ImageIndex = 0;
            this.bEnt.InfoToolTip = "Numéro des entêtes";
            this.bEnt.ListView = this.browse2;
            this.bEnt.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bEnt.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnt.Text = "Entêtes";
            this.bEnt.Width = 55;
            // 
            // bType
            // 
            this.bType.AutoGt = true;
            this.bType.ChampSQL = "e.flag_type";
            this.bType.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bType.ColForeColor = System.Drawing.Color.Black;
            this.bType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bType.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bType.IconPackImg = null;
            this.bType.InfoToolTip = "Types de commandes";
            this.bType.ListView = this.browse2;
            this.bType.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bType.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bType.Text = "Types";
            this.bType.Width = 39;
            // 
            // bMagasin
            // 
            this.bMagasin.AutoGt = true;
            this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasin.ColForeColor = System.Drawing.Color.Black;
            this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagasin.IconPackImg = null;
            this.bMagasin.ImageIndex = 0;
            this.bMagasin.ListView = this.browse2;
            this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.Text = "Magasins";
            this.bMagasin.Width = 74;
            // 
            // bLigne
            // 
            this.bLigne.AutoGt = true;
            this.bLigne.ChampSQL = "l.code_ligne";
            this.bLigne.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bLigne.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bLigne.ColForeColor = System.Drawing.Color.Black;
            this.bLigne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLigne.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bLigne.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bLigne.IconPackImg = null;
            this.bLigne.InfoToolTip = "Lignes de commandes";
            this.bLigne.ListView = this.browse2;
            this.bLigne.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bLigne.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLigne.Text = "Lignes";
            this.bLigne.Width = 47;
            // 
            // bdateent
            // 
            this.bdateent.AutoGt = true;
            this.bdateent.ChampSQL = "e.date_ent";
            this.bdateent.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bdateent.ColForeColor = System.Drawing.Color.Black;
            this.bdateent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bdateent.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bdateent.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bdateent.IconPackImg = null;
            this.bdateent.ListView = this.browse2;
            this.bdateent.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bdateent.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bdateent.Text = "Date de la commande";
            this.bdateent.Width = 60;
            // 
            // bDateLiv
            // 
            this.bDateLiv.AutoGt = true;
            this.bDateLiv.ChampSQL = "l.date_liv";
            this.bDateLiv.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bDateLiv.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDateLiv.ColForeColor = System.Drawing.Color.Black;
            this.bDateLiv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateLiv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateLiv.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bDateLiv.IconPackImg = null;
            this.bDateLiv.InfoToolTip = "Dates de réceptions prévisionnelles";
            this.bDateLiv.ListView = this.browse2;
            this.bDateLiv.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateLiv.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateLiv.Text = "Dates prévisionnelles";
            this.bDateLiv.Width = 74;
            // 
            // bMontant
            // 
            this.bMontant.AutoGt = true;
            this.bMontant.AutoTotal = true;
            this.bMontant.ChampSQL = "(d.qt_cde-d.qt_ann-d.qt_liv)*d.pa";
            this.bMontant.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bMontant.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMontant.ColForeColor = System.Drawing.Color.Black;
            this.bMontant.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMontant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMontant.FormatChamp = RepCommon.ColumnCasing.CasseDynamiqueParam;
            this.bMontant.IconPackImg = null;
            this.bMontant.ImageIndex = 0;
            this.bMontant.InfoToolTip = "Montant total du restant à recevoir";
            this.bMontant.ListView = this.browse2;
            this.bMontant.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMontant.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMontant.Text = "Montant";
            this.bMontant.Width = 55;
            // 
            // bCde
            // 
            this.bCde.AutoGt = true;
            this.bCde.AutoTotal = true;
            this.bCde.ChampSQL = "(d.qt_cde-d.qt_ann) / d.metriqueqte";
            this.bCde.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCde.ColForeColor = System.Drawing.Color.Black;
            this.bCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCde.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bCde.IconPackImg = null;
            this.bCde.InfoToolTip = "Total commandé";
            this.bCde.ListView = this.browse2;
            this.bCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCde.Text = "Total";
            this.bCde.Width = 44;
            // 
            // bReste
            // 
            this.bReste.AutoGt = true;
            this.bReste.AutoTotal = true;
            this.bReste.ChampSQL = "(d.qt_cde-d.qt_liv-d.qt_ann) / d.metriqueqte";
            this.bReste.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bReste.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bReste.ColForeColor = System.Drawing.Color.Black;
            this.bReste.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bReste.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bReste.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bReste.IconPackImg = null;
            this.bReste.InfoToolTip = "Restant en commande";
            this.bReste.ListView = this.browse2;
            this.bReste.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bReste.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bReste.Text = "Restant";
            this.bReste.Width = 45;
            // 
            // bAnnuler
            // 
            this.bAnnuler.AutoGt = true;
            this.bAnnuler.AutoTotal = true;
            this.bAnnuler.ChampSQL = "d.qt_ann / d.metriqueqte";
            this.bAnnuler.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bAnnuler.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bAnnuler.ColForeColor = System.Drawing.Color.Black;
            this.bAnnuler.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bAnnuler.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bAnnuler.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bAnnuler.IconPackImg = null;
            this.bAnnuler.InfoToolTip = "Commandes annulées";
            this.bAnnuler.ListView = this.browse2;
            this.bAnnuler.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bAnnuler.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bAnnuler.Text = "Annulées";
            this.bAnnuler.Width = 48;
            // 
            // bStyleCdeAucun
            // 
            this.bStyleCdeAucun.BackColor = System.Drawing.Color.White;
            this.bStyleCdeAucun.CadreColor = System.Drawing.Color.Black;
            this.bStyleCdeAucun.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCdeAucun.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleCdeAucun.IconPackImg = null;
            this.bStyleCdeAucun.IconSize = 32;
            this.bStyleCdeAucun.ImageIndex = 0;
            this.bStyleCdeAucun.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleCdeAucun.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCdeAucun.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.EcritureStyleDefaut = false;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleCdeTotal
            // 
            this.bStyleCdeTotal.BackColor = System.Drawing.Color.White;
            this.bStyleCdeTotal.CadreColor = System.Drawing.Color.Black;
            this.bStyleCdeTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCdeTotal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleCdeTotal.IconPackImg = null;
            this.bStyleCdeTotal.IconSize = 32;
            this.bStyleCdeTotal.ImageIndex = 2;
            this.bStyleCdeTotal.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleCdeTotal.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCdeTotal.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle7
            // 
            this.bStyle7.BackColor = System.Drawing.Color.White;
            this.bStyle7.CadreColor = System.Drawing.Color.Black;
            this.bStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle7.IconPackImg = null;
            this.bStyle7.IconSize = 32;
            this.bStyle7.ImageIndex = 7;
            this.bStyle7.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle7.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle7.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle8
            // 
            this.bStyle8.BackColor = System.Drawing.Color.White;
            this.bStyle8.CadreColor = System.Drawing.Color.Black;
            this.bStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle8.IconPackImg = null;
            this.bStyle8.IconSize = 32;
            this.bStyle8.ImageIndex = 8;
            this.bStyle8.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle8.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle8.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle9
            // 
            this.bStyle9.BackColor = System.Drawing.Color.White;
            this.bStyle9.CadreColor = System.Drawing.Color.Black;
            this.bStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle9.IconPackImg = null;
            this.bStyle9.IconSize = 32;
            this.bStyle9.ImageIndex = 9;
            this.bStyle9.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle9.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle9.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleCdeAnn
            // 
            this.bStyleCdeAnn.BackColor = System.Drawing.Color.White;
            this.bStyleCdeAnn.CadreColor = System.Drawing.Color.Black;
            this.bStyleCdeAnn.EcritureStyleDefaut = false;
            this.bStyleCdeAnn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCdeAnn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleCdeAnn.IconPackImg = null;
            this.bStyleCdeAnn.IconSize = 32;
            this.bStyleCdeAnn.ImageIndex = 10;
            this.bStyleCdeAnn.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleCdeAnn.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCdeAnn.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.White;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleCdePartiel
            // 
            this.bStyleCdePartiel.BackColor = System.Drawing.Color.White;
            this.bStyleCdePartiel.CadreColor = System.Drawing.Color.Black;
            this.bStyleCdePartiel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCdePartiel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleCdePartiel.IconPackImg = null;
            this.bStyleCdePartiel.IconSize = 32;
            this.bStyleCdePartiel.ImageIndex = 1;
            this.bStyleCdePartiel.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleCdePartiel.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCdePartiel.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vComboBox1
            // 
            this.vComboBox1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.vComboBox1.BackColor_ligne2 = System.Drawing.Color.White;
            this.vComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.vComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vComboBox1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vComboBox1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vComboBox1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vComboBox1.Items.AddRange(new object[] {
            "1 - Toutes les commandes",
            "2 - Commandes de réassort",
            "3 - Commandes de saison"});
            this.vComboBox1.Location = new System.Drawing.Point(311, 3);
            this.vComboBox1.Name = "vComboBox1";
            this.vComboBox1.Size = new System.Drawing.Size(168, 21);
            this.vComboBox1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vComboBox1, "");
            this.vComboBox1.SelectedIndexChanged += new System.EventHandler(this.vComboBox1_SelectedIndexChanged);
            // 
            // Browse1
            // 
            this.Browse1.ActiveLecture = false;
            this.Browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.Browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.Browse1.BClone = null;
            this.Browse1.BCreer = null;
            this.Browse1.BLien = null;
            this.Browse1.BModifier = null;
            this.Browse1.BSelect = null;
            this.Browse1.BSupprimer = null;
            this.Browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.Browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.Browse1.ColorGrille = System.Drawing.Color.LightGray;
            this.Browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.Browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.Browse1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.Browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.Browse1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bInfo,
            this.bMontantTotal,
            this.bTCde,
            this.bTReste,
            this.bTAnnuler});
            this.Browse1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Browse1.FenetrePop = false;
            this.Browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.Browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.Browse1.GuidBrowse = "{D4EF1CAA-CAD7-474B-BA15-1475851CE00C}";
            this.Browse1.LinkedTabForms = null;
            this.Browse1.Location = new System.Drawing.Point(0, 0);
            this.Browse1.Metro = false;
            this.Browse1.Name = "Browse1";
            this.Browse1.NomDeSauveGarde = "Fs Commande Total";
            this.Browse1.SelectNiveauTree = 0;
            this.Browse1.Size = new System.Drawing.Size(555, 53);
            this.Browse1.SQLLien = "";
            this.Browse1.SupportLocalization = false;
            this.Browse1.TabIndex = 0;
            this.Browse1.TailleHeader = 20;
            this.Browse1.Tailleligne = 18;
            this.Browse1.TailleSupHeader = 20;
            this.Browse1.Text = "Browse1";
            this.vToolTip.SetToolTip(this.Browse1, "");
            this.Browse1.TreeColumn = null;
            this.Browse1.TypeFormSaisie = "";
            this.Browse1.UneLigneSur_2 = true;
            this.Browse1.AvantAddColonneTaille += new Listes.PEventAddColonneTaille(this.Browse1_AvantAddColonneTaille);
            this.Browse1.ApresRestaureColonnes += new System.EventHandler(this.Browse1_ApresRestaureColonnes);
            this.Browse1.ChangeVisibleHScrollbar += new System.EventHandler(this.Browse1_ChangeVisibleHScrollbar);
            // 
            // bInfo
            // 
            this.bInfo.AutoGt = true;
            this.bInfo.AutoTrie = false;
            this.bInfo.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bInfo.ColForeColor = System.Drawing.Color.Black;
            this.bInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bInfo.IconPackImg = null;
            this.bInfo.ListView = this.Browse1;
            this.bInfo.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bInfo.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bInfo.VideSiDouble = true;
            this.bInfo.Width = 115;
            // 
            // bMontantTotal
            // 
            this.bMontantTotal.AutoGt = true;
            this.bMontantTotal.AutoTrie = false;
            this.bMontantTotal.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bMontantTotal.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMontantTotal.ColForeColor = System.Drawing.Color.Black;
            this.bMontantTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMontantTotal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMontantTotal.FormatChamp = RepCommon.ColumnCasing.CasseDynamiqueParam;
            this.bMontantTotal.IconPackImg = null;
            this.bMontantTotal.InfoToolTip = "Montant du total du restant à recevoir";
            this.bMontantTotal.ListView = this.Browse1;
            this.bMontantTotal.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMontantTotal.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMontantTotal.Text = "Montant";
            this.bMontantTotal.Width = 55;
            // 
            // bTCde
            // 
            this.bTCde.AutoGt = true;
            this.bTCde.AutoTrie = false;
            this.bTCde.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bTCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTCde.ColForeColor = System.Drawing.Color.Black;
            this.bTCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTCde.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bTCde.IconPackImg = null;
            this.bTCde.InfoToolTip = "Total commandé";
            this.bTCde.ListView = this.Browse1;
            this.bTCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTCde.Text = "Total";
            this.bTCde.Width = 47;
            // 
            // bTReste
            // 
            this.bTReste.AutoGt = true;
            this.bTReste.AutoTrie = false;
            this.bTReste.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bTReste.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTReste.ColForeColor = System.Drawing.Color.Black;
            this.bTReste.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTReste.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTReste.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bTReste.IconPackImg = null;
            this.bTReste.InfoToolTip = "Restant en commande";
            this.bTReste.ListView = this.Browse1;
            this.bTReste.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTReste.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTReste.Text = "Restant";
            this.bTReste.Width = 45;
            // 
            // bTAnnuler
            // 
            this.bTAnnuler.AutoGt = true;
            this.bTAnnuler.AutoTrie = false;
            this.bTAnnuler.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bTAnnuler.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTAnnuler.ColForeColor = System.Drawing.Color.Black;
            this.bTAnnuler.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTAnnuler.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTAnnuler.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bTAnnuler.IconPackImg = null;
            this.bTAnnuler.InfoToolTip = "Comnandes annulées";
            this.bTAnnuler.ListView = this.Browse1;
            this.bTAnnuler.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTAnnuler.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTAnnuler.Text = "Annulée";
            this.bTAnnuler.Width = 48;
            // 
            // vPanel1
            // 
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(555, 25);
            this.vPanel1.TabIndex = 5;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // vPanel2
            // 
            this.vPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel2.Controls.Add(this.Browse1);
            this.vPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel2.Location = new System.Drawing.Point(0, 25);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new System.Drawing.Size(555, 53);
            this.vPanel2.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vPanel2, "");
            // 
            // vPanel3
            // 
            this.vPanel3.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel3.Controls.Add(this.vComboBox1);
            this.vPanel3.Controls.Add(this.browse2);
            this.vPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanel3.Location = new System.Drawing.Point(0, 78);
            this.vPanel3.Name = "vPanel3";
            this.vPanel3.Size = new System.Drawing.Size(555, 174);
            this.vPanel3.TabIndex = 7;
            this.vToolTip.SetToolTip(this.vPanel3, "");
            // 
            // Commande
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.vPanel3);
            this.Controls.Add(this.vPanel2);
            this.Controls.Add(this.vPanel1);
            this.FormHeight = 300;
            this.FormMinimumSize = new System.Drawing.Size(555, 252);
            this.FormSize = new System.Drawing.Size(555, 252);
            this.FormWidth = 624;
            this.Name = "Commande";
            this.NomDeSauveGarde = "";
            this.Size = new System.Drawing.Size(555, 252);
            this.Titre = "Commandes";
            this.vToolTip.SetToolTip(this, "");
            this.EventEncrage += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Commande_EventEncrage);
            this.EventFlottant += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Commande_EventFlottant);
            this.vPanel2.ResumeLayout(false);
            this.vPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Reloads only while visible.
        /// </summary>
        void avMagasin1_ChangerCodeMag(object sender, EventArgs e)
        {
            if (this.IsVisible) this.UpdateData();
        }

        /// <summary>
        /// Changing the order type reloads only when visible; hidden forms pick up the new index on
        /// the next ContextControlChanged.
        /// </summary>
        private void vComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
           if (this.IsVisible) this.UpdateData();
        }

        /// <summary>
        /// Labels browse2's total line after the combo (index 0 all, 1 restocking, 2 season) and
        /// gives the label cell Apparence 3.
        /// </summary>
        void browse2_EventDataTotal(object sender, EventDataTotalArgs e)
        {
            switch (this.vComboBox1.SelectedIndex)
            {
                case 0:
                    e.LigneTotal.data[this.bMagasin.Index].Text = LoadResources.LoadPack.Translate("Total");
                    break;
                case 2:
                    e.LigneTotal.data[this.bMagasin.Index].Text = LoadResources.LoadPack.Translate("Total saison");
                    break;
                case 1:
                    e.LigneTotal.data[this.bMagasin.Index].Text = LoadResources.LoadPack.Translate("Total réassort");
                    break;
            }
            e.LigneTotal.data[this.bMagasin.Index].Apparence = 3;
        }

        /// <summary>
        /// In design mode nothing is applied, not even the base update; otherwise theme colours are
        /// reapplied and the totals panel is refitted.
        /// </summary>
        public override void UpdateIU(UserConfort UserConfort)
        {
            if (Parametre.Params.DesignMode) return;

            base.UpdateIU(UserConfort);
            this.bStyle2.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurEcriture;

            this.bType.ColForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant3;

            this.Resize_Browse();
        }

        /// <summary>
        /// True when the store selector's "all" box is checked; UpdateData then ignores _No_Magasin
        /// and sends "0" to the linker.
        /// </summary>
        bool _AllMag;
        /// <summary>
        /// When "all" is checked, _No_Magasin keeps its previous value, which UpdateData ignores
        /// while _AllMag is true.
        /// </summary>
        void CurrentMagasin_DataChanged(object sender, EventArgs e)
        {
            this._AllMag = (sender as AvMagasin).Checked;
            if (!this._AllMag) this._No_Magasin = (sender as AvMagasin).Choix;
            if (this.Visible)
                this.UpdateData();
        }

        /// <summary>
        /// Rebuilds Browse1 from browse2's freshly built rows: each currency gets three rows (all,
        /// season, restocking), and rows outside the combo's order type are removed from e.Items.
        /// </summary>
        void browse2_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            if (this.BTableColAdd == null)
            {
                this.BTableColAdd = new BrowseColumnHeader[this.browse2.TableColAdd.Length];
                for (int i = 0; i < BTableColAdd.Length; i++)
                    BTableColAdd[i] = this.browse2.CreateColTaille();
                this.Browse1.Columns.AddRange(BTableColAdd);
            }

            Browse1.BeginUpdate();
            try
            {
                Browse1.Items.Clear();
                for (int i = 0; i < this.BTableColAdd.Length; i++)
                {
                    // Copied on every build so the total size columns keep the captions and widths
                    // of browse2's size columns.
                    this.BTableColAdd[i].Text = this.browse2.TableColAdd[i].Text;
                    this.BTableColAdd[i].Width = this.browse2.TableColAdd[i].Width;
                }

                int j;

                // Keyed by the currency found in element [1] of each row's amount data; element
                // [0] is the amount itself.
                Dictionary<string /*devise*/, List<BListViewItem>> Lignes = new Dictionary<string /*devise*/, List<BListViewItem>>();
                for (int i = 0; i < e.Items.Count; i++)
                {
                    string devise = (string)((object[])e.Items[i].data[this.bMontant.Index].Donnees)[1];

                    if (!Lignes.ContainsKey(devise))
                    {
                        Lignes.Add(devise, new List<BListViewItem>());
                        // Each new currency gets three rows sized to Browse1's current column
                        // count, including the added size columns.
                        for (j = 0; j < 3; j++)
                        {
                            Lignes[devise].Add(new BListViewItem());
                            Lignes[devise][j].data = new BListViewModule[Browse1.Columns.Count];
                        }
                        Lignes[devise][0].data[this.bInfo.Index].Donnee = LoadResources.LoadPack.Translate("Total");
                        Lignes[devise][1].data[this.bInfo.Index].Donnee = LoadResources.LoadPack.Translate("Total saison");
                        Lignes[devise][2].data[this.bInfo.Index].Donnee = LoadResources.LoadPack.Translate("Total réassort");

                        Lignes[devise][0].data[this.bMontantTotal.Index].Decimal = 0;
                        Lignes[devise][1].data[this.bMontantTotal.Index].Decimal = 0;
                        Lignes[devise][2].data[this.bMontantTotal.Index].Decimal = 0;
                    }
                    // Every row adds to row 0; it then adds to row 1 or row 2 depending on bit 256
                    // of its type.
                    Lignes[devise][0].data[this.bMontantTotal.Index].Decimal += Convert.ToDecimal(((object[])e.Items[i].data[this.bMontant.Index].Donnees)[0]);
                    Lignes[devise][0].data[this.bTCde.Index].Int64 += e.Items[i].data[this.bCde.Index].Int64;
                    Lignes[devise][0].data[this.bTReste.Index].Int64 += e.Items[i].data[this.bReste.Index].Int64;
                    Lignes[devise][0].data[this.bTAnnuler.Index].Int64 += e.Items[i].data[this.bAnnuler.Index].Int64;

                    for (j = 0; j < this.BTableColAdd.Length; j++)
                        Lignes[devise][0].data[this.BTableColAdd[j].Index].Int64 += e.Items[i].data[this.browse2.TableColAdd[j].Index].Int64;


                    // Bit 256 clear counts as season (row 1): a type of 3 gives 3 & 256 = 0, while
                    // 260 gives 256 and goes to row 2.
                    if ((BListView.ConvertEntier(((object[])e.Items[i].data[this.bType.Index].Donnee)[0]) & 256L) == 0)
                    {
                        Lignes[devise][1].data[this.bMontantTotal.Index].Decimal += Convert.ToDecimal(((object[])e.Items[i].data[this.bMontant.Index].Donnees)[0]);
                        Lignes[devise][1].data[this.bTCde.Index].Int64 += e.Items[i].data[this.bCde.Index].Int64;
                        Lignes[devise][1].data[this.bTReste.Index].Int64 += e.Items[i].data[this.bReste.Index].Int64;
                        Lignes[devise][1].data[this.bTAnnuler.Index].Int64 += e.Items[i].data[this.bAnnuler.Index].Int64;

                        for (j = 0; j < this.BTableColAdd.Length; j++)
                            Lignes[devise][1].data[this.BTableColAdd[j].Index].Int64 += e.Items[i].data[this.browse2.TableColAdd[j].Index].Int64;

                        if (vComboBox1.SelectedIndex == 1)
                        {
                            // Removing the item shifts the next one into slot i, so i is
                            // decremented to avoid skipping it. The row has already been counted
                            // in the totals.
                            e.Items.Remove(e.Items[i]);
                            i--;
                        }

                    }
                    else
                    {
                        Lignes[devise][2].data[this.bMontantTotal.Index].Decimal += Convert.ToDecimal(((object[])e.Items[i].data[this.bMontant.Index].Donnees)[0]);
                        Lignes[devise][2].data[this.bTCde.Index].Int64 += e.Items[i].data[this.bCde.Index].Int64;
                        Lignes[devise][2].data[this.bTReste.Index].Int64 += e.Items[i].data[this.bReste.Index].Int64;
                        Lignes[devise][2].data[this.bTAnnuler.Index].Int64 += e.Items[i].data[this.bAnnuler.Index].Int64;

                        for (j = 0; j < this.BTableColAdd.Length; j++)
                            Lignes[devise][2].data[this.BTableColAdd[j].Index].Int64 += e.Items[i].data[this.browse2.TableColAdd[j].Index].Int64;

                        if (vComboBox1.SelectedIndex == 2)
                        {
                            e.Items.Remove(e.Items[i]);
                            i--;
                        }
                    }
                }

                // Rows are added by kind first, then by currency: with two currencies A and B the
                // order is Total A, Total B, Total saison A, Total saison B, Total réassort A,
                // Total réassort B.
                for (j = 0; j < 3; j++)
                    foreach (KeyValuePair<string /*devise*/, List<BListViewItem>> lignes in Lignes)
                    {
                        // The summed amount is stored as an {amount, currency} pair, the same
                        // two-element shape the detail amount column carries.
                        lignes.Value[j].data[this.bMontantTotal.Index].donnee = new object[] { lignes.Value[j].data[this.bMontantTotal.Index].Decimal, lignes.Key };
                        Browse1.Items.Add(lignes.Value[j]);
                    } 
            }
            finally
            {
                Browse1.EndUpdate();
            }
            // Resizing runs after EndUpdate so the height uses the scroll bar state of the rebuilt
            // list.
            this.Resize_Browse();
        }

        /// <summary>
        /// Docking hides the model info panel; floating shows it. In both cases the totals panel is
        /// refitted.
        /// </summary>
        void Commande_EventEncrage(object sender, EventArgs e)
        {
            this.vPanel1.Visible = false;
            Resize_Browse();
        }

        void Commande_EventFlottant(object sender, EventArgs e)
        {
            this.vPanel1.Visible = true;
            Resize_Browse();
        }

        /// <summary>
        /// The height fits a header plus three rows, which is one currency's totals, plus both
        /// borders, a 2 px margin and the horizontal scroll bar when shown. With header 20, rows 18
        /// and border d this gives 76 + 2d, or more when the scroll bar is visible. Rows for
        /// further currencies lie beyond this height.
        /// </summary>
        void Resize_Browse()
        {
            if (this.Browse1.IsHScrollVisible())
            {
                vPanel2.Height = Browse1.TailleHeader + Browse1.Tailleligne*3 + Browse1.DistanceAvecleBord * 2 + this.Browse1.HauteurScrollBarH + 2;
            }
            else
            {
                vPanel2.Height = Browse1.TailleHeader + Browse1.Tailleligne*3 + Browse1.DistanceAvecleBord * 2 + 2;
            }
            // Browse1 is set to the panel height so that it does not keep a stale size inside the
            // resized panel.
            this.Browse1.Height = vPanel2.Height;
            Browse1.Invalidate();
        }

        void Browse1_ApresRestaureColonnes(object sender, EventArgs e)
        {
            Resize_Browse();
        }

        void Browse1_ChangeVisibleHScrollbar(object sender, EventArgs e)
        {
            Resize_Browse();
        }

        /// <summary>
        /// Size columns in both lists are right-aligned like the other quantity columns.
        /// </summary>
        void browse2_AvantAddColonneTaille(object sender, BrowseEventColonnneTaille e)
        {
            e.ColonneTaille.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
        }

        void Browse1_AvantAddColonneTaille(object sender, BrowseEventColonnneTaille e)
        {
            e.ColonneTaille.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
        }

        /// <summary>
        /// Double-clicking a row hands control to the movements linker's order action.
        /// </summary>
        void browse2_DoubleClick(object sender, EventArgs e)
        {
            _LieurMouvements.Commande();
        }

    }
}
