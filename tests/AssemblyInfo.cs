// The game keeps its state in statics (SuperCore, PlayerPrefs, the engine), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
