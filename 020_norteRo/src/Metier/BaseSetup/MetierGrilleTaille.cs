#define MANAGEDREPORTS
#define TYPELIENMAUI
#define TYPELIENSG
#define LIENSGBDM
#define LIENSGMAUI
#define DOTNET
#define PLUGINS
#define CUSTOMREPORTS
#define REPSQLSERVEUR

using logger;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using TemplateObjet.ParamsControl;
using Constantes = RepCommon.Constantes;
using RepCommon;

namespace norteRo.Metier.BaseSetup
{
    public class MetierGrilleTaille : CMetier
    {
        IParamsValues _ParamsValues;
        TClassTable _GrilleTaille;
        // Slots that ListCheckData deleted for their empty label: the only ones it restores.
        List<TClassTable> _TaillesVides = new List<TClassTable>();

        /// <summary>
        /// Initialise le métier de la grille de taille
        /// </summary>
        /// <param name="ParamsValues">Paramètre de correspondance</param>
        public MetierGrilleTaille(IParamsValues ParamsValues)
        {
            // The business object runs without its own client transaction and in passive mode.
            TransactionClient = false;
            RepPriorities = Constantes.RepPriorities.Passif;
            _ParamsValues = ParamsValues;

            // Before saving, if any size slot had its "ordre" changed, every slot is flagged as
            // changed on "ordre", so each one is rewritten and no stale order is left beside a
            // moved one.
            EvAvantSauvegarde += delegate
            {
                bool IsModif = false;
                foreach (TClassTable Taille in _GrilleTaille.GetTables("libtaille"))
                {
                    IsModif |= Taille.GetIsModifDonnee("ordre");
                }

                if (IsModif)
                {
                    foreach (TClassTable Taille in _GrilleTaille.GetTables("libtaille"))
                    {
                        Taille.SetModifDonnee("ordre");
                    }
                }
            };
        }

        /// <summary>
        /// Retourne une nouvelle instance de classe de métier des grilles de tailles
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ContexteCMetier">Contexte du métier</param>
        /// <returns>Nouvelle instance de classe de métier des grilles de tailles</returns>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // The grid table built here is the one every other member reads through _GrilleTaille,
            // so they need NewClass to have run first.
            _GrilleTaille = new TClassTable(Parent, new Ref_GrilleTaille(), ContexteCMetier);
            return new TClassTable[] { _GrilleTaille };
        }

        /// <summary>
        /// Retourne le numéro de la grille de taille
        /// </summary>
        /// <returns>Le numéro de la grille de taille</returns>
        public long GetGrilleTailleNoGrilleTaille()
        {
            // The cast assumes the number is set; this throws on a grid with no number yet.
            return (long)_GrilleTaille["no_grille_taille"];
        }

        /// <summary>
        /// Retourne le libellé de la grille de taille
        /// </summary>
        /// <returns>Le libellé de la grille de taille</returns>
        public string GetGrilleTailleLibelle()
        {
            object ReturnValue = _GrilleTaille["libelle"];
            if (ReturnValue == null)
            {
                // A missing label is returned as an empty string, never null.
                return "";
            }
            return (string)ReturnValue;
        }

        /// <summary>
        /// Retourne le libellé de la taille suivant son numéro magique
        /// </summary>
        /// <param name="MagicLibtaille">Numéro magique de la taille</param>
        /// <returns>Le libellé de la taille</returns>
        public string GetLibTailleLibelle(MagicNumber MagicLibtaille)
        {
            object ReturnValue = ((TClassTable)_GrilleTaille.GetTables("libtaille"))[MagicLibtaille]["libelle"];
            if (ReturnValue == null)
            {
                return "";
            }
            return (string)ReturnValue;
        }

        /// <summary>
        /// Retourne l'ordre dans la grille de la taille suivant son numéro magique
        /// </summary>
        /// <param name="MagicLibtaille">Numéro magique de la taille</param>
        /// <returns>L'ordre de la taille</returns>
        public int GetLibTailleOrdre(MagicNumber MagicLibtaille)
        {
            object ReturnValue = ((TClassTable)_GrilleTaille.GetTables("libtaille"))[MagicLibtaille]["ordre"];
            if (ReturnValue == null)
            {
                // A missing order is returned as 0, which is outside the valid range 1 to
                // NombreMaxTaille.
                return 0;
            }
            return (int)ReturnValue;
        }

        /// <summary>
        /// Retourne le numéro de la taille suivant son numéro magique
        /// </summary>
        /// <param name="MagicLibtaille">Numéro magique de la taille</param>
        /// <returns>Le numéro de  de la taille</returns>
        public long GetLibTailleNoLibTaille(MagicNumber MagicLibtaille)
        {
            object ReturnValue = ((TClassTable)_GrilleTaille.GetTables("libtaille"))[MagicLibtaille]["no_libtaille"];
            if (ReturnValue == null)
            {
                return 0;
            }
            return (long)ReturnValue;
        }

        /// <summary>
        /// Modifie le libellé de la grille de tailles
        /// </summary>
        /// <param name="Libelle">Libelle de la grille de tailles</param>
        public void SetGrilleTailleLibelle(string Libelle)
        {
            // Labels are stored trimmed and in lower case, so later comparisons on labels ignore
            // case and outer spaces. A null label throws here.
            _GrilleTaille["libelle"] = Libelle.Trim().ToLower();
        }

        /// <summary>
        /// Modifie une taille suivant son numéro magique
        /// </summary>
        /// <param name="MagicLibtaille">Numéro magique de la taille</param>
        /// <param name="Libelle">Libelle de la taille</param>
        public void SetLibTailleLibelle(MagicNumber MagicLibtaille, string Libelle)
        {
            ((TClassTable)_GrilleTaille.GetTables("libtaille"))[MagicLibtaille]["libelle"] = Libelle.Trim().ToLower();
        }

        /// <summary>
        /// Modifie l'ordre d'une taille
        /// </summary>
        /// <param name="MagicLibtaille">Numéro magique de la taille</param>
        /// <param name="Ordre">Ordre de la taille</param>
        public void SetLibTailleOrdre(MagicNumber MagicLibtaille, int Ordre)
        {
            // Orders run from 1 to NombreMaxTaille inclusive; 0, negative numbers and values above
            // the maximum throw instead of being stored.
            if ((Ordre > 0) && (Ordre <= _ParamsValues.LocalComportement.NombreMaxTaille))
            {
                ((TClassTable)_GrilleTaille.GetTables("libtaille"))[MagicLibtaille]["ordre"] = Ordre;
            }
            else
            {
                throw new UEG_Exception((int)DescErreurs.eInterneErr, LoadResources.LoadPack.StringFormat("L'ordre doit être comprise entre 1 et {0}", _ParamsValues.LocalComportement.NombreMaxTaille));
            }
        }

        /// <summary>
        /// Retourne les classes d'objet de métier LibTaille <see cref="LibTaille"/>
        /// </summary>
        /// <returns>Les classes d'objet de métier LibTaille</returns>
        public List<LibTaille> GetLibTailles()
        {
            //  Mise en liste des memes ordre : suppression des doublons restants
            //  Récupération de la liste paramétrée et recoupement avec la liste actuelle

            List<LibTaille> List_LibTaille = new List<LibTaille>();
            Dictionary<int, TClassTable> Ordre = new Dictionary<int, TClassTable>();

            foreach (TClassTable LibTaille in _GrilleTaille.GetTables("libtaille"))
            {
                // A deleted slot no longer holds its order, so a slot added in its place is kept.
                if ((LibTaille["ordre"] == null) || LibTaille.A_Supprimer)
                {
                    continue;
                }
                //Si l'ordre existe déjà, c'est que l'on a trouvé un doublon (pas encore supprimée dans la base)
                if (!Ordre.ContainsKey((int)LibTaille["ordre"]))
                {
                    Ordre.Add((int)LibTaille["ordre"], LibTaille);
                }
                else
                {
                    LibTaille.Delete();
                }
            }

            TClassTables Tables_LibTaille = _GrilleTaille.GetTables("libtaille");

            // Every order from 1 to NombreMaxTaille gets exactly one entry, so the result always
            // has NombreMaxTaille items in order. With a maximum of 5 and stored orders 1 and 3,
            // orders 2, 4 and 5 are added as new slots with an empty label.
            for (int i = 1; i <= _ParamsValues.LocalComportement.NombreMaxTaille; i++)
            {
                if (!Ordre.ContainsKey(i))
                {
                    // The placeholder slot is added to the grid itself, so calling this method
                    // creates records that are written on save unless they are removed later.
                    TClassTable LibTaille = Tables_LibTaille.AddNewClassTable();
                    LibTaille["ordre"] = i;
                    LibTaille["libelle"] = "";
                    List_LibTaille.Add(new LibTaille(LibTaille));
                }
                else
                {
                    List_LibTaille.Add(new LibTaille(Ordre[i]));
                }
            }

            return List_LibTaille;
        }

        /// <summary>
        /// Ajoute une nouvelle taille
        /// </summary>
        /// <returns>Retourn le numéro magique de la nouvelle taille</returns>
        public MagicNumber AddLibTaille()
        {
            return _GrilleTaille.GetTables("libtaille").AddNewClassTable().MagicNumber;
        }

        /// <summary>
        /// Ajoute une nouvelle taille
        /// </summary>
        /// <param name="Libelle">Libelle de la nouvelle taille</param>
        /// <param name="Ordre">Ordre de La tailles</param>
        /// <returns>Retourn le numéro magique de la nouvelle taille</returns>
        public MagicNumber AddLibTaille(string Libelle, int Ordre)
        {
            // The label is set before the order, so if the order is out of range the new slot
            // stays in the grid with its label but no valid order.
            TClassTable LibTaille = _GrilleTaille.GetTables("libtaille").AddNewClassTable();
            SetLibTailleLibelle(LibTaille.MagicNumber, Libelle);
            SetLibTailleOrdre(LibTaille.MagicNumber, Ordre);

            return LibTaille.MagicNumber;
        }

        /// <summary>
        /// Supprimer une taille 
        /// </summary>
        /// <param name="MagicLibTaille">Numéro magique de la taille</param>
        public void DeleteLibTaille(MagicNumber MagicLibTaille)
        {
            ((TClassTable)_GrilleTaille.GetTables("libtaille")).Delete(MagicLibTaille);
        }

        /// <summary>
        /// Charge le métier pour la grille de taille
        /// </summary>
        /// <param name="Contexte">Contexte métier</param>
        /// <param name="No_Grille_Taille">Numéro de la grille de taille</param>
        /// <returns>Métier de la grille des tailles suivant son numéro</returns>
        public static MetierGrilleTaille LoadFromGrilleTaille(ContexteMetier Contexte, string No_Grille_Taille)
        {
            MetierGrilleTaille Metier = new MetierGrilleTaille(Contexte.UserParams);

            long NoGrilleTaille;
            // A number that does not parse as a long becomes the SQL literal NULL, so the equality
            // never matches and no grid is loaded; only the digits of a parsed long reach the
            // query text.
            string ValeurNoGrilleTaille = long.TryParse(No_Grille_Taille, out NoGrilleTaille) ? NoGrilleTaille.ToString() : "NULL";

            Metier.Load(Contexte, new ChampWhere("grille_taille", $"grille_taille.no_grille_taille = {ValeurNoGrilleTaille}", "", ""));

            return Metier;
        }

        /// <summary>
        /// Verification des informations avant saisie de la grille de tailles
        /// </summary>
        /// <param name="ContexteMetier">Context metier</param>
        /// <returns>Liste d'erreurs</returns>
        [ErreurAttribut("1 : Nom de la grille non défini\r\n                         2 : Groupe de grille de tailles non défini //obsolète\r\n                         3 : Grille de tailles non compatible //obsolète\r\n                         4 : Grille de teste de compatibilité non défini  //obsolète\r\n                         5 : Erreur sur le nombre de taille dans la grille  //obsolète\r\n                         6 : Aucune taille de saisie")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Errors = new List<int>();

            // Slots with an empty or null label are deleted, and a slot deleted here comes back once
            // it has a label again; slots deleted elsewhere (by the user, or as duplicate orders by
            // the listing) stay deleted. This runs before the count below, which therefore sees
            // only labelled slots.
            foreach (TClassTable Taille in _GrilleTaille.GetTables("libtaille"))
            {
                if (((string)Taille["libelle"] == "") || ((string)Taille["libelle"] == null))
                {
                    if (!Taille.A_Supprimer)
                        _TaillesVides.Add(Taille);
                    Taille.Delete();
                }
                else if (_TaillesVides.Remove(Taille))
                {
                    Taille.Restore();
                }
            }

            if ((GetGrilleTailleLibelle() == "") ||
                (GetGrilleTailleLibelle() == null))
            {
                Errors.Add(1);
            }

            int NbTaille = 0;
            // Only slots in A_Afficher are counted; error 6 is raised when none is left after the
            // pass above.
            foreach (TLibTaille Taille in ((TClassTable)_GrilleTaille.GetTables("libtaille")).A_Afficher)
            {
                NbTaille++;
            }
            if (NbTaille == 0)
            {
                Errors.Add(6);
            }

            return Errors;
        }

        /// <summary>
        /// Complete la grille de taille
        /// </summary>
        /// <param name="ContexteMetier">Contexte du métier</param>
        /// <param name="LibelleTaille">Liste de libellé de taille</param>
        /// <param name="uLog">Log de gestion des erreurs</param>
        public void CompleteGrille(ContexteMetier ContexteMetier, List<string> LibelleTaille, ULog uLog = null)
        {
            // When no log is given, the context's log is used.
            if (uLog == null)
            {
                uLog = ContexteMetier.Logs;
            }

            //Log debut
            if (_GrilleTaille.IsCreation)
            {
                uLog.Info(LoadResources.LoadPack.StringFormat("Création de la grille de taille : {0}", GetGrilleTailleLibelle()));
            }
            else
            {
                uLog.Info(LoadResources.LoadPack.StringFormat("Modification de la grille de taille : {0}", GetGrilleTailleLibelle()));
            }

            List<LibTaille> LibTailles = GetLibTailles();
            Dictionary<string, LibTaille> DTailleLibre = new Dictionary<string, LibTaille>();
            List<LibTaille> LTailleLibre = new List<LibTaille>();
            List<LibTaille> LTailleNonExistante = new List<LibTaille>();

            foreach (LibTaille Taille in LibTailles)
            {
                Taille.Libelle = Taille.Libelle.Trim().ToLower();

                // An empty label or a slot in quarantine counts as free and is filled first; "."
                // and "?" are placeholders used only when no free slot is left. Any other label is
                // indexed once, so a repeated label keeps only its first slot.
                if ((Taille.Libelle == "") || (Taille.Quarantaine == TypeQuarantaine.Oui))
                {
                    LTailleLibre.Add(Taille);
                }
                else if ((Taille.Libelle == "." ) || (Taille.Libelle == "?"))
                {
                    LTailleNonExistante.Add(Taille);
                }
                else if (!DTailleLibre.ContainsKey(Taille.Libelle))
                {
                    DTailleLibre.Add(Taille.Libelle, Taille);
                }
            }

            foreach (string Taille in LibelleTaille)
            {
                string Temp = Taille.Trim().ToLower();
                // A label already in the grid, or already given in this list, is skipped, so
                // duplicates in LibelleTaille never use up a slot.
                if (!DTailleLibre.ContainsKey(Temp))
                {
                    if (LTailleLibre.Count > 0)
                    {
                        LTailleLibre[0].Libelle = Temp;
                        // Reusing a quarantined slot takes it out of quarantine so it counts as a
                        // live size again.
                        LTailleLibre[0].Quarantaine = TypeQuarantaine.Non;
                        DTailleLibre.Add(Temp, LTailleLibre[0]);
                        LTailleLibre.RemoveAt(0);

                        //Ajout dans le log
                        uLog.Info(LoadResources.LoadPack.StringFormat("Ajout de la taille : {0}", Temp));
                    }
                    else if (LTailleNonExistante.Count > 0)
                    {
                        LTailleNonExistante[0].Libelle = Temp;
                        DTailleLibre.Add(Temp, LTailleNonExistante[0]);
                        LTailleNonExistante.RemoveAt(0);

                        //Ajout dans le log
                        uLog.Info(LoadResources.LoadPack.StringFormat("Remplacement de la taille \".\" ou \"?\" par: {0}", Temp));
                    }
                    else
                    {
                        // The run stops part way here: labels placed before this point stay set on
                        // their slots, and the exception leaves the rest unplaced.
                        throw new UEG_Exception((int)DescErreurs.eInterneErr, "Débordement de taille");
                    }
                }
            }

            //Log Fin

            if (_GrilleTaille.IsCreation)
            {
                uLog.Info(LoadResources.LoadPack.StringFormat("Fin de création de la grille de taille : {0}", GetGrilleTailleLibelle()));
            }
            else
            {
                uLog.Info(LoadResources.LoadPack.StringFormat("Fin de modification de la grille de taille : {0}", GetGrilleTailleLibelle()));
            }
        }


        /// <summary>
        /// Classe d'objet de métier LibTaille
        /// </summary>
        public class LibTaille : MetierData
        {
            TClassTable _LibTaille;

            internal LibTaille(TClassTable LibTaille) : base(LibTaille)
            {
                _LibTaille = LibTaille;
            }

            /// <summary>
            /// Numéro magique de l'object de métier
            /// </summary>
            public MagicNumber MagicRef { get { return _LibTaille.MagicNumber; } }
            /// <summary>
            /// Libellé de l'objet
            /// </summary>
            public string Libelle
            {
                get
                {
                    return (string)_LibTaille["libelle"];
                }
                set
                {
                    // The setter normalises like SetLibTailleLibelle; assigning null throws.
                    _LibTaille["libelle"] = value.Trim().ToLower();
                }
            }
            /// <summary>
            /// Ordre de l'objet
            /// </summary>
            public int Ordre
            {
                get
                {
                    return (int)_LibTaille["ordre"];
                }
                set
                {
                    _LibTaille["ordre"] = value;
                }
            }
            /// <summary>
            /// La quarantaine de l'objet
            /// </summary>
            public TypeQuarantaine Quarantaine
            {
                get
                {
                    return (TypeQuarantaine)(object)_LibTaille["quarantaine"];
                }
                set
                {
                    _LibTaille["quarantaine"] = value;
                }
            }
        }

        private class Ref_GrilleTaille : TRefTable
        {
            public Ref_GrilleTaille() : base("grille_taille")
            {
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    // Each grid gets its collection of size slots at construction, and
                    // "quarantaine" is forced to read access.
                    new TLibTailles(e.Parent);
                    e.Parent.Comportement.Force(TypeRW.Lecture, "quarantaine");
                };
            }
        }

        private class Ref_LibTaille : TRefTable
        {
            public Ref_LibTaille() : base("libtaille")
            {
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                };
            }
        }

        private class TLibTailles : TClassTables
        {
            public TLibTailles(TClassTable Parent) : base(Parent, new Ref_LibTaille()) { }
            public override TClassTable NewClassTable()
            {
                return new TLibTaille(this, _Parent, _RefTable, _ContexteCMetier);
            }
        }

        private class TLibTaille : TClassTable
        {
            public TLibTaille(TClassTables ParentList, TClassTable Parent, TRefTable RefTable,
                              ContexteCMetier ContexteCMetier) : base(ParentList, Parent, RefTable, ContexteCMetier) { }

            protected override void ConstructionWrite(Fields Fields, List<Instruction> EnCours, int Pos)
            {
                if ((!IsCreation) && (GetIsModifDonnee("ordre")))
                {
                    InsUpdateMagic NewIns = new InsUpdateMagic("libtaille", new Field[] { new Field("ordre", "%nil%") }, this["no_libtaille"].ToString());
                    // When an existing slot's order changed, an extra update is queued first that
                    // sets its "ordre" to "%nil%", ahead of this slot's own writes; together with
                    // the pre-save handler that flags every slot, all orders are cleared before
                    // any new order is written, so swapping two slots does not pass through a
                    // moment where both hold the same order.
                    EnCours.Insert(0, NewIns);
                }
                base.ConstructionWrite(Fields, EnCours, Pos);
            }
        }
    }
}
