using System.Collections.Generic;
using Xunit;

/// <summary>
/// The example's level, started through GameMode.Init and played with scripted input.
/// </summary>
[Collection( "Player" )]
public class StartTests
{
	[Fact]
	public void ExampleLevelEatsBothDotsAndEscapes()
	{
		List<string> log = Example.Run();

		Assert.Contains( log, line => line.Contains( "eats Dot1" ) );
		Assert.Contains( log, line => line.Contains( "eats Dot2" ) );
		Assert.Contains( log, line => line.Contains( "escapes through the exit door" ) );
		Assert.DoesNotContain( log, line => line.Contains( "dies" ) );
	}
}
