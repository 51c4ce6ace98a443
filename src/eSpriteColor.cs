using UnityEngine;

/// <summary>
/// The tints that mark a sprite as belonging to a paint colour.
/// </summary>
public static class eSpriteColor
{
	public static readonly Color Red = Color.red;
}
