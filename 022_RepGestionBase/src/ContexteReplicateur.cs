/*
 * Routes replication work for a business context bound to the replication daemon. If no
 * replication transaction is open, work runs at once on a pooled primary connection. If one is
 * open, the work is added to that named transaction. Transaction, Commit, RollBack and
 * SendToReplicateur share _ContexteTransaction and use it only while holding ObjSync. Transaction
 * nests by counting calls. Only the Commit that brings the count back to zero commits the named
 * transaction and raises its reload and closure events.
 */
using logger;
using RepClient.RepMessaging;
using RepCommon;
using static RepCommon.StringSQL;
using RepGestionBase.Replication;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using TemplateObjet;

namespace RepGestionBase
{
	public class ContexteReplicateur : ContexteMetier
	{
		private readonly object ObjSync = new object();

		/// <summary>
		/// Holds the open transaction; null means none is open.
		/// </summary>
		private ContexteMetier.ContexteTransaction _ContexteTransaction;

		public readonly ReplicationDaemon Daemon;

		public readonly RepEnvironment RepEnvironment;

		public readonly IDbConnection SqlConnection;

		public override RepClient.WebAPI WebAPI
		{
			get
			{
				// The client is created on first use and then reused, and it targets the local
				// daemon's listen port.
				if (_WebAPI == null)
				{
					_WebAPI = new RepClient.WebAPI("localhost", (int)Daemon.Config.ListenPort, null);
				}
				return _WebAPI;
			}
		}

		public ContexteReplicateur(ProgressTraitment ProgressTraitment, RepEnvironment RepEnvironment, IDbConnection SqlConnection)
			: base(ProgressTraitment, new SqlDirectConnection((ISqlConnectionsPool)RepEnvironment.Daemon.SqlPool, SqlConnection), RepEnvironment.UserParams, RepEnvironment.UserRights, RepEnvironment.Daemon.TestingMode, RepEnvironment.Daemon.Config.RemoteConfiguration.NoMagasin, 0, RepEnvironment.Daemon.Licence, RepEnvironment.Daemon.NoReplicateur, RepEnvironment.Daemon.IsTLR, false, RepEnvironment.Daemon.Environment.NUR, RepEnvironment.Daemon.IsIsolated, RepEnvironment.macHash, RepEnvironment.Daemon.ModeEcoleCaisse)
		{
			this.RepEnvironment = RepEnvironment;
			this.Daemon = RepEnvironment.Daemon;
			this.SqlConnection = SqlConnection;
		}

		public override ContexteMetier GetNewConnexion()
		{
			// Builds a separate disposable context over the same environment instead of reusing
			// this context's connection.
			return DisposableContexteReplicateur.Init(ProgressTraitment, RepEnvironment, null, -1);
		}

		public override void EnqueueWork(RepQueuedWork Work, DateTime executionDate = default(DateTime))
		{
			RepEnvironment.Daemon.EnqueueWork(this, Work, executionDate);
		}

		/// <summary>
		/// With no transaction open, the operation runs at once on a pooled primary connection,
		/// which is released in finally even on failure. Otherwise the operation is appended to the
		/// open transaction by name, and the result comes from AddOperation.
		/// </summary>
		private NoReturns SendToReplicateur(Operation Op)
		{
			ProgressTraitment.CancelableEnterMonitor(ObjSync);
			try
			{
				if (_ContexteTransaction == null)
				{
					IDbConnection connection = ((ISqlConnectionsPoolPrimaire)Pool).GetConnection(ProgressTraitment);
					try
					{
						// Counts direct executions; Transaction resets the count to zero when it
						// opens a transaction.
						_Compteur++;
						return Op.TraitementOperation(ProgressTraitment, RepEnvironment, connection);
					}
					finally
					{
						((ISqlConnectionsPoolPrimaire)Pool).Delock(connection);
					}
				}
				return Operation.AddOperation(RepEnvironment, _ContexteTransaction.TransactionName, Op);
			}
			finally
			{
				System.Threading.Monitor.Exit(ObjSync);
			}
		}

		public override NoReturns SendToReplicateur(Instructions Instructions, RepCommon.Constantes.RepPriorities RepPriorities = RepCommon.Constantes.RepPriorities.mid, RepCommon.Constantes.JobTypes JobTypes = RepCommon.Constantes.JobTypes.immediat, string[] No_Magasins = null, bool Differee = false)
		{
			Operation operation = new Operation();
			operation.Instructions.Add(Instructions);
			// A null store list becomes an empty array.
			operation.No_Magasins = ((No_Magasins != null) ? No_Magasins : new string[0]);
			operation.Priority = RepPriorities;
			operation.JobType = JobTypes;
			if (Differee)
			{
				operation.SetDifferee();
			}
			return SendToReplicateur(operation);
		}

		public NoReturns SendToReplicateur(Instructions Instructions, RepCommon.Constantes.RepPriorities RepPriorities = RepCommon.Constantes.RepPriorities.mid, RepCommon.Constantes.JobTypes JobTypes = RepCommon.Constantes.JobTypes.immediat, string[] No_Magasins = null, bool Differee = false, bool DisableTriggers = false)
		{
			Operation operation = new Operation();
			// Differs from the override only by also carrying DisableTriggers onto the operation.
			operation.DisableTriggers = DisableTriggers;
			operation.Instructions.Add(Instructions);
			operation.No_Magasins = ((No_Magasins != null) ? No_Magasins : new string[0]);
			operation.Priority = RepPriorities;
			operation.JobType = JobTypes;
			if (Differee)
			{
				operation.SetDifferee();
			}
			return SendToReplicateur(operation);
		}

		public override NoReturns SendToReplicateur(RepJob Job)
		{
			// A job flagged StoreForLater is stored through this context's own SqlConnection and
			// returns null. Any other job is wrapped in an Operation and follows the shared
			// routing.
			if ((Job.F & RepJob.FlagTypes.StoreForLater) == RepJob.FlagTypes.StoreForLater)
			{
				Job.StoreForLater(ProgressTraitment, RepEnvironment, SqlConnection);
				return null;
			}
			return SendToReplicateur(new Operation(Job));
		}

		public override string GetTempFilename()
		{
			return Daemon.GetNewTmpFilename();
		}

		public long SQLReaderNonQuery(string Query)
		{
			long SqlNbRowAltered = 0L;
			SQLDirectReader sqlReader = new SQLDirectReader(Pool, TypeQuery.NonQuery, Query);
			// The delegate captures SqlNbRowAltered, so the count set during Execute is what gets
			// returned. It stays 0 if the callback never fires.
			sqlReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
			{
				SqlNbRowAltered = SqlDataResult.SqlNbRowAltered;
			};
			((TemplateObjet.ProgressTraitment)sqlReader).Execute(ProgressTraitment);
			return SqlNbRowAltered;
		}

		public override ContexteMetier.ContexteTransaction Transaction(bool Reload = true, bool purgeOlD = false)
		{
			ProgressTraitment.CancelableEnterMonitor(ObjSync);
			try
			{
				// The first call opens the named transaction; later calls only raise Cpt. For
				// example, two nested Transaction calls leave Cpt at 2, so two Commits are needed.
				if (_ContexteTransaction == null)
				{
					_Compteur = 0;
					_ContexteTransaction = new ContexteMetier.ContexteTransaction();
					_ContexteTransaction.TransactionName = Operation.BeginTransaction(RepEnvironment, Reload, purgeOlD);
				}
				_ContexteTransaction.Cpt++;
				return _ContexteTransaction;
			}
			catch (Exception ex)
			{
				// If opening fails, the partly built context is dropped so the next call starts
				// over.
				_ContexteTransaction = null;
				throw ex;
			}
			finally
			{
				System.Threading.Monitor.Exit(ObjSync);
			}
		}

		public override bool IsTransaction
		{
			get
			{
				ProgressTraitment.CancelableEnterMonitor(ObjSync);
				try
				{
					return _ContexteTransaction != null;
				}
				finally
				{
					System.Threading.Monitor.Exit(ObjSync);
				}
			}
		}

		public override string SendFilesToReplicateur(Stream data, string filename_to = null)
		{
			string path;
			// With no name, a new daemon temp file is used. With a name, the file goes into
			// ZonePath, and a separator is added only if ZonePath lacks one: "zone" plus "a.dat"
			// gives "zone", the separator, then "a.dat".
			if (filename_to == null)
			{
				path = RepEnvironment.Daemon.GetNewTmpFilename();
			}
			else
			{
				string zonePath = RepEnvironment.Daemon.Config.ZonePath;
				char directorySeparatorChar = Path.DirectorySeparatorChar;
				path = zonePath + (zonePath.EndsWith(directorySeparatorChar.ToString()) ? "" : Path.DirectorySeparatorChar.ToString()) + filename_to;
			}
			// File.Create overwrites any existing file of that name.
			using (Stream stream = File.Create(path))
			{
				data.CopyTo(stream);
			}
			return path;
		}

		public override NoReturns Commit()
		{
			ContexteTransaction contexteTransaction = null;
			ContextEventCommitArgs eventArg = null;
			ProgressTraitment.CancelableEnterMonitor(ObjSync);
			try
			{
				if (_ContexteTransaction == null)
				{
					// Calling Commit with no open transaction is an error.
					throw new UEG_Exception(16777375);
				}
				_ContexteTransaction.Cpt--;
				// Only the outermost Commit commits; inner ones just return an empty NoReturns.
				if (_ContexteTransaction.Cpt == 0)
				{
					IDbConnection connection = ((ISqlConnectionsPoolPrimaire)Pool).GetConnection(ProgressTraitment);
					try
					{
						NoReturns noReturns = Operation.CommitTransaction(ProgressTraitment, RepEnvironment, connection, RepJob.OperationWay.Inner, _ContexteTransaction.TransactionName, null);
						contexteTransaction = _ContexteTransaction;
						eventArg = new ContexteMetier.ContextEventCommitArgs(noReturns);
						_ContexteTransaction.OnEvReload(eventArg);
						return noReturns;
					}
					finally
					{
						// Cleared in finally, so the transaction is closed even when the commit
						// throws.
						_ContexteTransaction = null;
						((ISqlConnectionsPoolPrimaire)Pool).Delock(connection);
					}
				}
				return new NoReturns();
			}
			catch (Exception ex)
			{
				// Any exception, including the no-transaction error, leaves no transaction open.
				_ContexteTransaction = null;
				throw ex;
			}
			finally
			{
				System.Threading.Monitor.Exit(ObjSync);
				// The closure event runs after ObjSync is released, and only after a successful
				// final commit.
				if (contexteTransaction != null)
				{
					contexteTransaction.OnEvCloture(eventArg);
				}
			}
		}

		public override void RollBack()
		{
			ProgressTraitment.CancelableEnterMonitor(ObjSync);
			try
			{
				// RollBack with no open transaction does nothing.
				if (_ContexteTransaction != null)
				{
					Operation.RollBackTransaction(_ContexteTransaction.TransactionName);
					_ContexteTransaction = null;
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(ObjSync);
			}
		}

		public override ContexteMetier LockContexteMetier()
		{
			// The new context shares the environment and connection but starts with no open
			// transaction; UnLock has nothing to release.
			return new ContexteReplicateur(ProgressTraitment, RepEnvironment, SqlConnection);
		}

		public override void UnLock()
		{
		}
	}
}
