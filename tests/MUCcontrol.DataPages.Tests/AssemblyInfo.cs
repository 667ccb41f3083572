using Xunit;

// The main window, the connection and the pages' static events are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
