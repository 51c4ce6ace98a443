using UnityEngine;

/// <summary>
/// A level's button on the map: its level and what kind of level it is (a boss or goal level
/// rewards a new character).
/// </summary>
public class MapLevelGUI : MonoBehaviour
{
	public LevelElement.eElementType elementType;
	public LevelSaveData levelSaveData;
}
