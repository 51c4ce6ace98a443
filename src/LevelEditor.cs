using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level editor scene's state that the level's elements reach: the play time limit while a
/// level is tried, and the list of placed items.
/// </summary>
public class LevelEditor : MonoBehaviour
{
	public static LevelEditor Instance;

	public int playTimeLimit_Count;
	public bool isTapTimeExtended;
	public PackedSprite extendTimeLimitSprite;
	public List<LevelElement> items = new List<LevelElement>();

	void Awake()
	{
		Instance = this;
	}

	public void RemoveItemFromList( LevelElement item )
	{
		items.Remove( item );
	} // end RemoveItemFromList()
}
