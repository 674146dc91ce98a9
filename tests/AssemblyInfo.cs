using Xunit;

// The program's screens and its database connection are used from one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
