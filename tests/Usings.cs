// The engine stand-in is one process-wide world, so the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
