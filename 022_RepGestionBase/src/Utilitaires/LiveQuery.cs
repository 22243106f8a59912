/*
 * Defines named SQL reports, each an enum member that carries a display description and a SQL
 * template, and runs them either remotely or on the local database. A LiveQuery holds the chosen
 * query and its string arguments and is serialized to XML. Query sends that XML in a LIVEQUERY
 * packet and parses the reply. ComputeLocally formats the template through FormatArgs, raises
 * planner limits on the pooled connection and gathers every row as strings into LiveResults.
 * ToString renders the description with the same arguments.
 */
using System.ComponentModel;
using System.Linq;
using logger;
using RepClient;
using TemplateObjet;
using NetworkLayer.Comm;
using System;
using System.Collections.Generic;
using RepGestionSQL;
using System.Data;
using System.Text.RegularExpressions;

namespace RepGestionBase.Utilitaires
{
	public class LiveQuery : SerializableXml<LiveQuery>
	{
		/// <summary>
		/// Holds the SQL template of a Queries member; its {n} placeholders are filled by
		/// string.Format with the values FormatArgs returns.
		/// </summary>
		public class SqlQueryAttribute : Attribute
		{
			public string SqlQuery;
			public SqlQueryAttribute(string Query)
			{
				SqlQuery = Query;
			}
		}

		/// <summary>
		/// In StockTailleMagasin, '{0}' and '{1}' are quoted, so FormatArgs doubles single quotes
		/// in those arguments. Unquoted placeholders in the other members must pass the
		/// literal-list check instead.
		/// </summary>
		public enum Queries
		{
			/// <summary>
			/// The first argument is the shop and the second argument is the article.
			/// </summary>
			[Description("Stock pour la taille {1} et le magasin {0}"), SqlQueryAttribute("SELECT * FROM article WHERE no_magasin = '{0}' AND no_article = '{1}'")]
			StockTailleMagasin,
			/// <summary>
			/// Purchase lines of the cards listed in {0}, which sits unquoted inside IN(...). The
			/// OR of every joined table's quarantaine, with COALESCE turning a missing join into 0,
			/// drops a line if any part is flagged: a magasin flag of 1 makes the OR 1 and excludes
			/// the row. The same OR is also selected, so it is always 0 in the results.
			/// </summary>
			[Description("Achats du membre {0}"), SqlQueryAttribute("SELECT " +
				"e.date_vte," +
				"dv.qt_vte," +
				"dv.pv, " +
				"m.t_symbole," +
				"dv.pvt, " +
				"m.t_symbole," +
				"lp.libelle," +
				"sf.code_rfs," +
				"sf.libelle," +
				"v.code_vendeur," +
				"v.nom," +
				"v.prenom," +
				"m.code_magasin, " +
				"m.nom," +
				"m.ville," +
				"m.t_nomsociete," +
				"lt.libelle," +
				"mo.code_modele, " +
				"n1.libelle, " +
				"n2.libelle, " +
				"n3.libelle, " +
				"n4.libelle," +
				"mo.libelle," +
				"co.libelle," +
				"mar.nom," +
				"e.caisse," +
				"COALESCE(l.n_debit, 0)," +
				"dv.code," +
				"mo.CodeRef, " +
				"co.CodeRef," +
				"n1.libelle," +
				"n2.libelle," +
				"n3.libelle," +
				"n4.libelle," +
				"dv.no_detvte," +
				"COALESCE(dv.quarantaine, 0) | COALESCE(v.quarantaine, 0) | COALESCE(e.quarantaine, 0) | COALESCE(m.quarantaine, 0) | COALESCE(co.quarantaine, 0) | COALESCE(n1.quarantaine, 0) | COALESCE(n2.quarantaine, 0) | COALESCE(n3.quarantaine, 0) | COALESCE(n4.quarantaine, 0) | COALESCE(a.quarantaine, 0) | COALESCE(sf.quarantaine, 0) | COALESCE(mo.quarantaine, 0) | COALESCE(mar.quarantaine, 0) | COALESCE(lt.quarantaine, 0)," +
				"dv.no_critmod " +
			"FROM detvte AS dv " +
			"LEFT JOIN vendeur AS v USING(no_vendeur) " +
			"LEFT JOIN ligvte AS l USING(no_ligvte) " +
			"LEFT JOIN entvte AS e USING(no_entvte) " +
			"LEFT JOIN magasin AS m ON(e.no_magasin = m.no_magasin) " +
			"FULL JOIN critmod as co USING(no_critmod) " +
			"LEFT JOIN niveau1 as n1 USING(no_niveau1) " +
			"LEFT JOIN niveau2 as n2 USING(no_niveau2) " +
			"LEFT JOIN niveau3 as n3 USING(no_niveau3) " +
			"LEFT JOIN niveau4 as n4 USING(no_niveau4) " +
			"FULL JOIN article AS a USING(no_article) " +
			"LEFT JOIN sous_famille AS sf USING(no_sous_famille) " +
			"LEFT JOIN modele AS mo USING(no_modele) " +
			"LEFT JOIN marque AS mar USING(no_marque) " +
			"LEFT JOIN libtaille as lt ON(a.no_libtaille = lt.no_libtaille)  " +
			"FULL JOIN  libelleproduit as lp USING(no_libelleproduit) " +
			"WHERE (l.no_carte IN({0})) AND (( COALESCE(dv.quarantaine, 0) | COALESCE(v.quarantaine, 0) | COALESCE(e.quarantaine, 0) | COALESCE(m.quarantaine, 0) | COALESCE(co.quarantaine, 0) | COALESCE(n1.quarantaine, 0) | COALESCE(n2.quarantaine, 0) | COALESCE(n3.quarantaine, 0) | COALESCE(n4.quarantaine, 0) | COALESCE(a.quarantaine, 0) | COALESCE(sf.quarantaine, 0) | COALESCE(mo.quarantaine, 0) | COALESCE(mar.quarantaine, 0) | COALESCE(lt.quarantaine, 0) ) = 0) "+
			"GROUP BY e.date_vte,dv.qt_vte,dv.pv, m.t_symbole,dv.pvt, m.t_symbole,lp.libelle,sf.code_rfs,sf.libelle,v.code_vendeur,v.nom,v.prenom,m.code_magasin, m.nom,m.ville,m.t_nomsociete,lt.libelle,mo.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle,mo.libelle,co.libelle,mar.nom,e.caisse,COALESCE(l.n_debit, 0),dv.code,mo.CodeRef, co.CodeRef,dv.no_detvte, COALESCE(dv.quarantaine, 0) | COALESCE(v.quarantaine, 0) | COALESCE(e.quarantaine, 0) | COALESCE(m.quarantaine, 0) | COALESCE(co.quarantaine, 0) | COALESCE(n1.quarantaine, 0) | COALESCE(n2.quarantaine, 0) | COALESCE(n3.quarantaine, 0) | COALESCE(n4.quarantaine, 0) | COALESCE(a.quarantaine, 0) | COALESCE(sf.quarantaine, 0) | COALESCE(mo.quarantaine, 0) | COALESCE(mar.quarantaine, 0) | COALESCE(lt.quarantaine, 0),dv.no_critmod"),]
			AchatsMembre,
			/// <summary>
			/// Payment rows of the cards in {0}, filtered the same way on the quarantaine of
			/// modreg, reglement, entvte and magasin. The bon's barcode is fetched by subselect, or
			/// '' when the payment has no bon.
			/// </summary>
			[Description("Comptes du membre {0}"), SqlQueryAttribute("SELECT " +
				"e.date_vte," +
				"r.type_reg," +
				"r.libelle," +
				"mod.rg, " +
				"mag.t_symbole," +
				"mag.code_magasin, " +
				"mag.nom," +
				"mag.ville," +
				"mag.t_nomsociete," +
				"CASE WHEN mod.no_bon is null THEN '' ELSE (SELECT cod.code FROM bon AS b LEFT JOIN code AS cod ON (b.no_code = cod.no_code) WHERE b.no_bon = mod.no_bon) END," +
				"mod.date_dif," +
				"e.caisse," +
				"COALESCE(l.n_debit, 0)," +
				"mod.no_modreg," +
				"COALESCE(mod.quarantaine, 0) | COALESCE(r.quarantaine, 0) | COALESCE(e.quarantaine, 0) | COALESCE(mag.quarantaine, 0) " +
				"FROM modreg AS mod " +
				"LEFT JOIN reglement AS r USING(no_reglement) " +
				"LEFT JOIN ligvte AS l USING(no_ligvte) " +
				"LEFT JOIN entvte AS e USING(no_entvte) " +
				"LEFT JOIN magasin AS mag USING(no_magasin) " +
				"WHERE (l.no_carte IN({0})) AND (( COALESCE(mod.quarantaine, 0) | COALESCE(r.quarantaine, 0) | COALESCE(e.quarantaine, 0) | COALESCE(mag.quarantaine, 0) ) = 0)")]
			ComptesMembre,
			/// <summary>
			/// Same columns, joins and filter as AchatsMembre; only the description differs, and
			/// {0} is again an unquoted card list.
			/// </summary>
			[Description("Achats de la famille client avec le chef {0}"), SqlQueryAttribute("SELECT " +
				"e.date_vte," +
				"dv.qt_vte," +
				"dv.pv, " +
				"m.t_symbole," +
				"dv.pvt, " +
				"m.t_symbole," +
				"lp.libelle," +
				"sf.code_rfs," +
				"sf.libelle," +
				"v.code_vendeur," +
				"v.nom," +
				"v.prenom," +
				"m.code_magasin, " +
				"m.nom," +
				"m.ville," +
				"m.t_nomsociete," +
				"lt.libelle," +
				"mo.code_modele, " +
				"n1.libelle, " +
				"n2.libelle, " +
				"n3.libelle, " +
				"n4.libelle," +
				"mo.libelle," +
				"co.libelle," +
				"mar.nom," +
				"e.caisse," +
				"COALESCE(l.n_debit, 0)," +
				"dv.code," +
				"mo.CodeRef, " +
				"co.CodeRef," +
				"n1.libelle," +
				"n2.libelle," +
				"n3.libelle," +
				"n4.libelle, " +
				"dv.no_detvte," +
				"COALESCE(dv.quarantaine, 0) | COALESCE(v.quarantaine, 0) | COALESCE(e.quarantaine, 0) | COALESCE(m.quarantaine, 0) | COALESCE(co.quarantaine, 0) | COALESCE(n1.quarantaine, 0) | COALESCE(n2.quarantaine, 0) | COALESCE(n3.quarantaine, 0) | COALESCE(n4.quarantaine, 0) | COALESCE(a.quarantaine, 0) | COALESCE(sf.quarantaine, 0) | COALESCE(mo.quarantaine, 0) | COALESCE(mar.quarantaine, 0) | COALESCE(lt.quarantaine, 0)," +
				"dv.no_critmod " +
			"FROM detvte AS dv " +
			"LEFT JOIN vendeur AS v USING(no_vendeur) " +
			"LEFT JOIN ligvte AS l USING(no_ligvte) " +
			"LEFT JOIN entvte AS e USING(no_entvte) " +
			"LEFT JOIN magasin AS m ON(e.no_magasin = m.no_magasin) " +
			"FULL JOIN critmod as co USING(no_critmod) " +
			"LEFT JOIN niveau1 as n1 USING(no_niveau1) " +
			"LEFT JOIN niveau2 as n2 USING(no_niveau2) " +
			"LEFT JOIN niveau3 as n3 USING(no_niveau3) " +
			"LEFT JOIN niveau4 as n4 USING(no_niveau4) " +
			"FULL JOIN article AS a USING(no_article) " +
			"LEFT JOIN sous_famille AS sf USING(no_sous_famille) " +
			"LEFT JOIN modele AS mo USING(no_modele) " +
			"LEFT JOIN marque AS mar USING(no_marque) " +
			"LEFT JOIN libtaille as lt ON(a.no_libtaille = lt.no_libtaille)  " +
			"FULL JOIN  libelleproduit as lp USING(no_libelleproduit) " +
			"WHERE (l.no_carte IN({0})) AND (( COALESCE(dv.quarantaine, 0) | COALESCE(v.quarantaine, 0) | COALESCE(e.quarantaine, 0) | COALESCE(m.quarantaine, 0) | COALESCE(co.quarantaine, 0) | COALESCE(n1.quarantaine, 0) | COALESCE(n2.quarantaine, 0) | COALESCE(n3.quarantaine, 0) | COALESCE(n4.quarantaine, 0) | COALESCE(a.quarantaine, 0) | COALESCE(sf.quarantaine, 0) | COALESCE(mo.quarantaine, 0) | COALESCE(mar.quarantaine, 0) | COALESCE(lt.quarantaine, 0) ) = 0) "+
			"GROUP BY e.date_vte,dv.qt_vte,dv.pv, m.t_symbole,dv.pvt, m.t_symbole,lp.libelle,sf.code_rfs,sf.libelle,v.code_vendeur,v.nom,v.prenom,m.code_magasin, m.nom,m.ville,m.t_nomsociete,lt.libelle,mo.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle,mo.libelle,co.libelle,mar.nom,e.caisse,COALESCE(l.n_debit, 0),dv.code,mo.CodeRef, co.CodeRef,dv.no_detvte, COALESCE(dv.quarantaine, 0) | COALESCE(v.quarantaine, 0) | COALESCE(e.quarantaine, 0) | COALESCE(m.quarantaine, 0) | COALESCE(co.quarantaine, 0) | COALESCE(n1.quarantaine, 0) | COALESCE(n2.quarantaine, 0) | COALESCE(n3.quarantaine, 0) | COALESCE(n4.quarantaine, 0) | COALESCE(a.quarantaine, 0) | COALESCE(sf.quarantaine, 0) | COALESCE(mo.quarantaine, 0) | COALESCE(mar.quarantaine, 0) | COALESCE(lt.quarantaine, 0),dv.no_critmod"),]
			AchatsFamilleClient,
			/// <summary>
			/// Same SQL as ComptesMembre under another description.
			/// </summary>
			[Description("Comptes de la famille client avec le chef {0}"), SqlQueryAttribute("SELECT " +
				"e.date_vte," +
				"r.type_reg," +
				"r.libelle," +
				"mod.rg, " +
				"mag.t_symbole," +
				"mag.code_magasin, " +
				"mag.nom," +
				"mag.ville," +
				"mag.t_nomsociete," +
				"CASE WHEN mod.no_bon is null THEN '' ELSE (SELECT cod.code FROM bon AS b LEFT JOIN code AS cod ON (b.no_code = cod.no_code) WHERE b.no_bon = mod.no_bon) END," +
				"mod.date_dif," +
				"e.caisse," +
				"COALESCE(l.n_debit, 0)," +
				"mod.no_modreg," +
				"COALESCE(mod.quarantaine, 0) | COALESCE(r.quarantaine, 0) | COALESCE(e.quarantaine, 0) | COALESCE(mag.quarantaine, 0) " +
				"FROM modreg AS mod " +
				"LEFT JOIN reglement AS r USING(no_reglement) " +
				"LEFT JOIN ligvte AS l USING(no_ligvte) " +
				"LEFT JOIN entvte AS e USING(no_entvte) " +
				"LEFT JOIN magasin AS mag USING(no_magasin) " +
				"WHERE (l.no_carte IN({0})) AND (( COALESCE(mod.quarantaine, 0) | COALESCE(r.quarantaine, 0) | COALESCE(e.quarantaine, 0) | COALESCE(mag.quarantaine, 0) ) = 0)")]
			ComptesFamilleClient,
			/// <summary>
			/// For critmod {0}, within the shops listed in {1}, returns one row per shop and size.
			/// Each row gives available stock as stock minus qrev, and the earliest delivery date
			/// among lines of unquarantined orders that still have quantity left after deliveries
			/// and cancellations. Both placeholders are unquoted.
			/// </summary>
			[Description("Stock et commandes du critmod {0}"), SqlQueryAttribute("SELECT m.code_magasin, m.nom, m.ville, m.t_nomsociete, a.stock -a.qrev as stock, a.cde, (SELECT MIN(l.date_liv) FROM detcde AS d LEFT JOIN ligcde AS l ON(d.no_ligcde = l.no_ligcde) LEFT JOIN entcde AS e ON (l.no_entcde = e.no_entcde) WHERE d.no_article = a.no_article AND e.quarantaine = 0 AND (d.qt_cde - d.qt_liv - d.qt_ann) > 0) AS date1er, a.qvt, lt.libelle, lt.no_libtaille, m.no_magasin, lt.ordre FROM article AS a LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) LEFT JOIN magasin AS m ON(a.no_magasin= m.no_magasin) WHERE a.no_critmod = {0} AND m.quarantaine = 0 and a.no_magasin IN({1}) GROUP BY a.stock, a.cde, lt.ordre, lt.libelle, lt.no_libtaille, a.no_magasin, m.code_magasin, m.nom, m.ville, m.t_nomsociete, m.no_magasin,  a.no_article ORDER BY m.code_magasin, lt.ordre"), ]
			StockCdeCritMod,
		}

		/// <summary>
		/// Args[i] fills placeholder {i} of the template.
		/// </summary>
		public Queries TypeRequete;
		public string[] Args;

		public LiveQuery()
		{
		}
		public LiveQuery(Queries TypeRequete, params string[] Args)
		{
			this.TypeRequete = TypeRequete;
			this.Args = Args;
		}
		/// <summary>
		/// True when the replicator is a TLR or shop filtering is off in the remote configuration;
		/// false only when neither holds. The query type is not consulted.
		/// </summary>
		public bool IsInformationOn(ReplicationDaemon Replicateur)
		{
			if(Replicateur.IsTLR)
				return true;

			if(! Replicateur.Config.RemoteConfiguration.RepFiltreMagasin)
				return true;

			return false;
		}

		/// <summary>
		/// One string[] per result row, in the SELECT's column order. Stays null when
		/// ComputeLocally fails before the rows are read.
		/// </summary>
		public class LiveResults : SerializableXml<LiveResults>
		{
			public List<string[]> lignes;
		}

		/// <summary>
		/// Sends this query's XML as a LIVEQUERY packet and deserializes the reply's StrErr text as
		/// LiveResults.
		/// </summary>
		public LiveResults Query(ProgressTraitment LiveTraitment, RepStream Replicateur)
		{
			return SerializableXml<LiveResults>.LoadFromXML(Replicateur.Send(LiveTraitment, VNWPacket.BuildQuery("LIVEQUERY", ToXml())).StrErr);
		}

		/// <summary>
		/// Exceptions inside are caught, unwrapped one level and logged with the query's
		/// description. The LiveResults is then returned with whatever lignes holds, or null if the
		/// rows were never reached.
		/// </summary>
		public LiveResults ComputeLocally(ProgressTraitment ComputeTraitment, RepEnvironment RepEnv)
		{
			LiveResults resultats = new LiveResults();

			try {
				// A member without SqlQueryAttribute raises NotSupportedException, which the catch
				// below logs.
				SqlQueryAttribute attr = (SqlQueryAttribute)EnumDescription.ReturnAttribute(typeof(SqlQueryAttribute), TypeRequete);
				if(attr == null) 
					throw new NotSupportedException();

				string sql = attr.SqlQuery.ToLower();

				//on récupère le nombre de jointure maximale
				int join_count = 0;
				// Splitting on join and (select counts joins and subselects; that count plus 2
				// becomes both collapse limits, with 8 as the floor. Example: ComptesMembre has 4
				// joins and 1 subselect, giving 6 pieces plus 1 = 7, so 8 is used. AchatsMembre's
				// 15 joins give 17.
				foreach(var par in sql.Split(new[] {"union"}, StringSplitOptions.None)) {
					join_count = Math.Max(join_count, attr.SqlQuery.ToLower().Split(new[] {"join", "(select"}, StringSplitOptions.None).Length+1);
				}

				//on exécute la requette
				SQLDirectReader reader = new SQLDirectReader(RepEnv.Daemon.SqlPool, new SQLQuery(0, string.Format("SET geqo_threshold = {0}", 12)),
					new SQLQuery(1, string.Format("SET join_collapse_limit = {0}", Math.Max(8, join_count))),
					new SQLQuery(2, string.Format("SET from_collapse_limit = {0}", Math.Max(8,join_count))),
					new SQLQuery(3, string.Format(attr.SqlQuery, FormatArgs(attr.SqlQuery, Args))));

		
				reader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult) {
					// Rows are kept only for UID 3, the formatted template. UIDs 0 to 2 are the
					// SET statements for geqo_threshold, join_collapse_limit and
					// from_collapse_limit.
					if(SqlDataResult.Query.UID == 3) {
						resultats.lignes = new List<string[]>();
						while(SqlDataResult.DataReader.Read()) {
							// Checked per row so that a cancellation can stop a long read.
							Reader.CancelCheck();

							string[] resultat = new string[SqlDataResult.DataReader.FieldCount];

							for(int i = 0; i < SqlDataResult.DataReader.FieldCount; ++i) {
								object res = SqlDataResult.DataReader.GetValue(i);
								// NULL and DBNull become an empty string. Other values go through
								// Convert.ToString, and appending to the fresh null slot just
								// yields that text.
								if(res == null || res is DBNull) {
									resultat[i] = resultat[i] ?? "";
								}
								else {
									resultat[i] += Convert.ToString(res);
								}
							}

							resultats.lignes.Add(resultat);
						}
					}
				};

				// Lets the pool's RestaureOptimisation act on the connection these statements
				// used.
				reader.RawTraitement += delegate(SQLDirectReader Reader) {
					RepEnv.Daemon.SqlPool.RestaureOptimisation(Reader.SQLConnection);
				};

				reader.Execute(ComputeTraitment);
			}
			catch (Exception exv) {
				if(exv.InnerException != null) exv = exv.InnerException;
				ComputeTraitment.Logs.Error(exv, "Erreur durant l'éxécution de la live query '{0}'", EnumDescription.ReturnDescription(TypeRequete));
			}

			return resultats;
		}

		/// <summary>
		/// Matches a whole argument that is a comma-separated list of single-quoted strings (with
		/// inner quotes doubled) or of optionally negative decimal numbers, with free whitespace.
		/// Example: 12, -3.5, 'a''b' matches; 12 abc does not.
		/// </summary>
		private static readonly Regex ListeLitteraux = new Regex(@"^\s*(?:'(?:[^']|'')*'|-?\d+(?:\.\d+)?)(?:\s*,\s*(?:'(?:[^']|'')*'|-?\d+(?:\.\d+)?))*\s*\z");

		/// <summary>
		/// Maps each argument to the value placed at {i}, and a null argument becomes empty. If the
		/// template has '{i}', single quotes are doubled, so l'été becomes l''été; the quoted check
		/// wins when both forms appear. Otherwise, an argument used bare must match ListeLitteraux
		/// or an ArgumentException is thrown. Arguments the template never references pass
		/// unchanged. Returns null when args is null.
		/// </summary>
		private static object[] FormatArgs(string sqlQuery, string[] args)
		{
			if(args == null)
				return null;

			object[] valeurs = new object[args.Length];
			for(int i = 0; i < args.Length; ++i) {
				string arg = args[i] ?? "";
				if(sqlQuery.Contains("'{" + i + "}'"))
					valeurs[i] = arg.Replace("'", "''");
				else if(!sqlQuery.Contains("{" + i + "}") || ListeLitteraux.IsMatch(arg))
					valeurs[i] = arg;
				else
					throw new ArgumentException(string.Format("Argument {0} invalide pour la live query", i));
			}
			return valeurs;
		}

		/// <summary>
		/// The string[] is passed as the params object[] itself, so Args[0] fills {0}. Example:
		/// StockTailleMagasin with M1 and A7 reads Stock pour la taille A7 et le magasin M1.
		/// </summary>
		public override string ToString()
		{
			return string.Format(EnumDescription.ReturnDescription(TypeRequete), Args);
		}
	}
}
