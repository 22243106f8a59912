// The client tests share one link to the service (SGBDM.Replicateur): test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
