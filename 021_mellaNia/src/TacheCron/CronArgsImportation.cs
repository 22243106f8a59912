/*
 * Holds the settings of a scheduled import as public fields with defaults, and gets XML
 * serialization from its SerializableXml base. The nested ImportFile type pairs a TImp value with
 * a file type string, and TypeFileImport keeps a list of those next to the top-level
 * TypeImportations value.
 */
using RepGestionBase.Replication;
using TemplateObjet;
using NetworkLayer.Utilitaires;
using RepCommon;
using System.Collections.Generic;
using mellaNia.Common;
using norteRo.Metier.Mouvement;
using mellaNia.ExportationEDI;

namespace mellaNia.TacheCron
{
    public class CronArgsImportation : SerializableXml<CronArgsImportation>
    {
        public mellaNia.Common.TImp TypeImportations;
        /// <summary>
        /// URL has no initializer, so it is null on a new instance, while the list fields start
        /// empty.
        /// </summary>
        public VNWURL URL;
        public bool DeleteServeur = false;
        public string NameFiles = "";
        public List<ImportFile> TypeFileImport = new List<ImportFile>();
        public bool Archive;
        public string No_Param_Referencier = "";
        public string CheminArchive = "";
        public string No_Marque = "";
        public string No_Saison = "";
        public List<string> ListMagasin = new List<string>();
        public string No_Magasin = "";
        public string No_MagasinE = "";
        public string No_MagasinR = "";
        /// <summary>
        /// Coef_Pa defaults to 1, and TypeUniversalMvt just below defaults to FACTURE_ACHAT.
        /// </summary>
        public decimal Coef_Pa = 1;
        public TypeCde TypeCde;
        public MetierMvt.TypeUniversalMvt TypeUniversalMvt = MetierMvt.TypeUniversalMvt.FACTURE_ACHAT;
        public string No_Sous_Famille = "";
        public string No_Vendeur = "";

        public class ImportFile
        {
            public mellaNia.Common.TImp TImp;
            public string TypeFile = "";
        }
        public bool TypeMagasin = true;
        public bool NonReTelechargement = true;
        public string No_Site = "";
        public bool SansModifStock = false;
        public string No_Monnaies = "";
        public bool ForcerMonnaies = false;
        public bool Promo;
        public bool TypeInternet;
    }

}
