/*
 * Holds a supplier with its number, name, priority, active flag and franco amount, plus readonly
 * copies of the priority and active flag it was built with. Fields marked XmlIgnore are left out
 * of XML serialization. SortByPriorite is a comparison for ordering suppliers by priority, then by
 * name. The parameterless constructor leaves every field at its default: a null name, priority 0,
 * false flags and Franco 0.
 */
using System;
using System.Xml.Serialization;

namespace norteRo.StockMini
{
    public class Fournisseur
    {
        public string No_Fournisseur;
        [NonSerialized]
        [XmlIgnore]
        public string Nom;
        [NonSerialized]
        [XmlIgnore]
        public string No_PrioFourn;
        /// <summary>
        /// Priorite and Actif can change after construction, while Priorite_Orig and Actif_Orig
        /// keep the constructor arguments; readonly fields can only be set in a constructor.
        /// </summary>
        public int Priorite;
        [NonSerialized]
        [XmlIgnore]
        public readonly int Priorite_Orig;
        public bool Actif;
        [NonSerialized]
        [XmlIgnore]
        public readonly bool Actif_Orig;
        public readonly decimal Franco;

        /// <summary>
        /// Lower priority first, except that priority 0 never wins the "smaller" test. Ties go by
        /// name, ignoring case. Priority 0 sorts after every non-zero priority.
        /// </summary>
        public static int SortByPriorite(Fournisseur x, Fournisseur y)
        {
            if (x.Priorite != y.Priorite)
            {
                // Example: x=2 and y=0 return -1 through the y==0 test; x=0 and y=3 fail both
                // parts here and return 1 on the next line.
                if (x.Priorite < y.Priorite && x.Priorite != 0 || y.Priorite == 0) return -1;
                if (x.Priorite > y.Priorite || x.Priorite == 0) return 1;
            }
            // When priorities are equal, including both 0, the names decide, compared without
            // regard to case.
            if (String.Compare(x.Nom, y.Nom, true) < 0) return -1;
            else if (String.Compare(x.Nom, y.Nom, true) > 0) return 1;
            else return 0;
        }

        public Fournisseur()
        {
        }

        public Fournisseur(string no_fournisseur, string nom, string no_prio_fourn, int priorite, bool Actif, decimal Franco)
        {
            No_Fournisseur = no_fournisseur;
            Nom = nom;
            No_PrioFourn = no_prio_fourn;
            Priorite = priorite;
            Priorite_Orig = priorite;
            Actif_Orig = Actif;
            this.Actif = Actif;
            this.Franco = Franco;
        }

        /// <summary>
        /// A minimal supplier with priority 0 and an empty name, so SortByPriorite ranks it after
        /// every supplier with a non-zero priority.
        /// </summary>
        public Fournisseur(string no_fournisseur, decimal Franco)
        {
            No_Fournisseur = no_fournisseur;
            Nom = "";
            No_PrioFourn = "";
            Priorite = 0;
            Priorite_Orig = 0;
            Actif_Orig = true;
            Actif = true;
            this.Franco = Franco;
        }
    }
}
