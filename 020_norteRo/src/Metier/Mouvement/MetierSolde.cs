/*
 * Edits a plan made of one header row (step count ndemarque, day counts periode1 to periode5, date
 * range, rounding rule), one soldemagasin row per shop holding date1 to date6 and date_fin, and
 * one soldeprix row per article holding pvs1 to pvs6 amounts and p1 to p6 ratios. Shops are read
 * first by LoadMagasins into _DicNomMagasins; a header is then loaded or created, and the
 * after-load handler links each soldemagasin row to its InfoMagasin. A model is read with
 * LoadModele or LoadCritMod through _LoadPartiel, which attaches each article's soldeprix row to
 * its shop row. Date setters rebuild step dates with _ReCalCulDate, amount setters write one step
 * and cascade to later ones, GetPrix groups articles into SoldePrix lines, and the before-save
 * handler prunes rows whose ratios are all zero. The Sauvegarde overloads repeat a load-then-set
 * cycle per critmod inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RepMetier;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using logger;
using LoadResources;
using Filters;
using System.Runtime.InteropServices.ComTypes;
using TemplateObjet;
using TemplateObjet.API;
using TemplateObjet.ParamsControl;
using Constantes = RepCommon.Constantes;
using Replication = RepGestionBase.Replication;
using TemplateObjet.ParamsControl.TypeParametre;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Also serves IOptionOArondi through GetArrondi, which hands back the rounding rule read from
    /// the header's typearrondi XML after load and written back to it just before save.
    /// </summary>
    public class MetierSolde : CMetier,IOptionOArondi
    {
        /// <summary>
        /// Dans la V.5910 le nombre de démarque maximum est le 6 car il va jusqu'à p6.
        /// mais dans la 5.911 le nombre de démarque max est de 9 et que p6 à été définie dans la dernière 
        /// décimal de p1. Pour conserver la compatibilité avec les vielles version on conserve la limite à 6 en atendant une refonte complème
        /// du méchanisme p1-p6.
        /// </summary>
        public const int _MaxDemarque = 6;
        /// <summary>
        /// View over one period day count of the header. It stores no value of its own: reads and
        /// writes go straight to the owning MetierSolde, so the range check of
        /// GetSoldeEntetePeriode (1 to _MaxDemarque - 1) applies on each access.
        /// </summary>
        public class Periode : IMetierData
        {
            private int _NPeriode = 0;
            private MetierSolde _MetierSolde = null;

            public int NPeriode
            {
                get { return _NPeriode; }
            }

            /// <summary>
            /// Setting a different value rebuilds the step dates of every shop row through
            /// SetSoldeEntetePeriode; setting the value already stored changes nothing.
            /// </summary>
            public int Valeur
            {
                get
                { return _MetierSolde.GetSoldeEntetePeriode(_NPeriode); }
                set
                { _MetierSolde.SetSoldeEntetePeriode(_NPeriode, value); }
            }

            /// <summary>
            /// Created by GetPeriodes, which numbers the views from 1 to ndemarque - 1.
            /// </summary>
            internal Periode(int NPeriode, MetierSolde MetierSolde)
            {
                this._NPeriode = NPeriode;
                this._MetierSolde = MetierSolde;
            }


        }
        /// <summary>
        /// One shop as read by LoadMagasins. The same object is reachable from _DicNomMagasins by
        /// no_magasin and, once linked, from _DicMagicMagasins by its soldemagasin row key, so a
        /// change made through one dictionary shows in the other.
        /// </summary>
        public class InfoMagasin : IMetierData
        {
            /// <summary>
            /// The first five query columns in order: ordermagasin, code_magasin, nom, ville,
            /// t_nomsociete. Index 0 is converted to Int32 and used as the shop sort key throughout
            /// this class.
            /// </summary>
            public object[] Nom = null;
            public string Symbole = "";
            public long No_Monnaies = 0;
            /// <summary>
            /// Whether the shop takes part in the plan. LoadMagasins sets it from its Creation
            /// flag, the after-load handler replaces it with quarantaine == 0 of the linked row,
            /// and the before-save handler keeps or deletes the shop row according to it.
            /// </summary>
            public bool ActifPlan = false;
            /// <summary>
            /// When true, _PVMag takes the article's pvaht column as base instead of pva.
            /// </summary>
            public bool enpvht = false;
            /// <summary>
            /// Linked soldemagasin row; null until the after-load handler or AddMagasin links one,
            /// and reset to null when the before-save handler drops a row that was never saved.
            /// </summary>
            public TClassTable SoldeMagasin = null;
        }
        /// <summary>
        /// Per-shop view returned by GetMagasins. Dates are read straight from the linked
        /// soldemagasin row and come back as DateTime.MinValue when the column is null; writes go
        /// through MetierSolde so date1 and date_fin stay ordered and the intermediate dates are
        /// rebuilt.
        /// </summary>
        public class SoldeMagasin : IMetierData
        {
            private InfoMagasin _InfoMagasin = null;
            private MetierSolde _MetierSolde = null;

            /// <summary>
            /// Setting date1 may also push date_fin up to the same day, and then rebuilds date2
            /// onwards from the header periods.
            /// </summary>
            public DateTime Date1
            {
                get
                {
                    if (_InfoMagasin.SoldeMagasin["date1"] != null)
                    {
                        return Convert.ToDateTime(_InfoMagasin.SoldeMagasin["date1"]);
                    }
                    return DateTime.MinValue;
                }
                set
                {
                    _MetierSolde.SetSoldeMagasinDateDebut(MagicMagasin, value);
                }
            }

            /// <summary>
            /// Date2 to Date6 have no setter because _ReCalCulDate derives them from date1 plus the
            /// header day counts, each capped at date_fin; steps above ndemarque are null and read
            /// as DateTime.MinValue here.
            /// </summary>
            public DateTime Date2
            {
                get
                {
                    if (_InfoMagasin.SoldeMagasin["date2"] != null)
                    {
                        return Convert.ToDateTime(_InfoMagasin.SoldeMagasin["date2"]);
                    }
                    return DateTime.MinValue;
                }
            }

            public DateTime Date3
            {
                get
                {
                    if (_InfoMagasin.SoldeMagasin["date3"] != null)
                    {
                        return Convert.ToDateTime(_InfoMagasin.SoldeMagasin["date3"]);
                    }
                    return DateTime.MinValue;
                }
            }

            public DateTime Date4
            {
                get
                {
                    if (_InfoMagasin.SoldeMagasin["date4"] != null)
                    {
                        return Convert.ToDateTime(_InfoMagasin.SoldeMagasin["date4"]);
                    }
                    return DateTime.MinValue;
                }
            }

            public DateTime Date5
            {
                get
                {
                    if (_InfoMagasin.SoldeMagasin["date5"] != null)
                    {
                        return Convert.ToDateTime(_InfoMagasin.SoldeMagasin["date5"]);
                    }
                    return DateTime.MinValue;
                }
            }

            public DateTime Date6
            {
                get
                {
                    if (_InfoMagasin.SoldeMagasin["date6"] != null)
                    {
                        return Convert.ToDateTime(_InfoMagasin.SoldeMagasin["date6"]);
                    }
                    return DateTime.MinValue;
                }
            }

            /// <summary>
            /// Setting date_fin may pull date1 back to the same day before the step dates are
            /// rebuilt.
            /// </summary>
            public DateTime DateFin
            {
                get
                {
                    if (_InfoMagasin.SoldeMagasin["date_fin"] != null)
                    {
                        return Convert.ToDateTime(_InfoMagasin.SoldeMagasin["date_fin"]);
                    }
                    return DateTime.MinValue;
                }
                set
                {
                    _MetierSolde.SetSoldeMagasinDateFin(MagicMagasin, value);
                }
            }

            public object[] NomMagasin
            {
                get { return _InfoMagasin.Nom; }
            }

            /// <summary>
            /// Key of the linked soldemagasin row; SetSoldeMagasinDateDebut, SetSoldeMagasinDateFin
            /// and SetMagasinCheck find the row or the shop by it.
            /// </summary>
            public Replication.MagicNumber MagicMagasin
            { get { return _InfoMagasin.SoldeMagasin.MagicNumber; } }

            /// <summary>
            /// The setter goes through SetMagasinCheck, which keeps the flag true when only one
            /// shop is known, so a lone shop cannot be deselected from here.
            /// </summary>
            public bool SelectMagasin
            {
                get { return _InfoMagasin.ActifPlan; }
                set { _MetierSolde.SetMagasinCheck(_InfoMagasin.SoldeMagasin.MagicNumber, value); }
            }

            public InfoMagasin InfoMagasin
            {
                get { return _InfoMagasin; }
            }

            internal SoldeMagasin(InfoMagasin InfoMagasin, MetierSolde MetierSolde)
            {
                this._InfoMagasin = InfoMagasin;
                this._MetierSolde = MetierSolde;
            }


        }
        /// <summary>
        /// One line of the grid built by GetPrix from a _DonneeSolde group. The constructor turns
        /// the group's critmods, sizes and shops into display strings once; the amount and ratio
        /// accessors then read or write the soldeprix rows whose keys were gathered in ListMagic.
        /// </summary>
        public class SoldePrix : IMetierData
        {
            private _DonneeSolde _DonneeSolde;
            private MetierSolde _MetierSolde;
            /// <summary>
            /// Keys of the grouped articles' soldeprix rows, in the order of the group's sorted
            /// ListArticle. Getters read only the first key's row, while setters write to every key
            /// in the list.
            /// </summary>
            private List<Replication.MagicNumber> ListMagic = new List<Replication.MagicNumber>();
            private readonly string _Niveau1 = "";
            private readonly string _Niveau2 = "";
            private readonly string _Niveau3 = "";
            private readonly string _Niveau4 = "";
            private readonly string _Symbole = "";
            /// <summary>
            /// Smallest libtaille ordre found in the group, or 0 as soon as an article belongs to a
            /// critmod whose pm is false; starting at int.MaxValue lets the first smaller ordre
            /// replace it.
            /// </summary>
            private readonly int _MinOrdre = int.MaxValue;
            private readonly string _Taille = "";
            private readonly string _Magasin = "";
            /// <summary>
            /// Overwritten per article in the constructor, so it ends as the _PVMag base of the
            /// last article in the group.
            /// </summary>
            private readonly decimal _Pv;
            /// <summary>
            /// Nom[0] of the first shop once the group's shops are sorted; GetPrix sorts the lines
            /// by it.
            /// </summary>
            private readonly int _OrderMagasin = 0;

            public string NomMagasin
            { get { return _Magasin; } }

            public int OrderMagasin
            {
                get { return _OrderMagasin; }
            }

            public string Symbole
            { get { return _Symbole; } }

            public string Niveau1
            { get { return _Niveau1; } }

            public string Niveau2
            { get { return _Niveau2; } }

            public string Niveau3
            { get { return _Niveau3; } }

            public string Niveau4
            { get { return _Niveau4; } }

            public string Taille
            { get { return _Taille; } }

            public int Ordre
            { get { return _MinOrdre; } }

            public decimal Pv
            { get { return _Pv; } }

            /// <summary>
            /// Pvs1 to Pvs6 pass Intelligent true, so writing step N also cascades into the steps
            /// after it (see SetSoldePrixPVSX), and each write sets _IsSaisie so IsSaisie reports
            /// an edit.
            /// </summary>
            public decimal Pvs1
            {
                get { return _MetierSolde.GetSoldePrixPVSX(ListMagic, 1); }
                set { _MetierSolde.SetSoldePrixPVSX(ListMagic, 1, value, true); _MetierSolde._IsSaisie = true; }
            }

            public decimal Pvs2
            {
                get { return _MetierSolde.GetSoldePrixPVSX(ListMagic, 2); }
                set { _MetierSolde.SetSoldePrixPVSX(ListMagic, 2, value, true); _MetierSolde._IsSaisie = true; }
            }

            public decimal Pvs3
            {
                get { return _MetierSolde.GetSoldePrixPVSX(ListMagic, 3); }
                set { _MetierSolde.SetSoldePrixPVSX(ListMagic, 3, value, true); _MetierSolde._IsSaisie = true; }
            }

            public decimal Pvs4
            {
                get { return _MetierSolde.GetSoldePrixPVSX(ListMagic, 4); }
                set { _MetierSolde.SetSoldePrixPVSX(ListMagic, 4, value, true); _MetierSolde._IsSaisie = true; }
            }

            public decimal Pvs5
            {
                get { return _MetierSolde.GetSoldePrixPVSX(ListMagic, 5); }
                set { _MetierSolde.SetSoldePrixPVSX(ListMagic, 5, value, true); _MetierSolde._IsSaisie = true; }
            }

            public decimal Pvs6
            {
                get { return _MetierSolde.GetSoldePrixPVSX(ListMagic, 6); }
                set { _MetierSolde.SetSoldePrixPVSX(ListMagic, 6, value, true); _MetierSolde._IsSaisie = true; }
            }

            /// <summary>
            /// Same as the PvsN properties with the step as an argument; a step outside 1 to
            /// _MaxDemarque raises UEG_Exception.
            /// </summary>
            public decimal GetPv(int Index)
            { return _MetierSolde.GetSoldePrixPVSX(ListMagic, Index); }

            public void SetPv(int Index, decimal value)
            {
                _MetierSolde.SetSoldePrixPVSX(ListMagic, Index, value, true); _MetierSolde._IsSaisie = true;
            }


            /// <summary>
            /// Same as the PN properties with the step as an argument, under the same 1 to
            /// _MaxDemarque range.
            /// </summary>
            public decimal GetP(int Index)
            { return _MetierSolde.GetSoldePrixPX(ListMagic, Index); }

            public void SetP(int Index, decimal value)
            {
                _MetierSolde.SetSoldePrixPX(ListMagic, Index, value, true); _MetierSolde._IsSaisie = true;
            }

            /// <summary>
            /// P1 to P6 go through SetSoldePrixPX, which derives the pvs amount of each written
            /// step from the ratio, so writing a P value also rewrites the matching pvs value.
            /// </summary>
            public decimal P1
            {
                get { return _MetierSolde.GetSoldePrixPX(ListMagic, 1); }
                set { _MetierSolde.SetSoldePrixPX(ListMagic, 1, value, true); _MetierSolde._IsSaisie = true; }
            }

            public decimal P2
            {
                get { return _MetierSolde.GetSoldePrixPX(ListMagic, 2); }
                set { _MetierSolde.SetSoldePrixPX(ListMagic, 2, value, true); _MetierSolde._IsSaisie = true; }
            }

            public decimal P3
            {
                get { return _MetierSolde.GetSoldePrixPX(ListMagic, 3); }
                set { _MetierSolde.SetSoldePrixPX(ListMagic, 3, value, true); _MetierSolde._IsSaisie = true; }
            }

            public decimal P4
            {
                get { return _MetierSolde.GetSoldePrixPX(ListMagic, 4); }
                set { _MetierSolde.SetSoldePrixPX(ListMagic, 4, value, true); _MetierSolde._IsSaisie = true; }
            }

            public decimal P5
            {
                get { return _MetierSolde.GetSoldePrixPX(ListMagic, 5); }
                set { _MetierSolde.SetSoldePrixPX(ListMagic, 5, value, true); _MetierSolde._IsSaisie = true; }
            }

            public decimal P6
            {
                get { return _MetierSolde.GetSoldePrixPX(ListMagic, 6); }
                set { _MetierSolde.SetSoldePrixPX(ListMagic, 6, value, true); _MetierSolde._IsSaisie = true; }
            }


            /// <summary>
            /// Builds the display strings in three passes: level labels and pm-false critmods from
            /// the critmods, then sizes, shop set, base and row keys from the articles, then shop
            /// labels in ordermagasin order.
            /// </summary>
            internal SoldePrix(_DonneeSolde DonneeSolde, MetierSolde MetierSolde, IParamsValues ParamsValues)
            {
                this._DonneeSolde = DonneeSolde;
                _MetierSolde = MetierSolde;
                HashSet<string> Hash1 = new HashSet<string>();
                HashSet<string> Hash2 = new HashSet<string>();
                HashSet<string> Hash3 = new HashSet<string>();
                HashSet<string> Hash4 = new HashSet<string>();
                HashSet<long> HashNoCritModPM = new HashSet<long>();
                string Codification;
                foreach (TClassTable aCritmod in ((_DonneeSolde)this._DonneeSolde).HashCritmod)
                {
                    // Each level label is formatted with FormatString.StylePrenom and kept once;
                    // empty results are skipped so they add no gap to the joined text.
                    Codification = FormatString.StylePrenom((string)aCritmod.GetTable("niveau1")["libelle"]);
                    if (!Hash1.Contains(Codification) && Codification != "")
                        Hash1.Add(Codification);
                    Codification = FormatString.StylePrenom((string)aCritmod.GetTable("niveau2")["libelle"]);
                    if (!Hash2.Contains(Codification) && Codification != "")
                        Hash2.Add(Codification);
                    Codification = FormatString.StylePrenom((string)aCritmod.GetTable("niveau3")["libelle"]);
                    if (!Hash3.Contains(Codification) && Codification != "")
                        Hash3.Add(Codification);
                    Codification = FormatString.StylePrenom((string)aCritmod.GetTable("niveau4")["libelle"]);
                    if (!Hash4.Contains(Codification) && Codification != "")
                        Hash4.Add(Codification);
                    // Critmods with pm false are collected so their articles count as one
                    // single-price entry instead of one entry per size.
                    if (!Convert.ToBoolean(aCritmod["pm"]))
                    {
                        HashNoCritModPM.Add(Convert.ToInt64(aCritmod["no_critmod"]));
                    }
                }
                _Niveau1 = _FormatHash(Hash1);
                _Niveau2 = _FormatHash(Hash2);
                _Niveau3 = _FormatHash(Hash3);
                _Niveau4 = _FormatHash(Hash4);

                Dictionary<int, string> DicCodeTaille = new Dictionary<int, string>();
                HashSet<long> NoMagasin = new HashSet<long>();
                foreach (TClassTable Article in ((_DonneeSolde)this._DonneeSolde).ListArticle)
                {
                    TClassTable LibTaille = Article.GetTable("libtaille");
                    // For an article of a pm-false critmod the size text is one translated label
                    // stored under key 0, and _MinOrdre falls to 0.
                    if (HashNoCritModPM.Contains(Convert.ToInt64(Article["no_critmod"])))
                    {
                        _MinOrdre = 0;
                        if (!DicCodeTaille.ContainsKey(0))
                            DicCodeTaille.Add(0, LoadPack.Translate("Prix unique"));
                    }
                    else
                    {
                        // Size labels are keyed by ordre, so two sizes sharing an ordre show only
                        // the first label met. Example: ordres 3, 1, 3 with labels m, s, m give
                        // keys 1 and 3 and, after sorting, the text "S, M".
                        int Ordre = (int)LibTaille["ordre"];
                        if (_MinOrdre > Ordre)
                            _MinOrdre = Ordre;
                        if (!DicCodeTaille.ContainsKey(Ordre))
                            DicCodeTaille.Add(Ordre, ((string)LibTaille["libelle"]).ToUpper());
                    }
                    // Shops are gathered in a set so a shop with several articles in the group is
                    // listed once.
                    long no_magasin = Convert.ToInt64(Article["no_magasin"]);
                    if (!NoMagasin.Contains(no_magasin))
                        NoMagasin.Add(no_magasin);
                    _Pv = ((MetierSolde)this._MetierSolde)._PVMag(Article);
                    ListMagic.Add(Article.GetTable("soldeprix").MagicNumber);
                }
                // Keys are sorted so the sizes appear by ordre rather than in article order.
                List<int> OrderLibTaille = new List<int>();
                OrderLibTaille.AddRange(DicCodeTaille.Keys);
                OrderLibTaille.Sort();
                List<string> List = new List<string>();
                foreach (int Order in OrderLibTaille)
                    List.Add(DicCodeTaille[Order]);
                _Taille = _Format(List);

                // Sort HashNoMagasin et afficher
                HashSet<string> HashMagasin = new HashSet<string>();

                List<long> ListNoMagasin = new List<long>();
                ListNoMagasin.AddRange(NoMagasin);
                // Shops are ordered by Nom[0] before labels are built; _Symbole therefore ends as
                // the symbol of the last shop in that order.
                ListNoMagasin.Sort(delegate (long x, long y)
                {
                    return Convert.ToInt32(MetierSolde._DicNomMagasins[x].Nom[0]).CompareTo(Convert.ToInt32(MetierSolde._DicNomMagasins[y].Nom[0]));
                });

                foreach (long no_magasin in ListNoMagasin)
                {
                    InfoMagasin Infoamgasin = MetierSolde._DicNomMagasins[no_magasin];
                    _Symbole = Infoamgasin.Symbole;
                    // The shop label comes from ProcedureFormatage.PMagasin with the user params;
                    // duplicates are dropped and the set is joined without alphabetical sorting.
                    string Lettre = ProcedureFormatage.PMagasin(ParamsValues, null, Infoamgasin.Nom);
                    if (!HashMagasin.Contains(Lettre))
                        HashMagasin.Add(Lettre);
                }
                _Magasin = _FormatHash(HashMagasin, false);
                // ListNoMagasin[0] needs at least one article in the group; GetPrix creates a
                // group only when adding an article to it, so the list is not empty there.
                _OrderMagasin = Convert.ToInt32(MetierSolde._DicNomMagasins[ListNoMagasin[0]].Nom[0]);
            }

            /// <summary>
            /// Copies the set to a list, sorts it with the default string comparison unless sort is
            /// false, and joins it with _Format.
            /// </summary>
            private string _FormatHash(HashSet<string> Hash, bool sort = true)
            {
                List<string> List = new List<string>();
                List.AddRange(Hash);
                if (sort)
                {
                    List.Sort();
                }
                return _Format(List);
            }

            /// <summary>
            /// Joins with ", " between entries; an empty entry still brings its separator, so "A",
            /// "", "B" gives "A, , B".
            /// </summary>
            private string _Format(List<string> List)
            {
                bool rajout = false;
                StringBuilder SB = new StringBuilder();
                foreach (string str in List)
                {
                    if (rajout)
                    {
                        SB.Append(", ");
                    }
                    if (str != "")
                        SB.Append(str);
                    rajout = true;
                }
                return SB.ToString();
            }
        }

        /// <summary>
        /// Grouping bucket shared by GetPrix and the shop-adding Sauvegarde: the model, the
        /// distinct critmods that supplied articles, and the articles in the group.
        /// </summary>
        internal class _DonneeSolde
        {
            public TClassTable Modele = null;
            public HashSet<TClassTable> HashCritmod = new HashSet<TClassTable>();
            public List<TClassTable> ListArticle = new List<TClassTable>();
        }

        #region Declaration

        /// <summary>
        /// Permet d'avertire de certain evenement dans les classtable.
        /// </summary>
        public class FiltreEventArg : EventArgs
        {
            /// <summary>
            /// XML form of the filter used by a bulk save, taken from CalCulQueryMassif and passed
            /// to EvSauvegardeParFiltre listeners.
            /// </summary>
            public readonly string XMLFilter = "";
            public FiltreEventArg(string XMLFilter)
            {
                this.XMLFilter = XMLFilter;
            }
        }

        /// <summary>
        /// Header row created in NewClass; the plan getters and setters read it, and its
        /// soldemagasin collection holds the per-shop rows.
        /// </summary>
        private TClassTable _SoldeEntete;
        /// <summary>
        /// Articles of the loaded model keyed by no_article, holding only those of shops active at
        /// load time; null before the first model load and after ClearModele, so the no_article
        /// overloads of the Set methods need a model loaded.
        /// </summary>
        private Dictionary<long, TClassTable> _DicArticle;
        /// <summary>
        /// Model tree read by _LoadPartiel (modele, critmod, article, then soldeprix and
        /// libtaille); null when no model is loaded, in which case GetPrix returns an empty list.
        /// </summary>
        private TClassTable _ModeleEnCours;
        private readonly IParamsValues _ParamsValues;
        /// <summary>
        /// Set by the SoldePrix setters and cleared by each model load and by ClearModele; exposed
        /// read-only as IsSaisie.
        /// </summary>
        private bool _IsSaisie;
        /// <summary>
        /// True after LoadCritMod, false after LoadModele; exposed as IsCritMod.
        /// </summary>
        private bool _IsCriTMod;
		/// <summary>
		/// Raised after each load and after SetSoldeEnteteNDemarque changes the step count.
		/// </summary>
		public event EventHandler EvChangedNDemarque;
		/// <summary>
		/// Raised after _LoadPartiel has read a model and after ClearModele has dropped it.
		/// </summary>
		public event EventHandler EvChangedModele;
        /// <summary>
        /// Shops by no_magasin, filled by LoadMagasins; Dictionary.Add rejects a key already
        /// present, so loading shops twice on one instance throws.
        /// </summary>
        private Dictionary<long, InfoMagasin> _DicNomMagasins = new Dictionary<long, InfoMagasin>();
        /// <summary>
        /// The same InfoMagasin objects keyed by their soldemagasin row, filled by the after-load
        /// handler and by AddMagasin.
        /// </summary>
        private Dictionary<Replication.MagicNumber, InfoMagasin> _DicMagicMagasins = new Dictionary<Replication.MagicNumber, InfoMagasin>();
        /// <summary>
        /// Rounding rule used by SetSoldePrixPX when deriving amounts; it lives in memory between
        /// the after-load and before-save handlers.
        /// </summary>
        private Arrondi _Arrondi = Arrondi.Empty();

        #endregion

        #region Constructeur

        /// <summary>
        /// Registers two handlers on the base class events: after load it links shop rows and reads
        /// the rounding rule, before save it prunes rows and writes the rule back. ParamsValues is
        /// kept for TailleDecimal in SetSoldePrixPX and for shop labels in SoldePrix.
        /// </summary>
        protected internal MetierSolde(IParamsValues ParamsValues)
		{
            _ParamsValues = ParamsValues;
            TransactionClient = true;
            RepPriorities = Constantes.RepPriorities.RedoForPlu;
			this.EvApresLoad += delegate(object sender, ContexteMetierForLoadEventArgs e)
			{
                // Links each loaded soldemagasin row to its known shop and marks the shop active
                // when the row's quarantaine is 0; rows for shops that LoadMagasins did not keep
                // stay unlinked.
                TClassTables Tables = this._SoldeEntete.GetTables("soldemagasin");
                lock (Tables)
				{
					foreach (TClassTable row in Tables)
					{
                        long no_magasin = Convert.ToInt64(row["no_magasin"]);
                        if (_DicNomMagasins.ContainsKey(no_magasin))
                        {
                            _DicNomMagasins[no_magasin].SoldeMagasin = row;
                            _DicNomMagasins[no_magasin].ActifPlan = Convert.ToInt32(row["quarantaine"]) == 0;
                            // Dictionary.Add throws on a row key already present in
                            // _DicMagicMagasins.
                            _DicMagicMagasins.Add(row.MagicNumber, _DicNomMagasins[no_magasin]);
                        }
                    }
				}

                // A missing typearrondi gives an empty rule, and XML that fails to load falls back
                // to an empty rule too instead of failing the load.
                try
                {
                    if (_SoldeEntete["typearrondi"] != null)
                        _Arrondi = SerializableXml<Arrondi>.LoadFromXML((string)_SoldeEntete["typearrondi"]);
                    else
                        _Arrondi = Arrondi.Empty();
                }
                catch
                {
                    _Arrondi = Arrondi.Empty();
                }
                // Listeners learn the loaded step count so they can rebuild their period views.
                if (EvChangedNDemarque != null)
				{
					EvChangedNDemarque(this, EventArgs.Empty);
				}
			};
			// For an active shop the shop row is restored and each soldeprix row whose six ratios
			// are all zero is deleted. For an inactive shop the row is deleted, and a row that was
			// never saved is also removed from the collection and unlinked. The rounding rule is
			// serialised into the header last.
			this.EvAvantSauvegarde += delegate(object sender, ContexteMetierEventArgs e)
			{
                foreach (InfoMagasin Info in _DicNomMagasins.Values)
                {
                    if (Info.ActifPlan)
                    {
                        Info.SoldeMagasin.Restore();
                        foreach(TClassTable Tclass in Info.SoldeMagasin.GetTables("soldeprix"))
                        {
                            // New and saved rows share the same all-zero test; only saved rows
                            // with a nonzero ratio get Restore.
                            if (Tclass.IsCreation)
                            {
                                if( ((decimal) Tclass["p1"]) == 0 &&
                                    ((decimal)Tclass["p2"]) == 0 &&
                                    ((decimal)Tclass["p3"]) == 0 &&
                                    ((decimal)Tclass["p4"]) == 0 &&
                                    ((decimal)Tclass["p5"]) == 0 &&
                                    ((decimal)Tclass["p6"]) == 0
                                )
                                {
                                    Tclass.Delete();
                                }
                            }
                            else
                            {
                                if (((decimal)Tclass["p1"]) == 0 &&
                                   ((decimal)Tclass["p2"]) == 0 &&
                                   ((decimal)Tclass["p3"]) == 0 &&
                                   ((decimal)Tclass["p4"]) == 0 &&
                                   ((decimal)Tclass["p5"]) == 0 &&
                                   ((decimal)Tclass["p6"]) == 0
                                )
                                {
                                    Tclass.Delete();
                                }
                                else
                                {
                                    Tclass.Restore();
                                }
                            }
                        }
                    }
                    else
                    {
                        // A row never saved is taken out of the in-memory collection and the
                        // shop's link cleared; a later AddMagasin on that shop creates a fresh
                        // row.
                        Info.SoldeMagasin.Delete();
                        if (Info.SoldeMagasin.IsCreation)
                        {
                            _SoldeEntete.GetTables("soldemagasin").Remove(Info.SoldeMagasin);
                            Info.SoldeMagasin = null;
                        }
                    }
                }
                _SoldeEntete["typearrondi"] = _Arrondi.ToXml();
            };
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Creates the header as the single root row; its Ref_SoldeEntete construction also creates
		/// the soldemagasin collection.
		/// </summary>
		protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
		{
			_SoldeEntete = new TClassTable(Parent, new Ref_SoldeEntete(), ContexteCMetier);
			return new TClassTable[] { this._SoldeEntete };
		}
		#endregion

		#region public
		/// <summary>
		/// Returns the rule held in memory, which reaches the typearrondi column only at the next
		/// save.
		/// </summary>
		public Arrondi GetSoldeEnteteTypeArrondi()
		{
            return _Arrondi;
        }

        /// <summary>
        /// Returns 0 for a header whose no_soldeentete is still null, such as one not yet saved.
        /// </summary>
        public long GetSoldeEnteteNo_SoldeEntete()
        {
            if (_SoldeEntete["no_soldeentete"] != null)
            {
                return Convert.ToInt64(_SoldeEntete["no_soldeentete"]);
            }
            return 0;
        }

		public int GetSoldeEnteteNDemarque()
		{
			return Convert.ToInt32(_SoldeEntete["ndemarque"]);
		}

		public string GetSoldeEnteteLibelle()
		{
            return (string)_SoldeEntete["libelle"];
		}

		public bool GetSoldeEnteteMagasin()
		{
			return Convert.ToBoolean(_SoldeEntete["magasin"]);
		}
		public bool GetSoldeEnteteInternet()
		{
			return Convert.ToBoolean(_SoldeEntete["internet"]);
		}
		public bool GetSoldeEntetePromotion()
		{
			return Convert.ToBoolean(_SoldeEntete["promotion"]);
		}
		public string GetSoldeEnteteCode()
		{
            return (string)(_SoldeEntete["code"]);
		}
		/// <summary>
		/// Valid steps are 1 to _MaxDemarque - 1: periode N is the day count between date N and
		/// date N+1, so the last step has no period.
		/// </summary>
		public int GetSoldeEntetePeriode(int NPeriode)
		{
			if (NPeriode >= 1 && NPeriode < _MaxDemarque)
			{
				return Convert.ToInt32(_SoldeEntete["periode" + NPeriode.ToString()]);
			}
            else throw new UEG_Exception(0x010000A2, LoadPack.StringFormat("Le nombre de période doit être comprise entre 1 et {0}", (int)_MaxDemarque - 1));
		}

        /// <summary>
        /// Finds the row by its key in the soldemagasin collection; Convert.ToDateTime turns a null
        /// date1 into DateTime.MinValue.
        /// </summary>
        public DateTime GetSoldeMagasinDateDebut(Replication.MagicNumber MagicMagasin)
        {
            DateTime Date1 = Convert.ToDateTime(_SoldeEntete.GetTables("soldemagasin")[MagicMagasin]["date1"]);
            return Date1;
        }

        /// <summary>
        /// Same lookup as GetSoldeMagasinDateDebut, reading date_fin.
        /// </summary>
        public DateTime GetSoldeMagasinDateFin(Replication.MagicNumber MagicMagasin)
        {
            DateTime Date1 = Convert.ToDateTime(_SoldeEntete.GetTables("soldemagasin")[MagicMagasin]["date_fin"]);
            return Date1;
        }

        /// <summary>
        /// Dictionary indexing throws KeyNotFoundException for a row key not linked to a shop.
        /// </summary>
        public bool GetMagasinCheck(Replication.MagicNumber MagicMagasin)
        {
            return _DicMagicMagasins[MagicMagasin].ActifPlan;
        }

        /// <summary>
        /// Dictionary indexing throws KeyNotFoundException for a shop that LoadMagasins did not
        /// keep.
        /// </summary>
        public bool GetMagasinCheck(long no_magasin)
        {
            return _DicNomMagasins[no_magasin].ActifPlan;
        }

        public bool GetEnteteSoldeAllDate()
        {
            return Convert.ToBoolean(_SoldeEntete["alldate"]);
        }

        /// <summary>
        /// A missing date_debut reads as today, and the time part is dropped from both cases.
        /// </summary>
        public DateTime GetEnteteSoldeDateDebut()
        {
            object Result = _SoldeEntete["date_debut"];
            if (Result == null)
                return DateTime.Now.Date;
            return ((DateTime)Result).Date;
        }

        /// <summary>
        /// A missing date_fin reads as today, with the time part dropped.
        /// </summary>
        public DateTime GetEnteteSoldeDateFin()
        {
            object Result = _SoldeEntete["date_fin"];
            if (Result == null)
                return DateTime.Now.Date;
            return ((DateTime)Result).Date;
        }

        /// <summary>
        /// Reads pvsN from the first row in the list only; an empty list or a null column gives 0.
        /// The step range here is 1 to _MaxDemarque, one wider than the period getters.
        /// </summary>
        public decimal GetSoldePrixPVSX(List<Replication.MagicNumber> MagicSoldePrix, int NPeriode)
        {
            if (NPeriode >= 1 && NPeriode <= _MaxDemarque)
            {
                string SoldePrix = "pvs" + NPeriode.ToString();
                foreach (Replication.MagicNumber MagicNumber in MagicSoldePrix)
                {
                    object result = _ContexteCMetier.GetClassTable(MagicNumber)[SoldePrix];
                    if (result != null)
                        return (decimal)result;
                    return 0;
                }
                return 0;
            }
            throw new UEG_Exception(0x010000A2, LoadPack.StringFormat("La période doit être comprise entre 1 et {0}", _MaxDemarque));
        }

        /// <summary>
        /// Reads pN from the first row in the list only, with 0 for an empty list or a null column,
        /// under the same 1 to _MaxDemarque range.
        /// </summary>
        public decimal GetSoldePrixPX(List<Replication.MagicNumber> MagicSoldePrix, int NPeriode)
        {
            if (NPeriode >= 1 && NPeriode <= _MaxDemarque)
            {
                string SoldePrix = "p" + NPeriode.ToString();
                foreach (Replication.MagicNumber MagicNumber in MagicSoldePrix)
                {
                    object result = _ContexteCMetier.GetClassTable(MagicNumber)[SoldePrix];
                    if (result != null)
                        return (decimal)result;
                    return 0;
                }
                return 0;
            }
            throw new UEG_Exception(0x010000A2, LoadPack.StringFormat("La période doit être comprise entre 1 et {0}", _MaxDemarque));
        }

        /// <summary>
        /// Same result as GetSoldeEnteteNo_SoldeEntete; the shop-adding Sauvegarde uses this one to
        /// build its query.
        /// </summary>
        public long GetSoldeEnteteNoSoldeEntete()
        {
            if (_SoldeEntete["no_soldeentete"] != null)
            {
                return Convert.ToInt64(_SoldeEntete["no_soldeentete"]);
            }
            return 0;
        }

        /// <summary>
        /// Falls back to Metrique when no model is loaded.
        /// </summary>
        public SystemeMetrique GetModeleSystemeMetrique()
        {
            if (_ModeleEnCours != null)
            {
                return (SystemeMetrique)_ModeleEnCours["unite"];
            }
            return SystemeMetrique.Metrique;
        }

        /// <summary>
        /// Falls back to 1 without a model; the read is done under MutexRead, the lock that
        /// _LoadPartiel and ClearModele hold while replacing the model.
        /// </summary>
        public int GetModeleTailleEnAchat()
        {
            lock (MutexRead)
            {
                if (_ModeleEnCours != null)
                {
                    return Convert.ToInt32(_ModeleEnCours["tailleenachat"]);
                }
            }
            return 1;
        }
        /// <summary>
        /// Falls back to 1 without a model; SetSoldePrixPX uses this size for conversions outside
        /// the metric system.
        /// </summary>
        public int GetModeleTailleEnVente()
        {
            lock (MutexRead)
            {
                if (_ModeleEnCours != null)
                {
                    return Convert.ToInt32(_ModeleEnCours["tailleenvente"]);
                }
            }
            return 1;
        }

        /// <summary>
        /// Acts only on a change; turning alldate on copies the header dates to every shop row
        /// through _ForceDateMagasin, turning it off leaves shop dates as they are.
        /// </summary>
        public void SetEnteteSoldeAllDate(bool alldate)
        {
            if(Convert.ToBoolean(_SoldeEntete["alldate"]) != alldate)
            {
                _SoldeEntete["alldate"] = alldate;
                _ForceDateMagasin();
            }
        }
        /// <summary>
        /// Keeps date_debut at or before date_fin by moving date_fin up to the new start, then
        /// copies to shops when alldate is on. Example: range 10th to 12th with a new start on the
        /// 15th becomes 15th to 15th.
        /// </summary>
        public void SetEnteteSoldeDateDebut(DateTime Date_Debut)
        {
            if (_SoldeEntete["date_debut"] == null || Convert.ToDateTime(_SoldeEntete["date_debut"]) != Date_Debut)
            {
                _SoldeEntete["date_debut"] = Date_Debut;
                if (_SoldeEntete["date_fin"] != null && Convert.ToDateTime(_SoldeEntete["date_fin"]) < Date_Debut)
                {
                    _SoldeEntete["date_fin"] = Date_Debut;
                }
                _ForceDateMagasin();
            }
        }
        /// <summary>
        /// Mirror of SetEnteteSoldeDateDebut: a new end before date_debut pulls the start back to
        /// it, then shops are updated when alldate is on.
        /// </summary>
        public void SetEnteteSoldeDateFin(DateTime Date_Fin)
        {
            if (_SoldeEntete["date_fin"] == null || Convert.ToDateTime(_SoldeEntete["date_fin"]) != Date_Fin)
            {
                _SoldeEntete["date_fin"] = Date_Fin;
                if (_SoldeEntete["date_debut"] != null && Convert.ToDateTime(_SoldeEntete["date_debut"]) > Date_Fin)
                {
                    _SoldeEntete["date_debut"] = Date_Fin;
                }
                _ForceDateMagasin();
            }
        }

        /// <summary>
        /// Only replaces the in-memory rule; it reaches the header through the before-save handler.
        /// </summary>
        public void SetSoldeEnteteTypeArrondi(Arrondi TypeArrondi)
        {
            _Arrondi = TypeArrondi;
		}
		/// <summary>
		/// Steps range 1 to _MaxDemarque. A change rebuilds the step dates of every shop row before
		/// listeners are called, so they read dates that match the new count.
		/// </summary>
		public void SetSoldeEnteteNDemarque(int NDemarque)
		{
			if (NDemarque >= 1 && NDemarque <= _MaxDemarque)
			{
				if (Convert.ToInt32(_SoldeEntete["ndemarque"]) != NDemarque)
				{
					_SoldeEntete["ndemarque"] = NDemarque;
                    _ReCalCulDate();
					if (EvChangedNDemarque != null)
					{
						EvChangedNDemarque(this, EventArgs.Empty);
					}
				}
			}
            else throw new UEG_Exception(0x010000A2, LoadPack.StringFormat("Le nombre de démarque doit être comprise entre 1 et {0}",_MaxDemarque));
		}

		/// <summary>
		/// Stored trimmed and lower-cased; a null Libelle throws on Trim.
		/// </summary>
		public void SetSoldeEnteteLibelle(string Libelle)
		{
			_SoldeEntete["libelle"] = Libelle.Trim().ToLower();
		}

		public void SetSoldeEnteteMagasin(bool Magasin)
		{
			_SoldeEntete["magasin"] = Magasin;
		}
		public void SetSoldeEnteteInternet(bool Internet)
		{
			_SoldeEntete["internet"] = Internet;
		}
		public void SetSoldeEntetePromotion(bool Promotion)
		{
			_SoldeEntete["promotion"] = Promotion;
		}
		/// <summary>
		/// Stored trimmed and lower-cased like the label; a null Code throws on Trim.
		/// </summary>
		public void SetSoldeEnteteCode(string Code)
		{
			_SoldeEntete["code"] = Code.Trim().ToLower();
		}
		/// <summary>
		/// Same 1 to _MaxDemarque - 1 range as the getter; a changed day count rebuilds the step
		/// dates of every shop row.
		/// </summary>
		public void SetSoldeEntetePeriode(int NPeriode, int Periode)
		{
			if (NPeriode >= 1 && NPeriode <_MaxDemarque)
			{
				if (Convert.ToInt32(_SoldeEntete["periode" + NPeriode.ToString()]) != Periode)
				{
					_SoldeEntete["periode" + NPeriode.ToString()] = Periode;
                    _ReCalCulDate();
				}
            }
            else throw new UEG_Exception(0x010000A2, LoadPack.StringFormat("Le nombre de période doit être comprise entre 1 et {0}",_MaxDemarque-1));
		}

        /// <summary>
        /// Writes date1, raises date_fin to it when date_fin would come first, then rebuilds that
        /// shop's step dates.
        /// </summary>
        public void SetSoldeMagasinDateDebut(Replication.MagicNumber MagicMagasin, DateTime DateDebut)
        {
            TClassTable SoldeMagasin = _SoldeEntete.GetTables("soldemagasin")[MagicMagasin];
            SoldeMagasin["date1"] = DateDebut;
            if (SoldeMagasin["date_fin"] != null && Convert.ToDateTime(SoldeMagasin["date_fin"]) < DateDebut)
            {
                SoldeMagasin["date_fin"] = DateDebut;
            }
            _ReCalCulDate(SoldeMagasin);
        }

        /// <summary>
        /// Writes date_fin, lowers date1 to it when date1 would come after, then rebuilds that
        /// shop's step dates.
        /// </summary>
        public void SetSoldeMagasinDateFin(Replication.MagicNumber MagicMagasin, DateTime DateFin)
        {
            TClassTable SoldeMagasin = _SoldeEntete.GetTables("soldemagasin")[MagicMagasin];
            SoldeMagasin["date_fin"] = DateFin;
            if (SoldeMagasin["date1"] != null && Convert.ToDateTime(SoldeMagasin["date1"]) > DateFin)
            {
                SoldeMagasin["date1"] = DateFin;
            }
            _ReCalCulDate(SoldeMagasin);
        }

        /// <summary>
        /// With one known shop or fewer the flag is set to true whatever Check says, so a plan
        /// keeps its only shop selected.
        /// </summary>
        public void SetMagasinCheck(Replication.MagicNumber MagicMagasin,bool Check)
        {
            if (_DicMagicMagasins.Count > 1)
                _DicMagicMagasins[MagicMagasin].ActifPlan = Check;
            else _DicMagicMagasins[MagicMagasin].ActifPlan = true;
        }

        /// <summary>
        /// Same rule as the key overload, counted over _DicNomMagasins.
        /// </summary>
        public void SetMagasinCheck(long no_magasin, bool Check)
        {
            if (_DicNomMagasins.Count > 1)
                _DicNomMagasins[no_magasin].ActifPlan = Check;
            else _DicNomMagasins[no_magasin].ActifPlan = true;
        }
        #endregion

        #region private

        /// <summary>
        /// Rebuilds step dates for every soldemagasin row; a header without that collection is
        /// skipped.
        /// </summary>
        private void _ReCalCulDate()
        {
            
            TClassTables Tables = _SoldeEntete.GetTables("soldemagasin");
            if (Tables != null)
            {
                foreach (TClassTable SoldeMagasin in Tables)
                {
                    _ReCalCulDate(SoldeMagasin);
                }
            }
        }

        /// <summary>
        /// Does nothing while alldate is off; otherwise each shop row takes the header start and
        /// end dates, then has its step dates rebuilt.
        /// </summary>
        private void _ForceDateMagasin()
        {
            if(GetEnteteSoldeAllDate())
            {
                TClassTables Tables = _SoldeEntete.GetTables("soldemagasin");
                if (Tables != null)
                {
                    foreach (TClassTable SoldeMagasin in Tables)
                    {
                        SoldeMagasin["date1"] = GetEnteteSoldeDateDebut();
                        SoldeMagasin["date_fin"] = GetEnteteSoldeDateFin();
                        _ReCalCulDate(SoldeMagasin);
                    }
                }
            }
        }

        /// <summary>
        /// Walks from date1 adding periode1, periode2 and so on, writing date2 to date{ndemarque},
        /// each capped at date_fin, then nulls the dates above ndemarque. Example: date1 the 1st,
        /// date_fin the 20th, ndemarque 3, periods 7 and 20 give date2 the 8th and date3 the 28th
        /// capped to the 20th, with date4 to date6 null. When a date is missing or date1 falls
        /// after date_fin, only date2 to date{ndemarque} are nulled.
        /// </summary>
        private void _ReCalCulDate(TClassTable SoldeMagasin)
        {
            if(SoldeMagasin["date1"]!=null
                && SoldeMagasin["date_fin"]!=null
                && Convert.ToDateTime(SoldeMagasin["date1"])<= Convert.ToDateTime(SoldeMagasin["date_fin"])
                && _SoldeEntete["ndemarque"]!=null
                )
            {
                DateTime _Date = Convert.ToDateTime(SoldeMagasin["date1"]);

                // Runs ndemarque - 1 times because date1 is given; the cap keeps each step inside
                // the shop's range.
                for (int i = 1; i < (int)_SoldeEntete["ndemarque"]; i++)
                {
                    int NbrJour = (int)_SoldeEntete["periode" + i.ToString()];
                    _Date = _Date.AddDays(NbrJour);

                    if (_Date > (DateTime)SoldeMagasin["date_fin"])
                    {
                        _Date = (DateTime)SoldeMagasin["date_fin"];
                    }

                    SoldeMagasin["date" + (i + 1).ToString()] = _Date;
                }

                for (int i = (int)_SoldeEntete["ndemarque"] + 1; i <= _MaxDemarque; i++)
                {
                    SoldeMagasin["date" + i.ToString()] = null;
                }
            }
            else
            {
                for (int i = 2; i <= (int)_SoldeEntete["ndemarque"]; i++)
                {
                    SoldeMagasin["date" + i.ToString()] = null;
                }
            }
        }

        /// <summary>
        /// Writes amount pvsN to each listed row and derives pN = round(1 - pvs / base, 4), with
        /// base from _PVMag on the row's parent article. Example: base 50 and pvs 40 give pN 0.2;
        /// base 0 gives pN 1. A zero amount clears both columns and deletes the row once all six
        /// ratios are zero. With Use false, only an empty pvsN is filled with the base and a zero
        /// ratio.
        /// </summary>
        public void SetSoldePrixPVSX(List<Replication.MagicNumber> MagicSoldePrix, int NPeriode, decimal PVS, bool Intelligent, bool Use = true, bool Inferieur = false)
        {
            if (NPeriode >= 1 && NPeriode <= _MaxDemarque)
            {
                string KeyP = "pvs" + NPeriode.ToString();
                string PromotionP = "p" + NPeriode.ToString();
                foreach (Replication.MagicNumber magic in MagicSoldePrix)
                {
                    TClassTable Article = _ContexteCMetier.GetClassTable(magic);
                    if (Use)
                    {
                        if (PVS == decimal.Zero)
                        {
                            Article[KeyP] = decimal.Zero;
                            Article[PromotionP] = decimal.Zero;
                            if (((decimal)Article["p1"]) == 0 &&
                                   ((decimal)Article["p2"]) == 0 &&
                                   ((decimal)Article["p3"]) == 0 &&
                                   ((decimal)Article["p4"]) == 0 &&
                                   ((decimal)Article["p5"]) == 0 &&
                                   ((decimal)Article["p6"]) == 0
                                )
                            {
                                Article.Delete();
                            }
                        }
                        else
                        {
                            decimal PVMag = _PVMag(Article.Parent);
                            object o = Article[KeyP];
                            // Writes when the column is empty, or when the value differs and
                            // either Inferieur is false, the new amount is lower, or the stored
                            // one is 0. Example with steps at 40 and 35: setting 38 on step 1
                            // writes it there but step 2 keeps 35 in the cascade; setting 30
                            // writes both.
                            if (o == null || (Convert.ToDecimal(o) != PVS && (Inferieur == false || PVS < Convert.ToDecimal(o) || Convert.ToDecimal(o) == 0)))
                            {
                                Article[KeyP] = PVS;
                                Article[PromotionP] = PVMag != decimal.Zero 
                                    ? Math.Round(1 - PVS / PVMag, 4) 
                                    : decimal.One;
                            }
                            Article.Restore();
                        }
                    }
                    else
                    {
                        // With Use false a step is only initialised: an empty pvsN takes the base
                        // and pN 0, which shows no reduction for that step.
                        if (Article[KeyP] == null)
                        {
                            decimal PVMag = _PVMag(Article.Parent);
                            Article[KeyP] = PVMag;
                            Article[PromotionP] = decimal.Zero;
                        }
                    }
                }
                // Cascades with Inferieur true up to step _MaxDemarque when Intelligent is set;
                // when it is not, only the call made at the header's step count goes one step
                // further. The recursive call passes Use true, so a Use false call can still write
                // the amount into the next step.
                if ((Intelligent || NPeriode == GetSoldeEnteteNDemarque()) && (NPeriode + 1) <= _MaxDemarque)
                {
                    SetSoldePrixPVSX(MagicSoldePrix, NPeriode + 1, PVS, Intelligent, true, true);
                }
            }
            else throw new UEG_Exception(0x010000A2, LoadPack.StringFormat("La de période doit être comprise entre 1 et {0}", _MaxDemarque));
        }

        /// <summary>
        /// Resolves the article through _DicArticle; an article not indexed for an active shop is
        /// ignored.
        /// </summary>
        public void SetSoldePrixPVSX(long No_Article, int NPeriode, decimal PVS, bool Intelligent)
        {
            if (_DicArticle.ContainsKey(No_Article))
            {
                List<Replication.MagicNumber> _ProxMagics = new List<Replication.MagicNumber>();
                _ProxMagics.Add(_DicArticle[No_Article].GetTable("soldeprix").MagicNumber);
                SetSoldePrixPVSX(_ProxMagics, NPeriode, PVS, Intelligent);
            }
        }

        /// <summary>
        /// Unknown articles are skipped, and nothing is written when none of the ids is found.
        /// </summary>
        public void SetSoldePrixPVSX(List<long> No_Articles , int NPeriode, decimal PVS, bool Intelligent)
        {
            List<Replication.MagicNumber> _ProxMagics = new List<Replication.MagicNumber>();
            foreach(long No_Article in No_Articles)
            {
                if (_DicArticle.ContainsKey(No_Article))
                {
                    _ProxMagics.Add(_DicArticle[No_Article].GetTable("soldeprix").MagicNumber);
                }
            }
            if (_ProxMagics.Count > 0)
            {
                SetSoldePrixPVSX(_ProxMagics, NPeriode, PVS, Intelligent);
            }
        }

        /// <summary>
        /// Writes ratio pN and derives pvsN from it. In metric mode pvs = rounding of base × (1 -
        /// pN) with _Arrondi and TailleDecimal; otherwise the base is converted from BasePV to the
        /// sales size, rounded there, converted back and kept to 4 decimals. Example, metric: base
        /// 50 and pN 0.2 give 40 before the rounding rule applies. A zero ratio and Use false
        /// behave as in SetSoldePrixPVSX.
        /// </summary>
        public void SetSoldePrixPX(List<Replication.MagicNumber> MagicSoldePrix, int NPeriode, decimal P100, bool Intelligent, bool Use = true, bool Inferieur = false)
        {
            if (NPeriode >= 1 && NPeriode <= _MaxDemarque)
            {
                // Sales size and unit come from the loaded model and are read once for the whole
                // list.
                int TailleEnVente = GetModeleTailleEnVente();
                SystemeMetrique Metrique = GetModeleSystemeMetrique();
                int BasePV = ConvertionMetrique.BasePv(Metrique, GetModeleTailleEnVente());


                string KeyPVS = "pvs" + NPeriode.ToString();
                string KeyP = "p" + NPeriode.ToString();
                foreach (Replication.MagicNumber magic in MagicSoldePrix)
                {
                    TClassTable Article = _ContexteCMetier.GetClassTable(magic);
                    if (Use)
                    {
                        if(P100 == decimal.Zero)
                        {
                            Article[KeyP] = decimal.Zero;
                            Article[KeyPVS] = decimal.Zero;
                            if (((decimal)Article["p1"]) == 0 &&
                                   ((decimal) Article["p2"]) == 0 &&
                                   ((decimal) Article["p3"]) == 0 &&
                                   ((decimal) Article["p4"]) == 0 &&
                                   ((decimal) Article["p5"]) == 0 &&
                                   ((decimal) Article["p6"]) == 0
                                )
                            {
                                Article.Delete();
                            }
                        }
                        else
                        {
                            decimal PVMag = _PVMag(Article.Parent);
                            object o = Article[KeyP];
                            decimal PVS;
                            if (Metrique == SystemeMetrique.Metrique)
                            {
                                PVS = _Arrondi.Round(PVMag * (1 - P100), _ParamsValues.LocalComportement.TailleDecimal);
                            }
                            else
                            {
                                PVS = ConvertionMetrique.Convert(PVMag, BasePV, TailleEnVente);
                                PVS = _Arrondi.Round(PVS * (1 - P100), _ParamsValues.LocalComportement.TailleDecimal);
                                PVS = Math.Round(ConvertionMetrique.Convert(PVS, TailleEnVente, BasePV), 4);
                            }
                            // The ratio is written when empty, or when it differs and either
                            // Inferieur is false or the new amount is below the stored pvsN.
                            // Otherwise the amount alone is compared: a different amount (lower
                            // when Inferieur is true), a zero or a missing stored amount still
                            // triggers the write, so an unchanged ratio can rewrite a stored
                            // amount that no longer matches the computed one.
                            if (o == null || ((decimal)o != P100 && (Inferieur == false || PVS < (decimal)Article[KeyPVS])))
                            {
                                Article[KeyP] = P100;
                                Article[KeyPVS] = PVS;
                            }
                            else
                            {
                                if (Article[KeyPVS] == null || ((PVS != (decimal)Article[KeyPVS] && (Inferieur == false || PVS < (decimal)Article[KeyPVS])) || ((decimal)Article[KeyPVS] == 0)))
                                {
                                    Article[KeyP] = P100;
                                    Article[KeyPVS] = PVS;
                                }
                            }
                            Article.Restore();
                        }
                    }
                    else
                    {
                        // Same initialisation as the amount setter: an empty pvsN takes the base
                        // with a zero ratio.
                        if (Article[KeyPVS] == null)
                        {
                            decimal PVMag = _PVMag(Article.Parent);
                            Article[KeyPVS] = PVMag;
                            Article[KeyP] = decimal.Zero;
                        }
                    }
                }
                // Same cascade rule as SetSoldePrixPVSX: up to step _MaxDemarque when Intelligent,
                // otherwise one step past the header's step count.
                if ((Intelligent || NPeriode == GetSoldeEnteteNDemarque()) && (NPeriode + 1) <= _MaxDemarque)
                {
                    SetSoldePrixPX(MagicSoldePrix, NPeriode + 1, P100, Intelligent, true, true);
                }
            }
            else throw new UEG_Exception(0x010000A2, LoadPack.StringFormat("La période doit être comprise entre 1 et {0}", _MaxDemarque));
        }

        /// <summary>
        /// The value passed in as PVS is handed to SetSoldePrixPX as the ratio for step NPeriode.
        /// </summary>
        public void SetSoldePrixPX(long No_Article, int NPeriode, decimal PVS, bool Intelligent)
        {
            if (_DicArticle.ContainsKey(No_Article))
            {
                List<Replication.MagicNumber> _ProxMagics = new List<Replication.MagicNumber>();
                _ProxMagics.Add(_DicArticle[No_Article].GetTable("soldeprix").MagicNumber);
                SetSoldePrixPX(_ProxMagics, NPeriode, PVS, Intelligent);
            }
        }

        /// <summary>
        /// Returns ndemarque - 1 views numbered from 1, so a plan with a single step has none.
        /// </summary>
        public List<Periode> GetPeriodes()
        {
            List<Periode> Result = new List<Periode>();
            for (int i = 1; i < (int)_SoldeEntete["ndemarque"]; i++)
            {
                Result.Add(new Periode(i, this));
            }
            return Result;
        }

        /// <summary>
        /// Calls AddMagasin for each known shop, which creates and links a soldemagasin row for a
        /// shop without one; every known shop is therefore returned, and reading the list can add
        /// rows. Shops are sorted by Nom[0].
        /// </summary>
        public List<SoldeMagasin> GetMagasins()
        {
            List<SoldeMagasin> Result = new List<SoldeMagasin>();
            List<long> ListID = new List<long>();
            foreach (KeyValuePair<long, InfoMagasin> DicMag in _DicNomMagasins)
            {
                if (AddMagasin(DicMag.Key) != null)
                {
                    ListID.Add(DicMag.Key);
                }
            }
            ListID.Sort(delegate (long x, long y)
            {
                return Convert.ToInt32(_DicNomMagasins[x].Nom[0]).CompareTo(Convert.ToInt32(_DicNomMagasins[y].Nom[0]));
            });
            foreach (long ID in ListID)
            {
                Result.Add(new SoldeMagasin(_DicNomMagasins[ID], this));
            }
            return Result;
        }

        /// <summary>
        /// Deselects the shops through SelectMagasin; with only one shop SetMagasinCheck keeps it
        /// selected.
        /// </summary>
        public void RemouveAllMagaisin()
        {
            foreach (SoldeMagasin SM in GetMagasins())
            {
                SM.SelectMagasin = false;
            }
        }

        /// <summary>
        /// Lists no_magasin of the active shops, creating missing rows along the way as GetMagasins
        /// does.
        /// </summary>
        public List<long> GetMagasinNoMagasins()
        {
            List<long> Result = new List<long>();
            foreach (KeyValuePair<long, InfoMagasin> DicMag in _DicNomMagasins)
            {
                if (AddMagasin(DicMag.Key) != null)
                {
                    InfoMagasin Info = DicMag.Value;
                    if (Info.ActifPlan)
                        Result.Add((long)Info.SoldeMagasin["no_magasin"]);
                }
            }
            return Result;
        }

        public bool IsSaisie
        {
            get { return _IsSaisie; }
        }

        /// <summary>
        /// Base of an article: pvaht for a shop flagged enpvht, with 0 when pvaht is null; pva for
        /// other shops and for shops not in _DicNomMagasins. The Set methods pass the soldeprix
        /// row's parent, which is the article.
        /// </summary>
        private decimal _PVMag(TClassTable Article)
        {
            long no_magasin = (long)Article["no_magasin"];
            if (_DicNomMagasins.ContainsKey((long)Article["no_magasin"]))
            {
                if (_DicNomMagasins[no_magasin].enpvht)
                {
                    if (Article["pvaht"] == null)
                        return 0;
                    return (decimal)Article["pvaht"];
                }
                else
                    return (decimal)Article["pva"];
            }
            return (decimal)Article["pva"];
        }

        /// <summary>
        /// Groups the loaded model's articles into SoldePrix lines under MutexRead. With
        /// Regroupement, articles share a line when their base and the pvs values of the active
        /// steps match; without it, a line is one critmod and one shop, split by size only when pm
        /// is true. Articles in a line and then the lines themselves are sorted by shop Nom[0].
        /// </summary>
        public List<SoldePrix> GetPrix(bool Regroupement)
        {
            List<SoldePrix> Result;
            lock (MutexRead)
            {
                Result = new List<SoldePrix>();
                if (_ModeleEnCours != null)
                {
                    if (Regroupement)
                    {
                        int NbrDemarque = GetSoldeEnteteNDemarque();
                        Dictionary<string, _DonneeSolde> HashNoModele = new Dictionary<string, _DonneeSolde>();
                        foreach (TClassTable _ModeleCritmod in this._ModeleEnCours.GetTables("critmod"))
                        {
                            foreach (TClassTable rows in _ModeleCritmod.GetTables("article"))
                            {
                                _DonneeSolde Modele = null;
                                decimal PvHt = _PVMag(rows);
                                TClassTable SoldePrix = rows.GetTable("soldeprix");
                                object P1, P2 = null, P3 = null, P4 = null, P5 = null, P6 = null;

                                P1 = SoldePrix["pvs1"];
                                P2 = SoldePrix["pvs2"];
                                P3 = SoldePrix["pvs3"];
                                P4 = SoldePrix["pvs4"];
                                P5 = SoldePrix["pvs5"];
                                P6 = SoldePrix["pvs6"];
                                // Steps above ndemarque and null values count as 0 so they do not
                                // split groups. Example with ndemarque 2, base 50, pvs1 40, pvs2
                                // 35, pvs3 20: the key reads 50-40-35-0-0-0-0, with decimals
                                // formatted in the current culture.
                                string HK = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}", PvHt, P1 ?? 0,
                                    (P2 == null || NbrDemarque < 2) ? 0 : P2,
                                    (P3 == null || NbrDemarque < 3) ? 0 : P3, (P4 == null || NbrDemarque < 4) ? 0 : P4, (P5 == null || NbrDemarque < 5) ? 0 : P5, (P6 == null || NbrDemarque < 6) ? 0 : P6);

                                if (HashNoModele.ContainsKey(HK))
                                {
                                    Modele = HashNoModele[HK];
                                }
                                else
                                {
                                    Modele = new _DonneeSolde();
                                    HashNoModele.Add(HK, Modele);
                                }
                                // Modele receives the same model each time; HashCritmod keeps each
                                // critmod once per group.
                                Modele.Modele = _ModeleEnCours;
                                if (!Modele.HashCritmod.Contains(_ModeleCritmod))
                                {
                                    Modele.HashCritmod.Add(_ModeleCritmod);
                                }
                                Modele.ListArticle.Add(rows);
                            }
                        }
                        foreach (_DonneeSolde MD in HashNoModele.Values)
                        {
                            MD.ListArticle.Sort(delegate (TClassTable x, TClassTable y)
                            {
                                return Convert.ToInt32(_DicNomMagasins[(long)x["no_magasin"]].Nom[0]).CompareTo(Convert.ToInt32(_DicNomMagasins[(long)y["no_magasin"]].Nom[0]));
                            });
                            Result.Add(new SoldePrix(MD, this, _ParamsValues));
                        }
                    }
                    else
                    {
                        Dictionary<string, _DonneeSolde> HashNoModele = new Dictionary<string, _DonneeSolde>();
                        foreach (TClassTable _ModeleCritmod in this._ModeleEnCours.GetTables("critmod"))
                        {
                            foreach (TClassTable rows in _ModeleCritmod.GetTables("article"))
                            {
                                _DonneeSolde Modele = null;
                                // Key is no_critmod, no_magasin and size, with size 0 when pm is
                                // false, so a pm-false critmod gives one line per shop. Example:
                                // critmod 7, shop 2, libtaille 15 with pm true gives 7-2-15.
                                string HK = string.Format("{0}-{1}-{2}", _ModeleCritmod["no_critmod"], rows["no_magasin"], ((bool)_ModeleCritmod["pm"] ? rows["no_libtaille"] : 0));
                                if (HashNoModele.ContainsKey(HK))
                                {
                                    Modele = HashNoModele[HK];
                                }
                                else
                                {
                                    Modele = new _DonneeSolde();
                                    HashNoModele.Add(HK, Modele);
                                }
                                Modele.Modele = _ModeleEnCours;
                                if (!Modele.HashCritmod.Contains(_ModeleCritmod))
                                {
                                    Modele.HashCritmod.Add(_ModeleCritmod);
                                }
                                Modele.ListArticle.Add(rows);
                            }
                        }
                        foreach (_DonneeSolde MD in HashNoModele.Values)
                        {
                            MD.ListArticle.Sort(delegate (TClassTable x, TClassTable y)
                            {
                                return Convert.ToInt32(_DicNomMagasins[(long)x["no_magasin"]].Nom[0]).CompareTo(Convert.ToInt32(_DicNomMagasins[(long)y["no_magasin"]].Nom[0]));
                            });
                            Result.Add(new SoldePrix(MD, this, _ParamsValues));
                        }
                    }
                    //Tri
                    Result.Sort(delegate (SoldePrix x, SoldePrix y)
                    {
                        return Convert.ToInt32(x.OrderMagasin).CompareTo(Convert.ToInt32(y.OrderMagasin));
                    });
                }
            }
            return Result;
        }
        /// <summary>
        /// Keys of every article's soldeprix row in the loaded model; the bulk save applies each
        /// rule to the whole critmod just loaded through this list.
        /// </summary>
        private List<Replication.MagicNumber> _GetAllSolde()
        {
            List<Replication.MagicNumber> ListMagic = new List<Replication.MagicNumber>();
            foreach (TClassTable _ModeleCritmod in _ModeleEnCours.GetTables("critmod"))
            {
                foreach (TClassTable rows in _ModeleCritmod.GetTables("article"))
                {
                    ListMagic.Add(rows.GetTable("soldeprix").MagicNumber);
                }
            }
            return ListMagic;
        }

        /// <summary>
        /// Returns the shop's row key, creating and linking a new soldemagasin row when the shop
        /// has none; with alldate on, the new row takes the header dates and its step dates are
        /// built. Returns null for a shop LoadMagasins did not keep.
        /// </summary>
        public Replication.MagicNumber AddMagasin(long No_Magasin)
        {
            TClassTables SoldeMagasins = _SoldeEntete.GetTables("soldemagasin");
            if (_DicNomMagasins.ContainsKey(No_Magasin))
            {
                //Si ce magasin existe déjŕ on vérifie qu'il n'est pas étrangé
                if (_DicNomMagasins[No_Magasin].SoldeMagasin != null)
                {
                    return _DicNomMagasins[No_Magasin].SoldeMagasin.MagicNumber;
                }
                else
                {

                    TClassTable SoldeMagasin = SoldeMagasins.AddNewClassTable();
                    if (GetEnteteSoldeAllDate())
                    {
                        SoldeMagasin["date1"] = GetEnteteSoldeDateDebut();
                        SoldeMagasin["date_fin"] = GetEnteteSoldeDateFin();
                        _ReCalCulDate(SoldeMagasin);
                    }
                    SoldeMagasin["no_magasin"] = No_Magasin;
                    _DicNomMagasins[No_Magasin].SoldeMagasin = SoldeMagasin;
                    _DicMagicMagasins.Add(SoldeMagasin.MagicNumber, _DicNomMagasins[No_Magasin]);
                    return SoldeMagasin.MagicNumber;
                }
            }
            return null;
        }
        /// <summary>
        /// Shops are loaded before Load so the after-load handler can link their rows; they start
        /// inactive and take their state from each row's quarantaine. long.Parse rejects
        /// non-numeric text before it reaches the SQL.
        /// </summary>
        public static MetierSolde LoadFromSoldeEntete(ContexteMetier Contexte, string No_SoldeEntete)
        {
            MetierSolde Result = new MetierSolde(Contexte.UserParams);
            Result.LoadMagasins(Contexte, false);
            Result.Load(Contexte,
                new ChampWhere("soldeentete", String.Format("soldeentete.no_soldeentete = {0}", long.Parse(No_SoldeEntete)))
            );
            return Result;
        }

        /// <summary>
        /// Matches a header with quarantaine 0 by exact dates, flags and code; single quotes in
        /// Code are doubled for the SQL literal, and a null Code formats as an empty string, so it
        /// matches an empty code.
        /// </summary>
        public static MetierSolde LoadFromSoldeEntete(ContexteMetier Contexte, DateTime DateDebut, DateTime DateFin, bool Promo, bool Magasin, bool Internet, string Code)
        {
            MetierSolde Result = new MetierSolde(Contexte.UserParams);
            Result.LoadMagasins(Contexte, false);
            string CodeSQL = Code == null ? null : Code.Replace("'", "''");
            Result.Load(Contexte,
                new ChampWhere("soldeentete", String.Format("soldeentete.date_debut = '{0}' AND soldeentete.date_fin = '{1}' AND soldeentete.promotion = '{2}' and soldeentete.magasin = '{3}' AND soldeentete.internet = '{4}' AND soldeentete.code = '{5}' AND soldeentete.quarantaine = 0", RepCommon.StringSQL.FormatSQLDate(DateDebut), RepCommon.StringSQL.FormatSQLDate(DateFin), Promo, Magasin, Internet, CodeSQL))
            );
            return Result;
        }

        /// <summary>
        /// New plan with every kept shop active (Creation true) and no header read from the base.
        /// </summary>
        public static MetierSolde CreateSolde(ContexteMetier Contexte)
        {
            MetierSolde Result = new MetierSolde(Contexte.UserParams);
            Result.LoadMagasins(Contexte, true);
            return Result;
        }

        /// <summary>
        /// POur cette fonction il ne peut y avoir qu'un chargement creation, donc qu'une intenciation globale
        /// avec this.Load ou par this.LoadCritmod car le nombre de magasins est inconnù.
        /// </summary>
        /// <returns></returns>
        public static MetierSolde CreateSolde()
        {
            return new MetierSolde(null);
        }


		#region Sauvegarde

		/// <summary>
		/// Tells whether the last model load was limited to one critmod.
		/// </summary>
		public bool IsCritMod
		{
			get { return _IsCriTMod; }
		}

        /// <summary>
        /// Charge le plan de solde et le modèle parent du critmod.
        /// </summary>
        /// <param name="Contexte"></param>
        /// <param name="No_CritMod"></param>
        public void LoadCritMod(ContexteMetier Contexte, long No_CritMod)
		{
            LoadCritMod(Contexte, No_CritMod.ToString());
        }

        /// <summary>
        /// Reads the model owning the critmod, keeping only that critmod; long.Parse rejects
        /// non-numeric text before the query is built.
        /// </summary>
        public void LoadCritMod(ContexteMetier Contexte, string No_CritMod)
        {
            this._IsCriTMod = true;
            long NoCritMod = long.Parse(No_CritMod);
            base.LoadPartiel(Contexte, null,
                new ChampWhere("modele", String.Format("modele.no_modele = (SELECT no_modele FROM critmod WHERE no_critmod = {0})", NoCritMod)),
                new ChampWhere("critmod", String.Format("critmod.no_critmod = {0}", NoCritMod))
            );
        }

        /// <summary>
        /// Charge le plan de solde et le modèle.
        /// </summary>
        /// <param name="Contexte"></param>
        /// <param name="No_Modele"></param>
        public void LoadModele(ContexteMetier Contexte, string No_Modele)
		{
			this._IsCriTMod = false;
			// No critmod condition is added, so every critmod of the model is read.
			base.LoadPartiel(Contexte, null, new ChampWhere("modele", String.Format("modele.no_modele = {0}", long.Parse(No_Modele))));
		}

		/// <summary>
		/// Prepares a model load: active shops go to No_Magasins and DicMagasin with their
		/// soldeprix list emptied for refilling, known inactive shops only have the list emptied,
		/// and any row with an id adds to No_SoldeMagasin whatever its shop. DicMagasin.Add throws
		/// if two rows share a shop.
		/// </summary>
		private void _GetFiltreMagasin(TClassTables SoldeMagasins, List<long> No_Magasins, List<long> No_SoldeMagasin, Dictionary<long, TClassTables> DicMagasin)
		{
			foreach (TClassTable SoldeMagasin in SoldeMagasins)
			{
				long no_magasin = (long)SoldeMagasin["no_magasin"];
                if (_DicNomMagasins.ContainsKey(no_magasin))
                {
                    if (_DicNomMagasins[no_magasin].ActifPlan)
                    {
                        No_Magasins.Add(no_magasin);
                        TClassTables SoldePrix = SoldeMagasin.GetTables("soldeprix");
                        SoldePrix.RemoveAll();
                        DicMagasin.Add(no_magasin, SoldePrix);
                    }
                    else
                    {
                        SoldeMagasin.GetTables("soldeprix").RemoveAll();
                    }
                }
				object o = SoldeMagasin["no_soldemagasin"];
				if (o != null)
				{
					No_SoldeMagasin.Add((long)o);
				}
			}
		}
		#endregion

		#region Chargement
		/// <summary>
		/// Empties the soldeprix lists of known shops, drops the model and the article index, and
		/// notifies listeners, all under MutexRead.
		/// </summary>
		public void ClearModele()
		{
			lock (MutexRead)
			{
                _IsSaisie = false;
                TClassTables SoldeMagasins = _SoldeEntete.GetTables("soldemagasin");
				foreach (TClassTable row in SoldeMagasins)
				{
					long no_magasin = Convert.ToInt64(row["no_magasin"]);
                    if (_DicNomMagasins.ContainsKey(no_magasin))
                    {
                        row.GetTables("soldeprix").RemoveAll();
                    }
				}
				if (_ModeleEnCours != null)
				{
					Clear(_ModeleEnCours);
				}
				_ModeleEnCours = null;
                _DicArticle = null;
                if (EvChangedModele != null)
                    EvChangedModele(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Under MutexRead: filters active shops, clears the previous model, then reads a new
        /// Ref_Modele tree limited by the caller's conditions, by active shops' articles and by the
        /// soldeprix rows of this plan's shop rows. Articles of active shops are indexed and their
        /// soldeprix row attached to the shop's list; the new tree then replaces ClassTables next
        /// to the header.
        /// </summary>
        protected override void _LoadPartiel(ContexteMetier Contexte, object Data, params ChampWhere[] ChampWheres)
		{
			lock (MutexRead)
			{
                //Défini les Magasins concernée.
                List<long> No_Magasins = new List<long>();
                List<long> No_SoldeMagasin = new List<long>();
                TClassTables SoldeMagasins = _SoldeEntete.GetTables("soldemagasin");
                Dictionary<long, TClassTables> DicMagasin = new Dictionary<long, TClassTables>();
                _GetFiltreMagasin(SoldeMagasins, No_Magasins, No_SoldeMagasin, DicMagasin);
                //Clean
                if (_ModeleEnCours != null)
				{
					Clear(this._ModeleEnCours);
				}
                _IsSaisie = false;
                //Critères
                List<ChampWhere> _ChampWheres = new List<ChampWhere>();
                _ChampWheres.AddRange(ChampWheres);
                _ChampWheres.Add(new ChampWhere("article", String.Format("article.no_magasin IN({0})", StringSQL.GenerationIN(No_Magasins))));
                if (No_SoldeMagasin.Count > 0)
				{
					// Limits soldeprix to rows of this plan's saved shop rows.
					_ChampWheres.Add(new ChampWhere("soldeprix","","", String.Format("(soldeprix.no_soldemagasin IN({0}))", StringSQL.GenerationIN(No_SoldeMagasin))));
				}else
                {
                    // Without saved shop rows the IN list holds only 0.
                    _ChampWheres.Add(new ChampWhere("soldeprix", "", "", String.Format("(soldeprix.no_soldemagasin IN({0}))", 0)));
                }
                //Lecture
                ContexteDeLecture LectureSolde = ContexteDeLecture.ReBuildContexteDeLecture(
                    new TClassTable[] { _SoldeEntete}
                );
                TClassTable temporary = new TClassTable(null, new Ref_Modele(), _ContexteCMetier);
                temporary.Read(Contexte, LectureSolde, _ChampWheres);
                _DicArticle = new Dictionary<long, TClassTable>();
                foreach (TClassTable _ModeleCritmod in temporary.GetTables("critmod"))
                {
                    foreach (TClassTable _Article in _ModeleCritmod.GetTables("article"))
                    {
                        long no_magasin = (long)_Article["no_magasin"];
                        // Articles of inactive shops stay in the model tree but are neither
                        // indexed nor attached.
                        if (No_Magasins.Contains(no_magasin))
                        {
                            // Dictionary.Add throws if a no_article repeats within the tree.
                            _DicArticle.Add((long)_Article["no_article"], _Article);
                            TClassTable NewSP = _Article.GetTable("soldeprix");
                            TClassTables SoldePrix = DicMagasin[no_magasin];
                            SoldePrix.AddNewClassTable().LienTClassTable(NewSP);
                        }
                    }
                }

                _ModeleEnCours = temporary;
                if (EvChangedModele != null)
                    EvChangedModele(this, EventArgs.Empty);
                this.ClassTables = new TClassTable[]
				{
					_SoldeEntete,
					this._ModeleEnCours
				};
			}
		}

		/// <summary>
		/// Reads shops with quarantaine 0, limited to the segmentation list when the context has
		/// one and to the user filter; the first five columns form Nom, columns 6 to 8 give the
		/// currency id, symbol and enpvht flag. Creation sets the starting ActifPlan of every shop
		/// read.
		/// </summary>
		protected void LoadMagasins(ContexteMetier Contexte, bool Creation)
		{
            lock (MutexRead)
            {
                StringBuilder SB = new StringBuilder();
                //Réalise la requete par le filtre.
                SB.Append("SELECT m.ordermagasin, m.code_magasin, m.nom, m.ville, m.t_nomsociete, m.no_magasin, m.no_monnaies, m.t_symbole, m.enpvht ");
                SB.Append("FROM magasin AS m ");
                SB.Append("WHERE m.quarantaine = 0");
                if (Contexte.IsSegmentation)
                {
                    SB.AppendFormat(" AND no_magasin IN({0})", RepCommon.StringSQL.GenerationIN(Contexte.MagasinsSegmentation));
                }
                UserFilterComponent FilterComponent = Contexte.CreateFilter();
                // The filter component receives the base query before its SQLFilter text is read
                // and appended with AND.
                FilterComponent.FilterQuery(SB.ToString());
                string Where = FilterComponent.SQLFilter;
                if (Where != "")
                {
                    SB.Append(" AND ");
                    SB.Append(Where);
                }
                SQLDirectReader Direct = new SQLDirectReader(Contexte.Pool, SB.ToString());
                Direct.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        object[] TotalName = new object[5];
                        for (int i = 0; i <= 4; i++)
                        {
                            TotalName[i] = SqlDataResult.DataReader.GetValue(i);
                        }
                        InfoMagasin _Info = new InfoMagasin();
                        _Info.Nom = TotalName;
                        _Info.No_Monnaies = SqlDataResult.DataReader.GetInt64(6);
                        _Info.Symbole = SqlDataResult.DataReader.GetString(7);
                        _Info.enpvht = SqlDataResult.DataReader.GetBoolean(8);
                        _Info.ActifPlan = Creation;
                        // Dictionary.Add throws on a repeated no_magasin.
                        _DicNomMagasins.Add(SqlDataResult.DataReader.GetInt64(5), _Info);
                    }
                };
                Direct.Execute(Contexte.ProgressTraitment);
            }
        }
        #endregion

		#region Controle
		/// <summary>
		/// Returns the codes described in the attribute; an empty list means the checks pass. Code
		/// 4 is added once, code 6 once per selected shop with bad dates, and code 7 stops the shop
		/// loop at the first currency mismatch. Going through GetMagasins also creates missing shop
		/// rows.
		/// </summary>
		[ErreurAttribut("1: Nom plan de solde non défini\r\n        2 : Nombre de démarque non définie\r\n        3 : Nombre de démarque hors champs\r\n        4 : Periode non définie\r\n        5 : Aucun magasin de sélectionné\r\n        6 : Toutes les période ne sont pas définient pour tout les magasins\r\n        7 : La monnaies n'est pas identique pour chaque magasin.")]
		public override List<int> ListCheckData(ContexteMetier ContexteMetier)
		{
			List<int> result = new List<int>();
			if (GetSoldeEnteteLibelle() == "" || GetSoldeEnteteLibelle() == null)
			{
				result.Add(1);
			}
			if (_SoldeEntete["ndemarque"] == null)
			{
				result.Add(2);
			}
			else
			{
				if ((int)_SoldeEntete["ndemarque"] < 1 || (int)_SoldeEntete["ndemarque"]  > _MaxDemarque)
				{
                    result.Add(3);
                }
                else 
                {
                    // Only periods 1 to ndemarque - 1 need a positive day count.
                    for (int i = 1; i < (int)_SoldeEntete["ndemarque"]; i++)
                    {
                        string Periode = "periode" + i.ToString();
                        if (_SoldeEntete[Periode] == null || (int)_SoldeEntete[Periode] <= 0)
                        {
                            result.Add(4);
                            break;
                        }
                    }
                }
			}
            int NbrCritmodSelectionné = 0;
            long No_MonnaiesVerif = 0;
            foreach (SoldeMagasin SM in GetMagasins())
            {
                if (SM.SelectMagasin)
                {
                    NbrCritmodSelectionné++;
                    if (SM.Date1 == DateTime.MinValue || SM.DateFin == DateTime.MinValue || SM.Date1 > SM.DateFin)
                    {
                        result.Add(6);
                    }
                    // The first selected shop with a nonzero currency id sets the reference.
                    // Example: ids 0 then 5 raise no code 7, while 5 then 0 do.
                    if (No_MonnaiesVerif == 0)
                    {
                        No_MonnaiesVerif = SM.InfoMagasin.No_Monnaies;
                    }
                    else if (No_MonnaiesVerif != SM.InfoMagasin.No_Monnaies)
                    {
                        result.Add(7);
                        break;
                    }
                }
            }
            // Counts selected shops; none selected gives code 5.
            if (NbrCritmodSelectionné == 0)
            {
                result.Add(5);
            }
            return result;
		}
        #endregion

        #region "Arrondis"

        public Arrondi GetArrondi()
        {
            return GetSoldeEnteteTypeArrondi();
        }

        #endregion

        #region Critère de sélection

        /// <summary>
        /// Builds the query listing critmod ids for a bulk save: SQLQuerySoldeAuto passed through
        /// the filter component, the filter text, and, with a plan id, exclusion of critmods that
        /// already have soldeprix rows with quarantaine 0 in that plan.
        /// </summary>
        public class CalCulQueryMassif
        {
            internal string _Query = "";
            internal string _XMLFilter = "";
            public CalCulQueryMassif(FilterComponent FilterComponent, long No_SoldeEntete)
            {
                FilterComponent.FilterQuery(SQLQuerySoldeAuto);
                _Query = SQLQuerySoldeAuto;
                _XMLFilter = FilterComponent.XMLFilter;
                string Filtre = FilterComponent.SQLFilter;
                // The int cast compares the same as a long 0; with id 0 only the filter, if any,
                // is added as a WHERE clause.
                if (No_SoldeEntete != (int)0)
                {
                    _Query += string.Format(" WHERE no_critmod NOT IN(SELECT distinct a.no_critmod FROM soldeprix AS sp LEFT JOIN article AS a ON(a.no_article = sp.no_article) LEFT JOIN soldemagasin AS sm ON(Sm.no_soldemagasin = sp.no_soldemagasin) WHERE sm.no_soldeentete = {0} and sp.quarantaine = 0 and sm.quarantaine = 0)", No_SoldeEntete);
                    if (Filtre != "")
                    {
                        _Query += " AND " + Filtre;
                    }
                }
                else if (Filtre != "")
                {
                    _Query += " WHERE " + Filtre;
                }
            }
        }

        /// <summary>
        /// The exclusion needs a saved header, so a plan being created passes 0 and no critmod is
        /// excluded.
        /// </summary>
        public CalCulQueryMassif GetCalCulQueryMassif(FilterComponent FilterComponent, bool ExcludLesModeleSolde)
        {
            long No_SoldeEntete = 0;
            if (ExcludLesModeleSolde && !IsCreation())
            {
                No_SoldeEntete = (long)_SoldeEntete["no_soldeentete"];
            }
            return new CalCulQueryMassif(FilterComponent, No_SoldeEntete);
        }

        #endregion

        #region Sauvegarde

        /// <summary>
        /// One step's bulk rule: Use says whether the step takes the value, IsFixe sends Valeur to
        /// SetSoldePrixPVSX as an amount, otherwise to SetSoldePrixPX as a ratio.
        /// </summary>
        public class InfoCalcul
        {
            public readonly bool Use;
            public readonly bool IsFixe;
            public readonly decimal Valeur;
            private InfoCalcul() { }
            public InfoCalcul(bool Use, bool IsFixe, decimal Valeur)
            {
                this.Use = Use;
                this.IsFixe = IsFixe;
                this.Valeur = Valeur;
            }
        }

        /// <summary>
        /// Applies the rules to each critmod inside one transaction: loads the critmod, applies
        /// rule i to step i + 1 on all its soldeprix rows, then calls BlockSauvegarde. Cancellation
        /// rolls back without an error, other failures roll back and rethrow. Nothing happens
        /// unless at least one rule has Use set.
        /// </summary>
        public void Sauvegarde(ContexteMetier ContexteMetier, List<long> ListCritmod, List<InfoCalcul> InfoCalculs)
        {
            lock (MutexRead)
            {
                bool ValidInfoCalcul = false;
                foreach (InfoCalcul InfoCalcul in InfoCalculs)
                {
                    if (InfoCalcul.Use)
                    {
                        ValidInfoCalcul = true;
                        break;
                    }
                }
                if (!ValidInfoCalcul)
                    return;
                ContexteMetier.ProgressTraitment.Stats.ClearSteps();
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Pré-calcul des montants"), LoadPack.Translate("Calcule les montants de chaque référence sélectionnée"), true));
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données du plan dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));
                // The first progress step counts one unit per critmod.
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, ListCritmod.Count);

                this.BeginTransation(ContexteMetier, true, true);
                try
                {
                    foreach (long No_Critmod in ListCritmod)
                    {
                        LoadCritMod(ContexteMetier, No_Critmod);
                        for (int i = 0; i < InfoCalculs.Count; i++)
                        {
                            InfoCalcul InfoCalcul = InfoCalculs[i];
                            if (InfoCalcul.IsFixe)
                            {
                                // Intelligent is true only for the last rule, which carries its
                                // value up through the remaining steps with the lower-amount
                                // check; earlier rules cascade only from the header's step count.
                                // More rules than _MaxDemarque raise UEG_Exception, which rolls
                                // back and rethrows.
                                SetSoldePrixPVSX(_GetAllSolde(), i + 1, InfoCalcul.Valeur, i + 1 == InfoCalculs.Count, InfoCalcul.Use);
                            }
                            else
                            {
                                SetSoldePrixPX(_GetAllSolde(), i + 1, InfoCalcul.Valeur, i + 1 == InfoCalculs.Count, InfoCalcul.Use);
                            }
                        }
                        this.BlockSauvegarde();
                    }
                    try
                    {
                        this.Commit();
                    }
                    catch (CancelException) { this.RollBack(); }
                    catch
                    {
                        this.RollBack(); throw;
                    }
                }
                catch (CancelException) { this.RollBack(); }
                catch
                {
                    this.RollBack(); throw;
                }
            }
        }
        /// <summary>
        /// Effectue le traitement de sauvegarde massive.
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="CalCulQueryMassif"></param>
        /// <param name="InfoCalculs"></param>
        public void Sauvegarde(ContexteMetier ContexteMetier, CalCulQueryMassif CalCulQueryMassif, List<InfoCalcul> InfoCalculs)
        {
            // Collects critmod ids first, checking for cancellation on each row read, then runs
            // the list overload; the filter event fires even when no critmod matched.
            List<long> listcritmod = new List<long>();
            SQLDirectReader Direct = new SQLDirectReader(ContexteMetier.Pool, CalCulQueryMassif._Query);
            Direct.DatasTraitment += delegate (SQLDirectReader Sender, SQLReaderResult data)
            {
                while (data.DataReader.Read())
                {
                    Sender.CancelCheck();
                    listcritmod.Add(data.DataReader.GetInt64(0));
                }
            };
            Direct.Execute(ContexteMetier.ProgressTraitment);
            if (listcritmod.Count > 0)
            {
                Sauvegarde(ContexteMetier, listcritmod, InfoCalculs);
            }

            if (EvSauvegardeParFiltre != null)
            {
                EvSauvegardeParFiltre(this, new FiltreEventArg(CalCulQueryMassif._XMLFilter));
            }
        }

        /// <summary>
        /// Sauvegarde dans tous les modèles du plan actif solde les références ajouté à un magasi
        /// avec les prix du plan de solde. en cas derreur retourne la liste des modelence erreur
        /// et quite en annulant toutes les opérations.
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="ListCritModErr"></param>
        public void Sauvegarde(ContexteMetier ContexteMetier, List<long> ListCritModErr)
        {
            lock (MutexRead)
            {
                HashSet<long> ErrHashSet = new HashSet<long>();
                List<long> ListNoMagasin = new List<long>();

                // Shops needing amounts are active shops whose row is new or has quarantaine 1;
                // with none, the plain base save runs instead.
                foreach (InfoMagasin Info in _DicNomMagasins.Values)
                {
                    if(Info.ActifPlan)
                    {
                        if (Info.SoldeMagasin.IsCreation || Convert.ToInt32(Info.SoldeMagasin["quarantaine"]) == 1)
                        {
                            ListNoMagasin.Add(Convert.ToInt64(Info.SoldeMagasin["no_magasin"]));
                        }
                    }
                }
                if (ListNoMagasin.Count == 0)
                {
                    Sauvegarde(ContexteMetier, true);
                    return;
                }

                ContexteMetier.ProgressTraitment.Stats.ClearSteps();
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Recherche...."), LoadPack.Translate("Recherche des références ajoutées"), false));
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Pré-calcul des montants"), LoadPack.Translate("Calcule les montants pour chaque magasins ajoutés"), true));
                ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données du plan dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));

                // Chargement des critmods suscéptible de subir une modification.
                List<long> ListCritmod = new List<long>();
                // Critmods that have articles in the added shops and already have soldeprix rows
                // in this plan.
                StringBuilder SB = new StringBuilder();
                SB.Append("SELECT distinct a.no_critmod ");
                SB.Append("FROM article AS a ");
                SB.AppendFormat("WHERE a.no_magasin In({0}) ", RepCommon.StringSQL.GenerationIN(ListNoMagasin));
                SB.Append("AND a.no_critmod IN(");
                SB.Append("SELECT distinct a.no_critmod ");
                SB.Append("FROM soldeprix AS sp ");
                SB.Append("LEFT JOIN soldemagasin AS sm ON(sm.no_soldemagasin = sp.no_soldemagasin) ");
                SB.Append("LEFT JOIN article AS a ON(sp.no_article = a.no_article) ");
                SB.AppendFormat("WHERE sm.no_soldeentete = {0} ", GetSoldeEnteteNoSoldeEntete());
                SB.Append(")");
                SQLDirectReader Direct = new SQLDirectReader(ContexteMetier.Pool, SB.ToString());
                Direct.DatasTraitment += delegate (SQLDirectReader sender, SQLReaderResult data)
                {
                    while (data.DataReader.Read())
                    {
                        sender.CancelCheck();
                        ListCritmod.Add(data.DataReader.GetInt64(0));
                    }
                };
                Direct.Execute(ContexteMetier.ProgressTraitment);

                // The second progress step counts one unit per critmod found.
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(1, ListCritmod.Count);
                this.BeginTransation(ContexteMetier, true, true);
                try
                {
                    //Modeles
                    foreach (long No_Critmod in ListCritmod)
                    {
                        LoadCritMod(ContexteMetier, No_Critmod);
                        //Sature les prix 
                        Dictionary<decimal, _DonneeSolde> HashNoModele = new Dictionary<decimal, _DonneeSolde>();
                        foreach (TClassTable _ModeleCritmod in this._ModeleEnCours.GetTables("critmod"))
                        {
                            foreach (TClassTable rows in _ModeleCritmod.GetTables("article"))
                            {
                                _DonneeSolde Modele = null;
                                decimal PvHt = _PVMag(rows);
                                TClassTable SoldePrix = rows.GetTable("soldeprix");

                                if (HashNoModele.ContainsKey(PvHt))
                                {
                                    Modele = HashNoModele[PvHt];
                                }
                                else
                                {
                                    Modele = new _DonneeSolde();
                                    HashNoModele.Add(PvHt, Modele);
                                }
                                Modele.Modele = _ModeleEnCours;
                                if (!Modele.HashCritmod.Contains(_ModeleCritmod))
                                {
                                    Modele.HashCritmod.Add(_ModeleCritmod);
                                }
                                Modele.ListArticle.Add(rows);

                            }
                        }
                        foreach (_DonneeSolde Modele in HashNoModele.Values)
                        {
                            bool NewMagasin = false;
                            object[] _PvavantApres = new object[6];
                            object[] _PvavantAprespromo = new object[6];
                            List<TClassTable> ListApply = new List<TClassTable>();
                            //Recherche l'existence des magasins.
                            foreach(TClassTable Article in Modele.ListArticle)
                            {
                                bool Trouver = false;
                                foreach (long No_magasin in ListNoMagasin)
                                {
                                    if ((long)Article["no_magasin"] == No_magasin)
                                    {
                                        if(Article.GetTable("soldeprix")["pvs1"] == null)
                                            NewMagasin = true;
                                        Trouver = true;
                                        ListApply.Add(Article);
                                        break;
                                    }
                                }
                                // Once a source is found, later articles of the group are not read
                                // as sources.
                                if(!Trouver && _PvavantApres[0] == null)
                                {
                                    TClassTable SoldePrix = Article.GetTable("soldeprix");
                                    if (SoldePrix["pvs1"] != null)
                                    {
                                        for(int i = 0; i < _MaxDemarque; i++)
                                        {
                                            _PvavantApres[i] = SoldePrix[string.Format("pvs{0}", i+1)];
                                        }
                                        for (int i = 0; i < _MaxDemarque; i++)
                                        {
                                            _PvavantAprespromo[i] = SoldePrix[string.Format("p{0}", i + 1)];
                                        }
                                    }
                                }
                            }
                            // Without a source the critmod is reported once, and only when an
                            // added shop's article has no pvs1 yet.
                            if(_PvavantApres[0] == null)
                            {
                                //Prix Non trouvé pour ce magasin
                                if(!ErrHashSet.Contains(No_Critmod) & NewMagasin)
                                {
                                    ErrHashSet.Add(No_Critmod);
                                    ListCritModErr.Add(No_Critmod);
                                }
                            }
                            else
                            {
                                foreach(TClassTable Art in ListApply)
                                {
                                    TClassTable SoldePrix = Art.GetTable("soldeprix");
                                    for (int i = 0; i < _MaxDemarque; i++)
                                    {
                                        SoldePrix[string.Format("pvs{0}", i + 1)] = _PvavantApres[i];
                                    }
                                    for (int i = 0; i < _MaxDemarque; i++)
                                    {
                                        SoldePrix[string.Format("p{0}", i + 1)] = _PvavantAprespromo[i] ;
                                    }
                                }
                            }
                        }
                        // Called once per critmod after its rows are updated, before the next
                        // critmod is loaded.
                        this.BlockSauvegarde();
                    }
                    try
                    {
                        this.Commit();
                    }
                    catch (CancelException) { this.RollBack(); }
                    catch
                    {
                        this.RollBack(); throw;
                    }
                }
                catch (CancelException) { this.RollBack(); }
                catch
                {
                    this.RollBack(); throw;
                }
            }
        }

        /// <summary>
        /// Supprime le plan de solde et tous ses magasins.
        /// <param name="ContexteMetier">contexte métier</param>
        /// <param name="no">no du plan</param>
        /// </summary>
        public static void MasseDelete(ContexteMetier ContexteMetier, long no)
        {
            if (CMetier.IsDeleteMasseSQL(ContexteMetier, "soldeentete", no))
            {
                ContexteMetier.Transaction(true, false);
                try
                {
                    CMetier.DeleteMasseSQL(ContexteMetier, string.Format("SELECT no_soldeprix  FROM soldeprix LEFT JOIN soldemagasin using (no_soldemagasin) WHERE no_soldeentete = {0}", no), "soldeprix");
                    CMetier.DeleteMasseSQL(ContexteMetier, string.Format("SELECT no_soldemagasin  FROM soldemagasin  WHERE no_soldeentete = {0}", no), "soldemagasin");
                    CMetier.DeleteMasseSQL(ContexteMetier, "soldeentete", no);
                    ContexteMetier.Commit();
                }
                catch (Exception e)
                {
                    ContexteMetier.RollBack();
                    throw e;
                }
            }
        }
        #endregion

        #region Tables

        /// <summary>
        /// Describes the header: construction creates the soldemagasin collection, makes
        /// quarantaine read-only and sets SetLecture values for step count, name, code, flags,
        /// alldate and periode1 to periode6.
        /// </summary>
        private class Ref_SoldeEntete : TRefTable
        {
            public Ref_SoldeEntete() : base("soldeentete")
            {
                base.EvConstruction += delegate (object sender, TRefTable.EventArgsConstruction e)
                {
                    new TClassTables(e.Parent, new Ref_SoldeMagasin());
                    e.Parent.Comportement.Force(TypeRW.ReadOnly, new string[]
                    {
						"quarantaine"
					});
					e.Parent.SetLecture("ndemarque", 1);
					e.Parent.SetLecture("libelle", "");
					e.Parent.SetLecture("code", "");
					e.Parent.SetLecture("promotion", false);
					e.Parent.SetLecture("magasin", true);
					e.Parent.SetLecture("internet", true);
					e.Parent.SetLecture("ndemarque", 1);
                    e.Parent.SetLecture("alldate", true);
                    for (int i = 1; i <= _MaxDemarque; i++)
					{
						e.Parent.SetLecture("periode" + i.ToString(), 0);
					}
				};
			}
		}
		/// <summary>
		/// Each shop row owns a soldeprix collection, which _GetFiltreMagasin empties and
		/// _LoadPartiel refills.
		/// </summary>
		private class Ref_SoldeMagasin : TRefTable
		{
			public Ref_SoldeMagasin() : base("soldemagasin")
			{
				base.EvConstruction += delegate (object sender, TRefTable.EventArgsConstruction e)
				{
					new TClassTables(e.Parent, new Ref_SoldePrix(TypeRW.ReadWrite));
				};
			}
		}
		/// <summary>
		/// TypeRW depends on the parent: ReadWrite under a shop row, ReadPreWrite under an article.
		/// SetLecture values of 0 are set for the twelve amount and ratio columns and quarantaine.
		/// </summary>
		private class Ref_SoldePrix : TRefTable
		{
			public Ref_SoldePrix(TypeRW TypeRW) : base("soldeprix")
			{
                this.TypeRW = TypeRW;
				base.EvConstruction += delegate (object sender, TRefTable.EventArgsConstruction e)
				{
					e.Parent.SetLecture("p1", decimal.Zero);
					e.Parent.SetLecture("p2", decimal.Zero);
					e.Parent.SetLecture("p3", decimal.Zero);
					e.Parent.SetLecture("p4", decimal.Zero);
					e.Parent.SetLecture("p5", decimal.Zero);
					e.Parent.SetLecture("p6", decimal.Zero);
					e.Parent.SetLecture("pvs1", decimal.Zero);
					e.Parent.SetLecture("pvs2", decimal.Zero);
					e.Parent.SetLecture("pvs3", decimal.Zero);
					e.Parent.SetLecture("pvs4", decimal.Zero);
					e.Parent.SetLecture("pvs5", decimal.Zero);
					e.Parent.SetLecture("pvs6", decimal.Zero);
                    e.Parent.SetLecture("quarantaine", 0);
                };
			}
		}

        //Liaison de solde

		private class Ref_Article : TRefTable
		{
			/// <summary>
			/// Article columns are read-only apart from the listed keys and bases; each article
			/// owns one soldeprix and one libtaille row, reached with GetTable by GetPrix and
			/// _LoadPartiel.
			/// </summary>
			public Ref_Article() : base("article")
			{
				this.TypeRW = TypeRW.ReadPreWrite;
                base.EvConstruction += delegate (object sender, TRefTable.EventArgsConstruction e)
				{
					new TClassTable(e.Parent, new Ref_SoldePrix(TypeRW.ReadPreWrite));
					new TClassTable(e.Parent, new Ref_LibTaille());
					e.Parent.Comportement.ForceAll(TypeRW.ReadOnly);
					e.Parent.Comportement.Force(TypeRW.ReadPreWrite, new string[]
					{
						"no_article",
						"no_critmod",
                        "no_libtaille",
						"no_magasin",
						"pva",
                        "pvaht"
					});
				};
			}
		}

		private class Ref_LibTaille : TRefTable
		{
			/// <summary>
			/// Only key, label and ordre are readable beyond read-only; SoldePrix uses libelle and
			/// ordre to build the size text.
			/// </summary>
			public Ref_LibTaille() : base("libtaille")
			{
				this.TypeRW = TypeRW.ReadPreWrite;
                base.EvConstruction += delegate (object sender, TRefTable.EventArgsConstruction e)
				{
					e.Parent.Comportement.ForceAll(TypeRW.ReadOnly);
					e.Parent.Comportement.Force(TypeRW.ReadPreWrite, new string[]
					{
						"no_libtaille",
						"libelle",
						"ordre"
                    });
				};
			}
		}

		private class Ref_Critmod : TRefTable
		{
			/// <summary>
			/// Each critmod owns its article list and four niveau rows whose libelle SoldePrix
			/// joins into level labels.
			/// </summary>
			public Ref_Critmod() : base("critmod")
			{
				this.TypeRW = TypeRW.ReadPreWrite;
                base.EvConstruction += delegate (object sender, TRefTable.EventArgsConstruction e)
				{					
					new TClassTables(e.Parent, new Ref_Article());
					new TClassTable(e.Parent, new Ref_Niveau(1));
					new TClassTable(e.Parent, new Ref_Niveau(2));
					new TClassTable(e.Parent, new Ref_Niveau(3));
					new TClassTable(e.Parent, new Ref_Niveau(4));
					e.Parent.Comportement.ForceAll(TypeRW.ReadOnly);
					e.Parent.Comportement.Force(TypeRW.ReadPreWrite, new string[]
					{
						"no_critmod",
						"no_modele",
						"pm",
						"no_niveau1",
						"no_niveau2",
						"no_niveau3",
						"no_niveau4"
					});
				};
			}
		}

		private class Ref_Niveau : TRefTable
		{
			private int _X;
			/// <summary>
			/// Table name and key column both come from x, so x = 2 maps table niveau2 with key
			/// no_niveau2.
			/// </summary>
			public Ref_Niveau(int x) : base("niveau" + x)
			{
				this._X = x;
				this.TypeRW = TypeRW.ReadPreWrite;
                base.EvConstruction += delegate (object sender, TRefTable.EventArgsConstruction e)
				{
					e.Parent.Comportement.ForceAll(TypeRW.ReadOnly);
					e.Parent.Comportement.Force(TypeRW.ReadPreWrite, new string[]
					{
						"no_niveau" + x,
						"libelle"
					});
				};
			}
		}

		private class Ref_Modele : TRefTable
		{
			/// <summary>
			/// Root of the model tree; unite, tailleenachat and tailleenvente feed
			/// GetModeleSystemeMetrique and the size getters used by SetSoldePrixPX.
			/// </summary>
			public Ref_Modele() : base("modele")
			{
				this.TypeRW = TypeRW.ReadPreWrite;
                base.EvConstruction += delegate (object sender, TRefTable.EventArgsConstruction e)
				{
					new TClassTables(e.Parent, new Ref_Critmod());
					e.Parent.Comportement.ForceAll(TypeRW.ReadOnly);
					e.Parent.Comportement.Force(TypeRW.ReadPreWrite, new string[]
					{
						"no_modele",
						"unite",
						"tailleenachat",
						"tailleenvente"
                    });
				};
			}
		}

		#endregion

		/// <summary>
		/// Base query for bulk saves; CalCulQueryMassif hands it to the filter component, then
		/// appends its WHERE conditions.
		/// </summary>
		public const string SQLQuerySoldeAuto = "SELECT c.no_critmod FROM modele AS m LEFT JOIN critmod AS c ON(m.no_modele = c.no_modele)";

        /// <summary>
        /// Raised by the filtered bulk save with the filter's XML, after the save has run or been
        /// skipped.
        /// </summary>
        public EventHandler<FiltreEventArg> EvSauvegardeParFiltre;
        #endregion
    }
}
