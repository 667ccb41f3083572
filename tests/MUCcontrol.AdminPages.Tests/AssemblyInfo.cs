using Xunit;

// PathList and the pages' connection state are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
