// The engine stand-in keeps its scene, time and prefs in static state.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
