/*
 * Applies one scanned inventory barcode line (invcode) to the counted stock (qsi) of the matching
 * invarticle row. _WriteSql loads the line together with its inventory, file header and store,
 * then picks the quantity change from the update state, the quarantine flag and ForceReMaj.
 * UpdateInvArticle resolves the inventory article through SearchInvArticle, which may fall back to
 * AdvSearchInvArticle. That fallback can add an existing article to the inventory or create the
 * article in the header's store first. The same change is added to both invarticle.qsi and
 * invcode.qte_m, so qte_m records what has already been applied and a normal rerun applies only
 * qte_d - qte_m.
 */
using System;
using System.Data;
using LoadResources;
using RepClient;
using RepCommon;
using RepGestionSQL;
using System.ComponentModel;
using System.Xml.Serialization;
using Filters;
using System.Linq;
using RepGestionBase.Utilitaire;
using System.Text;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Utilisé pour la mise à jour d'un article inventorié
    /// </summary>
    [Obsolete]
    public class InstMajInvCode : InstructionIU
    {
        /// <summary>
        /// Indique si l'insertion d'un code barres doit forcer la re mise à jour de l'article concerné
        /// </summary>
        [DefaultValue(false), XmlAttribute("ForceMaj")]
        public bool ForceReMaj = false;

        public InstMajInvCode()
		{
		}

        /// <summary>
        /// The only field stored is the invcode number. Everything else is read from the database
        /// at write time.
        /// </summary>
        public InstMajInvCode(string No_Interne) : base("invcode", new Field[] {
			new Field("no_invcode",		No_Interne)			})
		{
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="No_Interne">Numéro interne du FInventaireBarres</param>
        /// <param name="ForceMaj">Indique si l'insertion d'un code barres doit forcer la re mise à jour de l'article concerné</param>
        public InstMajInvCode(string No_Interne, bool ForceMaj) : this(No_Interne)
        {
            this.ForceReMaj = ForceMaj;
        }

        private void Log(Typeligne TypeLog, InvCodeInfos Args, string msg)
        {
        }

        protected override internal string _SqlQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Inventory fields taken from invent: its number, its label and the saved XML filter that
        /// AdvSearchInvArticle turns into SQL.
        /// </summary>
        private class InvInfos
        {
            public string No_Invent = "";
            public string Libelle = "";
            public string XMLFilter = "";
        }

        /// <summary>
        /// Header of the barcode file (entinvbar), including the store that the scanned pieces
        /// belong to.
        /// </summary>
        private class InvBarInfos
        {
            public string No_EntInvBar = "";
            public string Libelle = "";
            public string No_Magasin = "";
            public string Code_Magasin = "";
        }

        /// <summary>
        /// One loaded invcode row. Qte_D is the scanned quantity, and Qte_M is the part already
        /// added to invarticle.qsi.
        /// </summary>
        private class InvCodeInfos
        {
            public InvInfos       Inventaire = new InvInfos();
            public InvBarInfos EnteteFichier = new InvBarInfos();
            public string No_InvCode       = "";
            public string CodeBarres       = "";
            public int Qte_D = 0;
            public int Qte_M = 0;
            public OpMaj   EtatMaj;
            public bool Quarantaine;
            public InvCodeInfos()
            {
            }
        }

        /// <summary>
        /// Prices and keys copied from an article found in another store. CreateArticle uses them
        /// to create the same article in the header's store.
        /// </summary>
        private class ArtInfos
        {
            public string No_Critmod = "";
            public string No_Magasin = "";
            public string No_LibTaille = "";
            public decimal PA;
            public decimal PCF;
            public decimal PAMP;
            public decimal PVA;
            public decimal PVB;
            public decimal PVC;
            public decimal PVD;
            public decimal PVE;
            public decimal PVF;
            public string No_Article = "";
        }

        /// <summary>
        /// Loads everything through one joined query on the invcode number and trims the barcode. A
        /// non-zero quarantaine counts as quarantined, and maj is cast to OpMaj. A missing row
        /// throws, and _WriteSql decides whether that failure is silent.
        /// </summary>
        private InvCodeInfos LoadInfos(string No_InvCode)
        {
            InvCodeInfos Info = new InvCodeInfos();
            Info.No_InvCode = No_InvCode;
            IDbCommand dbc = _Operation._SqlConnection.CreateCommand();
            dbc.CommandText = String.Format(@"SELECT i.no_invent, i.libelle, i.filtre, e.no_entinvbar, e.libelle, m.no_magasin, m.code_magasin, ic.code, ic.qte_d, ic.qte_m, ic.quarantaine, ic.maj " 
				+"FROM invcode AS ic " 
				+"LEFT JOIN entinvbar AS e ON (e.no_entinvbar = ic.no_entinvbar) " 
				+"LEFT JOIN invent AS i ON (i.no_invent = e.no_invent) " 
				+"LEFT JOIN magasin AS m ON (m.no_magasin = e.no_magasin) " 
				+"WHERE ic.no_invcode = '{0}'",No_InvCode.Replace("'", "''"));
			using (IDataReader dR = new DataZalvaren(dbc.ExecuteReader()))
			{
				if(dR.Read())
				{
					Info.Inventaire.No_Invent = dR.GetString(0);
					Info.Inventaire.Libelle   = dR.GetString(1);
					Info.Inventaire.XMLFilter = dR.GetString(2);
					Info.EnteteFichier.No_EntInvBar = dR.GetString(3);
					Info.EnteteFichier.Libelle = dR.GetString(4);
					Info.EnteteFichier.No_Magasin = dR.GetString(5);
					Info.EnteteFichier.Code_Magasin = dR.GetString(6);
					Info.CodeBarres = (dR.GetString(7)).Trim();
					Info.Qte_D = dR.GetInt32(8);
					Info.Qte_M = dR.GetInt32(9);
					Info.Quarantaine = dR.GetInt32(10)!=0;
					Info.EtatMaj = (OpMaj)dR.GetInt32(11);
				}
				else
				{
					throw new Exception(LoadPack.Translate("Aucun élément de fichier code barres trouvé avec ce numéro !"));
				}
			}
            return Info;     
        }

        /// <summary>
        /// Returns qsi of the inventory article, or 0 when no row exists. UpdateInvArticle uses
        /// this value as the most that may be removed.
        /// </summary>
        private int GetNombrePieceInventoriee(string No_InvArticle)
        {
			IDbCommand sqlCommand = _Operation._SqlConnection.CreateCommand();
			sqlCommand.CommandText = String.Format(@"SELECT qsi FROM invarticle WHERE no_invarticle = '{0}'",No_InvArticle.Replace("'", "''"));
			IDataReader dR = null;
			try
			{
				dR = new DataZalvaren(sqlCommand.ExecuteReader());
				while(dR.Read())
				{
					return dR.GetInt32(0);
				}
				return 0;
			}
			catch(System.Exception err)
			{
				throw new System.Exception(LoadPack.Translate("Erreur lors de la lecture du maximum de pièce à retirer des pièces déjà inventoriées"),err);
			}
			finally
			{
				if(dR!=null) dR.Close();
				dR = null;
			}
        }

        private string SearchInvArticle(InvCodeInfos Args)
        {
            // Leading zeros are stripped before matching, so "000123" is searched as "123".
            string sCB = Args.CodeBarres.Trim().TrimStart(new char[] { '0' });
			IDbCommand sqlCommand = _Operation._SqlConnection.CreateCommand();
            sqlCommand.CommandTimeout = 30000;
			// The second OR branch also accepts a type 2 code equal to the barcode without its
			// last character; "1234567" matches a type 2 code "123456". Math.Max keeps Substring
			// valid for an empty barcode. The invarticle join is restricted to this inventory.
			sqlCommand.CommandText = String.Format(@"SELECT DISTINCT a.no_article, ia.no_invarticle, a.no_magasin, ia.no_invent "
				+"FROM article a "
				+"LEFT JOIN invarticle AS ia ON (a.no_article = ia.no_article AND ia.no_invent = '{2}') " 
				+"LEFT JOIN critmod AS cm on (cm.no_critmod = a.no_critmod) " 
				+"LEFT JOIN critcode AS cc ON (cc.no_critmod = cm.no_critmod AND cc.no_libtaille = a.no_libtaille) " 
				+"LEFT JOIN code AS c ON (c.no_code = cc.no_code) " 
				+"WHERE (c.code = '{0}' AND {1}){3}",
                Args.CodeBarres.Trim().TrimStart(new char[] { '0' }).Replace("'", "''"),
                ConditionCode.RetourWhereArticle("c"),
                Args.Inventaire.No_Invent.Replace("'", "''"),
                String.Format(" or (c.code = '{0}' and c.type = 2)", sCB.Substring(0, Math.Max(0, sCB.Length - 1)).Replace("'", "''")));
			IDataReader dR = null;
            bool Exists = false;
			try
			{
				dR = new DataZalvaren(sqlCommand.ExecuteReader());
				while(dR.Read())
				{
                    Exists = true;
					// A row is accepted only when the article belongs to the header's store and
					// already has an invarticle row in this inventory. Otherwise the loop keeps
					// reading.
					if(dR.GetString(2)==Args.EnteteFichier.No_Magasin && dR.GetString(3)==Args.Inventaire.No_Invent && !dR.IsDBNull(1))
					{
						return dR.GetString(1);
					}
				}
			}
			catch(System.Exception err)
			{
				throw new System.Exception(LoadPack.Translate("Erreur lors de la vérification du code barres depuis la base"),err);
			}
			finally
			{
				if(dR!=null) dR.Close();
				dR = null;
			}
            // Rows matched the code, but none already belonged to this inventory in this store, so
            // the slower search decides whether to add or create the article. With no row at all,
            // the code is treated as unknown and "" is returned.
            if (Exists)
            {
                return AdvSearchInvArticle(Args);
            }
            else
            {
                Log(Typeligne.Warning, Args, LoadPack.Translate("Code inconnu !"));
            }
            return "";
        }

        /// <summary>
        /// Writes an InstInsToUpdate on invcritmod keyed by no_invent and no_critmod, then inserts
        /// invarticle with zero quantities and decote and the given PAMP. Each write gets its own
        /// NoReturns, so the number returned comes from the invarticle insert.
        /// </summary>
        private string CreateInvArticle(string NoInvent, string NoArticle, decimal PAMP, string No_Critmod)
        {
            try
            {
                InstructionInsert ii = new InstructionInsert("invarticle", new Field[] {
                    new Field("no_invent",		NoInvent        ),
                    new Field("no_article",		NoArticle       ),
                    new Field("qsr",			"0"       ),
                    new Field("qsb",			"0"       ),
                    new Field("qsi",			"0"       ),
                    new Field("pamp",			PAMP),
                    new Field("decote",		"0"       )
                }
                    );
                ii.NewIdReplicateur();
                NoReturns NoRets = new NoReturns();
                InstInsToUpdate iUpInvCritMod = new InstInsToUpdate("invcritmod", new string[] { "no_invent", "no_critmod" }, new Field[] {
                    new Field("no_invent",		NoInvent        ),
                    new Field("no_critmod",		No_Critmod       )
                }
                    );
                iUpInvCritMod.NewIdReplicateur();
                iUpInvCritMod._WriteSql(_Operation, 0, NoRets);

                NoRets = new NoReturns();
                ii._WriteSql(_Operation, 0, NoRets);
                return NoRets.ReturnNo_Interne("invarticle");
            }
            catch(Exception ex)
            {
                throw new Exception(LoadPack.Translate("Impossible de créer une préparation d'inventaire pour un article !"),ex);
            }
        }

        /// <summary>
        /// Writes an InstArticle in the header's store from the template prices and hands it to
        /// AddArticle. It then returns the new article's internal number.
        /// </summary>
        private string CreateArticle(ArtInfos Infos)
        {
            try
            {
                InstArticle ia = new InstArticle(new Field[] {
                    new Field("no_critmod",		Infos.No_Critmod        ),
                    new Field("no_magasin",		Infos.No_Magasin       ),
                    new Field("no_libtaille",	Infos.No_LibTaille       ),
                    new Field("premier_pa",	Infos.PA     ),
                    new Field("pa_hc",			Infos.PCF       ),
                    new Field("pa",			Infos.PA       ),
                    new Field("pva",			Infos.PVA       ),
                    new Field("pvb",			Infos.PVA       ),
                    new Field("pvc",			Infos.PVA       ),
                    new Field("pvd",			Infos.PVA       ),
                    new Field("pve",			Infos.PVA       ),
                    new Field("pvf",			Infos.PVA       ),
                    }
                    );
                ia.NewIdReplicateur();
                NoReturns NoRets = new NoReturns();
                ia._WriteSql(_Operation, 0, NoRets);
                AddArticle(_Operation,ia);
                return NoRets.ReturnNo_Interne("article");
            }
            catch(Exception ex)
            {
                throw new Exception(LoadPack.Translate("Impossible de créer un article !"),ex);
            }
        }

        private string AdvSearchInvArticle(InvCodeInfos Args)
        {
			// Lists every article linked to the code, in any store. cpt counts the codes with the
			// same value that pass the ConditionCode condition, and the loop below ignores rows
			// whose count is above 1.
			string Query = String.Format(@"SELECT a.no_article, a.no_magasin, a.no_critmod, a.pa, a.pamp, a.no_libtaille, a.pa_hc, a.pva, a.pvb, a.pvc, a.pvd, a.pve, a.pvf "
				+",c.code, c.type, mod.code_modele, n1.libelle AS niv1, n2.libelle AS niv2, n3.libelle AS niv3, n4.libelle AS niv4, lt.libelle AS taille, "
				+"(SELECT COUNT(*) FROM code AS c1 WHERE c1.code = c.code AND ({2})) AS cpt "
				+"FROM code AS c "
				+"LEFT JOIN critcode AS cc ON (c.no_code = cc.no_code) "
				+"LEFT JOIN article a ON (cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille)"
				+"LEFT JOIN critmod AS cm on (cm.no_critmod = a.no_critmod) "
				+"LEFT JOIN modele AS mod ON (mod.no_modele = cm.no_modele) "
				+"LEFT JOIN niveau1 AS n1 ON (n1.no_niveau1 = cm.no_niveau1) "
				+"LEFT JOIN niveau2 AS n2 ON (n2.no_niveau2 = cm.no_niveau2) "
				+"LEFT JOIN niveau3 AS n3 ON (n3.no_niveau3 = cm.no_niveau3) "
				+"LEFT JOIN niveau4 AS n4 ON (n4.no_niveau4 = cm.no_niveau4) "
				+"LEFT JOIN libtaille AS lt ON (lt.no_libtaille = a.no_libtaille) " 
				+"WHERE (c.code = '{0}' AND {1})",Args.CodeBarres.Trim().TrimStart(new char[] { '0' }).Replace("'", "''"),ConditionCode.RetourWhereArticle("c"), ConditionCode.RetourWhereArticle("c1"));

			// The inventory's saved XML filter is turned into SQL and ANDed to the query, so only
			// articles inside the inventory's scope are considered. FilterQuery receives the base
			// query before XMLFilter is assigned, and SQLFilter is read only afterwards.
			UserFilterComponent Filter = new UserFilterComponent(new RepGestionSQL.SqlDirectConnection(_Operation._Environment.Daemon.SqlPool, _Operation._SqlConnection), _Operation._Environment.UserParams, "");

			Filter.AddImpossibleExtraction(new string[] { "Magasin" });
			Filter.FilterQuery(Query);
			Filter.XMLFilter = Args.Inventaire.XMLFilter;
			string SqlFilter = Filter.SQLFilter;
			if(SqlFilter != "")
			{
				Query += " AND " + SqlFilter;
			}	
			decimal PAMP = 0;
			bool AtLeastOne = false;
            ArtInfos infos = null;
			string No_Article = "";
			string No_CritMod = "";
			IDataReader dR = null;
			try
			{
				IDbCommand sqlCommand = _Operation._SqlConnection.CreateCommand();
				sqlCommand.CommandText = Query;
				sqlCommand.CommandTimeout = 120000;
				dR = new DataZalvaren(sqlCommand.ExecuteReader());
				while(dR.Read())
				{
					// A unique code in the header's store wins at once, and the loop stops. A
					// unique code in another store only records the first such row as a template
					// for creating the article.
					if(dR.GetInt32(dR.GetOrdinal("cpt")) <= 1)
					{
						if(dR.GetString(1) == Args.EnteteFichier.No_Magasin)
						{
							Log(Typeligne.Warning, Args, LoadPack.Translate("L'article ne fait pas partie de la préparation d'inventaire alors qu'il le devrait, ajout..."));
							No_Article = dR.GetString(0);
							No_CritMod = dR.GetString(2);
							PAMP       = dR.GetDecimal(4);
							break;

						}
						else
						{
							AtLeastOne = true;
							if (infos == null)
                            {
								infos           = new ArtInfos();
                                infos.No_Critmod = dR.GetString(2);
                                infos.No_LibTaille = dR.GetString(5);
                                infos.No_Magasin = Args.EnteteFichier.No_Magasin;
                                infos.PA = dR.GetDecimal(3);
                                infos.PCF = dR.GetDecimal(6);
                                infos.PAMP = dR.GetDecimal(4);
                                infos.PVA = dR.GetDecimal(7);
                                infos.PVB = dR.GetDecimal(8);
                                infos.PVC = dR.GetDecimal(9);
                                infos.PVD = dR.GetDecimal(10);
                                infos.PVE = dR.GetDecimal(11);
                                infos.PVF = dR.GetDecimal(12);
                            }
						}
					}
				}
			}
			catch(Exception err)
			{
				throw new Exception(LoadPack.Translate("Erreur lors de la vérification du code barres depuis la base"),err);
			}
			finally
			{
				if(dR!=null) dR.Close();
				dR = null;
			}

			// Order of preference: add the existing store article to the inventory, then create
			// the article from the template and add it, otherwise return "".
			if(No_Article != "")
			{
				return CreateInvArticle(Args.Inventaire.No_Invent,No_Article,PAMP,No_CritMod);
			}
			if(infos != null)
			{
				Log(Typeligne.Warning, Args, LoadPack.Translate("L'article n'existe pas dans ce magasin, création et ajout à l'inventaire..."));
                return CreateInvArticle(Args.Inventaire.No_Invent, CreateArticle(infos), infos.PAMP, infos.No_Critmod);
			}
			else if(AtLeastOne)
			{
				Log(Typeligne.Warning, Args, LoadPack.Translate("L'article associé à ce code n'a pas pu être créé car il n'existe pas de prix dans la tarification par défaut !"));
			}
			else
			{
				Log(Typeligne.Warning, Args, LoadPack.Translate("L'article associé à ce code ne fait pas parti de l'inventaire spécifié !"));
			}
			return "";
        }

        private void UpdateInvArticle(InvCodeInfos Args, int QteModif)
        {
            // A zero change returns before any lookup, so a line whose scanned quantity is already
            // fully applied costs no query.
            if(QteModif == 0)
            {
                return;
            }
            // When no inventory article can be resolved, neither qsi nor qte_m changes, so qte_d -
            // qte_m stays the same for a later run.
            string No_InvArticle = SearchInvArticle(Args); 
            if (No_InvArticle != "")
            {
                int Qte = QteModif;
                // A removal is capped at the current counted stock. With qsi 3 and a change of -5,
                // only 3 pieces are removed. With qsi at 0 or below, nothing is removed.
                if (Qte < 0)
                {
                    int QteMax = GetNombrePieceInventoriee(No_InvArticle);
                    if (QteMax <= 0)
                    {
                        Log(Typeligne.Warning, Args, LoadPack.Translate("Impossible de retrancher la quantité désirée du stock inventorié, celui ci est déjà nul !"));
                        return;
                    }
					if(-Qte > QteMax)
					{
						Qte	= -QteMax;
						Log(Typeligne.Warning, Args, LoadPack.StringFormat("Impossible de retrancher la quantité désirée du stock inventorié, retrait de {0} pièces seulement !",new object[]{Qte}));
					}
                }
                try
                {
                    IDbCommand sqlCommand = _Operation._SqlConnection.CreateCommand();
                    // The inventory stock and the line's applied quantity are updated by the same
                    // Qte, in separate statements with separate error messages.
                    sqlCommand.CommandText = String.Format(@"UPDATE invarticle SET qsi = qsi + '{0}' WHERE no_invarticle = '{1}'", Qte, No_InvArticle.Replace("'", "''"));
                    sqlCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new Exception(LoadPack.StringFormat("Impossible de mettre à jour le fichier «{0}» !", new object[] { "InvArticle" }), ex);
                }
                try
                {
                    IDbCommand sqlCommand = _Operation._SqlConnection.CreateCommand();
                    sqlCommand.CommandText = String.Format(@"UPDATE invcode SET qte_m = qte_m + '{0}' WHERE no_invcode = '{1}'", Qte, Args.No_InvCode.Replace("'", "''"));
                    sqlCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new Exception(LoadPack.StringFormat("Impossible de mettre à jour le fichier «{0}» !", new object[] { "InvCode" }), ex);
                }
            }
        }

        protected override internal void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            try
            {
                _InitEnvironement(Operation);
                NoReturn CurrentNoReturn = new NoReturn(this, Table);
                _ChangeNumeroKey();
                InvCodeInfos InvCode = null;
                try
                {
                    // If the line cannot be loaded during a replicated calculation, the write
                    // returns without registering a NoReturn. Otherwise it fails with a wrapped
                    // error.
                    InvCode = LoadInfos(_Fields.ValeurChamp("no_invcode"));
                }
                catch(Exception ex)
                {
                    if (TypeInstruction == RepCommon.TypeInstruction.RepricationCalcul)
                        return;
                    else
                        throw new Exception(LoadPack.Translate("Erreur au chargement des informations relatives au fichier d'inventaire"),ex);
                }
                try
                {
                    // Other update states apply nothing, but still mark and register the
                    // instruction below.
                    if (InvCode.EtatMaj == OpMaj.Valide || InvCode.EtatMaj == OpMaj.NonImporte || ForceReMaj)
                    {
                        if (!InvCode.Quarantaine)
                        {
                            // Forced: the full scan is applied again (qte_d 5 adds 5 even if qte_m
                            // is 5). Normal: only the difference is applied (qte_d 5, qte_m 2 adds
                            // 3). Quarantined: everything applied before is withdrawn (qte_m 4
                            // gives -4).
                            if (ForceReMaj)
                                UpdateInvArticle(InvCode, InvCode.Qte_D);
                            else 
                                UpdateInvArticle(InvCode, InvCode.Qte_D - InvCode.Qte_M);
                        }
                        else
                            if (InvCode.Qte_M != 0)
                                UpdateInvArticle(InvCode, -InvCode.Qte_M);
                    }

                    TypeInstruction = TypeInstruction.RepricationCalcul;    // On change le type après l'envoi
                    NoReturns.Add(CurrentNoReturn);
                }
                catch (Exception ex)
                {
                    // InvCode is set here, because a failed load either returned or threw above.
                    // The message identifies the line, its barcode and its file header.
                    throw new Exception(LoadPack.StringFormat("Erreur lors du traitement de la ligne n°{0}, CB {1}, entête {2}", new object[] { InvCode.No_InvCode, InvCode.CodeBarres, InvCode.EnteteFichier.Libelle }),ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LoadPack.Translate("Erreur lors de la mise à jour d'un code barres d'inventaire"), ex);
            }
        }

        /// <summary>
        /// A created article is passed to AddDifferer under TagOperation.ArticleInv only when this
        /// instruction is local.
        /// </summary>
        private void AddArticle(Operation Operation, Instruction Inst)
        {
            if (TypeInstruction == TypeInstruction.Local)
            {
                AddDifferer(TagOperation.ArticleInv, Inst, "", false, 30);
            }
        }

    }
}
