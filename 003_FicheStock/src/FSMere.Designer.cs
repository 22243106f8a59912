namespace FicheStock
{
    partial class FSMere
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Browse.Browse browse1;
        private Browse.BrowseColumnHeader bModele, bRfs, bMarque, bModLib, bCritLib, bCollect, bSaison, bDateLiv, bCategorie1, bCategorie2, bCategorie3,
            bCategorie4, bTagStock, bTagCde, bTagSTM, bDatedebliv, bMetrique, bEnAchat, bEnVente, bCodeRef;

        private SqlPhotosCollection.MiniPhoto.DiaporamaModele Diaporama1;
        private VegaControl.Templates.VButtonTemplate vfermer, vButtonTemplateSupp, vButtonTemplateModif, vButtonTemplateCreate;
        private VegaControl.VSplitContainer vSplitContainerHautBas;
        private VegaControl.VSplitContainer vSplitContainerGchDroit;
        private VegaControl.Templates.VButtonTemplate vButtonSelect;
        private LectureCodeBarres.ControlCode vTextBoxCB;
        private LienSGBDM.UIs.FileSchema fcode;
        private VegaControl.VCheckBox vCheckPhoto;
        private System.Windows.Forms.ImageList imageList1;
        private Listes.BStyle bSNormal;
        private Listes.BStyle bSlot;
        private Listes.BStyle bSService;
        private Listes.BStyle bSRouge;
        private Listes.BStyle bSVert;
        private Listes.BStyle bSJaune;
        private Listes.BStyle bSBleu;
        private Listes.BStyle bSVide;
        private TabFicheStock tabFicheStock1;
    }
}
