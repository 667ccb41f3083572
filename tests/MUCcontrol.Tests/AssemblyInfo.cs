using Xunit;

// PathList and the control states' template settings are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
