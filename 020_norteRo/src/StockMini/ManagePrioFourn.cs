/*
 * Loads the suppliers whose number has more than one row in lienfourmarque, together with their
 * priority and active flag for the current user profile. It keeps them both as a list sorted by
 * priority and as a lookup by supplier number. After loading, priorities are renumbered 1..N.
 * Callers can then move suppliers up or down, merge in a previously saved instance, query
 * priorities, and build save instructions for the suppliers whose priority or flag changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using RepGestionSQL;
using RepGestionBase;
using RepGestionBase.Replication;
using RepCommon;
using RepClient;
using InfosReaders;
using System.Xml.Serialization;
using Filters;
using LienSGBDM;

namespace norteRo.StockMini
{
    public class ManagePrioFourn : SerializableXml<ManagePrioFourn>
    {
        /// <summary>
        /// Same Fournisseur instances as _DicoFournisseur, so a priority changed through either one
        /// is seen by both; the list is re-sorted after every renumbering or move.
        /// </summary>
        private List<Fournisseur> _Fournisseurs = new List<Fournisseur>();
        public List<Fournisseur> Fournisseurs { get { return _Fournisseurs; } }

        /// <summary>
        /// Keyed by supplier number; Dictionary.Add throws if the query returns the same supplier
        /// number twice.
        /// </summary>
        private Dictionary<string, Fournisseur> _DicoFournisseur = new Dictionary<string, Fournisseur>();

        public void LoadAllFourns(ProgressTraitment LoadingTraitment, IParamsValues UserParams, string XMLSessionFilters, ISqlConnectionsPool SqlPool)
        {
            // Both collections are emptied first, so a reload starts from scratch instead of
            // adding keys that already exist.
            _Fournisseurs.Clear();
            _DicoFournisseur.Clear();
            // The pooled connection taken here is handed back in the finally block, even when the
            // query or the row handler throws.
            IDbConnection dbConn = SqlPool.GetConnection(LoadingTraitment);
            try
            {
                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT DISTINCT f.no_fournisseur AS f_no_fournisseur, f.nom AS f_nom, p.no_priofournisseur AS p_no_priofournisseur, COALESCE(p.priorite, 0) AS p_priorite, COALESCE(p.flag, 0) As p_priorite_flag, f.franco  as franco ");
                sqlQuery.Append("FROM fournisseur AS f ");
                // Single quotes in the profile number are doubled because the value is placed
                // inside an SQL string literal; the profile condition sits in the join, so
                // suppliers with no priority row still appear with priority 0.
                sqlQuery.AppendFormat("LEFT JOIN priofournisseur AS p ON (f.no_fournisseur = p.no_fournisseur AND p.no_profil = '{0}')", Convert.ToString(UserParams.No_Profil).Replace("'", "''"));
                UserFilterComponent filter = new UserFilterComponent(SqlPool, UserParams, XMLSessionFilters);
                // The filter is given the query before the WHERE clause is appended; its
                // SQLFilter, if not empty, is then joined to that clause with AND.
                filter.FilterQuery(sqlQuery.ToString());
                sqlQuery.Append(" WHERE (SELECT count(*) FROM lienfourmarque AS l1 WHERE f.no_fournisseur = l1.no_fournisseur) > 1");
                if (filter.SQLFilter != "")
                {
                    sqlQuery.Append(" AND " + filter.SQLFilter);
                }

                SQLDirectReader readerLoad = new SQLDirectReader(SqlPool, sqlQuery.ToString());
                readerLoad.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(readerLoad_DatasTraitment);
                readerLoad.Execute(LoadingTraitment);
            }
            finally
            {
                SqlPool.Delock(dbConn);
            }

        }
        /// <summary>
        /// Called by the reader with the open result set; it may be called more than once, and each
        /// call renumbers the whole list at its end.
        /// </summary>
        private void readerLoad_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                string nosFourn = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("f_no_fournisseur"));
                if (nosFourn != null)
                {
                    // A missing priority row gives an empty priority id, while priority and flag
                    // arrive as 0 through COALESCE, so GetInt32 never reads a NULL; only a flag of
                    // exactly 1 means active.
                    Fournisseur nouv = new Fournisseur(nosFourn, SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("f_nom")),
                                         SqlDataResult.DataReader.IsDBNull(SqlDataResult.DataReader.GetOrdinal("p_no_priofournisseur")) ? "" : SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("p_no_priofournisseur")),
                                         SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("p_priorite")),
                                         SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("p_priorite_flag"))  == 1,
                                         SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("franco")));
                    _Fournisseurs.Add(nouv);
                    _DicoFournisseur.Add(nosFourn, nouv);
                }
            }
            ReInitPriorites();
        }

        /// <summary>
        /// Moves a supplier by pos and gives the neighbour now holding that number the old one,
        /// e.g. priorities A=2, B=3 and pos=+1 give A=3, B=2; only one neighbour is adjusted, so
        /// numbers stay unique for pos of 1 or -1.
        /// </summary>
        public void UpdatePrioFournisseur(Fournisseur fournRef, int pos)
        {
            // Priorities run from 1 to Count, so moving down from 1 or up from Count is ignored.
            if ((fournRef.Priorite == 1 && pos < 0) || (fournRef.Priorite == _Fournisseurs.Count && pos > 0))
            {
                return;
            }
            fournRef.Priorite += pos;

            if (pos > 0)
            {
                foreach (Fournisseur f1 in _Fournisseurs)
                {
                    if (f1.Priorite == fournRef.Priorite && f1 != fournRef)
                    {
                        f1.Priorite -= 1;
                        break;
                    }
                }
            }
            else if (pos < 0)
            {
                foreach (Fournisseur f1 in _Fournisseurs)
                {
                    if (f1.Priorite == fournRef.Priorite && f1 != fournRef)
                    {
                        f1.Priorite += 1;
                        break;
                    }
                }
            }

            _Fournisseurs.Sort(Fournisseur.SortByPriorite);
        }

        /// <summary>
        /// Returns 0 for a supplier number not loaded, which is below every loaded priority after
        /// renumbering.
        /// </summary>
        public int GetPriorite(string no_fournisseur)
        {
            if (_DicoFournisseur.ContainsKey(no_fournisseur))
            {
                return _DicoFournisseur[no_fournisseur].Priorite;
            }
            return 0;
        }
        /// <summary>
        /// "Highest" means the largest priority number, e.g. {X:3, Y:1} returns X; unknown numbers
        /// are skipped.
        /// </summary>
        public Fournisseur GetHighestPrio(List<string> nos_fourn)
        {
            int prioHighest = 0;
            Fournisseur fournRes = null;

            foreach (string s in nos_fourn)
            {
                if (_DicoFournisseur.ContainsKey(s) && _DicoFournisseur[s].Priorite > prioHighest)
                {
                    fournRes = _DicoFournisseur[s];
                    prioHighest = fournRes.Priorite;
                }
            }
            // When no number is known, a placeholder with the first number and priority 0 is
            // returned; an empty list makes nos_fourn[0] throw.
            if (fournRes == null)
            {
                return new Fournisseur(nos_fourn[0], "", "", 0, false, 0m);
            }


            return fournRes;
        }
        /// <summary>
        /// Sorts by the existing priorities and then rewrites them as 1, 2, 3…, which closes gaps
        /// and ties left by a load or a merge.
        /// </summary>
        public void ReInitPriorites()
        {
            _Fournisseurs.Sort(Fournisseur.SortByPriorite);

            int lastPrio = 1;

            foreach (Fournisseur f1 in _Fournisseurs)
            {
                f1.Priorite = lastPrio;
                lastPrio += 1;
            }
        }

        /// <summary>
        /// Priorities and active flags are taken from the older instance, matched by supplier
        /// number; suppliers new since then keep their loaded values until renumbering puts
        /// everything in one sequence.
        /// </summary>
        public void MergePrio(ManagePrioFourn OldPriorities)
        {
            // Loops over a copy of the list, so writing to the list in the loop does not break the
            // enumeration.
            foreach (Fournisseur f1 in new List<Fournisseur>(_Fournisseurs))
            {
                foreach (Fournisseur f2 in OldPriorities._Fournisseurs)
                {
                    if (f1.No_Fournisseur == f2.No_Fournisseur)
                    {
                        int indexF = _Fournisseurs.IndexOf(f1);
                        _Fournisseurs[indexF].Priorite = f2.Priorite;
                        _Fournisseurs[indexF].Actif = f2.Actif;
                    }
                }
            }
            _Fournisseurs.Sort(Fournisseur.SortByPriorite);
            ReInitPriorites();
        }
        /// <summary>
        /// Builds one insert-or-update instruction on priofournisseur for each supplier whose
        /// priority or active flag differs from its stored original; an empty result means nothing
        /// changed.
        /// </summary>
        public Instructions GetSavePrioriteFournsInstructions(ProgressTraitment LoadingTraitment, IParamsValues UserParams)
        {
            Instructions instrucs = new Instructions();

            foreach (Fournisseur f1 in _Fournisseurs)
            {
                if (f1.Priorite_Orig != f1.Priorite || f1.Actif != f1.Actif_Orig)
                {
                    Field[] fieldsPrioF = new Field[] { new Field("no_profil", UserParams.No_Profil), new Field("no_fournisseur", f1.No_Fournisseur),
                                                        new Field("priorite", f1.Priorite), new Field("flag", f1.Actif ? 1 : 0)};

                    instrucs.Add(new InstInsertToUpdateMagic("priofournisseur", fieldsPrioF));
                }
            }

            return instrucs;
        }
    }
}
