/*
 * Shows, for the models selected in a parent stock sheet, one grid row per size and code, with
 * stock, purchase prices and several selling prices read through SQL, grouped so that rows sharing
 * a size and currency symbol hang under the first of them. ContextControlChanged takes the store
 * choice and the model list from a TabFicheStock, hides columns by rights and licence, builds the
 * WHERE clause and calls UpdateData. UpdateData builds the joined table list for one store or all
 * stores and reloads only when the clause or the tables changed. Each row read passes through
 * AddToTree, which sets cell styles and builds the tree. The purchase-currency picker shows or
 * hides the currency columns and saves its state in the user's settings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using AvForm.FormFlottante;
using static RepCommon.ProcedureFormatage;
using LoadResources;
using TemplateObjet;
using RepCommon;
using LienSGBDM;
using System.Data;
using Parametre;
using VegaControl;
using IOLicence;
using Browse;
using Listes;

namespace FicheStock
{
    internal partial class CodeArticle : TabForm
    {

        #region DonneePriveés

        /// <summary>
        /// Last WHERE clause and table list handed to browse2; UpdateData compares against them to
        /// skip a reload when nothing changed.
        /// </summary>
        String _CacheRef = "";
        /// <summary>
        /// WHERE clause built in ContextControlChanged from the parent sheet's model list; empty
        /// until the sheet has been shown once.
        /// </summary>
        String _BaseQuery = "";
        String _CacheRefTable = "";
        /// <summary>
        /// Becomes true once a first query has been prepared, so a currency change triggers a
        /// reload only after that.
        /// </summary>
        bool _PreLec = false;
        /// <summary>
        /// Size number and currency symbol of the last branch row; AddToTree uses them as the
        /// grouping key between consecutive rows.
        /// </summary>
        Int64 _Notaille = -1L;
        String _Symbole = "";
        /// <summary>
        /// Empty until the first ContextControlChanged from a TabFicheStock, which is what lets
        /// that method attach its handlers only then.
        /// </summary>
        String _No_Magasin = "";
        bool _AllMag;

        public IModele infoModele1;
        /// <summary>
        /// Current parent row under which following rows with the same size and symbol are moved.
        /// </summary>
        BListViewItem branche;

        #endregion
        #region Maintenance IHM/IU/MetierIU
        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        public CodeArticle()
            : base()
        {
            // Created before InitializeComponent so it exists when it is added to vPanel1 just
            // below.
            infoModele1 = new IModele();

            InitializeComponent();


            // il ne faut pas que le panel contextuel soit visible au départ

            vPanel1.Visible = false;

            // The model info panel sits in vPanel1, which is only shown while the form floats (see
            // CodeArticle_EventFlottant and CodeArticle_EventEncrage).
            vPanel1.Controls.Add(infoModele1);
            vPanel1.Height = infoModele1.Height + 4;
            infoModele1.Dock = DockStyle.Top;

            // Every row read by browse2 is passed to AddToTree, which styles it and places it in
            // the tree.
            browse2.procGT = new PTransformeGT(AddToTree);

            browse2.BeginUpdate();
            try
            {
                // The purchase-currency columns start hidden; monnaiesAchat1_EvChangement shows
                // them when the currency picker is checked and the user has the right.
                bPa2.NonVisible = true;
                bPamp2.NonVisible = true;
                bPre_Pa2.NonVisible = true;
            }
            finally
            {
                browse2.EndUpdate();
            }
            // specialisation of Columns

            bPamp2.procStyle = PPrixVide;
            // The three currency columns share the PPrixVide style procedure.
            bPa2.procStyle = PPrixVide;
            bPre_Pa2.procStyle = PPrixVide;

            AutoFormat.ForceFormat(bTaille, FormatHeaderType.tailleenvteDD, new String[] { "l" });

            AutoFormat.ForceFormat(bPVA, FormatHeaderType.pvAchat, new String[] { "a", "mon" });
            // Each selling price column selects two values: the average per size order with zero
            // prices dropped by NULLIF, converted by qteachat, then the store's currency symbol
            // mon.symbole.
            bPVA.ChampSQL = "qteachat(mo.unite, avg(NULLIF(a.pva, 0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer), mon.symbole";

            AutoFormat.ForceFormat(bPVAHT, FormatHeaderType.pvAchat, new String[] { "a", "mon" });
            bPVAHT.ChampSQL = "qteachat(mo.unite, avg(NULLIF(COALESCE(a.pvaht, 0), 0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer), mon.symbole";

            // The excl.-tax selling price column is hidden by default and its header text is
            // translated.
            bPVAHT.Cacher();
            bPVAHT.Text = LoadPack.Translate("P.V.HT");

            AutoFormat.ForceFormat(bPVB, FormatHeaderType.pvB, new String[] { "a", "mon" });
            bPVB.ChampSQL = "qteachat(mo.unite, avg(NULLIF(a.pvb,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer), mon.symbole";

            AutoFormat.ForceFormat(bPVC, FormatHeaderType.pvC, new String[] { "a", "mon" });
            bPVC.ChampSQL = "qteachat(mo.unite, avg(NULLIF(a.pvc,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer), mon.symbole";

            AutoFormat.ForceFormat(bPVD, FormatHeaderType.pvD, new String[] { "a", "mon" });
            bPVD.ChampSQL = "qteachat(mo.unite, avg(NULLIF(a.pvd,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer), mon.symbole";

            AutoFormat.ForceFormat(bPVE, FormatHeaderType.pvE, new String[] { "a", "mon" });
            bPVE.ChampSQL = "qteachat(mo.unite, avg(NULLIF(a.pve,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer), mon.symbole";

            AutoFormat.ForceFormat(bPVF, FormatHeaderType.pvF, new String[] { "a", "mon" });
            bPVF.ChampSQL = "qteachat(mo.unite, avg(NULLIF(a.pvf,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer), mon.symbole";

            AutoFormat.ForceFormat(bPVS, FormatHeaderType.pv, new String[] { "mon" });
            AutoFormat.ForceFormat(bPVP, FormatHeaderType.pv, new String[] { "mon" });


            bStock.procStyle = PSaisieMetrique;

            AutoFormat.ForceFormat(bPA, FormatHeaderType.pv, new String[] { "mon" });
            AutoFormat.ForceFormat(bPa_HC, FormatHeaderType.pv, new String[] { "mon" });

            AutoFormat.ForceFormat(bPAMP, FormatHeaderType.pv, new String[] { "mon" });
            AutoFormat.ForceFormat(bPre_pa, FormatHeaderType.pv, new String[] { "mon" });

           
            // Key built from the runtime type name, so each form class gets its own value.
            browse2.NomDeSauveGarde = "browse2" + GetType().ToString();


            // Order matters: the designer gives bStyle3 to bStyle8 the image indexes 0 to 5, which
            // point at these six images in this order.
            imageList.Images.Add(LoadPack.Images("vide"));
            imageList.Images.Add(LoadPack.Images("ErreurJournee"));
            imageList.Images.Add(LoadPack.Images("PeutEtreDispo32"));
            imageList.Images.Add(LoadPack.Images("NonDispo32"));
            imageList.Images.Add(LoadPack.Images("PeuDispo32"));
            imageList.Images.Add(LoadPack.Images("Dispo32"));

            // The tooltips embed an image tag naming the ErreurJournee image loaded above.
            bPVS.InfoToolTip = LoadPack.Translate("Prix de vente soldé\n?IMG<ErreurJournee> Cette puce vous alerte qu'il y a plus d'un plan de solde ou de promotion sur une même période pour cet article");
            bPVP.InfoToolTip = LoadPack.Translate("Prix de vente promotionnel\n?IMG<ErreurJournee> Cette puce vous alerte qu'il y a plus d'un plan de solde ou de promotion sur une même période pour cet article");
            bTaille.InfoToolTip = Listes.ListeAvecBouton.ChampsGrille.InfoBulleBase;
        }

        /// <summary>
        /// Restores the currency picker from the user's stored settings, defaulting to unchecked
        /// and an empty choice, before the base update runs; monnaiesAchat1_EvChangement writes the
        /// same two keys back.
        /// </summary>
        public override void UpdateIU(UserConfort UserConfort)
        {
            monnaiesAchat1.Check = (bool) Parametre.CurrentUser.ConfortParams.GetParam("Code article SF", "monnaiesAchat1.Check", false);
            monnaiesAchat1.Choix = (string) Parametre.CurrentUser.ConfortParams.GetParam("Code article SF", "monnaiesAchat1.Choix", "");
            
            base.UpdateIU(UserConfort);

        }

        /// <summary>
        /// When all stores are checked, _No_Magasin keeps its old value, which the all-stores query
        /// does not use; the list reloads only while visible.
        /// </summary>
        private void CurrentMagasin_DataChanged(Object sender, EventArgs e)
        {
            _AllMag = (sender as AvTextBox.AvMagasin).Checked;

            if (!_AllMag)
                _No_Magasin = (sender as AvTextBox.AvMagasin).Choix;

            if (Visible)
                UpdateData();
        }


        public override void ContextControlChanged(Control ContextControl, Boolean IsVisible)
        {
            // Only a TabFicheStock parent feeds this form; any other context control goes straight
            // to the base method.
            if (ContextControl is TabFicheStock)
            {
                TabFicheStock FicheStock = ContextControl as TabFicheStock;

                AvTextBox.AvMagasin _magasin = FicheStock.CurrentMagasin;

                // Handlers are attached while _No_Magasin still holds its initial empty value;
                // right after, it is set to "0" or the store's choice.
                if (_No_Magasin == "")
                {
                    _magasin.DataChanged += CurrentMagasin_DataChanged;

                    FicheStock.EvEventInfo += (s, e) =>
                            {
                                infoModele1.ModifInfo(e.InfoCurrentModele);
                                // Copies the model name into browse2.Text so the tab shows it.
                                browse2.Text = infoModele1.NomDuModele(); //pour affichage du nom du modèle dans le tab
                            };
                }

                _No_Magasin = "0";

                _AllMag = _magasin.Checked;
                if (!_AllMag)
                    _No_Magasin = _magasin.Choix;

                browse2.BeginUpdate();
                try
                {
                    // Without the volcheminforme right, purchase prices and the B to F selling
                    // prices are hidden; without the multipv licence option, B to F are hidden
                    // too. Nothing here makes them visible again.
                    if (!SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.volcheminforme))
                    {
                        bPA.NonVisible = true;
                        bPAMP.NonVisible = true;
                        bPre_pa.NonVisible = true;
                        bPa_HC.NonVisible = true;
                        bPVB.NonVisible = true;
                        bPVC.NonVisible = true;
                        bPVD.NonVisible = true;
                        bPVE.NonVisible = true;
                        bPVF.NonVisible = true;
                    }
                    if (!SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicenceOptions.multipv))
                    {
                        bPVB.NonVisible = true;
                        bPVC.NonVisible = true;
                        bPVD.NonVisible = true;
                        bPVE.NonVisible = true;
                        bPVF.NonVisible = true;
                    }
                }
                finally
                {
                    browse2.EndUpdate();
                }

                if (IsVisible)
                {
                    infoModele1.BrowseRef = FicheStock.BrowseCritmod;

                    // Keeps only rows that have a code and belong to the sheet's critmods, e.g.
                    // "c.code IS not null AND cc.no_critmod IN(...)" built by
                    // StringSQL.GenerationIN.
                    _BaseQuery = String.Format("c.code IS not null AND cc.no_critmod IN({0})", StringSQL.GenerationIN(FicheStock.GetNoCritmods()));
                    _PreLec = true;
                    UpdateData();
                }

            }
            base.ContextControlChanged(ContextControl, IsVisible);
        }

        /// <summary>
        /// Doubles each single quote before a value is placed inside SQL quotes, e.g. O'B becomes
        /// O''B; null stays null.
        /// </summary>
        private static String EchapperSQL(String valeur)
        {
            return valeur == null ? null : valeur.Replace("'", "''");
        }

        private void UpdateData()
        {
            String Base = _BaseQuery;
            var Table = "";

            // "0" is used when the picker is unchecked or has no choice, and it becomes the
            // pamonnaies.no_monnaies filter in the joins.
            string monnaieAchat = monnaiesAchat1.Check && monnaiesAchat1.Choix != "" ? monnaiesAchat1.Choix : "0";

            // Sold and promotional prices are rebuilt on each call with today's date; the two
            // returnsolde calls differ only in their second and third boolean arguments, and
            // COALESCE turns a missing price into 0, which AddToTree then tests.
            bPVS.ChampSQL = string.Format("qteachat(mo.unite, COALESCE(avg( NULLIF(returnsolde(a.no_article, '{0}' :: date, true, false, true, true, '' :: character varying), 0)) OVER(PARTITION BY l.ordre), 0), mo.tailleenvente, unitepv(mo.unite) :: integer), mon.symbole",  StringSQL.FormatSQLDate(DateTime.Now));
            bPVP.ChampSQL = string.Format("qteachat(mo.unite,  COALESCE(avg( NULLIF(returnsolde(a.no_article, '{0}' :: date, false, true, true, true, '' :: character varying), 0)) OVER(PARTITION BY l.ordre), 0), mo.tailleenvente, unitepv(mo.unite) :: integer), mon.symbole", StringSQL.FormatSQLDate(DateTime.Now));

            // For one store the article join is limited to that store and sizes come from
            // critcode; for all stores there is no store filter, sizes come from the article row
            // and an extra magasin join is added.
            if (!_AllMag)
                Table = String.Format("critcode AS cc" +
                                                    " LEFT JOIN code AS c ON (c.no_code = cc.no_code)" +
                                                    " LEFT JOIN article AS a ON (a.no_critmod = cc.no_critmod" +
                                                                        " AND a.no_libtaille = cc.no_libtaille" +
                                                                            " AND a.no_magasin = '{0}')" +
                                                    " LEFT JOIN libtaille AS l ON (cc.no_libtaille = l.no_libtaille)" +
                                                    " LEFT JOIN pamonnaies AS pa ON(pa.no_monnaies = '{1}' AND pa.no_article = a.no_article)" +
                                                    " LEFT JOIN monnaies AS mo1 ON(pa.no_monnaies = mo1.no_monnaies)" +
                                                    " LEFT JOIN magasin AS ma ON(ma.no_magasin = a.no_magasin)" +
                                                    " LEFT JOIN monnaies AS mon ON(ma.no_monnaies = mon.no_monnaies)" +
                                                    " LEFT JOIN critmod AS cr ON(cr.no_critmod = a.no_critmod)" +
                                                    " LEFT JOIN modele AS mo ON(mo.no_modele = cr.no_modele)"+
                                                    " LEFT JOIN dispotaille as dp ON(dp.no_critmod = cr.no_critmod AND dp.no_libtaille = a.no_libtaille) ", EchapperSQL(_No_Magasin), EchapperSQL(monnaieAchat));
               
            else
                Table = String.Format("critcode AS cc" +
                                                    " LEFT JOIN code AS c ON (c.no_code = cc.no_code)" +
                                                    " LEFT JOIN article AS a ON (a.no_critmod = cc.no_critmod" +
                                                                        " AND a.no_libtaille = cc.no_libtaille)" +
                                                    " LEFT JOIN libtaille AS l ON (a.no_libtaille = l.no_libtaille)" +
                                                    " LEFT JOIN magasin AS m ON (a.no_magasin = m.no_magasin)" +
                                                    " LEFT JOIN pamonnaies AS pa ON(pa.no_monnaies = '{0}' AND pa.no_article = a.no_article)" +
                                                    " LEFT JOIN monnaies AS mo1 ON(pa.no_monnaies = mo1.no_monnaies)" +
                                                    " LEFT JOIN magasin AS ma ON(ma.no_magasin = a.no_magasin)" +
                                                    " LEFT JOIN monnaies AS mon ON(ma.no_monnaies = mon.no_monnaies)" +
                                                    " LEFT JOIN critmod AS cr ON(cr.no_critmod = a.no_critmod)" +
                                                    " LEFT JOIN modele AS mo ON(mo.no_modele = cr.no_modele)" +
                                                    " LEFT JOIN dispotaille as dp ON(dp.no_critmod = cr.no_critmod AND dp.no_libtaille = a.no_libtaille) ", EchapperSQL(monnaieAchat));  

            // Reloads only when the clause is set and changed, or the table list changed; since
            // Table is never empty, the very first call always reloads because the cached table is
            // still empty.
            if ((_BaseQuery != "" && _CacheRef != Base) || (Table != "" && _CacheRefTable != Table))
            {
                browse2.SqlAddWhere = (Base);
                browse2.SqlAddTable = (Table);

                _CacheRef = Base;
                _CacheRefTable = Table;
                browse2.GeneListe();
            }
        }

        private void AddToTree(IDataReader Reader, int Pos, BrowseColumnHeader[] Columns, BListViewItemCollection items, BListViewItem Item)
        {
            // Custom data slot 3 of the row just added decides whether the sold and promotional
            // cells are marked; their Donnees holds the price and the symbol, price first, so a
            // non-zero price gets style 5 and zero gets style 0.
            if (Convert.ToBoolean(browse2.GetCustomData(items[items.Count - 1], 3)))
            {
                if ((Decimal)((object[])items[items.Count - 1].data[bPVS.Index].Donnees)[0] != 0M)
                    items[items.Count - 1].data[bPVS.Index].Apparence = 5;
                else
                    items[items.Count - 1].data[bPVS.Index].Apparence = 0;

                if ((Decimal)((object[])items[items.Count - 1].data[bPVP.Index].Donnees)[0] != 0M)
                    items[items.Count - 1].data[bPVP.Index].Apparence = 5;
                else
                    items[items.Count - 1].data[bPVP.Index].Apparence = 0;
            }
            else
            {
                items[items.Count - 1].data[bPVS.Index].Apparence = 0;
                items[items.Count - 1].data[bPVP.Index].Apparence = 0;
            }                                                

            // Theme colours are reapplied on each row so the highlight styles follow the user's
            // current theme.
            bStyle1.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant2;
            bStyle2.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant3;

            // Rows of type 1 or 2 get style 2 or 3 on every cell, overriding the price styles set
            // above; other types keep them.
            switch (Reader.GetInt32(Reader.GetOrdinal("type")))
            {
                case 1:
                    for (int i = 0; i < browse2.Columns.Count; i++)
                    {
                        items[items.Count - 1].data[i].Apparence = 2;
                    }
                    break;
                case 2:
                    for(int i = 0; i < browse2.Columns.Count; i++)
                    {
                        items[items.Count - 1].data[i].Apparence = 3;
                    }
                    break;
            }

            int ind = 0 ;

            bool adispo = false;
            // Availability is only read when the user's ADispo behaviour is on; then a null dispo
            // gives style 5 and a value n gives 7 + n, e.g. 1 gives 8.
            if(Parametre.CurrentUser.Params.Comportement.ADispo)
                adispo = Reader.GetBoolean(Reader.GetOrdinal("t_dispo"));
            ind = Reader.GetOrdinal("dispo");

            if(adispo) {
                if (Reader.IsDBNull(ind))
                    items[items.Count - 1].data[bTaille.Index].Apparence = 5;
                else
                    items[items.Count - 1].data[bTaille.Index].Apparence = 7 + Reader.GetInt32(ind);
            }
            
      
            
            // The first row of a new list resets the grouping key, so it always starts a new
            // branch.
            if (items.Count <= 1)
            {
                _Notaille = -1;
                _Symbole = "";
            }
            Int64 notaille = Reader.GetInt64(Reader.GetOrdinal("no_libtaille"));
            String symbole =  Reader.GetString(Reader.GetOrdinal("symbole"));

            // A new size or symbol makes this row the new closed branch. SqlAddOrder sorts by size
            // order then symbol, so equal keys arrive next to each other.
            if(_Notaille != notaille || _Symbole != symbole)
            {
                _Notaille = notaille;
                _Symbole = symbole;
                branche = items[items.Count - 1];
                branche.CloseTree();
            }
            else
            {
                // A repeated size and symbol: every cell except column 1, the code column, is
                // emptied and the row is moved under the current branch. For rows (10, EUR, A),
                // (10, EUR, B), (12, EUR, C), A is a branch, B its child showing only its code, C
                // a new branch.
                BListViewItem Ligne = items[items.Count - 1];
                for( int ind2 = 0 ; ind2 < browse2.Columns.Count ; ind2++)
                {
                    if (ind2 != 1)
                        items[items.Count - 1].data[ind2].donnee = null;
                }

                items.RemoveTree(Ligne);
                items.AddTree(Ligne, branche);
            }
        }

        #endregion

        private void avMagasin1_DataChanged(Object sender, EventArgs e)
        {
            if (IsVisible)
                UpdateData();
        }

        private void CodeArticle_EventFlottant(object sender, System.EventArgs e)
        {
            vPanel1.Visible = true;
        }

        private void CodeArticle_EventEncrage(object sender, System.EventArgs e)
        {
            vPanel1.Visible = false;
        }

        private void browse2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label button is enabled only for a valid selection whose custom data slot 2 is
            // neither empty nor "0"; that same value names the model in DisplayEditEtiquettes.
            if (browse2.SelectValide() && 
                Convert.ToString(browse2.GetCustomData(browse2.Selected, 2))!= "" &&
                Convert.ToString(browse2.GetCustomData(browse2.Selected, 2))!= "0")
            {
                vButtonEtq.Enabled = true;
            }
            else 
            {
                vButtonEtq.Enabled = false;
            }
        }

        private void vButton2_Click(object sender, EventArgs e)
        {
            if (browse2.SelectValide())
            {
                // Without the mistochemetiq right, an authorisation step runs first and opens the
                // editor through its callback; with it, the editor opens at once.
                if (!SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.mistochemetiq))
                    LanveTo.VBVerrouNext.Autorisation(new ContexteFrontEnd(new DesignProgress.Traitment()),
                                                    CSTRights.mistochemetiq, FindForm(),
                                                 new RepMetier.MsgLog.UMsgLogCSTRights(logger.ULog.AppLog),
                                                 () => { DisplayEditEtiquettes(); }, 
                                                 null);
                else
                    DisplayEditEtiquettes();
            }
        }

        private void DisplayEditEtiquettes()
        {
            (FindForm() as AvForm.VForm).OpenIntegratedToolbox(LoadPack.Translate("Edition d'étiquette pour l'article sélectionné"), oldControl =>
            {
                // An EditEtiquette already in the toolbox is reused, otherwise a new one is made;
                // Init runs in both cases, and the second callback switches it to the selected
                // model.
                Etiquette.EditEtiquette ctrl;
                ctrl = (oldControl as Etiquette.EditEtiquette);
                if (ctrl == null) ctrl = new Etiquette.EditEtiquette();

                ctrl.Init(FindForm());

                return ctrl;
            }, ctrl => 
            {
                Etiquette.EditEtiquette c = (ctrl as Etiquette.EditEtiquette);
                if (c != null)
                    c.ChangeToModele(Convert.ToString(browse2.GetCustomData(browse2.Selected, 2)));
            });
        }

        private void monnaiesAchat1_EvChangement(object sender, EventArgs e)
        {
            browse2.BeginUpdate();
            try
            {
                if (monnaiesAchat1.Check)
                {
                    // Checking the picker shows the currency columns only with the volcheminforme
                    // right; unchecking always hides them.
                    if (SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.volcheminforme))
                    {
                        bPa2.NonVisible = false;
                        bPamp2.NonVisible = false;
                        bPre_Pa2.NonVisible = false;
                    }
                    else
                    {
                        bPa2.NonVisible = true;
                        bPamp2.NonVisible = true;
                        bPre_Pa2.NonVisible = true; 
                    }

                    browse2.SqlAddTable = string.Format("", monnaiesAchat1.Choix);

                    // The reload waits until ContextControlChanged has prepared a first query.
                    if (_PreLec)
                        UpdateData();
                }
                else
                {
                    bPa2.NonVisible = true;
                    bPamp2.NonVisible = true;
                    bPre_Pa2.NonVisible = true;
                }
            }
            finally
            {
                browse2.EndUpdate();
            }

            // Saved after every change so UpdateIU restores the same currency state next time.
            Parametre.CurrentUser.ConfortParams.SetParam("Code article SF", "monnaiesAchat1.Check", monnaiesAchat1.Check);
            Parametre.CurrentUser.ConfortParams.SetParam("Code article SF", "monnaiesAchat1.Choix", monnaiesAchat1.Choix);
        }

    }
}
