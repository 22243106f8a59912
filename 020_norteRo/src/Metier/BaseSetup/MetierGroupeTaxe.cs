/*
 * Manages one tax group as a tree of rows: the groupe_taxe root, its "taxe" rows keyed by country
 * and tax type, and under each taxe row a "pays" record and a list of "tauxtaxe" rate rows.
 * NewClass creates the root, and the nested Ref_* classes attach the child tables as each row is
 * built. Callers get MagicNumber handles from AddTaxe, AddTauxTaxe or the Taxe and TauxTaxe
 * wrappers, then pass them back to the getters, setters and deletes. The static loaders fill the
 * tree through Load with one filter per table level, and the Calcul methods look up a rate by
 * country and date inside the loaded rows. After a save, an event handler writes before and after
 * text snapshots of the group to the NF525 audit log.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using TemplateObjet.API;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>
    /// Objet groupe de taxes
    /// </summary>
    public class MetierGroupeTaxe : CMetier
    {
        #region --- DECLARE --- 

        /// <summary>
        /// Root row of the tree, created by NewClass. Every accessor, lookup and the after-save
        /// handler read through it.
        /// </summary>
        private TClassTable _GroupeTaxe;

        #endregion

        #region --- CONSTRUCTOR -----

        public MetierGroupeTaxe()
            : base()
        {
            this.TransactionClient = false;
            this.RepPriorities = RepCommon.Constantes.RepPriorities.TLACORE;

            // Builds two snapshots in the same field order so they line up: tabs between fields
            // and "</br>" before each country line and each rate row. The pair is then handed to
            // the parameter-change audit.
            this.EvApresSauvegarde += new EventHandler<ContexteMetierNoReturnsEventArgs>(delegate(object sender, ContexteMetierNoReturnsEventArgs e)
            {
                StringBuilder AvantMaj = new StringBuilder();
                // The old-value snapshot is built only when IsPrimaryKey is true. Otherwise
                // AvantMaj stays empty and an empty "before" text is sent to the audit.
                if (this._GroupeTaxe.IsPrimaryKey)
                {
                    // Préparation des contenus des modifications
                    AvantMaj.Append(this._GroupeTaxe.GetOldValue("libelle"));
                    AvantMaj.Append("\t");
                    AvantMaj.Append(this._GroupeTaxe.GetOldValue("code_tva"));
                    AvantMaj.Append("\t");
                    foreach (TClassTable lgn in this._GroupeTaxe.GetTables("taxe"))
                    {
                        AvantMaj.Append("</br>");
                        // Within each country line and each rate row, the fields are read as old
                        // values.
                        AvantMaj.Append(lgn.GetTable("pays").GetOldValue("pays"));
                        // The province is added after ", " only when it differs from "". For
                        // example "Canada" and "Québec" give "Canada, Québec".
                        if ((string)lgn.GetTable("pays").GetOldValue("province") != "") { AvantMaj.Append(", "); AvantMaj.Append(lgn.GetTable("pays").GetOldValue("province")); }
                        AvantMaj.Append("\t");
                        AvantMaj.Append(lgn.GetTable("pays").GetOldValue("no_pays"));
                        AvantMaj.Append("\t");
                        foreach (TClassTable det in lgn.GetTables("tauxtaxe"))
                        {
                            AvantMaj.Append("</br>");
                            AvantMaj.Append(det.GetOldValue("date"));
                            AvantMaj.Append("\t");
                            AvantMaj.Append(lgn.GetTable("pays").GetOldValue("nomtaxe1"));
                            AvantMaj.Append("\t");
                            AvantMaj.Append(det.GetOldValue("taux"));
                            AvantMaj.Append(lgn.GetTable("pays").GetOldValue("nomtaxe2"));
                            AvantMaj.Append("\t");
                            AvantMaj.Append(det.GetOldValue("taux2"));
                            AvantMaj.Append("\t");
                            AvantMaj.Append(det.GetOldValue("ordre"));
                            AvantMaj.Append("\t");
                        }
                    }
                }

                // The new-value snapshot is always built, and it reads the current values of the
                // same fields as the old-value one.
                StringBuilder ApresMaj = new StringBuilder();

                ApresMaj.Append(this._GroupeTaxe.GetValue("libelle"));
                ApresMaj.Append("\t");
                ApresMaj.Append(this._GroupeTaxe.GetValue("code_tva"));
                ApresMaj.Append("\t");
                foreach (TClassTable lgn in this._GroupeTaxe.GetTables("taxe"))
                {
                    ApresMaj.Append("</br>");
                    ApresMaj.Append(lgn.GetTable("pays").GetValue("pays"));
                    if ((string)lgn.GetTable("pays").GetValue("province") != "") { ApresMaj.Append(", "); ApresMaj.Append(lgn.GetTable("pays").GetValue("province")); }
                    ApresMaj.Append("\t");
                    ApresMaj.Append(lgn.GetTable("pays").GetValue("no_pays"));
                    ApresMaj.Append("\t");
                    foreach (TClassTable det in lgn.GetTables("tauxtaxe"))
                    {
                        ApresMaj.Append("</br>");
                        ApresMaj.Append(det.GetValue("date"));
                        ApresMaj.Append("\t");
                        ApresMaj.Append(lgn.GetTable("pays").GetValue("nomtaxe1"));
                        ApresMaj.Append("\t");
                        ApresMaj.Append(det.GetValue("taux"));
                        ApresMaj.Append(lgn.GetTable("pays").GetValue("nomtaxe2"));
                        ApresMaj.Append("\t");
                        ApresMaj.Append(det.GetValue("taux2"));
                        ApresMaj.Append("\t");
                        ApresMaj.Append(det.GetValue("ordre"));
                        ApresMaj.Append("\t");
                    }
                }

                // Both snapshots go to the audit under one fixed label. The last argument is
                // passed as null.
                e.ContexteMetier.Logs.NF525.Audit270_ModificationParametre("Taux de taxes (tva)", AvantMaj.ToString(), ApresMaj.ToString(), null);
            });
        }

        #endregion

        #region --- ACCESSORS ----

        /// <summary>
        /// Stores the new root in _GroupeTaxe before returning it, so the accessors can reach it.
        /// The returned array has a single element.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, RepMetier.CMetier.ContexteCMetier ContexteCMetier)
        {
            _GroupeTaxe = new TClassTable(Parent, new Ref_Groupe_Taxe(), ContexteCMetier);
            return new TClassTable[] { _GroupeTaxe };
        }

        public int GetGroupeTaxeCodeTVA()
        {
            // The unboxing cast needs code_tva to hold an int. ListCheckData tests for null before
            // it casts.
            return (int)_GroupeTaxe["code_tva"];
        }

        public string GetGroupeTaxeLibelle()
        {
            return (string)_GroupeTaxe["libelle"];
        }

        public string GetTauxLibelle(MagicNumber MagicTaxe)
        {
            // The taxe collection is indexed by MagicNumber, the handle returned by AddTaxe and
            // exposed as Taxe.MagicRef.
            return (string)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe]["libelle"];
        }

        public long GetTauxNoPays(MagicNumber MagicTaxe)
        {
            return (long)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe]["no_pays"];
        }

        public string GetPaysPays(MagicNumber MagicTaxe)
        {
            return (string)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTable("pays")["pays"];
        }

        public string GetPaysProvince(MagicNumber MagicTaxe)
        {
            return (string)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTable("pays")["province"];
        }

        public string GetPaysNomTaxe1(MagicNumber MagicTaxe)
        {
            return (string)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTable("pays")["nomtaxe1"];
        }

        public string GetPaysNomTaxe2(MagicNumber MagicTaxe)
        {
            return (string)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTable("pays")["nomtaxe2"];
        }

        /// <summary>
        /// ordre is stored as an int by SetTauxOrdre and AddTaxe and is cast back to the enum here.
        /// </summary>
        public TypeTaxe GetTauxOrdre(MagicNumber MagicTaxe)
        {
            return (TypeTaxe)((TClassTable)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe])["ordre"];
        }

        public DateTime GetTauxTaxeDate(MagicNumber MagicTaxe, MagicNumber MagicTauxTaxe)
        {
            Object d = ((TClassTable)((TClassTables)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTables("tauxtaxe"))[MagicTauxTaxe])["date"];
            // A missing date comes back as DateTime.MinValue, which IsDate also treats as "no
            // date".
            if (d == null)
                return DateTime.MinValue;
            return (DateTime)d;
        }

        public decimal GetTauxTaxeTaux(MagicNumber MagicTaxe, MagicNumber MagicTauxTaxe)
        {
            return (decimal)((TClassTable)((TClassTables)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTables("tauxtaxe"))[MagicTauxTaxe])["taux"];
        }

        public decimal GetTauxTaxeTaux2(MagicNumber MagicTaxe, MagicNumber MagicTauxTaxe)
        {
            return (decimal)((TClassTable)((TClassTables)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTables("tauxtaxe"))[MagicTauxTaxe])["taux2"];
        }

        /// <summary>
        /// Takes the first taxe row with this country, then the first of its rate rows whose
        /// date_debut to date_fin range contains Date, both ends included, and whose ordre equals
        /// TypeTaxe. Here ordre is read on the rate row, not on the taxe row. For example, Date
        /// 2020-06-01 matches a range from 2020-01-01 to 2020-12-31. When nothing matches it
        /// returns 0.
        /// </summary>
        public decimal GetTauxTaxeTaux(long No_Pays, DateTime Date, TypeTaxe TypeTaxe = TypeTaxe.VENTE)
        {
            foreach (TClassTable Taxe in this._GroupeTaxe.GetTables("taxe"))
            {
                if ((long)Taxe["no_pays"] == No_Pays)
                {
                    foreach (TClassTable TauxTaxe in Taxe.GetTables("tauxtaxe"))
                    {
                        if ((DateTime)TauxTaxe["date_debut"] <= Date && (DateTime)TauxTaxe["date_fin"] >= Date && (TypeTaxe)TauxTaxe["ordre"] == TypeTaxe)
                            return (decimal)TauxTaxe["taux"];
                    }
                }
            }
            return 0M;
        }

        /// <summary>
        /// Same search as GetTauxTaxeTaux by country, but it returns taux2. It also returns 0 when
        /// no row matches.
        /// </summary>
        public decimal GetTauxTaxeTaux2(long No_Pays, DateTime Date, TypeTaxe TypeTaxe = TypeTaxe.VENTE)
        {
            foreach (TClassTable Taxe in this._GroupeTaxe.GetTables("taxe"))
            {
                if ((long)Taxe["no_pays"] == No_Pays)
                {
                    foreach (TClassTable TauxTaxe in Taxe.GetTables("tauxtaxe"))
                    {
                        if ((DateTime)TauxTaxe["date_debut"] <= Date && (DateTime)TauxTaxe["date_fin"] >= Date && (TypeTaxe)TauxTaxe["ordre"] == TypeTaxe)
                            return (decimal)TauxTaxe["taux2"];
                    }
                }
            }
            return 0M;
        }

        public void SetGroupeTaxeCodeTVA(int Code_TVA)
        {
            _GroupeTaxe["code_tva"] = Code_TVA;
        }

        public void SetGroupeTaxeLibelle(String Libelle)
        {
            // Lowercases and trims the label, so "  TVA Normale " is stored as "tva normale".
            _GroupeTaxe["libelle"] = Libelle.ToLower().Trim();
        }

        public void SetTauxLibelle(MagicNumber MagicTaxe, String Libelle)
        {
            ((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe]["libelle"] = Libelle.ToLower().Trim();
        }

        /// <summary>
        /// First reads the country record into the pays table, with no_pays placed in the where
        /// text, then copies the number onto the taxe row. When No_Pays is omitted, 1949696 is
        /// used.
        /// </summary>
        public void SetTauxNoPays(ContexteMetier Context, MagicNumber MagicTaxe, long No_Pays = 1949696)
        {
            ((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTable("pays").Read(Context, new ChampWhere("pays", "pays.no_pays = " + No_Pays));
            ((TClassTable)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe])["no_pays"] = No_Pays;
        }

        public void SetTauxOrdre(MagicNumber MagicTaxe, TypeTaxe TypeTaux = TypeTaxe.VENTE)
        {
            ((TClassTable)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe])["ordre"] = (int)TypeTaux;
        }

        /// <summary>
        /// Date.Date drops the time, so 14:30 is stored as midnight. AddTauxTaxe(MagicTaxe, Date)
        /// matches dates exactly, so it has to be given the truncated date to find this row.
        /// </summary>
        public void SetTauxTaxeDate(MagicNumber MagicTaxe, MagicNumber MagicTauxTaxe, DateTime Date)
        {
            ((TClassTable)((TClassTables)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTables("tauxtaxe"))[MagicTauxTaxe])["date"] = Date.Date;
        }

        public void SetTauxTaxeTaux(MagicNumber MagicTaxe, MagicNumber MagicTauxTaxe, decimal Taux)
        {
            ((TClassTable)((TClassTables)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTables("tauxtaxe"))[MagicTauxTaxe])["taux"] = Taux;
        }

        public void SetTauxTaxeTaux2(MagicNumber MagicTaxe, MagicNumber MagicTauxTaxe, decimal Taux2)
        {
            ((TClassTable)((TClassTables)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTables("tauxtaxe"))[MagicTauxTaxe])["taux2"] = Taux2;
        }

        /// <summary>
        /// Walks the rows in A_Afficher. Rows in NORMAL quarantine are wrapped into Taxe objects,
        /// and every other row is marked deleted as a side effect, so calling this changes the
        /// object.
        /// </summary>
        public List<Taxe> GetTaxes()
        {
            List<Taxe> Retour = new List<Taxe>();
            foreach (TClassTable Taxe in ((TClassTables)this._GroupeTaxe.GetTables("taxe")).A_Afficher)
            {
                if ((TypeQuarantaine)Taxe["quarantaine"] == TypeQuarantaine.NORMAL)
                    Retour.Add(new Taxe(Taxe));
                else
                    Taxe.Delete();
            }

            return Retour;
        }

        /// <summary>
        /// A call with no argument resolves to the parameterless overload, not to this default. The
        /// long? cast makes a row with a null no_pays simply fail the match.
        /// </summary>
        public List<Taxe> GetTaxes(long No_Pays = 1949696)
        {
            List<Taxe> Retour = new List<Taxe>();
            foreach (TClassTable Taxe in ((TClassTables)this._GroupeTaxe.GetTables("taxe")).A_Afficher)
            {
                if ((TypeQuarantaine)Taxe["quarantaine"] == TypeQuarantaine.NORMAL)
                {
                    // Rows of another country are only left out. As in the overload without a
                    // country, rows not in NORMAL quarantine are marked deleted.
                    if ((long?)Taxe["no_pays"] == No_Pays)
                        Retour.Add(new Taxe(Taxe));
                }
                else
                    Taxe.Delete();
            }
            return Retour;
        }

        public List<Taxe> GetTaxes(String No_Pays)
        {
            // Convert.ToInt64 throws on text that is not a number and turns null into 0.
            return GetTaxes(Convert.ToInt64(No_Pays));
        }

        /// <summary>
        /// Follows the GetTaxes pattern for one taxe row's rates. Each wrapper keeps the parent row
        /// so that MagicRefTaxe is available.
        /// </summary>
        public List<TauxTaxe> GetTauxTaxes(MagicNumber MagicTaxe)
        {
            List<TauxTaxe> Retour = new List<TauxTaxe>();
            TClassTable Taxe = ((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe];
            foreach (TClassTable TauxTaxe in ((TClassTables)Taxe.GetTables("tauxtaxe")).A_Afficher)
            {
                if ((TypeQuarantaine)TauxTaxe["quarantaine"] == TypeQuarantaine.NORMAL)
                    Retour.Add(new TauxTaxe(Taxe, TauxTaxe));
                else
                    TauxTaxe.Delete();
            }

            return Retour;
        }

        /// <summary>
        /// Reuses a row that already has the same country and ordre: it calls Restore on it and
        /// returns its handle, so this pair is not added twice. Only when there is no match does it
        /// add a row, read its pays record and set both key fields.
        /// </summary>
        public MagicNumber AddTaxe(ContexteMetier Context, long No_Pays, TypeTaxe TypeTaxe = TypeTaxe.VENTE)
        {
            TClassTables Taxes = this._GroupeTaxe.GetTables("taxe");
            foreach (TClassTable Lgn in Taxes)
            {
                if ((long)Lgn["no_pays"] == No_Pays && (TypeTaxe)Lgn["ordre"] == TypeTaxe)
                {
                    Lgn.Restore();
                    return Lgn.MagicNumber;
                }
            }

            TClassTable _Taxe = Taxes.AddNewClassTable();
            _Taxe.GetTable("pays").Read(Context, new ChampWhere("pays", "pays.no_pays = " + No_Pays));
            _Taxe["no_pays"] = No_Pays;
            _Taxe["ordre"] = (int)TypeTaxe;
            return _Taxe.MagicNumber;
        }

        public MagicNumber AddTaxe(ContexteMetier Context, String No_Pays, TypeTaxe TypeTaxe = TypeTaxe.VENTE)
        {
            return AddTaxe(Context, Convert.ToInt64(No_Pays), TypeTaxe);
        }

        /// <summary>
        /// Always adds a new rate row with no date, unlike the overload that takes a date.
        /// </summary>
        public MagicNumber AddTauxTaxe(MagicNumber MagicTaxe)
        {
            TClassTables Taxes = this._GroupeTaxe.GetTables("taxe");
            return ((TClassTables)Taxes[MagicTaxe].GetTables("tauxtaxe")).AddNewClassTable().MagicNumber;
        }

        public MagicNumber AddTauxTaxe(MagicNumber MagicTaxe, DateTime Date)
        {
            TClassTables Taxes = this._GroupeTaxe.GetTables("taxe");
            TClassTables TauxTaxes = Taxes[MagicTaxe].GetTables("tauxtaxe");
            foreach (TClassTable Lgn in TauxTaxes)
            {
                // A row matches when its date equals Date, or when it has no date and Date is
                // DateTime.MinValue. So AddTauxTaxe(x, DateTime.MinValue) reuses an undated row.
                if ((Lgn["date"] != null && (DateTime)Lgn["date"] == Date) || (Lgn["date"] == null && Date == DateTime.MinValue))
                {
                    Lgn.Restore();
                    return Lgn.MagicNumber;
                }
            }

            TClassTable TauxTaxe = TauxTaxes.AddNewClassTable();
            // Stores Date as given, keeping any time, unlike SetTauxTaxeDate.
            TauxTaxe["date"] = Date;
            return TauxTaxe.MagicNumber;
        }

        public void DeleteTaxe(MagicNumber MagicTaxe)
        {
            ((TClassTables)this._GroupeTaxe.GetTables("taxe")).Delete(MagicTaxe);
        }

        /// <summary>
        /// Gets or reuses the VENTE row for the country, then always adds a new undated rate row
        /// and sets both rates on it. Calling it twice for one country reuses the taxe row but
        /// leaves two rate rows.
        /// </summary>
        public void AddPays(RepGestionBase.ContexteMetier Context, long No_Pays, decimal taux1, decimal taux2 = 0)
        {
            MagicNumber MagicTaxe = AddTaxe(Context, No_Pays, TypeTaxe.VENTE);
            MagicNumber MagicTauxTaxe = AddTauxTaxe(MagicTaxe);
            SetTauxTaxeTaux(MagicTaxe, MagicTauxTaxe, taux1);
            SetTauxTaxeTaux2(MagicTaxe, MagicTauxTaxe, taux2);
        }

        public void DeleteTauxTaxe(MagicNumber MagicTaxe, MagicNumber MagicTauxTaxe)
        {
            ((TClassTables)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTables("tauxtaxe")).Delete(MagicTauxTaxe);
        }

        public bool IsDate(MagicNumber MagicTaxe, MagicNumber MagicTauxTaxe)
        {
            Object d = ((TClassTable)((TClassTables)((TClassTables)this._GroupeTaxe.GetTables("taxe"))[MagicTaxe].GetTables("tauxtaxe"))[MagicTauxTaxe])["date"];
            // False when the date is null or DateTime.MinValue, the same value GetTauxTaxeDate
            // returns for null.
            if ((d == null) || ((DateTime)d == DateTime.MinValue))
                return false;
            return true;
        }
        #endregion

        #region --- STATIC METHOD ----

        private static long ParseNumero(String Numero)
        {
            long Retour;
            // If parsing fails, Retour keeps 0, so "abc" becomes 0. Only a number can reach the
            // where text.
            long.TryParse(Numero, out Retour);
            return Retour;
        }

        public static MetierGroupeTaxe LoadFromGroupeTaxe(ContexteMetier Contexte, String No_Groupe_Taxe)
        {
            MetierGroupeTaxe Retour = new MetierGroupeTaxe();
            // Filters only the root table by group number, so every country and rate row of the
            // group is loaded.
            Retour.Load(Contexte, new ChampWhere("groupe_taxe", String.Format("groupe_taxe.no_groupe_taxe = {0}", ParseNumero(No_Groupe_Taxe))));
            return Retour;
        }

        /// <summary>
        /// Adds filters on taxe by country and on tauxtaxe by a validity range that contains the
        /// date, both ends included. The date is formatted by StringSQL.FormatSQLDate and quoted.
        /// </summary>
        public static MetierGroupeTaxe LoadFromGroupeTaxe(ContexteMetier Contexte, long No_Groupe_Taxe, long No_Pays, DateTime DateDeValiditer)
        {
            MetierGroupeTaxe Retour = new MetierGroupeTaxe();
            Retour.Load(Contexte,
                new ChampWhere("groupe_taxe", String.Format("groupe_taxe.no_groupe_taxe = {0}", No_Groupe_Taxe)),
                new ChampWhere("taxe", String.Format("taxe.no_pays = {0}", No_Pays)),
                new ChampWhere("tauxtaxe", String.Format("tauxtaxe.date_debut <= '{0}' AND tauxtaxe.date_fin >= '{0}'", StringSQL.FormatSQLDate(DateDeValiditer))));
            return Retour;
        }

        /// <summary>
        /// Both numbers go through ParseNumero. The rate rows are not filtered by date.
        /// </summary>
        public static MetierGroupeTaxe LoadFromGroupeTaxe(ContexteMetier Contexte, String No_Groupe_Taxe, String No_Pays)
        {
            MetierGroupeTaxe Retour = new MetierGroupeTaxe();
            Retour.Load(Contexte,
                new ChampWhere("groupe_taxe", String.Format("groupe_taxe.no_groupe_taxe = {0}", ParseNumero(No_Groupe_Taxe))),
                new ChampWhere("taxe", String.Format("taxe.no_pays = {0}", ParseNumero(No_Pays)))
                );
            return Retour;
        }

        #endregion


        #region --- MANAGER -------

        /// <summary>
        /// Returns the error codes described in the attribute, and an empty list when no check
        /// fails. Only codes 1, 3 and 4 are added here.
        /// </summary>
        [ErreurAttribut(@"1 : Nom du groupe non défini
                         2 : Parité nulle
                         3 : Il est possible de créer de code TVA que sur le TLR
                         4 : Le code de tva est obligatoire")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Retour = new List<int>();

            if (this.GetGroupeTaxeLibelle() == null || this.GetGroupeTaxeLibelle() == "")
                Retour.Add(1);

            // A new group on a context where IsTLR is false gives code 3.
            if (this.IsCreation() == true && ContexteMetier.IsTLR == false)
                Retour.Add(3);

            // The null test comes first so that the int cast never sees null. Both null and 0 give
            // code 4.
            if (this._GroupeTaxe["code_tva"] == null || (int)this._GroupeTaxe["code_tva"] == 0)
                Retour.Add(4);

            return Retour;
        }

        /// <summary>
        /// Takes the VENTE taxe row for the country and the first rate row whose range contains
        /// Date, whatever its own ordre. If nothing matches, PVTTC is returned unchanged.
        /// </summary>
        public decimal CalculHT(long No_Pays, DateTime Date, decimal PVTTC, int Round)
        {
            foreach (TClassTable Taxe in this._GroupeTaxe.GetTables("taxe"))
            {
                if ((long)Taxe["no_pays"] == No_Pays && (TypeTaxe)Taxe["ordre"] == TypeTaxe.VENTE)
                {
                    foreach (TClassTable TauxTaxe in Taxe.GetTables("tauxtaxe"))
                    {
                        if ((DateTime)TauxTaxe["date_debut"] <= Date && (DateTime)TauxTaxe["date_fin"] >= Date)
                        {
                            // Takes the tax out of a price that includes it. TTC 120 with taux
                            // 0.2: 120 × 0.2 / 1.2 = 20, so 100 is returned. Math.Round on a
                            // decimal rounds halves to even, so 0.125 becomes 0.12 at Round 2.
                            decimal Montant = Math.Round(((PVTTC * (decimal)TauxTaxe["taux"])) / (1 + (decimal)TauxTaxe["taux"]), Round);
                            return (PVTTC - Montant);
                        }
                    }
                }
            }
            return PVTTC;
        }

        public decimal CalculHT(decimal PVTTC, decimal Taux, int Round)
        {
            // Same formula as the lookup overload, with the rate passed in.
            decimal Montant = Math.Round(((PVTTC * Taux)) / (1 + Taux), Round);
            return (PVTTC - Montant);
        }


        /// <summary>
        /// Uses the same row search as CalculHT. The tax is computed on the price without tax and
        /// then added, and PVHT is returned unchanged when no row matches.
        /// </summary>
        public decimal CalculTTC(long No_Pays, DateTime Date, decimal PVHT, int Round)
        {
            foreach (TClassTable Taxe in this._GroupeTaxe.GetTables("taxe"))
            {
                if ((long)Taxe["no_pays"] == No_Pays && (TypeTaxe)Taxe["ordre"] == TypeTaxe.VENTE)
                {
                    foreach (TClassTable TauxTaxe in Taxe.GetTables("tauxtaxe"))
                    {
                        if ((DateTime)TauxTaxe["date_debut"] <= Date && (DateTime)TauxTaxe["date_fin"] >= Date)
                        {
                            // HT 10.05 with taux 0.055: 0.55275 rounds to 0.55 at Round 2, giving
                            // 10.60.
                            decimal Montant = Math.Round(PVHT * (decimal)TauxTaxe["taux"], Round);
                            return (PVHT + Montant);
                        }
                    }
                }
            }
            return PVHT;
        }

        /// <summary>
        /// Same as CalculTTC but with taux2. HT 100 with taux2 0.09975: 9.975 rounds to 9.98 at
        /// Round 2, giving 109.98.
        /// </summary>
        public decimal CalculTTC2(long No_Pays, DateTime Date, decimal PVHT, int Round)
        {
            foreach (TClassTable Taxe in this._GroupeTaxe.GetTables("taxe"))
            {
                if ((long)Taxe["no_pays"] == No_Pays && (TypeTaxe)Taxe["ordre"] == TypeTaxe.VENTE)
                {
                    foreach (TClassTable TauxTaxe in Taxe.GetTables("tauxtaxe"))
                    {
                        if ((DateTime)TauxTaxe["date_debut"] <= Date && (DateTime)TauxTaxe["date_fin"] >= Date)
                        {
                            decimal Montant = Math.Round(PVHT * (decimal)TauxTaxe["taux2"], Round);
                            return (PVHT + Montant);
                        }
                    }
                }
            }
            return PVHT;
        }

        public decimal CalculTTC(decimal PVHT, decimal Taux, int Round)
        {
            // Same formula as the lookup overload, with the rate passed in.
            decimal Montant = Math.Round(PVHT * Taux, Round);
            return (PVHT + Montant);
        }


        /// <summary>
        /// Searches the FEDERALE row instead of VENTE. If no row matches, PVTTC is returned
        /// unchanged.
        /// </summary>
        public decimal CalculFederale(long No_Pays, DateTime Date, decimal PVTTC, int Round)
        {
            foreach (TClassTable Taxe in this._GroupeTaxe.GetTables("taxe"))
            {
                if ((long)Taxe["no_pays"] == No_Pays && (TypeTaxe)Taxe["ordre"] == TypeTaxe.FEDERALE)
                {
                    foreach (TClassTable TauxTaxe in Taxe.GetTables("tauxtaxe"))
                    {
                        if ((DateTime)TauxTaxe["date_debut"] <= Date && (DateTime)TauxTaxe["date_fin"] >= Date)
                        {
                            // Returns the whole amount with the rate applied, not just the tax.
                            // 100 with taux 0.05 gives 105.00.
                            return Math.Round(PVTTC * (1 + (decimal)TauxTaxe["taux"]), Round);
                        }
                    }
                }
            }
            return PVTTC;
        }

        public decimal CalculFederale(decimal PVTTC, decimal Taux, int Round)
        {
            // Same formula as the lookup overload, with the rate passed in.
            return Math.Round(PVTTC * (1 + Taux), Round);
        }

        #endregion

        #region --- OBJET -------

        /// <summary>
        /// Read-only view of one taxe row. The constructor is internal, so outside code gets these
        /// only through GetTaxes.
        /// </summary>
        public class Taxe : MetierData
        {
            private TClassTable _Taxe;

            /// <summary>
            /// The handle to pass back to GetTauxTaxes, DeleteTaxe and the per-row accessors.
            /// </summary>
            public MagicNumber MagicRef { get { return this._Taxe.MagicNumber; } }

            /// <summary>
            /// Constructeur interne (résultat du MetierGroupeTaxe.GetTaxes)
            /// </summary>
            /// <param name="Taxe">La table des taxes</param>
            internal Taxe(TClassTable Taxe)
                : base(Taxe)
            {
                this._Taxe = Taxe;
            }

            public string Pays
            {
                get
                {
                    TClassTable LeTablePays = this._Taxe.GetTable("pays");
                    // Country and province are each styled and then joined with a space. The Trim
                    // removes the extra space when the styled province is empty.
                    return (FormatString.StylePrenom((string)LeTablePays["pays"]) + " " + FormatString.StylePrenom((string)LeTablePays["province"])).Trim();
                }
            }

            public TypeTaxe TypeTaxe
            {
                get
                {
                    // ordre is unboxed as Int32 first, since it is stored as an int, and then
                    // turned into the enum.
                    return (TypeTaxe)(Int32)this._Taxe["ordre"];
                }
            }

            public TypeQuarantaine Quarantaine
            {
                get
                {
                    return (TypeQuarantaine)this._Taxe["quarantaine"];
                }
            }
        }

        /// <summary>
        /// Wraps one rate row together with its parent taxe row. The Set and Delete methods for
        /// rates need both handles.
        /// </summary>
        public class TauxTaxe : MetierData
        {
            #region --- DECLARE ---

            private TClassTable _TauxTaxe;
            private TClassTable _Taxe;

            #endregion

            #region --- CONSTRUCTOR -----

            /// <summary>
            /// Constructeur interne (résultat du MetierGroupeTaxe.GetTauxTaxes)
            /// </summary>
            /// <param name="Taxe">La table des taxes</param>
            internal TauxTaxe(TClassTable Taxe, TClassTable TauxTaxe)
                : base(TauxTaxe)
            {
                this._Taxe = Taxe;
                this._TauxTaxe = TauxTaxe;
            }

            #endregion

            #region --- ACCESSORS ----

            public MagicNumber MagicRef { get { return this._TauxTaxe.MagicNumber; } }

            public MagicNumber MagicRefTaxe { get { return this._Taxe.MagicNumber; } }

            /// <summary>
            /// The setter writes straight into the row, with the same effect as SetTauxTaxeTaux.
            /// </summary>
            public decimal Taux
            {
                get
                {
                    return (decimal)this._TauxTaxe["taux"];
                }
                set
                {
                    this._TauxTaxe["taux"] = value;
                }
            }

            public decimal Taux2
            {
                get
                {
                    return (decimal)this._TauxTaxe["taux2"];
                }
                set
                {
                    this._TauxTaxe["taux2"] = value;
                }
            }

            /// <summary>
            /// The getter unboxes directly, so it needs a date to be present, unlike
            /// GetTauxTaxeDate which maps null to MinValue. The setter keeps any time, unlike
            /// SetTauxTaxeDate.
            /// </summary>
            public DateTime Date
            {
                get
                {
                    return (DateTime)this._TauxTaxe["date"];
                }
                set
                {
                    this._TauxTaxe["date"] = value;
                }
            }

            public TypeQuarantaine Quarantaine
            {
                get
                {
                    return (TypeQuarantaine)this._TauxTaxe["quarantaine"];
                }
            }

            #endregion
        }

        /// <summary>
        /// Describes the root table. Each time a root row is built, a taxe collection using
        /// Ref_Taxe is created under it, and quarantaine is forced to RW.
        /// </summary>
        private class Ref_Groupe_Taxe : TRefTable
        {
            public Ref_Groupe_Taxe()
                : base("groupe_taxe")
            {
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    TClassTables Taxes = new TClassTables(e.Parent, new Ref_Taxe());
                    e.Parent.Comportement.Force(TypeRW.RW, "quarantaine");
                };
            }
        }

        /// <summary>
        /// Each taxe row gets a tauxtaxe collection and one pays record. The table names given to
        /// Ref_TauxTaxe and Ref_Pays are the ones later passed to GetTables and GetTable.
        /// </summary>
        private class Ref_Taxe : TRefTable
        {
            public Ref_Taxe()
                : base("taxe")
            {
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    TClassTables TauxTaxes = new TClassTables(e.Parent, new Ref_TauxTaxe());
                    TClassTable Pays = new TClassTable(e.Parent, new Ref_Pays());
                    e.Parent.SetLecture("flag", 0);
                    e.Parent.SetLecture("quarantaine", 0);
                };
            }
        }

        /// <summary>
        /// date_debut and date_fin are forced to RWI because the lookups, the Calcul methods and
        /// the date-filtered loader read them. ptr is forced to write-only and set to 0 on each new
        /// rate row.
        /// </summary>
        private class Ref_TauxTaxe : TRefTable
        {
            public Ref_TauxTaxe()
                : base("tauxtaxe")
            {
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    e.Parent.Comportement.Force(TypeRW.RWI, "date_debut", "date_fin");
                    e.Parent.Comportement.Force(TypeRW.W, "ptr");
                    e.Parent.SetLecture("ptr", 0);
                    e.Parent["ptr"] = 0;
                    e.Parent.SetLecture("quarantaine", 0);
                };
            }
        }

        /// <summary>
        /// The whole country table is RWI by default. On construction every field is then forced to
        /// W, except the five that the getters and the audit snapshots read, which are set back to
        /// RWI.
        /// </summary>
        private class Ref_Pays : TRefTable
        {
            public Ref_Pays()
                : base("pays")
            {
                TypeRW = TypeRW.RWI;
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    e.Parent.Comportement.ForceAll(TypeRW.W);
                    e.Parent.Comportement.Force(TypeRW.RWI, "pays", "province", "no_pays", "nomtaxe1", "nomtaxe2");
                };
            }
        }

        #endregion
    }
}
