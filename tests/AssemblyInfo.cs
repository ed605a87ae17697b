// The engine stand-in and the game's managers are process-wide singletons: run tests one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
