using Xunit;

/// <summary>
/// The engine stand-in's scene and clock are shared, so the tests that use them run one at a time.
/// </summary>
[CollectionDefinition( "Player", DisableParallelization = true )]
public class PlayerCollection
{
}
