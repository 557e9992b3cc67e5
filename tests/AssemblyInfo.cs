using Xunit;

// Windows Forms controls are driven from one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
