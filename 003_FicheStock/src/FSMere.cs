/*
 * Runs a window that lists models in the Browse grid, with a photo slideshow beside it and a
 * TabFicheStock below bound to the same grid. The constructor sets up column formats, icons,
 * tooltips and default layouts, and IconTypeModele then sets the icons for each row as it is read.
 * Selection changes, slideshow binding and photo saves all pass the selected row's slideshow
 * number and model number between browse1's custom data and Diaporama1. FSMere_Load subscribes to
 * the static MiniPhoto.EvSqlSauve event, and FSMere_FormClosed unsubscribes and removes the form
 * from Browse.Fiches, so these two must stay paired. On Shown, a string ParamPlug narrows the list
 * through SelectModele, and an object[] ParamPlug is handled by FSMere_EvPlugIn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Data.OleDb;
using System.Security.Cryptography;

using Declarations;
using Connection;
using Serveur;
using CommonMySql;
using CGestionBase = RepGestionBase.ContexteMetier;
using Commun;

using TypeRayons = RepCommon.DecladeV3.TypeRayons;
using UserMessage;
using AvActions;
using Parametre;
using Maquette;
using MaquetteToExcel;
using LoadResources;
using AvForm;
using GbmCommonV3;
using TelleLio;
using Traitements;
using Listes;
using LienSGBDM;
using RepCommon;
using RepDaemon;
using SqlPhotosCollection.MiniPhoto;
using RepGestionSQL;
using RepMetier;
using DesignProgress;
using static RepCommon.ProcedureFormatage;
using static LienSGBDM.SGBDM;
using ModuleCodeBarres;
using IOLicence;
using b = Browse;
using TelleLio.Lieur;

namespace FicheStock
{
    /// <summary>
    /// Classe va s'occuper de regrouper les deux interfaces de recherche et résultat
    /// </summary>
    public partial class FSMere : AvForm.VForm, IFormLierFiche, Browse.IFormLier
    {
        /// <summary>
        /// Built in the constructor around browse1 once the designer controls exist.
        /// </summary>
        private GenericLieurFiche _GenericLieurFiche;

        /// <summary>
        /// Column ordinals in the reader, looked up on the first row IconTypeModele sees; -1 means
        /// not yet looked up. They are never reset, so later queries are expected to keep flag,
        /// artstock, artcde and artalert at the same positions.
        /// </summary>
        private int _Pos1 = -1, _Pos2 = -1, _Pos3 = -1, _Pos4 = -1;
        /// <summary>
        /// Set only by vButtonSelect_Click; both stay "" until then, and also when the button is
        /// clicked without a valid selection. Callers read them through the properties after the
        /// form closes.
        /// </summary>
        private string _NoModeleSelected = "", _NoCritModSelected = "";
        public string NoModeleSelected { get { return _NoModeleSelected; } }
        public string NoCritModSelected { get { return _NoCritModSelected; } }
        /// <summary>
        /// <para>On vas s'en servir pour le pluggin list</para>
        /// <para>Il s'execute apres la requete et il influe le where...</para>
        /// </summary>
        public string AddConditionWhere { set { browse1.SqlAddWhere += value; } }
        /// <summary>
        /// Like AddConditionWhere, this appends with += instead of replacing, so each assignment
        /// adds more text after the SqlAddTable value loaded from resources in InitializeComponent.
        /// </summary>
        public string AddTable { set { browse1.SqlAddTable += value; } }




        /// <summary>Constructeur </summary> 
        public FSMere()
        {
            // Must come first: every following line uses controls created by the designer code.
            InitializeComponent();

            // The name is the lowercase form of TypeFormSaisie set on browse1
            // ("FicheStock.ParamModeleModif").
            this.AddNameForAddPlugin("fichestock.parammodelemodif");



            Browse.AutoFormat.ForceFormat(bRfs, Browse.FormatHeaderType.Rfs, "rfs");
            Browse.AutoFormat.ForceFormat(bSaison, Browse.FormatHeaderType.Saison, "s");
            Browse.AutoFormat.ForceFormat(bCategorie1, Browse.FormatHeaderType.Lib1, "c1");
            Browse.AutoFormat.ForceFormat(bCategorie2, Browse.FormatHeaderType.Lib2, "c2");
            Browse.AutoFormat.ForceFormat(bCategorie3, Browse.FormatHeaderType.Lib3, "c3");
            Browse.AutoFormat.ForceFormat(bCategorie4, Browse.FormatHeaderType.Lib4, "c4");
            Browse.AutoFormat.ForceFormat(bModLib, Browse.FormatHeaderType.ModLib, "m");
            Browse.AutoFormat.ForceFormat(bCritLib, Browse.FormatHeaderType.MotClefCritere, "c");
            Browse.AutoFormat.ForceFormat(bCollect, Browse.FormatHeaderType.Collection, "col");
            Browse.AutoFormat.ForceFormat(bMarque, Browse.FormatHeaderType.Marque, "mf");
            Browse.AutoFormat.ForceFormat(bModele, Browse.FormatHeaderType.CodeModeleSeul
                , "m", "n1", "n2", "n3", "n4");
            Browse.AutoFormat.ForceFormat(bCodeRef, Browse.FormatHeaderType.CodeModeleEtColoris, "m", "c");


            // The columns are hidden, not removed, so they stay in browse1.Columns and the
            // positions of the others in item.data do not shift.
            this.bCritLib.Cacher();
            this.bDateLiv.Cacher();
            this.bDatedebliv.Cacher();
            this.bEnAchat.Cacher();
            this.bEnVente.Cacher();
            this.bMetrique.Cacher();
            this.bSaison.Cacher();


            this.bMetrique.FormatChamp = ColumnCasing.Aucun;
            // Shows m.unite as SystemeMetrique enum text through CEnum.PEnum; ColumnCasing.Aucun
            // keeps that text as PEnum returns it.
            this.bMetrique.procStyle = new RepCommon.ProcedureFormatage.PTransform(RepCommon.ProcedureFormatage.CEnum<RepCommon.SystemeMetrique>.PEnum);

            this.browse1.Select();
            // Registers the form in the shared Fiches list; FSMere_FormClosed removes it again.
            b.Fiches.Add(this);


            _GenericLieurFiche = new GenericLieurFiche(browse1);


            // imageList1 is empty after InitializeComponent, so the add order fixes indices 0 to
            // 7. These match the ImageIndex values 0 to 7 of the eight BStyle entries in
            // StyleCase, so reordering the adds changes the picture each style shows.
            imageList1.Images.Add(LoadPack.Images("ModNormal"));
            imageList1.Images.Add(LoadPack.Images("ModLot"));
            imageList1.Images.Add(LoadPack.Images("ModService"));

            imageList1.Images.Add(LoadPack.Images("StockIdealModT1"));
            imageList1.Images.Add(LoadPack.Images("StockIdealModT2"));
            imageList1.Images.Add(LoadPack.Images("StockIdealModT3"));
            imageList1.Images.Add(LoadPack.Images("StockIdealModT4"));
	        imageList1.Images.Add(LoadPack.Images("vide"));

            browse1.procGT = new b.PTransformeGT(IconTypeModele);
            (bTagCde as Listes.BColumnHeader).procStyle = _TransformTag;
            (bTagSTM as Listes.BColumnHeader).procStyle = _TransformTag;
            (bTagStock as Listes.BColumnHeader).procStyle = _TransformTag;           
            // The ?IMG<name> tokens use the same pack names as the images loaded above. These
            // translated texts replace the InfoToolTip values set in the designer.
            bModele.InfoToolTip = LoadPack.Translate("Modèles\n?IMG<ModNormal> Modèle normal\n?IMG<ModLot> Lot\n?IMG<ModService> Service");
            bTagStock.InfoToolTip = LoadPack.Translate("Marque les modèles en stock\n?IMG<vide> Modèle sans stock\n?IMG<StockIdealModT2> Modèle avec du stock\n?IMG<StockIdealModT1> Modèle en stock négatif");
            bTagCde.InfoToolTip = LoadPack.Translate("Marque les modèles en commande\n?IMG<vide> Modèle sans commande\n?IMG<StockIdealModT4> Modèle en commandes");
            bTagSTM.InfoToolTip = LoadPack.Translate("Marque les modèles en alerte de stock\n?IMG<vide> Modèle non paramétré\n?IMG<StockIdealModT3> Modèle avec un stock idéal\n?IMG<StockIdealModT1> Modèle en alerte de stock");
            EvPlugIn+=new EventHandler(FSMere_EvPlugIn);

            browse1.OrderDefault[0] = "23;0;20;-1;1;20;-1;2;20;-1;3;177;0;8;90;-1;9;90;-1;10;90;-1;11;90;-1;12;90;-1;13;90;-1;14;100;-1;15;0;-1;16;80;-1;17;0;-1;18;0;-1;19;0;-1;20;0;-1;21;0;-1;22;0;-1;4;0;-1;5;0;0;6;0;-1;7;0;-1;";
            browse1.OrderDefault[1] = "23;0;20;-1;1;20;-1;2;20;-1;4;296;0;9;145;-1;10;90;-1;11;90;-1;12;90;-1;13;90;-1;3;125;0;14;100;-1;15;0;-1;16;80;-1;17;0;-1;18;0;-1;19;0;-1;20;0;-1;21;0;-1;22;0;-1;5;0;-1;6;0;0;7;0;-1;8;0;-1;";
            browse1.OrderDefault[2] = "23;0;20;-1;1;20;-1;2;20;-1;4;90;0;3;90;0;9;90;-1;10;90;-1;11;90;-1;12;90;-1;13;90;-1;14;100;-1;15;0;-1;16;80;-1;17;0;-1;18;0;-1;19;0;-1;20;0;-1;21;0;-1;22;0;-1;5;0;-1;6;0;0;7;0;-1;8;0;-1;";
        }

        /// <summary>
        /// Returns "" for every row, so the three tag columns show no text, only the Apparence icon
        /// that IconTypeModele assigns.
        /// </summary>
        string _TransformTag(TemplateObjet.ParamsControl.IParamsValues UserParams, RepCommon.IDonneeTransform IDonneeTransform, object[] Reader)
        {
            return "";
        }


        /// <summary>
        /// Acts only when ParamPlug is an object[] whose first item is TypeParam.ModeEncours. The
        /// second item is then cast to FilterComponent, and its XML filter replaces the grid's
        /// filter. A string ParamPlug is handled in FSMere_Shown instead.
        /// </summary>
        private void FSMere_EvPlugIn(object sender, EventArgs e)
        {
            if (ParamPlug!=null && ParamPlug is object[])
            {
                object[] po = (object[])ParamPlug;

                if ((PlugIns.PluginSelectList.TypeParam)po[0] != PlugIns.PluginSelectList.TypeParam.ModeEncours)
                    return;
                this.browse1.SauveFiltre = false;
                this.browse1.SetFilters(((Filters.FilterComponent)po[1]).XMLFilter, "");
            }
        }

        /// <summary>
        /// Called once for each row read. It changes the last item in items, the row just added,
        /// rather than the Item argument. item.data indexes follow the Columns.AddRange order: 0 is
        /// bTagStock, 1 is bTagCde, 2 is bTagSTM and 3 is bModele.
        /// </summary>
        private void IconTypeModele(System.Data.IDataReader Reader, int l, Browse.BrowseColumnHeader[] TmpTableColAdd, Listes.BListViewItemCollection items, Listes.BListViewItem Item)
        {
            Listes.BListViewItem item = items[items.Count - 1];

            if (_Pos1 == -1)
            {
                _Pos1 = Reader.GetOrdinal("flag");
                _Pos2 = Reader.GetOrdinal("artstock");
                _Pos3 = Reader.GetOrdinal("artcde");
                _Pos4 = Reader.GetOrdinal("artalert");
            }

            // Only the low four bits of m.flag choose the model type; for example, flag 0x12 gives
            // 2. A value that is not Normal, Lot or Service leaves the data[3] icon as it was.
            switch ((TypeModeles)(Reader.GetInt32(_Pos1) & 0x0F))
            {
                case TypeModeles.Normal:
                    item.data[3].Apparence = (int)TypeIcon.ModNormal;
                    break;

                case TypeModeles.Lot:
                    item.data[3].Apparence = (int)TypeIcon.ModLot;
                    break;

                case TypeModeles.Service:
                    item.data[3].Apparence = (int)TypeIcon.ModService;
                    break;
            }

            // artstock is c.t_n_artenstock. Positive gives the stock icon, negative gives the
            // below-minimum icon, and zero gives the empty icon.
            if (Reader.GetInt32(_Pos2) > 0)
            {
                item.data[0].Apparence = (int)TypeIcon.StockNormal;
            }
            else
                if (Reader.GetInt32(_Pos2) < 0)
                {
                    item.data[0].Apparence = (int)TypeIcon.StockInférieurMin;
                }
                else
                {
                    item.data[0].Apparence = (int)TypeIcon.ModelCommandeEtre0;
                }

            // artcde is already 0 or 1, because bTagCde's SQL maps c.t_n_artencde to 1 whenever it
            // is non-zero.
            if (Reader.GetInt32(_Pos3) != 0)
            {
                item.data[1].Apparence = (int)TypeIcon.CmdNok;
            }
            else
            {
                item.data[1].Apparence = (int)TypeIcon.ModelCommandeEtre0;
            }

            // artalert is (alert ? 2 : 0) + (has stock minimum ? 1 : 0). So 1 means a minimum is
            // set with no alert, and gives StockSuffisant; 3 means a minimum with an alert, and
            // gives StockInférieurMin; 0 and 2 fall to the empty icon.
            switch (Reader.GetInt32(_Pos4))
            {
                case 1:
                    item.data[2].Apparence = (int)TypeIcon.StockSuffisant;
                    break;
                case 3:
                    item.data[2].Apparence = (int)TypeIcon.StockInférieurMin;
                    break;
                default:
                    item.data[2].Apparence = (int)TypeIcon.ModelCommandeEtre0;
                    break;
            }

        }

        void MiniPhoto_EvSqlSauve(object sender, SqlPhotosCollection.EventArgsSequencePhoto e)
        {
            Browse.Browse th = browse1;
            // The event is static and fires for photo saves from any MiniPhoto. Only a save whose
            // reference equals the selected row's c.no_critmod is applied here.
            if ((string)th.ChampDeReference == e.No_Reference)
            {
                // Custom data is read by position here and elsewhere: slot 0 is used as the
                // slideshow number, slot 1 as the model number and slot 3 in the lot check. This
                // matches the order of SqlAddColSelect.
                th.SetCustomData((int)PosCustomData.Params.NoDiaporama, Convert.ToInt64(e.No_SequencePhoto));
                //Meme si c'est les même ont les remets 
                string s = th.GetCustomData((int)PosCustomData.Params.NoDiaporama).ToString();
                // An empty string, such as one that comes from a DBNull value, falls back to
                // slideshow number 0.
                if (s != "")
                    Diaporama1.NoDiaporama = Convert.ToInt64(s);
                else
                {
                    Diaporama1.NoDiaporama = 0;
                }
                Diaporama1.SetCritmodReference((string)browse1.ChampDeReference);

                // The same rights test is made in browse1_SelectedIndexChanged, so changing the
                // right here means changing it there too.
                if (!SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.Stock_Modification_MODIFICATION_DIAPORAMA_DU_MODELE))
                    this.Diaporama1.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.False;
                else
                    this.Diaporama1.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.True;

                //CODE QUI MET A JOUR TOUT LES MODS en cas de photo de modele!
                if (this.Diaporama1.PhotoModele)
                {
                    // A model photo is shared by every row with the same no_modele, so each of
                    // those rows is redrawn, not only the selected one.
                    long modele = Convert.ToInt64(th.GetCustomData(th.SelectedItem, (int)PosCustomData.Params.Modele));
                    for (int i = 0; i < th.Items.Count; i++)
                    {
                        if (Convert.ToInt64(th.GetCustomData(i, (int)PosCustomData.Params.Modele)) == modele)
                            th.ForceRefrechLigne(th.Items[i], null,"");
                    }
                }
            }
        }

        /// <summary>
        /// The button starts disabled; browse1_SelectedIndexChanged enables it once a valid row is
        /// selected. Because it is the form's AcceptButton, Enter then triggers the selection.
        /// </summary>
        public void ActiveSelectModele()
        {
            this.vButtonSelect.Show();
            this.vButtonSelect.Enabled = false;
        }

        /// <summary>
        /// Writes the slideshow number that Diaporama1 has just bound back into the selected row's
        /// custom data, so later reads of that row see it.
        /// </summary>
        private void Diaporama1_DiaporamaBinded(SqlPhotosCollection.Diaporama Source)
        {
            if (this.browse1.SelectValide())
            {
                lock (browse1)
                    this.browse1.SetCustomData((int)PosCustomData.Params.NoDiaporama, Source.NoDiaporama);
            }
        }

        private void browse1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (browse1.SelectValide())
            {
                Browse.Browse th = sender as Browse.Browse;
                if (th.SelectValide())
                {
                    if (this.vButtonSelect.Visible)
                        this.vButtonSelect.Enabled = true;
                    // data[3] is the bModele cell, formatted with that column's own format to
                    // build the default slideshow title.
                    Diaporama1.TitleDiaporamaByDefault = LoadPack.StringFormat("Modèle {0}",new object[]{th.Items[th.Selected].data[3].formatText(bModele)});

                    string s = th.GetCustomData(0).ToString();
                    if (s != "")
                        Diaporama1.NoDiaporama = Convert.ToInt64(s);
                    else
                    {
                        Diaporama1.NoDiaporama = 0;
                    }

                    Diaporama1.SetCritmodReference((string)browse1.ChampDeReference);
                    if (!SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.Stock_Modification_MODIFICATION_DIAPORAMA_DU_MODELE))
                        this.Diaporama1.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.False;
                    else
                        this.Diaporama1.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.True;
                }
            }
        }

        /// <summary>
        /// A string ParamPlug is a no_critmod to open on. Any other value lists the grid with its
        /// current filter.
        /// </summary>
        private void FSMere_Shown(object sender, EventArgs e)
        {
            this.browse1.ActiveFocus = true;
            if (ParamPlug != null && ParamPlug is string)
                SelectModele((string)ParamPlug);
            else
                this.browse1.GeneListe();
        }

        private void vButtonSelect_Click(object sender, EventArgs e)
        {
            if (this.browse1.SelectValide())
            {
                // Slot 1 of the custom data holds c.no_modele, from the SqlAddColSelect order.
                _NoModeleSelected = browse1.GetCustomData(1).ToString(); //No-Modele
                _NoCritModSelected = Convert.ToString(this.browse1.ChampDeReference); //No_CritMod
            }
            else
            {
                _NoModeleSelected = "";
                _NoCritModSelected = "";
            }
            this.Close();
        }

        /// <summary>
        /// Turns a barcode hit into a filter on its single no_critmod. The running search is
        /// cancelled first, even when there is no current filter and the method returns early.
        /// </summary>
        private void vTextBoxCB_EvRechercheTerminer(object sender, norteRo.EventArgsSelect e)
        {
            norteRo.QueVeuxTu.RetourArticle lArticle = (norteRo.QueVeuxTu.RetourArticle)e.Parametre;
            string sNom = "Modele";
            //Annulation de la recherche pour chaque appel dans le code code barre
            browse1.CancelRecherche();

            Filters.FilterComponent lComposant = browse1.CurrentFilter;
            if (null == lComposant) return;
            lComposant.ResetFilter();
            // ExcludeAll followed by Include leaves "Modele" matching only the scanned article's
            // no_critmod. Passing that value to GeneListe goes with this narrowed list.
            lComposant.ExcludeAll(sNom);
            lComposant.Include(sNom, lArticle.No_CritMod.ToString());
            browse1.SetFilters(lComposant.XMLFilter, "");

            browse1.ActiveFocus = true;
            browse1.GeneListe((object)lArticle.No_CritMod);
        }

        private void Diaporama1_DiaporamaSqlSauve(object sender, SqlPhotosCollection.EventArgsSequencePhoto e)
        {
            SqlPhotosCollection.MiniPhoto.MiniPhoto.ChangePhotos((string)browse1.ChampDeReference);
            // TraitFinSauvegardePhoto runs once the save finishes.
            Diaporama1.SauvegardePhoto(e, (string)browse1.ChampDeReference, new DesignProgress.Traitment.TraitmentCompleteEventHandler(TraitFinSauvegardePhoto));
        }

        private void TraitFinSauvegardePhoto(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            // Rows are refreshed only when the save succeeded; an error is left as it is, with
            // ExceptionHandled unchanged.
            if (Error == null)
            {
                Browse.Browse th = browse1;
                if (this.Diaporama1.PhotoModele)
                {
                    long modele = Convert.ToInt64(th.GetCustomData(th.SelectedItem, (int)PosCustomData.Params.Modele));
                    for (int i = 0; i < th.Items.Count; i++)
                    {
                        if (Convert.ToInt64(th.GetCustomData(i, (int)PosCustomData.Params.Modele)) == modele)
                            th.ForceRefrechLigne(th.Items[i], null, "");
                    }
                }
            }
        }

        private void FSMere_Load(object sender, EventArgs e)
        {
            // The static event keeps a reference to this form until FSMere_FormClosed removes the
            // handler.
            SqlPhotosCollection.MiniPhoto.MiniPhoto.EvSqlSauve += new EventHandler<SqlPhotosCollection.EventArgsSequencePhoto>(MiniPhoto_EvSqlSauve);
        }

        /// <summary>
        /// The first lambda fills modele with every no_critmod that shares the given row's
        /// no_modele; the second lambda reads that list to build the filter. Null is treated as "",
        /// and quotes are doubled, so A'1 is sent as 'A''1'.
        /// </summary>
        public void SelectModele(string No_Critmod)
        {
            List<string> modele = new List<string>();
            SGBDM.Action(this.FindForm(), (LienSGBDM.ContexteFrontEnd c) =>
            {
                modele = ((CGestionBase)c).SqlQueryListString(String.Format("SELECT no_critmod FROM critmod WHERE no_modele IN (SELECT c.no_modele FROM critmod AS c WHERE c.no_critmod = '{0}')", (No_Critmod ?? "").Replace("'", "''")));
            },
            (Traitment t) =>
            {
                this.browse1.CurrentFilter.ResetFilter();
                this.browse1.CurrentFilter.ExcludeAll("Modele");
                foreach (string mod in modele)
                    this.browse1.CurrentFilter.Include("Modele", mod);
                // UpdateForFilter applies the rebuilt filter before GeneListe reloads the list.
                this.browse1.UpdateForFilter();

                browse1.ActiveFocus = true;
                browse1.GeneListe((object)No_Critmod);
            }, null, "");
        }

        public string GetSelectedModele()
        {
            // Returns the selected row's c.no_critmod, which is SqlChampDeReference.
            return (string)this.browse1.ChampDeReference;
        }

        private void vfermer_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Panel1 holds Diaporama1, so unchecking the box hides the photo panel.
            if (vCheckPhoto.Checked == true)
                vSplitContainerGchDroit.Panel1Collapsed = false;
            else
                vSplitContainerGchDroit.Panel1Collapsed = true;
        }

        private void FSMere_ApresLectureXml(object sender, EventArgs e)
        {
            // Restores the saved choice, true by default. Setting Checked raises CheckedChanged,
            // which collapses or shows the panel.
            vCheckPhoto.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(base.NomDeSauveGarde, "Photo Modele", true);
        }

        private void FSMere_AvantSauvegardXml(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam(base.NomDeSauveGarde, "Photo Modele", vCheckPhoto.Checked);
        }

        public TypeModeles TypeModeleSelect()
        {
            if (browse1.SelectValide())
                return (TypeModeles)(Convert.ToInt32(browse1.GetCustomData(browse1.Selected, (int)PosCustomData.Params.Flag)) & 0x0F);
            return TypeModeles.Normal;
        }

        /// <summary>
        /// Event interdisant la modification des lots.
        /// </summary>
        private void browse1_EventModification(object sender, BrowseEventDataArgs e)
        {
            // Slot 3 is qtelot, COALESCE(l.qte, 0). For example, 2 cancels the edit, while 0 or 1
            // lets it go on.
            if (Convert.ToInt32(browse1.GetCustomData(3)) > 1)
            {
                MessageBox.Show(this, LoadPack.Translate("Ce type de modèle n'est pas modifiable!"), LoadPack.Translate("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
            }
        }

        private void FSMere_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Undoes the constructor's registration in Fiches and the static subscription made in
            // FSMere_Load, so the closed form is no longer referenced or called.
            Browse.Fiches.Remove(this);
            SqlPhotosCollection.MiniPhoto.MiniPhoto.EvSqlSauve -= new EventHandler<SqlPhotosCollection.EventArgsSequencePhoto>(MiniPhoto_EvSqlSauve);
            this.Diaporama1.DiaporamaBinded -= new SqlPhotosCollection.StdDiaporamaEvent(Diaporama1_DiaporamaBinded);
        }


        #region Windows Form Designer generated code
        /// <summary> Clean up any resources being used.</summary> 
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The order of Columns.AddRange sets the item.data indexes used in IconTypeModele, and
        /// SqlAddColSelect sets the custom data slots read by position in this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FSMere));
            this.vButtonTemplateCreate = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateModif = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateSupp = new VegaControl.Templates.VButtonTemplate();
            this.browse1 = new Browse.Browse();
            this.bTagStock = new Browse.BrowseColumnHeader();
            this.bTagCde = new Browse.BrowseColumnHeader();
            this.bTagSTM = new Browse.BrowseColumnHeader();
            this.bModele = new Browse.BrowseColumnHeader();
            this.bRfs = new Browse.BrowseColumnHeader();
            this.bCategorie1 = new Browse.BrowseColumnHeader();
            this.bCategorie2 = new Browse.BrowseColumnHeader();
            this.bCategorie3 = new Browse.BrowseColumnHeader();
            this.bCategorie4 = new Browse.BrowseColumnHeader();
            this.bMarque = new Browse.BrowseColumnHeader();
            this.bModLib = new Browse.BrowseColumnHeader();
            this.bCritLib = new Browse.BrowseColumnHeader();
            this.bCollect = new Browse.BrowseColumnHeader();
            this.bSaison = new Browse.BrowseColumnHeader();
            this.bDatedebliv = new Browse.BrowseColumnHeader();
            this.bDateLiv = new Browse.BrowseColumnHeader();
            this.bMetrique = new Browse.BrowseColumnHeader();
            this.bEnAchat = new Browse.BrowseColumnHeader();
            this.bEnVente = new Browse.BrowseColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.bSNormal = new Listes.BStyle();
            this.bSlot = new Listes.BStyle();
            this.bSService = new Listes.BStyle();
            this.bSRouge = new Listes.BStyle();
            this.bSVert = new Listes.BStyle();
            this.bSJaune = new Listes.BStyle();
            this.bSBleu = new Listes.BStyle();
            this.bSVide = new Listes.BStyle();
            this.Diaporama1 = new SqlPhotosCollection.MiniPhoto.DiaporamaModele();
            this.vSplitContainerHautBas = new VegaControl.VSplitContainer();
            this.vSplitContainerGchDroit = new VegaControl.VSplitContainer();
            this.vTextBoxCB = new LectureCodeBarres.ControlCode();
            this.fcode = new LienSGBDM.UIs.FileSchema(this.components);
            this.tabFicheStock1 = new FicheStock.TabFicheStock();
            this.vfermer = new VegaControl.Templates.VButtonTemplate();
            this.vButtonSelect = new VegaControl.Templates.VButtonTemplate();
            this.vCheckPhoto = new VegaControl.VCheckBox();
            this.bCodeRef = new Browse.BrowseColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerHautBas)).BeginInit();
            this.vSplitContainerHautBas.Panel1.SuspendLayout();
            this.vSplitContainerHautBas.Panel2.SuspendLayout();
            this.vSplitContainerHautBas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerGchDroit)).BeginInit();
            this.vSplitContainerGchDroit.Panel1.SuspendLayout();
            this.vSplitContainerGchDroit.Panel2.SuspendLayout();
            this.vSplitContainerGchDroit.SuspendLayout();
            this.SuspendLayout();
            // 
            // vButtonTemplateCreate
            // 
            this.vButtonTemplateCreate.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Creer;
            this.vButtonTemplateCreate.Location = new System.Drawing.Point(0, 336);
            this.vButtonTemplateCreate.Name = "vButtonTemplateCreate";
            this.vButtonTemplateCreate.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vButtonTemplateCreate, "Crée un nouvel enregistrement");
            this.vButtonTemplateCreate.UseVisualStyleBackColor = true;
            // 
            // vButtonTemplateModif
            // 
            this.vButtonTemplateModif.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modifier;
            this.vButtonTemplateModif.Location = new System.Drawing.Point(81, 336);
            this.vButtonTemplateModif.Name = "vButtonTemplateModif";
            this.vButtonTemplateModif.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vButtonTemplateModif, "Modifie l\'enregistrement actuellement sélectionné");
            this.vButtonTemplateModif.UseVisualStyleBackColor = true;
            // 
            // vButtonTemplateSupp
            // 
            this.vButtonTemplateSupp.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Supprimer;
            this.vButtonTemplateSupp.Location = new System.Drawing.Point(162, 336);
            this.vButtonTemplateSupp.Name = "vButtonTemplateSupp";
            this.vButtonTemplateSupp.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vButtonTemplateSupp, "Supprime l\'enregistrement actuellement sélectionné");
            this.vButtonTemplateSupp.UseVisualStyleBackColor = true;
            // 
            // browse1
            // 
            this.browse1.ActiveLecture = false;
            this.browse1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browse1.BClone = null;
            this.browse1.BCreer = this.vButtonTemplateCreate;
            this.browse1.BLien = null;
            this.browse1.BModifier = this.vButtonTemplateModif;
            this.browse1.BSelect = null;
            this.browse1.BSupprimer = this.vButtonTemplateSupp;
            this.browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browse1.ColorFondTotal = System.Drawing.Color.Wheat;
            this.browse1.ColorGrille = System.Drawing.Color.LightGray;
            this.browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browse1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browse1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bTagStock,
            this.bTagCde,
            this.bTagSTM,
            this.bModele,
            this.bRfs,
            this.bCategorie1,
            this.bCategorie2,
            this.bCategorie3,
            this.bCategorie4,
            this.bMarque,
            this.bModLib,
            this.bCritLib,
            this.bCollect,
            this.bSaison,
            this.bDatedebliv,
            this.bDateLiv,
            this.bMetrique,
            this.bEnAchat,
            this.bEnVente,
            this.bCodeRef});
            this.browse1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse1.GuidBrowse = "{004A0C6C-1B41-47A3-BDBC-F55425FCFCA7}";
            this.browse1.Join_collapse_limit = 1;
            this.browse1.LinkedTabForms = null;
            this.browse1.Location = new System.Drawing.Point(0, 0);
            this.browse1.Metro = false;
            this.browse1.MultiSelect = true;
            this.browse1.Name = "browse1";
            this.browse1.Rights = ((IOLicence.CSTRights)(((CST.Security.ACCESS_NO_ACTION | CST.Security.ACCESS_READ)
									| CST.Security.ACCESS_ADD)));
            this.browse1.SelectNiveauTree = 0;
            this.browse1.Size = new System.Drawing.Size(864, 330);
            this.browse1.SmallImageList = this.imageList1;
            this.browse1.SqlAddColSelect = "c.no_sequencephoto, c.no_modele, m.flag, COALESCE(l.qte, 0) AS qtelot";
            this.browse1.SqlAddTable = resources.GetString("browse1.SqlAddTable");

            this.browse1.SqlChampDeReference = "c.no_critmod";
            this.browse1.SQLLien = "art.no_critmod";
            this.browse1.SqlLimite = 10;
            this.browse1.StyleCase.AddRange(new Listes.BStyle[] {
            this.bSNormal,
            this.bSlot,
            this.bSService,
            this.bSRouge,
            this.bSVert,
            this.bSJaune,
            this.bSBleu,
            this.bSVide});
            this.browse1.SupportLocalization = false;
            this.browse1.TabIndex = 0;
            this.browse1.TailleHeader = 20;
            this.browse1.Tailleligne = 18;
            this.browse1.TailleSupHeader = 20;
            this.browse1.Text = "browse1";
            this.vToolTip.SetToolTip(this.browse1, "");
            this.browse1.TreeColumn = null;
            this.browse1.TypeFormSaisie = "FicheStock.ParamModeleModif, FicheStock";
            this.browse1.EventModification += new Listes.EventData(this.browse1_EventModification);
            this.browse1.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browse1_SelectedIndexChanged);
            // 
            // bTagStock
            // 
            this.bTagStock.AutoGt = true;
            this.bTagStock.ChampSQL = "c.t_n_artenstock AS artstock, ''";
            this.bTagStock.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTagStock.ColForeColor = System.Drawing.Color.Black;
            this.bTagStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTagStock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTagStock.FormatChamp = RepCommon.ColumnCasing.Vide;
            this.bTagStock.IconPackImg = null;
            this.bTagStock.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bTagStock.InfoToolTip = "Marque les modèles en stock";
            this.bTagStock.ListView = this.browse1;
            this.bTagStock.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTagStock.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTagStock.Text = "Stock";
            this.bTagStock.Width = 20;
            // 
            // bTagCde
            // 
            this.bTagCde.AutoGt = true;
            this.bTagCde.ChampSQL = "(case when c.t_n_artencde <> 0 then 1 ELSE 0 END) AS artcde, \'\'";
            this.bTagCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTagCde.ColForeColor = System.Drawing.Color.Black;
            this.bTagCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTagCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTagCde.FormatChamp = RepCommon.ColumnCasing.Vide;
            this.bTagCde.IconPackImg = null;
            this.bTagCde.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bTagCde.InfoToolTip = "Marque les modèles en commande";
            this.bTagCde.ListView = this.browse1;
            this.bTagCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTagCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTagCde.Text = "Commande";
            this.bTagCde.Width = 20;
            // 
            // bTagSTM
            // 
            this.bTagSTM.AutoGt = true;
            this.bTagSTM.ChampSQL = "((case when c.t_n_artenalerte <> 0 then 1 ELSE 0 END) << 1) + (case when c.t_n_ar" +
    "tavecstockmin <> 0 then 1 ELSE 0 END) AS artalert, \'\'";
            this.bTagSTM.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTagSTM.ColForeColor = System.Drawing.Color.Black;
            this.bTagSTM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTagSTM.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTagSTM.FormatChamp = RepCommon.ColumnCasing.Vide;
            this.bTagSTM.IconPackImg = null;
            this.bTagSTM.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bTagSTM.InfoToolTip = "Marque les modèles a réasortir sur \"Stock Idéaux\"";
            this.bTagSTM.ListView = this.browse1;
            this.bTagSTM.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTagSTM.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTagSTM.Text = "Idéaux (Stock)";
            this.bTagSTM.Width = 20;
            // 
            // bModele
            // 
            this.bModele.AutoGt = true;
            this.bModele.ChampSQL = "code_modele";
            this.bModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bModele.ColForeColor = System.Drawing.Color.Black;
            this.bModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bModele.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bModele.IconPackImg = null;
            this.bModele.ImageIndex = 0;
            this.bModele.ListView = this.browse1;
            this.bModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bModele.Text = "Modèles";
            this.bModele.Width = 90;
            // 
            // bRfs
            // 
            this.bRfs.AutoGt = true;
            this.bRfs.ChampSQL = "code_rfs";
            this.bRfs.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bRfs.ColForeColor = System.Drawing.Color.Black;
            this.bRfs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bRfs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bRfs.IconPackImg = null;
            this.bRfs.ListView = this.browse1;
            this.bRfs.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bRfs.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bRfs.Text = "Sous-Familles";
            this.bRfs.Width = 90;
            // 
            // bCategorie1
            // 
            this.bCategorie1.AutoGt = true;
            this.bCategorie1.ChampSQL = "categorie1";
            this.bCategorie1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie1.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie1.IconPackImg = null;
            this.bCategorie1.ListView = this.browse1;
            this.bCategorie1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie1.Text = "Catégorie 1";
            this.bCategorie1.Width = 90;
            // 
            // bCategorie2
            // 
            this.bCategorie2.AutoGt = true;
            this.bCategorie2.ChampSQL = "categorie2";
            this.bCategorie2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie2.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie2.IconPackImg = null;
            this.bCategorie2.ListView = this.browse1;
            this.bCategorie2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie2.Text = "Catégorie 2";
            this.bCategorie2.Width = 90;
            // 
            // bCategorie3
            // 
            this.bCategorie3.AutoGt = true;
            this.bCategorie3.ChampSQL = "categorie3";
            this.bCategorie3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie3.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie3.IconPackImg = null;
            this.bCategorie3.ListView = this.browse1;
            this.bCategorie3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie3.Text = "Catégorie 3";
            this.bCategorie3.Width = 90;
            // 
            // bCategorie4
            // 
            this.bCategorie4.AutoGt = true;
            this.bCategorie4.ChampSQL = "categorie4";
            this.bCategorie4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie4.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie4.IconPackImg = null;
            this.bCategorie4.ListView = this.browse1;
            this.bCategorie4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie4.Text = "Catégorie 4";
            this.bCategorie4.Width = 90;
            // 
            // bMarque
            // 
            this.bMarque.AutoGt = true;
            this.bMarque.ChampSQL = "marque_nom";
            this.bMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMarque.ColForeColor = System.Drawing.Color.Black;
            this.bMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMarque.IconPackImg = null;
            this.bMarque.ImageIndex = 0;
            this.bMarque.ListView = this.browse1;
            this.bMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque.Text = "Marque";
            this.bMarque.Width = 90;
            // 
            // bModLib
            // 
            this.bModLib.AutoGt = true;
            this.bModLib.ChampSQL = "mod_libelle";
            this.bModLib.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bModLib.ColForeColor = System.Drawing.Color.Black;
            this.bModLib.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bModLib.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bModLib.IconPackImg = null;
            this.bModLib.ListView = this.browse1;
            this.bModLib.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bModLib.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bModLib.Text = "Libellés modèles";
            this.bModLib.Width = 100;
            // 
            // bCritLib
            // 
            this.bCritLib.AutoGt = true;
            this.bCritLib.ChampSQL = "crit_libelle";
            this.bCritLib.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCritLib.ColForeColor = System.Drawing.Color.Black;
            this.bCritLib.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCritLib.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCritLib.IconPackImg = null;
            this.bCritLib.ListView = this.browse1;
            this.bCritLib.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCritLib.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCritLib.Text = "Libellés critères";
            this.bCritLib.Width = 100;
            // 
            // bCollect
            // 
            this.bCollect.AutoGt = true;
            this.bCollect.ChampSQL = "col_libelle";
            this.bCollect.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCollect.ColForeColor = System.Drawing.Color.Black;
            this.bCollect.ColonneEdit = true;
            this.bCollect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCollect.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCollect.IconPackImg = null;
            this.bCollect.ListView = this.browse1;
            this.bCollect.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCollect.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCollect.Text = "Collection";
            this.bCollect.Width = 80;
            // 
            // bSaison
            // 
            this.bSaison.AutoGt = true;
            this.bSaison.ChampSQL = "saison";
            this.bSaison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bSaison.ColForeColor = System.Drawing.Color.Black;
            this.bSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSaison.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSaison.IconPackImg = null;
            this.bSaison.ListView = this.browse1;
            this.bSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bSaison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSaison.Text = "Saison";
            this.bSaison.Width = 50;
            // 
            // bDatedebliv
            // 
            this.bDatedebliv.AutoGt = true;
            this.bDatedebliv.ChampSQL = "c.premiere_date_liv";
            this.bDatedebliv.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDatedebliv.ColForeColor = System.Drawing.Color.Black;
            this.bDatedebliv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDatedebliv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDatedebliv.FormatChamp = RepCommon.ColumnCasing.DateCourte;
            this.bDatedebliv.IconPackImg = null;
            this.bDatedebliv.InfoToolTip = "Première date de réception dans la base du critère";
            this.bDatedebliv.ListView = this.browse1;
            this.bDatedebliv.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDatedebliv.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDatedebliv.Text = "Pre Date Liv";
            this.bDatedebliv.Width = 60;
            // 
            // bDateLiv
            // 
            this.bDateLiv.AutoGt = true;
            this.bDateLiv.ChampSQL = "c.Derniere_Date_Liv";
            this.bDateLiv.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bDateLiv.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDateLiv.ColForeColor = System.Drawing.Color.Black;
            this.bDateLiv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateLiv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateLiv.FormatChamp = RepCommon.ColumnCasing.DateCourte;
            this.bDateLiv.IconPackImg = null;
            this.bDateLiv.InfoToolTip = "Dernière date de réception dans la base du critère";
            this.bDateLiv.ListView = this.browse1;
            this.bDateLiv.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateLiv.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateLiv.Text = "Der Date Liv";
            this.bDateLiv.Width = 90;
            // 
            // bMetrique
            // 
            this.bMetrique.AutoGt = true;
            this.bMetrique.ChampSQL = "m.unite";
            this.bMetrique.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMetrique.ColForeColor = System.Drawing.Color.Black;
            this.bMetrique.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMetrique.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMetrique.IconPackImg = null;
            this.bMetrique.InfoToolTip = "Type de vente métrique";
            this.bMetrique.ListView = this.browse1;
            this.bMetrique.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMetrique.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMetrique.Text = "Métrique";
            this.bMetrique.Width = 60;
            // 
            // bEnAchat
            // 
            this.bEnAchat.AutoGt = true;
            this.bEnAchat.ChampSQL = "AfficheQteMetrique(m.unite, 1 ,m.tailleenachat )";
            this.bEnAchat.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnAchat.ColForeColor = System.Drawing.Color.Black;
            this.bEnAchat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnAchat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bEnAchat.FormatChamp = RepCommon.ColumnCasing.ChaineBrute;
            this.bEnAchat.IconPackImg = null;
            this.bEnAchat.InfoToolTip = "Unité d\'achat du produit";
            this.bEnAchat.ListView = this.browse1;
            this.bEnAchat.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bEnAchat.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnAchat.Text = "Unité d\'achat ";
            this.bEnAchat.Width = 60;
            // 
            // bEnVente
            // 
            this.bEnVente.AutoGt = true;
            this.bEnVente.ChampSQL = "AfficheQteMetrique(m.unite, 1, m.tailleenvente)";
            this.bEnVente.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnVente.ColForeColor = System.Drawing.Color.Black;
            this.bEnVente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnVente.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bEnVente.FormatChamp = RepCommon.ColumnCasing.ChaineBrute;
            this.bEnVente.IconPackImg = null;
            this.bEnVente.InfoToolTip = "Unité de vente du produit";
            this.bEnVente.ListView = this.browse1;
            this.bEnVente.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bEnVente.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnVente.Text = "Unité de vente";
            this.bEnVente.Width = 60;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bSNormal
            // 
            this.bSNormal.BackColor = System.Drawing.Color.White;
            this.bSNormal.CadreColor = System.Drawing.Color.Black;
            this.bSNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSNormal.IconPackImg = null;
            this.bSNormal.IconSize = 32;
            this.bSNormal.ImageIndex = 0;
            this.bSNormal.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bSNormal.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSNormal.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bSlot
            // 
            this.bSlot.BackColor = System.Drawing.Color.White;
            this.bSlot.CadreColor = System.Drawing.Color.Black;
            this.bSlot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSlot.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSlot.IconPackImg = null;
            this.bSlot.IconSize = 32;
            this.bSlot.ImageIndex = 1;
            this.bSlot.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bSlot.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSlot.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bSService
            // 
            this.bSService.BackColor = System.Drawing.Color.White;
            this.bSService.CadreColor = System.Drawing.Color.Black;
            this.bSService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSService.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSService.IconPackImg = null;
            this.bSService.IconSize = 32;
            this.bSService.ImageIndex = 2;
            this.bSService.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bSService.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSService.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bSRouge
            // 
            this.bSRouge.BackColor = System.Drawing.Color.White;
            this.bSRouge.CadreColor = System.Drawing.Color.Black;
            this.bSRouge.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSRouge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSRouge.IconPackImg = null;
            this.bSRouge.IconSize = 32;
            this.bSRouge.ImageIndex = 3;
            this.bSRouge.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bSRouge.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSRouge.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bSVert
            // 
            this.bSVert.BackColor = System.Drawing.Color.White;
            this.bSVert.CadreColor = System.Drawing.Color.Black;
            this.bSVert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSVert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSVert.IconPackImg = null;
            this.bSVert.IconSize = 32;
            this.bSVert.ImageIndex = 4;
            this.bSVert.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bSVert.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSVert.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bSJaune
            // 
            this.bSJaune.BackColor = System.Drawing.Color.White;
            this.bSJaune.CadreColor = System.Drawing.Color.Black;
            this.bSJaune.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSJaune.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSJaune.IconPackImg = null;
            this.bSJaune.IconSize = 32;
            this.bSJaune.ImageIndex = 5;
            this.bSJaune.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bSJaune.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSJaune.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bSBleu
            // 
            this.bSBleu.BackColor = System.Drawing.Color.White;
            this.bSBleu.CadreColor = System.Drawing.Color.Black;
            this.bSBleu.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSBleu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSBleu.IconPackImg = null;
            this.bSBleu.IconSize = 32;
            this.bSBleu.ImageIndex = 6;
            this.bSBleu.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bSBleu.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSBleu.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bSVide
            // 
            this.bSVide.BackColor = System.Drawing.Color.White;
            this.bSVide.CadreColor = System.Drawing.Color.Black;
            this.bSVide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSVide.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSVide.IconPackImg = null;
            this.bSVide.IconSize = 32;
            this.bSVide.ImageIndex = 7;
            this.bSVide.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bSVide.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSVide.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // Diaporama1
            // 
            this.Diaporama1.AllowDrop = true;
            this.Diaporama1.BackColor = System.Drawing.SystemColors.Window;
            this.Diaporama1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Diaporama1.Location = new System.Drawing.Point(0, 0);
            this.Diaporama1.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.False;
            this.Diaporama1.Name = "Diaporama1";
            this.Diaporama1.PhotosSizeMax = 0;
            this.Diaporama1.RepPriorities = RepCommon.Constantes.RepPriorities.Bat;
            this.Diaporama1.Size = new System.Drawing.Size(359, 359);
            this.Diaporama1.SlideTime = 0;
            this.Diaporama1.TabIndex = 0;
            this.Diaporama1.TabStop = false;
            this.Diaporama1.TitleDiaporamaByDefault = "Diaporama";
            this.vToolTip.SetToolTip(this.Diaporama1, "");
            this.Diaporama1.DiaporamaBinded += new SqlPhotosCollection.StdDiaporamaEvent(this.Diaporama1_DiaporamaBinded);
            this.Diaporama1.DiaporamaSqlSauve += new System.EventHandler<SqlPhotosCollection.EventArgsSequencePhoto>(this.Diaporama1_DiaporamaSqlSauve);
            // 
            // vSplitContainerHautBas
            // 
            this.vSplitContainerHautBas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitContainerHautBas.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerHautBas.Location = new System.Drawing.Point(12, 12);
            this.vSplitContainerHautBas.Name = "vSplitContainerHautBas";
            this.vSplitContainerHautBas.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vSplitContainerHautBas.Panel1
            // 
            this.vSplitContainerHautBas.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerHautBas.Panel1.Controls.Add(this.vSplitContainerGchDroit);
            this.vToolTip.SetToolTip(this.vSplitContainerHautBas.Panel1, "");
            // 
            // vSplitContainerHautBas.Panel2
            // 
            this.vSplitContainerHautBas.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerHautBas.Panel2.Controls.Add(this.tabFicheStock1);
            this.vToolTip.SetToolTip(this.vSplitContainerHautBas.Panel2, "");
            this.vSplitContainerHautBas.Size = new System.Drawing.Size(1227, 663);
            this.vSplitContainerHautBas.SplitterDistance = 359;
            this.vSplitContainerHautBas.TabIndex = 0;
            this.vSplitContainerHautBas.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainerHautBas, "");
            // 
            // vSplitContainerGchDroit
            // 
            this.vSplitContainerGchDroit.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerGchDroit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSplitContainerGchDroit.Location = new System.Drawing.Point(0, 0);
            this.vSplitContainerGchDroit.Name = "vSplitContainerGchDroit";
            // 
            // vSplitContainerGchDroit.Panel1
            // 
            this.vSplitContainerGchDroit.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerGchDroit.Panel1.Controls.Add(this.Diaporama1);
            this.vToolTip.SetToolTip(this.vSplitContainerGchDroit.Panel1, "");
            // 
            // vSplitContainerGchDroit.Panel2
            // 
            this.vSplitContainerGchDroit.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerGchDroit.Panel2.Controls.Add(this.browse1);
            this.vSplitContainerGchDroit.Panel2.Controls.Add(this.vButtonTemplateCreate);
            this.vSplitContainerGchDroit.Panel2.Controls.Add(this.vTextBoxCB);
            this.vSplitContainerGchDroit.Panel2.Controls.Add(this.vButtonTemplateModif);
            this.vSplitContainerGchDroit.Panel2.Controls.Add(this.vButtonTemplateSupp);
            this.vToolTip.SetToolTip(this.vSplitContainerGchDroit.Panel2, "");
            this.vSplitContainerGchDroit.Size = new System.Drawing.Size(1227, 359);
            this.vSplitContainerGchDroit.SplitterDistance = 359;
            this.vSplitContainerGchDroit.TabIndex = 0;
            this.vSplitContainerGchDroit.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainerGchDroit, "");
            // 
            // vTextBoxCB
            // 
            this.vTextBoxCB.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.vTextBoxCB.Champs = "code";
            this.vTextBoxCB.FileSchema = fcode;
            this.vTextBoxCB.ForceColor = false;
            this.vTextBoxCB.KeepDisplay = false;
            this.vTextBoxCB.Location = new System.Drawing.Point(251, 338);
            this.vTextBoxCB.Name = "vTextBoxCB";
            this.vTextBoxCB.Size = new System.Drawing.Size(178, 20);
            this.vTextBoxCB.SupportTransparency = false;
            this.vTextBoxCB.TabIndex = 2;
            this.vTextBoxCB.TextInterieur = "Rechercher par codes...";
            this.vToolTip.SetToolTip(this.vTextBoxCB, "");
            this.vTextBoxCB.TypeRecherche = LectureCodeBarres.TypeRecherche.CodeArticle;
            this.vTextBoxCB.EvRechercheTerminee += new System.EventHandler<norteRo.EventArgsSelect>(this.vTextBoxCB_EvRechercheTerminer);
            this.fcode.Table = "code";
            // 
            // tabFicheStock1
            // 
            this.tabFicheStock1.BackColor = System.Drawing.SystemColors.Control;
            this.tabFicheStock1.BrowseCritmod = this.browse1;
            this.tabFicheStock1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabFicheStock1.Location = new System.Drawing.Point(0, 0);
            this.tabFicheStock1.Name = "tabFicheStock1";
            this.tabFicheStock1.PosCustomNoCritmods = -1;
            this.tabFicheStock1.Size = new System.Drawing.Size(1227, 300);
            this.tabFicheStock1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.tabFicheStock1, "");
            this.tabFicheStock1.UFichePhoto = null;
            // 
            // vfermer
            // 
            this.vfermer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Quitter;
            this.vfermer.Location = new System.Drawing.Point(1164, 681);
            this.vfermer.Name = "vfermer";
            this.vfermer.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vfermer, "Ferme la fenêtre");
            this.vfermer.Click += new System.EventHandler(this.vfermer_Click);
            // 
            // vButtonSelect
            // 
            this.vButtonSelect.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Selectionner;
            this.vButtonSelect.Location = new System.Drawing.Point(1067, 681);
            this.vButtonSelect.Name = "vButtonSelect";
            this.vButtonSelect.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vButtonSelect, "Sélectionne l\'élément");
            this.vButtonSelect.UseVisualStyleBackColor = true;
            this.vButtonSelect.Visible = false;
            this.vButtonSelect.Click += new System.EventHandler(this.vButtonSelect_Click);
            // 
            // vCheckPhoto
            // 
            this.vCheckPhoto.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.vCheckPhoto.AutoSize = true;
            this.vCheckPhoto.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckPhoto.Checked = true;
            this.vCheckPhoto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckPhoto.ImageFromIconPack = null;
            this.vCheckPhoto.Location = new System.Drawing.Point(12, 685);
            this.vCheckPhoto.Name = "vCheckPhoto";
            this.vCheckPhoto.Size = new System.Drawing.Size(106, 17);
            this.vCheckPhoto.TabIndex = 5;
            this.vCheckPhoto.Text = "&Photo du modèle";
            this.vToolTip.SetToolTip(this.vCheckPhoto, "");
            this.vCheckPhoto.UseVisualStyleBackColor = true;
            this.vCheckPhoto.CheckedChanged += new System.EventHandler(this.vCheckBox1_CheckedChanged);
            // 
            // bCodeRef
            // 
            this.bCodeRef.AutoGt = true;
            this.bCodeRef.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCodeRef.ColForeColor = System.Drawing.Color.Black;
            this.bCodeRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCodeRef.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCodeRef.IconPackImg = null;
            this.bCodeRef.ListView = this.browse1;
            this.bCodeRef.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCodeRef.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSMere
            // 
            this.AcceptButton = this.vButtonSelect;
            this.CancelButton = this.vfermer;
            this.ClientSize = new System.Drawing.Size(1251, 716);
            this.Controls.Add(this.vCheckPhoto);
            this.Controls.Add(this.vButtonSelect);
            this.Controls.Add(this.vfermer);
            this.Controls.Add(this.vSplitContainerHautBas);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.MinimumSize = new System.Drawing.Size(800, 300);
            this.Name = "FSMere";
            this.Text = "Fiche Stock";
            this.vToolTip.SetToolTip(this, "");
            this.ApresLectureXml += new System.EventHandler(this.FSMere_ApresLectureXml);
            this.AvantSauvegardXml += new System.EventHandler(this.FSMere_AvantSauvegardXml);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FSMere_FormClosed);
            this.Load += new System.EventHandler(this.FSMere_Load);
            this.Shown += new System.EventHandler(this.FSMere_Shown);
            this.vSplitContainerHautBas.Panel1.ResumeLayout(false);
            this.vSplitContainerHautBas.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerHautBas)).EndInit();
            this.vSplitContainerHautBas.ResumeLayout(false);
            this.vSplitContainerGchDroit.Panel1.ResumeLayout(false);
            this.vSplitContainerGchDroit.Panel2.ResumeLayout(false);
            this.vSplitContainerGchDroit.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerGchDroit)).EndInit();
            this.vSplitContainerGchDroit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Nested subclass of CEnum&lt;SystemeMetrique&gt; that adds only a parameterless
        /// constructor; bMetrique uses CEnum&lt;SystemeMetrique&gt;.PEnum directly in the
        /// constructor.
        /// </summary>
        private class PSystemeMetrique : RepCommon.ProcedureFormatage.CEnum<RepCommon.SystemeMetrique>
        {
            public PSystemeMetrique()
            {
            }
        }
        #endregion

        /// <summary>
        /// Explicit implementation of the Browse.IFormLier member, returning the form's own
        /// IsDisposed state.
        /// </summary>
        bool Browse.IFormLier.IsDisposed
        {
            get { return IsDisposed; }
        }
    }

}
