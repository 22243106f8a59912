/*
 * Replication instructions that write their changes through the Operation's shared SQL connection.
 * InstPlantAchat adds a movement's per-size quantities and purchase prices to the detplan rows of
 * each open purchase plan whose collection, period, detail level and filter match it; the list of
 * open plans, their collections and the collection periods are loaded once and cached on
 * _EspaceOperation, and the _Plan flag marks them as loaded. InstGeneralResync empties rep_sync
 * and can queue one request per active replicator. InstMajArticle replaces or appends article
 * columns, InstCommande runs a caller-supplied SQL template, and InstGencod reconciles a code row
 * with its critcode link. Each _WriteSql starts with _InitEnvironement, most then call
 * _ChangeNumeroKey, and all end by switching TypeInstruction to Update.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Data;
using logger;
using LoadResources;
using RepCommon;

namespace RepGestionBase
{
	namespace Replication
	{
		/// <summary>
		/// Class pour la mise a jour des plans d'achat.
		/// </summary>
		public class InstPlantAchat : InstructionIU
		{
			/// <summary>
			/// Set once the size numbers of _NTailles have been mapped to local numbers, so later
			/// size-detailed plans in the same call, or any later call on this instance, reuse
			/// No_LibTailleMapp without looking them up again.
			/// </summary>
			private bool _MappTaille = false;

			private TypeMouvement _TMvt;
			/// <summary>Type de mouvement transmis au plan.</summary>
			public TypeMouvement TMvt
			{
				get { return this._TMvt; }
				set { this._TMvt = value; }
			}

			/// <summary>
			/// The constructors replace this list with the caller's list, and _WriteSql sums or
			/// writes every entry; with the parameterless constructor it stays empty, so the totals
			/// written are zero.
			/// </summary>
			private List<NiveauTaille> _NTailles = new List<NiveauTaille>();
			/// <summary>Quantités et prix d'achat par taille.</summary>
			public List<NiveauTaille> NTailles
			{
				get { return this._NTailles; }
			}

			/// <summary>Défaut</summary>
			public InstPlantAchat() : base() { }
			/// <summary>Permet construire un instance.</summary>
			/// <param name="Field">Contenant la liste des champs.</param>
			/// <param name="NTaille">Quantités et prix d'achat par taille.</param>
			/// <param name="TMvt">Type de mouvement.</param>
			public InstPlantAchat(Field[] Field, List<NiveauTaille> NTaille, TypeMouvement TMvt) : base("entplan", Field)
			{
				// The base receives the table name "entplan" even though the rows changed are in
				// detplan; this name is what the NoReturn is recorded under.
				this._NTailles = NTaille;
				this._TMvt = TMvt;
			}
			/// <summary>Permet construire un instance.</summary>
			/// <param name="Fields">Contenant la liste des champs.</param>
			/// <param name="NTaille">Quantités et prix d'achat par taille.</param>
			/// <param name="TMvt">Type de mouvement.</param>
			public InstPlantAchat(Fields Fields, List<NiveauTaille> NTaille, TypeMouvement TMvt) : base("entplan", Fields)
			{
				this._NTailles = NTaille;
				this._TMvt = TMvt;
			}

			protected internal override string _SqlQuery()
			{
				// Every statement of this instruction is built and run inside _WriteSql, so there
				// is no single query text to return.
				return "";
			}

			protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
			{
				_InitEnvironement(Operation);
				// The NoReturn is created here but only added to NoReturns at the very end, so an
				// early return or an exception leaves nothing recorded.
				NoReturn NoReturn = new NoReturn(this, this.Table);
				_ChangeNumeroKey();

				// A single filter object is built with an empty XML filter; each plan's stored
				// filtrexml is assigned to it in turn, and its SQLFilter then yields that plan's
				// WHERE fragment.
				Filters.FilterComponent Filtre = new Filters.UserFilterComponent(
					new RepGestionSQL.SqlDirectConnection(Operation._Environment.Daemon.SqlPool, Operation._SqlConnection),
					Operation._Environment.UserParams, "");
				// The aliases m, c and a given here are the same ones the article query below
				// uses, so the converted filter fragments fit into that query.
				Filtre.FilterQuery("FROM modele AS m, critmod AS c, article AS a");
				IDbCommand Command = _Operation._SqlConnection.CreateCommand();

				/* --- Lecture du classement de l'article */
				if (TypeInstruction == TypeInstruction.Insert)
				{
					// On insert, this reads the article's level, category, brand, sub-family,
					// family and department numbers from its critmod and adds them to the fields,
					// so the matching Condition built below can compare them.
					string SQL = string.Format("SELECT c.no_niveau1, c.no_niveau2, c.no_niveau3, c.no_niveau4, m.no_categorie1, m.no_categorie2, m.no_categorie3, m.no_categorie4, m.no_marque, m.no_sous_famille, f.no_famille, f.no_rayon FROM critmod AS c " +
											   "LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) " +
											   "LEFT JOIN sous_famille AS sf ON(sf.no_sous_famille = m.no_sous_famille) " +
											   "LEFT JOIN famille AS f ON(f.no_famille = sf.no_famille) " +
											   "WHERE c.no_critmod = '{0}'", _Fields.ValeurChamp("no_critmod"));
					Command.CommandText = SQL;
					IDataReader reader = null;
					try
					{
						reader = new DataVega(Command.ExecuteReader());
						// When no critmod row matches, the method returns before recording a
						// NoReturn and before switching to Update; the finally block still closes
						// the reader.
						if (!reader.Read()) return;
						_Fields.Add(new Field("no_niveau1", reader.GetString(0)));
						_Fields.Add(new Field("no_niveau2", reader.GetString(1)));
						_Fields.Add(new Field("no_niveau3", reader.GetString(2)));
						_Fields.Add(new Field("no_niveau4", reader.GetString(3)));
						_Fields.Add(new Field("no_categorie1", reader.GetString(4)));
						_Fields.Add(new Field("no_categorie2", reader.GetString(5)));
						_Fields.Add(new Field("no_categorie3", reader.GetString(6)));
						_Fields.Add(new Field("no_categorie4", reader.GetString(7)));
						_Fields.Add(new Field("no_marque", reader.GetString(8)));
						_Fields.Add(new Field("no_sous_famille", reader.GetString(9)));
						_Fields.Add(new Field("no_famille", reader.GetString(10)));
						_Fields.Add(new Field("no_rayon", reader.GetString(11)));
					}
					catch (Exception e)
					{
						// Any failure while reading, including a column conversion, is rethrown as
						// UEG_Exception with the translated label.
						throw new UEG_Exception(e, 0x1000062, LoadPack.Translate("Lecture des plans"));
					}
					finally
					{
						if (reader != null) reader.Close();
						reader = null;
					}
				}

				/* --- Chargement des plans en cours */
				if (!_Operation._EspaceOperation._Plan)
				{
					// The lists live on the operation space and are shared by every InstPlantAchat
					// of the same operation; they are filled only while _Plan is false.
					if (_Operation._EspaceOperation._InfoPlans == null) _Operation._EspaceOperation._InfoPlans = new List<_InfoPlan>();
					if (_Operation._EspaceOperation._ListCollection == null) _Operation._EspaceOperation._ListCollection = new List<string>();

					// Only plans with maj = 2 and quarantaine = 0 are loaded.
					string SQL = "SELECT no_entplan, filtrexml, niveaudetail, no_collection FROM entplan WHERE maj = 2 AND quarantaine = 0";
					Command.CommandText = SQL;
					IDataReader reader = null;
					try
					{
						reader = new DataVega(Command.ExecuteReader());
						while (reader.Read())
						{
							_InfoPlan InfoPlan = new _InfoPlan();
							InfoPlan.No_EntPlan = reader.GetString(0);
							// The order matters: XMLFilter must be set before SQLFilter is read,
							// because the same Filtre object converts each row's filter in turn.
							Filtre.XMLFilter = reader.GetString(1);
							InfoPlan.SQLFiltrer = Filtre.SQLFilter;
							InfoPlan.NiveauDetail = (ElementDeSaisie)reader.GetInt32(2);
							InfoPlan.No_Collection = reader.GetString(3);
							_Operation._EspaceOperation._InfoPlans.Add(InfoPlan);
							// Each collection is kept once, because this list feeds the IN list of
							// the period query.
							if (_Operation._EspaceOperation._ListCollection.IndexOf(InfoPlan.No_Collection) < 0)
								_Operation._EspaceOperation._ListCollection.Add(InfoPlan.No_Collection);
						}
					}
					catch (Exception e)
					{
						throw new UEG_Exception(e, 0x1000062, LoadPack.Translate("Lecture des plans"));
					}
					finally
					{
						if (reader != null) reader.Close();
						reader = null;
					}
				}

				// With no open plans, only _Plan is set (else branch), so later instructions of
				// the operation neither repeat the plan query nor write anything.
				if (_Operation._EspaceOperation._InfoPlans.Count > 0)
				{
					// Child instructions are written only when at least one open plan exists, and
					// before this instruction's own plan updates.
					if (Instructions.Count > 0) foreach (Instruction Instruction in Instructions) Instruction._WriteSql(Operation, Version, NoReturns);

					if (Operation._EspaceOperation._DicCollection == null) Operation._EspaceOperation._DicCollection = new Dictionary<string, DateTime[]>();

					/* --- Lecture des périodes des collections */
					if (!_Operation._EspaceOperation._Plan)
					{
						// A collection's period runs from its date_debut up to the earliest
						// date_debut of any collection that starts later, so consecutive
						// collections do not overlap; starts on days 10 and 40 give the first one
						// the range [10, 40).
						string SQL = string.Format("SELECT DISTINCT c.no_collection, c.date_debut, (SELECT MIN(c1.date_debut) FROM collection AS c1 WHERE c1.date_debut > c.date_debut) " +
												   "FROM collection AS c WHERE no_collection IN({0})", StringSQL.GenerationIN(_Operation._EspaceOperation._ListCollection));
						Command.CommandText = SQL;
						IDataReader reader = null;
						try
						{
							reader = new DataVega(Command.ExecuteReader());
							while (reader.Read())
							{
								// The key is no_collection and the value is [start, end), as the
								// period test below reads it.
								_Operation._EspaceOperation._DicCollection.Add(reader.GetString(0), new DateTime[] { reader.GetDateTime(1), reader.GetDateTime(2) });
							}
						}
						catch (Exception e)
						{
							throw new UEG_Exception(e, 0x1000062, LoadPack.Translate("Lecture des plans"));
						}
						finally
						{
							if (reader != null) reader.Close();
							reader = null;
						}
					}

					// The flag is set only after the plans and periods are cached, so these reads
					// run once per operation space.
					_Operation._EspaceOperation._Plan = true;

					foreach (_InfoPlan InfoPlan in _Operation._EspaceOperation._InfoPlans)
					{
						// Only plans for the movement's own collection are considered, and a
						// collection whose period was not read is skipped.
						if (InfoPlan.No_Collection != this.Fields.ValeurChamp("no_collection")) continue;
						if (!_Operation._EspaceOperation._DicCollection.ContainsKey(InfoPlan.No_Collection)) continue;
						/* --- Un transfert n'est pris en compte que si le plan est détaillé par magasin */
						if (_TMvt == TypeMouvement.Tra && ((int)InfoPlan.NiveauDetail & 4) != 4) continue;

						/* --- Le mouvement doit être dans la période de la collection */
						if (_TMvt != TypeMouvement.Cde)
						{
							DateTime Date = StringSQL.FromSQLDateTime(this.Fields.ValeurChamp("date"));
							DateTime[] Periode = _Operation._EspaceOperation._DicCollection[InfoPlan.No_Collection];
							// The start is inclusive and the end exclusive; with a period of [10,
							// 40), a movement on day 40 falls outside it and belongs to the next
							// collection.
							if (Date < Periode[0] || Date >= Periode[1]) continue;
						}

						// An article matches only if its store and all twelve classification
						// values equal the movement's values; the plan's own filter is added to
						// this in the article query.
						string Condition = string.Format("a.no_magasin = '{0}' AND m.no_marque = '{1}' AND m.no_sous_famille = '{2}' AND m.no_categorie1 = '{3}' AND m.no_categorie2 = '{4}' AND m.no_categorie3 = '{5}' AND m.no_categorie4 = '{6}' AND c.no_niveau1 = '{7}' AND c.no_niveau2 = '{8}' AND c.no_niveau3 = '{9}' AND c.no_niveau4 = '{10}' AND f.no_famille = '{11}' AND f.no_rayon = '{12}'",
							this.Fields.ValeurChamp("no_magasin"), this.Fields.ValeurChamp("no_marque"), this.Fields.ValeurChamp("no_sous_famille"),
							this.Fields.ValeurChamp("no_categorie1"), this.Fields.ValeurChamp("no_categorie2"), this.Fields.ValeurChamp("no_categorie3"), this.Fields.ValeurChamp("no_categorie4"),
							this.Fields.ValeurChamp("no_niveau1"), this.Fields.ValeurChamp("no_niveau2"), this.Fields.ValeurChamp("no_niveau3"), this.Fields.ValeurChamp("no_niveau4"),
							this.Fields.ValeurChamp("no_famille"), this.Fields.ValeurChamp("no_rayon"));

						string SQL_Article = "";
						// Only PostgreSQL connections get an article query; any other connection
						// type throws TypeBaseNonSupporter. LIMIT 1 because the query only tests
						// whether such an article exists.
						if (Operation._SqlConnection is Npgsql.NpgsqlConnection)
						{
							SQL_Article = string.Format("SELECT no_article FROM article AS a " +
														"LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) " +
														"LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) " +
														"LEFT JOIN sous_famille AS sf ON(sf.no_sous_famille = m.no_sous_famille) " +
														"LEFT JOIN famille AS f ON(f.no_famille = sf.no_famille) " +
														"WHERE {1} AND {0} LIMIT 1", InfoPlan.SQLFiltrer, Condition);
						}
						else
						{
							throw new RepGestionSQL.TypeBaseNonSupporter();
						}

						Command.CommandText = SQL_Article;
						object Result = Command.ExecuteScalar();
						// A plan is skipped when no article satisfies both the Condition and the
						// plan's filter.
						if (Result == null || Result == DBNull.Value) continue;

						// Where starts with the plan key and gains one equality per detail bit set
						// in NiveauDetail, with the column name from TagNInterne.Return and the
						// value from the movement's fields; bit 8192 is excluded because sizes are
						// matched per row in _Enregistrement.
						string Where = string.Format("no_entplan = '{0}'", InfoPlan.No_EntPlan);
						foreach (ElementDeSaisie Element in Enum.GetValues(typeof(ElementDeSaisie)))
						{
							// Element != 0 skips the zero enum value, which would otherwise pass
							// the bit test for every plan.
							if (Element != 0 && (InfoPlan.NiveauDetail & Element) != 0 && (int)Element != 8192)
							{
								string Champ = TagNInterne.Return(InfoPlan.NiveauDetail & Element);
								Where += string.Format(" AND {0} = '{1}'", Champ, this.Fields.ValeurChamp(Champ));
							}
						}

						/* --- Plan non détaillé par taille : cumul de toutes les tailles */
						if (((int)InfoPlan.NiveauDetail & 8192) == 0)
						{
							// All sizes are added into one row; for example, sizes (2, 10.00) and
							// (3, 15.00) give Qte 5 and PA 25.00. Total keeps an empty
							// No_LibTaille, so _Enregistrement adds no size condition for it.
							int Qte = 0;
							decimal PA = 0;
							foreach (NiveauTaille NTaille in _NTailles)
							{
								Qte += NTaille.Qte;
								PA += NTaille.PA;
							}
							NiveauTaille Total = new NiveauTaille();
							Total.PA = PA;
							Total.Qte = Qte;
							List<NiveauTaille> Totaux = new List<NiveauTaille>();
							Totaux.Add(Total);
							_Enregistrement(Totaux, Where, InfoPlan);
						}
						else
						{
							if (!_MappTaille)
							{
								foreach (NiveauTaille NTaille in _NTailles)
									NTaille.No_LibTailleMapp = _ReturnRNoInterne("no_libtaille", NTaille.No_LibTaille, "libtaille", null);
								_MappTaille = true;
							}
							_Enregistrement(_NTailles, Where, InfoPlan);
						}
					}
				}
				else
				{
					_Operation._EspaceOperation._Plan = true;
				}

				// After the switch to Update, a second _WriteSql on this instance does not read
				// the classification again.
				TypeInstruction = TypeInstruction.Update;
				NoReturns.Add(NoReturn);
			}

			/// <summary>
			/// Adds each size row's quantity and price to one detplan row: the order columns for
			/// Cde, the in-progress columns for other movements. More than one matching row throws;
			/// when none matches, a new detplan row is inserted with the same key columns.
			/// </summary>
			private void _Enregistrement(List<NiveauTaille> Liste, string Condition, _InfoPlan InfoPlan)
			{
				// Numbers returned by the detplan inserts are collected in this local list and are
				// not passed back to the caller's NoReturns.
				NoReturns NoReturns = new NoReturns();
				string Where = "";
				foreach (NiveauTaille NTaille in Liste)
				{
					// A row with an empty No_LibTaille, such as the summed Total, matches without
					// a size column; otherwise the mapped size number is matched.
					if (NTaille.No_LibTaille != "") Where = Condition + string.Format(" AND no_libtaille = '{0}'", NTaille.No_LibTailleMapp);
					else Where = Condition;

					IDbCommand Command = _Operation._SqlConnection.CreateCommand();
					string SQL = "";
					if (_TMvt == TypeMouvement.Cde)
					{
						SQL = string.Format("UPDATE detplan SET qterestcde = qterestcde + {0}, parestcde = parestcde + {1} WHERE {2}",
											NTaille.Qte, StringSQL.FormatSQLDecimal(NTaille.PA), Where);
					}
					else
					{
						SQL = string.Format("UPDATE detplan SET qteencours = qteencours + {0}, paencours = paencours + {1} WHERE {2}",
											NTaille.Qte, StringSQL.FormatSQLDecimal(NTaille.PA), Where);
					}
					Command.CommandText = SQL;
					int Result = Command.ExecuteNonQuery();
					// An update that hits more than one detplan row throws UEG_Exception with the
					// translated label.
					if (Result > 1) throw new UEG_Exception(0x1000062, LoadPack.Translate("Ecriture de plan multiple"));

					/* --- Aucune ligne de plan existante, la créer */
					if (Result == 0)
					{
						// The new row receives the same plan key, detail columns and size as the
						// Where clause, so a later movement finds it by UPDATE instead of
						// inserting again.
						Fields FieldsPlan = new Fields();
						FieldsPlan.Add(new Field("no_entplan", InfoPlan.No_EntPlan));
						foreach (ElementDeSaisie Element in Enum.GetValues(typeof(ElementDeSaisie)))
						{
							if (Element != 0 && (InfoPlan.NiveauDetail & Element) != 0 && (int)Element != 8192)
							{
								string Champ = TagNInterne.Return(InfoPlan.NiveauDetail & Element);
								FieldsPlan.Add(new Field(Champ, this.Fields.ValeurChamp(Champ)));
							}
						}
						if (NTaille.No_LibTaille != "") FieldsPlan.Add(new Field("no_libtaille", NTaille.No_LibTailleMapp));

						Field Qte = null;
						Field PA = null;
						if (_TMvt == TypeMouvement.Cde)
						{
							Qte = new Field("qterestcde", NTaille.Qte);
							PA = new Field("parestcde", NTaille.PA);
						}
						else
						{
							Qte = new Field("qteencours", NTaille.Qte);
							PA = new Field("paencours", NTaille.PA);
						}
						FieldsPlan.Add(Qte);
						FieldsPlan.Add(PA);

						// A new replicator id is assigned and the insert is written at version 1,
						// then kept among this instruction's child instructions.
						InstructionInsert Insert = new InstructionInsert("detplan", FieldsPlan.ToArray());
						Insert.NewIdReplicateur();
						Insert._WriteSql(_Operation, 1, NoReturns);
						FieldsPlan.Remove(Qte);
						FieldsPlan.Remove(PA);
						this.Instructions.Add(Insert);
					}
				}
			}

			/// <summary>Indique si le type de mouvement est pris en compte par les plans.</summary>
			/// <param name="Type">Le type de mouvement.</param>
			public static bool GetTypeMvt(TypeMvt Type)
			{
				// Values of 256 and above and the values 128, 131, 132 and 137 are excluded;
				// SqlTypeMvt states the same exclusions in SQL, so both must be changed together.
				int Valeur = (int)Type;
				if (Valeur >= 256 || Valeur == 132 || Valeur == 128 || Valeur == 131 || Valeur == 137) return false;
				return true;
			}

			/// <summary>Condition SQL des types de mouvement pris en compte par les plans.</summary>
			/// <param name="Alias">Alias de la table des mouvements.</param>
			public static string SqlTypeMvt(string Alias)
			{
				// With Alias "m" this gives "m.flag_type < 256 AND m.flag_type <> 132 AND …",
				// applying the same exclusions as GetTypeMvt.
				return string.Format("{0}.flag_type < {1} AND {0}.flag_type <> {2} AND {0}.flag_type <> {3} AND {0}.flag_type <> {4} AND {0}.flag_type <> {5}",
									 Alias, 256, 132, 128, 131, 137);
			}

			/// <summary>
			/// One cached open plan: its key, the SQL converted from its XML filter, its detail
			/// bits and its collection.
			/// </summary>
			internal class _InfoPlan
			{
				public ElementDeSaisie NiveauDetail;
				public string No_EntPlan = "";
				public string SQLFiltrer = "";
				public string No_Collection = "";
			}

			/// <summary>Quantité et prix d'achat d'une taille.</summary>
			public class NiveauTaille
			{
				/// <summary>
				/// No_LibTaille holds the size as received, and No_LibTailleMapp the local number
				/// filled in when the first size-detailed plan is reached.
				/// </summary>
				public int Qte;
				public decimal PA;
				public string No_LibTaille = "";
				public string No_LibTailleMapp = "";
			}

			/// <summary>Type de mouvement.</summary>
			public enum TypeMouvement : int
			{
				/// <summary>
				/// Cde writes the order columns and skips the period test; Tra is also restricted
				/// to plans with bit 4 set; Mvt only passes the period test.
				/// </summary>
				Cde = 0,
				Mvt = 1,
				Tra = 2,
			}
		}

		/// <summary>
		/// Class pour demander une resynchronisation générale des réplicateurs.
		/// </summary>
		public class InstGeneralResync : InstructionInsert
		{
			/// <summary>True pour demander la synchronisation de tous les réplicateurs actifs.</summary>
			[System.ComponentModel.DefaultValue(false)]
			public bool DoSync;

			/// <summary>Défaut</summary>
			public InstGeneralResync()
			{
				this._Table = "rep_sync";
			}
			/// <summary>Permet construire un instance.</summary>
			/// <param name="DoSync">True pour demander la synchronisation de tous les réplicateurs actifs.</param>
			public InstGeneralResync(bool DoSync) : this()
			{
				this.DoSync = DoSync;
			}

			protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
			{
				_InitEnvironement(Operation);
				NoReturn NoReturn = new NoReturn(this, this.Table);

				IDbCommand Command = _Operation._SqlConnection.CreateCommand();
				// All pending rep_sync rows are deleted first, even when DoSync is false, in which
				// case the instruction only clears pending requests.
				Command.CommandText = "DELETE FROM rep_sync";
				Command.ExecuteNonQuery();

				if (DoSync)
				{
					List<string> Replicateurs = new List<string>();
					IDbCommand _Cmd = _Operation._SqlConnection.CreateCommand();
					// All replicator numbers are read into a list, and the reader is closed before
					// the inserts run on the same connection.
					_Cmd.CommandText = "SELECT no_rep_replicateur FROM rep_replicateur AS r WHERE r.quarantaine = 0";
					IDataReader reader = new DataVega(_Cmd.ExecuteReader());
					try
					{
						while (reader.Read()) Replicateurs.Add(reader.GetString(0));
					}
					finally
					{
						reader.Close();
					}

					foreach (string No_Replicateur in Replicateurs)
					{
						IDbCommand _Cmd_1 = _Operation._SqlConnection.CreateCommand();
						// date_request and date_modif get the same UTC time, and state is "0", the
						// value of default(RepSyncStates); each row gets its own CalNoInterne
						// number.
						_Cmd_1.CommandText = string.Format("INSERT INTO rep_sync (no_rep_replicateur, date_request, date_modif, state, no_rep_sync) VALUES ('{0}', '{1}', '{1}', '{2}', '{3}')",
							No_Replicateur, StringSQL.FormatSQLDate(DateTime.Now.ToUniversalTime()),
							Convert.ToString(Convert.ToInt32(default(RepSyncStates))), CalNoInterne());
						_Cmd_1.ExecuteNonQuery();
					}
				}

				TypeInstruction = TypeInstruction.Update;
				NoReturns.Add(NoReturn);
			}
		}

		/// <summary>
		/// Class pour le mise a jour d'un article.
		/// </summary>
        [Obsolete()]
        public class InstMajArticle : InstructionIU
		{
			private bool _Fixe = false;
			/// <summary>True si le nouveau contenue du champs doit remplacer l'ancienne, false si le nouveau contenue s'ajoute au contenue existant.</summary>
			[XmlAttribute("Fixe"), System.ComponentModel.DefaultValue(false)]
			public bool Fixe
			{
				get { return this._Fixe; }
				set { this._Fixe = value; }
			}

			/// <summary>Permet construire un instance.</summary>
			public InstMajArticle():base() { }
			/// <summary>Permet construire un instance.</summary>
			/// <param name="No_Interne">Le numero interne de l'article a mettre a jour.</param>
			/// <param name="Fixe">True si le nouveau contenue du champs doit remplacer l'ancienne, false si le nouveau contenue s'ajoute au contenue existant.</param>
			/// <param name="Field">Contenant la liste des champs a mettre à jour et de leur valeur respective.</param>
			public InstMajArticle(string No_Interne, bool Fixe, Field[] Field) :
				base("article", new Field[] { new Field("no_article", No_Interne) })
			{
				// Fields starts with the no_article key, and the given fields are appended after
				// it.
				this.Fields.Add(Field);
				this._Fixe = Fixe;
			}

			protected internal override string _SqlQuery()
			{
				// Each field other than no_article becomes "col = 'v'" when Fixe is true, or "col
				// = col + 'v'" otherwise. Example: Fixe false and stock = 5 give "UPDATE article
				// SET  stock = stock + '5' WHERE no_article = 'A1'". Substring(2) removes the
				// leading " ," of the first item; with no field other than the key, a
				// UEG_Exception is thrown instead.
				string SQL = "UPDATE article SET {0} WHERE no_article = '{1}'";
				string champs = "";

				foreach (Field champ in this.Fields)
				{
					if (champ.Champ == "no_article") continue;
					if (this._Fixe)
					{
						champs += string.Format(" , {0} = '{1}'", champ.Champ, champ.Value);
					}
					else
					{
						champs += string.Format(" , {0} = {0} + '{1}'", champ.Champ, champ.Value);
					}
				}
				if (champs.Length > 0)
				{
					champs = champs.Substring(2);
				}
				else
				{
					throw new UEG_Exception(0x1000059);
				}

				return string.Format(SQL, champs, this.Fields.ValeurChamp("no_article"));
			}
			
			protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
			{
				_InitEnvironement(Operation);
				NoReturn NoReturn = new NoReturn(this, this.Table);
				// _ChangeNumeroKey runs before the query is built, so the WHERE clause uses
				// no_article as it stands after that call.
				_ChangeNumeroKey();
				string SQL = _SqlQuery();

				IDbCommand Command = _Operation._SqlConnection.CreateCommand();
                // _SqlQuery either returns a non-empty statement or throws, so this branch is
                // always taken.
                if (SQL.Length > 0)
                {
                    Command.CommandText = SQL;
                    try
                    {
                        int Result = Command.ExecuteNonQuery();
                        // If no row is updated, a UEG_Exception is raised; the catch below also
                        // catches it and, like any database error, rethrows it wrapped with the
                        // SQL text.
                        if (Result < 1) throw new UEG_Exception(0x1000045, "");
                    }
                    catch (Exception e)
                    {
                        throw new UEG_Exception(e, 0x1000033, SQL);
                    }
                }
				
				TypeInstruction = TypeInstruction.Update;

				NoReturns.Add(NoReturn);
			}
		}

        /// <summary>
        /// Class pour l'exécution d'une instruction quelquonque exprimé en SQL.
        /// </summary>
        public class InstCommande : InstructionIU
        {
            /// <summary>
            /// Format template whose {0} receives the value of the internal-key field named by
            /// ChampInterne.
            /// </summary>
            private string _CommandeSQL = "";
            [XmlAttribute("ComSQL")]
            public string CommandeSQL
            {
                get { return _CommandeSQL; }
                set { _CommandeSQL = value; }
            }

            private string _No_Interne = "";
            [XmlAttribute("No")]
            public string No_Interne
            {
                get { return _No_Interne; }
                set { _No_Interne = value; }
            }

            /// <summary>Défaut</summary>
            public InstCommande() : base() { }
            public InstCommande(string Table, string CommandeSQL)
            {
                // The table is set directly, and the fields stay empty until _WriteSql adds the
                // internal key.
                this._Table = Table;
                this._CommandeSQL = CommandeSQL;
            }
            public InstCommande(string Table, string CommandeSQL, string No_Interne)
                : this(Table, CommandeSQL)
            {
                this._No_Interne = No_Interne;
            }

            protected internal override string _SqlQuery()
            {
                return string.Format(this.CommandeSQL, this.Fields.ValeurChamp(this.ChampInterne()));
            }

            protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
            {
                _InitEnvironement(Operation);
                NoReturn NoReturn = new NoReturn(this, this.Table);
                
				// A given No_Interne is added as the internal-key field before _ChangeNumeroKey,
				// so the number goes through key conversion and then fills {0} of the template.
				if (this._No_Interne != "") this.Fields.Add(new Field(this.ChampInterne(), this._No_Interne));

                _ChangeNumeroKey();
                _Execute();

				TypeInstruction = TypeInstruction.Update;
				// Unlike InstPlantAchat, child instructions are written after this instruction's
				// own command and after the switch to Update.
				if (Instructions.Count > 0) foreach (Instruction Instruction in Instructions) Instruction._WriteSql(Operation, Version, NoReturns);
				NoReturns.Add(NoReturn);
            }
        }

        /// <summary>
        /// Class pour gérer le code barre
        /// </summary>
        [Obsolete()]
        public class InstGencod : InstructionInsert
		{
			private string _No_CritMod = "";
			/// <summary>Permet de transmettre le numéro interne de modèle-article a l'insctruction crritcode</summary>
			[XmlAttribute("No_CritMod")]
			public string No_CritMod
			{
				get { return this._No_CritMod; }
				set { this._No_CritMod = value; }
			}

			private string _No_LibTaille = "";
			/// <summary>Permet de transmettre le numéro interne de la Taille a l'insctruction crritcode</summary>
			[XmlAttribute("No_LibTaille")]
			public string No_LibTaille
			{
				get { return this._No_LibTaille; }
				set { this._No_LibTaille = value; }
			}

            public InstGencod() : base() { }
			public InstGencod(Field[] fields, string No_CritMod, string No_LibTaille) : base("code", fields)
			{
				this._No_CritMod = No_CritMod;
				this._No_LibTaille = No_LibTaille;
			}
			public InstGencod(Fields fields, string No_CritMod, string No_LibTaille) : base("code", fields)
			{
				this._No_CritMod = No_CritMod;
				this._No_LibTaille = No_LibTaille;
			}

            protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
            {
				_InitEnvironement(Operation);
				NoReturn NoReturn = new NoReturn(this, this._Table);
                
				this._ChangeNumeroKey();

				string No_CodeInterne = _Fields.ValeurChamp("no_code");
				// The marker "%nil%" is treated the same as having no internal code number.
				if (No_CodeInterne == "%nil%") No_CodeInterne = "";
				/* --- L'instruction en interne de l'instruction critcode peut contenire l'instruction code */
				if (_Instructions.Count > 0 && _Instructions[0].Table == "critcode")
				{
					// When the first child instruction is a critcode link, its critmod and size
					// replace the properties, and a known code number is pushed into it so that
					// the link points to that code.
					_No_CritMod = ((InstInsLien)_Instructions[0]).Fields.ValeurChamp("no_critmod");
					_No_LibTaille = ((InstInsLien)_Instructions[0]).Fields.ValeurChamp("no_libtaille");
					if (No_CodeInterne != "") ((InstInsLien)_Instructions[0]).Fields.Add(new Field("no_code", No_CodeInterne));
				}

				// Both numbers are converted to local numbers before they are compared with the
				// database values below.
				_No_CritMod = this._ReturnRNoInterne("no_critmod", this._No_CritMod, "critmod", null);
				_No_LibTaille = this._ReturnRNoInterne("no_libtaille", this._No_LibTaille, "libtaille", null);

				TTypeDeCode _TTypeDeCode = (TTypeDeCode)Convert.ToInt32(_Fields.ValeurChamp("type"));
				// Spaces and leading zeros are removed: " 00123 " gives "123", and "000" gives "",
				// which leads to the create or delete branches.
				string ClearCode = _Fields.ValeurChamp("code").Trim().TrimStart('0');

				/* --- On verifie que le code envoyé est correct */
				if (ClearCode != "")
				{
				    /* --- Contrôle recupération du lien critcode */
				    String SQL = string.Format("SELECT cc.no_critmod, cc.no_libtaille, c.no_code FROM code AS c " +
				                               "LEFT JOIN critcode AS cc ON (cc.no_code = c.no_code) " +
				                               "WHERE c.code = '{0}' AND c.type = '{1}'", ClearCode, (int)_TTypeDeCode); 

					// Collects each existing code row with this trimmed code and type, together
					// with the critmod and size it is linked to.
					List<_ControlCrit> modif = new List<_ControlCrit>();
					IDbCommand _Cmd = _Operation._SqlConnection.CreateCommand();
				    _Cmd.CommandText = SQL;
                    IDataReader reader = null;
					try
					{
                        reader = new DataVega(_Cmd.ExecuteReader());
                        while (reader.Read())
                        {
                            _ControlCrit _ControlCrit = new _ControlCrit();
                            _ControlCrit.No_CritMod = reader.GetString(0);
                            _ControlCrit.No_LibTaille = reader.GetString(1);
                            _ControlCrit.No_Code = reader.GetString(2);
                            modif.Add(_ControlCrit);
                        }
					}
					finally
					{
                        if (reader != null) reader.Close();
                        reader = null;
					}

                    /* --- Aucune entrée n'existe dans la table des codes pour cet article */
				    if (modif.Count == 0)
				    {
				        // The code text is unknown in the database, so the sent code number is
				        // updated or a new code is inserted.
				        _InsertToUpdate(No_CodeInterne, ClearCode, NoReturns, Version);
				    }
                    /* --- Une seule entrée */
				    else if (modif.Count == 1)
				    {
                        // When the code number differs but the link is the same, none of the
                        // branches below runs and nothing is written.
                        _ControlCrit _ControlCrit = modif[0];
                        /* --- Si le code envoyé correspond à celui déja présent dans la base de données et
                         * Si le lien critcode est similaire à celui qui est présent dans la base de donnée, ne pas modifier l'entrée */
                        if (_ControlCrit.No_Code == No_CodeInterne && _ControlCrit.No_CritMod == _No_CritMod && _ControlCrit.No_LibTaille == _No_LibTaille)
                        {
                        }
                        /* --- Si le code envoyé existe dans la base de données */
                        else if (_ControlCrit.No_Code == No_CodeInterne)
                        {
                            string SQL_1;
                            int NbMaj = 0;
                            try
                            {
                                // Errors are ignored here; if no link row was updated, an insert
                                // of the link is tried next, and its errors are ignored too.
                                SQL_1 = string.Format("UPDATE critcode SET no_critmod = '{1}', no_libtaille = '{2}' WHERE no_code = '{0}'",
                                                       No_CodeInterne, _No_CritMod, _No_LibTaille);
                                _Cmd.CommandText = SQL_1;
                                NbMaj = _Cmd.ExecuteNonQuery();
                            }
                            catch { }
                            /* --- Tenter aussi un insert */
                            if (NbMaj < 1)
                            try
                            {
                                SQL_1 = string.Format("INSERT INTO critcode (no_critmod, no_libtaille, no_code) VALUES ('{1}', '{2}', '{0}')",
                                                       No_CodeInterne, _No_CritMod, _No_LibTaille);
                                _Cmd.CommandText = SQL_1;
                                _Cmd.ExecuteNonQuery();
                            }
                            catch { }
                        }
                        /* --- Sinon le lien crit code ne corresond pas à l'entré existente dans la base de donnée, supperimer l'entrée
                         * present dans la base de donnée */
                        else if (_ControlCrit.No_CritMod != _No_CritMod || _ControlCrit.No_LibTaille != _No_LibTaille)
                        {
                            // The existing code is linked to another article or size, so that code
                            // row is deleted and the sent code is written through _InsertToUpdate.
                            string SQL_1 = string.Format("DELETE FROM code WHERE no_code = '{0}'", _ControlCrit.No_Code);
                            _Cmd.CommandText = SQL_1;
                            _Cmd.ExecuteNonQuery();

                            _InsertToUpdate(No_CodeInterne, ClearCode, NoReturns, Version);
                        }
				    }
                    /* --- Plusieur entrée appartiennent a cet articles */
				    else
                    {
                        // Stays true unless some existing row already has the sent link; rows with
                        // a different link are deleted, and when none matched, a new link and code
                        // are inserted.
                        bool _DontExist = true;
                        foreach (_ControlCrit _ControlCrit in modif)
                        {
                            /* --- Si le lien crit code ne corresond pas à l'entré existente dans la base de donnée, supperimer l'entrée
                            * present dans la base de donnée */
                            if (_ControlCrit.No_CritMod != _No_CritMod || _ControlCrit.No_LibTaille != _No_LibTaille)
                            {
                                string SQL_1 = string.Format("DELETE FROM code WHERE no_code = '{0}'", _ControlCrit.No_Code);
                                _Cmd.CommandText = SQL_1;
                                _Cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                _DontExist = false;
                            }
                        }

                        if (_DontExist)
                        {
                            _LienCritCode();
                            base._WriteSql(Operation, Version, NoReturns);
                        }
				    }
				}
                /* --- Créer une clef automatique */
				else if (No_CodeInterne == "")
				{
                    // No code text and no code number: a link is prepared and the code is
                    // inserted, with the AutoCodeBarres pattern as the key generator when no
                    // automatic calculation is set.
                    _LienCritCode();
					/* --- Si aucun code existe et qu'aucun n'est envoyé a l'instrauction, Créer une clef perso */
					if (AutoCalCuls.Count == 0)
					{
						AutoCalCuls.AddRange(new AutoCalCul[] { new AutoCodeBarres("20<id>______<key>",
									new TTypeDeCode[] { TTypeDeCode.CodeBarre, TTypeDeCode.Texte }) });
					}

					base._WriteSql(Operation, Version, NoReturns);
				}
                /* --- Supperimme le code */
                else
                {
					// A code number was sent without any code text, so that code row is deleted.
					string SQL = string.Format("DELETE FROM code WHERE no_code = '{0}'", No_CodeInterne);
					IDbCommand Command = _Operation._SqlConnection.CreateCommand();
                    Command.CommandText = SQL;
                    Command.ExecuteNonQuery();
                }

                // Once in Update, _LienCritCode no longer creates a link, because it acts only
                // while the instruction is still an Insert.
                TypeInstruction = TypeInstruction.Update;
            }

			class _ControlCrit
			{
				public string No_CritMod = "";
				public string No_LibTaille = "";
				public string No_Code = "";
			}

			/// <summary>
			/// Queues a critcode link with an empty no_code and a new replicator id, only while the
			/// instruction is still an Insert and has no child instructions, so a link is never
			/// queued twice.
			/// </summary>
			private void _LienCritCode()
			{
				/* --- Crit code */
				if (TypeInstruction == TypeInstruction.Insert && _Instructions.Count == 0)
				{
					Fields _Fields = new Fields();
					_Fields.Add(new Field("no_critmod", _No_CritMod));
					_Fields.Add(new Field("no_libtaille", _No_LibTaille));
					_Fields.Add(new Field("no_code", ""));
					InstInsLien InstInsLien = new InstInsLien("critcode", _Fields);
					InstInsLien.NewIdReplicateur();
					this.Instructions.Add(InstInsLien);
				}
			}

			/// <summary>
			/// If no_code is empty or no row has that number, the link is prepared and the code is
			/// inserted through the base; otherwise that row's code text is updated, for example
			/// "C1" found gives UPDATE code SET code = '123'.
			/// </summary>
			private void _InsertToUpdate(string no_code,string code, NoReturns NoReturns, double Version)
			{
				int Qte = 0;
				if (no_code != "")
				{
					string SQL = String.Format("SELECT count(*) FROM code WHERE no_code = '{0}'", no_code);
					IDbCommand _Cmd = _Operation._SqlConnection.CreateCommand();
				    _Cmd.CommandText = SQL;
					Qte = Convert.ToInt32(_Cmd.ExecuteScalar());
				}

				if (Qte == 0)
				{
					_LienCritCode();
					base._WriteSql(_Operation, Version, NoReturns);
					return;
				}
				
				string SQL_1 = string.Format("UPDATE code SET code = '{1}' WHERE no_code = '{0}'", no_code, code);
				IDbCommand _Cmd_1 = _Operation._SqlConnection.CreateCommand();
			    _Cmd_1.CommandText = SQL_1;
				_Cmd_1.ExecuteNonQuery();
			}
        }
	}
}
