/// <summary>
/// Game-wide names and numbers: scene names, asset bundle folders, the kinds of level elements
/// and characters (the numbers a prefab sets in LevelElement.iid) and the simulation state.
/// </summary>
public class Master
{
	public enum SimulationState
	{
		Stopped = 0,
		Running,
		Finished
	}

	/// <summary>
	/// Kinds of characters. Blokka and Glowman share their numbers with LevelElementType, so a
	/// character of those kinds is recognised by either list.
	/// </summary>
	public enum CharacterType
	{
		PacMan = 100,
		Glowman,
		Pookaloo,
		Blokka
	}

	public enum LevelElementType
	{
		PacDot = 1,
		PowerPellet,
		ShieldPellet,
		PackDoor,
		Ghost,
		Key,
		BlockadL,
		BlockadS,
		EscalatorRt,
		EscalatorLt,
		EscalatorUp,
		EscalatorDn,
		DrakoBullet,
		OrangeFruit,
		BananaFruit,
		MissionTaskKey,
		DizzyPotion,
		Glowman = CharacterType.Glowman,
		Blokka = CharacterType.Blokka
	}

	public const string LEVEL_EDITOR_SCENE = "LevelEditor";
	public const string PROLOGUE_INGAME_SCENE = "PrologueInGame";

	/// <summary>
	/// Asset bundle folders that Ext.AssetBundleName puts in front of a resource name.
	/// </summary>
	public const string level = "Level";
	public const string particles = "Particles";

	public const int MISSION_EPISODE_ID = (int)Episode.eID.Mission;

	public static SimulationState simulationState = SimulationState.Stopped;
}
