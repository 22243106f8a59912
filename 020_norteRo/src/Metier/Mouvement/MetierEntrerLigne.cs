using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;


namespace norteRo.Metier.Mouvement
{
    public partial class MetierEntrer : CMetier, IOptionOArondi
    {
#if !SERVEUR

#region Load Tag
        public List<Ligne> LoadAllNoLigne(RepGestionBase.ContexteMetier ContexteMetier,long No_Ligne)
        {
            ResetLigne(false);
    
            List<Ligne> lstLigne = new List<Ligne>();

            Dictionary<long, Dictionary<long, TClassTable>> _DicLigMagCrit = new Dictionary<long, Dictionary<long, TClassTable>>();

            foreach (TClassTable Entete in _Entete)
            {
                if (Entete.IsPrimaryKey)
                {
                    long no_magasinLigne = (long)Entete["no_magasin"];

                    if (!_DicLigMagCrit.ContainsKey(no_magasinLigne))
                    {
                        _DicLigMagCrit.Add(no_magasinLigne, new Dictionary<long, TClassTable>());
                    }

                    TClassTables Lignes = Entete.GetTables("lig" + TypeText);
                    Lignes.TypeRW = RepCommon.TypeRW.READ;

                    Lignes.Read(ContexteMetier, new ChampWhere("lig"+ TypeText, string.Format("lig{0}.ligmulti IN(SELECT ligmulti FROM lig{0} WHERE no_lig{0} = {1}) and lig{0}.no_ent{0} = {2}", TypeText, No_Ligne, Entete["no_ent" + TypeText]), "", ""));

                    foreach (TClassTable Ligne in Lignes)
                    {
                        lstLigne.Add(new Ligne(Ligne, this));

                        long noCrit = (long)Ligne["no_critmod"];
                        if (!_DicLigMagCrit[no_magasinLigne].ContainsKey(noCrit))
                        {
                            _DicLigMagCrit[no_magasinLigne].Add(noCrit, Ligne);
                        }
                    }
                }
            }

            if (lstLigne.Count > 0)
            {

                if (lstLigne[0].No_CritMod != null)
                {
                    LoadCritmodAll(ContexteMetier, lstLigne[0].No_CritMod.Value);
                }
                //On calcul tous les critmod avec les lignes la recherche.
                foreach (MetierModele.CritMod critmod in MetierModele.GetCritMods())
                {
                    foreach (KeyValuePair<long, Dictionary<long, TClassTable>> ligCritmod in _DicLigMagCrit)
                    {
                        if (!_DicLigneMagCrit.ContainsKey(ligCritmod.Key))
                        {
                            _DicLigneMagCrit.Add(ligCritmod.Key, new Dictionary<MagicNumber, TClassTable>());
                        }

                        if (ligCritmod.Value.ContainsKey(critmod.No_CritMod.Value) && !_DicLigneMagCrit[ligCritmod.Key].ContainsKey(critmod.MagicCritMod))
                        {
                            ligCritmod.Value[critmod.No_CritMod.Value]["metiermodele.critmod"] = critmod;
                            _DicLigneMagCrit[ligCritmod.Key].Add(critmod.MagicCritMod, ligCritmod.Value[critmod.No_CritMod.Value]);
                        }

                    }
                }

                #region Synchro commande
                if (_TypeEntrer != TypeEntrer.Cde)
                {
                    if (lstLigne[0].No_LigCde != null)
                    {
                        _SymcCommand(ContexteMetier, lstLigne[0].No_LigCde.Value);
                    }

                }
                #endregion
            }
            else
            {
                RazModele();
            }
            return lstLigne;
        }

        public List<Ligne> LoadNoLigne(RepGestionBase.ContexteMetier ContexteMetier,long No_Ligne)
        {
            ResetLigne(false);
            List<Ligne> lstLigne = new List<Ligne>();

            Dictionary<long, Dictionary<long, TClassTable>> _DicLigMagCrit = new Dictionary<long, Dictionary<long, TClassTable>>();

            foreach (TClassTable Entete in _Entete)
            {
                if (Entete.IsPrimaryKey)
                {
                    long no_magasinLigne = (long)Entete["no_magasin"];

                    if (!_DicLigMagCrit.ContainsKey(no_magasinLigne))
                    {
                        _DicLigMagCrit.Add(no_magasinLigne, new Dictionary<long, TClassTable>());
                    }

                    TClassTables Lignes = Entete.GetTables("lig" + TypeText);
                    Lignes.TypeRW = RepCommon.TypeRW.READ;

                    Lignes.Read(ContexteMetier, new ChampWhere("lig"+ TypeText, string.Format("lig{0}.no_lig{0} = {1} and lig{0}.no_ent{0} = {2}", TypeText, No_Ligne, Entete["no_ent" + TypeText]), "", ""));

                    foreach (TClassTable Ligne in Lignes)
                    {
                        lstLigne.Add(new Ligne(Ligne, this));

                        long noCrit = (long)Ligne["no_critmod"];
                        if (!_DicLigMagCrit[no_magasinLigne].ContainsKey(noCrit))
                        {
                            _DicLigMagCrit[no_magasinLigne].Add(noCrit, Ligne);
                        }
                    }
                }
            }

            if (lstLigne.Count > 0)
            {
                if (lstLigne[0].No_CritMod != null)
                {
                    LoadCritmod(ContexteMetier, lstLigne[0].No_CritMod.Value);
                }
                //On calcul tous les critmod avec les lignes la recherche.
                foreach (MetierModele.CritMod critmod in MetierModele.GetCritMods())
                {
                    foreach (KeyValuePair<long, Dictionary<long, TClassTable>> ligCritmod in _DicLigMagCrit)
                    {
                        if (!_DicLigneMagCrit.ContainsKey(ligCritmod.Key))
                        {
                            _DicLigneMagCrit.Add(ligCritmod.Key, new Dictionary<MagicNumber, TClassTable>());
                        }

                        if (ligCritmod.Value.ContainsKey(critmod.No_CritMod.Value) && !_DicLigneMagCrit[ligCritmod.Key].ContainsKey(critmod.MagicCritMod))
                        {
                            ligCritmod.Value[critmod.No_CritMod.Value]["metiermodele.critmod"] = critmod;
                            _DicLigneMagCrit[ligCritmod.Key].Add(critmod.MagicCritMod, ligCritmod.Value[critmod.No_CritMod.Value]);
                        }

                    }
                }



                #region Synchro commande
                if (_TypeEntrer != TypeEntrer.Cde)
                {
                    if (lstLigne[0].No_LigCde != null)
                    {
                        _SymcCommand(ContexteMetier, lstLigne[0].No_LigCde.Value);
                    }

                }
                #endregion
            }
            else
            {
                RazModele();
            }
            return lstLigne;
        }

        public List<Ligne> LoadAllNoLigneOnCritmod(RepGestionBase.ContexteMetier ContexteMetier,long No_Ligne)
        {
            ResetLigne(false);
            
            List<Ligne> lstLigne = new List<Ligne>();

            Dictionary<long, Dictionary<long, TClassTable>> _DicLigMagCrit = new Dictionary<long, Dictionary<long, TClassTable>>();

            foreach (TClassTable Entete in _Entete)
            {
                if (Entete.IsPrimaryKey)
                {
                    long no_magasinLigne = (long)Entete["no_magasin"];

                    if (!_DicLigMagCrit.ContainsKey(no_magasinLigne))
                    {
                        _DicLigMagCrit.Add(no_magasinLigne, new Dictionary<long, TClassTable>());
                    }

                    TClassTables Lignes = Entete.GetTables("lig" + TypeText);
                    Lignes.TypeRW = RepCommon.TypeRW.READ;

                    Lignes.Read(ContexteMetier, new ChampWhere("lig"+ TypeText, string.Format("lig{0}.ligmulti IN(SELECT ligmulti FROM lig{0} WHERE no_lig{0} = {1}) and lig{0}.no_critmod IN(SELECT no_critmod FROM lig{0} WHERE no_lig{0} = {1}) and lig{0}.no_ent{0} = {2}", TypeText, No_Ligne, Entete["no_ent" + TypeText]), "", ""));

                    foreach (TClassTable Ligne in Lignes)
                    {
                        lstLigne.Add(new Ligne(Ligne, this));

                        long noCrit = (long)Ligne["no_critmod"];
                        if (!_DicLigMagCrit[no_magasinLigne].ContainsKey(noCrit))
                        {
                            _DicLigMagCrit[no_magasinLigne].Add(noCrit, Ligne);
                        }
                    }
                }
            }

            if (lstLigne.Count > 0)
            {

                if (lstLigne[0].No_CritMod != null)
                {
                    LoadCritmod(ContexteMetier, lstLigne[0].No_CritMod.Value);
                }
                //On calcul tous les critmod avec les lignes la recherche.
                foreach (MetierModele.CritMod critmod in MetierModele.GetCritMods())
                {
                    foreach (KeyValuePair<long, Dictionary<long, TClassTable>> ligCritmod in _DicLigMagCrit)
                    {
                        if (!_DicLigneMagCrit.ContainsKey(ligCritmod.Key))
                        {
                            _DicLigneMagCrit.Add(ligCritmod.Key, new Dictionary<MagicNumber, TClassTable>());
                        }

                        if (ligCritmod.Value.ContainsKey(critmod.No_CritMod.Value) && !_DicLigneMagCrit[ligCritmod.Key].ContainsKey(critmod.MagicCritMod))
                        {
                            ligCritmod.Value[critmod.No_CritMod.Value]["metiermodele.critmod"] = critmod;
                            _DicLigneMagCrit[ligCritmod.Key].Add(critmod.MagicCritMod, ligCritmod.Value[critmod.No_CritMod.Value]);
                        }

                    }
                }



                #region Synchro commande
                if (_TypeEntrer != TypeEntrer.Cde)
                {
                    if (lstLigne[0].No_LigCde != null)
                    {
                        _SymcCommand(ContexteMetier, lstLigne[0].No_LigCde.Value);
                    }

                }
                #endregion
            }
            else
            {
                RazModele();
            }
            return lstLigne;
        }
        #endregion

#region Add Ligne

        public List<Ligne> AddLigne(RepGestionBase.ContexteMetier ContexteMetier,long? No_Modele = null, long? No_Critmod = null,long? No_LigCde = null)
        {
            ResetLigne(false);

            if(No_Modele != null)
            {
                LoadModele(ContexteMetier, No_Modele.Value);
            }else if(No_Critmod != null)
            {
                LoadCritmod(ContexteMetier, No_Critmod.Value);
            }
            else if (No_LigCde != null && _TypeEntrer != TypeEntrer.Cde)
            {
                return AddLigneCde(ContexteMetier,No_LigCde);
            }


            return AddNewLigne();
        }

        List<Ligne> AddLigneCde(RepGestionBase.ContexteMetier ContexteMetier,long? No_LigCde = null)
        {
            if (No_LigCde != null && _TypeEntrer != TypeEntrer.Cde)
            {
                long No_CritModCde = (long)ContexteMetier.SQLReader(string.Format("SELECT no_critmod  FROM ligcde WHERE no_ligcde = {0}",No_LigCde));

                LoadCritmod(ContexteMetier, No_CritModCde);

                
                List<Ligne> lignes = AddNewLigne();

                _SymcCommand(ContexteMetier, No_LigCde.Value);

                return lignes;
            }

            return null;
        }

        private void _SymcCommand(RepGestionBase.ContexteMetier ContexteMetier, long No_LigCde)
        {
            //On recupere les commandes
            string sql = "";
            if (_Entete.Count > 1)
            {
                sql = string.Format(@"SELECT l.no_ligcde, e.no_magasin, d.no_detcde, d.no_article, d.pa_hc, d.pa, d.pv, COALESCE(d.pvht, 0), l.no_critmod, (SELECT count(*) FROM ligcde WHERE ligmulti in(SELECT ligmulti FROM ligcde WHERE no_ligcde = {0})), a.no_libtaille 
                                                            FROM ligcde as l LEFT JOIN entcde as e USING(no_entcde)
                                                            LEFT JOIN detcde as d USING(no_ligcde)
                                                            LEFT JOIN article as a USING(no_article)
                                                            WHERE ligmulti in(SELECT ligmulti FROM ligcde WHERE no_ligcde = {0})", No_LigCde);
            }
            else
            {
                sql = string.Format(@"SELECT l.no_ligcde, e.no_magasin, d.no_detcde, d.no_article, d.pa_hc, d.pa, d.pv, COALESCE(d.pvht, 0), l.no_critmod, 1, a.no_libtaille
                                                            FROM ligcde as l LEFT JOIN entcde as e USING(no_entcde)
                                                            LEFT JOIN detcde as d USING(no_ligcde)
                                                            LEFT JOIN article as a USING(no_article)
                                                            WHERE no_ligcde = {0}", No_LigCde);
            }

            ContexteMetier.SQLReader(sql, (SQLReaderResult data) =>
            {
                long no_magasin = data.DataReader.GetInt64(1);
                long no_ligcde = data.DataReader.GetInt64(0);
                long no_detcde = data.DataReader.GetInt64(2);
                long no_article = data.DataReader.GetInt64(3);

                long no_critmod = data.DataReader.GetInt64(8);
                long nbLigMulti = data.DataReader.GetInt64(9);
                long no_libTaille = data.DataReader.GetInt64(10);

                //On calcul toute l'entete
                foreach (TClassTable Entete in _DicEntMagasin.Values)
                {
                    if (nbLigMulti > 1 && (long)Entete["no_magasin"] != no_magasin)
                    {
                        continue;
                    }
                    foreach (TClassTable LigneMvt in Entete.GetTables("ligmvt"))
                    {
                        if ((long)LigneMvt["no_critmod"] == no_critmod && !LigneMvt.IsPrimaryKey)
                        {
                            Ligne liAdd = new Ligne(LigneMvt, this);
                            if(liAdd.No_LigCde != null)
                            {
                                if(liAdd.No_LigCde != no_ligcde)
                                {
                                    continue;
                                }
                            }
                            liAdd.No_LigCde = no_ligcde;
                            using (RepGestionBase.ContexteMetier cxtMetier = ContexteMetier.GetNewConnexion())
                            {
                                Detail det = null;
                                if ((long)Entete["no_magasin"] != no_magasin)
                                {
                                    det = liAdd.AddDetail(cxtMetier, null, no_libTaille, null, data.DataReader.GetDecimal(4), data.DataReader.GetDecimal(5), null);
                                }
                                else
                                {
                                    det = liAdd.AddDetail(cxtMetier, no_article, null, null, data.DataReader.GetDecimal(4), data.DataReader.GetDecimal(5), null);
                                }
                                det.SetPV(data.DataReader.GetDecimal(6), data.DataReader.GetDecimal(7));
                                det.No_DetCde = no_detcde;
                            }
                        }
                    }
                }

            });
        }


        void LoadDispo(RepGestionBase.ContexteMetier ContexteMetier)
        {
            foreach (MetierModele.CritMod critmod in _MetierModele.GetCritMods())
            {
                if (critmod.No_CritMod != null)
                {
                    if (!_DicDispo.ContainsKey(critmod.No_CritMod.Value))
                    {
                        MetierDisponibilite dispoAdd = MetierDisponibilite.LoadFromCritmod(ContexteMetier, critmod.No_CritMod.Value, false);
                        if(dispoAdd.IsCreation())
                        {
                            dispoAdd = null;
                        }
                        _DicDispo.Add(critmod.No_CritMod.Value, dispoAdd);
                    }
                }
            }
        }

        public List<Ligne> AddLigne(RepGestionBase.ContexteMetier ContexteMetier,MetierModele MetierModele)
        {
            SetMetierModele(ContexteMetier, MetierModele);

            return AddNewLigne();
        }

        List<Ligne> AddNewLigne()
        {
            List<Ligne> lstLigne = new List<Ligne>();

            if (_MetierModele != null)
            {
                AutoMulti autoMulti = null;

                //On traite le multi ligne carte var
                long? ligmulti = null;
                foreach (TClassTable Entete in _Entete)
                {
                    foreach (TClassTable LigneOneEnt in Entete.GetTables("lig"+ TypeText))
                    {
                        foreach (RepGestionBase.Replication.AutoCalCul ac in LigneOneEnt.AutoCalCuls)
                        {
                            if (ac is AutoMulti)
                            {
                                autoMulti = ac as AutoMulti;
                                break;
                            }
                        }
                        ligmulti = (long?)LigneOneEnt["ligmulti"];
                        break;
                    }
                    break;
                }
                if (autoMulti == null)
                {
                    autoMulti = new AutoMulti("ligmulti");
                }

                foreach (TClassTable Entete in _Entete)
                {
                    long no_magasin = (long)Entete["no_magasin"];
                    if (!_DicLigneMagCrit.ContainsKey(no_magasin))
                    {
                        _DicLigneMagCrit.Add(no_magasin, new Dictionary<RepGestionBase.Replication.MagicNumber, TClassTable>());
                    }

                    //On calcul toute l'entete
                    TClassTables Lignes = Entete.GetTables("lig" + TypeText);
                    foreach (MetierModele.CritMod critmod in _MetierModele.GetCritMods())
                    {
                        MagicNumber mgcCrit = critmod.MagicCritMod;
                        TClassTable Ligne = null;
                        if (!_DicLigneMagCrit[no_magasin].ContainsKey(mgcCrit))
                        {
                            Ligne = Lignes.AddNewClassTable();
                            Ligne.AddAutoCalcul(autoMulti);
                            Ligne["ligmulti"] = ligmulti;

                            Ligne.SetPointeurMemoire(critmod._CritMod, "no_critmod");
                            Ligne["metiermodele.critmod"] = critmod;
                            _DicLigneMagCrit[no_magasin].Add(mgcCrit, Ligne);
                        }
                        else
                        {
                            Ligne = _DicLigneMagCrit[no_magasin][mgcCrit];
                        }

                        Ligne li = new Ligne(Ligne, this);

                        if (_DatePre != null)
                        {
                            li.DatePrev = _DatePre;
                        }

                        lstLigne.Add(li);

                    }
                }
            }

            return lstLigne;
        }

        private void _CalCulDicLigneMagCrit(long no_magasin, TClassTables lignes)
        {
            if (!_DicLigneMagCrit.ContainsKey(no_magasin))
            {
                _DicLigneMagCrit.Add(no_magasin, new Dictionary<MagicNumber, TClassTable>());
            }

            foreach (MetierModele.CritMod critmod in _MetierModele.GetCritMods())
            {
                foreach (TClassTable temp in lignes)
                {
                    if (((long)temp["no_critmod"]).Equals(critmod.No_CritMod))
                    {
                        MagicNumber mgcCrit = critmod.MagicCritMod;

                        temp["metiermodele.critmod"] = critmod;

                        _DicLigneMagCrit[no_magasin].Add(mgcCrit, temp);

                        break;
                    }
                }

            }
        }
#endregion

#region Load Ligne
        public Ligne LoadLigneTag(RepGestionBase.ContexteMetier ContexteMetier,string TagLigne)
        {
            if (IsOneEntete && !_Entete.IsCreation)
            {
                ResetLigne(false);
                foreach (TClassTable Enteteheader in _Entete)
                {
                    if (Enteteheader.IsPrimaryKey)
                    {
                        TClassTables Lignes = Enteteheader.GetTables("lig" + TypeText);
                        Lignes.TypeRW = RepCommon.TypeRW.READ;

                        Lignes.Read(ContexteMetier, new ChampWhere("lig"+ TypeText, string.Format("lig{0}.tag = '{1}' and lig{0}.no_ent{0} = {2}", TypeText, TagLigne.Replace("'", "''"), Enteteheader["no_ent" + TypeText]), "", ""));

                        Ligne oneligne = null;
                        foreach (TClassTable Ligne in Lignes)
                        {
                            oneligne = new Ligne(Ligne, this);
                            break;
                        }
                        if (oneligne != null)
                        {
                            if (oneligne.No_CritMod != null)
                            {
                                LoadCritmod(ContexteMetier, oneligne.No_CritMod.Value);
                                long no_magasin = (long)Enteteheader["no_magasin"];


                                _CalCulDicLigneMagCrit(no_magasin, Lignes);

                                #region Synchro commande
                                if (_TypeEntrer != TypeEntrer.Cde)
                                {
                                    if (oneligne.No_LigCde != null)
                                    {
                                        _SymcCommand(ContexteMetier, oneligne.No_LigCde.Value);
                                    }

                                }
                                #endregion
                            }
                        }

                        return oneligne;

                    }
                }
            }


            return null;
        }

        public Ligne LoadLigneCodeligne(RepGestionBase.ContexteMetier ContexteMetier,long code_ligne)
        {
            if (IsOneEntete && !_Entete.IsCreation)
            {
                ResetLigne(false);
                foreach (TClassTable Enteteheader in _Entete)
                {
                    if (Enteteheader.IsPrimaryKey)
                    {
                        TClassTables Lignes = Enteteheader.GetTables("lig" + TypeText);
                        Lignes.TypeRW = RepCommon.TypeRW.READ;

                        Lignes.Read(ContexteMetier, new ChampWhere("lig"+ TypeText, string.Format("lig{0}.code_ligne = {1} and lig{0}.no_ent{0} = {2}", TypeText, code_ligne, Enteteheader["no_ent" + TypeText]), "", ""));

                        Ligne oneligne = null;
                        foreach (TClassTable Ligne in Lignes)
                        {
                            oneligne = new Ligne(Ligne, this);
                        }
                        if (oneligne != null)
                        {
                            if (oneligne.No_CritMod != null)
                            {
                                LoadCritmod(ContexteMetier, oneligne.No_CritMod.Value);
                                long no_magasin = (long)Enteteheader["no_magasin"];


                                _CalCulDicLigneMagCrit(no_magasin, Lignes);

                                #region Synchro commande
                                if (_TypeEntrer != TypeEntrer.Cde)
                                {
                                    if (oneligne.No_LigCde != null)
                                    {
                                        _SymcCommand(ContexteMetier, oneligne.No_LigCde.Value);
                                    }

                                }
                                #endregion
                            }
                        }

                        return oneligne;

                    }
                }
            }


            return null;
        }

        public Ligne LoadLigneNoLigne(RepGestionBase.ContexteMetier ContexteMetier,long No_Ligne)
        {
            if (IsOneEntete && !_Entete.IsCreation)
            {
                ResetLigne(false);
                foreach (TClassTable Enteteheader in _Entete)
                {
                    if (Enteteheader.IsPrimaryKey)
                    {
                        TClassTables Lignes = Enteteheader.GetTables("lig" + TypeText);
                        Lignes.TypeRW = RepCommon.TypeRW.READ;

                        Lignes.Read(ContexteMetier, new ChampWhere("lig"+ TypeText, string.Format("lig{0}.no_lig{0} = {1} and lig{0}.no_ent{0} = {2}", TypeText, No_Ligne, Enteteheader["no_ent" + TypeText]), "", ""));

                        Ligne oneligne = null;
                        foreach (TClassTable Ligne in Lignes)
                        {
                            oneligne = new Ligne(Ligne, this);
                        }
                        if (oneligne != null)
                        {
                            if (oneligne.No_CritMod != null)
                            {
                                LoadCritmod(ContexteMetier, oneligne.No_CritMod.Value);
                                long no_magasin = (long)Enteteheader["no_magasin"];


                                _CalCulDicLigneMagCrit(no_magasin, Lignes);

                                #region Synchro commande
                                if (_TypeEntrer != TypeEntrer.Cde)
                                {
                                    if (oneligne.No_LigCde != null)
                                    {
                                        _SymcCommand(ContexteMetier, oneligne.No_LigCde.Value);
                                    }

                                }
                                #endregion
                            }
                        }

                        return oneligne;

                    }
                }
            }


            return null;
        }

        void _RemoveAutreMulti(TClassTables lignes)
        {
            long? ligmulti = null;
            //On reprend le plus ancien multi
            List<TClassTable> temp = new List<TClassTable>();

            foreach (TClassTable li in lignes)
            {
                if (ligmulti == null)
                {
                    ligmulti = (long?)li["ligmulti"];
                }
                else if (ligmulti != (long?)li["ligmulti"])
                {
                    temp.Add(li);
                }
            }

            foreach (TClassTable li in temp)
            {
                li.Delete(true);
            }
        }

        public Ligne LoadOneLigneCritmod(RepGestionBase.ContexteMetier ContexteMetier,long No_Critmod, ref int cptligne, DateTime? DatePrev = null)
        {
            cptligne = 0;
            if (IsOneEntete && !_Entete.IsCreation)
            {
                ResetLigne(false);
                foreach (TClassTable Enteteheader in _Entete)
                {
                    TClassTables Lignes = Enteteheader.GetTables("lig" + TypeText);
                    Lignes.TypeRW = RepCommon.TypeRW.READ;

                    string DatePrevSql = "";
                    if (DatePrev != null && _TypeEntrer == TypeEntrer.Cde)
                    {
                        DatePrevSql = string.Format(" and lig{0}.date_liv = '{1}'", TypeText, RepCommon.StringSQL.FormatSQLDate(DatePrev.Value));
                    }

                    Lignes.Read(ContexteMetier, new ChampWhere("lig"+ TypeText, string.Format("lig{0}.no_critmod = {1} and lig{0}.no_ent{0} = {2}{3}", TypeText, No_Critmod, Enteteheader["no_ent" + TypeText], DatePrevSql), "", ""));

                    _RemoveAutreMulti(Lignes);

                    Ligne oneligne = null;
                    foreach (TClassTable Ligne in Lignes)
                    {
                        oneligne = new Ligne(Ligne, this);
                    }
                    if (oneligne != null)
                    {
                        if (oneligne.No_CritMod != null)
                        {
                            LoadCritmod(ContexteMetier, oneligne.No_CritMod.Value);
                            long no_magasin = (long)Enteteheader["no_magasin"];


                            _CalCulDicLigneMagCrit(no_magasin, Lignes);

                            #region Synchro commande
                      
                            if (_TypeEntrer != TypeEntrer.Cde)
                            {
                                if (oneligne.No_LigCde != null)
                                {
                                    _SymcCommand(ContexteMetier, oneligne.No_LigCde.Value);
                                }

                            }
                            #endregion
                        }
                    }

                    cptligne = Lignes.Count;

                    return oneligne;

                }
            }
            return null;
        }

        public List<Ligne> LoadLigneCritmod(RepGestionBase.ContexteMetier ContexteMetier,long No_Critmod, DateTime? DatePrev = null, bool ForceALL = false)
        {
            List<Ligne> lstLigne = new List<Ligne>();

            ResetLigne(false);

            LoadCritmod(ContexteMetier, No_Critmod);

            foreach (TClassTable Enteteheader in _Entete)
            {

                if (Enteteheader.IsPrimaryKey)
                {
                    TClassTables Lignes = Enteteheader.GetTables("lig" + TypeText);
                    Lignes.TypeRW = RepCommon.TypeRW.READ;

                    string DatePrevSql = "";
                    if (DatePrev != null && _TypeEntrer == TypeEntrer.Cde)
                    {
                        DatePrevSql = string.Format(" and lig{0}.date_liv = '{1}'", TypeText, RepCommon.StringSQL.FormatSQLDate(DatePrev.Value));
                    }


                    Lignes.Read(ContexteMetier, new ChampWhere("lig"+ TypeText, string.Format("lig{0}.no_critmod = {1} and lig{0}.no_ent{0} = {2}{3}", TypeText, No_Critmod, Enteteheader["no_ent" + TypeText], DatePrevSql), "", ""));

                    _RemoveAutreMulti(Lignes);

                    foreach (TClassTable Ligne in Lignes)
                    {
                        lstLigne.Add(new Ligne(Ligne, this));
                    }
                    if (Lignes.Count > 0)
                    {
                        long no_magasin = (long)Enteteheader["no_magasin"];

                        _CalCulDicLigneMagCrit(no_magasin, Lignes);

                        #region Synchro commande
                        if (_TypeEntrer != TypeEntrer.Cde)
                        {
                            if (lstLigne[0].No_LigCde != null)
                            {
                                //on peut faire une commande
                                _SymcCommand(ContexteMetier, lstLigne[0].No_LigCde.Value);
                            }

                        }
                        #endregion
                    }
                }
            }

            if (ForceALL)
            {
                lstLigne = AddNewLigne();

                AllTaille(ContexteMetier, lstLigne, false);
            }

            return lstLigne;
        }

        public void SetModeleGrilleTaille(RepGestionBase.ContexteMetier ContexteMetier, long? no_grilletaille)
        {
            if(_MetierModele != null)
            {
                if (_MetierModele.IsCreation() && no_grilletaille != null)
                {
                    _MetierModele.SetModeleGrilleTaille(no_grilletaille);
                    _Tailles = null;


                    //seul dans les affectation ou lignes apres insertion d un CM avec grille taille
                    _MetierModele.GetTailles(ContexteMetier, ForceALLExiste: true, AutoComplite: false);

                    //On rajoute les tailles figée.
                    AllTaille(ContexteMetier, AddNewLigne(), true);
                }
            }

        }

        public void GenerationAllLigne(RepGestionBase.ContexteMetier ContexteMetier)
        {
            AllTaille(ContexteMetier, AddNewLigne(), false);
        }

        public void ForceSauveNewAllLigne(RepGestionBase.ContexteMetier ContexteMetier)
        {
            base.Sauvegarde(ContexteMetier, true);
            ResetLigne(true);
            LoadModele(ContexteMetier, MetierModele.GetModeleNoModele().Value); //On recharge le modele car les qte ne doivent plus exister

            MetierModele.GetTailles(ContexteMetier, true, false, false);
            AllTaille(ContexteMetier, AddNewLigne(), false);
        }

#endregion
#endif
    }
}
