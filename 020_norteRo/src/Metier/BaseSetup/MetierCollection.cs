/*
 * Each instance holds one row of the collection table, with a normalised label and a start date
 * that must be a DateTime or null. LoadFromCollection loads a row by number and passes plugin
 * objects on to the base class. ListCheckData reports an empty label, a start date before 1900, or
 * a missing start date. AutoCollection is independent of any loaded row. It returns a collection
 * number, taken either from a database query or from the user's configured default, depending on a
 * user setting.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepMetier;
using LoadResources;
using RepCommon.Constantes;
using logger;

namespace norteRo.Metier.BaseSetup
{
    public class MetierCollection : CMetier
    {
        TClassTable _Collection;
        /// <summary>
        /// PluginMetiers defaults to null and is handed to the base constructor unchanged.
        /// </summary>
        public MetierCollection(List<PluginMetier> PluginMetiers=null)
            : base(PluginMetiers)
        {
            this.TransactionClient = false;
            this.RepPriorities = RepPriorities.Admins;
        }

        //Révéler nos tables de gestion
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Collection = new TClassTable(Parent, new Ref_Collection(),ContexteCMetier);
            return new TClassTable[] { _Collection };
        }


        public String GetCollectionLibelle()
        {
            return (String)_Collection["libelle"];
        }

        public Object GetCollectionDateDebut()
        {
            return _Collection["date_debut"];
        }

        public long GetCollectionNoCollection()
        {
            return (long)_Collection["no_collection"];
        }



        public void SetCollectionLibelle(String Libelle)
        {
            // For example, " Printemps " becomes "printemps"; a null label throws.
            _Collection["libelle"] = Libelle.Trim().ToLower();
        }


        public void SetCollectionDateDebut(Object DateDebut)
        {
            // Only a boxed DateTime or null is stored; a date written as a string throws and the
            // column keeps its old value.
            if (DateDebut == null || DateDebut is DateTime)
                _Collection["date_debut"] = DateDebut;
            else
                throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de date_debut ne peut être qu'un DateTime ou null"));
        }

        public bool IsDateDebut()
        {
            return (_Collection["date_debut"] != null);
        }

        //Charger une collection à partir de la base.C'est LA méthode à appeler pour charger une collection.
        public static MetierCollection LoadFromCollection(ContexteMetier Contexte, String No_Collection, List<PluginMetier> PluginMetiers)
        {
            var aMetierCollection = new MetierCollection(PluginMetiers);
            long aNo_Collection;
            // Non-numeric text parses to 0, and the load then filters on no_collection = 0.
            long.TryParse(No_Collection, out aNo_Collection);
            aMetierCollection.Load(Contexte,
                                new ChampWhere("collection", String.Format("collection.no_collection = {0}", aNo_Collection)));
            return aMetierCollection;
        }

        [ErreurAttribut(@"1 : Le libellé de la collection est vide
                         2 : Date de début inférieur à 1900 et non null
                         3 : Date de début est null. C'est possible dans la base mais cela ne doit pas le rester")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            var LstErreur = new List<int>();
            if (GetCollectionLibelle() == "" || GetCollectionLibelle() == null)
                LstErreur.Add(1);
            // The null test runs first, so the cast to DateTime never sees null.
            if (GetCollectionDateDebut() != null && (DateTime)GetCollectionDateDebut() < new DateTime(1900,01,01))
                LstErreur.Add(2);
            // A null date skips code 2 and adds code 3, so codes 2 and 3 are never reported
            // together.
            if (GetCollectionDateDebut() == null)
                LstErreur.Add(3);
            return LstErreur;
        }

        public static long AutoCollection(ContexteMetier ContexteMetier)
        {
            long aCollection = 0;
            // The AutoCollection user setting chooses between querying the database and reading a
            // configured default.
            if ( ContexteMetier.UserParams.LocalComportement.AutoCollection)
            {
                DateTime a = DateTime.Now;
                // COALESCE first takes the newest non-quarantined collection that has already
                // started, and otherwise the newest non-quarantined one of all. For example, with
                // collection 5 already started and 7 starting later, the result is 5; if only 7
                // exists, it is 7. A null result falls back to the constant.
                aCollection = (long)((long?)ContexteMetier.
                                        SQLReader("SELECT COALESCE((SELECT no_collection FROM collection WHERE date_debut <= '"
                                                    + StringSQL.FormatSQLDate(a) + "' and quarantaine = 0 ORDER BY date_debut DESC LIMIT 1), "
                                                    + "(SELECT no_collection FROM collection WHERE quarantaine = 0  ORDER BY date_debut DESC LIMIT 1))") 
                                                    ?? 16384);
            }
            else
            {
                try
                {
                    // A setting that cannot be converted makes Convert.ToInt64 throw, and the
                    // catch turns that into 0; a null setting also gives 0.
                    aCollection = Convert.ToInt64(ContexteMetier.UserParams.LocalComportement.CollectionDefaut);
                }
                catch
                {
                    aCollection = 0;
                }
            }

            return aCollection;
        }


        /// <summary>
        /// Définition de la table collection
        /// </summary>
        private class Ref_Collection : TRefTable
        {
            public Ref_Collection()
                : base("collection")
            {
                //Définition de la structure de "collection"
                EvConstruction += delegate (Object sender, EventArgsConstruction e)
                {
                    e.Parent.Comportement.Force(TypeRW.Read, new String[]{"quarantaine"});
                    // Each time the structure is built, date_debut is given today's date with the
                    // time removed, through SetLecture.
                    e.Parent.SetLecture("date_debut", DateTime.Now.Date);
                };
            }
        }
    }
}
