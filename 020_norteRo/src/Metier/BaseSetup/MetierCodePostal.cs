/*
 * Each instance holds one row of the code_postal table through the single handle built in
 * NewClass, and every getter and setter reads or writes one named column through it. Text setters
 * trim and lower-case their input, while latitude and longitude accept only a boxed decimal or
 * null. LoadFromCodePostal creates an object and loads one row by its number. ListCheckData then
 * turns missing or out-of-range values into numbered error codes. Every accessor depends on
 * NewClass having run first, because it is the only place _CodePostal is assigned.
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
    public class MetierCodePostal : CMetier
    {
        /// <summary>
        /// Handle on the one code_postal row, which stays null until NewClass assigns it.
        /// </summary>
        TClassTable _CodePostal;
        public MetierCodePostal()
            : base()
        {
            this.TransactionClient = false;
            this.RepPriorities = RepPriorities.Admins;
        }

        //Révéler nos tables de gestion
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // Ref_CodePostal supplies the table name and its construction hook, and the returned
            // array makes this the object's only managed table.
            _CodePostal = new TClassTable(Parent, new Ref_CodePostal(),ContexteCMetier);
            return new TClassTable[] { _CodePostal };
        }

        public bool GetCodePostalBureau()
        {
            // Unboxing to bool throws if the column is null, so this is only usable once bureau
            // has a value.
            return (bool)_CodePostal["bureau"];
        }
        public string GetCodePostalLieudit()
        {
            return (string)_CodePostal["lieudit"];
        }
        public Object GetCodePostalLatitude()
        {
            // Returned as Object so that null survives; ListCheckData checks IsLatitude before it
            // casts to decimal.
            return _CodePostal["lat"];
        }
        public Object GetCodePostalLongitude()
        {
            return _CodePostal["lng"];
        }
        public string GetCodePostalCodePostal()
        {
            return (string)_CodePostal["code_poste"];
        }
        public string GetCodePostalVille()
        {
            return (string)_CodePostal["ville"];
        }
        public long GetCodePostalNoPays()
        {
            // Unboxing to long throws on null, which is why ListCheckData tests the raw column
            // before calling this.
            return (long)_CodePostal["no_pays"];
        }

        public void SetCodePostalBureau(bool Bureau)
        {
            _CodePostal["bureau"] = Bureau;
        }
        public void SetCodePostalLieudit(string Lieudit)
        {
            // For example, " Le Bourg " is stored as "le bourg"; a null argument throws before
            // anything is written.
            _CodePostal["lieudit"] = Lieudit.Trim().ToLower();
        }
        public void SetCodePostalLongitude(Object Longitude)
        {
            // Only a boxed decimal passes, so a double such as 45.2 is rejected and callers must
            // pass 45.2m; any other type throws and leaves the column unchanged.
            if (Longitude == null || Longitude is decimal)
                _CodePostal["lng"] = Longitude;
            else
                throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de Longitude ne peut être qu'un decimal ou null"));
        }

        public void SetCodePostalLatitude(Object Latitude)
        {
            if (Latitude == null || Latitude is decimal)
                _CodePostal["lat"] = Latitude;
            else
                throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de Latitude ne peut être qu'un decimal ou null"));
        }

        public void SetCodePostalCodePostal(string Code_Postal)
        {
            _CodePostal["code_poste"] = Code_Postal.Trim().ToLower();
        }
        public void SetCodePostalVille(string Ville)
        {
            _CodePostal["ville"] = Ville.Trim().ToLower();
        }
        /// <summary>
        /// Called with no argument, this stores the default country number written in the
        /// signature.
        /// </summary>
        public void SetCodePostalNoPays(long No_Pays = 1949696)
        {
            _CodePostal["no_pays"] = No_Pays;
        }

        public Boolean IsLatitude()
        {
            // A null column means no coordinate, and ListCheckData then skips the range test.
            return _CodePostal["lat"] != null;
        }
        public Boolean IsLongitude()
        {
            return _CodePostal["lng"] != null;
        }


        //Charger une Code Postal à partir de la base.C'est LA méthode à appeler pour charger une Code Postal.
        public static MetierCodePostal LoadFromCodePostal(ContexteMetier Contexte, String No_Code_Postal)
        {
            var aMetierCodePostal = new MetierCodePostal();
            long aNo_Code_Postal;
            // TryParse leaves the number at 0 when the text is not a whole number, so "abc" loads
            // with no_code_postal = 0.
            long.TryParse(No_Code_Postal, out aNo_Code_Postal);
            // The parsed long, not the caller's text, is formatted into the filter, so only digits
            // reach the where clause.
            aMetierCodePostal.Load(Contexte,
                                new ChampWhere("code_postal", String.Format("code_postal.no_code_postal = {0}", aNo_Code_Postal)));
            return aMetierCodePostal;
        }

        [ErreurAttribut(@"1 : Ville non défini
                         2 : Code postal non défini
                         3 : Pays non défini
                         4 : Latitude non compris entre -90° et + 90°
                         5 : Longitude non compris entre -180° et + 180°")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            var LstErreur = new List<int>();
            // Comparing a null string to "" returns false without throwing, so both tests are safe
            // in this order.
            if (GetCodePostalVille()  == "" || GetCodePostalVille() == null)
                LstErreur.Add(1);
            if ( GetCodePostalCodePostal() == "" || GetCodePostalCodePostal() == null)
                LstErreur.Add(2);
            // A null or zero no_pays is reported as missing.
            if (_CodePostal["no_pays"] == null || GetCodePostalNoPays() == 0)
                LstErreur.Add(3);
            // The bounds are inclusive: -90 and 90 pass, 90.5 adds code 4, and a null latitude
            // adds nothing.
            if (IsLatitude() && ((decimal)GetCodePostalLatitude() < -90 || (decimal)GetCodePostalLatitude() > 90))
                LstErreur.Add(4);
            if (IsLongitude() && ((decimal)GetCodePostalLongitude() < -180 || (decimal)GetCodePostalLongitude() > 180))
                LstErreur.Add(5);
            return LstErreur;
        }

        /// <summary>
        /// Définition de la table code_postal
        /// </summary>
        private class Ref_CodePostal : TRefTable
        {
            public Ref_CodePostal()
                : base("code_postal")
            {
                //Définition de la structure de "code_postal"
                EvConstruction += delegate (Object sender, EventArgsConstruction e)
                {
                    // Runs each time the row structure is built and forces the quarantaine column
                    // to TypeRW.Read.
                    e.Parent.Comportement.Force(TypeRW.Read, new String[]{"quarantaine"});
                };
            }
        }
    }
}
