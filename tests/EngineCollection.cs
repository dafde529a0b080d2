using Xunit;

// Tests that use the engine stand-in or the game's singletons (scene objects, PlayerPrefs, static caches) run one at a time.
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection
{
}
