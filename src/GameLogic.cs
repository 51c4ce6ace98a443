using System.Collections.Generic;

/// <summary>
/// State of the level being played, as the level's elements read it: the level and its elements,
/// its map size in blocks, the episode it belongs to and the power pellet rules.
/// </summary>
public class GameLogic
{
	/// <summary>
	/// Map bounds in blocks; blocks are 4 units wide.
	/// </summary>
	public struct MapDimension
	{
		public int left;
		public int right;
		public int top;
		public int bot;
	}

	public class LevelState
	{
		/// <summary>
		/// The episode the level belongs to (an Episode.eID number).
		/// </summary>
		public int MapId;
	}

	public static readonly GameLogic Instance = new GameLogic();

	/// <summary>
	/// How long a power pellet charges a character, in seconds.
	/// </summary>
	public float powerPelletDuration = 5.0f;

	public Level level;

	LevelState levelState = new LevelState();

	public List<LevelElement> levelElements
	{
		get { return level.elements; }
	}

	public LevelState GetLevelState()
	{
		return levelState;
	} // end GetLevelState()

	public MapDimension GetMapDimension()
	{
		MapDimension dim = new MapDimension();
		dim.right = level.width - 1;
		dim.top = level.height - 1;
		return dim;
	} // end GetMapDimension()

	public void PowerPelletEaten()
	{
		level.EnableCharacterPowerpelletCharge();
	} // end PowerPelletEaten()
}
