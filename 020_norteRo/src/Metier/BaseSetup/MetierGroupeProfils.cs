/*
 * Wraps one row of the groupe_profils table: its group name, its rights string and its child
 * groupe_profils_composition rows, which link profile numbers to the group and carry an actif flag
 * that is read as mailing-list reception. NewClass builds the table tree from the private Ref
 * classes: the group row, its composition collection and, under each composition row, a profil
 * table. The constructor wires two save handlers that share two captured locals. Inside the
 * transaction, before commit, the new and old rights are parsed. After the save, each active right
 * found on one side but not the other is written to the audit log as a deactivation or an
 * activation. Static helpers run direct SQL to list groups whose rights column is '*' and to test
 * whether a profile belongs to a group.
 */
#region Using Directives

using IOLicence;
using LoadResources;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TemplateObjet;
using Constantes = RepCommon.Constantes;

#endregion

namespace norteRo.Metier.BaseSetup
{
    public class MetierGroupeProfils : CMetier
    {
        #region Var internes

        /// <summary>
        /// The group row. It is assigned by NewClass, and every accessor below reads or writes
        /// through it.
        /// </summary>
        private TClassTable _GroupeProfils;
        /// <summary>
        /// Cache used by GetGroupeProfilsRights. SetGroupeProfilsRights(Rights) replaces it and
        /// SetGroupeProfilsRights(string) clears it, so the cache follows the last write made
        /// through these setters.
        /// </summary>
        private Rights _Rights;

        #endregion

        #region Constructeur

        public MetierGroupeProfils()
        {
            TransactionClient = false;
            RepPriorities = Constantes.RepPriorities.TempsRéponseRapide;

            // Both handlers capture these two locals. The after-save handler depends on the
            // before-commit handler having assigned them earlier in the same save.
            Rights newr = null;
            Rights oldr = null;
            EvApresSauvegardeAvantCommit += (object sender, ContexteMetierNoReturnsEnTransactionEventArgs e) =>
                                            {

                                            // The current and previous rights are parsed inside
                                            // the transaction, so both sets exist before the
                                            // after-save loops compare them.
                                            newr = GetProfilRights();
                                            oldr = GetOldProfilRights();
                                            };
            EvApresSauvegarde += (object sender, ContexteMetierNoReturnsEventArgs e) =>
                                 {
                                 // Deactivation pass: each right active in the old set that the
                                 // new set does not fully contain is logged. Rights with an empty
                                 // description are skipped. For example, if the old set holds A
                                 // and B and the new set holds only A, one "Désactivation du
                                 // droit" entry is written, for B.
                                 foreach (CSTRights right in oldr.GetActifRights())
                                 {
                                 if (newr.ContainsAll(right) == false && EnumDescription.ReturnDescription(right)!= "")
                                 {
                                 // Each audit entry carries the group number converted to UInt64,
                                 // the current group name and a message built with
                                 // LoadPack.StringFormat.
                                 e.ContexteMetier.Logs.NF525.Audit130_HabilitationGroupe(Convert.ToUInt64(_GroupeProfils["no_groupe_profils"]),
                                                                                        GetGroupeProfilsGroupName(),
                                                                                        LoadPack.StringFormat("Désactivation du droit : {0}",  EnumDescription.ReturnDescription(right)),
                                                                                        null);
                                 }
                                 }

                                 // Activation pass, the mirror of the one above: each right active
                                 // in the new set but not fully contained in the old set is
                                 // logged.
                                 foreach (CSTRights right in newr.GetActifRights())
                                 {
                                 if (oldr.ContainsAll(right) == false && EnumDescription.ReturnDescription(right) != "")
                                 {
                                 e.ContexteMetier.Logs.NF525.Audit130_HabilitationGroupe(Convert.ToUInt64(_GroupeProfils["no_groupe_profils"]),
                                                                                        GetGroupeProfilsGroupName(),
                                                                                        LoadPack.StringFormat("Activation du droit : {0}" , EnumDescription.ReturnDescription(right)),
                                                                                        null);
                                 }
                                 }
                                 };
        }
        #endregion

        #region Traitement du fichier source appels detail

        /// <summary>
        /// Parses the current rights column on every call and does not touch the _Rights cache. The
        /// second argument of Rights.FromString is passed through as false.
        /// </summary>
        public Rights GetProfilRights()
        {
            return Rights.FromString((string) _GroupeProfils["rights"], false);
        }

        /// <summary>
        /// Reads the value that change tracking kept for the rights column. When there is none, the
        /// rights are built from an empty string instead, so the after-save comparison still has a
        /// set to compare against rather than null.
        /// </summary>
        public Rights GetOldProfilRights()
        {
            if (_GroupeProfils.GetOldValue("rights") != null)
            {
                return Rights.FromString((string) _GroupeProfils.GetOldValue("rights"), false);
            }
            else
            {
                return Rights.FromString("", false);
            }
        }

        /// <summary>
        /// Creates the root table on Ref_GroupeProfils and returns it as this object's only
        /// top-level table. The composition collection is added by that Ref's construction event.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, CMetier.ContexteCMetier ContexteCMetier)
        {
            _GroupeProfils = new TClassTable(Parent, new Ref_GroupeProfils(), ContexteCMetier);
            return new TClassTable[] {_GroupeProfils};
        }

        public string GetGroupeProfilsGroupName()
        {
            return (string) _GroupeProfils["groupname"];
        }

        /// <summary>
        /// Parses the rights column once and then returns the same instance until a setter replaces
        /// or clears the cache. Direct writes to the column do not refresh it.
        /// </summary>
        public Rights GetGroupeProfilsRights()
        {
            if (_Rights == null)
            {
                _Rights = Rights.FromString((string) _GroupeProfils["rights"], false);
            }

            return _Rights;
        }

        /// <summary>
        /// Group names are stored trimmed and lower-cased. A null argument throws
        /// NullReferenceException at Trim.
        /// </summary>
        public void SetGroupeProfilsGroupName(string GroupName)
        {
            _GroupeProfils["groupname"] = GroupName.Trim().ToLower();
        }

        /// <summary>
        /// Keeps the caller's instance as the cache and writes its serialized form, so later calls
        /// to GetGroupeProfilsRights return this same object.
        /// </summary>
        public void SetGroupeProfilsRights(Rights Rights)
        {
            _Rights = Rights;
            _GroupeProfils["rights"] = _Rights.SaveToString();
        }

        /// <summary>
        /// Writes the raw string and drops the cache, so the next call to GetGroupeProfilsRights
        /// re-parses the new value.
        /// </summary>
        public void SetGroupeProfilsRights(string Rights)
        {
            _Rights = null;
            _GroupeProfils["rights"] = Rights;
        }

        /// <summary>
        /// Iterates the A_Afficher view of the composition collection rather than the collection
        /// itself, and returns each no_profil as text.
        /// </summary>
        public List<string> GetProfil()
        {
            List<string> reli = new List<string>();

            foreach (TClassTable Profil in _GroupeProfils.GetTables("groupe_profils_composition").A_Afficher)
            {
                reli.Add(Profil["no_profil"].ToString());
            }

            return reli;
        }
        /// <summary>
        /// Adds a composition row for the profile and returns its MagicNumber, which
        /// DeleteProfil(MagicNumber) accepts. No check is made for an existing row with the same
        /// profile.
        /// </summary>
        public MagicNumber AddProfil(long No_Profil)
        {
            TClassTable c = _GroupeProfils.GetTables("groupe_profils_composition").AddNewClassTable();
            c["no_profil"] = No_Profil;
            return c.MagicNumber;
        }

        public void ClearProfils()
        {
            // Calls the composition collection's Delete with no argument, which applies to the
            // collection as a whole.
            _GroupeProfils.GetTables("groupe_profils_composition").Delete();
        }
        /// <summary>
        /// Retourne les informations de réception des profils pour ce groupe
        /// </summary>
        /// <returns>Les profils reçoivent la liste de diffusion (true) ou non (false)</returns>
        public Dictionary<long, bool> GetReceptionListeDiffusion()
        {
            // Keyed by profile number. If two rows share a profile, the later row's actif value
            // overwrites the earlier one; for example, rows (5, true) then (5, false) give {5:
            // false}.
            var receptions = new Dictionary<long, bool>();

            foreach (TClassTable Composition in _GroupeProfils.GetTables("groupe_profils_composition"))
            {
                long no_profil = (long) Composition["no_profil"];
                if (receptions.ContainsKey(no_profil))
                {
                    receptions[no_profil] = (bool) Composition["actif"];
                }
                else
                {
                    receptions.Add(no_profil, (bool) Composition["actif"]);
                }
            }

            return receptions;
        }
        /// <summary>
        /// Est-ce que le profil reçoit la liste de diffusion?
        /// </summary>
        /// <param name="no_profil">No du profil</param>
        /// <returns>reçoit la liste de diffusion</returns>
        public bool GetRecoitListeDiffusion(long no_profil)
        {
            // Builds the whole map on each call. A profile with no composition row yields false.
            var receptions = GetReceptionListeDiffusion();

            return (receptions.ContainsKey(no_profil) && receptions[no_profil]);
        }
        /// <summary>
        /// Défini la réception de la liste de diffusion pour un profil
        /// </summary>
        /// <param name="no_profil">Numéro du profil</param>
        /// <param name="reception">Reçoit la liste de diffusion</param>
        public void SetRecoitListeDiffusion(long no_profil, bool reception)
        {
            // Sets actif on every row for that profile. If no row matches, nothing changes.
            foreach (TClassTable Composition in _GroupeProfils.GetTables("groupe_profils_composition"))
            {
                if ((long)Composition["no_profil"] == no_profil)
                {
                    Composition["actif"] = reception;
                }
            }
        }
        /// <summary>
        /// Défini la réception de la liste de diffusion pour plusieurs profils
        /// </summary>
        /// <param name="receptions">Liste avec numéro de profil comme clé et le booleen de réception en paramètre</param>
        public void SetRecoitListeDiffusion(Dictionary<long, bool> receptions)
        {
            // Only profiles present both in the collection and in the dictionary are updated.
            // Dictionary keys that have no row are ignored.
            foreach (TClassTable Composition in _GroupeProfils.GetTables("groupe_profils_composition"))
            {
                var no_profil = (long)Composition["no_profil"];
                if(receptions.ContainsKey(no_profil))
                {
                    Composition["actif"] = receptions[no_profil];
                }
            }
        }
        /// <summary>
        /// Finds the first row for the profile, then deletes it by MagicNumber after the loop, so
        /// the collection is not modified while it is being enumerated. If no row matches, nothing
        /// is deleted.
        /// </summary>
        public void DeleteProfil(long No_Profil)
        {
            MagicNumber MagicProfil = null;
            foreach (TClassTable Profil in _GroupeProfils.GetTables("groupe_profils_composition"))
            {
                if ((long)Profil["no_profil"] == No_Profil)
                {
                    MagicProfil = Profil.MagicNumber;
                    break;
                }
            }

            if (MagicProfil != null)
            {
                _GroupeProfils.GetTables("groupe_profils_composition").Delete(MagicProfil);
            }
        }

        public void DeleteProfil(MagicNumber MagicProfil)
        {
            _GroupeProfils.GetTables("groupe_profils_composition").Delete(MagicProfil);
        }

        #endregion

        #region Read

        public static MetierGroupeProfils LoadFromGroupeProfils(ContexteMetier Contexte, String No_Groupe_Profils)
        {
            MetierGroupeProfils c = new MetierGroupeProfils();
            long noGroupeProfils;
            // Text that does not parse as long becomes the literal NULL in the filter, and "=
            // NULL" matches no row in SQL. Otherwise the parsed long is written back, so only its
            // digits and sign reach the SQL text.
            string valeur = long.TryParse(No_Groupe_Profils, out noGroupeProfils) ? noGroupeProfils.ToString() : "NULL";
            c.Load(Contexte, new ChampWhere("groupe_profils", string.Format("groupe_profils.no_groupe_profils = {0}", valeur)));
            return c;
        }

        #endregion

        #region Outils

        public static Dictionary<long, string> LoadSystemGroupeProfils(ContexteMetier Contexte)
        {
            var res = new Dictionary<long, string>();

            // Selects the groups whose rights column is exactly "*".
            string Sql = "SELECT no_groupe_profils, groupname FROM groupe_profils WHERE rights = '*'";
            SQLDirectReader SqlReader = new SQLDirectReader(Contexte.Pool, Sql);
            // The callback fills res while rows are read. It is attached before Execute, and res
            // is returned after Execute completes.
            SqlReader.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
                                        {
                                        while (SqlDataResult.DataReader.Read())
                                        {
                                        res.Add((SqlDataResult.DataReader.GetInt64(0)), SqlDataResult.DataReader.GetString(1));
                                        }
                                        };

            SqlReader.Execute(Contexte.ProgressTraitment);
            return res;
        }

        /// <summary>
        /// Retourne true si le profil est contenue dans un groupe de profils.
        /// </summary>
        /// <param name="Contexte">Le contexte.</param>
        /// <param name="No_Profil">No du profil</param>
        /// <param name="NoGroupe">No du groupe de profil</param>
        public static bool IsProfilInGroup(ContexteMetier Contexte, string No_Profil, string NoGroupe)
        {
            bool res = false;
            long noProfil;
            long noGroupe;
            // If either identifier is not numeric, the method returns false without running a
            // query.
            if (!long.TryParse(No_Profil, out noProfil) || !long.TryParse(NoGroupe, out noGroupe))
            {
                return res;
            }
            string sql = string.Format("SELECT no_profil FROM groupe_profils_composition WHERE no_profil = {0} AND no_groupe_profils = {1}", noProfil, noGroupe);
            SQLDirectReader SqlReader = new SQLDirectReader(Contexte.Pool, sql);
            SqlReader.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
                                        {
                                        // Only the presence of a first row matters; the column
                                        // value is never read.
                                        if (SqlDataResult.DataReader.Read())
                                        {
                                        res = true;
                                        }
                                        else
                                        {
                                        res = false;
                                        }
                                        };

            SqlReader.Execute(Contexte.ProgressTraitment);
            return res;
        }
        #endregion

    #region Gestion des erreurs

    /// <summary>
    /// Returns error code 1 when the group name is empty or null. The attribute text lists the
    /// codes this method can return.
    /// </summary>
    [ErreurAttribut("1 : Nom du groupe de profil non défini")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Erreur = new List<int>();

            if (GetGroupeProfilsGroupName() == "" || GetGroupeProfilsGroupName() == null)
            {
                Erreur.Add(1);
            }

            return Erreur;
        }

        #endregion

        #region Gestion Ref

        /// <summary>
        /// Ref for the root groupe_profils table. On construction it adds the composition child
        /// collection and forces the quarantaine column to TypeRW.No.
        /// </summary>
        private class Ref_GroupeProfils : TRefTable
        {
            public Ref_GroupeProfils() : base("groupe_profils")
            {
                EvConstruction += (object sender, EventArgsConstruction e) =>
                                  {
                                  new TClassTables(e.Parent, new Ref_GroupeProfilsComposition());

                                  e.Parent.Comportement.Force(TypeRW.No, "quarantaine");
                                  };
            }
        }

        /// <summary>
        /// Composition rows are set to TypeInsWrite.Ins, and each row gets a profil child table.
        /// </summary>
        private class Ref_GroupeProfilsComposition : TRefTable
        {
            public Ref_GroupeProfilsComposition() : base("groupe_profils_composition")
            {
                TypeInsWrite = TypeInsWrite.Ins;
                EvConstruction += (object sender, EventArgsConstruction e) =>
                                  {
                                  new TClassTable(e.Parent, new Ref_Profil());
                                  };
            }
        }

        /// <summary>
        /// The profil table under each composition row is set to TypeRW.Yes.
        /// </summary>
        private class Ref_Profil : TRefTable
        {
            public Ref_Profil() : base("profil")
            {
                TypeRW = TypeRW.Yes;
                EvConstruction += (object sender, EventArgsConstruction e) =>
                                  {
                                  };
            }
        }
        #endregion
    }
}
