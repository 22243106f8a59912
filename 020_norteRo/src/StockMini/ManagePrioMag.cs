/*
 * Holds the shops of the current user profile in two groups: those found in the emitter-only shop
 * list and those found in the receiver-only list. Each shop has a sending priority, a receiving
 * priority and an active flag for each role. Loading reads non-quarantined shops with their
 * profile priorities and puts each one into either group or both, sharing one Magasin object
 * between them. The array properties carry both groups through XML serialization. After loading,
 * callers can merge an older saved instance, move shops in either order, and build save
 * instructions that rewrite every shop as soon as one value has changed.
 */
using System;
using System.Collections.Generic;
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
using logger;
using LienSGBDM;

namespace norteRo.StockMini
{
    public class ManagePrioMag : SerializableXml<ManagePrioMag>
    {
        /// <summary>
        /// Shops that are in the emitter-only shop list, keyed by Code_Magasin; a shop in both
        /// lists is the same object as in _MagasinsR.
        /// </summary>
        private Dictionary<string, Magasin> _MagasinsE = new Dictionary<string, Magasin>();
        [XmlIgnore]
        public Dictionary<string, Magasin> MagasinsE { get { return _MagasinsE; } }
        /// <summary>
        /// Shops that are in the receiver-only shop list, keyed by Code_Magasin.
        /// </summary>
        private Dictionary<string, Magasin> _MagasinsR = new Dictionary<string, Magasin>();
        [XmlIgnore]
        public Dictionary<string, Magasin> MagasinsR { get { return _MagasinsR; } }

        /// <summary>
        /// Serialized view of _MagasinsE, since the dictionary itself is marked XmlIgnore; the
        /// setter rebuilds the dictionary, and two shops with the same code make Add throw.
        /// </summary>
        public Magasin[] MagasinsEArray
        {
            get
            {
                Magasin[] tab = new Magasin[_MagasinsE.Count];
                _MagasinsE.Values.CopyTo(tab, 0);
                return tab;
            }
            set
            {
                _MagasinsE.Clear();
                foreach (Magasin mag in value)
                {
                    _MagasinsE.Add(mag.Code_Magasin, mag);
                }
            }
        }
        /// <summary>
        /// Serialized view of _MagasinsR, with the same rebuild and duplicate-code rule as
        /// MagasinsEArray.
        /// </summary>
        public Magasin[] MagasinsRArray
        {
            get
            {
                Magasin[] tab = new Magasin[_MagasinsR.Count];
                _MagasinsR.Values.CopyTo(tab, 0);
                return tab;
            }
            set
            {
                _MagasinsR.Clear();
                foreach (Magasin mag in value)
                {
                    _MagasinsR.Add(mag.Code_Magasin, mag);
                }
            }
        }

        /// <summary>
        /// The query joins companies and priority rows, so a shop can come back on several rows;
        /// the handler keeps only the first row for each shop number.
        /// </summary>
        public void LoadAllMags(ProgressTraitment LoadingTraitment, IParamsValues UserParams, string XMLSessionFilters, ISqlConnectionsPool SqlPool)
        {
            _MagasinsE.Clear();
            _MagasinsR.Clear();

            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append("SELECT m.no_magasin AS m_no_mag, m.nom AS m_nom,m.ordermagasin AS m_ordermagasin,  m.code_magasin AS m_code_mag, m.ville AS m_ville, s.nom AS s_nom, ");
            sqlQuery.Append("p.no_priomagasin AS p_no_priomagasin, p.prioemetteur AS p_prio_emetteur, p.priorecepteur AS p_prio_recepteur, p.flag AS p_prio_flag ");
            sqlQuery.Append("FROM magasin AS m LEFT JOIN societe AS s ON (s.no_societe = m.no_societe) ");
            // The profile number has its single quotes doubled before being placed in the literal;
            // the profile condition is in the join, so shops with no priority row are still
            // returned.
            sqlQuery.AppendFormat("LEFT JOIN priomagasin AS p ON (p.no_magasin = m.no_magasin AND no_profil = '{0}') WHERE m.quarantaine = 0", Convert.ToString(UserParams.No_Profil).Replace("'", "''"));


            SQLDirectReader readerLoad = new SQLDirectReader(SqlPool, sqlQuery.ToString());
            readerLoad.DatasTraitment += (Reader, SqlDataResult) =>
            {
                // Shop numbers already handled during this call; later rows with the same number
                // are skipped.
                List<string> nosMags = new List<string>();
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();
                    string nosMag = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("m_no_mag"));
                    if (!nosMags.Contains(nosMag))
                    {
                        nosMags.Add(nosMag);
                        // The flag holds two bits: 1 marks the shop active as emitter and 2 as
                        // receiver, e.g. 3 means both; a missing priority row gives 0, so neither
                        // is active.
                        int flagPrio = SqlDataResult.DataReader.IsDBNull(SqlDataResult.DataReader.GetOrdinal("p_prio_flag")) ? 0 : SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("p_prio_flag"));
                        // A NULL company name becomes an empty string, and NULL priorities become
                        // 0. A NULL priority row id stays null, which later makes saving insert a
                        // row instead of updating one.
                        Magasin mag = new Magasin(nosMag, SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("m_ordermagasin")),
                                            SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("m_code_mag")), SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("m_nom")),
                                            (SqlDataResult.DataReader.IsDBNull(SqlDataResult.DataReader.GetOrdinal("s_nom")) ? string.Empty : SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("s_nom"))), SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("m_ville")),
                                            (SqlDataResult.DataReader.IsDBNull(SqlDataResult.DataReader.GetOrdinal("p_no_priomagasin")) ? null : SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("p_no_priomagasin"))), (SqlDataResult.DataReader.IsDBNull(SqlDataResult.DataReader.GetOrdinal("p_prio_emetteur")) ? 0 : SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("p_prio_emetteur"))),
                                            (SqlDataResult.DataReader.IsDBNull(SqlDataResult.DataReader.GetOrdinal("p_prio_recepteur")) ? 0 : SqlDataResult.DataReader.GetInt32(SqlDataResult.DataReader.GetOrdinal("p_prio_recepteur"))), (flagPrio & 0x01) == 0x01,
                                            (flagPrio & 0x02) == 0x02);
                        // Group membership comes from the global shop lists, not from the query; a
                        // shop in neither list is read but not kept.
                        if (InfosMagasins.CreateFromProfilEmetteurOnly(SGBDM.Magasins).GetByNo(mag.No_Magasin) != null)
                        {
                            if (!_MagasinsE.ContainsKey(mag.Code_Magasin))
                            {
                                _MagasinsE.Add(mag.Code_Magasin, mag);
                            }
                        }
                        if (InfosMagasins.CreateFromProfilRecepteurOnly(SGBDM.Magasins).GetByNo(mag.No_Magasin) != null)
                        {
                            if (!_MagasinsR.ContainsKey(mag.Code_Magasin))
                            {
                                _MagasinsR.Add(mag.Code_Magasin, mag);
                            }
                        }
                    }
                }
            };
            readerLoad.Execute(LoadingTraitment);
        }

        /// <summary>
        /// Copies saved priorities and flags onto the freshly loaded shops. Emitter shops are
        /// matched by shop number, receiver shops by both number and code.
        /// </summary>
        public void MergePrio(ManagePrioMag OldPriorities)
        {
            List<Magasin> newMagsE = new List<Magasin>(MagasinsE.Values);
            foreach (Magasin mE1 in newMagsE)
            {
                foreach (Magasin mE2 in OldPriorities.MagasinsE.Values)
                {
                    if (mE2.No_Magasin == mE1.No_Magasin && _MagasinsE.ContainsKey(mE1.Code_Magasin))
                    {
                        // LoadFromParam copies all four values, so an emitter match also sets
                        // receiver values; a shop in both groups then gets its receiver values
                        // again from the old receiver entry below.
                        LoadFromParam(MagasinsE[mE1.Code_Magasin], mE2);
                        break;
                    }
                }
            }
            newMagsE.Sort(Magasin.SortByPrioriteE);

            List<Magasin> newMagsR = new List<Magasin>(MagasinsR.Values);
            newMagsR.Sort(Magasin.SortByPrioriteR);
            foreach (Magasin mR1 in newMagsR)
            {
                foreach (Magasin mR2 in OldPriorities.MagasinsR.Values)
                {
                    if (mR2.No_Magasin == mR1.No_Magasin && mR2.Code_Magasin == mR1.Code_Magasin && _MagasinsR.ContainsKey(mR1.Code_Magasin))
                    {
                        LoadFromParam(MagasinsR[mR1.Code_Magasin], mR2);
                        break;
                    }
                }
            }
        }
        private void LoadFromParam(Magasin currentMag, Magasin loadedParams)
        {
            currentMag.PrioriteE = loadedParams.PrioriteE;
            currentMag.PrioriteR = loadedParams.PrioriteR;
            currentMag.ActifE = loadedParams.ActifE;
            currentMag.ActifR = loadedParams.ActifR;
        }

        /// <summary>
        /// Moves a shop in the emitter order and gives the shop now holding that number the old
        /// one, e.g. A=1, B=2 and pos=+1 give A=2, B=1. Only one other shop is adjusted, and the
        /// dictionaries are not re-sorted.
        /// </summary>
        public void UpdatePrioMagE(Magasin magRef, int pos)
        {
            // Emitter moves stop at 0 going down and at Count going up.
            if ((magRef.PrioriteE == 0 && pos < 0) || (magRef.PrioriteE == _MagasinsE.Count && pos > 0))
            {
                return;
            }
            magRef.PrioriteE += pos;

            if (pos > 0)
            {
                foreach (Magasin m1 in _MagasinsE.Values)
                {
                    if (m1.PrioriteE == magRef.PrioriteE && m1 != magRef)
                    {
                        m1.PrioriteE -= 1;
                        break;
                    }
                }
            }
            else if (pos < 0)
            {
                foreach (Magasin m1 in _MagasinsE.Values)
                {
                    if (m1.PrioriteE == magRef.PrioriteE && m1 != magRef)
                    {
                        m1.PrioriteE += 1;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same swap as UpdatePrioMagE but on PrioriteR.
        /// </summary>
        public void UpdatePrioMagR(Magasin magRef, int pos)
        {
            // Receiver moves stop at 0 going down and at Count - 1 going up; e.g. with three shops
            // at 0..2, raising the shop at 2 is ignored.
            if ((magRef.PrioriteR == 0 && pos < 0) || (magRef.PrioriteR == _MagasinsR.Count - 1 && pos > 0))
            {
                return;
            }
            magRef.PrioriteR += pos;

            if (pos > 0)
            {
                foreach (Magasin m1 in _MagasinsR.Values)
                {
                    if (m1.PrioriteR == magRef.PrioriteR && m1 != magRef)
                    {
                        m1.PrioriteR -= 1;
                        break;
                    }
                }
            }
            else if (pos < 0)
            {
                foreach (Magasin m1 in _MagasinsR.Values)
                {
                    if (m1.PrioriteR == magRef.PrioriteR && m1 != magRef)
                    {
                        m1.PrioriteR += 1;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Compares each shop's current priorities and flags with its stored originals; no
        /// difference at all gives an empty instruction list.
        /// </summary>
        public Instructions GetSavePrioriteMagsInstructions(ProgressTraitment LoadingTraitment, IParamsValues UserParams)
        {
            Instructions instrucs = new Instructions();
            // One change anywhere triggers rewriting every shop, so the whole order is saved
            // together. Shops in either dictionary are written once.
            bool addInstructions = false;
            foreach (Magasin m1 in _MagasinsE.Values.Union(_MagasinsR.Values))
            {
                if (m1.PrioriteR_Orig != m1.PrioriteR || m1.PrioriteE_Orig != m1.PrioriteE || m1.ActifE != m1.ActifE_Orig || m1.ActifR != m1.ActifR_Orig)
                {
                    addInstructions = true;
                    break;
                }
            }
            if (addInstructions)
            {
                foreach (Magasin m1 in _MagasinsE.Values.Union(_MagasinsR.Values))
                {
                    // The flag is encoded the same way it is decoded on load: ActifE adds 1 and
                    // ActifR adds 2, e.g. active only as receiver gives 2.
                    Field[] fieldsPrioMag = new Field[] { new Field("no_profil", UserParams.No_Profil), new Field("no_magasin", m1.No_Magasin),
                                new Field("prioemetteur", m1.PrioriteE), new Field("priorecepteur", m1.PrioriteR), 
                                new Field("flag", (m1.ActifE?1:0) + (m1.ActifR ? 2 : 0))};

                    // A shop loaded with an existing priomagasin row updates that row by its id; a
                    // shop without one uses the insert-or-update instruction.
                    if (m1.No_PrioMag != null)
                    {
                        instrucs.Add(new InstructionUpdate("priomagasin", fieldsPrioMag, m1.No_PrioMag));
                    }
                    else
                    {
                        instrucs.Add(new InstInsToUpdate("priomagasin", fieldsPrioMag));
                    }
                }
            }
            return instrucs;
        }
    }
}
