// Plain stand-in for the product's licence library (not in this repository): there is no licence, always (no option, no token, no store).
using System;
using System.Collections.Generic;

namespace IOLicence
{
    /// <summary>
    /// Droits : les bits bas sont les opérations d'une liste (lire, ajouter, modifier, supprimer...), combinables ;
    /// chaque droit nommé au-dessus vaut un multiple de 65536.
    /// </summary>
    [Flags]
    public enum CSTRights : long
    {
        Null = 0, NULL = Null,
        Read = 1, Consulter = Read, CConsultation = Read, Select = Read, SelectOk = Read,
        Add = 2, Ajout = Add, Create = Add, CCreation = Add, AddOk = Add,
        Modify = 4, Modification = Modify, CModification = Modify, Udpdate = Modify, ModifOk = Modify, Write = Modify,
        Delete = 8, Suppression = Delete, CSuppression = Delete, DelOk = Delete,
        AutoExec = 16, CListe = 32, CEditionDispatcher = 64, ReadOnly = 128, READ_ONLY = ReadOnly,
        FULLPERM = Read | Add | Modify | Delete | AutoExec | CListe | CEditionDispatcher, Tous = FULLPERM,
        ARTICLE_CREER = 1 << 16,
        AccesListeNoEditGenerale = 2 << 16,
        AccesRemiseBanque = 3 << 16,
        AccessPaFiche = 4 << 16,
        Article = 5 << 16,
        BS_StockIdeal = 6 << 16,
        CAISSE_REGMVTCaisse2 = 7 << 16,
        CBaseSQL = 8 << 16,
        CONFIGREPLICATION = 9 << 16,
        ConsultRecettes = 10 << 16,
        DEFECTUEUX_SCRIPT = 11 << 16,
        DROIT_INTERNET_COMMANDE_CNX_FULL = 12 << 16,
        DROIT_INTERNET_CONFIG_MAJ_FULL = 13 << 16,
        DROIT_INTERNET_STOCK_CNX_READONLY = 14 << 16,
        DROIT_INTERNET_STOCK_MAJ_FULL = 15 << 16,
        DROIT_STRUCTURE_CAN_HANDLE = 16 << 16,
        Entrer_CHGPRIXBAR = 17 << 16,
        Entrer_RECBAR = 18 << 16,
        Entrer_RETBAR = 19 << 16,
        FICHESTOCK = 20 << 16,
        FORCEACCESSFICHIER = 21 << 16,
        GEOLOCALISATION = 22 << 16,
        GestionProfil = 23 << 16,
        Gestion_des_fichiers_clients_yc_proforma_et_factures = 24 << 16,
        ICalSoupeAuxChoux = 25 << 16,
        IcatalLok = 26 << 16,
        Inventaire_Command = 27 << 16,
        LecteurTableur = 28 << 16,
        ListeRemisesBanque = 29 << 16,
        LoadRightsForm = 30 << 16,
        MAILING_AUTO = 31 << 16,
        MANAGEREPLICATION = 32 << 16,
        Macro_HistoriqueGeneraux = 33 << 16,
        MagasinEtiquettesSolde = 34 << 16,
        MagasinGestionSolde = 35 << 16,
        Module_CalculPrixEtTechnique = 36 << 16,
        Mouvement = 37 << 16,
        PREPA_INVENTAIRE = 38 << 16,
        PackPlus_GestionAchatsDirects = 39 << 16,
        PromosTyped = 40 << 16,
        PromostypeSupp = 41 << 16,
        REPORTINGS_STOCK_MAJ_VERS = 42 << 16,
        RIGHTS_EXPORT = 43 << 16,
        RTTModif = 44 << 16,
        RTTNouv = 45 << 16,
        RemiseEnBanque = 46 << 16,
        Right_Admin_System = 47 << 16,
        Right_Login = 48 << 16,
        STOCK_AnalysesOnly = 49 << 16,
        STOCK_Analyses_Stocks = 50 << 16,
        STOCK_AnodinOnly = 51 << 16,
        STOCK_EditionsPhotos = 52 << 16,
        STOCK_Photos = 53 << 16,
        Stock = 54 << 16,
        Tormelia = 55 << 16,
        ToucheTactil = 56 << 16,
        UnloadRightsForm = 57 << 16,
        mistochemetiq = 58 << 16,
        rCreationAnalyse = 59 << 16,
        rTransfert = 60 << 16,
        tarifsConditionnels = 61 << 16,
        tarifsConditionnelsSupp = 62 << 16,
        volcheminforme = 63 << 16,
        /// <summary>Droits précis d'un droit (CSTRights.Article.COMC, CSTRights.Mouvement.Gms.GereDroitMagasin : voir From003).</summary>
        Article_COMC = 64 << 16,
        Mouvement_Gms = 65 << 16,
        Mouvement_Gms_GereDroitMagasin = 66 << 16,
        Stock_Modification_MODIFICATION_DIAPORAMA_DU_MODELE = 67 << 16,
    }

    /// <summary>Licence du serveur : aucune (pas d'identifiant, aucun magasin autorisé).</summary>
    public partial class IOLicence
    {
        public static readonly IOLicence Aucune = new IOLicence();

        /// <summary>Identifiant de la licence : vide, aucune licence.</summary>
        public string LicenceID { get { return ""; } }

        /// <summary>Nombre de magasins autorisés : aucun.</summary>
        public int Magasins { get { return 0; } }
    }

    /// <summary>Ensemble des droits d'un profil.</summary>
    public partial class Rights
    {
        private readonly HashSet<CSTRights> _Droits = new HashSet<CSTRights>();

        public Rights(params CSTRights[] Droits) { _Droits.UnionWith(Droits); }

        public void Add(CSTRights Droit) { _Droits.Add(Droit); }

        public bool ContainsAll(params CSTRights[] Droits)
        {
            foreach (CSTRights D in Droits) if (!_Droits.Contains(D)) return false;
            return true;
        }
    }
}
