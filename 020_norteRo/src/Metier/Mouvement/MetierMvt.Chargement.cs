/*
 * Loads the stores, currencies and model data that a movement document works on, and builds the
 * SQL instructions for barcode transfer headers and their code lines. LoadMagasins must run first:
 * it fills the store dictionary that GetMagasinFiltre and the store getters index into, then
 * builds the emitting and receiving store sets. The _LoadPartiel overrides, reached through
 * LoadCritMod, LoadModele and LoadMvtLig, clear the previous buffers. They then read one model
 * with its criteria and articles, and merge the saved movement lines and details under the
 * existing mvtmagasin rows. Most public entry points take MutexRead, so a load and a clear never
 * interleave.
 */
using norteRo.Metier.BaseSetup;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Filters;
using norteRo.Utilitaire;

namespace norteRo.Metier.Mouvement
{
	public partial class MetierMvt : CMetier, IOptionOArondi
	{
		/// <summary>
		/// Builds one InfoMagasin per non-quarantined store, keyed by no_magasin. Column indexes
		/// follow the SELECT order: 0-4 are the display values, 5 no_magasin, 6 currency, 7 symbol,
		/// 8 depot, 9-13 the store parameters and 14 enpvht.
		/// </summary>
		private static Dictionary<Int64, InfoMagasin> GetNomMagasin(ContexteMetier Contexte)
		{
			var dicnommagasins = new Dictionary<Int64, InfoMagasin>();
			var SQLstring = new StringBuilder();
			SQLstring.Append("SELECT m.ordermagasin, m.code_magasin, m.nom, m.ville, m.t_nomsociete, m.no_magasin, m.no_monnaies, m.t_symbole, m.code_depot ");
			SQLstring.Append(", (select params_value FROM params_magasin WHERE params_key = 'optionscoeflocal' AND params_magasin.no_magasin = m.no_magasin) ");
			SQLstring.Append(", (select params_value FROM params_magasin WHERE params_key = 'optionscoefdepot' AND params_magasin.no_magasin = m.no_magasin) ");
			SQLstring.Append(", (select params_value FROM params_magasin WHERE params_key = 'optionscoefmagasin' AND params_magasin.no_magasin = m.no_magasin) ");
			SQLstring.Append(", (select params_value FROM params_magasin WHERE params_key = 'optionspolitiqueprixcessionvtelocal' AND params_magasin.no_magasin = m.no_magasin) ");
			SQLstring.Append(", (select params_value FROM params_magasin WHERE params_key = 'optionspolitiqueprixcessionvtemagasin' AND params_magasin.no_magasin = m.no_magasin), m.enpvht ");
			SQLstring.Append("FROM magasin AS m ");
			SQLstring.Append("WHERE m.quarantaine = 0");

			Contexte.SQLReader(SQLstring.ToString(), delegate(SQLReaderResult SqlDataResult)
			{
				// Nom receives the first five columns (ordermagasin, code_magasin, nom, ville,
				// t_nomsociete) as a raw object array.
				object[] val = new object[5];
				for (var i = 0; i < 5; i++)
				{
					val[i] = SqlDataResult.DataReader.GetValue((int)i);
				}

				var InfoMagasin = new InfoMagasin { Nom = val, OrderMagasin = (int)SqlDataResult.DataReader.GetInt32(0), No_Magasin = (long)SqlDataResult.DataReader.GetInt64(5), Code_Magasin = SqlDataResult.DataReader.GetInt32(1), No_Monnaies = (long)SqlDataResult.DataReader.GetInt64(6), Symbole = SqlDataResult.DataReader.GetString(7) };
				// Each optional parameter is read only when present, so a store with no
				// params_magasin row keeps the InfoMagasin defaults.
				if (!SqlDataResult.DataReader.IsDBNull(8))
				{
					InfoMagasin.No_MagasinDepot = SqlDataResult.DataReader.GetInt64(8);
				}

				if (!SqlDataResult.DataReader.IsDBNull(9))
				{
					InfoMagasin.OptionsCoefLocal = SqlDataResult.DataReader.GetBoolean(9);
				}

				if (!SqlDataResult.DataReader.IsDBNull(10))
				{
					InfoMagasin.OptionsCoefDepot = StringSQL.SQLToDecimal(SqlDataResult.DataReader.GetString(10));
				}

				if (!SqlDataResult.DataReader.IsDBNull(11))
				{
					InfoMagasin.OptionsCoefMagasin = StringSQL.SQLToDecimal(SqlDataResult.DataReader.GetString(11));
				}

				if (!SqlDataResult.DataReader.IsDBNull(12))
				{
					InfoMagasin.OptionsPolitiquePrixCessionVteLocal = SqlDataResult.DataReader.GetBoolean(12);
				}

				if (!SqlDataResult.DataReader.IsDBNull(13))
				{
					// The stored text is matched against the enum names without regard to case, so
					// "Achat" and "achat" would parse the same way.
					InfoMagasin.OptionsPolitiquePrixCessionVteMagasin = (PolitiquePrixCession)Enum.Parse(typeof(PolitiquePrixCession), SqlDataResult.DataReader.GetString(13), true);
				}

				// enpvht is read without a null check, so every store row is expected to hold a
				// value.
				InfoMagasin.EnHT = SqlDataResult.DataReader.GetBoolean(14);
				InfoMagasin.ActifPlan = false;

				// Dictionary.Add throws if two rows share a no_magasin.
				dicnommagasins.Add((long)SqlDataResult.DataReader.GetInt64(5), InfoMagasin);
			});

			return dicnommagasins;
		}

		/// <summary>
		/// With Load false, the store dictionary from the previous call is reused and only the
		/// emitting and receiving sets are rebuilt.
		/// </summary>
		protected void LoadMagasins(ContexteMetier Contexte, bool Creation, bool Load = true)
		{
			lock (MutexRead)
			{
				if (Load)
				{
					// This must come before GetMagasinFiltre, which looks up each returned store
					// in _DicNomMagasins and throws on an unknown number.
					_DicNomMagasins = MetierMvt.GetNomMagasin(Contexte);
				}

				switch (GetMvtEntTypeEntConfiguration())
				{
					// Customer documents use one unfiltered store list for both directions and
					// pass Creation false, so none of those stores is marked active here.
					case TypeRealMvt.Devis:
					case TypeRealMvt.CommmandeClient:
					case TypeRealMvt.VenteClient:
						_HashMagEmis = GetMagasinFiltre(Contexte, "", false);
						_HashMagRecept = _HashMagEmis;
						break;
					// Internal movements read the debit ("d") and credit ("c") store views
					// separately. Each returned store is marked active only when a document is
					// being created.
					case TypeRealMvt.CommandeInterne:
					case TypeRealMvt.EmissionStock:
					case TypeRealMvt.ReceptionStock:
						_HashMagEmis = GetMagasinFiltre(Contexte, "d", Creation);
						_HashMagRecept = GetMagasinFiltre(Contexte, "c", Creation);
						break;
					default:
						_HashMagEmis = GetMagasinFiltre(Contexte, "", false);
						_HashMagRecept = _HashMagEmis;
						break;
				}

				_InitMagasin(Load);
			}
		}

		/// <summary>
		/// Merges the emitting and receiving sets into _Magasins, emitting stores first, and then
		/// any receiving store not already listed.
		/// </summary>
		private void _InitMagasin(bool Load = true)
		{
			var hashmagasin = new HashSet<long>();
			foreach (var no in _HashMagEmis)
			{
				hashmagasin.Add(no);
			}

			foreach (var no in _HashMagRecept)
			{
				if (!hashmagasin.Contains(no))
				{
					hashmagasin.Add(no);
				}
			}

			_Magasins.Clear();
			_Magasins.AddRange(hashmagasin);

			// On a reload, GetMagasinFiltre may have reset ActifPlan to false. This restores the
			// flag for every store recorded in _HashMagasin.
			if (!Load)
			{
				foreach (var no in _HashMagasin)
				{
					_DicNomMagasins[no].ActifPlan = true;
				}
			}
		}

		/// <summary>
		/// Sens picks the source: "" reads magasin.no_magasin, while "d" reads no_magasind from
		/// _view_magasind and "c" reads no_magasinc from _view_magasinc. The context filter is then
		/// appended with AND, but only when it produces text.
		/// </summary>
		private HashSet<long> GetMagasinFiltre(ContexteMetier Contexte, string Sens, bool Creation)
		{
			var filter = Contexte.CreateFilter();

			var Requete = new StringBuilder();
			Requete.AppendFormat("SELECT m.no_magasin{0} ", Sens);

			if (Sens == "")
			{
				Requete.Append("FROM magasin AS m ");
			}
			else
			{
				Requete.AppendFormat("FROM _view_magasin{0} AS m ", Sens);
			}
			Requete.Append("WHERE m.quarantaine = 0");

			filter.FilterQuery(Requete.ToString());

			var stringfilter = filter.SQLFilter;
			if (stringfilter != "")
			{
				Requete.Append(" AND ");
				Requete.Append(stringfilter);
			}

			var hastmagasin = new HashSet<long>();
			Contexte.SQLReader(Requete.ToString(), delegate(SQLReaderResult SqlDataResult)
			{
				var nomagasin = SqlDataResult.DataReader.GetInt64(0);
				if (!hastmagasin.Contains(nomagasin))
				{
					hastmagasin.Add(nomagasin);
				}

				// ActifPlan is overwritten on every returned store, so Creation false clears a
				// flag set earlier.
				var info = _DicNomMagasins[nomagasin];
				info.ActifPlan = Creation;

				if (info.ActifPlan)
				{
					_HashMagasin.Add(info.No_Magasin);
				}
			});

			return hastmagasin;
		}

		public void LoadCritMod(ContexteMetier Contexte, string No_CritMod)
		{
			// Convert.ToInt64 throws on non-numeric text. The other string overloads use TryParse
			// instead, which turns bad text into id 0.
			LoadCritMod(Contexte, Convert.ToInt64(No_CritMod));
		}

		public void LoadCritMod(ContexteMetier Contexte, long No_CritMod)
		{
			// The leading 1 in Data tells _LoadPartiel that the id is a no_critmod. The model and
			// critmod clauses limit the read to that single criterion.
			LoadPartiel(Contexte, new object[] { 1, No_CritMod }, new ChampWhere("modele", string.Format("modele.no_modele = (SELECT no_modele FROM critmod WHERE no_critmod = {0})", No_CritMod)), new ChampWhere("critmod", string.Format("critmod.no_critmod = {0}", No_CritMod)));
		}

		public void LoadModele(ContexteMetier Contexte, string No_Modele)
		{
			long.TryParse(No_Modele, out long no_modele);
			// Mode 3: the id is a no_modele, so every criterion of the model is loaded.
			LoadPartiel(Contexte, new object[] { 3, no_modele }, new ChampWhere("modele", string.Format("modele.no_modele = {0}", no_modele)));
		}

		public void LoadMvtLig(ContexteMetier Contexte, string No_MvtLig)
		{
			long.TryParse(No_MvtLig, out long no_mvtlig);
			// Mode 2: the id is a no_mvtlig, and the criterion is taken from that line.
			LoadPartiel(Contexte, new object[] { 2, no_mvtlig }, new ChampWhere("modele", string.Format("modele.no_modele = (SELECT no_modele FROM critmod WHERE no_critmod IN(SELECT DISTINCT no_critmod FROM mvtlig WHERE no_mvtlig = {0}))", no_mvtlig)), new ChampWhere("critmod", string.Format("critmod.no_critmod IN(SELECT DISTINCT no_critmod FROM mvtlig WHERE no_mvtlig = {0})", no_mvtlig)));
		}

		/// <summary>
		/// Builds a text key such as "12-1-7" for store 12, sense 1 and linked store 7. A null link
		/// gives "12-0-0" with the defaults, and a non-null link must be a boxed long or the cast
		/// throws.
		/// </summary>
		private string _CleMag(long No_Magasin, int Sens = 0, object No_MagasinLien = null)
		{
			return string.Format("{0}-{1}-{2}", No_Magasin, Sens, No_MagasinLien == null ? 0 : (long)No_MagasinLien);
		}

		/// <summary>
		/// Collects only mvtmagasin rows that already carry a no_mvtmagasin. Rows without one have
		/// no saved lines to match, and a repeated number would make Add throw.
		/// </summary>
		private void _GetFiltreMagasin(Dictionary<long, TClassTable> DicMvtMagasin, List<long> MvtMagasins)
		{
			foreach (TClassTable mvtmagasin in (TClassTables)_MvtEnt.GetTables("mvtmagasin"))
			{
				var no = (long?)mvtmagasin["no_mvtmagasin"];
				if (no != null)
				{
					MvtMagasins.Add((long)no);
					DicMvtMagasin.Add((long)no, mvtmagasin);
				}
			}
		}

		/// <summary>
		/// Drops every loaded line, model, article and lookup table, leaving the entry with its
		/// mvtmagasin rows as the only class table.
		/// </summary>
		private void _ClearBuffer()
		{
			_IsSaisie = false;
			foreach (TClassTable mvtmagasin in (TClassTables)_MvtEnt.GetTables("mvtmagasin"))
			{
				mvtmagasin.GetTables("mvtlig").RemoveAll();
			}

			if (_ModeleEnCours != null)
			{
				Clear(_ModeleEnCours);
			}

			_ModeleEnCours = null;

			if (_Articles != null)
			{
				Clear(_Articles);
			}

			_Articles = null;

			_DicMvtLig.Clear();
			_DicMvtDet.Clear();
			_DicMagasinPosTailleArticle.Clear();
			if (_Listaille != null)
			{
				_Listaille.Clear();
			}

			_DicDispo.Clear();
			_Listaille = null;

			ClassTables = new TClassTable[] { _MvtEnt };
		}

		public void ClearModele()
		{
			lock (MutexRead)
			{
				_ClearBuffer();

				// Listeners are notified while MutexRead is still held.
				if (EvChangedModele != null)
				{
					EvChangedModele(this, EventArgs.Empty);
				}
			}
		}

		protected override void _LoadPartiel(ContexteMetier Contexte, object Data, params ChampWhere[] ChampWheres)
		{
			lock (MutexRead)
			{
				// Data is an object[] of {mode, id}: mode 1 means id is a no_critmod, mode 2 means
				// id is a no_mvtlig, mode 3 means id is a no_modele. Every overload builds it this
				// way; a null Data would throw here.
				int sensmagasin = (int)((object[])Data)[0];
				object typemodele = ((object[])Data)[1];

				var DicMvtMagasin = new Dictionary<long, TClassTable>();
				var MvtMagasins = new List<long>();

				// Clearing first means that lines from a previous model are never merged with the
				// new one.
				_ClearBuffer();

				List<ChampWhere> champwheres = new List<ChampWhere>();
				champwheres.AddRange(ChampWheres);

				// Reuses the cached currency table unless ReloadMonnaies asked for a refresh. The
				// lock nested inside LoadMonnaies is re-entrant on the same thread.
				LoadMonnaies(Contexte);

				ContexteDeLecture ContDeLect = ContexteDeLecture.ReBuildContexteDeLecture(_MvtEnt);

				var TMvtModele = new TClassTable(null, new Ref_Modele(), _ContexteCMetier);
				TMvtModele.Read(Contexte, ContDeLect, champwheres);

				var DicMagasinPosTailleArticle = new Dictionary<Int64, Dictionary<Int64, Dictionary<Int32, TClassTable>>>();

				var noarticles = new List<long>();


				// Indexes each article by store, criterion magic number and size order, and
				// collects the criterion ids used by the order query below.
				var CritMods = TMvtModele.GetTables("critmod");
				foreach (TClassTable critmod in CritMods)
				{
					foreach (TClassTable article in critmod.GetTables("article"))
					{
						var magage = (long)article["no_magasin"];
						var Ordre = (Int32)article.GetTable("libtaille")["ordre"];

						AddDicArticle(DicMagasinPosTailleArticle, magage, critmod.MagicNumber, Ordre, article);
					}

					noarticles.Add((long)critmod["no_critmod"]);
				}

				if (IsRecCdeParTra(null))
				{
					_DicCritModPosTailleQteCde.Clear();
					_DicCritModMagPosTailleQteCde.Clear();
					// Sums the quantity still outstanding (ordered minus cancelled minus
					// delivered) per criterion, size order and ordering store. For example, 10
					// ordered, 2 cancelled and 3 delivered leaves 5.
					var SQLString = string.Format(@"SELECT sum(d.qt_cde - d.qt_ann - d.qt_liv), l.no_critmod, lt.ordre, e.no_magasin
                                                FROM detcde AS d
                                                LEFT JOIN article AS a USING(no_article)
                                                LEFT JOIN libtaille AS lt USING(no_libtaille)
                                                LEFT JOIN ligcde AS l USING(no_ligcde)
                                                LEFT JOIN entcde AS e USING(no_entcde)
                                                WHERE l.no_critmod IN({0}) AND l.no_entcde IN({1})
                                                GROUP BY l.no_critmod, lt.ordre, e.no_magasin", StringSQL.GenerationIN(noarticles), StringSQL.GenerationIN(GetNoCdes()));


					Contexte.SQLReader(SQLString, delegate(SQLReaderResult data)
					{
						var no = data.DataReader.GetInt64(1);
						var ordre = data.DataReader.GetInt32(2);
						var qte = data.DataReader.GetInt32(0);
						var nomagasin = data.DataReader.GetInt64(3);
						if (!_DicCritModPosTailleQteCde.ContainsKey(no))
						{
							_DicCritModPosTailleQteCde.Add(no, new Dictionary<int, int>());
							_DicCritModMagPosTailleQteCde.Add(no, new Dictionary<long, Dictionary<int, int>>());
						}

						if (!_DicCritModMagPosTailleQteCde[no].ContainsKey(nomagasin))
						{
							_DicCritModMagPosTailleQteCde[no].Add(nomagasin, new Dictionary<int, int>());
						}

						if (!_DicCritModPosTailleQteCde[no].ContainsKey(ordre))
						{
							_DicCritModPosTailleQteCde[no].Add(ordre, qte);
						}
						else
						{
							// The first table adds up all stores. If store 1 still owes 3 of size
							// 2 and store 2 owes 4, criterion total for size 2 becomes 7, while
							// the per-store table keeps 3 and 4.
							_DicCritModPosTailleQteCde[no][ordre] += qte;
						}

						if (!_DicCritModMagPosTailleQteCde[no][nomagasin].ContainsKey(ordre))
						{
							_DicCritModMagPosTailleQteCde[no][nomagasin].Add(ordre, qte);
						}
						else
						{
							_DicCritModMagPosTailleQteCde[no][nomagasin][ordre] += qte;
						}
					});
				}


				_GetFiltreMagasin(DicMvtMagasin, MvtMagasins);

				// Articles are limited to the stores marked active while loading the stores.
				champwheres.Add(new ChampWhere("article", string.Format("article.no_magasin IN({0})", StringSQL.GenerationIN(_HashMagasin))));

				// When creating, there are no saved lines to read, so only the model, articles and
				// availability are set up.
				if (!IsCreation())
				{
					switch (sensmagasin)
					{
						case 1:
							// The mvtlig clause matches the mode in Data and always restricts
							// lines to the loaded mvtmagasin rows.
							champwheres.Add(new ChampWhere("mvtlig", string.Format("mvtlig.no_critmod = {0} AND mvtlig.no_mvtmagasin IN({1})", typemodele, StringSQL.GenerationIN(MvtMagasins))));
							break;
						case 2:
							champwheres.Add(new ChampWhere("mvtlig", string.Format("mvtlig.no_critmod IN (SELECT DISTINCT no_critmod FROM mvtlig WHERE no_mvtlig = {0}) AND mvtlig.no_mvtmagasin IN({1})", typemodele, StringSQL.GenerationIN(MvtMagasins))));
							break;
						case 3:
							champwheres.Add(new ChampWhere("mvtlig", string.Format("mvtlig.no_critmod IN (SELECT no_critmod FROM critmod WHERE no_modele = {0}) AND mvtlig.no_mvtmagasin IN({1})", typemodele, StringSQL.GenerationIN(MvtMagasins))));
							break;
					}

					var Mvt_MagasinLig = new TClassTables(null, new Ref_MvtLig((TypeRW)3), _ContexteCMetier);
					Mvt_MagasinLig.Read(Contexte, ContDeLect, champwheres);

					_SaisiePrix = null;
					foreach (TClassTable mvtlig in Mvt_MagasinLig)
					{
						var mod = CritMods.GetNo((long)mvtlig["no_critmod"]);
						var no_mag = (long)mvtlig["no_mvtmagasin"];

						var articles = mod.GetTables("article");

						// Lines whose mvtmagasin is not in the loaded entry are skipped.
						if (DicMvtMagasin.ContainsKey(no_mag))
						{
							// Keyed by mvtmagasin and criterion, so several stored lines for the
							// same criterion in one mvtmagasin collapse into a single buffered
							// line.
							var cle = _CleLigne(DicMvtMagasin[no_mag], mod.MagicNumber);
							TClassTable MagMvtLig = null;
							if (!_DicMvtLig.ContainsKey(cle))
							{
								MagMvtLig = DicMvtMagasin[no_mag].GetTables("mvtlig").AddNewClassTable();
								MagMvtLig.LienTClassTable(mvtlig);
								_DicMvtLig.Add(cle, MagMvtLig);
							}
							else
							{
								MagMvtLig = _DicMvtLig[cle];
							}

							var mvtdets = MagMvtLig.GetTables("mvtdet");

							var magemi = (long)DicMvtMagasin[no_mag]["no_magasin"];
							var code_emi = DicMvtMagasin[no_mag]["no_magasinlien"];
							int sens_mag = (int)DicMvtMagasin[no_mag]["sens"];
							foreach (TClassTable Mvtdet in (TClassTables)mvtlig.GetTables("mvtdet"))
							{
								var article = articles.GetNo((long)Mvtdet["no_article"]).GetTable("libtaille");

								int pos = (int)article["ordre"];
								long no_libtaille = (long)article["no_libtaille"];

								// _CleDetail gives the dictionary and key for one store pair,
								// criterion, size position and sense. The first detail found
								// becomes the buffered row, and later ones are added into it.
								var MagicDetail = _CleDetail(magemi, code_emi, mod.MagicNumber, pos, sens_mag, out long ClefDetail);
								if (!MagicDetail.ContainsKey(ClefDetail))
								{
									var NewMvtdet = mvtdets.AddNewClassTable();
									NewMvtdet.LienTClassTable(Mvtdet);
									NewMvtdet["ordre"] = pos;
									NewMvtdet["no_libtaille"] = no_libtaille;
									// _SaisiePrix and _TarifcationEncours end up holding the
									// values of the last new detail created.
									_SaisiePrix = NewMvtdet["manuel"];
									_TarifcationEncours = NewMvtdet["tarification"];
									MagicDetail.Add(ClefDetail, NewMvtdet);
								}
								else
								{
									TClassTable TMvtdet = new TClassTables(null, new Ref_MvtDet((TypeRW)1), _ContexteCMetier);
									TMvtdet.LienTClassTable(Mvtdet);
									var LigneMvtdet = MagicDetail[ClefDetail];
									// Quantities of duplicate details are summed into the first
									// one. For example, qt_mvt values of 2 and 3 give a buffered
									// qt_mvt of 5.
									LigneMvtdet["qt_cde"] = (int)LigneMvtdet["qt_cde"] + (int)TMvtdet["qt_cde"];
									LigneMvtdet["qt_mvt"] = (int)LigneMvtdet["qt_mvt"] + (int)TMvtdet["qt_mvt"];
									LigneMvtdet["qt_mvtcde"] = (int)LigneMvtdet["qt_mvtcde"] + (int)TMvtdet["qt_mvtcde"];
									LigneMvtdet["qt_a"] = (int)LigneMvtdet["qt_a"] + (int)TMvtdet["qt_a"];
								}
							}
						}
					}
				}

				_DicMagasinPosTailleArticle = DicMagasinPosTailleArticle;
				_ModeleEnCours = TMvtModele;
				_Articles = new TArticles(_ContexteCMetier);
				foreach (TClassTable cm in _ModeleEnCours.GetTables("critmod"))
				{
					long noCM = (long)cm["no_critmod"];
					foreach (TClassTable dispo in cm.GetTables("dispotaille"))
					{
						long noTaille = (long)dispo["no_libtaille"];
						// Availability is keyed "critmod-libtaille", for example "42-7". A
						// repeated pair makes Add throw.
						var cle = $"{noCM}-{noTaille}";
						_DicDispo.Add(cle, dispo);
					}
				}

				// Handlers run before ClassTables is widened, so during the event it still lists
				// only the entry.
				if (EvChangedModele != null)
				{
					EvChangedModele(this, EventArgs.Empty);
				}

				ClassTables = new TClassTable[] { _Articles, _MvtEnt, _ModeleEnCours };
			}
		}

		/// <summary>
		/// Keeps the first article seen for each store, criterion magic number and size order.
		/// Later articles with the same three keys are ignored.
		/// </summary>
		private void AddDicArticle(Dictionary<long, Dictionary<long, Dictionary<int, TClassTable>>> DicMagasinPosTailleArticle, long No_Magasin, MagicNumber MagicCritmod, int Ordre, TClassTable Article)
		{
			if (!DicMagasinPosTailleArticle.ContainsKey(No_Magasin))
			{
				DicMagasinPosTailleArticle.Add(No_Magasin, new Dictionary<long, Dictionary<int, TClassTable>>());
			}

			if (!DicMagasinPosTailleArticle[No_Magasin].ContainsKey(MagicCritmod.Magic))
			{
				DicMagasinPosTailleArticle[No_Magasin].Add(MagicCritmod.Magic, new Dictionary<int, TClassTable>());
			}

			if (!DicMagasinPosTailleArticle[No_Magasin][MagicCritmod.Magic].ContainsKey(Ordre))
			{
				DicMagasinPosTailleArticle[No_Magasin][MagicCritmod.Magic].Add(Ordre, Article);
			}
		}

		/// <summary>
		/// Wraps every store in _Magasins in a new MvtMagasin on each call, in _Magasins order.
		/// </summary>
		public List<MvtMagasin> GetMagasins()
		{
			var list = new List<MvtMagasin>();
			foreach (long no in _Magasins)
			{
				list.Add(new MvtMagasin(_DicNomMagasins[no], this));
			}
			return list;
		}

		public Dictionary<long, MvtMagasin> GetDicMagasins()
		{
			var list = new Dictionary<long, MvtMagasin>();
			foreach (long no in _Magasins)
			{
				list.Add(no, new MvtMagasin(_DicNomMagasins[no], this));
			}

			return list;
		}

		/// <summary>
		/// Reads ActifPlan over all loaded stores, not only those in _Magasins.
		/// </summary>
		public List<long> GetMagasinsActif()
		{
			var list = new List<long>();
			foreach (var info in _DicNomMagasins)
			{
				if (info.Value.ActifPlan)
				{
					list.Add(info.Value.No_Magasin);
				}
			}

			return list;
		}

		public List<string> GetMagasinsActifString()
		{
			var list = new List<string>();
			foreach (var info in _DicNomMagasins)
			{
				if (info.Value.ActifPlan)
				{
					list.Add(info.Value.No_Magasin.ToString());
				}
			}

			return list;
		}

		public void SetAllMagasins(bool Actif)
		{
			foreach (var info in _DicNomMagasins)
			{
				SetMagasinCheck(info.Value, Actif);
			}
		}

		/// <summary>
		/// An unknown store number is ignored.
		/// </summary>
		public void SetMagasins(long No_Magasin, bool Actif)
		{
			if (_DicNomMagasins.ContainsKey(No_Magasin))
			{
				var info = _DicNomMagasins[No_Magasin];
				SetMagasinCheck(info, Actif);
			}
		}

		/// <summary>
		/// Returns each distinct code_ent once. A null code_ent makes the cast throw.
		/// </summary>
		public List<long> GetListCodeEnt()
		{
			var listEnt = new HashSet<long>();
			foreach (TClassTable mvtmagasin in (TClassTables)_MvtEnt.GetTables("mvtmagasin"))
			{
				var codeEnt = (long)mvtmagasin["code_ent"];
				if (!listEnt.Contains(codeEnt))
				{
					listEnt.Add(codeEnt);
				}
			}

			return listEnt.ToList();
		}

		/// <summary>
		/// Only flags the cache. The currencies are reread on the next LoadMonnaies call.
		/// </summary>
		public void ReloadMonnaies()
		{
			lock (MutexRead)
			{
				_ReloadMonnaies = true;
			}
		}

		private void LoadMonnaies(ContexteMetier Contexte)
		{
			lock (MutexRead)
			{
				if (!_ReloadMonnaies && _DicMonnaies != null)
				{
					return;
				}

				var hashmonnaie = new HashSet<Int64>();
				Contexte.SQLReader("select no_monnaies FROM monnaies", delegate(SQLReaderResult data)
				{
					var no = data.DataReader.GetInt64(0);
					if (!hashmonnaie.Contains(no))
					{
						hashmonnaie.Add(no);
					}
				});

				// With zero or one currency, the table is left empty, so no parities are loaded.
				// Otherwise each currency's parities are loaded at _DateValeur.
				if (hashmonnaie.Count > 1)
				{
					var Dico = new Dictionary<Int64, MetierMonnaiesParites>();
					foreach (var no in hashmonnaie)
					{
						var monnaie = MetierMonnaiesParites.LoadFromParite(Contexte, no, _DateValeur);
						Dico.Add(no, monnaie);
					}
					_DicMonnaies = Dico;
				}
				else
				{
					_DicMonnaies = new Dictionary<long, MetierMonnaiesParites>();
				}

				_ReloadMonnaies = false;
			}
		}

		/// <summary>
		/// True when the active stores use at most one currency, which includes the case where no
		/// store is active.
		/// </summary>
		public bool IsMonnaieUnique()
		{
			var nomonnaie = new HashSet<Int64>();
			foreach (var info in _DicNomMagasins)
			{
				if (info.Value.ActifPlan && !nomonnaie.Contains(info.Value.No_Monnaies))
				{
					nomonnaie.Add(info.Value.No_Monnaies);
				}
			}

			return nomonnaie.Count <= 1;
		}

		/// <summary>
		/// Builds an update of an existing transfer header identified by no_EntTraBar. The label is
		/// lowercased, so a null Libelle throws.
		/// </summary>
		public static InstructionUpdate EntTraBar(string Libelle, string No_Collection, TypeUniversalMvt TypeUniversalMvt, DateTime Date, decimal Coef_PA, string no_EntTraBar)
		{
			return new InstructionUpdate("enttrabar", new Field[]{
				new Field("libelle", Libelle.ToLower())
				, new Field("no_collection", No_Collection)
				, new Field("soustype", (int)TypeUniversalMvt)
				, new Field("date", StringSQL.FormatSQLDate(Date))
				, new Field("coef_pa", StringSQL.FormatSQLDecimal(Coef_PA))
			}, no_EntTraBar);
		}

		/// <summary>
		/// no_magasinlien receives the emitting store and no_magasin the receiving store, with the
		/// quantity written as text.
		/// </summary>
		public static InstructionUpdate TraCode(string Code, int Qte, string No_MagasinEme, string No_MagasinRec, string No_EntTraBar, string No_TraCode)
		{
			return new InstructionUpdate("tracode", new Field[]{
				new Field("code", Code.ToLower())
				, new Field("qte_d", Qte.ToString())
				, new Field("no_magasinlien", No_MagasinEme)
				, new Field("no_magasin", No_MagasinRec)
				, new Field("no_enttrabar", No_EntTraBar)
			}, No_TraCode);
		}

		/// <summary>
		/// Inserts a header with maj set to -1. A code line is nested under it only when Code is
		/// not empty, and that line carries no header number of its own.
		/// </summary>
		public static InstructionInsert EntTraBar(string Libelle, string No_Collection, DateTime Date, decimal Coef_PA, TypeUniversalMvt TypeUniversalMvt, string Code, int Qte, string No_MagasinD, string No_MagasinC)
		{
			InstructionInsert IIEnTraBar = new InstructionInsert("enttrabar", new Field[]{
				new Field("libelle", Libelle.ToLower())
				, new Field("no_collection", No_Collection)
				, new Field("date", StringSQL.FormatSQLDate(Date))
				, new Field("coef_pa", StringSQL.FormatSQLDecimal(Coef_PA))
				, new Field("maj", -1)
				, new Field("soustype", (int)TypeUniversalMvt)
			});
			if (Code != "")
			{
				IIEnTraBar.Instructions.Add(new InstructionInsert("tracode", new Field[]{
				new Field("code", Code.ToLower())
				, new Field("qte_d", Qte.ToString())
				, new Field("no_magasinlien", No_MagasinD)
				, new Field("no_magasin", No_MagasinC)
			}));
			}
			return IIEnTraBar;
		}

		/// <summary>
		/// Standalone insert of a code line under a known header, with the same store mapping as
		/// the update form.
		/// </summary>
		public static InstructionInsert TraCode(string Code, int Qte, string No_MagasinEme, string No_MagasinRec, string No_EntTraBar)
		{
			return new InstructionInsert("tracode", new Field[]{
				new Field("code", Code.ToLower())
				, new Field("qte_d", Qte.ToString())
				, new Field("no_magasinlien", No_MagasinEme)
				, new Field("no_magasin", No_MagasinRec)
				, new Field("No_enttrabar", No_EntTraBar)
			});
		}
	}
}
