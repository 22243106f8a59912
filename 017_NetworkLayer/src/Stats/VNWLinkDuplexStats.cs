/*
 * Pairs a receive and a send VNWLinkStats under a name. With a parent, each direction's counters
 * are chained to the parent's matching ones, so every nonzero Collect also adds to the parent's
 * totals.
 */
namespace NetworkLayer.Stats
{
    public class VNWLinkDuplexStats
    {
        public readonly string Name;
        public readonly VNWLinkDuplexStats ParentStats;
        public readonly VNWLinkStats Receive;
        public readonly VNWLinkStats Send;

        public VNWLinkDuplexStats(VNWLinkDuplexStats Parent, string Name)
        {
            this.Name = Name;
            this.ParentStats = Parent;
            if (ParentStats == null)
            {
                Receive = new VNWLinkStats(null);
                Send = new VNWLinkStats(null);
            }
            else
            {
                Receive = new VNWLinkStats(ParentStats.Receive);
                Send = new VNWLinkStats(ParentStats.Send);
            }
        }
    }
}
