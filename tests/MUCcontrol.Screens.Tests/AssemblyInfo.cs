using Xunit;

// The main window, the licence level and the connection state are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
