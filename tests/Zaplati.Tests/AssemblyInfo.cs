using Xunit;

// Windows Forms under Mono and the one SQL Server stand-in are shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
