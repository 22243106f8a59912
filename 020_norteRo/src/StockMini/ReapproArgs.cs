/*
 * Holds the settings of one replenishment job, serialized as one XML object: the article filter,
 * supplier and store priorities, safety-stock and method choices, the options for the order-point
 * method, the sales-average options and the analysis options. The replenishment cron task passes
 * its configured instance as-is to ManageReappro as Arguments.
 */
using System;
using TemplateObjet;
using logger;

using RepGestionBase;
using RepMetier;
using Filters;

using RepCommon;

using norteRo.Metier.Mouvement;
using piu_Systeme.Utilitaire;

namespace norteRo.StockMini
{
    public class ReapproArgs : SerializableXml<ReapproArgs>
    {
        // filtres
        public string XMLFilter = "";

        // Priorités
        public string PrioritesFournisseurXml = "";
        /// <summary>
        /// Both priority forms start non-null: an empty XML string and an empty manager.
        /// </summary>
        public ManagePrioFourn PrioritesFournisseur = new ManagePrioFourn();

        public string PrioritesMagasinXML = "";
        public ManagePrioMag PrioritesMagasin = new ManagePrioMag();

        // options de stock
        public ManageReappro.StockSecu StockSecuType;
        public int StockSecuValue;

        // Méthode
        public ManageReappro.MethReappro MethodeReappro;
        public int ForcedStockMini = -1;
        public bool ForceStockMiniWhen0;
        public int ForceStockMiniInfA = -1;

        // Mode de calcul de la priorité et de la quantité
        public int ModeCalculPrioReappro;

        // Options méthode au point de commande
        public bool Franco;
        /// <summary>
        /// These date defaults are computed when the object is built, so a new instance looks back
        /// three months from its creation time.
        /// </summary>
        public DateTime DatePrevLivraison = DateTime.Now;
        public int TypePriorite = 2;

        // Options moyenne sur n ventes
        public bool Vente;
        public MetierMvt.TypeUniversalMvt TypeUniversalMvt = MetierMvt.TypeUniversalMvt.ReceptionTra;
        public DateTime DateRefVte = DateTime.Now.AddMonths(-3);
        public DateTime DateRefMvt = DateTime.Now.AddMonths(-3);
        public DateTime DateVte = DateTime.MinValue;
        public int NbVente = 1;
        public bool DepotSpecial = false;

        // Options d'analyse
        public bool Lissage = false;
        public bool SansMouvement = false;
        public bool MvtVenteUnique = false;
        public bool LissageStockMini = false;

        // dépunificaiton
        public bool ClotureAuto = true;
        public bool AppAutreMagasin = false;
    }
}
