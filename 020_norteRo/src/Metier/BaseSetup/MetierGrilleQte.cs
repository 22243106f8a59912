/*
 * Wraps one grille_qte row and its liste_grille_qte child lines, each pairing an ordre slot with a
 * delivered quantity qt_liv. LoadFroGrilleQte builds the object from the user params, whose
 * LocalComportement.NombreMaxTaille bounds the slots, and loads it by grid number.
 * GetListeGrilleQtes returns one line for each ordre from 1 to NombreMaxTaille, creating missing
 * lines with qt_liv 0. The before-save handler then deletes newly created lines whose qt_liv is
 * still 0 or null. ListCheckData checks only the libellé.
 */
using logger;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using TemplateObjet.ParamsControl;
using Repgestion_sql = RepGestionSQL;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>
    /// Métier encapsulant la table des articles_grille_quantite
    /// </summary>
    public class MetierGrilleQte : CMetier
    {
        /// <summary>
        /// Supplies NombreMaxTaille, which bounds both SetLibTailleOrdre and the slot list built by
        /// GetListeGrilleQtes.
        /// </summary>
        private IParamsValues _ParamsValues;
        private TClassTable _GrilleQte;

        private class Ref_GrilleQte : TRefTable
        {
            public Ref_GrilleQte()
                : base("grille_qte")
            {
                EvConstruction += ((sender, e) =>
                {
                    // Creates the child collection through TListeGrilleQtes, so its rows are
                    // TListeGrilleQte instances, and forces the quarantaine field to
                    // TypeRW.Lecture.
                    TListeGrilleQtes ListeGrilleQte = new TListeGrilleQtes(e.Parent);
                    e.Parent.Comportement.Force(TypeRW.Lecture, "quarantaine");
                });
            }
        }

        private class Ref_ListeGrilleQte : TRefTable
        {
            public Ref_ListeGrilleQte()
                : base("liste_grille_qte")
            {
                EvConstruction += ((sender, e) =>
                {
                });
            }
        }

        private class TListeGrilleQtes : TClassTables
        {
            public TListeGrilleQtes(TClassTable Parent)
                : base(Parent, new Ref_ListeGrilleQte())
            {
            }

            /// <summary>
            /// Overridden so that each new child row is a TListeGrilleQte rather than a plain
            /// TClassTable.
            /// </summary>
            public override TClassTable NewClassTable()
            {
                return new TListeGrilleQte(this, _Parent, _RefTable, _ContexteCMetier);
            }
        }

        private class TListeGrilleQte : TClassTable
        {
            public TListeGrilleQte(TClassTables ParentList, TClassTable Parent, TRefTable RefTable, CMetier.ContexteCMetier ContexteCMetier)
                : base(ParentList, Parent, RefTable, ContexteCMetier)
            {
            }

            protected override void ConstructionWrite(Fields Fields, List<Instruction> EnCours, int Pos)
            {
                base.ConstructionWrite(Fields, EnCours, Pos);
            }

        };//-------------fin de la classe TListeGrilleQte-------------------------

        public MetierGrilleQte(IParamsValues ParamsValues)
        {
            TransactionClient = false;
            RepPriorities = Constantes.RepPriorities.Instant;
            _ParamsValues = ParamsValues;
            // Only lines created in this session are touched. A line with a non-zero qt_liv is
            // kept through Restore; one with qt_liv null or 0 is deleted. For example, an empty
            // slot added by GetListeGrilleQtes is dropped, while one set to 5 is saved.
            EvAvantSauvegarde += ((sender, e) =>
            {
                foreach (TClassTable ListGrilleQte in _GrilleQte.GetTables("liste_grille_qte"))
                {
                    if (ListGrilleQte.IsCreation)
                    {
                        if (ListGrilleQte["qt_liv"] != null && (int)ListGrilleQte["qt_liv"] != 0)
                        {
                            ListGrilleQte.Restore();
                        }
                        else
                        {
                            ListGrilleQte.Delete();
                        }
                    }
                }
            }
            );

        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _GrilleQte = new TClassTable(Parent, new Ref_GrilleQte(), ContexteCMetier);

            return new TClassTable[] { _GrilleQte };
        }

        public long GetGrilleQteNoGrilleQte()
        {
            return (long)_GrilleQte["no_grille_qte"];
        }

        public string GetGrilleQteLibelle()
        {
            // A null libellé is returned as "", and ListCheckData relies on this.
            object Libelle = _GrilleQte["libelle"];
            if (Libelle == null)
            {
                return "";
            }
            return (string)Libelle;
        }

        public int GetListeGrilleQteQtLiv(MagicNumber MagicListeGrilleQte)
        {
            return (int)((TClassTable)_GrilleQte.GetTables("liste_grille_qte"))[MagicListeGrilleQte]["qt_liv"];
        }

        public int GetListeGrilleQteOrdre(MagicNumber MagicListeGrilleQte)
        {
            // A null ordre reads as 0, which lies outside the accepted range of 1 to
            // NombreMaxTaille.
            object ordre = ((TClassTable)_GrilleQte.GetTables("liste_grille_qte"))[MagicListeGrilleQte]["ordre"];
            if (ordre == null)
            {
                return 0;
            }
            return (int)ordre;
        }

        public void SetGrilleQteLibelle(string Libelle)
        {
            _GrilleQte["libelle"] = Libelle.Trim().ToLower();
        }

        public void GetListeGrilleQteQtLiv(MagicNumber MagicListeGrilleQte, int Qt_Liv)
        {
            ((TClassTable)_GrilleQte.GetTables("liste_grille_qte"))[MagicListeGrilleQte]["qt_liv"] = Qt_Liv;
        }

        public void SetLibTailleOrdre(MagicNumber MagicListeGrilleQte, int Ordre)
        {
            // Accepts 1 to NombreMaxTaille inclusive. For example, with a maximum of 10, both 0
            // and 11 throw UEG_Exception and leave the line unchanged.
            if (Ordre > 0 && Ordre <= _ParamsValues.LocalComportement.NombreMaxTaille)
            {
                ((TClassTable)_GrilleQte.GetTables("liste_grille_qte"))[MagicListeGrilleQte]["ordre"] = Ordre;
            }
            else
            {
                throw new UEG_Exception(16777378, LoadResources.LoadPack.StringFormat("L'ordre doit être comprise entre 1 et {0}", _ParamsValues.LocalComportement.NombreMaxTaille));
            }
        }

        /// <summary>
        /// Views one line and reads or writes its fields directly; lines returned by
        /// GetListeGrilleQtes always have a non-null ordre.
        /// </summary>
        public class ListeGrilleQte : MetierData
        {
            TClassTable _ListeGrilleQte;

            public MagicNumber MagicRef
            {
                get { return _ListeGrilleQte.MagicNumber; }
            }

            internal ListeGrilleQte(TClassTable ListeGrilleQte)
                : base(ListeGrilleQte)
            {
                _ListeGrilleQte = ListeGrilleQte;
            }

            public int Qt_Liv
            {
                get { return (int)_ListeGrilleQte["qt_liv"]; }
                set { _ListeGrilleQte["qt_liv"] = value; }
            }

            public int Ordre
            {
                get { return (int)_ListeGrilleQte["ordre"]; }
                set { _ListeGrilleQte["ordre"] = value; }
            }
        }

        public List<ListeGrilleQte> GetListeGrilleQtes()
        {
            List<ListeGrilleQte> ListeGrilleQtes = new List<ListeGrilleQte>();

            Dictionary<int, TClassTable> ListeGrilles = new Dictionary<int, TClassTable>();
            // When lines repeat an ordre, the first one kept wins and later ones are deleted. A
            // line with a null ordre is skipped.
            foreach (TClassTable ListeGrille in _GrilleQte.GetTables("liste_grille_qte"))
            {
                if (ListeGrille["ordre"] == null)
                {
                    continue;
                }
                if (!ListeGrilles.ContainsKey((int)ListeGrille["ordre"]))
                {
                    ListeGrilles.Add((int)ListeGrille["ordre"], ListeGrille);
                }
                else
                {
                    ListeGrille.Delete();
                }
            }

            TClassTables ListTables = _GrilleQte.GetTables("liste_grille_qte");
            // Example with NombreMaxTaille 3 and only ordre 2 loaded: slots 1 and 3 are created
            // with qt_liv 0, and the list comes back in the order 1, 2, 3. A second call finds the
            // lines created by the first, so slots are not duplicated. Lines whose ordre is above
            // the maximum stay in the collection but are not returned.
            for (int i = 1; i <= _ParamsValues.LocalComportement.NombreMaxTaille; i++)
            {
                if (!ListeGrilles.ContainsKey(i))
                {
                    TClassTable TailleCrea = ListTables.AddNewClassTable();
                    TailleCrea["ordre"] = i;
                    TailleCrea["qt_liv"] = 0;
                    ListeGrilleQtes.Add(new ListeGrilleQte(TailleCrea));

                }
                else
                {
                    ListeGrilleQtes.Add(new ListeGrilleQte(ListeGrilles[i]));
                }
            }
            return ListeGrilleQtes;
        }

        public MagicNumber AddListeGrilleQte()
        {
            // The new line has no ordre or qt_liv. GetListeGrilleQtes skips it because its ordre
            // is null, and the save handler deletes it unless qt_liv is set to a non-zero value.
            return _GrilleQte.GetTables("liste_grille_qte").AddNewClassTable().MagicNumber;
        }

        public void DeleteListeGrilleQte(MagicNumber MagicListeGrilleQte)
        {
            ((TClassTable)_GrilleQte.GetTables("liste_grille_qte")).Delete(MagicListeGrilleQte);
        }

        /// <summary>
        /// Remplis les informations de la grille à partir d'un numéro de grille
        /// </summary>
        /// <param name="Contexte"></param>
        /// <param name="No_Grille_Qte"></param>
        /// <returns></returns>
        public static MetierGrilleQte LoadFroGrilleQte(ContexteMetier Contexte, string No_Grille_Qte)
        {
            MetierGrilleQte GrilleQte = new MetierGrilleQte(Contexte.UserParams);

            long NoGrilleQte;
            // TryParse leaves the number at 0 for unparsable or null text, so the load then
            // filters on no_grille_qte = 0 instead of throwing.
            long.TryParse(No_Grille_Qte, out NoGrilleQte);
            GrilleQte.Load(Contexte, new ChampWhere("grille_qte", "grille_qte.no_grille_qte = " + NoGrilleQte));
            return GrilleQte;
        }

        [ErreurAttribut("1 : Nom de la grille non défini\r\n                         2 : (obsolète) Groupe de grille de tailles non défini")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> ResultatIsOK = new List<int>();
            // Adds code 1 for an empty libellé; because GetGrilleQteLibelle maps null to "", the
            // empty test covers both cases.
            if (GetGrilleQteLibelle() == "" || GetGrilleQteLibelle() == null)
            {
                ResultatIsOK.Add(1);
            }
            return ResultatIsOK;
        }
    };//-------------fin de la classe MetierGrilleQte-------------------------
}
