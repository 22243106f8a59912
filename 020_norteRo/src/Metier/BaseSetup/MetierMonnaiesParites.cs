/*
 * Wraps one row of the parites table: a currency number, a parity value, a validity date and a
 * flag whose bit 0 marks multi-parity, plus a view of the linked monnaies row for its name and
 * symbol. After each save, it logs the old and new values of date_validite, no_monnaies, parite
 * and flag as tab-separated text. The conversion methods move amounts between this currency and
 * the base: ToNormal converts to the base, ToDevise converts from it, and ToConvert chains another
 * parity's ToNormal with this one's ToDevise. The nested Parite class holds two parity objects and
 * a default rounding, and converts prices in either direction, treating a null second parity as
 * the base currency.
 */
using LoadResources;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Text;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    public class MetierMonnaiesParites : CMetier
    {
        #region Var internes

        /// <summary>
        /// The single parity row. It is assigned by NewClass and used by the accessors, the
        /// conversions and the audit handler.
        /// </summary>
        private TClassTable _Parites;
        #endregion

        public MetierMonnaiesParites()
        {
            TransactionClient = false;
            RepPriorities = Constantes.RepPriorities.TempsRéponseRapide;

            EvApresSauvegarde += (object sender, ContexteMetierNoReturnsEventArgs e) => 
                                 {
                                 StringBuilder donnee_old = new StringBuilder();
                                 StringBuilder donnee_new = new StringBuilder();

                                 // Old values are collected only when IsPrimaryKey holds, so for
                                 // any other row the old text is empty. Each field is followed by
                                 // a tab.
                                 if (_Parites.IsPrimaryKey)
                                 {
                                 donnee_old.Append(_Parites.GetOldValue("date_validite") );
                                 donnee_old.Append("\t");

                                 donnee_old.Append(_Parites.GetOldValue("no_monnaies") );
                                 donnee_old.Append("\t");

                                 donnee_old.Append(_Parites.GetOldValue("parite") );
                                 donnee_old.Append("\t");

                                 donnee_old.Append(_Parites.GetOldValue("flag") );
                                 donnee_old.Append("\t");
                                 }


                                 donnee_new.Append(_Parites.GetValue("date_validite"));
                                 donnee_new.Append("\t");

                                 donnee_new.Append(_Parites.GetValue("no_monnaies"));
                                 donnee_new.Append("\t");

                                 donnee_new.Append(_Parites.GetValue("parite"));
                                 donnee_new.Append("\t");

                                 donnee_new.Append(_Parites.GetValue("flag"));
                                 donnee_new.Append("\t");


                                 e.ContexteMetier.Logs.NF525.Audit270_ModificationParametre("Parité monnaies",
                                                                                            donnee_old.ToString(),
                                                                                            donnee_new.ToString(),
                                                                                            null);
                                 };
        }

        #region Traitement du fichier source Client

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Parites = new TClassTable(Parent, new Ref_Parites(), ContexteCMetier);
            return new TClassTable[] {_Parites};
        }

        /// <summary>
        /// Renvoi la date de validité de la parité
        /// </summary>
        /// <returns>Date</returns>
        public DateTime GetPariteDateValidite()
        {
            // Only the date part is returned; the time of day is dropped.
            return ((DateTime) _Parites["date_validite"]).Date;
        }

        /// <summary>
        /// Renvoi le numéro de la monnaie de la parité
        /// </summary>
        /// <returns>Numéro de monnaie</returns>
        public long GetPariteNoMonnaies()
        {
            // A null currency number throws instead of returning 0, so ListCheckData also throws
            // in that case rather than adding code 1.
            object res = _Parites["no_monnaies"];
            if (res == null)
            {
                throw new Exception("Votre base de données est endommagée, il n'existe aucune parité sur votre monnaie.");
            }
            return (long) res;
        }

        /// <summary>
        /// Renvoi la valeur de la parité
        /// </summary>
        /// <returns>La parité demandée</returns>
        public decimal GetPariteParite()
        {
            return (decimal)_Parites["parite"];
        }

        /// <summary>
        /// Renvoi si la monnaie est multi-parité
        /// </summary>
        /// <returns>Vrai si la monnaie est multi-parité</returns>
        public bool GetPariteMultiParite()
        {
            // Tests bit 0 of flag, using the same encoding as the currency's own flag.
            return (((int)_Parites["flag"] & 1) == 1 ? true : false);
        }

        /// <summary>
        /// Renvoi le nom de la monnaie
        /// </summary>
        /// <returns>Nom de la monnaie</returns>
        public string GetMonnaiesNom()
        {
            // Reads from the monnaies child table that Ref_Parites attaches on construction.
            return (string)_Parites.GetTable("monnaies")["nom"];
        }

        /// <summary>
        /// Renvoi le symbole de la monnaie
        /// </summary>
        /// <returns>Symbole de la monnaie</returns>
        public string GetPariteSymbole()
        {
            return (string)_Parites.GetTable("monnaies")["symbole"];
        }


        /// <summary>
        /// Défini la date de validité
        /// </summary>
        /// <param name="Date_Validite">Date</param>
        public void SetPariteDateValidite(DateTime Date_Validite)
        {
            // Only the date part is stored; the time is set to midnight.
            _Parites["date_validite"] = Date_Validite.Date;
        }

        /// <summary>
        /// Défini le numéro de monnaie
        /// </summary>
        /// <param name="No_Monnaies">No de la monnaie</param>
        public void SetPariteNoMonnaies(long No_Monnaies)
        {
            _Parites["no_monnaies"] = No_Monnaies;
        }

        /// <summary>
        /// Défini la valeur de la parité
        /// </summary>
        /// <param name="Parite">La valeur de la parité</param>
        public void SetPariteParite(decimal Parite)
        {
            _Parites["parite"] = Parite;
        }

        /// <summary>
        /// Défini si cette monnaie est multi-parité
        /// </summary>
        /// <param name="MultiParite">Vrai si la monnaie est multi-parité</param>
        public void SetPariteMultiParite(bool MultiParite)
        {
            // Clears bit 0 by shifting right then left and sets it again when MultiParite is true,
            // leaving the other bits unchanged. For example, 2 becomes 3 with true and 3 becomes 2
            // with false.
            int tmp = (int)_Parites["flag"];

            if (MultiParite == true)
            {
                tmp = ((tmp >> 1) << 1) + 1;
            }
            else
            {
                tmp = (tmp >> 1) << 1;
            }

            _Parites["flag"] = tmp;
        }

        #endregion

        #region Read

        public static MetierMonnaiesParites LoadFromParite(ContexteMetier Contexte, String No_Parites)
        {
            MetierMonnaiesParites c = new MetierMonnaiesParites();
            long noParites;
            // Non-numeric text becomes the literal NULL, so the filter matches no row.
            string valeur = long.TryParse(No_Parites, out noParites) ? noParites.ToString() : "NULL";
            c.Load(Contexte, new ChampWhere("parites", string.Format("parites.no_parites = {0}", valeur)));
            return c;
        }
        public static MetierMonnaiesParites LoadFromParite(ContexteMetier Contexte, long No_Monnaies, DateTime Date_Valeur)
        {
            MetierMonnaiesParites c = new MetierMonnaiesParites();
            // Selects the parity for the currency whose period contains the date: date_debut <=
            // date < date_fin. The same formatted date fills both {1} placeholders. Because the
            // end is exclusive, a period whose date_fin equals the date does not match.
            c.Load(Contexte, new ChampWhere("parites", string.Format("parites.no_monnaies = {0} AND parites.date_debut <= '{1}' AND parites.date_fin > '{1}' ", No_Monnaies, StringSQL.FormatSQLDate(Date_Valeur))));
            return c;
        }

        #endregion

        #region Gestion des erreurs

        /// <summary>
        /// Returns 1 when the currency number is 0 and 2 when the parity is 0; both can be returned
        /// together.
        /// </summary>
        [ErreurAttribut("1 : Monnaie non défini\r\n                         2 : Parité nulle")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Erreur = new List<int>();

            if (GetPariteNoMonnaies() == 0)
            {
                Erreur.Add(1);
            }

            if (GetPariteParite() == 0.0M)
            {
                Erreur.Add(2);
            }

            return Erreur;
        }

        #endregion

        #region Fonction de conversion pour la monnaie

        /// <summary>
        /// Converts a base amount into this currency. Without multi-parity it divides by the
        /// parity, and a zero parity returns 0 instead of dividing. With multi-parity it
        /// multiplies. For example, with parity 2 and Round 2, an amount of 10 gives 5.00 without
        /// multi-parity and 20.00 with it.
        /// </summary>
        internal decimal ToDevise(decimal Montant, int Round)
        {
            decimal Rreel = GetPariteParite();

            if (GetPariteMultiParite() == false)
            {
                if (Rreel != 0)
                {
                    return Math.Round(Montant / Rreel, Round);
                }
                else
                {
                    return 0M;
                }
            }
            else
            {
                return Math.Round(Montant * Rreel, Round);
            }
        }

        /// <summary>
        /// Converts the double to decimal first and then applies the decimal overload.
        /// </summary>
        internal decimal ToDevise(double Montant, int Round)
        {
            return ToDevise(Convert.ToDecimal(Montant), Round);
        }

        /// <summary>
        /// Inverse of ToDevise, with no rounding. Without multi-parity it multiplies; with
        /// multi-parity it divides, and a zero parity returns 0. For example, with parity 2 and no
        /// multi-parity, 5 gives 10.
        /// </summary>
        internal decimal ToNormal(decimal Montant)
        {
            decimal Rreel = GetPariteParite();

            if (GetPariteMultiParite() == true)
            {
                if (Rreel != 0)
                {
                    return Montant / Rreel;
                }
                else
                {
                    return 0M;
                }
            }
            else
            {
                return Montant * Rreel;
            }
        }

        internal decimal ToNormal(double Devise)
        {
            return ToNormal(Convert.ToDecimal(Devise));
        }

        /// <summary>
        /// Converts an amount in the other parity's currency into this one. The other parity's
        /// ToNormal brings it to the base, ToDevise keeps 28 decimals, and only the final
        /// Math.Round applies Round. For example, other parity 2 and this parity 4, both without
        /// multi-parity: 10 becomes 20, then 5, giving 5.00.
        /// </summary>
        public decimal ToConvert(decimal Montant, MetierMonnaiesParites MetierMonnaiesParites, int Round)
        {
            return Math.Round(ToDevise(MetierMonnaiesParites.ToNormal(Montant), 28), Round);
        }

        /// <summary>
        /// Converts the double to decimal, then delegates to the decimal overload.
        /// </summary>
        public decimal ToConvert(double Montant, MetierMonnaiesParites MetierMonnaiesParites, int Round)
        {
            return ToConvert(Convert.ToDecimal(Montant), MetierMonnaiesParites, Round);
        }
        #endregion

        #region Class Conversion

        /// <summary>
        /// Class permettant la manipulation de montant pour les conversions de monnaies
        /// </summary>
        public class Parite
        {
            /// <summary>
            /// Parity of currency 1. Every method calls it, so it must not be null.
            /// </summary>
            private MetierMonnaiesParites _P1;
            /// <summary>
            /// Parity of currency 2. When it is null, the methods treat currency 2 as the base
            /// currency.
            /// </summary>
            private MetierMonnaiesParites _P2;
            /// <summary>
            /// Default number of decimals. Any method can override it for a single call through its
            /// Round argument.
            /// </summary>
            private int _Round = 2;

            public Parite(MetierMonnaiesParites P1, MetierMonnaiesParites P2, int Round = 2)
            {
                _P1 = P1;
                _P2 = P2;
                _Round = Round;
            }

            /// <summary>
            /// Convertion de la monnaie par reference 1 à la monnaie référence 2
            /// </summary>
            /// <param name="prix">Prix à convertir</param>
            /// <param name="Round">Arrondi</param>
            public decimal Monnaie1ToMonnaie2(decimal prix, int? Round = null)
            {
                // A non-null Round overrides _Round for this call only.
                int round = _Round;
                if (Round != null)
                {
                    round = Round.Value;
                }
                
                // With no second parity, the target is the base currency, so only ToNormal from
                // currency 1 is applied.
                if (_P2 == null)
                {
                    return Math.Round(_P1.ToNormal(prix), round);
                }
                else
                {
                    // ToConvert on the second parity runs the first parity's ToNormal and then the
                    // second parity's ToDevise, rounding once at the end.
                    return _P2.ToConvert(prix, _P1, round);
                }
            }

            /// <summary>
            /// Convertion du prix de la monnaie 1 par rapport à la monnaie de base
            /// </summary>
            /// <param name="prix">Prix à convertir</param>
            /// <param name="Round">Arrondi</param>
            public decimal ToNormal1(decimal prix, int? Round = null)
            {
                int round = _Round;
                if (Round != null)
                {
                    round = Round.Value;
                }

                // Applies the first parity's ToNormal and then rounds, since ToNormal does no
                // rounding itself.
                return Math.Round(_P1.ToNormal(prix), round);
            }

            /// <summary>
            /// Convertion du prix de la monnaie 2 par rapport à la monnaie de base
            /// </summary>
            /// <param name="prix">Prix à convertir</param>
            /// <param name="Round">Arrondi</param>
            public decimal ToNormal2(decimal prix, int? Round = null)
            {
                int round = _Round;
                if (Round != null)
                {
                    round = Round.Value;
                }

                // With no second parity, the price is already in the base currency and is only
                // rounded.
                if (_P2 != null)
                {
                    return Math.Round(_P2.ToNormal(prix), round);
                }
                else
                {
                    return Math.Round(prix, round);
                }
            }
            /// <summary>
            /// Convertion du prix de la monnaie 2 en monnaie 1
            /// </summary>
            /// <param name="prix">Prix à convertir</param>
            /// <param name="Round">Arrondi</param>
            public decimal Monnaie2ToMonnaie1(decimal prix, int? Round = null)
            {
                int round = _Round;
                if (Round != null)
                {
                    round = Round.Value;
                }

                // With no second parity, the price is a base amount and goes straight through the
                // first parity's ToDevise, which rounds it.
                if (_P2 == null)
                {
                    return _P1.ToDevise(prix, round);
                }
                else
                {
                    return _P1.ToConvert(prix, _P2, round);
                }
            }
        }

        #endregion

        #region Gestion Ref

        /// <summary>
        /// On construction, adds the monnaies child table and forces quarantaine, ptr, date_debut
        /// and date_fin to TypeRW.No. It also calls SetLecture on flag with the value 1 and on
        /// parite with the value 1M.
        /// </summary>
        private class Ref_Parites : TRefTable
        {
            public Ref_Parites() : base("parites")
            {
                EvConstruction += (object sender, EventArgsConstruction e) =>
                {
                    new TClassTable(e.Parent, new Ref_Monnaies());
                
                    e.Parent.Comportement.Force(TypeRW.No, "quarantaine", "ptr", "date_debut", "date_fin");
                    
                    e.Parent.SetLecture("flag", 1);
                    e.Parent.SetLecture("parite", 1M);
                };
            }
        }

        /// <summary>
        /// The table is set to TypeRW.Yes. On construction, all columns are first forced to
        /// TypeRW.No, then only no_monnaies, nom and symbole are set back to Yes. Calling ForceAll
        /// after the three Force calls would undo them.
        /// </summary>
        private class Ref_Monnaies : TRefTable
        {
            public Ref_Monnaies() : base("monnaies")
            {
                TypeRW = TypeRW.Yes;
                EvConstruction += (object sender, EventArgsConstruction e) =>
                {
                    e.Parent.Comportement.ForceAll(TypeRW.No);
                    e.Parent.Comportement.Force(TypeRW.Yes, "no_monnaies");
                    e.Parent.Comportement.Force(TypeRW.Yes, "nom");
                    e.Parent.Comportement.Force(TypeRW.Yes, "symbole");
                };
            }
        }
        #endregion
    }
}
