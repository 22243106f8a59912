/*
 * Lets list grids drive actions on the row the user picks. LieurFiche adds eight stock-related
 * entries to the list's context menu and opens the matching sheet, plugin or form for the model
 * key that each subclass reads from the selected row in _No_Critmod. GenericLieurFiche and
 * TBrowseMemLieurFiche read that key, or a typed object, from cells stored past the visible
 * columns. LieurDebit and LieurFacture make one column look like a link: they register their own
 * cell styles, change the style of the cell under the mouse as it moves, and on a click in that
 * column open a sale-line plugin or an invoice entry form. Those classes, like FormLierFiche, load
 * their forms and plugins by assembly-qualified type name at run time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LienSGBDM;
using Listes;
using logger;

using IOLicence;
using TemplateObjet;

using RepMetier;
using Actions = System.Action<DesignProgress.Traitment>;

#region TBrowseMemLieurFiche
namespace TelleLio.Lieur
{
    /// <summary>
    /// Base for binders over an in-memory list whose rows carry a typed business object in a data
    /// cell placed after the visible columns.
    /// </summary>
    public abstract class TBrowseMemLieurFiche<T> : LieurFiche where T : MetierData
    {
        /// <summary>
        /// Position of the data cell that holds the T object; equal to the visible column count, so
        /// it is the first cell past the columns.
        /// </summary>
        int _Index;

        public TBrowseMemLieurFiche(Listes.BrowseMem<T> Liste)
            : base(Liste)
        {
            // Captured once, so columns added to the list later do not move the cell this binder
            // reads.
            this._Index = Liste.Columns.Count;
        }
        /// <summary>
        /// Returns the T object of the selected row by casting the stored list back to
        /// BrowseMem&lt;T&gt;; the caller must make sure a row is selected, since Selected is used
        /// directly as the item index.
        /// </summary>
        protected T _Retour()
        {
            return (T)((Listes.BrowseMem<T>)this._Liste).Items[this._Liste.Selected].data[_Index].donnee;
        }
        /// <summary>
        /// Normalises a value read from the row: null and the "%nil%" marker both become an empty
        /// string, and any other value is returned unchanged.
        /// </summary>
        protected string _Control(string Donnee)
        {
            if (Donnee == null || Donnee == "%nil%")
            {
                return "";
            }
            return Donnee;
        }
    }
}
#endregion
#region GenericLieurFiche
namespace TelleLio.Lieur
{

    public class GenericLieurFiche : LieurFiche
    {
        /// <summary>
        /// Model key of the selected row, or "" when the list has no valid selection; LieurFiche
        /// checks it against null and "" before every action.
        /// </summary>
        public override string _No_Critmod
        {
            get
            {
                if (_Liste.SelectValide())
                {
                    // With the one-argument constructor the key sits in the first cell past the
                    // visible columns; otherwise it is read from the custom data area at
                    // CustomDatasIndex + _Index, e.g. CustomDatasIndex 5 and _Index 2 read cell 7.
                    if (_Ref)
                    {
                        return Convert.ToString(this._Liste.Items[_Liste.Selected].data[_Liste.Columns.Count].donnee);
                    }
                    else
                    {
                        return Convert.ToString(this._Liste.Items[_Liste.Selected].data[_Liste.CustomDatasIndex + _Index].donnee);
                    }
                }
                return "";
            }
        }
        /// <summary>
        /// Set only by the one-argument constructor; the two-argument constructor leaves it false,
        /// which selects the custom data lookup.
        /// </summary>
        bool _Ref;
        protected int _Index;
        public GenericLieurFiche(ListeAvecBouton Liste)
            : base(Liste)
        {
            _Ref = true;
            _Index = 0;
        }
        /// <summary>
        /// Reads the key from custom data column Index instead of the reference cell.
        /// </summary>
        public GenericLieurFiche(ListeAvecBouton Liste, int Index)
            : base(Liste)
        {
           
            this._Index = Index;
        }

        /// <summary>
        /// Builds a binder that reads its key from custom data column Index of a Browse, which is
        /// passed on as the ListeAvecBouton base.
        /// </summary>
        public static GenericLieurFiche CreateForAddCol(Browse.Browse Browse,int Index)
        {
            return new GenericLieurFiche(Browse,Index);
        }
    }
}

#endregion
#region FormLierFiche
namespace TelleLio.Lieur
{
    /// <summary>
    /// Creates forms from the FicheStock assembly by type name, so this code has no compile-time
    /// reference to them.
    /// </summary>
    public class FormLierFiche
    {
        /// <summary>
        /// Type.GetType returns null if the assembly or type cannot be resolved, and the "as" cast
        /// returns null if the instance does not implement IFormLierFiche.
        /// </summary>
        public static IFormLierFiche CreateFicheStock()
        {
            return Activator.CreateInstance(Type.GetType("FicheStock.FSMere, FicheStock")) as IFormLierFiche;
        }
        public static IBrowseRecordFormTemplate CreateParamModeleModif()
        {
            return Activator.CreateInstance(Type.GetType("FicheStock.ParamModeleModif, FicheStock")) as IBrowseRecordFormTemplate;
        }
    }
}
#endregion
#region LienDebit
namespace TelleLio.Lieur
{
    /// <summary>
    /// Turns one column of a Browse into a clickable link that opens the sale line of the clicked
    /// row in a plugin from the Ventes assembly.
    /// </summary>
    public class LieurDebit
    {
        Browse.Browse _Liste;
        /// <summary>
        /// Column index in the row data that is shown as a link and checked on click.
        /// </summary>
        int _Index;
        /// <summary>
        /// Index returned by StyleCase.Add for the normal link style (blue, underlined); stored in
        /// each cell's Apparence.
        /// </summary>
        int _IndexStyle;
        /// <summary>
        /// StyleCase index for the hover style (blue, bold).
        /// </summary>
        int _IndexStyleHover;

        /// <summary>
        /// Row whose link cell currently shows the hover style, or null; MouseMove and MouseOut use
        /// it to put the normal style back.
        /// </summary>
        BListViewItem _HoverItem;

        /// <summary>
        /// When true, the sale-line number is the first element of the cell's Donnees array;
        /// otherwise it is the row's reference field.
        /// </summary>
        bool _directVente;

        public LieurDebit(Browse.Browse Liste, int Index, bool directVente = false)
        {
            this._directVente = directVente;
            _Liste = Liste;
            this._Index = Index;
            this._Liste.Columns[Index].InfoToolTip = _Liste.Columns[Index].InfoToolTip;

            BStyle Style = new BStyle();
            Style.ForeColor = Color.Blue;
            Style.Font = new Font(Style.Font, FontStyle.Underline);
            Style.EcritureStyleDefaut = false;
            this._IndexStyle = _Liste.StyleCase.Add(Style);

            BStyle HoverStyle = new BStyle();
            HoverStyle.ForeColor = Color.Blue;
            HoverStyle.Font = new Font(HoverStyle.Font, FontStyle.Bold);
            HoverStyle.EcritureStyleDefaut = false;
            this._IndexStyleHover = _Liste.StyleCase.Add(HoverStyle);

            // Both the list and its main panel forward mouse moves and leaves, so hover tracking
            // still runs when the pointer is over the panel.
            this._Liste.MouseMove += new System.Windows.Forms.MouseEventHandler(_Liste_MouseMove);
            this._Liste.PanelPrincipal.MouseMove += new System.Windows.Forms.MouseEventHandler(PanelPrincipal_MouseMove);
            this._Liste.PanelPrincipal.MouseLeave += new EventHandler(PanelPrincipal_MouseLeave);
            this._Liste.MouseLeave += new EventHandler(_Liste_MouseLeave);

            // After each rebuild of the list, every row's link cell is given the link style again.
            this._Liste.ApresConstructionListe += new EventBrowse(_Liste_ApresConstructionListe);

            this._Liste.Click += new EventHandler(_Liste_Click);
        }

        void PanelPrincipal_MouseLeave(object sender, EventArgs e)
        {
            MouseOut();
        }
        void _Liste_MouseLeave(object sender, EventArgs e)
        {
            MouseOut();
        }
        void PanelPrincipal_MouseMove(object sender, MouseEventArgs e)
        {
            MouseMove();
        }
        void _Liste_MouseMove(object sender, MouseEventArgs e)
        {
            MouseMove();
        }

        /// <summary>
        /// Rebuilt rows do not carry the previous Apparence values, so each item's cell in the link
        /// column is set back to the normal link style.
        /// </summary>
        void _Liste_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            foreach (BListViewItem It in _Liste.Items)
            {
                It.data[this._Index].Apparence = _IndexStyle;
            }
        }

        void _Liste_Click(object sender, EventArgs e)
        {
           // Reacts only when a row is selected and the column under the pointer, mapped through
           // ColumnsIndex from display position to data index, is the link column.
           if (_Liste.SelectedItem != null
                   && _Liste.PreColSelect >= 0
                   && _Liste.ColumnsIndex[_Liste.PreColSelect].Index == this._Index)
            {
                string no_ligvte = string.Empty;
                if (_directVente)
                {
                    // In direct-sale mode an empty cell leaves the number as "" and the click does
                    // nothing; the cell's Donnees is expected to be an object[].
                    if (_Liste.SelectedItem.data[_Index].Donnee != null)
                    {
                        no_ligvte = Convert.ToString(((object[])_Liste.SelectedItem.data[_Index].Donnees)[0]);
                    }
                }
                else
                {
                    no_ligvte = _Liste.GetChampDeReference(_Liste.SelectedItem).ToString();
                }



                // The number must convert to Int64; Convert.ToInt64 throws FormatException on
                // non-numeric text.
                if (no_ligvte != string.Empty)
                {
                    piu_Ventes.MetierJourneeVente _mjv = null;
                    // The sale line loaded by the first delegate is kept in _mjv and passed, with
                    // the list and the number, to the NF525 plugin in the second delegate.
                    SGBDM.Action(_Liste.FindForm(),
                        (con) =>
                        {
                            _mjv = piu_Ventes.MetierJourneeVente.LoadLigVte(con, Convert.ToInt64(no_ligvte), false, false);
                        },
                        (tt) =>
                        {
                            IOVentesNF525 plug = (IOVentesNF525)Activator.CreateInstance(Type.GetType("Ventes.OVentesNF525, Ventes"));
                            plug.PluginRun(_Liste.FindForm(), _mjv, _Liste, Convert.ToInt64(no_ligvte));
                        });
                }
            }
        }
        /// <summary>
        /// Moves the hover style to the link cell under the pointer. Example: going from row A's
        /// link cell to row B's link cell puts A back to _IndexStyle and gives B _IndexStyleHover.
        /// Going to another column of row B gives B _IndexStyle and leaves no hover row.
        /// </summary>
        void MouseMove()
        {
            BListViewItem PreSelectedItem = _Liste.PreSelectedItem;
            // The previous hover row is reset only when the pointer has left it; if it is still
            // the row under the pointer, the branch below sets its style anyway.
            if (_HoverItem != null && _HoverItem != PreSelectedItem)
            {
                _HoverItem.data[this._Index].Apparence = _IndexStyle;
            }
            _HoverItem = null;
            int PreColSelect = _Liste.PreColSelect;
            if (PreSelectedItem != null && PreColSelect >= 0)
            {
                if (_Liste.ColumnsIndex[PreColSelect].Index == this._Index)
                {

                    PreSelectedItem.data[this._Index].Apparence = _IndexStyleHover;
                    this._HoverItem = PreSelectedItem;
                }
                else
                {
                    PreSelectedItem.data[this._Index].Apparence = _IndexStyle;
                }
            }
            else if (PreSelectedItem != null)
            {
                PreSelectedItem.data[this._Index].Apparence = _IndexStyle;
            }
            // Apparence changes only take effect on screen after a repaint.
            _Liste.Invalidate();
        }
        /// <summary>
        /// Called when the pointer leaves the list or its panel, so no cell keeps the hover style.
        /// </summary>
        void MouseOut()
        {
            if (_HoverItem != null)
            {
                _HoverItem.data[this._Index].Apparence = _IndexStyle;
            }
            _HoverItem = null;
        }
    }

    #endregion

    #region LieurFacture
    /// <summary>
    /// Link column that opens the clicked invoice in an invoice entry form, with strike-through
    /// styles for rows whose cancel flag is true.
    /// </summary>
    public class LieurFacture
    {
        Browse.Browse _Liste;
        int _Index;
        int _IndexStyle;
        int _IndexStyleHover;

        /// <summary>
        /// Normal and hover styles for cancelled invoices: the same blue, with strike-through
        /// added.
        /// </summary>
        int _IndexStyleAnn;
        int _IndexStyleHoverAnn;
        /// <summary>
        /// Custom data column that holds the invoice number sent to the form's LoadData.
        /// </summary>
        int _CustomDataNoFacture;
        /// <summary>
        /// Custom data column holding the cancel flag as a bool, which may be null or DBNull.
        /// </summary>
        int _CustomDatannul;

        BListViewItem _HoverItem;
        /// <summary>
        /// Chooses the entry form on click: Directe and Membre open the member form, Pro4D the pro
        /// form, and any other value throws NotSupportedException.
        /// </summary>
        public norteRo.Metier.Mouvement.MetierFacture.TypeFacture _TypeFacture;

        /// <summary>
        /// While true, clicks, hover and mouse-out handling all return at once, leaving cell styles
        /// as they are.
        /// </summary>
        bool _Pause;
        public LieurFacture(Browse.Browse Liste, int ColIndex, int CustomDataNoFacture, int CustomDataAnnulFacture,
            norteRo.Metier.Mouvement.MetierFacture.TypeFacture Type)
        {
            _Liste = Liste;
            this._Index = ColIndex;
            this._CustomDataNoFacture = CustomDataNoFacture;
            this._CustomDatannul = CustomDataAnnulFacture;
            this._TypeFacture = Type;
            _Liste.Columns[ColIndex].InfoToolTip = _Liste.Columns[ColIndex].InfoToolTip;

            BStyle Style = new BStyle();
            Style.ForeColor = Color.Blue;
            Style.Font = new Font(Style.Font, FontStyle.Underline);
            Style.EcritureStyleDefaut = false;
            this._IndexStyle = _Liste.StyleCase.Add(Style);

            BStyle HoverStyle = new BStyle();
            HoverStyle.ForeColor = Color.Blue;
            HoverStyle.Font = new Font(HoverStyle.Font, FontStyle.Bold);
            HoverStyle.EcritureStyleDefaut = false;
            this._IndexStyleHover = _Liste.StyleCase.Add(HoverStyle);

            BStyle StyleAnn = new BStyle();
            StyleAnn.ForeColor = Color.Blue;
            StyleAnn.Font = new Font(StyleAnn.Font, FontStyle.Strikeout);
            this._IndexStyleAnn = _Liste.StyleCase.Add(StyleAnn);

            BStyle HoverStyleAnn = new BStyle();
            HoverStyleAnn.ForeColor = Color.Blue;
            HoverStyleAnn.Font = new Font(HoverStyleAnn.Font, FontStyle.Bold | FontStyle.Strikeout);
            this._IndexStyleHoverAnn = _Liste.StyleCase.Add(HoverStyleAnn);
            
            this._Liste.MouseMove += new System.Windows.Forms.MouseEventHandler(_Liste_MouseMove);
            this._Liste.PanelPrincipal.MouseMove += new System.Windows.Forms.MouseEventHandler(PanelPrincipal_MouseMove);
            this._Liste.PanelPrincipal.MouseLeave += new EventHandler(PanelPrincipal_MouseLeave);
            this._Liste.MouseLeave += new EventHandler(_Liste_MouseLeave);

            this._Liste.ApresConstructionListe += new EventBrowse(_Liste_ApresConstructionListe);
            this._Liste.Click += new EventHandler(_Liste_Click);
        }
        /// <summary>
        /// Finalizer that detaches the six handlers attached in the constructor.
        /// </summary>
        ~LieurFacture()
        {
            this._Liste.MouseMove -= new System.Windows.Forms.MouseEventHandler(_Liste_MouseMove);
            this._Liste.PanelPrincipal.MouseMove -= new System.Windows.Forms.MouseEventHandler(PanelPrincipal_MouseMove);
            this._Liste.PanelPrincipal.MouseLeave -= new EventHandler(PanelPrincipal_MouseLeave);
            this._Liste.MouseLeave -= new EventHandler(_Liste_MouseLeave);
            this._Liste.ApresConstructionListe -= new EventBrowse(_Liste_ApresConstructionListe);
            this._Liste.Click -= new EventHandler(_Liste_Click);
        }

        /// <summary>
        /// Suspends link behaviour until Resume is called.
        /// </summary>
        public void Pause()
        {
            _Pause = true;
        }
        public void Resume()
        {
            _Pause = false;
        }
        void PanelPrincipal_MouseLeave(object sender, EventArgs e)
        {
            MouseOut();
        }
        void _Liste_MouseLeave(object sender, EventArgs e)
        {
            MouseOut();
        }
        void PanelPrincipal_MouseMove(object sender, MouseEventArgs e)
        {
            MouseMove();
        }
        void _Liste_MouseMove(object sender, MouseEventArgs e)
        {
            MouseMove();
        }
        void _Liste_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            foreach (BListViewItem It in _Liste.Items)
            {
                It.data[this._Index].Apparence = _IndexStyle;
            }
        }

        void _Liste_Click(object sender, EventArgs e)
        {
            if(_Pause)
            {
                return;
            }
            if (_Liste.SelectedItem != null
                    && _Liste.PreColSelect >= 0
                    && _Liste.ColumnsIndex[_Liste.PreColSelect].Index == this._Index)
            {
                // The invoice number is read from custom data, not from the clicked cell, so the
                // link column can show any text.
                string no_facture = _Liste.GetCustomData(_Liste.SelectedItem, this._CustomDataNoFacture).ToString();
                if (no_facture != String.Empty)
                {
                   

                    // The list's form is used as parent and owner of the new invoice window.
                    AvForm.VForm parent = (AvForm.VForm)this._Liste.FindForm();
                    
                    Type TypeSaisieFact;
                    switch (this._TypeFacture)
                    {
                        case norteRo.Metier.Mouvement.MetierFacture.TypeFacture.Directe:
                        case norteRo.Metier.Mouvement.MetierFacture.TypeFacture.Membre:
                            TypeSaisieFact = Type.GetType("Factures.Facturation.SaisieFactureMembre, Factures");
                            break;
                        case norteRo.Metier.Mouvement.MetierFacture.TypeFacture.Pro4D:
                            TypeSaisieFact = Type.GetType("Factures.Facturation.SaisieFacturePro, Factures");
                            break;
                        default:
                            throw (new NotSupportedException());

                    }
                   // The chosen type must implement IBrowseRecordFormTemplate.
                   IBrowseRecordFormTemplate Form = Activator.CreateInstance(TypeSaisieFact) as IBrowseRecordFormTemplate;
                    
                    AvForm.VForm Fenetre=Form.CreateRecordWindow(parent);
                    Fenetre.Owner= parent;
                     (Fenetre as AvForm.VForm).ApresParentReactive += delegate (object sender2, EventArgs e2)
                   {
                       _Liste.GeneListe();
                   };
                    // Data is loaded after the window exists and the refresh handler is attached.
                    Form.LoadData(no_facture, false);


                }
            }
        }
        /// <summary>
        /// Works like LieurDebit's hover logic, but picks the cancelled style pair when the row's
        /// cancel flag is true. Example: moving onto the link cell of a cancelled row gives
        /// _IndexStyleHoverAnn; leaving it for another row puts back _IndexStyleAnn.
        /// </summary>
        void MouseMove()
        {
            if (_Pause)
            {
                return;
            }
            BListViewItem PreSelectedItem = _Liste.PreSelectedItem;
            if (_HoverItem != null && _HoverItem != PreSelectedItem)
            {
                // The flag is read again for the row being left, so a cancelled row goes back to
                // strike-through rather than to the plain link style.
                object Obj = _Liste.GetCustomData(_HoverItem, this._CustomDatannul);
                if (Obj != null && Obj != DBNull.Value)
                {
                    bool Annul = (bool)Obj;
                    if (!Annul)
                    {
                        _HoverItem.data[this._Index].Apparence = _IndexStyle;
                    }
                    else
                    {
                        _HoverItem.data[this._Index].Apparence = _IndexStyleAnn;
                    }
                }
                else
                {
                    _HoverItem.data[this._Index].Apparence = _IndexStyle;
                }
            }
            _HoverItem = null;
            int PreColSelect = _Liste.PreColSelect;
            if (PreSelectedItem != null && PreColSelect >= 0)
            {
                object Obj = _Liste.GetCustomData(PreSelectedItem, this._CustomDatannul);
                // A null or DBNull flag is handled in the else branch without the bool cast.
                if (Obj != null && Obj != DBNull.Value)
                {
                    bool Annul = (bool)Obj;

                    if (_Liste.ColumnsIndex[PreColSelect].Index == this._Index)
                    {
                        if (!Annul)
                        {
                            PreSelectedItem.data[this._Index].Apparence = _IndexStyleHover;
                        }
                        else
                        {
                            PreSelectedItem.data[this._Index].Apparence = _IndexStyleHoverAnn;
                        }
                        this._HoverItem = PreSelectedItem;
                    }
                    else
                    {
                        PreSelectedItem.data[this._Index].Apparence = _IndexStyle;
                    }
                }
                else
                {
                    PreSelectedItem.data[this._Index].Apparence = _IndexStyleHover;
                }
            }
            else if (PreSelectedItem != null)
            {
                PreSelectedItem.data[this._Index].Apparence = _IndexStyle;
            }
            _Liste.Invalidate();
        }
        void MouseOut()
        {
            if (_Pause)
            {
                return;
            }
            if (_HoverItem != null)
            {
                _HoverItem.data[this._Index].Apparence = _IndexStyle;
            }
            _HoverItem = null;
        }
    }
    #endregion

    #region LieurFiche
    /// <summary>
    /// Adds stock-model actions to a list's context menu and refreshes mini photos when the
    /// selection changes; subclasses supply the model key through _No_Critmod.
    /// </summary>
    public abstract class LieurFiche
    {
        protected Listes.ListeAvecBouton _Liste;
        VegaControl.VMenuItem _FicheStock;
        VegaControl.VMenuItem _NewFicheStock;
        VegaControl.VMenuItem _NewFicheStockPhoto;
        VegaControl.VMenuItem _Separateur;
        VegaControl.VMenuItem _Separateur1;
        VegaControl.VMenuItem _Separateur2;
        VegaControl.VMenuItem _MGencods;
        VegaControl.VMenuItem _StockIdeaux;

        /// <summary>
        /// Model key of the selected row; every action runs only when it is neither null nor "".
        /// </summary>
        public abstract string _No_Critmod { get; }

        public LieurFiche(Listes.ListeAvecBouton Liste)
        {
            _Liste = Liste;
            // On each selection change the mini photos are refreshed for the new row's model.
            _Liste.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(_Liste_SelectedIndexChanged);
            _Liste.SelectParClickDroit = true;

            this._Separateur = new VegaControl.VMenuItem("-");
            this._Separateur1 = new VegaControl.VMenuItem("-");
            this._Separateur2 = new VegaControl.VMenuItem("-");
            this._FicheStock = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Voir le modèle dans la fiche stock/photo... en &cours"));
            this._NewFicheStock = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Voir le modèle dans une &nouvelle fiche stock"));
            this._NewFicheStockPhoto = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Voir le modèle dans une &nouvelle fiche photo"));
            this._MGencods = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Saisie des gencods du modèle"));
            this._StockIdeaux = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Saisie des stocks d'alerte du modèle"));


            // Three separators and five actions are added to the list's existing menu.
            _Liste.MBrowse.MenuItems.AddRange(new VegaControl.VMenuItem[] { this._Separateur, this._FicheStock, 
                this._Separateur1, this._NewFicheStock, this._NewFicheStockPhoto,
                this._Separateur2, this._MGencods, _StockIdeaux});

            // Positions 0 to 7 are then assigned so the items appear in this order in the menu.
            _Separateur.Index = 0;
            _FicheStock.Index = 1;
            _Separateur1.Index = 2;
            _NewFicheStock.Index = 3;
            _NewFicheStockPhoto.Index = 4;
            _Separateur2.Index = 5;
            _MGencods.Index = 6;
            _StockIdeaux.Index = 7;

            this._FicheStock.Click += new EventHandler(_FicheStock_Click);
            this._NewFicheStock.Click += new EventHandler(_NewFicheStock_Click);
            this._NewFicheStockPhoto.Click += new EventHandler(_NewFicheStockPhoto_Click);
            this._MGencods.Click += new EventHandler(_MGencods_Click);
            this._Liste.MBrowse.Popup += new EventHandler(MBrowse_Popup);
            this._StockIdeaux.Click += new EventHandler(_StockIdeaux_Click);

        }

        /// <summary>
        /// Detaches menu handlers and removes menu items, for callers that reuse the list without
        /// this binder.
        /// </summary>
        public void Clean()
        {
            this._FicheStock.Click -= new EventHandler(_FicheStock_Click);
            this._NewFicheStock.Click -= new EventHandler(_NewFicheStock_Click);
            this._MGencods.Click -= new EventHandler(_MGencods_Click);
            this._Liste.MBrowse.Popup -= new EventHandler(MBrowse_Popup);
            this._StockIdeaux.Click -= new EventHandler(_StockIdeaux_Click);

            this._Liste.MBrowse.MenuItems.Remove(this._FicheStock);
            this._Liste.MBrowse.MenuItems.Remove(this._NewFicheStock);
            this._Liste.MBrowse.MenuItems.Remove(this._MGencods);
            this._Liste.MBrowse.MenuItems.Remove(this._StockIdeaux);


        }



        void _StockIdeaux_Click(object sender, EventArgs e)
        {
            if (this._Liste.SelectValide() && this._No_Critmod != null && this._No_Critmod != "")
            {
                // The alert-stock entry plugin is looked up by type and launched with the model
                // key.
                var Plugin = PlugIns.PluginManager.DefaultManager.GetPluginEntry(Type.GetType("StockIdeal.SaisieManuelle, StockIdeal"));
                Plugin.Launch(_No_Critmod);
            }
               
           
        }
        void _MGencods_Click(object sender, EventArgs e)
        {
            if (this._Liste.SelectValide() && this._No_Critmod != null && this._No_Critmod != "")
            {
                Gencod.Gencods SaisieGencods = new Gencod.Gencods();
                // The key must convert to Int64, or Convert.ToInt64 throws before the form opens.
                SaisieGencods.No_CritMod = Convert.ToInt64(this._No_Critmod);
                SaisieGencods.ShowOwned(_Liste.FindForm());
            }
        }
        /// <summary>
        /// Runs each time the menu opens, so item state always matches the current selection, the
        /// open stock sheets and the user's profile.
        /// </summary>
        void MBrowse_Popup(object sender, EventArgs e)
        {
            // Refreshes the list of open stock sheets before FicheEncours.Count is read.
            Browse.Fiches.ControlList();
            if (this._Liste.SelectValide() && this._No_Critmod != null && this._No_Critmod != "")
            {
                // "Show in current sheet" needs at least one open stock sheet; the other three
                // actions need only a valid key.
                if (Browse.Fiches.FicheEncours.Count == 0)
                {
                    this._FicheStock.Enabled = false;
                }
                else
                {
                    this._FicheStock.Enabled = true;
                }
                _NewFicheStock.Enabled = true;
                _MGencods.Enabled = true;
                _StockIdeaux.Enabled = true;
            }
            else
            {
                this._FicheStock.Enabled = false;
                _NewFicheStock.Enabled = false;
                _MGencods.Enabled = false;
                _StockIdeaux.Enabled = false;              
            }

            // Profiles TOKEN_COPIE_BASE_CENTRALISEE and TOKEN_SUPERVISEUR_MAGASIN do not see the
            // barcode and alert-stock entries; all other profiles do.
            TokenKind Profile = SGBDM.Replicateur.CurrentUser.ProfilToken;
            if (Profile == TokenKind.TOKEN_COPIE_BASE_CENTRALISEE
                || Profile == TokenKind.TOKEN_SUPERVISEUR_MAGASIN)
            {
                _MGencods.Visible = false;
                _StockIdeaux.Visible = false;
                _StockIdeaux.Visible = false;
            }
            else
            {
                _MGencods.Visible = true;
                _StockIdeaux.Visible = true;
                _StockIdeaux.Visible = true;
            }
        }

        void _NewFicheStock_Click(object sender, EventArgs e)
        {
            if (this._Liste.SelectValide() && this._No_Critmod != null && this._No_Critmod != "")
            {
                var Plugin = PlugIns.PluginManager.DefaultManager.GetPluginEntry(Type.GetType("FicheStock.FSMere, FicheStock"));
                Plugin.Launch(_No_Critmod);
            }
        }
        /// <summary>
        /// Sends the model to the last sheet in FicheEncours, after ControlList has refreshed that
        /// list, instead of opening a new one.
        /// </summary>
        void _FicheStock_Click(object sender, EventArgs e)
        {
            Browse.Fiches.ControlList();
            if (this._Liste.SelectValide() && Browse.Fiches.FicheEncours.Count > 0
                && this._No_Critmod != null && this._No_Critmod != "")
            {
                Browse.Fiches.FicheEncours[Browse.Fiches.FicheEncours.Count - 1].SelectModele(_No_Critmod);
            }
        }

        void _NewFicheStockPhoto_Click(object sender, EventArgs e)
        {
            if (this._Liste.SelectValide() && this._No_Critmod != null && this._No_Critmod != "")
            {
                var Plugin = PlugIns.PluginManager.DefaultManager.GetPluginEntry(Type.GetType("FicheStock.FichePhoto, FicheStock"));
                Plugin.Launch(_No_Critmod);
            }
        }
        void _Liste_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._Liste.SelectValide() && this._No_Critmod != null && this._No_Critmod != "")
            {
                SqlPhotosCollection.MiniPhoto.MiniPhoto.ChangePhotos(_No_Critmod);

            }

        }
    }
}
#endregion
