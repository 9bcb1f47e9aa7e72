using Xunit;

// The screens share one program folder (pos.sdf, settings) and one server, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
