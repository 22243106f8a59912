/*
 * Adds connect and login-error counters; these have no Parent, so nothing propagates upward.
 */
namespace NetworkLayer.Stats
{
    public class VNWDaemonStats : VNWLinkDuplexStats
    {
        public readonly NWStats Connects = new NWStats();
        public readonly NWStats LoginError = new NWStats();

        public VNWDaemonStats(VNWLinkDuplexStats Parent, string Name) : base(Parent, Name) { }
    }
}
