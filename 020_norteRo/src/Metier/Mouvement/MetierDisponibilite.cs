/*
 * Holds the availability rows of one no_critmod, one row per no_libtaille, read from the
 * "dispotaille" table. Each row carries a bulk type and a pack type with their dates, a date_mep,
 * a supplier stock and a vractaille flag. LoadFromCritmod is the only way to build an instance: it
 * stores the no_critmod, loads the matching rows, and an after-load handler then indexes each
 * row's no_libtaille to its MagicNumber in _DicTaille. Getters and setters reach a row either by
 * MagicNumber or by no_libtaille through that index, and getters return fixed fallbacks when no
 * row matches. AddDispo creates new rows or merges values into an existing one, and keeps the
 * index in step.
 */
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace norteRo.Metier.Mouvement
{
    public class MetierDisponibilite : CMetier
    {
        /// <summary>
        /// liste dispo d'une taille, l'enlevé en vrac
        /// </summary>
        public class DispoTaille : MetierData
        {
            /// <summary>
            /// This is a read-only view over one row, where each property unboxes the stored
            /// column. A column whose boxed type is not exactly long or int (int for the two
            /// TypeDispo properties) throws InvalidCastException.
            /// </summary>
            public long No_CritMod => (long)_DispoTaille["no_critmod"];
            public long No_LibTaille => (long)_DispoTaille["no_libtaille"];
            public TypeDispo TypeDispo => (TypeDispo)_DispoTaille["dispo"];
            public TypeDispo TypeDispoPack => (TypeDispo)_DispoTaille["dispopack"];
            public int StockFourn => (int)_DispoTaille["stockfourn"];
            /// <summary>
            /// This is the MagicNumber of the wrapped row, in the form the outer class's
            /// MagicNumber overloads accept.
            /// </summary>
            public MagicNumber MagicDispoTaille => _DispoTaille.MagicNumber;

            private TClassTable _DispoTaille;
            internal DispoTaille(TClassTable DispoTaille) : base(DispoTaille) { _DispoTaille = DispoTaille; }
        }
        /// <summary>
        /// Maps no_libtaille to a row MagicNumber and is filled after load and by AddDispo. If a
        /// no_libtaille appears twice among the loaded rows, Dictionary.Add throws
        /// ArgumentException.
        /// </summary>
        private Dictionary<long, MagicNumber> _DicTaille = new Dictionary<long, MagicNumber>();

        #region Global
        private TClassTables _DispoTailles;
        /// <summary>
        /// LoadFromCritmod sets this before Load, AddDispo copies it into every row it creates, and
        /// GetDisponibiliteNoCritMod returns it.
        /// </summary>
        private long _No_CritMod;
        /// <summary>
        /// The constructor is private, so instances only come from LoadFromCritmod, which sets
        /// _No_CritMod before loading.
        /// </summary>
        private MetierDisponibilite() : base()
        {
            TransactionClient = false;
            RepPriorities = RepPriorities.ReadMore;

            // Runs after loading and relies on NewClass having already assigned _DispoTailles.
            // Without it, the no_libtaille overloads would find no loaded row.
            EvApresLoad += (sender, e) => {
                foreach (TClassTable dispo in _DispoTailles) {
                    _DicTaille.Add((long)dispo["no_libtaille"], dispo.MagicNumber);
                }
            };
        }
        /// <summary>
        /// Creates the single child collection bound to the dispotaille reference table and keeps
        /// it in _DispoTailles for every other member to use.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _DispoTailles = new TClassTables(Parent, new Ref_DispoTaille(), ContexteCMetier);
            return new[] { _DispoTailles };
        }

        public long GetDisponibiliteNoCritMod() => _No_CritMod;
        /// <summary>
        /// Does the reverse of the index, from MagicNumber to no_libtaille, and returns null when
        /// no row has that MagicNumber.
        /// </summary>
        public long? GetDisponibiliteNoLibTaille(MagicNumber MagicDispoTaille)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                return (long)dispo["no_libtaille"];
            return null;
        }

        /// <summary>
        /// The string overloads all go through Convert.ToInt64, which throws FormatException on
        /// non-numeric text.
        /// </summary>
        public DateTime? GetDisponibiliteDateDispoVrac(string No_LibTaille)
            => GetDisponibiliteDateDispoVrac(Convert.ToInt64(No_LibTaille));
        /// <summary>
        /// The per-size getters share a three-step lookup: string to long, long to MagicNumber
        /// through _DicTaille, then a read from the row. An unknown size returns the fallback here
        /// without touching the table.
        /// </summary>
        public DateTime? GetDisponibiliteDateDispoVrac(long No_LibTaille)
            => _DicTaille.ContainsKey(No_LibTaille) ? GetDisponibiliteDateDispoVrac(_DicTaille[No_LibTaille]) : null;
        public DateTime? GetDisponibiliteDateDispoVrac(MagicNumber MagicDispoTaille)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            // Returns null for a null column instead of attempting to unbox it.
            if (dispo != null && dispo["date_dispo"]!=null)
                return (DateTime?)dispo["date_dispo"];
            return null;
        }
        public DateTime? GetDisponibiliteDateDispoPack(string No_LibTaille)
            => GetDisponibiliteDateDispoPack(Convert.ToInt64(No_LibTaille));
        public DateTime? GetDisponibiliteDateDispoPack(long No_LibTaille)
            => _DicTaille.ContainsKey(No_LibTaille) ? GetDisponibiliteDateDispoPack(_DicTaille[No_LibTaille]) : null;
        public DateTime? GetDisponibiliteDateDispoPack(MagicNumber MagicDispoTaille)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null && dispo["date_dispopack"] != null)
                return (DateTime?)dispo["date_dispopack"];
            return null;
        }
        public DateTime? GetDisponibiliteDateMEP(string No_LibTaille)
            => GetDisponibiliteDateMEP(Convert.ToInt64(No_LibTaille));
        public DateTime? GetDisponibiliteDateMEP(long No_LibTaille)
            => _DicTaille.ContainsKey(No_LibTaille) ? GetDisponibiliteDateMEP(_DicTaille[No_LibTaille]) : null;
        public DateTime? GetDisponibiliteDateMEP(MagicNumber MagicDispoTaille)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null && dispo["date_mep"] != null)
                return (DateTime?)dispo["date_mep"];
            return null;
        }

        /// <summary>
        /// Retourne la première disponibilité parmi toutes les tailles
        /// </summary>
        public DateTime? GetDisponibiliteDateDispoVrac()
        {   // on prend le min
            // Takes the minimum date_dispo over all rows and skips nulls, using DateTime.MaxValue
            // as the starting point. For example, rows holding 10 March, null and 2 March give 2
            // March.
            DateTime date = DateTime.MaxValue;
            foreach (TClassTable tab in _DispoTailles)
            {
                if (tab["date_dispo"] != null && date > (DateTime)tab["date_dispo"])
                    date = (DateTime)tab["date_dispo"];
            }
            // If no row has a date, or there are no rows at all, the starting value is unchanged
            // and becomes null.
            return date == DateTime.MaxValue ? (DateTime?)null : date;
        }
        /// <summary>
        /// Takes the same minimum over date_dispopack, but returns DateTime.MaxValue itself when no
        /// row has a date, so callers must test for that value rather than null.
        /// </summary>
        public DateTime GetDisponibiliteDateDispoPack()
        {   // on prend le min
            DateTime date = DateTime.MaxValue;
            foreach (TClassTable tab in _DispoTailles)
            {
                if (tab["date_dispopack"] != null && date > (DateTime)tab["date_dispopack"])
                    date = (DateTime)tab["date_dispopack"];
            }
            return date;
        }
        /// <summary>
        /// Takes the minimum over date_mep, with the same DateTime.MaxValue result when there are
        /// no dates.
        /// </summary>
        public DateTime GetDisponibiliteDateMPE()
        {   // on prend le min
            DateTime date = DateTime.MaxValue;
            foreach (TClassTable tab in _DispoTailles)
            {
                if (tab["date_mep"] != null && date > (DateTime)tab["date_mep"])
                    date = (DateTime)tab["date_mep"];
            }
            return date;
        }

        public TypeDispo GetDisponibiliteTypeDispoVrac(string No_LibTaille)
            => GetDisponibiliteTypeDispoVrac(Convert.ToInt64(No_LibTaille));
        /// <summary>
        /// An unknown size gives Jamais, the lowest TypeDispo value.
        /// </summary>
        public TypeDispo GetDisponibiliteTypeDispoVrac(long No_LibTaille)
            => _DicTaille.ContainsKey(No_LibTaille) ? GetDisponibiliteTypeDispoVrac(_DicTaille[No_LibTaille]) : TypeDispo.Jamais;
        public TypeDispo GetDisponibiliteTypeDispoVrac(MagicNumber MagicDispoTaille)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                return (TypeDispo)dispo["dispo"];
            return TypeDispo.Jamais;
        }

        public TypeDispo GetDisponibiliteTypeDispoPack(string No_LibTaille)
            => GetDisponibiliteTypeDispoPack(Convert.ToInt64(No_LibTaille));
        public TypeDispo GetDisponibiliteTypeDispoPack(long No_LibTaille)
            => _DicTaille.ContainsKey(No_LibTaille) ? GetDisponibiliteTypeDispoPack(_DicTaille[No_LibTaille]) : TypeDispo.Jamais;
        public TypeDispo GetDisponibiliteTypeDispoPack(MagicNumber MagicDispoTaille)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                return (TypeDispo)dispo["dispopack"];
            return TypeDispo.Jamais;
        }

        public TypeDispo GetDisponibiliteTypeDispoMax(string No_LibTaille)
           => GetDisponibiliteTypeDispoMax(Convert.ToInt64(No_LibTaille));
        public TypeDispo GetDisponibiliteTypeDispoMax(long No_LibTaille)
            => _DicTaille.ContainsKey(No_LibTaille) ? GetDisponibiliteTypeDispoMax(_DicTaille[No_LibTaille]) : TypeDispo.Jamais;
        /// <summary>
        /// Compares the enum's underlying integers, so a higher value means more available. For
        /// example, bulk Peutetre (-1) and pack PeuDisponible (1) give PeuDisponible. For a
        /// MagicNumber with no row, both fallbacks are Jamais, so the result is Jamais.
        /// </summary>
        public TypeDispo GetDisponibiliteTypeDispoMax(MagicNumber MagicDispoTaille)
        {
            return (TypeDispo)Math.Max((int)GetDisponibiliteTypeDispoVrac(MagicDispoTaille), (int)GetDisponibiliteTypeDispoPack(MagicDispoTaille));
        }
        /// <summary>
        /// renvoi le stock dispo chez le fournisseur pour les trucs en vrac
        /// </summary>
        public int GetDisponibiliteStockFourn(string No_LibTaille)
            => GetDisponibiliteStockFourn(Convert.ToInt64(No_LibTaille));
        /// <summary>
        /// An unknown size gives a stock of 0.
        /// </summary>
        public int GetDisponibiliteStockFourn(long No_LibTaille)
            => _DicTaille.ContainsKey(No_LibTaille) ? GetDisponibiliteStockFourn(_DicTaille[No_LibTaille]) : 0;
        public int GetDisponibiliteStockFourn(MagicNumber MagicDispoTaille)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                return (int)dispo["stockfourn"];
            return 0;
        }

        /// <summary>
        /// Pout savoir si une taille en vrac est possible
        /// </summary>
        public bool GetDisponibiliteVracTaille(string No_LibTaille) => GetDisponibiliteVracTaille(Convert.ToInt64(No_LibTaille));
        /// <summary>
        /// Unlike the other getters, an unknown size defaults to true, so a size with no row counts
        /// as allowed in bulk.
        /// </summary>
        public bool GetDisponibiliteVracTaille(long No_LibTaille) => _DicTaille.ContainsKey(No_LibTaille) ? GetDisponibiliteVracTaille(_DicTaille[No_LibTaille]) : true;
        public bool GetDisponibiliteVracTaille(MagicNumber MagicDispoTaille)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                return (bool)dispo["vractaille"];
            return true;
        }
        /// <summary>
        /// Like every single-row setter here, it does nothing when the MagicNumber matches no row
        /// and never creates one; rows are only created by AddDispo.
        /// </summary>
        public void SetDisponibiliteVracTaille(MagicNumber MagicDispoTaille, bool VracTaille)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                dispo["vractaille"] = VracTaille;
        }

        /// <summary>
        /// Pour ajouter des stock log fournisseurs quand on croit en l'avenir
        /// </summary>
        public void SetDisponibiliteStockFourn(MagicNumber MagicDispoTaille, int StockFourn)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                dispo["stockfourn"] = StockFourn;
        }
        /// <summary>
        /// Stores the enum as an int, matching how AddDispo writes it and how the getters unbox it.
        /// </summary>
        public void SetDisponibiliteTypeDispoVrac(MagicNumber MagicDispoTaille, TypeDispo TypeDispo)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                dispo["dispo"] = (int)TypeDispo;
        }
        public void SetDisponibiliteTypeDispoPack(MagicNumber MagicDispoTaille, TypeDispo TypeDispoPack)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                dispo["dispopack"] = (int)TypeDispoPack;
        }
        public void SetDisponibiliteDateDispoVrac(MagicNumber MagicDispoTaille, DateTime? DateDispo)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                dispo["date_dispo"] = DateDispo;
        }
        public void SetDisponibiliteDateDispoPack(MagicNumber MagicDispoTaille, DateTime? DateDispoPack)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                dispo["date_dispopack"] = DateDispoPack;
        }
        public void SetDisponibiliteDateMEP(MagicNumber MagicDispoTaille, DateTime? DateDispoPack)
        {
            TClassTable dispo = _DispoTailles[MagicDispoTaille];
            if (dispo != null)
                dispo["date_mep"] = DateDispoPack;
        }

        /// <summary>
        /// Applies to every row in the collection, including rows added by AddDispo since the load.
        /// </summary>
        public void SetDisponibiliteTypeDispoVracAll(TypeDispo TypeDispo)
        {
            foreach (TClassTable dispo in _DispoTailles)
                dispo["dispo"] = (int)TypeDispo;

        }
        public void SetDisponibiliteTypeDispoPackAll(TypeDispo TypeDispo)
        {
            foreach (TClassTable dispo in _DispoTailles)
                dispo["dispopack"] = (int)TypeDispo;
        }

        /// <summary>
        /// Works as an upsert keyed by no_libtaille. An existing row is updated; otherwise a new
        /// row is created with this instance's no_critmod and registered in _DicTaille. Either way
        /// the row's MagicNumber is returned.
        /// </summary>
        public MagicNumber AddDispo(long No_LibTaille, TypeDispo typedispo = TypeDispo.Jamais, DateTime? DateDispo = null, int stockfourn = 0, TypeDispo typedispoPack = TypeDispo.Jamais, DateTime? DateDispoPack = null, DateTime? DateMEP = null, bool VracTaille = true)
        {
            if (_DicTaille.ContainsKey(No_LibTaille))
            {
                // Restore is called on the existing row before any value is written to it.
                _DispoTailles[_DicTaille[No_LibTaille]].Restore();
                // An incoming Peutetre is written only when the stored value is Jamais; any other
                // incoming value is always written. For example, stored Disponible (2) with
                // incoming Peutetre stays Disponible, while stored Jamais with incoming Peutetre
                // becomes Peutetre. The pack column follows the same rule.
                if (typedispo != TypeDispo.Peutetre || (int)_DispoTailles[_DicTaille[No_LibTaille]]["dispo"] == (int)TypeDispo.Jamais)
                    _DispoTailles[_DicTaille[No_LibTaille]]["dispo"] = (int)typedispo;
                if (typedispoPack != TypeDispo.Peutetre || (int)_DispoTailles[_DicTaille[No_LibTaille]]["dispopack"] == (int)TypeDispo.Jamais)
                    _DispoTailles[_DicTaille[No_LibTaille]]["dispopack"] = (int)typedispoPack;
                // The remaining columns are overwritten unconditionally. When a caller omits these
                // arguments, their defaults (stock 0, null dates, vractaille true) replace the
                // stored values.
                _DispoTailles[_DicTaille[No_LibTaille]]["stockfourn"] = stockfourn;
                _DispoTailles[_DicTaille[No_LibTaille]]["date_dispo"] = DateDispo;
                _DispoTailles[_DicTaille[No_LibTaille]]["date_dispopack"] = DateDispoPack;
                _DispoTailles[_DicTaille[No_LibTaille]]["date_mep"] = DateMEP;
                _DispoTailles[_DicTaille[No_LibTaille]]["vractaille"] = VracTaille;
                return _DicTaille[No_LibTaille];
            }
            TClassTable tab = _DispoTailles.AddNewClassTable();
            tab["no_critmod"] = _No_CritMod;
            tab["no_libtaille"] = No_LibTaille;
            tab["dispo"] = (int)typedispo;
            tab["stockfourn"] = stockfourn;
            tab["date_dispo"] = DateDispo;
            tab["dispopack"] = (int)typedispoPack;
            tab["date_dispopack"] = DateDispoPack;
            tab["date_mep"] = DateMEP;
            tab["vractaille"] = VracTaille;
            // Registering the new row means a later call for the same no_libtaille updates it
            // instead of adding a second row.
            _DicTaille.Add(No_LibTaille, tab.MagicNumber);
            return tab.MagicNumber;
        }

        public List<DispoTaille> GetDispoTaille()
        {
            List<DispoTaille> dispo = new List<DispoTaille>();
            // Keeps and wraps rows whose quarantaine is Aucune and calls Delete on all the others.
            // Calling this getter therefore also deletes quarantined rows.
            foreach (TClassTable tab in _DispoTailles.A_Afficher)
            {
                if ((TypeQuarantaine)tab["quarantaine"] == TypeQuarantaine.Aucune)
                    dispo.Add(new DispoTaille(tab));
                else
                    tab.Delete();
            }
            return dispo;
        }


        /// <summary>
        /// This overload converts the text first, so a non-numeric value throws before any query
        /// runs.
        /// </summary>
        public static MetierDisponibilite LoadFromCritmod(ContexteMetier Contexte, string No_Critmod, bool Auto = false)
            => LoadFromCritmod(Contexte, Convert.ToInt64(No_Critmod), Auto);
        public static MetierDisponibilite LoadFromCritmod(ContexteMetier Contexte, long No_Critmod, bool Auto = false)
        {
            MetierDisponibilite metier = new MetierDisponibilite();
            // Must be set before Load and before the Auto block, because AddDispo stamps new rows
            // with it.
            metier._No_CritMod = No_Critmod;
            metier.Load(Contexte, new ChampWhere("dispotaille", $"dispotaille.no_critmod = {No_Critmod}"));
            // Auto mode adds a Peutetre entry for each distinct no_libtaille found in article for
            // this critmod. Under AddDispo's merge rule, new sizes get new rows and stored Jamais
            // becomes Peutetre, while other stored types are kept.
            if (Auto)
            {   // on liste les quarantaine de la ref
                Contexte.SQLReader($"SELECT distinct no_libtaille FROM article WHERE no_critmod = {No_Critmod}", data => {
                    metier.AddDispo(data.DataReader.GetInt64(0), TypeDispo.Peutetre);
                });
            }
            return metier;

        }

        /// <summary>
        /// Reports no check results: it always returns an empty list.
        /// </summary>
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            return new List<int>();
        }
        #endregion
        /// <summary>
        /// The numeric order matters because GetDisponibiliteTypeDispoMax ranks values by these
        /// integers, and Jamais is the fallback for a missing row.
        /// </summary>
        public enum TypeDispo { Jamais = -2, Peutetre = -1, InDisponible = 0, PeuDisponible = 1, Disponible = 2}
        /// <summary>
        /// Binds to the "dispotaille" table. Its construction event sets read defaults of 0 for
        /// stockfourn and Peutetre for both dispo and dispopack.
        /// </summary>
        class Ref_DispoTaille : TRefTable
        {
            public Ref_DispoTaille() : base("dispotaille")
            {
                EvConstruction += (sender, e) => {
                    e.Parent.SetLecture("stockfourn", 0);
                    e.Parent.SetLecture("dispo", (int)TypeDispo.Peutetre);
                    e.Parent.SetLecture("dispopack", (int)TypeDispo.Peutetre);
                };
            }
        }
    }
}
