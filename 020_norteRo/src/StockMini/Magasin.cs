/*
 * Describes a shop by its number, display order, code and labels, with two priority and
 * active-flag pairs suffixed E and R. Each pair also has readonly _Orig copies of the values it
 * was built with. SortByPrioriteE and SortByPrioriteR order shops by ascending priority of one
 * pair, then by ascending OrderMagasin. Fields marked XmlIgnore, such as the labels, the city and
 * the _Orig copies, are left out of XML serialization. The number, code, display order, priorities
 * and active flags carry no such mark.
 */
using System;
using System.Xml.Serialization;

namespace norteRo.StockMini
{
    /// <summary>
    /// Magasin classe très simple correspondant a une ligne du devident les magasins en deux partie (source et cible)
    /// </summary>

    public class Magasin
    {
        public string No_Magasin;
        public int OrderMagasin;
        public string Code_Magasin;

        [NonSerialized]
        [XmlIgnore]
        public string Libelle;

        [NonSerialized]
        [XmlIgnore]
        public string Libelle_Societe;

        [NonSerialized]
        [XmlIgnore]
        public string Ville;

        [NonSerialized]
        [XmlIgnore]
        public string No_PrioMag;

        /// <summary>
        /// PrioriteE with ActifE, and PrioriteR with ActifR, form the two independent pairs; each
        /// has its own sort method below.
        /// </summary>
        public int PrioriteE;
        public int PrioriteR;

        [NonSerialized]
        [XmlIgnore]
        public readonly int PrioriteE_Orig;

        [NonSerialized]
        [XmlIgnore]
        public readonly int PrioriteR_Orig;

        public bool ActifE;
        public bool ActifR;

        [NonSerialized]
        [XmlIgnore]
        public readonly bool ActifE_Orig;

        [NonSerialized]
        [XmlIgnore]
        public readonly bool ActifR_Orig;

        /// <summary>
        /// retourne les éléments d'affichage du magasin : ordre, code, libellé, ville et société
        /// </summary>
        public object[] FormattedName
        {
            get
            {
                return new object[] { OrderMagasin, Code_Magasin, Libelle, Ville, Libelle_Societe };
            }
        }

        /// <summary>
        /// Returns Libelle, which is null for a shop built with the parameterless constructor.
        /// </summary>
        public override string ToString()
        {
            return Libelle;
        }

        /// <summary>
        /// Sorts by ascending PrioriteE, with equal priorities falling back to ascending
        /// OrderMagasin. For example, (priority 1, order 5) sorts before (2, 1), and (2, 3) before
        /// (2, 5).
        /// </summary>
        public static int SortByPrioriteE(Magasin x, Magasin y)
        {
            if (x.PrioriteE != y.PrioriteE)
            {
                if (x.PrioriteE < y.PrioriteE) return -1;
                if (x.PrioriteE > y.PrioriteE) return 1;
                return 0;
            }
            if (Convert.ToInt32(x.OrderMagasin) < Convert.ToInt32(y.OrderMagasin)) return -1;
            if (Convert.ToInt32(x.OrderMagasin) > Convert.ToInt32(y.OrderMagasin)) return 1;
            return 0;
        }

        /// <summary>
        /// Sorts by ascending PrioriteR, then by ascending OrderMagasin, in the same way as
        /// SortByPrioriteE.
        /// </summary>
        public static int SortByPrioriteR(Magasin x, Magasin y)
        {
            if (x.PrioriteR != y.PrioriteR)
            {
                if (x.PrioriteR < y.PrioriteR) return -1;
                if (x.PrioriteR > y.PrioriteR) return 1;
                return 0;
            }
            if (Convert.ToInt32(x.OrderMagasin) < Convert.ToInt32(y.OrderMagasin)) return -1;
            if (Convert.ToInt32(x.OrderMagasin) > Convert.ToInt32(y.OrderMagasin)) return 1;
            return 0;
        }

        public Magasin()
        {
        }

        /// <summary>
        /// The short constructor leaves priorities at 0, active flags false and every _Orig copy at
        /// its default.
        /// </summary>
        public Magasin(string no_magasin, int OrderMagasin, string code_magasin, string libelle, string societe, string ville)
        {
            No_Magasin = no_magasin;
            this.OrderMagasin = OrderMagasin;
            Code_Magasin = code_magasin;
            Libelle = libelle;
            Libelle_Societe = societe;
            Ville = ville;
        }

        /// <summary>
        /// The full constructor also copies each priority and active flag into its readonly _Orig
        /// field, which cannot change afterwards.
        /// </summary>
        public Magasin(string no_magasin, int OrderMagasin, string code_magasin, string libelle, string societe, string ville, string no_prio_mag, int prioE, int prioR, bool ActifE, bool ActifR)
        {
            No_Magasin = no_magasin;
            this.OrderMagasin = OrderMagasin;
            Code_Magasin = code_magasin;
            Libelle = libelle;
            Libelle_Societe = societe;
            Ville = ville;
            No_PrioMag = no_prio_mag;
            PrioriteE = prioE;
            PrioriteE_Orig = prioE;
            PrioriteR = prioR;
            PrioriteR_Orig = prioR;
            this.ActifE = ActifE;
            this.ActifR = ActifR;
            ActifE_Orig = ActifE;
            ActifR_Orig = ActifR;
        }
    }
}
