namespace FicheStock
{
    partial class CodeArticle
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeArticle));
            this.bCode = new Browse.BrowseColumnHeader();
            this.browse2 = new Browse.Browse();
            this.bTaille = new Browse.BrowseColumnHeader();
            this.bStock = new Browse.BrowseColumnHeader();
            this.bPa_HC = new Browse.BrowseColumnHeader();
            this.bPA = new Browse.BrowseColumnHeader();
            this.bPVA = new Browse.BrowseColumnHeader();
            this.bPVB = new Browse.BrowseColumnHeader();
            this.bPVC = new Browse.BrowseColumnHeader();
            this.bPVD = new Browse.BrowseColumnHeader();
            this.bPVE = new Browse.BrowseColumnHeader();
            this.bPVF = new Browse.BrowseColumnHeader();
            this.bPVS = new Browse.BrowseColumnHeader();
            this.bPVP = new Browse.BrowseColumnHeader();
            this.bPAMP = new Browse.BrowseColumnHeader();
            this.bPre_pa = new Browse.BrowseColumnHeader();
            this.bPre_Pa2 = new Browse.BrowseColumnHeader();
            this.bPa2 = new Browse.BrowseColumnHeader();
            this.bPamp2 = new Browse.BrowseColumnHeader();
            this.bDateDispo = new Browse.BrowseColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.bStyle1 = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.bStyle3 = new Listes.BStyle();
            this.bStyle4 = new Listes.BStyle();
            this.bStyle5 = new Listes.BStyle();
            this.bStyle6 = new Listes.BStyle();
            this.bStyle7 = new Listes.BStyle();
            this.bStyle8 = new Listes.BStyle();
            this.vPanel1 = new VegaControl.VPanel();
            this.vPanel2 = new VegaControl.VPanel();
            this.monnaiesAchat1 = new MonnaiesAchat();
            this.vButtonEtq = new VegaControl.VButton();
            this.bPVAHT = new Browse.BrowseColumnHeader();
            this.vPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bCode
            // 
            this.bCode.AutoGt = true;
            this.bCode.AutoTrie = false;
            this.bCode.ChampSQL = "COALESCE(c.code, '')";
            this.bCode.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCode.ColForeColor = System.Drawing.Color.Black;
            this.bCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCode.IconPackImg = null;
            this.bCode.ListView = this.browse2;
            this.bCode.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCode.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCode.Text = "Code";
            this.bCode.VideSiDouble = true;
            this.bCode.Width = 100;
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
            this.bTaille,
            this.bCode,
            this.bStock,
            this.bPa_HC,
            this.bPA,
            this.bPVA,
            this.bPVAHT,
            this.bPVB,
            this.bPVC,
            this.bPVD,
            this.bPVE,
            this.bPVF,
            this.bPVS,
            this.bPVP,
            this.bPAMP,
            this.bPre_pa,
            this.bPre_Pa2,
            this.bPa2,
            this.bPamp2,
            this.bDateDispo});
            this.browse2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse2.GuidBrowse = "{A959B4F2-E392-47DC-B70C-CE92859473F5}";
            this.browse2.HeaderCliquable = false;
            this.browse2.LinkedTabForms = null;
            this.browse2.Location = new System.Drawing.Point(0, 0);
            this.browse2.Metro = false;
            this.browse2.Name = "browse2";
            this.browse2.SelectNiveauTree = 0;
            this.browse2.Size = new System.Drawing.Size(819, 194);
            this.browse2.SmallImageList = this.imageList;
            this.browse2.SqlAddColSelect = resources.GetString("browse2.SqlAddColSelect");
            this.browse2.SqlAddOrder = "l.ordre, mon.symbole,  c.type, COALESCE(c.code,'')";
            this.browse2.SqlChampDeReference = "l.no_libtaille";
            this.browse2.SQLLien = "";
            this.browse2.SqlUseDistinct = true;
            this.browse2.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle1,
            this.bStyle2,
            this.bStyle3,
            this.bStyle4,
            this.bStyle5,
            this.bStyle6,
            this.bStyle7,
            this.bStyle8});
            this.browse2.SupportLocalization = false;
            this.browse2.TabIndex = 1;
            this.browse2.TailleHeader = 20;
            this.browse2.Tailleligne = 18;
            this.browse2.TailleSupHeader = 20;
            this.browse2.Text = "browse2";
            this.vToolTip.SetToolTip(this.browse2, "");
            this.browse2.TreeColumn = this.bCode;
            this.browse2.TypeFormSaisie = "";
            this.browse2.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browse2_SelectedIndexChanged);
            // 
            // bTaille
            // 
            this.bTaille.AutoGt = true;
            this.bTaille.ChampSQL = "l.libelle, l.ordre";
            this.bTaille.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.ColForeColor = System.Drawing.Color.Black;
            this.bTaille.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTaille.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bTaille.IconPackImg = null;
            this.bTaille.ListView = this.browse2;
            this.bTaille.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTaille.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.Text = "Tailles";
            this.bTaille.VideSiDouble = true;
            this.bTaille.Width = 90;
            // 
            // bStock
            // 
            this.bStock.AutoGt = true;
            this.bStock.ChampSQL = "SUM(a.stock) OVER(PARTITION BY l.ordre, c.type, COALESCE(c.code, '')), AfficheQte(mo.unite, SUM(a.stock) OVER(PARTITION BY l.ordre, c.type, COALESCE(c.code, '')), mo.tailleenvente)";
            this.bStock.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bStock.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStock.ColForeColor = System.Drawing.Color.Black;
            this.bStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStock.FormatChamp = RepCommon.ColumnCasing.Quantite;
            this.bStock.IconPackImg = null;
            this.bStock.ListView = this.browse2;
            this.bStock.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bStock.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStock.Text = "Stock";
            this.bStock.Width = 60;
            // 
            // bPa_HC
            // 
            this.bPa_HC.AutoGt = true;
            this.bPa_HC.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(a.pa_hc,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, mo.tailleenachat)";
            this.bPa_HC.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPa_HC.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa_HC.ColForeColor = System.Drawing.Color.Black;
            this.bPa_HC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa_HC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPa_HC.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPa_HC.IconPackImg = null;
            this.bPa_HC.InfoToolTip = "Prix catalogue fournisseur";
            this.bPa_HC.ListView = this.browse2;
            this.bPa_HC.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPa_HC.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa_HC.Text = "P.C.F.H.T.";
            this.bPa_HC.Width = 60;
            // 
            // bPA
            // 
            this.bPA.AutoGt = true;
            this.bPA.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(a.pa,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, mo.tailleenachat)";
            this.bPA.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPA.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPA.ColForeColor = System.Drawing.Color.Black;
            this.bPA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPA.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPA.IconPackImg = null;
            this.bPA.InfoToolTip = "Prix d'achat avec coefficient";
            this.bPA.ListView = this.browse2;
            this.bPA.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPA.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPA.Text = "P.A.H.T.";
            this.bPA.Width = 60;
            // 
            // bPVA
            // 
            this.bPVA.AutoGt = true;
            this.bPVA.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(a.pva,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer)";
            this.bPVA.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPVA.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVA.ColForeColor = System.Drawing.Color.Black;
            this.bPVA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPVA.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPVA.IconPackImg = null;
            this.bPVA.ListView = this.browse2;
            this.bPVA.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPVA.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVA.Text = "P.V. TTC";
            this.bPVA.Width = 60;
            // 
            // bPVB
            // 
            this.bPVB.AutoGt = true;
            this.bPVB.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(a.pvb,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer)";
            this.bPVB.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPVB.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVB.ColForeColor = System.Drawing.Color.Black;
            this.bPVB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVB.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPVB.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPVB.IconPackImg = null;
            this.bPVB.ListView = this.browse2;
            this.bPVB.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPVB.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVB.Width = 60;
            // 
            // bPVC
            // 
            this.bPVC.AutoGt = true;
            this.bPVC.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(a.pvc,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer)";
            this.bPVC.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPVC.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVC.ColForeColor = System.Drawing.Color.Black;
            this.bPVC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPVC.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPVC.IconPackImg = null;
            this.bPVC.ListView = this.browse2;
            this.bPVC.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPVC.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVC.Width = 60;
            // 
            // bPVD
            // 
            this.bPVD.AutoGt = true;
            this.bPVD.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(a.pvd,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer)";
            this.bPVD.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPVD.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVD.ColForeColor = System.Drawing.Color.Black;
            this.bPVD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVD.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPVD.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPVD.IconPackImg = null;
            this.bPVD.ListView = this.browse2;
            this.bPVD.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPVD.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVD.Width = 60;
            // 
            // bPVE
            // 
            this.bPVE.AutoGt = true;
            this.bPVE.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(a.pve,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer)";
            this.bPVE.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPVE.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVE.ColForeColor = System.Drawing.Color.Black;
            this.bPVE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPVE.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPVE.IconPackImg = null;
            this.bPVE.ListView = this.browse2;
            this.bPVE.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPVE.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVE.Width = 60;
            // 
            // bPVF
            // 
            this.bPVF.AutoGt = true;
            this.bPVF.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(a.pvf,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer)";
            this.bPVF.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPVF.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVF.ColForeColor = System.Drawing.Color.Black;
            this.bPVF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVF.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPVF.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPVF.IconPackImg = null;
            this.bPVF.ListView = this.browse2;
            this.bPVF.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPVF.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVF.Width = 60;
            // 
            // bPVS
            // 
            this.bPVS.AutoGt = true;
            this.bPVS.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(COALESCE(es.pvs, 0),0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer)  AS pvs";
            this.bPVS.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPVS.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVS.ColForeColor = System.Drawing.Color.Black;
            this.bPVS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVS.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPVS.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPVS.IconPackImg = null;
            this.bPVS.InfoToolTip = "Prix de vente soldé en cours";
            this.bPVS.ListView = this.browse2;
            this.bPVS.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPVS.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVS.Text = "P.V. soldé";
            this.bPVS.Width = 70;
            // 
            // bPVP
            // 
            this.bPVP.AutoGt = true;
            this.bPVP.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVP.ColForeColor = System.Drawing.Color.Black;
            this.bPVP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPVP.IconPackImg = null;
            this.bPVP.InfoToolTip = "Prix de vente promotionnel en cours";
            this.bPVP.ListView = this.browse2;
            this.bPVP.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPVP.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVP.Text = "P.V. Promotionnel";
            this.bPVP.Width = 70;
            // 
            // bPAMP
            // 
            this.bPAMP.AutoGt = true;
            this.bPAMP.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(a.pamp,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, mo.tailleenachat)";
            this.bPAMP.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPAMP.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPAMP.ColForeColor = System.Drawing.Color.Black;
            this.bPAMP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPAMP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPAMP.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPAMP.IconPackImg = null;
            this.bPAMP.ListView = this.browse2;
            this.bPAMP.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPAMP.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPAMP.Text = "PAMP";
            this.bPAMP.Width = 60;
            // 
            // bPre_pa
            // 
            this.bPre_pa.AutoGt = true;
            this.bPre_pa.ChampSQL = resources.GetString("bPre_pa.ChampSQL");
            this.bPre_pa.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPre_pa.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPre_pa.ColForeColor = System.Drawing.Color.Black;
            this.bPre_pa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPre_pa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPre_pa.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPre_pa.IconPackImg = null;
            this.bPre_pa.ListView = this.browse2;
            this.bPre_pa.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPre_pa.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPre_pa.Text = "Premier PA";
            this.bPre_pa.Width = 75;
            // 
            // bPre_Pa2
            // 
            this.bPre_Pa2.AutoGt = true;
            this.bPre_Pa2.ChampSQL = resources.GetString("bPre_Pa2.ChampSQL");
            this.bPre_Pa2.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPre_Pa2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPre_Pa2.ColForeColor = System.Drawing.Color.Black;
            this.bPre_Pa2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPre_Pa2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPre_Pa2.FormatChamp = RepCommon.ColumnCasing.PrixMonnaie;
            this.bPre_Pa2.IconPackImg = null;
            this.bPre_Pa2.InfoToolTip = "Premier prix d'achat en monnaie d'achat";
            this.bPre_Pa2.ListView = this.browse2;
            this.bPre_Pa2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPre_Pa2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPre_Pa2.Text = "Premier prix d'achat";
            this.bPre_Pa2.Width = 90;
            // 
            // bPa2
            // 
            this.bPa2.AutoGt = true;
            this.bPa2.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(COALESCE(pa.pa_hc, 0),0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, mo.tailleenachat), MIN(COALESCE(mo1.symbole , '')) OVER(PARTITION BY l.ordre)";
            this.bPa2.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPa2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa2.ColForeColor = System.Drawing.Color.Black;
            this.bPa2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPa2.FormatChamp = RepCommon.ColumnCasing.PrixMonnaie;
            this.bPa2.IconPackImg = null;
            this.bPa2.InfoToolTip = "Prix d'achat en cours en monnaie d'achat";
            this.bPa2.ListView = this.browse2;
            this.bPa2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPa2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa2.Text = "Prix d'achat en cours";
            this.bPa2.Width = 90;
            // 
            // bPamp2
            // 
            this.bPamp2.AutoGt = true;
            this.bPamp2.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(COALESCE(pa.pamp, 0),0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, mo.tailleenachat), MIN(COALESCE(mo1.symbole , '')) OVER(PARTITION BY l.ordre)";
            this.bPamp2.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPamp2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPamp2.ColForeColor = System.Drawing.Color.Black;
            this.bPamp2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPamp2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPamp2.FormatChamp = RepCommon.ColumnCasing.PrixMonnaie;
            this.bPamp2.IconPackImg = null;
            this.bPamp2.InfoToolTip = "Prix d'achat moyen pondéré H.T. Calcul sur le prix d'achat hors coefficient de la monnaie d'achat";
            this.bPamp2.ListView = this.browse2;
            this.bPamp2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPamp2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPamp2.Text = "PA.Moy";
            this.bPamp2.Width = 90;
            // 
            // bDateDispo
            // 
            this.bDateDispo.AutoGt = true;
            this.bDateDispo.ChampSQL = "dp.date_dispo";
            this.bDateDispo.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateDispo.ColForeColor = System.Drawing.Color.Black;
            this.bDateDispo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateDispo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateDispo.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bDateDispo.IconPackImg = null;
            this.bDateDispo.InfoToolTip = "Date de disponibilité des pièces chez le fournisseur ";
            this.bDateDispo.ListView = this.browse2;
            this.bDateDispo.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateDispo.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateDispo.Text = "Disponibilité";
            this.bDateDispo.Width = 60;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.White;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.EcritureStyleDefaut = false;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = System.Drawing.Color.Brown;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.EcritureStyleDefaut = false;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.Color.Coral;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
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
            this.bStyle3.ImageIndex = 0;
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
            this.bStyle4.ImageIndex = 1;
            this.bStyle4.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle4.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle4.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle5
            // 
            this.bStyle5.BackColor = System.Drawing.Color.White;
            this.bStyle5.CadreColor = System.Drawing.Color.Black;
            this.bStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle5.IconPackImg = null;
            this.bStyle5.IconSize = 32;
            this.bStyle5.ImageIndex = 2;
            this.bStyle5.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle5.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle5.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle6
            // 
            this.bStyle6.BackColor = System.Drawing.Color.White;
            this.bStyle6.CadreColor = System.Drawing.Color.Black;
            this.bStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle6.IconPackImg = null;
            this.bStyle6.IconSize = 32;
            this.bStyle6.ImageIndex = 3;
            this.bStyle6.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle6.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle6.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle7
            // 
            this.bStyle7.BackColor = System.Drawing.Color.White;
            this.bStyle7.CadreColor = System.Drawing.Color.Black;
            this.bStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle7.IconPackImg = null;
            this.bStyle7.IconSize = 32;
            this.bStyle7.ImageIndex = 4;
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
            this.bStyle8.ImageIndex = 5;
            this.bStyle8.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle8.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle8.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vPanel1
            // 
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(819, 35);
            this.vPanel1.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // vPanel2
            // 
            this.vPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel2.Controls.Add(this.monnaiesAchat1);
            this.vPanel2.Controls.Add(this.vButtonEtq);
            this.vPanel2.Controls.Add(this.browse2);
            this.vPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanel2.Location = new System.Drawing.Point(0, 35);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new System.Drawing.Size(819, 194);
            this.vPanel2.TabIndex = 5;
            this.vToolTip.SetToolTip(this.vPanel2, "");
            // 
            // monnaiesAchat1
            // 
            this.monnaiesAchat1.BackColor = System.Drawing.SystemColors.Control;
            this.monnaiesAchat1.Check = false;
            this.monnaiesAchat1.Choix = "";
            this.monnaiesAchat1.Location = new System.Drawing.Point(311, 3);
            this.monnaiesAchat1.Name = "monnaiesAchat1";
            this.monnaiesAchat1.Size = new System.Drawing.Size(305, 21);
            this.monnaiesAchat1.TabIndex = 6;
            this.vToolTip.SetToolTip(this.monnaiesAchat1, "");
            this.monnaiesAchat1.EvChangement += new System.EventHandler(this.monnaiesAchat1_EvChangement);
            // 
            // vButtonEtq
            // 
            this.vButtonEtq.BackColor = System.Drawing.SystemColors.Control;
            this.vButtonEtq.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vButtonEtq.IconSize = 32;
            this.vButtonEtq.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonEtq.ImageFromIconPack = "imprimer";
            this.vButtonEtq.Location = new System.Drawing.Point(622, 4);
            this.vButtonEtq.MultiLineLabel = true;
            this.vButtonEtq.Name = "vButtonEtq";
            this.vButtonEtq.Size = new System.Drawing.Size(82, 20);
            this.vButtonEtq.TabIndex = 5;
            this.vButtonEtq.Text = "Etiquette";
            this.vToolTip.SetToolTip(this.vButtonEtq, "");
            this.vButtonEtq.UseVisualStyleBackColor = false;
            this.vButtonEtq.Click += new System.EventHandler(this.vButton2_Click);
            // 
            // bPVAHT
            // 
            this.bPVAHT.AutoGt = true;
            this.bPVAHT.ChampSQL = "qteachat(mo.unite, AVG(NULLIF(a.pvaht,0)) OVER(PARTITION BY l.ordre), mo.tailleenvente, unitepv(mo.unite) :: integer)";
            this.bPVAHT.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPVAHT.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVAHT.ColForeColor = System.Drawing.Color.Black;
            this.bPVAHT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVAHT.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPVAHT.FormatChamp = RepCommon.ColumnCasing.Prix;
            this.bPVAHT.IconPackImg = null;
            this.bPVAHT.InfoToolTip = "Cette information n'est pas toujours renseignée ";
            this.bPVAHT.ListView = this.browse2;
            this.bPVAHT.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPVAHT.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPVAHT.Text = "P.V. HT";
            this.bPVAHT.Width = 60;
            // 
            // CodeArticle
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vPanel2);
            this.Controls.Add(this.vPanel1);
            this.FormHeight = 300;
            this.FormMinimumSize = new System.Drawing.Size(800, 229);
            this.FormSize = new System.Drawing.Size(800, 229);
            this.FormWidth = 750;
            this.Name = "CodeArticle";
            this.NomDeSauveGarde = "";
            this.Size = new System.Drawing.Size(819, 229);
            this.Titre = "Code article";
            this.vToolTip.SetToolTip(this, "");
            this.EventEncrage += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.CodeArticle_EventEncrage);
            this.EventFlottant += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.CodeArticle_EventFlottant);
            this.vPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Browse.BrowseColumnHeader bTaille;
        private Browse.BrowseColumnHeader bStock;
        private Browse.BrowseColumnHeader bPA;
        private Browse.BrowseColumnHeader bPVA;
        private Browse.BrowseColumnHeader bPVS;
        private Browse.BrowseColumnHeader bPAMP;
        private Browse.BrowseColumnHeader bPre_pa;
        private Listes.BStyle bStyle1;
        private Listes.BStyle bStyle2;
        private Browse.BrowseColumnHeader bCode;
        private VegaControl.VPanel vPanel1;
        private VegaControl.VPanel vPanel2;
        private VegaControl.VButton vButtonEtq;
        private Browse.BrowseColumnHeader bPa_HC;
        private MonnaiesAchat monnaiesAchat1;
        private Browse.BrowseColumnHeader bPre_Pa2;
        private Browse.BrowseColumnHeader bPa2;
        private Browse.BrowseColumnHeader bPamp2;
        private Browse.Browse browse2;
        private Browse.BrowseColumnHeader bPVB;
        private Browse.BrowseColumnHeader bPVC;
        private Browse.BrowseColumnHeader bPVD;
        private Browse.BrowseColumnHeader bPVE;
        private Browse.BrowseColumnHeader bPVF;
        private Browse.BrowseColumnHeader bPVP;
        private System.Windows.Forms.ImageList imageList;
        private Listes.BStyle bStyle3;
        private Listes.BStyle bStyle4;
        private Listes.BStyle bStyle5;
        private Listes.BStyle bStyle6;
        private Listes.BStyle bStyle7;
        private Browse.BrowseColumnHeader bDateDispo;
        private Listes.BStyle bStyle8;
        private Browse.BrowseColumnHeader bPVAHT;
    }
}
