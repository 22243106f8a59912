/*
 * Serialisable settings for preparing an inventory: number, date, label, quantity and per-shop
 * flags, XML filter and state. An empty NoInvent makes the preparation task create a new
 * inventory. The constructor dates the inventory to yesterday and names it after yesterday's long
 * date.
 */
using piu_Systeme.Utilitaire;
using RepCommon;
using RepGestionBase;
using System;
using System.ComponentModel.Design;
using TemplateObjet;

namespace norteRo.Utilitaire.Inventaires
{
    public class Inventaire : SerializableXml<Inventaire>
    {
        public string NoInvent;
        public DateTime Date;
        public string Name;
        public bool KeepQty;
        public bool UnInvParMagasin;
        public string XMLFilter;
        public InventaireStates State;

        public bool HaveBeenModified = false;

        public Inventaire()
        {
            NoInvent = "";
            DateTime d = DateTime.Now;
            // The time of day is dropped before subtracting a day, so Date is midnight at the
            // start of yesterday.
            d = new DateTime(d.Year, d.Month, d.Day);
            d = d.AddDays(-1); // On mettait l'invent au jour d'hier
            Date = d;
            Name = LoadResources.LoadPack.StringFormat("Inventaire du {0}", (DateTime.Now.AddDays(-1)).ToLongDateString());
            XMLFilter = "";
        }
    }
}
