/*
 * Writes a readable journal of a batch of stock movements to a ULog, reading the database through
 * ContexteMetier.SQLReader with SELECT statements only. EcritureJournal first reports on the
 * existing headers listed in No_MvtMagasins: cancelled quantities, open order remainders and
 * received surpluses for each header, then error models that matched no document. It then calls
 * EcritureJournalNegatif for models left with negative stock, and finally logs the internal orders
 * or transfers that were created. Each query streams its rows into a callback that builds a model
 * label with FormatString and ProcedureFormatage. A titreEcrit flag, reset before each section,
 * makes each heading appear once and only when its query returns at least one row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using logger;
using LoadResources;
using Npgsql;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using RepMetier;
using TemplateObjet.API;

namespace norteRo.Metier.Mouvement
{
	public partial class MetierMvt : CMetier, IOptionOArondi
	{
		/// <summary>
		/// Reports on existing headers only when No_MvtMagasins is not empty. Cde chooses the
		/// wording in that part and, further down, is the only gate for logging created documents
		/// and for filling NoMvtMagasins. NoMvtMagasins is appended to and never cleared.
		/// No_MvtMagasins is read as input only.
		/// </summary>
		private static void EcritureJournal(ContexteMetier ContexteMetier, Dictionary<string, MetierMvt> DicMetierMvt, ULog ulog, List<long> No_MvtMagasins, bool Negatif, bool Cde, Dictionary<string, MetierMvt.RefErreur> DicModeleErreur, List<long> NoMvtMagasins)
		{
			// The callbacks capture this local as a closure, so setting it inside a callback
			// changes this variable. Resetting it before each query lets the next section print
			// its own heading.
			bool titreEcrit = false;
			Dictionary<long, string> libellesCollection;
			// When the list is empty, this whole block is skipped, and that includes the
			// DicModeleErreur report. Negative stock reporting and creation logging still run
			// below.
			if (No_MvtMagasins.Count > 0)
			{
				// All headers are gathered into this list first. The per-header queries then run
				// afterwards, in the foreach loop.
				List<MetierMvt.EnteteInfo> listinfo = new List<MetierMvt.EnteteInfo>();
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("SELECT distinct co.libelle, mm.code_ent, mm.no_mvtmagasin  ");
				stringBuilder.Append("FROM mvtmagasin AS mm ");
				stringBuilder.Append("LEFT JOIN collection AS co USING(no_collection) ");
				// Only headers whose typeent is 32 or 128 are kept, so other numbers in the list
				// produce no lines. DISTINCT removes repeated rows that the collection join could
				// produce.
				stringBuilder.AppendFormat("WHERE mm.no_mvtmagasin IN({0}) and (mm.typeent = 32 or mm.typeent = 128)", StringSQL.GenerationIN(No_MvtMagasins));
				ContexteMetier.SQLReader(stringBuilder.ToString(), delegate(SQLReaderResult SqlDataResult)
				{
					// The column order libelle, code_ent, no_mvtmagasin matches the order of the
					// EnteteInfo constructor arguments.
					listinfo.Add(new MetierMvt.EnteteInfo(SqlDataResult.DataReader.GetString(0), SqlDataResult.DataReader.GetInt64(1), SqlDataResult.DataReader.GetInt64(2)));
				});
				foreach (MetierMvt.EnteteInfo enteteInfo in listinfo)
				{
					// Cde only changes the wording of the header line. The three queries that
					// follow are the same in both cases.
					if (Cde)
					{
						ulog.Info(LoadPack.StringFormat("Mise à jour de la commande interne {0} dans la collection {1}", new object[]
						{
							ProcedureFormatage.PCode(ContexteMetier.UserParams, null, new object[]
							{
								enteteInfo.Code_Ent
							}),
							enteteInfo.LibelleCollection
						}), Array.Empty<object>());
					}
					else
					{
						ulog.Info(LoadPack.StringFormat("Mise à jour du transfert {0} dans la collection {1}", new object[]
						{
							ProcedureFormatage.PCode(ContexteMetier.UserParams, null, new object[]
							{
								enteteInfo.Code_Ent
							}),
							enteteInfo.LibelleCollection
						}), Array.Empty<object>());
					}
					// The first section covers detail lines with a positive qt_a, and logs qt_a as
					// the cancelled quantity. For example, qt_a = 3 gives "… quantité annulée :
					// 3".
					StringBuilder stringBuilder2 = new StringBuilder();
					stringBuilder2.Append("SELECT m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, d.qt_a  ");
					stringBuilder2.Append("FROM mvtdet AS d ");
					stringBuilder2.Append("LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) ");
					stringBuilder2.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
					stringBuilder2.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
					stringBuilder2.Append("LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) ");
					stringBuilder2.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
					stringBuilder2.Append("LEFT JOIN niveau1 AS n1 ON(c.no_niveau1 = n1.no_niveau1) ");
					stringBuilder2.Append("LEFT JOIN niveau2 AS n2 ON(c.no_niveau2 = n2.no_niveau2) ");
					stringBuilder2.Append("LEFT JOIN niveau3 AS n3 ON(c.no_niveau3 = n3.no_niveau3) ");
					stringBuilder2.Append("LEFT JOIN niveau4 AS n4 ON(c.no_niveau4 = n4.no_niveau4) ");
					stringBuilder2.Append("LEFT JOIN libtaille AS lt ON(a.no_libtaille = lt.no_libtaille) ");
					// Restricts the query to the current header and repeats the typeent 32/128
					// filter on the joined mvtmagasin row.
					stringBuilder2.AppendFormat("WHERE mm.no_mvtmagasin = {0} AND d.qt_a > 0  and (mm.typeent = 32 or mm.typeent = 128)", enteteInfo.No_MvtMagasin);
					// Sorts by model and level labels, and sorts sizes by lt.ordre rather than by
					// their label, so sizes come out in their defined sequence.
					stringBuilder2.Append("ORDER BY m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.ordre");
					titreEcrit = false;
					ContexteMetier.SQLReader(stringBuilder2.ToString(), delegate(SQLReaderResult SqlDataResult)
					{
						if (!titreEcrit)
						{
							titreEcrit = true;
							ulog.Info(LoadPack.Translate("Modèle(s) annulé(s) dans le bon : "), Array.Empty<object>());
						}
						// The label is made of the model code in upper case, the four level labels
						// passed through StylePrenom, and the size in upper case, joined by
						// SansChaineVide. Column 6 supplies the quantity as an Int32.
						ulog.Warning(LoadPack.StringFormat("{0} quantité annulée : {1}", new object[]
						{
							FormatString.SansChaineVide(new string[]
							{
								SqlDataResult.DataReader.GetString(0).ToUpper(),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(1)),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(2)),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(3)),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(4)),
								SqlDataResult.DataReader.GetString(5).ToUpper()
							}),
							SqlDataResult.DataReader.GetInt32(6)
						}), Array.Empty<object>());
					});
					// The second section computes the remainder as qt_cde - qt_mvtcde - qt_a and
					// keeps only positive results. For example, 10 - 6 - 1 = 3 is logged. If
					// qt_mvtcde were 9, the result would be 0 and the line would be left out.
					stringBuilder2 = new StringBuilder();
					stringBuilder2.Append("SELECT m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, d.qt_cde - d.qt_mvtcde - qt_a ");
					stringBuilder2.Append("FROM mvtdet AS d ");
					stringBuilder2.Append("LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) ");
					stringBuilder2.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
					stringBuilder2.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
					stringBuilder2.Append("LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) ");
					stringBuilder2.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
					stringBuilder2.Append("LEFT JOIN niveau1 AS n1 ON(c.no_niveau1 = n1.no_niveau1) ");
					stringBuilder2.Append("LEFT JOIN niveau2 AS n2 ON(c.no_niveau2 = n2.no_niveau2) ");
					stringBuilder2.Append("LEFT JOIN niveau3 AS n3 ON(c.no_niveau3 = n3.no_niveau3) ");
					stringBuilder2.Append("LEFT JOIN niveau4 AS n4 ON(c.no_niveau4 = n4.no_niveau4) ");
					stringBuilder2.Append("LEFT JOIN libtaille AS lt ON(a.no_libtaille = lt.no_libtaille) ");
					stringBuilder2.AppendFormat("WHERE mm.no_mvtmagasin = {0} AND d.qt_cde - d.qt_mvtcde - qt_a > 0  and (mm.typeent = 32 or mm.typeent = 128)", enteteInfo.No_MvtMagasin);
					stringBuilder2.Append("ORDER BY m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.ordre");
					titreEcrit = false;
					ContexteMetier.SQLReader(stringBuilder2.ToString(), delegate(SQLReaderResult SqlDataResult)
					{
						if (!titreEcrit)
						{
							titreEcrit = true;
							ulog.Info(LoadPack.Translate("Modèle(s) en reliquat de commande : "), Array.Empty<object>());
						}
						ulog.Warning(LoadPack.StringFormat("{0} quantité en commande : {1}", new object[]
						{
							FormatString.SansChaineVide(new string[]
							{
								SqlDataResult.DataReader.GetString(0).ToUpper(),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(1)),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(2)),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(3)),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(4)),
								SqlDataResult.DataReader.GetString(5).ToUpper()
							}),
							SqlDataResult.DataReader.GetInt32(6)
						}), Array.Empty<object>());
					});
					// The third section is a UNION of two branches wrapped in parentheses, so that
					// the final ORDER BY sorts the combined result.
					stringBuilder2 = new StringBuilder();
					stringBuilder2.Append("(");
					// The first branch takes lines of this header where qt_mvt exceeds qt_mvtcde
					// and logs the difference. For example, 12 - 10 gives 2. The aliases and
					// lt.ordre are there so that the ORDER BY on the union can name these output
					// columns.
					stringBuilder2.Append("SELECT distinct m.code_modele, n1.libelle as niv1, n2.libelle as niv2, n3.libelle as niv3, n4.libelle as niv4, lt.libelle as taille, d.qt_mvt - d.qt_mvtcde, lt.ordre  ");
					stringBuilder2.Append("FROM mvtdet AS d ");
					stringBuilder2.Append("LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) ");
					stringBuilder2.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
					stringBuilder2.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
					stringBuilder2.Append("LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) ");
					stringBuilder2.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
					stringBuilder2.Append("LEFT JOIN niveau1 AS n1 ON(c.no_niveau1 = n1.no_niveau1) ");
					stringBuilder2.Append("LEFT JOIN niveau2 AS n2 ON(c.no_niveau2 = n2.no_niveau2) ");
					stringBuilder2.Append("LEFT JOIN niveau3 AS n3 ON(c.no_niveau3 = n3.no_niveau3) ");
					stringBuilder2.Append("LEFT JOIN niveau4 AS n4 ON(c.no_niveau4 = n4.no_niveau4) ");
					stringBuilder2.Append("LEFT JOIN libtaille AS lt ON(a.no_libtaille = lt.no_libtaille) ");
					stringBuilder2.AppendFormat("WHERE mm.no_mvtmagasin = {0} AND d.qt_mvt - d.qt_mvtcde > 0  and (mm.typeent = 32 or mm.typeent = 128)", enteteInfo.No_MvtMagasin);
					// UNION, unlike UNION ALL, drops rows that are identical across or within the
					// branches. Two lines with the same label and quantity therefore show up only
					// once.
					stringBuilder2.Append(" UNION ");
					// The second branch takes lines of headers linked through mvtmagasinlien whose
					// no_mvtmagasinref is this header, and logs their full qt_mvt.
					stringBuilder2.Append("SELECT m.code_modele, n1.libelle as niv1, n2.libelle as niv2, n3.libelle as niv3, n4.libelle as niv4, lt.libelle as taille, d.qt_mvt, lt.ordre ");
					stringBuilder2.Append("FROM mvtdet AS d ");
					stringBuilder2.Append("LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) ");
					stringBuilder2.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
					stringBuilder2.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
					stringBuilder2.Append("LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) ");
					stringBuilder2.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
					stringBuilder2.Append("LEFT JOIN niveau1 AS n1 ON(c.no_niveau1 = n1.no_niveau1) ");
					stringBuilder2.Append("LEFT JOIN niveau2 AS n2 ON(c.no_niveau2 = n2.no_niveau2) ");
					stringBuilder2.Append("LEFT JOIN niveau3 AS n3 ON(c.no_niveau3 = n3.no_niveau3) ");
					stringBuilder2.Append("LEFT JOIN niveau4 AS n4 ON(c.no_niveau4 = n4.no_niveau4) ");
					stringBuilder2.Append("LEFT JOIN libtaille AS lt ON(a.no_libtaille = lt.no_libtaille) ");
					stringBuilder2.Append("LEFT JOIN mvtmagasinlien AS mml ON(mml.no_mvtmagasinvers = mm.no_mvtmagasin) ");
					// The NOT IN subquery keeps only linked lines whose article no_libtaille
					// appears on no article of this header. It compares the size only, not the
					// article, so a size present on any model of this header removes the linked
					// line.
					stringBuilder2.AppendFormat("WHERE mml.no_mvtmagasinref = {0} AND d.qt_mvt > 0  and (mm.typeent = 32 or mm.typeent = 128) AND a.no_libtaille NOT IN( SELECT distinct a1.no_libtaille FROM mvtdet AS d1 LEFT JOIN mvtlig AS l1 ON (d1.no_mvtlig = l1.no_mvtlig) LEFT JOIN mvtmagasin AS mm1 ON(l1.no_mvtmagasin = mm1.no_mvtmagasin) LEFT JOIN article AS a1 ON(a1.no_article = d1.no_article) WHERE mm1.no_mvtmagasin = {0})", enteteInfo.No_MvtMagasin);
					stringBuilder2.Append(") ");
					stringBuilder2.Append("ORDER BY code_modele, niv1, niv2, niv3, niv4, ordre");
					titreEcrit = false;
					ContexteMetier.SQLReader(stringBuilder2.ToString(), delegate(SQLReaderResult SqlDataResult)
					{
						if (!titreEcrit)
						{
							titreEcrit = true;
							ulog.Info(LoadPack.Translate("Modèle(s) en surplus de réception dans le bon : "), Array.Empty<object>());
						}
						ulog.Warning(LoadPack.StringFormat("{0} quantité en plus : {1}", new object[]
						{
							FormatString.SansChaineVide(new string[]
							{
								SqlDataResult.DataReader.GetString(0).ToUpper(),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(1)),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(2)),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(3)),
								FormatString.StylePrenom(SqlDataResult.DataReader.GetString(4)),
								SqlDataResult.DataReader.GetString(5).ToUpper()
							}),
							SqlDataResult.DataReader.GetInt32(6)
						}), Array.Empty<object>());
					});
				}
				// titreEcrit is reset once here, before the loop. One heading therefore covers all
				// entries, not one heading per entry. Entries whose Qte is 0 are skipped.
				if (DicModeleErreur.Count > 0)
				{
					titreEcrit = false;
					using (Dictionary<string, MetierMvt.RefErreur>.ValueCollection.Enumerator enumerator2 = DicModeleErreur.Values.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							MetierMvt.RefErreur reqMagasin = enumerator2.Current;
							if (reqMagasin.Qte != 0)
							{
								StringBuilder stringBuilder3 = new StringBuilder();
								// Looks up labels from critcode using the entry's No_Critmod and
								// No_LibTaille. The two magasin joins use constant ids, so the
								// emitting and receiving store codes are attached to every row.
								// PostgreSQL requires lt.ordre in the select list because the
								// query uses DISTINCT together with ORDER BY on it.
								stringBuilder3.Append("SELECT distinct m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, me.code_magasin, mr.code_magasin, lt.ordre ");
								stringBuilder3.Append("FROM critcode AS cc ");
								stringBuilder3.Append("LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) ");
								stringBuilder3.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
								stringBuilder3.Append("LEFT JOIN niveau1 AS n1 ON(c.no_niveau1 = n1.no_niveau1) ");
								stringBuilder3.Append("LEFT JOIN niveau2 AS n2 ON(c.no_niveau2 = n2.no_niveau2) ");
								stringBuilder3.Append("LEFT JOIN niveau3 AS n3 ON(c.no_niveau3 = n3.no_niveau3) ");
								stringBuilder3.Append("LEFT JOIN niveau4 AS n4 ON(c.no_niveau4 = n4.no_niveau4) ");
								stringBuilder3.Append("LEFT JOIN libtaille AS lt ON(cc.no_libtaille = lt.no_libtaille) ");
								stringBuilder3.AppendFormat("LEFT JOIN magasin AS me ON(me.no_magasin = {0}) ", reqMagasin.No_MagasinE);
								stringBuilder3.AppendFormat("LEFT JOIN magasin AS mr ON(mr.no_magasin = {0}) ", reqMagasin.No_MagasinR);
								stringBuilder3.AppendFormat("WHERE cc.no_critmod = {0} AND cc.no_libtaille = {1} ", reqMagasin.No_Critmod, reqMagasin.No_LibTaille);
								stringBuilder3.Append("ORDER BY  m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.ordre");
								ContexteMetier.SQLReader(stringBuilder3.ToString(), delegate(SQLReaderResult SqlDataResult)
								{
									if (!titreEcrit)
									{
										titreEcrit = true;
										ulog.Info(LoadPack.Translate("Modèle(s) existant dans aucun bon  : "), Array.Empty<object>());
									}
									// The quantity comes from the RefErreur entry, not from the
									// database. Columns 6 and 7 fill the "Mag … -> Mag …" pair,
									// emitting store first and receiving store second.
									ulog.Warning(LoadPack.StringFormat("{0} quantité demandé : {1}, Mag {2} -> Mag {3}", new object[]
									{
										FormatString.SansChaineVide(new string[]
										{
											SqlDataResult.DataReader.GetString(0).ToUpper(),
											FormatString.StylePrenom(SqlDataResult.DataReader.GetString(1)),
											FormatString.StylePrenom(SqlDataResult.DataReader.GetString(2)),
											FormatString.StylePrenom(SqlDataResult.DataReader.GetString(3)),
											FormatString.StylePrenom(SqlDataResult.DataReader.GetString(4)),
											SqlDataResult.DataReader.GetString(5).ToUpper()
										}),
										reqMagasin.Qte,
										SqlDataResult.DataReader.GetString(6),
										SqlDataResult.DataReader.GetString(7)
									}), Array.Empty<object>());
								});
							}
						}
					}
				}
			}
			// This call runs whether or not No_MvtMagasins was empty. The method returns at once
			// when Negatif is false.
			MetierMvt.EcritureJournalNegatif(ContexteMetier, Negatif, DicMetierMvt, ulog);
			// Caches collection labels by no_collection, so each distinct collection is queried
			// only once across all movements.
			libellesCollection = new Dictionary<long, string>();
			foreach (MetierMvt metierMvt in DicMetierMvt.Values)
			{
				// When Cde is false, the loop body does nothing. No creation lines are logged and
				// NoMvtMagasins is left unchanged.
				if (Cde)
				{
					if (!libellesCollection.ContainsKey(metierMvt.GetMvtEntNoCollection()))
					{
						// The label is whatever the single-argument SQLReader overload returns,
						// converted with ToString.
						libellesCollection.Add(metierMvt.GetMvtEntNoCollection(), ContexteMetier.SQLReader(string.Format("SELECT libelle FROM collection WHERE no_collection = {0}", metierMvt.GetMvtEntNoCollection())).ToString());
					}
					// Types other than these three log nothing. Their movement numbers are still
					// added to NoMvtMagasins below.
					switch (metierMvt.GetMvtEntTypeEntConfiguration())
					{
					case MetierMvt.TypeRealMvt.CommandeInterne:
						foreach (long codeEnt in metierMvt.GetListCodeEnt())
						{
							ulog.Info(LoadPack.StringFormat("Création de la commande interne {0} dans la collection {1}", new object[]
							{
								ProcedureFormatage.PCode(ContexteMetier.UserParams, null, new object[]
								{
									codeEnt
								}),
								libellesCollection[metierMvt.GetMvtEntNoCollection()]
							}), Array.Empty<object>());
						}
						break;
					case MetierMvt.TypeRealMvt.EmissionStock:
					case MetierMvt.TypeRealMvt.ReceptionStock:
						foreach (long codeEnt in metierMvt.GetListCodeEnt())
						{
							ulog.Info(LoadPack.StringFormat("Création du transfert {0} dans la collection {1}", new object[]
							{
								ProcedureFormatage.PCode(ContexteMetier.UserParams, null, new object[]
								{
									codeEnt
								}),
								libellesCollection[metierMvt.GetMvtEntNoCollection()]
							}), Array.Empty<object>());
						}
						break;
					}
					// Appends the numbers returned for TypeRealMvt.Aucune to the caller's list.
					// The query expression only copies each element unchanged and does not filter.
					NoMvtMagasins.AddRange(from p in metierMvt.GetMvtMagasinsNoMvtMagasins(MetierMvt.TypeRealMvt.Aucune)
					select p);
				}
			}
		}

		/// <summary>
		/// Does nothing unless Negatif is true. For each movement of the five listed types, it
		/// lists the models on that movement's headers whose article stock is below zero. One
		/// heading is printed per movement, and only when that movement has such rows.
		/// </summary>
		private static void EcritureJournalNegatif(ContexteMetier ContexteMetier, bool Negatif, Dictionary<string, MetierMvt> DicMetierMvt, ULog ulog)
		{
			if (!Negatif)
			{
				return;
			}
			using (Dictionary<string, MetierMvt>.ValueCollection.Enumerator enumerator = DicMetierMvt.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MetierMvt metierMvt = enumerator.Current;
					MetierMvt.TypeRealMvt typeEntConfiguration = metierMvt.GetMvtEntTypeEntConfiguration();
					if (typeEntConfiguration == MetierMvt.TypeRealMvt.ReceptionFournisseur || typeEntConfiguration == MetierMvt.TypeRealMvt.AjustementStock || typeEntConfiguration == MetierMvt.TypeRealMvt.EmissionStock || typeEntConfiguration == MetierMvt.TypeRealMvt.ReceptionStock || typeEntConfiguration == MetierMvt.TypeRealMvt.VenteClient)
					{
						MetierMvt.TypeRealMvt typeReal = metierMvt.GetMvtEntTypeEntConfiguration();
						// ReceptionStock is replaced by EmissionStock before being used as the
						// typeent filter. Reception documents are therefore searched under the
						// emission type number, while the other four types use their own value.
						if (typeReal == MetierMvt.TypeRealMvt.ReceptionStock)
						{
							typeReal = MetierMvt.TypeRealMvt.EmissionStock;
						}
						StringBuilder stringBuilder = new StringBuilder();
						// Columns 6 to 12 hold stock, store code, size order, store name, city,
						// company name and collection label. lt.ordre is selected because DISTINCT
						// with ORDER BY needs it in the select list.
						stringBuilder.Append("SELECT distinct m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, a.stock, ma.code_magasin, lt.ordre, ma.nom, ma.ville, ma.t_nomsociete, co.libelle ");
						stringBuilder.Append("FROM mvtdet AS d ");
						stringBuilder.Append("LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) ");
						stringBuilder.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
						stringBuilder.Append("LEFT JOIN collection AS co USING(no_collection) ");
						stringBuilder.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
						// The store comes from the article row's no_magasin, so a model appears
						// once for each store where its stock is negative.
						stringBuilder.Append("LEFT JOIN magasin AS ma ON(a.no_magasin = ma.no_magasin) ");
						stringBuilder.Append("LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) ");
						stringBuilder.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
						stringBuilder.Append("LEFT JOIN niveau1 AS n1 ON(c.no_niveau1 = n1.no_niveau1) ");
						stringBuilder.Append("LEFT JOIN niveau2 AS n2 ON(c.no_niveau2 = n2.no_niveau2) ");
						stringBuilder.Append("LEFT JOIN niveau3 AS n3 ON(c.no_niveau3 = n3.no_niveau3) ");
						stringBuilder.Append("LEFT JOIN niveau4 AS n4 ON(c.no_niveau4 = n4.no_niveau4) ");
						stringBuilder.Append("LEFT JOIN libtaille AS lt ON(a.no_libtaille = lt.no_libtaille) ");
						// Keeps headers whose code_ent is in the movement's code list, whose
						// typeent equals the numeric value of typeReal, and whose maj equals 2. It
						// also requires negative stock and the movement's own collection.
						stringBuilder.AppendFormat("WHERE mm.code_ent IN({0}) AND mm.typeent = {1} AND mm.maj = {2} AND a.stock < 0 AND mm.no_collection = {3} ", new object[]
						{
							StringSQL.GenerationIN(metierMvt.GetListCodeEnt()),
							(int)typeReal,
							2,
							metierMvt.GetMvtEntNoCollection()
						});
						stringBuilder.Append("ORDER BY  m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.ordre");
						// Declared inside the loop, so each movement gets its own flag and, if it
						// has rows, its own heading.
						bool titreEcrit = false;
						ContexteMetier.SQLReader(stringBuilder.ToString(), delegate(SQLReaderResult SqlDataResult)
						{
							// The list of distinct formatted codes is rebuilt for every row. PCode
							// is called here with null user parameters, unlike the other calls in
							// this file.
							List<string> list = new List<string>();
							foreach (long codeEnt in metierMvt.GetListCodeEnt())
							{
								string item = ProcedureFormatage.PCode(null, null, new object[]
								{
									codeEnt
								});
								if (!list.Contains(item))
								{
									list.Add(item);
								}
							}
							if (!titreEcrit)
							{
								titreEcrit = true;
								// The heading joins the codes with GenerationIN and takes the
								// collection label from column 12 of the first row.
								ulog.Info(LoadPack.StringFormat("Modèles avec un stock négatif après le(s) mouvement(s) : {0} de la collection {1}", new object[]
								{
									StringSQL.GenerationIN(list),
									SqlDataResult.DataReader.GetString(12)
								}), Array.Empty<object>());
							}
							// The placeholders are out of order on purpose: {1} is the stock and
							// {2} is the store. The store is formatted by PMagasin from its code,
							// read as an Int32, plus its name, city and company name.
							ulog.Warning(LoadPack.StringFormat("{0} ,Magasin {2}, stock : {1}", new object[]
							{
								FormatString.SansChaineVide(new string[]
								{
									SqlDataResult.DataReader.GetString(0).ToUpper(),
									FormatString.StylePrenom(SqlDataResult.DataReader.GetString(1)),
									FormatString.StylePrenom(SqlDataResult.DataReader.GetString(2)),
									FormatString.StylePrenom(SqlDataResult.DataReader.GetString(3)),
									FormatString.StylePrenom(SqlDataResult.DataReader.GetString(4)),
									SqlDataResult.DataReader.GetString(5).ToUpper()
								}),
								SqlDataResult.DataReader.GetInt32(6),
								ProcedureFormatage.PMagasin(ContexteMetier.UserParams, null, new object[]
								{
									SqlDataResult.DataReader.GetInt32(7),
									SqlDataResult.DataReader.GetString(9),
									SqlDataResult.DataReader.GetString(10),
									SqlDataResult.DataReader.GetString(11)
								})
							}), Array.Empty<object>());
						});
					}
				}
			}
		}

		/// <summary>
		/// Public events of the class: the first two carry plain EventArgs, and EvChangedParametre
		/// carries a MetierMvt.EventArgData payload.
		/// </summary>
		public event EventHandler EvChangedModele;

		public event EventHandler EvReLoad;

		public event EventHandler<MetierMvt.EventArgData> EvChangedParametre;
	}
}
