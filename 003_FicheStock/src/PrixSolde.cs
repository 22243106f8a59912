/*
 * Shows the sale and promotion prices of the references selected in a host TabFicheStock, in the
 * browse2 list, limited to one store or to all of them. ContextControlChanged binds the form to
 * the tab, subscribes once to its store selector and model-info events, builds a WHERE clause from
 * the selected critmod numbers and calls UpdateData. UpdateData adds the store condition and
 * rebuilds the list only when the clause differs from the last one applied. After each build, the
 * markdown columns above the highest markdown level found are hidden. Three radio buttons set a
 * "Soldespromo" filter and save the choice in the user's parameters, and browse2_FilterChange sets
 * the radios back from the filter. The two buttons open ListeSolde, and the list is rebuilt when
 * that form reactivates its parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AvTextBox;
using LoadResources;
using Browse;
using Listes;
using static LienSGBDM.SGBDM;
using RepCommon;
using Filters;
using Filters.Extractor;
using GestionVte.Solde;
using IOLicence;
using AvForm.FormFlottante;
using VegaControl;
using AvForm;
using TemplateObjet;

namespace FicheStock
{
    partial class PrixSolde : TabForm
    {
        /// <summary>
        /// True when the store selector is checked; UpdateData then adds no store condition.
        /// </summary>
        bool _AllMag;
        /// <summary>
        /// Last WHERE clause handed to browse2, so UpdateData can skip a rebuild when nothing
        /// changed.
        /// </summary>
        string _cacheRef = "";
        /// <summary>
        /// Critmod clause set by ContextControlChanged; while it is empty, UpdateData loads
        /// nothing.
        /// </summary>
        string _baseQuery = "";
        /// <summary>
        /// Store number used when _AllMag is false. Its empty start value also tells
        /// ContextControlChanged that the handlers have not been subscribed yet, because that
        /// method then sets it to "0" or to a store choice.
        /// </summary>
        string _No_Magasin = "";
        /// <summary>
        /// Host tab set by ContextControlChanged; the two ListeSolde openers read their selection
        /// from it.
        /// </summary>
        TabFicheStock _TabFicheStock;
        public IModele infoModele1;

        private VPanel vPanel1;
        private VPanel vPanel2;
        private Browse.Browse browse2;
        private System.Windows.Forms.ImageList imageList;
        private Browse.BrowseColumnHeader bDate1;
        private Browse.BrowseColumnHeader bDate2;
        private Browse.BrowseColumnHeader bDate3;
        private Browse.BrowseColumnHeader bDate4;
        private Browse.BrowseColumnHeader bDate5;
        private Browse.BrowseColumnHeader bDate6;
        private Browse.BrowseColumnHeader bDateFin;
        private Browse.BrowseColumnHeader bPvs1;
        private Browse.BrowseColumnHeader bPvs2;
        private Browse.BrowseColumnHeader bPvs3;
        private Browse.BrowseColumnHeader bPvs4;
        private Browse.BrowseColumnHeader bPvs5;
        private Browse.BrowseColumnHeader bPvs6;
        private Browse.BrowseColumnHeader bPlan;
        private Browse.BrowseColumnHeader bP1;
        private Browse.BrowseColumnHeader bP2;
        private Browse.BrowseColumnHeader bP3;
        private Browse.BrowseColumnHeader bP4;
        private Browse.BrowseColumnHeader bP5;
        private Browse.BrowseColumnHeader bP6;
        private Browse.BrowseColumnHeader bProm;
        private Browse.BrowseColumnHeader bInternet;
        private Browse.BrowseColumnHeader bTaille;
        private Browse.BrowseColumnHeader bPva;
        private Listes.BStyle bErr;
        private Listes.BStyle bOk;
        private Listes.BStyle bAtt;
        private Listes.BStyle bStyle1;
        private Listes.BStyle bStyle2;
        private VegaControl.Block.VPanelMetro vPanelAction;
        private VSeparator vSeparator2;
        private VButton vModification;
        private VButton vSolde;
        private VRadioButton vRPromo;
        private VRadioButton vRSolde;
        private System.Windows.Forms.ImageList imageMenu;
        private VRadioButton vRSp;


        public PrixSolde()
        {
            InitializeComponent();
            // The size columns hold the size order and label only when c.pm is true, and 0 and ''
            // otherwise, so rows without that flag all show the same empty size.
            AutoFormat.ForceFormat(bTaille, FormatHeaderType.ID, "lt");
            bTaille.ChampSQL = "CASE WHEN c.pm THEN lt.ordre ELSE 0 END,  CASE WHEN c.pm THEN lt.libelle ELSE '' END";

            AutoFormat.ForceFormat(bPvs1, FormatHeaderType.TVA, "m");
            AutoFormat.ForceFormat(bPvs2, FormatHeaderType.TVA, "m");
            AutoFormat.ForceFormat(bPvs3, FormatHeaderType.TVA, "m");
            AutoFormat.ForceFormat(bPvs4, FormatHeaderType.TVA, "m");
            AutoFormat.ForceFormat(bPvs5, FormatHeaderType.TVA, "m");
            AutoFormat.ForceFormat(bPvs6, FormatHeaderType.TVA, "m");
            AutoFormat.ForceFormat(bPva, FormatHeaderType.QTE, "a","m");
            // NULLIF turns zero purchase prices into NULL, and AVG skips NULLs: prices 10, 0 and
            // 20 average to 15, not 10.
            bPva.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(a.pva,0)), mo.tailleenvente, unitepv(mo.unite) :: integer), m.t_symbole";

            infoModele1 = new IModele();
            // The model info panel starts hidden; Transfert_EventFlottant shows it and
            // Transfert_EventEncrage hides it again. Its height is the info control plus 4 pixels.
            vPanel1.Visible = false;
            vPanel1.Controls.Add(infoModele1);
            vPanel1.Height = infoModele1.Height + 4;
            infoModele1.Dock = DockStyle.Top;

            // Save name built from the runtime type, so the column layout of this list is stored
            // apart from other lists.
            browse2.NomDeSauveGarde = "browse2" + this.GetType().ToString();
            bPvs1.Text = LoadPack.Translate("1 : PVS 1er démarque");
            bPvs1.InfoToolTip = LoadPack.Translate("Prix de ventes soldés de la première démarque");
            bPvs2.Text = LoadPack.Translate("2 : PVS 2eme démarque");
            bPvs2.InfoToolTip = LoadPack.Translate("Prix de ventes soldés de la seconde démarque");
            bPvs3.Text = LoadPack.Translate("3 : PVS 3eme démarque");
            bPvs3.InfoToolTip = LoadPack.Translate("Prix de ventes soldés de la troisième démarque");
            bPvs4.Text = LoadPack.Translate("4 : PVS 4eme démarque");
            bPvs4.InfoToolTip = LoadPack.Translate("Prix de ventes soldés de la quatrième démarque");
            bPvs5.Text = LoadPack.Translate("5 : PVS 5eme démarque");
            bPvs5.InfoToolTip = LoadPack.Translate("Prix de ventes soldés de la cinqième démarque");
            bPvs6.Text = LoadPack.Translate("6 : PVS 6eme démarque");
            bPvs6.InfoToolTip = LoadPack.Translate("Prix de ventes soldés de la sixième démarque");

            bP1.Text = LoadPack.Translate("%1 : % du PVS 1er démarque");
            bP1.InfoToolTip = LoadPack.Translate("Pourcentage du prix de ventes soldés de la première démarque");
            bP2.Text = LoadPack.Translate("%2 : % du PVS 2eme démarque");
            bP2.InfoToolTip = LoadPack.Translate("Pourcentage du prix de ventes soldés de la seconde démarque");
            bP3.Text = LoadPack.Translate("%3 : % du PVS 3eme démarque");
            bP3.InfoToolTip = LoadPack.Translate("Pourcentage du prix de ventes soldés de la troisième démarque");
            bP4.Text = LoadPack.Translate("%4 : % du PVS 4eme démarque");
            bP4.InfoToolTip = LoadPack.Translate("Pourcentage du prix de ventes soldés de la quatrième démarque");
            bP5.Text = LoadPack.Translate("%5 : % du PVS 5eme démarque");
            bP5.InfoToolTip = LoadPack.Translate("Pourcentage du prix de ventes soldés de la cinqième démarque");
            bP6.Text = LoadPack.Translate("%6 : % du PVS 6eme démarque");
            bP6.InfoToolTip = LoadPack.Translate("Pourcentage du prix de ventes soldés de la sixième démarque");

            // Index 0 is a blank image and index 1 is the marker that the bPlan tooltip refers to
            // as ErreurJournee.
            imageList.Images.Add(LoadPack.Images("vide"));
            imageList.Images.Add(LoadPack.Images("ErreurJournee"));
            bPlan.InfoToolTip = LoadPack.Translate("Nom du plan de solde ou de promotion" +
                                                   "\n?IMG<ErreurJournee> " +
                                                   "Cette puce vous alerte qu'il y a plus d'un plan de solde ou de promotion sur une même période pour " +
                                                   "cet article");

            // Called with the items built so far; the last item is the row just added. Custom data
            // slot 2 of that row picks appearance 3 for its first cell, and otherwise appearance
            // 0.
            browse2.procGT = delegate(IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item)
                                 {
                                     if (Convert.ToBoolean(browse2.GetCustomData(items[items.Count - 1], 2)) == true)
                                     {
                                         items[items.Count - 1].data[0].Apparence = 3;
                                     }
                                     else
                                     {
                                         items[items.Count - 1].data[0].Apparence = 0;
                                     }
                                 };

            // Menu images: 0 blank, 1 checked, 2 add, 3 debug. The radios start on 0 and their
            // CheckedChanged handlers switch them between 0 and 1.
            imageMenu.Images.Add(LoadPack.Images("vide"));
            imageMenu.Images.Add(LoadPack.Images("IconChecked"));
            imageMenu.Images.Add(LoadPack.Images("add"));
            imageMenu.Images.Add(LoadPack.Images("IconDebug"));
            vRPromo.ImageIndex = 0;
            vRSolde.ImageIndex = 0;
            vRSp.ImageIndex = 0;
            vSolde.ImageIndex = 2;
            vModification.ImageIndex = 3;

            // Users with the Degustation or Commerce profile token lose the separator and both
            // buttons that open ListeSolde.
            if ((LienSGBDM.SGBDM.Replicateur.CurrentUser.ProfilToken == TokenKind.DegustationToken) || (LienSGBDM.SGBDM.Replicateur.CurrentUser.ProfilToken == TokenKind.CommerceToken))
            {
                vSeparator2.Visible = false;
                vModification.Visible = false;
                vSolde.Visible = false;
            }
        }

        /// <summary>
        /// Raised by the tab's store selector. When all stores are checked, the previous store
        /// number is kept, but UpdateData does not use it.
        /// </summary>
        void CurrentMagasin_DataChanged(object sender, EventArgs e)
        {
            _AllMag = (sender as AvMagasin).Checked;
            if (!_AllMag)
            {
                _No_Magasin = (sender as AvMagasin).Choix;
            }

            // A hidden form does not reload; the next ContextControlChanged with IsVisible true
            // rebuilds the clause and loads.
            if (Visible)
            {
                UpdateData();
            }
        }

        /// <summary>
        /// Reacts only to a TabFicheStock context; any other context goes straight to the base
        /// method.
        /// </summary>
        public override void ContextControlChanged(Control ContextControl, bool IsVisible)
        {
            if (ContextControl is TabFicheStock)
            {
                TabFicheStock Tab = ContextControl as TabFicheStock;
                _TabFicheStock = Tab;
                AvMagasin current = Tab.CurrentMagasin;
                // An empty store number means this form has not yet been bound to a tab. Because
                // it is set below, the store and info handlers are subscribed only once and later
                // calls do not stack duplicates.
                if (_No_Magasin == "")
                {
                    current.DataChanged += CurrentMagasin_DataChanged;

                    // Each model change in the tab refreshes the info control and uses the model
                    // name as the list title.
                    Tab.EvEventInfo += delegate(object sender, TabFicheStock.EventInfo e)
                                           {
                                               infoModele1.ModifInfo(e.InfoCurrentModele);
                                               browse2.Text = infoModele1.NomDuModele();
                                           };
                }
                // "0" is the default before the selector is read; it is replaced by the chosen
                // store whenever all stores are not checked.
                _No_Magasin = "0";
                _AllMag = current.Checked;
                if (!_AllMag)
                {
                    _No_Magasin = current.Choix;
                }

                if (IsVisible)
                {
                    infoModele1.BrowseRef = Tab.BrowseCritmod;
                    // Rebuilt on each visible activation, so a new critmod selection in the tab
                    // gives a new clause, and UpdateData then sees that it differs from the cache.
                    _baseQuery = "a.no_critmod IN(" + RepCommon.StringSQL.GenerationIN(Tab.GetNoCritmods()) + ")";
                    UpdateData();
                }
            }
            base.ContextControlChanged(ContextControl, IsVisible);
        }

        /// <summary>
        /// Combines the critmod clause with the store condition. For example, base "a.no_critmod
        /// IN(1,2)" and store 3 give "a.no_critmod IN(1,2) AND a.no_magasin = '3'".
        /// </summary>
        void UpdateData()
        {
            string exclude = _baseQuery;
            if (!_AllMag)
            {
                // Quotes in the store number are doubled so they stay inside the SQL string
                // literal; null becomes an empty store.
                exclude += " AND a.no_magasin = '" + (_No_Magasin ?? "").Replace("'", "''") + "'";
            }

            // No query runs before a context has set the base clause, and none runs again for an
            // unchanged clause. The radio buttons and the ListeSolde callbacks call GeneListe
            // themselves, so they are not blocked by this check.
            if (_baseQuery != "" && _cacheRef != exclude)
            {
                browse2.SqlAddWhere = exclude;
                _cacheRef = exclude;
                browse2.GeneListe();
            }
        }

        /// <summary>
        /// Hides the model info panel; Transfert_EventFlottant is its counterpart and shows it.
        /// </summary>
        void Transfert_EventEncrage(object sender, EventArgs e)
        {
            vPanel1.Visible = false;
        }

        void Transfert_EventFlottant(object sender, EventArgs e)
        {
            vPanel1.Visible = true;
        }

        /// <summary>
        /// Custom data slot 0 holds a row's markdown level and slot 3 its sale flag. An empty list
        /// leaves the column visibility from the previous build as it was.
        /// </summary>
        private void browse2_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            if (browse2.Items.Count > 0)
            {
                int max = 0;
                bool ASolde = false;

                for (int i = 0; i < browse2.Items.Count; i++)
                {
                    // Keeps the highest markdown level over all rows. For example, levels 1, 3 and
                    // 2 give max 3.
                    int no = Convert.ToInt32(browse2.GetCustomData(i, 0));
                    if (no > max)
                    {
                        max = no;
                    }
                    ASolde |= Convert.ToBoolean(browse2.GetCustomData(i, 3));
                }

                // With max 3, markdowns 2 and 3 stay visible and columns 4 to 6 are hidden;
                // markdown 1 columns are never hidden here. The size column shows only when at
                // least one row has the sale flag.
                browse2.BeginUpdate();
                try
                {
                    bP2.NonVisible = max <= 1;
                    bPvs2.NonVisible = max <= 1;
                    bDate2.NonVisible = max <= 1;
                    bP3.NonVisible = max <= 2;
                    bPvs3.NonVisible = max <= 2;
                    bDate3.NonVisible = max <= 2;
                    bP4.NonVisible = max <= 3;
                    bPvs4.NonVisible = max <= 3;
                    bDate4.NonVisible = max <= 3;
                    bP5.NonVisible = max <= 4;
                    bPvs5.NonVisible = max <= 4;
                    bDate5.NonVisible = max <= 4;
                    bP6.NonVisible = max <= 5;
                    bPvs6.NonVisible = max <= 5;
                    bDate6.NonVisible = max <= 5;
                    bTaille.NonVisible = !ASolde;
                }
                finally
                {
                    // Runs in finally so the list is not left frozen in BeginUpdate if a column
                    // update throws.
                    browse2.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Opens ListeSolde for every reference selected in the tab, and rebuilds this list when
        /// that form reactivates its parent.
        /// </summary>
        private void vSolde_Click(object sender, EventArgs e)
        {
            ListeSolde frm = new ListeSolde();
            frm.ApresParentReactive += delegate(object sender2, EventArgs e2)
                                           {
                                               browse2.GeneListe();
                                           };

            List<string> selects =  new List<string>();
            // When the tab has a critmod list, the reference numbers come from its
            // multi-selection; otherwise they come from the photo sheet's selected numbers.
            if (_TabFicheStock.BrowseCritmod != null)
            {
                foreach (BListViewItem item in _TabFicheStock.BrowseCritmod.GetMultiSelect())
                {
                    selects.Add(Convert.ToString(_TabFicheStock.BrowseCritmod.GetNoReference(item)));
                }
            }
            else
            {
                foreach (long select in _TabFicheStock.UFichePhoto.NoSelects)
                {
                    selects.Add(Convert.ToString(select));
                }
            }

            frm.SetCritmod(selects.ToArray());
            frm.ShowOwned(FindForm());
        }

        /// <summary>
        /// Cancels the list's own edit and opens ListeSolde for the current row's custom data slot
        /// 1, passing the name of the reference field of the tab's critmod list.
        /// </summary>
        void browse2_EventModification(object sender, BrowseEventDataArgs e)
        {
            e.Cancel = true;
            ListeSolde frm = new ListeSolde();
            frm.ApresParentReactive += delegate(object sender2, EventArgs e2)
            {
                browse2.GeneListe();
            };
            frm.SetCritmod(browse2.GetCustomData(1).ToString(), _TabFicheStock.BrowseCritmod.ChampDeReference.ToString());  
            frm.ShowOwned(FindForm());
        }

        /// <summary>
        /// Restores the radio from the saved "filtresolde"/"choix" parameter (0 both, 1 sales, 2
        /// promotions, 0 by default). Any other stored value leaves the radios as they are.
        /// </summary>
        public override void UpdateIU(UserConfort UserConfort)
        {
            switch (Convert.ToInt32(Parametre.CurrentUser.ConfortParams.GetParam("filtresolde", "choix", 0)))
            {
                case 0:
                    vRSp.Checked = true;
                    break;
                case 1:
                    vRSolde.Checked = true;
                    break;
                case 2:
                    vRPromo.Checked = true;
                    break;
            }
            base.UpdateIU(UserConfort);
        }

        /// <summary>
        /// Removing the Soldespromo filter shows sales and promotions together; the choice is saved
        /// first so UpdateIU restores it later.
        /// </summary>
        private void vRSp_Click(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam("filtresolde", "choix", 0);
            browse2.CurrentFilter.Remove("Soldespromo");
            browse2.UpdateForFilter(); // update du browse> update fait lors du restore du layout
            browse2.GeneListe();
        }

        private void vRSolde_Click(object sender, EventArgs e)
        {
            // Soldespromo false marks a sale and true marks a promotion, so this keeps sales only.
            // browse2_FilterChange reads the same mapping back.
            Parametre.CurrentUser.ConfortParams.SetParam("filtresolde", "choix", 1);
            browse2.CurrentFilter.Include("Soldespromo", "false");
            browse2.CurrentFilter.Exclude("Soldespromo", "true");
            browse2.UpdateForFilter(); // update du browse> update fait lors du restore du layout
            browse2.GeneListe();
        }

        private void vRPromo_Click(object sender, EventArgs e)
        {
            // Keeps promotions only by including the true value and excluding the false one.
            Parametre.CurrentUser.ConfortParams.SetParam("filtresolde", "choix", 2);
            browse2.CurrentFilter.Include("Soldespromo", "true");
            browse2.CurrentFilter.Exclude("Soldespromo", "false");
            browse2.UpdateForFilter(); // update du browse> update fait lors du restore du layout
            browse2.GeneListe();
        }

        private void vRSp_CheckedChanged(object sender, EventArgs e)
        {
            // Image 1 is the check mark, and image 0 is blank.
            vRSp.ImageIndex = vRSp.Checked ? 1 : 0;
        }

        private void vRSolde_CheckedChanged(object sender, EventArgs e)
        {
            vRSolde.ImageIndex = vRSolde.Checked ? 1 : 0;
        }

        private void vRPromo_CheckedChanged(object sender, EventArgs e)
        {
            vRPromo.ImageIndex = vRPromo.Checked ? 1 : 0;
        }

        /// <summary>
        /// Sets the radios back when the filter is changed in the list itself. Both values included
        /// means vRSp, only false means vRSolde and only true means vRPromo.
        /// </summary>
        private void browse2_FilterChange(Browse.Browse source, FilterComponent Filter)
        {
            if (Filter != null && Filter.GetRawFilter("Soldespromo") != null)
            {
                // The true entry of the Soldespromo filter is promotions and the false entry is
                // sales.
                bool promoOn = Filter.GetRawFilter("Soldespromo")["true"] == Filters.Extractor.Filter.FilterMode.Included;
                bool soldeOn = Filter.GetRawFilter("Soldespromo")["false"] == Filters.Extractor.Filter.FilterMode.Included;
                // If neither value is included, no branch matches and the radios keep their
                // current state.
                if (promoOn && soldeOn)
                {
                    vRSp.Checked = true;
                }
                else if (!promoOn && soldeOn)
                {
                    vRSolde.Checked = true;
                }
                else if (promoOn && !soldeOn)
                {
                    vRPromo.Checked = true;
                }
            }
            else
            {
                // With no filter or no Soldespromo entry, every row is shown, which is what vRSp
                // stands for.
                vRSp.Checked = true;
            }
        }
    }
}
