/*
 * Holds the settings of a scheduled export as public fields, each with a default, and gets XML
 * serialization from its SerializableXml base. Two nested entry types, DonneParMagasin and
 * DonneParMarque, are kept in lists on the main object, and every entry carries its own Actif
 * flag.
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
    public class CronArgsExportEDI : SerializableXml<CronArgsExportEDI>
    {
        public ExportationEDI.TypeExportEdit TypeExportEdit;
        public int XJouDebut = 0;
        public VNWURL URL = new VNWURL();
        public bool MessageEdi = false;
        public string IdentificationDeLEmetteur = "";
        public string IdentificationDuDestinataire = "";
        public string No_Fournisseur = "";
        public string EmailAddress = "";
        public string EmailSubject = "";
        public string Date = "<date>";
        public bool RetourAlaLigne = true;
        /// <summary>
        /// Both lists start empty rather than null on a new instance, so they can be walked without
        /// a null check.
        /// </summary>
        public List<DonneParMagasin> Magasins = new List<DonneParMagasin>();
        public List<DonneParMarque> Marques = new List<DonneParMarque>();

        public class DonneParMagasin
        {
            public bool Actif = false;
            public string No_Magasin = "";
            /// <summary>
            /// Unlike the other string fields, this one defaults to a single space.
            /// </summary>
            public string IdentificationDuMagasin = " ";
            public string CodeInterne_API = "";
            public string CodeArticle_ZZZ = "";
            public string CodeVte_FG = "";
            public string Code_X47 = "";
        }
        public class DonneParMarque
        {
            public bool Actif = false;
            public string No_Marque = "";
            public string IdentificationDuFournisseur = "";
        }
    }
}
