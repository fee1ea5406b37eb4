using Xunit;

// The engine stand-in keeps one world, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
