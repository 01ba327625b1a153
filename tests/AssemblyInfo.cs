using Xunit;

// WinForms under Mono and the one shared database: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
