/// <summary>
/// Settings of the game's look.
/// </summary>
public class GameSetting
{
	/// <summary>
	/// Materials by their asset id.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string, UnityEngine.Material> GUID_TO_MATERIAL = new System.Collections.Generic.Dictionary<string, UnityEngine.Material>();
}
