/*
 * Represents one replication operation row in the operations table: flag, priority, job type,
 * target store numbers and XML-serialized instructions. Instructions exist either as the escaped
 * string _RInsts, loaded from the database or set, or as a parsed Instructions cache. RInsts
 * serializes the cache when present, and Instructions parses the string lazily. StoreForLater and
 * StoreWithError take a static monitor, reserve an OA from the daemon, insert through _InsertBase
 * and confirm the OA even on failure. They then publish stats and signal new operations.
 * _UpdateBase rewrites an existing row selected by op_id.
 */
using System;
using System.Data;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

using NetworkLayer.Comm;
using TemplateObjet;

using LoadResources;
using logger;

using RepCommon;
using RepGestionSQL;
using RepGestionBase.Replication.Utilities;
using Constantes = RepCommon.Constantes;

namespace RepGestionBase.Replication
{
	public partial class RepJob : SerializableXml<RepJob>
	{
		/// <summary>
		/// This list must contain every column that the IDataReader constructor reads by name.
		/// </summary>
		public const string JobSelectFields = "op_id, flag, version, typeoperation, instruction, oa, maj, no_magasins, rs, priority, typeop";

		/// <summary>
		/// Once set, the cache takes precedence over _RInsts in the RInsts getter.
		/// </summary>
		[XmlIgnore]
		private Instructions _CacheInstrs;

		public ulong Id;
		public OperationFlag F;
		public uint TO;
		public ulong OA;
		public DateTime UT;
		public string[] No_Magasins;

		/// <summary>
		/// Holds the length of the escaped instruction text, which is added to the stats Size on
		/// insert.
		/// </summary>
		[NonSerialized, XmlIgnore]
		private int _InstructionSize;

		public VNWCrypting RS;

		public string RInsts
		{
			get
			{
				// The cache is serialized again on every read. The size is captured only the first
				// time, so later edits to the cached instructions do not change InstructionSize.
				if (_CacheInstrs != null)
				{
					string Xml = StringSQL.EncodeSlash(_CacheInstrs.ToXml());
					if (_InstructionSize == 0)
						_InstructionSize = Xml.Length;
					return Xml;
				}
				if (_RInsts != null)
					_InstructionSize = _RInsts.Length;
				else
					_InstructionSize = 0;
				return _RInsts;
			}
			set
			{
				// The setter does not clear _CacheInstrs, so an existing cache still wins in the
				// getter.
				_InstructionSize = value.Length;
				_RInsts = value;
			}
		}

		[XmlIgnore]
		public int InstructionSize
		{
			get { return _InstructionSize; }
		}

		public void SetDifferee()
		{
			// Uses OR so other flag bits are kept.
			F |= OperationFlag.Differee;
		}

		[XmlIgnore]
		public Instructions Instructions
		{
			get
			{
				if (_CacheInstrs == null)
				{
					// An empty string gives an empty list without parsing.
					if (_RInsts == "")
						_CacheInstrs = new Instructions();
					else
					{
						try
						{
							_CacheInstrs = Instructions.LoadFromXMLWithError(StringSQL.DecoSlash(_RInsts));
						}
						catch (Exception e)
						{
							// The message carries ToString(), for example the priority prefix and
							// formatted Id.
							throw new Exception(LoadPack.StringFormat("Impossible de désérialiser les instructions du travail n°{0}", ToString()), e);
						}
					}
				}
				return _CacheInstrs;
			}
		}

		/// <summary>
		/// Defaults to the running version, and the value read from the row replaces it on load.
		/// </summary>
		public double V = BaseApi.Version();
		public string NomDeTransation = "";

		[XmlIgnore]
		public string LastError = "";

		[XmlIgnore]
		private string _RInsts = "";

		public Constantes.RepPriorities Priority = Constantes.RepPriorities.Normal;
		public Constantes.JobTypes JobType = Constantes.JobTypes.Standard;

		public RepJob()
		{
		}

		public RepJob(Instructions Instructions)
			: this()
		{
			_CacheInstrs = Instructions;
		}

		public RepJob(Instruction Instruction)
			: this()
		{
			_CacheInstrs = new Instructions();
			_CacheInstrs.Add(Instruction);
		}

		/// <summary>
		/// This constructor does not chain this(), but field initializers still run. Any read or
		/// cast failure is rethrown as one translated exception, with the original as the inner
		/// exception.
		/// </summary>
		public RepJob(IDataReader sqlReader)
		{
			try
			{
				Id = Convert.ToUInt64(sqlReader.GetValue(sqlReader.GetOrdinal("op_id")));
				F = (OperationFlag)sqlReader.GetInt32(sqlReader.GetOrdinal("flag"));
				TO = Convert.ToUInt32(sqlReader.GetInt32(sqlReader.GetOrdinal("typeoperation")));
				V = sqlReader.GetDouble(sqlReader.GetOrdinal("version"));
				_RInsts = sqlReader.GetString(sqlReader.GetOrdinal("instruction"));
				OA = Convert.ToUInt64(sqlReader.GetValue(sqlReader.GetOrdinal("oa")));
				UT = StringSQL.FromSQLDateTime(sqlReader.GetString(sqlReader.GetOrdinal("maj")));
				RS = (VNWCrypting)Convert.ToUInt32(sqlReader.GetInt32(sqlReader.GetOrdinal("rs")));
				Priority = (Constantes.RepPriorities)sqlReader.GetInt32(sqlReader.GetOrdinal("priority"));
				JobType = (Constantes.JobTypes)sqlReader.GetInt32(sqlReader.GetOrdinal("typeop"));

				int OrdMagasins = sqlReader.GetOrdinal("no_magasins");
				// A database null and an empty array both become null. This matches _InsertBase,
				// which writes null for either case.
				if (sqlReader.IsDBNull(OrdMagasins))
					No_Magasins = null;
				else
				{
					long[] Magasins = (long[])sqlReader.GetValue(OrdMagasins);
					if (Magasins.Length != 0)
					{
						string[] StrMagasins = new string[Magasins.Length];
						int P = 0;
						foreach (long Magasin in Magasins)
							StrMagasins[P++] = Magasin.ToString();
						No_Magasins = StrMagasins;
					}
					else
						No_Magasins = null;
				}
			}
			catch (Exception e)
			{
				throw new Exception(LoadPack.Translate("Erreur au décodage du travail de réplication !"), e);
			}
		}

		public override string ToString()
		{
			// Id 0 means the job has not been numbered yet. Otherwise the text is the first two
			// letters of the priority description, uppercased, then ":" and the formatted Id.
			if (Id == 0)
				return LoadPack.Translate("n/a");
			return EnumDescription.ReturnDescription(Priority).Substring(0, 2).ToUpper() + ":" + OpIdUtils.Format(Id);
		}

		public bool Exists(ProgressTraitment CheckTraitment, ReplicationDaemon parentDaemon, IDbConnection SqlConnection)
		{
			OperationFlag FlagOp;
			return Exists(CheckTraitment, parentDaemon, SqlConnection, out FlagOp);
		}

		public bool Exists(ProgressTraitment CheckTraitment, ReplicationDaemon parentDaemon, IDbConnection SqlConnection, out OperationFlag FlagOp)
		{
			// With no Id there is nothing to look up, so the answer is false with no query.
			if (Id == 0)
			{
				FlagOp = 0;
				return false;
			}
			return OpIdUtils.InBaseExists(CheckTraitment, parentDaemon, SqlConnection, Priority, Id, out FlagOp);
		}

		/// <summary>
		/// Returns null when no row matches, and the last row read when several do.
		/// </summary>
		public static RepJob LoadFromBase(ProgressTraitment Traitment, IDbConnection SqlConnection, ulong Id)
		{
			RepJob job = null;
			SQLDirectReader Reader = new SQLDirectReader(SqlConnection, "SELECT " + JobSelectFields + " FROM operations WHERE op_id = " + Id.ToString());
			Reader.DatasTraitment += (SQLDirectReader MyReader, SQLReaderResult SqlDataResult) =>
			{
				while (SqlDataResult.DataReader.Read())
				{
					MyReader.CancelCheck();
					job = new RepJob(SqlDataResult.DataReader);
				}
			};
			Reader.Execute(Traitment);
			return job;
		}

		public void StoreForLater(ProgressTraitment SaveTraitment, RepEnvironment Environment, IDbConnection SqlConnection)
		{
			using (SaveTraitment.Logs.Do("Enregistrement opération différée"))
			{
				SaveTraitment.Logs.DoStep("attente verrou");
				// ObjSyncMaj is static, so stores from every RepJob instance in the process run
				// one at a time. The Exit in the finally block pairs with this Enter.
				SaveTraitment.CancelableEnterMonitor(ObjSyncMaj);
				try
				{
					SaveTraitment.Logs.DoStep("lecture OA");
					CacheOperationStats Stats = new CacheOperationStats();
					// The OA is reserved before the insert and confirmed in the finally block, so
					// the reservation is confirmed even if the insert throws.
					OA = Environment.Daemon.GetNewOA(SaveTraitment, SqlConnection, Priority);
					try
					{
						SaveTraitment.Logs.DoStep("écriture base");
						// An existing Id is kept, and a new one is requested only when it is zero.
						if (Id == 0)
							Id = Environment.Daemon.GetNewOPID(SaveTraitment, SqlConnection);
						// Assigning the flag outright drops any other bits, unlike SetDifferee.
						F = OperationFlag.Differee;
						_InsertBase(SaveTraitment, Environment, SqlConnection, OperationWay.Inner, Stats, false);
					}
					finally
					{
						Environment.Daemon.ConfimOA(Priority, OA);
					}
					Environment.Daemon._PublishStats(Stats);
					Environment.Daemon.SignalNewOperations(Priority, OperationWay.Inner, -1);
				}
				finally
				{
					Monitor.Exit(ObjSyncMaj);
				}
			}
		}

		public void StoreWithError(ProgressTraitment SaveTraitment, RepEnvironment Environment, IDbConnection SqlConnection, Exception Error)
		{
			using (SaveTraitment.Logs.Do("Enregistrement opération en erreur"))
			{
				SaveTraitment.Logs.DoStep("attente verrou");
				SaveTraitment.CancelableEnterMonitor(ObjSyncMaj);
				try
				{
					SaveTraitment.Logs.DoStep("vérification");
					F = OperationFlag.Erreur;

					StringBuilder Message = new StringBuilder();
					// Walks the inner-exception chain. Each level adds its message, "@@", its
					// stack trace and "||".
					for (Exception Ex = Error; Ex != null; Ex = Ex.InnerException)
					{
						Message.Append(Ex.Message);
						Message.Append("@@");
						Message.Append(Ex.StackTrace);
						Message.Append("||");
					}
					// Newlines are removed so the error text is one line.
					LastError = Message.Replace("\n", "").ToString();

					// An existing row is updated in place, with no OA reserved, no stats published
					// and no signal.
					if (Exists(SaveTraitment, Environment.Daemon, SqlConnection))
					{
						_UpdateBase(SaveTraitment, Environment, SqlConnection, OperationWay.Inner, false);
						return;
					}

					CacheOperationStats Stats = new CacheOperationStats();
					OA = Environment.Daemon.GetNewOA(SaveTraitment, SqlConnection, Priority);
					try
					{
						SaveTraitment.Logs.DoStep("écriture base");
						if (Id == 0)
							Id = Environment.Daemon.GetNewOPID(SaveTraitment, SqlConnection);
						_InsertBase(SaveTraitment, Environment, SqlConnection, OperationWay.Inner, Stats, false);
					}
					finally
					{
						Environment.Daemon.ConfimOA(Priority, OA);
					}
					Environment.Daemon._PublishStats(Stats);
					Environment.Daemon.SignalNewOperations(Priority, OperationWay.Inner, -1);
				}
				finally
				{
					Monitor.Exit(ObjSyncMaj);
				}
			}
		}

		internal ulong _InsertBase(ProgressTraitment SaveTraitment, RepEnvironment Environment, IDbConnection SqlConnection, OperationWay Origin, CacheOperationStats StatsToUpdate, bool Updated)
		{
			bool WithInstructions = true;
			// A new pk_id is taken on each call, even when op_id is already set.
			ulong PkId = Environment.Daemon.GetNewPKID(SaveTraitment, SqlConnection);

			// A plain job (flag 0) on a daemon with no children stores no instruction text when
			// the daemon is TLR or the job came from the parent.
			if (F == 0 && !Environment.Daemon.HaveChild)
			{
				if (Environment.Daemon.IsTLR || Origin == OperationWay.OuterFromParent)
					WithInstructions = false;
			}
			if (WithInstructions && F == 0)
			{
				// For flag 0 jobs, this is read as (NoStoreOnTLR and IsTLR) or NoStore, because &&
				// binds tighter than ||.
				if ((JobType & Constantes.JobTypes.NoStoreOnTLR) > 0 && Environment.Daemon.IsTLR || (JobType & Constantes.JobTypes.NoStore) > 0)
					WithInstructions = false;
			}

			StringBuilder Sql = new StringBuilder();
			Sql.Append("INSERT INTO operations (pk_id, ");
			// The op_id and oa columns are left out when zero. The column list and the values
			// below must stay in the same order.
			if (Id > 0)
				Sql.Append("op_id, ");
			if (OA > 0)
				Sql.Append("oa, ");
			Sql.Append("priority, typeop, flag, version, typeoperation, opsize, maj, date_insert, rs, no_magasins");
			if (WithInstructions)
				Sql.Append(", instruction");
			if (LastError != null && LastError != "")
				Sql.Append(", erreur");
			Sql.Append(") VALUES (");

			Sql.Append("'");
			Sql.Append(PkId);
			Sql.Append("', ");
			if (Id > 0)
			{
				Sql.Append("'");
				Sql.Append(Id);
				Sql.Append("', ");
			}
			if (OA > 0)
			{
				Sql.Append("'");
				Sql.Append(OA);
				Sql.Append("', ");
			}
			Sql.Append("'");
			Sql.Append((int)Priority);
			Sql.Append("', ");
			Sql.Append("'");
			Sql.Append((int)JobType);
			Sql.Append("', ");
			Sql.Append("'");
			Sql.Append(Convert.ToUInt32(F));
			Sql.Append("', ");
			Sql.Append("'");
			Sql.Append(V.ToString(System.Globalization.CultureInfo.InvariantCulture));
			Sql.Append("', ");
			Sql.Append("'");
			Sql.Append(TO);
			Sql.Append("', ");
			if (WithInstructions)
			{
				Sql.Append("'");
				// opsize is the escaped XML length when instructions are stored, else 0.
				Sql.Append(RInsts.Length);
				Sql.Append("', ");
			}
			else
				Sql.Append("'0', ");
			Sql.Append("'");
			Sql.Append(StringSQL.FormatSQLDateTime(UT));
			Sql.Append("', ");
			Sql.Append("'");
			Sql.Append(StringSQL.FormatSQLDateTime(DateTime.UtcNow));
			Sql.Append("', ");
			Sql.Append("'");
			Sql.Append(Convert.ToInt32(RS));
			Sql.Append("', ");
			// Stores are written as an array literal. For example, ["12","40"] becomes '{12,40}',
			// and null or empty becomes null.
			if (No_Magasins == null || No_Magasins.Length == 0)
				Sql.Append("null");
			else
			{
				Sql.Append("'{");
				int P = 0;
				foreach (string Magasin in No_Magasins)
				{
					Sql.Append(Magasin);
					P++;
					if (P != No_Magasins.Length)
						Sql.Append(",");
				}
				Sql.Append("}'");
			}
			if (WithInstructions)
			{
				Sql.Append(", '");
				Sql.Append(RInsts);
				Sql.Append("'");
			}
			if (LastError != null && LastError != "")
			{
				Sql.Append(", '");
				Sql.Append(StringSQL.AddSlash(LastError));
				Sql.Append("'");
			}
			Sql.Append(")");

			SQLDirectReader Reader = new SQLDirectReader(SqlConnection, "", new SQLQuery(0, TypeQuery.NonQuery, Sql.ToString()));
			if (Updated)
				UT = DateTime.UtcNow;
			Reader.DatasTraitment += (SQLDirectReader MyReader, SQLReaderResult SqlDataResult) =>
			{
				// A statement that alters no row is raised as a UEG_Exception with that code.
				if (SqlDataResult.SqlNbRowAltered == 0)
					throw new UEG_Exception(16777222);
			};
			Reader.Execute(SaveTraitment);

			if (Id > 0)
				Environment.Daemon.LocalReplicationMap[Priority, OpIdUtils.NUR(Id)] = OpIdUtils.ID(Id);

			if (StatsToUpdate != null)
			{
				// Stats count every stored job, count error jobs separately and add the captured
				// instruction size.
				StatsToUpdate.Nb++;
				if (F == OperationFlag.Erreur)
					StatsToUpdate.NbErr++;
				StatsToUpdate.Size += InstructionSize;
			}
			return PkId;
		}

		internal void _UpdateBase(ProgressTraitment SaveTraitment, RepEnvironment Environment, IDbConnection SqlLink, OperationWay Origin, bool Updated)
		{
			// Update targets the row by op_id, so a zero Id is refused.
			if (Id == 0)
				throw new Exception(LoadPack.Translate("L'opération n'a pas un ID valide : impossible de la mettre à jour dans la base !"));

			StringBuilder Sql = new StringBuilder();
			bool WithInstructions = true;
			// Applies the same instruction-dropping rule as _InsertBase, but without the JobType
			// checks.
			if (F == 0 && !Environment.Daemon.HaveChild)
			{
				if (Environment.Daemon.IsTLR || Origin == OperationWay.OuterFromParent)
					WithInstructions = false;
			}

			if (WithInstructions)
				Sql.AppendFormat("UPDATE operations SET flag = '{0}', version = '{1}', maj = '{2}', rs = '{3}', instruction = '{4}'", Convert.ToUInt32(F), V.ToString(System.Globalization.CultureInfo.InvariantCulture), StringSQL.FormatSQLDateTime(UT), Convert.ToInt32(RS), RInsts);
			else
				Sql.AppendFormat("UPDATE operations SET instruction = '', opsize = 0, flag = '{0}', version = '{1}', maj = '{2}', rs = '{3}'", Convert.ToUInt32(F), V.ToString(System.Globalization.CultureInfo.InvariantCulture), StringSQL.FormatSQLDateTime(UT), Convert.ToInt32(RS));

			// The error text is written only when the flag has the Erreur bit and the text is
			// non-empty. Otherwise the column is cleared to null.
			if ((F & OperationFlag.Erreur) == OperationFlag.Erreur && LastError != null && LastError != "")
			{
				Sql.Append(", erreur = '");
				Sql.Append(StringSQL.AddSlash(LastError));
				Sql.Append("'");
			}
			else
				Sql.Append(", erreur = null");

			Sql.AppendFormat(" WHERE op_id = {0}", Id);

			SQLDirectReader Reader;
			// With no connection given, the daemon's pool runs the statement.
			if (SqlLink == null)
				Reader = new SQLDirectReader(Environment.Daemon.SqlPool, "", new SQLQuery(0, TypeQuery.NonQuery, Sql.ToString()));
			else
				Reader = new SQLDirectReader(SqlLink, "", new SQLQuery(0, TypeQuery.NonQuery, Sql.ToString()));

			if (Updated)
				UT = DateTime.UtcNow;
			Reader.DatasTraitment += (SQLDirectReader MyReader, SQLReaderResult SqlDataResult) =>
			{
				if (SqlDataResult.SqlNbRowAltered == 0)
					throw new UEG_Exception(16777222);
			};
			Reader.Execute(SaveTraitment);
		}

		public void ComputeSecurity()
		{
			RS = ComputeSecurity(this.Instructions);
		}

		public static VNWCrypting ComputeSecurity(Instructions Instrs)
		{
			// Keeps the highest per-instruction value by enum order. A null list gives 0, and the
			// scan stops as soon as Crypted is reached.
			VNWCrypting Security = 0;
			if (Instrs == null)
				return 0;
			foreach (Instruction Instr in Instrs)
			{
				VNWCrypting InstrSecurity = Instr.GetSecurity();
				if (InstrSecurity > Security)
				{
					Security = InstrSecurity;
					if (Security == VNWCrypting.Crypted)
						return Security;
				}
			}
			return Security;
		}

		/// <summary>
		/// One lock is shared by all instances, so concurrent stores and OA reservations are
		/// serialized.
		/// </summary>
		private static readonly object ObjSyncMaj = new object();

		/// <summary>
		/// Among these values, only OuterFromParent changes what _InsertBase and _UpdateBase store.
		/// </summary>
		public enum OperationWay : int
		{
			Inner = 0,
			OuterFromChild = 1,
			OuterFromParent = 2,
		}
	}
}
