/*
 * Bundles, for one slot, the daemon, user rights and parameters, store number and hash that
 * replication contexts read. Every field is readonly, and the constructor assigns each one except
 * Logs. The "0" and int.MaxValue defaults are therefore always overwritten, and Logs stays
 * ULog.AppLog.
 */
using IOLicence;
using logger;
using TemplateObjet.ParamsControl;

namespace RepGestionBase
{
	public class RepEnvironment
	{
		public readonly int IdSlot;

		public readonly ReplicationDaemon Daemon;

		public readonly Rights UserRights;

		public readonly IParamsValues UserParams;
		public readonly int NbReplicateurs = int.MaxValue;

		public readonly string NoMagasin = "0";

		public readonly ULog Logs = ULog.AppLog;

		public readonly string macHash = "";

		public RepEnvironment(ReplicationDaemon daemon, int idSlot, int nbReplicateurs, string noMagasin, Rights userRights, IParamsValues userParams, string macHash)
		{
			IdSlot = idSlot;
			Daemon = daemon;
			NbReplicateurs = nbReplicateurs;
			NoMagasin = noMagasin;
			UserRights = userRights;
			UserParams = userParams;
			this.macHash = macHash;
		}
	}
}
