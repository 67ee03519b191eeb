using Xunit;

// The program's container, main window view model and logger are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
