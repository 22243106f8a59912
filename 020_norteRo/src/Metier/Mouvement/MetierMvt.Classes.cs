/*
 * Supplies the nested helper types MetierMvt uses to read, order and price stock movements between
 * stores. The TRefTable subclasses describe read-only loads: modele brings its critmod rows and
 * one grille_taille; critmod brings niveau1 to niveau4, articles and dispotaille; grille_taille
 * brings libtaille under the alias taille. Each load narrows its readable columns.
 * SortCreateMvtMagasin orders mvtmagasin rows. MvtPrixTra reads and writes prices held in
 * MetierMvt._DicMvtDet. The remaining classes carry line, size, error and store data, and MajCde's
 * constructor widens a list of mvtmagasin numbers to their related rows.
 */
using torbeZo;
namespace norteRo.Metier.Mouvement
{
    using LoadResources;
    using logger;
    using RepClient;
    using RepCommon;
    using RepGestionBase;
    using RepGestionBase.Replication;
    using RepMetier;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using TemplateObjet;

    public partial class MetierMvt : CMetier, IOptionOArondi
    {
        private class InfomagasinLien
        {
            public RepMetier.TClassTable MvtMagasinE;
            public RepMetier.TClassTable MvtMagasinR;
        }

        /// <summary>
        /// Collection of articles whose NewClassTable override builds each new item as a TArticle
        /// from the collection's parent, ref table and context, not as a plain TClassTable; the
        /// constructor binds it to TArticle.Ref_Article.
        /// </summary>
        private class TArticles : TClassTables
        {
            public TArticles(ContexteCMetier ContexteCMetier)
                : base(new TArticle.Ref_Article(), ContexteCMetier)
            {
            }

            public override TClassTable NewClassTable()
            {
                return new TArticle(_Parent, _RefTable, _ContexteCMetier);
            }
        }

        /// <summary>
        /// Donne une lecture partielle de la table libtaille pour filtrer ce qui vient de ref_tarif.
        /// </summary>
        private class Ref_LibTaille : TRefTable
        {
            /// <summary>
            /// Alias lets libtaille be attached under another name; Ref_Grille_taille attaches it
            /// as taille.
            /// </summary>
            public Ref_LibTaille(string Alias)
                : base("libtaille", Alias)
            {
                TypeRW = TypeRW.Lecture;
                // ForceAll(TypeRW.Aucun) runs before Force, so the order matters: the four listed
                // columns get Lecture after every column was set to Aucun.
                EvConstruction += (sender, e) =>
                {
                    e.Parent.Comportement.ForceAll(TypeRW.Aucun);
                    e.Parent.Comportement.Force(TypeRW.Lecture, "no_libtaille", "libelle", "ordre", "no_grille_taille");
                };
            }
        }

        /// <summary>
        /// dispotaille is read with an empty EvConstruction handler, so unlike the other ref tables
        /// here it attaches no children and narrows no columns.
        /// </summary>
        private class Ref_DispoTaille : TRefTable
        {
            public Ref_DispoTaille()
                : base("dispotaille")
            {
                TypeRW = TypeRW.Lecture;
                EvConstruction += (sender, e) =>
                {
                };
            }
        }

        private class Ref_Critmod : TRefTable
        {
            public Ref_Critmod()
                : base("critmod")
            {
                TypeRW = TypeRW.Lecture;
                EvConstruction += (sender, e) =>
                {
                    // One niveau table per level 1 to 4 is attached as a single row; MvtPrixTra's
                    // Niveau1 to Niveau4 properties read their libelle.
                    new TClassTable(e.Parent, new Ref_Niveau(1));
                    new TClassTable(e.Parent, new Ref_Niveau(2));
                    new TClassTable(e.Parent, new Ref_Niveau(3));
                    new TClassTable(e.Parent, new Ref_Niveau(4));
                    // Articles and dispotaille are attached as collections, since a critmod can
                    // have several of each.
                    new TClassTables(e.Parent, new Ref_Article());
                    new TClassTables(e.Parent, new Ref_DispoTaille());

                    e.Parent.Comportement.ForceAll(TypeRW.Aucun);
                    // no_niveau1 to no_niveau4 stay readable next to no_critmod, no_modele, pm and
                    // t_dispo; every other critmod column is left at Aucun.
                    e.Parent.Comportement.Force(TypeRW.Lecture, "no_critmod", "no_modele", "pm", "no_niveau1", "no_niveau2", "no_niveau3", "no_niveau4", "t_dispo");
                };
            }
        }

        private class Ref_Niveau : TRefTable
        {
            private int _X;

            /// <summary>
            /// x picks both the table and its key column: Ref_Niveau(3) reads table niveau3 and
            /// keeps only no_niveau3 and libelle readable, the lambda capturing x.
            /// </summary>
            public Ref_Niveau(int x)
                : base("niveau" + x)
            {
                _X = x;
                TypeRW = TypeRW.Lecture;
                EvConstruction += (sender, e) =>
                {
                    e.Parent.Comportement.ForceAll(TypeRW.Aucun);
                    e.Parent.Comportement.Force(TypeRW.Lecture, "no_niveau" + x, "libelle");
                };
            }
        }

        private class Ref_Modele : TRefTable
        {
            public Ref_Modele()
                : base("modele")
            {
                TypeRW = TypeRW.Lecture;
                EvConstruction += (sender, e) =>
                {
                    // Builds the chain a modele read follows: each critmod with its niveaux,
                    // articles and dispotaille, plus one grille_taille whose libtaille rows come
                    // in as taille.
                    new TClassTables(e.Parent, new Ref_Critmod());
                    new TClassTable(e.Parent, new Ref_Grille_taille());

                    e.Parent.Comportement.ForceAll(TypeRW.Aucun);
                    e.Parent.Comportement.Force(TypeRW.Lecture, "no_modele", "tailleenvente", "tailleenachat", "unite");
                };
            }
        }

        private class Ref_Grille_taille : TRefTable
        {
            public Ref_Grille_taille()
                : base("grille_taille")
            {
                TypeRW = TypeRW.Lecture;
                EvConstruction += (sender, e) =>
                {
                    new TClassTables(e.Parent, new Ref_LibTaille("taille"));

                    e.Parent.Comportement.ForceAll(TypeRW.Aucun);
                    // grille_taille keeps only its key readable; its sizes come through the
                    // libtaille child.
                    e.Parent.Comportement.Force(TypeRW.Lecture, "no_grille_taille");
                };
            }
        }

        /// <summary>
        /// Orders mvtmagasin rows in three stages: by state, then by movement type, then by store
        /// order.
        /// </summary>
        private class SortCreateMvtMagasin : IComparer<TClassTable>
        {
            private MetierMvt _MetietMvt;

            public int Compare(TClassTable x, TClassTable y)
            {
                // State rank is 0 for ordinary rows, 1 for creations and 2 for rows marked for
                // deletion; A_Supprimer wins when both flags are set, and ascending order puts
                // deletions last.
                int xa = x.A_Supprimer ? 2 : x.IsCreation ? 1 : 0;
                int ya = y.A_Supprimer ? 2 : y.IsCreation ? 1 : 0;
                if (xa == ya)
                {
                    // Within the same rank, each row's type comes from GetMvtMagasinsTypeEnt on
                    // its MagicNumber.
                    MetierMvt.TypeRealMvt ta = _MetietMvt.GetMvtMagasinsTypeEnt(x.MagicNumber);
                    MetierMvt.TypeRealMvt tb = _MetietMvt.GetMvtMagasinsTypeEnt(y.MagicNumber);
                    if (ta == tb)
                    {
                        // For ReceptionStock the store column compared first is no_magasinlien,
                        // for any other type no_magasin; a null column counts as -1.
                        string ma = "no_magasin";
                        if (ta == MetierMvt.TypeRealMvt.ReceptionStock)
                        {
                            ma = "no_magasinlien";
                        }
                        long a = x[ma] == null ? -1 : (long)x[ma];
                        long b = y[ma] == null ? -1 : (long)y[ma];
                        if (a == b)
                        {
                            // When the first column ties, the other column decides; if it ties as
                            // well, including two nulls both counting as -1, the rows compare
                            // equal.
                            ma = "no_magasinlien";
                            if (ta == MetierMvt.TypeRealMvt.ReceptionStock)
                            {
                                ma = "no_magasin";
                            }
                            a = x[ma] == null ? -1 : (long)x[ma];
                            b = y[ma] == null ? -1 : (long)y[ma];
                            if (a == b) return 0;
                            // Stores are compared by their OrderMagasin in _DicNomMagasins, not by
                            // number: two EmissionStock creations with no_magasin 5 and
                            // no_magasinlien 7 and 9 are ordered by the OrderMagasin of stores 7
                            // and 9, so each number reaching this lookup must be a key there.
                            return _MetietMvt._DicNomMagasins[a].OrderMagasin.CompareTo(_MetietMvt._DicNomMagasins[b].OrderMagasin);
                        }
                        return _MetietMvt._DicNomMagasins[a].OrderMagasin.CompareTo(_MetietMvt._DicNomMagasins[b].OrderMagasin);

                    }
                    // Unary minus negates the CompareTo result, so types with the higher enum
                    // value sort first.
                    return -((int)ta).CompareTo((int)tb);
                }
                return xa.CompareTo(ya);
            }

            public SortCreateMvtMagasin(MetierMvt MetietMvt)
            {
                _MetietMvt = MetietMvt;
            }
        }

        /// <summary>
        /// Event payload: an integer Type code and an arbitrary Data object, both set by the
        /// two-argument constructor.
        /// </summary>
        public class EventArgData : EventArgs
        {

            public object Data;
            public int Type;
            public EventArgData()
            {

            }
            public EventArgData(int Type, object Data)
            {
                this.Type = Type;
                this.Data = Data;
            }
        }
        public class CodeQte
        {
            public string Code = "";
            public int Qte;

            public CodeQte()
            {
            }

            /// <summary>
            /// A negative quantity is clamped to 0: new CodeQte("A", -3) gives Qte 0; the
            /// parameterless constructor leaves Code empty and Qte 0.
            /// </summary>
            public CodeQte(string code, int qte)
            {
                Code = code;
                Qte = qte;
                if (Qte < 0)
                {
                    Qte = 0;
                }
            }
        }

        public class MAJCBErreur
        {
            public string ean;
            public string erreur;
            public MetierMvt.RefErreur refErreur;

            /// <summary>
            /// Records one barcode (ean) failure with its message; refErreur stays null when
            /// omitted.
            /// </summary>
            public MAJCBErreur(string ean, string erreur, MetierMvt.RefErreur refErreur = null)
            {
                this.ean = ean;
                this.erreur = erreur;
                this.refErreur = refErreur;
            }
        }


        private class EnteteInfo
        {
            public string LibelleCollection = "";
            public long Code_Ent;
            public long No_MvtMagasin;

            public EnteteInfo(string LibelleCollection, long Code_Ent, long No_MvtMagasin)
            {
                this.LibelleCollection = LibelleCollection;
                this.Code_Ent = Code_Ent;
                this.No_MvtMagasin = No_MvtMagasin;
            }
        }

        /// <summary>
        /// Line record whose identifiers and quantities are fixed by the constructor, while flag,
        /// ReelQteM and DateValeur stay writable.
        /// </summary>
        internal class InfoTra
        {
            public readonly int Qte_d;
            public readonly int Qte_m;
            public readonly int Ordre;
            public readonly decimal Coef_Pa = decimal.One;
            public readonly long No_Critmod;
            public readonly long No_Tracode;
            public readonly long No_LibTaille;
            public readonly long No_MvtLig;
            public readonly long No_MagasinE;
            public readonly long No_MagasinR;
            public readonly long No_MagasinRep;
            public readonly long No_Collection;
            public readonly List<MagicField> No_MvtMagasinsLien = new List<MagicField>();
            public int flag;
            public int ReelQteM;
            public DateTime? DateValeur;

            public InfoTra(long no_critmod, long no_magasinE, long no_magasinR, int Ordre, int qte_d, int qte_m, long no_tracode, long No_LibTaille, long No_MvtLig, long No_MagasinRep, decimal Coef_Pa, long No_Collection = 0, DateTime? DateValeur = null, long? No_MvtMagasin = null)
            {
                this.Qte_d = qte_d; this.Qte_m = qte_m; this.Ordre = Ordre; No_Critmod = no_critmod; No_MagasinE = no_magasinE; No_MagasinR = no_magasinR; No_Tracode = no_tracode; this.No_LibTaille = No_LibTaille; this.No_MvtLig = No_MvtLig; this.No_MagasinRep = No_MagasinRep; this.Coef_Pa = Coef_Pa;
                this.No_Collection = No_Collection; this.DateValeur = DateValeur;
                // No_MvtMagasinsLien starts empty and gets one no_mvtmagasin MagicField only when
                // No_MvtMagasin is passed; readonly fixes the list reference, not its contents.
                if (No_MvtMagasin != null)
                {
                    No_MvtMagasinsLien.Add(new MagicField("no_mvtmagasin", No_MvtMagasin.Value));
                }
            }

            /// <summary>
            /// Returns Qte_d only; Qte_m plays no part.
            /// </summary>
            public int Qte()
            {
                return Qte_d;
            }
        }

        /// <summary>
        /// Price view for one critmod, one store (_No_Magasin), a counterpart store
        /// (_NoMagasinEmetteur, possibly null), a direction _Sens and an optional size. It stores
        /// no prices: each property reads or writes rows of _MetierMvt._DicMvtDet, keyed by critmod
        /// magic number, store, direction, size order and linked store.
        /// </summary>
        public class MvtPrixTra : IMetierData
        {
            private MetierMvt _MetierMvt;
            private long _No_Magasin;
            private object _NoMagasinEmetteur;
            private MetierMvt.MvtTaille _MvtTaille;
            private TClassTable _CritMod;
            private int _Sens;

            public decimal PVMagE
            {
                get
                {
                    TClassTable mvtDet;
                    // For CommandeInterne, EmissionStock and ReceptionStock the selling price is
                    // taken from the emitter's row, found under the emitter with the opposite
                    // direction and this store as link; the emitter must then be non-null, because
                    // it is cast to long. Other types read this store's own row.
                    TypeRealMvt mvtEntTypeEntConfiguration = this._MetierMvt.GetMvtEntTypeEntConfiguration();
                    if ((mvtEntTypeEntConfiguration == TypeRealMvt.CommandeInterne) || (mvtEntTypeEntConfiguration == TypeRealMvt.EmissionStock))
                    {
                        mvtDet = this._GetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, -this._Sens);
                    }
                    else if (mvtEntTypeEntConfiguration == TypeRealMvt.ReceptionStock)
                    {
                        mvtDet = this._GetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, -this._Sens);
                    }
                    else
                    {
                        mvtDet = this._GetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens);
                    }

                    // A missing row and a null pvht both give 0, so 0 does not tell an absent row
                    // from a zero price.
                    if ((mvtDet == null) || (mvtDet["pvht"] == null))
                    {
                        return decimal.Zero;
                    }
                    return (decimal)mvtDet["pvht"];
                }

                set
                {
                    // In the three inter-store types the value goes as pvht on the emitter row,
                    // that row's pvttc is cleared, and the same amount goes as paht on this
                    // store's row through CalculPrixCoef with both stores' No_Monnaies. Other
                    // types only set pvht and clear pvttc on this store's row.
                    TypeRealMvt mvtEntTypeEntConfiguration = this._MetierMvt.GetMvtEntTypeEntConfiguration();
                    if ((mvtEntTypeEntConfiguration == TypeRealMvt.CommandeInterne) || (mvtEntTypeEntConfiguration == TypeRealMvt.EmissionStock))
                    {
                        this._SetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, -this._Sens, "pvht", value);
                        this._SetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, -this._Sens, "pvttc", null);

                        this._SetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens, "paht", value, _MetierMvt._DicNomMagasins[_No_Magasin].No_Monnaies, _MetierMvt._DicNomMagasins[(long)this._NoMagasinEmetteur].No_Monnaies);
                    }
                    else if (mvtEntTypeEntConfiguration == TypeRealMvt.ReceptionStock)
                    {
                        this._SetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, -this._Sens, "pvht", value);
                        this._SetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, -this._Sens, "pvttc", null);

                        this._SetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens, "paht", value, _MetierMvt._DicNomMagasins[_No_Magasin].No_Monnaies, _MetierMvt._DicNomMagasins[(long)this._NoMagasinEmetteur].No_Monnaies);
                    }
                    else
                    {
                        this._SetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens, "pvht", value);
                        this._SetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens, "pvttc", null);
                    }
                }
            }

            /// <summary>
            /// True when the row PVMagE would use exists, whatever its content.
            /// </summary>
            public bool IsSaisieQte
            {
                get
                {
                    TClassTable tClassTable;
                    TypeRealMvt mvtEntTypeEntConfiguration = this._MetierMvt.GetMvtEntTypeEntConfiguration();
                    if ((mvtEntTypeEntConfiguration == TypeRealMvt.CommandeInterne) || (mvtEntTypeEntConfiguration == TypeRealMvt.EmissionStock))
                    {
                        tClassTable = this._GetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, -this._Sens);
                    }
                    else if (mvtEntTypeEntConfiguration == TypeRealMvt.ReceptionStock)
                    {
                        tClassTable = this._GetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, -this._Sens);
                    }
                    else
                    {
                        tClassTable = this._GetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens);
                    }

                    return (tClassTable != null);
                }
            }

            public decimal PAMagR
            {
                get
                {
                    TClassTable mvtDet;
                    TypeRealMvt mvtEntTypeEntConfiguration = this._MetierMvt.GetMvtEntTypeEntConfiguration();
                    // Only CommandeInterne reads the emitter row, and with the same direction
                    // rather than the opposite one PVMagE uses; every other type reads this
                    // store's row.
                    if (mvtEntTypeEntConfiguration == TypeRealMvt.CommandeInterne)
                    {
                        mvtDet = this._GetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, this._Sens);
                    }
                    else
                    {
                        mvtDet = this._GetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens);
                    }

                    if ((mvtDet == null) || (mvtDet["paht"] == null))
                    {
                        return decimal.Zero;
                    }
                    return (decimal)mvtDet["paht"];
                }
                set
                {
                    TypeRealMvt mvtEntTypeEntConfiguration = this._MetierMvt.GetMvtEntTypeEntConfiguration();
                    if (mvtEntTypeEntConfiguration == TypeRealMvt.CommandeInterne)
                    {
                        this._SetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, this._Sens, "paht", value);
                    }
                    else if (mvtEntTypeEntConfiguration == TypeRealMvt.ReceptionStock || mvtEntTypeEntConfiguration == TypeRealMvt.EmissionStock)
                    {
                        this._SetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens, "paht", value);
                        this._SetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, -this._Sens, "pvht", value, _MetierMvt._DicNomMagasins[(long)this._NoMagasinEmetteur].No_Monnaies, _MetierMvt._DicNomMagasins[_No_Magasin].No_Monnaies);
                        this._SetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, -this._Sens, "pvttc", null);
                    }
                    else
                    {
                        this._SetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens, "paht", value);
                    }
                }
            }

            /// <summary>
            /// Always this store's own row, whatever the movement type; reads pvttc and gives 0
            /// when the row or value is missing.
            /// </summary>
            public decimal PvBoutiqueR
            {
                get
                {
                    TClassTable tClassTable = this._GetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens);
                    if ((tClassTable == null) || (tClassTable["pvttc"] == null))
                    {
                        return decimal.Zero;
                    }
                    return (decimal)tClassTable["pvttc"];
                }
                set
                {
                    this._SetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens, "pvttc", value);
                }
            }

            /// <summary>
            /// Row choice matches PAMagR: the emitter row with the same direction for
            /// CommandeInterne, otherwise this store's row.
            /// </summary>
            public decimal PvBoutiqueHT
            {
                get
                {
                    TClassTable tClassTable;
                    TypeRealMvt mvtEntTypeEntConfiguration = this._MetierMvt.GetMvtEntTypeEntConfiguration();
                    if (mvtEntTypeEntConfiguration == TypeRealMvt.CommandeInterne)
                    {
                        tClassTable = this._GetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, this._Sens);
                    }
                    else
                    {
                        tClassTable = this._GetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens);
                    }

                    if ((tClassTable == null) || (tClassTable["pvht"] == null))
                    {
                        return decimal.Zero;
                    }
                    return (decimal)tClassTable["pvht"];
                }
                set
                {
                    TypeRealMvt mvtEntTypeEntConfiguration = this._MetierMvt.GetMvtEntTypeEntConfiguration();
                    if (mvtEntTypeEntConfiguration == TypeRealMvt.CommandeInterne)
                    {
                        this._SetMvtDet((long)this._NoMagasinEmetteur, this._No_Magasin, this._Sens, "pvht", value);
                    }
                    else
                    {
                        this._SetMvtDet(this._No_Magasin, this._NoMagasinEmetteur, this._Sens, "pvht", value);
                    }
                }
            }

            /// <summary>
            /// Symbole of the emitter for CommandeInterne and of this store otherwise; the chosen
            /// store number must be a key of _DicNomMagasins.
            /// </summary>
            public string SymboleR
            {
                get
                {
                    TypeRealMvt mvtEntTypeEntConfiguration = this._MetierMvt.GetMvtEntTypeEntConfiguration();
                    if (mvtEntTypeEntConfiguration == TypeRealMvt.CommandeInterne)
                    {
                        return this._MetierMvt._DicNomMagasins[(long)this._NoMagasinEmetteur].Symbole;
                    }
                    return this._MetierMvt._DicNomMagasins[this._No_Magasin].Symbole;
                }
            }

            /// <summary>
            /// Uses the emitter's Symbole in all three inter-store types, whereas SymboleR does so
            /// only for CommandeInterne.
            /// </summary>
            public string SymboleE
            {
                get
                {
                    TypeRealMvt mvtEntTypeEntConfiguration = this._MetierMvt.GetMvtEntTypeEntConfiguration();
                    if ((mvtEntTypeEntConfiguration == TypeRealMvt.CommandeInterne) || (mvtEntTypeEntConfiguration == TypeRealMvt.EmissionStock) || (mvtEntTypeEntConfiguration == TypeRealMvt.ReceptionStock))
                    {
                        return this._MetierMvt._DicNomMagasins[(long)this._NoMagasinEmetteur].Symbole;
                    }
                    return this._MetierMvt._DicNomMagasins[this._No_Magasin].Symbole;
                }
            }

            /// <summary>
            /// Reads libelle from the niveau1 child that Ref_Critmod attaches; Niveau2 to Niveau4
            /// do the same for their levels.
            /// </summary>
            public string Niveau1
            {
                get
                {
                    return (string)this._CritMod.GetTable("niveau1")["libelle"];
                }
            }

            public string Niveau2
            {
                get
                {
                    return (string)this._CritMod.GetTable("niveau2")["libelle"];
                }
            }

            public string Niveau3
            {
                get
                {
                    return (string)this._CritMod.GetTable("niveau3")["libelle"];
                }
            }

            public string Niveau4
            {
                get
                {
                    return (string)this._CritMod.GetTable("niveau4")["libelle"];
                }
            }

            public object[] NomMagasin
            {
                get
                {
                    return _MetierMvt._DicNomMagasins[_No_Magasin].Nom;
                }
            }

            /// <summary>
            /// Empty string here and 0 in PosTaille when no size was given.
            /// </summary>
            public string Taille
            {
                get
                {
                    if (_MvtTaille != null)
                    {
                        return _MvtTaille.libTaille;
                    }
                    return "";
                }
            }

            public int PosTaille
            {
                get
                {
                    if (_MvtTaille != null)
                    {
                        return _MvtTaille.Ordre;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Ratio of PvBoutiqueR to PAMagR rounded to two decimals with Math.Round's default
            /// to-even rule, and 0 when PAMagR is 0: PA 10 and PV 25 give 2.5.
            /// </summary>
            public decimal CoefMult
            {
                get
                {
                    decimal pAMagR = this.PAMagR;
                    if (pAMagR == 0) return 0;
                    return Math.Round(this.PvBoutiqueR / pAMagR, 2);
                }
                // Writes only when the value differs from the current rounded ratio, so posting
                // back a displayed coefficient keeps the exact price; otherwise PvBoutiqueR
                // becomes PAMagR times the value, e.g. PA 10 and coefficient 3 give 30, and with
                // PAMagR at 0 a nonzero value writes 0.
                set
                {
                    if (value != (this.PAMagR == 0 ? 0 : Math.Round(this.PvBoutiqueR / this.PAMagR, 2)))
                    {
                        this.PvBoutiqueR = this.PAMagR * value;
                    }
                }
            }

            /// <summary>
            /// Same as CoefMult but on PvBoutiqueHT, whose row choice follows PAMagR.
            /// </summary>
            public decimal CoefMultHT
            {
                get
                {
                    decimal pAMagR = this.PAMagR;
                    if (pAMagR == 0) return decimal.Zero;
                    return Math.Round(this.PvBoutiqueHT / pAMagR, 2);
                }
                set
                {
                    if (value != (this.PAMagR == 0 ? 0 : Math.Round(this.PvBoutiqueHT / this.PAMagR, 2)))
                    {
                        this.PvBoutiqueHT = this.PAMagR * value;
                    }
                }
            }

            /// <summary>
            /// Walks _DicMvtDet through critmod magic number, store and direction, returning null
            /// when any level is missing; a null link store is looked up as 0.
            /// </summary>
            private TClassTable _GetMvtDet(long No_Magasin, object MagasinLien, int Sens)
            {
                if (_MetierMvt._DicMvtDet.ContainsKey(this._CritMod.MagicNumber.Magic) && _MetierMvt._DicMvtDet[this._CritMod.MagicNumber.Magic].ContainsKey(No_Magasin) && _MetierMvt._DicMvtDet[this._CritMod.MagicNumber.Magic][No_Magasin].ContainsKey(Sens))
                {
                    long no_MagLien = MagasinLien == null ? 0 : (long)MagasinLien;
                    // Without a size, the size level is scanned in the dictionary's enumeration
                    // order and the first row holding the link store is returned.
                    if (_MvtTaille == null)
                    {
                        foreach (var dic in _MetierMvt._DicMvtDet[this._CritMod.MagicNumber.Magic][No_Magasin][Sens].Values)
                        {
                            if (dic.ContainsKey(no_MagLien))
                            {
                                return dic[no_MagLien];
                            }
                        }
                        return null;
                    }
                    // With a size, only the entry for its Ordre is checked.
                    if (_MetierMvt._DicMvtDet[this._CritMod.MagicNumber.Magic][No_Magasin][Sens].ContainsKey(_MvtTaille.Ordre))
                    {
                        if (_MetierMvt._DicMvtDet[this._CritMod.MagicNumber.Magic][No_Magasin][Sens][_MvtTaille.Ordre].ContainsKey(no_MagLien))
                        {
                            return _MetierMvt._DicMvtDet[this._CritMod.MagicNumber.Magic][No_Magasin][Sens][_MvtTaille.Ordre][no_MagLien];
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Same walk as _GetMvtDet, but a missing level makes the call do nothing rather than
            /// fail.
            /// </summary>
            private void _SetMvtDet(long No_Magasin, object MagasinLien, int Sens, string NomVariable, object Value, long No_Monnaieslien = 0, long No_Monnaies = 0)
            {
                // Only null or a decimal is accepted; any other type raises UEG_Exception.
                if (Value != null && !(Value is decimal))
                {
                    throw new UEG_Exception(0x10000A2, LoadPack.Translate("La valeur doit être null ou decimal"));
                }
                if (_MetierMvt._DicMvtDet.ContainsKey(this._CritMod.MagicNumber.Magic) && _MetierMvt._DicMvtDet[this._CritMod.MagicNumber.Magic].ContainsKey(No_Magasin) && _MetierMvt._DicMvtDet[this._CritMod.MagicNumber.Magic][No_Magasin].ContainsKey(Sens))
                {
                    long no_MagLien = MagasinLien == null ? 0 : (long)MagasinLien;
                    // Without a size, every size entry holding the link store is written, whereas
                    // _GetMvtDet reads only the first.
                    if (_MvtTaille == null)
                    {
                        foreach (var dic in _MetierMvt._DicMvtDet[this._CritMod.MagicNumber.Magic][No_Magasin][Sens].Values)
                        {
                            if (dic.ContainsKey(no_MagLien))
                            {
                                // A decimal passes through CalculPrixCoef with the two currency
                                // numbers, which stay 0 when the caller passes none; null is
                                // stored as is and clears the field.
                                dic[no_MagLien][NomVariable] = Value != null ? _MetierMvt.CalculPrixCoef((decimal)Value, No_Monnaieslien, No_Monnaies) : Value;
                            }
                        }
                    }
                    else if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][No_Magasin][Sens].ContainsKey(_MvtTaille.Ordre))
                    {
                        if (_MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][No_Magasin][Sens][_MvtTaille.Ordre].ContainsKey(no_MagLien))
                        {
                            _MetierMvt._DicMvtDet[_CritMod.MagicNumber.Magic][No_Magasin][Sens][_MvtTaille.Ordre][no_MagLien][NomVariable] = Value != null ? _MetierMvt.CalculPrixCoef((decimal)Value, No_Monnaieslien, No_Monnaies) : Value;
                        }
                    }
                }
            }

            /// <summary>
            /// MvtTaille is optional; leaving it null makes each access span all sizes as
            /// _GetMvtDet and _SetMvtDet describe.
            /// </summary>
            public MvtPrixTra(MetierMvt MetierMvt, long No_Magasin, object NoMagasinEmetteur, int Sens, TClassTable CritMod, MetierMvt.MvtTaille MvtTaille = null)
            {
                this._MetierMvt = MetierMvt;
                this._No_Magasin = No_Magasin;
                this._NoMagasinEmetteur = NoMagasinEmetteur;
                this._MvtTaille = MvtTaille;
                this._CritMod = CritMod;
                _Sens = Sens;
            }
        }

        /// <summary>
        /// One line between store E and store R with its sizes in Tailles keyed by string;
        /// PolitiquePrixCession and PolitiquePrixBoutique start at -1 and Coef_Pa at 1.
        /// </summary>
        public class LigneTra
        {
            public DateTime DateTra = DateTime.MinValue;
            public string No_CritMod = "";
            public string No_MagasinE = "";
            public string No_MagasinR = "";
            public string No_Collection = "";
            /// <summary>
            /// No_MvtMagasin de la ligne de Tra.
            /// </summary>
            public long No_MvtMagasin;
            public Dictionary<string, LigneTra.CTailles> Tailles = new Dictionary<string, LigneTra.CTailles>();
            public string MagasinE = "";
            public string MagasinR = "";
            public string Collection = "";
            public bool Pm;
            public string TagCde = "";
            public string TagTra = "";
            public LigneTra LienLigneTra;
            public TypeUniversalMvt TypeUniversalMvt = TypeUniversalMvt.ReceptionTra;
            public int PolitiquePrixCession = -1;
            public int PolitiquePrixBoutique = -1;
            public decimal Coef_Pa = decimal.One;
            public readonly List<MagicField> No_MvtMagasinsLien = new List<MagicField>();

            public class CTailles
            {
                internal CTailles() { }

                public CTailles(int Ordre)
                {
                    this.Ordre = Ordre;
                }

                /// <summary>
                /// Derives a new size entry: the clone keeps the prices, Manuel and Tarification,
                /// takes the given Ordre, No_LibTaille and Qte, and gets No_MvtDet 0 and an empty
                /// Gencod.
                /// </summary>
                public CTailles Metamorphose(int Ordre, long No_LibTaille, int Qte)
                {
                    CTailles qte = (CTailles)AutoObject.StaticClone(this);
                    qte.No_MvtDet = 0;
                    qte.Gencod = "";
                    qte.Ordre = Ordre;
                    qte.No_LibTaille = No_LibTaille;
                    qte.Qte = Qte;
                    return qte;
                }

                /// <summary>
                /// Unlike Metamorphose, keeps Ordre, No_LibTaille and Gencod and zeroes only Qte
                /// and No_MvtDet.
                /// </summary>
                public CTailles CloneZero()
                {
                    CTailles qte = (CTailles)AutoObject.StaticClone(this);
                    qte.Qte = 0;
                    qte.No_MvtDet = 0;
                    return qte;
                }

                public int Ordre;
                public string Gencod = "";
                public decimal PaE;
                public decimal Pa_hcE;
                public decimal PampE;
                public decimal PvE;
                public decimal PvHt;
                public decimal PaR;
                public decimal Pa_hcR;
                public decimal PvR;
                public int Qte;
                public int Manuel;
                public int Tarification;
                public long No_MvtDet;
                public long No_LibTaille;
            }

            /// <summary>
            /// Clones the line, resets No_MvtMagasin, then zeroes Qte and No_MvtDet on every size
            /// entry in the clone's Tailles.
            /// </summary>
            public LigneTra CloneZero()
            {
                LigneTra tra = (LigneTra)AutoObject.StaticClone(this);
                tra.No_MvtMagasin = 0;
                foreach (LigneTra.CTailles taille in tra.Tailles.Values)
                {
                    taille.Qte = 0;
                    taille.No_MvtDet = 0;
                }
                return tra;
            }
        }

        public class RefErreur
        {
            public readonly string No_Critmod = "";
            public readonly long No_LibTaille;
            public readonly string No_MagasinR = "";
            public readonly string No_MagasinE = "";
            public int Qte;

            public RefErreur(string No_Critmod, long No_LibTaille, string No_MagasinR, string No_MagasinE, int Qte)
            {
                this.No_MagasinR = No_MagasinR;
                this.No_MagasinE = No_MagasinE;
                this.No_Critmod = No_Critmod;
                this.No_LibTaille = No_LibTaille;
                this.Qte = Qte;
            }

            /// <summary>
            /// Merges errors by the key No_Critmod-No_LibTaille-No_MagasinR-No_MagasinE: a stored
            /// error with key 12-3-5-7 and Qte 2 becomes 6 when one with Qte 4 arrives, and the
            /// arriving instance is not kept.
            /// </summary>
            public static void Add(Dictionary<string, RefErreur> DicErreur, RefErreur RefErreur)
            {
                string cle = RefErreur.GetCle();
                if (DicErreur.ContainsKey(cle))
                {
                    DicErreur[cle].Qte += RefErreur.Qte;
                }
                else
                {
                    DicErreur.Add(cle, RefErreur);
                }
            }

            private string GetCle()
            {
                return $"{No_Critmod}-{No_LibTaille}-{No_MagasinR}-{No_MagasinE}";
            }
        }

        public class InfoMagasin : IMetierData
        {
            public object[] Nom;
            public long No_Monnaies;

            /// <summary>
            /// True only when a depot is set, No_Magasin is not null, the currency numbers match
            /// and the depot equals No_Magasin; the argument must be a boxed long, as
            /// Nullable&lt;long&gt;.Equals returns false for a boxed int of the same value.
            /// </summary>
            public bool IsDepot(object No_Magasin, long No_Monnaies)
            {
                if (No_MagasinDepot != null && No_Magasin != null && this.No_Monnaies == No_Monnaies && No_MagasinDepot.Equals(No_Magasin))
                {
                    return true;
                }
                return false;
            }

            public string Symbole = "";
            public bool ActifPlan;
            public long No_Magasin;
            public int Code_Magasin;
            public int OrderMagasin;
            public long? No_MagasinDepot;
            public decimal OptionsCoefDepot = 1;
            public bool OptionsCoefLocal;
            public decimal OptionsCoefMagasin = 1;
            public bool OptionsPolitiquePrixCessionVteLocal;
            public PolitiquePrixCession OptionsPolitiquePrixCessionVteMagasin = PolitiquePrixCession.Pcf;
            public bool EnHT;
        }

        /// <summary>
        /// Wraps one InfoMagasin: names and the ActifPlan flag come from it, while setting
        /// SelectMagain goes through MetierMvt.SetMagasinCheck instead of writing the flag.
        /// </summary>
        public class MvtMagasin : IMetierData
        {
            public object[] NomMagasin
            {
                get
                {
                    return _InfoMagasin.Nom;
                }
            }

            public bool SelectMagain
            {
                get
                {
                    return _InfoMagasin.ActifPlan;
                }

                set
                {
                    _MetierMvt.SetMagasinCheck(_InfoMagasin, value);
                }
            }

            public InfoMagasin InfoMagasin
            {
                get
                {
                    return _InfoMagasin;
                }
            }

            private InfoMagasin _InfoMagasin;
            private MetierMvt _MetierMvt;

            internal MvtMagasin(InfoMagasin InfoMagasin, MetierMvt MetierMvt)
            {
                _InfoMagasin = InfoMagasin;
                _MetierMvt = MetierMvt;
            }
        }

        public partial class MajCde : CMetier
        {
            List<Commande> _Commandes;
            List<long> _MvtMagasins = new List<long>();
            Dictionary<long, MetierMvt> _DicMetierMvt = new Dictionary<long, MetierMvt>();
            public Dictionary<long, Commande> _dicLigne = new Dictionary<long, Commande>();

            public event EventHandler EvChangedModele;
            public event EventHandler EvSauveVirtual;

            public MajCde(ContexteMetier ContexteMetier, List<long> MvtMagasins)
            {
                // For each requested row the inner query takes as store no_magasinlien when
                // typeent equals the x'80' value, else no_magasin; the left join then returns
                // every mvtmagasin with the same no_mvtent and the same computed store.
                string sql = string.Format(@"SELECT mm.no_mvtmagasin                 
                FROM (SELECT CASE WHEN mm1.typeent = x'80'::int THEN mm1.no_magasinlien ELSE  mm1.no_magasin END as mag, mm1.no_mvtent FROM mvtmagasin AS mm1 WHERE no_mvtmagasin IN({0})) AS mm1
                LEFT JOIN mvtmagasin as mm ON((CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasinlien ELSE  mm.no_magasin END) = mm1.mag and mm.no_mvtent = mm1.no_mvtent)",
                            StringSQL.GenerationIN(MvtMagasins));
                // The result replaces the initial empty list, so _MvtMagasins holds the widened
                // set, not the argument; a row matching several requested rows appears once for
                // each.
                _MvtMagasins = ContexteMetier.SqlQueryListInt64(sql);
            }
        }
    }
}
